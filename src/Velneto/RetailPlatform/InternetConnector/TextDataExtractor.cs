/*
 * Turns a delimited text response into XML. The response is split into pairs by the configured
 * pair separator, and each pair is split into a name and a value by the key/value separator. Each
 * pair becomes a child element of a "text" root, renamed when the response_keys section has an
 * entry for it. The XML is stored in _data under "XML_Response". When an xslt setting exists, its
 * path is recorded too, and only a warning is logged if the file is missing.
 */
using System;
using System.IO;

using System.Xml.Linq;

using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.InternetConnector
{
  public class TextDataExtractor : DataExtractorBase
  {
    public override void ExtractData()
    {
      if (!Cfg.ValueExists(CfgResponseKey, "xslt"))
      {
        Logger.LogDebug("TextDataExtractor", "ExtractData", "there is no XSLT under the configuration key '{0}'.", CfgResponseKey);
      }
      else
      {
        string xsltFile = Cfg.GetString(CfgResponseKey, "xslt");

        if (!string.IsNullOrEmpty(xsltFile))
        {
          xsltFile = PathAccessor.Qualify(xsltFile);

          if (!File.Exists(xsltFile))
          {
            Logger.LogWarning("TextDataExtractor", "ExtractData", "the XSLT file '{0}' does not exist.", xsltFile);
          }
        }

        _data.Add("XSLT_File_Name", xsltFile);
      }

      XElement xml = new XElement("text");

      string[] pairs = ResponseText.Split(new[] { Cfg.GetString(CfgResponseKey, "pair_separator") }, StringSplitOptions.RemoveEmptyEntries);

      foreach (string pair in pairs)
      {
        string[] keyValue = pair.Split(new[] { Cfg.GetString(CfgResponseKey, "key_value_separator") }, StringSplitOptions.None);

        if (keyValue == null || keyValue.Length < 1) { continue; }

        XElement el = null;
        
        string key = keyValue[0].Trim();

        // A pair without a separator becomes an empty element.
        if (keyValue.Length < 2)
        {
          if (Cfg.ValueExists(CfgResponseKey + "\\response_keys", key))
          {
            el = new XElement(Cfg.GetString(CfgResponseKey + "\\response_keys", key));
          }
          else
          {
            el = new XElement(key);
          }
        }
        else
        {
          // The value is URL-unescaped, so "a%20b" becomes "a b". Only the second segment is kept:
          // with "=", "k=v=w" gives "v".
          string value = Uri.UnescapeDataString(keyValue[1]).Trim();
          
          if (Cfg.ValueExists(CfgResponseKey + "\\response_keys", key))
          {
            el = new XElement(Cfg.GetString(CfgResponseKey + "\\response_keys", key), value);
          }
          else
          {
            el = new XElement(key, value);
          }
        }

        xml.Add(el);
      }

      _data["XML_Response"] = xml.ToString();
    }
  }
}
