/*
 * Describes a graphic layer: its creative and mask files, its creative content, and a
 * LayeredScaleableObject that places and scales it through a moveable object.
 */
using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) LayeredGraphic.
    /// </summary>
    [Serializable]
    public class LayeredGraphic : LabeledObject<LayeredGraphic>
    {
        public string CreativeFile { get; set; }
        public string CreativeMaskFile { get; set; }
        public LayeredCreativeContent LayeredCreativeContent { get; set; }
        public LayeredScaleableObject LayeredScaleableObject { get; set; }
    }
}
