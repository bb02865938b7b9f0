namespace Velneto.RetailPlatform.Input.Grouping
{
    /// <summary>
    /// A grouping algorithm of a file capture device (implemented by GroupAlgBase).
    /// Declared for the device interfaces; its members come with the input part.
    /// </summary>
    public interface IGroup
    {
    }
}
