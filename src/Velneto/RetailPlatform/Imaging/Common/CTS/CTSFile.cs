/*
 * Maps a CTS document to and from XML through XmlSerializer, with the public fields carrying the
 * root's attributes and repeated child elements. ReadFile deserializes a file into this object
 * graph, and WriteFile hands an object to SimpleCTSWriter. CreateBlank builds a minimal in-memory
 * document of one canvas holding one layer with a SolidColor image source, which callers can then
 * edit and write.
 */
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Globalization;

namespace Velneto.RetailPlatform.Imaging.Common.CTS
{
    /// <summary>
    /// The root element has no XML namespace, and each array field below becomes repeated sibling
    /// elements with no wrapper. A null array or string is left out on output, and it stays null
    /// when that element or attribute is absent on input.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class CTSFile
    {
        [System.Xml.Serialization.XmlElementAttribute("Xformlist")]
        public Xformlist[] Xformlist;

        [System.Xml.Serialization.XmlElementAttribute("Image")]
        public Image[] Image;

        [System.Xml.Serialization.XmlElementAttribute("Canvas")]
        public Canvas[] Canvas;

        [System.Xml.Serialization.XmlElementAttribute("MetaDatum")]
        public MetaDatum[] MetaDatum;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
        public string Label;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UNLOCK;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Userdata;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Title;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Author;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Date;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Copyright;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LayoutIconImage;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string StartDate;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ExpirationDate;

        public static CTSFile ReadFile(string ctsPathname)
        {
            using (StreamReader sr = new StreamReader(ctsPathname))
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // DTD declarations in the file are parsed instead of rejected, while the null
                // resolver stops the reader from loading external resources such as a referenced
                // DTD file.
                settings.DtdProcessing = DtdProcessing.Parse;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(sr, settings))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(CTSFile));
                    // Deserialize throws InvalidOperationException when the root element doesn't
                    // match; the as cast gives null only if it returns some other type.
                    return serializer.Deserialize(reader) as CTSFile;
                }
            }
        }

        public static void WriteFile(CTSFile ctsfile, string pathname)
        {
            // Writing is handed to SimpleCTSWriter together with a fixed DTD path string.
            SimpleCTSWriter.WriteCTSFile(ctsfile, pathname, @"\CTS\DTD\CTS.DTD");
        }

        public static CTSFile CreateBlank(double width, double height)
        {
            CTSFile ctsfile = new CTSFile();
            ctsfile.Label = "File1";
            ctsfile.Title = "Title1";

            ctsfile.Canvas = new Canvas[1];
            ctsfile.Canvas[0] = new Canvas();
            Canvas ctsfileCanvas = ctsfile.Canvas[0];
            ctsfileCanvas.Label = "Canvas1";
            // Invariant formatting keeps the decimal point, so 8.5 is written "8.5" even under a
            // culture that writes "8,5". The layer below gets the same strings at offset 0.0, so
            // it spans the whole canvas.
            ctsfileCanvas.Width = width.ToString(CultureInfo.InvariantCulture);
            ctsfileCanvas.Height = height.ToString(CultureInfo.InvariantCulture);
            ctsfileCanvas.UnitOfMeasure = CanvasUnitOfMeasure.I;
            ctsfileCanvas.FillColor = "1.0,1.0,1.0";

            ctsfileCanvas.Layer = new Layer[1];
            ctsfileCanvas.Layer[0] = new Layer();
            Layer ctsCanvasLayer = ctsfile.Canvas[0].Layer[0];
            ctsCanvasLayer.Label = "Layer1";
            ctsCanvasLayer.XOffset = "0.0";
            ctsCanvasLayer.YOffset = "0.0";
            ctsCanvasLayer.Width = width.ToString(CultureInfo.InvariantCulture);
            ctsCanvasLayer.Height = height.ToString(CultureInfo.InvariantCulture);
            ctsCanvasLayer.FillColor = "1.0,1.0,1.0";

            // Item is filled with an Image and read back through a cast so the new image can be
            // set up in place.
            ctsCanvasLayer.Item = new Image();
            Image image = (Image)(ctsCanvasLayer.Item);
            image.Label = "Image1";

            // ImageSource
            image.ImageSource = new ImageSource();
            ImageSource ctsCanvasLayerImage = image.ImageSource;
            ctsCanvasLayerImage.Label = "Source1";

            // The image source gets one metadata entry tagged SolidColor whose datum repeats the
            // fill string used for the canvas and layer.
            ctsCanvasLayerImage.MetaDatum = new MetaDatum[1];
            ctsCanvasLayerImage.MetaDatum[0] = new MetaDatum();
            MetaDatum ctsCanvasLayerImageItem = ctsCanvasLayerImage.MetaDatum[0];
            ctsCanvasLayerImageItem.Label = "Data1";
            ctsCanvasLayerImageItem.Tag = "SolidColor";
            ctsCanvasLayerImageItem.Datum = "1.0,1.0,1.0";

            return ctsfile;
        }
    }

}
