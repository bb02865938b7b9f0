/*
 * Drives the web-app place-order progress screen: it waits for the shared downloader to fetch the
 * customer's files, then turns each downloaded file into an order product and puts the products in
 * the session shopping cart. DoBegin starts DownloadFiles. If a download is active,
 * OnDownloadProgress follows it and calls FinalizeOrder once the queue is done; otherwise
 * FinalizeOrder runs at once. Progress is one bar split into two halves, downloading and product
 * creation, mapped by GetComponentProgress. DoCancel sets a flag that the download and product
 * loops poll through CheckIsCanceled, which rolls back work and navigates "cancel". DoNavigate
 * lets only the first navigation through.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using System.Collections;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Http;
using Velneto.PM.Views.WebApp.Scripting;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.WebApp;
using Velneto.PM.ShoppingCart;

namespace Velneto.PM.Views.WebApp
{
	/// <summary>The controller class for the WebApp.FormPlaceOrder form.</summary>
	public class FormPlaceOrderController: KioskFormController, ICancelProgressController, IProgressController
    {
        /// <summary>
        /// Number of stages that split the 0–100 bar, so each stage gets 50 points.
        /// </summary>
        private const double _NUMBER_OF_COMPONENTS_SHARING_PROGRESS = 2;

        /// <summary>
        /// The numeric value is the stage's slot on the bar: GetComponentProgress subtracts 1 to
        /// get how many earlier halves come before it.
        /// </summary>
        protected enum ProgressComponent
        {
            Download = 1,
            CreateProducts = 2
        }

        /// <summary>
        /// Set by DoCancel and polled by CheckIsCanceled during downloading and product creation.
        /// </summary>
        protected bool _isCanceled = false;
        /// <summary>
        /// Set by DoCancel to navigate with the choice CheckIsCanceled passes ("cancel").
        /// </summary>
        protected Action<string> _postCancelCompleteHandler = null;


        /// <summary>
        /// The event can be raised to update progress.
        /// </summary>
        private event Velneto.PM.CommonForms.ProgressHandler _onProgress;

        /// <summary>
        /// The event can be raised to report system failures.
        /// </summary>
        private event ProgressFailureHandler _onProgressFailure;

        /// <summary>
        /// The event can be raised to restart the progess from the beginning.
        /// </summary>
        private event ProgressRestartHandler _onProgressRestart;

        /// <summary>
        /// The event can be raised to update progress.
        /// </summary>
        public event Velneto.PM.CommonForms.ProgressHandler OnProgress
        {
            add { _onProgress += value; }
            remove { _onProgress -= value; }
        }

        /// <summary>
        /// The event can be raised to report system failures.
        /// </summary>
        public event ProgressFailureHandler OnProgressFailure
        {
            add { _onProgressFailure += value; }
            remove { _onProgressFailure -= value; }
        }

        /// <summary>
        /// The event can be raised to restart the progess from the beginning.
        /// </summary>
        public event ProgressRestartHandler OnProgressRestart
        {
            add { _onProgressRestart += value; }
            remove { _onProgressRestart -= value; }
        }

        /// <summary>This method is used to raise the event to update progress. </summary>
        /// <param name="percentDone">The percentage completed.</param>
        protected void RaiseOnProgress(int percentDone)
        {
            // Logged before the null check, so values are recorded even with no subscribers.
            Log.LogDebug("RaiseOnProgress - percent done:{0}", percentDone);

            if (_onProgress == null)
                return;

            // Each handler is called on its own so one that throws is logged and the rest still
            // get the update.
            foreach (Velneto.PM.CommonForms.ProgressHandler d in _onProgress.GetInvocationList())
            {
                try
                {
                    d(this, new Velneto.PM.CommonForms.ProgressEventArgs(percentDone));
                }
                catch (Exception e)
                {
                    Log.LogErr("RaiseOnProgress - handler threw an exception. " + e.ToString());
                }
            }
        }

        protected void RaiseOnProgressFailure(string tagPart, string failedFileNames)
        {
            if (_onProgressFailure == null)
                return;

            // Same per-handler isolation as RaiseOnProgress.
            foreach (ProgressFailureHandler d in _onProgressFailure.GetInvocationList())
            {
                try
                {
                    d(this, new ProgressFailureArgs(tagPart, failedFileNames));
                }
                catch (Exception e)
                {
                    Log.LogErr("RaiseOnProgress - handler threw an exception. " + e.ToString());
                }
            }
        }

        protected void RaiseOnProgressRestart()
        {
            if (_onProgressRestart == null)
                return;

            // Same per-handler isolation as RaiseOnProgress.
            foreach (ProgressRestartHandler d in _onProgressRestart.GetInvocationList())
            {
                try
                {
                    d(this, EventArgs.Empty);
                }
                catch (Exception e)
                {
                    Log.LogErr("RaiseOnProgressRestart - handler threw an exception. " + e.ToString());
                }
            }
        }

        /// <summary>Called when the view is getting ready to display
        /// and is letting the controller change certain settings
        /// for the view.</summary>
        /// <param name="settings">The relevant view settings.</param>
        public void SetViewSettings(ViewSettings settings)
        {
        }

        /// <summary>Called when the view is displayed to initialize its contents.
        /// Returns the result - whether or not to replace the view.</summary>
        public ViewChange InitializeKioskFormView()
        {
            return ViewChange.ReplaceMe;
        }

        /// <summary>Method called at the start of the event processing.</summary>
        public void DoBegin()
        {
            // Parallel.Invoke returns only after DownloadFiles finishes, which includes
            // FinalizeOrder when no download is active.
            Parallel.Invoke(() => DownloadFiles());
        }

        /// <summary>Method called at the end of the event processing when
        /// the event can complete successfully.</summary>
        /// <param name="bFailure">The processing failed if true.</param>
        public void DoEnd(bool bFailure)
        {
            // Navigation goes through DoNavigate, so it is ignored if a cancel has already
            // navigated.
            DoNavigate("continue");
        }

        /// <summary>Method called when a cancel operation is cancel aborted and complete.</summary>
        public void DoCancel()
        {
            // The handler is assigned before the flag is raised, so CheckIsCanceled, which tests
            // the flag first, has a handler to call.
            _postCancelCompleteHandler = (string navChoice) => DoNavigate(navChoice);
            _isCanceled = true;
        }

        /// <summary>Property to determine the progress context.</summary>
        /// <value>The "progress context" string.</value>
        public string ProgressContext
        {
            get { return "WebApp.FormPlaceOrder"; }
        }

        /// <summary>Gets the value for the show failure.</summary>
        /// <returns>true if the show failure is true else false.</returns>
        public bool ShowFailure()
        {
            return true;
        }

        /// <summary>Gets the value for the show message.</summary>
        /// <returns>true if the show message is true else false.</returns>
        public bool ShowMessage()
        {
            return true;
        }

        /// <summary>Gets the value for whether the progress bar should be shown</summary>
        public bool ShowProgressBar()
        {
            return true;
        }

        /// <summary>The constructor method of the FormPlaceOrderController controller.</summary>
        /// <param name="navigator">The relevant navigator.</param>
        public FormPlaceOrderController(Navigator navigator)
            : base(navigator)
        {
        }

        #region Protected Members
        private Velneto.RetailPlatform.Logging.ILoggingHelper _log;
        protected Velneto.RetailPlatform.Logging.ILoggingHelper Log
        {
            get
            {
                // Created on first use and reused after that.
                if (_log == null)
                {
                    _log = new Velneto.RetailPlatform.Logging.LoggingHelper("WebApp.FormPlaceOrderController");
                }

                return _log;
            }
        }

        private Velneto.RetailPlatform.Analytics.IAnalytics Analytics
        {
            get
            {
                // Null when the task state holds no analytics object; the "as" cast also gives
                // null for an object of another type.
                if (!State.Contains("Analytics_Object"))
                    return null;

                return State["Analytics_Object"] as Velneto.RetailPlatform.Analytics.IAnalytics;
            }
        }

        protected virtual string AnalyticsAppID
        {
            get
            {
                string appId = "web_app";

                if (State.Contains("WebApp.Application"))
                {
                    appId = State["WebApp.Application"] as string;
                    // A missing, empty or whitespace-only application value falls back to
                    // "web_app".
                    appId = !string.IsNullOrWhiteSpace(appId) ? appId : "web_app";
                }

                return appId;
            }
        }

        protected Velneto.RetailPlatform.Http.IDownloadFile Downloader
        {
            get
            {
                Velneto.RetailPlatform.Http.IDownloadFile downloader = null;

                // Null when the state has no downloader under this key; ViewBeingRemoved deletes
                // the key when leaving the view.
                if (State.Contains("_STATE_KEY_DOWNLOADER"))
                {
                    downloader = State["_STATE_KEY_DOWNLOADER"] as Velneto.RetailPlatform.Http.IDownloadFile;
                }

                return downloader;
            }
        }

        /// <summary>
        /// Returns false at once when not canceled. Otherwise it runs the caller's rollback
        /// callback, then the navigation handler with "cancel", and returns true so the caller
        /// stops. The handler goes through DoNavigate, so repeated checks after a cancel navigate
        /// only once.
        /// </summary>
        protected virtual bool CheckIsCanceled(Action isCanceledSyncCallback)
        {
            if (!_isCanceled)
                return false;

            if(isCanceledSyncCallback != null)
                isCanceledSyncCallback();
            
            if (_postCancelCompleteHandler != null)
                _postCancelCompleteHandler("cancel");

            return true;
        }

        /// <summary>
        /// Marks a stage as finished, capped at 99 so that only the end of FinalizeOrder reports
        /// 100. Download gives 50; CreateProducts gives 100, which is reported as 99.
        /// </summary>
        protected virtual void RaiseComponentCompleteProgress(ProgressComponent progComponent)
        {
            int componentProg = GetComponentProgress(100, progComponent);
            RaiseOnProgress(componentProg < 100 ? componentProg : 99);
        }

        /// <summary>
        /// Maps a 0–100 stage percentage to the whole bar: slot offset plus half the percentage.
        /// Download at 75% gives 0 + 37.5, which rounds to 38. CreateProducts at 25% gives 50 +
        /// 12.5 = 62.5, which Math.Round's default to-even rule makes 62.
        /// </summary>
        protected virtual int GetComponentProgress(double progress, ProgressComponent progComponent)
        {
            double singleComponentBarSize = 100.0 / _NUMBER_OF_COMPONENTS_SHARING_PROGRESS;
            double onComponentProgress = progress * singleComponentBarSize / 100.0;

            return Convert.ToInt32(Math.Round(singleComponentBarSize * ((int)progComponent - 1) + onComponentProgress));
        }

        protected virtual void DownloadFiles()
        {
            // With an active download, the rest of the flow goes on in OnDownloadProgress;
            // otherwise the download half is marked done and products are built at once.
            if (Downloader.IsActive)
            {
                Downloader.DownloadProgress += OnDownloadProgress;
            }
            else
            {
                RaiseComponentCompleteProgress(ProgressComponent.Download);
                FinalizeOrder();
            }
        }

        protected virtual void OnDownloadProgress(object sender, Velneto.RetailPlatform.Http.DownloadProgressEventArgs e)
        {
            Log.LogDebug("OnDownloadProgress - fprog:{0}, ftotal:{1}, qprog:{2}, qtotal:{3}{4}{5}", e.FileProgress, e.FileTotal, e.QueueProgress, e.QueueTotal, Environment.NewLine, e.RemoteFile.FileName);

            // On cancel, the download is aborted only once, even though progress events may keep
            // arriving; _isDownloadAborted records that.
            bool result = CheckIsCanceled(()=> 
            {
                if (!_isDownloadAborted)
                    Downloader.Abort();

                _isDownloadAborted = true;
            });

           if (result)
               return;

            // Both the queue and the current file have reached their totals, so the last file has
            // finished.
            if (e.QueueProgress == e.QueueTotal && e.FileProgress == e.FileTotal)
            {
                Log.LogDebug("OnDownloadProgress - all files downloaded.");
                // Unsubscribing before finalizing keeps later events from starting the
                // finalization again.
                Downloader.DownloadProgress -= OnDownloadProgress;
                RaiseComponentCompleteProgress(ProgressComponent.Download);

                // Runs FinalizeOrder and waits for it inside this progress callback.
                Parallel.Invoke(FinalizeOrder);
            }
            else
            {
                // Only the queue count drives the bar. 3 of 4 files gives 75%, which maps to 38
                // overall.
                double progress = (double)e.QueueProgress / (double)e.QueueTotal * 100;
                int componentProg = GetComponentProgress(progress, ProgressComponent.Download);
                RaiseOnProgress(componentProg < 100 ? componentProg : 99);
            }
        }

        protected virtual void FinalizeOrder()
        {
            var _cart = State["WebApp.ShoppingCart"] as IJavascriptCart;
            var session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(State.TaskId);
            var mike = (MIKE)session.GetBusinessObject("mike");
            mike.CleanupOrderFilesOverride = false;

            ProductInfo prodInfo = null;
            ConversionChecker conversionChecker = new ConversionChecker();
            ConversionErrorType conversionError = ConversionErrorType.NoConversionError;
            bool result = false;
            var productsToAdd = new List<IProductInfo>();
            // Each cart product is processed in turn. Any failed step logs the reason and skips
            // that product only, leaving the rest of the order intact.
            for (int i = 0; i < _cart.Products.Count; i++)
            {
                // Polled once per product. A cancel stops the loop before anything is put into the
                // shopping cart.
                result = CheckIsCanceled(null);
                if (result)
                    break;

                IJavascriptProduct p = _cart.Products[i];

                // Matches the product to its downloaded file by comparing the remote file's State
                // with the product ID.
                var file = Downloader.Files.Cast<IRemoteFile<int>>().FirstOrDefault(x => x.State == p.ID);
                if (file == null)
                {
                    Log.LogErr("FinalizeOrder - failed to find a remote file with id '{0}'. This file will not be added to the order.", p.ID);
                    continue;
                }

                if (file.Status != RemoteFileStatus.Downloaded)
                {
                    Log.LogErr("FinalizeOrder - remote file '{0}' with id '{1}' failed to download with status '{2}'. This file will not be added to the order.", file.Url, p.ID, file.Status);
                    continue;
                }

                prodInfo = p.Product;
                // Media types come from the comma-separated "media-type" state value, or default
                // to thermal. With no setup data, the product is skipped.
                bool hasDest = SetProductDestinationAttributes(prodInfo, State.Contains("media-type") ? ((string)State["media-type"]).Split(',') : new string[] { "thermal" });
                if (!hasDest)
                    continue;

                // The file goes through a chain of wrappers, source, then image edits, then
                // product edits. Each is added to the order in turn, and each must convert without
                // error before the next is built.
                var source = new FileImageSource(file.FileName);
                source.MediaObj = new Velneto.RetailPlatform.Input.InputMedia();
                
                source.AddObjectToOrder(_cart.Order, prodInfo.ProductBO, conversionChecker, out conversionError);

                if (conversionError != ConversionErrorType.NoConversionError)
                {
                    Log.LogErr("FinalizeOrder - file '{0}' with product id '{1}' resulted in FileImageSource conversion error '{2}'. This file will not be added to the order.", file.FileName, p.OutputID, conversionError);
                    continue;
                }

                var edits = new ImageEdits(source);
                edits.AddObjectToOrder(_cart.Order, prodInfo.ProductBO, conversionChecker, out conversionError);
                
                if (conversionError != ConversionErrorType.NoConversionError)
                {
                    Log.LogErr("FinalizeOrder - file '{0}' with product id '{1}' resulted in ImageEdits conversion error '{2}'. This file will not be added to the order.", file.FileName, p.OutputID, conversionError);
                    continue;
                }

                var prodEdits = new ProductEdits(edits);
                var obj = prodEdits.AddProductInputToOrder(_cart.Order, prodInfo.ProductBO, conversionChecker, out conversionError);
                
                if (conversionError != ConversionErrorType.NoConversionError)
                {
                    Log.LogErr("FinalizeOrder - file '{0}' with product id '{1}' resulted in ProductEdits conversion error '{2}'. This file will not be added to the order.", file.FileName, p.OutputID, conversionError);
                    continue;
                }

                obj.Update();

                // The product edits are attached as the product's input only after they have been
                // added to the order.
                if (!prodInfo.AddInput(prodEdits))
                {
                    Log.LogErr("FinalizeOrder - file '{0}' with product id '{1}' ProductEdits could not be added to the product. This file will not be added to the order.", file.FileName, p.OutputID);
                    continue;
                }

                // Creator falls back to a fixed placeholder when the task state has no client id.
                prodInfo.SetAttribute("creatorid", State.Contains("WebApp.ClientID") ? State["WebApp.ClientID"] as string : "unknown-webapp-client-id");
                prodInfo.NumberOfCopies = p.Quantity;
                prodInfo.ApplyDefaultCrop(0, false);
                prodInfo.AddObjectToOrder(_cart.Order, prodInfo.ProductBO, conversionChecker, out conversionError);

                if (conversionError != ConversionErrorType.NoConversionError)
                {
                    Log.LogErr("FinalizeOrder - file '{0}' resulted in ProductInfo conversion error '{1}'. This file will not be added to the order.", file.FileName, conversionError);
                    continue;
                }

                prodInfo.ProductBO.Update(false);

                productsToAdd.Add(prodInfo);

                // Progress is only raised for products that make it through every step. The second
                // of 4 products gives 50%, which maps to 75 overall.
                double progress = ((double)(i + 1) / (double)_cart.Products.Count) * 100;
                int componentProg = GetComponentProgress(progress, ProgressComponent.CreateProducts);
                RaiseOnProgress(componentProg < 100 ? componentProg : 99);
            }

            // Canceled inside the loop: return without touching the cart, since CheckIsCanceled
            // has already navigated.
            if (result)
                return;

            // Products are added to the session cart together, only after all of them have been
            // built.
            var kCart = session.GetBusinessObject("shopping-cart") as KpkShoppingCart;
            foreach (IProductInfo info in productsToAdd)
            {
                kCart.AddProduct(info);
            }

            // A cancel that arrived while adding removes exactly the products just added, so the
            // cart is left as it was.
            result = CheckIsCanceled(() =>
            {
                foreach (IProductInfo info in productsToAdd)
                {
                    kCart.RemoveProduct(info);
                }
            });

            if (result)
                return;

            // The only place 100 is reported, and only when nothing was canceled.
            RaiseOnProgress(100);
        }

        /// <summary>
        /// Asks product setup for the best data for this product's tag and the given media types,
        /// preferring thermal with no surface preference. Returns false when none exists. On
        /// success it stores the destination, the service level and, if present, the media surface
        /// on the product.
        /// </summary>
        protected virtual bool SetProductDestinationAttributes(IProductInfo product, IEnumerable<string> mediaTypes)
        {
            Log.LogDebug("SetProductDestinationAttributes - enter. product={0}, mediaTypes=[{1}]", product.ProductTag, string.Join(",", mediaTypes));

            var productSetup = new RpProductSetup();
            productSetup.MediaTypes = mediaTypes;
            productSetup.PreferredMediaType = "thermal";
            productSetup.PreferredSurfaceType = Velneto.RetailPlatform.BusinessObjects.CCLCOMDefs.tagMediaSurface.UNDEFINED;
            RpProductSetup.ProductSetupData d = productSetup.GetMostImmediateProductData(product.ProductTag);
            if (d == null)
            {
                Log.LogWarn("SetProductDestinationAttributes - no product setup data was found for product={0}, mediaTypes=[{1}]. This product will not be fulfilled.", product.ProductTag, string.Join(",", mediaTypes));
                return false;
            }

            product.ProductDestinationTag = d.Destination;
            
            if(d.Surface != null)
                product.SetAttribute("mediasurface", d.Surface.Value);

            product.SetAttribute("serviceLevel", d.ServiceLevel);

            return true;
        }

        /// <summary>
        /// Only the first navigation goes through: a cancel and DoEnd can both ask to navigate, and
        /// repeated cancel checks each call the handler.
        /// </summary>
        protected virtual void DoNavigate(string navChoice)
        {
            if (_isNavigated)
            {
                Log.LogWarn("DoNavigate - a navigation request was made to this controller but it has already navigated. Ignoring navigation request to '{0}'.", navChoice);
                return;
            }

            _isNavigated = true;

            // Clears view state before navigating away.
            ViewBeingRemoved();

            Navigate(navChoice);
        }

        protected virtual void ViewBeingRemoved()
        {
            State.Remove("_STATE_KEY_DOWNLOADER");
        }

        /// <summary>
        /// Set once the downloader has been aborted after a cancel.
        /// </summary>
        private bool _isDownloadAborted = false;
        private bool _isNavigated = false;

        /// <summary>
        /// Conversion checker that never reports a cancellation; canceling is handled between
        /// products by CheckIsCanceled instead.
        /// </summary>
        private class ConversionChecker : ICheckConversionCancellation
        {
            public void AboutToCheckForCancel(string boType, string identifyingInfo)
            {
            }

            public bool ConversionCancelled
            {
                get { return false; }
            }
        }

        #endregion
    }
}
