/*
 * Guides the user to connect a phone or file input device, then works out how many images to
 * transfer and moves to the next view. The constructor picks between the tethered and the
 * file-based flow by the controller's name. KioskViewActivated fetches the device, sets the title
 * from the manufacturer, validates the device, subscribes once to the controller's media events
 * and calls EnteringForm. Those events drive everything else. Begin shows a please-wait box, or in
 * the tethered flow runs the detection windows. End closes them and either reports no images or
 * sets a transfer amount and navigates. NotAvailable shows a message. _timeoutEnabled is switched
 * off and on by these handlers and is read by HandleTimeout, which also disposes open dialogs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.FileCaptureDevice;

using Velneto.PM.GUIComponents;
using Velneto.PM.CommonForms;
using Velneto.PM.ModuleSupport;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;

using Velneto.MITETEC.Helpers;

using Velneto.RetailPlatform.Gui.Web;

namespace Velneto.PM.Views.Instructions
{
    /// <value><c>FormTetheredDeviceConnectionInstructions</c>Class derived from KioskFormBase class</value>
    public class FormTetheredDeviceConnectionInstructions : Velneto.PM.GUIComponents.KioskFormBaseXL, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings
    {
        /// <summary>
        /// Variable that configures a class 
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// ViewSettings defined 
        /// </summary>
        private ViewSettings mViewSettings;
        /// <summary>
        /// Flag to set 
        /// </summary>
        private bool _setupEvents;
        /// <summary>
        /// The Please Wait Dialog
        /// </summary>
        protected PleaseWaitDialogXL _pleaseWaitBox;
        /// <summary>
        /// The dialog where User can confirm if they want to print one or more images
        /// </summary>
        protected FormSelectImageNumberXL _selectImageNumberBox;
        /// <summary>
        /// The dialog to display when the User doesn't unlock their Apple phone
        /// </summary>
        protected InfoDialogXL _unlockPhone;
        /// <summary>
        /// Label with the general connection instruction
        /// </summary>
        private TransparentLabel GlobalInstruction;
        /// <summary>
        /// True when the form is driven by the tethered device controller
        /// </summary>
        private bool _tetheredWorkflow;

        /// <summary>
        /// Media for Android Phone Connection
        /// </summary>
        private ImageBox Android_UnlockPhone;

        /// <summary>
        /// Media for Android Phone Connection
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel Android_PluginText;

        /// <summary>
        /// Media for Apple Phone Connection
        /// </summary>
        private ImageBox Apple_UnlockPhone;

        /// <summary>
        /// Static variable for specific setting
        /// </summary>
        private const string workflow7dot0wifi = "UM_USE_7.0_WIFI_WORKFLOW";

        /// <summary>
        /// The dialog used to detect when a phone has been found
        /// </summary>
        private PhoneDetectionDialogXL _phoneDetectionDialog;

        /// <summary>
        /// simple modal window to inform the user a tethering device is being detected (common UI expectations project)
        /// </summary>
        private SimpleTetheringWindow _simpleTetheringWindow;

        /// <summary>
        /// The tethered input device
        /// </summary>
        private ITetheredCaptureDevice _tetheredInputDevice;

        /// <summary>
        /// Dummy controller is for rendering purposes
        /// </summary>
        private DummyController _dummy;

        /// <summary>
        /// Estblish an instance of the media support
        /// </summary>
        private IMediaSupport _mm = MediaSupport.Instance;

        /// <summary>
        /// The mobile device manufacturer
        /// </summary>
        private string make = "";

        /// <summary>
        /// Dialog to offer the user to insert media (needs to be modal for fusion)
        /// </summary>
        private KioskMessageWindowXL _insertMediaDlg;

        /// <summary>
        /// Flag for timeout enabled
        /// </summary>
        private bool _timeoutEnabled = true;

        /// <value>
        ///		<c>FormTetheredDeviceConnectionInstructions</c>Default consructor for the class
        /// </value>
        public FormTetheredDeviceConnectionInstructions()
        {
        }

        /// <value>
        ///		<c>FormTetheredDeviceConnectionInstructions</c>Constructor for the class. Initializes a new instance of the <see cref="FormTetheredDeviceConnectionInstructions">class</see>.
        /// </value>
        /// <param name="settings">
        ///		<c>Settings</c> Parameter set from ViewSettings
        /// </param>
        public FormTetheredDeviceConnectionInstructions(ViewSettings settings)
            : base(settings)
        {
            // Kept so InitializeKioskFormView can hand the settings to the controller later.
            mViewSettings = settings;

            //check if it is a tether or file based dialogue to set correct controls
            _tetheredWorkflow = mViewSettings.Controller.Equals("FormTetheredDeviceConnectionInstructionsController");

            //AW-1798
            string timeoutEnabled = settings.Navigator.GetAttribute("TimeoutEnabled", "");
            // Only the value "false", in any letter case, disables the timeout; a missing, empty
            // or other value leaves it enabled.
            if (timeoutEnabled != null && timeoutEnabled.ToLower().Equals("false"))
            {
                _timeoutEnabled = false;
            }
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        /// <value>
        ///		<c>Dispose</c>Release the system resources acquired by the class.
        /// </value>
        /// <param name="disposing">
        ///		<c>disposing</c>True to release unmanaged and managed resources;otherwise false to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The phone detection dialog and the event handlers are released outside the disposing
            // check, so they are detached on either dispose path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            //AW-1775: deviceFoundDialog closes occassionally when it shouldn't
            ClosePhoneDectionDialog();

            // Null when the controller does not implement IController; the handlers are then
            // skipped.
            if (MyController != null)
            {
                MyController.WaitForMediaAvailableBegin -= new WaitForMediaAvailableBegin_Handler(MediaAvailableBegin);
                MyController.WaitForMediaAvailableEnd -= new WaitForMediaAvailableEnd_Handler(MediaAvailableEnd);
                MyController.MediaNotAvailable -= new MediaNotAvailable_Handler(MediaNotAvailable);
            }

            if (_tetheredInputDevice != null)
            {
                _tetheredInputDevice.Disconnected -= new EventHandler(_tetheredInputDevice_Disconnected);
            }

            base.Dispose(disposing);
        }
        /// <summary>
        /// In DebugMode with no controller, one DummyController is created lazily and reused.
        /// Otherwise the result is the cast, which is null for a controller that does not implement
        /// IController.
        /// </summary>
        private IController MyController
        {
            get
            {
                if (Controller == null && DebugMode)
                {
                    if (_dummy == null)
                        _dummy = new DummyController(null);
                    return _dummy;
                }
                return Controller as IController;
            }
        }

        /// <summary>
        /// Null when the controller does not implement IController2; DocumentForm, which selects
        /// the document-scan variants, is only reachable through it.
        /// </summary>
        private IController2 MyController2
        {
            get
            {
                return Controller as IController2;
            }
        }

        /// <value>
        /// <c>Required method for Designer support - do not modify the contents of this method with the code editor</c>
        /// Method required for designer support. Do not modify the contents of this method with the code editor
        /// </value>
        private void InitializeComponent()
        {

            this.GlobalInstruction = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();


            this.Android_UnlockPhone = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.Android_PluginText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.Apple_UnlockPhone = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();

            this.SuspendLayout();
            // 
            // GlobalInstruction
            // 
            this.GlobalInstruction.DatabaseKey = "FormTetheredDeviceConnectionInstructions.CanNotConnect";
            this.GlobalInstruction.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.GlobalInstruction.FontCategory = TextCategory.Header;
            this.GlobalInstruction.ForeColor = System.Drawing.Color.White;
            this.GlobalInstruction.IdentifierForControl = null;
            this.GlobalInstruction.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.GlobalInstruction.Location = new System.Drawing.Point(1504, 175);
            this.GlobalInstruction.Name = "GlobalInstruction";
            this.GlobalInstruction.Size = new System.Drawing.Size(392, 146);
            this.GlobalInstruction.StaticContentControl = true;
            this.GlobalInstruction.TabIndex = 51;
            this.GlobalInstruction.Text = "label";
            this.GlobalInstruction.TextAlignLocked = false;
            this.GlobalInstruction.TextColorKey = "";
            this.GlobalInstruction.TextDatabaseKey = "FormTetheredDeviceConnectionInstructions.CanNotConnect";
            this.GlobalInstruction.TextFontCategory = TextCategory.Header;
            this.GlobalInstruction.TextMargin = 0;
            this.GlobalInstruction.TextOpacity = 255;
            this.GlobalInstruction.TextTrimming = System.Drawing.StringTrimming.Word;
            this.GlobalInstruction.TextUseParentText = true;
            this.GlobalInstruction.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // Android_UnlockPhone
            // 
            this.Android_UnlockPhone.DatabaseKey = "FormTetheredDeviceConnectionInstructions.ApplePlugIn_step1";
            this.Android_UnlockPhone.IdentifierForControl = null;
            this.Android_UnlockPhone.ImageFilePath = null;
            this.Android_UnlockPhone.Location = new System.Drawing.Point(442, 358);
            this.Android_UnlockPhone.Name = "Android_UnlockPhone";
            this.Android_UnlockPhone.Size = new System.Drawing.Size(229, 642);
            this.Android_UnlockPhone.StaticContentControl = false;
            this.Android_UnlockPhone.TabIndex = 60;
            // 
            // Android_PluginText
            // 
            this.Android_PluginText.DatabaseKey = "FormFileInputDeviceInstructionsXL.Tethering.ScreenTitle";
            this.Android_PluginText.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.Android_PluginText.FontCategory = TextCategory.WelcomeTitle;
            this.Android_PluginText.ForeColor = System.Drawing.Color.White;
            this.Android_PluginText.IdentifierForControl = null;
            this.Android_PluginText.Location = new System.Drawing.Point(-5, 203);
            this.Android_PluginText.Name = "Android_PluginText";
            this.Android_PluginText.Size = new System.Drawing.Size(1485, 84);
            this.Android_PluginText.StaticContentControl = true;
            this.Android_PluginText.TabIndex = 78;
            this.Android_PluginText.Text = "label";
            this.Android_PluginText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Android_PluginText.TextAlignLocked = false;
            this.Android_PluginText.TextColorKey = "";
            this.Android_PluginText.TextDatabaseKey = "FormFileInputDeviceInstructionsXL.Tethering.ScreenTitle";
            this.Android_PluginText.TextFontCategory = TextCategory.WelcomeTitle;
            this.Android_PluginText.TextMargin = 0;
            this.Android_PluginText.TextOpacity = 255;
            this.Android_PluginText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Android_PluginText.TextUseParentText = true;
            this.Android_PluginText.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // Apple_UnlockPhone
            // 
            this.Apple_UnlockPhone.DatabaseKey = "FormTetheredDeviceConnectionInstructions.ApplePlugIn_step2";
            this.Apple_UnlockPhone.IdentifierForControl = null;
            this.Apple_UnlockPhone.ImageFilePath = null;
            this.Apple_UnlockPhone.Location = new System.Drawing.Point(827, 358);
            this.Apple_UnlockPhone.Name = "Apple_UnlockPhone";
            this.Apple_UnlockPhone.Size = new System.Drawing.Size(229, 559);
            this.Apple_UnlockPhone.StaticContentControl = false;
            this.Apple_UnlockPhone.TabIndex = 82;
            // 
            // FormTetheredDeviceConnectionInstructions
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.Android_PluginText);
            this.Controls.Add(this.Apple_UnlockPhone);
            this.Controls.Add(this.Android_UnlockPhone);
            this.Controls.Add(this.GlobalInstruction);
            this.Name = "FormTetheredDeviceConnectionInstructions";
            this.Controls.SetChildIndex(this.GlobalInstruction, 0);
            this.Controls.SetChildIndex(this.Android_UnlockPhone, 0);
            this.Controls.SetChildIndex(this.Apple_UnlockPhone, 0);
            this.Controls.SetChildIndex(this.Android_PluginText, 0);
            this.ResumeLayout(false);
        }

        /// <value>
        /// <c>KioskViewRemoved</c>- Method is called by the system once page view is closed
        /// </value>
        public void KioskViewRemoved()
        {
            // The non-tethered flow disposes the please-wait box. The tethered flow closes the
            // progress window and the phone detection dialog instead.
            if (!_tetheredWorkflow)
            {
                if (_pleaseWaitBox != null)
                {
                    _pleaseWaitBox.SendToBack();
                    _pleaseWaitBox.Visible = false;
                    _pleaseWaitBox.Dispose();
                    _pleaseWaitBox = null;
                }
            }
            else
            {
                if (TetheringProgressHelper.Instance.ShowingProgress)
                {
                    TetheringProgressHelper.Instance.CloseWindow();
                }
                ClosePhoneDectionDialog();
            }
            // Relies on KioskViewActivated having assigned _tetheredInputDevice.
            _tetheredInputDevice.Disconnected -= new EventHandler(_tetheredInputDevice_Disconnected);
            MyController.KioskViewRemoved();
        }

        /// <value>
        /// <c>InitializeKioskFormView</c>- Method is called by framework
        /// </value>
        public override ViewChange InitializeKioskFormView()
        {
            // Passes the settings kept by the constructor to the controller.
            MyController.vs = mViewSettings;
            return ViewChange.None;
        }

        /// <summary>
        /// Asks the base for confirmation only when the controller wants it; otherwise Start Over
        /// proceeds at once.
        /// </summary>
        protected override bool VerifyStartOver()
        {
            if (MyController.ShowVerifyStartOver)
                return base.VerifyStartOver();

            return true;
        }

        /// <value>
        /// <c>HandleTimeout</c>- Method overrides the base KioskFormBase Class Method to remove dialog boxes etc when Timer expires
        /// </value>

        public override void HandleTimeout()
        {
            // If either the unlock dialog or the image-count dialog was open, it is disposed and
            // the timeout dialog is launched instead of the base timeout. Closing the phone
            // detection dialog does not count as handled, so with only that open the base timeout
            // still runs. Nothing happens while _timeoutEnabled is false.
            bool handled = false;

            //AW-1798: if the app is already handling the timeout, then don't do anything
            if (!_timeoutEnabled)
            {
                return;
            }
            if (_unlockPhone != null)
            {
                _unlockPhone.SendToBack();
                _unlockPhone.Dispose();
                _unlockPhone = null;
                handled = true;
            }
            if (_selectImageNumberBox != null)
            {
                _selectImageNumberBox.SendToBack();
                _selectImageNumberBox.Dispose();
                _selectImageNumberBox = null;
                handled = true;
            }
            ClosePhoneDectionDialog();
            if (handled)
            {
                LaunchTimeoutDialog();
            }
            else
            {
                base.HandleTimeout();
            }
        }

        /// <value>
        /// <c>KioskViewActivated</c> - Method is called by system when Kiosk form is activated or call form window.activate
        /// </value>
        public virtual void KioskViewActivated()
        {
            // Removing the handler before adding it keeps exactly one subscription across repeated
            // activations; removing a handler that was never added does nothing.
            _tetheredInputDevice = DeviceManager.Instance.GetDevice("PTPDEVICE") as ITetheredCaptureDevice;
            _tetheredInputDevice.Disconnected -= new EventHandler(_tetheredInputDevice_Disconnected);
            _tetheredInputDevice.Disconnected += new EventHandler(_tetheredInputDevice_Disconnected);

            // Only the exact strings "Apple" and "Android" change the title; any other value, such
            // as the empty string DummyController returns, leaves it unchanged.
            make = MyController.GetManufacturer();

            if (make.Equals("Apple"))
            {
                ScreenTitleTextKey = _mm.GetTextString("FormTetheredDeviceConnectionInstructions.Apple.ScreenTitle");
            }
            else if (make.Equals("Android"))
            {
                ScreenTitleTextKey = _mm.GetTextString("FormTetheredDeviceConnectionInstructions.Android.ScreenTitle");
            }

            // The document-scan flow swaps in a different instruction text key.
            if (MyController2 != null && MyController2.DocumentForm())
            {
                GlobalInstruction.TextDatabaseKey = "FormFileInputDeviceInstructionsXL.Unrecognized.DocumentTether";
            }

            // For an invalid device, logs the error and shows a modal unknown-error message. It
            // then returns before the events are subscribed and before EnteringForm, so this
            // activation reacts to no media events.
            if (!MyController.ValidateInputDevice())
            {
                LoggingHelper loggingHelper = new LoggingHelper("FormFileInputDeviceInstructions");
                loggingHelper.LogErr("Device is not a file input device!");

                KioskMessageWindowXL kioskMessageWindow = new KioskMessageWindowXL();
                kioskMessageWindow.LabelDatabaseKeys = "Common.OK";
                kioskMessageWindow.ButtonDatabaseKeys = "Dialog.Button.OK";
                kioskMessageWindow.MessageDatabaseKey = "Common.UnknownError";
                kioskMessageWindow.BackgroundDatabaseKey = "Dialog.Background.Alert";
                kioskMessageWindow.ShowDialog();
                return;
            }

            // Guards against subscribing twice when the view is activated again.
            if (!_setupEvents)
            {
                MyController.WaitForMediaAvailableBegin += new WaitForMediaAvailableBegin_Handler(MediaAvailableBegin);
                MyController.WaitForMediaAvailableEnd += new WaitForMediaAvailableEnd_Handler(MediaAvailableEnd);
                MyController.MediaNotAvailable += new MediaNotAvailable_Handler(MediaNotAvailable);

                _setupEvents = true;
            }

            ConfigureContainerGuiElements();

            // The handlers are attached before this call, so events the controller raises from
            // EnteringForm reach the form.
            MyController.EnteringForm();
        }

        /// - ---------------------------- IKioskActionSettings --------------------------- -
        public bool ActionVisible { get { return false; } }
        /// <summary>
        /// The action button is hidden, but its graphic and label keys still come from the
        /// controller.
        /// </summary>
        public string ActionGraphicKey { get { return MyController.BrowseButton; } }
        public string ActionTextKey { get { return MyController.BrowseLabel; } }

        public override void HandleAction()
        {
            MyController.HandleAction();
        }
        /// - ----------------------------------------------------------------------------- -

        /// <value>
        /// <c>MediaAvailableBegin</c>- Event handler for when file input device is browsed, sets up visibility for extra dialog boxes.
        /// </value>
        protected virtual void MediaAvailableBegin()
        {
            // Invoke marshals to the UI thread synchronously, so the raising thread waits until
            // this handler finishes.
            bool phoneFound = false;
            if (InvokeRequired)
            {
                Invoke(new WaitForMediaAvailableBegin_Handler(MediaAvailableBegin), (object[])null);
                return;
            }

            // Creates the please-wait box only once, and calls Update so it paints immediately.
            if (!_tetheredWorkflow)
            {
                if (_pleaseWaitBox == null)
                {
                    _pleaseWaitBox = new PleaseWaitDialogXL();
                    _pleaseWaitBox.SetLabelText("Dialog.PleaseWait");
                    _pleaseWaitBox.SetLabelFontCategory(TextCategory.Paragraph);
                }

                _pleaseWaitBox.Visible = true;
                _pleaseWaitBox.Update();
            }
            else
            {
                // Runs only when the device reports CheckForTetheredDevice. It stops the idle
                // timer and clears _timeoutEnabled, so HandleTimeout does nothing during
                // detection. Only MediaAvailableEnd or MediaNotAvailable turn both back on; this
                // handler leaves them off even on its fall-through path.
                if (true == _tetheredInputDevice.CheckForTetheredDevice)
                {
                    KioskIdleTimeout.Restart();
                    KioskIdleTimeout.Enabled = false;
                    _timeoutEnabled = false;

                    //true while on doc scan flow only
                    bool docForm = MyController2 != null && MyController2.DocumentForm();

                    int ret = 0;
                    HideAllAssets();

                    //Open a small window and inform the user we're detecting a device..
                    if (_simpleTetheringWindow == null)
                    {
                        // ShowWindow's return value picks the path: 0 runs the phone detection
                        // dialog, 2 is treated like a found phone, and any other value skips both
                        // and goes straight to ShowAllAssets. The window is closed and the field
                        // cleared right after, so it never outlives this call.
                        _simpleTetheringWindow = new SimpleTetheringWindow();
                        _simpleTetheringWindow.BringIntoView();
                        ret = _simpleTetheringWindow.ShowWindow();
                    }
                    if (_simpleTetheringWindow != null)
                    {
                        _simpleTetheringWindow.Close();
                        _simpleTetheringWindow = null;
                    }

                    // Picks the iOS or Android variant of the detection dialog. It is created
                    // hidden and not topmost, ShowWindow(this) reports whether a phone was found,
                    // and the dialog is released afterwards.
                    if (ret == 0)
                    {
                        //Please connect your phone dialog..
                        if (MyController.isIOS())
                        {
                            if (_phoneDetectionDialog == null)
                            {
                                _phoneDetectionDialog = new PhoneDetectionDialogXL();
                                _phoneDetectionDialog.SetApplePhone();
                                _phoneDetectionDialog.PlayAppleMovie();
                                _phoneDetectionDialog.Visible = false;
                                _phoneDetectionDialog.TopMost = false;
                            }
                            //fix for cursor disappearing on phone connect dialog
                            this.Cursor = Cursors.Default;
                            _phoneDetectionDialog.Location = new System.Drawing.Point(229, 165);
                            if (_phoneDetectionDialog != null)
                            {
                                phoneFound = _phoneDetectionDialog.ShowWindow(this);  //initializes DeviceManager if in AdHoc device mode therefore starts CheckForDevice()
                            }
                        }
                        else
                        {
                            if (_phoneDetectionDialog == null)
                            {
                                _phoneDetectionDialog = new PhoneDetectionDialogXL();
                                _phoneDetectionDialog.SetAndroidPhone();
                                // In the document flow the Android dialog gets the
                                // document-specific instructions; the Apple dialog has no such
                                // variant here.
                                if (docForm)
                                {
                                    _phoneDetectionDialog.SetAndroidDocumentInstruction();
                                }
                                _phoneDetectionDialog.Visible = false;
                                _phoneDetectionDialog.TopMost = false;
                            }
                            //fix for cursor disappearing on phone connect dialog
                            this.Cursor = Cursors.Default;
                            _phoneDetectionDialog.Location = new System.Drawing.Point(229, 165);
                            if (_phoneDetectionDialog != null)
                            {
                                phoneFound = _phoneDetectionDialog.ShowWindow(this);  //initializes DeviceManager if in AdHoc device mode therefore starts CheckForDevice()
                            }
                        }
                        ClosePhoneDectionDialog();
                    }

                    // If the device has no images yet, the progress window is shown, closed if
                    // searching has finished, or redisplayed. The method then returns with the
                    // assets still hidden. If the device already has images, control falls through
                    // to ShowAllAssets.
                    if (phoneFound || ret == 2)
                    {
                        if (0 == _tetheredInputDevice.DeviceImageCount)     //if device is connected and there are no photos in device, we need to give progess indicator instead of select photo count dialog below
                        {
                            if (!TetheringProgressHelper.Instance.ShowingProgress)
                            {
                                TetheringProgressHelper.Instance.ShowWindow(ProgressWindowMode.SearchPhoneImages, docForm);
                            }
                            else if (TetheringProgressHelper.Instance.IsFinishedSearching)
                            {
                                TetheringProgressHelper.Instance.CloseWindow();
                            }
                            else
                            {
                                TetheringProgressHelper.Instance.RedisplayWindow(docForm);
                            }
                            this.Activate();

                            // Clears the controller's action flag and the auto-detect flag on this
                            // path as well as on the fall-through path below.
                            MyController.ActionHandled = false;
                            //AW-5766
                            if (MyController.AutoDetectedOnOtherScreen)
                            {
                                MyController.AutoDetectedOnOtherScreen = false;
                            }
                            return;
                        }
                    }

                    ShowAllAssets();
                    this.Activate();
                    MyController.ActionHandled = false;
                    if (MyController.AutoDetectedOnOtherScreen)
                    {
                        MyController.AutoDetectedOnOtherScreen = false;
                    }
                }
            }
        }

        /// <value>
        /// <c>MediaAvailableEnd</c>- Event handler for the media available End event
        /// </value>
        protected virtual void MediaAvailableEnd()
        {
            // Like MediaAvailableBegin, this blocks the raising thread until the UI thread has run
            // it.
            if (InvokeRequired)
            {
                Invoke(new WaitForMediaAvailableEnd_Handler(MediaAvailableEnd), (object[])null);
                return;
            }
            // The form is re-enabled only if a please-wait box existed to close.
            if (!_tetheredWorkflow)
            {
                if (_pleaseWaitBox != null)
                {
                    _pleaseWaitBox.SendToBack();
                    _pleaseWaitBox.Visible = false;
                    _pleaseWaitBox.Dispose();
                    _pleaseWaitBox = null;

                    Enabled = true; //enable form again so if there are no photos, you can check for new photos.
                }
            }
            else
            {
                // Resets the phone, closes any progress window and turns the idle timeout back on
                // in both the timer and _timeoutEnabled.
                MyController.ResetPhone();
                if (TetheringProgressHelper.Instance.ShowingProgress)
                {
                    TetheringProgressHelper.Instance.CloseWindow();
                }

                KioskIdleTimeout.Restart();
                KioskIdleTimeout.Enabled = true;

                _timeoutEnabled = true;
                Enabled = true;

                //AW-5674: automatically find transferred images and show how many..
                if (MyController.GetImageCountFromDevice() < 1)
                {
                    // With no images, this calls MediaNotAvailable directly with the document or
                    // photo message key. It is already on the UI thread, so that method's
                    // InvokeRequired check passes.
                    MyController.ActionHandled = false;
                    if (MyController2.DocumentForm())
                    {
                        MediaNotAvailable("FormFileInputDeviceInstructionsDocument.TetheringInputUnavailable");
                    }
                    else
                    {
                        MediaNotAvailable("FormFileInputDeviceInstructions.TetheringInputUnavailable");
                    }
                    if (MyController.AutoDetectedOnOtherScreen)
                    {
                        MyController.AutoDetectedOnOtherScreen = false;
                    }
                }
                else
                {
                    // With images present, the assets are hidden and the transfer is prepared,
                    // unless an image-count dialog is already open.
                    HideAllAssets();
                    //AW-5766

                    if (_selectImageNumberBox == null)
                    {
                        // Set before navigating. MediaAvailableBegin and the no-image path clear
                        // it again.
                        MyController.AutoDetectedOnOtherScreen = true;
                        // Skipping the dialog transfers everything: the media count when ShowVideo
                        // is set, otherwise the image count. For example, 12 images in the
                        // document flow give SetImageTransferAmount(12) and then NavigateNext.
                        if (MyController.SkipMostRecentDialog || MyController2.DocumentForm())
                        {
                            int docImageCount = MyController.ShowVideo ? MyController.GetMediaCountFromDevice() : MyController.GetImageCountFromDevice();

                            MyController.SetImageTransferAmount(docImageCount);
                            MyController.NavigateNext();
                        }
                        else     //not document scan workflow and not mobile adhoc..
                        {

                            // ImageCount is set before the dialog's KioskViewActivated runs. The
                            // dialog's Dates list goes to the controller for localization and is
                            // replaced by the list that comes back.
                            _selectImageNumberBox = new FormSelectImageNumberXL();
                            _selectImageNumberBox.ImageCount = MyController.ShowVideo ? MyController.GetMediaCountFromDevice() : MyController.GetImageCountFromDevice();
                            _selectImageNumberBox.KioskViewActivated();
                            _selectImageNumberBox.Dates = MyController.GetLocalizedDatesFromDevice(_selectImageNumberBox.Dates);

                            // With only the all-photos choice, the full ImageCount is transferred
                            // without showing the dialog.
                            if (_selectImageNumberBox.OnlyAllPhotosOption)
                            {
                                //no need to display dates popup if only a single day is to be shown..
                                MyController.SetImageTransferAmount(_selectImageNumberBox.ImageCount);
                                _selectImageNumberBox.SendToBack();
                                _selectImageNumberBox.Dispose();
                                MyController.NavigateNext();
                            }
                            else
                            {
                                // Modal until the user chooses. "Cancel" just disposes the dialog
                                // and stays on this view. Any other choice transfers
                                // ImageTransferCount; for example, picking 5 of 30 calls
                                // SetImageTransferAmount(5) and then NavigateNext.
                                _selectImageNumberBox.DisplayDates(_selectImageNumberBox.Dates);
                                _selectImageNumberBox.ShowDialog(this);
                                if (_selectImageNumberBox != null)
                                {
                                    if (_selectImageNumberBox.UserChoice.Equals("Cancel"))
                                    {
                                        _selectImageNumberBox.SendToBack();
                                        _selectImageNumberBox.Dispose();
                                    }
                                    else
                                    {
                                        int downloadPhotoCount = _selectImageNumberBox.ImageTransferCount;

                                        MyController.SetImageTransferAmount(downloadPhotoCount);
                                        _selectImageNumberBox.SendToBack();
                                        _selectImageNumberBox.Dispose();
                                        _selectImageNumberBox = null;
                                        MyController.NavigateNext();
                                    }
                                }
                            }
                            // The field is cleared on every branch, so the next MediaAvailableEnd
                            // builds a fresh dialog.
                            _selectImageNumberBox = null;

                        }
                    }
                }
                // Runs at the end of every tethered pass, including after NavigateNext.
                ShowAllAssets();
            }
            if (_insertMediaDlg != null)
                _insertMediaDlg = null;
        }

        /// <value>
        /// <c>MediaNotAvailable</c>- Event handler for the media available End event
        /// </value>
        protected virtual void MediaNotAvailable(string tag)
        {
            // tag is the text key for the message. The modal dialog is built first, the waiting UI
            // is torn down, and ShowDialog blocks until OK; then the assets are restored and the
            // form reactivated.
            if (InvokeRequired)
            {
                Invoke(new MediaNotAvailable_Handler(MediaNotAvailable), new object[] { tag });
                return;
            }

            KioskMessageWindowXL msgDlg = new KioskMessageWindowXL();
            msgDlg.TextColor = Color.White;
            msgDlg.LabelDatabaseKeys = "Common.OK";
            msgDlg.ButtonDatabaseKeys = "Dialog.Button.OK";
            msgDlg.MessageDatabaseKey = tag;
            msgDlg.BackgroundDatabaseKey = "Dialog.Background.Alert";

            if (!_tetheredWorkflow)
            {
                if (_pleaseWaitBox != null)
                {
                    _pleaseWaitBox.SendToBack();
                    _pleaseWaitBox.Visible = false;
                    _pleaseWaitBox.Dispose();
                    _pleaseWaitBox = null;
                }
            }
            else
            {
                // Closes the progress window and turns both the idle timer and _timeoutEnabled
                // back on.
                if (TetheringProgressHelper.Instance.ShowingProgress)
                {
                    TetheringProgressHelper.Instance.CloseWindow();
                }

                //re-enable timeout again for user to navigate away..
                KioskIdleTimeout.Restart();
                KioskIdleTimeout.Enabled = true;
                _timeoutEnabled = true;
            }
                
            msgDlg.ShowDialog();

            ShowAllAssets();
            this.Activate();
        }

        /// <value>
        /// <c>ClosePhoneDectionDialog</c>- Closes and releases the phone detection dialog
        /// </value>
        private void ClosePhoneDectionDialog()
        {
            // Does nothing when no dialog is open, and calls StopAppleMovie whichever phone
            // variant was shown.
            if (_phoneDetectionDialog != null)
            {
                _phoneDetectionDialog.SendToBack();
                _phoneDetectionDialog.StopAppleMovie();
                _phoneDetectionDialog.Dispose();
                _phoneDetectionDialog = null;
            }
        }

        /// <summary>
        /// Marshals synchronously to the UI thread, hides the header and both phone images, and
        /// repaints at once.
        /// </summary>
        private void HideAllAssets()
        {
            if (InvokeRequired)
            {
                Invoke(new HideAllAssets_Handler(HideAllAssets));
                return;
            }
            Android_PluginText.Visible = false; //the header
            Android_PluginText.SendToBack();
            Apple_UnlockPhone.Visible = false;
            Apple_UnlockPhone.SendToBack();
            Android_UnlockPhone.Visible = false;
            Android_UnlockPhone.SendToBack();
            this.Update();
        }

        /// <summary>
        /// Both the marshalling and the control updates are wrapped so that exceptions thrown while
        /// the form is closing are swallowed.
        /// </summary>
        private void ShowAllAssets()
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new ShowAllAssets_Handler(ShowAllAssets));
                    return;
                }
            }
            catch (Exception)
            {
                //don't try to show the controls when in a closing form..
                return;
            }
            try
            {
                Android_PluginText.Visible = true; //the header
                Android_PluginText.BringToFront();
                Apple_UnlockPhone.Visible = true;
                Apple_UnlockPhone.BringToFront();
                Android_UnlockPhone.Visible = true;
                Android_UnlockPhone.BringToFront();
                //AW-7053: adding this small thing so that gif images will start animating..
                this.Update();
            }
            catch (Exception)
            {
                //shown just after closing the form... no big deal to trap..
            }
        }

        /// <summary>
        /// May be raised off the UI thread; ShowAllAssets marshals itself.
        /// </summary>
        void _tetheredInputDevice_Disconnected(object sender, EventArgs e)
        {
            ShowAllAssets();
        }

        /// <value>
        /// <c>IController Interface</c>- Interface defined to handle delegation 
        /// </value>
        public interface IController
        {
            ///- ------------------------ Properties ------------------------- -
            ViewSettings vs { set; }
            /// <summary>
            /// A false result stops KioskViewActivated before the events are subscribed.
            /// </summary>
            bool ValidateInputDevice();
            IDevice CurrentInputDevice { get; }
            string BrowseButton { get; }
            string BrowseLabel { get; }
            bool ShowVerifyStartOver { get; }
            /// <summary>
            /// Called with the chosen count just before NavigateNext on each navigating path.
            /// </summary>
            void SetImageTransferAmount(int amount);
            int GetImageCountFromDevice();
            int GetMediaCountFromDevice();
            void NavigateNext();
            List<string> GetLocalizedDatesFromDevice(List<string> list);
            /// <summary>
            /// When true, the image-count dialog is skipped and all images are transferred.
            /// </summary>
            bool SkipMostRecentDialog { get; }
            bool ShowVideo { get; }

            /// - -------------------------- Methods -------------------------- -
            void NavigateToNextView();
            void NavigatePrevious();
            void EnteringForm();
            string InstructionsVideo { get; }
            void HandleAction();
            void UnlockPhoneDialogRetry();
            void KioskViewRemoved();
            void ResetPhone();
            void FoundPhone();
            string GetManufacturer();
            /// <summary>
            /// Set to true when images are found at MediaAvailableEnd; cleared by
            /// MediaAvailableBegin and by the no-image path.
            /// </summary>
            bool AutoDetectedOnOtherScreen { get; set; }
            bool isIOS();

            /// - ------------------------- Events ---------------------------- -
            event WaitForMediaAvailableBegin_Handler WaitForMediaAvailableBegin;
            event WaitForMediaAvailableEnd_Handler WaitForMediaAvailableEnd;
            event MediaNotAvailable_Handler MediaNotAvailable;
            //AW-5543
            bool ActionHandled { get; set; }
        }

        /// <summary>
        /// Adds DocumentForm, which selects the document-scan keys, dialogs and the skip of the
        /// count dialog.
        /// </summary>
        public interface IController2 : IController
        {
            bool DocumentForm();
        }

        /// <value>
        /// <c>IController Interface</c>- Dummy controller used in Debug Render Mode
        /// </value>
        public class DummyController : KioskFormController, FormTetheredDeviceConnectionInstructions.IController
        {
            /// <summary>
            /// Returns neutral values for rendering in debug mode. isIOS is true, so the Apple
            /// detection dialog is the one built, and GetManufacturer returns an empty string,
            /// which leaves the title unchanged. Nothing in this class raises its events.
            /// </summary>
            public DummyController(Navigator navigator) : base(navigator) { }
            public ViewSettings vs
            {
                set { }
            }
            public bool ValidateInputDevice() { return true; }
            public IDevice CurrentInputDevice { get { return null; } }
            public bool ShowVerifyStartOver { get { return true; } }
            public void NavigateToNextView() { }
            public void NavigatePrevious() { }
            public string BrowseButton { get { return null; } }
            public string BrowseLabel { get { return null; } }
            public void EnteringForm() { }
            public void HandleAction() { }
            public void UnlockPhoneDialogRetry() { }
            public string GetManufacturer() { return string.Empty; }
            public bool isIOS() { return true; }
            public void SetImageTransferAmount(int amount) { }
            public int GetImageCountFromDevice() { return 0; }
            public int GetMediaCountFromDevice() { return 0; }
            public void NavigateNext() { }
            public List<string> GetLocalizedDatesFromDevice(List<string> list) { return null; }
            public bool AutoDetectedOnOtherScreen { get { return false; } set { } }
            public bool SkipMostRecentDialog { get { return false; } }
            public bool ShowVideo { get { return false; } }

            public void KioskViewRemoved() { }
            public void ResetPhone() { }
            public void FoundPhone() { }
            public event WaitForMediaAvailableBegin_Handler WaitForMediaAvailableBegin;

            public event WaitForMediaAvailableEnd_Handler WaitForMediaAvailableEnd;

            public event MediaNotAvailable_Handler MediaNotAvailable;

            public string InstructionsVideo { get { return null; } }

            //AW-5543
            public bool ActionHandled { get; set; }
        }
    }
}
