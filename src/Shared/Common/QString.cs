// Part of the maker's shared helper library (LorleFen.Shared.Common), which is not available here:
// written for this library with only the members it calls.
namespace LorleFen.Shared.Common
{
	/// <summary>
	/// Helper methods for strings.
	/// </summary>
	internal static class QString
	{
		/// <summary>
		/// Returns the text before the first token, or valueIfNoToken when the text holds no token.
		/// </summary>
		public static string GetTextBeforeFirstToken(string text, char token, string valueIfNoToken)
		{
			int index = text.IndexOf(token);

			return (index < 0) ? valueIfNoToken : text.Substring(0, index);
		}

		/// <summary>
		/// Returns the text after the first token, or an empty string when the text holds no token.
		/// </summary>
		public static string GetTextAfterFirstToken(string text, char token)
		{
			int index = text.IndexOf(token);

			return (index < 0) ? "" : text.Substring(index + 1);
		}
	}
}
