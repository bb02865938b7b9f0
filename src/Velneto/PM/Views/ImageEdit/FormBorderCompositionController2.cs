using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Device;

using Velneto.PM.Common.Session;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.Views.Preview;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Imaging.EditHelpers;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// Provides a base implementation for the edit picture form controller.
	/// </summary>
	public abstract class FormBorderCompositionController2 : KioskFormController,
                                                    FormBorderComposition2.IController,
                                                    FormBorderComposition2.IController3,
                                                    FormBorderComposition2.IController5,
                                                    IDisposable
    {
        // What threads does this class use?
        //
        // GUI thread.
        // ===========
        // Role...
        //     The GUI thread is the thread of the client.  It is the MAIN thread for the
        //     application.  This thread responds to client events (such as Next or
        //     Thumb Menu) and reacts accordingly.  The GUI thread officially owns most
        //     (with exceptions noted below).  Most notably and quite importantly: the
        //     current process that is running and the action taking place,
        //     the data that is involved in that process.
        //
        // Background thread.
        // ==================
        // An asynchronous thread is used to process requests that would take too long
        // to complete on the GUI thread.  This thread stays alive throughout the life
        // of the controller (unless a timeout or start over occurs).
        //
        // A set of queues is used to enqueue requests and handle responses from the
        // background thread.  At the startup of the GUI controller, the set of request
        // queues is 'opened' by setting the status to 'Open', and the background
        // thread is started.  At any time during the life of the controller, a request
        // is queued only if the queue is 'Open'.  The queue is set to 'Closed' before
        // the GUI controller is finished running (Timeout or Start Over occur).  At
        // this point, queuing a request is no longer possible and the background
        // thread is always instructed to terminate itself.
        //
        // The background thread MAY OWN something.
        // ==================
        // Role...
        //     Generally data that is involved in a process that takes place on the
        //     background thread.
        //
        // Preview image.
        // --------------
        // An example of this is the Preview Image (ie, the image that shows on this
        // form's Screen1 image control as well as Edit Picture and Edit Layout).
        // While this image is being created (by the background thread), the GUI thread
        // must not access it, which means that the GUI thread must not dispose it, even
        // upon a close of this ferm or a Timeout or Start Over.  Only the background
        // thread can dispose it.
        // (PCR 3166-21)
        //
        // Preview image clipboard.
        // ------------------------
        // When Edit Picture is navigated TO, any produced Preview Image is given in
        // the form of data in the system-wide clipboard, which comes in the way of a
        // special record format.  This clipboard record holds the preview image itself
        // (a file name to it, actually -- the image goes in a 'temp' directory), as
        // well as some other data that we want to make visible to clients (like the
        // totally-rendered-with-overlays preview image and rendering statistics.
        // As long as the image file name is in the clipboard and the Edit Picture form
        // is still active, the GUI interface must not dispose of those images that the
        // file names identify.  If the file names are no longer in the clipboard
        // because the GUI thread cleared the clipboard (when Edit Picture cancels) or
        // overwrote the clipboard's contents (with a subsequent Preview Image), then
        // they can and should be disposed.
        // (PCR 3166-21).

        #region Construction

        /// <summary>
        /// Available CTor for providing normal services
        /// </summary>
        /// <seealso cref="Microsoft.ApplicationBlocks.UIProcess.KioskFormController"/>
        /// <seealso cref="Microsoft.ApplicationBlocks.UIProcess.Navigator"/>
        public FormBorderCompositionController2(Navigator navigator) : base(navigator)
        {
        }

        /// <summary>
        /// CTor for providing a preview-only service
        /// </summary>
        /// <remarks>
        /// To effectively use this class (and the <see cref="_previewOnly"/> field) as a preview provider,
        /// one only need create an instance of the class with this constructor, then wait for the
        /// <see cref="PreviewReady"/> event and use the event parameter's image.  The returned image is
        /// owned by this class instance and should not be disposed.
        /// </remarks>
        protected FormBorderCompositionController2() : base(null)
        {
            _previewOnly = true;
        }

        #endregion Construction

        #region Implementation / IController2

        /// <summary>
        /// Add text request
        /// </summary>
        /// <remarks>
        /// The base class version of this method does nothing; derived classes
        /// that support text implement it.
        /// </remarks>
        public virtual void AddText()
        {
        }

        public virtual bool PageHasImage
        {
            get
            {
                return true;
            }
        }

        #endregion Implementation / IController2

        #region Implementation / IController3

        /// <summary>
        /// Any initial image index to display when entering the form that uses this controller.
        /// </summary>
        /// <remarks>
        /// Set and read by the client.
        /// The controller uses this value to preset the detail view's initial index.  If the value is
        /// outside of the range of the Itembatch, then an index to the first item is used.
        /// </remarks>
        public virtual int InitialDisplayImageIndex
        {
            get
            {
                if (State.Contains("context-image-index"))
                {
                    return (int)State["context-image-index"];
                }
                return 0;
            }
            set
            {
                State["context-image-index"] = value;
            }
        }

        /// <summary>
        /// Shuffle the order of the items in the ItemBatchInformation object.
        /// </summary>
        /// <remarks>
        /// Invoked by the client.
        /// </remarks>
        public virtual void Shuffle()
        {
        }

        /// <summary>
        /// Unshuffle the order of the items in the ItemBatchInformation object.
        /// </summary>
        /// <remarks>
        /// Invoked by the client.
        /// </remarks>
        public virtual void Unshuffle()
        {
        }

        /// <summary>
        /// Make current image bigger.
        /// </summary>
        /// <remarks>
        /// Invoked by the client.
        /// </remarks>
        public virtual void MakeImageBigger()
        {
        }

        /// <summary>
        /// Make current image smaller.
        /// </summary>
        /// <remarks>
        /// Invoked by the client.
        /// </remarks>
        public virtual void MakeImageSmaller()
        {
        }

        /// <summary>
        /// Rotate current image 90 degrees.
        /// </summary>
        /// <remarks>
        /// Invoked by the client.
        /// </remarks>
        public virtual void RotateImage()
        {
        }

        /// <summary>
        /// Remove the current input image.
        /// </summary>
        /// <remarks>
        /// Invoked by the client.
        /// Clients should ask the GetImageSize method of this object first,
        /// and if the result is larger than 1 should call this before calling
        /// the standard HandleNext() method (perhaps by function that overrides
        /// the default HandleNext() handler).
        /// </remarks>
        public virtual void RemoveImage()
        {
        }

        /// <summary>
        /// Edit the current input image.
        /// </summary>
        /// <remarks>
        /// Invoked by the client.
        /// </remarks>
        public virtual void EditImage()
        {
        }

        public virtual void ExtractVideoNavigation()
        {
        }

        /// <summary>
        /// Request of controller to indicate whether it is okay to give client a Make Image Bigger.
        /// </summary>
        /// <param name="index">
        /// Index into the ItemBatchInformation indicating which image is under consideration.
        /// </param>
        /// <returns>
        /// True if a Make Image Bigger command can be sent to the object, false otherwise.
        /// </returns>
        /// <remarks>
        /// Invoked by the client.
        /// </remarks>
        public virtual bool CanMakeImageBigger(int index)
        {
            return true;
        }

        /// <summary>
        /// Request of controller to indicate whether it is okay to give client a Make Image Smaller.
        /// </summary>
        /// <param name="index">
        /// Index into the ItemBatchInformation indicating which image is under consideration.
        /// </param>
        /// <returns>
        /// True if a Make Image Smaller command can be sent to the object, false otherwise.
        /// </returns>
        /// <remarks>
        /// Invoked by the client.
        /// </remarks>
        public virtual bool CanMakeImageSmaller(int index)
        {
            return true;
        }

        /// <summary>
        /// Handle the Next action request.
        /// </summary>
        public override void HandleAction()
        {
            if (_previewOnly) return;
            ShutdownBgThread();
            Navigate(_actionNavigationValue);
        }

        /// <summary>
        /// Handle the Previous action request.
        /// </summary>
        public override void HandlePrevious()
        {
            if (_previewOnly) return;
            ShutdownBgThread();
            State.Remove("itembatch-information");
            State.Remove("context-product-tally");
            _currentItemBatch = null;
            _productItemTally.Clear();
            _firstTime = true;
            _shouldPlayEditPanel1Audio = true;
            _shouldPlayEditPanel2Audio = true;
            base.HandlePrevious();
        }

        /// <summary>
        /// Do work common to timeout and start over cleanup efforts
        /// </summary>
        protected virtual void HandleCleanupForTimeOutOrStartOver()
        {
            ShutdownBgThread();
            State.Remove("itembatch-information");
            State.Remove("context-product-tally");
            _currentItemBatch = null;
            _productItemTally.Clear();
            _firstTime = true;
            _shouldPlayEditPanel1Audio = true;
            _shouldPlayEditPanel2Audio = true;
        }

        /// <summary>
        /// Handle the Start Over action request.
        /// </summary>
        public override bool HandleStartOver()
        {
            if (_previewOnly) return false;
            HandleCleanupForTimeOutOrStartOver();
            return base.HandleStartOver();
        }

        /// <summary>
        /// Handle the Timeout action request.
        /// </summary>
        public override void HandleTimeout()
        {
            if (_previewOnly) return;
            HandleCleanupForTimeOutOrStartOver();
            base.HandleTimeout();
        }

        /// <summary>
        /// Navigate to point specified by parameter
        /// </summary>
        /// <param name="navigateValue"></param>
        protected override void Navigate(string navigateValue)
        {
            if (_previewOnly) return;
            ShutdownBgThread();
            if (_currentItemBatch != null)
            {
                State["itembatch-information"] = _currentItemBatch;
            }
            if (_productItemTally.Count > 0)
            {
                State["context-product-tally"] = _productItemTally;
            }
            base.Navigate(navigateValue);
        }

        #endregion Implementation / IController3

        #region Public methods and properties, including common standard service.

        /// <summary>
        /// Shut down this instance from any holdover services.
        /// </summary>
        public virtual void Dispose()
        {
            if (_previewOnly)
            {
                ShutdownBgThread();
            }
        }

        /// <summary>
        /// Instance of LoggingHelper
        /// </summary>
        /// <remarks>
        /// A one-time create-on-first-use implementation.
        /// </remarks>
        protected LoggingHelper Log
        {
            get
            {
                if (_eventLogger == null)
                {
                    _eventLogger = new LoggingHelper(LoggingSource);
                }
                return _eventLogger;
            }
        }

        /// <summary>
        /// Description of actions to take when the These Pictures VSF enters.
        /// </summary>
        /// <remarks>
        /// Invoked by the client.
        /// </remarks>
        public void EnteringForm()
        {
            if (_previewOnly)
            {
                HandleEnteringForm();
                return;
            }

            if (_mike == null)
            {
                ISession si = SessionManager.Instance.GetTaskSession(State.TaskId);
                _mike = si.GetBusinessObject("mike") as MIKE;
            }
            State["default-product"] = State["CURRENTPRODUCTID"];

            // See if this is a return from an added image picture.
            if (!State.Contains("itembatch-information"))
            {
                if (_currentItemBatch == null)
                {
                    _currentItemBatch = new ItemBatchInformation(State);
                }
                State["itembatch-information"] = _currentItemBatch;
            }
            else
            {
                _currentItemBatch = State["itembatch-information"] as ItemBatchInformation;

                // See if additional images have been added.
                if (State["context-itembatch-info"] != null)
                {
                    int indexSelectMe = (int)State["context-image-index"];
                    ItemBatchInformation otherItemBatch = State["context-itembatch-info"] as ItemBatchInformation;
                    List<IProductItem> productsToAdd = new List<IProductItem>();
                    for (int n = 0; n < otherItemBatch.NumberOfProducts; n++)
                    {
                        IProductItem product = otherItemBatch[n];
                        int index = _currentItemBatch.FindItemIndex(product);
                        if (index == -1)
                        {
                            productsToAdd.Add(product);
                        }
                    }
                    _currentItemBatch.InsertNewProductItems(productsToAdd, indexSelectMe);

                    // Sort and analyze the indexes of the added products.
                    ArrayList sortedInsertionPoints = new ArrayList(productsToAdd.Count);
                    for (int n = 0; n < productsToAdd.Count; n++)
                    {
                        sortedInsertionPoints.Add(_currentItemBatch.FindItemIndex(productsToAdd[n]));
                    }
                    sortedInsertionPoints.Sort();

                    // The product that was selected resides in the 'otherItemBatch' instance.
                    // Lets find where its new location is in '_currentItemBatch'.
                    IProductItem selectMe = otherItemBatch[otherItemBatch.SelectedIndex];

                    // Okay - where is it?
                    indexSelectMe = _currentItemBatch.FindItemIndex(selectMe);

                    // Move down by one if any items were added.
                    if (sortedInsertionPoints.Count > 0)
                    {
                        indexSelectMe++;
                    }
                    State["context-image-index"] = indexSelectMe;

                    State.Remove("context-itembatch-info");
                }
            }

            // In case we need to switch off video thumbnails in the detail view, mark product items.
            MarkVideoSourceProductsUnSelectable();

            // This list is used when switching product in HandleActionSubClass
            CreateProductItemListWithoutVideo();

            if (_currentItemBatch.Count < 1)
            {
                Log.LogWarn("FormBorderCompositionController2.EnteringForm - ItemBatchInformation contains no input images. Navigating to change input flow.");
                KioskMessageBox kmdAlert = new KioskMessageBox();
                kmdAlert.TextColor = Color.White;
                kmdAlert.LabelDatabaseKeys = "Common.OK";
                kmdAlert.ButtonDatabaseKeys = "Dialog.Button.OK";
                kmdAlert.MessageDatabaseKey = "FormCheckForImages.Failure.NoImagesFound";
                ((DialogBaseForm)kmdAlert).BackgroundDatabaseKey = "Dialog.Background.Alert";
                kmdAlert.ShowDialog();
                ChangeDevice();
            }
            else
            {
                // Initialize the image tallies.

                // N.B.: This tally needs to occur after the preceding block of code (the kmd.Show()).  This is because there is
                //       an assumption (somewhere ... maybe in the receiver's interface or in the itembatch ... )
                //       that this tally only take place after any prompting for adding an item.

                object tally = State["context-product-tally"];
                if (tally != null)
                {
                    _productItemTally = tally as Hashtable;
                }
                else
                {
                    _productItemTally.Clear();
                }

                _shouldPlayAudio = _firstTime;
                HandleEnteringForm();
                _firstTime = false;
                ActiveUpsellHelper.Instance.startMonitoring(State);
            }
        }

        /// <summary>
        /// Retrieve the number of selectable products in the 'set'.
        /// </summary>
        public virtual int NumberOfSelectableThumbnails
        {
            get
            {
                return _currentItemBatch.NumberOfSelectableProducts;
            }
        }

        /// <summary>
        /// Retrieve the number of products in the 'set'.
        /// </summary>
        public int NumberOfThumbnails
        {
            get
            {
                if (_previewOnly)
                {
                    return 0;
                }
                if (_currentItemBatch == null)
                {
                    return 0;
                }
                return _currentItemBatch.Count;
            }
        }

        /// <summary>
        /// Retrieve the item quantity at the specified index
        /// </summary>
        /// <param name="index">Index to thumbnail image</param>
        /// <returns>Quantity</returns>
        public int GetThumbnailQuantity(int index)
        {
            if (_previewOnly)
            {
                return 0;
            }
            if (index < 0)
            {
                return 0;
            }
            int count = NumberOfThumbnails;
            if (index >= count)
            {
                return 0;
            }
            Object o = _productItemTally[_currentItemBatch[index].Identifier];
            if (o == null)
            {
                return 0;
            }
            return (int)o;
        }

        /// <summary>
        /// Does this thumbnail 'deserve' a warning ... ?
        /// </summary>
        /// <param name="index">Zero-based index</param>
        /// <returns>True if this thumbnail is such</returns>
        public virtual bool ShowWarningForThumbnail(int index)
        {
            return false;
        }

        /// <summary>
        /// Does the set of thumbnails 'deserve' a warning?
        /// </summary>
        /// <returns>True if the set of thumbnails is such</returns>
        public virtual bool ShowResolutionWarning()
        {
            return false;
        }

        public void NeedPreviewImage()
        {
            new PreviewRequest1(this);
        }

        public void NeedPreviewImage2(bool refresh)
        {
            new PreviewRequest2(this);
        }

        #region Methods/Properties for the EditImage panel

        public virtual bool CanZoomIn
        {
            get
            {
                return false;
            }
        }
        public virtual bool CanZoomOut
        {
            get
            {
                return false;
            }
        }
        public virtual bool CanMoveLeft
        {
            get
            {
                return false;
            }
        }
        public virtual bool CanMoveRight
        {
            get
            {
                return false;
            }
        }
        public virtual bool CanMoveDown
        {
            get
            {
                return false;
            }
        }
        public virtual bool CanMoveUp
        {
            get
            {
                return false;
            }
        }
        public virtual void ZoomIn()
        {
        }
        public virtual void ZoomOut()
        {
        }
        public virtual void MoveDown()
        {
        }
        public virtual void MoveUp()
        {
        }
        public virtual void MoveLeft()
        {
        }
        public virtual void MoveRight()
        {
        }

        public virtual void AutoEnhanceButtonClicked()
        {
        }

        public virtual void EditButtonClicked()
        {
        }

        public virtual void RotateActiveImage()
        {
        }

        #endregion Methods/Properties for the EditImage panel

        public virtual void ChangeDevice()
        {
            if (_previewOnly) return;
            _currentItemBatch = null;
            State["SkipToThumbs"] = false;
            State["context-product-tally"] = _productItemTally;
            State.Remove("itembatch-information");
            State.Remove("ScrollerTopRow");
            Navigate("changedevice");
        }

        public bool ShouldPlayAudio
        {
            get
            {
                return _shouldPlayAudio;
            }
        }

        public bool ShouldPlayEditPanelAudio
        {
            get
            {
                return _shouldPlayEditPanel1Audio;
            }
            set
            {
                _shouldPlayEditPanel1Audio = value;
            }
        }

        /// <summary>
        /// Handler for the PreviewStart event
        /// </summary>
        public event FormBorderComposition2.PreviewStartHandler PreviewStart;

        /// <summary>
        /// Handler for the PreviewReady event
        /// </summary>
        public event FormBorderComposition2.PreviewReadyHandler PreviewReady;

        /// <summary>
        /// Raised when the editing session has completed.
        /// </summary>
        public event FormBorderComposition2.EditingDoneHandler EditingDoneEvent;

        /// <summary>
        /// Navigation event raised when Edit Picture is about to be navigated to.
        /// </summary>
        /// <remarks>
        /// This is done so that partners see this event, make sure that the current
        /// ItemBatchInformation is understood to be theirs to deal with, and if there
        /// is other session context they've stored that they have yet to make visible
        /// to their product's 'paths,' that they do so now (particularly any timers
        /// running and handling session context that they wish to preserve.)
        /// </remarks>
        public event FormBorderComposition2.NavigatingToEditHandler NavigatingToEditEvent;

        /// <summary>
        /// Called when the editing session has completed to allow for any closeout work.
        /// </summary>
        public virtual void EditingDone()
        {
            RaiseEditingDoneEvent();
        }

        public bool ShouldPlayEditPanel2Audio
        {
            get
            {
                return _shouldPlayEditPanel2Audio;
            }
            set
            {
                _shouldPlayEditPanel2Audio = value;
            }
        }

        public virtual bool QueryAddText()
        {
            if (this._previewOnly)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A client hook that lets the client know that the focus of this controller is currently
        /// being directed away from event handlers and other calls from the interface.  It signifies
        /// to the client that the client should use appearance to signal rendering activity and a lack
        /// of the ability to respond to calls into the controller object until before the event
        /// controllerReady is raised.
        /// </summary>
        public event EventHandler ControllerIsBusy;

        /// <summary>
        /// A client hook that lets the client know that the focus of this controller is currently
        /// being directed towards event handlers and other calls from the interface.  It signifies
        /// to the client that the client should clear its signal of rendering activity and any
        /// render-state restrictions on responding to calls into the controller object.
        /// </summary>
        public event EventHandler ControllerReady;

        /// <summary>
        /// Retrieves a string key indicating particular message text to use in conjunction with
        /// the client's use of this controller.
        /// </summary>
        /// <returns>
        /// A resource key, or null if no key applies or no message should be displayed.
        /// </returns>
        public virtual string MessageTextKey
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Provides the size for the area desired for a preview.
        /// </summary>
        public virtual Rectangle DesiredPreviewArea
        {
            get
            {
                // This is the size of the small, and first version of for this property, image that shows
                // in the upper left-hand corner of this form.
                return new Rectangle(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// Is the given coordinate in an image hole?
        /// </summary>
        /// <remarks>
        /// We need this so to let the client know whether they should just
        /// move selection as normal or to handle stuff themselves.
        /// </remarks>
        public virtual bool IsImageHoleClick(int x, int y)
        {
            return true;
        }

        /// <summary>
        /// Notify the controller that the user has performed a click on the client, but not on
        /// any image hole.
        /// </summary>
        /// <param name="x">The x coordinate of the click</param>
        /// <param name="y">The y coordinate of the click</param>
        /// <param name="needToNavigate">
        /// An output parameter which the implementing classes should set to true if they would
        /// like the client to call NavigateAfterNonImageHoleClick.
        /// </param>
        public virtual void HandleNonImageHoleClick(int x, int y, out bool needToNavigate)
        {
            needToNavigate = false;
        }

        /// <summary>
        /// An event that can be raised in a derived class.  This event handler gets called after the
        /// user has performed an HandleNonImageHoleClick and the implementing class set needToNavigate
        /// to true.  This function should call Navigate with a specific navigation.
        /// </summary>
        /// <param name="x">The x coordinate of the click</param>
        /// <param name="y">The y coordinate of the click</param>
        public virtual void NavigateAfterNonImageHoleClick(int x, int y)
        {
            throw new Exception("FormBorderCompositionController.NavigateAfterNonImageHoleClick should " +
                                "never be called.  Did a derive class override HandleNonImageHoleClick " +
                                "and forget to override this function?");
        }

        /// <summary>
        /// Is this product item a viseo source?
        /// </summary>
        public virtual bool IsVideoSource(int index)
        {
            bool returnValue = false;

            if (index < _currentItemBatch.Count)
            {
                IProductItem product = _currentItemBatch.GetProductItem(index, 0);
                if (product != null)
                {
                    if (product.InputSource.Source is VideoSource)
                    {
                        returnValue = true;
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Is frame extraction supported ..?
        /// </summary>
        public virtual bool IsVideoFrameExtractionSupported(int index)
        {
            bool returnValue = false;

            if (index < _currentItemBatch.Count)
            {
                IProductItem product = _currentItemBatch.GetProductItem(index, 0);
                if (product != null)
                {
                    IVideoSource videoSource = product.InputSource.Source as IVideoSource;
                    if (videoSource != null)
                    {
                        if (videoSource.FrameExtractionSupported == true)
                        {
                            returnValue = true;
                        }
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Are videos selectable
        /// </summary>
        public virtual bool IsVideoSelectable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Get the running time...
        /// </summary>
        /// <param name="index"></param>
        public virtual string VideoTime(int index)
        {
            string videoTime = "";
            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem product = _currentItemBatch.GetProductItem(index, 0);
                    if (product != null)
                    {
                        IVideoSource videoSource = product.InputSource.Source as IVideoSource;
                        if (videoSource != null)
                        {
                            if (videoSource.FrameExtractionSupported == true)
                            {
                                TimeSpan videoDuration = videoSource.Duration;
                                string time = String.Format("{0:00}:{1:00}:{2:00}", videoDuration.Hours, videoDuration.Minutes, videoDuration.Seconds);

                                videoTime = time;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.LogErr("VideoTime - exception : {0}\n{1}", e.Message, e.StackTrace);
            }

            return videoTime;
        }

        /// <summary>
        /// Get teh video file's format
        /// </summary>
        /// <param name="index"></param>
        protected virtual string VideoFormat(int index)
        {
            string videoTime = "";
            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem product = _currentItemBatch.GetProductItem(index, 0);
                    if (product != null)
                    {
                        if (product.InputSource.Source is VideoSource)
                        {
                            IVideoSource videoSource = product.InputSource.Source as IVideoSource;
                            if (videoSource != null)
                            {
                                videoTime = videoSource.Format;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.LogErr("There was a problem setting the video format...return an empty string {0}", e.ToString());
            }

            return videoTime;
        }

        /// <summary>
        /// Get the video file's codec
        /// </summary>
        /// <param name="index"></param>
        protected virtual string VideoCodec(int index)
        {
            string videoTime = "";
            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem product = _currentItemBatch.GetProductItem(index, 0);
                    if (product != null)
                    {
                        if (product.InputSource.Source is VideoSource)
                        {
                            IVideoSource videoSource = product.InputSource.Source as IVideoSource;
                            if (videoSource != null)
                            {
                                videoTime = videoSource.Codec;
                            }
                        }
                    }
                }
            }
            catch(Exception e)
            {
                Log.LogErr("There was a problem setting the video codec...return an empty string {0}", e.ToString());
            }

            return videoTime;
        }

        public virtual void ExtractVideoThumbnailClicked(int index)
        {
            if (_previewOnly) return;

            if (!IsVideoFrameExtractionSupported(index))
            {
                string format = VideoFormat(index);
                string codec = VideoCodec(index);
                string message = MediaSupport.Instance.GetTextStringSubst("FormVideoExtraction.UnSupportedVideoFormat", new string[] { format, codec });
                Log.LogWarn("Video format is unsupported: format - " + format + ", codec - " + codec + " .");

                KioskMessageBox kmdAlert = new KioskMessageBox();
                kmdAlert.TextColor = Color.White;
                kmdAlert.LabelDatabaseKeys = "Common.OK";
                kmdAlert.ButtonDatabaseKeys = "Dialog.Button.OK";
                kmdAlert.MessageDatabaseKey = message;
                ((DialogBaseForm)kmdAlert).BackgroundDatabaseKey = "Dialog.Background.Alert";
                kmdAlert.ShowDialog();
            }
            else
            {
                // Save the itembatch info in the session so we can restore the image set later.
                // Shut down the background thread.
                ShutdownBgThread();
                State["itembatch-information"] = _currentItemBatch;

                // Build an item batch holding only the selected item
                ItemBatchInformation singleItemInfo = new ItemBatchInformation(State, _currentItemBatch[index]);
                singleItemInfo.SelectedIndex = 0;

                // Save this session info; it is what is used to synthesize the 
                // ExtractVideo's initial state.
                State["context-itembatch-info"] = singleItemInfo;
                State["context-image-index"] = index;

                ExtractVideoNavigation();

                RaiseNavigatingToEditEvent();
                Navigate("extractVideo");
            }
        }

        #endregion Public methods and properties, including common standard service.

        #region Protected standard service implementation

        // These fields are protected so that they may be accessed by derived classes.
        protected bool _firstTime = true;
        protected string _actionNavigationValue = "continue";
        protected MIKE _mike;
        protected ItemBatchInformation _currentItemBatch;

        // These fields are 'private' and should be used only internally by this class, and
        // may be changed without warning to the caller.  It is intended that these members
        // should be accessed only from within this class.
        private LoggingHelper _eventLogger = null;
        private int _thumbsPerPage;
        private bool _shouldPlayAudio = true;
        private bool _shouldPlayEditPanel1Audio = true;
        private bool _shouldPlayEditPanel2Audio = true;

        #endregion Protected standard service implementation

        #region Protected preview-only implementation

        /// <summary>
        /// Line up the Preview shot for preview-only usage.
        /// </summary>
        protected bool _previewOnly = false;

        #endregion Protected preview-only implementation

        #region Protected utilities

        /// <summary>
        /// The client's logging source
        /// </summary>
        protected abstract string LoggingSource
        {
            get;
        }

        /// <summary>
        /// Handler to initialize client GUI when the client is first entered.
        /// </summary>
        /// <remarks>
        /// In order to keep from confusion between derived classes, only this
        /// and base class use this method to contact their handle event handler.
        /// </remarks>
        protected abstract void HandleEnteringForm();

        /// <summary>
        /// Procedure to initialize 'thumb square' of current image.
        /// </summary>
        /// <param name="xloc">x coordinate of the upper left corner of the rectangle </param>
        /// <param name="yloc">y coordinate of the upper left corner of the rectangle </param>
        /// <param name="imageWidth">Width of rectangle</param>
        /// <param name="imageHeight">Height of the rectangle</param>
        public abstract void ImageHoleSelected(double xloc, double yloc, double imageWidth, double imageHeight);

        /// <summary>
        /// Natural orientation of product; based on 'Portrait' and 'Landscape' attributes of product.
        /// </summary>
        public abstract OrientationEnum ProductOrientation
        {
            get;
        }

        /// <summary>
        /// Zero-based index of the image hole associated with the input image at the detail view.
        /// </summary>
        public abstract int ActiveImageHole
        {
            get;
        }

        /// <summary>
        /// The image hole at the current page, active for editing, is empty.
        /// </summary>
        /// <remarks>
        /// Informs the client of the owner's confirmation that the current page's image hole is empty.
        /// </remarks>
        public abstract bool ActiveImageHoleEmpty
        {
            get;
        }

        /// <summary>
        /// Associate any changed-input-image interfaces with the image hole at the detail view
        /// </summary>
        /// <param name="imageIndex">
        /// 0-based index of the ItemBatchInformation object with which to associate the active image hole
        /// </param>
        public abstract void ImageSelected(int imageIndex);

        /// <summary>
        /// Cause the active image hole (at the image detail view) to become empty.
        /// </summary>
        public abstract void RemoveActiveImage();

        /// <summary>
        /// Sets a particular size for preview images that will be generated.
        /// </summary>
        /// <remarks>
        /// This causes a signal for any outstanding preview request to be remade for the new size.
        /// </remarks>
        public abstract Size PreviewSize
        {
            set;
        }

        /// <summary>
        /// Does the pictures complete an image bundle?
        /// </summary>
        /// <remarks>
        /// Tells whether the owner thinkgs that the selected pictures 'complete' a full set for the
        /// image bundle category.
        /// </remarks>
        public abstract bool HasCreativeSet
        {
            get;
        }

        /// <summary>
        /// Are all image holes found to be filled ... ?
        /// </summary>
        public abstract bool AllImageHolesFilled
        {
            get;
        }

        /// <summary>
        /// Switch the item batch to the previous product.
        /// </summary>
        /// <returns>
        /// True if there was a previous product to switch to.
        /// </returns>
        public abstract bool PreviousProduct();

        /// <summary>
        /// Switch the item batch to the next product.
        /// </summary>
        /// <returns>
        /// True if there was a next product to switch to.
        /// </returns>
        public abstract bool NextProduct();

        /// <summary>
        /// Number of products in the ItemBatch instance.
        /// </summary>
        public abstract int NumberOfProducts
        {
            get;
        }

        /// <summary>
        /// Zero-based index of the active product in the ItemBatch instance.
        /// </summary>
        public abstract int ActiveProductIndex
        {
            get;
        }

        /// <summary>
        /// Cause the active image hole, if it has been removed, to be set to
        /// the closest empty image hole, starting with the previous index.
        /// </summary>
        public abstract void SetNextEmptyHole();

        /// <summary>
        /// Number of image holes in the visualization of the current product.
        /// </summary>
        public abstract int NumberOfImageHoles
        {
            get;
        }

        /// <summary>
        /// Find the 'rough' rectangular zone of a given image hole.
        /// </summary>
        /// <param name="holeIndex">Zero-based index of image hole in question</param>
        /// <remarks>
        /// Use this method to determine proximity of a click to an image hole.
        /// </remarks>
        public abstract Rectangle GetHoleRectangle(int holeIndex);

        /// <summary>
        /// Determines from this class whether this class will provide functionality
        /// for (and to) the Edit Panel.
        /// </summary>
        public abstract bool UseFormBorderCompositionEditPanel2
        {
            get;
        }

        /// <summary>
        /// Does removing a present picture from an image hole result in it having
        /// nothing in it?
        /// </summary>
        public abstract bool RemoveLeavesEmptyHole
        {
            get;
        }

        /// <summary>
        /// Indicates whether client should present Change Input button.
        /// </summary>
        public abstract bool ProvideChangeInputButton
        {
            get;
        }

        /// <summary>
        /// Indicates whether the client should present an Add Text button.
        /// </summary>
        public abstract bool ProvideAddTextButton
        {
            get;
        }

        /// <summary>
        /// Does the subclass think that inserting an image will replace an existing image?
        /// </summary>
        public abstract bool InsertingAnImageWouldReplaceAnExistingImage
        {
            get;
        }

        /// <summary>
        /// Must the client call RemoveActiveImage() programmatically before it calls ImageSelected()
        /// to deliver a change of input?
        /// </summary>
        public abstract bool NeedToCallRemoveActiveImageBeforeCallingImageSelected
        {
            get;
        }

        /// <summary>
        /// What dialog key should be shown as a result of a filled image hole?
        /// </summary>
        public abstract string NeedImagesDialogMessageKey
        {
            get;
        }

        /// <summary>
        /// Tells whether it is appropriate to show the Edit Image panel ... ?
        /// </summary>
        /// <remarks>
        /// The decision given might be from policy (admin settings) or from the context of the input (cannot support an auto-enhance,
        /// for example).
        /// </remarks>
        public abstract bool OkayToShowEditPanelNow
        {
            get;
        }

        #region Methods for the EditPicturePanel
        /// <summary>
        /// The current page in the EditPanel
        /// </summary>
        private int _editPicturePanelPage = -1;
        public int EditPicturePanelPage
        {
            get
            {
                return _editPicturePanelPage;
            }
            set
            {
                _editPicturePanelPage = value;
            }
        }

        /// <summary>
        /// Flag for whether to the EditLayoutPanel is visible.  Depending on the application
        /// the base class may or may not be able to set this value.
        /// </summary>
        private bool _editLayoutPanelVisible;
        public bool EditLayoutPanelVisible
        {
            get
            {
                return _editLayoutPanelVisible;
            }
            set
            {
                _editLayoutPanelVisible = value;
            }
        }
        #endregion Methods for the EditPicturePanel

        /// <summary>
        /// Mark product items unselectable.  The user should not be able to interact with
        /// video files in many scenarios.
        /// </summary>
        protected virtual void MarkVideoSourceProductsUnSelectable()
        {
            // Only process valid products! 
            // The failure to create a valid output exception tells the customer that something went wrong.
            for (int i = 0; i < _currentItemBatch.Count; i++)
            {
                IProductItem product = _currentItemBatch.GetProductItem(i, 0);
                if (product != null && product.ItemIsValidForOutput)
                {
                    if (product.InputSource.Source is VideoSource)
                    {
                        _currentItemBatch.MarkItemUnselectable(i);
                    }
                }
            }
        }

        /// <summary>
        /// A product item list with videos removed.
        /// </summary>
        public List<IProductItem> CurrentProductItems
        {
            get
            {
                return _currentProductItems;
            }
            set
            {
                _currentProductItems = value;
            }
        }

        protected List<IProductItem> _currentProductItems;

        /// <summary>
        /// A product item list with videos removed.
        /// </summary>
        protected virtual void CreateProductItemListWithoutVideo()
        {
            List<IProductItem> currentList = new List<IProductItem>();
            for (int i = 0; i < _currentItemBatch.Count; i++)
            {
                IProductItem productWithPossibleType = _currentItemBatch[i];
                currentList.Add(productWithPossibleType);
            }
            _currentProductItems = currentList;
        }

        /// <summary>
        /// Save the topIndex value of the thumbnail scroller.
        /// </summary>
        public int ScrollerTopRow
        {
            get
            {
                if (State["ScrollerTopRow"] != null)
                {
                    return (int)State["ScrollerTopRow"];
                }
                return -1;
            }
            set
            {
                State["ScrollerTopRow"] = value;
            }
        }

        private Hashtable _productItemTally = new Hashtable();

        protected int GetThumbnailQuantity(ProductItemIdentifier pii)
        {
            if (_previewOnly)
            {
                return 0;
            }
            Object o = _productItemTally[pii];
            if (o == null)
            {
                return 0;
            }
            return (int)o;
        }

        protected void SetThumbnailQuantity(int index, int qty)
        {
            if (_previewOnly)
            {
                return;
            }
            if (index < 0)
            {
                return;
            }
            int count = NumberOfThumbnails;
            if (index >= count)
            {
                return;
            }
            _productItemTally[_currentItemBatch[index].Identifier] = (qty > 0 ? qty : 0);
        }

        protected void SetThumbnailQuantity(ProductItemIdentifier pii, int qty)
        {
            if (_previewOnly)
            {
                return;
            }
            _productItemTally[pii] = (qty > 0 ? qty : 0);
        }

        /// <summary>
        /// Change the item quantity at the specified index
        /// </summary>
        /// <param name="index">Index to thumbnail image</param>
        /// <param name="delta">Amount to adjust current image quantity, (-/+ value)</param>
        protected void AdjustThumbnailQuantity(int index, int delta)
        {
            if (_previewOnly)
            {
                return;
            }
            if (index < 0)
            {
                return;
            }
            int count = NumberOfThumbnails;
            if (index >= count)
            {
                return;
            }
            Object o = _productItemTally[_currentItemBatch[index].Identifier];
            int tmp = (o != null ? (int)o : 0) + delta;
            _productItemTally[_currentItemBatch[index].Identifier] = (tmp > 0 ? tmp : 0);
        }

        /// <summary>
        /// Change the item quantity at the specified index
        /// </summary>
        /// <param name="pii">ProductItemIdentifier for the image.</param>
        /// <param name="delta">Amount to adjust current image quantity, (-/+ value)</param>
        protected void AdjustThumbnailQuantity(ProductItemIdentifier pii, int delta)
        {
            if (_previewOnly)
            {
                return;
            }
            Object o = _productItemTally[pii];
            int tmp = (o != null ? (int)o : 0) + delta;
            _productItemTally[pii] = (tmp > 0 ? tmp : 0);
        }

        /// <summary>
        /// Raise the NavigatingToEditEvent if possible.
        /// </summary>
        protected void RaiseNavigatingToEditEvent()
        {
            try
            {
                if (NavigatingToEditEvent != null)
                {
                    NavigatingToEditEvent();
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught in FormBorderCompositionController2.RaiseNavigatingToEditEvent: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Raise the PreviewStart event if possible
        /// <param name="imageHoleIndexes">An array of Image hole indexes to make the preview for.  In
        ///                                most implementations, this can be thought of as the indexes into
        ///                                the current ItemBatchInformation object that the controller
        ///                                knows about.  However, in the preview-only case, these
        ///                                the INTERNAL implementation determines the indexes to use.  
        ///                                You can pass null to tell the internal classes to make a
        ///                                decision based on the what is currently happening in the controller.</param>
        /// </summary>
        protected bool RaisePreviewStartEvent(int[] imageHoleIndexes)
        {
            try
            {
                if (PreviewStart != null)
                {
                    PreviewStart(imageHoleIndexes);
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught in FormBorderCompositionController2.RaisePreviewStartEvent: {0}", ex.ToString());
            }
            return true;
        }

        /// <summary>
        /// Raise the PreviewReady event if possible
        /// </summary>
        protected virtual bool RaisePreviewReadyEvent(Image img)
        {
            try
            {
                if (PreviewReady != null)
                {
                    PreviewReady(img);
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught in FormBorderCompositionController2.RaisePreviewReadyEvent: {0}", ex.ToString());
                if (img != null)
                {
                    img.Dispose();
                }
            }
            return true;
        }

        /// <summary>
        /// Raise the ControllerIsBusy event if possible
        /// </summary>
        protected virtual void RaiseControllerIsBusy()
        {
            if (ControllerIsBusy != null)
            {
                ControllerIsBusy(this, null);
            }
        }

        /// <summary>
        /// Raise the ControllerReady event if possible
        /// </summary>
        protected virtual void RaiseControllerReady()
        {
            if (ControllerReady != null)
            {
                ControllerReady(this, null);
            }
        }

        /// <summary>
        /// Raise the EditingDoneEvent event if possible.
        /// </summary>
        protected virtual void RaiseEditingDoneEvent()
        {
            if (EditingDoneEvent != null)
            {
                EditingDoneEvent();
            }
        }

        #region Preview request queuing

        public delegate void AsyncRequestHandler(AsyncRequest req);

        public abstract class AsyncRequest
        {
            /// <summary>
            /// Is the asynchronous request a vital request?
            /// </summary>
            public bool Essential
            {
                get
                {
                    return _essential;
                }
            }

            /// <summary>
            /// Execute the handling of the asynchronous request.
            /// </summary>
            public void HandleRequest()
            {
                if (_handler != null)
                {
                    _handler(this);
                    _handler = null;
                }
            }

            /// <summary>
            /// CTor
            /// </summary>
            protected AsyncRequest()
            {
            }

            /// <summary>
            /// Signals whether request is one where it is okay to ignore on a repeat
            /// request
            /// </summary>
            protected bool _essential = true;

            /// <summary>
            /// Handler that processes the request.  This handler processes
            /// only one time.  So if there is more than one reason to handle
            /// a particular kind of request, then you should instantiate
            /// a class for each executed request.
            /// </summary>
            protected AsyncRequestHandler _handler = null;
        }

        protected class PreviewRequest1 : AsyncRequest
        {
            public PreviewRequest1(FormBorderCompositionController2 controller)
            {
                _essential = false;
                _handler += new AsyncRequestHandler(controller.HandlePreviewRequest1);
                controller.QueuePreviewRequest(this);
            }
        }

        public class PreviewRequest2 : AsyncRequest
        {
            public PreviewRequest2(FormBorderCompositionController2 controller)
            {
                _essential = false;
                _handler += new AsyncRequestHandler(controller.HandlePreviewRequest2);
                controller.QueuePreviewRequest(this);
            }
        }

        public class BackgroundThreadControl
        {
            /// <summary>
            /// Signal to the asynchronous thread that it is time to 'go home'
            /// </summary>
            public bool Shutdown = false;
        }

        /// <summary>
        /// The queue of non-Preview asynchronous request operations
        /// that are waiting to play.
        /// 
        /// NOTE: Some requests can be either preview or non-preview,
        /// but are allowed to be joined to the _asyncPreviewRequest
        /// field only if they are the second type of generated request.
        /// </summary>
        private ArrayList _asyncQueue = null;

        /// <summary>
        /// The queue's request that will be
        /// played if the previous _asyncQueue value is null at the
        /// time this is evaluated.
        /// </summary>
        private FormBorderCompositionController2.AsyncRequest _asyncPreviewRequest = null;

        /// <summary>
        /// Lock for manipulating asynchronous preview request values safely.
        /// </summary>
        private object _asyncQueueLock = new object();

        /// <summary>
        /// Thread for controlling this controller object
        /// </summary>
        private Thread _asyncThread = null;

        /// <summary>
        /// Event signaling that the request queue should be checked
        /// </summary>
        private AutoResetEvent _checkAsyncQueue = new AutoResetEvent(false);

        /// <summary>
        /// Event signalling async thread is ready
        /// </summary>
        private AutoResetEvent _asyncThreadReady = new AutoResetEvent(false);

        /// <summary>
        /// Event for controlling the termination of the async thread
        /// </summary>
        /// <remarks>
        /// The class has a public bool that will also control termination
        /// of the background thread, but this member is basically an accessor
        /// for that value.
        /// </remarks>
        private BackgroundThreadControl _bgControl = null;

        /// <summary>
        /// Add this request to queue of asynchronous requests.
        /// </summary>
        /// <param name="req"></param>
        public void QueueRequest(AsyncRequest req)
        {
            if (req == null)
            {
                return;
            }
            if (_bgControl == null)
            {
                return;
            }
            if (_asyncQueue == null)
            {
                return;
            }

            lock (this._asyncQueueLock)
            {
                if (_asyncQueue == null)
                {
                    return;
                }
                _asyncQueue.Add(req);
                _checkAsyncQueue.Set();
            }
        }

        /// <summary>
        /// Queue up a preview request until the backgroudn thread catches up
        /// </summary>
        /// <param name="req">Request of the preview sort</param>
        /// <seealso cref="HandlePreviewRequest1">
        /// HandlePreviewRequest1 - raises RaisePreviewReadyEvent
        /// </seealso>
        /// <seealso cref="HandlePreviewRequest2">
        /// HandlePreviewRequest2 - raises RaisePreviewReadyEvent
        /// </seealso>
        public void QueuePreviewRequest(AsyncRequest req)
        {
            if (req == null)
            {
                return;
            }
            if (_bgControl == null)
            {
                return;
            }
            if (_asyncQueue == null)
            {
                return;
            }

            lock (this._asyncQueueLock)
            {
                if (_asyncQueue == null)
                {
                    return;
                }
                if (_asyncPreviewRequest == null || req is PreviewRequest2)
                {
                    // Set _asyncPreview request so it processes last request at same time or
                    // shortly after an 'Essential' request occurrs, if any, before or after.
                    _asyncPreviewRequest = req;
                }
                _checkAsyncQueue.Set();
            }
        }

        /// <summary>
        /// Begin the background process
        /// </summary>
        protected void StartBgThread()
        {
            if (_asyncThread != null)
            {
                return;
            }
            _asyncThread = new Thread(this.AsyncRequestThread);
            _asyncThread.ApartmentState = ApartmentState.STA;
            _asyncThread.IsBackground = true;
            _asyncThread.Name = "FormBorderCompositionController2Bg";
            _asyncThread.Start();
            _asyncThreadReady.WaitOne();
        }

        /// <summary>
        /// Tell the background process to terminate
        /// </summary>
        protected void ShutdownBgThread()
        {
            if (_asyncThread == null)
            {
                return;
            }

            // First block client such that whatever asynchronous operation
            // is current when this is called will be the last one executed.
            Thread thread = _asyncThread;
            _asyncThread = null;
            if (_bgControl != null)
            {
                _bgControl.Shutdown = true;
                _bgControl = null;
            }
            lock (_asyncQueueLock)
            {
                // After the lock occurs, queuing will still occur, but
                // no requests will be queued (this processing thread is
                // the only thread that uses _asyncRequest).
                _asyncQueue = null;
                _asyncPreviewRequest = null;
            }

            _checkAsyncQueue.Set();

            // Join to a couple of seconds wait
            if (!thread.Join(2000))
            {
                // Force thread to exit if it hasn't already
                Log.LogErr("Join to AsyncRequestThread failed. Aborting AsyncRequestThread.");
                thread.Abort();
            }
        }

        /// <summary>
        /// Tells whether this instance has been told to shut down its background thread.
        /// </summary>
        protected bool BgThreadHasBeenToldToShutdown
        {
            get
            {
                return _bgControl == null;
            }
        }

        /// <summary>
        /// Main handler for the background thread 'owned' by this class instance.
        /// </summary>
        private void AsyncRequestThread()
        {
            try
            {
                BackgroundThreadControl bgControl = new BackgroundThreadControl();
                _bgControl = bgControl;
                ArrayList asyncQueue = new ArrayList();
                _asyncQueue = asyncQueue;
                _asyncThreadReady.Set();
                while (!bgControl.Shutdown)
                {
                    // Suspend until time to run a request.
                    _checkAsyncQueue.WaitOne();

                    AsyncRequest req = null;
                    do
                    {
                        lock (_asyncQueueLock)
                        {
                            // Use this time to check for a request in the list.  If not in list, check preview.
                            if (asyncQueue.Count > 0)
                            {
                                req = (AsyncRequest)asyncQueue[0];
                                asyncQueue.RemoveAt(0);
                            }
                            else
                            {
                                req = _asyncPreviewRequest;
                                _asyncPreviewRequest = null;
                            }
                        }
                        if (req != null)
                        {
                            if (bgControl.Shutdown == false || req.Essential == true)
                            {
                                // Handle request - this is a blocking call for the whole asynchronous
                                //       event dispatch!
                                req.HandleRequest();
                            }
                        }
                    } while (req != null);
                }
            }
            catch (ThreadAbortException ex)
            {
                Log.LogErr("ThreadAbortException caught in FormBorderCompositionController2.AsyncRequestThread (main): {0}", ex.ToString());
                Thread.ResetAbort();
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught in FormBorderCompositionController2.AsyncRequestThread (main): {0}", ex.ToString());
            }
            finally
            {
                OnBgThreadCleanup();
            }
        }

        #endregion Preview request queuing

        #region Overridables

        protected virtual void OnBgThreadCleanup()
        {
        }

        protected abstract void HandlePreviewRequest1(AsyncRequest req);
        protected abstract void HandlePreviewRequest2(AsyncRequest req);

        #endregion Overridables

        #endregion Protected utilities

        #region Private utilites

        private object _thumbnailCacheLock = new object();
        private uint _thumbnailSize = 100;

        #endregion
    }
}
