/*
 * Reads, writes and edits in place XML manifests of AssetInfo records, using LINQ to XML. Load
 * adds one AssetInfo per AssetInfo element. It takes URL, size, local name and checksum from the
 * Resolution child that matches the requested resolution, or from the element itself when none
 * matches, and puts the language into the URL in place of the token from GetLanguageToken. Save
 * writes the flat form. SaveAll writes per-resolution entries for layouts by looking on disk for
 * derived JPEG files and getting their checksums from the caller's GetChecksumHandler. The two
 * assets.xml editors change the loaded document in memory, back up the untouched file before the
 * first change, and write it back only if something changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.ContentService
{
    public static class AssetInfoListExtensions
    {
        /// <summary>
        /// Appends to the list rather than replacing its contents, so calling it twice on one list
        /// duplicates entries. When language is null, URLs are left exactly as stored.
        /// </summary>
        public static void Load(this List<AssetInfo> list, string filename, Resolution res, Language? language = null)
        {
            XDocument doc = XDocument.Load(filename);
            // Resolution children are matched by comparing their Type attribute with this enum
            // name as text, so the XML must spell it exactly as the enum member does.
            string resString = Enum.GetName(typeof(Resolution), res);

            IEnumerable<XElement> assetInfos = doc.Descendants("AssetInfo").Select(assetInfo => assetInfo);
            // iterating through the content of the current asset info file...
            string replacestring = GetLanguageToken(language);
            foreach (XElement assetInfo in assetInfos)
            {
                AssetInfo ainfo = new AssetInfo();
                // Enum.Parse is case-sensitive and throws on an unknown or missing Type, which
                // aborts the whole load with earlier entries already added to the list.
                ainfo.Type = (AssetType)Enum.Parse(typeof(AssetType), (string)assetInfo.Element("Type"));
                ainfo.Description = (string)assetInfo.Element("Description");

                // Descendants rather than Elements, so Resolution elements nested at any depth
                // inside this AssetInfo are considered.
                IEnumerable<XElement> resInfos = assetInfo.Descendants("Resolution").Where(resInfo => (string)resInfo.Attribute("Type") == resString);
                int resCount = 0;
                // If several Resolution children share the requested type, each overwrites the
                // fields, so the last one in document order wins.
                foreach (XElement resInfo in resInfos)
                {
                    ainfo.URL = PathAccessor.Qualify((string)resInfo.Element("URL"));
                    // Int32.Parse throws when Bytes is missing or not an integer, even though
                    // SaveAll writes a long there.
                    ainfo.Bytes = Int32.Parse((string)resInfo.Element("Bytes"));
                    ainfo.LocalFilename = (string)resInfo.Element("LocalFilename");
                    ainfo.Checksum = (string)resInfo.Element("Checksum");

                    resCount++;
                    if (language != null)
                    {
                        ainfo.URL = ainfo.URL.Replace(replacestring, language.Value.ToString());

                    }
                }
                // if there is no resolution info, we find the url directly
                if (resCount == 0)
                {
                    // Fallback for the flat form that Save writes and for non-layout entries from
                    // SaveAll: the fields sit directly under AssetInfo.
                    ainfo.URL = PathAccessor.Qualify((string)assetInfo.Element("URL"));
                    ainfo.Bytes = Int32.Parse((string)assetInfo.Element("Bytes"));
                    ainfo.LocalFilename = (string)assetInfo.Element("LocalFilename");
                    ainfo.Checksum = (string)assetInfo.Element("Checksum");
                    if (language != null)
                    {
                        ainfo.URL = ainfo.URL.Replace(replacestring, language.Value.ToString());
                    }
                }

                list.Add(ainfo);
            }
        }

        public static void Save(this List<AssetInfo> list, string filename)
        {
            XElement root = new XElement("AssetInfos",
                from assetInfo in list
                select new XElement("AssetInfo",
                    new XElement("Type", assetInfo.Type),
                    new XElement("URL", assetInfo.URL),
                    new XElement("Bytes", assetInfo.Bytes),
                    new XElement("LocalFilename", assetInfo.LocalFilename),
                    new XElement("Description", assetInfo.Description),
                    new XElement("Checksum", assetInfo.Checksum)));

            root.Save(filename);
        }
        /// <summary>
        /// Called by SaveAll with the full path of each derived screen or thumbnail file; its
        /// return value is written verbatim as that resolution's Checksum.
        /// </summary>
        public delegate string GetChecksumHandler(string fileName);
        
        /// <summary>
        /// Unlike Save, reads the file system: for LAYOUT assets it checks which derived JPEGs
        /// exist next to the qualified URL and measures them.
        /// </summary>
        public static void SaveAll(this List<AssetInfo> list, string fileName, GetChecksumHandler getChecksum)
        {
            XElement root = new XElement("AssetInfos");
            foreach (AssetInfo assetInfo in list)
            {
                XElement xaInfo = new XElement("AssetInfo",
                    new XElement("Type", assetInfo.Type),
                    new XElement("Description", assetInfo.Description));

                // Only the directory part of this path is used, as the folder in which the derived
                // _scr.jpg and .jpg files are looked for.
                string m_localpath = PathAccessor.Qualify(assetInfo.URL);
                string m_url = assetInfo.URL;
                long m_bytes = assetInfo.Bytes;
                string m_localfile = assetInfo.LocalFilename;
                string m_checksum = assetInfo.Checksum;
                // Non-layout assets keep the flat form, which Load reads through its no-resolution
                // fallback.
                if (assetInfo.Type != AssetType.LAYOUT)
                {
                    xaInfo.Add(new XElement("URL", m_url),
                        new XElement("Bytes", m_bytes),
                        new XElement("LocalFilename", m_localfile),
                        new XElement("Checksum", m_checksum));
                }
                else
                {

                    // Emits one Resolution element per enum name. Any name other than SCREEN or
                    // THUMBNAIL copies the asset's own URL, size, file name and checksum.
                    foreach (string resname in Enum.GetNames(typeof(Resolution)))
                    {
                        // Reset on each pass because the SCREEN and THUMBNAIL branches overwrite
                        // these locals, and a later resolution must not inherit their values.
                        m_url = assetInfo.URL;
                        m_bytes = assetInfo.Bytes;
                        m_localfile = assetInfo.LocalFilename;
                        m_checksum = assetInfo.Checksum;
                        Resolution res = (Resolution)Enum.Parse(typeof(Resolution), resname);

                        if (res == Resolution.SCREEN)
                        {
                            // For example LocalFilename "page01.png" becomes "page01_scr.jpg".
                            m_localfile = Path.GetFileNameWithoutExtension(m_localfile) + "_scr.jpg";
                            if (!File.Exists(Path.Combine(Path.GetDirectoryName(m_localpath), m_localfile)))
                            {
                                // A missing derived file means no Resolution element for this
                                // type, so Load would then fall back to the flat fields, which
                                // SaveAll does not write for layouts.
                                continue;
                            }

                            // Strips the first path segment and, on the next line, the file name.
                            // For "root\cal\p1\page01.png" this gives "cal\p1", so the URL becomes
                            // "{content-root-url}/cal/p1/page01_scr.jpg". The stored URL must
                            // contain a backslash, or the Substring on the next line throws.
                            string fname = assetInfo.URL.Substring(assetInfo.URL.IndexOf('\\') + 1);
                            fname = fname.Substring(0, fname.LastIndexOf('\\'));
                            m_url = "{content-root-url}\\" + fname + "\\" + m_localfile;
                            m_url = m_url.Replace('\\', '/');

                            FileInfo winfo = new FileInfo(Path.Combine(Path.GetDirectoryName(m_localpath), m_localfile));
                            // Size is taken from the derived file on disk, not from the asset
                            // record, so it matches the JPEG being referenced.
                            m_bytes = winfo.Length;
                            m_checksum = getChecksum(winfo.FullName);
                        }
                        else if (res == Resolution.THUMBNAIL)
                        {
                            // For example "page01.png" becomes "page01.jpg". If LocalFilename is
                            // already a .jpg, the thumbnail is the asset's own file name.
                            m_localfile = Path.GetFileNameWithoutExtension(m_localfile) + ".jpg";
                            if (!File.Exists(Path.Combine(Path.GetDirectoryName(m_localpath), m_localfile)))
                            {
                                continue;
                            }

                            string fname = assetInfo.URL.Substring(assetInfo.URL.IndexOf('\\') + 1);
                            fname = fname.Substring(0, fname.LastIndexOf('\\'));
                            m_url = "{content-root-url}\\" + fname + "\\" + m_localfile;
                            m_url = m_url.Replace('\\', '/');

                            FileInfo tinfo = new FileInfo(Path.Combine(Path.GetDirectoryName(m_localpath), m_localfile));
                            m_bytes = tinfo.Length;
                            m_checksum = getChecksum(tinfo.FullName);
                        }

                        xaInfo.Add(new XElement("Resolution",
                            new XAttribute("Type", resname),
                            new XElement("URL", m_url),
                            new XElement("Bytes", m_bytes),
                            new XElement("LocalFilename", m_localfile),
                            new XElement("Checksum", m_checksum)));
                    }
                }

                root.Add(xaInfo);
            }
            root.Save(fileName);
        }

        /// <summary>
        /// Returns null for no language, otherwise the configured LanguageToken value, or
        /// "%language%" when that setting is empty or absent.
        /// </summary>
        static public string GetLanguageToken(Language? language)
        {
            if (language == null)
            {
                return null;
            }

            string val = ContentService.AppConfig.Get("LanguageToken");
            if (!string.IsNullOrEmpty(val))
            {
                return val;
            }

            // By default consider the string to be replaced as '%language%'
            return "%language%";
        }

        /// <summary>
        /// Edits assets.xml in place. For cover files it removes calendar-back entries that point
        /// into CommonCalendarBacks. Otherwise it zeroes checksums and sizes of SCREEN and
        /// THUMBNAIL resolutions and inserts the literal "%language%" token into their URLs. The
        /// literal is used here regardless of the configured LanguageToken.
        /// </summary>
        public static void AddLangTokenAndRemoveCommonBack(string assetsFullFileName, bool bAssetFileIsForCover, bool bRemoveCommonCalendarBackFromCover)
        {
            if (string.IsNullOrEmpty(assetsFullFileName))
            {
                throw new ArgumentException("AddLangTokenAndRemoveCommonBack was called with a assetsFullFileName that was null or empty");
            }

            // Only the file name is checked, case-insensitively, so "C:\x\Assets.XML" is accepted.
            if (Path.GetFileName(assetsFullFileName.ToLower()) != "assets.xml")
            {
                throw new ArgumentException(string.Format("AddLangTokenAndRemoveCommonBack assetsFullFileName argument \"{0}\" is not an asset.xml file", assetsFullFileName));
            }

            /*************************************************************************
             * Before the first change, the un-adulterated assets.xml is backed up   *
             * to '.B4LANGTOKEN' (once) and to '.BAK'.                               *
             *************************************************************************/
            bool backedUp = false;

            // The document is held in memory and written only at the end, so the file on disk
            // stays unmodified while the backup helper copies it.
            XDocument doc = XDocument.Load(assetsFullFileName);

            List<XElement> assetInfos = doc.Descendants("AssetInfo").Select(assetInfo => assetInfo).ToList<XElement>();

            // o ToList<XElement>() is necessary to have a static list, otherwise remove is causing problem in the loop.
            foreach (XElement assetInfo in assetInfos)
            {
                // iterating through the content of the current asset info file...

                if(bAssetFileIsForCover)
                {
                    // cover file search for the layout tag for the back of calendar that it would remove and backing if there is one that should be deleted
                    // cover file search for the image tag for the common calendar back that it would remove and backing if there is one that should be deleted
                    if( ( bRemoveCommonCalendarBackFromCover && ((string)assetInfo.Element("Type") == "LAYOUT") && ((string)assetInfo.Element("Description") == "CALENDAR_BACK") && (((string)assetInfo.Element("URL")).Contains("CommonCalendarBacks"))) ||
                        ( ((string)assetInfo.Element("Type") == "IMAGE") && ((string)assetInfo.Element("Description") == "CALENDAR_BACK_BACKGROUND") && (((string)assetInfo.Elements("Resolution").ElementAt(0).Element("URL")).Contains("CommonCalendarBacks"))))
                    {
                        // Backup precedes the removal so the copy holds the pre-edit content; the
                        // helper copies at most once per call.
                        BackupAssetXMLForLangChangeIfNeeded(assetsFullFileName, ref backedUp);
                        // Safe only because the loop walks the ToList snapshot; removing from a
                        // live Descendants sequence would disturb enumeration.
                        assetInfo.Remove();
                    }
                }
                else
                {
                    IEnumerable<XElement> resInfos = assetInfo.Elements("Resolution");
                    foreach (XElement resInfo in resInfos)
                    {
                        if ((string)resInfo.Attribute("Type") == "SCREEN" || (string)resInfo.Attribute("Type") == "THUMBNAIL")
                        {
                            // replace all checksums with 0 to force no update from the service request when getting the files...

                            if (resInfo.Element("Checksum").Value != "0")
                            {                               
                                BackupAssetXMLForLangChangeIfNeeded(assetsFullFileName, ref backedUp);

                                // mod asset.xml
                                resInfo.SetElementValue("Checksum", "0");
                            }

                            // Each change is guarded by a "differs from 0" check so that an
                            // already-converted file causes no backup and no save.
                            if (resInfo.Element("Bytes").Value != "0")
                            {
                                BackupAssetXMLForLangChangeIfNeeded(assetsFullFileName, ref backedUp);

                                // mod asset.xml
                                resInfo.SetElementValue("Bytes", "0");
                            }
                            /**************************************************************
                             * If the URL element doesnt contain the                      *
                             * "%language%" token yet, append it where required.          *
                             *************************************************************/

                            if ((string)resInfo.Attribute("Type") == "SCREEN")
                            {
                                // The Contains check makes the edit idempotent: running the method
                                // again does not insert a second token.
                                if (!((string)resInfo.Element("URL")).Contains("%language%"))
                                {
                                    BackupAssetXMLForLangChangeIfNeeded(assetsFullFileName, ref backedUp);

                                    // mod asset.xml
                                    resInfo.SetElementValue("URL", ((string)resInfo.Element("URL")).Replace("_scr.jpg", "_%language%_scr.jpg"));
                                }
                            }
                            else if ((string)resInfo.Attribute("Type") == "THUMBNAIL")
                            {
                                if (!((string)resInfo.Element("URL")).Contains("%language%"))
                                {
                                    BackupAssetXMLForLangChangeIfNeeded(assetsFullFileName, ref backedUp);

                                    // mod asset.xml
                                    resInfo.SetElementValue("URL", ((string)resInfo.Element("URL")).Replace(".jpg", "_%language%.jpg"));
                                }
                            }
                        }
                    }
                }
            }

            // backedUp is set only by the helper, which is called before every change, so it
            // doubles as the "document was modified" flag.
            if (backedUp)
            {
                // Overwrite the original asset.xml with the new version
                doc.Save(assetsFullFileName);
            }
        } // public static void AddLangTokenAndRemoveCommonBack(string assetsFullFileName, bool bAssetFileIsForCover, bool bRemoveCommonCalendarBackFromCover)

        /// <summary>
        /// Must be called before the in-memory change it protects; the ref flag ensures the copies
        /// happen once per editing call.
        /// </summary>
        static void BackupAssetXMLForLangChangeIfNeeded(string assetsFullFileName, ref bool backedUp)
        {
            if (backedUp == false)
            {
                // The .B4LANGTOKEN copy is never overwritten, so it keeps the earliest version
                // across repeated runs, while .BAK is refreshed by every run that changes
                // something.
                if (!File.Exists(assetsFullFileName + ".B4LANGTOKEN"))
                {
                    File.Copy(assetsFullFileName, assetsFullFileName + ".B4LANGTOKEN", true);
                }
                File.Copy(assetsFullFileName, assetsFullFileName + ".BAK", true);

                backedUp = true;
            }
        }

        /// <summary>
        /// Undoes the token in LocalFilename only; URL elements keep "%language%". Saves only when
        /// at least one name changed.
        /// </summary>
        public static void RemoveLangTokenFromLocalizedFileTag(string assetsFullFileName)
        {
            if (string.IsNullOrEmpty(assetsFullFileName))
            {
                throw new ArgumentException("AddLangTokenFromLocalizedFileTag was called with a assetsFullFileName that was null or empty");
            }

            if (Path.GetFileName(assetsFullFileName.ToLower()) != "assets.xml")
            {
                throw new ArgumentException(string.Format("AddLangTokenFromLocalizedFileTag assetsFullFileName argument \"{0}\" is not an asset.xml file", assetsFullFileName));
            }

            /*************************************************************************
             * Remove the language token from the localized file name.               *
             * Before the first change, the un-adulterated assets.xml is backed up   *
             * to '.B4LANGTOKEN' (once) and to '.BAK'.                               *
             *************************************************************************/
            bool backedUp = false;

            XDocument doc = XDocument.Load(assetsFullFileName);

            // Covers every Resolution element in the document, whatever AssetInfo it belongs to.
            IEnumerable<XElement> resInfos = doc.Descendants("Resolution").Select(resolution => resolution);

            foreach (XElement resInfo in resInfos)
            {
                string strLocalFilename = (string)resInfo.Element("LocalFilename");
                // A Resolution without LocalFilename yields null here and Contains throws.
                if (strLocalFilename.Contains("_%language%"))
                {
                    BackupAssetXMLForLangChangeIfNeeded(assetsFullFileName, ref backedUp);

                    // mod asset.xml
                    resInfo.SetElementValue("LocalFilename", strLocalFilename.Replace("_%language%", ""));

                }
            }

            if (backedUp)
            {
                // Overwrite the original asset.xml with the new version
                doc.Save(assetsFullFileName);
            }
        } // public static void RemoveLangTokenFromLocalizedFileTag(string assetsFullFileName)
    }
}
