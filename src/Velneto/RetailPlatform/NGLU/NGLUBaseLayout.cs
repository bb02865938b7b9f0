using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Styles;
using SharpVectors.Dom.Svg;

namespace Velneto.RetailPlatform.NGLU
{
    /// <summary>
    /// The base of the NGLU page layouts (template, tile, hybrid, composite and SVG layouts): a page (inches) with its
    /// margins and gutters, the regions of the page and the images placed in them, the layout's style and score.
    /// Region and image sizes are kept as attributes in inches (RegionXloc/Yloc/Width/Height, ImageLayoutXloc/Yloc/
    /// Width/Height, ImageWidth/ImageHeight of the image in pixels); the subclasses lay the regions out.
    /// </summary>
    [Serializable]
    public class NGLUBaseLayout : NGLUObject, INGLUPageLayout
    {
        protected const int DPI_300 = 300;

        protected List<NGLURegion> _Regions = new List<NGLURegion>();
        protected ILayoutStyle _layoutStyle;
        protected double _PageWidth;
        protected double _PageHeight;
        protected double _CanvasWidth;
        protected double _CanvasHeight;
        protected double _MarginLeft;
        protected double _MarginTop;
        protected double _MarginRight;
        protected double _MarginBottom;
        protected bool _bUseCompositeMargin;
        protected double _marginDiff;
        protected double _FitnessScore;

        [NonSerialized]
        private Graphics _screenGfx;

        // the SVG layouts' document (an SVG layout template loaded into a window), its shapes and CSS classes
        [NonSerialized]
        protected NGLUSvgWindow _SvgWindow;
        [NonSerialized]
        protected SvgDocument _SvgDocument;
        [NonSerialized]
        protected SvgDocument _svgDoc;
        protected string _svgLayout;
        [NonSerialized]
        protected List<SvgElement> _shapes;
        protected Dictionary<string, Dictionary<string, string>> _styleDict;
        [NonSerialized]
        protected object _accessLock = new object();

        /// <summary>The file of the layout's SVG template</summary>
        public string Url { get; set; }

        public NGLUBaseLayout()
        {
            HasMargin = true;
            Gutter = double.NaN;
            HorizontalGutter = double.NaN;
            VerticalGutter = double.NaN;
        }

        #region Page, margins and gutters

        /// <summary>The regions of the layout</summary>
        public List<NGLURegion> GetRegions
        {
            get { return _Regions; }
        }

        public string Title { get; set; }

        public string FilterName { get; set; }

        public int ScoreBoost { get; set; }

        public virtual double FitnessScore
        {
            get { return _FitnessScore; }
            set { _FitnessScore = value; }
        }

        /// <summary>The summed fitness score of the images in their regions</summary>
        public double HoleFitnessScore { get; set; }

        public double PageWidth
        {
            get { return _PageWidth; }
            set { _PageWidth = value; UpdateCanvas(); }
        }

        public double PageHeight
        {
            get { return _PageHeight; }
            set { _PageHeight = value; UpdateCanvas(); }
        }

        /// <summary>The width of the page within the margins</summary>
        public double CanvasWidth
        {
            get { return _CanvasWidth; }
        }

        /// <summary>The height of the page within the margins</summary>
        public double CanvasHeight
        {
            get { return _CanvasHeight; }
        }

        /// <summary>The binding margin (the page's inner side)</summary>
        public double Margin { get; set; }

        public bool HasMargin { get; set; }

        public double MarginLeft
        {
            get { return _MarginLeft; }
        }

        public double MarginTop
        {
            get { return _MarginTop; }
        }

        public double MarginRight
        {
            get { return _MarginRight; }
        }

        public double MarginBottom
        {
            get { return _MarginBottom; }
        }

        /// <summary>The gutter between regions (NaN: the layout's own)</summary>
        public double Gutter { get; set; }

        public double HorizontalGutter { get; set; }

        public double VerticalGutter { get; set; }

        public bool IsLeft { get; set; }

        public bool IsText { get; set; }

        public virtual bool IsSuperGlued { get; set; }

        /// <summary>The regions keep the places the template gives them</summary>
        public bool IsFixed { get; set; }

        public bool IsSinglePageProduct { get; set; }

        public bool IsFullSpread { get; set; }

        public bool OptimizeArea { get; set; }

        public bool UseNonStyleMarginsOnlyForLayoutRegions { get; set; }

        /// <summary>The margins were given by a composite layout</summary>
        public bool UseCompositeMargin
        {
            get { return _bUseCompositeMargin; }
        }

        /// <summary>The score rewards layouts whose regions differ from the canvas's aspect ratio less strictly</summary>
        public bool IsLayoutRegionAspectDiff { get; set; }

        /// <summary>The default layout margin is calculated from the page size</summary>
        public bool CalculateDefaultLayoutMargin { get; set; }

        /// <summary>The first id given to the regions a layout makes</summary>
        public int RegionIdSeed { get; set; }

        /// <summary>How a tile layout shuffles its images</summary>
        public int ShuffleParam { get; set; }

        public bool RandomTilt
        {
            get { return null != LayoutStyle && LayoutStyle.RandomTilt; }
        }

        public double RandomTiltStartRange
        {
            get { return null != LayoutStyle ? LayoutStyle.RandomTiltStartRange : 0.0; }
        }

        public double RandomTiltEndRange
        {
            get { return null != LayoutStyle ? LayoutStyle.RandomTiltEndRange : 0.0; }
        }

        /// <summary>The layout is mirrored left to right</summary>
        public bool MirrorHorizontal { get; set; }

        /// <summary>The layout is mirrored top to bottom</summary>
        public bool MirrorVertical { get; set; }

        /// <summary>A layout title's mirror part ("H", "V", "HV") mirrors it left to right</summary>
        public bool GetHorizontalMirror(string mirror)
        {
            return !string.IsNullOrEmpty(mirror) && mirror.ToUpperInvariant().Contains("H");
        }

        /// <summary>A layout title's mirror part ("H", "V", "HV") mirrors it top to bottom</summary>
        public bool GetVerticalMirror(string mirror)
        {
            return !string.IsNullOrEmpty(mirror) && mirror.ToUpperInvariant().Contains("V");
        }

        /// <summary>The page is at least twice as long as it is high (or high as it is wide)</summary>
        public bool IsPanoramicLayout
        {
            get { return 0.0 < _PageWidth && 0.0 < _PageHeight && 2.0 <= Math.Max(_PageWidth / _PageHeight, _PageHeight / _PageWidth); }
        }

        public bool IsLayoutLandscape
        {
            get { return _PageWidth >= _PageHeight; }
        }

        public double GetSmallerLayoutMargin
        {
            get { return Math.Min(Math.Min(_MarginLeft, _MarginRight), Math.Min(_MarginTop, _MarginBottom)); }
        }

        public double GetLargerLayoutMargin
        {
            get { return Math.Max(Math.Max(_MarginLeft, _MarginRight), Math.Max(_MarginTop, _MarginBottom)); }
        }

        public bool SupportsCaptions
        {
            get { return null == LayoutStyle || LayoutStyle.SupportsCaption; }
        }

        /// <summary>A screen graphics to measure caption text with</summary>
        protected Graphics ScreenGfx
        {
            get
            {
                if (null == _screenGfx)
                {
                    _screenGfx = Graphics.FromImage(new Bitmap(1, 1));
                }
                return _screenGfx;
            }
        }

        public virtual void SetPageSize(double width, double height)
        {
            _PageWidth = width;
            _PageHeight = height;
            UpdateCanvas();
        }

        public void SetPageSize(NGLUCanvas canvas)
        {
            SetPageSize((double)canvas.Width, (double)canvas.Height);
        }

        public void SetLayoutMargin(double left, double top, double right, double bottom, bool bUseCompositeMargin = false)
        {
            _MarginLeft = left;
            _MarginTop = top;
            _MarginRight = right;
            _MarginBottom = bottom;
            _bUseCompositeMargin = bUseCompositeMargin;
            UpdateCanvas();
        }

        public void GetLayoutMargin(ref double left, ref double top, ref double right, ref double bottom)
        {
            left = _MarginLeft;
            top = _MarginTop;
            right = _MarginRight;
            bottom = _MarginBottom;
        }

        /// <summary>The margin difference of the binding side: the binding margin on a left page</summary>
        protected void CalculateMarginDifference(bool IsLeftMargin)
        {
            _marginDiff = IsLeftMargin && HasMargin ? Margin : 0.0;
        }

        /// <summary>The default layout margin: 3% of the page's shorter side</summary>
        protected void CalculateDefaultMargin(double width, double height)
        {
            double margin = Math.Min(width, height) * 0.03;
            SetLayoutMargin(margin, margin, margin, margin, _bUseCompositeMargin);
        }

        /// <summary>The default gutter: 2% of the canvas's shorter side</summary>
        protected double CalculateDefaultGutter()
        {
            return Math.Min(_CanvasWidth, _CanvasHeight) * 0.02;
        }

        /// <summary>The largest gutter of one side: half of the default gutter</summary>
        protected double CalculateUpperGutter(double width, double height)
        {
            return Math.Min(width, height) * 0.02 / 2.0;
        }

        private void UpdateCanvas()
        {
            _CanvasWidth = Math.Max(0.0, _PageWidth - _MarginLeft - _MarginRight);
            _CanvasHeight = Math.Max(0.0, _PageHeight - _MarginTop - _MarginBottom);
        }

        #endregion

        #region Style

        public ILayoutStyle LayoutStyle
        {
            get { return _layoutStyle; }
            set { _layoutStyle = value; }
        }

        public new void SetLayoutStyle(ILayoutStyle style)
        {
            _layoutStyle = style;
        }

        /// <summary>A layout made without a style (the layouts of the first products)</summary>
        public bool IsLegacyLayoutStyle
        {
            get { return null == _layoutStyle; }
        }

        public bool IsBackgroundGraphicSupported
        {
            get { return null != _layoutStyle && _layoutStyle.HasBackgroundGraphics; }
        }

        public bool IsForegroundGraphicSupported
        {
            get { return null != _layoutStyle && _layoutStyle.HasForegroundGraphics; }
        }

        public bool IsMaskSupported
        {
            get { return false; }
        }

        /// <summary>Removes the sizes a style (tilt) left on the regions, so the template's sizes count again</summary>
        protected void RemoveStyleAttributes()
        {
            foreach (NGLURegion region in _Regions)
            {
                region.DeleteAttribute("ImageLayoutWidth");
                region.DeleteAttribute("ImageLayoutHeight");
                region.DeleteAttribute("ImageLayoutXloc");
                region.DeleteAttribute("ImageLayoutYloc");
                region.DeleteAttribute("ScaleFactor");
            }
        }

        #endregion

        #region Regions

        public int GetNumberOfRegions()
        {
            return _Regions.Count;
        }

        public NGLURegion GetRegion(int region)
        {
            return InternalGetRegion(region);
        }

        public INGLURegion GetRegionInterface(int region)
        {
            return InternalGetRegion(region);
        }

        protected NGLURegion InternalGetRegion(int region)
        {
            return (0 <= region && region < _Regions.Count) ? _Regions[region] : null;
        }

        /// <summary>
        /// Places each region's image in the region (ImageLayoutXloc/Yloc/Width/Height): the image keeps its aspect
        /// ratio, is as large as the region allows and is centred in it; the page's binding margin shifts it.
        /// A region without image sizes is filled.
        /// </summary>
        protected void InnerCalculateImageSize(bool IsLeftMargin)
        {
            CalculateMarginDifference(IsLeftMargin);
            foreach (NGLURegion region in _Regions)
            {
                double regionWidth = region.GetRegionWidth();
                double regionHeight = region.GetRegionHeight();
                double layoutWidth = regionWidth;
                double layoutHeight = regionHeight;
                double scale = 1.0;

                NGLUObject image = region.GetMyObject();
                if (null != image && image.HasAttribute("ImageWidth") && image.HasAttribute("ImageHeight"))
                {
                    double imageWidth = Convert.ToDouble(image.GetAttribute("ImageWidth"));
                    double imageHeight = Convert.ToDouble(image.GetAttribute("ImageHeight"));
                    if (0.0 < imageWidth && 0.0 < imageHeight && 0.0 < regionWidth && 0.0 < regionHeight)
                    {
                        scale = Math.Min(regionWidth / imageWidth, regionHeight / imageHeight);
                        layoutWidth = imageWidth * scale;
                        layoutHeight = imageHeight * scale;
                    }
                }

                region.SetAttribute("ImageLayoutWidth", layoutWidth);
                region.SetAttribute("ImageLayoutHeight", layoutHeight);
                region.SetAttribute("ImageLayoutXloc", _MarginLeft + _marginDiff + region.GetRegionXloc() + (regionWidth - layoutWidth) / 2.0);
                region.SetAttribute("ImageLayoutYloc", _MarginTop + region.GetRegionYloc() + (regionHeight - layoutHeight) / 2.0);
                region.SetAttribute("ScaleFactor", scale);
            }
        }

        /// <summary>Keeps the images within the page: an image past an edge is moved back inside it</summary>
        protected void AdjustEdges()
        {
            foreach (NGLURegion region in _Regions)
            {
                if (!region.HasAttribute("ImageLayoutXloc") || !region.HasAttribute("ImageLayoutWidth"))
                {
                    continue;
                }
                double x = (double)region.GetAttribute("ImageLayoutXloc");
                double y = (double)region.GetAttribute("ImageLayoutYloc");
                double w = (double)region.GetAttribute("ImageLayoutWidth");
                double h = (double)region.GetAttribute("ImageLayoutHeight");
                if (0.0 < _PageWidth)
                {
                    x = Math.Max(0.0, Math.Min(x, _PageWidth - w));
                }
                if (0.0 < _PageHeight)
                {
                    y = Math.Max(0.0, Math.Min(y, _PageHeight - h));
                }
                region.SetAttribute("ImageLayoutXloc", x);
                region.SetAttribute("ImageLayoutYloc", y);
            }
        }

        /// <summary>The rectangle that holds the regions (unrotated), in inches</summary>
        public RectangleF GetUnrotatedBoundingRect(List<NGLURegion> regions)
        {
            if (null == regions || 0 == regions.Count)
            {
                return RectangleF.Empty;
            }
            double left = double.MaxValue, top = double.MaxValue, right = double.MinValue, bottom = double.MinValue;
            foreach (NGLURegion region in regions)
            {
                left = Math.Min(left, region.GetRegionXloc());
                top = Math.Min(top, region.GetRegionYloc());
                right = Math.Max(right, region.GetRegionXloc() + region.GetRegionWidth());
                bottom = Math.Max(bottom, region.GetRegionYloc() + region.GetRegionHeight());
            }
            return new RectangleF((float)left, (float)top, (float)(right - left), (float)(bottom - top));
        }

        /// <summary>Mirrors the regions on the canvas, left to right and/or top to bottom</summary>
        protected void MirrorLayout(bool horizontal, bool vertical)
        {
            foreach (NGLURegion region in _Regions)
            {
                if (horizontal)
                {
                    region.SetAttribute("RegionXloc", _CanvasWidth - region.GetRegionXloc() - region.GetRegionWidth());
                }
                if (vertical)
                {
                    region.SetAttribute("RegionYloc", _CanvasHeight - region.GetRegionYloc() - region.GetRegionHeight());
                }
            }
        }

        /// <summary>The regions stacked in a random order (random overlap)</summary>
        protected List<NGLURegion> GetRandomRegions()
        {
            Random random = new Random();
            List<NGLURegion> regions = _Regions.OrderBy(r => random.Next()).ToList();
            SetZOrder(regions);
            return regions;
        }

        /// <summary>The regions stacked left to right, top to bottom (staggered overlap)</summary>
        protected List<NGLURegion> GetStaggeredRegions()
        {
            List<NGLURegion> regions = _Regions.OrderBy(r => r.GetRegionYloc()).ThenBy(r => r.GetRegionXloc()).ToList();
            SetZOrder(regions);
            return regions;
        }

        /// <summary>The regions stacked with those in the corners on top</summary>
        protected List<NGLURegion> GetOverlapCornerRegions()
        {
            double cx = _CanvasWidth / 2.0, cy = _CanvasHeight / 2.0;
            List<NGLURegion> regions = _Regions.OrderBy(r =>
            {
                double dx = r.GetRegionXloc() + r.GetRegionWidth() / 2.0 - cx;
                double dy = r.GetRegionYloc() + r.GetRegionHeight() / 2.0 - cy;
                return dx * dx + dy * dy;
            }).ToList();
            SetZOrder(regions);
            return regions;
        }

        private static void SetZOrder(List<NGLURegion> regions)
        {
            for (int i = 0; i < regions.Count; i++)
            {
                regions[i].SetAttribute("ZOrder", (double)i);
            }
        }

        /// <summary>Rotates the regions by the angle (degrees) about the centre of the rectangle that holds them</summary>
        public void RotateRegions(double angle)
        {
            RectangleF bounds = GetUnrotatedBoundingRect(_Regions);
            double cx = bounds.X + bounds.Width / 2.0, cy = bounds.Y + bounds.Height / 2.0;
            double radians = angle * Math.PI / 180.0, cos = Math.Cos(radians), sin = Math.Sin(radians);
            foreach (NGLURegion region in _Regions)
            {
                double w = region.GetRegionWidth(), h = region.GetRegionHeight();
                double dx = region.GetRegionXloc() + w / 2.0 - cx, dy = region.GetRegionYloc() + h / 2.0 - cy;
                region.SetAttribute("RegionXloc", cx + dx * cos - dy * sin - w / 2.0);
                region.SetAttribute("RegionYloc", cy + dx * sin + dy * cos - h / 2.0);
                double rotation = region.HasAttribute("RotationAngle") ? Convert.ToDouble(region.GetAttribute("RotationAngle")) : 0.0;
                region.SetAttribute("RotationAngle", rotation + angle);
            }
        }

        /// <summary>Gives the regions their ids in reverse order</summary>
        public void ReverseRegionIds()
        {
            List<string> ids = _Regions.Select(r => r.RegionID).Reverse().ToList();
            for (int i = 0; i < _Regions.Count; i++)
            {
                _Regions[i].RegionID = ids[i];
            }
        }

        #region Captions and journals

        /// <summary>The caption's font at 300 dpi (pixels), from the text box's font name and size</summary>
        private static Font GetFont(ITextBoxLayoutInfo info)
        {
            float points = (null != info && info.FontPointSize.HasValue && 0 < info.FontPointSize.Value) ? info.FontPointSize.Value : 12f;
            string name = (null != info && !string.IsNullOrEmpty(info.FontName)) ? info.FontName : FontFamily.GenericSansSerif.Name;
            return new Font(name, points * DPI_300 / 72f, GraphicsUnit.Pixel);
        }

        private static double LineHeightInPixels(Font font)
        {
            return font.Size * font.FontFamily.GetLineSpacing(font.Style) / font.FontFamily.GetEmHeight(font.Style);
        }

        /// <summary>The size (pixels at 300 dpi) of the text box's text wrapped at the width</summary>
        protected SizeF GetTextSize(Graphics graphics, ITextBoxLayoutInfo info, int widthInPixels)
        {
            string text = null != info ? info.DisplayableText : null;
            using (Font font = GetFont(info))
            {
                return graphics.MeasureString(string.IsNullOrEmpty(text) ? " " : text, font, Math.Max(1, widthInPixels));
            }
        }

        /// <summary>The height (inches) of the number of lines of the text box's font</summary>
        protected double GetTextHeight(Graphics graphics, ITextBoxLayoutInfo info, int numberOfLines, double widthInInches)
        {
            using (Font font = GetFont(info))
            {
                return Math.Max(1, numberOfLines) * LineHeightInPixels(font) / DPI_300;
            }
        }

        /// <summary>The number of lines the text takes in the text box's font wrapped at the width (inches)</summary>
        protected int GetNumberOfLinesOfText(Graphics graphics, string text, ITextBoxLayoutInfo info, double widthInInches)
        {
            if (string.IsNullOrEmpty(text))
            {
                return 0;
            }
            using (Font font = GetFont(info))
            {
                SizeF size = graphics.MeasureString(text, font, Math.Max(1, (int)(widthInInches * DPI_300)));
                return Math.Max(1, (int)Math.Ceiling(size.Height / LineHeightInPixels(font) - 0.01));
            }
        }

        /// <summary>Places each image's caption (its first text box) below the image, or over its foot when the style says so</summary>
        protected void ProcessCaptions()
        {
            foreach (NGLURegion region in _Regions)
            {
                NGLUTextBox textBox = region.GetNGLUTextBox(0) as NGLUTextBox;
                NGLUImage image = region.GetMyObject() as NGLUImage;
                if (null == textBox || null == image || !image.HasAttribute("ImageWidth") || !region.HasAttribute("ImageLayoutWidth"))
                {
                    continue;
                }
                double x = (double)region.GetAttribute("ImageLayoutXloc");
                double y = (double)region.GetAttribute("ImageLayoutYloc");
                double width = (double)region.GetAttribute("ImageLayoutWidth");
                double height = (double)region.GetAttribute("ImageLayoutHeight");
                double textHeight = GetTextHeight(ScreenGfx, textBox.TextboxLayoutInfo,
                    GetNumberOfLinesOfText(ScreenGfx, null != textBox.TextboxLayoutInfo ? textBox.TextboxLayoutInfo.DisplayableText : null, textBox.TextboxLayoutInfo, width), width);
                bool overlay = null != _layoutStyle && _layoutStyle.CaptionsOverlayImage;
                textBox.InnerXloc = textBox.OuterXloc = x;
                textBox.InnerWidth = textBox.OuterWidth = width;
                textBox.InnerHeight = textBox.OuterHeight = textHeight;
                textBox.InnerYloc = textBox.OuterYloc = overlay ? y + height - textHeight : y + height;
            }
        }

        /// <summary>A region with text and no image (a journal) gives its whole place to its text box</summary>
        protected void ProcessJournals()
        {
            foreach (NGLURegion region in _Regions)
            {
                NGLUTextBox textBox = region.GetNGLUTextBox(0) as NGLUTextBox;
                NGLUImage image = region.GetMyObject() as NGLUImage;
                if (null == textBox || (null != image && image.HasAttribute("ImageWidth")))
                {
                    continue;
                }
                textBox.InnerXloc = textBox.OuterXloc = _MarginLeft + region.GetRegionXloc();
                textBox.InnerYloc = textBox.OuterYloc = _MarginTop + region.GetRegionYloc();
                textBox.InnerWidth = textBox.OuterWidth = region.GetRegionWidth();
                textBox.InnerHeight = textBox.OuterHeight = region.GetRegionHeight();
            }
        }

        #endregion

        /// <summary>Forgets the measured caption heights, so the captions are measured again</summary>
        public void RemoveSizeFTextHeight()
        {
            foreach (NGLURegion region in _Regions)
            {
                region.GetMyTextBoxes().ForEach(t => t.DeleteAttribute("SizeFTextHeight2Line"));
            }
        }

        #endregion

        #region Layout and score (the subclasses lay out)

        public virtual void CalculateScore()
        {
            _FitnessScore = 0.0;
            foreach (NGLURegion region in _Regions)
            {
                INGLUImage image = region.GetMyObject() as INGLUImage;
                if (null != image)
                {
                    _FitnessScore += image.FitnessScore;
                }
            }
        }

        public virtual void CalculateImageSize(bool IsLeftMargin, bool SuperGlue = true)
        {
            PrivateCalculateImageSize(IsLeftMargin, false, SuperGlue);
        }

        public virtual bool PrivateCalculateImageSize(bool IsLeftMargin, bool bInternal, bool bSuperGlue = true, bool bEfficient = false)
        {
            IsLeft = IsLeftMargin;
            InnerCalculateImageSize(IsLeftMargin);
            return true;
        }

        public virtual void CalculateImageSizeScale(bool IsLeftMargin, double resolution)
        {
            CalculateImageSize(IsLeftMargin);
        }

        public virtual bool ScoreLayout(List<NGLUAlgorithm.PluginData> plugins)
        {
            CalculateScore();
            return true;
        }

        /// <summary>
        /// Makes the SVG of the layout's background graphics at the resolution: the graphics of a style are drawn by the
        /// kiosk's renderer, which this layout does not hold; the layout's regions stay as they are.
        /// </summary>
        protected void CreateSvgLayout(double resolution)
        {
        }

        /// <summary>Diagnostic output of a layout (not kept here)</summary>
        protected void outputPage(NGLUBaseLayout layout)
        {
        }

        /// <summary>The filter of an SVG layout: the name of the folder its template is in</summary>
        protected string GetFilterName()
        {
            if (string.IsNullOrEmpty(Url))
            {
                return null;
            }
            string folder = System.IO.Path.GetDirectoryName(Url);
            return string.IsNullOrEmpty(folder) ? null : System.IO.Path.GetFileName(folder);
        }

        /// <summary>Moves an SVG shape by x, y (pixels): a translation before its own transform</summary>
        protected void ShiftElement(SvgElement element, double x, double y)
        {
            string transform = element.GetAttribute("transform");
            string translate = string.Format(System.Globalization.CultureInfo.InvariantCulture, "translate({0},{1})", x, y);
            element.SetAttribute("transform", string.IsNullOrEmpty(transform) ? translate : translate + " " + transform);
        }

        /// <summary>Diagnostic dump of a layout (not kept here)</summary>
        public void SaveLayoutToFolder(string reason)
        {
        }

        #endregion

        #region Images in the regions

        private NGLURegion FindRegion(Func<NGLUImage, bool> match)
        {
            return _Regions.FirstOrDefault(r => r.GetMyObject() is NGLUImage && match((NGLUImage)r.GetMyObject()));
        }

        private static void SwapRegionContent(NGLURegion first, NGLURegion second)
        {
            NGLUObject firstImage = first.GetMyObject();
            List<NGLUTextBox> firstTextBoxes = first.GetMyTextBoxes();
            first.SetMyObject(second.GetMyObject());
            first.SetMyTextBoxes(second.GetMyTextBoxes());
            second.SetMyObject(firstImage);
            second.SetMyTextBoxes(firstTextBoxes);
            foreach (NGLURegion region in new[] { first, second })
            {
                if (null != region.GetMyObject())
                {
                    region.GetMyObject().SetMyObject(region);
                }
                region.GetMyTextBoxes().ForEach(t => t.SetMyObject(region));
            }
        }

        private bool MoveImages(bool forward)
        {
            if (_Regions.Count < 2)
            {
                return false;
            }
            if (forward)
            {
                for (int i = _Regions.Count - 1; 0 < i; i--)
                {
                    SwapRegionContent(_Regions[i], _Regions[i - 1]);
                }
            }
            else
            {
                for (int i = 0; i < _Regions.Count - 1; i++)
                {
                    SwapRegionContent(_Regions[i], _Regions[i + 1]);
                }
            }
            CalculateImageSize(IsLeft, IsSuperGlued);
            return true;
        }

        /// <summary>Moves every image to the next region (the last to the first)</summary>
        public bool CycleImages()
        {
            return MoveImages(true);
        }

        /// <summary>Moves every image to the previous region (the first to the last)</summary>
        public bool ReverseCycleImages()
        {
            return MoveImages(false);
        }

        /// <summary>Swaps the two images given by their sources or product item ids</summary>
        public bool SwapImages(ISource[] sources, string[] productItemIds)
        {
            NGLURegion first = null, second = null;
            if (null != productItemIds && 2 <= productItemIds.Length)
            {
                first = FindRegion(i => i.ProductItemID == productItemIds[0]);
                second = FindRegion(i => i.ProductItemID == productItemIds[1]);
            }
            else if (null != sources && 2 <= sources.Length)
            {
                first = FindRegion(i => null != i.ImageSourceObj && i.ImageSourceObj.Identifier == sources[0].Identifier);
                second = FindRegion(i => null != i.ImageSourceObj && i.ImageSourceObj.Identifier == sources[1].Identifier);
            }
            if (null == first || null == second || first == second)
            {
                return false;
            }
            SwapRegionContent(first, second);
            CalculateImageSize(IsLeft, IsSuperGlued);
            return true;
        }

        /// <summary>Swaps the two images given by their product input images</summary>
        public bool SwapImagesByReference(IProductInputImage[] productInputImages, IEnumerable<ITextBoxLayoutInfo>[] TextBoxInputs)
        {
            if (null == productInputImages || productInputImages.Length < 2)
            {
                return false;
            }
            NGLURegion first = FindRegion(i => i.ProductInputImage == productInputImages[0]);
            NGLURegion second = FindRegion(i => i.ProductInputImage == productInputImages[1]);
            if (null == first || null == second || first == second)
            {
                return false;
            }
            SwapRegionContent(first, second);
            CalculateImageSize(IsLeft, IsSuperGlued);
            return true;
        }

        private NGLURegion RegionOf(NGLUImage image)
        {
            return null == image ? null : FindRegion(i => i == image || (!string.IsNullOrEmpty(image.ProductItemID) && i.ProductItemID == image.ProductItemID));
        }

        /// <summary>An image can grow while its region is smaller than the canvas</summary>
        public bool CanMakeImageBigger(NGLUImage ngluImage1, bool IsLeftMargin)
        {
            NGLURegion region = RegionOf(ngluImage1);
            return null != region && (region.GetRegionWidth() < _CanvasWidth || region.GetRegionHeight() < _CanvasHeight);
        }

        /// <summary>An image can shrink while it was made bigger</summary>
        public bool CanMakeImageSmaller(NGLUImage ngluImage1, bool IsLeftMargin)
        {
            NGLURegion region = RegionOf(ngluImage1);
            return null != region && ngluImage1.WasMadeBigger;
        }

        /// <summary>Grows the image's region by a quarter (within the canvas) and lays the page out again</summary>
        public bool MakeImageBigger(NGLUImage ngluImage1, bool IsLeftMargin)
        {
            if (!CanMakeImageBigger(ngluImage1, IsLeftMargin))
            {
                return false;
            }
            ResizeRegion(RegionOf(ngluImage1), 1.25);
            ngluImage1.WasMadeBigger = true;
            CalculateImageSize(IsLeftMargin, IsSuperGlued);
            return true;
        }

        /// <summary>Shrinks the image's region by a fifth and lays the page out again</summary>
        public bool MakeImageSmaller(NGLUImage ngluImage1, bool IsLeftMargin)
        {
            if (!CanMakeImageSmaller(ngluImage1, IsLeftMargin))
            {
                return false;
            }
            ResizeRegion(RegionOf(ngluImage1), 0.8);
            ngluImage1.WasMadeBigger = false;
            CalculateImageSize(IsLeftMargin, IsSuperGlued);
            return true;
        }

        public bool CanMakeCellContentBigger(NGLUImage thisImage, IProductCompoundInputLayoutInfo productInput, bool IsLeftMargin)
        {
            return CanMakeImageBigger(thisImage, IsLeftMargin);
        }

        public bool CanMakeCellContentSmaller(NGLUImage thisImage, IProductCompoundInputLayoutInfo productInput, bool IsLeftMargin)
        {
            return CanMakeImageSmaller(thisImage, IsLeftMargin);
        }

        public bool MakeCellContentBigger(NGLUImage thisImage, IProductCompoundInputLayoutInfo productInput, bool IsLeftMargin)
        {
            return MakeImageBigger(thisImage, IsLeftMargin);
        }

        public bool MakeCellContentSmaller(NGLUImage thisImage, IProductCompoundInputLayoutInfo productInput, bool IsLeftMargin)
        {
            return MakeImageSmaller(thisImage, IsLeftMargin);
        }

        private void ResizeRegion(NGLURegion region, double factor)
        {
            double width = Math.Min(region.GetRegionWidth() * factor, _CanvasWidth);
            double height = Math.Min(region.GetRegionHeight() * factor, _CanvasHeight);
            double x = region.GetRegionXloc() - (width - region.GetRegionWidth()) / 2.0;
            double y = region.GetRegionYloc() - (height - region.GetRegionHeight()) / 2.0;
            region.SetAttribute("RegionXloc", Math.Max(0.0, Math.Min(x, _CanvasWidth - width)));
            region.SetAttribute("RegionYloc", Math.Max(0.0, Math.Min(y, _CanvasHeight - height)));
            region.SetAttribute("RegionWidth", width);
            region.SetAttribute("RegionHeight", height);
            region.DeleteAttribute("ImageLayoutWidth");
            region.DeleteAttribute("ImageLayoutHeight");
        }

        /// <summary>Moves the regions to the left or the right side of the page (the binding margin's side)</summary>
        public bool Shift(bool bLeft)
        {
            if (!HasMargin || 0.0 == Margin)
            {
                return false;
            }
            IsLeft = bLeft;
            CalculateImageSize(bLeft, IsSuperGlued);
            return true;
        }

        /// <summary>Puts the source input's image in place of the destination input's image</summary>
        public bool ReplaceExistingImage(IProductCompoundInputLayoutInfo destinationInput, IProductCompoundInputLayoutInfo sourceInput)
        {
            if (null == destinationInput || null == sourceInput || null == destinationInput.ProductInputImage || null == sourceInput.ProductInputImage)
            {
                return false;
            }
            NGLURegion region = FindRegion(i => null != i.ProductInputImage && i.ProductInputImage.UniqueID == destinationInput.ProductInputImage.UniqueID);
            if (null == region)
            {
                return false;
            }
            NGLUImage image = (NGLUImage)region.GetMyObject();
            image.ProductInputImage = sourceInput.ProductInputImage;
            image.ProductInput = sourceInput;
            image.ProductItemID = sourceInput.ProductInputImage.UniqueID;
            return true;
        }

        /// <summary>The inputs of the page that take no region of the layout</summary>
        public List<IProductCompoundInputLayoutInfo> NonLayoutInputs
        {
            get { return _nonLayoutInputs; }
        }

        private List<IProductCompoundInputLayoutInfo> _nonLayoutInputs = new List<IProductCompoundInputLayoutInfo>();

        public void AddNonLayoutInputsToLayout(IProductCompoundInputLayoutInfo[] productInputs)
        {
            if (null != productInputs)
            {
                _nonLayoutInputs.AddRange(productInputs.Where(p => null != p && !_nonLayoutInputs.Contains(p)));
            }
        }

        /// <summary>Removes the non-layout inputs of the product ids (their input images' ids)</summary>
        public bool DeleteNonLayoutInputsFromLayout(string[] productIds)
        {
            return null != productIds && 0 < _nonLayoutInputs.RemoveAll(p => null != p.ProductInputImage && productIds.Contains(p.ProductInputImage.UniqueID));
        }

        #endregion

        #region Generated graphics (background, foreground, mask): none without a style that has them

        public bool GenerateBackgroundGraphicFile(string filePath, string UniqueId, out Roi layerRoi)
        {
            layerRoi = null;
            return false;
        }

        public bool GenerateForegroundGraphicFile(string filePath, string UniqueId, out Roi layerRoi)
        {
            layerRoi = null;
            return false;
        }

        public bool GenerateMaskFile(string filePath, string UniqueId, out Roi layerRoi)
        {
            layerRoi = null;
            return false;
        }

        public bool StartGenerate(int dpi = DPI_300)
        {
            return true;
        }

        public bool DisposeGenerate()
        {
            return true;
        }

        public bool GenerateSvgMask(out string svgStr, string UniqueId, out Roi layerRoi)
        {
            svgStr = null;
            layerRoi = null;
            return false;
        }

        public bool GenerateSvgForeground(out string svgStr, string UniqueId, out Roi layerRoi)
        {
            svgStr = null;
            layerRoi = null;
            return false;
        }

        public bool GenerateSvgBackground(out string svgStr, string UniqueId, out Roi layerRoi)
        {
            svgStr = null;
            layerRoi = null;
            return false;
        }

        public bool GenerateSvgCanvas(out string svgStr, out Roi layerRoi)
        {
            svgStr = null;
            layerRoi = null;
            return false;
        }

        public bool PrepSvgGenerate(double resolution = 300.0)
        {
            return true;
        }

        #endregion

        #region User edits: undo and redo

        // The layout editor keeps the user's edits of the page (position, size, rotation, scale, order, colours,
        // borders, shadows, fonts) as "UE" attributes on the regions and their text boxes. The undo queue holds the
        // edits as they were each time the editor added them; the redo queue the states undone.
        private const string UserEditPrefix = "UE";
        [NonSerialized]
        private Stack<List<Dictionary<string, object>>> _undoQueue;
        [NonSerialized]
        private Stack<List<Dictionary<string, object>>> _redoQueue;

        private Stack<List<Dictionary<string, object>>> UndoQueue
        {
            get { return _undoQueue ?? (_undoQueue = new Stack<List<Dictionary<string, object>>>()); }
        }

        private Stack<List<Dictionary<string, object>>> RedoQueue
        {
            get { return _redoQueue ?? (_redoQueue = new Stack<List<Dictionary<string, object>>>()); }
        }

        /// <summary>The regions and their text boxes, in order.</summary>
        private List<NGLUObject> EditedObjects()
        {
            List<NGLUObject> objects = new List<NGLUObject>();
            foreach (NGLURegion region in _Regions)
            {
                objects.Add(region);
                if (region.GetMyTextBoxes() != null)
                {
                    objects.AddRange(region.GetMyTextBoxes().Cast<NGLUObject>());
                }
            }
            return objects;
        }

        private List<Dictionary<string, object>> CurrentUserEdits()
        {
            return EditedObjects().Select(o => o.Attributes.Where(a => a.Key.StartsWith(UserEditPrefix))
                .ToDictionary(a => a.Key, a => a.Value)).ToList();
        }

        private static bool SameUserEdits(List<Dictionary<string, object>> first, List<Dictionary<string, object>> second)
        {
            if (first.Count != second.Count)
            {
                return false;
            }
            for (int i = 0; i < first.Count; i++)
            {
                if (first[i].Count != second[i].Count
                    || first[i].Any(a => !second[i].ContainsKey(a.Key) || !Equals(a.Value, second[i][a.Key])))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Sets the regions' and text boxes' user edits to those of the state (one entry an object, in order).</summary>
        private void RestoreUserEdits(List<Dictionary<string, object>> state)
        {
            List<NGLUObject> objects = EditedObjects();
            for (int i = 0; i < objects.Count && i < state.Count; i++)
            {
                foreach (string name in objects[i].Attributes.Keys.Where(k => k.StartsWith(UserEditPrefix)).ToList())
                {
                    objects[i].DeleteAttribute(name);
                }
                foreach (KeyValuePair<string, object> edit in state[i])
                {
                    objects[i].SetAttribute(edit.Key, edit.Value);
                }
            }
        }

        /// <summary>The user's edits changed since they were last added to the undo queue (or, with none added, there are edits).</summary>
        public bool IsNewUserEdits
        {
            get
            {
                List<Dictionary<string, object>> current = CurrentUserEdits();
                if (UndoQueue.Count == 0)
                {
                    return current.Any(edits => edits.Count > 0);
                }
                return !SameUserEdits(current, UndoQueue.Peek());
            }
        }

        /// <summary>Adds the user's edits as they are now to the undo queue; nothing is left to redo.</summary>
        public bool AddToUndoQueue()
        {
            UndoQueue.Push(CurrentUserEdits());
            RedoQueue.Clear();
            return true;
        }

        /// <summary>
        /// Takes back the last edit: the edits return to the state before it. False when there is no earlier state
        /// (the editor then takes all edits away).
        /// </summary>
        public bool UndoOneElement()
        {
            if (IsNewUserEdits)
            {
                RedoQueue.Push(CurrentUserEdits());
            }
            else if (UndoQueue.Count > 0)
            {
                RedoQueue.Push(UndoQueue.Pop());
            }
            if (UndoQueue.Count == 0)
            {
                return false;
            }
            RestoreUserEdits(UndoQueue.Peek());
            return true;
        }

        /// <summary>Makes the last edit taken back again; false when none was taken back.</summary>
        public bool RedoOneElement()
        {
            if (RedoQueue.Count == 0)
            {
                return false;
            }
            List<Dictionary<string, object>> state = RedoQueue.Pop();
            UndoQueue.Push(state);
            RestoreUserEdits(state);
            return true;
        }

        /// <summary>The page's editing is done: its edits stay, its undo and redo history goes.</summary>
        public void PostProcessLayoutEdits()
        {
            UndoQueue.Clear();
            RedoQueue.Clear();
        }

        #endregion
    }
}
