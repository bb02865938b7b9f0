/*
 * Adds pages and extra layout candidates to a layout selector that keeps four per-page lists side
 * by side: candidate layouts, images, text boxes, and the index of each page's chosen layout. The
 * public AddPage, AddPageSpread and InsertPage overloads turn caller input into separate image,
 * text-box and item-id arrays, then forward to InternalAddPage either at the end of the page list
 * or at a given index. InternalAddPageTitle pads the lists with empty pages up to the target
 * index, builds the page's image objects, then adds a layout. InternalAddLayouts enlarges a page's
 * candidate list: it may regenerate layouts for the current style, generates layouts for requested
 * styles the page lacks, and scores, deduplicates and appends them. All four lists are read with
 * the same page index, so every step that adds a page adds an entry to each of them.
 */
using System;
using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Styles;
using System.Collections.Generic;
using System.Linq;

namespace Velneto.RetailPlatform.NGLU 
{
    public partial class NGLULayoutSelector : NGLUAlgorithm, INGLULayoutSelector, IPersistentObject
    {
        /// <summary>
        /// Returns true when it appended candidates or ran a regeneration pass. Reads the page's
        /// chosen layout, fetches source layouts (SVG, predefined NGLU or composite) and works out
        /// which entries of styles are not yet on the page. It then runs CreateLayouts and
        /// ScoreLayouts for the current style and/or each missing style and appends the results to
        /// the page's list in place. The chosen-layout index is left unchanged, which stays valid
        /// because new layouts only go on the end.
        /// </summary>
        private bool InternalAddLayouts(int pageIndex, Velneto.RetailPlatform.Styles.ILayoutStyle[] styles, Velneto.RetailPlatform.Imaging.Common.Roi margin)
        {
            bool bModified = false;
            bool bUseCompositeEngine = true;
            // An index outside the page list skips all work with nothing logged, so the method
            // just returns false.
            if ((_PagesList.Count > pageIndex) && (0 <= pageIndex))
            {
                {
                    bool bParamFullSpread = false;
                    bool bHasExistingLayouts = false;
                    bool bHasMoreExistingLayouts = false;
                    if (0 < _PagesList[pageIndex].Count)
                    {
                        List<INGLUPageLayout> NGLUPageLayoutList = _PagesList[pageIndex];
                        if (null != NGLUPageLayoutList)
                        {
                            // _PageLayoutIndex[pageIndex] picks the layout the page currently
                            // shows. Its style, full-spread flag and title are the reference for
                            // the steps below.
                            INGLUPageLayout currentLayout = NGLUPageLayoutList[_PageLayoutIndex[pageIndex]];
                            bParamFullSpread = currentLayout.IsFullSpread;
                            List<NGLUImage> imageList = _ImagesList[pageIndex];
                            List<List<NGLUTextBox>> TextBoxList = _TextBoxList[pageIndex];


                            List<INGLUPageLayout> NewNGLUPageLayoutList = null;
                            List<NGLUXMLPage> NGLUNewLayoutList = new List<NGLUXMLPage>();
                            List<List<NGLUXMLPage>> NGLULayoutListList = new List<List<NGLUXMLPage>>();
                            NGLUTemplateRootNode TemplateRootNode = null;
                            int numImages = imageList.Count;

                            List<string> svgLayouts = null;

                            if ((null != currentLayout) && (null != imageList) && null != TextBoxList)
                            {
                                // An SVG current style gets SVG layouts for the image count. A
                                // null or NGLU style goes through predefined or composite NGLU
                                // layouts instead. Other algorithms fetch nothing here.
                                if (null != currentLayout.LayoutStyle && currentLayout.LayoutStyle.LayoutAlgorithm == LayoutAlgorithm.SVG)
                                {
                                    svgLayouts = InternalGetSvgLayouts(imageList.Count, margin, null, currentLayout.LayoutStyle);
                                }
                                else if (null == currentLayout.LayoutStyle ||
                                    (null != currentLayout.LayoutStyle && currentLayout.LayoutStyle.LayoutAlgorithm == LayoutAlgorithm.NGLU))
                                {
                                    // The predefined lookup runs only when
                                    // IsProjectFolderNGLU_NGLU2 holds. If it does not run,
                                    // NGLUNewLayoutList stays the empty list created above, and
                                    // the composite path below is taken.
                                    if (IsProjectFolderNGLU_NGLU2())
                                    {
                                        // The folder key is the page size followed by a backslash.
                                        // For example, width 800 and height 600 give "800x600\".
                                        // Layouts are requested for this folder by image count.
                                        string folder = _PageWidth.ToString() + "x" + _PageHeight.ToString() + "\\";
                                        NGLUNewLayoutList = InternalGetNGLULayouts(folder, (int)imageList.Count, false, true, "");
                                    }
                                    // Predefined layouts are used only when some exist, the layout
                                    // region keeps its aspect and the page is not a full spread.
                                    if (NGLUNewLayoutList != null && 0 < NGLUNewLayoutList.Count && (!IsLayoutRegionAspectDiff) && !bParamFullSpread)
                                    {
                                        NGLULayoutListList.Add(NGLUNewLayoutList);
                                    }
                                    // The composite engine takes over in any of these cases: no
                                    // predefined layouts, a margin is given, the page has images
                                    // and the region aspect differs, or the page is a full spread.
                                    // Its result replaces the list-of-lists outright, so a
                                    // predefined list added just above is dropped.
                                    if (
                                            (NGLUNewLayoutList == null ||
                                            (null == NGLUNewLayoutList || 0 == NGLUNewLayoutList.Count || margin != null)
                                            || (0 < imageList.Count && IsLayoutRegionAspectDiff))
                                            || (bParamFullSpread)
                                       )
                                    {
                                        NGLULayoutListList = GetNGLULayoutsForComposite(imageList, currentLayout.LayoutStyle, ref TemplateRootNode, null, currentLayout.PageWidth, bParamFullSpread, margin, bUseCompositeEngine);
                                    }
                                }

                                List<ILayoutStyle> additionalLayoutStyles = new List<ILayoutStyle>();
                                // && binds tighter than ||, so this is true for a page with one
                                // layout or an SVG current layout. Since the page has at least one
                                // layout at this point, one of the two flags is always set.
                                if (null != NGLUPageLayoutList && NGLUPageLayoutList.Count == 1 ||
                                    (null != currentLayout && null != currentLayout.LayoutStyle && currentLayout.LayoutStyle.LayoutAlgorithm == LayoutAlgorithm.SVG))
                                {
                                    bHasExistingLayouts  = true;
                                }
                                else if (null != NGLUPageLayoutList && NGLUPageLayoutList.Count > 1)
                                {
                                    bHasMoreExistingLayouts = true;
                                }


                                // Collects the style ids already used on the page, each kept once.
                                // Layouts with no style go under the key "null", mapped to the
                                // current layout's style, so a null entry in styles can be matched
                                // against them.
                                if (null != styles && 0 < styles.Count<ILayoutStyle>())
                                {
                                    Dictionary<string, ILayoutStyle> styleDictionary = new Dictionary<string, ILayoutStyle>();
                                    ILayoutStyle style = null;
                                    for (int stylecount = 0; stylecount < NGLUPageLayoutList.Count; stylecount++)
                                    {
                                        INGLUPageLayout pagelayout = NGLUPageLayoutList[stylecount];
                                        if (null != pagelayout)
                                        {
                                            style = pagelayout.LayoutStyle;
                                            if (null == style)
                                            {
                                                if (!styleDictionary.ContainsKey("null"))
                                                {
                                                    styleDictionary.Add("null", currentLayout.LayoutStyle);
                                                }
                                            }
                                            else if (null != style && !styleDictionary.ContainsKey(style.StyleId))
                                            {
                                                styleDictionary.Add(style.StyleId, style);
                                            }
                                        }
                                        else
                                        {
                                            Log.LogErr("AddLayouts() - if (null != pagelayout) failed, index: {0}", stylecount);
                                        }
                                    }
                                    if (0 < styleDictionary.Count && 0 < styles.Count<ILayoutStyle>())
                                    {
                                        List<ILayoutStyle> scommonStyles = styles.ToList<ILayoutStyle>();
                                        if (0 < styleDictionary.Count && 0 < scommonStyles.Count)
                                        {
                                            List<string> existingStyles = new List<string>(styleDictionary.Keys);
                                            // A requested style counts as additional only if no
                                            // existing key equals its StyleId. A null requested
                                            // style matches only the "null" key. For example, a
                                            // page holding style A and one style-less layout,
                                            // asked for [A, B, null], gets only B queued.
                                            for (int index = 0; index < styles.Length; index++)
                                            {
                                                bool flag = false;
                                                ILayoutStyle layoutStyle = styles[index];
                                                for (int count = 0; count < styleDictionary.Count; count++)
                                                {
                                                    if ((null != existingStyles[count] && null != styles[index]
                                                    && 0 == existingStyles[count].CompareTo(scommonStyles[index].StyleId))
                                                    || (0 == existingStyles[count].CompareTo("null") && null == styles[index]))
                                                    {
                                                        flag = true;
                                                    }
                                                }
                                                if (flag != true)
                                                {
                                                    additionalLayoutStyles.Add(layoutStyle);
                                                }
                                            }
                                        }
                                    }
                                }

                                // A single-layout page or an SVG current layout regenerates
                                // candidates for the current style. A page that already has
                                // several non-SVG candidates only gains layouts for the additional
                                // styles.
                                if (bHasExistingLayouts || bHasMoreExistingLayouts)
                                {
                                    if (bHasExistingLayouts)
                                    {
                                        if (null == svgLayouts && null != currentLayout.LayoutStyle && currentLayout.LayoutStyle.LayoutAlgorithm == LayoutAlgorithm.SVG)
                                        {
                                            svgLayouts = InternalGetSvgLayouts(imageList.Count, margin, null, currentLayout.LayoutStyle);
                                        }
                                        // This call passes a null margin. Here the margin only
                                        // affects which source layouts were fetched above.
                                        NewNGLUPageLayoutList = CreateLayouts(NGLUPageLayoutList, NGLULayoutListList, svgLayouts, numImages, imageList, TextBoxList, currentLayout.LayoutStyle, TemplateRootNode, null, null, bParamFullSpread, null);
                                        // Get the scores and remove duplicates
                                        if (ScoreLayouts(ref NewNGLUPageLayoutList, false))
                                        {
                                            if (_bConsoleDebugOutput)
                                            {
                                                Console.WriteLine("*** AddLayouts ***");
                                                foreach (INGLUPageLayout pagelayout in NewNGLUPageLayoutList)
                                                {
                                                    Console.WriteLine(pagelayout.Title + " Score: " + pagelayout.FitnessScore.ToString());
                                                }
                                            }
                                            // Sorting by title groups equal titles before
                                            // RemoveDuplicateLayout runs. The list is then
                                            // re-sorted with NGLUPageLayoutComparer for its final
                                            // order.
                                            NewNGLUPageLayoutList.Sort((IComparer<INGLUPageLayout>)new NGLUPageLayoutTitleComparer());
                                            RemoveDuplicateLayout(ref NewNGLUPageLayoutList);
                                            NewNGLUPageLayoutList.Sort((IComparer<INGLUPageLayout>)new NGLUPageLayoutComparer());
                                            if (_bConsoleDebugOutput)
                                            {
                                                Console.WriteLine("*** AddLayouts - RemoveDuplicateLayout ***");
                                                foreach (INGLUPageLayout pagelayout in NewNGLUPageLayoutList)
                                                {
                                                    Console.WriteLine(pagelayout.Title + " Score: " + pagelayout.FitnessScore.ToString());
                                                }
                                            }
                                        }
                                        // Existing SVG layouts on the page serve as the reference
                                        // titles for dropping repeats of them.
                                        List<INGLUPageLayout> oldList = new List<INGLUPageLayout>();
                                        foreach (INGLUPageLayout newlayout in NGLUPageLayoutList)
                                        {
                                            if (null != newlayout.LayoutStyle && newlayout.LayoutStyle.LayoutAlgorithm == LayoutAlgorithm.SVG)
                                            {
                                                oldList.Add(newlayout);
                                            }
                                        }

                                        // If the page has SVG layouts, a new layout is appended
                                        // only when its title matches none of them. Otherwise it
                                        // is appended only when its title differs from the current
                                        // layout's. Appending at the end keeps _PageLayoutIndex
                                        // pointing at the same layout.
                                        foreach (INGLUPageLayout newlayout in NewNGLUPageLayoutList)
                                        {
                                            if (0 < oldList.Count)
                                            {
                                                bool bDuplicate = false;
                                                foreach (INGLUPageLayout oldlayout in oldList)
                                                {
                                                    if (0 == oldlayout.Title.CompareTo(newlayout.Title))
                                                    {
                                                        bDuplicate = true;
                                                    }
                                                }
                                                if (false == bDuplicate)
                                                {
                                                    NGLUPageLayoutList.Add(newlayout);
                                                    bModified = true;
                                                }
                                            }
                                            else
                                            {
                                                if (0 != currentLayout.Title.CompareTo(newlayout.Title))
                                                {
                                                    NGLUPageLayoutList.Add(newlayout);
                                                    bModified = true;
                                                }
                                            }
                                        }
                                        // Marks the page modified once this pass has run, even if
                                        // every new layout was a repeat and nothing was appended.
                                        bModified = true;
                                    }
                                    // Each style the page lacks gets its own pass of fetching,
                                    // creation, scoring and merging, in the order given in styles.
                                    if (null != additionalLayoutStyles && 0 < additionalLayoutStyles.Count)
                                    {
                                        for (int additionalLayoutStylecount = 0; additionalLayoutStylecount < additionalLayoutStyles.Count; additionalLayoutStylecount++)
                                        {
                                            ILayoutStyle styleToProcess = additionalLayoutStyles[additionalLayoutStylecount];
                                            // svgLayouts is replaced only for SVG styles. A later
                                            // NGLU or null style still passes the last SVG result
                                            // to CreateLayouts.
                                            if (null != styleToProcess && LayoutAlgorithm.SVG == styleToProcess.LayoutAlgorithm)
                                            {
                                                svgLayouts = InternalGetSvgLayouts(imageList.Count, margin, null, styleToProcess);
                                            }

                                            if (null == styleToProcess || (null != styleToProcess && LayoutAlgorithm.NGLU == styleToProcess.LayoutAlgorithm))
                                            {
                                                // When both the current style and this style use
                                                // NGLU, _LayoutsDictionary is emptied before the
                                                // predefined layouts are fetched again.
                                                if (null != styleToProcess && null != currentLayout.LayoutStyle
                                                    && currentLayout.LayoutStyle.LayoutAlgorithm == LayoutAlgorithm.NGLU
                                                    && styleToProcess.LayoutAlgorithm == LayoutAlgorithm.NGLU)
                                                {
                                                    _LayoutsDictionary.Clear();
                                                }
                                                if (IsProjectFolderNGLU_NGLU2())
                                                {
                                                    string folder = _PageWidth.ToString() + "x" + _PageHeight.ToString() + "\\";
                                                    NGLUNewLayoutList = InternalGetNGLULayouts(folder, (int)imageList.Count, false, true, "");
                                                }
                                                // NGLULayoutListList carries over from the
                                                // current-style step and from earlier iterations.
                                                // The predefined list is added only when nothing has
                                                // been collected yet.
                                                if (NGLUNewLayoutList != null && 0 < NGLUNewLayoutList.Count && (!IsLayoutRegionAspectDiff) && !bParamFullSpread && NGLULayoutListList.Count == 0)
                                                {
                                                    NGLULayoutListList.Add(NGLUNewLayoutList);
                                                }
                                                // Same test as for the current style, except that a
                                                // margin alone does not force the composite engine.
                                                // The composite result for this style replaces the
                                                // collected lists.
                                                if ((NGLUNewLayoutList == null || (null == NGLUNewLayoutList || 0 == NGLUNewLayoutList.Count || (0 < imageList.Count && IsLayoutRegionAspectDiff)))
                                                    || bParamFullSpread)                            
                                                {
                                                    NGLULayoutListList = GetNGLULayoutsForComposite(imageList, additionalLayoutStyles[additionalLayoutStylecount], ref TemplateRootNode, null, currentLayout.PageWidth, bParamFullSpread, margin, bUseCompositeEngine);
                                                }
                                            }

                                            // Unlike the current-style call, this one passes the
                                            // margin through to CreateLayouts.
                                            NewNGLUPageLayoutList = CreateLayouts(NGLUPageLayoutList, NGLULayoutListList, svgLayouts, numImages, imageList, TextBoxList, additionalLayoutStyles[additionalLayoutStylecount], TemplateRootNode, null, null, bParamFullSpread, margin);
                                            if (NewNGLUPageLayoutList != null && 0 < NewNGLUPageLayoutList.Count)
                                            {
                                                // Get the scores and remove duplicates
                                                if (ScoreLayouts(ref NewNGLUPageLayoutList, false))
                                                {
                                                    if (_bConsoleDebugOutput)
                                                    {
                                                        Console.WriteLine("*** AddLayouts ***");
                                                        foreach (INGLUPageLayout pagelayout in NewNGLUPageLayoutList)
                                                        {
                                                            Console.WriteLine(pagelayout.Title + " Score: " + pagelayout.FitnessScore.ToString());
                                                        }
                                                    }
                                                    NewNGLUPageLayoutList.Sort((IComparer<INGLUPageLayout>)new NGLUPageLayoutTitleComparer());
                                                    RemoveDuplicateLayout(ref NewNGLUPageLayoutList);
                                                    NewNGLUPageLayoutList.Sort((IComparer<INGLUPageLayout>)new NGLUPageLayoutComparer());
                                                    if (_bConsoleDebugOutput)
                                                    {
                                                        Console.WriteLine("*** AddLayouts - RemoveDuplicateLayout ***");
                                                        foreach (INGLUPageLayout pagelayout in NewNGLUPageLayoutList)
                                                        {
                                                            Console.WriteLine(pagelayout.Title + " Score: " + pagelayout.FitnessScore.ToString());
                                                        }
                                                    }
                                                }

                                                foreach (INGLUPageLayout nglulayout in NewNGLUPageLayoutList)
                                                {
                                                    // A style with RandomTilt has each new layout's
                                                    // image sizes recalculated before the layout joins
                                                    // the page.
                                                    if (null != additionalLayoutStyles[additionalLayoutStylecount] && additionalLayoutStyles[additionalLayoutStylecount].RandomTilt)
                                                    {
                                                        nglulayout.CalculateImageSize(false, true);
                                                    }

                                                    // For the first additional style on a single-layout
                                                    // page with a styled current layout, a candidate is
                                                    // skipped only if it has the current layout's title
                                                    // and the very same style object. Interfaces have no
                                                    // operator overloads, so != compares references
                                                    // here. All other candidates are appended without
                                                    // checks.
                                                    if (0 == additionalLayoutStylecount && bHasExistingLayouts && null != currentLayout.LayoutStyle)
                                                    {
                                                        if (0 != currentLayout.Title.CompareTo(nglulayout.Title) || currentLayout.LayoutStyle != nglulayout.LayoutStyle)
                                                        {
                                                            NGLUPageLayoutList.Add(nglulayout);
                                                            bModified = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        NGLUPageLayoutList.Add(nglulayout);
                                                        bModified = true;
                                                    }
                                                }

                                                bModified = true;
                                            }
                                        }
                                    }
                                    // Stores back the same list object that was grown in place
                                    // above.
                                    _PagesList[pageIndex] = NGLUPageLayoutList;
                                }
                                else
                                {
                                    Log.LogErr("AddLayouts() - first style in style array does not match the style used by INGLUPageLayouts in _PagesList.");
                                }

                            }
                            else
                            {
                                Log.LogErr("AddLayouts() - if (null != currentLayout && null != imageList && null != TextBoxList ) failed.");
                            }
                        }
                        else
                        {
                            Log.LogErr("AddLayouts() - if(null != NGLUPageLayoutList ) failed.");
                        }
                    }
                    else
                    {
                        Log.LogErr("AddLayouts() - there is not a single INGLUPageLayout in the _PagesList.");
                    }
                }
            }
            // Stays false for an out-of-range index, a page with no layouts, or a failed null
            // check. It is also false when no pass produced any layouts.
            return bModified;
        }

        /// <summary>
        /// Pads the page lists up to pageIndex, creates the page's image objects for the given
        /// style, then adds a layout titled LayoutTitle. Returns true only when both steps succeed.
        /// A failure in CreateNGLUImageObjects returns false with no log from this method.
        /// </summary>
        private bool InternalAddPageTitle(IProductCompoundInputLayoutInfo[] productInputs, IProductInputImage[] productInputImages, IEnumerable<ITextBoxLayoutInfo>[] TextBoxInputs, ISource[] sources, ProductEdits[] productEdits, string[] productItemIds, int pageIndex, bool bInsert, string LayoutTitle, ILayoutStyle style, bool paramIsFullSpread, Roi margin)
        {
            bool bSuccess = false;
            // Padding first makes pageIndex at most the list count, so a later insert or write at
            // that index stays in range.
            InsertAnyNeededDummyPagesAtTheEnd(pageIndex);

            if (CreateNGLUImageObjects(productInputs, productInputImages, TextBoxInputs, sources, productEdits, productItemIds, pageIndex, bInsert, style))
            {
                if (AddPageLayoutToList(pageIndex, bInsert, LayoutTitle, style, paramIsFullSpread, margin))
                {
                    List<INGLUPageLayout> PageLayoutList = _PagesList[pageIndex];
                    bSuccess = true;
                }
                else
                {

                    // The logged count comes from the first non-null input array, checked in a
                    // fixed order: compound inputs, images, text boxes, sources, edits, item ids.
                    int numberInputProducts = 0;
                    if (null != productInputs)
                    {
                        numberInputProducts = productInputs.Length;
                    }
                    else if (null != productInputImages)
                    {
                        numberInputProducts = productInputImages.Length;
                    }
                    else if (null != TextBoxInputs)
                    {
                        numberInputProducts = TextBoxInputs.Length;
                    }
                    else if (null != sources)
                    {
                        numberInputProducts = sources.Length;
                    }
                    else if (null != productEdits)
                    {
                        numberInputProducts = productEdits.Length;
                    }
                    else if (null != productItemIds)
                    {
                        numberInputProducts = productItemIds.Length;
                    }
                    Log.LogErr("InternalAddPageTitle called - InternalAddPageTitle failed to insert page into layout list. numberInputProducts: " + numberInputProducts.ToString());
                }

            }

            return bSuccess;
        }

        /// <summary>
        /// Appends empty pages to all four lists until their count reaches pageIndex. Each padded
        /// page gets chosen-layout index 0. For example, 2 pages and pageIndex 5 add three empty
        /// pages, making 5 the next free slot. A pageIndex at or below the count changes nothing.
        /// </summary>
        private void InsertAnyNeededDummyPagesAtTheEnd(int pageIndex)
        {
            while (_PagesList.Count < pageIndex)
            {
                _PagesList.Add(new List<INGLUPageLayout>());
                _ImagesList.Add(new List<NGLUImage>());
                _TextBoxList.Add(new List<List<NGLUTextBox>>());
                _PageLayoutIndex.Add(0);
            }
        }

        /// <summary>
        /// Pads if needed, then inserts an empty page at pageIndex in all four lists, moving later
        /// pages up by one. With 3 pages, pageIndex 1 moves the old pages 1 and 2 to 2 and 3.
        /// pageIndex 5 first pads to 5 pages and then adds a sixth.
        /// </summary>
        public void InsertDummyPlaceHolderPage(int pageIndex)
        {
            InsertAnyNeededDummyPagesAtTheEnd(pageIndex);
            _PagesList.Insert(pageIndex, new List<INGLUPageLayout>());
            _ImagesList.Insert(pageIndex, new List<NGLUImage>());
            _TextBoxList.Insert(pageIndex, new List<List<NGLUTextBox>>());
            _PageLayoutIndex.Insert(pageIndex, 0);
        }

        /// <summary>
        /// Each AddPage overload targets index _PagesList.Count, one past the last page, with false
        /// in the flag that InsertPage sets to true.
        /// </summary>
        public bool AddPage(ISource[] sources, ProductEdits[] productEdits)
        {
            return InternalAddPage(null, null, null, sources, productEdits, null, _PagesList.Count, false, null, false, null);
        }
        /// <summary>
        /// Same as above but also forwards the caller's item ids and an optional style, which is
        /// null by default.
        /// </summary>
        public bool AddPage(Velneto.RetailPlatform.Input.ISource[] sources, Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits[] productEdits, string[] productItemIds, Velneto.RetailPlatform.Styles.ILayoutStyle style = null)
        {
            return InternalAddPage(null, null, null, sources, productEdits, productItemIds, _PagesList.Count, false, style, false, null);
        }
        /// <summary>
        /// Works from images alone; text boxes, sources and edits stay null.
        /// </summary>
        public bool AddPage(IProductInputImage[] productInputImages)
        {
            string[] stringArrayProductItemIds = null;

            if (null != productInputImages)
            {
                List<IProductInputImage> productIputImageList = productInputImages.ToList<IProductInputImage>();
                // Item ids are each image's UniqueID, in input order. A null image array leaves
                // the ids null.
                stringArrayProductItemIds = productIputImageList.Select(x => x.UniqueID).ToArray<string>();
            }

            return InternalAddPage(null, productInputImages, null, null, null, stringArrayProductItemIds, _PagesList.Count, false, null, false, null);
        }

        /// <summary>
        /// Compound inputs are split into two arrays, one of images and one of text-box sets, both
        /// in input order. The compound array itself is also forwarded.
        /// </summary>
        public bool AddPage(IProductCompoundInputLayoutInfo[] productInputs)
        {
            IProductInputImage[] InternalproductInputImages = null;
            IEnumerable<ITextBoxLayoutInfo>[] InternalTextBoxInputs = null;
            string[] stringArrayProductItemIds = null;

            if (null != productInputs)
            {
                // Element i of both projected arrays comes from productInputs[i], so images and
                // text boxes stay paired by position.
                InternalproductInputImages = productInputs.AsEnumerable<IProductCompoundInputLayoutInfo>().Select<IProductCompoundInputLayoutInfo, IProductInputImage>(x => x.ProductInputImage).ToArray<IProductInputImage>();
                InternalTextBoxInputs = productInputs.AsEnumerable<IProductCompoundInputLayoutInfo>().Select<IProductCompoundInputLayoutInfo, IEnumerable<ITextBoxLayoutInfo>>(y => y.TextBoxLayoutInfos).ToArray<IEnumerable<ITextBoxLayoutInfo>>();
            }
            // Item ids come from GetProductItemIds, which is called even when productInputs is
            // null.
            stringArrayProductItemIds = GetProductItemIds(productInputs).ToArray();
            return InternalAddPage(productInputs, InternalproductInputImages, InternalTextBoxInputs, null, null, stringArrayProductItemIds, _PagesList.Count, false, null, false, null);
        }
        /// <summary>
        /// Same split as the compound overload above, plus a style and a caller-chosen full-spread
        /// flag.
        /// </summary>
        public bool AddPage(IProductCompoundInputLayoutInfo[] productInputs, Velneto.RetailPlatform.Styles.ILayoutStyle style, bool isFullSpread)
        {
            IProductInputImage[] InternalproductInputImages = null;
            IEnumerable<ITextBoxLayoutInfo>[] InternalTextBoxInputs = null;
            string[] stringArrayProductItemIds = null;
            if (null != productInputs)
            {
                InternalproductInputImages = productInputs.AsEnumerable<IProductCompoundInputLayoutInfo>().Select<IProductCompoundInputLayoutInfo, IProductInputImage>(x => x.ProductInputImage).ToArray<IProductInputImage>();
                InternalTextBoxInputs = productInputs.AsEnumerable<IProductCompoundInputLayoutInfo>().Select<IProductCompoundInputLayoutInfo, IEnumerable<ITextBoxLayoutInfo>>(y => y.TextBoxLayoutInfos).ToArray<IEnumerable<ITextBoxLayoutInfo>>();
            }
            stringArrayProductItemIds = GetProductItemIds(productInputs).ToArray();
            return InternalAddPage(productInputs, InternalproductInputImages, InternalTextBoxInputs, null, null, stringArrayProductItemIds, _PagesList.Count, false, style, isFullSpread, null);
        }
        /// <summary>
        /// Same as the compound AddPage, but the full-spread argument is always true.
        /// </summary>
        public bool AddPageSpread(IProductCompoundInputLayoutInfo[] productInputs, Velneto.RetailPlatform.Styles.ILayoutStyle style)
        {
            IProductInputImage[] InternalproductInputImages = null;
            IEnumerable<ITextBoxLayoutInfo>[] InternalTextBoxInputs = null;
            string[] stringArrayProductItemIds = null;
            if (null != productInputs)
            {
                InternalproductInputImages = productInputs.AsEnumerable<IProductCompoundInputLayoutInfo>().Select<IProductCompoundInputLayoutInfo, IProductInputImage>(x => x.ProductInputImage).ToArray<IProductInputImage>();
                InternalTextBoxInputs = productInputs.AsEnumerable<IProductCompoundInputLayoutInfo>().Select<IProductCompoundInputLayoutInfo, IEnumerable<ITextBoxLayoutInfo>>(y => y.TextBoxLayoutInfos).ToArray<IEnumerable<ITextBoxLayoutInfo>>();
            }
            stringArrayProductItemIds = GetProductItemIds(productInputs).ToArray();
            return InternalAddPage(productInputs, InternalproductInputImages, InternalTextBoxInputs, null, null, stringArrayProductItemIds, _PagesList.Count, false, style, true, null);
        }

        /// <summary>
        /// InsertPage overloads pass the caller's pageIndex with true in the insert flag; the
        /// AddPage forms pass false.
        /// </summary>
        public bool InsertPage(ISource[] sources, ProductEdits[] productEdits, int pageIndex)
        {
            return InternalAddPage(null, null, null, sources, productEdits, null, pageIndex, true, null, false, null);
        }
        public bool InsertPage(Velneto.RetailPlatform.Input.ISource[] sources, Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits[] productEdits, string[] productItemIds, int pageIndex)
        {
            return InternalAddPage(null, null, null, sources, productEdits, productItemIds, pageIndex, true, null, false, null);
        }
        /// <summary>
        /// Item ids are the images' UniqueID values, as in the matching AddPage overload.
        /// </summary>
        public bool InsertPage(IProductInputImage[] productInputImages, int pageIndex)
        {
            string[] stringArrayProductItemIds = null;

            if (null != productInputImages)
            {
                List<IProductInputImage> productIputImageList = productInputImages.ToList<IProductInputImage>();
                stringArrayProductItemIds = productIputImageList.Select(x => x.UniqueID).ToArray<string>();
            }

            return InternalAddPage(null, productInputImages, null, null, null, stringArrayProductItemIds, pageIndex, true, null, false, null);
        }

        /// <summary>
        /// Compound inputs are split as in AddPage. isFullSpread defaults to false, and no style is
        /// passed.
        /// </summary>
        public bool InsertPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex, bool isFullSpread = false)
        {
            IProductInputImage[] InternalproductInputImages = null;
            IEnumerable<ITextBoxLayoutInfo>[] InternalTextBoxInputs = null;
            string[] stringArrayProductItemIds = null;

            if (null != productInputs)
            {
                InternalproductInputImages = productInputs.AsEnumerable<IProductCompoundInputLayoutInfo>().Select<IProductCompoundInputLayoutInfo, IProductInputImage>(x => x.ProductInputImage).ToArray<IProductInputImage>();
                InternalTextBoxInputs = productInputs.AsEnumerable<IProductCompoundInputLayoutInfo>().Select<IProductCompoundInputLayoutInfo, IEnumerable<ITextBoxLayoutInfo>>(y => y.TextBoxLayoutInfos).ToArray<IEnumerable<ITextBoxLayoutInfo>>();
            }
            stringArrayProductItemIds = GetProductItemIds(productInputs).ToArray();

            return InternalAddPage(productInputs, InternalproductInputImages, InternalTextBoxInputs, null, null, stringArrayProductItemIds, pageIndex, true, null, isFullSpread, null);
        }
    }

}
