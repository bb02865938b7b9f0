/*
 * Contract for releasing cached data on request; each implementation decides what it caches.
 */
namespace Velneto.RetailPlatform.Imaging.Transforms
{
    public interface ICacheScreenResImageData
    {
        void ReleaseCachedData();
    }
}
