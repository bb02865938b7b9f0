/*
 * Describes a background layer as a labeled ROX object: its color, creative file and creative
 * content, plus the LayeredObject holding its name and size.
 */
using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) LayeredBackgroundScene.
    /// </summary>
    [Serializable]
    public class LayeredBackgroundScene : LabeledObject<LayeredBackgroundScene>
    {
        public string Color { get; set; }
        public string CreativeFile { get; set; }
        public LayeredCreativeContent LayeredCreativeContent { get; set; }
        public LayeredObject LayeredObject { get; set; }
    }
}
