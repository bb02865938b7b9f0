/*
 * Kiosk user control that shows Bluetooth and infrared pairing instructions over a background
 * image. The constructor builds the controls, then picks an image-key suffix from the Sysver
 * hardware flags and shows the configured Bluetooth device name. If either the IRDA enabler or the
 * user-mode IR setting is off, it hides the infrared items, moves the Bluetooth items into the
 * freed space and prefixes "Only" to the Bluetooth suffix.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.Views.Instructions
{
	public class FormWirelessAnimation : KioskUserControlBase
    {
		private ImageBox BackgroundBitmap;
		private ImageBox BluetoothGraphic;
		private ImageBox IRGraphic;
		private TransparentLabel BluetoothLabel;
		private TransparentLabel BluetoothDeviceLabel;
		private TransparentLabel BluetoothPinLabel;
		private TransparentLabel IRLabel;

		public FormWirelessAnimation()
        {
		    InitializeComponent();

			string ctrlsuffix = "";
			if (Sysver.IsZiggy)
			{
				ctrlsuffix = "_ZIGGY";
		    }
			else if (Sysver.IsIggy)
			{
				ctrlsuffix = "_IGGY";
			}
			else
			{
				ctrlsuffix = "_CASHEW";
			}

			BluetoothDeviceSettings bds = new BluetoothDeviceSettings();
			string[] bluetoothDeviceNames = new string[1];
			bluetoothDeviceNames[0] = bds.BluetoothDeviceName;

			// Default Device name to be set in dealer.cfg at WiFi+Bluetooth
			// This will be only one device
			BluetoothDeviceLabel.Text = bluetoothDeviceNames[0];

			// The infrared key gets its suffix before any "Only" prefix is added, so its key never
			// contains "Only".
			this.IRGraphic.DatabaseKey += ctrlsuffix;

			try
			{
				bool IRDevicesExist = Velneto.PM.EnablerManagement.EnablerManager.IsDeviceEnabled("IRDA") &&							  
									  UserModeSettings.IsEnabled("UM_IRDA_INPUT_ENABLED"); 

				this.IRGraphic.Visible = IRDevicesExist;
				this.IRLabel.Visible   = IRDevicesExist;
				
				if (!IRDevicesExist)
				{
					// Example: on Iggy hardware with IR off, the Bluetooth key becomes
					// "FormWirelessAnimation.bluetoothOnly_IGGY".
					ctrlsuffix = "Only" + ctrlsuffix;
					
					// Move the bluetooth images to a more centered location
					this.BluetoothGraphic.Size = new System.Drawing.Size(393, 358);
					this.BluetoothGraphic.Location = new System.Drawing.Point(14, 2);

					this.BluetoothLabel.Location = new System.Drawing.Point(418, 15);
					this.BluetoothLabel.Size     = new System.Drawing.Size(216, 358);
					this.BluetoothLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
					this.BluetoothLabel.FontCategory = TextCategory.Instruction;

					this.BluetoothDeviceLabel.Location = new System.Drawing.Point(418, 250);
					this.BluetoothDeviceLabel.Size     = new System.Drawing.Size(210, 32);

					this.BluetoothPinLabel.Location = new System.Drawing.Point(418, 285);
				}
				
				// Select the graphic to use at the bluetooth image spot
				this.BluetoothGraphic.DatabaseKey += ctrlsuffix;
			}
			catch (Exception)
			{
			}
        }

		/// <summary>
		/// The background is added to Controls last, so it sits lowest in the z-order, behind the
		/// other controls.
		/// </summary>
		private void InitializeComponent() {
			this.BackgroundBitmap = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.BluetoothGraphic = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.IRGraphic = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.BluetoothLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.IRLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.BluetoothDeviceLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.BluetoothPinLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.SuspendLayout();
			// 
			// BackgroundBitmap
			// 
			this.BackgroundBitmap.DatabaseKey = "FormPrintScannerInstructions.videoBackground";
			this.BackgroundBitmap.Location = new System.Drawing.Point(0, 0);
			this.BackgroundBitmap.Name = "BackgroundBitmap";
			this.BackgroundBitmap.Size = new System.Drawing.Size(656, 392);
			this.BackgroundBitmap.TabIndex = 0;
			// 
			// BluetoothGraphic
			// 
			this.BluetoothGraphic.DatabaseKey = "FormWirelessAnimation.bluetooth";
			this.BluetoothGraphic.Location = new System.Drawing.Point(14, 27);
			this.BluetoothGraphic.Name = "BluetoothGraphic";
			this.BluetoothGraphic.Size = new System.Drawing.Size(308, 234);
			this.BluetoothGraphic.TabIndex = 1;
			// 
			// IRGraphic
			// 
			this.IRGraphic.DatabaseKey = "FormWirelessAnimation.infrared";
			this.IRGraphic.Location = new System.Drawing.Point(330, 27);
			this.IRGraphic.Name = "IRGraphic";
			this.IRGraphic.Size = new System.Drawing.Size(308, 234);
			this.IRGraphic.TabIndex = 2;
			// 
			// BluetoothLabel
			// 
			this.BluetoothLabel.DatabaseKey = "FormWirelessInstructions.Bluetooth";
			this.BluetoothLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.BluetoothLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Controls;
			this.BluetoothLabel.ForeColor = System.Drawing.Color.White;
			this.BluetoothLabel.IdentifierForControl = null;
			this.BluetoothLabel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.BluetoothLabel.Location = new System.Drawing.Point(24, 262);
			this.BluetoothLabel.Name = "BluetoothLabel";
			this.BluetoothLabel.Size = new System.Drawing.Size(288, 52);
			this.BluetoothLabel.StaticContentControl = true;
			this.BluetoothLabel.TabIndex = 3;
			this.BluetoothLabel.Text = "transparentLabel1";
			this.BluetoothLabel.TextAlignLocked = false;
			this.BluetoothLabel.TextColorKey = null;
			this.BluetoothLabel.TextDatabaseKey = "FormWirelessInstructions.Bluetooth";
			this.BluetoothLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Controls;
			this.BluetoothLabel.TextMargin = 0;
			this.BluetoothLabel.TextOpacity = 255;
			this.BluetoothLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.BluetoothLabel.TextUseParentText = true;
			this.BluetoothLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// IRLabel
			// 
			this.IRLabel.DatabaseKey = "FormWirelessInstructions.IR";
			this.IRLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.IRLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Controls;
			this.IRLabel.ForeColor = System.Drawing.Color.White;
			this.IRLabel.IdentifierForControl = null;
			this.IRLabel.Location = new System.Drawing.Point(340, 262);
			this.IRLabel.Name = "IRLabel";
			this.IRLabel.Size = new System.Drawing.Size(288, 86);
			this.IRLabel.StaticContentControl = true;
			this.IRLabel.TabIndex = 4;
			this.IRLabel.Text = "transparentLabel1";
			this.IRLabel.TextAlignLocked = false;
			this.IRLabel.TextColorKey = null;
			this.IRLabel.TextDatabaseKey = "FormWirelessInstructions.IR";
			this.IRLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Controls;
			this.IRLabel.TextMargin = 0;
			this.IRLabel.TextOpacity = 255;
			this.IRLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.IRLabel.TextUseParentText = true;
			this.IRLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// BluetoothDeviceLabel
			// 
			this.BluetoothDeviceLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.BluetoothDeviceLabel.DatabaseKey = null; 
			this.BluetoothDeviceLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.BluetoothDeviceLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Controls;
			this.BluetoothDeviceLabel.ForeColor = System.Drawing.Color.White;
			this.BluetoothDeviceLabel.IdentifierForControl = null;
			this.BluetoothDeviceLabel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.BluetoothDeviceLabel.Location = new System.Drawing.Point(24, 315);
			this.BluetoothDeviceLabel.Name = "BluetoothDeviceLabel";
			this.BluetoothDeviceLabel.Size = new System.Drawing.Size(264, 32);
			this.BluetoothDeviceLabel.StaticContentControl = true;
			this.BluetoothDeviceLabel.TabIndex = 5;
			this.BluetoothDeviceLabel.Text = "PictureKiosk";
			this.BluetoothDeviceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.BluetoothDeviceLabel.TextAlignLocked = false;
			this.BluetoothDeviceLabel.TextColorKey = "";
			this.BluetoothDeviceLabel.TextDatabaseKey = null;
			this.BluetoothDeviceLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Controls;
			this.BluetoothDeviceLabel.TextMargin = 0;
			this.BluetoothDeviceLabel.TextOpacity = 255;
			this.BluetoothDeviceLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.BluetoothDeviceLabel.TextUseParentText = true;
			this.BluetoothDeviceLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// BluetoothPinLabel
			// 
			this.BluetoothPinLabel.DatabaseKey = "FormBluetoothDeviceDetect.Pin";
			this.BluetoothPinLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.BluetoothPinLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Controls;
			this.BluetoothPinLabel.ForeColor = System.Drawing.Color.White;
			this.BluetoothPinLabel.IdentifierForControl = null;
			this.BluetoothPinLabel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.BluetoothPinLabel.Location = new System.Drawing.Point(24, 351);
			this.BluetoothPinLabel.Name = "BluetoothPinLabel";
			this.BluetoothPinLabel.Size = new System.Drawing.Size(288, 20);
			this.BluetoothPinLabel.StaticContentControl = true;
			this.BluetoothPinLabel.TabIndex = 6;
			this.BluetoothPinLabel.Text = "transparentLabel1";
			this.BluetoothPinLabel.TextAlignLocked = false;
			this.BluetoothPinLabel.TextColorKey = null;
			this.BluetoothPinLabel.TextDatabaseKey = "FormBluetoothDeviceDetect.Pin";
			this.BluetoothPinLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Controls;
			this.BluetoothPinLabel.TextMargin = 0;
			this.BluetoothPinLabel.TextOpacity = 255;
			this.BluetoothPinLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.BluetoothPinLabel.TextUseParentText = true;
			this.BluetoothPinLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// FormWirelessAnimation
			// 
			this.Controls.Add(this.BluetoothPinLabel);
			this.Controls.Add(this.BluetoothDeviceLabel);
			this.Controls.Add(this.IRLabel);
			this.Controls.Add(this.BluetoothLabel);
			this.Controls.Add(this.IRGraphic);
			this.Controls.Add(this.BluetoothGraphic);
			this.Controls.Add(this.BackgroundBitmap);
			this.Name = "FormWirelessAnimation";
			this.Size = new System.Drawing.Size(656, 392);
			this.ResumeLayout(false);

		}
    }
}
