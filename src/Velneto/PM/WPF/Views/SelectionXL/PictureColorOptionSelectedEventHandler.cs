namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// Raised when user select picture color option
    /// </summary>
    public delegate void PictureColorOptionSelectedEventHandler();
}
