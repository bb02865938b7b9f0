/*
 * Lets a kiosk user pick a border theme, grouped by category, and streams theme thumbnails to the
 * form through a per-category thumbnail cache. EnteringForm first calls LoadCreatives, which fills
 * _categories and _currentThemesByCategory and then strips disabled sizes. It then restores the
 * saved indices and, for autocollage applications with no bordered categories, switches to a
 * single avatar theme built from configured backgrounds. The cache asks this class for Count and
 * GetRenderableImage, and images it reports for the current page are passed on through
 * ThumbnailReady. HandleAction writes the chosen selection back into the shared State before
 * navigation continues.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ProductSupport;
using System.Collections;

using System.Drawing;
namespace Velneto.PM.Views.Products
{
	public class FormSelectThemeController: KioskFormController, FormSelectTheme.IController, Velneto.RetailPlatform.Imaging.ImageObjects.ThumbnailCache.ISupplyRenderables
	{
		protected const string _cacheName = "FormSelectThemeCache";
		const string _AvatarThemeName = "FormSelectTheme.AvatarThemeName";
		const string _AvatarCategoryName = "FormSelectTheme.AvatarCategoryName";
		/// <summary>
		/// Returned as the background count for the single avatar theme, independent of how many
		/// backgrounds GetGraphicBackgrounds finds.
		/// </summary>
		const int _AvatarThemeBackgrounds = 9;

		protected Velneto.RetailPlatform.Logging.LoggingHelper _logger;
		/// <summary>
		/// Keyed by category name; each value holds one ProductSelectionList per theme, and each
		/// list holds that theme's sizes. LoadCreatives keeps every name left in _categories
		/// present as a key here.
		/// </summary>
		protected System.Collections.Generic.Dictionary<string, System.Collections.ArrayList> _currentThemesByCategory;
		protected System.Collections.ArrayList _categories;
		private string _appName;
		private string _retainSelection;

		/// <summary>
		/// Sent to GetBorderSetsFor so only borders with this many image holes are returned; stays
		/// "1" unless State supplies a value.
		/// </summary>
		private string _imageHoleCount = "1";

		/// <summary>
		/// Creates a new FormSelectThemeController
		/// </summary>
		/// <param name="navigator">The navigator</param>
		public FormSelectThemeController(Navigator navigator)
			: base(navigator)
		{
			_logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormSelectThemeController");
		}
		
		public virtual void EnteringForm()
		{
          // Must be set before LoadCreatives, which lowercases _appName to detect the autocollage
          // case.
          _appName = this.State["application-name"] as string;
			LoadCreatives();
			
			if (this.State.Contains("selected-theme-category-index"))
			{
				// Indices restored from State let a returning user see the earlier selection; -1
				// means nothing is selected yet.
				SelectedCategoryIndex = (int)this.State["selected-theme-category-index"];
			}
			else
			{
				SelectedCategoryIndex = -1;
			}

			if (this.State.Contains("selected-theme-index"))
			{
				SelectedThemeIndex = (int)this.State["selected-theme-index"];
			}
			else
			{
				SelectedThemeIndex = -1;
			}

			if (this.State.Contains("override-theme-background-id"))
			{
				string [] byArray;
				string strTheme;

				byArray = new string[0];
				strTheme = this.State["override-theme-background-id"].ToString();
				// The value is a comma-separated pair: the first part becomes the background
				// override and the second the selected-background override.
				byArray = strTheme.Split(',');

				_themeBackGroundOverride = byArray[0];
				_themeBackGroundSelectedOverride = byArray[1];
			}
			//For AutoCollageStandAlone-Start
			//overwrite categories to only one item
			String strApp = _appName.ToLower(); 

			if (strApp.Contains("autocollage"))
			{
				// Autocollage with no category that has borders falls back to one avatar category,
				// and both indices default to 0 so the single theme starts out selected.
				if (_categories != null && _categories.Count == 0)
				{
					_showAvatarTheme = true;
					_categories.Add( "avatar" );

					if (SelectedThemeIndex == -1)
					{
						SelectedThemeIndex = 0;
					}

					if (SelectedCategoryIndex == -1)
					{
						SelectedCategoryIndex = 0;
					}
				}
			}
			else  //For AutoCollageStandAlone-End
			{
				_showAvatarTheme = false;
			}
		}

		string _themeBackGroundOverride = "";
		string _themeBackGroundSelectedOverride = "";

		#region ISupplyBackgroundThemes Members

		public string ThemeBackGroundOverride
		{
			get
			{
				return _themeBackGroundOverride;
			}
		}

		public string ThemeBackGroundSelectedOverride
		{
			get
			{
				return _themeBackGroundSelectedOverride;
			}
		}

		public int NumberOfCategories
		{
			// In avatar mode there is always exactly one category, whatever _categories holds.
			get 
			{
				//For AutoCollageStandAlone-Start
				if (_showAvatarTheme)
					return 1;
				//For AutoCollageStandAlone-End

				if (_categories != null)
					return _categories.Count;
				
				return 0;
			} 
		}

		private int _currentCategoryIndex;
		public int CurrentCategoryIndex
		{
			get { return _currentCategoryIndex; }
			set { _currentCategoryIndex = value; }
		}

		private int _selectedCategoryIndex = -1;
		public int SelectedCategoryIndex
		{
			get { return _selectedCategoryIndex;} 
			set { _selectedCategoryIndex = value; }
		}

		private int _selectedThemeIndex = -1;
		public int SelectedThemeIndex
		{
			get { return _selectedThemeIndex;} 
			set { _selectedThemeIndex = value; }
		}

		public string GetCategoryName(int index)
		{
			//For AutoCollageStandAlone-Start
			if (_showAvatarTheme)
			{
				return _AvatarCategoryName;
			}
			//For AutoCollageStandAlone-End

			if (_categories != null)
				return _categories[index].ToString();

			return "";
		}

		/// <summary>
		/// With the defaults a page shows 4 themes of 7 thumbnails each, so 4 × 7 = 28 thumbnails
		/// per page.
		/// </summary>
		private int _maxThumbsPerPage = 28;
		private int _maxThumbsPerTheme = 7;
		private int _maxThemesPerPage = 4;

		public int MaxThumbsPerPage
		{
			get { return _maxThumbsPerPage; }
			set { _maxThumbsPerPage = value; }
		}

		public int MaxThumbsPerTheme
		{
			get { return _maxThumbsPerTheme; }
			set { _maxThumbsPerTheme = value; }
		}
	
		public int MaxThemesPerPage
		{
			get { return _maxThemesPerPage; }
			set { _maxThemesPerPage = value; }
		}

		public virtual int MaximumPrintCount
		{
			get 
			{ 
				// Returns -1 when State holds no limit.
				if (this.State.Contains("maximum-print-count"))
					return (int)this.State["maximum-print-count"];

				return -1;
			}
		}

		public virtual void PageChanged( int newPageNumber )
		{
			_logger.LogInfo("Changing to image number " + newPageNumber);
			// _currentPage is what ThumbnailCache_OnImageReady compares against, so it is updated
			// before caching restarts for the new page.
			_currentPage = newPageNumber;
			StartCaching( newPageNumber );
		}

		
		/// <summary>
		/// Stop caching when going out of form
		/// </summary>
		public void StopCaching()
		{
			try
			{
				// The handler is detached only when the cache was running; a failure is logged and
				// not rethrown.
				if (ThumbnailCache.IsCaching)
				{
					ThumbnailCache.StopCaching();
					ThumbnailCache.OnImageReady -= new Velneto.RetailPlatform.Imaging.ImageObjects.ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
				}
			}
			catch (Exception ex)
			{
				_logger.LogWarn("Call to StopCaching() threw exception: " + ex.ToString());
			}
		}

		public void StartCaching(int page)
		{
			try
			{
				// A cache that is already running only has its page moved, so its window and
				// subscription stay as they are.
				if (ThumbnailCache.IsCaching)
				{
					ThumbnailCache.CurrentPage = page;
					return;
				}

				// Removing before adding keeps exactly one subscription even if the handler was
				// still attached from an earlier run.
				ThumbnailCache.OnImageReady -= new Velneto.RetailPlatform.Imaging.ImageObjects.ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
				ThumbnailCache.OnImageReady += new Velneto.RetailPlatform.Imaging.ImageObjects.ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
				// Pages are MaxThumbsPerPage thumbnails, with 2 pages ahead and 1 page behind the
				// requested page cached.
				ThumbnailCache.SetPageSize(this.MaxThumbsPerPage, CacheFuturePagesCount, CachePastPagesCount, page);
				ThumbnailCache.StartCaching();
			}
			catch (Exception ex)
			{
				_logger.LogWarn("Call to StartCaching() threw exception: " + ex.ToString());
			}
		}

		public int GetNumberOfThemesInCategory(string categoryName)
		{
			//For AutoCollageStandAlone-Start
			if (_showAvatarTheme)
				return 1;
			//For AutoCollageStandAlone-End

			if (_currentThemesByCategory != null && _currentThemesByCategory.ContainsKey(categoryName))
				return _currentThemesByCategory[categoryName].Count;

			return 0;
		}

		public string GetThemeNameInCategory(string categoryName, int themeIndex)
		{
			string themeName = null;

			//For AutoCollageStandAlone-Start
			if (_showAvatarTheme)
			{
				themeName = _AvatarThemeName;
				return themeName;
			}
			//For AutoCollageStandAlone-End

			if (_currentThemesByCategory != null && _currentThemesByCategory.ContainsKey(categoryName))
			{
				// A themeIndex at or beyond the theme count leaves themeName null.
				ArrayList theme = _currentThemesByCategory[categoryName] as ArrayList;

				if (themeIndex < theme.Count)
				{
					ProductSelectionList psl = theme[themeIndex] as ProductSelectionList;
					// The name shown for a theme is the UIName of its first size.
					themeName = psl.Item(0).UIName;
				}
			}

			return themeName;
		}

		public int GetNumberOfBackgroundsForTheme(string categoryName, int themeIndex)
		{
			int retVal = 0;

			//For AutoCollageStandAlone-Start
			if (_showAvatarTheme)
			{
				return _AvatarThemeBackgrounds;
			}
			//For AutoCollageStandAlone-End

			if (_currentThemesByCategory != null && _currentThemesByCategory.ContainsKey(categoryName))
			{
				ArrayList theme = _currentThemesByCategory[categoryName] as ArrayList;

				if (themeIndex < theme.Count)
				{
					ProductSelectionList psl = theme[themeIndex] as ProductSelectionList;
					// Returns the number of sizes in the theme, or 0 when the category or index is
					// unknown.
					retVal = psl.Count;
				}
			}

			return retVal;			
		}

		public Velneto.RetailPlatform.Input.IRenderable GetRenderableImage(int index)
		{
			//For AutoCollageStandAlone-Start
			Velneto.RetailPlatform.Imaging.ImageObjects.FileImageSource fileImageSource = null;

			if (_showAvatarTheme)
			{
				// Avatar thumbnails wrap through the configured backgrounds by index modulo
				// MaxThumbsPerTheme, e.g. index 9 with 7 per theme gives background 2.
				int thumbnailIndex = index % MaxThumbsPerTheme;

				ArrayList backgrounds = GetGraphicBackgrounds();

				fileImageSource = new Velneto.RetailPlatform.Imaging.ImageObjects.FileImageSource(backgrounds[thumbnailIndex] as string, "KioskFile");
			}
				//For AutoCollageStandAlone-End
			else
			{
			
				try
				{
					// Thumbnails are laid out one row per theme: with 7 per theme, index 16
					// selects theme 16 / 7 = 2 and size 16 % 7 = 2 in the current category.
					int categoryIndex = index / MaxThumbsPerTheme;
					int thumbnailIndex = index % MaxThumbsPerTheme;

					ArrayList theme = _currentThemesByCategory[_categories[CurrentCategoryIndex].ToString()] as ArrayList;
					ProductSelectionList psl = theme[categoryIndex] as ProductSelectionList;

					// A theme with fewer sizes than MaxThumbsPerTheme leaves the rest of its row
					// empty, signalled by returning null.
					if (thumbnailIndex > psl.Count - 1)
						return null;

					fileImageSource = new Velneto.RetailPlatform.Imaging.ImageObjects.FileImageSource(GetCreativePath(psl.Item(thumbnailIndex)), "KioskFile");
				}
				catch
				{
					// Any lookup failure yields no image for that slot instead of an exception to
					// the cache.
					fileImageSource = null;
				}
			}

			return fileImageSource;
		}

		public ArrayList GetGraphicBackgrounds()
		{
			string backgroundPath;

			// Get the key's values
			string[] values =
				Velneto.RetailPlatform.Config.Cfg.GetValueNames("AutoCollageBackgrounds");

			ArrayList backgrounds = new ArrayList();

			// Write the values. We are ignoring thumbnails
			// We assume that thumbnails has a "P" in the ValueNames
			for (int i = 0; i < values.Length; i++)
			{
				// Names ending in "P" are skipped; every other value is qualified into a full path
				// and added.
				if (!values[i].EndsWith("P"))
				{
					// Add no-thumbail image path
					backgroundPath =
						Velneto.RetailPlatform.Config.PathAccessor.Qualify(
						Velneto.RetailPlatform.Config.Cfg.GetString("AutoCollageBackgrounds",
						values[i]));
					
					backgrounds.Add(backgroundPath);
				}
			}

			return backgrounds;
		}
		
		#endregion

		#region ISupplyOutputDestinations Members

		public string RetainSelection
		{
			get
			{
				return _retainSelection;
			}
			set
			{
				_retainSelection = value;
			}
		}

		#endregion

		#region Private Members

		/// <summary>
		/// Caches are kept per category under "FormSelectThemeCache_&lt;category&gt;", so switching
		/// categories reuses a cache built earlier for that category.
		/// </summary>
		private Velneto.RetailPlatform.Imaging.ImageObjects.ThumbnailCache ThumbnailCache
		{
			get
			{
				Hashtable ht = this.ThumbnailCacheTable;

				string key = _cacheName;
                
				try
			   {
				   // An out-of-range CurrentCategoryIndex or null _categories throws here; the
				   // catch then falls back to the first category's key, or to the bare cache name
				   // when there are no categories.
				   key = _cacheName + "_" + _categories[CurrentCategoryIndex];
				   if (ht.Contains(key))
						return ht[key] as Velneto.RetailPlatform.Imaging.ImageObjects.ThumbnailCache;
				}
				catch (Exception)
				{
					LogDebugInfo("exception on _categories[CurrentCateogryIndex]");
					if (_categories != null)
					{
						if (_categories.Count != 0)
						{
							key = _cacheName + "_" + _categories[0];
                        }

					}
				}


				
				// When no stored cache is returned, a new one sized from ThumbnailSize and the
				// page settings is created and stored under key, replacing any entry already
				// there.
				Velneto.RetailPlatform.Imaging.ImageObjects.ThumbnailCache to = new Velneto.RetailPlatform.Imaging.ImageObjects.ThumbnailCache(this, (uint)this.ThumbnailSize, this.MaxThumbsPerPage, CacheFuturePagesCount, CachePastPagesCount, 0, 1);
				if (this.ThumbnailSize > 250)
				{
					to.SourceRes = RetailPlatform.Imaging.Common.ImageSize.NinetySixDPI;
				}
				
				ht[key] = to;
				return to;
			}
		}

		/// <summary>
		/// The table lives in the shared State, so caches outlive this controller instance until
		/// HandlePrevious removes it.
		/// </summary>
		private Hashtable ThumbnailCacheTable
		{
			get
			{
				if (this.State.Contains(_cacheName))
					return this.State[_cacheName] as Hashtable;

				Hashtable ht = new Hashtable();

				this.State[_cacheName] = ht;
				return ht;
			}
		}

		int _thumbnailSize = 98;

		public virtual int ThumbnailSize
		{
			get { return _thumbnailSize; }
			set 
			{ 
				// A size change stops the running cache, since its thumbnails were rendered at the
				// old size.
				if (_thumbnailSize != value)
				{	//if the new size is different than the old one, stop the existing cache and prepare to realloc a new one
					StopCaching();
				}
				
				// Zero or negative sizes are replaced with 100.
				if (value <= 0) 
				{
					_thumbnailSize = 100;
				}
				else
				{
					_thumbnailSize = value;
				}
			}
		}

		protected virtual int CacheFuturePagesCount
		{
			get
			{
				return 2;
			}
		}

		protected virtual int CachePastPagesCount
		{
			get 
			{ 
				return 1;
			}
		}

		private string GetCreativePath(ProductSelectionItem item)
		{
			string localPath = null;

			try
			{
				// The thumbnail path is the qualified spec file path with its last extension
				// replaced by ".101", e.g. "x.vdf" becomes "x.101".
				localPath = item.SpecFileName;
				
				// create the filename of the vdf thumbnail 
				localPath = Velneto.RetailPlatform.Config.PathAccessor.Qualify(localPath);
				localPath = localPath.Substring(0, localPath.LastIndexOf(".")) + ".101";
			}
			catch (Exception) {}  //caller may have intentionally asked for a favorite list item rather than a theme item

			return localPath;
		}

		protected virtual void RaiseThumbnailReady( int index, System.Drawing.Image img)
		{
			if (ThumbnailReady != null)
			{
				ThumbnailReady( index, img );
			}
		}

		protected virtual void LoadCreatives()
		{
			// Reusing the dictionary when present means repeated entry into the form rebuilds
			// themes from scratch.
			if (_currentThemesByCategory != null)
			{
				_currentThemesByCategory.Clear();
			}
			else
			{
				_currentThemesByCategory = new System.Collections.Generic.Dictionary<string, ArrayList>();
			}
			//Get the main product to display the candidate borders for
			string productId = this.State["CURRENTPRODUCTID"] as string;

          String strApp = _appName.ToLower(); 

          if (strApp.Contains("autocollage"))
          {
              // For autocollage, any product id containing one of these substrings is looked up as
              // "AutoCollages8x10".
              if ((productId.Contains("20")) ||
                  (productId.Contains("24")) ||
                  (productId.Contains("30")) ||
                  (productId.Contains("36")))
              {
                  productId = "AutoCollages8x10";
              }
          }

          


			string categories = (string)this.State["creative-categories"];

			// A non-empty creative-categories value restricts the form to that one category;
			// otherwise every category from the product support manager is used.
			if (categories == null || categories.Equals(""))
			{
				LogDebugInfo("Get Creative Categories....");
				_categories = Velneto.RetailPlatform.ProductSupport.ProductSupportMgr.Mgr.getCreativeCategories();
			} 
			else
			{
				_categories = new System.Collections.ArrayList();
				_categories.Add(categories);
			}

			string productUsage = null;

			try
			{
				// If reading or casting this State entry throws, "Border Print" is used;
				// autocollage overrides it with "photobooklandscape" below.
				productUsage = (string)this.State["ProductUsage"];
			}
			catch
			{
				productUsage = "Border Print";
			}
			
          if (strApp.Contains("autocollage"))
          {
              productUsage = "photobooklandscape";
          }


			// For a promotion border find the border name
			string promoBorder = null;

			try
			{
				// A State value here narrows the lookup to that promotion border; if reading it
				// throws, promoBorder stays null.
				promoBorder = (string)this.State["PromotionBorder"];
			}
			catch
			{
				// No promotion border graphic
			}


			// For border prints with dual used image sources, find out how many image holes
			// exist in the image.  This allows for border prints to only contain borders with
			// the same number images holes in the document
			try
			{
				_imageHoleCount = (string)this.State["image-hole-count"];
			}
			catch
			{
				// No image hole count.  Assume 1
			}


			System.Collections.ArrayList bordersForCategory = null;
			
			// Categories with no border sets are nulled in place and then compacted out, so
			// indices into _categories always match a key in _currentThemesByCategory.
			for (int i = 0; i < _categories.Count; i++)
			{
				LogDebugInfo("Get Borders for " + productId + " " + _categories[i].ToString());

				bordersForCategory = Velneto.RetailPlatform.ProductSupport.ProductSupportMgr.Mgr.GetBorderSetsFor(productId,
					_categories[i].ToString(), Velneto.RetailPlatform.Media.Languages.Current, productUsage, promoBorder, _imageHoleCount);

				if (bordersForCategory != null && bordersForCategory.Count > 0)
				{
					_currentThemesByCategory.Add(_categories[i].ToString(), bordersForCategory); 
				}
				else
				{
					_categories[i] = null;
				}
			}
			
            System.Collections.ArrayList _categoriesWithBorders = new System.Collections.ArrayList();

			foreach (string category in _categories)
			{
				if (category != null)
					_categoriesWithBorders.Add(category);
			}

			_categories = _categoriesWithBorders;

			// Runs after compaction, since it indexes the dictionary by every remaining category
			// name.
			PareDisabledBorders();
		}

		protected virtual void PareDisabledBorders()
		{
			// we don't want to bother with this if there are no categories of any kind
			// or there are no themes
			if (_categories.Count == 0 || _currentThemesByCategory.Count == 0)
			{
				return;
			}
			foreach (string category in _categories)
			{
				// for each theme
				System.Collections.ArrayList ThemeArray = _currentThemesByCategory[category];
				// Each theme list is rebuilt with only its enabled sizes.
				for (int ThemeIndex = 0; ThemeIndex < ThemeArray.Count; ThemeIndex++)
				{
					// build new product selection lists with only enabled sizes
					ProductSelectionList newProdSelList = new ProductSelectionList();

					ProductSelectionList currProdSelList = ThemeArray[ThemeIndex] as ProductSelectionList;
					// for each size in the theme
					foreach (ProductSelectionItem item in currProdSelList)
					{
						// only add if enabled
						if (item.Enabled)
						{
							newProdSelList.Add(item);
						}
					}
					// if still at least one item then save it for that theme, otherwise remove
					// This can happen if only one size specified in XML and the is disabled
					if (newProdSelList.Count > 0)
					{
						ThemeArray[ThemeIndex] = newProdSelList;
					}
					else
					{
						// Stepping the index back keeps the loop on the element that shifted into
						// this slot: for themes A, B, C with B fully disabled, B is removed at 1
						// and C is examined next at 1.
						ThemeArray.RemoveAt(ThemeIndex);
						ThemeIndex--;
					}
				}
			}
		}

		private string SelectOutputDestination(string product, string genericDestination)
		{
			string[] allDestinations = null; 
			string retVal = "";
			bool restrictToThermal = false;

			try
			{
				// A missing or non-string Destination leaves restrictToThermal false; only
				// "BehindTheCounterThermal" turns it on.
				string destination = (string)this.State["Destination"];

				if (destination.Equals("BehindTheCounterThermal"))
				{
					restrictToThermal = true;
				}
			}
			catch { }

			Velneto.RetailPlatform.ProductSupport.ProductSupportMgr.Mgr.GetProductDestinationsAvailable(product, genericDestination, restrictToThermal, out allDestinations);

			if (allDestinations != null && allDestinations.Length > 0)
			{
				// The first available destination is returned, or "" when none are available.
				retVal = allDestinations[0];
			}

			return retVal;
		}

		private void LogDebugInfo(string debugMessage)
		{
		}

		private void ThumbnailCache_OnImageReady( int pageIndex, int imageIndexWithinPage, int imageIndexOverall, System.Drawing.Image img)
		{
			// Images for pages other than the one last passed to PageChanged are dropped.
			if (pageIndex != _currentPage) 
				return;

			if ( img != null) 
			{
				try 
				{
					// Reading Size probes the image; if that throws, the image is not raised. A
					// null image is still passed on.
					System.Drawing.Size s = img.Size;
				}
				catch
				{
					return;
				}
			}
			RaiseThumbnailReady( imageIndexOverall, img );
		}
		#endregion

		public override bool HandleStartOver()
		{
			// Caching is stopped before the base start-over handling runs.
			StopCaching();

			return base.HandleStartOver();
		}

		public override void HandlePrevious()
		{
			StopCaching();
			// Going back also discards every per-category cache, so re-entry builds new ones.
			if (this.State.Contains(_cacheName))
				this.State.Remove(_cacheName);

			base.HandlePrevious();
		}

		public override void HandleAction()
		{
			//avatar theme shown without a my pictures theme selection
			if (_showAvatarTheme && _myPicturesTheme == Velneto.PM.Views.Preview.MyPicturesThemeChoice.None) 
			{
				//remove from state if present
				if (this.State.Contains("my-pictures-theme-choice"))
				{
					this.State.Remove("my-pictures-theme-choice");
				}
			}
			else if (_myPicturesTheme != Velneto.PM.Views.Preview.MyPicturesThemeChoice.None)
			{
				//got a my pictures theme selection
				//trigger a project regeneration
				if (this.State.Contains("selected-theme-index"))
				{
					this.State["changed-creative-set"] = "yes";
				}

				this.State["my-pictures-theme-choice"] = MyPicturesTheme;
				this.State["selected-theme-index"] = SelectedThemeIndex;

				_logger.LogInfo("Theme chosen: My Pictures - {0}", MyPicturesTheme.ToString());
			}
			else //default processing of theme
			{						

			//remove my pictures theme if present
				if (this.State.Contains("my-pictures-theme-choice"))
				{
					this.State.Remove("my-pictures-theme-choice");
				}

				// Relies on both selected indices pointing at an existing category and theme.
				ArrayList theme = _currentThemesByCategory[_categories[SelectedCategoryIndex].ToString()] as ArrayList;
				ProductSelectionList psl = theme[SelectedThemeIndex] as ProductSelectionList;



				// changed-creative-set is set to "yes" only when a previously stored category or
				// theme index differs from the new one.
				if ( (this.State.Contains("selected-theme-category-index") && (int)(this.State["selected-theme-category-index"]) != SelectedCategoryIndex) ||
					(this.State.Contains("selected-theme-index") && (int)(this.State["selected-theme-index"]) != SelectedThemeIndex))
				{
					this.State["changed-creative-set"] = "yes";
				}

				this.State["product-selection-list"] = psl;
				this.State["selected-theme-category-index"] = SelectedCategoryIndex;
				this.State["selected-theme-index"] = SelectedThemeIndex;

				string categoryName = GetCategoryName(SelectedCategoryIndex);
				string themeName = GetThemeNameInCategory(categoryName, SelectedThemeIndex);

				_logger.LogInfo("Theme chosen: Category - {0}, Theme ID - {1}, Theme Name - {2}", categoryName, themeName, Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(themeName));
			}

			base.HandleAction ();
		}

		#region IBackground Members (used by ThumbnailCache)

		public event FormSelectTheme.ThumbNailReadyHandler ThumbnailReady;
		
		public int Count
		{
			get 
			{ 
				int count = 0;

				//For AutoCollageStandAlone-Start
				if (_showAvatarTheme)
					count = MaxThumbsPerTheme;
					//For AutoCollageStandAlone-End
				else
				{
					// One row of MaxThumbsPerTheme slots is reserved per theme, e.g. 4 themes × 7
					// gives a count of 28 even when some themes have fewer sizes.
					ArrayList backgroundsList = _currentThemesByCategory[_categories[CurrentCategoryIndex].ToString()] as ArrayList;
					count = backgroundsList.Count * MaxThumbsPerTheme;
				}
				return count;
			}
		}

		#endregion

		private bool _showAvatarTheme;
		private Velneto.PM.Views.Preview.MyPicturesThemeChoice _myPicturesTheme;

		public Velneto.PM.Views.Preview.MyPicturesThemeChoice MyPicturesTheme
		{
			get { return _myPicturesTheme; }
			set { _myPicturesTheme = value; }
		}

		private int _currentPage;

	}
}
