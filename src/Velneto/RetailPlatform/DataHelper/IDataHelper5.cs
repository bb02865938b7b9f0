using Velneto.PM.AppObjects;

namespace Velneto.RetailPlatform.DataHelper
{
    /// <summary>
    /// A data helper whose media is a drive of its own (a USB drive): it tells the drive's root.
    /// </summary>
    public interface IDataHelper5 : IDataHelper
    {
        /// <summary>The root of the drive (e.g. "E:\"), or null when no such drive is in.</summary>
        string GetDriveLetter();
    }
}
