/*
 * Merges two to four sub-layouts, one picked by LayoutIndex from each candidate list, into one
 * page layout: side by side, stacked, or in a two-by-two grid, chosen by the template node's row
 * and column counts. When both counts are zero and no multi-input case matches, the first list's
 * layout is returned without merging. For each piece, GetCompositeLayout resizes it with
 * OptimizeHeight or OptimizeWidth, moves it to the origin with ZeroShift, places it past the
 * earlier pieces with ShiftRightDown, and appends its regions to the first piece with AddToBase.
 * The result then gets page size, style, margins and the gutters saved on this instance.
 * VerifyLayout, backed by EdgeCheck and the corner-region finders, decides whether it is returned.
 * Sub-layouts are changed in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Velneto.RetailPlatform.Styles;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using System.Diagnostics;

namespace Velneto.RetailPlatform.NGLU
{
    /// <summary>
    /// Gutter, HorizontalGutter and VerticalGutter on this instance carry values between the steps
    /// of GetCompositeLayout, so two calls running at once on one instance would overwrite each
    /// other's saved gutters.
    /// </summary>
    public class NGLUCompositeLayout : NGLUBaseLayout
    {
        /// <summary>
        /// Area ratio that a merged layout must exceed in VerifyLayout when the aspect check
        /// applies. Zero means not loaded yet: the first VerifyLayout reads it from configuration,
        /// with a default of 0.6. Because the field is static, the value is shared by every
        /// instance. A configured value of 0 would make it be read again on each call.
        /// </summary>
        static double _compositeAreaTolerance = 0;


        /// <summary>
        /// Keeps the style in the inherited _layoutStyle field; the page size, canvas size, margins
        /// and gutters used by GetCompositeLayout come from inherited members, not from this
        /// constructor.
        /// </summary>
        public NGLUCompositeLayout(ILayoutStyle style)
        {
            _layoutStyle = style;
        }

        public override void CalculateScore()
        {
        }


        public override void CalculateImageSize(bool IsLeftMargin, bool SuperGlue = true)
        {
        }

        /// <summary>
        /// Classifies each (width, height) point as portrait when X is less than Y and otherwise as
        /// landscape, so a square counts as landscape, and returns the share held by the larger
        /// group. Example: three points, two of them portrait, give portraitCount 2 and a rate of
        /// 2/3, about 0.667. A null list returns 0 and leaves portraitCount as the caller set it.
        /// GetCompositeLayout only uses the ref count.
        /// </summary>
        private double GetImageSimilarity(List<PointF> geometryList, ref int portraitCount)
        {
            double similarityRate = 0;
            // An empty but non-null list divides 0 by 0 in double arithmetic and returns NaN; the
            // only caller passes the list only when it has entries.
            if (geometryList != null)
            {
                // Counters are doubles, so the division below gives a fraction rather than integer
                // division's 0.
                double countH = 0;
                double countPortrait = 0;
                foreach (PointF geometry in geometryList)
                {
                    if (geometry.X < geometry.Y)
                    {
                        countPortrait++;
                    }
                    else
                    {
                        countH++;
                    }
                }
                // Set before the comparison, so the caller gets the portrait count whichever group
                // wins.
                portraitCount = (int)countPortrait;
                // A tie takes the else branch and returns the landscape share; with equal counts
                // both shares are 0.5 anyway.
                if (countPortrait > countH)
                {
                    similarityRate = countPortrait / geometryList.Count;
                }
                else
                {
                    similarityRate = countH / geometryList.Count;
                }
            }
            return similarityRate;
        }

        /// <summary>
        /// Flattens every candidate layout in every list and reads ImageWidth and ImageHeight from
        /// each region whose object is an NGLUImage carrying both attributes. It returns those
        /// sizes as points, X being the width and Y the height. portraitCount becomes the number of
        /// those images with width below height, counted across all candidates rather than only the
        /// ones GetCompositeLayout later selects. It is left untouched when the lists are null or
        /// flatten to nothing.
        /// </summary>
        private List<PointF> GetImageSimilarity(List<List<INGLUPageLayout>> pageList, ref int portraitCount)
        {
            List<PointF> geometryList = new List<PointF>();
            if (pageList != null)
            {
                // All candidates of all slots end up in one list, so region order follows list
                // order and then candidate order.
                List<INGLUPageLayout> pageLayouts = pageList.SelectMany(x => x).ToList();
                if (pageLayouts != null && 0 < pageLayouts.Count)
                {
                    double countH = 0;
                    double countPortrait = 0;
                    foreach (INGLUPageLayout layout in pageLayouts)
                    {
                        for (int regionIndex = 0; regionIndex < layout.GetNumberOfRegions(); regionIndex++)
                        {
                            INGLURegion region = layout.GetRegion(regionIndex);
                            if (region != null)
                            {
                                // The as-cast yields null for region objects that are not
                                // NGLUImage, so such regions are skipped without an exception.
                                NGLUImage image = region.GetMyObject() as NGLUImage;
                                if (image != null && image.HasAttribute("ImageWidth") &&
                                    image.HasAttribute("ImageHeight"))
                                {
                                    // The attribute values are unboxed straight to double, so they
                                    // must be stored as double; a boxed float or int would throw
                                    // InvalidCastException.
                                    double width = (double)image.GetAttribute("ImageWidth");
                                    double height = (double)image.GetAttribute("ImageHeight");
                                    // Sizes are narrowed to float to fit PointF.
                                    geometryList.Add(new PointF((float)width, (float)height));
                                    // Equal width and height count as landscape, as in the other
                                    // overload.
                                    if (width < height)
                                    {
                                        countPortrait++;
                                    }
                                    else
                                    {
                                        countH++;
                                    }
                                }
                            }

                        }
                    }
                    portraitCount = (int)countPortrait;
                }
            }

            return geometryList;

        }


        

        /// <summary>
        /// Builds the composite for one combination of candidates. LayoutIndex must be a valid
        /// index in every list that is reached, since only non-emptiness is checked before
        /// layouts[LayoutIndex]. Each picked item must also be an NGLUPageLayout, or the cast
        /// throws. The first picked sub-layout is modified and returned as the result. Null is
        /// returned when the inputs are null, when no branch matches the list count and
        /// aspectNode's rows and columns, or when the acceptance test rejects the merge.
        /// </summary>
        public INGLUPageLayout GetCompositeLayout(List<List<INGLUPageLayout>> pageLayoutLists, 
                ILayoutStyle style, NGLUTemplateRootNode aspectNode, int LayoutIndex, 
                Roi margin)
        {
            // Stays null unless the acceptance test of one branch assigns the merged layout.
            INGLUPageLayout compositeLayout = null;

            // Margin values read from the sub-layouts with GetLayoutMargin. They are applied to
            // the result twice: once through the style-less fallback, which skips them if any of
            // the four equals -1, and once more, unconditionally, with _bUseCompositeMargin.
            double ldm, tdm, rdm, bdm;
            ldm = tdm = rdm = bdm = 0.0;
            // Despite the b prefix these are strings: sub-layout titles joined with commas, later
            // given to the composite as its Title. For example, two side-by-side layouts titled A
            // and B give "A,B".
            string bIsLeftRight = "", bIsTopDown = "";
            // Set to false only when the merged layout ends up with no regions; the two-up row
            // branch and the single-layout branch then return that empty layout instead of null.
            bool isValid = true;
            // Runs on every call with the inherited page size, before any input check, so it also
            // runs when null is returned.
            CalculateDefaultMargin(_PageWidth, _PageHeight);
            if (pageLayoutLists != null && aspectNode != null)
            {
                // Two inputs: one row places them side by side and one column stacks them; any
                // other row and column counts fall through with null.
                if (pageLayoutLists.Count == 2)
                {
                    // One row: the pieces are joined left to right.
                    if (aspectNode.NumberRows == 1)
                    {
                        List<INGLUPageLayout> layouts = pageLayoutLists[0];
                        if (layouts != null && 0 < layouts.Count)
                        {
                            // In this branch only the first list's layout supplies margins and
                            // gutters; the second layout's are never read.
                            NGLUPageLayout firstLayout = (NGLUPageLayout)layouts[LayoutIndex];
                            if (firstLayout != null)
                            {
                                firstLayout.GetLayoutMargin(ref ldm, ref tdm, ref rdm, ref bdm);
                                // Saved on this instance so that, after resizing and merging, the
                                // result can be given the first layout's gutter values whatever
                                // those steps leave on the layout.
                                this.Gutter = firstLayout.Gutter;
                                this.HorizontalGutter = firstLayout.HorizontalGutter;
                                this.VerticalGutter = firstLayout.VerticalGutter;

                                layouts = pageLayoutLists[1];
                                if (layouts != null && 0 < layouts.Count)
                                {
                                    NGLUPageLayout secondLayout = (NGLUPageLayout)layouts[LayoutIndex];
                                    if (secondLayout != null)
                                    {
                                        bIsLeftRight += firstLayout.Title + ",";
                                        bIsLeftRight += secondLayout.Title;

                                        // We know how layout was put together on its parent template
                                        bool bTrySuperGlue = false;

                                        // Supergluing is tried only for a full-spread page whose
                                        // template has exactly two inputs; every other two-up row
                                        // takes the OptimizeHeight path below.
                                        if (aspectNode.TotalNumberOfInputs == 2 && this.IsFullSpread)
                                        {
                                            int portraitCount = 0;
                                            // Template geometry decides orientation when it has
                                            // entries; otherwise image sizes from the candidate
                                            // layouts are used. Both overloads are called only for
                                            // portraitCount, and their return values are dropped.
                                            if (0 < aspectNode.Geometry.Count)
                                            {
                                                // When poster templates is enabled, canvas size might not equal to layout size,
                                                // We should apply layout size on super glue based on the type of layout ,check if both of them are landscape or portrait.
                                                GetImageSimilarity(aspectNode.Geometry, ref portraitCount);
                                            }
                                            else
                                            {
                                                GetImageSimilarity(pageLayoutLists, ref portraitCount);
                                            }
                                            // Supergluing needs every counted item to be portrait.
                                            // Example with template geometry (2,3) and (2,3): both
                                            // have X below Y, so portraitCount is 2, which equals
                                            // TotalNumberOfInputs 2, and supergluing is tried.
                                            // Geometry (3,2) and (2,3) gives 1, so the other path
                                            // is taken.
                                            if (portraitCount == aspectNode.TotalNumberOfInputs)
                                            {
                                                bTrySuperGlue = true;
                                            }
                                        }
                                        if (bTrySuperGlue)
                                        {
                                            // Image sizes are recomputed on each half, with
                                            // IsLeftMargin false, before the halves are joined.
                                            firstLayout.CalculateImageSize(false);
                                            secondLayout.CalculateImageSize(false);
                                            //SuperGlue merges these layouts back together
                                            ZeroShift(ref secondLayout, false, false, firstLayout.PageWidth);
                                            firstLayout.PageWidth = _PageWidth;
                                            // Moves the second layout's regions into the first and
                                            // renumbers RegionID over the whole list.
                                            AddToBase(ref firstLayout, ref secondLayout);
                                            firstLayout.SaveLayoutToFolder("pfirstLayout_AddToBase");
                                        }
                                        else
                                        {
                                            // Single doubleprint and ganged HDproduct composite retaining their individual image sizes
                                            firstLayout.IsSinglePageProduct = true;
                                            secondLayout.IsSinglePageProduct = true;

                                            // Each half is resized against a page four canvases
                                            // wide and one page tall, then moved so its bounding
                                            // box starts at 0,0. Both halves must be at the origin
                                            // before ShiftRightDown adds the first box's right
                                            // edge.
                                            OptimizeHeight(ref firstLayout);
                                            ZeroShift(ref firstLayout, true, true);

                                            firstLayout.SaveLayoutToFolder("pfirstLayout_OptimizeHeight");

                                            OptimizeHeight(ref secondLayout);
                                            ZeroShift(ref secondLayout, true, true);
                                            
                                            secondLayout.SaveLayoutToFolder("pSecondLayout_ZeroShift");

                                            // Places the second layout to the right of the first.
                                            // Every X grows by the first box's right edge plus the
                                            // first layout's Gutter, or by the default gutter when
                                            // Gutter is NaN. Example: a first box from X 0, 4.5
                                            // wide, with Gutter 0.1 moves a region at X 0 to 4.6.
                                            RectangleF firstBB = ShiftRightDown(ref firstLayout, ref secondLayout, true, false);

                                            // Add it to the first one
                                            AddToBase(ref firstLayout, ref secondLayout);
                                        }
                                        firstLayout.SaveLayoutToFolder("AddToBase_pfirstLayout_pSecondLayout");
                                        
                                        #region Process result
                                        firstLayout.NGLUXMLPage = null;
                                        // Writes back the gutters saved from the first sub-layout
                                        // at the start of this branch.
                                        firstLayout.Gutter = this.Gutter;
                                        firstLayout.HorizontalGutter = this.HorizontalGutter;
                                        firstLayout.VerticalGutter = this.VerticalGutter;

                                        // A supplied style takes precedence. Only without one are
                                        // the saved margins applied here, and then only if none of
                                        // the four equals -1.
                                        if (null != style)
                                        {
                                            firstLayout.SetLayoutStyle(style);
                                        }
                                        else if (-1 != ldm && -1 != tdm && -1 != rdm && -1 != bdm)
                                        {
                                            firstLayout.SetLayoutMargin(ldm, tdm, rdm, bdm, false);
                                        }

                                        // #40932, the page width should be same as _PageWidth so that caller function can get the right page size.
                                        if (IsFullSpread)
                                        {
                                            // A full spread keeps the whole page width and gets no
                                            // margin. Otherwise the page size loses the inherited
                                            // Margin, which is also copied to the result. Example:
                                            // _PageWidth 12 and Margin 0.5 give a page size 11.5
                                            // wide.
                                            firstLayout.SetPageSize(_PageWidth, _PageHeight);
                                            firstLayout.Margin = 0;
                                        }
                                        else
                                        {
                                            firstLayout.SetPageSize(_PageWidth - Margin, _PageHeight);
                                            firstLayout.Margin = Margin;
                                        }
                                        // PageWidth and PageHeight are set to the full page in
                                        // both cases, after SetPageSize, so these assignments are
                                        // the last to touch them.
                                        firstLayout.PageWidth = _PageWidth;
                                        firstLayout.PageHeight = _PageHeight;

                                        // Applies the saved margins again, with the instance's
                                        // _bUseCompositeMargin flag. This runs after the style, so
                                        // it comes after any margin the style set.
                                        firstLayout.SetLayoutMargin(ldm, tdm, rdm, bdm, _bUseCompositeMargin);

                                        if (!bTrySuperGlue)
                                        {
                                            // When we don't do supergle, FitnessScore of composite layout is fully independent from it's sublayouts.
                                            firstLayout.GetPageLayoutScore();
                                            // GetPageLayoutScore runs first, and FitnessScore is
                                            // then forced to 0 whatever that call stored.
                                            firstLayout.FitnessScore = 0;
                                        }
                                        firstLayout.Title = bIsLeftRight;
                                        firstLayout.SaveLayoutToFolder("pfirstLayout.SuperGluSucceeded");
                                        // An empty merge is marked invalid; in this branch that
                                        // leads to acceptance through the !isValid test below.
                                        if (0 == firstLayout.GetNumberOfRegions())
                                        {
                                            isValid = false;
                                        }
                                        #endregion

                                        #region Check validation
                                        // A journal here means any region without an image. Such a
                                        // layout gets its image size recomputed and is returned
                                        // only if SuperGluSucceeded is set, without calling
                                        // VerifyLayout.
                                        bool hasJournal = HasJournal(firstLayout);
                                        if (hasJournal)
                                        {
                                            firstLayout.CalculateImageSize(false);
                                            if (firstLayout.SuperGluSucceeded)
                                            {
                                                compositeLayout = firstLayout;
                                            }
                                        }
                                        else if ((firstLayout.SuperGluSucceeded && VerifyLayout(firstLayout) || bTrySuperGlue ||
                                             !isValid))
                                        {
                                            // Reached when supergluing succeeded and VerifyLayout
                                            // passed, when the superglue path was taken at all, or
                                            // when the merge came out empty. Because && binds
                                            // tighter than ||, the superglue path is accepted
                                            // regardless of SuperGluSucceeded; VerifyLayout still
                                            // runs first whenever SuperGluSucceeded is true.
                                            compositeLayout = firstLayout;
                                        }
                                        else
                                        {
                                            // A rejection leaves compositeLayout null; the only
                                            // trace is this console line with the joined titles.
                                            Console.WriteLine(firstLayout.Title + " failed to composite");
                                        }
                                        #endregion
                                    }
                                }
                            }
                        }
                    }
                    else if (aspectNode.NumberColumns == 1)
                    {
                        // One column: the first list's layout is the top piece and the second
                        // list's is the bottom piece. Margins and gutters come only from the top
                        // piece.
                        List<INGLUPageLayout> layouts = pageLayoutLists[0];
                        if (layouts != null && 0 < layouts.Count)
                        {
                            NGLUPageLayout topLayout = (NGLUPageLayout)layouts[LayoutIndex];
                            if (topLayout != null)
                            {
                                topLayout.IsSinglePageProduct = true;
                                bIsTopDown += topLayout.Title + ",";

                                // Save the layout margins returned from the first and second layouts
                                // because the supergluing process below will blow them away.
                                topLayout.GetLayoutMargin(ref ldm, ref tdm, ref rdm, ref bdm);
                                // reset this value since we no longer trust it. Composite Layout
                                // will set it below using SetLayoutMargin.
                                topLayout.FitnessScore = 0;

                                this.Gutter = topLayout.Gutter;
                                this.HorizontalGutter = topLayout.HorizontalGutter;
                                this.VerticalGutter = topLayout.VerticalGutter;

                                // Resized against the canvas width and four page heights, then
                                // moved to the origin, before the bottom layout is read.
                                OptimizeWidth(ref topLayout);
                                ZeroShift(ref topLayout, true, true);

                                layouts = pageLayoutLists[1];
                                if (layouts != null && 0 < layouts.Count)
                                {
                                    NGLUPageLayout bottomLayout = (NGLUPageLayout)layouts[LayoutIndex];
                                    if (bottomLayout != null)
                                    {
                                        bottomLayout.IsSinglePageProduct = true;
                                        bIsTopDown += bottomLayout.Title;

                                        // The bottom piece gets the same width-bound resize. The
                                        // second ZeroShift finds the box already at the origin, so
                                        // it subtracts about zero and only refreshes the Region
                                        // attributes.
                                        OptimizeWidth(ref bottomLayout);
                                        ZeroShift(ref bottomLayout, true, true);
                                        ZeroShift(ref bottomLayout, true, true);
                                        // Moves the bottom piece below the top one. Every Y grows
                                        // by the top box's bottom edge plus the top layout's
                                        // Gutter, or the default gutter if Gutter is NaN. Example:
                                        // a top box 5.9 tall from Y 0 with Gutter 0.1 moves a
                                        // region at Y 0 to 6.0.
                                        RectangleF secondBB = ShiftRightDown(ref topLayout, ref bottomLayout, false, true);

                                        // The bottom regions are appended to the top layout, which
                                        // becomes the result.
                                        AddToBase(ref topLayout, ref bottomLayout);

                                        #region Process result
                                        topLayout.NGLUXMLPage = null;
                                        topLayout.Gutter = this.Gutter;
                                        topLayout.HorizontalGutter = this.HorizontalGutter;
                                        topLayout.VerticalGutter = this.VerticalGutter;

                                        if (null != style)
                                        {
                                            topLayout.SetLayoutStyle(style);
                                        }
                                        else if (-1 != ldm && -1 != tdm && -1 != rdm && -1 != bdm)
                                        {
                                            topLayout.SetLayoutMargin(ldm, tdm, rdm, bdm, false);
                                        }
                                        // Page width loses Margin only when the merged layout
                                        // reports HasMargin; unlike in the row branch, Margin
                                        // itself is not copied to the result.
                                        topLayout.SetPageSize(topLayout.HasMargin ? _PageWidth - Margin : _PageWidth, _PageHeight);

                                        topLayout.PageWidth = _PageWidth;
                                        topLayout.PageHeight = _PageHeight;

                                        topLayout.SetLayoutMargin(ldm, tdm, rdm, bdm, _bUseCompositeMargin);

                                        // Scored, then reset to 0, as on the row path without
                                        // superglue.
                                        topLayout.GetPageLayoutScore();
                                        topLayout.FitnessScore = 0;
                                        topLayout.Title = bIsTopDown;
                                        topLayout.SaveLayoutToFolder("");
                                        // Unlike the two-up row path, there is no journal or
                                        // empty-layout exception here. Acceptance needs
                                        // SuperGluSucceeded and a full VerifyLayout with the
                                        // aspect checks.
                                        if (topLayout.SuperGluSucceeded && VerifyLayout(topLayout))
                                        {
                                            compositeLayout = topLayout;
                                        }
                                        #endregion
                                    }
                                }
                            }
                        }
                    }
                }
                else if ((pageLayoutLists.Count == 3 || pageLayoutLists.Count == 4) &&
                    (aspectNode.NumberRows == 1 || aspectNode.NumberColumns == 1))
                {
                    // Three or four inputs in one row or one column. The three-in-a-row test
                    // stands alone; the four-in-a-row test starts a second chain, whose else-if
                    // branches handle one column.
                    List<INGLUPageLayout> layouts;
                    // Three in a row: each piece is fitted to height, moved to the origin, and
                    // appended to the right of the growing first layout.
                    if (aspectNode.NumberRows == 1 && pageLayoutLists.Count == 3)
                    {
                        layouts = pageLayoutLists[0];
                        if (layouts != null && 0 < layouts.Count)
                        {
                            NGLUPageLayout firstLayout = (NGLUPageLayout)layouts[LayoutIndex];
                            if (firstLayout != null)
                            {
                                firstLayout.IsSinglePageProduct = true;
                                bIsLeftRight += firstLayout.Title + ",";
                                // Margins and gutters start from the first piece but are
                                // overwritten by the second below. The third piece does not read
                                // them, so the result keeps the second piece's values.
                                firstLayout.GetLayoutMargin(ref ldm, ref tdm, ref rdm, ref bdm);
                                this.Gutter = firstLayout.Gutter;
                                this.HorizontalGutter = firstLayout.HorizontalGutter;
                                this.VerticalGutter = firstLayout.VerticalGutter;

                                // Height-bound resize, then a move to the origin; firstBB is
                                // reassigned below to later pieces' boxes.
                                OptimizeHeight(ref firstLayout);
                                RectangleF firstBB = ZeroShift(ref firstLayout, true, true);
                                firstLayout.SaveLayoutToFolder("");
                                #region Process result
                                layouts = pageLayoutLists[1];
                                // Intermediate gate. With bAspect false, VerifyLayout skips the
                                // area-ratio and centering tests but still requires the corner
                                // regions and EdgeCheck to pass. If this gate fails, nothing more
                                // is built and null is returned.
                                if (firstLayout.SuperGluSucceeded && VerifyLayout(firstLayout, false) && null != layouts && 
                                    0 < layouts.Count)
                                {
                                    NGLUPageLayout secondLayout = (NGLUPageLayout)layouts[LayoutIndex];
                                    secondLayout.IsSinglePageProduct = true;
                                    bIsLeftRight += secondLayout.Title + ",";
                                    // Overwrites the margins and gutters taken from the first
                                    // piece.
                                    secondLayout.GetLayoutMargin(ref ldm, ref tdm, ref rdm, ref bdm);
                                    this.Gutter = secondLayout.Gutter;
                                    this.HorizontalGutter = secondLayout.HorizontalGutter;
                                    this.VerticalGutter = secondLayout.VerticalGutter;

                                    OptimizeHeight(ref secondLayout);
                                    // firstBB now holds the second piece's box at the origin.
                                    firstBB = ZeroShift(ref secondLayout, true, true);
                                    // Shifts the second piece right of the first piece's box, plus
                                    // the first layout's Gutter.
                                    RectangleF secondBB = ShiftRightDown(ref firstLayout, ref secondLayout, true, false);
                                    secondLayout.SaveLayoutToFolder("");

                                    #region Add the Top bottom layout to First layout
                                    // After this call, the first layout's bounding box spans both
                                    // pieces, and the next ShiftRightDown uses that box as its
                                    // base.
                                    AddToBase(ref firstLayout, ref secondLayout);
                                    firstLayout.SaveLayoutToFolder("");
                                    #endregion

                                    layouts = pageLayoutLists[2];
                                    // The same intermediate gate is applied to the two-piece merge
                                    // before the third list is read.
                                    if (firstLayout.SuperGluSucceeded && VerifyLayout(firstLayout, false) && null != layouts && 
                                        0 < layouts.Count)
                                    {
                                        NGLUPageLayout thirdLayout = (NGLUPageLayout)layouts[LayoutIndex];
                                        if (thirdLayout != null)
                                        {
                                            thirdLayout.IsSinglePageProduct = true;
                                            bIsLeftRight += thirdLayout.Title;
                                            // The third piece goes through the same height fit;
                                            // ZeroShift is called twice, and the second call finds
                                            // the box already at the origin.
                                            OptimizeHeight(ref thirdLayout);
                                            RectangleF thirdBB = ZeroShift(ref thirdLayout, true, true);
                                            float padding = (firstBB.Height - thirdBB.Height)/4;
                                            thirdBB = ZeroShift(ref thirdLayout, true, true);
                                            // Places the third piece right of the box covering the
                                            // first two pieces, plus the first layout's Gutter.
                                            RectangleF sbs3LayoutBB = ShiftRightDown(ref firstLayout, ref thirdLayout, true, false);
                                            thirdLayout.SaveLayoutToFolder("");
                                            #region Set the properties for the 2 up layouts
                                            AddToBase(ref firstLayout, ref thirdLayout);
                                            #endregion
                                            firstLayout.NGLUXMLPage = null;
                                            firstLayout.Gutter = this.Gutter;
                                            firstLayout.HorizontalGutter = this.HorizontalGutter;
                                            firstLayout.VerticalGutter = this.VerticalGutter;
                                            if (null != style)
                                            {
                                                firstLayout.SetLayoutStyle(style);
                                            }
                                            else if (-1 != ldm && -1 != tdm && -1 != rdm && -1 != bdm)
                                            {
                                                firstLayout.SetLayoutMargin(ldm, tdm, rdm, bdm, false);
                                            }
                                            // In the row branches with three or four pieces, the
                                            // page always loses Margin, regardless of IsFullSpread
                                            // or HasMargin, and Margin is copied to the result.
                                            firstLayout.SetPageSize(_PageWidth - Margin, _PageHeight);
                                            firstLayout.PageWidth = _PageWidth;
                                            firstLayout.PageHeight = _PageHeight;
                                            firstLayout.Margin = Margin;


                                            firstLayout.SaveLayoutToFolder("");
                                            // The margins applied here are the second piece's, the
                                            // last ones read in this branch.
                                            firstLayout.SetLayoutMargin(ldm, tdm, rdm, bdm, _bUseCompositeMargin);
                                            firstLayout.GetPageLayoutScore();
                                            firstLayout.FitnessScore = 0;
                                            firstLayout.Title = bIsLeftRight;
                                            firstLayout.SaveLayoutToFolder("");
                                            // Final check with the full VerifyLayout, including
                                            // the area-ratio and centering tests; a rejection
                                            // returns null.
                                            if (firstLayout.SuperGluSucceeded && VerifyLayout(firstLayout))
                                            {
                                                compositeLayout = firstLayout;
                                            }
                                            else
                                            {
                                                firstLayout.SaveLayoutToFolder("");
                                            }
                                        }
                                    }
                                }
                                #endregion
                            }
                        }
                    }
                    // Four in a row: like three in a row, with the first piece, and then the
                    // merged pair, each passing the VerifyLayout gate without aspect checks. The
                    // merged triple only needs SuperGluSucceeded before the fourth piece is added.
                    if (aspectNode.NumberRows == 1 && pageLayoutLists.Count == 4)
                    {
                        layouts = pageLayoutLists[0];
                        if (layouts != null && 0 < layouts.Count)
                        {
                            NGLUPageLayout firstLayout = (NGLUPageLayout)layouts[LayoutIndex];
                            if (firstLayout != null)
                            {
                                firstLayout.IsSinglePageProduct = true;
                                bIsLeftRight += firstLayout.Title + ",";
                                firstLayout.GetLayoutMargin(ref ldm, ref tdm, ref rdm, ref bdm);
                                this.Gutter = firstLayout.Gutter;
                                this.HorizontalGutter = firstLayout.HorizontalGutter;
                                this.VerticalGutter = firstLayout.VerticalGutter;

                                OptimizeHeight(ref firstLayout);
                                RectangleF firstBB = ZeroShift(ref firstLayout, true, true);
                                firstLayout.SaveLayoutToFolder("");
                                #region Process result
                                layouts = pageLayoutLists[1];
                                if (firstLayout.SuperGluSucceeded && VerifyLayout(firstLayout, false) && null != layouts && 
                                    0 < layouts.Count)
                                {
                                    NGLUPageLayout secondLayout = (NGLUPageLayout)layouts[LayoutIndex];
                                    secondLayout.IsSinglePageProduct = true;
                                    bIsLeftRight += secondLayout.Title + ",";
                                    // Margins and gutters move on to the second piece's values.
                                    secondLayout.GetLayoutMargin(ref ldm, ref tdm, ref rdm, ref bdm);
                                    this.Gutter = secondLayout.Gutter;
                                    this.HorizontalGutter = secondLayout.HorizontalGutter;
                                    this.VerticalGutter = secondLayout.VerticalGutter;

                                    OptimizeHeight(ref secondLayout);
                                    firstBB = ZeroShift(ref secondLayout, true, true);
                                    RectangleF secondBB = ShiftRightDown(ref firstLayout, ref secondLayout, true, false);
                                    secondLayout.SaveLayoutToFolder("");

                                    #region Add the Top bottom layout to First layout
                                    AddToBase(ref firstLayout, ref secondLayout);
                                    firstLayout.SaveLayoutToFolder("");
                                    #endregion


                                
                                    layouts = pageLayoutLists[2];
                                    if (firstLayout.SuperGluSucceeded && VerifyLayout(firstLayout, false) && layouts != null && 0 < layouts.Count)
                                    {
                                        NGLUPageLayout thirdLayout = (NGLUPageLayout)layouts[LayoutIndex];
                                        thirdLayout.IsSinglePageProduct = true;
                                        bIsLeftRight += thirdLayout.Title + ",";
                                        // The third piece's margins and gutters replace them. The
                                        // fourth piece is not read for them, so the result keeps
                                        // the third piece's values.
                                        thirdLayout.GetLayoutMargin(ref ldm, ref tdm, ref rdm, ref bdm);
                                        this.Gutter = thirdLayout.Gutter;
                                        this.HorizontalGutter = thirdLayout.HorizontalGutter;
                                        this.VerticalGutter = thirdLayout.VerticalGutter;

                                        OptimizeHeight(ref thirdLayout);
                                        // firstBB is reassigned to the third piece's box at the
                                        // origin.
                                        firstBB = ZeroShift(ref thirdLayout, true, true);
                                        RectangleF thirdBB = ShiftRightDown(ref firstLayout, ref thirdLayout, true, false);
                                        thirdLayout.SaveLayoutToFolder("");
                                        AddToBase(ref firstLayout, ref thirdLayout);
                                        firstLayout.SaveLayoutToFolder("");

                                        layouts = pageLayoutLists[3];
                                        // Only SuperGluSucceeded gates the fourth piece;
                                        // VerifyLayout is not called on the three-piece merge.
                                        if (firstLayout.SuperGluSucceeded && null != layouts && 0 < layouts.Count)
                                        {
                                            NGLUPageLayout fourthLayout = (NGLUPageLayout)layouts[LayoutIndex];
                                            if (fourthLayout != null)
                                            {
                                                fourthLayout.IsSinglePageProduct = true;
                                                bIsLeftRight += fourthLayout.Title;
                                                // Fourth piece: fitted to height, moved to the
                                                // origin twice, then placed right of the first three
                                                // pieces plus the first layout's Gutter.
                                                OptimizeHeight(ref fourthLayout);
                                                RectangleF fourthBB = ZeroShift(ref fourthLayout, true, true);
                                                float padding = (firstBB.Height - fourthBB.Height) / 4;

                                                fourthBB = ZeroShift(ref fourthLayout, true, true);
                                                RectangleF sbs4LayoutBB = ShiftRightDown(ref firstLayout, ref fourthLayout, true, false);
                                                fourthLayout.SaveLayoutToFolder("");
                                                AddToBase(ref firstLayout, ref fourthLayout);
                                                #region Set the properties for the 2 up layouts
                                                firstLayout.NGLUXMLPage = null;
                                                firstLayout.Gutter = this.Gutter;
                                                firstLayout.HorizontalGutter = this.HorizontalGutter;
                                                firstLayout.VerticalGutter = this.VerticalGutter;
                                                if (null != style)
                                                {
                                                    firstLayout.SetLayoutStyle(style);
                                                }
                                                else if (-1 != ldm && -1 != tdm && -1 != rdm && -1 != bdm)
                                                {
                                                    firstLayout.SetLayoutMargin(ldm, tdm, rdm, bdm, false);
                                                }
                                                firstLayout.SetPageSize(_PageWidth - Margin, _PageHeight);
                                                firstLayout.PageWidth = _PageWidth;
                                                firstLayout.PageHeight = _PageHeight;
                                                firstLayout.Margin = Margin;

                                                firstLayout.SaveLayoutToFolder("");
                                                firstLayout.SetLayoutMargin(ldm, tdm, rdm, bdm, _bUseCompositeMargin);
                                                firstLayout.GetPageLayoutScore();
                                                firstLayout.FitnessScore = 0;
                                                firstLayout.Title = bIsLeftRight;
                                                firstLayout.SaveLayoutToFolder("GetPageLayoutScore");
                                                #endregion

                                                // Only SuperGluSucceeded together with the full
                                                // VerifyLayout yields a result; otherwise null is
                                                // returned.
                                                if (firstLayout.SuperGluSucceeded && VerifyLayout(firstLayout))
                                                {
                                                    compositeLayout = firstLayout;
                                                }
                                                else
                                                {
                                                    firstLayout.SaveLayoutToFolder("VerifyLayout_Failed");
                                                }
                                            }
                                        }
                                    }
                                }
                                #endregion
                            }
                        }
                    }
                    else if (aspectNode.NumberColumns == 1 && pageLayoutLists.Count == 3)
                    {
                        layouts = pageLayoutLists[0];
                        if (layouts != null && 0 < layouts.Count)
                        {
                            NGLUPageLayout topLayout = (NGLUPageLayout)layouts[LayoutIndex];
                            if (topLayout != null)
                            {
                                topLayout.IsSinglePageProduct = true;
                                bIsTopDown += topLayout.Title + ",";
                                topLayout.GetLayoutMargin(ref ldm, ref tdm, ref rdm, ref bdm);
                                topLayout.FitnessScore = 0;
                                this.Gutter = topLayout.Gutter;
                                this.HorizontalGutter = topLayout.HorizontalGutter;
                                this.VerticalGutter = topLayout.VerticalGutter;

                                // Width-bound resize for the top piece, then a move to the origin.
                                OptimizeWidth(ref topLayout);
                                RectangleF firstBB = ZeroShift(ref topLayout, true, true);
                                #region Process result
                                layouts = pageLayoutLists[1];
                                if (topLayout.SuperGluSucceeded && null != layouts && 0 < layouts.Count)
                                {
                                    NGLUPageLayout bottomLayout = (NGLUPageLayout)layouts[LayoutIndex];
                                    if (bottomLayout != null)
                                    {
                                        bottomLayout.IsSinglePageProduct = true;
                                        bIsTopDown += bottomLayout.Title + ",";
                                        // Margins and gutters switch to the bottom piece's values;
                                        // the third piece does not read them.
                                        bottomLayout.GetLayoutMargin(ref ldm, ref tdm, ref rdm, ref bdm);
                                        this.Gutter = bottomLayout.Gutter;
                                        this.HorizontalGutter = bottomLayout.HorizontalGutter;
                                        this.VerticalGutter = bottomLayout.VerticalGutter;

                                        OptimizeWidth(ref bottomLayout);
                                        firstBB = ZeroShift(ref bottomLayout, true, true);
                                        // The bottom piece moves below the top box, plus the top
                                        // layout's Gutter.
                                        RectangleF bottomBB = ShiftRightDown(ref topLayout, ref bottomLayout, false, true);
                                        bottomLayout.SaveLayoutToFolder("");

                                        #region Add the Top bottom layout to First layout
                                        AddToBase(ref topLayout, ref bottomLayout);
                                        topLayout.SaveLayoutToFolder("");
                                        #endregion
                                        layouts = pageLayoutLists[2];
                                        if (topLayout.SuperGluSucceeded && null != layouts && 0 < layouts.Count)
                                        {
                                            // Third piece: fitted to width, moved to the origin
                                            // twice, and placed below the two stacked pieces.
                                            NGLUPageLayout sliding1Layout = (NGLUPageLayout)layouts[LayoutIndex];
                                            if (sliding1Layout != null)
                                            {
                                                sliding1Layout.IsSinglePageProduct = true;
                                                bIsTopDown += sliding1Layout.Title;
                                                OptimizeWidth(ref sliding1Layout);
                                                RectangleF firstBB3 = ZeroShift(ref sliding1Layout, true, true);
                                                float padding = (firstBB.Width - firstBB3.Width) / 4;
                                                ZeroShift(ref sliding1Layout, true, true);
                                                RectangleF tt3LayoutBB = ShiftRightDown(ref topLayout, ref sliding1Layout, false, true);
                                                AddToBase(ref topLayout, ref sliding1Layout);
                                                #region Set the properties for the 2 up layouts
                                                topLayout.NGLUXMLPage = null;
                                                topLayout.Gutter = this.Gutter;
                                                topLayout.HorizontalGutter = this.HorizontalGutter;
                                                topLayout.VerticalGutter = this.VerticalGutter;
                                                if (null != style)
                                                {
                                                    topLayout.SetLayoutStyle(style);
                                                }
                                                else if (-1 != ldm && -1 != tdm && -1 != rdm && -1 != bdm)
                                                {
                                                    topLayout.SetLayoutMargin(ldm, tdm, rdm, bdm, false);
                                                }
                                                // One-column composites with three or four pieces
                                                // use the full page width, with no Margin
                                                // subtracted, and Margin is not copied.
                                                topLayout.SetPageSize(_PageWidth, _PageHeight);
                                                topLayout.PageWidth = _PageWidth;
                                                topLayout.PageHeight = _PageHeight;
                                                topLayout.SetLayoutMargin(ldm, tdm, rdm, bdm, _bUseCompositeMargin);

                                                topLayout.GetPageLayoutScore();
                                                topLayout.FitnessScore = 0;
                                                topLayout.Title = bIsTopDown;
                                                topLayout.SaveLayoutToFolder("");
                                                #endregion
                                                // The full VerifyLayout decides acceptance.
                                                if (topLayout.SuperGluSucceeded && VerifyLayout(topLayout))
                                                {
                                                    compositeLayout = topLayout;
                                                }
                                            }
                                        }
                                    }
                                }
                                #endregion
                            }
                        }
                    }
                    else if (aspectNode.NumberColumns == 1 && pageLayoutLists.Count == 4)
                    {
                        layouts = pageLayoutLists[0];
                        if (layouts != null && 0 < layouts.Count)
                        {
                            NGLUPageLayout topLayout = (NGLUPageLayout)layouts[LayoutIndex];
                            if (topLayout != null)
                            {
                                topLayout.IsSinglePageProduct = true;
                                bIsTopDown += topLayout.Title + ",";
                                topLayout.GetLayoutMargin(ref ldm, ref tdm, ref rdm, ref bdm);
                                topLayout.FitnessScore = 0;
                                this.Gutter = topLayout.Gutter;
                                this.HorizontalGutter = topLayout.HorizontalGutter;
                                this.VerticalGutter = topLayout.VerticalGutter;

                                OptimizeWidth(ref topLayout);
                                RectangleF firstBB = ZeroShift(ref topLayout, true, true);
                                #region Process result
                                layouts = pageLayoutLists[1];
                                if (topLayout.SuperGluSucceeded && null != layouts && 0 < layouts.Count)
                                {
                                    NGLUPageLayout bottomLayout = (NGLUPageLayout)layouts[LayoutIndex];
                                    if (bottomLayout != null)
                                    {
                                        bottomLayout.IsSinglePageProduct = true;
                                        bIsTopDown += bottomLayout.Title + ",";
                                        bottomLayout.GetLayoutMargin(ref ldm, ref tdm, ref rdm, ref bdm);
                                        this.Gutter = bottomLayout.Gutter;
                                        this.HorizontalGutter = bottomLayout.HorizontalGutter;
                                        this.VerticalGutter = bottomLayout.VerticalGutter;

                                        OptimizeWidth(ref bottomLayout);
                                        firstBB = ZeroShift(ref bottomLayout, true, true);
                                        RectangleF bottomBB = ShiftRightDown(ref topLayout, ref bottomLayout, false, true);
                                        bottomLayout.SaveLayoutToFolder("");

                                        #region Add the Top bottom layout to First layout
                                        AddToBase(ref topLayout, ref bottomLayout);
                                        topLayout.SaveLayoutToFolder("");
                                        #endregion
                                        layouts = pageLayoutLists[2];
                                        if (topLayout.SuperGluSucceeded && layouts != null && 0 < layouts.Count)
                                        {
                                            NGLUPageLayout slidingLayout = (NGLUPageLayout)layouts[LayoutIndex];
                                            if (slidingLayout != null)
                                            {
                                                slidingLayout.IsSinglePageProduct = true;
                                                bIsTopDown += slidingLayout.Title + ",";
                                                // The third piece's margins and gutters replace the
                                                // bottom piece's; the fourth piece does not read
                                                // them.
                                                slidingLayout.GetLayoutMargin(ref ldm, ref tdm, ref rdm, ref bdm);
                                                this.Gutter = slidingLayout.Gutter;
                                                this.HorizontalGutter = slidingLayout.HorizontalGutter;
                                                this.VerticalGutter = slidingLayout.VerticalGutter;

                                                OptimizeWidth(ref slidingLayout);
                                                // slidingBB keeps the third piece's box at the
                                                // origin, measured before it is shifted.
                                                RectangleF slidingBB = ZeroShift(ref slidingLayout, true, true);
                                                // The third piece is placed below the two stacked
                                                // pieces, plus the top layout's Gutter.
                                                ShiftRightDown(ref topLayout, ref slidingLayout, false, true);
                                                slidingLayout.SaveLayoutToFolder("");
                                                AddToBase(ref topLayout, ref slidingLayout);

                                                #region Set the properties for the 2 up layouts
                                                topLayout.SaveLayoutToFolder("");

                                                // Only SuperGluSucceeded on the three-piece stack
                                                // gates the fourth piece.
                                                layouts = pageLayoutLists[3];
                                                if (topLayout.SuperGluSucceeded && layouts != null && 0 < layouts.Count)
                                                {
                                                    NGLUPageLayout sliding2Layout = (NGLUPageLayout)layouts[LayoutIndex];
                                                    if (sliding2Layout != null)
                                                    {
                                                        sliding2Layout.IsSinglePageProduct = true;
                                                        bIsTopDown += sliding2Layout.Title;
                                                        OptimizeWidth(ref sliding2Layout);
                                                        RectangleF sliding2BB = ZeroShift(ref sliding2Layout, true, true);
                                                        float padding = (slidingBB.Width - sliding2BB.Width) / 4;
                                                        ZeroShift(ref sliding2Layout, true, true);
                                                        RectangleF tt3LayoutBB = ShiftRightDown(ref topLayout, ref sliding2Layout, false, true);
                                                        AddToBase(ref topLayout, ref sliding2Layout);

                                                        topLayout.NGLUXMLPage = null;
                                                        topLayout.Gutter = this.Gutter;
                                                        topLayout.HorizontalGutter = this.HorizontalGutter;
                                                        topLayout.VerticalGutter = this.VerticalGutter;
                                                        if (null != style)
                                                        {
                                                            topLayout.SetLayoutStyle(style);
                                                        }
                                                        else if (-1 != ldm && -1 != tdm && -1 != rdm && -1 != bdm)
                                                        {
                                                            topLayout.SetLayoutMargin(ldm, tdm, rdm, bdm, false);
                                                        }
                                                        // Full page size with no Margin subtracted, as for
                                                        // three in a column.
                                                        topLayout.SetPageSize(_PageWidth, _PageHeight);
                                                        topLayout.PageWidth = _PageWidth;
                                                        topLayout.PageHeight = _PageHeight;

                                                        topLayout.SetLayoutMargin(ldm, tdm, rdm, bdm, _bUseCompositeMargin);

                                                        topLayout.GetPageLayoutScore();
                                                        topLayout.FitnessScore = 0;
                                                        topLayout.Title = bIsTopDown;
                                                        topLayout.SaveLayoutToFolder("");
                                                        if (topLayout.SuperGluSucceeded &&
                                                            VerifyLayout(topLayout))
                                                        {
                                                            compositeLayout = topLayout;
                                                        }
                                                    }
                                                }
                                                #endregion
                                            }
                                        }
                                    }
                                }
                                #endregion
                            }
                        }
                    }
                }
                else if (pageLayoutLists.Count == 4 && (aspectNode.NumberRows == 2 || aspectNode.NumberColumns == 2))
                {
                    // Four inputs in two rows or two columns form a grid. The first two lists make
                    // the top row and the last two the bottom row; each row is joined side by
                    // side, then the rows are stacked. Each list must hold an item at LayoutIndex,
                    // because pageLayoutLists[i][LayoutIndex] is read without a null or count
                    // check.
                    NGLUPageLayout topLeftLayout = (NGLUPageLayout)pageLayoutLists[0][LayoutIndex];
                    if (topLeftLayout != null)
                    {
                        #region Process result

                        // Fallback gutter computed from the canvas size, used when a piece's
                        // Gutter is NaN at the checks below.
                        double singleSideGutter = CalculateUpperGutter(_CanvasWidth, _CanvasHeight);
                        bIsLeftRight += topLeftLayout.Title + ",";
                        topLeftLayout.IsSinglePageProduct = true;
                        topLeftLayout.GetLayoutMargin(ref ldm, ref tdm, ref rdm, ref bdm);
                        this.Gutter = topLeftLayout.Gutter;
                        // When the top-left Gutter is NaN, it is replaced on the layout only;
                        // this.Gutter keeps NaN, and that is what the result receives at the end
                        // of this branch.
                        if (double.IsNaN(Gutter))
                        {
                            topLeftLayout.Gutter = singleSideGutter;
                        }
                        this.HorizontalGutter = topLeftLayout.HorizontalGutter;
                        this.VerticalGutter = topLeftLayout.VerticalGutter;

                        OptimizeHeight(ref topLeftLayout);
                        // After the height fit, a defined HorizontalGutter replaces Gutter.
                        // ShiftRightDown reads the base layout's Gutter, so the top row is spaced
                        // by the horizontal gutter.
                        if (!double.IsNaN(topLeftLayout.HorizontalGutter))
                        {
                            topLeftLayout.Gutter = topLeftLayout.HorizontalGutter;
                        }
                        // The top-left piece is moved to the origin, and its height is then
                        // compared with CanvasHeight to a tolerance of 0.025.
                        RectangleF firstBB = ZeroShift(ref topLeftLayout, true, true);
                        if (!(0.025 > Math.Abs(CanvasHeight - firstBB.Height)))
                        {
                            compositeLayout = null;
                        }

                        // Top-right piece: takes the top-left Gutter if its own is NaN, is fitted
                        // to height and moved to the origin, then is joined right of the top-left
                        // piece.
                        NGLUPageLayout topRightLayout = (NGLUPageLayout)pageLayoutLists[1][LayoutIndex];
                        if (topRightLayout != null)
                        {
                            if (double.IsNaN(topRightLayout.Gutter))
                            {
                                topRightLayout.Gutter = topLeftLayout.Gutter;
                            }
                            bIsLeftRight += topRightLayout.Title + ",";
                            OptimizeHeight(ref topRightLayout);
                            firstBB = ZeroShift(ref topRightLayout, true, true);
                            if (!(0.025 > Math.Abs(CanvasHeight - firstBB.Height)))
                            {
                                compositeLayout = null;
                            }
                            // Spacing uses topLeftLayout.Gutter, which may be the horizontal
                            // gutter set above.
                            RectangleF secondBB = ShiftRightDown(ref topLeftLayout, ref topRightLayout, true, false);
                            AddToBase(ref topLeftLayout, ref topRightLayout);
                            topLeftLayout.NGLUXMLPage = null;

                            // The merged top row is moved back to the origin, so the later
                            // stacking starts from 0,0.
                            firstBB = ZeroShift(ref topLeftLayout, true, true);

                            NGLUPageLayout bottomLeftLayout = (NGLUPageLayout)pageLayoutLists[2][LayoutIndex];
                            // The bottom row is built only when the top row reports
                            // SuperGluSucceeded; otherwise null is returned.
                            if (bottomLeftLayout != null && topLeftLayout.SuperGluSucceeded)
                            {
                                if (double.IsNaN(bottomLeftLayout.Gutter))
                                {
                                    bottomLeftLayout.Gutter = topLeftLayout.Gutter;
                                }
                                bIsLeftRight += bottomLeftLayout.Title + ",";
                                OptimizeHeight(ref bottomLeftLayout);
                                // A Gutter still NaN after the height fit falls back to
                                // singleSideGutter when HorizontalGutter is defined.
                                if (double.IsNaN(bottomLeftLayout.Gutter) && !double.IsNaN(bottomLeftLayout.HorizontalGutter))
                                {
                                    bottomLeftLayout.Gutter = singleSideGutter;
                                }
                                secondBB = ZeroShift(ref bottomLeftLayout, true, true);
                                if (!(0.025 > Math.Abs(CanvasHeight - secondBB.Height)))
                                {
                                    compositeLayout = null;
                                }

                                NGLUPageLayout bottomRightLayout = (NGLUPageLayout)pageLayoutLists[3][LayoutIndex];
                                if (bottomRightLayout != null)
                                {
                                    if (double.IsNaN(bottomRightLayout.Gutter))
                                    {
                                        bottomRightLayout.Gutter = topLeftLayout.Gutter;
                                    }
                                    bIsLeftRight += bottomRightLayout.Title;
                                    OptimizeHeight(ref bottomRightLayout);
                                    // Under the same NaN test, this falls back to the top-left
                                    // Gutter rather than to singleSideGutter.
                                    if (double.IsNaN(bottomRightLayout.Gutter) && !double.IsNaN(bottomRightLayout.HorizontalGutter))
                                    {
                                        bottomRightLayout.Gutter = topLeftLayout.Gutter;
                                    }
                                    secondBB = ZeroShift(ref bottomRightLayout, true, true);
                                    if (!(0.025 > Math.Abs(CanvasHeight - secondBB.Height)))
                                    {
                                        compositeLayout = null;
                                    }
                                    // Joins the bottom row: bottom-right is placed right of
                                    // bottom-left, spaced by bottomLeftLayout.Gutter.
                                    secondBB = ShiftRightDown(ref bottomLeftLayout, ref bottomRightLayout, true, false);
                                    AddToBase(ref bottomLeftLayout, ref bottomRightLayout);
                                    topLeftLayout.NGLUXMLPage = null;
                                    bottomLeftLayout.SaveLayoutToFolder("");

                                    // Both merged rows are then fitted again, this time to width
                                    // (canvas width, four page heights), and each row's width is
                                    // compared with CanvasWidth to a tolerance of 0.025 before
                                    // stacking.
                                    OptimizeWidth(ref topLeftLayout);
                                    if (double.IsNaN(topLeftLayout.Gutter) && !double.IsNaN(topLeftLayout.HorizontalGutter))
                                    {
                                        topLeftLayout.Gutter = singleSideGutter;
                                    }
                                    firstBB = ZeroShift(ref topLeftLayout, true, true);
                                    if (!(0.025 > Math.Abs(CanvasWidth - firstBB.Width)))
                                    {
                                        compositeLayout = null;
                                    }

                                    // optimize it, otherwise large area overlaps by top layout.
                                    bottomLeftLayout.NGLUXMLPage = null;
                                    OptimizeWidth(ref bottomLeftLayout);
                                    if (double.IsNaN(bottomLeftLayout.Gutter) && !double.IsNaN(bottomLeftLayout.HorizontalGutter))
                                    {
                                        bottomLeftLayout.Gutter = singleSideGutter;
                                    }
                                    firstBB = ZeroShift(ref bottomLeftLayout, true, true);
                                    if (!(0.025 > Math.Abs(CanvasWidth - firstBB.Width)))
                                    {
                                        compositeLayout = null;
                                    }

                                    // Stacks the bottom row below the top row, spaced by the
                                    // top-left layout's Gutter, then merges them into the result.
                                    RectangleF bottomBB = ShiftRightDown(ref topLeftLayout, ref bottomLeftLayout, false, true);
                                    AddToBase(ref topLeftLayout, ref bottomLeftLayout);
                                    // Called on the merged grid, as in the single-layout branch,
                                    // before the title, gutters and page size are set.
                                    topLeftLayout.RemoveSizeFTextHeight();
                                    topLeftLayout.NGLUXMLPage = null;

                                    topLeftLayout.Title = bIsLeftRight;
                                    topLeftLayout.Gutter = this.Gutter;
                                    topLeftLayout.HorizontalGutter = this.HorizontalGutter;
                                    topLeftLayout.VerticalGutter = this.VerticalGutter;
                                    // The grid uses the full page size, with no Margin subtracted.
                                    topLeftLayout.SetPageSize(_PageWidth, _PageHeight);
                                    topLeftLayout.PageWidth = _PageWidth;
                                    topLeftLayout.PageHeight = _PageHeight;

                                    if (null != style)
                                    {
                                        topLeftLayout.SetLayoutStyle(style);
                                    }
                                    else if (-1 != ldm && -1 != tdm && -1 != rdm && -1 != bdm)
                                    {
                                        topLeftLayout.SetLayoutMargin(ldm, tdm, rdm, bdm, false);
                                    }
                                    topLeftLayout.SetLayoutMargin(ldm, tdm, rdm, bdm, _bUseCompositeMargin);

                                    topLeftLayout.GetPageLayoutScore();
                                    topLeftLayout.FitnessScore = 0;
                                    #endregion

                                    // The grid is returned only when SuperGluSucceeded is set and
                                    // the full VerifyLayout passes.
                                    if (topLeftLayout.SuperGluSucceeded && VerifyLayout(topLeftLayout))
                                    {
                                        compositeLayout = topLeftLayout;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (aspectNode.NumberRows == 0 && aspectNode.NumberColumns == 0)
                {
                    // Single-layout case, reached when both counts are zero and the list count
                    // matched no earlier branch, for example one list with 0 rows and 0 columns.
                    // Two lists with zero counts stop in the first branch and return null. Only
                    // the first list is read, and nothing is merged.
                    List<INGLUPageLayout> layouts = pageLayoutLists[0];
                    if (layouts != null && 0 < layouts.Count)
                    {
                        NGLUPageLayout firstLayout = (NGLUPageLayout)layouts[LayoutIndex];
                        if (firstLayout != null)
                        {
                            firstLayout.GetLayoutMargin(ref ldm, ref tdm, ref rdm, ref bdm);
                            firstLayout.IsSinglePageProduct = true;

                            firstLayout.RemoveSizeFTextHeight();

                            // Page width loses Margin only when the layout HasMargin, while
                            // PageWidth is set to the full width just below.
                            firstLayout.SetPageSize(firstLayout.HasMargin ? _PageWidth - Margin : _PageWidth, _PageHeight);
                            
                            firstLayout.PageWidth = _PageWidth;
                            firstLayout.PageHeight = _PageHeight;
                            if (null != style)
                            {
                                firstLayout.SetLayoutStyle(style);
                                // A full-bleed style on a layout with exactly one region, and no
                                // margin argument, restores the full page width even when
                                // HasMargin trimmed it.
                                if (FullBleedType.FullBleed == style.FullBleedType && 
                                    1 == firstLayout.GetNumberOfRegions() && margin == null)
                                {
                                    firstLayout.PageWidth = _PageWidth;
                                    firstLayout.SetPageSize(_PageWidth, _PageHeight);
                                }
                            }
                            // Margins read from this same layout are applied back with the
                            // composite flag, and FitnessScore is reset.
                            firstLayout.SetLayoutMargin(ldm, tdm, rdm, bdm, _bUseCompositeMargin);
                            firstLayout.FitnessScore = 0;
                            if (0 == firstLayout.GetNumberOfRegions())
                            {
                                isValid = false;
                            }

                            // A layout with an image-less region is returned after
                            // CalculateImageSize. Otherwise it needs SuperGluSucceeded, or must be
                            // empty. VerifyLayout is not used in this branch.
                            bool hasJournal = HasJournal(firstLayout);
                            if (hasJournal)
                            {
                                firstLayout.CalculateImageSize(false);
                                firstLayout.SaveLayoutToFolder("SingletemplateWithJournal");
                                compositeLayout = firstLayout;
                            }
                            else if (firstLayout.SuperGluSucceeded || !isValid)
                            {
                                compositeLayout = firstLayout;
                            }
                        }
                    }
                }
            }

            return compositeLayout;
        }

        /// <summary>
        /// Reports whether any non-null region has no image, stopping at the first one found. A
        /// null layout, or one with no regions, gives false. GetCompositeLayout uses the answer to
        /// choose the journal acceptance path.
        /// </summary>
        private bool HasJournal(NGLUPageLayout ngluLayout)
        {
            bool bFound = false;
            if (ngluLayout != null)
            {
                for (int regionIndex = 0; regionIndex < ngluLayout.GetNumberOfRegions(); regionIndex++)
                {
                    NGLURegion region = ngluLayout.GetRegion(regionIndex);
                    if (region != null && !region.HasImage)
                    {
                        bFound = true;
                        break;
                    }
                }
            }
            return bFound;
        }
        /// <summary>
        /// If the bounding rect of components is equal to composite layout, it works well.
        /// It means that the result of supergluing is adjacent besides the edge of layout.
        /// Otherwise, the bounding rectangle of regions is not aligned well in composite layout.
        /// 
        /// Then, if the region is in the corner, it should be examined whether it is moved directly,
        /// but the other regions remains in the corner. It is verified by if all of X or Y 
        /// is same on boundig rectangle and that region.
        /// 
        /// Lastly, there is readability check with edge check.
        /// </summary>
        /// <param name="layout"></param>
        /// <param name="bAspect"></param>
        /// <returns></returns>
        private bool VerifyLayout (NGLUPageLayout layout, bool bAspect=true)
        {
            // Starts false; only the innermost branch sets it true, after every earlier check has
            // passed.
            bool rVal = false;

            // The shared tolerance is loaded lazily from the NGLUAlgorithm section, with a default
            // of 0.6.
            if (_compositeAreaTolerance == 0)
            {
                _compositeAreaTolerance = Cfg.GetDouble("NGLUAlgorithm", "CompositeLayoutAreaTolerance", 0.6);
            }

            // Union box of all regions: the area the merged content actually covers.
            System.Drawing.RectangleF rect = layout.GetUnrotatedBoundingRect(layout.GetRegions);

            // GetLayjoutMargin match to Composite layout but the margins are not lost.
            double lm, tm, rm, bm;
            lm = tm = rm = bm = 0;
            // Margins count only when the layout uses composite margins; otherwise the whole
            // canvas is the usable area.
            if (layout.UseCompositeMargin)
            {
                layout.GetLayoutMargin(ref lm, ref tm, ref rm, ref bm);
            }
            // True when left equals right and top equals bottom within 0.005; the centering test
            // below needs it.
            bool isMarginSame = (0.005 > Math.Abs(lm - rm) && 0.005 > Math.Abs(tm - bm));
           
            // Usable canvas size inside the margins.
            double vWidth = layout.CanvasWidth - (lm + rm);
            double vHeight = layout.CanvasHeight - (tm + bm);
            double vArea = vWidth * vHeight;

            double area = rect.Width * rect.Height;
            // Ratio of content area to usable area. Example: a canvas of 10 by 8 with 0.5 margins
            // leaves 9 by 7, an area of 63; content of 8 by 6 covers 48, a ratio of about 0.76,
            // above the 0.6 default. The ratio must exceed the tolerance only when bAspect is true
            // and the page is not a full spread.
            double normal_area = (area / vArea);

            //#42470, it would be better for the composite layout to do not have large overlay and dead space.
            //Too large in both directions.
            if (_compositeAreaTolerance < normal_area || this.IsFullSpread || !bAspect)
            {
                // Check margin in the case of the composite layout with SuperGlue.
                // Find out whether the largest region is not docked at corner
                if ((lm < rect.X + 0.025 || tm < rect.Y + 0.025) &&
                    (vWidth > rect.Width - 0.05 || vHeight > rect.Height - 0.05))
                {
                    // Reached when the content's left or top edge lies no more than 0.025 before
                    // the matching margin, and the content is no more than 0.05 wider or taller
                    // than the usable area in at least one direction. Otherwise a diagnostic
                    // layout is saved and false is returned. Each corner lookup sorts the layout's
                    // region list in place.
                    NGLURegion upperRightRegion = GetUpperRightRegion(layout.GetRegions);
                    NGLURegion lowerLeftRegion = GetLowerLeftRegion(layout.GetRegions);
                    NGLURegion lowerRightRegion = GetLowerRightRegion(layout.GetRegions);

                    // If any corner region is missing or lacks a needed attribute, the method
                    // returns false without saving a diagnostic layout.
                    if (upperRightRegion != null && lowerLeftRegion != null && lowerRightRegion != null &&
                        upperRightRegion.HasAttribute("ImageLayoutXloc") &&
                        upperRightRegion.HasAttribute("ImageLayoutWidth") &&
                        lowerLeftRegion.HasAttribute("ImageLayoutYloc") &&
                        lowerLeftRegion.HasAttribute("ImageLayoutHeight") &&
                        lowerRightRegion.HasAttribute("ImageLayoutXloc") &&
                        lowerRightRegion.HasAttribute("ImageLayoutWidth") &&
                        lowerRightRegion.HasAttribute("ImageLayoutYloc") &&
                        lowerRightRegion.HasAttribute("ImageLayoutHeight"))
                    {
                        double left = rect.X;
                        double right = rect.Width;
                        double highXLoc = (double)upperRightRegion.GetAttribute("ImageLayoutXloc");
                        double highXWidth = (double)upperRightRegion.GetAttribute("ImageLayoutWidth");
                        double highYLoc = (double)upperRightRegion.GetAttribute("ImageLayoutYloc");

                        // Upper-right region: its right edge, Xloc plus Width, must meet the
                        // content's right edge, and its Yloc the content's top, each within 0.05.
                        if (0.05 > Math.Abs((((double)upperRightRegion.GetAttribute("ImageLayoutXloc")) +
                            ((double)upperRightRegion.GetAttribute("ImageLayoutWidth"))) - (rect.X + rect.Width)) &&
                            0.05 > Math.Abs((((double)upperRightRegion.GetAttribute("ImageLayoutYloc"))) - rect.Y))
                        {
                            // Lower-left region: its bottom, text box included, must meet the
                            // content's bottom, and its Xloc the content's left, within 0.05.
                            if (0.05 > Math.Abs(GetRegionOrigonToHeight(lowerLeftRegion) - (rect.Y + rect.Height)) &&
                                0.05 > Math.Abs((((double)lowerLeftRegion.GetAttribute("ImageLayoutXloc"))) - rect.X))
                            {
                                // Lower-right region: its right and bottom edges, text box
                                // included, must meet the content's right and bottom edges within
                                // 0.05.
                                if (0.05 > Math.Abs(GetRegionOrigonToWidth(lowerRightRegion) - (rect.X + rect.Width)) &&
                                    0.05 > Math.Abs(GetRegionOrigonToHeight(lowerRightRegion) - (rect.Y + rect.Height)))
                                {
                                    // Edge checking
                                    if (EdgeCheck(layout, rect))
                                    {
                                        // With every corner aligned and EdgeCheck passed, the one
                                        // remaining test compares the center of the usable area
                                        // with the center of the content.
                                        double lrXCenterLine = vWidth / 2 + lm;
                                        double tbYCenterLine = vHeight / 2 + tm;
                                        double compositeXCenterLine = rect.Width / 2 + rect.X;
                                        double compositeYCenterLine = rect.Height / 2 + rect.Y;
                                        rVal = true;
                                        // Fails only when bAspect is set, the margins are
                                        // symmetric, the inherited Margin is 0, and either center
                                        // is off by more than 0.05. Example: lm = rm = 0.5 and
                                        // vWidth 9 put the center at 5.0; content at X 0.5 that is
                                        // 8.8 wide centers at 4.9, off by 0.1, so the layout is
                                        // rejected.
                                        if (rVal && bAspect && isMarginSame && 
                                            0 == Margin && (0.05 < Math.Abs(lrXCenterLine - compositeXCenterLine)
                                            || 0.05 < Math.Abs(tbYCenterLine - compositeYCenterLine)))
                                        {

                                            // Logs both center offsets, followed by the title when
                                            // there is one.
                                            if (!string.IsNullOrEmpty(layout.Title))
                                                Log.LogDebug("XCL: " + (Math.Abs(lrXCenterLine - compositeXCenterLine)).ToString()
                                                    + ",   YCL: " + (Math.Abs(tbYCenterLine - compositeYCenterLine)).ToString() + "  " + layout.Title);
                                            else
                                                Log.LogDebug("XCL: " + (Math.Abs(lrXCenterLine - compositeXCenterLine)).ToString()
                                                    + ",   YCL: " + (Math.Abs(tbYCenterLine - compositeYCenterLine)).ToString());
                                            rVal = false;
                                            layout.SaveLayoutToFolder("Final_composite_Layout_check_NOT_centered");
                                        }
                                    }
                                    else
                                    {
                                        layout.SaveLayoutToFolder("EdgeCheck_failure");
                                    }
                                }
                                else
                                {
                                    layout.SaveLayoutToFolder("four_corner_regions_failure_lowerRight");
                                }
                            }
                            else
                            {
                                layout.SaveLayoutToFolder("four_corner_regions_failure_lowerLeft");
                            }
                        }
                        else
                        {
                            layout.SaveLayoutToFolder("four_corner_regions_failure_upperRight");
                        }
                    }
                }
                else
                {
                    layout.SaveLayoutToFolder("margins_boundingrect_comparison_failure");
                }
            }
            else
            {
                layout.SaveLayoutToFolder("compositeAreaTolerance_failure");
            }

            return rVal;
        }

        /// <summary>
        /// Right edge of a region: Xloc plus Width, replaced by the first text box's outer right
        /// edge when one exists. Returns 0 for a null region or one missing Xloc, Yloc or Width.
        /// Example: an image at X 2 with width 3 gives 5, but a text box at outer X 2 with outer
        /// width 3.2 gives 5.2.
        /// </summary>
        private double GetRegionOrigonToWidth(NGLURegion region)
        {
            double val = 0;
            if (region != null)
            {
                if (region.HasAttribute("ImageLayoutXloc") &&
                            region.HasAttribute("ImageLayoutYloc") &&
                            region.HasAttribute("ImageLayoutWidth"))
                {
                    val = ((double)region.GetAttribute("ImageLayoutXloc")) +
                        ((double)region.GetAttribute("ImageLayoutWidth"));
                    INGLUTextBox tb = region.GetNGLUTextBox(0);
                    if (tb != null)
                    {
                        val = tb.OuterXloc + tb.OuterWidth;
                    }
                }
            }

            return val;
        }

        /// <summary>
        /// Bottom-edge counterpart: Yloc plus Height, or the first text box's OuterYloc plus
        /// OuterHeight when one exists; 0 for a null region or missing attributes.
        /// </summary>
        private double GetRegionOrigonToHeight(NGLURegion region)
        {
            double val = 0;
            if (region != null)
            {
                if (region.HasAttribute("ImageLayoutXloc") &&
                            region.HasAttribute("ImageLayoutYloc") &&
                            region.HasAttribute("ImageLayoutHeight"))
                {
                    val = ((double)region.GetAttribute("ImageLayoutYloc")) +
                        ((double)region.GetAttribute("ImageLayoutHeight"));
                    INGLUTextBox tb = region.GetNGLUTextBox(0);
                    if (tb != null)
                    {
                        val = tb.OuterYloc + tb.OuterHeight;
                    }
                }
            }

            return val;
        }

        /// <summary>
        /// Checks that the regions along each side of the content box line up evenly. For the top,
        /// left, right and bottom sides in turn, it gathers the start and end coordinate of every
        /// region that touches that side within 0.015, using the text box when it lies on the edge.
        /// It sorts these values and counts the neighbouring gaps no larger than the smallest gap
        /// so far plus 0.02. Top and bottom need that count to equal half the number of values;
        /// left and right need at least half.
        /// </summary>
        private bool EdgeCheck(NGLUPageLayout layout, RectangleF rect)
        {
            bool bGood = false;
            if (layout != null)
            {
                // Top side: for each region whose text box or image starts at the content's top
                // edge, its X range is collected.
                List<double> edgeLine = new List<double>();
                foreach (NGLURegion region in layout.GetRegions)
                {
                    if (region.HasAttribute("ImageLayoutXloc") &&
                        region.HasAttribute("ImageLayoutYloc") &&
                        region.HasAttribute("ImageLayoutWidth"))
                    {
                        INGLUTextBox tb = region.GetNGLUTextBox(0);
                        if (tb != null && 0.015 > Math.Abs(tb.OuterYloc - rect.Top))
                        {
                            // A text box on the top edge supplies the start; the end comes from
                            // GetRegionOrigonToWidth, which also prefers the text box.
                            edgeLine.Add(tb.OuterXloc);
                            edgeLine.Add(GetRegionOrigonToWidth(region));
                        }
                        else if (0.015 > Math.Abs(((double)region.GetAttribute("ImageLayoutYloc")) - rect.Top))
                        {
                            edgeLine.Add(((double)region.GetAttribute("ImageLayoutXloc")));
                            edgeLine.Add(GetRegionOrigonToWidth(region));
                        }
                    }
                }

                // With no region on the top edge, the method returns false.
                if (0 < edgeLine.Count)
                {
                    edgeLine.Sort();
                    int harmonyCount = 0;
                    int i = 0;
                    // Example: two regions spanning 0 to 4 and 4.1 to 8 give 0, 4, 4.1, 8. The
                    // first gap, 4, sets the minimum and counts; the gap 0.1 lowers the minimum
                    // and counts; the gap 3.9 exceeds 0.12 and does not. The count 2 equals 4 / 2,
                    // so the side passes.
                    double pre = edgeLine[0];
                    double cur = 0;
                    double mininum = 1000;
                    for (i = 1; i < edgeLine.Count; i++)
                    {
                        cur = edgeLine[i];
                        // The minimum is updated before the test, so the first gap always counts,
                        // as does any gap that becomes the new minimum.
                        if (mininum > cur - pre)
                            mininum = cur - pre;
                        if (mininum + 0.02 > Math.Abs(cur - pre))
                        {
                            harmonyCount++;
                        }
                        pre = cur;
                    }

                    // The top side needs an exact match; for an odd count, integer division rounds
                    // down.
                    if (harmonyCount == (int)(edgeLine.Count / 2))
                    {
                        edgeLine.Clear();
                        // Left side: the Y ranges of regions whose image or text box starts at the
                        // content's left edge.
                        foreach (NGLURegion region in layout.GetRegions)
                        {
                            if (region.HasAttribute("ImageLayoutXloc") &&
                            region.HasAttribute("ImageLayoutYloc") &&
                            region.HasAttribute("ImageLayoutHeight"))
                            {
                                INGLUTextBox tb = region.GetNGLUTextBox(0);
                                if (tb != null && 0.015 > Math.Abs(tb.OuterXloc - rect.Left))
                                {
                                    edgeLine.Add(tb.OuterYloc);
                                    edgeLine.Add(GetRegionOrigonToHeight(region));
                                }
                                else if (0.015 > Math.Abs(((double)region.GetAttribute("ImageLayoutXloc")) - rect.Left))
                                {
                                    edgeLine.Add(((double)region.GetAttribute("ImageLayoutYloc")));
                                    edgeLine.Add(GetRegionOrigonToHeight(region));
                                }
                            }
                        }

                        edgeLine.Sort();
                        harmonyCount = 0;
                        i = 0;
                        pre = edgeLine[0];
                        cur = 0;
                        mininum = 1000;
                        for (i = 1; i < edgeLine.Count; i++)
                        {
                            cur = edgeLine[i];
                            if (mininum > cur - pre)
                                mininum = cur - pre;
                            if (mininum + 0.02 > Math.Abs(cur - pre))
                            {
                                harmonyCount++;
                            }
                            pre = cur;
                        }

                        // The left side passes with at least half.
                        if (harmonyCount >= (int)(edgeLine.Count / 2))
                        {
                            edgeLine.Clear();
                            // Right side: the Y ranges of regions whose image or text box ends at
                            // the content's right edge.
                            foreach (NGLURegion region in layout.GetRegions)
                            {
                                if (region.HasAttribute("ImageLayoutXloc") &&
                                region.HasAttribute("ImageLayoutYloc") &&
                                region.HasAttribute("ImageLayoutHeight"))
                                {
                                    INGLUTextBox tb = region.GetNGLUTextBox(0);
                                    if (tb != null && 0.015 > Math.Abs(tb.OuterXloc + tb.OuterWidth - rect.Right))
                                    {
                                        edgeLine.Add(tb.OuterYloc);
                                        edgeLine.Add(GetRegionOrigonToHeight(region));
                                    }
                                    else if (0.015 > Math.Abs(((double)region.GetAttribute("ImageLayoutXloc")) + ((double)region.GetAttribute("ImageLayoutWidth"))
                                        - rect.Right))
                                    {
                                        edgeLine.Add(((double)region.GetAttribute("ImageLayoutYloc")));
                                        edgeLine.Add(GetRegionOrigonToHeight(region));
                                    }
                                }
                            }
                            // An empty right side returns false.
                            if (0 < edgeLine.Count)
                            {
                                edgeLine.Sort();
                                harmonyCount = 0;
                                i = 0;
                                pre = edgeLine[0];
                                cur = 0;
                                mininum = 1000;
                                for (i = 1; i < edgeLine.Count; i++)
                                {
                                    cur = edgeLine[i];
                                    if (mininum > cur - pre)
                                        mininum = cur - pre;
                                    if (mininum + 0.02 > Math.Abs(cur - pre))
                                    {
                                        harmonyCount++;
                                    }
                                    pre = cur;
                                }

                                if (harmonyCount >= (int)(edgeLine.Count / 2))
                                {
                                    edgeLine.Clear();
                                    // Bottom side: the X ranges of regions whose image or text box
                                    // bottom meets the content's bottom.
                                    foreach (NGLURegion region in layout.GetRegions)
                                    {
                                        if (region.HasAttribute("ImageLayoutXloc") &&
                                        region.HasAttribute("ImageLayoutYloc") &&
                                        region.HasAttribute("ImageLayoutHeight") &&
                                        region.HasAttribute("ImageLayoutWidth"))
                                        {
                                            INGLUTextBox tb = region.GetNGLUTextBox(0);
                                            if (tb != null && 0.015 > Math.Abs(tb.OuterYloc + tb.OuterHeight - rect.Bottom))
                                            {
                                                edgeLine.Add(tb.OuterXloc);
                                                edgeLine.Add(GetRegionOrigonToWidth(region));
                                            }
                                            else if (0.015 > Math.Abs(GetRegionOrigonToHeight(region) - rect.Bottom))
                                            {
                                                edgeLine.Add(((double)region.GetAttribute("ImageLayoutXloc")));
                                                edgeLine.Add(GetRegionOrigonToWidth(region));
                                            }
                                        }
                                    }

                                    edgeLine.Sort();
                                    harmonyCount = 0;
                                    i = 0;
                                    pre = edgeLine[0];
                                    cur = 0;
                                    mininum = 1000;
                                    for (i = 1; i < edgeLine.Count; i++)
                                    {
                                        cur = edgeLine[i];
                                        if (mininum > cur - pre)
                                            mininum = cur - pre;
                                        if (mininum + 0.02 > Math.Abs(cur - pre))
                                        {
                                            harmonyCount++;
                                        }
                                        pre = cur;
                                    }

                                    // Exact match again, as on the top side.
                                    if (harmonyCount == (int)(edgeLine.Count / 2))
                                    {
                                        bGood = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return bGood;
        }

        /// <summary>
        /// Sorts the given list in place with NGLURegionYHeightComparer, so the caller's list order
        /// changes, then walks it in that order. A region replaces the current pick when its right
        /// edge, Xloc plus Width, is above the largest seen so far or within 0.05 of it, so later
        /// regions in the sorted order win near-ties. Returns null for a null list.
        /// </summary>
        private NGLURegion GetLowerRightRegion(List<NGLURegion> list)
        {
            NGLURegion region = null;
            if (list != null)
            {
                NGLURegion maxRightRegion = null;
                list.Sort(new NGLURegionYHeightComparer());
                double maxRight = -100000;
                double maxBottom = -100000;
                foreach (NGLURegion rg in list)
                {
                    if (rg.HasAttribute("ImageLayoutXloc") &&
                        rg.HasAttribute("ImageLayoutYloc") &&
                        rg.HasAttribute("ImageLayoutXloc") &&
                        rg.HasAttribute("ImageLayoutYloc"))
                    {
                        if (maxBottom < (double)(rg.GetAttribute("ImageLayoutYloc")) +
                            ((double)(rg.GetAttribute("ImageLayoutHeight"))) ||
                            0.05 > Math.Abs(maxBottom - (((double)(rg.GetAttribute("ImageLayoutYloc"))) +
                            ((double)(rg.GetAttribute("ImageLayoutHeight"))))
                        ))
                        {
                            if (maxRight < ((double)(rg.GetAttribute("ImageLayoutXloc"))) +
                                ((double)(rg.GetAttribute("ImageLayoutWidth"))) ||
                                0.05 > Math.Abs(maxRight - (((double)(rg.GetAttribute("ImageLayoutXloc"))) +
                                ((double)(rg.GetAttribute("ImageLayoutWidth"))))
                            ))
                            {
                                maxRightRegion = rg;
                                maxRight = ((double)(rg.GetAttribute("ImageLayoutXloc"))) +
                                ((double)(rg.GetAttribute("ImageLayoutWidth")));
                            }
                        }
                    }
                }
                region = maxRightRegion;
            }

            return region;
        }

        /// <summary>
        /// Sorts the list in place with NGLURegionXWidthComparer. Among regions whose Xloc is
        /// below, or within 0.05 of, the smallest so far, it keeps the one with a larger Yloc;
        /// minTop tracks an X value despite its name. Example, if the sort leaves the order (0,0),
        /// (0,4), (3,4): the pick becomes (0,0), then (0,4), and (3,4) fails the X test.
        /// </summary>
        private NGLURegion GetLowerLeftRegion(List<NGLURegion> list)
        {
            NGLURegion region = null;
            if (list != null)
            {
                NGLURegion minLeftRegion = null;
                list.Sort(new NGLURegionXWidthComparer());
                double minTop = 100000;
                double maxBottom = -100000;
                foreach (NGLURegion rg in list)
                {
                    if (rg.HasAttribute("ImageLayoutXloc") &&
                        rg.HasAttribute("ImageLayoutYloc"))
                    {
                        if (minTop > (double)(rg.GetAttribute("ImageLayoutXloc")) ||
                            0.05 > Math.Abs(minTop - ((double)(rg.GetAttribute("ImageLayoutXloc")))))
                        {
                            minTop = (double)(rg.GetAttribute("ImageLayoutXloc"));
                            if (maxBottom < (double)(rg.GetAttribute("ImageLayoutYloc")))
                            {
                                minLeftRegion = rg;
                                maxBottom = (double)(rg.GetAttribute("ImageLayoutYloc"));
                            }
                        }
                    }
                }
                region = minLeftRegion;
            }
            return region;
        }

        /// <summary>
        /// Mirror for the top edge: sorts in place with NGLURegionYHeightComparer, then, among
        /// regions whose Yloc is below or within 0.05 of the smallest so far, keeps the one with a
        /// larger Xloc. The result follows the sorted order, because each admitted region moves
        /// minTop even when it does not become the pick.
        /// </summary>
        private NGLURegion GetUpperRightRegion(List<NGLURegion> list)
        {
            NGLURegion region = null;
            if (list != null)
            {
                NGLURegion maxTop = null;
                list.Sort(new NGLURegionYHeightComparer());
                double minTop = 100000;
                double maxRight = -100000;
                foreach (NGLURegion rg in list)
                {
                    if (rg.HasAttribute("ImageLayoutXloc") &&
                        rg.HasAttribute("ImageLayoutYloc"))
                    {
                        if (minTop > (double)(rg.GetAttribute("ImageLayoutYloc")) ||
                            0.05 > Math.Abs(minTop - ((double)(rg.GetAttribute("ImageLayoutYloc")))))
                        {
                            minTop = (double)(rg.GetAttribute("ImageLayoutYloc"));
                            if (maxRight < (double)(rg.GetAttribute("ImageLayoutXloc")))
                            {
                                maxTop = rg;
                                maxRight = (double)(rg.GetAttribute("ImageLayoutXloc"));
                            }
                        }
                    }
                }
                region = maxTop;
            }

            return region;
        }
        
        /// <summary>
        /// Multiplies each region's image and region positions and sizes by scalefactor, along with
        /// the first text box's inner and outer X and Y positions; text box sizes stay as they are.
        /// Example: factor 0.5 moves an image at X 4 with width 6 to X 2 with width 3. The list is
        /// first sorted in place with NGLURegionXYLocComparer.
        /// </summary>
        private void ScaleLayout(NGLUPageLayout pSecondLayout, double scalefactor)
        {
            List<NGLURegion> list = pSecondLayout.GetRegions;
            list.Sort(new NGLURegionXYLocComparer());
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    NGLURegion region = list[i];
                    region.SetRegionAttribute("ImageLayoutWidth", ((double)region.GetRegionAttribute("ImageLayoutWidth")) * scalefactor);
                    region.SetRegionAttribute("ImageLayoutHeight", ((double)region.GetRegionAttribute("ImageLayoutHeight")) * scalefactor);
                    region.SetRegionAttribute("ImageLayoutXloc", ((double)region.GetRegionAttribute("ImageLayoutXloc")) * scalefactor);
                    region.SetRegionAttribute("ImageLayoutYloc", ((double)region.GetRegionAttribute("ImageLayoutYloc")) * scalefactor);
                    region.SetRegionAttribute("RegionWidth", ((double)region.GetRegionAttribute("RegionWidth")) * scalefactor);
                    region.SetRegionAttribute("RegionHeight", ((double)region.GetRegionAttribute("RegionHeight")) * scalefactor);
                    region.SetRegionAttribute("RegionXloc", ((double)region.GetRegionAttribute("RegionXloc")) * scalefactor);
                    region.SetRegionAttribute("RegionYloc", ((double)region.GetRegionAttribute("RegionYloc")) * scalefactor);
                    INGLUTextBox tb = region.GetNGLUTextBox(0);
                    if (tb != null)
                    {
                        tb.InnerXloc = tb.InnerXloc * scalefactor;
                        tb.OuterXloc = tb.OuterXloc * scalefactor;
                        tb.InnerYloc = tb.InnerYloc * scalefactor;
                        tb.OuterYloc = tb.OuterYloc * scalefactor;
                    }
                }
            }
        }

        /// <summary>
        /// Fits a layout by height. PrivateCalculateImageSize runs on a page four canvas widths
        /// wide but only one page height tall, with all margins zero, which gives the layout far
        /// more width than height to work with. The changed page size and margins remain on the
        /// layout until GetCompositeLayout sets the final ones.
        /// </summary>
        private void OptimizeHeight(ref NGLUPageLayout layout)
        {
            layout.SetPageSize(_CanvasWidth * 4, _PageHeight);
            layout.SetLayoutMargin(0, 0, 0, 0);
            layout.PrivateCalculateImageSize(false, false, true, false);
        }

        /// <summary>
        /// Width counterpart: the page is one canvas width wide and four page heights tall, with
        /// zero margins, before PrivateCalculateImageSize runs with the same flags.
        /// </summary>
        private void OptimizeWidth(ref NGLUPageLayout layout)
        {
            layout.SetPageSize(_CanvasWidth, _PageHeight * 4);
            layout.SetLayoutMargin(0, 0, 0, 0);
            layout.PrivateCalculateImageSize(false, false, true, false);
        }

        /// <summary>
        /// Moves every region so the content's bounding box starts at 0 on the chosen axes, then
        /// adds pageWidth to X when it is non-zero. The box is measured once before the loop, so
        /// every region moves by the same amount. Returns the box after the move. Example: a box at
        /// (1.2, 0.5) moves a region at (1.5, 0.5) to (0.3, 0).
        /// </summary>
        private RectangleF ZeroShift(ref NGLUPageLayout layout, bool shiftLeft, bool shiftTop, double pageWidth = 0)
        {

            RectangleF bottomRightBB = layout.GetUnrotatedBoundingRect(layout.GetRegions);
            for (int regionitr = 0; regionitr < layout.GetRegions.Count; regionitr++)
            {
                NGLURegion region = layout.GetRegions[regionitr];

                if (shiftLeft)
                    region.SetRegionAttribute("ImageLayoutXloc", ((double)region.GetRegionAttribute("ImageLayoutXloc")) - bottomRightBB.X);
                if (shiftTop)
                    region.SetRegionAttribute("ImageLayoutYloc", ((double)region.GetRegionAttribute("ImageLayoutYloc")) - bottomRightBB.Y);
                // A pageWidth of 0 means no extra offset; the superglue path passes the first
                // layout's page width here.
                if (0 != pageWidth)
                {
                    // Shift right on the page, the width of the journal 
                    region.SetRegionAttribute("ImageLayoutXloc", 
                        (double) region.GetRegionAttribute("ImageLayoutXloc") + pageWidth);
                }
                // Region position and size are copied from the image values even when no shift
                // flag is set, so afterwards the two sets of values match.
                region.SetRegionAttribute("RegionXloc", (double)region.GetRegionAttribute("ImageLayoutXloc"));
                region.SetRegionAttribute("RegionYloc", (double)region.GetRegionAttribute("ImageLayoutYloc"));
                region.SetRegionAttribute("RegionWidth", (double)region.GetRegionAttribute("ImageLayoutWidth"));
                region.SetRegionAttribute("RegionHeight", (double)region.GetRegionAttribute("ImageLayoutHeight"));
                INGLUTextBox tb = region.GetNGLUTextBox(0);
                if (tb != null)
                {
                    if (shiftLeft)
                    {
                        tb.InnerXloc = tb.InnerXloc - bottomRightBB.X;
                        tb.OuterXloc = tb.OuterXloc - bottomRightBB.X;
                    }
                    if (shiftTop)
                    {
                        tb.InnerYloc = tb.InnerYloc - bottomRightBB.Y;
                        tb.OuterYloc = tb.OuterYloc - bottomRightBB.Y;
                    }
                    if (0 != pageWidth)
                    {
                        tb.InnerXloc = tb.InnerXloc + pageWidth;
                        tb.OuterXloc = tb.OuterXloc + pageWidth;
                    }
                    // Only regions with a text box get RegionITHeight: image height plus the text
                    // box's outer height plus its docking gap. Other regions keep their previous
                    // value.
                    region.SetRegionAttribute("RegionITHeight",
                        (double)region.GetRegionAttribute("ImageLayoutHeight") + tb.OuterHeight + (double)tb.TextboxLayoutInfo.DockingEdgeGapInInches);
                }
            }

            bottomRightBB = layout.GetUnrotatedBoundingRect(layout.GetRegions);
            return bottomRightBB;
        }

        /// <summary>
        /// Moves shiftLayout so that it starts just past baseLayout's content: to the right of the
        /// base box's right edge, below its bottom edge, or both, plus a gutter. The base box is
        /// measured once, before the loop. Returns shiftLayout's new bounding box; baseLayout is
        /// only read.
        /// </summary>
        private RectangleF ShiftRightDown(ref NGLUPageLayout baseLayout, ref NGLUPageLayout shiftLayout, bool shiftRight, bool shiftDown)
        {
            RectangleF bottomRightBB = baseLayout.GetUnrotatedBoundingRect(baseLayout.GetRegions);
            for (int regionitr = 0; regionitr < shiftLayout.GetRegions.Count; regionitr++)
            {
                NGLURegion region = shiftLayout.GetRegions[regionitr];
                // The gutter is the base layout's Gutter, or CalculateDefaultGutter when Gutter is
                // NaN or Convert.ToDecimal throws, as it does with OverflowException for infinite
                // or out-of-range values. It is worked out afresh for every region but comes out
                // the same each time.
                double gutter = 0;
                try
                {
                    if (double.IsNaN(baseLayout.Gutter))
                    {
                        gutter = CalculateDefaultGutter();
                    }
                    else
                    {
                        gutter = (double)Convert.ToDecimal(baseLayout.Gutter);
                    }
                }
                catch (Exception)
                {
                    gutter = CalculateDefaultGutter();
                }
                // Example: a base box at X 0 that is 4.5 wide, with gutter 0.125, moves a region
                // at X 0 to 4.625 and one at X 2 to 6.625.
                if (shiftRight)
                    region.SetRegionAttribute("ImageLayoutXloc", ((double)region.GetRegionAttribute("ImageLayoutXloc")) +
                        (bottomRightBB.X + bottomRightBB.Width) + gutter);
                if (shiftDown)
                    region.SetRegionAttribute("ImageLayoutYloc", ((double)region.GetRegionAttribute("ImageLayoutYloc")) +
                        (bottomRightBB.Y + bottomRightBB.Height) + gutter);

                region.SetRegionAttribute("RegionXloc", (double)region.GetRegionAttribute("ImageLayoutXloc"));
                region.SetRegionAttribute("RegionYloc", (double)region.GetRegionAttribute("ImageLayoutYloc"));
                region.SetRegionAttribute("RegionWidth", (double)region.GetRegionAttribute("ImageLayoutWidth"));
                region.SetRegionAttribute("RegionHeight", (double)region.GetRegionAttribute("ImageLayoutHeight"));

                // The first text box moves by the same offsets, keeping its place relative to the
                // image, and its RegionITHeight is recomputed.
                INGLUTextBox tb = region.GetNGLUTextBox(0);
                if (tb != null)
                {
                    if (shiftRight)
                    {
                        tb.InnerXloc = tb.InnerXloc + (bottomRightBB.X + bottomRightBB.Width) + gutter;
                        tb.OuterXloc = tb.OuterXloc + (bottomRightBB.X + bottomRightBB.Width) + gutter;
                    }
                    if (shiftDown)
                    {
                        tb.InnerYloc = tb.InnerYloc + (bottomRightBB.Y + bottomRightBB.Height) + gutter;
                        tb.OuterYloc = tb.OuterYloc + (bottomRightBB.Y + bottomRightBB.Height) + gutter;
                    }
                    region.SetRegionAttribute("RegionITHeight", 
                        (double)region.GetRegionAttribute("ImageLayoutHeight") + tb.OuterHeight + (double)tb.TextboxLayoutInfo.DockingEdgeGapInInches);
                }
            }
            bottomRightBB = shiftLayout.GetUnrotatedBoundingRect(shiftLayout.GetRegions);
            return bottomRightBB;
        }

        /// <summary>
        /// Appends the sub-layout's regions to the base's region list, then resets every base
        /// region's Region position and size to its image values and renumbers RegionID from 0.
        /// Example: a base with 3 regions and a sub-layout with 2 ends with 5 regions numbered "0"
        /// to "4". Title, margins and page size are left for the caller.
        /// </summary>
        private void AddToBase(ref NGLUPageLayout baseLayout, ref NGLUPageLayout subLayout)
        {
            for (int regionitr = 0; regionitr < subLayout.GetRegions.Count; regionitr++)
            {
                NGLURegion region = subLayout.GetRegions[regionitr];
                // Order is kept: the sub-layout's regions follow the base's own.
                baseLayout.GetRegions.Add(region);
            }

            for (int regionitr = 0; regionitr < baseLayout.GetRegions.Count; regionitr++)
            {
                NGLURegion region = baseLayout.GetRegions[regionitr];
                region.SetAttribute("RegionWidth", (double)region.GetAttribute("ImageLayoutWidth"));
                region.SetAttribute("RegionHeight", (double)region.GetAttribute("ImageLayoutHeight"));
                region.SetAttribute("RegionXloc", (double)region.GetAttribute("ImageLayoutXloc"));
                region.SetAttribute("RegionYloc", (double)region.GetAttribute("ImageLayoutYloc"));
                // IDs follow list position, so any IDs the regions had before are replaced.
                region.RegionID = regionitr.ToString();
            }
        }
    }
}
