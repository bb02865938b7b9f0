/*
 * Holds the choices of a page background in three styles (textures, designs and the customer's
 * pictures), plus texture and picture tints and picture colour treatments, and marks which item of
 * each collection is selected. Designs and textures come from the content service on
 * BackgroundWorkers; the completion handlers add the results to the thread-safe collections and
 * raise events such as DesignsLoaded, TexturesLoaded, OnShowProgress and OnHideProgress for the
 * view. The tap and select methods set _selectedBackgroundStyle, which TintTapped reads to pick
 * the palette a tint belongs to. Subclasses supply the design filters, design groups and
 * layout-region answers through protected fields and virtual members.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.ContentInteractor;
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.CommonXL;
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ContentService.ServiceRef;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The base of the page background helpers (photo book pages, calendar pages): the background trays' choices of
    /// a page - the styles (design, texture, picture), the design groups and their designs from the content service,
    /// the textures with their tint, the customer's pictures with their colour treatment and tint - and which of
    /// each is chosen. The trays scroll to a chosen item (ScrollToSelected...) and show a progress while a design
    /// group loads.
    /// </summary>
    [Serializable]
    public partial class BackgroundHelperBase : INotifyPropertyChanged, IDisposable
    {
        #region Fields

        /// <summary>
        /// Page size of every content-service request here. LoadDesigns pages through the results:
        /// a search of 1,300 designs is fetched at start indexes 0, 600 and 1200, stopping when the
        /// service reports the search complete. Group and texture loads fetch only the first page
        /// of up to 600.
        /// </summary>
        protected const int DESIGNS_PER_REQUEST = 600;
        protected const string TEXTURE_FILTER_CLASS = "Texture";

        /// <summary>
        /// Not serialized. After deserialization it is null, and the Logger property creates it
        /// again on first use.
        /// </summary>
        [NonSerialized]
        private LoggingHelper _logger;

        /// <summary>
        /// The design worker started most recently by LoadDesigns or DesignGroupSelected. Both
        /// completion handlers add results only when they come from this worker: tapping group A
        /// and then group B before A finishes drops A's designs, so the tray shows only B's.
        /// </summary>
        [NonSerialized]
        protected BackgroundWorker _designWorker;

        /// <summary>
        /// The task state. The constructor takes the default product from it, and the picture
        /// members read Destination and TaskId from it; when it is null, those reads give nothing.
        /// </summary>
        protected State _state;
        protected string _currentProductID;
        protected bool _disposed;

        /// <summary>
        /// Set without notification by DesignSelected, TextureTapped and SetStyle, and with
        /// notification by StyleTapped. TintTapped reads it to send a tint to the textures or to
        /// the pictures.
        /// </summary>
        protected BackgroundStyle _selectedBackgroundStyle;
        protected DesignBackgroundViewModel _currentDesignSelection;
        protected DesignGroupViewModel _currentDesignGroupSelection;
        protected TextureBackgroundViewModel _currentTextureSelection;
        protected SelectionSetImageViewModel _currentPictureSelection;
        protected ColorSelectionViewModel _selectedTextureTint;
        protected ColorSelectionViewModel _selectedPictureCustomTint;
        /// <summary>
        /// Starts at Original, matching the option the constructor marks selected in
        /// PictureColorOptions.
        /// </summary>
        protected PictureBackgroundColorType _selectedPictureBackgroundColorType = PictureBackgroundColorType.Original;
        /// <summary>
        /// SetTint changes this supplier's R, G and B rather than replacing it. LoadTextureContent
        /// passes this same supplier to every texture it builds.
        /// </summary>
        protected TintSupplier _textureTintSupplier;
        protected TintSupplier _pictureTintSupplier;

        /// <summary>
        /// Extra content-service filters for the designs, left for subclasses to set. Both design
        /// loads read null as no filters.
        /// </summary>
        protected Filter[] _filterDesignsArray;
        /// <summary>
        /// Start offset of the page being fetched. LoadDesignsDoWork sets it from the worker's
        /// argument, and LoadDesignsCompleted advances it by DESIGNS_PER_REQUEST.
        /// </summary>
        protected int _startIndex;
        /// <summary>
        /// Written on the worker thread as the out argument of GetContentDesigns, by both design
        /// loads. LoadDesignsCompleted reads it to decide whether another page is needed.
        /// </summary>
        protected bool _isDesignsSearchComplete;
        /// <summary>
        /// Makes LoadDesigns start only once per helper; nothing here resets it.
        /// </summary>
        protected bool _designsLoaded;
        /// <summary>
        /// False while LoadDesigns is paging, and true once its last page has been handled,
        /// including after an error.
        /// </summary>
        protected bool _allDesignsLoaded;
        protected List<DesignBackgroundViewModel> _cachedDesignModels = new List<DesignBackgroundViewModel>();
        protected Velneto.PM.Views.ImageEdit.OrientationEnum _selectedOrientation = Velneto.PM.Views.ImageEdit.OrientationEnum.Landscape;

        #endregion

        #region Constructors

        /// <summary>
        /// Builds empty collections and the default selections: both tint palettes start on White
        /// (255, 255, 255) with suppliers to match, and the picture treatment starts on Original.
        /// Styles stays empty here until CreateStyles fills it. A default-product entry that is
        /// missing or null leaves _currentProductID null.
        /// </summary>
        public BackgroundHelperBase(State state)
        {
            _state = state;
            if (state != null && state.Contains("default-product") && state["default-product"] != null)
            {
                _currentProductID = state["default-product"].ToString();
            }

            Styles = new ObservableCollection<object>();
            DesignGroups = new ObservableCollection<DesignGroupViewModel>();
            DesignSet = new ThreadSafeObservableCollection<DesignBackgroundViewModel>();
            TextureSet = new ThreadSafeObservableCollection<TextureBackgroundViewModel>();
            SelectedSet = new ThreadSafeObservableCollection<SelectionSetImageViewModel>();

            // Two separate palettes, so the Selected marks of the texture tints and the picture
            // tints stay independent even though they hold the same colours.
            TextureTints = CreateTintPalette();
            PictureTints = CreateTintPalette();
            // Index 0 always exists, because CreateTintPalette adds White before any configured
            // tint.
            _selectedTextureTint = TextureTints[0];
            _selectedPictureCustomTint = PictureTints[0];
            _textureTintSupplier = new TintSupplier(_selectedTextureTint.Color.R, _selectedTextureTint.Color.G, _selectedTextureTint.Color.B, TintSettings.TEXTURE_TINT_SETTINGS);
            _pictureTintSupplier = new TintSupplier(_selectedPictureCustomTint.Color.R, _selectedPictureCustomTint.Color.G, _selectedPictureCustomTint.Color.B, TintSettings.PICTURE_TINT_SETTINGS);

            // Original is marked selected here, matching the initial
            // _selectedPictureBackgroundColorType.
            PictureColorOptions = new ObservableCollection<PictureBackgroundColorViewModel>
            {
                new PictureBackgroundColorViewModel(PictureBackgroundColorType.Original, "FormCollageSelectBackgroundXL.Original") { Selected = true },
                new PictureBackgroundColorViewModel(PictureBackgroundColorType.SoftColor, "FormCollageSelectBackgroundXL.SoftColor"),
                new PictureBackgroundColorViewModel(PictureBackgroundColorType.BW, "FormCollageSelectBackgroundXL.BW"),
                new PictureBackgroundColorViewModel(PictureBackgroundColorType.Sepia, "FormCollageSelectBackgroundXL.Sepia"),
                new PictureBackgroundColorViewModel(PictureBackgroundColorType.Tint, "FormCollageSelectBackgroundXL.CustomTint")
            };
        }

        /// <summary>
        /// The tints of the tint palette (TintSettingsPrivate\TintPalette: a value a colour, its name and its
        /// HTML colour), white (no tint) first.
        /// </summary>
        private static ObservableCollection<ColorSelectionViewModel> CreateTintPalette()
        {
            ObservableCollection<ColorSelectionViewModel> tints = new ObservableCollection<ColorSelectionViewModel>();
            tints.Add(new ColorSelectionViewModel("White", System.Drawing.Color.FromArgb(255, 255, 255)));
            // One tint per value name under the palette key, in the order Cfg returns them. A name
            // whose value is empty is skipped.
            foreach (string name in Cfg.GetValueNames(TintSettings.TINT_PALETTE_KEY))
            {
                string value = Cfg.GetString(TintSettings.TINT_PALETTE_KEY, name, null);
                if (!string.IsNullOrEmpty(value))
                {
                    // FromHtml parses the value, so "#FF8000" gives R 255, G 128, B 0; FromArgb
                    // then rebuilds it as a plain opaque colour from those three parts. A value
                    // FromHtml cannot parse throws, and the exception leaves the constructor.
                    System.Drawing.Color color = System.Drawing.ColorTranslator.FromHtml(value);
                    tints.Add(new ColorSelectionViewModel(name, System.Drawing.Color.FromArgb(color.R, color.G, color.B)));
                }
            }
            return tints;
        }

        protected LoggingHelper Logger
        {
            get
            {
                // Named after the runtime type, so a subclass logs under its own name.
                if (_logger == null)
                {
                    _logger = new LoggingHelper(GetType().Name);
                }
                return _logger;
            }
        }

        #endregion

        #region Styles

        public ObservableCollection<object> Styles { get; protected set; }

        /// <summary>A style of the style selector was tapped: it becomes the chosen background style.</summary>
        public virtual void StyleTapped(object style)
        {
            // Anything but a BackgroundStyleViewModel is ignored. Only the tapped tile is marked.
            // Unlike the design and texture taps, this one raises PropertyChanged for
            // SelectedBackgroundStyle.
            BackgroundStyleViewModel styleViewModel = style as BackgroundStyleViewModel;
            if (styleViewModel == null)
            {
                return;
            }
            foreach (BackgroundStyleViewModel model in Styles.OfType<BackgroundStyleViewModel>())
            {
                model.Selected = model == styleViewModel;
            }
            _selectedBackgroundStyle = styleViewModel.Style;
            RaisePropertyChanged("SelectedBackgroundStyle");
        }

        public BackgroundStyle SelectedBackgroundStyle
        {
            get { return _selectedBackgroundStyle; }
        }

        /// <summary>The styles of the style selector: textures, designs when installed, the customer's pictures.</summary>
        protected virtual void CreateStyles()
        {
            // Tiles go in the order texture, design, picture. The design tile is added only when
            // DesignsInstalled is already true, so the call belongs after the designs have loaded
            // or after a subclass has set it.
            List<BackgroundStyleViewModel> styles = new List<BackgroundStyleViewModel>();
            styles.Add(new BackgroundStyleViewModel { NameKey = "FormCollageSelectBackgroundXL.Custom", AutomationName = "TextureButton", Style = BackgroundStyle.Texture });
            if (DesignsInstalled)
            {
                styles.Add(new BackgroundStyleViewModel { NameKey = "FormCollageSelectBackgroundXL.Designed", AutomationName = "DesignButton", Style = BackgroundStyle.Design });
            }
            styles.Add(new BackgroundStyleViewModel { NameKey = "FormCollageSelectBackgroundXL.Picture", AutomationName = "PictureButton", Style = BackgroundStyle.Picture });
            // Styles is replaced with a new collection, not refilled, and no PropertyChanged is
            // raised for it.
            Styles = new ObservableCollection<object>(styles);
        }

        /// <summary>Chooses the style of the style selector that shows the given background style.</summary>
        protected void SetStyle(BackgroundStyle style)
        {
            // A style with a tile goes through StyleTapped, which marks and notifies. A style with
            // no tile only sets the field, without notification: for example Design when designs
            // are not installed, or any style before CreateStyles.
            BackgroundStyleViewModel model = Styles.OfType<BackgroundStyleViewModel>().FirstOrDefault(s => s.Style == style);
            if (model != null)
            {
                StyleTapped(model);
            }
            else
            {
                _selectedBackgroundStyle = style;
            }
        }

        #endregion

        #region Designs

        public bool DesignsInstalled { get; protected set; }

        public ObservableCollection<DesignGroupViewModel> DesignGroups { get; private set; }

        public ThreadSafeObservableCollection<DesignBackgroundViewModel> DesignSet { get; private set; }

        public DesignBackgroundViewModel CurrentDesignSelection
        {
            get { return _currentDesignSelection; }
        }

        public virtual void DesignSelected(DesignBackgroundViewModel designModel)
        {
            // A null design clears every mark but still switches the style to Design.
            _currentDesignSelection = designModel;
            foreach (DesignBackgroundViewModel model in DesignSet)
            {
                model.Selected = model == designModel;
            }
            _selectedBackgroundStyle = BackgroundStyle.Design;
        }

        public virtual void ClearDesignSelection()
        {
            _currentDesignSelection = null;
            foreach (DesignBackgroundViewModel model in DesignSet)
            {
                model.Selected = false;
            }
        }

        /// <summary>
        /// A design group was tapped: its designs replace the tray's designs, loaded in the background
        /// (SelectDesignGroupDoWork) while a progress shows.
        /// </summary>
        public void DesignGroupSelected(DesignGroupViewModel designGroupModel)
        {
            if (designGroupModel == null)
            {
                return;
            }
            _currentDesignGroupSelection = designGroupModel;
            foreach (DesignGroupViewModel model in DesignGroups)
            {
                model.Selected = model == designGroupModel;
            }
            // The tray is emptied before the worker starts, so it stays empty until this group's
            // designs arrive.
            DesignSet.Clear();
            ShowProgress();

            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(SelectDesignGroupDoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(SelectDesignGroupCompleted);
            // Recorded before RunWorkerAsync so the completion handler can tell this worker from
            // one superseded by a later tap.
            _designWorker = worker;
            worker.RunWorkerAsync(designGroupModel);
        }

        /// <summary>The designs of the group (its filters added to the helper's design filters).</summary>
        protected virtual void SelectDesignGroupDoWork(object sender, DoWorkEventArgs args)
        {
            DesignGroupViewModel designGroup = args.Argument as DesignGroupViewModel;
            // ToList copies the helper's filters, so the group's filters are added for this
            // request only and _filterDesignsArray is unchanged.
            List<Filter> filters = _filterDesignsArray == null ? new List<Filter>() : _filterDesignsArray.ToList();
            if (designGroup != null && designGroup.Filters != null)
            {
                filters.AddRange(designGroup.Filters);
            }
            // Only the first page, up to DESIGNS_PER_REQUEST, is fetched for a group. The
            // completion flag it writes is not used to fetch more.
            GetContentResponse contentResponse = new ContentAccess().GetContentDesigns(filters.ToArray(), 0, DESIGNS_PER_REQUEST, out _isDesignsSearchComplete);
            args.Result = LoadDesignContent(contentResponse);
        }

        protected virtual void SelectDesignGroupCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            if (worker != null)
            {
                worker.DoWork -= new DoWorkEventHandler(SelectDesignGroupDoWork);
                worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(SelectDesignGroupCompleted);
                worker.Dispose();
            }
            // The worker has already been unhooked and disposed in every case. On an error nothing
            // is added, and the progress is hidden either way.
            if (e.Error != null)
            {
                Logger.LogErr("SelectDesignGroupCompleted load error: " + e.Error);
            }
            else if (worker == _designWorker && e.Result is List<DesignBackgroundViewModel>)
            {
                foreach (DesignBackgroundViewModel design in (List<DesignBackgroundViewModel>)e.Result)
                {
                    // Marks the design that is the current selection as the designs come in.
                    design.Selected = design == _currentDesignSelection;
                    DesignSet.Add(design);
                }
            }
            HideProgress();
        }

        /// <summary>
        /// The designs of the content service's answer: a design a background of a theme, its picture the
        /// background's thumbnail asset.
        /// </summary>
        public virtual List<DesignBackgroundViewModel> LoadDesignContent(GetContentResponse contentResponse)
        {
            List<DesignBackgroundViewModel> selections = new List<DesignBackgroundViewModel>();
            if (contentResponse == null || contentResponse.Content == null)
            {
                // No response or no content gives an empty list, which the completion handlers add
                // as nothing.
                return selections;
            }
            ContentAccess contentAccess = new ContentAccess();
            foreach (Velneto.RetailPlatform.ContentService.ServiceRef.ContentInfo contentInfo in contentResponse.Content)
            {
                try
                {
                    ITheme theme = new Velneto.RetailPlatform.ContentServiceClient.ContentServiceClient()
                        .GetContentInfo(ContentAccess.SubmitterId, contentAccess.Language, contentInfo.Id, null) as ITheme;
                    // Content that is not a theme gets no assets and is skipped by the continue
                    // below.
                    List<Velneto.RetailPlatform.ContentService.ServiceRef.AssetInfo> backgroundAssets = theme == null ? null : GetBackgroundAssets(contentAccess, contentInfo.Id);
                    if (backgroundAssets == null)
                    {
                        continue;
                    }
                    // Background i is paired with asset i, and the loop stops at the shorter list:
                    // a theme with 5 backgrounds and 3 matching assets yields 3 designs.
                    for (int backgroundIndex = 0; backgroundIndex < theme.Backgrounds.Count && backgroundIndex < backgroundAssets.Count; backgroundIndex++)
                    {
                        IBackground background = theme.Backgrounds[backgroundIndex];
                        // The automation name counts the designs of this call across all its
                        // themes (Design_000000, Design_000001 and so on). Each call, and so each
                        // page, starts again at 000000.
                        DesignBackgroundViewModel design = new DesignBackgroundViewModel(background.Id, 1.0, string.Format("Design_{0}", selections.Count.ToString("000000")));
                        design.Backgrounds = new List<DesignBackground>
                        {
                            new DesignBackground(backgroundAssets[backgroundIndex].URL, theme, background.Id, backgroundIndex, Velneto.PM.Views.ImageEdit.OrientationEnum.Landscape)
                        };
                        selections.Add(design);
                    }
                }
                catch (Exception ex)
                {
                    // A failing content item is logged and skipped; the items after it are still
                    // read.
                    Logger.LogErr("Error adding design background definition: " + ex.Message);
                }
            }
            return selections;
        }

        /// <summary>Whether the category list of the designs shows (a design group was found).</summary>
        public bool ShowCategoriesLabel
        {
            get { return _showCategoriesLabel; }
            set
            {
                _showCategoriesLabel = value;
                RaisePropertyChanged("ShowCategoriesLabel");
            }
        }
        private bool _showCategoriesLabel;

        /// <summary>Whether a design tile shows how many pictures its layout holds.</summary>
        public virtual bool ShowDesignLayoutCount
        {
            get { return false; }
        }

        /// <summary>Whether designs are installed for the product (a subclass knows where they come from).</summary>
        protected virtual bool CheckIfDesignsInstalled()
        {
            return false;
        }

        /// <summary>
        /// Loads the designs of the helper's design filters in the background, DESIGNS_PER_REQUEST at a time
        /// (LoadDesignsDoWork, LoadDesignsCompleted); DesignsLoaded follows.
        /// </summary>
        public void LoadDesigns()
        {
            // Runs only once per helper. The flag is set before the worker starts and is never
            // cleared, so a second call does nothing, even while the first is still paging.
            if (_designsLoaded)
            {
                return;
            }
            _designsLoaded = true;
            _allDesignsLoaded = false;
            DesignSet.Clear();
            ShowProgress();
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += LoadDesignsDoWork;
            worker.RunWorkerCompleted += LoadDesignsCompleted;
            _designWorker = worker;
            // The start index travels in an ArrayList; 0 marks the first page.
            worker.RunWorkerAsync(new System.Collections.ArrayList { 0 });
        }

        protected virtual void LoadDesignsDoWork(object sender, DoWorkEventArgs args)
        {
            _startIndex = (int)((System.Collections.ArrayList)args.Argument)[0];
            // Design groups load only with the first page, and on the worker thread, so
            // LoadDesignGroups overrides run off the thread that called LoadDesigns.
            if (_startIndex == 0)
            {
                LoadDesignGroups();
            }
            GetContentResponse contentResponse = new ContentAccess().GetContentDesigns(_filterDesignsArray ?? new Filter[0], _startIndex, DESIGNS_PER_REQUEST, out _isDesignsSearchComplete);
            args.Result = LoadDesignContent(contentResponse);
        }

        protected virtual void LoadDesignsCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            if (e.Error != null)
            {
                Logger.LogErr("LoadDesignsCompleted load error: " + e.Error);
            }
            else if (worker == _designWorker && e.Result is List<DesignBackgroundViewModel>)
            {
                foreach (DesignBackgroundViewModel design in (List<DesignBackgroundViewModel>)e.Result)
                {
                    DesignSet.Add(design);
                }
            }
            // With no error and more results, the same worker is restarted for the next page,
            // keeps its handlers, and the progress stays shown. For a search that completes on the
            // third page, it restarts at 600 and then 1200, then falls through.
            if (e.Error == null && !_isDesignsSearchComplete)
            {
                _startIndex += DESIGNS_PER_REQUEST;
                worker.RunWorkerAsync(new System.Collections.ArrayList { _startIndex });
                return;
            }
            // Reached after the last page or an error. The worker is unhooked and disposed, and
            // DesignsInstalled becomes true only when at least one design reached the tray.
            // DesignsLoaded is raised before the progress is hidden.
            worker.DoWork -= LoadDesignsDoWork;
            worker.RunWorkerCompleted -= LoadDesignsCompleted;
            worker.Dispose();
            _allDesignsLoaded = true;
            DesignsInstalled = DesignSet.Count > 0;
            DesignsAreLoaded();
            HideProgress();
        }

        /// <summary>The design groups of the category list; none by default.</summary>
        protected virtual void LoadDesignGroups()
        {
        }

        protected void DesignsAreLoaded()
        {
            DesignsLoadedHandler handler = DesignsLoaded;
            if (handler != null)
                handler();
        }

        /// <summary>Whether the chosen design brings a layout region of its own.</summary>
        protected virtual bool SelectedDesignBackgroundHasLayoutRegion()
        {
            return false;
        }

        /// <summary>Whether the page's background brings a layout region of its own.</summary>
        public virtual bool BackgroundHasLayoutRegion()
        {
            return false;
        }

        protected void ShowSelectedDesign()
        {
            ScrollToSelectedDesignHandler handler = ScrollToSelectedDesign;
            if (handler != null)
                handler();
        }

        #endregion

        #region Textures

        public ThreadSafeObservableCollection<TextureBackgroundViewModel> TextureSet { get; private set; }

        public ObservableCollection<ColorSelectionViewModel> TextureTints { get; private set; }

        public TextureBackgroundViewModel CurrentTextureSelection
        {
            get { return _currentTextureSelection; }
        }

        public ColorSelectionViewModel SelectedTextureTint
        {
            get { return _selectedTextureTint; }
            set
            {
                _selectedTextureTint = value;
                RaisePropertyChanged("SelectedTextureTint");
            }
        }

        public virtual void TextureTapped(TextureBackgroundViewModel textureViewModel)
        {
            // A null texture clears every mark but still switches the style to Texture, so later
            // tint taps go to the texture palette.
            _currentTextureSelection = textureViewModel;
            foreach (TextureBackgroundViewModel model in TextureSet)
            {
                model.Selected = model == textureViewModel;
            }
            _selectedBackgroundStyle = BackgroundStyle.Texture;
        }

        public virtual void ClearTextureSelection()
        {
            _currentTextureSelection = null;
            foreach (TextureBackgroundViewModel model in TextureSet)
            {
                model.Selected = false;
            }
        }

        /// <summary>Whether the textures are being loaded (LoadTextures; TexturesLoaded tells when they are there).</summary>
        public bool TexturesLoading { get; private set; }

        /// <summary>The content service filters of the texture backgrounds: the content of class Texture.</summary>
        protected virtual Filter[] TextureFilters
        {
            // A new array on every read, holding one filter for content of class Texture.
            get { return new Filter[] { new Filter { Grouping = GroupingType.CLASS, Id = TEXTURE_FILTER_CLASS } }; }
        }

        /// <summary>Loads the texture backgrounds from the content service in the background; TexturesLoaded follows.</summary>
        public void LoadTextures()
        {
            // Guards only against a load that is already running. Once a load finishes it can run
            // again, and TextureSet is not cleared here, so each completed load adds its textures
            // to those already there.
            if (TexturesLoading)
            {
                return;
            }
            TexturesLoading = true;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += LoadTexturesDoWork;
            worker.RunWorkerCompleted += LoadTexturesCompleted;
            worker.RunWorkerAsync();
        }

        private void LoadTexturesDoWork(object sender, DoWorkEventArgs args)
        {
            bool searchComplete;
            // Only the first page is fetched, and the completion flag is discarded.
            GetContentResponse contentResponse = new ContentAccess().GetContentDesigns(TextureFilters, 0, DESIGNS_PER_REQUEST, out searchComplete);
            args.Result = LoadTextureContent(contentResponse);
        }

        private void LoadTexturesCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            // The worker is unhooked and disposed before the result is read. TexturesLoading is
            // reset and TexturesLoaded is raised even after an error; in that case TextureSet is
            // left as it was.
            worker.DoWork -= LoadTexturesDoWork;
            worker.RunWorkerCompleted -= LoadTexturesCompleted;
            worker.Dispose();
            if (e.Error != null)
            {
                Logger.LogErr("LoadTexturesCompleted load error: " + e.Error);
            }
            else if (e.Result is List<TextureBackgroundViewModel>)
            {
                foreach (TextureBackgroundViewModel texture in (List<TextureBackgroundViewModel>)e.Result)
                {
                    TextureSet.Add(texture);
                }
            }
            TexturesLoading = false;
            TexturesLoadedHandler handler = TexturesLoaded;
            if (handler != null)
                handler();
        }

        /// <summary>
        /// The textures of the content service's answer: a texture a background of a theme, its picture the
        /// background's thumbnail asset, tinted by the texture tint.
        /// </summary>
        protected virtual List<TextureBackgroundViewModel> LoadTextureContent(GetContentResponse contentResponse)
        {
            List<TextureBackgroundViewModel> textures = new List<TextureBackgroundViewModel>();
            if (contentResponse == null || contentResponse.Content == null)
            {
                return textures;
            }
            ContentAccess contentAccess = new ContentAccess();
            foreach (Velneto.RetailPlatform.ContentService.ServiceRef.ContentInfo contentInfo in contentResponse.Content)
            {
                try
                {
                    ITheme theme = new Velneto.RetailPlatform.ContentServiceClient.ContentServiceClient()
                        .GetContentInfo(ContentAccess.SubmitterId, contentAccess.Language, contentInfo.Id, null) as ITheme;
                    List<Velneto.RetailPlatform.ContentService.ServiceRef.AssetInfo> backgroundAssets = theme == null ? null : GetBackgroundAssets(contentAccess, contentInfo.Id);
                    // Same pairing as the designs: background i with asset i, stopping at the
                    // shorter list. A theme with no assets adds nothing.
                    for (int backgroundIndex = 0; backgroundAssets != null && backgroundIndex < theme.Backgrounds.Count && backgroundIndex < backgroundAssets.Count; backgroundIndex++)
                    {
                        ThemeBackground background = new ThemeBackground(backgroundAssets[backgroundIndex].URL, theme, theme.Backgrounds[backgroundIndex].Id, backgroundIndex);
                        // Every texture gets the same _textureTintSupplier. Automation names run
                        // from Texture_000000 upwards, counted across the themes of this call.
                        textures.Add(new TextureBackgroundViewModel(background, _textureTintSupplier, string.Format("Texture_{0}", textures.Count.ToString("000000")))
                        {
                            AssetType = backgroundAssets[backgroundIndex].Type
                        });
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogErr("Error adding texture background definition: " + ex.Message);
                }
            }
            return textures;
        }

        /// <summary>The thumbnail assets of a theme's backgrounds, in the order of its backgrounds (not their metadata).</summary>
        protected List<Velneto.RetailPlatform.ContentService.ServiceRef.AssetInfo> GetBackgroundAssets(ContentAccess contentAccess, string contentId)
        {
            GetAssetsResponse assets = contentAccess.GetAssets(ContentAccess.SubmitterId, contentId, Resolution.THUMBNAIL);
            // Null when the service gives no response, no asset groups or no infos in the first
            // group; callers then skip the theme.
            if (assets == null || assets.Assets == null || assets.Assets.Length == 0 || assets.Assets[0].AssetInfos == null)
            {
                return null;
            }
            // Only the first asset group is read. An info is kept when its description contains
            // "background" in any letter case and does not contain "metadata": "Background 2"
            // stays, while "background metadata" and "Cover" go. The service's order is kept,
            // since callers pair the result by index with the theme's backgrounds.
            return assets.Assets[0].AssetInfos
                .Where(a => !string.IsNullOrEmpty(a.Description) && a.Description.ToLower().Contains("background") && !a.Description.ToLower().Contains("metadata"))
                .ToList();
        }

        public TextureBackgroundViewModel GetTextureByID(string textureID)
        {
            // Searches only the textures already loaded. Before TexturesLoaded, or for an unknown
            // id, it gives null.
            return TextureSet.FirstOrDefault(t => t.BackgroundTheme.BackgroundID == textureID);
        }

        protected void ShowSelectedTexture()
        {
            ScrollToSelectedTextureHandler handler = ScrollToSelectedTexture;
            if (handler != null)
                handler();
        }

        #endregion

        #region Tints

        /// <summary>
        /// A tint was tapped: with the texture style it tints the textures, else it is the custom tint of the
        /// picture background.
        /// </summary>
        public void TintTapped(ColorSelectionViewModel colorViewModel)
        {
            if (colorViewModel == null)
            {
                return;
            }
            // The palette follows the current style. When it is Texture, the tint goes to the
            // textures; with any other style, such as Design or Picture, it becomes the picture's
            // custom tint. For example, after TextureTapped, tapping White sets the texture
            // supplier to 255, 255, 255.
            if (_selectedBackgroundStyle == BackgroundStyle.Texture)
            {
                // The fields are set directly, so no PropertyChanged is raised for
                // SelectedTextureTint or SelectedPictureCustomTint. The view learns of the change
                // through TintSelected below.
                _selectedTextureTint = colorViewModel;
                SetTint(_textureTintSupplier, colorViewModel);
                foreach (ColorSelectionViewModel tint in TextureTints)
                {
                    tint.Selected = tint == colorViewModel;
                }
            }
            else
            {
                _selectedPictureCustomTint = colorViewModel;
                SetTint(_pictureTintSupplier, colorViewModel);
                foreach (ColorSelectionViewModel tint in PictureTints)
                {
                    tint.Selected = tint == colorViewModel;
                }
            }
            TintSelectedEventHandler handler = TintSelected;
            if (handler != null)
                handler();
        }

        private static void SetTint(TintSupplier supplier, ColorSelectionViewModel colorViewModel)
        {
            supplier.R = colorViewModel.Color.R;
            supplier.G = colorViewModel.Color.G;
            supplier.B = colorViewModel.Color.B;
        }

        #endregion

        #region Pictures

        public ThreadSafeObservableCollection<SelectionSetImageViewModel> SelectedSet { get; private set; }

        public ObservableCollection<PictureBackgroundColorViewModel> PictureColorOptions { get; private set; }

        public ObservableCollection<ColorSelectionViewModel> PictureTints { get; private set; }

        public SelectionSetImageViewModel CurrentPictureSelection
        {
            get { return _currentPictureSelection; }
        }

        public PictureBackgroundColorType SelectedPictureBackgroundColorType
        {
            get { return _selectedPictureBackgroundColorType; }
        }

        public ColorSelectionViewModel SelectedPictureCustomTint
        {
            get { return _selectedPictureCustomTint; }
            set
            {
                _selectedPictureCustomTint = value;
                RaisePropertyChanged("SelectedPictureCustomTint");
            }
        }

        /// <summary>A colour treatment of the picture background was tapped: it becomes the chosen one.</summary>
        public void PictureColorOptionTapped(object pictureColor)
        {
            // Anything but a PictureBackgroundColorViewModel is ignored. Otherwise only that
            // option is marked, and PictureColorOptionSelected is raised.
            PictureBackgroundColorViewModel colorViewModel = pictureColor as PictureBackgroundColorViewModel;
            if (colorViewModel == null)
            {
                return;
            }
            foreach (PictureBackgroundColorViewModel model in PictureColorOptions)
            {
                model.Selected = model == colorViewModel;
            }
            _selectedPictureBackgroundColorType = colorViewModel.ColorType;
            PictureColorOptionSelectedEventHandler handler = PictureColorOptionSelected;
            if (handler != null)
                handler();
        }

        /// <summary>The colour effect of a picture background's colour treatment (a tint keeps the original colours).</summary>
        public ColorEffectType GetPictureSelectedColorEffectType(PictureBackgroundColorType colorType)
        {
            // Tint, Original and any other treatment map to Original, so a custom tint brings no
            // colour effect of its own.
            switch (colorType)
            {
                case PictureBackgroundColorType.SoftColor:
                    return ColorEffectType.SoftColor;
                case PictureBackgroundColorType.BW:
                    return ColorEffectType.BW;
                case PictureBackgroundColorType.Sepia:
                    return ColorEffectType.Sepia;
                default:
                    return ColorEffectType.Original;
            }
        }

        public ColorEffectType GetPictureSelectedColorEffectType()
        {
            return GetPictureSelectedColorEffectType(_selectedPictureBackgroundColorType);
        }

        /// <summary>The colour treatment that gives a picture background's colour effect.</summary>
        public PictureBackgroundColorType GetPictureSelectedColorType(ColorEffectType colorEffect)
        {
            // The reverse mapping never gives Tint. Tint mapped to an effect and back ends at
            // Original, while SoftColor, BW and Sepia come back unchanged.
            switch (colorEffect)
            {
                case ColorEffectType.SoftColor:
                    return PictureBackgroundColorType.SoftColor;
                case ColorEffectType.BW:
                    return PictureBackgroundColorType.BW;
                case ColorEffectType.Sepia:
                    return PictureBackgroundColorType.Sepia;
                default:
                    return PictureBackgroundColorType.Original;
            }
        }

        public virtual void ClearPictureSelection()
        {
            _currentPictureSelection = null;
            foreach (SelectionSetImageViewModel model in SelectedSet)
            {
                model.Selected = false;
            }
        }

        public bool HasSelectedSet
        {
            // True once at least one picture is in SelectedSet.
            get { return SelectedSet.Count > 0; }
        }

        /// <summary>The opacity of a picture background: soft colour shows it faded.</summary>
        public double GetPictureColorChoiceOpacity()
        {
            // Only SoftColor gives the soft opacity; every other treatment, Tint included, renders
            // at full opacity.
            return _selectedPictureBackgroundColorType == PictureBackgroundColorType.SoftColor ? RenderingOpacities.SOFT_OPACITY : RenderingOpacities.FULL_OPACITY;
        }

        /// <summary>Tells the tray to warn that no picture was chosen for the picture background.</summary>
        public void DisplayNoPictureSelectedWarning()
        {
            ShowNoPictureSelectedWarningEventHandler handler = ShowNoPictureSelectedWarning;
            if (handler != null)
                handler();
        }

        protected void ShowSelectedPicture()
        {
            ScrollToSelectedPictureHandler handler = ScrollToSelectedPicture;
            if (handler != null)
                handler();
        }

        #endregion

        #region Progress

        protected void ShowProgress()
        {
            ShowProgressEventHandler handler = OnShowProgress;
            if (handler != null)
                handler();
        }

        protected void HideProgress()
        {
            HideProgressEventHandler handler = OnHideProgress;
            if (handler != null)
                handler();
        }

        #endregion

        #region Events

        public event TexturesLoadedHandler TexturesLoaded;
        public event DesignsLoadedHandler DesignsLoaded;
        public event ShowNoPictureSelectedWarningEventHandler ShowNoPictureSelectedWarning;
        public event ScrollToSelectedDesignHandler ScrollToSelectedDesign;
        public event ScrollToSelectedTextureHandler ScrollToSelectedTexture;
        public event ScrollToSelectedPictureHandler ScrollToSelectedPicture;
        public event TintSelectedEventHandler TintSelected;
        public event PictureColorOptionSelectedEventHandler PictureColorOptionSelected;
        public event ShowProgressEventHandler OnShowProgress;
        public event HideProgressEventHandler OnHideProgress;

        /// <summary>
        /// Non-serialized, so the subscribers are not serialized with the helper.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Cleanup

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
            // The three sets are cleared only on the first Dispose(true). Later calls, and
            // Dispose(false), only set the flag.
            if (!_disposed && isDisposing)
            {
                DesignSet.Clear();
                TextureSet.Clear();
                SelectedSet.Clear();
            }
            _disposed = true;
        }

        #endregion
    }
}
