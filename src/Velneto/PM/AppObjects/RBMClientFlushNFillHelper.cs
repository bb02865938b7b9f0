/*
 * Loads download settings from a private configuration set, downloads one program file from a
 * server into a local folder, and starts it as a process. The constructor reads the settings and
 * throws if that fails. Download deletes any earlier copy and temp file, points the base class at
 * RBMServerURL/FilenameToDownload with a .tmp target, and starts the asynchronous transfer. When
 * the base class reports completion, the override moves the .tmp file to the final path before
 * subscribers hear of it. Execute runs the file at the path Download chose and raises the install
 * events around the process's lifetime. Log lines are appended to a file that is opened on first
 * use and closed by Dispose.
 */
using System;
using System.IO;
using System.Diagnostics;
using Velneto.RetailPlatform.Config;


namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// This class will check if a specified file is on the RBM server
	/// If the file is available the acess function will return true
	/// Download function will download the files from the RBM Server to the client.
	/// Execute function will start the downloaded programe
	/// </summary>
	public class RBMClientFlushNFillHelper : WebDownloadHelper{
		/// <summary>
		/// Every setting in ReadConfigurationFile is read from this configuration set.
		/// </summary>
		private const string privateConfigSet  = "RBMRetrievalToolPrivate";

		/// <summary>
		/// Upper-cased to build the key of the program name setting, e.g. "pos" gives
		/// "POS_ProgramName".
		/// </summary>
		private string computerType;
		private string logFile;
		private string RBMServerURL;
		private int bufferSizeMax;
		private int bufferSizeMin;
		private string downloadTo;
		private string filenameToDownload;
		/// <summary>
		/// Opened by the first WriteLog call and kept open until Dispose.
		/// </summary>
		private System.IO.StreamWriter mLogFileStream = null;
		/// <summary>
		/// Set by Download; read by Execute and by the transfer-complete override.
		/// </summary>
		private string downloadedFilePath;

		// Constructor
		public RBMClientFlushNFillHelper(string SystemType)
		{
			computerType = SystemType;
			
				// Every later member depends on the fields this fills, so the object cannot be
				// used if reading fails.
				if (!ReadConfigurationFile())
				  throw new Exception("Could not read configuration file");

		}

		/// <summary>
		/// Resets the writer to null, so a later WriteLog opens the log file again in append mode.
		/// </summary>
		public void Dispose()
		{
		    if (mLogFileStream != null) 
		    {
				mLogFileStream.Close();
				mLogFileStream = null;
			}
		}
		
		public string FilenameToDownload
		{
			get
			{
				return filenameToDownload;
			}
			set
			{
				filenameToDownload=value;
			}
		}


		/// <summary>
		/// logFile is read first so the following WriteLog calls can log. If that lookup itself
		/// throws, logFile stays null and every WriteLog call does nothing. Missing optional keys
		/// fall back to 65536, 8192 and C:\temp.
		/// </summary>
		private bool ReadConfigurationFile()
		{
			try
			{
				logFile				= PathAccessor.Qualify(Cfg.GetString(privateConfigSet, "LogFile"));
				WriteLog("Reading Configuration...");
				
				RBMServerURL		= Cfg.GetString(privateConfigSet,"RBMServerURL");
				bufferSizeMax		= Cfg.GetInt(privateConfigSet, "DownloadBufferSizeMax", 65536);
				bufferSizeMin		= Cfg.GetInt(privateConfigSet, "DownloadBufferSizeMin", 8192);
				downloadTo			= PathAccessor.Qualify(Cfg.GetString  (privateConfigSet, "DownloadLocation", @"C:\temp"));
				// A null computerType throws here; the catch turns that into a false result.
				filenameToDownload	= Cfg.GetString(privateConfigSet, computerType.ToUpper()+"_ProgramName");
			}
			catch (Exception ex)
			{
				WriteLog("Could not load RBM Software Retrieval Tool settings from configuration file.  " + ex.Message);
				return false;
			}

			WriteLog("Loaded configuration successfully");
			return true;
		}
				

		/// <summary>
		/// Does nothing until a log file is configured, and creates the log folder the first time
		/// it is needed.
		/// </summary>
		public void WriteLog(string outputString)
		{
			if (logFile == null)
			{
				return;
			}

			// Open file when needed.
			if (mLogFileStream == null) 
			{
				// create directory if necessary.
				string logDir = Path.GetDirectoryName(logFile);
				if (!Directory.Exists(logDir))
					Directory.CreateDirectory(logDir);

				mLogFileStream = new StreamWriter(Velneto.RetailPlatform.Config.PathAccessor.Qualify(logFile), true);
			}

			// now do the actual log.
			mLogFileStream.WriteLine(outputString);

		}
	

		/// <summary>
		/// The URL and paths come from FilenameToDownload; the filename argument is only logged. A
		/// true result means the transfer was started, and the outcome arrives later through the
		/// base class events.
		/// </summary>
		public bool Download(string filename, bool runSilently)
		{
			bool status = false;
			
			// Download file
			WriteLog("File to Download from RBM server: " + filename);

			// The base class picks each read's chunk size from these bounds.
			BufferSizeMax = bufferSizeMax;
			BufferSizeMin = bufferSizeMin;
			downloadedFilePath = Path.Combine(downloadTo, filenameToDownload);
			// The completion override copies onto this path with File.Copy, which throws if the
			// target already exists.
			if( System.IO.File.Exists( downloadedFilePath ))
			{
				WriteLog("File already exist in "+ downloadedFilePath + ".  Deleting...");
				System.IO.File.Delete(downloadedFilePath);
			}
			
			// For example, "setup.exe" with a C:\temp download folder gives C:\temp\setup.tmp.
			string tmpLocation = Path.Combine(downloadTo, Path.GetFileNameWithoutExtension(filenameToDownload) + ".tmp");
			// The base class opens the temp file with OpenOrCreate, which does not truncate, so
			// old bytes past the new length would otherwise remain.
			if (System.IO.File.Exists(tmpLocation))
			{
				System.IO.File.Delete(tmpLocation);
			}
						
			string url = RBMServerURL + "/" + filenameToDownload;
			Url = url;
			DownloadedFile = tmpLocation;
			
			status = true;
			// Returns at once; the transfer continues on thread-pool callbacks.
			AsyncDownload();
			
			return status;
		}
		public event EventHandler InstallStartedEvent;
		public event EventHandler InstallCompleteEvent;
		public bool Execute(bool runSilently)
		{
			WriteLog("Executing " + downloadedFilePath);

			RaiseInstallStartedEvent(new EventArgs());
			
			try
			{
				ProcessStartInfo psi = new ProcessStartInfo(downloadedFilePath);
				psi.CreateNoWindow = true;
				Process pr=new Process();
				// Exited is raised only when EnableRaisingEvents is true.
				pr.EnableRaisingEvents = true;
				pr.Exited += new EventHandler(pr_Exited);
				pr.StartInfo=psi;
				pr.Start();
			}
			catch(Exception)
			{
				WriteLog("Could not run the downloaded file.  The source may not be an executable or the download did not complete successfully and file is corrupt");
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Unhooks itself from the exited process, then reports the install as complete.
		/// </summary>
		private void pr_Exited(object sender, System.EventArgs e)
		{
			((Process)sender).Exited -= new EventHandler(pr_Exited);
			RaiseInstallCompleteEvent(e);
		}

		/// <summary>
		/// Runs after the base class has closed the temp file. If the copy or delete throws, the
		/// exception is caught in ReadCallBack and reported as a transfer error instead.
		/// </summary>
		protected override void RaiseTransferCompleteEvent(WebDownloadEventArgs e)
		{
			System.IO.File.Copy(base.DownloadedFile, downloadedFilePath);
			System.IO.File.Delete(base.DownloadedFile);

			base.RaiseTransferCompleteEvent (e);
		}

		protected virtual void RaiseInstallStartedEvent(EventArgs e)
		{
			// Event will be null if there are no subscribers
			if (InstallStartedEvent != null) 
				InstallStartedEvent(this,e);
		}

		protected virtual void RaiseInstallCompleteEvent(EventArgs e)
		{
			// Event will be null if there are no subscribers
			if (InstallCompleteEvent != null) 
				InstallCompleteEvent(this,e);
		}
	}
 }
