/*
 * Parses a Configuration document from a string once, in the constructor, and answers reads on it
 * by key path. It uses the same Key and Value elements as the file-backed sets. It has no writers
 * and takes no lock, and Access and Name are only stored.
 */
using System.Collections.Generic;
using System.Xml;

namespace Velneto.RetailPlatform.Config
{
    /// <summary>
    /// A read-only configuration set held in a string: a whole &lt;Configuration&gt; document (as a discount object
    /// carries its configuration data), read the way the XML config sets are read.
    /// </summary>
    public class XmlStreamConfigSet : IConfigSet
    {
        private readonly XmlDocument mDoc = new XmlDocument();

        public XmlStreamConfigSet(string xml)
        {
            // Malformed XML makes LoadXml throw here, so no instance exists without a parsed
            // document.
            mDoc.LoadXml(xml);
        }

        public string Access { get; set; }

        public string Name { get; set; }

        public string[] GetSubKeyNames(string keypath)
        {
            return ChildNames(mDoc.FindKeyNode(keypath), "Key");
        }

        public string[] GetValueNames(string keypath)
        {
            return ChildNames(mDoc.FindKeyNode(keypath), "Value");
        }

        public bool KeyExists(string keypath)
        {
            return mDoc.FindKeyNode(keypath) != null;
        }

        public bool ValueExists(string keypath, string valuename)
        {
            return FindValue(keypath, valuename) != null;
        }

        public string GetValue(string keypath, string valuename)
        {
            XmlNode value = FindValue(keypath, valuename);
            return value == null ? null : value.InnerText;
        }

        public string GetValue(string keypath, string valuename, string defaultdata)
        {
            // An empty Value element gives "" rather than the default; only a missing key or value
            // gives defaultdata.
            return GetValue(keypath, valuename) ?? defaultdata;
        }

        private XmlNode FindValue(string keypath, string valuename)
        {
            XmlNode key = mDoc.FindKeyNode(keypath);
            if (key != null)
            {
                foreach (XmlNode child in key.ChildNodes)
                {
                    // Names are compared exactly and case sensitively, and the first matching
                    // Value wins.
                    if (child.NodeType == XmlNodeType.Element && child.Name == "Value" && child.Attributes["Name"] != null
                        && child.Attributes["Name"].Value == valuename)
                    {
                        return child;
                    }
                }
            }
            return null;
        }

        private static string[] ChildNames(XmlNode parent, string element)
        {
            List<string> names = new List<string>();
            if (parent != null)
            {
                foreach (XmlNode child in parent.ChildNodes)
                {
                    // Elements without a Name attribute are skipped, so they never appear as keys
                    // or values.
                    if (child.NodeType == XmlNodeType.Element && child.Name == element && child.Attributes["Name"] != null)
                    {
                        names.Add(child.Attributes["Name"].Value);
                    }
                }
            }
            return names.ToArray();
        }
    }
}
