/*
 * Runs the client's scans through the ScannerServer's single lock. Each Begin method takes
 * _lockScanType and calls StartScan, which refuses a second scan while one is in progress.
 * StartScan gets the lock token (reusing a held one), prepends it to the remote call's arguments
 * and records the scan type on success. When the scan does not start, StartScan gives the lock
 * back. The heartbeat reply drops the token when the server says it no longer holds it. The
 * IFileCaptureDevice2 members expose the last prescan's image source as the platen's only file.
 */
using System;
using System.IO;
using System.Collections;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Input.Sorting;

namespace Velneto.RetailPlatform.PrintScanner
{
	/// <summary>
	/// The ScannerClient's scans and its lock on the ScannerServer: a scan takes the server's lock (unless the client
	/// keeps one), starts on the server and ends when the server's status says so (ScanEnded); the lock goes back
	/// after the scan unless RequestLock asked to keep it. The scanner as a file capture device: its one source is the
	/// last prescan's image source.
	/// </summary>
	public partial class ScannerClient
	{
		private const string _PRESCAN_FILE_SUFFIX = "-prescan.bmp", _CALIBRATION_FILE_SUFFIX = "-calibration.bmp";
		private const string _PRINTER_CALIBRATION_PROFILES_EXTENSION = ".inp";

		private string[] _fileNamesToExclude = new string[0];
		private string _fileFilters = string.Empty, _fileFolders = string.Empty, _inputDrives = string.Empty;
		private bool _validateDrives = false;
		/// <summary>
		/// -1 means the grouping timeout has not been read from configuration yet.
		/// </summary>
		private int _groupingTimeOutInMS = -1;
		/// <summary>
		/// Null until SortAlgs first builds the list.
		/// </summary>
		private ArrayList _sortAlgs = null;
		private InputMedia _media = null;

		private TimeSpan RemoteTimeoutInit
		{
			get
			{
				// TimeSpan.Zero means not read yet. If the configured value is 0 seconds, it is
				// read again on every access.
				if (TimeSpan.Zero == _remoteTimeoutInit)
				{
					int seconds = Cfg.GetInt(CfgClientRoot, "remotetimeoutinitseconds");
					_remoteTimeoutInit = new TimeSpan(0, 0, seconds);
				}

				return _remoteTimeoutInit;
			}
		}

		/// <summary>
		/// A new file name for a scan of the given kind in the scan output folder.
		/// </summary>
		private string NewScanFileName(string suffix)
		{
			string folder = PathAccessor.Qualify(_CFG_TOKEN_SCAN_OUTPUT_DIRECTORY);
			// The name is "scan", then 17 digits of local time down to the millisecond, then the
			// suffix. Two calls in the same millisecond give the same name.
			return Path.Combine(folder, "scan" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + suffix);
		}

		#region IScannerClient scans

		public ClientScanResult BeginPrescan()
		{
			lock (_lockScanType)
			{
				// The old source is dropped before the new prescan, so FileList is empty until a
				// new source is set.
				_lastScanImageSource = null;
				// The delegate builds the remote method only once StartScan has the proxy.
				// StartScan prepends the lock token to the file name given here.
				return StartScan(ScanType.Prescan, delegate(IScannerDevice remote) { return new ScannerServer.PrescanHandler(remote.Prescan); }, NewScanFileName(_PRESCAN_FILE_SUFFIX));
			}
		}

		public ClientScanResult BeginPrescan(float scanWidth, float scanHeight)
		{
			lock (_lockScanType)
			{
				_lastScanImageSource = null;
				return StartScan(ScanType.PrescanDefined, delegate(IScannerDevice remote) { return new ScannerServer.PrescanDefinedHandler(remote.PrescanDefined); }, NewScanFileName(_PRESCAN_FILE_SUFFIX), scanWidth, scanHeight);
			}
		}

		public ClientScanResult BeginScan(string outputFileName, PrintLocation location, float resolution)
		{
			lock (_lockScanType)
			{
				// The arguments follow IScannerDevice.Scan's order: left, top, right, bottom, then
				// resolution.
				return StartScan(ScanType.Scan, delegate(IScannerDevice remote) { return new ScannerServer.ScanHandler(remote.Scan); },
					outputFileName, location.PrintLeft, location.PrintTop, location.PrintRight, location.PrintBottom, resolution);
			}
		}

		public ClientScanResult BeginScannerCalibration()
		{
			lock (_lockScanType)
			{
				return StartScan(ScanType.ScannerCalibration, delegate(IScannerDevice remote) { return new ScannerServer.CalibrateScannerHandler(remote.CalibrateScanner); }, NewScanFileName(_CALIBRATION_FILE_SUFFIX));
			}
		}

		public void CancelScan()
		{
			lock (_lockLockToken)
			{
				// With no token there is no scan of this client to cancel. Holding _lockLockToken
				// keeps the token from being released during the call.
				if (_INVALID_LOCK_TOKEN == _lockToken)
				{
					return;
				}

				try
				{
					Trace.TraceInfo("ScannerClient - cancelling the scan ({0}).", _lockToken);
					IScannerDevice remote = PrintScanner;
					object objFromRemote;
					if (null == remote || !Client.InvokeRemoteMethod(RemoteTimeoutShort, new ScannerServer.CancelScanHandler(remote.CancelScan), out objFromRemote, _lockToken))
					{
						Trace.TraceWarning("ScannerClient - the server did not confirm the cancel in {0}.", RemoteTimeoutShort);
					}
				}
				catch (Exception e)
				{
					Log.LogErr("CancelScan - exception invoking CancelScan method on server.{0}{0}{1}", Environment.NewLine, e);
				}
			}
		}

		/// <summary>
		/// Starts a scan of the given type on the server (the caller holds the scan type lock): takes the server's
		/// lock if this client holds none, and gives it back again when the scan does not start.
		/// </summary>
		private ClientScanResult StartScan(ScanType scanType, Func<IScannerDevice, Delegate> remoteMethod, params object[] args)
		{
			// Only one scan runs per client at a time. The check relies on _currentScanType
			// returning to Unknown when a scan ends.
			if (ScanType.Unknown != _currentScanType)
			{
				Trace.TraceInfo("ScannerClient - attempt to start a {0} while a {1} is in progress.", scanType, _currentScanType);
				return ClientScanResult.ScanAlreadyInProgress;
			}

			// This returns LockAcquired at once when a token is already held, for example a kept
			// lock.
			ClientLockRequestResult lockResult = RequestLockOnScannerServer();
			if (ClientLockRequestResult.LockAcquired != lockResult)
			{
				// LockNotAcquired becomes ScannerLockedByAnotherClient. ServerConnectionFailed and
				// UnknownError both become ScannerServerConnectionFailed. No lock was taken, so
				// none is released.
				LastResult = ClientLockRequestResult.LockNotAcquired == lockResult ? ClientScanResult.ScannerLockedByAnotherClient : ClientScanResult.ScannerServerConnectionFailed;
				return LastResult;
			}

			ClientScanResult result;
			try
			{
				// For Scan, the six arguments (file, left, top, right, bottom, resolution) become
				// seven, with the token first.
				object[] remoteArgs = new object[args.Length + 1];
				remoteArgs[0] = LockToken;
				args.CopyTo(remoteArgs, 1);

				object objFromRemote;
				// A call that does not return in time, or a reply that is not a ScanResult, counts
				// as a response timeout.
				if (Client.InvokeRemoteMethod(RemoteTimeoutLong, remoteMethod(PrintScanner), out objFromRemote, remoteArgs) && objFromRemote is ScanResult)
				{
					result = ScanResultToClientScanResult((ScanResult)objFromRemote);
				}
				else
				{
					result = ClientScanResult.ScannerServerResponseTimeout;
				}
			}
			catch (Exception e)
			{
				result = ClientScanResult.ScannerServerConnectionException;
				Log.LogErr("StartScan - exception starting a {0} on the server.{1}{1}{2}", scanType, Environment.NewLine, e);
			}

			LastResult = result;
			// On success the scan type and zero progress are recorded, and the server response
			// timeout starts. Otherwise the lock goes back, unless it is being kept.
			if (ClientScanResult.Success == result)
			{
				Trace.TraceInfo("ScannerClient - {0} started ({1}).", scanType, LockToken);
				_currentScanType = scanType;
				_lastScanProgress = 0;
				UpdateServerResponseTimeout();
			}
			else
			{
				Trace.TraceWarning("ScannerClient - {0} did not start: {1}.", scanType, result);
				ReleaseLockOnScannerServer();
			}

			return result;
		}

		#endregion

		#region Lock on the ScannerServer

		/// <summary>
		/// Asks the server for its lock, handing it the queue that receives the server's status messages.
		/// </summary>
		private ClientLockRequestResult RequestLockOnScannerServer()
		{
			lock (_lockLockToken)
			{
				// A held token is reused without asking the server again.
				if (_INVALID_LOCK_TOKEN != _lockToken)
				{
					return ClientLockRequestResult.LockAcquired;
				}

				try
				{
					IScannerDevice remote = PrintScanner;
					if (null == remote)
					{
						return ClientLockRequestResult.ServerConnectionFailed;
					}

					object objFromRemote;
					if (!Client.InvokeRemoteMethod(RemoteTimeoutShort, new ScannerServer.RequestLockHandler(remote.RequestLock), out objFromRemote, StatusReceiver.QueuePath))
					{
						Trace.TraceWarning("ScannerClient - the server did not answer the lock request in {0}.", RemoteTimeoutShort);
						return ClientLockRequestResult.ServerConnectionFailed;
					}

					// A reply that is not a long is treated as the invalid token, which means
					// LockNotAcquired.
					long token = objFromRemote is long ? (long)objFromRemote : _INVALID_LOCK_TOKEN;
					if (_INVALID_LOCK_TOKEN == token)
					{
						Trace.TraceInfo("ScannerClient - the scanner is locked by another client.");
						return ClientLockRequestResult.LockNotAcquired;
					}

					_lockToken = token;
					Trace.TraceInfo("ScannerClient - lock acquired ({0}).", token);
					// Server responses are watched only while a lock is held.
					UpdateServerResponseTimeout();
					return ClientLockRequestResult.LockAcquired;
				}
				catch (Exception e)
				{
					Log.LogErr("RequestLockOnScannerServer - exception invoking RequestLock method on server.{0}{0}{1}", Environment.NewLine, e);
					return ClientLockRequestResult.UnknownError;
				}
			}
		}

		/// <summary>
		/// Gives the server's lock back, unless the client was asked to keep it.
		/// </summary>
		private void ReleaseLockOnScannerServer()
		{
			lock (_lockLockToken)
			{
				// A kept lock stays held, and there is nothing to release without a token.
				if (_maintainLock || _INVALID_LOCK_TOKEN == _lockToken)
				{
					return;
				}

				// The response timeout is stopped before the remote call, so it cannot fire during
				// the release.
				StopServerResponseTimeout();
				try
				{
					IScannerDevice remote = PrintScanner;
					object objFromRemote;
					if (null == remote || !Client.InvokeRemoteMethod(RemoteTimeoutShort, new ScannerServer.ReleaseLockHandler(remote.ReleaseLock), out objFromRemote, _lockToken))
					{
						Trace.TraceWarning("ScannerClient - the server did not confirm the lock release ({0}).", _lockToken);
					}
				}
				catch (Exception e)
				{
					Log.LogErr("ReleaseLockOnScannerServer - exception invoking ReleaseLock method on server.{0}{0}{1}", Environment.NewLine, e);
				}

				Trace.TraceInfo("ScannerClient - lock released ({0}).", _lockToken);
				// The token is cleared even when the server did not confirm, so the next scan asks
				// for a new lock.
				_lockToken = _INVALID_LOCK_TOKEN;
			}
		}

		/// <summary>
		/// Tells the server that this client still wants its lock; a server that no longer knows the token has let it go.
		/// </summary>
		private void RespondToServerHeartbeat()
		{
			// The token is read once through LockToken, so the remote call below uses the same
			// value that was checked.
			long token = LockToken;
			if (_INVALID_LOCK_TOKEN == token)
			{
				return;
			}

			try
			{
				IScannerDevice remote = PrintScanner;
				object objFromRemote;
				// Only an explicit false reply drops the token. A timeout, a non-bool reply or an
				// exception leaves the lock as it is.
				if (null != remote && Client.InvokeRemoteMethod(RemoteTimeoutShort, new ScannerServer.KeepLockHandler(remote.KeepLock), out objFromRemote, token)
					&& objFromRemote is bool && false == (bool)objFromRemote)
				{
					Trace.TraceWarning("ScannerClient - the server no longer holds the lock {0} for this client.", token);
					StopServerResponseTimeout();
					LockToken = _INVALID_LOCK_TOKEN;
				}
			}
			catch (Exception e)
			{
				Log.LogErr("RespondToServerHeartbeat - exception invoking KeepLock method on server.{0}{0}{1}", Environment.NewLine, e);
			}
		}

		#endregion

		#region Printer calibration

		/// <summary>
		/// Writes the profile input file (.inp beside the scanned target) that names the color spaces the printer's
		/// profile is made between: the scanner's input color space on the first line, the printer's output color
		/// space on the second.
		/// </summary>
		private void ApplyPrinterCalibrationScanProfiles(string scanFileName, string inputColorSpace, string outputColorSpace)
		{
			if (String.IsNullOrEmpty(scanFileName))
			{
				Trace.TraceWarning("ScannerClient - no printer calibration scan file; no profile input written.");
				return;
			}

			try
			{
				// For example, target.bmp gives target.inp in the same folder.
				string inpFileName = Path.ChangeExtension(scanFileName, _PRINTER_CALIBRATION_PROFILES_EXTENSION);
				// Null color spaces are written as empty lines, so the file always has exactly two
				// lines.
				File.WriteAllLines(inpFileName, new string[] { inputColorSpace ?? string.Empty, outputColorSpace ?? string.Empty });
				Trace.TraceInfo("ScannerClient - printer calibration profile input written to '{0}'.", inpFileName);
			}
			catch (Exception e)
			{
				Log.LogErr("ApplyPrinterCalibrationScanProfiles - the profile input for '{0}' could not be written.{1}{1}{2}", scanFileName, Environment.NewLine, e);
			}
		}

		#endregion

		#region IFileCaptureDevice2 (the platen: the last prescan's print is the one file)

		public string CurrentDrive
		{
			get { return string.Empty; }
		}

		public string CurrentFolder
		{
			// This is the same folder that NewScanFileName writes prescans and calibration scans
			// into.
			get { return PathAccessor.Qualify(_CFG_TOKEN_SCAN_OUTPUT_DIRECTORY); }
		}

		public string[] FileNamesToExclude
		{
			get { return _fileNamesToExclude; }
			set { _fileNamesToExclude = value; }
		}

		public string FileFilters
		{
			get { return _fileFilters; }
			set { _fileFilters = value; }
		}

		public string FileFolders
		{
			get { return _fileFolders; }
			set { _fileFolders = value; }
		}

		public string InputDrives
		{
			get { return _inputDrives; }
			set { _inputDrives = value; }
		}

		public bool ValidateDrives
		{
			get { return _validateDrives; }
			set { _validateDrives = value; }
		}

		public ArrayList FileList
		{
			get
			{
				// Each read builds a new list holding zero or one file name.
				ArrayList files = new ArrayList();
				if (null != _lastScanImageSource)
				{
					files.Add(_lastScanImageSource.OriginalFileName);
				}
				return files;
			}
		}

		public int TotalFilesOnMedia
		{
			get { return NumberOfSources; }
		}

		public int TotalFilesOnMediaFromCurrentFolder
		{
			get { return NumberOfSources; }
		}

		public IInputMedia Media
		{
			get
			{
				if (null == _media)
				{
					// The media object is created once with its type and device name. Its counts
					// are refreshed on every read.
					_media = new InputMedia();
					_media.MediaType = GetMediaType();
					_media.CaptureDeviceModel = DeviceName;
				}
				_media.TotalInputs = NumberOfSources;
				_media.TotalImages = NumberOfSources;
				return _media;
			}
		}

		public int GroupingTimeOutInMS
		{
			get
			{
				// A negative value means not read yet, and the default is 60000 ms. Setting a
				// negative value makes the next read reload it from configuration.
				if (_groupingTimeOutInMS < 0)
				{
					_groupingTimeOutInMS = Cfg.GetInt(GroupSortAlgBase.GROUP_SORT_ALG_PRIVATE, GroupSortAlgBase.GROUPING_TIMEOUT_IN_MS, 60000);
				}
				return _groupingTimeOutInMS;
			}
			set
			{
				_groupingTimeOutInMS = value;
			}
		}

		public ArrayList SortAlgs
		{
			get
			{
				if (null == _sortAlgs)
				{
					_sortAlgs = new ArrayList();
					// Each subkey of the sorters key names one algorithm. Subkeys whose enabled
					// value is false are skipped, and a missing value counts as enabled.
					foreach (string sortAlg in Cfg.GetSubKeyNames(GroupSortAlgBase.SORTERS_FULL_KEY))
					{
						string sortKey = GroupSortAlgBase.SORTERS_FULL_KEY + "\\" + sortAlg;
						if (!Cfg.GetBool(sortKey, GroupSortAlgBase.ALG_ENABLED, true))
						{
							continue;
						}

						string sortAlgType = Cfg.GetString(sortKey, GroupSortAlgBase.ALG_TYPE, "");
						try
						{
							// The type is loaded by name, throwing if it is not found, and is
							// constructed with the subkey name as its only argument. Failures are
							// logged and skipped. The list is built only once, so a list that came
							// out empty is not retried.
							object alg = Activator.CreateInstance(System.Type.GetType(sortAlgType, true), new object[] { sortAlg });
							if (alg is ISort)
							{
								_sortAlgs.Add(alg);
							}
							else
							{
								_eventLogger.LogErr(sortAlgType + " does not implement ISort so it will be ignored.");
							}
						}
						catch (Exception e)
						{
							_eventLogger.LogErr("Exception caught while trying to create algorithm {0} : {1}", sortAlgType, e.ToString());
						}
					}
				}
				return _sortAlgs;
			}
		}

		#endregion
	}
}
