namespace Velneto.PM.GUIComponents.Interfaces
{
    /// <summary>A slide of the merchandiser slide show (MerchandiserSlideShowControl): its graphic and how long it shows.</summary>
    public interface ISlideShowItem
    {
        /// <summary>The skin graphic of the slide (MediaSupport bitmap name).</summary>
        string GraphicKey { get; }

        /// <summary>Milliseconds the slide shows before the next one.</summary>
        int DisplayDuration { get; }
    }
}
