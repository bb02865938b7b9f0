namespace Velneto.RetailPlatform.WebApp
{
    /// <summary>
    /// A class that cleans up when done.
    /// </summary>
    public interface IReleasable
    {
        /// <summary>
        /// Release this instance.
        /// </summary>
        void Release();
    }
}
