/*
 * Drives the XL review page of a multi-panel product as a bindable view model. EnteringForm clears
 * the cached limits and image flags, reads the product and its layout index from the task state,
 * and raises ImageView; the page's read of ImageView queues a background render of 900 pixels.
 * RenderDone turns the GDI+ result into a frozen WPF bitmap, builds the panel layout, enables
 * navigation, asks the page to fade the picture in and raises ImageRendered. The quantity lives on
 * the product instance and is kept between 1 and a state-derived maximum by the step commands, and
 * each change re-raises the dependent properties, including the order total.
 */
namespace Velneto.PM.WPF.Views.Review
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;
    using Microsoft.ApplicationBlocks.UIProcess;
    using Velneto.PM.AppObjects;
    using Velneto.PM.Common.Session;
    using Velneto.PM.GUIComponents;
    using Velneto.PM.MIKEObjects;
    using Velneto.PM.WPF.CommonXL;
    using Velneto.MITETEC.Helpers;
    using Velneto.RetailPlatform.Gui.WPF;
    using Velneto.RetailPlatform.Gui.WPF.MultiPanelCropEditor;
    using Velneto.RetailPlatform.Imaging.Common;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Input;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Media;
    using Velneto.RetailPlatform.MultiPanel;

    /// <summary>
    /// The base controller of the XL product reviews (FormReviewMultiPanelProductXL and its acrylic block, custom
    /// panel, bordered canvas and mounted panel reviews): the product of the task's state ("selected-product", a
    /// multi-panel product), rendered once for the page, its panel layout, its quantity (between the minimum and the
    /// state's "maximum-print-count", or the wide print count for posters) and the review page's buttons.
    /// After the classic multi-panel review (127's FormReviewMultiPanelProductXLController).
    /// </summary>
    public class FormReviewMultiPanelProductXLController : KpkFormController, FormReviewMultiPanelProductXL.IController2, INotifyPropertyChanged
    {
        /// <summary>
        /// The render size passed to SubmitRenderRequest when ImageView starts a render.
        /// </summary>
        protected const uint PRODUCT_IMAGE_SIZE = 900;

        protected LoggingHelper _logger = null;
        /// <summary>
        /// Both limits are cached on first read and cleared in EnteringForm, so they follow the
        /// state of the current visit.
        /// </summary>
        protected Nullable<int> _minQuantity = null;
        protected Nullable<int> _maxQuantity = null;
        /// <summary>
        /// Shared by all instances and frozen after loading, so it is loaded once per process and
        /// any thread may use it.
        /// </summary>
        protected static BitmapSource _progressImage = null;
        protected BitmapSource _productImage;
        /// <summary>
        /// Requested stops a second render being queued by repeated binding reads; Loaded stops new
        /// requests once the picture is there.
        /// </summary>
        protected bool _productImageRequested = false;
        protected bool _productImageLoaded = false;
        protected IProductInstance _productInstance;
        protected IRenderable _renderable;
        /// <summary>
        /// Set in GetProductFromState before Quantity so MaximumQuantity, which bindings may read
        /// during the Quantity notifications, already knows the product kind.
        /// </summary>
        protected bool _collagePanel = false;
        protected bool _isPoster = false;
        protected Visibility _multiPanelProductVisible = Visibility.Visible;
        protected Visibility _customPanelProductVisible = Visibility.Hidden;

        private PrintPanelLayoutDescription _reviewPanelLayout = null;
        private PricingHelper _pricingHelper = null;
        private ConcurrentRenderQueue _renderQ = new ConcurrentRenderQueue();
        private string _currentProductType = "";
        private string _currentProduct = "";
        private string _productType;
        private bool _previousVisible = true;
        private Visibility _productInfoVisibility = Visibility.Visible;
        private Visibility _showProductTotalArea = Visibility.Visible;
        private Visibility _showProductID = Visibility.Visible;
        private bool _navigationEnabled = true;
        private Thickness _productSizeMargin = new Thickness(0);
        private Visibility _panelBackViewVisible = Visibility.Hidden;
        private string _panelBackImage;
        private Brush _leftPanelEdgeBrush;
        private Brush _topPanelEdgeBrush;
        private string _verticalShadingColor = "";
        private string _horizontalShadingColor = "";
        private Visibility _verticalMaskVisible = Visibility.Hidden;
        private Visibility _horizontalMaskVisible = Visibility.Hidden;
        private Visibility _frontPlateVisibility = Visibility.Hidden;
        private double _frontPlateEdgeWidthInches;
        private double _panelEdgeWidthInches;
        private double _customPanelEdgeWidthInches;

        public event ShowMessageBoxHandler ShowMessageBox;
        public event ShowMessageImageBoxHandler ShowMessageImageBox;
        public event ReviewImageFadeInHandler ReviewImageFadeIn;
        public event RenderDoneHandler ImageRendered;
        public event PropertyChangedEventHandler PropertyChanged;

        public FormReviewMultiPanelProductXLController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormReviewMultiPanelProductXLController");

            // Each command can always execute; the quantity steps check their own limits instead.
            PreviousCommand = new DelegateCommand(obj => { HandlePrevious(); }, obj => true);
            ContinueCommand = new DelegateCommand(obj => { Navigate("continue"); }, obj => true);
            CheckoutCommand = new DelegateCommand(obj => { Checkout(); }, obj => true);
            MakeAnotherCommand = new DelegateCommand(obj => { MakeAnother(); }, obj => true);
            IncreaseQuantityCommand = new DelegateCommand(obj => { IncreaseQuantity(); }, obj => true);
            DecreaseQuantityCommand = new DelegateCommand(obj => { DecreaseQuantity(); }, obj => true);
        }

        public override void EnteringForm()
        {
            // Clearing the caches and flags here makes a second visit recompute the limits and
            // render the product again.
            _minQuantity = null;
            _maxQuantity = null;
            _productImage = null;
            _productImageLoaded = false;
            _productImageRequested = false;

            GetProductFromState();
            if (_productInstance != null && _productInstance.ProductID != null)
            {
                // Setting it raises CurrentProductType, MetricOrEnglishCurrentProductSize and
                // TotalAreaText, so the size texts follow the new product.
                CurrentProductType = _productInstance.ProductID;
            }
            // The page re-reads ImageView, which is not yet loaded, so the getter queues a fresh
            // render.
            NotifyPropertyChanged("ImageView");
        }

        #region Product

        /// <summary>The reviewed product: the state's "selected-product" (a multi-panel product) and its layout.</summary>
        protected virtual void GetProductFromState()
        {
            try
            {
                if (State != null && State.Contains("selected-product"))
                {
                    // An as-cast: a state value of another type gives null here.
                    _productInstance = State["selected-product"] as IProductInstance;
                    IMultiPanelProductInstance multiPanelProduct = _productInstance as IMultiPanelProductInstance;
                    // A multi-panel product is rendered from the input of its multi-panel; any
                    // other product supplies its own renderable through RenderProduct.
                    _renderable = multiPanelProduct != null ? (IRenderable)multiPanelProduct.MultiPanel.Input : _productInstance.RenderProduct();
                }
                if (_productInstance == null)
                {
                    return;
                }

                _isPoster = IsPosterProducts();
                // Writes back the product's own quantity so the setter raises Quantity, the step
                // availability and OrderTotal for the new product.
                Quantity = _productInstance.Quantity;

                if (State.Contains("layout-index"))
                {
                    // The layout index chooses one of the multi-panel's layouts; -1 means none,
                    // and then TotalAreaText is empty and CreatePanelLayout returns null.
                    LayoutIndex = (int)State["layout-index"];
                }
                else
                {
                    LayoutIndex = -1;
                }
            }
            catch (Exception e)
            {
                // Any failure is only logged, so the review opens with whatever was set before it.
                _logger.LogErr("Error in GetProductFromState: " + e.Message);
            }
        }

        /// <summary>Posters (11x14, 8x20) have their own maximum count.</summary>
        protected bool IsPosterProducts()
        {
            // A plain substring test: a product id such as "Canvas8x20" counts as a poster.
            return _productInstance != null && _productInstance.ProductID != null &&
                   (_productInstance.ProductID.Contains("11x14") || _productInstance.ProductID.Contains("8x20"));
        }

        public string CurrentProductType
        {
            get { return _currentProductType; }
            set
            {
                _currentProductType = value;
                NotifyPropertyChanged("CurrentProductType");
                NotifyPropertyChanged("MetricOrEnglishCurrentProductSize");
                NotifyPropertyChanged("TotalAreaText");
            }
        }

        public string MetricOrEnglishCurrentProductSize
        {
            // The localized size text is looked up with the product id as key.
            get { return MediaSupport.Instance.GetMetricOrEnglishKey(_currentProductType); }
        }

        /// <summary>The product's name on the page.</summary>
        public string CurrentProduct
        {
            get { return _currentProduct; }
            set
            {
                _currentProduct = value;
                NotifyPropertyChanged("CurrentProduct");
            }
        }

        public string ProductType
        {
            get { return _productType; }
            set
            {
                _productType = value;
                NotifyPropertyChanged("ProductType");
            }
        }

        /// <summary>The kind of product the review shows, from the state's default product.</summary>
        protected void SetProductTypeEnum(string defaultProduct)
        {
            ProductType = defaultProduct;
        }

        public string TotalAreaText
        {
            get
            {
                string area = "";
                IMultiPanelProductInstance multiPanelProduct = _productInstance as IMultiPanelProductInstance;
                // Without a multi-panel product or with LayoutIndex -1 the text is empty.
                if (multiPanelProduct != null && LayoutIndex >= 0)
                {
                    ILayout layout = multiPanelProduct.MultiPanel.Layouts[LayoutIndex];
                    ProductAreaConverter productAreaConverter = new ProductAreaConverter();
                    // The converter receives the text key and the layout's width and height, and
                    // formats in the current language's culture.
                    area = productAreaConverter.Convert(new object[] { "MultiPanel.ProductArea", layout.Width, layout.Height }, typeof(string), null, new CultureInfo(Languages.CurrentCultureCode)).ToString();
                }
                return area;
            }
        }

        /// <summary>Whether the product bears a royalty (its content's royalty lookup ID).</summary>
        public bool IsRoyalty { get; set; }

        public int LayoutIndex { get; set; }

        #endregion

        #region Product image and layout

        public PrintPanelLayoutDescription ReviewPanelLayout
        {
            get { return _reviewPanelLayout; }
            set
            {
                _reviewPanelLayout = value;
                NotifyPropertyChanged("ReviewPanelLayout");
            }
        }

        /// <summary>The panels of the product's layout (LayoutIndex); none without a multi-panel layout.</summary>
        protected virtual PrintPanelLayoutDescription CreatePanelLayout()
        {
            IMultiPanelProductInstance multiPanelProduct = _productInstance as IMultiPanelProductInstance;
            if (multiPanelProduct == null || LayoutIndex < 0)
            {
                return null;
            }
            // The panels of the layout at LayoutIndex, in their list order.
            return CreatePanelLayout(multiPanelProduct.MultiPanel.Layouts[LayoutIndex].Panels);
        }

        protected virtual PrintPanelLayoutDescription CreatePanelLayout(List<IPanel> panelList)
        {
            return CreateMixedLayout((List<PrintPanel> panels) =>
            {
                for (int i = 0; i < panelList.Count; i++)
                {
                    // Each panel keeps its print size and its place in the layout as an offset
                    // rectangle, with no image of its own.
                    panels.Add(new PrintPanel(
                        new System.Windows.Size(panelList[i].PrintWidth, panelList[i].PrintHeight),
                        new System.Windows.Rect(panelList[i].PanelXOffset, panelList[i].PanelYOffset,
                                                panelList[i].PanelWidth, panelList[i].PanelHeight),
                        null));
                }
            });
        }

        protected PrintPanelLayoutDescription CreateMixedLayout(Action<List<PrintPanel>> makePanels)
        {
            var panels = new List<PrintPanel>();
            // With no callback the layout has no panels.
            if (makePanels != null) makePanels(panels);

            return new PrintPanelLayoutDescription(panels);
        }

        /// <summary>The rendered product (a progress picture until the render is done).</summary>
        public BitmapSource ImageView
        {
            get
            {
                // Once loaded, the stored picture is returned with no further work.
                if (!_productImageLoaded)
                {
                    if (_progressImage == null)
                    {
                        _progressImage = new BitmapImage(new Uri(MediaSupport.Instance.GetBitmapPath("BlackCircularProgress")));
                        _progressImage.Freeze();
                    }

                    try
                    {
                        // Only the first read queues a render; later reads before RenderDone
                        // return null without queuing again.
                        if (!_productImageRequested)
                        {
                            // Posted at Background priority on the reading thread's dispatcher, so
                            // the render is queued after the current binding pass and the page
                            // shows first.
                            Dispatcher.CurrentDispatcher.BeginInvoke(
                                new Action<uint, ImageSize>(SubmitRenderRequest),
                                DispatcherPriority.Background, PRODUCT_IMAGE_SIZE, ImageSize.MEDIUM);
                            _productImageRequested = true;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                // Null until RenderDone sets the rendered picture.
                return _productImage;
            }
            set
            {
                _productImage = value;
                // Setting the picture marks it loaded and clears the request flag, so no later
                // read starts another render on this visit.
                _productImageRequested = false;
                _productImageLoaded = true;
                NotifyPropertyChanged("ImageView");
            }
        }

        protected virtual void SubmitRenderRequest(uint renderSize, ImageSize resolution)
        {
            // Without a product or a renderable nothing is queued, and the picture stays null.
            if (_productInstance == null || _renderable == null)
            {
                return;
            }
            RenderRequest req = new RenderRequest(_productInstance.ProductID, _renderable,
                new RenderRequest.RenderDoneHandler(RenderDone), renderSize, resolution);
            // The priority given to this request in the shared render queue.
            req.Priority = 15;
            _renderQ.Add(req);
        }

        public virtual void RenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
        {
            System.Drawing.Bitmap bmp = null;
            // Any other status, or a result that is not a GDI+ bitmap, leaves the picture, layout
            // and navigation as they were.
            if (renderInfo.Status == RenderRequest.RenderState.OK)
            {
                bmp = renderInfo.RenderedImage as System.Drawing.Bitmap;
            }
            if (bmp != null)
            {
                BitmapSource bitmap = WpfGuiUtils.ConvertBitmapToBitmapSource(bmp);
                // Frozen so the WPF bitmap can be handed across threads; the GDI+ bitmap is
                // disposed once converted.
                bitmap.Freeze();
                bmp.Dispose();

                ImageView = bitmap;
                // The layout is set together with the picture, so the panels appear over a
                // rendered product.
                ReviewPanelLayout = CreatePanelLayout();
                NavigationEnabled = true;
                StartReviewImageFadeIn();

                RenderDoneHandler rendered = ImageRendered;
                if (rendered != null)
                {
                    // Raised last, after the picture and layout are set, so the view's
                    // UpdateControls sees the finished state.
                    rendered();
                }
            }
        }

        /// <summary>Tells the page to fade the product picture in.</summary>
        protected void StartReviewImageFadeIn()
        {
            ReviewImageFadeInHandler handler = ReviewImageFadeIn;
            if (handler != null)
            {
                handler();
            }
        }

        #endregion

        #region Page settings

        public Visibility ProductInfoVisibility
        {
            get { return _productInfoVisibility; }
            set
            {
                _productInfoVisibility = value;
                NotifyPropertyChanged("ProductInfoVisibility");
            }
        }

        public Visibility ShowProductTotalArea
        {
            get { return _showProductTotalArea; }
            set
            {
                _showProductTotalArea = value;
                NotifyPropertyChanged("ShowProductTotalArea");
            }
        }

        public Visibility ShowProductID
        {
            get { return _showProductID; }
            set
            {
                _showProductID = value;
                NotifyPropertyChanged("ShowProductID");
            }
        }

        public virtual bool PreviousVisible
        {
            get { return _previousVisible; }
            set
            {
                _previousVisible = value;
                NotifyPropertyChanged("PreviousVisible");
            }
        }

        public virtual Visibility MakeAnotherVisible
        {
            // The base review never shows the make-another button or the DIY text; derived reviews
            // may override these.
            get { return Visibility.Collapsed; }
        }

        public virtual Visibility DIYProductTextVisible
        {
            get { return Visibility.Collapsed; }
        }

        public virtual Visibility MultiPanelProductVisibility
        {
            get { return _multiPanelProductVisible; }
            set
            {
                _multiPanelProductVisible = value;
                NotifyPropertyChanged("MultiPanelProductVisibility");
            }
        }

        public virtual Visibility CustomPanelProductVisibility
        {
            get { return _customPanelProductVisible; }
            set
            {
                _customPanelProductVisible = value;
                NotifyPropertyChanged("CustomPanelProductVisibility");
            }
        }

        /// <summary>Whether the page's buttons may be used (the bordered canvas review holds them until its picture is there).</summary>
        public bool NavigationEnabled
        {
            get { return _navigationEnabled; }
            set
            {
                _navigationEnabled = value;
                NotifyPropertyChanged("NavigationEnabled");
            }
        }

        public Thickness ProductSizeMargin
        {
            get { return _productSizeMargin; }
            set
            {
                _productSizeMargin = value;
                NotifyPropertyChanged("ProductSizeMargin");
            }
        }

        /// <summary>The back view of a custom panel.</summary>
        public Visibility PanelBackViewVisible
        {
            get { return _panelBackViewVisible; }
            set
            {
                _panelBackViewVisible = value;
                NotifyPropertyChanged("PanelBackViewVisible");
            }
        }

        /// <summary>The picture of the panel's back (graphic key CustomPanel.Back).</summary>
        public string PanelBackImage
        {
            get { return _panelBackImage; }
            set
            {
                _panelBackImage = value;
                NotifyPropertyChanged("PanelBackImage");
            }
        }

        protected void SetPanelBackImage()
        {
            // The path is looked up under the graphic key CustomPanel.Back.
            PanelBackImage = MediaSupport.Instance.GetBitmapPath("CustomPanel.Back");
        }

        #endregion

        #region Panel edges

        public Brush LeftPanelEdgeBrush
        {
            get { return _leftPanelEdgeBrush; }
            set
            {
                _leftPanelEdgeBrush = value;
                NotifyPropertyChanged("LeftPanelEdgeBrush");
            }
        }

        public Brush TopPanelEdgeBrush
        {
            get { return _topPanelEdgeBrush; }
            set
            {
                _topPanelEdgeBrush = value;
                NotifyPropertyChanged("TopPanelEdgeBrush");
            }
        }

        public string VerticalShadingColor
        {
            get { return _verticalShadingColor; }
            set
            {
                _verticalShadingColor = value;
                NotifyPropertyChanged("VerticalShadingColor");
            }
        }

        public string HorizontalShadingColor
        {
            get { return _horizontalShadingColor; }
            set
            {
                _horizontalShadingColor = value;
                NotifyPropertyChanged("HorizontalShadingColor");
            }
        }

        public Visibility VerticalMaskVisible
        {
            get { return _verticalMaskVisible; }
            set
            {
                _verticalMaskVisible = value;
                NotifyPropertyChanged("VerticalMaskVisible");
            }
        }

        public Visibility HorizontalMaskVisible
        {
            get { return _horizontalMaskVisible; }
            set
            {
                _horizontalMaskVisible = value;
                NotifyPropertyChanged("HorizontalMaskVisible");
            }
        }

        public Visibility FrontPlateVisibility
        {
            get { return _frontPlateVisibility; }
            set
            {
                _frontPlateVisibility = value;
                NotifyPropertyChanged("FrontPlateVisibility");
            }
        }

        public double FrontPlateEdgeWidthInches
        {
            get { return _frontPlateEdgeWidthInches; }
            set
            {
                _frontPlateEdgeWidthInches = value;
                NotifyPropertyChanged("FrontPlateEdgeWidthInches");
            }
        }

        /// <summary>The width of the panel's edge (its backing seen from the side), in inches.</summary>
        public double PanelEdgeWidthInches
        {
            get { return _panelEdgeWidthInches; }
            set
            {
                _panelEdgeWidthInches = value;
                NotifyPropertyChanged("PanelEdgeWidthInches");
            }
        }

        public double CustomPanelEdgeWidthInches
        {
            get { return _customPanelEdgeWidthInches; }
            set
            {
                _customPanelEdgeWidthInches = value;
                NotifyPropertyChanged("CustomPanelEdgeWidthInches");
            }
        }

        /// <summary>The panel's edges by its backing (black, bamboo, acrylic, wood, forex, board...: MultiPanelBackingHelper).</summary>
        protected void SetPanelColoring()
        {
            Brush leftPanelEdgeBrush, topPanelEdgeBrush;
            string verticalShadingColor, horizontalShadingColor;
            Visibility frontPlateVisibility;
            double frontPlateEdgeWidthInches, panelEdgeWidthInches, customPanelEdgeWidthInches;
            // One backing helper call, keyed by CurrentProductType, gives all edge values; it must
            // run after CurrentProductType is set for the product.
            new MultiPanelBackingHelper().SetPanelColoring(CurrentProductType, out leftPanelEdgeBrush, out topPanelEdgeBrush,
                out verticalShadingColor, out horizontalShadingColor, out frontPlateVisibility, out frontPlateEdgeWidthInches,
                out panelEdgeWidthInches, out customPanelEdgeWidthInches);
            // Assigned through the properties so each raises its own change and the page redraws
            // the edges.
            LeftPanelEdgeBrush = leftPanelEdgeBrush;
            TopPanelEdgeBrush = topPanelEdgeBrush;
            VerticalShadingColor = verticalShadingColor;
            HorizontalShadingColor = horizontalShadingColor;
            FrontPlateVisibility = frontPlateVisibility;
            FrontPlateEdgeWidthInches = frontPlateEdgeWidthInches;
            PanelEdgeWidthInches = panelEdgeWidthInches;
            CustomPanelEdgeWidthInches = customPanelEdgeWidthInches;
        }

        #endregion

        #region Quantity and total

        protected int GetStateInt(string key, int defaultValue)
        {
            int result = defaultValue;
            if (State.Contains(key))
            {
                // Any state value is read through its text; for example a value of "12" gives 12.
                string value = State[key].ToString();
                if (!int.TryParse(value, out result))
                {
                    // TryParse leaves 0 on failure, so the default is put back: "abc" gives the
                    // default, not 0.
                    result = defaultValue;
                    _logger.LogErr(string.Format(CultureInfo.InvariantCulture,
                        "Could not convert State value to int: State[{0}]={1}", key, value));
                }
            }
            return result;
        }

        public virtual int MaximumQuantity
        {
            get
            {
                if (_maxQuantity == null)
                {
                    if (_isPoster)
                    {
                        // Posters take the smaller of the two limits, each 99 by default: a wide
                        // limit of 10 and a print limit of 50 give 10.
                        _maxQuantity = Math.Min(GetStateInt("maximum-wide-print-count", 99), GetStateInt("maximum-print-count", 99));
                    }
                    else
                    {
                        _maxQuantity = GetStateInt("maximum-print-count", 99);
                    }
                }
                return _maxQuantity.Value;
            }
        }

        public virtual int MinimumQuantity
        {
            get
            {
                if (_minQuantity == null)
                {
                    _minQuantity = 1;         // 0 is not allowed
                }
                return _minQuantity.Value;
            }
        }

        /// <summary>The number of the product ordered.</summary>
        public virtual int Quantity
        {
            // With no product the quantity reads 0, and the setter does nothing.
            get { return _productInstance != null ? _productInstance.Quantity : 0; }
            set
            {
                if (_productInstance != null)
                {
                    _productInstance.Quantity = value;
                    // The step availability and the order total depend on the quantity, so they
                    // are raised with it.
                    NotifyPropertyChanged("Quantity");
                    NotifyPropertyChanged("CanDecreaseQuantity");
                    NotifyPropertyChanged("CanIncreaseQuantity");
                    NotifyPropertyChanged("OrderTotal");
                }
            }
        }

        public virtual bool CanDecreaseQuantity
        {
            // With the minimum of 1, a quantity of 1 cannot be decreased.
            get { return Quantity > MinimumQuantity; }
        }

        public virtual bool CanIncreaseQuantity
        {
            // For example with a maximum of 99, a quantity of 99 cannot be increased.
            get { return Quantity < MaximumQuantity; }
        }

        protected virtual void IncreaseQuantity()
        {
            if (CanIncreaseQuantity)
            {
                // Changed only within the limits; at the maximum the command does nothing.
                Quantity = Quantity + 1;
            }
        }

        protected virtual void DecreaseQuantity()
        {
            if (CanDecreaseQuantity)
            {
                Quantity = Quantity - 1;
            }
        }

        public virtual string OrderTotal
        {
            get
            {
                // Refreshed on every read, so the total reflects the quantity just set; the
                // Quantity setter raises OrderTotal so the page reads it again.
                PricingHelper.Refresh();
                return PricingHelper.FormatAmount(PricingHelper.Total);
            }
        }

        protected PricingHelper PricingHelper
        {
            get
            {
                if (_pricingHelper == null)
                {
                    // Taken lazily from the task's session on first use and then kept for the
                    // controller's life; an object of another type gives null.
                    ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                    _pricingHelper = session.GetBusinessObject("pricing-helper") as PricingHelper;
                }
                return _pricingHelper;
            }
        }

        public virtual bool ShowOrderTotal
        {
            get { return PricingHelper.PricingEnabled; }
        }

        #endregion

        #region Buttons

        public DelegateCommand PreviousCommand { get; set; }

        public DelegateCommand ContinueCommand { get; set; }

        public virtual DelegateCommand CheckoutCommand { get; set; }

        public DelegateCommand MakeAnotherCommand { get; set; }

        public DelegateCommand IncreaseQuantityCommand { get; set; }

        public DelegateCommand DecreaseQuantityCommand { get; set; }

        /// <summary>Going back: the product is not ordered (quantity 0).</summary>
        public override void HandlePrevious()
        {
            // The product leaves the review unordered, before the base call navigates back.
            Quantity = 0;
            base.HandlePrevious();
        }

        /// <summary>The review is done: on to the next view.</summary>
        public virtual void NotifyUser()
        {
            // The base review moves on by the "continue" transition; derived reviews may override
            // this.
            Navigate("continue");
        }

        public virtual void Checkout()
        {
            Navigate("checkout");
        }

        protected virtual void MakeAnother()
        {
            Navigate("makeAnother");
        }

        protected void DisplayMessageBox(MessageBoxModel model)
        {
            ShowMessageBoxHandler handler = ShowMessageBox;
            if (handler != null)
            {
                handler(model);
            }
        }

        protected void DisplayMessageImageBox(KioskMessageImageBoxModel model)
        {
            ShowMessageImageBoxHandler handler = ShowMessageImageBox;
            if (handler != null)
            {
                handler(model);
            }
        }

        #endregion

        protected void NotifyPropertyChanged(string propName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                try
                {
                    // Exceptions from a listener are logged, so a failing binding does not break
                    // the setter that raised the change.
                    handler(this, new PropertyChangedEventArgs(propName));
                }
                catch (Exception ex)
                {
                    _logger.LogErr("PropertyChanged(" + propName + "): " + ex.Message);
                }
            }
        }
    }
}
