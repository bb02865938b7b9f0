/*
 * Core routines that change the content of a page and keep its list of candidate layouts and the
 * selected layout in step. Adding or removing images first updates the page's image and text-box
 * objects, then regenerates candidates with AddPageLayoutsToList, gives a score boost to
 * candidates whose FilterName matches the layout that was selected before, and scores,
 * de-duplicates and sorts them. Replacing an image and adding or deleting non-layout inputs act on
 * every candidate layout of the page, not just the selected one. The getters read the selected
 * layout through _PageLayoutIndex, and the lookups by index or title also write it, so they change
 * which layout is selected. GetNumberOfNGLUPageLayouts estimates the available layout count,
 * adding counts from XmlCacheHelper when XML caching is on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Styles;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Logging;
using System.Windows;

namespace Velneto.RetailPlatform.NGLU
{
    public partial class NGLULayoutSelector : NGLUAlgorithm, INGLULayoutSelector, IPersistentObject
    {
        /// <summary>
        /// Method called to add new images and associated captions to a page
        /// </summary>
        /// <param name="productInputs"></param>
        /// <param name="productInputImages"></param>
        /// <param name="TextBoxInputs"></param>
        /// <param name="sources"></param>
        /// <param name="productEdits"></param>
        /// <param name="productItemIds"></param>
        /// <param name="pageIndex"></param>
        /// <param name="margin"></param>
        /// <param name="style"></param>
        /// <returns></returns>
        public bool InternalAddImageToPage(IProductCompoundInputLayoutInfo[] productInputs, IProductInputImage[] productInputImages, IEnumerable<ITextBoxLayoutInfo>[] TextBoxInputs, ISource[] sources,
                                            ProductEdits[] productEdits, string[] productItemIds,
                                            int pageIndex, Roi margin, ILayoutStyle style)
        {
            // bRet stays false unless regeneration and scoring both succeed, or
            // AddPageLayoutsToList reports success while setting bAddPagesFailed.
            bool bRet = false;
            bool bNewImages = false;
            bool isFullSpread = false;

            // An out-of-range pageIndex returns false before any image or layout is touched.
            if ((_PagesList.Count > pageIndex) && (0 <= pageIndex))
            {

                List<INGLUPageLayout> pageList = _PagesList[pageIndex];
                if ((pageList != null) && (0 < pageList.Count))
                {
                    //Get the filter name for the current layout as we dont want to loose the filter name
                    string filterName = "";
                    // The filter name is read from the currently selected layout before
                    // AddPageLayoutsToList runs, so the later boost can compare new candidates
                    // against the layout that was in use.
                    filterName = (pageList[_PageLayoutIndex[pageIndex]] as NGLUBaseLayout).FilterName;

                    bool isTileLayout = false;
                    // The full-spread flag is taken from the first candidate, not from the
                    // selected one as in the remove path.
                    isFullSpread = pageList[0]?.IsFullSpread == true;

                    if (pageList[0] as NGLUTileLayout != null)
                        isTileLayout = true;

                    if (1 <= pageList.Count)
                    {
                        pageList[0].GetNumberOfRegions();
                        bNewImages = true;
                    }

                    // Call the function to add new images and associated captions.
                    if ((bNewImages || isTileLayout) && AddNGLUImageObjects(productInputs, productInputImages, TextBoxInputs, sources,
                                            productEdits, productItemIds, pageIndex))
                    {
                        bool bAddPagesFailed = false;
                        // bLayoutAtStart is the inverse of _lazyLayout and is passed straight to
                        // AddPageLayoutsToList.
                        bool bLayoutAtStart = !_lazyLayout;

                        // AddPageLayoutsToList may set bAddPagesFailed by reference; a true return
                        // with that flag set skips scoring but still reports success to the
                        // caller.
                        if (AddPageLayoutsToList(pageIndex, false, style, ref bAddPagesFailed, isFullSpread, margin, bLayoutAtStart))
                        {
                            if (!bAddPagesFailed && (_PagesList.Count > pageIndex) && (0 <= pageIndex))
                            {
                                // The page's list is read again rather than reusing pageList,
                                // because it is taken after AddPageLayoutsToList has run.
                                List<INGLUPageLayout> bestPagesList = _PagesList[pageIndex];

                                //Append the same filter name from the current layout to all layouts
                                foreach (INGLUPageLayout layout in bestPagesList)
                                {
                                    // The comparison uses string.CompareTo, which is
                                    // culture-sensitive; only candidates with a non-empty
                                    // FilterName equal to the previous one get ScoreBoost 1000, so
                                    // an empty previous filter name boosts nothing.
                                    if (!string.IsNullOrEmpty(layout.FilterName) && layout.FilterName.CompareTo(filterName) == 0)
                                        layout.ScoreBoost = 1000;
                                }

                                if (_bConsoleDebugOutput)
                                {
                                    Console.WriteLine("*** InternalAddImageToPage - before ScoreLayouts ***");
                                    foreach (INGLUPageLayout layout in bestPagesList)
                                    {
                                        Console.WriteLine(layout.Title + " Score: " + layout.FitnessScore);
                                    }
                                }

                                // If ScoreLayouts fails the method returns false even though the
                                // new images were already added to the page.
                                if (ScoreLayouts(ref bestPagesList, false))
                                {

                                    if (_bConsoleDebugOutput)
                                    { 
                                        Console.WriteLine("*** InternalAddImageToPage ***");
                                        foreach (INGLUPageLayout layout in bestPagesList)
                                        {
                                            Console.WriteLine(layout.Title + " Score: " + layout.FitnessScore);
                                            NGLUPageLayout nglulayout = layout as NGLUPageLayout;
                                            if (nglulayout != null)
                                            {
                                                // With console debug output on, each scored
                                                // candidate is also written out through
                                                // SaveLayoutToFolder under the
                                                // "InternalAddImageToPage" name.
                                                nglulayout.SaveLayoutToFolder("InternalAddImageToPage");
                                            }
                                        }
                                    }

                                    // Sort the layouts by Fitness Score
                                    bestPagesList.Sort(new NGLUPageLayoutTitleComparer());
                                    // The list is sorted with NGLUPageLayoutTitleComparer before
                                    // RemoveDuplicateLayout and re-sorted with
                                    // NGLUPageLayoutComparer after it, so the final candidate
                                    // order comes from the second comparer.
                                    RemoveDuplicateLayout(ref bestPagesList);

                                    bestPagesList.Sort(new NGLUPageLayoutComparer());

                                    if (_bConsoleDebugOutput)
                                    {
                                        Console.WriteLine("*** InternalAddImageToPage - TrimPageList***");
                                        foreach (INGLUPageLayout layout in bestPagesList)
                                        {
                                            Console.WriteLine(layout.Title + " Score: " + layout.FitnessScore);
                                        }
                                    }

                                    bRet = true;
                                } 
                            }
                            else if (bAddPagesFailed)
                            {
                                // A failure that AddPageLayoutsToList flagged while still
                                // returning true is reported to the caller as success.
                                bRet = true;
                            }
                           
                        }
                        else
                        {
                            // The logged count comes from the first non-null input array, checked
                            // in parameter order, so it reflects whichever form of input the
                            // calling overload supplied.
                            int numberInputProducts = 0;

                            if (productInputs != null)
                                numberInputProducts = productInputs.Length;
                            else if (productInputImages != null)
                                numberInputProducts = productInputImages.Length;
                            else if (TextBoxInputs != null)
                                numberInputProducts = TextBoxInputs.Length;
                            else if (sources != null)
                                numberInputProducts = sources.Length;
                            else if (productEdits != null)
                                numberInputProducts = productEdits.Length;
                            else if (productItemIds != null)
                                numberInputProducts = productItemIds.Length;

                            Log.LogErr("InternalAddImageToPage called - InsertPageLayoutInList failed to insert page into layout list. numberInputProducts: " + numberInputProducts);
                        }
                    }
                }
                
            }
            return bRet;
        }

        /// <summary>
        /// Cuts the candidate list down to MaxNumLayouts entries unless the first candidate's style
        /// uses LayoutAlgorithm.Temp. Example: MaxNumLayouts 5 and 8 candidates removes the 3
        /// entries from index 5 on; with 5 or fewer nothing is removed.
        /// </summary>
        private void TrimPageList(List<INGLUPageLayout> pageList)
        {
            bool bForcedLayout = false;

            if (MaxNumLayouts < pageList.Count)
            {
                if (pageList[0] != null && 
                    pageList[0].LayoutStyle != null &&
                    pageList[0].LayoutStyle.LayoutAlgorithm == LayoutAlgorithm.Temp)
                {
                    bForcedLayout = true;
                }
                // Any exception from RemoveRange is logged and swallowed, leaving the list at
                // whatever state it reached.
                try
                {
                    if (!bForcedLayout)
                        pageList.RemoveRange(MaxNumLayouts, (pageList.Count - MaxNumLayouts));
                }
                catch (Exception ex)
                {
                    Log.LogErr("TrimPageList called - failed to remove a range of items from list", ex.Message);
                }
            }
        }

        public bool AddNonLayoutInputsToPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex)
        {
            return InternalAddNonLayoutInputToPage(productInputs, pageIndex);
        }

        /// <summary>
        /// Non-layout inputs are added to every candidate layout of the page, not only the selected
        /// one. Returns true when the page has at least one non-null candidate; an invalid index or
        /// an empty page gives false.
        /// </summary>
        private bool InternalAddNonLayoutInputToPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex)
        {
            bool ret = false;

            if ((_PagesList.Count > pageIndex) && (0 <= pageIndex))
            {
                List<INGLUPageLayout> pageLayouts = _PagesList[pageIndex];
                if ((pageLayouts != null) && (0 < pageLayouts.Count))
                {
                    for (int index = 0; index < pageLayouts.Count; index++)
                    {
                        // The direct cast throws for a candidate that is not an NGLUBaseLayout;
                        // only null entries are skipped.
                        NGLUBaseLayout nInputLayout = (NGLUBaseLayout)pageLayouts[index];
                        if (nInputLayout != null)
                        {
                            nInputLayout.AddNonLayoutInputsToLayout(productInputs);
                            ret = true;
                        }
                    }
                }
            }
            return ret;
        }

        public bool DeleteNonLayoutInputsFromPage(string[] productIds, int pageIndex)
        {
            return InternalDeleteNonLayoutInputsFromPage(productIds, pageIndex);
        }

        /// <summary>
        /// Deletes the given product ids from every candidate layout of the page; the return is
        /// true whenever the page has at least one non-null candidate.
        /// </summary>
        private bool InternalDeleteNonLayoutInputsFromPage(string[] productIds, int pageIndex)
        {
            bool ret = false;

            if ((_PagesList.Count > pageIndex) && (0 <= pageIndex))
            {
                List<INGLUPageLayout> pageLayouts = _PagesList[pageIndex];
                if ((pageLayouts != null) && (0 < pageLayouts.Count))
                {
                    for(int index = 0; index < pageLayouts.Count; index++)
                    {
                        NGLUBaseLayout nInputLayout = (NGLUBaseLayout)pageLayouts[index];
                        if (nInputLayout != null)
                        {
                            ret = nInputLayout.DeleteNonLayoutInputsFromLayout(productIds);
                            ret = true;
                        }
                    }
                }
            }
            return ret;
        }

        public bool RemoveImageFromPage(ISource[] sources, int pageIndex)
        {
            return InternalRemoveImageFromPage(null, null, sources, null, pageIndex, null, null);
        }

        public bool RemoveImageFromPage(string[] productItemIds, int pageIndex)
        {
            return InternalRemoveImageFromPage(null, null, null, productItemIds, pageIndex, null, null);
        }

        public bool RemoveImageFromPage(IProductInputImage[] productInputImages, int pageIndex)
        {
            // The null-conditional leaves the id array null for a null input, and the call then
            // relies on the id-based fallback inside InternalRemoveImageFromPage.
            var productInputImagesArr = productInputImages?.Select(x => x.UniqueID).ToArray();
            return InternalRemoveImageFromPage(null, null, null, productInputImagesArr, pageIndex, null, null);
        }

        /// <summary>
        /// Compound inputs supply images, text boxes and ids, so the by-reference removal is tried
        /// first and the id-based removal serves as fallback; margin is forwarded and the style is
        /// left to be inherited from the selected layout.
        /// </summary>
        public bool RemoveImageFromPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex, Roi margin = null)
        {
            var productInputImages = productInputs?.AsEnumerable().Select(x => x.ProductInputImage).ToArray();
            var textBoxInputs = productInputs?.AsEnumerable().Select(y => y.TextBoxLayoutInfos).ToArray();
            var productItemIds = GetProductItemIds(productInputs).ToArray();
            return InternalRemoveImageFromPage(productInputImages, textBoxInputs, null, productItemIds, pageIndex, null, margin);
        }

        /// <summary>
        /// Same as above but with an explicit style and no margin.
        /// </summary>
        public bool RemoveImageFromPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex, ILayoutStyle style)
        {
            var productInputImages = productInputs?.AsEnumerable().Select(x => x.ProductInputImage).ToArray();
            var textBoxInputs = productInputs?.AsEnumerable().Select(y => y.TextBoxLayoutInfos).ToArray();
            var productItemIds = GetProductItemIds(productInputs).ToArray();
            return InternalRemoveImageFromPage(productInputImages, textBoxInputs, null, productItemIds, pageIndex, style, null);
        }

        /// <summary>
        /// Removes images and captions from a page, then regenerates, boosts, scores, de-duplicates
        /// and sorts its candidate layouts the same way the add path does. Returns false for an
        /// invalid page, when nothing could be removed, or when regeneration or scoring fails.
        /// </summary>
        public bool InternalRemoveImageFromPage(IProductInputImage[] productInputImages, IEnumerable<ITextBoxLayoutInfo>[] TextBoxInputs, ISource[] sources, 
                                            string[] productItemIds, int pageIndex, ILayoutStyle style, Roi margin)
        {
            bool bRet = false;

            if ((_PagesList.Count > pageIndex) && (0 <= pageIndex))
            {
                bool bRemovedNGLUImages = false;

                // Call the function to remove the images and associated captions.
                if ((productInputImages != null) && (TextBoxInputs != null) &&
                     RemoveNGLUImageObjectsByReference(productInputImages, TextBoxInputs, pageIndex))
                {
                    bRemovedNGLUImages = true;
                }
                else if (RemoveNGLUImageObjects(sources, productItemIds, pageIndex))
                {
                    bRemovedNGLUImages = true;
                }

                if (bRemovedNGLUImages)
                {
                    // _LayoutsDictionary is a field shared by all pages, so shrinking any one page
                    // to 8 or fewer images clears the cache for every page; at 9 images it is
                    // kept.
                    List<NGLUImage> NGLUImageList = _ImagesList[pageIndex];

                    // Need to clear the temporary cache if we get down to eight or fewer images so that the we repopulate the cache.
                    // The end result is not too different than not caching in this situation.
                    if (8 >= NGLUImageList.Count)
                        _LayoutsDictionary.Clear();

                    bool isFullSpread = false;

                    string filterName = "";
                    List<INGLUPageLayout> pageList = _PagesList[pageIndex];
                    if (pageList.Count > 0)
                    {
                        //Get the filter name for the current layout as we dont want to loose the filter name
                        int currentLayoutIndex = _PageLayoutIndex[pageIndex];
                        filterName = (pageList[currentLayoutIndex] as NGLUBaseLayout).FilterName;

                        if (pageList[currentLayoutIndex] is NGLUBaseLayout)
                        {
                            NGLUBaseLayout baseLayout = pageList[currentLayoutIndex] as NGLUBaseLayout;
                            // The selected layout's style is inherited only when the caller gave
                            // none, so a style-less removal keeps the page in its current style.
                            if (baseLayout?.LayoutStyle != null && style == null)
                            {
                                style = baseLayout.LayoutStyle;
                            }                                
                            isFullSpread = baseLayout?.IsFullSpread == true;
                        }
                    }

                    bool bAddPagesFailed = false;
                    bool bLayoutAtStart = !_lazyLayout;
                    // Run the layout algorithm for the current number of images and captions on the page and save the results 
                    if (AddPageLayoutsToList(pageIndex, false, style, ref bAddPagesFailed, isFullSpread, margin, bLayoutAtStart))
                    {
                        if (!bAddPagesFailed && (_PagesList.Count > pageIndex) && (0 <= pageIndex))
                        {
                            List<INGLUPageLayout> bestPagesList = _PagesList[pageIndex];

                            //Append the same filter name from the current layout to all layouts
                            if (!string.IsNullOrEmpty(filterName))
                            {
                                foreach (INGLUPageLayout layout in bestPagesList)
                                {
                                    if (!string.IsNullOrEmpty(layout.FilterName) && layout.FilterName.CompareTo(filterName) == 0)
                                        layout.ScoreBoost = 1000;
                                    else if (1 <= bestPagesList.Count)
                                    {
                                        var regionsCount = layout.GetNumberOfRegions();
                                        if (regionsCount == 0)
                                        {
                                            layout.FilterName = filterName;
                                        }
                                    }
                                }
                            }

                            // If ScoreLayouts fails, the method returns false although the images
                            // have already been removed from the page.
                            if (ScoreLayouts(ref bestPagesList, false))
                            {

                                if (_bConsoleDebugOutput)
                                { 
                                    Console.WriteLine("*** InternalRemoveImageFromPage ***");
                                    foreach (INGLUPageLayout layout in bestPagesList)
                                    {
                                        Console.WriteLine(layout.Title + " Score: " + layout.FitnessScore);
                                    }
                                }

                                // Sort the layouts by Fitness Score
                                bestPagesList.Sort(new NGLUPageLayoutTitleComparer());
                                // As in the add path, the title-comparer sort precedes
                                // RemoveDuplicateLayout and the NGLUPageLayoutComparer sort sets
                                // the final order.
                                RemoveDuplicateLayout(ref bestPagesList);

                                bestPagesList.Sort(new NGLUPageLayoutComparer());

                                if (_bConsoleDebugOutput)
                                {
                                    Console.WriteLine("*** InternalRemoveImageFromPage - RemoveDuplicateLayout ***");
                                    foreach (INGLUPageLayout layout in bestPagesList)
                                    {
                                        Console.WriteLine(layout.Title + " Score: " + layout.FitnessScore);
                                    }
                                }
                                bRet = true;
                            } 
                        }
                        else if (bAddPagesFailed)
                        {
                            bRet = true;
                        }
                            
                    }
                    else
                    {
                        // The logged count comes from the first non-null input array, checked in
                        // parameter order.
                        int numberInputProducts = 0;

                        if (productInputImages != null)
                            numberInputProducts = productInputImages.Length;
                        else if (TextBoxInputs != null)
                            numberInputProducts = TextBoxInputs.Length;
                        else if (sources != null)
                            numberInputProducts = sources.Length;
                        else if (productItemIds != null)
                            numberInputProducts = productItemIds.Length;

                        Log.LogErr("InternalRemoveImageFromPage called - InsertPageLayoutInList failed to insert page into layout list. numberInputProducts: " + numberInputProducts);
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// Method to swap the images for an input with
        /// another input.
        /// </summary>
        /// <param name="destinationInput">is the input to replace</param>
        /// <param name="sourceInput">is the input to replace it with</param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public bool ReplaceExistingImage(IProductCompoundInputLayoutInfo destinationInput, IProductCompoundInputLayoutInfo sourceInput, int pageIndex)
        {
            // The image swap, text-box swap and per-layout replacement run independently; bRet
            // ends true whenever the page index is valid, both inputs are non-null and the page
            // has at least one candidate layout.
            bool bRet = false;

            if ((_PagesList.Count > pageIndex) && (0 <= pageIndex) && 
                (destinationInput !=null) && (sourceInput!=null))
            {
                // The compound inputs are cast to IProductInputImage; if either is not one, the
                // image swap is skipped but the text-box and layout steps below still run.
                IProductInputImage destinationInputImage = destinationInput as IProductInputImage;
                IProductInputImage sourceInputImage = sourceInput as IProductInputImage;
                if ((destinationInputImage != null) && (sourceInputImage !=null))
                {
                    // Call the function to replace the images
                    List<NGLUImage> NGLUImageList = _ImagesList[pageIndex];
                    for (int index = 0; index < NGLUImageList.Count; index++)
                    {
                        NGLUImage nglu = NGLUImageList[index];
                        if ((nglu != null) && (nglu.ProductInputImage != null))
                        {
                            // Only the first image whose UniqueID matches the outgoing product is
                            // updated; its image, compound input and item id all switch to the
                            // incoming product.
                            if (nglu.ProductInputImage.UniqueID.CompareTo(destinationInputImage.UniqueID) == 0)
                            {
                                nglu.ProductInputImage = sourceInputImage;
                                nglu.ProductInput = sourceInput;
                                nglu.ProductItemID = sourceInputImage.UniqueID;
                                break;
                            }
                        }

                    }
                }

                // Replace the corresponding textboxes
                // Note: Only replace textboxes when they correspond to each other, don't try to replace textboxes in the event
                //       that the incoming product has more textboxes than the outgoing product. In this instance the outgoing
                //       product refers to the product with "destinationInput" and the incoming product refers to the one with
                //       "sourceInput"
                IEnumerable<ITextBoxLayoutInfo> sourceInputTextBoxes = destinationInput.TextBoxLayoutInfos;
                IEnumerable<ITextBoxLayoutInfo> destinationInputTextBoxes = sourceInput.TextBoxLayoutInfos;
                // Unlike DeletePage and MovePage, this indexes _TextBoxList without a null or
                // length check.
                List<List<NGLUTextBox>> NGLUTextBoxList = _TextBoxList[pageIndex];
                if ((sourceInputTextBoxes != null) && (destinationInputTextBoxes != null) &&
                    (NGLUTextBoxList != null) &&
                    (sourceInputTextBoxes.Count() >= NGLUTextBoxList.Count))
                {
                    for(int index1 = 0; index1 < NGLUTextBoxList.Count; index1++)
                    {
                        List<NGLUTextBox> nglutextboxesPage = NGLUTextBoxList[index1];
                        if (nglutextboxesPage != null)
                        {
                            foreach (ITextBoxLayoutInfo textboxLayoutInfo in sourceInputTextBoxes)
                            {
                                for (int index2 = 0; index2 < nglutextboxesPage.Count; index2++)
                                {
                                    // These two attributes are deleted from every text box
                                    // visited, not only from the one being replaced, so any values
                                    // stored under them are cleared across the page whenever the
                                    // swap runs.
                                    nglutextboxesPage[index2].DeleteAttribute("SizeFTextHeight1Line");
                                    nglutextboxesPage[index2].DeleteAttribute("SizeFTextHeight2Line");
                                    // Both operands are interface-typed, so == here is reference
                                    // equality: a box matches only if it holds the very same
                                    // layout-info object.
                                    if (textboxLayoutInfo == nglutextboxesPage[index2].TextboxLayoutInfo)
                                    {
                                        //Replace this textbox
                                        foreach (ITextBoxLayoutInfo textBoxInfo in destinationInputTextBoxes)
                                        {
                                            nglutextboxesPage[index2].TextboxLayoutInfo = textBoxInfo;

                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Call the function to replace

                List<INGLUPageLayout> nInputLayouts = _PagesList[pageIndex];
                // Every candidate layout gets the replacement; the direct cast throws for a
                // candidate that is not an NGLUBaseLayout.
                for (int index = 0; index < nInputLayouts.Count; index++)
                {
                    NGLUBaseLayout nInputLayout = (NGLUBaseLayout)nInputLayouts[index];
                    bRet = nInputLayout.ReplaceExistingImage(destinationInput, sourceInput);
                    bRet = true;
                }

            }

            return bRet;
        }

        /// <summary>
        /// Method to return the number of Pages currently used by the layout selector.
        /// </summary>
        /// <returns></returns>
        public int GetNumberOfPages()
        {
            // Counts pages, not the candidate layouts within a page.
            return _PagesList.Count;
        }

        /// <summary>
        /// Method to return the number of non-NGLU page layouts in the given layout list.
        /// </summary>
        /// <param name="layoutList"></param>
        /// <returns></returns>
        private int GetNumberOfNonNGLULayouts(List<INGLUPageLayout> layoutList)
        {
            // A layout is counted when its style names a non-NGLU algorithm, or when it is not an
            // NGLUPageLayout. Example: an NGLUPageLayout with a null style is not counted, while a
            // non-NGLUPageLayout with an NGLU style is.
            int numLayouts = 0;

            foreach (var layout in layoutList)
            {
                var pageLayout = layout as NGLUPageLayout;

                if (layout.LayoutStyle != null && layout.LayoutStyle.LayoutAlgorithm != LayoutAlgorithm.NGLU)
                    numLayouts++;
                else if (pageLayout == null) // This is likely a template layout so it doesn't fit the NX Style
                    numLayouts++;
            }
            return numLayouts;
        }

        /// <summary>
        /// Method to indicate whether the styles for this layout are NGLU layouts.
        /// </summary>
        /// <param name="stylesList"></param>
        /// <returns></returns>
        private bool IsLayoutStyleNGLU(List<ILayoutStyle> stylesList)
        {
            // True when any style uses LayoutAlgorithm.NGLU, or when the list holds a single null
            // entry; an empty list gives false.
            bool ret = false;

            foreach (var style in stylesList)
            {
                // GetLayoutStyles adds a null entry for every non-empty layout list, so a single
                // null here means no candidate had a style with a StyleId.
                if (style == null && stylesList.Count == 1)
                {
                    ret = true;
                    break;
                }
                else if (style != null && style.LayoutAlgorithm == LayoutAlgorithm.NGLU)
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Method to return a List of ILayoutStyle objects for the specific layout list entered.
        /// </summary>
        /// <param name="layoutList"></param>
        /// <returns></returns>
        private List<ILayoutStyle> GetLayoutStyles(List<INGLUPageLayout> layoutList)
        {
            // Styles are de-duplicated by StyleId with the first one seen kept; a style whose
            // StyleId is null is left out and only reported on the console.
            Dictionary<string, ILayoutStyle> lstyles = new Dictionary<string, ILayoutStyle>();

            foreach (INGLUPageLayout layout in layoutList)
            {
                if (layout.LayoutStyle != null)
                {
                    if (layout.LayoutStyle.StyleId != null)
                    {
                        if (!lstyles.ContainsKey(layout.LayoutStyle.StyleId))
                        {
                            lstyles.Add(layout.LayoutStyle.StyleId, layout.LayoutStyle);
                        }
                    }
                    else
                    {
                        Console.WriteLine("layout.LayoutStyle.StyleId is null");
                    }
                }
                // One null entry stands for layouts without a style and is added once for any
                // non-empty list; an empty input gives an empty result.
                if (!lstyles.ContainsKey("null"))
                {
                    lstyles.Add("null", null);
                }

            }
            return lstyles.Values.ToList<ILayoutStyle>();
        }
    
        /// <summary>
        /// Method to return the number of unique NGLU page layouts for a given page in the 'Page' object passed to the layout algorithm.
        /// This is needed when the number of NGLU images >= the number of textboxes associated with the page. This function goes through
        /// the NGLU segment of the XML and determines how many layouts are supported for the page. The value returned from this would be
        /// used to determine the layout index. The important point here is that because of the design of the NGLU dll, this function is different 
        /// from the SDK version.
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public int GetNumberOfNGLUPageLayouts(int pageIndex)
        {
            // Returns -1 for an invalid page; without XML caching it is simply the page's
            // candidate count, and in every case the result is raised to at least that count.
            int nRet = -1;

            if ((_PagesList.Count > pageIndex) && (0 <= pageIndex))
            {
                nRet = _PagesList[pageIndex].Count;

                if (XmlCacheHelper.IsCaching || XmlCacheHelper.IsLocalCache)
                {
                    // How many non-NGLU layouts do we have?
                    List<INGLUPageLayout> layouts = _PagesList[pageIndex];
                    // With caching, counting starts from the non-NGLU candidates; the NGLU share
                    // is then added from the XML estimate below.
                    nRet = GetNumberOfNonNGLULayouts(layouts);

                    List<ILayoutStyle> styles = GetLayoutStyles(layouts);

                    // How many NGLU layouts do we have?
                    int numNGLULayouts = 0;
                    if (0 < layouts.Count)
                    {
                        if (IsLayoutStyleNGLU(styles) || (styles.Count == 0 && 0 < nRet))
                        {
                            // NGLU layouts include the NGLU portion of the layouts. We need to 
                            // count this portion from the XML for the layout name provided.
                            // Note: This does not count any combination XML in this case, so
                            //       it's likely to undercount!
                            int pageIndx = _PageLayoutIndex[pageIndex];
                            string layoutName = layouts[pageIndx].Title;

                            List<NGLUImage> nglulist = _ImagesList[pageIndex];
                            List<int> distributionList = GetDistributedList(nglulist.Count, 1);
                            List<string> gtKeyCodeList = GetGTKeyCodeList(nglulist, distributionList);

                            // Obtain the number of layouts greater than (GT) this amount in the XML file
                            int value = XmlCacheHelper.GetNumberofXMLLayoutsGT(layoutName, gtKeyCodeList[0], nglulist.Count);
                            if (0 < value)
                            {
                                numNGLULayouts = value;
                            }
                        }
                    }

                    // How many styles do we have of each NGLU type?
                    List<int> styleNums = new List<int>();
                    // styleNums gets one candidate count per NGLU style and one for candidates
                    // with no style; non-NGLU styles add nothing.
                    if (styles != null && 0 < styles.Count)
                    {
                        int numberOfLayoutsForStyle = 0;
                        for (int index = 0; index < styles.Count; index++)
                        {
                            ILayoutStyle style = styles[index];
                            if (style == null)
                            {
                                numberOfLayoutsForStyle = 0;
                                for (int ps = 0; ps < layouts.Count; ps++)
                                {
                                    if (layouts[ps].LayoutStyle == null)
                                        numberOfLayoutsForStyle += 1;
                                }
                                styleNums.Add(numberOfLayoutsForStyle);
                            }
                            else
                            {
                                if (style.LayoutAlgorithm == LayoutAlgorithm.NGLU)
                                {
                                    numberOfLayoutsForStyle = 0;
                                    for (int ps = 0; ps < layouts.Count; ps++)
                                    {
                                        if ((layouts[ps].LayoutStyle != null) &&
                                            (!string.IsNullOrEmpty(layouts[ps].LayoutStyle.StyleId) && 
                                            (!string.IsNullOrEmpty(style.StyleId) )) && 
                                            (layouts[ps].LayoutStyle.StyleId.CompareTo(style.StyleId) == 0))
                                        {
                                            numberOfLayoutsForStyle += 1;
                                        }
                                    }
                                    styleNums.Add(numberOfLayoutsForStyle);
                                }
                            }
                        }
                    }

                    // Now, are there less NGLU layouts than smaller layout styles types?
                    for (int index = 0; index < styleNums.Count; index++)
                    {
                        // The XML estimate is added once, as soon as it reaches any one entry of
                        // styleNums. Example: 2 non-NGLU and 4 NGLU-style candidates with an
                        // estimate of 10 give styleNums 4 and 0, so 10 is added for 12; with an
                        // estimate of 0 the null-style entry 0 still matches, nRet stays 2 and the
                        // floor below lifts it to 6.
                        if (numNGLULayouts >= styleNums[index])
                        {
                            nRet += numNGLULayouts;
                            break;
                        }
                    }
                }

                // The result never drops below the number of candidates already present for the
                // page.
                if (nRet < _PagesList[pageIndex].Count)
                {
                    nRet = _PagesList[pageIndex].Count;
                }
            }

            return nRet;
        }

        /// <summary>
        /// Returns the selected layout without changing the selection; null for an invalid page or
        /// a page with no candidates.
        /// </summary>
        public INGLUPageLayout GetPageLayout(int pageIndex)
        {
            INGLUPageLayout pageLayout = null;

            if ((_PagesList.Count > pageIndex) && (0 <= pageIndex))
            {
                List<INGLUPageLayout> layoutList = _PagesList[pageIndex];
                if (0 < layoutList.Count)
                {
                    pageLayout = layoutList[_PageLayoutIndex[pageIndex]];
                }
            }

            if (pageLayout != null)
            {
                string title = pageLayout.Title;
                Log.LogDebug("NGLULayoutSelector:GetPageLayout - layout is : " + title);                
            }
            else
            {
                Log.LogDebug("NGLULayoutSelector:GetPageLayout - layout is null, pageIndex is " + pageIndex);
            }

            return pageLayout;            
        }

        public int GetPageLayoutIndex(int pageIndex)
        {
            // No range check: an invalid pageIndex throws from the list indexer.
            return _PageLayoutIndex[pageIndex];
        }

        public string GetPageLayoutTitle(int pageIndex)
        {
            // Null for an invalid page or a page with no candidates.
            string title = null;

            if ((_PagesList.Count > pageIndex) && (0 <= pageIndex))
            {
                List<INGLUPageLayout> layoutList = _PagesList[pageIndex];
                if(0 < layoutList.Count)
                {
                    title = layoutList[_PageLayoutIndex[pageIndex]].Title;
                }
            }
            return title;
        }

        /// <summary>
        /// Returns the candidate at layoutIndex and makes it the page's selected layout; an
        /// out-of-range layoutIndex returns null and leaves the selection unchanged.
        /// </summary>
        public INGLUPageLayout GetPageLayout(int pageIndex, int layoutIndex)
        {
            INGLUPageLayout pageLayout = null;

            if ((_PagesList.Count > pageIndex) && (0 <= pageIndex))
            {
                List<INGLUPageLayout> layoutList = _PagesList[pageIndex];
                List<NGLUImage> nglulist = _ImagesList[pageIndex];
                int nNumLayouts = layoutList.Count;
                // With caching and lazy layout, and only when the first candidate uses an NGLU
                // style, the expected count is taken from the XML for the first candidate's title.
                if (_useCaching && _lazyLayout)
                {
                    // We do this here and not in the above if condition so that we only incur the cost of initializing these variables in
                    // the event that they are needed for caching.
                    if ((0 < nNumLayouts) && (layoutList[0].LayoutStyle != null) &&
                        (layoutList[0].LayoutStyle.LayoutAlgorithm == LayoutAlgorithm.NGLU))
                    {
                        List<int> distributionList = GetDistributedList(nglulist.Count, 1);
                        List<string> gtKeyCodeList = GetGTKeyCodeList(nglulist, distributionList);
                        nNumLayouts = XmlCacheHelper.GetNumberofXMLLayoutsGT(layoutList[0].Title, gtKeyCodeList[0], nglulist.Count);
                    }  
                }
                
                // Get Previous and next only if they are not already generated.
                if (layoutList.Count < nNumLayouts)
                {
                    // These calls come before the index check, so a layoutIndex past the current
                    // count can still succeed if they add candidates to the list.
                    GetPreviousPageLayout(pageIndex);
                    GetNextPageLayout(pageIndex);
                }

                if ((layoutList.Count > layoutIndex) && (0 <= layoutIndex))
                {
                    pageLayout = layoutList[layoutIndex];
                    // Selecting by index is a side effect of this getter; later calls to
                    // GetPageLayout(pageIndex) return this layout.
                    _PageLayoutIndex[pageIndex] = layoutIndex;
                }
            }

            if (pageLayout != null)
            {
                string title = pageLayout.Title;
                Log.LogDebug("NGLULayoutSelector:GetPageLayout - layout is : " + title);                
            }
            else
            {
                Log.LogDebug("NGLULayoutSelector:GetPageLayout - layout is null, layoutIndex is " + layoutIndex);
            }

            return pageLayout;            
        }

        public INGLUPageLayout GetPageLayout(int pageIndex, string title)
        {
            INGLUPageLayout pageLayout = null;

            if ((_PagesList.Count > pageIndex) && (0 <= pageIndex))
            {
                List<INGLUPageLayout> layoutList = _PagesList[pageIndex];
                List<NGLUImage> nglulist = _ImagesList[pageIndex];
                
                int nNumLayouts = layoutList.Count;
                // Here the XML lookup uses the requested title and runs regardless of the first
                // candidate's style.
                if (_useCaching && _lazyLayout)
                {
                    List<int> distributionList = GetDistributedList(nglulist.Count, 1);
                    List<string> gtKeyCodeList = GetGTKeyCodeList(nglulist, distributionList);
                    nNumLayouts = XmlCacheHelper.GetNumberofXMLLayoutsGT(title, gtKeyCodeList[0], nglulist.Count);
                }

                // Get Previous and next only if they are not already generated.
                if (layoutList.Count < nNumLayouts)
                {
                    GetPreviousPageLayout(pageIndex);
                    GetNextPageLayout(pageIndex);
                }

                for (int layoutIndex = 0; layoutIndex < layoutList.Count; layoutIndex++)
                {
                    // The first candidate whose title equals the requested one under
                    // culture-sensitive comparison becomes the selected layout.
                    if (layoutList[layoutIndex].Title.CompareTo(title) == 0)
                    {
                        pageLayout = layoutList[layoutIndex];
                        _PageLayoutIndex[pageIndex] = layoutIndex;
                        break;
                    }
                }
            }

            if (pageLayout != null)
            {
                string title1 = pageLayout.Title;
                Log.LogDebug("NGLULayoutSelector:GetPageLayout - layout is : " + title1);                
            }
            else
            {
                if ((_PagesList.Count > pageIndex) && (0 <= pageIndex))
                {
                    List<INGLUPageLayout> layoutList = _PagesList[pageIndex];
                    if((layoutList != null ) && (0 < layoutList.Count))
                    {
                        // When no title matches on a valid page, the first candidate is returned,
                        // but _PageLayoutIndex is not updated, so the returned layout can differ
                        // from the one GetPageLayout(pageIndex) reports.
                        pageLayout = layoutList[0];
                    }
                    Log.LogDebug("NGLULayoutSelector:GetPageLayout - layout is null, title is " + title);
                }
            }

            return pageLayout;            
        }

        /// <summary>
        /// Title lookup without the XML count and neighbour-loading step and without a fallback: it
        /// returns null when the title is absent and updates the selection only on a match.
        /// </summary>
        public INGLUPageLayout GetPageSpecificLayout(int pageIndex, string title)
        {
            INGLUPageLayout pageLayout = null;

            if ((_PagesList.Count > pageIndex) && (0 <= pageIndex))
            {
                List<INGLUPageLayout> layoutList = _PagesList[pageIndex];
                for (int layoutIndex = 0; layoutIndex < layoutList.Count; layoutIndex++)
                {
                    if (layoutList[layoutIndex].Title.CompareTo(title) == 0)
                    {
                        pageLayout = layoutList[layoutIndex];
                        _PageLayoutIndex[pageIndex] = layoutIndex;
                        break;
                    }
                }
            }

            if (pageLayout != null ) 
            {
                Log.LogDebug("NGLULayoutSelector:GetPageSpecificLayout - layout is : " + pageLayout.Title);                
            }
            else
            {
                Log.LogDebug("NGLULayoutSelector:GetPageSpecificLayout - layout is null, title is " + title);
            }

            return pageLayout;            
        }
    }
}
