namespace Velneto.RetailPlatform.Input.Sorting
{
    /// <summary>
    /// A sorting algorithm of a file capture device.
    /// Declared for the device interfaces; its members come with the input part.
    /// </summary>
    public interface ISort
    {
    }
}
