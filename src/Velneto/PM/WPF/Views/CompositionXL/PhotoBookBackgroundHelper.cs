/*
 * Manages photo book page backgrounds in design, texture and picture styles, and turns the user's
 * choice into a PageBackgroundInfo that is passed to SelectPageBackground. Design thumbnails come
 * from the content service in pages of 600 on a BackgroundWorker. They are cached as view models,
 * sorted into groups and can be narrowed to the selected theme's designs. For picture backgrounds,
 * CreateOrientations builds a crop preview and raises OnDisplayOrientationPopup, and
 * OrientationSelected later reads the crop back; other styles skip the popup and are applied at
 * once. Whether the current layout is kept depends on whether the old or new background carries a
 * layout region.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Media;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.ContentInteractor;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.ImageEdit;
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.ContentService.ServiceRef;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Microsoft.ApplicationBlocks.UIProcess;
using AssetInfo = Velneto.RetailPlatform.ContentService.ServiceRef.AssetInfo;
using ContentInfo = Velneto.RetailPlatform.ContentService.ServiceRef.ContentInfo;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    #region Class: PhotoBookBackgroundHelper
    /// <summary>
    /// Serializable together with its base state; the logger field is excluded and is rebuilt
    /// lazily by the Logger property.
    /// </summary>
    [Serializable]
    public class PhotoBookBackgroundHelper : PageBackgroundHelper, IBackgroundPicture, IPhotoBookBackgroundHelper
    {
        #region Constructors

        /// <summary>
        /// Reads the product's page size to pick portrait when height exceeds width, then takes the
        /// theme list and selected theme from the shared State. When SelectedTheme is assigned
        /// here, _selectedThemeDesigns is still empty, so the setter only stores the theme and
        /// rebuilds nothing.
        /// </summary>
        public PhotoBookBackgroundHelper(State state)
            : base(state)
        {
            Orientations = new ObservableCollection<object>();
            _selectedBackgroundStyle = BackgroundStyle.Design;
            ProductInfo.ProductDefinition productDef = ProductInfo.GetDefinition(_currentProductID);
            // A square or landscape page, or a missing product definition, leaves the orientation
            // as the base class set it.
            if (productDef != null && productDef.PageWidth > 0 && productDef.PageHeight > 0 && productDef.PageHeight > productDef.PageWidth)
            {
                _selectedOrientation = OrientationEnum.Portrait;
            }

            if (state.Contains("ThemeOptions"))
            {
                // A null entry under this key leaves _productThemes unassigned.
                ObservableCollection<ThemeViewModel> pbThemeOptions = (ObservableCollection<ThemeViewModel>) state["ThemeOptions"];
                if (pbThemeOptions != null)
                {
                    _productThemes = pbThemeOptions.ToList();
                }
            }

            if (state.Contains("selected-theme"))
            {
                SelectedTheme = (ThemeViewModel) state["selected-theme"];
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Clears the orientation preview list only on an explicit dispose that has not already
        /// happened, then lets the base class release its own resources.
        /// </summary>
        protected override void Dispose(bool isDisposing)
        {
            if (!_disposed && isDisposing && (Orientations != null))
            {
                Orientations.Clear();
            }
            base.Dispose(isDisposing);
        }
        #endregion

        #region Event Helpers

        /// <summary>
        /// Raised by CreateOrientations once the picture crop preview is in Orientations, so the
        /// view can open the popup; design and texture styles never raise it.
        /// </summary>
        public event DisplayOrientationPopupEventHandler OnDisplayOrientationPopup;

        #endregion

        #region Data Members

        [NonSerialized]
        private LoggingHelper _logger;
        /// <summary>
        /// Themes offered for the product, copied from State in the constructor.
        /// </summary>
        private List<ThemeViewModel> _productThemes;
        /// <summary>
        /// Designs belonging to SelectedTheme; filled during the first load when a theme is already
        /// selected, and rebuilt by the SelectedTheme setter. Backs the Current Theme group.
        /// </summary>
        private List<DesignBackgroundViewModel> _selectedThemeDesigns = new List<DesignBackgroundViewModel>();
        /// <summary>
        /// True only while LoadDesignsDoWork runs LoadDesignContent with a theme selected; it makes
        /// LoadDesignContent return just that theme's new designs while still caching every design
        /// it builds.
        /// </summary>
        private bool _filterOnSelectedTheme;
        /// <summary>
        /// Together with the usage and product ID, forms the three base filters sent with every
        /// design query in this class.
        /// </summary>
        protected const string BACKGROUND_FILTER_CLASS = "Theme";
        protected const string BACKGROUND_FILTER_USAGE = "PhotoBook";
        private string _orientationPopupTitle;
        private bool _showOrientationInstructions;
        private ThemeViewModel _selectedTheme;
        
        #endregion

        #region Properties
        /// <summary>
        /// When false, CanStickToCurrentLayoutOnBackgroundChange keeps the current layout whatever
        /// region any background defines.
        /// </summary>
        public bool AllowBackgroundLayoutRegion { get; set; }

        /// <summary>
        /// Checks the background currently applied to the page, not the pending selection; the
        /// width and height outputs are discarded.
        /// </summary>
        public override bool BackgroundHasLayoutRegion()
        {
            double width;
            double height;
            return _pageBackgroundInfo.Background != null && _pageBackgroundInfo.Background.GetLayoutRegion(out width, out height) != null;
        }

        /// <summary>
        /// Looks only at the first entry of the selected design, which it expects to be a
        /// ThemeBackground, and reads the theme's background at that entry's index.
        /// </summary>
        protected override bool SelectedDesignBackgroundHasLayoutRegion()
        {
            if (_currentDesignSelection != null)
            {
                int index = ((ThemeBackground) _currentDesignSelection.Backgrounds[0]).BackgroundIndex;
                double width;
                double height;
                
                if (((ThemeBackground)_currentDesignSelection.Backgrounds[0]).Theme.Backgrounds[index].GetLayoutRegion(out width, out height) != null)
                    return true;

            }

            return false;
        }

        /// <summary>
        /// With AllowBackgroundLayoutRegion off, the layout is always kept. With it on, a region on
        /// the applied background returns false. Otherwise design style keeps the layout only if
        /// the new design has no region, and texture and picture styles always keep it. Example: an
        /// applied texture and a newly selected design with a region give false, so the design's
        /// layout replaces the current one.
        /// </summary>
        protected override bool CanStickToCurrentLayoutOnBackgroundChange()
        {
            bool stickToCurrentLayout = false;
            if (AllowBackgroundLayoutRegion)
            {
                if (BackgroundHasLayoutRegion())
                {
                    stickToCurrentLayout = false; // do not stick to current layout. Background created the layout
                }
                else if (_selectedBackgroundStyle == BackgroundStyle.Design)
                {
                    stickToCurrentLayout = !SelectedDesignBackgroundHasLayoutRegion();
                }
                else if (_selectedBackgroundStyle == BackgroundStyle.Texture)
                {
                    stickToCurrentLayout = true; 
                }
                else
                    stickToCurrentLayout = true;
            }

            else stickToCurrentLayout = true;

            return stickToCurrentLayout;
        }



        public void OrientationSelected(object orientation)
        {
            if (orientation != null)
            {
                // Evaluated before _pageBackgroundInfo is replaced below, so
                // BackgroundHasLayoutRegion still sees the outgoing background.
                bool stickToCurrentLayout = CanStickToCurrentLayoutOnBackgroundChange();
                
                // Starts empty; if the active style has no current selection, this empty info is
                // what gets stored and applied.
                var pageBackgroundInfo = new PageBackgroundInfo();
                switch (_selectedBackgroundStyle)
                {
                    case BackgroundStyle.Design:
                        // Design and texture backgrounds are rebuilt from a theme plus index, and
                        // Background is resolved from the theme's list so it always agrees with
                        // that index.
                        if ((_currentDesignSelection != null) && (_currentDesignSelection.Backgrounds != null))
                        {
                            pageBackgroundInfo.Theme = ((ThemeBackground) _currentDesignSelection.Backgrounds[0]).Theme;
                            pageBackgroundInfo.BackgroundIndex = ((ThemeBackground) _currentDesignSelection.Backgrounds[0]).BackgroundIndex;
                            pageBackgroundInfo.Background = pageBackgroundInfo.Theme.Backgrounds[pageBackgroundInfo.BackgroundIndex];
                            pageBackgroundInfo.BackgroundStyle = BackgroundStyle.Design;
                            pageBackgroundInfo.Opacity = 1.0;
                        }
                        // Clearing the other two styles' selections leaves only one kind of
                        // background selected in the panel.
                        ClearPictureSelection();
                        ClearTextureSelection();
                        break;
                    case BackgroundStyle.Texture:
                        if (_currentTextureSelection != null)
                        {
                            pageBackgroundInfo.Theme = _currentTextureSelection.BackgroundTheme.Theme;
                            pageBackgroundInfo.BackgroundIndex = _currentTextureSelection.BackgroundTheme.BackgroundIndex;
                            pageBackgroundInfo.Background = pageBackgroundInfo.Theme.Backgrounds[pageBackgroundInfo.BackgroundIndex];
                            pageBackgroundInfo.BackgroundStyle = BackgroundStyle.Texture;
                            // Designs and textures always get full opacity; only pictures take the
                            // opacity of the chosen color option.
                            pageBackgroundInfo.TextureTint = _selectedTextureTint.DrawingColor;
                            pageBackgroundInfo.TextureBackgroundFilePath = _currentTextureSelection.BackgroundTheme.ImagePath;
                            pageBackgroundInfo.Opacity = 1.0;
                        }
                        ClearDesignSelection();
                        ClearPictureSelection();
                        break;
                    case BackgroundStyle.Picture:
                        {
                            // The argument is the view model that CreateOrientations placed in
                            // Orientations, so its crop reflects what the user adjusted in the
                            // popup.
                            if (orientation is BackgroundPictureOrientationViewModel)
                            {
                                var orientation2 = orientation as BackgroundPictureOrientationViewModel;

                                if (orientation2.DisplayItem.ItemDataSupplier == null)
                                    return;

                                ProductEdits originalEdits = orientation2.DisplayItem.ItemDataSupplier as ProductEdits;

                                // Converts the pixel crop into fractions of the source image.
                                // Example: X 200 and W 600 on a 1000-pixel-wide source give XLoc
                                // 0.2 and Width 0.6; CreateOrientations multiplies these back by
                                // the input size.
                                double xLoc = orientation2.CropROI.X / orientation2.CropROI.SourceImageWidth;
                                double yLoc = orientation2.CropROI.Y / orientation2.CropROI.SourceImageHeight;
                                double width = orientation2.CropROI.W / orientation2.CropROI.SourceImageWidth;
                                double height = orientation2.CropROI.H / orientation2.CropROI.SourceImageHeight;

                                Roi rw = new Roi(xLoc, yLoc, width, height);
                                // The same Roi is written to the preview item's edits and to the
                                // page background info.
                                originalEdits.RegionOfInterest = rw;

                                pageBackgroundInfo.PictureBackgroundID = orientation2.DisplayItem.InputSource.Identifier;
                                pageBackgroundInfo.PictureRoi = rw;
                                pageBackgroundInfo.BackgroundStyle = BackgroundStyle.Picture;
                                pageBackgroundInfo.Opacity = GetPictureColorChoiceOpacity();

                                // The MIKE object is looked up from the task session on each call;
                                // without it the method logs and returns before anything is stored
                                // or applied.
                                ISession taskSession = SessionManager.Instance.GetTaskSession(this._state.TaskId);
                                MIKE mike = taskSession.GetBusinessObject("mike") as MIKE;
                                if (mike == null)
                                {
                                    Logger.LogErr("Invalid MIKE object");
                                    return;
                                }

                                // delete the IProductItem used to create the ImageSource for the orientation, but not the InputImage
                                mike.DeleteItem(orientation2.DisplayItem);

                                // In tint mode the picture keeps its original colors and a tint is
                                // stored only when it is not pure white (255, 255, 255). Otherwise
                                // the chosen color effect is stored and no tint.
                                if (_selectedPictureBackgroundColorType == PictureBackgroundColorType.Tint)
                                {
                                    pageBackgroundInfo.PictureEffect = ColorEffectType.Original;

                                    if ((_selectedPictureCustomTint.Color.R != 255) ||
                                        (_selectedPictureCustomTint.Color.G != 255) ||
                                        (_selectedPictureCustomTint.Color.B != 255))
                                    {
                                        pageBackgroundInfo.PictureTint = _selectedPictureCustomTint.DrawingColor;
                                    }
                                }
                                else
                                {
                                    ColorEffectType colorType = GetPictureSelectedColorEffectType();
                                    pageBackgroundInfo.PictureEffect = colorType;
                                }
                                ClearDesignSelection();
                                ClearTextureSelection();
                            }
                        }
                        break;
                    default:
                        break;
                }

                // Stored before applying, so later calls to BackgroundHasLayoutRegion and
                // CreateOrientations see the new background.
                _pageBackgroundInfo = pageBackgroundInfo;
                SelectPageBackground(pageBackgroundInfo, stickToCurrentLayout);
            }
        }

        /// <summary>
        /// For picture style, builds a fresh product item from the selected picture with the
        /// current color effect and tint, restores any earlier crop of that same source, and raises
        /// OnDisplayOrientationPopup; OrientationSelected finishes once the user confirms. For
        /// design and texture styles no popup is shown, and a plain orientation view model goes
        /// straight to OrientationSelected.
        /// </summary>
        public virtual void CreateOrientations()
        {
            Orientations.Clear();
            // Default title; picture style replaces it below, other styles leave it as is.
            OrientationPopupTitle = "CollageOrientationPopup.Title";

            // Long side over short side, so the ratio is never below 1.0 whatever the orientation.
            // It stays 1.0 when the product definition is missing or has a zero side. Example: a
            // 12 by 12 page gives 1.0, which later selects the square title.
            double pageAspectRatio = 1.0;

            // get height and width of selected background
            ProductInfo.ProductDefinition productDef = ProductInfo.GetDefinition(_currentProductID);
            if ((productDef != null) && (productDef.PageWidth > 0) && (productDef.PageHeight > 0))
            {
                pageAspectRatio = Math.Max(productDef.PageWidth, productDef.PageHeight) / Math.Min(productDef.PageWidth, productDef.PageHeight);
            }

            List<object> backgrounds = new List<object>();

            if (_selectedBackgroundStyle == BackgroundStyle.Picture)
            {
                ShowOrientationInstructions = true;

                double opacity = GetPictureColorChoiceOpacity();

                // redo image source creation with same source and selected color effects
                IProductItem currentPictureProductItem = _currentPictureSelection.ProductItem;
                if (currentPictureProductItem == null)
                {
                    Logger.LogErr("Invalid picture background IProductItem");
                    return;
                }

                ISession taskSession = SessionManager.Instance.GetTaskSession(this._state.TaskId);
                MIKE mike = taskSession.GetBusinessObject("mike") as MIKE;
                if (mike == null)
                {
                    Logger.LogErr("Invalid MIKE object");
                    return;
                }

                // A separate item carries the chosen color effect for the preview, leaving the
                // picture selection's own item untouched; OrientationSelected deletes this item
                // from MIKE once the choice is applied.
                IProductItem pictureProductItem = mike.CreateItem((IProductItem)null,
                                                                  currentPictureProductItem.InputSource,
                                                                  _currentProductID,
                                                                  _currentProductDestination,
                                                                  currentPictureProductItem.InputSource.WorkflowName,
                                                                  null);

                ApplyPictureColorEffectToItem(pictureProductItem);

                // Same white-means-no-tint rule as OrientationSelected, but checked on the tint
                // supplier rather than on the custom tint swatch.
                ISupplyTint tinter = null;
                if (_selectedPictureBackgroundColorType == PictureBackgroundColorType.Tint)
                {
                    if ((_pictureTintSupplier.R != 255) ||
                        (_pictureTintSupplier.G != 255) ||
                        (_pictureTintSupplier.B != 255))
                    {
                        tinter = _pictureTintSupplier;
                    }
                }

                var vm2 = new BackgroundPictureOrientationViewModel(_selectedOrientation, pictureProductItem, tinter, pageAspectRatio)
                {
                    ImageOpacity = opacity
                };

                // Reuses the applied crop only when the page already shows this same source
                // picture; otherwise the view model keeps its own default crop.
                if (BackgroundInfo.PictureRoi != null && BackgroundInfo.PictureBackgroundID.SourceID == currentPictureProductItem.InputSourceID.SourceID)
                {
                    var cropRegion = new CropViewerRegion();
                    // Inverse of the conversion in OrientationSelected, turning fractions into
                    // pixels. Example: XLoc 0.2 on a 1000-pixel-wide input gives X 200.
                    cropRegion.X = BackgroundInfo.PictureRoi.XLoc * currentPictureProductItem.ItemDataSupplier.ProductInputWidth;
                    cropRegion.Y = BackgroundInfo.PictureRoi.YLoc * currentPictureProductItem.ItemDataSupplier.ProductInputHeight;
                    cropRegion.W = BackgroundInfo.PictureRoi.Width * currentPictureProductItem.ItemDataSupplier.ProductInputWidth;
                    cropRegion.H = BackgroundInfo.PictureRoi.Height * currentPictureProductItem.ItemDataSupplier.ProductInputHeight;
                    cropRegion.SourceImageWidth = currentPictureProductItem.ItemDataSupplier.ProductInputWidth;
                    cropRegion.SourceImageHeight = currentPictureProductItem.ItemDataSupplier.ProductInputHeight;
                    // use the current picture background's product edits region of interest and aspect ratio to determine the crop 'viewer' rectangle size and aspect ratio

                    double aspectRatio = Math.Max(cropRegion.W, cropRegion.H) / Math.Min(cropRegion.W, cropRegion.H);
                    // height is always bigger than width so the aspect ratio will be inverted, fix it
                    if (cropRegion.H >= cropRegion.W)
                    {
                        aspectRatio = 1 / aspectRatio;
                    }
                    // Long side over short side, inverted for tall crops. Example: W 600 and H 400
                    // give 1.5; W 400 and H 600 give 1/1.5, about 0.667.
                    cropRegion.AspectRatio = aspectRatio;
                    vm2.CropROI = cropRegion;
                }

                backgrounds.Add(vm2);
            }
            else
            {
                ShowOrientationInstructions = false;
                // The null item means no picture; this view model only carries the orientation and
                // page ratio, and OrientationSelected does not read it for design or texture
                // styles.
                backgrounds.Add(new BackgroundOrientationViewModel(_selectedOrientation, null, pageAspectRatio));
            }

            if (backgrounds != null && backgrounds.Count > 0)
            {
                if (_selectedBackgroundStyle == BackgroundStyle.Picture)
                {
                    // Exact comparison against 1.0, the value that equal page sides produce and
                    // also the fallback when the product definition is missing.
                    if (pageAspectRatio == 1.0) // square
                    {
                        OrientationPopupTitle = "PhotoBookOrientationPopup.SquarePhotoBookTitle";
                    }
                    else
                    {
                        if(_selectedOrientation == OrientationEnum.Landscape)
                        {
                            OrientationPopupTitle = "FormSetupPhotoBook.Landscape";
                        }
                        else
                        {
                            OrientationPopupTitle = "FormSetupPhotoBook.Portrait";
                        }
                    }
                    // Hides the orientation text on the picture preview, since the popup title
                    // already names the orientation.
                    OrientationViewModel vm2 = backgrounds[0] as OrientationViewModel;
                    if (vm2 != null)
                    {
                        vm2.ShowOrientationString = false;
                    }
                    // Orientations was cleared at the start, so it holds only this one preview
                    // while the popup is open.
                    Orientations.Add(backgrounds[0]);
                    if (OnDisplayOrientationPopup != null)
                    {
                        OnDisplayOrientationPopup();
                    }
                }
                else
                {
                    // orientation selected: pop the orientation chosen
                    OrientationSelected(backgrounds[0]);
                }
            }
        }

        public ObservableCollection<object> Orientations { get; private set; }

        /// <summary>
        /// Bound by the popup; raising change notification lets the shown title follow the switches
        /// CreateOrientations makes.
        /// </summary>
        public string OrientationPopupTitle
        {
            get
            {
                return _orientationPopupTitle;
            }
            set
            {
                _orientationPopupTitle = value;
                RaisePropertyChanged("OrientationPopupTitle");
            }
        }

        public bool ShowOrientationInstructions
        {
            get
            {
                return _showOrientationInstructions;
            }
            set
            {
                _showOrientationInstructions = value;
                RaisePropertyChanged("ShowOrientationInstructions");
            }
        }

        /// <summary>
        /// Returns a fixed key string, unlike the All Designs label, which LoadDesignGroups
        /// resolves through GetTextString.
        /// </summary>
        public string OrientationInstructions
        {
            get
            {
                return "CollageOrientationPopup.PictureInstructions";
            }
        }

        /// <summary>
        /// Assigning a different theme rebuilds _selectedThemeDesigns from the cached design
        /// models, but only when that list already has entries. On an empty list the theme is just
        /// stored, and LoadDesignsDoWork fills the list during loading. Assigning the same theme
        /// does nothing.
        /// </summary>
        public ThemeViewModel SelectedTheme
        {
            get { return _selectedTheme; }
            set
            {
                if (_selectedTheme != value)
                {
                    _selectedTheme = value;

                    // recollect just the designs for the selected theme, these will be available to notify the user when they are exceeding the theme enforcement limit.
                    // this enforcement limit is separate from any layout region limit imposed by the page's layout
                    if (_selectedThemeDesigns != null && _selectedThemeDesigns.Count > 0)
                    {
                        _selectedThemeDesigns.Clear();
                        foreach (IBackground bg in SelectedTheme.Theme.Backgrounds)
                        {
                            // in the case of photobook, we cannot use a direct comparison of the id's because they are different between the covers and pages
                            // instead search for a partial great that is the same for the pages and the covers respectively
                            DesignBackgroundViewModel match = _cachedDesignModels.FirstOrDefault(d => bg.Id.Contains(d.BackgroundBaseID));
                            if (match != null)
                            {
                                _selectedThemeDesigns.Add(match);
                            }
                        }

                        // [POP-1045] if the current design group is "Current Theme", immediately set the designs in the pagebackground to only include the members
                        // of the current selected theme.
                        if (_currentDesignGroupSelection != null && _currentDesignGroupSelection.DesignCategory == DesignBackgroundCategory.CurrentTheme)
                        {
                            // Refills the shown designs in place, so the panel reflects the new
                            // theme without running the design worker.
                            DesignSet.Clear();
                            foreach (DesignBackgroundViewModel design in _selectedThemeDesigns)
                            {
                                DesignSet.Add(design);
                            }
                        }
                    }
                }
            }

        }


        #endregion

        /// <summary>
        /// Designs count as installed whenever State has a theme list entry, whatever it contains.
        /// </summary>
        protected override bool CheckIfDesignsInstalled()
        {
            return (_state.Contains("ThemeOptions"));
        }
        /// <summary>
        /// Worker body for loading designs. The argument is an ArrayList whose first item is the
        /// start index. The result is one page of up to 600 design view models, which
        /// LoadDesignsCompleted appends before deciding whether to request the next page.
        /// </summary>
        protected override void LoadDesignsDoWork(object sender, DoWorkEventArgs args)
        {
            List<DesignBackgroundViewModel> taskData = null;

            _startIndex = (int)(args.Argument as ArrayList)[0];
            if (_startIndex == 0)
            {
                // first time through here the required filters get defined only once

                _filterDesignsArray = new Filter[3];
                _filterDesignsArray[0] = new Filter();
                _filterDesignsArray[0].Grouping = GroupingType.Class;
                _filterDesignsArray[0].Id = BACKGROUND_FILTER_CLASS;
                _filterDesignsArray[1] = new Filter();
                _filterDesignsArray[1].Grouping = GroupingType.Usage;
                _filterDesignsArray[1].Id = BACKGROUND_FILTER_USAGE;
                _filterDesignsArray[2] = new Filter();
                _filterDesignsArray[2].Grouping = GroupingType.ProductID;
                _filterDesignsArray[2].Id = _currentProductID;
            }

            if (_filterDesignsArray != null)
            {
                // Runs on every page, so the group list is cleared and rebuilt each time a page
                // loads.
                LoadDesignGroups();
                // Set only around this LoadDesignContent call, so calls from
                // SelectDesignGroupDoWork get every design rather than only the theme's.
                _filterOnSelectedTheme = SelectedTheme != null;
                var backgrounds = new ContentAccess().GetContentDesigns(_filterDesignsArray, _startIndex, 600, out _isDesignsSearchComplete);
                taskData = LoadDesignContent(backgrounds);
                _filterOnSelectedTheme = false;
            }
            args.Result = taskData;
        }





        /// <summary>
        /// Turns a content-service response into design view models. Each theme is fetched in full
        /// with its thumbnail assets, and each of its backgrounds either reuses a cached view model
        /// or gets a new one built from the matching asset file. New models always go into
        /// _cachedDesignModels, even when theme filtering keeps them out of the returned list. A
        /// null response gives an empty list.
        /// </summary>
        public override List<DesignBackgroundViewModel> LoadDesignContent(Velneto.RetailPlatform.ContentService.ServiceRef.GetContentResponse contentResponse)
        {
            List<DesignBackgroundViewModel> selections = new List<DesignBackgroundViewModel>();
            if (contentResponse != null)
            {
                double pageAspectRatio = 1.0;
                // get height and width of selected background
                ProductInfo.ProductDefinition productDef = ProductInfo.GetDefinition(_currentProductID);
                if ((productDef != null) && (productDef.PageWidth > 0) && (productDef.PageHeight > 0))
                {
                    pageAspectRatio = Math.Max(productDef.PageWidth, productDef.PageHeight) / Math.Min(productDef.PageWidth, productDef.PageHeight);
                }

                // Orientation given to each DesignBackground; square pages count as landscape
                // here.
                OrientationEnum orientation = productDef != null && productDef.PageHeight > productDef.PageWidth ? OrientationEnum.Portrait : OrientationEnum.Landscape;

                // Counts only newly created designs, so each gets its own automation name within
                // this call.
                int designIdIndex = 0;
                ContentAccess contentAccess = new ContentAccess();
                foreach (ContentInfo contentInfo in contentResponse.Content)
                {
                    try
                    {

                        // The listed items are fetched again in full so they can be tested for
                        // being a theme and their backgrounds read.
                        var contentInfoFullyLoaded = contentAccess.GetContentInfo("KPK", contentInfo.Id, null, _currentProductID);

                        
                        if(contentInfoFullyLoaded is ITheme)
                        {
                            ITheme theme = contentInfoFullyLoaded as Velneto.RetailPlatform.ContentServiceClient.ITheme;
                            if (theme == null) continue;

                            bool flagIt = false;
                            // SelectedTheme is read only when filtering is on, which
                            // LoadDesignsDoWork sets only when SelectedTheme is not null.
                            if ((_filterOnSelectedTheme) &&
                                (SelectedTheme.Theme.Id == theme.Id))
                            {
                                flagIt = true;
                            }

                            GetAssetsResponse assetsResponse = contentAccess.GetAssets("KPK", contentInfo.Id, Resolution.Thumbnail);
                            if (assetsResponse == null)
                                continue;

                            for (int backgroundIndex = 0; backgroundIndex < theme.Backgrounds.Count; backgroundIndex++) // loop through designs on a design content item
                            {
                                IBackground background = theme.Backgrounds[backgroundIndex];
                                // Reuses a cached model by exact id, so a design keeps one view
                                // model instance across loads. Its Selected flag is refreshed from
                                // the current selection, and it is added at most once per call,
                                // even when theme filtering is on.
                                if (_cachedDesignModels.Count > 0)
                                {
                                    var match = _cachedDesignModels.FirstOrDefault(d => d.BackgroundBaseID == background.Id);
                                    if (match != null)
                                    {
                                        if (!selections.Contains(match))
                                        {
                                            if (_currentDesignSelection == null)
                                                match.Selected = false;
                                            else
                                                match.Selected = _currentDesignSelection.BackgroundBaseID == match.BackgroundBaseID;

                                            selections.Add(match);
                                        }
                                        continue;
                                    }
                                }                                
                                
                                AssetInfo assetInfo = null;
                                int assetIndex = 0;
                                // Picks this background's asset by position: the nth asset whose
                                // description contains "background" but not "metadata", where n is
                                // backgroundIndex. Example: backgroundIndex 1 takes the second
                                // such asset. assetIndex counts every asset passed, matching or
                                // not, so it ends at the chosen asset's position in the full list.
                                int backgroundCount = 0;
                                foreach (AssetInfo ai in assetsResponse.Assets[0].AssetInfos)
                                {
                                    // asset URL may not directly give us background vs. background_metadata, 
                                    // we'll need to do a little more processing to get the right one
                                    if (!string.IsNullOrEmpty(ai.Description))
                                    {
                                        if (ai.Description.ToLower().Contains("background") && !ai.Description.ToLower().Contains("metadata"))
                                        {
                                            if (backgroundCount == backgroundIndex)
                                            {
                                                assetInfo = ai;
                                                break;
                                            }
                                            ++backgroundCount;
                                        }
                                    }
                                    ++assetIndex;
                                }   

                                // there should have been a valid asset
                                if (assetInfo != null)
                                {
                                    string type = assetInfo.Type.ToString();
                                    string imagePath = assetInfo.URL;
                                    // The asset URL is turned into a backslash path before the
                                    // file is checked on disk.
                                    imagePath = imagePath.Replace("/", @"\");
                                    if (!File.Exists(imagePath))
                                    {
                                        Logger.LogWarn(string.Format("File {0} does not exist.", imagePath));  

                                        // try downloading it from the original resolution assets

                                        GetAssetsResponse getAssetsResponse = contentAccess.GetAssets("dummySubmitterId", Language.en_US, contentInfo.Id, Resolution.Original);
                                        if (getAssetsResponse == null)
                                            continue;

                                        // Uses assetIndex to take the same position in the
                                        // original-resolution list, so both lists are expected in
                                        // the same order; if that file is also missing, this
                                        // background is skipped.
                                        imagePath = getAssetsResponse.Assets[0].AssetInfos[assetIndex].URL;
                                        imagePath = imagePath.Replace("/", @"\");
                                        if (!File.Exists(imagePath))
                                        {
                                            continue;
                                        }                                         
                                    }

                                    // Zero-padded to six digits. Example: designIdIndex 7 gives
                                    // Design_000007.
                                    string backgroundTextAutomationName = string.Format("Design_{0}", (designIdIndex).ToString("000000"));
                                    var designBackground = new DesignBackgroundViewModel(background.Id, pageAspectRatio, backgroundTextAutomationName);
                                    designBackground.ShowLayoutCount = this.ShowDesignLayoutCount;
                                    designBackground.Backgrounds = new List<DesignBackground>();

                                    DesignBackground bg = new DesignBackground(imagePath, theme, background.Id, backgroundIndex, orientation);
                                    // POP-971 - include a DesignBackground for every background on a theme complete with the background index
                                    designBackground.Backgrounds.Add(bg);
                                    _cachedDesignModels.Add(designBackground);

                                    // With filtering on, designs of other themes are cached but
                                    // not returned; designs of the selected theme also go into
                                    // _selectedThemeDesigns for the Current Theme group.
                                    if (_filterOnSelectedTheme)
                                    {
                                        if (flagIt)
                                        {
                                            _selectedThemeDesigns.Add(designBackground);
                                            selections.Add(designBackground);
                                        }
                                    }
                                    else
                                    {
                                        selections.Add(designBackground);
                                    }
                                    ++designIdIndex;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one content item is logged and the loop moves on, so one
                        // bad theme does not stop the rest of the page.
                        Logger.LogErr("Error adding design background definition: " + ex.Message);
                    }
                }
            }
            return selections;
        }

        /// <summary>
        /// While the service reports more results, appends this page and reruns the same worker 600
        /// further on (0, 600, 1200 and so on). On the last page it unhooks and disposes the worker
        /// and logs an error, cancellation or unusable result. Otherwise it appends the designs and
        /// calls DesignsAreLoaded. Only after that are all designs marked loaded and progress
        /// hidden.
        /// </summary>
        protected override void LoadDesignsCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            if (worker != null)
            {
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
                    else if (e.Result == null || !(e.Result is List<DesignBackgroundViewModel>))
                    {
                        Logger.LogErr("LoadDesignsCompleted invalid design list");
                    }
                    else if (sender == _designWorker)
                    {
                        foreach (DesignBackgroundViewModel vm in e.Result as List<DesignBackgroundViewModel>)
                        {
                            DesignSet.Add(vm);
                        }
                        DesignsAreLoaded();
                    }
                }
                else
                {
                    // On an intermediate page, an error, cancellation or unusable result is
                    // skipped without logging, and the next page is still requested.
                    if (sender == _designWorker && e.Error == null && !e.Cancelled && e.Result is List<DesignBackgroundViewModel>)
                    {
                        foreach (DesignBackgroundViewModel vm in e.Result as List<DesignBackgroundViewModel>)
                        {
                            DesignSet.Add(vm);
                        }
                    }
                    ArrayList workerArgs = new ArrayList();
                    _startIndex += 600;
                    workerArgs.Add(_startIndex);
                    worker.RunWorkerAsync(workerArgs);
                    // Returns before the flags below, so progress stays visible until the last
                    // page arrives.
                    return;
                }
            }

            _allDesignsLoaded = true;
            HideProgress();
        }

        /// <summary>
        /// Runs on the worker thread, so every change to DesignGroups is posted to the UI
        /// dispatcher, with the Clear posted first so later additions are not wiped. The Current
        /// Theme group comes first and is selected when a theme is set. Otherwise the All Designs
        /// group becomes the selection.
        /// </summary>
        protected override void LoadDesignGroups()
        {
            WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() => DesignGroups.Clear()));

            if (SelectedTheme != null)
            {
                var model = new DesignGroupViewModel 
                { 
                    DesignCategory = DesignBackgroundCategory.CurrentTheme, 
                    Label = "PhotoBook.CurrentTheme",
                    AutomationName = "PhotoBook.CurrentTheme",
                    Selected = true
                };

                _currentDesignGroupSelection = model;

                WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() => 
                {
                    ShowCategoriesLabel = true;
                    DesignGroups.Add(model);
                }));
            }
            // Groups are requested by category and themed subject, limited by the base filters
            // built in LoadDesignsDoWork.
            List<GroupingType> groupings = new List<GroupingType>();
            groupings.Add(GroupingType.Category);
            groupings.Add(GroupingType.ThemedSubject);
            
            // get a filtered set of groups based on the given list of groups
            GetGroupsResponse groupsResponse = new Velneto.PM.ContentInteractor.ContentAccess().GetGroups(_filterDesignsArray, groupings.ToArray());

            if (groupsResponse != null && groupsResponse.Groups != null)
            {
                foreach (GroupInfo groupInfo in groupsResponse.Groups.OrderBy(g => g.Id).ToList())
                {
                    DesignGroupViewModel model = null;

                    // A group with an empty Id stands for all designs and keeps Filters null,
                    // which SelectDesignGroupDoWork treats as an unfiltered query.
                    if (String.IsNullOrEmpty(groupInfo.Id))
                    {
                        model = new DesignGroupViewModel();
                        model.DesignCategory = DesignBackgroundCategory.AllDesigns;
                        model.Label = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormSelectMugDesign.AllDesigns");
                        model.Selected = _currentDesignGroupSelection == null;
                        if (_currentDesignGroupSelection == null)
                        {
                            _currentDesignGroupSelection = model;
                        }
                    }
                    else
                    {
                        model = new DesignGroupViewModel();
                        model.DesignCategory = DesignBackgroundCategory.Generic;
                        model.Label = groupInfo.LocalizedName;
                        model.Filters = new List<Filter>();
                        // Only non-Class groupings add their own filter to the group.
                        if (groupInfo.Grouping != GroupingType.Class)
                        {
                            model.Filters.Add(new Filter()
                                                {
                                                    Grouping = groupInfo.Grouping,
                                                    Id = groupInfo.Id
                                                });
                        }
                    }

                    if (model != null)
                    {
                        // The automation name reuses the label text.
                        model.AutomationName = model.Label;
                        WpfGuiUtils.ApplicationDispatcher.BeginInvoke(
                            new Action(() =>
                                           {
                                               ShowCategoriesLabel = true;
                                               DesignGroups.Add(model);
                                           }));
                    }
                }
            }
        }

        /// <summary>
        /// Worker body for a group selection; the argument must be the DesignGroupViewModel.
        /// Current Theme returns the cached theme designs without a service call. A group with null
        /// Filters re-queries the base filters from index 0. Otherwise each filter is queried with
        /// the base filters and the results are merged. Each returned design is marked Selected
        /// only if it is the current design selection.
        /// </summary>
        protected override void SelectDesignGroupDoWork(object sender, DoWorkEventArgs args)
        {
            DesignGroupViewModel viewModelSelection = args.Argument as DesignGroupViewModel;

            List<DesignBackgroundViewModel> taskData = new List<DesignBackgroundViewModel>();
            if (viewModelSelection.DesignCategory == DesignBackgroundCategory.CurrentTheme)
            {
                if (_currentDesignSelection == null)
                {
                    foreach (DesignBackgroundViewModel dvm in _selectedThemeDesigns)
                    {
                        dvm.Selected = false;
                        taskData.Add(dvm);
                    }
                }
                else
                {
                    foreach (DesignBackgroundViewModel dvm in _selectedThemeDesigns)
                    {
                        dvm.Selected = dvm == _currentDesignSelection;
                        taskData.Add(dvm);
                    }
                }
                
            }
            else
            {
                var contentAccess = new ContentAccess();
                if (viewModelSelection.Filters == null)
                {
                    // Fetches only the first 600 designs and overwrites _isDesignsSearchComplete
                    // with this query's answer.
                    var backgrounds = contentAccess.GetContentDesigns(_filterDesignsArray, 0, 600, out _isDesignsSearchComplete);
                    taskData = LoadDesignContent(backgrounds);
                }
                else
                {
                    // Each filter runs as its own query, the three base filters plus that one.
                    // Because LoadDesignContent hands back cached instances, the reference check
                    // below drops designs that several filters return.
                    foreach (Filter filter in viewModelSelection.Filters)
                    {
                        List<Filter> fd = _filterDesignsArray.ToList();
                        fd.Add(filter);
                        var backgrounds = contentAccess.GetContentDesigns(fd.ToArray(), 0, 600, out _isDesignsSearchComplete);
                        List<DesignBackgroundViewModel> designBackgroundViewModels = LoadDesignContent(backgrounds);
                        if (designBackgroundViewModels != null)
                        {
                            foreach (DesignBackgroundViewModel vm in designBackgroundViewModels)
                            {
                                if (_currentDesignSelection != null)
                                {
                                    vm.Selected = vm == _currentDesignSelection;
                                }
                                else
                                {
                                    vm.Selected = false;
                                }

                                if (!taskData.Contains(vm))
                                {
                                    taskData.Add(vm);
                                }
                            }
                        }
                    }
                }
            }
            args.Result = taskData;
        }

        /// <summary>
        /// Always unhooks and disposes the worker, then appends the results if they came from
        /// _designWorker. The current design is found again as the first shown design whose base id
        /// is contained in the applied background's id. Only that design is marked Selected before
        /// ShowSelectedDesign.
        /// </summary>
        protected override void SelectDesignGroupCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            if (worker != null)
            {
                worker.DoWork -= SelectDesignGroupDoWork;
                worker.RunWorkerCompleted -= SelectDesignGroupCompleted;
                worker.Dispose();
                worker = null;
            }

            if (sender == _designWorker && (e.Result != null) && (e.Result is List<DesignBackgroundViewModel>))
            {
                foreach (DesignBackgroundViewModel vm in e.Result as List<DesignBackgroundViewModel>)
                {
                    DesignSet.Add(vm);
                }

                if (BackgroundInfo.Background != null)
                {
                    // Uses the same containment match as the SelectedTheme setter rather than
                    // equal ids.
                    Predicate<DesignBackgroundViewModel> fw = delegate(DesignBackgroundViewModel b)
                    {
                        return BackgroundInfo.Background.Id.Contains(b.BackgroundBaseID);
                    };

                    // If no shown design matches, the current selection becomes null and no design
                    // is marked below.
                    _currentDesignSelection = DesignSet.FirstOrDefault(b => fw(b));
                }
            }

            if (_currentDesignSelection != null)
            {
                foreach (DesignBackgroundViewModel vm in this.DesignSet)
                {
                    vm.Selected = vm == _currentDesignSelection;
                }
                ShowSelectedDesign();
            }
            HideProgress();
        }

        #region Logging
        /// <summary>
        /// Created on first use, which also rebuilds it after deserialization, since the field is
        /// not serialized.
        /// </summary>
        private LoggingHelper Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = new LoggingHelper("PhotoBookBackgroundHelper");
                }

                return _logger;
            }
        }

        /// <summary>
        /// LoadDesignContent copies this value into each new design view model, so photo book
        /// designs never show a layout count.
        /// </summary>
        public override bool ShowDesignLayoutCount
        {
            get { return false; }
        }

        #endregion 
        #region IBackgroundPicture Explicit Implementation
        /// <summary>
        /// These interface members forward to the inherited implementations so the picture panel
        /// can reach them through IBackgroundPicture.
        /// </summary>
        void IBackgroundPicture.CleanupPictureProductItems()
        {
            CleanupPictureProductItems();
        }

        ObservableCollection<PictureBackgroundColorViewModel> IBackgroundPicture.PictureColorOptions
        {
            get { return PictureColorOptions; }
        }

        PictureBackgroundColorType IBackgroundPicture.SelectedPictureBackgroundColorType
        {
            get { return SelectedPictureBackgroundColorType; }
        }

        CommonXL.ThreadSafeObservableCollection<SelectionSetImageViewModel> IBackgroundPicture.SelectedSet
        {
            get { return SelectedSet; }
        }

        SelectionSetImageViewModel IBackgroundPicture.CurrentPictureSelection
        {
            get { return CurrentPictureSelection; }
        }

        ObservableCollection<ColorSelectionViewModel> IBackgroundPicture.PictureTints
        {
            get { return PictureTints; }
        }

        ColorSelectionViewModel IBackgroundPicture.SelectedPictureCustomTint
        {
            get { return SelectedPictureCustomTint; }
        }

        bool IBackgroundPicture.HasSelectedSet
        {
            get { return HasSelectedSet; }
        }

        Velneto.RetailPlatform.SpecialtyProduct.Common.ColorEffectType IBackgroundPicture.GetPictureSelectedColorEffectType()
        {
            return GetPictureSelectedColorEffectType();
        }

        void IBackgroundPicture.ClearPictureSelection()
        {
            ClearPictureSelection();
        }

        void IBackgroundPicture.DisplayNoPictureSelectedWarning()
        {
            DisplayNoPictureSelectedWarning();
        }

        // Events
        event PicturesLoadedHandler IBackgroundPicture.PicturesLoaded
        {
            // Handlers go onto the inherited events, so subscribing through the interface or the
            // class reaches the same event.
            add { PicturesLoaded += value; }
            remove { PicturesLoaded -= value; }
        }

        event PictureColorOptionSelectedEventHandler IBackgroundPicture.PictureColorOptionSelected
        {
            add { PictureColorOptionSelected += value; }
            remove { PictureColorOptionSelected -= value; }
        }

        event ShowNoPictureSelectedWarningEventHandler IBackgroundPicture.ShowNoPictureSelectedWarning
        {
            add { ShowNoPictureSelectedWarning += value; }
            remove { ShowNoPictureSelectedWarning -= value; }
        }

        event ScrollToSelectedPictureHandler IBackgroundPicture.ScrollToSelectedPicture
        {
            add { ScrollToSelectedPicture += value; }
            remove { ScrollToSelectedPicture -= value; }
        }
        #endregion
    }
    #endregion
}
