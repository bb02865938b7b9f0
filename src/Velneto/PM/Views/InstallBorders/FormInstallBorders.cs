/*
 * Kiosk setup screen that installs border content from a disc. Each activation rebuilds a Flash
 * movie player from a media-keyed path. Both buttons first locate the border drive and show an
 * alert if none is found. Otherwise they install an optional module schedule from the disc, then
 * run the content-style install and/or an old-style progress dialog, depending on how the disc is
 * laid out, and navigate through the controller. On host or DPS systems the install-all button
 * skips local installation and hands over to the multihead install path.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Pricing;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.LocalContentManager;
using Velneto.RetailPlatform.ModuleMgmt;
using Velneto.RetailPlatform.Config;
using Velneto.PM.AppObjects;
using Velneto.PM.ModuleSupport.BorderModule;
using Velneto.PM.ModuleSupport;
using Velneto.PM.CommonForms;

namespace Velneto.PM.Views.InstallBorders
{
	public class  FormInstallBorders : Velneto.PM.GUIComponents.SetupKioskFormBase,
		Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition
	{
		#region IController
		/// <summary>
		/// Navigation contract the attached controller must satisfy; the form itself calls only the
		/// three Navigate methods.
		/// </summary>
		public interface IController
		{
			void EnteringForm();
			void NavigateToSelectInstall();
			void NavigateToAllInstall();
			void NavigateToMultiHeadInstall();
			int  SlotNumber { get; set;}
		}
		#endregion
		/// <summary>
		/// A controller where nothing gets done.
		/// </summary>
		#region DummyController
		public class DummyController : Microsoft.ApplicationBlocks.UIProcess.KioskFormController, IController
		{
			/// <summary>
			/// MyController builds this with a null navigator, so none of its members rely on
			/// navigation.
			/// </summary>
			public DummyController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) : base(navigator){}
			#region IController Members
			public void EnteringForm(){}
			public Microsoft.ApplicationBlocks.UIProcess.ViewChange ShouldShowForm()
			{
				return Microsoft.ApplicationBlocks.UIProcess.ViewChange.ContinuePath;
			}

			public void NavigateToSelectInstall(){}
			public void NavigateToAllInstall(){}
			public void NavigateToMultiHeadInstall(){}
			/// <summary>
			/// Always reports slot 1, and assignments are discarded.
			/// </summary>
			public int SlotNumber{ get {return 1;} set{} }

			#endregion

		}
		#endregion

		private Velneto.RetailPlatform.Gui.WinForm.ImageButton instalAllBtn;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton selectInstallBtn;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel installAllLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel selectInstallLabel;
		private AxShockwaveFlashObjects.AxShockwaveFlash flashViewer;
		/// <summary>
		/// Shared media support instance, used both to resolve the movie path and to fetch the
		/// localized wait-dialog text.
		/// </summary>
		private Velneto.RetailPlatform.Media.IMediaSupport _mm		= MediaSupport.Instance;
		/// <summary>
		/// Media key that FlashVars.GetMultiMedia resolves to the movie file shown behind the
		/// buttons.
		/// </summary>
		private const string DbKey = "FormInstallBorders.LoadBorderCD";
		private Velneto.RetailPlatform.Gui.WinForm.TextPictureBox textPictureBox1;
		private Velneto.RetailPlatform.Logging.LoggingHelper	m_EventLogger;
		/// <summary>
		/// Created lazily, at most once, by MyController and then reused.
		/// </summary>
		private DummyController _dummy;
		private System.ComponentModel.Container components = null;
		
		public FormInstallBorders(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings):base(viewSettings)
		{
			InitializeComponent();
			m_EventLogger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormIRDADiagnostics");	
			//Remove the Thin button platform as the button already exists on the layout
			this.ButtonPlatformVisible = false;
			this.BorderPanelVisible = false;
		}

		#region IKioskViewTransition Members

		/// <summary>
		/// Init runs on every activation, so the movie is rebuilt and restarted each time the view
		/// is shown.
		/// </summary>
		public void KioskViewActivated()
		{
			Init();
		}

		private void Init()
		{
			string flash = FlashVars.GetMultiMedia(_mm, DbKey);

			// A missing file is only logged; the extension check below still decides whether a
			// player is built.
			if (!System.IO.File.Exists(flash))
				m_EventLogger.LogErr("FormInstallBorders : Can not load flash file:"+flash);

			// Matches only an all-lowercase or all-uppercase extension found after the first
			// character; when neither matches, no new player is created and any earlier one is
			// left in place.
			if (flash.IndexOf(".swf")>0 || flash.IndexOf(".SWF") > 0)
			{
				//This Supports Only SWF OR SPL CAP's

				if (flashViewer != null)
				{
					// The previous player is stopped, detached and disposed first, so repeated
					// activations do not stack players on the form.
					flashViewer.StopPlay();
					this.Controls.Remove(flashViewer);
					flashViewer.Dispose();
					flashViewer = null;
				}

				flashViewer = new AxShockwaveFlashObjects.AxShockwaveFlash();
				((System.ComponentModel.ISupportInitialize)(this.flashViewer)).BeginInit();
				this.SuspendLayout();

				//Dynamically add flashViewer to the form
				this.flashViewer.Enabled = true;
				this.flashViewer.Location = new System.Drawing.Point(0, 112);
				this.flashViewer.Name = "flashViewer";
				this.flashViewer.Size = new System.Drawing.Size(705, 633);
				this.flashViewer.TabIndex = 4;

				this.Controls.Add(this.flashViewer);
				// Index 0 puts the player at the front of the z-order; its bounds (x 0 to 705) lie
				// left of the buttons at x 820 and beyond.
				this.Controls.SetChildIndex(this.flashViewer, 0);

				((System.ComponentModel.ISupportInitialize)(this.flashViewer)).EndInit();
				this.ResumeLayout(false);			
				// Movie, scaling and flash variables are applied only after the control has been
				// initialised and added to the form.
				flashViewer.Movie = flash;
				flashViewer.ScaleMode = 2;
				FlashVars.SetFlashVars(flashViewer);
				flashViewer.Play();
			}
		}
		#endregion
		#region Setups

		#endregion

		#region Installation Routines
		private void instalAllBtn_Click(object sender, System.EventArgs e)
		{
			BorderCDAccessor installLoc = new BorderCDAccessor();
			string driveLetter = installLoc.FindBorderDriveLetter();
			// With no border drive the alert is shown and nothing navigates, so the user stays on
			// this screen.
			if (driveLetter == null)
			{
				Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox msgBox = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
				msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
				msgBox.TextColor = Color.White;
				msgBox.LabelDatabaseKeys = "Common.OK";
				msgBox.ButtonDatabaseKeys = "Common.SmallDone";
				msgBox.MessageDatabaseKey = "ProgressDialogInstallBorders.Failure.NoBorderCDFound";
				msgBox.ShowDialog();
				return;
			}
			else
			{
				// Host and DPS systems install nothing locally here; control passes straight to
				// the multihead install path.
				if (MultiheadHelper.IsHost || MultiheadHelper.IsDPS)  
				{
					m_EventLogger.LogInfo("Got us a host");
					MyController.NavigateToMultiHeadInstall();  
				}
				else
				{
					// First time install. Borders schedule is a priority, and driver falls under "All" category
					DoModuleInstall(driveLetter, installLoc);

					// A disc can be both content-style and old-style, and success on either path
					// is enough; a non-OK old-style dialog does not undo an earlier content
					// success.
					bool installSuccessful = false;
					if (installLoc.IsBorderContentStyleCD(driveLetter))
					{
						installSuccessful = DoBorderContentInstall();
					}

					if (installLoc.IsBorderOldStyleCD(driveLetter))
					{
						ProgressDialogInstallBorders myDlg = new ProgressDialogInstallBorders();
						DialogResult dlgResult = myDlg.ShowDialog();
						if (dlgResult == DialogResult.OK)
						{
							installSuccessful = true;
						}

					}

					// Only on success is the finished message shown and navigation done. For
					// example, ContentVersionTooOld makes DoBorderContentInstall show its own
					// error box yet return true, so the user then also sees this finished box.
					if (installSuccessful)
					{
						Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox msgBox = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
						msgBox.TextColor = Color.White;
						msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
						msgBox.LabelDatabaseKeys = "Common.OK";
						msgBox.ButtonDatabaseKeys = "Common.SmallDone";
						msgBox.MessageDatabaseKey = "FormInstallBorders.InstallAllBordersFinished";
						msgBox.ShowDialog();
						MyController.NavigateToAllInstall();
					}					
				}
			}
		}

		private void selectInstallBtn_Click(object sender, System.EventArgs e)
		{
			BorderCDAccessor installLoc = new BorderCDAccessor();
			string driveLetter = installLoc.FindBorderDriveLetter();
			if (driveLetter == null)
			{
				Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox msgBox = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
				msgBox.TextColor = Color.White;
				msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
				msgBox.LabelDatabaseKeys = "Common.OK";
				msgBox.ButtonDatabaseKeys = "Common.SmallDone";
				msgBox.MessageDatabaseKey = "ProgressDialogInstallBorders.Failure.NoBorderCDFound";
				msgBox.ShowDialog();
				return;
			}
			else
			{
				// Selective install. Install schedule, bordercontent in the current lang
				DoModuleInstall(driveLetter, installLoc);
				if (installLoc.IsBorderContentStyleCD(driveLetter))
				{
					// The result is ignored here; navigation below depends only on the disc style
					// and the dialog result.
					DoBorderContentInstall(Languages.Current);  // install only the selected language borders
				}

				if ( installLoc.IsBorderOldStyleCD(driveLetter) )
				{
					ProgressDialogGetCDBorders myDlg=new ProgressDialogGetCDBorders();
					DialogResult dlgResult=myDlg.ShowDialog();
					// Abort keeps the user on this screen; any other dialog result continues to
					// the selection screen.
					if (dlgResult == DialogResult.Abort)
						return;

					MyController.NavigateToSelectInstall();

				}
				else
				{
					// Discs that are not old-style go to the all-install screen, even after this
					// language-limited content install.
					MyController.NavigateToAllInstall();
				}
			}
		}

		/// <summary>
		/// Runs only when the module data file sits at the root of the drive. Any exception is
		/// logged and swallowed, so callers always go on to the content install.
		/// </summary>
		private void DoModuleInstall(string driveLetter, BorderCDAccessor installLoc)
		{
			try
			{
				// Framework borders module is optional, don't throw error if not found
				if (!String.IsNullOrEmpty(driveLetter) &&
					 File.Exists(Path.Combine(driveLetter, SharedModuleStatics.MODULE_DATA_FILE_NAME)))
				{
					//Picking the borders schedule off of CD
					PleaseWaitDialog pwd = new PleaseWaitDialog();
					pwd.Visible = true;
					pwd.BringToFront();
					pwd.SetLabelText("FormInstallModules.PleaseWaitInstallingModuleSchedule");
          pwd.Update();

					// Files are staged in a fixed subfolder of the module-auto-installer path, and
					// the schedule is then installed from there under the name FindBorderName
					// reads from the disc.
					string tempDirPath = PathAccessor.GetPath("module-auto-installer") + "\\" + 
					BorderModuleHelp.TEMP_INSTALL_DIR_NAME;
					BorderModuleHelp.Me.CopyModuleFiles(driveLetter, tempDirPath, true);
					ModuleHelper.Instance.InstallASchedule(tempDirPath, installLoc.FindBorderName(driveLetter));

					pwd.Visible = false;
					pwd.Dispose();
					pwd = null;
				}
			}
			catch (Exception ex)
			{
				m_EventLogger.LogErr("Border schedule exists but exception trying to install the module. " + ex.ToString());			
			}
		}

		private bool DoBorderContentInstall()
		{
			return DoBorderContentInstall(null);
		}
		
		/// <summary>
		/// Outcome by error code: no exception or DirectoryNotValid returns true with no dialog;
		/// ContentVersionTooOld returns true and shows the finished-with-error text;
		/// NotAllFilesInstalled returns false with the not-successful text; any other code returns
		/// false with the no-CD text. Exceptions of other types are not caught here.
		/// </summary>
		private bool DoBorderContentInstall(string lang)
		{
			PleaseWaitDialog pwd = new PleaseWaitDialog();

			pwd.Visible = true;
			pwd.BringToFront();
			pwd.SetLabelText(_mm.GetTextString("ProgressDialogInstallBorders.InstallAllBordersFromCD") + " " +
				_mm.GetTextString("ProgressDialogInstallBorders.PleaseWait"));
			pwd.Update();

			// Despite its name, this flag only decides whether the message box is shown at the
			// end.
			bool actionCouldRollback = true;

			Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox msgBox = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
			msgBox.TextColor = Color.White;
			msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
			msgBox.LabelDatabaseKeys = "Common.OK";
			msgBox.ButtonDatabaseKeys = "Common.SmallDone";
			msgBox.MessageDatabaseKey = "FormInstallBorders.InstallAllBordersFinished";

			msgBox.MessageDatabaseKey = "FormInstallBorders.InstallAllBordersFinished";

			bool success = true;
			try
			{
				LocalContentHelper lch = new LocalContentHelper();
				lch.DoInstall(lang);
				actionCouldRollback = false;  // success
			}
			catch (LocalContentManagerException lcmEx)
			{
				m_EventLogger.LogEvent(EventSeverity.Error, "BorderContentInstall through LocalContentManger created error : " + lcmEx.Message);
			
				switch (lcmEx.ErrorCode)
				{
					case LocalContentManagerError.DirectoryNotValid:
					{
						actionCouldRollback = false;
						break;
					}

					case LocalContentManagerError.ContentVersionTooOld:
					{
						actionCouldRollback = true;
						msgBox.MessageDatabaseKey = "ProgressDialogInstallBorders.Failure.FinishedWithError";
						break;
					}

					case LocalContentManagerError.NotAllFilesInstalled:
					{
						actionCouldRollback = true;
						success = false;
						msgBox.MessageDatabaseKey = "FormInstallCatalog.InstallNoSuccessful";
						break;
					}

					default:
					{
						m_EventLogger.LogErr("LocalContentHelper received with UNKNOWN error.");
						actionCouldRollback = true;
						success = false;
						msgBox.MessageDatabaseKey = "ProgressDialogInstallBorders.Failure.NoBorderCDFound";
						break;
					}
				}//switch
			}

			if (success)
			{
				// Updating Version number status write to config
				BorderCDAccessor borderInfo = new BorderCDAccessor();
				string driveLetter = borderInfo.FindBorderDriveLetter();
				// The drive is looked up again here rather than passed in; the version string read
				// from it is appended to the platform version file.
				string versionNumber = borderInfo.FindBorderName(driveLetter, true);
				string vFilePath = "{config}\\PlatformVer.txt";

				if (!versionNumber.Equals(""))
				{
					vFilePath = PathAccessor.Qualify(vFilePath);
					// The file is appended to only if it already exists; its attributes are reset
					// to Normal first so a read-only file can still be written.
					if (File.Exists(vFilePath))
					{
						File.SetAttributes(vFilePath, FileAttributes.Normal);
						using (StreamWriter sw = File.AppendText(vFilePath)) 
						{
							sw.WriteLine(versionNumber);
							sw.Close();
						}
					}
				}
	
				// Updating the software Manifest
				InstallBorderObject Iborder = new InstallBorderObject();
				// The manifest entry is added whenever success is true, including when the version
				// string was empty and the file step was skipped.
				Iborder.AddBorderCDToManifest(versionNumber, "REMOVEABLE", versionNumber);
			}

			// The wait dialog is closed before any result message box opens.
			pwd.Visible = false;
			pwd.Dispose();
			pwd = null;

			//Show Error Dialog 
			if (actionCouldRollback)
			{
				msgBox.ShowDialog();
			}
			msgBox = null;
            		return success;
	
		}

		#endregion
		/// <summary>
		/// Disposes the designer container before the base form's resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer layout for a 1024x768 screen. Each SetChildIndex call below moves a control to
		/// the front in turn, so the last one set (selectInstallLabel) ends frontmost and the panel
		/// picture ends behind the buttons and labels.
		/// </summary>
		private void InitializeComponent()
		{
			this.instalAllBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.selectInstallBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.installAllLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.selectInstallLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.textPictureBox1 = new Velneto.RetailPlatform.Gui.WinForm.TextPictureBox();
			this.SuspendLayout();
			// 
			// instalAllBtn
			// 
			this.instalAllBtn.DatabaseKey = "Setup.BordersInstallAll";
			this.instalAllBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
			this.instalAllBtn.Hilighted = false;
			this.instalAllBtn.Location = new System.Drawing.Point(860, 259);
			this.instalAllBtn.Name = "instalAllBtn";
			this.instalAllBtn.Size = new System.Drawing.Size(128, 128);
			this.instalAllBtn.TabIndex = 9;
			this.instalAllBtn.Text = "instalAllBtn";
			this.instalAllBtn.TextAlignLocked = false;
			this.instalAllBtn.TextColorKey = null;
			this.instalAllBtn.TextDatabaseKey = null;
			this.instalAllBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
			this.instalAllBtn.TextMargin = 0;
			this.instalAllBtn.TextOpacity = ((System.Byte)(255));
			this.instalAllBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.instalAllBtn.TextUseParentText = false;
			this.instalAllBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.instalAllBtn.Click += new System.EventHandler(this.instalAllBtn_Click);
			// 
			// selectInstallBtn
			// 
			this.selectInstallBtn.DatabaseKey = "Setup.BordersSelect";
			this.selectInstallBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
			this.selectInstallBtn.Hilighted = false;
			this.selectInstallBtn.Location = new System.Drawing.Point(860, 457);
			this.selectInstallBtn.Name = "selectInstallBtn";
			this.selectInstallBtn.Size = new System.Drawing.Size(128, 128);
			this.selectInstallBtn.TabIndex = 10;
			this.selectInstallBtn.Text = "selectInstallBtn";
			this.selectInstallBtn.TextAlignLocked = false;
			this.selectInstallBtn.TextColorKey = null;
			this.selectInstallBtn.TextDatabaseKey = null;
			this.selectInstallBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
			this.selectInstallBtn.TextMargin = 0;
			this.selectInstallBtn.TextOpacity = ((System.Byte)(255));
			this.selectInstallBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.selectInstallBtn.TextUseParentText = false;
			this.selectInstallBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.selectInstallBtn.Click += new System.EventHandler(this.selectInstallBtn_Click);
			// 
			// installAllLabel
			// 
			this.installAllLabel.DatabaseKey = "FormInstallBorders.InstallAllBordersLabel";
			this.installAllLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			this.installAllLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
			this.installAllLabel.ForeColor = System.Drawing.Color.White;
			this.installAllLabel.Location = new System.Drawing.Point(832, 392);
			this.installAllLabel.Name = "installAllLabel";
			this.installAllLabel.Size = new System.Drawing.Size(184, 60);
			this.installAllLabel.TabIndex = 0;
			this.installAllLabel.Text = "BORDER_INSTALL_ALL_MSG";
			this.installAllLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.installAllLabel.TextAlignLocked = false;
			this.installAllLabel.TextColorKey = null;
			this.installAllLabel.TextDatabaseKey = "FormInstallBorders.InstallAllBordersLabel";
			this.installAllLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
			this.installAllLabel.TextMargin = 0;
			this.installAllLabel.TextOpacity = ((System.Byte)(255));
			this.installAllLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.installAllLabel.TextUseParentText = true;
			this.installAllLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// selectInstallLabel
			// 
			this.selectInstallLabel.DatabaseKey = "FormInstallBorders.SelectBordersToInstallLabel";
			this.selectInstallLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			this.selectInstallLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
			this.selectInstallLabel.ForeColor = System.Drawing.Color.White;
			this.selectInstallLabel.Location = new System.Drawing.Point(832, 592);
			this.selectInstallLabel.Name = "selectInstallLabel";
			this.selectInstallLabel.Size = new System.Drawing.Size(184, 60);
			this.selectInstallLabel.TabIndex = 0;
			this.selectInstallLabel.Text = "BORDER_INSTALL_SELECTIVE_MSG";
			this.selectInstallLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.selectInstallLabel.TextAlignLocked = false;
			this.selectInstallLabel.TextColorKey = null;
			this.selectInstallLabel.TextDatabaseKey = "FormInstallBorders.SelectBordersToInstallLabel";
			this.selectInstallLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
			this.selectInstallLabel.TextMargin = 0;
			this.selectInstallLabel.TextOpacity = ((System.Byte)(255));
			this.selectInstallLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.selectInstallLabel.TextUseParentText = true;
			this.selectInstallLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// textPictureBox1
			// 
			this.textPictureBox1.DatabaseKey = "FormInstallBorders.ThinButtonPlatformPanel";
			this.textPictureBox1.Location = new System.Drawing.Point(820, 242);
			this.textPictureBox1.Name = "textPictureBox1";
			this.textPictureBox1.Size = new System.Drawing.Size(204, 429);
			this.textPictureBox1.TabIndex = 11;
			this.textPictureBox1.TabStop = false;
			// 
			// FormInstallBorders
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.selectInstallLabel);
			this.Controls.Add(this.selectInstallBtn);
			this.Controls.Add(this.installAllLabel);
			this.Controls.Add(this.instalAllBtn);
			this.Controls.Add(this.textPictureBox1);
			this.MessageTextKey = "FormInstallBorders.Message";
			this.Name = "FormInstallBorders";
			this.Text = "FormSetupBorderInstallNav";
			this.Controls.SetChildIndex(this.textPictureBox1, 0);
			this.Controls.SetChildIndex(this.instalAllBtn, 0);
			this.Controls.SetChildIndex(this.installAllLabel, 0);
			this.Controls.SetChildIndex(this.selectInstallBtn, 0);
			this.Controls.SetChildIndex(this.selectInstallLabel, 0);
			this.ResumeLayout(false);

		}
		#endregion

		#region WarningFormController Stuff

		/// <summary>
		/// Together with the next three properties, this shows both the Previous and Start Over
		/// buttons with their navigation text keys.
		/// </summary>
		public override bool PreviousVisible
		{
			get
			{
				return true;
			}
		}

		public override bool StartOverVisible
		{
			get
			{
				return true;
			}
		}

		public override string PreviousBtnKey
		{
			get
			{
				return "Navigate.Previous";
			}
		}

		public override string StartOverBtnKey
		{
			get
			{
				return "Navigate.StartOver";
			}
		}

		protected override bool VerifyStartOver()
		{
			return true;
		}

		/// <summary>
		/// Overridden without calling base, so the base timeout handling is not invoked for this
		/// form.
		/// </summary>
		public override void HandleTimeout()
		{
		}

		/// <summary>
		/// Playback is stopped before leaving, but the player is kept; Init disposes it on the next
		/// activation.
		/// </summary>
		public override void HandlePrevious()
		{
			//Stop flash viewer
			if (flashViewer!=null) {flashViewer.StopPlay();}

			base.HandlePrevious ();
		}

		public override bool HandleStartOver()
		{
			//Stop flash viewer
			if (flashViewer!=null) {flashViewer.StopPlay();}

			return base.HandleStartOver ();
		}

		#endregion

		/// <summary>
		/// The controller for this form
		/// </summary>
		private IController MyController
		{
			// In debug mode with no controller attached, the dummy stands in so the buttons still
			// work. Otherwise the attached controller is cast with as, so one that does not
			// implement IController yields null.
			get
			{
				if (this.Controller == null && base.DebugMode)
				{
					if (_dummy == null)
					{
						_dummy = new DummyController(null);
					}
					return _dummy;
				}
				else
				{
					IController controller = this.Controller as IController;
					return controller;
				}
			}
		}
	}
}
