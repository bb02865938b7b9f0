namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// The render queue of a screen's thumbnails (the XL review and prints screens' WPF thumbnails): its requests are
    /// rendered by the kiosk's render thread beside the others, in priority order, and each one's RenderDoneHandler
    /// gets the image.
    /// </summary>
    public class ConcurrentRenderQueue
    {
        /// <summary>Queues <paramref name="req"/> for the render thread; this does not wait for the rendering.</summary>
        public void Add(RenderRequest req)
        {
            RenderThread.Queue.Add(req);
        }
    }
}
