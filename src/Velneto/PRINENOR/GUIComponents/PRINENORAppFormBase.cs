/*
 * Builds the station's full-screen 1920x1080 frame: a background, a logo, task tabs, queue tabs
 * and icon buttons, each wired in InitializeComponent to either SwitchTasks or QueueButtonClicked.
 * Task switching and the language button go through the controller cast to
 * FormDPSBase.IBaseController. When the controller is not of that type, those actions do nothing.
 * The language button is set up again on each activation and reactivation. In this base, every
 * queue tab only switches to the manage-orders task.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.ManageOrders;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PRINENOR.GUIComponents
{
    /// <summary>
    /// The base of the PRINENOR station's screens (1920x1080): its background and tab bar. Setup, system status, manage
    /// orders and tools switch the station's tasks through the screen's controller (PRINENORFormBaseController, the order
    /// station's tab controller); the language button toggles the primary and secondary language; the queue tabs
    /// (active, completed, network) switch the manage-orders queue (QueueButtonClicked). Go to COD leads nowhere in
    /// the tree, so it stays hidden.
    /// </summary>
    public class PRINENORAppFormBase : KioskFormBase, IKioskViewTransition, IKioskViewTransition2, IKioskNavigationPanelSettings, IKioskVersionLabelSettings
    {
        protected TextPictureBox BackgroundPanel;
        protected ImageBox logoVelneto;
        protected ImageButton btnSetup;
        protected ImageButton btnSystemStatus;
        protected ImageButton btnManageOrders;
        protected ImageButton btnNetwork;
        protected ImageButton btnCompleted;
        protected ImageButton btnActive;
        protected ImageButton btnTools;
        protected ImageButton btnLanguage;
        protected ImageButton btnGoToCOD;
        protected TransparentLabel lblSetup;
        protected TransparentLabel lblTools;
        protected TransparentLabel lblLanguage;
        protected TransparentLabel lblGoToCOD;

        public PRINENORAppFormBase(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
            Languages.Changed += Languages_Changed;
        }

        public PRINENORAppFormBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This is an as cast, so a controller of another type yields null, and every member below
        /// checks for that and then does nothing.
        /// </summary>
        private FormDPSBase.IBaseController MyBaseController
        {
            get { return Controller as FormDPSBase.IBaseController; }
        }

        public virtual void KioskViewActivated()
        {
            ConfigureLanguageButton();
        }

        public virtual void KioskViewReActivated()
        {
            ConfigureLanguageButton();
        }

        public virtual void KioskViewSuspended()
        {
        }

        public virtual bool VersionLabelVisible
        {
            get { return false; }
        }

        public override bool PreviousVisible { get { return false; } }
        public override bool StartOverVisible { get { return false; } }

        public override void HandleTimeout()
        {
        }

        /// <summary>A queue tab: the manage-orders screens show that queue; elsewhere it leads to the manage orders task.</summary>
        protected virtual void QueueButtonClicked(DPSOrderView eQueue)
        {
            // The queue argument is not used here; any queue tab just switches to the
            // manage-orders task.
            SwitchTasks(DPSTask.DPSManageOrders);
        }

        protected void SwitchTasks(DPSTask taskNew)
        {
            if (MyBaseController == null)
                return;
            Cursor.Current = Cursors.WaitCursor;
            MyBaseController.SwitchTasks(taskNew);
            Cursor.Current = Cursors.Default;
        }

        private void ConfigureLanguageButton()
        {
            if (MyBaseController == null)
                return;
            string language = MyBaseController.LanguageButtonText();
            // The controller returns the text key for the button, or ICE_LANGUAGE_NONE when there
            // is no language choice; in that case both the button and its label are hidden.
            bool visible = language != "ICE_LANGUAGE_NONE";
            btnLanguage.Visible = lblLanguage.Visible = visible;
            if (visible)
                lblLanguage.TextDatabaseKey = language;
        }

        private void Language_Click(object sender, EventArgs e)
        {
            if (MyBaseController != null)
                MyBaseController.LanguageButtonClick();
        }

        private void Languages_Changed(object sender, EventArgs e)
        {
            // BeginInvoke runs the update on the form's UI thread whichever thread raised the
            // event, and it needs a window handle, hence the IsHandleCreated check.
            // Invalidate(true) repaints the child controls as well.
            if (IsHandleCreated)
                BeginInvoke(new MethodInvoker(() => { ConfigureLanguageButton(); Invalidate(true); }));
        }

        private ImageButton AddTab(string name, string textKey, int x, DPSTask task)
        {
            ImageButton button = AddTab(name, textKey, x);
            button.Click += delegate { SwitchTasks(task); };
            return button;
        }

        private ImageButton AddTab(string name, string textKey, int x)
        {
            ImageButton button = new ImageButton();
            button.Name = name;
            button.DatabaseKey = "FormBase.tab";
            button.TextDatabaseKey = textKey;
            button.TextColorKey = "Text.White";
            button.FontCategory = button.TextFontCategory = TextCategory.KioskButton;
            // Every tab is 196x90 at y 40, and only x varies: 300 and 500 for the task tabs, and
            // 760, 960 and 1160 for the queue tabs.
            button.Bounds = new Rectangle(x, 40, 196, 90);
            Controls.Add(button);
            return button;
        }

        private ImageButton AddIconButton(string name, int x, out TransparentLabel label, string textKey)
        {
            ImageButton button = new ImageButton();
            button.Name = name;
            button.DatabaseKey = "FormBase.btnButton";
            button.Bounds = new Rectangle(x, 30, 80, 80);
            label = new TransparentLabel();
            // The label's name replaces the first three characters of the button's name, so
            // "btnSetup" gives "lblSetup"; a name shorter than three characters throws.
            label.Name = "lbl" + name.Substring(3);
            label.TextDatabaseKey = textKey;
            label.TextAlign = ContentAlignment.MiddleCenter;
            // The label is 120 wide and starts 20 pixels left of the 80-pixel button, so both
            // share the same centre.
            label.Bounds = new Rectangle(x - 20, 112, 120, 36);
            Controls.Add(button);
            Controls.Add(label);
            return button;
        }

        /// <summary>
        /// Controls added later sit lower in the z-order, so adding BackgroundPanel last keeps it
        /// behind everything else. The Go to COD button gets an empty text key and is hidden. Setup
        /// and tools switch tasks from both the icon and the label.
        /// </summary>
        private void InitializeComponent()
        {
            BackgroundPanel = new TextPictureBox();
            ((System.ComponentModel.ISupportInitialize)BackgroundPanel).BeginInit();
            SuspendLayout();
            BackgroundPanel.Name = "BackgroundPanel";
            BackgroundPanel.DatabaseKey = "FormBase.Background";
            BackgroundPanel.Bounds = new Rectangle(0, 0, 1920, 1080);
            logoVelneto = new ImageBox();
            logoVelneto.Name = "logoVelneto";
            logoVelneto.DatabaseKey = "FormBase.Logo";
            logoVelneto.Bounds = new Rectangle(30, 30, 220, 100);
            Controls.Add(logoVelneto);

            btnManageOrders = AddTab("btnManageOrders", "FormBase.lblQueue", 300, DPSTask.DPSManageOrders);
            btnSystemStatus = AddTab("btnSystemStatus", "FormBase.lblAlarms", 500, DPSTask.DPSManageAlarms);
            btnActive = AddTab("btnActive", "FormManageOrders.lblActive", 760);
            btnActive.Click += delegate { QueueButtonClicked(DPSOrderView.ActiveQ); };
            btnCompleted = AddTab("btnCompleted", "FormManageOrders.lblComplete", 960);
            btnCompleted.Click += delegate { QueueButtonClicked(DPSOrderView.CompleteQ); };
            btnNetwork = AddTab("btnNetwork", "FormManageOrders.lblNetwork", 1160);
            btnNetwork.Click += delegate { QueueButtonClicked(DPSOrderView.NetworkQ); };

            btnGoToCOD = AddIconButton("btnGoToCOD", 1440, out lblGoToCOD, "");
            btnGoToCOD.Visible = lblGoToCOD.Visible = false;
            btnSetup = AddIconButton("btnSetup", 1560, out lblSetup, "FormBase.lblAdmin");
            btnSetup.Click += delegate { SwitchTasks(DPSTask.DPSAdmin); };
            lblSetup.Click += delegate { SwitchTasks(DPSTask.DPSAdmin); };
            btnTools = AddIconButton("btnTools", 1680, out lblTools, "FormBase.lblDevices");
            btnTools.Click += delegate { SwitchTasks(DPSTask.DPSTools); };
            lblTools.Click += delegate { SwitchTasks(DPSTask.DPSTools); };
            btnLanguage = AddIconButton("btnLanguage", 1800, out lblLanguage, "English");
            btnLanguage.Click += Language_Click;
            lblLanguage.Click += Language_Click;
            Controls.Add(BackgroundPanel);

            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(1920, 1080);
            FormBorderStyle = FormBorderStyle.None;
            Name = "PRINENORAppFormBase";
            ((System.ComponentModel.ISupportInitialize)BackgroundPanel).EndInit();
            ResumeLayout(false);
        }
    }
}
