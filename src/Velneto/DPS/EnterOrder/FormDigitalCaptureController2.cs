/*
 * Drives a progress screen that prepares a digital order's images and turns its shopping cart into
 * a converted order. DoBegin reads the order object, the cart and the image sources from the
 * shared State dictionary. For project-file input it builds the cart on a separate thread while a
 * timer posts placeholder progress. Otherwise it starts an asynchronous copier, whose progress
 * callbacks raise OnProgress and, at 100%, fill or convert the cart. On a kiosk, a worker queue
 * helper sends conversion results and cancellations, and incoming OrderCancelled messages are
 * matched against the current order and the orders being converted; DoCancel and DoEnd tear down
 * and navigate once.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.DPS.AppObjects;
using BusinessObjects = Velneto.RetailPlatform.BusinessObjects;
using Input = Velneto.RetailPlatform.Input;
using Imaging = Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.DPS.CommonForms;  
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Media = Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.RPMonitorWorker;
using Velneto.RetailPlatform.MultiheadHelper;

namespace Velneto.DPS.EnterOrder
{
	/// <summary>
	/// Summary description for FormDigitalCaptureController.
	/// </summary>
	public class FormDigitalCaptureController2 : FormFilmCaptureProgressController, IProgressController, ICancelProgressController, ShoppingCartConversionHelper.IConversionOwner
	{
		#region Constants

		private const string _LOGGING_CLASS = "FormDigitalCaptureController";
		private const string _LOGGING_SOURCE = "DPSCaptureProgress";
		private const string _NAVIGATION_IMAGES_CAPTURED = "continue";
		private const string _NAVIGATION_CANCEL = "cancel";
		private const string _NAVIGATION_COPY_ERROR = "copyError";
		private const int _COMPONENTS_SHARING_PROGRESS_BAR = 1;
		private const string _cZaldanoVirtualProduct = "DigitalProject";
		private const string orderAttribOriginator = "originatingclient";

		#endregion Constants

		#region Private Members

		private bool _cancelled;
		private bool _thisformvalid;
		private SourceAsyncCopy2 _copier2;
		private Velneto.RetailPlatform.ShoppingCart.IShoppingCart _currentCart;
		private BusinessObjects.IBusinessObj _currentOrderBO;
		/// <summary>
		/// Last reported percentage; writes go through LastProgress so the lock and the
		/// no-going-back rule apply.
		/// </summary>
		private int _lastProgressPercent;
		/// <summary>
		/// Guards _cancelled and _lastProgressPercent, which are touched from the copier, timer and
		/// conversion threads as well as the UI flow.
		/// </summary>
		private object _lockDataMembers;
		private LoggingHelper _logger;
		/// <summary>
		/// Pending navigation outcome ("continue", "cancel" or "copyError"); DoEnd consumes it and
		/// clears it.
		/// </summary>
		private string _navigateValue;
		private Input.ISource[] _sources;
		private Velneto.RetailPlatform.RalteVan.RalteVan _ralteVan;
		/// <summary>
		/// Only non-null while a project-file order is being built; its presence also lets
		/// LastProgress move backwards so the placeholder progress can wrap.
		/// </summary>
		private System.Threading.Timer _progressTimer;

		#endregion Private Members

		#region Constructor

		public FormDigitalCaptureController2(Navigator navigator) : base(navigator)
		{
			_lockDataMembers = new object();
			_navigateValue = null;
			// Defaults to Warning; a "DPSLogLevels" entry for this source overrides it, parsed
			// case-insensitively, and an unknown name makes Enum.Parse throw out of the
			// constructor.
			EventSeverity logLevel = EventSeverity.Warning;
			if (Cfg.ValueExists("DPSLogLevels", _LOGGING_SOURCE))
			{
				string sLevel = Cfg.GetString("DPSLogLevels", _LOGGING_SOURCE);
				logLevel = (EventSeverity)Enum.Parse(typeof(EventSeverity), sLevel, true);
			}
			_logger = new LoggingHelper(_LOGGING_SOURCE, logLevel);

			// If we detect that this device is a kiosk we will need to create a
			// queue item connection to listen for worker messages.
			if (RunningOnKiosk && null != _queueHelper)
			{
				// Dispose of the _queueHelper.
				if (null != _queueHelper)
					((IDisposable)_queueHelper).Dispose();
				// On a kiosk any inherited queue helper is dropped here, and DoBegin creates a
				// fresh one bound to this controller.
				_queueHelper = null;
				_logger.LogWarn("ctor: deleted a queue helper, will create one when the DoBegin() method is invoked");
			}
		}

		#endregion Constructor

		#region Events

        #region On Progress
        /// <summary>
        /// On Progress delegate.
        /// </summary>
        public event ProgressHandler OnProgress;
        #endregion On Progress

        #region On Progress Failure
        /// <summary>
        /// On Progress Failure delegate.
        /// </summary>
        public event ProgressFailureHandler OnProgressFailure;
		#endregion On Progress Failure
        #region On Progress Restart
        /// <summary>
        /// On Progress Restart delegate.
        /// </summary>
        public event ProgressRestartHandler OnProgressRestart;
		#endregion On Progress Restart

        /// <summary>
        /// On Delete Order delegate.
        /// </summary>
        public event DeleteOrderHandler OnDeleteOrder;

		#endregion Events

		#region Private Methods

		private void _copier2_OnFileCopied(object sender,  FileCopiedEventArgs e)
		{
			// _cancelled is set by DoCancel while the copier may still be running; checking it
			// under the lock stops late callbacks from touching the cart or raising progress after
			// a cancel.
			lock (_lockDataMembers)
			{
				if (_cancelled)
				{
					return;
				}
			}

			// Cart work runs once copying reaches 100%, so every image source is in place before
			// products are added or conversion starts.
			if (100 <= e.PercentProgress)
			{
				try
				{
					// Simple mode fills the cart on this thread, using biometric ID products or
					// the regular ones, and writes the cart back to State under its per-order key;
					// with no sources in State the cart is stored unchanged.
					if( SimpleModeHelper.Instance.SimpleModeOn )
					{					
						ShoppingCartHelper scHelper = new ShoppingCartHelper(this.State);						
						object[] sources = this.GetSourcesFromState();

						if (IDPhotoHelper.Instance.BiometricIDEnabled)
						{
							if(sources != null)
							{
								scHelper.AddImageSources(sources);
								scHelper.FillCartWithBiometricIDProducts(ref _currentCart);
							}
						}
						else
						{							
							if(sources != null)
							{
								scHelper.AddImageSources(sources);
								scHelper.FillCartWithProducts(ref _currentCart);
							}
						}

						string strKey = "scOrderEntryShoppingCart_" + _currentOrderId.ToString();
						this.State[strKey] = _currentCart;
					}
					else
					{
						// Outside simple mode, conversion runs on a below-normal-priority thread
						// built from a helper that carries the sources; CartConvertComplete is
						// called when it finishes.
						ShoppingCartConversionHelper helper = CreateConversionHelper(true);
					
						Thread convertThread = new Thread(new ThreadStart(helper.UpdateAndConvertShoppingCart));
						convertThread.Name = "DigitalInputCartConversion";
						convertThread.Priority = ThreadPriority.BelowNormal;
						convertThread.Start();
					}
				}
				catch (Exception exp)
				{
					_logger.LogErr("Exception occurred while filling the shopping cart. {0}", exp.ToString());
				}
			}

			try
			{
				// Raised on every callback, including the 100% one, so the view updates even if
				// cart filling failed and was only logged.
				RaiseProgressEvent(this, e.PercentProgress);
			}
			catch (Exception exc)
			{
				// Firing this progress event seems to sometimes cause a crash.
				_logger.LogErr(_LOGGING_CLASS + " . _copier2_OnFileCopied --> " + 
					String.Format("Caught exception raising progress event.\nMessage: {0}", 
					exc.Message));
			}
		}

		private void _copier2_OnFileCopyFailed(object sender, FileCopyFailedEventArgs e)
		{
			// A copy failure ends the controller at once with the copy-error navigation; DoEnd
			// stops the copier and clears the sources.
			_navigateValue = _NAVIGATION_COPY_ERROR;
			DoEnd(false);
		}

		private void CartConvertComplete(ShoppingCartConversionHelper helper, ShoppingCartConversionHelper.ConversionResult result)
		{
			//unsubscribe event handler
			helper.OnConversionComplete -= new ConversionCompleteHandler(CartConvertComplete);
            if (null != _ralteVan)
            {
                _ralteVan.PostConvert(_currentOrderId, _currentCart);
            }
			Velneto.RetailPlatform.RPMonitorWorker.RPMonitorWorker.CoWorkerMessage msg = 0;
			bool bSendMessage = false;
			// Complete_NoErrors and Complete_WithSustainedErrors both tell the worker the order is
			// ready, Complete_WithErrors reports an error, and any other result sends nothing.
			switch (result)
			{
				case ShoppingCartConversionHelper.ConversionResult.Complete_NoErrors:
					bSendMessage = true;
					msg = Velneto.RetailPlatform.RPMonitorWorker.RPMonitorWorker.CoWorkerMessage.OrderReady;
					break;
				case ShoppingCartConversionHelper.ConversionResult.Complete_WithErrors:
					bSendMessage = true;
					msg = Velneto.RetailPlatform.RPMonitorWorker.RPMonitorWorker.CoWorkerMessage.OrderError;
					break;
				case ShoppingCartConversionHelper.ConversionResult.Complete_WithSustainedErrors:
					bSendMessage = true;
					msg = Velneto.RetailPlatform.RPMonitorWorker.RPMonitorWorker.CoWorkerMessage.OrderReady;
					break;
			}

			// The order id comes from the helper, not from _currentOrderId, which DoBegin may have
			// reset for a later order.
			int nOrderId = helper.OrderID;
			if (bSendMessage)
			{
				try
				{
					_queueHelper.SendMessageToWorker(nOrderId, msg);
				}
				catch (Exception e)
				{
					_logger.LogErr(_LOGGING_CLASS + " . CartConvertComplete --> " +
						string.Format("Caught exception sending message to worker.\nOrder ID: {0}\nMessage: {1}\nException: {2}", nOrderId.ToString(), msg.ToString(), e.Message));
				}
			}
		}

		private ShoppingCartConversionHelper CreateConversionHelper(bool bAddSources)
		{
			// The helper gets the current cart and order object; callers must have run DoBegin so
			// these fields are set.
			ShoppingCartConversionHelper helper = new ShoppingCartConversionHelper(this, this.State);
			helper.Log = _logger;
			helper.Cart = _currentCart;
			helper.OrderBO = _currentOrderBO;
			if (bAddSources)
			{
				object oTemp;
				this.GetObjectFromState("arylstImageSources", out oTemp);
				if (null == oTemp)
				{
					// Only the copy path asks for sources, and a missing list throws;
					// _copier2_OnFileCopied catches and logs it.
					throw new Exception("arylstImageSources in State is null!");
				}
                ArrayList ary = (ArrayList)oTemp;
				// The array keeps the list's length; entries that are neither ImageSource nor
				// ImageEdits stay null at their index, e.g. a 3-item list with one other object
				// gives {src, null, edits}.
				object[] sources = new object[ary.Count];
				for (int i = 0; i < ary.Count; i++)
				{
					if ((ary[i] is Velneto.RetailPlatform.Imaging.ImageObjects.ImageSource) ||
						(ary[i] is Velneto.RetailPlatform.Imaging.ImageObjects.ImageEdits))
						sources[i] = ary[i];
				}
				helper.Sources = sources;
			}
			helper.OnConversionComplete += new ConversionCompleteHandler(CartConvertComplete);
			return helper;
		}
        /// <summary>
        /// The delegate itself is passed as AsyncState so it can be ended here; EndInvoke rethrows
        /// any exception from the handler, and that exception is logged.
        /// </summary>
        private void DeleteOrderHandlerAsyncCallback(IAsyncResult result)
		{
			try
			{
				Velneto.DPS.AppObjects.DeleteOrderHandler	del = (Velneto.DPS.AppObjects.DeleteOrderHandler)result.AsyncState;
				del.EndInvoke(result);
			}
			catch (Exception e)
			{
				_logger.LogErr(_LOGGING_CLASS + " . DeleteOrderHandlerAsyncCallback --> " + 
					String.Format("Caught an exception while OnDeleteOrder was active.\nMessage: {0}", e.Message));
			}
		}

		void HandleFatalError()
		{
			// Sets the cancel navigation before DoEnd so the flow leaves this screen.
			_navigateValue = _NAVIGATION_CANCEL;
			DoEnd(false);
		}

		int LastProgress
		{
			get
			{
				return _lastProgressPercent;
			}
			set
			{
				lock (_lockDataMembers)
				{
					// Without the timer, progress only moves forward: a later 40 after 60 is
					// ignored. With the timer running, the placeholder counter may wrap back down
					// to 1.
					if (_progressTimer == null && value < _lastProgressPercent)
					{
						return;
					}
					_lastProgressPercent = value;
				}
			}
		}

		void OrderCancelledByFlow(int orderId)
		{
			// A cancellation for the order this screen is handling is treated as a local cancel.
			if (_currentOrderId == orderId)
			{
				DoCancel();
				return;
			}

			// See if there is an image conversion going on.
            System.Collections.ArrayList arConvertingOrderIDs = new System.Collections.ArrayList(ShoppingCartConversionHelper.OrderIDs);
			// Any other order id is acted on only while a conversion helper still lists it.
			if ((_currentOrderId != orderId) && (!arConvertingOrderIDs.Contains(orderId)))
				return;

			if (-1 != orderId)
			{
				if (null != OnDeleteOrder)
				{
					try
					{
                        foreach (DeleteOrderHandler dl in OnDeleteOrder.GetInvocationList())
                        {
                            // Each subscriber is invoked asynchronously on its own, so one slow or
                            // failing handler does not hold up the others or this message thread.
                            dl.BeginInvoke(this, orderId, new AsyncCallback(DeleteOrderHandlerAsyncCallback), dl);
                        }
					}
					catch (Exception e)	{ _logger.LogDebug(_LOGGING_CLASS + " . DoCancel --> " + String.Format("Caught an exception calling a DeleteOrderHandler.\nMessage: {0}", e.Message)); }
				}
			}
		}

		private void RaiseProgressEvent(object sender, object args)
		{
			ProgressEventArgs pa = null;

            // The argument may be an int or a float; it is rounded to a whole percentage, e.g.
            // 99.6 gives 100.
            float part = Convert.ToSingle(args) / 1.0f;
            float part_done = 0;
            float total = part + part_done;
            // LastProgress is read back after being set, so a value its setter rejected is
            // reported as the previous, higher value.
            LastProgress = Convert.ToInt32(Math.Round(total));
            pa = new ProgressEventArgs(LastProgress);
            _logger.LogDebug(_LOGGING_CLASS + " . RaiseProgressEvent --> " +
                string.Format("Percent complete: {0}.", LastProgress));

            // Reaching 100% only records the "continue" outcome; the actual navigation happens
            // when DoEnd runs.
            if (100 <= LastProgress)
            {
                _navigateValue = _NAVIGATION_IMAGES_CAPTURED;
            }

            if (null != OnProgress)
			{
				OnProgress(this, pa);
			}
		}

		private void ResetController()
		{
			// Stopping and unsubscribing before dropping the copier keeps its thread from calling
			// back into a reset controller.
			if (null != _copier2)
			{
				_copier2.Stop();
				_copier2.OnFileCopied -= new OnFileCopiedEventHandler(_copier2_OnFileCopied);
				_copier2.OnFileCopyFailed -= new OnFileCopyFailedHandler(_copier2_OnFileCopyFailed);
				_copier2 = null;
			}
			// The order id, cart and queue helper are left alone here; DoBegin and DoEnd handle
			// those.
			_currentOrderBO = null;
			_sources = null;
		}

		private object[] GetSourcesFromState()
		{			
			object[] sources = null;
			try
			{
				// Returns null when the list is absent, holds null, or cannot be read as an
				// ArrayList; callers treat null as "nothing to add".
				if (this.State.Contains("arylstImageSources"))
				{
					ArrayList ary = (ArrayList)(this.State["arylstImageSources"]);
					if (null == ary)
					{
						_logger.LogErr("No image sources were found in state (arylstImageSources).");
						return null;
					}
					sources = new object[ary.Count];
					for (int i = 0; i < ary.Count; i++)
					{
						if ((ary[i] is Velneto.RetailPlatform.Imaging.ImageObjects.ImageSource) ||
							(ary[i] is Velneto.RetailPlatform.Imaging.ImageObjects.ImageEdits))
							sources[i] = ary[i];
					}
				}
			}
			catch (Exception e)
			{
				_logger.LogErr("Exception occurred while getting the image sources from State. {0}", e.ToString());
				sources = null;
			}			

			return sources;
		}

		private bool StateOrderObject(out object orderObj)
		{
			orderObj = null;
			// "objBoOrder" is preferred; when found it is moved to "objDigitalCaptureOrderBO" and
			// removed, so a later call still finds it under the second key.
			bool bValid = GetObjectFromState("objBoOrder", out orderObj);
			if (!bValid)
			{
				bValid = GetObjectFromState("objDigitalCaptureOrderBO", out orderObj);
				if (!bValid)
				{
					_logger.LogErr(_LOGGING_CLASS + " . StateOrderObject --> " + 
						string.Format("Invalid BO in state."));
				}
			}
			else
			{
				if (!State.Contains("objDigitalCaptureOrderBO"))
				{
					State.Add("objDigitalCaptureOrderBO", orderObj);
				}
				else
				{
					State["objDigitalCaptureOrderBO"] = orderObj;
				}
				State.Remove("objBoOrder");
			}
			return bValid;
		}

		#endregion Private Methods

		#region CreateZaldanoOrder

		/// <summary>
		/// Create the order, the cart conversion mechanism will take over from here.
		/// </summary>
		private void CreateZaldanoOrder()
		{
			// Holds only the result for the last file processed; each failure is logged as it
			// happens.
			bool bCouldAddOrderToShoppingCart = true;
			try
			{
				object oTemp = null;
				if (this.State.Contains("ArrayListOfProjectFileSources"))
				{
					oTemp = this.State["ArrayListOfProjectFileSources"];
				}
				System.Collections.ArrayList arylstOrders = (System.Collections.ArrayList)oTemp;
				// A missing or empty list of project files cancels the order, because there is
				// nothing to build a cart from.
				if (null == arylstOrders || 0 == arylstOrders.Count)
				{
					_logger.LogErr("No Zaldano order files were selected.");
					DoCancel();
					return;
				}

                _ralteVan = new Velneto.RetailPlatform.RalteVan.RalteVan();
				if (null == _ralteVan)
				{
					_logger.LogErr("Couldn't create a new Raltevan.");
					DoCancel();
					return;
				}
				// Init must succeed before GetFileData or AddToShoppingCart is used.
				if (!_ralteVan.Init())
				{
					_logger.LogErr("Couldn't initialize the Raltevan.");
					DoCancel();
					return;
				}

                // Reading the cart attribute throws if DoBegin found no cart, and the outer catch
                // then cancels the order.
                BusinessObjects.ImageProcessing imageProcessing = (BusinessObjects.ImageProcessing)_currentCart.GetAttribute("ImageProcessing");
                ImageFileInput fileInput = new ImageFileInput(State, _currentOrderId);
                string sCurrentEdit = fileInput.OnRampEditName(imageProcessing);
                _ralteVan.SetOnRampEnhanceMode(sCurrentEdit);

				// A file that fails to load or throws is skipped, so one bad file does not stop
				// the others from being added.
				foreach (string sCurrentOrder in arylstOrders)
				{
					Velneto.RetailPlatform.OrderConverterInterfaces.GetFileDataResult result;
					try
					{
						result = (Velneto.RetailPlatform.OrderConverterInterfaces.GetFileDataResult)_ralteVan.GetFileData(sCurrentOrder);
						if (result != Velneto.RetailPlatform.OrderConverterInterfaces.GetFileDataResult.SUCCESS)
						{
							_logger.LogErr("Couldn't process the Zaldano order file \"{0}\".", sCurrentOrder);
							continue;
						}
						bCouldAddOrderToShoppingCart = _ralteVan.AddToShoppingCart(_currentCart);
						if (!bCouldAddOrderToShoppingCart)
						{
							_logger.LogErr("Couldn't add the product from the Zaldano order \"{0}\" to the shopping cart.", sCurrentOrder);
						}
					}
					catch (Exception exception)
					{
						_logger.LogErr("Exception occurred while processing the Zaldano order file \"{0}\".  {1}", sCurrentOrder, exception.ToString());
					}
				}

				// Placeholder "DigitalProject" products are removed so that only real products
				// remain for conversion and for the emptiness check below.
				System.Collections.ArrayList zaldanoOrdersInCart = _currentCart.FindProducts(_cZaldanoVirtualProduct, null);
				foreach (Velneto.RetailPlatform.ShoppingCart.IProductInfo currentProduct in zaldanoOrdersInCart)
				{
					_currentCart.RemoveProduct(currentProduct);
				}

				if (0 >= _currentCart.NumberOfProducts)
				{
					// Something went wrong, cancel the order.
					_logger.LogErr("There are no products in the shopping cart.");
					DoCancel();
					return;
				}

				// Sources are not attached because the products came from the project files;
				// ConvertShoppingCart is used instead of UpdateAndConvertShoppingCart.
				ShoppingCartConversionHelper helper = CreateConversionHelper(false);
                _ralteVan.PreConvert((int)_currentOrderBO.Id, _currentCart);
                Thread convertThread = new Thread(new ThreadStart(helper.ConvertShoppingCart));
				convertThread.Name = "ZaldanoInputCartConversion";
				convertThread.Priority = ThreadPriority.BelowNormal;
				convertThread.Start();
				// The timer is disposed first so that the final 100 is not followed by another
				// wrapped placeholder tick.
				if (null != _progressTimer)
				{
					_progressTimer.Dispose();
					_progressTimer = null;
				}
				RaiseProgressEvent(this, 100);
			}
			catch (Exception exception)
			{
				_logger.LogErr("Exception while creating an order containing one or more Zaldano orders. {0}", exception.ToString());
				DoCancel();
			}
		}

		/// <summary>
		/// Callback method that generates fake progress events while we wait
		/// </summary>
		/// <param name="state"></param>
		private void OnProgressTimerTick(object state)
		{
			// Advances 5% per tick and wraps to 1 on reaching 100, e.g. 95 becomes 1 rather than
			// 100, so the placeholder never signals completion.
			int nNewProgress = LastProgress + 5;
			if (nNewProgress >= 100)
			{
				nNewProgress = 1;
			}
			RaiseProgressEvent(this, nNewProgress);
		}

		#endregion

        #region Properties
        private bool RunningOnKiosk
		{
			get
			{
                // Satellite, host and single-kiosk setups count as a kiosk; any other setup relies
                // on watching its conversion threads.
                if (MultiheadHelper.IsSatellite || MultiheadHelper.IsHost || MultiheadHelper.IsSingleKiosk)
                {
                    return true;
                }
                return false;
            }
		}

		#endregion Properties

		#region IProgressController Members

		/// <summary>
		/// Controller failure was detected.
		/// </summary>
		/// <returns>Do not display the error message</returns>
		public bool ShowFailure()
		{
			return true;
		}

		/// <summary>
		/// Controller progress has started
		/// </summary>

		public void DoBegin()
		{
			// Resets per-run state because the same controller instance can be started again after
			// DoEnd.
			_cancelled = false;
			_lastProgressPercent = 0;
			_currentOrderBO = null;
			_currentOrderId = -1;
			_sources = null;
			_thisformvalid = true;

			// Verify that we are running on a kiosk.   This determines whether or not
			// we rely on coworker messages for conversion status.   On a WS we will
			// watch the conversion thread(s) to determine conversion status.
			if (true == RunningOnKiosk)
			{
				// Replaces the helper the constructor dropped; an existing one is kept and only
				// warned about.
				if (null == _queueHelper)
				{
					// Create the queue helper and connect to any existing worker queues.
					_queueHelper = new CoWorkerQueueHelper(this);
					_queueHelper.Log = _logger;
					_queueHelper.ConnectToWorkerQueues();
				}
				else 
				{
					_logger.LogWarn(string.Format("DoBegin-- > a queue helper object already exists"));
				}
			}

			// Find the objects we need in state
			object boObj;
			// _currentOrderId is still -1 here, so the DoCancel call on failure returns early and
			// HandleFatalError is what ends the screen.
			bool isValid = StateOrderObject(out boObj);
            if (!isValid)
            {
                _logger.LogErr(_LOGGING_CLASS + " . DoBegin --> " +
                        string.Format("Invalid BO in state."));
                DoCancel();
                HandleFatalError();
                return;
            }
            else
            {
                _currentOrderBO = (BusinessObjects.IBusinessObj)boObj;
                _currentOrderId = (int)_currentOrderBO.Id;
            }

			string strCartKey = "scOrderEntryShoppingCart_" + _currentOrderId.ToString();
			object oShoppingCart = null;
			// The cart is taken out of State; simple mode later puts it back under the same key.
			if (this.GetObjectFromState(strCartKey, out oShoppingCart))
			{
				this.State.Remove(strCartKey);
			}
			else
			{
				_logger.LogErr(_LOGGING_CLASS + " . CreateConversionHelper --> " + 
					string.Format("Failed getting shopping cart from State for order {0}.", _currentOrderId));
			}
			if (null != oShoppingCart)
			{ 
				_currentCart = (Velneto.RetailPlatform.ShoppingCart.IShoppingCart)oShoppingCart;
			}

			// See if this is a Zaldano order or a Wallet or Archive CD order
			bool bZaldanoOrder = this.State.Contains("InputSource") &&
				((string)(this.State["InputSource"]) == BusinessObjects.InputSource.FileBasedRoll360.ToString());
			// Project-file orders skip copying: the cart is built on its own thread while a
			// 5-second timer, starting immediately, posts placeholder progress.
			if (bZaldanoOrder)
			{
				Thread t = new Thread(new ThreadStart(CreateZaldanoOrder));
				t.Start();
				// Create a timer to generate fake progress events while the conversion is in progress
				_progressTimer = new System.Threading.Timer(
					new TimerCallback(OnProgressTimerTick),	// the callback method
					null,									// the state information holder-- not needed here
					0,										// the initial delay in milliseconds
					5000);									// how often to generate events in milliseconds
				return;
			}
            

            // Find the images and informationCollector in state
            object oAryLstImageSources;
            // An archive CD order uses its full source list only when the flag string equals
            // "True" and that list exists; otherwise the regular image list is required.
            if (this.State.Contains("ThisOrderHasAnArchiveCDInIt") && 
                (string)(this.State["ThisOrderHasAnArchiveCDInIt"]) == true.ToString() && 
                this.State.Contains("ArrayListOfAllSourcesForArchiveCD"))
            {
                oAryLstImageSources = this.State["ArrayListOfAllSourcesForArchiveCD"];
            }
            else
            {
                if (this.State.Contains("arylstImageSources"))
                {
                    oAryLstImageSources = this.State["arylstImageSources"];
                }
                else
                {
                    _logger.LogErr(_LOGGING_CLASS + " . DoBegin --> Invalid image sources ArrayList in state.");
                    // Navigates directly instead of through DoEnd; _thisformvalid makes sure only
                    // one navigation comes from this run.
                    if (_thisformvalid)
                    {
                        _thisformvalid = false;
                        this.Navigate(_NAVIGATION_CANCEL);
                    }
                    return;
                }
            }
			ArrayList arylstImageSources = (ArrayList)oAryLstImageSources;

			if (null == arylstImageSources)
			{
				_logger.LogDebug(_LOGGING_CLASS + " . DoBegin --> Sources are null.");
			}
			else
			{
				_logger.LogDebug(_LOGGING_CLASS + " . DoBegin --> " + string.Format("There are {0} sources to be finalized.", arylstImageSources.Count.ToString()));
			}

			_sources = new Input.ISource[arylstImageSources.Count];
			for (int i = 0; i < arylstImageSources.Count; i++)
			{
				// ImageEdits entries are unwrapped to their underlying source so the copier always
				// gets plain sources.
				if (arylstImageSources[i] is Velneto.RetailPlatform.Imaging.ImageObjects.ImageEdits)
				{
					_sources[i] = ((Velneto.RetailPlatform.Imaging.ImageObjects.ImageEdits)arylstImageSources[i]).Source;
				}
				else
				{
					_sources[i] = (Input.ISource)arylstImageSources[i];
				}
			}

			// Kick off handling the sources in a separate thread.			
			_copier2 = new SourceAsyncCopy2();
			// Handlers are attached before Start so no early callback is missed.
			_copier2.OnFileCopied += new OnFileCopiedEventHandler(_copier2_OnFileCopied);
			_copier2.OnFileCopyFailed += new OnFileCopyFailedHandler(_copier2_OnFileCopyFailed);

			_copier2.Start(_currentOrderId, _sources, ThreadPriority.Normal);
		
		} // DoBegin()


		/// <summary>
		/// Cancel the current operation (from Form Filmscanner Progress Controller)
		/// </summary>
        public override void DoCancel()
        {
            // The timer is stopped even when no order is set, so the placeholder progress always
            // ends on cancel.
            if (null != _progressTimer)
            {
                _progressTimer.Dispose();
                _progressTimer = null;
            }

			_logger.LogDebug(_LOGGING_CLASS + " . DoCancel --> Enter.");

			if (-1 == _currentOrderId)
			{
				return;
			}

			lock (_lockDataMembers)
			{
				// Set under the lock so _copier2_OnFileCopied sees it and stops before touching
				// the cart.
				_cancelled = true;
			}

			// Only perform critical cleanup here!  The copy thread might still be running
			// we won't have a chance to cleanup later!
			try
			{
				if ((null != _copier2) &&
					(null != _sources))
				{
					_copier2.Stop();
					// Removing the sources after Stop discards what this order had copied so far.
					_copier2.RemoveSources(_sources);
				}
			}
			catch (Exception exc)
			{
				_logger.LogErr("Exception caught trying to clean up. " + exc.Message + exc.StackTrace);
			}

			_navigateValue = _NAVIGATION_CANCEL;

			// signal workers that the order should be killed.   It will be removed from
			// the workers queue and distributed to all instance of Monitor in the
			// installation.  The instance of this task that created the order will then
			// cancel the order.
			if (-1 != _currentOrderId)
			{
				// Must happen before DoEnd, which disposes the queue helper on a kiosk.
				_queueHelper.CancelOrderOnFlow(_currentOrderId);
			}

			DoEnd(false);

		}

		/// <summary>
		/// Controller has ended
		/// </summary>
        public override void DoEnd(bool bFailure)
		{
			// ResetController runs first so the copier cannot raise more events once the helper is
			// gone.
			ResetController();

			// Release the queue helper object
			if (true == RunningOnKiosk)
			{
				// Dispose of the _queueHelper.
				if (null != _queueHelper)
					((IDisposable)_queueHelper).Dispose();
				_queueHelper = null;
			}

            // Call back with navigation value

            if (_navigateValue != null)
            {
			    // The value is cleared before navigating, so a second DoEnd call does not navigate
			    // again.
			    string navValue = _navigateValue;
			    _navigateValue = null;					
				if (_thisformvalid)
				{		
					_thisformvalid = false;		
					this.Navigate(navValue);
				}
   
            }
		}

            /// <summary>
        /// Handle kiosk form view, called by KDevice
        /// </summary>
        /// <returns></returns>
        public Microsoft.ApplicationBlocks.UIProcess.ViewChange InitializeKioskFormView()
        {
            // The kiosk view is always shown immediately.
            Microsoft.ApplicationBlocks.UIProcess.ViewChange retVal = ViewChange.Immediate;

            return retVal;
            
            
        }



        /// <summary>
        /// Gets the progress context
        /// </summary>
        public string ProgressContext
		{
			// Fixed context name identifying this progress screen.
			get {return "FormDigitalCaptureProgress";}
		}


		/// <summary>
		/// View is displaying
		/// </summary>
		/// <param name="settings"></param>
		public void SetViewSettings(Microsoft.ApplicationBlocks.UIProcess.ViewSettings settings)
		{
		}

		/// <summary>
		/// Controller failure was detected.
		/// </summary>
		/// <returns>Do not display the error message</returns>
		public bool ShowMessage()
		{
			// Always true, whatever the state of the run.
			return true;
		}

		/// <summary>
		/// Controller failure was detected.
		/// </summary>
		/// <returns>Do not display the error message</returns>
		public bool ShowProgressBar()
		{
			// Always true, so the progress bar is always shown.
			return true;
		}

		/// <summary>
		///  Handles the messages sent to this Control.
		/// </summary>
		/// <param name="msgHelper">MessagingHelper object.</param>
		/// <param name="args">MessageReceivedEventargs wrapper object.</param>
		public override void NewMessage(MessagingHelper msgHelper,
			MessageReceivedEventArgs args)
		{
			// If the message cannot be unpacked, the id stays -1 and the event stays 0, so the
			// ownership check below drops it.
			int nOrderID = -1;
			string strMessageID = null;
			Velneto.RetailPlatform.RPMonitorWorker.RPMonitorWorker.CoWorkerEvent coWorkerEvent = 0;
			try
			{
				//Get the QueueHelper Message from the	wrapper object
				QueueHelperMessage message = (QueueHelperMessage)args._message;

				strMessageID = message._msgId;						//Get the message Id
				EventForCoWorkers	  evt = (EventForCoWorkers)message._msg;
				coWorkerEvent = evt.Event;
				nOrderID = evt.OrderID;
			}
			catch (Exception e)
			{
				_logger.LogDebug(_LOGGING_CLASS + " . NewMessage --> " +
					string.Format("Caught an exception extracting message info.\nMessage: {0}", e.Message));
			}

			_logger.LogDebug(_LOGGING_CLASS + " . NewMessage --> " +
				string.Format("Message ID: {0}.  Order ID: {1}.  Event: {2}.", strMessageID, nOrderID, coWorkerEvent.ToString()));

			ArrayList arConvertingOrderIDs = null;
			try
			{
                arConvertingOrderIDs = new ArrayList(ShoppingCartConversionHelper.OrderIDs);
			}
			catch (Exception e)
			{
				_logger.LogErr(_LOGGING_CLASS + " . NewMessage --> " +
					string.Format("Caught an exception getting the static order IDs.\nMessage: {0}", e.Message));
			}
			// A message is removed from the shared queue only for the current order or one this
			// process is still converting; others are left for the instances that own them.
			if ((nOrderID == _currentOrderId) || (true == arConvertingOrderIDs.Contains(nOrderID)))
			{
				// Remove the message as soon as we are done extracting
				// what we need from the message.
				_queueHelper.RemoveMessage(strMessageID);
			}
			else
			{
				_logger.LogDebug(_LOGGING_CLASS + " . NewMessage --> " +
					string.Format("The order '{0}' isn't owned by {1}", nOrderID.ToString(), _LOGGING_CLASS));
				// If we don't own the order and we are not converting it we don't want to remove
				// the message from the queue.   Don't handle any further.
				return;
			}

			/*
			   Other:
			   All (other) stations:
				  Inform Flow CANCELLED regardless who created the order or whether the order is being converted
				  because they may want to clean up files or delete order, for instance.
			 */
			if (coWorkerEvent == Velneto.RetailPlatform.RPMonitorWorker.RPMonitorWorker.CoWorkerEvent.OrderCancelled)
			{
				OrderCancelledByFlow(nOrderID);
				return;
			}
			else
			{
				_logger.LogDebug(_LOGGING_CLASS + " . NewMessage --> " +
					string.Format("This event ({0}) will be ignored.", coWorkerEvent.ToString()));
			}
		}		
        #endregion
    }
}
