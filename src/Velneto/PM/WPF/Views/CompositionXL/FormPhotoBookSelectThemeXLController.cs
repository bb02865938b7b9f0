using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ContentService.ServiceRef;
using Velneto.PM.ContentInteractor;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.PM.WPF.Models;
using Velneto.MITETEC.Helpers;
using Velneto.RetailPlatform.Analytics;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WPF;
using MessageWindowType = Velneto.RetailPlatform.Gui.WPF.MessageWindowType;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Theme selection page
    /// </summary>
    public class FormPhotoBookSelectThemeXLController : PhotoBookControllerBase, FormPhotoBookSelectThemeXL.IController, IThemeSelection
	{
        #region Consts
        /// <summary>
		/// Photo book config name
		/// </summary>
		protected const string PHOTOBOOK_LAYOUT_ALTERNATES = @"PhotoBookPrivateSettings\LayoutAlternatesDepthPerImageCount";

        /// <summary>
        /// Photo book config name
        /// </summary>
        protected const string PHOTOBOOK_CONFIG = @"PhotoBookPrivateSettings";

        /// <summary>
        /// Photo book config name for theme selection display mode
        /// </summary>
        protected const string PHOTOBOOK_THEME_DISPLAY_MODE = @"ThemeSelectDisplayMode";

        /// <summary>
        /// Photo book config name for order of displaying themes
        /// </summary>
        protected const string PHOTOBOOK_THEME_ORDER = @"ThemeOrder";

        /// <summary>
        /// Common photobook settings config
        /// </summary>
        protected const string PHOTOBOOK_SETTINGS_CONFIG = "PhotoBookSettingsValues";

        /// <summary>
        /// Allow background shared layout regions
        /// </summary>
        protected const string PHOTOBOOK_ALLOW_LAYOUT_REGIONS = "AllowBackgroundLayoutRegions";

        /// <summary>
        /// Theme filter to get parts with
        /// </summary>
        protected const string THEME_FILTER_CLASS = "Theme";

        /// <summary>
        /// Theme filter usage to get parts with
        /// </summary>
        protected const string THEME_FILTER_USAGE = "PhotoBook";

		/// <summary>
		/// Maximum to search for themes
		/// </summary>
		protected const int SEARCH_NUM = 600;
		
		/// <summary>
		/// Number of nearest page sets to refresh (used page set + x before + x after) 
		/// x being the number of nearest pages
		/// </summary>
		protected const int NUM_NEAREST_PAGESETS_TO_REFRESH = 2;

		/// <summary>
		/// Height of a page pair
		/// </summary>
		protected const double MAX_PAGESET_PAIR_HEIGHT = 500.0;

		/// <summary>
		/// Width of a page pair
		/// </summary>
		protected const double MAX_PAGESET_PAIR_WIDTH = 1350.0;

		/// <summary>
		/// Height of a multi-up page pair ListBoxItem
		/// </summary>
		protected const double MAX_PAGESET_LIST_ITEM_HEIGHT = 200.0;

		/// <summary>
		/// Height of the page number grid for a page pair
		/// </summary>
		protected const double MAX_PAGESET_PAIR_PAGENUMBER_GRID_HEIGHT = 30.0;

		/// <summary>
		/// Height of the page number grid for a multi-up page pair ListBoxItem
		/// </summary>
		protected const double MAX_PAGESET_LIST_ITEM_PAGENUMBER_GRID_HEIGHT = 25.0;

        /// <summary>
        /// Analytics application name
        /// </summary>
        protected const string A_APP = "PhotoBookDuplexBTC";

        /// <summary>
        /// Analytics view name
        /// </summary>
        protected const string A_VIEW = "FormPhotoBookSelectThemeXL";

        /// <summary>
        /// Analytics category name
        /// </summary>
        protected const string A_CATEGORY = "ThemeSelection";

        /// <summary>
        /// Analytics action name
        /// </summary>
        protected const string A_ACTION = "ThemeSelected";
        #endregion Consts

        #region Fields
        /// <summary>
        /// Analytics logger
        /// </summary>
        protected IAnalytics _analytics = null;

		/// <summary>
		/// The theme that was currently selected from the theme list
		/// </summary>
		protected ThemeViewModel _selectedThemeModel;

		/// <summary>
		/// Default photo book front cover support
		/// </summary>
		private List<PhotoBookCustomCoverViewModel> _customCovers = null;

		/// <summary>
		/// Follow system config if regular background scan regions or the pre-defined background layout
		/// scan region should be used
		/// </summary>
		private bool _allowBackgroundLayoutRegions = true;

        private Dictionary<int, int> _layoutRandomizationAlternates = null;
        private bool _layoutAlternatesInitialized = false;
        protected string _defaultLayoutStyleID;

		private bool _initialThemeSelected = false;
        protected int _startIndex = 0;

        protected bool _isThemesSearchComplete = false;

        private bool _initialCustomCoverThemeSelection = true;

        private ThemeSelectDisplayMode _displayMode = ThemeSelectDisplayMode.MultiPagePair;

        private string _titleText = "Tips.ThemeSelect1";
 
		/// <summary>
        /// Width of a multi-up page pair ListBoxItem
		/// </summary>
		public double MultiUpItemWidth { get; private set; } = 400;

		/// <summary>
        /// Height of a multi-up page pair ListBoxItem
		/// </summary>
		public double MultiUpItemHeight { get; private set; } = 200;

		/// <summary>
		/// Width of a single page (single up page pair)
		/// </summary>
		public double PreviewPageDisplayWidth { get; private set; } = 500;

		/// <summary>
		/// Height of a single page (single up page pair)
		/// </summary>
		public double PreviewPageDisplayHeight { get; private set; } = 500;

        private ObservableCollection<ThemeViewModel> _themeOptions = null;
        #endregion Fields

        /// <summary>
        /// Initialization
        /// </summary>
        /// <param name="navigator">Navigation state machine</param>
        public FormPhotoBookSelectThemeXLController(Navigator navigator)
            : base(navigator)
		{
            hq = new LoggingHelper("FormPhotoBookSelectThemeXLController");

            _defaultLayoutStyleID = GetDefaultLayoutStyleID();
            _displayMode = GetDefaultDisplayMode();
            CalculateDisplaySizes();
            SetLayoutAlternatesForRandomization();

            _allowBackgroundLayoutRegions = Cfg.GetBool(PHOTOBOOK_SETTINGS_CONFIG, PHOTOBOOK_ALLOW_LAYOUT_REGIONS, true);
		}

		#region Overrides of FormPhotoBookPageSelectionManager
		/// <summary>
		/// Handling entering the form
		/// </summary>
		public override void EnteringForm()
		{
			base.EnteringForm();
			RaisePropertyChanged("PreviousVisible");

            _analytics = AnalyticsHelper.GetAnalytics(State);

			int indexToSelect;

			// If all of the pagesets were already created (select theme info was selected) the filler covers and custom covers
			// data was saved to the session so they don't have to be generated again, removing a lot of delay for people who
			// are not doing custom cover photobooks
			if (State.Contains("photobook-page-sets"))
			{
				List<PhotoBookPageSetViewModel> pageSetSource = State["photobook-page-sets"] as List<PhotoBookPageSetViewModel>;
				if (pageSetSource != null && pageSetSource.Count > 0)
				{
					PageSets = new ObservableCollection<PhotoBookPageSetViewModel>(pageSetSource);
				}
			}
			else
			{
				if (_isCustomCover)
				{
					InitializeCustomCovers();
				}

				List<PhotoBookPageSetViewModel> pageSetSource = CreatePageSets();
				if (pageSetSource != null && pageSetSource.Count > 0)
				{
					PageSets = new ObservableCollection<PhotoBookPageSetViewModel>(pageSetSource);
				}
			}

			indexToSelect = 0;
			
			// Custom covers are dual pages
			if (_isCustomCover)
			{
				foreach (PhotoBookPageSetViewModel pageSet in PageSets)
				{
					if (pageSet.LeftPage != null && pageSet.LeftPage.IsStandardPage && pageSet.RightPage != null && pageSet.RightPage.IsStandardPage)
					{
						break;	
					}

					indexToSelect++;
				}
			}
			else
			{
				foreach (PhotoBookPageSetViewModel pageSet in PageSets)
				{
					if (pageSet.LeftPage != null && pageSet.LeftPage.IsStandardPage)
					{
						break;	
					}
					else if (pageSet.RightPage != null && pageSet.RightPage.IsStandardPage)
					{
						break;	
					}

					indexToSelect++;
				}
			}

			if (indexToSelect >= 0 && indexToSelect < PageSets.Count)
			{
				CurrentPageSetIndex = indexToSelect;
			}
			else
			{
				CurrentPageSetIndex = PageSets.Count == 1 ? 0 : 1;
			}
			RaisePropertyChanged("CanPrev");
			RaisePropertyChanged("CanNext");

			if (!_layoutAlternatesInitialized && _layoutRandomizationAlternates != null && _layoutRandomizationAlternates.Count > 0)
			{
				if (_pbProdInstance.PhotoBook.NGLULayoutSelector != null)
				{
					_pbProdInstance.PhotoBook.NGLULayoutSelector.AlternateAlternates(_layoutRandomizationAlternates);
				}

				_layoutAlternatesInitialized = true;
			}

			// If the themes were found, select the default one
			if (_themeOptions == null || _themeOptions.Count == 0)
			{
				CreateThemeOptions();
			}
			else
			{
				SelectTheme();
			}
		}

		/// <summary>
		/// Text key for possible action (generally "Next")
		/// </summary>
		public override string ActionTextKey => "Common.Next";

		/// <summary>
		/// Clear all values user selected
		/// </summary>
		public void ClearOutEverything()
		{
			if (State.Contains("ThemeOptions"))
			{
				State.Remove("ThemeOptions");
			}
			if (State.Contains("selected-theme"))
			{
				State.Remove("selected-theme");
			}
			if (State.Contains("next-theme-background-index"))
			{
				State.Remove("next-theme-background-index");
			}
			if (State.Contains("photobook-page-sets"))
			{
				State.Remove("photobook-page-sets");
			}
			if (State.Contains("CCOV-BOOK-COVER-ID"))
			{
				State.Remove("CCOV-BOOK-COVER-ID");
			}

			if (_pageSets != null)
			{
				_pageSets.Clear();
			}

			if (_themeOptions != null)
			{
				_themeOptions.Clear();
			}

			_selectedThemeModel = null;
			SimplexPhotoBookBackgroundHelper.SimplexBackgroundImage = null;
		}
		#endregion Overrides of FormPhotoBookPageSelectionManager

		#region SelectTheme implementation
		#region ISelectTheme members
		/// <summary>
		/// Theme has been tapped
		/// </summary>
		/// <param name="themeModel"></param>
		public void ThemeTapped(ThemeViewModel themeModel)
		{
			if (themeModel != null && themeModel != _selectedThemeModel)
			{
				foreach (ThemeViewModel tvm in _themeOptions)
				{
					if (themeModel.Label == tvm.Label)
					{
						tvm.Selected = true;
						_selectedThemeModel = tvm;
					}
					else
					{
						tvm.Selected = false;
					}
				}

				// Apply the theme, cover and background to the photobook
				if (_isCustomCover)
				{
					string oldCoverID = null;
					if (State.Contains("CCOV-BOOK-COVER-ID"))
					{
						oldCoverID = (string) State["CCOV-BOOK-COVER-ID"];
					}

                    if (!string.IsNullOrEmpty(themeModel.CustomCoverID))
					{
						if (!string.Equals(oldCoverID, themeModel.CustomCoverID))
						{
							try
							{
								// A test case revealed that when a user selected the specific cover of a comboset first 
								// and then the someother theme which is compatible with the same cover, it leaves all
								// of the cover inputs. Hence clear it out explicitly.
								ClearCoverInputs();

                                _pbProdInstance.SetBookCover(themeModel.CustomCoverID);
                                State["CCOV-BOOK-COVER-ID"] = themeModel.CustomCoverID;

								// Flag set to later check if a new theme is selected to prompt the user to reset and save their cover input info
								if (!string.IsNullOrEmpty(oldCoverID) && !_initialCustomCoverThemeSelection)
								{
									State["photobook-custom-cover-changed"] = true;
								}

                                AutoFillCovers();
							}
							catch (Exception ex)
							{
								hq.LogErr("Error setting cover ID: {0}", ex);
							}
						}
					}
					// If no custom cover (printable) is associated to this "restricted" layouts included theme selecting the first for 
					// default (which is ususally a custom (printable) cover - set it anyway to avoid crashes later, the user can choose 
					// another theme later that includes a different cover, as long as the different cover is compatible. This is currently
					// a data issue (correct?)
					else if (_customCovers != null && _customCovers.Count > 0 && string.IsNullOrEmpty(oldCoverID))
					{
						try
						{
							_pbProdInstance.SetBookCover(_customCovers[0].CoverId);
							State["CCOV-BOOK-COVER-ID"] = _customCovers[0].CoverId;

                            AutoFillCovers();
						}
						catch (Exception ex)
						{
							hq.LogErr("Error setting cover ID: {0}", ex);
						}
					}
				}
          
				_pbProdInstance.AddTheme(themeModel.Theme);

                for (int i = 0; i < _pbProdInstance.NumberofPagesInProduct; i++)
                {
                    IPhotoBookPage page = _pbProdInstance.GetPhotoBookPage(i);
                    if (page != null)
                    {
                        try
                        {
                            if (page.PageType == PhotoBookPageType.PhotoBook)
                            {
                                if (!string.IsNullOrEmpty(themeModel.LayoutStyleID))
                                {
                                    page.LayoutStyleID = themeModel.LayoutStyleID;
                                }
                                else
                                {
                                    page.LayoutStyleID = _defaultLayoutStyleID;
                                }
                            }

                            // If background shared layout regions are not allowed through the config settings,
                            // clear out the shared regions until a full background layout is specified.
                            if (false == _allowBackgroundLayoutRegions)
                            {
                                page.SetLayoutRegion(null);
                            }
                        }
                        catch (Exception ex)
                        {
                            hq.LogErr("Error setting page information: {0}", ex.ToString());
                        }
                    }
                }

				// Refresh the photos and resort the images on each page with regards to the current background
				if (_displayMode == ThemeSelectDisplayMode.SinglePagePair)
				{
					// Stop rendering the page sets that will be refreshed again
					StopRenderingPageSets(ImageSize.kImage800x800);

					// Up the clear down both the current page set and the nearby page sets (so they are all ready for next or previous actions)
					ClearPageSetRenders();
					if (IsClearCoverPhotoBook)
					{
						// With clear covers, the front cover text (if any) must be refreshed
						WpfGuiUtils.ApplicationDispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new Action(() => RefreshFrontCover()));
					}

					// Refresh the current single page set now
					RefreshCurrentPageSet();

					// Refresh the nearby page sets and then the skeletal pages can wait to be refreshed individually
					RefreshNearbyPageSets();
				}
				else
				{
					// Stop rendering the page sets that will be refreshed again
					StopRenderingPageSets(ImageSize.kImage400x400);

					// Up the clear down both the current page set and the nearby page sets (so they are all ready for next or previous actions)
					ClearPageSetRenders();
					if (IsClearCoverPhotoBook)
					{
						// With clear covers, the front cover text (if any) must be refreshed
						WpfGuiUtils.ApplicationDispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new Action(() => RefreshFrontCover()));
					}

					// Refresh all of the page sets, all at once (multi-up view)
					RenderPageSets(ImageSize.kImage400x400, true);
				}
			}

			// Update the title text, if necessary
			if (_initialThemeSelected)
			{
				TitleText = "Tips.ThemeSelect2";
				OnHideSelectThemeTip?.Invoke(); 
			}

			_initialThemeSelected = true;
		}

		/// <summary>
		///  Refresh front cover page
		/// </summary>
		private void RefreshFrontCover()
		{
			// Find the front cover holder (skeletal or already rendered)
			PhotoBookPageSetViewModel leftPageSetForRefresh = null;
			foreach (PhotoBookPageSetViewModel pageSet in PageSets)
			{
				if (pageSet.LeftPage != null && pageSet.LeftPage.PageType == PhotoBookDisplayPageType.Cover)
				{
					// Refresh (maybe weren't saved / or the cover has changed)
					if (pageSet.LeftPage is PhotoBookCoverWithHolePageViewModel leftCoverModel)
					{
						leftCoverModel.RefreshPageImage(true);
					}

					leftPageSetForRefresh = pageSet;
					break;
				}
				else if (pageSet.RightPage != null && pageSet.RightPage.PageType == PhotoBookDisplayPageType.Cover)
				{
					// Refresh (maybe weren't saved / or the cover has changed)
					if (pageSet.RightPage is PhotoBookCoverWithHolePageViewModel rightCoverModel)
					{
						pageSet.RightPage = new PhotoBookCoverWithHolePageViewModel(GetCover(_currentProductID), _pbProdInstance.GetPhotoBookPage(0), PhotoBookDisplayPageType.Cover, _productSize, "FrontCover");
						pageSet.NotifyPropertyChanged("RightPage");
					}

					return;
				}
			}

			if (leftPageSetForRefresh != null)
			{
				PageSets.RemoveAt(0);
				PageSets.Insert(0, leftPageSetForRefresh);
			}
		}
		#endregion ISelectTheme members

		#region IPhotoBookFullPreview members
		/// <summary>
		/// Previous page was tapped
		/// </summary>
		public void PrevPageSet()
		{
			if (CanPrev)
			{
				_currentPageSetIndex--;
				RaisePropertyChanged("CurrentPageSet");
				RaisePropertyChanged("CanPrev");
				RaisePropertyChanged("CanNext");

				if (CanPrev)
				{
					// This across more than one page forwards so going back puts this in the rendered range
					RefreshNearbyPageSets();
				}
			}
		}

		/// <summary>
		/// Next page was tapped
		/// </summary>
		public void NextPageSet()
		{
			if (CanNext)
			{
				_currentPageSetIndex++;
				RaisePropertyChanged("CurrentPageSet");
				RaisePropertyChanged("CanPrev");
				RaisePropertyChanged("CanNext");

				if (CanNext)
				{
					// This across more than one page back so going forwards puts this in the rendered range
					RefreshNearbyPageSets();
				}
			}
		}

		/// <summary>
		/// Display current page set pair only or all page sets in a multi-pair preview
		/// </summary>
		public ThemeSelectDisplayMode DisplayMode
		{
			get { return _displayMode; }
			set
			{
				if (value != _displayMode)
				{
					_displayMode = value;
					RaisePropertyChanged("IsSinglePairDisplayMode");
					RaisePropertyChanged("IsMultiPairDisplayMode");

					if (_displayMode == ThemeSelectDisplayMode.SinglePagePair)
					{
						StopRenderingPageSets(ImageSize.kImage400x400);
						RefreshCurrentPageSet();
						RefreshNearbyPageSets();
					}
					else
					{
						StopRenderingPageSets(ImageSize.kImage800x800);
						RenderPageSets(ImageSize.kImage400x400, true);
					}
				}
			}
		}

		/// <summary>
		/// True if multi page pair display mode is on, false otherwise
		/// </summary>
		public bool IsMultiPairDisplayMode => !IsSinglePairDisplayMode;

		/// <summary>
		/// True if single page pair display mode is on, false otherwise
		/// </summary>
		public bool IsSinglePairDisplayMode => _displayMode == ThemeSelectDisplayMode.SinglePagePair;

		#endregion IPhotoBookFullPreview members

		#region IThemeSelection
		/// <summary>
		/// Raised to display the tip asking to select a theme
		/// </summary>
		public event DisplaySelectThemeTipEventHandler OnDisplaySelectThemeTip;

		/// <summary>
		/// Raised to hide the tip asking to select a theme
		/// </summary>
		public event HideSelectThemeTipEventHandler OnHideSelectThemeTip;
		#endregion IThemeSelection
		#endregion SelectTheme implementation

		#region IController implementation
		/// <summary>
		/// Previous visible
		/// </summary>
		public override bool PreviousVisible => !State.Contains("changeTheme");

		/// <summary>
		///  Action going to Next form, when form is currently active form
		/// </summary>
		public override void HandleAction()
		{
            // Stop rendering the page sets of the current display mode
            if (_displayMode == ThemeSelectDisplayMode.SinglePagePair)
            {
                StopRenderingPageSets(ImageSize.kImage800x800);
            }
            else
            {
                StopRenderingPageSets(ImageSize.kImage400x400);
            }
	
			State["photobook-page-sets"] = _pageSets.ToList();

			// if this is a custom cover and the custom covers aren't already in the state, save them to the state now
			// Note that if a cover page has been filled out and is skeletal and saved with custom covers, when the user
			// comes back to the SelectTheme page, the standard pages will be recreated but the check is here so that
			// if no custom covers exist in the product they will not be created twice
			if (_isCustomCover && !State.Contains("photo-book-custom-covers"))
			{
				State["photo-book-custom-covers"] = _customCovers;
			}

            if (_isCustomCover)
            {
                _initialCustomCoverThemeSelection = false;
            }

			// For return Select theme processing save current them list and selection
			if (ThemeOptions != null && ThemeOptions.Count > 0)
			{
				if (!State.Contains("ThemeOptions"))
				{
					State["ThemeOptions"] = ThemeOptions;
				}

				if (_selectedThemeModel != null)
				{
					State["selected-theme"] = _selectedThemeModel;

					if (_pageSets.Count > 0)
					{
						int backgroundIndex = 0;
						int selectedBackgroundIndex = 0;
						
						// Get last selected background index by finding the last page in product that is a photobook page
						// that has a background selected - then find it's index in the background list of the previously
						// selected theme. 
						for (int i = _pbProdInstance.NumberofPagesInProduct - 1; i >= 0; i--)
						{
							IPhotoBookPage photobookPage = _pbProdInstance.GetPhotoBookPage(i);
							if (photobookPage != null)
							{
								if (photobookPage.PageType == PhotoBookPageType.PhotoBook &&
									photobookPage.Background != null)
								{
									selectedBackgroundIndex = _selectedThemeModel.Theme.Backgrounds.IndexOf(photobookPage.Background);
									break;
								}
							}
						}

						// Found background, use the next one (wrapping around)
						if (selectedBackgroundIndex >= 0)
						{
							// Assign next background
							backgroundIndex = (selectedBackgroundIndex + 1) % _selectedThemeModel.Theme.Backgrounds.Count;
						}
						else
						{
							// Background wasn't found - assign first one.
							backgroundIndex = 0;
						}


						State["next-theme-background-index"] = backgroundIndex;
					}
				}
			}

			ISession photobookModel = SessionManager.Instance.GetTaskSession(State.TaskId);
			if ((photobookModel != null) && State.Contains("selected-theme"))
			{
				if (photobookModel.GetBusinessObject("session-state") is Hashtable htState)
				{
					// Check analytics status in session data file
					if (_analytics == null)
					{
						_analytics = new GoogleAnalytics("KPK", Cfg.GetString(@"RetailerSettingsValues\Kiosk", "Knumber", "unknown"));
						if (_analytics != null)
						{
							_analytics.IsRetailerIdIncluded = false;
							GoogleAnalytics ga = _analytics as GoogleAnalytics;
							ga.SoftwareName = "KPK+";
							ga.SoftwareVersion = VersionService.ProductVersion;
							_analytics.TrackView(A_APP, A_VIEW, true);
						}
					}

					if (_analytics != null)
					{
						// Track in analytics by changed or not
						if (State.Contains("changeTheme"))
						{
							_analytics.TrackEvent(A_APP, A_VIEW, A_CATEGORY, "ThemeChanged", _selectedThemeModel.Theme.Id.ToString());
						}
						else
						{
							_analytics.TrackEvent(A_APP, A_VIEW, A_CATEGORY, A_ACTION, _selectedThemeModel.Theme.Id.ToString());
						}
					}
				}
			}

			_pageSets.Clear();

			base.HandleAction();
		}

		/// <summary>
		/// Called when "Previous" occurs (when moving to the previous state)
		/// </summary>
		public override void HandlePrevious()
		{
			MessageBoxModel model = new MessageBoxModel();
			string message = MediaSupport.Instance.GetTextString("Setup.VerifyPrevious");

			model.Type = MessageWindowType.OkCancel;
			model.ContentText = message;
			model.OkText = "Common.OK";
			model.OkCommand = new RpDelegateCommand(o =>
			{
				if (State.Contains("photobook-page-sets"))
				{
					State.Remove("photobook-page-sets");
				}

				// Stop rendering the page sets of the current display mode
                if (_displayMode == ThemeSelectDisplayMode.SinglePagePair)
                {
                    StopRenderingPageSets(ImageSize.kImage800x800);
                }
                else
                {
                    StopRenderingPageSets(ImageSize.kImage400x400);
                }

                _pageSets.Clear();

                if (State.Contains("CCOV-BOOK-COVER-ID"))
                {
                    State.Remove("CCOV-BOOK-COVER-ID");
                }

                _layoutAlternatesInitialized = false;

                base.HandlePrevious();
			},
			o => true);

			model.CancelText = "Common.Cancel";
			model.CancelCommand = new RpDelegateCommand(o => { /* do nothing */ },
			o => true);

			ShowMessage(model);
		}

        /// <summary>
        /// Fill out the page sets again if the user selects "Start Over"
        /// </summary>
        /// <returns>Always true to cause the form leave the back stack intact when it starts over</returns>
        public override bool HandleStartOver()
		{
			if (State.Contains("photobook-page-sets"))
			{
				State.Remove("photobook-page-sets");
			}

            // Stop rendering the page sets of the current display mode
            if (_displayMode == ThemeSelectDisplayMode.SinglePagePair)
            {
                StopRenderingPageSets(ImageSize.kImage800x800);
            }
            else
            {
                StopRenderingPageSets(ImageSize.kImage400x400);
            }

            // Clear out the page sets so they get recreated again when entering the form
            if (_pageSets != null)
            {
                _pageSets.Clear();
            }

            return base.HandleStartOver();
		}
		#endregion IController implementation

		#region FormPhotoBookSelectTheme implementation
		/// <summary>
		/// Producten description meassage
		/// </summary>
		public string TitleText
		{
			get
			{
				return _titleText;
			}

			set
			{
				_titleText = value;
				RaisePropertyChanged("TitleText");
			}
		}

		/// <summary>
		/// Gets or sets the list of items designated as theme options.
		/// </summary>
		public ObservableCollection<ThemeViewModel> ThemeOptions
		{
			get { return _themeOptions; }
			set
			{
				_themeOptions = value;
				RaisePropertyChanged("ThemeOptions");
			}
		}

		/// <summary>
		/// Selected theme by user
		/// </summary>
		public ThemeViewModel SelectedViewModel => _selectedThemeModel;
		#endregion FormPhotoBookSelectTheme implementation

		#region IPhotoBookPageSelectionManager implementation
		/// <summary>
		/// True if navigating to the next page set is possible, false otherwise
		/// </summary>
		public bool CanNext
		{
			get
			{
				if (_pageSets == null)
				{
					return false;
				}

				return _currentPageSetIndex < _pageSets.Count - 1;
			}
		}
		
		/// <summary>
		/// True if navigating to the previous page set is possible, false otherwise
		/// </summary>
		public bool CanPrev
		{
			get
			{
				if (_pageSets == null)
				{
					return false;
				}

				return _currentPageSetIndex > 0;
			}
		}
		#endregion IPhotoBookPageSelectionManager implementation

		#region Helpers (private/protected)
		/// <summary>
		/// Create the available themes
		/// </summary>
		private async void CreateThemeOptions()
		{
			BusyMessage = MediaSupport.Instance.GetTextString("Dialog.PleaseWait");
			IndeterminateProgress = true;
			ProgressValue = 0;
			ViewBusy = true;

			List<ThemeViewModel> themes = await CreateThemeOptionsAsync();

			if (themes != null && themes.Count > 0)
			{
				// Reorder the themes if ordering config is in place
                ReorderDefaultThemes(themes);

                ThemeOptions = new ObservableCollection<ThemeViewModel>(themes);
				SelectTheme();
			}
			else
			{
				// Still select a theme that is a background per layout - just don't select a theme - otherwise
				// it will dead end the flow explicitly here, else the preview will defer implicitly
				await WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() =>
				{
					try
					{
                        if (_pbProdInstance != null)
                        {
                            for (int i = 0; i < _pbProdInstance.NumberofPagesInProduct; i++)
                            {
                                IPhotoBookPage page = _pbProdInstance.GetPhotoBookPage(i);
                                if (page != null && page.PageType == PhotoBookPageType.PhotoBook)
                                {
                                    page.LayoutStyleID = _defaultLayoutStyleID;
                                }
                            }
                        }

						ClearPageSetRenders();
						if (_displayMode == ThemeSelectDisplayMode.SinglePagePair)
						{
							RefreshCurrentPageSet();
							RefreshNearbyPageSets();
						}
						else
						{
							RenderPageSets(ImageSize.kImage400x400, true);
						}
					}
					catch { /* No handling */ }
				}));
			}

			IndeterminateProgress = false;
			ProgressValue = 0;
			ViewBusy = false;

			if (themes != null && themes.Count > 0)
			{
				OnDisplaySelectThemeTip?.Invoke();
			}
        }

		/// <summary>
		/// Create the theme options asynchronously
		/// </summary>
		/// <returns>Return async task with the theme options</returns>
		private async Task<List<ThemeViewModel>> CreateThemeOptionsAsync()
		{
			List<ThemeViewModel> themes = new List<ThemeViewModel>();

			await WpfGuiUtils.ApplicationDispatcher.InvokeAsync(new Action(() => themes = GetContentThemes()), DispatcherPriority.ApplicationIdle);

			return themes;
		}

		/// <summary>
		/// Get the themes from the underlying content library
		/// </summary>
		/// <returns>The list of themes to display</returns>
		private List<ThemeViewModel> GetContentThemes()
		{
			List<ThemeViewModel> themes = new List<ThemeViewModel>();

            Velneto.RetailPlatform.ContentService.ServiceRef.Filter[] filters = new Velneto.RetailPlatform.ContentService.ServiceRef.Filter[]
			{
                new Velneto.RetailPlatform.ContentService.ServiceRef.Filter { Grouping = Velneto.RetailPlatform.ContentService.ServiceRef.GroupingType.ContentClass, Id = THEME_FILTER_CLASS },
                new Velneto.RetailPlatform.ContentService.ServiceRef.Filter { Grouping = Velneto.RetailPlatform.ContentService.ServiceRef.GroupingType.ContentUsage, Id = THEME_FILTER_USAGE },
                new Velneto.RetailPlatform.ContentService.ServiceRef.Filter { Grouping = Velneto.RetailPlatform.ContentService.ServiceRef.GroupingType.ContainedEntityReference, Id = _currentProductID }
			};

			if (filters != null)
			{
                ContentAccess access = new ContentAccess();
                Velneto.RetailPlatform.ContentService.ServiceRef.GetContentResponse getContentResp = access.GetContentDesigns(filters, 0, SEARCH_NUM, out bool searchIncomplete);

                if (getContentResp != null)
				{
					int indexTag = 0;

					foreach (Velneto.RetailPlatform.ContentService.ServiceRef.ContentInfo info in getContentResp.Content)
					{
						try
						{
							IContentInfo contentInfo = access.GetContentInfo(info.Id, null, _currentProductID);
							if (contentInfo is ITheme theme)
							{
								if (theme == null || theme.Backgrounds.Count == 0)
								{
									if (theme == null)
									{
										hq.LogErr("Invalid theme {0}.", contentInfo.Id);
									}
									else
									{
										hq.LogErr("Invalid theme {0} - no backgrounds.", contentInfo.Id);
									}

									continue;
								}

								string autotag = string.Format("Theme_{0}", indexTag.ToString("000000"));
                                ThemeViewModel tvm = new ThemeViewModel(theme, autotag);

                                string largeImagePath = contentInfo.GlyphURL;
                                tvm.ImagePath = largeImagePath.Replace(@"/", @"\");

                                tvm.Label = info.LocalizedName;

								// Get the layout style ID - this helps QA regress the themes automatically
								// (we could use the theme ID in the function below too, but layout style ID is the official ID)
								IPhotoBookComboDefinition combosetDefinition = PhotoBookComboHelper.Instance.GetPhotoComboDefinitionByThemeID(theme.Id);
								if (combosetDefinition != null)
								{
									tvm.LayoutStyleID = combosetDefinition.LayoutStyleID;

									// Gets the custom cover ID associated to this theme
									if (_isCustomCover && _customCovers != null)
									{
										tvm.CustomCoverID = GetThemeCustomCoverID(combosetDefinition);
									}
								}
                                
								themes.Add(tvm);
								indexTag++;

                                // Store the background text characteristics in the theme tray to speed the display to page thumbnails.
                                foreach (IBackground bg in theme.Backgrounds)
                                {
                                    if (false == BackgroundTextHelper.Instance.BackgroundTextInfoExists(bg.Id))
                                    {
                                        BackgroundTextInfo backgroundTextInfo = new BackgroundTextInfo() { Id = bg.Id };

                                        ITextBox tb = bg.GetTextBox(null);
                                        if (null != tb)
                                        {
                                            backgroundTextInfo.FontName = tb.FontName;
                                            backgroundTextInfo.TextColor = tb.TextColor;

                                            BackgroundTextHelper.Instance.AddBackgroundTextInfo(backgroundTextInfo);
                                        }
                                    }
                                }
                            }
						}
						catch (Exception ex)
						{
							hq.LogErr("Error adding theme definition: " + ex.Message);
						}
					}
				}
			}

			return themes;
		}

		/// <summary>
		/// Select the theme so it's set in the preview panel. Default will be the first theme or the last theme that was previously
		/// selected if it's restored via a change theme flow.
		/// </summary>
		private void SelectTheme()
		{
			BusyMessage = MediaSupport.Instance.GetTextString("Dialog.PleaseWait");
			IndeterminateProgress = true;
			ProgressValue = 0;
			ViewBusy = true;

			// If a change theme occurred, find matching label and select that theme
			WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() =>
			{
				int defaultThemeIndex = 0;
				if (_selectedThemeModel != null)
				{
					// Get the index to the theme that was previously selected.
					for (int i = 0; i < _themeOptions.Count; i++)
					{
						if (_selectedThemeModel.Label == _themeOptions[i].Label)
						{
							defaultThemeIndex = i;
							break;
						}
					}

					if (defaultThemeIndex >= _themeOptions.Count)
					{
						defaultThemeIndex = 0;
					}

					// Clear for next time
					_selectedThemeModel = null;
				}

				ThemeTapped(_themeOptions[defaultThemeIndex]);
			}));

			IndeterminateProgress = false;
			ProgressValue = 0;
			ViewBusy = false;
		}

		/// <summary>
		/// Refresh the current page set - typically for the initiail page set being selected or a theme change
		/// </summary>
		private void RefreshCurrentPageSet()
		{
			if (CurrentPageSet != null)
			{
				if (_isDuplex && CurrentPageSet.LeftPage != null && CurrentPageSet.LeftPage.NeedsRendering(ImageSize.kImage800x800))
				{
					// Cover pages are single-pages
					CurrentPageSet.LeftPage.RefreshPageImage(true);
				}

				if (CurrentPageSet.RightPage != null && CurrentPageSet.RightPage.NeedsRendering(ImageSize.kImage800x800))
				{
					CurrentPageSet.RightPage.RefreshPageImage(true);
				}
			}
		}

		/// <summary>
		/// Refresh any page sets that might be adjacent to the current one
		/// </summary>
		private void RefreshNearbyPageSets()
		{
			// Increase this to pre-render for pages that are a little farther away, but nonetheless could be near future page views
			for (int i = 1; i <= NUM_NEAREST_PAGESETS_TO_REFRESH; i++)
			{
				if (_currentPageSetIndex - i >= 0)
				{
					// Display both pages (next to each other)
					PhotoBookPageSetViewModel pageSet = _pageSets[_currentPageSetIndex - i];
					RenderPageSet(pageSet, ImageSize.kImage800x800, true);
				}

				if (_currentPageSetIndex + i < _pageSets.Count)
				{
					// Display both pages (next to each other)
					PhotoBookPageSetViewModel pageSet = _pageSets[_currentPageSetIndex + i];
					RenderPageSet(pageSet, ImageSize.kImage800x800, true);
				}
			}
		}

		/// <summary>
		/// Initialize the default custom covers
		/// </summary>
		protected virtual void InitializeCustomCovers()
		{
			if (State.Contains("photo-book-custom-covers"))
			{
				_customCovers = (List<PhotoBookCustomCoverViewModel>)State["photo-book-custom-covers"];
			}
			else
			{
				List<PhotoBookHelper.CCovInfo> allCovers = PhotoBookHelper.Instance.GetCCovList(_currentProductID);
				if (allCovers != null && allCovers.Count > 0)
				{
					_customCovers = new List<PhotoBookCustomCoverViewModel>();

					foreach (PhotoBookHelper.CCovInfo cv in allCovers)
					{
						if (!string.IsNullOrEmpty(cv.BookCoverId))
						{
							string previewGlyph = PhotoBookHelper.Instance.GetCCovPreviewGlyphPath(cv);
							if (!string.IsNullOrEmpty(previewGlyph) && File.Exists(previewGlyph))
							{
								_customCovers.Add(new PhotoBookCustomCoverViewModel(cv.BookCoverId, previewGlyph));
							}
						}
					}
				}
				else
				{
					hq.LogErr("No custom covers found.");
				}
			}
		}

		/// <summary>
		/// Calculate the display sizes (page size in aspect ratio and space available in control) for the 
		/// preview control and multi-page list box.
		/// </summary>
		protected virtual void CalculateDisplaySizes()
		{
			// 
			// Single page display preview control
			//
			double aspectRatio = ProductSize.Width / ProductSize.Height;

			// Single page height
			double previewPageHeight = MAX_PAGESET_PAIR_HEIGHT;

			// Page height is limited by the height of the display - calculate the width
			double previewPageWidth = previewPageHeight * aspectRatio;

			// If it's too wide..
			if (previewPageWidth * 2 > MAX_PAGESET_PAIR_WIDTH)
			{
				// Start with a better width and calculate the height from there
				previewPageWidth = 675;
				previewPageHeight = previewPageWidth / aspectRatio;
			}

			PreviewPageDisplayWidth = previewPageWidth;
			PreviewPageDisplayHeight = previewPageHeight + MAX_PAGESET_PAIR_PAGENUMBER_GRID_HEIGHT;			// Add in space for the page number grid :(

			// 
			// Multi-page pair (list box item) control
			//

			// Constraint by the height of the control first, find the width dimensions that correspond to height above
			double pairHeight = MAX_PAGESET_LIST_ITEM_HEIGHT;
			double tempPageHeight = 0.0;
			double tempPageWidth = 0.0;
			double pairWidth = 0.0;

			// Height larger than or equal to width
			if (ProductSize.Height >= ProductSize.Width)
			{
				tempPageHeight = 175.0;
				tempPageWidth = (ProductSize.Width / ProductSize.Height) * 175.0;
			}
			else
			{
				// Width larger than height
				tempPageWidth = 225;
				tempPageHeight = (ProductSize.Height / ProductSize.Width) * 225.0;
			}
			pairWidth = tempPageWidth * 2;
			pairHeight = tempPageHeight + MAX_PAGESET_LIST_ITEM_PAGENUMBER_GRID_HEIGHT;

			// Too large ? constain by width
			if (pairHeight > MAX_PAGESET_LIST_ITEM_HEIGHT)
			{
				double scaleFactor = pairWidth / pairHeight;

				// Cap at maximum height first and then constrain by width
				pairHeight = MAX_PAGESET_LIST_ITEM_HEIGHT;
				pairWidth = pairHeight * scaleFactor;
			}

			MultiUpItemWidth = pairWidth;
			MultiUpItemHeight = pairHeight;
		}

		/// <summary>
		/// Set layout alternates for automation randomization tests
		/// </summary>
		protected virtual void SetLayoutAlternatesForRandomization()
		{
			_layoutRandomizationAlternates = new Dictionary<int, int>();
            string[] alternateValues = Cfg.GetValueNames(PHOTOBOOK_LAYOUT_ALTERNATES);

            if (alternateValues != null && alternateValues.Length > 0)
            {
                for (int ii = 0; ii < alternateValues.Length; ii++)
                {
                    int.TryParse(alternateValues[ii], out int photoCount);

                    if (photoCount > 0)
                    {
                        int alternateCount = Cfg.GetInt(PHOTOBOOK_LAYOUT_ALTERNATES, alternateValues[ii]);

                        if (alternateCount > 0)
                        {
                            _layoutRandomizationAlternates.Add(photoCount, alternateCount);
                        }
                    }
                }
            }
		}

		/// <summary>
		/// Get default display mode for theme selection (single / multi)
		/// </summary>
		/// <returns>Desired display mode on entering the form</returns>
		private ThemeSelectDisplayMode GetDefaultDisplayMode()
		{
			// Defaults to multi-page
			ThemeSelectDisplayMode displayMode = ThemeSelectDisplayMode.MultiPagePair;

			string settingsConfig = Cfg.GetString(PHOTOBOOK_CONFIG, PHOTOBOOK_THEME_DISPLAY_MODE);
			if (string.IsNullOrEmpty(settingsConfig))
			{
				hq.LogWarn("Cannot find default theme selection display mode. Defaulting to multi page pair mode.");
			}
			else
			{
				if (settingsConfig.ToLower().Contains("multi"))
				{
					displayMode = ThemeSelectDisplayMode.MultiPagePair;
				}
				else
				{
					displayMode = ThemeSelectDisplayMode.SinglePagePair;
				}
			}

			return displayMode;
		}
		
		/// <summary>
		/// Order the themes if a theme order is specified in the config
		/// </summary>
		/// <param name="themes">Theme options to reorder</param>
		private void ReorderDefaultThemes(List<ThemeViewModel> themes)
		{
			if (themes != null)
			{
                string themeOrder = Cfg.GetString(PHOTOBOOK_CONFIG, PHOTOBOOK_THEME_ORDER);
				if (!string.IsNullOrEmpty(themeOrder))
				{
					string[] themeIDs = themeOrder.Split(',');
					if (themeIDs != null && themeIDs.Length > 0)
					{
						int index = 0;
						foreach (string themeID in themeIDs)
						{
							try
							{
								ThemeViewModel tvm = themes.FirstOrDefault(t => t.Theme.Id == themeID);
								if (tvm != null)
								{
									// Remove it and reinsert into its new position
									themes.Remove(tvm);

									if (index < themes.Count)
									{
										themes.Insert(index, tvm);
									}
									else
									{
										themes.Add(tvm);
									}
								}
							}
							catch (Exception ex)
							{
								hq.LogErr("Error ordering theme {0}: {1}", themeID, ex);
							}

							index++;
						}

						// Update all labels
						index = 0;
						foreach (ThemeViewModel tvm in themes)
						{
							tvm.AutomationName = string.Format("Theme_{0}", index.ToString("000000"));
							index++;
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the associated custom cover ID for a given theme .
		/// </summary>
		/// <param name="comboDefinition">The combination definition.</param>
		/// <returns>System.String.</returns>
		private string GetThemeCustomCoverID(IPhotoBookComboDefinition comboDefinition)
		{
			string coverId = null;

			if (comboDefinition != null && comboDefinition.CustomCoverIDs != null && _customCovers != null)
			{
				foreach (string customCoverID in comboDefinition.CustomCoverIDs)
				{
					if (_customCovers.FirstOrDefault(c => c.CoverId == customCoverID) != null)
					{
						coverId = customCoverID;
						break;
					}
				}
			}

			return coverId;
		}
		#endregion Helpers (private/protected)
	}
}
