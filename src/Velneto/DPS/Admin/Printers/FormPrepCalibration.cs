/*
 * Runs the kiosk screen that prepares an instrumented printer calibration. It tracks progress in a
 * few private flags, and DecideWhatToDo redraws the screen from them: a fatal error, a prompt to
 * connect the Xrite device, a prompt to calibrate it, a LUT choice, or a waiting animation.
 * KioskViewActivated resets the flags and may hand off to the controller at once. Each Save press
 * moves one stage forward. The last stage starts CalibrateXrite with a timeout timer, and either
 * the completion event or the timeout re-enters DecideWhatToDo. Every path forward goes through
 * the controller's Continue or CancelCalibration.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.Admin.Printers
{
    /// <summary>
    /// Entered through KioskViewActivated from IKioskViewTransition; the Save and Cancel handlers
    /// override those of FormSetupBase.
    /// </summary>
    public class FormPrepCalibration : FormSetupBase, IKioskViewTransition
    {
        private LoggingHelper _log = new LoggingHelper("FormPrepCalibration");

        /// <summary>
        /// When true, DecideWhatToDo shows the connect-device prompt ahead of every other stage
        /// except a fatal error. It is set when a device exists but is not found, and again after
        /// the retry delay.
        /// </summary>
        private bool _bPromptForXrite = false;
        /// <summary>
        /// Picks the retry wording of the connect prompt; it is set once the user has asked to poll
        /// for the device again.
        /// </summary>
        private bool _bRetryXriteConnection = false;
        /// <summary>
        /// While false, the calibrate-device prompt is shown. A Save press from that prompt sets
        /// it, which lets the LUT prompt or the final calibration stage run.
        /// </summary>
        private bool _bXriteReady = false;
        /// <summary>
        /// Picks the retry wording of the calibrate prompt after a failed or timed-out calibration.
        /// </summary>
        private bool _bXriteReadyRetry = false;
        /// <summary>
        /// True unless the calibration type is closed_loop; cleared once the LUT choice has been
        /// stored on the controller.
        /// </summary>
        private bool _bPromptForLUT = true;

        /// <summary>
        /// Created lazily by ShowAnimation and set back to null by StopAnimation, so every
        /// animation run gets a fresh element.
        /// </summary>
        private Velneto.RetailPlatform.Gui.WPF.RpMediaElement mediaElement;
        private System.Windows.Forms.Integration.ElementHost elementHost;
        /// <summary>
        /// A new timer is built for each reconnect attempt and stops itself on its first tick, so
        /// it acts as a one-shot delay.
        /// </summary>
        private System.Windows.Forms.Timer _timerDelay;
        /// <summary>
        /// Built in the final branch of DecideWhatToDo and stopped by either the completion handler
        /// or its own tick.
        /// </summary>
        private System.Windows.Forms.Timer _timerTimeout;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox3;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel txtInstructionTitle;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel txtInstructions;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblOption2;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblOption1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnOption2;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnOption1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imgXrite;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel borderPanel1;

        #region Framework
        /// <summary>
        /// Check the controller (typed)
        /// </summary>
        private FormInstrumentedCalibration.IController MyController
        {
            get
            {
                // An explicit cast, so a controller of any other type throws InvalidCastException
                // here.
                return (FormInstrumentedCalibration.IController)Controller;
            }
        }

        /// <summary>
        /// Only builds the controls; the flags and visibility are set each time the view is
        /// activated.
        /// </summary>
        public FormPrepCalibration( ViewSettings viewSettings )
            : base( viewSettings )
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Restores the default screen on every entry, then either leaves through Continue(false)
        /// or lets DecideWhatToDo pick the first stage.
        /// </summary>
        public void KioskViewActivated()
        {
            try
            {
                // Get out of "initializing" mode if we had to back out with an error.
                _bXriteReady = false;
                _bRetryXriteConnection = false;
                _bXriteReadyRetry = false;

                // Tell the controller we entered the form
                MyController.EnteringForm();
                // Marks that no calibration is running yet on this entry.
                MyController.CalibrationStarted = false;

                lblOption1.Visible = true;
                btnOption1.Visible = true;
                lblOption2.Visible = true;
                btnOption2.Visible = true;
                btnSave.Visible = true;
                lblSave.Visible = true;
                btnCancel.Visible = true;
                lblCancel.Visible = true;

                // Save reads Continue on every stage except the fatal-error stage, which changes
                // it to Done.
                lblSave.DatabaseKey = "Common.Continue";
                // Option 1 starts selected, so pressing Save without touching the options accepts
                // the first choice.
                btnOption1.Checked = true;
                btnOption2.Checked = false;
                imgXrite.Visible = false;
                this.elementHost.Visible = false;
                
                // Check the printer type
                if (!(PrinterSetupSettings.Instance.PrinterName.Equals("7000")
                        || PrinterSetupSettings.Instance.PrinterName.Equals("7010")
                        || PrinterSetupSettings.Instance.PrinterName.Equals("7015")
                        || PrinterSetupSettings.Instance.PrinterName.Equals("8800")
                        || PrinterSetupSettings.Instance.PrinterName.Equals("8810")
                        || PrinterSetupSettings.Instance.PrinterName.Equals("6800")))
                {
                    // The name must equal one of the listed strings exactly. For example, "7010"
                    // goes on to the device checks, while "7020" or "7010 " leaves here with
                    // Continue(false).
                    MyController.Continue(false);
                    return;
                }

                // If we don't have an Xrite device, we go straight to the manufacturing process regardless of user opinion.
                if (!MyController.SpectrophotometerExists)
                {
                    // Without a device there is nothing to prompt for, so the form hands off
                    // immediately.
                    MyController.Continue(false);
                    return;
                }
                else if (!MyController.SpectrophotometerFound)
                {
                    // The device is configured but not detected, so the connect prompt is shown
                    // first.
                    _bPromptForXrite = true;
                }

                // For example, closed_loop skips the LUT prompt and forces UseCurrentLut to false,
                // and any other type asks the user.
                _bPromptForLUT = (PrinterSetupSettings.Instance.PrinterCalibrationType != CalibrationTypeValue.closed_loop);
                if (!_bPromptForLUT)
                {
                    MyController.UseCurrentLut = false;
                }

                DecideWhatToDo();
            }
            catch (System.Exception ex)
            {
                // A failure here is only logged and the screen stays in whatever state it had
                // reached.
                _log.LogErr("Exception occurred while initializing the form for calibration. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Moves forward by exactly one stage per press, chosen from the flags in the same priority
        /// order that DecideWhatToDo uses, then redraws.
        /// </summary>
        protected override void btnSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Runs first so the animation is gone before any branch; it also makes Save
                // visible again.
                StopAnimation();

                // If we are in XriteStatus polling or LUT id mode...
                if (_bPromptForXrite)
                {
                    // Option 2 is labelled UseOther on this prompt, so choosing it skips
                    // instrumented calibration.
                    if (btnOption2.Checked)
                    {
                        // Back out...
                        MyController.Continue(false);
                        return;
                    }
                    else if (MyController.SpectrophotometerFound)
                    {
                        // Clear _bPromptForXrite so we move to the next stage.
                        _bPromptForXrite = false;
                        // Resets the selection so the LUT prompt later starts with option 1
                        // (current LUT) selected.
                        btnOption1.Checked = true;
                        btnOption2.Checked = false;
                    }
                    else
                    {
                        // Go back to Xrite polling...
                        _bRetryXriteConnection = true;
                        // Hides every control while the animation plays, which stops the user from
                        // pressing anything during the 5-second wait.
                        this.imgXrite.Visible = false;
                        this.lblOption1.Visible = false;
                        this.btnOption1.Visible = false;
                        this.lblOption2.Visible = false;
                        this.btnOption2.Visible = false;
                        this.btnSave.Visible = false;
                        this.lblSave.Visible = false;
                        this.btnCancel.Visible = false;
                        this.lblCancel.Visible = false;
                        ShowAnimation();

                        // Interval is in milliseconds: 5000 gives a 5-second pause before the
                        // connect prompt is shown again with its retry wording.
                        _timerDelay = new System.Windows.Forms.Timer();
                        _timerDelay.Interval = 5000;
                        _timerDelay.Tick += new EventHandler(OnDelayTimerTick);
                        _timerDelay.Start(); // calls OnDelayTimerTick
                        return;
                    }
                }
                else if (!_bXriteReady)
                {
                    // Back from the Xrite calibration run...set the ready bit.
                    _bXriteReady = true;
                }
                // Get the LUT choice if we're doing that...
                else if (_bPromptForLUT && _bXriteReady)
                {
                    // Option 1 is labelled CurrentLUT on this prompt, so a checked option 1 means
                    // keep the current LUT.
                    MyController.UseCurrentLut = btnOption1.Checked;
                    _bPromptForLUT = false;
                }

                // Runs after every branch that does not return, so the screen always reflects the
                // updated flags.
                DecideWhatToDo();
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while handling the main action button event. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Cancelling is left entirely to the controller; the form changes no flags of its own.
        /// </summary>
        protected override void btnCancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                MyController.CancelCalibration();
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while cancelling the calibration operation. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// The two toggle buttons behave as a radio pair, so exactly one is checked after any
        /// click.
        /// </summary>
        private void btnOption1_Click( object sender, EventArgs e )
        {
            btnOption1.Checked = true;
            btnOption2.Checked = false;
        }

        private void btnOption2_Click( object sender, EventArgs e )
        {
            btnOption2.Checked = true;
            btnOption1.Checked = false;
        }

        /// <summary>
        /// Handles the controller's completion event. If it arrives off the UI thread, BeginInvoke
        /// re-posts the same method to the UI thread, where the else branch does the work.
        /// </summary>
        public void OnInitXriteComplete( FormInstrumentedCalibration.CalibrationResult result )
        {
            if ( InvokeRequired )
            {
                BeginInvoke( new FormInstrumentedCalibration.InitXriteEventHandler( OnInitXriteComplete ), new object[] { result } );
            }
            else
            {
                try
                {
                    // Unsubscribes first, because the final branch of DecideWhatToDo subscribes
                    // again on every attempt. Removal through a new delegate works because
                    // delegates compare by target and method.
                    MyController.OnInitXriteComplete -= new FormInstrumentedCalibration.InitXriteEventHandler( this.OnInitXriteComplete );
                    StopAnimation();
                    // Stops the timeout so it cannot fire after a result has already arrived.
                    _timerTimeout.Stop();

                    switch ( result )
                    {
                        case FormInstrumentedCalibration.CalibrationResult.operationCompleted:
                            // On success, control passes to the controller and the return skips
                            // the redraw below.
                            MyController.Continue( true );
                            return;

                        case FormInstrumentedCalibration.CalibrationResult.operationFailed:
                        // Any result other than operationCompleted counts as a failure.
                        default:
                            _bXriteReady = false;
                            _bXriteReadyRetry = true;
                            break;
                    }
                }
                catch ( Exception ex )
                {
                    _log.LogErr( "Exception occurred while handling a download event. {0}", ex.ToString() );
                }

                // After a failure _bXriteReady is false, so this shows the retry calibrate prompt,
                // unless the controller reports a fatal error.
                DecideWhatToDo();
            }
        }

        /// <summary>
        /// Stops the timer on its first tick, so the delay fires once per retry.
        /// </summary>
        private void OnDelayTimerTick(Object myObject, EventArgs myEventArgs )
        {
            try
            {
                _timerDelay.Stop();

                // With _bRetryXriteConnection still true, the redraw shows the RetryPromptUseXrite
                // text and the option buttons again.
                _bPromptForXrite = true;
                DecideWhatToDo();
            }
            catch ( Exception ex )
            {
                _log.LogErr( "Exception occurred while handling a timer event. {0}", ex.ToString() );
            }
        }

        /// <summary>
        /// Treats a run that has not reported back within the configured time as a failure.
        /// </summary>
        private void OnTimeoutTimerTick(Object myObject, EventArgs myEventArgs )
        {
            try
            {
                // Detach the handler...
                MyController.OnInitXriteComplete -= new FormInstrumentedCalibration.InitXriteEventHandler( this.OnInitXriteComplete );
                StopAnimation();
                _timerTimeout.Stop();

                // Tells the controller the run timed out before the form drops back to the
                // calibrate prompt.
                MyController.CalibrationTimedOut();

                _bXriteReady = false;
                _bXriteReadyRetry = true;
                DecideWhatToDo();
            }
            catch ( Exception ex )
            {
                _log.LogErr( "Exception occurred while handling a timer event. {0}", ex.ToString() );
            }
        }

        /// <summary>
        /// Derives the whole screen from the flags and the controller's state, checking them in a
        /// fixed order: fatal error, connect prompt, calibrate prompt, LUT prompt, then start
        /// calibration. Each branch sets the visibility of every control it relies on.
        /// </summary>
        private void DecideWhatToDo()
        {
            try
            {
                // A fatal error overrides all stages and leaves only Cancel visible. Save is
                // relabelled Done but also hidden.
                if ( MyController.FatalError )
                {
                    txtInstructions.DatabaseKey = MyController.ErrorTextKey;
                    lblSave.DatabaseKey = "Common.Done";
                    imgXrite.Visible = false;
                    this.elementHost.Visible = false;
                    lblOption1.Visible = false;
                    btnOption1.Visible = false;
                    lblOption2.Visible = false;
                    btnOption2.Visible = false;
                    btnCancel.Visible = true;
                    lblCancel.Visible = true;

                    btnSave.Visible = false;
                    lblSave.Visible = false;
                }
                else if ( _bPromptForXrite )
                {
                    // The wording depends on whether this is a reconnect attempt.
                    txtInstructions.DatabaseKey = _bRetryXriteConnection ? "FormPrepCalibration.RetryPromptUseXrite" : "FormPrepCalibration.PromptUseXrite";
                    imgXrite.DatabaseKey = "FormPrepCalibration.ConnectXrite";
                    imgXrite.Visible = true;
                    this.elementHost.Visible = false;
                    lblOption1.DatabaseKey = "FormPrepCalibration.UseXrite";
                    lblOption2.DatabaseKey = "FormPrepCalibration.UseOther";
                    lblOption1.Visible = true;
                    btnOption1.Visible = true;
                    lblOption2.Visible = true;
                    btnOption2.Visible = true;
                    btnCancel.Visible = true;
                    lblCancel.Visible = true;
                    btnSave.Visible = true;
                    lblSave.Visible = true;
                }
                else if ( !_bXriteReady )
                {
                    // The wording depends on whether an earlier calibration run failed or timed
                    // out.
                    txtInstructions.DatabaseKey = _bXriteReadyRetry ? "FormPrepCalibration.PromptRetryCalibrateXrite" : "FormPrepCalibration.PromptCalibrateXrite";
                    imgXrite.DatabaseKey = "FormPrepCalibration.CalibrateXrite";
                    imgXrite.Visible = true;
                    this.elementHost.Visible = false;
                    lblOption1.Visible = false;
                    btnOption1.Visible = false;
                    lblOption2.Visible = false;
                    btnOption2.Visible = false;
                    btnCancel.Visible = true;
                    lblCancel.Visible = true;
                    btnSave.Visible = true;
                    lblSave.Visible = true;
                }
                else if ( _bPromptForLUT )
                {
                    // The option labels are swapped to the LUT choices here; btnSave_Click reads
                    // btnOption1 as "use current LUT".
                    txtInstructions.DatabaseKey = "FormPrepCalibration.SelectLUT";
                    imgXrite.Visible = false;
                    this.elementHost.Visible = false;
                    lblOption1.DatabaseKey = "FormPrepCalibration.CurrentLUT";
                    lblOption2.DatabaseKey = "FormPrepCalibration.FactoryLUT";
                    lblOption1.Visible = true;
                    btnOption1.Visible = true;
                    lblOption2.Visible = true;
                    btnOption2.Visible = true;
                    btnCancel.Visible = true;
                    lblCancel.Visible = true;
                    btnSave.Visible = true;
                    lblSave.Visible = true;
                }
                else
                {
                    // The final stage hides all controls and starts the device calibration,
                    // waiting on either its completion event or the timeout.
                    txtInstructions.DatabaseKey = "FormPrepCalibration.PleaseWaitInitializing";
                    imgXrite.Visible = false;
                    lblOption1.Visible = false;
                    btnOption1.Visible = false;
                    lblOption2.Visible = false;
                    btnOption2.Visible = false;
                    btnSave.Visible = false;
                    lblSave.Visible = false;
                    btnCancel.Visible = false;
                    lblCancel.Visible = false;

                    ShowAnimation();

                    try
                    {
                        // Setup a configurable time out, after that we consider the cal to have
                        // failed!

                        int secondsToWaitBeforeTimeout = Cfg.GetInt("CalibrationPrivate", "PrintTargetTimeoutSeconds", 120);
                        _timerTimeout = new System.Windows.Forms.Timer();
                        // The configured value is in seconds and the timer needs milliseconds. For
                        // example, the default of 120 gives an interval of 120000 ms.
                        _timerTimeout.Interval = 1000 * secondsToWaitBeforeTimeout;
                        _timerTimeout.Tick += new EventHandler(OnTimeoutTimerTick);
                        _timerTimeout.Start(); // calls OnTimeoutTimerTick
                    }
                    catch ( Exception ex )
                    {
                        _log.LogErr( "An error occurred while setting up the timer. {0}", ex.ToString() );
                    }

                    // Subscribes before calling CalibrateXrite, so a completion raised during that
                    // call still reaches the handler.
                    MyController.OnInitXriteComplete += new FormInstrumentedCalibration.InitXriteEventHandler( this.OnInitXriteComplete );
                    MyController.CalibrateXrite();
                }
            }
            catch ( Exception ex )
            {
                _log.LogErr( "Exception occurred while determining what to do. {0}", ex.ToString() );
            }
        }

        /// <summary>
        /// Plays the "Setup.Progress" media inside the WPF host over the left panel.
        /// </summary>
        private void ShowAnimation()
        {
            try
            {
                // Instantiate a media element the xaml element host requires...
                if (mediaElement == null)
                {
                    mediaElement = new RpMediaElement();
                    // The size is copied from the host only when the element is created.
                    mediaElement.Height = this.elementHost.Height;
                    mediaElement.Width = this.elementHost.Width;
                }
                mediaElement.FileName = FlashVars.GetMultiMedia(MediaSupport.Instance, "Setup.Progress");
                this.elementHost.Child = mediaElement;
                this.elementHost.Visible = true;
                // The host shares its top-left corner with imgXrite, so bringing it to the front
                // keeps the animation on top.
                this.elementHost.BringToFront();
            }
            catch ( Exception ex )
            {
                _log.LogErr( "An error occurred while starting the animation. {0}", ex.ToString() );
            }
        }

        /// <summary>
        /// Besides stopping playback, this always shows Save again, so callers that need Save
        /// hidden must hide it afterwards.
        /// </summary>
        private void StopAnimation()
        {
            try
            {
                if ( mediaElement != null )
                {
                    mediaElement.Stop();
                    mediaElement = null;
                }

                this.elementHost.Child = null;
                this.elementHost.Visible = false;
                btnSave.Visible = true;
                lblSave.Visible = true;
            }
            catch ( Exception ex )
            {
                _log.LogErr( "Exception occurred while stopping the animation. {0}", ex.ToString() );
            }
        }

        /// <summary>
        /// Detaches and disposes the WPF host when the form is disposed; any error is logged rather
        /// than thrown.
        /// </summary>
        private void DisposeElementHostControls()
        {
            try
            {
                // Dispose the wpf control
                if (this.elementHost != null)
                {
                    // Remove handlers from elementHost.Child, to get around what may be a defect in the
                    // wpf control used, such that events are returned even after Dispose is called...
                    System.Windows.FrameworkElement fe = this.elementHost.Child as System.Windows.FrameworkElement;
                    if (fe != null)
                    {
                        // Builds a delegate bound to the host's own method of that name, so the
                        // removal below matches the handler the host attached. A failed lookup
                        // throws and ends in the catch below.
                        System.Windows.SizeChangedEventHandler sizeChangedHandler = 
                            (System.Windows.SizeChangedEventHandler)Delegate.CreateDelegate(typeof(System.Windows.SizeChangedEventHandler), this.elementHost, "childFrameworkElement_SizeChanged");
                        fe.SizeChanged -= sizeChangedHandler;
                    }
                    this.elementHost.Child = null;

                    // The observed case of this failing involved modal dialogs used over-
                    // over again (not one and done)...where the next time the dialog is
                    // opened, an exception is generated for a key name not found when
                    // outside of a resource context...suppressing the exception gets us
                    // out of trouble.
                    this.elementHost.Dispose();

                    // Detaching from the parent and nulling the field stops later code on this
                    // form from reaching the disposed host.
                    this.elementHost.Parent = null;
                    this.elementHost = null;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed cleanup runs only when disposing is true; the base class is disposed in both
            // cases.
            if ( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }

                // Runs after the designer components are disposed and before the base form is
                // disposed.
                DisposeElementHostControls();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.imageBox3 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.txtInstructionTitle = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.txtInstructions = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblOption2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblOption1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnOption2 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.btnOption1 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.imgXrite = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "FormCalibratePrinter.lblTitle";
            this.lblTitle.TextDatabaseKey = "FormCalibratePrinter.lblTitle";
            // 
            // imageBox3
            // 
            this.imageBox3.DatabaseKey = "FormScanFilm.TabBase-long";
            this.imageBox3.Location = new System.Drawing.Point(657, 60);
            this.imageBox3.Name = "imageBox3";
            this.imageBox3.Size = new System.Drawing.Size(367, 690);
            this.imageBox3.TabIndex = 204;
            // 
            // txtInstructionTitle
            // 
            this.txtInstructionTitle.DatabaseKey = "FormCalibratePrinter.lblInstructions";
            this.txtInstructionTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.txtInstructionTitle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.description;
            this.txtInstructionTitle.ForeColor = System.Drawing.Color.Black;
            this.txtInstructionTitle.IdentifierForControl = null;
            this.txtInstructionTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtInstructionTitle.Location = new System.Drawing.Point(674, 76);
            this.txtInstructionTitle.Name = "txtInstructionTitle";
            this.txtInstructionTitle.Size = new System.Drawing.Size(331, 24);
            this.txtInstructionTitle.StaticContentControl = true;
            this.txtInstructionTitle.TabIndex = 206;
            this.txtInstructionTitle.Text = "label";
            this.txtInstructionTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtInstructionTitle.TextAlignLocked = false;
            this.txtInstructionTitle.TextColorKey = null;
            this.txtInstructionTitle.TextDatabaseKey = "FormCalibratePrinter.lblInstructions";
            this.txtInstructionTitle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.description;
            this.txtInstructionTitle.TextMargin = 0;
            this.txtInstructionTitle.TextOpacity = 255;
            this.txtInstructionTitle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtInstructionTitle.TextUseParentText = true;
            this.txtInstructionTitle.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // txtInstructions
            // 
            this.txtInstructions.DatabaseKey = "FormPrepCalibration.SelectLUT";
            this.txtInstructions.Font = new System.Drawing.Font("Arial", 10F);
            this.txtInstructions.FontCategory = Velneto.RetailPlatform.Media.TextCategory.description;
            this.txtInstructions.ForeColor = System.Drawing.Color.Black;
            this.txtInstructions.IdentifierForControl = null;
            this.txtInstructions.Location = new System.Drawing.Point(683, 118);
            this.txtInstructions.Name = "txtInstructions";
            this.txtInstructions.Size = new System.Drawing.Size(323, 307);
            this.txtInstructions.StaticContentControl = true;
            this.txtInstructions.TabIndex = 207;
            this.txtInstructions.Text = "label";
            this.txtInstructions.TextAlignLocked = false;
            this.txtInstructions.TextColorKey = null;
            this.txtInstructions.TextDatabaseKey = "FormPrepCalibration.SelectLUT";
            this.txtInstructions.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.description;
            this.txtInstructions.TextMargin = 0;
            this.txtInstructions.TextOpacity = 255;
            this.txtInstructions.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtInstructions.TextUseParentText = true;
            this.txtInstructions.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblOption2
            // 
            this.lblOption2.DatabaseKey = "FormPrepCalibration.FactoryLUT";
            this.lblOption2.Font = new System.Drawing.Font("Arial", 10F);
            this.lblOption2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.description;
            this.lblOption2.ForeColor = System.Drawing.Color.Black;
            this.lblOption2.IdentifierForControl = null;
            this.lblOption2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblOption2.Location = new System.Drawing.Point(756, 544);
            this.lblOption2.Name = "lblOption2";
            this.lblOption2.Size = new System.Drawing.Size(245, 60);
            this.lblOption2.StaticContentControl = true;
            this.lblOption2.TabIndex = 343;
            this.lblOption2.Text = "label";
            this.lblOption2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblOption2.TextAlignLocked = false;
            this.lblOption2.TextColorKey = null;
            this.lblOption2.TextDatabaseKey = "FormPrepCalibration.FactoryLUT";
            this.lblOption2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.description;
            this.lblOption2.TextMargin = 0;
            this.lblOption2.TextOpacity = 255;
            this.lblOption2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblOption2.TextUseParentText = true;
            this.lblOption2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblOption1
            // 
            this.lblOption1.DatabaseKey = "FormPrepCalibration.CurrentLUT";
            this.lblOption1.Font = new System.Drawing.Font("Arial", 10F);
            this.lblOption1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.description;
            this.lblOption1.ForeColor = System.Drawing.Color.Black;
            this.lblOption1.IdentifierForControl = null;
            this.lblOption1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblOption1.Location = new System.Drawing.Point(756, 471);
            this.lblOption1.Name = "lblOption1";
            this.lblOption1.Size = new System.Drawing.Size(245, 60);
            this.lblOption1.StaticContentControl = true;
            this.lblOption1.TabIndex = 342;
            this.lblOption1.Text = "label";
            this.lblOption1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblOption1.TextAlignLocked = false;
            this.lblOption1.TextColorKey = null;
            this.lblOption1.TextDatabaseKey = "FormPrepCalibration.CurrentLUT";
            this.lblOption1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.description;
            this.lblOption1.TextMargin = 0;
            this.lblOption1.TextOpacity = 255;
            this.lblOption1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblOption1.TextUseParentText = true;
            this.lblOption1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnOption2
            // 
            this.btnOption2.Checked = false;
            this.btnOption2.DatabaseKey = "CommonAdminForm.RadioButton";
            this.btnOption2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.labelMainButton;
            this.btnOption2.Hilighted = false;
            this.btnOption2.IdentifierForControl = null;
            this.btnOption2.Location = new System.Drawing.Point(699, 554);
            this.btnOption2.Name = "btnOption2";
            this.btnOption2.Size = new System.Drawing.Size(40, 40);
            this.btnOption2.StaticContentControl = true;
            this.btnOption2.TabIndex = 341;
            this.btnOption2.Text = null;
            this.btnOption2.TextAlignLocked = false;
            this.btnOption2.TextColorKey = null;
            this.btnOption2.TextDatabaseKey = null;
            this.btnOption2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.labelMainButton;
            this.btnOption2.TextMargin = 0;
            this.btnOption2.TextOpacity = 255;
            this.btnOption2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnOption2.TextUseParentText = false;
            this.btnOption2.Trimming = System.Drawing.StringTrimming.Word;
            this.btnOption2.Click += new System.EventHandler(this.btnOption2_Click);
            // 
            // btnOption1
            // 
            this.btnOption1.Checked = false;
            this.btnOption1.DatabaseKey = "CommonAdminForm.RadioButton";
            this.btnOption1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.labelMainButton;
            this.btnOption1.Hilighted = false;
            this.btnOption1.IdentifierForControl = null;
            this.btnOption1.Location = new System.Drawing.Point(699, 481);
            this.btnOption1.Name = "btnOption1";
            this.btnOption1.Size = new System.Drawing.Size(40, 40);
            this.btnOption1.StaticContentControl = true;
            this.btnOption1.TabIndex = 340;
            this.btnOption1.Text = null;
            this.btnOption1.TextAlignLocked = false;
            this.btnOption1.TextColorKey = null;
            this.btnOption1.TextDatabaseKey = null;
            this.btnOption1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.labelMainButton;
            this.btnOption1.TextMargin = 0;
            this.btnOption1.TextOpacity = 255;
            this.btnOption1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnOption1.TextUseParentText = false;
            this.btnOption1.Trimming = System.Drawing.StringTrimming.Word;
            this.btnOption1.Click += new System.EventHandler(this.btnOption1_Click);
            // 
            // imgXrite
            // 
            this.imgXrite.DatabaseKey = "FormClosedLoopCalibration.Scanner";
            this.imgXrite.Location = new System.Drawing.Point(28, 68);
            this.imgXrite.Name = "imgXrite";
            this.imgXrite.Size = new System.Drawing.Size(611, 608);
            this.imgXrite.TabIndex = 344;
            // 
            // borderPanel1
            // 
            this.borderPanel1.DatabaseKey = "FormScanFilm.InstructionBox";
            this.borderPanel1.Location = new System.Drawing.Point(673, 108);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(333, 317);
            this.borderPanel1.TabIndex = 346;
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
            // FormPrepCalibration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.txtInstructions);
            this.Controls.Add(this.borderPanel1);
            this.Controls.Add(this.imgXrite);
            this.Controls.Add(this.lblOption2);
            this.Controls.Add(this.lblOption1);
            this.Controls.Add(this.btnOption2);
            this.Controls.Add(this.btnOption1);
            this.Controls.Add(this.txtInstructionTitle);
            this.Controls.Add(this.imageBox3);
            this.Controls.Add(this.elementHost);
            this.Name = "FormPrepCalibration";
            this.Text = "FormPrepCalibration";
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.imageBox3, 0);
            this.Controls.SetChildIndex(this.txtInstructionTitle, 0);
            this.Controls.SetChildIndex(this.btnOption1, 0);
            this.Controls.SetChildIndex(this.btnOption2, 0);
            this.Controls.SetChildIndex(this.lblOption1, 0);
            this.Controls.SetChildIndex(this.lblOption2, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.imgXrite, 0);
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.Controls.SetChildIndex(this.txtInstructions, 0);
            this.Controls.SetChildIndex(this.elementHost, 0);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion // Framework
    }
}
