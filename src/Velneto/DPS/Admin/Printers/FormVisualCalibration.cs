/*
 * Runs a printer's visual calibration screen. When the kiosk view activates, a keypad dialog asks
 * for a patch number for each page side, and each number is passed to the controller. A progress
 * animation, hosted as a WPF element inside an ElementHost, plays while the controller calibrates
 * on a separate thread. That thread hands its result back to the UI thread through
 * FinishCalibration, which stops the animation and shows a success or failure box. On failure,
 * Retry reruns the worker; other outcomes end with the controller's Complete.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Views.SelectionViews;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.CalibrationInterface;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.PM.CalibrationValue;

using static Velneto.DPS.Admin.Printers.FormClosedLoopCalibration;
using System.Windows;
using System.Windows.Controls;

namespace Velneto.DPS.Admin.Printers
{
	/// <summary>
	/// Summary description for FormVisualCalibration.
	/// </summary>
	public class FormVisualCalibration : FormSetupBase , IKioskViewTransition
	{
		private Velneto.RetailPlatform.Logging.LoggingHelper _log = new Velneto.RetailPlatform.Logging.LoggingHelper("FormVisualCalibration");
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox3;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel txtInstructionTitle;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel txtInstructions;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel borderPanel1;

        /// <summary>
        /// Created lazily by ShowProgressAnimation and set to null by StopProgressAnimation, so a
        /// show that follows a stop builds a new element.
        /// </summary>
        private Velneto.RetailPlatform.Gui.WPF.RpMediaElement mediaElement;
        /// <summary>
        /// Starts hidden and is shown only while calibration runs; DisposeElementHostControls sets
        /// it to null.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost elementHost;

		/// <summary>
		/// The initial constructor for UI forms.
		/// </summary>
		public FormVisualCalibration( ViewSettings viewSettings ) : 
            base( viewSettings )
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing)
            {
                if (components != null) {
                    components.Dispose();
                }
                // Runs only on the managed disposal path, after the designer components are
                // released.
                DisposeElementHostControls();
            }
			base.Dispose( disposing );
		}
        #region Hide Controller
        private IController MyController
        {
            // Explicit cast, so a controller that does not implement IController throws
            // InvalidCastException here.
            get { return (IController)this.Controller; }
        }
        #endregion
        #region Form Designer generated code

        /// <summary>
        /// This method is required for supporting the designer.
        /// The content is generated under the designer, don't change it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormVisualCalibration));
            this.txtInstructionTitle = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.txtInstructions = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBox3 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "FormCalibratePrinter.lblTitle";
            this.lblTitle.TextDatabaseKey = "FormCalibratePrinter.lblTitle";
            // 
            // lblSave
            // 
            this.lblSave.DatabaseKey = "FormCalibratePrinter.lblCalibrate";
            this.lblSave.TextDatabaseKey = "FormCalibratePrinter.lblCalibrate";
            // 
            // txtInstructionTitle
            // 
            this.txtInstructionTitle.DatabaseKey = "FormCalibratePrinter.lblInstructions";
            this.txtInstructionTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.txtInstructionTitle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TransactionInstructionalText;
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
            this.txtInstructionTitle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TransactionInstructionalText;
            this.txtInstructionTitle.TextMargin = 0;
            this.txtInstructionTitle.TextOpacity = 255;
            this.txtInstructionTitle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtInstructionTitle.TextUseParentText = true;
            this.txtInstructionTitle.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // txtInstructions
            // 
            this.txtInstructions.DatabaseKey = "PrinterCal.PleaseWait";
            this.txtInstructions.Font = new System.Drawing.Font("Arial", 10F);
            this.txtInstructions.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TransactionInstructionalText;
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
            this.txtInstructions.TextDatabaseKey = "PrinterCal.PleaseWait";
            this.txtInstructions.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TransactionInstructionalText;
            this.txtInstructions.TextMargin = 0;
            this.txtInstructions.TextOpacity = 255;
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
            // elementHost
            // 
            this.elementHost.Location = new System.Drawing.Point(28, 68);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(625, 469);
            this.elementHost.TabIndex = 1;
            this.elementHost.Text = "elementHost";
            this.elementHost.Visible = false;
            // 
            // borderPanel1
            // 
            this.borderPanel1.DatabaseKey = "FormScanFilm.InstructionBox";
            this.borderPanel1.Location = new System.Drawing.Point(673, 108);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(333, 317);
            this.borderPanel1.TabIndex = 348;
            // 
            // FormVisualCalibration
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.txtInstructions);
            this.Controls.Add(this.borderPanel1);
            this.Controls.Add(this.elementHost);
            this.Controls.Add(this.txtInstructionTitle);
            this.Controls.Add(this.imageBox3);
            this.Name = "FormVisualCalibration";
            this.Text = "FormVisualCalibration";
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.imageBox3, 0);
            this.Controls.SetChildIndex(this.txtInstructionTitle, 0);
            this.Controls.SetChildIndex(this.elementHost, 0);
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.Controls.SetChildIndex(this.txtInstructions, 0);
            this.ResumeLayout(false);

        }
		#endregion

        #region IKioskViewTransition Members

        public void KioskViewActivated()
        {
            try
            {
                // The controller is notified before any patch number is requested.
                MyController.EnteringForm();

                // Duplex asks for side A and then side B; a false from either ends activation
                // without starting calibration, and a cancelled prompt has already called
                // Complete.
                if (MyController.IsDuplex)
                {
                   if (!GetPatchNumber(DuplexCalibrationInterfaceObject.PageSide.SideA))
                        return;
                   if (!GetPatchNumber(DuplexCalibrationInterfaceObject.PageSide.SideB))
                        return;
                }
                else
                {
                    if (!GetPatchNumber(DuplexCalibrationInterfaceObject.PageSide.SideSingle))
                        return;
                }
                // The animation is set up on the UI thread before the worker starts, so the wait
                // is visible while calibration runs.
                ShowProgressAnimation();
                // A plain foreground thread, since IsBackground keeps its default of false, so it
                // keeps the process alive until DoCalibration returns.
                Thread doCalThread = new Thread(new ThreadStart(DoCalibration));
                doCalThread.Start();
            }
            catch (Exception ex)
            {
                // Failures here are only logged; no calibration starts and the controller is not
                // completed.
                _log.LogErr("Exception occurred while setting up the form for visual calibration. {0}", ex.ToString());
            }
        }
        #endregion

        #region [private] Form Methods

        private bool GetPatchNumber(DuplexCalibrationInterfaceObject.PageSide pageSide)
        {
            try
            {
                KeypadVisualCalibration enterPatchNumber = new KeypadVisualCalibration();
                // TopMost keeps the modal keypad above the full-screen kiosk form.
                enterPatchNumber.TopMost = true;
                enterPatchNumber.PageSide = pageSide;
                // Any result other than OK counts as a cancel and completes the controller.
                if (enterPatchNumber.ShowDialog() != DialogResult.OK)
                {
                    _log.LogInfo("Patch number input canceled by user.");
                    MyController.Complete();
                    return false;
                }
                // Each side's number is stored before the next side is prompted.
                MyController.SetPatchNumber( enterPatchNumber.PatchNumber, pageSide);
                return true;
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while getting the patch number input  for page side {0}. {1}", pageSide, ex.ToString());
            }
            // Reached only after an exception; unlike a cancel, the controller is not completed
            // here.
            return false;
        }

        private void ShowProgressAnimation()
        {
            try
            {
                // An element that already exists is reused rather than rebuilt.
                if (mediaElement == null)
                {
                    mediaElement = new Velneto.RetailPlatform.Gui.WPF.RpMediaElement();
                    // Sized to the host's current size, which the designer sets to 625 by 469.
                    mediaElement.Height = elementHost.Height;
                    mediaElement.Width = elementHost.Width;
                }
                // The media file is looked up from the "Setup.Progress" key on every show.
                mediaElement.FileName = Velneto.PM.AppObjects.FlashVars.GetMultiMedia(MediaSupport.Instance, "Setup.Progress");
                this.elementHost.Child = mediaElement;
                this.elementHost.Visible = true;
                this.elementHost.BringToFront();
                // Resets the instructions text, which matters when a retry restarts the animation.
                this.txtInstructions.TextDatabaseKey = "PrinterCal.PleaseWait";
            }
            catch (Exception ex)
            {
                _log.LogErr("An error occurred while starting the animation. {0}", ex.ToString());
            }
            return;
        }

        private void StopProgressAnimation()
        {
            try
            {
                this.elementHost.Visible = false;
                // The child is detached from the host before the media element is stopped and
                // dropped.
                this.elementHost.Child = null;
                if (mediaElement != null)
                {
                    mediaElement.Stop();
                    mediaElement = null;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while stopping the animation. {0}", ex.ToString());
            }
            return;
        }
        /// <summary>
        /// Runs on the worker thread, so it touches no controls and hands its outcome to
        /// FinishCalibration.
        /// </summary>
        private void DoCalibration()
        {
            bool errorOccurred = false;
            // Starts empty and is filled by the controller's out parameter; it is shown in the
            // failure message.
            string errorCode = "";
            try
            {
                _log.LogInfo("Starting calibration on a new thread.");
                // Failure means either a false return or an exception, and both paths reach
                // FinishCalibration.
                if (!MyController.DoCalibration(out errorCode))
                {
                    _log.LogInfo("Error occurred when calibrating. - {0}", errorCode);
                    errorOccurred = true;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while calibrating the printer. {0}", ex.ToString());
                errorOccurred = true;
            }
            FinishCalibration(errorOccurred,errorCode);
        }

        /// <summary>
        /// Signature matches FinishCalibration so the method can re-post itself through
        /// BeginInvoke.
        /// </summary>
        delegate void FinishDelegate(bool bCalibrationFailed, string errorCode );
        private void FinishCalibration(bool bCalibrationFailed, string errorCode )
        {
            // Called from the worker, this posts the same call to the UI thread without waiting
            // and returns; the posted call then runs the body below.
            if (InvokeRequired)
            {
                this.BeginInvoke(new FinishDelegate(FinishCalibration), new object[] { bCalibrationFailed, errorCode });
                return;
            }
            try
            {
                _log.LogInfo("Calibration completed.");
                StopProgressAnimation();
                KioskMessageBox msgBox = new KioskMessageBox();
                // Text colour for the message box, given as RGB 72, 72, 72.
                msgBox.TextColor = Color.FromArgb(72, 72, 72);
                msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                msgBox.TopMost = true;
                if (!bCalibrationFailed)
                {
                    msgBox.LabelDatabaseKeys = "Dialog.Button.OK";
                    msgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                    msgBox.MessageDatabaseKey = "PrinterCal.Ok";
                    msgBox.ShowDialog();
                }
                else
                {
                    // The controller's error code is substituted into the localized failure
                    // template.
                    string messageText = MediaSupport.Instance.GetTextStringSubst("FormVisualCalibration.CalibrationFailed", new string[] { errorCode });

                    msgBox.LabelDatabaseKeys = "Common.Cancel,Common.Retry";
                    msgBox.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Retry";
                    msgBox.MessageText = messageText;
                    msgBox.ShowDialog();
                    // A value of 1 restarts calibration with the patch numbers already stored; any
                    // other value falls through to Complete.
                    if (msgBox.ButtonPressed == 1)
                    {
                        ShowProgressAnimation();
                        Thread doCalThread = new Thread(new ThreadStart(DoCalibration));
                        doCalThread.Start();
                        // Returning here skips Complete, so the controller stays open for the
                        // rerun.
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while completing the printer calibration. {0}", ex.ToString());
            }
            // Reached after success, after Cancel on failure, or after a caught exception.
            MyController.Complete();
            return;
        }

        private void DisposeElementHostControls()
        {
            try
            {
                if (elementHost != null)
                {
                    if (elementHost.Child is System.Windows.FrameworkElement childFrameworkElement)
                    {
                        // Binds a delegate to elementHost for its method named
                        // childFrameworkElement_SizeChanged and removes it from the child's
                        // SizeChanged event before the child is detached.
                        var handler = (System.Windows.SizeChangedEventHandler)
                            Delegate.CreateDelegate(typeof(System.Windows.SizeChangedEventHandler), elementHost, "childFrameworkElement_SizeChanged");
                        childFrameworkElement.SizeChanged -= handler;
                    }

                    elementHost.Child = null;
                    // Order: child detached, host disposed, removed from its parent, then the
                    // field is set to null so later calls skip this block.
                    elementHost.Dispose();
                    elementHost.Parent = null;
                    elementHost = null;
                }
            }
            catch (Exception disposeHostCtrlEx)
            {
                // Only the exception message is logged, not the stack trace.
                _log.LogErr("Error disposing ElementHost and associated controls: " + disposeHostCtrlEx.Message);
            }
        }
        #endregion

    }
}
