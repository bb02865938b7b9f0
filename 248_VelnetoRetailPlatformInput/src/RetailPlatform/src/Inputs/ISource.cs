namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// An input source: one picture or document a capture device found (implemented by Source).
    /// Declared for the device interfaces; its members come with the input part.
    /// </summary>
    public interface ISource
    {
    }
}
