using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using System.IO;

namespace MhuLib
{
    public class ConfigHelper
    {
        #region Methods
        public static bool GetBool(string fullPath, string key, string value, string defaultVal)
        {
            return bool.Parse(GetString(fullPath, key, value, defaultVal));
        }

        public static string GetString(string fullPath, string key, string value, string defaultVal)
        {
            string retVal = defaultVal;     // initialize to what the default is
            try
            {
                if (File.Exists(fullPath))
                {
                    XmlDocument document = new XmlDocument();
                    document.Load(fullPath);

                    // get all of the <Key> elements under the configuration
                    XmlNode configNode = document.SelectSingleNode("//Configuration");
                    XmlNodeList keyNodes = configNode.ChildNodes;
                    // walk all of the keys
                    IEnumerator keyEnumerator = keyNodes.GetEnumerator();
                    while (keyEnumerator.MoveNext())
                    {
                        XmlNode node = keyEnumerator.Current as XmlNode;
                        if (node.Name.ToUpper().Equals("KEY"))
                        {
                            // ok, is the current "Key" the one we want (key name we are looking for, like MhuApp)
                            XmlAttributeCollection keyAttribs = node.Attributes;
                            IEnumerator keyAttribEnum = keyAttribs.GetEnumerator();
                            while (keyAttribEnum.MoveNext())
                            {
                                XmlAttribute keyAttrib = keyAttribEnum.Current as XmlAttribute;
                                if (keyAttrib.Value.Equals(key))
                                {
                                    // ok, found our key (lik MhuApp), now get the "Values" which will contained the <Value> keys
                                    XmlNodeList valueKeyNodes = node.ChildNodes;
                                    IEnumerator valueKeyEnum = valueKeyNodes.GetEnumerator();
                                    while (valueKeyEnum.MoveNext())
                                    {
                                        // walk all of the value nodes
                                        XmlNode valueKeyNode = valueKeyEnum.Current as XmlNode;
                                        if (valueKeyNode.Name.ToUpper().Equals("VALUE"))
                                        {
                                            // ok, look for the value attribute (like key could be "Build", the value could be "Start")
                                            IEnumerator valueAttribsEnum = valueKeyNode.Attributes.GetEnumerator();
                                            while (valueAttribsEnum.MoveNext())
                                            {
                                                XmlAttribute valueAttrib = valueAttribsEnum.Current as XmlAttribute;
                                                if (valueAttrib.Value.Equals(value))
                                                {
                                                    // ok, name matches (example above Build)
                                                    return valueKeyNode.InnerText;
                                                }
                                                // else... keep looking, there may be a better match for you
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // eat it
            }
            return retVal;
        }

        private const string TMP_PATH = @"C:\temp\";
        public const string DEMO_MODE_FILENAME_PREFIX = @"C:\temp\MhuDemo";
        public const int DEMO_MODE_ALLOW_UPGRADE_ALWAYS = 8;

        public static bool DemoMode(int demoNumber)
        {
            return File.Exists(string.Format("{0}{1}.txt", DEMO_MODE_FILENAME_PREFIX, demoNumber));
        }
        #endregion Methods
    }


}
