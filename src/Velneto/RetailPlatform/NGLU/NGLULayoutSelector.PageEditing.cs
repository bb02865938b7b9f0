/*
 * Page-level editing entry points that normalise their arguments and hand off to the shared
 * internal routines. Each InsertPage and AddImageToPage overload that takes compound inputs splits
 * them into parallel arrays of images and text-box infos, gets item ids from GetProductItemIds,
 * and forwards them to InternalAddPage, InternalAddPageTitle or InternalAddImageToPage. The titled
 * InsertPage overloads that also take a style pick the titled path only when LayoutTitleID is
 * non-empty. DeletePage and MovePage edit the per-page collections _PagesList, _ImagesList,
 * _TextBoxList and _PageLayoutIndex together, so an entry at a given index in each refers to the
 * same page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.Styles;
using Velneto.RetailPlatform.TileLayout;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.NGLU
{
    public partial class NGLULayoutSelector : NGLUAlgorithm, INGLULayoutSelector, IPersistentObject
    {
        #region INGLULayoutSelector Methods

        #region Insert Pages
        /// <summary>
        /// Inserts a page at pageIndex built from the given products, with an optional style and no
        /// margin, always through the untitled InternalAddPage path.
        /// </summary>
        public bool InsertPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex, 
            ILayoutStyle style, bool isFullSpread = false)
        {
            // The projection keeps positions aligned: images[i] and textBoxLayoutInfos[i] both
            // come from productInputs[i], and a null productInputs leaves both arrays null rather
            // than empty.
            var images = productInputs == null
                ? null
                : productInputs.AsEnumerable().Select(x => x.ProductInputImage).ToArray();
            var textBoxLayoutInfos = productInputs == null
                ? null
                : productInputs.AsEnumerable().Select(y => y.TextBoxLayoutInfos).ToArray();

            // Item ids come from GetProductItemIds and are materialised to an array so all three
            // per-product arrays are handed over together.
            var itemIds = GetProductItemIds(productInputs).ToArray();
            return InternalAddPage(productInputs, images, textBoxLayoutInfos, 
                                   null, null, itemIds, 
                                   pageIndex, true, style, isFullSpread, null);
        }

        /// <summary>
        /// Title overload without a style: it always takes the titled path, forwarding a null style
        /// and a false full-spread flag, even when LayoutTitleID is null or empty.
        /// </summary>
        public bool InsertPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex, string LayoutTitleID)
        {
            var images = productInputs == null
                ? null
                : productInputs.AsEnumerable().Select(x => x.ProductInputImage).ToArray();
            var textBoxLayoutInfos = productInputs == null
                ? null
                : productInputs.AsEnumerable().Select(y => y.TextBoxLayoutInfos).ToArray();
            var itemIds = GetProductItemIds(productInputs).ToArray();

            return InternalAddPageTitle(productInputs, images, textBoxLayoutInfos, 
                                        null, null, itemIds, 
                                        pageIndex, true, LayoutTitleID, null, false, null);
        }

        /// <summary>
        /// Chooses between the untitled and titled paths by LayoutTitleID, so callers can pass an
        /// empty title to get plain style-based insertion.
        /// </summary>
        public bool InsertPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex, string LayoutTitleID,
                               ILayoutStyle style, bool isFullSpread = false)
        {
            var images = productInputs == null
                ? null
                : productInputs.AsEnumerable().Select(x => x.ProductInputImage).ToArray();
            var textBoxLayoutInfos = productInputs == null
                ? null
                : productInputs.AsEnumerable().Select(y => y.TextBoxLayoutInfos).ToArray();

            var itemIds = GetProductItemIds(productInputs).ToArray();

            // With a null or empty title this call matches what the style-only overload would make
            // for the same products, style and full-spread flag.
            if (string.IsNullOrEmpty(LayoutTitleID))
            {
                return InternalAddPage(productInputs, images, textBoxLayoutInfos,
                    null, null, itemIds,
                    pageIndex, true, style, isFullSpread, null);
            }

            return InternalAddPageTitle(productInputs, images, textBoxLayoutInfos,
                null, null, itemIds,
                pageIndex, true, LayoutTitleID, style, isFullSpread, null);
        }
        /// <summary>
        /// Full-spread overload without a style: null is forwarded as the style and the margin is
        /// passed through, defaulting to null.
        /// </summary>
        public bool InsertPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex, bool isFullSpread, Roi margin = null)
        {
            var images = productInputs == null
                ? null
                : productInputs.AsEnumerable().Select(x => x.ProductInputImage).ToArray();
            var textBoxLayoutInfos = productInputs == null
                ? null
                : productInputs.AsEnumerable().Select(y => y.TextBoxLayoutInfos).ToArray();

            var itemIds = GetProductItemIds(productInputs).ToArray();
            return InternalAddPage(productInputs, images, textBoxLayoutInfos, 
                                   null, null, itemIds, 
                                   pageIndex, true, null, isFullSpread, margin);
        }

        /// <summary>
        /// A call with exactly four arguments binds to the first overload, which needs no default
        /// value, so this one is reached only when a margin is passed.
        /// </summary>
        public bool InsertPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex, 
            ILayoutStyle style, bool isFullSpread, Roi margin = null)
        {
            var images = productInputs == null
                ? null
                : productInputs.AsEnumerable().Select(x => x.ProductInputImage).ToArray();
            var textBoxLayoutInfos = productInputs == null
                ? null
                : productInputs.AsEnumerable().Select(y => y.TextBoxLayoutInfos).ToArray();

            var itemIds = GetProductItemIds(productInputs).ToArray();
            return InternalAddPage(productInputs, images, textBoxLayoutInfos, 
                                   null, null, itemIds, pageIndex,
                                   true, style, isFullSpread, margin);
        }

        /// <summary>
        /// Titled variant that also forwards a margin; the title test mirrors the one in the
        /// overload above.
        /// </summary>
        public bool InsertPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex,
            string LayoutTitleID, ILayoutStyle style, bool isFullSpread, Roi margin = null)
        {
            var images = productInputs == null
                ? null
                : productInputs.AsEnumerable().Select(x => x.ProductInputImage).ToArray();
            var textBoxLayoutInfos = productInputs == null
                ? null
                : productInputs.AsEnumerable().Select(y => y.TextBoxLayoutInfos).ToArray();

            var itemIds = GetProductItemIds(productInputs).ToArray();

            if (string.IsNullOrEmpty(LayoutTitleID))
            {
                return InternalAddPage(productInputs, images, textBoxLayoutInfos,
                    null, null, itemIds,
                    pageIndex, true, style, isFullSpread, margin);
            }

            return InternalAddPageTitle(productInputs, images, textBoxLayoutInfos,
                null, null, itemIds,
                pageIndex, true, LayoutTitleID, style, isFullSpread, margin);
        }

        #endregion

        #region Delete/Move Pages

        /// <summary>
        /// Removes a page from every per-page list. pageIndex is not range-checked against
        /// _PagesList, _ImagesList or _PageLayoutIndex, so an invalid index throws from the list
        /// indexer instead of returning false.
        /// </summary>
        public bool DeletePage(int pageIndex)
        {
            List<INGLUPageLayout> pageList = _PagesList[pageIndex];
            _PagesList.Remove(pageList);
            // The removed list is cleared after removal, so any caller still holding a reference
            // to it sees it empty.
            pageList.Clear();

            List<NGLUImage> imgList = _ImagesList[pageIndex];
            _ImagesList.Remove(imgList);
            imgList.Clear();

            // The text-box list may be null or shorter than the page list, so it is touched only
            // when it has an entry for this page.
            if (_TextBoxList != null && pageIndex < _TextBoxList.Count)
            {
                List<List<NGLUTextBox>> textboxList = _TextBoxList[pageIndex];
                if (textboxList != null && 0 < textboxList.Count)
                {
                    // Inner text-box lists are emptied before the outer list that holds them.
                    for (int ii = 0; ii < textboxList.Count; ii++)
                    {
                        textboxList[ii].Clear();
                    }
                    textboxList.Clear();
                }
                _TextBoxList.Remove(textboxList);
                    
            }

            // _PageLayoutIndex holds one selected-layout index per page; removing this entry
            // shifts later pages' selections down together with their pages.
            _PageLayoutIndex.RemoveAt(pageIndex);

            // Returns true unconditionally; an invalid index surfaces as an exception, not as
            // false.
            return true;
        }

        /// <summary>
        /// Moves one page, with its images, text boxes and selected-layout index, from
        /// pageFromIndex to pageToIndex; any out-of-range index returns false and changes nothing.
        /// </summary>
        public bool MovePage(int pageFromIndex, int pageToIndex)
        {
            var rc = false;

            if (_PagesList.Count > pageFromIndex
                && 0 <= pageFromIndex
                && _PagesList.Count > pageToIndex
                && 0 <= pageToIndex)
            {
                // Moving a page onto its own index counts as success with no change.
                if (pageFromIndex == pageToIndex)
                {
                    return true;
                }

                List<INGLUPageLayout> mover = _PagesList[pageFromIndex];
                // Removing first shortens the list by one, so Insert at pageToIndex leaves the
                // page at that final index. Example: pages A B C D, moving 0 to 2, become B C D
                // after Remove, then B C A D, with A at index 2.
                _PagesList.Remove(mover);
                _PagesList.Insert(pageToIndex, mover);

                List<NGLUImage> imgMover = _ImagesList[pageFromIndex];
                _ImagesList.Remove(imgMover);
                _ImagesList.Insert(pageToIndex, imgMover);

                // Text boxes move only when both indices fall inside _TextBoxList; otherwise that
                // list is left as is while the other lists move.
                if (_TextBoxList != null && pageFromIndex < _TextBoxList.Count && pageToIndex < _TextBoxList.Count)
                {
                    List<List<NGLUTextBox>> textboxMover = _TextBoxList[pageFromIndex];
                    _TextBoxList.Remove(textboxMover);
                    _TextBoxList.Insert(pageToIndex, textboxMover);
                }

                // The page's selected-layout index travels with it, so each page keeps its current
                // layout choice after the move.
                int layoutIdMover = _PageLayoutIndex[pageFromIndex];
                _PageLayoutIndex.RemoveAt(pageFromIndex);
                _PageLayoutIndex.Insert(pageToIndex, layoutIdMover);

                rc = true;
            }

            return rc;
        }
        #endregion

        #region Add Image to page

        /// <summary>
        /// Source-based add: only sources and edits are given, with no compound inputs, item ids,
        /// margin or style.
        /// </summary>
        public bool AddImageToPage(ISource[] sources, ProductEdits[] productEdits, int pageIndex)
        {
            return InternalAddImageToPage(null, null, null, sources, productEdits, null, pageIndex, null, null);
        }

        public bool AddImageToPage(ISource[] sources, ProductEdits[] productEdits, string[] productItemIds, int pageIndex)
        {
            return InternalAddImageToPage(null, null, null, sources, productEdits, productItemIds, pageIndex, null, null);
        }

        /// <summary>
        /// Item ids are each image's UniqueID, in input order; a null array forwards null ids.
        /// </summary>
        public bool AddImageToPage(IProductInputImage[] productInputImages, int pageIndex)
        {
            var itemIds = productInputImages == null
                ? null
                : (from productInputImage in productInputImages.ToList()
                   select productInputImage.UniqueID).ToArray();

            return InternalAddImageToPage(null, productInputImages, null, null, null, itemIds, pageIndex, null, null);
        }

        /// <summary>
        /// Compound inputs are split into parallel image and text-box arrays as in InsertPage;
        /// neither margin nor style is forwarded.
        /// </summary>
        public bool AddImageToPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex)
        {
            var images = productInputs == null
                ? null
                : productInputs.AsEnumerable().Select(x => x.ProductInputImage).ToArray();
            var textBoxLayoutInfos = productInputs == null
                ? null
                : productInputs.AsEnumerable().Select(y => y.TextBoxLayoutInfos).ToArray();

            var itemIds = GetProductItemIds(productInputs).ToArray();
            return InternalAddImageToPage(productInputs, images, textBoxLayoutInfos, null, null, itemIds, pageIndex, null, null);
        }

        /// <summary>
        /// Style-only variant; a three-argument call binds here rather than to the next overload,
        /// because this one needs no default value.
        /// </summary>
        public bool AddImageToPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex, ILayoutStyle style)
        {
            var images = productInputs == null
                ? null
                : productInputs.AsEnumerable().Select(x => x.ProductInputImage).ToArray();
            var textBoxLayoutInfos = productInputs == null
                ? null
                : productInputs.AsEnumerable().Select(y => y.TextBoxLayoutInfos).ToArray();

            var itemIds = GetProductItemIds(productInputs).ToArray();
            return InternalAddImageToPage(productInputs, images, textBoxLayoutInfos, null, null, itemIds, pageIndex, null, style);
        }
        /// <summary>
        /// InternalAddImageToPage takes margin before style, the reverse of this signature's order,
        /// so the two are swapped in the forwarding call.
        /// </summary>
        public bool AddImageToPage(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex, ILayoutStyle style, Roi margin = null)
        {
            var images = productInputs == null
                ? null
                : productInputs.AsEnumerable().Select(x => x.ProductInputImage).ToArray();
            var textBoxLayoutInfos = productInputs == null
                ? null
                : productInputs.AsEnumerable().Select(y => y.TextBoxLayoutInfos).ToArray();

            var itemIds = GetProductItemIds(productInputs).ToArray();
            return InternalAddImageToPage(productInputs, images, textBoxLayoutInfos, null, null, itemIds, pageIndex, margin, style);
        }
        #endregion
        #endregion
    }
}
