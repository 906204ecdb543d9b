// Part of the maker's shared helper library (LorleFen.Shared.Common), which is not available here:
// written for this library with only the members it calls.
using System;
using System.Reflection;

namespace LorleFen.Shared.Common
{
	/// <summary>
	/// Helper methods that read objects through reflection.
	/// </summary>
	internal static class QReflector
	{
		/// <summary>
		/// Lists each readable instance property of the object as a line "\tName: value\r\n".
		/// </summary>
		/// <param name="o">The object to read.</param>
		/// <param name="includeNonPublic">Whether non-public properties are listed too.</param>
		/// <param name="excludedNames">Names of properties that are left out.</param>
		public static string GetPropertyValuesOfObject(object o, bool includeNonPublic, string[] excludedNames)
		{
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
			if (includeNonPublic)
				flags |= BindingFlags.NonPublic;

			System.Text.StringBuilder message = new System.Text.StringBuilder();

			foreach (PropertyInfo property in o.GetType().GetProperties(flags))
			{
				if (property.CanRead && Array.IndexOf(excludedNames, property.Name) < 0)
				{
					message.AppendFormat("\t{0}: {1}\r\n", property.Name, property.GetValue(o, null));
				}
			}

			return message.ToString();
		}
	}
}
