/*
 * Maps retail content entities to product identifiers, and removes content together with its
 * dependent rows and files. A static constructor fills two dictionaries that all instances share,
 * reading them from the ContentToProductMapping configuration tree through Cfg. One maps each
 * product identifier to a list of "usage^class^width^height" filter strings. The other maps a
 * vendor name to an override type and value. UpdateProductXRefs builds the same filter string from
 * an instance's own properties, collects every product whose list holds it, lets the vendor
 * override rewrite the identifiers, and replaces the instance's ContentToProductXRef rows.
 * Uninstall marks the dependents it loads or queries, and then the instance itself, as deleted in
 * the caller's DLXEntities context, and can delete the storage folder when no other content points
 * at it.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
	using System;
    using System.Data;
    using System.Data.Objects.DataClasses;
	using System.Runtime.Serialization;
	using System.Xml.Serialization;
    using System.Collections.Generic;
    using Velneto.RetailPlatform.Config;
    using System.IO;
    using System.Text;
    using Velneto.RetailPlatform.Logging;
	using System.Linq;
    using System.Linq.Expressions;
    using System.ComponentModel;
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="DLXModel", Name="ContentInfo")]
    public partial class ContentInfo : EntityObject
    {
        /// <summary>
        /// Joins the four parts of a filter string. ReadContentToProductMappingCfg uses it to build
        /// the stored templates and UpdateProductXRefs(DLXEntities) uses it to build the probe
        /// string, so both sides change together if it changes.
        /// </summary>
        internal static String DELIMITER = "^";
        /// <summary>
        /// Keyed by product identifier. A product listed under three width/height keys gets three
        /// templates, and the same template is appended again if the product appears twice under
        /// one key. Only ReadContentToProductMappingCfg fills or clears it.
        /// </summary>
        internal static Dictionary<string, List<string>> mProductIdToContentFilters = new Dictionary<string, List<string>>();
        /// <summary>
        /// Keyed by the vendor subkey name. The pair's Key is the override type, taken from the
        /// single value name under that vendor, and its Value is the text to apply.
        /// ApplyOverridesToProductMapping accepts only the type "Prefix".
        /// </summary>
        internal static Dictionary<string, KeyValuePair<string,string>> mVendorProductIdentifierOverrides = new Dictionary<string, KeyValuePair<string,string>>();
        /// <summary>
        /// Returns the live dictionary rather than a copy, so a caller that edits it changes the
        /// mapping every instance uses until the next reload.
        /// </summary>
        public static Dictionary<string, List<string>> ProductIdToContentFilters
        {
            get 
            {
                return mProductIdToContentFilters;
            }
        }
        /// <summary>
        /// ApplyOverridesToProductMapping looks entries up by Vendor.Name with the dictionary's
        /// default comparer, which is case-sensitive, so the config subkey must spell the vendor
        /// name exactly.
        /// </summary>
        public static Dictionary<string, KeyValuePair<string,string>> VendorProductIdentifierOverrides
        {
            get 
            {
                return mVendorProductIdentifierOverrides;
            }
        }
        /// <summary>
        /// Runs once, before the first instance is created or any static member is used, so the
        /// mappings are loaded before any UpdateProductXRefs call. If the read throws, the type
        /// initializer fails and every later use of ContentInfo throws TypeInitializationException.
        /// </summary>
        static ContentInfo()
        {
            // Run this to start with
            ReadContentToProductMappingCfg();
        }
        /// <summary>
        /// Rebuilds both dictionaries from configuration and can be called again at runtime to pick
        /// up changed mappings. Each dictionary is cleared just before it is refilled, so entries
        /// removed from configuration disappear as well.
        /// </summary>
        public static void ReadContentToProductMappingCfg()
        {
            // Read in override records from registry.
            // One important thing to note here, because of the way the override information is stored.. in a FlatTree Structure, if there are 2 roots with values.
            // They both must have the same values. For now, CPP will not be bad so long as the implementation is followed.
            mVendorProductIdentifierOverrides.Clear();
            // Each subkey under ByVendor is taken as a vendor name.
            string[] VendorNames = Cfg.GetSubKeyNames(@"ContentToProductMapping\Overrides\ByVendor");
            foreach (string VendorName in VendorNames)
            {
                // A vendor is taken only when it has exactly one value name. That name becomes the
                // override type and its string the value, so a value named Prefix holding AB gives
                // the pair (Prefix, AB). Vendors with zero or several values are skipped without a
                // warning.
                string[] OverrideNameTypes = Cfg.GetValueNames(@"ContentToProductMapping\Overrides\ByVendor\" + VendorName);
                // Currently this is how this implementation is stored. It is how CPP always is.
                if (OverrideNameTypes != null && OverrideNameTypes.Length == 1)
                {
                    string OverrideValue = Cfg.GetString(@"ContentToProductMapping\Overrides\ByVendor\" + VendorName, OverrideNameTypes[0]);
                    // A vendor whose single value reads back as null gets no override entry.
                    if (OverrideValue != null)
                    {
                        mVendorProductIdentifierOverrides[VendorName] = new KeyValuePair<string,string>(OverrideNameTypes[0], OverrideValue);
                    }
                }
            }
            // Get all of the entries in the ContentToProductMapping registry key and
            // put them into our dictionary of productIdentifiers to a list of formatted template strings.
            mProductIdToContentFilters.Clear();
            // Expected layout is DefaultMappings, then USAGE_ usage subkeys, then CLASS_ class
            // subkeys, then WIDTHANDHEIGHT_ width-x-height subkeys. Each value under the last
            // level holds one product identifier, and the value names themselves only serve to
            // enumerate them.
            string[] rootUsageNames = Cfg.GetSubKeyNames(@"ContentToProductMapping\DefaultMappings");
            foreach (string rootUsageName in rootUsageNames)
            {
                // Replace strips every occurrence of the marker, not only a leading one. For
                // example "USAGE_Card" gives "Card".
                string usage = rootUsageName.Replace("USAGE_", "");
                string usageKeyPath = @"ContentToProductMapping\DefaultMappings\" + rootUsageName;
                string[] classNames = Cfg.GetSubKeyNames(usageKeyPath);
                foreach (string className in classNames)
                {
                    // Same stripping for the class level, so "CLASS_Front" gives "Front".
                    string _class = className.Replace("CLASS_", "");
                    string classKeyPath = usageKeyPath + @"\" + className;
                    string[] widthHeightValueNames = Cfg.GetSubKeyNames(classKeyPath);
                    foreach (string widthHeightValueName in widthHeightValueNames)
                    {
                        // For "WIDTHANDHEIGHT_5x7", widthAndHeight is "5x7" and indexOfDelim is 1,
                        // so width is "5" and height is Substring(2, 1) = "7". The split is at the
                        // first lowercase x, so "5x7x2" gives height "7x2". A name with no x makes
                        // IndexOf return -1 and Substring throw, which ends the reload with the
                        // product map only partly filled.
                        string widthAndHeight = widthHeightValueName.Replace("WIDTHANDHEIGHT_", "");
                        int indexOfDelim = widthAndHeight.IndexOf("x");
                        string width = widthAndHeight.Substring(0, indexOfDelim);
                        string height = widthAndHeight.Substring(indexOfDelim + 1, widthAndHeight.Length - 1 - indexOfDelim);
                        string widthHeightKeyPath = classKeyPath + @"\" + widthHeightValueName;
                        // For the example above the template is "Card^Front^5^7". Sizes are kept
                        // as the text from configuration, so a key "5.0x7" never matches content
                        // whose Width formats as "5".
                        string filterTemplate = usage + ContentInfo.DELIMITER + _class + ContentInfo.DELIMITER + width + ContentInfo.DELIMITER + height;
                        // Each value under the size key contributes one product identifier. The
                        // value names are only used to read the strings.
                        string[] productIdentifierValueNames = Cfg.GetValueNames(widthHeightKeyPath);
                        foreach (string productIdentifierValueName in productIdentifierValueNames)
                        {
                            // Reading a value by name returns the identifier string that becomes
                            // the dictionary key.
                            string productIdentifier = Cfg.GetString(widthHeightKeyPath, productIdentifierValueName);
                            // The first time a product is seen it gets an empty list; later keys
                            // naming the same product append to that list.
                            if (!mProductIdToContentFilters.ContainsKey(productIdentifier))
                            {
                                mProductIdToContentFilters.Add(productIdentifier, new List<string>());
                            }
                            mProductIdToContentFilters[productIdentifier].Add(filterTemplate);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Finds the content by Identifier in a new context; First throws InvalidOperationException
        /// when nothing matches. The instance Uninstall only marks entities deleted, and the
        /// SaveChanges call here commits them all at once. If the instance method throws first, the
        /// context is disposed without saving, unless the file branch had already saved.
        /// </summary>
        public static void Uninstall(string contentIdentifier, bool removeContentFiles)
        {
			using (DLXEntities dlx = new DLXEntities())
			{
                dlx.ContentInfos.First(x => x.Identifier == contentIdentifier).Uninstall(dlx, removeContentFiles);
                dlx.SaveChanges();
			}
        }
        /// <summary>
        /// Expects this instance to be tracked by dlx, because its collections are loaded and its
        /// dependents deleted through that context. Dependents are marked deleted before the entity
        /// itself. Nothing is saved here unless the file branch runs, so callers other than the
        /// static overload must call SaveChanges themselves.
        /// </summary>
        public void Uninstall(DLXEntities dlx, bool removeContentFiles)
        {
            // Captured at the start and used only by the file-removal branch at the end.
            string rootFolder = this.StorageLocation;
            // Load brings in the stored groupings so that each one can be marked deleted.
            ContentGroupings.Load();

            if (ContentGroupings.Count > 0)
            {
                // Marking an entity deleted removes it from the loaded relationship collection, so
                // the loop walks an array snapshot rather than the live collection.
                foreach (ContentGrouping myContentGrouping in ContentGroupings.ToArray())
                {
                    try
                    {
                        dlx.DeleteObject(myContentGrouping);
                    }
                    catch (Exception ex)
                    {
                        // Each failure is rethrown with the kind of entity and this content's
                        // identifier. Deletions already marked stay marked in dlx, but none of
                        // them are saved by this method.
                        throw new Exception(string.Format("Exception when deleting ContentGrouping entity for ContentInfo with identifier \"{0}\"", this.Identifier), ex);
                    }
                }
            }

            ContentInfoLanguages.Load();

            if( ContentInfoLanguages.Count > 0 )
            {
                // Same snapshot pattern for the language rows.
                foreach( ContentInfoLanguage contentInfoLanguage in ContentInfoLanguages.ToArray() )
                {
                    try
                    {
                        dlx.DeleteObject( contentInfoLanguage );
                    }
                    catch( Exception ex )
                    {
                        throw new Exception( string.Format( "Exception when deleting ContentInfoLanguage entity for ContentInfo with identifier \"{0}\"", this.Identifier ), ex );
                    }
                }
            }

            ContentSetItems.Load();

            if (ContentSetItems.Count > 0)
            {
                // Same snapshot pattern for the set items that reference this content.
                foreach (ContentSetItem contentSetItem in ContentSetItems.ToArray())
                {
                    try
                    {
                        dlx.DeleteObject(contentSetItem);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(string.Format("Exception when deleting ContentSetItem entity for ContentInfo with identifier \"{0}\"", this.Identifier), ex);
                    }
                }
            }

            // Translations are matched by LookupKey equal to this Identifier, not through a
            // navigation property. The query runs against the database when the loop enumerates
            // it.
            IQueryable<Translation> translations = dlx.Translations.Where(t => t.LookupKey == this.Identifier);
            
            foreach (Translation translation in translations)
            {
                try
                {
                    dlx.DeleteObject(translation);
                }
                catch (Exception ex)
                {
                    throw new Exception(string.Format("Exception when deleting Translation entity for ContentInfo with identifier \"{0}\"", this.Identifier), ex);
                }
            }

            // Retrieve all the DesignToContentXRef objects associated with this ContentInfo/DesignInfo, and
            // delete them.
            DesignToContentXRefs.Load();
            // Removes the cross-references in which this content is the content side.
            if (DesignToContentXRefs.Count > 0)
            {
                foreach (DesignToContentXRef designXref in DesignToContentXRefs.ToArray())
                {
                    try
                    {
                        dlx.DeleteObject(designXref);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(string.Format("Exception when deleting an entity in a content's DesignToContentXRefs for ContentInfo with identifier \"{0}\"", this.Identifier), ex);
                    }
                }
            }
            // Do not use this.DesignToContentXRefs to iterate through references, go directly
            // to the DLXEntities.
            // This is because it is going to be loaded (if CreateSourceQuery is used) with Designers
            // who depend on this ContentInfo instance (this) to sufficiently create their proper
            // ContentToDesignXRef relationship.
            // However, ContentToDesignXRefs was designed to be used with content that was still
            // deemed "content" (CanBeADesign will return false here).
            // Therefore, ignore all references (which is what we were doing with ContentInfoDesign.DesignToContentXRefs) and iterate
            // through all the references in the database directly.
            var cntWithDesign = from xref in dlx.DesignToContentXRefs 
                                where xref.DesignIdentifier == this.Identifier
                                select xref;
            // Each row returned by the query names this content as the design, so these are the
            // links from other content to this one used as a design.
            foreach (var xref2 in cntWithDesign)
            {
                try
                {
                    dlx.DeleteObject(xref2);
                }
                catch (Exception ex)
                {
                    throw new Exception(string.Format("Exception when deleting a DesignToContentXRefs entity for a design ContentInfo with identifier \"{0}\"", this.Identifier), ex);
                }
            }
            // Retrieve all the ContentToProductXRef objects associated with this ContentInfo, and
            // delete them.
            ContentToProductXRefs.Load();
            // Product cross-references are removed here; UpdateProductXRefs is the method that
            // normally rebuilds them.
            if (ContentToProductXRefs.Count > 0)
            {
                foreach (ContentToProductXRef xref in ContentToProductXRefs.ToArray())
                {
                    try
                    {
                        dlx.DeleteObject(xref);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(string.Format("Exception when deleting a entity in the ContentToProductXRefs for ContentInfo with identifier \"{0}\"", this.Identifier), ex);
                    }
                }
            }

            // Retrieve all the ContentInfoRetailSiteXref and delete them
            ContentInfoRetailSiteXRefs.Load();
            // Removes the retail-site links for this content.
            if (ContentInfoRetailSiteXRefs.Count > 0)
            {
                foreach (ContentInfoRetailSiteXRef myContentInfoRetailSiteXRef in ContentInfoRetailSiteXRefs.ToArray())
                {
                    try
                    {
                        dlx.DeleteObject(myContentInfoRetailSiteXRef);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(string.Format("Exception when deleting ContentInfoRetailSiteXRefs entity for ContentInfo with identifier \"{0}\"", this.Identifier), ex);
                    }
                }
            }

            //Remove this entity, the ContentInfo object
            try
            {
                // Marked deleted only after every dependent kind above, so no marked dependent
                // still points at a live parent when the context saves.
                dlx.DeleteObject(this);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Exception when deleting ContentInfo entity with identifier \"{0}\"", this.Identifier), ex);
            }

            // Remove the content files from disk.
            if (removeContentFiles)
            {
                // A null or empty StorageLocation skips file removal entirely.
                if (!String.IsNullOrEmpty(rootFolder))
                {
                    // Ensure that no other ContentInfo use this directory we are deleting.
                    int ciCount = dlx.ContentInfos.Count(sl => sl.StorageLocation == rootFolder);
                    // The count runs against the database before the deletions are saved, so this
                    // row is still counted. A result of 1 means only this content uses the folder;
                    // 2 or more leaves the folder and its files in place.
                    if (ciCount == 1)
                    {
                        // PathAccessor.Qualify turns the stored value into the path that is
                        // checked on disk. If that directory does not exist, nothing is saved here
                        // and the caller's SaveChanges commits the deletions.
                        rootFolder = PathAccessor.Qualify(rootFolder, true);
                        if (Directory.Exists(rootFolder))
                        {
                            // Commit the entity deletions before the files are removed from disk.
                            dlx.SaveChanges();
                            // Passed no logger, and the result is ignored. A file left read-only
                            // makes Directory.Delete throw, and by then the entity deletions have
                            // already been saved.
                            MakeAllFilesWritable(rootFolder, null);
                            try
                            {
                                Directory.Delete(rootFolder, true);
                            }
                            catch (Exception ex)
                            {
                                // The wrapped exception names both the folder and the content
                                // identifier. The database rows are already gone when this is
                                // thrown.
                                throw new Exception(string.Format("Exception when deleting directory \"{0}\" for content with identifier \"{1}\"", rootFolder, this.Identifier), ex);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Replaces this content's groupings with the distinct Group0–Group9 combinations found on
        /// the given content ids. For example, if id 4 has groupings (A,B) and (C) and id 9 has
        /// (A,B), two groupings result. An empty id list leaves this content with none. The new
        /// rows are saved by the caller's SaveChanges.
        /// </summary>
        public void UpdateContentGroupings(DLXEntities DLX, IEnumerable<int> contentIdsInThisDesign)
        {
            // Retrieve all unique ContentGrouping instances that relate to contentIdsInThisDesign.
            IQueryable<ContentGrouping> contentGroupingsOfDesign = DLX.ContentGroupings.Where(cg => contentIdsInThisDesign.Contains(cg.ContentInfo.Id));

            // Convert them all to anonymous types using their indivudual Group_x properties.
            // Then make them distinct (since they are anonymous types, easier to get distinct this way).
            var keySet = contentGroupingsOfDesign.Select(cg => new
            {
                Group0 = cg.Group0,
                Group1 = cg.Group1,
                Group2 = cg.Group2,
                Group3 = cg.Group3,
                Group4 = cg.Group4,
                Group5 = cg.Group5,
                Group6 = cg.Group6,
                Group7 = cg.Group7,
                Group8 = cg.Group8,
                Group9 = cg.Group9
            }).Distinct();

            // First delete all the existing content groupings
            foreach (ContentGrouping x in DLX.ContentGroupings.Where(x => x.ContentInfo.Id == Id))
            {
                // Existing groupings are marked deleted before keySet is enumerated. keySet is a
                // database query run at enumeration time, and these deletions are not saved yet,
                // so if this content's own Id is among the ids, its old combinations still count.
                DLX.ContentGroupings.DeleteObject(x);
            }

            // at this point, keySet should hold all distinct permutations for contentIdsInThisDesign.
            // convert these keys to a contentgrouping
            foreach (var cg in keySet.Distinct())
            {
                // Adding through the navigation collection sets this ContentInfo as the owner.
                // Each anonymous key holds only the ten group values, so these are new rows rather
                // than the rows just deleted.
                ContentGroupings.Add(new ContentGrouping
                {
                    Group0 = cg.Group0,
                    Group1 = cg.Group1,
                    Group2 = cg.Group2,
                    Group3 = cg.Group3,
                    Group4 = cg.Group4,
                    Group5 = cg.Group5,
                    Group6 = cg.Group6,
                    Group7 = cg.Group7,
                    Group8 = cg.Group8,
                    Group9 = cg.Group9
                });
            }
        }
        /// <summary>
        /// Replaces all product links with one per distinct identifier, so ["P1","P2","P1"] yields
        /// two new xrefs. A null or empty list only removes the existing links. Links whose
        /// identifier is unchanged are still deleted and recreated.
        /// </summary>
        public void UpdateProductXRefs(DLXEntities DLX, List<string> productIdentifiers)
        {
            // Loads only when stored rows can exist and are not in memory yet. An Added entity has
            // no stored rows, so its in-memory collection is already complete.
            if (EntityState != EntityState.Added && ContentToProductXRefs.RelationshipSet != null && !ContentToProductXRefs.IsLoaded)
            {
                ContentToProductXRefs.Load();
            }
            // Snapshot, because each deletion removes the xref from the collection being walked.
            foreach (ContentToProductXRef xref in ContentToProductXRefs.ToArray())
            {
                DLX.ContentToProductXRefs.DeleteObject(xref);
            }
            if (productIdentifiers != null)
            {
                // Distinct runs after any vendor prefix was applied, and since the same prefix
                // goes on every identifier, equal inputs stay equal.
                foreach (string productIdentifier in productIdentifiers.Distinct())
                {
                    ContentToProductXRefs.Add(
                        new ContentToProductXRef
                        {
                            ProductIdentifier = productIdentifier
                        }
                    );
                }
            }
        }
        /// <summary>
        /// Gathers the union of product identifiers from the given content, loading each collection
        /// when needed, then hands it to the list overload. All reading is finished before the
        /// callee deletes anything, so if this content is in the list, its own old identifiers are
        /// kept. Duplicates across items are removed by the callee's Distinct.
        /// </summary>
        public void UpdateProductXRefs(DLXEntities DLX, List<ContentInfo> contentInThisDesign)
        {
            List<string> finalIdentifiers = new List<string>();
            foreach (ContentInfo ci in contentInThisDesign)
            {
                if (!ci.ContentToProductXRefs.IsLoaded)
                {
                    ci.ContentToProductXRefs.Load();
                }
                finalIdentifiers.AddRange(ci.ContentToProductXRefs.Select(xref => xref.ProductIdentifier));
            }
            UpdateProductXRefs(DLX, finalIdentifiers);
        }
        public void UpdateProductXRefs(DLXEntities DLX)
        {
            List<string> productIdentifiers = null;
            // If any of Usage, Class, Width or Height is missing, productIdentifiers stays null
            // and the callee only removes existing xrefs, leaving the content with none.
            if (!String.IsNullOrEmpty(Usage) && !String.IsNullOrEmpty(Class))
            {
                if (Width != null && Height != null)
                {
                    productIdentifiers = new List<string>();
                    // find all the permutations for the given content
                    string inputFilterString = this.Usage + DELIMITER + this.Class + DELIMITER + this.Width.ToString() + DELIMITER + this.Height.ToString();
                    // A linear scan over every filter of every product. A product whose list holds
                    // the string twice is added twice here, and the callee's Distinct removes the
                    // copy.
                    foreach (KeyValuePair<string, List<string>> kvp in mProductIdToContentFilters)
                    {
                        foreach (string filter in kvp.Value)
                        {
                            if (String.Compare(inputFilterString, filter, true) == 0)
                            {
                                productIdentifiers.Add(kvp.Key);
                            }
                        }
                    }
                    // Runs even when no product matched, so an unsupported override type still
                    // throws for this vendor.
                    ApplyOverridesToProductMapping(productIdentifiers);
                }
            }
            UpdateProductXRefs(DLX, productIdentifiers);
        }
        /// <summary>
        /// Rewrites the list in place according to this content's vendor override. The list must
        /// not be null when the vendor has a Prefix entry. Content without a vendor, or whose
        /// vendor has no entry, leaves the list untouched.
        /// </summary>
        public void ApplyOverridesToProductMapping(List<string> productIdentifiers)
        {
            // The Vendor reference is loaded lazily, and only when it is not in memory and a key
            // exists to load it by.
            if (this.Vendor == null && !VendorReference.IsLoaded && VendorReference.EntityKey != null)
            {
                VendorReference.Load();
            }
            if (this.Vendor != null && this.Vendor.Name != null && VendorProductIdentifierOverrides.ContainsKey(this.Vendor.Name))
            {
                KeyValuePair<string, string> kvp = VendorProductIdentifierOverrides[this.Vendor.Name];
                // The type match is exact and case-sensitive, so "prefix" falls to the default
                // branch. With the pair (Prefix, AB), "1234" becomes "AB1234". Any other type
                // throws, even for an empty list.
                switch (kvp.Key)
                {
                    case "Prefix":
                        {
                            for (int i = 0; i < productIdentifiers.Count; i++)
                            {
                                productIdentifiers[i] = string.Format("{0}{1}", VendorProductIdentifierOverrides[this.Vendor.Name].Value, productIdentifiers[i]);
                            }
                            break;
                        }
                    default:
                        {
                            throw new Exception(@"Invalid VendorProductIdentifierOverride type.  Currently, we only support ""Prefix""");
                        }
                }
            }
        }
        // Since content files may be copies of the original file...
        // they could become read only after being copied. 
        // We need to assure the file is writable before we i.e. delete the parent folder.
        // This is a very static method as there are no static variables.
        // This means it can be used by anyone, at anytime.
        public static bool MakeFileWritable(string path, LoggingHelper log)
        {
            // Returns true when the file either never had ReadOnly or had it cleared. Returns
            // false, with a warning when a logger is given, if the attributes cannot be read or
            // set, for example for a missing file, denied access or a null path.
            try
            {
                // http://msdn.microsoft.com/en-us/library/system.io.file.attributes.aspx 
                // See they use File instead of FileInfo. At first, I thought this was unsafe
                // however, I realized that if we have a file attributes object, this will
                // outdated as soon as we do GetFileAttributes. So, it is just easier, and just as
                // understandable to use File. Even though it is slower, who cares, since these methods
                // won't be up to date with a FileInfo object.
                FileAttributes fa = File.GetAttributes(path);
                // The XOR stays inside this check because XOR toggles the flag, and on a writable
                // file it would set ReadOnly. All other attribute bits are written back unchanged.
                if ((fa & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    // The file is definitely readonly, remove with a bitwise XOR operation.                
                    File.SetAttributes(path, fa ^ FileAttributes.ReadOnly);
                }
                // This assumes all other scenarios are readwrite, since readonly is the only other
                // possibility.
            }
            catch (Exception e)
            {
                string errorException = e.ToString();
                // Only a capacity hint: the path plus the exception text plus room for the fixed
                // wording. The builder grows if the estimate is short.
                int length = path.Length + errorException.Length + 80;
                StringBuilder logMessage = new StringBuilder(length);
                logMessage.Append(@"Exception caught while making sure file """);
                logMessage.Append(path);
                logMessage.Append(@""" is writable: ");
                logMessage.Append(errorException);
                if (log != null)
                {
                    log.LogWarn(logMessage.ToString());
                }
                // Failure is reported through the return value rather than an exception, so a
                // caller walking many files can keep going.
                return false;
            }
            return true;
        }
        // This method doesn't have as many properties as DirectoryInfo object however this is just as easy, and makes this more of a static method.
        // for the time being.
        // This is not a silent if true return true, it is a monitor every possible true return true on purpose.
        public static bool MakeAllFilesWritable(string path, LoggingHelper log)
        {
            // Starts true, and any failing step sets it false without ever resetting it. The walk
            // continues after failures so that as many files as possible are cleared.
            bool ret = true;
            string[] fileNames = null;
            // Before making all the files writable which will allow us to delete the directory.
            // Assure the directory exists. Just be safe.
            try
            {
                // A null path makes GetFiles throw ArgumentNullException. That is caught here, and
                // the warning prints "null" for the path.
                fileNames = Directory.GetFiles(path);
            }
            catch (Exception e)
            {
                if (log != null)
                {
                    log.LogWarn(@"Exception when calling Directory.GetFiles(""{0}""): {1}", (path != null ? path : "null"), e.ToString());
                }
                ret = false;
            }
            if (fileNames != null)
            {
                // One failed file marks the whole result false, but the remaining files are still
                // processed.
                for (int i = 0; i < fileNames.Length; i++)
                {
                    if (MakeFileWritable(fileNames[i], log) == false)
                    {
                        ret = false;
                    }
                }
            }
            //Now recursively call this method on all directories.
            string[] directoryNames = null;
            try
            {
                // Subdirectories are listed even when listing the files failed. If both listings
                // fail, the method logs two warnings and returns false.
                directoryNames = Directory.GetDirectories(path);
            }
            catch (Exception e)
            {
                if (log != null)
                {
                    log.LogWarn(@"Exception when calling Directory.GetDirectories(""{0}""): {1}", (path != null ? path : "null"), e.ToString());
                }
                ret = false;
            }
            if (directoryNames != null)
            {
                for (int i = 0; i < directoryNames.Length; i++)
                {
                    // Recursion depth equals the folder nesting depth. Only file attributes are
                    // changed; directory attributes are left alone.
                    if (MakeAllFilesWritable(directoryNames[i], log) == false)
                    {
                        ret = false;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Create a new ContentInfo object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="identifier">Initial value of the Identifier property.</param>
        /// <param name="class">Initial value of the Class property.</param>
        /// <param name="popularity">Initial value of the Popularity property.</param>
        /// <param name="bearsRoyalty">Initial value of the BearsRoyalty property.</param>
        /// <param name="isEnabled">Initial value of the IsEnabled property.</param>
        public static ContentInfo CreateContentInfo(global::System.Int32 id, global::System.String identifier, global::System.String @class, global::System.Int32 popularity, global::System.Boolean bearsRoyalty, global::System.Boolean isEnabled)
        {
            // Fills only the columns that cannot be null. The nullable ones, such as Usage, Width,
            // Height and StorageLocation, stay null until set.
            ContentInfo contentInfo = new ContentInfo();
            contentInfo.Id = id;
            contentInfo.Identifier = identifier;
            contentInfo.Class = @class;
            contentInfo.Popularity = popularity;
            contentInfo.BearsRoyalty = bearsRoyalty;
            contentInfo.IsEnabled = isEnabled;
            return contentInfo;
        }
    	[DataMember()]
    	[EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    	public global::System.Int32 Id
    	{
    		get
    		{
                return _Id;
            }
    		set
    		{
                // Only the key setter skips unchanged values, so assigning the same Id to an
                // attached entity reports no change. The other setters report a change even when
                // the value is the same.
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    // For value types SetValidValue has nothing to reject and stores the value as
                    // given.
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int32 _Id;
        partial void OnIdChanging(global::System.Int32 value);
        partial void OnIdChanged();

    	[DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public global::System.String Identifier
        {
            get
            {
                return _Identifier;
            }
            set
            {
                OnIdentifierChanging(value);
                ReportPropertyChanging("Identifier");
                // Passing false makes SetValidValue reject null with a ConstraintException. By
                // then OnIdentifierChanging and ReportPropertyChanging have already run, but
                // ReportPropertyChanged has not.
                _Identifier = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Identifier");
                OnIdentifierChanged();
            }
        }
        private global::System.String _Identifier;
        partial void OnIdentifierChanging(global::System.String value);
        partial void OnIdentifierChanged();

    	[DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public global::System.String Class
        {
            get
            {
                return _Class;
            }
            set
            {
                OnClassChanging(value);
                ReportPropertyChanging("Class");
                // Class is non-nullable in the same way. UpdateProductXRefs(DLXEntities) also
                // requires it to be non-empty before any product matching happens.
                _Class = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Class");
                OnClassChanged();
            }
        }
        private global::System.String _Class;
        partial void OnClassChanging(global::System.String value);
        partial void OnClassChanged();

    	[DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int32 Popularity
        {
            get
            {
                return _Popularity;
            }
            set
            {
                OnPopularityChanging(value);
                ReportPropertyChanging("Popularity");
                // Popularity is an int column with no range check in this setter.
                _Popularity = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Popularity");
                OnPopularityChanged();
            }
        }
        private global::System.Int32 _Popularity;
        partial void OnPopularityChanging(global::System.Int32 value);
        partial void OnPopularityChanged();

    	[DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String Usage
        {
            get
            {
                return _Usage;
            }
            set
            {
                OnUsageChanging(value);
                ReportPropertyChanging("Usage");
                // Null is accepted here, but a null or empty Usage stops
                // UpdateProductXRefs(DLXEntities) from matching any product.
                _Usage = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Usage");
                OnUsageChanged();
            }
        }
        private global::System.String _Usage;
        partial void OnUsageChanging(global::System.String value);
        partial void OnUsageChanged();

    	[DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String AspectRatio
        {
            get
            {
                return _AspectRatio;
            }
            set
            {
                OnAspectRatioChanging(value);
                ReportPropertyChanging("AspectRatio");
                // AspectRatio is stored as free text, and nothing in the product matching reads
                // it.
                _AspectRatio = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("AspectRatio");
                OnAspectRatioChanged();
            }
        }
        private global::System.String _AspectRatio;
        partial void OnAspectRatioChanging(global::System.String value);
        partial void OnAspectRatioChanged();

    	[DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.DateTime> ContentDate
        {
            get
            {
                return _ContentDate;
            }
            set
            {
                OnContentDateChanging(value);
                ReportPropertyChanging("ContentDate");
                // ContentDate is nullable and has no validation beyond the type.
                _ContentDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ContentDate");
                OnContentDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _ContentDate;
        partial void OnContentDateChanging(Nullable<global::System.DateTime> value);
        partial void OnContentDateChanged();

    	[DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Boolean BearsRoyalty
        {
            get
            {
                return _BearsRoyalty;
            }
            set
            {
                OnBearsRoyaltyChanging(value);
                ReportPropertyChanging("BearsRoyalty");
                // BearsRoyalty is a required boolean that CreateContentInfo always sets.
                _BearsRoyalty = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BearsRoyalty");
                OnBearsRoyaltyChanged();
            }
        }
        private global::System.Boolean _BearsRoyalty;
        partial void OnBearsRoyaltyChanging(global::System.Boolean value);
        partial void OnBearsRoyaltyChanged();

    	[DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Double> Width
        {
            get
            {
                return _Width;
            }
            set
            {
                OnWidthChanging(value);
                ReportPropertyChanging("Width");
                // A null Width, like a null Height, clears every product link on the next
                // UpdateProductXRefs(DLXEntities) call.
                _Width = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Width");
                OnWidthChanged();
            }
        }
        private Nullable<global::System.Double> _Width;
        partial void OnWidthChanging(Nullable<global::System.Double> value);
        partial void OnWidthChanged();

    	[DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Double> Height
        {
            get
            {
                return _Height;
            }
            set
            {
                OnHeightChanging(value);
                ReportPropertyChanging("Height");
                // Height is formatted with the current culture when the filter string is built,
                // just like Width.
                _Height = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Height");
                OnHeightChanged();
            }
        }
        private Nullable<global::System.Double> _Height;
        partial void OnHeightChanging(Nullable<global::System.Double> value);
        partial void OnHeightChanged();

    	[DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String StorageLocation
        {
            get
            {
                return _StorageLocation;
            }
            set
            {
                OnStorageLocationChanging(value);
                ReportPropertyChanging("StorageLocation");
                // Several contents may share one location; Uninstall deletes the folder only when
                // this is the last content row using it.
                _StorageLocation = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("StorageLocation");
                OnStorageLocationChanged();
            }
        }
        private global::System.String _StorageLocation;
        partial void OnStorageLocationChanging(global::System.String value);
        partial void OnStorageLocationChanged();

    	[DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.Int32> ContentInfoDesignId
        {
            get
            {
                return _ContentInfoDesignId;
            }
            set
            {
                OnContentInfoDesignIdChanging(value);
                ReportPropertyChanging("ContentInfoDesignId");
                // Kept as a nullable int column next to the ContentInfoDesign navigation property.
                _ContentInfoDesignId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ContentInfoDesignId");
                OnContentInfoDesignIdChanged();
            }
        }
        private Nullable<global::System.Int32> _ContentInfoDesignId;
        partial void OnContentInfoDesignIdChanging(Nullable<global::System.Int32> value);
        partial void OnContentInfoDesignIdChanged();

    	[DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String TrampData
        {
            get
            {
                return _TrampData;
            }
            set
            {
                OnTrampDataChanging(value);
                ReportPropertyChanging("TrampData");
                // TrampData is nullable text with no validation in this setter.
                _TrampData = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("TrampData");
                OnTrampDataChanged();
            }
        }
        private global::System.String _TrampData;
        partial void OnTrampDataChanging(global::System.String value);
        partial void OnTrampDataChanged();

    	[DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Boolean IsEnabled
        {
            get
            {
                return _IsEnabled;
            }
            set
            {
                OnIsEnabledChanging(value);
                ReportPropertyChanging("IsEnabled");
                // IsEnabled is a required flag that CreateContentInfo sets.
                _IsEnabled = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsEnabled");
                OnIsEnabledChanged();
            }
        }
        private global::System.Boolean _IsEnabled;
        partial void OnIsEnabledChanging(global::System.Boolean value);
        partial void OnIsEnabledChanged();

    	[DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.DateTime> RemovedAt
        {
            get
            {
                return _RemovedAt;
            }
            set
            {
                OnRemovedAtChanging(value);
                ReportPropertyChanging("RemovedAt");
                // RemovedAt is nullable and set independently of Uninstall, which deletes the row
                // instead.
                _RemovedAt = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RemovedAt");
                OnRemovedAtChanged();
            }
        }
        private Nullable<global::System.DateTime> _RemovedAt;
        partial void OnRemovedAtChanging(Nullable<global::System.DateTime> value);
        partial void OnRemovedAtChanged();

    	[DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.DateTime> UpdatedAt
        {
            get
            {
                return _UpdatedAt;
            }
            set
            {
                OnUpdatedAtChanging(value);
                ReportPropertyChanging("UpdatedAt");
                // UpdatedAt is not touched by any setter in this class.
                _UpdatedAt = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UpdatedAt");
                OnUpdatedAtChanged();
            }
        }
        private Nullable<global::System.DateTime> _UpdatedAt;
        partial void OnUpdatedAtChanging(Nullable<global::System.DateTime> value);
        partial void OnUpdatedAtChanged();

        [DataMember()]
        [XmlIgnore()]
        [SoapIgnore()]
        [EdmRelationshipNavigationProperty("DLXModel", "ContentInfoVendor", "Vendor")]
        public Vendor Vendor
        {
            get
            {
                // Returns null both when no vendor is linked and when the reference has not been
                // loaded yet. That is why ApplyOverridesToProductMapping checks IsLoaded and
                // EntityKey before deciding.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Vendor>("DLXModel.ContentInfoVendor", "Vendor").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Vendor>("DLXModel.ContentInfoVendor", "Vendor").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<Vendor> VendorReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Vendor>("DLXModel.ContentInfoVendor", "Vendor");
            }
            set
            {
                // Null is ignored, so this setter only attaches an existing reference object, as
                // during deserialization. Assigning Vendor is the way to change or clear the link.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Vendor>("DLXModel.ContentInfoVendor", "Vendor", value);
                }
            }
        }

        [DataMember()]
        [XmlIgnore()]
        [SoapIgnore()]
        [EdmRelationshipNavigationProperty("DLXModel", "ContentInfoDesigner", "Designer")]
        public Designer Designer
        {
            get
            {
                // Same pattern as Vendor: Value stays null until the reference is loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Designer>("DLXModel.ContentInfoDesigner", "Designer").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Designer>("DLXModel.ContentInfoDesigner", "Designer").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<Designer> DesignerReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Designer>("DLXModel.ContentInfoDesigner", "Designer");
            }
            set
            {
                // Null is ignored here as well; to change the designer, assign Designer instead.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Designer>("DLXModel.ContentInfoDesigner", "Designer", value);
                }
            }
        }

        [DataMember()]
        [XmlIgnore()]
        [SoapIgnore()]
        [EdmRelationshipNavigationProperty("DLXModel", "ContentInfoLanguageContentInfo", "ContentInfoLanguage")]
        public EntityCollection<ContentInfoLanguage> ContentInfoLanguages
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContentInfoLanguage>("DLXModel.ContentInfoLanguageContentInfo", "ContentInfoLanguage");
            }
            set
            {
                // Collection setters also ignore null and only initialize the relationship with a
                // supplied collection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContentInfoLanguage>("DLXModel.ContentInfoLanguageContentInfo", "ContentInfoLanguage", value);
                }
            }
        }

        [DataMember()]
        [XmlIgnore()]
        [SoapIgnore()]
        [EdmRelationshipNavigationProperty("DLXModel", "ContentGroupingContentInfo", "ContentGrouping")]
        public EntityCollection<ContentGrouping> ContentGroupings
        {
            get
            {
                // Uninstall loads and deletes these, and UpdateContentGroupings rebuilds them.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContentGrouping>("DLXModel.ContentGroupingContentInfo", "ContentGrouping");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContentGrouping>("DLXModel.ContentGroupingContentInfo", "ContentGrouping", value);
                }
            }
        }

        [DataMember()]
        [XmlIgnore()]
        [SoapIgnore()]
        [EdmRelationshipNavigationProperty("DLXModel", "ContentSetItemContentInfo", "ContentSetItem")]
        public EntityCollection<ContentSetItem> ContentSetItems
        {
            get
            {
                // Uninstall deletes these before removing the content itself.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContentSetItem>("DLXModel.ContentSetItemContentInfo", "ContentSetItem");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContentSetItem>("DLXModel.ContentSetItemContentInfo", "ContentSetItem", value);
                }
            }
        }

        [DataMember()]
        [XmlIgnore()]
        [SoapIgnore()]
        [EdmRelationshipNavigationProperty("DLXModel", "ContentInfoContentInfo", "ContentInfoDesign")]
        public EntityCollection<ContentInfo> ContentInfosWithThisDesign
        {
            get
            {
                // One end of the self-association: the content whose ContentInfoDesign points at
                // this instance.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContentInfo>("DLXModel.ContentInfoContentInfo", "ContentInfoDesign");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContentInfo>("DLXModel.ContentInfoContentInfo", "ContentInfoDesign", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [XmlIgnore()]
        [SoapIgnore()]
        [EdmRelationshipNavigationProperty("DLXModel", "ContentInfoContentInfo", "ContentInfo")]
        public ContentInfo ContentInfoDesign
        {
            get
            {
                // The other end of the same self-association. Null means no design is linked, or
                // the link has not been loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentInfo>("DLXModel.ContentInfoContentInfo", "ContentInfo").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentInfo>("DLXModel.ContentInfoContentInfo", "ContentInfo").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<ContentInfo> ContentInfoDesignReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentInfo>("DLXModel.ContentInfoContentInfo", "ContentInfo");
            }
            set
            {
                // Ignoring null keeps an existing reference object in place; assign
                // ContentInfoDesign to change the link.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ContentInfo>("DLXModel.ContentInfoContentInfo", "ContentInfo", value);
                }
            }
        }

        [DataMember()]
        [XmlIgnore()]
        [SoapIgnore()]
        [EdmRelationshipNavigationProperty("DLXModel", "ContentInfoRetailSiteXRefContentInfo", "ContentInfoRetailSiteXRef")]
        public EntityCollection<ContentInfoRetailSiteXRef> ContentInfoRetailSiteXRefs
        {
            get
            {
                // Uninstall loads and deletes these links together with the content.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContentInfoRetailSiteXRef>("DLXModel.ContentInfoRetailSiteXRefContentInfo", "ContentInfoRetailSiteXRef");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContentInfoRetailSiteXRef>("DLXModel.ContentInfoRetailSiteXRefContentInfo", "ContentInfoRetailSiteXRef", value);
                }
            }
        }

        [DataMember()]
        [XmlIgnore()]
        [SoapIgnore()]
        [EdmRelationshipNavigationProperty("DLXModel", "DesignToContentXRefContentInfo", "DesignToContentXRef")]
        public EntityCollection<DesignToContentXRef> DesignToContentXRefs
        {
            get
            {
                // Holds the links in which this content is the content side. Uninstall queries the
                // design side directly from the context instead.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DesignToContentXRef>("DLXModel.DesignToContentXRefContentInfo", "DesignToContentXRef");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DesignToContentXRef>("DLXModel.DesignToContentXRefContentInfo", "DesignToContentXRef", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [XmlIgnore()]
        [SoapIgnore()]
        [EdmRelationshipNavigationProperty("DLXModel", "ContentInfoContentToProductXRef", "ContentToProductXRef")]
        public EntityCollection<ContentToProductXRef> ContentToProductXRefs
        {
            get
            {
                // UpdateProductXRefs empties and refills this collection. The rows become
                // permanent only when the caller saves.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContentToProductXRef>("DLXModel.ContentInfoContentToProductXRef", "ContentToProductXRef");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContentToProductXRef>("DLXModel.ContentInfoContentToProductXRef", "ContentToProductXRef", value);
                }
            }
        }
    }
}
#pragma warning restore 1591
