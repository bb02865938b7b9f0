/*
 * Runs a batch document scanner for a form that scans many prints and tracks which scans the order
 * will keep. On entry it asks BatchScannerHelper for a device, locks it, subscribes to its page,
 * error and end events, and starts a scan task. Each finished page becomes an ImageEdits entry
 * with an accepted flag, inserted into _sortimagesources and the thumbnail cache, while
 * _currentstate and the counters decide which keys, thumbnails and status strings the form shows.
 * Accepted images are capped by the configured MaxDigitalInput. On continue, the accepted images
 * go into shared State, and leaving the form unsubscribes, unlocks and stops the scan.
 */
using System;
using System.Collections;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DocumentScanService;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using System.Drawing;
using Velneto.DPS.ManageOrders;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.RPMonitorWorker;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.RalteVan;


using Velneto.RetailPlatform.Input;
using static Velneto.DPS.EnterOrder.FormScanManyPrints;
namespace Velneto.DPS.EnterOrder
{
	/// <summary>
	/// Receives scanner events, co-worker queue messages (NewMessage), and supplies images to
	/// ThumbnailCache through Count and GetRenderableImage.
	/// </summary>
	internal class FormScanManyPrintsController : FormDPSBaseController , ScannerDeviceInterface2, CoWorkerQueueHelper.ICoWorker, ThumbnailCache.ISupplyRenderables
	{
		/// Controller Variables
		protected class AcceptedInputSources
		{
			/// <summary>
			/// Every scanned page gets one entry; only entries with accepted set are passed on by
			/// ThinkAndNavigate.
			/// </summary>
			public ImageEdits img;
			public bool accepted;

			public AcceptedInputSources(ImageEdits newimg, bool newaccepted)
			{ 
				img = newimg;
				accepted = newaccepted;
			}

		}

		/// <summary>
		/// Init is set before the first page arrives, Scanning after each page, Done when the task
		/// ends, Idle after pause, clear or a selection change, MaxFrames when the accepted cap is
		/// hit, and Error on a task error.
		/// </summary>
		protected enum ScannerState
		{
			Init,
			Scanning,
			Done,
			Error,
			Idle,
			MaxFrames
		}

		protected ScannerState _currentstate;

		/// <summary>
		/// Set by docscannerEvents_TaskError; EnableRetryOrderKey and VideoDatabaseKey treat the
		/// two calibration codes differently from other errors.
		/// </summary>
		private ErrorCode  _scannererrorstate;

		/// <summary>
		/// Serializes docscannerEvents_PageEnded so the duplicate check and the list insert happen
		/// together.
		/// </summary>
		private object _pageEndedLock = new object();


		//// Service Instiantations
		private LoggingHelper					        _logger;
		private EnterOrderConfigHelper			_orderhelper;
		private CoWorkerQueueHelper             _queueHelper;
		// Scanner Interfaces
		private ISharedCaptureDevice				_isharecapturedevice;
		private IDocumentScanCaptureDevice		_docscannerdevice;
		private IFileCaptureDevice				_capturedevice;
		private IDevice							      _dev;
		private IDocumentScanCaptureEvents		_docscannerEvents;

		/// <summary>
		/// Filled by Lock in EnteringForm and passed to every StartScanTask and StopScanTask call.
		/// </summary>
		private int									      _cookie;
		private SharedCaptureErrorCode			_errorCode;

		//// Form Variables
		private bool							          _thisformvalid;
		/// <summary>
		/// Order number shown to the user, taken from the shopping cart's "ordernumber" attribute
		/// or, when that is empty, the numeric order id.
		/// </summary>
		private string							        _UIorderid;
		/// <summary>
		/// Used to match co-worker queue messages to this order and to cancel it on the flow.
		/// </summary>
		protected int							          _foregroundorderid;
		protected int                       _numImgScanned;
		/// <summary>
		/// Where the next scan is inserted. It starts at 0, so during the first task each new page
		/// goes to the front. After a task ends it becomes Count, so with 3 images the next pages
		/// are all inserted at index 3, newest first, after the earlier batch.
		/// </summary>
		protected int							          _insertindex;
		/// <summary>
		/// File names already turned into images, so a repeated PageEnded for the same file is
		/// ignored.
		/// </summary>
		protected ArrayList						        _rawimagesfiles;
		protected ArrayList						        _sortimagesources;
		protected ThumbnailCache				    _thumbnailcache;

		/// <summary>
		/// Thumbnails per page for the small-thumbnail view; the NumSmallThumbnails setter changes
		/// it.
		/// </summary>
		private  int              _nSmallThumbnails = 20;

		public event StatusUpdateHandler        StatusUpdate;
		public event ProcessNavigationHandler   ProcessNavigation;
		public event ThumbNailReadyHandler      ThumbnailReady;
		public event image_ReceivedHandler      ImageReceived; 


		public FormScanManyPrintsController(	Navigator navigator )    
			:
			base(navigator)
		{
			_logger	= new Velneto.RetailPlatform.Logging.LoggingHelper("DPSFormScanManyPrints");
			_orderhelper	= new EnterOrderConfigHelper();
			_queueHelper	= new CoWorkerQueueHelper(this);
			// Connects to the worker queues so that NewMessage can receive cancel requests for
			// this order.
			_queueHelper.ConnectToWorkerQueues();  
		}


		/////////////////////////////
		//// Public Interfaces
		/////////////////////////////

		public virtual bool EnableDoneScanningKey()
		{
			switch(_currentstate)
			{
				case ScannerState.Done:
				case ScannerState.Idle:
				case ScannerState.MaxFrames:
					// The Done key needs at least one scanned image and at least one still
					// accepted.
					if (_numImgScanned > 0 && NumAcceptedImages > 0)
						return true;
					return false;
				case ScannerState.Init:
				case ScannerState.Scanning:
				case ScannerState.Error:
					return false;
				default:
					return  true;
			}
		}
    public void ProcessNavigationCallInUIThread(string destination)
    {
    }
		public virtual bool EnableRetryOrderKey()
		{
			switch(_currentstate)
			{
				case ScannerState.Done:
				case ScannerState.Idle:
					return true;
				case ScannerState.Error:
					// In Error, retry is allowed when nothing was scanned yet or when the error
					// came from calibration.
					if  (_numImgScanned == 0)
						return true;
					if ((_scannererrorstate ==   ErrorCode.SCANERROR_LAMP_ON_DURING_CALIBRATION) 
						|| (_scannererrorstate == ErrorCode.SCANERROR_OUT_OF_FOCUS_DURING_CALIBRATION))
						return true;
					return false;
				case ScannerState.Init:
				case ScannerState.Scanning:
				case ScannerState.MaxFrames:
					return false;
				default:
					return true;
			}
		}

    public virtual bool EnableStopFilmKey()
    {
      // The stop key is enabled only while a task may still be delivering pages (Init or
      // Scanning).
      switch (_currentstate)
      {
        case ScannerState.Init:
        case ScannerState.Scanning:
            return true;
        case ScannerState.Done:
        case ScannerState.Idle:
        case ScannerState.Error:
        case ScannerState.MaxFrames:
            return false;
        default:
          return true;
      }
    }

		public virtual string VideoDatabaseKey()
		{
			switch(_currentstate)
			{
				// Calibration errors keep showing the insert-prints video; any other error shows
				// the paper-jam video.
				case ScannerState.Error:
					if ((_scannererrorstate ==   ErrorCode.SCANERROR_LAMP_ON_DURING_CALIBRATION)
						|| (_scannererrorstate == ErrorCode.SCANERROR_OUT_OF_FOCUS_DURING_CALIBRATION))
						return("FormScanManyPrints.InsertPrints");
					return("FormScanManyPrints.PAPERJAM");
				case ScannerState.Init:
				case ScannerState.Scanning:
				case ScannerState.Done:
				case ScannerState.Idle:
				case ScannerState.MaxFrames:
				default:
					return("FormScanManyPrints.InsertPrints");
			}
		}

		public string StateString()
		{
			return _currentstate.ToString();
		}
		public virtual string TabIndictor()
		{
			// Error gets an error tab marker, MaxFrames a warning, and all other states none.
			switch(_currentstate)
			{
				case ScannerState.Error:
					return("Error");
				case ScannerState.MaxFrames:
					return("Warning");
				case ScannerState.Init:
				case ScannerState.Scanning:
				case ScannerState.Done:
				case ScannerState.Idle:
				default:
					return("None");
			}
		}

		public virtual string OrderID()
		{
			return _UIorderid;
		}

		public virtual ThumbnailMode GetThumbnailMode()
		{
			switch(_currentstate)
			{
				case ScannerState.Init:
				case ScannerState.Error:
					return ThumbnailMode.NoThumbnail;
				case ScannerState.Scanning:
					return ThumbnailMode.LargeThumbnail;
				case ScannerState.Done:
				case ScannerState.Idle:
				case ScannerState.MaxFrames:
					// Once scanning stops, the small-thumbnail grid appears only if there is at
					// least one image.
					if (_numImgScanned == 0)
						return ThumbnailMode.NoThumbnail;
					return ThumbnailMode.SmallThumbnails;
				default:
					return ThumbnailMode.NoThumbnail;
			}
		}

		public virtual bool EnableClearError()
		{
			switch(_currentstate)
			{
				case ScannerState.Init:
				case ScannerState.Scanning:
				case ScannerState.Done:
				case ScannerState.Idle:
				case ScannerState.MaxFrames:
					return false;
				case ScannerState.Error:
					// Clearing an error is offered only when images already exist, so the user can
					// keep them and go on.
					if  (_numImgScanned == 0)
						return false;
					return true;
				default:
					return false;
			}
		}

		public void DisplayPageofThumbnails(int pagenum)
		{
			// Shows the given page of the grid, using the current thumbnails-per-page count.
			_thumbnailcache.SetPageSize( _nSmallThumbnails, 1, 1, pagenum);
		}

		/// <summary>
		/// Device lookup failures are caught and every interface is reset to null. Together with
		/// failed casts, this sends the form straight to Error without subscribing to events.
		/// </summary>
		public virtual void EnteringForm()
		{


			try
			{
				_dev = BatchScannerHelper.Instance.GetFirstHealthyBatchScanner();
				_logger.LogInfo("Using scanner device: " + _dev.DeviceName);
				_isharecapturedevice = _dev as ISharedCaptureDevice;
				_docscannerdevice = _dev as IDocumentScanCaptureDevice;
				_capturedevice = _dev as IFileCaptureDevice;
				_docscannerEvents = _dev as IDocumentScanCaptureEvents;
			}
			catch (Exception e)
			{
				_logger.LogErr("Error getting scanner device - probably won't work!  " + e.Message + e.StackTrace);
				_dev = null;
				_isharecapturedevice = null;
				_docscannerdevice = null;
				_capturedevice = null;
				_docscannerEvents = null;
			}

			if (_isharecapturedevice == null || _docscannerdevice == null || _docscannerEvents == null)
			{
				// InitializeForm still runs, so the lists and thumbnail cache exist for the other
				// methods even though no scanner is usable.
				InitializeForm();
				_currentstate = ScannerState.Error;
				UpdateFormStatus("FormScanManyPrints.OPERATIONERROR");
				return;
			}

			_isharecapturedevice.Lock(out _cookie, out _errorCode);
			_logger.LogInfo("Starting to scan many images.");
			InitializeForm();
			_docscannerEvents.PageEnded					+= new PageEndedHandler(docscannerEvents_PageEnded);
			_docscannerEvents.TaskError			+= new TaskErrorHandler(docscannerEvents_TaskError);
			_docscannerEvents.TaskEnded					+= new TaskEndedHandler(docscannerEvents_TaskEnded);
			// Stopping before starting clears any task left running on the device under this
			// cookie.
			_docscannerdevice.StopScanTask(_cookie);
			_docscannerdevice.StartScanTask(_cookie);
		}
		
		/// <summary>
		/// Resets the counters and lists for a new scanning session, works out the order number to
		/// show, and creates a fresh thumbnail cache that LeavingForm later disposes.
		/// </summary>
		protected void InitializeForm()
		{
			_thisformvalid = true;
			_numImgScanned = 0;
			_insertindex = 0;
			_currentstate = ScannerState.Init;
			_sortimagesources = new ArrayList();
			_rawimagesfiles = new ArrayList();
			UpdateFormStatus("FormScanManyPrints.Initializing");

			try
			{
				//now calculate UI order ID to display
				IBusinessObj objOrder = State["objBoOrder"] as IBusinessObj;
				// The cart key is built from the order id; for id 42 it is
				// "scOrderEntryShoppingCart_42".
				string scKey = "scOrderEntryShoppingCart_" + ((int)objOrder.Id).ToString();
				IShoppingCart sc = State[scKey] as IShoppingCart;
				_foregroundorderid = (int)objOrder.Id;
				_UIorderid= sc.GetAttribute("ordernumber").ToString();
				if (_UIorderid == null || _UIorderid.Length == 0)
				{
					_UIorderid = _foregroundorderid.ToString();
				}
			}
			catch (Exception e)
			{
				// If the order or cart is missing, the error is logged and initialization goes on
				// with the order fields left as they were.
				_logger.LogErr("Exception caught initing the shopping cart.  " + e.StackTrace + e.Message);
			}
			_thumbnailcache = new ThumbnailCache(this, 100, _nSmallThumbnails, 1, 1, 0, 1);
			// This handler is removed again in LeavingForm before the cache is disposed.
			_thumbnailcache.OnImageReady += new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
			_thumbnailcache.StartCaching();
		}

		/// <summary>
		/// Collects accepted images in list order, stores them in State under "arylstImageSources"
		/// (replacing any earlier list), and then leaves the form and navigates to "continue" if it
		/// is still valid.
		/// </summary>
		public void ThinkAndNavigate()
		{
			if (State.Contains("arylstImageSources"))
			{
				State.Remove("arylstImageSources");
			}
			ArrayList acceptedimage = new ArrayList();
			for (int i = 0; i < _sortimagesources.Count; i++)
			{
				AcceptedInputSources inputsource = _sortimagesources[i] as AcceptedInputSources;
				if (inputsource.accepted)
				{
					acceptedimage.Add(inputsource.img);
				}
			}
			//these source below will be used by another Controller: ArchiveControllor. After create CD, delete the images from cache folder. 
			//So we need to make sure ArchiveControllor and FormScanManyPrintsController are sharing the same source .
			if(State != null && State.Contains("ThisOrderHasAnArchiveCDInIt"))
			{
				// The flag is compared as a string with Boolean.TrueString, so only the exact text
				// "True" triggers the archive list.
				if(Boolean.TrueString == (String)State["ThisOrderHasAnArchiveCDInIt"])
				{
					// The archive step gets the same source objects as the accepted images, not
					// copies, so both steps refer to the same cached files.
					ArrayList arrlstsources = new ArrayList();
					for (int i = 0; i < acceptedimage.Count; i++)
					{
						ImageEdits imageEdit =  acceptedimage[i] as ImageEdits;
						arrlstsources.Add(imageEdit.Source);
					}
					if(State.Contains("ArrayListOfAllSourcesForArchiveCD"))
						State.Remove("ArrayListOfAllSourcesForArchiveCD");
					State.Add("ArrayListOfAllSourcesForArchiveCD", arrlstsources);
				}
			}
			State.Add("arylstImageSources", acceptedimage);
			if (_thisformvalid)
			{
				LeavingForm();
				Navigate("continue");
			}
		}


		/// <summary>
		/// Stops, unsubscribes, flushes and disposes the thumbnail cache, then releases the
		/// scanner. Clearing _thisformvalid stops ThinkAndNavigate and CancelOrder from navigating
		/// a second time.
		/// </summary>
		public virtual void LeavingForm()
		{
			if (_thumbnailcache != null)
			{
				_thumbnailcache.StopCaching();
				_thumbnailcache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
				_thumbnailcache.FlushCache();
				_thumbnailcache.Dispose();
				_thumbnailcache = null;
			}
			DeInitializeForm();
			_thisformvalid = false;
			CancelScan();
		}
		protected virtual void DeInitializeForm()
		{
			// Nothing was subscribed or locked when the device interfaces were not obtained, so
			// there is nothing to undo.
			if (_isharecapturedevice == null || _docscannerdevice == null || _docscannerEvents == null)
				return;
			_docscannerEvents.PageEnded				        -= new PageEndedHandler(docscannerEvents_PageEnded);
			_docscannerEvents.TaskError				        -= new TaskErrorHandler(docscannerEvents_TaskError);
			_docscannerEvents.TaskEnded				        -= new TaskEndedHandler(docscannerEvents_TaskEnded);
			_docscannerdevice.StopScanTask(_cookie);
			_isharecapturedevice.UnLock();
		}


		public void PauseFilm()
		{
			// Moves the grid to the page holding the latest insert before the scan is stopped.
			UpdateThumbnailCache();
			CancelScan();
			_currentstate = ScannerState.Idle;
			if (_numImgScanned == 0)
			{
				UpdateFormStatus("FormScanManyPrints.Paused_0imgs");
			}
			else
			{
				UpdateFormStatus("FormScanManyPrints.Paused");
			}
		}

		/// <summary>
		/// Tells the co-worker flow the order is cancelled, stops scanning, and navigates to
		/// "cancel" only if the form has not been left yet.
		/// </summary>
		public void CancelOrder()
		{
      _queueHelper.CancelOrderOnFlow(_foregroundorderid);
			CancelScan();
			if (_thisformvalid)
			{
				LeavingForm();
				Navigate("cancel");
			}
		}

		/// <summary>
		/// Restarts the scan task without clearing the lists, so new pages join the images already
		/// scanned.
		/// </summary>
		public virtual void RetryOrder()
		{
			if (_docscannerdevice == null)
				return;
			_currentstate = ScannerState.Init;
			_docscannerdevice.StopScanTask(_cookie);
			_docscannerdevice.StartScanTask(_cookie);
			UpdateFormStatus("FormScanManyPrints.Scanning");
		}

		// get-set functions for the feature frames.
		public bool GetSelectedImage(int index)
		{
			// An index out of range is logged and reported as not selected.
			try
			{
				AcceptedInputSources src = _sortimagesources[index] as AcceptedInputSources;
				return src.accepted;
			}
			catch (Exception e)
			{
				_logger.LogErr("Exception getting selected images: " + e.Message+ e.StackTrace );
			}
			return false;
		}


		/// <summary>
		/// Turning on an image that is not accepted fails once the accepted count is at the cap.
		/// For example, with MaxDigitalInput 10 and 10 accepted, selecting an eleventh returns
		/// false and changes nothing. Otherwise the flag is set and the state becomes MaxFrames or
		/// Idle, depending on the new count.
		/// </summary>
		public virtual bool SetSelectedImage(int index, bool selected)
		{
			try
			{
				bool result = true;
				int realacceptedimages = NumAcceptedImages;
				AcceptedInputSources source = _sortimagesources[index] as AcceptedInputSources;
				if (source.accepted == false && realacceptedimages >= _orderhelper.MaxDigitalInput)
				{
					result = false;
				}
				else
				{
					source.accepted = selected;
					result = true;
					if (selected)
					{
						realacceptedimages++;
					}
					else
					{
						realacceptedimages--;
					}
					if (realacceptedimages >= _orderhelper.MaxDigitalInput)
					{
						_currentstate = ScannerState.MaxFrames;
						UpdateFormStatus("FormScanManyPrints.MaxLimitReached");
					}
					else
					{
						_currentstate = ScannerState.Idle;  
						UpdateFormStatus("FormScanManyPrints.Done");
					}
				}
					
				return result;
			}
			catch (Exception e)
			{
				_logger.LogErr("Exception setting selected image: " + e.Message + e.StackTrace );
				return false;
			}
		}
		
		/// <summary>
		/// Walks the whole list on each read; any exception is logged and the count so far is
		/// returned.
		/// </summary>
		public  int NumAcceptedImages 
		{
			get
			{
				int count = 0;
				try
				{
					for (int i = 0; i < _sortimagesources.Count; i++)
					{
						AcceptedInputSources source = _sortimagesources[i] as AcceptedInputSources;
						if (source.accepted)
						{
							count++;
						}
					}
				}
				catch (Exception e)
				{
					_logger.LogErr("Exception getting num accepted images: " + e.Message+ e.StackTrace );
				}
				return count;
			}
		}

		public virtual void ClearError()
		{
			// Keeps the images scanned before the error and returns to the paused state.
			UpdateThumbnailCache();
			_currentstate = ScannerState.Idle;
			UpdateFormStatus("FormScanManyPrints.Paused");
		}

		public virtual int NumSmallThumbnails
		{
			set
			{
				_nSmallThumbnails = value;
			}
		}
		/// <summary>
		/// The remaining members up to GetScanMode give fixed answers or do nothing, because
		/// film-movement, calibration and reconnect features are not used by this batch scanner
		/// form.
		/// </summary>
		public bool EnableDeleteOrderKey()
		{
			return true;
		}

		public bool ShowDoneScanning()
		{
			return true;
		}
		public bool ShowNumScanned()
		{
			return true;
		}
		public bool EnableFilmMovementKeys()
		{
			return false;
		}
		public void RunTrackTest()
		{
		}

		public void RunCorrections()
		{
		}

		public void ReconnectScanner()
		{
		}

		public void ForwardFilm()
		{
		}

		public void Ping()
		{
		}

		public void ReverseFilm()
		{
		}

		public string ImageDatabaseKey()
		{
			return("ladjf");
		}
		public bool EnableReconnectKey()
		{
			return false;
		}

		public bool EnableTrackTestKey()
		{
			return false;
		}

		public bool EnableCalibrationKey()
		{
			return false;
		}

		public void SetScanMode(bool scanmode)
		{

		}

		public bool GetScanMode()
		{
			return false;
		}


		/// <summary>
		/// Handles a finished page from the scanner. The device registers the file and returns the
		/// id used to fetch its source, which is then added to the list.
		/// </summary>
		protected virtual void docscannerEvents_PageEnded(string fileName)
		{
			_logger.LogInfo("Rapid Print Scanner page received: " + fileName);

      lock(_pageEndedLock)
      {
        try
        {
          if(_docscannerdevice == null || _capturedevice == null)
          {
            _logger.LogErr("The device == null");
            return;
          }

          // Scanners may report the same file more than once; the list of raw file names keeps it
          // from being added twice.
          if (!_rawimagesfiles.Contains(fileName))
          {
            ISource tempsource = _capturedevice.GetSource(_docscannerdevice.AddFile(fileName));
            AddImagetoList(tempsource);
          }
        }
        catch (Exception err)
        {
          _logger.LogErr("docscannerEvents_PageEnded error: " + err.Message + err.StackTrace);
        }
      }
		}

		/// <summary>
		/// Adds one scanned source as an accepted or rejected entry, notifies the thumbnail cache
		/// and image listeners, and stops the scan when the cap is reached.
		/// </summary>
		protected void AddImagetoList(ISource isrc)
		{
			try
			{
				bool Yepakeeper = true;
				// At the cap, the new image is still kept but marked not accepted and placed at
				// the end of the list, after every other image.
				if (NumAcceptedImages >= _orderhelper.MaxDigitalInput)
				{
					Yepakeeper = false;
					_insertindex = _sortimagesources.Count;
				}
        ImageEdits tempedits = new ImageEdits((ImageSource)isrc);

				AcceptedInputSources source = new AcceptedInputSources(tempedits, Yepakeeper);
				_numImgScanned++;
				_rawimagesfiles.Add(isrc.CopiedFileName);
				_sortimagesources.Insert(_insertindex, source);
				_thumbnailcache.InsertImage(_insertindex);
				LargeImageReady(_insertindex, tempedits);
				_currentstate = ScannerState.Scanning;
				UpdateFormStatus("FormScanManyPrints.PagesScanned");
				// Checked again after the insert so that the page that reaches the cap also
				// switches the state to MaxFrames and queues a stop.
				if (NumAcceptedImages >= _orderhelper.MaxDigitalInput)
				{
					UpdateFormStatus("FormScanManyPrints.MaxLimitReached");
					_currentstate = ScannerState.MaxFrames;
					CancelScan();
				}
			}
			catch (Exception err)
			{
				_logger.LogErr("docscannerEvents_PageEnded error: " + err.Message + err.StackTrace);
			}
		}

		/// <summary>
		/// A task that ended because of the cap keeps the MaxFrames state. Otherwise later pages
		/// are appended after the current images.
		/// </summary>
		protected void docscannerEvents_TaskEnded()
		{
			_logger.LogInfo("Rapid Print Scanner order finished.");
			UpdateThumbnailCache();
			if (_currentstate != ScannerState.MaxFrames)
			{
				_insertindex = _sortimagesources.Count;
				_currentstate = ScannerState.Done;
				UpdateFormStatus("FormScanManyPrints.Done");
			}
		}

		private void docscannerEvents_TaskError(ErrorCode errorCode)
		{
			_logger.LogErr("Rapid Print Scanner error detected: " + errorCode.ToString());
			_scannererrorstate = errorCode;
			_currentstate = ScannerState.Error;
			// Paper jam and lamp-on-calibration get their own status key, with "_0imgs" appended
			// when nothing was scanned, e.g. "FormScanManyPrints.SCANERROR_PAPER_JAM_0imgs". Any
			// other code shows the generic operation error.
			if ((errorCode == ErrorCode.SCANERROR_PAPER_JAM) || (errorCode == ErrorCode.SCANERROR_LAMP_ON_DURING_CALIBRATION))
			{
				if (_numImgScanned == 0)
				{
					UpdateFormStatus("FormScanManyPrints." + errorCode.ToString() + "_0imgs");
				}
				else
				{
					UpdateFormStatus("FormScanManyPrints." + errorCode.ToString());
				}
			}
			else
			{
				UpdateFormStatus("FormScanManyPrints.OPERATIONERROR");
			}
		}


		/// <summary>
		/// Every status change also reports how many pages have been scanned so far.
		/// </summary>
		protected void UpdateFormStatus(string statusstring)
		{
			if (StatusUpdate != null)
			{
				StatusUpdate(statusstring, _numImgScanned);
			}  
		}


		private void ThumbnailCache_OnImageReady(int pageIndex, int imageIndexWithinPage, int imageIndexOverall, Image img)
		{
			if (ThumbnailReady != null)
			{
				ThumbnailReady(img, imageIndexOverall, pageIndex, imageIndexWithinPage);
			}
		}

		protected void LargeImageReady(int index, ImageEdits edits)
		{
			if (ImageReceived != null)
			{
				ImageReceived(index, edits);
			}
		}

		/// <summary>
		/// Turns the page holding the last insert position into a grid page. With 20 per page:
		/// index 45 gives page 2, while index 40 divides exactly and becomes page 1, the page the
		/// last inserted image sits on.
		/// </summary>
		protected void UpdateThumbnailCache()
		{
			try
			{
				if (_numImgScanned > 0)
				{
					int page = _insertindex / _nSmallThumbnails;
					if ((_insertindex % _nSmallThumbnails) == 0) //if it goes up by list, no page 
					{
						if (page > 0)
							page--;
					}
					_thumbnailcache.SetPageSize(_nSmallThumbnails, 1, 1, page);
				}
			}
			catch (Exception err)
			{
				_logger.LogErr("Exception caught updaing thumbnail cache. " + err.Message+ err.StackTrace);
			}
		}

		/// <summary>
		/// StopScanTask runs on a thread-pool thread, so the caller, often an event handler or UI
		/// action, does not wait for the device.
		/// </summary>
		protected virtual void CancelScan()
		{
			System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(this.AsyncCancelScan));
		}

		private void AsyncCancelScan(Object dummy)
		{
			if (_docscannerdevice != null)
				_docscannerdevice.StopScanTask(_cookie);
		}

    /// <summary>
    /// Messages for other orders are left in the queue, and the handler sleeps 100 ms before
    /// returning. A message for this order is removed first; a cancel event cancels the order, and
    /// any other event is only logged.
    /// </summary>
    public void NewMessage(    MessagingHelper msgHelper, MessageReceivedEventArgs  args )
    {
      QueueHelperMessage qHMessage = (QueueHelperMessage) args._message;
      string messageid = qHMessage._msgId;
      EventForCoWorkers evt = (EventForCoWorkers) qHMessage._msg;
      RPMonitorWorker.CoWorkerEvent coWorkerEvent = evt.Event;
      int orderID = evt.OrderID;

      if ( orderID != _foregroundorderid )
      {
        System.Threading.Thread.Sleep(100);
        return;
      }
      _queueHelper.RemoveMessage(messageid);
      
      if(coWorkerEvent == RPMonitorWorker.CoWorkerEvent.cowCancelOrder)
      {
        CancelOrder();
        return;
      }

      _logger.LogWarn("Received invalid message: " + coWorkerEvent.ToString());
    }

    /// <summary>
    /// ThumbnailCache indexes images through this count, so it includes rejected images as well as
    /// accepted ones.
    /// </summary>
    public int Count
    {
      get 
      {
        //return view count since getrenderable image returns only for view mode
        return _sortimagesources.Count;
      }
    }

    /// <summary>
    /// Returns the ImageEdits at the same index as _sortimagesources, matching the positions passed
    /// to InsertImage.
    /// </summary>
    public IRenderable GetRenderableImage(int index)
    {
        AcceptedInputSources source = _sortimagesources[index] as AcceptedInputSources;
        return source.img;
    }   
  }
}
