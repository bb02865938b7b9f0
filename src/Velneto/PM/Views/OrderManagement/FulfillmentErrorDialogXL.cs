/*
 * A full-screen dialog that shows a fulfillment error supplied by its controller and offers OK,
 * help, order-management and cancel-transaction buttons. InitializeKioskFormView takes the button
 * visibility and the error texts from the controller, logs what the user sees, and returns the
 * controller's ShouldShowForm decision. KioskViewActivated then centers the visible buttons in a
 * single row. Clicks are forwarded to the controller, except help, which opens a modal
 * PopUpHelpXL. On suspension the dialog brings its task container back to the front, and on
 * removal it calls LeavingForm.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponentsXL;
using Velneto.PM.Views.OnlineHelp;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Text;

namespace Velneto.PM.Views.OrderManagement {
    /// <summary>
    /// A dialog to report AppFed errors.
    /// </summary>
    public partial class FulfillmentErrorDialogXL : Velneto.PM.GUIComponents.KioskFormBaseXL,
       Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition,
       Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition2,
       Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition3
    {
        private IContainer components;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel MyBkgnd;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel ErrorMessageLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel OkButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel HelpMeButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel OrderManButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel CancelTransactionButton;

        /// <summary>
        /// _logger is created first so the catch block can log a failed attribute read. A failure
        /// is only warned about, and construction goes on with the default background key.
        /// </summary>
        public FulfillmentErrorDialogXL(ViewSettings viewSettings) : base(viewSettings) {
            _logger = new LoggingHelper("FulfillmentErrorDialogXL");
            
            try{
                // A missing attribute yields the empty default, and that keeps the field
                // initializer's value.
                string x = viewSettings.Navigator.GetAttribute("BackgroundDatabaseKey", "");
                if (x != null && x.Length > 0)
                    _backgroundDatabaseKey = x;
            } catch (Exception e){
                _logger.LogWarn("Problem getting values from ViewXml. Exception={0}", e.ToString());
            }
            
            // This call is required by the Win Form Designer.
            InitializeComponent();   
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            // Owned components are disposed only on an explicit Dispose(true).
            if( disposing ) {
                if(components != null) {
                    components.Dispose();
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
            this.MyBkgnd = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.ErrorMessageLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.OkButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.HelpMeButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.OrderManButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.CancelTransactionButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // MyBkgnd
            // 
            this.MyBkgnd.DatabaseKey = "BORDER_PANEL_DLG_INFO";
            this.MyBkgnd.Location = new System.Drawing.Point(295, 358);
            this.MyBkgnd.Name = "MyBkgnd";
            this.MyBkgnd.Size = new System.Drawing.Size(1330, 452);
            this.MyBkgnd.TabIndex = 8;
            // 
            // ErrorMessageLabel
            // 
            this.ErrorMessageLabel.DatabaseKey = "Common.OK";
            this.ErrorMessageLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.ErrorMessageLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.ErrorMessageLabel.ForeColor = System.Drawing.Color.White;
            this.ErrorMessageLabel.IdentifierForControl = null;
            this.ErrorMessageLabel.Location = new System.Drawing.Point(410, 380);
            this.ErrorMessageLabel.Name = "ErrorMessageLabel";
            this.ErrorMessageLabel.Size = new System.Drawing.Size(1120, 240);
            this.ErrorMessageLabel.StaticContentControl = true;
            this.ErrorMessageLabel.TabIndex = 9;
            this.ErrorMessageLabel.Text = "ErrorMessageLabel";
            this.ErrorMessageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ErrorMessageLabel.TextAlignLocked = false;
            this.ErrorMessageLabel.TextColorKey = "FulfillmentErrorDialog.MessageText";
            this.ErrorMessageLabel.TextDatabaseKey = "Common.OK";
            this.ErrorMessageLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.ErrorMessageLabel.TextMargin = 0;
            this.ErrorMessageLabel.TextOpacity = 255;
            this.ErrorMessageLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ErrorMessageLabel.TextUseParentText = true;
            this.ErrorMessageLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // OkButton
            // 
            this.OkButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.OkButton.Checked = false;
            this.OkButton.DatabaseKey = "Common.CheckmarkLg";
            this.OkButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogTitle;
            this.OkButton.Hilighted = false;
            this.OkButton.IdentifierForControl = null;
            this.OkButton.Location = new System.Drawing.Point(579, 635);
            this.OkButton.Name = "OkButton";
            this.OkButton.SecureLogging = false;
            this.OkButton.Size = new System.Drawing.Size(200, 150);
            this.OkButton.StaticContentControl = true;
            this.OkButton.TabIndex = 18;
            this.OkButton.Text = "imageButtonWithLabel1";
            this.OkButton.TextAlignLocked = false;
            this.OkButton.TextColorKey = "Dialog.ButtonText";
            this.OkButton.TextDatabaseKey = "Common.OK";
            this.OkButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogTitle;
            this.OkButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.OkButton.TextMargin = 0;
            this.OkButton.TextOpacity = 255;
            this.OkButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.OkButton.TextUseParentText = false;
            this.OkButton.Trimming = System.Drawing.StringTrimming.Word;
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // HelpMeButton
            // 
            this.HelpMeButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.HelpMeButton.Checked = false;
            this.HelpMeButton.DatabaseKey = "Common.SmallHelp";
            this.HelpMeButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogTitle;
            this.HelpMeButton.Hilighted = false;
            this.HelpMeButton.IdentifierForControl = null;
            this.HelpMeButton.Location = new System.Drawing.Point(789, 635);
            this.HelpMeButton.Name = "HelpMeButton";
            this.HelpMeButton.SecureLogging = false;
            this.HelpMeButton.Size = new System.Drawing.Size(200, 150);
            this.HelpMeButton.StaticContentControl = true;
            this.HelpMeButton.TabIndex = 19;
            this.HelpMeButton.Text = "imageButtonWithLabel1";
            this.HelpMeButton.TextAlignLocked = false;
            this.HelpMeButton.TextColorKey = "Dialog.ButtonText";
            this.HelpMeButton.TextDatabaseKey = "OmFed.ShowMeHow";
            this.HelpMeButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogTitle;
            this.HelpMeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.HelpMeButton.TextMargin = 0;
            this.HelpMeButton.TextOpacity = 255;
            this.HelpMeButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.HelpMeButton.TextUseParentText = false;
            this.HelpMeButton.Trimming = System.Drawing.StringTrimming.Word;
            this.HelpMeButton.UseVisualStyleBackColor = true;
            this.HelpMeButton.Click += new System.EventHandler(this.HelpMeButton_Click);
            // 
            // OrderManButton
            // 
            this.OrderManButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.OrderManButton.Checked = false;
            this.OrderManButton.DatabaseKey = "OmFed.OrderManagementLg";
            this.OrderManButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogTitle;
            this.OrderManButton.Hilighted = false;
            this.OrderManButton.IdentifierForControl = null;
            this.OrderManButton.Location = new System.Drawing.Point(999, 635);
            this.OrderManButton.Name = "OrderManButton";
            this.OrderManButton.SecureLogging = false;
            this.OrderManButton.Size = new System.Drawing.Size(200, 150);
            this.OrderManButton.StaticContentControl = true;
            this.OrderManButton.TabIndex = 20;
            this.OrderManButton.Text = "imageButtonWithLabel1";
            this.OrderManButton.TextAlignLocked = false;
            this.OrderManButton.TextColorKey = "Dialog.ButtonText";
            this.OrderManButton.TextDatabaseKey = "OmFed.OrderManagement";
            this.OrderManButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogTitle;
            this.OrderManButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.OrderManButton.TextMargin = 0;
            this.OrderManButton.TextOpacity = 255;
            this.OrderManButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.OrderManButton.TextUseParentText = false;
            this.OrderManButton.Trimming = System.Drawing.StringTrimming.Word;
            this.OrderManButton.UseVisualStyleBackColor = true;
            this.OrderManButton.Click += new System.EventHandler(this.OrderManButton_Click);
            // 
            // CancelTransactionButton
            // 
            this.CancelTransactionButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.CancelTransactionButton.Checked = false;
            this.CancelTransactionButton.DatabaseKey = "Common.CancelLarge";
            this.CancelTransactionButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogTitle;
            this.CancelTransactionButton.Hilighted = false;
            this.CancelTransactionButton.IdentifierForControl = null;
            this.CancelTransactionButton.Location = new System.Drawing.Point(1209, 635);
            this.CancelTransactionButton.Name = "CancelTransactionButton";
            this.CancelTransactionButton.SecureLogging = false;
            this.CancelTransactionButton.Size = new System.Drawing.Size(200, 150);
            this.CancelTransactionButton.StaticContentControl = true;
            this.CancelTransactionButton.TabIndex = 21;
            this.CancelTransactionButton.Text = "imageButtonWithLabel1";
            this.CancelTransactionButton.TextAlignLocked = false;
            this.CancelTransactionButton.TextColorKey = "Dialog.ButtonText";
            this.CancelTransactionButton.TextDatabaseKey = "Common.CancelTransaction";
            this.CancelTransactionButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogTitle;
            this.CancelTransactionButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.CancelTransactionButton.TextMargin = 0;
            this.CancelTransactionButton.TextOpacity = 255;
            this.CancelTransactionButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.CancelTransactionButton.TextUseParentText = false;
            this.CancelTransactionButton.Trimming = System.Drawing.StringTrimming.Word;
            this.CancelTransactionButton.UseVisualStyleBackColor = true;
            this.CancelTransactionButton.Click += new System.EventHandler(this.CancelTransactionButton_Click);
            // 
            // FulfillmentErrorDialogXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.CancelTransactionButton);
            this.Controls.Add(this.OrderManButton);
            this.Controls.Add(this.HelpMeButton);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.ErrorMessageLabel);
            this.Controls.Add(this.MyBkgnd);
            this.Name = "FulfillmentErrorDialogXL";
            this.ShowInTaskbar = false;
            this.Text = "FulfillmentErrorDialogXL";
            this.Controls.SetChildIndex(this.MyBkgnd, 0);
            this.Controls.SetChildIndex(this.ErrorMessageLabel, 0);
            this.Controls.SetChildIndex(this.OkButton, 0);
            this.Controls.SetChildIndex(this.HelpMeButton, 0);
            this.Controls.SetChildIndex(this.OrderManButton, 0);
            this.Controls.SetChildIndex(this.CancelTransactionButton, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Debug-mode controller with fixed values: all three optional buttons visible, sample
        /// error and alarm texts, help code 0 and empty help names.
        /// </summary>
        public class DummyController : Microsoft.ApplicationBlocks.UIProcess.KioskFormController, FulfillmentErrorDialog.IController {
            
            public DummyController(Navigator navigator) : base(navigator) {
            }

            #region IController Members

            public void EnteringForm() {
            }

            public void LeavingForm() {
            }

            public ViewChange ShouldShowForm() {
                return ViewChange.None;
            }

            public bool HelpButtonVisible {
                get {
                    return true;
                }
            }
            public bool OrderManagementButtonVisible {
                get {
                    return true;
                }
            }
            public bool CancelTransactionButtonVisible {
                get {
                    return true;
                }
            }

            public string ErrorText {
                get {
                    return "oK";
                }
            }

            public string ErrorAlarmKey {
                get {
                    return "12-foo";
                }
            }

            public string ErrorAlarmBOOderId {
                get {
                    return "0001";
                }
            }

            public void OkButtonTouched() {
            }

            public void HelpButtonTouched() {
            }
            public void OrderManagementButtonTouched() {
            }
            public void CancelTransactionButtonTouched() {
            }

            public int HelpCode {
                get {
                    return 0;
                }
            }

            public string HelpSourceName {
                get {
                    return "";
                }
            }

            public string HelpDeviceName {
                get {
                    return "";
                }
            }

            public string ErrorDetail {
               get {
                   return "";
               }
            }
            #endregion
        }
        
        private LoggingHelper _logger;
        private DummyController _dummy;
        /// <summary>
        /// Each access returns the attached Controller cast to FulfillmentErrorDialog.IController.
        /// In debug mode with no controller, one cached DummyController is used instead. In any
        /// other case a missing or mismatched controller gives null.
        /// </summary>
        private FulfillmentErrorDialog.IController MyController {
            get {
                if (Controller == null && DebugMode) {
                    if (_dummy == null) {
                        _dummy = new DummyController(null);
                    }
                    return _dummy;
                } else {
                    return this.Controller as FulfillmentErrorDialog.IController;
                }
            }
        }
        
        #region IKioskViewTransition Members
        public override bool CartVisible {
            get {
                return false;
            }
        }
        /// <summary>
        /// Default background key; the constructor replaces it when the view's
        /// BackgroundDatabaseKey attribute is non-empty.
        /// </summary>
        private string _backgroundDatabaseKey = "Dialog.Background.Alert.Clerk";
        private System.Collections.ArrayList controlsAdded = new ArrayList();

        /// <summary>
        /// Layout uses the Visible flags that InitializeKioskFormView set from the controller.
        /// </summary>
        public void KioskViewActivated() {
            MyController.EnteringForm();

            // Each button gets a 250-pixel slot, and a 150-pixel button is centered in it. Example
            // with all four buttons visible: left edge 960-250*4/2=460, offset 50, so the buttons
            // sit at x=510, 760, 1010 and 1260. With only OK visible: 960-125=835, so OK sits at
            // 885.
            int buttonWidth = 250;
            int buttonSize = 150;
            // 1080-150-300 = 630, the top of the button row.
            int buttonTop = 1080 - 150 - 300;
            // Starts at 1 because OK is always placed.
            int numButtons = 1;

            if (this.OrderManButton.Visible)
                numButtons += 1;
            if (this.HelpMeButton.Visible)
                numButtons += 1;
            if (this.CancelTransactionButton.Visible)
                numButtons += 1;


            // Centers the row on x=960, half of the 1920-pixel client width.
            int buttonLeft = 960 - (buttonWidth * numButtons / 2);
            int offset = (buttonWidth - buttonSize) / 2;

            OkButton.Location = new Point(buttonLeft + offset, buttonTop);

            // Slots are filled in the order OK, Help, Order management, Cancel. A hidden button
            // gets no slot, so the others close up.
            buttonLeft += buttonWidth;
            if (this.HelpMeButton.Visible){
                HelpMeButton.Location = new Point(buttonLeft + offset, buttonTop);
                buttonLeft += buttonWidth;
            }
            if (this.OrderManButton.Visible) {
                OrderManButton.Location = new Point(buttonLeft + offset, buttonTop);
                buttonLeft += buttonWidth;
            }
            
            if (this.CancelTransactionButton.Visible)
                CancelTransactionButton.Location = new Point(buttonLeft + offset, buttonTop);
        }

        public void KioskViewSuspended() {
            // BeginInvoke queues ForceToFront on the form's message loop, so it runs after this
            // suspension call has returned, not during it.
            this.BeginInvoke(new EventHandler(ForceToFront));
        }

        private void ForceToFront(object sender, EventArgs args) {
            Microsoft.ApplicationBlocks.UIProcess.KioskFormViewManager.BringTaskContainerToFront(base.TaskId);
        }

        public void KioskViewReActivated() {}
        #endregion

        /// <summary>
        /// Visibility and texts are set before ShouldShowForm is consulted, so the form is fully
        /// prepared even if the controller then redirects.
        /// </summary>
        public override ViewChange InitializeKioskFormView() {
            HelpMeButton.Visible = MyController.HelpButtonVisible;
            CancelTransactionButton.Visible = MyController.CancelTransactionButtonVisible;
            OrderManButton.Visible = MyController.OrderManagementButtonVisible;
            // The controller's ErrorText is used as the label's text database key, not as literal
            // text.
            ErrorMessageLabel.TextDatabaseKey = MyController.ErrorText;
            // Both MessageTextKey and MessageText get the alarm key and back-office order id on
            // two lines, for example "12-foo\n0001" from the dummy controller.
            MessageTextKey = MessageText = MyController.ErrorAlarmKey + "\n" + MyController.ErrorAlarmBOOderId;
            StringBuilder sb = new StringBuilder();
            sb.Append("FulfillmentErrorDialogXL displayed to the user:\n");
            sb.Append(ErrorMessageLabel.TextDatabaseKey);
            sb.Append("\n");
            sb.Append(MessageText);
            _logger.LogInfo(sb.ToString());
            return MyController.ShouldShowForm();
        }
        #region Navigation stuff
        private void OkButton_Click(object sender, System.EventArgs e) {
            MyController.OkButtonTouched();
        }

        private void HelpMeButton_Click(object sender, System.EventArgs e) {
            // The help popup gets two arguments: the device name resolved to display text through
            // MediaSupport, and the raw error detail.
            string[] arr = new string[2] { MediaSupport.Instance.GetTextString(MyController.HelpDeviceName), MyController.ErrorDetail };
            // ShowDialog blocks until the popup closes, and the using block then disposes it.
            using (Velneto.PM.Views.OnlineHelp.PopUpHelpXL uiDialog = new Velneto.PM.Views.OnlineHelp.PopUpHelpXL(MyController.HelpSourceName, MyController.HelpCode, arr)) {
                uiDialog.ShowDialog(this);
            }
        }
        private void OrderManButton_Click(object sender, System.EventArgs e) {
            MyController.OrderManagementButtonTouched();
        }
        private void CancelTransactionButton_Click(object sender, System.EventArgs e) {
            MyController.CancelTransactionButtonTouched();
        }

        public override bool PreviousVisible {
            get { return false; }
        }
        public override bool StartOverVisible {
            get { return false; }
        }
        public override bool QueueManagerButtonVisible {
            get { return false; }
        }

        #region IKioskViewTransition3 Members
        /// <summary>
        /// Counterpart of the EnteringForm call in KioskViewActivated; it lets the controller clean
        /// up when the view is removed.
        /// </summary>
        public void KioskViewRemoved() {
            MyController.LeavingForm();
        }
        #endregion

        public override void HandleTimeout() {
            // Timeout takes the same path as start-over, through the virtual HandleStartOver.
            HandleStartOver();
        }
        #endregion /* Navigation stuff */
    }
}
