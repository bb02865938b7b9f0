/*
 * Parses the <item> children of a config section into DiagnosticContentItem objects. An item is
 * kept only when its enabled attribute parses as true, and the kept items are returned sorted by
 * seq. Any exception while reading an item drops just that item and logs its seq. The static
 * attribute readers are also used by CopyFileFilterConfigHandler.
 */
using System;
using System.Xml;
using System.Configuration;
using System.Collections;

namespace CreateDiagnosticLog
{
	public class DiagnosticContentsConfigHandler : IConfigurationSectionHandler
	{

		#region methods

		public object Create(object parent, object configContext, XmlNode section)
		{
			XmlNodeList itemNodeList = section.SelectNodes("item");

			if (itemNodeList != null)
			{
				ArrayList rtn = new ArrayList(itemNodeList.Count);
				foreach (XmlNode itemNode in itemNodeList)
				{
					// Stays -1 in the log message when the seq attribute itself fails to parse.
					int seqNum=-1;
					try
					{
						seqNum=GetIntegerAttribute(itemNode,"seq");
						// A missing or unparsable enabled attribute counts as false, so the item
						// is silently left out.
						bool bEnabled=GetBooleanAttribute(itemNode,"enabled");
						if (bEnabled==true)
						{
							DiagnosticContentItem dci = new DiagnosticContentItem();
							dci.seqNumber = seqNum;
							dci.itemType = GetStringAttribute(itemNode, "type");
							dci.itemValue = GetStringAttribute(itemNode, "value");
							dci.outFolder = GetStringAttribute(itemNode, "outfolder");
							dci.seconds = GetIntegerAttribute(itemNode, "time");
							dci.postAction=GetStringAttribute(itemNode,"postAction");


							rtn.Add(dci);
						}
					}
					catch(Exception e)
					{
						CreationLog.Log("Error parsing DiagnosticContent item {0} from app.config\n\n{1}", seqNum, e );
					}
				}
				// ArrayList.Sort is not stable, so items that share a seq may come out in any
				// order.
				rtn.Sort(); //items are in sequence number order
				return rtn;
			}
			return null;
		}

		#endregion methods

		#region XmlNode command attribute GET methods
		/// <summary>
		/// Only "true" or "false", ignoring case and surrounding spaces, parse; a value such as
		/// "yes" is logged and treated as false.
		/// </summary>
		public static bool GetBooleanAttribute(XmlNode node, string attributeName)
		{
			bool bEnabled = false;
			XmlAttribute att = node.Attributes[attributeName];
			try
			{
				if (null!=att && null!=att.Value)
					bEnabled = System.Boolean.Parse(att.Value.Trim());
			}
			catch(Exception e)
			{
				CreationLog.Log("Error parsing anable attribute in  app.config\n\n{0}",e.ToString());
				bEnabled = false;
			}
			return bEnabled;

		}
		public static string GetStringAttribute(XmlNode node, string attributeName)
		{
			XmlAttribute att = node.Attributes[attributeName];

			if (att == null || att.Value == null)
			{
				return "";
			}

			return att.Value;
		}

		/// <summary>
		/// A missing or empty attribute gives 0; for example, time="abc" throws here, and Create
		/// then drops that item.
		/// </summary>
		public static int GetIntegerAttribute(XmlNode node, string attributeName)
		{
			string strValue = GetStringAttribute(node, attributeName);
			if (strValue == null || strValue.Length == 0)
				return 0;

			return System.Int32.Parse(strValue);
		}
		#endregion XmlNode command attribute GET methods


	}
}
