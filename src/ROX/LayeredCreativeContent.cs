/*
 * Identifies a piece of creative content by category, identifier, owner name and description. As a
 * labeled object it can be written once and referred to by label.
 */
using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) LayeredCreativeContent.
    /// </summary>
    [Serializable]
    public class LayeredCreativeContent : LabeledObject<LayeredCreativeContent>
    {
        public string CreativeCategory { get; set; }
        public string CreativeIdentifier { get; set; }
        public string CreativeOwnerBOName { get; set; }
        public string Description { get; set; }
    }
}
