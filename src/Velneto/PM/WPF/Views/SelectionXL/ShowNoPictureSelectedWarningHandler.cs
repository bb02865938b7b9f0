namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// Raised when the no picture selected warning should be shown
    /// </summary>
    public delegate void ShowNoPictureSelectedWarningEventHandler();
}
