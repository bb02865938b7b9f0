using System;
using System.Runtime.InteropServices;

namespace EPXPRINTRENDITIONSLib
{
    #region Delegates and Enum's (DO NOT MODIFY)
    /// <summary>
    /// Delegate declaration
    /// </summary>
    [ComVisible(false)]
    public delegate void IEKCStagedOutputRenditionEvents_OutputProgressDetailedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string OrderId, [In] int lTotalCopies, [In] int lThisCopy, [In] int lTotalPages, [In] int lThisPage, [In] short sPercentForThisCopy);
    #endregion
}
