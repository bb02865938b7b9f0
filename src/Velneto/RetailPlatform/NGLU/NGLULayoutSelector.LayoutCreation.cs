/*
 * Builds the candidate page layouts for a page from one of several sources: SVG template files,
 * XML page templates, composite layouts built around an aspect node, or generated tile
 * arrangements. AddPageLayoutToList uses the layout title and style to choose a source and gathers
 * the XML or SVG candidates. It then either builds the single layout named by the title or hands
 * off to CreateLayouts, and stores the result in _PagesList while resetting the page's entry in
 * _PageLayoutIndex. CreateLayouts picks an algorithm from the style and falls back to tile layouts
 * when nothing else was produced. Each CreateSingle… helper sets margins, gutters and page size on
 * a new layout from the selector's shared page fields before adding the images and text boxes.
 * LoadTemplateRoot scans the template folder once to fill _templateRootNodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Drawing;
using System.Threading.Tasks;
using Velneto.RetailPlatform.Styles;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.CommonDefs;

namespace Velneto.RetailPlatform.NGLU
{
    public partial class NGLULayoutSelector : NGLUAlgorithm, INGLULayoutSelector, IPersistentObject
    {
        #region create layouts
        /// <summary>
        /// Returns a new list of candidate layouts for one page's images and text boxes, choosing
        /// SVG, XML, composite or tile generation by the style's algorithm; callers copy the
        /// returned items into their own page list.
        /// </summary>
        private List<INGLUPageLayout> CreateLayouts(List<INGLUPageLayout> newNGLUPageLayoutList, List<List<NGLUXMLPage>> NGLUxmlList,
            List<String> SvgList, int imageCount, List<NGLUImage> imageList, List<List<NGLUTextBox>> TextBoxList, ILayoutStyle style, NGLUTemplateRootNode aspectNode, String LayoutTitle, string filter, bool paramIsFullSpread,Roi margin)
        {
            // Always a new list, so the caller's page list is never changed inside this method.
            List<INGLUPageLayout> pageLayoutList = new List<INGLUPageLayout>();
            List<NGLUXMLPage> tempNGLUxmlList = null;

            // Only the first inner XML list drives the single-page and Auto logic; the full outer
            // list is passed on unchanged to the composite path.
            if ((null != NGLUxmlList) && (0 < NGLUxmlList.Count))
            {
                tempNGLUxmlList = NGLUxmlList[0];
            }

            // Runs on the image and text box lists before any layout is built from them.
            RemoveModAttributes(imageList, TextBoxList);

            // With no style, XML template layouts are the default.
            LayoutAlgorithm layoutAlgorithm = LayoutAlgorithm.NGLULayout;
            if (null != style)
                layoutAlgorithm = style.LayoutAlgorithm;

            // Auto with neither XML nor SVG sources becomes Tile, which guarantees the tile
            // fallback below runs.
            if(tempNGLUxmlList==null && SvgList==null && layoutAlgorithm == LayoutAlgorithm.Auto)
            {
                layoutAlgorithm= LayoutAlgorithm.Tile;
            }

            
            // Stays 0 unless the composite path runs; the tile fallback condition reads it
            // afterwards.
            int minNumberOfLayout = 0;
            INGLUPageLayout pageLayout = null;
            // Parallelism starts at the processor count and is lowered below when fewer composite
            // layouts are needed.
            int affinity = Environment.ProcessorCount;
            ParallelOptions pOptions = new ParallelOptions() { MaxDegreeOfParallelism = affinity };
            
            // SvgList must be non-null on this path; each entry that yields a layout adds one
            // candidate, and entries that are not existing .svg files return null and are skipped.
            if (LayoutAlgorithm.Svg == layoutAlgorithm)
            {
                for (int i = 0; i < SvgList.Count; i++)
                {
                    pageLayout =
                        CreateSingleSVGPageLayout(SvgList[i], imageList, TextBoxList, style, i, margin);
                    if (pageLayout != null)
                    pageLayoutList.Add(pageLayout);
                }
            }

            else if( layoutAlgorithm == LayoutAlgorithm.Auto || layoutAlgorithm == LayoutAlgorithm.NGLULayout)
            {

                // tempNGLUxmlList is non-null only when NGLUxmlList has at least one inner list.
                if (null != tempNGLUxmlList)
                {
                    bool bFixedLayouts = false;

                    // In Auto mode, the presence of any fixed template switches the loop below to
                    // build only fixed templates.
                    if (layoutAlgorithm == LayoutAlgorithm.Auto)
                        bFixedLayouts = IsFixedLayouts(tempNGLUxmlList);

                    bool bUsingAspectNode = false;

                    // The aspect node counts only when both of its dimensions differ from the
                    // page; for example, a page of 8 by 10 with a node of 8 by 12 does not qualify
                    // because the widths match.
                    if ((aspectNode != null) &&
                        ((aspectNode.Width != _PageWidth) && (aspectNode.Height != _PageHeight)))
                    {
                        bUsingAspectNode = true;
                    }

                    // Inside this block NGLUxmlList is known to be non-empty, so in effect the
                    // composite route is taken whenever an aspect node exists or a full spread is
                    // requested.
                    if ((0 < NGLUxmlList.Count && aspectNode!=null) || bUsingAspectNode || paramIsFullSpread)
                    {
                        // Builds one list of candidate layouts for each XML list, and these lists
                        // are then combined by index.
                        List<List<INGLUPageLayout>> pageLayoutLists = CreateAspectNodeLayouts(NGLUxmlList, imageCount, imageList, TextBoxList, style, aspectNode, margin);

                        // The smallest list length bounds the composite index, so every index used
                        // is present in each list; for example, lengths 4, 2 and 5 give 2.
                        minNumberOfLayout = GetMinimumNumberOfLayouts(pageLayoutLists);
                        // For an integer input this yields the same value, so 2 stays 2.
                        minNumberOfLayout = (int)Math.Ceiling(minNumberOfLayout * 1.0);
                        int maxCount = minNumberOfLayout;

                        // Caps parallelism at the number of layouts when that number is positive
                        // and below the processor count, for example 2 on an 8-core machine.
                        if (0 < maxCount && maxCount < pOptions.MaxDegreeOfParallelism)
                            pOptions.MaxDegreeOfParallelism = maxCount;

                        // Both bounds equal minNumberOfLayout, so at most that many composite
                        // layouts are built, with null results skipped.
                        for (int i=0; i < minNumberOfLayout && pageLayoutList.Count < maxCount; i++)
                        {
                            
                            pageLayout = CreateSingleNGLUCompositePageLayout( pageLayoutLists, style, aspectNode,  i, paramIsFullSpread, margin);
                            
                            if (pageLayout != null)
                            {
                                pageLayout.IsFullSpread = paramIsFullSpread;
                                pageLayoutList.Add(pageLayout);
                            }
                        }
                    }

                    else
                    {
                        // Without an aspect node or full spread, each XML page is tried on its
                        // own.
                        for (int i = 0; i < tempNGLUxmlList.Count; i++)
                        {
                            NGLUXMLPage tempNGLUxml = tempNGLUxmlList[i];
                            pageLayout = null;
                            // Fixed templates are built only in Auto mode when at least one
                            // exists; otherwise, including NGLULayout mode, only non-fixed
                            // templates are built.
                            if (layoutAlgorithm == LayoutAlgorithm.Auto && bFixedLayouts)
                            {
                                if (tempNGLUxml.IsFixed)
                                    pageLayout = CreateSingleNGLUPageLayout(ref tempNGLUxml, ref imageList, ref TextBoxList, style, margin);
                            }
                            else if (false == tempNGLUxml.IsFixed)
                            {
                                pageLayout = CreateSingleNGLUPageLayout(ref tempNGLUxml, ref imageList, ref TextBoxList, style, margin);
                            }
                            if (pageLayout != null)
                            {
                                pageLayout.IsFullSpread = paramIsFullSpread;
                                // Inserting at the front reverses the order, so the last XML page
                                // ends up first.
                                pageLayoutList.Insert(0, pageLayout);
                            }
                        }
                    }

                }
                else
                {
                    // Reached when XML or Auto mode has no XML pages; the tile fallback below may
                    // still fill the list.
                    String message = "CreateLayouts called - if (null != tempNGLUxmlList) failed, for : " + Convert.ToString(imageCount) + " images.";
                    Log.LogErr(message);
                }
            }

            // Create some NGLUTileLayouts 
            if (pageLayoutList.Count == 0 || layoutAlgorithm == LayoutAlgorithm.Tile ||
                (aspectNode != null && pageLayoutList.Count <= 1 && minNumberOfLayout > 1))
            {
                // The tile fallback runs when nothing was built, when Tile mode is set, or when an
                // aspect node produced at most one layout although the composite minimum exceeded
                // one; Hybrid and Svg never fall back to tiles.
                if (layoutAlgorithm != LayoutAlgorithm.Hybrid && layoutAlgorithm != LayoutAlgorithm.Svg)
                {
                    // Inputs are ordered before tiling so that the shuffle and mirror variants
                    // work on a consistent sequence.
                    SortInputs(ref imageList, ref TextBoxList);

                    INGLUPageLayout tilePageLayout = null;
                    // With a title, a single tile layout is rebuilt from the parameters encoded in
                    // it; for example, "S1_MHV_2" gives mirror "MHV" and shuffle 2.
                    if (!String.IsNullOrEmpty(LayoutTitle))
                    {
                        SortInputs(ref imageList, ref TextBoxList);
                        int shuffleParam = GetShuffleParam(LayoutTitle);
                        string mirror = GetMirrorParam(LayoutTitle);
                        tilePageLayout = CreateSingleNGLUTileLayout(ref imageList, ref TextBoxList, style, paramIsFullSpread, mirror, margin, shuffleParam);
                        if (null != tilePageLayout)
                        {
                            pageLayoutList.Add(tilePageLayout);
                        }
                        else
                        {
                            Log.LogErr("CreateLayouts called - CreateSingleNGLUTileLayout failed to create Tile layout");
                        }
                    }
                    else
                    {
                        // Without a title, the nested loops produce 3 × 2 = 6 tile layouts:
                        // shuffle values 1 to 3, each once with mirror "MHV" and once without.
                        int minTilesPerLayout = 3;
                        int maxTilesPerLayout = 2;

                        for (int i = 0; i < minTilesPerLayout; i++)
                        {
                            for (int j = 0; j < maxTilesPerLayout; j++)
                            {
                                string mirror = "";
                                if (j == 0)
                                    mirror = "MHV";
                                tilePageLayout = CreateSingleNGLUTileLayout(ref imageList, ref TextBoxList, style, paramIsFullSpread, mirror, margin, i + 1);
                                if (null != tilePageLayout)
                                {
                                    pageLayoutList.Add(tilePageLayout);
                                }
                                else
                                {
                                    Log.LogErr("CreateLayouts called - CreateSingleNGLUTileLayout failed to create Tile layout");
                                }
                            }
                        }
                    }
                }
            }

            return pageLayoutList;
        }
        /// <summary>
        /// Returns the smallest list count, treating 0 as not yet set; an empty outer list returns
        /// 0, and counts 4, 2 and 5 give 2.
        /// </summary>
        private int GetMinimumNumberOfLayouts(List<List<INGLUPageLayout>> pageLayoutLists)
        {
            int minLayoutCount = 0;
            foreach(List<INGLUPageLayout> pageLayouts in pageLayoutLists)
            {
                if (0 == minLayoutCount)
                    minLayoutCount = pageLayouts.Count;
                else if (minLayoutCount > pageLayouts.Count)
                    minLayoutCount = pageLayouts.Count;
            }
            
            return minLayoutCount;
        }

        /// <summary>
        /// True as soon as any template is marked fixed; an empty list gives false.
        /// </summary>
        private bool IsFixedLayouts(List<NGLUXMLPage> tempNGLUxmlList)
        {
            bool bReturn = false;
            foreach (NGLUXMLPage tempNGLUxml in tempNGLUxmlList)
            {
                if (tempNGLUxml.IsFixed)
                {
                    bReturn = true;
                    break;
                }
            }
            return bReturn;
        }

        /// <summary>
        /// A title containing a comma is treated as virtual, for example "a,b" gives true and "abc"
        /// gives false; null or empty gives false.
        /// </summary>
        private bool IsVirtualLayoutTitle(string title)
        {
            bool bReturn = false;
            if (!String.IsNullOrEmpty(title))
            {
                string[] splitTitles = title.Split(new char[] { ',' });
                if (1 < splitTitles.Length)
                {
                    bReturn = true;
                }
            } 
            return bReturn;
        }
        /// <summary>
        /// Builds the candidates for page pageIndex from _ImagesList and _TextBoxList at that
        /// index, which must exist, and stores them in _PagesList. It returns true when a named,
        /// SVG, tile or composite layout was added. With bInsert a new page is inserted at
        /// pageIndex, an index equal to the page count appends, and an existing index reuses its
        /// list.
        /// </summary>
        private bool AddPageLayoutToList(int pageIndex, bool bInsert, String LayoutTitle, ILayoutStyle style, bool paramIsFullSpread, Roi margin)
        {
            bool bReturn = false;

            List<NGLUImage> imageList = _ImagesList[pageIndex];
            List<List<NGLUTextBox>> TextBoxList = _TextBoxList[pageIndex];
            int imageCount = imageList.Count;

            List<NGLUXMLPage> tempNGLUxmlList = null;
            NGLUTemplateRootNode aspectNode = null;
            List<List<NGLUXMLPage>> NGLUxmlList = null;
            List<string> SvgList = null;

            if (String.IsNullOrEmpty(LayoutTitle) == false)
            {
                List<INGLUPageLayout> pageLayoutList = null;
                if (bInsert)
                {
                    pageLayoutList = new List<INGLUPageLayout>();
                    // Keeps _PageLayoutIndex aligned with _PagesList; the matching insert into
                    // _PagesList happens at the end of the method.
                    _PageLayoutIndex.Insert(pageIndex, 0);
                }
                else if (_PagesList.Count == pageIndex)
                {
                    pageLayoutList = new List<INGLUPageLayout>();
                    _PageLayoutIndex.Add(0);
                }
                else if (_PagesList.Count > pageIndex && 0 <= pageIndex)
                {
                    pageLayoutList = _PagesList[pageIndex];
                    // The existing list is cleared in place, so _PagesList already refers to it
                    // and needs no write at the end.
                    pageLayoutList.Clear();
                    _PageLayoutIndex[pageIndex] = 0;
                }
                // SVG candidates are gathered only for an Svg style.
                if ((null != style) && style.LayoutAlgorithm == LayoutAlgorithm.Svg)
                {
                     SvgList = InternalGetSvgLayouts(imageList.Count,   margin, null, style);
                }

                bool bVirtualLayoutTitle = IsVirtualLayoutTitle(LayoutTitle);

                // A direct template lookup by title is tried only for at most 8 images, a
                // non-virtual title, and a null or NGLULayout style.
                if (imageCount <= 8 && !bVirtualLayoutTitle)
                {
                    if ((null == style) || style.LayoutAlgorithm == LayoutAlgorithm.NGLULayout)
                    {
                        
                        {
                            // Looks up the XML page for this title and page.
                            NGLUXMLPage tempNGLUxml = null;
                            tempNGLUxml = GetXMLlayout(LayoutTitle, pageIndex);

                            // The list is created even when the lookup fails, so an empty list
                            // sends control to the composite fallback below. It never holds more
                            // than this one page.
                            tempNGLUxmlList = new List<NGLUXMLPage>();
                            if (null != tempNGLUxml)
                            {
                                tempNGLUxmlList.Add(tempNGLUxml);
                            }
                        }
                    }
                }

                bool bUsedCompositeLayouts = false;
                // No matching XML page: the composite route is tried when the style is NGLULayout
                // or the title is virtual, because && binds tighter than ||.
                if (null == tempNGLUxmlList || 0 == tempNGLUxmlList.Count)
                {
                   
                    // Can't find a layout for this. 
                    if (0 < LayoutTitle.Length)
                    {
                        // use the aspect node to find layouts
                        if ((null != style) && style.LayoutAlgorithm == LayoutAlgorithm.NGLULayout || bVirtualLayoutTitle)
                        {
                            // aspectNode is filled by reference here and then passed to
                            // CreateLayouts, which returns its own list; the results are appended
                            // below, so nothing is duplicated.
                            NGLUxmlList = GetNGLULayoutsForComposite(imageList,  style,  ref  aspectNode, LayoutTitle,  WidthSpread(paramIsFullSpread), paramIsFullSpread, margin, false);
                            // Set before CreateLayouts so that the XML, SVG and tile branches
                            // below are all skipped for this page.
                            bUsedCompositeLayouts = true;
                           
                            // create layout for them
                            List<INGLUPageLayout> layoutList = CreateLayouts(pageLayoutList, NGLUxmlList, SvgList, imageCount, imageList, TextBoxList, style, aspectNode, LayoutTitle, null, paramIsFullSpread, margin);

                            // add them to the page layout list.

                            if (null != layoutList && 0 < layoutList.Count)
                            {
                                foreach (INGLUPageLayout newPageLayout in layoutList)
                                {
                                    pageLayoutList.Add(newPageLayout);
                                }
                                bReturn = true;
                            }
                        }
                    }

                }

                INGLUPageLayout pageLayout = null;

                // populate layouts
                bool bFixedLayout = false;
                // The first pass only checks whether the looked-up page's title exactly matches
                // the requested title.
                if (!bUsedCompositeLayouts && null != tempNGLUxmlList)
                {
                    for (int i = 0; i < tempNGLUxmlList.Count; i++)
                    {
                        if (tempNGLUxmlList[i].Title.CompareTo(LayoutTitle) == 0)
                        {
                            bFixedLayout = true;
                            break;
                        }
                    }
                    for (int i = 0; i < tempNGLUxmlList.Count; i++)
                    {
                        NGLUXMLPage tempNGLUxml = tempNGLUxmlList[i];

                        // An exact title match builds that template alone, puts it first, and ends
                        // the search.
                        if (tempNGLUxml.Title.CompareTo(LayoutTitle) == 0)
                        {

                            pageLayout = CreateSingleNGLUPageLayout(ref tempNGLUxml, ref imageList, ref TextBoxList, style, margin);
                            if (null != pageLayout)
                            {
                                pageLayoutList.Insert(0, pageLayout);
                                bReturn = true;
                                break;
                            }
                        }
                        else
                        {
                            // When no title matched and the style is null or NGLULayout, every
                            // page is built and scored, and the first entry after ScoreLayouts
                            // becomes the page's layout. Both outcomes break, so this runs at most
                            // once.
                            if ( (false == bFixedLayout &&  (null != style && (style.LayoutAlgorithm == LayoutAlgorithm.NGLULayout))) ||
                                (false == bFixedLayout && null == style) )
                            {
                                List<INGLUPageLayout> tempPageLayoutList = new List<INGLUPageLayout>();
                                for (int j = 0; j < tempNGLUxmlList.Count; j++)
                                {
                                    NGLUXMLPage tempNGLUxml2 = tempNGLUxmlList[j];
                                    pageLayout = CreateSingleNGLUPageLayout(ref tempNGLUxml2, ref imageList, ref TextBoxList, style, margin);
                                    if (null != pageLayout)
                                    {
                                        tempPageLayoutList.Add(pageLayout);
                                    }
                                }
                                if (!ScoreLayouts(ref tempPageLayoutList, false))
                                    break;
                                else
                                {
                                    pageLayoutList.Insert(0, tempPageLayoutList[0]);
                                    break;
                                }
                            }
                        }
                    }
                }
                else if (!bUsedCompositeLayouts && null != SvgList)
                {
                    // SVG entries are matched by file name including the extension; for example,
                    // the title "grid3.svg" matches a path ending in grid3.svg.
                    String filename = null;
                    for (int i = 0; i < SvgList.Count; i++)
                    {
                        filename = Path.GetFileName(SvgList[i]);
                        if (null != filename && filename.CompareTo(LayoutTitle) == 0)
                        {
                            // Passes the image count as the count argument.
                            pageLayout = CreateSingleSVGPageLayout(SvgList[i], imageList, TextBoxList, style, imageList.Count, margin);
                            if (null != pageLayout)
                            {
                                pageLayoutList.Insert(0, pageLayout);
                                bReturn = true;
                                break;
                            }
                        }
                    }
                }
                else if (!bUsedCompositeLayouts && null != style && style.LayoutAlgorithm == LayoutAlgorithm.Tile)
                {
                    // Tile style: one tile layout is built with the shuffle and mirror decoded
                    // from the title.
                    SortInputs(ref imageList, ref TextBoxList);
                    int shuffleParam = GetShuffleParam(LayoutTitle);
                    string mirror = GetMirrorParam(LayoutTitle);
                    pageLayout = CreateSingleNGLUTileLayout(ref imageList, ref TextBoxList, style, paramIsFullSpread, mirror, margin, shuffleParam);
                    if (null != pageLayout)
                    {
                        pageLayoutList.Insert(0, pageLayout);
                        bReturn = true;
                    }
                }
                // Only new or appended pages are written here, because a reused page list was
                // already cleared in place.
                if (bInsert)
                {
                    _PagesList.Insert(pageIndex, pageLayoutList);
                }
                else if (_PagesList.Count == pageIndex)
                {
                    _PagesList.Add(pageLayoutList);

                }
            }
            else
            {
                // An empty title changes no state and returns false.
                string strLog = "AddPageLayoutsToList called - _LayoutsDictionary does not contain a layout for : " + Convert.ToString(imageCount) + " images.";
                Log.LogErr(strLog);
            }
            return bReturn;
        }

        /// <summary>
        /// Reads the shuffle from the title's last character, so "S1_MHV_2" gives 2 and "..._12"
        /// also gives 2. A non-digit last character throws inside the try and leaves the default of
        /// 1.
        /// </summary>
        private int GetShuffleParam(String LayoutTitle)
        {
            int shuffleParam = 1;
            if (!String.IsNullOrEmpty(LayoutTitle))
            {
                try
                {
                    shuffleParam = Convert.ToInt32(LayoutTitle.Substring(LayoutTitle.Length - 1, 1));
                }
                catch (Exception)
                {

                }
            }
            return shuffleParam;
        }
        /// <summary>
        /// Returns the middle part only when the title splits into exactly three parts on '_', so
        /// "S1_MHV_2" gives "MHV" and "S1_2" gives an empty string.
        /// </summary>
        private string GetMirrorParam(String LayoutTitle)
        {
            String strMirror = "";
            if (!String.IsNullOrEmpty(LayoutTitle))
            {
                try
                {
                    string[] splitter = LayoutTitle.Split(new char[] { '_' });
                    if (3 == splitter.Length)
                    {
                        strMirror = splitter[splitter.Length - 2];
                    }

                }
                catch (Exception)
                {

                }
            }
            return strMirror;
        }
        /// <summary>
        /// Returns null unless the path is non-empty, has exactly the extension ".svg"
        /// (case-sensitive) and exists on disk. Otherwise it builds an SVG layout with the
        /// selector's margins and gutters, loads the file, and adds images only if the file
        /// produced regions.
        /// </summary>
        private INGLUPageLayout CreateSingleSVGPageLayout(string svgfileinfo, List<NGLUImage> imageList, List<List<NGLUTextBox>> TextBoxList, ILayoutStyle style, int count, Roi margin)
        {
            if (!String.IsNullOrEmpty(svgfileinfo) && Path.GetExtension(svgfileinfo).CompareTo(".svg") == 0 && File.Exists(svgfileinfo))
            {
                NGLUSvgLayout pageLayout = new NGLUSvgLayout(style);

                pageLayout.HasMargin = this.HasMargin;
                pageLayout.Margin = this.Margin;
                if (null != margin)
                {
                    pageLayout.UseNonStyleMarginsOnlyForLayoutRegions = true;
                    // The margin ROI is turned into left, top, right and bottom insets; for
                    // example, on a page 1000 wide, an ROI at x 50 with width 900 gives left 50
                    // and right 50.
                    pageLayout.SetLayoutMargin(margin.XLoc, margin.YLoc, _PageWidth - margin.XLoc - margin.Width, _PageHeight - margin.YLoc - margin.Height, true);
                }
                else
                {
                    pageLayout.UseNonStyleMarginsOnlyForLayoutRegions = this.UseNonStyleMarginsOnlyForLayoutRegions;
                    pageLayout.SetLayoutMargin(_MarginLeft, _MarginTop, _MarginRight, _MarginBottom, _bUseCompositeMargin);
                }
                pageLayout.HorizontalGutter = this.Gutter;
                pageLayout.VerticalGutter = this.Gutter;
                pageLayout.CalculateDefaultLayoutMargin = this.CalculateDefaultLayoutMargin;
                if (null != style)
                {
                    // Style gutters are multiplied by page dimensions, horizontal by height and
                    // vertical by width, and Gutter is their mean. For example, 0.01 and 0.02 on a
                    // 1000 × 800 page give 8 and 20, so Gutter is 14.
                    pageLayout.Gutter = (style.HorizontalGutter * _PageHeight + style.VerticalGutter * _PageWidth) /2.0;
                    pageLayout.HorizontalGutter = style.HorizontalGutter * _PageHeight;
                    pageLayout.VerticalGutter = style.VerticalGutter * _PageWidth; 
                }
                pageLayout.PageHeight = _PageHeight;
                pageLayout.PageWidth = _PageWidth;

                pageLayout.FitnessScore = 0;

                // With a margin, the page width given to the layout is reduced by Margin.
                pageLayout.SetPageSize(pageLayout.HasMargin ? (pageLayout.PageWidth - pageLayout.Margin) : pageLayout.PageWidth, pageLayout.PageHeight);


                pageLayout.Load(svgfileinfo, false, 300.0);

                if (0 < pageLayout.GetNumberOfRegions())
                {
                    pageLayout.AddImages(imageList, TextBoxList);
                }
                return pageLayout;
            }
            return null;
        }
        /// <summary>
        /// Builds a layout from one XML template. It applies the selector's or the ROI's margins
        /// and the style gutters, adds the template's regions, and then sizes the layout to the
        /// selector's page before adding images.
        /// </summary>
        private INGLUPageLayout CreateSingleNGLUPageLayout(ref NGLUXMLPage xmlPage, ref List<NGLUImage> imageList, ref List<List<NGLUTextBox>> TextBoxList, ILayoutStyle style, Roi margin)
        {
            NGLUPageLayout pageLayout = new NGLUPageLayout(xmlPage, style);

            pageLayout.HasMargin = this.HasMargin;
            if (null != margin)
            {
                pageLayout.UseNonStyleMarginsOnlyForLayoutRegions = true;
                pageLayout.SetLayoutMargin(margin.XLoc, margin.YLoc, _PageWidth - margin.XLoc - margin.Width, _PageHeight - margin.YLoc - margin.Height, true);
            }
            else
            {
                pageLayout.UseNonStyleMarginsOnlyForLayoutRegions = this.UseNonStyleMarginsOnlyForLayoutRegions;
                pageLayout.SetLayoutMargin(_MarginLeft, _MarginTop, _MarginRight, _MarginBottom, _bUseCompositeMargin);
            }
            // A NaN gutter is not copied to Gutter, but the horizontal and vertical gutters below
            // still receive this.Gutter.
            if (double.IsNaN(this.Gutter) == false)
            {
                pageLayout.Gutter = this.Gutter;
            }
            pageLayout.Margin = this.Margin;
            // A full-bleed style with a single image and no explicit ROI drops the margin
            // entirely.
            if (null != style && (style.FullBleedType == FullBleedType.FullBleed) && (1 == imageList.Count) && null == margin)
            {
                pageLayout.HasMargin = false;
                pageLayout.Margin = 0;
            }
            
            pageLayout.HorizontalGutter = this.Gutter;
            pageLayout.VerticalGutter = this.Gutter;
            pageLayout.CalculateDefaultLayoutMargin = this.CalculateDefaultLayoutMargin;

            if (null != style)
            {
                 pageLayout.Gutter = (style.HorizontalGutter * _PageHeight + style.VerticalGutter * _PageWidth) /2.0;
                pageLayout.HorizontalGutter = style.HorizontalGutter * _PageHeight; ;
                pageLayout.VerticalGutter = style.VerticalGutter * _PageWidth;
               
                
            }
            
            pageLayout.PageHeight = _PageHeight;
            pageLayout.PageWidth = _PageWidth;
            pageLayout.Title = xmlPage.Title;
            // Regions are added first, then the template canvas size is applied, and then it is
            // replaced by the selector's page dimensions; the last SetPageSize call is the one
            // that stays.
            pageLayout.AddRegions(xmlPage.Canvas.Region, xmlPage);
            pageLayout.SetPageSize(xmlPage.Canvas);
            pageLayout.PageHeight = _PageHeight;
            pageLayout.PageWidth = _PageWidth;

            pageLayout.SetPageSize(_PageWidth, _PageHeight);
            // The width is reduced by Margin unless the page is full bleed with one image. When
            // there is no style, the reduction applies only when no ROI was given.
            if ((null != style && (FullBleedType.FullBleed != style.FullBleedType || 1 != imageList.Count)) || (null == style && null==margin))
            {
                if (pageLayout.HasMargin)
                pageLayout.SetPageSize(_PageWidth - Margin, _PageHeight);
            }
            if (0 < pageLayout.GetNumberOfRegions())
            {
                pageLayout.AddImages(imageList, TextBoxList);
            }
            return pageLayout;
        }
        /// <summary>
        /// Builds a generated tile layout whose title encodes the style id, the mirror and the
        /// shuffle, for example "S1_MHV_2". GetMirrorParam and GetShuffleParam decode this title
        /// back to the same values when the shuffle is a single digit.
        /// </summary>
        private INGLUPageLayout CreateSingleNGLUTileLayout(ref List<NGLUImage> imageList, ref List<List<NGLUTextBox>> TextBoxList, ILayoutStyle style, bool paramIsFullSpread, string mirror, Roi margin, int shuffleParam = 1)
        {
            NGLUTileLayout pageLayout = new NGLUTileLayout(style);

            pageLayout.IsSinglePageProduct = this.IsSinglePageProduct;
            pageLayout.ShuffleParam = shuffleParam;
            pageLayout.MirrorHorizontal = pageLayout.GetHorizontalMirror(mirror);
            pageLayout.MirrorVertical = pageLayout.GetVerticalMirror(mirror);
            pageLayout.HasMargin = this.HasMargin;
            if (null != margin)
            {
                pageLayout.UseNonStyleMarginsOnlyForLayoutRegions = true;
                pageLayout.SetLayoutMargin(margin.XLoc, margin.YLoc, _PageWidth - margin.XLoc - margin.Width, _PageHeight - margin.YLoc - margin.Height, true);
            }
            else
            {
                pageLayout.UseNonStyleMarginsOnlyForLayoutRegions = this.UseNonStyleMarginsOnlyForLayoutRegions;
                pageLayout.SetLayoutMargin(_MarginLeft, _MarginTop, _MarginRight, _MarginBottom, _bUseCompositeMargin);
            }

            pageLayout.HorizontalGutter = this.Gutter;
            pageLayout.VerticalGutter = this.Gutter;
            pageLayout.IsFullSpread = paramIsFullSpread;

            if (null != style)
            {
                // Tile gutters scale with the shorter page side; for example, on a 1000 × 800 page
                // a style gutter of 0.01 gives 8.
                double h = _PageHeight;
                if (_PageWidth < _PageHeight)
                {
                    h = _PageWidth;
                }
                if (false == String.IsNullOrEmpty(mirror))
                {
                    
                    pageLayout.Title = style.StyleId + "_" + mirror + "_" + shuffleParam.ToString();
                }
                else
                {
                    pageLayout.Title = style.StyleId + "_" + shuffleParam.ToString();
                }
                pageLayout.HorizontalGutter = style.HorizontalGutter * h;
                pageLayout.VerticalGutter = style.VerticalGutter * h;
                              
            }
            else
            {
                if (false == String.IsNullOrEmpty(mirror))
                {
                    pageLayout.Title = "_" + mirror + "_" + shuffleParam.ToString();
                }
                else
                {
                    pageLayout.Title = "_" + shuffleParam.ToString();
                }
            }
            if (pageLayout.HasMargin)
            {
                // A full spread spans two pages, so both the margin and the width are doubled.
                pageLayout.Margin = (paramIsFullSpread) ? (2 * Margin) : Margin;
            }
            pageLayout.PageHeight = _PageHeight;
            pageLayout.PageWidth = (paramIsFullSpread) ? (_PageWidth * 2) : _PageWidth;

            pageLayout.FitnessScore = 0;

            // For example, with a full spread, a page width of 1000 and a Margin of 20, the width
            // becomes 2000 and the margin 40, so the usable size is 1960 wide.
            pageLayout.SetPageSize(pageLayout.HasMargin ? (pageLayout.PageWidth - pageLayout.Margin) : pageLayout.PageWidth, _PageHeight);


            if (imageList.Count > 0)
            {
                pageLayout.AddImages(imageList, TextBoxList);
            }
            return pageLayout;
        }
        /// <summary>
        /// Returns null unless the style is Hybrid and the list is non-empty. A hybrid layout is
        /// built for each XML page, but each one overwrites the previous result, so the last page's
        /// result is returned.
        /// </summary>
        private INGLUPageLayout CreateSingleHybridLayout(List<NGLUXMLPage> NGLUxmlList, int imageCount, ref List<NGLUImage> imageList, ref List<List<NGLUTextBox>> TextBoxList, ILayoutStyle style, NGLUTemplateRootNode aspectNode)
        {
            INGLUPageLayout pageLayout = null;
            if ((null != style) && style.LayoutAlgorithm == LayoutAlgorithm.Hybrid)
            {
                foreach (NGLUXMLPage tempNGLUxml in NGLUxmlList)
                {
                    NGLUHybridLayout hybridLayout = new NGLUHybridLayout(style);

                    hybridLayout.IsSinglePageProduct = true;
                    
                    hybridLayout.SetLayoutMargin(_MarginLeft, _MarginTop, _MarginRight, _MarginBottom, _bUseCompositeMargin);
                    
                    hybridLayout.HorizontalGutter = this.Gutter;
                    hybridLayout.VerticalGutter = this.Gutter;
                    if (null != style)
                    {
                        double h = _PageHeight;
                        if (_PageWidth < _PageHeight)
                        {
                            h = _PageWidth;
                        }
                        hybridLayout.Title = style.StyleId;
                        hybridLayout.HorizontalGutter = style.HorizontalGutter * h;
                        hybridLayout.VerticalGutter = style.VerticalGutter * h;                        
                    }
                    hybridLayout.HasMargin = this.HasMargin;
                    hybridLayout.Margin = this.Margin;
                    hybridLayout.PageHeight = _PageHeight;
                    hybridLayout.PageWidth = _PageWidth;

                    hybridLayout.FitnessScore = 0;

                    pageLayout = hybridLayout.GetHybridLayout(tempNGLUxml, ref imageList, ref TextBoxList, style, aspectNode);
                }
            }
            return pageLayout;
        }
        /// <summary>
        /// Returns null without an aspect node. Otherwise it sets the margins from the ROI or, when
        /// composite margins are enabled, from GetLayoutMargin, and asks the composite layout for
        /// candidate number index across pageLayoutLists.
        /// </summary>
        private INGLUPageLayout CreateSingleNGLUCompositePageLayout(List<List<INGLUPageLayout>> pageLayoutLists, ILayoutStyle style, NGLUTemplateRootNode aspectNode, int index, bool paramIsFullSpread, Roi margin)
        {
            INGLUPageLayout pageLayout = null;

            if (null != aspectNode)
            {
                NGLUCompositeLayout compositeLayout = new NGLUCompositeLayout(style);
               
                double pw = _PageWidth;
                double ph = _PageHeight;

                if (null != margin)
                {
                    compositeLayout.UseNonStyleMarginsOnlyForLayoutRegions = true;
                    compositeLayout.SetLayoutMargin(margin.XLoc, margin.YLoc, _PageWidth - margin.XLoc - margin.Width, _PageHeight - margin.YLoc - margin.Height, true);
                }
                else if (_bUseCompositeMargin)
                {

                    double ml = 0;
                    double mt = 0;
                    double mr = 0;
                    double mb = 0;

                    GetLayoutMargin(ref ml, ref mt, ref mr, ref mb);

                    // The composite margins are applied only when none of the four values is -1.
                    if ((ml != -1) && (mt != -1) && (mr != -1) && (mb != -1))
                    {
                        compositeLayout.SetLayoutMargin(ml, mt, mr, mb, _bUseCompositeMargin);
                    }
                }

                // An aspect node with exactly one quantity entry equal to 1 counts as
                // singlePageSquare, and then, as with a full spread, the width is not reduced by
                // Margin.
                bool singlePageSquare = false;
                if((null != aspectNode) && (1 == aspectNode.QtyPerPart.Count))
                {
                    singlePageSquare = (1 == aspectNode.QtyPerPart[0])?true:false;
                }
                if (!paramIsFullSpread && !singlePageSquare)
                {
                    compositeLayout.SetPageSize(pw - Margin, ph);
                }

                else
                {
                    compositeLayout.SetPageSize(pw, ph);
                }
                // The width comes from WidthSpread for the spread setting, while the SetPageSize
                // calls above used the single page width.
                compositeLayout.PageWidth = WidthSpread(paramIsFullSpread); ;
                compositeLayout.PageHeight = ph;
                compositeLayout.IsFullSpread = paramIsFullSpread;
                // The margin is doubled for a full spread, matching the tile layout.
                compositeLayout.Margin = (paramIsFullSpread) ? (2 * Margin) : Margin;   

                

                pageLayout = compositeLayout.GetCompositeLayout(pageLayoutLists, style, aspectNode, index, margin);
            }
            return pageLayout;
        }
        #endregion

        #region Load TemplateRoot
        /// <summary>
        /// Fills _templateRootNodes once from the subfolders of "&lt;NGLU-root&gt;\NGLUCollage\".
        /// Returns true when nodes were loaded now or earlier; on an unexpected exception it logs
        /// the error and returns false.
        /// </summary>
        private bool LoadTemplateRoot()
        {
            bool bReturn = false;
            try
            {
            	string NGLURoot = Config.PathAccessor.GetPath("NGLU-root") + @"\NGLUCollage\";

                // After the first successful scan the list is non-empty, so later calls skip the
                // disk and return true.
                if (null == _templateRootNodes)
                    _templateRootNodes = new List<NGLUTemplateRootNode>();
                if (0 == _templateRootNodes.Count)
                {
                    if (Directory.Exists(NGLURoot))
                    {
                        string[] directoryList = Directory.GetDirectories(NGLURoot);
                        if (0 != directoryList.Length)
                        {
                            // _LayoutsDictionary is cleared only when at least one candidate
                            // folder exists.
                            _LayoutsDictionary.Clear();
                            foreach (string rootNodeDir in directoryList)
                            {
                                NGLUTemplateRootNode rootNode = new NGLUTemplateRootNode();
                                string[] templateDirs = Directory.GetDirectories(rootNodeDir + @"\");
                                
                                // A root folder is used only if it has at least 8 template
                                // subfolders; otherwise it is skipped.
                                if (8 <= templateDirs.Length)
                                {
                                    try
                                    {
                                        string[] nameParser = rootNodeDir.Split(new char[] { Path.DirectorySeparatorChar });

                                        if (0 != nameParser.Length)
                                        {
                                            string root = nameParser[nameParser.Length - 1];
                                            rootNode.RootPath = root;

                                            // A folder name such as "8x10" gives width 8, height
                                            // 10 and aspect 0.8. Names that do not split into
                                            // exactly two parts leave these values unset, and a
                                            // non-numeric part throws, so the folder is skipped by
                                            // the catch.
                                            string[] splitter = root.ToLower().Split(new char[] { 'x' });
                                            if (2 == splitter.Length)
                                            {
                                                rootNode.Width = Convert.ToDouble(splitter[0]);
                                                rootNode.Height = Convert.ToDouble(splitter[1]);

                                                rootNode.Aspect = rootNode.Width / rootNode.Height; ;
                                            }
                                        }
                                        // The full paths of the template subfolders become the
                                        // node's templates.
                                        string[] templateList = Directory.GetDirectories(rootNodeDir);

                                        rootNode.Templates.AddRange(templateList);
                                        _templateRootNodes.Add(rootNode);
                                        bReturn = true;
                                    }
                                    catch (Exception)
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            // The nodes are ordered with the aspect comparer once all folders have
                            // been read.
                            _templateRootNodes.Sort(new NGLUTemplateRootNodeAspectComparer());
                        }
                    }
                }
                else if (0 < _templateRootNodes.Count)
                {
                    bReturn = true;
                }

            }
            catch (Exception e)
            {
                Log.LogErr("LoadTemplateRoot() called - Exception thown: " + e.Message);
            }
            return bReturn;
        }
            #endregion
    }
}
