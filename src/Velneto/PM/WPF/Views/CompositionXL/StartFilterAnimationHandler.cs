namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The multi-panel composition controller asks its page to draw attention to the filters button for a while.
    /// </summary>
    public delegate void StartFilterAnimationHandler();
}
