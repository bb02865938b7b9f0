/*
 * Drives a film-scanning screen. From the current order's settings it builds a FilmScanJob and
 * sends it to the shared film scanner. The scanner reports back through ScannerEventHandler, and
 * each event is looked up in a configuration action map keyed by job error, machine state, job
 * status and roll type. The settings found there change CurrentState, queue follow-up scanner
 * calls on other threads, send status text to the form and navigate. The Enable*, Show* and key
 * queries read that state so the form knows which buttons and pictures to show. EnteringForm must
 * run first to set the foreground order, and that order id then moves through background and
 * capturing as the order is handed to the capture controller.
 */
namespace Velneto.DPS.EnterOrder
{
	using System;
	using System.Windows.Forms;
	using System.Diagnostics;
	using System.Collections;
	using Microsoft.ApplicationBlocks.UIProcess;
	using Velneto.DPS.AppObjects;
	using Velneto.DPS.ManageOrders;
	using Velneto.RetailPlatform.Config;
	using Velneto.RetailPlatform.BusinessObjects;
	using Velneto.RetailPlatform.Logging;
	using Velneto.RetailPlatform.DeviceManager;
	using Velneto.RetailPlatform.Device;
	using Velneto.RetailPlatform.Common;
	using Velneto.RetailPlatform.Fx35Endpoints;
	using System.Threading;
	using Velneto.RetailPlatform.RPMonitorWorker;
	using Velneto.RetailPlatform.ShoppingCart;

	/// <summary>
	/// FormScanController encapsulate behaviors of Scan form.
	/// </summary>
	public class FormScanFilmController: FormDPSBaseController, ScannerDeviceInterface, CoWorkerQueueHelper.ICoWorker
	{
		/// <summary>
		/// Screen state read by every Enable* query, ImageDatabaseKey and the status routing in
		/// ScannerResponseOperations; set directly by user actions and by the action map's
		/// "MachineState" setting.
		/// </summary>
		private enum CurrentState 
		{
			PREP,
			WAITINGFORFILM,
			SCANNING,
			PROCESSING,
			IDLE,
			CANCELLED,
			TRACKTEST,
			BUSY
		};
		/// <summary>
		/// Follow-up scanner actions chosen by the action map; CallScanner runs TRYSCANAGAIN on a
		/// dedicated thread and the others on the thread pool.
		/// </summary>
		private enum ScannerCallType 
		{
			TRYSCANAGAIN,
			TRYCANCELAGAIN,
			TRYSTOPOPERATION,
			TRYINITIALIZE
		};
		
		// Specify number of imported files
		private static int _totalprocessingstrips						= 0;

		// Private Data
		private IFilmToFilesDeviceInterface _filmscanner				= null;
		/// <summary>
		/// Connection through which the monitor worker delivers co-worker events to NewMessage.
		/// </summary>
		private CoWorkerQueueHelper _queueHelper						= null;
		private FilmScanJob _filmscanjob								= null;
		private CurrentState _currentstate								= CurrentState.IDLE;
		private FilmRollType _rolltype									= FilmRollType.RollTypeFull;
		private int _totalscannedimages									= 0;
		/// <summary>
		/// Value of the action map's "TabIndictator" setting from the last scanner event, or "None"
		/// right after EnteringForm.
		/// </summary>
		private string _tabindicator										= null;
		/// <summary>
		/// Order being scanned on this screen; -1 once it has been handed on or cancelled. It
		/// starts at 0, which ScannerResponseOperations treats as having no foreground order.
		/// </summary>
		private int _foregroundorderid									= 0;
		/// <summary>
		/// Order that finished scanning through a "continue" navigation and waits for a "capture"
		/// navigation; -1 when none.
		/// </summary>
		private int _backgroundorderid									= -1;
		/// <summary>
		/// Order whose frames _backgroundcapturer is capturing; CaptureCompleteHandler sets it back
		/// to -1 in scan mode.
		/// </summary>
		private int _capturingorderid									= -1;
		private string _UIorderid										= null;
		/// <summary>
		/// Set when strip mode reaches _stripmodeframelimit; it blocks retry in IDLE until the next
		/// EnteringForm resets it.
		/// </summary>
		private bool _maxFrameLimitReached								= false;
		/// <summary>
		/// Set by a FILM_INSERT_TIMEOUT error; in strip mode this is the only way retry becomes
		/// enabled in IDLE.
		/// </summary>
		private bool _filminsertiontimeoutstate							= false;
		private	int _stripmodeframelimit								= 0;
		private FormFilmCaptureProgressController _backgroundcapturer	= null;
		private LoggingHelper m_log										= null;
		/// <summary>
		/// Maps order id strings to the roll type they were scanned with, so FindActionMapKey picks
		/// Full or Strip per order even after _rolltype changes for a later order.
		/// </summary>
		private Hashtable _currentorders								= null;
		private bool _scanmode											= false;
		/// <summary>
		/// True from EnteringForm until LeavingForm; the controller navigates only while it is set.
		/// </summary>
		private bool _thisformvalid										= false;
		private Thread _tryAgainMinion									= null;
		/// <summary>
		/// When true, a pending delayed retry in StartScanner sends no job. Static, so it is shared
		/// by all instances of this controller.
		/// </summary>
		private static bool _lastjobcancelled							= true;

		public event StatusUpdateHandler StatusUpdate;
		public event ProcessNavigationHandler ProcessNavigation = null;
		
		/// <summary>
		/// FormScanController constructor
		/// </summary>
		/// <param name="navigator"></param>
		public FormScanFilmController(Navigator navigator) : base(navigator)
		{
			m_log = new LoggingHelper("DPSFormScanFilm");
			try 
			{
				// If the scanner interface cannot be obtained or cast, the catch leaves
				// _filmscanner null and EnteringForm then opens the form in CANCELLED.
				_filmscanner = (IFilmToFilesDeviceInterface) FilmScannerHelper.Instance.ScannerInterface;
				_filmscanner.FilmToFilesEvent += new FilmToFilesEventDelegate(ScannerEventHandler);
			}
			catch (Exception ex)
			{
				m_log.LogErr("Cannot find film scanner!  " + ex.Message + ex.StackTrace);
				_filmscanner = null;
			}
			// Connecting here lets the monitor worker's cancel events reach NewMessage.
			_queueHelper = new CoWorkerQueueHelper(this);
			_queueHelper.ConnectToWorkerQueues();
			_backgroundcapturer = new FormFilmCaptureProgressController(navigator);
			// A finished background capture clears the capturing order through
			// CaptureCompleteHandler.
			_backgroundcapturer.OnCaptureComplete += new CaptureCompleteDelegate(CaptureCompleteHandler);
			_backgroundorderid = -1;
			_capturingorderid = -1;
			_currentstate = CurrentState.IDLE;
			_filminsertiontimeoutstate = false;
			_currentorders = new Hashtable();
		}
		
		/// <summary>
		/// Returns false for a full roll and true for any other roll type, so the button appears
		/// only for cut strips.
		/// </summary>
		public bool ShowDoneScanning()
		{
			if (OrderSettingsHelper.GetRollType(InputSource.FILM) == FilmRollType.RollTypeFull)
			{
				return false;
			}
			return true;
		}

		public bool ShowNumScanned()
		{
			if (OrderSettingsHelper.GetRollType(InputSource.FILM) == FilmRollType.RollTypeFull)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Done Scanning is allowed only in the quiet states, and only once frames exist and no
		/// submitted strip is still waiting for JOB_COMPLETE. For example, 12 frames with 1 strip
		/// in process gives false, and 12 frames with 0 strips gives true.
		/// </summary>
		public bool EnableDoneScanningKey()
		{
			switch (_currentstate)
			{
				case CurrentState.PREP:
				case CurrentState.WAITINGFORFILM:
				case CurrentState.IDLE:
				case CurrentState.CANCELLED:
					if (_totalscannedimages > 0 && _totalprocessingstrips <= 0)
					{
						return true;
					}
					return false;
				case CurrentState.SCANNING:
				case CurrentState.PROCESSING:
				case CurrentState.TRACKTEST:
				case CurrentState.BUSY:
					return false;
				default:
					break;
			}
			return true;
		}

		/// <summary>
		/// Film can be moved only when the scanner is idle or cancelled.
		/// </summary>
		public bool EnableFilmMovementKeys()
		{
			switch (_currentstate)
			{
				case CurrentState.PREP:
				case CurrentState.WAITINGFORFILM:
				case CurrentState.SCANNING:
				case CurrentState.PROCESSING:
				case CurrentState.TRACKTEST:
				case CurrentState.BUSY:
					return false;
				case CurrentState.IDLE:
				case CurrentState.CANCELLED:
					return true;
				default:
					break;
			}
			return true;
		}

		/// <summary>
		/// Deleting the order is blocked only while frames are actually being scanned.
		/// </summary>
		public bool EnableDeleteOrderKey()
		{
			switch (_currentstate)
			{
				case CurrentState.PREP:
				case CurrentState.WAITINGFORFILM:
				case CurrentState.PROCESSING:
				case CurrentState.IDLE:
				case CurrentState.CANCELLED:
				case CurrentState.TRACKTEST:
				case CurrentState.BUSY:
					return true;
				case CurrentState.SCANNING:
					return false;
				default:
					break;
			}
			return true;
		}

		public bool EnableStopFilmKey()
		{
			switch (_currentstate)
			{
				case CurrentState.PREP:
				case CurrentState.WAITINGFORFILM:
				case CurrentState.SCANNING:
				case CurrentState.TRACKTEST:
					return true;
				case CurrentState.PROCESSING:
				case CurrentState.IDLE:
				case CurrentState.CANCELLED:
				case CurrentState.BUSY:
					return false;
				default:
					break;
			}
			return true;
		}

		/// <summary>
		/// In CANCELLED, retry is allowed for full rolls only. In IDLE it is blocked once the strip
		/// frame limit has been hit, and for cut strips it also needs a film-insertion timeout
		/// first.
		/// </summary>
		public bool EnableRetryOrderKey()
		{
			switch (_currentstate)
			{
				case CurrentState.PREP:
				case CurrentState.WAITINGFORFILM:
				case CurrentState.SCANNING:
				case CurrentState.PROCESSING:
				case CurrentState.TRACKTEST:
				case CurrentState.BUSY:
					return false;
				case CurrentState.CANCELLED:
					if (_rolltype == FilmRollType.RollTypeCutstrips)
					{
						return false;
					}
					return true;
				case CurrentState.IDLE:
					if (_maxFrameLimitReached)
					{
						return false;
					}
					if (_rolltype == FilmRollType.RollTypeCutstrips && !_filminsertiontimeoutstate)
					{
						return false;
					}
					return true;
				default:
					break;
			}
			return true;
		}

		public bool EnableReconnectKey()
		{
			switch (_currentstate)
			{
				case CurrentState.PREP:
				case CurrentState.WAITINGFORFILM:
				case CurrentState.SCANNING:
				case CurrentState.PROCESSING:
				case CurrentState.TRACKTEST:
				case CurrentState.BUSY:
					return false;
				case CurrentState.IDLE:
				case CurrentState.CANCELLED:
					return true;
				default:
					break;
			}
			return true;
		}
		
		public bool EnableTrackTestKey()
		{
			switch (_currentstate)
			{
				case CurrentState.PREP:
				case CurrentState.WAITINGFORFILM:
				case CurrentState.IDLE:
				case CurrentState.CANCELLED:
					return true;
				case CurrentState.SCANNING:
				case CurrentState.PROCESSING:
				case CurrentState.TRACKTEST:
				case CurrentState.BUSY:
					return false;
				default:
					break;
			}
			return true;
		}
		
		public bool EnableCalibrationKey()
		{
			switch (_currentstate)
			{
				case CurrentState.PREP:
				case CurrentState.WAITINGFORFILM:
				case CurrentState.IDLE:
				case CurrentState.CANCELLED:
					return true;
				case CurrentState.SCANNING:
				case CurrentState.PROCESSING:
				case CurrentState.TRACKTEST:
				case CurrentState.BUSY:
					return false;
				default:
					break;
			}
			return true;
		}

		public string VideoDatabaseKey()
		{
			return "";
		}

		/// <summary>
		/// Waiting, scanning and track test show a roll or a strip picture depending on _rolltype,
		/// while CANCELLED and BUSY share the error picture.
		/// </summary>
		public string ImageDatabaseKey()
		{
			switch (_currentstate)
			{
				case CurrentState.PREP:
				case CurrentState.PROCESSING:
				case CurrentState.IDLE:
					return "FormScanFilm.Init";
				case CurrentState.WAITINGFORFILM:
				case CurrentState.SCANNING:
				case CurrentState.TRACKTEST:
					if (FilmRollType.RollTypeFull == _rolltype)
					{
						return "FormScanFilm.ScanRoll";
					}
					return "FormScanFilm.ScanStrips";
				case CurrentState.CANCELLED:
					return "FormScanFilm.Error";
				case CurrentState.BUSY:	
					return "FormScanFilm.Error";
				default:
					break;
			}
			return "";
		}

		public string StateString()
		{
			return _currentstate.ToString();
		}

		public string TabIndictor()
		{
			return _tabindicator;
		}

		public string OrderID()
		{
			return _UIorderid;
		}

		public void SetScanMode(bool scanmode)
		{
			_scanmode = scanmode;
		}

		public bool GetScanMode()
		{
			return _scanmode;
		}
		
		/// <summary>
		/// Builds the scan job for the order held in State and sends it to the scanner. Results
		/// arrive later and asynchronously through ScannerEventHandler.
		/// </summary>
		public void EnteringForm()
		{
			try
			{
				// Without a scanner, the form opens in CANCELLED and sends no job.
				if (null == _filmscanner)
				{
					_currentstate = CurrentState.CANCELLED;
					return;
				}
				_thisformvalid					= true;
				_tabindicator					= "None";
				// The capture directory is cleared only when no earlier order is waiting for or
				// undergoing capture, so that order's files are kept.
				if ((_backgroundorderid == -1) && (_capturingorderid == -1))
				{					
					Velneto.RetailPlatform.Device.IDirectoryCleanableCaptureDevice directoryCleanableCaptureDevice = _filmscanner as Velneto.RetailPlatform.Device.IDirectoryCleanableCaptureDevice;
					if (directoryCleanableCaptureDevice != null)
					{
						directoryCleanableCaptureDevice.CleanUpDirectory();
					}
				}
				// Needs State to hold "objBoOrder" and a cart keyed by its id. If either is
				// missing, the catch logs the exception and no job is sent.
				IBusinessObj _boOrder			= State["objBoOrder"] as IBusinessObj;
				string cartid					= "scOrderEntryShoppingCart_" + _boOrder.Id;
				IShoppingCart scart				= State[cartid] as IShoppingCart;
				_UIorderid						= scart.GetAttribute("ordernumber").ToString();
				_foregroundorderid				= (int) _boOrder.Id;
				// Frame total at which strip mode stops accepting strips; 40 when the setting is
				// absent.
				_stripmodeframelimit			= Cfg.GetInt("AppObjectsSettings\\FilmScannerSettings", "StripModeFrameLimit", 40);
				_filmscanjob					= new FilmScanJob();
				
				_filmscanjob.FilmFormat			= FilmFormat.FORMAT_35;
				_filmscanjob.JobId				= _foregroundorderid;

				if (OrderSettingsHelper.GetBWFilm(InputSource.FILM))
				{
					_filmscanjob.FilmType		= FilmType.BLACK_WHITE;
				}
				else
				{
					_filmscanjob.FilmType		= FilmType.COLOR_NEGATIVE;
				}
				if (OrderSettingsHelper.GetDigitalICE(InputSource.FILM))
				{
					_filmscanjob.Dice			= DiceState.DICE_ENABLE;
				}
				else
				{
					_filmscanjob.Dice			= DiceState.DICE_DISABLE;
				}
				// KPT conversion, convert to normal setting when order/input kpt setting is On
				if (ImageProcessing.KPTOn == OrderSettingsHelper.GetKPT(InputSource.FILM))
				{
					_filmscanjob.KPT			= KPTState.KPT_ENABLE;
				}
				else
				{
					_filmscanjob.KPT			= KPTState.KPT_DISABLE;
				}
				// High maps to RESOLUTION_2 and medium to RESOLUTION_3. Low maps to RESOLUTION_4
				// when 16 Base scanning is enabled; otherwise it falls back to RESOLUTION_3, the
				// same as medium.
				switch (OrderSettingsHelper.GetScanResolution(InputSource.FILM))
				{
					case FilmScanResolution.ScanResHigh:
						_filmscanjob.Resolution	= Resolution.RESOLUTION_2;
						break;
					case FilmScanResolution.ScanResMedium:
						_filmscanjob.Resolution = Resolution.RESOLUTION_3;
						break;
					case FilmScanResolution.ScanResLow:
						if (FilmScannerHelper.Instance.Is16BaseScanningEnabled)
						{
							_filmscanjob.Resolution	= Resolution.RESOLUTION_4;
						}
						else
						{
							_filmscanjob.Resolution	= Resolution.RESOLUTION_3;
						}
						break;
				}
				_rolltype						= OrderSettingsHelper.GetRollType(InputSource.FILM);
				switch (_rolltype)
				{
					case FilmRollType.RollTypeFull:
						// Hashtable.Add throws if this order id is already recorded; the catch
						// then logs the error and the job is not sent.
						_currentorders.Add(_foregroundorderid.ToString(), FilmRollType.RollTypeFull);
						_filmscanjob.StripType	= StripType.UNCUT;
						break;
					case FilmRollType.RollTypeCutstrips:
						_currentorders.Add(_foregroundorderid.ToString(), FilmRollType.RollTypeCutstrips);
						_filmscanjob.StripType	= StripType.CUT;
						break;
				}
				// Resets the per-order counters before the job starts. Clearing _lastjobcancelled
				// allows a later delayed retry to resend this job.
				_maxFrameLimitReached			= false;
				_totalscannedimages				= 0;
				_currentstate					= CurrentState.PREP;
				_filminsertiontimeoutstate		= false;
				_lastjobcancelled				= false;				
				
				_filmscanner.ScanJob(_filmscanjob);
						
			}
			catch (Exception ex)
			{
				m_log.LogErr("Error starting scanner: " + ex.Message + ex.StackTrace);
			}
		}

		public void LeavingForm()
		{
			// ensure background try again thread is closed out
			if (null != _tryAgainMinion)
			{
				// Aborting raises ThreadAbortException inside StartScanner, which logs it, so no
				// delayed ScanJob runs after the form is left.
				_tryAgainMinion.Abort();
				_tryAgainMinion = null;
			}
			_lastjobcancelled = true;
			_thisformvalid = false;

		}

		/// <summary>
		/// Stops scanning and hands the foreground order straight to the background capturer,
		/// skipping the wait for a "capture" navigation.
		/// </summary>
		public void ThinkAndNavigate()
		{
			_lastjobcancelled = true;
			_currentstate = CurrentState.CANCELLED;
			_filmscanner.StopOperation();
			// Must run before _foregroundorderid is cleared, because it builds its State keys from
			// that id.
			UpdateStateObjects();
			_backgroundcapturer.DoBegin(FilmScannerHelper.Instance.ScannerDeviceName, _foregroundorderid);
			_capturingorderid = _foregroundorderid;
			_backgroundorderid = -1;
			_foregroundorderid = -1;
			if (_thisformvalid) 
			{ 
				m_log.LogInfo("Navigating with continue");
				LeavingForm();
				this.Navigate("continue");
			}
		}

		/// <summary>
		/// BUSY disables most keys until a scanner event maps to another state.
		/// </summary>
		public void ReverseFilm()
		{
			_lastjobcancelled = true;
			_currentstate = CurrentState.BUSY;
			_filmscanner.MoveFilm(false, 5);
		}

		/// <summary>
		/// Cancels the scanner job but keeps the order. Clearing the strip count makes Done
		/// Scanning depend only on the frames already scanned.
		/// </summary>
		public void PauseFilm()
		{
			_lastjobcancelled = true;
			_currentstate = CurrentState.CANCELLED;
			_totalprocessingstrips = 0;
			_filmscanner.CancelOperation(_foregroundorderid);
		}

		public void ForwardFilm()
		{
			_lastjobcancelled = true;
			_currentstate = CurrentState.BUSY;
			_filmscanner.MoveFilm(true, 5);
		}

		/// <summary>
		/// Also reached from NewMessage when the monitor cancels the order. It removes the order
		/// from the worker flow and from State before navigating.
		/// </summary>
		public void CancelOrder()
		{
			_lastjobcancelled = true;
			_currentstate = CurrentState.CANCELLED;
			_totalprocessingstrips = 0;
			_filmscanner.CancelOperation(_foregroundorderid);
			if (-1 != _foregroundorderid)
			{
				_queueHelper.CancelOrderOnFlow(_foregroundorderid);
				CleanupStateObjects(_foregroundorderid);
			}
			if (_thisformvalid)
			{
				m_log.LogInfo("Navigating with cancel");
				LeavingForm();
				this.Navigate("cancel");
			}

		}

		/// <summary>
		/// Resends the job built in EnteringForm. The state is left for scanner events to set, and
		/// the cleared timeout flag disables strip-mode retry until another timeout.
		/// </summary>
		public void RetryOrder()
		{
			_lastjobcancelled = false;
			_filminsertiontimeoutstate = false;
			_filmscanner.ScanJob(_filmscanjob);
		}

		public void RunTrackTest()
		{
			_currentstate = CurrentState.BUSY;
			_filmscanner.RunFilmTrackTest();
		}

		public void RunCorrections()
		{
			_currentstate = CurrentState.BUSY;
			_filmscanner.RunCorrections();
		}

		/// <summary>
		/// Blocks the calling thread for 1 to 3 seconds. For example, with an active foreground
		/// order and no background order it waits 1 s after cancelling, 1 s after directory
		/// cleanup, and 1 s more, for 3 s in total.
		/// </summary>
		public void ReconnectScanner()
		{
			_currentstate = CurrentState.BUSY;
			UpdateFormStatus("FormScanFilm.Toobusy");
			if (-1 != _foregroundorderid)
			{
				_queueHelper.CancelOrderOnFlow(_foregroundorderid);
				_filmscanner.CancelOperation(_foregroundorderid);
				Thread.Sleep(1000);  //added timeout to allow contention to clear.
			}

			if (_backgroundorderid == -1)
			{
				Velneto.RetailPlatform.Device.IDirectoryCleanableCaptureDevice directoryCleanableCaptureDevice = _filmscanner as Velneto.RetailPlatform.Device.IDirectoryCleanableCaptureDevice;
				if (directoryCleanableCaptureDevice != null)
				{
					directoryCleanableCaptureDevice.CleanUpDirectory();
				}
				Thread.Sleep(1000);  //added timeout to allow contention to clear and dir cleanup to complete.
			}
			Thread.Sleep(1000); //add an extra amount
			_filmscanner.ConnectRetry();
		}

		public void Ping()
		{
			_filmscanner.Ping();
		}
		
		/// <summary>
		/// Handles every scanner job event. The counters are updated before the action map is
		/// applied, so the mapped actions and the log see the new totals.
		/// </summary>
		private void ScannerEventHandler(Object sender, Fx35MachineState state, Fx35JobState status, Fx35JobError jobError, object o, int jobId)
		{
			// Check for finished strip or roll here
			if (status == Fx35JobState.JOB_SUCCESS)
			{
				// Adds the scanner's FramesScanned value to the order's running total.
				_totalscannedimages += _filmscanner.FramesScanned();
			}
			if (status == Fx35JobState.JOB_COMPLETE && _totalprocessingstrips > 0)
			{
				// Counts strips submitted but not yet complete; it never drops below zero.
				_totalprocessingstrips--;
			}
			if (status == Fx35JobState.JOB_SUBMITTED && jobError == Fx35JobError.JOB_ERROR_NONE)
			{
				_totalprocessingstrips++;
			}
			if (jobError == Fx35JobError.FILM_INSERT_TIMEOUT)
			{
				_filminsertiontimeoutstate = true;
			}
			// In strip mode, once the total reaches the limit (say 36 frames plus a 4-frame strip
			// against a limit of 40), the mapped actions still run, but the state is then forced
			// to IDLE, overriding the map. A stop is also queued after a successful job.
			if (_rolltype == FilmRollType.RollTypeCutstrips && _totalscannedimages >= _stripmodeframelimit)
			{
				ScannerResponseOperations(state, status, jobError, jobId);
				if (status == Fx35JobState.JOB_SUCCESS)
				{
					CallScanner(ScannerCallType.TRYSTOPOPERATION);
				}
				_currentstate = CurrentState.IDLE;
				_maxFrameLimitReached = true;
				UpdateFormStatus("FormScanFilm.MaxLimitReached");
			}
			else
			{
				ScannerResponseOperations(state, status, jobError, jobId);
			}
		}

		/// <summary>
		/// Only in scan mode does a finished capture free the order's roll-type entry and the
		/// capturing slot.
		/// </summary>
		private void CaptureCompleteHandler()
		{
			if (_scanmode)
			{
				if (_currentorders.ContainsKey(_capturingorderid.ToString()))
				{
					_currentorders.Remove(_capturingorderid.ToString());
				}
				_capturingorderid		= -1;			
			}
		}
		
		/// <summary>
		/// Sends the form a status key together with the current frame count.
		/// </summary>
		private void UpdateFormStatus(string statusstring)
		{
			if (StatusUpdate != null)
			{
				StatusUpdate(statusstring, _totalscannedimages);
			}
		}

		/// <summary>
		/// Copies the order and cart objects into State's "bOrderSavedData" table under keys such
		/// as "boOrder_17" and "boCart_17". Existing entries are kept, not replaced.
		/// </summary>
		private void UpdateStateObjects()
		{
			try 
			{
				if (!State.Contains("bOrderSavedData"))
				{
					State.Add("bOrderSavedData", new Hashtable());
				}
				Hashtable savedstate			= State["bOrderSavedData"] as Hashtable;
				
				string cartid					= "scOrderEntryShoppingCart_" + _foregroundorderid.ToString();
				string orderid					= "boOrder_" + _foregroundorderid.ToString();
				string cartidlabel				= "boCart_" + _foregroundorderid.ToString();
				if (!savedstate.Contains(orderid))
				{
					savedstate.Add(orderid, State["objBoOrder"]);
				}
				if (!savedstate.Contains(cartidlabel))
				{
					savedstate.Add(cartidlabel, State[cartid]);
				}
			}
			catch (Exception ex) 
			{
				m_log.LogErr("Exception caught trying to save state variables. " + ex.Message + ex.StackTrace);
			};
		}

		/// <summary>
		/// Removes the given order's cart and the shared "objBoOrder" entry, whichever order that
		/// entry belongs to.
		/// </summary>
		private void CleanupStateObjects(int orderID)
		{
			try
			{
				string cartid		= "scOrderEntryShoppingCart_" + orderID.ToString();
				if (State.Contains(cartid)) 
				{
					State.Remove(cartid);
				}
				if (State.Contains("objBoOrder")) 
				{
					State.Remove("objBoOrder");
				}
			}
			catch (Exception ex)
			{
				m_log.LogErr("CleanupStateObjects - an exception while cleaning up State objects: " + ex);
			}
		}

		/// <summary>
		/// The unused parameter fits the WaitCallback signature used by CallScanner.
		/// </summary>
		private void StopScanner(object dummy)
		{
			_lastjobcancelled = true;
			_filmscanner.StopOperation();			
		}

		private void CancelScanner(object dummy)
		{
			_lastjobcancelled = true;
			_filmscanner.CancelOperation(_foregroundorderid);			
		}

		private void InitScanner(object dummy)
		{
			// We need to make sure that the user hasn't hit cancel before the initialize operation begins 
			// (cancel will initialize the scanner)
			if (_currentstate != CurrentState.CANCELLED)
			{
				DeviceManager.Instance.InitDevices();
			}
		}

		/// <summary>
		/// This method retries to initialize the scanner if the previous try doesn't work.  It's on a
		/// seperate thread so that the interface isn't blocked while waiting for the scanner.
		/// </summary>
		private void StartScanner()
		{
			try 
			{
				// The 5 second wait lets a cancel, stop or form exit set _lastjobcancelled first,
				// in which case no job is sent.
				Thread.Sleep(5000);
				if (!_lastjobcancelled)
				{
					_filmscanner.ScanJob(_filmscanjob);
				}
			} 
			catch (ThreadAbortException) 
			{
				m_log.LogInfo("FormScanFilmController background retry thread aborted.");
			} 
			catch (Exception ex) 
			{
				m_log.LogErr("Exception caught trying to retry scanner. " + ex.Message + ex.StackTrace);
			}
		}
		
		/// <summary>
		/// Returns at once and does the work off the calling thread. Keeping the retry thread in
		/// _tryAgainMinion lets LeavingForm abort it.
		/// </summary>
		private void CallScanner(ScannerCallType scannercall)
		{
			switch (scannercall)
			{
				case ScannerCallType.TRYSCANAGAIN:
					_tryAgainMinion					= new Thread(new ThreadStart(StartScanner));
					_tryAgainMinion.Name			= "Try Again Minion Thread";
					_tryAgainMinion.Priority		= ThreadPriority.Normal;
					_tryAgainMinion.Start();
					break;
				case ScannerCallType.TRYCANCELAGAIN:
					ThreadPool.QueueUserWorkItem(new WaitCallback(this.CancelScanner));
					break;
				case ScannerCallType.TRYSTOPOPERATION:
					ThreadPool.QueueUserWorkItem(new WaitCallback(this.StopScanner));
					break;
				case ScannerCallType.TRYINITIALIZE:
					ThreadPool.QueueUserWorkItem(new WaitCallback(this.InitScanner));
					break;
			}
			return;
		}
		
		/// <summary>
		/// Walks the config path ScannerActionMap\error\state\status\Full-or-Strip and substitutes
		/// "default" from the first missing level down. For example, if the error and state keys
		/// exist but the status key does not, it returns
		/// ScannerActionMap\error\state\default\default.
		/// </summary>
		private string FindActionMapKey(Fx35MachineState state, Fx35JobState status, Fx35JobError jobError, int orderid)
		{
			// Find the action map for the given states
			string keybase							= "ScannerActionMap\\";
			string tempstring						= keybase;

			// jobError key
			tempstring								= keybase + jobError.ToString();
			if (!Cfg.KeyExists(tempstring))
			{
				return keybase + "default\\default\\default\\default";
			}

			// State key
			keybase									= tempstring + "\\";
			tempstring								= keybase + state.ToString();
			if (!Cfg.KeyExists(tempstring))
			{
				return keybase + "default\\default\\default";
			}

			// Status key
			keybase									= tempstring + "\\";
			tempstring								= keybase + status.ToString();
			if (!Cfg.KeyExists(tempstring))
			{
				return keybase + "default\\default";
			}

			// LID key
			keybase									= tempstring + "\\";
			// Uses the roll type recorded for this order, so a background order's events match its
			// own type; unknown ids fall back to the current _rolltype.
			FilmRollType rolltype					= _rolltype;
			if (_currentorders.ContainsKey(orderid.ToString()))
			{
				rolltype = (FilmRollType)_currentorders[orderid.ToString()];
			}
			if (rolltype == FilmRollType.RollTypeFull)
			{
				tempstring							= keybase + "Full";
			}
			else
			{
				tempstring							= keybase + "Strip";
			}
			if (!Cfg.KeyExists(tempstring))
			{
				return keybase + "default";
			}
			return tempstring;
		}

		/// <summary>
		/// Reads the mapped settings for this event, each defaulting to "None". It applies the
		/// state before queuing a scanner call so that InitScanner sees the new state.
		/// </summary>
		private void ScannerResponseOperations(Fx35MachineState state, Fx35JobState status, Fx35JobError jobError, int orderid)
		{
			try 
			{
				// Get the action group key for the given states
				string actionkey		= FindActionMapKey(state, status, jobError, orderid);
				
				// Grab the settings from the Cfg file
				string newState			= Cfg.GetString(actionkey, "MachineState", "None");
				string instructions		= Cfg.GetString(actionkey, "Instructions", "None");
				string scannercall		= Cfg.GetString(actionkey, "ScannerCall", "None");
				string navigation		= Cfg.GetString(actionkey, "Navigation", "None");
				string logging			= Cfg.GetString(actionkey, "LogMessage", "None");
				_tabindicator			= Cfg.GetString(actionkey, "TabIndictator", "None");

				// Processing of the Cfg settings
				ProcessNewState(newState);
				ProcessScannerCall(scannercall);
				// The foreground order's events always update the form. Other ids update it only
				// when id 0 arrives while IDLE, CANCELLED or BUSY, or while the foreground id is
				// still 0.
				if (orderid == _foregroundorderid)
				{
					UpdateFormStatus(instructions);
				}
				else
				{
					if (orderid == 0 && (_currentstate == CurrentState.IDLE || _currentstate == CurrentState.CANCELLED || _currentstate == CurrentState.BUSY))
					{
						UpdateFormStatus(instructions);
					}
					else if (_foregroundorderid == 0)
					{
						UpdateFormStatus(instructions);
					}
				}

				// Logging of the results
				string messagesummary	= "State: "		+ state.ToString() +
					"\nStatus: "	+ status.ToString() +
					"\nError: "	+ jobError.ToString() +
					"\nScanned Frames: "		+ _totalscannedimages.ToString() +
					"\nProcessing Strips: "	+ _totalprocessingstrips.ToString();

				string messagedetails	= "Lookup key: "	+ actionkey + 
					"\nNew state: "			+ newState + 
					"\nNew instructions: "	+ instructions + 
					"\nScanner call: "		+ scannercall +
					"\nNavigation: "			+ navigation +
					"\nLog message "			+ logging;
				
				string riskdetails		= "Status update received for order id " + orderid.ToString() +
					"\nForeground order id = " + _foregroundorderid.ToString() +
					"\nBackground order id = " + _backgroundorderid.ToString() +
					"\nCapturing order id = "  + _capturingorderid.ToString();

				// "Error" and "Warning" choose the log level; any other value, including "None",
				// is logged as info.
				if (logging == "Error")
				{
					m_log.LogErr ("ERROR!!!\n\n" + messagesummary + "\n\n" + riskdetails + "\n\n" + messagedetails + "\n\n");
				}
				else if (logging == "Warning")
				{
					m_log.LogWarn("WARNING!!!\n\n" + messagesummary + "\n\n" + riskdetails + "\n\n" + messagedetails + "\n\n");
				}
				else
				{
					m_log.LogInfo("INFO!!!\n\n" + messagesummary + "\n\n" + riskdetails + "\n\n" + messagedetails + "\n\n");
				}

				// Navigation calls - must do last since things can happen AFTER navigation (during same state data scope)
				ProcessNavigationCall(navigation);
				
			} 
			catch (Exception ex) 
			{
				m_log.LogErr("ERROR!!! Unhandled exception caught.\n\n" + ex.Message + ex.StackTrace);
			};
		}

		/// <summary>
		/// Maps the configured state name to CurrentState; "None" and any unknown name leave the
		/// state unchanged.
		/// </summary>
		private void ProcessNewState(string state)
		{
			switch (state)
			{
				case "None":
					break;
				case "Initializing":
					_currentstate	= CurrentState.PREP;
					break;
				case "WaitingForFilm":
					_currentstate = CurrentState.WAITINGFORFILM;
					break;
				case "Scanning":
					_currentstate = CurrentState.SCANNING;
					break;
				case "Processing":
					_currentstate = CurrentState.PROCESSING;
					break;
				case "Idle":
					_currentstate = CurrentState.IDLE;
					break;
				case "Cancelled":
					_currentstate = CurrentState.CANCELLED;
					break;
				case "Busy":
					_currentstate = CurrentState.BUSY;
					break;
				case "TrackTest":
					_currentstate = CurrentState.TRACKTEST;
					break;
			}
		}
		
		/// <summary>
		/// "ScanJob" starts the delayed retry thread; unknown values and "None" are ignored.
		/// </summary>
		private void ProcessScannerCall(string scannercall)
		{
			switch (scannercall)
			{
				case "ScanJob":
					CallScanner(ScannerCallType.TRYSCANAGAIN);
					break;
				case "CancelJob":
					CallScanner(ScannerCallType.TRYCANCELAGAIN);
					break;
				case "Initialize":
					CallScanner(ScannerCallType.TRYINITIALIZE);
					break;
				case "None":
					break;
			}
		}

		private void ProcessNavigationCall(string navcall)
		{
			// "continue" goes to the ProcessNavigation subscriber when there is one; every other
			// value, and "continue" without a subscriber, is handled here directly.
			if (null != ProcessNavigation && 0 == string.Compare(navcall, "continue"))
			{
				ProcessNavigation(navcall);
			}
			else
			{
				ProcessNavigationCallInUIThread(navcall);
			}
		}

		/// <summary>
		/// Acts only in scan mode. "continue" parks the foreground order as background, "cancel"
		/// drops it, and "capture" starts capturing the parked order.
		/// </summary>
		public void ProcessNavigationCallInUIThread(string navcall)
		{
			// ignore if not in scan mode 
			if (!_scanmode)  
			{
				return;
			}
			else
			{
				switch (navcall)
				{
					case "None":
						return;
					case "continue":
						// Saves the order before its id moves to the background slot, because the
						// save keys are built from the foreground id.
						UpdateStateObjects();
						_backgroundorderid	= _foregroundorderid;
						_foregroundorderid	= -1;
						if (_thisformvalid)
						{
							LeavingForm();
							this.Navigate("continue");
						}
						break;
					case "cancel":
						// Clears the capture directory only when no other order still needs its
						// files.
						if ((_backgroundorderid == -1) && (_capturingorderid == -1))
						{							 
							Velneto.RetailPlatform.Device.IDirectoryCleanableCaptureDevice directoryCleanableCaptureDevice = _filmscanner as Velneto.RetailPlatform.Device.IDirectoryCleanableCaptureDevice;
							if (directoryCleanableCaptureDevice != null)
							{
								directoryCleanableCaptureDevice.CleanUpDirectory();
							}
						}
						CleanupStateObjects(_foregroundorderid);
						_foregroundorderid	= -1;
						if (_thisformvalid)
						{
							LeavingForm();
							this.Navigate("cancel");
						}
						break;
					case "capture":
						// Does nothing when no order is parked, so a repeated "capture" cannot
						// start a second capture.
						if (_backgroundorderid != -1)
						{
							_backgroundcapturer.DoBegin(FilmScannerHelper.Instance.ScannerDeviceName, _backgroundorderid);
							_capturingorderid		= _backgroundorderid;
							_backgroundorderid		= -1;						
						}
						break;
				}
			}
		}

		/// <summary>
		/// Handles monitor co-worker events. A message for another order is left in the queue after
		/// a 100 ms pause; only a message for the foreground order is removed and acted on, and
		/// only cwCancelOrderID does anything.
		/// </summary>
		public void NewMessage(MessagingHelper msgHelper, MessageReceivedEventArgs args)
		{
			QueueHelperMessage qMsg					= (QueueHelperMessage) args._message;
			string mID								= qMsg._msgId;
			EventForCoWorkers msg					= (EventForCoWorkers) qMsg._msg;
			RPMonitorWorker.CoWorkerEvent e			= msg.Event;
			int orderID								= msg.OrderID;

			// Hopefully this shouldn't occur too often, but since the MonitorWorker isn't receiving 
			// thread notifications of catastrophic events, this works around the supposed race condition.
			if (orderID != _foregroundorderid)
			{
				Thread.Sleep(100);	// Wait for new current order id to get set
				return;
			}
			_queueHelper.RemoveMessage(mID);
			switch (e)
			{
				case RPMonitorWorker.CoWorkerEvent.cwCancelOrderID:
					CancelOrder();
					break;
				default:
					m_log.LogWarn("Received invalid message: " + e.ToString());
					break;
			}
		}
	}
}
