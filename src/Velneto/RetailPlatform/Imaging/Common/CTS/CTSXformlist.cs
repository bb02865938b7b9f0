/*
 * Gathers transform steps under one root element for XmlSerializer, with one array per step type.
 * Each item is written as a bare child element named after its type, with no wrapper element. The
 * serializer writes the arrays in field order, so every Matrix element comes before every
 * ColorShift element and so on. The relative order of steps of different types is therefore not
 * kept through a write. Label, UNLOCK and Userdata are attributes of the list itself, as on each
 * step type.
 */
using System.Xml.Serialization;

namespace Velneto.RetailPlatform.Imaging.Common.CTS
{
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class Xformlist
    {
        /// <summary>
        /// A null array writes no elements. On read, an array whose element name never appears
        /// stays null rather than empty, so callers need a null check.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Matrix")]
        public Matrix[] Matrix;

        [System.Xml.Serialization.XmlElementAttribute("ColorShift")]
        public ColorShift[] ColorShift;

        [System.Xml.Serialization.XmlElementAttribute("ColorAdjust")]
        public ColorAdjust[] ColorAdjust;

        [System.Xml.Serialization.XmlElementAttribute("Reorient")]
        public Reorient[] Reorient;

        [System.Xml.Serialization.XmlElementAttribute("Rotate")]
        public Rotate[] Rotate;

        [System.Xml.Serialization.XmlElementAttribute("AutoReorientAgg")]
        public AutoReorientAgg[] AutoReorientAgg;

        [System.Xml.Serialization.XmlElementAttribute("Affine")]
        public Affine[] Affine;

        [System.Xml.Serialization.XmlElementAttribute("LUT")]
        public LUT[] LUT;

        [System.Xml.Serialization.XmlElementAttribute("LUTUShortUChar")]
        public LUTUShortUChar[] LUTUShortUChar;

        [System.Xml.Serialization.XmlElementAttribute("GreyScale")]
        public GreyScale[] GreyScale;

        [System.Xml.Serialization.XmlElementAttribute("Invert")]
        public Invert[] Invert;

        [System.Xml.Serialization.XmlElementAttribute("DrawRect")]
        public DrawRect[] DrawRect;

        [System.Xml.Serialization.XmlElementAttribute("BlemishRemoval")]
        public BlemishRemoval[] BlemishRemoval;

        [System.Xml.Serialization.XmlElementAttribute("DateRemoval")]
        public DateRemoval[] DateRemoval;

        [System.Xml.Serialization.XmlElementAttribute("DustRemoval")]
        public DustRemoval[] DustRemoval;

        [System.Xml.Serialization.XmlElementAttribute("Redeye")]
        public Redeye[] Redeye;

        [System.Xml.Serialization.XmlElementAttribute("ScratchRemoval")]
        public ScratchRemoval[] ScratchRemoval;

        [System.Xml.Serialization.XmlElementAttribute("ICCProfile")]
        public ICCProfile[] ICCProfile;

        [System.Xml.Serialization.XmlElementAttribute("ICCCombineAgg")]
        public ICCCombineAgg[] ICCCombineAgg;

        [System.Xml.Serialization.XmlElementAttribute("Vibrancy")]
        public Vibrancy[] Vibrancy;

        /// <summary>
        /// As an ID, this shares the document-wide uniqueness rule with the Label of every step
        /// inside the list.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
        public string Label;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UNLOCK;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Userdata;
    }

}
