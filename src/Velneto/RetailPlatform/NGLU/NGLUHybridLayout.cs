/*
 * Builds a single page layout from a canvas's list of XML regions. Each region is handled as a
 * plain single-image region or, when it declares both a minimum and a maximum frame count above
 * zero, as a strip that tiles several images. GetHybridLayout first splits the images left over
 * after one per plain region evenly across the strips using GetDistributedStripList. It then walks
 * the regions in their XML order and builds a temporary NGLUPageLayout or NGLUTileLayout for each,
 * handing out images in order. Finally it copies every produced region into one combined layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.Styles;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.NGLU
{
    /// <summary>
    /// Layout that combines plain regions and tiled strip regions on one page; the base scoring and
    /// image-size hooks are overridden to do nothing here.
    /// </summary>
    public class NGLUHybridLayout : NGLUBaseLayout
    {
        /// <summary>
        /// Stores the style used by the base layout; page size, margins and gutter come from
        /// inherited state set elsewhere.
        /// </summary>
        public NGLUHybridLayout(ILayoutStyle style)
        {
            this._layoutStyle = style;
        }

        public override void CalculateScore()
        {
        }

        public override void CalculateImageSize(bool IsLeftMargin, bool SuperGlue = true)
        {
        }

        /// <summary>
        /// Returns null unless the page has at least one canvas region. Images and their text-box
        /// lists are consumed in parallel, by index, in region order, so both lists must hold at
        /// least as many entries as the regions and strips request.
        /// </summary>
        public INGLUPageLayout GetHybridLayout(NGLUXMLPage xmlPage, ref List<NGLUImage> imageList, ref List<List<NGLUTextBox>> TextBoxList, ILayoutStyle style, NGLUTemplateRootNode aspectNode)
        {
            NGLUPageLayout layout = null;
            if (xmlPage != null && xmlPage.Canvas.Region != null && xmlPage.Canvas.Region.Length > 0)
            {
                layout = new NGLUPageLayout(xmlPage, style);
                layout.SetLayoutMargin(_MarginLeft, _MarginTop, _MarginRight, _MarginBottom, false);
                if (!double.IsNaN(this.Gutter))
                {
                    layout.Gutter = this.Gutter;
                }
                // Under EvenFit full bleed with exactly one image, the combined layout drops its
                // margin entirely.
                if ((style != null) && (style.FullBleedType == FullBleedType.EvenFit) && (imageList.Count == 1))
                {
                    layout.HasMargin = false;
                    layout.Margin = 0;
                }
                layout.HorizontalGutter = this.Gutter;
                layout.VerticalGutter = this.Gutter;
                layout.CalculateDefaultLayoutMargin = base.CalculateDefaultLayoutMargin;
                // Style gutters are fractions of the page: for example HorizontalGutter 0.02 on
                // height 1000 gives 20, VerticalGutter 0.01 on width 800 gives 8, and Gutter
                // becomes their mean, 14.
                if (null != style)
                {
                    layout.Gutter = (style.HorizontalGutter * this._PageHeight + style.VerticalGutter * this._PageWidth) / 2;
                    layout.HorizontalGutter = style.HorizontalGutter * this._PageHeight;
                    layout.VerticalGutter = style.VerticalGutter * this._PageWidth;
                }
                layout.PageHeight = this._PageHeight;
                layout.PageWidth = this._PageWidth;
                layout.Title = xmlPage.Title;
                layout.SetPageSize(xmlPage.Canvas);

                List<NGLUCanvasRegion> SingleRegionList = new List<NGLUCanvasRegion>();
                List<NGLUCanvasRegion> MultiRegionList = new List<NGLUCanvasRegion>();

                // A region counts as a strip only when both frame limits are positive; a region
                // with just one of them set is treated as a plain region.
                foreach (NGLUCanvasRegion Region in xmlPage.Canvas.Region)
                {
                    if ((0 < Region.MininumNumberOfFrames) && (0 < Region.MaximumNumberOfFrames))
                    {
                        MultiRegionList.Add(Region);
                    }
                    else
                    {
                        SingleRegionList.Add(Region);
                    }
                }

                // Each plain region takes exactly one image, so the rest are shared among strips;
                // for example 9 images with 2 plain regions leave 7 for the strips.
                int remainingInputs = imageList.Count - SingleRegionList.Count;
                List<int> distributedStripList = GetDistributedStripList(remainingInputs, MultiRegionList.Count);
                int usedImgIndex = 0;
                int xmlStripIndex = 0;

                // Iterates in XML order so that images are assigned in the same sequence as the
                // regions appear, interleaving plain regions and strips.
                for (int rIdx = 0; rIdx < xmlPage.Canvas.Region.Length; ++rIdx)
                {
                    NGLUCanvasRegion curRegion = xmlPage.Canvas.Region[rIdx];
                    if (!((0 < curRegion.MininumNumberOfFrames) && (0 < curRegion.MaximumNumberOfFrames)))
                    {
                        List<NGLUCanvasRegion> requiredRegions = new List<NGLUCanvasRegion>();
                        requiredRegions.Add(curRegion);
                        // Each plain region gets its own throwaway page layout configured like the
                        // combined one, holding only that region, so it can place a single image
                        // independently.
                        NGLUPageLayout pageLayout = new NGLUPageLayout(xmlPage,style);
                        pageLayout.SetLayoutMargin(_MarginLeft, _MarginTop,
                        _MarginRight, _MarginBottom, false);
                        if (!double.IsNaN(this.Gutter))
                        {
                            pageLayout.Gutter = this.Gutter;
                        }
                        if ((style != null) && (style.FullBleedType == FullBleedType.EvenFit) && (imageList.Count == 1))
                        {
                            pageLayout.HasMargin = false;
                            pageLayout.Margin = 0;
                        }
                        pageLayout.HorizontalGutter = this.Gutter;
                        pageLayout.VerticalGutter = this.Gutter;
                        pageLayout.CalculateDefaultLayoutMargin = base.CalculateDefaultLayoutMargin;
                        if (null != style)
                        {
                            pageLayout.Gutter = (style.HorizontalGutter * this._PageHeight + style.VerticalGutter * this._PageWidth) / 2;
                            pageLayout.HorizontalGutter = style.HorizontalGutter * this._PageHeight;
                            pageLayout.VerticalGutter = style.VerticalGutter * this._PageWidth;
                        }
                        pageLayout.PageHeight = this._PageHeight;
                        pageLayout.PageWidth = this._PageWidth;
                        pageLayout.Title = xmlPage.Title;
                        pageLayout.AddRegions(requiredRegions.ToArray(), xmlPage);
                        pageLayout.SetPageSize(xmlPage.Canvas);
                        if (0 < pageLayout.GetNumberOfRegions())
                        {
                            // Takes the next single image and its matching text-box list;
                            // List.GetRange throws if no image is left at usedImgIndex.
                            pageLayout.AddImages(imageList.GetRange(usedImgIndex, 1).ToList(), TextBoxList.GetRange(usedImgIndex, 1).ToList());
                            usedImgIndex += 1;
                        }
                        if (0 < pageLayout.GetNumberOfRegions())
                        {
                            List<NGLURegion> RegionList = pageLayout.GetRegions;
                            List<NGLURegion> RegionListFinal = layout.GetRegions;

                            // Only the resulting regions are kept; the temporary layout itself is
                            // discarded.
                            for (int regionIdx = 0; regionIdx < RegionList.Count; ++regionIdx)
                            {
                                RegionListFinal.Add(RegionList[regionIdx]);
                            }
                        }
                    }
                    // Snapshot of how many images were consumed before this strip, used both as
                    // the strip's id seed and as the start of its image range.
                    int selectedImages = usedImgIndex;
                    if ((0 < curRegion.MininumNumberOfFrames) && (0 < curRegion.MaximumNumberOfFrames))
                    {
                        // Uses a clone of the style because the margin fields below are
                        // overwritten per strip and must not leak into the shared style.
                        NGLUTileLayout pageLayoutStrip = new NGLUTileLayout(style.Clone());
                        pageLayoutStrip.RegionIdSeed = selectedImages;
                        pageLayoutStrip.IsSinglePageProduct = IsSinglePageProduct;
                        NGLUCanvasRegion reg = curRegion;
                        if (reg != null)
                        {
                            // Margins are set so the tile area equals the region's rectangle: on a
                            // page 100 wide, a region at x 10 with width 60 gets left margin 10
                            // and right margin 30.
                            pageLayoutStrip.SetLayoutMargin(Convert.ToDouble(reg.XLoc), Convert.ToDouble(reg.YLoc),
                                    (this._PageWidth - Convert.ToDouble(reg.XLoc + reg.Width)),
                                    (this._PageHeight - Convert.ToDouble(reg.YLoc + reg.Height)),
                                    this._bUseCompositeMargin);
                            // The style's margin factors are zeroed and its absolute margins set
                            // to the same region-derived values passed to SetLayoutMargin.
                            pageLayoutStrip.LayoutStyle.LayoutMarginLeftFactor = 0;
                            pageLayoutStrip.LayoutStyle.LayoutMarginLeft = Convert.ToDouble(reg.XLoc);
                            pageLayoutStrip.LayoutStyle.LayoutMarginTopFactor = 0;
                            pageLayoutStrip.LayoutStyle.LayoutMarginTop = Convert.ToDouble(reg.YLoc);
                            pageLayoutStrip.LayoutStyle.LayoutMarginRightFactor = 0;
                            pageLayoutStrip.LayoutStyle.LayoutMarginRight = this._PageWidth - Convert.ToDouble(reg.XLoc + reg.Width);
                            pageLayoutStrip.LayoutStyle.LayoutMarginBottomFactor = 0;
                            pageLayoutStrip.LayoutStyle.LayoutMarginBottom = this._PageHeight - Convert.ToDouble(reg.YLoc + reg.Height);

                            pageLayoutStrip.HorizontalGutter = this.Gutter;
                            pageLayoutStrip.VerticalGutter = this.Gutter;

                            if (null != style)
                            {
                                // Strip gutters scale by the smaller page side for both
                                // directions, unlike the combined layout; on 800 by 1000 with
                                // fractions 0.02 and 0.01 this gives 16 and 8.
                                double unit = this._PageHeight;
                                if (this._PageWidth < this._PageHeight)
                                {
                                    unit = this._PageWidth;
                                }
                                pageLayoutStrip.Title = style.StyleId;
                                pageLayoutStrip.HorizontalGutter = style.HorizontalGutter * unit;
                                pageLayoutStrip.VerticalGutter = style.VerticalGutter * unit;
                            }
                        }
                        pageLayoutStrip.HasMargin = this.HasMargin;
                        pageLayoutStrip.Margin = this.Margin;
                        pageLayoutStrip.PageHeight = this._PageHeight;
                        pageLayoutStrip.PageWidth = this._PageWidth;
                        pageLayoutStrip.FitnessScore = 0;
                        // The tile area width is reduced by Margin only when HasMargin is set; the
                        // height is always the full page height.
                        pageLayoutStrip.SetPageSize((pageLayoutStrip.HasMargin ? (pageLayoutStrip.PageWidth - pageLayoutStrip.Margin) : pageLayoutStrip.PageWidth), this._PageHeight);

                        // xmlStripIndex matches the strip's position in MultiRegionList because
                        // both were filled by walking the same region array in order.
                        if (0 < imageList.Count)
                        {
                            pageLayoutStrip.AddImages(imageList.GetRange(selectedImages, distributedStripList[xmlStripIndex]), TextBoxList.GetRange(selectedImages, distributedStripList[xmlStripIndex]));
                            selectedImages += distributedStripList[xmlStripIndex];
                            usedImgIndex += distributedStripList[xmlStripIndex];
                        }
                        pageLayoutStrip.CalculateImageSize(false, false);
                        if (0 < pageLayoutStrip.GetNumberOfRegions())
                        {
                            // Rotation is applied after sizing so the tiled regions are turned as
                            // a group by the region's angle.
                            if (0 != Convert.ToDouble(reg.Rotation))
                            { pageLayoutStrip.RotateRegions(Convert.ToDouble(reg.Rotation)); }
                            List<NGLURegion> RegionList = pageLayoutStrip.GetRegions;
                            List<NGLURegion> RegionListFinal = layout.GetRegions;

                            for (int regionIdx = 0; regionIdx < RegionList.Count; ++regionIdx)
                            {
                                RegionListFinal.Add(RegionList[regionIdx]);
                            }
                        }
                        ++xmlStripIndex;
                    }
                }
                // Region ids are reversed once all plain and strip regions have been merged.
                layout.ReverseRegionIds();
            }
            return layout;
        }

        /// <summary>
        /// Splits remainingInputs as evenly as possible across numStrips using rounded cumulative
        /// boundaries; returns an empty list when numStrips is zero.
        /// </summary>
        private List<int> GetDistributedStripList(int remainingInputs, int numStrips)
        {
            List<int> numImagesForStrip = new List<int>();
            int sum = 0;
            for (int iStrip = 0; iStrip < numStrips; ++iStrip)
            {
                // Each count is the difference of two rounded boundaries, so for a non-negative
                // total the counts add up to exactly remainingInputs. For 7 images over 3 strips
                // the boundaries are 0, 2, 5, 7, giving [2, 3, 2].
                int stripImages = (((iStrip + 1) * remainingInputs + numStrips / 2) / numStrips) - ((iStrip * remainingInputs + numStrips / 2) / numStrips);
                sum += stripImages;
                numImagesForStrip.Add(stripImages);
            }

            return numImagesForStrip;
        }
    }
}
