namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// An input source that knows the size of its file (implemented by Source).
    /// </summary>
    public interface ISource5 : ISource4
    {
        /// <summary>The size of the source's file in bytes.</summary>
        long FileSizeBytes { get; }
    }
}
