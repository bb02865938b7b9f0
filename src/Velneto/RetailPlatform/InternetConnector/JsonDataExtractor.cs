/*
 * Converts a JSON response into XML and stores it in the extractor's _data under XML_Response.
 * When the response configuration has an xslt value, it also stores the qualified XSLT file name
 * under XSLT_File_Name.
 */
using System;
using System.IO;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Json;

namespace Velneto.RetailPlatform.InternetConnector
{
    public class JsonDataExtractor : DataExtractorBase
    {
        public override void ExtractData()
        {
            // We are dealing with XML only.
            if (Cfg.ValueExists(CfgResponseKey, "xslt"))
            {
                string fileName = Cfg.GetString(CfgResponseKey, "xslt");
                if (string.IsNullOrEmpty(fileName) == false)
                {
                    fileName = PathAccessor.Qualify(fileName);
                    if (File.Exists(fileName) == false)
                    {
                        Logger.LogWarning("TextDataExtractor", "ExtractData", "the XSLT file '{0}' does not exist.", fileName);
                    }
                }

                // The name is stored even when the file does not exist or the value is empty, so a
                // missing file only produces a warning.
                _data.Add("XSLT_File_Name", fileName);
            }
            else // we do not have an xslt, return the response text as is.
            {
                Logger.LogDebug("JsonDataExtractor", "ExtractData", "there is no XSLT under the configuration key '{0}'.", CfgResponseKey);
            }

            IJsonNode json = JsonNode.Load(ResponseText);
            // When the text cannot be parsed, XML_Response is never added, so code that reads
            // _data must handle its absence.
            if (json == null)
            {
                Logger.LogDebug("JsonDataExtractor", "ExtractData", "unable to parse response text to JSON structures.{0}{1}", Environment.NewLine, ResponseText);
                return;
            }

            _data.Add("XML_Response", json.ToXml().ToString());
        }
    }
}
