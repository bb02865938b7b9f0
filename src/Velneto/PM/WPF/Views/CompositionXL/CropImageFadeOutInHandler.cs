namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The multi-panel composition controller asks its page to fade the crop and preview pictures out and in
    /// (a new picture or layout is shown).
    /// </summary>
    public delegate void CropImageFadeOutInHandler();
}
