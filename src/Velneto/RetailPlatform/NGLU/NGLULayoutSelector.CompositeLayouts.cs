/*
 * Builds page layouts for composite products by choosing XML page templates, splitting the input
 * images into parts, and scoring the results. GetNGLULayoutsForComposite works out the usable area
 * after margins. It then either loads layouts named in a title or picks the template root whose
 * aspect is closest to each part, with GetDistributedList sharing out the images and
 * GetGTKeyCodeList building an orientation key per part. It returns one candidate list per part
 * and fills a ref aspect node whose QtyPerPart holds one image count per part, in the same order.
 * CreateAspectNodeLayouts takes such a list and node, sorts the inputs by product item ID and
 * hands each part its run of images before scoring. InternalAddPage builds, scores, de-duplicates
 * and orders the layouts stored for one page in _PagesList, and ResetPages empties that page
 * state.
 */
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Styles;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;

namespace Velneto.RetailPlatform.NGLU
{
    public partial class NGLULayoutSelector : NGLUAlgorithm, INGLULayoutSelector, IPersistentObject
    {
        /// <summary>
        /// Returns one list of candidate XML pages per part and replaces aspectNode with the node
        /// describing those parts: part size, rows or columns, and QtyPerPart, whose entries are
        /// added in step with the outer list. A non-empty LayoutTitle selects layouts by name.
        /// Otherwise parts and templates are derived from the image count and the part aspect. The
        /// result can be empty when no branch below applies.
        /// </summary>
        private List<List<NGLUXMLPage>> GetNGLULayoutsForComposite(
            List<NGLUImage> imageList,
            ILayoutStyle style,
            ref NGLUTemplateRootNode aspectNode,
            string LayoutTitle,
            double pageWidth,
            bool paramIsFullSpread,
            Roi margin,
            bool bAlternates)
        {
            int numImages = 0;

            if (imageList != null)
            {
                numImages = imageList.Count;
            }

            // Loads the template roots before any lookup against this.TemplateRootNodes below.
            LoadTemplateRoot();

            List<List<NGLUXMLPage>> NGLUxmlList = new List<List<NGLUXMLPage>>();

            // This first ratio uses the pageWidth argument; it is replaced once the margins are
            // known.
            double pageAspectRatio = pageWidth / _PageHeight;

            double _MarginWidth = 0;
            double _MarginHeight = 0;

            // An explicit margin region takes priority over the configured composite margins; with
            // neither, both margin totals stay 0.
            if (null != margin)
            {
                // The XLoc terms cancel, so this is _PageWidth minus the region width, the total
                // horizontal space outside it. For example, a page 12 wide with a region 11 wide
                // gives 1.
                _MarginWidth = margin.XLoc + _PageWidth - margin.XLoc - margin.Width;
                _MarginHeight = margin.YLoc + _PageHeight - margin.YLoc - margin.Height;
            }
            else if (_bUseCompositeMargin)
            {
                NGLUBaseLayout layout = new NGLUBaseLayout();
                layout.SetPageSize(_PageWidth, _PageHeight);
                layout.SetLayoutMargin(_MarginLeft, _MarginTop, _MarginRight, _MarginBottom, _bUseCompositeMargin);

                // A side value of -1.0 marks an unset margin; both sides of an axis must be set,
                // or that axis keeps a margin total of 0.
                if ((_MarginLeft != -1.0) && (_MarginRight != -1.0))
                {
                    // For a panoramic layout that is not landscape, the horizontal total is twice
                    // the smaller margin and the vertical total is twice the larger one, instead
                    // of the sums of the sides.
                    if (layout.IsPanoramicLayout && !layout.IsLayoutLandscape)
                    {
                        _MarginWidth = layout.GetSmallerLayoutMargin * 2.0;
                    }
                    else
                    {
                        _MarginWidth = _MarginLeft + _MarginRight;
                    }
                }

                if ((_MarginTop != -1.0) && (_MarginBottom != -1.0))
                {
                    if (layout.IsPanoramicLayout && !layout.IsLayoutLandscape)
                    {
                        _MarginHeight = layout.GetLargerLayoutMargin * 2.0;
                    }
                    else
                    {
                        _MarginHeight = _MarginTop + _MarginBottom;
                    }
                }
            }

            // Usable part area: the spread width for this call minus the horizontal margins, and
            // the page height minus the vertical margins. Both values feed every aspect test and
            // split below.
            double _PartWidth = WidthSpread(paramIsFullSpread) - _MarginWidth;
            double _PartHeight = (_PageHeight - _MarginHeight);

            pageAspectRatio = _PartWidth / _PartHeight;

            // A fresh node is used on the title route. The derived route replaces it with a clone
            // looked up by aspect.
            aspectNode = new NGLUTemplateRootNode();

            // this.Margin is removed only from the width here, not from the height.
            aspectNode.Width = _PartWidth - this.Margin;
            aspectNode.Height = _PartHeight;

            double width = 0;
            double height = 0;

            if ((false == String.IsNullOrEmpty(LayoutTitle)))
            {
                // The title is read as comma-separated layout names. The split on 'x' only checks
                // that the title contains at least one 'x'. Without one, no layouts are loaded,
                // but the grid setup below still runs with a count of 0. For example, "2x2,3x1"
                // gives two names and three 'x' pieces.
                List<string> layoutNames = LayoutTitle.Split(',').ToList();
                int count = 0;

                List<string> layoutPageSizes = LayoutTitle.Split('x').ToList();

                if ((layoutNames != null) && (1 <= layoutNames.Count()) && (layoutPageSizes != null) && (1 < layoutPageSizes.Count()))
                {

                    for (int i = 0; (i < layoutNames.Count()); i++)
                    {
                        if (!String.IsNullOrEmpty(layoutNames[i]))
                        {
                            // Names that don't resolve to a layout are skipped and are not
                            // counted.
                            NGLUXMLPage NGLUxmlLayout = GetXMLlayout(layoutNames[i], 0);

                            if (NGLUxmlLayout != null)
                            {
                                List<NGLUXMLPage> sublayouts = new List<NGLUXMLPage>();

                                sublayouts.Add(NGLUxmlLayout);

                                if (NGLUxmlLayout.Canvas.Region != null)
                                {
                                    // The part's image quantity is the number of regions on the
                                    // layout's canvas, or 0 without regions. This keeps QtyPerPart
                                    // aligned with NGLUxmlList entry by entry.
                                    aspectNode.QtyPerPart.Add(NGLUxmlLayout.Canvas.Region.Count());
                                }
                                else
                                {
                                    aspectNode.QtyPerPart.Add(0);
                                }

                                NGLUxmlList.Add(sublayouts);

                                count++;
                            }
                        }
                    }
                }
                // A full spread that is wider than tall is treated as two side-by-side halves.
                if (paramIsFullSpread == true)
                {
                    if (_PartWidth > _PartHeight)
                    {
                        aspectNode.PartWidth = (aspectNode.Width / 2);
                        aspectNode.PartHeight = aspectNode.Height;
                    }
                }

                // The grid dimension is half the loaded count, truncated. Three layouts give 1,
                // and a single layout gives 0.
                if (aspectNode.Width > aspectNode.Height)
                {
                    aspectNode.NumberRows = (int)((double)(count / 2.0));
                }
                else
                {
                    aspectNode.NumberColumns = (int)((double)(count / 2.0));
                }
            }
            else
            {
                //--------------------------------------------------------------
                // Based on ranges of combined input image sizes, quantay of
                // each weigth or other calculated function, we determine a
                // list of possible NGLUXMLPages, if no layouts match
                // then the code seeds and attemps to build a empty and matching
                // NGLUXMLPage to provide at a minimum some type of starting layout.
                //
                // there are two styles of structured seed layouts.
                // 
                // first branch looks at products with 8 or less images
                // and gets from GetTemplateRootNodes a list of possible
                // templates.
                //
                //--------------------------------------------------------------
                double combinedImageSimilarityPercentage = 0.0;
                // Collects image sizes and the share of the dominant orientation, which is used
                // later in the three-part test.
                List<PointF> pointFList = GetImageSimilarity(imageList, ref combinedImageSimilarityPercentage);
                _LayoutsDictionary.Clear();
                int numLayouts = 0;
                int imagesPerPage = 0;
                double aspectNodeAspect = aspectNode.Width / aspectNode.Height;

                // First seed route: a single page with at most eight images.
                if ((8 >= numImages) && !paramIsFullSpread)
                {
                    imagesPerPage = 8;
                    // With at most eight images this yields 1, or 0 when there are no images.
                    numLayouts = (int)Math.Ceiling((double)(numImages / (double)(imagesPerPage)));

                    // For very narrow or very wide parts with four or more images, the template is
                    // looked up for half the area, cut along the longer side. For example, a 30x10
                    // part has ratio 3.0, so the half is 15x10 with aspect 1.5. Otherwise the
                    // aspect from the fresh node's width and height is kept.
                    if ((pageAspectRatio < 0.35) || 2.857 < pageAspectRatio)
                    {
                        // consistent exceptions to 8 layout for 4 products
                        //
                        // Multiple methods to initially create alternant layouts. This is not alternates, but rather the actual layout
                        // numLayouts==1 with 4 products or 5 products numLayouts== 2 with 5 products
                        if ((4 <= numImages))
                        {
                            // paramIsFullSpread is false inside this route, so only the part's own
                            // shape decides the cut.
                            if ((_PartWidth > _PartHeight) || paramIsFullSpread)
                            {
                                width = _PartWidth / 2;
                                height = _PartHeight;

                                aspectNodeAspect = width / height;
                            }
                            else
                            {
                                width = _PartWidth;
                                height = _PartHeight / 2;

                                aspectNodeAspect = width / height;
                            }
                        }
                    }

                    // Picks the template root with the nearest aspect. All later settings go onto
                    // this returned node, not onto the fresh one.
                    aspectNode = GetAspectNGLUTemplateRootNode(this.TemplateRootNodes, aspectNodeAspect);

                    imagesPerPage = numImages;

                    if (2 == numLayouts)
                    {
                        List<int> distArray = GetDistributedList(numImages, numLayouts);
                        List<string> gtKeyCodeList = GetGTKeyCodeList(imageList, distArray);
                        bool orient = false;

                        aspectNode.PartWidth = width;
                        aspectNode.PartHeight = height;

                        if (_PartWidth > _PartHeight)
                        {
                            aspectNode.NumberRows = 1;
                        }
                        else
                        {
                            aspectNode.NumberColumns = 1;
                        }

                        // The orientation flag flips for each part, so neighbouring parts
                        // alternate.
                        for (int i = 0; i < distArray.Count; i++)
                        {
                            aspectNode.QtyPerPart.Add(distArray[i]);
                            NGLUxmlList.Add(InternalGetNGLULayouts(aspectNode.RootPath + @"\", distArray[i], orient, bAlternates, gtKeyCodeList[i]));
                            orient = !orient;
                        }
                    }
                    else
                    {
                        // All images go into one part, keyed by one orientation string built over
                        // the whole list.
                        List<string> gtKeyCodeList = GetGTKeyCodeList(imageList, new List<int>() { numImages });
                        numLayouts = 1;

                        aspectNode.PartWidth = _PartWidth - this.Margin;
                        aspectNode.PartHeight = _PartHeight;
                        aspectNode.QtyPerPart.Add(numImages);

                        if (0 < gtKeyCodeList.Count)
                        {
                            NGLUxmlList.Add(InternalGetNGLULayouts(aspectNode.RootPath + @"\", numImages, false, bAlternates, gtKeyCodeList[0]));
                        }
                        else
                        {
                            NGLUxmlList.Add(InternalGetNGLULayouts(aspectNode.RootPath + @"\", numImages, false, true, ""));
                        }
                    }
                }

                // The earlier route adds at least one entry when it runs, so this is reached when
                // it did not run: more than eight images, a full spread, or the title route not
                // taken.
                if (0 == NGLUxmlList.Count)
                {
                    if (0 == imagesPerPage)
                    {
                        imagesPerPage = 8;
                    }

                    // This plans for parts filled to 90 percent of eight images. For example, 14
                    // images give 14/8/0.9 ≈ 1.94, so 2 parts, while 15 images give ≈ 2.08, so 3
                    // parts.
                    numLayouts = (int)Math.Ceiling((double)numImages / (double)imagesPerPage / 0.900000000);

                    // A full spread always uses 2 parts, or 4 when there are more than 16 images,
                    // whatever the count above gave.
                    if (paramIsFullSpread)
                    {
                        numLayouts = 2;

                        if (paramIsFullSpread && (16 < numImages))
                        {
                            numLayouts = 4;
                        }
                    }
                    // Three parts on a roughly square area are raised to _MaxNumSubLayouts.
                    // imageBGFGpercentage stays 0 unless the style has background or foreground
                    // graphics. In that case a dominant orientation of 90 percent or more blocks
                    // the wider range, while the narrower 0.85–1.15 range still applies.
                    if (3 == numLayouts)
                    {
                        double imageBGFGpercentage = 0.0;
                        if (null != style)
                        {
                            //----------------------------------------------------
                            // If there is a background or foreground layout, we
                            // insert a bump up in coverage if the default shows
                            // imageCoverage below 90 percent
                            //
                            // we add this to the if statement below
                            //----------------------------------------------------

                            if (style.HasBackgroundGraphics || style.HasForegroundGraphics)
                            {
                                imageBGFGpercentage = combinedImageSimilarityPercentage;
                            }
                        }

                        if ((0.760 < pageAspectRatio) && (1.3 > pageAspectRatio) && (0.90 > imageBGFGpercentage))
                        {
                            numLayouts = _MaxNumSubLayouts;
                        }
                        if ((0.85 < pageAspectRatio) && (1.15 > pageAspectRatio))
                        {
                            numLayouts = _MaxNumSubLayouts;
                        }
                    }
                    width = 0;
                    height = 0;
                    // Two parts or a full spread: the area is cut into numLayouts equal slices
                    // along its longer side, and a spread is always cut across its width. For
                    // example, a 20x10 area with 2 parts gives 10x10 slices with aspect 1.
                    if ((2 == numLayouts) || paramIsFullSpread)
                    {
                        if ((_PartWidth > _PartHeight) || paramIsFullSpread)
                        {
                            width = _PartWidth / numLayouts;
                            height = _PartHeight;

                            aspectNodeAspect = width / height;
                        }
                        else
                        {
                            width = _PartWidth;
                            height = _PartHeight / numLayouts;

                            aspectNodeAspect = width / height;
                        }
                        // When no template root comes within an aspect difference of 10, no node
                        // is returned and no parts are added.
                        aspectNode = GetAspectNGLUTemplateRootNode(this.TemplateRootNodes, aspectNodeAspect);
                        if (null != aspectNode)
                        {
                            if (_PartWidth > _PartHeight)
                            {
                                aspectNode.NumberRows = 1;
                            }
                            else
                            {
                                aspectNode.NumberColumns = 1;
                            }

                            aspectNode.PartWidth = width;
                            aspectNode.PartHeight = height;

                            // The template node's geometry receives the width and height of each
                            // image that had both attributes.
                            if (0 < pointFList.Count)
                            {
                                aspectNode.Geometry.AddRange(pointFList.ToList());
                            }

                            //
                            // distArray takes account of the remainder of images,
                            // as in 10 divided by 3 would not be 3, but 4, 3, 3. The remainder is spread out.
                            // orient alternates between sublayouts
                            List<int> distArray = GetDistributedList(numImages, numLayouts);
                            List<string> gtKeyCodeList = GetGTKeyCodeList(imageList, distArray);
                            bool orient = false;

                            // gtKeyCodeList can be shorter than distArray, for instance when it
                            // falls back to a single "N", so an empty key is appended to keep the
                            // index in range.
                            for (int i = 0; i < distArray.Count; i++)
                            {
                                if (gtKeyCodeList.Count == i)
                                {
                                    gtKeyCodeList.Add("");
                                }
                                int numberOfImages = distArray[i];
                                // With three to five images in total, each part's candidates are
                                // an unoriented, keyless list with alternates, followed by the
                                // oriented, keyed list.
                                if (3 <= numImages && 5 >= numImages)
                                {
                                    // Special case to change predictable layoutpath or split to alternate layout paths
                                    List<NGLUXMLPage> layoutlist = new List<NGLUXMLPage>();
                                    // First table is Horizontal or Square
                                    layoutlist = InternalGetNGLULayouts(aspectNode.RootPath + @"\", numberOfImages, false, true, "");
                                    layoutlist.
                                        AddRange(InternalGetNGLULayouts(aspectNode.RootPath + @"\", numberOfImages, orient, bAlternates, gtKeyCodeList[i]));
                                    aspectNode.QtyPerPart.Add(numberOfImages);
                                    NGLUxmlList.Add(layoutlist);
                                    orient = !orient;
                                }
                                else
                                {
                                    aspectNode.QtyPerPart.Add(numberOfImages);
                                    NGLUxmlList.Add(InternalGetNGLULayouts(aspectNode.RootPath + @"\", numberOfImages, orient, bAlternates, gtKeyCodeList[i]));
                                    orient = !orient;
                                }
                            }
                        }
                    }
                    else if ((2 == numLayouts) || (3 == numLayouts) || ((4 <= numLayouts) && ((1.4 < aspectNodeAspect) || (0.715 > aspectNodeAspect))))
                    {
                        if (4 < numLayouts)
                        {
                            numLayouts = 4;
                        }
                        if (_PartWidth > _PartHeight)
                        {
                            width = _PartWidth / numLayouts;
                            height = _PartHeight;
                        }
                        else
                        {
                            width = _PartWidth;
                            height = _PartHeight / numLayouts;
                        }
                        // The slice aspect is recomputed after the cap so the lookup matches the
                        // actual slice size.
                        aspectNodeAspect = width / height;
                        aspectNode = GetAspectNGLUTemplateRootNode(this.TemplateRootNodes, aspectNodeAspect);
                        if (null != aspectNode)
                        {
                            if (_PartWidth > _PartHeight)
                            {
                                aspectNode.NumberRows = 1;
                            }
                            else
                            {
                                aspectNode.NumberColumns = 1;
                            }

                            aspectNode.PartWidth = width;
                            aspectNode.PartHeight = height;

                            //
                            // distArray takes account of the remainder of images,
                            // as in 10 divided by 3 would not be 3, but 4, 3, 3. The remainder is spread out.
                            //  orient alternates between sublayouts
                            List<int> distArray = GetDistributedList(numImages, numLayouts);
                            List<string> gtKeyCodeList = GetGTKeyCodeList(imageList, distArray);

                            for (int i = 0; i < distArray.Count; i++)
                            {
                                if (gtKeyCodeList.Count == i)
                                {
                                    gtKeyCodeList.Add("");
                                }
                                aspectNode.QtyPerPart.Add(distArray[i]);

                                // Parts at odd indexes ask for the other orientation, so
                                // neighbours alternate.
                                if (i % 2 == 1)
                                {
                                    NGLUxmlList.Add(InternalGetNGLULayouts(aspectNode.RootPath + @"\", distArray[i], true, bAlternates, gtKeyCodeList[i]));
                                }
                                else
                                {
                                    NGLUxmlList.Add(InternalGetNGLULayouts(aspectNode.RootPath + @"\", distArray[i], false, bAlternates, gtKeyCodeList[i]));
                                }
                            }
                        }
                    }
                    else if ((_MaxNumSubLayouts <= numLayouts) || (2.5 < aspectNodeAspect))
                    {
                        //
                        //--------------------------------------------------------------
                        // We have more than 8 layouts per page as in 9 or more
                        // or we have aspectRatio different enough to require more tiling
                        //--------------------------------------------------------------

                        //
                        // Here is the 2nd of two styles of structured layout logic,
                        // It will obviously build a "best fit" matrix NGLUXML file.
                        // The ceiling is 32 per matrix, more than that it
                        // does nothing.
                        //
                        if (32 >= numImages)
                        {
                            // For a very wide aspect, four columns in one row are used, measured
                            // on _PageWidth rather than the spread width. For example, a page
                            // 40x10 without margins gives 10x10 columns.
                            if (2.5 < aspectNodeAspect)
                            {
                                // oddball again
                                numLayouts = 4;
                                aspectNodeAspect = ((_PageWidth - _MarginWidth) / numLayouts) / (_PageHeight - _MarginHeight);

                                width = (_PageWidth - _MarginWidth) / numLayouts;
                                height = (_PageHeight - _MarginHeight);

                                aspectNode = GetAspectNGLUTemplateRootNode(this.TemplateRootNodes, aspectNodeAspect);
                                if (null != aspectNode)
                                {
                                    aspectNode.PartWidth = width;
                                    aspectNode.PartHeight = height;

                                    aspectNode.NumberRows = 1;
                                }
                            }
                            else
                            {
                                aspectNode = GetAspectNGLUTemplateRootNode(this.TemplateRootNodes, aspectNodeAspect);
                                if (null != aspectNode)
                                {
                                    // Each dimension is divided by half the part count. For
                                    // example, 4 parts give parts of half the width and half the
                                    // height.
                                    aspectNode.PartWidth = _PartWidth / (numLayouts / 2.0);
                                    aspectNode.PartHeight = _PartHeight / (numLayouts / 2.0);
                                }
                            }

                            if (null != aspectNode)
                            {
                                // Images are shared over _MaxNumSubLayouts parts, whatever
                                // numLayouts is, with alternates on and no orientation key.
                                List<int> distArray = GetDistributedList(numImages, _MaxNumSubLayouts);

                                for (int i = 0; i < distArray.Count; i++)
                                {
                                    aspectNode.QtyPerPart.Add(distArray[i]);

                                    if (i % 2 == 1)
                                    {
                                        NGLUxmlList.Add(InternalGetNGLULayouts(aspectNode.RootPath + @"\", distArray[i], true, true, ""));
                                    }
                                    else
                                    {
                                        NGLUxmlList.Add(InternalGetNGLULayouts(aspectNode.RootPath + @"\", distArray[i], false, true, ""));
                                    }
                                }
                                // When no row count was set, a grid of two rows is assumed.
                                if (0 == aspectNode.NumberRows)
                                {
                                    aspectNode.NumberRows = 2;
                                }
                            }
                        }
                    }
                }
            }

            return NGLUxmlList;
        }

        /// <summary>
        /// Returns a (width, height) point for each image that has both size attributes. It also
        /// sets the out percentage to the larger of the portrait and landscape counts divided by
        /// the full list count, so images without sizes lower the share. For example, 3 portrait, 1
        /// landscape and 1 unsized image give 3/5 = 0.6. A square image counts as landscape. A null
        /// list leaves the percentage unchanged.
        /// </summary>
        private List<PointF> GetImageSimilarity(List<NGLUImage> imagesList, ref double imageSimilarityPercentage)
        {
            List<PointF> pointFList = new List<PointF>();

            if (null != imagesList)
            {
                double wImageCount = 0;
                double lImageCount = 0;

                foreach (NGLUImage nGLUImage in imagesList)
                {
                    if (nGLUImage.HasAttribute("ImageWidth") && nGLUImage.HasAttribute("ImageHeight"))
                    {
                        double imgWidth = (double)nGLUImage.GetAttribute("ImageWidth");
                        double imgHeight = (double)nGLUImage.GetAttribute("ImageHeight");

                        pointFList.Add(new PointF((float)imgWidth, (float)imgHeight));

                        if (imgWidth < imgHeight)
                        {
                            lImageCount++;
                        }
                        else
                        {
                            wImageCount++;
                        }
                    }
                }

                if (lImageCount > wImageCount)
                {
                    imageSimilarityPercentage = lImageCount / imagesList.Count;
                }
                else
                {
                    imageSimilarityPercentage = wImageCount / imagesList.Count;
                }
            }

            return pointFList;
        }

        /// <summary>
        /// Builds one key string per part, reading images in order across the parts. The counts
        /// must therefore sum to no more than the number of images, because imgIndex indexes the
        /// list directly. With at most eight images each image adds P (portrait) or L. With more,
        /// each adds 1. For example, portrait, landscape and square images give "PLL".
        /// </summary>
        private List<string> GetGTKeyCodeList(List<NGLUImage> imagesList, List<int> imagesPerPage)
        {
            List<string> gtKeycodeList = new List<string>();

            if ((null != imagesList) && (null != imagesPerPage) && (0 < imagesPerPage.Count))
            {
                int imgIndex = 0;
                foreach (int layoutImageCount in imagesPerPage)
                {
                    string structStr = "";
                    for (int k = 0; k < layoutImageCount; k++)
                    {
                        NGLUImage nGLUImage = imagesList[imgIndex];

                        if (nGLUImage.HasAttribute("ImageWidth") && nGLUImage.HasAttribute("ImageHeight"))
                        {
                            double imgWidth = (double)nGLUImage.GetAttribute("ImageWidth");
                            double imgHeight = (double)nGLUImage.GetAttribute("ImageHeight");

                            if (8 >= imagesList.Count)
                            {
                                if (imgWidth < imgHeight)
                                {
                                    structStr = (structStr + "P");
                                }
                                else
                                {
                                    structStr = (structStr + "L");
                                }
                            }
                            else
                            {
                                structStr = (structStr + "1");
                            }
                        }
                        else
                        {
                            //  No image may get angle keycode of L above
                            //  We don't know image width and height so refrain
                            //  from giving Portrait, because that's a bad assumption
                            //  a large part of the time, (IE: bad gt matchup)

                            structStr = (structStr + "L");
                        }

                        imgIndex++;
                    }

                    // A part with zero images is keyed "N".
                    if (String.IsNullOrEmpty(structStr))
                    {
                        structStr = "N";
                    }

                    gtKeycodeList.Add(structStr);
                }
            }

            // With a null or empty input, a single "N" is returned, so callers always get at least
            // one key.
            if (0 == gtKeycodeList.Count)
            {
                gtKeycodeList.Add("N");
            }

            return gtKeycodeList;
        }

        /// <summary>
        /// Splits numProductInputs into `layouts` near-equal counts using rounded cumulative
        /// boundaries. The differences telescope, so the counts sum to the input. For example, 10
        /// over 3 gives boundaries 0, 3, 7, 10 and counts 3, 4, 3. Zero layouts return an empty
        /// list.
        /// </summary>
        private List<int> GetDistributedList(int numProductInputs, int layouts)
        {
            List<int> distArray = new List<int>();
            int imagesAdded = 0;

            for (int j = 0; j < layouts; j++)
            {
                int imagesPerPacket = ((j + 1) * numProductInputs + (layouts / 2)) / layouts - (j * numProductInputs + (layouts / 2)) / layouts;
                imagesAdded += imagesPerPacket;
                distArray.Add(imagesPerPacket);
            }

            return distArray;
        }

        /// <summary>
        /// Picks the node whose Aspect is nearest to layoutAspect. Only differences below 10
        /// qualify, a tie keeps the earlier node, and an exact match stops the scan. It returns the
        /// node's Clone with QtyPerPart emptied and rows and columns set to 0, or null when nothing
        /// qualifies.
        /// </summary>
        private NGLUTemplateRootNode GetAspectNGLUTemplateRootNode(List<NGLUTemplateRootNode> templateRootNodes, double layoutAspect)
        {
            NGLUTemplateRootNode retNode = null;
            NGLUTemplateRootNode tmpNode = null;

            double aspectSelect = 10.0;

            foreach (NGLUTemplateRootNode curNode in templateRootNodes)
            {
                if (aspectSelect > Math.Abs(layoutAspect - curNode.Aspect))
                {
                    aspectSelect = Math.Abs(layoutAspect - curNode.Aspect);
                    tmpNode = curNode;
                    if (0.0 == aspectSelect)
                    {
                        break;
                    }
                }
            }

            if (null != tmpNode)
            {
                retNode = tmpNode.Clone();
                retNode.QtyPerPart.Clear();
                retNode.NumberColumns = 0;
                retNode.NumberRows = 0;
            }

            return retNode;
        }

        /// <summary>
        /// Pairs each image with the text-box list at the same index, sorts the pairs by
        /// ProductItemID, and rewrites both lists in that order. TextBoxList must be at least as
        /// long as imageList. List.Sort is not stable, so equal IDs can swap places. The list
        /// objects passed in are cleared and refilled, so the caller's lists change too.
        /// </summary>
        private void SortInputs(ref List<NGLUImage> imageList, ref List<List<NGLUTextBox>> TextBoxList)
        {
            List<Tuple<NGLUImage, List<NGLUTextBox>>> pairs = new List<Tuple<NGLUImage, List<NGLUTextBox>>>();

            for (int i = 0; i < imageList.Count(); i++)
            {
                pairs.Add(new Tuple<NGLUImage, List<NGLUTextBox>>(imageList[i], TextBoxList[i]));
            }
            pairs.Sort((Tuple<NGLUImage, List<NGLUTextBox>> x, Tuple<NGLUImage, List<NGLUTextBox>> y) =>
            {
                return x.Item1.ProductItemID.CompareTo(y.Item1.ProductItemID);
            });

            imageList.Clear();
            TextBoxList.Clear();
            for (int i = 0; i < pairs.Count; i++)
            {
                NGLUImage image = pairs[i].Item1;
                imageList.Add(image);
                List<NGLUTextBox> tbList = pairs[i].Item2;
                TextBoxList.Add(tbList);
            }
        }

        private List<List<INGLUPageLayout>> CreateAspectNodeLayouts(List<List<NGLUXMLPage>> NGLUxmlList,
            int imageCount, List<NGLUImage> imageList,
            List<List<NGLUTextBox>> TextBoxList, ILayoutStyle style, NGLUTemplateRootNode aspectNode, Roi margin)
        {
            // Sorting first fixes which images each part receives, since parts take consecutive
            // runs of the sorted list.
            SortInputs(ref imageList, ref TextBoxList);
            List<List<INGLUPageLayout>> reList = new List<List<INGLUPageLayout>>();
            int numImages = 0;

            for (int j = 0; j < NGLUxmlList.Count; j++)
            {
                List<NGLUImage> imageGroup = new List<NGLUImage>();
                List<List<NGLUTextBox>> textboxGroup = new List<List<NGLUTextBox>>();

                if (null != aspectNode)
                {
                    // Part j takes QtyPerPart[j] entries starting at the running offset numImages.
                    // Entries past the end of either list, and null entries, are skipped.
                    for (int i = 0; i < aspectNode.QtyPerPart[j]; i++)
                    {
                        if (((i + numImages) < imageList.Count) && ((i + numImages) < TextBoxList.Count))
                        {
                            NGLUImage image = imageList[i + numImages];
                            if (null != image)
                            {
                                imageGroup.Add(imageList[i + numImages]);
                            }
                            List<NGLUTextBox> nGLUTextBoxList = TextBoxList[i + numImages];
                            if (null != nGLUTextBoxList)
                            {
                                textboxGroup.Add(TextBoxList[i + numImages]);
                            }
                        }
                    }
                }
                List<NGLUXMLPage> svgList = NGLUxmlList[j];

                List<INGLUPageLayout> layouts = new List<INGLUPageLayout>();

                for (int i = 0; (i < svgList.Count); i++)
                {
                    NGLUXMLPage nextNGLUxml = svgList[i];
                    INGLUPageLayout singleLayout = null;
                    if (null != aspectNode)
                    {
                        // Each candidate page's canvas is resized to the part size, changing the
                        // page objects held in NGLUxmlList.
                        nextNGLUxml.Canvas.Width = Convert.ToDecimal(aspectNode.PartWidth);
                        nextNGLUxml.Canvas.Height = Convert.ToDecimal(aspectNode.PartHeight);
                    }

                    // The style is applied only when there is a single part; multi-part pages are
                    // laid out without it.
                    if (1 == NGLUxmlList.Count)
                        singleLayout = CreateSingleNGLUPageLayout(ref nextNGLUxml, ref imageGroup, ref textboxGroup, style, margin);
                    else
                        singleLayout = CreateSingleNGLUPageLayout(ref nextNGLUxml, ref imageGroup, ref textboxGroup, null, margin);

                    if (null != singleLayout)
                    {
                        // Inserting at the front reverses the candidate order before scoring
                        // re-sorts it.
                        layouts.Insert(0, singleLayout);
                    }
                }

                // sort them from best to worst, remove empty layouts
                ScoreLayouts(ref layouts, true);   // this will probably toss layouts that have too many aspect variations in the pictures
                reList.Add(layouts);
                // The offset advances by the planned quantity, even when fewer images were
                // available for the part.
                numImages += aspectNode.QtyPerPart[j];
            }
            return reList;
        }


        /// <summary>
        /// Each input contributes its image's UniqueID, or else the UniqueID of its first text box.
        /// Inputs with neither are skipped, so the result can be shorter than the input array.
        /// </summary>
        private List<string> GetProductItemIds(IProductCompoundInputLayoutInfo[] productInputs)
        {
            List<string> lstProductItemIds = new List<string>();

            if (productInputs != null)
            {
                foreach (IProductCompoundInputLayoutInfo productCompoundInputInfo in productInputs)
                {
                    if (productCompoundInputInfo.ProductInputImage != null)
                    {
                        lstProductItemIds.Add(productCompoundInputInfo.ProductInputImage.UniqueID);
                    }
                    else
                    {
                        if ((productCompoundInputInfo.TextBoxLayoutInfos != null) && (productCompoundInputInfo.TextBoxLayoutInfos.Count() > 0))
                        {
                            lstProductItemIds.Add(productCompoundInputInfo.TextBoxLayoutInfos.First().UniqueID);
                        }
                    }
                }
            }
            return lstProductItemIds;
        }

        // start over
        public bool ResetPages()
        {
            // Clears each page's layouts and the image list at the same index. _ImagesList must be
            // at least as long as _PagesList. The result is true only if at least one page
            // existed.
            bool bReset = false;

            for (int pageIndexToClear = 0; pageIndexToClear < _PagesList.Count; pageIndexToClear++)
            {
                _PagesList[pageIndexToClear].Clear();
                _ImagesList[pageIndexToClear].Clear();
                bReset = true;
            }
            _PageLayoutIndex.Clear();

            _ImagesList.Clear();
            _PagesList.Clear();

            return bReset;
        }


        private bool InternalAddPage(IProductCompoundInputLayoutInfo[] productInputs,
            IProductInputImage[] productInputImages,
            IEnumerable<ITextBoxLayoutInfo>[] TextBoxInputs,
            ISource[] sources,
            ProductEdits[] productEdits,
            string[] productItemIds,
            int pageIndex, bool bInsert, ILayoutStyle style, bool paramIsFullSpread, Roi margin)
        {
            bool bAdded = false;

            // Dummy pages are padded first so that pageIndex refers to an existing slot before
            // objects and layouts are added.
            InsertAnyNeededDummyPagesAtTheEnd(pageIndex);

            if (CreateNGLUImageObjects(productInputs, productInputImages,
                 TextBoxInputs, sources, productEdits, productItemIds, pageIndex, bInsert, style))
            {
                bool bSkipSorting = false;
                // With lazy layout on, AddPageLayoutsToList is told not to run layout processing
                // now.
                bool bLayoutProcess = !_lazyLayout;

                if (AddPageLayoutsToList(pageIndex, bInsert, style, ref bSkipSorting, paramIsFullSpread, margin, bLayoutProcess))
                {
                    List<INGLUPageLayout> pages = _PagesList[pageIndex];

                    // When scoring is skipped, this comparer is the only ordering applied before
                    // the checks below.
                    if (bSkipSorting == true)
                    {
                        // Clearly this sort is for the defaultPageLayout correction
                        pages.Sort(new NGLUPageLayoutComparer());
                    }

                    if (_PagesList.Count > pageIndex && (0 <= pageIndex))
                    {
                        bool scoring = true;

                        if (false == bSkipSorting)
                        {
                            if (_bConsoleDebugOutput)
                            {
                                Console.WriteLine("*** InternalAddPage - before ScoreLayouts ***");
                                foreach (INGLUPageLayout layout in pages)
                                {
                                    Console.WriteLine(layout.Title + " Score: " + layout.FitnessScore.ToString());
                                }
                            }

                            // A false result from ScoreLayouts leaves bAdded false and logs the
                            // failure below.
                            scoring = ScoreLayouts(ref pages, false);
                        }

                        if (scoring)
                        {
                            if (true == _bConsoleDebugOutput)
                            {
                                Console.WriteLine("*** InternalAddPage ***");
                                foreach (INGLUPageLayout layout in pages)
                                {
                                    Console.WriteLine(layout.Title + " Score: " + layout.FitnessScore.ToString());
                                }
                            }

                            // Duplicates must match Title to be removed, but they may have different internal component values from imageset related variances,
                            // so first pass with Title as the compare makes sure duplicate layouts are removed.

                            pages.Sort(new NGLUPageLayoutTitleComparer());
                            // The title sort runs first so that layouts with the same title sit
                            // next to each other for removal.
                            RemoveDuplicateLayout(ref pages);

                            // After de-duplication the pages are put back into final comparer
                            // order.
                            pages.Sort(new NGLUPageLayoutComparer());

                            if (_bConsoleDebugOutput)
                            {
                                Console.WriteLine("*** InternalAddPage - TrimPageList ***");
                                foreach (INGLUPageLayout layout in pages)
                                {
                                    Console.WriteLine(layout.Title + " Score: " + layout.FitnessScore.ToString());
                                }
                            }

                            bAdded = true;
                        }
                        else
                        {
                            Log.LogErr("InsertPage called - ScoreLayouts failed to score layouts.");
                        }
                    }
                    else if (true == bSkipSorting)
                    {
                        bAdded = true;
                    }
                }
                else
                {
                    // The logged count comes from the first non-null input array, checked in the
                    // order of the parameters.
                    int numberInputProducts = 0;
                    if (productInputs != null)
                    {
                        numberInputProducts = productInputs.Length;
                    }
                    else if (productInputImages != null)
                    {
                        numberInputProducts = productInputImages.Length;
                    }
                    else if (TextBoxInputs != null)
                    {
                        numberInputProducts = TextBoxInputs.Length;
                    }
                    else if (sources != null)
                    {
                        numberInputProducts = sources.Length;
                    }
                    else if (productEdits != null)
                    {
                        numberInputProducts = productEdits.Length;
                    }
                    else if (productItemIds != null)
                    {
                        numberInputProducts = productItemIds.Length;
                    }
                    Log.LogErr("InternalAddPage called - InsertPageLayoutInList failed to insert page into layout list. numberInputProducts: " + numberInputProducts.ToString());
                }
            }

            return bAdded;
        }

        private bool IsMultiPageProduct
        {
            // Only a product folder equal to "NGLUCollage" counts as single-page; an empty or null
            // folder counts as multi-page.
            get {
                bool retVal = true;

                if ((false == String.IsNullOrEmpty(_ProductFolder)) && (0 == _ProductFolder.CompareTo("NGLUCollage")))
                {
                    retVal = false;
                }

                return retVal;
            }
        }

        /// <summary>
        /// This general purpose layout generation algorithm assumes a foreknowledge of page layout count.
        /// Only one layout per page is possible with this algorithm, and it does not process the
        /// parallel iterations over all input images.  Therefore it is best suited as a supplemental method.
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="styles"></param>
        /// <param name="margin"></param>
        /// <returns></returns>
        public bool AddLayouts(int pageIndex, ILayoutStyle[] styles, Roi margin = null)
        {
            // The margin defaults to null, which is passed on unchanged.
            return InternalAddLayouts(pageIndex, styles, margin);
        }
    }
}
