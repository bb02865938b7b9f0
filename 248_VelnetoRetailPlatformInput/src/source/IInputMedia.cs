namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// The medium a capture device reads its sources from (implemented by InputMedia).
    /// Declared for the device interfaces; its members come with the input part.
    /// </summary>
    public interface IInputMedia
    {
    }
}
