namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The background helper of the mini prints composition: the background choices of IBackgroundHelper, and whether
    /// its textures are still loading (the form waits for TexturesLoaded before it finishes its activation).
    /// </summary>
    public interface IMiniPrintsBackgroundHelper : IBackgroundHelper
    {
        bool TexturesLoading { get; }
    }
}
