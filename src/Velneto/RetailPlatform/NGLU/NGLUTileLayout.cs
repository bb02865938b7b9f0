/*
 * Lays out a page of photo and caption regions as tiles. AddImages builds one region per image or
 * caption list; PrivateCalculateImageSize then turns each region into a size, hands the sizes to a
 * TileLayoutAlgorithm, and copies the placed positions and sizes back onto the regions and their
 * images as attributes. Unless the efficient flag is set the layout runs twice, and the second
 * pass sizes images from the ImageWidthMod and ImageHeightMod values written by the first. After
 * the passes it applies mirroring, random tilt, captions, journals and overlap ordering.
 * ScoreLayout runs this calculation and rates the result by how closely its aspect ratio matches
 * the usable page area, plus its covered area.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Velneto.RetailPlatform.Styles;
using TileRenderer = Velneto.RetailPlatform.TileLayout.TileLayoutAlgorithm;
using Velneto.RetailPlatform.TileLayout;
using System.Linq;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.RetailPlatform.NGLU
{

    [Serializable]
    public class NGLUTileLayout : NGLUBaseLayout
    {
        /// <summary>
        /// Not serialized, so after deserialization it is null and the TileLayoutAlgorithm getter
        /// creates a new one.
        /// </summary>
        [NonSerialized]
        private TileRenderer _tileLayoutAlgorithm = new TileRenderer();

        private List<bool> _MirrorHorizontal = new List<bool>();
        private List<bool> _MirrorVertical = new List<bool>();

        /// <summary>
        /// Turns off area optimization and turns margins on; the super-glue value set here has no
        /// effect on reads, because the override below always returns false.
        /// </summary>
        public NGLUTileLayout(ILayoutStyle style)
        {
            _layoutStyle = style;
            OptimizeArea = false;
            HasMargin = true;
            IsSuperGlued = false;
        }

        protected TileRenderer TileLayoutAlgorithm
        {
            get
            {
                if (_tileLayoutAlgorithm == null)
                {
                    _tileLayoutAlgorithm = new TileRenderer();
                }

                return _tileLayoutAlgorithm;
            }
        }

        /// <summary>
        /// Always false for tile layouts, whatever value the constructor or base class assigns.
        /// </summary>
        public override bool IsSuperGlued
        {
            get { return false; }
        }

        /// <summary>
        /// Does nothing when images is null. New regions are appended to _Regions, but images and
        /// text boxes are then paired with regions by index over the whole list, starting at index
        /// 0. The number of new regions is the larger of the image and caption list counts, so a
        /// region past the end of images has only captions, and one past the end of textBoxes gets
        /// an empty caption list.
        /// </summary>
        public void AddImages(List<NGLUImage> images, List<List<NGLUTextBox>> textBoxes)
        {
            if (images != null)
            {
                int RegionCount = images.Count;

                if (textBoxes != null && RegionCount < textBoxes.Count)
                {
                    RegionCount = textBoxes.Count;
                }

                for (int i = 0; i < RegionCount; i++)
                {
                    NGLURegion newRegion = new NGLURegion(LayoutStyle);

                    _Regions.Add(newRegion);
                }

                for (int i = 0; i < _Regions.Count; i++)
                {
                    // Example: 3 images and 4 caption lists give 4 regions; the fourth has no
                    // image and takes textBoxes[3].
                    NGLUImage newImage = (i < images.Count) ? new NGLUImage(images[i]) : null;
                    List<NGLUTextBox> txtBoxeseadd = null;

                    if (textBoxes != null && i < textBoxes.Count)
                    {
                        txtBoxeseadd = textBoxes[i];
                    }
                    else
                    {
                        txtBoxeseadd = new List<NGLUTextBox>();
                    }

                    // Each caption is copied rather than shared and the copy is owned by this
                    // region, so changes to it do not reach the caller's text box.
                    List<NGLUTextBox> copiedTxtBoxes = new List<NGLUTextBox>();

                    //duplicate text boxes and associate with new regions
                    for (int t = 0; t < txtBoxeseadd.Count; t++)
                    {
                        // IsText becomes true only when at least one region receives a caption.
                        this.IsText = true;
                        NGLUTextBox copiedTxtBox = new NGLUTextBox(txtBoxeseadd[t]);
                        copiedTxtBox.SetMyObject(_Regions[i]);
                        copiedTxtBoxes.Add(copiedTxtBox);
                    }

                    if (newImage != null)
                    {
                        _Regions[i].SetMyObject(newImage);
                        newImage.SetMyObject(_Regions[i]);
                    }

                    _Regions[i].SetMyTextBoxes(copiedTxtBoxes);

                    for (int t = 0; t < copiedTxtBoxes.Count; t++)
                    {
                        copiedTxtBoxes[t].SetMyObject(_Regions[i]);
                    }
                }

                // The first image region with no ImageEditsObj is moved to the middle of the list.
                // Example: with 5 regions one is removed leaving 4, floor(4 / 2.0) is 2, so it
                // ends up third of five; with 4 regions it goes to index 1.
                NGLURegion SpecialRegion = null;

                for (int i = 0; i < _Regions.Count; i++)
                {
                    INGLUImage img = _Regions[i].GetMyObject() as INGLUImage;

                    if (img != null && img.ImageEditsObj == null)
                    {
                        SpecialRegion = _Regions[i];
                        _Regions.Remove(SpecialRegion);
                        break;
                    }
                }

                if (SpecialRegion != null)
                {
                    double halfCount = _Regions.Count / 2.0;
                    _Regions.Insert((int)Math.Floor(halfCount), SpecialRegion);
                }

                // Numbers regions after that move: the RegionID attribute holds the list position,
                // while the RegionID property takes the next value of RegionIdSeed, which keeps
                // rising across calls.
                for (int i = 0; i < _Regions.Count; i++)
                {
                    _Regions[i].SetAttribute("RegionID", (double)i);

                    _Regions[i].RegionID = RegionIdSeed++.ToString();
                }
            }
        }

        public override bool ScoreLayout(List<NGLUAlgorithm.PluginData> plugins)
        {
            // Runs the two-pass sizing, with the efficient flag off, before scoring; the plugins
            // argument is not read and the method always returns true.
            PrivateCalculateImageSize(false, false, false, false);

            double LayoutAspectScore = 0;

            if (0 < TileLayoutAlgorithm.Height && 0 < TileLayoutAlgorithm.Width)
            {
                // Aspect ratio of the canvas inside the margins; the check below replaces it with
                // the raw canvas ratio when all four margins are -1.
                double pageAspectRatio = (CanvasWidth - (_MarginLeft + _MarginRight)) / (CanvasHeight - (_MarginTop + _MarginBottom));

                if (-1 == _MarginTop && -1 == _MarginBottom && -1 == _MarginLeft && -1 == _MarginRight)
                {
                    pageAspectRatio = CanvasWidth / CanvasHeight;
                }

                double layoutAspectRatio = TileLayoutAlgorithm.Width / TileLayoutAlgorithm.Height;
                // A perfect match scores 100 and each 0.01 of ratio difference costs one point.
                // Example: a page ratio of 0.75 and a layout ratio of 0.8 give 100 - 5 = 95; very
                // different ratios push the score below zero.
                LayoutAspectScore = 100 - (100 * Math.Abs(layoutAspectRatio - pageAspectRatio));
                Console.WriteLine(this.Title + " LayoutAspectScore score: " + LayoutAspectScore);
            }

            // A mirrored layout loses half a point per mirrored axis, so an unmirrored layout with
            // otherwise equal scores ranks higher.
            if (MirrorHorizontal)
                LayoutAspectScore -= 0.5;

            if (MirrorVertical)
                LayoutAspectScore -= 0.5;

            this.FitnessScore = LayoutAspectScore;
            double regionCoverage = TileLayoutAlgorithm.Height * TileLayoutAlgorithm.Width;
            // Adds the tiled area, width times height, and the tiling algorithm's own fitness;
            // layouts with ShuffleParam below 2, or a full spread, get a further 50 points.
            this.FitnessScore += (regionCoverage + TileLayoutAlgorithm.FitnessScore);

            if (this.ShuffleParam < 2 || IsFullSpread)
                this.FitnessScore += 50;

            // Stored as the PageScore attribute so the score stays with the layout's other
            // attributes.
            SetAttribute("PageScore", FitnessScore);

            Console.WriteLine(this.Title + ": FitnessScore: " + this.FitnessScore);

            return true;
        }

        /// <summary>
        /// SuperGlue is ignored: sizing always runs without super glue and with two passes, then
        /// the base class adjusts the edges.
        /// </summary>
        public override void CalculateImageSize(bool IsLeftMargin, bool SuperGlue)
        {
            PrivateCalculateImageSize(IsLeftMargin, false, false, false);
            AdjustEdges();
        }

        /// <summary>
        /// Returns true when the tiling algorithm ran, which happens whenever at least one region
        /// exists; with no regions only the steps after the passes run and the result is false.
        /// </summary>
        public override bool PrivateCalculateImageSize(bool IsLeftMargin, bool bInternal, bool bSuperGlue = true, bool bEfficient = false)
        {
            bool bHasRun = false;

            // For the TileSpiral style the full-bleed type is rewritten on the style object
            // itself: Crop for ShuffleParam 1 or 3, None otherwise. The change stays on that style
            // after the call.
            if (null != _layoutStyle && _layoutStyle.LayoutAlgorithm.Equals(LayoutAlgorithm.TileSpiral))
            {
                _layoutStyle.FullBleedType = FullBleedType.None;
                if (ShuffleParam == 1 || ShuffleParam == 3)
                {
                    if (null != _layoutStyle)
                    {
                        _layoutStyle.FullBleedType = FullBleedType.Crop;
                    }
                    else
                    {
                        TileLayoutAlgorithm.FullBleed = true;
                    }
                }
            }

            // These flags are reset on every call so settings from a previous run do not carry
            // over; HasRun false makes the first pass below clear and reload the elements. Element
            // randomization is on only for single-page products.
            TileLayoutAlgorithm.FullBleed = false;
            TileLayoutAlgorithm.HasRun = false;
            TileLayoutAlgorithm.IsCaption = false;
            TileLayoutAlgorithm.EnableRandomizeElements = IsSinglePageProduct;
            TileLayoutAlgorithm.ShuffleParam = ShuffleParam;

            if (IsFullSpread)
            {
                TileLayoutAlgorithm.LayoutRCDirection = LayoutDirection.LeftToRight;
                TileLayoutAlgorithm.UseColumns = true;
            }

            SizeF[] elements = new SizeF[_Regions.Count];
            SizeF[] captionelements = new SizeF[_Regions.Count];
            string[] productids = new string[_Regions.Count];
            double[] captiondockingedgeinchelements = new double[_Regions.Count];

            // Width given to the tiler: the whole canvas, or the page width less Margin when a
            // positive margin applies and the layout is not a full spread.
            double Layoutwidth = _CanvasWidth;

            if (0 < Margin && HasMargin && !IsFullSpread)
            {
                Layoutwidth = _PageWidth - Margin;
            }

            // Regions are sorted before the arrays are filled, so index i in the element, caption,
            // product id and docking-gap arrays refers to the same region.
            this._Regions.Sort(new NGLURegionIdComparer());

            for (int i = 0; i < this._Regions.Count; i++)
            {
                NGLURegion curRegion = _Regions[i];

                if (curRegion != null)
                {
                    productids[i] = curRegion.RegionID;
                    INGLUTextBox txtBox = curRegion.GetNGLUTextBox(0);

                    // The docking-edge gap comes only from a region's first caption and only when
                    // captions are supported; otherwise it is 0.
                    if (null != txtBox && null != txtBox.TextboxLayoutInfo && SupportsCaptions)
                    {
                        this.IsText = true;
                        TileLayoutAlgorithm.IsCaption = true;
                        captiondockingedgeinchelements[i] = (double)txtBox.TextboxLayoutInfo.DockingEdgeGapInInches;
                    }
                    else
                    {
                        captiondockingedgeinchelements[i] = 0.0;
                    }
                }
            }

            bool bShift = false;

            if (0 < _Regions.Count)
            {
                // One pass in efficient mode, two otherwise.
                int iMaxLayoutUpdate = 1;

                if (!bEfficient)
                    iMaxLayoutUpdate = 2;

                for (int i = 0; i < iMaxLayoutUpdate; i++)
                {
                    if (false == TileLayoutAlgorithm.HasRun)
                    {
                        TileLayoutAlgorithm.layoutElements.Clear();
                        TileLayoutAlgorithm.Reset(Layoutwidth, _CanvasHeight);
                    }

                    // The last argument is true only on the first pass, so the second pass sizes
                    // images from the layout sizes that UpdateTileRunToRegion stored after the
                    // first.
                    UpdateTileRegions(elements, captionelements, IsLeftMargin, bInternal, bSuperGlue, bEfficient, (i == 0));

                    if (false == TileLayoutAlgorithm.HasRun)
                    {
                        TileLayoutAlgorithm.AddElements(elements);
                        TileLayoutAlgorithm.AddProductIds(productids);
                    }
                    if (SupportsCaptions)
                    {
                        TileLayoutAlgorithm.AddCaptionElements(captionelements);
                        TileLayoutAlgorithm.AddCaptionDockingEdgeInInchesElements(captiondockingedgeinchelements);
                    }

                    // Canvas, gutters, offsets and boundaries are configured only on the first
                    // pass; a second pass reuses them.
                    if (i == 0)
                    {
                        TileLayoutAlgorithm.LayoutScale = 1;
                        TileLayoutAlgorithm.LayoutStrategyEnum = LayoutStrategy.Default;
                        TileLayoutAlgorithm.CanvasHeight = _CanvasHeight;
                        TileLayoutAlgorithm.CanvasWidth = Layoutwidth;
                        TileLayoutAlgorithm.OptimizeAR = true;

                        TileLayoutAlgorithm.GutterHoriz = (HorizontalGutter);
                        TileLayoutAlgorithm.GutterVert = (VerticalGutter);

                        // A NaN gutter means no gutter was set, and a computed default is used
                        // instead.
                        if (double.IsNaN(HorizontalGutter))
                        {
                            TileLayoutAlgorithm.GutterHoriz = CalculateDefaultGutter();
                        }

                        if (double.IsNaN(VerticalGutter))
                        {
                            TileLayoutAlgorithm.GutterVert = CalculateDefaultGutter();
                        }

                        TileLayoutAlgorithm.XOffset = MarginLeft;
                        TileLayoutAlgorithm.YOffset = MarginTop;
                        TileLayoutAlgorithm.LayoutWidthBoundary = TileLayoutAlgorithm.CanvasWidth - (MarginLeft + MarginRight);
                        TileLayoutAlgorithm.LayoutHeightBoundary = TileLayoutAlgorithm.CanvasHeight - (MarginTop + MarginBottom);

                        double InPlacePadding = Config.Cfg.GetDouble("NGLUAlgorithm", "AdditionalFramingLayoutMargin", .375d);
                        double leftmargin = MarginLeft;
                        double rightmargin = MarginRight;
                        double topmargin = MarginTop;
                        double bottommargin = MarginBottom;

                        // True when ShuffleParam divides 2 evenly, that is for 1 or 2; otherwise
                        // the configured padding, 0.375 by default, is added on all four sides.
                        // Example: ShuffleParam 3, all margins 0.5 and padding 0.375 give offsets
                        // of 0.875 and a width boundary of CanvasWidth - 1.75.
                        bool bNoFramingPadding = (0 == (2 % ShuffleParam));

                        if (!bNoFramingPadding)
                        {
                            TileLayoutAlgorithm.XOffset = MarginLeft + InPlacePadding;
                            TileLayoutAlgorithm.YOffset = MarginTop + InPlacePadding;

                            leftmargin = MarginLeft + InPlacePadding;
                            rightmargin = MarginRight + InPlacePadding;
                            topmargin = MarginTop + InPlacePadding;
                            bottommargin = MarginBottom + InPlacePadding;
                        }

                        // Kept for ProcessRandomTilt, which passes it on as the tilt helper's
                        // RangeShift setting.
                        bShift = bNoFramingPadding;

                        TileLayoutAlgorithm.LayoutWidthBoundary = TileLayoutAlgorithm.CanvasWidth - (leftmargin + rightmargin);
                        TileLayoutAlgorithm.LayoutHeightBoundary = TileLayoutAlgorithm.CanvasHeight - (topmargin + bottommargin);
                    }

                    // Overlap and Crop both turn on full bleed and Crop also turns on cropping;
                    // only Overlap uses the overlap run, while every other type and the no-style
                    // case use the resize run.
                    if (null != _layoutStyle)
                    {
                        if (_layoutStyle.FullBleedType == FullBleedType.Overlap)
                        {
                            TileLayoutAlgorithm.FullBleed = true;
                        }
                        if (_layoutStyle.FullBleedType == FullBleedType.Crop)
                        {
                            TileLayoutAlgorithm.FullBleed = true;
                            TileLayoutAlgorithm.Crop = true;
                        }

                        if (_layoutStyle.FullBleedType == FullBleedType.Overlap)
                        {
                            TileLayoutAlgorithm.RunLayoutOverlap();
                        }
                        else
                        {
                            TileLayoutAlgorithm.RunLayoutResize();
                        }

                        bHasRun = true;

                    }
                    else
                    {
                        TileLayoutAlgorithm.RunLayoutResize();
                        bHasRun = true;
                    }

                    // Cropped full-bleed offsets are adjusted once, after the final pass, not
                    // after each pass.
                    if (null != _layoutStyle && i == (iMaxLayoutUpdate - 1) && _layoutStyle.FullBleedType == FullBleedType.Crop)
                    {
                        TileLayoutAlgorithm.AdjustOffsets();
                   }

                    // Results are copied onto the regions after every pass; this is what supplies
                    // the second pass with its ImageWidthMod and ImageHeightMod inputs.
                    UpdateTileRunToRegion();
                    ProcessCaptions();
                    ProcessJournals();

                }
            }

            IsLeft = IsLeftMargin;

            // These steps run once, after all passes: base sizing, mirroring when either axis is
            // set, tilt, captions and journals again after mirroring and tilt have moved regions,
            // and overlap stacking last.
            InnerCalculateImageSize(IsLeftMargin);

            if (MirrorHorizontal || MirrorVertical)
            {
                MirrorLayout(MirrorHorizontal, MirrorVertical);
            }

            ProcessRandomTilt(bShift);
            ProcessCaptions();
            ProcessJournals();
            ProcessOverlapOrdering();

            // Left true after the call; the next call to this method sets it back to false before
            // laying out.
            TileLayoutAlgorithm.HasRun = true;
            SaveLayoutToFolder("");

            return bHasRun;
        }

        /// <summary>
        /// For the Random, Staggered and Corners overlap types the region list is replaced by the
        /// base class's arrangement and then sorted by z-order; any other type, or no style, leaves
        /// the order unchanged.
        /// </summary>
        private void ProcessOverlapOrdering()
        {
            if (null != _layoutStyle)
            {
                if (LayoutStyle.OverlapType == OverlapType.Random)
                {
                    _Regions = GetRandomRegions();
                }
                else if (LayoutStyle.OverlapType == OverlapType.Staggered)
                {
                    _Regions = GetStaggeredRegions();
                }
                else if (LayoutStyle.OverlapType == OverlapType.Corners)
                {
                    _Regions = GetOverlapCornerRegions();
                }

                if (LayoutStyle.OverlapType == OverlapType.Random || 
                    LayoutStyle.OverlapType == OverlapType.Staggered || 
                    LayoutStyle.OverlapType == OverlapType.Corners)                    
                {
                    _Regions.Sort(new NGLUBaseLayoutZOrderComparer());
                }
            }
        }

        /// <summary>
        /// Does nothing unless RandomTilt is set; regions are rotated about their own centres
        /// within the configured start and end angles, and the helper's list replaces _Regions.
        /// rangeShift is true when no framing padding was added.
        /// </summary>
        private void ProcessRandomTilt(bool rangeShift)
        {
            if (RandomTilt)
            {
                NGLURotateRegionHelper tiltRegion = new NGLURotateRegionHelper();
                tiltRegion.TiltStartAngle = RandomTiltStartRange;
                tiltRegion.TiltEndAngle = RandomTiltEndRange;

                tiltRegion.RotateAboutRegionCenter = true;
                tiltRegion.Regions = _Regions;

                tiltRegion.RangeShift = rangeShift;
                tiltRegion.Tilt(false);
                _Regions = tiltRegion.Regions;
            }
        }

        /// <summary>
        /// Does nothing when the tiler's element count differs from the region count. Otherwise
        /// both lists are sorted and paired by index, which assumes each element carries its
        /// region's RegionID as its product id, so the two sorts put matching items at the same
        /// position.
        /// </summary>
        private void UpdateTileRunToRegion()
        {
            if (TileLayoutAlgorithm.layoutElements.Count == _Regions.Count)
            {
                List<LayoutElement> layoutElements = TileLayoutAlgorithm.layoutElements.ToList();
                layoutElements.Sort(new LayoutElementIdCompare());
                _Regions.Sort(new NGLURegionIdComparer());

                for (int i = 0; i < _Regions.Count; i++)
                {
                    LayoutElement absoluteLayoutElement = layoutElements[i];

                    _Regions[i].SetAttribute("RegionWidth", (double)absoluteLayoutElement.Width);
                    _Regions[i].SetAttribute("RegionHeight", (double)absoluteLayoutElement.Height);
                    _Regions[i].SetAttribute("RegionXloc", (double)absoluteLayoutElement.XPos);
                    _Regions[i].SetAttribute("RegionYloc", (double)absoluteLayoutElement.YPos);

                    _Regions[i].SetAttribute("ImageLayoutWidth", (double)absoluteLayoutElement.Width);
                    _Regions[i].SetAttribute("ImageLayoutHeight", (double)absoluteLayoutElement.Height);
                    _Regions[i].SetAttribute("ImageLayoutXloc", (double)absoluteLayoutElement.XPos);
                    _Regions[i].SetAttribute("ImageLayoutYloc", (double)absoluteLayoutElement.YPos);

                    INGLUImage img = _Regions[i].GetMyObject() as INGLUImage;
                    if (null != img)
                    {
                        img.SetAttribute("ImageLayoutWidth", (double)absoluteLayoutElement.Width);
                        img.SetAttribute("ImageLayoutHeight", (double)absoluteLayoutElement.Height);

                        // Width and height times DPI_300; on a later pass UpdateTileRegions
                        // divides by DPI_300 again, so the value turns back into the size placed
                        // here.
                        img.SetAttribute("ImageWidthMod", (double)absoluteLayoutElement.Width * DPI_300);
                        img.SetAttribute("ImageHeightMod", (double)absoluteLayoutElement.Height * DPI_300);

                        img.SetAttribute("ImageLayoutXloc", (double)absoluteLayoutElement.XPos);
                        img.SetAttribute("ImageLayoutYloc", (double)absoluteLayoutElement.YPos);
                    }

                    // An existing rotation angle is kept; the tiler's rotation is used only when
                    // none has been set.
                    if (false == _Regions[i].HasAttribute("RotationAngle"))
                        _Regions[i].SetAttribute("RotationAngle", (double)absoluteLayoutElement.Rotation);
                }
            }
        }

        /// <summary>
        /// Fills elements and captionelements, indexed like _Regions. Image regions with a known
        /// size and an input or image take ImageWidth and ImageHeight over DPI_300. Other regions
        /// that have both an image and a caption get a size derived from the caption. All remaining
        /// slots keep what they already hold, which is zero on the first pass.
        /// </summary>
        private void UpdateTileRegions(SizeF[] elements, SizeF[] captionelements, bool IsLeftMargin, bool bInternal, bool bSuperGlue, bool bEfficient, bool bInit = true)
        {
           

            double IdealWidth = 0;
            double IdealHeight = 0;

            for (int i = 0; i < _Regions.Count; i++)
            {
                NGLUImage img = _Regions[i].GetMyObject() as NGLUImage;

                if (null != img)
                {
                    if (img.HasAttribute("ImageWidth") && img.HasAttribute("ImageHeight"))
                    {
                        if ((null != img.ProductInput && img.ProductInput.InputType.Equals(LayoutInputType.Imaging)) ||
                            ((null != img.ProductInputImage) || img.HasImage))
                        {
                            // On later passes the size placed by the previous pass is used; on the
                            // first pass, or when those values are missing, the image's own size
                            // is used.
                            if (!bInit && img.HasAttribute("ImageWidthMod") && img.HasAttribute("ImageHeightMod"))
                            {
                                elements[i].Width = (float)(double)img.GetAttribute("ImageWidthMod") / DPI_300;
                                elements[i].Height = (float)(double)img.GetAttribute("ImageHeightMod") / DPI_300;
                            }
                            else
                            {
                                elements[i].Width = (float)(double)img.GetAttribute("ImageWidth") / DPI_300;
                                elements[i].Height = (float)(double)img.GetAttribute("ImageHeight") / DPI_300;

                                // A region of interest, when present, replaces the full image size
                                // except for the Modern style; with no style the full size is
                                // kept.
                                if (img.HasAttribute("ImageRoiWidth") && img.HasAttribute("ImageRoiHeight"))
                                {
                                    if (null != this.LayoutStyle && this.LayoutStyle.StyleId.CompareTo("Modern") != 0)
                                    {
                                        elements[i].Width = (float)(double)img.GetAttribute("ImageRoiWidth") / DPI_300;
                                        elements[i].Height = (float)(double)img.GetAttribute("ImageRoiHeight") / DPI_300;
                                    }
                                }
                            }

                            // Running totals of the sized images, used below as the reference size
                            // for regions that are sized from their caption.
                            IdealWidth += elements[i].Width;
                            IdealHeight += elements[i].Height;

                            captionelements[i].Width = 0;
                            captionelements[i].Height = 0;

                            INGLUTextBox txtBox = _Regions[i].GetNGLUTextBox(0);

                            // Caption space is reserved beside the tile only when captions do not
                            // overlay the image, or when there is no style.
                            if (((txtBox != null) && (null != _layoutStyle) &&
                                (!_layoutStyle.CaptionsOverlayImage)) ||
                                ((txtBox != null)  && (null == _layoutStyle)))
                            {
                                captionelements[i].Width  = elements[i].Width;

                                // Example: a caption that wraps to one line is sized for one line;
                                // two or more lines are capped at two.
                                int padMultiplier = 2;
                                double maxarea = captionelements[i].Width;

                                // A caption wider than the image widens the caption element to fit
                                // the text.
                                if (txtBox.InnerWidth > captionelements[i].Width)
                                {
                                    maxarea = txtBox.InnerWidth;
                                    captionelements[i].Width = (float)maxarea;
                                }

                                GetTextHeight(ScreenGfx, txtBox.TextboxLayoutInfo, 1, maxarea);

                                int numlines = GetNumberOfLinesOfText(ScreenGfx, txtBox.TextboxLayoutInfo.DisplayableText, txtBox.TextboxLayoutInfo, maxarea);

                                if ((0 < numlines) && (numlines < padMultiplier))
                                {
                                    padMultiplier = numlines;
                                }

                                double textHeight = GetTextHeight(ScreenGfx, txtBox.TextboxLayoutInfo, padMultiplier, (double)maxarea);

                                // Height is the text height plus the text box's top and bottom
                                // margins, in inches.
                                captionelements[i].Height = (float)(textHeight + txtBox.TextboxLayoutInfo.TextBoxMargin.TopInInches + txtBox.TextboxLayoutInfo.TextBoxMargin.BottomInInches);
                            }

                            continue;
                        }
                    }
                }

                //if misisng mod dimensions or image or input
                //  calculate equal sized rectangles
                INGLUTextBox firstTxtBox = _Regions[i].GetNGLUTextBox(0);

                if (null != img && null != firstTxtBox)
                {
                    // Uses the average size of the images sized before this region; at index 0 it
                    // divides by 1 to avoid dividing by zero.
                    int totalCount = (0 < i) ? i : 1;
                    SizeF outtextsize = GetTextSize(ScreenGfx, firstTxtBox.TextboxLayoutInfo, (int)((float)(IdealWidth / totalCount) * DPI_300));

                    //use rough region dimensions until field is completed or first region dim when there is an image
                    if (0 == IdealWidth || 0 == IdealHeight)
                    {
                        // When no image has been sized yet, region 1's placed size from an earlier
                        // pass is used if present; otherwise the text is measured at the smaller
                        // canvas side divided by the region count and its size becomes the
                        // reference. These new totals carry over to later regions in this call.
                        if (1 < this._Regions.Count && 
                            _Regions[1].HasAttribute("RegionWidth") && 
                            _Regions[1].HasAttribute("RegionHeight"))
                        {
                            IdealWidth = (double)_Regions[1].GetAttribute("RegionWidth");
                            IdealHeight = (double)_Regions[1].GetAttribute("RegionHeight");
                        }
                        else
                        {
                            outtextsize = GetTextSize(ScreenGfx,
                                                    firstTxtBox.TextboxLayoutInfo,
                                                    (int)((float)(((_CanvasWidth < _CanvasHeight) ? _CanvasWidth : _CanvasHeight) / _Regions.Count) * DPI_300)); 
                           

                            IdealWidth = (double)outtextsize.Width / DPI_300;
                            IdealHeight = (double)outtextsize.Height / DPI_300;
                        }
                    }

                    double txtAR = IdealWidth / totalCount;
                    double txtAH = IdealHeight / totalCount;

                    double rectAreaElement = txtAH * txtAR;
                    // Ratio of text area to average element area, and both sides of the average
                    // are scaled by it. Example: at index 0 with the reference taken from the text
                    // itself the ratio is 1 and the element equals the text size; an average of 2
                    // by 3 with text of 1 by 1.5 gives 0.25 and an element of 0.5 by 0.75.
                    double rectAreaSmallestByArea = ((float)(outtextsize.Height / DPI_300) * (float)(outtextsize.Width / DPI_300)) / rectAreaElement;

                    elements[i].Width = (float)(txtAR * rectAreaSmallestByArea);
                    elements[i].Height = (float)(txtAH * rectAreaSmallestByArea);
                }
            }
        }

        /// <summary>
        /// Does nothing here; this layout computes its score in ScoreLayout.
        /// </summary>
        public override void CalculateScore()
        {
        }
    }
}
