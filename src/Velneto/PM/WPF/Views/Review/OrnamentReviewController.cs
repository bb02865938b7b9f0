/*
 * Drives the ornament review page. EnteringForm clears the previous pictures, takes the product
 * from the task's state, picks a renderable for each side and reads the print limit and the
 * caption. Side pictures load lazily: the first read of SideOneImage or SideTwoImage queues a
 * render request at background priority, and RenderDone turns the result into a frozen picture,
 * raises PropertyChanged, then fires the side's animation event. The requested flags keep each
 * side to one request until CleanUp, which runs on entering and before every navigation, resets
 * them so the next entry renders anew.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.CommonXL;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.WPF.Views.Review
{
    /// <summary>
    /// Controller of the ornament review (FormOrnamentReview, OrnamentReviewContainer): the task's current product
    /// ("current-product-instance", a greeting card product) shows both its sides, side one its first product item,
    /// side two its last; each side is rendered and the page animates it in when its picture is there. Its quantity
    /// runs from 1 to the state's "maximum-print-count". The single sided review (coasters) builds on it.
    /// </summary>
    public class OrnamentReviewController : KpkFormController, FormOrnamentReview.IController, INotifyPropertyChanged
    {
        /// <summary>
        /// Pixel size passed as the render size of each side's request.
        /// </summary>
        protected const uint RENDER_SIZE = 600;
        private const string SIDE_ONE = "SideOne";
        private const string SIDE_TWO = "SideTwo";

        private LoggingHelper _logger;
        /// <summary>
        /// Static, so it is loaded once and shared by every controller instance.
        /// </summary>
        protected static BitmapSource _progressImage = null;
        /// <summary>
        /// Kept when the state lacks "maximum-print-count" or its value does not parse.
        /// </summary>
        protected int _maxQuantity = 99;
        protected Velneto.RetailPlatform.ContentServiceClient.IContentInfo _contentInfo;
        protected ConcurrentRenderQueue _renderQ = new ConcurrentRenderQueue();

        private string _currentProduct = "";
        private string _currentProductType = "";
        private double _renderableDiameter = 0.0;
        private Thickness _renderableMargin = new Thickness(0);
        private IRenderable _sideOneRenderable;
        private IRenderable _sideTwoRenderable;
        private BitmapSource _sideOneImage;
        private BitmapSource _sideTwoImage;
        /// <summary>
        /// Stop a second render being queued while the first is pending; reset only by CleanUp.
        /// </summary>
        private bool _sideOneImageRequested;
        private bool _sideTwoImageRequested;

        public event ShowMessageBoxHandler ShowMessageBox;
        public event ShowMessageImageBoxHandler ShowMessageImageBox;
        public event SideOneAnimationHandler StartSideOneAnimation;
        public event SideTwoAnimationHandler StartSideTwoAnimation;
        public event PropertyChangedEventHandler PropertyChanged;

        public OrnamentReviewController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("OrnamentReviewController");

            // Every command can always execute, since each canExecute returns true.
            PreviousCommand = new DelegateCommand(obj => { HandlePrevious(); }, obj => true);
            ContinueCommand = new DelegateCommand(obj => { NotifyUser(); }, obj => true);
            CheckoutCommand = new DelegateCommand(obj => { Checkout(); }, obj => true);
            MakeAnotherCommand = new DelegateCommand(obj => { MakeAnother(); }, obj => true);
            IncreaseQuantityCommand = new DelegateCommand(obj => { IncreaseQuantity(); }, obj => true);
            DecreaseQuantityCommand = new DelegateCommand(obj => { DecreaseQuantity(); }, obj => true);
        }

        public override void EnteringForm()
        {
            // Clearing first means pictures and flags from a previous visit are never reused for
            // this product.
            CleanUp();
            if (State.Contains("current-product-instance"))
            {
                // When the key is absent ProductInstance keeps what it held before, since CleanUp
                // does not clear it; a value of another type gives null.
                ProductInstance = State["current-product-instance"] as IProductInstance;
            }
            if (ProductInstance == null)
            {
                // With no product nothing is rendered, Quantity reads 0 and no property
                // notifications are raised.
                return;
            }

            try
            {
                // With one item both sides get that item's renderable; an empty array throws, is
                // logged, and leaves both renderables null so no render is ever submitted.
                IProductItem[] items = ProductInstance.GetProductItems();
                _sideOneRenderable = items[0].RenderProductItem();
                _sideTwoRenderable = items[items.Length - 1].RenderProductItem();
            }
            catch (Exception e)
            {
                _logger.LogErr("Issues getting the product items out of the state: " + e);
            }

            // The current limit is the fallback, e.g. "12" gives 12, while "abc" is logged and
            // leaves 99 on a first entry.
            _maxQuantity = GetStateInt("maximum-print-count", _maxQuantity);
            CurrentProductType = ProductInstance.ProductID;
            if (State.Contains("make-another-text"))
            {
                // The state holds a text id, resolved through MediaSupport; otherwise the content
                // info's name is shown, or the product ID when there is none.
                CurrentProduct = MediaSupport.Instance.GetTextString(State["make-another-text"].ToString());
            }
            else
            {
                _contentInfo = State.Contains("CreativeGreetingsProductContentInfo")
                    ? State["CreativeGreetingsProductContentInfo"] as Velneto.RetailPlatform.ContentServiceClient.IContentInfo
                    : null;
                CurrentProduct = _contentInfo != null ? _contentInfo.Name : CurrentProductType;
            }

            // Raising these makes bindings re-read the properties, and reading the two side images
            // is what starts their renders.
            NotifyPropertyChanged("Quantity");
            NotifyPropertyChanged("SideOneImage");
            NotifyPropertyChanged("SideTwoImage");
        }

        /// <summary>The reviewed product.</summary>
        protected IProductInstance ProductInstance { get; set; }

        /// <summary>Key rings are ornaments too (the page shows them with their ring).</summary>
        public bool IsKeyRing()
        {
            // Case-insensitive substring test, so an ID such as "OrnamentKeyring" matches; a null
            // product or ID gives false.
            return ProductInstance != null && ProductInstance.ProductID != null &&
                   ProductInstance.ProductID.IndexOf("KeyRing", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public string CurrentProduct
        {
            get { return _currentProduct; }
            set
            {
                _currentProduct = value;
                NotifyPropertyChanged("CurrentProduct");
            }
        }

        public string CurrentProductType
        {
            get { return _currentProductType; }
            set
            {
                _currentProductType = value;
                NotifyPropertyChanged("CurrentProductType");
            }
        }

        /// <summary>
        /// Defaults for the double-sided layout; both properties are virtual.
        /// </summary>
        public virtual Visibility DoubleSidedDisplayVisible
        {
            get { return Visibility.Visible; }
        }

        public virtual Visibility SingleSidedDisplayVisible
        {
            get { return Visibility.Hidden; }
        }

        /// <summary>The size of a rendered side on the page.</summary>
        public double RenderableDiameter
        {
            get { return _renderableDiameter; }
            set
            {
                _renderableDiameter = value;
                NotifyPropertyChanged("RenderableDiameter");
            }
        }

        public Thickness RenderableMargin
        {
            get { return _renderableMargin; }
            set
            {
                _renderableMargin = value;
                NotifyPropertyChanged("RenderableMargin");
            }
        }

        #region Sides

        /// <summary>
        /// Reading this getter has a side effect: it queues the render the first time and returns
        /// null until RenderDone stores the picture.
        /// </summary>
        public BitmapSource SideOneImage
        {
            get
            {
                RequestSide(_sideOneImage, ref _sideOneImageRequested, SIDE_ONE);
                return _sideOneImage;
            }
        }

        public BitmapSource SideTwoImage
        {
            get
            {
                RequestSide(_sideTwoImage, ref _sideTwoImageRequested, SIDE_TWO);
                return _sideTwoImage;
            }
        }

        /// <summary>
        /// The flag comes by ref so the caller's field is updated; nothing is queued when the
        /// picture exists, a request is pending, or there is no product.
        /// </summary>
        private void RequestSide(BitmapSource image, ref bool requested, string side)
        {
            if (image != null || requested || ProductInstance == null)
            {
                return;
            }
            if (_progressImage == null)
            {
                _progressImage = new BitmapImage(new Uri(MediaSupport.Instance.GetBitmapPath("BlackCircularProgress")));
                _progressImage.Freeze();
            }
            // Dispatcher.CurrentDispatcher is the reading thread's dispatcher, so the submit runs
            // later on that thread and the getter returns at once.
            Dispatcher.CurrentDispatcher.BeginInvoke(new Action<uint, ImageSize, string>(SubmitRenderRequest),
                DispatcherPriority.Background, RENDER_SIZE, ImageSize.Standard, side);
            // Set once queued; if SubmitRenderRequest then finds no renderable the flag stays
            // true, so there is no retry until CleanUp.
            requested = true;
        }

        protected virtual void SubmitRenderRequest(uint renderSize, ImageSize resolution, string side)
        {
            // Any side name other than SIDE_TWO renders side one.
            IRenderable renderable = side == SIDE_TWO ? _sideTwoRenderable : _sideOneRenderable;
            if (renderable == null || ProductInstance == null)
            {
                return;
            }
            try
            {
                // The callback captures the side so RenderDone knows which field to fill.
                RenderRequest renderRequest = new RenderRequest(ProductInstance.ProductID, renderable,
                    (req, args) => RenderDone(req, args, side), renderSize, resolution);
                renderRequest.Priority = 15;
                _renderQ.Add(renderRequest);
            }
            catch (Exception e)
            {
                _logger.LogErr("Error in SubmitRenderRequest: " + e.Message);
            }
        }

        protected virtual void RenderDone(RenderRequest renderRequest, RenderDoneEventArgs renderArgs, string side)
        {
            System.Drawing.Bitmap imageRendered = null;
            // Only a Done status carrying a System.Drawing.Bitmap counts; anything else leaves the
            // side empty and fires no animation.
            if (renderArgs.Status == RenderRequest.RenderState.Done)
            {
                imageRendered = renderArgs.RenderedImage as System.Drawing.Bitmap;
            }
            if (imageRendered == null)
            {
                return;
            }

            // Freezing lets the BitmapSource be read by the page's thread whatever thread raised
            // this callback.
            BitmapSource bitmap = WpfGuiUtils.ConvertBitmapToBitmapSource(imageRendered);
            bitmap.Freeze();
            imageRendered.Dispose();

            // The picture is stored and announced before the animation event, so the page has it
            // to show when the fade starts.
            if (side == SIDE_TWO)
            {
                _sideTwoImage = bitmap;
                NotifyPropertyChanged("SideTwoImage");
                // Copying the delegate first keeps a handler detached between the check and the
                // call from causing a null call.
                SideTwoAnimationHandler handler = StartSideTwoAnimation;
                if (handler != null)
                {
                    handler();
                }
            }
            else
            {
                _sideOneImage = bitmap;
                NotifyPropertyChanged("SideOneImage");
                SideOneAnimationHandler handler = StartSideOneAnimation;
                if (handler != null)
                {
                    handler();
                }
            }
        }

        /// <summary>Lets go of the sides' pictures (entering again renders them anew).</summary>
        protected virtual void CleanUp()
        {
            // Clearing the flags as well lets the next read of each side image queue a fresh
            // render.
            _sideOneRenderable = null;
            _sideTwoRenderable = null;
            _sideOneImage = null;
            _sideTwoImage = null;
            _sideOneImageRequested = false;
            _sideTwoImageRequested = false;
        }

        #endregion

        #region Quantity

        /// <summary>
        /// An absent key returns the default; the value is parsed with the invariant culture, so
        /// "7" gives 7 while "7.5" falls back.
        /// </summary>
        protected int GetStateInt(string key, int defaultValue)
        {
            int result = defaultValue;
            if (State.Contains(key) && !int.TryParse(State[key].ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
            {
                // Needed because TryParse writes 0 to result when it fails.
                result = defaultValue;
                _logger.LogErr(string.Format(CultureInfo.InvariantCulture,
                    "Could not convert State value to int: State[{0}]={1}", key, State[key]));
            }
            return result;
        }

        public int Quantity
        {
            get { return ProductInstance != null ? ProductInstance.Quantity : 0; }
            set
            {
                if (ProductInstance != null)
                {
                    // Clamped to 1 through _maxQuantity: with a limit of 99, 120 becomes 99 and 0
                    // becomes 1; a limit below 1 still gives 1.
                    ProductInstance.Quantity = Math.Max(1, Math.Min(_maxQuantity, value));
                    NotifyPropertyChanged("Quantity");
                }
            }
        }

        protected void IncreaseQuantity()
        {
            // With no product Quantity reads 0 and the setter ignores the new value.
            Quantity = Quantity + 1;
        }

        protected void DecreaseQuantity()
        {
            Quantity = Quantity - 1;
        }

        #endregion

        #region Buttons

        public DelegateCommand PreviousCommand { get; set; }

        public DelegateCommand ContinueCommand { get; set; }

        public DelegateCommand CheckoutCommand { get; set; }

        public DelegateCommand MakeAnotherCommand { get; set; }

        public DelegateCommand IncreaseQuantityCommand { get; set; }

        public DelegateCommand DecreaseQuantityCommand { get; set; }

        public override void HandlePrevious()
        {
            // Pictures are let go before the base class navigates back.
            CleanUp();
            base.HandlePrevious();
        }

        /// <summary>The review is done: on to the next view.</summary>
        public void NotifyUser()
        {
            CleanUp();
            Navigate("continue");
        }

        public void Checkout()
        {
            CleanUp();
            Navigate("checkout");
        }

        protected virtual void MakeAnother()
        {
            CleanUp();
            Navigate("makeAnother");
        }

        protected void DisplayMessageBox(MessageBoxModel model)
        {
            // Same delegate copy as in RenderDone; with no subscriber the message is dropped.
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
            // Raised on whichever thread calls, including the thread running RenderDone.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
