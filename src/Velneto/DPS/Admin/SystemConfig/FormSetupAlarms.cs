/*
 * Shows and edits two alarm settings, system alarms and incoming network order alarms, each with
 * an on/off toggle and a duration box, while the values themselves live in an IController. On
 * activation the form asks the controller for its current values, fills the controls and clears
 * the changed flag. Toggle clicks are written to the controller at once. Duration text is only
 * parsed and pushed when Save is pressed, just before SaveBtnClicked. RefreshView enables Save
 * only after an edit and makes each duration box editable only while its toggle is checked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.DPS.AppObjects;

namespace Velneto.DPS.Admin.SystemConfig
{
    /// <summary>
    /// Form to allow customers to change settings for alarm display and duration
    /// </summary>
    public class FormSetupAlarms : FormSetupBase, IKioskViewTransition
    {
        /// <summary>
        /// Used to notify the Admin Menu Controller that some settings have been modified
        /// </summary>
        private bool _bSettingsChanged = false;

        /// <summary>
        /// Receives the conversion failures from btnSave_Click and any exception raised inside
        /// RefreshView.
        /// </summary>
        private LoggingHelper _log = new LoggingHelper("FormSetupAlarms");

        /// <summary>
        /// Admin Setup Alarms Form Controller
        /// </summary>
        public interface IController
        {
            /// <summary>
            /// Called when the Form's KioskViewActivated method is called
            /// </summary>
            void EnteringForm();
            
            /// <summary>
            /// Called when the save button is clicked
            /// </summary>
            void SaveBtnClicked();

            /// <summary>
            /// Called when the cancel button is clicked
            /// </summary>
            void CancelBtnClicked();

            /// <summary>
            /// Enable / Disable System Alarms
            /// </summary>
            bool SystemAlarmsEnabled { get; set; }

            /// <summary>
            /// Enable / Disable the Incoming Network Order Alarms
            /// </summary>
            bool NetworkOrderAlarmsEnabled { get; set; }

            /// <summary>
            /// Duration of the system alarms
            /// </summary>
            int SystemAlarmDuration { get; set; }

            /// <summary>
            /// Duration of the incoming network order alarms
            /// </summary>
            int NetworkOrderAlarmDuration { get; set; }
        }

        /// <summary>
        /// Initializes all controls on the FormSetupAlarms form
        /// </summary>
        public FormSetupAlarms( ViewSettings viewSettings ) : base( viewSettings )
        {
            // The base constructor runs first, so inherited controls such as lblTitle, btnSave and
            // btnCancel already exist when InitializeComponent configures and reorders them.
            this.InitializeComponent();
        }

        /// <summary>
        /// Controller of this form
        /// </summary>
        private IController MyController
        {
            // The as cast yields null when the base controller does not implement IController, and
            // every handler here dereferences it without a check, so that case throws
            // NullReferenceException.
            get { return base.Controller as IController; }
        }

        #region Event Handlers

        /// <summary>
        /// Called when the form is activated
        /// </summary>
        public void KioskViewActivated()
        {
            // The controller is told first, so the property reads below see whatever state
            // EnteringForm prepares.
            MyController.EnteringForm();
            btnEnableSystemAlarms.Checked = MyController.SystemAlarmsEnabled;
            btnEnableNetworkOrderAlarms.Checked = MyController.NetworkOrderAlarmsEnabled;
            // Assigning Text raises TextChanged when the value differs, which runs the duration
            // handlers and sets _bSettingsChanged to true.
            this.txtAlarmDurationSystem.Text = MyController.SystemAlarmDuration.ToString();
            this.txtAlarmDurationNetworkOrder.Text = MyController.NetworkOrderAlarmDuration.ToString();

            // Clears the dirty flag that the Text assignments above may have set; without this,
            // Save would be enabled on entry before the user changes anything.
            _bSettingsChanged = false;
            this.RefreshView();
        }

        /// <summary>
        /// Called when the Enable System Alarms button is clicked
        /// </summary>
        /// <param name="sender">Control that fired the event</param>
        /// <param name="e">Event Args</param>
        private void btnEnableSystemAlarms_Click( object sender, System.EventArgs e )
        {
            // Unlike the durations, the toggle state goes to the controller immediately, so it is
            // already applied there before Save or Cancel.
            _bSettingsChanged = true;
            MyController.SystemAlarmsEnabled = this.btnEnableSystemAlarms.Checked;
            RefreshView();
        }

        /// <summary>
        /// Called when the Enable Incoming Network Order Alarms button is clicked
        /// </summary>
        /// <param name="sender">Control that fired the event</param>
        /// <param name="e">Event Args</param>
        private void btnEnableNetworkOrderAlarms_Click( object sender, System.EventArgs e )
        {
            _bSettingsChanged = true;
            MyController.NetworkOrderAlarmsEnabled = this.btnEnableNetworkOrderAlarms.Checked;
            RefreshView();
        }

        /// <summary>
        /// Called when the Alarm Duration System text box is modified
        /// </summary>
        /// <param name="sender">Control that fired the event</param>
        /// <param name="e">Event Args</param>
        private void txtAlarmDurationSystem_TextChanged( object sender, System.EventArgs e )
        {
            // Only marks the form dirty; the text is not validated or converted until Save.
            _bSettingsChanged = true;
            RefreshView();
        }

        /// <summary>
        /// Called when the Alarm Duration Incoming Network Order text box is modified
        /// </summary>
        /// <param name="sender">Control that fired the event</param>
        /// <param name="e">Event Args</param>
        private void txtAlarmDurationNetworkOrder_TextChanged( object sender, System.EventArgs e )
        {
            // This handler is also subscribed to lblUnitsNetworkOrder.Click in
            // InitializeComponent, so clicking that label enables Save as well.
            _bSettingsChanged = true;
            RefreshView();
        }

        /// <summary>
        /// Called when the Done Button is clicked
        /// </summary>
        /// <param name="sender">Control that fired the event</param>
        /// <param name="e">Event Args</param>
        protected override void btnSave_Click( object sender, System.EventArgs e )
        {
            // A duration that fails to convert falls back to 0. For example, "45" stores 45, while
            // empty text makes Convert.ToInt32 throw FormatException, which is logged, and 0 is
            // stored.
            int newAlarmDuration = 0;

            try
            {
                newAlarmDuration = Convert.ToInt32( this.txtAlarmDurationSystem.Text );
            }
            catch ( Exception ex )
            {
                _log.LogErr( "Exception while converting the value for system alarm duration to an integer. {0}", ex.ToString() );
            }
            MyController.SystemAlarmDuration = newAlarmDuration;
            // Reset so that a failed second conversion stores 0 instead of reusing the system
            // duration parsed above.
            newAlarmDuration = 0;
            try
            {
                newAlarmDuration = Convert.ToInt32( this.txtAlarmDurationNetworkOrder.Text );
            }
            catch ( Exception ex )
            {
                _log.LogErr( "Exception while converting the value for incoming network order alarm duration to an integer. {0}", ex.ToString() );
            }
            // Both durations are parsed even when their boxes are disabled, so a disabled box
            // still sends its last text.
            MyController.NetworkOrderAlarmDuration = newAlarmDuration;

            // Both durations are set before this call, so the controller sees the new values when
            // it handles the save. The toggles were already pushed on click.
            MyController.SaveBtnClicked();
        }

        /// <summary>
        /// Called when the Cancel Button is clicked
        /// </summary>
        /// <param name="sender">Control that fired the event</param>
        /// <param name="e">Event Args</param>
        protected override void btnCancel_Click( object sender, System.EventArgs e )
        {
            // Nothing is pushed here, and toggle changes already written to the controller by the
            // click handlers are not reverted by this form.
            HandlePrevious();
        }


        #endregion

        /// <summary>
        /// Performs all necessary changes to the form
        /// </summary>
        private void RefreshView()
        {
            try
            {
                // Save stays disabled until an edit is made after the most recent
                // KioskViewActivated. The handlers set this flag to true and only activation sets
                // it back to false.
                btnSave.Enabled = _bSettingsChanged;
                // Each duration box follows its own toggle, so turning an alarm off locks its
                // duration without clearing the text.
                this.txtAlarmDurationSystem.Enabled = this.btnEnableSystemAlarms.Checked;
                this.txtAlarmDurationNetworkOrder.Enabled = this.btnEnableNetworkOrderAlarms.Checked;
            }
            catch ( Exception ex )
            {
                // Errors are logged and swallowed, so a failure here leaves the controls in
                // whatever state they reached before the exception.
                _log.LogErr( "Exception occurred while refreshing the form. {0}", ex.ToString() );
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblEnableAlarms;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnEnableSystemAlarms;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnEnableNetworkOrderAlarms;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblEnableSystemAlarms;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblEnableNetworkOrderAlarms;
        /// <summary>
        /// MaxLength 5 limits the text to five characters, so an all-digit entry is at most 99999,
        /// well within Int32 range for the conversion in btnSave_Click.
        /// </summary>
        private NumericTextBox txtAlarmDurationSystem;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imgAlarmDurationSystem;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblUnitsSystem;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblAlarmDurationSystem;
        private NumericTextBox txtAlarmDurationNetworkOrder;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imgAlarmDurationNetworkOrder;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblUnitsNetworkOrder;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblAlarmDurationNetworkOrder;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblEnableAlarms = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnEnableSystemAlarms = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.btnEnableNetworkOrderAlarms = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblEnableSystemAlarms = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblEnableNetworkOrderAlarms = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imgAlarmDurationSystem = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.lblUnitsSystem = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblAlarmDurationSystem = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imgAlarmDurationNetworkOrder = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.lblUnitsNetworkOrder = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblAlarmDurationNetworkOrder = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.txtAlarmDurationNetworkOrder = new NumericTextBox();
            this.txtAlarmDurationSystem = new NumericTextBox();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "FormSetupAlarms.lblTitle";
            this.lblTitle.TextDatabaseKey = "FormSetupAlarms.lblTitle";
            // 
            // lblEnableAlarms
            // 
            this.lblEnableAlarms.DatabaseKey = "FormSetupAlarms.lblEnableAlarms";
            this.lblEnableAlarms.Font = new System.Drawing.Font( "Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.lblEnableAlarms.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MAIN;
            this.lblEnableAlarms.ForeColor = System.Drawing.Color.FromArgb(72,72,72);
            this.lblEnableAlarms.IdentifierForControl = null;
            this.lblEnableAlarms.Location = new System.Drawing.Point( 30, 49 );
            this.lblEnableAlarms.Name = "lblEnableAlarms";
            this.lblEnableAlarms.Size = new System.Drawing.Size( 488, 43 );
            this.lblEnableAlarms.StaticContentControl = true;
            this.lblEnableAlarms.TabIndex = 218;
            this.lblEnableAlarms.Text = "label";
            this.lblEnableAlarms.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblEnableAlarms.TextAlignLocked = false;
            this.lblEnableAlarms.TextColorKey = null;
            this.lblEnableAlarms.TextDatabaseKey = "FormSetupAlarms.lblEnableAlarms";
            this.lblEnableAlarms.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MAIN;
            this.lblEnableAlarms.TextMargin = 0;
            this.lblEnableAlarms.TextOpacity = 255;
            this.lblEnableAlarms.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblEnableAlarms.TextUseParentText = true;
            this.lblEnableAlarms.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnEnableSystemAlarms
            // 
            this.btnEnableSystemAlarms.Checked = false;
            this.btnEnableSystemAlarms.DatabaseKey = "CommonAdminForm.Checkbox";
            this.btnEnableSystemAlarms.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BUTTON;
            this.btnEnableSystemAlarms.Hilighted = false;
            this.btnEnableSystemAlarms.IdentifierForControl = null;
            this.btnEnableSystemAlarms.Location = new System.Drawing.Point( 48, 102 );
            this.btnEnableSystemAlarms.Name = "btnEnableSystemAlarms";
            this.btnEnableSystemAlarms.SecureLogging = false;
            this.btnEnableSystemAlarms.Size = new System.Drawing.Size( 43, 43 );
            this.btnEnableSystemAlarms.StaticContentControl = true;
            this.btnEnableSystemAlarms.TabIndex = 217;
            this.btnEnableSystemAlarms.Text = "EnableHDDBtn";
            this.btnEnableSystemAlarms.TextAlignLocked = false;
            this.btnEnableSystemAlarms.TextColorKey = null;
            this.btnEnableSystemAlarms.TextDatabaseKey = null;
            this.btnEnableSystemAlarms.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BUTTON;
            this.btnEnableSystemAlarms.TextMargin = 0;
            this.btnEnableSystemAlarms.TextOpacity = 255;
            this.btnEnableSystemAlarms.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnEnableSystemAlarms.TextUseParentText = false;
            this.btnEnableSystemAlarms.Trimming = System.Drawing.StringTrimming.Word;
            this.btnEnableSystemAlarms.Click += new System.EventHandler( this.btnEnableSystemAlarms_Click );
            // 
            // btnEnableNetworkOrderAlarms
            // 
            this.btnEnableNetworkOrderAlarms.Checked = false;
            this.btnEnableNetworkOrderAlarms.DatabaseKey = "CommonAdminForm.Checkbox";
            this.btnEnableNetworkOrderAlarms.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BUTTON;
            this.btnEnableNetworkOrderAlarms.Hilighted = false;
            this.btnEnableNetworkOrderAlarms.IdentifierForControl = null;
            this.btnEnableNetworkOrderAlarms.Location = new System.Drawing.Point( 48, 234 );
            this.btnEnableNetworkOrderAlarms.Name = "btnEnableNetworkOrderAlarms";
            this.btnEnableNetworkOrderAlarms.SecureLogging = false;
            this.btnEnableNetworkOrderAlarms.Size = new System.Drawing.Size( 43, 43 );
            this.btnEnableNetworkOrderAlarms.StaticContentControl = true;
            this.btnEnableNetworkOrderAlarms.TabIndex = 219;
            this.btnEnableNetworkOrderAlarms.Text = "EnableHDDBtn";
            this.btnEnableNetworkOrderAlarms.TextAlignLocked = false;
            this.btnEnableNetworkOrderAlarms.TextColorKey = null;
            this.btnEnableNetworkOrderAlarms.TextDatabaseKey = null;
            this.btnEnableNetworkOrderAlarms.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BUTTON;
            this.btnEnableNetworkOrderAlarms.TextMargin = 0;
            this.btnEnableNetworkOrderAlarms.TextOpacity = 255;
            this.btnEnableNetworkOrderAlarms.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnEnableNetworkOrderAlarms.TextUseParentText = false;
            this.btnEnableNetworkOrderAlarms.Trimming = System.Drawing.StringTrimming.Word;
            this.btnEnableNetworkOrderAlarms.Click += new System.EventHandler( this.btnEnableNetworkOrderAlarms_Click );
            // 
            // lblEnableSystemAlarms
            // 
            this.lblEnableSystemAlarms.DatabaseKey = "FormSetupAlarms.lblEnableSystemAlarms";
            this.lblEnableSystemAlarms.Font = new System.Drawing.Font( "Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.lblEnableSystemAlarms.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MAIN;
            this.lblEnableSystemAlarms.ForeColor = System.Drawing.Color.FromArgb(72,72,72);
            this.lblEnableSystemAlarms.IdentifierForControl = null;
            this.lblEnableSystemAlarms.Location = new System.Drawing.Point( 104, 104 );
            this.lblEnableSystemAlarms.Name = "lblEnableSystemAlarms";
            this.lblEnableSystemAlarms.Size = new System.Drawing.Size( 759, 48 );
            this.lblEnableSystemAlarms.StaticContentControl = true;
            this.lblEnableSystemAlarms.TabIndex = 300;
            this.lblEnableSystemAlarms.Text = "HDDStorageEnableLbl";
            this.lblEnableSystemAlarms.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblEnableSystemAlarms.TextAlignLocked = false;
            this.lblEnableSystemAlarms.TextColorKey = null;
            this.lblEnableSystemAlarms.TextDatabaseKey = "FormSetupAlarms.lblEnableSystemAlarms";
            this.lblEnableSystemAlarms.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MAIN;
            this.lblEnableSystemAlarms.TextMargin = 0;
            this.lblEnableSystemAlarms.TextOpacity = 255;
            this.lblEnableSystemAlarms.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblEnableSystemAlarms.TextUseParentText = true;
            this.lblEnableSystemAlarms.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblEnableNetworkOrderAlarms
            // 
            this.lblEnableNetworkOrderAlarms.DatabaseKey = "FormSetupAlarms.lblEnableNetworkOrderAlarms";
            this.lblEnableNetworkOrderAlarms.Font = new System.Drawing.Font( "Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.lblEnableNetworkOrderAlarms.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MAIN;
            this.lblEnableNetworkOrderAlarms.ForeColor = System.Drawing.Color.FromArgb(72,72,72);
            this.lblEnableNetworkOrderAlarms.IdentifierForControl = null;
            this.lblEnableNetworkOrderAlarms.Location = new System.Drawing.Point( 104, 236 );
            this.lblEnableNetworkOrderAlarms.Name = "lblEnableNetworkOrderAlarms";
            this.lblEnableNetworkOrderAlarms.Size = new System.Drawing.Size( 759, 48 );
            this.lblEnableNetworkOrderAlarms.StaticContentControl = true;
            this.lblEnableNetworkOrderAlarms.TabIndex = 301;
            this.lblEnableNetworkOrderAlarms.Text = "HDDStorageEnableLbl";
            this.lblEnableNetworkOrderAlarms.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblEnableNetworkOrderAlarms.TextAlignLocked = false;
            this.lblEnableNetworkOrderAlarms.TextColorKey = null;
            this.lblEnableNetworkOrderAlarms.TextDatabaseKey = "FormSetupAlarms.lblEnableNetworkOrderAlarms";
            this.lblEnableNetworkOrderAlarms.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MAIN;
            this.lblEnableNetworkOrderAlarms.TextMargin = 0;
            this.lblEnableNetworkOrderAlarms.TextOpacity = 255;
            this.lblEnableNetworkOrderAlarms.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblEnableNetworkOrderAlarms.TextUseParentText = true;
            this.lblEnableNetworkOrderAlarms.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imgAlarmDurationSystem
            // 
            this.imgAlarmDurationSystem.DatabaseKey = "CommonAdminForm.SetupField1";
            this.imgAlarmDurationSystem.IdentifierForControl = "CommonAdminForm.SetupField1";
            this.imgAlarmDurationSystem.Location = new System.Drawing.Point( 289, 173 );
            this.imgAlarmDurationSystem.Name = "imgAlarmDurationSystem";
            this.imgAlarmDurationSystem.Size = new System.Drawing.Size( 93, 29 );
            this.imgAlarmDurationSystem.StaticContentControl = false;
            this.imgAlarmDurationSystem.TabIndex = 305;
            this.imgAlarmDurationSystem.TabStop = false;
            // 
            // lblUnitsSystem
            // 
            this.lblUnitsSystem.AllowDrop = true;
            this.lblUnitsSystem.DatabaseKey = "Common.Seconds";
            this.lblUnitsSystem.Font = new System.Drawing.Font( "Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.lblUnitsSystem.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MAIN;
            this.lblUnitsSystem.ForeColor = System.Drawing.Color.FromArgb(72,72,72);
            this.lblUnitsSystem.IdentifierForControl = null;
            this.lblUnitsSystem.Location = new System.Drawing.Point( 404, 178 );
            this.lblUnitsSystem.Name = "lblUnitsSystem";
            this.lblUnitsSystem.Size = new System.Drawing.Size( 160, 18 );
            this.lblUnitsSystem.StaticContentControl = true;
            this.lblUnitsSystem.TabIndex = 303;
            this.lblUnitsSystem.Text = "Add Picture";
            this.lblUnitsSystem.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblUnitsSystem.TextAlignLocked = false;
            this.lblUnitsSystem.TextColorKey = null;
            this.lblUnitsSystem.TextDatabaseKey = "Common.Seconds";
            this.lblUnitsSystem.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MAIN;
            this.lblUnitsSystem.TextMargin = 0;
            this.lblUnitsSystem.TextOpacity = 255;
            this.lblUnitsSystem.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblUnitsSystem.TextUseParentText = true;
            this.lblUnitsSystem.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblAlarmDurationSystem
            // 
            this.lblAlarmDurationSystem.DatabaseKey = "FormSetupAlarms.lblAlarmDuration";
            this.lblAlarmDurationSystem.Enabled = false;
            this.lblAlarmDurationSystem.Font = new System.Drawing.Font( "Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.lblAlarmDurationSystem.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MAIN;
            this.lblAlarmDurationSystem.ForeColor = System.Drawing.Color.FromArgb(72,72,72);
            this.lblAlarmDurationSystem.IdentifierForControl = null;
            this.lblAlarmDurationSystem.Location = new System.Drawing.Point( 104, 170 );
            this.lblAlarmDurationSystem.Name = "lblAlarmDurationSystem";
            this.lblAlarmDurationSystem.Size = new System.Drawing.Size( 179, 40 );
            this.lblAlarmDurationSystem.StaticContentControl = true;
            this.lblAlarmDurationSystem.TabIndex = 302;
            this.lblAlarmDurationSystem.Text = "Add Picture";
            this.lblAlarmDurationSystem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblAlarmDurationSystem.TextAlignLocked = false;
            this.lblAlarmDurationSystem.TextColorKey = null;
            this.lblAlarmDurationSystem.TextDatabaseKey = "FormSetupAlarms.lblAlarmDuration";
            this.lblAlarmDurationSystem.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MAIN;
            this.lblAlarmDurationSystem.TextMargin = 0;
            this.lblAlarmDurationSystem.TextOpacity = 255;
            this.lblAlarmDurationSystem.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblAlarmDurationSystem.TextUseParentText = true;
            this.lblAlarmDurationSystem.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imgAlarmDurationNetworkOrder
            // 
            this.imgAlarmDurationNetworkOrder.DatabaseKey = "CommonAdminForm.SetupField1";
            this.imgAlarmDurationNetworkOrder.IdentifierForControl = "CommonAdminForm.SetupField1";
            this.imgAlarmDurationNetworkOrder.Location = new System.Drawing.Point( 289, 305 );
            this.imgAlarmDurationNetworkOrder.Name = "imgAlarmDurationNetworkOrder";
            this.imgAlarmDurationNetworkOrder.Size = new System.Drawing.Size( 93, 29 );
            this.imgAlarmDurationNetworkOrder.StaticContentControl = false;
            this.imgAlarmDurationNetworkOrder.TabIndex = 309;
            this.imgAlarmDurationNetworkOrder.TabStop = false;
            // 
            // lblUnitsNetworkOrder
            // 
            this.lblUnitsNetworkOrder.AllowDrop = true;
            this.lblUnitsNetworkOrder.DatabaseKey = "Common.Seconds";
            this.lblUnitsNetworkOrder.Font = new System.Drawing.Font( "Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.lblUnitsNetworkOrder.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MAIN;
            this.lblUnitsNetworkOrder.ForeColor = System.Drawing.Color.FromArgb(72,72,72);
            this.lblUnitsNetworkOrder.IdentifierForControl = null;
            this.lblUnitsNetworkOrder.Location = new System.Drawing.Point( 404, 310 );
            this.lblUnitsNetworkOrder.Name = "lblUnitsNetworkOrder";
            this.lblUnitsNetworkOrder.Size = new System.Drawing.Size( 160, 18 );
            this.lblUnitsNetworkOrder.StaticContentControl = true;
            this.lblUnitsNetworkOrder.TabIndex = 307;
            this.lblUnitsNetworkOrder.Text = "Add Picture";
            this.lblUnitsNetworkOrder.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblUnitsNetworkOrder.TextAlignLocked = false;
            this.lblUnitsNetworkOrder.TextColorKey = null;
            this.lblUnitsNetworkOrder.TextDatabaseKey = "Common.Seconds";
            this.lblUnitsNetworkOrder.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MAIN;
            this.lblUnitsNetworkOrder.TextMargin = 0;
            this.lblUnitsNetworkOrder.TextOpacity = 255;
            this.lblUnitsNetworkOrder.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblUnitsNetworkOrder.TextUseParentText = true;
            this.lblUnitsNetworkOrder.Trimming = System.Drawing.StringTrimming.Word;
            this.lblUnitsNetworkOrder.Click += new System.EventHandler( this.txtAlarmDurationNetworkOrder_TextChanged );
            // 
            // lblAlarmDurationNetworkOrder
            // 
            this.lblAlarmDurationNetworkOrder.DatabaseKey = "FormSetupAlarms.lblAlarmDuration";
            this.lblAlarmDurationNetworkOrder.Enabled = false;
            this.lblAlarmDurationNetworkOrder.Font = new System.Drawing.Font( "Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.lblAlarmDurationNetworkOrder.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MAIN;
            this.lblAlarmDurationNetworkOrder.ForeColor = System.Drawing.Color.FromArgb(72,72,72);
            this.lblAlarmDurationNetworkOrder.IdentifierForControl = null;
            this.lblAlarmDurationNetworkOrder.Location = new System.Drawing.Point( 104, 302 );
            this.lblAlarmDurationNetworkOrder.Name = "lblAlarmDurationNetworkOrder";
            this.lblAlarmDurationNetworkOrder.Size = new System.Drawing.Size( 179, 40 );
            this.lblAlarmDurationNetworkOrder.StaticContentControl = true;
            this.lblAlarmDurationNetworkOrder.TabIndex = 306;
            this.lblAlarmDurationNetworkOrder.Text = "Add Picture";
            this.lblAlarmDurationNetworkOrder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblAlarmDurationNetworkOrder.TextAlignLocked = false;
            this.lblAlarmDurationNetworkOrder.TextColorKey = null;
            this.lblAlarmDurationNetworkOrder.TextDatabaseKey = "FormSetupAlarms.lblAlarmDuration";
            this.lblAlarmDurationNetworkOrder.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MAIN;
            this.lblAlarmDurationNetworkOrder.TextMargin = 0;
            this.lblAlarmDurationNetworkOrder.TextOpacity = 255;
            this.lblAlarmDurationNetworkOrder.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblAlarmDurationNetworkOrder.TextUseParentText = true;
            this.lblAlarmDurationNetworkOrder.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // txtAlarmDurationNetworkOrder
            // 
            this.txtAlarmDurationNetworkOrder.AllowDecimalEntry = false;
            this.txtAlarmDurationNetworkOrder.BackColor = System.Drawing.Color.Black;
            this.txtAlarmDurationNetworkOrder.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtAlarmDurationNetworkOrder.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.txtAlarmDurationNetworkOrder.ForeColor = System.Drawing.Color.White;
            this.txtAlarmDurationNetworkOrder.Location = new System.Drawing.Point( 306, 310 );
            this.txtAlarmDurationNetworkOrder.MaxLength = 5;
            this.txtAlarmDurationNetworkOrder.Name = "txtAlarmDurationNetworkOrder";
            this.txtAlarmDurationNetworkOrder.Size = new System.Drawing.Size( 60, 19 );
            this.txtAlarmDurationNetworkOrder.TabIndex = 308;
            this.txtAlarmDurationNetworkOrder.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtAlarmDurationNetworkOrder.TextChanged += new System.EventHandler( this.txtAlarmDurationNetworkOrder_TextChanged );
            // 
            // txtAlarmDurationSystem
            // 
            this.txtAlarmDurationSystem.AllowDecimalEntry = false;
            this.txtAlarmDurationSystem.BackColor = System.Drawing.Color.Black;
            this.txtAlarmDurationSystem.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtAlarmDurationSystem.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.txtAlarmDurationSystem.ForeColor = System.Drawing.Color.White;
            this.txtAlarmDurationSystem.Location = new System.Drawing.Point( 306, 178 );
            this.txtAlarmDurationSystem.MaxLength = 5;
            this.txtAlarmDurationSystem.Name = "txtAlarmDurationSystem";
            this.txtAlarmDurationSystem.Size = new System.Drawing.Size( 60, 19 );
            this.txtAlarmDurationSystem.TabIndex = 304;
            this.txtAlarmDurationSystem.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtAlarmDurationSystem.TextChanged += new System.EventHandler( this.txtAlarmDurationSystem_TextChanged );
            // 
            // FormSetupAlarms
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 1024, 768 );
            this.Controls.Add( this.txtAlarmDurationNetworkOrder );
            this.Controls.Add( this.imgAlarmDurationNetworkOrder );
            this.Controls.Add( this.lblUnitsNetworkOrder );
            this.Controls.Add( this.lblAlarmDurationNetworkOrder );
            this.Controls.Add( this.txtAlarmDurationSystem );
            this.Controls.Add( this.imgAlarmDurationSystem );
            this.Controls.Add( this.lblUnitsSystem );
            this.Controls.Add( this.lblAlarmDurationSystem );
            this.Controls.Add( this.lblEnableAlarms );
            this.Controls.Add( this.btnEnableSystemAlarms );
            this.Controls.Add( this.btnEnableNetworkOrderAlarms );
            this.Controls.Add( this.lblEnableNetworkOrderAlarms );
            this.Controls.Add( this.lblEnableSystemAlarms );
            this.Name = "FormSetupAlarms";
            this.Text = "FormSetupAlarms";
            this.Controls.SetChildIndex( this.platform, 0 );
            this.Controls.SetChildIndex( this.VersionLabel, 0 );
            this.Controls.SetChildIndex( this.btnSave, 0 );
            this.Controls.SetChildIndex( this.btnCancel, 0 );
            this.Controls.SetChildIndex( this.lblSave, 0 );
            this.Controls.SetChildIndex( this.lblCancel, 0 );
            this.Controls.SetChildIndex( this.rule, 0 );
            this.Controls.SetChildIndex( this.lblTitle, 0 );
            this.Controls.SetChildIndex( this.lblEnableSystemAlarms, 0 );
            this.Controls.SetChildIndex( this.lblEnableNetworkOrderAlarms, 0 );
            this.Controls.SetChildIndex( this.btnEnableNetworkOrderAlarms, 0 );
            this.Controls.SetChildIndex( this.btnEnableSystemAlarms, 0 );
            this.Controls.SetChildIndex( this.lblEnableAlarms, 0 );
            this.Controls.SetChildIndex( this.lblAlarmDurationSystem, 0 );
            this.Controls.SetChildIndex( this.lblUnitsSystem, 0 );
            this.Controls.SetChildIndex( this.imgAlarmDurationSystem, 0 );
            this.Controls.SetChildIndex( this.txtAlarmDurationSystem, 0 );
            this.Controls.SetChildIndex( this.lblAlarmDurationNetworkOrder, 0 );
            this.Controls.SetChildIndex( this.lblUnitsNetworkOrder, 0 );
            this.Controls.SetChildIndex( this.imgAlarmDurationNetworkOrder, 0 );
            this.Controls.SetChildIndex( this.txtAlarmDurationNetworkOrder, 0 );
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion
    }
}
