/*
 * Turns a set of image sources and their orientation edits into a few alternative collage page
 * layouts, returned as NGLU canvas pages measured in inches. Each source becomes an
 * ImageProperties region sized on a grid of VIRTUAL_RESOLUTION units per inch. Those regions go to
 * the AutoPageLayout control, and each returned "x y width height" string is converted into an
 * NGLUCanvasRegion offset by the page edge. After every page the result is saved and fed back as
 * the starting regions for the next page, and an x/y fingerprint of each saved layout is used to
 * reject near-duplicate arrangements. Page size, edge and factors must be set, and a source-taking
 * BuildNGLULayouts overload must run, before the other overloads, which reuse the regions and
 * history it builds.
 */
using System;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.AutoPageLayout;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using System.Collections;
using System.Collections.Generic;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.PrintScanner;

namespace Velneto.PM.AppObjects
{
    public class NGLUPageLayoutHelper
    {
        /// <summary>
        /// Size and placement of one region in virtual units; Type is TYPE_PICTURE or TYPE_TEXT.
        /// Because it is a struct boxed in an ArrayList, every change in this class unboxes a copy,
        /// edits it and stores it back into the list; editing the copy alone would leave the list
        /// unchanged.
        /// </summary>
        private struct ImageProperties
        {
            public int Top;
            public int Left;
            public int Height;
            public int Width;
            public int Type;
        }

        private const int TYPE_PICTURE = 0;
        private const int TYPE_TEXT = 1;
        private const int MAX_SHUFFLE_TRIES = 3;
        /// <summary>
        /// Virtual units per inch: page inches are multiplied by it before layout, and layout
        /// results are divided by it to get back to inches.
        /// </summary>
        private const int VIRTUAL_RESOLUTION = 100;
        private const int MAX_LAYOUTS = 3;
        /// <summary>
        /// Largest fraction of usable page height and width a region may already reach and still
        /// pass CanMakeImageBigger(string).
        /// </summary>
        public const double MAX_PERCENTAGE = 0.6;
        /// <summary>
        /// Fraction of usable page size that sets the lower threshold for the smallest picture in
        /// CanMakeImageBigger(string) when the requested region is a picture; MIN_TEXT_PERCENTAGE
        /// is used for text regions.
        /// </summary>
        private const double MIN_PERCENTAGE = 0.07;
        public const double MIN_TEXT_PERCENTAGE = 0.03;
        /// <summary>
        /// CanMakeImageBigger() returns false once more GrowRegion assignments than this have
        /// happened since the last Reset.
        /// </summary>
        private const int MAX_MAKE_BIGGER_COUNT = 3;



        /// <summary>
        /// Created on first use in PageLayOut, then reused and re-initialised on each call.
        /// </summary>
        Velneto.RetailPlatform.AutoPageLayout.PageLayout _thePageLayOutControl;
        /// <summary>
        /// Scale for an enlarged region's width and height; for example 100 x 150 becomes 140 x
        /// 210.
        /// </summary>
        private double _sizeChangeFactor = 1.4;
        /// <summary>
        /// Spread of starting region sizes passed through getVary; at its default of 0 every region
        /// starts at full size.
        /// </summary>
        private double _varyFactor;
        private double _pageWidthInches;
        private double _pageHeightInches;
        private short _autoLayoutPageWidthPixels;
        private short _autoLayoutPageHeightPixels;
        private ArrayList _sources;
        private ArrayList _productEdits;
        /// <summary>
        /// Passed to the layout control's SetImageScaleFactor on every layout run.
        /// </summary>
        private float _spaceFactor = 0.95f;
        /// <summary>
        /// Page margin in inches: subtracted twice from each page dimension before layout and added
        /// back to each region's X and Y.
        /// </summary>
        private double _edgeInInches = 0.4;
        /// <summary>
        /// Per-source size multipliers from getVary, indexed like _sources.
        /// </summary>
        protected double[] _varyFactorArray;
        /// <summary>
        /// Stack of the string arrays of saved layouts; the top is the most recent.
        /// </summary>
        protected Stack _previousLayoutResults;
        /// <summary>
        /// Retries used by the latest GetAutoLayoutPage; BuildNGLULayouts stops adding pages when
        /// it equals MAX_SHUFFLE_TRIES.
        /// </summary>
        private int _shuffletries=0;
        /// <summary>
        /// Current ImageProperties for each source, in the same order as _sources.
        /// </summary>
        private ArrayList _regions;
        private int _currentNGLUPage = 0;
        private int _makeBiggerCount = 0;
        private int _num_layouts = 1;
        /// <summary>
        /// Index of the region to enlarge on the next build; -1 means none.
        /// </summary>
        private int _growRegion = -1;
        /// <summary>
        /// One list of (x - y) / (i + 1) values per saved layout, compared against new layouts by
        /// LayoutXYUnique.
        /// </summary>
        List<List<double>> _saveXYDeltas;
        /// <summary>
        /// Number of LayoutXYUnique calls in the current build that found a new arrangement;
        /// GetAutoLayoutPage compares it with _num_layouts.
        /// </summary>
        private int _numUniqueLayoutsGenerated = 0;
        #region Properties
        public int GrowRegion
        {
            get { return _growRegion; }
            set 
            {
                _growRegion = value;
                // Each assignment counts as one request, even of -1 or the same index;
                // CanMakeImageBigger() limits these and Reset zeroes the count.
                _makeBiggerCount++;// Make bigger iteration increase
            }
        }
        public double SizeChangeFactor
        {
            get { return _sizeChangeFactor; }
            set { _sizeChangeFactor = value; }
        }
        public double VaryFactor
        {
            get { return _varyFactor; }
            set { _varyFactor = value; }
        }
        public double EdgeWidth
        {
            get { return _edgeInInches; }
            set { _edgeInInches = value; }
        }
        public float SpaceFactor
        {
            get { return _spaceFactor; }
            set { _spaceFactor = value; }
        }
        public double PageWidth
        {
            get { return _pageWidthInches; }
            set { _pageWidthInches = value; }
        }
        public double PageHeight
        {
            get { return _pageHeightInches; }
            set { _pageHeightInches = value; }
        }
        #endregion
        #region Init calcs
        /// <summary>
        /// Clears the layout history, saved titles and fingerprints from any earlier build. It must
        /// run before SetSources and SetProductEdits because it sets _sources and _productEdits to
        /// null.
        /// </summary>
        private void Initialize()
        {
            if (_previousLayoutResults != null)
            {
                _previousLayoutResults.Clear();
                _previousLayoutResults = null;
            }
            _previousLayoutResults = new Stack();

            if (_layoutRegionsList != null)
            {
                _layoutRegionsList.Clear();
                _layoutRegionsList = null;
            }
            _layoutRegionsList = new List<LayoutRegion>();

            if (_sources != null)
            {
                _sources.Clear();
                _sources = null;
            }
            if (_productEdits != null)
            {
                _productEdits.Clear();
                _productEdits = null;
            }
            if (_varyFactorArray != null)
            {
                _varyFactorArray = null;
            }
            if (_saveXYDeltas != null)
            {
                _saveXYDeltas.Clear();
                _saveXYDeltas = null;
            }
            _saveXYDeltas = new List<List<double>>();
        }
        /// <summary>
        /// Copies the array; its order must match the product edits, since InitRegions pairs them
        /// by index.
        /// </summary>
        public void SetSources(Velneto.RetailPlatform.Input.ISource[] sources)
        {
            _sources = new ArrayList(sources.Length);
            for (int i = 0; i < sources.Length; i++)
            {
                _sources.Add(sources[i]);
            }
        }

        public void SetProductEdits(Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits[] productEdits)
        {
            _productEdits = new ArrayList(productEdits.Length);
            for (int i = 0; i < productEdits.Length; i++)
            {
                _productEdits.Add(productEdits[i]);
            }
        }

        /// <summary>
        /// Returns 0 before any sources are set.
        /// </summary>
        public int NumSources
        {
            get
            {
                if (_sources != null)
                {
                    return _sources.Count;
                }
                else
                {
                    return 0;
                }
            }
        }
        #endregion

        #region NGLU Builders
        /// <summary>
        /// Builds the page layouts in which the sources can be arranged on the page.
        /// </summary>
        /// <returns>List of NGLU layout pages</returns>
        public List<NGLUXMLPage> BuildNGLULayouts(ISource[] sources, ProductEdits[] productEdits)
        {
            // Order matters: history is cleared first, sources and edits must exist before
            // InitRegions reads them, and InitNumLayouts then picks the page count from the source
            // count.
            Initialize();
            SetSources(sources);
            SetProductEdits(productEdits);
            InitRegions();
            InitNumLayouts();
            return BuildNGLULayouts();
        }

        public List<NGLUXMLPage> BuildNGLULayouts(ISource[] sources, ProductEdits[] productEdits, NGLUPageLayoutProgressHandler onLayoutProgress)
        {
            // The handler is added again on every call, so passing the same handler to several
            // builds makes it fire once per addition.
            if (onLayoutProgress != null)
                OnNGLUPageLayoutProgress += onLayoutProgress;
            Initialize();
            SetSources(sources);
            SetProductEdits(productEdits);
            InitRegions();
            InitNumLayouts();
            return BuildNGLULayouts();
        }

        /// <summary>
        /// Reuses the sources, regions and saved history of the previous build without calling
        /// Initialize. Earlier pages' fingerprints therefore still count, and a repeat of them is
        /// treated as a duplicate.
        /// </summary>
        public List<NGLUXMLPage> BuildNGLULayouts(int numLayouts)
        {
            _num_layouts = numLayouts;
            return BuildNGLULayouts();
        }

        public List<NGLUXMLPage> BuildNGLULayouts()
        {
            string[] strImageDim, strTempDim;
            string strDelimiter = " ";
            char[] charDelimiter = strDelimiter.ToCharArray();

            List<NGLUXMLPage> pageLayouts = new List<NGLUXMLPage>();

            // Unique layout counter must be set to its default 
            _numUniqueLayoutsGenerated = 0;

            // Applies a pending GrowRegion request once, then clears it so later layout passes do
            // not enlarge the region again.
            for (int i = 0; i < _sources.Count; i++)
            {
                ImageProperties ipRegion = (ImageProperties)_regions[i];
                if (i == _growRegion){
                    ipRegion.Width = (int)(ipRegion.Width * _sizeChangeFactor);
                    ipRegion.Height = (int)(ipRegion.Height * _sizeChangeFactor);
                    _regions[i] = ipRegion;
                    _growRegion = -1;// Resetting this to prevent a second enlarging
                }
            }


            // The returned list can hold fewer than _num_layouts pages when the retries run out.
            for (int i = 0; i < _num_layouts; i++)
            {
                _currentNGLUPage = i;
                strImageDim = GetAutoLayoutPage(i);
                // _shuffletries equals MAX_SHUFFLE_TRIES only when the last retry loop in
                // GetAutoLayoutPage ended without a new arrangement, so no further pages are
                // produced.
                if (_shuffletries == MAX_SHUFFLE_TRIES)
                    break;
                NGLUXMLPage pagelayout = new NGLUXMLPage();

                pagelayout.Canvas = new NGLUCanvas();

                var nGLUCanvasRegions = new List<NGLUCanvasRegion>();

                pagelayout.Author = "AutoCollage";
                pagelayout.Copyright = "Velneto";
                pagelayout.Date = DateTime.Now;
                // The title is also the key that UpdateRegions(string) searches for; if titles
                // repeat, the first saved match wins.
                pagelayout.Title = DateTime.Now.ToString() + "_" + i.ToString();
                pagelayout.Label = "AutoCollage";
                pagelayout.Canvas.Height = (decimal)_pageHeightInches;
                pagelayout.Canvas.Width = (decimal)_pageWidthInches;

                for (int j = 0; j < _sources.Count; j++)
                {
                    // Each entry is "x y width height" in virtual units, split on spaces into at
                    // most four parts. Entries come in PageLayOut's sorted order, so j and
                    // RegionId are positions in that order.
                    strTempDim = strImageDim[j].Split(charDelimiter, 4);
                    var nGLUCanvasRegion = new NGLUCanvasRegion();


                    // Example: "120 40 300 200" with a 0.4 edge gives XLoc 1.6, YLoc 0.8, Width 3
                    // and Height 2 inches. Only X and Y get the edge, because the layout was
                    // computed inside the page already reduced by the margins.
                    double doubleValueDecimal = double.Parse(strTempDim[1]) / VIRTUAL_RESOLUTION + _edgeInInches;
                    nGLUCanvasRegion.YLoc =  (decimal)doubleValueDecimal;
                    doubleValueDecimal = double.Parse(strTempDim[0]) / VIRTUAL_RESOLUTION + _edgeInInches;
                    nGLUCanvasRegion.XLoc = (decimal)doubleValueDecimal;
                    nGLUCanvasRegion.Width = (decimal)(int.Parse(strTempDim[2])) / VIRTUAL_RESOLUTION;
                    nGLUCanvasRegion.Height = (decimal)(int.Parse(strTempDim[3])) / VIRTUAL_RESOLUTION;
                    nGLUCanvasRegion.Justification = "NONE";
                    nGLUCanvasRegion.TextSize = 12;
                    nGLUCanvasRegion.TextXLoc = 0;
                    nGLUCanvasRegion.TextYLoc = 0;
                    nGLUCanvasRegion.TextWidth = 0;
                    nGLUCanvasRegion.TextHeight = 0;
                    nGLUCanvasRegion.RegionId = j.ToString();

                    nGLUCanvasRegions.Add(nGLUCanvasRegion);
                }

                pagelayout.Canvas.Region = nGLUCanvasRegions.ToArray();
                pageLayouts.Add(pagelayout);

                // Reports the total page count and the 1-based number of the page just finished.
                if (onRenderDone != null)
                    onRenderDone(_num_layouts, _currentNGLUPage + 1);

				// Save the layout for use in calculating regions on next iteration
				SaveLayout( pagelayout.Title, strImageDim );
				// Loads this result's positions and sizes into _regions, so the next pass starts
				// from the arrangement just produced rather than from the initial sizes.
				UpdateRegions( strImageDim, _sources.Count );
            }
            return pageLayouts;
        }
        #endregion

        /// <summary>
        /// Returns multipliers that shrink linearly by VaryFactor / numImages per image. For
        /// example, VaryFactor 0.5 and 4 images give 1, 0.875, 0.75 and 0.625. With zero images the
        /// array is empty.
        /// </summary>
        protected double[] getVary(int numImages)
        {
            double[] vary = new double[numImages];
            // Calculate the vary factor dependent on the number of images
            double increment = VaryFactor / numImages;
            for (int i = 0; i < numImages; i++)
            {
                vary[i] = 1 - i * increment;
            }

            return vary;
        }


        /// <summary>
        /// Any count other than 1 or 2, including 0, gives three layouts.
        /// </summary>
        private void InitNumLayouts()
        {
            if (_sources.Count == 1)
            {
                _num_layouts = 1;
            }
            else if (_sources.Count == 2)
            {
                _num_layouts = 2;
            }
            else
            {
                _num_layouts = 3;
            }
        }

        /// <summary>
        /// Starts each region at the top-left with a height of vary * 100 units and a width scaled
        /// by the image's aspect ratio after orientation.
        /// </summary>
        private void InitRegions()
        {
            _regions = new ArrayList(_sources.Count);
            _varyFactorArray = this.getVary(_sources.Count);

            for (int i = 0; i < _sources.Count; i++)
            {
                ImageProperties ipRegion;
                ipRegion = new ImageProperties();
                ipRegion.Top = 0;
                ipRegion.Left = 0;
                IFileImageSource imageFileSource = _sources[i] as IFileImageSource;
                double widthAtOriginalResolution = 0;
                double heightAtOriginalResolution = 0;
                if (imageFileSource != null)
                {
                    widthAtOriginalResolution = imageFileSource.Width;
                    heightAtOriginalResolution = imageFileSource.Height;
                }
                else
                {
                    ScanImageSource scanImageSource = _sources[i] as ScanImageSource;
                    // For a source that is not a file image, the scan source's maximum horizontal
                    // and vertical resolution are used as width and height.
                    widthAtOriginalResolution = ((ImageSource)scanImageSource).MaxHorizontalResolution;
                    heightAtOriginalResolution = ((ImageSource)scanImageSource).MaxVerticalResolution;
                }
                ProductEdits productEdit = _productEdits[i] as ProductEdits;

                double originalAspectRatio = 1;

                // Portrait uses width / height and landscape uses height / width. Any other
                // orientation keeps a ratio of 1, giving a square region.
                switch (productEdit.Orientation)
                {
                    case Orientation.Portrait:
                    case Orientation.PortraitUpsideDown:
                        originalAspectRatio = widthAtOriginalResolution / heightAtOriginalResolution;
                        break;
                    case Orientation.Landscape:
                    case Orientation.LandscapeUpsideDown:
                        originalAspectRatio = heightAtOriginalResolution / widthAtOriginalResolution;
                        break;
                }

                var maxPossibleImageRegionHeight = VIRTUAL_RESOLUTION;
                var maxImageRegionHeightWithOriginalAspectRatio = (int)(VIRTUAL_RESOLUTION * originalAspectRatio);

                // Example: a 3000 x 2000 portrait image has a ratio of 1.5, so its full width is
                // 150. At vary 0.875 it gets Height 87 and Width 131, because both results are
                // truncated to int.
                ipRegion.Height = (int)(_varyFactorArray[i] * maxPossibleImageRegionHeight);
                ipRegion.Width = (int)(_varyFactorArray[i] * maxImageRegionHeightWithOriginalAspectRatio);
                ipRegion.Type = TYPE_PICTURE;
                _regions.Add(ipRegion);
            }
        }

        /// <summary>
        /// Usable page size is the page minus both margins in virtual units. For example, an 8 x 10
        /// inch page with a 0.4 edge gives 720 wide by 920 high. The layout is then recomputed
        /// until its fingerprint differs from the saved ones or the retries run out.
        /// </summary>
        public string[] GetAutoLayoutPage(int pageIndex)
        {
            //Get the page layout
            //We reduce the page height and width by twice the edge width to ensure that the printer can render it completely. NGLU does this, we have to manually for the photobook
            _autoLayoutPageHeightPixels = (short)((_pageHeightInches * VIRTUAL_RESOLUTION) - (2 * (_edgeInInches * VIRTUAL_RESOLUTION)));
            _autoLayoutPageWidthPixels = (short)((_pageWidthInches * VIRTUAL_RESOLUTION) - (2 * (_edgeInInches * VIRTUAL_RESOLUTION)));


            string[] layout = PageLayOut(_sources.Count, _autoLayoutPageHeightPixels, _autoLayoutPageWidthPixels, _regions);

            _shuffletries = 0;
            // Each LayoutXYUnique call that returns true also increments
            // _numUniqueLayoutsGenerated.
            while (!LayoutXYUnique(layout) && _shuffletries < MAX_SHUFFLE_TRIES)
            {
                layout = PageLayOut(_sources.Count, _autoLayoutPageHeightPixels, _autoLayoutPageWidthPixels, _regions);
                _shuffletries++;
            }

            // The current layout still fails the uniqueness test here, so the loop recomputes with
            // the enlarged first region up to three more times. The enlargement stays in _regions
            // for later pages.
            if (_shuffletries == MAX_SHUFFLE_TRIES && _numUniqueLayoutsGenerated < _num_layouts)
            {
                //special case, we tried same layout thrice so lets enlarge first photo and generate new layout
                ImageProperties ipRegion = (ImageProperties)_regions[0];
                ipRegion.Width = (int)(ipRegion.Width * _sizeChangeFactor);
                ipRegion.Height = (int)(ipRegion.Height * _sizeChangeFactor);
                _regions[0] = ipRegion;
                _shuffletries = 0;
                while (!LayoutXYUnique(layout) && _shuffletries < MAX_SHUFFLE_TRIES)
                {
                    layout = PageLayOut(_sources.Count, _autoLayoutPageHeightPixels, _autoLayoutPageWidthPixels, _regions);
                    _shuffletries++;
                }
            }
            return layout;
        }

        /// <summary>
        /// Returns the event's delegate, which is null when no handler is attached, so
        /// BuildNGLULayouts can invoke it directly.
        /// </summary>
        public NGLUPageLayoutHelper.NGLUPageLayoutProgressHandler onRenderDone
        {
            get { return OnNGLUPageLayoutProgress; }
        }

        /// <summary>
        /// Receives the total number of pages and the 1-based number of the page just built.
        /// </summary>
        public delegate void NGLUPageLayoutProgressHandler(int numPageLayouts, int currentpageLayout);

        public event NGLUPageLayoutProgressHandler OnNGLUPageLayoutProgress;

		public NGLUPageLayoutHelper()
		{
		}

        public NGLUPageLayoutHelper(NGLUPageLayoutHelper.NGLUPageLayoutProgressHandler onLayoutProgress)
        {
            if (onLayoutProgress != null)
                OnNGLUPageLayoutProgress += onLayoutProgress;
        }

        public void SetProgressEventHandler(NGLUPageLayoutHelper.NGLUPageLayoutProgressHandler onLayoutProgress)
        {
            if (onLayoutProgress != null)
                OnNGLUPageLayoutProgress += onLayoutProgress;
        }

		/// <summary>
		/// Update regions based on a previously saved layout
		/// </summary>
		/// <param name="title"></param>
		public virtual void UpdateRegions(string title)
		{
			string[] strTmpDim;
			string strDelimiter = " ";
			char[] charDelimiter = strDelimiter.ToCharArray();

            string[] strImageDim1 = null;

			int numImages = _sources.Count;

            foreach (LayoutRegion layoutRegion in _layoutRegionsList)
            {
                if (layoutRegion.title.Equals(title))
                {
                    strImageDim1 = layoutRegion.regions;
                    break;
                }
            }


            // Throws when the saved layout has fewer entries than there are sources.
            if (numImages > strImageDim1.Length)
            {
                throw new Exception("Sanity Check: numImages greater than number of layouts");
            }

		
			for (int i = 0; i < numImages; i++)
			{
				strTmpDim = strImageDim1[i].Split(charDelimiter, 4);
				ImageProperties ipRegion = (ImageProperties)_regions[i];
				ipRegion.Left = int.Parse(strTmpDim[0]);
				ipRegion.Top = int.Parse(strTmpDim[1]);
				ipRegion.Width = int.Parse(strTmpDim[2]);
				ipRegion.Height = int.Parse(strTmpDim[3]);
				_regions[i] = ipRegion;
			}

		}
            
		/// <summary>
		/// Update regions based on the given layout results.
		/// This allows us to update our regions for the next pass without
		/// actually rendering the intermediate layout pages.
		/// </summary>
		/// <param name="strImageDim"></param>
		/// <param name="intNumImages"></param>
		protected virtual void UpdateRegions(string[] strImageDim, int intNumImages)
		{
			string[] strTmpDim;
			string strDelimiter = " ";
			char[] charDelimiter = strDelimiter.ToCharArray();


			if (intNumImages > strImageDim.Length)
			{
				throw new Exception("Sanity Check: numImages greater than number of layouts");
			}

				for (int i = 0; i < intNumImages; i++)
				{
					strTmpDim = strImageDim[i].Split(charDelimiter, 4);
					ImageProperties ipRegion = (ImageProperties)_regions[i];
					ipRegion.Left = int.Parse(strTmpDim[0]);
					ipRegion.Top = int.Parse(strTmpDim[1]);
					ipRegion.Width = int.Parse(strTmpDim[2]);
					ipRegion.Height = int.Parse(strTmpDim[3]);
					_regions[i] = ipRegion;
				}

		}

        /// <summary>
        /// Returns true when nothing is saved yet or when any entry differs as text from the most
        /// recently saved layout. It compares only as many entries as currResults holds.
        /// </summary>
        protected virtual bool LayoutChanged(string[] currResults)
        {
            bool ret = true;
            if (_previousLayoutResults.Count > 0)
            {
                ret = false;
                string[] prevResults = (string[])_previousLayoutResults.Peek();
                for(int i=0;i<currResults.Length;i++)
                {
                    if (!currResults[i].Equals(prevResults[i]))
                    {
                        ret = true;
                        break;
                    }
                }
            }
            return ret;
        }

        //Check if we are creating new combinations not seen before
        protected virtual bool LayoutXYUnique(string[] strImageDim)
        {
            bool retVal = true;
            int numPhotosCoinciding = 0;
            string[] strTmpDim;
            string strDelimiter = " ";
            char[] charDelimiter = strDelimiter.ToCharArray();
            List<double> deltas = new List<double>();

            for (int i = 0; i < strImageDim.Length; i++)
            {
                strTmpDim = strImageDim[i].Split(charDelimiter, 4);
                double x = double.Parse(strTmpDim[0]);
                double y = double.Parse(strTmpDim[1]);
                double dim = i+1;
                double delta = (x - y) / (dim);
                deltas.Add(delta);
            }
            //See if this combination was seen before
            for (int i = 0; i < _saveXYDeltas.Count; i++)
            {
                numPhotosCoinciding = 0;    //initialize
                List<double> prevDeltas = _saveXYDeltas[i];
                for (int j = 0; j < deltas.Count; j++)
                {
                    if (prevDeltas[j] > deltas[j]-10 && prevDeltas[j]<deltas[j]+10)
                    {
                        numPhotosCoinciding++;
                    }
                }
                if (numPhotosCoinciding == deltas.Count)
                {
                    retVal = false;
                    break;
                }
            }
            // The counter rises even when the caller later discards this layout.
            if(retVal)
                _numUniqueLayoutsGenerated++;
            return retVal;
        }

        /// <summary>
        /// Records the layout in three places: the stack read by LayoutChanged and
        /// CanMakeImageBigger, the fingerprints read by LayoutXYUnique, and the title list read by
        /// UpdateRegions(string).
        /// </summary>
        protected virtual void SaveLayout(string title, string[] strImageDim)
        {
            _previousLayoutResults.Push(strImageDim);
            SaveXYDeltas(strImageDim);
            LayoutRegion region = new LayoutRegion();
            region.title = title;
            region.regions = strImageDim;
            _layoutRegionsList.Add(region);
        }

        /// <summary>
        /// Uses the same fingerprint formula as LayoutXYUnique so the two stay comparable.
        /// </summary>
        private void SaveXYDeltas(string[] strImageDim)
        {
            string[] strTmpDim;
            string strDelimiter = " ";
            char[] charDelimiter = strDelimiter.ToCharArray();
            List<double> deltas = new List<double>();

            for (int i = 0; i < strImageDim.Length; i++)
            {
                strTmpDim = strImageDim[i].Split(charDelimiter, 4);
                double x = double.Parse(strTmpDim[0]);
                double y = double.Parse(strTmpDim[1]);
                double dim = i+1;
                double delta = (x - y) / (dim);
                deltas.Add(delta);
            }
            _saveXYDeltas.Add(deltas);
        }

        private List<LayoutRegion> _layoutRegionsList;

        /// <summary>
        /// A saved layout's title together with its sorted region strings.
        /// </summary>
        public struct LayoutRegion
        {
            public string title;
            public string[] regions;
        }
        /// <summary>
        /// Feeds the page size and every region size to the layout control and returns its "x y
        /// width height" strings. Note that SetPageDimension takes the width first, while this
        /// method's parameters give the height first.
        /// </summary>
        protected string[] PageLayOut(int numImages, Int16 shrtLayoutHeight, Int16 shrtLayoutWidth, ArrayList CollageImages)
        {
            // Create the layout control used to calculate the layout
            if (_thePageLayOutControl == null)
            {
                _thePageLayOutControl = new Velneto.RetailPlatform.AutoPageLayout.PageLayout();
            }

            _thePageLayOutControl.Initialize(numImages);

            _thePageLayOutControl.SetImageScaleFactor(_spaceFactor);

            // Set the page dimension
            _thePageLayOutControl.SetPageDimension(shrtLayoutWidth, shrtLayoutHeight);

            // Set the dimension for all the regions
            for (int i = 0; i < numImages; i++)
            {
                ImageProperties ipRegion = (ImageProperties)CollageImages[i];
                // Enlarges a pending grow region and writes it back into the shared list. Within
                // BuildNGLULayouts the request is already cleared before this runs.
                if (i == _growRegion){
                    ipRegion.Width = (int)(ipRegion.Width * _sizeChangeFactor);
                    ipRegion.Height = (int)(ipRegion.Height * _sizeChangeFactor);
                    CollageImages[i] = ipRegion;
                }
                _thePageLayOutControl.SetImageDimension(i, ipRegion.Width, ipRegion.Height);
            }

            // Let the layout control calculate how to lay out the images
            _thePageLayOutControl.CalculateImageLayout();

            // Obtain the predicted result from the layout control
            string[] strImageDim = new string[numImages];
            for (int i = 0; i < numImages; i++)
            {
                strImageDim[i] = _thePageLayOutControl.GetImageLocation(i);
            }

			List<string> strImageDimList = new List<string>();
			for (int i = 0; i < strImageDim.Length; i++)
			{
				strImageDimList.Add(strImageDim[i]);
			}
			// The sort compares the strings as text, so "90 ..." sorts after "120 ...". As a
			// result, entry i need not belong to image i.
			strImageDimList.Sort();
			string[] strImageDimArray = new string[numImages];
			for (int i = 0; i < strImageDim.Length; i++)
			{
				strImageDimArray[i] = strImageDimList[i];
			}

			return strImageDimArray;
        }

        /// <summary>
        /// Zeroes the enlargement count, so CanMakeImageBigger() allows requests again; always
        /// returns true.
        /// </summary>
        public bool Reset()
        {
            _makeBiggerCount = 0;
            return true;
        }

        /// <summary>
        /// True while at most MAX_MAKE_BIGGER_COUNT GrowRegion assignments have been made, so it
        /// turns false after the fourth.
        /// </summary>
        public bool CanMakeImageBigger()
        {
            if (_makeBiggerCount > MAX_MAKE_BIGGER_COUNT)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The region must be non-negative, a layout must already be saved, and there must be at
        /// least two sources. The region must not yet exceed 60% of the usable page height or
        /// width, and the smallest picture must not fall below half of the minimum size.
        /// </summary>
        public bool CanMakeImageBigger(string regionID)
        {
            int intRegion = Convert.ToInt32(regionID);
            if (intRegion < 0)
            {
                return false;
            }

            //Make sure we going to produce a result
            if (_previousLayoutResults.Count == 0)
            {
                return false;
            }

            int iHeight = ((ImageProperties)_regions[intRegion]).Height;
            int iWidth = ((ImageProperties)_regions[intRegion]).Width;

            // Uses the usable page size computed by the latest GetAutoLayoutPage.
            double fInchtoVirtualPixelsLayoutHeight = _autoLayoutPageHeightPixels;
            double fInchtoVirtualPixelsLayoutWidth = _autoLayoutPageWidthPixels;

            double maxFactor = MAX_PERCENTAGE;
            int iBigerLayoutHeight = (int)(fInchtoVirtualPixelsLayoutHeight * maxFactor);
            int iBigerLayoutWidth = (int)(fInchtoVirtualPixelsLayoutWidth * maxFactor);

            // The threshold depends on the requested region's type but is checked against the
            // smallest picture.
            double minValue = (((ImageProperties)_regions[intRegion]).Type == TYPE_PICTURE) ? MIN_PERCENTAGE : MIN_TEXT_PERCENTAGE;
            int iSmallerLayoutHeight = (int)(fInchtoVirtualPixelsLayoutHeight * minValue);
            int iSmallerLayoutWidth = (int)(fInchtoVirtualPixelsLayoutWidth * minValue);

            if (iHeight > iBigerLayoutHeight || iWidth > iBigerLayoutWidth || _sources.Count < 2)
            {
                return false;
            }

            int iSmallerRegion = smallestPic();

            int iSmallerHeight = ((ImageProperties)_regions[iSmallerRegion]).Height;
            int iSmallerWidth = ((ImageProperties)_regions[iSmallerRegion]).Width;

            // Example on a 720 x 920 page with a picture: 920 * 0.07 gives 64, halved to 32; 720 *
            // 0.07 gives 50, halved to 25. A smallest picture under 32 high or under 25 wide
            // blocks the enlargement.
            if ((iSmallerHeight < iSmallerLayoutHeight / 2) || (iSmallerWidth < iSmallerLayoutWidth / 2))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the index of the picture region with the smallest area, keeping the first index
        /// on ties, or -1 when there are no picture regions.
        /// </summary>
        protected int smallestPic()
        {
            Int64 smallest = 10000000000;
            int sregion = -1;
            
            for (int i = 0; i < _regions.Count; i++)
            {
                if (_regions[i] != null && ((ImageProperties)_regions[i]).Type == TYPE_PICTURE)
                {
                    int iSmallerHeight = ((ImageProperties)_regions[i]).Height;
                    int iSmallerWidth = ((ImageProperties)_regions[i]).Width;
                    if (iSmallerHeight * iSmallerWidth < smallest)
                    {
                        smallest = iSmallerHeight * iSmallerWidth;
                        sregion = i;
                    }
                }

            }
            return sregion;
        }
    }

}
