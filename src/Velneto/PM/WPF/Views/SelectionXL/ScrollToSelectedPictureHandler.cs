namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>Update scrolling in selected picture.</summary>
    public delegate void ScrollToSelectedPictureHandler();
}
