/*
 * Parses the name/value pairs carried in a URL's query string and fragment into an XML element
 * named url, with one child element per pair, and stores its text under XML_Response. The pair
 * separator and the key/value separator both come from the response configuration key. Names
 * listed under its response_keys subkey rename the child elements they map to. The XSLT file name,
 * if one is configured, is recorded the same way as in the other extractors.
 */
using System;
using System.Xml.Linq;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Json;

namespace Velneto.RetailPlatform.InternetConnector
{
    public class UrlDataExtractor : DataExtractorBase
    {
        private void AddPairs(XElement parent, string[] pairs)
        {
            foreach (string pair in pairs)
            {
                // Splitting always yields at least one piece, so the key is tuple[0]. A pair with
                // more than one separator keeps only the first two pieces: for example, a=b=c
                // split on '=' gives element a with value b.
                string[] tuple = pair.Split(new string[]{Cfg.GetString(CfgResponseKey, "key_value_separator")}, StringSplitOptions.None);
                if (tuple == null || tuple.Length < 1) { continue; } // bad input

                XElement newNode = null;
                string key = tuple[0].Trim();
                // A pair without a separator, for example flag, becomes an empty element, which
                // can still be renamed through response_keys.
                if (tuple.Length < 2) // no value
                {
                    if (Cfg.ValueExists(CfgResponseKey + @"\response_keys", key))
                    {
                        newNode = new XElement(Cfg.GetString(CfgResponseKey + @"\response_keys", key));
                    }
                    else
                    {
                        newNode = new XElement(key);
                    }
                }
                else // with value attached
                {
                    if (Cfg.ValueExists(CfgResponseKey + @"\response_keys", key))
                    {
                        newNode = new XElement(Cfg.GetString(CfgResponseKey + @"\response_keys", key), tuple[1].Trim());
                    }
                    else
                    {
                        newNode = new XElement(key, tuple[1].Trim());
                    }
                }

                parent.Add(newNode);
            }
        }

        public override void ExtractData()
        {
            // we are dealing with xml first
            if (Cfg.ValueExists(CfgResponseKey, "xslt"))
            {
                string fileName = Cfg.GetString(CfgResponseKey, "xslt");
                if (string.IsNullOrEmpty(fileName) == false)
                {
                    fileName = PathAccessor.Qualify(fileName);
                    if (File.Exists(fileName) == false)
                    {
                        Logger.LogWarning("UrlDataExtractor", "ExtractData", "the XSLT file '{0}' does not exist.", fileName);
                    }
                }

                _data.Add("XSLT_File_Name", fileName);
            }
            else // we do not have an xslt, return the response xml as is.
            {
                Logger.LogDebug("UrlDataExtractor", "ExtractData", "there is no XSLT under the configuration key '{0}'.", CfgResponseKey);
            }
            
            Uri tempUri = new Uri(URL);
            var xml = new XElement("url");
            string urlPart = tempUri.Query.TrimStart('?');
            // Query pairs are added before fragment pairs, and empty pieces from doubled
            // separators are dropped. For example, ?a=1#b=2 with '&' and '=' yields
            // <url><a>1</a><b>2</b></url>.
            string[] paramValuePairs = urlPart.Split(new string[] {Cfg.GetString(CfgResponseKey, "pair_separator")}, StringSplitOptions.RemoveEmptyEntries);
            AddPairs(xml, paramValuePairs);


            urlPart = tempUri.Fragment.TrimStart('#');
            paramValuePairs = urlPart.Split(new string[] {Cfg.GetString(CfgResponseKey, "pair_separator")}, StringSplitOptions.RemoveEmptyEntries);
            AddPairs(xml, paramValuePairs);

            _data["XML_Response"] = xml.ToString();
        }
    }
}
