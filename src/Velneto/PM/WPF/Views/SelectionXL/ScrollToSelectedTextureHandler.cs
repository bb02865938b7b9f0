namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>Update scrolling in selected texture.</summary>
    public delegate void ScrollToSelectedTextureHandler();
}
