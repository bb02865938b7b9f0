/*
 * Keeps a layout selector's state per page in parallel lists indexed by page: the images, one
 * text-box list per image, the candidate layouts and the index of the chosen layout. Images are
 * built from the host's inputs by MakeNGLUImages, sized from their attributes and passed through
 * the image plug-ins. AddPageLayoutsToList then turns a page's images into candidate layouts from
 * host-added templates, the ground-truth cache for the page size, SVG layouts or tiles. SaveLayout
 * and SetImageOrder later work on the chosen layout. Each change sets mDirty, and page size and
 * margins must be set before layouts are made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Styles;

namespace Velneto.RetailPlatform.NGLU
{
    /// <summary>
    /// The pages of the NGLU layout selector: for each page its images (NGLUImage, with the text boxes of each image),
    /// the candidate layouts made for them (best first) and the index of the layout chosen; the page size, margins and
    /// gutter the layouts are made for; and the layout templates (NGLUXMLPage) by number of images, as the host adds
    /// them (AddNGLULayouts) or the ground-truth cache of the template folders has them.
    /// </summary>
    public partial class NGLULayoutSelector
    {
        private const string SettingsSection = "NGLUAlgorithm";

        /// <summary>
        /// One list of candidate layouts per page, best first; its position matches the page's
        /// position in _PageLayoutIndex and _ImagesList.
        /// </summary>
        [NonSerialized]
        private List<List<INGLUPageLayout>> _PagesList = new List<List<INGLUPageLayout>>();
        [NonSerialized]
        private List<List<INGLUPageLayout>> _NonSerializedPagesList;
        /// <summary>
        /// The index into the page's candidate list of the layout in use; AddPageLayoutsToList
        /// resets it to 0 and SaveLayout clamps it to the list.
        /// </summary>
        private List<int> _PageLayoutIndex = new List<int>();
        [NonSerialized]
        private List<int> _NonSerializedPageLayoutIndex;
        /// <summary>
        /// _ImagesList[page][i] and _TextBoxList[page][i] describe the same image, so inserts and
        /// removals must touch both lists at the same index.
        /// </summary>
        private List<List<NGLUImage>> _ImagesList = new List<List<NGLUImage>>();
        [NonSerialized]
        private List<List<NGLUImage>> _NonSerializedImagesList;
        private List<List<List<NGLUTextBox>>> _TextBoxList = new List<List<List<NGLUTextBox>>>();
        [NonSerialized]
        private List<List<List<NGLUTextBox>>> _NonSerializedTextBoxList;
        /// <summary>
        /// Set by SetPageSize to "width x height" as the numbers print, for example "8x10", and
        /// used as the template folder of the page size.
        /// </summary>
        private string _pageFilePath;
        [NonSerialized]
        private string _NonSerializedPageFilePath;
        /// <summary>
        /// Host-added templates keyed by the number of images a page holds; a title is stored once
        /// per key.
        /// </summary>
        private Dictionary<int, List<NGLUXMLPage>> _LayoutsDictionary = new Dictionary<int, List<NGLUXMLPage>>();
        [NonSerialized]
        private Dictionary<int, List<NGLUXMLPage>> _NonSerializedLayoutsDictionary;
        /// <summary>
        /// Once set by the four-argument SetPageSize, this overrides the configured limit in
        /// MaxNumImagesPerPage.
        /// </summary>
        private int? _imageLimit;
        [NonSerialized]
        private int? _NonSerializedImageLimit;

        private double _PageWidth;
        private double _PageHeight;
        private double _Margin;
        private bool _bHasMargin;
        private string _ProductFolder;
        private double _MarginLeft;
        private double _MarginTop;
        private double _MarginRight;
        private double _MarginBottom;
        private bool _bUseCompositeMargin;
        private bool _bRemoveDuplicateLayouts;
        /// <summary>
        /// Set by every method here that changes pages, images, layouts or the page size.
        /// </summary>
        private bool mDirty;

        private bool _useCaching;
        private bool _lazyLayout;
        private bool _bConsoleDebugOutput;
        /// <summary>
        /// Replaced by the MaxNumSubLayouts setting when Init runs; 4 until then.
        /// </summary>
        private int _MaxNumSubLayouts = 4;
        [NonSerialized]
        private List<NGLUTemplateRootNode> _templateRootNodes;
        /// <summary>
        /// Not serialized; the XmlCacheHelper property creates it on first use, including after
        /// deserialization.
        /// </summary>
        [NonSerialized]
        private XMLCacheHelper _xmlCacheHelper;

        /// <summary>
        /// Duplicate layouts are kept.
        /// </summary>
        public NGLULayoutSelector()
            : this(false)
        {
        }

        /// <param name="bRemoveDuplicateLayouts">layouts that place the images alike are kept once</param>
        public NGLULayoutSelector(bool bRemoveDuplicateLayouts)
        {
            // Creates empty page lists, so a new selector has no pages until images are created
            // for them.
            InitMembers(bRemoveDuplicateLayouts);
        }

        private void InitMembers(bool bRemoveDuplicateLayouts)
        {
            _bRemoveDuplicateLayouts = bRemoveDuplicateLayouts;
            _PagesList = new List<List<INGLUPageLayout>>();
            _PageLayoutIndex = new List<int>();
            _ImagesList = new List<List<NGLUImage>>();
            _TextBoxList = new List<List<List<NGLUTextBox>>>();
            _LayoutsDictionary = new Dictionary<int, List<NGLUXMLPage>>();
            // NaN lets each layout keep its own gutter until the host sets one.
            Gutter = double.NaN;
        }

        /// <summary>Reads the selector's settings (section NGLUAlgorithm)</summary>
        public bool Init()
        {
            // Until Init runs, these flags keep the field defaults (false, and 4 sub-layouts), not
            // the setting defaults shown here.
            _useCaching = Cfg.GetBool(SettingsSection, "UseCaching", true);
            _lazyLayout = Cfg.GetBool(SettingsSection, "LazyLayout", false);
            _bConsoleDebugOutput = Cfg.GetBool(SettingsSection, "ConsoleDebugOutput", false);
            _MaxNumSubLayouts = Cfg.GetInt(SettingsSection, "MaxNumSubLayouts", 4);
            // Always succeeds; a missing setting falls back to the default passed with it.
            return true;
        }

        #region Page size, margins, gutter

        /// <summary>
        /// Sets the page size and the binding margin, and derives the template folder name from the
        /// size.
        /// </summary>
        public bool SetPageSize(double width, double height, double margin)
        {
            // A zero margin is accepted, but a non-positive size is not; on rejection nothing is
            // changed.
            if (width <= 0.0 || height <= 0.0 || margin < 0.0)
            {
                return false;
            }
            _PageWidth = width;
            _PageHeight = height;
            _Margin = margin;
            _pageFilePath = width.ToString() + "x" + height.ToString();
            mDirty = true;
            return true;
        }

        /// <summary>
        /// The image limit is stored even when the size is rejected, because it is set before the
        /// size is checked.
        /// </summary>
        public bool SetPageSize(double width, double height, double margin, int maxNumberOfImages)
        {
            _imageLimit = maxNumberOfImages;
            return SetPageSize(width, height, margin);
        }

        public bool SetPageSize(double width, double height, double margin, string productFolder)
        {
            // Like the image limit, the product folder is stored before the size is checked.
            _ProductFolder = productFolder;
            return SetPageSize(width, height, margin);
        }

        /// <summary>The folder of the composite (collage) product's layout templates</summary>
        public string CompositeProductFolder
        {
            get { return _ProductFolder; }
            set { _ProductFolder = value; }
        }

        public bool HasMargin
        {
            get { return _bHasMargin; }
            set { _bHasMargin = value; }
        }

        /// <summary>The binding margin of the pages</summary>
        public double Margin
        {
            get { return _Margin; }
            set { _Margin = value; }
        }

        /// <summary>The gutter between the images (NaN: each layout's own)</summary>
        public double Gutter { get; set; }

        public bool IsSinglePageProduct { get; set; }

        public bool UseNonStyleMarginsOnlyForLayoutRegions { get; set; }

        public bool CalculateDefaultLayoutMargin { get; set; }

        /// <summary>The layouts whose regions' aspect differs from the canvas are scored less strictly</summary>
        public bool IsLayoutRegionAspectDiff { get; set; }

        /// <summary>The most candidate layouts kept for a page</summary>
        private int MaxNumLayouts
        {
            // Read from the settings on every access, so a changed setting applies at once; 50
            // when unset.
            get { return Cfg.GetInt(SettingsSection, "MaxNumLayouts", 50); }
        }

        /// <summary>
        /// Stores the selector-wide layout margin; it does not touch layouts already made, and
        /// SetLayoutMarginAlternates does that per page.
        /// </summary>
        public void SetLayoutMargin(double left, double top, double right, double bottom, bool bUseCompositeMargin = false)
        {
            _MarginLeft = left;
            _MarginTop = top;
            _MarginRight = right;
            _MarginBottom = bottom;
            _bUseCompositeMargin = bUseCompositeMargin;
        }

        /// <summary>Sets the layout margin of one page's layouts (the binding margin on the page's inner side)</summary>
        public void SetLayoutMarginAlternates(int pageIndex, double left, double top, double right, double bottom, bool bUseCompositeMargin = false, bool bUseBindingMargin = true)
        {
            // An out-of-range page index changes nothing and gives no error.
            if (0 <= pageIndex && pageIndex < _PagesList.Count)
            {
                foreach (INGLUPageLayout layout in _PagesList[pageIndex])
                {
                    layout.SetLayoutMargin(left, top, right, bottom, bUseCompositeMargin);
                    // The binding margin applies only when the caller asks for it and the selector
                    // has margins at all.
                    layout.HasMargin = bUseBindingMargin && _bHasMargin;
                }
            }
        }

        /// <summary>
        /// Returns the selector-wide margin that SetLayoutMargin stored, through the ref
        /// parameters.
        /// </summary>
        public void GetLayoutMargin(ref double left, ref double top, ref double right, ref double bottom)
        {
            left = _MarginLeft;
            top = _MarginTop;
            right = _MarginRight;
            bottom = _MarginBottom;
        }

        /// <summary>The width of a page, or of the spread of two facing pages</summary>
        private double WidthSpread(bool isFullSpread)
        {
            // For example a page width of 210 gives 420 for a spread.
            return isFullSpread ? _PageWidth * 2.0 : _PageWidth;
        }

        /// <summary>The photo book products keep their templates in the NGLU or NGLU2 folder</summary>
        private bool IsProjectFolderNGLU_NGLU2()
        {
            // A missing or empty folder counts as the NGLU folder.
            return string.IsNullOrEmpty(_ProductFolder) || _ProductFolder == "NGLU" || _ProductFolder == "NGLU2";
        }

        #endregion

        #region Layout templates

        /// <summary>
        /// Created lazily, so a deserialized selector gets a new helper on first use.
        /// </summary>
        private XMLCacheHelper XmlCacheHelper
        {
            get
            {
                if (null == _xmlCacheHelper)
                {
                    _xmlCacheHelper = new XMLCacheHelper();
                }
                return _xmlCacheHelper;
            }
        }

        private List<NGLUTemplateRootNode> TemplateRootNodes
        {
            get
            {
                // LoadTemplateRoot runs on every read, before the nodes are returned.
                LoadTemplateRoot();
                return _templateRootNodes;
            }
        }

        /// <summary>Adds layout templates for pages of numImages images</summary>
        public bool AddNGLULayouts(List<NGLUXMLPage> page, int numImages)
        {
            // A null or empty list, or a non-positive image count, adds nothing and returns false.
            if (null == page || 0 == page.Count || numImages <= 0)
            {
                return false;
            }
            List<NGLUXMLPage> layouts;
            if (!_LayoutsDictionary.TryGetValue(numImages, out layouts))
            {
                layouts = new List<NGLUXMLPage>();
                _LayoutsDictionary[numImages] = layouts;
            }
            // Null templates are skipped, and so is any template whose title is already stored for
            // this image count.
            layouts.AddRange(page.Where(p => null != p && !layouts.Any(l => l.Title == p.Title)));
            return true;
        }

        /// <summary>The layout templates for pages of numImages images</summary>
        public List<NGLUXMLPage> GetNGLULayouts(int numImages)
        {
            List<NGLUXMLPage> layouts;
            if (_LayoutsDictionary.TryGetValue(numImages, out layouts))
            {
                // A copy, so callers that change the returned list do not change the stored
                // templates.
                return new List<NGLUXMLPage>(layouts);
            }
            return new List<NGLUXMLPage>();
        }

        public int GetNumberOfNGLUXMLLayouts(int numImages)
        {
            return GetNGLULayouts(numImages).Count;
        }

        /// <summary>There are layouts for numImages images on a page of that size</summary>
        public bool IsLayoutSupported(double width, double height, int numImages)
        {
            // A count above MaxNumImagesPerPage is refused before any template is looked up.
            if (numImages <= 0 || numImages > MaxNumImagesPerPage())
            {
                return false;
            }
            // Host-added templates answer first; the cache is read only when there are none for
            // this count.
            if (0 < GetNumberOfNGLUXMLLayouts(numImages))
            {
                return true;
            }
            string folder = width.ToString() + "x" + height.ToString();
            // Looks in the cache folder named after the requested size, not the selector's own
            // page size, and counts a template when its canvas has exactly numImages regions.
            return XmlCacheHelper.GetXMLLayoutsGT(width, height, folder, "", true)
                .Any(p => null != p && null != p.Canvas && null != p.Canvas.Region && numImages == p.Canvas.Region.Length);
        }

        /// <summary>The most images a page takes: the page's image limit, else the setting of the product folder</summary>
        public int MaxNumImagesPerPage()
        {
            if (_imageLimit.HasValue)
            {
                return _imageLimit.Value;
            }
            // A null product folder shares the empty-string key, and the configured value is
            // cached per folder so the setting is read once for each.
            string key = _ProductFolder ?? "";
            int max;
            if (!_MaxNumImagesPerPageDictionary.TryGetValue(key, out max))
            {
                max = Cfg.GetInt(SettingsSection, "MaxNumImagesPerPage", 8);
                _MaxNumImagesPerPageDictionary[key] = max;
            }
            return max;
        }

        /// <summary>The templates for numImages images: the ones added by the host, else the ground-truth cache of the folder</summary>
        private List<NGLUXMLPage> InternalGetNGLULayouts(string folder, int numImages, bool orient, bool bAlternates, string gtKeyCode)
        {
            // When the host has added any templates for this count, the cache is not read, even if
            // it holds more.
            List<NGLUXMLPage> layouts = GetNGLULayouts(numImages);
            if (0 == layouts.Count && !string.IsNullOrEmpty(folder))
            {
                // The cache is read for the selector's page size; templates without a canvas or
                // regions, or with another region count, are dropped.
                layouts = XmlCacheHelper.GetXMLLayoutsGT(_PageWidth, _PageHeight, folder, gtKeyCode, bAlternates)
                    .Where(p => null != p && null != p.Canvas && null != p.Canvas.Region && numImages == p.Canvas.Region.Length)
                    .ToList();
            }
            return layouts;
        }

        /// <summary>The template of the title for the page's images</summary>
        private NGLUXMLPage GetXMLlayout(string title, int pageIndex)
        {
            // An out-of-range page gives 0 images, which lets any template with the title match.
            int numImages = (0 <= pageIndex && pageIndex < _ImagesList.Count) ? _ImagesList[pageIndex].Count : 0;
            // The first host-added template with the title is used, searched across all image
            // counts; templates with no canvas or regions match whatever the page's image count.
            NGLUXMLPage page = _LayoutsDictionary.Values.SelectMany(l => l)
                .FirstOrDefault(p => p.Title == title && (0 == numImages || null == p.Canvas || null == p.Canvas.Region || numImages == p.Canvas.Region.Length));
            // When the host has no such template, the cache for the page size is searched by title
            // alone.
            return page ?? XmlCacheHelper.GetXMLlayout(_PageWidth, _PageHeight, title);
        }

        /// <summary>The SVG layout files for count images (the SVGLayouts folder's cache)</summary>
        private List<string> InternalGetSvgLayouts(int count, Roi margin, string filter, ILayoutStyle style)
        {
            SvgCacheHelper svgCache = new SvgCacheHelper();
            // An explicit filter wins; otherwise the style's id is the filter, and with no style
            // there is none.
            return svgCache.InternalGetSvgLayouts(filter ?? (null != style ? style.StyleId : null), false, count, margin,
                _PageWidth, _PageHeight, _MarginLeft, _MarginTop, _MarginRight, _MarginBottom);
        }

        #endregion

        #region Images of the pages

        /// <summary>
        /// Makes the NGLU images (and their text boxes) of a page from its inputs: the image sizes come from the input
        /// image (its crop, else its size), the image plug-ins analyse each image. The page is inserted or replaced.
        /// </summary>
        private bool CreateNGLUImageObjects(IProductCompoundInputLayoutInfo[] productInputs, IProductInputImage[] productInputImages,
            IEnumerable<ITextBoxLayoutInfo>[] TextBoxInputs, ISource[] sources, ProductEdits[] productEdits, string[] productItemIds,
            int pageIndex, bool bInsert, ILayoutStyle style)
        {
            // The images are built into new lists first, so a failed build leaves the page's
            // existing images untouched.
            List<NGLUImage> images = new List<NGLUImage>();
            List<List<NGLUTextBox>> textBoxes = new List<List<NGLUTextBox>>();
            if (!MakeNGLUImages(productInputs, productInputImages, TextBoxInputs, sources, productEdits, productItemIds, images, textBoxes))
            {
                return false;
            }

            // A page index past the end appends, for example index 7 with 3 pages inserts at index
            // 3.
            if (bInsert || _ImagesList.Count <= pageIndex)
            {
                // Clamping keeps the insert within the list.
                int index = Math.Min(pageIndex, _ImagesList.Count);
                _ImagesList.Insert(index, images);
                _TextBoxList.Insert(index, textBoxes);
            }
            else
            {
                // Replaces the page's images and text boxes together, keeping the two lists
                // aligned.
                _ImagesList[pageIndex] = images;
                _TextBoxList[pageIndex] = textBoxes;
            }
            mDirty = true;
            return true;
        }

        /// <summary>Adds images (and their text boxes) to a page's images</summary>
        private bool AddNGLUImageObjects(IProductCompoundInputLayoutInfo[] productInputs, IProductInputImage[] productInputImages,
            IEnumerable<ITextBoxLayoutInfo>[] TextBoxInputs, ISource[] sources, ProductEdits[] productEdits, string[] productItemIds, int pageIndex)
        {
            // Unlike CreateNGLUImageObjects, this needs an existing page.
            if (pageIndex < 0 || _ImagesList.Count <= pageIndex)
            {
                return false;
            }
            List<NGLUImage> images = new List<NGLUImage>();
            List<List<NGLUTextBox>> textBoxes = new List<List<NGLUTextBox>>();
            if (!MakeNGLUImages(productInputs, productInputImages, TextBoxInputs, sources, productEdits, productItemIds, images, textBoxes))
            {
                return false;
            }
            // Appended to both lists at once, so each new image and its text boxes keep the same
            // index.
            _ImagesList[pageIndex].AddRange(images);
            _TextBoxList[pageIndex].AddRange(textBoxes);
            mDirty = true;
            return true;
        }

        /// <summary>Removes the images of the sources or product item ids from a page</summary>
        private bool RemoveNGLUImageObjects(ISource[] sources, string[] productItemIds, int pageIndex)
        {
            // An image is removed when its product item id is listed or when its source has the
            // same identifier as a given source; either array may be null.
            return RemoveNGLUImages(pageIndex, image =>
                (null != productItemIds && productItemIds.Contains(image.ProductItemID)) ||
                (null != sources && null != image.ImageSourceObj && sources.Any(s => null != s && s.Identifier == image.ImageSourceObj.Identifier)));
        }

        /// <summary>Removes the images of the input images from a page</summary>
        private bool RemoveNGLUImageObjectsByReference(IProductInputImage[] productInputImages, IEnumerable<ITextBoxLayoutInfo>[] TextBoxInputs, int pageIndex)
        {
            // Matches on the identity of the input image; the text-box inputs play no part in the
            // match.
            return null != productInputImages && RemoveNGLUImages(pageIndex, image => productInputImages.Contains(image.ProductInputImage));
        }

        /// <summary>
        /// Removes the matching images of a page and the text-box lists at the same indexes;
        /// returns whether any were removed.
        /// </summary>
        private bool RemoveNGLUImages(int pageIndex, Func<NGLUImage, bool> match)
        {
            if (pageIndex < 0 || _ImagesList.Count <= pageIndex)
            {
                return false;
            }
            List<NGLUImage> images = _ImagesList[pageIndex];
            List<List<NGLUTextBox>> textBoxes = _TextBoxList[pageIndex];
            bool removed = false;
            // Walking backwards keeps the indexes still to be visited valid after each RemoveAt.
            for (int i = images.Count - 1; 0 <= i; i--)
            {
                if (match(images[i]))
                {
                    images.RemoveAt(i);
                    if (i < textBoxes.Count)
                    {
                        textBoxes.RemoveAt(i);
                    }
                    removed = true;
                }
            }
            // The dirty flag is only set when something was removed, never cleared.
            mDirty |= removed;
            return removed;
        }

        private bool MakeNGLUImages(IProductCompoundInputLayoutInfo[] productInputs, IProductInputImage[] productInputImages,
            IEnumerable<ITextBoxLayoutInfo>[] TextBoxInputs, ISource[] sources, ProductEdits[] productEdits, string[] productItemIds,
            List<NGLUImage> images, List<List<NGLUTextBox>> textBoxes)
        {
            // The image count comes from the first non-null array in this order: inputs, input
            // images, edits, sources.
            int count = null != productInputs ? productInputs.Length
                : null != productInputImages ? productInputImages.Length
                : null != productEdits ? productEdits.Length
                : null != sources ? sources.Length : 0;
            // With no inputs at all there is nothing to lay out, and the caller's lists stay
            // empty.
            if (0 == count)
            {
                return false;
            }

            for (int i = 0; i < count; i++)
            {
                // An input's own image wins over the parallel arrays; edits serve as input images
                // when nothing else is given.
                IProductCompoundInputLayoutInfo productInput = null != productInputs ? productInputs[i] : null;
                IProductInputImage inputImage = null != productInput ? productInput.ProductInputImage
                    : null != productInputImages ? productInputImages[i]
                    : null != productEdits ? productEdits[i] : null;
                // An item id comes from productItemIds, else from the input image's UniqueID, else
                // from the image's position, for example "0", "1" and so on.
                string itemId = (null != productItemIds && i < productItemIds.Length) ? productItemIds[i]
                    : null != inputImage ? inputImage.UniqueID : i.ToString();

                NGLUImage image = new NGLUImage(productInput, inputImage, itemId);
                // The size is set before the plug-ins run, so they see ImageWidth and ImageHeight.
                SetImageSize(image, inputImage);

                List<NGLUTextBox> imageTextBoxes = new List<NGLUTextBox>();
                // An input's own text boxes win over the parallel TextBoxInputs array.
                IEnumerable<ITextBoxLayoutInfo> textBoxInfos = null != productInput ? productInput.TextBoxLayoutInfos
                    : (null != TextBoxInputs && i < TextBoxInputs.Length) ? TextBoxInputs[i] : null;
                if (null != textBoxInfos)
                {
                    // Text boxes are numbered from 0 within each image.
                    int number = 0;
                    foreach (ITextBoxLayoutInfo info in textBoxInfos)
                    {
                        imageTextBoxes.Add(new NGLUTextBox(info, number++, itemId));
                    }
                }

                AnalyzeImage(image, imageTextBoxes);
                images.Add(image);
                // One text-box list is added per image even when it is empty, keeping both lists
                // aligned.
                textBoxes.Add(imageTextBoxes);
            }
            return true;
        }

        /// <summary>The image's size in pixels (ImageWidth/ImageHeight): its region of interest, else the whole image</summary>
        private static void SetImageSize(NGLUImage image, IProductInputImage inputImage)
        {
            if (null == inputImage)
            {
                return;
            }
            // The crop's size is used first; if either side is missing or non-positive, the whole
            // image's Width and Height are used.
            double width = ToDouble(inputImage.GetAttribute("ROIWidth"));
            double height = ToDouble(inputImage.GetAttribute("ROIHeight"));
            if (width <= 0.0 || height <= 0.0)
            {
                width = ToDouble(inputImage.GetAttribute("Width"));
                height = ToDouble(inputImage.GetAttribute("Height"));
            }
            // When neither pair is usable, the attributes and HasImage are left as they were.
            if (0.0 < width && 0.0 < height)
            {
                image.SetAttribute("ImageWidth", width);
                image.SetAttribute("ImageHeight", height);
                image.HasImage = true;
            }
        }

        private static double ToDouble(object value)
        {
            try
            {
                return null == value ? 0.0 : Convert.ToDouble(value);
            }
            catch (Exception)
            {
                return 0.0;
            }
        }

        /// <summary>Runs the image analysis plug-ins of the settings over the image</summary>
        private void AnalyzeImage(NGLUImage image, List<NGLUTextBox> textBoxes)
        {
            // Plug-ins run in the order of Plugins, and those that are not INGLUImagePlugin are
            // skipped.
            foreach (PluginData plugin in Plugins)
            {
                INGLUImagePlugin imagePlugin = plugin.pluginInstance as INGLUImagePlugin;
                if (null != imagePlugin)
                {
                    imagePlugin.PerformAnalysis(image, textBoxes);
                }
            }
        }

        /// <summary>Analyses the images of a page again (after their inputs changed)</summary>
        public bool ReAnalyzeInputs(int pageIndex)
        {
            if (pageIndex < 0 || _ImagesList.Count <= pageIndex)
            {
                return false;
            }
            // Sizes are read again from each image's input image; a size that is no longer usable
            // leaves the old attributes in place.
            for (int i = 0; i < _ImagesList[pageIndex].Count; i++)
            {
                NGLUImage image = _ImagesList[pageIndex][i];
                SetImageSize(image, image.ProductInputImage);
                // An image without a text-box list gets a fresh empty list that is not stored.
                AnalyzeImage(image, i < _TextBoxList[pageIndex].Count ? _TextBoxList[pageIndex][i] : new List<NGLUTextBox>());
            }
            return true;
        }

        /// <summary>Forgets the sizes a tile layout gave the images and text boxes, so a new layout sizes them again</summary>
        private void RemoveModAttributes(List<NGLUImage> imageList, List<List<NGLUTextBox>> TextBoxList)
        {
            if (null != imageList)
            {
                foreach (NGLUImage image in imageList)
                {
                    image.DeleteAttribute("ImageWidthMod");
                    image.DeleteAttribute("ImageHeightMod");
                }
            }
            if (null != TextBoxList)
            {
                // Null text-box lists of single images are skipped.
                foreach (NGLUTextBox textBox in TextBoxList.Where(l => null != l).SelectMany(l => l))
                {
                    textBox.DeleteAttribute("SizeFTextHeight2Line");
                }
            }
        }

        #endregion

        #region Layouts of the pages

        /// <summary>
        /// Makes the candidate layouts of a page's images for the style (templates for the number of images, SVG
        /// layouts, or tiles) and puts them in the page's place (inserted, added at the end, or replacing the page's).
        /// </summary>
        private bool AddPageLayoutsToList(int pageIndex, bool bInsert, ILayoutStyle style, ref bool bSkipSorting,
            bool paramIsFullSpread, Roi margin, bool bLayoutProcess)
        {
            // Layouts can only be made for a page whose images exist.
            if (pageIndex < 0 || _ImagesList.Count <= pageIndex)
            {
                return false;
            }
            List<NGLUImage> imageList = _ImagesList[pageIndex];
            List<List<NGLUTextBox>> TextBoxList = _TextBoxList[pageIndex];
            int imageCount = imageList.Count;

            // With no style, the template algorithm is used.
            LayoutAlgorithm algorithm = null != style ? style.LayoutAlgorithm : LayoutAlgorithm.NGLULayout;
            List<List<NGLUXMLPage>> NGLUxmlList = null;
            List<string> SvgList = null;
            // SVG styles use SVG layout files, tile styles use neither list, and any other
            // algorithm uses templates for the image count.
            if (LayoutAlgorithm.Svg == algorithm)
            {
                SvgList = InternalGetSvgLayouts(imageCount, margin, null, style);
            }
            else if (LayoutAlgorithm.Tile != algorithm)
            {
                // Templates come from the host, else from the cache folder named after the page
                // size.
                List<NGLUXMLPage> templates = InternalGetNGLULayouts(_pageFilePath, imageCount, false, true, "");
                if (0 < templates.Count)
                {
                    NGLUxmlList = new List<List<NGLUXMLPage>> { templates };
                }
            }

            List<INGLUPageLayout> pageLayoutList;
            // The page's candidate list is inserted (at the end when the index is past it) or
            // cleared and reused; in both cases the chosen index goes back to 0.
            if (bInsert || _PagesList.Count <= pageIndex)
            {
                pageLayoutList = new List<INGLUPageLayout>();
                int index = Math.Min(pageIndex, _PagesList.Count);
                _PagesList.Insert(index, pageLayoutList);
                _PageLayoutIndex.Insert(index, 0);
            }
            else
            {
                pageLayoutList = _PagesList[pageIndex];
                pageLayoutList.Clear();
                _PageLayoutIndex[pageIndex] = 0;
            }

            // CreateLayouts receives the page's list itself.
            List<INGLUPageLayout> layouts = CreateLayouts(pageLayoutList, NGLUxmlList, SvgList, imageCount, imageList, TextBoxList,
                style, null, null, null, paramIsFullSpread, margin);
            if (null != layouts)
            {
                foreach (INGLUPageLayout layout in layouts)
                {
                    // The Contains check keeps each layout once even when CreateLayouts also put
                    // it in the list.
                    if (!pageLayoutList.Contains(layout))
                    {
                        pageLayoutList.Add(layout);
                    }
                }
            }
            // a single layout (a tile layout) needs no choice among candidates
            bSkipSorting = 1 == pageLayoutList.Count;
            mDirty = true;
            // False when no candidate layout could be made for the page.
            return 0 < pageLayoutList.Count;
        }

        /// <summary>Keeps the layout chosen for a page as the page's first candidate</summary>
        public bool SaveLayout(int numImages, int pageIndex)
        {
            // Fails for a page out of range or one with no candidates.
            if (pageIndex < 0 || _PagesList.Count <= pageIndex || 0 == _PagesList[pageIndex].Count)
            {
                return false;
            }
            List<INGLUPageLayout> layouts = _PagesList[pageIndex];
            // The stored index is clamped to the list, for example index 5 with 3 candidates picks
            // the last one, index 2.
            int chosen = Math.Min(Math.Max(0, _PageLayoutIndex[pageIndex]), layouts.Count - 1);
            INGLUPageLayout layout = layouts[chosen];
            // The chosen layout must hold exactly the expected number of images, or nothing is
            // changed.
            if (layout.GetNumberOfRegions() != numImages)
            {
                return false;
            }
            // The layout is moved to the front, so index 0 points at it again.
            layouts.RemoveAt(chosen);
            layouts.Insert(0, layout);
            _PageLayoutIndex[pageIndex] = 0;
            mDirty = true;
            return true;
        }

        public bool SetImageOrder(IProductInputImage[] productInputImages, int pageIndex, string[] regionIDs = null)
        {
            if (null == productInputImages)
            {
                return false;
            }
            // Each input image becomes a matcher on image identity for the private SetImageOrder.
            return SetImageOrder(productInputImages.Select(i => (Func<NGLUImage, bool>)(image => image.ProductInputImage == i)).ToArray(), pageIndex, regionIDs);
        }

        public bool SetImageOrder(IProductCompoundInputLayoutInfo[] productInputs, int pageIndex, string[] regionIDS = null)
        {
            if (null == productInputs)
            {
                return false;
            }
            // An image matches its compound input, or the input image that input carries.
            return SetImageOrder(productInputs.Select(p => (Func<NGLUImage, bool>)(image => image.ProductInput == p
                || (null != p && null != p.ProductInputImage && image.ProductInputImage == p.ProductInputImage))).ToArray(), pageIndex, regionIDS);
        }

        /// <summary>
        /// Places the page's images in the regions of its current layout in the order given: the image of the i-th input
        /// goes to the region regionIDs[i], or without region ids to the i-th region.
        /// </summary>
        private bool SetImageOrder(Func<NGLUImage, bool>[] inputs, int pageIndex, string[] regionIDs)
        {
            // At least two images are needed for any reordering.
            INGLUPageLayout layout = GetPageLayout(pageIndex);
            if (null == layout || inputs.Length < 2)
            {
                return false;
            }
            // The current layout's regions are collected in region order.
            List<NGLURegion> regions = Enumerable.Range(0, layout.GetNumberOfRegions()).Select(i => layout.GetRegion(i)).ToList();
            // Each matcher picks the first image placed in a region that it matches; one unmatched
            // input aborts the whole call before anything moves.
            List<NGLUImage> images = inputs.Select(match => regions.Select(r => r.GetMyObject() as NGLUImage).FirstOrDefault(i => null != i && match(i))).ToList();
            if (images.Any(i => null == i))
            {
                return false;
            }
            // Swaps run in order, so later steps see the moves of earlier ones; for example with A
            // in r0 and B in r1, the order [B, A] moves B to r0 and A to r1, and the second step
            // then finds A already in place.
            for (int i = 0; i < images.Count; i++)
            {
                // With region ids the target is looked up by id; without them it is the region at
                // the same position; a missing target skips the image.
                NGLURegion target = (null != regionIDs && i < regionIDs.Length) ? regions.FirstOrDefault(r => r.RegionID == regionIDs[i]) : (i < regions.Count ? regions[i] : null);
                NGLURegion current = images[i].GetMyObject() as NGLURegion;
                if (null == target || null == current || target == current)
                {
                    continue;
                }
                // The target's previous image and its text boxes move to the region the image
                // leaves.
                NGLUObject other = target.GetMyObject();
                List<NGLUTextBox> otherTextBoxes = target.GetMyTextBoxes();
                target.SetMyObject(images[i]);
                target.SetMyTextBoxes(current.GetMyTextBoxes());
                images[i].SetMyObject(target);
                current.SetMyObject(other);
                current.SetMyTextBoxes(otherTextBoxes);
                // The back-link is updated only when the target had an image.
                if (null != other)
                {
                    other.SetMyObject(current);
                }
            }
            // Image sizes are worked out again for the new placement.
            layout.CalculateImageSize(layout.IsLeft, layout.IsSuperGlued);
            mDirty = true;
            return true;
        }

        #endregion
    }
}
