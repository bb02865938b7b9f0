namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>Update scrolling in selected design.</summary>
    public delegate void ScrollToSelectedDesignHandler();
}
