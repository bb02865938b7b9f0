/*
 * Shows the kiosk's order-management main screen: one button per order queue, with each click
 * passed to a FormOmMain.IController, plus a small hidden label that calls the controller's
 * alarm-queue action after repeated taps. Each time the view is activated it resets the tap count
 * and tells the controller the form is being entered. It then asks which of the completed, upload
 * and import buttons to show and packs the visible ones left to right into fixed slots. The
 * controller comes from the base class, or, in debug mode with none set, from a DummyController
 * built on first use. The Done and timeout paths call base navigation handlers, with previous and
 * start-over swapped.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.PM.OrderManagementSupport;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.OrderManagement
{
    /// <summary>
    /// Implements IKioskActionSettings and INavigationPanelReflectionSettings only to supply keys:
    /// the action and start-over buttons are hidden, and the only navigation button shown is Done,
    /// the previous button.
    /// </summary>
    public class FormOmMainXL : KioskFormBaseXL, IKioskViewTransition, IKioskActionSettings, INavigationPanelReflectionSettings
    {
        #region DummyController - UI Designer

        /// <summary>
        /// Turn off DEBUG_MODE to see the real controller.
        /// </summary>
        public class DummyController : KioskFormController, FormOmMain.IController
        {
            /// <summary>
            /// MyController builds this with a null navigator. Each method does nothing or returns
            /// a fixed value, and it reports every optional queue button as visible.
            /// </summary>
            public DummyController( Navigator navigator ) : base( navigator ) { }
            public void EnteringForm(){}
            public ViewChange ShouldShowForm() {return default(ViewChange);}
            public bool ShouldShowCompletedQueueButton() {return true;}
            public bool ShouldShowImportQueueButton() {return true;}
            public bool ShouldShowUploadQueueButton() {return true;}
            public void ActiveQueueButtonPressed() {}
            public void CompletedQueueButtonPressed() {}
            public void UploadQueueButtonPressed() {}
            public void ImportQueueButtonPressed() {}
            public void AlarmQueueButtonPressed() {}

            public override void HandlePrevious() { } // Done
            public override bool HandleStartOver() { return true; } // Start
        }

        #endregion DummyController - UI Designer

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel secretHidden_Label;
        private ImageButtonWithLabel ActiveOrders_Button;
        private ImageButtonWithLabel CompletedOrders_Button;
        private ImageButtonWithLabel UploadQueue_Button;
        private ImageButtonWithLabel ImportQueue_Button;

        private LoggingHelper _logger; // class variable to hold the LoggingHelper object
        private DummyController _dummy;
        /// <summary>
        /// Counts taps on the hidden label. It is reset to 0 when the view is activated and after
        /// every third tap.
        /// </summary>
        private int _secretCounter;
        private static int _bX = 0;
        private static int _bY = 1;
        /// <summary>
        /// Top-left slot positions for up to four visible buttons, indexed by slot and then by _bX
        /// or _bY for x and y. For example, slot 0 is (83,108) and slot 3 is (878,108).
        /// </summary>
        private static int[,] _pos = new int[,] {{ 83,108,40,232}, {348,108,304,232}, {613,108,576,232}, {878, 108, 48, 448}};

        new private FormOmMain.IController MyController
        {
            get
            {
                if( base.Controller == null && DebugMode )
                {
                    // This section of code is to get around 2 built in aspects of the
                    // solution.  The first objective is to be able to get a design time
                    // look at the screen.  The second is to protect against a registry
                    // value called DEBUG_MODE.  When this registry value has a value of 1
                    // the field Controller is expected to be null.  This doesn't allow the
                    // application to run.  So here if Controller is null and the registry value
                    // DEBUG_MODE is equal to 1 this dummy controller will be used thus allowing
                    // the application to work.  If the controller were to be created in the
                    // constructor of the view the framework would find the DEBUG_MODE value
                    // and try to use that controller.  By delaying our controllers creation
                    // we can sneak by.
                    if( _dummy == null )
                    {
                        // Built once and kept in _dummy, so later reads of MyController return the
                        // same instance.
                        _dummy = new DummyController( null );
                    }
                    return _dummy;
                }
                // The as cast yields null if the base controller does not implement
                // FormOmMain.IController.
                return base.Controller as FormOmMain.IController;
            }
        }

        /// <summary>
        /// Only builds controls and the logger. No controller is created here, which the debug-mode
        /// note in MyController relies on.
        /// </summary>
        public FormOmMainXL( ViewSettings viewSettings ) : base( viewSettings ) {
            // Required for Windows Form Designer support
            InitializeComponent();

            _logger = new LoggingHelper("FormOmMainXL");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.secretHidden_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ActiveOrders_Button = new ImageButtonWithLabel();
            this.CompletedOrders_Button = new ImageButtonWithLabel();
            this.UploadQueue_Button = new ImageButtonWithLabel();
            this.ImportQueue_Button = new ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // secretHidden_Label
            // 
            this.secretHidden_Label.DatabaseKey = null;
            this.secretHidden_Label.Font = new System.Drawing.Font("Arial", 10F);
            this.secretHidden_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Unspecified;
            this.secretHidden_Label.ForeColor = System.Drawing.Color.White;
            this.secretHidden_Label.IdentifierForControl = null;
            this.secretHidden_Label.Location = new System.Drawing.Point(16, 88);
            this.secretHidden_Label.Name = "secretHidden_Label";
            this.secretHidden_Label.Size = new System.Drawing.Size(24, 24);
            this.secretHidden_Label.StaticContentControl = true;
            this.secretHidden_Label.TabIndex = 16;
            this.secretHidden_Label.Text = "  ";
            this.secretHidden_Label.TextAlignLocked = false;
            this.secretHidden_Label.TextColorKey = null;
            this.secretHidden_Label.TextDatabaseKey = null;
            this.secretHidden_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Unspecified;
            this.secretHidden_Label.TextMargin = 0;
            this.secretHidden_Label.TextOpacity = byte.MaxValue;
            this.secretHidden_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.secretHidden_Label.TextUseParentText = true;
            this.secretHidden_Label.Trimming = System.Drawing.StringTrimming.Word;
            this.secretHidden_Label.Click += new System.EventHandler(this.secretHidden_Label_Click);
            // 
            // ActiveOrders_Button
            // 
            this.ActiveOrders_Button.ButtonSize = new System.Drawing.Size(128, 128);
            this.ActiveOrders_Button.Checked = false;
            this.ActiveOrders_Button.DatabaseKey = "FormOmMain.ActiveQueueButton";
            this.ActiveOrders_Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OMButton;
            this.ActiveOrders_Button.Hilighted = false;
            this.ActiveOrders_Button.IdentifierForControl = null;
            this.ActiveOrders_Button.Location = new System.Drawing.Point(182, 191);
            this.ActiveOrders_Button.Name = "ActiveOrders_Button";
            this.ActiveOrders_Button.SecureLogging = false;
            this.ActiveOrders_Button.Size = new System.Drawing.Size(221, 223);
            this.ActiveOrders_Button.StaticContentControl = true;
            this.ActiveOrders_Button.TabIndex = 17;
            this.ActiveOrders_Button.Text = "imageButtonWithLabel1";
            this.ActiveOrders_Button.TextAlignLocked = false;
            this.ActiveOrders_Button.TextColorKey = "Dialog.ButtonText";
            this.ActiveOrders_Button.TextDatabaseKey = "FormOmActiveOrders.QueueListHeading";
            this.ActiveOrders_Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OMButton;
            this.ActiveOrders_Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ActiveOrders_Button.TextMargin = 0;
            this.ActiveOrders_Button.TextOpacity = byte.MaxValue;
            this.ActiveOrders_Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ActiveOrders_Button.TextUseParentText = false;
            this.ActiveOrders_Button.Trimming = System.Drawing.StringTrimming.Word;
            this.ActiveOrders_Button.UseVisualStyleBackColor = true;
            this.ActiveOrders_Button.Click += new System.EventHandler(this.activeOrders_Button_Click);
            // 
            // CompletedOrders_Button
            // 
            this.CompletedOrders_Button.ButtonSize = new System.Drawing.Size(128, 128);
            this.CompletedOrders_Button.Checked = false;
            this.CompletedOrders_Button.DatabaseKey = "FormOmMain.CompletedQueueButton";
            this.CompletedOrders_Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OMButton;
            this.CompletedOrders_Button.Hilighted = false;
            this.CompletedOrders_Button.IdentifierForControl = null;
            this.CompletedOrders_Button.Location = new System.Drawing.Point(457, 191);
            this.CompletedOrders_Button.Name = "CompletedOrders_Button";
            this.CompletedOrders_Button.SecureLogging = false;
            this.CompletedOrders_Button.Size = new System.Drawing.Size(221, 223);
            this.CompletedOrders_Button.StaticContentControl = true;
            this.CompletedOrders_Button.TabIndex = 18;
            this.CompletedOrders_Button.Text = "imageButtonWithLabel1";
            this.CompletedOrders_Button.TextAlignLocked = false;
            this.CompletedOrders_Button.TextColorKey = "Dialog.ButtonText";
            this.CompletedOrders_Button.TextDatabaseKey = "FormOmCompletedOrders.QueueListHeading";
            this.CompletedOrders_Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OMButton;
            this.CompletedOrders_Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.CompletedOrders_Button.TextMargin = 0;
            this.CompletedOrders_Button.TextOpacity = byte.MaxValue;
            this.CompletedOrders_Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.CompletedOrders_Button.TextUseParentText = false;
            this.CompletedOrders_Button.Trimming = System.Drawing.StringTrimming.Word;
            this.CompletedOrders_Button.UseVisualStyleBackColor = true;
            this.CompletedOrders_Button.Click += new System.EventHandler(this.completedOrders_Button_Click);
            // 
            // UploadQueue_Button
            // 
            this.UploadQueue_Button.ButtonSize = new System.Drawing.Size(128, 128);
            this.UploadQueue_Button.Checked = false;
            this.UploadQueue_Button.DatabaseKey = "FormOmMain.UploadQueueButton";
            this.UploadQueue_Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OMButton;
            this.UploadQueue_Button.Hilighted = false;
            this.UploadQueue_Button.IdentifierForControl = null;
            this.UploadQueue_Button.Location = new System.Drawing.Point(732, 191);
            this.UploadQueue_Button.Name = "UploadQueue_Button";
            this.UploadQueue_Button.SecureLogging = false;
            this.UploadQueue_Button.Size = new System.Drawing.Size(221, 223);
            this.UploadQueue_Button.StaticContentControl = true;
            this.UploadQueue_Button.TabIndex = 19;
            this.UploadQueue_Button.Text = "imageButtonWithLabel1";
            this.UploadQueue_Button.TextAlignLocked = false;
            this.UploadQueue_Button.TextColorKey = "Dialog.ButtonText";
            this.UploadQueue_Button.TextDatabaseKey = "FormOmUploadQueue.QueueListHeading";
            this.UploadQueue_Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OMButton;
            this.UploadQueue_Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.UploadQueue_Button.TextMargin = 0;
            this.UploadQueue_Button.TextOpacity = byte.MaxValue;
            this.UploadQueue_Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.UploadQueue_Button.TextUseParentText = false;
            this.UploadQueue_Button.Trimming = System.Drawing.StringTrimming.Word;
            this.UploadQueue_Button.UseVisualStyleBackColor = true;
            this.UploadQueue_Button.Click += new System.EventHandler(this.uploadQueue_Button_Click);
            // 
            // ImportQueue_Button
            // 
            this.ImportQueue_Button.ButtonSize = new System.Drawing.Size(128, 128);
            this.ImportQueue_Button.Checked = false;
            this.ImportQueue_Button.DatabaseKey = "FormOmMain.ImportQueueButton";
            this.ImportQueue_Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OMButton;
            this.ImportQueue_Button.Hilighted = false;
            this.ImportQueue_Button.IdentifierForControl = null;
            this.ImportQueue_Button.Location = new System.Drawing.Point(1007, 191);
            this.ImportQueue_Button.Name = "ImportQueue_Button";
            this.ImportQueue_Button.SecureLogging = false;
            this.ImportQueue_Button.Size = new System.Drawing.Size(221, 223);
            this.ImportQueue_Button.StaticContentControl = true;
            this.ImportQueue_Button.TabIndex = 20;
            this.ImportQueue_Button.Text = "imageButtonWithLabel1";
            this.ImportQueue_Button.TextAlignLocked = false;
            this.ImportQueue_Button.TextColorKey = "Dialog.ButtonText";
            this.ImportQueue_Button.TextDatabaseKey = "FormOmImportQueue.QueueListHeading";
            this.ImportQueue_Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OMButton;
            this.ImportQueue_Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ImportQueue_Button.TextMargin = 0;
            this.ImportQueue_Button.TextOpacity = byte.MaxValue;
            this.ImportQueue_Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ImportQueue_Button.TextUseParentText = false;
            this.ImportQueue_Button.Trimming = System.Drawing.StringTrimming.Word;
            this.ImportQueue_Button.UseVisualStyleBackColor = true;
            this.ImportQueue_Button.Click += new System.EventHandler(this.importQueue_Button_Click);
            // 
            // FormOmMainXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.ActiveOrders_Button);
            this.Controls.Add(this.CompletedOrders_Button);
            this.Controls.Add(this.UploadQueue_Button);
            this.Controls.Add(this.ImportQueue_Button);
            this.Controls.Add(this.secretHidden_Label);
            base.MessageTextKey = "FormOmMain.Message";
            this.Name = "FormOmMainXL";
            this.ShowInTaskbar = false;
            this.Text = "FormOmMain";
            // base class tab order leaves thes controls at the bottom of the tab order
            this.Controls.SetChildIndex(this.secretHidden_Label, 0);
            this.Controls.SetChildIndex(this.ImportQueue_Button, 0);
            this.Controls.SetChildIndex(this.UploadQueue_Button, 0);
            this.Controls.SetChildIndex(this.CompletedOrders_Button, 0);
            this.Controls.SetChildIndex(this.ActiveOrders_Button, 0);
            this.ResumeLayout(false);

        }
        #endregion

        public void KioskViewActivated()
        {
            // Starting from 0 here means a tap sequence on the hidden label never carries over
            // from an earlier visit.
            _secretCounter = 0;
            // Called before SetAllButtonsVisibility, so the show-button queries are asked only
            // after the controller has been told the form is entered.
            MyController.EnteringForm();
            SetAllButtonsVisibility();
        }

        /// <summary>
        /// The controller decides, through the returned ViewChange, whether this view is shown.
        /// </summary>
        public override ViewChange InitializeKioskFormView()
        {
            return MyController.ShouldShowForm();
        }

        public bool ActionVisible
        {
            get { return false; }
        }

        public string ActionGraphicKey
        {
            // not used, but still has keys to satisfy the IKioskActionSettings interface
            get { return "Navigate.Action.Done"; }
        }
        public string ActionTextKey
        {
            // not used, but still has keys to satisfy the IKioskActionSettings interface
            get { return "ICE_DONE"; }
        }
        public override bool PreviousVisible
        {
            get { return true; }
        }
        public override string PreviousBtnKey
        {
            get { return "Common.SmallDone"; }
        }
        public override string PreviousTextKey
        {
            get { return "Common.Done"; }
        }
        public override bool StartOverVisible
        {
            get { return false; }
        }
        public string PreviousReflectionKey
        {
            get { return "Common.SmallYellowReflection"; }
        }

        public string ActionReflectionKey
        {
            // not used, but still has keys to satisfy the IKioskActionSettings interface
            get { return null; }
        }

        public string StartOverReflectionKey
        {
            // not used, but still has keys to satisfy the IKioskActionSettings interface
            get { return null; }
        }

        /// <summary>
        /// Don't show the QM button at all.
        /// </summary>
        public override bool QueueManagerButtonVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Don't show the QM button at all.
        /// </summary>
        public override bool QueueManagerButtonVisibleWhenIdle
        {
            get { return false; }
        }

        protected override bool VerifyStartOver()
        {
            return true;   // I am anxious to leave here - so come on over.
        }
        protected override bool VerifyPrevious()
        {
            return true;  // I really have no problems to have with leaving this view.
        }

        /// <summary>
        /// Crossed on purpose in effect: the Done button, shown through PreviousVisible, runs the
        /// base start-over handling, not the base previous handling.
        /// </summary>
        public override void HandlePrevious()
        {
            base.HandleStartOver();
        }

        /// <summary>
        /// The reverse swap: a start-over request runs the base previous handling and always
        /// reports true.
        /// </summary>
        public override bool HandleStartOver()
        {
            base.HandlePrevious();
            return true;
        }

        /// <summary>
        /// Let the base class deal with this.
        /// </summary>
        public override void HandleTimeout()
        {
            // A timeout takes the same base start-over path as the Done button.
            base.HandleStartOver();
        }

        #region Event Handlers
        /// <summary>
        /// Each queue button handler only forwards the click. What happens next is decided by the
        /// controller.
        /// </summary>
        private void activeOrders_Button_Click(object sender, EventArgs e)
        {
            // Call the controller to handle the event.
            MyController.ActiveQueueButtonPressed();
        }

        private void completedOrders_Button_Click(object sender, EventArgs e)
        {
            // Call the controller to handle the event.
            MyController.CompletedQueueButtonPressed();
        }

        private void uploadQueue_Button_Click(object sender, EventArgs e)
        {
            // Call the controller to handle the event.
            MyController.UploadQueueButtonPressed();
        }

        private void importQueue_Button_Click(object sender, EventArgs e)
        {
            // Call the controller to handle the event.
            MyController.ImportQueueButtonPressed();
        }
        #endregion Event Handlers

        /// <summary>
        /// The active-orders button always takes slot 0, and each later button moves idx on by one
        /// only if it is shown. For example, if completed is hidden and upload and import are
        /// shown, upload goes to slot 1 at (348,108) and import to slot 2 at (613,108). With all
        /// four shown, idx reaches 3, the last row of _pos.
        /// </summary>
        private void SetAllButtonsVisibility()
        {
            int idx = 0;
            bool status;
            this.SetButtonVisibility(this.ActiveOrders_Button, idx, true);
            // The assignment keeps the controller's answer in status, so one call decides both the
            // slot increment and the visibility.
            if( status = MyController.ShouldShowCompletedQueueButton() ) idx++;
            this.SetButtonVisibility(this.CompletedOrders_Button, idx, status);
            if( status = MyController.ShouldShowUploadQueueButton() ) idx++;
            this.SetButtonVisibility(this.UploadQueue_Button, idx, status);
            if( status = MyController.ShouldShowImportQueueButton() ) idx++;
            this.SetButtonVisibility(this.ImportQueue_Button, idx, status);
        }

        /// <summary>
        /// Hidden buttons keep their previous location. Only visible ones are moved and brought in
        /// front of the other controls.
        /// </summary>
        private void SetButtonVisibility(ImageButton buttonC, int idx, bool visible)
        {
            if(visible)
                buttonC.Location = new System.Drawing.Point(_pos[idx,_bX],_pos[idx,_bY]);
            buttonC.Visible = visible;
            if(visible)
                buttonC.BringToFront();
        }

        private void secretHidden_Label_Click(object sender, EventArgs e)
        {
            // The post-increment compares the old count: taps one and two see 0 and 1 and only
            // count up. Tap three sees 2, resets to 0 and raises the alarm-queue action.
            if( _secretCounter++ >= 2)
            {
                _secretCounter = 0;
                // Call the controller to handle the event.
                MyController.AlarmQueueButtonPressed();
            }
        }
    }
}
