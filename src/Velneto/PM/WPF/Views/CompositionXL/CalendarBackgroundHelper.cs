/*
 * Drives background selection for calendar pages. It offers a Design tab only when the shared
 * state holds themes, and always offers a Texture tab. A background worker loads calendar-theme
 * designs from the content service in pages of 600. Each theme's front cover and each month become
 * one design with a local image file. Built design models are cached in _cachedDesignModels for
 * reuse. Those belonging to the theme stored in state are also collected as a "current theme"
 * group. Picking a design or texture builds a PageBackgroundInfo, stores it and raises
 * BackgroundSelection. ClearDesigns resets the cached and selection state so the next load starts
 * over.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;

using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.Views.SelectionXL;
using Microsoft.ApplicationBlocks.UIProcess;

using KRS = Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Calendar-specific background helper; the design and texture sets, tabs and workers it fills
    /// come from BackgroundHelperBase.
    /// </summary>
    public class CalendarBackgroundHelper : BackgroundHelperBase
    {
        /// <summary>
        /// Used as the Id of the first grouping filter in the starting design query.
        /// </summary>
        protected const string BACKGROUND_FILTER_CLASS = "CalendarTheme";
        /// <summary>
        /// Used as the Id of the bundle filter and as the usage argument when fetching each content
        /// item's info.
        /// </summary>
        protected const string BACKGROUND_FILTER_USAGE = "CalendarTheme";
        /// <summary>
        /// True only while LoadDesignsDoWork runs LoadDesignContent with a theme in state; while
        /// set, new models of that theme are also added to _selectedThemeDesigns.
        /// </summary>
        private bool _filterOnSelectedTheme;
        /// <summary>
        /// Filled lazily from the shared state and reset to null by ClearDesigns.
        /// </summary>
        private ThemeViewModel _selectedThemeModel;
        /// <summary>
        /// Backing field of BackgroundInfo; replaced whenever a design or texture is picked.
        /// </summary>
        protected PageBackgroundInfo _pageBackgroundInfo;
        /// <summary>
        /// Designs of the selected theme, gathered during the first design load and returned whole
        /// for the SelectedTheme group.
        /// </summary>
        private readonly List<DesignBackgroundViewModel> _selectedThemeDesigns = new List<DesignBackgroundViewModel>();

		/// <summary>
		/// Excluded from serialization, so the Logger property recreates it on demand.
		/// </summary>
		[NonSerialized]
        private RetailPlatform.Logging.LoggingHelper _logger;

		public CalendarBackgroundHelper(State state) : base(state)
        {
        }
        /// <summary>
        /// Builds the logger on first use, which also covers a null field after deserialization.
        /// </summary>
        private RetailPlatform.Logging.LoggingHelper Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = new RetailPlatform.Logging.LoggingHelper("CalendarBackgroundHelper");
                }

                return _logger;
            }
        }

        /// <summary>
        /// Reads the state key only while the cached value is null; when the key is absent it stays
        /// null and the state is checked again on the next get.
        /// </summary>
        public ThemeViewModel SelectedThemeModel
        {
            get
            {
                if (_selectedThemeModel == null)
                {
                    if(_state.Contains("calendar-selected-theme"))
                    {
                        _selectedThemeModel = (ThemeViewModel) _state["calendar-selected-theme"];
                    }
                }
                return _selectedThemeModel;
            }
        }

        /// <summary>
        /// Reads the state on every call without caching; returns null when the key is absent.
        /// </summary>
        public ObservableCollection<ThemeViewModel> ThemeCollection
        {
            get
            {
                ObservableCollection <ThemeViewModel> themes = null; 
                if (themes == null)
                {
                    if (_state.Contains("calendar-theme-collection"))
                    {
                        themes = (ObservableCollection < ThemeViewModel >) _state["calendar-theme-collection"];
                    }
                }
                return themes;
            }
 
        }

        /// <summary>
        /// Builds the tab list: the Design tab only when there is at least one theme, the Texture
        /// tab always, with Design listed first.
        /// </summary>
        protected override void CreateStyles()
        {
            List<BackgroundStyleViewModel> styles = new List<BackgroundStyleViewModel>();
            var themeCollection = this.ThemeCollection;
            if (themeCollection != null && themeCollection.Count > 0)
            {
                var designStyle = new BackgroundStyleViewModel
                {
                    NameKey = "FormCollageSelectBackgroundXL.Designed",
                    AutomationName = "DesignButton",
                    Style = BackgroundStyle.Design
                };
                styles.Add(designStyle);
            }
            var textureStyle = new BackgroundStyleViewModel
            {
                NameKey = "FormCollageSelectBackgroundXL.Custom",
                AutomationName = "TextureButton",
                Style = BackgroundStyle.Texture
            };
            styles.Add(textureStyle);
            // With a single tab (Texture only) it is activated through SetStyle; with two tabs
            // only the field is set to the first, Design, without calling SetStyle.
            if (styles.Count == 1)
            {
                SetStyle(styles[0].Style);
            }
            else
            {
                _selectedBackgroundStyle = styles[0].Style;
            }
           Styles = new ObservableCollection<object>(styles);
        }

        /// <summary>
        /// Resets all design state, including the model cache, so LoadDesignContent builds fresh
        /// models on the next load.
        /// </summary>
        public void ClearDesigns()
        {
            _designsLoaded = false;
            DesignSet.Clear();
            _selectedThemeDesigns.Clear();
            _selectedThemeModel = null;
            _filterOnSelectedTheme = false;
            _pageBackgroundInfo = null;
			_cachedDesignModels.Clear();
        }

        /// <summary>
        /// Runs on the design worker. The argument is an ArrayList whose first item is the start
        /// index. LoadDesignsCompleted re-runs it with the index raised by 600 until the search
        /// reports completion.
        /// </summary>
        protected override void LoadDesignsDoWork(object sender, DoWorkEventArgs args)
        {
            List<DesignBackgroundViewModel> designs = null;
            _startIndex = (int)((ArrayList)args.Argument)[0];
            // The base filter array (theme class, usage bundle, current product) is built only for
            // the first page; later pages and group queries reuse or extend it.
            if (_startIndex == 0)
            {
                _filterDesignsArray = new KRS.Filter[] { new KRS.Filter { Grouping = KRS.GroupingType.AgeGenderMarketSegmentCategoryType, Id = BACKGROUND_FILTER_CLASS },
                                                        new KRS.Filter { Grouping = KRS.GroupingType.ClassificationBundleType, Id = BACKGROUND_FILTER_USAGE } ,
                                                        new KRS.Filter { Grouping = KRS.GroupingType.ProductCodeType, Id = _currentProductID } };
            }
            if (_filterDesignsArray != null)
            {
                // Every page call rebuilds the group list.
                LoadDesignGroups();

                // The flag is raised just for this call so only this load feeds
                // _selectedThemeDesigns, then lowered again.
                _filterOnSelectedTheme = SelectedThemeModel != null; // used to fine the current desin for the back on the finishing page (or save)
                // Fetches up to 600 designs from _startIndex; the out value tells
                // LoadDesignsCompleted whether another page is needed.
                KRS.GetContentResponse contentResponse = new ContentInteractor.ContentAccess().GetContentDesigns(_filterDesignsArray, _startIndex, 600, out _isDesignsSearchComplete);
                designs = LoadDesignContent(contentResponse);
                _filterOnSelectedTheme = false;

                // When the current-theme group is active, this page's result is replaced by all
                // collected current-theme designs, each marked by reference against the current
                // selection.
                if (_currentDesignGroupSelection.DesignCategory == DesignBackgroundCategory.SelectedTheme)
                {
                    designs.Clear();
                    foreach (var backgroundDesign in _selectedThemeDesigns)
                    {
                        backgroundDesign.Selected = backgroundDesign == _currentDesignSelection;
                        designs.Add(backgroundDesign);
                    }
                }
            }
            // Null when no filter array exists yet.
            args.Result = designs; 
        }

        /// <summary>
        /// Runs on the worker thread, so changes to DesignGroups and ShowCategoriesLabel are queued
        /// to the UI dispatcher; the Clear is queued before any Add.
        /// </summary>
        protected override void LoadDesignGroups()
        {
            RetailPlatform.Gui.WPF.WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() => DesignGroups.Clear()));
            // A theme in state puts a "current theme" group first, selected. It becomes
            // _currentDesignGroupSelection, which keeps the all-designs group from being selected.
            if (SelectedThemeModel != null)
            {
                var designGroup = new DesignGroupViewModel()
                {
                    DesignCategory = DesignBackgroundCategory.SelectedTheme,
                    Label = "PhotoBook.CurrentTheme",
                    Selected = true,
                    AutomationName = "PhotoBook.CurrentTheme"
                };
                _currentDesignGroupSelection = designGroup;
                RetailPlatform.Gui.WPF.WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() =>
                {
                    ShowCategoriesLabel = true;
                    DesignGroups.Add(designGroup);
                }));
            }
            // Asks the content service for product-type and age/gender groupings under the base
            // filters.
            var groupingsList = new List<KRS.GroupingType>() { KRS.GroupingType.ProductTypeType, KRS.GroupingType.AgeGenderType };
            KRS.GetGroupsResponse groupingResponse = new ContentInteractor.ContentAccess().GetGroups(_filterDesignsArray, groupingsList.ToArray());
            if (groupingResponse != null && groupingResponse.Groups != null)
            {
                // Sorting by Id puts a group with a null or empty Id, the all-designs entry, ahead
                // of the named groups.
                var groupings = groupingResponse.Groups.OrderBy(g => g.Id).ToList();
                foreach (var group in groupings)
                {
                    DesignGroupViewModel designGroup = null;
                    // The all-designs group has no Filters, which SelectDesignGroupDoWork treats
                    // as "query with the base filters only".
                    if (String.IsNullOrEmpty(group.Id)) // all designs, no grouping
                    {
                        designGroup = new DesignGroupViewModel()
                        {
                            DesignCategory = DesignBackgroundCategory.AllDesigns,
                            Label = RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormSelectMugDesign.AllDesigns"),
                            Selected = _currentDesignGroupSelection == null
                        };
                        if (_currentDesignGroupSelection == null)
                        {
                            _currentDesignGroupSelection = designGroup;
                        }
                    }
                    else
                    {
                        // Named groups carry extra filters; SelectDesignGroupDoWork adds each one
                        // to the base filters in its own query.
                        designGroup = new DesignGroupViewModel()
                        {
                            DesignCategory = DesignBackgroundCategory.Group,
                            Label = group.LocalizedName,
                            Filters = new List<KRS.Filter>()
                        };
                        if (group.Grouping != KRS.GroupingType.AgeGenderMarketSegmentCategoryType) // filter is already in the starting query
                        {
                            designGroup.Filters.Add(new KRS.Filter() { Grouping = group.Grouping, Id = group.Id });
                        }
                    }
                    if (designGroup != null)
                    {
                        // Reuses the label (localized name or all-designs text) as the automation
                        // name.
                        designGroup.AutomationName = designGroup.Label;
                        // designGroup is declared inside the loop, so each queued action captures
                        // and adds its own group.
                        RetailPlatform.Gui.WPF.WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() =>
                        {
                            ShowCategoriesLabel = true;
                            DesignGroups.Add(designGroup);
                        }));
                    }
                }
            }
        }

        /// <summary>
        /// Turns content results into design models. Only items whose info is an ICalendarTheme are
        /// used. For each theme, the front cover and every month yield one model, so a 12-month
        /// theme gives up to 13 designs. Models are looked up in or added to _cachedDesignModels by
        /// background ID.
        /// </summary>
        public override List<DesignBackgroundViewModel> LoadDesignContent(KRS.GetContentResponse contentResponse)
        {
            var designs = new List<DesignBackgroundViewModel>();
            if (contentResponse != null)
            {
                // Counts only newly built models and restarts at zero on each call; it feeds the
                // generated design name.
                var designIndex = 0;
                var contentAccess = new ContentInteractor.ContentAccess(); 
                foreach (var content in contentResponse.Content)
                {
                    // An exception while handling one content item is logged, and the loop moves
                    // on to the next item.
                    try
                    {
                        var contentInfo = contentAccess.GetContentInfo("KPK",
                            content.Id,
                            BACKGROUND_FILTER_USAGE, _currentProductID);
                        if (contentInfo is RetailPlatform.ContentServiceClient.ICalendarTheme)
                        {
                            var calendarThemeContent = contentInfo as RetailPlatform.ContentServiceClient.ICalendarTheme;
                            if (calendarThemeContent == null)
                            {
                                continue;
                            }
                            bool addToSelectedThemeCollection = false;
                            // The flag is only raised when SelectedThemeModel was non-null, so
                            // this dereference follows that check.
                            if (_filterOnSelectedTheme)
                            {
                                if (SelectedThemeModel.CalendarTheme.Id == calendarThemeContent.Id)
                                {
                                    addToSelectedThemeCollection = true;
                                }
                            }

                            // Low-resolution asset list for the whole theme, searched below for
                            // each page's background image.
                            var resolution = RetailPlatform.ContentService.ServiceRef.Resolution.LowXGA;
                            RetailPlatform.ContentService.ServiceRef.GetAssetsResponse response = contentAccess.GetAssets("KPK", content.Id, resolution);
                            if (response == null)
                            {
                                continue;
                            }
                            // Index -1 stands for the front cover; 0 up to Months.Count - 1 are
                            // the months.
                            for (int monthIndex = -1; monthIndex < calendarThemeContent.Months.Count; monthIndex++)
                            {
                                RetailPlatform.ContentServiceClient.ICalendarPageTheme coverTheme = null;
                                RetailPlatform.ContentServiceClient.ICalendarMonthTheme monthTheme = null;
                                if (monthIndex == -1) 
                                {
                                    coverTheme = calendarThemeContent.FrontCover;
                                    
                                }
                                else
                                {
                                    monthTheme = calendarThemeContent.Months[monthIndex];
                                }
                                // A cached model with the same background ID is reused without any
                                // asset or file lookup. If this call already returned it, it is
                                // skipped, so a repeated background appears once. Otherwise its
                                // Selected flag is refreshed from the current selection.
                                if (_cachedDesignModels.Count > 0)
                                {
                                    DesignBackgroundViewModel cachedModel = null;
                                    if (monthIndex == -1)
                                    {
                                        cachedModel = _cachedDesignModels.FirstOrDefault(d => d.BackgroundBaseID == coverTheme.Background.Id);
                                    }
                                    else
                                    {
                                        cachedModel = _cachedDesignModels.FirstOrDefault(d => d.BackgroundBaseID == monthTheme.ContentPage.Background.Id);
                                    }
                                    if (cachedModel != null)
                                    {
                                        if (designs.Contains(cachedModel))
                                        {
                                            continue;
                                        }
                                        else if (_currentDesignSelection == null)
                                        {
                                            cachedModel.Selected = false;
                                        }
                                        else
                                        {
                                            cachedModel.Selected = _currentDesignSelection.BackgroundBaseID == cachedModel.BackgroundBaseID;
                                        }
                                        designs.Add(cachedModel);
                                        continue;
                                    }
                                }
                                // Picks the (monthIndex + 1)-th asset whose description contains
                                // "background" but not "metadata", ignoring case. assetIndex ends
                                // at that asset's position in the full list. Example: descriptions
                                // [Background, Metadata, Background] and monthIndex 0 stop at the
                                // third asset, with currentBackground 1 and assetIndex 2.
                                RetailPlatform.ContentService.ServiceRef.AssetInfo background = null;
                                var assetIndex = 0;
                                var currentBackground = 0;
                                // Only the first asset group of the response is searched.
                                foreach (var asset in response.Assets[0].AssetInfos)
                                {
                                    if (!String.IsNullOrEmpty(asset.Description) &&
                                        asset.Description.ToLower().Contains("background") &&
                                        !asset.Description.ToLower().Contains("metadata"))
                                    {
                                        if (currentBackground == monthIndex + 1)
                                        {
                                            background = asset;
                                            break;
                                        }
                                        currentBackground += 1;
                                    }
                                    assetIndex += 1;
                                }
                                // When no matching asset exists for this page, no design is built
                                // for it.
                                if (background != null)
                                {
                                    // Slashes are swapped for backslashes so the URL can be
                                    // checked as a local Windows path.
                                    var imagePath = background.URL.Replace("/", "\\");
                                    if (!File.Exists(imagePath))// some times PH doesnt generate the -high for all assets in a project without a valid path for the -low asset,
                                                                // in these cases use the -low asset in place of the -high
                                    {
                                        Logger.LogWarn(String.Format("File {0} does not exist.", imagePath));
                                        // The fallback lookup fetches another resolution and takes
                                        // the asset at the same assetIndex. If that file is
                                        // missing too, this page gets no design.
                                        var fallbackResolution = RetailPlatform.ContentService.ServiceRef.Resolution.NGlu;
                                        var fallbackResponse = contentAccess.GetAssets("dummySubmitterId", (RetailPlatform.ContentService.ServiceRef.Language)Enum.Parse(typeof(RetailPlatform.ContentService.ServiceRef.Language), "en_US"),
                                            content.Id,
                                            fallbackResolution);
                                        if (fallbackResponse == null)
                                        {
                                            continue;
                                        }
                                        imagePath = fallbackResponse.Assets[0].AssetInfos[assetIndex].URL.Replace("/", "\\");  // asset not video so asset index should match between res, because asset types are in the same order
                                        if (!File.Exists(imagePath))
                                        {
                                            continue;
                                        }
                                    }
                                    // Zero-padded to six digits, so designIndex 7 gives
                                    // "Design_000007".
                                    string designName = String.Format("Design_{0}", designIndex.ToString("000000"));

                                    // The cover uses the front cover's background ID and a month
                                    // its content page's; this is the same ID the cache lookup
                                    // above matches on.
                                    String backgroundID = null;
                                    if (coverTheme != null)
                                    {
                                        backgroundID = coverTheme.Background.Id;
                                    }
                                    else
                                    {
                                        backgroundID = monthTheme.ContentPage.Background.Id;
                                    }
                                    var newDesignAsset = new DesignBackgroundViewModel(backgroundID, designName)
                                    {
                                        ShowLayoutCount = ShowDesignLayoutCount,
                                        Backgrounds = new List<DesignBackground>() 
                                    };
                                    // Background index 0 means the cover and n means month n
                                    // (Months[n - 1]); DesignSelected relies on this mapping.
                                    var background2 = new DesignBackground(imagePath, calendarThemeContent, backgroundID, monthIndex + 1);
                                    newDesignAsset.Backgrounds.Add(background2);
                                    // Kept for reuse by later loads until ClearDesigns empties the
                                    // cache.
                                    _cachedDesignModels.Add(newDesignAsset);
                                    if ((_filterOnSelectedTheme) && addToSelectedThemeCollection)
                                    {
                                        _selectedThemeDesigns.Add(newDesignAsset);
                                    }
                                    designs.Add(newDesignAsset);
                                    designIndex += 1;
                                }
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        Logger.LogErr("Error adding design background definition: " + exc.Message);
                    }
                }
            }
            return designs;
        }

        /// <summary>
        /// Builds the design list for a chosen group. The current-theme group returns the collected
        /// theme designs. A group without Filters reloads the first 600 designs with the base
        /// filters. A named group runs one query per filter, each being the base filters plus that
        /// one.
        /// </summary>
        protected override void SelectDesignGroupDoWork(object sender, DoWorkEventArgs args)
        {
            var designGroup = args.Argument as DesignGroupViewModel;
            var backgroundDesigns = new List<DesignBackgroundViewModel>();
            if (designGroup.DesignCategory == DesignBackgroundCategory.SelectedTheme)
            {
                if (_currentDesignSelection == null)
                {
                    foreach (var background in _selectedThemeDesigns)
                    {
                        background.Selected = false;
                        backgroundDesigns.Add(background);
                    }
                }
                else
                {
                    foreach (var background in _selectedThemeDesigns)
                    {
                        background.Selected = background == _currentDesignSelection; ;
                        backgroundDesigns.Add(background);
                    }
                }
            }
            else
            {
                var dataAccess = new ContentInteractor.ContentAccess();
                if (designGroup.Filters == null)
                {
                    // Only the first 600 are requested here. The out value overwrites
                    // _isDesignsSearchComplete, which LoadDesignsCompleted also reads.
                    KRS.GetContentResponse contentResponse = dataAccess.GetContentDesigns(_filterDesignsArray, 0, 600, out _isDesignsSearchComplete);
                    backgroundDesigns = LoadDesignContent(contentResponse);
                }
                else
                {
                    foreach (var filter in designGroup.Filters)
                    {
                        var newFilters = _filterDesignsArray.ToList();
                        newFilters.Add(filter);
                        KRS.GetContentResponse contentResponse = dataAccess.GetContentDesigns(newFilters.ToArray(), 0, 600, out _isDesignsSearchComplete);
                        // LoadDesignContent returns cached instances, so the same background found
                        // by two filter queries is the same object and the Contains check below
                        // keeps one copy.
                        var designs = LoadDesignContent(contentResponse);
                        if (designs != null)
                        {
                            foreach (var design in designs)
                            {
                                if (_currentDesignSelection != null)
                                {
                                    design.Selected = design == _currentDesignSelection;
                                }
                                else
                                {
                                    design.Selected = false;
                                }
                                if (!backgroundDesigns.Contains(design))
                                {
                                    backgroundDesigns.Add(design);
                                }
                            }
                        }
                    }
                }
            }
            args.Result = backgroundDesigns;
        }

        /// <summary>
        /// Detaches the worker's handlers and disposes it. It then appends results only when they
        /// come from _designWorker, and re-marks the design matching the page's background.
        /// </summary>
        protected override void SelectDesignGroupCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var worker = sender as BackgroundWorker;
            if (worker != null)
            {
                worker.DoWork -= LoadDesignsDoWork;
                worker.RunWorkerCompleted -= SelectDesignGroupCompleted;
                worker.Dispose();
                worker = null;
            }

            if (sender == _designWorker && e.Result != null && e.Result is List<DesignBackgroundViewModel>)
            {
                var designs = e.Result as List<DesignBackgroundViewModel>;
                foreach (var design in designs)
                {
                    DesignSet.Add(design);
                }
                if (BackgroundInfo.Background != null)
                {
                    // Matches when the page background's Id contains the design's BackgroundBaseID
                    // as a substring; the first match in DesignSet wins.
                    _currentDesignSelection = DesignSet.FirstOrDefault(b => BackgroundInfo.Background.Id.Contains(b.BackgroundBaseID));
                }
            }
            if (_currentDesignSelection != null)
            {
                foreach (var design in DesignSet)
                {
                    design.Selected = design == _currentDesignSelection;
                }

                ShowSelectedDesign();
                // don't tap it, it will move the carousel
            }
            HideProgress();
        }

        /// <summary>
        /// Restores the picker to the page's stored background after clearing both selections. A
        /// Design page falls back to the texture tab when no designs are installed.
        /// </summary>
        public void SelectCurrentPageSettings(bool changeTab = true)
        {
            ClearDesignSelection();
            ClearTextureSelection();

            if (BackgroundInfo.BackgroundStyle == BackgroundStyle.Design)
            {
                if (DesignsInstalled)
                {
                    SelectCurrentDesign(changeTab);
                }
                else
                {
                      SelectCurrentTexture(changeTab);
                }
            }
            else if (BackgroundInfo.BackgroundStyle == BackgroundStyle.Texture)
            {
                SelectCurrentTexture(changeTab);
                // Without a tab change SelectCurrentTexture stops after finding the tab, so the
                // texture selection is recovered here instead.
                if (!changeTab)
                {
                    _currentTextureSelection = TextureSet.FirstOrDefault(t => t.BackgroundTheme.BackgroundID == BackgroundInfo.Background.Id);
                    
                    // Selection marks are set only when the picker's tint equals the page's stored
                    // tint.
                    if (SelectedTextureTint.DrawingColor.Equals(_pageBackgroundInfo.TextureTint))
                    {
                        foreach (var texture in TextureSet)
                        {
                            texture.Selected = texture == _currentTextureSelection;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Marks the page's current design, optionally switching to the Design tab first. If the
        /// design is not in the shown set, the all-designs group is selected and the lookup is
        /// repeated once.
        /// </summary>
        private void SelectCurrentDesign(bool changeTab = true)
        {
            var style = Styles.FirstOrDefault(s => ((BackgroundStyleViewModel)s).Style == BackgroundStyle.Design);
            if (style != null)
            {
                if (changeTab)
                {
                    StyleTapped(style);
                }
                if (BackgroundInfo.Background != null)
                {
                    _currentDesignSelection = DesignSet.FirstOrDefault(b => BackgroundInfo.Background.Id.Contains(b.BackgroundBaseID));
                    if (_currentDesignSelection == null) // Designed in finishing page isn't in the theme (should be an uncommon case so seleciton isn't done async)
                    {
                        var allDesignsGroup = DesignGroups.FirstOrDefault(d => d.DesignCategory == DesignBackgroundCategory.AllDesigns);
                        if (allDesignsGroup != null)
                        {
                            DesignGroupSelected(allDesignsGroup);
                        }
                        _currentDesignSelection = DesignSet.FirstOrDefault(b => BackgroundInfo.Background.Id.Contains(b.BackgroundBaseID));
                    }
                    if (_currentDesignSelection != null)
                    {
                        foreach (var design in DesignSet)
                        {
                            design.Selected = design == _currentDesignSelection;
                        }
                        ShowSelectedDesign();
                        // don't tap it, it will move the carousel
                    }
                }
            }
        }

        /// <summary>
        /// Returns the base textures minus the CalendarOtherBackground asset type; an empty list
        /// when the base returns null or nothing.
        /// </summary>
        protected override List<TextureBackgroundViewModel> LoadTextureContent(RetailPlatform.ContentService.ServiceRef.GetContentResponse contentResponse)
        {
            var textures = new List<TextureBackgroundViewModel>();
            var backgrounds = base.LoadTextureContent(contentResponse);
            if (backgrounds != null && backgrounds.Count > 0)
            {
                foreach (var background in backgrounds)
                {
                    if (background.AssetType != RetailPlatform.ContentService.ServiceRef.AssetType.CalendarOtherBackground)  // calendar other background is one of the shared page un-cropped background
                    {
                        textures.Add(background);
                    }
                }
            }
            return textures;
        }

        /// <summary>
        /// After the base handles the tap, builds a texture background from the selected texture
        /// and current tint. It clears the design selection, stores the result and raises
        /// BackgroundSelection. Nothing happens when no texture ended up selected.
        /// </summary>
        public override void TextureTapped(TextureBackgroundViewModel textureViewModel)
        {
            base.TextureTapped(textureViewModel);
            if (_currentTextureSelection != null)
            {
                var backgroundIndex = _currentTextureSelection.BackgroundTheme.BackgroundIndex;
                var backgroundInfo = new PageBackgroundInfo()
                {
                    Theme = _currentTextureSelection.BackgroundTheme.Theme,
                    BackgroundIndex = backgroundIndex,
                    Background = _currentTextureSelection.BackgroundTheme.Theme.Backgrounds[backgroundIndex],
                    BackgroundStyle = BackgroundStyle.Texture,
                    TextureTint = _selectedTextureTint.DrawingColor,
                    TextureBackgroundFilePath = _currentTextureSelection.BackgroundTheme.ImagePath,
                    Opacity = 1.0
                };
                ClearDesignSelection();
                _pageBackgroundInfo = backgroundInfo;
                if (this.BackgroundSelection != null)
                {
                    BackgroundSelection(backgroundInfo);
                }
            }
        }

        /// <summary>
        /// With changeTab false only the tab lookup runs. With it true, the tab is tapped and the
        /// page's texture is marked. The tint is matched on red, green and blue only, falling back
        /// to the first tint, then applied through TintTapped.
        /// </summary>
        protected virtual void SelectCurrentTexture(bool changeTab = true)
        {
            var style = Styles.FirstOrDefault(s => ((BackgroundStyleViewModel)s).Style == BackgroundStyle.Texture);
            if (style != null)
            {
                if (changeTab)
                {
                    StyleTapped(style);
                }
                if (BackgroundInfo.Background != null)
                {
                    if (changeTab)
                    {
                        _currentTextureSelection = TextureSet.FirstOrDefault(t => t.BackgroundTheme.BackgroundID == BackgroundInfo.Background.Id);
                        foreach (var texture in TextureSet)
                        {
                            texture.Selected = texture == _currentTextureSelection;
                        }
                        if (_currentTextureSelection != null)
                        {
                            ShowSelectedTexture();
                        }
                        SelectedTextureTint = TextureTints.FirstOrDefault(t => t.Color.R == BackgroundInfo.TextureTint.R
                                                                            && t.Color.G == BackgroundInfo.TextureTint.G
                                                                            && t.Color.B == BackgroundInfo.TextureTint.B);
                        if (SelectedTextureTint == null)
                        {
                            SelectedTextureTint = TextureTints[0];
                        }
                        TintTapped(SelectedTextureTint);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the end of each design page. While the search is incomplete, the page's designs
        /// are appended unless the current-theme group is active, and the same worker is restarted
        /// at the next index. Its handlers stay attached. Example: 1300 designs load as pages
        /// starting at 0, 600 and 1200.
        /// </summary>
        protected override void LoadDesignsCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var worker = sender as BackgroundWorker;
            // designs are split into multiple requests, as the number of designs increase these cannot be published from the CP to the NP cache in one call
            if (worker != null)
            {
                // On the final page the handlers are detached and the worker disposed. An error, a
                // cancellation or an unexpected result is logged, and those designs are not added.
                if (_isDesignsSearchComplete)
                {
                    worker.DoWork -= LoadDesignsDoWork;
                    worker.RunWorkerCompleted -= LoadDesignsCompleted;
                    worker.Dispose();
                    worker = null;
                    if (e.Error != null)
                    {
                        Logger.LogErr("LoadDesignsCompleted load error: " + e.Error.ToString());
                    }
                    else if (e.Cancelled)
                    {
                        Logger.LogErr("LoadDesignsCompleted load cancelled");
                    }
                    else if ((e.Result == null) || (!(e.Result is List<DesignBackgroundViewModel>)))
                    {
                        Logger.LogErr("LoadDesignsCompleted invalid design list");
                    }
                    else if (sender == _designWorker)
                    {
                        var designs = e.Result as List<DesignBackgroundViewModel>;
                        foreach (var design in designs)
                        {
                            DesignSet.Add(design);
                        }
                        // Restores the selection from the stored page background only if nothing
                        // is selected yet.
                        if (_currentDesignSelection == null && BackgroundInfo != null && BackgroundInfo.Background != null)
                        {
                            _currentDesignSelection = DesignSet.FirstOrDefault(b => BackgroundInfo.Background.Id.Contains(b.BackgroundBaseID));
                            foreach (var design in DesignSet)
                            {
                                design.Selected = design == _currentDesignSelection;
                            }
                        }
                        DesignsAreLoaded();
                    }
                }
                else
                {
                    if (sender == _designWorker && e.Error == null && !e.Cancelled && e.Result is List<DesignBackgroundViewModel> && _currentDesignGroupSelection.DesignCategory != DesignBackgroundCategory.SelectedTheme)
                    {
                        foreach (var design in e.Result as List<DesignBackgroundViewModel>)
                        {
                            DesignSet.Add(design);
                        }
                    }
                    // Raises the field and passes the new value, so a start of 0 becomes 600 for
                    // the next run.
                    var workerArguments = new ArrayList { (_startIndex += 600) };
                    worker.RunWorkerAsync(workerArguments);
                    return;
                }
            }
            // Reached after the final page, or when the sender is not a BackgroundWorker;
            // DesignsInstalled is true when at least one design was added.
            _allDesignsLoaded = true;
            DesignsInstalled = DesignSet != null && DesignSet.Count > 0;
            HideProgress();
        }

        /// <summary>
        /// Raised by DesignSelected and TextureTapped with the newly built page background.
        /// </summary>
        public event CalendarBackgroundSelectionHandler BackgroundSelection;

        /// <summary>
        /// After the base handles the pick, builds a Design background from the selection's first
        /// background index. Index 0 takes the front cover. Index n takes Months[n - 1], so index 3
        /// uses the third month. It then clears the texture selection, stores the result and raises
        /// BackgroundSelection.
        /// </summary>
        public override void DesignSelected(DesignBackgroundViewModel designModel)
        {
            base.DesignSelected(designModel);

            if (_currentDesignSelection != null && _currentDesignSelection.Backgrounds != null)
            {
                var backgroundIndex = _currentDesignSelection.Backgrounds[0].BackgroundIndex;
                var backgroundInfo = new PageBackgroundInfo()
                {
                    CalendarTheme = _currentDesignSelection.Backgrounds[0].CalendarTheme,
                    BackgroundIndex = backgroundIndex,
                    BackgroundStyle = BackgroundStyle.Design,
                    Opacity = 1.0
                };
                if (backgroundIndex == 0) // cover
                {
                    backgroundInfo.CalendarCoverTheme = backgroundInfo.CalendarTheme.FrontCover;
                    backgroundInfo.Background = designModel.Backgrounds[0].CalendarTheme.FrontCover.Background;
                }
                else
                {
                    backgroundInfo.CalendarMonthTheme = backgroundInfo.CalendarTheme.Months[backgroundIndex - 1];
                    backgroundInfo.Background = designModel.Backgrounds[0].CalendarTheme.Months[backgroundIndex - 1].ContentPage.Background;
                }
                ClearTextureSelection();
                _pageBackgroundInfo = backgroundInfo;
                if (this.BackgroundSelection != null)
                {
                    BackgroundSelection(backgroundInfo);
                }
            }
        }
        /// <summary>
        /// Shares its field with _pageBackgroundInfo; the setter only assigns and raises no change
        /// notification.
        /// </summary>
        public PageBackgroundInfo BackgroundInfo 
        { 
            get
            {
                return _pageBackgroundInfo;
            }
            set
            {
                if (value != _pageBackgroundInfo)
                {
                    _pageBackgroundInfo = value;
                }
            }
        }
    }
}
