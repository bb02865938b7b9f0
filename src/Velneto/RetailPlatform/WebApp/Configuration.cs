/*
 * Builds a configuration dictionary for the web app and sends it as JSON in an HTTP PUT. Every key
 * that CfgGetter reports is gathered as a (parent, key, value) triple and nested one level deep
 * under its parent name. The raw version string is then replaced by a parsed object, the system id
 * is overwritten, and store and retailer fields from SolrerioDevice are merged in. Upload
 * serializes the result, logs the request and response, and reports a single completed step
 * through the callback. The only shared state is the lazily created static logger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

using Velneto.RetailPlatform.Solrerio;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.SoftwareManifest;

namespace Velneto.RetailPlatform.WebApp
{
   public class Configuration : IUploader
    {
        private const string _KEY_VERSION           = "version";
        private const string _KEY_SYSTEM_ID         = "system_id";
        private const string _KEY_RETAILER_ID       = "retailer_id";
        private const string _KEY_RETAILER_STORE_ID = "retailer_store_id";
        private const string _KEY_STORE_ID          = "store_id";

        private const string _KEY_STORE_ADDRESS     = "store_address";
        private const string _KEY_STORE_NAME        = "name";
        private const string _KEY_STORE_LINE1       = "line1";
        private const string _KEY_STORE_LINE2       = "line2";
        private const string _KEY_STORE_MUNICIPALITY= "municipality";
        private const string _KEY_STORE_REGION      = "region";
        private const string _KEY_STORE_POSTAL_CODE = "postal_code";
        private const string _KEY_STORE_TELEPHONE   = "telephone";

        private const string _JSON_KEY_SOFTWARE_NAME  = "name";
        private const string _JSON_KEY_SOFTWARE_MAJOR = "major";
        private const string _JSON_KEY_SOFTWARE_MINOR = "minor";
        private const string _JSON_KEY_SOFTWARE_BUILD = "build";

        private static ILoggingHelper _log;
        /// <summary>
        /// Created on first access and then shared by every instance.
        /// </summary>
        private static ILoggingHelper Log 
        {
            get 
            {
                if (_log == null)
                {
                    _log = new LoggingHelper("WebApp.Configuration");
                }
                return _log;
            }
        }

        /// <summary>
        /// Depth-first lookup: a direct hit at this level wins. Otherwise nested dictionaries are
        /// searched in key enumeration order and the first match is returned, or null if there is
        /// none.
        /// </summary>
        private Dictionary<string, object> GetParent(Dictionary<string, object> data, string key)
        {
            if (data.ContainsKey(key))
            {
                return (Dictionary<string, object>)data[key];
            }

            Dictionary<string, object> retVal = null;
            foreach (string k in data.Keys)
            {
                object obj = data[k];
                if (obj is Dictionary<string, object>)
                {
                    retVal = GetParent((Dictionary<string, object>)obj, key);
                    if (retVal != null)
                    {
                        return retVal;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the display name of the first APPLICATION entry in the current manifest. Returns
        /// null when the manager is disabled or has no entries, and FixVersionData then falls back
        /// to the configured value.
        /// </summary>
        private string GetSoftwareManifestVersion()
        {
            SoftwareManifestManager manifestManager = new SoftwareManifestManager();
            if (!manifestManager.Enabled)
            {
                Log.LogInfo("GetSoftwareManifestVersion - the SoftwareManifestManager is not enabled. No version string from SoftwareManifestManager.");
                return null;
            }
            
            List<Category> mainframeSoftwareFilter = new List<Category>();
            mainframeSoftwareFilter.Add(Category.APPLICATION);

            List<IManifestEntry> mainframeSoftwareEntries = manifestManager.GetEntriesByCategory(ManifestType.Current, mainframeSoftwareFilter);
            if (mainframeSoftwareEntries == null || mainframeSoftwareEntries.Count < 1)
            {
                Log.LogInfo("GetSoftwareManifestVersion - mo manifest entries were returned from the SoftwareManifestManager. No version string from SoftwareManifestManager.");
                return null;
            }

            return mainframeSoftwareEntries[0].ISoftwareID.DisplayNameOverride;
        }

        /// <summary>
        /// Keeps only the digit characters, so "0rc1" becomes "01". The empty catch turns a
        /// failure, such as null input, into a null result, and int.TryParse then rejects it so the
        /// field is skipped.
        /// </summary>
        private string GetNumericCharacters(string number)
        {
            string numericCharacters = null;
            try
            {
                numericCharacters = new string(number.Where(x => char.IsDigit(x)).ToArray());
            }
            catch { }
            return numericCharacters;
        }

        /// <summary>
        /// Writes only when the device returns a non-null value, so an existing entry under
        /// configPropertyName survives when the device lacks the property. Otherwise that entry is
        /// overwritten. Every caller in this class passes false for logIfMissing.
        /// </summary>
        private void SafeAddDeviceStringProperty(SolrerioDevice kd, string kdPropertyName, Dictionary<string, object> jsonObj, string configPropertyName, bool logIfMissing)
        {
            string propertyValue = kd.GetStringProperty(kdPropertyName);
            if (propertyValue == null)
            {
                if (logIfMissing)
                {
                    StringBuilder message = new StringBuilder();
                    message.AppendLine("SafeAddDeviceStringProperty - required SOLRERIO provided value is missing.");
                    message.AppendLine("SOLRERIO property name: '" + kdPropertyName + "'.");
                    message.AppendLine("WebApp config property name: '" + configPropertyName + "'.");
                    Log.LogWarn(message.ToString());
                }
                return;
            }
            jsonObj[configPropertyName] = propertyValue;
        }

      /// <summary>
      /// Determine the correct version data for the WebApp.
      /// The string provided by configuration (kiosk.properties) should
      /// represent the mainframe software contained within the upgrade package.
      /// This should be the value displayed in the 'Installed' category of the 
      /// SOLRERIO output file.
      /// 
      /// The GetSoftwareManifestVersion call will query the SoftwareManifestManager
      /// for the 'Installed' category items.  The first item will be this request
      /// output.  This is done because the SOLRERIO output file parse, and other code
      /// proved unreliable.
      /// </summary>
      /// <param name="jsonObj"></param>
      /// <returns></returns>
      private Dictionary<string, object> FixVersionData(Dictionary<string, object> jsonObj)
      {
         // To handle the case where the software version string is missing the 'version' key.
         if (!jsonObj.ContainsKey(_KEY_VERSION))
         {
            // Guarantees the key exists, so the fallback read just below cannot fail on a missing
            // key.
            jsonObj[_KEY_VERSION] = null;
         }

         // A non-blank manifest value takes precedence over the configured string.
         string versionString = GetSoftwareManifestVersion();

         // Should be for example: KCS 2.0.0
         versionString = !string.IsNullOrWhiteSpace(versionString) ?
                             versionString : (string)jsonObj[_KEY_VERSION];

         // With no usable text from either source, the version entry is left as it was (null or
         // blank).
         if (string.IsNullOrWhiteSpace(versionString))
         {
            return jsonObj;
         }

         // Parse version string
         string[] kpkVersion = versionString.Split(new char[] { ' ' });
         // A single token such as "2.0.0" has no name part, so the version stays as the plain
         // string.
         if (kpkVersion == null || kpkVersion.Length < 2)
         {
            return jsonObj;
         }

         Dictionary<string, object> versionJsonObj = new Dictionary<string, object>();
         // Example: "KCS 2.1.7 1234" gives name "KCS", major 2, minor 1 and build "1234". The
         // third dotted part, "7", is not kept.
         versionJsonObj["name"] = kpkVersion[0];

         // The test covers the whole string, build token included, and ignores case, so any "xl"
         // anywhere sets the name.
         if (versionString.ToLower().Contains("xl"))
         {
            versionJsonObj["name"] = "KPK+";
         }

         // Parse the version number
         string[] number = kpkVersion[1].Split(new char[] { '.' });

         // Major and minor are added only when their digits parse, so "x.y" produces a version
         // object with just a name.
         if (number != null && 0 < number.Length)
         {
            int numberValue;
            if (int.TryParse(GetNumericCharacters(number[0]), out numberValue))
            {
               versionJsonObj[_JSON_KEY_SOFTWARE_MAJOR] = numberValue;
            }

            if (2 <= number.Length && int.TryParse(GetNumericCharacters(number[1]), out numberValue))
            {
               versionJsonObj[_JSON_KEY_SOFTWARE_MINOR] = numberValue;
            }
         }

         // Software version build [id]
         if (3 <= kpkVersion.Length)
         {
            // The build stays a string, and any tokens after the third are dropped.
            versionJsonObj[_JSON_KEY_SOFTWARE_BUILD] = kpkVersion[2];
         }

         // The string value is replaced by the parsed object, which callers such as KpkVersion
         // depend on.
         jsonObj[_KEY_VERSION] = versionJsonObj;

         return jsonObj;
      }

      private Dictionary<string, object> FixSystemID(Dictionary<string, object> jsonObj)
      {
         // Always replaces whatever the configuration supplied under this key.
         jsonObj[_KEY_SYSTEM_ID] = CfgGetter.GetSolrerioSystemId();
         return jsonObj;
      }

      private Dictionary<string, object> AddSolrerioDeviceInformation(Dictionary<string, object> jsonObj)
      {
         // The device is looked up by system id and country code. Its values overwrite same-named
         // entries that came from the configuration.
         SolrerioDevice kd = new SolrerioDevice(CfgGetter.GetSolrerioSystemId(), CfgGetter.GetSolrerioCountryCode());

         SafeAddDeviceStringProperty(kd, "retailerId", jsonObj, _KEY_RETAILER_ID, false);
         SafeAddDeviceStringProperty(kd, "retailerStoreId", jsonObj, _KEY_RETAILER_STORE_ID, false);
         SafeAddDeviceStringProperty(kd, "storeId", jsonObj, _KEY_STORE_ID, false);

         // An address dictionary built from nested configuration keys is extended, not replaced.
         if (!jsonObj.ContainsKey(_KEY_STORE_ADDRESS))
         {
            jsonObj[_KEY_STORE_ADDRESS] = new Dictionary<string, object>();
         }
         Dictionary<string, object> storeAddress = jsonObj[_KEY_STORE_ADDRESS] as Dictionary<string, object>;

         SafeAddDeviceStringProperty(kd, "name", storeAddress, _KEY_STORE_NAME, false);
         SafeAddDeviceStringProperty(kd, "address1", storeAddress, _KEY_STORE_LINE1, false);
         SafeAddDeviceStringProperty(kd, "address2", storeAddress, _KEY_STORE_LINE2, false);
         SafeAddDeviceStringProperty(kd, "city", storeAddress, _KEY_STORE_MUNICIPALITY, false);
         SafeAddDeviceStringProperty(kd, "state", storeAddress, _KEY_STORE_REGION, false);
         SafeAddDeviceStringProperty(kd, "zip", storeAddress, _KEY_STORE_POSTAL_CODE, false);
         SafeAddDeviceStringProperty(kd, "phone", storeAddress, _KEY_STORE_TELEPHONE, false);

         return jsonObj;
      }

      /// <summary>
      /// The configuration is read into triples first, so that root values exist before nested
      /// entries are placed.
      /// </summary>
      private Dictionary<string, object> GetJsonConfigData(CfgGetter config)
      {
         List<Tuple<string, string, string>> data = new List<Tuple<string, string, string>>();

         string value;
         string parent;
         foreach (string k in config.Keys)
         {
            parent = null;
            value = null;
            config.GetValue(k, out value, out parent);
            data.Add(new Tuple<string, string, string>(parent, k, value));
         }

         // An entry with a null or empty parent is a top-level key.
         List<Tuple<string, string, string>> roots = data.FindAll(t => string.IsNullOrEmpty(t.Item1));
         Dictionary<string, object> retVal = new Dictionary<string, object>();
         foreach (Tuple<string, string, string> t in roots)
         {
            retVal[t.Item2] = t.Item3;
         }

         List<Tuple<string, string, string>> nestedData = data.FindAll(t => !string.IsNullOrEmpty(t.Item1));
         Dictionary<string, object> nestedParent;
         foreach (Tuple<string, string, string> t in nestedData)
         {
            // Nested values are always strings, so in practice the parent is found at top level.
            // It is created on first use, and later entries with the same parent share it. For
            // example, a key line1 with parent store_address ends up at
            // retVal["store_address"]["line1"].
            nestedParent = GetParent(retVal, t.Item1);
            if (nestedParent == null)
            {
               nestedParent = new Dictionary<string, object>();
               retVal[t.Item1] = nestedParent;
            }
            nestedParent[t.Item2] = t.Item3;
         }

         // Order matters here. The system id and device values are applied after the configured
         // ones, so they win on any name clash.
         retVal = FixVersionData(retVal);
         retVal = FixSystemID(retVal);

         retVal = AddSolrerioDeviceInformation(retVal);

         // The "zzz" specifier appends the local UTC offset, such as +02:00.
         retVal["local_time"] = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");

         return retVal;
      }

      /// <summary>
      /// Reads only the version key and parses it. Returns null when parsing leaves the value as a
      /// string or null, because the "as" cast fails.
      /// </summary>
      public Dictionary<string, object> KpkVersion
      {
         get 
         {
            CfgGetter cfg = new CfgGetter();

            string value;
            string parent;
            cfg.GetValue(_KEY_VERSION, out value, out parent);

            Dictionary<string, object> retVal = new Dictionary<string, object>();
            retVal[_KEY_VERSION] = value;

            retVal = FixVersionData(retVal);

            return retVal[_KEY_VERSION] as Dictionary<string, object>;
         }
      }

      /// <summary>
      /// Builds the same dictionary that Upload sends, using a fresh CfgGetter on each call.
      /// </summary>
      public Dictionary<string, object> GetConfigData()
      {
         return GetJsonConfigData(new CfgGetter());
      }

      #region IUploader Members

      public IWebAppSdk Sdk { get; set; }

      /// <summary>
      /// Runs synchronously, and the body is logged at Info level before the request is made.
      /// </summary>
      public void Upload(IHttpMethods http, string navigationUrl, ProgressCallback callback)
      {
         Log.LogDebug("UploadConfiguration - starting. . .");

         CfgGetter cfg = new CfgGetter();
         Dictionary<string, object> data = GetJsonConfigData(cfg);

         JavaScriptSerializer js = new JavaScriptSerializer();
         string body = js.Serialize(data);

         Logger.ApiRequest(Logger.LogLevel.Info, "/get_config", "PUT", navigationUrl, "Body: " + body);
         ApiResponse rsp = http.Put(new UriBuilder(navigationUrl), body);

         StringBuilder resultNotes = new StringBuilder();
         // A failure is detected through ExceptionStatus: the exception text is logged if present,
         // and otherwise the response body, or an empty string when there is none.
         string result = (rsp.ExceptionStatus != WebExceptionStatus.Success)
                            ? (rsp.Exception != null ? rsp.Exception.ToString() : "No exception information.")
                            : rsp.ResponseData ?? string.Empty;
         if (!string.IsNullOrEmpty(result))
         {
            resultNotes.Append("<pre>");
            resultNotes.Append(result);
            resultNotes.Append("</pre>");
         }
         Logger.ApiRequest(Logger.LogLevel.Debug, "/get_config", "PUT", navigationUrl, resultNotes.ToString());

         // Called once with one step of one completed, whether or not the PUT succeeded. The
         // callback must inspect rsp to tell the two apart.
         callback.Invoke(1, 1, rsp);
      }

      /// <summary>
      /// Does nothing; Upload finishes within its own call and starts no background work to stop.
      /// </summary>
      public void StopUpload()
      {
      }

      #endregion
   }
}
