/*
 * Runs the kiosk screen for closed-loop printer calibration, where a printed target is scanned and
 * the result is used to calibrate the printer. Pressing the action button shows a progress
 * animation in a hosted WPF element and asks the nested IController to start a scan. The
 * controller reports back through ScanCompleteEvent or ScanErrorEvent. The form subscribes to both
 * for one scan and removes them on every outcome. After a good scan it calls DoCalibration. For a
 * duplex printer, success on side A switches the controller to side B so the user repeats the
 * steps. Otherwise a result dialog is shown. RefreshView pulls the graphic, instruction and button
 * keys from the controller, so the controller's state decides what the screen shows.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.PM.CalibrationInterface;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.Admin.Printers
{
    public class FormClosedLoopCalibration : FormSetupBase, IKioskViewTransition
    {
        private System.ComponentModel.Container components = null;
        private ImageBox imageBox3;
        private TransparentLabel txtInstructionTitle;
        private TransparentLabel txtInstructions;
        private ImageBox imgScanner;
        private BorderPanel borderPanel1;
        /// <summary>
        /// Created in ShowProgressAnimation when it is null, and stopped and dropped in
        /// StopProgressAnimation, so each scan gets a fresh player.
        /// </summary>
        private RpMediaElement mediaElement;
        /// <summary>
        /// Sits at the same location as imgScanner and stays hidden until the progress animation is
        /// shown.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost elementHost;
        private LoggingHelper _log = new LoggingHelper("FormClosedLoopCalibration");

        public FormClosedLoopCalibration(ViewSettings viewSettings)
            : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }


        /// <summary>
        /// With disposing true, this releases designer components and tears down the WPF host
        /// before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                DisposeElementHostControls();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The explicit cast throws InvalidCastException if the assigned controller does not
        /// implement the nested IController interface.
        /// </summary>
        private IController MyController
        {
            get
            {
                return (IController)Controller;
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormClosedLoopCalibration));
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.txtInstructionTitle = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.txtInstructions = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBox3 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imgScanner = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "FormCalibratePrinter.lblTitle";
            this.lblTitle.TextDatabaseKey = "FormCalibratePrinter.lblTitle";
            // 
            // btnSave
            // 
            this.btnSave.Click += new System.EventHandler(this.btnCalibrate_Click);
            // 
            // lblSave
            // 
            this.lblSave.DatabaseKey = "FormCalibratePrinter.lblCalibrate";
            this.lblSave.TextDatabaseKey = "FormCalibratePrinter.lblCalibrate";
            // 
            // btnCancel
            // 
            this.btnCancel.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // txtInstructionTitle
            // 
            this.txtInstructionTitle.DatabaseKey = "FormCalibratePrinter.lblInstructions";
            this.txtInstructionTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.txtInstructionTitle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.txtInstructionTitle.ForeColor = System.Drawing.Color.Black;
            this.txtInstructionTitle.IdentifierForControl = null;
            this.txtInstructionTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtInstructionTitle.Location = new System.Drawing.Point(674, 76);
            this.txtInstructionTitle.Name = "txtInstructionTitle";
            this.txtInstructionTitle.Size = new System.Drawing.Size(331, 24);
            this.txtInstructionTitle.StaticContentControl = true;
            this.txtInstructionTitle.TabIndex = 198;
            this.txtInstructionTitle.Text = "label";
            this.txtInstructionTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtInstructionTitle.TextAlignLocked = false;
            this.txtInstructionTitle.TextColorKey = null;
            this.txtInstructionTitle.TextDatabaseKey = "FormCalibratePrinter.lblInstructions";
            this.txtInstructionTitle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.txtInstructionTitle.TextMargin = 0;
            this.txtInstructionTitle.TextOpacity = ((byte)(255));
            this.txtInstructionTitle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtInstructionTitle.TextUseParentText = true;
            this.txtInstructionTitle.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // txtInstructions
            // 
            this.txtInstructions.DatabaseKey = "PrinterCal.PutOnScanner";
            this.txtInstructions.Font = new System.Drawing.Font("Arial", 10F);
            this.txtInstructions.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.txtInstructions.ForeColor = System.Drawing.Color.Black;
            this.txtInstructions.IdentifierForControl = null;
            this.txtInstructions.Location = new System.Drawing.Point(686, 115);
            this.txtInstructions.Name = "txtInstructions";
            this.txtInstructions.Size = new System.Drawing.Size(306, 310);
            this.txtInstructions.StaticContentControl = true;
            this.txtInstructions.TabIndex = 190;
            this.txtInstructions.Text = "label";
            this.txtInstructions.TextAlignLocked = false;
            this.txtInstructions.TextColorKey = null;
            this.txtInstructions.TextDatabaseKey = "PrinterCal.PutOnScanner";
            this.txtInstructions.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.txtInstructions.TextMargin = 0;
            this.txtInstructions.TextOpacity = ((byte)(255));
            this.txtInstructions.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtInstructions.TextUseParentText = true;
            this.txtInstructions.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBox3
            // 
            this.imageBox3.DatabaseKey = "FormScanFilm.TabBase-long";
            this.imageBox3.Location = new System.Drawing.Point(657, 60);
            this.imageBox3.Name = "imageBox3";
            this.imageBox3.Size = new System.Drawing.Size(367, 690);
            this.imageBox3.TabIndex = 199;
            // 
            // imgScanner
            // 
            this.imgScanner.DatabaseKey = "FormClosedLoopCalibration.Scanner";
            this.imgScanner.Location = new System.Drawing.Point(28, 68);
            this.imgScanner.Name = "imgScanner";
            this.imgScanner.Size = new System.Drawing.Size(611, 608);
            this.imgScanner.TabIndex = 201;
            // 
            // borderPanel1
            // 
            this.borderPanel1.DatabaseKey = "FormScanFilm.InstructionBox";
            this.borderPanel1.Location = new System.Drawing.Point(673, 108);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(333, 317);
            this.borderPanel1.TabIndex = 347;
            // 
            // elementHost
            // 
            this.elementHost.Location = new System.Drawing.Point(28, 68);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(625, 469);
            this.elementHost.TabIndex = 5;
            this.elementHost.Text = "elementHost";
            this.elementHost.Visible = false;
            // 
            // FormClosedLoopCalibration
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.txtInstructions);
            this.Controls.Add(this.borderPanel1);
            this.Controls.Add(this.imgScanner);
            this.Controls.Add(this.txtInstructionTitle);
            this.Controls.Add(this.imageBox3);
            this.Controls.Add(this.elementHost);
            this.Name = "FormClosedLoopCalibration";
            this.Text = "FormClosedLoopCalibration";
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.imageBox3, 0);
            this.Controls.SetChildIndex(this.txtInstructionTitle, 0);
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.imgScanner, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.Controls.SetChildIndex(this.txtInstructions, 0);
            this.Controls.SetChildIndex(this.elementHost, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// A failure in EnteringForm is only logged, so RefreshView still runs and the screen shows
        /// whatever keys the controller returns.
        /// </summary>
        public void KioskViewActivated()
        {
            try
            {
                MyController.EnteringForm();
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while initializing the form for closed loop calibration. {0}", ex.ToString());
            }

            RefreshView();
        }

        private void btnCalibrate_Click(object sender, EventArgs e)
        {
            try
            {
                // Showing the animation first hides both buttons, so the action cannot be pressed
                // again while a scan is running.
                ShowProgressAnimation();

                // Handlers are attached before StartScan, so an event raised during or just after
                // the call still reaches this form.
                MyController.ScanCompleteEvent += new ScanCompleteEventHandler(MyScanCompleteEvent);
                MyController.ScanErrorEvent += new ScanErrorEventHandler(MyScanErrorEvent);
                _log.LogInfo("Start scanning.");

                // On a false return the subscriptions are undone, so a later attempt does not
                // attach a second copy. Removal with a new delegate works because delegates
                // compare equal by target and method.
                if (!MyController.StartScan())
                {
                    MyController.ScanCompleteEvent -= new ScanCompleteEventHandler(MyScanCompleteEvent);
                    MyController.ScanErrorEvent -= new ScanErrorEventHandler(MyScanErrorEvent);
                    _log.LogInfo("Could not start the scan.");

                    StopProgressAnimation();

                    // The failure text gets an empty substitution here. Only calibration errors
                    // put real detail into the message.
                    string strMsg = MediaSupport.Instance.GetTextStringSubst("PrinterCal.Failed", new string[] { "" });
                    KioskMessageBox dlg = GetMessageBox(strMsg);
                    if (dlg != null)
                    {
                        dlg.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                // Covers throws from ShowProgressAnimation or StartScan. It restores the buttons
                // and detaches both handlers so the screen can be retried.
                _log.LogErr("Exception occurred while scanning the calibration target image. {0}", ex.ToString());
                StopProgressAnimation();
                MyController.ScanCompleteEvent -= new ScanCompleteEventHandler(MyScanCompleteEvent);
                MyController.ScanErrorEvent -= new ScanErrorEventHandler(MyScanErrorEvent);
            }
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            MyController.Complete();
        }

        public delegate void ScanCompleteEventHandler();

        private void MyScanCompleteEvent()
        {
            // Scan events may arrive on another thread. BeginInvoke queues this same method on the
            // UI thread and returns at once.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ScanCompleteEventHandler(MyScanCompleteEvent));
                return;
            }

            try
            {
                _log.LogInfo("Scan completed.");
                // Both handlers are removed first, so a duplicate or late event from this scan
                // does nothing.
                MyController.ScanCompleteEvent -= new ScanCompleteEventHandler(MyScanCompleteEvent);
                MyController.ScanErrorEvent -= new ScanErrorEventHandler(MyScanErrorEvent);

                _log.LogInfo("Start calibration.");
                string strError = "";
                if (MyController.DoCalibration(out strError))
                {
                    _log.LogInfo("Calibration completed.");

                    StopProgressAnimation();

                    // A successful side A on a duplex printer moves the controller to side B. The
                    // user then presses the action button again to scan the second side. The early
                    // return skips the dialog, Complete and the trailing refresh, which is already
                    // done here.
                    if (MyController.IsDuplex && (DuplexCalibrationInterfaceObject.PageSide.PAGE_SIDE_A == MyController.DuplexSide))
                    {
                        MyController.DuplexSide = DuplexCalibrationInterfaceObject.PageSide.PAGE_SIDE_B;
                        RefreshView();
                        return;
                    }
                    else
                    {
                        // The success path passes a text key straight in, while the failure paths
                        // pass text already resolved by GetTextStringSubst.
                        KioskMessageBox dlg = GetMessageBox("PrinterCal.Ok");
                        if (dlg != null)
                        {
                            dlg.ShowDialog();
                        }
                        MyController.Complete();
                    }
                }
                else
                {
                    _log.LogInfo("Error occurred when calibrating. - {0}", strError);
                    StopProgressAnimation();

                    // The calibration error string is substituted into the failure text, so the
                    // user sees the cause.
                    string strMsg = MediaSupport.Instance.GetTextStringSubst("PrinterCal.Failed", new string[] { strError });
                    KioskMessageBox dlg = GetMessageBox(strMsg);
                    if (dlg != null)
                    {
                        dlg.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while calibrating the printer. {0}", ex.ToString());
                StopProgressAnimation();
            }

            RefreshView();
        }

        public delegate void ScanErrorEventHandler(string errorMessage);

        /// <summary>
        /// The controller's message goes only to the log. The dialog shows the generic failure text
        /// with an empty substitution.
        /// </summary>
        private void MyScanErrorEvent(string errorMessage)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ScanErrorEventHandler(MyScanErrorEvent),
                    new object[] { errorMessage });
                return;
            }

            try
            {
                MyController.ScanCompleteEvent -= new ScanCompleteEventHandler(MyScanCompleteEvent);
                MyController.ScanErrorEvent -= new ScanErrorEventHandler(MyScanErrorEvent);
                _log.LogInfo("Could not perform the scan. " + errorMessage);

                StopProgressAnimation();

                string strMsg = MediaSupport.Instance.GetTextStringSubst("PrinterCal.Failed", new string[] { "" });
                KioskMessageBox dlg = GetMessageBox(strMsg);
                if (dlg != null)
                {
                    dlg.ShowDialog();
                }

            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while handling a scan error event. {0}", ex.ToString());
            }

            RefreshView();
        }

        /// <summary>
        /// Rebinds three controls to keys from the controller's current state, for example after
        /// DuplexSide changes from A to B.
        /// </summary>
        private void RefreshView()
        {
            imgScanner.DatabaseKey = MyController.GraphicKey;
            txtInstructions.DatabaseKey = MyController.InstructionTextKey;
            lblSave.DatabaseKey = MyController.ActionButtonTextKey;
        }

        private void ShowProgressAnimation()
        {
            try
            {
                // The scanner picture and both button and label pairs are hidden while the
                // animation covers the left area.
                imgScanner.Visible = false;
                btnCancel.Visible = false;
                lblCancel.Visible = false;
                btnSave.Visible = false;
                lblSave.Visible = false;

                if (mediaElement == null)
                {
                    mediaElement = new RpMediaElement();
                }
                mediaElement.FileName = FlashVars.GetMultiMedia(MediaSupport.Instance, "Setup.Progress");
                mediaElement.Width = elementHost.Width;
                mediaElement.Height = elementHost.Height;
                // The player is sized to the host before it becomes the child, so it fills the
                // host area.
                elementHost.Child = (UIElement)mediaElement;

                // The host overlaps imgScanner, so it must be in front to be seen.
                elementHost.BringToFront();
                elementHost.Visible = true;

                // Wait text is the default. Duplex printers get side-specific text, and any side
                // other than A or B keeps the default.
                txtInstructions.TextDatabaseKey = "PrinterCal.PleaseWait";
                if (MyController.IsDuplex)
                {
                    if (DuplexCalibrationInterfaceObject.PageSide.PAGE_SIDE_A == MyController.DuplexSide)
                    {
                        txtInstructions.TextDatabaseKey = "PrinterCal.ScanningSideA";
                    }
                    else if (DuplexCalibrationInterfaceObject.PageSide.PAGE_SIDE_B == MyController.DuplexSide)
                    {
                        txtInstructions.TextDatabaseKey = "PrinterCal.ScanningSideB";
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("An error occurred while starting the animation. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Reverses ShowProgressAnimation: it hides and empties the host, stops the player, and
        /// restores the hidden controls. A second call only re-shows the controls.
        /// </summary>
        private void StopProgressAnimation()
        {
            try
            {
                elementHost.Visible = false;
                elementHost.Child = null;

                if (mediaElement != null)
                {
                    mediaElement.Stop();
                    mediaElement = null;
                }

                imgScanner.Visible = true;
                btnCancel.Visible = true;
                lblCancel.Visible = true;
                btnSave.Visible = true;
                lblSave.Visible = true;
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while stopping the animation. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Returns null if setup throws, which is why every caller checks before ShowDialog.
        /// </summary>
        private KioskMessageBox GetMessageBox(string strMsg)
        {
            KioskMessageBox dlg = null;

            try
            {
                dlg = new KioskMessageBox();
                dlg.TextColor = System.Drawing.Color.FromArgb(72, 72, 72);
                dlg.LabelDatabaseKeys = "Dialog.Button.OK";
                dlg.ButtonDatabaseKeys = "Dialog.Button.OK";

                dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                // Receives either a text key or already substituted text, depending on the caller.
                dlg.MessageDatabaseKey = strMsg;
                dlg.TopMost = true;
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while setting up a message box. {0}", ex.ToString());
            }

            return dlg;
        }

        /// <summary>
        /// Builds a delegate bound to the host's method by name and removes it from the child's
        /// SizeChanged, then detaches the child, disposes the host and clears the field. If
        /// CreateDelegate cannot bind the name, it throws. The catch then logs only the message,
        /// and the rest of the teardown is skipped.
        /// </summary>
        private void DisposeElementHostControls()
        {
            try
            {
                if (this.elementHost != null)
                {
                    FrameworkElement elementHostFrameworkEl = elementHost.Child as FrameworkElement;
                    if (elementHostFrameworkEl != null)
                    {
                        SizeChangedEventHandler elementHostFrameworkElSizeChanged =
                            (SizeChangedEventHandler)Delegate.CreateDelegate(typeof(SizeChangedEventHandler), elementHost, "childFrameworkElement_SizeChanged");

                        elementHostFrameworkEl.SizeChanged -= elementHostFrameworkElSizeChanged;
                    }

                    elementHost.Child = null;
                    elementHost.Dispose();
                    elementHost.Parent = null;
                    elementHost = null;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
            }
        }

        /// <summary>
        /// The form drives the calibration only through this contract. Its events must be raised
        /// once per started scan for the handlers to detach.
        /// </summary>
        public interface IController
        {
            void EnteringForm();

            bool StartScan();

            bool DoCalibration(out string strError);

            void Complete();

            void SetPatchNumber(int patchNumber, DuplexCalibrationInterfaceObject.PageSide pageSide);

            bool IsDuplex
            {
                get;
            }

            /// <summary>
            /// The form reads this to choose instruction text and writes it to move from side A to
            /// side B.
            /// </summary>
            DuplexCalibrationInterfaceObject.PageSide DuplexSide
            {
                set;
                get;
            }

            string InstructionTextKey
            {
                get;
            }

            string GraphicKey
            {
                get;
            }

            string ActionButtonTextKey
            {
                get;
            }

            //These events are raised when the scan completes or fails.
            event ScanCompleteEventHandler ScanCompleteEvent;
            event ScanErrorEventHandler ScanErrorEvent;
        }
    }

}
