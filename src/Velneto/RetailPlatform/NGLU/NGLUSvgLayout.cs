/*
 * Loads an SVG page layout, turns its drawable shapes into vector regions (holes), fits and
 * centres them on the page, and scores how well the assigned images fill those holes. Load parses
 * the first style block into a class-to-properties table and collects shapes through
 * GetChildShapes. It then builds regions in one of two modes: mask mode, used when a shape inside
 * a mask tree has an id containing "image#", or one region per shape otherwise. It finishes with
 * ShiftAndScale, which scales and centres every shape, regroups loose shapes under regions and
 * writes the XML back. ScoreLayout later pairs images with regions, swaps pairs to raise the
 * summed plugin scores, and sets an area-based FitnessScore. CalculateImageSize and
 * CalculateImageSizeScale either load lazily under a lock or re-centre and rescale the shapes
 * already held in _shapes and _Regions.
 */
#region Namespaces

using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Collections.Generic;
using System.Drawing;
using System.Security;
using SharpVectors.Dom;
using SharpVectors.Dom.Css;
using SharpVectors.Dom.Svg;
using SharpVectors.Xml;
using Velneto.RetailPlatform.Styles;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
#endregion

namespace Velneto.RetailPlatform.NGLU
{
    /// <summary>
    /// Layout whose holes come from SVG shapes rather than fixed rectangles. Call Load, directly or
    /// through CalculateImageSize or CalculateImageSizeScale, before AddImages or ScoreLayout,
    /// because those work on the regions Load creates.
    /// </summary>
    [Serializable]
    public class NGLUSvgLayout : NGLUBaseLayout
    {
        public NGLUSvgLayout() : base()
        {
        }

        /// <summary>
        /// Keeps the style for the regions Load will create, which receive it through LayoutStyle,
        /// and starts the layout as not super-glued.
        /// </summary>
        public NGLUSvgLayout(ILayoutStyle style)
        {
            _layoutStyle = style;

            IsSuperGlued = false;
        }

        public bool HasMask { get; set; }

        /// <summary>
        /// Reads the SVG at url and builds or refreshes _Regions and _shapes. Resolution is pixels
        /// per page unit, so the window is sized as page size times resolution; for example, a page
        /// width of 8.5, Margin 0.5 and resolution 300 give a width of (8.5 - 0.5) * 300 = 2400
        /// pixels. Margin is subtracted from the width only, never from the height.
        /// </summary>
        [SecurityCritical]
        public void Load(string url, bool isLeft = false, double resolution = 300.0)
        {
            // Remembered so that ShiftLR can later tell whether the layout already sits on the
            // requested side.
            IsLeft = isLeft;
            var pageWidth = this._PageWidth;
            var marginLeft = this.MarginLeft;
            var marginRight = this.MarginRight;
            var margin = this.Margin;
            var pageHeight = this._PageHeight;
            var marginTop = this.MarginTop;
            var marginBottom = this.MarginBottom;

            // The window is created only once, so a later Load reuses its first size even if the
            // page size has changed since.
            if (null == _SvgWindow)
            {
                _SvgWindow = new NGLUSvgWindow(
                    (long)((this._PageWidth - margin) * resolution),
                    (long)(this._PageHeight * resolution)
                    , null
                );
            }

            Url = url;
            // An empty title falls back to the file name, for example "four.svg" for
            // "layouts/four.svg", and is also stored as the "Title" attribute.
            if (string.IsNullOrEmpty(Title))
            {
                Title = System.IO.Path.GetFileName(url);
                SetAttribute("Title", Title);
            }
            if (string.IsNullOrEmpty(FilterName))
            {
                FilterName = GetFilterName();
            }
            // Rebuilt on every load. The key is a selector with dots and whitespace stripped; the
            // value maps property names to their raw values.
            _styleDict = new Dictionary<string, Dictionary<string, string>>();
            // default it to true, so always want a new region
            bool bFirstRegion = true;
            // Set only when a shape inside a mask tree also has its own id containing "image#";
            // this choice decides which of the two region-building modes runs below.
            bool bMask = false;
            //used for svgs to get the shapes of a path
            _shapes = new System.Collections.Generic.List<SvgElement>();

            // Loading replaces the window's document, so _SvgDocument must be read again right
            // after it.
            _SvgWindow.LoadDocument(url);
            _SvgDocument = _SvgWindow.Document;
            ((IDocument)_SvgDocument).GetElementsByTagName("defs");
            // Only the first <style> element is parsed, and only when it has exactly one child
            // node, which is expected to be its text.
            INodeList styleList = ((IDocument)_SvgDocument).GetElementsByTagName("style");
            if (null != styleList)
            {
                if (0 < styleList.Count)
                {
                    INode style = styleList[0];
                    if (null != style)
                    {
                        if (1 == ((IXmlNode)style).ChildNodes.Count)
                        {
                            XmlNodeList childs = ((IXmlNode)style).ChildNodes;
                            if (null != childs)
                            {
                                if (0 < childs.Count)
                                {
                                    // Each line of the text must hold one whole rule. For example,
                                    // ".cls-1{fill:red;stroke:none;}" splits on '{' into ".cls-1"
                                    // and "fill:red;stroke:none;}". Removing ";}" leaves
                                    // "fill:red;stroke:none", which yields the two pairs fill=red
                                    // and stroke=none.
                                    var styles = childs[0].Value.Split('\n');
                                    if (0 != styles.Length)
                                    {
                                        foreach (var sty in styles)
                                        {
                                            if (!string.IsNullOrEmpty(sty))
                                            {
                                                Dictionary<string, string> prop = new Dictionary<string, string>();
                                                // A line with no '{', or with more than one, is
                                                // skipped entirely.
                                                var split = sty.Split('{');
                                                if (2 == split.Length)
                                                {
                                                    string className = split[0];
                                                    string properties = split[1].Replace(";}", "");
                                                    // A property without exactly one ':' or with an
                                                    // empty name or value is dropped; when a name
                                                    // repeats within one rule, its first value is kept.
                                                    if (properties.Contains(";"))
                                                    {
                                                        var propArray = properties.Split(';');
                                                        if (1 < propArray.Length)
                                                        {
                                                            foreach (var pr in propArray)
                                                            {
                                                                var prarr = pr.Split(':');
                                                                if (2 == prarr.Length && !string.IsNullOrEmpty(prarr[0]) && !string.IsNullOrEmpty(prarr[1]) && !prop.ContainsKey(prarr[0]))
                                                                {
                                                                    prop.Add(prarr[0], prarr[1]);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // A rule with a single property has no ';' to split
                                                        // on, so newlines and tabs are stripped before
                                                        // splitting it on ':'.
                                                        properties = properties.Replace("\n", "");
                                                        properties = properties.Replace("\t", "");
                                                        var prarr = properties.Split(':');
                                                        if (2 == prarr.Length && !string.IsNullOrEmpty(prarr[0]) && !string.IsNullOrEmpty(prarr[1]) && !prop.ContainsKey(prarr[0]))
                                                        {
                                                            prop.Add(prarr[0], prarr[1]);
                                                        }
                                                    }
                                                    // Removes every dot and whitespace character, so ".a
                                                    // .b" becomes the key "ab". When two rules reduce to
                                                    // the same key, only the first is stored.
                                                    className = className.Replace("\n", "");
                                                    className = className.Replace("\t", "");
                                                    if (className.Contains("."))
                                                    {
                                                        className = className.Replace(".", "");
                                                    }
                                                    className = className.Replace(" ", string.Empty);
                                                    if (!_styleDict.ContainsKey(className))
                                                    {
                                                        _styleDict.Add(className, prop);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }


            // When the root is not an <svg> element, no regions are built and the layout is not
            // shifted or scaled.
            var svgNode = _SvgDocument.RootElement as SvgSvgElement;
            if (null != svgNode)
            {
                // Regions that already exist, for example from an earlier load, are reused and
                // matched instead of being added again.
                if (this._Regions.Count > 0)
                    bFirstRegion = false;

                //get all the childshapes of hte svgnode
                foreach (XmlNode childnode in svgNode.ChildNodes)
                {
                    // Walks each top-level child so that _shapes holds the recognised shapes in
                    // document order; a shape that has children is added after them.
                    GetChildShapes(childnode, _shapes);
                }

                //if the background is an svg, there will be masks
                for (int index = 0; index < _shapes.Count; ++index)
                {
                    var element = _shapes[index];
                    if (CheckElementForMask(element))
                    {
                        //Check if the mask is container element. 
                        if (element.Attributes["id"] != null && element.Attributes["id"].Value.Contains("image#"))
                        {
                            bMask = true;
                            break;
                        }
                    }
                }

                //AssignStyletoRespectiveClass
                for (var index = 0; index < _shapes.Count; ++index)
                {
                    var element = _shapes[index];
                    string elementClass = "";
                    if (element.Attributes["class"] != null)
                    {
                        elementClass = element.GetAttribute("class");
                    }
                    if (!string.IsNullOrEmpty(elementClass) && bMask)
                    {
                        if (_styleDict.ContainsKey(elementClass))
                        {
                            Dictionary<string, string> attributes = _styleDict[elementClass];
                            if (null != attributes)
                            {
                                foreach (KeyValuePair<string, string> attributevalue in attributes)
                                {
                                    element.SetAttribute(attributevalue.Key, attributevalue.Value);
                                }
                            }
                        }
                    }
                }

                //used to set the region id to each shape
                int regionID = 0;

                if (bMask)
                {
                    // First pass over the "image#" shapes. On a first load, each one becomes a new
                    // region with the next id. On a reload, it is attached to the region at index
                    // j whose expected id is "image#" followed by j + 1 as two digits, for example
                    // "image#01" for j = 0 and "image#12" for j = 11, provided that region has no
                    // element yet.
                    for (int i = 0; i < _shapes.Count; i++)
                    {
                        var element = _shapes[i];
                        if (element.Id != null && element.Id.Contains("image#"))
                        {
                            NGLUVectorRegion targetRegion = null;
                            var regionIDAttr = element.GetAttribute("fill");
                            element.SetAttribute("RegionID", regionID.ToString());

                            if (bFirstRegion)
                            {
                                targetRegion = new NGLUVectorRegion(LayoutStyle);
                                targetRegion.SvgElement = element;

                                if (bFirstRegion)
                                {
                                    targetRegion.RegionID = regionID.ToString();
                                    _Regions.Add(targetRegion);
                                    ++regionID;
                                }
                            }
                            else
                            {
                                // need to merge this shape with an existing region
                                for (int j = 0; j < _Regions.Count; ++j)
                                {
                                    var r = _Regions[j] as NGLUVectorRegion;
                                    var id = j + 1;
                                    var idName = id.ToString("D2");
                                    idName = "image#" + idName;
                                    if (null != r && null != element && (null != element.Id) && (null == r.SvgElement) && element.Id.CompareTo(idName) == 0)
                                    {
                                        r.SvgElement = element;
                                        element.SetAttribute("RegionID", r.RegionID);
                                        break;
                                    }
                                }
                            }

                        }
                    }
                    // Empties the per-region shape lists so the regrouping below does not append
                    // to lists left over from an earlier load.
                    CleanRegionGraphicShapes();

                    // Collects the shapes met since the last region shape; they are handed to the
                    // next matching region shape.
                    List<SvgElement> prevElements = null;

                    for (int index = 0; index < _shapes.Count; ++index)
                    {// loop through all shapes looking for "image#" shapes to take the ones before it and add them to the
                        // previous sharpvectors object
                        var element = _shapes[index];
                        // A mask-tree shape whose id equals a region element's id receives every
                        // shape collected before it, and the collection is then emptied.
                        if (CheckElementForMask(element))
                        {
                            foreach (NGLUVectorRegion region in _Regions)
                            {
                                if (element.Id != null && region.SvgElement != null && element.Attributes["id"] != null && region.SvgElement["id"] != null && element.Attributes["id"].Value.CompareTo(region.SvgElement.Attributes["id"].Value) == 0 && null != prevElements)
                                {
                                    foreach (SvgElement e in prevElements)
                                    {
                                        region.SafeAddSvgGraphicShapes(e);
                                    }
                                    prevElements.Clear();

                                    break;
                                }
                            }
                        }
                        else
                        {
                            if (null == prevElements)
                            {
                                prevElements = new List<SvgElement>();
                            }
                            // A scratch region used only for its IsMaskShapeElement test; it is
                            // never added to _Regions.
                            NGLUVectorRegion checker = new NGLUVectorRegion();
                            if (!checker.IsMaskShapeElement(element))
                            {
                                if (element != null && element.Attributes["id"] != null && element.Attributes["id"].Value != null && element.Attributes["id"].Value.Contains("image#"))
                                {
                                    foreach (NGLUVectorRegion region in _Regions)
                                    {
                                        if (element.Attributes["id"].Value.CompareTo(region.SvgElement.Attributes["id"].Value) == 0)
                                        {
                                            for (int j = 0; j < prevElements.Count; ++j)
                                            {
                                                region.SafeAddSvgGraphicShapes(element);
                                            }
                                            prevElements.Clear();
                                        }

                                        // Each region's dimensions and bounding rectangle are
                                        // recomputed for every non-mask "image#" shape encountered
                                        // here.
                                        region.SetRegionDimensions();
                                        region.GetBoundingRect();

                                        NGLUVectorRegion newRegion = new NGLUVectorRegion();
                                        newRegion.SvgElement = element;
                                        newRegion.SetRegionDimensions();
                                        newRegion.GetBoundingRect();

                                    }
                                }
                                else
                                {
                                    // no id or "id" doesn't contain "image#"
                                    // don't know what to do with it, still it needs to be added to the next "image#" shape
                                    if (null != prevElements)
                                    {
                                        // Shapes without an "image#" id wait in the list until the
                                        // next region shape claims them.
                                        prevElements.Add(element);
                                    }
                                }
                            }
                        }
                    }


                }
                else
                {

                    // On a reload where the region count equals the shape count, shape i is paired
                    // with the existing _Regions[i] instead of creating a new region.
                    if (this._Regions.Count == _shapes.Count)
                        bFirstRegion = false;

                    for (int index = 0; index < _shapes.Count; ++index)
                    {
                        var element = _shapes[index];
                        if (null != element)
                        {
                            NGLUVectorRegion region = null;

                            var regionIDAttr = element.GetAttribute("fill");

                            if (bFirstRegion)
                            {
                                // first RegionAdded!
                                region = new NGLUVectorRegion(LayoutStyle);
                            }
                            else
                            {
                                region = _Regions[index] as NGLUVectorRegion;
                            }

                            if (null != region)
                            {
                                // The element and the region get the same id, for example "2" for
                                // the third shape, so ShiftAndScale and ShiftLR can match them
                                // later.
                                element.SetAttribute("RegionID", regionID.ToString());
                                region.SvgElement = element;
                                region.RegionID = regionID.ToString();
                                region.SetRegionDimensions();

                                if (bFirstRegion)
                                {
                                    _Regions.Add(region);
                                }

                                ++regionID;
                            }


                        }
                    }
                }

                // Shapes are fitted with the same resolution and side that the load used.
                _svgDoc = _SvgDocument as SvgDocument;
                ShiftAndScale(resolution, IsLeft);
            }
        }

        /// <summary>
        /// Casts every region to NGLUVectorRegion, so any region of another type makes this throw
        /// InvalidCastException.
        /// </summary>
        void CleanRegionGraphicShapes()
        {
            foreach (var region in this._Regions)
            {
                ((NGLUVectorRegion)region).SvgGraphicShapes.Clear();
            }
        }

        bool CheckElementForMask(System.Xml.XmlNode element)
        {
            var elementIsMaskOrLayout = false;

            if (null != element)
            {
                //check if the element as an id if contains image#
                if (null != element.Attributes)
                {
                    //both for mask and printlayout svg 
                    if (null != element.Attributes["id"] && element.Attributes["id"].Value.Contains("image#"))
                    {
                        elementIsMaskOrLayout = true;
                    }
                }

                // it's not a mask, but its parent might be
                // recursive check up the tree!
                if (!elementIsMaskOrLayout && null != element.ParentNode)
                {
                    if (element.ParentNode.Name.CompareTo("mask") == 0)
                    {
                        elementIsMaskOrLayout = true;
                    }
                    else
                    {
                        elementIsMaskOrLayout = CheckElementForMask(element.ParentNode);
                    }

                }
            }

            return elementIsMaskOrLayout;
        }

        /// <summary>
        /// Does nothing unless both regions and shapes exist. The working area in page units is
        /// multiplied by the resolution and divided by the shapes' pixel bounding box, and the
        /// smaller ratio is used so the aspect ratio is kept. For example, a working area of 7 x 10
        /// at 300 gives 2100 x 3000 pixels; a 1000 x 2000 box then gives 2.1 and 1.5, so the scale
        /// is 1.5.
        /// </summary>
        public void ShiftAndScale(double resolution = 300.0, bool IsLeft = false)
        {
            if (null != _Regions && 0 < _Regions.Count && null != _shapes && 0 < _shapes.Count)
            {
                var pixelres = (float)resolution;
                var workingwidth = this._PageWidth - (this.MarginLeft + this.MarginRight) - this.Margin;
                var workingheight = this._PageHeight - (this.MarginTop + this.MarginBottom);
                bool bScaled = false;
                // get the overall bounding box of all the (known typed) objects
                RectangleF bbox = GetUnrotatedBoundingSvgRect(_shapes);
                double widthScale = (workingwidth * resolution) / bbox.Width;
                double heightScale = (workingheight * resolution) / bbox.Height;
                double scale = 1.0;
                if (widthScale < heightScale)
                {
                    scale = widthScale;
                }
                else
                {
                    scale = heightScale;
                }

                // A scale with magnitude 0.005 or less skips the scaling pass, although the shapes
                // are still centred.
                if (0.005 < Math.Abs(scale) && _shapes.Count > 0)
                {
                    for (var index = 0; index < _shapes.Count; ++index)
                    {
                        var element = _shapes[index];
                        bScaled = false;
                        NGLUVectorRegion vr = null;

                        // A shape whose "RegionID" attribute matches a region is scaled through
                        // that region; any other shape is scaled on its own by AdjustElementScale.
                        for (var r = 0; r < _Regions.Count; ++r)
                        {
                            //NOTE: - masks don't have regionID's, so they'll fail this check anyway
                            if (element.Attributes["RegionID"] != null)
                            {
                                vr = _Regions[r] as NGLUVectorRegion;
                                if (null != vr && vr.RegionID == element.Attributes["RegionID"].Value)
                                {
                                    // do this separately, as oppose to the only other call (in AdjustElementScale), because we
                                    // know the region for a fact so we can skip the calls to set the attributes AND calling our get rect params
                                    vr.AdjustScale(scale);
                                    bScaled = true;
                                    break;
                                }
                            }
                        }
                        // we know it is NOT a region (and therefore not a mask shape), but its parent might be
                        if (!bScaled)
                        {
                            // no id and isn't a mask shape, need to adjust scale
                            if (element.ParentNode.Name == null || element.ParentNode.Name.CompareTo("mask") != 0 || !element.Id.Contains("image#"))
                            {
                                AdjustElementScale(element, scale);
                            }
                        }
                    }
                }


                // recalculate the bounding box after the scale, since that takes effect on the out of center transforms
                // versus the firstpass is to get a percentage to fit it on the canvas
                bbox = GetUnrotatedBoundingSvgRect(_shapes);

                // get the page rectangle, all measurements are from 0,0 in the upper left
                Roi pageRect = new Roi(MarginLeft, MarginTop, CanvasWidth - MarginLeft - MarginRight, CanvasHeight - MarginTop - MarginBottom);

                // we know the bounding box was built up of measurements in pixels (since the render resolution was multiplied by it)
                // so we know we're going to be fine dividing by the pixelres
                RectangleF fitRect = new RectangleF(bbox.X / pixelres, bbox.Y / pixelres, bbox.Width / pixelres, bbox.Height / pixelres);
                // These targets are offsets, not positions. For example, a page rectangle at X 0.5
                // and 7 wide has its centre at 4.0; a fitted box at X 1 and 5 wide has its centre
                // at 3.5; the shift is then (4.0 - 3.5) * 300 = 150 pixels.
                double bboxCenterX = fitRect.X + (fitRect.Width / 2.0);
                double canvasCenterX;
                double targetCenterXpixel = 0.0;
                double targetCenterYpixel = 0.0;

                canvasCenterX = pageRect.XLoc + (pageRect.Width / 2.0);
                targetCenterXpixel = (canvasCenterX - bboxCenterX) * pixelres;  // need in xml/pixels for actual use

                if (IsLeft)
                {
                    // The left side adds Margin to the offset; with Margin 0.25 the example above
                    // becomes (4.0 - 3.5 + 0.25) * 300 = 225 pixels.
                    targetCenterXpixel = (canvasCenterX - bboxCenterX + this.Margin) * pixelres;  // need in xml/pixels for actual use
                }
                double bboxCenterY = fitRect.Y + (fitRect.Height / 2.0);
                double canvasCenterY;

                canvasCenterY = pageRect.YLoc + (pageRect.Height / 2.0);
                targetCenterYpixel = (canvasCenterY - bboxCenterY) * pixelres;  // need in xml/pixels for actual use

                // (Re)move the elements, cannot call RemoveShiftElement(element, xmove, ymove) because it is not a region (and hence the parent contains the mask when the removeelement was already called)
                for (var index = 0; index < _shapes.Count; ++index)
                {
                    var element = _shapes[index];
                    bScaled = false;
                    NGLUVectorRegion vr = null;
                    for (var r = 0; r < _Regions.Count; ++r)
                    {
                        //NOTE: - masks don't have regionID's, so they'll fail this check anyway
                        if (element.Attributes["RegionID"] != null)
                        {
                            vr = _Regions[r] as NGLUVectorRegion;
                            if (null != vr && vr.RegionID == element.Attributes["RegionID"].Value)
                            {
                                // do this separately, as oppose to the only other call (in ShiftElement), because we
                                // know the region for a fact so we can skip the calls to set the attributes AND calling our get rect params
                                vr.ShiftRegion(targetCenterXpixel, targetCenterYpixel);

                                // After the move, the image placement attributes are copied from
                                // the region's moved hole attributes so the image follows its
                                // hole.
                                vr.SetAttribute("ImageLayoutWidth", vr.GetAttribute("RegionWidth"));
                                vr.SetAttribute("ImageLayoutHeight", vr.GetAttribute("RegionHeight"));
                                vr.SetAttribute("ImageLayoutXloc", vr.GetAttribute("RegionXloc"));
                                vr.SetAttribute("ImageLayoutYloc", vr.GetAttribute("RegionYloc"));

                                bScaled = true;
                                break;
                            }
                        }
                    }
                    // we know it is NOT a region (and therefore not a mask shape), but its parent might be
                    if (!bScaled)
                    {
                        // no id and isn't a mask shape, need to adjust scale
                        if (element.ParentNode.Name == null || element.ParentNode.Name.CompareTo("mask") != 0 || !element.Id.Contains("image#"))
                        {
                            ShiftElement(element, targetCenterXpixel, targetCenterYpixel);
                        }
                    }
                }

                //recalculate the bounding box after the shift in position
                bbox = GetUnrotatedBoundingSvgRect(_shapes);

                // separate out regions from anything belonging to the mask graphic only
                List<SvgElement> prevMaskElements = null;
                // Regrouping after the move starts from empty per-region lists, in the same way
                // Load does.
                CleanRegionGraphicShapes();

                for (int i = 0; i < _shapes.Count; ++i)
                {// loop through all shapes looking for "image#" shapes to take the ones before it and add them to the
                    // previous sharpvectors object
                    var element = _shapes[i];

                    // now update the xml from it's vector representation, because it will be saved to file next
                    var transformableElement = element as SvgTransformableElement;
                    if (null != transformableElement)
                    {
                        transformableElement.UpdateAttributes();
                    }

                    // A mask-tree shape matching a region receives the loose shapes collected
                    // before it, as in Load.
                    if (CheckElementForMask(element))
                    {
                        //when the element id is image#, it's the container for all these elements after it until the next image#. It needs to be
                        //added to the same region as the ones after it.
                        foreach (NGLUVectorRegion region in _Regions)
                        {
                            if (element.Attributes["id"] != null && element.Attributes["id"].Value.CompareTo(region.SvgElement.Attributes["id"].Value) == 0 && null != prevMaskElements)
                            {
                                for (int j = 0; j < prevMaskElements.Count; ++j)
                                {
                                    SvgElement e = prevMaskElements[j];
                                    region.SafeAddSvgGraphicShapes(e);
                                }
                                prevMaskElements.Clear();
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (null == prevMaskElements)
                        {
                            prevMaskElements = new List<SvgElement>();
                        }
                        NGLUVectorRegion checker = new NGLUVectorRegion();
                        if (!checker.IsMaskShapeElement(element))
                        {
                            if (element.Attributes["id"] != null && element.Attributes["id"].Value.Contains("image#"))
                            {
                                foreach (NGLUVectorRegion region in _Regions)
                                {
                                    if (element.Attributes["id"].Value.CompareTo(region.SvgElement.Attributes["id"].Value) == 0)
                                    {
                                        for (int j = 0; j < prevMaskElements.Count; ++j)
                                        {
                                            region.SafeAddSvgGraphicShapes(element);
                                        }
                                        prevMaskElements.Clear();
                                    }

                                    region.SetRegionDimensions();
                                    region.GetBoundingRect();


                                    NGLUVectorRegion newRegion = new NGLUVectorRegion();
                                    newRegion.SvgElement = element;
                                    newRegion.SetRegionDimensions();
                                    newRegion.GetBoundingRect();

                                }

                            }
                            else
                            {
                                // no id or "id" doesn't contain "image#"
                                // don't know what to do with it, still it needs to be added to the next "image#" shape
                                if (null != prevMaskElements)
                                {
                                    prevMaskElements.Add(element);
                                }
                            }
                        }
                    }
                }

                //move remaining non-image# shapes to the first image region to make sure they're represented somewhere
                if (null != prevMaskElements && 0 < prevMaskElements.Count && null != _Regions && 0 < _Regions.Count)
                {
                    NGLUVectorRegion r = _Regions[0] as NGLUVectorRegion;
                    if (null != r)
                    {
                        for (int i = 0; i < prevMaskElements.Count; ++i)
                        {
                            var e = prevMaskElements[i];
                            if (null == e.Attributes["RegionID"])
                            {
                                r.SafeAddSvgGraphicShapes(e);
                            }
                        }
                    }
                }

                // Writes the canvas size into the document. The serialized XML is cached in
                // _svgLayout only when the document has a base URI.
                var localxmldoc = _SvgDocument as XmlDocument;
                if (null != localxmldoc)
                {
                    SvgDocument newdoc = _SvgDocument as SvgDocument;
                    if (null != newdoc)
                    {
                        newdoc.SaveCanvasSizeToDoc();
                    }
                    if (!string.IsNullOrEmpty(localxmldoc.BaseURI))
                    {
                        _svgLayout = newdoc.InnerXml.Clone() as string;
                    }

                    _svgDoc = newdoc;
                }

            }
        }

        /// <summary>
        /// Returns the union of the rectangles reported by a scratch region for every non-mask
        /// shape; an empty list gives an all-zero rectangle. Example: union (10,10,100,50) with
        /// (0,20,200,20). The right edge 110 is less than 200, so the width becomes 190. X 10 is
        /// greater than 0, so the width becomes 200 and X becomes 0. Nothing changes vertically, so
        /// the result is (0,10,200,50).
        /// </summary>
        RectangleF GetUnrotatedBoundingSvgRect(List<SvgElement> _shapes)
        {
            var rect = new RectangleF(0, 0, 0, 0);
            NGLUVectorRegion svgRegion = new NGLUVectorRegion();
            for (var index = 0; index < _shapes.Count; ++index)
            {
                var element = _shapes[index];
                if (!svgRegion.IsMaskShapeElement(element))
                {
                    svgRegion.SvgElement = element;

                    // While the rectangle is still all zero, the next shape's rectangle is taken
                    // as it is instead of being merged.
                    if (rect.X == 0 && rect.Y == 0 && rect.Width == 0 && rect.Height == 0)
                    {
                        rect.X = (float)svgRegion.GetRegionXloc();
                        rect.Y = (float)svgRegion.GetRegionYloc();
                        rect.Width = (float)svgRegion.GetRegionWidth();
                        rect.Height = (float)svgRegion.GetRegionHeight();
                    }
                    else
                    {
                        var newbbox = new RectangleF((float)svgRegion.GetRegionXloc(),
                            (float)svgRegion.GetRegionYloc(),
                            (float)svgRegion.GetRegionWidth(),
                            (float)svgRegion.GetRegionHeight());
                        if (!rect.Contains(newbbox))
                        {
                            if (rect.X + rect.Width < newbbox.X + newbbox.Width) rect.Width = newbbox.X + newbbox.Width - rect.X;
                            if (rect.X > newbbox.X)
                            {
                                rect.Width = rect.X + rect.Width - newbbox.X;
                                rect.X = newbbox.X;
                            }

                            if (rect.Y + rect.Height < newbbox.Y + newbbox.Height)
                                rect.Height = newbbox.Y + newbbox.Height - rect.Y;
                            if (rect.Y > newbbox.Y)
                            {
                                rect.Height = rect.Y + rect.Height - newbbox.Y;
                                rect.Y = newbbox.Y;
                            }
                        }
                    }
                }
            }

            return rect;
        }

        /// <summary>
        /// Depth-first walk. A recognised shape is added and its children are not visited; any
        /// other node is searched further. A recognised node passed in directly is added after its
        /// children are searched, or on its own if it has no children.
        /// </summary>
        bool GetChildShapes(XmlNode parent, List<SvgElement> svgchildren)
        {
            bool isValid = false;
            if (null != parent)
            {
                if (0 < parent.ChildNodes.Count)
                {
                    foreach (XmlNode node in parent.ChildNodes)
                    {
                        if (node.NodeType == XmlNodeType.Element)
                        {
                            SvgElement svg = node as SvgElement;
                            if (null != svg && IsValidShape(svg))
                            {
                                svgchildren.Add(svg);
                            }
                            else
                            {
                                isValid = GetChildShapes(node, svgchildren);
                            }
                        }
                        else
                        {
                            isValid = GetChildShapes(node, svgchildren);
                        }
                    }

                    SvgElement parentsvg = parent as SvgElement;
                    if (null != parentsvg && IsValidShape(parentsvg))
                    {
                        svgchildren.Add(parentsvg);
                    }
                }
                else
                {
                    SvgElement svg = parent as SvgElement;
                    if (null != svg && IsValidShape(svg))
                    {
                        svgchildren.Add(svg);
                    }
                }

            }
            return isValid;
        }

        /// <summary>
        /// Only rect, circle, ellipse, path, polygon and line elements count as shapes; the name
        /// comparison is exact and case-sensitive.
        /// </summary>
        bool IsValidShape(SvgElement element)
        {
            bool isValid = false;
            if (null != element)
            {
                var name = element.Name;
                if (name == "rect" || name == "circle" || name == "ellipse" || name == "path" || name == "polygon" || name == "line")
                {
                    isValid = true;
                }
            }
            return isValid;
        }

        /// <summary>
        /// Sorts the regions, links each one with the image it already holds, and scores each pair
        /// with the plugins. When the holes' aspect ratios differ, it swaps pairs greedily. Finally
        /// it sets HoleFitnessScore to the summed plugin scores and FitnessScore to an area total
        /// plus ScoreBoost. Returns true only when the swap pass ran.
        /// </summary>
        public override bool ScoreLayout(List<NGLUAlgorithm.PluginData> plugins)
        {
            bool AnyImageChanged = false;

            double runningScore = 0;

            // Sort the region, to make sure region has the correct order group
            // and check Regions are being "Destructive Copies"
            this._Regions.Sort(new NGLURegionIdComparer());

            // Load the Images in the layout
            var imagesandtextboxes = new List<Tuple<NGLUImage, List<NGLUTextBox>>>();

            // Images are read from the regions before any relinking, so after sorting, region i
            // starts with the image it already had.
            for (var i = 0; i < GetNumberOfRegions(); i++)
            {
                var region = InternalGetRegion(i);
                imagesandtextboxes.Add(new Tuple<NGLUImage, List<NGLUTextBox>>(region.GetMyObject() as NGLUImage, region.GetMyTextBoxes()));
            }
            double minratio = 0;
            double maxratio = 0;
            // Assign the Holes to the objects
            for (var i = 0; i < GetNumberOfRegions(); i++)
            {
                var hole = InternalGetRegion(i);

                var image = imagesandtextboxes[i].Item1;
                image.FitnessScore = 0;

                //Images Zero to End
                //Holes Zero to End
                //Kind of Dumb Initial Solution
                //Enough to start to getting a solution


                hole.SetMyObject(image);
                image.SetMyObject(hole);
                if (hole.HasAttribute("RegionWidth") && hole.HasAttribute("RegionHeight"))
                {
                    var holewidth = (double)(hole.GetAttribute("RegionWidth"));
                    var holeheight = (double)(hole.GetAttribute("RegionHeight"));
                    // Zero marks the ratio as unset. For example, holes of 4 x 3 and 2 x 3 give
                    // ratios 1.333 and 0.667, a spread of 0.667; the swap pass runs only when the
                    // spread is above 0.01.
                    if (0 == minratio) minratio = holewidth / holeheight;
                    if (0 == maxratio) maxratio = holewidth / holeheight;
                    if (minratio > holewidth / holeheight) minratio = holewidth / holeheight;
                    if (maxratio < holewidth / holeheight) maxratio = holewidth / holeheight;
                }
            }
            double absMaxratio = Math.Abs(maxratio - minratio);
            for (var i = 0; i < _Regions.Count; i++)
            {
                var region = _Regions[i];
                var image = region.GetMyObject() as NGLUImage;
                // Scored with bKeepScore false, so these are trial scores for the starting
                // assignment.
                image.FitnessScore = PerformMeasurement(image, null, region, plugins, false);
            }

            if (absMaxratio > 0.01)
            {

                for (var i = 0; i < _Regions.Count; i++)
                {
                    var region1 = _Regions[i];
                    var image1 = region1.GetMyObject() as NGLUImage;

                    image1.FitnessScore = PerformMeasurement(image1, null, region1, plugins, false);

                    // For each other image, both swapped pairings are scored. If their sum beats
                    // the current sum, both links are swapped and rescored with bKeepScore true,
                    // the page totals are refreshed, and the page is output.
                    for (var i2 = 0; i2 < _Regions.Count; i2++)
                    {
                        var image2 = _Regions[i2].GetMyObject() as NGLUImage;
                        if (image1 != image2)
                        {
                            var region2 = image2.GetMyObject() as NGLURegion;

                            var swapscore1 = PerformMeasurement(image2, null, region1, plugins, false);
                            var swapscore2 = PerformMeasurement(image1, null, region2, plugins, false);

                            if ((image1.FitnessScore + image2.FitnessScore) < (swapscore2 + swapscore1))
                            {
                                region1.SetMyObject(image2);
                                image2.SetMyObject(region1);
                                swapscore1 = PerformMeasurement(image2, null, region1, plugins, true);
                                region2.SetMyObject(image1);
                                image1.SetMyObject(region2);
                                swapscore2 = PerformMeasurement(image1, null, region2, plugins, true);
                                image1.FitnessScore = swapscore2;
                                image2.FitnessScore = swapscore1;

                                // image1 is read again from region1 so that the comparisons that
                                // follow use the image now placed there.
                                image1 = region1.GetMyObject() as NGLUImage;


                                runningScore = 0;
                                for (var i3 = 0; i3 < _Regions.Count; i3++)
                                {
                                    var image3 = _Regions[i3].GetMyObject() as NGLUImage;
                                    runningScore += image3.FitnessScore;
                                }
                                HoleFitnessScore = runningScore;



                                FitnessScore = runningScore;
                                outputPage(this);
                            }

                        }
                    }
                    // Set once each outer pass finishes, whether or not any swap happened.
                    AnyImageChanged = true;
                }
            }


            runningScore = 0;

            double imgRunningArea = 0;
            double maskWidth = 0;
            double imgArea = 0;

            for (var i = 0; i < _Regions.Count; i++)
            {
                var region = _Regions[i];
                if (region.HasAttribute("ImageLayoutWidth") && region.HasAttribute("ImageLayoutHeight"))
                {
                    // Rectangle area of the hole, for example 100 x 50 = 5000.
                    imgArea = (((double)region.GetAttribute("RegionWidth")) * ((double)region.GetAttribute("RegionHeight")));
                }
                var image = region.GetMyObject() as NGLUImage;
                runningScore += image.FitnessScore;

                var vector = _Regions[i] as NGLUVectorRegion;
                if (null != vector)
                {
                    var svgnode = vector.SvgElement as SvgPathElement;
                    if (null != svgnode)
                    {
                        maskWidth = vector.GetSvgArea();
                        // For a path hole, an area more than twice the rectangle's is capped at
                        // the rectangle: 12000 > 10000 adds 5000. Otherwise the two are averaged:
                        // an area of 8000 adds (5000 + 8000) / 2 = 6500.
                        if (imgArea * 2 < maskWidth)
                        {
                            imgRunningArea += imgArea;
                        }
                        else
                        {
                            imgRunningArea += (imgArea + maskWidth) / 2;
                        }
                    }
                    else
                    {
                        imgRunningArea += vector.GetSvgArea();
                    }
                    var region1 = vector.SvgElement;

                    // Keeps the region's current SVG markup as an attribute so it travels with the
                    // region's other attributes.
                    vector.SetAttribute("SVG.OuterXml", region1.OuterXml);
                }
                else
                {
                    Log.LogErr("NGLUBaseLayout.Load() - if (null == vector) failed, region is NOT a NGLUVectorRegion!");
                }

            }

            HoleFitnessScore = runningScore;


            // The final FitnessScore is based on area and replaces the plugin totals set during
            // swapping; those totals remain in HoleFitnessScore.
            FitnessScore = imgRunningArea + ScoreBoost;
            runningScore = 0;
            outputPage(this);
            return AnyImageChanged;
        }


        // This call always scores the entire page, never 1-image changes
        public double PerformMeasurement(INGLUImage ngluImage, List<NGLUTextBox> ngluTextBoxList, INGLURegion ngluHole,
                                                List<NGLUAlgorithm.PluginData> plugins, bool bKeepScore)
        {
            double fitnessScore = 0;

            // Starts at index 1 and steps by 2, so only entries at odd positions are summed; with
            // five plugins, indices 1 and 3 are used. A null entry is skipped, and bKeepScore is
            // passed through to each plugin unchanged.
            for (int j = 1; j < plugins.Count(); j += 2)
            {
                var pluginData = plugins[j];
                if (null != pluginData)
                {
                    var plugin = pluginData.pluginInstance as INGLUMeasureFitPlugin;
                    fitnessScore += plugin.PerformMeasurement(ngluImage, ngluTextBoxList, ngluHole, bKeepScore);
                }
            }

            return fitnessScore;
        }

        public override void CalculateScore()
        {
        }

        // IsLeftMargin and SuperGlue are changed by the Layout Engine
        public override void CalculateImageSize(bool IsLeftMargin, bool SuperGlue = true)
        {
            if (null == _accessLock)
            {
                _accessLock = new Object();
            }

            lock (_accessLock)
            {
                // Just get the "Whole" doc right
                if (!String.IsNullOrEmpty(Url) && null == _SvgDocument && null == _SvgWindow)
                {
                    this.Load(Url, IsLeftMargin);

                    return;
                }

                // Shift it to the right side or left side
                this.ShiftLR(300.0, IsLeftMargin);
            }

        }

        /// <summary>
        /// Acts only when the side changes and Margin is non-zero. It re-centres the shapes on the
        /// page without scaling; the left side adds Margin to the horizontal offset. Because the
        /// full centring offset is recomputed, shapes that are already centred move by 0 for the
        /// right side and by Margin * 300 for the left, for example 75 pixels when Margin is 0.25.
        /// </summary>
        private void ShiftLR(double resolution, bool bLeft)
        {
            //Just shifting it, so if it is already the right shift, do nothing.
            if (this.IsLeft != bLeft && null != this._Regions && 0 < this._Regions.Count && null != this._shapes && 0 < this._shapes.Count && 0 != this.Margin)
            {
                this.IsLeft = bLeft;
                var pixelres = (float)resolution;
                bool bShifted = false;
                // get the overall bounding box of all the (known typed) objects
                var bbox = this.GetUnrotatedBoundingSvgRect(this._shapes);

                // get the page rectangle, all measurements are from 0,0 in the upper left
                var pageRect = new Roi(this.MarginLeft, this.MarginTop, this.CanvasWidth - this.MarginLeft - this.MarginRight, this.CanvasHeight - this.MarginTop - this.MarginBottom);

                // we know the bounding box was built up of measurements in pixels (since the render resolution was multiplied by it)
                // so we know we're going to be fine dividing by the pixelres
                var fitRect = new RectangleF(bbox.X / pixelres, bbox.Y / pixelres, bbox.Width / pixelres, bbox.Height / pixelres);
                var bboxCenterX = fitRect.X + (fitRect.Width / 2.0);
                var canvasCenterX = pageRect.XLoc + (pageRect.Width / 2.0);
                var targetCenterX = (canvasCenterX - bboxCenterX) * pixelres;  // need in xml/pixels for actual use

                if (this.IsLeft)
                {
                    targetCenterX = (canvasCenterX - bboxCenterX + this.Margin) * pixelres;  // need in xml/pixels for actual use
                }
                var bboxCenterY = fitRect.Y + (fitRect.Height / 2.0);
                var canvasCenterY = pageRect.YLoc + (pageRect.Height / 2.0);
                var targetCenterY = (canvasCenterY - bboxCenterY) * pixelres;  // need in xml/pixels for actual use

                // (Re)move the elements, cannot call RemoveShiftElement(element, xmove, ymove) because it is not a region (and hence the parent contains the mask when the removeelement was already called)
                for (var index = 0; index < _shapes.Count; ++index)
                {
                    var element = _shapes[index];
                    bShifted = false;
                    NGLUVectorRegion vr = null;
                    for (var r = 0; r < _Regions.Count; ++r)
                    {
                        //NOTE: - masks don't have regionID's, so they'll fail this check anyway
                        if (element.Attributes["RegionID"] != null)
                        {
                            vr = _Regions[r] as NGLUVectorRegion;
                            if (null != vr && vr.RegionID == element.Attributes["RegionID"].Value)
                            {
                                // do this separately, as oppose to the only other call (in ShiftElement), because we
                                // know the region for a fact so we can skip the calls to set the attributes AND calling our get rect params
                                vr.ShiftRegion(targetCenterX, targetCenterY);

                                // The image placement attributes follow the moved hole, just as in
                                // ShiftAndScale.
                                vr.SetAttribute("ImageLayoutWidth", vr.GetAttribute("RegionWidth"));
                                vr.SetAttribute("ImageLayoutHeight", vr.GetAttribute("RegionHeight"));
                                vr.SetAttribute("ImageLayoutXloc", vr.GetAttribute("RegionXloc"));
                                vr.SetAttribute("ImageLayoutYloc", vr.GetAttribute("RegionYloc"));
                                bShifted = true;
                                break;
                            }
                        }
                    }
                    // we know it is NOT a region (and therefore not a mask shape), but its parent might be
                    if (!bShifted)
                    {
                        // no id and isn't a mask shape, need to adjust scale
                        if (element.ParentNode.Name == null || element.ParentNode.Name.CompareTo("mask") != 0 || !element.Id.Contains("image#"))
                        {
                            this.ShiftElement(element, targetCenterX, targetCenterY);
                        }
                    }
                }

                // recalculate the bounding box after the shift in position
                bbox = this.GetUnrotatedBoundingSvgRect(this._shapes);

                // now update the xml from it's vector representation, because it will be saved to file next
                for (var index = 0; index < _shapes.Count; ++index)
                {
                    // Writes each shape's vector state back into its XML attributes before the
                    // document is serialized below.
                    XmlNode node = _shapes[index] as XmlNode;
                    SvgTransformableElement transformableElement = node as SvgTransformableElement;
                    if (null != transformableElement)
                    {
                        transformableElement.UpdateAttributes();
                    }
                }

                // Same write-back as at the end of ShiftAndScale: the canvas size is saved, and
                // the XML is cached only for a document with a base URI.
                var localxmldoc = _SvgDocument as XmlDocument;
                if (null != localxmldoc)
                {
                    SvgDocument newdoc = _SvgDocument as SvgDocument;
                    if (null != newdoc)
                    {
                        newdoc.SaveCanvasSizeToDoc();
                    }
                    if (!string.IsNullOrEmpty(localxmldoc.BaseURI))
                    {
                        this._svgLayout = newdoc.InnerXml.Clone() as string;
                    }

                    _svgDoc = newdoc;
                }

            }
        }

        /// <summary>
        /// IsLeft is set before loading, so any later ShiftLR compares against this side. After the
        /// first load, shapes are rescaled only for resolutions below 300; at 300 or above this
        /// call leaves them unchanged.
        /// </summary>
        public override void CalculateImageSizeScale(bool IsLeftMargin, double resolution)
        {
            if (null == _accessLock)
            {
                _accessLock = new Object();
            }

            lock (_accessLock)
            {
                this.IsLeft = IsLeftMargin;
                // Just get the "Whole" doc right
                if (!String.IsNullOrEmpty(Url) && null == _SvgDocument && null == _SvgWindow)
                {
                    this.Load(Url, IsLeftMargin);

                    return;
                }

                if (resolution < 300)
                {
                    // Scale it, and shift it to the right side or left side
                    this.ShiftAndScale(resolution, IsLeftMargin);
                }
            }

        }

        /// <summary>
        /// Gives region i a copy of images[i], so images needs at least as many entries as there
        /// are regions. A region whose text box list is missing gets an empty list. IsText becomes
        /// true as soon as any box is copied, and each copy is linked both ways with its region.
        /// </summary>
        public void AddImages(List<NGLUImage> images, List<List<NGLUTextBox>> textBoxes)
        {
            if (null != images)
            {
                for (var i = 0; i < this._Regions.Count; ++i)
                {
                    NGLUImage image = new NGLUImage(images[i]);
                    List<NGLUTextBox> boxes = null;
                    if (null != textBoxes && i < textBoxes.Count)
                    {
                        boxes = textBoxes[i];
                    }
                    else
                    {
                        boxes = new List<NGLUTextBox>();
                    }
                    List<NGLUTextBox> newBoxes = new List<NGLUTextBox>();

                    for (int j = 0; j < boxes.Count; ++j)
                    {
                        IsText = true;
                        NGLUTextBox box = new NGLUTextBox(boxes[j]);
                        box.SetMyObject(_Regions[i]);

                        newBoxes.Add(box);
                    }

                    _Regions[i].SetMyObject(image);
                    image.SetMyObject(_Regions[i]);
                    _Regions[i].SetMyTextBoxes(newBoxes);
                    for (int j = 0; j < newBoxes.Count; ++j)
                    {
                        newBoxes[j].SetMyObject(_Regions[i]);
                    }
                }

                // Find the region whose image has no edits object and move it to the middle of the list
                NGLURegion middleItem = null;

                // Moves the first region whose image has no edits object to the middle. With 5
                // regions, removing it leaves 4, and it is reinserted at index floor(4 / 2) = 2.
                for (var i = 0; i < this._Regions.Count; ++i)
                {
                    // Cast to Interface to keep the code more generic
                    var image = this._Regions[i].GetMyObject() as INGLUImage;

                    if (null != image && image.ImageEditsObj == null)
                    {
                        middleItem = this._Regions[i];

                        // Remove it for now
                        this._Regions.Remove(middleItem);
                        break;
                    }
                }

                // We have found the middle item, now add it back into the middle of the list
                if (null != middleItem)
                {
                    var middle = this._Regions.Count / 2.0;

                    this._Regions.Insert(((int)Math.Floor(middle)), middleItem);
                }

                // Reset the regionID values to their current order.  
                for (var i = 0; i < this._Regions.Count; ++i)
                {
                    // The "RegionID" attribute is reset to the region's new index. The RegionID
                    // property is filled from RegionIdSeed only when empty, but the seed advances
                    // on every pass; for example, with seed 10 and three regions of which only the
                    // second is empty, that region gets "11" and the seed ends at 13.
                    this._Regions[i].SetAttribute("RegionID", (double)i);
                    // rebuild and fix the region ids to match the region indicies
                    if (String.IsNullOrEmpty(this._Regions[i].RegionID))
                    {
                        this._Regions[i].RegionID = RegionIdSeed.ToString();
                    }
                    ++RegionIdSeed;
                }
            }
        }


        /// <summary>
        /// Dispatches on the element name to the matching SetSvgScale overload of a scratch region.
        /// Any other name, such as g or text, returns false and leaves the element unchanged.
        /// </summary>
        public bool AdjustElementScale(SvgElement svgElement, double scale)
        {
            bool scaled = false;
            if (null != svgElement)
            {
                var region = new NGLUVectorRegion();

                if (!scaled)
                {
                    switch (svgElement.Name)
                    {
                        case "ellipse":
                            scaled = region.SetSvgScale(svgElement as SvgEllipseElement, scale);
                            break;
                        case "rect":
                            scaled = region.SetSvgScale(svgElement as SvgRectElement, scale);
                            break;
                        case "path":
                            scaled = region.SetSvgScale(svgElement as SvgPathElement, scale);
                            break;
                        case "circle":
                            scaled = region.SetSvgScale(svgElement as SvgCircleElement, scale);
                            break;
                        case "polyline":
                            scaled = region.SetSvgScale(svgElement as SvgPolylineElement, scale);
                            break;
                        case "polygon":
                            scaled = region.SetSvgScale(svgElement as SvgPolygonElement, scale);
                            break;
                        case "line":
                            scaled = region.SetSvgScale(svgElement as SvgLineElement, scale);
                            break;
                        default:
                            break;
                    }
                }
            }
            return scaled;// on success, the xml of the graphicshape is changed
        }

        public void SaveSVGLayoutToFolder(string reason = "")
        {
        }
    }
}
