/*
 * Static helpers that each build one element in the given XmlDocument, fill its child elements
 * from the arguments and append it under doc.FirstChild. PricingConverter calls them to write
 * PriceableItem, Price and Tax entries. The caller must make sure the document's first child is
 * the element that should hold them, as ConvertPriceSettings does by creating its "Pricing"
 * element before any call.
 */
using System;
using System.Xml;

namespace Velneto.PM.PlatformConversionModule
{
    public class PriceNodes
    {
        public static void GetPriceableItemNode(XmlDocument doc, string id, bool isFee, bool isCharge, string UIname)
        {
            XmlElement newPriceableItemNode = doc.CreateElement("PriceableItem");

            XmlElement idNode = doc.CreateElement("PriceableItemId");
            idNode.InnerText = id;
            newPriceableItemNode.AppendChild(idNode);

            // Plain items get only a PriceableItemId; the Type and UIname children are added only
            // for fees or charges.
            if ((isFee) || (isCharge))
            {
                // When both flags are true, isFee wins, so Type is "fee" and exactly one Type
                // child is written.
                if (isFee)
                {
                    XmlElement isFeeNode = doc.CreateElement("Type");
                    isFeeNode.InnerText = "fee";
                    newPriceableItemNode.AppendChild(isFeeNode);
                }
                else if (isCharge)
                {
                    XmlElement isChargeNode = doc.CreateElement("Type");
                    isChargeNode.InnerText = "charge";
                    newPriceableItemNode.AppendChild(isChargeNode);
                }

                XmlElement UINameNode = doc.CreateElement("UIname");
                UINameNode.InnerText = UIname;
                newPriceableItemNode.AppendChild(UINameNode);
            }

            // The new element goes under the first child node, not DocumentElement, so anything
            // placed before the root would receive it instead.
            XmlNode root = doc.FirstChild;
            root.AppendChild(newPriceableItemNode);
        }


        /// <summary>
        /// Writes the children in a fixed order: PriceableItemId, MinQty, BandPriceInUnits,
        /// SolePriceInUnits, BandPriceInMoolah, SolePriceInMoolah. Each takes its PriceBand
        /// getter's string unchanged.
        /// </summary>
        public static void GetPriceNode(XmlDocument doc, string priceableItemId, PriceBand band)
        {
            
            XmlElement newPriceNode = doc.CreateElement("Price");

            XmlElement idNode = doc.CreateElement("PriceableItemId");
            idNode.InnerText = priceableItemId;
            newPriceNode.AppendChild(idNode);

            XmlElement minNode = doc.CreateElement("MinQty");
            minNode.InnerText = band.MinQty;
            newPriceNode.AppendChild(minNode);

            XmlElement bandUnitsNode = doc.CreateElement("BandPriceInUnits");
            bandUnitsNode.InnerText = band.BandPriceInUnits;
            newPriceNode.AppendChild(bandUnitsNode);

            XmlElement soleUnitsNode = doc.CreateElement("SolePriceInUnits");
            soleUnitsNode.InnerText = band.SolePriceInUnits;
            newPriceNode.AppendChild(soleUnitsNode);

            XmlElement bandMoolahNode = doc.CreateElement("BandPriceInMoolah");
            bandMoolahNode.InnerText = band.BandPriceInMoolah;
            newPriceNode.AppendChild(bandMoolahNode);

            XmlElement soleMoolahNode = doc.CreateElement("SolePriceInMoolah");
            soleMoolahNode.InnerText = band.SolePriceInMoolah;
            newPriceNode.AppendChild(soleMoolahNode);

            XmlNode root = doc.FirstChild;
            root.AppendChild(newPriceNode);
        }


        public static void GetTaxItemNode(XmlDocument doc, string id, string UIname, string rate)
        {
            XmlElement newPriceableItemNode = doc.CreateElement("Tax");

            XmlElement idNode = doc.CreateElement("PriceableItemId");
            idNode.InnerText = id;
            newPriceableItemNode.AppendChild(idNode);

            // The child here is spelled "UIName", while GetPriceableItemNode writes "UIname";
            // readers of the output must match each spelling.
            XmlElement UINameNode = doc.CreateElement("UIName");
            UINameNode.InnerText = UIname;
            newPriceableItemNode.AppendChild(UINameNode);

            XmlElement rateNode = doc.CreateElement("Rate");
            rateNode.InnerText = rate;
            newPriceableItemNode.AppendChild(rateNode);

            XmlNode root = doc.FirstChild;
            root.AppendChild(newPriceableItemNode);
        }
    }
}
