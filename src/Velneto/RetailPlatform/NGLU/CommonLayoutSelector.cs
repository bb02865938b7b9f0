/*
 * Picks and steps through candidate page layouts for each page, and sends image edits to each
 * page's current layout. Per-page state lives in lists indexed by page: the loaded layouts, the
 * images, the text boxes, and the index of the current layout. Most public methods read that index
 * and many overwrite it. When the XML cache helper reports caching, stepping next or previous can
 * append layouts built from cached XML pages, so a page's layout list can grow while it is being
 * navigated. Title and style lookups, cycling, swaps and the bigger/smaller checks all act on
 * whatever layout the current index points to, so a navigation call changes what later calls work
 * on.
 */
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Styles;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Velneto.RetailPlatform.NGLU
{
    public partial class NGLULayoutSelector : NGLUAlgorithm, INGLULayoutSelector, IPersistentObject
    {
        #region GetLayout Variants

        /// <summary>
        /// Returns the first loaded layout on the page whose style matches styleId and makes it the
        /// page's current layout. A null or empty styleId matches a layout with no style. A
        /// non-null styleId matches a layout whose style has an equal StyleId, compared with
        /// string.CompareTo, which is culture-sensitive. Only loaded layouts are searched and
        /// nothing is fetched from the cache. With no match, the current index is left untouched.
        /// </summary>
        public INGLUPageLayout GetLayoutStyleSpecificLayout(int pageIndex, string styleId)
        {
            INGLUPageLayout nGLU = null;

            // The same page bounds check is used throughout: an index outside 0 to count minus 1
            // skips straight to logging and the method returns null.
            if (_PagesList.Count > pageIndex && 0 <= pageIndex)
            {
                List<INGLUPageLayout> PageLayouts = _PagesList[pageIndex];
                for (int i = 0; i < PageLayouts.Count; i++)
                {
                   // With a null styleId only the first clause can match, so a layout that has a
                   // style is never returned. With a non-null styleId, layouts without a style are
                   // passed over by the second clause.
                   if (((string.IsNullOrEmpty(styleId) && PageLayouts[i].LayoutStyle == null))
                        ||
                        (styleId != null && PageLayouts[i].LayoutStyle != null && 0 == styleId.CompareTo(PageLayouts[i].LayoutStyle.StyleId))
                        ) 
                    {
                        nGLU = PageLayouts[i];
                        // Storing i makes later calls such as GetNextPageLayout, CycleImages and
                        // the swap methods operate on this layout.
                        _PageLayoutIndex[pageIndex] = i;
                        break;
                    }
                }
            }

            if (nGLU != null)
            {
                Log.LogDebug("NGLULayoutSelector:GetPageSpecificLayout - layout is : " + nGLU.Title);
            }
            else if (!string.IsNullOrEmpty(styleId))
            {
                Log.LogDebug("NGLULayoutSelector:GetPageSpecificLayout - styleid is " + styleId);
            }
            else
            {
                Log.LogDebug("NGLULayoutSelector:GetPageSpecificLayout - styleid is empty.");
            }

            return nGLU;
        }

        /// <summary>
        /// Finds a loaded layout on the page by exact title and, optionally, by style, in up to two
        /// passes. Between the passes it may pull more layouts from the cache when lazy caching is
        /// on. Returns null for a page index out of range or when neither pass matches.
        /// </summary>
        public INGLUPageLayout GetPageSpecificLayout(int pageIndex, string title, string styleId)
        {
            INGLUPageLayout retLayout = null;

            if (_PagesList.Count > pageIndex && 0 <= pageIndex)
            {
                List<INGLUPageLayout> layouts = _PagesList[pageIndex];
                List<NGLUImage> images = _ImagesList[pageIndex];
                // n starts at the loaded count, so without lazy caching the later layouts.Count <
                // n test is false and no loading happens.
                int n = layouts.Count;

                // First pass, skipped for a null or empty title. Here an empty styleId accepts a
                // layout with any style or none, while a given styleId needs a style with an equal
                // StyleId.
                if (!string.IsNullOrEmpty(title))
                {
                    for(int i =0 ; i < layouts.Count; i++)
                    {
                        INGLUPageLayout layout = layouts[i];
                        if(0 == layout.Title.CompareTo(title))
                        {
                            if ((!string.IsNullOrEmpty(styleId) && layout.LayoutStyle != null && 0 == layout.LayoutStyle.StyleId.CompareTo(styleId)) ||
                                string.IsNullOrEmpty(styleId))
                            {
                                retLayout = layout;
                                _PageLayoutIndex[pageIndex] = i;
                                break;
                            }
                        }
                    }
                }

                // The second pass runs only when the first pass found nothing.
                if (null == retLayout)
                {
                    // With lazy caching, n becomes the number of layouts the cache holds for this
                    // title and the page's first key code. For example, if the cache reports 5 and
                    // 2 are loaded, the loading step below runs.
                    if (_useCaching && _lazyLayout)
                    {
                        List<int> imageIndexes = GetDistributedList(images.Count, 1);
                        List<string> gtKeysList = GetGTKeyCodeList(images, imageIndexes);
                        n = XmlCacheHelper.GetNumberofXMLLayoutsGT(title, gtKeysList[0], images.Count);
                    }

                    if (layouts.Count < n)
                    {
                        // Previous and then Next are called for their side effects: either can
                        // append cached layouts to this page's list. Both also rewrite the page's
                        // current index before the second pass searches.
                        GetPreviousPageLayout(pageIndex);
                        GetNextPageLayout(pageIndex);
                    }

                    // This pass uses a stricter style rule than the first: an empty styleId now
                    // matches only layouts with no style. A null title never matches here, because
                    // string.CompareTo(null) returns a positive value.
                    for (int i = 0; i < layouts.Count; i++)
                    {
                        if (0 == layouts[i].Title.CompareTo(title))
                        {
                            if (((string.IsNullOrEmpty(styleId) && layouts[i].LayoutStyle == null))
                                 ||
                                (styleId != null && layouts[i].LayoutStyle != null && 0 == styleId.CompareTo(layouts[i].LayoutStyle.StyleId)))
                            {
                                retLayout = layouts[i];
                                _PageLayoutIndex[pageIndex] = i;
                                break;
                            }
                        }
                    }
                }
            }

            if (retLayout != null)
            {
                Log.LogDebug("NGLULayoutSelector:GetPageSpecificLayout - layout is : " + retLayout.Title);
            }
            else
            {
                Log.LogDebug("NGLULayoutSelector:GetPageSpecificLayout - layout is null, title is "+title);
            }

            return retLayout;
        }

        /// <summary>
        /// Returns null for every input.
        /// </summary>
        public INGLUPageLayout GetNewPageLayout(int pageIndex, ILayoutStyle style, string title, int layoutIndex)
        {
            return null;
        }
        #endregion

        #region Next Previous Layouts

        /// <summary>
        /// True when the list holds at least one entry that is not an NGLUPageLayout. A null entry
        /// counts too, because the as-cast gives null for it. A null or empty list gives false.
        /// </summary>
        private bool IsNonNgluXMLTemplateLayout(List<INGLUPageLayout> layoutList)
        {
            bool retVal = false;
            if (layoutList != null && 0 < layoutList.Count)
            {
                foreach (INGLUPageLayout nGLU in layoutList)
                {
                    NGLUPageLayout pageLayout = nGLU as NGLUPageLayout;
                    if (null == pageLayout)
                    {
                        retVal = true;
                        break;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// True when at least one entry is an NGLUPageLayout. A null or empty list, or a list
        /// holding only other implementations, gives false. A mixed list makes both this method and
        /// IsNonNgluXMLTemplateLayout return true.
        /// </summary>
        private bool IsNgluXMLTemplateLayout(List<INGLUPageLayout> layoutList)
        {
            bool retVal = false;
            if (layoutList != null && 0 < layoutList.Count)
            {
                foreach (INGLUPageLayout nGLU in layoutList)
                {
                    NGLUPageLayout pageLayout = nGLU as NGLUPageLayout;
                    if (pageLayout != null)
                    {
                        retVal = true;
                        break;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Reports whether the page can step to another layout. More than one loaded layout is
        /// enough. With exactly one, the answer comes from the cache: true only if caching is
        /// active, the page's images yield one key code, and the cache reports more than one layout
        /// for the current title and that key. An empty page or an index out of range gives false.
        /// </summary>
        public bool CanGetNextLayoutPage(int pageIndex)
        {
            bool retVal = false;
            if (_PagesList.Count > pageIndex && 0 <= pageIndex)
            {
                List<INGLUPageLayout> layouts = _PagesList[pageIndex];
                if(1 < layouts.Count)
                {
                    retVal = true;
                }
                else if(1 <= layouts.Count)
                {
                    if(this.XmlCacheHelper.IsCaching || this.XmlCacheHelper.IsLocalCache)
                    {
                        // The current layout's title, together with the single key code, is the
                        // cache lookup key for the layout count.
                        int layoutIndex = _PageLayoutIndex[pageIndex];
                        string title = layouts[layoutIndex].Title;

                        List<NGLUImage> images = _ImagesList[pageIndex];
                        List<int> imageIndexes = GetDistributedList(images.Count, 1);
                        List<string> gtKeysList = GetGTKeyCodeList(images, imageIndexes);

                        if (1 == gtKeysList.Count)
                        {
                            int n = XmlCacheHelper.GetNumberofXMLLayoutsGT(title, gtKeysList[0], images.Count);
                            if (1 < n)
                            {
                                retVal = true;
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Uses the same test as CanGetNextLayoutPage, so both give the same answer for the same
        /// page state. This matches GetPreviousPageLayout, which wraps around just as
        /// GetNextPageLayout does.
        /// </summary>
        public bool CanGetPreviousLayoutPage(int pageIndex)
        {
            bool retVal = false;
            if (_PagesList.Count > pageIndex && 0 <= pageIndex)
            {
                List<INGLUPageLayout> layouts = _PagesList[pageIndex];

                if (1 < layouts.Count)
                {
                    retVal = true;
                }
                else if (1 <= layouts.Count)
                {
                    if (this.XmlCacheHelper.IsCaching || this.XmlCacheHelper.IsLocalCache)
                    {
                        int layoutIndex = _PageLayoutIndex[pageIndex];
                        string title = layouts[layoutIndex].Title;

                        List<NGLUImage> images = _ImagesList[pageIndex];
                        List<int> imageIndexes = GetDistributedList(images.Count, 1);
                        List<string> gtKeysList = GetGTKeyCodeList(images, imageIndexes);

                        if (1 == gtKeysList.Count)
                        {
                            int n = XmlCacheHelper.GetNumberofXMLLayoutsGT(title, gtKeysList[0], images.Count);
                            if (1 < n)
                            {
                                retVal = true;
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Spreads different layouts across pages that have the same image count, but only when
        /// every page with layouts is on index 0. Pages with more than two images are grouped by
        /// image count. The first page of a group keeps its layout, and later pages move to a
        /// layout whose title the group has not yet used. strategy maps an image count to a
        /// position limit that resets the group's used titles. Returns true once any page after the
        /// first of its group has been processed.
        /// </summary>
        public bool AlternateAlternates(Dictionary<int, int> strategy)
        {
            bool retVal = false;

            if (0 < _PagesList.Count)
            {
                // isAllOnes ends true only if every page with at least one layout has current
                // index k, which is 0. Pages with no layouts are skipped. If no page has layouts
                // the flag stays false and nothing changes.
                bool isAllOnes = false;
                int k = 0;

                for (int i = 0; i < _PagesList.Count; i++)
                {
                    List<INGLUPageLayout> layouts = _PagesList[i];

                    if (1 <= layouts.Count)
                    {
                        if (k == _PageLayoutIndex[i])
                        {
                            isAllOnes = true;
                        }
                        else
                        {
                            isAllOnes = false;
                            break;
                        }
                    }
                }

                if (isAllOnes)
                {
                    // resultMap2 maps an image count to the titles already given to pages with
                    // that count. The inner dictionary's values just repeat its keys.
                    Dictionary<int, Dictionary<string, string>> resultMap2 = new Dictionary<int, Dictionary<string, string>>();
                    for (int i = 0; i < _PagesList.Count; i++)
                    {
                        List<INGLUPageLayout> layouts = _PagesList[i];
                        k = _PageLayoutIndex[i];
                        bool bIsXmlTemplateLayout = false;


                        int newIndex = -1;
                        int n = _ImagesList[i].Count;

                        // Pages with two or fewer images, or whose current title is null or empty,
                        // keep their layout unchanged.
                        if (2 < n )
                        {
                            if(!string.IsNullOrEmpty(layouts[k].Title))
                            { 
				newIndex = k;
                                // The first page seen with n images only records its title.
                                // bIsXmlTemplateLayout is set here so that the reassignment block
                                // below is skipped for that page.
                                if (!resultMap2.ContainsKey(n))
                                {
                                    bIsXmlTemplateLayout = true;
                                    Dictionary<string, string> resultMap1 = new Dictionary<string, string>();
                                    resultMap1.Add(layouts[k].Title, layouts[k].Title);
                                    resultMap2.Add(n, resultMap1);

                                }

                                if (!bIsXmlTemplateLayout &&
                                    resultMap2.ContainsKey(n))
                                {
                                    // mLayouts is how many candidates the scan covers: the loaded
                                    // count, or, with lazy caching, the count the cache reports
                                    // for this title and the page's first key code.
                                    int mLayouts = layouts.Count;
                                    if(_useCaching && _lazyLayout)
                                    {
                                        List<int> imageIndexes = GetDistributedList(_ImagesList[i].Count, 1);
                                        List<string> gtKeysList = GetGTKeyCodeList(_ImagesList[i], imageIndexes);
                                        mLayouts = XmlCacheHelper.GetNumberofXMLLayoutsGT(layouts[k].Title, gtKeysList[0], 0);
                                    }
                                    // Reassignment happens only when this page's title is already
                                    // taken in its group and a layout exists beyond k. newIndex
                                    // starts at k + 1, and that value is kept if the scan finds no
                                    // free title.
                                    if (resultMap2[n].ContainsKey(layouts[k].Title) &&
                                        mLayouts > k + 1)
                                    {

                                        newIndex = k + 1;
                                        // Example with an empty strategy: three pages with three
                                        // images each, all at index 0, with loaded titles A, B, C.
                                        // Page 0 records A. Page 1 finds A taken, skips j = 0,
                                        // takes B at j = 1 and moves to index 1. Page 2 skips A
                                        // and B and moves to index 2 with C.
                                        for (int j = 0; j < mLayouts; j++)
                                        {
                                            if (_useCaching && _lazyLayout)
                                            {
                                                // With lazy caching the list may hold fewer than j +
                                                // 1 layouts, so up to six GetNextPageLayout calls
                                                // try to append cached ones. If it is still too
                                                // short, the scan stops. Those calls also move
                                                // _PageLayoutIndex[i], and the assignment after the
                                                // scan overwrites it.
                                                for (int attempt = 0; j + 1 > layouts.Count && 6 > attempt; attempt++)
                                                {
                                                    GetNextPageLayout(i);
                                                }
                                                if (j >= layouts.Count)
                                                {
                                                    break;
                                                }
                                            }
                                            if (!resultMap2[n].ContainsKey(layouts[j].Title))
                                            {
                                                newIndex = j;
                                                List<NGLUImage> inputImagesList = _ImagesList[i];
                                                // For a page with exactly four images, if the key
                                                // code computed for the index list [4] equals
                                                // "LLLL", the page goes back to index 0 instead of
                                                // the free title, and that title is not recorded.
                                                if(inputImagesList.Count == 4)
                                                {
                                                    List<int> nImageIndexList;
                                                    nImageIndexList = new List<int>();
                                                    nImageIndexList.Add(inputImagesList.Count);

                                                    List<string> imagelabelLocationList = GetGTKeyCodeList(inputImagesList, nImageIndexList);
                                                    if(1 == imagelabelLocationList.Count && !string.IsNullOrEmpty(imagelabelLocationList[0])
                                                        && 0 == imagelabelLocationList[0].CompareTo("LLLL"))
                                                    {
                                                        newIndex = 0;
                                                        break;
                                                    }
                                                }

                                                // When strategy has an entry for n and the one-based
                                                // position newIndex + 1 reaches it, the group's used
                                                // titles are cleared and the page still takes
                                                // newIndex. Example: with strategy {3: 2} and the
                                                // three pages above, page 1 takes index 1, and 2 <=
                                                // 2 clears the set. Page 2 then finds A unused,
                                                // records it and stays on index 0.
                                                if(strategy.ContainsKey(n) && strategy[n] <= newIndex + 1)
                                                {
                                                    resultMap2[n].Clear();
                                                    break;
                                                }
                                                retVal = true;
                                                // Dictionary.Add throws on a duplicate key, so any
                                                // existing entry is removed before the title is
                                                // recorded.
                                                if(resultMap2[n].ContainsKey(layouts[j].Title))
                                                {
                                                    resultMap2[n].Remove(layouts[j].Title);
                                                }
                                                resultMap2[n].Add(layouts[j].Title, layouts[j].Title);
                                                break;
                                            }

                                        }

                                        if (0 <= newIndex)
                                        {
                                            retVal = true;
                                            _PageLayoutIndex[i] = newIndex;
                                        }
                                    }
                                    else
                                    {
                                        // This branch covers a title not yet used in the group, or
                                        // a page with no layout beyond k. The current title is
                                        // recorded and the page keeps index k.
                                        retVal = true;
                                        if(resultMap2[n].ContainsKey(layouts[k].Title))
                                        {
                                            resultMap2[n].Remove(layouts[k].Title);
                                        }
                                        resultMap2[n].Add(layouts[k].Title, layouts[k].Title);
                                        _PageLayoutIndex[i] = k;
                                    }
                                }
                                bIsXmlTemplateLayout = false;
                            }

                        }
                    }

                    // Writes each page's current title to the console. Pages whose stored index is
                    // outside their list are skipped.
                    for (int i = 0; i < _PagesList.Count; i++)
                    {
                        List<INGLUPageLayout> layouts = _PagesList[i];
                        if (_PageLayoutIndex[i] < layouts.Count)
                        {
                            System.Console.WriteLine(layouts[_PageLayoutIndex[i]].Title);

                        }
                    }

                }
            }

            return retVal;
        }


        /// <summary>
        /// Moves the page's current layout forward by one and returns it, wrapping from the last
        /// loaded layout to the first. There is one exception: caching is active, the current title
        /// parses as a grid template, and the cache reports more layouts than are loaded. In that
        /// case it fetches the next cached XML page, builds and scores a layout from it, appends it
        /// and moves there. Returns null for a page out of range or a page with no layouts.
        /// </summary>
        public INGLUPageLayout GetNextPageLayout(int pageIndex)
        {
            INGLUPageLayout retLayout = null;

            if (_PagesList.Count > pageIndex && 0 <= pageIndex)
            {
                List<INGLUPageLayout> layouts = _PagesList[pageIndex];
                if (0 < layouts.Count)
                {
                    int layoutIndex = _PageLayoutIndex[pageIndex];
                    ILayoutStyle layoutStyle = layouts[layoutIndex].LayoutStyle;
                    string title = layouts[layoutIndex].Title;
                    // Whether the current title parses as a grid template decides between loading
                    // from the cache and plain stepping.
                    bool  isNgluLayout = IsXMLTemplateLayout(title, layoutStyle);

                    List<NGLUImage> images = _ImagesList[pageIndex];
                    List<List<NGLUTextBox>> textBoxes = _TextBoxList[pageIndex];
                    int n = 0;
                    if(null != images)
                    {
                        n = images.Count;
                    }

                    // Only the first key code is used below, both for the count and for the fetch.
                    List<int> imageIndexes = GetDistributedList(images.Count, 1);
                    List<string> gtKeysList = GetGTKeyCodeList(images, imageIndexes);

                    if ((this.XmlCacheHelper.IsCaching || this.XmlCacheHelper.IsLocalCache) && isNgluLayout)
                    {

                        // Example: the cache reports 4 layouts for the title and key while 3 are
                        // loaded, so one more is requested. With 3 reported and 3 loaded, the code
                        // skips the fetch, goes to the cache branch's else-if and steps or wraps
                        // instead.
                        if(XmlCacheHelper.GetNumberofXMLLayoutsGT(title, gtKeysList[0], images.Count) > layouts.Count)
                        {

                            NGLUXMLPage page = XmlCacheHelper.GetNextXMLLayoutGT(title, gtKeysList[0]);

                            if (page != null)
                            {
                                List<NGLUXMLPage> pages = new List<NGLUXMLPage> { page };
                                List<List<NGLUXMLPage>> PagesList = new List<List<NGLUXMLPage>> { pages };


                                // The single cached page is wrapped in a one-element list of lists
                                // to fit CreateLayouts' parameter. The result is appended only
                                // when exactly one non-null layout comes back.
                                List<INGLUPageLayout> collection = CreateLayouts(
                                          layouts, PagesList, null, images.Count, images,
                                          textBoxes, layoutStyle, null, null, "", false, null);

                                if (collection != null && 1 == collection.Count && collection[0] != null)
                                {
                                    ScoreLayouts(ref collection, false);
                                    layouts.Add(collection[0]);
                                    retLayout = collection[0];
                                    // The new layout's position is found by title and the first
                                    // match wins, so if an earlier layout has the same title the
                                    // index lands there. If the fetch or the build yields nothing,
                                    // layoutIndex keeps its value and the current layout is
                                    // returned again.
                                    for (int i = 0; i < layouts.Count; i++)
                                    {
                                        if (retLayout.Title.CompareTo(layouts[i].Title) == 0)
                                        {
                                            layoutIndex = i;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else if (layouts.Count > _PageLayoutIndex[pageIndex] + 1)
                        {
                            // Plain stepping: with 3 layouts, index 1 goes to 2 and index 2 wraps
                            // to 0.
                            layoutIndex++;
                        }
                        else
                        {
                            layoutIndex = 0;
                        }
                    }
                    else if (layouts.Count > _PageLayoutIndex[pageIndex] + 1)
                    {
                        layoutIndex++;
                    }
                    else
                    {
                        layoutIndex = 0;
                    }

                    retLayout = layouts[layoutIndex];
                    _PageLayoutIndex[pageIndex] = layoutIndex;
                }
            }

            if (retLayout != null)
            {
                string title = retLayout.Title;
                Log.LogInfo("NGLULayoutSelector:GetNextPageLayout - layout is : " + title);
            }
            else
            {
                Log.LogDebug("NGLULayoutSelector:GetNextPageLayout - layout is null, pageIndex is " + pageIndex.ToString());
            }

            return retLayout;
        }

        /// <summary>
        /// Treats a title as a grid template when, after lowercasing and splitting on 'x', there
        /// are at least two parts and the first parses as a positive integer. "3x4" and "3X4" give
        /// true. "x4" fails the parse and gives false, and a title with no 'x' gives false.
        /// </summary>
        private bool IsXMLTemplateLayout(string title, ILayoutStyle layoutStyle)
        {
            bool bIsXmlLayout = false;
            if (!string.IsNullOrEmpty(title))
            {
                string[] strArray = title.ToLower().Split(new char[] { 'x' });
                if (1 < strArray.Length)
                {
                    int gridWid = 0;
                    int.TryParse(strArray[0], out gridWid);
                    if(0 < gridWid)
                    {
                        bIsXmlLayout = true;
                    }
                }
            }

            return bIsXmlLayout;
        }

        /// <summary>
        /// Moves the page's current layout back by one, wrapping from the first to the last. Before
        /// stepping, it may load cached layouts: caching must be active, the title must be a grid
        /// template, and the cache must list more layouts than are loaded. It then fetches the
        /// cached XML layouts for the title's dimensions, drops the one with the current title and
        /// appends the built layouts through SafeAdd. A wrap from index 0 then lands on the new end
        /// of the list.
        /// </summary>
        public INGLUPageLayout GetPreviousPageLayout(int pageIndex)
        {
            INGLUPageLayout retLayout = null;

            if (_PagesList.Count > pageIndex && 0 <= pageIndex)
            {
                List<INGLUPageLayout> layouts = _PagesList[pageIndex];
                if (0 < layouts.Count)
                {
                    int layoutIndex = _PageLayoutIndex[pageIndex];

                    if (this.XmlCacheHelper.IsCaching || this.XmlCacheHelper.IsLocalCache)
                    {
                        ILayoutStyle layoutStyle  = layouts[layoutIndex].LayoutStyle;
                        string title = layouts[layoutIndex].Title;
                        bool  isNgluLayout = IsXMLTemplateLayout(title,  layoutStyle);

                        int n = 0;
                        List<NGLUImage> images = _ImagesList[pageIndex];
                        List<List<NGLUTextBox>> textBoxes = _TextBoxList[pageIndex];
                        if(null != images)
                        {
                            n = images.Count;
                        }
                        List<int> imageIndexes = GetDistributedList(images.Count, 1);
                        List<string> gtKeysList = GetGTKeyCodeList(images, imageIndexes);

                        // Both the cached layout list's length and the cached count must exceed
                        // the loaded count before anything is loaded.
                        if ((this.XmlCacheHelper.IsCaching || this.XmlCacheHelper.IsLocalCache) && isNgluLayout)
                        {
                            List<string> strLayouts = XmlCacheHelper.GetLayoutList(title, gtKeysList[0], n);
                            if (strLayouts.Count > layouts.Count &&
                                XmlCacheHelper.GetNumberofXMLLayoutsGT(title, gtKeysList[0], images.Count) > layouts.Count)
                            {
                                double width = 0;
                                double height = 0;
                                // GetDimensions fills width and height from the title and returns
                                // the key that is passed on to GetXMLLayoutsGT.
                                string strGTKey = XmlCacheHelper.GetDimensions(title, ref width, ref height);
                                List<NGLUXMLPage> xmlLayouts = XmlCacheHelper.GetXMLLayoutsGT(0, 0, strGTKey, gtKeysList[0], true);
                                if (xmlLayouts != null)
                                {
                                    // Only the first cached page whose title equals the current
                                    // title is removed, so the layout already on screen is not
                                    // built a second time.
                                    for (int i=0; i<xmlLayouts.Count; i++)
                                    {
                                        if (xmlLayouts[i].Title.CompareTo(title) == 0)
                                        {
                                            xmlLayouts.RemoveAt(i);
                                            break;
                                        }
                                    }
                                    List<List<NGLUXMLPage>> PagesList = new List<List<NGLUXMLPage>> { xmlLayouts};

                                    List<INGLUPageLayout> collection = CreateLayouts(
                                        layouts, PagesList, null, images.Count, images,
                                        textBoxes, layoutStyle, null, null, "", false, null);

                                    // The built layouts are scored before they join the page list,
                                    // and each is added through SafeAdd rather than List.Add.
                                    if (collection != null && 1 <= collection.Count && collection[0] != null)
                                    {
                                        ScoreLayouts(ref collection, false);
                                        for (int i = 0; i < collection.Count; i++)
                                        {
                                            SafeAdd(layouts, collection[i]);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // With 4 layouts, index 0 wraps to 3 and index 2 goes to 1.
                    if (layoutIndex <= 0)
                    {
                        layoutIndex = layouts.Count - 1;
                    }
                    else
                    {
                        layoutIndex--;
                    }

                    retLayout = layouts[layoutIndex];
                    _PageLayoutIndex[pageIndex] = layoutIndex;
                }
            }

            if (retLayout != null)
            {
                string title = retLayout.Title;
                Log.LogInfo("NGLULayoutSelector:GetPreviousPageLayout - layout is : " + title);
            }
            else
            {
                Log.LogDebug("NGLULayoutSelector:GetPreviousPageLayout - layout is null, pageIndex is " + pageIndex.ToString());
            }

            return retLayout;
        }

        /// <summary>
        /// Makes layoutIndex the page's current layout and returns it when both indices are in
        /// range. Otherwise it returns null and changes nothing.
        /// </summary>
        public INGLUPageLayout GetThisPageLayout(int pageIndex, int layoutIndex)
        {
            INGLUPageLayout retLayout = null;

            if (_PagesList.Count > pageIndex && 0 <= pageIndex)
            {
                List<INGLUPageLayout> layouts = _PagesList[pageIndex];
                if (0 <= layoutIndex && layoutIndex < layouts.Count)
                {
                    retLayout = layouts[layoutIndex];
                    _PageLayoutIndex[pageIndex] = layoutIndex;
                }
            }

            if (retLayout != null)
            {
                string title = retLayout.Title;
                Log.LogDebug("NGLULayoutSelector:GetThisPageLayout - layout is : " + title);
            }
            else
            {
                Log.LogDebug("NGLULayoutSelector:GetThisPageLayout - layout is null, layoutIndex is " + layoutIndex.ToString());
            }

            return retLayout;
        }

        #endregion
       
        #region Swap Cycle
        /// <summary>
        /// Each SwapImages overload turns its input into sources, product item ids, or image and
        /// text box arrays, and passes them to InternalSwapImages, which acts on the page's current
        /// layout.
        /// </summary>
        public bool SwapImages(ISource[] sources, int pageIndex)
        {
            return InternalSwapImages(null, null, sources, null, pageIndex);
        }

        public bool SwapImages(string[] productItemIds, int pageIndex)
        {
            return InternalSwapImages(null, null, null, productItemIds, pageIndex);
        }

        /// <summary>
        /// Swaps by the images' UniqueID values. A null array passes null ids and null sources, so
        /// InternalSwapImages returns false.
        /// </summary>
        public bool SwapImages(IProductInputImage[] productInputImages, int pageIndex)
        {
            string[] productItemIds = (productInputImages == null) ? null : productInputImages.ToList().Select(x => x.UniqueID).ToArray();
            return InternalSwapImages(null, null, null, productItemIds, pageIndex);
        }

        /// <summary>
        /// The input is split into matching arrays of images and text box infos, plus ids from
        /// GetProductItemIds. ToArray never returns null, so InternalSwapImages always receives ids
        /// here and takes its id branch before the by-reference one.
        /// </summary>
        public bool SwapImages(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex)
        {
            IProductInputImage[] productInputImages = (productInputs == null) ? null : (productInputs.AsEnumerable().Select(x => x.ProductInputImage)).ToArray();
            IEnumerable<ITextBoxLayoutInfo>[] TextBoxInputs = (productInputs == null) ? null : (productInputs.AsEnumerable().Select(y => y.TextBoxLayoutInfos)).ToArray();
            string[] productItemIds = GetProductItemIds(productInputs).ToArray();
            return InternalSwapImages(productInputImages, TextBoxInputs, null, productItemIds, pageIndex);
        }

        /// <summary>
        /// Acts only on the page's current layout. Sources or ids take precedence and go to the
        /// layout's SwapImages. The by-reference swap runs only when both are null and both the
        /// image and text box arrays are given. Any other combination, an empty page or a bad page
        /// index returns false.
        /// </summary>
        public bool InternalSwapImages(IProductInputImage[] productInputImages, IEnumerable<ITextBoxLayoutInfo>[] TextBoxInputs,
            ISource[] sources, string[] productItemIds, int pageIndex)
        {
            bool retVal = false;

            if (_PagesList.Count > pageIndex && 0 <= pageIndex)
            {
                List<INGLUPageLayout> layouts = _PagesList[pageIndex];

                if (0 < layouts.Count)
                {
                    int iLayoutIndex = _PageLayoutIndex[pageIndex];
                    INGLUPageLayout layout = layouts[iLayoutIndex];
                    if (layout != null)
                    {
                        if (sources != null || productItemIds != null)
                        {
                            retVal = layout.SwapImages(sources, productItemIds);
                        }
                        else if (productInputImages != null && TextBoxInputs != null)
                        {
                            retVal = layout.SwapImagesByReference(productInputImages, TextBoxInputs);
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Reverse and forward cycling both pass straight to the current layout and return its
        /// result. A bad page index or a page with no layouts gives false.
        /// </summary>
        public bool ReverseCycleImages(int pageIndex)
        {
            bool retVal = false;

            if (_PagesList.Count > pageIndex && 0 <= pageIndex)
            {
                List<INGLUPageLayout> layouts = _PagesList[pageIndex];

                if (0 < layouts.Count)
                {
                    int iLayoutIndex = _PageLayoutIndex[pageIndex];
                    INGLUPageLayout layout = layouts[iLayoutIndex];
                    if (layout != null)
                    {
                        retVal =layout.ReverseCycleImages();
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Same guard and delegation as ReverseCycleImages, but it calls the layout's forward
        /// cycle.
        /// </summary>
        public bool CycleImages(int pageIndex)
        {
            bool retVal = false;

            if (_PagesList.Count > pageIndex && 0 <= pageIndex)
            {
                List<INGLUPageLayout> layouts = _PagesList[pageIndex];

                if (0 < layouts.Count)
                {
                    int iLayoutIndex = _PageLayoutIndex[pageIndex];
                    INGLUPageLayout layout = layouts[iLayoutIndex];
                    if (layout != null)
                    {
                        retVal = layout.CycleImages();
                    }
                }
            }
            return retVal;
        }
        
        #endregion

        #region CanMakeCellContentBigger

        /// <summary>
        /// The CanMakeImageBigger and CanMakeImageSmaller overloads make check-only calls (bMake
        /// false) to InternalCanMakeCellContentBigger, with bBigger true or false. Any non-null
        /// layout counts as yes. Even a check can still change page state through the navigation
        /// calls inside.
        /// </summary>
        public bool CanMakeImageBigger(ISource[] sources, int pageIndex, bool IsLeftMargin)
        {
            if (InternalCanMakeCellContentBigger(null, sources, null, pageIndex, IsLeftMargin, null, null, true, false) == null)
                return false;

            return true;
        }

        public bool CanMakeImageBigger(string[] productItemIds, int pageIndex, bool IsLeftMargin)
        {
            if (InternalCanMakeCellContentBigger(null,  null, productItemIds, pageIndex, IsLeftMargin, null, null, true, false) == null)
                return false;

            return true;
        }

        /// <summary>
        /// A null image returns false at once. Otherwise the image's UniqueID is passed as a
        /// one-element id array, which fits the region test that needs exactly one id.
        /// </summary>
        public bool CanMakeImageBigger(IProductInputImage productInputImage, int pageIndex, bool IsLeftMargin)
        {
            if(null == productInputImage)
            {
                return false;
            }

            if (InternalCanMakeCellContentBigger(null,  null, new string[]{productInputImage.UniqueID}, pageIndex, IsLeftMargin, 
                                        null, null, true, false) == null)
                return false;

            return true;
        }

        /// <summary>
        /// Compound input is matched by object reference against each region image's ProductInput,
        /// not by id.
        /// </summary>
        public bool CanMakeImageBigger(IProductCompoundInputLayoutInfo productInput, int pageIndex, bool IsLeftMargin)
        {
            if (null == productInput)
            {
                return false;
            }

            if (InternalCanMakeCellContentBigger(productInput, null, null, pageIndex, IsLeftMargin,
                                        null, null, true, false) == null)
                return false;

            return true;
        }

        /// <summary>
        /// Core of the bigger/smaller family: bBigger picks bigger or smaller, and bMake picks
        /// perform or check only. It finds the region holding the target image on the current
        /// layout, or on the layout titled LayoutTitleID, and asks that layout. If that layout
        /// declines, it tries each loaded layout that shares the checked layout's style. Returns
        /// the layout that accepted, or null.
        /// </summary>
        public INGLUPageLayout InternalCanMakeCellContentBigger(IProductCompoundInputLayoutInfo productInput,  ISource[] sources, 
            string[] productItemIds, int pageIndex, bool IsLeftMargin, string LayoutTitleID,
                                                 string RegionID, bool bBigger, bool bMake)
        {
            INGLUPageLayout retVal = null;

            if (_PagesList.Count > pageIndex && 0 <= pageIndex)
            {
                List<INGLUPageLayout> layouts = _PagesList[pageIndex];

                INGLUPageLayout checkLayout = null;
                if (0 < layouts.Count)
                {
                    NGLUImage checkImage = null;
                    NGLURegion checkRegion = null;

                    // Previous and then Next are called for their side effects. They can append
                    // cached layouts, and they rewrite the current index before it is read below.
                    GetPreviousPageLayout(pageIndex);
                    GetNextPageLayout(pageIndex);

                    int iLayoutIndex = _PageLayoutIndex[pageIndex];
                    INGLUPageLayout layout = layouts[iLayoutIndex];

                    checkLayout = layout;

                    if (layout != null)
                    {
                        int j = 0;
                        // If no title matches, layout stays the current one while checkLayout ends
                        // on the last loaded layout, and that layout's style then drives the
                        // fallback search.
                        if (LayoutTitleID != null && 0 < LayoutTitleID.Length)
                        {
                            for (j = 0; j < layouts.Count; j++)
                            {
                                checkLayout = layouts[j];
                                if (0 == checkLayout.Title.CompareTo(LayoutTitleID))
                                {
                                    layout = checkLayout;
                                    break;
                                }
                            }
                        }

                        int ix = 0;
                        // The first rule that applies wins. A given RegionID matches by region id
                        // alone, even for a region without an image. Otherwise regions without an
                        // image are skipped. A region matches if its image's ProductInput is the
                        // same object as productInput. Failing that, when the image has a product
                        // item id and exactly one id is passed, it matches if the ids are equal.
                        // Failing that, it matches if sources[0]'s identifier equals the image
                        // source's identifier.
                        for (; ix < layout.GetNumberOfRegions(); ix++)
                        {
                            checkRegion = layout.GetRegion(ix);
                            checkImage = checkRegion.GetMyObject() as NGLUImage;

                            if (RegionID != null && 0 < RegionID.Length)
                            {
                                if (0 != checkRegion.RegionID.CompareTo(RegionID))
                                {
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else if (null == checkImage)
                            {
                                continue;
                            }
                            else if (productInput != null && checkImage.ProductInput != null 
                                && (object)checkImage.ProductInput == (object)productInput)
                            { 
                                break; 
                            }
                            else if (0 < checkImage.ProductItemID.Length && productItemIds != null && 1 == productItemIds.Length)
                            {
                                if (0 != checkImage.ProductItemID.CompareTo(productItemIds[0]))
                                {
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else if (sources != null && 0 < sources.Length && 0 == checkImage.ImageSourceObj.Identifier.CompareTo(sources[0].Identifier))
                            {
                                break;
                            }
                        }
                        // Leaving the loop without a break means no region matched, so the image
                        // is cleared and no resize is attempted.
                        if (ix >= layout.GetNumberOfRegions())
                        {
                            checkImage = null;
                        }
                    }
                    // The chosen layout is tried first. A successful make here leaves the current
                    // index as it is, even when LayoutTitleID picked a different layout.
                    if (checkImage != null)
                    {
                        // Can it be made bigger?
                        if (bBigger)
                        {
                            if (bMake)
                            {
                                if (layout.MakeCellContentBigger(checkImage, productInput, IsLeftMargin))
                                {
                                    retVal = layout;
                                }
                            }
                            else
                            {
                                if (layout.CanMakeCellContentBigger(checkImage, productInput,IsLeftMargin))
                                {
                                    retVal = layout;
                                }
                            }
                        }
                        else
                        {
                            if (bMake)
                            {
                                if (layout.MakeCellContentSmaller(checkImage, productInput, IsLeftMargin))
                                {
                                    retVal = layout;
                                }
                            }
                            else
                            {
                                if (layout.CanMakeCellContentSmaller(checkImage, productInput, IsLeftMargin))
                                {
                                    retVal = layout;
                                }
                            }
                        }
                    }

                    // If checkImage == null, skip this step;
                    if (null == retVal && null != checkImage)
                    {
                        // Fallback: scans every loaded layout whose LayoutStyle is the same object
                        // as checkLayout's, including the one just tried, and stops at the first
                        // that accepts. Only a successful make moves the page's current index to
                        // that layout.
                        for(int ix=0; ix<layouts.Count; ix++)
                        {
                            layout = layouts[ix];

                            if (checkLayout != null && checkLayout.LayoutStyle == layout.LayoutStyle)
                            {

                                // Can it be made bigger?
                                if (bBigger)
                                {
                                    if (bMake)
                                    {
                                        if (layout.MakeCellContentBigger(checkImage, productInput,IsLeftMargin))
                                        {
                                            retVal = layout;
                                            _PageLayoutIndex[pageIndex] = ix;
                                        }
                                    }
                                    else
                                    {
                                        if (layout.CanMakeCellContentBigger(checkImage, productInput,IsLeftMargin))
                                        {
                                            retVal = layout;
                                        }
                                    }
                                }
                                else
                                {
                                    if (bMake)
                                    {
                                        if (layout.MakeCellContentSmaller(checkImage, productInput,IsLeftMargin))
                                        {
                                            retVal = layout;
                                            _PageLayoutIndex[pageIndex] = ix;
                                        }
                                    }
                                    else
                                    {
                                        if (layout.CanMakeCellContentSmaller(checkImage, productInput,IsLeftMargin))
                                        {
                                            retVal = layout;
                                        }
                                    }
                                }
                                if (retVal != null)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Check-only shrink query for the image whose source identifier matches sources[0].
        /// </summary>
        public bool CanMakeImageSmaller(ISource[] sources, int pageIndex, bool IsLeftMargin)
        {
            if (InternalCanMakeCellContentBigger(null,  sources, null, pageIndex, IsLeftMargin, null, null, false, false) == null)
                return false;

            return true;
        }

        public bool CanMakeImageSmaller(string[] productItemIds, int pageIndex, bool IsLeftMargin)
        {
            if (InternalCanMakeCellContentBigger(null, null, productItemIds, pageIndex, IsLeftMargin, null, null, false, false) == null)
                return false;

            return true;
        }
        
        public bool CanMakeImageSmaller(IProductInputImage productInputImage, int pageIndex, bool IsLeftMargin)
        {
            if (null == productInputImage)
            {
                return false;
            }

            if (InternalCanMakeCellContentBigger(null, null,  new string[]{productInputImage.UniqueID}, pageIndex, IsLeftMargin, null, 
                                        null, false, false) == null)
                return false;

            return true;
        }

        public bool CanMakeImageSmaller(IProductCompoundInputLayoutInfo productInput, int pageIndex, bool IsLeftMargin)
        {
            if (null == productInput)
            {
                return false;
            }

            if (InternalCanMakeCellContentBigger(productInput, null, null, pageIndex, IsLeftMargin,
                                        null, null, false, false) == null)
                return false;

            return true;
        }



        /// <summary>
        /// Bounds are checked against the index list itself rather than the page list. -1 means the
        /// page index is out of range.
        /// </summary>
        public int GetCurrentLayoutIndex(int pageIndex)
        {
            if (0 <= pageIndex && pageIndex < _PageLayoutIndex.Count)
            {
                return _PageLayoutIndex[pageIndex];
            }
            else
            {
                return -1;
            }
        }
        #endregion
        
        #region MakeCellContentSmaller and Bigger
        /// <summary>
        /// Performs a shrink (bBigger false, bMake true) on the image identified by sources. If the
        /// shrink succeeds in the fallback scan, the page's current layout switches to the returned
        /// layout.
        /// </summary>
        public INGLUPageLayout MakeImageSmaller(ISource[] sources, int pageIndex, bool IsLeftMargin, int layoutIndex)
        {
            return InternalCanMakeCellContentBigger(null, sources, null, pageIndex, IsLeftMargin, null, null, false, true);
        }
        #endregion
    }
}
