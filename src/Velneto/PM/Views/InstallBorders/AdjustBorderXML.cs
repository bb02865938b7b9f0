/*
 * Reads and rewrites a border XML file in place, sharing one stateless Instance. Load parses the
 * file without an XML resolver, and FindCanvas takes the first Canvas element anywhere in the
 * document. Read and Write convert attributes with the invariant culture, so '.' is the decimal
 * mark whatever the kiosk's locale. IsWalletBorder only inspects the file; AdjustWallet rewrites
 * the canvas and its layers and saves over the original.
 */
using System;
using System.Globalization;
using System.Xml;

namespace Velneto.PM.Views.InstallBorders
{
    /// <summary>
    /// Adjusts an installed border's XML (CTS) file. A wallet border is one whose canvas is no bigger than a wallet
    /// (2.5 x 3.5 inches); the kiosk prints wallets at 2.5 x 3.25 inches (as CDBorder's page sizes of the 2P/2L
    /// borders say), so AdjustWallet sets the canvas to that size, in the canvas's orientation, and scales its
    /// layers (offsets and sizes) with it.
    /// </summary>
    public class AdjustBorderXML
    {
        private const double WalletShortSide = 2.5;
        private const double WalletLongSide = 3.25;
        private const double WalletMaxLongSide = 3.5;

        private static readonly AdjustBorderXML _instance = new AdjustBorderXML();

        public static AdjustBorderXML Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// A file with no Canvas is not a wallet, and neither is a canvas with a zero or negative
        /// size. For example, 2.5 x 3.5 and 3.5 x 2.5 both pass, while 3 x 3 fails because its
        /// short side exceeds 2.5.
        /// </summary>
        public bool IsWalletBorder(string xmlFile)
        {
            XmlElement canvas = FindCanvas(Load(xmlFile));
            if (canvas == null)
            {
                return false;
            }
            double width = Read(canvas, "Width");
            double height = Read(canvas, "Height");
            return width > 0 && height > 0
                && Math.Min(width, height) <= WalletShortSide && Math.Max(width, height) <= WalletMaxLongSide;
        }

        public void AdjustWallet(string xmlFile)
        {
            XmlDocument doc = Load(xmlFile);
            XmlElement canvas = FindCanvas(doc);
            if (canvas == null)
            {
                return;
            }
            double width = Read(canvas, "Width");
            double height = Read(canvas, "Height");
            // A portrait or square canvas (width <= height) becomes 2.5 wide by 3.25 high, and a
            // landscape one becomes 3.25 by 2.5. For example, 2.5 x 3.5 gives scaleX 1 and scaleY
            // 3.25 / 3.5 ≈ 0.929, so a layer's YOffset of 0.7 becomes 0.65.
            double newWidth = width <= height ? WalletShortSide : WalletLongSide;
            double newHeight = width <= height ? WalletLongSide : WalletShortSide;
            double scaleX = newWidth / width;
            double scaleY = newHeight / height;

            Write(canvas, "Width", newWidth);
            Write(canvas, "Height", newHeight);
            // Only Layer elements directly under the canvas are scaled. Each axis uses its own
            // factor, so layers keep their place relative to the canvas edges.
            foreach (XmlElement layer in canvas.SelectNodes("Layer"))
            {
                Scale(layer, "XOffset", scaleX);
                Scale(layer, "Width", scaleX);
                Scale(layer, "YOffset", scaleY);
                Scale(layer, "Height", scaleY);
            }
            doc.Save(xmlFile);
        }

        private static XmlDocument Load(string xmlFile)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, a DTD or external entity the file refers to is not fetched.
            doc.XmlResolver = null;
            doc.Load(xmlFile);
            return doc;
        }

        private static XmlElement FindCanvas(XmlDocument doc)
        {
            return doc.SelectSingleNode("//Canvas") as XmlElement;
        }

        private static double Read(XmlElement element, string attribute)
        {
            return Convert.ToDouble(element.GetAttribute(attribute), CultureInfo.InvariantCulture);
        }

        private static void Write(XmlElement element, string attribute, double value)
        {
            element.SetAttribute(attribute, value.ToString(CultureInfo.InvariantCulture));
        }

        private static void Scale(XmlElement element, string attribute, double factor)
        {
            // An attribute the layer lacks stays absent rather than being written as zero.
            if (element.HasAttribute(attribute))
            {
                Write(element, attribute, Read(element, attribute) * factor);
            }
        }
    }
}
