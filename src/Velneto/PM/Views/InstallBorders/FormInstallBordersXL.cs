/*
 * Kiosk setup screen that installs border content from a border CD, either everything on the disc
 * or a selection. Each time the view is activated it rebuilds and plays a Flash movie whose path
 * comes from a media key. Both button handlers find the disc, stop if it is missing or obsolete,
 * install any module schedule it carries, and delete the content on its delete lists. They then
 * install content through the local content manager, a progress dialog, or both, depending on
 * which disc styles the accessor reports, and navigate through the controller. The shared
 * content-install helper reports failures in a message box and, unless the install failed, records
 * the border name in the platform version file and the border manifest.
 */
using System;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.ModuleMgmt;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.LocalContentManager;
using Velneto.PM.ModuleSupport;
using Velneto.PM.ModuleSupport.BorderModule;


namespace Velneto.PM.Views.InstallBorders
{
	/// <summary>
	/// InstallBorder form class
	/// </summary>
	public class FormInstallBordersXL : SetupKioskFormBaseXL, IKioskViewTransition, IKioskActionSettings2
	{
		#region Member Variables
		/// <summary>
		/// These buttons start the install-all and selective flows, and
		/// KioskViewUpdateActionEnabled keeps their Enabled state in step with ActionEnabled.
		/// </summary>
		private ImageButton instalAllBtn;
		private ImageButton selectInstallBtn;
		private TransparentLabel installAllLabel;
		private TransparentLabel selectInstallLabel;
        /// <summary>
        /// InitializeComponent does not create this viewer; Init creates and replaces it. It stays
        /// null until the first activation, which is why HandlePrevious and HandleStartOver check
        /// it before stopping playback.
        /// </summary>
        private AxShockwaveFlashObjects.AxShockwaveFlash flashViewer;

        /// <summary>
        /// Logger shared by every handler in this form; the constructor creates it.
        /// </summary>
        private Velneto.RetailPlatform.Logging.LoggingHelper m_EventLogger;

		/// <summary>
		/// Media key that Init passes to FlashVars.GetMultiMedia to resolve the Flash movie path.
		/// </summary>
		private static string DbKey = "FormInstallBorders.LoadBorderCD";
		private DummyController _dummy;
        /// <summary>
        /// Media singleton that resolves the Flash path and supplies localized text for the wait
        /// and message dialogs.
        /// </summary>
        private Velneto.RetailPlatform.Media.IMediaSupport _mm = MediaSupport.Instance;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;


		#endregion

		#region Constructors
		/// <summary>
		/// Form Constructor
		/// </summary>
		public FormInstallBordersXL(ViewSettings viewSettings) : base(viewSettings)
		{
			// This builds only the two buttons and two labels. The Flash viewer is added later,
			// when the view is activated.
			InitializeComponent();

            // Event Logger
            m_EventLogger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormIRDADiagnostics");

			// Use button platform - OVerride so it appears.
			this.ButtonPlatformVisible = true;

			// Turn off the border panel.
			this.BorderPanelVisible = false;
		}


		#endregion

		#region Interface Members
        /// <summary>
        /// kiosk view activate impl.
        /// </summary>
        public void KioskViewActivated()
        {
            // The Flash movie is rebuilt on every activation rather than once at construction, so
            // each visit starts a fresh viewer.
            this.Init();
        }
		#endregion

		#region Methods
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed designer components are released here. The Flash viewer was not added
			// to components, so it is not disposed through it.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Updates controls based upon action state
		/// </summary>
		public override void KioskViewUpdateActionEnabled()
		{
			// The base class updates ActionEnabled first. Both buttons then copy it, so neither
			// install flow can start while actions are disabled.
			base.KioskViewUpdateActionEnabled();
			instalAllBtn.Enabled = ActionEnabled;
			selectInstallBtn.Enabled = ActionEnabled;

		}

		//Initialize flash
		private void Init()
        {
			// The resolved path may point to a missing file; that case is checked and logged next.
			string sFlashSwfPath = FlashVars.GetMultiMedia(_mm, DbKey);
            // A missing file is only logged. Execution continues, so the extension check below
            // still decides whether a viewer is built.
            if (!File.Exists(sFlashSwfPath))
            {
                m_EventLogger.LogErr("FormInstallBorders : Can not load flash file:" + sFlashSwfPath);
            }
			// IndexOf must be greater than zero, so the extension has to appear after the first
			// character in all-lower or all-upper case. For example, "C:\m\a.swf" gives 6 and
			// builds a viewer, while ".Swf" builds none.
			if(sFlashSwfPath.IndexOf(".swf")>0||sFlashSwfPath.IndexOf(".SWF")>0)
			{
				// Tears down the viewer left from a previous activation, so repeated activations
				// do not stack ActiveX controls on the form.
				if (flashViewer != null)
				{
					flashViewer.StopPlay();
					this.Controls.Remove(flashViewer);
					flashViewer.Dispose();
					flashViewer = null;
				}

				// The BeginInit/EndInit bracket and the suspended layout let the ActiveX host be
				// set up as one batch before it is added and shown.
				this.flashViewer = new AxShockwaveFlashObjects.AxShockwaveFlash();
				((System.ComponentModel.ISupportInitialize)(this.flashViewer)).BeginInit();
				this.SuspendLayout();
				// 
				// flashViewer
				// 
				this.flashViewer.Enabled = true;
				// Position and size are fixed in pixels and are not derived from the 1920x1080
				// client size.
				this.flashViewer.Location = new System.Drawing.Point(300, 300);
				this.flashViewer.Name = "flashViewer";
				this.flashViewer.Size = new System.Drawing.Size(705, 633);
				this.flashViewer.TabIndex = 4;
				this.Controls.Add(this.flashViewer);
				// Child index 0 puts the viewer at the front of the z-order, above the controls
				// the designer added.
				this.Controls.SetChildIndex(this.flashViewer,0);
				((System.ComponentModel.ISupportInitialize)(this.flashViewer)).EndInit();
				this.ResumeLayout(false);
				// The movie is assigned only after EndInit and ResumeLayout, once the ActiveX
				// control has been initialized and placed on the form.
				flashViewer.Movie = sFlashSwfPath;
				flashViewer.ScaleMode = 2;  //ExactFit
                // Setup any additional flash settings - added for quasi-static presentations (aka borders-KioskManager)
                FlashVars.SetFlashVars(flashViewer);

				// Playback starts only after the Flash variables have been applied.
				flashViewer.Play();
			}	
		}

		/// <summary>
		/// Install-all flow. Order matters: disc check, obsolete check, multihead hand-off, module
		/// install, delete lists, content install, then the post-install actions and navigation.
		/// </summary>
		private void instalAllBtn_Click(object sender, System.EventArgs e)
        {
            //This file checks for the existance of PlatformVer.txt and reads from the top most line not including cdborders.
			BorderCDAccessor myAccessor = new BorderCDAccessor();
			//Make sure border cd is present
			string driveLetter = myAccessor.FindBorderDriveLetter();
			// A null drive letter means no border CD was found. The user sees the no-disc message
			// and nothing is changed.
			if(driveLetter == null)
			{
                KioskMessageBoxXL MsgBox = new KioskMessageBoxXL();
				MsgBox.TextColor = Color.White;
				MsgBox.LabelDatabaseKeys = "Common.OK";
				MsgBox.ButtonDatabaseKeys = "Common.SmallDone";
				MsgBox.MessageDatabaseKey = "ProgressDialogInstallBorders.Failure.NoBorderCDFound";
				MsgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
				MsgBox.ShowDialog();
                MsgBox.Dispose();
				return;
			}

			// Found a border CD - continue.
			string borderCDDirectory = driveLetter;
			// This name drives the obsolete check, the message substitution, and the post-install
			// actions below.
			string borderName = myAccessor.FindBorderName(borderCDDirectory, true);

			//Check Obsolete
			if(myAccessor.IsBorderObsolete(borderName))
			{
                // An obsolete disc is reported with its name substituted into the text and logged
                // as a warning. No module install or deletion takes place.
                KioskMessageBoxXL MsgBox = new KioskMessageBoxXL();
				MsgBox.TextColor = Color.White;
				MsgBox.LabelDatabaseKeys = "Common.OK";
				MsgBox.ButtonDatabaseKeys = "Common.SmallDone";
                MsgBox.MessageText = _mm.GetTextStringSubst("ProgressDialogInstallBorders.Failure.ObsoleteBorderCDFound", new string[] {borderName});
				MsgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                m_EventLogger.LogWarn("InstallBorders found Obsolete border - '{0}'", borderName);
				MsgBox.ShowDialog();
                MsgBox.Dispose();
				return;
			}
			
			// This is the master multihead install.
			if(Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.IsHost || Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.IsDPS)
			{
                // On a multihead host or DPS machine the whole install is handed to the multihead
                // view before any module install or deletion happens locally.
                m_EventLogger.LogInfo("Got us a host");
				MyController.NavigateToMultiHeadInstall();
				return;
			}
			
            //Do we have any modules
            DoModuleInstall(driveLetter, myAccessor);
			
			// Delete our contents
			try
			{
				// Deletion failures are only logged as warnings. The install continues with
				// whatever content remains.
				InstallBorderHelper helper = new InstallBorderHelper();
				helper.DeleteContentDeleteList(borderCDDirectory);

                LocalContentHelper localHelper = new LocalContentHelper();
                localHelper.DeleteContentDeleteList(borderCDDirectory);
			}
			catch(Exception ex)
			{
                m_EventLogger.LogWarn("InstallBorderHelper DeleteContentDeleteList had a problem - " + ex.Message);
			}

            // Set to true when either install path reports success, and gates the post-install
            // actions and the completion message.
            bool installedBorderContent = false;

            //Is this the Border Content Style
			if (myAccessor.IsBorderContentStyleCD(borderCDDirectory))
            {
                // This takes the iSuccess result of DoBorderContentInstall, which stays true even
                // when the install finished with errors.
                installedBorderContent = DoBorderContentInstall();					
            }

            //Is this the Border OldStyle Style
			if (myAccessor.IsBorderOldStyleCD(borderCDDirectory))
            {
                // A disc that reports both styles runs both installs. A dialog result of OK sets
                // the flag, but any other result leaves it as the content install set it.
                ProgressDialogInstallBordersXL progressDialogInstallBorders = new ProgressDialogInstallBordersXL();
                DialogResult result = progressDialogInstallBorders.ShowDialog();
                if (result == DialogResult.OK)
                {
                    installedBorderContent = true;
                }
            }
            
            //let's finish up
            if (installedBorderContent == true)
            {
                // Runs only when something installed. Otherwise the view stays put, and
                // DoBorderContentInstall has already shown its own failure message.
                myAccessor.ExecutePostBorderInstallActions(borderName);
                
                KioskMessageBoxXL MsgBox = new KioskMessageBoxXL();
                MsgBox.TextColor = Color.White;
                MsgBox.LabelDatabaseKeys = "Common.OK";
                MsgBox.ButtonDatabaseKeys = "Common.SmallDone";
                MsgBox.MessageDatabaseKey = "FormInstallBorders.InstallAllBordersFinished";
                MsgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                MsgBox.ShowDialog();
                MsgBox.Dispose();

                // Navigates to the install-all view only after the user has closed the completion
                // message.
                MyController.NavigateToAllInstall();
            }
        }

        /// <summary>
        /// Selective flow. It shares the disc, obsolete, module and deletion steps with the
        /// install-all flow, but has no multihead hand-off and installs content only for the
        /// current language.
        /// </summary>
        private void selectInstallBtn_Click(object sender, System.EventArgs e)
        {
            BorderCDAccessor myAccessor = new BorderCDAccessor();
			//This file checks for the existance of PlatformVer.txt and reads from the top most line not including cdborders.
			string driveLetter = myAccessor.FindBorderDriveLetter();
			// Despite its name, this holds the success result of the content install and gates the
			// post-install actions.
			bool showErrorIfPartialLoad = false;

			//Make sure border cd is present
			if(driveLetter == null)
			{
                KioskMessageBoxXL MsgBox = new KioskMessageBoxXL();
				MsgBox.TextColor = Color.White;
				MsgBox.LabelDatabaseKeys = "Common.OK";
				MsgBox.ButtonDatabaseKeys = "Common.SmallDone";
				MsgBox.MessageDatabaseKey = "ProgressDialogInstallBorders.Failure.NoBorderCDFound";
				MsgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
				MsgBox.ShowDialog();
                MsgBox.Dispose();
				return;
			}
            
			// Found a border CD - continue.
			string borderCDDirectory = driveLetter;
			string borderName = myAccessor.FindBorderName(borderCDDirectory, true);

			//Check Obsolete
			if(myAccessor.IsBorderObsolete(borderName))
			{
                KioskMessageBoxXL MsgBox = new KioskMessageBoxXL();
				MsgBox.TextColor = Color.White;
				MsgBox.LabelDatabaseKeys = "Common.OK";
				MsgBox.ButtonDatabaseKeys = "Common.SmallDone";
                MsgBox.MessageText = _mm.GetTextStringSubst("ProgressDialogInstallBorders.Failure.ObsoleteBorderCDFound", new string[] {borderName});
                MsgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                m_EventLogger.LogWarn("InstallBorders found Obsolete border - '{0}'", borderName);
				MsgBox.ShowDialog();
                MsgBox.Dispose();
				return;
			}
			
			
			// Let's install
            {
				// First do Module stuff if any
                DoModuleInstall(driveLetter, myAccessor);
				
				// Delete our contents
				try
				{
					InstallBorderHelper helper = new InstallBorderHelper();
                    helper.DeleteContentDeleteList(borderCDDirectory);
                    
                    LocalContentHelper localHelper = new LocalContentHelper();
                    localHelper.DeleteContentDeleteList(borderCDDirectory);
				}
				catch(Exception ex)
				{
					m_EventLogger.LogWarn("InstallBorderHelper DeleteContentDeleteList had a problem - " + ex.Message);
				}
				
                //Is this the Border Content Style
				if (myAccessor.IsBorderContentStyleCD(borderCDDirectory))
                {
                    // Languages.Current limits the local content install to the active language.
                    showErrorIfPartialLoad = DoBorderContentInstall(Languages.Current);					
                }

				// Post-install actions run here, before the old-style branch, and only when the
				// content install did not fail.
				if (showErrorIfPartialLoad)
				{
					myAccessor.ExecutePostBorderInstallActions(borderName);
                }

                //Is this the Border OldStyle Style
				if (myAccessor.IsBorderOldStyleCD(borderCDDirectory))
                {
                    // Old-style discs use the get-borders dialog. An Abort result keeps the user
                    // on this view, and any other result opens the selection view.
                    ProgressDialogGetCDBordersXL progressDialogInstallBorders = new ProgressDialogGetCDBordersXL();
                    DialogResult result = progressDialogInstallBorders.ShowDialog();
                    if (result == DialogResult.Abort)
                    {
                        return;
                    }
                    MyController.NavigateToSelectInstall();
                    return;
                }

                // Content-style or unrecognized discs end on the install-all view, whether or not
                // the content install succeeded.
                MyController.NavigateToAllInstall();
                return;
            }
        }

        /// <summary>
        /// Installs a module schedule only when the module data file sits at the root of the disc.
        /// Any exception is logged and swallowed, so the caller continues with deletion and content
        /// install.
        /// </summary>
        private void DoModuleInstall(string driveLetter, BorderCDAccessor installLoc)
        {
            //Do we have any modules
            try
            {
                // A null or empty drive letter skips the module step silently.
                if (!string.IsNullOrEmpty(driveLetter))
                {
                    if (File.Exists(Path.Combine(driveLetter, SharedModuleStatics.MODULE_DATA_FILE_NAME)))
                    {
                        using (PleaseWaitDialogXL findImageSortCDDialog = new PleaseWaitDialogXL())
                        {
                            // The wait dialog is shown modelessly and forced to repaint with
                            // Update, because the copy and install calls that follow block the UI
                            // thread.
                            findImageSortCDDialog.Visible = true;
                            findImageSortCDDialog.BringToFront();
                            findImageSortCDDialog.SetLabelText("FormInstallModules.PleaseWaitInstallingModuleSchedule");
                            findImageSortCDDialog.Update();

                            // Module files are staged in a fixed temporary folder under the
                            // module-auto-installer path before the schedule is installed from
                            // there.
                            string tempCopyDir = PathAccessor.GetPath("module-auto-installer") + @"\" + BorderModuleHelp.TEMP_INSTALL_DIR_NAME;

                            // moves module files to local machine
                            BorderModuleHelp.Me.CopyModuleFiles(driveLetter, tempCopyDir, true);

                            // makes sure module is in the correct INSTALLED_MODULES directory
                            ModuleHelper.Instance.InstallASchedule(
                                tempCopyDir, installLoc.FindBorderName(driveLetter));

                            // The dialog is hidden on normal completion. If an exception occurs,
                            // the using block disposes it instead.
                            findImageSortCDDialog.Visible = false;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_EventLogger.LogErr("Border schedule exists but exception trying to install the module. " + ex.ToString());
            }
        }

        /// <summary>
        /// Passes a null language to DoInstall. This overload is used by the install-all flow.
        /// </summary>
        private bool DoBorderContentInstall()
        {
            return DoBorderContentInstall(null);
        }

        /// <summary>
        /// Returns false only for Failed or unrecognized error codes. FinishedWithErrors still
        /// returns true after its message is shown. Exceptions other than
        /// LocalContentManagerException are not caught and propagate to the button handler.
        /// </summary>
        private bool DoBorderContentInstall(String lang)
        {
            bool iSuccess = true;

            using (PleaseWaitDialogXL findImageSortCDDialog = new PleaseWaitDialogXL())
            {
                findImageSortCDDialog.Visible = true;
                findImageSortCDDialog.BringToFront();
                findImageSortCDDialog.SetLabelText(_mm.GetTextString("ProgressDialogInstallBorders.InstallAllBordersFromCD") + " " + _mm.GetTextString("ProgressDialogInstallBorders.PleaseWait"));
                findImageSortCDDialog.Update();

                // Decides whether the message box is shown at the end. A clean DoInstall clears
                // it, so success shows nothing here.
                bool errorFlag = true;
                using (KioskMessageBoxXL MsgBox = new KioskMessageBoxXL())
                {
                    MsgBox.TextColor = Color.White;
                    MsgBox.LabelDatabaseKeys = "Common.OK";
                    MsgBox.ButtonDatabaseKeys = "Common.SmallDone";
                    MsgBox.MessageDatabaseKey = "FormInstallBorders.InstallAllBordersFinished";
                    MsgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";

                    MsgBox.MessageDatabaseKey = "FormInstallBorders.InstallAllBordersFinished";

                    // Everything seems OK, let's install the border from Content
                    try
                    {
                        LocalContentHelper localHelper = new LocalContentHelper();
                        localHelper.DoInstall(lang);
                        errorFlag = false;
                    }
                    catch (LocalContentManagerException ex)
                    {
                        m_EventLogger.LogEvent(EventSeverity.Error, "BorderContentInstall through LocalContentManger created error : " + ex.Message);
                        // None counts as success with no message. FinishedWithErrors shows a
                        // warning but keeps iSuccess true. Failed and any unknown code set
                        // iSuccess to false, and an unknown code shows the no-disc message.
                        switch (ex.ErrorCode)
                        {
                            case LocalContentManagerError.None:
                                errorFlag = false;
                                break;
                            case LocalContentManagerError.FinishedWithErrors:
                                errorFlag = true;
                                MsgBox.MessageDatabaseKey = "ProgressDialogInstallBorders.Failure.FinishedWithError";
                                break;
                            case LocalContentManagerError.Failed:
                                errorFlag = true;
                                iSuccess = false;
                                MsgBox.MessageDatabaseKey = "FormInstallCatalog.InstallNoSuccessful";
                                break;
                            default:
                                m_EventLogger.LogErr("LocalContentHelper received with UNKNOWN error.");
                                errorFlag = true;
                                iSuccess = false;
                                MsgBox.MessageDatabaseKey = "ProgressDialogInstallBorders.Failure.NoBorderCDFound";
                                break;
                        }
                    }

                    // Records the border only when the install did not fail, which includes the
                    // finished-with-errors case.
                    if (iSuccess == true)
                    {
                        BorderCDAccessor myAccessor = new BorderCDAccessor();

                        //Add border name to platform version file
                        string driveLetter = myAccessor.FindBorderDriveLetter();
                        string borderName = myAccessor.FindBorderName(driveLetter, true);
                        string PlatformVersionFileName = @"{config}\PlatformVer.txt";
                        // An empty border name skips the version-file append, but the manifest
                        // call below still runs with that name.
                        if (borderName.Equals("") == false)
                        {
                            string platPath = PathAccessor.Qualify(PlatformVersionFileName);
                            // The version file is appended to only if it already exists; it is
                            // never created here.
                            if (File.Exists(platPath))
                            {
                                // Resetting the attributes to Normal clears flags such as
                                // read-only, so AppendText can open the file for writing.
                                File.SetAttributes(platPath, FileAttributes.Normal);
                                using (StreamWriter sw = File.AppendText(platPath))
                                {
                                    sw.WriteLine(borderName);
                                    sw.Close();
                                }
                            }
                        }

                        // Also Add the border to the border manifest
                        InstallBorderObject borderObject = new InstallBorderObject();
                        // The border name is passed as both the first and third argument, together
                        // with the "REMOVEABLE" tag.
                        borderObject.AddBorderCDToManifest(borderName, "REMOVEABLE", borderName);
                    }

                    // The wait dialog is hidden before any message box appears, so it cannot cover
                    // the message.
                    findImageSortCDDialog.Visible = false;

                    // The message box is shown only on an error path. Its text is whichever key
                    // the catch block chose.
                    if (errorFlag == true)
                    {
                        MsgBox.ShowDialog();
                    }
                }
            }
            return iSuccess;
        }

        #endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.instalAllBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.selectInstallBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.installAllLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.selectInstallLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // instalAllBtn
            // 
            this.instalAllBtn.DatabaseKey = "Setup.BordersInstallAll";
            this.instalAllBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Oriflamme17;
            this.instalAllBtn.Hilighted = false;
            this.instalAllBtn.IdentifierForControl = null;
            this.instalAllBtn.Location = new System.Drawing.Point(860, 259);
            this.instalAllBtn.Name = "instalAllBtn";
            this.instalAllBtn.SecureLogging = false;
            this.instalAllBtn.Size = new System.Drawing.Size(128, 128);
            this.instalAllBtn.StaticContentControl = true;
            this.instalAllBtn.TabIndex = 9;
            this.instalAllBtn.Text = "instalAllBtn";
            this.instalAllBtn.TextAlignLocked = false;
            this.instalAllBtn.TextColorKey = null;
            this.instalAllBtn.TextDatabaseKey = null;
            this.instalAllBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Oriflamme17;
            this.instalAllBtn.TextMargin = 0;
            this.instalAllBtn.TextOpacity = ((byte)(255));
            this.instalAllBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.instalAllBtn.TextUseParentText = false;
            this.instalAllBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.instalAllBtn.Click += new System.EventHandler(this.instalAllBtn_Click);
            // 
            // selectInstallBtn
            // 
            this.selectInstallBtn.DatabaseKey = "Setup.BordersSelect";
            this.selectInstallBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Oriflamme17;
            this.selectInstallBtn.Hilighted = false;
            this.selectInstallBtn.IdentifierForControl = null;
            this.selectInstallBtn.Location = new System.Drawing.Point(860, 457);
            this.selectInstallBtn.Name = "selectInstallBtn";
            this.selectInstallBtn.SecureLogging = false;
            this.selectInstallBtn.Size = new System.Drawing.Size(128, 128);
            this.selectInstallBtn.StaticContentControl = true;
            this.selectInstallBtn.TabIndex = 10;
            this.selectInstallBtn.Text = "selectInstallBtn";
            this.selectInstallBtn.TextAlignLocked = false;
            this.selectInstallBtn.TextColorKey = null;
            this.selectInstallBtn.TextDatabaseKey = null;
            this.selectInstallBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Oriflamme17;
            this.selectInstallBtn.TextMargin = 0;
            this.selectInstallBtn.TextOpacity = ((byte)(255));
            this.selectInstallBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.selectInstallBtn.TextUseParentText = false;
            this.selectInstallBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.selectInstallBtn.Click += new System.EventHandler(this.selectInstallBtn_Click);
            // 
            // installAllLabel
            // 
            this.installAllLabel.DatabaseKey = "FormInstallBorders.InstallAllBordersLabel";
            this.installAllLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.installAllLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Zenith22;
            this.installAllLabel.ForeColor = System.Drawing.Color.White;
            this.installAllLabel.IdentifierForControl = null;
            this.installAllLabel.Location = new System.Drawing.Point(832, 392);
            this.installAllLabel.Name = "installAllLabel";
            this.installAllLabel.Size = new System.Drawing.Size(184, 60);
            this.installAllLabel.StaticContentControl = true;
            this.installAllLabel.TabIndex = 0;
            this.installAllLabel.Text = "BORDER_INSTALL_ALL_MSG";
            this.installAllLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.installAllLabel.TextAlignLocked = false;
            this.installAllLabel.TextColorKey = "Dialog.ButtonText";
            this.installAllLabel.TextDatabaseKey = "FormInstallBorders.InstallAllBordersLabel";
            this.installAllLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Zenith22;
            this.installAllLabel.TextMargin = 0;
            this.installAllLabel.TextOpacity = ((byte)(255));
            this.installAllLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.installAllLabel.TextUseParentText = true;
            this.installAllLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // selectInstallLabel
            // 
            this.selectInstallLabel.DatabaseKey = "FormInstallBorders.SelectBordersToInstallLabel";
            this.selectInstallLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.selectInstallLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Zenith22;
            this.selectInstallLabel.ForeColor = System.Drawing.Color.White;
            this.selectInstallLabel.IdentifierForControl = null;
            this.selectInstallLabel.Location = new System.Drawing.Point(832, 592);
            this.selectInstallLabel.Name = "selectInstallLabel";
            this.selectInstallLabel.Size = new System.Drawing.Size(184, 60);
            this.selectInstallLabel.StaticContentControl = true;
            this.selectInstallLabel.TabIndex = 0;
            this.selectInstallLabel.Text = "BORDER_INSTALL_SELECTIVE_MSG";
            this.selectInstallLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.selectInstallLabel.TextAlignLocked = false;
            this.selectInstallLabel.TextColorKey = "Dialog.ButtonText";
            this.selectInstallLabel.TextDatabaseKey = "FormInstallBorders.SelectBordersToInstallLabel";
            this.selectInstallLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Zenith22;
            this.selectInstallLabel.TextMargin = 0;
            this.selectInstallLabel.TextOpacity = ((byte)(255));
            this.selectInstallLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.selectInstallLabel.TextUseParentText = true;
            this.selectInstallLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormInstallBordersXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.selectInstallLabel);
            this.Controls.Add(this.selectInstallBtn);
            this.Controls.Add(this.installAllLabel);
            this.Controls.Add(this.instalAllBtn);
            this.MessageTextKey = "FormInstallBorders.Message";
            this.Name = "FormInstallBordersXL";
            this.Text = "FormSetupBorderInstallNav";
            this.Controls.SetChildIndex(this.instalAllBtn, 0);
            this.Controls.SetChildIndex(this.installAllLabel, 0);
            this.Controls.SetChildIndex(this.selectInstallBtn, 0);
            this.Controls.SetChildIndex(this.selectInstallLabel, 0);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Indicates if previous button should be visible
        /// </summary>
        public override Boolean PreviousVisible
        {
            // The Previous button is always shown on this view.
            get { return true; }
        }

        /// <summary>
        /// Indicates if start over button should be visible
        /// </summary>
        public override Boolean StartOverVisible
        {
            // The Start Over button is always shown on this view.
            get { return true; }
        }

        /// <summary>
        /// Handle state when clicking previous
        /// </summary>
        public override string PreviousBtnKey
        {
            get { return "Navigate.Previous"; }
        }

        /// <summary>
        /// Handle state when clicking start over
        /// </summary>
        public override string StartOverBtnKey
        {
            get { return "Navigate.StartOver"; }
        }

        /// <summary>
        /// Ensure it's okay to start over
        /// </summary>
        /// <returns></returns>
        protected override Boolean VerifyStartOver()
        {
            // Start over is never blocked on this view.
            return true;
        }

        /// <summary>
        /// Do what's appropriate on timeout for this view
        /// </summary>
        public override void HandleTimeout()
        {
        }

        /// <summary>
        /// Handles Previous requests for the view
        /// </summary>
        public override void HandlePrevious()
        {
            // Stops the Flash movie before leaving, and only if a viewer was ever created.
            if (flashViewer != null)
            {
                flashViewer.StopPlay();
            }
            // Navigation itself is delegated to the base form.
            base.HandlePrevious();
        }

		/// <summary>
        /// Handles StartOver requests for the view
        /// </summary>
        /// <returns>Indicates state of whether to stack the startover or not</returns>
        public override Boolean HandleStartOver()
        {
            // Stops playback the same way as HandlePrevious before the base class decides the
            // start-over result.
            if (flashViewer != null)
            {
                flashViewer.StopPlay();
            }
            return base.HandleStartOver();
        }

        /// <summary>
        /// Returns null when the view's controller does not implement this interface, and every
        /// navigation call in the handlers goes through it.
        /// </summary>
        private FormInstallBorders.IController MyController
        {
            get { return Controller as FormInstallBorders.IController; }
        }
    }

    #region ProgressDialogInstallBorders classes

    /// <summary>
    /// form for reporting progress
    /// of border content installation
    /// </summary>
    public class ProgressDialogInstallCDBordersXL : ProgressDialogInstallBordersXL
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ProgressDialogInstallCDBordersXL()
        {
        }

        /// <summary>
        /// MyController readonly type IDialogProgressController
        /// </summary>
        public override Velneto.PM.CommonForms.IDialogProgressController MyController
        {
            get
            {
                // The controller is created on first access and cached in the myController field,
                // so this dialog uses a single instance.
                if (myController == null)
                    myController = new ProgressDialogInstallCDBordersController(this as IDialogProgress);
                return myController;
            }
        }
    }

    /// <summary>
    /// form for reporting progress
    /// of border content installation
    /// </summary>
    public class ProgressDialogGetCDBordersXL : ProgressDialogInstallBordersXL
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ProgressDialogGetCDBordersXL()
        {
        }

        /// <summary>
        /// MyController readonly type IDialogProgressController
        /// </summary>
        public override Velneto.PM.CommonForms.IDialogProgressController MyController
        {
            get
            {
                // The controller is created lazily and cached in the same way, but this class uses
                // the get-borders controller.
                if (myController == null)
                    myController = new ProgressDialogGetCDBordersController(this as IDialogProgress);
                return myController;
            }
        }
    }

    #endregion
}
