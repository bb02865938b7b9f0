/*
 * Copies a controller-chosen file or folder into a fresh scratch folder and writes it to a CD or
 * floppy through an IDataHelper, keeping the kiosk UI live while it does so. Slow drive work runs
 * on background threads, and each outcome is passed back to the UI thread with Invoke so a dialog
 * can offer retry or abort. Activation picks the helper by the controller's Destination and a new
 * scratch path. The action button then runs PrepareToWrite followed by LoadCDAndBeginWriting,
 * which checks the drive, blank state and free space and starts an asynchronous write. A floppy
 * that is too small gets its zip split over several disks. Abort closes the drawer, disposes the
 * helper and exits the form, and static flags coordinate the multi-disk loop with the
 * write-completion handlers.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Runtime.InteropServices;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.GUIComponents;
using Velneto.PM.SettingsManifestManager;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.CMSSupport;
using Velneto.PM.AppObjects;


using Velneto.RetailPlatform.DataHelper;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// Summary description for FormWriteFolderToCD.
	/// </summary>
	public class FormWriteFolderToCDXL : KioskFormBaseXL, IKioskViewTransition, IKioskActionSettings
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Settings received at construction; they are handed to the controller again on every
		/// activation.
		/// </summary>
		private ViewSettings mViewSettings;
		private AxShockwaveFlashObjects.AxShockwaveFlash flashViewer;
		private LoggingHelper _logger = null;

		/// <summary>
		/// Casts the base Controller on every access, so it throws InvalidCastException if the form
		/// was given a controller of another type.
		/// </summary>
		private FormWriteFolderToCDController MyController
		{
			get { return (FormWriteFolderToCDController) Controller; }
		}

		#region Private Data
		
		/// <summary>
		/// Backing field for DoingSomething; write it through the property so the navigation
		/// buttons are refreshed.
		/// </summary>
		private bool _doingSomething;
		/// <summary>
		/// Source path taken from the controller's FileName on activation; CopyFiles accepts either
		/// a single file or a directory here.
		/// </summary>
		private string _logfilename;
		/// <summary>
		/// Drive helper for the current job. It is replaced once per disk during a multi-disk
		/// write, and CleanUpWriterDevice disposes it and sets it to null.
		/// </summary>
		private IDataHelper mDataHelper;
		/// <summary>
		/// The most recently started worker thread. Handlers set it to null when they take over,
		/// but never join or stop the thread.
		/// </summary>
		private Thread mBackgroundThread;
		private ImageBox	flashPanel;
		private ImageBox	errorBox;
		private TransparentLabel	errorLabel;
		/// <summary>
		/// Format outcome as text: empty while unknown, "true" after the end event, "false" after
		/// an error or a rejected start. HandleFloppyNotFormatted parses it.
		/// </summary>
		private string _FormatSuccessfull = "";
		string message;
		/// <summary>
		/// True when the drawer was last left open. OpenWriterDrawer and CloseWriterDrawer update
		/// it, and HandleReadyForCDWithPrompt only shows its insert-media dialog when it is true.
		/// </summary>
		bool opendrawer = false;
		/// <summary>
		/// Last distinct status key shown; SetStatusMessage uses it to blank repeated keys.
		/// </summary>
		private string _savMsg = "";

		/// <summary>
		/// The dialog currently on screen. Most handlers only create one when this is null, so a
		/// second outcome arriving while a dialog is up shows no dialog.
		/// </summary>
		KioskMessageBoxXL _dlg;

		/// <summary>
		/// The user's answer to the floppy erase warning, read by the worker right after the Invoke
		/// that shows it.
		/// </summary>
		private bool _bFormatFloppy = false;
		private static Stack _DiskLeft2WriteStack = new Stack();
		
		//flags
		private static bool _bWritingToMutlipleDisk				= false;
		/// <summary>
		/// Set on abort or exit to break WriteToMulpleDisk's per-disk loop. It is static, so it is
		/// shared by every instance of the form.
		/// </summary>
		private static bool _bQuitNow							= false;
		/// <summary>
		/// Polled every 100 ms by HandleFloppyNotFormatted; the format end and error events clear
		/// it.
		/// </summary>
		private static bool _bFormatInProgress					= false;
		/// <summary>
		/// True while an asynchronous write or a retry is pending. The multi-disk loop sleeps until
		/// HandleWriteSucceeded, an abort or CleanupBeforeExit clears it.
		/// </summary>
		private static bool _bWritingNow						= false;

		#endregion

		/// <summary>
		/// Singleton source of localized strings and media, used for every dialog text and
		/// animation.
		/// </summary>
		private IMediaSupport _mm = MediaSupport.Instance;

		#region Delegates

		/// <summary>
		/// Parameterless callback used to run a handler on the UI thread through Invoke from worker
		/// threads.
		/// </summary>
		private delegate void BackgroundThreadCB();
		/// <summary>
		/// Same as BackgroundThreadCB but carries one string, used for status keys and dialog
		/// messages.
		/// </summary>
		private delegate void BackgroundThreadCB2( string message );

		#endregion

		#region Constructors

		public FormWriteFolderToCDXL(ViewSettings viewSettings) : base(viewSettings)
		{
			mViewSettings = viewSettings;
			
			InitializeComponent(); 

			_logger = new LoggingHelper("FormWriteFolderToCDXL");
		}

		#endregion
		
		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if(components != null)
					components.Dispose();
			}

			base.Dispose( disposing );
		}
		#endregion


		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWriteFolderToCDXL));
			this.flashViewer = new AxShockwaveFlashObjects.AxShockwaveFlash();
			this.flashPanel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.errorBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.errorLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			((System.ComponentModel.ISupportInitialize)(this.flashViewer)).BeginInit();
			this.SuspendLayout();
			// 
			// flashViewer
			//             
			this.flashViewer.Enabled = true;
			this.flashViewer.Location = new System.Drawing.Point(407, 263);
			this.flashViewer.Name = "flashViewer";
			this.flashViewer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("flashViewer.OcxState")));
			this.flashViewer.Size = new System.Drawing.Size(625, 469);
			this.flashViewer.TabIndex = 4;
			// 
			// flashPanel
			// 
			this.flashPanel.DatabaseKey = "FormOutputProgress.AnimationFrame";
			this.flashPanel.IdentifierForControl = "FormOutputProgress.AnimationFrame";
			this.flashPanel.Location = new System.Drawing.Point(404, 260);
			this.flashPanel.Name = "flashPanel";
			this.flashPanel.Size = new System.Drawing.Size(631, 475);
			this.flashPanel.StaticContentControl = false;
			this.flashPanel.TabIndex = 12;
			// 
			// errorBox
			// 
			this.errorBox.DatabaseKey = "FormOutputProgress.OutputErrorBox";
			this.errorBox.IdentifierForControl = "FormOutputProgress.OutputErrorBox";
			this.errorBox.Location = new System.Drawing.Point(403, 740);
			this.errorBox.Name = "errorBox";
			this.errorBox.Size = new System.Drawing.Size(631, 167);
			this.errorBox.StaticContentControl = false;
			this.errorBox.TabIndex = 13;
			// 
			// errorLabel
			// 
			this.errorLabel.DatabaseKey = null;
			this.errorLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.errorLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ApplicationText;
			this.errorLabel.ForeColor = System.Drawing.Color.White;
			this.errorLabel.IdentifierForControl = null;
			this.errorLabel.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.errorLabel.Location = new System.Drawing.Point(420, 758);
			this.errorLabel.Name = "errorLabel";
			this.errorLabel.Size = new System.Drawing.Size(600, 130);
			this.errorLabel.StaticContentControl = true;
			this.errorLabel.TabIndex = 14;
			this.errorLabel.Text = "label";
			this.errorLabel.TextAlignLocked = false;
			this.errorLabel.TextColorKey = "ReadOnlyTextField.Text";
			this.errorLabel.TextDatabaseKey = null;
			this.errorLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ApplicationText;
			this.errorLabel.TextMargin = 0;
			this.errorLabel.TextOpacity = 255;
			this.errorLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.errorLabel.TextUseParentText = true;
			this.errorLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// FormWriteFolderToCDXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.errorLabel);
			this.Controls.Add(this.errorBox);
			this.Controls.Add(this.flashViewer);
			this.Controls.Add(this.flashPanel);
			this.MessageTextKey = "FormSetupActivityRptInsertDiskCD.Message";
			this.Name = "FormWriteFolderToCDXL";
			this.Text = "FormSetupActivityRptInsertDiskCD";
			this.Controls.SetChildIndex(this.flashPanel, 0);
			this.Controls.SetChildIndex(this.flashViewer, 0);
			this.Controls.SetChildIndex(this.errorBox, 0);
			this.Controls.SetChildIndex(this.errorLabel, 0);
			((System.ComponentModel.ISupportInitialize)(this.flashViewer)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		
		#region IKioskViewTransition Members
		
		#region Required: These exist to allow basic processing from the IKioskViewTransition event chain
		
		/// <summary>
		/// 
		/// <br>Called when:</br>
		/// 
		/// This event gets called when the view is becomes visible to the user.
		/// 
		/// <br>Action Required:</br>
		/// 
		/// Codify any initialization you want to perform each time the view gets displayed.
		/// Any functionality that needs to run each time the view is displayed should be found herein.
		/// 
		/// <br>To Override:</br>
		/// 
		/// Although overriding is possible, the developer is strongly advised against it as the base class
		/// is written in a way that is critical to things like animation timing. Although overriding
		/// allows greater flexibility in design, it creates a greater risk of error.  Use this function to
		/// validate the page before it's displayed.
		/// 
		/// </summary>
		public void KioskViewActivated() 
		{
			// Cleared first so the Action, Previous and Start Over buttons are shown again on
			// every visit.
			DoingSomething = false;

			//make sure that the controller settings are passed along
			MyController.ViewSettings = mViewSettings;
			MyController.EnteringForm();

			SetStatusMessage("");

			Guid newGuid = System.Guid.NewGuid();
			_logfilename = MyController.FileName;
			// Every visit gets its own GUID-named folder under the imaging-scratch path, which
			// replaces the field's default value.
			TempFolder	= Velneto.RetailPlatform.Config.PathAccessor.GetPath("imaging-scratch") + "\\" + newGuid.ToString();

			// Disposes the helper left over from a previous visit before a new one is created.
			if (mDataHelper != null)
				CleanUpWriterDevice();
			
			try
			{
				// Destination 0 selects the CD helper and any other value the floppy helper. If
				// the constructor throws, mDataHelper stays null and PrepareToWrite later reports
				// HandleCannotCreateDataCDHelper.
				if(MyController.Destination == 0)
					mDataHelper = new DataCDHelper();
				else
					mDataHelper = new DataFloppyHelper();
			}
			catch
			{
				_logger.LogErr("Exception caught when creating mDataHelper");
			}


			
			string s = this.MyController.InstructionsText;

			// Only a non-empty instructions key overrides the message and error-label keys;
			// otherwise the designer key stays.
			if ( (s != null) && (s.Length > 0) )
			{
				this.MessageTextKey = s;
				errorLabel.DatabaseKey = s;
			}
			
			Velneto.PM.AppObjects.FlashVars.SetFlashVars(flashViewer);
			flashViewer.Movie = FlashVars.GetMultiMedia(_mm, MyController.InstructionsVideo);

			flashViewer.ScaleMode = 2;
			flashViewer.Play();
		}

		protected override bool VerifyStartOver()
		{
			return true;
		}

		#endregion

		#endregion

		#region Required: IKioskActionSettings implementations
		/// <summary>
		/// Required. Sets visibility of ActionButton
		/// </summary>
		public bool ActionVisible
		{
			// The Done button is hidden while a job runs, so a second job cannot be started.
			get
			{
				return !DoingSomething;
			}
		}

		/// <summary>
		/// Required. Sets visibility of ActionButton text
		/// </summary>
		public string ActionTextKey
		{
			get
			{
				return MyController.ActionLabel;
			}
		}

		/// <summary>
		/// Required. Sets visibility of ActionButton image
		/// </summary>
		public string ActionGraphicKey
		{
			get
			{
				return "Navigate.Action.Done";
			}
		}

		public override void HandlePrevious()
		{
			// Navigation is ignored while busy. Otherwise the scratch folder and helper are
			// cleaned up before the base class moves back.
			if (!DoingSomething)
			{
				this.CleanupBeforeExit();
				if (this.flashViewer != null)
					this.flashViewer.StopPlay();
				base.HandlePrevious();
			}
		}

		public override bool HandleStartOver()
		{
			// While busy it returns true without cleanup or navigation.
			if (!DoingSomething)
			{
				this.CleanupBeforeExit();
				if (this.flashViewer != null)
					this.flashViewer.StopPlay();
				return base.HandleStartOver();
			}
			else
				return true;
		}
		
		/// <summary>
		/// Empty override, so the base timeout handling never runs for this view.
		/// </summary>
		public override void HandleTimeout()
		{
		}
		
		public override void HandleAction()
		{
			if (!DoingSomething)
			{
				if (this.flashViewer != null)
					this.flashViewer.StopPlay();

				// Set before the worker starts, so a second tap goes to the logging branch below.
				DoingSomething = true;

				SaveFile( this._logfilename );
			}
			else
				_logger.LogInfo("FWFTCD: Busy, ignoring action button touch.");
		}
		
		/// <summary>
		/// Required.  Sets to display or hide Previous.
		/// </summary>
		public override bool PreviousVisible
		{
			get
			{
				return !DoingSomething;
			}
		}

		/// <summary>
		/// Required.  Sets to display or hide Start Over.
		/// </summary>
		public override bool StartOverVisible
		{
			get
			{
				return !DoingSomething;
			}
		}
		#endregion

		/// <summary>
		/// Scratch folder path. KioskViewActivated replaces this default, and
		/// HandleCloseDrawerFailure can reset it to the helper's source folder.
		/// </summary>
		private string TempFolder = @"C:\WriteToCD";

		private void SaveFile( string fileName )
		{
			// Switches to the busy animation and status text, then runs PrepareToWrite on a new
			// thread so the UI thread stays free for Invoke callbacks.
			EnableWorkingSpin();

			SetStatusMessage(MyController.StatusText);

			mBackgroundThread = new Thread(new ThreadStart(this.PrepareToWrite));
			mBackgroundThread.Start();
		}

		
		/// <summary>
		/// Runs on the worker thread. Every failure is shown through Invoke and returns. The
		/// full-copy success path calls HandleReadyForCD directly on this thread.
		/// </summary>
		private void PrepareToWrite()
		{
			// Try to delete the temp folder.
			// We succeed if either the folder was deleted
			// or it didn't exist in the first place
			if ( !DeleteTempFolder() && !TempFolderIsEmpty() )
			{
				// Continues when the folder was deleted, never existed, or is at least empty.
				this.Invoke( new BackgroundThreadCB(HandleCannotDeleteTempFolder) );
				return;
			}

			// Create the temp folder
			try
			{
				// CreateDirectory also succeeds when the folder already exists.
				Directory.CreateDirectory( TempFolder );
			}
			catch( Exception ex )
			{
				_logger.LogErr( "Could not create folder \"{0}\"\n\n{1}", TempFolder, ex.ToString() );
				this.Invoke( new BackgroundThreadCB(HandleCannotCreateTempFolder) );
				return;
			}


			//copy the source folded to the temp folder
			bool bCopied = false;
			bool bCopyAllFiles = false;
			try
			{
				// True only when the source is a file, or a directory that directly holds at least
				// one file. Files found only in subdirectories do not count, so such a source
				// leads to HandleCannotCopyLogFiles.
				bCopyAllFiles = CopyFiles(this._logfilename, TempFolder); 
				bCopied = bCopyAllFiles;
			}
			catch
			{
				// CopyFiles only throws after it has copied something. Reaching this line leaves
				// bCopyAllFiles false, which routes the job to the partial-copy prompt below.
				bCopied = true;
			}

			if (!bCopied)
			{
				this.Invoke(new BackgroundThreadCB(HandleCannotCopyLogFiles));
				return;
			}

			// Null here means helper creation failed at activation.
			if (this.mDataHelper == null)
			{
				this.Invoke(new BackgroundThreadCB(HandleCannotCreateDataCDHelper));
				return;
			}

			// alert if destination is a floppy

			if (this.MyController.Destination == 1)
			{
				// Invoke blocks until the warning dialog closes, so _bFormatFloppy holds the
				// user's answer on the next line.
				this.Invoke(new BackgroundThreadCB(this.ShowFloppyDataWarning));

				if (!this._bFormatFloppy)
				{
					// Called from the worker thread; SetStatusMessage re-posts itself to the UI
					// thread.
					this.SetStatusMessage("");
					this.Invoke(new BackgroundThreadCB(delegate
					{
						this.DoingSomething = false;
						this.DisableWorkingSpin();
					}));
					this._logger.LogEvent(EventSeverity.Informational,"User decided not to format floppy. Diagnostic disk cancelled");		
					return;
				}
			}
			
			// Set the source folder

			try
			{
				// The helper writes the scratch copy, not the original source.
				this.mDataHelper.SourceFolder = TempFolder;
			}
			catch( Exception ex )
			{
				_logger.LogErr( "Exception caught when setting DataCDHelper.SourceFolder to \"{0}\"\n\n{1}", TempFolder, ex.ToString() );
				this.Invoke( new BackgroundThreadCB(HandleCannotCreateDataCDHelper) );
				return;
			}
			catch
			{
				_logger.LogErr( "Exception caught when setting DataCDHelper.SourceFolder to \"{0}\"", TempFolder );
				this.Invoke( new BackgroundThreadCB(HandleCannotCreateDataCDHelper) );
				return;
			}


			// if all files were copied, go onto the next step - load the CD
			// if not all files were copied, ask the user if they want to proceed with writing to the CD or to abort 
			if(bCopyAllFiles)
			{
				// Runs straight on this worker thread. The partial-copy case first asks the user
				// on the UI thread.
				this.HandleReadyForCD();
			}
			else
			{
				this.Invoke(new BackgroundThreadCB(this.HandleReadyForCD_NotAllLogsCopied));
			}

		}

        /// <summary>
        /// Copies recursively and overwrites existing files. Only files directly inside src set the
        /// result, because the results of recursive calls are ignored. An error before any copy
        /// returns false silently; an error after a copy is logged and rethrown as a new Exception.
        /// </summary>
        private bool CopyFiles(string src, string dest)
        {
            bool bCopied = false;
            try
            {
                FileInfo srcFileinfo = new FileInfo(src);

                //if it's a file, just copy it...
                if ((srcFileinfo.Attributes & FileAttributes.Directory) != FileAttributes.Directory)
                {
                    File.Copy(srcFileinfo.FullName, dest + "\\" + srcFileinfo.Name, true);
                    bCopied = true;
                }
                //if it's a directory, need to check it's contents...
                else
                {
                    DirectoryInfo srcDirInfo = new DirectoryInfo(src);

                    if (Directory.Exists(srcDirInfo.FullName))
                    {
                        FileInfo[] fi = srcDirInfo.GetFiles();
                        DirectoryInfo[] di = srcDirInfo.GetDirectories();

                        foreach (FileInfo fiF in fi)
                        {   
                            File.Copy(fiF.FullName, dest + "\\" + fiF.Name, true);
                            bCopied = true;
                        }

                        foreach (DirectoryInfo diD in di)
                        {
                            // Creates each subfolder before recursing so its files have a target.
                            Directory.CreateDirectory(dest + "\\" + diD.Name);
                            CopyFiles(diD.FullName, dest + "\\" + diD.Name);
                        }
                    }//Done: copy diretory
                }//Done: recursive copy directory
            }
            catch (Exception e)
            {
                if (bCopied)
                {
                    this._logger.LogErr("Error copying {0} to {1}. Not all files copied. {2}", src, dest,e.ToString());
                    throw new Exception();
                }
            }
            return bCopied;
        }//End: CopyFiles

		#region Handle Methods (during PrepareToWrite)

		/// <summary>
		/// Runs on the UI thread through Invoke. It shows the error and leaves the form where it
		/// is, without starting an abort thread.
		/// </summary>
		private void HandleCannotDeleteTempFolder()
		{
			this.mBackgroundThread = null;
			this.DisableWorkingSpin();

			// Give up		
			this.message = this._mm.GetTextStringSubst(	"FormWriteFolderToCD.CannotDeleteTempFolder", 
															new string[]{ TempFolder } );
			SetStatusMessage(message);

			// Showing the dialog blocks the UI thread until OK is pressed.
			if (_dlg == null)
			{
				_dlg	= new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL();
				_dlg.BackgroundDatabaseKey				= "Dialog.Background.Alert";
				_dlg.MessageDatabaseKey					= message;
				_dlg.LabelDatabaseKeys					= "Common.OK";
				_dlg.ButtonDatabaseKeys					= "Dialog.Button.OK";
				_dlg.TopMost							= true;
				_dlg.ShowDialog();
			
				_dlg.Dispose();
				_dlg = null;

				this._logger.LogErr(message);
			}
		}


		private void HandleCannotCreateTempFolder()
		{
			this.mBackgroundThread = null;
			this.DisableWorkingSpin();
	
			// Give up		
			this.message = this._mm.GetTextStringSubst(	"FormWriteFolderToCD.CannotCreateTempFolder", 
															new string[]{ TempFolder } );
			SetStatusMessage(message);



			if (_dlg == null)
			{
				_dlg	= new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL();
				_dlg.BackgroundDatabaseKey				= "Dialog.Background.Alert";
				_dlg.MessageDatabaseKey					= message;
				_dlg.LabelDatabaseKeys					= "Common.OK";
				_dlg.ButtonDatabaseKeys					= "Dialog.Button.OK";
				_dlg.TopMost							= true;
				_dlg.ShowDialog();
			
				_dlg.Dispose();
				_dlg = null;

				this._logger.LogErr(message);


				// After OK, a worker closes the drawer, disposes the helper and exits the form
				// through HandleAbortCompletion.
				this.mBackgroundThread = new Thread(new ThreadStart(this.CloseWriterDrawerAndAbort));
				mBackgroundThread.Start();
			}
		}

		private void HandleCannotCreateDataCDHelper()
		{
			mBackgroundThread = null;
			this.DisableWorkingSpin();
	
			// Give up		
			this.message = this._mm.GetTextString( "FormWriteFolderToCD.CannotCreateWriter" );
			SetStatusMessage(message);
			
			if (_dlg == null)
			{
				_dlg	= new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL();
				_dlg.BackgroundDatabaseKey				= "Dialog.Background.Alert";
				_dlg.MessageDatabaseKey					= message;
				_dlg.LabelDatabaseKeys					= "Common.OK";
				_dlg.ButtonDatabaseKeys					= "Dialog.Button.OK";
				_dlg.TopMost							= true;
				this._dlg.ShowDialog();

				// The scratch copy is removed after the dialog closes and before the helper is
				// disposed.
				this.DeleteTempFolder();

				_dlg.Dispose();
				_dlg = null;
				this.CleanUpWriterDevice();
				
				this._logger.LogErr(message);

				this.mBackgroundThread = new Thread(new ThreadStart(this.CloseWriterDrawerAndAbort));
				mBackgroundThread.Start();
				
			}

			
		}

		private void HandleCannotCopyLogFiles()
		{
			mBackgroundThread = null;
			this.DisableWorkingSpin();
	
			// Give up		
			
			this.message =  this._mm.GetTextString( "FormWriteFolderToCD.CannotCopyFiles" );
			SetStatusMessage(message);
			
			if (_dlg == null)
			{
				_dlg	= new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL();
				_dlg.BackgroundDatabaseKey				= "Dialog.Background.Alert";
				_dlg.MessageDatabaseKey					= message;
				_dlg.LabelDatabaseKeys					= "Common.OK";
				_dlg.ButtonDatabaseKeys					= "Dialog.Button.OK";
				_dlg.TopMost							= true;
				this._dlg.ShowDialog();


				// Button index 0 is the single OK button.
				if(_dlg.ButtonPressed == 0)
					this.DeleteTempFolder();

				_dlg.Dispose();
				_dlg = null;

				this.CleanUpWriterDevice();

				this._logger.LogErr(message);

				this.mBackgroundThread = new Thread(new ThreadStart(this.CloseWriterDrawerAndAbort));
				mBackgroundThread.Start();
				
			}

			
		}

		/// <summary>
		/// Partial-copy prompt. Yes (index 0) writes whatever was copied, and No aborts. Both
		/// choices restart the busy animation because each starts another worker.
		/// </summary>
		private void HandleReadyForCD_NotAllLogsCopied()
		{
			mBackgroundThread = null;
			this.DisableWorkingSpin();

			this.message = this._mm.GetTextString( "FormWriteFolderToCD.CannotCopyAllFiles" );
			SetStatusMessage(message);
			
			if (_dlg == null)
			{
				_dlg								= new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL();
				_dlg.BackgroundDatabaseKey				= "Dialog.Background.Alert";
				_dlg.MessageDatabaseKey					= message;
				_dlg.LabelDatabaseKeys					= "Common.Yes,Common.No";
				_dlg.ButtonDatabaseKeys					= "Dialog.Button.OK,Dialog.Button.No";
				_dlg.TopMost							= true;
				this._dlg.ShowDialog();

				//if button pressed is [Yes], then continue to write diagnostic log to disc
				if(_dlg.ButtonPressed == 0)
				{
					EnableWorkingSpin();
					this.mBackgroundThread = new Thread(new ThreadStart(this.LoadCDAndBeginWriting));
					mBackgroundThread.Start();
				}
				else//, else abort
				{
					EnableWorkingSpin();
					this.mBackgroundThread = new Thread(new ThreadStart(this.CloseWriterDrawerAndAbort));
					mBackgroundThread.Start();
				}

				_dlg.Dispose();
				_dlg = null;
				
			}

		}

		/// <summary>
		/// Called on the PrepareToWrite worker thread, so loading and writing continue on that same
		/// thread.
		/// </summary>
		private void HandleReadyForCD()
		{
			// Just load and write without prompting
			LoadCDAndBeginWriting();
		}

		
		/// <summary>
		/// Follows a retry. When the drawer is open it asks for blank CD or floppy media; when
		/// closed it takes OK as pressed without showing a dialog. OK starts another load-and-write
		/// attempt and Cancel aborts.
		/// </summary>
		private void HandleReadyForCDWithPrompt()
		{
			mBackgroundThread = null;
			this.DisableWorkingSpin();

			if (MyController.Destination == 0)
				this.message = this._mm.GetTextString( "FormWriteFolderToCD.BlankCD" );

			else
				this.message = this._mm.GetTextString( "FormWriteFolderToCD.BlankFloppy" );

			if (_dlg == null)
			{
				_dlg								= new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL();
				_dlg.BackgroundDatabaseKey				= "Dialog.Background.Alert";
				_dlg.MessageDatabaseKey					= message;
				_dlg.LabelDatabaseKeys					= "Common.OK,Common.Cancel";
				_dlg.ButtonDatabaseKeys					= "Dialog.Button.OK,Dialog.Button.No";
				_dlg.TopMost							= true;
				if (opendrawer == true)
				{
					SetStatusMessage(message);
					this._dlg.ShowDialog();
				}
				else
					_dlg.ButtonPressed = 0;

				if(_dlg.ButtonPressed == 0)
				{
					// Continue
					EnableWorkingSpin();
					
					SetStatusMessage(MyController.StatusText);

					this.mBackgroundThread = new Thread(new ThreadStart(this.LoadCDAndBeginWriting));
					mBackgroundThread.Start();
				}
				else
				{
					// Give up
					EnableWorkingSpin();

					this.mBackgroundThread = new Thread(new ThreadStart(this.CloseWriterDrawerAndAbort));
					mBackgroundThread.Start();
				}

				_dlg.Dispose();
				_dlg = null;
			}


		}

		/// <summary>
		/// Worker-thread abort. It closes the drawer without validation, disposes the helper, then
		/// exits the form on the UI thread.
		/// </summary>
		private void CloseWriterDrawerAndAbort()
		{
			this.CloseWriterDrawer(false);
			this.CleanUpWriterDevice();
			this.Invoke(new BackgroundThreadCB(this.HandleAbortCompletion));
		}

		#endregion

		#region General Handle Methods

		/// <summary>
		/// Shared exit path. Clearing _bWritingNow and setting _bQuitNow makes a running multi-disk
		/// loop stop waiting and break out.
		/// </summary>
		private void CleanupBeforeExit()
		{
			mBackgroundThread = null;
			this.DisableWorkingSpin();
			this.DeleteTempFolder();
			_bWritingNow = false;
			this.CleanUpWriterDevice();

			_bQuitNow = true;
		}

		/// <summary>
		/// Exceptions from the IDataHelper3 cast or from Dispose are logged, and in that case
		/// mDataHelper is not cleared.
		/// </summary>
		private void CleanUpWriterDevice()
		{
			try
			{
				// Clean up the dialog
				if (this.mDataHelper != null)
				{
					IDataHelper3 helperObj = this.mDataHelper as IDataHelper3;
					helperObj.Dispose();
					
					this.mDataHelper = null;
				}

			}
			catch( Exception ex )
			{
				_logger.LogErr( "CleanUpWriterDevice: Exception caught when calling (IDataHelper3)DataCDHelper.Dispose(): {0}", ex.ToString() );
			}
		}

		private void HandleAbortCompletion()
		{
			this.CleanupBeforeExit();
			this.MyController.ExitingForm();
		}

		/// <summary>
		/// Runs on a worker thread and checks in order: drawer closes and disc loaded, writable,
		/// blank, enough space. A CD failure opens the drawer and invokes a handler that offers
		/// retry. A floppy is instead formatted, erased or split where possible.
		/// </summary>
		private void LoadCDAndBeginWriting()
		{
			bool bDrawerLoaded = this.CloseWriterDrawer(true);

			if (!bDrawerLoaded || this.mDataHelper == null || !this.mDataHelper.IsDiscLoaded)
			{
				if (MyController.Destination == 1) //-------------------  Destination floppy --------------------
				{
					// An unreadable floppy is treated as unformatted. This call blocks the worker
					// until the format events report that it finished.
					bool formatSucceeded = this.HandleFloppyNotFormatted();
					if (!formatSucceeded)
					{
						// Give up		
						this.Invoke( new BackgroundThreadCB(this.HandleCloseDrawerFailure) );
						_logger.LogEvent(EventSeverity.Error,"Couldn't read disc so attempted to format. Format failed could be drive has no disc. ");	
						return;
					}
					CloseWriterDrawer(true);
				}
				else //-------------------  Destination CD --------------------
				{
					// Give up				
					this.Invoke( new BackgroundThreadCB(this.HandleCloseDrawerFailure) );
					return;
				}
			}

			if (!this.mDataHelper.CanWriteToDisc )
			{
				// The result records whether the user can swap media, which the retry prompt uses
				// later.
				this.opendrawer = this.OpenWriterDrawer();
				// Give up		
				this.Invoke( new BackgroundThreadCB(this.HandleCannotWriteToDisc) );
				return;
			}

			
			
			if (!this.mDataHelper.IsDiscBlank )
			{
				// for floppy if user wants to format then format and set a flag to tell us we have formatted
				if (MyController.Destination == 1)
				{
					bool eraseSuccessFull = this.HandleFloppyNotBlank();
					if (!eraseSuccessFull)
					{
						// Give up		
						this.Invoke( new BackgroundThreadCB(this.HandleCannotErraseDisk) );
						return;
					}
				}
				else
				{
					this.opendrawer = this.OpenWriterDrawer();
					// Give up		
					this.Invoke( new BackgroundThreadCB(this.HandleDiscNotBlank) );
					return;
				}

			}

			// Stays null unless a floppy split happens; a non-null value selects the multi-disk
			// path.
			DirectoryInfo[] diList = null;
			if (!this.mDataHelper.DiscHasSufficientSpace )
			{
				if (MyController.Destination == 0)
				{
					this.opendrawer = this.OpenWriterDrawer();
					// Give up		
					this.Invoke( new BackgroundThreadCB(this.HandleDiscTooSmall) );
					return;
				}
				else
				{
					if (!SplitFile(out diList))
					{
						this.opendrawer = this.OpenWriterDrawer();
						// Give up		
						this.Invoke( new BackgroundThreadCB(this.HandleDiscTooSmall) );
						return;
					}
				}
				
			}

			bool iResult = false;

			try
			{
				if (diList != null)
				{
				    
					// Static flag telling HandleWriteSucceeded not to close the drawer and exit
					// after each disk.
					_bWritingToMutlipleDisk = true;
					this.WriteToMulpleDisk(diList);
				}
				else
				{
					// Handlers are attached before the write starts, and each completion path
					// detaches both.
					this.mDataHelper.ParentWindow = this.Handle;
					this.mDataHelper.OnWriteCompletedSuccessfully += new EventHandler(this.HandleWriteSucceeded);
					this.mDataHelper.OnWriteCompletedWithError += new EventHandler(this.HandleWriteFailure);
				
					if (!this.mDataHelper.AsyncWriteDisc() )
					{
						_logger.LogErr( "DataCDHelper.AsyncWriteDisc returned false" );
						this.Invoke( new BackgroundThreadCB(this.HandleDiscLoadProblem) );
					}
					else
					{
						iResult = true;
						// Marks the write as pending so WriteToMulpleDisk waits for its completion
						// event.
						_bWritingNow = true;
					}
				}
			}
			catch( Exception ex )
			{
				_logger.LogErr( "DataCDHelper.AsyncWriteDisc threw an exception\n\n{0}", ex.ToString() );
				this.Invoke( new BackgroundThreadCB(this.HandleLaunchFailureForAsyncWrite) );
			}
		}

		/// <summary>
		/// Runs on the worker thread. For each part folder it swaps in a new floppy helper, runs
		/// the full load-and-write checks, waits for completion, and asks for the next disk.
		/// </summary>
		private void WriteToMulpleDisk(DirectoryInfo[] diInfoList )
		{
			try
			{
				string strPleaseInsertSecondDisk =  this._mm.GetTextString( "FormWriteFolderToCD.PleaseInsertDisk.MultiDisk" );
				string strCopyingPleaseWait =  this._mm.GetTextString( "FormWriteFolderToCD.CopyingWait.MultiDisk" );
				
                for( int i = 0 ; i < diInfoList.Length ; i++ )
				{
					DirectoryInfo di = diInfoList[i];
				    
					IDataHelper dataHelper = new DataFloppyHelper();
					dataHelper.SourceFolder = di.FullName;
					// The previous helper is disposed before the new one replaces it.
					this.CleanUpWriterDevice();
					this.mDataHelper = dataHelper;
					this.LoadCDAndBeginWriting();

					// The template gets the current and total disk numbers; with three parts, the
					// first disk shows 1 and 3.
					SetStatusMessage(String.Format(strCopyingPleaseWait , i + 1, diInfoList.Length));
				    
					// Polls once a second until a completion, abort or exit handler clears the
					// flag.
					while(_bWritingNow)
					{
						Thread.Sleep(1000);
					}

					if (_bQuitNow)
						break;

					// Only prompts when parts remain: with three parts it asks for disks 2 and 3
					// after the first two writes, and not after the last.
					string msg = String.Format(strPleaseInsertSecondDisk, i + 2 , diInfoList.Length );
					if (i < diInfoList.Length - 1)
					{
						// Invoke blocks, so the next disk is only written after the user presses
						// OK.
						this.Invoke( new BackgroundThreadCB2(this.PostOKMessage), new object[]{msg});
					}
				}

				_bWritingToMutlipleDisk = false;

				// After the last part it closes the drawer and leaves the form.
				this.mBackgroundThread = new Thread(new ThreadStart(this.CloseWriterDrawerAndAbort));
				mBackgroundThread.Start();
			}
			catch (Exception )
			{
				this._logger.LogEvent(EventSeverity.Error, "There was an error writing diagnostic disk to multple disks");
			}
			
		}

		/// <summary>
		/// Shows a one-button message on the UI thread and always replaces _dlg, without checking
		/// it for null.
		/// </summary>
		void PostOKMessage(string MessageKey)
		{
			_dlg								= new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL();
			_dlg.BackgroundDatabaseKey				= "Dialog.Background.Alert";
			_dlg.MessageDatabaseKey					= MessageKey;
			_dlg.LabelDatabaseKeys					= "Common.OK";
			_dlg.ButtonDatabaseKeys					= "Dialog.Button.OK";
			_dlg.TopMost							= true;
			this._dlg.ShowDialog();
			_dlg.Dispose();
			_dlg = null;
		}

		private void HandleCloseDrawerFailure()
		{
			// For a CD it rebuilds the helper around the same source folder, so the retry starts
			// with a fresh device object.
			if (MyController.Destination == 0)
			{
				TempFolder = this.mDataHelper.SourceFolder;
				this.CleanUpWriterDevice();
				this.mDataHelper = new DataCDHelper();
				this.mDataHelper.SourceFolder = TempFolder;
			}

			this.message = this._mm.GetTextString( "FormWriteFolderToCD.ProblemLoadingMedia" );
			HandleDiscLoadProblem(message);
		}

		private void HandleNoDiscLoaded()
		{
			this.message = this._mm.GetTextString( "FormWriteFolderToCD.NoMediaLoaded" );
			HandleDiscLoadProblem(message);
		}

		private void HandleCannotFormatDisk()
		{
			this.message = this._mm.GetTextString( "FormWriteFolderToCD.Format.Floppy.Failed" );
			HandleDiscLoadProblem(message);
		}

		private void HandleCannotErraseDisk()
		{
			this.message = this._mm.GetTextString( "FormWriteFolderToCD.Errase.Floppy.Failed" );
			HandleDiscLoadProblem(message);
		}

		private void HandleCannotWriteToDisc()
		{
			this.message = this._mm.GetTextString( "FormWriteFolderToCD.CannotWriteToMedia" );
			HandleDiscLoadProblem(message);
		}

		private void HandleDiscNotBlank()
		{
			this.message = this._mm.GetTextString( "FormWriteFolderToCD.MediaNotBlank" );
			HandleDiscLoadProblem(message);
		}

		private void HandleDiscTooSmall()
		{
			this.message = this._mm.GetTextString( "FormWriteFolderToCD.FreeSpace" );
			HandleDiscLoadProblem(message);
		}

		/// <summary>
		/// Cuts the first zip in the scratch folder into pieces that each fit on a disk. Each piece
		/// goes in its own "&lt;name&gt;part i of n" subfolder as "&lt;name&gt; part i of n.zip",
		/// and the created subfolders are returned for WriteToMulpleDisk. It returns false without
		/// a scratch path, without a helper, or on any error.
		/// </summary>
		private bool SplitFile(out DirectoryInfo [] diList)
		{
			bool result = true;
			diList = null;
			ArrayList list = new ArrayList();

			if (TempFolder == null || TempFolder == "")
				return !result;

			if (mDataHelper == null)
				return !result;

			try
			{
				DirectoryInfo di = new DirectoryInfo(TempFolder);
				FileInfo[] fileList			= di.GetFiles("*.zip");
				// Needs the IDataHelper2 interface. A helper without it, or a folder with no zip,
				// throws here and is reported as false.
				long driveCapacity			= ((IDataHelper2)mDataHelper).GetDriveCapacity();
				int  fileCount				= 1;
				FileInfo fileOrginal		= (FileInfo)fileList[0];

				long originalFileSize		= fileOrginal.Length;
				fileCount					= (int) System.Math.Ceiling( ((double)originalFileSize)/((double)driveCapacity) + 1);

				// Each part holds whole 1024-byte blocks up to this limit. With a capacity of
				// 1,457,664 the limit is 1,456,664, so a part takes 1,422 blocks, or 1,456,128
				// bytes.
				long size = driveCapacity - 1000;
				string orginalFileName		= fileOrginal.Name.Substring(0 , fileOrginal.Name.Length - 4 );

				StringBuilder fusionFileName = new StringBuilder();
				fusionFileName.Append(fileOrginal.DirectoryName + @"\");
				fusionFileName.Append( orginalFileName );
				fusionFileName.Append("part {0} of {1}\\");

				// dir keeps placeholders {0} and {1} for the subfolder, and fileName adds {2} and
				// {3} for the part file inside it.
				string dir							= fusionFileName.ToString();
				fusionFileName.Append( orginalFileName );
				fusionFileName.Append(" part {2} of {3}.zip");
				string fileName						= fusionFileName.ToString();

				FileStream fileStreamRead			= new FileStream( fileOrginal.FullName , FileMode.Open);
				byte[] buffer						= new Byte[1024];
				int iPos							= 0;

				FileStream fileStreamWrite = null;
				try
				{
					for (int i = 1; i <= fileCount; i++)
					{   
						//create sub-directory
						string sdir = String.Format(dir,i,fileCount);
						Directory.CreateDirectory(sdir);
						list.Add( new DirectoryInfo( sdir ));

						//create fusion fileName
						string newfileName = String.Format(fileName,i,fileCount,i,fileCount);

						//create fileStream
						fileStreamWrite = new FileStream(newfileName , FileMode.Create);

						int sizeAdded = 0;
						int sizeRead;

						while (true)
						{
							sizeRead = fileStreamRead.Read( buffer, iPos , buffer.Length);
							sizeAdded += sizeRead;

							//split the file into the size of DriveCapacity
							if(sizeAdded > size)
							{
								// The block that crossed the limit is rewound so it starts the
								// next part.
								fileStreamRead.Position -= sizeRead;
								break;
							}
							else if(sizeRead == 0)
							{
								break;
							}

							fileStreamWrite.Write(buffer, iPos , sizeRead);
						}

						//clean up buffer & set file pointer
						buffer.Initialize();
						
						// for next time round!!!!
						fileStreamWrite.Flush();
						fileStreamWrite.Close();
					}
					fileStreamRead.Close();
				}
				catch
				{
					fileStreamWrite.Flush();
					fileStreamWrite.Close();
					fileStreamRead.Close();
					throw;
				}
			}
			catch (Exception ex)
			{
				_logger.LogErr( "Error splitting file for multiple disks\n\n{0}", ex.ToString() );
				result = false;
			}
			// On failure this still holds the folders created so far, but callers only use it when
			// the result is true.
			diList = (DirectoryInfo[])list.ToArray(typeof(DirectoryInfo));
			return result;
		}

		private bool HandleFloppyNotBlank()
		{
			return ((IDataHelper2)mDataHelper).EraseDisk();
		}

		/// <summary>
		/// Attaches format event handlers, starts the format, and polls every 100 ms until the end
		/// or error handler clears the flag. It maps _FormatSuccessfull to a result, and an empty
		/// value that cannot be parsed counts as true.
		/// </summary>
		private bool HandleFloppyNotFormatted()
		{
			IDataHelper2 iDataHelper = ((IDataHelper2)mDataHelper);
			iDataHelper.OnFormatStarted += new EventHandler(HandleFormatStarted);
			iDataHelper.OnFormatEnd += new EventHandler(HandleFormatEnded);
			iDataHelper.OnFormatProgress += new EventHandler(HandleFormatProgress);
			iDataHelper.OnFormatError += new EventHandler(HandleFormatError);
			this._FormatSuccessfull = "";
			_bFormatInProgress = true;
			bool bFormatResult = iDataHelper.FormatDisk();
			if (!bFormatResult)
			{
				this._FormatSuccessfull = "false";
				_bFormatInProgress = false;
			}
			while (_bFormatInProgress)
			{
				Thread.Sleep(100);
			}
			// Removing with new delegate instances works because delegates compare equal by target
			// and method.
			iDataHelper.OnFormatStarted -= new EventHandler(HandleFormatStarted);
			iDataHelper.OnFormatEnd -= new EventHandler(HandleFormatEnded);
			iDataHelper.OnFormatProgress -= new EventHandler(HandleFormatProgress);
			iDataHelper.OnFormatError -= new EventHandler(HandleFormatError);
			try
			{
				bFormatResult = bool.Parse(this._FormatSuccessfull);
			}
			catch
			{
				bFormatResult =  true;
			}
			return bFormatResult; 
		}


		/// <summary>
		/// Retry-or-abort dialog on the UI thread. OK opens the drawer and prompts again while
		/// _bWritingNow stays true, so a multi-disk loop keeps waiting. Cancel aborts and sets
		/// _bQuitNow so that loop breaks.
		/// </summary>
		private void HandleDiscLoadProblem(string message)
		{
			mBackgroundThread = null;
			this.DisableWorkingSpin();
	
			// Give up		
			SetStatusMessage(message);
			
			if (_dlg == null)
			{
				_dlg								= new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL();
				_dlg.BackgroundDatabaseKey				= "Dialog.Background.Alert";
				_dlg.MessageDatabaseKey					= message;
				_dlg.LabelDatabaseKeys					= "Common.OK,Common.Cancel";
				_dlg.ButtonDatabaseKeys					= "Dialog.Button.OK,Dialog.Button.No";
				_dlg.TopMost							= true;
				this._dlg.ShowDialog();

				if(_dlg.ButtonPressed == 0)
				{
					// Continue
					EnableWorkingSpin();

					this.mBackgroundThread = new Thread(new ThreadStart(this.RetryLoadAndBeginWriting));
					mBackgroundThread.Start();
					_bWritingNow = true;
					_bQuitNow = false;
				}
				else
				{
					// Give up
					EnableWorkingSpin();

					this.mBackgroundThread = new Thread(new ThreadStart(this.CloseWriterDrawerAndAbort));
					mBackgroundThread.Start();
					_bWritingNow = false;
					_bQuitNow = true;
				}

				_dlg.Dispose();
				_dlg = null;
				
			}

			
		}

		private void HandleLaunchFailureForAsyncWrite()
		{
			this.message = this._mm.GetTextString( "FormWriteFolderToCD.ProblemWritingToMedia" );
			HandleDiscLoadProblem(message);
		}

		/// <summary>
		/// Raised by the helper; Invoke moves the handling to the UI thread.
		/// </summary>
		private void HandleWriteFailure(object obj, EventArgs args)
		{
			this.Invoke( new BackgroundThreadCB(this.HandleDiscLoadProblem) );
		}
		
		/// <summary>
		/// Detaches both write events before the retry dialog, so the next attempt can attach them
		/// again without stacking handlers.
		/// </summary>
		private void HandleDiscLoadProblem()
		{
			// Remove events
			mDataHelper.OnWriteCompletedSuccessfully -= new EventHandler(this.HandleWriteSucceeded);
			mDataHelper.OnWriteCompletedWithError -= new EventHandler(this.HandleWriteFailure);

			this.message = this._mm.GetTextString( "FormWriteFolderToCD.ProblemWritingToMedia" );
			HandleDiscLoadProblem(message);
		}


		private void HandleWriteSucceeded(object obj, EventArgs args)
		{
			this.Invoke( new BackgroundThreadCB(this.HandleWriteSucceeded) );
		}


		/// <summary>
		/// Shows success. A single write then closes the drawer and exits, while a multi-disk write
		/// leaves its loop to continue. _bWritingNow is cleared only after the dialog is dismissed,
		/// which releases the loop's wait.
		/// </summary>
		private void HandleWriteSucceeded()
		{
			bool bWritingComplete = false;

			// Remove events
			mDataHelper.OnWriteCompletedSuccessfully -= new EventHandler(this.HandleWriteSucceeded);
			mDataHelper.OnWriteCompletedWithError -= new EventHandler(this.HandleWriteFailure);

			mBackgroundThread = null;
			this.message = this._mm.GetTextString( "FormWriteFolderToCD.WritingSuccessful" );
			SetStatusMessage(message);
			
			if (_dlg == null)
			{
				_dlg								= new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL();
				_dlg.BackgroundDatabaseKey				= "Dialog.Background.Alert";
				_dlg.MessageDatabaseKey					= "FormWriteFolderToCD.WritingSuccessful";
				_dlg.LabelDatabaseKeys					= "Common.OK";
				_dlg.ButtonDatabaseKeys					= "Dialog.Button.OK";
				_dlg.TopMost							= true;
				this._dlg.ShowDialog();

				EnableWorkingSpin();

				if (!_bWritingToMutlipleDisk)
				{
					this.mBackgroundThread = new Thread(new ThreadStart(this.CloseWriterDrawerAndAbort));
					mBackgroundThread.Start();
					bWritingComplete = true;
				}


				_dlg.Dispose();
				_dlg = null;
			}

            _bWritingNow	= false;
			_bQuitNow		= false;
		}

		/// <summary>
		/// Worker-thread part of a retry: it opens the drawer so media can be swapped, then prompts
		/// on the UI thread.
		/// </summary>
		private void RetryLoadAndBeginWriting()
		{
			this.opendrawer = this.OpenWriterDrawer();

			this.Invoke(new BackgroundThreadCB(this.HandleReadyForCDWithPrompt));
		}


		#endregion

		void SetStatusMessage(string MessageKey)
		{
			// Any thread may call this; off the UI thread it posts itself with BeginInvoke and
			// returns without waiting.
			if (InvokeRequired)
			{
				this.BeginInvoke(new BackgroundThreadCB2(this.SetStatusMessage),
									new object[]{MessageKey});
				return;
			}

			// A key equal to the last distinct key blanks the label. For example, "X" shows X, a
			// second "X" blanks it, and "Y" shows Y.
			if (_savMsg.Equals(MessageKey))
				MessageKey = "";
			else
				_savMsg = MessageKey;
			
			errorLabel.TextDatabaseKey = MessageKey  ;
		}

		void HandleFormatStarted(object obj, EventArgs args)
		{
			// Progress and start events keep the flag set; only end or error clears it.
			_bFormatInProgress = true;
			this._logger.LogInfo("Format Started.");		
			this._logger.LogEvent(EventSeverity.Informational,"Format Floppy Started.");		
		}

		void HandleFormatEnded(object obj, EventArgs args)
		{
			_bFormatInProgress = false;
			// An error reported earlier keeps "false"; otherwise the end event records success.
			if (_FormatSuccessfull == "")
				_FormatSuccessfull = "true";
			this._logger.LogInfo("Format Finished.");		
			this._logger.LogEvent(EventSeverity.Informational,"Format Floppy finished.");		
		}

		void HandleFormatError(object obj, EventArgs args)
		{
			_FormatSuccessfull = "false";
			_bFormatInProgress = false;
			// The cast assumes the helper raises this event with FormatErrorArgs.
			this._logger.LogErr("Format ended with error {0}.", ((FormatErrorArgs)args).ErrorCode);		
			this._logger.LogEvent(EventSeverity.Error,"Format Floppy with error {0}.", ((FormatErrorArgs)args).ErrorCode);		
		}

		void HandleFormatProgress(object obj, EventArgs args)
		{
			_bFormatInProgress = true;
			this._logger.LogInfo("Format in progress {0}.", ((FormatProgressArgs)args).Progress);		
			this._logger.LogEvent(EventSeverity.Informational,"Format in progress {0}.", ((FormatProgressArgs)args).Progress);		
		}

		#region Private Methods
		
		private bool DoingSomething
		{
			get
			{
				return this._doingSomething;
			}
			// Setting the flag refreshes the container, which reads ActionVisible, PreviousVisible
			// and StartOverVisible again.
			set
			{
				this._doingSomething = value;
				this.ConfigureContainerGuiElements();
			}
		}

		/// <summary>
		/// Returns true only when the helper reports the drawer opened. A missing helper and
		/// exceptions both give false and are logged.
		/// </summary>
		private bool OpenWriterDrawer()
		{
			if (this.mDataHelper == null)
			{
				_logger.LogErr( "No instance of DataCDHelper against which to call OpenDrawer" );
				return false;
			}

			bool bDrawerOpened = false;
			try
			{
				if (!this.mDataHelper.OpenDrawer() )
				{
					_logger.LogErr( "DataCDHelper.OpenDrawer returned false" );
				}
				else
				{
					bDrawerOpened = true;
				}
			}
			catch( Exception ex )
			{
				_logger.LogErr( "Exception caught when calling DataCDHelper.OpenDrawer\n\n{0}", ex.ToString() );
			}
			catch
			{
				_logger.LogErr( "Exception caught when calling DataCDHelper.OpenDrawer" );
			}
			
			return bDrawerOpened;
		}

		/// <summary>
		/// validating true uses CloseDrawer, which LoadCDAndBeginWriting treats as loading the
		/// disc; false uses CloseDrawerOnly for aborts. Either way, opendrawer is set to the
		/// opposite of the result.
		/// </summary>
		private bool CloseWriterDrawer(bool validating)
		{
			if (this.mDataHelper == null)
			{
				_logger.LogErr( "No instance of DataCDHelper against which to call CloseDrawer" );
				return false;
			}

			bool bDrawerClosed = false;
			try
			{
				if (validating)
				{
					bDrawerClosed = this.mDataHelper.CloseDrawer();
				}
				else
				{
					bDrawerClosed = this.mDataHelper.CloseDrawerOnly();
				}
				if (!bDrawerClosed )
				{
					_logger.LogErr( "DataCDHelper.CloseDrawer returned false" );
				}
			}
			catch( Exception ex )
			{
				_logger.LogErr( "Exception caught when calling DataCDHelper.CloseDrawer\n\n{0}", ex.ToString() );
			}
			opendrawer = !bDrawerClosed;
			return bDrawerClosed;
		}

		/// <summary>
		/// Returns true when the folder did not exist or was deleted with all its contents.
		/// </summary>
		private bool DeleteTempFolder()
		{
			string folderName = TempFolder;
			try
			{
				if (Directory.Exists(folderName))
				{
					Directory.Delete( folderName, true );
				}
			}
			catch( Exception ex )
			{
				_logger.LogErr( "Exception caught while deleting temp folder \"{0}\"\n\n{1}", folderName, ex.ToString() );
				return false;
			}
			catch
			{
				_logger.LogErr( "Exception caught while deleting temp folder \"{0}\"", folderName );
				return false;
			}

			
			return true;
		}


		/// <summary>
		/// True when the folder is missing or holds no files or subfolders; any access error counts
		/// as not empty.
		/// </summary>
		private bool TempFolderIsEmpty()
		{
			string folderName = TempFolder;
			try
			{
				if (!Directory.Exists(folderName))
					return true;

				DirectoryInfo	moDirInfo	= new DirectoryInfo( folderName );
				FileInfo[]		infoFiles	= moDirInfo.GetFiles();
				if ( infoFiles != null && infoFiles.Length > 0)
					return false;
				DirectoryInfo[]	infoDirs	= moDirInfo.GetDirectories();
				if ( infoDirs != null && infoDirs.Length > 0 )
					return false;
			}
			catch
			{
				return false;
			}
			
			return true;
		}
		#endregion

		/// <summary>
		/// Erase warning for floppies. Pressing OK (index 0) allows formatting, and any other
		/// button cancels the job in PrepareToWrite.
		/// </summary>
		private void ShowFloppyDataWarning()
		{
			_dlg								= new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL();
			_dlg.BackgroundDatabaseKey				= "Dialog.Background.Alert";
			_dlg.MessageDatabaseKey					= "FormWriteFoldertoCD.Floppy.Erase.Warning"; 
			_dlg.LabelDatabaseKeys					= "Common.OK,Common.Cancel";
			_dlg.ButtonDatabaseKeys					= "Dialog.Button.OK,Dialog.Button.No";
			_dlg.TopMost							= true;
			this._dlg.ShowDialog();

			this._bFormatFloppy = this._dlg.ButtonPressed == 0;

			this._dlg.Dispose();
			this._dlg = null;
		}

		/// <summary>
		/// Puts the instructions video back in place of the busy animation. Callers in this class
		/// run it on the UI thread.
		/// </summary>
		private void DisableWorkingSpin()
		{
			this.flashViewer.StopPlay();
			flashViewer.Movie = FlashVars.GetMultiMedia(_mm, this.MyController.InstructionsVideo);
			flashViewer.Play();		
		}

		
		/// <summary>
		/// Swaps in the busy animation; like DisableWorkingSpin, it is only called from the UI
		/// thread.
		/// </summary>
		private void EnableWorkingSpin()
		{
			this.flashViewer.StopPlay();
			flashViewer.Movie = FlashVars.GetMultiMedia(_mm, @"FormOutputProgress.Busy"	);
			flashViewer.Play();		
		}


	}
}
