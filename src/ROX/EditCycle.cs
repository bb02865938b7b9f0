/*
 * Describes one edit cycle of an EditSet, with its operations in Op and its names. Only
 * UserApplied has a Specified flag, so Commit and Renderable are always written, even as false.
 */
using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) EditCycle.
    /// </summary>
    [Serializable]
    public class EditCycle : LabeledObject<EditCycle>
    {
        public bool Commit { get; set; }
        public string EditExclusions { get; set; }
        public string[] Name { get; set; }
        public EditOp[] Op { get; set; }
        public bool Renderable { get; set; }
        public bool UserApplied { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool UserAppliedSpecified { get; set; }
    }
}
