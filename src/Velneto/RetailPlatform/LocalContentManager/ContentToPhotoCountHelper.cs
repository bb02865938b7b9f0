/*
 * Assigns each content item a "photo hole count" group, stored in Group5 of each of its content
 * groupings, for usages listed in configuration. Init must run first: it reads the two usage lists
 * and caches the Groups whose Identifier is "0" through "10", and all later state lives in static
 * fields. For regular content, the path runs storage location, then "01\assets.xml", then the
 * LAYOUT asset's CTS file, then a count of non-referencing image holes, then a Group whose
 * Identifier is that count, looked up or created. Designs are handled afterwards through their
 * DesignToContentXRefs. UpdateAllContentGroupings runs both passes, saves after each one, and
 * reports failures through a text file and an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.IO;
using System.Data.Objects;

using RpCfgServiceRef = Velneto.RetailPlatform.ContentService.ServiceRef;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.Common.CTS;
using Velneto.RetailPlatform.ContentService;

using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.RpCommonCode;
using ContentInfo = Velneto.RetailPlatform.BusinessObjects.ContentInfo;
using AssetType = Velneto.RetailPlatform.ContentService.AssetType;

namespace Velneto.RetailPlatform.LocalContentManager
{
    /// <summary>
    /// Every member is static, so the group cache and the usage lists are shared by all callers.
    /// The three entry points throw while mbInit is false, so Init has to succeed before any of
    /// them is used.
    /// </summary>
    class ContentToPhotoCountHelper
    {
        /// <summary>
        /// Creates the logger on first use, under the name "LocalContentManager", so classes that
        /// never log don't build one.
        /// </summary>
        private static ILoggingHelper Log
        {
            get
            {
                if (mLog == null)
                {
                    mLog = new LoggingHelper("LocalContentManager");
                }
                return mLog;
            }
        }

        internal static void Init(DLXEntities DLX)
        {
            // mbInit is cleared first. If the config reads or the group queries below throw, the
            // entry points keep refusing calls until a later Init reaches the end.
            mbInit = false;

            if (mPhotoCountGroupBOs != null)
            {
                mPhotoCountGroupBOs.Clear();
            }
            // An empty array is turned into null so that "key present but no names" and "no key"
            // act the same way: CountPhotosForThisRegularContent then matches no usage.
            mContentUsagesToCountFor = Velneto.RetailPlatform.Config.Cfg.GetValueNames("ContentService\\RegularContentToCountPhotosFor");
            if (mContentUsagesToCountFor != null && mContentUsagesToCountFor.Length == 0)
            {
                mContentUsagesToCountFor = null;
            }
            mDesignUsagesToCountFor = Velneto.RetailPlatform.Config.Cfg.GetValueNames("ContentService\\DesignsToCountPhotosFor");
            if (mDesignUsagesToCountFor != null && mDesignUsagesToCountFor.Length == 0)
            {
                mDesignUsagesToCountFor = null;
            }

            // Keys are hole counts and values are the Group whose Identifier is that count written
            // as a string, for example key 3 maps to the group "3".
            mPhotoCountGroupBOs = new Dictionary<int, Group>();
            var groups = DLX.Groups;

            // Only counts 0 to 10 are preloaded, and an identifier with no row leaves no key. A
            // count such as 12 is resolved later by FindHoleCountGroup.
            for (int i = 0; i < 11; i++)
            {
                var identifier = i.ToString();
                Group group = groups.FirstOrDefault(g => g.Identifier == identifier);
                if (group != null)
                {
                    mPhotoCountGroupBOs[i] = group;
                }
            }

            mbInit = true;
        }

        /// <summary>
        /// Guards run in this order: null content, then missing Init, then null DLX, because the
        /// later messages read originalContentInfo.Identifier. An empty usage is logged and throws,
        /// while a usage that is not configured returns without touching anything.
        /// </summary>
        internal static void AddPhotoCountToGroupingIfNeeded(DLXEntities DLX, ContentInfo originalContentInfo, List<string> installedGroupIdentifiers)
        {
            if (originalContentInfo == null)
            {
                throw new ArgumentNullException("originalContentInfo", "AddPhotoCountToGroupingIfNeeded was called with a null ContentInfo");
            }

            if (!mbInit)
            {
                throw new Exception(String.Format("AddPhotoCountToGroupingIfNeeded was called for ContentInfo \"{0}\" however initialization had failed prior to this call", originalContentInfo.Identifier));
            }

            if (DLX == null)
            {
                throw new ArgumentNullException("DLX", String.Format("AddPhotoCountToGroupingIfNeeded was called for ContentInfo \"{0}\" however it was given a null DLXEntities", originalContentInfo.Identifier));
            }

            if (String.IsNullOrEmpty(originalContentInfo.Usage))
            {
                Log.LogErr("ContentToPhotoCountHelper.AddPhotoCountToGroupingIfNeeded was called with a valid ContentInfo \"{0}\", but the row with matching Identifier is missing usage", originalContentInfo.Identifier);
                throw new Exception("ContentToPhotoCountHelper.AddPhotoCountToGroupingIfNeeded was called with a valid ContentInfo \"" + originalContentInfo.Identifier + "\", but the Content Info usage is missing");
            }

            // This item is not one of the usages we want to assign a photo count to
            if (!CountPhotosForThisRegularContent(originalContentInfo.Usage))
            {
                // Sufficient debug logging would be quite spammy, as it's expected to not count for a large percentage of content
                return;
            }

            // FindCTSFilePath needs the storage location to build the assets.xml path, so a
            // missing one is treated as an error rather than a skip.
            if (String.IsNullOrEmpty(originalContentInfo.StorageLocation))
            {
                throw new Exception("Content Info \"" + originalContentInfo.Identifier + "\" does not have a storage location");
            }

            // Need to find the cts file on the file system so we can read it and then count the numebr of Image Holes in it
            string ctsFilePath = FindCTSFilePath(originalContentInfo.StorageLocation, originalContentInfo.Identifier);

            // FindCTSFilePath returns null both when assets.xml can't be read and when it has no
            // LAYOUT entry, and it logs the reason itself. Throwing here lets
            // UpdateAllContentGroupings record the item as a failure.
            if (ctsFilePath == null)
            {
                Log.LogErr("ContentToPhotCountHelper: Error trying to find the path to the assets.xml for content \"{0}\"", originalContentInfo.Identifier);
                throw new Exception("Error trying to locate the cts file for content \"" + originalContentInfo.Identifier + "\"");
            }

            CTSFile ctsFile = CTSFile.ReadFile(ctsFilePath);

            if (ctsFile == null)
            {
                throw new Exception("Error trying to load cts file front face for content \"" + originalContentInfo.Identifier + "\"");
            }

            // Only -1 signals failure. Zero is a valid count, so a layout with no image holes
            // still gets the group "0".
            int iSVGPhotoHoleCount = CountImageHoles(ctsFile, originalContentInfo.Identifier);

            if(iSVGPhotoHoleCount == -1)
            {
                throw new Exception("Failed to count the # of Photo Holes for content \"" + originalContentInfo.Identifier + "\".");
            }

            Group group = null;

            // ref lets FindHoleCountGroup replace a null list with a new one and assign it to this
            // method's parameter.
            group = FindHoleCountGroup(DLX, iSVGPhotoHoleCount, ref installedGroupIdentifiers);

            // When no group is resolved, the content's groupings are left as they are.
            if (group == null)
            {
                return;
            }

            // Every grouping of this content receives the same group. Content with no groupings
            // gets no change, though a new group may already have been added to the context.
            foreach (ContentGrouping cg in originalContentInfo.ContentGroupings)
            {
                cg.Group5 = group;
            }

            // not calling SaveChanges. The caller is responsible for calling it as needed.
        }

        /// <summary>
        /// Uses the same guard order as AddPhotoCountToGroupingIfNeeded, but a design with an empty
        /// usage is only logged and skipped instead of throwing.
        /// </summary>
        internal static void AddPhotoCountToGroupingForDesigns(DLXEntities DLX, ContentInfo design)
        {
            if (design == null)
            {
                throw new ArgumentNullException("design", "AddPhotoCountToGroupingForDesigns was called with a null ContentInfo");
            }

            if (!mbInit)
            {
                throw new Exception(String.Format("AddPhotoCountToGroupingForDesigns was called for ContentInfo \"{0}\" however initialization had failed prior to this call", design.Identifier));
            }

            if (DLX == null)
            {
                throw new ArgumentNullException("DLX", String.Format("AddPhotoCountToGroupingForDesigns was called for ContentInfo \"{0}\" however it was given a null DLXEntities", design.Identifier));
            }

            if (String.IsNullOrEmpty(design.Usage))
            {
                Log.LogErr("ContentToPhotoCountHelper.AddPhotoCountToGroupingForDesigns was called with a valid ContentInfo \"{0}\", but the row with matching Identifier is missing usage", design.Identifier);
                return;
            }

            // This item is not one of the usages we want to assign a photo count to
            if (!CountPhotosForThisDesign(design.Usage))
            {
                // Sufficient debug logging would be quite spammy, as it's expected to not count for a large percentage of content
                return;
            }

            // Gathers the Ids of the content referenced by this design's cross-reference rows.
            // ToList runs the query here, so the count check below tests real rows.
            var DesignToContentXRefs = DLX.DesignToContentXRefs.Where(d => d.DesignIdentifier == design.Identifier).Select(d => d.ContentInfo.Id).ToList();

            if(DesignToContentXRefs == null || DesignToContentXRefs.Count == 0)
            {
                Log.LogWarn("ContentToPhotoCountHelper: There are no DesignToContentXRefs for the Creative Design \"{0}\"", design.Identifier);
                return;
            }

            // The assignment depends on those referenced items already having their groups, which
            // is why UpdateAllContentGroupings saves the first pass before calling this.
            design.UpdateContentGroupings(DLX, DesignToContentXRefs);
        }

        /// <summary>
        /// Checks DLX before mbInit, which is the reverse of the per-item methods. Runs regular
        /// content first, then designs, and throws at the end if either pass recorded failures.
        /// </summary>
        internal static void UpdateAllContentGroupings(DLXEntities DLX, List<string> installedGroupIdentifiers)
        {
            if (DLX == null)
            {
                throw new ArgumentNullException("DLX", "UpdateAllContentGroupings was called with a null DLXEntities");
            }

            if (!mbInit)
            {
                throw new Exception("UpdateAllContentGroupings was called however initialization had failed prior to this call");
            }

            List<string> badlyFormedCTSFileIdentifiers = null;
            List<string> designIdentifiers = new List<string>();

            // Include loads each item's ContentGroupings with it, so the Group5 loop in
            // AddPhotoCountToGroupingIfNeeded works on groupings already in the context.
            foreach (ContentInfo originalContentInfo in DLX.ContentInfos.Include("ContentGroupings"))
            {
                if (originalContentInfo == null)
                {
                    continue;
                }

                // The design list is checked first, so a usage named in both config lists is
                // treated only as a design. Designs are kept by identifier and fetched again after
                // the first save.
                if (CountPhotosForThisDesign(originalContentInfo.Usage))
                {
                    designIdentifiers.Add(originalContentInfo.Identifier);
                    continue;
                }

                // Any exception for one item is caught so the pass continues. Content with an
                // empty usage throws and therefore lands in this list, while content with an
                // unconfigured usage returns normally and is not listed.
                try
                {
                    AddPhotoCountToGroupingIfNeeded(DLX, originalContentInfo, installedGroupIdentifiers);
                }
                catch (Exception)
                {
                    if (badlyFormedCTSFileIdentifiers == null)
                    {
                        badlyFormedCTSFileIdentifiers = new List<string>();
                    }

                    // Only the identifier, width, height and storage location are kept, not the
                    // exception, for example: id w:4 h:6 "folder".
                    badlyFormedCTSFileIdentifiers.Add(originalContentInfo.Identifier + " w:" + originalContentInfo.Width + " h:" + originalContentInfo.Height + " \"" + originalContentInfo.StorageLocation + "\"");
                }
            }

            // Writes the first pass's Group5 assignments and any groups that FindHoleCountGroup
            // added, before the designs are processed.
            DLX.SaveChanges();

            List<string> designContentFailures = null;
            // We want to run through all the designs for proper group assignments second because they cannot get 
            // the proper PhotoHoleCount group until any content in the Constrained Products that this design can use is properly processed in the code above.
            foreach (string designIdentifier in designIdentifiers)
            {
                // Looked up again by identifier after the save rather than reusing the entity from
                // the first loop.
                ContentInfo design = DLX.ContentInfos.FirstOrDefault(c => c.Identifier == designIdentifier);
                if(design != null)
                {
                    try
                    {
                        AddPhotoCountToGroupingForDesigns(DLX, design);
                    }
                    catch(Exception e)
                    {
                        Log.LogErr("Error updating Content Groupings for design \"{0}\": {1}", designIdentifier, e.ToString());
                        if (designContentFailures == null)
                        {
                            designContentFailures = new List<string>();
                        }
                        designContentFailures.Add(designIdentifier);
                    }
                }
            }

            // Runs even when some designs failed, so the assignments that succeeded are stored
            // before the exception below.
            DLX.SaveChanges();

            // new StreamWriter(filePath) replaces any earlier file. The exception is thrown even
            // if writing the file failed, and that write failure is only logged.
            if (badlyFormedCTSFileIdentifiers != null || designContentFailures != null)
            {
                string filePath = "C:\\Temp\\ContentToPhotoCountHelper.txt";
                try
                {
                    using (StreamWriter sw = new StreamWriter(filePath))
                    {
                        if (badlyFormedCTSFileIdentifiers != null)
                        {
                            sw.WriteLine("Content that had errors counting the # of Photo Holes for the front face");
                            foreach (string s in badlyFormedCTSFileIdentifiers)
                            {
                                sw.WriteLine(s);
                            }
                        }

                        if(designContentFailures != null)
                        {
                            sw.WriteLine("Designs that had errors when attempting to assign Group5 to a # of Photo Holes group");
                            foreach (string s in designContentFailures)
                            {
                                sw.WriteLine(s);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.LogErr("ContentToPhotoCountHelper: Error writing out an error log to \"{0}\" for Content with issues: {1}", filePath, e.ToString());
                }
                throw new Exception("Error Updating some of the ContentGrouping for content. See the list of the content w/ errors in " + filePath);
            }
        }


        /// <summary>
        /// Compares case-insensitively and ordinally against the configured names, so "Card"
        /// matches "CARD". With no configured list, every usage, including null, returns false.
        /// </summary>
        internal static bool CountPhotosForThisRegularContent(string usage)
        {
            if (mContentUsagesToCountFor != null
                && mContentUsagesToCountFor.Contains(usage, StringComparer.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Works like CountPhotosForThisRegularContent but uses the design list.
        /// UpdateAllContentGroupings relies on it to split its two passes.
        /// </summary>
        internal static bool CountPhotosForThisDesign(string usage)
        {
            if (mDesignUsagesToCountFor != null
                && mDesignUsagesToCountFor.Contains(usage, StringComparer.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tries the cache first, then the database only if the count's identifier appears in
        /// installedGroupIdentifiers, and otherwise creates a new group. Every resolved group is
        /// cached, so later content with the same count reuses the same object and no second
        /// unsaved group is added.
        /// </summary>
        private static Group FindHoleCountGroup(DLXEntities DLX, int holeCount, ref List<string> installedGroupIdentifiers)
        {
            Group group = null;

            if (holeCount < 0)
            {
                return group;
            }

            // use the cache first
            if (mPhotoCountGroupBOs.ContainsKey(holeCount))
            {
                group = mPhotoCountGroupBOs[holeCount];
            }
            else
            {
                // lets check the DB just in case we have not gone to the DB for this Group yet. If so let's try that before we create a new group for our content
                string id = holeCount.ToString();
                if (installedGroupIdentifiers != null && installedGroupIdentifiers.Contains(id))
                {
                    group = DLX.Groups.Where(g => g.Identifier == id).Select(g => g).FirstOrDefault();
                    installedGroupIdentifiers.Add(group.Identifier);
                    mPhotoCountGroupBOs[holeCount] = group;
                }
                else
                {
                    // The new group is inactive with popularity 0 and becomes a row at the
                    // caller's next SaveChanges. Its Identifier is the count, for example 14 gives
                    // "14".
                    group = new Group();
                    group.CreatedAt = DateTime.Now;
                    group.Popularity = 0;
                    group.RollOffDayOfYear = 0;
                    group.IsRemoved = false;
                    group.Identifier = holeCount.ToString();
                    group.Active = false;                   
                    // With a null list passed by ref, a fresh list is created and assigned back to
                    // the caller's variable.
                    if (installedGroupIdentifiers == null)
                    {
                        installedGroupIdentifiers = new List<string>();
                    }
                    installedGroupIdentifiers.Add(group.Identifier);
                    DLX.Groups.AddObject(group);
                    mPhotoCountGroupBOs[holeCount] = group;
                }
            }

            return group;
        }

        /// <summary>
        /// Reads assets.xml from the "01" subfolder of the qualified storage location, takes the
        /// first AssetInfo whose Type is LAYOUT, and turns its URL into a usable file path. Returns
        /// null, after logging, on any exception or when there is no LAYOUT entry.
        /// </summary>
        private static string FindCTSFilePath(string path, string contentIdentifier)
        {
            string ctsFilePath = null;
            string contentKitFolderPath = Velneto.RetailPlatform.Config.PathAccessor.Qualify(path);

            // PC24 jobs use a special media folder that looks like "C:\\RetailPlatform\\Media\\Folder\\..." where \01 would be the front face media folder, \02 the back.
            // In the case of non LargeFormat folders the cts file still says \ contentkit folder \ media type folder \ front face \ filename. (so its not the special Media folder)
            ctsFilePath = contentKitFolderPath + "\\01\\assets.xml";

            try
            {
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                readerSettings.DtdProcessing = DtdProcessing.Parse;
                // DTDs inside the file are parsed, but with no resolver, references to outside
                // resources are not loaded.
                readerSettings.XmlResolver = null;
                XDocument assetInfoDoc;
                using (XmlReader reader = XmlReader.Create(ctsFilePath, readerSettings))
                {
                    assetInfoDoc = XDocument.Load(reader);
                }
                var assetInfoDetails = from assetInfo in assetInfoDoc.Descendants("AssetInfo") select assetInfo;
                foreach (var assetInfo in assetInfoDetails)
                {
                    AssetType itemType;
                    // A missing Type element casts to null and fails TryParse, so that AssetInfo
                    // is skipped like any unrecognised type. Matching ignores case.
                    if (System.Enum.TryParse<AssetType>((string)assetInfo.Element("Type"), true, out itemType))
                    {
                        if (itemType == AssetType.LAYOUT)
                        {
                            string itemURL = (string)assetInfo.Element("URL");
                            // PC job url looks like "@RP_MEDIA_GUID\\LayoutBackground_6x12_nop-1367088806352.cts" We need to qualify this to something we can access
                            string pathTOCtsFile = Velneto.RetailPlatform.Config.PathAccessor.Qualify(itemURL, false);
                            // Qualify is called with false here, unlike the storage-location call,
                            // before FileHelper.GetFilePath produces the returned path.
                            itemURL = Velneto.RetailPlatform.RpCommonCode.FileHelper.GetFilePath(pathTOCtsFile);
                            return itemURL;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.LogErr("ContentToPhotoCountHelper: Error trying to find out what the cts file is for the front face for content \"{0}\" from assets.xml at \"{1}\": {2}", contentIdentifier, ctsFilePath, e);
                return null;
            }

            Log.LogErr("ContentToPhotoCountHelper: There was no AssetType.LAYOUT in the assets.xml at \"{0}\" for content \"{1}\"", ctsFilePath, contentIdentifier);
            return null;
        }

        /// <summary>
        /// Returns -1 for a null file or any exception and 0 when there are no canvases. Otherwise
        /// it adds one per layer that IsNonReferencingImageHole accepts across all canvases, so two
        /// canvases with 2 and 1 such layers give 3. Null canvases and layers are skipped.
        /// </summary>
        private static int CountImageHoles(CTSFile content, string contentIdentifier)
        {
            int iPhotoHoles = -1;
            
            if (content == null)
            {
                return iPhotoHoles;
            }

            iPhotoHoles = 0;

            try
            { 
                if (content.Canvas == null)
                {
                    return iPhotoHoles;
                }

                foreach (var canvas in content.Canvas)
                {
                    if (canvas != null && canvas.Layer != null)
                    {
                        foreach (var layer in canvas.Layer)
                        {
                            // from the original code in the ContentReplicator:
                            // foreach canvas in content
                            //      foreach layer in canvas
                            //          if(layer is NOT a "referencing image hole" and IS a "non-referencing image hole"
                            //              photoHoleCount = photoHoleCount + 1
                            if (layer != null && content.IsNonReferencingImageHole(layer))
                            {
                                iPhotoHoles = iPhotoHoles + 1;
                            }
                        }
                    }
                }
            }
            catch(Exception e)
            {
                Log.LogErr("ContentToPhotoCountHelper: Error counting Image Holes for the front face for content \"{0}\": {1}", contentIdentifier, e);
                iPhotoHoles = -1;
            }

			return iPhotoHoles;
        }

        /// <summary>
        /// Filled by Init for counts 0 to 10 and extended by FindHoleCountGroup. It can hold groups
        /// not yet saved.
        /// </summary>
        private static Dictionary<int, Group> mPhotoCountGroupBOs;
        /// <summary>
        /// Null when the config key is missing or empty, and then no regular content is counted.
        /// </summary>
        private static string[] mContentUsagesToCountFor;
        /// <summary>
        /// Null when the config key is missing or empty, and then no content is treated as a
        /// design.
        /// </summary>
        private static string[] mDesignUsagesToCountFor;
        /// <summary>
        /// Set only at the end of a complete Init run, and checked by every entry point.
        /// </summary>
        private static bool mbInit;
        private static ILoggingHelper mLog;
    }
}
