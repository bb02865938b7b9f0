namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// 	Interface for storing skip to thumbs status.
    /// </summary>
    public interface ISkipToThumbsInfo
    {
        /// <summary>
        /// returns and sets the boolean flag for skip to thumbs.
        /// </summary>
        bool SkipToThumbsEnabled { get; set; }
        /// <summary>
        /// returns and sets index value of first image to view in viewfinder
        /// </summary>
        int FirstImageOfPageIndex { get; set; }
        /// <summary>
        /// returns and sets flag to indicate ability to change device
        /// </summary>
        bool ShowChangeDeviceButton { get; set; }
    }
}
