/*
 * Carries the outcome of a render to the handlers: the final RenderRequest.RenderState and the
 * rendered image, both set once in the constructor and exposed read-only.
 */
using System;

using System.Drawing;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// Passed to RenderRequest::OnRenderDone event handler.
    /// </summary>
    public class RenderDoneEventArgs : EventArgs
    {
        private RenderRequest.RenderState mStatus;
        private System.Drawing.Image mRenderedImage;
        public RenderRequest.RenderState Status
        {
            get { return mStatus; }
        }
        public System.Drawing.Image RenderedImage
        {
            get { return mRenderedImage; }
        }
        /// <summary>
        /// The image reference is stored as passed, so handlers share the caller's instance.
        /// </summary>
        public RenderDoneEventArgs(RenderRequest.RenderState status, System.Drawing.Image renderedImage)
        {
            mStatus = status;
            mRenderedImage = renderedImage;
        }
    }
}
