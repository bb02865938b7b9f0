/*
 * Builds a kiosk panel showing Bluetooth and infrared connection pictures beside their labels.
 * InitializeComponent lays out the controls, then the constructor adjusts them. It picks a suffix
 * from the system variant and appends it to the picture database keys. It fills the device name
 * from the Bluetooth settings. When infrared input is off, it hides the infrared picture and label
 * and enlarges the Bluetooth picture.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Velneto.PM.Views.Instructions
{
	public class FormWirelessAnimationXL : Velneto.RetailPlatform.Gui.WinForm.KioskUserControlBase
	{
		#region Graphic/Controls
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox BackgroundBitmap;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox BluetoothGraphic;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox IRGraphic;
		internal Velneto.RetailPlatform.Gui.WinForm.TransparentLabel BluetoothLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel BluetoothPinLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel SpecialNoteLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TextField BluetoothDeviceLabelTextField;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel IRLabel;

		#endregion

		#region Constructors and destructors
		public FormWirelessAnimationXL()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Ziggy is tested before Iggy, and any other variant falls to Cashew.
			string suffix = "";

			if (AppObjects.Sysver.IsZiggy)
				suffix = "_ZIGGY";
			else if (AppObjects.Sysver.IsIggy)
				suffix = "_IGGY";
			else
				suffix = "_CASHEW";

			AppObjects.BluetoothDeviceSettings BTSetting = new AppObjects.BluetoothDeviceSettings();
		    BluetoothDeviceLabelTextField.Text = new string[] {BTSetting.BluetoothDeviceName}[0];

			// Set before the try, so this key keeps its suffix even if the check below throws.
			IRGraphic.DatabaseKey += suffix;
			try
			{
                if (EnablerManagement.EnablerManager.IsDeviceEnabled("IRDA") && Velneto.RetailPlatform.Config.UserModeSettings.IsEnabled("UM_IRDA_INPUT_ENABLED"))
				{
					IRGraphic.Visible = true;
					IRLabel.Visible = true;
                }
                else
                {
                    IRGraphic.Visible = false;
                    IRLabel.Visible = false;
                    // For example, on Iggy with infrared off, the Bluetooth key becomes
                    // "FormWirelessAnimation.bluetoothOnly_IGGY".
                    suffix = "Only" + suffix;
                    // Grows from the designer's 308x234 when shown alone.
                    BluetoothGraphic.Size = new Size(393, 358);
                }
                
                BluetoothGraphic.DatabaseKey += suffix;
			}
			catch (Exception)
			{
			}
		}
		#endregion

		#region Windows Forms Designer generated code
		/// <summary>
		/// The constructor appends suffixes to the database keys set here.
		/// </summary>
		private void InitializeComponent()
		{ 
			this.BackgroundBitmap = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.BluetoothGraphic = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.IRGraphic = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.BluetoothLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.IRLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.BluetoothPinLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.SpecialNoteLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.BluetoothDeviceLabelTextField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
			this.SuspendLayout();
			// 
			// BackgroundBitmap
			// 
			this.BackgroundBitmap.BackColor = System.Drawing.SystemColors.Control;
			this.BackgroundBitmap.DatabaseKey = "Common.HalfLargeBackGround";
			this.BackgroundBitmap.IdentifierForControl = "Common.HalfLargeBackGround";
			this.BackgroundBitmap.Location = new System.Drawing.Point(0, 0);
			this.BackgroundBitmap.Name = "BackgroundBitmap";
			this.BackgroundBitmap.Size = new System.Drawing.Size(1434, 441);
			this.BackgroundBitmap.StaticContentControl = false;
			this.BackgroundBitmap.TabIndex = 0;
			// 
			// BluetoothGraphic
			// 
			this.BluetoothGraphic.DatabaseKey = "FormWirelessAnimation.bluetooth";
			this.BluetoothGraphic.IdentifierForControl = "FormWirelessAnimation.bluetooth";
			this.BluetoothGraphic.Location = new System.Drawing.Point(101, 36);
			this.BluetoothGraphic.Name = "BluetoothGraphic";
			this.BluetoothGraphic.Size = new System.Drawing.Size(308, 234);
			this.BluetoothGraphic.StaticContentControl = false;
			this.BluetoothGraphic.TabIndex = 1;
			// 
			// IRGraphic
			// 
			this.IRGraphic.DatabaseKey = "FormWirelessAnimation.infrared";
			this.IRGraphic.IdentifierForControl = "FormWirelessAnimation.infrared";
			this.IRGraphic.Location = new System.Drawing.Point(429, 36);
			this.IRGraphic.Name = "IRGraphic";
			this.IRGraphic.Size = new System.Drawing.Size(308, 234);
			this.IRGraphic.StaticContentControl = false;
			this.IRGraphic.TabIndex = 2;
			// 
			// BluetoothLabel
			// 
			this.BluetoothLabel.BackColor = System.Drawing.Color.Transparent;
			this.BluetoothLabel.DatabaseKey = "FormWirelessInstructions.Bluetooth";
			this.BluetoothLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.BluetoothLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Identifier;
			this.BluetoothLabel.ForeColor = System.Drawing.Color.White;
			this.BluetoothLabel.IdentifierForControl = null;
			this.BluetoothLabel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.BluetoothLabel.Location = new System.Drawing.Point(764, 1);
			this.BluetoothLabel.Name = "BluetoothLabel";
			this.BluetoothLabel.Size = new System.Drawing.Size(550, 98);
			this.BluetoothLabel.StaticContentControl = true;
			this.BluetoothLabel.TabIndex = 3;
			this.BluetoothLabel.Text = "transparentLabel1";
			this.BluetoothLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.BluetoothLabel.TextAlignLocked = false;
			this.BluetoothLabel.TextColorKey = null;
			this.BluetoothLabel.TextDatabaseKey = "FormWirelessInstructions.Bluetooth";
			this.BluetoothLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Identifier;
			this.BluetoothLabel.TextMargin = 0;
			this.BluetoothLabel.TextOpacity = 255;
			this.BluetoothLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.BluetoothLabel.TextUseParentText = true;
			this.BluetoothLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// IRLabel
			// 
			this.IRLabel.BackColor = System.Drawing.Color.Transparent;
			this.IRLabel.DatabaseKey = "FormWirelessInstructions.IR";
			this.IRLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.IRLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Identifier;
			this.IRLabel.ForeColor = System.Drawing.Color.White;
			this.IRLabel.IdentifierForControl = null;
			this.IRLabel.Location = new System.Drawing.Point(438, 298);
			this.IRLabel.Name = "IRLabel";
			this.IRLabel.Size = new System.Drawing.Size(288, 86);
			this.IRLabel.StaticContentControl = true;
			this.IRLabel.TabIndex = 4;
			this.IRLabel.Text = "transparentLabel1";
			this.IRLabel.TextAlignLocked = false;
			this.IRLabel.TextColorKey = null;
			this.IRLabel.TextDatabaseKey = "FormWirelessInstructions.IR";
			this.IRLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Identifier;
			this.IRLabel.TextMargin = 0;
			this.IRLabel.TextOpacity = 255;
			this.IRLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.IRLabel.TextUseParentText = true;
			this.IRLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// BluetoothPinLabel
			// 
			this.BluetoothPinLabel.BackColor = System.Drawing.Color.Transparent;
			this.BluetoothPinLabel.DatabaseKey = "FormBluetoothDeviceDetect.Pin";
			this.BluetoothPinLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.BluetoothPinLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Identifier;
			this.BluetoothPinLabel.ForeColor = System.Drawing.Color.White;
			this.BluetoothPinLabel.IdentifierForControl = null;
			this.BluetoothPinLabel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.BluetoothPinLabel.Location = new System.Drawing.Point(847, 176);
			this.BluetoothPinLabel.Name = "BluetoothPinLabel";
			this.BluetoothPinLabel.Size = new System.Drawing.Size(288, 20);
			this.BluetoothPinLabel.StaticContentControl = true;
			this.BluetoothPinLabel.TabIndex = 6;
			this.BluetoothPinLabel.Text = "transparentLabel1";
			this.BluetoothPinLabel.TextAlignLocked = false;
			this.BluetoothPinLabel.TextColorKey = null;
			this.BluetoothPinLabel.TextDatabaseKey = "FormBluetoothDeviceDetect.Pin";
			this.BluetoothPinLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Identifier;
			this.BluetoothPinLabel.TextMargin = 0;
			this.BluetoothPinLabel.TextOpacity = 255;
			this.BluetoothPinLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.BluetoothPinLabel.TextUseParentText = true;
			this.BluetoothPinLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// SpecialNoteLabel
			// 
			this.SpecialNoteLabel.DatabaseKey = "FormWirelessInstructions.Note";
			this.SpecialNoteLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.SpecialNoteLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Identifier;
			this.SpecialNoteLabel.ForeColor = System.Drawing.Color.White;
			this.SpecialNoteLabel.IdentifierForControl = null;
			this.SpecialNoteLabel.Location = new System.Drawing.Point(766, 239);
			this.SpecialNoteLabel.Name = "SpecialNoteLabel";
			this.SpecialNoteLabel.Size = new System.Drawing.Size(550, 145);
			this.SpecialNoteLabel.StaticContentControl = true;
			this.SpecialNoteLabel.TabIndex = 53;
			this.SpecialNoteLabel.Text = "Special Note";
			this.SpecialNoteLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.SpecialNoteLabel.TextAlignLocked = false;
			this.SpecialNoteLabel.TextColorKey = "";
			this.SpecialNoteLabel.TextDatabaseKey = "FormWirelessInstructions.Note";
			this.SpecialNoteLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Identifier;
			this.SpecialNoteLabel.TextMargin = 0;
			this.SpecialNoteLabel.TextOpacity = 255;
			this.SpecialNoteLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.SpecialNoteLabel.TextUseParentText = true;
			this.SpecialNoteLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// BluetoothDeviceLabelTextField
			// 
			this.BluetoothDeviceLabelTextField.DatabaseKey = "FormWirelessAnimation.NamePlate";
			this.BluetoothDeviceLabelTextField.ForeColor = System.Drawing.Color.White;
			this.BluetoothDeviceLabelTextField.Location = new System.Drawing.Point(850, 104);
			this.BluetoothDeviceLabelTextField.Name = "BluetoothDeviceLabelTextField";
			this.BluetoothDeviceLabelTextField.Size = new System.Drawing.Size(361, 61);
			this.BluetoothDeviceLabelTextField.TabIndex = 54;
			this.BluetoothDeviceLabelTextField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.BluetoothDeviceLabelTextField.TextAlignLocked = false;
			this.BluetoothDeviceLabelTextField.TextColorKey = "Dialog.ButtonText";
			this.BluetoothDeviceLabelTextField.TextDatabaseKey = "";
			this.BluetoothDeviceLabelTextField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Identifier;
			this.BluetoothDeviceLabelTextField.TextMargin = 5;
			this.BluetoothDeviceLabelTextField.TextOpacity = 255;
			this.BluetoothDeviceLabelTextField.TextTrimming = System.Drawing.StringTrimming.Word;
			this.BluetoothDeviceLabelTextField.TextUseParentText = true;
			// 
			// FormWirelessAnimationXL
			// 
			this.Controls.Add(this.BluetoothDeviceLabelTextField);
			this.Controls.Add(this.SpecialNoteLabel);
			this.Controls.Add(this.BluetoothLabel);
            this.Controls.Add(this.BluetoothPinLabel);
			this.Controls.Add(this.IRLabel);
			this.Controls.Add(this.IRGraphic);
            this.Controls.Add(this.BluetoothGraphic);
			this.Controls.Add(this.BackgroundBitmap);
			this.Name = "FormWirelessAnimationXL";
			this.Size = new System.Drawing.Size(1434, 441);
			this.ResumeLayout(false);
			
		}
		#endregion
	}
}
