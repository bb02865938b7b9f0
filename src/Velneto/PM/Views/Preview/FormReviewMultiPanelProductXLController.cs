/*
 * Drives a review screen for a multi-panel print product, reading the selected product from the
 * shared State and exposing its preview image, panel layout, size text, quantity limits and order
 * total to a bound view. EnteringForm clears per-visit caches and loads the product. The first
 * read of ImageView while no image is loaded queues SubmitRenderRequest on the dispatcher, which
 * adds a request to RenderQ. RenderDone converts the finished bitmap and stores it through the
 * ImageView setter, which marks it loaded and raises the change. Quantities are clamped between
 * lazily computed limits, and pricing comes from the task session's "pricing-helper" object.
 */
namespace Velneto.PM.Views.Preview
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Microsoft.ApplicationBlocks.UIProcess;
    using Velneto.PM.MIKEObjects;
    using System.Drawing;
    using Velneto.PM.Common.Session;
    using System.Windows.Forms;
    using System.Resources;
    using Velneto.PM.GUIComponents;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Media;
    using Velneto.PM.AppObjects;
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.PM.WPF.CommonXL;
    using System.Globalization;
    using Velneto.RetailPlatform.Imaging.Common;
    using Velneto.RetailPlatform.Gui.WPF.MultiPanelCropEditor;
    using System.ComponentModel;
    using System.Windows.Media;
    using System.Windows.Threading;
    using Velneto.RetailPlatform.Input;
    using Velneto.RetailPlatform.Imaging.Transforms;
    using Velneto.RetailPlatform.Gui.WPF;
    using System.Windows;
    using Velneto.RetailPlatform.MultiPanel;

    public class FormReviewMultiPanelProductXLController : KpkFormController, FormReviewMultiPanelProductXL.IController, INotifyPropertyChanged
    {
        /// <summary>
        /// Edge length handed to SubmitRenderRequest as the render size each time the review image
        /// is requested.
        /// </summary>
        protected const uint PRODUCT_IMAGE_SIZE = 900;

        private LoggingHelper _logger = null;
        private PrintPanelLayoutDescription _reviewPanelLayout = null;
        private PricingHelper _pricingHelper = null;
        /// <summary>
        /// Static, so one progress image is loaded and frozen for all controller instances.
        /// </summary>
        private static BitmapSource _progressImage = null;
        /// <summary>
        /// Null means the limit has not been computed yet; the quantity properties fill these
        /// lazily, and EnteringForm or a negative SetQuantityOrdered resets them.
        /// </summary>
        private System.Nullable<int> _minQuantity = null;
        private System.Nullable<int> _maxQuantity = null;
        private Rect _layoutRoi = new Rect(0, 0, 1, 1);
        private BitmapSource _productImage;
        /// <summary>
        /// Requested stops the getter from queueing a second render while one is pending; loaded
        /// stops it from requesting once an image has arrived.
        /// </summary>
        private bool _productImageRequested = false;
        private bool _productImageLoaded = false;

        private string _currentProductType = "";

        private ConcurrentRenderQueue _renderQ = new ConcurrentRenderQueue();

        public FormReviewMultiPanelProductXLController(Navigator navigator)
            : base(navigator)
        {
            this._logger = new LoggingHelper("FormReviewMultiPanelProductXLController");
        }

        /// <summary>
        /// The caches are reset before the product is read so the quantity limits are recomputed
        /// for the new product. SubmitRenderRequest is queued with BeginInvoke rather than run
        /// inline, so a render triggered by this notification runs after GetProductFromState has
        /// returned.
        /// </summary>
        public void EnteringForm()
        {
            _minQuantity = null;
            _maxQuantity = null;
            _productImage = null;
            _productImageLoaded = false;

            NotifyPropertyChanged("ImageView");
            GetProductFromState();
        }

        /// <summary>
        /// Each IPanel becomes one PrintPanel: its print size plus its placement rectangle. For
        /// example PrintWidth 8, PrintHeight 10, offsets 0,0, width 0.5 and height 1 give
        /// Size(8,10) and Rect(0,0,0.5,1).
        /// </summary>
        private PrintPanelLayoutDescription CreatePanelLayout(List<IPanel> panelList)
        {
            return CreateMixedLayout((List<PrintPanel> panels) =>
                                         {
                                             for (int i = 0; i < panelList.Count; i++)
                                             {

                                                     panels.Add(new PrintPanel(
                                                                    new System.Windows.Size(panelList[i].PrintWidth,
                                                                                            panelList[i].PrintHeight),
                                                                    new System.Windows.Rect(panelList[i].PanelXOffset,
                                                                                            panelList[i].PanelYOffset,
                                                                                            panelList[i].PanelWidth,
                                                                                            panelList[i].PanelHeight),
                                                                    null));
                                             }
                                         });
        }

        /// <summary>
        /// The callback fills a fresh list; a null callback yields a layout with no panels.
        /// </summary>
        private PrintPanelLayoutDescription CreateMixedLayout(Action<List<PrintPanel>> makePanels)
        {
            var panels = new List<PrintPanel>();
            if (makePanels != null) makePanels(panels);

            var layout = new PrintPanelLayoutDescription(panels);

            return layout;
        }

        public PrintPanelLayoutDescription ReviewPanelLayout
        {
            get { return this._reviewPanelLayout; }
            set
            {
                this._reviewPanelLayout = value;
                this.NotifyPropertyChanged("ReviewPanelLayout");
            }
        }


        /// <summary>
        /// Has an effect only while no image is loaded: it clears the pending flag so the view's
        /// next read of ImageView queues a new render.
        /// </summary>
        public void RefreshProductImage()
        {
            if (!_productImageLoaded)
            {
                _productImageRequested = false;
                NotifyPropertyChanged("ImageView");
            }
        }

        public BitmapSource ImageView
        {
            get
            {
                if (!_productImageLoaded)
                {
                    // Loaded once on first need and frozen, so the bitmap can be shared across
                    // threads.
                    if (_progressImage == null)
                    {
                        string progressImagePath = MediaSupport.Instance.GetBitmapPath("BlackCircularProgress");
                        _progressImage = new BitmapImage(new Uri(progressImagePath));
                        _progressImage.Freeze();
                    }

                    // If scheduling throws, the exception is swallowed and the flag stays false,
                    // so the next read tries again.
                    try
                    {
                        if (_productImageRequested == false)
                        {
                            // The render is only queued at Background priority, so the getter
                            // returns at once with the current _productImage, which is null until
                            // a render completes.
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
                return this._productImage;
            }
            set
            {
                // Setting loaded stops further render requests until EnteringForm clears it.
                this._productImage = value;
                _productImageRequested = false;
                _productImageLoaded = true;
                NotifyPropertyChanged("ImageView");
            }
        }

        /// <summary>
        /// Only an OK status carrying a System.Drawing.Bitmap updates the view. On any other
        /// outcome the pending flag stays set, so no new render starts until RefreshProductImage
        /// clears it.
        /// </summary>
        public virtual void RenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
        {
            System.Drawing.Bitmap bmp = null;
            if (renderInfo.Status == RenderRequest.RenderState.OK)
            {
                bmp = renderInfo.RenderedImage as System.Drawing.Bitmap;
            }
            if (bmp != null)
            {
                // The GDI bitmap is converted and frozen, then disposed, because only the WPF copy
                // is kept.
                BitmapSource bitmap = WpfGuiUtils.ConvertBitmapToBitmapSource(bmp);
                bitmap.Freeze();

                bmp.Dispose();
                bmp = null;

                ImageView = bitmap;

            }
        }

        /// <summary>
        /// If the key is missing, the previous product, edits and poster flag stay in place. A
        /// ProductID containing "11x14" or "8x20" marks a poster, and that changes how
        /// MaximumQuantity is derived.
        /// </summary>
        private void GetProductFromState()
        {
            if (State.Contains("selected-product"))
            {
                this.MultiPanelProductInstance = State["selected-product"] as MultiPanelProductInstance;

                Edits = MultiPanelProductInstance.MultiPanel.Input;

                if (this.MultiPanelProductInstance.ProductID.Contains("11x14") || this.MultiPanelProductInstance.ProductID.Contains("8x20"))
                {
                    IsPoster = true;
                }
                else
                    IsPoster = false;
            }
        }

        private bool IsPoster
        {
            get;
            set;
        }
        /// <summary>
        /// Does nothing when no product is set. Otherwise it updates the product type, raising the
        /// size-related notifications, and rebuilds ReviewPanelLayout from the layout chosen by
        /// State["layout-index"]. That value is cast directly to int, so it must be stored as an
        /// int. It then queues a request at priority 15 that reports back to RenderDone.
        /// </summary>
        protected virtual void SubmitRenderRequest(uint renderSize, ImageSize resolution)
        {
            IRenderable renderable = null;
            string panelClass = null;
            int priority = 15;
            if (this.MultiPanelProductInstance != null)
            {
                CurrentProductType = this.MultiPanelProductInstance.ProductID.ToString();
                renderable = Edits;

                ReviewPanelLayout = CreatePanelLayout(this.MultiPanelProductInstance.MultiPanel.Layouts[(int)State["layout-index"]].Panels);

                RenderRequest req = new RenderRequest(
                    this.MultiPanelProductInstance.ProductID.ToString(),
                    renderable,
                    new RenderRequest.RenderDoneHandler(RenderDone),
                    renderSize,
                    resolution);
                req.EditExclusions = panelClass;
                req.Priority = (uint)priority;
                RenderQ.Add(req);
            }
        }

        public string CurrentProductType
        {
            get { return this._currentProductType; }
            // Raises notifications for the dependent display properties so bound text updates
            // whenever the type changes.
            set
            {
                this._currentProductType = value;
                this.NotifyPropertyChanged("CurrentProductSize");
                this.NotifyPropertyChanged("MetricOrEnglishCurrentProductSize");
                this.NotifyPropertyChanged("TotalAreaText");
            }
        }

        public string MetricOrEnglishCurrentProductSize
        {
            get { return MediaSupport.Instance.GetMetricOrEnglishKey(this._currentProductType); }
        }

        /// <summary>
        /// Picks the layout by the LayoutIndex property rather than State, and passes the layout's
        /// width and height to the converter under the current culture. Empty when no product is
        /// set.
        /// </summary>
        public string TotalAreaText
        {
            get
            {
                string area = "";
                if (MultiPanelProductInstance != null)
                {
                    ILayout layout = MultiPanelProductInstance.MultiPanel.Layouts[this.LayoutIndex];
                    ProductAreaConverter productAreaConverter = new ProductAreaConverter();
                    area = productAreaConverter.Convert(new object[] { "MultiPanel.ProductArea", layout.Width, layout.Height}, typeof(string), null, new CultureInfo(Languages.CurrentCultureCode)).ToString();
                }
                return area;
            }
        }
        public TextCategory TextCategoryEnum
        {
            get
            {
                return TextCategory.SmallTitle;
            }
        }

        public virtual ConcurrentRenderQueue RenderQ
        {
            get { return _renderQ; }
            set { _renderQ = value; }
        }

        public int LayoutIndex { get; set; }

        public Rect LayoutRoi
        {
            get { return _layoutRoi; }
            set
            {
                _layoutRoi = value;
                NotifyPropertyChanged("LayoutRoi");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Handler exceptions are swallowed so a failing binding cannot break the setter that
        /// raised the event.
        /// </summary>
        void NotifyPropertyChanged(String propName)
        {
            if (this.PropertyChanged != null)
            {
                try
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
                }
                catch { }
            }
        }

        protected virtual int CopiesIncrement
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// A missing key returns the default silently. A present value goes through ToString and
        /// int.Parse, so "50" gives 50, while "abc" logs an error and returns the default.
        /// </summary>
        protected int GetStateInt(string key, int defaultValue)
        {
            int result = defaultValue;
            if (State.Contains(key) == true)
            {
                string value = State[key].ToString();
                try
                {
                    result = int.Parse(value);
                }
                catch
                {
                    this._logger.LogErr(string.Format(CultureInfo.InvariantCulture,
                                                      "Could not convert State value to int: State[{0}]={1}", key, value));
                }
            }
            return result;
        }

        /// <summary>
        /// Computed once and cached until reset. For a poster it takes the smaller of the two State
        /// limits, so a wide limit of 10 and a normal limit of 99 give 10. It depends on IsPoster,
        /// so a read before the product is loaded caches the non-poster value.
        /// </summary>
        public virtual int MaximumQuantity
        {
            get
            {
                if (_maxQuantity == null)
                {
                    _maxQuantity = 99; // default
                    // Get print count from state or use 99 if not in state
                    if (IsPoster)
                    {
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

        /// <summary>
        /// Always resolves to 1, since nothing else ever assigns _minQuantity.
        /// </summary>
        public virtual int MinimumQuantity
        {
            get
            {
                if (_minQuantity == null)
                {
                    _minQuantity = 1;         // default, 0 is not allowed!
                }

                return _minQuantity.Value;
            }
        }

        public MultiPanelProductInstance MultiPanelProductInstance
        {
            get;
            set;
        }
        private ProductEdits Edits
        {
            get;
            set;
        }

        /// <summary>
        /// Returns 0 when no product is set.
        /// </summary>
        public int GetQuantity()
        {
            int copies = 0;
            if (this.MultiPanelProductInstance != null)
            {
                copies = this.MultiPanelProductInstance.Quantity;
            }

            return copies;
        }

        /// <summary>
        /// A negative number only clears the cached limits and leaves the quantity unchanged. Any
        /// other number is clamped first, so 0 becomes 1 and 150 becomes 99 under the default
        /// maximum. It is stored only if a product exists.
        /// </summary>
        public virtual void SetQuantityOrdered(int number)
        {
            if (number < 0)
            {
                _minQuantity = null;
                _maxQuantity = null;
            }
            else
            {
                if (number < this.MinimumQuantity) number = MinimumQuantity;
                if (number > this.MaximumQuantity) number = MaximumQuantity;

                if (this.MultiPanelProductInstance != null)
                {
                    this.MultiPanelProductInstance.Quantity = number;
                }
            }
        }

        /// <summary>
        /// Refreshes pricing on every read so the total reflects the current quantity.
        /// </summary>
        public virtual string OrderTotal
        {
            get
            {
                PricingHelper.Refresh();
                decimal num = PricingHelper.Total;
                string total = Velneto.PM.AppObjects.PricingHelper.FormatAmount(num);
                return total;
            }
        }

        /// <summary>
        /// Fetched from the task session on first use and then cached. If the lookup yields null,
        /// the next read tries again.
        /// </summary>
        protected PricingHelper PricingHelper
        {
            get
            {
                if (_pricingHelper == null)
                {
                    ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
                    this._pricingHelper = session.GetBusinessObject("pricing-helper") as PricingHelper;
                }
                return _pricingHelper;
            }
        }

        /// <summary>
        /// Reads the static PricingEnabled flag on PricingHelper rather than anything on the
        /// session instance.
        /// </summary>
        public virtual bool ShowOrderTotal
        {
            get
            {
                bool retVal = Velneto.PM.AppObjects.PricingHelper.PricingEnabled;
                return retVal;
            }
        }
    }
}
