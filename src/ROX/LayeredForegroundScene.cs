/*
 * Describes a foreground layer as a labeled ROX object: its creative file and mask file, a
 * creative identifier, and the LayeredObject holding its name and size.
 */
using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) LayeredForegroundScene.
    /// </summary>
    [Serializable]
    public class LayeredForegroundScene : LabeledObject<LayeredForegroundScene>
    {
        public string CreativeFile { get; set; }
        public string CreativeIdentifier { get; set; }
        public string CreativeMaskFile { get; set; }
        public LayeredObject LayeredObject { get; set; }
    }
}
