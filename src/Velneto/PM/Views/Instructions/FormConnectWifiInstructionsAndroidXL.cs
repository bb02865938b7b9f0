/*
 * Guides a user through joining a Wi-Fi access point, then shows that network's SSID and password
 * once a controller reports the access point is ready. KioskViewActivated resets the screen and
 * starts two System.Timers timers. The repeating progress timer animates a four-stage progress
 * bar. The one-shot kick timer moves onto the UI thread and runs MoreKioskViewActivated and then
 * EvenMoreKioskViewActivated, which wait for the access point and call ShowSSIDAndPassword.
 * Previous and start-over set wantToLeave, stop both timers, log out behind a please-wait dialog
 * held for about two seconds, and then hand off to the controller.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;
using System.Timers;
using Velneto.PM.CommonForms;
using Velneto.PM.GUIComponents;
using System.Threading;
using Velneto.RetailPlatform.Gui.WPF;
using System.Reflection;

namespace Velneto.PM.Views.Instructions
{
    public class FormConnectWifiInstructionsAndroidXL : KioskFormBaseXL, IKioskViewTransition, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition3, IKioskActionSettings
    {

        /// <summary>
        /// Defaults to false. When true, activation shows a "turning on" dialog, uses a 500 ms kick
        /// delay instead of 1 ms, and waits for the access point on the UI thread instead of a
        /// background thread.
        /// </summary>
        private bool ShowWaitDialog
        {
            get;
            set;
        }

        protected ViewSettings _viewSettings = null;
        private Container components;
        private LoggingHelper _logger;

        /// <summary>
        /// The cast gives null if the controller lacks this interface, and every use below
        /// dereferences it without a check, so the controller must implement it.
        /// </summary>
        private FormConnectWifiInstructions.IController MyController
        {
            get
            {
                return Controller as FormConnectWifiInstructions.IController;
            }
        }

        
        
        public FormConnectWifiInstructionsAndroidXL(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();

            _logger = new LoggingHelper("FormConnectWifiInstructionsAndroidXL");

            _viewSettings = viewSettings;
            // are we given instructions?
            // get the instructions from the workflow	
            this.MessageTextKey = viewSettings.Navigator.GetAttribute("Instructions", "");

            // bool.Parse throws on anything but "true" or "false" (case-insensitive). The empty
            // catch then leaves ShowWaitDialog false, as it does when the attribute is missing or
            // empty.
            try
            {
                string value = _viewSettings.Navigator.GetAttribute("ShowWaitDialog", "");
                if (value != null && value != "")
                {
                    // This is an xml string, so if they specify ShowWaitDialog="true" in the workflow,
                    // then we do the whole "connection requested, come back later" dialog stuff. Otherwise,
                    // we just go with the usual display of SSID etc.
                    this.ShowWaitDialog = bool.Parse(value);
                }
            }
            catch
            {
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Both timers are stopped and unhooked before the controls go away, so no further
            // Elapsed handler is raised against a disposed form.
            if (disposing)
            {
                DisposeKickMeTimer();
                DisposeProgressTimer();
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Lays out the 1920x1080 form. The SSID, password and progress labels share the right-hand
        /// column at x=1047, and the visibility changes at run time decide which of them appears.
        /// </summary>
        private void InitializeComponent()
        {
            this.action1Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ssidHeaderLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.passwordHeaderLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.password = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ssidLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.preparingLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ConnectToWifiImage = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.progressLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // action1Label
            // 
            this.action1Label.DatabaseKey = "FormConnectWifiInstructionsXL.Instr.1New";
            this.action1Label.Font = new System.Drawing.Font("Verdana", 22.5F);
            this.action1Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Template;
            this.action1Label.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.action1Label.IdentifierForControl = null;
            this.action1Label.Location = new System.Drawing.Point(80, 123);
            this.action1Label.Name = "action1Label";
            this.action1Label.Size = new System.Drawing.Size(712, 63);
            this.action1Label.StaticContentControl = true;
            this.action1Label.TabIndex = 32;
            this.action1Label.Text = "label";
            this.action1Label.TextAlignLocked = false;
            this.action1Label.TextColorKey = "Dialog.TitleText";
            this.action1Label.TextDatabaseKey = "FormConnectWifiInstructionsXL.Instr.1New";
            this.action1Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Template;
            this.action1Label.TextMargin = 0;
            this.action1Label.TextOpacity = 255;
            this.action1Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.action1Label.TextUseParentText = true;
            this.action1Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // progressLabel
            // 
            this.progressLabel.DatabaseKey = "";
            this.progressLabel.Font = new System.Drawing.Font("Verdana", 21.5F);
            this.progressLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Template;
            this.progressLabel.ForeColor = System.Drawing.Color.White;
            this.progressLabel.IdentifierForControl = null;
            this.progressLabel.Location = new System.Drawing.Point(1047, 567);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(354, 90);
            this.progressLabel.StaticContentControl = true;
            this.progressLabel.TabIndex = 20;
            this.progressLabel.Text = "label";
            this.progressLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.progressLabel.TextAlignLocked = false;
            this.progressLabel.TextColorKey = "Dialog.TitleText";
            this.progressLabel.TextDatabaseKey = "WifiConnectionDialog.PreparingWifi";
            this.progressLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Template;
            this.progressLabel.TextMargin = 0;
            this.progressLabel.TextOpacity = 255;
            this.progressLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.progressLabel.TextUseParentText = true;
            this.progressLabel.Trimming = System.Drawing.StringTrimming.Word;
            //
            // progressBar
            //
            this.progressBar.Location = new System.Drawing.Point(1047, 666);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(314, 45);
            this.progressBar.TabIndex = 21;
            // 
            // ssidHeaderLabel
            // 
            this.ssidHeaderLabel.DatabaseKey = "FormConnectWifiInstructionsXL.Instr.WiFiName";
            this.ssidHeaderLabel.Font = new System.Drawing.Font("Verdana", 21.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ssidHeaderLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Template;
            this.ssidHeaderLabel.ForeColor = System.Drawing.Color.White;
            this.ssidHeaderLabel.IdentifierForControl = null;
            this.ssidHeaderLabel.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.ssidHeaderLabel.Location = new System.Drawing.Point(1047, 552);
            this.ssidHeaderLabel.Name = "ssidHeaderLabel";
            this.ssidHeaderLabel.Size = new System.Drawing.Size(535, 38);
            this.ssidHeaderLabel.StaticContentControl = false;
            this.ssidHeaderLabel.TabIndex = 39;
            this.ssidHeaderLabel.Text = "label";
            this.ssidHeaderLabel.TextAlignLocked = false;
            this.ssidHeaderLabel.TextColorKey = "Dialog.TitleText";
            this.ssidHeaderLabel.TextDatabaseKey = "FormConnectWifiInstructionsXL.Instr.WiFiName";
            this.ssidHeaderLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Template;
            this.ssidHeaderLabel.TextMargin = 0;
            this.ssidHeaderLabel.TextOpacity = 255;
            this.ssidHeaderLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ssidHeaderLabel.TextUseParentText = true;
            this.ssidHeaderLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // passwordHeaderLabel
            // 
            this.passwordHeaderLabel.DatabaseKey = "FormConnectWifiInstructionsXL.Instr.SessionPassword";
            this.passwordHeaderLabel.Font = new System.Drawing.Font("Verdana", 21.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.passwordHeaderLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Template;
            this.passwordHeaderLabel.ForeColor = System.Drawing.Color.White;
            this.passwordHeaderLabel.IdentifierForControl = null;
            this.passwordHeaderLabel.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.passwordHeaderLabel.Location = new System.Drawing.Point(1047, 665);
            this.passwordHeaderLabel.Name = "passwordHeaderLabel";
            this.passwordHeaderLabel.Size = new System.Drawing.Size(535, 38);
            this.passwordHeaderLabel.StaticContentControl = false;
            this.passwordHeaderLabel.TabIndex = 40;
            this.passwordHeaderLabel.Text = "label";
            this.passwordHeaderLabel.TextAlignLocked = false;
            this.passwordHeaderLabel.TextColorKey = "Dialog.TitleText";
            this.passwordHeaderLabel.TextDatabaseKey = "FormConnectWifiInstructionsXL.Instr.SessionPassword";
            this.passwordHeaderLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Template;
            this.passwordHeaderLabel.TextMargin = 0;
            this.passwordHeaderLabel.TextOpacity = 255;
            this.passwordHeaderLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.passwordHeaderLabel.TextUseParentText = true;
            this.passwordHeaderLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // password
            // 
            this.password.DatabaseKey = "";
            this.password.Font = new System.Drawing.Font("Verdana", 26F);
            this.password.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Template;
            this.password.ForeColor = System.Drawing.Color.White;
            this.password.IdentifierForControl = null;
            this.password.Location = new System.Drawing.Point(1047, 703);
            this.password.Name = "password";
            this.password.Size = new System.Drawing.Size(505, 48);
            this.password.StaticContentControl = true;
            this.password.TabIndex = 44;
            this.password.Text = "label";
            this.password.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.password.TextAlignLocked = false;
            this.password.TextColorKey = null;
            this.password.TextDatabaseKey = "";
            this.password.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Template;
            this.password.TextMargin = 0;
            this.password.TextOpacity = 255;
            this.password.TextTrimming = System.Drawing.StringTrimming.Word;
            this.password.TextUseParentText = true;
            this.password.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ssidLabel
            // 
            this.ssidLabel.DatabaseKey = "";
            this.ssidLabel.Font = new System.Drawing.Font("Verdana", 26F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ssidLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Template;
            this.ssidLabel.ForeColor = System.Drawing.Color.White;
            this.ssidLabel.IdentifierForControl = null;
            this.ssidLabel.Location = new System.Drawing.Point(1047, 590);
            this.ssidLabel.Name = "ssidLabel";
            this.ssidLabel.Size = new System.Drawing.Size(484, 48);
            this.ssidLabel.StaticContentControl = true;
            this.ssidLabel.TabIndex = 45;
            this.ssidLabel.Text = "label";
            this.ssidLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ssidLabel.TextAlignLocked = false;
            this.ssidLabel.TextColorKey = null;
            this.ssidLabel.TextDatabaseKey = "";
            this.ssidLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Template;
            this.ssidLabel.TextMargin = 0;
            this.ssidLabel.TextOpacity = 255;
            this.ssidLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ssidLabel.TextUseParentText = true;
            this.ssidLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // preparingLabel
            // 
            this.preparingLabel.DatabaseKey = "Wifi.PreparingAP";
            this.preparingLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.preparingLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Networking;
            this.preparingLabel.ForeColor = System.Drawing.Color.White;
            this.preparingLabel.IdentifierForControl = null;
            this.preparingLabel.Location = new System.Drawing.Point(682, 552);
            this.preparingLabel.Name = "preparingLabel";
            this.preparingLabel.Size = new System.Drawing.Size(1016, 199);
            this.preparingLabel.StaticContentControl = true;
            this.preparingLabel.TabIndex = 51;
            this.preparingLabel.Text = "label";
            this.preparingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.preparingLabel.TextAlignLocked = false;
            this.preparingLabel.TextColorKey = null;
            this.preparingLabel.TextDatabaseKey = "Wifi.PreparingAP";
            this.preparingLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Networking;
            this.preparingLabel.TextMargin = 0;
            this.preparingLabel.TextOpacity = 255;
            this.preparingLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.preparingLabel.TextUseParentText = true;
            this.preparingLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ConnectToWifiImage
            // 
            this.ConnectToWifiImage.DatabaseKey = "KC.FormLaunchAndConnectWiFiXL.StepTwo.Android";
            this.ConnectToWifiImage.IdentifierForControl = "KC.FormLaunchAndConnectWiFiXL.StepTwo.Android";
            this.ConnectToWifiImage.Location = new System.Drawing.Point(628, 454);
            this.ConnectToWifiImage.Name = "ConnectToWifiImage";
            this.ConnectToWifiImage.Size = new System.Drawing.Size(398, 426);
            this.ConnectToWifiImage.StaticContentControl = false;
            this.ConnectToWifiImage.TabIndex = 55;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "FormConnectWifiInstructionsAndroidXL.ConnectToWiFi";
            this.transparentLabel1.Font = new System.Drawing.Font("Verdana", 22.5F);
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Template;
            this.transparentLabel1.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(324, 350);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(1010, 71);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 56;
            this.transparentLabel1.Text = "label";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = "";
            this.transparentLabel1.TextDatabaseKey = "FormConnectWifiInstructionsAndroidXL.ConnectToWiFi";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Template;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = 255;
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormConnectWifiInstructionsAndroidXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.ConnectToWifiImage);
            this.Controls.Add(this.progressLabel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.preparingLabel);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.password);
            this.Controls.Add(this.ssidLabel);
            this.Controls.Add(this.passwordHeaderLabel);
            this.Controls.Add(this.ssidHeaderLabel);
            this.Controls.Add(this.action1Label);
            this.Name = "FormConnectWifiInstructionsAndroidXL";
            this.ShowInTaskbar = false;
            this.Text = "FormConnectWifiInstructions";
            this.Controls.SetChildIndex(this.action1Label, 0);
            this.Controls.SetChildIndex(this.ssidHeaderLabel, 0);
            this.Controls.SetChildIndex(this.passwordHeaderLabel, 0);
            this.Controls.SetChildIndex(this.ssidLabel, 0);
            this.Controls.SetChildIndex(this.password, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.Controls.SetChildIndex(this.preparingLabel, 0);
            this.Controls.SetChildIndex(this.ConnectToWifiImage, 0);
            this.Controls.SetChildIndex(this.progressLabel, 0);
            this.Controls.SetChildIndex(this.progressBar, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region IKioskViewTransition Members
        /// <summary>
        /// Runs every time the view is shown, so it resets all per-visit state: wantToLeave, label
        /// texts, visibility, the progress stage and the bar. It then starts the timers that drive
        /// the rest of activation.
        /// </summary>
        public void KioskViewActivated()
        {
            this.ButtonPlatformVisible = false;

            wantToLeave = false;

            ssidLabel.Text = "";
            password.Text = " ";
            ssidHeaderLabel.Visible = false;
            ssidLabel.Visible = false;
            passwordHeaderLabel.Visible = false;
            password.Visible = false;
            preparingLabel.Visible = false;

            // Shows the caption for stage 0; _progress_Elapsed switches to stages 1 to 3 as the
            // bar fills.
            progressLabel.DatabaseKey = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("WifiConnectionDialog.PreparingWifi");
            progressLabel.Visible = true;
            currProgressString = 0;

            this.progressBar.BackColor = System.Drawing.Color.DimGray;
            this.progressBar.ForeColor = System.Drawing.Color.Gold;
            this.progressBar.Minimum = 0;
            // The bar runs from 0 to progressIncrements (30), and the progress timer adds one step
            // per 1000 ms tick.
            this.progressBar.Maximum = progressIncrements;
            this.progressBar.Value = progressValue = 0;
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar.Visible = true;

            this.progressBar.Update();

            // Only the key prefix depends on branding. For example, an unbranded controller with
            // PhoneModel "Android" gives "KC.FormLaunchAndConnectWiFiXL.StepTwo.Android", the same
            // key the designer sets.
            string brand = "KC";
            if (MyController.IsBranded)
            {
                brand = MyController.GetBrandedKey();
                this.ConnectToWifiImage.DatabaseKey = brand + ".FormLaunchAndConnectWiFiXL.StepTwo." + MyController.PhoneModel;
            }
            else
            {
                this.ConnectToWifiImage.DatabaseKey = brand + ".FormLaunchAndConnectWiFiXL.StepTwo." + MyController.PhoneModel;
            }

            // The timers start last, after the controls are reset, so their first ticks see the
            // fresh state.
            StartKickMeTimer();
            StartProgressTimer();
        }
        #endregion
        #region kick timer and more stuff
        /// <summary>
        /// Raised on a thread-pool thread. A null _kickme means DisposeKickMeTimer already ran, for
        /// example because the user left, so a late tick does nothing. The real work is posted to
        /// the UI thread with BeginInvoke.
        /// </summary>
        private void _kickme_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {

            if (_kickme != null)  // just in case the timer already went off from a previous entry
            {
                DisposeKickMeTimer();
                this.BeginInvoke(new FormConnectWifiInstructionsAndroidXL.InvokeDelegate(MoreKioskViewActivated));
            }
        }

        public delegate void InvokeDelegate();

        /// <summary>
        /// Current bar position. It counts 0 to 30 within a stage and briefly reaches 31 before
        /// wrapping.
        /// </summary>
        private int progressValue;
        /// <summary>
        /// Index of the progress caption, 0 to 3. It reaches 4 when the last stage finishes.
        /// </summary>
        private int currProgressString;
        private const int progressIncrements = 30;
        private const int progressInterval = 1000;
        private const int numProgressStrings = 4;
        System.Timers.Timer _progress;
        /// <summary>
        /// One-shot timer that starts the deferred part of activation.
        /// </summary>
        private System.Timers.Timer _kickme;

        /// <summary>
        /// Each stage lasts 31 ticks, because the value is reset only once it exceeds 30. Four
        /// stages give about 124 seconds. At the end the timer disposes itself and the bar stays
        /// full at 30.
        /// </summary>
        private void _progress_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            bool updateBar = true;

            if (_progress != null)
            {
                // Keep updating the progress bar until it fills up, then go on to the next progress string,
                // unless this is the last progress string.
                if (++progressValue > progressIncrements)
                {
                    // Stages 1 to 3 change the caption; case 0 never arises here, because the
                    // index is incremented before the switch.
                    if (++currProgressString < numProgressStrings)
                    {
                        progressValue = 0;
                        switch (currProgressString)
                        {
                        case 1:
                            progressLabel.DatabaseKey = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("WifiConnectionDialog.InitializingHardware");
                            break;
                        case 2:
                            progressLabel.DatabaseKey = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("WifiConnectionDialog.ConfiguringSettings");
                            break;
                        case 3:
                            progressLabel.DatabaseKey = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("WifiConnectionDialog.OptimizingWifi");
                            break;
                        default:
                            break;
                        }
                    }
                    else
                    {
                        // After the last stage the bar is left at its final value rather than set
                        // to the out-of-range 31.
                        updateBar = false;
                        DisposeProgressTimer();
                    }
                }

                if (updateBar)
                {
                    _updateProgress();
                }
            }
        }

        /// <summary>
        /// The timer calls this from a pool thread. It re-posts itself to the UI thread before
        /// touching the bar.
        /// </summary>
        private void _updateProgress()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(_updateProgress));
                return;
            }

            progressBar.Value = progressValue;
            progressBar.Update();
        }

        /// <summary>
        /// Set only when ShowWaitDialog is true; closed and cleared in EvenMoreKioskViewActivated.
        /// </summary>
        Velneto.RetailPlatform.Gui.WPF.KioskMessageWindowXL _turnOnDialog;

        /// <summary>
        /// Runs on the UI thread. It queues the next step with BeginInvoke instead of calling it
        /// directly, so this call returns to the message loop before the wait begins.
        /// </summary>
        private void MoreKioskViewActivated()
        {
            if (ShowWaitDialog)
            {
                _turnOnDialog = ShowTurningOnWifiDialog();
            }

            this.BeginInvoke(new FormConnectWifiInstructionsAndroidXL.InvokeDelegate(this.EvenMoreKioskViewActivated));
        }
        // Called after the timeout. Wait for the SSID and Password to be broadcast, then 
        // show them.
        private void EvenMoreKioskViewActivated()
        {
            _logger.LogInfo("EvenMoreKioskViewActivated - enter");

            // Paired with the LeavingForm call in KioskViewRemoved.
            MyController.EnteringForm();

            // Without the wait dialog, the wait happens on a separate thread so the UI keeps
            // running. With it, the UI thread blocks in WaitUntilAccessPointReady until the access
            // point is ready.
            if (!ShowWaitDialog)
            {
                // Wait for Wifi to be configured in the background
                Thread t = new Thread(() =>
                    {
                        try
                        {
                            MyController.WaitUntilAccessPointReady();

                            // The result is shown only if the form is still active and the user
                            // has not pressed previous or start-over during the wait. Invoke
                            // blocks this thread until the UI thread has updated the labels.
                            if (this != null && this.IsActiveForm && !wantToLeave)
                            {
                                this.Invoke(new MethodInvoker(() => { ShowSSIDAndPassword(); }));
                            }
                        }
                        catch (System.ObjectDisposedException e)
                        {
                            _logger.LogDebug("EvenMoreKioskViewActivated wait thread suppressing exception: {0}", e.ToString());
                        }
                        catch (Exception exception)
                        {
                            _logger.LogErr("EvenMoreKioskViewActivated wait thread: {0}", exception.ToString());
                        }
                    });
                t.Start();
            }
            else
            {
                MyController.WaitUntilAccessPointReady();
            }

            // Only the blocking path can reach here with an open dialog, because _turnOnDialog is
            // set only when ShowWaitDialog is true.
            if (_turnOnDialog != null)
            {
                _turnOnDialog.Close();
                _turnOnDialog = null;
            }

            if (ShowWaitDialog)
            {
                ShowSSIDAndPassword();
            }

            _logger.LogInfo("EvenMoreKioskViewActivated - exit");
        }

        /// <summary>
        /// Replaces the progress display with the network details. It clears the SSID label's text
        /// key before assigning the literal SSID. An empty password hides both password controls,
        /// leaving only the SSID.
        /// </summary>
        private void ShowSSIDAndPassword()
        {
            ssidLabel.TextDatabaseKey = "";

            ssidLabel.Text = MyController.SSID;
            string pw = MyController.Password;

            if (pw.Length > 0)
            {
                password.Text = pw;
                passwordHeaderLabel.Visible = true;
                password.Visible = true;
            }
            else
            {
                passwordHeaderLabel.Visible = false;
                password.Visible = false;

            }
            password.Text = MyController.Password;
            ssidHeaderLabel.Visible = true;
            ssidLabel.Visible = true;
            progressLabel.Visible = false;
            // The progress timer is stopped here too, so the bar does not keep advancing behind
            // the details.
            DisposeProgressTimer();
            this.progressBar.Visible = false;
        }
        #endregion
        /// <summary>
        /// The action button is hidden; the graphic and text keys below apply only if it is shown.
        /// </summary>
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
        /// Set by HandlePrevious and HandleStartOver and cleared on activation. The background wait
        /// thread reads it to avoid showing details after the user has left.
        /// </summary>
        protected bool wantToLeave;

        /// <summary>
        /// Stops the timers, logs the controller out behind a please-wait dialog, and then forwards
        /// to the controller's IKioskPreviousHandler if it has one.
        /// </summary>
        public override void HandlePrevious()
        {
            if (!VerifyPrevious())
                return;

            wantToLeave = true;
            DisposeKickMeTimer();
            DisposeProgressTimer();
            progressBar.Visible = false;
            progressLabel.Visible = false;

            PleaseWaitDialogXL pleaseWaitDialog = new PleaseWaitDialogXL();
            pleaseWaitDialog.SetLabelText("Wifi.PleaseWaitShuttingDown");
            pleaseWaitDialog.Show();
            DateTime haveToWait = DateTime.Now;

            // We want to sit on this screen for 2 seconds
            MyController.Logout();
            // ShowLogoutDialog is modal, so time spent on it counts toward the two-second minimum.
            if (MyController.NumberOfClients > 0)
                ShowLogoutDialog();

            if (haveToWait.Ticks != 0)
            {
                DateTime now = DateTime.Now;
                TimeSpan elapsed = now.Subtract(haveToWait);
                double milliseconds = elapsed.TotalMilliseconds;
                // Pads the stay to two seconds, with any remainder of 200 ms or less skipped. For
                // example, a logout taking 1300 ms sleeps 700 ms, one taking 1850 ms leaves 150 ms
                // and skips the sleep, and one over 2000 ms does not sleep.
                if (milliseconds < 2000 && milliseconds > 0)
                {
                    int toWait = (int)(2000 - milliseconds);

                    if (toWait > 200)
                    {
                        System.Threading.Thread.Sleep(toWait);
                    }
                }

            }
            pleaseWaitDialog.Close();
            pleaseWaitDialog.Dispose();

            Microsoft.ApplicationBlocks.UIProcess.IKioskPreviousHandler handler = this.Controller as Microsoft.ApplicationBlocks.UIProcess.IKioskPreviousHandler;
            if (handler != null)
            {
                handler.HandlePrevious();
            }
        }

        /// <summary>
        /// Same shutdown sequence as HandlePrevious. It returns false if verification fails or the
        /// controller lacks IKioskStartOverHandler, and otherwise returns that handler's result.
        /// </summary>
        public override bool HandleStartOver()
        {

            if (!VerifyStartOver())
                return false;
      
            wantToLeave = true;
            DisposeKickMeTimer();
            DisposeProgressTimer();
            progressBar.Visible = false;
            progressLabel.Visible = false;

            PleaseWaitDialogXL pleaseWaitDialog = new PleaseWaitDialogXL();
            pleaseWaitDialog.SetLabelText("Wifi.PleaseWaitShuttingDown");
            pleaseWaitDialog.Show();
            DateTime haveToWait = DateTime.Now;

            // We want to sit on this screen for 2 seconds
            MyController.Logout();
            if (MyController.NumberOfClients > 0)
                ShowLogoutDialog();

            if (haveToWait.Ticks != 0)
            {
                DateTime now = DateTime.Now;
                TimeSpan elapsed = now.Subtract(haveToWait);
                double milliseconds = elapsed.TotalMilliseconds;
                if (milliseconds < 2000 && milliseconds > 0)
                {
                    int toWait = (int)(2000 - milliseconds);

                    if (toWait > 200)
                    {
                        System.Threading.Thread.Sleep(toWait);
                    }
                    
                }

            }
            pleaseWaitDialog.Close();
            pleaseWaitDialog.Dispose();


            Microsoft.ApplicationBlocks.UIProcess.IKioskStartOverHandler handler = this.Controller as Microsoft.ApplicationBlocks.UIProcess.IKioskStartOverHandler;
            if (handler != null)
            {
                return handler.HandleStartOver();
            }
            return false;
        }

        /// <summary>
        /// ShowDialog blocks the calling thread until the user dismisses the alert.
        /// </summary>
        protected void ShowLogoutDialog()
        {
            new KioskMessageWindowXL
            {
                TextColor = Color.White,
                LabelDatabaseKeys = "Common.OK",
                ButtonDatabaseKeys = "Dialog.Button.OK",
                MessageDatabaseKey = "Logout.IPR.Dialog.Message.IPR-WIFI",
                BackgroundDatabaseKey = "Dialog.Background.Alert"
            }.ShowDialog();
        }

        /// <summary>
        /// Shown modeless so activation can continue. The caller owns the returned window and must
        /// close it, which EvenMoreKioskViewActivated does.
        /// </summary>
        protected KioskMessageWindowXL ShowTurningOnWifiDialog()
        {
            KioskMessageWindowXL dialog = new KioskMessageWindowXL()
                {
                    LabelDatabaseKeys = "Common.OK",
                    ButtonDatabaseKeys = "Dialog.Button.OK",
                    MessageDatabaseKey = "Wifi.TurningOn",
                    BackgroundDatabaseKey = "Dialog.Background.Info",
                    ShowSmokeGrid = false
                };

            dialog.Show();
            return dialog;
        }
        #region IKioskViewTransition Members
        public void KioskViewRemoved()
        {
            MyController.LeavingForm();
        }
        #endregion

        /// <summary>
        /// One-shot timer: 500 ms with the wait dialog, 1 ms otherwise. It only defers the deferred
        /// activation steps past the activation call.
        /// </summary>
        private void StartKickMeTimer()
        {
            _kickme = new System.Timers.Timer();
            _kickme.AutoReset = false;
            _kickme.Interval = ShowWaitDialog ? 500 : 1;
            _kickme.Elapsed += new System.Timers.ElapsedEventHandler(_kickme_Elapsed);
            _kickme.Start();
        }

        /// <summary>
        /// Nulling the field is what makes a tick already in flight skip its work in
        /// _kickme_Elapsed.
        /// </summary>
        private void DisposeKickMeTimer()
        {
            if (_kickme != null)
            {
                _kickme.Stop();
                _kickme.Elapsed -= new System.Timers.ElapsedEventHandler(_kickme_Elapsed);
                _kickme.Dispose();
                _kickme = null;
            }
        }
        /// <summary>
        /// Repeating one-second tick that drives _progress_Elapsed until the last stage ends or the
        /// timer is disposed.
        /// </summary>
        private void StartProgressTimer()
        {
            _progress = new System.Timers.Timer();
            _progress.AutoReset = true;
            _progress.Interval = progressInterval;
            _progress.Elapsed += new System.Timers.ElapsedEventHandler(_progress_Elapsed);
            _progress.Start();
        }
        /// <summary>
        /// Called from Dispose, from the leave handlers, from ShowSSIDAndPassword and from the
        /// timer's own handler. The null check makes repeated calls harmless.
        /// </summary>
        private void DisposeProgressTimer()
        {
            if (_progress != null)
            {
                _progress.Stop();
                _progress.Elapsed -= new System.Timers.ElapsedEventHandler(_progress_Elapsed);
                _progress.Dispose();
                _progress = null;
            }
        }
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel action1Label;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel ssidHeaderLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel passwordHeaderLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel password;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel ssidLabel;
        /// <summary>
        /// Hidden on activation, and no code here shows it again.
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel preparingLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox ConnectToWifiImage;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel1;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel progressLabel;
        private System.Windows.Forms.ProgressBar progressBar;

        
    }
}
