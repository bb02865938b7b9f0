using System;
using System.Xml;
using System.Collections;

namespace Velneto.PM.PlatformConversionModule
{
	/// <summary>
	/// A class for serializing and deserializing config tables.
	/// </summary>
	public class ConfigTableSerializer
	{
		/// <summary>
		/// The root name for the configuration.
		/// </summary>
		static string m_header;

		/// <summary>
		/// The element name for a key
		/// </summary>
		static string m_keyString;

		/// <summary>
		/// The element name for a value
		/// </summary>
		static string m_valueString;

		/// <summary>
		/// Static initialization of private static values.
		/// </summary>
		static ConfigTableSerializer ()
		{ // default values...only for backwards compatibility!
			m_header = "Configuration";
			m_keyString = "Key";
			m_valueString = "Value";
		}

		/// <summary>
		/// Sets the header
		/// </summary>
		/// <param name="header"></param>
		public static void setHeader(String header)
		{
			m_header = header;
		}

		/// <summary>
		/// Sets the key String
		/// </summary>
		/// <param name="key"></param>
		public static void setKeyString(String key)
		{
			m_keyString = key;
		}

		/// <summary>
		/// Sets the value String
		/// </summary>
		/// <param name="val"></param>
		public static void setValueString(String val)
		{
			m_valueString = val;
		}


		/// <summary>
		/// Serializes a Hashtable into an XML file.
		/// </summary>
		/// <param name="ht">
		/// Table to serialize.
		/// </param>
		/// <returns>
		/// An XML document with the table.
		/// </returns>
		public static XmlDocument Serialize ( Hashtable ht )
		{
			XmlDocument doc = new XmlDocument();
			XmlElement sys = doc.CreateElement(m_header);
			doc.AppendChild(sys);

			Serialize(doc, sys, ht);

			return doc;
		}


		/// <summary>
		/// Serializes an XML document to a Hashtable
		/// </summary>
		/// <param name="doc">Document to Serialize</param>
		/// <returns>The table read from the document</returns>
		public static Hashtable Serialize(XmlDocument doc)
		{
			Hashtable ht = Hashtable.Synchronized(new Hashtable());
			XmlNodeList sys = doc.GetElementsByTagName ( m_header );
			if (sys.Count != 1)
			{
				return ht;
			}
			
			Serialize(ht, sys[0]);

			return ht;
		}


		/// <summary>
		/// Takes a config XML file and parses all the values into
		/// one big hashtable.
		/// </summary>
		/// <param name="ht">
		/// The master hashtable.
		/// </param>
		/// <param name="parent">
		/// The current parent node we are parsing.
		/// </param>
		private static void Serialize ( Hashtable ht, XmlNode parent )
		{
			XmlNodeList nl = parent.ChildNodes;
			foreach ( XmlNode xnode in nl )
			{
				if (xnode.Name.Equals("Key"))
				{
					Hashtable subht = Hashtable.Synchronized(new Hashtable());
					Serialize(subht, xnode);
					string key = xnode.Attributes["Name"].Value;
					ht[key] = subht;				
				} 
				else if (xnode.Name.Equals("Value"))
				{
					string val = xnode.Attributes["Name"].Value;
					if (xnode.ChildNodes.Count == 0 ||
						xnode.ChildNodes[0] is XmlText)
					{
						ht[val] = xnode.InnerText;
					} 
					else
					{
						ht[val] = xnode.InnerXml;
					}
				}
			}

		}

		/// <summary>
		/// Serializes the Hashtable into an Xml Document
		/// </summary>
		/// <param name="doc">Document to serialize too</param>
		/// <param name="parent">Parent node</param>
		/// <param name="ht">Hashtable to serialize</param>
		private static void Serialize ( XmlDocument doc, XmlNode parent, Hashtable ht )
		{
			lock ( ht.SyncRoot )
			{
				foreach ( object o in ht.Keys )
				{
					string key = o as string;
					XmlNode node;
					if (key != null)
					{
						object obj = ht[key];
						if (obj is Hashtable)
						{
							node = doc.CreateElement(m_keyString);
							Serialize(doc, node, (Hashtable) obj);
						} 
						else
						{
							node = doc.CreateElement(m_valueString);
							string val =  obj.ToString();
							
							if ( val != null && val.Length > 0 && val[0] == '<')
							{
								node.InnerXml = obj.ToString();
							}
							else
							{
								node.InnerText = obj.ToString();
							}
							

						}
						XmlAttribute attrib = doc.CreateAttribute("Name");
						attrib.Value = key;
						node.Attributes.Append(attrib);
                        parent.AppendChild(node);
					}
				}
			}
		}
	}
}
