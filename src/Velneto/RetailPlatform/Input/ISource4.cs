namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// An input source with a title the screens show for it (implemented by Source).
    /// </summary>
    public interface ISource4 : ISource3
    {
        /// <summary>The title of the source (by default the original file's name).</summary>
        string Title { get; }
    }
}
