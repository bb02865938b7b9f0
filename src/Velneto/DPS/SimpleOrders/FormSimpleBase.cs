/*
 * A shared header for kiosk screens: a bar of task buttons (orders, alarms, setup, tools, ID
 * photo, order tracker) whose clicks become task switches on the form's controller. When the view
 * is activated or reactivated, it highlights the button for the current task and asks the alert
 * handler to check for alerts. It then repaints the alarm tab from a warning/fatal state held in
 * static fields and decides whether the ID photo and order tracker buttons show. The static state,
 * including the front-most form, is shared by every instance, so an indicator update made on one
 * form also applies to any other form when it next redraws.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Net2RetailServices;
using Velneto.DPS.AppObjects;
using Velneto.DPS.ManageOrders;
using Velneto.DPS.SimpleAlerts;
using Velneto.PM.AppObjects;

namespace Velneto.DPS.SimpleOrders
{
    /// <summary>
    /// This is a base form for all Forms in the Simple Orders application.
    /// It contains task buttons like Setup, Orders, Alarms, and Tools
    /// </summary>
	public class FormSimpleBase : KioskFormBase, IKioskViewTransition, IKioskViewTransition2, IKioskNavigationPanelSettings, IKioskVersionLabelSettings
	{
		#region Data

        protected DPSTask _task;    // Used by any derived class that needs to keep track of its task

        /// <summary>
        /// Set by ActivateView to the last form that ran it and returned by GetFrontMostForm;
        /// because it is static, every instance reads the same value, and it stays null until some
        /// form has been activated.
        /// </summary>
        private static FormSimpleBase _frontmostform;
        /// <summary>
        /// True only for the span of the Invalidate call in Languages_Changed, so code running
        /// inside that call can tell a language repaint from an ordinary one.
        /// </summary>
        protected bool _bLanguageChanged;
        /// <summary>
        /// Static like the visibility flag below, so both keep their values while the user moves
        /// between forms built on this base.
        /// </summary>
        private static bool _fatalerror;	// Is this an warning(false) or fatal error (true)?
        private static bool _alarmtabiconvisibleflag;	// Has the alarm tab icon been activated?

		private System.ComponentModel.IContainer components = null;

        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton btnSetup;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton btnOrders;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton btnSystemInfo;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton btnTools;
        private TransparentLabel VersionLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TextPictureBox SimpleBackgroundPanel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox logoVelneto;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblTools;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblSetup;
        protected ImageButton btnPassport;
        protected TransparentLabel lblPassport;
        protected ImageButton btnOrderTracker;
        protected TransparentLabel lblOrderTracker;

		#endregion

        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        public FormSimpleBase(ViewSettings viewSettings) : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Replaces the designer placeholder text with the product version and OS version
            // joined by two spaces.
            VersionLabel.Text = VersionService.ProductVersion + "  " + VersionService.OSVersion;
            
            // Listen for the language to change.
            Languages.Changed += new EventHandler(Languages_Changed);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public FormSimpleBase()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Does the same setup as the other constructor but uses the base class's parameterless
            // constructor instead of passing view settings.
            VersionLabel.Text = VersionService.ProductVersion + "  " + VersionService.OSVersion;

            // Listen for the language to change.
            Languages.Changed += new EventHandler(Languages_Changed);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the controller that is for this form, if any
        /// </summary>
        private FormDPSBase.IBaseController MyController
        {
            // A direct cast, so a controller of another type throws InvalidCastException here,
            // while a null controller passes the cast and fails at the caller's first member
            // access.
            get { return (FormDPSBase.IBaseController)Controller; }
        }
        #endregion

		#region Methods

        #region IKioskViewTransition implementations

        /// <summary>
        /// This function is called every time the active form should be the current view. 
        /// </summary>
        public virtual void KioskViewActivated()
        {
            // The header is brought up to date before the container background is changed.
            ActivateView();

            // Form.ActiveForm is the application's active top-level window; the background key is
            // set only when that window is a KioskFormContainer, and it is skipped otherwise.
            KioskFormContainer container = Form.ActiveForm as KioskFormContainer;
            if (container != null)
            {
                container.SetBackground = "FormSimpleBase.Background";
            }
            
            
        }
        private void ActivateView()
        {
            // Only these two tasks change the highlight. For SIMPLEALARMS the alarms button gets
            // the highlight and Banner font while Orders drops back to Header; any other task
            // leaves both buttons as they last were.
            switch(_task)
            {
                case DPSTask.SIMPLEORDERS:
                    this.btnOrders.Hilighted = true;
                    this.btnOrders.TextFontCategory = TextCategory.Banner;
                    this.btnSystemInfo.Hilighted = false;
                    this.btnSystemInfo.TextFontCategory = TextCategory.Header;
                    break; 

                case DPSTask.SIMPLEALARMS:
                    this.btnOrders.Hilighted = false;
                    this.btnOrders.TextFontCategory = TextCategory.Header;
                    this.btnSystemInfo.Hilighted = true;
                    this.btnSystemInfo.TextFontCategory = TextCategory.Banner;
                    break;
            }

            // The alert check runs before the tab is repainted, so the repaint uses whatever the
            // static flags hold after the check.
            SimpleAlertHandler.Instance.CheckForAlerts();

            RedrawAlarmTabErrorIndicator();

            // The ID photo button and its label always share the same visibility, taken from
            // whether the ID photo helper is enabled.
            btnPassport.Visible = IDPhotoHelper.Instance.Enabled;
            lblPassport.Visible = IDPhotoHelper.Instance.Enabled;

            //if registered via Net2Retail and the partner device is not enabled
            //then show the order tracker button
            bool showOrderTracker = false;
            // A new config object is built on every activation, so the registration state is read
            // again each time.
            Net2RetailConfigData net2Retail = new Net2RetailConfigData();
            if (net2Retail.IsRegistered == true )
            {
                // The tracker shows only when both tests pass: registered and the named device not
                // enabled. Registered with the device enabled gives hidden, and not registered
                // gives hidden whatever the device state.
                if (Velneto.PM.EnablerManagement.EnablerManager.IsDeviceEnabled("WalMartCanada") == false)
                {
                    showOrderTracker = true;
                }
            }
            btnOrderTracker.Visible = showOrderTracker;
            lblOrderTracker.Visible = showOrderTracker;

            // Recorded only after every header update above has run.
            _frontmostform = this; 

        }

        /// <summary>
        /// This function is called anytime this view is reactivated because it will not
        /// get KioskViewActivated() call anymore due to suspended views.  Instead we treated
        /// these cases.  For example, duirng order submission, any suspended views are activated
        /// and then idle.  We want the active form to be redraw.  
        /// </summary>
        public virtual void KioskViewReActivated()
        {
            // With simple mode off, the form asks for the PREVIEW task, runs its suspend hook and
            // returns without redrawing the header.
            if (SimpleModeHelper.Instance.SimpleModeOn == false)
            {
                // A transition to Standard Mode is required here because it was cancelled by other tasks during osmosis.
                MyController.SwitchTasks(DPSTask.PREVIEW);

                //This will remove the Simple Mode widgets from screen if they were added by Osmosis
                //We could just remove specific widgets but this is safest since there could be other 
                //simple mode widgets that don't have text connected to them to trigger them to be removed.
                KioskViewSuspended();

                return;
            }

            // ActivateView repaints the tab again after its alert check, so the tab is drawn twice
            // on this path.
            RedrawAlarmTabErrorIndicator();
            ActivateView();
        }

        /// <summary>
        /// This function is called every time the inactive form should go suspended mode 
        /// </summary>
        public virtual void KioskViewSuspended()
        {
        }
        #endregion

        #region IKioskNavigationPanelsettings implenentation
        /// <summary>
        /// Flow can override this property PreviousBtnKey and set to the key used by database
        /// </summary>
        string IKioskNavigationPanelSettings.PreviousBtnKey
        {
            // Explicit interface implementation, reached only through an
            // IKioskNavigationPanelSettings reference; null means no key is supplied.
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Flow can override this property PreviousTextKey and set to the key used by  database
        /// </summary>
        string IKioskNavigationPanelSettings.PreviousTextKey
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Flow can overide this property PreviousVisible to show/hide "Previous" button
        /// </summary>
        bool IKioskNavigationPanelSettings.PreviousVisible
        {
            // The Previous button is reported hidden on every call.
            get
            { return false; }
        }

        /// <summary>
        /// Flow can override this property StartOverBtnKey and set to the key used by database
        /// </summary>
        string IKioskNavigationPanelSettings.StartOverBtnKey
        {
            get { return null; }
        }

        /// <summary>
        /// Flow can override this property StartOverTextKey and set to the key used by database
        /// </summary>
        string IKioskNavigationPanelSettings.StartOverTextKey
        {
            get { return null; }
        }

        /// <summary>
        /// Flow can overide this property StartOverVisible to show/hide "StartOver" button
        /// </summary>
        bool IKioskNavigationPanelSettings.StartOverVisible
        {
            // The Start Over button is reported hidden on every call, like Previous.
            get { return false; }
        }
        #endregion

        #region IKioskVersionLabelSetting

        /// <summary>
        /// This property allows a form to be able to hide the version label at
        /// a specific time. Only base settings need be implemented in a  parent form 
        /// </summary>
        public bool VersionLabelVisible
        {
            get 
            { 
                // Returns false on every call, whatever the task or state of the form.
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Timeouts are ignored by this form
        /// </summary>
        public override void HandleTimeout()
        {
        }

        #region Button Handlers

        /// <summary>
        /// Setup button was pressed. Switch tasks to setup!
        /// </summary>
        private void btnSetup_Click(object sender, EventArgs e)
        {
            // The Setup button and its label below both request the SETUP task.
            MyController.SwitchTasks(DPSTask.SETUP);
        }

        private void lblSetup_Click(object sender, EventArgs e)
        {
            MyController.SwitchTasks(DPSTask.SETUP);
        }

        /// <summary>
        /// Orders button was pressed.  Switch tasks to Simple Orders
        /// </summary>
        private void btnOrders_Click(object sender, EventArgs e)
        {
            // Goes straight to the controller without the same-task test in the private
            // SwitchTasks, so pressing Orders while already in Orders still reaches the
            // controller.
            MyController.SwitchTasks(DPSTask.SIMPLEORDERS);
        }

        /// <summary>
        /// Alarms button was pressed.  Switch tasks to Simple Alarms
        /// </summary>
        private void btnSystemInfo_Click(object sender, System.EventArgs e)
        {
            MyController.SwitchTasks(DPSTask.SIMPLEALARMS);
        }

        /// <summary>
        /// Tools button was pressed.  Switch tasks to Simple Tools
        /// </summary>
        private void btnTools_Click(object sender, System.EventArgs e)
        {
            MyController.SwitchTasks(DPSTask.SIMPLETOOLS);
        }

        /// <summary>
        /// Gives the Tools label the same action as the Tools button.
        /// </summary>
        private void lblTools_Click(object sender, EventArgs e)
        {
            MyController.SwitchTasks(DPSTask.SIMPLETOOLS);
        }

        private void btnPassport_Click(object sender, EventArgs e)
        {
            // InitializeComponent also wires the ID photo label's click to this handler.
            MyController.SwitchTasks(DPSTask.IDPHOTO);
        }
        private void btnOrderTracker_Click(object sender, EventArgs e)
        {
            // InitializeComponent also wires the order tracker label's click to this handler.
            MyController.SwitchTasks(DPSTask.SIMPLEORDERTRACKER);
        }
        #endregion

        /// <summary>
        /// Skips the controller when the task is unchanged (SIMPLEORDERS to SIMPLEORDERS returns at
        /// once) and otherwise shows the wait cursor for the length of the switch.
        /// </summary>
        private void SwitchTasks(DPSTask taskNew)
        {
            // Only switch if the new task differs from the current one
            if (taskNew == _task)
            {
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            MyController.SwitchTasks(taskNew);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Called whenever the language is changed.  The form will be redrawn.
        /// </summary>
        protected virtual void Languages_Changed(object sender, EventArgs e)
        {
            // Invalidate(true) also invalidates every child control, so the header buttons and
            // labels are marked for repainting along with the form.
            _bLanguageChanged = true;
            this.Invalidate(true);
            _bLanguageChanged = false;
        }


		#endregion

        #region Accessors

        /// <summary>
        /// Provide access to the Task(Mode)
        /// </summary>
        public DPSTask MyTask
        {
            get
            {
                return _task;
            }
        }

        /// <summary>
        /// Reads the static field, so every instance returns the same form.
        /// </summary>
        public FormSimpleBase GetFrontMostForm()
        {
            return _frontmostform;
        }

        /// <summary>
        /// This method updates the alarm tab indicator.
        /// </summary>
        public void UpdateAlarmTabErrorIndicator(bool fatalerror, bool visible)
        {
            // Both values go into static fields before the redraw, but only this form repaints
            // now; other forms pick up the new state when they next activate.
            _fatalerror = fatalerror;
            _alarmtabiconvisibleflag = visible;
            RedrawAlarmTabErrorIndicator();
        }

        #region Helper methods
        
        private void RedrawAlarmTabErrorIndicator()
        {
            // Three outcomes: shown and fatal uses the Error key, shown and not fatal uses the
            // Warning key, and not shown restores the header key whatever the fatal flag says.
            if (_alarmtabiconvisibleflag)
            {
                //Change the background for when the error indicator is showing
                if (_fatalerror)
                {
                    this.btnSystemInfo.DatabaseKey = "FormSimple.Tab.Error";
                }
                else
                {
                    this.btnSystemInfo.DatabaseKey = "FormSimple.Tab.Warning";
                }
                // The control name switches together with the key and goes back to btnSystemInfo
                // in the else branch.
                this.btnSystemInfo.Name = "btnSystemInfoError";
            }
            else
            {
                //Restore the background for when the error indicator is not showing
                this.btnSystemInfo.DatabaseKey = "FormSimpleBase.headerButton";
                this.btnSystemInfo.Name = "btnSystemInfo";
            }
        }
		#endregion
        #endregion

		#region Component Designer generated code

		protected override void Dispose( bool disposing )
		{
			// When disposing is false, only the base class cleanup runs.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnSetup = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnOrders = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnSystemInfo = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnTools = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.VersionLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.SimpleBackgroundPanel = new Velneto.RetailPlatform.Gui.WinForm.TextPictureBox();
			this.logoVelneto = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.lblTools = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblSetup = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.btnPassport = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.lblPassport = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.btnOrderTracker = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.lblOrderTracker = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			((System.ComponentModel.ISupportInitialize)(this.SimpleBackgroundPanel)).BeginInit();
			this.SuspendLayout();
			// 
			// btnSetup
			// 
			this.btnSetup.DatabaseKey = "FormSimpleBase.setupButton";
			this.btnSetup.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSetup.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Simple;
			this.btnSetup.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
			this.btnSetup.Hilighted = false;
			this.btnSetup.IdentifierForControl = null;
			this.btnSetup.Location = new System.Drawing.Point(894, 2);
			this.btnSetup.Name = "btnSetup";
			this.btnSetup.SecureLogging = false;
			this.btnSetup.Size = new System.Drawing.Size(40, 40);
			this.btnSetup.StaticContentControl = true;
			this.btnSetup.TabIndex = 17;
			this.btnSetup.Text = null;
			this.btnSetup.TextAlignLocked = false;
			this.btnSetup.TextColorKey = "";
			this.btnSetup.TextDatabaseKey = "";
			this.btnSetup.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Simple;
			this.btnSetup.TextMargin = 0;
			this.btnSetup.TextOpacity = ((byte)(255));
			this.btnSetup.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnSetup.TextUseParentText = false;
			this.btnSetup.Trimming = System.Drawing.StringTrimming.Word;
			this.btnSetup.Click += new System.EventHandler(this.btnSetup_Click);
			// 
			// btnOrders
			// 
			this.btnOrders.DatabaseKey = "FormSimpleBase.headerButton";
			this.btnOrders.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnOrders.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
			this.btnOrders.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.btnOrders.Hilighted = false;
			this.btnOrders.IdentifierForControl = null;
			this.btnOrders.Location = new System.Drawing.Point(290, 0);
			this.btnOrders.Name = "btnOrders";
			this.btnOrders.SecureLogging = false;
			this.btnOrders.Size = new System.Drawing.Size(220, 70);
			this.btnOrders.StaticContentControl = true;
			this.btnOrders.TabIndex = 19;
			this.btnOrders.Text = null;
			this.btnOrders.TextAlignLocked = false;
			this.btnOrders.TextColorKey = "Text.SimpleLabels";
			this.btnOrders.TextDatabaseKey = "FormSimpleBase.btnOrders";
			this.btnOrders.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
			this.btnOrders.TextMargin = 0;
			this.btnOrders.TextOpacity = ((byte)(255));
			this.btnOrders.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnOrders.TextUseParentText = false;
			this.btnOrders.Trimming = System.Drawing.StringTrimming.Word;
			this.btnOrders.Click += new System.EventHandler(this.btnOrders_Click);
			// 
			// btnSystemInfo
			// 
			this.btnSystemInfo.DatabaseKey = "FormSimpleBase.headerButton";
			this.btnSystemInfo.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSystemInfo.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
			this.btnSystemInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.btnSystemInfo.Hilighted = false;
			this.btnSystemInfo.IdentifierForControl = null;
			this.btnSystemInfo.Location = new System.Drawing.Point(510, 0);
			this.btnSystemInfo.Name = "btnSystemInfo";
			this.btnSystemInfo.SecureLogging = false;
			this.btnSystemInfo.Size = new System.Drawing.Size(220, 70);
			this.btnSystemInfo.StaticContentControl = true;
			this.btnSystemInfo.TabIndex = 20;
			this.btnSystemInfo.Text = "Standard Mode";
			this.btnSystemInfo.TextAlignLocked = false;
			this.btnSystemInfo.TextColorKey = "Text.SimpleLabels";
			this.btnSystemInfo.TextDatabaseKey = "FormSimpleBase.btnSystemInfo";
			this.btnSystemInfo.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
			this.btnSystemInfo.TextMargin = 0;
			this.btnSystemInfo.TextOpacity = ((byte)(255));
			this.btnSystemInfo.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnSystemInfo.TextUseParentText = false;
			this.btnSystemInfo.Trimming = System.Drawing.StringTrimming.Word;
			this.btnSystemInfo.Click += new System.EventHandler(this.btnSystemInfo_Click);
			// 
			// btnTools
			// 
			this.btnTools.DatabaseKey = "FormSimpleBase.toolsButton";
			this.btnTools.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTools.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Simple;
			this.btnTools.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
			this.btnTools.Hilighted = false;
			this.btnTools.IdentifierForControl = null;
			this.btnTools.Location = new System.Drawing.Point(966, 2);
			this.btnTools.Name = "btnTools";
			this.btnTools.SecureLogging = false;
			this.btnTools.Size = new System.Drawing.Size(40, 40);
			this.btnTools.StaticContentControl = true;
			this.btnTools.TabIndex = 21;
			this.btnTools.Text = null;
			this.btnTools.TextAlignLocked = false;
			this.btnTools.TextColorKey = "";
			this.btnTools.TextDatabaseKey = "";
			this.btnTools.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Simple;
			this.btnTools.TextMargin = 0;
			this.btnTools.TextOpacity = ((byte)(255));
			this.btnTools.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnTools.TextUseParentText = false;
			this.btnTools.Trimming = System.Drawing.StringTrimming.Word;
			this.btnTools.Click += new System.EventHandler(this.btnTools_Click);
			// 
			// VersionLabel
			// 
			this.VersionLabel.DatabaseKey = null;
			this.VersionLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.VersionLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
			this.VersionLabel.ForeColor = System.Drawing.Color.White;
			this.VersionLabel.IdentifierForControl = null;
			this.VersionLabel.Location = new System.Drawing.Point(655, 750);
			this.VersionLabel.Name = "VersionLabel";
			this.VersionLabel.Size = new System.Drawing.Size(350, 16);
			this.VersionLabel.StaticContentControl = true;
			this.VersionLabel.TabIndex = 22;
			this.VersionLabel.Text = "APEX Version....";
			this.VersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.VersionLabel.TextAlignLocked = false;
			this.VersionLabel.TextColorKey = "Text.SimpleLabels";
			this.VersionLabel.TextDatabaseKey = null;
			this.VersionLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
			this.VersionLabel.TextMargin = 0;
			this.VersionLabel.TextOpacity = ((byte)(255));
			this.VersionLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.VersionLabel.TextUseParentText = true;
			this.VersionLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// SimpleBackgroundPanel
			// 
			this.SimpleBackgroundPanel.DatabaseKey = "FormSimpleBase.Background";
			this.SimpleBackgroundPanel.Location = new System.Drawing.Point(0, 0);
			this.SimpleBackgroundPanel.Name = "SimpleBackgroundPanel";
			this.SimpleBackgroundPanel.Size = new System.Drawing.Size(1024, 768);
			this.SimpleBackgroundPanel.TabIndex = 23;
			this.SimpleBackgroundPanel.TabStop = false;
			// 
			// logoVelneto
			// 
			this.logoVelneto.DatabaseKey = "FormSimpleBase.logo";
			this.logoVelneto.IdentifierForControl = null;
			this.logoVelneto.ImageFilePath = null;
			this.logoVelneto.Location = new System.Drawing.Point(10, 10);
			this.logoVelneto.Name = "logoVelneto";
			this.logoVelneto.Size = new System.Drawing.Size(140, 40);
			this.logoVelneto.StaticContentControl = false;
			this.logoVelneto.TabIndex = 24;
			// 
			// lblTools
			// 
			this.lblTools.DatabaseKey = "FormBase.lblDevices";
			this.lblTools.Font = new System.Drawing.Font("Arial", 7.9F);
			this.lblTools.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.lblTools.IdentifierForControl = null;
			this.lblTools.Location = new System.Drawing.Point(952, 38);
			this.lblTools.Name = "lblTools";
			this.lblTools.Size = new System.Drawing.Size(68, 32);
			this.lblTools.StaticContentControl = true;
			this.lblTools.TabIndex = 307;
			this.lblTools.Text = "Device";
			this.lblTools.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblTools.TextAlignLocked = false;
			this.lblTools.TextColorKey = "Text.SimpleLabels";
			this.lblTools.TextDatabaseKey = "FormBase.lblDevices";
			this.lblTools.TextMargin = 0;
			this.lblTools.TextOpacity = ((byte)(255));
			this.lblTools.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblTools.TextUseParentText = true;
			this.lblTools.Trimming = System.Drawing.StringTrimming.Word;
			this.lblTools.Click += new System.EventHandler(this.lblTools_Click);
			// 
			// lblSetup
			// 
			this.lblSetup.DatabaseKey = "FormBase.lblAdmin";
			this.lblSetup.Font = new System.Drawing.Font("Arial", 7.9F);
			this.lblSetup.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.lblSetup.IdentifierForControl = null;
			this.lblSetup.Location = new System.Drawing.Point(880, 38);
			this.lblSetup.Name = "lblSetup";
			this.lblSetup.Size = new System.Drawing.Size(68, 32);
			this.lblSetup.StaticContentControl = true;
			this.lblSetup.TabIndex = 308;
			this.lblSetup.Text = "Device";
			this.lblSetup.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblSetup.TextAlignLocked = false;
			this.lblSetup.TextColorKey = "Text.SimpleLabels";
			this.lblSetup.TextDatabaseKey = "FormBase.lblAdmin";
			this.lblSetup.TextMargin = 0;
			this.lblSetup.TextOpacity = ((byte)(255));
			this.lblSetup.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblSetup.TextUseParentText = true;
			this.lblSetup.Trimming = System.Drawing.StringTrimming.Word;
			this.lblSetup.Click += new System.EventHandler(this.lblSetup_Click);
			// 
			// btnPassport
			// 
			this.btnPassport.DatabaseKey = "FormSimpleBase.IDPhotoButton";
			this.btnPassport.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnPassport.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
			this.btnPassport.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.btnPassport.Hilighted = false;
			this.btnPassport.IdentifierForControl = null;
			this.btnPassport.Location = new System.Drawing.Point(748, 2);
			this.btnPassport.Name = "btnPassport";
			this.btnPassport.SecureLogging = false;
			this.btnPassport.Size = new System.Drawing.Size(40, 40);
			this.btnPassport.StaticContentControl = true;
			this.btnPassport.TabIndex = 342;
			this.btnPassport.Text = null;
			this.btnPassport.TextAlignLocked = false;
			this.btnPassport.TextColorKey = "Text.SimpleLabels";
			this.btnPassport.TextDatabaseKey = "";
			this.btnPassport.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
			this.btnPassport.TextMargin = 0;
			this.btnPassport.TextOpacity = ((byte)(255));
			this.btnPassport.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnPassport.TextUseParentText = false;
			this.btnPassport.Trimming = System.Drawing.StringTrimming.Word;
			this.btnPassport.Click += new System.EventHandler(this.btnPassport_Click);
			// 
			// lblPassport
			// 
			this.lblPassport.DatabaseKey = "IDPhoto.Passport";
			this.lblPassport.Font = new System.Drawing.Font("Arial", 7.9F);
			this.lblPassport.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.lblPassport.IdentifierForControl = null;
			this.lblPassport.Location = new System.Drawing.Point(734, 38);
			this.lblPassport.Name = "lblPassport";
			this.lblPassport.Size = new System.Drawing.Size(68, 32);
			this.lblPassport.StaticContentControl = true;
			this.lblPassport.TabIndex = 343;
			this.lblPassport.Text = "Device";
			this.lblPassport.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblPassport.TextAlignLocked = false;
			this.lblPassport.TextColorKey = "Text.SimpleLabels";
			this.lblPassport.TextDatabaseKey = "IDPhoto.Passport";
			this.lblPassport.TextMargin = 0;
			this.lblPassport.TextOpacity = ((byte)(255));
			this.lblPassport.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblPassport.TextUseParentText = true;
			this.lblPassport.Trimming = System.Drawing.StringTrimming.Word;
			this.lblPassport.Click += new System.EventHandler(this.btnPassport_Click);
			// 
			// btnOrderTracker
			// 
			this.btnOrderTracker.DatabaseKey = "FormSimpleBase.orderTrackerButton";
			this.btnOrderTracker.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnOrderTracker.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
			this.btnOrderTracker.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.btnOrderTracker.Hilighted = false;
			this.btnOrderTracker.IdentifierForControl = null;
			this.btnOrderTracker.Location = new System.Drawing.Point(820, 2);
			this.btnOrderTracker.Name = "btnOrderTracker";
			this.btnOrderTracker.SecureLogging = false;
			this.btnOrderTracker.Size = new System.Drawing.Size(40, 40);
			this.btnOrderTracker.StaticContentControl = true;
			this.btnOrderTracker.TabIndex = 342;
			this.btnOrderTracker.Text = null;
			this.btnOrderTracker.TextAlignLocked = false;
			this.btnOrderTracker.TextColorKey = "Text.SimpleLabels";
			this.btnOrderTracker.TextDatabaseKey = "";
			this.btnOrderTracker.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
			this.btnOrderTracker.TextMargin = 0;
			this.btnOrderTracker.TextOpacity = ((byte)(255));
			this.btnOrderTracker.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnOrderTracker.TextUseParentText = false;
			this.btnOrderTracker.Trimming = System.Drawing.StringTrimming.Word;
			this.btnOrderTracker.Click += new System.EventHandler(this.btnOrderTracker_Click);
			// 
			// lblOrderTracker
			// 
			this.lblOrderTracker.DatabaseKey = "IDPhoto.Passport";
			this.lblOrderTracker.Font = new System.Drawing.Font("Arial", 7.9F);
			this.lblOrderTracker.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.lblOrderTracker.IdentifierForControl = null;
			this.lblOrderTracker.Location = new System.Drawing.Point(806, 38);
			this.lblOrderTracker.Name = "lblOrderTracker";
			this.lblOrderTracker.Size = new System.Drawing.Size(68, 32);
			this.lblOrderTracker.StaticContentControl = true;
			this.lblOrderTracker.TabIndex = 343;
			this.lblOrderTracker.Text = "Device";
			this.lblOrderTracker.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblOrderTracker.TextAlignLocked = false;
			this.lblOrderTracker.TextColorKey = "Text.SimpleLabels";
			this.lblOrderTracker.TextDatabaseKey = "FormHostOrderTracker.txtLabel";
			this.lblOrderTracker.TextMargin = 0;
			this.lblOrderTracker.TextOpacity = ((byte)(255));
			this.lblOrderTracker.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblOrderTracker.Trimming = System.Drawing.StringTrimming.Word;
			this.lblOrderTracker.Click += new System.EventHandler(this.btnOrderTracker_Click);
			// 
			// FormSimpleBase
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ButtonPlatformVisible = false;
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.lblOrderTracker);
			this.Controls.Add(this.btnOrderTracker);
			this.Controls.Add(this.lblPassport);
			this.Controls.Add(this.btnPassport);
			this.Controls.Add(this.lblSetup);
			this.Controls.Add(this.lblTools);
			this.Controls.Add(this.logoVelneto);
			this.Controls.Add(this.VersionLabel);
			this.Controls.Add(this.btnSetup);
			this.Controls.Add(this.btnTools);
			this.Controls.Add(this.btnOrders);
			this.Controls.Add(this.btnSystemInfo);
			this.Controls.Add(this.SimpleBackgroundPanel);
			this.MessageVisible = false;
			this.Name = "FormSimpleBase";
			this.Text = "FormSimpleBase";
			this.Controls.SetChildIndex(this.SimpleBackgroundPanel, 0);
			this.Controls.SetChildIndex(this.btnSystemInfo, 0);
			this.Controls.SetChildIndex(this.btnOrders, 0);
			this.Controls.SetChildIndex(this.btnTools, 0);
			this.Controls.SetChildIndex(this.btnSetup, 0);
			this.Controls.SetChildIndex(this.VersionLabel, 0);
			this.Controls.SetChildIndex(this.logoVelneto, 0);
			this.Controls.SetChildIndex(this.lblTools, 0);
			this.Controls.SetChildIndex(this.lblSetup, 0);
			this.Controls.SetChildIndex(this.btnPassport, 0);
			this.Controls.SetChildIndex(this.lblPassport, 0);
			this.Controls.SetChildIndex(this.btnOrderTracker, 0);
			this.Controls.SetChildIndex(this.lblOrderTracker, 0);
			((System.ComponentModel.ISupportInitialize)(this.SimpleBackgroundPanel)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
