/*
 * Builds the tab bar shared by the XL order-station views and keeps its look in step with the
 * controller and with state every view shares. The tab buttons only call SwitchTasks, which hands
 * the new task to the controller cast as FormDPSBase.IBaseController. Derived views call
 * ViewActivated, or receive KioskViewReActivated, to highlight the tab of m_task, set the parent's
 * title and repaint. The warning and error flags behind the tab images, the scanner flag and the
 * front-most form are static, so an Update...TabErrorIndicator call on one view changes the tabs
 * every view draws on its next RedrawTabs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.AppObjects;
using Velneto.DPS.ManageOrders;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.GUIComponents
{
    /// <summary>
    /// Base of the DPS XL (1920x1080) views: the tab bar of the order station (enter order, preview, manage orders,
    /// alarms, devices, admin, language), the XL counterpart of FormDPSBase. The tabs switch tasks through the
    /// controller (FormDPSBase.IBaseController); the base form's background panel is handed to the derived views.
    /// </summary>
    public class FormDPSBaseXL : KioskFormBaseXL, IKioskViewTransition2, IKioskVersionLabelSettings
    {
        /// <summary>
        /// Taken from the base form's children by name in InitializeComponent rather than created
        /// here; derived views lay their content on it.
        /// </summary>
        protected TextPictureBox backgroundPanel;
        protected ImageButton btnEnterOrder;
        protected ImageButton btnPreview;
        protected ImageButton btnManageOrders;
        protected ImageButton btnAlarms;
        protected ImageButton btnDevices;
        protected ImageButton btnAdmin;
        protected ImageButton btnLanguage;
        private ImageBox tabPlatform;
        private TransparentLabel VersionLabel;

        /// <summary>
        /// Task this view belongs to; it stays NoTask until a derived view sets it, and with NoTask
        /// ViewActivated highlights no tab and leaves the title alone.
        /// </summary>
        protected DPSTask m_task = DPSTask.NoTask;
        private LoggingHelper m_log = new LoggingHelper("DPSFormBaseXL");

        public FormDPSBaseXL()
        {
            InitializeComponent();
            // Subscribed in both constructors and removed in Dispose, so language-change repaints
            // stop once the form is disposed.
            Languages.Changed += Languages_Changed;
        }

        public FormDPSBaseXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            VersionLabel.Text = VersionService.ProductVersion;
            Languages.Changed += Languages_Changed;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Languages.Changed -= Languages_Changed;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds one tab or header button: databaseKey picks its image, textKey its caption, and
        /// click is the only handler wired to it.
        /// </summary>
        private ImageButton NewTab(string name, string textKey, string databaseKey, int x, int y, int width, int height, EventHandler click)
        {
            ImageButton button = new ImageButton();
            button.DatabaseKey = databaseKey;
            button.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            button.FontCategory = TextCategory.Transaction;
            button.ForeColor = Color.FromArgb(72, 72, 72);
            button.Location = new Point(x, y);
            button.Name = name;
            button.Size = new Size(width, height);
            button.StaticContentControl = true;
            button.TextColorKey = "Text.Value";
            button.TextDatabaseKey = textKey;
            button.TextFontCategory = TextCategory.Transaction;
            button.TextMargin = 9;
            button.TextTrimming = StringTrimming.Word;
            button.Trimming = StringTrimming.Word;
            button.Click += click;
            return button;
        }

        /// <summary>
        /// The four task tabs sit edge to edge, 320 px wide from x = 12 (12, 332, 652, 972).
        /// Devices and admin are narrower buttons at the right, with the language button under
        /// admin at y = 100. Each SetChildIndex(..., 0) moves its control to the front, so the
        /// order of those calls leaves tabPlatform behind every button and VersionLabel frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            this.backgroundPanel = (TextPictureBox)this.Controls["backgroundPanel"];
            this.btnEnterOrder = NewTab("btnEnterOrder", "FormBase.lblEnterOrder", "FormBase.tab", 12, 20, 320, 88, btnEnterOrder_Click);
            this.btnPreview = NewTab("btnPreview", "FormBase.lblPreview", "FormBase.tab", 332, 20, 320, 88, btnPreviewOrder_Click);
            this.btnManageOrders = NewTab("btnManageOrders", "FormBase.lblQueue", "FormBase.tab", 652, 20, 320, 88, btnManageOrders_Click);
            this.btnAlarms = NewTab("btnAlarms", "FormBase.lblAlarms", "FormBase.tab", 972, 20, 320, 88, btnAlarms_Click);
            this.btnDevices = NewTab("btnDevices", "FormBase.lblDevices", "FormBase.btnButton", 1332, 20, 290, 76, btnDevices_Click);
            this.btnAdmin = NewTab("btnAdmin", "FormBase.lblAdmin", "FormBase.btnButton", 1622, 20, 290, 76, btnAdmin_Click);
            this.btnLanguage = NewTab("btnLanguage", "English", "FormBase.btnButton", 1622, 100, 290, 60, btnLanguage_Click);
            this.tabPlatform = new ImageBox();
            this.VersionLabel = new TransparentLabel();
            this.SuspendLayout();
            this.tabPlatform.DatabaseKey = "FormBase.tabBase-new";
            this.tabPlatform.Location = new Point(0, 108);
            this.tabPlatform.Name = "tabPlatform";
            this.tabPlatform.StaticContentControl = true;
            this.tabPlatform.Size = new Size(1920, 952);
            this.VersionLabel.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.VersionLabel.FontCategory = TextCategory.DpsFormBase;
            this.VersionLabel.ForeColor = Color.White;
            this.VersionLabel.Location = new Point(1280, 1056);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new Size(620, 20);
            this.VersionLabel.TextAlign = ContentAlignment.MiddleRight;
            this.VersionLabel.TextFontCategory = TextCategory.DpsFormBase;
            this.VersionLabel.TextUseParentText = true;
            this.ButtonPlatformVisible = false;
            this.Controls.Add(this.VersionLabel);
            this.Controls.Add(this.btnAdmin);
            this.Controls.Add(this.btnDevices);
            this.Controls.Add(this.btnLanguage);
            this.Controls.Add(this.btnAlarms);
            this.Controls.Add(this.btnManageOrders);
            this.Controls.Add(this.btnPreview);
            this.Controls.Add(this.btnEnterOrder);
            this.Controls.Add(this.tabPlatform);
            this.Controls.SetChildIndex(this.tabPlatform, 0);
            this.Controls.SetChildIndex(this.btnEnterOrder, 0);
            this.Controls.SetChildIndex(this.btnPreview, 0);
            this.Controls.SetChildIndex(this.btnManageOrders, 0);
            this.Controls.SetChildIndex(this.btnAlarms, 0);
            this.Controls.SetChildIndex(this.btnDevices, 0);
            this.Controls.SetChildIndex(this.btnAdmin, 0);
            this.Controls.SetChildIndex(this.btnLanguage, 0);
            this.Controls.SetChildIndex(this.VersionLabel, 0);
            this.Name = "FormDPSBaseXL";
            this.ResumeLayout(false);
        }

        /// <summary>Shows or hides the tab bar (the start-up views run before the tasks exist).</summary>
        protected void NavigationButtonsVisible(bool visible)
        {
            btnEnterOrder.Visible = visible;
            btnPreview.Visible = visible;
            btnManageOrders.Visible = visible;
            btnAlarms.Visible = visible;
            btnDevices.Visible = visible;
            btnAdmin.Visible = visible;
            btnLanguage.Visible = visible;
            // The strip image behind the tabs is hidden and shown together with the buttons.
            tabPlatform.Visible = visible;
        }

        public DPSTask MyTask
        {
            get { return m_task; }
        }

        #region IKioskNavigationPanelSettings
        /// <summary>
        /// Null keys and false flags keep the kiosk's previous and start-over buttons off every DPS
        /// view, because the tab bar does the navigating.
        /// </summary>
        public override string PreviousTextKey { get { return null; } }
        public override string StartOverBtnKey { get { return null; } }
        public override bool PreviousVisible { get { return false; } }
        public override string PreviousBtnKey { get { return null; } }
        public override string StartOverTextKey { get { return null; } }
        public override bool StartOverVisible { get { return false; } }
        #endregion

        /// <summary>The station's tab bar stands where the XL container's header would.</summary>
        public override bool ShowHeader { get { return false; } }

        #region IKioskViewTransition2
        /// <summary>
        /// Runs when the view returns to front without a full activation. It becomes the front-most
        /// form and redraws the tabs and language button from the shared state, leaving highlights
        /// and title as they were.
        /// </summary>
        public virtual void KioskViewReActivated()
        {
            _frontmostform = this;
            RedrawTabs();
            ConfigureLanguageButton();
        }

        public virtual void KioskViewSuspended()
        {
        }
        #endregion

        #region IKioskVersionLabelSettings
        public virtual bool VersionLabelVisible
        {
            get { return false; }
        }
        #endregion

        /// <summary>
        /// Left empty, so a kiosk timeout does nothing on these views unless a derived view
        /// overrides it.
        /// </summary>
        public override void HandleTimeout()
        {
        }

        /// <summary>
        /// Maps m_task to a title text key and a highlighted tab. The admin and devices tasks get
        /// no title key, so Parent.Text keeps its value, and the admin tab is always unhighlighted
        /// here.
        /// </summary>
        protected virtual void ViewActivated()
        {
            string formName = "";
            try
            {
                switch (m_task)
                {
                    case DPSTask.DPSEnterOrder:
                        formName = "FormEnterOrder.FormName";
                        break;
                    case DPSTask.DPSManageOrders:
                        formName = "FormManageOrders.FormName";
                        break;
                    case DPSTask.DPSPreviewOrder:
                        formName = "FormPreviewOrder.FormName";
                        break;
                    case DPSTask.DPSManageAlarms:
                        formName = "FormManageAlarms.FormName";
                        break;
                }
                btnEnterOrder.Hilighted = m_task == DPSTask.DPSEnterOrder;
                btnPreview.Hilighted = m_task == DPSTask.DPSPreviewOrder;
                btnManageOrders.Hilighted = m_task == DPSTask.DPSManageOrders;
                btnAlarms.Hilighted = m_task == DPSTask.DPSManageAlarms;
                btnAdmin.Hilighted = false;

                // Skipped when there is no parent, or for tasks with no title key, so an empty key
                // never reaches the media lookup.
                if (Parent != null && formName.Length > 0)
                    Parent.Text = MediaSupport.Instance.GetTextString(formName);
            }
            catch (Exception error)
            {
                // A failure is only logged; the steps below still run, so the tabs and language
                // button are refreshed anyway.
                m_log.LogErr("An error occurred while activating the base view for form {0}. {1}", formName, error.ToString());
            }

            _frontmostform = this;
            RedrawTabs();
            ConfigureLanguageButton();
        }

        // this function can be used by subordinate forms
        protected FormDPSBaseXL GetFrontMostForm()
        {
            // Returns whichever DPS XL view last ran ViewActivated or KioskViewReActivated, or
            // null before any did.
            return _frontmostform;
        }

        /// <summary>
        /// Stores the flags in the shared statics and redraws this view's tabs; other views pick
        /// them up on their own next redraw. For example, (true, true) gives the alarms tab the
        /// error image, (false, true) the warning image, and any call with visible false the plain
        /// tab.
        /// </summary>
        public void UpdateAlarmTabErrorIndicator(bool fatalerror, bool visible)
        {
            _fatalerror = fatalerror;
            _alarmtabiconvisibleflag = visible;
            RedrawTabs();
        }

        public void UpdateOrderEntryTabErrorIndicator(bool fatalerror, bool visible)
        {
            _fatalorderentryerror = fatalerror;
            _orderentrytabiconvisibleflag = visible;
            RedrawTabs();
        }

        public void UpdatePreviewTabErrorIndicator(bool fatalerror, bool visible)
        {
            _fatalpreviewerror = fatalerror;
            _previewtabiconvisibleflag = visible;
            RedrawTabs();
        }

        public void UpdateOrderManagementTabErrorIndicator(bool fatalerror, bool visible)
        {
            _fatalordermanagementerror = fatalerror;
            _ordermanagementtabiconvisibleflag = visible;
            RedrawTabs();
        }

        /// <summary>
        /// Kept in a static so every view reports the same value; the setter also tells the
        /// controller to enable or disable the scanner form.
        /// </summary>
        public bool ScannerTabEnabled
        {
            get { return _scannertabenabled; }
            set
            {
                _scannertabenabled = value;
                MyBaseController.SetManageScannerFormEnabled(_scannertabenabled);
            }
        }

        #region Private Functions
        private void btnEnterOrder_Click(object sender, EventArgs e)
        {
            SwitchTasks(DPSTask.DPSEnterOrder);
        }

        private void btnPreviewOrder_Click(object sender, EventArgs e)
        {
            SwitchTasks(DPSTask.DPSPreviewOrder);
        }

        private void btnManageOrders_Click(object sender, EventArgs e)
        {
            SwitchTasks(DPSTask.DPSManageOrders);
        }

        private void btnAdmin_Click(object sender, EventArgs e)
        {
            SwitchTasks(DPSTask.DPSAdmin);
        }

        private void btnDevices_Click(object sender, EventArgs e)
        {
            SwitchTasks(DPSTask.DPSTools);
        }

        private void btnAlarms_Click(object sender, EventArgs e)
        {
            SwitchTasks(DPSTask.DPSManageAlarms);
        }

        /// <summary>
        /// Clicking the tab of the current task does nothing. The wait cursor is shown only while
        /// the controller performs the switch.
        /// </summary>
        private void SwitchTasks(DPSTask taskNew)
        {
            if (taskNew == m_task)
                return;
            Cursor.Current = Cursors.WaitCursor;
            MyBaseController.SwitchTasks(taskNew);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The controller changes the language first. The button then takes the controller's new
        /// caption key, and Invalidate(true) repaints every child control in the new language.
        /// </summary>
        private void btnLanguage_Click(object sender, EventArgs e)
        {
            MyBaseController.LanguageButtonClick();
            this.Invalidate(true);
            btnLanguage.TextDatabaseKey = MyBaseController.LanguageButtonText();
        }

        protected virtual void Languages_Changed(object sender, EventArgs e)
        {
            this.Invalidate(true);
        }

        /// <summary>
        /// Picks the tab image: plain when no indicator is visible, otherwise the error image for
        /// fatal and the warning image for non-fatal. For example, (true, false) gives
        /// "FormBase.tabwithWarning".
        /// </summary>
        private static string TabKey(bool visible, bool fatal)
        {
            if (!visible)
                return "FormBase.tab";
            return fatal ? "FormBase.tabwithError" : "FormBase.tabwithWarning";
        }

        /// <summary>
        /// Only the four task tabs carry indicators; devices, admin and language are never restyled
        /// here.
        /// </summary>
        private void RedrawTabs()
        {
            btnAlarms.DatabaseKey = TabKey(_alarmtabiconvisibleflag, _fatalerror);
            btnPreview.DatabaseKey = TabKey(_previewtabiconvisibleflag, _fatalpreviewerror);
            btnEnterOrder.DatabaseKey = TabKey(_orderentrytabiconvisibleflag, _fatalorderentryerror);
            btnManageOrders.DatabaseKey = TabKey(_ordermanagementtabiconvisibleflag, _fatalordermanagementerror);
        }

        private void ConfigureLanguageButton()
        {
            // Re-enters itself through Invoke and returns, so the controls are touched only on
            // their owning thread.
            if (InvokeRequired)
            {
                this.Invoke(new MethodInvoker(ConfigureLanguageButton));
                return;
            }

            // Uses as rather than the direct cast in MyBaseController, so a view whose controller
            // is another type skips the language button. Hidden tabs also leave the button as it
            // is.
            FormDPSBase.IBaseController controller = Controller as FormDPSBase.IBaseController;
            if (controller == null || !btnEnterOrder.Visible)
                return;
            string kiosklanguage = controller.LanguageButtonText();
            // The controller's "ICE_LANGUAGE_NONE" hides the button; any other value becomes its
            // caption key.
            if (kiosklanguage != "ICE_LANGUAGE_NONE")
            {
                btnLanguage.TextDatabaseKey = kiosklanguage;
                btnLanguage.Visible = true;
            }
            else
            {
                btnLanguage.Visible = false;
            }
        }
        #endregion

        #region Tab indicator state shared by the DPS views
        /// <summary>
        /// Static, so shared by every FormDPSBaseXL-derived view in the process; all start cleared
        /// except the scanner flag.
        /// </summary>
        static bool _fatalerror = false;
        static bool _alarmtabiconvisibleflag = false;
        static bool _previewtabiconvisibleflag = false;
        static bool _fatalpreviewerror = false;
        static bool _fatalorderentryerror = false;
        static bool _fatalordermanagementerror = false;
        static bool _orderentrytabiconvisibleflag = false;
        static bool _ordermanagementtabiconvisibleflag = false;
        static bool _scannertabenabled = true;

        /// <summary>
        /// Also static: the last view to activate, returned by GetFrontMostForm.
        /// </summary>
        static FormDPSBaseXL _frontmostform = null;
        #endregion

        /// <summary>
        /// Direct cast, so it throws InvalidCastException when the controller is not an
        /// IBaseController; the tab, language and scanner handlers use it.
        /// </summary>
        protected FormDPSBase.IBaseController MyBaseController
        {
            get { return (FormDPSBase.IBaseController)this.Controller; }
        }
    }
}
