/*
 * Burns a folder's contents to a data CD through a COM CD-output object and exposes drawer
 * control, cached disc state and a background write. A caller sets SourceFolder, which sizes the
 * folder in megabytes, then calls CloseDrawer to load and query the disc. It then checks
 * IsDiscLoaded, CanWriteToDisc and DiscHasSufficientSpace and calls AsyncWriteDisc. The write runs
 * on its own thread, opens the drawer afterwards and raises one of two completion events. While
 * mWritingThread is set, the state-changing public calls throw. The write thread and the COM error
 * callback share the success and bad-request flags.
 */
using System;
using System.Threading;
using System.IO;

using EKCGENERICINFOLib;
using EKCGENERICUPLOADSERVICELib;
using EPXCDOUTPUTLib;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// Helper object for the DataCD app
	/// </summary>
	/// <remarks>
	/// This object hides the details of burning a data CD. It is asynchronous; 
	/// this allows the app to provide keyboard feedback during the burn process. 
	/// The app must supply a handler which will then be called back when the 
	/// burn has completed, either with success or with failure.
	/// </remarks>
	public class DataCDHelper : _IEKCOutputServiceEvents, Velneto.RetailPlatform.DataHelper.IDataHelper3
	{
		public DataCDHelper()
		{
			mLog = new LoggingHelper( "DataCDHelper" );
			mSourceFolder = "";
			mMBytes = 0;
			mDiscIsLoaded = false;
			mDiscIsBlank = false;
			mCanWriteToDisc = false;
			mDiscFreeSpace = 0;
			mWritingThread = null;
			mWriteSucceeded = false;
			mBadRequest = false;
			mParentWindowHandle = new IntPtr( 0 );

			try
			{
				// All three interfaces come from one COM object; if creation fails they stay null,
				// and later calls log and return false instead of throwing.
				mCDSpud = (IEKCSyncUpload)new EpxCDOutputObjectClass();
				mCDControl = (IEpxCDOutputControl)mCDSpud;
				mCDControlSync = (IEpxCDOutputControlSync)mCDSpud;
			}
			catch (Exception e)
			{
				mLog.LogErr( "Error creating EpxCDOutput or getting one of its interfaces\n\n{0}", 
					e.ToString() );
			}
		}


		/// <summary>Lets go of the CD writer (its output object and control interfaces).</summary>
		public void Dispose()
		{
			// Only the object itself is released; the two control fields refer to the same object
			// through casts, so they are just cleared.
			if ( mCDSpud != null && System.Runtime.InteropServices.Marshal.IsComObject( mCDSpud ) )
				System.Runtime.InteropServices.Marshal.ReleaseComObject( mCDSpud );
			mCDSpud = null;
			mCDControl = null;
			mCDControlSync = null;
		}


		public string SourceFolder
		{
			get
			{
				return mSourceFolder;
			}
			set
			{
				if ( mWritingThread != null )
					throw new Exception( "DataCDHelper.Source cannot be changed while writing a CD" );

				long iBytes;
				DirectoryInfo di = new DirectoryInfo( value );
				iBytes = DirSize( di );

				mSourceFolder = value;
				// force a round-up
				mMBytes = (iBytes + 1024 - 1) / 1024;
				mMBytes = (mMBytes + 1024 - 1) / 1024;
			}
		}


		public bool OpenDrawer()
		{
			if ( mWritingThread != null )
				throw new Exception( "DataCDHelper.OpenDrawer cannot be called while writing a CD" );

			return OpenDrawerImpl();
		}


		public bool CloseDrawer()
		{
			if ( mWritingThread != null )
				throw new Exception( "DataCDHelper.CloseDrawer cannot be called while writing a CD" );

			// Disc state is reset first, so any failure below leaves the helper reporting no disc.
			mDiscIsLoaded = false;
			mDiscIsBlank = false;
			mCanWriteToDisc = false;
			mDiscFreeSpace = 0;

			if ( mCDControlSync != null )
			{
				try
				{
					mCDControlSync.CloseWriterDrawerSync();
				}
				catch (Exception e)
				{
					mLog.LogWarn( "IEpxCDOutputControlSync::CloseWriterDrawerSync failed\n\n{0}", 
						e.ToString() );
				}
			}
			else
				mLog.LogWarn( "Velneto.PM.VK.AppObjects.DataCDHelper.CloseDrawer called, but mCDControlSync is null" );

			if ( mCDControl != null )
			{
				try
				{
					int cdType = 0;
					int spaceAvailable = 0;
					bool canAppend = false;

					// Returns true once GetCDInfo succeeds, even if the close call above failed.
					mCDControl.GetCDInfo( ref cdType, ref spaceAvailable, 
						ref canAppend );
					mLog.LogInfo( "IEpxCDOutputControl.GetCDInfo returned cdType={0}, spaceAvailable={1}, canAppend={2}",
						cdType.ToString(), spaceAvailable.ToString(), canAppend.ToString() );

					const int DASC_VALID_BLANK_MEDIA = 5;
					const int DASC_VALID_JOLIET_MEDIA = 17;

					mDiscIsLoaded = true;
					mDiscIsBlank = (cdType == DASC_VALID_BLANK_MEDIA);
					// Writable means appendable and type 5 or 17, while blank is type 5 alone;
					// e.g. cdType 17 with canAppend true gives loaded, not blank, writable.
					mCanWriteToDisc = (
						canAppend 
						&& (
							cdType == DASC_VALID_BLANK_MEDIA 
							|| cdType == DASC_VALID_JOLIET_MEDIA
						) 
					);
					mDiscFreeSpace = spaceAvailable;

					if ( canAppend && (!mCanWriteToDisc) )
					{
						mLog.LogWarn( "IEpxCDOutputControl.GetCDInfo returned true for canAppend, but cdType ({0}) is not DASC_VALID_BLANK_MEDIA (5) or DASC_VALID_JOLIET_MEDIA (17)", cdType.ToString() );
					}
					return true;
				}
				catch( Exception e )
				{
					mLog.LogWarn( "IEpxCDOutputControlSync::CloseWriterDrawerSync failed\n\n{0}", 
						e.ToString() );
				}
			}
			else
				mLog.LogWarn( "Velneto.PM.VK.AppObjects.DataCDHelper.CloseDrawer called, but mCDControl is null" );

			return false;
		}


		/// <summary>
		/// Closes the drawer without querying the disc or touching cached state, so IsDiscLoaded
		/// and the related flags keep their previous values.
		/// </summary>
		public bool CloseDrawerOnly()
		{
			if ( mWritingThread != null )
				throw new Exception( "DataCDHelper.CloseDrawerOnly cannot be called while writing a CD" );

			if ( mCDControlSync == null )
			{
				mLog.LogWarn( "Velneto.PM.VK.AppObjects.DataCDHelper.CloseDrawerOnly called, but mCDControlSync is null" );
				return false;
			}
			try
			{
				mCDControlSync.CloseWriterDrawerSync();
				return true;
			}
			catch (Exception e)
			{
				mLog.LogWarn( "IEpxCDOutputControlSync::CloseWriterDrawerSync failed\n\n{0}", e.ToString() );
				return false;
			}
		}


		public bool IsDiscLoaded
		{
			get
			{
				return mDiscIsLoaded;
			}
		}

		public bool IsDiscBlank // for writable CDs only
		{
			get
			{
				return mDiscIsBlank;
			}
		}

		public bool CanWriteToDisc
		{
			get
			{
				return mCanWriteToDisc;
			}
		}


		public bool DiscHasSufficientSpace
		{
			get
			{
				if ( mMBytes < 0 )				// paranoia!
					return false;
				else
				return mMBytes <= ( mDiscFreeSpace - 
					Cfg.GetInt( "Limits", "DataCDSlopMBytes", 1 ) );
			}
		}


		public IntPtr ParentWindow
		{
			get
			{
				return mParentWindowHandle;
			}
			set
			{
				mParentWindowHandle = value;
			}
		}

		/// <summary>
		/// Checks run in order, and the first failure returns false without starting a thread. A
		/// true result only means the thread started; the outcome arrives through the two events.
		/// </summary>
		public bool AsyncWriteDisc()
		{
			if ( mWritingThread != null )
				throw new Exception( "DataCDHelper.AsyncWriteDisc cannot be called while writing a CD" );

			if ( mCDSpud == null )
			{
				mLog.LogErr( "DataCDHelper.AsyncWriteDisc called, but mCDSpud is null" );
				return false;
			}

			if ( ( mSourceFolder == null ) || ( mSourceFolder.Length == 0 ) )
			{
				mLog.LogErr( "DataCDHelper.AsyncWriteDisc called, but mSourceFolder is null or empty" );
				return false;
			}

			if ( !IsDiscLoaded )
			{
				mLog.LogErr( "DataCDHelper.AsyncWriteDisc called, but IsDiscLoaded is false" );
				return false;
			}

			if ( !CanWriteToDisc )
			{
				mLog.LogErr( "DataCDHelper.AsyncWriteDisc called, but CanWriteToDisc is false" );
				return false;
			}

			if ( !DiscHasSufficientSpace )
			{
				mLog.LogErr( "DataCDHelper.AsyncWriteDisc called, but DiscHasSufficientSpace is false" );
				return false;
			}

			mWritingThread = new Thread( new System.Threading.ThreadStart( WriteDisc ) );
			mWritingThread.Start();
			return true;
		}


		/// <summary>
		/// Passed to OnWriteCompletedWithError as its EventArgs, so a handler must cast to read
		/// badRequest.
		/// </summary>
		public class WriteFailureArgs : EventArgs
		{
			public readonly bool badRequest;

			public WriteFailureArgs( bool badReq )
			{
				badRequest = badReq;
			}
		}


		public delegate void WriteFailureHandler( object controller, WriteFailureArgs args );

		public event EventHandler OnWriteCompletedWithError;
		public event EventHandler OnWriteCompletedSuccessfully;


		/// <summary>
		/// Opens the drawer whether the write succeeded, failed or threw, then raises exactly one
		/// event on this worker thread. mWritingThread is cleared only after the handler returns,
		/// so guarded calls made from inside a handler still throw.
		/// </summary>
		private void WriteDisc() // run on a separate thread
		{
			bool suc = false;
			bool br = false;

			try
			{
				// If WriteDiscImpl throws, suc and br both stay false, so the error event reports
				// no bad request.
				suc = WriteDiscImpl( out br );
			}
			catch (Exception exc)
			{
				mLog.LogErr( "Exception thrown by DataCDHelper.WriteDiscImpl\n\n{0}", 
					exc.ToString() );
			}

			try 
			{
				OpenDrawerImpl();
			}
			catch (Exception exc)
			{
				mLog.LogErr( "Exception thrown by DataCDHelper.OpenDrawerImpl\n\n{0}", 
					exc.ToString() );
			}

			if ( suc )
			{
				if ( OnWriteCompletedSuccessfully != null )
					OnWriteCompletedSuccessfully(this, null);
			}
			else
			{
				if ( OnWriteCompletedWithError != null )
					OnWriteCompletedWithError( this, new WriteFailureArgs( br ) );
			}

			mWritingThread = null;
		}


		/// <summary>
		/// Runs BeginBatch, UploadRequest and EndBatch in that order, and EndBatch runs whenever
		/// BeginBatch succeeded, even after an upload failure. mWriteSucceeded is set once
		/// UploadRequest returns, but OutputServiceError can clear it, so both flags are read only
		/// at the end.
		/// </summary>
		private bool WriteDiscImpl( out bool bBadReq )
		{
			#region set bBadReq, mWriteSucceeded, mBadRequest false
			bBadReq = false;
			mWriteSucceeded = false;
			mBadRequest = false;
			#endregion

			IEKCGenericInfo gi = null;

			#region create/populate EKC Generic Info [gi]
			try
			{
				const int JOBID_UNDEFINED = 0;
				const int DISABLE_BURN_PROOF = 0;
				const int FIXATE_AFTER_WRITE = 1;
				const int FIXATE_FOR_APPEND = 1;
				const int NO_AUTO_DRAWER = 0;
				const int OUTPUT_TYPE = 2;

				// Guest ID, System ID, Order ID values must be non-zero length strings.
				// Job ID is an int that must be greater than zero.
				
				gi							= new EKCGenericInfoClass();
				gi.SetValue( "GuestId",		"[undefined]" );
				gi.SetValue( "SystemId",	"[undefined]" );
				gi.SetValue( "OrderId",		"[undefined]" );
				gi.SetValue( "JobId",		JOBID_UNDEFINED );
				gi.SetValue( "BurnProofOn",		DISABLE_BURN_PROOF );
				gi.SetValue( "FixateAfterWrite",	FIXATE_AFTER_WRITE );
				gi.SetValue( "FixateForAppend",		FIXATE_FOR_APPEND );
				gi.SetValue( "CDAutoDrawer",	NO_AUTO_DRAWER );
				gi.SetValue( "CDType",			OUTPUT_TYPE );
				gi.SetValue( "CopyFoldersRoot",	mSourceFolder );
			}
			catch (Exception e)
			{
				mLog.LogErr( "Could not create/populate instance of EkcGenericInfo\n\n{0}", 
					e.ToString() );
				return false;
			}
			#endregion

			try
			{
				mCDSpud.BeginBatch( 0 );
			}
			catch (Exception e)
			{
				mLog.LogErr( "CD Spud's BeginBatch failed\n\n{0}", e.ToString() );
				return false;
			}

			try
			{
				// Passing this as the event sink routes the OutputService callbacks below to this
				// request; the cookie appears in their log lines.
				mCDSpud.UploadRequest( mSourceFolder, gi, null, this, 
					"{DC2752FD-00E8-11d5-A3E0-0004AC96C056}" ); // arbitrary cookie
				mWriteSucceeded = true;
			}
			catch (Exception e)
			{
				mLog.LogErr( "CD Spud's UploadRequest failed for folder \"{0}\"\n\n{1}", 
					mSourceFolder, e.ToString() );
			}

			try
			{
				mCDSpud.EndBatch( );
			}
			catch (Exception e)
			{
				mLog.LogWarn( "CD Spud's EndBatch call failed\n\n{0}", e.ToString() );
			}

			bBadReq = mBadRequest;
			return mWriteSucceeded;
		}


		/// <summary>
		/// Clears cached disc state, so the disc must be queried again through CloseDrawer before
		/// another write passes AsyncWriteDisc's checks.
		/// </summary>
		private bool OpenDrawerImpl()
		{
			mDiscIsLoaded = false;
			mDiscIsBlank = false;
			mCanWriteToDisc = false;
			mDiscFreeSpace = 0;

			if ( mCDControlSync != null )
			{
				try
				{
					mCDControlSync.OpenWriterDrawerSync();
					return true;
				}
				catch (Exception e)
				{
					mLog.LogWarn( "IEpxCDOutputControlSync::OpenWriterDrawerSync failed\n\n{0}", 
						e.ToString() );
				}
			}
			else
				mLog.LogWarn( "Velneto.PM.VK.AppObjects.DataCDHelper.OpenDrawer called, but mCDControlSync is null" );

			return false;
		}


		/// <summary>
		/// Recursively sums file lengths in bytes over the whole tree. An exception in one folder
		/// is logged, and that folder contributes only what was summed before it.
		/// </summary>
		private long DirSize( DirectoryInfo d ) 
		{    
			#region compute sizes of sub-directories
			long sum = 0;
			try
			{
				FileInfo[] fis = d.GetFiles();
				foreach( FileInfo fi in fis )
				{
					sum += fi.Length;
				}
				DirectoryInfo[] dis = d.GetDirectories();
				foreach( DirectoryInfo di in dis )
				{
					sum += DirSize( di );
				}
			}
			catch (Exception e)
			{
				mLog.LogErr( "Exception caught in DataCDHelper.DirSize()\n\n{0}", 
					e.ToString() );
			}
			#endregion

			return sum;
		}


		#region IEKCOutputServiceEvents members

		/// <summary>
		/// Marks the write failed and records whether the severity is bad-request; a later error of
		/// another severity overwrites mBadRequest with false.
		/// </summary>
		public void OutputServiceError( 
			string bstrCookie, 
			string bstrOutputType, 
			string bstrOutputID,
			string bstrSystemID, 
			string bstrOrderID, 
			int nJobID,
			object punkErrorInfo, 
			EKCOutputServiceSeverity nSeverity)
		{
			mLog.LogErr( "DataCDHelper.OutputServiceError({0},...,{1}) - {2}", 
				bstrCookie, nSeverity.ToString(), "[error description goes here]" );
			mWriteSucceeded = false;
			mBadRequest = (nSeverity == EKCOutputServiceSeverity.OUTPUT_SERVICE_SEVERITY_BAD_REQUEST);
		}

		public void OutputServiceBegin( 
			string bstrCookie )
		{
			mLog.LogInfo( "DataCDHelper.OutputServiceBegin({0})", bstrCookie );
		}

		public void OutputServiceEvent( 
			string bstrCookie, 
			EKCOutputServiceEventType nEvent, 
			object varEventData )
		{
			mLog.LogWarn( "DataCDHelper.OutputServiceEvent({0},{1},...) - unhandled", 
				bstrCookie, nEvent.ToString() );
		}

		public void OutputServiceDone( 
			string bstrCookie )
		{
			mLog.LogInfo( "DataCDHelper.OutputServiceDone({0})", bstrCookie );
		}

		/// <summary>
		/// Progress is not forwarded, so callers get no percentage updates.
		/// </summary>
		public void OutputServiceProgress(
			string bstrCookie, 
			int nProgressPercent )
		{
		}

		#endregion

		#region member variables

		private LoggingHelper mLog;
		private string mSourceFolder;
		/// <summary>
		/// Size of SourceFolder in whole megabytes, rounded up; compared with mDiscFreeSpace in
		/// DiscHasSufficientSpace.
		/// </summary>
		private long mMBytes;
		private bool mDiscIsLoaded;
		private bool mDiscIsBlank;
		private bool mCanWriteToDisc;
		private long mDiscFreeSpace; // in MBytes

		private IEKCSyncUpload mCDSpud;
		private IEpxCDOutputControl mCDControl;
		private IEpxCDOutputControlSync mCDControlSync;

		private IntPtr mParentWindowHandle;

		/// <summary>
		/// Non-null from AsyncWriteDisc until the write thread finishes, and used as the busy flag
		/// by every public guard.
		/// </summary>
		private Thread mWritingThread;

		private bool mWriteSucceeded;
		private bool mBadRequest;

		#endregion
	}
}
