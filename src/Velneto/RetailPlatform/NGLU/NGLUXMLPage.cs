using System;
using System.Xml.Serialization;

namespace Velneto.RetailPlatform.NGLU
{
    /// <summary>
    /// A page layout template as the NGLU keeps it in XML (the layout template files, XmlSerializer): its canvas in
    /// inches with the regions that hold the images, and the description of the template.
    /// </summary>
    [Serializable]
    [XmlRoot("NGLUXMLPage")]
    public class NGLUXMLPage
    {
        public string Title { get; set; }

        public string Label { get; set; }

        public string Author { get; set; }

        public string Copyright { get; set; }

        public DateTime Date { get; set; }

        public NGLUCanvas Canvas { get; set; }

        /// <summary>The regions keep the places the template gives them (no supergluing).</summary>
        public bool IsFixed { get; set; }

        /// <summary>The images fill their regions completely.</summary>
        public bool IsFillSpaceComplete { get; set; }

        /// <summary>The images fill their regions in one direction.</summary>
        public bool IsFillSpacePartial { get; set; }
    }

    /// <summary>The canvas of a layout template: its size in inches and its regions.</summary>
    [Serializable]
    public class NGLUCanvas
    {
        public decimal Width { get; set; }

        public decimal Height { get; set; }

        [XmlElement("Region")]
        public NGLUCanvasRegion[] Region { get; set; }
    }

    /// <summary>
    /// A region of a layout template: the place of one image on the canvas (inches), its rotation, and the place and
    /// alignment of its caption text.
    /// </summary>
    [Serializable]
    public class NGLUCanvasRegion
    {
        public string RegionId { get; set; }

        public decimal XLoc { get; set; }

        public decimal YLoc { get; set; }

        public decimal Width { get; set; }

        public decimal Height { get; set; }

        public decimal Rotation { get; set; }

        public string Justification { get; set; }

        public decimal TextSize { get; set; }

        public decimal TextXLoc { get; set; }

        public decimal TextYLoc { get; set; }

        public decimal TextWidth { get; set; }

        public decimal TextHeight { get; set; }

        public decimal TextRotation { get; set; }

        public string TextAlignHorizontal { get; set; }

        public string TextAlignVertical { get; set; }

        public string TextJustification { get; set; }

        /// <summary>A region of a hybrid layout that holds a strip of tiles: the fewest and most images of the strip.</summary>
        public int MininumNumberOfFrames { get; set; }

        public int MaximumNumberOfFrames { get; set; }
    }
}
