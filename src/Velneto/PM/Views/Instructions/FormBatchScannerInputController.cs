using static Velneto.PM.Views.Instructions.FormBatchScannerInput;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Gui;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.DocumentScanService;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Views.Preview;

namespace Velneto.PM.Views.Instructions
{
	public class FormBatchScannerInputController : KioskFormController, FormBatchScannerInput.IController, ThumbnailCache.ISupplyRenderables
	{
		private const string FOLDER_PREFIX = "tid_";
		private const string SOURCE_COLLECTION_STRING = "source-collection-docscanner";

		private LoggingHelper _logger;
		private MIKE _mike;
		private Hashtable _sessionstate;
		private ThumbnailCache _thumbnailcache;
		private IDocumentScanCaptureDevice _docscannerdevice;
		private IFileCaptureDevice _capturedevice;
		private int _iPicturesPerPage = 20;
		private int _currentPage;
		private bool _needScan = true;
		protected int _initialImageCount;
		private int _inputSourceIndex;
		private bool _DocSannerOk;
		private bool m_useImageSelectMode = true;
		private string _taskID = "";
		private bool _resetSelectionStatus;
		private bool _thumbnailCacheCreated;

		/// <summary>
		///			ThumbnailCache keeps a list of IInputSource that are also VelnetoSources.
		///			This routine returns that list without modification
		///			ImageEdits are ignored since we don't want to display any edits yet.
		/// </summary>
		private IInputSource[] _inputsources
		{
			get
			{
				return _mike.GetSources(_sessionstate["current-input-source-collection"].ToString());
			}
		}

		public FormBatchScannerInputController(Navigator navigator)
			: base(navigator)
		{
			_logger = new LoggingHelper("FormBatchScannerInputController");

            _batchScannerDeviceName = "";

            try
            {
                ISession taskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
                Hashtable sessionState = taskSession.GetBusinessObject("session-state") as Hashtable;
                _batchScannerDeviceName = sessionState["current-capture-device"].ToString();

                _docscannerdevice = (IDocumentScanCaptureDevice)DeviceManager.Instance.GetDevice(_batchScannerDeviceName);
                _capturedevice = (IFileCaptureDevice)DeviceManager.Instance.GetDevice(_batchScannerDeviceName);

                _logger.LogInfo("Document scanner device: " + _batchScannerDeviceName);
			}
			catch (Exception exc)
			{
                _logger.LogErr("Exception caught trying to create docscanner device" + exc.ToString());
			}

        }
		private object _pageEndedLock = new object();
		private int _firstSourceIndex = -1;
		private int _lastSourceIndex = -1;

		#region IController event handlers

		private FormBatchScannerInput.image_ReceivedHandler image_FormController;
		private FormBatchScannerInput.image_ErrorHandler image_Error;
		private FormBatchScannerInput.ThumbNailReadyHandler ThumbNailReady;
		private image_InvalidHandler image_Invalid;
		private image_BatchEndHandler image_BatchEnd;
		private DocScannerErrorHandler _docScannerError;
		private string _sourceCollectionName = "";
		private string _batchScannerDeviceName = "";

		public event FormBatchScannerInput.image_ReceivedHandler ImageReceived
		{
			add
			{
				FormBatchScannerInput.image_ReceivedHandler handler = image_FormController;
				FormBatchScannerInput.image_ReceivedHandler newHandler;
				do
				{
					newHandler = handler;
					FormBatchScannerInput.image_ReceivedHandler combinedHandler = (FormBatchScannerInput.image_ReceivedHandler)Delegate.Combine
						(newHandler, value);
					handler = System.Threading.Interlocked.
						CompareExchange<FormBatchScannerInput.image_ReceivedHandler>(ref image_FormController, combinedHandler, newHandler);
				}
				while (handler != newHandler);
			}
			remove
			{
				FormBatchScannerInput.image_ReceivedHandler handler = image_FormController;
				FormBatchScannerInput.image_ReceivedHandler newHandler;
				do
				{
					newHandler = handler;
					FormBatchScannerInput.image_ReceivedHandler combinedHandler = (FormBatchScannerInput.image_ReceivedHandler)Delegate.Remove
						(newHandler, value);
					handler = System.Threading.Interlocked.
						CompareExchange<FormBatchScannerInput.image_ReceivedHandler>(ref image_FormController, combinedHandler, newHandler);
				}
				while (handler != newHandler);
			}
		}

		public event FormBatchScannerInput.image_ErrorHandler ImageError
		{
			add
			{
				FormBatchScannerInput.image_ErrorHandler handler = image_Error;
				FormBatchScannerInput.image_ErrorHandler newHandler;
				do
				{
					newHandler = handler;
					FormBatchScannerInput.image_ErrorHandler combinedHandler = (FormBatchScannerInput.image_ErrorHandler)Delegate.Combine
						(newHandler, value);
					handler = System.Threading.Interlocked.
						CompareExchange<FormBatchScannerInput.image_ErrorHandler>(ref image_Error, combinedHandler, newHandler);
				}
				while (handler != newHandler);
			}
			remove
			{
				FormBatchScannerInput.image_ErrorHandler handler = image_Error;
				FormBatchScannerInput.image_ErrorHandler newHandler;
				do
				{
					newHandler = handler;
					FormBatchScannerInput.image_ErrorHandler combinedHandler = (FormBatchScannerInput.image_ErrorHandler)Delegate.Remove
						(newHandler, value);
					handler = System.Threading.Interlocked.
						CompareExchange<FormBatchScannerInput.image_ErrorHandler>(ref image_Error, combinedHandler, newHandler);
				}
				while (handler != newHandler);
			}
		}

		public event FormBatchScannerInput.ThumbNailReadyHandler ThumbnailReady
		{
			add
			{
				FormBatchScannerInput.ThumbNailReadyHandler handler = ThumbNailReady;
				FormBatchScannerInput.ThumbNailReadyHandler newHandler;
				do
				{
					newHandler = handler;
					FormBatchScannerInput.ThumbNailReadyHandler combinedHandler = (FormBatchScannerInput.ThumbNailReadyHandler)Delegate.Combine
						(newHandler, value);
					handler = System.Threading.Interlocked.
						CompareExchange<FormBatchScannerInput.ThumbNailReadyHandler>(ref ThumbNailReady, combinedHandler, newHandler);
				}
				while (handler != newHandler);
			}
			remove
			{
				FormBatchScannerInput.ThumbNailReadyHandler handler = ThumbNailReady;
				FormBatchScannerInput.ThumbNailReadyHandler newHandler;
				do
				{
					newHandler = handler;
					FormBatchScannerInput.ThumbNailReadyHandler combinedHandler = (FormBatchScannerInput.ThumbNailReadyHandler)Delegate.Remove
						(newHandler, value);
					handler = System.Threading.Interlocked.
						CompareExchange<FormBatchScannerInput.ThumbNailReadyHandler>(ref ThumbNailReady, combinedHandler, newHandler);
				}
				while (handler != newHandler);
			}
		}

		public event image_InvalidHandler ImageInvalid
		{
			add
			{
				image_InvalidHandler handler = image_Invalid;
				image_InvalidHandler newHandler;
				do
				{
					newHandler = handler;
					image_InvalidHandler combinedHandler = (image_InvalidHandler)Delegate.Combine
						(newHandler, value);
					handler = System.Threading.Interlocked.
						CompareExchange<image_InvalidHandler>(ref image_Invalid, combinedHandler, newHandler);
				}
				while (handler != newHandler);
			}
			remove
			{
				image_InvalidHandler handler = image_Invalid;
				image_InvalidHandler newHandler;
				do
				{
					newHandler = handler;
					image_InvalidHandler combinedHandler = (image_InvalidHandler)Delegate.Remove
						(newHandler, value);
					handler = System.Threading.Interlocked.
						CompareExchange<image_InvalidHandler>(ref image_Invalid, combinedHandler, newHandler);
				}
				while (handler != newHandler);
			}
		}

		public event image_BatchEndHandler ImageBatchEnd
		{
			add
			{
				image_BatchEndHandler handler = image_BatchEnd;
				image_BatchEndHandler newHandler;
				do
				{
					newHandler = handler;
					image_BatchEndHandler combinedHandler = (image_BatchEndHandler)Delegate.Combine
						(newHandler, value);
					handler = System.Threading.Interlocked.
						CompareExchange<image_BatchEndHandler>(ref image_BatchEnd, combinedHandler, newHandler);
				}
				while (handler != newHandler);
			}
			remove
			{
				image_BatchEndHandler handler = image_BatchEnd;
				image_BatchEndHandler newHandler;
				do
				{
					newHandler = handler;
					image_BatchEndHandler combinedHandler = (image_BatchEndHandler)Delegate.Remove
						(newHandler, value);
					handler = System.Threading.Interlocked.
						CompareExchange<image_BatchEndHandler>(ref image_BatchEnd, combinedHandler, newHandler);
				}
				while (handler != newHandler);
			}
		}

		public event DocScannerErrorHandler DocScannerError
		{
			add
			{
				DocScannerErrorHandler handler = _docScannerError;
				DocScannerErrorHandler newHandler;
				do
				{
					newHandler = handler;
					DocScannerErrorHandler combinedHandler = (DocScannerErrorHandler)Delegate.Combine
						(newHandler, value);
					handler = System.Threading.Interlocked.
						CompareExchange<DocScannerErrorHandler>(ref _docScannerError, combinedHandler, newHandler);
				}
				while (handler != newHandler);
			}
			remove
			{
				DocScannerErrorHandler handler = _docScannerError;
				DocScannerErrorHandler newHandler;
				do
				{
					newHandler = handler;
					DocScannerErrorHandler combinedHandler = (DocScannerErrorHandler)Delegate.Remove
						(newHandler, value);
					handler = System.Threading.Interlocked.
						CompareExchange<DocScannerErrorHandler>(ref _docScannerError, combinedHandler, newHandler);
				}
				while (handler != newHandler);
			}
		}

		#endregion

		#region IController Properties

		/// <summary>
		/// The number of images
		/// </summary>
		public int NumberOfImages
		{
			get
			{
				return _inputsources.Length;
			}
		}

		/// <summary>
		/// Gets number of sources in this batch
		/// </summary>
		public int NumberOfSources
		{
			get
			{
				return _capturedevice.NumberOfSources;
			}
		}

		/// <summary>
		/// Returns true if the document scanner task was started successfully
		/// </summary>
		public bool IsDocScannerOK
		{
			get
			{
				return _DocSannerOk;
			}
		}

		/// <summary>
		/// Returns true if a scan still has to be started
		/// </summary>
		public bool NeedScan
		{
			get
			{
				return _needScan;
			}
		}

		#endregion

		#region IController Methods

		public bool ValidateInputDevice()
		{
			return true;
		}

		public virtual void EnteringForm()
		{
			string newTaskID = State.TaskId.ToString();
			_resetSelectionStatus = (newTaskID != _taskID) ? true : false;
			_taskID = newTaskID;

			ISession currentSessionState = SessionManager.Instance.GetTaskSession(State.TaskId);
			_mike = currentSessionState.GetBusinessObject("mike") as MIKE;
			_sessionstate = (Hashtable)currentSessionState.GetBusinessObject("session-state");

			m_useImageSelectMode = true;
			if (State.Contains("FormBatchScannerInput.Selectable"))
			{
				string selectable = State["FormBatchScannerInput.Selectable"] as string;
				if (selectable != null && selectable.ToLower() == "false")
					m_useImageSelectMode = false;
			}

			_firstSourceIndex = -1;

			_lastSourceIndex = -1;

			bool bSkipNeedScan = false;
			if (_sessionstate.ContainsKey("docscanner-skip-instructions") == true)
				bSkipNeedScan = (bool)_sessionstate["docscanner-skip-instructions"];

			_needScan = true;
			if (bSkipNeedScan == true)
			{
				_sessionstate.Remove("docscanner-skip-instructions");
				DeselectAllImages();
				_needScan = false;
			}

			// if we're going back to instructions after a jam we don't need
			// to call StartScanTask() again
			if (_sessionstate.ContainsKey("docscanner-skip-instructions-jam") == true &&
				(bool)_sessionstate["docscanner-skip-instructions-jam"] == true)
			{
				_sessionstate.Remove("docscanner-skip-instructions-jam");
				_needScan = false;
			}

			//Check to see if there is a valid input source collection
			//if not, create a input source collection and move the existing
			//images to that source collection

			if (ShouldCreateInputSourceCollection == true)
			{
				CreateInputSourceCollection();
				AddExistingImages();
			}
			else
			{
				_sessionstate["current-input-source-collection"] = _sourceCollectionName;
			}

			_initialImageCount = NumberOfImages;

			if ((_initialImageCount > 0) && (UseBatchMode == false) && UseImageSelectMode == true)
			{
				IInputSource[] InputSrcs = _mike.GetSources(_sessionstate["current-input-source-collection"].ToString());
				foreach (IInputSource iSrc in InputSrcs)
				{
					if (iSrc.ClientData.Contains("selectedHint") && (bool)iSrc.ClientData["selectedHint"])
					{
						State["context-image-selected"] = iSrc;

						State["context-item-id-selected"] = CreateProductItem(iSrc).Identifier;
						break;

					} // end of it this source is selected
				} // end of foreach

			} // end of there are images and not batch mode and we can choose a selected image


			IDocumentScanCaptureEvents docScannerevents = (IDocumentScanCaptureEvents)_docscannerdevice;

			//Remove the events if already exists
			docScannerevents.PageEnded -= docscannerEvents_PageEnded;
			docScannerevents.TaskError -= docscannerEvents_TaskError;
			docScannerevents.TaskEnded -= docscannerEvents_TaskEnded;



			_thumbnailCacheCreated = false;
			CreateThumbnailCache();
			_thumbnailCacheCreated = true;

			ListenForEvents();

			if (NeedScan)
			{
				#region Setup Streak Filter

				int cookie = -1;
				if (_sessionstate.Contains("rapid-scanner-cookie"))
				{
					if (_sessionstate["rapid-scanner-cookie"] != null)
					{
						cookie = (int)_sessionstate["rapid-scanner-cookie"];
					}
				}

				if (-1 != cookie)
				{
					bool bStreakFilteringEnabled = true;

					// streak filtering is off when:
					// 1) setting UM_BATCH_SCANNER_STREAK_FILTERING_ENABLED is missing
					// 2) or the setting is hidden
					// 3) or the setting is disabled
					UserModeSettings.UserModeSetting streakFilteringSetting =
						new UserModeSettings.UserModeSetting("UM_BATCH_SCANNER_STREAK_FILTERING_ENABLED");
					if (streakFilteringSetting.Hidden == true ||
						streakFilteringSetting.IsEnabled("UM_BATCH_SCANNER_STREAK_FILTERING_ENABLED") == false)
					{
						// convert any hidden or unsupported to disabled
						streakFilteringSetting.SetEnabled("UM_BATCH_SCANNER_STREAK_FILTERING_ENABLED", false);

						bStreakFilteringEnabled = false;
					}

					_docscannerdevice.SetStreakFilter(cookie, bStreakFilteringEnabled);
					_logger.LogInfo("Batch scanner streak filtering is " + (bStreakFilteringEnabled == false ? "disabled" : "enabled"));

					{
						string keyPath = "StreakFilterConfig" + @"\" + _batchScannerDeviceName;

						_logger.LogInfo("keyPath = " + keyPath);

						if (Cfg.KeyExists(keyPath))
						{
							int streakFilterAggressiveness = Cfg.GetInt(keyPath, "StreakFilterAggressiveness", 0);
							_docscannerdevice.SetStreakAggressiveness(cookie, streakFilterAggressiveness);
							_logger.LogInfo("Batch scanner StreakFilterAggressiveness is " + streakFilterAggressiveness.ToString());
						}
						else
						// for a default 7230 device we know this will always be enabled, so log an error if this is missing
						if (bStreakFilteringEnabled == true)
						{
							_logger.LogErr("Cannot set StreakFilterAggressiveness - streak filtering is enabled for " + _batchScannerDeviceName + " but the device key for StreakFilterConfig is missing!");
						}
					}
				}
				#endregion
				else
				{
					_logger.LogErr("No cookie found to initiate batch scanner!");
					_DocSannerOk = false;
					return;
				}

				//Initiate the DocumentScanner Event with a cookie
				{
					if (!_docscannerdevice.StartScanTask(cookie))
					{
						_DocSannerOk = false;
						return;
					}
				}

				_DocSannerOk = true;
			}

			_currentPage = -1;

			for (int i = 0; i < NumberOfImages; i++)
			{
				if (UseImageSelectMode && _resetSelectionStatus == true)
				{
					if (UseBatchMode)
					{
						SetImageSelected(i, true);
					}
					else
					{
						SetImageSelected(i, false);
					}
				}

				if (((i + 1) % _iPicturesPerPage) == 1)
					_currentPage++;
				_thumbnailcache.InsertImage(i);
			}

			if (NumberOfImages > 0)
				_thumbnailcache.CurrentPage = _currentPage;
		}

		public bool ActionButtonClicked()
		{
			if (_inputsources.Length > 0)
			{
				EndListenForEvents();
				return true;
			}

			return false;
		}

		public void PreviousButtonClicked()
		{
			EndListenForEvents();
		}

		public void StartOverButtonClicked()
		{
			EndListenForEvents();
		}


		/// <summary>
		/// Call this method whenever the user selects/deselects an image (not in batch mode)
		/// </summary>
		public void SetImageSelected(int index, bool bSelected)
		{
			IInputSource[] inputSources = _mike.GetSources(_sessionstate["current-input-source-collection"].ToString());
			inputSources[index].ClientData["selectedHint"] = bSelected;

			if (bSelected == true)
			{
				ActiveUpsellHelper.Instance.quantityChanged(index, 1);
			}
			else
			{
				ActiveUpsellHelper.Instance.quantityChanged(index, 0);
			}

			if (!UseBatchMode)
			{
				State["context-image-selected"] = inputSources[index];

				State["context-item-id-selected"] = CreateProductItem(_inputsources[index]).Identifier;

			}
		}

		public void DeselectAllImages()
		{
			IInputSource[] inputSources = _mike.GetSources(_sessionstate["current-input-source-collection"].ToString());
			foreach (IInputSource iInputSource in inputSources)
			{
				iInputSource.ClientData["selectedHint"] = false;
			}
		}

		/// <summary>
		/// Thumbnail generation is disabled when there are no images
		/// This method must not be called when there are no images!
		/// </summary>
		/// <param name="imagepage"></param>
		public void GenerateThumbnail(int imagepage)
		{
			//if no images have been scanned yet, return immediately
			//this wil stop ThumbnailCache from crashing the app
			if (_currentPage == -1)
				return;

			if (NumberOfImages > 0)		//only generate thumbnail information if there are actually
			{
				_currentPage = imagepage;
				_thumbnailcache.CurrentPage = _currentPage;
			}
		}

		/// <summary>
		/// Clear the input source thumbnail collection, then re-display the instructions page
		/// </summary>
		public void ScanMore()
		{
			EndListenForEvents();
			this.Navigate("scanmore");
		}

		public bool UseBatchMode
		{
			get { return ("batch" == (string)State["application-mode"]); }
		}

		public void SetPicturesPerPage(int picturesPerPage)
		{
			_iPicturesPerPage = picturesPerPage;
		}

		public int NumberOfSelectedImages
		{
			get
			{
				int iNumSelectedImages = 0;

				IInputSource[] inputSources = _mike.GetSources(_sessionstate["current-input-source-collection"].ToString());
				foreach (IInputSource iInputSource in inputSources)
				{
					if (iInputSource.ClientData.Contains("selectedHint"))
					{
						if ((bool)iInputSource.ClientData["selectedHint"])
						{
							iNumSelectedImages++;
						}
					}
				}

				return iNumSelectedImages;
			}
		}

		public bool GetImageSelected(int index)
		{
			IInputSource[] inputSources = _mike.GetSources(_sessionstate["current-input-source-collection"].ToString());
			return (bool)inputSources[index].ClientData["selectedHint"];
		}

		public void PaperJam()
		{
			EndListenForEvents();

			// remember we are jammed so we don't call StartScanTask() again
			_sessionstate["docscanner-skip-instructions-jam"] = true;

			Navigate("scannerJam");
		}

		public bool UseImageSelectMode
		{
			get
			{
				return m_useImageSelectMode;
			}
		}

		public virtual bool ShowMaxCDPictureInfo
		{
			get
			{
				if (State.Contains("show-max-cd-pictures"))
				{
					string show_max_cd_pictures = (State["show-max-cd-pictures"]).ToString();
					if (show_max_cd_pictures != null && show_max_cd_pictures.ToLower().Equals("true"))
						return true;
					else
						return false;
				}
				else
					return false;
			}
		}

		public bool ShowMaxPicturesWarning
		{
			get
			{
				if (State.Contains("show-max-cd-pictures-warning"))
				{
					string show_max_pictures_warning = (State["show-max-cd-pictures-warning"]).ToString();
					if (show_max_pictures_warning != null && show_max_pictures_warning.ToLower().Equals("true"))
						return true;
					else
						return false;
				}
				else
					return false;
			}
		}

		public void PrepareToNavigate()
		{
			EndListenForEvents();
		}

		#endregion // end of IController methods

		class InputSourceExtraInfo
		{
			public InputSourceExtraInfo(bool bSelected)
			{
				_bSelected = bSelected;
			}

			public bool _bSelected;

			public ImageEdits _imageEdit;
		}
		#region IThumbnailCache.ISupplyRenderables implementation

		public int Count
		{
			get
			{
				if (_thumbnailCacheCreated == false)
				{
					return 0;
				}

				return _inputsources.Length;
			}
		}

		public IRenderable GetRenderableImage(int index)
		{
			if (index >= Count || index < 0)
				return null;

			return (IRenderable)_inputsources[index].Source;
		}

		#endregion

		#region event handlers

		private void docscannerEvents_PageEnded(string fileName)
		{
			//We have to make AddFile synchronized. Because the DocScanner
			//may run on a different thread
			lock (_pageEndedLock)
			{
				if (_docscannerdevice == null || _capturedevice == null)
				{
					_logger.LogErr("The device == null");
					return;
				}

				try
				{
					int index = _docscannerdevice.AddFile(fileName);

					_lastSourceIndex = index;

					if (_firstSourceIndex == -1)
					{
						_firstSourceIndex = index;
					}

					var ss = new List<ISource>() { _capturedevice.GetSource(index) }[0] as IImageSource;

					// Add new page to page list.
					image_FormController(NumberOfImages - 1, ss);
				}
				catch (Exception ex)
				{
					_logger.LogErr("docscannerEvents_PageEnded error: " + ex.ToString());
				}
			}//end of lock
		}

		private void docscannerEvents_TaskEnded()
		{
			_needScan = false;

			AddSources();

			if (image_BatchEnd != null)
			{
				image_BatchEnd();
			}
		}

		/// <summary>
		/// Go through the new sources and add them to be displayed
		/// </summary>
		void AddSources()
		{
			if (_lastSourceIndex == -1)
				return;

			for (int i = _firstSourceIndex; i <= _lastSourceIndex; i++)
			{
				// create new
				ISource[] iscsources = new ISource[1];
				iscsources[0] = _capturedevice.GetSource(i);
				_mike.AddSources(iscsources, _sessionstate["current-input-source-collection"].ToString(), State["application-name"].ToString());

				IInputSource[] inputSources = _mike.GetSources(_sessionstate["current-input-source-collection"].ToString());
				if (UseBatchMode)
				{
					inputSources[inputSources.Length - 1].ClientData.Add("selectedHint", true);
				}
				else
				{
					inputSources[inputSources.Length - 1].ClientData.Add("selectedHint", false);
				}
			}

			_currentPage = (NumberOfImages - 1) / _iPicturesPerPage;

			for (int i = _firstSourceIndex; i <= _lastSourceIndex; i++)
			{
				_thumbnailcache.InsertImage(i);
			}
		}

		private void docscannerEvents_TaskError(ErrorCode errorCode)
		{
			AddSources();

			if (_docScannerError != null)
			{
				_docScannerError(errorCode);
			}
		}

		#endregion

		#region helper methods

		/// <summary>
		/// Disable the changes in the input source and clear them out of the 
		/// thumbnail cache
		/// </summary>
		private void EndListenForEvents()
		{
			try
			{
				if (_thumbnailcache != null)
				{
					_thumbnailcache.StopCaching();
					_thumbnailcache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
					_thumbnailcache.FlushCache();
					_thumbnailcache.Dispose();
					_thumbnailcache = null;
				}

				//Stop sending events
				IDocumentScanCaptureEvents docscannerevents = (IDocumentScanCaptureEvents)_docscannerdevice;

				docscannerevents.PageEnded -= docscannerEvents_PageEnded;
				docscannerevents.TaskError -= docscannerEvents_TaskError;
				docscannerevents.TaskEnded -= docscannerEvents_TaskEnded;

				// make sure we stop the task before we exit
				if (_sessionstate.ContainsKey("rapid-scanner-cookie"))
					_docscannerdevice.StopScanTask((int)_sessionstate["rapid-scanner-cookie"]);

			}
			catch (Exception exc)
			{
                _logger.LogErr("Exception caught trying to end listen for events " + exc.ToString());
			}
		}

		private void ListenForEvents()
		{
			try
			{
				_thumbnailcache.OnImageReady += new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);

				//Add support for upsell
				ActiveUpsellHelper.Instance.startMonitoring(State);
				_thumbnailcache.StartCaching();

				IDocumentScanCaptureEvents events = (IDocumentScanCaptureEvents)_docscannerdevice;
				events.PageEnded += docscannerEvents_PageEnded;
				events.TaskError += docscannerEvents_TaskError;
				events.TaskEnded += docscannerEvents_TaskEnded;

			}
			catch (Exception exc)
			{
                _logger.LogErr("Exception caught trying to end listen for events " + exc.ToString());
            }
        }

        private IProductItem CreateProductItem(IInputSource inputSource)
        {
            // create a product item the way they do everywhere else...
            // in FormInstructionsControllerBase
            IProductItem productItem = null;
            try
            {
                Velneto.PM.Common.Session.ISession taskSession = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(this.State.TaskId);

                MIKE mike = taskSession.GetBusinessObject("mike") as MIKE;
                string strDest = "";
                string[] strDestinations = null;
                string productID = (string)State["CURRENTPRODUCTID"];
                if ((productID == null) || (productID.Length <= 0))
                {
                    productID = (string)State["default-product"];
                }
                string mediaID = (string)this.State["media-type"];
                string appName = (string)this.State["application-name"];

                // need to find first destination
                // Pass in the media type - should always work.

                string destination = (string)this.State["Destination"];
                if (destination == null)
                {
                    destination = "";
                }

                // in case of behind the counter thermal printers look up in product.xml in pathway of BehindTheCounterThermal
                bool bBehindTheCounterThermal = false;
                if (destination.Equals("BehindTheCounterThermal"))
                {
                    bBehindTheCounterThermal = true;
                }
                //
                ProductSupportMgr.Mgr.GetProductDestinationsAvailable(productID, mediaID, bBehindTheCounterThermal, out strDestinations);
                if ((strDestinations != null) && (strDestinations.Length > 0))
                {
                    strDest = strDestinations[0];
                }

                productItem = mike.CreateItem((Velneto.PM.MIKEObjects.IProductItem)null, inputSource, productID,
                    strDest, appName, null);

                // Make sure we use the editing size from the input source if it is specified...
                // But that is done inside the MIKE object now.
            }
            catch (Exception exc)
            {
                throw new Exception("FormWirelessInstructionsController - Exception creating a product item to use", exc);
            }
            return productItem;
        }

        /// <summary>
        /// This method is the first step in creating the files needed by the document scanners
        /// The app project establishes which files are used; we need to know this so we can make sure
        /// the directories are created in the right place.
        /// 
        /// We assume that the default directory specified by the capture device is the same as the app directory
        /// and therefore all other directories follow the same prescription: a root specified by the app.config file
        /// and then a path dependent upon the App.DirectoryName and the cookie of the specific task instance.
        /// 
        /// The methods first strips the Task ID off the end of the name and then uses whatever string is appended 
        /// to the for the directory.
        /// </summary>
        private void CreateFileArea(string sourceSuffix)
        {
            try
            {
                string strippedFileFolder = StripTaskIdFolder(this._capturedevice.FileFolders);

                string appDirectory = String.Concat(this._capturedevice.InputDrives, ":\\", strippedFileFolder, "\\",
                    FOLDER_PREFIX, State.TaskId.ToString(), "_", sourceSuffix);

                System.IO.Directory.CreateDirectory(appDirectory);
                this._capturedevice.FileFolders = strippedFileFolder + "\\" + FOLDER_PREFIX + State.TaskId.ToString()
                    + "_" + sourceSuffix;
            }
            catch (Exception exc)
            {
                _logger.LogErr("Exception caught trying to create directory: " + exc.ToString());
            }
        }

        /// <summary>
        /// For now, only one input source can exist Set it to be the new input
        /// source which each wireless picture should be added the collection.
        /// return the src collection name
        /// </summary>
        private string CreateInputSourceCollection()
        {
            
            string index = "0";

            //Get the count of the existing input source collection.
            string[] srcCollections = _mike.EnumInputSourceCollections();
            if (srcCollections != null)
            {
                index = srcCollections.Length.ToString();
            }
            string sourcecollection = SOURCE_COLLECTION_STRING + index;
            _sessionstate["current-input-source-collection"] = sourcecollection;
            _mike.CreateInputSourceCollection(sourcecollection, true, false, _capturedevice);
            _sessionstate["current-input-source-collection"] = sourcecollection;

            return index;
        }

        ///<summary> 
        /// This method is called when an image is pre-rendered. Wireless interface form is listening for that event 
        ///and it will fire the local event to pass the image to the forms.
        /// </summary>
        private void ThumbnailCache_OnImageReady(int pageIndex, int imageIndexWithinPage, int imageIndexOverall, Image img)
        {
            //we don't care about any images not on the current page
            //overall index might not be reliable if the user deletes images
            //however, the pageindex cannot change
            if ((pageIndex != _currentPage) || (imageIndexOverall >= this.NumberOfImages))
                return;
            if (ThumbNailReady != null)
            {
                ThumbNailReady(imageIndexOverall, img);
            }
        }

        /// <summary>
        /// If the input source list contains the image passed, return true
        /// </summary>
        /// <param name="fileName">image to find</param>
        /// <returns>true, if the image is in the list</returns>
        private bool InputSourceContainsImage(string fileName)
        {

            string currentFileName = null;
            int currentFileNameIndex = 0;
            bool isInputSource = false;
            _inputSourceIndex = 0;

            for (int i = 0; i < NumberOfImages; i++)
            {
                //get the name of the file from the input sources
                currentFileName = _inputsources[i].Source.OriginalFileName;

                //remove the path from the filename
                currentFileNameIndex = currentFileName.LastIndexOf(@"\");
                currentFileName = currentFileName.Substring(currentFileNameIndex + 1);

                if (currentFileName == fileName)
                {
                    isInputSource = true;
                    _inputSourceIndex = i;
                    break;
                }
            }
            return isInputSource;
        }

        /// <summary>
        /// This method looks for the matching image in the input sources so that
        /// it can be properly deleted.
        /// </summary>
        /// <param name="fullfileName">Image to find.</param>
        /// <returns>the matching image</returns>
        private int FindImageInInputSource(string fullfileName)
        {
            for (int i = 0; i < NumberOfImages; i++)
            {
                if (  fullfileName == _inputsources[i].Source.OriginalFileName)
                {
                    return i;
                }
            }
            return -1;
        }
        
        private void CreateThumbnailCache()
        {
            _thumbnailcache = new ThumbnailCache(this, 100, _iPicturesPerPage,
                1, 1, 0, 1);
        }

        private bool ShouldCreateInputSourceCollection
        {
            get
            {
                _sourceCollectionName = "";
                bool bShouldCreate = true;
                try
                {
                    string[] srcCollections = _mike.EnumInputSourceCollections();
                    foreach (string name in srcCollections)
                    {
                        if (name.StartsWith(SOURCE_COLLECTION_STRING) == true)
                        {
                            bShouldCreate = false;
                            _sourceCollectionName = name;
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                    //leaving the catch blank.
                }
                return bShouldCreate;
            }
        }

        /// <summary>
        /// This method will go through the _capturedevice to get a list of the source
        /// and insert them into the input source collection.
        /// </summary>
        private void AddExistingImages()
        {
            //Enumerate the captrue device source list for existing images.
            for (int x = 0; x < _capturedevice.NumberOfSources; x++)
            {
                // create a new ISource[] object from one new VelnetoSource made out of the current 
                //_capturedevice[x] image.
                ISource[] iscsources = new ISource[1];
                iscsources[0] = _capturedevice.GetSource(x);
                _mike.AddSources(iscsources, _sessionstate["current-input-source-collection"].ToString(), State["application-name"].ToString());
            }
        }

        /// <summary>
        /// Pair Directory specified most tasks with directories that are uniquely specified by the cookie for
        /// this instance of the task.  This method removes that from a path so that it can be reused with different
        /// tasks.
        /// </summary>
        /// <param name="folder"></param>
        /// <returns></returns>
        private string StripTaskIdFolder(string folder)
        {
            int locOffolderName = folder.IndexOf("\\" + FOLDER_PREFIX);

            if (locOffolderName != -1)
            {
                return folder.Substring(0, locOffolderName);
            }
            return folder;
        }

        #endregion

        
	}
}
