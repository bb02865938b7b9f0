/*
 * Static helpers for XML output and lookup: building a one-entry error document, writing a
 * document to disk in place of any old copy, and reading the inner XML of a node selected by an
 * XPath from the root element.
 */
using System ;
using System.IO;
using System.Xml;
using System.Xml.XPath;

namespace Velneto.PM.PlatformConversionModule
{
	/// <summary>
	/// Shared helpers for building error documents, saving files and reading configuration values.
	/// </summary>
	public class ConversionSupport
	{
		public ConversionSupport()
		{
		}

		public  static XmlDocument createErrorDoc(String eleString, String errorMsg)
		{
			XmlDocument errorlog = new XmlDocument( );
			XmlElement errorfile = errorlog.CreateElement("PlatformConversionModuleErrorFile");
			errorlog.AppendChild(errorfile);

			// Element names cannot hold spaces, so "Bad Input" becomes the element Bad_Input.
			eleString = eleString.Replace(' ' , '_');
			XmlElement error = errorlog.CreateElement(eleString);
			error.InnerText = errorMsg;
			errorfile.AppendChild(error);

			return errorlog;
		}

		public static void  SaveFile(XmlDocument doc, String filepath)
		{
			String path = Path.GetDirectoryName(filepath);

			// Creates the whole missing directory chain, then removes an existing file before
			// saving.
			if(!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}

			if(File.Exists(filepath))
			{
				File.Delete(filepath);
			}
			doc.Save(filepath);
		}

		public static string ConfigFind(XmlDocument file , string keytag)
		{
            XmlNode node = file.DocumentElement;
            // keytag is evaluated relative to the root element; if nothing matches, x is null and
            // reading InnerXml throws.
            XmlNode x = node.SelectSingleNode(keytag);
            return x.InnerXml;
		}

		public class Padlock
		{
		}

	}
}
