/*
 * Holds one layer of a LayeredComposite. Unlike the layered types it is not labeled, and each of
 * its five properties holds one kind of layered content.
 */
using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) Layer.
    /// </summary>
    [Serializable]
    public class Layer
    {
        public LayeredBackgroundScene LayeredBackgroundScene { get; set; }
        public LayeredForegroundScene LayeredForegroundScene { get; set; }
        public LayeredGraphic LayeredGraphic { get; set; }
        public LayeredImage LayeredImage { get; set; }
        public LayeredText LayeredText { get; set; }
    }
}
