/*
 * Runs the kiosk's startup screen: it shows a progress bar while a controller launches services
 * and, if any launch fails, switches to a status list with continue and diagnostics buttons.
 * KioskViewActivated asks the controller to initialize, subscribes to its three events and calls
 * BeginStartup. Each ServicesListChanged adds a row and moves the bar, and each ServicesModuleDone
 * queues StartupNextModule. ServicesLaunchDone then either finishes through the base HandleAction
 * or shows the results. Controller events are marshalled onto the UI thread, and the
 * _showingResults flag set by ShowResults drives the visibility of the previous and action
 * buttons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.MITETEC.Helpers;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.GUIComponentsXL;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.RBMSupport;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// Navigator attributes read in the constructor replace the default text keys and choose which
    /// service rows are listed.
    /// </summary>
    public class FormStartupServicesXL : KioskFormBaseXL, IKioskViewTransition, IKioskActionSettings
    {
        /// <summary>
        /// Action name passed to the controller when the continue button is pressed; stays empty
        /// unless the ContinueAction attribute is set.
        /// </summary>
        private string _continueAction = "";
        private string _diagAction = "";
        /// <summary>
        /// Cleared when ShowFailuresOnly is "true", so only failed services get a row; percent
        /// progress still updates for every service.
        /// </summary>
        private bool _showAll = true;
        /// <summary>
        /// Passed to the controller's Initialize and cleared when ShowModuleStatus is "false".
        /// </summary>
        private bool _showStatus = true;
        /// <summary>
        /// The four key fields below are defaults, each replaced only by a non-empty navigator
        /// attribute.
        /// </summary>
        private string _continueLabelKey = "FormStartupServices.Continue";
        private string _continueButtonKey = "Navigate.Action.Done";
        private string _diagnosticsLabelKey = "FormStartupServices.SaveDiagLabel";
        private string _diagnosticsButtonKey = "FormStartupServices.DiagSnapshot";

        private System.Windows.Forms.ProgressBar progressBar;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private ImageBox progressPanel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel progressLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel resultsLabel;
        private System.Windows.Forms.ListView servicesListView;
        private System.Windows.Forms.ColumnHeader column1;
        /// <summary>
        /// Set by any service that fails to launch and read when the launch finishes to choose
        /// between the results view and completing startup.
        /// </summary>
        private bool _launchFailure = false;
        /// <summary>
        /// Reset to zero each time the failure results are shown.
        /// </summary>
        private int _diagLabelTouches = 0;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelEULA;
        /// <summary>
        /// Backs PreviousVisible and ActionVisible, so both buttons appear only while failure
        /// results are on screen.
        /// </summary>
        private bool _showingResults;
        /// <summary>
        /// Created only when crash recovery data exists; it animates the screen title until startup
        /// completes or continue is pressed.
        /// </summary>
        private Timer _orderRecoveryTitleTimer;
        /// <summary>
        /// Tick counter; its value modulo 4 picks how many dots follow the recovery title.
        /// </summary>
        private int _count;
        private string _orderRecoveryString = "";


        public FormStartupServicesXL(ViewSettings settings) : base(settings)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The button platform stays hidden during startup and is shown again by
            // ShowResults(true).
            ButtonPlatformVisible = false;

            // hide the results so we don't show any messages
            ShowResults(false);

            // show the progress bar
            ShowProgress(true);

            // set up the progress bar and colors
            servicesListView.Columns[0].Width = servicesListView.Width;
            // The column header text and the list background come from media keys, falling back to
            // the designer values.
            servicesListView.Columns[0].Text = MediaSupport.Instance.GetTextString("FormStartupServices.ServiceStatus");
            servicesListView.BackColor = MediaSupport.Instance.GetColor("FormStartupServices.ErrorListBG", servicesListView.BackColor);
            GuiUtils.SetProgressBarColors(progressBar, MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White), MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue));

            // Every attribute is read with an empty default, so a missing or empty attribute keeps
            // the field's initial value; for example, ContinueAction="Home" sets _continueAction
            // to "Home".
            string newValue = settings.Navigator.GetAttribute("ContinueAction", "");
            if (newValue != null && newValue.Length > 0)
            {
                _continueAction = newValue;
            }

            newValue = settings.Navigator.GetAttribute("ContinueLabelKey", "");
            if (newValue != null && newValue.Length > 0)
            {
                _continueLabelKey = newValue;
            }

            newValue = settings.Navigator.GetAttribute("ContinueButtonKey", "");
            if (newValue != null && newValue.Length > 0)
            {
                _continueButtonKey = newValue;
            }

            newValue = settings.Navigator.GetAttribute("DiagnosticAction", "");
            if (newValue != null && newValue.Length > 0)
            {
                _diagAction = newValue;
            }

            newValue = settings.Navigator.GetAttribute("DiagnosticButtonKey", "");
            if (newValue != null && newValue.Length > 0)
            {
                _diagnosticsButtonKey = newValue;
            }

            newValue = settings.Navigator.GetAttribute("DiagnosticLabelKey", "");
            if (newValue != null && newValue.Length > 0)
            {
                _diagnosticsLabelKey = newValue;
            }

            // Only the exact, case-sensitive string "false" has an effect, and what it changes is
            // the list's border, not its header.
            newValue = settings.Navigator.GetAttribute("StatusListHeaderVisible", "");
            if (newValue != null && newValue.Length > 0 && newValue.Equals("false"))
            {
                servicesListView.BorderStyle = BorderStyle.None;
            }

            // Only the exact string "true" switches the list to failures only.
            newValue = settings.Navigator.GetAttribute("ShowFailuresOnly", "");
            if (newValue != null && newValue.Length > 0 && newValue.Equals("true"))
            {
                _showAll = false;
            }

            newValue = settings.Navigator.GetAttribute("ShowModuleStatus", "");
            if (newValue != null && newValue.Length > 0 && newValue.Equals("false"))
            {
                _showStatus = false;
            }

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing the handlers stops the controller's events from keeping a reference to
                // this form after disposal.
                MyController.ServicesListChanged -= new ServicesListChangedHandler(MyController_ServicesListChanged);
                MyController.ServicesLaunchDone -= new EventHandler(MyController_ServiceLaunchDone);
                MyController.ServicesModuleDone -= new EventHandler(MyController_ServicesModuleDone);
                progressBar.Dispose();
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
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.progressPanel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.progressLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.resultsLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.servicesListView = new System.Windows.Forms.ListView();
            this.column1 = new System.Windows.Forms.ColumnHeader();
            this.labelEULA = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(530, 548);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(857, 73);
            this.progressBar.TabIndex = 5;
            // 
            // progressPanel
            // 
            this.progressPanel.DatabaseKey = "FormStartupServices.ProgressPlatform";
            this.progressPanel.IdentifierForControl = null;
            this.progressPanel.ImageFilePath = null;
            this.progressPanel.Location = new System.Drawing.Point(420, 411);
            this.progressPanel.Name = "progressPanel";
            this.progressPanel.Size = new System.Drawing.Size(1079, 305);
            this.progressPanel.StaticContentControl = false;
            this.progressPanel.TabIndex = 8;
            // 
            // progressLabel
            // 
            this.progressLabel.DatabaseKey = "FormStartupServices.PleaseWait";
            this.progressLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.progressLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenInstructions;
            this.progressLabel.ForeColor = System.Drawing.Color.White;
            this.progressLabel.IdentifierForControl = null;
            this.progressLabel.Location = new System.Drawing.Point(530, 453);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(857, 64);
            this.progressLabel.StaticContentControl = true;
            this.progressLabel.TabIndex = 9;
            this.progressLabel.Text = "transparentLabel1";
            this.progressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.progressLabel.TextAlignLocked = false;
            this.progressLabel.TextColorKey = null;
            this.progressLabel.TextDatabaseKey = "FormStartupServices.PleaseWait";
            this.progressLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenInstructions;
            this.progressLabel.TextMargin = 0;
            this.progressLabel.TextOpacity = 255;
            this.progressLabel.TextTrimming = System.Drawing.StringTrimming.None;
            this.progressLabel.TextUseParentText = true;
            this.progressLabel.Trimming = System.Drawing.StringTrimming.None;
            // 
            // resultsLabel
            // 
            this.resultsLabel.DatabaseKey = "FormStartupServices.ServiceFailureMessage";
            this.resultsLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.resultsLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenInstructions;
            this.resultsLabel.ForeColor = System.Drawing.Color.White;
            this.resultsLabel.IdentifierForControl = null;
            this.resultsLabel.Location = new System.Drawing.Point(274, 118);
            this.resultsLabel.Name = "resultsLabel";
            this.resultsLabel.Size = new System.Drawing.Size(935, 104);
            this.resultsLabel.StaticContentControl = true;
            this.resultsLabel.TabIndex = 10;
            this.resultsLabel.Text = "transparentLabel1";
            this.resultsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.resultsLabel.TextAlignLocked = false;
            this.resultsLabel.TextColorKey = "";
            this.resultsLabel.TextDatabaseKey = "FormStartupServices.ServiceFailureMessage";
            this.resultsLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenInstructions;
            this.resultsLabel.TextMargin = 0;
            this.resultsLabel.TextOpacity = 255;
            this.resultsLabel.TextTrimming = System.Drawing.StringTrimming.None;
            this.resultsLabel.TextUseParentText = true;
            this.resultsLabel.Trimming = System.Drawing.StringTrimming.None;
            this.resultsLabel.Click += new System.EventHandler(this.transparentLabel1_Click);
            // 
            // servicesListView
            // 
            this.servicesListView.BackColor = System.Drawing.Color.White;
            this.servicesListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.servicesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.column1});
            this.servicesListView.Font = new System.Drawing.Font("Courier New", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.servicesListView.ForeColor = System.Drawing.Color.White;
            this.servicesListView.FullRowSelect = true;
            this.servicesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.servicesListView.HideSelection = false;
            this.servicesListView.Location = new System.Drawing.Point(274, 228);
            this.servicesListView.MultiSelect = false;
            this.servicesListView.Name = "servicesListView";
            this.servicesListView.Size = new System.Drawing.Size(935, 675);
            this.servicesListView.TabIndex = 11;
            this.servicesListView.UseCompatibleStateImageBehavior = false;
            this.servicesListView.View = System.Windows.Forms.View.Details;
            this.servicesListView.SizeChanged += new System.EventHandler(this.servicesListView_SizeChanged);
            // 
            // column1
            // 
            this.column1.Text = "Service StatuS";
            this.column1.Width = 670;
            // 
            // labelEULA
            // 
            this.labelEULA.DatabaseKey = "MarketingMessage.EULA";
            this.labelEULA.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.labelEULA.FontCategory = Velneto.RetailPlatform.Media.TextCategory.LowPriorityMessage;
            this.labelEULA.ForeColor = System.Drawing.Color.White;
            this.labelEULA.IdentifierForControl = null;
            this.labelEULA.Location = new System.Drawing.Point(429, 884);
            this.labelEULA.Name = "labelEULA";
            this.labelEULA.Size = new System.Drawing.Size(1048, 142);
            this.labelEULA.StaticContentControl = true;
            this.labelEULA.TabIndex = 13;
            this.labelEULA.Text = "transparentLabel1";
            this.labelEULA.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.labelEULA.TextAlignLocked = false;
            this.labelEULA.TextColorKey = "";
            this.labelEULA.TextDatabaseKey = "MarketingMessage.EULA";
            this.labelEULA.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.LowPriorityMessage;
            this.labelEULA.TextMargin = 0;
            this.labelEULA.TextOpacity = 255;
            this.labelEULA.TextTrimming = System.Drawing.StringTrimming.None;
            this.labelEULA.TextUseParentText = true;
            this.labelEULA.Trimming = System.Drawing.StringTrimming.None;
            // 
            // FormStartupServicesXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.servicesListView);
            this.Controls.Add(this.resultsLabel);
            this.Controls.Add(this.labelEULA);
            this.Controls.Add(this.progressLabel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.progressPanel);
            this.Name = "FormStartupServicesXL";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormStartupServices";
            this.Controls.SetChildIndex(this.progressPanel, 0);
            this.Controls.SetChildIndex(this.progressBar, 0);
            this.Controls.SetChildIndex(this.progressLabel, 0);
            this.Controls.SetChildIndex(this.labelEULA, 0);
            this.Controls.SetChildIndex(this.resultsLabel, 0);
            this.Controls.SetChildIndex(this.servicesListView, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Casts the base Controller; an InvalidCastException follows if the view is bound to a
        /// controller of another type.
        /// </summary>
        private FormStartupServices.IController MyController
        {
            get
            {
                return (FormStartupServices.IController)this.Controller;
            }
        }

        public void KioskViewActivated()
        {
            //On Startup, if there has been an improper shutdown, and there is order recovery data, show message indicating this
            if (CrashCheckpointSupport.Instance.CreateCrashCheckpointsEnabled && CrashCheckpointSupport.Instance.CrashRecoveryDataExists)
            {
                // Starts the animated order recovery title only when crash checkpoints are enabled
                // and recovery data exists.
                ShowOrderRecoveryTitle();
            }

            // update the controller
            if (MyController.Initialize(_showStatus))
            {
                // now show the progress
                _launchFailure = false;
                // Resets the failure flag, the bar and the panels, so a second activation starts
                // from a clean progress view.
                progressBar.Value = 0;
                ShowProgress(true);
                ShowResults(false);

                // set the change handler
                MyController.ServicesListChanged -= new ServicesListChangedHandler(MyController_ServicesListChanged);
                // Removing each handler before adding it keeps repeated activations from
                // subscribing twice; removing a handler that is not subscribed does nothing.
                MyController.ServicesLaunchDone -= new EventHandler(MyController_ServiceLaunchDone);
                MyController.ServicesModuleDone -= new EventHandler(MyController_ServicesModuleDone);
                MyController.ServicesListChanged += new ServicesListChangedHandler(MyController_ServicesListChanged);
                MyController.ServicesLaunchDone += new EventHandler(MyController_ServiceLaunchDone);
                MyController.ServicesModuleDone += new EventHandler(MyController_ServicesModuleDone);

                // launch the services
                MyController.BeginStartup();

                PlayAudio();

                // Ensure that our parent window is updated too 
                Update();
                // Update repaints invalid regions at once instead of waiting for the message loop,
                // so progress is visible while startup runs.
                if (Parent != null)
                {
                    Parent.Update();
                }
            }
            else
            {
                // When Initialize returns false, the launch-done path runs at once with the
                // current _launchFailure value, which is false unless an earlier run failed, and
                // that leads to StartupComplete.
                MyController_ServiceLaunchDone(this, null);
            }

        }

        private void ShowOrderRecoveryTitle()
        {
            _orderRecoveryString += MediaSupport.Instance.GetTextString("FormStartupServicesXL.OrderRecovery");
            // A Windows Forms timer raises Tick on the UI thread, so the title can be changed
            // without Invoke; it ticks every 750 ms.
            _orderRecoveryTitleTimer = new Timer();
            _orderRecoveryTitleTimer.Tick += OrderRecoveryTimer_Tick;
            _orderRecoveryTitleTimer.Interval = 750;
            _orderRecoveryTitleTimer.Start();
        }

        private void OrderRecoveryTimer_Tick(object o, EventArgs args)
        {
            // Each suffix is four characters, so the title keeps the same length; for example,
            // _count = 6 gives 6 % 4 = 2 and two dots followed by a space and a non-breaking
            // space.
            switch (_count % 4)
            {
                case 0:
                    ScreenTitleTextKey = _orderRecoveryString + "   \u00A0";
                    break;
                case 1:
                    ScreenTitleTextKey = _orderRecoveryString + ".  \u00A0";
                    break;
                case 2:
                    ScreenTitleTextKey = _orderRecoveryString + ".. \u00A0";
                    break;
                case 3:
                    ScreenTitleTextKey = _orderRecoveryString + "...\u00A0";
                    break;
                default:
                    break;
            }

            _count++;

            // Reapplies the container elements so the new title text is shown.
            ConfigureContainerGuiElements();
        }
        private void CleanUpOrderRecoveryTimer()
        {
            // The null check lets both StartupComplete and HandleAction call this method without
            // stopping the timer twice.
            if (_orderRecoveryTitleTimer != null)
            {
                _orderRecoveryTitleTimer.Tick -= OrderRecoveryTimer_Tick;
                _orderRecoveryTitleTimer.Stop();
                _orderRecoveryTitleTimer.Dispose();
                _orderRecoveryTitleTimer = null;
            }


        }

        /// <summary>
        /// Shows or hides the panel, bar and label together.
        /// </summary>
        private void ShowProgress(bool show)
        {
            progressPanel.Visible = show;
            progressBar.Visible = show;
            progressLabel.Visible = show;
            ConfigureContainerGuiElements();
        }

        private void ShowResults(bool show)
        {
            if (show)
            {
                // The title changes only when results are shown; hiding the results leaves the
                // title as it is.
                ScreenTitleTextKey = "FormStartupServices.ErrorInstructions";
            }

            _showingResults = show;

            resultsLabel.Visible = show;
            servicesListView.Visible = show;

            ButtonPlatformVisible = show;

            if (show)
            {
                // Brings the label and list above the progress controls, which overlap the same
                // area.
                resultsLabel.BringToFront();
                servicesListView.BringToFront();
            }
            // The EULA text is visible only while results are hidden.
            labelEULA.Visible = !show;

            ConfigureContainerGuiElements();
        }

        private void MyController_ServicesListChanged(IServiceInfo si)
        {
            LoggingHelper loggingHelper = new LoggingHelper("FormStartupServicesXL");

            // Invoke re-enters this method synchronously on the UI thread with the same service
            // info.
            if (InvokeRequired)
            {
                ServicesListChangedHandler d = new ServicesListChangedHandler(MyController_ServicesListChanged);
                Invoke(d, new object[] { si });
            }
            else
            {
                if (_showAll || !si.LaunchSuccessful)
                {
                    Color itemCol;
                    if (si.LaunchSuccessful)
                    {
                        itemCol = MediaSupport.Instance.GetColor("FormStartupServices.ErrorListOKText",
                                                                 Color.Wheat);
                    }
                    else
                    {
                        itemCol = MediaSupport.Instance.GetColor("FormStartupServices.ErrorListText",
                                                                 Color.Red);
                    }
                    // One-column row using image index 0, green-or-red text color from media keys,
                    // and the list's background and font.
                    ListViewItem newItem = new ListViewItem(
                        new string[] { si.ToString() },
                        0,
                        itemCol,
                        MediaSupport.Instance.GetColor("FormStartupServices.ErrorListBG",
                                                       servicesListView.BackColor),
                        servicesListView.Font);
                    servicesListView.Items.Add(newItem);
                }

                // update the percent done
                int newVal = si.PercentDone;
                // PercentDone is assigned directly; a ProgressBar throws
                // ArgumentOutOfRangeException for values outside its Minimum–Maximum range, which
                // defaults to 0–100.
                progressBar.Value = newVal;

                // Ensure that our parent window is updated too 
                Update();
                if (Parent != null)
                {
                    Parent.Update();
                }

                if (!si.LaunchSuccessful)
                {
                    // Any failure is remembered until the launch finishes, however many services
                    // succeed after it.
                    _launchFailure = true;
                    try
                    {
                        if (RBMHelper.Enabled == true)
                        {
                            // When RBM is enabled, writes an alert naming the failed service and
                            // the product version.
                            RBMHelper.WriteComponentAlertMsgFile(RBMHelper.GetRBMAlertSourceName("KPK_SYS"), "PM_ST10", "SVC_FAILED_" + si.ToString() + "::" + VersionService.ProductVersion, "");
                        }

                        try
                        {
                            // A failed service whose text contains "GUS" (case-sensitive) gets its
                            // upload database replaced by the empty template, and then the machine
                            // powers off.
                            if (si.ToString().Contains("GUS"))
                            {
                                if (System.IO.File.Exists(@"E:\ZALSALIO\config\EkcGenericUpload.mdb"))
                                {
                                    // The old file is deleted first because File.Copy without the
                                    // overwrite flag throws if the destination exists.
                                    System.IO.File.Delete(@"E:\ZALSALIO\config\EkcGenericUpload.mdb");
                                }

                                if (System.IO.File.Exists(@"E:\ZALSALIO\config\EkcGenericUploadEmpty.mdb"))
                                {
                                    System.IO.File.Copy(@"E:\ZALSALIO\config\EkcGenericUploadEmpty.mdb", @"E:\ZALSALIO\config\EkcGenericUpload.mdb");
                                }

                                // Power-off runs even when the empty template is missing, leaving
                                // no upload database in place.
                                SystemManagementUtils.ShutDown(ShutDownOption.Power_Off);
                            }
                        }
                        catch (Exception ex)
                        {
                            if (loggingHelper != null)
                            {
                                // The logging helper is created at the top of this method, so it
                                // is available to this catch.
                                loggingHelper.LogErr("There was an issue attempting to replace the EkcGenericUpload.mdb database. Exception thrown: ", Environment.NewLine, ex);
                            }

                        }

                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Invoke re-enters this method on the UI thread; the progress panel is then hidden in
        /// every case.
        /// </summary>
        private void MyController_ServiceLaunchDone(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                EventHandler d = new EventHandler(MyController_ServiceLaunchDone);
                Invoke(d, new object[] { sender, e });
            }
            else
            {
                // hide the progress
                ShowProgress(false);

                // check if launch failed
                if (_launchFailure)
                {
                    // On failure the results view stays up and the user chooses continue or
                    // diagnostics.
                    _diagLabelTouches = 0;
                    ShowResults(true);
                }
                else
                {
                    StartupComplete();
                }
            }
        }

        private void StartupComplete()
        {
            CleanUpOrderRecoveryTimer();

            // Calls the base HandleAction rather than this class's override, so a clean startup
            // does not call ContinueButtonClicked.
            base.HandleAction();
        }

        private void transparentLabel1_Click(object sender, EventArgs e)
        {
        }

        private void servicesListView_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the single column as wide as the list whenever the list is resized.
            servicesListView.Columns[0].Width = servicesListView.Width;
        }

        /// <summary>
        /// The continue button on the results view: it stops the title animation and hands the
        /// configured continue action to the controller.
        /// </summary>
        public override void HandleAction()
        {
            CleanUpOrderRecoveryTimer();
            MyController.ContinueButtonClicked(_continueAction);
        }

        /// <summary>
        /// The previous button is relabelled as diagnostics; a false result from the controller
        /// shows a modal alert with an OK button.
        /// </summary>
        public override void HandlePrevious()
        {
            // perform a save diag before launching
            if (MyController.DiagnosticsButtonClicked(_diagAction) == false)
            {
                KioskMessageWindowXL msg = new KioskMessageWindowXL();
                {
                    msg.TextColor = MediaSupport.Instance.GetColor("Common.DialogText", Color.White);
                    msg.LabelDatabaseKeys = "Common.OK";
                    msg.ButtonDatabaseKeys = "Dialog.Button.OK";
                    msg.MessageDatabaseKey = "FormSetupDiagnostics.ErrorLaunchingLogCreator";
                    msg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                }
                msg.ShowDialog();
            }
        }


        #region IKioskViewTransition Members


        #endregion

        #region IKioskActionSettings Members


        public override string PreviousBtnKey
        {
            get
            {
                return base.PreviousBtnKey;
            }
        }

        /// <summary>
        /// The previous button's text comes from the diagnostics label key instead of the base key.
        /// </summary>
        public override string PreviousTextKey
        {
            get
            {
                return _diagnosticsLabelKey;
            }
        }

        /// <summary>
        /// Visible only while the failure results are shown.
        /// </summary>
        public override bool PreviousVisible
        {
            get
            {
                return _showingResults;
            }
        }

        public override bool StartOverVisible
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The action button's graphic and text come from the continue keys, which the navigator
        /// attributes can override.
        /// </summary>
        public string ActionGraphicKey
        {
            get
            {
                return _continueButtonKey;
            }
        }

        public string ActionTextKey
        {
            get
            {
                return _continueLabelKey;
            }
        }

        public bool ActionVisible
        {
            get
            {
                return _showingResults;
            }
        }

        /// <summary>
        /// This screen does not show queue manager button.
        /// </summary>
        public override bool QueueManagerButtonVisible
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// This screen does not show queue manager button when kiosk is idle.
        /// </summary>
        public override bool QueueManagerButtonVisibleWhenIdle
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// This screen does not show the cart.
        /// </summary>
        public override bool CartVisible
        {
            get { return false; }
        }
        #endregion

        private void MyController_ServicesModuleDone(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                EventHandler d = new EventHandler(MyController_ServicesModuleDone);
                Invoke(d, new object[] { sender, e });
            }
            else
            {
                // BeginInvoke queues the next module to start after the current event handler
                // returns, instead of starting it inside the controller's event.
                BeginInvoke(new EventHandler(StartNextModule), new object[] { sender, e });
            }
        }

        /// <summary>
        /// Runs on the UI thread from the queued BeginInvoke, asking the controller to launch its
        /// next module.
        /// </summary>
        private void StartNextModule(object sender, EventArgs e)
        {
            MyController.StartupNextModule();
        }

    }
}
