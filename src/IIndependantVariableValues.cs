using System;
using System.Runtime.InteropServices;

namespace LorleFen.Ppcm
{
    /// <summary>
    /// Interfaces used to get and set the independet variable values with COM.
    /// </summary>
    [Guid("6E555648-F97E-48e5-ABD1-2EC45D9114DE")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IIndependantVariableValues
    {
        /// <summary>
        /// Carries one independent variable's values across COM.
        /// </summary>
        double[] Values { get; set; }
    }
}
