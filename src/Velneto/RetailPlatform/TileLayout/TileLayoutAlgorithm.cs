/*
 * Arranges a list of element sizes into rows or columns that fill a canvas, then scales and
 * positions every element. Callers load sizes with AddElements (plus optional captions and ids),
 * set the canvas, gutters and options, and call RunLayoutResize or RunLayoutOverlap. ReorderList
 * builds LayoutElement objects and splits them into groups, the sizing methods give each element a
 * ScaleFactor, and the placeBordersAndImages methods turn that into XPos, YPos, Width and Height
 * and set the layout's overall Width and Height. The Run methods try different group counts
 * through LayoutStrategyEnum to match the canvas aspect ratio; for full bleed they then loop,
 * shrinking source sizes or moving gutters, until the layout meets the canvas. All steps share
 * mutable state on the instance: the flat element list, the current grouping, and the gutter and
 * size properties that later steps read back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Velneto.RetailPlatform.TileLayout
{
    /// <summary>
    /// This class takes a list of element dimensions and calculates
    /// an aesthetic photobook layout based on user input
    /// this class could be used to take a list of any element dimensions
    /// and arrange the dimensions into the most aesthetic layout that
    /// data allows. 
    /// </summary>
    public class TileLayoutAlgorithm
    {
        #region Properties
        /// <summary>
        /// Backs GutterHoriz; the placement and measuring code adds it along the Y axis, between
        /// elements stacked in a column and between successive rows.
        /// </summary>
        private double _gutterHoriz;
        /// <summary>
        /// Backs GutterVert; the placement and measuring code adds it along the X axis, between
        /// elements in a row and between successive columns.
        /// </summary>
        private double _gutterVert;
        /// <summary>
        /// The target area the layout is fitted to; Reset(width, height) also sets these two
        /// fields.
        /// </summary>
        private double _CanvasWidth;
        private double _CanvasHeight;
        /// <summary>
        /// Scratch accumulators for the placement methods, which copy them into Width and Height
        /// when they finish.
        /// </summary>
        private double _layoutWidth;
        private double _layoutHeight;
        /// <summary>
        /// Added together with the gutter between neighbouring elements when groups are measured;
        /// GetThickness does not write it, it only feeds each element's BorderThickness.
        /// </summary>
        private double _ElementBorderThickness;
        /// <summary>
        /// Margins: the sizing methods shrink the usable area by twice each offset, and full bleed
        /// zeroes both.
        /// </summary>
        private double _YOffset;
        private double _XOffset;
        /// <summary>
        /// Read by FitnessScore; a zero or negative boundary falls back to the canvas size.
        /// </summary>
        private double _LayoutWidthBoundary;
        private double _LayoutHeightBoundary;
        /// <summary>
        /// The integer value of LayoutStrategyEnum, added to the square-root group count in
        /// ReorderList, so a higher strategy value asks for more groups.
        /// </summary>
        private int _columnAdjustment;
        /// <summary>
        /// Group (row or column) count requested by the last ReorderList, clamped to between 1 and
        /// the number of loaded sizes.
        /// </summary>
        private int _groupNum;
        /// <summary>
        /// Elements per group before the placement method redistributes them: element count divided
        /// by _groupNum, rounded up.
        /// </summary>
        private int _numPerGroup;
        private SortMethod _sortMethod;
        /// <summary>
        /// Multiplies the border thickness returned by GetThickness; 1 leaves it unscaled.
        /// </summary>
        private double _layoutScale = 1d;

        /// <summary>
        /// Absolute tolerance, in layout units, that the fitting loops use to decide that a
        /// measured size matches its target.
        /// </summary>
        private double _compareTolerance = 0.005;
        /// <summary>
        /// Every element in group reading order; ReorderList fills it from _elementDimensions only
        /// when it is empty, so later runs reuse the same objects and keep any SourceWidth,
        /// SourceHeight and ScaleFactor changes made to them.
        /// </summary>
        private List<LayoutElement> _imageListOneDimension = new List<LayoutElement>();// this is a list of all images
        /// <summary>
        /// List of images.
        /// </summary>
        public List<LayoutElement> layoutElements
        {
            get { return _imageListOneDimension; }
        }

        /// <summary>
        /// The layout of the images as a list of rows or columns.
        /// </summary>
        public List<List<LayoutElement>> LayoutLists
        {
            get
            {
                // Creates an empty grouping on first access so the index below has an entry to
                // read while _CurrentLayout is 0.
                if (_layoutList.Count == 0)
                {
                    _layoutList.Add(new List<List<LayoutElement>>());
                }
                return _layoutList[_CurrentLayout];
            }
        }
        /// <summary>
        /// The vertical distance between image assets in the Layout
        /// </summary>
        public double GutterVert
        {
            get { return _gutterVert; }
            set { _gutterVert = value; }
        }

        /// <summary>
        /// The horizontal distance between image assets in the Layout
        /// </summary>
        public double GutterHoriz
        {
            get { return _gutterHoriz; }
            set { _gutterHoriz = value; }
        }

        /// <summary>
        /// The width of the imageable area to print
        /// </summary>
        public double CanvasWidth
        {
            get { return _CanvasWidth; }
            set { _CanvasWidth = value; }
        }
        /// <summary>
        /// The height of the imageable area to print
        /// </summary>
        public double CanvasHeight
        {
            get { return _CanvasHeight; }
            set { _CanvasHeight = value; }
        }

        /// <summary>
        /// The thickness in points of the image assets border
        /// </summary>
        public double ElementBorderThickness
        {
            get { return _ElementBorderThickness; }
            set { _ElementBorderThickness = value; }
        }

        /// <summary>
        /// The vertical distance between the top of Canvas and 
        /// the top of the print layout
        /// </summary>
        public double YOffset
        {
            get { return _YOffset; }
            set { _YOffset = value; }
        }
        /// <summary>
        /// The horizontal distance between the left side of the Canvas
        /// and the left edge of the print layout
        /// </summary>
        public double XOffset
        {
            get { return _XOffset; }
            set { _XOffset = value; }
        }

        public double LayoutWidthBoundary
        {
            get { return _LayoutWidthBoundary; }
            set { _LayoutWidthBoundary = value; }
        }

        public double LayoutHeightBoundary
        {
            get { return _LayoutHeightBoundary; }
            set { _LayoutHeightBoundary = value; }
        }

        public double LayoutScale
        {
            get { return _layoutScale; }
            set { _layoutScale = value; }
        }

        /// <summary>
        /// The sort method of the Layout
        /// </summary>
        public SortMethod sortMethod
        {
            get { return _sortMethod; }
            set { _sortMethod = value; }
        }

        /// <summary>
        /// Set the placement method for the layout
        /// </summary>
        private PlacementMethod _place = PlacementMethod.MoveHoles;
        public PlacementMethod placeMethod
        {
            get { return _place; }
            set { _place = value; }
        }
        /// <summary>
        /// Rows or Columns; the final placement in the Run methods picks horizontal or vertical
        /// placement from it, and with OptimizeAR they set it themselves.
        /// </summary>
        public LayoutDirection LayoutRCDirection { get; set; }

        public double XLoc { get; set; }

        public double YLoc { get; set; }

        /// <summary>
        /// Overall size of the placed layout, written by the placement methods and read by the
        /// fitting loops to measure how far the layout is from the canvas.
        /// </summary>
        public double Width { get; set; }

        public double Height { get; set; }

        /// <summary>
        /// Shifts the group count in ReorderList by its integer value; the tile layout searches
        /// step it by one per trial.
        /// </summary>
        public LayoutStrategy LayoutStrategyEnum { get; set; }

        /// <summary>
        /// Makes the Run methods zero offsets and gutters, fit the layout to the whole canvas and
        /// place it from offset 0.
        /// </summary>
        public bool FullBleed { get; set; }

        /// <summary>
        /// When set, the Run methods try both rows and columns over a range of strategies and keep
        /// the one whose aspect ratio is closest to the canvas.
        /// </summary>
        public bool OptimizeAR { get; set; }

        /// <summary>
        /// RunLayoutResize zeroes both gutters before its final placement when this is set.
        /// </summary>
        public bool Crop { get; set; }

        private BorderStyle _borderStyle;

        /// <summary>
        /// Index into _layoutList of the grouping that LayoutLists exposes.
        /// </summary>
        private int _CurrentLayout;
        private int _IdCounter;
        public int GroupNum
        {
            get
            {
                return _groupNum;
            }
        }

        /// <summary>
        /// Groupings: each entry is a list of groups, and each group is one row or column of
        /// elements in placement order.
        /// </summary>
        private List<List<List<LayoutElement>>> _layoutList = new List<List<List<LayoutElement>>>();

        /// <summary>
        /// Raw sizes from AddElements; their count drives the group count and they feed the
        /// minimum-size scans.
        /// </summary>
        private List<System.Drawing.SizeF> _elementDimensions = new List<System.Drawing.SizeF>();
        /// <summary>
        /// Caption sizes matched to the elements by index; only their heights are used, as each
        /// element's CaptionTextHeight.
        /// </summary>
        private List<System.Drawing.SizeF> _elementCaptionDimensions = new List<System.Drawing.SizeF>();

        #endregion

        public BorderStyle ElementBorderStyle
        {
            get
            {
                return _borderStyle;
            }
            set
            {
                _borderStyle = value;
            }
        }

        public TileLayoutAlgorithm()
        {
        }

        /// <summary>
        /// Matched to the sizes by index; an element past the end of this list gets a null Id.
        /// </summary>
        private List<string> _productIds = new List<string>();
        private List<double> _captionDockingEdgeGaps = new List<double>();

        /// <summary>The layout has run for the current elements (a new run keeps them)</summary>
        public bool HasRun { get; set; }

        /// <summary>The elements carry captions</summary>
        public bool IsCaption { get; set; }

        /// <summary>The elements may be placed in a random order (a single page product)</summary>
        public bool EnableRandomizeElements { get; set; }

        /// <summary>The shuffle variant of the layout (from the layout's title)</summary>
        public int ShuffleParam { get; set; }

        /// <summary>The elements are laid out in columns (a full spread)</summary>
        public bool UseColumns { get; set; }

        /// <summary>How well the placed elements fill the layout boundary: the percentage of its area they cover</summary>
        public double FitnessScore
        {
            get
            {
                // Each side falls back to the canvas when its boundary is not positive: boundary
                // width 0 and height 8 on a 10 by 6 canvas give an area of 10 × 8 = 80.
                double boundary = (0 < LayoutWidthBoundary ? LayoutWidthBoundary : CanvasWidth) * (0 < LayoutHeightBoundary ? LayoutHeightBoundary : CanvasHeight);
                if (boundary <= 0)
                {
                    return 0;
                }
                // Areas are summed per element, so overlaps count twice and covered can exceed the
                // boundary; the Min caps the score at 100. Elements covering 60 of an 80 boundary
                // score 75.
                double covered = layoutElements.Sum(e => e.Width * e.Height);
                return 100.0 * Math.Min(covered, boundary) / boundary;
            }
        }

        /// <summary>The ids of the elements (in the order of AddElements); the placed elements carry them</summary>
        public void AddProductIds(string[] productIds)
        {
            // Replaces rather than appends; null leaves the list empty, so every element gets a
            // null Id.
            _productIds.Clear();
            if (productIds != null)
            {
                _productIds.AddRange(productIds);
            }
        }

        /// <summary>The gap (inches) between each element and the edge its caption docks to</summary>
        public void AddCaptionDockingEdgeInInchesElements(double[] gaps)
        {
            // Replaces rather than appends; null leaves the list empty.
            _captionDockingEdgeGaps.Clear();
            if (gaps != null)
            {
                _captionDockingEdgeGaps.AddRange(gaps);
            }
        }

        /// <summary>Centres the placed elements on the canvas (a cropped full bleed layout overhangs it evenly)</summary>
        public void AdjustOffsets()
        {
            if (0 == layoutElements.Count)
            {
                return;
            }
            // Bounding box of all placed elements, from their current positions and sizes.
            double left = layoutElements.Min(e => e.XPos);
            double top = layoutElements.Min(e => e.YPos);
            double right = layoutElements.Max(e => e.XPos + e.Width);
            double bottom = layoutElements.Max(e => e.YPos + e.Height);
            // Shift that makes the left margin equal the right: canvas 100 and elements spanning
            // 10 to 70 give dx = (100 − 60) / 2 − 10 = 10, so they span 20 to 80. A box wider than
            // the canvas gets the same negative margin on both sides.
            double dx = (CanvasWidth - (right - left)) / 2.0 - left;
            double dy = (CanvasHeight - (bottom - top)) / 2.0 - top;
            foreach (LayoutElement element in layoutElements)
            {
                element.XPos += dx;
                element.YPos += dy;
            }
        }

        /// <summary>
        /// Clears the results of a previous calculation to recalculate
        /// This allows the algorithm to recalculate with different
        /// parameters
        /// </summary>
        public void Reset()
        {
            // Drops every grouping but keeps the elements, so the next ReorderList regroups the
            // same objects; LayoutLists recreates an empty grouping on its next access.
            _layoutList = new List<List<List<LayoutElement>>>();
        }

        /// <summary>
        /// Adds the image dimensions to the collection of images and sets the relative location.
        /// </summary>
        /// <param name="elements"></param>
        public void AddElements(System.Drawing.SizeF[] elements)
        {
            // Only stores sizes; elements are created from them in ReorderList, and only while no
            // elements exist yet.
            _elementDimensions.Clear();
            if (elements != null)
            {
                foreach (SizeF ele in elements)
                {
                    _elementDimensions.Add(ele);
                }
            }
        }

        public void AddCaptionElements(System.Drawing.SizeF[] elements)
        {
            // Replaces the caption sizes; null leaves none, so every caption height becomes 0.
            _elementCaptionDimensions.Clear();
            if (elements != null)
            {
                foreach (SizeF ele in elements)
                {
                    _elementCaptionDimensions.Add(ele);
                }
            }
        }


        /// <summary>
        /// Clears the result list and sets the canvas dimensions
        /// </summary>
        /// <param name="canvasWidth"></param>
        /// <param name="canvasHeight"></param>
        public void Reset(double canvasWidth, double canvasHeight)
        {
            _CanvasWidth = canvasWidth;
            _CanvasHeight = canvasHeight;
            // insertAgain records whether elements existed; if so the flat list is rebuilt from
            // the current groups in order, so element order follows the last arrangement, such as
            // the group moves made by MoveHoles.
            bool insertAgain = true;
            if (layoutElements.Count == 0)
            {
                insertAgain = false;
            }
            // Clearing before re-adding from the groups keeps each grouped element once in the
            // flat list.
            layoutElements.Clear();
            if (0 < this.LayoutLists.Count)
            {
                for (int i = 0; i < LayoutLists.Count; ++i)
                {
                    List<LayoutElement> temp2 = LayoutLists[i];
                    foreach (LayoutElement imgTemp in temp2)
                    {
                        if (insertAgain)
                        {
                            layoutElements.Add(imgTemp);
                        }
                    }
                    // Each group, and then the group list, is emptied, leaving no grouping behind.
                    temp2.Clear();
                }
                LayoutLists.Clear();
            }
        }

        /// <summary>
        /// Performs the layout
        /// </summary>  
        /// <param name="isHorizontal"></param>
        /// <param name="AutoSize"></param>
        public void ReorderList(bool isHorizontal, bool AutoSize = false)
        {
            // Thickness is computed once per call from the current canvas, border style and
            // LayoutScale, and given to newly created elements.
            double calculatedThickness = GetThickness();
            // Elements are built only when the flat list is empty, which preserves earlier changes
            // to existing elements across regroupings.
            if (0 == layoutElements.Count() && null != _elementDimensions && 0 < _elementDimensions.Count)
            {
                for (int i = 0; i < _elementDimensions.Count; ++i)
                {
                    ++_IdCounter;
                    LayoutElement ele = new LayoutElement();
                    ele.BorderThickness = calculatedThickness;
                    layoutElements.Add(ele);
                    ele.SourceWidth = (double)_elementDimensions[i].Width;
                    ele.SourceHeight = (double)_elementDimensions[i].Height;
                    // A missing caption or id entry gives 0 or null rather than failing.
                    ele.CaptionTextHeight = i < _elementCaptionDimensions.Count ? (double)_elementCaptionDimensions[i].Height : 0;
                    ele.Id = i < _productIds.Count ? _productIds[i] : null;
                }
            }
            // The strategy enum is read as an integer offset to the group count.
            _columnAdjustment = (int)LayoutStrategyEnum;
            double sqrt = Math.Sqrt(_elementDimensions.Count);
            double numberOfColumns = Math.Ceiling(sqrt);
            // Rounds the square root of the element count to the nearest integer, with an exact .5
            // rounding down: 7 elements give 2.65, whose two ceilings 3 and 4 differ, so 3; 5
            // elements give 2.24, both ceilings are 3, so the floor 2 is used.
            double numberOfColRoundUp = Math.Ceiling(sqrt + .5F);
            if (numberOfColumns == numberOfColRoundUp)
            {
                numberOfColumns = Math.Floor(sqrt);
            }
            // The strategy then shifts the count, 7 elements with a strategy value of 1 asking for
            // 4 groups; the result is clamped to at least one group and at most one group per
            // loaded size.
            _groupNum = (int)numberOfColumns + _columnAdjustment;

            // make sure we have enough room
            if (0 >= _groupNum)
            {
                _groupNum = 1;
            }
            if (_groupNum > _elementDimensions.Count)
            {
                _groupNum = _elementDimensions.Count;
            }

            // Rounded up so _groupNum groups can hold every element: 7 elements in 3 groups give 3
            // per group.
            _numPerGroup = (int)Math.Ceiling((double)layoutElements.Count / _groupNum);
            int numberForThisSet = _numPerGroup;
            // Each placement method turns _groupNum and _numPerGroup into actual groups appended
            // to LayoutLists, taking elements in flat-list order.
            switch (_place)
            {
                case PlacementMethod.AvoidOrphans:
                {
                    // A dry run of the split: groups of _numPerGroup, where a final single
                    // leftover is folded into the group before it; numberForThisSet ends as the
                    // size of the last group.
                    int numGroups = layoutElements.Count / _numPerGroup;
                    numberForThisSet = _numPerGroup;
                    for (int index = 0; index < layoutElements.Count; )
                    {
                        numberForThisSet = _numPerGroup;
                        if (index + _numPerGroup >= layoutElements.Count ||
                            index + _numPerGroup + 1 == layoutElements.Count)
                        {
                            numberForThisSet = layoutElements.Count - index;
                        }
                        index += numberForThisSet;
                    }
                    int offsetCount = 0;
                    // A last group smaller than half a full one (integer half) triggers
                    // rebalancing: _numPerGroup drops by one and the first offsetCount groups keep
                    // the old size. 26 elements in 5 groups of 6 would end with a group of 2; 2 <
                    // 3, so the sizes become 6, 6, 5, 5, 4.
                    if (numberForThisSet < _numPerGroup / 2)
                    {
                        _numPerGroup--;
                        offsetCount = numberForThisSet;
                    }
                    for (int j = 0; j < layoutElements.Count;)
                    {
                        if (offsetCount > 0)
                        {
                            numberForThisSet = _numPerGroup + 1;
                            offsetCount--;
                        }
                        else
                        {
                            numberForThisSet = _numPerGroup;
                        }

                        // Same fold as in the dry run: when the rest fits, or exactly one element
                        // would be left alone, this group takes everything that remains.
                        if (j + _numPerGroup >= layoutElements.Count ||
                            j + _numPerGroup + 1 ==layoutElements.Count)
                        {
                            numberForThisSet =
                                layoutElements.Count - j;
                        }

                        List<LayoutElement> imgList = new List<LayoutElement>();
                        for (int k = 0; k < numberForThisSet; k++)
                        {
                            imgList.Add(layoutElements[j + k]);
                        }
                        if (imgList.Count > 0)
                        {
                            LayoutLists.Add(imgList);
                        }
                        j += numberForThisSet;
                    }
                }
                    break;
                // Fills groups in order up to _numPerGroup each; the last takes what is left and
                // empty groups are dropped: 7 elements in 3 groups give 3, 3, 1.
                case PlacementMethod.Matrix:
                {
                    int index = 0;
                    for (int x = 0; x < _groupNum; ++x)
                    {
                        List<LayoutElement> imgList = new List<LayoutElement>();
                        for (int y = 0; y < _numPerGroup; ++y)
                        {
                            if (index < layoutElements.Count)
                            {
                                imgList.Add(layoutElements[index++]);
                            }
                        }
                        if (imgList.Count > 0)
                        {
                            LayoutLists.Add(imgList);
                        }
                    }
                }
                    break;
                case PlacementMethod.MoveHoles:
                {
                    // First fill: full groups until the remainder runs out, so trailing groups can
                    // be short or zero: 7 elements in 3 groups give 3, 3, 1.
                    int[] numbersOfElements = new int[_groupNum];
                    int temp = layoutElements.Count;
                    for (int i = 0; i < _groupNum; ++i)
                    {
                        if (temp > _numPerGroup)
                        {
                            numbersOfElements[i] = _numPerGroup;
                            temp -= _numPerGroup;
                        }
                        else
                        {
                            numbersOfElements[i] = temp;
                            temp = 0;
                        }
                    }
                    // When the last group is empty, the counts are rebuilt with groups at even
                    // 1-based positions full and the others one short, moving room toward the end:
                    // 6 elements in 4 groups of 2 give 2, 2, 2, 0, rebuilt as 1, 2, 1, 2. The pass
                    // repeats, up to 20 times, while the last count is zero.
                    int div = 2;
                    for (int i = 0; 0 == numbersOfElements[_groupNum - 1] && 20 > i; ++i)
                    {
                        temp = layoutElements.Count;
                        int numLayoutElements = layoutElements.Count;
                        for (int j = 0; j < _groupNum; ++j)
                        {
                            if (temp > _numPerGroup)
                            {
                                if (0 == (j+1) % div)
                                {
                                    numbersOfElements[j] = _numPerGroup;
                                    temp -= _numPerGroup;
                                }
                                else
                                {
                                    numbersOfElements[j] = _numPerGroup - 1;
                                    temp -= _numPerGroup - 1;
                                }
                            }
                            else
                            {
                                numbersOfElements[j] = temp;
                                temp = 0;
                            }
                        }
                    }
                    // The last group is then topped up from the groups before it, one element
                    // each, moving backward, until it is at most one short of full: 3, 3, 1
                    // becomes 3, 2, 2.
                    int width = _groupNum - 1;
                    for (int j = _groupNum - 2, diff = _numPerGroup - numbersOfElements[width];
                         1 < diff && 0 <= j; --j, --diff)
                    {
                        numbersOfElements[j]--;
                        numbersOfElements[width]++;
                    }
                    int i2 = 0;
                    for (int k = 0; k < numbersOfElements.Length; ++k)
                    {
                        List<LayoutElement> imgList = new List<LayoutElement>();
                        // A zero count produces no group, so LayoutLists can end up with fewer
                        // than _groupNum groups.
                        if (0 < numbersOfElements[k] && (layoutElements.Count > i2))
                        {
                            for (int x = 0; x < numbersOfElements[k]; ++x)
                            {
                                imgList.Add(layoutElements[i2++]);
                            }
                            if (imgList.Count > 0)
                            {
                                LayoutLists.Add(imgList);
                            }
                        }
                    }
                    int count1 = 0;
                    int count2 = 0;
                    int firstCount = 0;
                    // With more than two groups, groups sized like the first are counted against
                    // the rest; if at least two match and some differ, the first count1 groups are
                    // split so half of them (rounded down) go before the others and the rest
                    // after, putting the odd-sized groups in the middle. 11 elements give 4, 4, 3,
                    // which becomes 4, 3, 4.
                    if (2 < LayoutLists.Count)
                    {
                        foreach (List<LayoutElement> test in LayoutLists)
                        {
                            
                            if (0 == firstCount)
                            {
                                firstCount = test.Count;
                            }
                            if (firstCount == test.Count)
                            {
                                ++count1;
                            }
                            else
                            {
                                ++count2;
                            }
                        }
                        if (1 < count1 && 0 < count2)
                        {
                            List<List<LayoutElement>> temp2 = new List<List<LayoutElement>>();
                            // move to the back
                            for (int i = 0; i < count1; ++i)
                            {
                                temp2.Add(LayoutLists[0]);
                                LayoutLists.RemoveAt(0);
                            }
                            // move to the middle
                            for (int i = 0, arrayMiddle = (int)(count1 / 2); i < arrayMiddle; ++i)
                            {
                                // Inserting each at the front reverses the order of the groups
                                // moved there.
                                LayoutLists.Insert(0, temp2[0]);
                                temp2.RemoveAt(0);
                            } // move back to back
                            for (int i = 0; i < temp2.Count; ++i)
                            {
                                LayoutLists.Add(temp2[i]);
                            }
                        }
                    }
                }
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// The stroke thickness of the border around the image. 
        /// </summary>
        /// <returns></returns>
        public double GetThickness()
        {
            // factor is the shorter canvas side divided by an eighth of itself, which is 8 for any
            // non-zero side, so Fat gives 40 × LayoutScale, Medium 28, Thin 12 and PencilThin 6; a
            // zero side makes it 0 / 0, which is NaN.
            double retVal = 0;
            double factor = _CanvasWidth < _CanvasHeight ? _CanvasWidth / (_CanvasWidth * 0.125) : _CanvasHeight / (_CanvasHeight * 0.125);
            switch (_borderStyle)
            {
                case BorderStyle.Fat:
                    retVal = this.LayoutScale * factor * 5;
                    break;
                case BorderStyle.Medium:
                    retVal = this.LayoutScale * factor * 3.5;
                    break;
                case BorderStyle.Thin:
                    retVal = this.LayoutScale * factor * 1.5;
                    break;
                case BorderStyle.PencilThin:
                    retVal = this.LayoutScale * factor * .75;
                    break;
                // Any other style gives no border.
                default:
                    retVal = 0;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Pushes the current GetThickness value onto every existing element, for use after the
        /// border style, LayoutScale or canvas changes, since ReorderList sets it only on elements
        /// it creates.
        /// </summary>
        public void UpdateLayoutBorderThickness()
        {
            double calculatedThickness = GetThickness();
            foreach (LayoutElement ele in layoutElements)
            {
                ele.BorderThickness = calculatedThickness;
            }
        }
        /// <summary>
        /// Runs Reset and then ReorderList
        /// </summary>
        /// <param name="AutoSize"></param>
        public void ResetAndReorder(bool AutoSize = false)
        {
            // Does nothing when no sizes are loaded; otherwise regroups the existing elements with
            // the current strategy and placement method.
            if (null != _elementDimensions && 0 < _elementDimensions.Count)
            {
                Reset();
                ReorderList(true, AutoSize);
            }
        }

        // Scales the Column layout to the canvas width
        private void ScaleColumLayoutToCanvasWidth()
        {
            // Fits a column layout to the canvas width through one common column height: making a
            // column taller also makes it wider, so the target height is scaled by canvas width
            // over layout width. Columns 10 high with a total width of 8 on a canvas 12 wide give
            // a first target of 10 × 12 / 8 = 15.
            double constraintCanvasWidth = CanvasWidth;
            // get initial sizes
            double[] layoutHeight = new double[LayoutLists.Count];

            double[] layoutWidth = new double[LayoutLists.Count];
            bool columnMatch = true;

            FindVerticalHeight(ref layoutHeight);
            FindVerticalWidth(ref layoutWidth);

            // get size of layout 
            double widthOfLayout = 0;
            double resultingLayoutHeight = layoutHeight[0];
            double gutterX = 0;
            // GutterVert is counted from the second column on; FindVerticalWidth has already added
            // a gutter and border to those columns as well.
            for (int i = 0; i < layoutWidth.Length; ++i)
            {
                if (0 < i)
                {
                    gutterX = GutterVert;
                }
                widthOfLayout += layoutWidth[i] + gutterX;
            }

            // columnMatch is false when any column height differs from the first by more than the
            // tolerance.
            double topCompareColumn = layoutHeight[0];
            for (int i = 0; i < layoutHeight.Length; ++i)
            {
                if (_compareTolerance < Math.Abs(topCompareColumn - layoutHeight[i]))
                {
                    columnMatch = false;
                }
            }

            resultingLayoutHeight = layoutHeight[0];
            double testDiff = 0;
            testDiff = (resultingLayoutHeight * constraintCanvasWidth) / widthOfLayout;

            int tryCount = 0;
            // Runs while the width is off (with a ten-pass limit) or the columns differ in height;
            // the break at tryCount 10 bounds the loop in both cases.
            while ((_compareTolerance < Math.Abs(widthOfLayout - constraintCanvasWidth) && 10 > tryCount) ||
                   !columnMatch)
            {
                for (int i = 0; i < layoutHeight.Length; ++i)
                {
                    // Every column is scaled to the same target height, which also evens the
                    // columns out.
                    this.CalculateAndAdjustColumns(i, testDiff);
                }

                layoutHeight = new double[LayoutLists.Count];
                layoutWidth = new double[LayoutLists.Count];
                FindVerticalHeight(ref layoutHeight);
                FindVerticalWidth(ref layoutWidth);
                columnMatch = true;
                topCompareColumn = layoutHeight[0];
                for (int i = 0; i < layoutHeight.Length; ++i)
                {
                    if (_compareTolerance < Math.Abs(topCompareColumn - layoutHeight[i]))
                    {
                        columnMatch = false;
                    }
                }
                // we need to set the new layoutWidth for our timeout
                resultingLayoutHeight = layoutHeight[0];
                widthOfLayout = 0;
                gutterX = 0;
                for (int i = 0; i < layoutWidth.Length; ++i)
                {
                    // Inside the loop gutterX stays 0, so this sum adds no extra gutter to the
                    // column widths.
                    widthOfLayout += layoutWidth[i] + gutterX;
                }
                ++tryCount; // keep track of this during try
                // The target height is corrected by the remaining width error: a layout 20 wide on
                // a canvas 16 wide multiplies the next target by 0.8.
                double newDiff = constraintCanvasWidth / widthOfLayout;
                testDiff = testDiff * newDiff;
                if (10 == tryCount)
                {
                    break;
                }

                double otherDimension = 0;
                double firstRowWidth = 0;
                // Placement from offset 0 refreshes Width and Height, which callers read after
                // this method returns.
                this.placeBordersAndImagesVertical(otherDimension, firstRowWidth);
                resultingLayoutHeight = Height;
            }
        }

        private void ScaleColumnLayoutToCanvasHeight()
        {
            // Fits a column layout to the canvas height by scaling every column to exactly that
            // height, re-placing, and repeating up to ten times until the placed Height is within
            // tolerance.
            double constraintCanvasHeight = CanvasHeight;
            double[] layoutHeight = new double[LayoutLists.Count];
            double[] layoutWidth = new double[LayoutLists.Count];
            // Row-style measurement of the column groups gives the starting height that the loop
            // compares with the canvas.
            FindHorizontalHeight(ref layoutHeight);
            FindHorizontalWidth(ref layoutWidth);

            // get initial sizes
            double topLayoutOffset = layoutWidth[0];
            // get size of layout 
            double heightOfLayout = 0;
            double gutterX = 0;
            for (int i = 0; i < layoutHeight.Length; ++i)
            {
                if (0 < i)
                {
                    gutterX = GutterHoriz;
                }
                heightOfLayout += layoutHeight[i] + gutterX;
            }
            // Both branches target the canvas height; when the two are exactly equal the loop
            // below does not run.
            double testDiff = 0;
            if (heightOfLayout > constraintCanvasHeight)
            {
                testDiff = constraintCanvasHeight;
            }
            if (heightOfLayout < constraintCanvasHeight)
            {
                testDiff = constraintCanvasHeight;
            }
            // After each pass the loop re-reads Height from the placement, which is the last
            // column's height including the gap below its last element.
            for (int tryCount = 0; _compareTolerance < Math.Abs(heightOfLayout - constraintCanvasHeight) && tryCount < 10;
                 heightOfLayout = Height, ++tryCount)
            {
                for (int i = 0; i < layoutHeight.Length; ++i)
                {
                    this.CalculateAndAdjustColumns(i, testDiff);
                }
                double otherDimension = 0;
                double firstRowWidth = 0;
                placeBordersAndImagesVertical(otherDimension, firstRowWidth);
            }
        }

        /// <summary>
        /// Scales the row layout to the canvas width
        /// </summary>
        private void ScaleRowLayoutToCanvasWidth()
        {
            // Fits a row layout to the canvas width: each row is scaled to the canvas width,
            // placed from offset 0, and Width re-read, for up to ten passes.
            double constraintCanvasWidth = CanvasWidth;
            // get initial sizes
            double[] layoutHeight = new double[LayoutLists.Count];
            double[] layoutWidth = new double[LayoutLists.Count];
            // The starting width comes from the column-style measures, which take each group's
            // last element width; after the first pass the loop uses the placed Width instead.
            FindVerticalHeight(ref layoutHeight);
            FindVerticalWidth(ref layoutWidth);

            // get initial sizes
            double topLayoutOffset = layoutHeight[0];
            // get size of layout 
            double widthOfLayout = 0;
            double gutterX = 0;
            for (int i = 0; i < layoutWidth.Length; ++i)
            {
                if (0 < i)
                {
                    gutterX = GutterVert;
                }

                widthOfLayout += layoutWidth[i] + gutterX;
            }
            double testDiff = 0;
            if (widthOfLayout > constraintCanvasWidth)
            {
                testDiff = constraintCanvasWidth;
            }
            if (widthOfLayout < constraintCanvasWidth)
            {
                testDiff = constraintCanvasWidth;
            }
            for (int tryCount = 0;
                 _compareTolerance < Math.Abs(widthOfLayout - constraintCanvasWidth) && tryCount < 10;
                 widthOfLayout = Width, ++tryCount)
            {
                double firstColumHeight = 0;
                double layoutXOffset = 0;
                for (int i = 0; i < layoutWidth.Length; ++i)
                {
                    this.CalculateAndAdjustRows(i, testDiff);
                }

                placeBordersAndImagesHorizontal(firstColumHeight, layoutXOffset);
            }
        }

        /// <summary>
        /// Lays out the elements and, for full bleed with OptimizeAR, fits them to the canvas by
        /// changing source sizes: shrinking an element's source height or width changes its aspect
        /// ratio, so when rows or columns are rescaled to fill one canvas side, the other side
        /// changes too. The changed source sizes stay on the elements for later runs.
        /// </summary>
        public void RunLayoutResize()
        {
            double HTheight = 0;
            double VTheight = 0;
            double assetAspectRatio = this.CanvasHeight / this.CanvasWidth;
            double layoutAspectRatio = this.Height / this.Width;
            double fixFactor = layoutAspectRatio / assetAspectRatio;
            double decreaseLayoutDimension = 1;
            
            // Full bleed starts from zero margins and zero gutters.
            if (FullBleed)
            {
                this.XOffset = 0;
                this.YOffset = 0;
                this.GutterHoriz = 0;
                this.GutterVert = 0;
            }
            double minAssetWidth = this.GetMinimumAssetWidth();
            double minAssetHeight = this.GetMinimumAssetHeight();
            int currentLayout = 0;
            // Groups the elements with the current strategy before any trial.
            this.ResetAndReorder();
            if (OptimizeAR)
            {
                // Gutters are saved so each trial can swap them and then restore them. With a
                // negative gutter the row trial moves the smaller value into GutterHoriz and the
                // column trial into GutterVert, so any overlap falls between rows or between
                // columns: vert −2 and horiz 1 give the row trial vert 1 and horiz −2.
                double gutterVert = this.GutterVert;
                double gutterHoriz = this.GutterHoriz;
                LayoutStrategy strat = LayoutStrategy.Nominal;
                LayoutStrategy vert = LayoutStrategy.Nominal;
                
                // calculate layout to fit within the canvas
                if (0 > this.GutterHoriz || 0 > this.GutterVert)
                {
                    if (gutterVert < gutterHoriz)
                    {
                        this.GutterVert = gutterHoriz;
                        this.GutterHoriz = gutterVert;
                    }
                }
                HTheight = HorzontalTileLayout(ref strat);
                this.GutterVert = gutterVert;
                this.GutterHoriz = gutterHoriz;

                if (0 > this.GutterHoriz || 0 > this.GutterVert)
                {
                    if (gutterVert > gutterHoriz)
                    {
                        this.GutterVert = gutterHoriz;
                        this.GutterHoriz = gutterVert;
                    }
                }
                VTheight = VerticalTileLayout(ref vert);
                this.GutterVert = gutterVert;
                this.GutterHoriz = gutterHoriz;

                // Rows win only with a strictly smaller aspect error, so a tie picks columns; the
                // winning strategy and the matching gutter swap are applied and the elements
                // regrouped.
                if (HTheight < VTheight)
                {
                    this.LayoutRCDirection = LayoutDirection.Rows;
                
                    this.LayoutStrategyEnum = strat;
                    if (0 > this.GutterHoriz || 0 > this.GutterVert)
                    {
                        if (gutterVert < gutterHoriz)
                        {
                            this.GutterVert = gutterHoriz;
                            this.GutterHoriz = gutterVert;
                        }
                    }
                }
                else
                {
                    this.LayoutRCDirection = LayoutDirection.Columns;
                
                    this.LayoutStrategyEnum = vert;
                    if (0 > this.GutterHoriz || 0 > this.GutterVert)
                    {
                        if (gutterVert > gutterHoriz)
                        {
                            this.GutterVert = gutterHoriz;
                            this.GutterHoriz = gutterVert;
                        }
                    }
                }
                
                ResetAndReorder();
                if (FullBleed)
                {
                    DateTime s = DateTime.Now;
                    if (HTheight < VTheight)
                    {
                        this.LayoutRCDirection = LayoutDirection.Rows;
                
                        this.LayoutStrategyEnum = strat;
                        ResetAndReorder();
                        HorzontalLayout(true, false);
                        // The width-driven branch runs when the row layout leaves more than 0.1 of
                        // the canvas width unfilled.
                        if (0.1 < this.CanvasWidth - this.Width && LayoutDirection.Rows == this.LayoutRCDirection)
                        {
                            while (((this._compareTolerance < Math.Abs(this.Height - this.CanvasHeight)) ||
                                    (this._compareTolerance < Math.Abs(this.Width - this.CanvasWidth))) &&
                                   50 > currentLayout)
                            {
                                // set the new size here
                                foreach (LayoutElement ele in this._imageListOneDimension)
                                {
                                    if (null != ele)
                                    {
                                        // decreaseLayoutDimension starts at 1, so the first pass
                                        // gives a ratio of 0 and the guard leaves sizes alone;
                                        // later passes scale source heights by the overflow.
                                        // Height 12 on a canvas of 10 gives 1 − 10/12 ≈ 0.167, so
                                        // heights are multiplied by about 0.833, widening each
                                        // element so rows scaled to the width come out shorter.
                                        double ratio = 1 - decreaseLayoutDimension;
                                        if (0 != ratio)
                                        {
                                            ele.SourceHeight = ele.SourceHeight * ratio;
                                        }
                                    }
                                }
                                
                                // Rows are stretched to the canvas width, then placed from zero
                                // offsets to re-measure Width and Height.
                                ScaleRowLayoutToCanvasWidth();
                                HorzontalLayout(false, true);
                                decreaseLayoutDimension = 1 - (this.CanvasHeight / this.Height);
                                // Once the height error is below 0.005 the factor switches to the
                                // width error; the loop ends when both sides are within tolerance
                                // or after 50 passes.
                                if (0.005 > decreaseLayoutDimension)
                                {
                                    decreaseLayoutDimension = 1 - (this.CanvasWidth / this.Width);
                                }
                                ++currentLayout;
                            }
                        }
                        else
                        {
                            // Here source widths are scaled instead, with HorzontalLayout
                            // refitting to the canvas on each pass; the factor 1 − Height /
                            // CanvasHeight is negative when the layout is taller than the canvas,
                            // so Height 12 on 10 multiplies widths by 1.2.
                            while (((_compareTolerance < Math.Abs(this.Height - this.CanvasHeight)) ||
                                    (_compareTolerance < Math.Abs(this.Width - this.CanvasWidth))) &&
                                   50 > currentLayout)
                            {
                                foreach (LayoutElement ele in this._imageListOneDimension)
                                {
                                    if (null != ele)
                                    {
                                        double ratio = 1 - decreaseLayoutDimension;
                                        if (0 != ratio)
                                        {
                                            ele.SourceWidth = ele.SourceWidth * ratio;
                                        }
                                    }
                                }
                                HorzontalLayout(true, true);
                                decreaseLayoutDimension = 1 - (this.Height / this.CanvasHeight);
                                ++currentLayout;
                            }
                        }
                    }
                    else
                    {
                        this.LayoutStrategyEnum = vert;
                        this.LayoutRCDirection = LayoutDirection.Columns;
                        this.ResetAndReorder();

                        VerticalLayout(true, false);

                        // The column branch scales source widths by three quarters of the error,
                        // so narrower elements give narrower columns once they are fitted to the
                        // canvas height; it runs when the height misses by more than 0.1.
                        if (.1 < Math.Abs(this.CanvasHeight - this.Height))
                        {
                            while (((_compareTolerance < Math.Abs(this.Height - this.CanvasHeight)) ||
                                    (_compareTolerance < Math.Abs(this.Width - this.CanvasWidth))) &&
                                   50 > currentLayout)
                            {
                                foreach (LayoutElement ele in this._imageListOneDimension)
                                {
                                    if (null != ele)
                                    {
                                        double ratio = 1 - (decreaseLayoutDimension * .75);
                                        if (0 != ratio)
                                        {
                                            ele.SourceWidth = ele.SourceWidth * ratio;
                                        }
                                    }
                                }
                                
                                
                                ScaleColumnLayoutToCanvasHeight();
                                VerticalLayout(false, true);
                                decreaseLayoutDimension = 1 - (this.Height / this.CanvasHeight);
                                if (0.005 > decreaseLayoutDimension)
                                {
                                    decreaseLayoutDimension = 1 - (this.CanvasWidth / this.Width);
                                }
                                ++currentLayout;
                            }
                        }
                        else
                        {
                            // Otherwise source heights are scaled and the columns are fitted to
                            // the canvas width on each pass.
                            while (((this._compareTolerance < Math.Abs(this.Height - this.CanvasHeight)) ||
                                    (this._compareTolerance < Math.Abs(this.Width - this.CanvasWidth))) &&
                                   50 > currentLayout)
                            {
                                foreach (LayoutElement ele in this._imageListOneDimension)
                                {
                                    if (null != ele)
                                    {
                                        double ratio = 1 - (decreaseLayoutDimension);
                                        if (0 != ratio)
                                        {
                                            ele.SourceHeight = ele.SourceHeight * ratio;
                                        }
                                    }
                                }
                                ScaleColumLayoutToCanvasWidth();
                                VerticalLayout(false, true);
                                decreaseLayoutDimension = 1 - (this.CanvasHeight / this.Height);
                                ++currentLayout;
                            }
                        }

                    }

                }
            }

            // Applied after the full-bleed fitting, so it affects the gaps of the final placement
            // below.
            if (this.Crop)
            {
                this.GutterHoriz = 0;
                this.GutterVert = 0;
            }
            // Final placement: full bleed keeps the scale factors reached so far and places from
            // offset 0; otherwise elements are resized to fit within the offsets and centred.
            if (LayoutDirection.Rows == this.LayoutRCDirection)
            {
                if (FullBleed)
                {
                    this.HorzontalLayout(false, false);
                }
                else
                {
                    this.HorzontalLayout(true, false);
                }
            }
            else
            {
                if (FullBleed)
                {
                    this.VerticalLayout(false, false);
                }
                else
                {
                    this.VerticalLayout(true, false);
                }
            }
        }

        /// <summary>
        /// Same flow as RunLayoutResize, but full bleed is reached by moving gutters, possibly to
        /// negative values that overlap elements, while source sizes stay unchanged; each pass
        /// moves a gutter by the remaining error divided by GroupNum.
        /// </summary>
        public void RunLayoutOverlap()
        {
            double HTheight = 0;
            double VTheight = 0;
            double assetAspectRatio = this.CanvasHeight / this.CanvasWidth;
            double layoutAspectRatio = this.Height / this.Width;
            double fixFactor = layoutAspectRatio / assetAspectRatio;

            if (FullBleed)
            {
                this.XOffset = 0;
                this.YOffset = 0;
                this.GutterHoriz = 0;
                this.GutterVert = 0;
            }
            double minAssetWidth = this.GetMinimumAssetWidth();
            double minAssetHeight = this.GetMinimumAssetHeight();
            int currentLayout = 0;
            this.ResetAndReorder();
            if (OptimizeAR)
            {
                LayoutStrategy strat = LayoutStrategy.Nominal;
                LayoutStrategy vert = LayoutStrategy.Nominal;
                // No gutter swapping here: both trials use the gutters as set.
                HTheight = HorzontalTileLayout(ref strat);
                VTheight = VerticalTileLayout(ref vert);

                if (HTheight < VTheight)
                {
                    this.LayoutRCDirection = LayoutDirection.Rows;
                
                    this.LayoutStrategyEnum = strat;
                }
                else
                {
                    this.LayoutRCDirection = LayoutDirection.Columns;
                
                    this.LayoutStrategyEnum = vert;
                }
                ResetAndReorder();
                if (FullBleed)
                {
                    DateTime s = DateTime.Now;
                    bool overWidth = false; // var to hold to do it once
                    bool overHeight = false; // var to hold to do it once
                    double difference = 0;
                    double heightDifference = 0;
                    if (HTheight < VTheight)
                    {
                        this.LayoutRCDirection = LayoutDirection.Rows;
                
                        this.LayoutStrategyEnum = strat;
                        ResetAndReorder();
                        HorzontalLayout(true, false);
                        if (0.1 < this.CanvasWidth - this.Width && LayoutDirection.Rows == this.LayoutRCDirection)
                        {
                            // Rows too narrow: scaling them to the canvas width makes them taller,
                            // so the gap between rows (GutterHoriz) is reduced by the error shared
                            // over the groups: a 1.5 shortfall with 3 groups lowers it by 0.5.
                            difference = CanvasWidth - this.Width;
                            this.ScaleRowLayoutToCanvasWidth();
                            heightDifference = this.Height;
                            while (Math.Abs(difference) > this._compareTolerance && 50 > currentLayout)
                            {
                                double adjust = -(difference / (GroupNum * 1.0));
                                this.GutterHoriz = this.GutterHoriz + adjust;
                                this.ScaleRowLayoutToCanvasWidth();
                                HorzontalLayout(false, true);
                                ++currentLayout;
                                // The width error is re-read only while the canvas is still wider
                                // and no height overflow has been seen; overWidth latches once one
                                // has.
                                if (CanvasWidth > this.Width && overWidth == false && overHeight == false)
                                {
                                    difference = CanvasWidth - this.Width;
                                }
                                heightDifference = this.Height;
                                // A height miss takes over as the error: an overflow makes it
                                // positive and latches overWidth, so the row gap keeps shrinking;
                                // otherwise the width overshoot is used.
                                if (_compareTolerance < Math.Abs(this.Height - this.CanvasHeight))
                                {
                                    if (this.Height > this.CanvasHeight)
                                    {
                                        difference = this.Height - this.CanvasHeight;
                                        overWidth = true;
                                    }
                                    else
                                    {
                                        difference = this.Width - this.CanvasWidth;
                                    }
                                }
                            }
                                
                        }
                        else
                        {
                            // Otherwise the gap between elements in a row (GutterVert) moves by
                            // the height error over GroupNum and the layout is refitted each pass;
                            // once the canvas is no longer taller, a width overflow becomes the
                            // error and toggle stops the height error being read again.
                            heightDifference = this.CanvasHeight - this.Height;
                            bool toggle = false;
                            while (Math.Abs(heightDifference) > this._compareTolerance && 50 > currentLayout)
                            {
                                double adjust = -(heightDifference / (GroupNum * 1.0));
                                this.GutterVert = this.GutterVert + adjust;
                                HorzontalLayout(true, true);
                                ++currentLayout;
                                if (CanvasHeight > this.Height && toggle == false)
                                {
                                    heightDifference = CanvasHeight - this.Height;
                                }
                                else
                                {
                                    if (this.Width > this.CanvasWidth)
                                    {
                                        heightDifference = this.Width - this.CanvasWidth;
                                        toggle = true;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        this.LayoutStrategyEnum = vert;
                        this.LayoutRCDirection = LayoutDirection.Columns;
                        this.ResetAndReorder();

                        VerticalLayout(true, false);
                        // Columns missing the canvas height: each pass changes the gap between
                        // columns (GutterVert), refits the columns to the canvas height and
                        // re-measures; the width error then drives the next step, halved when the
                        // layout is narrower. Width 11 on a canvas of 12 gives −0.5, widening the
                        // gap by 0.5 / GroupNum.
                        if (0.1 < Math.Abs(this.CanvasHeight - this.Height))
                        {
                            difference = 1.5; // just get it started
                            while (Math.Abs(difference) > this._compareTolerance && 50 > currentLayout)
                            {
                                double adjust = -(difference / (GroupNum * 1.0));
                                this.GutterVert = this.GutterVert + adjust;
                                this.ScaleColumnLayoutToCanvasHeight();
                                VerticalLayout(false, true);
                                ++currentLayout;
                                if (_compareTolerance < Math.Abs(this.Width - this.CanvasWidth))
                                {
                                    if (this.Width > this.CanvasWidth)

                                    {
                                        difference = this.Width - this.CanvasWidth;
                                    }
                                    else
                                    {
                                        difference = (this.Width - this.CanvasWidth) / 2.0;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Otherwise the gap within columns (GutterHoriz) is adjusted while the
                            // columns are fitted to the canvas width, for up to 75 passes; once
                            // the layout falls short of the canvas height the step is also divided
                            // by 4.8 from then on.
                            difference = this.CanvasWidth - this.Width;
                            ScaleColumLayoutToCanvasWidth();
                            double d = 1;
                            while (Math.Abs(difference) > this._compareTolerance && (_compareTolerance < Math.Abs(this.Height - this.CanvasHeight) && 75 > currentLayout))
                            {
                                double adjust = -(difference / (GroupNum * (d)));
                                this.GutterHoriz = this.GutterHoriz + adjust;
                                ScaleColumLayoutToCanvasWidth();
                                VerticalLayout(false, true);
                                ++currentLayout;
                                if (_compareTolerance < Math.Abs(this.Height - this.CanvasHeight))
                                {
                                    if (this.Height > this.CanvasHeight)

                                    {
                                        difference = this.Height - this.CanvasHeight;
                                        overWidth = true;
                                    }
                                    else
                                    {
                                        difference = this.Height - this.CanvasHeight;
                                        d = 4.8;
                                    }
                                    if (_compareTolerance > Math.Abs(this.Width - this.CanvasWidth) &&
                                        _compareTolerance > Math.Abs(this.Height - this.CanvasHeight))
                                    {
                                        difference = 0;
                                    }
                                }
                            }
                            
                        }
                    }
                }
            }

            if (LayoutDirection.Rows == this.LayoutRCDirection)
            {
                if (FullBleed)
                {
                    this.HorzontalLayout(false, false);
                }
                else
                {
                    this.HorzontalLayout(true, false);
                }
            }
            else
            {
                if (FullBleed)
                {
                    this.VerticalLayout(false, false);
                }
                else
                {
                    this.VerticalLayout(true, false);
                }
            }
        }

        /// <summary>
        /// Smallest height among the loaded sizes, 0 when none are loaded; a running value of 0 is
        /// treated as not yet set.
        /// </summary>
        public double GetMinimumAssetHeight()
        {
            double retVal = 0;
            foreach (SizeF item in this._elementDimensions)
            {
                if (0 == retVal)
                {
                    retVal = item.Height;
                }
                else
                {
                    if (retVal > item.Height)
                    {
                        retVal = item.Height;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Smallest width among the loaded sizes, 0 when none are loaded; a running value of 0 is
        /// treated as not yet set.
        /// </summary>
        public double GetMinimumAssetWidth()
        {
            double retVal = 0;
            foreach (SizeF item in this._elementDimensions)
            {
                if (0 == retVal)
                {
                    retVal = item.Width;
                }
                else
                {
                    if (retVal > item.Width)
                    {
                        retVal = item.Width;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// With resizeImages, elements are scaled so the rows fill the area inside the offsets, and
        /// the returned offsets centre the result; zeroOffset discards those offsets so placement
        /// starts at 0, 0. Placement then sets positions and the layout Width and Height.
        /// </summary>
        private void HorzontalLayout(bool resizeImages, bool zeroOffset)
        {
            double x1 = 0;
            double y1 = 0;
            if (resizeImages)
            {
                SizeImagesForHorizontalLayoutBB(ref x1, ref y1);
            }
            if (zeroOffset)
            {
                x1 = 0;
                y1 = 0;
            }
            placeBordersAndImagesHorizontal(x1, y1);
        }


        /// <summary>
        /// Column counterpart of HorzontalLayout, using the vertical sizing and placement.
        /// </summary>
        private void VerticalLayout(bool resizeImages, bool zeroOffset)
        {
            double x1 = 0;
            double y1 = 0;
            if (resizeImages)
            {
                SizeImagesForVerticalLayoutBB(ref x1, ref y1);
            }
            if (zeroOffset)
            {
                x1 = 0;
                y1 = 0;
            }
            placeBordersAndImagesVertical(x1, y1);
        }


        /// <summary>
        /// takes in a row of data and runs it through the algorithm
        /// to get an aesthetically  pleasing layout
        /// </summary>
        /// <param name="layoutStrategy"></param>
        /// <returns></returns>
        public double HorzontalTileLayout(ref LayoutStrategy layoutStrategy)
        {
            // Stays 0, and the layout untouched, when no sizes are loaded.
            double aspectDifference = 0;
            if (null != _elementDimensions && 0 < _elementDimensions.Count)
            {
                // size the images and place them on the layout
                HorzontalLayout(true, false);
                double lwidth = this.Width;
                double lheight = this.Height;
                double layoutRatio = lwidth / lheight;
                double canvasRatio = this.CanvasWidth / this.CanvasHeight;


                aspectDifference = Math.Abs(layoutRatio - canvasRatio);
                List<double> aspectDifferences = new List<double>(); //save each record
                List<LayoutStrategy> stratsList = new List<LayoutStrategy>(); //save each 

                List<double> ratiosList = new List<double>();
                aspectDifferences.Add(aspectDifference);
                stratsList.Add(LayoutStrategyEnum);
                bool iterate = true; // iterate through all the layouts
                bool increase = false; // are we increasing our groups per row - avoid orphans placement

                ratiosList.Add(layoutRatio);
                // A layout wider than the canvas needs more rows, so the strategy value is
                // increased; a narrower one gets fewer rows.
                if (layoutRatio < canvasRatio)
                {
                    increase = false;
                }
                else
                {
                    increase = true;
                }
                LayoutStrategy stratTemp = LayoutStrategyEnum;
                // Each pass steps the strategy by one, regroups, re-places and compares the aspect
                // error with the last one kept; a worse result ends the search. The bound checks
                // the strategy a pass started from, so stepping stops after a pass that started at
                // 10 or −10.
                while (iterate && ((10 > (int)stratTemp) && (-10 < (int)stratTemp)))
                {
                    aspectDifference = Math.Abs(layoutRatio - canvasRatio);
                    stratTemp = LayoutStrategyEnum;
                    int incr = 0;
                    if (increase)
                    {
                        incr = (int)stratTemp + 1;
                    }
                    else
                    {
                        incr = (int)stratTemp - 1;
                    }
                    LayoutStrategyEnum = (LayoutStrategy)incr;
                    this.ResetAndReorder();
                    HorzontalLayout(true, false);
                    lwidth = this.Width;
                    lheight = this.Height;
                    canvasRatio = this.CanvasWidth / this.CanvasHeight;
                    layoutRatio = this.Width / this.Height;
                    ratiosList.Add(layoutRatio);
                    aspectDifference = Math.Abs(layoutRatio - canvasRatio);
                    if (0 < aspectDifferences.Count && aspectDifferences[aspectDifferences.Count - 1] < aspectDifference)
                    {
                        iterate = false;
                    }
                    else
                    {
                        aspectDifferences.Add(aspectDifference);
                        stratsList.Add(LayoutStrategyEnum);
                    }
                }
                // The last kept strategy is returned; LayoutStrategyEnum and the groups stay at
                // the last strategy tried, so callers assign the result and regroup, as the Run
                // methods do.
                layoutStrategy = stratsList[stratsList.Count - 1];
                // The second-to-last ratio is the one measured before the final trial; when the
                // search ended on a worse result it belongs to the returned strategy. Canvas 1.5
                // with ratios 2.0, 1.6, 1.2 keeps the strategy that gave 1.6 and returns 0.1.
                if (2 <= ratiosList.Count)
                {
                    layoutRatio = ratiosList[ratiosList.Count - 2];

                }
                else
                {
                    layoutRatio = ratiosList[ratiosList.Count - 1];

                }
                aspectDifference = Math.Abs(layoutRatio - canvasRatio);

                // Re-places with the current groups so Width and Height reflect them on return.
                HorzontalLayout(true, false);
            }

            return Math.Abs(aspectDifference);
        }


        /// <summary>
        /// takes in a row of data and runs it through the algorithm
        /// to get an aesthetically  pleasing layout
        /// </summary>
        /// <param name="layoutStrategy"></param>
        /// <returns></returns>
        public double VerticalTileLayout(ref LayoutStrategy layoutStrategy)
        {
            double aspectDifference = 0;
            if (null != _elementDimensions && 0 < _elementDimensions.Count)
            {
                VerticalLayout(true, false);
                double lwidth = this.Width;
                double lheight = this.Height;
                double layoutRatio = lwidth / lheight;
                double canvasRatio = this.CanvasWidth / this.CanvasHeight;


                aspectDifference = Math.Abs(layoutRatio - canvasRatio);
                List<double> aspectDifferences = new List<double>(); //save each record
                List<LayoutStrategy> stratsList = new List<LayoutStrategy>(); //save each 

                List<double> ratiosList = new List<double>(); //save each 
                aspectDifferences.Add(aspectDifference);
                stratsList.Add(LayoutStrategyEnum);
                bool iterate = true; // iterate through all the layouts
                bool increase = false; // are we increasing our groups per columns - avoid orphans placement

                ratiosList.Add(layoutRatio);
                // Columns work the other way round: a layout narrower than the canvas needs more
                // columns, so the strategy value is increased.
                if (layoutRatio < canvasRatio)
                {
                    increase = true;
                }
                else
                {
                    increase = false;
                }
                LayoutStrategy stratTemp = LayoutStrategyEnum;
                // Same search as the row version, with the vertical sizing and placement.
                while (iterate && (10 > (int)stratTemp) && (-10 < (int)stratTemp))
                {
                    aspectDifference = Math.Abs(layoutRatio - canvasRatio);
                    stratTemp = LayoutStrategyEnum;
                    int incr = 0;
                    if (increase)
                    {
                        incr = (int)stratTemp + 1;
                    }
                    else
                    {
                        incr = (int)stratTemp - 1;
                    }
                    LayoutStrategyEnum = (LayoutStrategy)incr;
                    this.ResetAndReorder();
                    VerticalLayout(true, false);

                    canvasRatio = this.CanvasWidth / this.CanvasHeight;
                    layoutRatio = this.Width  / this.Height;
                    ratiosList.Add(layoutRatio);
                    aspectDifference = Math.Abs(layoutRatio - canvasRatio);
                    if (0 < aspectDifferences.Count && aspectDifferences[aspectDifferences.Count - 1] < aspectDifference)
                    {
                        iterate = false;
                    }
                    else
                    {
                        aspectDifferences.Add(aspectDifference);
                        stratsList.Add(LayoutStrategyEnum);
                    }
                }
                layoutStrategy = stratsList[stratsList.Count - 1];
                if (2 <= ratiosList.Count)
                {
                    layoutRatio = ratiosList[ratiosList.Count - 2];
                }
                else
                {
                    layoutRatio = ratiosList[ratiosList.Count - 1];
                }
                
                aspectDifference = Math.Abs(layoutRatio - canvasRatio);

                VerticalLayout(true, false);
            }

            return Math.Abs(aspectDifference);
        }

        public void SizeImagesForHorizontalLayoutBB(ref double layoutXOffset, ref double layoutYOffset)
        {
            // Every element is first scaled to the smallest source height, so all share one height
            // before the rows are scaled.
            FindSmallestHeight();
            // Usable area inside the margins.
            double height = this.CanvasHeight - (2 * this.YOffset);
            double width = this.CanvasWidth - (2 * this.XOffset);

            // get initial sizes
            double[] layoutHeight = new double[LayoutLists.Count];
            double[] layoutWidth = new double[LayoutLists.Count];
            FindHorizontalHeight(ref layoutHeight);
            FindHorizontalWidth(ref layoutWidth);
            // topLayoutOffset is the first row's width; a NaN there is replaced by the second
            // row's.
            double topLayoutOffset = layoutWidth[0];
            if (double.NaN.CompareTo(layoutWidth[0]) == 0 && 1 < layoutWidth.Length)
            {
                layoutWidth[0] = layoutWidth[1];
                topLayoutOffset = layoutWidth[0];
            }

            // get size of layout 
            double heightOfLayout = 0;
            double gutterY = 0;
            for (int i = 0; i < layoutHeight.Length; ++i)
            {
                if (0 < i)
                {
                    gutterY = this.GutterHoriz;
                }
                heightOfLayout += layoutHeight[i] + gutterY;
            }
            double firstHeight = 0;
            double firstWidth = 0;
            // firstWidth is the width every row will be scaled to, chosen so the layout height
            // fits the area without exceeding its width: an area 10 high and 12 wide with a layout
            // 5 high whose first row is 8 wide gives 10 × 8 / 5 = 16, clamped to 12 (firstHeight
            // 7.5).
            if (heightOfLayout > height || topLayoutOffset > width)
            {
                if (heightOfLayout > height)
                {
                    firstHeight = height;
                    firstWidth = firstHeight * topLayoutOffset / heightOfLayout;
                }
                if (topLayoutOffset > width && firstWidth > width)
                {
                    firstWidth = width;
                    firstHeight = firstWidth * heightOfLayout / topLayoutOffset;
                }
            }
            if (heightOfLayout < height || topLayoutOffset < width)
            {
                if (heightOfLayout < height)
                {
                    firstHeight = height;
                    firstWidth = firstHeight * topLayoutOffset / heightOfLayout;
                }
                if (firstWidth > width)
                {
                    firstWidth = width;
                    firstHeight = firstWidth * heightOfLayout / topLayoutOffset;
                }
            }
            bool widthConfirmed = true;
            int numLoops = 0;
            // widthConfirmed forces at least one pass; each pass scales every row to firstWidth,
            // re-measures the height and corrects firstWidth by usable height over measured
            // height, for at most ten passes.
            while ((_compareTolerance < Math.Abs(heightOfLayout - height) || widthConfirmed) && numLoops < 10)
            {
                widthConfirmed = false;
                for (int i = 0; i < layoutHeight.Length; ++i)
                {
                    this.CalculateAndAdjustRows(i, firstWidth);

                }
                layoutHeight = new double[LayoutLists.Count];
                layoutWidth = new double[LayoutLists.Count];
                FindHorizontalHeight(ref layoutHeight);
                FindHorizontalWidth(ref layoutWidth);
                topLayoutOffset = layoutWidth[0];
                heightOfLayout = 0;
                gutterY = 0;
                for (int i = 0; i < layoutHeight.Length; ++i)
                {
                    heightOfLayout += layoutHeight[i] + gutterY;
                }
                ++numLoops;
                double newDifference = height / heightOfLayout;
                firstWidth = firstWidth * newDifference;
                // A correction beyond the usable width is clamped, and numLoops jumps to 9 so at
                // most one more pass runs.
                if (firstWidth > width)
                {
                    firstWidth = width;
                    if (10 == numLoops)
                    {
                        break;
                    }
                    numLoops = 9;
                }

            }
            // Offsets that centre the measured layout on the canvas; HorzontalLayout passes them
            // to placement unless zeroOffset is set.
            layoutYOffset = (this.CanvasHeight - heightOfLayout) / 2;
            layoutXOffset = (this.CanvasWidth - topLayoutOffset) / 2;

        }

        public void SizeImagesForVerticalLayoutBB(ref double layoutXOffset, ref double layoutYOffset)
        {
            // Mirror of the horizontal sizing: elements are equalised to the smallest source
            // width, and firstWidth holds the common column height that every column is scaled to.
            FindSmallestWidth();
            double height = this.CanvasHeight - (2 * this.YOffset);
            double width = this.CanvasWidth - (2 * this.XOffset);

            // get initial sizes
            double[] layoutHeight = new double[LayoutLists.Count];
            double[] layoutWidth = new double[LayoutLists.Count];
            FindVerticalHeight(ref layoutHeight);
            FindVerticalWidth(ref layoutWidth);
            double topLayoutOffset = layoutHeight[0];
            if (double.NaN.CompareTo(layoutHeight[0]) == 0 && 1 < layoutHeight.Length)
            {
                layoutHeight[0] = layoutHeight[1];
                topLayoutOffset = layoutHeight[0];
            }

            // get size of layout 
            double widthOfLayout = 0;
            double gutterY = 0;
            for (int i = 0; i < layoutWidth.Length; ++i)
            {
                if (0 < i)
                {
                    gutterY = this.GutterVert;
                }
                widthOfLayout += layoutWidth[i] + gutterY;

            }
            double firstWidth = 0;
            double firstHeight = 0;
            if (topLayoutOffset > height || widthOfLayout > width)
            {
                if (topLayoutOffset > height)
                {
                    firstWidth = height;
                    firstHeight = firstWidth * widthOfLayout / topLayoutOffset;
                }
                if (widthOfLayout > width && firstHeight > width)
                {
                    firstHeight = width;
                    firstWidth = firstHeight * topLayoutOffset / widthOfLayout;
                }
            }

            if (topLayoutOffset < height || widthOfLayout < width)
            {
                if (topLayoutOffset < height)
                {
                    firstWidth = height;
                    firstHeight = firstWidth * widthOfLayout / topLayoutOffset;
                }
                if (firstHeight > width)
                {
                    firstHeight = width;
                    firstWidth = firstHeight * topLayoutOffset / widthOfLayout;
                }
            }
            // When the layout already matches the area exactly, neither branch sets a target, so
            // the usable height is used.
            if (0 == firstWidth)
            {
                firstWidth = height;
            }
            bool heightConfirmed = true;
            int numLoops = 0;
            while ((_compareTolerance < Math.Abs(widthOfLayout - width) || heightConfirmed) && numLoops < 10)
            {
                for (int i = 0; i < layoutWidth.Length; ++i)
                {
                    this.CalculateAndAdjustColumns(i, firstWidth);

                }
                layoutHeight = new double[LayoutLists.Count];
                layoutWidth = new double[LayoutLists.Count];
                FindVerticalHeight(ref layoutHeight);
                FindVerticalWidth(ref layoutWidth);
                topLayoutOffset = layoutHeight[0];

                widthOfLayout = 0;
                gutterY = 0;
                for (int i = 0; i < layoutWidth.Length; ++i)
                {
                    widthOfLayout += layoutWidth[i] + gutterY;
                }
                ++numLoops;
                double newDifference = width / widthOfLayout;
                firstWidth = firstWidth * newDifference;
                // A column height beyond the usable height is clamped, and numLoops jumps to 9 so
                // at most one more pass runs.
                if (firstWidth > height)
                {
                    firstWidth = height;
                    if (10 == numLoops)
                    {
                        break;
                    }
                    numLoops = 9;
                }

            }
            layoutYOffset = (this.CanvasHeight - topLayoutOffset) / 2;
            layoutXOffset = (this.CanvasWidth - widthOfLayout) / 2;

        }


        #region scaling algorithms
        /// <summary>
        /// Calculates the adjustment needed to change the height of a column to 
        /// fit within the given height.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="firstColumHeight"></param>
        private void CalculateAndAdjustColumns(int index, double firstColumHeight)
        {
            // Measures the column's height (scaled heights, captions, and GutterHoriz plus border
            // between elements) and rescales every ScaleFactor by target over measured until
            // within tolerance or 20 passes. Gutters and captions do not scale, so one pass is not
            // exact: two elements 4 high with a gap of 1 and a target of 18 measure 9, a factor of
            // 2 gives 17, and the next pass scales by 18/17. An index past the last group changes
            // nothing.
            double widthOfLayout = 0;
            if (index < this.LayoutLists.Count)
            {
                List<LayoutElement> row = LayoutLists[index];
                double gutterY = 0;
                for (int i = 0; i < row.Count; ++i)
                {
                    if (0 < i)
                    {
                        gutterY = GutterHoriz + this.ElementBorderThickness;

                    }
                    widthOfLayout += gutterY + (row[i].SourceHeight * row[i].ScaleFactor) + row[i].CaptionTextHeight;
                }

                double testDiff = firstColumHeight / widthOfLayout;
                int numLoops = 0;
                while (_compareTolerance < Math.Abs(widthOfLayout - firstColumHeight) && 20 > numLoops)
                {
                    ++numLoops;
                    double newDifference = firstColumHeight / widthOfLayout;
                    widthOfLayout = 0;
                    gutterY = 0;
                    for (int i = 0; i < row.Count; ++i)
                    {
                        double scale = row[i].ScaleFactor;
                        row[i].ScaleFactor = scale * newDifference;
                        if (0 < i)
                        {
                            gutterY = GutterHoriz + this.ElementBorderThickness;

                        }
                        widthOfLayout += gutterY + (row[i].SourceHeight * row[i].ScaleFactor) + row[i].CaptionTextHeight;
                    }
                }
            }
        }

        /// <summary>
        /// Calculates the adjustment needed to change the height of a row to 
        /// fit within the width of the page.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="firstRowWidth"></param>
        private void CalculateAndAdjustRows(int index, double firstRowWidth)
        {
            // Width counterpart for a row: scaled widths with GutterVert plus border between
            // elements; elements with a zero source width are left out of the first measure only.
            double widthOfLayout = 0;
            if (index < this.LayoutLists.Count)
            {
                List<LayoutElement> row = LayoutLists[index];
                double gutterX = 0;
                for (int i = 0; i < row.Count; ++i)
                {
                    if (0 < i)
                    {
                        gutterX = GutterVert + this.ElementBorderThickness;

                    }
                    if (0.0 != row[i].SourceWidth)
                    {
                        widthOfLayout += gutterX + (row[i].SourceWidth * row[i].ScaleFactor);
                    }
                }

                double testDiff = firstRowWidth / widthOfLayout;
                int numLoops = 0;
                while (_compareTolerance < Math.Abs(widthOfLayout - firstRowWidth) && 20 > numLoops)
                {
                    ++numLoops;
                    double newDifference = firstRowWidth / widthOfLayout;
                    widthOfLayout = 0;
                    gutterX = 0;
                    for (int i = 0; i < row.Count; ++i)
                    {
                        double scale = row[i].ScaleFactor;
                        row[i].ScaleFactor = scale * newDifference;
                        if (0 < i)
                        {
                            gutterX = GutterVert + this.ElementBorderThickness;

                        }
                        widthOfLayout += gutterX + (row[i].SourceWidth * row[i].ScaleFactor);
                    }
                }
            }
        }

        private void FindSmallestWidth()
        {
            // Resets every ScaleFactor so each element's scaled width equals the smallest source
            // width, discarding earlier scaling: widths 200 and 400 get factors 1 and 0.5.
            double smallestWidth = 100000000; // start with something large
            for (int i = 0; i < LayoutLists.Count; ++i)
            {
                List<LayoutElement> image = LayoutLists[i];
                for (int j = 0; j < image.Count; ++j)
                {
                    LayoutElement imgTemp = image[j];
                    if (imgTemp.SourceWidth < smallestWidth)
                    {
                        smallestWidth = imgTemp.SourceWidth;
                    }
                }
            }
            for (int i = 0; i < LayoutLists.Count; ++i)
            {
                List<LayoutElement> image = LayoutLists[i];
                int rowCount = image.Count;
                for (int j = 0; j < image.Count; ++j)
                {
                    LayoutElement img = image[j];
                    img.ScaleFactor = 1;
                    if (smallestWidth < img.SourceWidth)
                    {
                        img.ScaleFactor = smallestWidth / img.SourceWidth;
                    }
                }
            }
        }

        private void FindSmallestHeight()
        {
            // Resets every ScaleFactor so each element's scaled height equals the smallest source
            // height, discarding earlier scaling: heights 300 and 600 get factors 1 and 0.5.
            double smallestHeight = 100000000; // start with something large
            for (int i = 0; i < LayoutLists.Count; ++i)
            {
                List<LayoutElement> image = LayoutLists[i];
                for (int j = 0; j < image.Count; ++j)
                {
                    LayoutElement imgTemp = image[j];
                    if (imgTemp.SourceHeight < smallestHeight)
                    {
                        smallestHeight = imgTemp.SourceHeight;
                    }
                }
            }
            for (int i = 0; i < LayoutLists.Count; ++i)
            {
                List<LayoutElement> image = LayoutLists[i];
                int rowCount = image.Count;
                for (int j = 0; j < image.Count; ++j)
                {
                    LayoutElement img = image[j];
                    img.ScaleFactor = 1;
                    if (smallestHeight < img.SourceHeight)
                    {
                        img.ScaleFactor = smallestHeight / img.SourceHeight;
                    }
                }
            }
        }

        private void FindHorizontalHeight(ref double[] layoutHeight)
        {
            // A row's height is taken from the last element with a non-zero source height plus the
            // row's tallest caption; after FindSmallestHeight and CalculateAndAdjustRows every
            // element in a row shares one scaled height, so any one of them gives it.
            for (int i = 0; i < LayoutLists.Count; ++i)
            {
                List<LayoutElement> row = LayoutLists[i];
                double maxHeight = 0.0; // default value
                double height = 0.0;
                double layoutBorderThickness = 0.0;
                double maxCaptionHeight = 0.0;
                for (int j = 0; j < row.Count; ++j)
                {
                    if (maxCaptionHeight < row[j].CaptionTextHeight)
                    {
                        maxCaptionHeight = row[j].CaptionTextHeight;
                    }
                }
                for (int j = 0; j < row.Count; ++j)
                {
                    if (0.0 != row[j].SourceHeight)
                    {
                        maxHeight = height + (row[j].SourceHeight * row[j].ScaleFactor) + maxCaptionHeight;
                    }
                }
                layoutBorderThickness = 0.0;
                // Rows after the first carry the gap and border thickness that separate them from
                // the row before.
                if (0 < i)
                {
                    layoutBorderThickness = GutterHoriz + this.ElementBorderThickness;
                }
                layoutHeight[i] = maxHeight + layoutBorderThickness;
                // A negative result falls back to the canvas height.
                if (0 > layoutHeight[i])
                {
                    layoutHeight[i] = CanvasHeight;
                }
            }
        }

        private void FindHorizontalWidth(ref double[] layoutWidth)
        {
            // Sums into the array with +=, so callers pass a freshly allocated, zeroed array; a
            // negative total falls back to the canvas width.
            for (int i = 0; i < LayoutLists.Count; ++i)
            {
                List<LayoutElement> row = LayoutLists[i];

                double layoutBorderThickness = 0;
                for (int j = 0; j < row.Count; ++j)
                {
                    if (0 < j)
                    {
                        layoutBorderThickness = GutterVert + this.ElementBorderThickness;
                    }
                    layoutWidth[i] += layoutBorderThickness + (row[j].SourceWidth * row[j].ScaleFactor);
                }
                if (0 > layoutWidth[i])
                {
                    layoutWidth[i] = CanvasWidth;
                }
            }
        }

        private void FindVerticalWidth(ref double[] layoutWidth)
        {
            // A column's width is its last element's scaled width; FindSmallestWidth and
            // CalculateAndAdjustColumns keep widths equal within a column.
            for (int i = 0; i < LayoutLists.Count; ++i)
            {
                List<LayoutElement> row = LayoutLists[i];

                double nomRowWidth = 0;
                for (int j = 0; j < row.Count; ++j)
                {
                    nomRowWidth = (row[j].SourceWidth * row[j].ScaleFactor);
                }
                double layoutBorderThickness = 0;
                if (0 < i)
                {
                    layoutBorderThickness = GutterVert + this.ElementBorderThickness;
                }
                layoutWidth[i] = nomRowWidth + layoutBorderThickness;
            }
        }

        /// <summary>
        /// Also accumulates with +=, so it needs a fresh array; caption heights count toward the
        /// column height.
        /// </summary>
        private void FindVerticalHeight(ref double[] layoutHeight)
        {
            for (int i = 0; i < LayoutLists.Count; ++i)
            {
                List<LayoutElement> row = LayoutLists[i];

                double layoutBorderThickness = 0;
                for (int j = 0; j < row.Count; ++j)
                {
                    if (0 < j)
                    {
                        layoutBorderThickness = GutterHoriz + this.ElementBorderThickness;
                    }
                    layoutHeight[i] += layoutBorderThickness + (row[j].SourceHeight * row[j].ScaleFactor) +
                                       row[j].CaptionTextHeight;
                }
            }
        }
        #endregion

        #region print
        /// <summary>
        /// Takes in the layout list and places the images on the drawable area
        /// </summary>
        public void placeBordersAndImagesVertical(double layoutXOffset, double layoutYOffset)
        {
            // GutterVert separates columns and GutterHoriz separates the elements stacked in a
            // column.
            double imageFieldGutterX = GutterVert;
            double imageFieldGutterY = GutterHoriz;
            GetThickness();
            _layoutWidth = 0;
            double xOffset = layoutXOffset;//takes the x from Canvas parameter
            double yOffset = layoutYOffset;
            // Full bleed starts x at 0; y is taken from layoutYOffset for each column below.
            if (FullBleed)
            {
                xOffset = 0;
                yOffset = 0;
            }
            List<double> horzSums = new List<double>();
            for (int j = 0; j < LayoutLists.Count; ++j)
            {
                List<LayoutElement> row = LayoutLists[j];
                // Each column restarts at the top offset and resets _layoutHeight, so Height ends
                // as the last column's height.
                yOffset = layoutYOffset;
                _layoutHeight = 0;
                double maxCaptionHeight = 0.0;
                for (int i = 0; i < row.Count; ++i)
                {
                    if (maxCaptionHeight < row[i].CaptionTextHeight)
                    {
                        maxCaptionHeight = row[i].CaptionTextHeight;
                    }
                }
                for (int i = 0; i < row.Count; ++i)
                {
                    {
                        row[i].XPos = xOffset;
                        row[i].YPos = yOffset;
                        row[i].Width = row[i].SourceWidth * row[i].ScaleFactor;
                        row[i].Height = row[i].SourceHeight * row[i].ScaleFactor;

                        // Stacks downward: the next element starts below this one, its caption and
                        // the gap.
                        yOffset = yOffset + row[i].Height + imageFieldGutterY + row[i].CaptionTextHeight;
                        _layoutHeight = _layoutHeight + row[i].Height + imageFieldGutterY + row[i].CaptionTextHeight;

                    }
                }
                if (0 < row.Count)
                {
                    // The next column starts after this column's last element width and the gap,
                    // as widths are equal within a column.
                    xOffset = xOffset + imageFieldGutterX + row[row.Count - 1].Width;
                    _layoutWidth = _layoutWidth + imageFieldGutterX + row[row.Count - 1].Width;
                }
                horzSums.Add(_layoutWidth);
            }
            
            this.Width = _layoutWidth;
            this.Height = _layoutHeight;
            // The sums include a gap after the last element or column; with a negative gap it is
            // removed. Columns 3 and 4 wide with a gap of −1 sum to 5, and Width becomes 5 + 1 =
            // 6.
            if (0 > imageFieldGutterY)
            {
                this.Height = _layoutHeight - GutterHoriz;
            }
            if (0 > imageFieldGutterX)
            {
                this.Width = _layoutWidth - GutterVert;
            }
        }

        public void placeBordersAndImagesHorizontal(double layoutXOffset, double layoutYOffset)
        {
            // GutterVert separates elements in a row and GutterHoriz separates rows.
            double imageFieldGutterX = GutterVert;
            double imageFieldGutterY = GutterHoriz;
            GetThickness();
            _layoutHeight = 0;
            double xOffset = layoutXOffset;//takes the x from Canvas parameter
            double yOffset = layoutYOffset;
            if (FullBleed)
            {
                xOffset = 0;
                yOffset = 0;
            }
            for (int j = 0; j < LayoutLists.Count; ++j)
            {
                List<LayoutElement> row = LayoutLists[j];
                // Each row restarts at layoutXOffset and resets _layoutWidth, so Width ends as the
                // last row's width.
                xOffset = layoutXOffset;
                _layoutWidth = 0;
                double maxCaptionHeight = 0.0;
                for (int i = 0; i < row.Count; ++i)
                {
                    if (maxCaptionHeight < row[i].CaptionTextHeight)
                    {
                        maxCaptionHeight = row[i].CaptionTextHeight;
                    }
                }
                for (int i = 0; i < row.Count; ++i)
                {
                    {
                        row[i].XPos = xOffset;
                        row[i].YPos = yOffset;
                        row[i].Width = row[i].SourceWidth * row[i].ScaleFactor;
                        row[i].Height = row[i].SourceHeight * row[i].ScaleFactor;

                        xOffset = xOffset + row[i].Width + imageFieldGutterX;
                        _layoutWidth = _layoutWidth + row[i].Width + imageFieldGutterX;
                    }
                }
                if (0 < row.Count)
                {
                    // Rows advance by the last element's height plus the row's tallest caption and
                    // the gap.
                    yOffset = yOffset + imageFieldGutterY + row[row.Count - 1].Height + maxCaptionHeight;
                    _layoutHeight = _layoutHeight + imageFieldGutterY + row[row.Count - 1].Height + maxCaptionHeight;
                }

            }
            this.Width = _layoutWidth;

            if (0 > imageFieldGutterX)
            {
                this.Width = _layoutWidth - GutterVert;
            }
            this.Height = _layoutHeight;
            // The trailing negative row gap is removed from Height only when the height without it
            // is still taller than the canvas.
            if (0 > imageFieldGutterY && (_layoutHeight - GutterHoriz) > CanvasHeight)
            {
                this.Height = _layoutHeight - GutterHoriz;
            }
        }


        #endregion

    }


}
