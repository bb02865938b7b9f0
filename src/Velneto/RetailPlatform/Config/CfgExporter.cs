using System.Xml;

namespace Velneto.RetailPlatform.Config
{
    /// <summary>
    /// Exports configuration keys to the settings file format that CfgImporter reads:
    ///   &lt;CfgExport&gt; &lt;AddKey Name="Set\Key\Path"&gt; &lt;AddValue Name="ValueName"&gt;text&lt;/AddValue&gt; ... &lt;/AddKey&gt; ... &lt;/CfgExport&gt;
    /// A key's sub keys follow it as AddKeys of their own, with their full paths.
    /// </summary>
    public static class CfgExporter
    {
        public const string RootName = "CfgExport";

        /// <summary>A new, empty export document (its first child is the CfgExport element); the comment, if any, is kept in it.</summary>
        public static XmlDocument StartExportConfig(string comment)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(RootName);
            doc.AppendChild(root);
            if (!string.IsNullOrEmpty(comment))
                root.AppendChild(doc.CreateComment(comment));
            return doc;
        }

        /// <summary>Adds the key, its values and all its sub keys to the export document.</summary>
        public static void ExportConfig(string keyPath, XmlDocument exportDoc)
        {
            if (exportDoc == null || exportDoc.DocumentElement == null || !Cfg.KeyExists(keyPath))
                return;
            keyPath = keyPath.TrimEnd('\\');
            XmlElement addKey = exportDoc.CreateElement("AddKey");
            addKey.SetAttribute("Name", keyPath);
            foreach (string valueName in Cfg.GetValueNames(keyPath))
            {
                XmlElement addValue = exportDoc.CreateElement("AddValue");
                addValue.SetAttribute("Name", valueName);
                addValue.InnerText = Cfg.GetString(keyPath, valueName, "");
                addKey.AppendChild(addValue);
            }
            exportDoc.DocumentElement.AppendChild(addKey);
            foreach (string subKey in Cfg.GetSubKeyNames(keyPath))
                ExportConfig(keyPath + "\\" + subKey, exportDoc);
        }
    }
}
