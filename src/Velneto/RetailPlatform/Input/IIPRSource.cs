namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// A source an IPR device (phone, social network, web album) supplies; its files are downloaded on demand
    /// (see IIPRImageSource).
    /// </summary>
    public interface IIPRSource
    {
    }
}
