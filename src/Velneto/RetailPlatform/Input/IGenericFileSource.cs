namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// A file input that is no picture, video or sound, carried into the order as it is (implemented by GenericFileSource).
    /// </summary>
    public interface IGenericFileSource : ISource
    {
    }
}
