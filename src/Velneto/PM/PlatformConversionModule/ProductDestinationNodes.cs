using System.Xml;

namespace Velneto.PM.PlatformConversionModule
{
    // ProductDestination Node.  
    public class ProductDestinationNodes
    {
        public static string ProductDestination      = "ProductDestination";
        public static string ProductId               = "ProductId";
	    public static string Destination             = "Destination";
        public static string Tier                    = "Tier";
        public static string Isenabled               = "isenabled";
        public static string MediaType               = "mediatype";

	    /// <summary>
	    /// Builds a product destination node from the parameters and appends it to the document's first node.
	    /// </summary>
	    /// <param name="doc">Document to add the node to</param>
	    /// <param name="product">Product id</param>
	    /// <param name="destination">Destination, or null to use the media type</param>
	    /// <param name="tier">Optional tier</param>
	    /// <param name="mediaType">Media type used when there is no destination</param>
	    /// <param name="enabled">Whether the product is enabled</param>
	    /// <returns>False if the parameters are insufficient, true otherwise</returns>
        public static bool GetProductDestinationNode(XmlDocument doc, string product, string destination, string tier, string mediaType, bool enabled)
        {
            if (doc == null || product == null || product.Length <= 0
                || ((destination == null || destination.Length <= 0) && (mediaType == null || mediaType.Length <= 0)) ) return false;

            XmlElement prodDestination = doc.CreateElement(ProductDestination);

            XmlElement prodId = doc.CreateElement(ProductId);
            prodId.InnerText = product;
            prodDestination.AppendChild(prodId);

            XmlElement dest = doc.CreateElement(Destination);
            if (destination == null)
            {
                dest.InnerText = "";
                dest.SetAttribute(MediaType, mediaType);
            }
            else
            {
                dest.InnerText = destination;
            }
            prodDestination.AppendChild(dest);

            if (tier != null)
            {
                XmlElement xmltier = doc.CreateElement(Tier);
                xmltier.InnerText = tier;
                prodDestination.AppendChild(xmltier);
            }
            XmlElement isenabled = doc.CreateElement(Isenabled);
            if (enabled)
                isenabled.InnerText = "true";
            else
                isenabled.InnerText = "false";
            prodDestination.AppendChild(isenabled);

            XmlNode parent = doc.FirstChild;
            parent.AppendChild(prodDestination);

            return true;
        }

    }
}
