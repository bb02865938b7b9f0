/*
 * Runs the kiosk screen that shows services being launched at startup, and then, if any launch
 * failed, the list of results. Activation asks the controller to initialize and begin startup,
 * then listens for its events. Each ServicesListChanged event adds a row and moves the progress
 * bar. Each ServicesModuleDone event queues the next module, and ServicesLaunchDone either moves
 * on or shows the results. Constructor attributes from the navigator pick the button text keys,
 * the actions and the list filter, and the Start Over and Previous buttons become continue and
 * diagnostics buttons that are visible only while results are shown.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.MainScreen
{
	/// <summary>
	/// Every controller event arrives through a handler that re-invokes itself on the UI thread
	/// before it touches any control.
	/// </summary>
	public class FormStartupServices : Microsoft.ApplicationBlocks.UIProcess.KioskFormBase, IKioskViewTransition
	{
		/// <summary>
		/// Stays empty unless the navigator supplies ContinueAction, and is passed unchanged to
		/// ContinueButtonClicked.
		/// </summary>
		private string _continueAction = "";
		private string _diagAction = "";
		/// <summary>
		/// Cleared only by ShowFailuresOnly="true"; when false, successful services get no row but
		/// still move the progress bar.
		/// </summary>
		private bool _showAll = true;
		private bool _showStatus = true;
		private string _continueLabelKey = "FormStartupServices.Continue";
		private string _continueButtonKey = "FormStartupServices.Exit2OS";
		private string _diagnosticsLabelKey = "FormStartupServices.SaveDiagLabel";
		private string _diagnosticsButtonKey = "FormStartupServices.DiagSnapshot";
		private System.Windows.Forms.ProgressBar progressBar;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private ImageBox progressPanel;
        private TransparentLabel progressLabel;
        private TransparentLabel resultsLabel;
        private System.Windows.Forms.ListView servicesListView;
        private System.Windows.Forms.ColumnHeader column1;
        /// <summary>
        /// Set by any failed service and reset only on a successful Initialize in
        /// KioskViewActivated, so one failure is enough to show the results.
        /// </summary>
        private bool _launchFailure = false;
        private int _diagLabelTouches = 0;
        private ImageBox widePlatform;
        private TransparentLabel labelEULA;
        /// <summary>
        /// Mirrors the last ShowResults call and is the only input to StartOverVisible and
        /// PreviousVisible.
        /// </summary>
        private bool _showingResults = false;

		/// <summary>
		/// The form's controller must implement this, since MyController casts base.Controller to
		/// it. Initialize is called before the events are wired and before BeginStartup.
		/// </summary>
		public interface IController
		{
			bool Initialize(bool showStatus);
			void BeginStartup();
			event ServicesListChangedHandler ServicesListChanged;
			ArrayList ServicesList {get;}
			event System.EventHandler ServicesLaunchDone;
			event System.EventHandler ServicesModuleDone;
			void ContinueButtonClicked(string action);
			bool DiagnosticsButtonClicked(string action);
			void StartupNextModule();
		}

		/// <summary>
		/// Each navigator attribute is applied only when it is present and not empty; otherwise the
		/// field keeps its default.
		/// </summary>
		public FormStartupServices(Microsoft.ApplicationBlocks.UIProcess.ViewSettings settings) 
			: base(settings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            base.ButtonPlatformVisible = false;

            ShowResults(false);
            ShowProgress(true);

            // The single column is made as wide as the list so that the row text uses the full
            // width; servicesListView_SizeChanged keeps it that way.
            servicesListView.Columns[0].Width = servicesListView.Width;
            servicesListView.Columns[0].Text = MediaSupport.Instance.GetTextString("FormStartupServices.ServiceStatus");
            servicesListView.BackColor = MediaSupport.Instance.GetColor("FormStartupServices.ErrorListBG", servicesListView.BackColor);

            GuiUtils.SetProgressBarColors(this.progressBar,
                MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White),
                MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue));

			string targetPage = settings.Navigator.GetAttribute("ContinueAction", "");
			if(targetPage != null && targetPage.Length > 0) {
				this._continueAction = targetPage;
			}

			targetPage = settings.Navigator.GetAttribute("ContinueLabelKey", "");
			if(targetPage != null && targetPage.Length > 0) {
				this._continueLabelKey = targetPage;
			}

			targetPage = settings.Navigator.GetAttribute("ContinueButtonKey", "");
			if(targetPage != null && targetPage.Length > 0) {
				this._continueButtonKey = targetPage;
			}

			targetPage = settings.Navigator.GetAttribute("DiagnosticAction", "");
			if(targetPage != null && targetPage.Length > 0) {
				this._diagAction = targetPage;
			}

			targetPage = settings.Navigator.GetAttribute("DiagnosticButtonKey", "");
			if(targetPage != null && targetPage.Length > 0) {
				this._diagnosticsButtonKey = targetPage;
			}

			targetPage = settings.Navigator.GetAttribute("DiagnosticLabelKey", "");
			if(targetPage != null && targetPage.Length > 0) {
				this._diagnosticsLabelKey = targetPage;
			}

			// Equals compares case-sensitively, so only exactly "false" removes the border;
			// "False" leaves the FixedSingle border from the designer.
			targetPage = settings.Navigator.GetAttribute("StatusListHeaderVisible", "");
			if(targetPage != null && targetPage.Length > 0) {
				if(targetPage.Equals("false"))
                    this.servicesListView.BorderStyle = BorderStyle.None;
			}

			targetPage = settings.Navigator.GetAttribute("ShowFailuresOnly", "");
			if(targetPage != null && targetPage.Length > 0) {
				// For example, ShowFailuresOnly="True" fails this match and every service is still
				// listed.
				if(targetPage.Equals("true"))
					this._showAll = false;
			}

			targetPage = settings.Navigator.GetAttribute("ShowModuleStatus", "");
			if(targetPage != null && targetPage.Length > 0) {
				if(targetPage.Equals("false"))
					this._showStatus = false;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The removals build new delegates, which is enough because delegate equality
				// compares the target and the method.
				this.MyController.ServicesListChanged -= new ServicesListChangedHandler(MyController_ServicesListChanged);
				this.MyController.ServicesLaunchDone -= new System.EventHandler(MyController_ServiceLaunchDone);
				this.MyController.ServicesModuleDone -= new System.EventHandler(MyController_ServicesModuleDone);
				this.progressBar.Dispose();
				if (this.components != null) 
				{
					this.components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.progressPanel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.progressLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.resultsLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.servicesListView = new System.Windows.Forms.ListView();
            this.column1 = new System.Windows.Forms.ColumnHeader();
            this.widePlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.labelEULA = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(208, 394);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(609, 52);
            this.progressBar.TabIndex = 5;
            // 
            // progressPanel
            // 
            this.progressPanel.DatabaseKey = "FormStartupServices.ProgressPlatform";
            this.progressPanel.Location = new System.Drawing.Point(129, 293);
            this.progressPanel.Name = "progressPanel";
            this.progressPanel.Size = new System.Drawing.Size(767, 217);
            this.progressPanel.TabIndex = 8;
            // 
            // progressLabel
            // 
            this.progressLabel.DatabaseKey = "FormStartupServices.PleaseWait";
            this.progressLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.progressLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Major;
            this.progressLabel.ForeColor = System.Drawing.Color.White;
            this.progressLabel.IdentifierForControl = null;
            this.progressLabel.Location = new System.Drawing.Point(169, 320);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(688, 64);
            this.progressLabel.StaticContentControl = true;
            this.progressLabel.TabIndex = 9;
            this.progressLabel.Text = "transparentLabel1";
            this.progressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.progressLabel.TextAlignLocked = false;
            this.progressLabel.TextColorKey = null;
            this.progressLabel.TextDatabaseKey = "FormStartupServices.PleaseWait";
            this.progressLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Major;
            this.progressLabel.TextMargin = 0;
            this.progressLabel.TextOpacity = ((byte)(255));
            this.progressLabel.TextTrimming = System.Drawing.StringTrimming.None;
            this.progressLabel.TextUseParentText = true;
            this.progressLabel.Trimming = System.Drawing.StringTrimming.None;
            // 
            // resultsLabel
            // 
            this.resultsLabel.DatabaseKey = "FormStartupServices.ServiceFailureMessage";
            this.resultsLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.resultsLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Major;
            this.resultsLabel.ForeColor = System.Drawing.Color.White;
            this.resultsLabel.IdentifierForControl = null;
            this.resultsLabel.Location = new System.Drawing.Point(80, 88);
            this.resultsLabel.Name = "resultsLabel";
            this.resultsLabel.Size = new System.Drawing.Size(668, 104);
            this.resultsLabel.StaticContentControl = true;
            this.resultsLabel.TabIndex = 10;
            this.resultsLabel.Text = "transparentLabel1";
            this.resultsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.resultsLabel.TextAlignLocked = false;
            this.resultsLabel.TextColorKey = "";
            this.resultsLabel.TextDatabaseKey = "FormStartupServices.ServiceFailureMessage";
            this.resultsLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Major;
            this.resultsLabel.TextMargin = 0;
            this.resultsLabel.TextOpacity = ((byte)(255));
            this.resultsLabel.TextTrimming = System.Drawing.StringTrimming.None;
            this.resultsLabel.TextUseParentText = true;
            this.resultsLabel.Trimming = System.Drawing.StringTrimming.None;
            this.resultsLabel.Click += new System.EventHandler(this.transparentLabel1_Click);
            // 
            // servicesListView
            // 
            this.servicesListView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(44)))), ((int)(((byte)(106)))));
            this.servicesListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.servicesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.column1});
            this.servicesListView.Font = new System.Drawing.Font("Courier New", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.servicesListView.ForeColor = System.Drawing.Color.White;
            this.servicesListView.FullRowSelect = true;
            this.servicesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.servicesListView.HideSelection = false;
            this.servicesListView.Location = new System.Drawing.Point(80, 200);
            this.servicesListView.MultiSelect = false;
            this.servicesListView.Name = "servicesListView";
            this.servicesListView.Size = new System.Drawing.Size(664, 480);
            this.servicesListView.TabIndex = 11;
            this.servicesListView.UseCompatibleStateImageBehavior = false;
            this.servicesListView.View = System.Windows.Forms.View.Details;
            this.servicesListView.SizeChanged += new System.EventHandler(this.servicesListView_SizeChanged);
            // 
            // column1
            // 
            this.column1.Text = "Service StatuS";
            this.column1.Width = 416;
            // 
            // widePlatform
            // 
            this.widePlatform.DatabaseKey = "Common.WidePlatform";
            this.widePlatform.Location = new System.Drawing.Point(5, 82);
            this.widePlatform.Name = "widePlatform";
            this.widePlatform.Size = new System.Drawing.Size(818, 677);
            this.widePlatform.TabIndex = 12;
            // 
            // labelEULA
            // 
            this.labelEULA.DatabaseKey = "MarketingMessage.EULA";
            this.labelEULA.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.labelEULA.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Legal;
            this.labelEULA.ForeColor = System.Drawing.Color.White;
            this.labelEULA.IdentifierForControl = null;
            this.labelEULA.Location = new System.Drawing.Point(129, 635);
            this.labelEULA.Name = "labelEULA";
            this.labelEULA.Size = new System.Drawing.Size(859, 124);
            this.labelEULA.StaticContentControl = true;
            this.labelEULA.TabIndex = 13;
            this.labelEULA.Text = "transparentLabel1";
            this.labelEULA.TextAlignLocked = false;
            this.labelEULA.TextColorKey = "";
            this.labelEULA.TextDatabaseKey = "MarketingMessage.EULA";
            this.labelEULA.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Legal;
            this.labelEULA.TextMargin = 0;
            this.labelEULA.TextOpacity = ((byte)(255));
            this.labelEULA.TextTrimming = System.Drawing.StringTrimming.None;
            this.labelEULA.TextUseParentText = true;
            this.labelEULA.Trimming = System.Drawing.StringTrimming.None;
            // 
            // FormStartupServices
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.labelEULA);
            this.Controls.Add(this.servicesListView);
            this.Controls.Add(this.resultsLabel);
            this.Controls.Add(this.widePlatform);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.progressLabel);
            this.Controls.Add(this.progressPanel);
            this.MessageText = "";
            this.MessageTextKey = "ICE_HEALTH_CHECKS_MSG";
            this.Name = "FormStartupServices";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormStartupServices";
            this.Controls.SetChildIndex(this.progressPanel, 0);
            this.Controls.SetChildIndex(this.progressLabel, 0);
            this.Controls.SetChildIndex(this.progressBar, 0);
            this.Controls.SetChildIndex(this.widePlatform, 0);
            this.Controls.SetChildIndex(this.resultsLabel, 0);
            this.Controls.SetChildIndex(this.servicesListView, 0);
            this.Controls.SetChildIndex(this.labelEULA, 0);
            this.ResumeLayout(false);
        }
		#endregion

		/// <summary>
		/// Throws InvalidCastException on use if the controller does not implement IController.
		/// </summary>
		private IController MyController
		{
			get 
			{
				return (IController)base.Controller;
			}
		}

		/// <summary>
		/// Called on each activation of the view; it resets the failure flag and the progress bar
		/// before startup begins.
		/// </summary>
		public void KioskViewActivated() 
		{
			if (this.MyController.Initialize(this._showStatus)) 
			{
                _launchFailure = false;
                progressBar.Value = 0;

                ShowProgress(true);
                ShowResults(false);

				// Each handler is removed before it is added, so repeated activations leave
				// exactly one subscription and no row is added twice.
				this.MyController.ServicesListChanged -= new ServicesListChangedHandler(MyController_ServicesListChanged);
				this.MyController.ServicesLaunchDone -= new System.EventHandler(MyController_ServiceLaunchDone);
				this.MyController.ServicesModuleDone -= new System.EventHandler(MyController_ServicesModuleDone);
				this.MyController.ServicesListChanged += new ServicesListChangedHandler(MyController_ServicesListChanged);
				this.MyController.ServicesLaunchDone += new System.EventHandler(MyController_ServiceLaunchDone);
				this.MyController.ServicesModuleDone += new System.EventHandler(MyController_ServicesModuleDone);
				this.MyController.BeginStartup();
                PlayAudio();

			} 
			else 
			{
				// When Initialize returns false, no startup runs and the completion path decides
				// at once, using _launchFailure as it stands.
				MyController_ServiceLaunchDone(this, null);
			}
		}

        /// <summary>
        /// Enables or disables the controls for embedded processing.
        /// </summary>
        /// <param name="show"></param>
        private void ShowProgress(bool show)
        {
            // The instruction key is set only when showing; hiding the progress controls leaves
            // the current message key in place.
            if (show)
            {
                this.MessageTextKey = "FormStartupServices.StartupInstructions";
            }

            this.progressPanel.Visible = show;
            this.progressBar.Visible = show;
            this.progressLabel.Visible = show;
            this.ConfigureContainerGuiElements();
        }

        private void ShowResults(bool show)
        {
            if (show)
            {
                this.MessageTextKey = "FormStartupServices.ErrorInstructions";
            }



            this._showingResults = show;
            this.resultsLabel.Visible = show;
            this.servicesListView.Visible = show;
            if (show)
            {
                // Raised to the top of the z-order so that the label and list draw over the wide
                // platform image shown with them.
                this.resultsLabel.BringToFront();
                this.servicesListView.BringToFront();
            }

            this.widePlatform.Visible = show;
            // The EULA label and the results view swap: it is hidden exactly while results are
            // shown.
            this.labelEULA.Visible = !show;
            this.ConfigureContainerGuiElements();
        }

        #region Event Handlers
		private void MyController_ServicesListChanged(IServiceInfo si) 
		{
			if (this.InvokeRequired) 
			{
				ServicesListChangedHandler dlgt = new ServicesListChangedHandler(MyController_ServicesListChanged);
				this.Invoke(dlgt, new object[] {si});
				return;
			}

            // For example, with _showAll false a successful service adds no row, yet its
            // PercentDone is still applied below.
            if (this._showAll || !si.LaunchSuccessful)
            {
                Color fg;
                if (si.LaunchSuccessful)
                {
                    fg = MediaSupport.Instance.GetColor("FormStartupServices.ErrorListOKText", Color.Wheat);
                }
                else
                {
                    fg = MediaSupport.Instance.GetColor("FormStartupServices.ErrorListText", Color.Red);
                }

                ListViewItem item = new ListViewItem(new string[] {si.ToString()}, 
                    0,
                    fg,
                    MediaSupport.Instance.GetColor("FormStartupServices.ErrorListBG", this.servicesListView.BackColor), 
                    this.servicesListView.Font);
                this.servicesListView.Items.Add(item);   
            }


			int pct = si.PercentDone;
            // ProgressBar keeps its default 0 to 100 range here, so a PercentDone outside it
            // throws ArgumentOutOfRangeException on assignment.
            progressBar.Value = pct;

            if (!si.LaunchSuccessful)
            {
                this._launchFailure = true;
                // When RBM is enabled, an alert is written whose message joins "SVC_FAILED_", the
                // service text, "::" and the product version. Any exception is caught and ignored,
                // so the handler still returns normally.
                try
                {
                    if (Velneto.RetailPlatform.RBMSupport.RBMHelper.Enabled)
                    {
                        Velneto.RetailPlatform.RBMSupport.RBMHelper.WriteComponentAlertMsgFile(Velneto.RetailPlatform.RBMSupport.RBMHelper.GetRBMAlertSourceName("KPK_SYS"), "PM_ST10", "SVC_FAILED_" + si.ToString() + "::" + Velneto.PM.AppObjects.VersionService.ProductVersion, "");
                    }
                } catch (System.Exception)
                {
                    
                }
            }
		}

		private void MyController_ServiceLaunchDone(object sender, System.EventArgs e) 
		{
			if (this.InvokeRequired) 
			{
				System.EventHandler dlgt = new System.EventHandler(MyController_ServiceLaunchDone);
				this.Invoke(dlgt, new object[] {sender, e});
				return;
			}

            // Progress is always hidden first; a failure then shows the results and waits for a
            // button, otherwise HandleAction moves on at once.
            ShowProgress(false);
            if (_launchFailure)
            {
                _diagLabelTouches = 0;
                ShowResults(true);
            }
            else // No failure
            {
                HandleAction();
            }
		}

		/// <summary>
		/// The Start Over button acts as the continue button and sends the configured continue
		/// action; it returns true every time.
		/// </summary>
		public override bool HandleStartOver()
		{
			this.MyController.ContinueButtonClicked(_continueAction);
			return true;
		}
		#endregion

		#region EventHandlers
		private void transparentLabel1_Click(object sender, System.EventArgs e)
		{

		}
		#endregion

        private void servicesListView_SizeChanged(object sender, EventArgs e)
        {
            servicesListView.Columns[0].Width = servicesListView.Width;
        }

        /// <summary>
        /// The Previous button acts as the diagnostics button. A false result from the controller
        /// shows a modal alert, which is disposed after it closes.
        /// </summary>
        public override void HandlePrevious()
        {
            bool f = MyController.DiagnosticsButtonClicked(_diagAction);
            if (f)
            {
                return;
            }

            // notify error
            KioskMessageBox msgBox = new KioskMessageBox();
            msgBox.TextColor = MediaSupport.Instance.GetColor("Common.DialogText", Color.White);
            msgBox.LabelDatabaseKeys = "Common.OK";
            msgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            msgBox.MessageDatabaseKey = "FormSetupDiagnostics.ErrorLaunchingLogCreator";
            msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            msgBox.ShowDialog();
            msgBox.Dispose();
            msgBox = null;
        }

        public override string PreviousBtnKey
        {
            get
            {
                return _diagnosticsButtonKey;
            }
        }

        public override string PreviousTextKey
        {
            get
            {
                return _diagnosticsLabelKey;
            }
        }
        
        public override string StartOverBtnKey
        {
            get
            {
                return _continueButtonKey;
            }
        }

        public override string StartOverTextKey
        {
            get
            {
                return _continueLabelKey;
            }
        }

        /// <summary>
        /// The continue button shows only while the results view is on screen.
        /// </summary>
        public override bool StartOverVisible
        {
            get
            {
                return _showingResults;
            }
        }

        public override bool PreviousVisible
        {
            get
            {
                return _showingResults;
            }
        }
        public override bool QueueManagerButtonVisible
        {
            get {return false;}
        }
        public override bool QueueManagerButtonVisibleWhenIdle
        {
            get { return false; }
        }

        private void MyController_ServicesModuleDone(object sender, System.EventArgs e)
        {
            if (this.InvokeRequired)
            {
                System.EventHandler dlgt = new System.EventHandler(MyController_ServicesModuleDone);
                this.Invoke(dlgt, new object[] { sender, e });
                return;
            }

            // BeginInvoke posts StartNextModule to the message queue, so the next module starts
            // only after the current handler returns and not inside it.
            this.BeginInvoke(new System.EventHandler(StartNextModule), new object[] { sender, e });
        }

        private void StartNextModule(object sender, System.EventArgs e)
        {
            this.MyController.StartupNextModule();
        }
	}
}
