using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;

using Velneto.RetailPlatform.PngWriterWrapperLib;
using Velneto.RetailPlatform.Styles;
using System.IO;

using System.Windows;
using System.Drawing.Drawing2D;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.CommonDefs;
using System.Xml;
using System.Xml.Serialization;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.NGLU
{
    /// <summary>
    /// An instance holds the page, the region list, the margins and the thresholds between calls,
    /// so each call sees whatever the previous call left in those fields.
    /// </summary>
    class SuperGlueComposite : ISuperGlue
    {
        /// <summary>
        /// Decimal tolerance for treating two XLoc, YLoc, GroupWidth or GroupHeight values as
        /// aligned while cells are clustered. AnalyzeLayoutSingleLayout2 raises it to 0.075 for
        /// large pages and nothing here lowers it again, so the raised value carries into later
        /// calls on the same instance. SetHorizontalFlag and GetHorizontal read it through
        /// Threshold as a double.
        /// </summary>
        private decimal _Threshold = 0.028M;
        /// <summary>
        /// Stop tolerance for the AdjustWidth loops in the row branch of PerformSuperGlueLayout:
        /// they keep iterating while the target width or height is more than this far from the
        /// layout area.
        /// </summary>
        private double _WhileThreshold = 0.025;
        /// <summary>
        /// Proximity factor for clustering: a cell joins a row or column only when its distance
        /// from a reference cell is below that cell's size times (1 + this value). With the default
        /// 0.33 and a seed of width 2.0, a neighbour whose XLoc is up to 2.66 away qualifies.
        /// Raised to 0.4 for small pages.
        /// </summary>
        private decimal _ThresholdMultiplier = 0.33M;

        /// <summary>
        /// Left margin set by SetLayoutMargin, where -1 means unset. PerformSuperGlueLayout uses
        /// the four margins only when none of them is -1, while GetXloc and GetYloc test only their
        /// own pair.
        /// </summary>
        private double _MarginLeft = -1;
        private double _MarginTop = -1;
        private double _MarginRight= -1;
        private double _MarginBottom = -1;

        /// <summary>
        /// Page stored by AnalyzeLayoutSingleLayout2. When present, its canvas regions are the
        /// source for the leaf cells and its canvas width also drives the threshold choice; the
        /// diagnostics read its Title.
        /// </summary>
        private NGLUXMLPage _ngluXMLPage = null;
        /// <summary>
        /// Region list stored by AnalyzeLayoutSingleLayout2 and shared by the later steps.
        /// ConvertToSuperGlueGroupRows sorts it in place, GetImageLayout writes layout attributes
        /// into it by index, the full-bleed code reads its Count, and random tilt replaces it with
        /// the helper's list.
        /// </summary>
        private List<NGLURegion> _Regions = null;
        private bool _bUseCompositeMargin = false;

        /// <summary>
        /// Name of the marker file whose presence in _dumpFilePath turns on the diagnostic logging
        /// at the end of PerformSuperGlueLayout.
        /// </summary>
        private string _dumpFilename = "NGLUDumpLayout.txt";
        private string _dumpFilePath = @"C:\temp";
        /// <summary>
        /// Folder that SaveFile writes serialized pages into and that InitializeDumpCount counts
        /// files in.
        /// </summary>
        private string _dumpFolderPath = @"C:\temp\NGLUDiagLayoutDump";

        /// <summary>
        /// Layout area width from the last PerformSuperGlueLayout call, i.e. the canvas width less
        /// the margins; it is 0 until a layout has run.
        /// </summary>
        private double _CanvasLayoutWidth = 0;
        private double _CanvasLayoutHeight = 0;

        /// <summary>
        /// Excluded from serialization, so it can be null on a restored instance; the Log property
        /// creates it on first use.
        /// </summary>
        [NonSerialized]
        private LoggingHelper _eventLogger;

        /// <summary>
        /// When true, PerformSuperGlueLayout tilts the regions by an angle in the range
        /// RandomTiltStartRange to RandomTiltEndRange after layout, except in efficient mode.
        /// </summary>
        public bool RandomTilt { get; set; }
        public double RandomTiltStartRange { get; set; }
        public double RandomTiltEndRange { get; set; }

        /// <summary>
        /// Caches a positive result of DiagFileExists, so the directory scan runs only until the
        /// marker file has been seen once.
        /// </summary>
        bool bNGLUDumpLayoutExists = false;
        /// <summary>
        /// Number of files in _dumpFolderPath, as set by InitializeDumpCount.
        /// </summary>
        int bDumpCount = 0;
        /// <summary>
        /// Marks text content. In FullBleedOn, when captions are also supported, it widens the crop
        /// tolerance from 0.005 to 0.05; in ProcessOverlap it shrinks the target area by 0.05 in
        /// each direction.
        /// </summary>
        public bool IsText { get; set; }

        public double HorizontalGutter { get; set; }
        public double VerticalGutter { get; set; }

        /// <summary>
        /// Full-bleed mode read by PerformSuperGlueLayout. FullBleedAll on a page with fewer than
        /// four regions is rewritten to FullBleedOn there, and the property keeps that new value.
        /// </summary>
        public FullBleedType FullBleedType { get; set; }
        /// <summary>
        /// Style handed to every SuperGlueGroupCell this class creates; a null style makes
        /// SupportsCaptions report true.
        /// </summary>
        public ILayoutStyle Layoutstyle { get; set; }
        /// <summary>
        /// When all four margins are set and full bleed is off, this makes PerformSuperGlueLayout
        /// subtract one extra DefaultMargin from the layout area on top of the margins.
        /// </summary>
        public bool CalculateDefaultLayoutMargin { get; set; }
        /// <summary>
        /// Canvas-derived inset computed in PerformSuperGlueLayout: the smaller canvas side divided
        /// by 32, or 0 when explicit margins replace it. GetXloc and GetYloc add half of it to the
        /// margin offset.
        /// </summary>
        private double DefaultMargin { get; set; }

        #region "ISuperGlue Methods"
        /// <summary>
        /// Pairs each auto-layout region with a canvas region and wraps each pair in a new leaf
        /// cell. Regions that are not auto-layout are skipped without using up a canvas region, and
        /// pairing stops when the canvas regions run out. A null _Regions gives an empty list. Each
        /// call creates fresh cells, which is why AnalyzeLayoutSingleLayout2 can call it twice to
        /// get two independent lists.
        /// </summary>
        public List<SuperGlueGroupCell> ConvertToSuperGlueGroupRows(List<NGLUCanvasRegion> myCanvasRegionsList)
        {
            List<SuperGlueGroupCell> ssgList = new List<SuperGlueGroupCell>();
            bool bHorizontal = IsHorizontal(_Regions);

            // Sort other _Regions
            if (null != _Regions)
                _Regions.Sort(new NGLURegionIdComparer());
            // Sorting both lists by id keeps the index-based pairing below consistent, so the nth
            // auto-layout region gets the nth canvas region. The sort reorders _Regions itself,
            // which GetImageLayout later indexes by the parsed RegionID.
            myCanvasRegionsList.Sort(new NGLUCanvasRegionIdComparer());

            int canvasIdx = 0;
            for (int i = 0; null != _Regions && i < _Regions.Count; i++)
            {
                // canvasIdx advances only on a match, so the canvas list is consumed in step with
                // the auto-layout regions alone.
                if (_Regions[i].IsAutoLayout && canvasIdx < myCanvasRegionsList.Count)
                {
                    ssgList.Add(new SuperGlueGroupCell(Layoutstyle, myCanvasRegionsList[canvasIdx],
                        _Regions[i], true));
                    canvasIdx++;
                }
            }
            return ssgList;
        }


        /// <summary>
        /// Set during FullBleedOn layout to -10 times the gap between the layout-area and composite
        /// aspect ratios, so a closer fit scores nearer 0; ratios of 1.267 and 1.0 give -2.67. It
        /// keeps its previous value when that branch is not taken.
        /// </summary>
        public double ResizeScore { get; set; }
        /// <summary>
        /// Returns true for every input, including null.
        /// </summary>
        private bool IsHorizontal(List<NGLURegion> myRegionsList)
        {
            return true;
        }
        /// <summary>
        /// Stores the margins for the next PerformSuperGlueLayout. Passing -1 for a side leaves it
        /// unset, which turns off the explicit-margin path for the whole area computation.
        /// </summary>
        public void SetLayoutMargin(double left, double top, double right, double bottom, bool bUseCompositeMargin = false)
        {
            _bUseCompositeMargin = bUseCompositeMargin;
            _MarginLeft = left;
            _MarginTop = top;
            _MarginRight = right;
            _MarginBottom = bottom;
        }

        /// <summary>
        /// Creates the logger on first use, so the property also works on an instance whose logger
        /// field is null.
        /// </summary>
        protected LoggingHelper Log
        {
            get
            {
                if (_eventLogger == null)
                {
                    _eventLogger = new LoggingHelper("NGLUPageLayout");
                }
                return _eventLogger;
            }
        }

        /// <summary>
        /// True unless a layout style is set and reports no caption support. PerformSuperGlueLayout
        /// combines it with IsText to pick the crop tolerance.
        /// </summary>
        public bool SupportsCaptions
        {
            get
            {
                bool bSupportsCaptions = true;

                if(null != Layoutstyle &&
                    !Layoutstyle.SupportsCaption )
                {
                    bSupportsCaptions = false;
                }
                return bSupportsCaptions;
            }
        }
        /// <summary>
        /// Width of the layout area recorded by the last PerformSuperGlueLayout; 0 before any
        /// layout has run.
        /// </summary>
        public double CanvasLayoutWidth
        {
            get
            {
                return _CanvasLayoutWidth;
            }
        }
        public double CanvasLayoutHeight
        {
            get
            {
                return _CanvasLayoutHeight;
            }
        }
        /// <summary>
        /// Exposes _Threshold as a decimal. AnalyzeLayoutSingleLayout2 may overwrite a value set
        /// here with 0.075 for large pages.
        /// </summary>
        public decimal Threshold
        {
            get
            {
                return _Threshold;
            }
            set
            {
                _Threshold = value;
            }
        }
        public bool HasMargin
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Builds the layout tree for one page and returns its root, or null when no arrangement
        /// reproduces every auto-layout region. width and height only steer the threshold choice.
        /// Up to two passes run; each rebuilds fresh leaf cells, groups them, and keeps the result
        /// only if its leaf count equals the number of auto-layout regions, or the number of canvas
        /// regions when Regions is null.
        /// </summary>
        public ISuperGlueGroup AnalyzeLayoutSingleLayout2(double width, double height, NGLUXMLPage ngluXMLPage, List<NGLURegion> Regions)
        {
            ISuperGlueGroup sgg = null;
            SuperGlueGroupCell returndSGG = null;
            // Stored for PerformSuperGlueLayout, GetImageLayout and the diagnostics, which read
            // these fields instead of taking them as parameters.
            _ngluXMLPage = ngluXMLPage;
            _Regions = Regions;

            int max = 0;
            int nNonAutoLayoutRegions = 0;   

            #region "If Statement" 
            // The do-while runs its body once: max becomes 1 at the end, and the loop condition
            // needs it to be 0.
            do
            {
                // Despite the name, this is the larger of the two dimensions. Pages whose larger
                // side is under 8 loosen proximity to 0.4, and pages whose larger side exceeds 24
                // widen the alignment tolerance to 0.075. A 6 by 10 page gets neither change; a 30
                // by 20 page gets the wider tolerance.
                double minDimws = (width > height ? width : height);

                if (8 > minDimws)
                {
                    _ThresholdMultiplier = 0.4M;
                }

                if (24.0 < minDimws)
                {
                    _Threshold = 0.075M;
                }

                // The canvas width goes through the same two tests, so either the passed size or
                // the canvas width can trigger a change.
                if (null != _ngluXMLPage)
                {
                    if (8 > _ngluXMLPage.Canvas.Width)
                    {
                        _ThresholdMultiplier = 0.4M;
                    }

                    if (24 < _ngluXMLPage.Canvas.Width)
                    {
                        _Threshold = 0.075M;
                    }
                }

                // && binds tighter than ||, so this reads: a page with at least one canvas region,
                // or a region list with at least one entry.
                if (null != _ngluXMLPage && null != _ngluXMLPage.Canvas.Region && 1 <= _ngluXMLPage.Canvas.Region.Length ||
                    null != _Regions && 1 <= _Regions.Count)
                {
                    // Two attempts. sequenceidx 1 also tries a column-first grouping, and
                    // sequenceidx 2 goes straight to rows. The loop breaks after the first attempt
                    // whose tree passes the leaf-count check.
                    for (int sequenceidx = 1; sequenceidx < 3; sequenceidx++)
                    {
                        // Leaves come from the page's canvas regions when a page exists, otherwise
                        // from the attributes of the auto-layout regions.
                        List<NGLUCanvasRegion> myCanvasRegionsList = null;
                        if (null != _ngluXMLPage)
                            myCanvasRegionsList = GetRegionsList(_ngluXMLPage.Canvas.Region);
                        else
                            myCanvasRegionsList =GetRegionsList(Regions);

                        nNonAutoLayoutRegions = GetNonAutoLayoutRegions(Regions);
                        List<SuperGlueGroupCell> innerReturnSGG = null;
                        // ssgList and rowList come from separate calls and hold separate cell
                        // objects, so consuming rowList in PutColsIntoCols does not disturb the
                        // row grouping built from ssgList's cells.
                        List<SuperGlueGroupCell> ssgList = ConvertToSuperGlueGroupRows(myCanvasRegionsList);
                        // origionalList is a new list holding the same cell objects as ssgList, so
                        // PutRowsIntoRows can drain it while ssgList keeps its entries for the
                        // fallback below.
                        List<SuperGlueGroupCell> origionalList = ssgList.ToList();
                        List<SuperGlueGroupCell> rowList = ConvertToSuperGlueGroupRows(myCanvasRegionsList);
                        List<SuperGlueGroupCell> cloneList = origionalList.ToList();
                        List<SuperGlueGroupCell> useList = new List<SuperGlueGroupCell>();
                        // PutRowsIntoRows empties the list it is given, so origionalList is empty
                        // from here on. prevList holds the initial row groups plus the single
                        // cells that found no row.
                        List<SuperGlueGroupCell> prevList = PutRowsIntoRows(origionalList);
                        int countnum = 0;
                        // Column-first start: if gathering the cells into columns yields fewer
                        // groups than gathering them into rows, the columns become the starting
                        // set in useList and countnum starts at 1, so the first step below groups
                        // those columns into rows.
                        if (sequenceidx == 1)
                        {
                            List<SuperGlueGroupCell> colList2 = PutColsIntoCols(rowList);
                            if (colList2.Count < prevList.Count)
                            {
                                countnum = 1;
                                useList = colList2;

                                prevList.Clear();
                            }
                        }
                        // Alternates two steps, with at most as many steps as there are canvas
                        // regions. On even counts, rows in prevList are merged into column groups
                        // that land in useList; on odd counts, columns in useList are merged into
                        // row groups that land in prevList. Cells that a step could not group are
                        // moved across together with its result.
                        while (countnum < myCanvasRegionsList.Count)
                        {
                            if (countnum % 2 == 0)
                            {
                                // bSkipRemove true keeps single-item entries in the grouping
                                // result. Items the call could not group stay in prevList and are
                                // then moved to useList after the new groups.
                                innerReturnSGG = PutRowsIntoColumnGroups(prevList, true);
                                if (null != innerReturnSGG && 0 < innerReturnSGG.Count)
                                    useList.AddRange(innerReturnSGG.ToArray());
                                if (0 < prevList.Count)
                                {
                                    useList.AddRange(prevList.ToArray());
                                    prevList.Clear();
                                }
                            }
                            else
                            {
                                // Mirror step: columns in useList become row groups in prevList,
                                // followed by useList's ungrouped leftovers.
                                innerReturnSGG = PutColumnsIntoRowGroups(useList, true);
                                if (null != innerReturnSGG && 0 < innerReturnSGG.Count)
                                    prevList.AddRange(innerReturnSGG.ToArray());
                                if (0 < useList.Count)
                                {
                                    prevList.AddRange(useList.ToArray());
                                    useList.Clear();
                                }
                            }

                            // The alternation is done when exactly one item remains across both
                            // lists. origionalList was emptied by PutRowsIntoRows, so its count
                            // check passes here.
                            if ((1 == prevList.Count && 0 == useList.Count) || (0 == prevList.Count && 1 == useList.Count))
                            {
                                if (0 == origionalList.Count)
                                {
                                    if (1 == prevList.Count)
                                    {
                                        returndSGG = prevList[0];
                                        outputPage(prevList);
                                        break;
                                    }
                                    else if (1 == useList.Count)
                                    {
                                        returndSGG = useList[0];
                                        outputPage(useList);
                                        break;
                                    }
                                }
                            }//if( (1 == prevList.Count && 0 == useList.Count) || (0 == prevList.Count && 1 == useList.Count) )
                            countnum++;
                        }//while( countnum < myCanvasRegionsList.Count )

                        // Fallback when the alternation did not end with a single item: the cells
                        // of ssgList are regrouped in one list, alternating columns and rows with
                        // bSkipRemove false, until one item remains or the step limit is reached.
                        if (null == returndSGG)
                        {
                            ssgList = ssgList.ToList();
                            innerReturnSGG = PutRowsIntoRows(ssgList);
                            ssgList = innerReturnSGG;

                            countnum = 0;
                            while (countnum < myCanvasRegionsList.Count)
                            {
                                if (countnum % 2 == 0)
                                {
                                    innerReturnSGG = PutRowsIntoColumnGroups(ssgList, false);
                                }
                                else
                                {
                                    innerReturnSGG = PutColumnsIntoRowGroups(ssgList, false);
                                }
                                ssgList = innerReturnSGG;

                                if (1 == ssgList.Count)
                                {
                                    break;
                                }
                                countnum++;
                            }//while( countnum < myCanvasRegionsList.Count )


                            // Only a single remaining item counts as a result; otherwise
                            // returndSGG stays null.
                            if (1 == ssgList.Count)
                            {
                                returndSGG = ssgList[0];
                            }

                        }//if (null == returndSGG)

                        //QC to ensure layout generation works!
                        if (null != returndSGG)
                        {
                            // Quality check: GetNumberOfLeafs counts the leaves and sets parent
                            // links on the way. With a region list the count must equal the number
                            // of auto-layout regions (6 regions with 1 not auto-layout need 5
                            // leaves); otherwise it must equal the canvas region count. A mismatch
                            // drops the tree so the next pass can try.
                            int nGroupCount = GetNumberOfLeafs(returndSGG);
                            if (null != Regions)
                            {
                                if (nGroupCount != Regions.Count - nNonAutoLayoutRegions)
                                    returndSGG = null;
                            }
                            else
                            {
                                if (nGroupCount != _ngluXMLPage.Canvas.Region.Length)
                                    returndSGG = null;
                            }
                        }


                        if (null != returndSGG)
                        {
                            break;
                        }

                    }//for(seqidx...)

                }//if (null != _ngluXMLPage)


                // Orientation flags are recomputed from child positions once a tree is accepted,
                // starting from the root's current flag.
                if (null != returndSGG)
                {
                    SetHorizontalFlag(returndSGG, returndSGG.Horizontal);
                }

                sgg = returndSGG;
                max++;
            }
            while (0 == max)
            ;


            #endregion
            // Null when no pass produced a tree that passed the leaf-count check, or when there
            // were no regions at all.
            return sgg;
        }

        /// <summary>
        /// Recomputes Horizontal top-down from child positions. In a group with several children,
        /// if some later child's XLoc is within Threshold of the first nonzero XLoc, the children
        /// stack (bVariedY); if some later YLoc is within Threshold of the first nonzero YLoc, they
        /// sit side by side (bVariedX). Only one of the two matching decides the flag; both or
        /// neither leave it unchanged. A cell with zero or one child gets !parentDirection, and
        /// since callers pass the cell's own flag, that flag is inverted.
        /// </summary>
        private void SetHorizontalFlag(SuperGlueGroupCell sgg, bool parentDirection)
        {
            List<double> xList = new List<double>();
            List<double> yList = new List<double>();

            if (null != sgg)
            {
                if (1 < sgg.SuperGlueObjectList.Count)
                {
                    foreach (SuperGlueGroupCell myItem in sgg.SuperGlueObjectList)
                    {
                        if (null != myItem)
                        {
                            xList.Add((double)myItem.XLoc);
                            yList.Add((double)myItem.YLoc);
                        }
                    }

                    double prevNumX = 0;
                    bool bVariedX = false;
                    bool bVariedY = false;

                    foreach (double xValue in xList)
                    {
                        // A reference of 0 means not yet set, so a child exactly at X = 0 does not
                        // become the reference; the next nonzero value does.
                        if (0 == prevNumX)
                            prevNumX = xValue;
                        else
                        {
                            // Example with Threshold 0.028: child XLocs 1.00 and 1.01 differ by
                            // 0.01, so they count as one column position; if their YLocs are 1.0
                            // and 3.0 nothing matches in Y, and the group is set vertical.
                            if ((double)Threshold > Math.Abs(prevNumX - xValue))
                                bVariedY = true;
                        }
                    }

                    double prevNumY = 0;

                    foreach (double yValue in yList)
                    {
                        if (0 == prevNumY)
                            prevNumY = yValue;
                        else
                        {
                            if ((double)Threshold > Math.Abs(prevNumY - yValue))
                                bVariedX = true;
                        }
                    }

                    if (bVariedX && !bVariedY)
                    {
                        sgg.Horizontal = true;
                    }
                    else if (!bVariedX && bVariedY)
                    {
                        sgg.Horizontal = false;
                    }

                    foreach (SuperGlueGroupCell myItem in sgg.SuperGlueObjectList)
                    {
                        if (null != myItem)
                        {
                            SetHorizontalFlag(myItem, myItem.Horizontal);
                        }
                    }
                }
                else
                {
                    sgg.Horizontal = !parentDirection;
                }
                
            }//if (null != sgg)
        }//private void SetHorizontalFlag(SuperGlueGroupCell sgg, bool parentDirection)

        /// <summary>
        /// Counts regions with IsAutoLayout false; null or empty input gives 0. The caller
        /// subtracts this from the region count for the leaf-count check.
        /// </summary>
        private int GetNonAutoLayoutRegions(List<NGLURegion> Regions)
        {
            int nNonAutoLayoutRegions = 0;

            if (null != Regions && 0 < Regions.Count)
            {
                for (int itr = 0; itr < Regions.Count; itr++)
                {
                    if (!Regions[itr].IsAutoLayout)
                        nNonAutoLayoutRegions++;
                }
            }
            return nNonAutoLayoutRegions;
        }

        //Columns
        private List<SuperGlueGroupCell> PutColsIntoCols(List<SuperGlueGroupCell> ssgList)
        {
            // Gathers cells into vertical groups. After sorting by the XY comparer, the first
            // remaining cell seeds a column and every other cell that matches it by X and width
            // and is close enough vertically joins. Single-cell columns are returned as the bare
            // cell marked vertical, and larger ones become a new group cell. The input list is
            // emptied.
            List<SuperGlueGroupCell> returnSGGList = new List<SuperGlueGroupCell>();
            ssgList.Sort(new SuperGlueGroupCellXYLocComparer());
            List<List<SuperGlueGroupCell>> iSColumns = new List<List<SuperGlueGroupCell>>();
            int idx = 0;
            int inner = 0;

            int i = 0;
            // i stays 0: each pass removes the seed and its matches, so the loop ends when the
            // list is empty.
            while (i < ssgList.Count())
            {
                List<SuperGlueGroupCell> column = new List<SuperGlueGroupCell>();
                SuperGlueGroupCell test = ssgList[i];
                //Filter out Columns
                //first Column
                column.Add(test);
                ssgList.Remove(test);
                idx = 0;


                while (idx < ssgList.Count())
                {
                    SuperGlueGroupCell rowTest = ssgList[idx];
                    // Column membership first needs XLoc and GroupWidth each within _Threshold of
                    // the seed: with 0.028, a cell at X 1.02 and width 3.01 matches a seed at X
                    // 1.00 and width 3.00.
                    if (Math.Abs(test.XLoc - rowTest.XLoc) < _Threshold && Math.Abs(test.GroupWidth - rowTest.GroupWidth) < _Threshold)
                    {
                        SuperGlueGroupCell refRow = column.Last();
                        decimal distY = Math.Abs(refRow.YLoc - rowTest.YLoc);

                        // Vertical proximity: the candidate qualifies if its YLoc is within (1 +
                        // multiplier) heights of the seed, or within that many heights of the
                        // column's last member, measured by that member's height or the
                        // candidate's. A seed at Y 1.0 with height 2.0 and multiplier 0.33 reaches
                        // 2.66, so a cell at Y 3.5 joins; chaining through the last member lets
                        // longer columns grow.
                        if (Math.Abs(test.YLoc - rowTest.YLoc) < test.GroupHeight + (test.GroupHeight * _ThresholdMultiplier) || distY < refRow.GroupHeight + (refRow.GroupHeight * _ThresholdMultiplier) || distY < rowTest.GroupHeight + (rowTest.GroupHeight * _ThresholdMultiplier))
                        {
                            column.Add(rowTest);
                            ssgList.Remove(rowTest);
                            // Stepping back keeps the element that shifted into idx after the
                            // removal from being skipped. Re-sorting by YLoc decides which member
                            // Last() returns for the next comparison.
                            idx--;
                            column.Sort(new SuperGlueGroupCellYLocComparer());
                        }
                    }
                    idx++;
                }//while( idx < ssgList.Count() )

                iSColumns.Add(column);
            } //while(i < ssgList.Count())

            //loop through the gathered columns, and create SuperGlueGroups for each column

            idx = 0;
            for (; idx < iSColumns.Count; idx++)
            {
                List<SuperGlueGroupCell> sggItem = iSColumns[idx];

                // A single-member column is returned as the cell itself, flagged vertical, rather
                // than wrapped in a group.
                if (1 == sggItem.Count)
                {
                    sggItem[0].Horizontal = false;
                    returnSGGList.Add(sggItem[0]);
                }
                else
                {
                    SuperGlueGroupCell newSGGGroup = new SuperGlueGroupCell(Layoutstyle);
                    inner = 0;
                    for (; inner < sggItem.Count; inner++)
                    {
                        newSGGGroup.AddSuperGlueGroupCell(sggItem[inner], false);
                    }
                    newSGGGroup.Horizontal = false;
                    returnSGGList.Add(newSGGGroup);
                }
            }

            return returnSGGList;
        }

        /// <summary>
        /// Counts the cells with no children below sgg, recursively, and sets each child's
        /// SuperGlueGroupParent along the way, so calling it also links the whole tree upward. A
        /// root holding a two-cell row and one leaf counts 3; a root with no children counts itself
        /// as 1.
        /// </summary>
        private int GetNumberOfLeafs(SuperGlueGroupCell sgg)
        {
            int nLeafs = 0;

            for (int i=0; i < sgg.SuperGlueObjectList.Count; i++)
            {
                nLeafs += GetNumberOfLeafs(sgg.SuperGlueObjectList[i]);
                sgg.SuperGlueObjectList[i].SuperGlueGroupParent = sgg;
            }

            if (0 == sgg.SuperGlueObjectList.Count)
                nLeafs++;

            return nLeafs;
        }

        //Filters out all equal Rows
        private List<SuperGlueGroupCell> PutRowsIntoRows(List<SuperGlueGroupCell> ssgList)
        {
            // Row counterpart of PutColsIntoCols: cells whose YLoc and GroupHeight match the seed
            // within _Threshold and that are close enough horizontally form a row. Each row is
            // then trimmed by RemoveNonContinugousRowItems, and the trimmed cells go back into the
            // input list to seed or join later rows. Single cells are returned as themselves, and
            // larger rows become a new horizontal group. The input list ends empty.
            List<SuperGlueGroupCell> returnSGGList = new List<SuperGlueGroupCell>();
            ssgList.Sort(new SuperGlueGroupCellXYLocComparer());
            List<List<SuperGlueGroupCell>> iSRows = new List<List<SuperGlueGroupCell>>();
            int idx = 0;
            int inner = 0;

            int i = 0;
            while (i < ssgList.Count())
            {
                List<SuperGlueGroupCell> row = new List<SuperGlueGroupCell>();
                SuperGlueGroupCell test = ssgList[i];
                //Filter out Rows
                //first Row
                row.Add(test);
                ssgList.Remove(test);
                idx = 0;

                while (idx < ssgList.Count())
                {
                    SuperGlueGroupCell rowTest = ssgList[idx];
                    if (Math.Abs(test.YLoc - rowTest.YLoc) < _Threshold && Math.Abs(test.GroupHeight- rowTest.GroupHeight) < _Threshold)
                    {
                        SuperGlueGroupCell refRow = row.Last();
                        decimal distX = Math.Abs(refRow.XLoc - rowTest.XLoc);

                        // Horizontal proximity, mirroring the column test: a seed at X 0 with
                        // width 3.0 and multiplier 0.33 reaches 3.99, so a cell at X 3.5 joins.
                        if (Math.Abs(test.XLoc - rowTest.XLoc) < test.GroupWidth + (test.GroupWidth * _ThresholdMultiplier) || distX < refRow.GroupWidth + (refRow.GroupWidth * _ThresholdMultiplier) || distX < rowTest.GroupWidth + (rowTest.GroupWidth * _ThresholdMultiplier))
                        {
                            row.Add(rowTest);
                            ssgList.Remove(rowTest);
                            idx--;
                            row.Sort(new SuperGlueGroupCellXLocComparer());
                        }
                    }
                    idx++;
                }//while( idx < ssgList.Count() )

                //remove gaps inbetween
                List<SuperGlueGroupCell> removelist = RemoveNonContinugousRowItems(ref row);
                // Gaps are checked only after the row is complete and sorted. The removed cells
                // are appended to ssgList, so the outer loop still processes them as seeds or
                // members of later rows.
                if (null != removelist)
                {
                    //added removed item back into main list
                    foreach (SuperGlueGroupCell myremoved in removelist)
                    {
                        ssgList.Add(myremoved);
                    }
                }

                iSRows.Add(row);
            } //while(i < ssgList.Count())

            //loop through the gathered Rows, and create SuperGlueGroups for each row

            idx = 0;
            for (; idx < iSRows.Count; idx++)
            {
                List<SuperGlueGroupCell> sggItem = iSRows[idx];

                if (1 == sggItem.Count)
                {
                    // A bare leaf gets true from GetHorizontal.
                    sggItem[0].Horizontal = GetHorizontal(sggItem[0]);
                    returnSGGList.Add(sggItem[0]);
                }
                else
                {
                    SuperGlueGroupCell newSGGGroup = new SuperGlueGroupCell(Layoutstyle);
                    inner = 0;
                    for (; inner < sggItem.Count; inner++)
                    {
                        newSGGGroup.AddSuperGlueGroupCell(sggItem[inner], true);
                    }
                    returnSGGList.Add(newSGGGroup);
                }
            }

            return returnSGGList;
        }//private List<SuperGlueGroupCell> PutRowsIntoRows(List<SuperGlueGroupCell> ssgList) 

        /// <summary>
        /// Sorts the row by XLoc and walks neighbouring pairs, measuring the gap from one cell's
        /// right edge to the next cell's XLoc. The next cell is taken out when that gap exceeds
        /// half the width of either cell, or when this gap and the previous one are both nonzero
        /// and differ by more than 0.01. The removed cells are returned; the list is empty, not
        /// null, when nothing is removed, and rows of 0 or 1 cells are left as they are.
        /// </summary>
        private List<SuperGlueGroupCell> RemoveNonContinugousRowItems(ref List<SuperGlueGroupCell> SGGList)
        {
            List<SuperGlueGroupCell> removedSGGList = new List<SuperGlueGroupCell>();

            if (null != SGGList && 1 < SGGList.Count)
            {
                SGGList.Sort(new SuperGlueGroupCellXLocComparer());
                SuperGlueGroupCell SGGCur = null;
                SuperGlueGroupCell SGGNext = null;
                double prevDelta = 0;
                double CurDelta = 0;
                for (int i = 0; i < SGGList.Count; i++)
                {
                    if (null == SGGCur)
                        SGGCur = SGGList[i];
                    else
                    {
                        SGGNext = SGGList[i];
                        if (null != SGGNext)
                        {
                            CurDelta = (double)(SGGNext.XLoc - (SGGCur.XLoc + SGGCur.GroupWidth));
                            // Example: a cell at X 0 with width 2 followed by a cell at X 3.5
                            // leaves a gap of 1.5, above half of 2, so the second cell is removed;
                            // at X 3 the gap is 1 and it stays. Gaps of 0.1 and then 0.2 also
                            // remove the later cell, since they differ by 0.1.
                            if (CurDelta > ((double)SGGCur.GroupWidth/2.0) || CurDelta > ((double)SGGNext.GroupWidth/2.0) || (0 != CurDelta && 0 != prevDelta && 0.01 < Math.Abs(CurDelta-prevDelta)))
                            {
                                removedSGGList.Add(SGGNext);
                                SGGList.Remove(SGGNext);
                            }
                            // The cell just examined becomes the reference for the next gap,
                            // whether or not it was removed.
                            SGGCur = SGGNext;
                            prevDelta = CurDelta;
                        }
                    }
                }
            }
            return removedSGGList;
        }//private List<SuperGlueGroupCell> RemoveNonContinugousRowItems

        //Sort items and place Columns into Rows
        private List<SuperGlueGroupCell> PutColumnsIntoRowGroups(List<SuperGlueGroupCell> ssgList, bool bSkipRemove)
        {
            // Merges the items of ssgList into row groups and returns them. ssgList is changed in
            // place and ends holding the items that were not grouped, which callers pick up. It
            // first lifts out children of horizontal groups that line up with a vertical group,
            // then gathers rows as PutRowsIntoRows does and splits rows containing nested rows.
            // Finally, leftover groups whose children match result items by X and width are
            // dissolved into the result.
            List<SuperGlueGroupCell> returnSGGList = new List<SuperGlueGroupCell>();
            List<SuperGlueGroupCell> tempSGGList = new List<SuperGlueGroupCell>();
            ssgList.Sort(new SuperGlueGroupCellXYLocComparer());
            List<List<SuperGlueGroupCell>> iSColumns = new List<List<SuperGlueGroupCell>>();
            int idx = 0;
            int inner = 0;
            ssgList.Sort(new SuperGlueGroupCellXYLocComparer());
            bool bBreakOut = true;

            if (ssgList.Count > 1)
            {
                SuperGlueGroupCell myTestItem = ssgList[0];

                // Mixed-orientation pre-pass, run only while the list has fewer than 25 (0x19)
                // items. It is triggered when the first item and some other item are both groups
                // and GetHorizontal differs between them.
                for (int i = 1; i < ssgList.Count && ssgList.Count < 0x19; i++)
                {
                    if ((GetHorizontal(myTestItem) != GetHorizontal(ssgList[i])) && (myTestItem.SuperGlueObjectList.Count != 0 && ssgList[i].SuperGlueObjectList.Count != 0))
                    {
                        #region "If Horizontal Diff Code";
                        // To handle when some horizontal others vertical

                        // look for the first vertical
                        SuperGlueGroupCell verticalTestItem = null;
                        // The reference is the first item whose Horizontal flag is false; if there
                        // is none, the loop below changes nothing.
                        for (inner = 0; inner < ssgList.Count; inner++)
                        {
                            if (ssgList[inner].Horizontal == false)
                            {
                                verticalTestItem = ssgList[inner];
                                break;
                            }
                        }

                        //look for all horizontals
                        for (idx = 0; (idx < ssgList.Count && ssgList.Count < 0x19); idx++)
                        {
                            if (verticalTestItem != null && verticalTestItem != ssgList[idx])
                            {
                                #region "Compare Horizontal Strips against Vertical"

                                if (ssgList[idx].SuperGlueObjectList.Count > 0 && GetHorizontal(ssgList[idx]))
                                {
                                    int horizontalsTaken = 0;
                                    for (inner = 0; inner < ssgList[idx].SuperGlueObjectList.Count; inner++)
                                    {
                                        // A child is lifted out when its YLoc and GroupHeight are
                                        // each within 0.025 of the vertical reference, i.e. it
                                        // spans the same band. The child is appended to ssgList as
                                        // a top-level item, but not once the list holds 6 or more
                                        // items.
                                        if (0.025 > Math.Abs((double)(verticalTestItem.YLoc - ssgList[idx].SuperGlueObjectList[inner].YLoc))
                                            && 0.025 > Math.Abs((double)(verticalTestItem.GroupHeight - (ssgList[idx].SuperGlueObjectList[inner].GroupHeight))))
                                        {
                                            if (6 <= ssgList.Count)
                                                break;

                                            //we built a group that can be operated on later:
                                            ssgList.Add(ssgList[idx].SuperGlueObjectList[inner]);
                                            horizontalsTaken++;
                                        }
                                    }//for (int inner = 0 ...)

                                    // The parent group is dropped only when every one of its
                                    // children was lifted out.
                                    if (ssgList[idx].SuperGlueObjectList.Count == horizontalsTaken)
                                    {
                                        // remove the parent group as all
                                        // its leaves were incorporated previously
                                        ssgList.Remove(ssgList[idx]);
                                    }

                                }

                                #endregion
                            }
                        }//for (int idx = 0 ...)

                        #endregion
                    }
                }//for (int i = 1; ... 
            }//if (ssgList.Count > 1)


            if (bBreakOut)
            {
                ssgList.Sort(new SuperGlueGroupCellXYLocComparer());

                #region All Columns into Rows
                // idx advances only past single cells that found no partner. Those cells are put
                // back at their old position, so they stay in ssgList as leftovers while grouped
                // cells are removed.
                idx = 0;
                //For prealigned objects
                while (idx < ssgList.Count())
                {
                    List<SuperGlueGroupCell> row = new List<SuperGlueGroupCell>();
                    SuperGlueGroupCell test = ssgList[idx];
                    row.Add(test);
                    ssgList.Remove(test);
                    inner = 0;


                    while (inner < ssgList.Count())
                    {
                        SuperGlueGroupCell columnTest = ssgList[inner];
                        // Same row test as in PutRowsIntoRows, but without the gap trimming.
                        if (Math.Abs(test.YLoc - columnTest.YLoc) < _Threshold && Math.Abs(test.GroupHeight - columnTest.GroupHeight) < _Threshold)
                        {
                            SuperGlueGroupCell refRow = row.Last();
                            decimal distX = Math.Abs(refRow.XLoc - columnTest.XLoc);
                            if (Math.Abs(test.XLoc - columnTest.XLoc) < test.GroupWidth + (test.GroupWidth * _ThresholdMultiplier) || distX < refRow.GroupWidth + (refRow.GroupWidth * _ThresholdMultiplier) || distX < columnTest.GroupWidth + (columnTest.GroupWidth * _ThresholdMultiplier))
                            {
                                row.Add(columnTest);
                                ssgList.Remove(columnTest);
                                inner--;
                                row.Sort(new SuperGlueGroupCellXLocComparer());
                            }
                        }
                        inner++;
                    }//while ( inner < ssgList.Count())

                    if (1 < row.Count)
                    {
                        // A row counts as holding a nested row when one member has children that
                        // are all horizontal by GetHorizontal, with plain leaves counting.
                        // GetColumnsinRows then pulls out each member whose flag is true and whose
                        // children all have true flags, and every child becomes its own
                        // single-item entry ahead of the row itself.
                        if (IsRowInRow(row))
                        {
                            List<List<SuperGlueGroupCell>> intoSubColList = GetColumnsinRows(row);
                            if (null != intoSubColList && 0 < intoSubColList.Count)
                            {
                                foreach (List<SuperGlueGroupCell> myList in intoSubColList)
                                {
                                    iSColumns.Add(myList);
                                }
                                iSColumns.Add(row);
                            }
                            else
                                iSColumns.Add(row);
                        }
                        else
                            iSColumns.Add(row);
                    }
                    else if (1 == row.Count)
                    {
                        //single leftover, need to restore.
                        ssgList.Insert(idx, row[0]);
                        idx++;
                    }
                }//while( idx < ssgList.Count() )

                #endregion
            }//if(bBreakOut)


            // When no row formed and the orientation flags disagree, a leading row group with more
            // than one child is replaced by its children at the end of the list, exposing them to
            // the next step. Each pass looks at whatever is at index 0, and the loop bound is
            // re-read, so it grows as children are appended.
            if (0 == iSColumns.Count && 2 <= ssgList.Count)
            {
                bool bTermVertical = true;
                SuperGlueGroupCell a = ssgList[0];
                for (idx = 1; idx < ssgList.Count; idx++)
                {
                    if (a.Horizontal != ssgList[idx].Horizontal)
                        bTermVertical = false;
                }


                if (false == bTermVertical)
                {
                    for (idx = 0; idx < ssgList.Count; idx++)
                    {
                        if(GetHorizontal(ssgList[0]) )
                        {
                            a = ssgList[0];

                            if (1 < a.SuperGlueObjectList.Count)
                            {
                                ssgList.Remove(a);
                                foreach(SuperGlueGroupCell b in a.SuperGlueObjectList)
                                {
                                    ssgList.Add(b); 
                                }
                            }

                        }
                    }
                }
            }

            // With bSkipRemove false, single-item entries go back to ssgList and are dropped from
            // the row list; itr steps back after each removal so the next entry is not skipped.
            if (false == bSkipRemove)
            {
                //Check for 1 items
                for (int itr = 0; itr < iSColumns.Count; itr++)
                {
                    if (1 == iSColumns[itr].Count)
                    {
                        List<SuperGlueGroupCell> moveItem = iSColumns[itr];
                        ssgList.Add(moveItem[0]);
                    }
                }

                for (int itr = 0; itr < iSColumns.Count; itr++)
                {
                    if (1 == iSColumns[itr].Count)
                    {
                        List<SuperGlueGroupCell> moveItem = iSColumns[itr];
                        iSColumns.Remove(iSColumns[itr]);
                        itr--;
                    }
                }
            }

            idx = 0;

            // Multi-item entries become new horizontal groups. A single-item entry, which only the
            // split above produces, goes to the result only when its flag is false; otherwise it
            // returns to ssgList.
            for (; idx < iSColumns.Count; idx++)
            {
                List<SuperGlueGroupCell> sggItem = iSColumns[idx];
                SuperGlueGroupCell returnItem = null;
                if (1 < sggItem.Count)
                {
                    returnItem = new SuperGlueGroupCell(Layoutstyle);
                    inner = 0;
                    for (; inner < sggItem.Count; inner++)
                    {
                        returnItem.AddSuperGlueGroupCell(sggItem[inner], true);
                    }

                    returnSGGList.Add(returnItem);
                    returnItem = null;
                }
                else if (1 == sggItem.Count)
                {
                    if (false == sggItem[0].Horizontal)
                    {
                        returnSGGList.Add(sggItem[0]);
                    }
                    else
                    {
                        ssgList.Add(sggItem[0]);
                    }

                }
            }

            // Leftover groups whose children all line up with result items by XLoc and GroupWidth
            // within 0.005 are dissolved into the result, so their children can join the next
            // grouping step.
            CanConvertColumntoRows(ref ssgList, ref returnSGGList);
            return returnSGGList;
        }

        /// <summary>
        /// True if any member is horizontal by GetHorizontal and has at least one child, with every
        /// child horizontal by GetHorizontal too. Leaves count as horizontal, so a row group made
        /// only of leaves is enough.
        /// </summary>
        private bool IsRowInRow(List<SuperGlueGroupCell> tempSGGList)
        {
            bool bIsCInC = false;
            foreach (SuperGlueGroupCell sgg in tempSGGList)
            {
                int bMatches = 0;
                if (true == GetHorizontal(sgg))
                {
                    foreach (SuperGlueGroupCell innersgg in sgg.SuperGlueObjectList)
                    {
                        if (true == GetHorizontal(innersgg))
                        {
                            bMatches++;
                        }
                    }
                    if (0 < bMatches && bMatches == sgg.SuperGlueObjectList.Count)
                    {
                        bIsCInC = true;
                    }
                }
            }
            return bIsCInC;
        }

        /// <summary>
        /// True if any member is vertical by GetHorizontal and all of its children, at least one,
        /// are vertical too. Since GetHorizontal treats leaves as horizontal, a column of plain
        /// leaves does not qualify; the children must themselves be groups.
        /// </summary>
        private bool IsColumnInColumn(List<SuperGlueGroupCell> tempSGGList)
        {
            bool bIsCInC = false;
            foreach (SuperGlueGroupCell sgg in tempSGGList)
            {
                int bMatches = 0;
                if (false == GetHorizontal(sgg))
                {
                    foreach (SuperGlueGroupCell innersgg in sgg.SuperGlueObjectList)
                    {
                        if (false == GetHorizontal(innersgg))
                        {
                            bMatches++;
                        }
                    }
                    if (0 < bMatches && bMatches == sgg.SuperGlueObjectList.Count)
                    {
                        bIsCInC = true;
                    }
                }
            }
            return bIsCInC;
        }

        /// <summary>
        /// Splits out members whose stored Horizontal flag is true and whose children all have the
        /// flag false. Each such child becomes its own single-item list with its flag reset from
        /// GetHorizontal, and the member is removed from tempSGGList. The test reads the stored
        /// flag, where IsColumnInColumn uses GetHorizontal.
        /// </summary>
        private List<List<SuperGlueGroupCell>> GetRowsinColumns(List<SuperGlueGroupCell> tempSGGList)
        {
            List<List<SuperGlueGroupCell>> columnsOfRow = new List<List<SuperGlueGroupCell>>();
            for (int i = 0; i < tempSGGList.Count; i++)
            {
                SuperGlueGroupCell possColIRow = tempSGGList[i];
                if (null != possColIRow && true == possColIRow.Horizontal)
                {
                    // Counts children whose flag is false, despite its name. A member with no
                    // children also passes the equality test; it adds nothing and is removed only
                    // if earlier members already produced entries.
                    int iHorizontal = 0;
                    foreach (SuperGlueGroupCell row in possColIRow.SuperGlueObjectList)
                    {
                        if (false == row.Horizontal)
                        {
                            iHorizontal++;
                        }
                    }


                    //e.g 1 | 2
                    //e.g 3 | 4 
                    //e.g 5 | 6 and 
                    // Set up the row, request a complete evalutation from Analyze

                    if (iHorizontal == possColIRow.SuperGlueObjectList.Count)
                    {
                        foreach (SuperGlueGroupCell row in possColIRow.SuperGlueObjectList)
                        {
                            List<SuperGlueGroupCell> newTempList = new List<SuperGlueGroupCell>();

                            row.Horizontal = GetHorizontal(row);
                            newTempList.Add(row);
                            columnsOfRow.Add(newTempList);
                        }
                        //remove the column that was segmented out:
                        if (0 < columnsOfRow.Count)
                        {
                            tempSGGList.Remove(possColIRow);
                        }
                    }//if judge whether all elements are non-horizontal
                }//if (true == possColIRow.Horizontal)
            }//for outer loop
            return columnsOfRow;
        }

        /// <summary>
        /// Row counterpart of GetRowsinColumns: members whose flag is true and whose children all
        /// have true flags are dissolved into single-item lists, one per child with the flag
        /// recomputed by GetHorizontal, and are removed from tempSGGList.
        /// </summary>
        private List<List<SuperGlueGroupCell>> GetColumnsinRows(List<SuperGlueGroupCell> tempSGGList)
        {
            List<List<SuperGlueGroupCell>> rowsOfColumns = new List<List<SuperGlueGroupCell>>();
            for (int i = 0; i < tempSGGList.Count; i++)
            {
                SuperGlueGroupCell possRowInCol = tempSGGList[i];
                if (null != possRowInCol && true == possRowInCol.Horizontal)
                {
                    int nonHorizontal = 0;
                    foreach (SuperGlueGroupCell possCol in possRowInCol.SuperGlueObjectList)
                    {
                        if (true == possCol.Horizontal)
                        {
                            nonHorizontal++;
                        }
                    }


                    //e.g | 2 | 3 | 4 
                    // Set up the row, request a complete evalutation from Analyze

                    if (nonHorizontal == possRowInCol.SuperGlueObjectList.Count)
                    {
                        foreach (SuperGlueGroupCell column in possRowInCol.SuperGlueObjectList)
                        {
                            List<SuperGlueGroupCell> newTempList = new List<SuperGlueGroupCell>();

                            column.Horizontal = GetHorizontal(column);
                            newTempList.Add(column);
                            rowsOfColumns.Add(newTempList);
                        }
                        //remove the row that was segmented out:
                        if (0 < rowsOfColumns.Count)
                        {
                            tempSGGList.Remove(possRowInCol);
                        }
                    }

                }
            }//for outer loop
            return rowsOfColumns;
        }

        /// <summary>
        /// Infers orientation from the children rather than the stored flag. A leaf returns true, a
        /// group with one child returns false, and a larger group returns true when some later
        /// child's YLoc and GroupHeight are both within Threshold of the first child with a nonzero
        /// YLoc. With Threshold 0.028, children at Y 2.00 and 2.01 with height 3.0 give true; Y 2.0
        /// and 5.0 give false.
        /// </summary>
        private bool GetHorizontal(SuperGlueGroupCell sggII)
        {
            bool retBool = false;

            if (0 == sggII.SuperGlueObjectList.Count)
            {
                retBool = true;
            }
            else if (1 == sggII.SuperGlueObjectList.Count)
            {
            }
            else if (1 < sggII.SuperGlueObjectList.Count)
            {
                double currentPosition = 0;
                double currentHeight = 0;
                for (int inner = 0; inner < sggII.SuperGlueObjectList.Count; inner++)
                {
                    if (0 == currentPosition)
                    {
                        currentPosition = (double)sggII.SuperGlueObjectList[inner].YLoc;
                        currentHeight = (double)sggII.SuperGlueObjectList[inner].GroupHeight;
                    }
                    else
                    {
                        if ((double)Threshold > Math.Abs(currentPosition - (double)sggII.SuperGlueObjectList[inner].YLoc) &&
                            (double)Threshold > Math.Abs(currentHeight - (double)sggII.SuperGlueObjectList[inner].GroupHeight))
                        {
                            retBool = true;
                        }
                    }
                }
            }

            return retBool;
        }

        //Sort items and place Rows into Columns
        private List<SuperGlueGroupCell> PutRowsIntoColumnGroups(List<SuperGlueGroupCell> ssgList, bool bSkipRemove)
        {
            // Column counterpart of PutColumnsIntoRowGroups. It gathers the items of ssgList into
            // columns by XLoc and GroupWidth, splits columns holding nested columns, and wraps
            // each column in a vertical group, leaving ssgList with what was not grouped. The
            // first vertical member found in any gathered column is removed and reused as the
            // container for the first column wrapped. Leftover groups whose children match result
            // items by YLoc and GroupHeight are dissolved into the result.
            List<SuperGlueGroupCell> returnSGGList = new List<SuperGlueGroupCell>();

            ouputSorted(ssgList);

            ssgList.Sort(new SuperGlueGroupCellXYLocComparer());
            List<List<SuperGlueGroupCell>> iSColumns = new List<List<SuperGlueGroupCell>>();
            int idx = 0;
            int inner = 0;

            ssgList.Sort(new SuperGlueGroupCellXYLocComparer());
            int bBreakOut = 2;

            ouputSorted(ssgList);
            // Single cells without a partner are reinserted at idx and skipped, so they stay in
            // ssgList as leftovers.
            while (idx < ssgList.Count())
            {
                List<SuperGlueGroupCell> column = new List<SuperGlueGroupCell>();
                SuperGlueGroupCell test = ssgList[idx];
                //Filter out Columns
                //first Column
                column.Add(test);
                ssgList.Remove(test);
                inner = 0;


                while (inner < ssgList.Count())
                {
                    SuperGlueGroupCell rowTest = ssgList[inner];
                    if (Math.Abs(test.XLoc - rowTest.XLoc) < _Threshold && Math.Abs(test.GroupWidth - rowTest.GroupWidth) < _Threshold)
                    {
                        SuperGlueGroupCell refRow = column.Last();
                        decimal distY = Math.Abs(refRow.YLoc - rowTest.YLoc);

                        if (Math.Abs(test.YLoc - rowTest.YLoc) < test.GroupHeight + (test.GroupHeight * _ThresholdMultiplier) || distY < refRow.GroupHeight + (refRow.GroupHeight * _ThresholdMultiplier) || distY < rowTest.GroupHeight + (rowTest.GroupHeight * _ThresholdMultiplier))
                        {
                            column.Add(rowTest);
                            ssgList.Remove(rowTest);
                            inner--;
                            column.Sort(new SuperGlueGroupCellYLocComparer());
                        }
                    }
                    inner++;
                }//while( inner < ssgList.Count() )

                if (1 < column.Count)
                {
                    // A column with a vertical member whose children are vertical groups is split
                    // by GetRowsinColumns; the split-out entries are placed before the column
                    // itself.
                    if (IsColumnInColumn(column))
                    {
                        List<List<SuperGlueGroupCell>> intoSubColList = GetRowsinColumns(column);
                        if (null != intoSubColList && 0 < intoSubColList.Count)
                        {
                            foreach (List<SuperGlueGroupCell> myList in intoSubColList)
                            {
                                iSColumns.Add(myList);
                            }
                            iSColumns.Add(column);
                        }
                        else
                            iSColumns.Add(column);
                    }
                    else
                        iSColumns.Add(column);
                }
                else if (1 == column.Count)
                {
                    //single leftover, need to restore.
                    ssgList.Insert(idx, column[0]);
                    idx++;
                }

            } //while(idx < ssgList.Count())


            // With bSkipRemove false, single-item columns return to ssgList and are removed from
            // the column list.
            if (false == bSkipRemove)
            {
                //Check for 1 items
                for (int itr = 0; itr < iSColumns.Count; itr++)
                {
                    if (1 == iSColumns[itr].Count)
                    {
                        List<SuperGlueGroupCell> moveItem = iSColumns[itr];
                        ssgList.Add(moveItem[0]);
                    }
                }

                for (int itr = 0; itr < iSColumns.Count; itr++)
                {
                    if (1 == iSColumns[itr].Count)
                    {
                        List<SuperGlueGroupCell> moveItem = iSColumns[itr];
                        iSColumns.Remove(iSColumns[itr]);
                        itr--;
                    }
                }
            }

            // leftoverCell is the first member whose flag is false, taken from the first gathered
            // column that has one, and it is removed from that column here.
            SuperGlueGroupCell leftoverCell = null;

            for (idx = 0; idx < iSColumns.Count && null == leftoverCell; idx++)
            {
                if (0 < iSColumns[idx].Count)
                {
                    for (inner = 0; inner < iSColumns[idx].Count; inner++)
                    {
                        if (false == iSColumns[idx][inner].Horizontal)
                        {
                            leftoverCell = iSColumns[idx][inner];
                            iSColumns[idx].RemoveAt(inner);
                            break;
                        }

                    }

                }
            }
            


            idx = 0;
            for (; idx < iSColumns.Count; idx++)
            {
                List<SuperGlueGroupCell> sggItem = iSColumns[idx];
                // While leftoverCell is set, even a single-item column enters this branch. The
                // vertical cell then receives that column's members as children and is returned,
                // and later columns get new groups as usual.
                if (1 < sggItem.Count || (1 == sggItem.Count && null != leftoverCell) )
                {
                    if (null == leftoverCell)
                        leftoverCell = new SuperGlueGroupCell(Layoutstyle);

                    inner = 0;
                    for (; inner < sggItem.Count; inner++)
                    {
                        leftoverCell.AddSuperGlueGroupCell(sggItem[inner], false);
                    }
                    returnSGGList.Add(leftoverCell);
                    leftoverCell = null;
                }
                else if (1 == sggItem.Count)
                {
                    // Single entries go to the result only when horizontal; vertical singles
                    // return to ssgList.
                    if (true == sggItem[0].Horizontal)
                    {
                        returnSGGList.Add(sggItem[0]);
                    }
                    else
                    {
                        ssgList.Add(sggItem[0]);
                    }

                }
            }

            // Leftover groups whose children all line up with result items by GroupHeight and YLoc
            // within 0.005 are dissolved into the result.
            CanConvertRowtoColumns(ref ssgList, ref returnSGGList);
            return returnSGGList;
        }

        /// <summary>
        /// For each group in Rows, counts child-to-column matches where GroupHeight and YLoc are
        /// both within 0.005. If the count is positive and equals the child count, the children are
        /// appended to Columns and the group is removed from Rows. Leaves have no children, so they
        /// stay where they are. Returns whether any group moved.
        /// </summary>
        private bool CanConvertRowtoColumns(ref List<SuperGlueGroupCell> Rows, ref List<SuperGlueGroupCell> Columns)
        {
            bool bCanConvert = false;

            // for each Row
            for (int rowsidx = 0; rowsidx < Rows.Count; rowsidx++)
            {
                int sameLocsFound = 0;
                // for each member of the row
                for (int rowsObjIdx = 0; rowsObjIdx < Rows[rowsidx].SuperGlueObjectList.Count; rowsObjIdx++)
                {
                    // for each Column
                    for (int colidx = 0; colidx < Columns.Count; colidx++)
                    {

                        if (0.005 >= (double)Math.Abs(Rows[rowsidx].SuperGlueObjectList[rowsObjIdx].GroupHeight - Columns[colidx].GroupHeight) &&
                            0.005 >= (double)Math.Abs(Rows[rowsidx].SuperGlueObjectList[rowsObjIdx].YLoc - Columns[colidx].YLoc))
                        {
                            sameLocsFound++;
                        }
                    }
                }

                if (0 < sameLocsFound && sameLocsFound == Rows[rowsidx].SuperGlueObjectList.Count)
                {
                    bCanConvert = true;

                    for (int rowsInnerIdx = 0; rowsInnerIdx < Rows[rowsidx].SuperGlueObjectList.Count; rowsInnerIdx++)
                    {
                        Columns.Add(Rows[rowsidx].SuperGlueObjectList[rowsInnerIdx]);
                    }
                    Rows.Remove(Rows[rowsidx]);
                }


            }//for (int rowsidx = 0; rowsidx < Rows.Count; rowsidx++)

            return bCanConvert;
        }

        /// <summary>
        /// Mirror of CanConvertRowtoColumns using GroupWidth and XLoc: a group in Columns whose
        /// match count equals its positive child count has its children appended to Rows and is
        /// removed from Columns.
        /// </summary>
        private bool CanConvertColumntoRows(ref List<SuperGlueGroupCell> Columns, ref List<SuperGlueGroupCell> Rows)
        {
            bool bCanConvert = false;

            // for each column
            for (int colidx = 0; colidx < Columns.Count; colidx++)
            {
                int sameLocsFound = 0;
                // for each member of the Column
                for (int colInnerIdx = 0; colInnerIdx < Columns[colidx].SuperGlueObjectList.Count; colInnerIdx++)
                {
                    // for each Row
                    for (int rowIdx = 0; rowIdx < Rows.Count; rowIdx++)
                    {
                        if (0.005 >= (double)( Math.Abs((Columns[colidx].SuperGlueObjectList[colInnerIdx].GroupWidth - Rows[rowIdx].GroupWidth))) &&
                            0.005 >= (double)(Math.Abs(Columns[colidx].SuperGlueObjectList[colInnerIdx].XLoc - Rows[rowIdx].XLoc)))
                        {
                            sameLocsFound++;
                        }
                    }
                }

                if (0 < sameLocsFound && sameLocsFound == Columns[colidx].SuperGlueObjectList.Count)
                {
                    bCanConvert = true;

                    for (int itr = 0; itr < Columns[colidx].SuperGlueObjectList.Count; itr++)
                    {
                        Rows.Add(Columns[colidx].SuperGlueObjectList[itr]);
                    }
                    Columns.Remove(Columns[colidx]);
                }

            }//for (int colidx = 0; colidx < Columns.Count; colidx ++)

            return bCanConvert;
        }

        //Cast from NGLURegion into NGLUCanvasRegion
        private List<NGLUCanvasRegion> GetRegionsList(List<NGLURegion> Regions)
        {
            // Builds a canvas region for each auto-layout region from its RegionXloc, RegionYloc,
            // RegionWidth, RegionHeight and RotationAngle attributes, converted to decimal,
            // keeping its RegionID. Other regions are skipped, so the result lines up with the
            // auto-layout filter in ConvertToSuperGlueGroupRows. Null or empty input gives an
            // empty list.
            List<NGLUCanvasRegion> returnCanvasRegionsList = new List<NGLUCanvasRegion>();
            if (null != Regions && 0 < Regions.Count)
            {
                for (int itr = 0; itr < Regions.Count; itr++)
                {
                    if (true == Regions[itr].IsAutoLayout)
                    {
                        NGLUCanvasRegion myNGLUCanvasRegion = new NGLUCanvasRegion();
                        myNGLUCanvasRegion.RegionId = Regions[itr].RegionID;

                        myNGLUCanvasRegion.XLoc = Convert.ToDecimal(Regions[itr].GetAttribute("RegionXloc"));
                        myNGLUCanvasRegion.YLoc = Convert.ToDecimal(Regions[itr].GetAttribute("RegionYloc"));
                        myNGLUCanvasRegion.Width = Convert.ToDecimal(Regions[itr].GetAttribute("RegionWidth"));
                        myNGLUCanvasRegion.Height = Convert.ToDecimal(Regions[itr].GetAttribute("RegionHeight"));
                        myNGLUCanvasRegion.Rotation = Convert.ToDecimal(Regions[itr].GetAttribute("RotationAngle"));

                        returnCanvasRegionsList.Add(myNGLUCanvasRegion);


                    }//if (true == ...IsAutoLayout)

                }
            }// if (null != Regions && 0 < Regions.Count )
            return returnCanvasRegionsList;
        }//private List<NGLUCanvasRegion> GetRegionsList(List<NGLURegion> Regions)

        /// <summary>
        /// Copies the page's canvas region array into a new list, so the id sort in
        /// ConvertToSuperGlueGroupRows does not reorder the page's array. Null or empty input gives
        /// an empty list.
        /// </summary>
        private List<NGLUCanvasRegion> GetRegionsList(NGLUCanvasRegion[] canvasRegion)
        {
            List<NGLUCanvasRegion> returnCanvasRegionsList = new List<NGLUCanvasRegion>();
            if (null != canvasRegion && 0 != canvasRegion.Length)
            {
                for (int itr = 0; itr < canvasRegion.Length; itr++)
                {
                    returnCanvasRegionsList.Add(canvasRegion[itr]);
                }
            }
            return returnCanvasRegionsList;
        }//private List<NGLUCanvasRegion> GetRegionsList(NGLUCanvasRegion[] canvasRegion)

        /// <summary>
        /// Returns a region spanning the given regions. It starts as the first region's box; for
        /// each later region it extends the right edge when that region reaches further right,
        /// otherwise it moves the left edge out when that region starts further left, and the
        /// vertical edges follow the same rule. Example: (0,0,2,2) with (1,1,3,3) gives (0,0,4,4).
        /// Null or empty input returns a new default region.
        /// </summary>
        public NGLUCanvasRegion CombineNGLURegions(NGLUCanvasRegion[] canvasRegions)
        {
            NGLUCanvasRegion returnCanvasRegion = new NGLUCanvasRegion();

            if (null != canvasRegions && 1 <= canvasRegions.Length)
            {
                returnCanvasRegion.XLoc = canvasRegions[0].XLoc;
                returnCanvasRegion.YLoc = canvasRegions[0].YLoc;
                returnCanvasRegion.Width = canvasRegions[0].Width;
                returnCanvasRegion.Height = canvasRegions[0].Height;

                for (int itr = 1; itr < canvasRegions.Length; itr++)
                {
                    if (returnCanvasRegion.XLoc + returnCanvasRegion.Width < canvasRegions[itr].XLoc + canvasRegions[itr].Width)
                    {
                        returnCanvasRegion.Width = (canvasRegions[itr].XLoc + canvasRegions[itr].Width) - returnCanvasRegion.XLoc;
                    }
                    else if (returnCanvasRegion.XLoc > canvasRegions[itr].XLoc)
                    {
                        returnCanvasRegion.Width = (returnCanvasRegion.XLoc + returnCanvasRegion.Width) - canvasRegions[itr].XLoc;
                        returnCanvasRegion.XLoc = canvasRegions[itr].XLoc;
                    }

                    if (returnCanvasRegion.YLoc + returnCanvasRegion.Height < canvasRegions[itr].YLoc + canvasRegions[itr].Height)
                    {
                        returnCanvasRegion.Height = (canvasRegions[itr].YLoc + canvasRegions[itr].Height) - returnCanvasRegion.YLoc;
                    }
                    else if (returnCanvasRegion.YLoc > canvasRegions[itr].YLoc)
                    {
                        returnCanvasRegion.Height = (returnCanvasRegion.YLoc + returnCanvasRegion.Height) - canvasRegions[itr].YLoc;
                        returnCanvasRegion.YLoc = canvasRegions[itr].YLoc;
                    }

                }//for (int itr = 1; itr < canvasRegions.Length; itr++)
            }

            return returnCanvasRegion;
        }//public NGLUCanvasRegion CombineNGLURegions(NGLUCanvasRegion[] canvasRegions)

        /// <summary>
        /// Sizes and places the tree returned by AnalyzeLayoutSingleLayout2 and writes the result
        /// into _Regions. The root gets default gutters if none are set and is pre-sized. Outside
        /// efficient mode it is then rescaled toward the layout area in bounded loops that keep its
        /// aspect ratio, positioned, and put through full-bleed cropping or gutter fitting.
        /// Efficient mode skips that part. sgg must be a SuperGlueGroupCell, and the method returns
        /// true unless an exception is rethrown.
        /// </summary>
        public bool PerformSuperGlueLayout(ISuperGlueGroup sgg, bool bInternal, double _CanvasWidth,
            double _CanvasHeight, double marginBindingDiff, System.Drawing.RectangleF boundingRect, bool bEfficient, bool bClipping)
        {
            bool returnValue = true;

            double newXLoc = 0;
            double newYLoc = 0;

            StringBuilder debugHelper = new StringBuilder();

            try
            {
                int max = 0;

                // 32 divides the smaller canvas side into the default margin and 66 into the
                // default gutter: an 8 by 10 canvas gives a margin of 0.25 and a gutter of about
                // 0.121.
                double offCenterRatio = 32;
                double distributeDistanceMapRatio = 66;

                //determine the margin in inches
                DefaultMargin = Convert.ToDouble((boundingRect.X < boundingRect.Y ? boundingRect.X : boundingRect.Y));
                // This replaces the value taken from boundingRect on the line above, so the
                // default margin depends only on the canvas size. Without explicit margins the
                // area is the canvas less two margins, so 8 by 10 gives 7.5 by 9.5.
                DefaultMargin = (_CanvasWidth < _CanvasHeight ? _CanvasWidth / offCenterRatio : _CanvasHeight / offCenterRatio);
                double layoutHeight = _CanvasHeight - (2 * DefaultMargin);
                double layoutWidth = _CanvasWidth - (2 * DefaultMargin);

                // Explicit margins apply only when all four are set. With
                // CalculateDefaultLayoutMargin and full bleed off, one extra DefaultMargin is also
                // subtracted. In every other case DefaultMargin drops to 0, which also removes the
                // half-margin offset in GetXloc and GetYloc.
                if (-1 != _MarginBottom && -1 != _MarginLeft && -1 != _MarginRight && -1 != _MarginTop)
                {
                    if (true == CalculateDefaultLayoutMargin && FullBleedType.FullBleedOFF == FullBleedType)
                    {
                        layoutHeight = _CanvasHeight - (_MarginBottom + _MarginTop + DefaultMargin);
                        layoutWidth = _CanvasWidth - (_MarginLeft + _MarginRight + DefaultMargin);
                    }
                    else
                    {
                        layoutHeight = _CanvasHeight - (_MarginBottom + _MarginTop);
                        layoutWidth = _CanvasWidth - (_MarginLeft + _MarginRight);
                        DefaultMargin = 0;
                    }
                }

                double default_measure_gutter = (_CanvasWidth < _CanvasHeight ? _CanvasWidth / distributeDistanceMapRatio : _CanvasHeight / distributeDistanceMapRatio);

                SuperGlueGroupCell myCompSGG = (SuperGlueGroupCell)sgg;

                // Default gutters apply only when the root's gutters are still NaN, so gutters set
                // earlier are kept.
                if (double.IsNaN(myCompSGG.HorizontalGutter) || double.IsNaN(myCompSGG.VerticalGutter))
                {
                    myCompSGG.SetGutters(default_measure_gutter);
                }


                // Pre-sizing: a horizontal root evens its images' heights, and a horizontal root
                // that is a single leaf is sized straight to the area width; a vertical root evens
                // widths.
                if (myCompSGG.Horizontal)
                {
                    myCompSGG.MakeRowImagesSameHeight();
                    if (0 == myCompSGG.SuperGlueObjectList.Count)
                    {
                        myCompSGG.MakeCellThisWidth(GroupOrientation.Unknown, myCompSGG, layoutWidth, 0);
                    }
                }
                else
                {
                    myCompSGG.MakeColumnImagesSameWidth();
                }

                // Provisional placement. Outside efficient mode the final position is set after
                // fitting; in efficient mode the root keeps this placement.
                myCompSGG.UpdateLocations(0.5, 0.5);

                newXLoc = 0.0;
                newYLoc = 0.0;

                #region Offpage: PerformSuperGlueLayout
                if (false == bEfficient)
                {
                    //check to ensure that everything is onpage
                    double curLayoutHeight= 0;
                    double curLayoutWidth = 0;

                    curLayoutHeight = myCompSGG.CellLayoutHeight;
                    curLayoutWidth = myCompSGG.CellLayoutWidth;
                    // curXLOc and curYLoc hold the area's slack over the composite in each
                    // direction, negative when it overflows. The column branch compares them to
                    // choose a fitting order.
                    double curXLOc = (layoutWidth - curLayoutWidth);
                    double curYLoc = (layoutHeight - curLayoutHeight);

                    double widthDistFromOrigLayout = 1;

                    // Target size with the composite's aspect ratio. If its width already matches
                    // the area within 0.01, the target starts from the full area height and scales
                    // the width, backing off to the area width less 0.1 if that is too wide;
                    // otherwise it starts from the full width. Example: area 7.5 by 9.5 and
                    // composite 5 by 4 give a target of 7.5 by 6.
                    double newlayoutWidth = 0;
                    double newlayoutHeight = 0;
                    // NGLU: figure out where the image is outside the layout area and resize 
                    // down the image while maintaining aspect ratio
                    if (0.01 > Math.Abs(curLayoutWidth - layoutWidth))
                    {
                        newlayoutHeight = layoutHeight;
                        newlayoutWidth = (newlayoutHeight * curLayoutWidth) / curLayoutHeight;

                        if (newlayoutWidth > layoutWidth)
                        {
                            newlayoutWidth = layoutWidth - 0.1;
                            newlayoutHeight = (newlayoutWidth * curLayoutHeight) / curLayoutWidth;
                        }//fit within x if (newLayoutWidth > layoutWidth)
                    }
                    else
                    {
                        newlayoutWidth = layoutWidth;
                        newlayoutHeight = (newlayoutWidth * curLayoutHeight) / curLayoutWidth;
                        if (newlayoutHeight > layoutHeight)
                        {
                            newlayoutHeight = layoutHeight - 0.1;
                            newlayoutWidth = (newlayoutHeight * curLayoutWidth) / curLayoutHeight;
                        }//if (newLayoutHeight > layoutHeight)
                    }//else

                    double newlayoutWidthtemp = 0;
                    double newlayoutHeightool = 0;

                    // Zero targets are logged, and layout continues with them.
                    if (0 == newlayoutWidth)
                    {
                        Log.LogErr("SuperGluComposite.PerformSuperGlueLayout() if(0.0 == newlayoutWidth) ");
                    }
                    if (0 == newlayoutHeight)
                    {
                        Log.LogErr("SuperGluComposite.PerformSuperGlueLayout() if(0.0 == newlayoutHeight) ");
                    }

                    // Each resize loop below makes at most 5 passes; max counts them and is reset
                    // before a follow-up loop.
                    int maxItr = 5;
                    if (true == myCompSGG.Horizontal)
                    {
                        // Row root: it is set to the target width and then the size it actually
                        // took is read back.
                        myCompSGG.MakeRowThisWidth(newlayoutWidth, layoutHeight);
                        curLayoutHeight = myCompSGG.CellLayoutHeight;
                        curLayoutWidth = myCompSGG.CellLayoutWidth;

                        widthDistFromOrigLayout = curLayoutWidth / newlayoutWidth;

                        // If the row overflows the area, the target is moved 0.1 inside whichever
                        // side overflows, height checked first, keeping the aspect ratio.
                        if (((curLayoutHeight) > layoutHeight) || ((curLayoutWidth) > layoutWidth))
                        {
                            if ((curLayoutHeight) > layoutHeight)
                            {
                                newlayoutHeight = layoutHeight - 0.1;
                                newlayoutWidth = (newlayoutHeight * curLayoutWidth) / curLayoutHeight;
                            }
                            else if ((curLayoutWidth) > layoutWidth)
                            {
                                newlayoutWidth = layoutWidth - 0.1;
                                newlayoutHeight = (newlayoutWidth * curLayoutHeight) / curLayoutWidth;
                            }

                        }//curLayoutWidth
                        else if ((curLayoutHeight) < layoutHeight || curLayoutWidth < layoutWidth)
                        {
                            if ((curLayoutHeight) > layoutHeight)
                            {
                                newlayoutHeight = layoutHeight - 0.1;
                                newlayoutWidth = (newlayoutHeight * curLayoutWidth) / curLayoutHeight;
                            }
                            else if ((curLayoutWidth) > layoutWidth)
                            {
                                newlayoutWidth = layoutWidth - 0.1;
                                newlayoutHeight = (newlayoutWidth * curLayoutHeight) / curLayoutWidth;
                            }
                        }

                        // When the row fits with room on both sides, the target's room in each
                        // direction is compared: if the target exceeds the current width by less
                        // than it exceeds the current height, the target becomes the full width
                        // less 0.1; otherwise it becomes the full height.
                        if (layoutWidth > curLayoutWidth && layoutHeight > curLayoutHeight)
                        {
                            if ((newlayoutWidth - curLayoutWidth) < (newlayoutHeight - curLayoutHeight))
                            {

                                newlayoutWidth = layoutWidth - 0.1;
                                newlayoutHeight = (newlayoutWidth * curLayoutHeight) / curLayoutWidth;

                            }
                            else
                            {
                                newlayoutHeight = layoutHeight;
                                newlayoutWidth = (newlayoutHeight * curLayoutWidth) / curLayoutHeight;
                            }
                        }

                        // Any overshoot of the target is clamped to 0.1 inside the area, with the
                        // other side scaled to match, so the target ends inside the area.
                        if ((newlayoutHeight) > layoutHeight)
                        {
                            newlayoutHeight = layoutHeight - 0.1;
                            newlayoutWidth = (newlayoutHeight * curLayoutWidth) / curLayoutHeight;
                        }

                        if ((newlayoutWidth) > layoutWidth)
                        {
                            newlayoutWidth = layoutWidth - 0.1;
                            newlayoutHeight = (newlayoutWidth * curLayoutHeight) / curLayoutWidth;
                        }

                        //Layout resizing wrt page 

                        curXLOc = (layoutWidth - curLayoutWidth);
                        // The slack is recomputed from the row's actual size after
                        // MakeRowThisWidth.
                        curYLoc = (layoutHeight - curLayoutHeight);

                        #region Horizontal Resize
                        // Width-driven fitting runs when the height is off by more than 0.05 and
                        // the target width is not within 0.05 of the area. AdjustWidth repeats
                        // while the target width is more than _WhileThreshold from the area and
                        // stops early if a pass leaves the width unchanged.
                        if (0.05 < Math.Abs(layoutHeight - curLayoutHeight) && !(0.05 > Math.Abs(layoutWidth - newlayoutWidth)))
                        {
                            while (_WhileThreshold < Math.Abs(layoutWidth - newlayoutWidth) && maxItr > max)
                            {
                                // used to exit out of loop if there are no updates necessary
                                newlayoutWidthtemp = newlayoutWidth;

                                // used to scale the image
                                widthDistFromOrigLayout = layoutWidth / newlayoutWidth;


                                AdjustWidth(myCompSGG, layoutWidth, layoutHeight, ref newlayoutWidth, ref newlayoutHeight, widthDistFromOrigLayout, marginBindingDiff);

                                if (newlayoutWidthtemp == newlayoutWidth)
                                {
                                    break;
                                }

                                max++;
                            }

                            // The width passes can leave the row too tall; if so, height-driven
                            // AdjustWidth passes follow with a fresh budget of 5.
                            if (layoutHeight < ((newlayoutHeight)))
                            {
                                max = 0;
                                while (_WhileThreshold < Math.Abs(layoutHeight - newlayoutHeight) && maxItr > max)
                                {
                                    newlayoutHeightool = newlayoutHeight;
                                    widthDistFromOrigLayout = layoutHeight / newlayoutHeight;

                                    AdjustWidth(myCompSGG, layoutWidth, layoutHeight, ref newlayoutWidth, ref newlayoutHeight, widthDistFromOrigLayout, marginBindingDiff);

                                    if (newlayoutHeightool == newlayoutHeight)
                                    {
                                        break;
                                    }

                                    max++;
                                }
                            }
                        }
                        else if (0.005 < Math.Abs(layoutWidth - curLayoutWidth))
                        {
                            // Otherwise, if the width is off by more than 0.005, the loop iterates
                            // on the height gap and stops once the height stops changing while the
                            // width is within 0.05. If the result is then too wide, up to 5 more
                            // passes run on the width gap, with no early exit for an unchanged
                            // width.
                            while (_WhileThreshold < Math.Abs(layoutHeight - newlayoutHeight) && maxItr > max)
                            {
                                // used to exit out of loop if there are no updates necessary
                                newlayoutHeightool = newlayoutHeight;

                                // used to scale the image
                                widthDistFromOrigLayout = layoutHeight / newlayoutHeight;


                                AdjustWidth(myCompSGG, layoutWidth, layoutHeight, ref newlayoutWidth, ref newlayoutHeight, widthDistFromOrigLayout, marginBindingDiff);


                                if (newlayoutHeightool == newlayoutHeight && 0.05 > Math.Abs(newlayoutWidth - layoutWidth))
                                {
                                    break;
                                }

                                max++;
                            }

                            if (layoutWidth < ((newlayoutWidth)))
                            {
                                max = 0;
                                while (_WhileThreshold < Math.Abs(layoutWidth - newlayoutWidth) && maxItr > max)
                                {
                                    newlayoutWidthtemp = newlayoutWidth;

                                    // used to scale the image
                                    widthDistFromOrigLayout = layoutWidth / newlayoutWidth;


                                    AdjustWidth(myCompSGG, layoutWidth, layoutHeight, ref newlayoutWidth, ref newlayoutHeight, widthDistFromOrigLayout, marginBindingDiff);

                                    max++;
                                }
                            }
                        }

                        #endregion

                    }
                    else
                    {
                        // Column root: it is set to the target height, and the target is then
                        // taken from the size it actually has.
                        myCompSGG.MakeColumnThisHeight(newlayoutHeight, layoutWidth);

                        curLayoutHeight = myCompSGG.CellLayoutHeight;
                        curLayoutWidth = myCompSGG.CellLayoutWidth;

                        newlayoutWidth = curLayoutWidth;
                        // Because the height is recomputed from the same ratio, it equals
                        // curLayoutHeight here, up to rounding.
                        newlayoutHeight = (newlayoutWidth * curLayoutHeight) / curLayoutWidth;

                        // An overflowing column is moved 0.1 inside whichever side overflows,
                        // height first, keeping its ratio.
                        if (((curLayoutHeight) > layoutHeight) || ((curLayoutWidth) > layoutWidth))
                        {
                            if ((curLayoutHeight) > layoutHeight)
                            {
                                newlayoutHeight = layoutHeight - 0.1;
                                newlayoutWidth = (newlayoutHeight * curLayoutWidth) / curLayoutHeight;
                            }
                            else if ((curLayoutWidth) > layoutWidth)
                            {
                                newlayoutWidth = layoutWidth - 0.1;
                                newlayoutHeight = (newlayoutWidth * curLayoutHeight) / curLayoutWidth;
                            }
                        }
                        else if ((curLayoutHeight) < layoutHeight || (curLayoutWidth) < layoutWidth)
                        {
                            // A column shorter than the area is retargeted to the area height less
                            // 0.15 with a proportional width. If that is too wide, the width
                            // becomes the area width less 0.1, and the height becomes newWidth ×
                            // areaHeight / currentWidth when that is below the area height,
                            // otherwise the area height less 0.1.
                            if (curLayoutHeight < layoutHeight)
                            {
                                newlayoutHeight = layoutHeight - 0.15;
                                newlayoutWidth = (newlayoutHeight * curLayoutWidth) / curLayoutHeight;

                                if (newlayoutWidth > layoutWidth)
                                {
                                    newlayoutWidth = layoutWidth - 0.1;
                                    if (layoutHeight > (newlayoutWidth * layoutHeight / curLayoutWidth))
                                    {
                                        newlayoutHeight = (newlayoutWidth * layoutHeight / curLayoutWidth);
                                    }
                                    else
                                    {
                                        newlayoutHeight = layoutHeight - 0.1;
                                    }
                                }
                                
                            }
                            else if (curLayoutWidth < layoutWidth)
                            {
                                newlayoutWidth = layoutWidth - 0.1;
                                newlayoutHeight = (newlayoutWidth * curLayoutHeight) / curLayoutWidth;
                            }
                        }

                        curXLOc = (layoutWidth - curLayoutWidth);
                        curYLoc = (layoutHeight - curLayoutHeight);

                        // bProceed is true when the column is taller than the area.
                        bool bProceed = (curYLoc < 0) ? true : false;

                        #region Vertical Resize
                        // Height-driven fitting with AdjustHeight runs when the width is more than
                        // 0.01 off the target and either the vertical slack is smaller than the
                        // horizontal slack or the column is not taller than the area. Each loop
                        // ends after 5 passes, once within 0.05, or when a pass changes the size
                        // by less than 0.01. Width-driven passes follow if the result is too wide.
                        if ( 0.01 < Math.Abs(layoutWidth - newlayoutWidth) && (curYLoc < curXLOc || bProceed == false))
                        {
                            if (0.05 < Math.Abs(layoutHeight - newlayoutHeight))
                            {
                                while (0.05 < Math.Abs(layoutHeight - newlayoutHeight) && maxItr > max)
                                {
                                    newlayoutHeightool = newlayoutHeight;

                                    widthDistFromOrigLayout = layoutHeight / newlayoutHeight;

                                    AdjustHeight(myCompSGG, layoutWidth, layoutHeight, ref newlayoutWidth, ref newlayoutHeight, widthDistFromOrigLayout, marginBindingDiff);

                                    if (0.01 > Math.Abs(newlayoutHeightool - newlayoutHeight))
                                    {
                                        break;
                                    }

                                    max++;
                                }
                            }

                            if (layoutWidth < newlayoutWidth)
                            {
                                max = 0;
                                while (0.05 < Math.Abs(layoutWidth - newlayoutWidth) && maxItr > max)
                                {
                                    newlayoutWidthtemp = newlayoutWidth;

                                    widthDistFromOrigLayout = layoutWidth / newlayoutWidth;

                                    AdjustHeight(myCompSGG, layoutWidth, layoutHeight, ref newlayoutWidth, ref newlayoutHeight, widthDistFromOrigLayout, marginBindingDiff);


                                    if (0.01 > Math.Abs(newlayoutWidthtemp - newlayoutWidth))
                                    {
                                        break;
                                    }

                                    max++;
                                }

                            }//if (layoutWidth < newlayoutWidth)
                        }
                        else if ((0.01 < Math.Abs(layoutHeight - newlayoutHeight)) ||  bProceed == true)
                        {

                            // Otherwise, when the height is off by more than 0.01 or the column is
                            // too tall, fitting is by width first, starting from the current
                            // width, then by height if the result is still too tall.
                            newlayoutWidth = curLayoutWidth;
                            while (0.05 < Math.Abs(layoutWidth - newlayoutWidth) && maxItr > max)
                            {
                                newlayoutWidthtemp = newlayoutWidth;

                                widthDistFromOrigLayout = layoutWidth / newlayoutWidth;

                                AdjustHeight(myCompSGG, layoutWidth, layoutHeight, ref newlayoutWidth, ref newlayoutHeight, widthDistFromOrigLayout, marginBindingDiff);

                                if (0.01 > Math.Abs(newlayoutWidthtemp - newlayoutWidth))
                                {
                                    break;

                                }

                                max++;
                            }

                            if (layoutHeight < newlayoutHeight)
                            {
                                max = 0;
                                while (0.05 < Math.Abs(layoutHeight - newlayoutHeight) && maxItr > max)
                                {
                                    newlayoutHeightool = newlayoutHeight;

                                    widthDistFromOrigLayout = layoutHeight / newlayoutHeight;
                                    AdjustHeight(myCompSGG, layoutWidth, layoutHeight, ref newlayoutWidth, ref newlayoutHeight, widthDistFromOrigLayout, marginBindingDiff);

                                    if (0.01 > Math.Abs(newlayoutHeightool - newlayoutHeight))
                                    {
                                        break;
                                    }

                                    max++;
                                }
                            }//if (layoutHeight < newlayoutHeight)
                        }
                        #endregion
                    }//Else for Vertical

                    // Final placement, inside the margins or centred on the canvas, clamped so
                    // that neither coordinate is negative.
                    newXLoc = GetXloc(myCompSGG.CellLayoutWidth, layoutWidth, _CanvasWidth, marginBindingDiff);
                    newYLoc = GetYloc(myCompSGG.CellLayoutHeight, layoutHeight, _CanvasHeight);

                    if (0 > newXLoc)
                        newXLoc = 0;

                    if (0 > newYLoc)
                        newYLoc = 0;

                    myCompSGG.UpdateLocations(newXLoc, newYLoc);

                    // FullBleedAll needs at least four regions; below that it becomes FullBleedOn,
                    // and the property keeps the new value for later calls. _Regions must be
                    // non-null here.
                    if (FullBleedType.FullBleedAll == FullBleedType && 4 > _Regions.Count)
                        FullBleedType = FullBleedType.FullBleedOn;

                    if (FullBleedType.FullBleedAll == FullBleedType)
                    {
                        // FullBleedAll fills the area by changing gutters through ProcessOverlap
                        // rather than by cropping.
                        ProcessOverlap(myCompSGG, _CanvasWidth, _CanvasHeight, layoutWidth, layoutHeight,
                            newlayoutWidth, newlayoutHeight, marginBindingDiff, bInternal);
                    }
                    else if (FullBleedType.FullBleedOn == FullBleedType)
                    {
                        // The crop routines stop once both dimensions are within 0.005 of the
                        // area, or within 0.05 for text when captions are supported.
                        double cropDifferenceCompWithLayout = 0.5 / 100.0;
                        if (true == IsText && true == SupportsCaptions)
                        {
                            cropDifferenceCompWithLayout = 5.0 / 100.0;
                        }
                        // 20 is the iteration budget for each crop routine, and a routine that
                        // returns 20 used all of it.
                        max = 20;
                        // Aspect ratios are height over width; the area's ratio falls back to the
                        // canvas ratio when the area has a zero side.
                        double currentBleedPageRatio = _CanvasHeight / _CanvasWidth;
                        if( 0 != layoutHeight && 0 != layoutWidth )
                        {
                            currentBleedPageRatio = layoutHeight / layoutWidth;
                        }
                        double currentCompRatio = myCompSGG.CellLayoutHeight / myCompSGG.CellLayoutWidth;
                        double currentCompHeight = myCompSGG.CellLayoutHeight;
                        double currentCompWidth = myCompSGG.CellLayoutWidth;
                        // Cropping runs only when the area and composite ratios differ by less
                        // than 0.6, or when the page has a single region. Example: an area of 7.5
                        // by 9.5 (ratio 1.267) and a 6 by 6 composite (1.0) differ by 0.267, so it
                        // runs, top and bottom first because the area ratio is the larger.
                        if (0.6 >  Math.Abs(currentBleedPageRatio - currentCompRatio) || (1 == _Regions.Count))
                        {
                            myCompSGG.Tolerance = .5/100;

                            if (false == bEfficient)
                            {
                                ResizeScore = Math.Abs(currentBleedPageRatio - currentCompRatio) * -10;
                            }

                            // A composite relatively taller than the area is cropped at the sides
                            // first, and if that used all 20 iterations without converging, top
                            // and bottom are tried. The other case uses the reverse order.
                            if (currentBleedPageRatio < currentCompRatio)
                            {
                                Console.WriteLine("");
                                max = ResizeWhiteSpaceOnSides(myCompSGG, cropDifferenceCompWithLayout, _CanvasWidth,
                                    _CanvasHeight, layoutWidth, layoutHeight, newXLoc, newYLoc, marginBindingDiff, max);

                                if (max == 20)
                                {
                                    max = ResizeWhiteSpaceOnTopAndBottom(myCompSGG, cropDifferenceCompWithLayout, _CanvasWidth,
                                        _CanvasHeight, layoutWidth, layoutHeight, newXLoc, newYLoc, marginBindingDiff, max);

                                }

                                Console.WriteLine("");
                            }
                            else
                            {
                                max = ResizeWhiteSpaceOnTopAndBottom(myCompSGG, cropDifferenceCompWithLayout, _CanvasWidth,
                                        _CanvasHeight, layoutWidth, layoutHeight, newXLoc, newYLoc, marginBindingDiff, max);

                                if (max == 20)
                                {
                                    max = ResizeWhiteSpaceOnSides(myCompSGG, cropDifferenceCompWithLayout, _CanvasWidth,
                                    _CanvasHeight, layoutWidth, layoutHeight, newXLoc, newYLoc, marginBindingDiff, max);

                                }

                                Console.WriteLine("");
                            }


                        }//if (0.6 >  Math.Abs(currentBleedPageRatio - currentCompRatio) || (1 == _Regions.Count) )
                    }
                }//if (false == bEfficient)
                #endregion

                // Recorded in both efficient and full modes, for CanvasLayoutWidth and
                // CanvasLayoutHeight.
                _CanvasLayoutWidth = layoutWidth;
                _CanvasLayoutHeight = layoutHeight;

                if (false == bEfficient)
                {
                    // Cropping can change the composite's size, so FullBleedOn layouts are
                    // re-centred within the margins.
                    if (FullBleedType.FullBleedOn == FullBleedType)
                    {
                        ResizeSetXYLocs(myCompSGG, _CanvasWidth, _CanvasHeight, _CanvasLayoutWidth, _CanvasLayoutHeight,
                            ref newXLoc, ref newYLoc, marginBindingDiff);

                        myCompSGG.UpdateLocations(newXLoc, newYLoc);
                    }
                }

                // Copies each cell's geometry into _Regions; caption clipping is requested when
                // bInternal is false.
                UpdateRegionImageWidthAndHeight(myCompSGG, !bInternal);

                // Tilting works on _Regions after their layout attributes have been written and
                // replaces the list with the helper's.
                if (RandomTilt == true && bEfficient == false)
                {
                    NGLURotateRegionHelper tiltHelper = new NGLURotateRegionHelper();
                    tiltHelper.TiltStartAngle = RandomTiltStartRange;
                    tiltHelper.TiltEndAngle = RandomTiltEndRange;
                    tiltHelper.RotateAboutRegionCenter = true;
                    tiltHelper.Regions = _Regions;
                    tiltHelper.Tilt(true);
                    _Regions = tiltHelper.Regions;
                }


                // Diagnostics run only when the marker file exists. The tree dump is logged only
                // when ValidateSuperGluToRegionDataTransfer finds an image whose layout position
                // equals its region position.
                if (false == bEfficient && true == DiagFileExists())
                {
                    DumpLayout(_CanvasWidth, _CanvasHeight);
                    if (true == ValidateSuperGluToRegionDataTransfer())
                    {
                        SuperGluDump((SuperGlueGroupCell)sgg);
                    }
                }
            }///try
            catch( Exception e)
            {
                // The exception is logged and rethrown, so callers still see the failure.
                Log.LogErr("SuperGluComposite.PerformSuperGlueLayout() lines: \n" + debugHelper + "  Exception thrown: " + e.Message);
                throw;
            }
            return returnValue;
        }





        /// <summary>
        /// Crops the composite toward the area height, refitting and re-centring after each step,
        /// while either dimension differs from the area by more than _compareTolerance, for at most
        /// MaxIteration passes. Returns the number of passes, and PerformSuperGlueLayout reads 20
        /// as not converged. newXLoc and newYLoc are value parameters, so the caller's copies are
        /// not changed.
        /// </summary>
        private int ResizeWhiteSpaceOnTopAndBottom(SuperGlueGroupCell sggII, double _compareTolerance, double _CanvasWidth,
            double _CanvasHeight, double CanvaslayoutWidth, double CanvaslayoutHeight, double newXLoc, double newYLoc, double marginBindingDiff, int MaxIteration)
        {
            int max = 0;
            double prevScale = 1.0;

            while ((_compareTolerance <  Math.Abs( (sggII.CellLayoutHeight - CanvaslayoutHeight) ) ||
                _compareTolerance < Math.Abs((sggII.CellLayoutWidth - CanvaslayoutWidth)) ) && MaxIteration > max)
            {
                // The first pass has prevScale 1, so newScale is 0 and nothing is cropped; that
                // pass only measures. From then on the crop factor is cellHeight / areaHeight from
                // the previous pass: a composite 9.0 high in a 9.5 area gives about 0.947.
                double newScale = 1 - prevScale;

                if (0.001 < Math.Abs((0- newScale)))
                {
                    sggII.CropResize(newScale, true);
                    if (sggII.Horizontal)
                    {
                        sggII.MakeRowThisWidth(CanvaslayoutWidth, 0 );
                    }
                    else
                    {
                        sggII.MakeColumnThisHeight(CanvaslayoutHeight, 0);
                    }
                    newXLoc = marginBindingDiff + ((_CanvasWidth - sggII.CellLayoutWidth)/ 2);
                    newYLoc = (_CanvasHeight - sggII.CellLayoutHeight) / 2;
                    sggII.UpdateLocations(newXLoc, newYLoc);
                }

                prevScale = 1 - (sggII.CellLayoutHeight / CanvaslayoutHeight);

                max++;
            }

            return max;
        }

        /// <summary>
        /// Same loop as ResizeWhiteSpaceOnTopAndBottom, but after the measuring first pass the crop
        /// factor is areaWidth / cellWidth, e.g. 0.9375 for a composite 8.0 wide in a 7.5 area. Any
        /// nonzero factor is applied here, whereas the top-and-bottom version ignores factors
        /// within 0.001 of 0.
        /// </summary>
        private int ResizeWhiteSpaceOnSides(SuperGlueGroupCell sggII, double _compareTolerance, double _CanvasWidth, 
            double _CanvasHeight, double CanvaslayoutWidth, double CanvaslayoutHeight, double newXLoc, double newYLoc, double marginBindingDiff, int MaxIteration)
        {
            int max = 0;
            double prevScale = 1.0;

            while ((_compareTolerance < Math.Abs((sggII.CellLayoutHeight - CanvaslayoutHeight)) ||
                        _compareTolerance < Math.Abs((sggII.CellLayoutWidth - CanvaslayoutWidth))) && MaxIteration > max)
            {
                double newScale = 1 - prevScale;

                if (0 != newScale)
                {
                    sggII.CropResize(newScale, true);
                    if (sggII.Horizontal)
                    {
                        sggII.MakeRowThisWidth(CanvaslayoutWidth, 0);
                    }
                    else
                    {
                        sggII.MakeColumnThisHeight(CanvaslayoutHeight, 0);
                    }
                    newXLoc = marginBindingDiff + ((_CanvasWidth - sggII.CellLayoutWidth) / 2);
                    newYLoc = (_CanvasHeight - sggII.CellLayoutHeight) / 2;
                    sggII.UpdateLocations(newXLoc, newYLoc);
                }

                prevScale = 1 - (CanvaslayoutWidth / sggII.CellLayoutWidth);

                max++;
            }

            return max;
        }

        /// <summary>
        /// Re-centres after cropping. Equal left and right margins, including both unset at -1,
        /// centre the composite on the canvas width plus the binding offset. Unequal ones place it
        /// at the left margin plus half the slack in the area: left 0.5, area width 6.5, composite
        /// 6.0 and no binding offset give 0.75. Top and bottom follow the same rule without the
        /// binding offset.
        /// </summary>
        private void ResizeSetXYLocs(SuperGlueGroupCell sggII, double _CanvasWidth, double _CanvasHeight, double CanvaslayoutWidth, double CanvaslayoutHeight,
            ref double newXLoc, ref double newYLoc, double marginBindingDiff)
        {
            if (_MarginLeft == _MarginRight)
            {
                newXLoc = marginBindingDiff + ((_CanvasWidth - sggII.CellLayoutWidth) / 2);
            }
            else
            {
                double tempLeftMargin = _MarginLeft;
                double tempRightMargin = _MarginRight;
                double totalWidth = CanvaslayoutWidth - sggII.CellLayoutWidth;

                double tempXLoc = (_MarginLeft + marginBindingDiff + ((totalWidth) / 2));


                if (false == HasMargin)
                {
                    tempXLoc = (_MarginLeft + marginBindingDiff + ((totalWidth) / 2));
                }

                newXLoc = tempXLoc;
            }

            if (_MarginTop == _MarginBottom)
            {
                newYLoc = (_CanvasHeight - sggII.CellLayoutHeight) / 2;
            }
            else
            {
                double tempTopMargin = _MarginTop;
                double tempBottomMargin = _MarginBottom;
                double totalHeight = CanvaslayoutHeight - sggII.CellLayoutHeight;

                double tempYLoc = (_MarginTop + ((totalHeight) / 2));

                if (false == HasMargin)
                {
                    tempYLoc = (_MarginTop + ((totalHeight) / 2));
                }

                newYLoc = tempYLoc;
            }
        }


        /// <summary>
        /// Full-bleed gutter fitting runs when the canvas ratio and the fitted target ratio differ
        /// by less than 0.13. It changes a gutter step by step, refitting and re-centring each
        /// time, for at most 20 passes. A composite relatively taller than the canvas adjusts
        /// HorizontalGutter until its width is within 0.05 of the area; otherwise VerticalGutter is
        /// adjusted until both sides are close. For text, the target area is first reduced by 0.05.
        /// </summary>
        private void ProcessOverlap(SuperGlueGroupCell sggII, double _CanvasWidth, double _CanvasHeight,
            double CanvaslayoutWidth, double CanvaslayoutHeight, double newlayoutWidth, double newlayoutHeight, double marginBindingDiff, bool bInternal)
        {
            double prevHorizontalGutter = 0;
            double newXLoc = 0;
            double newYLoc = 0;
            int max = 20;
            int idx = 0;
            if (FullBleedType.FullBleedAll == FullBleedType ||
                FullBleedType.FullBleedOn == FullBleedType)
            {
                double currentBleedPageRatio = _CanvasHeight / _CanvasWidth;
                // The target ratio comes from the fitted sizes passed in, not from the composite's
                // current size.
                double currentCompRatio = newlayoutHeight / newlayoutWidth;

                if (0.13 > Math.Abs(currentBleedPageRatio - currentCompRatio))
                {

                    if (IsText)
                    {
                        CanvaslayoutWidth -= 0.05;
                        CanvaslayoutHeight -= 0.05;
                    }
                    sggII.Tolerance = 0.5 / 100;

                    if (currentBleedPageRatio < currentCompRatio)
                    {
                        Console.WriteLine("");
                        while (
                            0.05 < Math.Abs(CanvaslayoutWidth - sggII.CellLayoutWidth)
                            && max > idx)
                        {
                            double differenceInLayoutandComp = (double)(CanvaslayoutWidth) - (sggII.CellLayoutWidth);

                            // Each step is the width shortfall divided by 12 × √(region count),
                            // negated, and is added to a running total; the gutter then grows by
                            // that total, so repeated steps in the same direction accelerate. Four
                            // regions and a composite 0.24 narrower than the area give a step of
                            // -0.01.
                            double increaseDecreaseGutterBy = -(differenceInLayoutandComp) / ((double)(Math.Sqrt(_Regions.Count) * 12));


                            prevHorizontalGutter += increaseDecreaseGutterBy;
                            sggII.HorizontalGutter += (prevHorizontalGutter);

                            // Row roots are refitted to the area width, and column roots to the
                            // area height and width, after each gutter change.
                            if (true == sggII.Horizontal)
                            {
                                sggII.MakeRowThisWidth(CanvaslayoutWidth, 0);
                            }
                            else
                            {
                                sggII.MakeColumnThisHeight(CanvaslayoutHeight, CanvaslayoutWidth);
                            }

                            // The loop stops early, re-centred, once the width is within 0.01 and
                            // the composite is taller than the area.
                            if (0.01 > Math.Abs(CanvaslayoutWidth - sggII.CellLayoutWidth) && CanvaslayoutHeight < sggII.CellLayoutHeight)
                            {
                                newXLoc = marginBindingDiff + ((_CanvasWidth - sggII.CellLayoutWidth) / 2);
                                newYLoc = (_CanvasHeight - sggII.CellLayoutHeight) / 2;
                                sggII.UpdateLocations(newXLoc, newYLoc);
                                break;
                            }

                            newXLoc = marginBindingDiff + ((_CanvasWidth - sggII.CellLayoutWidth) / 2);
                            newYLoc = (_CanvasHeight - sggII.CellLayoutHeight) / 2;
                            sggII.UpdateLocations(newXLoc, newYLoc);

                            idx++;
                        }

                    }
                    else
                    {
                        Console.WriteLine("");

                        while (
                           (.01 < (Math.Abs(CanvaslayoutHeight - sggII.CellLayoutHeight)) ||
                           .01 < (Math.Abs(CanvaslayoutWidth - sggII.CellLayoutWidth)))
                            && max > idx)
                        {

                            double differenceInLayoutandComp = (double)(CanvaslayoutHeight) - (sggII.CellLayoutHeight);

                            // Same scheme for the vertical gutter with divisor 6 × √(region
                            // count): nine regions and a composite 0.18 taller than the area give
                            // a step of 0.01.
                            double increaseDecreaseGutterBy = -(differenceInLayoutandComp) / ((double)(Math.Sqrt(_Regions.Count) * 6));
                            prevHorizontalGutter += increaseDecreaseGutterBy;
                            sggII.VerticalGutter += (prevHorizontalGutter);

                            if (true == sggII.Horizontal)
                            {
                                sggII.MakeRowThisWidth(CanvaslayoutWidth, 0);
                            }
                            else
                            {
                                sggII.MakeColumnThisHeight(CanvaslayoutHeight, 0);
                            }

                            // The loop stops once both sides are within 0.025 of the area; its own
                            // condition alone would require 0.01.
                            if ((0.025 > Math.Abs(CanvaslayoutHeight - sggII.CellLayoutHeight)) && 0.025 > Math.Abs(CanvaslayoutWidth - sggII.CellLayoutWidth)
                                || (0.01 > Math.Abs(CanvaslayoutHeight - sggII.CellLayoutHeight)) && 0.025 > Math.Abs(CanvaslayoutWidth - sggII.CellLayoutWidth))
                            {
                                break;
                            }

                            newXLoc = marginBindingDiff + ((_CanvasWidth - sggII.CellLayoutWidth) / 2);
                            newYLoc = (_CanvasHeight - sggII.CellLayoutHeight) / 2;
                            sggII.UpdateLocations(newXLoc, newYLoc);

                            idx++;
                        }

                    }
                }//if (0.13 > Math.Abs(currentBleedPageRatio - currentCompRatio) )
            }//if(FullBleedType.FullBleedAll == FullBleedType || FullBleedType.FullBleedOn == FullBleedType)
        }

        /// <summary>
        /// With top and bottom margins set, places the composite below the top margin plus half of
        /// DefaultMargin and centres it in the remaining area height; otherwise it is centred on
        /// the canvas. Example: top 0.5, DefaultMargin 0.25, area 9.0 and composite 8.0 give 1.125.
        /// </summary>
        private double GetYloc(double currentHeight, double layoutHeight, double CanvasHeight)
        {
            double newYLoc = 0;

            if (-1 < _MarginTop && -1 < _MarginBottom)
            {

                newYLoc = (_MarginTop) + (0.5 * DefaultMargin) + ((layoutHeight - currentHeight) / 2);


            }
            else
                newYLoc = ((CanvasHeight - currentHeight) / 2);

            return newYLoc;
        }

        /// <summary>
        /// Horizontal counterpart of GetYloc, which also adds marginBindingDiff in both cases.
        /// </summary>
        private double GetXloc(double currentWidth, double layoutWidth, double CanvasWidth, double marginBindingDiff)
        {
            double newXLoc = 0;
            if (-1 < _MarginLeft && -1 < _MarginRight)
            {

                newXLoc = marginBindingDiff + (_MarginLeft) + (0.5 * DefaultMargin) + ((layoutWidth - currentWidth) / 2);


            }
            else
                newXLoc = (marginBindingDiff + ((CanvasWidth - currentWidth) / 2));

            return newXLoc;
        }


        /// <summary>
        /// Rescales a column so that it touches the area. If the composite is relatively taller
        /// than the area, its height becomes the area height; otherwise it gets the height it would
        /// have at full area width. Example: area 7.5 by 9.5 (ratio 1.267) and composite 4 by 6
        /// (1.5) give height 9.5. The new size comes back through the ref parameters, and the
        /// provisional centring here is replaced by PerformSuperGlueLayout's final placement.
        /// </summary>
        private void AdjustHeight(SuperGlueGroupCell sggII, double CanvasWidth, double CanvasHeight, ref double sggIIWidth, ref double sggIIHeight,  double scalefactor, double marginDiff)
        {
            double height = 0;

            double _currentCompHeight = sggII.CellLayoutHeight;
            double _currentCompWidth = sggII.CellLayoutWidth;

            // Ratios are height over width, and CanvasWidth and CanvasHeight here are the layout
            // area that PerformSuperGlueLayout passes in.
            double _currentBleedPageRatio = CanvasHeight / CanvasWidth;

            if (( _currentCompHeight / _currentCompWidth) > _currentBleedPageRatio)
            {
                height = CanvasHeight;
                double nwidth = (height * _currentCompWidth/_currentCompHeight);
            }
            else
            {
                height = (CanvasWidth * _currentCompHeight / _currentCompWidth);
            }

            if (0 == height)
            {
                Log.LogErr("SuperGluComposite.AdjustHeight() if(0.0 == Height) ");
            }
            if (0 == CanvasWidth)
            {
                Log.LogErr("SuperGluComposite.AdjustHeight() if(0.0 == CanvasWidth) ");
            }

            sggII.MakeColumnThisHeight(height, CanvasWidth);

            sggIIWidth = sggII.CellLayoutWidth;
            sggIIHeight = sggII.CellLayoutHeight;

            double newXLoc = marginDiff + ((CanvasWidth-sggIIWidth) / 2);
            double newYLoc = ((CanvasHeight - sggIIHeight) / 2);
            
            sggII.UpdateLocations(newXLoc, newYLoc);
        }

        /// <summary>
        /// Row counterpart of AdjustHeight: a relatively taller composite gets the width that
        /// matches the area height, otherwise the full area width. An area of 7.5 by 9.5 and a 6 by
        /// 4 composite give width 7.5. The resulting size comes back through the ref parameters.
        /// </summary>
        private void AdjustWidth(SuperGlueGroupCell sggII,  double CanvasWidth, double CanvasHeight, ref double sggIIWidth, ref double sggIIHeight,  double scalefactor, double marginDiff)
        {
            double width = 0;

            double _currentCompHeight = sggII.CellLayoutHeight;
            double _currentCompWidth = sggII.CellLayoutWidth;

            double _currentBleedPageRatio = CanvasHeight / CanvasWidth;

            if ((_currentCompHeight / _currentCompWidth) > _currentBleedPageRatio)
            {
                width = CanvasHeight * _currentCompWidth / _currentCompHeight;
            }
            else
            {
                width = CanvasWidth;
                double sheight = (width * _currentCompHeight / _currentCompWidth);
            }

            if (0 == width)
            {
                Log.LogErr("SuperGluComposite.AdjustHeight() if(0.0 == Width)");
            }

            sggII.MakeRowThisWidth(width, 0);

            sggIIWidth = sggII.CellLayoutWidth;
            sggIIHeight = sggII.CellLayoutHeight;

            double newXLoc = marginDiff + ((CanvasWidth - sggIIWidth) / 2);
            double newYLoc = ((CanvasHeight - sggIIHeight) / 2);

            sggII.UpdateLocations(newXLoc, newYLoc);
        } 

        /// <summary>
        /// Walks the tree and writes geometry into _Regions through GetImageLayout. For a group,
        /// each child is written and then visited recursively; a cell without children writes
        /// itself. Each child's work sits in its own try block, so a failure is logged and the
        /// siblings still run; nothing is rethrown.
        /// </summary>
        private void UpdateRegionImageWidthAndHeight(SuperGlueGroupCell sggII, bool bClipping)
        {
            StringBuilder debugLine = new StringBuilder();
            try
            {
                if (null != sggII)
                {
                    if (null != sggII.SuperGlueObjectList)
                    {
                        List<SuperGlueGroupCell> sggList = sggII.SuperGlueObjectList;
                        if (null != sggList)
                        {
                            if (0 < sggList.Count)
                            {
                                //iterate through the inital sggList passed in and 
                                // update the inital listObjects images and textboxes
                                for (int Idx = 0; Idx < sggList.Count; Idx++)
                                {
                                    if (null != sggList[Idx])
                                    {
                                        SuperGlueGroupCell innerSgg = sggList[Idx];
                                        if (null != innerSgg)
                                        {
                                            try
                                            {
                                                GetImageLayout(innerSgg, _Regions, innerSgg.RegionID, bClipping);
                                            }
                                            catch (Exception e)
                                            {
                                                Log.LogErr("SuperGlueComposite.UpdateRegionImageWidthAndHeight() - lines: \n" + debugLine + "  Exception thrown: " + e.Message);
                                            }
                                            try
                                            {
                                                UpdateRegionImageWidthAndHeight(innerSgg, bClipping);
                                            }
                                            catch (Exception e)
                                            {
                                                Log.LogErr("SuperGlueComposite.UpdateRegionImageWidthAndHeight() - lines: \n" + debugLine + "  Exception thrown: " + e.Message);
                                            }
                                        }//if (null != innerSgg )
                                        else
                                        {
                                            Log.LogErr("SuperGlueComposite.UpdateRegionImageWidthAndHeight() - if( null != sgg ) FAILED!");
                                        }
                                    }//if (null != sggList[Idx]) 
                                    else
                                    {
                                        Log.LogErr("SuperGlueComposite.UpdateRegionImageWidthAndHeight() - if (null != sggList[i]) FAILED!");
                                    }
                                }//for (int Idx = 0; Idx < sggList.Count; Idx++)
                            }
                            else
                            {
                                try
                                {
                                    GetImageLayout(sggII, _Regions, sggII.RegionID, bClipping);
                                }
                                catch (Exception e)
                                {
                                    Log.LogErr("SuperGlueComposite.UpdateRegionImageWidthAndHeight() - GetImageLayout(sggII, _Regions, sggII.RegionID, bClipping); threw exception: " + e.Message);
                                }
                            }
                        }//if (null != sggList ) 
                        else
                        {
                            Log.LogErr("SuperGlueComposite.UpdateRegionImageWidthAndHeight() - if (null != sggList) FAILED!");
                        }
                    }//if( null != sggII.SuperGlueObjectList )
                    else
                    {
                        Log.LogErr("SuperGlueComposite.UpdateRegionImageWidthAndHeight() - if( null != sggII.SuperGlueObjectList && 0 < sggII.SuperGlueObjectList.Count ) FAILED!");
                    }
                }// if (null != sggII) 
                else
                {
                    Log.LogErr("SuperGlueComposite.UpdateRegionImageWidthAndHeight() - if (null != sggII) FAILED!");
                }
            }//try
            catch (Exception e)
            {
                Log.LogErr("SuperGlueComposite.UpdateRegionImageWidthAndHeight() lines: \n" + debugLine + "  Exception thrown: " + e.Message);

            }//catch (Exception e)
        }//private void UpdateRegionImageWidthAndHeight(SuperGlueGroupCell sggII, bool bClipping)

        /// <summary>
        /// Copies one cell's layout into _Regions at the index obtained by parsing sgg.RegionID; a
        /// non-numeric or out-of-range id writes nothing. Image width and height are multiplied by
        /// the cell's ScaleFactor, positions and cell size are copied unchanged, and IsSuperGlued
        /// is set. The caption boxes are then synchronised. Errors are logged, not rethrown.
        /// </summary>
        public void GetImageLayout(SuperGlueGroupCell sgg, List<NGLURegion> ngluRegion, string RegionID, bool bClipping)
        {
            StringBuilder debugLine = new StringBuilder();

            try
            {
                int regionIndex = 0;
                bool badCast = false;

                try
                {
                    if (false == Int32.TryParse(sgg.RegionID, out regionIndex))
                    {
                        badCast = true;
                    }
                }
                catch (Exception ex)
                {
                    badCast = true;
                }

                // The parsed id is used as a list position, so it reaches the right region only
                // when ids match positions in _Regions after its id sort.
                try
                {
                    // RegionID can anchor to the appropriate _Regions[i]
                    if (false == badCast && 0 <= regionIndex && null != _Regions &&
                        _Regions.Count > regionIndex)
                    {
                        // A zero ScaleFactor is logged, but the attributes are still written,
                        // which gives zero image sizes.
                        if (0 == (double)sgg.GetAttribute("ScaleFactor"))
                        {
                            Log.LogErr("SuperGlueComposite.GetImageLayout()  - if (0.0 == sgg.GetAttribute(ScaleFactor)) - FAILED!");
                        }

                        _Regions[regionIndex].SetAttribute("ImageLayoutWidth", (double)sgg.GetAttribute("ImageLayoutWidth") * (double)sgg.GetAttribute("ScaleFactor"));
                        _Regions[regionIndex].SetAttribute("ImageLayoutHeight", (double)sgg.GetAttribute("ImageLayoutHeight") * (double)sgg.GetAttribute("ScaleFactor"));
                        _Regions[regionIndex].SetAttribute("ImageLayoutXloc", (double)sgg.GetAttribute("ImageLayoutXloc"));
                        _Regions[regionIndex].SetAttribute("ImageLayoutYloc", (double)sgg.GetAttribute("ImageLayoutYloc"));

                        _Regions[regionIndex].SetAttribute("IsSuperGlued", true);

                        _Regions[regionIndex].SetAttribute("CellLayoutHeight", (double)sgg.GetAttribute("CellLayoutHeight"));
                        _Regions[regionIndex].SetAttribute("CellLayoutWidth", (double)sgg.GetAttribute("CellLayoutWidth"));

                        //Get textboxLayouts
                        List<NGLUTextBox> textBoxList = _Regions[regionIndex].GetMyTextBoxes();
                        // The cell's NGLUTextBoxList is indexed in step with the region's text
                        // boxes, so it needs at least as many entries; a second region text box is
                        // logged.
                        for (int itr = 0; itr < textBoxList.Count; itr++)
                        {
                            if (0 < itr)
                            {
                                Log.LogErr("SuperGlueComposite.GetImageLayout()  - for (int i = 0; i < nlguTextBoxList.Count; i++) - there should only be one textBox in nlguTextBoxList, i: " + itr);
                            }

                            if (null != sgg.NGLUTextBoxList)
                            {
                                // A cell that does not support captions has its caption geometry
                                // zeroed and the region's text box sized 0 by 0.
                                if (!sgg.SupportCaptions && null != sgg.NGLUTextBoxList[itr])
                                {

                                    sgg.NGLUTextBoxList[itr].InnerHeight = 0;
                                    sgg.NGLUTextBoxList[itr].InnerWidth = 0;
                                    sgg.NGLUTextBoxList[itr].InnerXloc = 0;
                                    sgg.NGLUTextBoxList[itr].InnerYloc = 0;
                                    sgg.NGLUTextBoxList[itr].OuterHeight = 0;
                                    sgg.NGLUTextBoxList[itr].OuterWidth = 0;
                                    sgg.NGLUTextBoxList[itr].OuterXloc = 0;
                                    sgg.NGLUTextBoxList[itr].OuterYloc = 0;
                                    sgg.NGLUTextBoxList[itr].MeasureTextWidth = 0;

                                    textBoxList[itr].SetAttribute("TextBoxWidth", (double)0);
                                    textBoxList[itr].SetAttribute("TextBoxHeight", (double)0);
                                }
                                else
                                {
                                    // The width is reset to 0 first and stays 0 unless the cell's
                                    // text box provides TextBoxWidth. Negative caption positions
                                    // are clamped to 0.
                                    textBoxList[itr].SetAttribute("TextBoxWidth", (double)0);

                                    if(textBoxList[itr].OuterXloc < 0)
                                        textBoxList[itr].OuterXloc = 0;


                                    if(textBoxList[itr].OuterYloc < 0)
                                        textBoxList[itr].OuterYloc = 0;

                                    if (textBoxList[itr].InnerXloc < 0)
                                        textBoxList[itr].InnerXloc = 0;


                                    if (textBoxList[itr].InnerYloc < 0)
                                        textBoxList[itr].InnerYloc = 0;


                                    if(null == sgg.NGLUTextBoxList[itr])
                                    {
                                        Log.LogErr("SuperGlueComposite.GetImageLayout() - if (null == sgg.NGLUTextBoxList[i]) FAILED! - threw an exception: ");
                                    }

                                    // Width and height are copied from the cell's text box only
                                    // when it carries those attributes; otherwise the height keeps
                                    // the region's previous value.
                                    if (0 < sgg.NGLUTextBoxList.Count && null != sgg.NGLUTextBoxList[itr])
                                    {
                                        if (sgg.NGLUTextBoxList[itr].HasAttribute("TextBoxWidth"))
                                        {
                                            double textBoxWidth = Convert.ToDouble( sgg.NGLUTextBoxList[itr].GetAttribute("TextBoxWidth") );
                                            textBoxList[itr].SetAttribute("TextBoxWidth", textBoxWidth);
                                        }//if (sgg.NGLUTextBoxList[itr].HasAttribute("TextBoxWidth"))

                                        if (sgg.NGLUTextBoxList[itr].HasAttribute("TextBoxHeight"))
                                        {
                                            double textBoxHeight = Convert.ToDouble( sgg.NGLUTextBoxList[itr].GetAttribute("TextBoxHeight") );
                                            textBoxList[itr].SetAttribute("TextBoxHeight", textBoxHeight);
                                        }//if (sgg.NGLUTextBoxList[itr].HasAttribute("TextBoxHeight"))

                                            // Clipping uses a null font with the measured width
                                            // and inner height. TextWasClipped is set in the
                                            // finally block, so it becomes true even when Clip
                                            // throws.
                                            if (true == bClipping)
                                            {
                                                try
                                                {
                                                    Font tempFont = null;
                                                    sgg.NGLUTextBoxList[itr].TextboxLayoutInfo.Clip(
                                                        sgg.ScreenGfx,
                                                        tempFont,
                                                        (float)sgg.NGLUTextBoxList[itr].MeasureTextWidth,
                                                        (float)sgg.NGLUTextBoxList[itr].InnerHeight);

                                                }

                                                catch (Exception e)
                                                {
                                                    Log.LogErr("SuperGlueComposite.GetImageLayout() - sgg.NGLUTextBoxList[i].TextboxLayoutInfo.Clip - threw an exception: " + e.Message);
                                                }

                                                finally
                                                {

                                                    sgg.NGLUTextBoxList[itr].TextWasClipped = true;

                                                }
                                            }

                                    }//if( 0 < sgg.NGLUTextBoxList.Count && null != sgg.NGLUTextBoxList[i] )
                                    else
                                    {
                                        Log.LogErr("SuperGlueComposite.GetImageLayout() - if (0 < sgg.NGLUTextBoxList.Count && null != sgg.NGLUTextBoxList[i]) FAILED!");
                                    }
                                }

                            }//if (null != sgg.NGLUTextBoxList)
                            else
                            {
                                Log.LogErr("SuperGlueComposite.GetImageLayout()  - if( null != sgg.NGLUTextBoxList ) FAILED!");
                            }
                        }//for (int i = 0; i < textBoxList.Count; i++)
                    }
                }
                catch (Exception e)
                {
                    Log.LogErr("SuperGlueComposite.GetImageLayout() lines: \n" + debugLine + "  Exception thrown: " + e.Message);
                }

            }//try
            catch (Exception e)
            {
                Log.LogErr("SuperGlueComposite.GetImageLayout()  - threw an exception: " + e.Message);
            }
        }

        private void DumpLayout(double CanvasWidth, double CanvasHeight)
        {
        }

        /// <summary>
        /// Sets bDumpCount to the number of files in the dump folder when that folder exists;
        /// errors are logged.
        /// </summary>
        private void InitializeDumpCount()
        {
            try
            {
                if (Directory.Exists(_dumpFolderPath))
                {
                    string[] fileList = Directory.GetFiles(_dumpFolderPath);
                    if (null != fileList)
                    {
                        bDumpCount = fileList.Count();
                    }
                }
            }
            catch (Exception e)
            {
                Log.LogErr("SuperGluComposite.InitializeDumpCount() threw and Exception: " + e.Message);
            }
        }

        /// <summary>
        /// Serializes page as XML into _dumpFolderPath under filename. It returns an empty string
        /// when it writes, the path with a read-only notice when an existing file is read-only, or
        /// a "Didn't save file" message when filename is empty or the folder is missing. Exceptions
        /// are logged, not thrown.
        /// </summary>
        public string SaveFile(string filename, NGLUXMLPage page)
        {
            string retString = "";

            try
            {

                if (0 < filename.Length && true == Directory.Exists(_dumpFolderPath))
                {
                    string newFilename = _dumpFolderPath + "\\" + filename;

                    XmlSerializer xSerializer = null;
                    FileStream fileStream = null;
                    XmlWriter xmlWriteBuffer = null;

                    xSerializer = new XmlSerializer(typeof(NGLUXMLPage));


                    FileInfo curFileInfo = new FileInfo(newFilename);

                    bool bReadOnly = false;
                    if (curFileInfo.Exists)
                    {
                        try
                        {
                            // An existing file is overwritten with FileMode.Create only when its
                            // read-only attribute is clear.
                            if (FileAttributes.ReadOnly != (File.GetAttributes(newFilename) & FileAttributes.ReadOnly))
                                fileStream = new FileStream(newFilename, FileMode.Create, FileAccess.Write);
                            else
                            {
                                retString = newFilename + " Is read only";
                                bReadOnly = true;
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    else
                        fileStream = new FileStream(newFilename, FileMode.Create, FileAccess.Write);

                    if (false == bReadOnly)
                    {
                        xmlWriteBuffer = new XmlTextWriter(fileStream, null);

                        xSerializer.Serialize(xmlWriteBuffer, page);
                        fileStream.Close();
                    }
                }
                else
                {
                    retString = "Didn't save file";
                }
            }//try
            catch (Exception e)
            {
                Log.LogErr("SuperGluComposite.SaveFile() threw and Exception: " + e.Message);
            }

            return retString;
        }//public string SaveFile(string filename, NGLUXMLPage page){

        /// <summary>
        /// Reports whether _dumpFilename is present in _dumpFilePath by comparing each listed path
        /// with the joined full path. A hit is cached in bNGLUDumpLayoutExists, so later calls
        /// return true without scanning, while a miss is checked again on every call.
        /// </summary>
        private bool DiagFileExists()
        {
            bool returnBool = bNGLUDumpLayoutExists;

            if (true == Directory.Exists(_dumpFilePath) && false == bNGLUDumpLayoutExists)
            {
                string[] fileList = Directory.GetFiles(_dumpFilePath);

                if (0 != fileList.Length)
                {
                    foreach (string file in fileList)
                    {
                        string newFilename = _dumpFilePath + "\\" + _dumpFilename;
                        if (0 == file.CompareTo(newFilename))
                        {
                            bNGLUDumpLayoutExists = true;
                            returnBool = bNGLUDumpLayoutExists;

                            break;
                        }
                    }//foreach(string file in fileList)
                }//if ( 0 != fileList.Length)
            }

            return returnBool;
        }//private bool DiagFileExists()


        /// <summary>
        /// Logs one entry per cell, children first: the page title, the child count, each property
        /// that TypeDescriptor reports, the cell's Attributes, and the Attributes of the first
        /// property value that is an NGLURegion. A property whose read or ToString throws is
        /// skipped; any other failure, including a null page, is logged.
        /// </summary>
        private void SuperGluDump(SuperGlueGroupCell sgg)
        {
            if (null != sgg)
            {
                try
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("NGLUTitle = " + _ngluXMLPage.Title + "\n");

                    if (0 < sgg.SuperGlueObjectList.Count)
                    {
                        sb.Append("SuperGlueObjectList.Count = " + sgg.SuperGlueObjectList.Count.ToString() + "\n");
                        for (int itr = 0; itr < sgg.SuperGlueObjectList.Count; itr++)
                        {
                            SuperGlueGroupCell innersgg = sgg.SuperGlueObjectList[itr];
                            if (null != innersgg)
                            {
                                SuperGluDump(innersgg);
                            }
                            else
                            {
                                Log.LogErr("SuperGluComposite.SuperGluDump() if( null != innersgg ) failed, the inner index is null!!");
                            }

                        }
                    }//if(0 < sgg.SuperGlueObjectList.Count)

                    NGLURegion nglureg = null;
                    sb.Append("*** SuperGlueGroupCell member properties *** \n");
                    foreach (System.ComponentModel.PropertyDescriptor descriptor in System.ComponentModel.TypeDescriptor.GetProperties(sgg))
                    {
                        try
                        {
                            // Get property name and value
                            string name = descriptor.Name;
                            object value = descriptor.GetValue(sgg);

                            if (null == nglureg)
                                nglureg = value as NGLURegion;

                            // Output name and value
                            sb.Append(name.ToString() + " = " + value.ToString() + "\n");
                        }
                        catch (Exception e)
                        {
                        }
                    }//foreach
                    Dictionary<string, double> myDict = sgg.Attributes;
                    sb.Append("*** SuperGlueGroupCell attributes *** \n");
                    foreach (string key in myDict.Keys)
                    {
                        double value = myDict[key];
                        sb.Append(key + " = " + value.ToString() + "\n");

                    }//foreach

                    if (null != nglureg)
                    {
                        Dictionary<string, object> myRegionDict = nglureg.Attributes;
                        sb.Append("*** NGLURegion attributes *** \n");
                        foreach (string key in myRegionDict.Keys)
                        {
                            object value = myRegionDict[key];
                            sb.Append(key + " = " + value.ToString() + "\n");

                        }//foreach
                    }

                    Log.LogErr("SuperGluComposite.SuperGluDump() lines: " + sb);
                }
                catch (Exception e)
                {
                    Log.LogErr("SuperGluComposite.SuperGluDump() threw and exception: " + e.Message);
                }
            }//if(null != sgg)
        }//private void SuperGluDump(SuperGlueGroupCell sgg)


        /// <summary>
        /// Returns true, after logging the details, when some region holding an image with a
        /// ProductInputImage has all six location and size attributes and an image layout position
        /// within 0.000001 of its region position on both axes. _Regions must be non-null.
        /// </summary>
        private bool ValidateSuperGluToRegionDataTransfer()
        {
            bool hasAdiscrepancy = false;

            for (int itr = 0; itr < _Regions.Count; itr++)
            {
                NGLUImage objtouse = _Regions[itr].GetMyObject() as NGLUImage;
                if (null != objtouse && null != objtouse.ProductInputImage && 
                    true == _Regions[itr].HasAttribute("ImageLayoutXloc") &&
                    true == _Regions[itr].HasAttribute("ImageLayoutYloc") &&
                    true == _Regions[itr].HasAttribute("ImageLayoutWidth") &&
                    true == _Regions[itr].HasAttribute("ImageLayoutHeight")&&
                    true == _Regions[itr].HasAttribute("RegionXloc") &&
                    true == _Regions[itr].HasAttribute("RegionYloc")) 
                {
                    double imageXloc = (double)_Regions[itr].GetAttribute("ImageLayoutXloc");
                    double imageYloc = (double)_Regions[itr].GetAttribute("ImageLayoutYloc");

                    double regionXloc = (double)_Regions[itr].GetAttribute("RegionXloc");
                    double regionYloc = (double)_Regions[itr].GetAttribute("RegionYloc");

                    if (0.000001 > Math.Abs(imageXloc - regionXloc) && 0.000001 > Math.Abs(imageYloc - regionYloc))
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append("SuperGluComposite.ValidateSuperGluToRegionDataTransfer()\n");
                        sb.Append("ImageLayoutXloc: " + imageXloc.ToString() + "\n");
                        sb.Append("ImageLayoutYloc: " + imageYloc.ToString() + "\n");
                        sb.Append("RegionXloc: " + regionXloc.ToString() + "\n");
                        sb.Append("RegionYloc: " + regionYloc.ToString() + "\n");

                        if (null != _ngluXMLPage)
                        {
                            sb.Append("RegionId: " + _Regions[itr].RegionID + " ngluXMLPage.Title: " + _ngluXMLPage.Title +
                            " Number of Regions: " + _Regions.Count.ToString() + "\n");
                        }

                        Log.LogErr(sb.ToString());
                        hasAdiscrepancy = true;
                    }
                }
            }//for( int itr = 0; itr < _Regions.Count; itr++ ) 
            return hasAdiscrepancy;
        }//private bool ValidateSuperGluToRegionDataTransfer()


        private void ValidateSuperGlueGroups(SuperGlueGroupCell sgg)
        {
            if (null != sgg)
            {
                ValidateSingleSuperGlueGroup(sgg);
                if (null != sgg.SuperGlueObjectList)
                {
                    for( int itr = 0; itr < sgg.SuperGlueObjectList.Count; itr ++) 
                    {
                        SuperGlueGroupCell innersgg = sgg.SuperGlueObjectList[itr];
                        if (null != innersgg)
                        {
                            ValidateSingleSuperGlueGroup(sgg);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Logs any non-positive CellLayoutHeight, CellLayoutWidth, GroupWidth or GroupHeight,
        /// tagged with the page title; without a page it does nothing.
        /// </summary>
        private void ValidateSingleSuperGlueGroup(SuperGlueGroupCell sgg)
        {
            if (null != sgg && null != _ngluXMLPage)
            {

                if (0 >= sgg.CellLayoutHeight)
                {
                    Log.LogErr("SuperGlueComposite.ValidateSingleSuperGlueGroup() - _ngluXMLPage title: " + _ngluXMLPage.Title +
                        " - sgg.CellLayoutHeight: " + sgg.CellLayoutHeight.ToString());
                }

                if (0 >= sgg.CellLayoutWidth)
                {
                    Log.LogErr("SuperGlueComposite.ValidateSingleSuperGlueGroup() - _ngluXMLPage title: " + _ngluXMLPage.Title +
                        " - sgg.CellLayoutWidth: " + sgg.CellLayoutWidth.ToString());
                }

                if (0 >= sgg.GroupWidth)
                {
                    Log.LogErr("SuperGlueComposite.ValidateSingleSuperGlueGroup() - _ngluXMLPage title: " + _ngluXMLPage.Title +
                        " - sgg.GroupWidth: " + sgg.GroupWidth.ToString());
                }

                if (0 >= sgg.GroupHeight)
                {
                    Log.LogErr("SuperGlueComposite.ValidateSingleSuperGlueGroup() - _ngluXMLPage title: " + _ngluXMLPage.Title +
                        " - sgg.GroupHeight: " + sgg.GroupHeight.ToString());
                }

            }
        }

        /// <summary>
        /// For a region holding an image, logs missing Region and ImageLayout attributes and a
        /// non-positive RegionWidth, RegionHeight or ImageLayoutWidth. The image attributes are
        /// checked only when ProductInputImage is set.
        /// </summary>
        private void ValidateRegion(NGLURegion nglureg)
        {
            if (null != nglureg)
            {
                NGLUImage objtouse = nglureg.GetMyObject() as NGLUImage;

                if (null != objtouse)
                {
                    if (true == nglureg.HasAttribute("RegionWidth"))
                    {
                        if (0 >= (double)nglureg.GetAttribute("RegionWidth"))
                        {
                            Log.LogErr("SuperGlueComposite.ValidateRegion() - RegionWidth is not positve!");
                        }
                    }
                    else
                    {
                        Log.LogErr("SuperGlueComposite.ValidateRegion() - if(nglureg.HasAttribute(RegionWidth)) failed!");
                    }
                    if (true == nglureg.HasAttribute("RegionHeight"))
                    {
                        if (0 >= (double)nglureg.GetAttribute("RegionHeight"))
                        {
                            Log.LogErr("SuperGlueComposite.ValidateRegion() - RegionHeight is not positve!");
                        }
                    }
                    else
                    {
                        Log.LogErr("SuperGlueComposite.ValidateRegion() - if(nglureg.HasAttribute(RegionHeight)) failed!");
                    }

                    if (true == nglureg.HasAttribute("RegionXloc"))
                    {
                        if (0 < (double)nglureg.GetAttribute("RegionXloc"))
                        {
                        }
                    }
                    else
                    {
                        Log.LogErr("SuperGlueComposite.ValidateRegion() - if(nglureg.HasAttribute(RegionXloc)) failed!");
                    }
                    if (true == nglureg.HasAttribute("RegionYloc"))
                    {
                        if (0 < (double)nglureg.GetAttribute("RegionYloc"))
                        {
                        }
                    }
                    else
                    {
                        Log.LogErr("SuperGlueComposite.ValidateRegion() - if(nglureg.HasAttribute(RegionYloc)) failed!");
                    }


                    if (null != objtouse.ProductInputImage)
                    {

                        if (true == nglureg.HasAttribute("ImageLayoutWidth"))
                        {
                            if (0 >= (double)nglureg.GetAttribute("ImageLayoutWidth"))
                            {
                                Log.LogErr("SuperGlueComposite.ValidateRegion() - ImageLayoutWidth is not positve!");
                            }
                        }
                        else
                        {
                            Log.LogErr("SuperGlueComposite.ValidateRegion() - if(nglureg.HasAttribute(ImageLayoutWidth)) failed!");
                        }

                        if (true == nglureg.HasAttribute("ImageLayoutHeight"))
                        {
                            if (0 < (double)nglureg.GetAttribute("ImageLayoutHeight"))
                            {
                            }
                        }
                        else
                        {
                            Log.LogErr("SuperGlueComposite.ValidateRegion() - if(nglureg.HasAttribute(ImageLayoutHeight)) failed!");
                        }

                        if (true == nglureg.HasAttribute("ImageLayoutXloc"))
                        {
                            if (0 < (double)nglureg.GetAttribute("ImageLayoutXloc"))
                            {
                            }
                        }
                        else
                        {
                            Log.LogErr("SuperGlueComposite.ValidateRegion() - if(nglureg.HasAttribute(ImageLayoutXloc)) failed!");
                        }

                        if (true == nglureg.HasAttribute("ImageLayoutYloc"))
                        {
                            double temp = 0;
                            if (0 < (double)nglureg.GetAttribute("ImageLayoutYloc"))
                            {
                            }
                        }
                        else
                        {
                            Log.LogErr("SuperGlueComposite.ValidateRegion() - if(nglureg.HasAttribute(ImageLayoutYloc)) failed!");
                        }
                    }
                }
            }

        }

        private void outputPage(List<SuperGlueGroupCell> group)
        {

        }

        private void ouputSorted(List<SuperGlueGroupCell> ssgList)
        {

        }
    }
}
