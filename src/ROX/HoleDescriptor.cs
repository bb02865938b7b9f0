/*
 * Describes a hole as a labeled ROX object: its input, its region and rotation, its caption
 * regions, a cell index, and a month and year. Each value-typed member is written only while its
 * ...Specified flag is true.
 */
using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) HoleDescriptor.
    /// </summary>
    [Serializable]
    public class HoleDescriptor : LabeledObject<HoleDescriptor>
    {
        public bool AutoReorient { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool AutoReorientSpecified { get; set; }
        public TextBoxRois[] CaptionsNonNormalizedRois { get; set; }
        public int CellIndex { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool CellIndexSpecified { get; set; }
        public bool ClientSetTheRotationAngle { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool ClientSetTheRotationAngleSpecified { get; set; }
        public HoleTypeEnum HoleType { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool HoleTypeSpecified { get; set; }
        public ProductCompoundInput Input { get; set; }
        /// <summary>
        /// The input region is a plain string here, while CaptionsNonNormalizedRois holds
        /// TextBoxRois objects.
        /// </summary>
        public string InputNonNormalizedRoi { get; set; }
        public int Month { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool MonthSpecified { get; set; }
        public string RegionID { get; set; }
        /// <summary>
        /// RotationAngle is written only when RotationAngleSpecified is true.
        /// ClientSetTheRotationAngle is a separate value with its own flag, so setting the angle
        /// leaves it unchanged.
        /// </summary>
        public double RotationAngle { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool RotationAngleSpecified { get; set; }
        public int Year { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool YearSpecified { get; set; }
    }
}
