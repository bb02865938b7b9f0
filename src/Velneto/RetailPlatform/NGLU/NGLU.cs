/*
 * Resolves collage page layouts from keyed text caches. A ground-truth entry, keyed by page
 * dimensions plus a key code, holds a semicolon-separated list of "title:value" items. Each title,
 * keyed together with the page dimensions, maps to XML text that is deserialized into an
 * NGLUXMLPage. Lookups check an in-memory dictionary first, then either the shared named cache or,
 * when local caching is on, files read from under the NGLU-root folder. Callers get title lists,
 * counts, whole page sets, or the next or previous layout in list order, wrapping at either end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Drawing.Text;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Web.Script.Serialization;
using Velneto.RetailPlatform.TileLayout;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using VelnetoRSSWebServices.Caching;
using Velneto.RetailPlatform.Config;
namespace Velneto.RetailPlatform.NGLU
{
    /// <summary>
    /// Ground-truth keys such as "8x10;code" and layout keys such as "8x10;title" share one
    /// dictionary; only their second part tells them apart. The shared cache is created with the
    /// NGLU cache name and a TimeSpan of 60 minutes.
    /// </summary>
    public class XMLCacheHelper
    {
        // When useLocalCache is set to true, XMLCacheHelper class object will do cache and initialization on its own.
        
        ObjectCacheCmls cache = new ObjectCacheCmls(CumulusCacheNames.NGLUCache, false, true, new TimeSpan(0, 0, 60, 0));
        /// <summary>
        /// Maps ground-truth keys to title lists and layout keys to XML text. Every add is guarded
        /// by a presence check, so the first value stored for a key is kept.
        /// </summary>
        private Dictionary<string, string> _xmlcache = null;
        /// <summary>
        /// Records which ground-truth subfolders have already been scanned. Key and value are the
        /// same subfolder string, and only the key's presence is ever read.
        /// </summary>
        private Dictionary<string, string> _GTdimsnamecache = null;
       
        /// <summary>
        /// Both switches are read from configuration in the constructor and default to true. The
        /// layout and ground-truth lookups return an empty list, zero or null unless at least one
        /// of them is on.
        /// </summary>
        private bool _useCaching = true;
        /// <summary>
        /// When true, GetXMLlayout reads layout XML only from files loaded into _xmlcache and never
        /// asks the shared cache. Ground-truth lists are loaded from disk first but still fall back
        /// to the shared cache.
        /// </summary>
        private bool _useLocalCache = false;	

        /// <summary>
        /// Empties both dictionaries, so later lookups fetch again from the shared cache or from
        /// disk, and ground-truth subfolders can be scanned again. The shared cache itself is left
        /// untouched.
        /// </summary>
        public void ClearLocalCache()
        {
            if (_xmlcache != null)
            {
                _xmlcache.Clear();
            }
            if (_GTdimsnamecache != null)
            {
                _GTdimsnamecache.Clear();
            }
        }

        public bool IsCaching { get { return _useCaching; } }
        public bool IsLocalCache { get { return _useLocalCache; } }

        public XMLCacheHelper()
        {
            _xmlcache = new Dictionary<string, string>();
            _GTdimsnamecache = new Dictionary<string, string>();
            _useCaching = Cfg.GetBool("NGLUAlgorithm", "UseCaching", true);
            _useLocalCache = Cfg.GetBool("NGLUAlgorithm", "UseLocalCaching", true);
        }

        /// <summary>
        /// Parses a "WxH" title into width and height and returns a normalized name; for example
        /// "8.50x11.0" gives 8.5, 11 and "8.5x11". The split is on lowercase 'x' only, so callers
        /// lowercase first, and any parts after the second are ignored. When a split happens,
        /// TryParse overwrites both ref values, and a part that does not parse becomes 0. The name
        /// stays empty unless both parts parse.
        /// </summary>
        public string GetDimensions(string title, ref double width, ref double height)
        {
            string name = "";
            if (!string.IsNullOrEmpty(title))
            {
                string[] pagedims = title.Split(new char[] { 'x' });
                if (1 < pagedims.Length)
                {
                    // Zeros are trimmed only from parts that contain a decimal point. So "10"
                    // stays "10", while "4.0" becomes "4." and then "4".
                    if (pagedims[0].Contains('.'))
                    {
                        pagedims[0] = pagedims[0].TrimEnd(new char[] { '0' });
                        if (pagedims[0].EndsWith("."))
                        {
                            pagedims[0] = pagedims[0].TrimEnd(new char[] { '.' });
                        }
                    }
                    if (pagedims[1].Contains('.'))
                    {
                        pagedims[1] = pagedims[1].TrimEnd(new char[] { '0' });
                        if (pagedims[1].EndsWith("."))
                        {
                            pagedims[1] = pagedims[1].TrimEnd(new char[] { '.' });
                        }
                    }
                    int dims = 0;
                    if (false != double.TryParse(pagedims[0], out width))
                    {
                        dims++;
                    }
                    if (false != double.TryParse(pagedims[1], out height))
                    {
                        dims++;
                    }
                    if (2 == dims)
                    {
                        // The name is built from the trimmed text parts, not from the parsed
                        // numbers.
                        name = pagedims[0] + "x" + pagedims[1];
                    }
                }
            }
            return name;
        }
        

        // Load NGLU Ground Truth which is cached in node server.
        public List<NGLUXMLPage> GetXMLLayoutsGT(double layoutWidth, double layoutHeight, string pageFilePath, string gtKeyCode, bool bAlternates)
        {
            // Returns the layouts named in the ground-truth entry for this page folder and key
            // code, in list order. Titles whose XML is missing or fails to deserialize are left
            // out.
            List<NGLUXMLPage> pages = new List<NGLUXMLPage>();

            if (_useCaching || _useLocalCache)
            {
                if (!string.IsNullOrEmpty(pageFilePath))
                {
                    double pageWidth = 0;
                    double pageHeight = 0;
                    // Backslashes become spaces, which are then trimmed, and the text is
                    // lowercased, so "\8x10\" becomes "8x10". This normalized text, not the name
                    // from GetDimensions, becomes the first part of the ground-truth key.
                    pageFilePath = pageFilePath.Replace('\\', ' ');
                    string trimchars = " ";
                    pageFilePath = pageFilePath.Trim(trimchars.ToArray());

                    pageFilePath = pageFilePath.ToLower();
                    string name = GetDimensions(pageFilePath, ref pageWidth, ref pageHeight);
                    // The parsed size replaces the caller's width and height, and is 0 when the
                    // folder text does not parse. These values form the layout keys passed to
                    // GetXMLlayout.
                    layoutWidth = pageWidth;
                    layoutHeight = pageHeight;
                }

                if (_useLocalCache)
                {
                    // Local ground truth has to be loaded before GetLayoutStringList runs, so that
                    // the key is found in _xmlcache.
                    LoadNGLUGroundTruthIntoLocalCache(pageFilePath);
                }
                
                string gtkey = pageFilePath + ";" + gtKeyCode;
                string layooutStringList = GetLayoutStringList(gtkey);
                // A missing entry comes back as an empty string, which splits into one empty item
                // that is skipped, so the result is an empty list.
                string[] gtarray = layooutStringList.Split(new char[] { ';' }).ToList<string>().ToArray();
                foreach (string t in gtarray)
                {
                    if (!string.IsNullOrEmpty(t))
                    {
                        string[] templateset = t.Split(new char[] { ':' });
                        // Items without exactly one ':' are ignored, and only the title before the
                        // colon is used.
                        if (2 == templateset.Length)
                        {
                            NGLUXMLPage page = GetXMLlayout(layoutWidth, layoutHeight, templateset[0]);
                            if (page != null)
                            {
                                pages.Add(page);
                            }
                        }
                    }

                    // Without alternates the loop ends once one page has been found. Items whose
                    // layout could not be built do not end it.
                    if (!bAlternates)
                    {
                        // Need to break out of the foreach loop once we get one set
                        if (0 < pages.Count)
                        {
                            break;
                        }
                    }
                }
            }
            return pages;
        }

        /// <summary>
        /// Rewrites a key whose code part holds only '1' characters into a region-count form; for
        /// example "8x10;111" becomes "8x10;3_regions". Keys with any other character, an empty
        /// code, or other than exactly one ';' come back unchanged.
        /// </summary>
        private string AdjustGtKey(string gtkey)
        {
            string gt = gtkey;
            string[] gtarray = gtkey.Split(new char[] { ';' });
            if (2 == gtarray.Length && !string.IsNullOrEmpty(gtarray[1]) && gtarray[1].Contains("1"))
            {
                int ones = 0;
                for (int ix = 0; ix < gtarray[1].Length; ix++)
                {
                    if (gtarray[1][ix] == '1')
                    {
                        ones++;
                    }
                }

                // Only add the regions test if all keys land in same region
                if (ones == gtarray[1].Length)
                {
                    gt = gtarray[0] + ";" + Convert.ToInt32(ones) + "_regions";
                }
            }
            return gt;
        }


        //we need to have these two functions (GetLayoutList and GetNextXMLLayoutGT) because the layout file ordering might be different
        //from the cmls file.  because there is a possibility that some of the layout file is corrupted or somehow missing
        //from we can't just use the template count for the index count.  We need to get the list from XML file first
        //this helps resolving any template change issue with the mismatch index count.
        public List<string> GetLayoutList(string title, string gtKeyCode, int number_of_images)
        {
            List<string> layoutList = new List<string>();
            double width = 0;
            double height = 0;

            if (_useCaching || _useLocalCache)
            {
                string pagetitle = title;

                string name = "";
                if (!string.IsNullOrEmpty(pagetitle))
                {
                    pagetitle = pagetitle.ToLower();
                    name = GetDimensions(pagetitle, ref width, ref height);
                }

                // The key uses the dimension name from GetDimensions, which is empty when the
                // title does not parse, giving a key such as ";code".
                string gtkey = name + ";" + gtKeyCode;
                string layooutStringList = GetLayoutStringList(gtkey);

                string[] gtarray = layooutStringList.Split(new char[] { ';' }).ToList<string>().ToArray();
                foreach (string t in gtarray)
                { 
                    // This loop does not check that XML exists for each title, so the list can
                    // name layouts that later fail to load.
                    string[] templateset = t.Split(new char[]{':'});
                    if (2 == templateset.Length)
                    {
                        layoutList.Add(templateset[0]);
                    }
                }
            }
            return layoutList;
        }

        /// <summary>
        /// Checks _xmlcache, then the shared cache, and copies a non-empty string hit into
        /// _xmlcache. Returns an empty string when neither holds the key or the stored object is
        /// not a string.
        /// </summary>
        private string GetLayoutStringList(string gtkey)
        {
            string xmldesc = "";
            if (_xmlcache.ContainsKey(gtkey))
            {
                xmldesc = _xmlcache[gtkey];
            }
            else
            {
                object temp = cache.Get(gtkey);
                if (temp != null)
                {
                    xmldesc = temp as string;
                    if ((!string.IsNullOrEmpty(xmldesc)) && (!_xmlcache.ContainsKey(gtkey)))
                    {
                        _xmlcache.Add(gtkey, xmldesc);
                    }
                }
            }

            return xmldesc;
        }

        /// <summary>
        /// Counts ground-truth items for the title's dimensions and key code without checking their
        /// format. A trailing ';' leaves an empty last item, which is dropped, so "a:1;b:2;" counts
        /// 2 and a missing entry counts 0.
        /// </summary>
        public int GetNumberofXMLLayoutsGT(string title, string gtKeyCode, int count)
        {
            int number = 0;
            double width = 0;
            double height = 0;

            if (_useCaching || _useLocalCache)
            {
                string pagetitle = title;
                string name = "";
                if (!string.IsNullOrEmpty(pagetitle))
                {
                    pagetitle = pagetitle.ToLower();
                    name = width.ToString() + "x" + height.ToString();
                    name = GetDimensions(pagetitle, ref width, ref height);
                }

                string gtkey = name + ";" + gtKeyCode;
                string layooutStringList = GetLayoutStringList(gtkey);
                List<string> gtarray = layooutStringList.Split(new char[] { ';' }).ToList<string>();
                if (string.IsNullOrEmpty(gtarray[gtarray.Count - 1]))
                {
                    gtarray.RemoveAt(gtarray.Count - 1);
                }
                number = gtarray.Count;
            }
            return number;
        }

   

        /// <summary>
        /// Moves forward from the given title in the ground-truth list, wrapping from the last item
        /// to the first.
        /// </summary>
        public NGLUXMLPage GetNextXMLLayoutGT(string title, string gtKeyCode)
        {
            return (internalGetNextXMLLayoutGT(title, gtKeyCode, true));
        }


        /// <summary>
        /// Moves backward from the given title, wrapping from the first item to the last.
        /// </summary>
        public NGLUXMLPage GetPreviousXMLLayoutGT(string title, string gtKeyCode)
        {
            return (internalGetNextXMLLayoutGT(title, gtKeyCode, false));
        }

        /// <summary>
        /// The same title is used twice: lowercased to derive the dimension key, and unchanged in a
        /// case-sensitive comparison against each listed title. Width and height stay 0 unless the
        /// title parses to positive values. Returns null when caching is off, the title is not
        /// listed, or the chosen layout cannot be built.
        /// </summary>
        public NGLUXMLPage internalGetNextXMLLayoutGT(string title, string gtKeyCode, bool bNext)
        {
            NGLUXMLPage page = null;
            double width = 0;
            double height = 0;

            if (_useCaching || _useLocalCache)
            {
                string pagetitle = title;
                string name = "";

                if (!string.IsNullOrEmpty(pagetitle))
                {
                    double local_width = 0;
                    double local_height = 0;
                    pagetitle = pagetitle.ToLower();
                    name = GetDimensions(pagetitle, ref local_width, ref local_height);
                    if (0 < local_width)
                    {
                        width = local_width;
                    }
                    if (0 < local_height)
                    {
                        height = local_height;
                    }
                }
                string gtkey = name + ";" + gtKeyCode;

                string layooutStringList = GetLayoutStringList(gtkey);

                List<string> gtarray = layooutStringList.Split(new char[] { ';' }).ToList<string>();
                if (string.IsNullOrEmpty(gtarray[gtarray.Count - 1]))
                {
                    gtarray.RemoveAt(gtarray.Count - 1);
                }

                string nextString = "";
                bool bFound = false;

                // With the list "A:1;B:2;C:3", next from C wraps to A and previous from A wraps to
                // C. With a single item, both directions return that same item.
                for (int ix = 0; ix < gtarray.Count; ix++)
                {
                    nextString = gtarray[ix];
                    if (!string.IsNullOrEmpty(nextString))
                    {
                        string[] templateset = nextString.Split(new char[] { ':' });
                        if (2 == templateset.Length)
                        {
                            if (title.CompareTo(templateset[0]) == 0)
                            {
                                if (bNext)
                                {
                                    if ((ix + 1) < gtarray.Count)
                                    {
                                        nextString = gtarray[ix + 1];
                                        bFound = true;
                                        break;
                                    }
                                    else
                                    {
                                        // Go to the beginning if end of list is reached  
                                        nextString = gtarray[0];
                                        bFound = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    if ((ix - 1) >= 0)
                                    {
                                        nextString = gtarray[ix - 1];
                                        bFound = true;
                                        break;
                                    }
                                    else
                                    {
                                        // Or to the end if start of list is reached 
                                        nextString = gtarray[gtarray.Count - 1];
                                        bFound = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                if (bFound)
                {
                    // Only the text before ':' in the chosen item is used as the title; an item
                    // with no colon is used whole.
                    string[] templateset = nextString.Split(new char[] { ':' });
                    NGLUXMLPage _page = GetXMLlayout(width, height, templateset[0]);
                    if (_page != null)
                    {
                        page = _page;
                    }
                }
            }
            return page;
        }


        /// <summary>
        /// The key uses the numbers' default string form, so 8.5 and 11 with title T give
        /// "8.5x11;T". It has to match the keys that LoadLocal builds from folder names and the
        /// keys held in the shared cache.
        /// </summary>
        public NGLUXMLPage GetXMLlayout(double layoutWidth, double layoutHeight, string title)
        {
            NGLUXMLPage page = null;

            if (_useCaching || _useLocalCache)
            {
                string name = layoutWidth.ToString() + "x" + layoutHeight.ToString() + ";" + title;
                string xmldesc = "";

                // With local caching, a miss loads the whole folder for these dimensions and then
                // looks up the key once more.
                if (_useLocalCache)
                {
                    if (_xmlcache.ContainsKey(name))
                    {
                        xmldesc = _xmlcache[name];
                    }
                    else
                    {
                        LoadLocal(layoutWidth, layoutHeight);
                        if (_xmlcache.ContainsKey(name))
                        {
                            xmldesc = _xmlcache[name];
                        }

                    }
                }
                else
                {
                    if (cache != null)
                    {
                        // Without local caching, a hit from the shared cache is copied into
                        // _xmlcache, so later calls for the same key do not reach the shared
                        // cache.
                        if (_xmlcache.ContainsKey(name))
                        {
                            xmldesc = _xmlcache[name];
                        }
                        else
                        {
                            object temp = cache.Get(name);
                            if (temp != null)
                            {
                                xmldesc = temp as string;
                                _xmlcache.Add(name, xmldesc);
                            }
                        }
                    }
                }

                // Text that is not valid XML, or does not match NGLUXMLPage, makes the serializer
                // throw. Both exception types are caught, so the method returns null, the same as
                // for a missing key.
                if (!string.IsNullOrEmpty(xmldesc))
                {
                    XmlSerializer xser = null;
                    try
                    {
                        xser = new XmlSerializer(typeof(NGLUXMLPage));

                        object pageobj;
                        using (TextReader trdr = new StringReader(xmldesc))
                        {
                            pageobj = (Object)xser.Deserialize(trdr);
                        }
                        if (pageobj != null)
                        {
                            page = (NGLUXMLPage)pageobj;
                        }
                        else
                        {
                            Console.WriteLine("xser.Deserialize(reader) returned null!");
                        }

                    }
                    catch (XmlException)
                    {
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }
            }
            return page;
        }
       
        public NGLUXMLPage GetTopScoringLayout(double width, double height, string aspectCode)
        {
            return null;
        }


        /// <summary>
        /// Reads every file under NGLU-root\NGLUCollage\WxH into _xmlcache, keyed by the lowercased
        /// dimension folder name and the file name without extension; for example, title.xml in the
        /// 8.5x11 folder becomes "8.5x11;title". Keys already present keep their value.
        /// </summary>
        private void LoadLocal(double layoutWidth, double layoutHeight)
        {
            if (_xmlcache != null)
            {
                string parent_dir = PathAccessor.GetPath("NGLU-root") + "\\NGLUCollage\\";

                if (System.IO.Directory.Exists(parent_dir))
                {
                    string rootdir = parent_dir + "\\" + layoutWidth.ToString() + "x" + layoutHeight.ToString();
                    DateTime startTime = DateTime.Now;

                    if (System.IO.Directory.Exists(rootdir))
                    {
                        System.Console.WriteLine(rootdir + " found.. \n");

                        string output = rootdir + "\\";
                        string[] pagesize = rootdir.Split(new char[] { '\\' });
                        string path;

                        string[] list = Directory.GetDirectories(output);
                        // The last segment of the folder path, the dimension folder name, becomes
                        // the first half of each key.
                        string output_name = pagesize[pagesize.Length - 1];
                        output_name = output_name.ToLower();

                        foreach (string subdir in list)
                        {
                            // Removing the parent prefix leaves the bare subfolder name, which is
                            // then tested for '_'.
                            path = subdir.Remove(0, output.Length);
                            if (System.IO.Directory.Exists(subdir))
                            {
                                string[] key = path.Split(new char[] { '_' });
                                // Only subfolders whose name contains '_' and whose part before
                                // the first '_' is not "0" are read. So "3_regions" is loaded,
                                // while "0_any" and "misc" are skipped.
                                if (1 < key.Length && key[0].CompareTo("0") != 0)
                                {
                                    // Get the xml files
                                    var files = System.IO.Directory.GetFiles(subdir);
                                    foreach (string xmlFile in files)
                                    {
                                        string xmldesc = System.IO.File.ReadAllText(xmlFile);
                                        if (xmldesc != null)
                                        {
                                            string xmlname = System.IO.Path.GetFileNameWithoutExtension(xmlFile);
                                            string name = output_name + ";" + xmlname;

                                            if (!_xmlcache.ContainsKey(name))
                                            {
                                                _xmlcache.Add(name, xmldesc);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                    else
                    {
                        System.Console.WriteLine(rootdir + " NOT found.. ");
                    }

                    // The elapsed time is logged whether or not the dimension folder existed.
                    TimeSpan diff = DateTime.Now - startTime;
                    System.Console.WriteLine("Time to load template set into local cache was: " + diff.TotalSeconds.ToString() + " seconds.");
                    System.Console.WriteLine("");
                }
                
            }

        }


        /// <summary>
        /// Loads ground-truth lists for one subfolder from the first JSON file whose name contains
        /// that subfolder text. Each node's key is stored with the string that
        /// GTNodeHelper.GetScoredList builds for it. Returns true on every path.
        /// </summary>
        public bool LoadNGLUGroundTruthIntoLocalCache(string subfolder)
        {
            bool bRet = true;
            // A subfolder is scanned at most once until ClearLocalCache empties this record.
            if (!_GTdimsnamecache.ContainsKey(subfolder))
            {
                Dictionary<string, string> json_mapping = new Dictionary<string, string>();
                string parent_dir = PathAccessor.GetPath("NGLU-root") + "\\NGLUCollage\\GroundTruth\\";
                // When the configured folder is missing, a fixed fallback folder is tried instead.
                if (!System.IO.Directory.Exists(parent_dir))
                {
                    // fix up for running on a dev machine - in that case no path to templateset is in local_user.config file
                    parent_dir = "E:\\Data\\rpinstallation\\config\\NGLUCollage\\GroundTruth\\";	
                }
                if (System.IO.Directory.Exists(parent_dir))
                {
                    GTNodeHelper gnh = new GTNodeHelper();
                    string[] files = System.IO.Directory.GetFiles(parent_dir);	

                    if (1 < files.Length)	
                    {
                        int cntjson = 0;
                        int cntlines = 0;                     

                        foreach (string file in files)
                        {
                            // File names are matched by substring. The subfolder is recorded as
                            // loaded as soon as the first matching file is found, before its
                            // extension is checked, so that file is the only one ever examined for
                            // it.
                            if (System.IO.File.Exists(file) && (System.IO.Path.GetFileName(file).Contains(subfolder) && (!_GTdimsnamecache.ContainsKey(subfolder))))
                            {
                                _GTdimsnamecache.Add(subfolder, subfolder);
                                System.Console.WriteLine(file + " Loading...");
                                // The extension comparison is case-sensitive, so ".JSON" does not
                                // match.
                                if (0 == System.IO.Path.GetExtension(file).CompareTo(".json"))
                                {
                                    cntjson++;
                                    using (System.IO.StreamReader sr = new System.IO.StreamReader(file))
                                    {
                                        // Only the first line is read, so it must hold the whole
                                        // JSON array of nodes.
                                        String line = sr.ReadLine();
                                        if (line != null)
                                        {
                                            var serializer = new JavaScriptSerializer();
                                            var deserializedList = serializer.Deserialize<List<GTNode>>(line);
                                            foreach (GTNode gtn in deserializedList)
                                            {
                                                cntlines++;
                                                if (!json_mapping.ContainsKey(gtn.Key))
                                                {
                                                    string value = gnh.GetScoredList(gtn);
                                                    // A key already in _xmlcache keeps its earlier
                                                    // value, whether it came from the shared cache or an
                                                    // earlier load.
                                                    if (!_xmlcache.ContainsKey(gtn.Key))
                                                    {
                                                        _xmlcache.Add(gtn.Key, value);
                                                    }
                                                }
                                            }
                                        }
                                        sr.Close();
                                    }
                                    // Reading stops after the first JSON file that is processed.
                                    break;
                                }
                            }
                        }
                    }  // if (1 < files.Length)
                }  // if (System.IO.Directory.Exists(parent_dir))

            } // if (!_GTdimsnamecache.ContainsKey(subfolder))
            return bRet;
         
        }
    }
}
