/*
 * Acts as the client of a remote scanner server: calls go out through a remoting proxy under
 * short, long or init timeouts, and status messages come back on a receiver thread. Start,
 * progress and end messages are routed by the current scan type, guarded by _lockScanType, to
 * per-type events raised asynchronously. A scan end resets the type to Unknown and, for full scans
 * and both calibrations, releases the server lock. While a lock token is held, a one-shot timer
 * ends the scan with a timeout if the server goes quiet. Prescans locate the print and feed the
 * image source, media validation and CheckForSources events; initialization polls the server in
 * steps, may auto-calibrate, and grouping algorithms come from configuration.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Threading;
using System.Collections;
using System.Diagnostics;
using System.Messaging;
using System.Runtime.InteropServices;
using FileReaderLib;
using IMXCOMIMAGESOURCECTRLLib;
using IMXMEMORYSINKCTRLLib;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Network;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Input.Grouping;
using Velneto.RetailPlatform.Input.Sorting;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.PrintScanner;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.PrintScanner
{
	/// <summary>
	/// This class acts as a client to the ScannerServer.
	/// </summary>
	public partial class ScannerClient : CaptureDevice, IScannerClient, IScannerClientDevice, ISharedCaptureDevice2, IFileCaptureDevice2
	{
        #region Constants

		/// <summary>
		/// Key names read under CfgClientRoot ("PrintScanner\client"): the remoting config file
		/// name, the server response timeout, the init polling duration and the compression applied
		/// to copied files.
		/// </summary>
		private const string _CFG_ROOT = "PrintScanner", _CFG_VALUE_NAME_CLIENTCONFIGFILENAME = "clientconfigfilename", _CFG_VALUE_NAME_SERVERRESPONSETIMEOUTSECONDS = "serverresponsetimeoutseconds", _CFG_VALUE_NAME_INIT_SERVER_DURATION_SECONDS = "init_server_duration_seconds", _CFG_VALUE_NAME_COPIED_FILE_COMPRESSION = "copied_file_compression";
		private const string _CFG_REMOTING_ROOT = "PrintScannerCaptureRemoting", _CFG_VALUE_SCANNER_SERVER_NAME = "RemoteScannerHost", _CFG_VALUE_SCANNER_SERVER_PORT = "RemoteScannerHostPort";
		private const string _CFG_TOKEN_SCAN_OUTPUT_DIRECTORY = "{customer-assets-root}";
		private const string _CFG_SCANNER_ORIGIN_ROOT = "PrintScannerOrigin";
		private const string _CFG_VALUE_AUTO_CALIBRATION_ENABLED = "AutoCalibrationEnabled";
		private const string _CFG_VALUE_AUTO_CALIBRATION_INTERVAL = "AutoCalibrationInterval";
		private const string _CFG_SCANNER_ORIGIN_SETTINGS = "PrintScannerOriginSettings\\PrintScannerOrigin";
		private const string _CFG_VALUE_LAST_CALIBRATION_TIME = "LastCalibrationTime";
		private const int _STATUS_RECEIVER_PORT = 32166;
		/// <summary>
		/// Marks "no lock held" for _lockToken; IsScannerLockedbyThisClient and
		/// UpdateServerResponseTimeout compare against it, and the timeout handler resets the token
		/// to it.
		/// </summary>
		private const long _INVALID_LOCK_TOKEN = -1;
		private const int _DEFAULT_SCANNER_COVER_VALUE = 200;
		/// <summary>
		/// Cached remote call timeouts. TimeSpan.Zero means "not read yet", so a configured value
		/// of 0 seconds makes the config be read again on every access.
		/// </summary>
		private TimeSpan _remoteTimeoutShort = TimeSpan.Zero, _remoteTimeoutLong = TimeSpan.Zero, _remoteTimeoutInit = TimeSpan.Zero;
		private const string _MEDIA_DEVICE_TYPE = "IDS_EPSON_SCANNER_KIOSK_DEVICE";
		private long _lockToken = _INVALID_LOCK_TOKEN;
		private object _lockLockToken = new Object(), _lockScanType = new Object();
		/// <summary>
		/// Last progress percentage written to the trace. Starting at 100 means only 0 and 100 are
		/// traced until a 0 report arrives (see ScanProgressed).
		/// </summary>
		private int _lastScanProgress = 100;
		/// <summary>
		/// Result of the latest scanner calibration, written by ScanEnded when a calibration ends
		/// and polled by DoAutoCalibration, which uses ScanAlreadyInProgress as its "still waiting"
		/// marker.
		/// </summary>
		private ClientScanResult _autoCalibrationStatus = ClientScanResult.UnknownError;
		private const byte _IS_SCANNER_READY_RETRIES = 12;
		/// <summary>
		/// Pause between passes of the DoInitDevice polling loop; that loop also stops once fewer
		/// than this many seconds remain before its deadline.
		/// </summary>
		private const short _IS_SCANNER_READY_SLEEP_SECONDS = 10;
		/// <summary>
		/// Error IDs that DoInitDevice stores in _errorID, one for a locked scanner and one for
		/// every other failure.
		/// </summary>
		private const string _ERROR_ID_SCANNER_LOCKED = "-2147467259";
		private const string _ERROR_ID_UNKNOWN_ERROR = "-2147417851";

        #endregion Constants

        #region Properties

        /// <summary>
        /// Lazily created shared logger; the field is static, so every ScannerClient instance
        /// writes through the same "PrintScannerClient" log.
        /// </summary>
        internal static ILoggingHelper Log
        {
            get
            {
                if (null == _log)
                    _log = new LoggingHelper("PrintScannerClient");

                return _log;
            }
        }

        /// <summary>
        /// Picks the tracer priority from the log level once (levels 1 to 4 map to s, l, h and x)
        /// and caches it in a static field, so later log level changes do not alter it.
        /// </summary>
        private static Tracer Trace
        {
            get
            {
                if ( null == _trace )
                {
                    if (1 == Log.LogLevel)
                        _trace = new Tracer( "ScannerClient", MsgPrio.s );
                    else if (2 == Log.LogLevel)
                        _trace = new Tracer("ScannerClient", MsgPrio.l );
                    else if (3 == Log.LogLevel)
						_trace = new Tracer("ScannerClient", MsgPrio.h);
                    else if(4 == Log.LogLevel)
                        _trace = new Tracer("ScannerClient", MsgPrio.x );
                }

                return _trace;
            }
        }

		public bool IsDebuggingEnabled
		{
			get
			{
				// Debugging is switched on by the mere presence of a file named "debug" in the
				// qualified customer assets root; the file's content is never read.
				return File.Exists(Path.Combine(PathAccessor.Qualify(_CFG_TOKEN_SCAN_OUTPUT_DIRECTORY), "debug"));
			}
		}

		public ClientScanResult LastResult
		{
			get;
			set;
		}

		public bool IsScannerLockedbyThisClient
		{
			get
			{
				return _INVALID_LOCK_TOKEN != _lockToken;
			}
		}

		public string ScannerServerName
		{
			get
			{
				// With no explicit name set, falls back to ScannerServer.ScannerServerName and
				// caches it; setting null or empty makes the next read fall back again.
				if (String.IsNullOrEmpty(_scannerServerName))
				{
					_scannerServerName = ScannerServer.ScannerServerName;
				}

				return _scannerServerName;
			}
			set
			{
				_scannerServerName = value;
			}
		}

		private string CfgClientRoot
		{
			get
			{
				return _CFG_ROOT + "\\client";
			}
		}

		/// <summary>
		/// Lazily created remoting helper used both to build the proxy and for every timed remote
		/// call below.
		/// </summary>
		private RemotingClientHelper Client
		{
			get
			{
				if (null == _client)
				{
					_client = new RemotingClientHelper();
				}

				return _client;
			}
		}

		private IPrintScanner PrintScanner
		{
			get
			{
				// The proxy is created once and cached. If GetRemoteObject returns false or
				// throws, the field stays null and the next access tries again. A null proxy makes
				// the callers' handler delegate construction throw, which their catch blocks turn
				// into failure results.
				if (null == _printScanner)
				{
					//Get the torel path to the config file
					string configFileName = Cfg.GetString(CfgClientRoot, _CFG_VALUE_NAME_CLIENTCONFIGFILENAME);

					//Qualify the config file
					configFileName = PathAccessor.Qualify(configFileName);

					object remoteObject;

					try
					{
						if (Client.GetRemoteObject(configFileName, typeof(IPrintScanner), ScannerServerName, -1, out remoteObject))
						{
							_printScanner = (IPrintScanner)remoteObject;
						} 
					}
					catch (Exception e)
					{
						Trace.TraceError("ScannerClient - exception getting the ScannerServer. {0}", e.Message);
						Log.LogErr("PrintScanner - exception getting the ScannerServer.{0}{0}{1}", Environment.NewLine, e);
					}
				}

				return _printScanner;
			}
		}

        #endregion Properties

		#region Members

		private ReceiverMSMQ _statusReceiver;
		/// <summary>
		/// Scan type awaiting server messages; Unknown means none. It is guarded by _lockScanType
		/// and reset to Unknown at the end of ScanEnded.
		/// </summary>
		private ScanType _currentScanType;
		private RemotingClientHelper _client;
        private IPrintScanner _printScanner;
		private System.Threading.Timer _serverResponseTimeout;
		/// <summary>
		/// Image source from the last successful prescan; replaced on each one and returned by
		/// GetSource.
		/// </summary>
		private IScanImageSource2 _lastScanImageSource;
		private string _scannerServerName = null;
		/// <summary>
		/// True only while a lock requested through RequestLock was granted; ReleaseMaintainedLock
		/// clears it before releasing or cancelling.
		/// </summary>
		private bool _maintainLock = false;
		/// <summary>
		/// Keeps the three CheckForSources handlers from being attached more than once.
		/// </summary>
		private bool _isSubscribedToCheckForSources = false;
		/// <summary>
		/// True only when the latest prescan ended successfully with a print on the platen;
		/// together with _lastScanImageSource it drives ValidateMedia.
		/// </summary>
		private bool _prescanFoundPrint = false;

		private static ILoggingHelper _log = null;
		private static Tracer _trace = null;

		/// <summary>
		/// Context handed to every grouping algorithm built in PotentialGroupAlgs; UsableGroupAlgs
		/// stamps DeviceName on it before asking each algorithm IsUsable.
		/// </summary>
		protected IGroupContext2 _groupContext = new GroupContext();

		#endregion

        #region Events

        /// <summary>
        /// Each scan type has start, progress and end events; ScanStarted, ScanProgressed and
        /// ScanEnded choose among them by _currentScanType, and both prescan types share the
        /// prescan events.
        /// </summary>
        public event EventHandler<ClientScanEventArgs> OnPrescanStart;
		public event EventHandler<ClientScanProgressEventArgs> OnPrescanProgress;
		public event EventHandler<ClientScanEndEventArgs> OnPrescanEnd;
		public event EventHandler<ClientScanEventArgs> OnScanStart;
		public event EventHandler<ClientScanProgressEventArgs> OnScanProgress;
		public event EventHandler<ClientScanEndEventArgs> OnScanEnd;
		public event EventHandler<ClientScanEventArgs> OnScannerCalibrationStart;
		public event EventHandler<ClientScanProgressEventArgs> OnScannerCalibrationProgress;
		public event EventHandler<ClientScannerCalibrationEndEventArgs> OnScannerCalibrationEnd;
		public event EventHandler<ClientScanEventArgs> OnPrinterCalibrationScanStart;
		public event EventHandler<ClientScanProgressEventArgs> OnPrinterCalibrationScanProgress;
		public event EventHandler<ClientScanEndEventArgs> OnPrinterCalibrationScanEnd;

        #endregion

        /// <summary>
        /// Lazily filled algorithm caches; null means "not built yet", and once built they are not
        /// rebuilt when the configuration changes.
        /// </summary>
        private ArrayList _potentialGroupAlgs = null;
        protected ArrayList _usableGroupAlgs = null;

		private ReceiverMSMQ StatusReceiver
		{
			get
			{
				// Created on first access, which also attaches the status handler and starts
				// receiving. DoInitDevice detaches and disposes it, so the next access builds a
				// new receiver.
				if (null == _statusReceiver)
				{
					_statusReceiver = new ReceiverMSMQ();
					_statusReceiver.OnStatusReceived += new EventHandler<ScannerServerStatusEventArgs>(_statusReceiver_OnStatusReceived);
					_statusReceiver.BeginReceivingStatus();
				}

				return _statusReceiver;
			}
		}

		/// <summary>
		/// Reads and writes through this property take _lockLockToken, so the timer thread, the
		/// status thread and callers see one consistent token.
		/// </summary>
		private long LockToken
		{
			get
			{
				lock (_lockLockToken)
				{
					return _lockToken;
				}
			}
			set
			{
				lock (_lockLockToken)
				{
					_lockToken = value;
				}
			}
		}

		private TimeSpan InitServerDuration
		{
			get
			{
				// Read from config on every access, unlike the cached remote timeouts, so a change
				// takes effect at the next initialization.
				int seconds = Cfg.GetInt(CfgClientRoot, _CFG_VALUE_NAME_INIT_SERVER_DURATION_SECONDS);
				return new TimeSpan(0, 0, seconds);
			}
		}

		private TimeSpan ServerResponseTimeout
		{
			get
			{
				// Also read on every access, so each rearm of the response timer uses the value
				// configured at that moment.
				int seconds = Cfg.GetInt(CfgClientRoot, _CFG_VALUE_NAME_SERVERRESPONSETIMEOUTSECONDS);

				return new TimeSpan(0, 0, seconds);
			}
		}

		private TimeSpan RemoteTimeoutShort
		{
			get
			{
				if (TimeSpan.Zero == _remoteTimeoutShort)
				{
					int seconds = Cfg.GetInt(CfgClientRoot, "remotetimeoutshortseconds");
					_remoteTimeoutShort = new TimeSpan(0, 0, seconds);
				}

				return _remoteTimeoutShort;
			}
		}

		private TimeSpan RemoteTimeoutLong
		{
			get
			{
				if (TimeSpan.Zero == _remoteTimeoutLong)
				{
					int seconds = Cfg.GetInt(CfgClientRoot, "remotetimeoutlongseconds");
					_remoteTimeoutLong = new TimeSpan(0, 0, seconds);
				}

				return _remoteTimeoutLong;
			}
		}

		private short CopiedFileCompression
		{
			get
			{
				// Values above short.MaxValue are clamped with a warning: a configured 40000
				// yields 32767. The value goes to the ScanImageSource built after each successful
				// prescan.
				int ret = Cfg.GetInt(CfgClientRoot, _CFG_VALUE_NAME_COPIED_FILE_COMPRESSION);
				if (short.MaxValue < ret)
				{
					Log.LogWarn("ScannerClient.get_CopiedFileCompression - the configured value {0} is greater than the maximum allowed by a short ({1}). The short MaxValue is being returned.", ret, short.MaxValue);
					return short.MaxValue;
				}
				else
				{
					return (short)ret;
				}
			}
		}

		private bool ScannerFoundPreviously
		{
			get
			{
				// "Found previously" only means the stored last model string is non-empty,
				// whatever its content.
				if (!String.IsNullOrEmpty(GetLastScannerKioskID()))
					return true;

				return false;
			}
			set
			{
				if (value)
				{
					// Stored as the upper-cased model plus "SCANNER", so a model "x100" gives
					// "X100SCANNER". If GetScannerModel fails it returns an empty string,
					// "SCANNER" is still stored, and the flag still reads true.
					string lastScannerModelFound = GetScannerModel().ToUpper() + "SCANNER";
					Cfg.SetString("PrintScannerCaptureDeviceValues", "LastScannerModelFound", lastScannerModelFound);
					Log.LogInfo("set_ScannerFoundPreviously - setting last scanner to '{0}'.", lastScannerModelFound);
				}
				else
				{
					Cfg.SetString("PrintScannerCaptureDeviceValues", "LastScannerModelFound", string.Empty);
					Log.LogInfo("set_ScannerFoundPreviously - removing last scanner.");
				}
			}
		}
		/// <summary>
		/// Derives the full-scan file name from a prescan name: "img-prescan.bmp" gives "img.bmp".
		/// Without the suffix, or with the suffix at position 0, the result is an empty string.
		/// </summary>
		private string CreateFileNameFromPrescanFileName(string prescanFileName)
		{
			string fileName = string.Empty;
			int index = prescanFileName.IndexOf("-prescan.bmp");
			if (0 < index)
			{
				fileName = prescanFileName.Substring(0, index) + ".bmp";
			}

			return fileName;
		}

		#region Event raising and handlers

		private void ScanStarted(ClientScanEventArgs args)
		{
			// The scan type is read under _lockScanType, which BeginPrinterCalibrationScan holds
			// while starting a scan and recording its type, so a start message for that scan waits
			// until its type is set.
			lock (_lockScanType)
			{
				switch (_currentScanType)
				{
					case ScanType.Prescan:
						Trace.TraceMarker("ScannerClient - prescan start ({0}).", LockToken);
						RaiseOnPrescanStart(args);
						break;
					case ScanType.PrescanDefined:
						Trace.TraceMarker("ScannerClient - prescan defined start ({0}).", LockToken);
						RaiseOnPrescanStart(args);
						break;
					case ScanType.Scan:
						Trace.TraceMarker("ScannerClient - scan start ({0}).", LockToken);
						RaiseOnScanStart(args);
						break;
					case ScanType.ScannerCalibration:
						Trace.TraceMarker("ScannerClient - scanner calibration start ({0}).", LockToken);
						RaiseOnScannerCalibrationStart(args);
						break;
					case ScanType.PrinterCalibration:
						Trace.TraceMarker("ScannerClient - printer calibration scan start ({0}).", LockToken);
						RaiseOnPrinterCalibrationScanStart(args);
						break;
					default:
						Trace.TraceWarning("ScannerClient - unhandled scan start scan type '{0}'.", _currentScanType);
						break;
				}
			}
		}

		/// <summary>
		/// Routes progress to the event for the current scan type, then throttles the trace output
		/// for it.
		/// </summary>
		private void ScanProgressed(ClientScanProgressEventArgs args)
		{
			lock (_lockScanType)
			{
				string startMsg = string.Empty;
				switch (_currentScanType)
				{
					case ScanType.Prescan:
						startMsg = "ScannerClient - prescan progress";
						RaiseOnPrescanProgress(args);
						break;
					case ScanType.PrescanDefined:
						startMsg = "ScannerClient - prescan defined progress";
						RaiseOnPrescanProgress(args);
						break;
					case ScanType.Scan:
						startMsg = "ScannerClient - scan progress";
						RaiseOnScanProgress(args);
						break;
					case ScanType.ScannerCalibration:
						startMsg = "ScannerClient - scanner calibration progress";
						RaiseOnScannerCalibrationProgress(args);
						break;
					case ScanType.PrinterCalibration:
						startMsg = "ScannerClient - printer calibration scan progress";
						RaiseOnPrinterCalibrationScanProgress(args);
						break;
					default:
						startMsg = "ScannerClient - unhandled scan progress (this may be normal if scan cancelled)";
						Trace.TraceWarning("ScannerClient - unhandled scan progress scan type '{0}'  (this may be normal if scan cancelled).", _currentScanType);
						break;
				}

				// Traces only 0%, 100% and steps of at least 10 points over the last traced value.
				// After a traced 0, reports of 5, 12, 18 and 25 trace 12 and 25; because
				// _lastScanProgress starts at 100, nothing from 1 to 99 is traced before a 0
				// arrives.
				if(0 == args.PercentProgress
					|| 100 == args.PercentProgress 
					|| 10 <= args.PercentProgress - _lastScanProgress)
				{
					Trace.TraceDebug("{0} {1}% ({2}).", startMsg, args.PercentProgress, LockToken);
					_lastScanProgress = args.PercentProgress;
				}
			}
		}

		/// <summary>
		/// Turns a server end status into ClientScanEndEventArgs, enriches it by the current scan
		/// type, raises the matching end event and, for full scans and both calibrations, releases
		/// the server lock after raising it. Every path through the switch ends by resetting the
		/// type to Unknown, which is what lets the next scan begin.
		/// </summary>
		private void ScanEnded(ScannerServerStatusEventArgs e)
		{
			lock (_lockScanType)
			{
				ClientScanEndEventArgs args = new ClientScanEndEventArgs(e.Status.ScanFileName, ScanResultToClientScanResult(e.Status.Result));
				args.InputColorSpace = e.Status.ScannerColorSpace;
				args.RequestedFileName = e.Status.RequestedFileName;

				ScanInformation scanInfo = new ScanInformation();
				// A status without ScanInformation, such as the one built by the timeout handler,
				// leaves scanInfo at its defaults.
				if (e.Status.ScanInformation != null)
				{
					scanInfo.ImageBottom = e.Status.ScanInformation.ScanBottom;
					scanInfo.ImageLeft = e.Status.ScanInformation.ScanLeft;
					scanInfo.ImageRight = e.Status.ScanInformation.ScanRight;
					scanInfo.ImageTop = e.Status.ScanInformation.ScanTop;
					scanInfo.Resolution = e.Status.ScanInformation.Resolution;
					scanInfo.OutputFileName = e.Status.ScanInformation.OutputFileName;
				}

				args.InformationForScan = scanInfo;

				switch (_currentScanType)
				{
					case ScanType.Prescan:
					case ScanType.PrescanDefined:

						Trace.TraceMarker("ScannerClient - prescan end for file '{0}' with result {1} ({2}).", args.FileName, args.Result, LockToken);
						// Cleared before evaluating each prescan, so a failed prescan or one with
						// no print leaves ValidateMedia false.
						_prescanFoundPrint = false;

						// Auto locate the print on the platen when normal prescan (not for driver like user defined prescan).
						if (ScanResult.Success == e.Status.Result)
						{
							if (ScanType.Prescan == _currentScanType)
							{
								args.LocationOfPrint = AutoLocatePrintFromPrescan(args.FileName);
							}
							else if (ScanType.PrescanDefined == _currentScanType)
							{
								// check if print is on platen and set the LocationOfPrint properly
								args.LocationOfPrint = new PrintLocation();
								args.LocationOfPrint.IsPrintOnPlaten = true;
								// For a defined prescan the server's scan rectangle is shifted by
								// the origin offsets: ScanLeft 1.5 with OriginXOffset 0.25 gives
								// PrintLeft 1.25, and the print is taken to be on the platen.
								args.LocationOfPrint.PrintBottom = e.Status.ScanInformation.ScanBottom - e.Status.ScanInformation.OriginYOffset;
								args.LocationOfPrint.PrintLeft = e.Status.ScanInformation.ScanLeft - e.Status.ScanInformation.OriginXOffset;
								args.LocationOfPrint.PrintRight = e.Status.ScanInformation.ScanRight - e.Status.ScanInformation.OriginXOffset;
								args.LocationOfPrint.PrintTop = e.Status.ScanInformation.ScanTop - e.Status.ScanInformation.OriginYOffset;
							}

							// A fresh image source replaces the previous one only after a
							// successful prescan; GetSource hands this one out.
							_lastScanImageSource = new ScanImageSource(this);
							((ScanImageSource)_lastScanImageSource).CopiedFileCompression = CopiedFileCompression;

							if (args.LocationOfPrint != null)
							{
								// Only a print found on the platen fills the source with the
								// prescan file, location, resolution and colour space; otherwise
								// the new source is kept but ValidateMedia stays false.
								if (true == args.LocationOfPrint.IsPrintOnPlaten)
								{
									// set all of the values in the image source for this prescan
									((ScanImageSource)_lastScanImageSource).OriginalFileName = CreateFileNameFromPrescanFileName(args.FileName);
									((ScanImageSource)_lastScanImageSource).PrescanFoundPrint = args.LocationOfPrint.IsPrintOnPlaten;
									_prescanFoundPrint = true;
									((ScanImageSource)_lastScanImageSource).PrescanFileName = args.FileName;
									((ScanImageSource)_lastScanImageSource).PrescanPrintLocationBottomInches = args.LocationOfPrint.PrintBottom;
									((ScanImageSource)_lastScanImageSource).PrescanPrintLocationLeftInches = args.LocationOfPrint.PrintLeft;
									((ScanImageSource)_lastScanImageSource).PrescanPrintLocationRightInches = args.LocationOfPrint.PrintRight;
									((ScanImageSource)_lastScanImageSource).PrescanPrintLocationTopInches = args.LocationOfPrint.PrintTop;
									((ScanImageSource)_lastScanImageSource).PrescanResolution = e.Status.ScanInformation.Resolution;
									((ScanImageSource)_lastScanImageSource).PresecanInputColorSpace = e.Status.ScannerColorSpace;
								}
							}

							else
							{
								// AutoLocatePrintFromPrescan returns null when the prescan file is
								// missing; a not-on-platen location is substituted so end handlers
								// get a non-null location for every successful prescan.
								Trace.TraceWarning("ScannerClient - print location is null for file '{0}'. Returning print not on platen.", args.FileName);

								PrintLocation location = new PrintLocation();
								location.IsPrintOnPlaten = false;
								args.LocationOfPrint = location;
							}
						}

						// Raised even when the prescan failed; then LocationOfPrint stays null, so
						// handlers must check Result first, as CheckForSources_OnPrescanEnd does.
						RaiseOnPrescanEnd(args);

						Trace.TraceDebug("ScannerClient - input color space: '{0}'.", null != e.Status.ScannerColorSpace ? e.Status.ScannerColorSpace : "NULL");
						break;

					case ScanType.Scan:
						Trace.TraceMarker("ScannerClient - scan end for file '{0}' with result {1} ({2}).", args.FileName, args.Result, LockToken);
						RaiseOnScanEnd(args);
						// The lock is released after the event is queued; the handlers run
						// asynchronously and may still be running at this point.
						ReleaseLockOnScannerServer();

						Trace.TraceDebug("ScannerClient - input color space: '{0}'.", null != e.Status.ScannerColorSpace ? e.Status.ScannerColorSpace : "NULL");
						break;

					case ScanType.ScannerCalibration:
						Trace.TraceMarker("ScannerClient - scanner calibration end for file '{0}' with result {1} ({2}).", args.FileName, args.Result, LockToken);

						// create the dereived instance of ClientScanEndEventArgs
						ClientScannerCalibrationEndEventArgs csceArgs = new ClientScannerCalibrationEndEventArgs(e.Status.ScanFileName, ScanResultToClientScanResult(e.Status.Result));
						csceArgs.InputColorSpace = e.Status.ScannerColorSpace;
						csceArgs.ScannerCalibrationSucceeded = e.Status.ScannerCalibrationSucceeded;

						Trace.TraceDebug("ScannerClient - scanner calibration ended with calibration result {0}.", csceArgs.ScannerCalibrationSucceeded);

						// Record the status:
						_autoCalibrationStatus = csceArgs.Result;

						// Raise the event:
						RaiseOnScannerCalibrationEnd(csceArgs);

						ReleaseLockOnScannerServer();

						Trace.TraceDebug("ScannerClient - input color space: '{0}'.", null != e.Status.ScannerColorSpace ? e.Status.ScannerColorSpace : "NULL");
						break;

					case ScanType.PrinterCalibration:
						Trace.TraceMarker("ScannerClient - printer calibration scan end for file '{0}' with result {1} ({2}).", args.FileName, args.Result, LockToken);

						//Create the .inp file needed for the desireed ICC profile.
						ApplyPrinterCalibrationScanProfiles(e.Status.ScanFileName, e.Status.PrinterCalibrationInputColorSpace, e.Status.PrinterCalibrationOutputColorSpace);

						RaiseOnPrinterCalibrationScanEnd(args);


						ReleaseLockOnScannerServer();
						break;

					// Unknown means no scan is awaited, as after the timeout handler has already
					// ended one, so a late end message raises nothing.
					case ScanType.Unknown:
						Trace.TraceDebug("ScannerClient - current scan type is 'Unknown.' Server status update being ignored.");
						break;

					default:
						Trace.TraceWarning("ScannerClient - unhandled scan end scan type '{0}'.", _currentScanType);
						break;
				}

				_currentScanType = ScanType.Unknown;
			}
		}

		/// <summary>
		/// Runs on the receiver's thread for every status message; any message, heartbeats
		/// included, pushes the response deadline back before it is dispatched. Status types not
		/// listed are ignored.
		/// </summary>
		private void _statusReceiver_OnStatusReceived(object sender, ScannerServerStatusEventArgs e)
		{
			// Reset the server's response timeout whenever _any_ message is received from the server:
			UpdateServerResponseTimeout();

			// determine the status and raise the appropriate events.
			switch (e.Status.Status)
			{
				// Heartbeats carry no scan data; they only refresh the deadline above and get a
				// reply.
				case StatusType.HeartBeat:
					Trace.TraceDebug("ScannerClient - token lock heartbeat ({0}). The server has {1} to contact this client again.", LockToken, ServerResponseTimeout);
					RespondToServerHeartbeat();
					break;

				case StatusType.ScanStart:
					ScanStarted(new ClientScanEventArgs(e.Status.ScanFileName));
					break;

				case StatusType.ScanProgress:
					ScanProgressed(new ClientScanProgressEventArgs(e.Status.ScanFileName, e.Status.ScanProgressPercent));
					break;

				case StatusType.ScanEnd:
					ScanEnded(e);
					break;
			}
		}

		/// <summary>
		/// Each subscriber is started separately with BeginInvoke, so handlers run on thread-pool
		/// threads, the status thread is not blocked, and a failing subscriber neither stops the
		/// others nor reaches the caller. Every Raise method below repeats this pattern.
		/// </summary>
		private void RaiseOnPrescanStart(ClientScanEventArgs e)
		{
			if (null != OnPrescanStart)
			{
				foreach (EventHandler<ClientScanEventArgs> d in OnPrescanStart.GetInvocationList())
				{
					try
					{
						// The delegate itself is passed as the async state so EndInvokeHandler can
						// call EndInvoke on the right delegate type.
						d.BeginInvoke(this, e, new AsyncCallback(EndInvokeHandler), d);
					}
					catch (Exception ex)
					{
						Log.LogWarn("RaiseOnPrescanStart - exception invoking delegate of OnPrescanStart.{0}{0}{1}", Environment.NewLine, ex);
					}
				}
			}
		}

		private void RaiseOnPrescanProgress(ClientScanProgressEventArgs e)
		{
			if (null != OnPrescanProgress)
			{
				foreach (EventHandler<ClientScanProgressEventArgs> d in OnPrescanProgress.GetInvocationList())
				{
					try
					{
						d.BeginInvoke(this, e, new AsyncCallback(EndInvokeHandler), d);
					}
					catch (Exception ex)
					{
						Log.LogWarn("RaiseOnPrescanProgress - exception invoking delegate of OnPrescanProgress.{0}{0}{1}", Environment.NewLine, ex);
					}
				}
			}
		}

		private void RaiseOnPrescanEnd(ClientScanEndEventArgs e)
		{
			if (null != OnPrescanEnd)
			{
				foreach (EventHandler<ClientScanEndEventArgs> d in OnPrescanEnd.GetInvocationList())
				{
					try
					{
						d.BeginInvoke(this, e, new AsyncCallback(EndInvokeHandler), d);
					}
					catch (Exception ex)
					{
						Log.LogWarn("RaiseOnPrescanEnd - exception invoking delegate of OnPrescanEnd.{0}{0}{1}", Environment.NewLine, ex);
					}
				}
			}
		}

		private void RaiseOnScanStart(ClientScanEventArgs e)
		{
			if (null != OnScanStart)
			{
				foreach (EventHandler<ClientScanEventArgs> d in OnScanStart.GetInvocationList())
				{
					try
					{
						d.BeginInvoke(this, e, new AsyncCallback(EndInvokeHandler), d);
					}
					catch (Exception ex)
					{
						Log.LogWarn("RaiseOnScanStart - exception invoking delegate of OnScanStart.{0}{0}{1}", Environment.NewLine, ex);
					}
				}
			}
		}

		private void RaiseOnScanProgress(ClientScanProgressEventArgs e)
		{
			if (null != OnScanProgress)
			{
				foreach (EventHandler<ClientScanProgressEventArgs> d in OnScanProgress.GetInvocationList())
				{
					try
					{
						d.BeginInvoke(this, e, new AsyncCallback(EndInvokeHandler), d);
					}
					catch (Exception ex)
					{
						Log.LogWarn("RaiseOnScanProgress - exception invoking delegate of OnScanProgress.{0}{0}{1}", Environment.NewLine, ex);
					}
				}
			}
		}

		private void RaiseOnScanEnd(ClientScanEndEventArgs e)
		{
			if (null != OnScanEnd)
			{
				foreach (EventHandler<ClientScanEndEventArgs> d in OnScanEnd.GetInvocationList())
				{
					try
					{
						d.BeginInvoke(this, e, new AsyncCallback(EndInvokeHandler), d);
					}
					catch (Exception ex)
					{
						Log.LogWarn("RaiseOnScanEnd - exception invoking delegate of OnScanEnd.{0}{0}{1}", Environment.NewLine, ex);
					}
				}
			}
		}

		private void RaiseOnScannerCalibrationStart(ClientScanEventArgs e)
		{
			if (null != OnScannerCalibrationStart)
			{
				foreach (EventHandler<ClientScanEventArgs> d in OnScannerCalibrationStart.GetInvocationList())
				{
					try
					{
						d.BeginInvoke(this, e, new AsyncCallback(EndInvokeHandler), d);
					}
					catch (Exception ex)
					{
						Log.LogWarn("RaiseOnScannerCalibrationStart - exception invoking delegate of OnScannerCalibrationStart.{0}{0}{1}", Environment.NewLine, ex);
					}
				}
			}
		}

		private void RaiseOnScannerCalibrationProgress(ClientScanProgressEventArgs e)
		{
			if (null != OnScannerCalibrationProgress)
			{
				foreach (EventHandler<ClientScanProgressEventArgs> d in OnScannerCalibrationProgress.GetInvocationList())
				{
					try
					{
						d.BeginInvoke(this, e, new AsyncCallback(EndInvokeHandler), d);
					}
					catch (Exception ex)
					{
						Log.LogWarn("RaiseOnScannerCalibrationProgress - exception invoking delegate of OnScannerCalibrationProgress.{0}{0}{1}", Environment.NewLine, ex);
					}
				}
			}
		}

		private void RaiseOnScannerCalibrationEnd(ClientScannerCalibrationEndEventArgs e)
		{
			if (null != OnScannerCalibrationEnd)
			{
				foreach (EventHandler<ClientScannerCalibrationEndEventArgs> d in OnScannerCalibrationEnd.GetInvocationList())
				{
					try
					{
						d.BeginInvoke(this, e, new AsyncCallback(EndInvokeHandler), d);
					}
					catch (Exception ex)
					{
						Log.LogWarn("RaiseOnScannerCalibrationEnd - exception invoking delegate of OnScannerCalibrationEnd.{0}{0}{1}", Environment.NewLine, ex);
					}
				}
			}
		}

		private void RaiseOnPrinterCalibrationScanStart(ClientScanEventArgs e)
		{
			if (null != OnPrinterCalibrationScanStart)
			{
				foreach (EventHandler<ClientScanEventArgs> d in OnPrinterCalibrationScanStart.GetInvocationList())
				{
					try
					{
						d.BeginInvoke(this, e, new AsyncCallback(EndInvokeHandler), d);
					}
					catch (Exception ex)
					{
						Log.LogWarn("RaiseOnPrinterCalibrationScanStart - exception invoking delegate of OnPrinterCalibrationScanStart.{0}{0}{1}", Environment.NewLine, ex);
					}
				}
			}
		}

		private void RaiseOnPrinterCalibrationScanProgress(ClientScanProgressEventArgs e)
		{
			if (null != OnPrinterCalibrationScanProgress)
			{
				foreach (EventHandler<ClientScanProgressEventArgs> d in OnPrinterCalibrationScanProgress.GetInvocationList())
				{
					try
					{
						d.BeginInvoke(this, e, new AsyncCallback(EndInvokeHandler), d);
					}
					catch (Exception ex)
					{
						Log.LogWarn("RaiseOnPrinterCalibrationScanProgress - exception invoking delegate of OnPrinterCalibrationScanProgress.{0}{0}{1}", Environment.NewLine, ex);
					}
				}
			}
		}

		private void RaiseOnPrinterCalibrationScanEnd(ClientScanEndEventArgs e)
		{
			if (null != OnPrinterCalibrationScanEnd)
			{
				foreach (EventHandler<ClientScanEndEventArgs> d in OnPrinterCalibrationScanEnd.GetInvocationList())
				{
					try
					{
						d.BeginInvoke(this, e, new AsyncCallback(EndInvokeHandler), d);
					}
					catch (Exception ex)
					{
						Log.LogWarn("RaiseOnPrinterCalibrationScanEnd - exception invoking delegate of OnPrinterCalibrationScanEnd.{0}{0}{1}", Environment.NewLine, ex);
					}
				}
			}
		}

		/// <summary>
		/// Completes each asynchronous handler call; EndInvoke rethrows any exception the handler
		/// threw, and it is logged here instead of being lost. The type tests must cover every
		/// EventHandler type used by the Raise methods, since a state of another type gets no
		/// EndInvoke.
		/// </summary>
		private void EndInvokeHandler(IAsyncResult ar)
		{
			try
			{
				if (ar.AsyncState is EventHandler<ClientScanEventArgs>)
				{
					((EventHandler<ClientScanEventArgs>)ar.AsyncState).EndInvoke(ar);
				}
				else if (ar.AsyncState is EventHandler<ClientScanProgressEventArgs>)
				{
					((EventHandler<ClientScanProgressEventArgs>)ar.AsyncState).EndInvoke(ar);
				}
				else if (ar.AsyncState is EventHandler<ClientScanEndEventArgs>)
				{
					((EventHandler<ClientScanEndEventArgs>)ar.AsyncState).EndInvoke(ar);
				}
				else if (ar.AsyncState is EventHandler<ClientScannerCalibrationEndEventArgs>)
				{
					((EventHandler<ClientScannerCalibrationEndEventArgs>)ar.AsyncState).EndInvoke(ar);
				}
			}
			catch (Exception ex)
			{
				Log.LogErr("EndInvokeHandler - exception on async thread.{0}{1}", Environment.NewLine, ex);
			}
		}

		/// <summary>
		/// Runs on a timer thread when no status message arrived within ServerResponseTimeout while
		/// a lock token was held. It disposes the timer, ends any tracked scan with
		/// ServerResponseTimeoutExceeded through the normal ScanEnded path, and finally drops the
		/// token.
		/// </summary>
		private void ServerResponseTimeoutHandler(object notUsed)
		{
			Trace.TraceError("ScannerClient - server failed to respond in the time allowed.");

			StopServerResponseTimeout();

			lock (_lockScanType)
			{
				// It is possible that the thread waiting for the response timed out
				//	because the ScannerServer successfully completed the scan. The
				//	check for scan type will account for this condition.
				if (ScanType.Unknown != _currentScanType)
				{
					Trace.TraceInfo("ScannerClient - raising scan end event.");

					ScannerServerStatusEventArgs args = new ScannerServerStatusEventArgs();
					args.Status = new ScannerServerStatus();
					args.Status.Result = ScanResult.ServerResponseTimeoutExceeded;

					// ScanEnded takes _lockScanType again on this thread; Monitor locks are
					// reentrant, so this does not deadlock.
					ScanEnded(args); // implicit lock on LockToken
				}
			}

			// release the token lock, even if ScanEnded() didn't do it because of a race condition.
			LockToken = _INVALID_LOCK_TOKEN;
		}

		#endregion

		#region Server response timeout

		/// <summary>
		/// Arms or rearms the response deadline, only while this client holds a lock token. A
		/// period of zero makes the timer fire once, ServerResponseTimeout after the most recent
		/// message.
		/// </summary>
		private void UpdateServerResponseTimeout()
		{
			if (_INVALID_LOCK_TOKEN != LockToken)
			{
				if (null == _serverResponseTimeout)
				{
					_serverResponseTimeout = new System.Threading.Timer(new TimerCallback(ServerResponseTimeoutHandler), null, ServerResponseTimeout, TimeSpan.Zero);
				}
				else
				{
					try
					{
						// Change throws ObjectDisposedException on a disposed timer; any such
						// failure is only traced and the deadline is not moved.
						_serverResponseTimeout.Change(ServerResponseTimeout, TimeSpan.Zero);
					}
					catch (Exception e)
					{
						Trace.TraceWarning("ScannerClient - updating the server response timeout failed. {0}", e.Message);
					}
				}
			}
		}

		/// <summary>
		/// Disposes and forgets the timer, so the next UpdateServerResponseTimeout builds a new
		/// one.
		/// </summary>
		private void StopServerResponseTimeout()
		{
			if (null != _serverResponseTimeout)
			{
				_serverResponseTimeout.Dispose();
				_serverResponseTimeout = null;
			}
		}

		#endregion

		#region Prescan print location

		/// <summary>
		/// Loads the prescan bitmap through the imaging COM controls into an interleaved 3-channel
		/// memory image, runs AutoLocate with the scanner's cover value as white threshold, and
		/// converts the found pixel rectangle to inches with the prescan resolution from the
		/// server. It returns null only when the file does not exist.
		/// </summary>
		private PrintLocation AutoLocatePrintFromPrescan(string fileName)
		{
			if (!File.Exists(fileName))
			{
				return null;
			}

			// read the prescan into memory
			IFileReaderActiveX reader = new FileReaderClass();
			reader.CurrentImage = fileName;

			IImxComImageSource2 imageSource = new ImxComImageSourceClass();
			imageSource.UseStripMode = true;
			imageSource.AddInputObject(reader);

			IImxMemorySink memorySink = new ImxMemorySinkClass();
			memorySink.ImageSource = imageSource.ControlName();
			memorySink.PixelOrganization = ImxPixelOrganization.imxPixelInterleaved;
			memorySink.Channels = 3;
			memorySink.ImageHeight = imageSource.SelectedHeightInPixels;
			memorySink.ImageWidth = imageSource.SelectedWidthInPixels;
			memorySink.Render();

			// find the print in the prescan
			AutoLocate autoLocate = new AutoLocate(new IntPtr(memorySink.ImageHandle), new Rectangle(0, 0, memorySink.ImageWidth, memorySink.ImageHeight));
			int coverValue = GetScannerCoverValue();
			autoLocate.SetWhiteThreshold(coverValue);
			autoLocate.SetNoiseThreshold(AutoLocate.NOISE_THRESHOLD_DEFAULT);
			autoLocate.SetMaxNonWhitePixelsPercent(AutoLocate.MAX_NON_WHITE_PIXELS_PERCENT_DEFAULT);
			autoLocate.SetDetailedLogging(false);
			Rectangle printRect = autoLocate.detectScanImage();
			// Each following ReleaseComObject loop runs until the returned reference count reaches
			// 0, so no wrapper reference to these COM objects stays alive.
			autoLocate.Dispose();

			// release the COM objects
			while (0 < Marshal.ReleaseComObject(reader))
			{
			}
			reader = null;
			while (0 < Marshal.ReleaseComObject(imageSource))
			{
			}
			imageSource = null;
			while (0 < Marshal.ReleaseComObject(memorySink))
			{
			}
			memorySink = null;

			// convert the pixel location to inches
			float resolution = GetScannerPrescanResolution();
			PrintLocation location = new PrintLocation();
			// With a resolution of 75, a rectangle at X 150 with width 300 gives PrintLeft 2.0 and
			// PrintRight 6.0 inches.
			location.PrintLeft = printRect.X / resolution;
			location.PrintTop = printRect.Y / resolution;
			location.PrintRight = (printRect.X + printRect.Width) / resolution;
			location.PrintBottom = (printRect.Y + printRect.Height) / resolution;

			Trace.TraceDebug("ScannerClient - print location: {0},{1} : {2},{3}", location.PrintLeft, location.PrintTop, location.PrintRight, location.PrintBottom);

			// a print smaller than about an inch in either direction is not counted as a print
			if (printRect.Width < resolution - 5f || printRect.Height < resolution - 5f)
			{
				// The cutoff is the resolution minus 5 pixels: at 75 a width or height below 70
				// pixels counts as no print.
				location.IsPrintOnPlaten = false;
			}
			else
			{
				location.IsPrintOnPlaten = true;
			}

			Trace.TraceInfo("ScannerClient - print {0} on the platen.", location.IsPrintOnPlaten ? "is" : "is NOT");

			return location;
		}

		/// <summary>
		/// Asks the server for the white threshold under the short timeout. -1 stands for "no
		/// answer", so a failed call, a null reply, an exception or a server that itself returns -1
		/// all fall back to 200.
		/// </summary>
		private int GetScannerCoverValue()
		{
			int coverValue = -1;

			try
			{
				Trace.TraceDebug("ScannerClient - getting the scanner cover value.");
				IScannerDevice remote = PrintScanner;
				object objFromRemote;
				if (Client.InvokeRemoteMethod(RemoteTimeoutShort, new ScannerServer.GetScannerCoverValueHandler(remote.GetScannerCoverValue), out objFromRemote) &&
					null != objFromRemote)
				{
					coverValue = (int)objFromRemote;
				}
			}
			catch (Exception e)
			{
				coverValue = -1;
				Log.LogErr("GetScannerCoverValue - exception invoking GetScannerCoverValue method on server. The default cover value {0} will be used.{1}{1}{2}", _DEFAULT_SCANNER_COVER_VALUE, Environment.NewLine, e);
			}

			if (-1 == coverValue)
			{
				coverValue = _DEFAULT_SCANNER_COVER_VALUE;
			}

			return coverValue;
		}

		/// <summary>
		/// Unlike the cover value there is no default here: any failure returns -1.
		/// </summary>
		private float GetScannerPrescanResolution()
		{
			float resolution = -1f;

			try
			{
				Trace.TraceDebug("ScannerClient - getting the prescan resolution value.");
				IScannerDevice remote = PrintScanner;
				object objFromRemote;
				if (Client.InvokeRemoteMethod(RemoteTimeoutShort, new ScannerServer.GetPrescanResolutionHandler(remote.GetPrescanResolution), out objFromRemote) &&
					null != objFromRemote)
				{
					resolution = (float)objFromRemote;
				}
			}
			catch (Exception e)
			{
				resolution = -1f;
				Log.LogErr("GetScannerPrescanResolution - exception invoking GetPrescanResolution method on server.{0}{0}{1}", Environment.NewLine, e);
			}

			return resolution;
		}

		#endregion

		#region Results

		private void SetLastResult(ScanResult result)
		{
			LastResult = ScanResultToClientScanResult(result);
		}

		/// <summary>
		/// Maps by enum member name, so a ScanResult whose name also exists in ClientScanResult
		/// becomes that member. A name with no counterpart makes Enum.Parse throw; it is logged,
		/// LastResult is also set to UnknownError, and UnknownError is returned.
		/// </summary>
		private ClientScanResult ScanResultToClientScanResult(ScanResult result)
		{
			ClientScanResult clientResult = ClientScanResult.UnknownError;

			try
			{
				clientResult = (ClientScanResult)Enum.Parse(typeof(ClientScanResult), result.ToString());
			}
			catch (Exception e)
			{
				LastResult = ClientScanResult.UnknownError;
				Log.LogErr("ScanResultToClientScanResult - converting ScanResult '{0}' to ClientScanResult caused an exception.{1}{1}{2}", result.ToString(), Environment.NewLine, e);
			}

			return clientResult;
		}

		#endregion

		#region Initialization

		/// <summary>
		/// First initialization step. Any completed round trip counts as the server being online,
		/// even when the reply is null or not a string, in which case instanceId stays empty.
		/// ServerNotResponding means no completion within RemoteTimeoutShort; RemoteException means
		/// the call threw.
		/// </summary>
		private InitializationResult ForInitGetServerInstanceID(out string instanceId)
		{
			instanceId = string.Empty;
			IScannerDevice remote = PrintScanner;
			InitializationResult result = InitializationResult.ServerNotResponding;

			try
			{
				object objFromRemote;
				if (Client.InvokeRemoteMethod(RemoteTimeoutShort, new ScannerServer.GetServerInstanceIdHandler(remote.GetServerInstanceId), out objFromRemote))
				{
					result = InitializationResult.Success;
					if (null != objFromRemote && objFromRemote is string)
					{
						instanceId = (string)objFromRemote;
					}
				}
				else
				{
					Trace.TraceWarning("ForInitGetServerInstanceID - failed to get the server instance ID in {0}.", RemoteTimeoutShort);
				}
			}
			catch (Exception e)
			{
				result = InitializationResult.RemoteException;
				Log.LogErr("ForInitGetServerInstanceID - exception invoking GetServerInstanceId method on server. {0}{0}{1}", Environment.NewLine, e);
			}

			return result;
		}

		/// <summary>
		/// Outcomes: no reply gives ServerNotResponding, a null reply InitCommandFailed, a
		/// non-string or empty string ScannerNotFound, a non-empty string Success, and an exception
		/// RemoteException.
		/// </summary>
		private InitializationResult ForInitGetScannerDescription(out string description)
		{
			description = string.Empty;
			IScannerDevice remote = PrintScanner;
			InitializationResult result = InitializationResult.ServerNotResponding;

			try
			{
				Trace.TraceDebug("ScannerClient - getting the scanner description.");
				object objFromRemote;
				if (Client.InvokeRemoteMethod(RemoteTimeoutShort, new ScannerServer.GetScannerDescriptionHandler(remote.GetScannerDescription), out objFromRemote))
				{
					result = InitializationResult.Success;
					if (null != objFromRemote)
					{
						if (objFromRemote is string)
						{
							description = (string)objFromRemote;
							if (string.Empty == description)
							{
								result = InitializationResult.ScannerNotFound;
							}
						}
						else
						{
							result = InitializationResult.ScannerNotFound;
						}
					}
					else
					{
						result = InitializationResult.InitCommandFailed;
					}
				}
				else
				{
					Trace.TraceWarning("ScannerClient - failed to get the scanner description in {0}.", RemoteTimeoutShort);
				}
			}
			catch (Exception e)
			{
				result = InitializationResult.RemoteException;
				Log.LogErr("ForInitGetScannerDescription - exception invoking GetScannerDescription method on server. {0}{0}{1}", Environment.NewLine, e);
			}

			return result;
		}

		/// <summary>
		/// Unlike the other two steps this uses RemoteTimeoutInit and passes the server's own
		/// InitializationResult through unchanged; a reply of another type, or none, leaves
		/// ServerNotResponding.
		/// </summary>
		private InitializationResult ForInitIsScannerReady()
		{
			IScannerDevice remote = PrintScanner;
			InitializationResult result = InitializationResult.ServerNotResponding;

			try
			{
				Trace.TraceInfo("ScannerClient - checking to see if the scanner is initialized.");
				object objFromRemote;
				if (Client.InvokeRemoteMethod(RemoteTimeoutInit, new ScannerServer.IsScannerReadyHandler(remote.IsScannerReady), out objFromRemote)
					&& null != objFromRemote && objFromRemote is InitializationResult)
				{
					result = (InitializationResult)objFromRemote;
				}
			}
			catch (Exception e)
			{
				result = InitializationResult.RemoteException;
				Log.LogErr("ForInitIsScannerReady - exception invoking IsScannerReady method on server. {0}{0}{1}", Environment.NewLine, e);
			}

			return result;
		}

		#endregion

		#region IScannerClient Members

        /// <summary>
        /// The public lock calls go through the maintained-lock helpers, which also keep
        /// _maintainLock in step.
        /// </summary>
        public ClientLockRequestResult RequestLock()
        {
            return RequestAndMaintainLock();
        }

        public void ReleaseLock()
        {
            ReleaseMaintainedLock();
        }

		/// <summary>
		/// Starts a printer calibration scan only when no scan is tracked. The check, the BeginScan
		/// call and recording the type all happen under _lockScanType, so status messages for this
		/// scan, which take the same lock, are handled only after the type is PrinterCalibration.
		/// If BeginScan does not succeed the type stays Unknown.
		/// </summary>
		public ClientScanResult BeginPrinterCalibrationScan(string outputFileName, PrintLocation location, float resolution)
		{
			ClientScanResult result = ClientScanResult.UnknownError;

			lock (_lockScanType)
			{
				if (ScanType.Unknown != _currentScanType) // check the type here and implicit lock on LockToken in BeginScan
				{
					Trace.TraceInfo("ScannerClient - attempt to start printer calibration scan while another scan is already in progress.");
					return ClientScanResult.ScanAlreadyInProgress;
				}
				else
				{
					Trace.TraceInfo("ScannerClient - begin printer calibration scan with lock token {0}.", _lockToken);
					result = BeginScan(outputFileName, location, resolution);

					if (ClientScanResult.Success == result)
					{
						_currentScanType = ScanType.PrinterCalibration;
					}
				}
			}

			return result;
		}
		#endregion

		#region IScannerClientDevice

		/// <summary>
		/// Returns an empty string when the call fails, times out or replies null; a non-string
		/// reply throws inside the try and also yields an empty string.
		/// </summary>
		public string GetScannerModel()
		{
			string ret = string.Empty;

			try
			{
				IScannerDevice remote = PrintScanner;
				object objFromRemote;
				if (Client.InvokeRemoteMethod(RemoteTimeoutShort, new ScannerServer.GetScannerModelHandler(remote.GetScannerModel), out objFromRemote) &&
					null != objFromRemote)
				{
					ret = (string)objFromRemote;
				}
			}
			catch (Exception e)
			{
				ret = string.Empty;
				Log.LogErr("GetScannerModel - exception invoking GetScannerModel method on server.{0}{0}{1}", Environment.NewLine, e);
			}

			return ret;
		}

		/// <summary>
		/// Returns an empty array rather than null on any failure, so callers can iterate without a
		/// null check.
		/// </summary>
		public float[] GetScanResolutions()
		{
			float[] scanResolutions = new float[0];

			try
			{
				Trace.TraceDebug("ScannerClient - getting the scan resolutions.");
				IScannerDevice remote = PrintScanner;
				object objFromRemote;
				if (Client.InvokeRemoteMethod(RemoteTimeoutShort, new ScannerServer.GetScanResolutionsHandler(remote.GetScanResolutions), out objFromRemote) &&
					null != objFromRemote)
				{
					scanResolutions = (float[])objFromRemote;
				}
			}
			catch (Exception e)
			{
				scanResolutions = new float[0];
				Log.LogErr("GetScanResolutions - exception invoking GetScanResolutions method on server.{0}{0}{1}", Environment.NewLine, e);
			}

			return scanResolutions;
		}

		public string GetMediaDeviceType()
		{
			return _MEDIA_DEVICE_TYPE;
		}

		/// <summary>
		/// The media device type, an underscore and the model; a failed model lookup leaves a
		/// trailing underscore.
		/// </summary>
		public string GetMediaDeviceFormat()
		{
			return GetMediaDeviceType() + "_" + GetScannerModel();
		}

		/// <summary>
		/// Returns the model string stored by ScannerFoundPreviously, or empty when the value was
		/// never written; after RemoveDevice it exists but is empty.
		/// </summary>
		public string GetLastScannerKioskID()
		{
			if (Cfg.ValueExists("PrintScannerCaptureDeviceValues", "LastScannerModelFound"))
				return Cfg.GetString("PrintScannerCaptureDeviceValues", "LastScannerModelFound");
			else
				return string.Empty;
		}

		#endregion

		#region CaptureDevice members

		/// <summary>
		/// Asks the ScannerServer whether the scanner is initialized.
		/// </summary>
		public override bool DeviceHealthy
		{
			get
			{
				// The proxy is cast to IScannerDevice2 for IsScannerInitialized; a null proxy
				// passes the cast and the delegate construction then throws inside the try, giving
				// false.
				IScannerDevice2 remote = (IScannerDevice2)PrintScanner;
				bool isScannerInitialized = false;
				try
				{
					Trace.TraceInfo("get_DeviceHealthy - checking to see if the scanner is initialized.");

					// in this case we don't want to mutex the operation
					object objFromRemote;
					// Under the short timeout, no answer, a non-bool answer or an exception all
					// report the device as unhealthy.
					if (Client.InvokeRemoteMethod(RemoteTimeoutShort, new ScannerServer.IsScannerInitializedHandler(remote.IsScannerInitialized), out objFromRemote)
						&& null != objFromRemote && objFromRemote is bool)
					{
						isScannerInitialized = (bool)objFromRemote;
					}
				}
				catch (Exception e)
				{
					isScannerInitialized = false;
					Log.LogErr("get_DeviceHealthy - exception invoking IsScannerInitialized method on server. {0}{0}{1}", Environment.NewLine, e);
				}

                int pid = Process.GetCurrentProcess().Id;
				Trace.TraceDebug("get_DeviceHealthy (process id:{0}) - print scanner {1} initialized.", pid, isScannerInitialized ? "is" : "is not");

				return isScannerInitialized;
			}
		}

		/// <summary>
		/// Prepare the device to complete a 'scan'
		/// </summary>

		public override void PrepForUsage()
		{
			// Turn on the lamp to preheat it.
			try
			{
				// Warm-up uses RemoteTimeoutLong; a failed or timed-out call is only traced, and
				// exceptions are logged, so PrepForUsage does not throw for them.
				Trace.TraceDebug("ScannerClient - warmup the lamp.");

				// in this case we don't want to mutex the operation
				IScannerDevice remote = PrintScanner;
				object objFromRemote;
				if (!Client.InvokeRemoteMethod(RemoteTimeoutLong, new ScannerServer.WarmUpScannerHandler(remote.WarmUpScanner), out objFromRemote))
				{
					Trace.TraceWarning("ScannerClient.PrepForUsage - connection with server was not successful.");
				}
			}
			catch (Exception e)
			{
				Log.LogErr("PrepForUsage - exception invoking WarmUpScanner method on server.{0}{0}{1}", Environment.NewLine, e);
			}
		}

		/// <summary>
		/// Reset the device to its initial state
		/// </summary>
		/// 
		public override void ResetDevice()
		{
			// Resets nothing; it only logs the caller's stack, skipping this frame, at debug
			// level.
			StackTrace st = new StackTrace(1, true);
			Log.LogDebug("ResetDevice - scanner being reset.{0}{1}", Environment.NewLine, st);
		}

        /// <summary>
        /// Subscribe to these events just before a prescan only, they are unsubscribed at the end of the CheckForSources handler.
        /// </summary>

		private void SubscribeToCheckForSourcesEvents()
		{
			// The flag stops the handlers being attached twice when CheckForSources runs again
			// before a prescan end has detached them, for example after BeginPrescan failed to
			// start.
			if (false == _isSubscribedToCheckForSources)
			{
				_isSubscribedToCheckForSources = true;
				OnPrescanStart += new EventHandler<ClientScanEventArgs>(CheckForSources_OnPrescanStart);
				OnPrescanProgress += new EventHandler<ClientScanProgressEventArgs>(CheckForSources_OnPrescanProgress);
				OnPrescanEnd += new EventHandler<ClientScanEndEventArgs>(CheckForSources_OnPrescanEnd);
			}
		}

		private void UnsubscribeFromCheckForSourcesEvents()
		{
			if (true == _isSubscribedToCheckForSources)
			{
				_isSubscribedToCheckForSources = false;
				// Removing with new delegate instances works because delegates compare equal when
				// their target and method match.
				OnPrescanStart -= new EventHandler<ClientScanEventArgs>(CheckForSources_OnPrescanStart);
				OnPrescanProgress -= new EventHandler<ClientScanProgressEventArgs>(CheckForSources_OnPrescanProgress);
				OnPrescanEnd -= new EventHandler<ClientScanEndEventArgs>(CheckForSources_OnPrescanEnd);
			}
		}

		/// <summary>
		/// Start and progress become CheckForSources events for a single image; progress passes the
		/// percentage straight through.
		/// </summary>
		protected void CheckForSources_OnPrescanStart(object sender, ClientScanEventArgs e)
		{
			CheckForSourcesEventArgs args = new CheckForSourcesEventArgs();
			args._checkForSourcesEventType = CheckForSourcesEventArgs.CheckForSourcesEventType.Driving;
			args._dNumberOfImages = 1;
			args._error = string.Empty;

			SendCheckForSourcesEvent(args);
		}

		protected void CheckForSources_OnPrescanProgress(object sender, ClientScanProgressEventArgs e)
		{
			CheckForSourcesEventArgs args = new CheckForSourcesEventArgs();
			args._checkForSourcesEventType = CheckForSourcesEventArgs.CheckForSourcesEventType.Progress;
			args._dNumberOfImages = 1;
			args._progress = e.PercentProgress;
			args._error = string.Empty;

			SendCheckForSourcesEvent(args);
		}

		/// <summary>
		/// Detaches first, so later prescans raise no CheckForSources events until CheckForSources
		/// subscribes again. On success the size comes from LocationOfPrint: top 1.0 and bottom 5.0
		/// give a height of 4.0 inches. One image is reported only for a print on the platen;
		/// otherwise the count and size are 0 and the resolution -1.
		/// </summary>
		protected void CheckForSources_OnPrescanEnd(object sender, ClientScanEndEventArgs e)
		{
			//After a Prescan has completed unsubscribe to this event
			UnsubscribeFromCheckForSourcesEvents();
			CheckForSourcesEventArgs.CheckForSourcesEventType eventType = CheckForSourcesEventArgs.CheckForSourcesEventType.Done;
			string checkForSourcesEndMessage = string.Empty;

            float scanHeight = 0.0f, scanWidth = 0.0f;
            if (ClientScanResult.Success == e.Result)
            {
                // LocationOfPrint is non-null here because ScanEnded sets it for every successful
                // prescan.
                scanHeight = e.LocationOfPrint.PrintBottom - e.LocationOfPrint.PrintTop;
                scanWidth = e.LocationOfPrint.PrintRight - e.LocationOfPrint.PrintLeft;
            }
            else
            {
                eventType = CheckForSourcesEventArgs.CheckForSourcesEventType.Failed;
                checkForSourcesEndMessage = "Scan failed.";
                Log.LogErr("CheckForSources_OnPrescanEnd - prescan failed. Scan result: {0}.", e.Result);
            }

			CheckForSourcesEventArgs endArgs = new CheckForSourcesEventArgs();
			endArgs._checkForSourcesEventType = eventType;
			endArgs._error = checkForSourcesEndMessage;

            if (ClientScanResult.Success == e.Result && e.LocationOfPrint.IsPrintOnPlaten)
            {
                endArgs._dNumberOfImages = 1;
                endArgs.ScanHeight = scanHeight;
                endArgs.ScanWidth = scanWidth;
                // The cast truncates any fraction of the scan resolution.
                endArgs.ScanResolution = (int)(e.InformationForScan.Resolution);
            }
            else
            {
                endArgs._dNumberOfImages = 0;
                endArgs.ScanHeight = 0.0f;
                endArgs.ScanWidth = 0.0f;
                endArgs.ScanResolution = -1;
            }

			SendCheckForSourcesEvent(endArgs);
			
		}

		/// <summary>
		/// Runs during DoInitDevice for a scanner on this system. It calibrates when enabled
		/// (default "true", compared case-insensitively), the scanner is local, and the interval in
		/// days (default 1) has passed since the stored last calibration time. A missing time
		/// defaults to file time 1, far in the past, so a never-calibrated scanner is calibrated at
		/// once.
		/// </summary>
		protected void DoAutoCalibration()
		{
			Trace.TraceInfo("ScannerClient - checking to see if the scanner should be auto-calibrated.");
		
			// check to see if we're enabled:
			if (
				"true" == Cfg.GetString(_CFG_SCANNER_ORIGIN_ROOT, _CFG_VALUE_AUTO_CALIBRATION_ENABLED, "true").ToLower()
				)
			{
                if (ScannerServer.IsScannerLocal())
                {
				    double calibrationInterval = Cfg.GetDouble(_CFG_SCANNER_ORIGIN_ROOT, _CFG_VALUE_AUTO_CALIBRATION_INTERVAL, 1d);

				    DateTime lastCalibrated = DateTime.FromFileTime(Cfg.GetLong(_CFG_SCANNER_ORIGIN_SETTINGS, _CFG_VALUE_LAST_CALIBRATION_TIME, 1L));
				    DateTime calibrationDue = lastCalibrated.AddDays(calibrationInterval);
				
				    Trace.TraceInfo("ScannerClient - last calibrated on {0}, next calibration due after {1}.", lastCalibrated.ToString(), calibrationDue.ToString());

				    if (DateTime.Now.CompareTo(calibrationDue) > 0)
				    {
					    Trace.TraceInfo("ScannerClient - Begin scanner auto-calibration");

                        string msg = null;

					    _autoCalibrationStatus = this.BeginScannerCalibration();
                        if (_autoCalibrationStatus == ClientScanResult.Success)
                        {
                            // ScanAlreadyInProgress marks "waiting"; ScanEnded overwrites the
                            // field with the real result when the calibration end arrives. The
                            // loop polls once a second and gives up after RemoteTimeoutLong,
                            // checking once more so a result that landed in the last second is not
                            // replaced by the timeout.
                            _autoCalibrationStatus = ClientScanResult.ScanAlreadyInProgress;
                            System.DateTime quitTime = System.DateTime.Now.Add(RemoteTimeoutLong);
                            while (_autoCalibrationStatus == ClientScanResult.ScanAlreadyInProgress)
                            {
                                Thread.Sleep(1000);
                                if (quitTime < System.DateTime.Now)
                                {
                                    if (_autoCalibrationStatus != ClientScanResult.ScanAlreadyInProgress)
                                        break;  // race condition, scan completed in last poll
                                    _autoCalibrationStatus = ClientScanResult.ScannerServerResponseTimeout;
                                    break;
                                }
                            }
                            // Success is also judged by the stored calibration time, which must
                            // have moved to at least the due time. Last calibrated on day D with
                            // interval 1 gives due D+1; if the stored time still reads D, the
                            // calibration counts as failed even though the scan reported Success.
                            DateTime lastCalibratedNew = DateTime.FromFileTime(Cfg.GetLong(_CFG_SCANNER_ORIGIN_SETTINGS, _CFG_VALUE_LAST_CALIBRATION_TIME, 1L));
                            if (calibrationDue.CompareTo(lastCalibratedNew) > 0)
                            {
                                msg = "Calculation of origin appears to have failed.";
                                if (_autoCalibrationStatus == ClientScanResult.Success)
                                {
                                    _autoCalibrationStatus = ClientScanResult.UnknownError;  // force error reporting
                                    msg += " This can be caused by a print on the platen or the scanner cover is open.";
                                }
                                Trace.TraceWarning("ScannerClient - {0}", msg);
                            }
                        }
					    if (_autoCalibrationStatus != ClientScanResult.Success)
					    {
                            // The origin message, when present, replaces the plain result name in
                            // the error log; the trace still shows the result.
                            string failMsg = _autoCalibrationStatus.ToString();
                            if (msg != null)
                                failMsg = msg;
                        Log.LogErr("ScannerClient.DoAutoCalibration - Auto-calibration failed: {0}", failMsg);
						    Trace.TraceError("ScannerClient - Auto-calibration failed with result: {0}.", _autoCalibrationStatus.ToString());
					    }
					    else
					    {
						    Trace.TraceInfo("ScannerClient - Auto-calibration complete with result: {0}.", _autoCalibrationStatus.ToString());
					    }
				    }
				    else
				    {
					    Trace.TraceInfo("ScannerClient - Skipping auto-calibration - not due yet.");
				    }
                }
                else
                    Trace.TraceInfo("ScannerClient - Scanner is not local - do not auto-calibrate.");
			}
			else
			{
				Trace.TraceInfo("ScannerClient - Auto-calibration is not enabled.");
			}
		}
        /// <summary>
        /// Each overload attaches the CheckForSources handlers, then starts a prescan. The return
        /// value only says whether the prescan started; the found sources arrive later through the
        /// end event and ValidateMedia.
        /// </summary>
        public override bool CheckForSources()
        {
			SubscribeToCheckForSourcesEvents();
			ClientScanResult result = BeginPrescan();
			return (result == ClientScanResult.Success);
		}

		public override bool CheckForSources(bool Docs)
		{
			SubscribeToCheckForSourcesEvents();
            ClientScanResult result = BeginPrescan();
            return (result == ClientScanResult.Success);
		}

		public bool CheckForSources(float scanWidth , float scanHeight)
		{
			SubscribeToCheckForSourcesEvents();
			ClientScanResult result = BeginPrescan(scanWidth, scanHeight);
			return (result == ClientScanResult.Success);
		}

		/// <summary>
		/// Returns the image source of the last prescan
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		/// 
		public override ISource GetSource(int index)
		{
			// The index is not used: the source from the last successful prescan is returned, or
			// null before any.
			return _lastScanImageSource;
		}

		/// <summary>
		/// Read only property that is set during CheckForSources()
		/// </summary>
		/// 
		public override bool IsMediaLoaded
		{
			get
			{
				return ValidateMedia;
			}
		}

		/// <summary>
		/// Read only property that is set during CheckForSources(), 1 when media is validated, otherwise 0
		/// </summary>
		/// 
		public override int NumberOfSources
		{
			get
			{
				// At most one source: 1 when the last prescan found a print, otherwise 0.
				return ValidateMedia ? 1 : 0;
			}
		}

		/// <summary>
		/// Read only property that is set after CheckForSources() to indicate if a print is on the platen or not
		/// </summary>
		/// 
		public override bool ValidateMedia
		{
			get
			{
				// Both conditions are needed: the source survives failed prescans, while
				// _prescanFoundPrint is reset at every prescan end.
				return (null != _lastScanImageSource && _prescanFoundPrint);
			}
		}
		#endregion

		#region CaptureDevice overrides
		/// <summary>
		/// called during InitDevice()
		/// </summary>
		/// <returns></returns>
		/// 
		protected override bool DoInitDevice()
		{
			// ret is what InitDevice receives and _errorCode is the reported state. A scanner
			// configured local but not connected gives true with Enabled if never seen before and
			// false with Enabled if it was seen; otherwise the server is polled and the last
			// step's result decides both.
			string description = string.Empty;

			bool ret = false;

            if (ScannerServer.IsScannerLocal() && false == ScannerServer.IsScannerConnected())
            {
                Log.LogDebug("DoInitDevice - the scanner is configured to be local but no scanner was connected to the system.");
                _errorCode = DeviceStatusCode.Enabled;
                if (ScannerFoundPreviously)
                {
                    // the scanner is connected locally but we can't find it, only report a failure if it has been connected before
                    ret = false;

                    // reset the scanner and clean-up
                    if (null != _printScanner)
                    {
                        // we don't want to perform what is possibly a long operation for init
                        ((IScannerDevice)_printScanner).IsScannerReady();
                        // The cached proxy and status receiver are dropped so the next
                        // initialization builds new ones; this IsScannerReady call goes straight
                        // to the proxy, without InvokeRemoteMethod's timeout.
                        _printScanner = null;
                    }
                    if (null != _statusReceiver)
                    {
                        _statusReceiver.OnStatusReceived -= new EventHandler<ScannerServerStatusEventArgs>(_statusReceiver_OnStatusReceived);
                        _statusReceiver.Dispose();
                        _statusReceiver = null;
                    }

                    Log.LogWarn("DoInitDevice - a scanner was previously connected locally to the system, initialization failed.");
                }
                else
                {
                    // the scanner is NOT connected locally so we're clean and initialized
                    ret = true;
                    Log.LogDebug("DoInitDevice - a scanner was not previously connected locally to the system, no initialization needed.");
                }
            }
            else
            {
                Log.LogDebug("DoInitDevice - the scanner is local and connected, or remote.");
                _errorCode = DeviceStatusCode.Enabled;

				// try up to 'InitServerDuration' to get to the 'ready' state
				bool serverIsOnline = false, gotDescriptionOnce = false, readyOnce = false;
				// The three steps run in order (server online, description, ready), and each is
				// skipped once it has succeeded, so a retry resumes at the first unfinished one.
				// initResult holds the result of the most recent step tried; if InitServerDuration
				// is zero the loop never runs and it stays ScannerNotFound.
				DateTime quitTime = DateTime.Now + InitServerDuration;
				DateTime currentTime = DateTime.Now;
				InitializationResult initResult = InitializationResult.ScannerNotFound;
				while (currentTime < quitTime)
				{
					if (!serverIsOnline)
					{
						string id;
						initResult = ForInitGetServerInstanceID(out id);
						if (InitializationResult.Success == initResult)
						{
							serverIsOnline = true;
							Trace.TraceInfo("ScannerClient - ScannerServer is online.");
						}
					}

					if (serverIsOnline && !gotDescriptionOnce) // only try once, we need a description to run in the 'ready' state
					{
						initResult = ForInitGetScannerDescription(out description);
						if (InitializationResult.Success == initResult)
						{
							gotDescriptionOnce = true;
							ScannerFoundPreviously = true;
							Log.LogDebug("DoInitDevice - scanner description '{0}' returned by ScannerServer.", null != description ? description : "NULL");
							Trace.TraceInfo("ScannerClient - scanner description '{0}' returned by ScannerServer.", null != description ? description : "NULL");
						}
					}

					if (serverIsOnline && gotDescriptionOnce && !readyOnce)
					{
						initResult = ForInitIsScannerReady();
						if (InitializationResult.Success == initResult)
						{
							readyOnce = true;
							Trace.TraceInfo("ScannerClient - the scanner is ready.");
						}
					}

					if (serverIsOnline && gotDescriptionOnce && readyOnce)
					{
						break;
					}

					currentTime = DateTime.Now;
					// Stops once fewer than the sleep interval remains instead of sleeping past
					// the deadline: with a 60 second duration, a pass ending at 52 seconds sees 62
					// beyond the deadline and ends the loop.
					if (quitTime < currentTime || quitTime < (currentTime + new TimeSpan(0, 0, _IS_SCANNER_READY_SLEEP_SECONDS)))
					{
						Trace.TraceWarning("ScannerClient - failed to initialize the scanner in the time allowed.");
						break;
					}
					else
					{
						Trace.TraceInfo("ScannerClient - failed to complete initialization, current status is {0}. Will retry in {1} seconds.", initResult, _IS_SCANNER_READY_SLEEP_SECONDS);
					}

					// wait a bit and try again
					Thread.Sleep(_IS_SCANNER_READY_SLEEP_SECONDS * 1000);
				}

				Trace.TraceInfo("ScannerClient.DoInitDevice - leaving scanner initialization with result {0}.", initResult);

				// Success gives OK; InitCommandFailed (a null description) stays Enabled with the
				// unknown-error ID; ScannerLocked gives Error with the locked ID; everything else
				// gives Error with the unknown-error ID.
				switch (initResult)
				{
					case InitializationResult.Success:
						_errorCode = DeviceStatusCode.OK;
						break;
					case InitializationResult.InitCommandFailed:
						_errorCode = DeviceStatusCode.Enabled;
						_errorID = _ERROR_ID_UNKNOWN_ERROR;
						break;
					case InitializationResult.ScannerLocked:
						_errorCode = DeviceStatusCode.Error;
						_errorID = _ERROR_ID_SCANNER_LOCKED;
						break;
					default:
						_errorCode = DeviceStatusCode.Error;
						_errorID = _ERROR_ID_UNKNOWN_ERROR;
						break;
				}

				// Only Success returns true, so InitCommandFailed returns false even though the
				// status stays Enabled.
				ret = InitializationResult.Success == initResult;
			}

			// The description is sent even when it is empty or initialization failed.
			SendInitDataEvent(description);

			// report success, only if the operational state is reached
			if (_errorCode == DeviceStatusCode.OK)
			{
				// Only full success in the polling branch reaches this; the local-but-missing
				// branch never sets OK.
				string serverName = ScannerServer.ScannerServerName;
				string startup = string.Format("Connected to {0}.", serverName);
				// The server counts as this system by "localhost" or the machine name; only then
				// is auto-calibration tried, which can hold up initialization for up to
				// RemoteTimeoutLong of polling.
				if ("localhost" == serverName || Environment.MachineName == serverName)
				{
					startup = "Connected to this system.";
					// Since this scanner is on this box, check to see if we should calibrate it.
					DoAutoCalibration();
				}
				SendInitDataEvent(startup);
			}

			Trace.TraceDebug("ScannerClient.DoInitDevice - _errorCode set to {0}.", _errorCode);
			return ret;
		}
		
		protected override bool DoInitObject()
		{
			return true;
		}
		#endregion

		#region ScannerClient (Local, remove device clean-up)

		/// <summary>
		/// Clearing the stored model makes a later DoInitDevice without a connected local scanner
		/// succeed instead of failing.
		/// </summary>
		public void RemoveDevice()
		{
			ScannerFoundPreviously = false;
		}

		/// <summary>
		/// True if the scanner is local to the system.
		/// </summary>
		public bool IsScannerLocal
		{
			get
			{
                // Reports ScannerServer.IsScannerConnected, not the local configuration that
                // DoInitDevice checks through ScannerServer.IsScannerLocal.
                return ScannerServer.IsScannerConnected();
			}
		}

		#endregion

        #region private IScannerClient

		/// <summary>
		/// Ask the scanner server for the lock then maintain it if successful
		/// </summary>
		/// <returns>
		/// The result of the attempt to get a lock on the ScannerServer
		/// </returns>
		private ClientLockRequestResult RequestAndMaintainLock()
		{
			// _maintainLock follows each request's outcome, so a refused request also clears a
			// previously set flag.
			ClientLockRequestResult ret = RequestLockOnScannerServer();

			if (ClientLockRequestResult.LockAcquired == ret)
			{
				_maintainLock = true;
			}
			else
			{
				_maintainLock = false;
			}

			// The caller's stack is logged so lock requests can be traced back; StackTrace(1)
			// skips this frame.
			StackTrace st = new StackTrace(1, true);
			Log.LogDebug("ScannerClient.RequestAndMaintainLock - RequestAndMaintainLock = {0}.{1}{1}{2}", _maintainLock, Environment.NewLine, st);

			Trace.TraceDebug("ScannerClient - RequestAndMaintainLock = {0}", _maintainLock);

			return ret;
		}

		/// <summary>
		/// Release the print scanner if the scanner client has been maintaining a lock - otherwise no operation
		/// It is an error to attempt to do this while scanning has been initiated.
		/// </summary>
		private void ReleaseMaintainedLock()
		{
			// Holds _lockLockToken across the release or cancel; the helpers take it again through
			// LockToken, which works because the monitor is reentrant. With no scan tracked the
			// server lock is released; otherwise the scan is cancelled instead.
			lock (_lockLockToken)
			{
				StackTrace st = new StackTrace(1, true);
				Log.LogDebug("ScannerClient.ReleaseMaintainedLock{0}{0}{1}", Environment.NewLine, st);

				// turn off the maintain lock feature
				_maintainLock = false;

				if (ScanType.Unknown == _currentScanType)
				{
					// release the lock on the remote
					ReleaseLockOnScannerServer();	// implicit lock on LockToken
				}
				else
				{
					// cancel the scan
					Trace.TraceWarning("ScannerClient - attempt to release lock while scan is in progress. Cancelling scan.");
					CancelScan();	// implicit lock on LockToken
				}
			}
		}

        #endregion private IScannerClient

		#region IGrouping Members

		public IGroup GetPotentialGroupAlg(int index)
		{
			// Reading Count triggers the lazy load, so the index is checked against the list as
			// built from configuration.
			if (0 > index || index >= PotentialGroupAlgs.Count)
			{
				throw new ArgumentOutOfRangeException("index", index, "Count of PotentialGroupAlgs ArrayList is " + PotentialGroupAlgs.Count.ToString());
			}

			return (IGroup)PotentialGroupAlgs[index];
		}

		public IGroup GetUsableGroupAlg(int index)
		{
			if (0 > index || index >= UsableGroupAlgs.Count)
			{
				throw new ArgumentOutOfRangeException("index", index, "Count of UsableGroupAlgs ArrayList is " + UsableGroupAlgs.Count.ToString());
			}

			return (IGroup)UsableGroupAlgs[index];
		}

		/// <summary>
		/// Case-insensitive search over all potential algorithms, not only usable ones; the first
		/// match wins and null means none matched.
		/// </summary>
		public IGroup GetGroupAlg(string name)
		{
			foreach (IGroup alg in PotentialGroupAlgs)
			{
				if (String.Compare(alg.Name, name, true) == 0)
					return alg;
			}
			return null;
		}

		/// <summary>
		/// The same first-match, case-insensitive lookup, over SortAlgs.
		/// </summary>
		public ISort GetSortAlg(string name)
		{
			foreach (ISort alg in SortAlgs)
			{
				if (String.Compare(alg.Name, name, true) == 0)
					return alg;
			}
			return null;
		}

		public string GetMediaType()
		{
			return _MEDIA_DEVICE_TYPE;
		}

		#endregion

		#region Properties

		public ArrayList PotentialGroupAlgs
		{
			get
			{
                // Built once from the grouper subkeys in config. Each enabled key (enabled by
                // default) must name a type, which is created with the key name and the shared
                // group context and kept only if it implements IGroup. Missing types, failed
                // creation and exceptions are logged and that key is skipped; an unknown type name
                // makes Type.GetType return null and CreateInstance throw into the catch.
                if (_potentialGroupAlgs == null)
				{
                    _potentialGroupAlgs = new ArrayList();
					string[] groupAlgs = Cfg.GetSubKeyNames(GroupSortAlgBase.GROUP_SORT_ALG_PRIVATE + "\\" + GroupSortAlgBase.GROUPERS);
					// The argument array is reused for every key; CreateInstance reads it only
					// during the call.
					object[] constructorArg = new Object[2];

					foreach (string groupAlg in groupAlgs)
					{
						string groupKey = GroupSortAlgBase.GROUP_SORT_ALG_PRIVATE + "\\" + GroupSortAlgBase.GROUPERS + "\\" + groupAlg;
						if (Cfg.GetBool(groupKey, GroupSortAlgBase.ALG_ENABLED, true))
						{
							string groupAlgType = Cfg.GetString(groupKey, GroupSortAlgBase.ALG_TYPE, "");
							if (groupAlgType.Length == 0)
							{
								_eventLogger.LogErr(GroupSortAlgBase.ALG_TYPE + " value is missing from the config key \"" + groupKey + "\" so it will be ignored.");
							}
							else
							{
								try
								{
									constructorArg[0] = groupAlg; // name of the alg is just the temporary name of the key - like "Grouper_0"
									constructorArg[1] = _groupContext;
									object result = Activator.CreateInstance(System.Type.GetType(groupAlgType), constructorArg);
									if (result != null)
									{
										if (result is IGroup)
										{
											_potentialGroupAlgs.Add(result);
										}
										else
										{
											_eventLogger.LogErr(groupAlgType + " does not implement IGroup so it will be ignored.");
										}
									}
									else
									{
										_eventLogger.LogErr(groupAlgType + " failed to be created so it will be ignored.");
									}
								}
								catch (Exception e)
								{
									_eventLogger.LogErr("Exception caught while trying to create algorithm {0} : {1}", groupAlgType, e.ToString());
								}
							}
						}
					}
				}

				return _potentialGroupAlgs;
			}
		}

		public int NumPotentialGroupAlgs
		{
			get
			{
				return PotentialGroupAlgs.Count;
			}
		}

		public ArrayList UsableGroupAlgs
		{
			get
			{
				if (_usableGroupAlgs == null)
				{
					_usableGroupAlgs = new ArrayList();
					// DeviceName is stamped on the shared context before the checks so each
					// IsUsable sees this device; the filtered list is cached, so a later
					// DeviceName change does not rebuild it.
					_groupContext.DeviceName = DeviceName;
					foreach (IGroup group in PotentialGroupAlgs)
					{
						if (group.IsUsable())
						{
							_usableGroupAlgs.Add(group);
						}
					}
				}
				return _usableGroupAlgs;
			}
		}

		public int NumUsableGroupAlgs
		{
			get
			{
				return UsableGroupAlgs.Count;
			}
		}

		#endregion
	}
}
