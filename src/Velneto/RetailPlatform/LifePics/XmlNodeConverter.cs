/*
 * Renders an XmlNode tree as indented text for logging or an HTML page, writing element names
 * only, dropping attributes and writing text as is. The recursive walker appends to one shared
 * StringBuilder; XmlNodeToString returns it bare and XmlNodeToStringForHtml wraps it in a
 * read-only textarea.
 */
using System;
using System.Xml;
using System.Text;
namespace Velneto.RetailPlatform.LifePics
{
	public class XmlNodeConverter
	{
		public XmlNodeConverter() { }

        public static StringBuilder XmlNodeToString(XmlNode node, int indentCount)
        {
            StringBuilder xmlString = new StringBuilder();
            XmlNodeToStringRecurse(node, indentCount, xmlString);
            return xmlString;
        }

        public static StringBuilder XmlNodeToStringForHtml(XmlNode node, int indentCount)
        {
            StringBuilder xmlString = new StringBuilder("<textarea readonly rows=\"15\" cols=\"80\">");
            XmlNodeToStringRecurse(node, indentCount, xmlString);
            xmlString.Append("</textarea>");
            return xmlString;
        }

        /// <summary>
        /// Indentation grows by three spaces per level: with indentCount 3, the name "a" gives
        /// "&lt;a&gt;" padded to width 6, which is "   &lt;a&gt;".
        /// </summary>
        public static void XmlNodeToStringRecurse(XmlNode node, int indentCount, StringBuilder xmlString)
        {
            string elementStart = "<" + node.Name + ">";
            elementStart = elementStart.PadLeft(elementStart.Length + indentCount, ' ');
            string elementEnd = "</" + node.Name + ">";

            if (node.HasChildNodes)
            {
                // When the first child is text, the node's whole InnerText, including the text of
                // any later child elements, goes on one line.
                if (node.FirstChild.NodeType == XmlNodeType.Text)
                {
                    String innerText = node.InnerText;
                    if (innerText == null)
                    {
                        string selfClosingElement = "<" + node.Name + " />";
                        xmlString.Append(selfClosingElement.PadLeft(selfClosingElement.Length + indentCount, ' ') + Environment.NewLine);
                    }
                    else
                    {
                        xmlString.Append(elementStart + node.InnerText + elementEnd + Environment.NewLine);
                    }
                }
                else
                {
                    xmlString.Append(elementStart + Environment.NewLine);
                    foreach (XmlNode child in node.ChildNodes)
                        XmlNodeToStringRecurse(child, indentCount + 3, xmlString);
                    // PadLeft with no fill character pads with spaces, matching the opening tag's
                    // indent.
                    xmlString.Append(elementEnd.PadLeft(elementEnd.Length + indentCount) + Environment.NewLine);
                }
            }
            else
            {
                // Childless nodes, including empty elements, print as self-closing, for example
                // "<x />".
                string selfClosingElement = "<" + node.Name + " />";
                xmlString.Append(selfClosingElement.PadLeft(selfClosingElement.Length + indentCount, ' ') + Environment.NewLine);
            }
        }
	}
}
