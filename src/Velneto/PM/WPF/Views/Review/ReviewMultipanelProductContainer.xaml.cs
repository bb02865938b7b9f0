/*
 * Holds a WPF review control and two review controllers that share a navigation State dictionary.
 * The control subscribes to its view model's events, fades the product image in through an
 * animated dependency property, and queues message dialogs at background priority.
 * SinglePanelReviewController moves product and layout entries between current, last and selected
 * State keys, so returning from "make another" can restore the earlier product.
 * SingleSideReviewController takes the last item of a greeting card from State and queues a render
 * the first time its image is read. When the render completes, it converts the bitmap, shows the
 * overlay and raises StartSideOneAnimation; CleanUp clears the flags so the next read requests a
 * new render.
 */
using System;
using System.CodeDom.Compiler;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.CommonXL;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using ToolTip = System.Windows.Controls.ToolTip;

namespace Velneto.PM.WPF.Views.Review
{
    public delegate void ShowMessageBoxHandler(MessageBoxModel model);

    public delegate void ShowMessageImageBoxHandler(KioskMessageImageBoxModel model);

    /// <summary>
    ///     Interaction logic for ReviewMultipanelProductContainer.xaml
    /// </summary>
    public partial class ReviewMultipanelProductContainer : UserControl
    {
        /// <summary>
        /// Backs ReviewImageOpacity and starts at 0.0. The registered name must match the
        /// PropertyPath string the storyboard in AnimateOpacity targets.
        /// </summary>
        public static readonly DependencyProperty ReviewImageOpacityProperty =
            DependencyProperty.Register("ReviewImageOpacity", typeof(double), typeof(ReviewMultipanelProductContainer),
                new UIPropertyMetadata(0.0));

        protected LoggingHelper _logger;
        /// <summary>
        /// Filled lazily from DataContext on the first read of ViewModel. Once set, it is not
        /// refreshed, so a later DataContext change is not seen here.
        /// </summary>
        private FormReviewMultiPanelProductXL.IController _viewModel;
        /// <summary>
        /// Fade duration in milliseconds, passed to TimeSpan.FromMilliseconds.
        /// </summary>
        private const double OPACITY_STORY_TIME = 800d;
        private EasingMode easeMode = EasingMode.EaseInOut;
        /// <summary>
        /// The animation and its storyboard are built together on the first AnimateOpacity call and
        /// reused by every later fade.
        /// </summary>
        private DoubleAnimation _reviewImageOpacityAnimation;
        private Storyboard _reviewImageStoryboard;

        public ReviewMultipanelProductContainer()
        {
            InitializeComponent();
            _logger = new LoggingHelper("ReviewMultipanelProductContainer");
        }

        public FormReviewMultiPanelProductXL.IController ViewModel
        {
            get
            {
                // A DataContext of another type makes this cast throw. A null DataContext leaves
                // the field null, so the next read tries again.
                if (_viewModel == null) _viewModel = (FormReviewMultiPanelProductXL.IController)DataContext;
                return _viewModel;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _productPreview.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Resets opacity and hides the grid so nothing shows until ReviewImageFadeIn fires. Each
        /// call adds the three handlers again, so pair it with one DetachFromViewModelEvents.
        /// </summary>
        public void AttachToViewModelEvents()
        {
            if (ViewModel != null)
            {
                ReviewImageOpacity = 0;
                _productGrid.Visibility = Visibility.Hidden;
                ViewModel.ShowMessageBox += OnShowMessageBox;
                ViewModel.ShowMessageImageBox += OnShowMessageImageBox;
                ViewModel.ReviewImageFadeIn += AnimateOpacity;
            }
        }

        /// <summary>
        /// Removes the same method groups Attach added and restores the hidden, transparent state.
        /// It does nothing when ViewModel is null.
        /// </summary>
        public void DetachFromViewModelEvents()
        {
            if (ViewModel != null)
            {
                ReviewImageOpacity = 0;
                _productGrid.Visibility = Visibility.Hidden;
                ViewModel.ShowMessageBox -= OnShowMessageBox;
                ViewModel.ShowMessageImageBox -= OnShowMessageImageBox;
                ViewModel.ReviewImageFadeIn -= AnimateOpacity;
            }
        }

        public double ReviewImageOpacity
        {
            get { return (double)GetValue(ReviewImageOpacityProperty); }
            set { SetValue(ReviewImageOpacityProperty, value); }
        }

        /// <summary>
        /// Dispatcher.Invoke runs the body on this control's dispatcher thread and blocks the
        /// caller until it finishes.
        /// </summary>
        private void AnimateOpacity()
        {
            Dispatcher.Invoke(() =>
            {
                // A null animation means this is the first fade, so the storyboard is also unset
                // and must be built here.
                if (_reviewImageOpacityAnimation == null)
                {
                    _reviewImageOpacityAnimation = new DoubleAnimation
                    {
                        FillBehavior = FillBehavior.HoldEnd,
                        EasingFunction = new QuinticEase { EasingMode = easeMode },
                        Duration = TimeSpan.FromMilliseconds(OPACITY_STORY_TIME)
                    };
                    _reviewImageStoryboard = new Storyboard();
                    _reviewImageStoryboard.Children.Add(_reviewImageOpacityAnimation);
                    // Targets this control's own ReviewImageOpacity, not a child element. HoldEnd
                    // keeps the value at 1 after the 800 ms QuinticEase curve ends.
                    Storyboard.SetTarget(_reviewImageOpacityAnimation, this);
                    Storyboard.SetTargetProperty(_reviewImageOpacityAnimation, new PropertyPath("ReviewImageOpacity"));
                }

                // From is set to 0 on each call, so a repeated fade-in restarts from fully
                // transparent instead of the held value of 1.
                _reviewImageOpacityAnimation.From = 0;
                _reviewImageOpacityAnimation.To = 1;
                _reviewImageStoryboard.Begin();
                // The grid is made visible right after the storyboard begins, while the opacity is
                // still near 0.
                _productGrid.Visibility = Visibility.Visible;
            });
        }

        public void OnShowMessageBox(MessageBoxModel model)
        {
            // Queues the call on Dispatcher.CurrentDispatcher, the dispatcher of the thread
            // running this handler, at Background priority. The handler therefore returns at once,
            // and the dialog opens after higher-priority queued work.
            Dispatcher.CurrentDispatcher.BeginInvoke(new Action<MessageBoxModel>(DisplayMessageBox),
                DispatcherPriority.Background, model);
        }

        public void OnShowMessageImageBox(KioskMessageImageBoxModel model)
        {
            Dispatcher.CurrentDispatcher.BeginInvoke(new Action<KioskMessageImageBoxModel>(DisplayMessageImageBox),
                DispatcherPriority.Background, model);
        }

        /// <summary>
        /// A null model is ignored. ShowDialog is modal, so the queued call does not return until
        /// the window closes.
        /// </summary>
        private void DisplayMessageBox(MessageBoxModel model)
        {
            if (model != null)
            {
                var messageBox = new KioskMessageWindowXL
                {
                    DataContext = model,
                    AutoDismissSeconds = 30
                };

                messageBox.ShowDialog();
            }
        }

        /// <summary>
        /// Same flow as DisplayMessageBox, but with the image variant of the kiosk window and its
        /// model.
        /// </summary>
        private void DisplayMessageImageBox(KioskMessageImageBoxModel model)
        {
            if (model != null)
            {
                var messageImageBox = new KioskMessageImageWindowXL
                {
                    DataContext = model,
                    AutoDismissSeconds = 30
                };
                messageImageBox.ShowDialog();
            }
        }
    }


    /// <summary>
    /// Parameterless signature used by StartSideOneAnimation, which is raised once the single side
    /// image has been set.
    /// </summary>
    public delegate void SideOneAnimationHandler();

    public delegate void SideTwoAnimationHandler();

    public delegate void RenderDoneHandler();

    /// <summary>
    /// Review controller for a single mounted panel: it always shows the make-another option and
    /// hides the product ID and total area. It keeps the product across a make-another round trip
    /// through State keys.
    /// </summary>
    public class SinglePanelReviewController : MountedPanelReviewController
    {
        public SinglePanelReviewController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("SinglePanelReviewController");
        }

        public override Visibility MakeAnotherVisible => Visibility.Visible;

        public override void EnteringForm()
        {
            base.EnteringForm();
            ShowProductID = Visibility.Collapsed;
            ShowProductTotalArea = Visibility.Collapsed;
            _collagePanel = false;
            // MakeAnother sets "makeAnother" before navigating. If this form is entered with that
            // flag but no "makeAnotherProductCreated", Previous is hidden and the flag is removed,
            // so the next entry shows Previous again.
            if (State.Contains("makeAnother") && !State.Contains("makeAnotherProductCreated"))
            {
                PreviousVisible = false;
                State.Remove("makeAnother");
            }
            else
            {
                PreviousVisible = true;
            }
        }

        /// <summary>
        /// Moves the current instance to "last-product-instance" and copies, rather than moves, the
        /// layout index. It drops the selection and the created flag, then sets "makeAnother" and
        /// navigates, so GetProductFromState can later fall back to the last-* keys.
        /// </summary>
        protected override void MakeAnother()

{
            if (State.Contains("current-product-instance"))
            {
                State["last-product-instance"] = State["current-product-instance"];
                State.Remove("current-product-instance");
            }

            if (State.Contains("layout-index"))
            {
                State["last-layout-index"] = State["layout-index"];
            }

            if (State.Contains("selected-product"))
            {
                State.Remove("selected-product");
            }

            if (State.Contains("makeAnotherProductCreated"))
            {
                State.Remove("makeAnotherProductCreated");
            }

            State["makeAnother"] = true;
            Navigate("makeAnother");
        }

        /// <summary>
        /// Looks in this order: "selected-product" (rendered from the multipanel's Input), then
        /// "current-product-instance", then "last-product-instance". The last instance is written
        /// back as both current and selected and then removed.
        /// </summary>
        protected override void GetProductFromState()
        {
            try
            {
                if (State != null && State.Contains("selected-product"))
                {
                    // When the stored value is not a multipanel instance, "as" yields null and the
                    // next line's MultiPanel access throws. The catch below logs it.
                    _productInstance = (State["selected-product"]) as IMultiPanelProductInstance;
                    var mpPi = (IMultiPanelProductInstance)_productInstance;
                    _renderable = mpPi.MultiPanel.Input;
                }
                else if (State != null && State.Contains("current-product-instance"))
                {
                    _productInstance = State["current-product-instance"] as IProductInstance;
                    _renderable = _productInstance.RenderProduct();
                }
                else if (State != null && State.Contains("last-product-instance"))
                {
                    _productInstance = State["last-product-instance"] as IProductInstance;
                    _renderable = _productInstance.RenderProduct();
                    State["current-product-instance"] = _productInstance;
                    State["selected-product"] = _productInstance;
                    State.Remove("last-product-instance");
                }

                // If no product key matched, _productInstance keeps its earlier value. If that
                // value is null, this throws, the error is logged, and LayoutIndex is left
                // unchanged.
                Quantity = _productInstance.Quantity;
                _isPoster = IsPosterProducts();

                // "layout-index" wins over "last-layout-index". The last value is promoted back to
                // "layout-index" and removed, and -1 means neither key was present.
                if (State != null && State.Contains("layout-index"))
                {
                    LayoutIndex = (int)State["layout-index"];
                }
                else if (State != null && State.Contains("last-layout-index"))
                {
                    LayoutIndex = (int)State["last-layout-index"];
                    State["layout-index"] = State["last-layout-index"];
                    State.Remove("last-layout-index");
                }
                else
                {
                    LayoutIndex = -1;
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Error in GetProductFromState: " + e.Message);
            }
        }
    }

    /// <summary>
    /// Review controller for a single-sided greeting card: it hides the double-sided display and
    /// drives a one-image render, overlay and animation cycle.
    /// </summary>
    public class SingleSideReviewController : OrnamentReviewController, FormOrnamentReview.IController
    {
        public event SideOneAnimationHandler StartSideOneAnimation;
        private LoggingHelper _logger;
        /// <summary>
        /// Default overlay name, which SingleSideOverlay can replace with change notification.
        /// </summary>
        private string _singleSideOverlay = "Coaster.Overlay";
        private Visibility _singleSideOverlayVisible = Visibility.Hidden;

        private IRenderable _singleSideRenderable;
        private BitmapSource _singleSideImage;
        /// <summary>
        /// _singleSideImageRequested stops the getter from queuing a second render while one is
        /// pending. _singleSideImageLoaded stops all further requests once an image arrives.
        /// </summary>
        private bool _singleSideImageRequested;
        private bool _singleSideImageLoaded;

        public SingleSideReviewController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("SingleSideReviewController");

            // Every command can always execute, because each canExecute returns true.
            PreviousCommand = new DelegateCommand(obj => { HandlePrevious(); }, obj => true);
            ContinueCommand = new DelegateCommand(obj => { NotifyUser(); }, obj => true);
            CheckoutCommand = new DelegateCommand(obj => { Checkout(); }, obj => true);
            MakeAnotherCommand = new DelegateCommand(obj => { MakeAnother(); }, obj => true);
            IncreaseQuantityCommand = new DelegateCommand(obj => { IncreaseQuantity(); }, obj => true);
            DecreaseQuantityCommand = new DelegateCommand(obj => { DecreaseQuantity(); }, obj => true);
        }

        public override void EnteringForm()
        {
            // State is read first so ProductInstance is set before its ProductID is used. The
            // notification then makes bindings read SingleSideImage, and that read queues the
            // render.
            GetInfoFromState();

            if (ProductInstance != null)
            {
                CurrentProductType = ProductInstance.ProductID.ToString();
            }

            NotifyPropertyChanged("SingleSideImage");
        }

        public string SingleSideOverlay
        {
            get => _singleSideOverlay;
            set
            {
                _singleSideOverlay = value;
                NotifyPropertyChanged("SingleSideOverlay");
            }
        }

        public override Visibility DoubleSidedDisplayVisible => Visibility.Hidden;

        public override Visibility SingleSidedDisplayVisible => Visibility.Visible;

        public Visibility SingleSideOverlayVisible
        {
            get => _singleSideOverlayVisible;
            set
            {
                _singleSideOverlayVisible = value;
                NotifyPropertyChanged("SingleSideOverlayVisible");
            }
        }

        private void GetInfoFromState()
        {
            if (State != null)
            {
                if (State.Contains("current-product-instance") && State["current-product-instance"] != null)
                {
                    try
                    {
                        // ProductInstance is replaced only when the State entry is a greeting card
                        // instance. Otherwise the previous ProductInstance is used, and if that is
                        // null the next line throws and the error is logged.
                        if (State["current-product-instance"] is IGreetingCardProductInstance)
                        {
                            ProductInstance = State["current-product-instance"] as IGreetingCardProductInstance;
                        }

                        var items = ProductInstance.GetProductItems();

                        // Renders the last product item; with three items that is index 2. An
                        // empty array gives index -1, which throws and is logged, so
                        // _singleSideRenderable keeps its old value.
                        _singleSideRenderable = items[items.Length - 1].RenderProductItem();
                        NotifyPropertyChanged("Quantity");
                    }
                    catch (Exception e)
                    {
                        _logger.LogErr("Issues getting the product items out of the state:  " + e);
                    }
                }

                if (State.Contains("maximum-print-count"))
                {
                    // GetStateInt is given the current _maxQuantity as its fallback value.
                    _maxQuantity = GetStateInt("maximum-print-count", _maxQuantity);
                }

                // Product name precedence: the localized make-another text, then the content
                // info's Name, then CurrentProductType.
                if (State.Contains("make-another-text"))
                {
                    CurrentProduct = MediaSupport.Instance.GetTextString(State["make-another-text"].ToString());
                }
                else
                {
                    if (State.Contains("CreativeGreetingsProductContentInfo"))
                    {
                        _contentInfo =
                            State["CreativeGreetingsProductContentInfo"] as
                                Velneto.RetailPlatform.ContentServiceClient.IContentInfo;
                        CurrentProduct = _contentInfo.Name;
                    }
                    else
                    {
                        CurrentProduct = CurrentProductType;
                    }
                }
            }
        }

        public BitmapSource SingleSideImage
        {
            // Until an image has loaded, each read ensures the shared progress image exists and
            // queues at most one background render. It returns _singleSideImage, which stays null
            // until RenderDone sets it.
            get
            {
                if (!_singleSideImageLoaded)
                {
                    if (_progressImage == null)
                    {
                        _progressImage =
                            new BitmapImage(new Uri(MediaSupport.Instance.GetBitmapPath("BlackCircularProgress")));
                        // Freezing makes the bitmap immutable so it can be shared across threads.
                        _progressImage.Freeze();
                    }

                    try
                    {
                        if (!_singleSideImageRequested)
                        {
                            // If queuing throws, the exception is discarded and the request flag
                            // stays false, so the next read tries again.
                            Dispatcher.CurrentDispatcher.BeginInvoke(
                                new Action<uint, Velneto.RetailPlatform.Imaging.Common.ImageSize, String>(
                                    this.SubmitRenderRequest), DispatcherPriority.Background, RENDER_SIZE,
                                Velneto.RetailPlatform.Imaging.Common.ImageSize.Standard, "SingleSide");
                            _singleSideImageRequested = true;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                return _singleSideImage;
            }

            set
            {
                // Marks the image loaded and clears the request flag, so later reads return the
                // stored image without queuing another render.
                _singleSideImage = value;
                _singleSideImageRequested = false;
                _singleSideImageLoaded = true;
                NotifyPropertyChanged("SingleSideImage");
            }
        }

        /// <summary>
        /// Callback handed to the render request. After RenderDone it fixes the display diameter at
        /// 435 with zero margin and notifies RenderableMarginTop.
        /// </summary>
        public void SingleSideRenderDone(Velneto.RetailPlatform.Imaging.ImageObjects.RenderRequest renderRequest,
            Velneto.RetailPlatform.Imaging.ImageObjects.RenderDoneEventArgs renderArgs)
        {
            RenderDone(renderRequest, renderArgs, "SingleSide");

            RenderableDiameter = 435.0;
            RenderableMargin = new Thickness(0, 0, 0, 0);
            NotifyPropertyChanged("RenderableMarginTop");
        }

        /// <summary>
        /// Queues a priority-15 request with no edit exclusions for the renderable taken in
        /// GetInfoFromState, keyed by the product ID. A null ProductInstance throws here, which is
        /// logged, and no request is added.
        /// </summary>
        protected override void SubmitRenderRequest(uint renderSize,
            Velneto.RetailPlatform.Imaging.Common.ImageSize resolution, String side)
        {
            string editExclusions = null;
            int priority = 15;
            Velneto.RetailPlatform.Imaging.ImageObjects.RenderRequest renderRequest;

            IRenderable renderable = _singleSideRenderable;
            Velneto.RetailPlatform.Imaging.ImageObjects.RenderRequest.RenderDoneHandler del =
                new Velneto.RetailPlatform.Imaging.ImageObjects.RenderRequest.RenderDoneHandler(SingleSideRenderDone);

            try
            {
                renderRequest = new Velneto.RetailPlatform.Imaging.ImageObjects.RenderRequest(ProductInstance.ProductID.ToString(), renderable, del.Invoke, renderSize, resolution);
                renderRequest.EditExclusions = editExclusions;
                renderRequest.Priority = (uint)priority;
                _renderQ.Add(renderRequest);
            }
            catch (Exception e)
            {
                _logger.LogErr("Error in SubmitRenderRequest: " + e.Message);
            }
        }

        protected override void RenderDone(Velneto.RetailPlatform.Imaging.ImageObjects.RenderRequest renderRequest,
            Velneto.RetailPlatform.Imaging.ImageObjects.RenderDoneEventArgs renderArgs, String side)
        {
            System.Drawing.Bitmap imageRendered = null;
            // Only a Done status yields an image; any other status leaves imageRendered null, so
            // the display is not updated.
            if (renderArgs.Status == Velneto.RetailPlatform.Imaging.ImageObjects.RenderRequest.RenderState.Done)
            {
                imageRendered = renderArgs.RenderedImage as System.Drawing.Bitmap;
            }

            if (renderRequest != null)
            {
                renderRequest.OnRenderDone -= this.SingleSideRenderDone;
            }

            if (imageRendered != null)
            {
                // The GDI bitmap is converted and the copy is frozen before the source is
                // disposed, so the WPF image outlives it and can cross threads.
                BitmapSource bitmap = WpfGuiUtils.ConvertBitmapToBitmapSource(imageRendered);
                bitmap.Freeze();
                imageRendered.Dispose();
                imageRendered = null;
                // The overlay is shown and the image set before StartSideOneAnimation is raised,
                // so the animation starts with the rendered image in place.
                SingleSideOverlayVisible = Visibility.Visible;
                SingleSideImage = bitmap;
                StartSideOneAnimation();
            }
        }

        /// <summary>
        /// Clears the renderable, the image and both flags, so the next SingleSideImage read
        /// requests a new render.
        /// </summary>
        protected override void CleanUp()
        {
            base.CleanUp();
            SingleSideOverlayVisible = Visibility.Hidden;
            _singleSideRenderable = null;
            _singleSideImage = null;
            _singleSideImageRequested = false;
            _singleSideImageLoaded = false;
        }
    }
}
