/*
 * Builds and scores a single page layout whose regions each hold one image and that image's text
 * boxes. AddRegions turns canvas regions into NGLURegion objects that carry geometry attributes.
 * AddImages then links images and text boxes to those regions by index, so AddRegions has to run
 * first. ScoreLayout deals images out by product id, swaps pairs of images between regions when
 * the measurement plugins score the swapped pair higher, and then calls GetPageLayoutScore, which
 * runs SuperGlue analysis and layout and adds bonuses and penalties into one page score.
 * CalculateImageSize sizes the regions through SuperGlue and then applies overlap and mirroring
 * from the style. Several methods sort or replace the shared _Regions list in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Styles;

namespace Velneto.RetailPlatform.NGLU
{
    /// <summary>
    /// NGLUPageLayout representes a Composite Layout object containing all NGLUImage layout objects
    /// All layouts are treated as one page to be fit on a canvas
    /// </summary>
    [Serializable]
    public class NGLUPageLayout : NGLUBaseLayout
    {
        #region Constructor

        /// <summary>
        /// Page description this layout was built from. It is passed to SuperGlue analysis and used
        /// in log messages, and it stays null when the parameterless or style-only constructor is
        /// used.
        /// </summary>
        protected NGLUXMLPage _ngluXMLPage;

        /// <summary>
        /// Keeps a copy of the input xml that was used for this layout in the xml format
        /// </summary>
        public NGLUXMLPage NGLUXMLPage
        {
            set
            {
                _ngluXMLPage = value;
            }

            get
            {
                return _ngluXMLPage;
            }
        }

        /// <summary>
        /// Constructor: Initializes the private members
        /// </summary>
        public NGLUPageLayout()
        {
            // Every constructor starts with margins on, area optimization off and no SuperGlue
            // pass done. This one leaves the style null, so branches that depend on the style are
            // skipped later.
            OptimizeArea = false;
            HasMargin = true;
            this.IsSuperGlued = false;
            this.IsFixed = false;
            _layoutStyle = null;
        }

        public NGLUPageLayout(ILayoutStyle style)
        {
            // Same defaults as the parameterless constructor but with a style. The fixed flag
            // stays false, so PrivateCalculateImageSize will run PerformSuperGlueLayout.
            _layoutStyle = style;
            OptimizeArea = false;
            HasMargin = true;
            this.IsSuperGlued = false;
            this.IsFixed = false;
        }
        
        /// <summary>
        /// Constructor: Initializes the private members
        /// </summary>
        public NGLUPageLayout(NGLUXMLPage ngluXMLPage, ILayoutStyle style)
        {
            _layoutStyle = style;
            OptimizeArea = false;
            _ngluXMLPage = ngluXMLPage;
            HasMargin = true;
            IsSuperGlued = false;
            // The fixed flag is copied from the page description, which therefore must not be null
            // here. A fixed page skips PerformSuperGlueLayout in PrivateCalculateImageSize, and
            // UpdateTextBoxFromRegion refreshes its text boxes.
            this.IsFixed = ngluXMLPage.IsFixed;
        }

        /// <summary>
        /// This calculates the score for the layout based on a series of weighted algorithms
        /// </summary>
        public override void CalculateScore()
        {
            // Adds up the fitness stored on each region's image, so the result depends only on
            // values set earlier, for example by ScoreLayout. With no regions the score stays 0.
            _FitnessScore = 0.0;

            foreach (NGLURegion region in _Regions)
            {
                NGLUImage ngluImage = region.GetMyObject() as NGLUImage;

                _FitnessScore += ngluImage.FitnessScore;
            }

        }

        #endregion


        #region SuperGlue

        /// <summary>
        /// This is used to check if the last SuperGlue call was successful
        /// If not we need to return false the system then knows to try a different layout
        /// </summary>
        public bool SuperGluSucceeded { get; set; }
        #endregion


        #region Public Methods

        /// <summary>
        /// This will add the regions to the layout and start the iterations
        /// </summary>
        /// <param name="Region">The regions contains the information for each region</param>
        public void AddRegions(NGLUCanvasRegion[] Region, NGLUXMLPage xmlPage)
        {

            // A null array adds nothing. Otherwise each canvas region is appended in array order,
            // and AddImages later pairs images with regions by that index.
            if (null != Region)
            {

                foreach (NGLUCanvasRegion ngluCanvasRegion in Region)
                {
                    // Each new region shares this layout's style.
                    NGLURegion ngluRegion = new NGLURegion(this.LayoutStyle);

                    ngluRegion.SetAttribute("RegionWidth", (double)ngluCanvasRegion.Width);
                    ngluRegion.SetAttribute("RegionHeight", (double)ngluCanvasRegion.Height);

                    // On fill-space pages, both complete and partial, the image layout size starts
                    // equal to the whole region size. Other pages leave those two attributes unset
                    // at this point.
                    if (xmlPage.IsFillSpaceComplete || xmlPage.IsFillSpacePartial)
                    {
                        ngluRegion.SetAttribute("ImageLayoutWidth", (double)ngluCanvasRegion.Width);
                        ngluRegion.SetAttribute("ImageLayoutHeight", (double)ngluCanvasRegion.Height);
                    }

                    ngluRegion.SetAttribute("RegionXloc", (double)ngluCanvasRegion.XLoc);
                    ngluRegion.SetAttribute("RegionYloc", (double)ngluCanvasRegion.YLoc);
                    ngluRegion.SetAttribute("RegionID", (double)System.Convert.ToDouble(ngluCanvasRegion.RegionId));
                    ngluRegion.SetAttribute("RotationAngle", (double)ngluCanvasRegion.Rotation);

                    ngluRegion.SetAttribute("TextXLoc", (double)ngluCanvasRegion.TextXLoc);
                    ngluRegion.SetAttribute("TextYLoc", (double)ngluCanvasRegion.TextYLoc);
                    ngluRegion.SetAttribute("TextWidth", (double)ngluCanvasRegion.TextWidth);
                    ngluRegion.SetAttribute("TextHeight", (double)ngluCanvasRegion.TextHeight);
                    ngluRegion.SetAttribute("TextRotation", (double)ngluCanvasRegion.TextRotation);
                    // Alignment and justification are stored as ints, unlike the other attributes,
                    // and UpdateTextBoxFromRegion reads them back with int casts.
                    ngluRegion.SetAttribute("TextAlignHorizontal", System.Convert.ToInt32(ngluCanvasRegion.TextAlignHorizontal));
                    ngluRegion.SetAttribute("TextAlignVertical", System.Convert.ToInt32(ngluCanvasRegion.TextAlignVertical));
                    ngluRegion.SetAttribute("TextJustification", System.Convert.ToInt32(ngluCanvasRegion.TextJustification));

                    // Stored as height times width times 300 squared. For example, a 2 by 3 region
                    // gives 2 * 3 * 90000 = 540000.
                    ngluRegion.SetAttribute("RegionResolution", (double)(ngluCanvasRegion.Height * ngluCanvasRegion.Width * 300 * 300));

                    ngluRegion.Justification = ngluCanvasRegion.Justification;
                    ngluRegion.RegionID = ngluCanvasRegion.RegionId;

                    // The order of _Regions matches the input array until a later sort by region
                    // id.
                    _Regions.Add(ngluRegion);
                }

            }
        }

        /// <summary>
        /// This will add the regions to the layout and start the iterations
        /// </summary>
        /// <param name="images">The NGLUImage contains the information for each region</param>
        public void AddImages(List<NGLUImage> images, List<List<NGLUTextBox>> textBoxes)
        {

            // Images are paired with regions by index, so linking happens only when the two counts
            // match. On a mismatch no region gets an image and no error is raised.
            if (images.Count == _Regions.Count)
            {
                for (int i = 0; i < _Regions.Count; i++)
                {
                    // The region holds a new NGLUImage made from the input image, not the input
                    // object itself.
                    NGLUImage ngluImage = new NGLUImage(images[i]);

                    List<NGLUTextBox> ngluTextBoxList = null;
                    // Text box lists are optional. A null outer list, or one shorter than the
                    // region list, gives each remaining region an empty list.
                    if (null != textBoxes && i < textBoxes.Count)
                    {
                        ngluTextBoxList = textBoxes[i];
                    }
                    else
                    {
                        ngluTextBoxList = new List<NGLUTextBox>();
                    }

                    List<NGLUTextBox> newNGLUTextBoxList = new List<NGLUTextBox>();

                    for (int j = 0; j < ngluTextBoxList.Count; j++)
                    {
                        // Any text box in any region marks the whole layout as having text.
                        // PrivateCalculateImageSize later passes IsText to SuperGlue.
                        IsText = true;
                        // Each text box is copied before it is attached, and the copy's owner is
                        // set to this region.
                        NGLUTextBox ngluTextBox = new NGLUTextBox(ngluTextBoxList[j]);
                        ngluTextBox.SetMyObject(_Regions[i]);
                        newNGLUTextBoxList.Add(ngluTextBox);
                    }

                    // Region and image point at each other. ScoreLayout depends on this, because
                    // it finds an image's current region through image.GetMyObject().
                    _Regions[i].SetMyObject(ngluImage);
                    ngluImage.SetMyObject(_Regions[i]);
                    _Regions[i].SetMyTextBoxes(newNGLUTextBoxList);

                    // set mytextbox 
                    for (int j = 0; j < newNGLUTextBoxList.Count; j++)
                    {
                        newNGLUTextBoxList[j].SetMyObject(_Regions[i]);
                    }
                }
            }
        }

        /// <summary>
        /// This Method is used to calculate the best fitness score for each region
        /// </summary>
        /// <returns>The summed fitness score of the measurement plugins</returns>
        public double PerformMeasurement(INGLUImage ngluImage, List<NGLUTextBox> ngluTextBoxList, INGLURegion ngluHole, List<NGLUAlgorithm.PluginData> plugins, bool bKeepScore)
        {
            // Adds up the measurements from every odd-indexed plugin. With four plugins only
            // indices 1 and 3 are called, and null slots are skipped. The region passed in need
            // not be the image's current region, which lets ScoreLayout test a placement before it
            // commits to it.
            double fitnessScore = 0.0;

            // The odd indexed plugins are the INGLUMeasureFitPlugins
            for (int pluginIndex = 1; pluginIndex < plugins.Count(); pluginIndex += 2)
            {
                NGLUAlgorithm.PluginData plugin = plugins[pluginIndex];
                if (plugin != null)
                {
                    // A plugin of another type in an odd slot throws an InvalidCastException from
                    // this cast. bKeepScore is passed through unchanged, and ScoreLayout passes
                    // true only after a swap has been applied.
                    fitnessScore += ((INGLUMeasureFitPlugin)plugin.pluginInstance).PerformMeasurement(ngluImage, ngluTextBoxList, ngluHole, bKeepScore);
                }
            }

            return fitnessScore;
        }

        public override bool ScoreLayout(List<NGLUAlgorithm.PluginData> plugins)
        {
            // Becomes true only once at least one region has been processed, so a layout with no
            // regions reports failure.
            bool success = false;

            // Order the regions by their id
            _Regions.Sort(new NGLURegionIdComparer());

            double totalFitnessScore = 0.0;

            // Each region's current image and text boxes are gathered as pairs, so a text box list
            // stays with its image when images are reassigned.
            List<Tuple<NGLUImage, List<NGLUTextBox>>> tupleList = new List<Tuple<NGLUImage, List<NGLUTextBox>>>();

            for (int i = 0; i < GetNumberOfRegions(); ++i)
            {
                NGLURegion _reg = InternalGetRegion(i);

                tupleList.Add(new Tuple<NGLUImage, List<NGLUTextBox>>((NGLUImage)_reg.GetMyObject(), _reg.GetMyTextBoxes()));
            }

            // Images are sorted by product item id and handed out in region-id order, so the
            // lowest product id goes to the lowest region id. Every scoring run therefore starts
            // from the same assignment, whatever order earlier swaps left.
            tupleList.Sort((x, y) => x.Item1.ProductItemID.CompareTo(y.Item1.ProductItemID));

            for (int i = 0; i < GetNumberOfRegions(); ++i)
            {
                NGLURegion _reg = InternalGetRegion(i);
                NGLUImage _image = tupleList[i].Item1;
                List<NGLUTextBox> _textboxList = tupleList[i].Item2;

                // Fitness is reset here so that scores from an earlier run do not enter the swap
                // comparisons below.
                _image.FitnessScore = 0.0;

                // Region, image and text boxes are relinked in both directions, the same way
                // AddImages links them.
                _reg.SetMyTextBoxes(_textboxList);
                _reg.SetMyObject(_image);
                _image.SetMyObject(_reg);

                _textboxList.ForEach(x => x.SetMyObject(_reg));
            }

            // Greedy pairwise swapping. Each region's image is first scored where it sits and then
            // compared against every other image. A swap is kept when the two images together
            // score higher in each other's regions.
            for (int i = 0; i < _Regions.Count; i++)
            {
                NGLURegion ngluRegion = _Regions[i];
                NGLUImage ngluImage = (NGLUImage)ngluRegion.GetMyObject();
                List<NGLUTextBox> ngluTextBoxList = ngluRegion.GetMyTextBoxes();
                // Measured with bKeepScore false, so the plugins are only asked for a score here.
                ngluImage.FitnessScore = PerformMeasurement(ngluImage, ngluTextBoxList, ngluRegion, plugins, false);

                for (int j = 0; j < this._Regions.Count; j++)
                {
                    NGLUImage ngluImage2 = (NGLUImage)this._Regions[j].GetMyObject();
                    List<NGLUTextBox> ngluTextBoxList2 = _Regions[j].GetMyTextBoxes();
                    // The image is not compared with itself.
                    if (ngluImage != ngluImage2)
                    {
                        // Scores the other image placed in this region, and below, this image
                        // placed in the other image's region, without moving anything yet. The
                        // other region is found through the other image's back link.
                        double fitnessScore2 = PerformMeasurement(ngluImage2, ngluTextBoxList2, ngluRegion, plugins, false);
                        NGLURegion ngluHole2 = (NGLURegion)ngluImage2.GetMyObject();
                        // Example: this image has 5 here and the other image has 3 stored, while
                        // the swapped placements score 6 and 4. Since 8 < 10, the two images swap.
                        double fitnessScore3 = PerformMeasurement(ngluImage, ngluTextBoxList, ngluHole2, plugins, false);

                        // Try to come up with the best fitness score by swapping 
                        if (ngluImage2.FitnessScore + ngluImage.FitnessScore < fitnessScore3 + fitnessScore2)
                        {
                            // Moves the other image and its text boxes into this region and points
                            // them at it. The re-measurement then uses bKeepScore true, so the
                            // plugins keep the score for this placement.
                            ngluRegion.SetMyTextBoxes(ngluTextBoxList2);
                            ngluRegion.SetMyObject(ngluImage2);
                            ngluImage2.SetMyObject(ngluRegion);
                            for (int k = 0; k < ngluTextBoxList2.Count; k++)
                            {
                                ngluTextBoxList2[k].SetMyObject(ngluRegion);
                            }

                            fitnessScore2 = PerformMeasurement(ngluImage2, ngluTextBoxList2, ngluRegion, plugins, true);
                            // Moves this image and its text boxes into the other region the same
                            // way, then measures that placement with bKeepScore true.
                            ngluHole2.SetMyTextBoxes(ngluTextBoxList);
                            ngluHole2.SetMyObject(ngluImage);
                            ngluImage.SetMyObject(ngluHole2);
                            for (int l = 0; l < ngluTextBoxList.Count; l++)
                            {
                                ngluTextBoxList[l].SetMyObject(ngluHole2);
                            }

                            fitnessScore3 = PerformMeasurement(ngluImage, ngluTextBoxList, ngluHole2, plugins, true);

                            // The stored scores now match the swapped placements, and later
                            // comparisons use these values.
                            ngluImage.FitnessScore = fitnessScore3;
                            ngluImage2.FitnessScore = fitnessScore2;

                            // This region now holds the other image, so the remaining comparisons
                            // for this region continue with that image and its text boxes.
                            ngluImage = (NGLUImage)ngluRegion.GetMyObject();
                            ngluTextBoxList = ngluRegion.GetMyTextBoxes();
                        }
                    }
                }

                success = true;
            }// end of region for loop

            // The hole score is the sum of the image scores after all swaps.
            totalFitnessScore = 0.0;

            for (int i = 0; i < this._Regions.Count; i++)
            {
                NGLUImage image = (NGLUImage)this._Regions[i].GetMyObject();
                totalFitnessScore += image.FitnessScore;
            }

            this.HoleFitnessScore = totalFitnessScore;

            // GetPageLayoutScore runs the SuperGlue pass in efficient mode and returns the page
            // score. A zero or negative result marks the layout as failed even though the swapping
            // ran.
            double pageLayoutScore = GetPageLayoutScore(true);
            if (0 >= pageLayoutScore)
            {
                success = false;
                this.FitnessScore = pageLayoutScore;
            }
            // A positive page score becomes this layout's fitness.
            if (0 < pageLayoutScore)
            {
                this.FitnessScore = 0 < pageLayoutScore ? pageLayoutScore : totalFitnessScore;
            }

            outputPage(this);

            return success;
        }

        public override void CalculateImageSize(bool IsLeftMargin, bool bSuperGlue = true)
        {
            // Sizes the regions as the outer call, with bInternal false, and then adjusts the
            // edges.
            PrivateCalculateImageSize(IsLeftMargin, false, bSuperGlue);
            AdjustEdges();

            if (null != LayoutStyle)
            {
                if (LayoutStyle.HasBackgroundGraphics)
                {
                    // An SVG layout is built at 300.0 only when a style with background graphics
                    // is set.
                    CreateSvgLayout(300.0);
                }
            }

            // SaveLayoutToFolder is called with the label CalculateImageSize after every call.
            SaveLayoutToFolder("CalculateImageSize");
        }

        public override bool PrivateCalculateImageSize(bool IsLeftMargin, bool bInternal, bool bSuperGlue = true, bool bEfficient = false)
        {
            // True only when PerformSuperGlueLayout runs and reports success. Fixed layouts,
            // skipped passes, a failed analysis and exceptions all leave it false.
            bool success = false;
            // The margin difference is reset before CalculateMarginDifference recomputes it below.
            _marginDiff = 0.0;

            // The margin side is stored so that GetPageLayoutScore sizes images the same way
            // later.
            IsLeft = IsLeftMargin;

            // If the layout is already superglued and the call is efficient, all sizing is skipped
            // and false is returned. Every other combination recomputes the sizes.
            if (!IsSuperGlued || !bEfficient)
            {
                // The following 3 sections of code sets the width and height of the region
                if ((null == LayoutStyle) || (LayoutStyle.RandomTilt == false))
                {
                    // Style attributes are kept only when a style with random tilt is set.
                    // Otherwise they are cleared before sizing.
                    RemoveStyleAttributes();
                }

                CalculateMarginDifference(IsLeftMargin);

                // Set the image width and height of the region
                InnerCalculateImageSize(IsLeftMargin);

                // SuperGlue runs only when it is requested and there is at least one region.
                if (bSuperGlue && null != _Regions && 0 < _Regions.Count)
                {
                    // Any exception in the SuperGlue pass is logged, with the page title when
                    // there is one, and then swallowed. The method still returns its current
                    // success value.
                    try
                    {
                        // * SUPERGLUE
                        // Perform supergluing
                        if (null != _Regions
                            || (_ngluXMLPage != null && _ngluXMLPage.Canvas.Region != null && 0 < _ngluXMLPage.Canvas.Region.Count() && _ngluXMLPage.IsFixed == false))
                        {
                            // A new composite is set up on each call with this layout's margins
                            // and tilt settings, so nothing carries over from an earlier pass.
                            SuperGlueComposite sgc = null;
                            // Call SuperGlue
                            sgc = new SuperGlueComposite();

                            // set margins
                            sgc.SetLayoutMargin(MarginLeft, MarginTop, MarginRight, MarginBottom, false);

                            sgc.RandomTilt = RandomTilt;
                            sgc.RandomTiltStartRange = RandomTiltStartRange;
                            sgc.RandomTiltEndRange = RandomTiltEndRange;
                            sgc.CalculateDefaultLayoutMargin = CalculateDefaultLayoutMargin;

                            if (_ngluXMLPage == null || (_ngluXMLPage != null && _ngluXMLPage.IsFixed == false))
                            {
                                // Regions are sorted by id unless the page description is fixed. A
                                // fixed page keeps its given order.
                                _Regions.Sort(new NGLURegionIdComparer());
                            }

                            if (null != LayoutStyle)
                            {
                                sgc.Layoutstyle = LayoutStyle;
                            }
                            // Reset before analysis so that the flag reflects only this attempt.
                            SuperGluSucceeded = false;

                            // Instantiate superGluGroup by calling AnalyzeLayout
                            SuperGlueGroupCell sgg = (SuperGlueGroupCell)sgc.AnalyzeLayoutSingleLayout2(_CanvasWidth, _CanvasHeight, _ngluXMLPage, _Regions);

                            // A null group means the regions could not be analyzed. The else
                            // branch below then applies a penalty and only refreshes text boxes.
                            if (null != sgg)
                            {
                                SuperGluSucceeded = true;
                                //* SET-GUTTER-MARGIN
                                if (IsSinglePageProduct)
                                {
                                    sgg.Tolerance = .005;
                                }
                                sgg.Tolerance = .005;

                                // A NaN gutter leaves gutter choice to the group. The values it
                                // settles on are copied back after the layout below.
                                if (Double.IsNaN(Gutter))
                                {
                                    sgg.HorizontalGutter = double.NaN;
                                    sgg.VerticalGutter = double.NaN;
                                }
                                else
                                {
                                    sgg.HorizontalGutter = HorizontalGutter;
                                    sgg.VerticalGutter = VerticalGutter;
                                }
                 
                                // Gutter can overriden with style.
                                if (null != LayoutStyle)
                                {
                                    // When a style is set, the group takes this layout's own
                                    // horizontal and vertical gutters, replacing whatever the
                                    // branches above assigned.
                                    sgg.HorizontalGutter = HorizontalGutter;
                                    sgg.VerticalGutter = VerticalGutter;
                                }
                                

                                // Set FullBleedType
                                if (null != LayoutStyle)
                                {
                                    // The full bleed type goes to the composite after analysis and
                                    // before layout.
                                    sgc.FullBleedType = LayoutStyle.FullBleedType;
                                }

                                // Fixed layouts skip PerformSuperGlueLayout entirely, so their
                                // sizes come only from InnerCalculateImageSize and success stays
                                // false.
                                if (IsFixed == false)
                                {
                                    sgc.IsText = IsText; 

                                    double CanvasWidth = this._CanvasWidth;
                                    // The margin is passed only for left-margin pages that have
                                    // margins. In every other case 0.0 is passed.
                                    double Marg = IsLeftMargin && HasMargin ? Margin : 0.0;

                                    // This size may be arbitrary as it changes based on layout iterations
                                    try
                                    {
                                        // The bounding rectangle of the regions before layout is
                                        // passed in as the starting area.
                                        System.Drawing.RectangleF OriginalRect = GetUnrotatedBoundingRect(_Regions);

                                        // May change image sizes of the regions
                                        success = sgc.PerformSuperGlueLayout(sgg, 
                                                                             bInternal, 
                                                                             CanvasWidth, 
                                                                             _CanvasHeight,  
                                                                             Marg, 
                                                                             OriginalRect,
                                                                             bEfficient, 
                                                                             // GetScore
                                                                             true  
                                                                             );

                                        OriginalRect = GetUnrotatedBoundingRect(_Regions);

                                        // Marked superglued whenever PerformSuperGlueLayout
                                        // returns without throwing, whatever it returned. A later
                                        // efficient call then skips sizing.
                                        IsSuperGlued = true;

                                        // Gutters that are still NaN take the values the group
                                        // settled on, so later passes reuse them.
                                        if (Double.IsNaN(HorizontalGutter))
                                        {
                                            HorizontalGutter = sgg.HorizontalGutter;
                                        }

                                        if (Double.IsNaN(VerticalGutter))
                                        {
                                            VerticalGutter = sgg.VerticalGutter;
                                        }

                                    }
                                    catch (Exception exp)
                                    {
                                        // The log message includes the page title only when a page
                                        // description exists.
                                        if (null != _ngluXMLPage)
                                        {
                                            Log.LogErr("NGLUPageLayout.PrivateCalculateImageSize() Title: " + _ngluXMLPage.Title + " sgc.PerformSuperGlueLayout() - threw an exception: " + exp.Message);
                                        }
                                        else
                                        {
                                            Log.LogErr("NGLUPageLayout.PrivateCalculateImageSize() sgc.PerformSuperGlueLayout() - threw an exception: " + exp.Message);
                                        }
                                    }

                                }


                                if (null != LayoutStyle)
                                {
                                    // The overlap types Random, Staggered and Corner replace the
                                    // region list with a rearranged one after layout. Any other
                                    // overlap type keeps the SuperGlue result.
                                    if (LayoutStyle.OverlapType == OverlapType.Random)
                                    {
                                        // If random then we need to re-do the super glue grid
                                        _Regions = GetRandomRegions();
                                    }
                                    else if (LayoutStyle.OverlapType == OverlapType.Staggered)
                                    {
                                        // If Staggered then we need to re-arrange the super glue grid
                                        _Regions = GetStaggeredRegions();
                                    }
                                    else if (LayoutStyle.OverlapType == OverlapType.Corner)
                                    {
                                        // If Corner then we need to re-arrange the super glue grid
                                        _Regions = GetOverlapCornerRegions();
                                    }

                                    if (LayoutStyle.OverlapType == OverlapType.Random || LayoutStyle.OverlapType == OverlapType.Staggered)
                                    {
                                        // Random and staggered results are sorted by z-order and
                                        // then reversed.
                                        _Regions.Sort(new NGLUBaseLayoutZOrderComparer());
                                        _Regions.Reverse();
                                    }

                                    if (LayoutStyle.MirrorHorizontal == true ||
                                        LayoutStyle.MirrorVertical == true)
                                    {
                                        // Mirroring runs last, on the final region list, and only
                                        // on the axes the style asks for.
                                        MirrorLayout(LayoutStyle.MirrorHorizontal, LayoutStyle.MirrorVertical);
                                    }
                                }
                            }
                            else
                            {
                                // Penalize layouts with many regions further
                                if (_Regions.Count > 8)
                                {
                                    // Example: with 10 regions a fitness of 40 drops to 20.
                                    // Layouts with 8 or fewer regions keep their score.
                                    FitnessScore /= 2.0;
                                }
                                // Fixed layouts still get their text boxes refreshed from the
                                // region attributes.
                                UpdateTextBoxFromRegion();
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        if (null != _ngluXMLPage)
                        {
                            Log.LogErr("NGLUPageLayout.PrivateCalculateImageSize() Title: " + _ngluXMLPage.Title + " - threw an exception: " + exp.Message);
                        }
                        else
                        {
                            Log.LogErr("NGLUPageLayout.PrivateCalculateImageSize() _ngluXMLPage is null - threw an exception: " + exp.Message);
                        }
                    }
                }
            }
            return success;
        }


        /// <summary>
        /// This will calculate the score for the specified layout
        /// </summary>
        public double GetPageLayoutScore(bool bEfficient = false)
        {
            // The score is additive. A successful analysis earns 500, then come the resize score,
            // average fitness plus 100 when no style is set, an aspect-ratio term and the journal
            // score. A failed analysis gives 800 plus fitness for a fixed-algorithm style and
            // -1000 otherwise. Example: 500 + resize 40 + aspect 75 + journal 0 = 615 for a styled
            // layout.
            double pageScore = 0.0;
            // Images are sized again using the margin side stored by the last
            // PrivateCalculateImageSize call.
            InnerCalculateImageSize(IsLeft);

            // Calculating cells based on superglue only for now
            // Perform superglue layout on regions, one layout region touches the margins
            if (null != _Regions && 0 < _Regions.Count)
            {
                try
                {
                    SuperGlueComposite sgc = null;
                    // Call SuperGlue
                    sgc = new SuperGlueComposite();
                    // Unlike PrivateCalculateImageSize, this pass passes the composite margin flag
                    // to the composite.
                    sgc.SetLayoutMargin(MarginLeft, MarginTop, MarginRight, MarginBottom, _bUseCompositeMargin);
                    sgc.CalculateDefaultLayoutMargin = CalculateDefaultLayoutMargin;

                    if (null != LayoutStyle)
                    {
                        sgc.Layoutstyle = LayoutStyle;
                        sgc.FullBleedType = LayoutStyle.FullBleedType;
                        // Tilt is copied only when a style is set.
                        sgc.RandomTilt = RandomTilt;
                    }
                    SuperGluSucceeded= false;

                    // Instantiate superGluGroup by calling AnalyzeLayout
                    ISuperGlueGroup sgg = null;
                    try
                    {
                        // The sort sits inside this try, so a failure in the comparer is logged
                        // and treated like a failed analysis.
                        _Regions.Sort(new NGLURegionIdComparer());
                        sgg = sgc.AnalyzeLayoutSingleLayout2(_CanvasWidth, _CanvasHeight, _ngluXMLPage, _Regions);
                    }
                    catch (Exception exp)
                    {
                        Log.LogErr("NGLUPageLayout.GetPageLayoutScore() - sgc.AnalyzeLayoutSingleLayout2(_ngluXMLPage, _Regions) threw an exception: " + exp.Message);
                    }
                    
                    if (null != sgg)
                    {
                        SuperGluSucceeded = true;
                        try
                        {
                            // * SET-GUTTER-MARGIN
                            if (Double.IsNaN(Gutter))
                            {
                                sgg.HorizontalGutter = double.NaN;
                                sgg.VerticalGutter = double.NaN;
                            }
                            else
                            {
                                sgg.HorizontalGutter = HorizontalGutter;
                                sgg.VerticalGutter = VerticalGutter;
                            }
                            if (null != LayoutStyle)
                            {
                                //  Even though these numbers are set above this para
                                //  $super-glue layout keeps overriding with previously cached numbers
                                //  $So these gutter Attributes will be used from the current composite
                                sgg.HorizontalGutter = HorizontalGutter;
                                sgg.VerticalGutter = VerticalGutter;
                            }

                            // When a layout satisfies the SuperGlueComposite
                            pageScore += 500;

                            // Perform an entire draw operation of taking superGlueObjects over to the _Regions
                            // and also handle resizing then move it so the origin is the page's origin
                            double CanvasWidth = this._CanvasWidth;
                            // When the margin is non-negative and the canvas is narrower than the
                            // page, the layout width becomes the canvas width plus 1.0 minus the
                            // margin. For example, canvas 10, page 12 and margin 0.25 give 10.75.
                            if (0.0 <= Margin)
                            {
                                if (_CanvasWidth < _PageWidth)
                                {
                                    CanvasWidth = _CanvasWidth + 1.0 - Margin;
                                }
                            }

                            // The layout pass below is always internal and is told not to score,
                            // since its last argument is false. The page score is built here
                            // instead, and only a successful layout earns the terms that follow.
                            double CanvasHeight = this._CanvasHeight;

                            // Try resizing to take up the entire canvas
                            System.Drawing.RectangleF OriginalRect = GetUnrotatedBoundingRect(_Regions);

                            // SuperGlue
                            if (sgc.PerformSuperGlueLayout(sgg,
                                                           // The origin pt is always internal.
                                                           true,
                                                           CanvasWidth,
                                                           CanvasHeight,
                                                           Margin,
                                                           OriginalRect,
                                                           bEfficient,
                                                           // GetScore
                                                           false                                                            
                                                           ))
                            {
                                // Re-get the Origianl position of regions
                                System.Drawing.RectangleF R = GetUnrotatedBoundingRect(_Regions);

                                // Scores
                                pageScore += sgc.ResizeScore;

                                if (null == _layoutStyle)
                                {
                                    // Layouts without a style add their average image fitness and
                                    // a flat 100, so fitness 12 over 4 regions adds 3 + 100. Both
                                    // values are also recorded as attributes.
                                    pageScore += FitnessScore / _Regions.Count;
                                    SetAttribute("FitnessScore", FitnessScore / _Regions.Count);
                                    pageScore += 100.0;
                                    SetAttribute("SuperGluScore", 100);
                                }

                                try
                                {
                                    // Check if the layout regions aspect ratio and our canvas' aspect ratio match each other
                                    double CellImageLayoutWidth = sgc.CanvasLayoutWidth;
                                    double CellImageLayoutHeight = sgc.CanvasLayoutHeight;
                                    // Width over height of the layout area the composite reports.
                                    // It is compared with the same ratio for the regions' bounding
                                    // box after layout.
                                    double CellWidthScaler = CellImageLayoutWidth / CellImageLayoutHeight;
                                    double RegionWidthScaler = R.Width / R.Height;

                                    if (IsLayoutRegionAspectDiff)
                                    {
                                        // Half the absolute difference of the two ratios. With
                                        // regions at 1.5 and the area at 1.0 the difference is
                                        // 0.25, which adds 200 - 6.25 = 193.75 here.
                                        double aspectRatioDiff = Math.Abs((RegionWidthScaler - CellWidthScaler) / 2);

                                        pageScore += 200.0 - 25.0 * aspectRatioDiff;
                                    }
                                    else
                                    {
                                        double aspectRatioDiff = Math.Abs((RegionWidthScaler - CellWidthScaler) / 2);

                                        // The same difference is weighted more steeply here: 0.25
                                        // adds 100 - 25 = 75, and a difference above 1.0 makes
                                        // this term negative.
                                        pageScore += 100.0 - 100.0 * aspectRatioDiff;
                                    }
                                }
                                catch (Exception exp)
                                {
                                    Log.LogErr("NGLUPageLayout.GetPageLayoutScore() - double CellImageLayoutWidth = sgg.CellLayoutWidth: threw an exception: " + exp.Message);
                                }
                                
                                NGLURegion smallestImage = null;
                                NGLURegion largestImage = null;
                                // When area optimization is off, finds the regions with the
                                // smallest and the largest image layout area.
                                if (!OptimizeArea)
                                {
                                    // Find the smallest and the largest image of the layout
                                    try
                                    {
                                        foreach (NGLURegion ngluRegion in _Regions)
                                        {
                                            // The first region seeds both ends, and each later
                                            // region is compared with them by width times height.
                                            if (null == smallestImage && null == largestImage)
                                            {
                                                smallestImage = ngluRegion;
                                                largestImage = ngluRegion;
                                            }
                                            else
                                            {
                                                smallestImage = GetSmaller(smallestImage, ngluRegion);
                                                largestImage = GetBigger(largestImage, ngluRegion);
                                            }
                                        }
                                    }
                                    catch (Exception exp)
                                    {
                                        Log.LogErr("NGLUPageLayout.GetPageLayoutScore() - foreach (NGLURegion ngluRegion in _Regions) threw an exception: " + exp.Message);
                                    }

                                    try
                                    {
                                        if (null != smallestImage && smallestImage.HasAttribute("ImageLayoutWidth") == true && smallestImage.HasAttribute("ImageLayoutHeight") == true &&
                                            null != largestImage && largestImage.HasAttribute("ImageLayoutWidth") == true && largestImage.HasAttribute("ImageLayoutHeight") == true &&
                                            (3 <= _Regions.Count))
                                        {
                                            double smallestLayout = (double)smallestImage.GetAttribute("ImageLayoutWidth") * (double)smallestImage.GetAttribute("ImageLayoutHeight");
                                            double largestLayout = (double)largestImage.GetAttribute("ImageLayoutWidth") * (double)largestImage.GetAttribute("ImageLayoutHeight");
                                        }
                                    }
                                    catch (Exception exp)
                                    {
                                        Log.LogErr("NGLUPageLayout.GetPageLayoutScore() - if (null != smallestImage &&... threw an exception: " + exp.Message);
                                    }

                                }

                                // Check if we need to modify our score based on textbox size being impacted
                                try
                                {
                                    // Adds the text-related score summed over the SuperGlue group.
                                    // If this throws, the error is logged and the rest of the
                                    // score is kept.
                                    int JournalScore = GetJournalScore((SuperGlueGroupCell)sgg);
                                    pageScore += JournalScore;
                                    SetAttribute("JournalScore", JournalScore);
                                }
                                catch (Exception exp)
                                {
                                    Log.LogErr("NGLUPageLayout.GetPageLayoutScore() - GetJournalScore((SuperGlueGroupCell)sgg) threw an exception: " + exp.Message);
                                }
                            }
                        }
                        catch (Exception exp)
                        {
                            Log.LogErr("NGLUPageLayout.GetPageLayoutScore() - sgc.PerformSuperGlueLayout(sgg, true, _CanvasWidth, _CanvasHeight, _marginDiff, bEfficient, false) threw an exception: " + exp.Message);
                        }
                    }
                    else
                    {
                        // NON-SUPERGLUE
                        if (null != _layoutStyle && LayoutAlgorithm.Fixed == _layoutStyle.LayoutAlgorithm)
                        {
                            // A style using the fixed algorithm accepts a failed analysis. Text
                            // boxes are refreshed, and the page gets 800 plus its fitness, with
                            // both recorded as attributes.
                            UpdateTextBoxFromRegion();
                            pageScore += 800.0;
                            pageScore += FitnessScore;
                            SetAttribute("Fixed", 800);
                            SetAttribute("FitnessScore", FitnessScore);
                        }
                        else
                        {
                            // Any other failed analysis is logged and saved under a name built
                            // from the title when the layout has a title and regions. The score is
                            // then forced to -1000, so ScoreLayout reports failure.
                            if (false == String.IsNullOrEmpty(Title) && null != _Regions && 0 < _Regions.Count)
                            {
                                // non-SinglePageProduct layouts: Do they have layout id or layout title?
                                if (Title.Split(new Char[] { ',' }).Count() == 1 && null != _ngluXMLPage)
                                {
                                    // Only a title with no commas, on a layout built from a page
                                    // description, gets the removal message.
                                    Log.LogErr("NGLUPageLayout.GetPageLayoutScore() - call to AnalyzeLayoutSingleLayout2() failed on layout: " + Title + " Please remove this NGLU template from the system.");
                                }

                                SaveLayoutToFolder("AnalyzeLayoutSingleLayout2()_failed_On_" + Title);
                            }

                            // If SuperGlue fails then don't try any further
                            pageScore = -1000.0;
                        }
                    }

                }
                catch (Exception exp)
                {
                    // An exception anywhere above leaves the score at whatever had been added
                    // before it was thrown.
                    Log.LogErr("NGLUPageLayout.GetPageLayoutScore() - threw an exception: " + exp.Message);
                }
                
            }

            // The page score is recorded even when it is 0 because there are no regions.
            SetAttribute("PageScore", pageScore);
            return pageScore;
        }

        public void UpdateTextBoxFromRegion()
        {
            // SuperGlue only updates region's textbox info. Need to upadte the barcode again.
            if (IsFixed)
            {
                // Only fixed layouts are updated, and only the first text box of each region.
                // Regions without a text box are skipped.
                foreach (NGLURegion _region in _Regions)
                {
                    var _textbox = (NGLUTextBox)_region.GetNGLUTextBox(0);
                    if (_textbox != null)
                    {

                        // The inner box takes the text geometry stored on the region. These casts
                        // need the attributes stored as doubles, as AddRegions stores them.
                        _textbox.InnerWidth = (double)_region.GetAttribute("TextWidth");
                        _textbox.InnerHeight = (double)_region.GetAttribute("TextHeight");
                        _textbox.InnerXloc = (double)_region.GetAttribute("TextXLoc");
                        _textbox.InnerYloc = (double)_region.GetAttribute("TextYLoc");

                        // The outer box grows by the text box margins. TextXLoc 1.0 with a left
                        // margin of 0.1 gives 0.9, and TextWidth 3 with left and right margins of
                        // 0.1 and 0.2 gives 3.3.
                        _textbox.OuterXloc = (double)_region.GetAttribute("TextXLoc") - (double)_region.GetNGLUTextBox(0).TextboxLayoutInfo.TextBoxMargin.LeftInInches.Value;
                        _textbox.OuterYloc = (double)_region.GetAttribute("TextYLoc") - (double)_region.GetNGLUTextBox(0).TextboxLayoutInfo.TextBoxMargin.TopInInches.Value;
                        _textbox.OuterWidth = (double)_region.GetAttribute("TextWidth") + ((double)_region.GetNGLUTextBox(0).TextboxLayoutInfo.TextBoxMargin.LeftInInches.Value + (double)_region.GetNGLUTextBox(0).TextboxLayoutInfo.TextBoxMargin.RightInInches);
                        _textbox.OuterHeight = (double)_region.GetAttribute("TextHeight") + ((double)_region.GetNGLUTextBox(0).TextboxLayoutInfo.TextBoxMargin.TopInInches.Value + (double)_region.GetNGLUTextBox(0).TextboxLayoutInfo.TextBoxMargin.BottomInInches);
                        _textbox.TextRotation = (double)_region.GetAttribute("TextRotation");
                        // These values were stored as ints in AddRegions, so the int casts match.
                        _textbox.TextJustification = (int)_region.GetAttribute("TextJustification");
                        _textbox.TextAlignHorizontal = (int)_region.GetAttribute("TextAlignHorizontal");
                        _textbox.TextAlignVertical = (int)_region.GetAttribute("TextAlignVertical");
                    }
                }
            }
        }


        #endregion

        #region Internal : NormalizedHoleFitnessScore

        //SGG
        private int GetJournalScore(SuperGlueGroupCell sgg)
        {
            // Adds up the journal score of every object in the group. TextScore from the group's
            // own text boxes is added only when the group has no image, and text boxes without
            // that attribute add nothing.
            int Score = 0;
            for (int i = 0; i < sgg.SuperGlueObjectList.Count; i++)
            {
                Score += GetJournalScore(sgg.SuperGlueObjectList[i]);
            }

            if (sgg.NGLUTextBoxList != null && sgg.HasImage == false)
            {
                for (int i = 0; i < sgg.NGLUTextBoxList.Count; i++)
                {
                    if (sgg.NGLUTextBoxList[i].HasAttribute("TextScore") == true)
                    {
                        Score += (int)sgg.NGLUTextBoxList[i].GetAttribute("TextScore");
                    }
                }
            }

            return Score;
        }

        private NGLURegion GetSmaller(NGLURegion first, NGLURegion second)
        {
            // Returns null unless both regions carry an image layout width and height. Otherwise
            // it returns the one with the smaller width times height, and the second on a tie: 2x3
            // against 1x6 both give 6, so the second region is returned.
            NGLURegion ret = null;

            if (null != first && first.HasAttribute("ImageLayoutWidth") == true && first.HasAttribute("ImageLayoutHeight") == true &&
                null != second && second.HasAttribute("ImageLayoutWidth") == true && second.HasAttribute("ImageLayoutHeight") == true)
            {
                double smallestLayout = (double)first.GetAttribute("ImageLayoutWidth") * (double)first.GetAttribute("ImageLayoutHeight");
                double largestLayout = (double)second.GetAttribute("ImageLayoutWidth") * (double)second.GetAttribute("ImageLayoutHeight");

                if (smallestLayout < largestLayout)
                {
                    ret = first;
                }
                else
                {
                    ret = second;
                }
            }

            return ret;
        }

        private NGLURegion GetBigger(NGLURegion first, NGLURegion second)
        {
            // Mirrors GetSmaller: the larger area wins, a tie also returns the second region, and
            // a missing size attribute on either region gives null.
            NGLURegion ret = null;

            if (null != first && first.HasAttribute("ImageLayoutWidth") == true && first.HasAttribute("ImageLayoutHeight") == true &&
                null != second && second.HasAttribute("ImageLayoutWidth") == true && second.HasAttribute("ImageLayoutHeight") == true)
            {
                double smallestLayout = (double)first.GetAttribute("ImageLayoutWidth") * (double)first.GetAttribute("ImageLayoutHeight");
                double largestLayout = (double)second.GetAttribute("ImageLayoutWidth") * (double)second.GetAttribute("ImageLayoutHeight");

                if (smallestLayout > largestLayout)
                {
                    ret = first;
                }
                else
                {
                    ret = second;
                }
            }

            return ret;
        }

        #endregion

        #region Internal : Pasta


        private void outputPage(NGLUPageLayout ngluPageLayout)
        {

        }

        #endregion


    }
}
