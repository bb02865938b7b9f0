/*
 * A modal kiosk window shows phone-connection steps and closes itself when the tethered capture
 * device reports a found file or a lasting disconnection, or when the cancel button is pressed.
 * The constructors look up the device and subscribe to its FileFoundOnDevice and Disconnected
 * events, and Dispose removes those subscriptions. Callers choose a layout with SetAndroidPhone or
 * SetApplePhone, optionally refined by SetAndroidDocumentInstruction, and then call ShowWindow,
 * which blocks until Close and returns _foundPhone. Every closing path sets _foundPhone and writes
 * "Action" to theAction before closing, so the caller can read the outcome after the dialog
 * returns.
 */
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.FileCaptureDevice;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponentsXL;
using Velneto.RetailPlatform.Gui.WPF;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Net.Sockets;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Device;
using System.Windows.Forms.Integration;
using System.Windows.Controls;

namespace Velneto.PM.CommonForms
{
	/// <summary>
	/// This is the form that displays after the user has plugged his/her phone into the kiosk.
	/// It shows the steps for connecting the phone and closes once files are found on it.
	/// </summary>
	public class PhoneDetectionDialogXL : Form
	{
		private ImageBox Background;
		private ViewSettings	mViewSettings;
		/// <summary>
		/// PlayAppleMovie uses this to resolve the media file for its progress movie.
		/// </summary>
		private IMediaSupport _mm = MediaSupport.Instance;
		public string theUserChoice;
		private TransparentLabel Android_SetUSBText;
		private TransparentLabel Android_AllowAccess;
		private TransparentLabel unlockPhoneLabel;
		private TransparentLabel Android_Step3Text;
		private TransparentLabel Android_Step2Text;
		private TransparentLabel Android_Step1Text;
		private ImageBox Android_Step3Globe;
		private ImageBox Android_Step2Globe;
		private ImageBox Android_Step1Globe;
		private ImageBox Android_SelectPTPMTP;
		private ImageBox Android_UnlockPhone;
		private TransparentLabel TitleText;
		private TransparentLabel Cloudtext;
		private TransparentLabel Android_MTPText;
		private TransparentLabel Android_PTPText;
		private IMediaDetectionDevice _mediaDetection;
		private ITetheredCaptureDevice _tetheredInputDevice;
		/// <summary>
		/// ShowWindow returns this flag, which becomes true only in FoundFileOnTetheredDevice; the
		/// cancel and disconnect paths set it to false.
		/// </summary>
		private bool _foundPhone;
		private ImageBox Android_TrustAllow;
		private TransparentLabel AndroidText2bb;
		private TransparentLabel followInstructions;
		private TransparentLabel canNotDetect;
		private TransparentLabel OrLabel;
		private ImageBox CloudImage;
		private ImageBox leftArrow;
		private ImageButton imageButton1;
		private TransparentLabel transparentLabel1;
		private ImageBox rightArrow;
		private TransparentLabel AppleTooManyPictures;
		int maxTries = 100;
		int numTries = 0;
		LoggingHelper _logger = null;
		bool _disconnected = false;
		private ElementHost elementHost;
		private RpMediaElement mediaElement;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public PhoneDetectionDialogXL()
		{
			_logger = new LoggingHelper("PhoneDetectionDialog");
			//Required for Windows Form Designer support
			InitializeComponent();

			// Probably not needed but just in case
			BringToFront();

			// A failure while looking up the media-detection devices or indexing the first one
			// leaves _mediaDetection null, and the dialog still opens.
			try
			{
				IDevice[] devices = DeviceManager.Instance.GetDevices(typeof(IMediaDetectionDevice));
				_mediaDetection	= (IMediaDetectionDevice) devices[0];
			}
			catch (Exception)
			{
				_mediaDetection = null;
			}
			// No null check is made here, so the dialog needs a device registered as "PTPDEVICE";
			// that device's events drive every automatic close.
			_tetheredInputDevice = (ITetheredCaptureDevice) DeviceManager.Instance.GetDevice("PTPDEVICE");

			// Removing the handler before adding it keeps at most one subscription per form. Both
			// delegates wrap the same method on the same instance, so they compare equal.
			_tetheredInputDevice.FileFoundOnDevice -= new EventHandler(FoundFileOnTetheredDevice);
			_tetheredInputDevice.FileFoundOnDevice += new EventHandler(FoundFileOnTetheredDevice);

			_tetheredInputDevice.Disconnected -=new EventHandler(_tetheredInputDevice_Disconnected);
			_tetheredInputDevice.Disconnected += new EventHandler(_tetheredInputDevice_Disconnected);

		}

		/// <summary>
		/// This overload sizes both the background and the client area to windowSize. It does not
		/// look up the media-detection device or create the logger, so both fields stay null.
		/// </summary>
		public PhoneDetectionDialogXL(Size windowSize)
		{
			//Required for Windows Form Designer support
			InitializeComponent();
			this.Background.Size = new Size(windowSize.Width, windowSize.Height);
			//Set Window Size
			this.ClientSize = new Size(windowSize.Width, windowSize.Height);

			_tetheredInputDevice = (ITetheredCaptureDevice) DeviceManager.Instance.GetDevice("PTPDEVICE");

			_tetheredInputDevice.FileFoundOnDevice -= new EventHandler(FoundFileOnTetheredDevice);
			_tetheredInputDevice.FileFoundOnDevice += new EventHandler(FoundFileOnTetheredDevice);

			_tetheredInputDevice.Disconnected -=new EventHandler(_tetheredInputDevice_Disconnected);
			_tetheredInputDevice.Disconnected += new EventHandler(_tetheredInputDevice_Disconnected);

			// Probably not needed but just in case
			BringToFront();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// These handlers are removed even when disposing is false, so the device stops calling
			// into this form. The new delegates match the ones added in the constructors.
			_tetheredInputDevice.FileFoundOnDevice -= new EventHandler(FoundFileOnTetheredDevice);
			_tetheredInputDevice.Disconnected -= new EventHandler(_tetheredInputDevice_Disconnected);
			if( disposing )
			{
				if( Background != null )
				{
					Background.Dispose();
				Background = null;
				}

				if (components != null) 
				{
					components.Dispose();
				}

				// The hosted WPF media element is released before the base form disposes its
				// controls.
				DisposeElementHostControls();				
				mediaElement = null;
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The return value is only meaningful after ShowDialog returns, because every close path
		/// sets _foundPhone before Close runs.
		/// </summary>
		public bool ShowWindow(IWin32Window owner)
		{
			this.ShowDialog(owner);
			return _foundPhone;
		}

		/// <summary>
		/// Event fired when the device manager detects a new file on the tethered device when doing a poll.
		/// </summary>
		private void FoundFileOnTetheredDevice(object sender, EventArgs e)
		{
			// The flag is set on the device's thread before the close is queued, so it is already
			// true when ShowDialog returns. BeginInvoke runs Close on the thread that owns
			// UIPManager.InvokeControl.
			_foundPhone = true;
			UIPManager.InvokeControl.BeginInvoke(new Action(() =>
			{
				theAction = "Action";
				Close();
			}));
		}

		/// <summary>
		/// The raising thread sleeps for 3 seconds and then rechecks CheckForTetheredDevice. A
		/// disconnect that recovers within that window leaves the dialog open; only a lasting one
		/// closes it with _foundPhone false.
		/// </summary>
		private void _tetheredInputDevice_Disconnected(object sender, EventArgs e)
		{
			Thread.Sleep(3000);
			if(!_tetheredInputDevice.CheckForTetheredDevice)
			{
				_disconnected = true;
				_foundPhone = false;
				UIPManager.InvokeControl.BeginInvoke(new Action(() =>
				{
					theAction = "Action";
					Close();
				}));
				// This call runs on the event thread right after the close is queued, so it can
				// finish before the form has actually closed.
				_tetheredInputDevice.FinishedPTPConnection();
			}
		}


		/// <summary>
		/// The shared controls are moved to the three-step layout: step globes at y 191, the
		/// PTP/MTP choice, the arrows and the OR label are shown, and AppleTooManyPictures is
		/// hidden. Android_AllowAccess is not moved, so it keeps the position set by the designer
		/// or by an earlier SetApplePhone call.
		/// </summary>
		public void SetAndroidPhone()
		{
			Android_TrustAllow.DatabaseKey = "PhoneDetectionDialogXL.AndroidTrustAllow";
			this.Android_TrustAllow.Location = new Point(494, 310);
			CloudImage.Location = new Point(1215, 379);
			Cloudtext.Location = new Point(1175, 491);
			Android_Step2Globe.Location = new Point(524, 191);
			Android_Step2Text.Location = new Point(532, 220);
			Android_Step2Text.TextDatabaseKey = "FormTetheredDeviceConnectionInstructions.Step2a";
			Android_AllowAccess.TextDatabaseKey = "FormTetheredDeviceConnectionInstructions.AllowAccess";
			Android_Step1Globe.Location = new Point(194, 191);
			Android_Step1Text.Location = new Point(216, 220);
			Android_UnlockPhone.Location = new Point(163, 310);
			unlockPhoneLabel.Location = new Point(163, 672);
			Android_TrustAllow.BringToFront();
			Android_TrustAllow.Visible = true;
			leftArrow.BringToFront();
			leftArrow.Visible = true;
			OrLabel.BringToFront();
			OrLabel.Visible = true;
			rightArrow.BringToFront();
			rightArrow.Visible = true;
			Android_AllowAccess.BringToFront();
			Android_AllowAccess.Visible = true;
			Android_Step3Globe.BringToFront();
			Android_Step3Globe.Visible = true;
			Android_Step3Text.BringToFront();
			Android_Step3Text.Visible = true;
			Android_SelectPTPMTP.BringToFront();
			Android_SelectPTPMTP.Visible = true;
			Android_SetUSBText.BringToFront();
			Android_SetUSBText.Visible = true;
			AndroidText2bb.BringToFront();
			AndroidText2bb.Visible = true;
			canNotDetect.BringToFront();
			canNotDetect.Visible = true;
			Android_MTPText.BringToFront();
			Android_MTPText.Visible = true;
			Android_PTPText.BringToFront();
			Android_PTPText.Visible = true;
			AppleTooManyPictures.SendToBack();
			AppleTooManyPictures.Visible = false;
		}

		/// <summary>
		/// The same Android_* controls are reused under Apple image and text keys. Their rows move
		/// down by about 27 pixels, from y 191 to 218 for the globes. Step 3, the arrows, the OR
		/// label, the PTP/MTP panel and canNotDetect are hidden, and AppleTooManyPictures is shown
		/// in their place.
		/// </summary>
		public void SetApplePhone()
		{
			Android_TrustAllow.DatabaseKey = "PhoneDetectionDialogXL.AppleTrustAllow";
			this.Cloudtext.Location = new Point(843, 491);
			this.CloudImage.Location = new Point(881, 369);
			this.Android_TrustAllow.Location = new Point(494, 337);
			this.Android_Step2Globe.Location = new Point(524, 218);
			this.Android_Step2Text.Location = new Point(532, 245);
			this.Android_Step1Globe.Location = new Point(194, 218);
			this.Android_Step1Text.Location = new Point(216, 247);
			this.Android_UnlockPhone.Location = new Point(163, 337);
			this.unlockPhoneLabel.Location = new Point(163, 692);
			this.Android_AllowAccess.Location = new Point(494, 692);
			Android_Step2Text.TextDatabaseKey = "FormTetheredDeviceConnectionInstructions.Step2";
			Android_AllowAccess.TextDatabaseKey = "FormTetheredDeviceConnectionInstructions.AllowOrTrust";

			Android_TrustAllow.BringToFront();
			Android_TrustAllow.Visible = true;
			leftArrow.SendToBack();
			leftArrow.Visible = false;
			OrLabel.SendToBack();
			OrLabel.Visible = false;
			rightArrow.SendToBack();
			rightArrow.Visible = false;
			Android_AllowAccess.BringToFront();
			Android_AllowAccess.Visible = true;
			Android_Step3Globe.SendToBack();
			Android_Step3Globe.Visible = false;
			Android_Step3Text.SendToBack();
			Android_Step3Text.Visible = false;
			Android_SelectPTPMTP.SendToBack();
			Android_SelectPTPMTP.Visible = false;
			Android_SetUSBText.SendToBack();
			Android_SetUSBText.Visible = false;
			AndroidText2bb.SendToBack();
			AndroidText2bb.Visible = false;
			canNotDetect.SendToBack();
			canNotDetect.Visible = false;
			Android_MTPText.SendToBack();
			Android_MTPText.Visible = false;
			Android_PTPText.SendToBack();
			Android_PTPText.Visible = false;
			AppleTooManyPictures.BringToFront();
			AppleTooManyPictures.Visible = true;
		}

		/// <summary>
		/// Only an image key and two text keys change here, and visibility is left alone. The new
		/// content shows only when the Android layout has made these controls visible.
		/// </summary>
		public void SetAndroidDocumentInstruction()
		{
			Android_SelectPTPMTP.DatabaseKey = "FormTetheredDeviceConnectionInstructions.Android.CopyShop";
			Android_MTPText.TextDatabaseKey = "FormTetheredDeviceConnectionInstructions.TransferFiles";
			Android_PTPText.TextDatabaseKey = "FormTetheredDeviceConnectionInstructions.TransferPhotos";
		}

		/// <summary>
		/// A new element is created on each call and sized to the host's current size, which is
		/// 172x114 from the designer. Any earlier child is replaced. The host is made visible and
		/// raised above the background.
		/// </summary>
		public void PlayAppleMovie()
		{
			mediaElement = new RpMediaElement();
			mediaElement.Width = (double)elementHost.Width;
			mediaElement.Height = (double)elementHost.Height;
			mediaElement.FileName = FlashVars.GetMultiMedia(_mm , "Tethering.Progress");
			elementHost.Child = mediaElement;
			elementHost.Visible = true;
			elementHost.BringToFront();

		}

		/// <summary>
		/// The child is detached, but the host's visibility is not changed.
		/// </summary>
		public void StopAppleMovie()
		{
			if (elementHost != null)
				elementHost.Child = null;
			mediaElement = null;

		}

		/// <summary>
		/// This property wraps the public field theUserChoice. All three close paths write "Action"
		/// to it.
		/// </summary>
		public string theAction
		{
			set {theUserChoice = value;}
			get {return theUserChoice;}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.elementHost = new ElementHost();
			this.Background = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.Android_SetUSBText = new TransparentLabel();
			this.Android_AllowAccess = new TransparentLabel();
			this.unlockPhoneLabel = new TransparentLabel();
			this.Android_Step3Text = new TransparentLabel();
			this.Android_Step2Text = new TransparentLabel();
			this.Android_Step1Text = new TransparentLabel();
			this.Android_Step3Globe = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.Android_Step2Globe = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.Android_Step1Globe = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.Android_SelectPTPMTP = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.Android_UnlockPhone = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.TitleText = new TransparentLabel();
			this.Cloudtext = new TransparentLabel();
			this.Android_MTPText = new TransparentLabel();
			this.Android_PTPText = new TransparentLabel();
			this.Android_TrustAllow = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.AndroidText2bb = new TransparentLabel();
			this.followInstructions = new TransparentLabel();
			this.canNotDetect = new TransparentLabel();
			this.OrLabel = new TransparentLabel();
			this.CloudImage = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.leftArrow = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.imageButton1 = new ImageButton();
			this.transparentLabel1 = new TransparentLabel();
			this.rightArrow = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.AppleTooManyPictures = new TransparentLabel();
			this.SuspendLayout();
			// 
			// Background
			// 
			this.Background.DatabaseKey = "PhoneDetectionDialogXL.Background";
			this.Background.IdentifierForControl = null;
			this.Background.ImageFilePath = null;
			this.Background.Location = new System.Drawing.Point(0, 0);
			this.Background.Name = "Background";
			this.Background.Size = new System.Drawing.Size(1460, 800);
			this.Background.TabIndex = 2;
			this.Background.StaticContentControl = false;
			// 
			// Android_SetUSBText
			// 
			this.Android_SetUSBText.Cursor = Cursors.Default;
			this.Android_SetUSBText.DatabaseKey = "FormTetheredDeviceConnectionInstructions.SwipeDown";
			this.Android_SetUSBText.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.Android_SetUSBText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingA;
			this.Android_SetUSBText.ForeColor = System.Drawing.Color.White;
			this.Android_SetUSBText.IdentifierForControl = null;
			this.Android_SetUSBText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.Android_SetUSBText.Location = new System.Drawing.Point(766, 672);
			this.Android_SetUSBText.Name = "Android_SetUSBText";
			this.Android_SetUSBText.Size = new System.Drawing.Size(166, 119);
			this.Android_SetUSBText.TabIndex = 92;
			this.Android_SetUSBText.StaticContentControl = true;
			this.Android_SetUSBText.Text = "label";
			this.Android_SetUSBText.TextAlign = ContentAlignment.TopCenter;
			this.Android_SetUSBText.TextAlignLocked = false;
			this.Android_SetUSBText.TextColorKey = "";
			this.Android_SetUSBText.TextDatabaseKey = "FormTetheredDeviceConnectionInstructions.SwipeDown";
			this.Android_SetUSBText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingA;
			this.Android_SetUSBText.TextMargin = 0;
			this.Android_SetUSBText.TextOpacity = ((byte)(255));
			this.Android_SetUSBText.TextTrimming = System.Drawing.StringTrimming.Word;
			this.Android_SetUSBText.TextUseParentText = true;
			this.Android_SetUSBText.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// Android_AllowAccess
			// 
			this.Android_AllowAccess.DatabaseKey = "FormTetheredDeviceConnectionInstructions.AllowAccess";
			this.Android_AllowAccess.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.Android_AllowAccess.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingA;
			this.Android_AllowAccess.ForeColor = System.Drawing.Color.White;
			this.Android_AllowAccess.IdentifierForControl = null;
			this.Android_AllowAccess.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.Android_AllowAccess.Location = new System.Drawing.Point(494, 672);
			this.Android_AllowAccess.Name = "Android_AllowAccess";
			this.Android_AllowAccess.Size = new System.Drawing.Size(169, 75);
			this.Android_AllowAccess.TabIndex = 91;
			this.Android_AllowAccess.StaticContentControl = true;
			this.Android_AllowAccess.Text = "label";
			this.Android_AllowAccess.TextAlign = ContentAlignment.TopCenter;
			this.Android_AllowAccess.TextAlignLocked = false;
			this.Android_AllowAccess.TextColorKey = "";
			this.Android_AllowAccess.TextDatabaseKey = "FormTetheredDeviceConnectionInstructions.AllowAccess";
			this.Android_AllowAccess.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingA;
			this.Android_AllowAccess.TextMargin = 0;
			this.Android_AllowAccess.TextOpacity = ((byte)(255));
			this.Android_AllowAccess.TextTrimming = System.Drawing.StringTrimming.Word;
			this.Android_AllowAccess.TextUseParentText = true;
			this.Android_AllowAccess.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// unlockPhoneLabel
			// 
			this.unlockPhoneLabel.DatabaseKey = "FormTetheredDeviceConnectionInstructions.UnlockDevice";
			this.unlockPhoneLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.unlockPhoneLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingA;
			this.unlockPhoneLabel.ForeColor = System.Drawing.Color.White;
			this.unlockPhoneLabel.IdentifierForControl = null;
			this.unlockPhoneLabel.Location = new System.Drawing.Point(163, 672);
			this.unlockPhoneLabel.Name = "unlockPhoneLabel";
			this.unlockPhoneLabel.Size = new System.Drawing.Size(180, 75);
			this.unlockPhoneLabel.TabIndex = 90;
			this.unlockPhoneLabel.StaticContentControl = true;
			this.unlockPhoneLabel.Text = "label";
			this.unlockPhoneLabel.TextAlign = ContentAlignment.TopCenter;
			this.unlockPhoneLabel.TextAlignLocked = false;
			this.unlockPhoneLabel.TextColorKey = "";
			this.unlockPhoneLabel.TextDatabaseKey = "FormTetheredDeviceConnectionInstructions.UnlockDevice";
			this.unlockPhoneLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingA;
			this.unlockPhoneLabel.TextMargin = 0;
			this.unlockPhoneLabel.TextOpacity = ((byte)(255));
			this.unlockPhoneLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.unlockPhoneLabel.TextUseParentText = true;
			this.unlockPhoneLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// Android_Step3Text
			// 
			this.Android_Step3Text.DatabaseKey = "FormTetheredDeviceConnectionInstructions.Step2b";
			this.Android_Step3Text.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Android_Step3Text.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingB;
			this.Android_Step3Text.ForeColor = System.Drawing.Color.White;
			this.Android_Step3Text.IdentifierForControl = null;
			this.Android_Step3Text.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.Android_Step3Text.Location = new System.Drawing.Point(905, 220);
			this.Android_Step3Text.Name = "Android_Step3Text";
			this.Android_Step3Text.Size = new System.Drawing.Size(59, 44);
			this.Android_Step3Text.TabIndex = 89;
			this.Android_Step3Text.StaticContentControl = true;
			this.Android_Step3Text.Text = "3.";
			this.Android_Step3Text.TextAlign = ContentAlignment.TopCenter;
			this.Android_Step3Text.TextAlignLocked = false;
			this.Android_Step3Text.TextColorKey = "Common.White";
			this.Android_Step3Text.TextDatabaseKey = "FormTetheredDeviceConnectionInstructions.Step2b";
			this.Android_Step3Text.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingB;
			this.Android_Step3Text.TextMargin = 0;
			this.Android_Step3Text.TextOpacity = ((byte)(255));
			this.Android_Step3Text.TextTrimming = System.Drawing.StringTrimming.Word;
			this.Android_Step3Text.TextUseParentText = true;
			this.Android_Step3Text.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// Android_Step2Text
			// 
			this.Android_Step2Text.DatabaseKey = "FormTetheredDeviceConnectionInstructions.Step2a";
			this.Android_Step2Text.Font = new System.Drawing.Font("Arial", 30F, System.Drawing.FontStyle.Bold);
			this.Android_Step2Text.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingB;
			this.Android_Step2Text.ForeColor = System.Drawing.Color.White;
			this.Android_Step2Text.IdentifierForControl = null;
			this.Android_Step2Text.Location = new System.Drawing.Point(532, 218);
			this.Android_Step2Text.Name = "Android_Step2Text";
			this.Android_Step2Text.Size = new System.Drawing.Size(91, 53);
			this.Android_Step2Text.TabIndex = 88;
			this.Android_Step2Text.StaticContentControl = true;
			this.Android_Step2Text.Text = "2.";
			this.Android_Step2Text.TextAlign = ContentAlignment.TopCenter;
			this.Android_Step2Text.TextAlignLocked = false;
			this.Android_Step2Text.TextColorKey = "Common.White";
			this.Android_Step2Text.TextDatabaseKey = "FormTetheredDeviceConnectionInstructions.Step2a";
			this.Android_Step2Text.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingB;
			this.Android_Step2Text.TextMargin = 0;
			this.Android_Step2Text.TextOpacity = ((byte)(255));
			this.Android_Step2Text.TextTrimming = System.Drawing.StringTrimming.Word;
			this.Android_Step2Text.TextUseParentText = true;
			this.Android_Step2Text.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// Android_Step1Text
			// 
			this.Android_Step1Text.DatabaseKey = "FormTetheredDeviceConnectionInstructions.Step1";
			this.Android_Step1Text.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Android_Step1Text.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingB;
			this.Android_Step1Text.ForeColor = System.Drawing.Color.White;
			this.Android_Step1Text.IdentifierForControl = null;
			this.Android_Step1Text.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.Android_Step1Text.Location = new System.Drawing.Point(216, 220);
			this.Android_Step1Text.Name = "Android_Step1Text";
			this.Android_Step1Text.Size = new System.Drawing.Size(63, 63);
			this.Android_Step1Text.TabIndex = 87;
			this.Android_Step1Text.StaticContentControl = true;
			this.Android_Step1Text.Text = "1.";
			this.Android_Step1Text.TextAlign = ContentAlignment.TopCenter;
			this.Android_Step1Text.TextAlignLocked = false;
			this.Android_Step1Text.TextColorKey = "Common.White";
			this.Android_Step1Text.TextDatabaseKey = "FormTetheredDeviceConnectionInstructions.Step1";
			this.Android_Step1Text.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingB;
			this.Android_Step1Text.TextMargin = 0;
			this.Android_Step1Text.TextOpacity = ((byte)(255));
			this.Android_Step1Text.TextTrimming = System.Drawing.StringTrimming.Word;
			this.Android_Step1Text.TextUseParentText = true;
			this.Android_Step1Text.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// Android_Step3Globe
			// 
			this.Android_Step3Globe.DatabaseKey = "FormTetheredDeviceConnectionInstructions.Steps";
			this.Android_Step3Globe.IdentifierForControl = null;
			this.Android_Step3Globe.ImageFilePath = null;
			this.Android_Step3Globe.Location = new System.Drawing.Point(881, 191);
			this.Android_Step3Globe.Name = "Android_Step3Globe";
			this.Android_Step3Globe.Size = new System.Drawing.Size(102, 98);
			this.Android_Step3Globe.TabIndex = 86;
			this.Android_Step3Globe.StaticContentControl = false;
			// 
			// Android_Step2Globe
			// 
			this.Android_Step2Globe.DatabaseKey = "FormTetheredDeviceConnectionInstructions.Steps";
			this.Android_Step2Globe.IdentifierForControl = null;
			this.Android_Step2Globe.ImageFilePath = null;
			this.Android_Step2Globe.Location = new System.Drawing.Point(524, 191);
			this.Android_Step2Globe.Name = "Android_Step2Globe";
			this.Android_Step2Globe.Size = new System.Drawing.Size(112, 111);
			this.Android_Step2Globe.TabIndex = 85;
			this.Android_Step2Globe.StaticContentControl = false;
			// 
			// Android_Step1Globe
			// 
			this.Android_Step1Globe.DatabaseKey = "FormTetheredDeviceConnectionInstructions.Steps";
			this.Android_Step1Globe.IdentifierForControl = null;
			this.Android_Step1Globe.ImageFilePath = null;
			this.Android_Step1Globe.Location = new System.Drawing.Point(194, 191);
			this.Android_Step1Globe.Name = "Android_Step1Globe";
			this.Android_Step1Globe.Size = new System.Drawing.Size(110, 111);
			this.Android_Step1Globe.TabIndex = 84;
			this.Android_Step1Globe.StaticContentControl = false;
			// 
			// Android_SelectPTPMTP
			// 
			this.Android_SelectPTPMTP.DatabaseKey = "PhoneDetectionDialogXL.PTPSelectionSmall";
			this.Android_SelectPTPMTP.IdentifierForControl = null;
			this.Android_SelectPTPMTP.ImageFilePath = null;
			this.Android_SelectPTPMTP.Location = new System.Drawing.Point(758, 310);
			this.Android_SelectPTPMTP.Name = "Android_SelectPTPMTP";
			this.Android_SelectPTPMTP.Size = new System.Drawing.Size(359, 357);
			this.Android_SelectPTPMTP.TabIndex = 83;
			this.Android_SelectPTPMTP.StaticContentControl = false;
			// 
			// Android_UnlockPhone
			// 
			this.Android_UnlockPhone.DatabaseKey = "PhoneDetectionDialogXL.UnlockDeviceSmall";
			this.Android_UnlockPhone.IdentifierForControl = null;
			this.Android_UnlockPhone.ImageFilePath = null;
			this.Android_UnlockPhone.Location = new System.Drawing.Point(163, 310);
			this.Android_UnlockPhone.Name = "Android_UnlockPhone";
			this.Android_UnlockPhone.Size = new System.Drawing.Size(180, 350);
			this.Android_UnlockPhone.TabIndex = 82;
			this.Android_UnlockPhone.StaticContentControl = false;
			// 
			// TitleText
			// 
			this.TitleText.DatabaseKey = "PhoneDetectionDialog.DetectedDevice";
			this.TitleText.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.TitleText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingB;
			this.TitleText.ForeColor = System.Drawing.Color.White;
			this.TitleText.IdentifierForControl = null;
			this.TitleText.Location = new System.Drawing.Point(277, 9);
			this.TitleText.Name = "TitleText";
			this.TitleText.Size = new System.Drawing.Size(906, 94);
			this.TitleText.TabIndex = 95;
			this.TitleText.StaticContentControl = false;
			this.TitleText.Text = "label";
			this.TitleText.TextAlign = ContentAlignment.BottomCenter;
			this.TitleText.TextAlignLocked = false;
			this.TitleText.TextColorKey = "";
			this.TitleText.TextDatabaseKey = "PhoneDetectionDialog.DetectedDevice";
			this.TitleText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingB;
			this.TitleText.TextMargin = 0;
			this.TitleText.TextOpacity = ((byte)(255));
			this.TitleText.TextTrimming = System.Drawing.StringTrimming.Word;
			this.TitleText.TextUseParentText = true;
			this.TitleText.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// Cloudtext
			// 
			this.Cloudtext.DatabaseKey = "FormMobileInputSelectXL.NoiCloud";
			this.Cloudtext.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.Cloudtext.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingC;
			this.Cloudtext.ForeColor = System.Drawing.Color.White;
			this.Cloudtext.IdentifierForControl = null;
			this.Cloudtext.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.Cloudtext.Location = new System.Drawing.Point(1175, 464);
			this.Cloudtext.Name = "Cloudtext";
			this.Cloudtext.Size = new System.Drawing.Size(231, 130);
			this.Cloudtext.TabIndex = 96;
			this.Cloudtext.StaticContentControl = true;
			this.Cloudtext.Text = "label";
			this.Cloudtext.TextAlign = ContentAlignment.TopCenter;
			this.Cloudtext.TextAlignLocked = false;
			this.Cloudtext.TextColorKey = "Common.Teal";
			this.Cloudtext.TextDatabaseKey = "FormMobileInputSelectXL.NoiCloud";
			this.Cloudtext.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingC;
			this.Cloudtext.TextMargin = 0;
			this.Cloudtext.TextOpacity = ((byte)(255));
			this.Cloudtext.TextTrimming = System.Drawing.StringTrimming.Word;
			this.Cloudtext.TextUseParentText = true;
			this.Cloudtext.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// Android_MTPText
			// 
			this.Android_MTPText.DatabaseKey = "FormTetheredDeviceConnectionInstructions.TransferFilesDescriptive";
			this.Android_MTPText.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Android_MTPText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingD;
			this.Android_MTPText.ForeColor = System.Drawing.Color.White;
			this.Android_MTPText.IdentifierForControl = null;
			this.Android_MTPText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.Android_MTPText.Location = new System.Drawing.Point(951, 485);
			this.Android_MTPText.Name = "Android_MTPText";
			this.Android_MTPText.Size = new System.Drawing.Size(123, 111);
			this.Android_MTPText.TabIndex = 98;
			this.Android_MTPText.StaticContentControl = true;
			this.Android_MTPText.Text = "label";
			this.Android_MTPText.TextAlignLocked = false;
			this.Android_MTPText.TextColorKey = "TextEntry.InactiveField";
			this.Android_MTPText.TextDatabaseKey = "FormTetheredDeviceConnectionInstructions.TransferFilesDescriptive";
			this.Android_MTPText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingD;
			this.Android_MTPText.TextMargin = 0;
			this.Android_MTPText.TextOpacity = ((byte)(255));
			this.Android_MTPText.TextTrimming = System.Drawing.StringTrimming.Word;
			this.Android_MTPText.TextUseParentText = true;
			this.Android_MTPText.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// Android_PTPText
			// 
			this.Android_PTPText.DatabaseKey = "FormTetheredDeviceConnectionInstructions.TransferPhotosDescriptive";
			this.Android_PTPText.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Android_PTPText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingD;
			this.Android_PTPText.ForeColor = System.Drawing.Color.White;
			this.Android_PTPText.IdentifierForControl = null;
			this.Android_PTPText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.Android_PTPText.Location = new System.Drawing.Point(951, 386);
			this.Android_PTPText.Name = "Android_PTPText";
			this.Android_PTPText.Size = new System.Drawing.Size(123, 79);
			this.Android_PTPText.TabIndex = 97;
			this.Android_PTPText.StaticContentControl = true;
			this.Android_PTPText.Text = "label";
			this.Android_PTPText.TextAlignLocked = false;
			this.Android_PTPText.TextColorKey = "TextEntry.InactiveField";
			this.Android_PTPText.TextDatabaseKey = "FormTetheredDeviceConnectionInstructions.TransferPhotosDescriptive";
			this.Android_PTPText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingD;
			this.Android_PTPText.TextMargin = 0;
			this.Android_PTPText.TextOpacity = ((byte)(255));
			this.Android_PTPText.TextTrimming = System.Drawing.StringTrimming.Word;
			this.Android_PTPText.TextUseParentText = true;
			this.Android_PTPText.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// Android_TrustAllow
			// 
			this.Android_TrustAllow.DatabaseKey = "PhoneDetectionDialogXL.AndroidTrustAllow";
			this.Android_TrustAllow.IdentifierForControl = null;
			this.Android_TrustAllow.ImageFilePath = null;
			this.Android_TrustAllow.Location = new System.Drawing.Point(494, 310);
			this.Android_TrustAllow.Name = "Android_TrustAllow";
			this.Android_TrustAllow.Size = new System.Drawing.Size(182, 357);
			this.Android_TrustAllow.TabIndex = 99;
			this.Android_TrustAllow.StaticContentControl = false;
			// 
			// AndroidText2bb
			// 
			this.AndroidText2bb.Cursor = Cursors.Default;
			this.AndroidText2bb.DatabaseKey = "FormTetheredDeviceConnectionInstructions.SelectOption";
			this.AndroidText2bb.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.AndroidText2bb.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingA;
			this.AndroidText2bb.ForeColor = System.Drawing.Color.White;
			this.AndroidText2bb.IdentifierForControl = null;
			this.AndroidText2bb.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.AndroidText2bb.Location = new System.Drawing.Point(939, 672);
			this.AndroidText2bb.Name = "AndroidText2bb";
			this.AndroidText2bb.Size = new System.Drawing.Size(165, 75);
			this.AndroidText2bb.TabIndex = 100;
			this.AndroidText2bb.StaticContentControl = true;
			this.AndroidText2bb.TextAlign = ContentAlignment.TopCenter;
			this.AndroidText2bb.TextAlignLocked = false;
			this.AndroidText2bb.TextColorKey = "";
			this.AndroidText2bb.TextDatabaseKey = "FormTetheredDeviceConnectionInstructions.SelectOption";
			this.AndroidText2bb.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingA;
			this.AndroidText2bb.TextMargin = 0;
			this.AndroidText2bb.TextOpacity = ((byte)(255));
			this.AndroidText2bb.TextTrimming = System.Drawing.StringTrimming.Word;
			this.AndroidText2bb.TextUseParentText = true;
			this.AndroidText2bb.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// followInstructions
			// 
			this.followInstructions.DatabaseKey = "FormTetheredDeviceConnectionInstructions.FollowInstructions";
			this.followInstructions.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.followInstructions.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingE;
			this.followInstructions.ForeColor = System.Drawing.Color.White;
			this.followInstructions.IdentifierForControl = null;
			this.followInstructions.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.followInstructions.Location = new System.Drawing.Point(282, 103);
			this.followInstructions.Name = "followInstructions";
			this.followInstructions.Size = new System.Drawing.Size(901, 63);
			this.followInstructions.TabIndex = 101;
			this.followInstructions.StaticContentControl = true;
			this.followInstructions.Text = "label";
			this.followInstructions.TextAlign = ContentAlignment.TopCenter;
			this.followInstructions.TextAlignLocked = false;
			this.followInstructions.TextColorKey = "";
			this.followInstructions.TextDatabaseKey = "FormTetheredDeviceConnectionInstructions.FollowInstructions";
			this.followInstructions.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingE;
			this.followInstructions.TextMargin = 0;
			this.followInstructions.TextOpacity = ((byte)(255));
			this.followInstructions.TextTrimming = System.Drawing.StringTrimming.Word;
			this.followInstructions.TextUseParentText = true;
			this.followInstructions.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// canNotDetect
			// 
			this.canNotDetect.DatabaseKey = "PhoneDetectionDialog.CanNotDetect";
			this.canNotDetect.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.canNotDetect.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingA;
			this.canNotDetect.ForeColor = System.Drawing.Color.White;
			this.canNotDetect.IdentifierForControl = null;
			this.canNotDetect.Location = new System.Drawing.Point(1184, 672);
			this.canNotDetect.Name = "canNotDetect";
			this.canNotDetect.Size = new System.Drawing.Size(213, 119);
			this.canNotDetect.TabIndex = 102;
			this.canNotDetect.StaticContentControl = true;
			this.canNotDetect.Text = "label";
			this.canNotDetect.TextAlign = ContentAlignment.TopCenter;
			this.canNotDetect.TextAlignLocked = false;
			this.canNotDetect.TextColorKey = "";
			this.canNotDetect.TextDatabaseKey = "PhoneDetectionDialog.CanNotDetect";
			this.canNotDetect.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingA;
			this.canNotDetect.TextMargin = 0;
			this.canNotDetect.TextOpacity = ((byte)(255));
			this.canNotDetect.TextTrimming = System.Drawing.StringTrimming.Word;
			this.canNotDetect.TextUseParentText = true;
			this.canNotDetect.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// OrLabel
			// 
			this.OrLabel.DatabaseKey = "FormTetheredDeviceConnectionInstructions.OR";
			this.OrLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.OrLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingB;
			this.OrLabel.ForeColor = System.Drawing.Color.White;
			this.OrLabel.IdentifierForControl = null;
			this.OrLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.OrLabel.Location = new System.Drawing.Point(697, 220);
			this.OrLabel.Name = "OrLabel";
			this.OrLabel.Size = new System.Drawing.Size(108, 42);
			this.OrLabel.TabIndex = 103;
			this.OrLabel.StaticContentControl = true;
			this.OrLabel.Text = "label";
			this.OrLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.OrLabel.TextAlignLocked = false;
			this.OrLabel.TextColorKey = "Common.Teal";
			this.OrLabel.TextDatabaseKey = "FormTetheredDeviceConnectionInstructions.OR";
			this.OrLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingB;
			this.OrLabel.TextMargin = 0;
			this.OrLabel.TextOpacity = ((byte)(255));
			this.OrLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.OrLabel.TextUseParentText = true;
			this.OrLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// CloudImage
			// 
			this.CloudImage.DatabaseKey = "PhoneDetectionDialogXL.CloudPhotos";
			this.CloudImage.IdentifierForControl = null;
			this.CloudImage.ImageFilePath = null;
			this.CloudImage.Location = new System.Drawing.Point(1214, 352);
			this.CloudImage.Name = "CloudImage";
			this.CloudImage.Size = new System.Drawing.Size(153, 104);
			this.CloudImage.TabIndex = 104;
			this.CloudImage.StaticContentControl = false;
			// 
			// leftArrow
			// 
			this.leftArrow.DatabaseKey = "PhoneDetectionDialogXL.ArrowLeft";
			this.leftArrow.IdentifierForControl = null;
			this.leftArrow.ImageFilePath = null;
			this.leftArrow.Location = new System.Drawing.Point(658, 235);
			this.leftArrow.Name = "leftArrow";
			this.leftArrow.Size = new System.Drawing.Size(44, 17);
			this.leftArrow.TabIndex = 105;
			this.leftArrow.StaticContentControl = false;
			// 
			// imageButton1
			// 
			this.imageButton1.BackColor = System.Drawing.SystemColors.Control;
			this.imageButton1.BorderColor = System.Drawing.Color.Red;
			this.imageButton1.BorderVisible = false;
			this.imageButton1.BorderWidth = 1;
			this.imageButton1.DatabaseKey = "Common.Transfer.Cancel";
			this.imageButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imageButton1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingF;
			this.imageButton1.Hilighted = false;
			this.imageButton1.IdentifierForControl = null;
			this.imageButton1.Location = new System.Drawing.Point(1394, 12);
			this.imageButton1.Name = "imageButton1";
			this.imageButton1.SecureLogging = false;
			this.imageButton1.Size = new System.Drawing.Size(54, 48);
			this.imageButton1.TabIndex = 106;
			this.imageButton1.StaticContentControl = true;
			this.imageButton1.Text = "imageButton1";
			this.imageButton1.TextAlignLocked = false;
			this.imageButton1.TextColorKey = "Common.White";
			this.imageButton1.TextDatabaseKey = "";
			this.imageButton1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingF;
			this.imageButton1.TextMargin = 0;
			this.imageButton1.TextOpacity = ((byte)(255));
			this.imageButton1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imageButton1.TextUseParentText = false;
			this.imageButton1.Trimming = System.Drawing.StringTrimming.Word;
			this.imageButton1.UseVisualStyleBackColor = false;
			this.imageButton1.Click += new System.EventHandler(this.imageButton1_Click);
			//
			//elementHost 
			//
			elementHost.BackColor = Color.FromArgb(255,255,255,255);
			elementHost.Size = new Size(172,114);
			elementHost.Location = new System.Drawing.Point(1203, 569);
			elementHost.Name = "elementHost";
			elementHost.TabIndex = 1;
			elementHost.Text = "elementHost";
			elementHost.Visible = false;
			// 
			// transparentLabel1
			// 
			this.transparentLabel1.DatabaseKey = "PhoneDetectionDialog.OnceDetected";
			this.transparentLabel1.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingD;
			this.transparentLabel1.ForeColor = System.Drawing.Color.White;
			this.transparentLabel1.IdentifierForControl = null;
			this.transparentLabel1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.transparentLabel1.Location = new System.Drawing.Point(1111, 29);
			this.transparentLabel1.Name = "transparentLabel1";
			this.transparentLabel1.Size = new System.Drawing.Size(280, 57);
			this.transparentLabel1.TabIndex = 107;
			this.transparentLabel1.StaticContentControl = true;
			this.transparentLabel1.Text = "label";
			this.transparentLabel1.TextAlign = ContentAlignment.TopCenter;
			this.transparentLabel1.TextAlignLocked = false;
			this.transparentLabel1.TextColorKey = "";
			this.transparentLabel1.TextDatabaseKey = "PhoneDetectionDialog.OnceDetected";
			this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingD;
			this.transparentLabel1.TextMargin = 0;
			this.transparentLabel1.TextOpacity = ((byte)(255));
			this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabel1.TextUseParentText = true;
			this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;

			// 
			// rightArrow
			// 
			this.rightArrow.DatabaseKey = "PhoneDetectionDialogXL.ArrowRight";
			this.rightArrow.IdentifierForControl = null;
			this.rightArrow.ImageFilePath = null;
			this.rightArrow.Location = new System.Drawing.Point(811, 235);
			this.rightArrow.Name = "rightArrow";
			this.rightArrow.Size = new System.Drawing.Size(44, 17);
			this.rightArrow.TabIndex = 108;
			this.rightArrow.StaticContentControl = false;
			// 
			// AppleTooManyPictures
			// 
			this.AppleTooManyPictures.DatabaseKey = "PhoneDetectionDialog.TooManyPictures";
			this.AppleTooManyPictures.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.AppleTooManyPictures.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingC;
			this.AppleTooManyPictures.ForeColor = System.Drawing.Color.White;
			this.AppleTooManyPictures.IdentifierForControl = null;
			this.AppleTooManyPictures.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.AppleTooManyPictures.Location = new System.Drawing.Point(1183, 692);
			this.AppleTooManyPictures.Name = "AppleTooManyPictures";
			this.AppleTooManyPictures.Size = new System.Drawing.Size(213, 96);
			this.AppleTooManyPictures.TabIndex = 109;
			this.AppleTooManyPictures.StaticContentControl = true;
			this.AppleTooManyPictures.Text = "label";
			this.AppleTooManyPictures.TextAlign = ContentAlignment.TopCenter;
			this.AppleTooManyPictures.TextAlignLocked = false;
			this.AppleTooManyPictures.TextColorKey = "";
			this.AppleTooManyPictures.TextDatabaseKey = "PhoneDetectionDialog.TooManyPictures";
			this.AppleTooManyPictures.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AngelicTypingC;
			this.AppleTooManyPictures.TextMargin = 0;
			this.AppleTooManyPictures.TextOpacity = ((byte)(255));
			this.AppleTooManyPictures.TextTrimming = System.Drawing.StringTrimming.Word;
			this.AppleTooManyPictures.TextUseParentText = true;
			this.AppleTooManyPictures.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// PhoneDetectionDialogXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1460, 800);
			this.ControlBox = false;
			this.Controls.Add(this.canNotDetect);
			this.Controls.Add(this.AndroidText2bb);
			this.Controls.Add(this.Android_Step3Text);
			this.Controls.Add(this.Android_Step3Globe);
			this.Controls.Add(this.rightArrow);
			this.Controls.Add(this.leftArrow);
			this.Controls.Add(this.OrLabel);
			this.Controls.Add(this.Android_SetUSBText);
			this.Controls.Add(this.Android_PTPText);
			this.Controls.Add(this.Android_MTPText);
			this.Controls.Add(this.Android_SelectPTPMTP);
			this.Controls.Add(this.transparentLabel1);
			this.Controls.Add(this.imageButton1);
			this.Controls.Add(this.CloudImage);
			this.Controls.Add(this.followInstructions);
			this.Controls.Add(this.Android_TrustAllow);
			this.Controls.Add(this.Cloudtext);
			this.Controls.Add(this.TitleText);
			this.Controls.Add(this.Android_AllowAccess);
			this.Controls.Add(this.unlockPhoneLabel);
			this.Controls.Add(this.Android_Step2Text);
			this.Controls.Add(this.Android_Step1Text);
			this.Controls.Add(this.Android_Step2Globe);
			this.Controls.Add(this.Android_Step1Globe);
			this.Controls.Add(this.Android_UnlockPhone);
			this.Controls.Add(this.Background);
			this.Controls.Add(this.AppleTooManyPictures);
			this.Controls.Add(this.elementHost);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PhoneDetectionDialogXL";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "PleaseWaitBox";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// ConnectionInProgress is cleared on the device before the dialog closes with _foundPhone
		/// false.
		/// </summary>
		private void imageButton1_Click(object sender, EventArgs e)
		{
			_tetheredInputDevice.ConnectionInProgress = false;
			_foundPhone = false;
			theAction = "Action";
			Close();
		}

		/// <summary>
		/// The element host is torn down once. Nulling the field at the end makes a second call do
		/// nothing.
		/// </summary>
		private void DisposeElementHostControls()
		{
			try
			{
				if (elementHost != null) // Dispose of reference to ElementHost object and associated Child object, if there is one.
				{

					System.Windows.FrameworkElement userControl = elementHost.Child as System.Windows.FrameworkElement; // Detach the user control that was inserted in the ElementHost

					if (userControl != null) // Detach size event handlers on element child before releasing it.
					{
						// CreateDelegate binds by name to a method on the ElementHost instance. If
						// no method has that name it throws, and the catch below logs the error,
						// so Dispose still reaches base.Dispose.
						userControl.SizeChanged -= (System.Windows.SizeChangedEventHandler)Delegate.CreateDelegate(typeof(System.Windows.SizeChangedEventHandler), this.elementHost, "childFrameworkElement_SizeChanged");
					}
					elementHost.Child = null;
					elementHost.Dispose();
					// Clearing Parent removes the host from the form's Controls collection after
					// it has been disposed.
					elementHost.Parent = null;
					elementHost = null;
				}
			}
			catch (Exception ex)
			{
				// The exception is logged and not rethrown, so a failure here never stops the form
				// from disposing.
				new LoggingHelper("PhoneDetectionDialogXL").LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
			}

		}

	}
}
