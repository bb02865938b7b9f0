using Velneto.RetailPlatform.Config;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Web.Script.Serialization;
using System.Globalization;

namespace Velneto.RetailPlatform.NGLU
{
    using Velneto.RetailPlatform.Styles;
    using Velneto.RetailPlatform.Imaging.Common;
    using Logging;

    // 1) fill _svgRootNodes with root nodes from the folder on disk {already exists}
    // 2) fill SvgNodes with the svg layouts associated with the metadata - {already exists}
    // 3) Calculate aspect, sort by aspect and create a Dictionary of aspect avps,
    //         each avp will be the root metadata node key, and a list of metadata
    //         matching that aspect.

    public class SvgCacheHelper
    {
        public SvgCacheHelper()
        {
            // Load SVGFilteredAspectsCfg from config file
            string filteredAspects = Cfg.GetString("NGLUAlgorithm", "SVGFilteredAspects", "");
            if (!string.IsNullOrEmpty(filteredAspects))
            {
                if (SVGFilteredAspectsCfg == null)
                {
                    SVGFilteredAspectsCfg = new Dictionary<string, string>();
                }
                if (SVGFilteredAspectsCfg != null)
                {
                    string[] aspects = filteredAspects.Split(new Char[] { ',' });
                    if (null != aspects && 0 < aspects.Length)
                    {
                        foreach (string s in aspects)
                        {
                            if (0 < s.Length)
                            {
                                SVGFilteredAspectsCfg.Add(s, s);
                            }
                        }
                    }
                }
            }
        }

        protected Logging.LoggingHelper Log
        {
            get
            {
                if (_eventLogger == null)
                    _eventLogger = new LoggingHelper("SvgCacheHelper");
                return _eventLogger;
            }
        }

        /// <summary>
        /// first we look into the _svgFilteredLayouts 3 level dictionary,
        /// if we find a match for each level we'll return the filtered list that matches
        /// the filter cmd
        /// </summary>
        /// <param name="rootPath"></param>
        /// <param name="numImages"></param>
        /// <param name="filter"></param>
        /// <param name="isFilterExact"></param>
        /// <returns></returns>
        public List<string> GetSvgLayouts(string rootPath, int numImages, string filter, bool isFilterExact)
        {
            List<string> templates = new List<string>();
            if(_svgFilteredLayouts.ContainsKey(rootPath) &&
                _svgFilteredLayouts[rootPath].ContainsKey(numImages))
            {
                templates = _svgFilteredLayouts[rootPath][numImages].Values.ToList();
                if (!string.IsNullOrEmpty(filter))
                {
                    templates = new List<string>();
                    List<string> keys = _svgFilteredLayouts[rootPath][numImages].Keys.ToList();
                    int num = 2;
                    for (int i = 0; i < num; i++)
                    {
                        for (int j = 0; j < keys.Count; j++)
                        {
                            if (isFilterExact && keys[j].CompareTo(filter) == 0)
                            {
                                templates.Add(_svgFilteredLayouts[rootPath][numImages][keys[j]]);                                
                            }
                            else if (!isFilterExact && keys[j].Contains(filter))
                            {
                                templates.Add(_svgFilteredLayouts[rootPath][numImages][keys[j]]);
                            }

                        }
                        if( 0 < templates.Count )
                        {
                            break;
                        }
                        else if(templates.Count == 0)
                        {
                            List<string> filterTerms = filter.Split(new Char[] { ';' }).ToList<string>();
                            filterTerms.Reverse();
                            string modifiedFilter = "";
                            for (int j = 0; j < filterTerms.Count; j++)
                            {
                                modifiedFilter += filterTerms[j];
                                if (j < filterTerms.Count - 1)
                                {
                                    modifiedFilter += ";";
                                }
                            }

                            if (modifiedFilter.Length == filter.Length)
                            {
                                filter = modifiedFilter;
                            }
                        }
                    }
                }
            }
            return templates;
        }

        public bool LoadSvgFilters(string rootPath)
        {
            bool bOk = true;
            // Now we'll build a dictionary that starts with first level key which will be 
            // the regionsCount, the value for that key will be another dict. that will
            // have a key per metadata filter "Geometry;QtyPerPart;Aspect" and the dict
            // value will be the svg layout full path          
            if (!_svgFilteredLayouts.ContainsKey(rootPath))
            {
                // load every svg to find every region count we'll use
                Dictionary<int, Dictionary<string, string>> templateList = new Dictionary<int, Dictionary<string, string>>();

                /* using JSON file format to represent the svgCache.json file per aspect
                // Then we will need to load all svgs for each region count and map the FilteredLayout meta data tags 
                // to the svg file path.
                //
                // From a performance perspective this means we will load every root layout for every region count.
                // e.g. if we have 1500 root layouts, and 20 different region counts, we'll then end up w/ 30,000 svgs in a dict.
                //
                // Must start over here and read the svgCache.json file to construct the _svgFilteredLayouts 3 level dictionary
                 * */
                
                string baseLayoutsPath = PathAccessor.GetPath("NGLU-root") + "\\SVGLayouts\\";
                string svgCachePath = PathAccessor.GetPath("NGLU-root") + "\\SVGLayouts\\SvgCacheData\\";
                if (!Directory.Exists(svgCachePath))
                {
                    svgCachePath = @"E:\Data\rpinstallation\config\SVGLayouts\SvgCacheData\";
                }
                if (Directory.Exists(svgCachePath))
                {
                    string[] svgCacheFiles = Directory.GetFiles(svgCachePath);

                    if (1 < svgCacheFiles.Length)
                    {
                        // loop thru the list of svgCache.json files                    
                        foreach (string fileName in svgCacheFiles)
                        {
                            if (File.Exists(fileName)
                                && Path.GetFileName(fileName).Contains(rootPath)
                                )
                            {
                                Console.WriteLine(fileName + " Loading...");
                                if (0 == Path.GetExtension(fileName).CompareTo(".json"))
                                {
                                    StreamReader sr = new StreamReader(fileName);
                                    string cacheFileItem = sr.ReadLine();
                                    if (null != cacheFileItem)
                                    {
                                        JavaScriptSerializer serializer = new JavaScriptSerializer();
                                        List<SvgNode> svgNodes = serializer.Deserialize<List<SvgNode>>(cacheFileItem);

                                        int regionCount = -1;
                                        // always ONE node per line
                                        foreach (SvgNode node in svgNodes)
                                        {
                                            Dictionary<string, string> filteredLayouts = new Dictionary<string, string>();
                                            regionCount = Convert.ToInt32(GetRegionNumber(node.AspRegKey));
                                            string layoutsPath = baseLayoutsPath + rootPath + "\\" + regionCount.ToString() + "_regions\\";
                                             
                                             // for each node determine the node.AspRegKey so we know the path of the regions dir.
                                             // then calc the fullpath of the layout file name and add that to the Dict.
                                             // for this node                                 
                                             foreach (SvgNode.SNode sNode in node.S.Nodes)
                                             {
                                                 if (!filteredLayouts.ContainsKey(sNode.FilterKey))
                                                 {
                                                     filteredLayouts.Add(sNode.FilterKey, layoutsPath + sNode.Title);
                                                 }
                                                 else
                                                 {
                                                     Console.WriteLine("Duplicate filtered layout: " + sNode.Title);
                                                 }
                                             }

                                             if( 0 <= regionCount && !templateList.ContainsKey(regionCount) )
                                             {
                                                 templateList.Add(regionCount, filteredLayouts);
                                                 bOk = true;
                                             }
                                        } // foreach item line in file

                                        _svgFilteredLayouts.Add(rootPath, templateList);
                                    }
                                    sr.Close();
                                    break; // found our root cache file so exit the loop
                                }
                            }
                        } // files.length                                              
                    } // if 0 < svgCache file count
                }
            }

            return bOk;
        }

        /// <summary>
        /// we only return the list of layouts, the ProductImage decides how to map
        /// the list of layouts to the images Aspect and yes they decide to randomize different
        /// layouts to avoid repeats.
        /// 
        /// This routine will do the work of looking at the image aspect, pick which loose root
        /// aspect to use, then load up the layouts associated w/ that root (IF not loaded already)
        /// and then filter the layouts to match the numImages and filter given.
        /// 
        /// </summary>
        /// <param name="numImages">Needed to filter the avp lookups</param>
        /// <returns>List of template paths</returns>
        public List<string> InternalGetSvgLayouts(string filter, bool isFilterExact, int numImages, Roi margin
            , double PageWidth, double PageHeight, double MarginLeft, double MarginTop, double MarginRight, double MarginBottom)
        {
            List<string> templates = new List<string>();
            double landscape = (double)0;
            double portrait = (double)0;
            double square = (double)0;
            double margins = (double)0;
            double printaspect = (double)0;
            string svg_path = PathAccessor.GetPath("NGLU-root") + "\\SVGLayouts\\";
            const double landscape_thresh = 1.2;
            const double portrait_thresh = 0.8333333333333334;

            bool isRootDone = false;
            // if the Root Dict. is empty then fill it
            if (null == _svgRootNodes)
            {
                _svgRootNodes = new List<NGLUSvgRootNode>();
            }

            if (0 == _svgRootNodes.Count)
            {
                LoadSvgRoot();
            }

            if (0 < _svgRootNodes.Count)
            {
                double printaspect2 = Math.Abs((PageWidth - margins) / (PageHeight - printaspect)); 
                if (null != margin)
                {
                    printaspect2 = margin.Width / margin.Height;
                }

                int upper_index = _svgRootNodes.Count - 1;
                NGLUSvgRootNode root_node = null;
                NGLUSvgRootNode root_node2 = null;
                NGLUSvgRootNode rootNodeToUse = null;
                double aspectDif1 = 0;
                double aspectDif2 = 0;
                double aspectDif = 999;

                if (null == _svgfolders)
                {
                    _svgfolders = new List<string>();
                }
                if (0 == _svgfolders.Count)
                {
                    LoadSvgFolders();
                }

                for (int index1 = 0; index1 < _svgRootNodes.Count; index1++)
                {
                    root_node = _svgRootNodes[index1];

                    if (index1 < upper_index)
                    {
                        root_node2 = _svgRootNodes[index1 + 1];
                    }
                    else
                    {
                        root_node2 = _svgRootNodes[upper_index];
                    }

                    aspectDif1 = Math.Abs(printaspect2 - root_node.Aspect);
                    aspectDif2 = Math.Abs(printaspect2 - root_node2.Aspect);
                    if (aspectDif1 < aspectDif2 && aspectDif1 < aspectDif)
                    {
                        rootNodeToUse = root_node;
                        aspectDif = aspectDif1;
                    }
                    else if (aspectDif2 < aspectDif
                        || aspectDif2 < aspectDif)
                    {
                        rootNodeToUse = root_node2;
                        aspectDif = aspectDif2;
                    }
                }
                foreach (string path in _svgfolders)
                {
                    if (!string.IsNullOrEmpty(path)
                        && path.Contains(rootNodeToUse.RootPath)
                        && SVGFilteredAspectsCfg.ContainsKey(rootNodeToUse.RootPath))
                    {
                        if (_svgFilteredLayouts == null)
                        {
                            _svgFilteredLayouts = new Dictionary<string, Dictionary<int, Dictionary<string, string>>>();
                        }
                        LoadSvgFilters(rootNodeToUse.RootPath);
                        templates = GetSvgLayouts(rootNodeToUse.RootPath, numImages, filter, isFilterExact);
                        if (0 < templates.Count)
                        {
                            break;
                        }
                    }
                }

                if (null != rootNodeToUse)
                {
                    svg_path += rootNodeToUse.RootPath;
                    isRootDone = true;
                }
            }

            if (0 == templates.Count && !isRootDone)
            {
                landscape = Math.Abs(((PageWidth - margins) / (PageHeight - printaspect)) - landscape_thresh);
                square = Math.Abs(((PageWidth - margins) / (PageHeight - printaspect)) - 1.0);
                portrait = Math.Abs(((PageWidth - margins) / (PageHeight - printaspect)) - portrait_thresh);
                List<double> aspect_list = new List<double>();

                aspect_list.Add(landscape);
                aspect_list.Add(square);
                aspect_list.Add(portrait);
                aspect_list.Sort();

                if (aspect_list[0] == landscape)
                {
                    svg_path = svg_path + "landscape";
                }
                else if (aspect_list[0] == portrait)
                {
                    svg_path = svg_path + "portrait";
                }
                else if (aspect_list[0] == square)
                {
                    svg_path = svg_path + "square";
                }
            }

            if (0 == templates.Count)
            {
                templates = LoadSVGLayouts(svg_path, numImages);
            }

            return templates;
        }

        //----------------------------------------------------------------------------------------
        public string LoadSVGLayout(string pageFilePath, int numberOfRegions)
        {
            return "";
        }

        public List<string> LoadSVGLayouts(string pageFilePath, int numberOfRegions)
        {
            List<string> fileList = new List<string>();
            string errors = "";

            string layoutsPath = pageFilePath + "\\" + numberOfRegions.ToString() + "_regions";
            string svgCacheKey = GetSVGAspRegCacheKey(layoutsPath);

            if (null != _filterCache && _filterCache.ContainsKey(svgCacheKey))
            {
                fileList = _filterCache[svgCacheKey].Values.ToList();
            }
            else
            {
                if (Directory.Exists(layoutsPath))
                {
                    string[] files = Directory.GetFiles(layoutsPath);
                    if (0 < files.Length)
                    {
                        if (null == _filterCache)
                        {
                            _filterCache = new Dictionary<string, Dictionary<string, string>>();
                        }

                        Dictionary<string, string> svgList = new Dictionary<string, string>();
                        foreach (string file in files)
                        {
                            if (file.EndsWith(".svg", true, System.Globalization.CultureInfo.InvariantCulture))
                            {
                                if (!_filterCache.ContainsKey(svgCacheKey))
                                {
                                    string svgCacheKeyValue = @"," + Path.GetFileNameWithoutExtension(file);
                                    svgList.Add(svgCacheKeyValue, file);
                                }
                                else
                                {
                                    Console.WriteLine("Duplicate svgcacheKey: " + svgCacheKey);
                                }
                            }
                        }
                        _filterCache.Add(svgCacheKey, svgList);
                        fileList = svgList.Values.ToList();
                    }
                }
                else
                {
                    errors = layoutsPath + " Does not exist.";
                    Log.LogInfo(errors);
                }
            }

            return fileList;
        }

        /// <summary>
        /// the key for the _filterCache dictionary is used for speed
        /// 3_regions,2x9_1;4_2;4_3;4_4;5_5;5_6_0.64_0_11_8;11_9_4;11_10 <- full svg filename last section
        /// The full svg filename COULD contain 100 FilteredLayout tags and to use this for a key would 
        /// then create a very large unnecessary overhead so we'll use a two part key
        ///   Key 1 = numRegs dir name;aspect ratio, create by calling CreateSVGAspRegCacheKey
        ///   Key 2 = full svg layout file name minus the extension, as the second key item
        ///           calling just GetFileNameWithoutExtension() will get this part of the key
        /// The two parts of the key are joined by a comma so we end up w/ something like this for a key to 
        /// use per template
        ///   3_regions,2x9_1;4_2;4_3;4_4;5_5;5_6_0.64_0_11_8;11_9_4;11_10
        /// 
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string GetSVGAspRegCacheKey(string fileName)
        {
            string svgAspRegCacheKey = "";

            if (!string.IsNullOrEmpty(fileName))
            {
                string[] terms = fileName.Split(new Char[] { '\\' });
                if (3 < terms.Length)
                {
                    svgAspRegCacheKey = terms[terms.Length - 2] + ",";
                    svgAspRegCacheKey += terms[terms.Length - 1];
                }
            }
            return svgAspRegCacheKey;
        }

        private string CreateSVGAspRegCacheKey(string pageFilePath, int numberOfRegions)
        {
            string svgAspRegCacheKey = "";

            if ( !string.IsNullOrEmpty(pageFilePath) )
            {
                string [] terms = pageFilePath.Split(new Char[] {'\\'});
                if (3 < terms.Length)
                {
                    svgAspRegCacheKey = terms[terms.Length - 1];
                    svgAspRegCacheKey += Convert.ToString(numberOfRegions) + "_regions";
                }
            }
            return svgAspRegCacheKey;
        }

        public bool LoadSvgRoot()
        {
            bool bOk = false;
            try
            {
                string baseLayoutsPath = PathAccessor.GetPath("NGLU-root") + "\\SVGLayouts\\";
                if (_svgRootNodes.Count == 0)
                {
                    if (Directory.Exists(baseLayoutsPath))
                    {
                        string[] rootPaths = Directory.GetDirectories(baseLayoutsPath);

                        if (0 < rootPaths.Length)
                        {
                            foreach (string rootPath in rootPaths)
                            {
                                if (!rootPath.Contains("Landscape")
                                    && !rootPath.Contains("Portrait")
                                    && !rootPath.Contains("Square")
                                    )
                                {
                                    string[] regionPaths = Directory.GetDirectories(rootPath + "\\");
                                    if (0 < regionPaths.Length)
                                    {
                                        NGLUSvgRootNode rootNode = new NGLUSvgRootNode();
                                        string[] terms = rootPath.Split(Path.DirectorySeparatorChar);

                                        if (0 < terms.Length)
                                        {
                                            string rootPathName = terms[terms.Length - 1];
                                            rootNode.RootPath = rootPathName;
                                            rootNode.Aspect = Convert.ToDouble(rootPathName);
                                        }

                                        _svgRootNodes.Add(rootNode);
                                        bOk = true;
                                    }
                                }
                            }
                            _svgRootNodes.Sort(new NGLUSvgRootNodeAspectComparer());
                        }
                    }
                }
                else if (0 < _svgRootNodes.Count)
                {
                    bOk = true;
                }
            }
            catch (Exception e)
            {
                Log.LogErr("LoadSvgRoot() called - Exception thown: " + e.Message);
            }

            return bOk;
        }

        private bool LoadSvgFolders()
        {
            bool bOk = false;

            // get list of directories in this folder
            string baseLayoutsPath = PathAccessor.GetPath("NGLU-root") + "\\SVGLayouts\\";
            if (_svgfolders.Count == 0)
            {
                if (Directory.Exists(baseLayoutsPath))
                {
                    string[] rootPaths = Directory.GetDirectories(baseLayoutsPath);
                    if (0 < rootPaths.Length)
                    {
                        foreach (string rootPath in rootPaths)
                        {
                            string[] regionPaths = Directory.GetDirectories(rootPath);
                            int c = 0;
                            foreach (string regionPath in regionPaths)
                            {
                                if (regionPath.Contains("_regions"))
                                {
                                    c++;
                                }
                            }
                            if (9 < c)
                            {
                                _svgfolders.Add(rootPath);
                                bOk = true;
                            }
                        }
                    }
                }
            }
            return bOk;
        }

        private string GetRegionNumber(string AspRegKey)
        {
            string regionNumber = "";
            string[] terms = AspRegKey.Split(new Char[] { ';' });

            if (2 == terms.Length)
            {
                regionNumber = terms[terms.Length - 1];                
            }

            return regionNumber;
        }

        private Dictionary<string, Dictionary<string, string>> _filterCache;

        private Dictionary<string, string> _svgcache;

        private Logging.LoggingHelper _eventLogger;

        private List<string> _svgfolders = new List<string>();

        private List<NGLUSvgRootNode> _svgRootNodes = new List<NGLUSvgRootNode>();

        private Dictionary<string, Dictionary<int, Dictionary<string, string>>> _svgFilteredLayouts = new Dictionary<string, Dictionary<int, Dictionary<string, string>>>();

        private Dictionary<string, string> SVGFilteredAspectsCfg = new Dictionary<string, string>();
    }
}
