namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The multi-panel composition controller asks its page to stop drawing attention to the filters button.
    /// </summary>
    public delegate void StopFilterAnimationHandler();
}
