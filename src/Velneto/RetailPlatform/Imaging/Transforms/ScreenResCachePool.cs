namespace Velneto.RetailPlatform.Imaging.Transforms
{
    /// <summary>
    /// This class provides static methods implementing a thread-private pool of cached screenres holder objects
    /// </summary>
    public class ScreenResCachePool
    {
        /// <summary>
        /// To be called by transform factory classes when they want to pool their cached image data
        /// </summary>
        /// <param name="holderObj">the object to be pooled</param>
        /// <returns>true if a pooling was permitted, false otherwise</returns>
        public static bool GetPoolToken(ICacheScreenResImageData holderObj)
        {
            return TransformHostThread.GetScreenResCachePoolToken(holderObj);
        }

        /// <summary>
        /// To be called once a transform factory has received notification that its cached screenres data
        /// has been freed
        /// </summary>
        /// <param name="holderObj">the object that was pooled</param>
        public static void ReleasePoolToken(ICacheScreenResImageData holderObj)
        {
            TransformHostThread.ReleaseScreenResCachePoolToken(holderObj);
        }

        /// <summary>
        /// To be called to free pooled cached image data and to clear the pool
        /// </summary>
        public static void FlushPool()
        {
            TransformHostThread.FlushScreenResCachePool();
        }
    }
}
