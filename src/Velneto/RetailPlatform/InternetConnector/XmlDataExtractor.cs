/*
 * Passes an XML response through unchanged by storing the raw response text under XML_Response.
 * When the response configuration has an xslt value, it also stores the qualified file name under
 * XSLT_File_Name.
 */
using System.IO;
using Velneto.RetailPlatform.Config;


namespace Velneto.RetailPlatform.InternetConnector
{
    public class XmlDataExtractor : DataExtractorBase
    {
        public override void ExtractData()
        {
            // we are dealing with xml first
            if (Cfg.ValueExists(CfgResponseKey, "xslt"))
            {
                string fileName = Cfg.GetString(CfgResponseKey, "xslt");
                if (string.IsNullOrEmpty(fileName) == false)
                {
                    fileName = PathAccessor.Qualify(fileName);
                    // A missing file is only logged and its name is still recorded, while an empty
                    // value is stored without being qualified.
                    if (File.Exists(fileName) == false)
                    {
                        Logger.LogWarning("XmlDataExtractor", "ExtractData", "the XSLT file '{0}' does not exist.", fileName);
                    }
                }

                _data["XSLT_File_Name"] = fileName;
            }
            else // we do not have an xslt, return the response xml as is.
            {
                Logger.LogDebug("XmlDataExtractor", "ExtractData", "there is no XSLT under the configuration key '{0}'.", CfgResponseKey);
            }

            _data["XML_Response"] = ResponseText;
        }
    }
}
