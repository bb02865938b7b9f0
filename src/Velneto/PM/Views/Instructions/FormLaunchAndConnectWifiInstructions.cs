/*
 * A kiosk screen that asks the customer to launch the phone app and join the kiosk's Wi-Fi,
 * showing the network name, password and a Wi-Fi QR code. On activation it clears the credential
 * labels and starts a one-shot timer. Control then returns to the UI thread through two queued
 * calls. These may show a "turning on" dialog, call the controller's EnteringForm and, when
 * configured to wait, block until the access point is ready before closing the dialog and showing
 * the credentials. Going back logs out Wi-Fi clients, and removal calls LeavingForm.
 */
using System;
using System.Threading;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Timers;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

using ThoughtWorks.QRCode.Codec;

namespace Velneto.PM.Views.Instructions
{
	/// <summary>
	/// This CaptureInstruction form indicates to the customer 
	/// that the customer needs to connect their wifi to us.
	/// This form is a cross between DeviceShowMessage and FormCameraInputDeviceInstructions 
	/// Act accordingly.
	/// </summary>
	public class FormLaunchAndConnectWifiInstructions : KioskFormBase, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings
	{
		public delegate void	InvokeDelegate();

		#region Controller interface
		/// <summary>
		/// The form reads network details, branding and the client count from this controller. It
		/// also drives the access point through EnteringForm, WaitUntilAccessPointReady, Logout and
		/// LeavingForm.
		/// </summary>
		public interface IController
		{
			void EnteringForm();
			string PhoneModel { get; }
			string SSID { get; }
			string Password { get; }
			string Security { get; }
			int NumberOfClients { get; }
			void Logout();
			void WaitUntilAccessPointReady();
			string[] WifiStringSubsts {get;}
			bool	IsBranded {get;}
			void	LeavingForm();

		}
		#endregion

		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel selectLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel ssidHeaderLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel passwordHeaderLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel password;
		private System.Windows.Forms.PictureBox qrImage;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel launchLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox launchImage1;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel orLabel;
		private		Velneto.RetailPlatform.Gui.WinForm.TransparentLabel ssidLabel;
		/// <summary>
		/// One-shot timer created in KioskViewActivated. Whichever runs first, the Elapsed handler
		/// or Dispose, stops it, detaches it and sets it to null.
		/// </summary>
		private		System.Timers.Timer	_kickme = null;
		
		protected Microsoft.ApplicationBlocks.UIProcess.ViewSettings _viewSettings = null;
		
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Selects the waiting path: a 500 ms delay, the wait dialog and a blocking wait for the
		/// access point. It stays false when the attribute is absent or Boolean.Parse rejects it,
		/// because the exception is swallowed.
		/// </summary>
		private bool ShowWaitDialog {get; set;}

		private Velneto.RetailPlatform.Gui.WinForm.ImageBox launchImage2;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox launchImageArrow;
		/// <summary>
		/// Modeless dialog. It is non-null only from MoreKioskViewActivated until
		/// EvenMoreKioskViewActivated closes it.
		/// </summary>
		private KioskMessageBox	_turnOnDialog = null;
		
		/// <summary>
		/// Null when the base controller does not implement IController.
		/// </summary>
		private IController MyController
		{
			get
			{
				return base.Controller as IController;
			}
		}

		private LoggingHelper _logger;
	
		public FormLaunchAndConnectWifiInstructions(ViewSettings viewSettings) : base (viewSettings)
		{
			this.InitializeComponent();
			_logger = new LoggingHelper("FormLaunchAndConnectWifiInstructions");
			_viewSettings = viewSettings;
			this.MessageTextKey = viewSettings.Navigator.GetAttribute("Instructions", "");
			try{
				string skip = _viewSettings.Navigator.GetAttribute("ShowWaitDialog", "");
				if(skip != null){ 
					ShowWaitDialog = Boolean.Parse(skip);
				}
			}catch{}
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The timer is stopped and detached before disposal, so no later tick queues work
				// on this form.
				if(_kickme != null){
					_kickme.Stop();
					_kickme.Elapsed -= new System.Timers.ElapsedEventHandler(_kickme_Elapsed);
					_kickme.Dispose();
					_kickme = null;
				}
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.selectLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.ssidHeaderLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.passwordHeaderLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.password = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.ssidLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.qrImage = new System.Windows.Forms.PictureBox();
			this.launchLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.launchImage1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.orLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.launchImage2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.launchImageArrow = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			((System.ComponentModel.ISupportInitialize)(this.qrImage)).BeginInit();
			this.SuspendLayout();
			// 
			// selectLabel
			// 
			this.selectLabel.DatabaseKey = "FormConnectWifiInstructions.ScanOrEnter";
			this.selectLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.selectLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Font7;
			this.selectLabel.ForeColor = System.Drawing.Color.White;
			this.selectLabel.IdentifierForControl = null;
			this.selectLabel.Location = new System.Drawing.Point(16, 418);
			this.selectLabel.Name = "selectLabel";
			this.selectLabel.Size = new System.Drawing.Size(712, 72);
			this.selectLabel.StaticContentControl = true;
			this.selectLabel.TabIndex = 11;
			this.selectLabel.Text = "label";
			this.selectLabel.TextAlignLocked = false;
			this.selectLabel.TextColorKey = null;
			this.selectLabel.TextDatabaseKey = "FormConnectWifiInstructions.ScanOrEnter";
			this.selectLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Font7;
			this.selectLabel.TextMargin = 0;
			this.selectLabel.TextOpacity = ((System.Byte)(255));
			this.selectLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.selectLabel.TextUseParentText = true;
			this.selectLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// ssidHeaderLabel
			// 
			this.ssidHeaderLabel.DatabaseKey = "FormConnectWifi.SSID";
			this.ssidHeaderLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.ssidHeaderLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Font5;
			this.ssidHeaderLabel.ForeColor = System.Drawing.Color.White;
			this.ssidHeaderLabel.IdentifierForControl = null;
			this.ssidHeaderLabel.Location = new System.Drawing.Point(396, 495);
			this.ssidHeaderLabel.Name = "ssidHeaderLabel";
			this.ssidHeaderLabel.Size = new System.Drawing.Size(330, 22);
			this.ssidHeaderLabel.StaticContentControl = true;
			this.ssidHeaderLabel.TabIndex = 13;
			this.ssidHeaderLabel.Text = "label";
			this.ssidHeaderLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.ssidHeaderLabel.TextAlignLocked = false;
			this.ssidHeaderLabel.TextColorKey = null;
			this.ssidHeaderLabel.TextDatabaseKey = "FormConnectWifi.SSID";
			this.ssidHeaderLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Font5;
			this.ssidHeaderLabel.TextMargin = 0;
			this.ssidHeaderLabel.TextOpacity = ((System.Byte)(255));
			this.ssidHeaderLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.ssidHeaderLabel.TextUseParentText = true;
			this.ssidHeaderLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// passwordHeaderLabel
			// 
			this.passwordHeaderLabel.DatabaseKey = "FormConnectWifi.Password";
			this.passwordHeaderLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.passwordHeaderLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Font5;
			this.passwordHeaderLabel.ForeColor = System.Drawing.Color.White;
			this.passwordHeaderLabel.IdentifierForControl = null;
			this.passwordHeaderLabel.Location = new System.Drawing.Point(396, 585);
			this.passwordHeaderLabel.Name = "passwordHeaderLabel";
			this.passwordHeaderLabel.Size = new System.Drawing.Size(330, 22);
			this.passwordHeaderLabel.StaticContentControl = true;
			this.passwordHeaderLabel.TabIndex = 14;
			this.passwordHeaderLabel.Text = "label";
			this.passwordHeaderLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.passwordHeaderLabel.TextAlignLocked = false;
			this.passwordHeaderLabel.TextColorKey = null;
			this.passwordHeaderLabel.TextDatabaseKey = "FormConnectWifi.Password";
			this.passwordHeaderLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Font5;
			this.passwordHeaderLabel.TextMargin = 0;
			this.passwordHeaderLabel.TextOpacity = ((System.Byte)(255));
			this.passwordHeaderLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.passwordHeaderLabel.TextUseParentText = true;
			this.passwordHeaderLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// password
			// 
			this.password.DatabaseKey = "";
			this.password.Font = new System.Drawing.Font("Arial", 10F);
			this.password.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Font18;
			this.password.ForeColor = System.Drawing.Color.White;
			this.password.IdentifierForControl = null;
			this.password.Location = new System.Drawing.Point(396, 615);
			this.password.Name = "password";
			this.password.Size = new System.Drawing.Size(330, 28);
			this.password.StaticContentControl = true;
			this.password.TabIndex = 15;
			this.password.Text = "label";
			this.password.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.password.TextAlignLocked = false;
			this.password.TextColorKey = null;
			this.password.TextDatabaseKey = "";
			this.password.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Font18;
			this.password.TextMargin = 0;
			this.password.TextOpacity = ((System.Byte)(255));
			this.password.TextTrimming = System.Drawing.StringTrimming.Word;
			this.password.TextUseParentText = true;
			this.password.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// ssidLabel
			// 
			this.ssidLabel.DatabaseKey = "";
			this.ssidLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.ssidLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Font18;
			this.ssidLabel.ForeColor = System.Drawing.Color.White;
			this.ssidLabel.IdentifierForControl = null;
			this.ssidLabel.Location = new System.Drawing.Point(396, 525);
			this.ssidLabel.Name = "ssidLabel";
			this.ssidLabel.Size = new System.Drawing.Size(330, 28);
			this.ssidLabel.StaticContentControl = true;
			this.ssidLabel.TabIndex = 16;
			this.ssidLabel.Text = "label";
			this.ssidLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ssidLabel.TextAlignLocked = false;
			this.ssidLabel.TextColorKey = null;
			this.ssidLabel.TextDatabaseKey = "";
			this.ssidLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Font18;
			this.ssidLabel.TextMargin = 0;
			this.ssidLabel.TextOpacity = ((System.Byte)(255));
			this.ssidLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.ssidLabel.TextUseParentText = true;
			this.ssidLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// qrImage
			// 
			this.qrImage.Location = new System.Drawing.Point(32, 490);
			this.qrImage.Name = "qrImage";
			this.qrImage.Size = new System.Drawing.Size(182, 182);
			this.qrImage.TabIndex = 17;
			this.qrImage.TabStop = false;
			// 
			// launchLabel
			// 
			this.launchLabel.DatabaseKey = "FormLaunchPhoneAppInstructions.Launch";
			this.launchLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.launchLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Font7;
			this.launchLabel.ForeColor = System.Drawing.Color.White;
			this.launchLabel.IdentifierForControl = null;
			this.launchLabel.Location = new System.Drawing.Point(16, 96);
			this.launchLabel.Name = "launchLabel";
			this.launchLabel.Size = new System.Drawing.Size(712, 36);
			this.launchLabel.StaticContentControl = true;
			this.launchLabel.TabIndex = 18;
			this.launchLabel.Text = "label";
			this.launchLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.launchLabel.TextAlignLocked = false;
			this.launchLabel.TextColorKey = null;
			this.launchLabel.TextDatabaseKey = "FormLaunchPhoneAppInstructions.Launch";
			this.launchLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Font7;
			this.launchLabel.TextMargin = 0;
			this.launchLabel.TextOpacity = ((System.Byte)(255));
			this.launchLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.launchLabel.TextUseParentText = true;
			this.launchLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// launchImage1
			// 
			this.launchImage1.DatabaseKey = "WifiApp.Icon.Android2";
			this.launchImage1.IdentifierForControl = "WifiApp.Icon.Android2";
			this.launchImage1.Location = new System.Drawing.Point(32, 168);
			this.launchImage1.Name = "launchImage1";
			this.launchImage1.Size = new System.Drawing.Size(272, 212);
			this.launchImage1.StaticContentControl = false;
			this.launchImage1.TabIndex = 19;
			// 
			// orLabel
			// 
			this.orLabel.DatabaseKey = "FormConnectWifiInstructions.Or";
			this.orLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.orLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Font7;
			this.orLabel.ForeColor = System.Drawing.Color.White;
			this.orLabel.IdentifierForControl = null;
			this.orLabel.Location = new System.Drawing.Point(243, 553);
			this.orLabel.Name = "orLabel";
			this.orLabel.Size = new System.Drawing.Size(125, 29);
			this.orLabel.StaticContentControl = true;
			this.orLabel.TabIndex = 21;
			this.orLabel.Text = "label";
			this.orLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.orLabel.TextAlignLocked = false;
			this.orLabel.TextColorKey = null;
			this.orLabel.TextDatabaseKey = "FormConnectWifiInstructions.Or";
			this.orLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Font7;
			this.orLabel.TextMargin = 0;
			this.orLabel.TextOpacity = ((System.Byte)(255));
			this.orLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.orLabel.TextUseParentText = true;
			this.orLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// launchImage2
			// 
			this.launchImage2.DatabaseKey = "FormLaunchPhoneAppInstructions.Android.ConnectToKiosk";
			this.launchImage2.IdentifierForControl = "FormLaunchPhoneAppInstructions.Android.ConnectToKiosk";
			this.launchImage2.Location = new System.Drawing.Point(394, 195);
			this.launchImage2.Name = "launchImage2";
			this.launchImage2.Size = new System.Drawing.Size(269, 182);
			this.launchImage2.StaticContentControl = false;
			this.launchImage2.TabIndex = 23;
			// 
			// launchImageArrow
			// 
			this.launchImageArrow.DatabaseKey = "FormLaunchPhoneAppInstructions.Apple.2";
			this.launchImageArrow.IdentifierForControl = "FormLaunchPhoneAppInstructions.Apple.2";
			this.launchImageArrow.Location = new System.Drawing.Point(334, 253);
			this.launchImageArrow.Name = "launchImageArrow";
			this.launchImageArrow.Size = new System.Drawing.Size(30, 35);
			this.launchImageArrow.StaticContentControl = false;
			this.launchImageArrow.TabIndex = 22;
			// 
			// FormLaunchAndConnectWifiInstructions
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ButtonPlatformVisible = false;
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.launchImage2);
			this.Controls.Add(this.launchImageArrow);
			this.Controls.Add(this.orLabel);
			this.Controls.Add(this.launchImage1);
			this.Controls.Add(this.launchLabel);
			this.Controls.Add(this.qrImage);
			this.Controls.Add(this.ssidLabel);
			this.Controls.Add(this.password);
			this.Controls.Add(this.passwordHeaderLabel);
			this.Controls.Add(this.ssidHeaderLabel);
			this.Controls.Add(this.selectLabel);
			this.Name = "FormLaunchAndConnectWifiInstructions";
			this.ShowInTaskbar = false;
			this.Text = "FormConnectWifiInstructions";
			this.Controls.SetChildIndex(this.selectLabel, 0);
			this.Controls.SetChildIndex(this.ssidHeaderLabel, 0);
			this.Controls.SetChildIndex(this.passwordHeaderLabel, 0);
			this.Controls.SetChildIndex(this.password, 0);
			this.Controls.SetChildIndex(this.ssidLabel, 0);
			this.Controls.SetChildIndex(this.qrImage, 0);
			this.Controls.SetChildIndex(this.launchLabel, 0);
			this.Controls.SetChildIndex(this.launchImage1, 0);
			this.Controls.SetChildIndex(this.orLabel, 0);
			this.Controls.SetChildIndex(this.launchImageArrow, 0);
			this.Controls.SetChildIndex(this.launchImage2, 0);
			((System.ComponentModel.ISupportInitialize)(this.qrImage)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region IKioskViewTransition Members

		public void KioskViewActivated()
		{
			// show the connect instructions-- need to clear out ssid & password
			launchImage1.DatabaseKey = "FormLaunchPhoneAppInstructions.Android";
			ssidLabel.Text = " ";
			password.Text = " ";
			qrImage.Visible = false;
			// have to wait before starting the soft AP - otherwise there are occasional errors
			_kickme = new System.Timers.Timer();
			_kickme.AutoReset = false;
			// AutoReset is false, so Elapsed fires once: after 500 ms when waiting, otherwise
			// after 1 ms.
			_kickme.Interval = this.ShowWaitDialog ? 500 : 1;
			_kickme.Elapsed -= new System.Timers.ElapsedEventHandler(_kickme_Elapsed);
			_kickme.Elapsed += new System.Timers.ElapsedEventHandler(_kickme_Elapsed);
			_kickme.Start();
						
		}

		/// <summary>
		/// Runs on a thread-pool thread. Nulling _kickme makes later ticks do nothing, and
		/// BeginInvoke moves the work to the UI thread that owns the controls.
		/// </summary>
		private void _kickme_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			if(_kickme != null){
				_kickme.Stop();
				_kickme.Elapsed -= new System.Timers.ElapsedEventHandler(_kickme_Elapsed);
				_kickme.Dispose();
				_kickme = null;
				BeginInvoke( new InvokeDelegate(this.MoreKioskViewActivated));
			}
		}

		private void MoreKioskViewActivated()
		{
			if(this.ShowWaitDialog){
				_turnOnDialog = this.ShowTurningOnWifiDialog();
			}
			// Queuing the next step instead of calling it directly lets the UI thread handle
			// messages already posted before the controller calls, which may be slow.
			BeginInvoke( new InvokeDelegate(this.EvenMoreKioskViewActivated));
		}
		
		/// <summary>
		/// Runs on the UI thread, so WaitUntilAccessPointReady blocks the UI until it returns.
		/// Without waiting, credentials appear at once; with waiting, they appear only after the
		/// wait and after the dialog is closed.
		/// </summary>
		private void EvenMoreKioskViewActivated()
		{
			_logger.LogInfo("EvenMoreKioskViewActivated - enter");
				MyController.EnteringForm();
				bool isBranded = MyController.IsBranded;
				launchImageArrow.Visible = isBranded;
				launchImage2.Visible = isBranded;
				
				if(!this.ShowWaitDialog){
					this.ShowSSIDAndPassword();
				}else{
					MyController.WaitUntilAccessPointReady();
				}
				// close the dialog if it was open
				if(_turnOnDialog != null){
					_turnOnDialog.Dispose();
					_turnOnDialog = null;
				}
				if(this.ShowWaitDialog){
					this.ShowSSIDAndPassword();
				}
			_logger.LogInfo("EvenMoreKioskViewActivated - exit");
		}
		
		/// <summary>
		/// Builds the standard Wi-Fi QR payload. SSID "Kiosk", password "abc" and security "WPA"
		/// give "WIFI:S:Kiosk;T:WPA;P:abc;;". An empty password gives "WIFI:S:Kiosk;T:nopass;;" and
		/// hides the password header.
		/// </summary>
		private void ShowSSIDAndPassword()
		{
				// update the ssid, password and qr codes
				ssidLabel.Text = MyController.SSID;
				string pass = MyController.Password;
				string passPart = "";
				string security = "nopass";
				if(pass.Length > 0)
				{
					password.Text = pass;
					passPart = String.Format(";P:{0}",pass);
					security = MyController.Security;
				}
				else
				{
					this.passwordHeaderLabel.Visible = false;
				}
				// the string ends with TWO semicolons
				var wifiQRCodeString = String.Format(
					@"WIFI:S:{0};T:{1}{2};;"
					, MyController.SSID
					, security
					, passPart);
				_logger.LogInfo("ShowSSIDAndPassword: QRcode string is {0}", wifiQRCodeString);
				ThoughtWorks.QRCode.Codec.QRCodeEncoder qrCodeEncoder = 
					new ThoughtWorks.QRCode.Codec.QRCodeEncoder();
				// Version 7 is fixed at 45×45 modules. At a scale of 4 that is 180 pixels, which
				// fits the 182-pixel box. At error level M in byte mode, version 7 holds at most
				// 122 bytes, which limits the SSID and password length.
				qrCodeEncoder.QRCodeEncodeMode = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ENCODE_MODE.BYTE;
				qrCodeEncoder.QRCodeScale = 4;
				qrCodeEncoder.QRCodeVersion = 7;
				qrCodeEncoder.QRCodeErrorCorrect = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ERROR_CORRECTION.M;
				qrImage.Image = qrCodeEncoder.Encode(wifiQRCodeString);
				qrImage.Visible = true;

			PlayAudio();
		}

		#endregion

		#region IKioskActionSettings Members
		public bool ActionVisible
		{
			get
			{
				return false;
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
				return "Common.Continue";
			}
		}
		/// <summary>
		/// Clients are logged out first. If the count is still above zero afterward, a modal notice
		/// blocks until dismissed before base navigation runs.
		/// </summary>
		public override void HandlePrevious()
		{
			// first, logout WiFi connections
			MyController.Logout();
			if(MyController.NumberOfClients > 0 ){
				this.ShowLogoutDialog();
			}
			base.HandlePrevious ();
		}

		protected void ShowLogoutDialog(){
			KioskMessageBox dlg = new KioskMessageBox();
			dlg.TextColor = Color.White;
			dlg.LabelDatabaseKeys = "Common.OK";
			dlg.ButtonDatabaseKeys = "Dialog.Button.OK";
			dlg.MessageDatabaseKey = "Logout.IPR.Dialog.Message.IPR-WIFI";
			dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
			dlg.ShowDialog();
			dlg.Dispose();
			dlg = null;
		}

		/// <summary>
		/// Show, not ShowDialog, lets the caller continue. BringToFront and Update paint the dialog
		/// before the UI thread blocks, and the caller must dispose it.
		/// </summary>
		protected KioskMessageBox ShowTurningOnWifiDialog(){
			KioskMessageBox dlg = new KioskMessageBox();
			dlg.TextColor = Color.White;
			dlg.LabelDatabaseKeys = "Common.OK";
			dlg.ButtonDatabaseKeys = "Dialog.Button.OK";
			dlg.MessageDatabaseKey = "Wifi.TurningOn";
			dlg.BackgroundDatabaseKey = "Dialog.Background.Info";
			dlg.Show();
			dlg.BringToFront();
			dlg.Update();
			_logger.LogInfo("ShowTurningOnWifiDialog after show");
			return dlg;
		}

		#endregion

		#region IKioskViewTransition Members


		/// <summary>
		/// Turns off the controller's activity for this screen when navigation removes it.
		/// </summary>
		public void KioskViewRemoved()
		{
			// this is no longer a polling form - make sure the poller is left off
			MyController.LeavingForm();
		}

		#endregion

	
	}
}
