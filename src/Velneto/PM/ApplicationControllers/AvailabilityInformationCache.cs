/*
 * Keeps process-wide true/false availability flags under colon-separated string keys, together
 * with colon-delimited product ID lists that let those flags be dropped selectively. When a
 * prodcats flag is set to true, SetBool queries that category's products for the key's media type
 * across every MediaType destination. On the first use of a media type, it also fetches the full
 * list of products enabled for it. When a task ends with the tag aic-clear, the handler re-queries
 * each known media type and diffs the new ID list against the old one, dropping flags tied to
 * products that appeared or vanished. It then removes or recomputes the remaining flag families by
 * key prefix, and any exception during that pass empties the whole cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;

using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.PM.MIKEObjects;
using Velneto.PM.TaskEndManagement;
using Velneto.PM.Common.Session;


namespace Velneto.PM.ApplicationControllers
{
    /// <summary>
    /// All members are static, so one cache is shared by every caller in the process.
    /// </summary>
    class AvailabilityInformationCache
    {
        /// <summary>
        /// Flag store from string key to boxed bool; every value written in this class is a bool,
        /// and the key prefix (prodcats:, Batchdefault:, IDdefault: and so on) decides how the
        /// task-end handler treats each entry.
        /// </summary>
        static private Hashtable _cache;
        /// <summary>
        /// Product lists per category, keyed by the prodcats key without its prefix
        /// (category:mediaType), with values like ":A:B:" so that a whole ID can be found by
        /// searching for ":A:".
        /// </summary>
        static private Hashtable prodsPerCat = new Hashtable();
        /// <summary>
        /// Maps a media type to the colon-delimited IDs of every product enabled for it across
        /// allDests; an entry is added the first time SetBool handles a positive prodcats key for
        /// that media type, and the task-end handler refreshes only media types already present.
        /// </summary>
        static private Hashtable allEnabled = new Hashtable(2);
        /// <summary>
        /// Destinations that have a MediaType property, loaded once on the first positive prodcats
        /// SetBool and then reused by both populate methods.
        /// </summary>
        static private string[] allDests = null;
        static private LoggingHelper _log = new LoggingHelper("AvailabilityInfo");
        /// <summary>
        /// Business-object factory shared by the product queries and by GetAllDestinations.
        /// </summary>
        static private IBOFactory ifactory = new BOFactory();

        /// <summary>
        /// Runs once before any member is first used, so the handler is attached to task-end
        /// notifications before any flag can be stored.
        /// </summary>
        static AvailabilityInformationCache()
        {
            _cache = new Hashtable();
            TaskEndMonitor.Instance.TaskEnded += new TaskEndedActionHandler(TaskEndMonitor_TaskEnded);
        }

        static public bool Contains(string cacheKey)
        {
            return _cache.Contains(cacheKey);
        }

        /// <summary>
        /// Missing keys read as false, so a caller needs Contains to tell an absent key from a
        /// stored false.
        /// </summary>
        static public bool GetBool(string cacheKey)
        {
            object val = _cache[cacheKey];
            if (val == null)
            {
                return false;
            }
            return (bool)val;
        }

        static public void SetBool(string cacheKey, bool boolVal)
        {
            // The flag is stored first, so it is kept even when building the product list below
            // fails or returns early.
            _cache[cacheKey] = boolVal;

            if (cacheKey.StartsWith("prodcats:"))
            {
                // Strips the 9-character prefix, e.g. prodcats:Cat1:thermal becomes Cat1:thermal,
                // the same prodsPerCat key that purgeAnyWith rebuilds from a cache key.
                string prodcat = cacheKey.Substring(9);   // Nuke prefix of "prodcats:"
                string val = ":";
                // A false flag records the empty list ":", which purgeAnyWith can never match.
                if (boolVal == false)
                {
                    prodsPerCat[prodcat] = val;
                }
                else
                {
                    try
                    {
                        if (allDests == null)
                        {
                            allDests = GetAllDestinations();
                        }

                        // The list is only computed when no entry exists for this category and
                        // media type; an existing entry, including the empty one left by an
                        // earlier false, is kept as is.
                        if (!prodsPerCat.Contains(prodcat))
                        {
                            // Expects exactly prodcats:category:mediaType; Debug.Assert only fires
                            // in debug builds, and a key with fewer parts throws
                            // IndexOutOfRangeException into the catch below.
                            string[] parts = cacheKey.Split(':');
                            Debug.Assert(parts.Length == 3, "Wrong number of args for prodcats");
                            // A comma-separated category list keeps its flag but gets no product
                            // list, so purgeAnyWith cannot match it and only the prefix sweep in
                            // the task-end handler removes it.
                            if (parts[1].IndexOf(",") >= 0) 
                            {
                                return; // don't currently support multiple prodcats from smart cache
                            }
                            // The full enabled list for a media type is fetched once here and
                            // afterwards refreshed only by the task-end handler.
                            if (!allEnabled.Contains(parts[2]))
                            {
                                allEnabled.Add(parts[2], populateEnabled(parts[2]));
                            }
                            // OK if it's not in the cache... almost all worst case scenarios are
                            // "pass" anyway.

                            string[] prodcats = new string[1];
                            prodcats[0] = parts[1];
                            Hashtable extraFilters = new Hashtable(1);
                            extraFilters.Add(eDestinationProperty.MediaType, parts[2]);
                            // Queries the single category, limited to all MediaType destinations
                            // and filtered by the key's media type.
                            ProductSelectionList productList = ProductSupportMgr.Mgr.GetProductsEx(
                                prodcats, null, null, null, 0, allDests, extraFilters, null, false, ifactory);

                            if (productList != null)
                            {
                                foreach (ProductSelectionItem item in productList)
                                {
                                    // Builds ":id1:id2:", e.g. IDs A and B give ":A:B:"; a null
                                    // result leaves ":".
                                    val += item.ProductID + ":";
                                }
                            }
                            prodsPerCat[prodcat] = val;

                        }
                    }
                    catch (Exception excp)
                    {
                        // Failures are only logged; the flag stored above stays and no product
                        // list is recorded.
                        _log.LogErr("Exception thrown in SetBool: ex= " + excp.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns every product for allDests with the given media type as ":id1:id2:", or ":" when
        /// the query returns null or nothing; the task-end diff splits this exact format.
        /// </summary>
        static private string populateEnabled(string media_type)
        {
            Hashtable extraFilters = new Hashtable();
            string val = ":";
            extraFilters.Add(eDestinationProperty.MediaType, media_type);

            ProductSelectionList productList = ProductSupportMgr.Mgr.GetProductsEx(
                allDests, extraFilters, ifactory);
            if (productList == null || productList.Count == 0)
            {
                return val;
            }

            foreach (ProductSelectionItem item in productList)
            {
                val += item.ProductID + ":";
            }
            return val;
        }

        /// <summary>
        /// Same format for thermal products marked behind the counter; the task-end handler checks
        /// SquareBatchdefault keys tagged behindthecounterthermal against it.
        /// </summary>
        static private string populateBTCEnabled()
        {
            Hashtable extraFilters = new Hashtable();
            string val = ":";
            extraFilters.Add(eDestinationProperty.MediaType, "thermal");
            extraFilters.Add(eDestinationProperty.BehindTheCounter, "true");

            ProductSelectionList productList = ProductSupportMgr.Mgr.GetProductsEx(
                allDests, extraFilters, ifactory);
            foreach (ProductSelectionItem item in productList)
            {
                val += item.ProductID + ":";
            }
            return val;
        }

        /// <summary>
        /// Returns the Destination column of each ProductDestinationPropertyCollection row whose
        /// PropertyName is MediaType, in the order FindRows gives them.
        /// </summary>
        static private string[] GetAllDestinations()
        {
            IRowCollection rows = (IRowCollection)(ifactory.GetBO("ProductDestinationPropertyCollection", true));
            string filterExpression = "(PropertyName='MediaType')";
            rows.FilterCollection(filterExpression, true);
            IRow[] destinationList = rows.FindRows();
            string[] ret = new string[destinationList.Length];
            int ndx = 0;
            foreach (IRow dense in destinationList)
            {
                ret[ndx++] = (string)dense["Destination"];
            }
            return ret;
        }

        /// <summary>
        /// Returns a new list of matching keys using the culture-sensitive String.StartsWith, so
        /// later changes to the cache do not alter the returned list.
        /// </summary>
        static public ArrayList GetKeysStartingWithPrefix(String prefix)
        {
            ArrayList temp = new ArrayList();
            foreach (String key in _cache.Keys)
            {
                if (key.StartsWith(prefix))
                {
                    temp.Add(key);
                }
            }
            return temp;
        }



        /// <summary>
        /// Drops every prodcats flag for media type mType whose product list contains prod, and
        /// every key that contains appProduct anywhere, whether or not prod matched.
        /// </summary>
        static private void purgeAnyWith(string prod, string mType)
        {
            // Wrapping the ID in colons matches whole IDs only: ":A:" is found in ":A:B:" but not
            // in ":AB:".
            prod = ":" + prod + ":";
            string prefix = "appProduct";
            // Keys are copied first because removing from a Hashtable while enumerating its Keys
            // throws InvalidOperationException.
            string[] allKeys = new string[_cache.Count];
            _cache.Keys.CopyTo(allKeys, 0);

            foreach (string key in allKeys)
            {
                if (key.StartsWith("prodcats:") && key.EndsWith(":"+mType))
                {
                    string prodcat = key.Substring(9);
                    string allProds = (string)prodsPerCat[prodcat];
                    
                    if (allProds != null && allProds.IndexOf(prod) >= 0)
                    {
                        _cache.Remove(key);
                    }
                }
                if (key.Contains(prefix))
                {
                    _cache.Remove(key);
                }
            }
        }

        static public void TaskEndMonitor_TaskEnded(string actionTag, TaskEndOptions endOptions)
        {
            // Only the aic-clear tag does anything; any other tag returns at once.
            if (actionTag.Equals("aic-clear"))
            {
                try
                {
                    
                    DateTime start = DateTime.Now;
                    TimeSpan mills = new TimeSpan(0);

                    // Destination data is cleared first, before any of the product queries below
                    // run.
                    DestinationMgr.Mgr.ClearDestinationCache();

                    String prop_val = "";

                    // prop_val holds the behind-the-counter thermal list used by the
                    // SquareBatchdefault checks further down.
                    prop_val = populateBTCEnabled();

                    // Media types are copied because allEnabled[mType] is reassigned inside the
                    // loop, which would invalidate a live enumerator over its keys.
                    string[] mTypes = new string[allEnabled.Count];
                    allEnabled.Keys.CopyTo(mTypes,0);
                    foreach (string mType in mTypes)
                    {
                        // Values in allEnabled have a leading and trailing ':'
                        string cached = (string)allEnabled[mType];
                        string value = populateEnabled(mType);
                        mills = DateTime.Now.Subtract(start);
                        _log.LogInfo("After " + mType + " populateEnabled mills=" + mills.TotalMilliseconds);

                        // We are super paranoid about not allowing a previously _cache.Remove'd key
                        // to be accessed...

                        // We will always exclude the bad keys, and _cache.Add( the good keys if things
                        // have changed.
                        if (value.CompareTo((string)allEnabled[mType]) != 0)
                        {
                            // Only a changed list is diffed. Split keeps the empty ends, so
                            // ":A:B:" becomes "", A, B, "".
                            string[] oldProductlist = cached.Split(':');
                            string[] newProductlist = value.Split(':');

                            // The new list is stored before the diff; the purge decisions below
                            // use the two split arrays, not allEnabled.
                            allEnabled[mType] = value;
                            // Fix ups
                            if (oldProductlist == null || oldProductlist.Length == 0
                                || newProductlist == null || newProductlist.Length == 0)
                            {
                                _cache.Clear();
                                return;
                            }

                            int i = 0;
                            int j = 0;
                            bool bFind = false;
                            // Walks both lists in step. For old ":A:B:" and new ":A:C:", the empty
                            // heads and A match; at B against C, B is absent from the new list and
                            // is purged with i advanced, then C is absent from the old list and is
                            // purged with j advanced; the empty tails then match and the loop
                            // ends.
                            while (i < oldProductlist.Length && j < newProductlist.Length)
                            {
                                bFind = false;
                                // Is item at front of each list the same?  Then just skip it
                                // since it doesn't matter which order they're presented in
                                if (oldProductlist[i].CompareTo(newProductlist[j]) == 0)
                                {
                                    ++i;
                                    ++j;
                                }
                                else
                                {
                                    // Need to nuke it... somewhere in the new list
                                    int k = 0;
                                    for (k = 0; k < newProductlist.Length; k++)
                                    {
                                        if (oldProductlist[i].CompareTo(newProductlist[k]) == 0)
                                        {
                                            break;
                                        }
                                    }
                                    if (k == newProductlist.Length)
                                    {
                                        // Did not find it in the new list... nuke both where
                                        // we are stopped
                                        bFind = true;
                                        purgeAnyWith(oldProductlist[i++], mType);
                                    }

                                    // And vice versa - i.e. if new list is longer...
                                    for (k = 0; k < oldProductlist.Length; k++)
                                    {
                                        if (newProductlist[j].CompareTo(oldProductlist[k]) == 0)
                                        {
                                            break;
                                        }
                                    }
                                    if (k == oldProductlist.Length)
                                    {
                                        // Did not find it in the old list... nuke both where
                                        // we are stopped
                                        bFind = true;
                                        purgeAnyWith(newProductlist[j++], mType);
                                    }
                                    // Neither element was missing, only out of order, so both
                                    // indexes move on; without this the loop would never advance.
                                    if (!bFind)
                                    {
                                        // find a common element... and advance both lists
                                        ++i;
                                        ++j;
                                    }

                                }


                            }
                            mills = DateTime.Now.Subtract(start);
                            _log.LogInfo("After indicies are all up to date mills=" + mills.TotalMilliseconds);

                        }
                    }
                    // OK we've cleared anything remotely associated with a prodcat or destination (product=>size)
                    // association 
                    {
                        // Second pass over a snapshot of the keys, so entries can be removed and
                        // re-added while iterating; keys added during the pass, such as by SetBool
                        // below, are not visited.
                        string[] all = new string[_cache.Count];
                        _cache.Keys.CopyTo(all, 0);
                        foreach (string key in all)
                        {
                            // All prodcats flags go whether or not the diff touched them, so
                            // callers must set them again.
                            if (key.StartsWith("prodcats:"))
                            {
                                // We've done what should be done earlier.
                                _cache.Remove(key);
                            }
                            else if (key.StartsWith("input:") || key.StartsWith("output:")
                                || key.StartsWith("other:") || key.StartsWith("BundleLoaded"))
                            {
                                _cache.Remove(key);
                            }
                            else if (key.StartsWith("Batchdefault:"))
                            {
                                // Removed before Add because Hashtable.Add throws on an existing
                                // key. The third colon field is both the GetDefaultSize argument
                                // and the allEnabled key, and the flag is true only if ":size:" is
                                // in that enabled list. If allEnabled has no entry for the field,
                                // IndexOf on null throws and the catch empties the cache.
                                _cache.Remove(key);
                                string[] parts = key.Split(':');
                                BatchConfigurationHelper helper = new BatchConfigurationHelper();

                                string defaultSize = ":" + helper.GetDefaultSize(parts[2]) + ":";
                                string allSizes = (string)allEnabled[parts[2]];
                                if (allSizes.IndexOf(defaultSize) >= 0)
                                {
                                    _cache.Add(key, true);
                                }
                                else
                                {
                                    _cache.Add(key, false);
                                }
                            }
                            else if (key.StartsWith("SPBatchdefault:"))
                            {
                                _cache.Remove(key);
                            }
                            else if (key.StartsWith("SquareBatchdefault:"))
                            {
                                _cache.Remove(key);
                                string[] parts = key.Split(':');
                                BatchConfigurationHelper helper = new BatchConfigurationHelper();
                                string defaultSize = ":";
                                // A fourth field equal to behindthecounterthermal in any letter
                                // case checks the behind-the-counter default against prop_val;
                                // otherwise the regular square default is checked against
                                // allEnabled for the third field.
                                if (parts.Length >= 4 && parts[3].ToLower().CompareTo("behindthecounterthermal") == 0)
                                {
                                    defaultSize += helper.SquarePrintsGetDefaultSize(parts[2], true) + ":";
                                    if (prop_val.IndexOf(defaultSize) >= 0)
                                    {
                                        _cache.Add(key, true);
                                    }
                                    else
                                    {
                                        _cache.Add(key, false);
                                    }
                                }
                                else
                                {
                                    defaultSize += helper.SquarePrintsGetDefaultSize(parts[2], false) + ":";
                                    string allSizes = (string)allEnabled[parts[2]];
                                    if (allSizes.IndexOf(defaultSize) >= 0)
                                    {
                                        _cache.Add(key, true);
                                    }
                                    else
                                    {
                                        _cache.Add(key, false);
                                    }
                                }
                            }
                            else if (key.StartsWith("IDdefault:"))
                            {
                                _cache.Remove(key);
                                String[] parts = key.Split(':');
                                String defaultIDSize = ":";
                                if (parts.Length >= 4 && parts[3].ToLower().CompareTo("behindthecounterthermal") == 0)
                                {
                                    defaultIDSize += BtcSettings.Instance.ThermalPrintProductsPhotoIDSizeDefault + ":";
                                    _cache.Remove(key);
                                }
                                else
                                {
                                    // A thermal media type uses the thermal default and any other
                                    // uses the lab default; the same membership test as
                                    // Batchdefault then decides the flag.
                                    if(parts[2].ToLower().CompareTo("thermal") == 0)
                                    {
                                        defaultIDSize += ThermalSettings.Instance.PrintProductsPhotoIDSizeDefault + ":";
                                    }
                                    else
                                    {
                                        defaultIDSize += LabSettings.Instance.PrintProductsPhotoIDSizeDefault + ":";
                                    }
                                    string allSizes = (string)allEnabled[parts[2]];
                                    if (allSizes.IndexOf(defaultIDSize) >= 0)
                                    {
                                        _cache.Add(key, true);
                                    }
                                    else
                                    {
                                        _cache.Add(key, false);
                                    }
                                }
                            }
                            else if (key.StartsWith("enabler:") || key.StartsWith("ServicePrintMenu:"))
                            {
                                _cache.Remove(key);
                            }
                            else if (key.StartsWith("PhotoIdProductList1orLess:"))
                            {
                                // The key is PhotoIdProductList1orLess:mediaType. The
                                // ProdCat_PhotoId flag is set to true when it is not already, so
                                // SetBool builds that category's product list if none exists.
                                _cache.Remove(key);
                                String[] parts = key.Split(':');
                                String photoIDProdCatKey = "prodcats:ProdCat_PhotoId:" + parts[1];
                                if (!GetBool(photoIDProdCatKey))
                                {
                                    SetBool(photoIDProdCatKey, true); 
                                }
                                int count = 0;
                                string allSizes = (string)allEnabled[parts[1]];
                                string prodsPhotoIDSizes = (string)prodsPerCat[photoIDProdCatKey.Substring(9)];  

                                // Counts PhotoId products that are also enabled for the media
                                // type, stopping at two, using the same colon-wrapped whole-ID
                                // match as purgeAnyWith. E.g. category ":A:B:C:" against enabled
                                // ":A:C:" counts A, then C, and breaks.
                                string[] prodsPhotoIDSelectableSizes = prodsPhotoIDSizes.Split(':');

                                foreach (string photoSize in prodsPhotoIDSelectableSizes)
                                {
                                    string testSize = ":" + photoSize + ":";
                                    if (allSizes.IndexOf(testSize) >= 0)
                                    {
                                        count++;
                                        if (count > 1)
                                        {
                                            break;  // appProductListSingle uses > 1, appProductListSingle1OrLess uses == 1, stop once more than 1 is found
                                        }

                                    }
                                }
                                // The stored flag is true only for two or more matching products;
                                // one or none stores false.
                                if (count > 1)
                                {
                                    _cache.Add(key, true);
                                }
                                else
                                {
                                    _cache.Add(key, false);
                                }
                            }
                        }
                        mills = DateTime.Now.Subtract(start);
                        _log.LogInfo("Total End of smart cache clear mills=" + mills.TotalMilliseconds);
                    }
                }
                catch (Exception excp)
                {
                    // Any failure in the pass, such as a missing allEnabled or prodsPerCat entry,
                    // falls back to emptying every flag.
                    _log.LogErr("Exception thrown while trying to do a smart cache clear: ex= " + excp.Message);
                    _log.LogErr("Will just clear the entire cache (survivable)");
                    _cache.Clear();
                }
            }
        }
    }
}
