/*
 * Reads and writes a small XML manifest named HubCatalogManifest.xml inside a folder. The manifest
 * holds a timestamp-style sequence number and a revision number. The folder comes from the
 * constructor or ManifestFolder. Load parses the file into the two fields,
 * CreateNewManifestSequenceNumber stamps a new sequence number from the local clock, and Save
 * writes the file back. IsPricingSupported compares the loaded revision against a minimum.
 * Failures are logged and reported as false rather than thrown.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.HubCatalogManagement
{
    public class CatalogManifest
    {
        private LoggingHelper _log;
 
        private string _manifestPath;
        private string _manifestVersion;
        private string _manifestRevision;

        /// <summary>
        /// Produces a 14-digit string (year through seconds), so sequence numbers sort as text in
        /// time order.
        /// </summary>
        public  static string MANIFEST_VERSION_SEQNO_FORMAT = "yyyyMMddHHmmss";
        private static string MANIFEST_FILENAME = "HubCatalogManifest.xml";
        private static string MN_MANIFEST       = "Manifest";
        private static string MN_VERSION_SEQNO  = "VersionSquenceNumber";
        private static string MN_VERSION_REVISION = "RevisionNumber";
        private static string MN_VERSION_REVISION_VALUE = "2";
        private static string MN_MIN_REVISION_PRICING = "2";

        /// <summary>
        /// if a ManifestPath is given, then call Load()
        /// </summary>
        /// <param name="manifestPath"></param>
        public CatalogManifest(string manifestPath)
        {
            _log = new LoggingHelper("HubCatalogManifest");
            // Only the folder is stored; Load still has to be called before the sequence number or
            // revision has a value.
            _manifestPath = manifestPath;            
        }

        public CatalogManifest()
        {
            _log = new LoggingHelper("HubCatalogManifest");
        }

        /// <summary>
        /// for exporting you can first create a folder and set it here.
        /// </summary>
        public string ManifestFolder  
        { 
            // Write-only; this is the same folder that Load and Save combine with the fixed file
            // name.
            set { _manifestPath = value; }
        }
 

        public string ManifestRevision
        {
            get { return _manifestRevision; }
        }
        public string ManifestSequenceNumber
        {
            get { return _manifestVersion; }
        }

        public string CreateNewManifestSequenceNumber()
        {
            // Uses local time, and the new value is kept so a following Save writes it.
            _manifestVersion = DateTime.Now.ToString(MANIFEST_VERSION_SEQNO_FORMAT);
            return _manifestVersion;
        }

        /// <summary>
        /// utilize LINQ to read the XML in the file 
        /// </summary>
        public bool Load()
        {
            bool result = true;
            // Cleared first so the check after parsing reports a file that has no sequence value.
            // The revision is not cleared, so an earlier value stays if the file has none.
            _manifestVersion = null;

            try
            {
                string filePath = Path.Combine(this._manifestPath,MANIFEST_FILENAME);
                if (File.Exists(filePath))
                {
                    var root = XElement.Load(filePath);
                    // Matches on the first attribute's value whatever its name. An element without
                    // attributes makes FirstAttribute null, and the resulting exception is caught
                    // below as a failed load.
                    var keys = from key in root.Elements("Key")
                               where key.FirstAttribute.Value == MN_MANIFEST
                               select key;

                    var elements = from val in keys.Elements("Value")
                                   where val.FirstAttribute.Value == MN_VERSION_SEQNO
                                   select val;

                    // Only the first matching Value is used, and empty text counts as missing.
                    if ((elements != null) && (elements.Count() > 0) && (elements.ElementAt(0).Value.Length>0))
                    {
                        this._manifestVersion = elements.ElementAt(0).Value;
                        _log.LogInfo("Load: {0} = {1}", MN_VERSION_SEQNO, this._manifestVersion);
                    }

                    elements = from val in keys.Elements("Value")
                               where val.FirstAttribute.Value == MN_VERSION_REVISION
                               select val;

                    if ((elements != null) && (elements.Count() > 0) && (elements.ElementAt(0).Value.Length > 0))
                    {
                        this._manifestRevision = elements.ElementAt(0).Value;
                        _log.LogInfo("Load: {0} = {1}", MN_VERSION_REVISION, this._manifestRevision);
                    }

                }
                else
                {
                    _log.LogErr("Load: could not file mainifest file {0}", filePath);
                    result = false;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Load: {0}", ex.Message);
                result = false;
            }

            // A readable file still yields false when no sequence number was found, while a
            // missing revision does not fail the load.
            if (_manifestVersion == null)
            {
                _log.LogErr("Load: VersionSquenceNumber is null {0}");
                result = false;
            }
            return result;
        }

        public bool Save()
        {
            bool result = true;
            try
            {
                // The revision written is always the constant "2", not the loaded value, so Save
                // then Load gives revision 2. A null sequence number is formatted as empty text,
                // which makes a later Load return false.
                string[] content = {
                      "<Configuration>"
                    , string.Format("\t<Key Name=\"{0}\">", MN_MANIFEST)
                    , string.Format("\t\t<Value Name=\"{0}\">{1}</Value>", MN_VERSION_REVISION, MN_VERSION_REVISION_VALUE)
                    , string.Format("\t\t<Value Name=\"{0}\">{1}</Value>", MN_VERSION_SEQNO , this._manifestVersion )
                    , "\t</Key>"
                    , "</Configuration>"
                };
                // Overwrites any existing manifest. A null folder makes Path.Combine throw, which
                // is logged and returned as false.
                File.WriteAllLines(Path.Combine(this._manifestPath, MANIFEST_FILENAME), content);
            }
            catch (Exception ex)
            {
                _log.LogErr("Save: {0}", ex.Message);
                result = false;
            }
            return result;
        }

        public bool IsPricingSupported()
        {
            bool isSupported = false;
        
            try
            {
                // A null or non-numeric revision throws here and leaves the result false. For
                // example, "2" gives 2 >= 2, which is true, while "1" gives false.
                int numManifestRevision = int.Parse(this._manifestRevision);
                int numMinPricingRevValue = int.Parse(MN_MIN_REVISION_PRICING);
                isSupported = (numManifestRevision >= numMinPricingRevValue);
            }
            catch (Exception)
            {
            }

            return isSupported;
        }
    }
}
