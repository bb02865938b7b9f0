/*
 * Kiosk setup screen that edits promise-time settings: an enable toggle, seven weekday toggles, an
 * add-pickup-day toggle and a shipping-day counter with up and down buttons. Each click handler
 * writes its new value straight to the controller bound through the base class and marks the form
 * dirty. KioskViewActivated must run before any edits: it calls EnteringForm, copies the
 * controller's values into the controls and clears the dirty flag. HandleAction asks the
 * controller to verify; valid settings are saved and passed on to the base, and invalid ones raise
 * an alert dialog and keep the form open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Setup.PhotoGifting
{
	/// <summary>
	/// Summary description for FormSetupPromiseTime.
	/// </summary>
	public class FormSetupPromiseTime : SetupKioskFormBase, IKioskViewTransition, IKioskActionSettings
	{
		/// <summary>
		/// Contract the bound controller must meet. The form calls EnteringForm before reading any
		/// property, and MaxShippingDays is the upper bound the shipping counter may reach.
		/// </summary>
		public interface IController
        {
            void EnteringForm();

            bool PromiseTimeEnabled			{ get; set; }
            bool SundayEnabled				{ get; set; }
            bool MondayEnabled				{ get; set; }
            bool TuesdayEnabled				{ get; set; }
            bool WednesdayEnabled			{ get; set; }
            bool ThursdayEnabled			{ get; set; }
            bool FridayEnabled				{ get; set; }
            bool SaturdayEnabled			{ get; set; }
            int	 ShippingDays				{	get;set;}
            void SaveSettings();
            int  MaxShippingDays			{get;}
            bool VerifyValidSettings();

            bool AddPickupDayEnabled		{	get;set;}

		}

		private System.ComponentModel.Container components = null;
		private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

		private ImageToggleButton enablePromiseTimeButton;
		private ImageToggleButton sundayButton;
		private ImageToggleButton mondayButton;
		private ImageToggleButton tuesdayButton;
		private ImageToggleButton wedButton;
		private ImageToggleButton thursButton;
		private ImageToggleButton satButton;
		private ImageToggleButton friButton;
		private TransparentLabel enablePromiseLabel;
		private TransparentLabel sunLabel;
		private TransparentLabel monLabel;
		private TransparentLabel tuesLabel;
		private TransparentLabel wedLabel;
		private TransparentLabel thursLabel;
		private TransparentLabel friLabel;
		private TransparentLabel satLabel;
		private ImageButton upButton1;
		private ImageButton downButton2;
		private TransparentLabel shippingDaysLabel;
		private TextField shippingTextField;
		private TransparentLabel deliveryLabel;
		/// <summary>
		/// Set by every click handler and cleared at the end of KioskViewActivated; PromptForVerify
		/// is its only reader.
		/// </summary>
		private bool _dirty;
		private TransparentLabel shippingLabel1;
		private BorderPanel borderPanel1;
		private ImageBox imageBox1;

		/// <summary>
		/// Local copy of the controller's ShippingDays. The up and down handlers change this copy
		/// first and then push it back. Enabling and disabling the buttons keeps it between 0 and
		/// MaxShippingDays.
		/// </summary>
		int shippingDays;
		private ImageToggleButton pickUpButton;
		private TransparentLabel transparentLabel1;

		#region ToggleControl members

		/// <summary>
		/// Hides the base Controller with a typed view. The 'as' cast yields null when the bound
		/// controller does not implement IController; only PromptForVerify checks for that.
		/// </summary>
		new private IController MyController
		{
			get
			{ 
				return base.Controller as IController;
			}
		}

		#endregion

		#region IKioskActionSettings Members

		/// <summary>
		/// The base form's action button is always shown, and these keys pick its graphic and its
		/// Save caption.
		/// </summary>
		public bool ActionVisible
		{
			get
			{
				return true;
			}
		}

		public string ActionGraphicKey
		{
			get
			{
				return "Navigate.Action.Done";
			}
		}

		public string ActionTextKey
		{
			get
			{
				return "Navigate.Save";
			}
		}
		#endregion

		public FormSetupPromiseTime(ViewSettings viewSettings)
			: base(viewSettings)
		{
			InitializeComponent();
			_logger = new LoggingHelper("FormSetupPromiseTime");
		}

		#region Disposing

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #endregion
		
		#region Events				

        private void enablePromiseTimeButton_Click(object sender, EventArgs e)
        {
            MyController.PromiseTimeEnabled = enablePromiseTimeButton.Checked;
            _dirty = true;
        }

		public override void HandleAction()
		{
			// If the settings are valid, save them and let the form close. Otherwise, let them know that 
			// they need to select at least one day
			if(MyController.VerifyValidSettings())
			{
				// Save the "contents" of the form to the backing store
				MyController.SaveSettings();
				// Runs only after a successful save, so the base action proceeds only with valid
				// settings.
				base.HandleAction();
			}
			else
			{
				// The dialog is built entirely from resource keys and shown modally. Because the
				// base HandleAction is skipped here, the form stays open for correction.
				KioskMessageBox messageDialog = new KioskMessageBox();
				messageDialog.TextColor = Color.White;
				messageDialog.LabelDatabaseKeys = "Common.OK";
				messageDialog.ButtonDatabaseKeys = "Dialog.Button.OK";
				messageDialog.MessageDatabaseKey = "FormSetupPromiseTime.SelectOneDay";
				messageDialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
				messageDialog.ShowDialog();
			}
		}

		/// <summary>
		/// Returns true only when a controller is bound and some control was clicked since the last
		/// activation.
		/// </summary>
		protected override bool PromptForVerify()
		{
			if(MyController != null)
			{
				//Is the form "dirty"
				if(_dirty)
					return true;

				return false;
			}
			return false;
		}
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.enablePromiseTimeButton = new ImageToggleButton();
			this.sundayButton = new ImageToggleButton();
			this.mondayButton = new ImageToggleButton();
			this.tuesdayButton = new ImageToggleButton();
			this.wedButton = new ImageToggleButton();
			this.thursButton = new ImageToggleButton();
			this.satButton = new ImageToggleButton();
			this.friButton = new ImageToggleButton();
			this.enablePromiseLabel = new TransparentLabel();
			this.sunLabel = new TransparentLabel();
			this.monLabel = new TransparentLabel();
			this.tuesLabel = new TransparentLabel();
			this.wedLabel = new TransparentLabel();
			this.thursLabel = new TransparentLabel();
			this.friLabel = new TransparentLabel();
			this.satLabel = new TransparentLabel();
			this.upButton1 = new ImageButton();
			this.downButton2 = new ImageButton();
			this.shippingDaysLabel = new TransparentLabel();
			this.shippingTextField = new TextField();
			this.deliveryLabel = new TransparentLabel();
			this.shippingLabel1 = new TransparentLabel();
			this.borderPanel1 = new BorderPanel();
			this.imageBox1 = new ImageBox();
			this.pickUpButton = new ImageToggleButton();
			this.transparentLabel1 = new TransparentLabel();
			this.SuspendLayout();
			// 
			// enablePromiseTimeButton
			// 
			this.enablePromiseTimeButton.Checked = false;
			this.enablePromiseTimeButton.DatabaseKey = "Setup.CheckboxSmall";
			this.enablePromiseTimeButton.FontCategory = TextCategory.ButtonTiny;
			this.enablePromiseTimeButton.Hilighted = false;
			this.enablePromiseTimeButton.IdentifierForControl = null;
			this.enablePromiseTimeButton.Location = new System.Drawing.Point(41, 113);
			this.enablePromiseTimeButton.Name = "enablePromiseTimeButton";
			this.enablePromiseTimeButton.Size = new System.Drawing.Size(55, 55);
			this.enablePromiseTimeButton.StaticContentControl = true;
			this.enablePromiseTimeButton.TabIndex = 8;
			this.enablePromiseTimeButton.Text = "imageToggleButton1";
			this.enablePromiseTimeButton.TextAlignLocked = false;
			this.enablePromiseTimeButton.TextColorKey = null;
			this.enablePromiseTimeButton.TextDatabaseKey = null;
			this.enablePromiseTimeButton.TextFontCategory = TextCategory.ButtonTiny;
			this.enablePromiseTimeButton.TextMargin = 0;
			this.enablePromiseTimeButton.TextOpacity = 255;
			this.enablePromiseTimeButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.enablePromiseTimeButton.TextUseParentText = false;
			this.enablePromiseTimeButton.Trimming = System.Drawing.StringTrimming.Word;
			this.enablePromiseTimeButton.UseVisualStyleBackColor = true;
			this.enablePromiseTimeButton.Click += new System.EventHandler(this.enablePromiseTimeButton_Click);
			// 
			// sundayButton
			// 
			this.sundayButton.Checked = false;
			this.sundayButton.DatabaseKey = "Setup.CheckboxSmall";
			this.sundayButton.FontCategory = TextCategory.ButtonTiny;
			this.sundayButton.Hilighted = false;
			this.sundayButton.IdentifierForControl = null;
			this.sundayButton.Location = new System.Drawing.Point(41, 412);
			this.sundayButton.Name = "sundayButton";
			this.sundayButton.Size = new System.Drawing.Size(55, 55);
			this.sundayButton.StaticContentControl = true;
			this.sundayButton.TabIndex = 9;
			this.sundayButton.Text = "sundayButton";
			this.sundayButton.TextAlignLocked = false;
			this.sundayButton.TextColorKey = null;
			this.sundayButton.TextDatabaseKey = null;
			this.sundayButton.TextFontCategory = TextCategory.ButtonTiny;
			this.sundayButton.TextMargin = 0;
			this.sundayButton.TextOpacity = 255;
			this.sundayButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.sundayButton.TextUseParentText = false;
			this.sundayButton.Trimming = System.Drawing.StringTrimming.Word;
			this.sundayButton.UseVisualStyleBackColor = true;
			this.sundayButton.Click += new System.EventHandler(this.sundayButton_Click);
			// 
			// mondayButton
			// 
			this.mondayButton.Checked = false;
			this.mondayButton.DatabaseKey = "Setup.CheckboxSmall";
			this.mondayButton.FontCategory = TextCategory.ButtonTiny;
			this.mondayButton.Hilighted = false;
			this.mondayButton.IdentifierForControl = null;
			this.mondayButton.Location = new System.Drawing.Point(41, 477);
			this.mondayButton.Name = "mondayButton";
			this.mondayButton.Size = new System.Drawing.Size(55, 55);
			this.mondayButton.StaticContentControl = true;
			this.mondayButton.TabIndex = 10;
			this.mondayButton.Text = "mondayButton";
			this.mondayButton.TextAlignLocked = false;
			this.mondayButton.TextColorKey = null;
			this.mondayButton.TextDatabaseKey = null;
			this.mondayButton.TextFontCategory = TextCategory.ButtonTiny;
			this.mondayButton.TextMargin = 0;
			this.mondayButton.TextOpacity = 255;
			this.mondayButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.mondayButton.TextUseParentText = false;
			this.mondayButton.Trimming = System.Drawing.StringTrimming.Word;
			this.mondayButton.UseVisualStyleBackColor = true;
			this.mondayButton.Click += new System.EventHandler(this.mondayButton_Click);
			// 
			// tuesdayButton
			// 
			this.tuesdayButton.Checked = false;
			this.tuesdayButton.DatabaseKey = "Setup.CheckboxSmall";
			this.tuesdayButton.FontCategory = TextCategory.ButtonTiny;
			this.tuesdayButton.Hilighted = false;
			this.tuesdayButton.IdentifierForControl = null;
			this.tuesdayButton.Location = new System.Drawing.Point(41, 542);
			this.tuesdayButton.Name = "tuesdayButton";
			this.tuesdayButton.Size = new System.Drawing.Size(55, 55);
			this.tuesdayButton.StaticContentControl = true;
			this.tuesdayButton.TabIndex = 11;
			this.tuesdayButton.Text = "tuesdayButton";
			this.tuesdayButton.TextAlignLocked = false;
			this.tuesdayButton.TextColorKey = null;
			this.tuesdayButton.TextDatabaseKey = null;
			this.tuesdayButton.TextFontCategory = TextCategory.ButtonTiny;
			this.tuesdayButton.TextMargin = 0;
			this.tuesdayButton.TextOpacity = 255;
			this.tuesdayButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.tuesdayButton.TextUseParentText = false;
			this.tuesdayButton.Trimming = System.Drawing.StringTrimming.Word;
			this.tuesdayButton.UseVisualStyleBackColor = true;
			this.tuesdayButton.Click += new System.EventHandler(this.tuesdayButton_Click);
			// 
			// wedButton
			// 
			this.wedButton.Checked = false;
			this.wedButton.DatabaseKey = "Setup.CheckboxSmall";
			this.wedButton.FontCategory = TextCategory.ButtonTiny;
			this.wedButton.Hilighted = false;
			this.wedButton.IdentifierForControl = null;
			this.wedButton.Location = new System.Drawing.Point(41, 607);
			this.wedButton.Name = "wedButton";
			this.wedButton.Size = new System.Drawing.Size(55, 55);
			this.wedButton.StaticContentControl = true;
			this.wedButton.TabIndex = 12;
			this.wedButton.Text = "wedButton";
			this.wedButton.TextAlignLocked = false;
			this.wedButton.TextColorKey = null;
			this.wedButton.TextDatabaseKey = null;
			this.wedButton.TextFontCategory = TextCategory.ButtonTiny;
			this.wedButton.TextMargin = 0;
			this.wedButton.TextOpacity = 255;
			this.wedButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.wedButton.TextUseParentText = false;
			this.wedButton.Trimming = System.Drawing.StringTrimming.Word;
			this.wedButton.UseVisualStyleBackColor = true;
			this.wedButton.Click += new System.EventHandler(this.wedButton_Click);
			// 
			// thursButton
			// 
			this.thursButton.Checked = false;
			this.thursButton.DatabaseKey = "Setup.CheckboxSmall";
			this.thursButton.FontCategory = TextCategory.ButtonTiny;
			this.thursButton.Hilighted = false;
			this.thursButton.IdentifierForControl = null;
			this.thursButton.Location = new System.Drawing.Point(41, 672);
			this.thursButton.Name = "thursButton";
			this.thursButton.Size = new System.Drawing.Size(55, 55);
			this.thursButton.StaticContentControl = true;
			this.thursButton.TabIndex = 13;
			this.thursButton.Text = "thursButton";
			this.thursButton.TextAlignLocked = false;
			this.thursButton.TextColorKey = null;
			this.thursButton.TextDatabaseKey = null;
			this.thursButton.TextFontCategory = TextCategory.ButtonTiny;
			this.thursButton.TextMargin = 0;
			this.thursButton.TextOpacity = 255;
			this.thursButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.thursButton.TextUseParentText = false;
			this.thursButton.Trimming = System.Drawing.StringTrimming.Word;
			this.thursButton.UseVisualStyleBackColor = true;
			this.thursButton.Click += new System.EventHandler(this.thursButton_Click);
			// 
			// satButton
			// 
			this.satButton.Checked = false;
			this.satButton.DatabaseKey = "Setup.CheckboxSmall";
			this.satButton.FontCategory = TextCategory.ButtonTiny;
			this.satButton.Hilighted = false;
			this.satButton.IdentifierForControl = null;
			this.satButton.Location = new System.Drawing.Point(373, 477);
			this.satButton.Name = "satButton";
			this.satButton.Size = new System.Drawing.Size(55, 55);
			this.satButton.StaticContentControl = true;
			this.satButton.TabIndex = 14;
			this.satButton.Text = "satButton";
			this.satButton.TextAlignLocked = false;
			this.satButton.TextColorKey = null;
			this.satButton.TextDatabaseKey = null;
			this.satButton.TextFontCategory = TextCategory.ButtonTiny;
			this.satButton.TextMargin = 0;
			this.satButton.TextOpacity = 255;
			this.satButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.satButton.TextUseParentText = false;
			this.satButton.Trimming = System.Drawing.StringTrimming.Word;
			this.satButton.UseVisualStyleBackColor = true;
			this.satButton.Click += new System.EventHandler(this.satButton_Click);
			// 
			// friButton
			// 
			this.friButton.Checked = false;
			this.friButton.DatabaseKey = "Setup.CheckboxSmall";
			this.friButton.FontCategory = TextCategory.ButtonTiny;
			this.friButton.Hilighted = false;
			this.friButton.IdentifierForControl = null;
			this.friButton.Location = new System.Drawing.Point(373, 412);
			this.friButton.Name = "friButton";
			this.friButton.Size = new System.Drawing.Size(55, 55);
			this.friButton.StaticContentControl = true;
			this.friButton.TabIndex = 15;
			this.friButton.Text = "friButton";
			this.friButton.TextAlignLocked = false;
			this.friButton.TextColorKey = null;
			this.friButton.TextDatabaseKey = null;
			this.friButton.TextFontCategory = TextCategory.ButtonTiny;
			this.friButton.TextMargin = 0;
			this.friButton.TextOpacity = 255;
			this.friButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.friButton.TextUseParentText = false;
			this.friButton.Trimming = System.Drawing.StringTrimming.Word;
			this.friButton.UseVisualStyleBackColor = true;
			this.friButton.Click += new System.EventHandler(this.friButton_Click);
			// 
			// enablePromiseLabel
			// 
			this.enablePromiseLabel.DatabaseKey = "Promise.Enabled";
			this.enablePromiseLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.enablePromiseLabel.FontCategory = TextCategory.ButtonMedium;
			this.enablePromiseLabel.ForeColor = System.Drawing.Color.White;
			this.enablePromiseLabel.IdentifierForControl = null;
			this.enablePromiseLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.enablePromiseLabel.Location = new System.Drawing.Point(105, 121);
			this.enablePromiseLabel.Name = "enablePromiseLabel";
			this.enablePromiseLabel.Size = new System.Drawing.Size(457, 36);
			this.enablePromiseLabel.StaticContentControl = true;
			this.enablePromiseLabel.TabIndex = 16;
			this.enablePromiseLabel.Text = "enablePromiselabel";
			this.enablePromiseLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.enablePromiseLabel.TextAlignLocked = false;
			this.enablePromiseLabel.TextColorKey = null;
			this.enablePromiseLabel.TextDatabaseKey = "Promise.Enabled";
			this.enablePromiseLabel.TextFontCategory = TextCategory.ButtonMedium;
			this.enablePromiseLabel.TextMargin = 0;
			this.enablePromiseLabel.TextOpacity = 255;
			this.enablePromiseLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.enablePromiseLabel.TextUseParentText = true;
			this.enablePromiseLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// sunLabel
			// 
			this.sunLabel.DatabaseKey = "Promise.Sun";
			this.sunLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.sunLabel.FontCategory = TextCategory.DefaultMedium;
			this.sunLabel.ForeColor = System.Drawing.Color.White;
			this.sunLabel.IdentifierForControl = null;
			this.sunLabel.Location = new System.Drawing.Point(108, 421);
			this.sunLabel.Name = "sunLabel";
			this.sunLabel.Size = new System.Drawing.Size(242, 36);
			this.sunLabel.StaticContentControl = true;
			this.sunLabel.TabIndex = 17;
			this.sunLabel.Text = "sunLabel";
			this.sunLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.sunLabel.TextAlignLocked = false;
			this.sunLabel.TextColorKey = null;
			this.sunLabel.TextDatabaseKey = "Promise.Sun";
			this.sunLabel.TextFontCategory = TextCategory.DefaultMedium;
			this.sunLabel.TextMargin = 0;
			this.sunLabel.TextOpacity = 255;
			this.sunLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.sunLabel.TextUseParentText = true;
			this.sunLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// monLabel
			// 
			this.monLabel.DatabaseKey = "Promise.Mon";
			this.monLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.monLabel.FontCategory = TextCategory.DefaultMedium;
			this.monLabel.ForeColor = System.Drawing.Color.White;
			this.monLabel.IdentifierForControl = null;
			this.monLabel.Location = new System.Drawing.Point(108, 486);
			this.monLabel.Name = "monLabel";
			this.monLabel.Size = new System.Drawing.Size(252, 36);
			this.monLabel.StaticContentControl = true;
			this.monLabel.TabIndex = 18;
			this.monLabel.Text = "monLabel";
			this.monLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.monLabel.TextAlignLocked = false;
			this.monLabel.TextColorKey = null;
			this.monLabel.TextDatabaseKey = "Promise.Mon";
			this.monLabel.TextFontCategory = TextCategory.DefaultMedium;
			this.monLabel.TextMargin = 0;
			this.monLabel.TextOpacity = 255;
			this.monLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.monLabel.TextUseParentText = true;
			this.monLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// tuesLabel
			// 
			this.tuesLabel.DatabaseKey = "Promise.Tue";
			this.tuesLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.tuesLabel.FontCategory = TextCategory.DefaultMedium;
			this.tuesLabel.ForeColor = System.Drawing.Color.White;
			this.tuesLabel.IdentifierForControl = null;
			this.tuesLabel.Location = new System.Drawing.Point(108, 550);
			this.tuesLabel.Name = "tuesLabel";
			this.tuesLabel.Size = new System.Drawing.Size(242, 36);
			this.tuesLabel.StaticContentControl = true;
			this.tuesLabel.TabIndex = 19;
			this.tuesLabel.Text = "tuesLabel";
			this.tuesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tuesLabel.TextAlignLocked = false;
			this.tuesLabel.TextColorKey = null;
			this.tuesLabel.TextDatabaseKey = "Promise.Tue";
			this.tuesLabel.TextFontCategory = TextCategory.DefaultMedium;
			this.tuesLabel.TextMargin = 0;
			this.tuesLabel.TextOpacity = 255;
			this.tuesLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.tuesLabel.TextUseParentText = true;
			this.tuesLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// wedLabel
			// 
			this.wedLabel.DatabaseKey = "Promise.Wed";
			this.wedLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.wedLabel.FontCategory = TextCategory.DefaultMedium;
			this.wedLabel.ForeColor = System.Drawing.Color.White;
			this.wedLabel.IdentifierForControl = null;
			this.wedLabel.Location = new System.Drawing.Point(108, 615);
			this.wedLabel.Name = "wedLabel";
			this.wedLabel.Size = new System.Drawing.Size(242, 36);
			this.wedLabel.StaticContentControl = true;
			this.wedLabel.TabIndex = 20;
			this.wedLabel.Text = "wedLabel";
			this.wedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.wedLabel.TextAlignLocked = false;
			this.wedLabel.TextColorKey = null;
			this.wedLabel.TextDatabaseKey = "Promise.Wed";
			this.wedLabel.TextFontCategory = TextCategory.DefaultMedium;
			this.wedLabel.TextMargin = 0;
			this.wedLabel.TextOpacity = 255;
			this.wedLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.wedLabel.TextUseParentText = true;
			this.wedLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// thursLabel
			// 
			this.thursLabel.DatabaseKey = "Promise.Thu";
			this.thursLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.thursLabel.FontCategory = TextCategory.DefaultMedium;
			this.thursLabel.ForeColor = System.Drawing.Color.White;
			this.thursLabel.IdentifierForControl = null;
			this.thursLabel.Location = new System.Drawing.Point(108, 681);
			this.thursLabel.Name = "thursLabel";
			this.thursLabel.Size = new System.Drawing.Size(242, 36);
			this.thursLabel.StaticContentControl = true;
			this.thursLabel.TabIndex = 21;
			this.thursLabel.Text = "thursLabel";
			this.thursLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.thursLabel.TextAlignLocked = false;
			this.thursLabel.TextColorKey = null;
			this.thursLabel.TextDatabaseKey = "Promise.Thu";
			this.thursLabel.TextFontCategory = TextCategory.DefaultMedium;
			this.thursLabel.TextMargin = 0;
			this.thursLabel.TextOpacity = 255;
			this.thursLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.thursLabel.TextUseParentText = true;
			this.thursLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// friLabel
			// 
			this.friLabel.DatabaseKey = "Promise.Fri";
			this.friLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.friLabel.FontCategory = TextCategory.DefaultMedium;
			this.friLabel.ForeColor = System.Drawing.Color.White;
			this.friLabel.IdentifierForControl = null;
			this.friLabel.Location = new System.Drawing.Point(440, 421);
			this.friLabel.Name = "friLabel";
			this.friLabel.Size = new System.Drawing.Size(242, 36);
			this.friLabel.StaticContentControl = true;
			this.friLabel.TabIndex = 22;
			this.friLabel.Text = "friLabel";
			this.friLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.friLabel.TextAlignLocked = false;
			this.friLabel.TextColorKey = null;
			this.friLabel.TextDatabaseKey = "Promise.Fri";
			this.friLabel.TextFontCategory = TextCategory.DefaultMedium;
			this.friLabel.TextMargin = 0;
			this.friLabel.TextOpacity = 255;
			this.friLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.friLabel.TextUseParentText = true;
			this.friLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// satLabel
			// 
			this.satLabel.DatabaseKey = "Promise.Sat";
			this.satLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.satLabel.FontCategory = TextCategory.DefaultMedium;
			this.satLabel.ForeColor = System.Drawing.Color.White;
			this.satLabel.IdentifierForControl = null;
			this.satLabel.Location = new System.Drawing.Point(440, 486);
			this.satLabel.Name = "satLabel";
			this.satLabel.Size = new System.Drawing.Size(242, 36);
			this.satLabel.StaticContentControl = true;
			this.satLabel.TabIndex = 23;
			this.satLabel.Text = "satLabel";
			this.satLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.satLabel.TextAlignLocked = false;
			this.satLabel.TextColorKey = null;
			this.satLabel.TextDatabaseKey = "Promise.Sat";
			this.satLabel.TextFontCategory = TextCategory.DefaultMedium;
			this.satLabel.TextMargin = 0;
			this.satLabel.TextOpacity = 255;
			this.satLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.satLabel.TextUseParentText = true;
			this.satLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// upButton1
			// 
			this.upButton1.DatabaseKey = "IMAGECELL_SPIN_UP_BTN";
			this.upButton1.FontCategory = TextCategory.ButtonTiny;
			this.upButton1.Hilighted = false;
			this.upButton1.IdentifierForControl = null;
			this.upButton1.Location = new System.Drawing.Point(48, 217);
			this.upButton1.Name = "upButton1";
			this.upButton1.Size = new System.Drawing.Size(67, 38);
			this.upButton1.StaticContentControl = true;
			this.upButton1.TabIndex = 24;
			this.upButton1.Text = "imageButton1";
			this.upButton1.TextAlignLocked = false;
			this.upButton1.TextColorKey = null;
			this.upButton1.TextDatabaseKey = null;
			this.upButton1.TextFontCategory = TextCategory.ButtonTiny;
			this.upButton1.TextMargin = 0;
			this.upButton1.TextOpacity = 255;
			this.upButton1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.upButton1.TextUseParentText = false;
			this.upButton1.Trimming = System.Drawing.StringTrimming.Word;
			this.upButton1.UseVisualStyleBackColor = true;
			this.upButton1.Click += new System.EventHandler(this.upButton1_Click);
			// 
			// downButton2
			// 
			this.downButton2.DatabaseKey = "IMAGECELL_SPIN_DOWN_BTN";
			this.downButton2.FontCategory = TextCategory.ButtonTiny;
			this.downButton2.Hilighted = false;
			this.downButton2.IdentifierForControl = null;
			this.downButton2.Location = new System.Drawing.Point(48, 307);
			this.downButton2.Name = "downButton2";
			this.downButton2.Size = new System.Drawing.Size(67, 38);
			this.downButton2.StaticContentControl = true;
			this.downButton2.TabIndex = 25;
			this.downButton2.Text = "imageButton2";
			this.downButton2.TextAlignLocked = false;
			this.downButton2.TextColorKey = null;
			this.downButton2.TextDatabaseKey = null;
			this.downButton2.TextFontCategory = TextCategory.ButtonTiny;
			this.downButton2.TextMargin = 0;
			this.downButton2.TextOpacity = 255;
			this.downButton2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.downButton2.TextUseParentText = false;
			this.downButton2.Trimming = System.Drawing.StringTrimming.Word;
			this.downButton2.UseVisualStyleBackColor = true;
			this.downButton2.Click += new System.EventHandler(this.downButton2_Click);
			// 
			// shippingDaysLabel
			// 
			this.shippingDaysLabel.DatabaseKey = "Promise.ShippingDays";
			this.shippingDaysLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.shippingDaysLabel.FontCategory = TextCategory.DefaultSmall;
			this.shippingDaysLabel.ForeColor = System.Drawing.Color.White;
			this.shippingDaysLabel.IdentifierForControl = null;
			this.shippingDaysLabel.Location = new System.Drawing.Point(138, 258);
			this.shippingDaysLabel.Name = "shippingDaysLabel";
			this.shippingDaysLabel.Size = new System.Drawing.Size(212, 36);
			this.shippingDaysLabel.StaticContentControl = true;
			this.shippingDaysLabel.TabIndex = 26;
			this.shippingDaysLabel.Text = "transparentLabel1";
			this.shippingDaysLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.shippingDaysLabel.TextAlignLocked = false;
			this.shippingDaysLabel.TextColorKey = null;
			this.shippingDaysLabel.TextDatabaseKey = "Promise.ShippingDays";
			this.shippingDaysLabel.TextFontCategory = TextCategory.DefaultSmall;
			this.shippingDaysLabel.TextMargin = 0;
			this.shippingDaysLabel.TextOpacity = 255;
			this.shippingDaysLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.shippingDaysLabel.TextUseParentText = true;
			this.shippingDaysLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// shippingTextField
			// 
			this.shippingTextField.DatabaseKey = "Pricing.FieldMedNotSelected";
			this.shippingTextField.ForeColor = System.Drawing.Color.White;
			this.shippingTextField.Location = new System.Drawing.Point(42, 258);
			this.shippingTextField.Name = "shippingTextField";
			this.shippingTextField.Size = new System.Drawing.Size(79, 43);
			this.shippingTextField.TabIndex = 27;
			this.shippingTextField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.shippingTextField.TextAlignLocked = false;
			this.shippingTextField.TextColorKey = null;
			this.shippingTextField.TextDatabaseKey = null;
			this.shippingTextField.TextFontCategory = TextCategory.ButtonMediumNotSelected;
			this.shippingTextField.TextMargin = 5;
			this.shippingTextField.TextOpacity = 255;
			this.shippingTextField.TextTrimming = System.Drawing.StringTrimming.Word;
			this.shippingTextField.TextUseParentText = true;
			// 
			// deliveryLabel
			// 
			this.deliveryLabel.DatabaseKey = "Promise.DeliveryDays";
			this.deliveryLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.deliveryLabel.FontCategory = TextCategory.ButtonMedium;
			this.deliveryLabel.ForeColor = System.Drawing.Color.White;
			this.deliveryLabel.IdentifierForControl = null;
			this.deliveryLabel.Location = new System.Drawing.Point(45, 367);
			this.deliveryLabel.Name = "deliveryLabel";
			this.deliveryLabel.Size = new System.Drawing.Size(457, 36);
			this.deliveryLabel.StaticContentControl = true;
			this.deliveryLabel.TabIndex = 28;
			this.deliveryLabel.Text = "transparentLabel1";
			this.deliveryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.deliveryLabel.TextAlignLocked = false;
			this.deliveryLabel.TextColorKey = null;
			this.deliveryLabel.TextDatabaseKey = "Promise.DeliveryDays";
			this.deliveryLabel.TextFontCategory = TextCategory.ButtonMedium;
			this.deliveryLabel.TextMargin = 0;
			this.deliveryLabel.TextOpacity = 255;
			this.deliveryLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.deliveryLabel.TextUseParentText = true;
			this.deliveryLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// shippingLabel1
			// 
			this.shippingLabel1.DatabaseKey = "Promise.Shipping";
			this.shippingLabel1.Font = new System.Drawing.Font("Arial", 10F);
			this.shippingLabel1.FontCategory = TextCategory.ButtonMedium;
			this.shippingLabel1.ForeColor = System.Drawing.Color.White;
			this.shippingLabel1.IdentifierForControl = null;
			this.shippingLabel1.Location = new System.Drawing.Point(45, 181);
			this.shippingLabel1.Name = "shippingLabel1";
			this.shippingLabel1.Size = new System.Drawing.Size(457, 36);
			this.shippingLabel1.StaticContentControl = true;
			this.shippingLabel1.TabIndex = 30;
			this.shippingLabel1.Text = "shippingLabel1";
			this.shippingLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.shippingLabel1.TextAlignLocked = false;
			this.shippingLabel1.TextColorKey = null;
			this.shippingLabel1.TextDatabaseKey = "Promise.Shipping";
			this.shippingLabel1.TextFontCategory = TextCategory.ButtonMedium;
			this.shippingLabel1.TextMargin = 0;
			this.shippingLabel1.TextOpacity = 255;
			this.shippingLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.shippingLabel1.TextUseParentText = true;
			this.shippingLabel1.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// borderPanel1
			// 
			this.borderPanel1.DatabaseKey = "Setup.HorizontalLine";
			this.borderPanel1.Location = new System.Drawing.Point(31, 360);
			this.borderPanel1.Name = "borderPanel1";
			this.borderPanel1.Size = new System.Drawing.Size(649, 3);
			this.borderPanel1.TabIndex = 33;
			// 
			// imageBox1
			// 
			this.imageBox1.DatabaseKey = "Setup.HorizontalLine";
			this.imageBox1.Location = new System.Drawing.Point(31, 175);
			this.imageBox1.Name = "imageBox1";
			this.imageBox1.Size = new System.Drawing.Size(649, 3);
			this.imageBox1.TabIndex = 31;
			// 
			// pickUpButton
			// 
			this.pickUpButton.DatabaseKey = "Setup.CheckboxSmall";
			this.pickUpButton.FontCategory = TextCategory.ButtonTiny;
			this.pickUpButton.Hilighted = false;
			this.pickUpButton.IdentifierForControl = null;
			this.pickUpButton.Location = new System.Drawing.Point(373, 239);
			this.pickUpButton.Name = "pickUpButton";
			this.pickUpButton.Size = new System.Drawing.Size(55, 55);
			this.pickUpButton.StaticContentControl = true;
			this.pickUpButton.TabIndex = 34;
			this.pickUpButton.Text = "pickUpButton";
			this.pickUpButton.TextAlignLocked = false;
			this.pickUpButton.TextColorKey = null;
			this.pickUpButton.TextDatabaseKey = null;
			this.pickUpButton.TextFontCategory = TextCategory.ButtonTiny;
			this.pickUpButton.TextMargin = 0;
			this.pickUpButton.TextOpacity = 255;
			this.pickUpButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.pickUpButton.TextUseParentText = false;
			this.pickUpButton.Trimming = System.Drawing.StringTrimming.Word;
			this.pickUpButton.UseVisualStyleBackColor = true;
			this.pickUpButton.Click += new System.EventHandler(this.pickUpButton_Click);
			// 
			// transparentLabel1
			// 
			this.transparentLabel1.DatabaseKey = "Promise.AddPickup";
			this.transparentLabel1.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabel1.FontCategory = TextCategory.DefaultMedium;
			this.transparentLabel1.ForeColor = System.Drawing.Color.White;
			this.transparentLabel1.IdentifierForControl = null;
			this.transparentLabel1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.transparentLabel1.Location = new System.Drawing.Point(440, 248);
			this.transparentLabel1.Name = "transparentLabel1";
			this.transparentLabel1.Size = new System.Drawing.Size(250, 36);
			this.transparentLabel1.StaticContentControl = true;
			this.transparentLabel1.TabIndex = 35;
			this.transparentLabel1.Text = "transparentLabel1";
			this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.transparentLabel1.TextAlignLocked = false;
			this.transparentLabel1.TextColorKey = null;
			this.transparentLabel1.TextDatabaseKey = "Promise.AddPickup";
			this.transparentLabel1.TextFontCategory = TextCategory.DefaultMedium;
			this.transparentLabel1.TextMargin = 0;
			this.transparentLabel1.TextOpacity = 255;
			this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabel1.TextUseParentText = true;
			this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// FormSetupPromiseTime
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.transparentLabel1);
			this.Controls.Add(this.pickUpButton);
			this.Controls.Add(this.borderPanel1);
			this.Controls.Add(this.imageBox1);
			this.Controls.Add(this.shippingLabel1);
			this.Controls.Add(this.deliveryLabel);
			this.Controls.Add(this.shippingTextField);
			this.Controls.Add(this.shippingDaysLabel);
			this.Controls.Add(this.downButton2);
			this.Controls.Add(this.upButton1);
			this.Controls.Add(this.satLabel);
			this.Controls.Add(this.friLabel);
			this.Controls.Add(this.thursLabel);
			this.Controls.Add(this.wedLabel);
			this.Controls.Add(this.tuesLabel);
			this.Controls.Add(this.monLabel);
			this.Controls.Add(this.sunLabel);
			this.Controls.Add(this.enablePromiseLabel);
			this.Controls.Add(this.friButton);
			this.Controls.Add(this.satButton);
			this.Controls.Add(this.thursButton);
			this.Controls.Add(this.wedButton);
			this.Controls.Add(this.tuesdayButton);
			this.Controls.Add(this.mondayButton);
			this.Controls.Add(this.sundayButton);
			this.Controls.Add(this.enablePromiseTimeButton);
			this.MessageTextKey = "FormSetupPromiseTime.Message";
			this.Name = "FormSetupPromiseTime";
			this.ShowInTaskbar = false;
			this.Text = "FormSetupPromiseTime";
			this.Controls.SetChildIndex(this.enablePromiseTimeButton, 0);
			this.Controls.SetChildIndex(this.sundayButton, 0);
			this.Controls.SetChildIndex(this.mondayButton, 0);
			this.Controls.SetChildIndex(this.tuesdayButton, 0);
			this.Controls.SetChildIndex(this.wedButton, 0);
			this.Controls.SetChildIndex(this.thursButton, 0);
			this.Controls.SetChildIndex(this.satButton, 0);
			this.Controls.SetChildIndex(this.friButton, 0);
			this.Controls.SetChildIndex(this.enablePromiseLabel, 0);
			this.Controls.SetChildIndex(this.sunLabel, 0);
			this.Controls.SetChildIndex(this.monLabel, 0);
			this.Controls.SetChildIndex(this.tuesLabel, 0);
			this.Controls.SetChildIndex(this.wedLabel, 0);
			this.Controls.SetChildIndex(this.thursLabel, 0);
			this.Controls.SetChildIndex(this.friLabel, 0);
			this.Controls.SetChildIndex(this.satLabel, 0);
			this.Controls.SetChildIndex(this.upButton1, 0);
			this.Controls.SetChildIndex(this.downButton2, 0);
			this.Controls.SetChildIndex(this.shippingDaysLabel, 0);
			this.Controls.SetChildIndex(this.shippingTextField, 0);
			this.Controls.SetChildIndex(this.deliveryLabel, 0);
			this.Controls.SetChildIndex(this.shippingLabel1, 0);
			this.Controls.SetChildIndex(this.imageBox1, 0);
			this.Controls.SetChildIndex(this.borderPanel1, 0);
			this.Controls.SetChildIndex(this.pickUpButton, 0);
			this.Controls.SetChildIndex(this.transparentLabel1, 0);
			this.ResumeLayout(false);

		}
		#endregion

		//Screen will refresh with the controller is bound
		public void KioskViewActivated()
		{
			// Called first so the controller can prepare its values before the reads below.
			MyController.EnteringForm();

			//Set screen to default settings
			this.enablePromiseTimeButton.Checked = MyController.PromiseTimeEnabled;
			this.sundayButton.Checked = MyController.SundayEnabled;
			this.mondayButton.Checked = MyController.MondayEnabled;
			this.tuesdayButton.Checked = MyController.TuesdayEnabled;
			this.wedButton.Checked = MyController.WednesdayEnabled;
			this.thursButton.Checked = MyController.ThursdayEnabled;
			this.friButton.Checked = MyController.FridayEnabled;
			this.satButton.Checked = MyController.SaturdayEnabled;

			shippingDays = MyController.ShippingDays;
			this.shippingTextField.Text = shippingDays.ToString();
			// For example, ShippingDays 0 disables down, and ShippingDays equal to MaxShippingDays
			// disables up. Both buttons stay enabled in between.
			if(shippingDays > 0)
			{
				downButton2.Enabled = true;
			}
			else
			{
				downButton2.Enabled = false;
			}
			if(shippingDays < MyController.MaxShippingDays)
			{
				upButton1.Enabled = true;
			}
			else
			{
				upButton1.Enabled = false;
			}
			pickUpButton.Checked = MyController.AddPickupDayEnabled;

			// Cleared last so that loading the controller's values does not count as an edit.
			_dirty = false;
		}

		/// <summary>
		/// Only reachable while below the maximum. With MaxShippingDays 5 and a count of 4, the
		/// count becomes 5, the controller receives 5, up is disabled and down is enabled.
		/// </summary>
		private void upButton1_Click(object sender, System.EventArgs e)
		{
			shippingDays++;
			MyController.ShippingDays = shippingDays;
			shippingTextField.Text = shippingDays.ToString();
			if(shippingDays >= MyController.MaxShippingDays)
			{
				upButton1.Enabled = false;
			}
			if(shippingDays > 0)
			{
				downButton2.Enabled = true;
			}
			_dirty = true;
		}

		/// <summary>
		/// Only reachable while above zero. A count of 1 becomes 0, which disables down and
		/// re-enables up.
		/// </summary>
		private void downButton2_Click(object sender, System.EventArgs e)
		{
			shippingDays--;
			MyController.ShippingDays = shippingDays;
			shippingTextField.Text = shippingDays.ToString();
			if(shippingDays <= 0)
			{
				downButton2.Enabled = false;
			}
			if(shippingDays < MyController.MaxShippingDays)
			{
				upButton1.Enabled = true;
			}
			_dirty = true;
		}

		/// <summary>
		/// Each weekday handler copies its toggle's Checked value at click time into the matching
		/// controller property. VerifyValidSettings later judges the combination as a whole.
		/// </summary>
		private void sundayButton_Click(object sender, System.EventArgs e)
		{
			MyController.SundayEnabled = this.sundayButton.Checked;
			_dirty = true;
		}

		private void mondayButton_Click(object sender, System.EventArgs e)
		{
			MyController.MondayEnabled = this.mondayButton.Checked;
			_dirty = true;
		}

		private void tuesdayButton_Click(object sender, System.EventArgs e)
		{
			MyController.TuesdayEnabled = this.tuesdayButton.Checked;
			_dirty = true;
		}

		private void wedButton_Click(object sender, System.EventArgs e)
		{
			MyController.WednesdayEnabled = this.wedButton.Checked;
			_dirty = true;
		}

		private void thursButton_Click(object sender, System.EventArgs e)
		{
			MyController.ThursdayEnabled = this.thursButton.Checked;
			_dirty = true;
		}

		private void friButton_Click(object sender, System.EventArgs e)
		{
			MyController.FridayEnabled = this.friButton.Checked;
			_dirty = true;
		}

		private void satButton_Click(object sender, System.EventArgs e)
		{
			MyController.SaturdayEnabled = this.satButton.Checked;
			_dirty = true;
		}

		/// <summary>
		/// The pickup toggle follows the same pattern as the weekday toggles. No check here ties it
		/// to the shipping count.
		/// </summary>
		private void pickUpButton_Click(object sender, System.EventArgs e)
		{
			MyController.AddPickupDayEnabled = pickUpButton.Checked;
			_dirty = true;
		}
	}
}
