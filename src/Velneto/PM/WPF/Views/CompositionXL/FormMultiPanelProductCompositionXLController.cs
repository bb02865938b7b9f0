/*
 * Drives the XL multi-panel composition screen: it builds the product and its layout models,
 * applies the tapped picture and the chosen filter, and hands the result on. The constructor
 * creates the command, the filters and the tabs. Each EnteringForm gets MIKE from the task
 * session, creates the product (GetStateInfo), builds the layout models
 * (PopulateProductModelCollection), groups them and selects the first. A tapped picture passes
 * through the SelectedThumbNailProduct setter to FinishThumbnailSelection, which filters it and
 * puts it into every product. HandleAction reads that state and navigates. EnteringForm must run
 * before ImageTapped, because both _mike and the product list are set there.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.CommonXL;
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Gui.WPF.MultiPanelCropEditor;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.MultiPanel;
using Velneto.RetailPlatform.ProductSupport;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Controller of the XL multi-panel product composition (FormMultiPanelProductCompositionXL; the acrylic block's
    /// AcrylicBlockCompositionController derives from it). On entering it makes the task's multi-panel product
    /// ("default-product", in the first destination that makes it for the media type) and one ProductModel a layout
    /// of it, the first chosen. A tapped picture becomes the product's picture (SelectedThumbNailProduct: the product
    /// item in the product, its edits the MultiPanel's Input), coloured by the chosen filter. Continue without a picture
    /// tells the user; with one the product goes to the State ("selected-product", and "layout-index" for a product of
    /// several layouts) for the review, and the controller navigates "continue".
    /// </summary>
    public class FormMultiPanelProductCompositionXLController : BralarenFormController, FormMultiPanelProductCompositionXL.IController, INotifyPropertyChanged
    {
        /// <summary>
        /// Fallback destination, used when ProductSupportMgr returns no destination for the
        /// product.
        /// </summary>
        private const string DEFAULT_DESTINATION = "68XXLP";

        protected LoggingHelper _logger;
        protected MIKE _mike;
        /// <summary>
        /// Written directly (not through the setter) in EnteringForm and ClearOutEverything, so no
        /// filtering, product change or notification runs.
        /// </summary>
        protected TnProduct _selectedThumbNailProduct;
        /// <summary>
        /// Filled by InitGroupTabCollection, which derived controllers may override.
        /// </summary>
        protected List<TabItem> _tabItemControls;
        protected TabItem _switchProductTab;
        protected TabItem _filtersTab;

        /// <summary>
        /// Not reset by EnteringForm, so a filter chosen earlier still applies to the next picture.
        /// </summary>
        private MultiPanelFilters _filter = MultiPanelFilters.Color;
        private ProductModel _selectedProductModel;
        private ObservableCollection<ProductModel> _productModelCollection;
        private ObservableCollection<ProductModel> _layouts;
        private List<TabItem> _tabItems;
        private CompositionProductType _productType;
        private Visibility _multiPanelStuffVisible = Visibility.Visible;
        private Visibility _magnifyingGlassVisible = Visibility.Collapsed;
        private Visibility _designerBlockOverlayVisible = Visibility.Collapsed;
        private Visibility _designerFrameOverlayVisible = Visibility.Collapsed;
        private Visibility _glassFrameOverlayVisible = Visibility.Collapsed;
        private string _croppedImageLook = "MultiPanelProductXL.StepTwo";
        private string _previewImageLook = "MultiPanelProductXL.StepThree";
        private string _designerBlockOverlay;
        private string _designerFrameOverlay;
        private string _glassFrameOverlay;

        public FormMultiPanelProductCompositionXLController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormMultiPanelProductCompositionXLController");
            // InitGroupTabCollection is virtual and runs from here, so a derived override executes
            // before the derived constructor body.
            SetupPieces();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public event ShowMessageBoxHandler ShowMessageBox;
        public event CropImageFadeOutInHandler CropImageFadeOutIn;
        public event ChangeLayoutStartedHandler ChangeLayoutStarted;
        public event ChangeLayoutEndedHandler ChangeLayoutEnded;
        public event StartFilterAnimationHandler StartFilterAnimation;
        public event StopFilterAnimationHandler StopFilterAnimation;
        public event ShowHelpWindowHandler ShowHelpWindow;

        #region Pieces

        /// <summary>
        /// The commands, the filters and the tabs of the screen.
        /// </summary>
        protected void SetupPieces()
        {
            // CanExecute is true only for a ProductModel argument; null or other items disable the
            // command.
            SelectProductCommand = new DelegateCommand(o => SelectMultiPanelProductType(o as ProductModel), o => o is ProductModel);
            // One view model per enum value, in declaration order.
            Filters = new ObservableCollection<MultiPanelFilterViewModel>(
                Enum.GetValues(typeof(MultiPanelFilters)).Cast<MultiPanelFilters>().Select(f => new MultiPanelFilterViewModel(f)));
            InitGroupTabCollection();
        }

        /// <summary>
        /// The tabs of the screen: switch product (the layouts) and filters.
        /// </summary>
        protected virtual void InitGroupTabCollection()
        {
            _switchProductTab = new TabItem { Header = "MultiPanelProductXL.SwitchProduct" };
            _filtersTab = new TabItem { Header = "MultiPanelProductXL.Filters" };
            _tabItemControls = new List<TabItem> { _switchProductTab, _filtersTab };
            TabItems = _tabItemControls;
        }

        public DelegateCommand SelectProductCommand { get; private set; }

        public ObservableCollection<MultiPanelFilterViewModel> Filters { get; private set; }

        public List<TabItem> TabItems
        {
            get { return _tabItems; }
            set { SetProperty(ref _tabItems, value); }
        }

        #endregion

        #region Entering / leaving

        public override void EnteringForm()
        {
            base.EnteringForm();

            // The session object is fetched again on every entry; the as-cast gives null if the
            // object is not a MIKE.
            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            _mike = session.GetBusinessObject("mike") as MIKE;
            // Drops the previous picture without going through the setter.
            _selectedThumbNailProduct = null;

            // Order matters: GetStateInfo fills IMultiPanelProductInstanceList, which
            // PopulateProductModelCollection reads.
            GetStateInfo();
            PopulateProductModelCollection();

            // Groups the models by panel count, in order of first appearance. Layouts with 1, 3
            // and 3 panels give two groups: one for 1 panel with one layout and one for 3 panels
            // with two layouts.
            LayoutGroups = new ObservableCollection<MultiPanelLayoutGroupViewModel>();
            foreach (ProductModel model in ProductModelCollection)
            {
                MultiPanelLayoutGroupViewModel group = LayoutGroups.FirstOrDefault(g => g.PanelCount == model.PanelList.Count);
                if (group == null)
                {
                    group = new MultiPanelLayoutGroupViewModel(model.PanelList.Count);
                    LayoutGroups.Add(group);
                }
                group.Layouts.Add(model);
            }
            // The tray first shows every layout; LayoutGroupSelected later narrows it to one
            // group.
            Layouts = ProductModelCollection;

            // The collection is empty when no multi-panel product was created. Nothing is selected
            // then, so HandleAction only shows its message.
            if (ProductModelCollection.Count > 0)
            {
                SelectMultiPanelProductType(ProductModelCollection[0]);
            }

            // Started on every entry; LeavingForm stops it.
            if (StartFilterAnimation != null)
            {
                StartFilterAnimation();
            }
        }

        public void LeavingForm()
        {
            if (StopFilterAnimation != null)
            {
                StopFilterAnimation();
            }
        }

        /// <summary>
        /// Leaves LayoutGroups, _mike and _filter as they are.
        /// </summary>
        public void ClearOutEverything()
        {
            _selectedThumbNailProduct = null;
            _selectedProductModel = null;
            IMultiPanelProductInstanceList = null;
            ProductModelCollection = null;
            Layouts = null;
        }

        /// <summary>
        /// The task's multi-panel product ("default-product"), made in the first destination that offers it.
        /// </summary>
        protected virtual void GetStateInfo()
        {
            // A new list on each entry, so the product from an earlier visit is dropped.
            IMultiPanelProductInstanceList = new List<IMultiPanelProductInstance>();

            // ToString is called on these State values, so "default-product", "media-type" and
            // "application-name" must hold non-null values.
            string productId = State["default-product"].ToString();
            string mediaType = State["media-type"].ToString();
            string destination = (string)State["Destination"] ?? "";
            string[] destinations = null;

            // The flag is true only for a Destination that is exactly "BehindTheCounterThermal"; a
            // null Destination becomes "" and gives false.
            ProductSupportMgr.Mgr.GetProductDestinationsAvailable(productId, mediaType, destination.Equals("BehindTheCounterThermal"), out destinations);
            // A null or empty array falls back to DEFAULT_DESTINATION.
            string productDestination = (destinations != null && destinations.Length > 0) ? destinations[0] : DEFAULT_DESTINATION;

            // The as-cast gives null when the created product is not multi-panel. That case is
            // logged below and leaves the list empty.
            IMultiPanelProductInstance product = _mike.CreateProduct(productId, productDestination, mediaType, State["application-name"].ToString()) as IMultiPanelProductInstance;
            if (product != null)
            {
                IMultiPanelProductInstanceList.Add(product);
            }
            else
            {
                _logger.LogErr("GetStateInfo: " + productId + " is no multi-panel product");
            }
        }

        /// <summary>
        /// GetStateInfo adds at most one product here; the protected setter lets derived
        /// controllers supply their own list.
        /// </summary>
        public List<IMultiPanelProductInstance> IMultiPanelProductInstanceList { get; protected set; }

        #endregion

        #region Layouts

        /// <summary>
        /// A ProductModel for each layout of each product.
        /// </summary>
        protected virtual void PopulateProductModelCollection()
        {
            // Models are added product by product, then by layout index. LayoutIndex is the
            // position in that product's Layouts, which SelectMultiPanelProductType writes back as
            // SelectedLayoutIndex.
            ProductModelCollection = new ObservableCollection<ProductModel>();

            foreach (IMultiPanelProductInstance product in IMultiPanelProductInstanceList)
            {
                for (int i = 0; i < product.MultiPanel.Layouts.Count; i++)
                {
                    List<IPanel> panels = product.MultiPanel.Layouts[i].Panels;
                    // All models share the one SelectProductCommand, which SetupPieces created in
                    // the constructor.
                    ProductModelCollection.Add(new ProductModel
                    {
                        LayoutIndex = i,
                        IMultiPanelProductInstance = product,
                        SelectProductCommand = SelectProductCommand,
                        ImageKey = "MultiPanelProductXL.PanelImage",
                        TextKey = product.ProductID,
                        PanelLayout = CreatePanelLayout(panels),
                        PanelList = panels,
                    });
                }
            }
        }

        /// <summary>
        /// Turns each IPanel into a PrintPanel with its print size and its placement rectangle. For
        /// example, PrintWidth 30, PrintHeight 40, offsets 0/0 and size 100×50 give Size(30,40) and
        /// Rect(0,0,100,50).
        /// </summary>
        protected virtual PrintPanelLayoutDescription CreatePanelLayout(List<IPanel> panelList)
        {
            return CreateMixedLayout(panels =>
            {
                foreach (IPanel panel in panelList)
                {
                    panels.Add(new PrintPanel(new Size(panel.PrintWidth, panel.PrintHeight),
                        new Rect(panel.PanelXOffset, panel.PanelYOffset, panel.PanelWidth, panel.PanelHeight), null));
                }
            });
        }

        /// <summary>
        /// A null callback yields a layout description with no panels.
        /// </summary>
        protected PrintPanelLayoutDescription CreateMixedLayout(Action<List<PrintPanel>> makePanels)
        {
            List<PrintPanel> panels = new List<PrintPanel>();
            if (makePanels != null)
            {
                makePanels(panels);
            }
            return new PrintPanelLayoutDescription(panels);
        }

        public ObservableCollection<ProductModel> ProductModelCollection
        {
            get { return _productModelCollection; }
            set { SetProperty(ref _productModelCollection, value); }
        }

        public ObservableCollection<MultiPanelLayoutGroupViewModel> LayoutGroups { get; private set; }

        /// <summary>The layouts the layout tray shows (those of the chosen layout group).</summary>
        public ObservableCollection<ProductModel> Layouts
        {
            get { return _layouts; }
            set { SetProperty(ref _layouts, value); }
        }

        public ProductModel SelectedProductModel
        {
            get { return _selectedProductModel; }
            private set { SetProperty(ref _selectedProductModel, value); }
        }

        /// <summary>
        /// A layout group was tapped: the layout tray shows its layouts.
        /// </summary>
        public void LayoutGroupSelected(MultiPanelLayoutGroupViewModel layoutGroup)
        {
            // The tray gets the group's own collection; the selected layout stays the same. Only
            // SelectMultiPanelProductType raises ChangeLayoutEnded.
            Layouts = layoutGroup.Layouts;
            if (ChangeLayoutStarted != null)
            {
                ChangeLayoutStarted();
            }
        }

        /// <summary>
        /// The layout of the model becomes its product's layout and the one shown.
        /// </summary>
        protected void SelectMultiPanelProductType(ProductModel model)
        {
            if (model == null)
            {
                return;
            }

            // Every model of a product shares one MultiPanel, so the most recently selected model
            // decides the product's current layout.
            model.IMultiPanelProductInstance.MultiPanel.SelectedLayoutIndex = model.LayoutIndex;
            SelectedProductModel = model;
            // Must follow the SelectedProductModel assignment, because CheckOverlayOrientation
            // reads it.
            CheckOverlayOrientation();

            if (CropImageFadeOutIn != null)
            {
                CropImageFadeOutIn();
            }
            if (ChangeLayoutEnded != null)
            {
                ChangeLayoutEnded();
            }
        }

        #endregion

        #region Picture

        /// <summary>
        /// A picture of the selection was tapped (or dropped on the crop editor): it becomes the product's picture.
        /// </summary>
        public void ImageTapped(SelectionImageViewModel image)
        {
            // Taps before EnteringForm, or when no product exists, are ignored.
            if (image == null || IMultiPanelProductInstanceList == null || IMultiPanelProductInstanceList.Count == 0)
            {
                return;
            }

            // The item is made with the first product's id and destination, yet
            // FinishThumbnailSelection adds it to every product in the list.
            IMultiPanelProductInstance product = IMultiPanelProductInstanceList[0];
            IProductItem item = _mike.CreateItem((IProductItem)null, image.InputSource, product.ProductID, product.ProductDestination, State["application-name"].ToString());
            SelectedThumbNailProduct = new TnProduct(item);
        }

        public virtual TnProduct SelectedThumbNailProduct
        {
            get { return _selectedThumbNailProduct; }
            // The setter runs FinishThumbnailSelection even for null, which then only raises the
            // notification.
            set
            {
                _selectedThumbNailProduct = value;
                FinishThumbnailSelection();
            }
        }

        /// <summary>
        /// The chosen picture goes into each product (its only item; its edits the MultiPanel's input), in the chosen filter.
        /// </summary>
        protected void FinishThumbnailSelection()
        {
            if (_selectedThumbNailProduct != null)
            {
                IProductItem item = _selectedThumbNailProduct.GetProductItem;
                ApplyFilter(item);

                foreach (IMultiPanelProductInstance product in IMultiPanelProductInstanceList)
                {
                    // Every earlier item is removed, so each product holds only the new picture.
                    foreach (IProductItem oldItem in product.GetProductItems())
                    {
                        product.RemoveProductItem(oldItem);
                    }
                    product.AddProductItem(item);
                    // Input becomes null when the item's supplier is not ProductEdits.
                    product.MultiPanel.Input = item.ItemDataSupplier as ProductEdits;
                }

                if (CropImageFadeOutIn != null)
                {
                    CropImageFadeOutIn();
                }
            }

            // Raised in both cases, including when the picture was cleared.
            NotifyPropertyChanged("SelectedThumbNailProduct");
        }

        /// <summary>
        /// A filter was tapped: the picture is shown in it.
        /// </summary>
        public void FilterSelected(MultiPanelFilters filterType)
        {
            // The filter is stored even without a picture, and FinishThumbnailSelection applies it
            // to the next picture.
            _filter = filterType;
            if (_selectedThumbNailProduct != null)
            {
                // Only the item's edit is changed; the products' item lists are left as they are.
                ApplyFilter(_selectedThumbNailProduct.GetProductItem);
                if (CropImageFadeOutIn != null)
                {
                    CropImageFadeOutIn();
                }
            }
        }

        /// <summary>
        /// The black and white / sepia edit of the picture, as the chosen filter asks (none for colour).
        /// </summary>
        private void ApplyFilter(IProductItem item)
        {
            IEditImage editImage = item.ItemDataSupplier as IEditImage;
            if (editImage == null)
            {
                return;
            }

            // Colour removes the black-and-white/sepia edit only when it exists and is in the
            // chain, so repeated colour taps do nothing.
            if (_filter == MultiPanelFilters.Color)
            {
                IImageEditHelper helper = editImage.GetEdit(EditNames.BWSepiaName) as IImageEditHelper;
                if (helper != null && helper.InChain)
                {
                    editImage.BeginEdit(EditNames.BWSepiaName, false);
                    editImage.RemoveEdit(EditNames.BWSepiaName);
                    editImage.EndEdit(true);
                }
            }
            else
            {
                // Any other filter opens the edit and sets IsSepia: true for Sepia and false for
                // every other non-colour filter.
                IEditFormHelper helper = editImage.BeginEdit(EditNames.BWSepiaName, false);
                helper.WriteNamedBoolParameter(ParameterNames.IsSepia, _filter == MultiPanelFilters.Sepia);
                editImage.EndEdit(true);
            }
        }

        #endregion

        #region Continue

        /// <summary>
        /// Continue: without a picture the user is told; else the product goes to the State and "continue".
        /// </summary>
        public override void HandleAction()
        {
            // Both a picture and a selected layout are required before the screen can continue.
            if (_selectedThumbNailProduct == null || SelectedProductModel == null)
            {
                if (ShowMessageBox != null)
                {
                    ShowMessageBox(new MessageBoxModel
                    {
                        ContentText = MediaSupport.Instance.GetTextString("MultiPanelProductXL.NoPictureMessage"),
                        Type = Velneto.RetailPlatform.Gui.WPF.MessageWindowType.Ok,
                        OkText = "Common.OK",
                    });
                }
                return;
            }

            // True when the product has more than one layout. For example, 3 layouts store
            // "layout-index", while 1 layout removes a stale one.
            StoreProductInState(SelectedProductModel.IMultiPanelProductInstance.MultiPanel.Layouts.Count > 1);
            // Navigation comes after the State is written, so the next view finds the product
            // there.
            Navigate("continue");
        }

        /// <summary>
        /// The chosen product for the review ("selected-product"); for a product of several layouts the chosen layout too.
        /// </summary>
        protected virtual void StoreProductInState(bool isMultiPanel)
        {
            // Stores the instance itself, whose SelectedLayoutIndex SelectMultiPanelProductType
            // has already set.
            State["selected-product"] = SelectedProductModel.IMultiPanelProductInstance;
            if (isMultiPanel)
            {
                State["layout-index"] = SelectedProductModel.LayoutIndex;
            }
            else if (State.Contains("layout-index"))
            {
                State.Remove("layout-index");
            }
        }

        #endregion

        #region Product type and overlays

        public CompositionProductType ProductType
        {
            get { return _productType; }
            set { SetProperty(ref _productType, value); }
        }

        /// <summary>
        /// The product overlays follow the orientation of the chosen layout.
        /// </summary>
        public virtual void CheckOverlayOrientation()
        {
            if (SelectedProductModel == null)
            {
                return;
            }

            ILayout layout = SelectedProductModel.IMultiPanelProductInstance.MultiPanel.Layouts[SelectedProductModel.LayoutIndex];
            // Only a strictly taller layout counts as portrait: 40 high × 30 wide gives
            // "Portrait", while 30×30 gives "Landscape". The keys then read, for example,
            // "GlassFrame.GlassFramePortraitOverlay".
            string orientation = layout.Height > layout.Width ? "Portrait" : "Landscape";
            DesignerBlockOverlay = "DesignerBlock.DesignerBlock" + orientation + "Overlay";
            DesignerFrameOverlay = "DesignerFrame.DesignerFrame" + orientation + "Overlay";
            GlassFrameOverlay = "GlassFrame.GlassFrame" + orientation + "Overlay";
        }

        public Visibility MultiPanelStuffVisible
        {
            get { return _multiPanelStuffVisible; }
            set { SetProperty(ref _multiPanelStuffVisible, value); }
        }

        public string CroppedImageLook
        {
            get { return _croppedImageLook; }
            set { SetProperty(ref _croppedImageLook, value); }
        }

        public string PreviewImageLook
        {
            get { return _previewImageLook; }
            set { SetProperty(ref _previewImageLook, value); }
        }

        public Visibility MagnifyingGlassVisible
        {
            get { return _magnifyingGlassVisible; }
            set { SetProperty(ref _magnifyingGlassVisible, value); }
        }

        public Visibility DesignerBlockOverlayVisible
        {
            get { return _designerBlockOverlayVisible; }
            set { SetProperty(ref _designerBlockOverlayVisible, value); }
        }

        public Visibility DesignerFrameOverlayVisible
        {
            get { return _designerFrameOverlayVisible; }
            set { SetProperty(ref _designerFrameOverlayVisible, value); }
        }

        public Visibility GlassFrameOverlayVisible
        {
            get { return _glassFrameOverlayVisible; }
            set { SetProperty(ref _glassFrameOverlayVisible, value); }
        }

        public string DesignerBlockOverlay
        {
            get { return _designerBlockOverlay; }
            set { SetProperty(ref _designerBlockOverlay, value); }
        }

        public string DesignerFrameOverlay
        {
            get { return _designerFrameOverlay; }
            set { SetProperty(ref _designerFrameOverlay, value); }
        }

        public string GlassFrameOverlay
        {
            get { return _glassFrameOverlay; }
            set { SetProperty(ref _glassFrameOverlay, value); }
        }

        #endregion

        /// <summary>
        /// Always notifies, even when the value is unchanged; CallerMemberName supplies the calling
        /// property's name.
        /// </summary>
        private void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            NotifyPropertyChanged(propertyName);
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
