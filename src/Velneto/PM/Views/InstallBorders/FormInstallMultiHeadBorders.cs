/*
 * Runs a controller-defined sequence of install steps on a thread-pool thread while showing the
 * controller's two status messages, a progress bar and a per-host summary table.
 * KioskViewActivated resets the form, subscribes to the controller's MessageReady event, calls
 * EnteringForm and starts DoSteps, which calls DoStep for each step number with a pause after each
 * success. A failed step stops the loop and shows whichever Retry, Continue and Exit buttons the
 * controller allows; Retry reruns that step and Continue skips it. UI updates made from the worker
 * are marshalled to the UI thread with BeginInvoke. When every step passes, a message box is shown
 * and the controller navigates on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.ModuleMgmt;
using Velneto.RetailPlatform.Media;
using System.Threading;

namespace Velneto.PM.Views.InstallBorders
{
    public class FormInstallMultiHeadBorders : SetupKioskFormBase, IKioskViewTransition, IKioskNavigationPanelSettings
    {
        /// <summary>
        /// Pause after each successful step; 3 becomes Thread.Sleep(3000) in DoSteps.
        /// </summary>
        private int WAIT_AFTER_EACH_STEP_SECONDS = 3;
        // Don't like hard coding slots like this ... but ... OK?
        const int SLOT_APEX = 14;
        /// <summary>
        /// Together with SLOT_APEX, replaces the slot number in the summary table's first column;
        /// any other slot shows its number.
        /// </summary>
        const int SLOT_HOST = 15;

        private Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;

        /// <summary>
        /// Index of the next step to run, shared by the worker loop and the button handlers; after
        /// a failure it still points at the failed step.
        /// </summary>
        private int currentStep;
        /// <summary>
        /// Copied from MaxSteps on activation; the loop runs DoStep for 0 through max_step
        /// inclusive, so MaxSteps + 1 calls in all.
        /// </summary>
        private int max_step;

        private System.Windows.Forms.ProgressBar progressBar;
        private ImageBox setupPanal;
        private TransparentPanel scanNetworkPanel;
        private TransparentLabel ExitLbl;
        private ImageBox mapBackground;
        private TransparentLabel RetryLbl;
        private ImageBox imageBox4;
        private TransparentLabel ContinueLbl;
        private ImageBox imageBox2;
        private TransparentLabel Label1;
        private TransparentLabel Label2;
        private System.Windows.Forms.ListView SystemSummay_listView;
        private System.Windows.Forms.ColumnHeader Hostname;
        private System.Windows.Forms.ColumnHeader Slot;
        private System.Windows.Forms.ColumnHeader Group;
        private System.Windows.Forms.ColumnHeader SystemStatus;
        private ImageButton btnExit;
        private ImageButton btnContinue;
        private ImageButton btnRetry;

        // Controller Interface
        public interface IController
        {
            /// <summary>
            /// Returning false stops the loop at this step; the form then shows LblMessage,
            /// LblMessage2 and the choices the ChoiceAvail methods allow.
            /// </summary>
            bool DoStep(int stepNum);
            void NavigateContinue();
            void EnteringForm();

            string LblMessage { get; set;}
            string LblMessage2 { get; set; }
            /// <summary>
            /// One summary-table row is built per entry.
            /// </summary>
            Dictionary<string, HostInfo> HostSlots { get; }
            event InstallMultiHeadBordersMessageReadyHandler MessageReady;

            eShowChoices currentShowChoices { get; set; } 

            int MaxSteps { get; }

            bool ChoiceAvailRetry();
            bool ChoiceAvailContinue();
            bool ChoiceAvailExit();
        }

        // For Thread Safe GUI Updating ...
        public delegate void SetLabelText_D(Label label, string text);

        /// <summary>
        /// Completion message box; non-null only while it is shown, so MessageReady and
        /// SetProgressBarStep can repaint it.
        /// </summary>
        private KioskMessageBox dlg;

        /// <summary>
        /// Is null if the base Controller does not implement IController.
        /// </summary>
        private IController MyController
        {
            get { return Controller as IController; }
        }

        private Velneto.RetailPlatform.Logging.LoggingHelper m_EventLogger;

        public FormInstallMultiHeadBorders(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            m_EventLogger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormInstallMultiHeadBorders");
        }

        /// <summary>
        /// Each control is brought to the front in turn, so the last one handled, the summary list
        /// view, ends up frontmost and imageBox4 furthest back. The list view's column order
        /// matches the row built in UpdateSystemSummaryTable.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.scanNetworkPanel = new TransparentPanel();
            this.imageBox4 = new ImageBox();
            this.setupPanal = new ImageBox();
            this.ExitLbl = new TransparentLabel();
            this.mapBackground = new ImageBox();
            this.ContinueLbl = new TransparentLabel();
            this.RetryLbl = new TransparentLabel();
            this.Label1 = new TransparentLabel();
            this.Label2 = new TransparentLabel();
            this.imageBox2 = new ImageBox();
            this.SystemSummay_listView = new System.Windows.Forms.ListView();
            this.Slot = new System.Windows.Forms.ColumnHeader();
            this.Hostname = new System.Windows.Forms.ColumnHeader();
            this.Group = new System.Windows.Forms.ColumnHeader();
            this.SystemStatus = new System.Windows.Forms.ColumnHeader();
            this.btnExit = new ImageButton();
            this.btnContinue = new ImageButton();
            this.btnRetry = new ImageButton();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.progressBar.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.progressBar.Location = new System.Drawing.Point(28, 320);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(964, 36);
            this.progressBar.TabIndex = 206;
            // 
            // scanNetworkPanel
            // 
            this.scanNetworkPanel.BorderColor = System.Drawing.Color.Yellow;
            this.scanNetworkPanel.BorderRoundedPercent = 0D;
            this.scanNetworkPanel.BorderVisible = false;
            this.scanNetworkPanel.BorderWidth = 3F;
            this.scanNetworkPanel.LocalizedCoordsLanguage = "";
            this.scanNetworkPanel.Location = new System.Drawing.Point(56, 400);
            this.scanNetworkPanel.Name = "scanNetworkPanel";
            this.scanNetworkPanel.Size = new System.Drawing.Size(616, 336);
            this.scanNetworkPanel.TabIndex = 92;
            // 
            // imageBox4
            // 
            this.imageBox4.DatabaseKey = "Common.DividerLine";
            this.imageBox4.Location = new System.Drawing.Point(676, 413);
            this.imageBox4.Name = "imageBox4";
            this.imageBox4.Size = new System.Drawing.Size(321, 3);
            this.imageBox4.TabIndex = 168;
            // 
            // setupPanal
            // 
            this.setupPanal.DatabaseKey = "FormMultiHeadSetupV2.WidePlatform";
            this.setupPanal.Location = new System.Drawing.Point(8, 247);
            this.setupPanal.Name = "setupPanal";
            this.setupPanal.Size = new System.Drawing.Size(1004, 509);
            this.setupPanal.TabIndex = 87;
            // 
            // ExitLbl
            // 
            this.ExitLbl.DatabaseKey = "MHU.Exit";
            this.ExitLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.ExitLbl.FontCategory = (TextCategory)20;
            this.ExitLbl.ForeColor = System.Drawing.Color.White;
            this.ExitLbl.IdentifierForControl = null;
            this.ExitLbl.Location = new System.Drawing.Point(750, 714);
            this.ExitLbl.Name = "ExitLbl";
            this.ExitLbl.Size = new System.Drawing.Size(175, 32);
            this.ExitLbl.StaticContentControl = true;
            this.ExitLbl.TabIndex = 150;
            this.ExitLbl.Text = "transparentLabel1";
            this.ExitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ExitLbl.TextAlignLocked = false;
            this.ExitLbl.TextColorKey = null;
            this.ExitLbl.TextDatabaseKey = "MHU.Exit";
            this.ExitLbl.TextFontCategory = (TextCategory)20;
            this.ExitLbl.TextMargin = 0;
            this.ExitLbl.TextOpacity = 255;
            this.ExitLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ExitLbl.TextUseParentText = true;
            this.ExitLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // mapBackground
            // 
            this.mapBackground.DatabaseKey = "FormMultiHeadSetupV2.WideMapBackground";
            this.mapBackground.Location = new System.Drawing.Point(33, 461);
            this.mapBackground.Name = "mapBackground";
            this.mapBackground.Size = new System.Drawing.Size(655, 287);
            this.mapBackground.TabIndex = 154;
            // 
            // ContinueLbl
            // 
            this.ContinueLbl.DatabaseKey = "MHU.Continue";
            this.ContinueLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.ContinueLbl.FontCategory = (TextCategory)20;
            this.ContinueLbl.ForeColor = System.Drawing.Color.White;
            this.ContinueLbl.IdentifierForControl = null;
            this.ContinueLbl.Location = new System.Drawing.Point(750, 597);
            this.ContinueLbl.Name = "ContinueLbl";
            this.ContinueLbl.Size = new System.Drawing.Size(175, 32);
            this.ContinueLbl.StaticContentControl = true;
            this.ContinueLbl.TabIndex = 149;
            this.ContinueLbl.Text = "transparentLabel1";
            this.ContinueLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ContinueLbl.TextAlignLocked = false;
            this.ContinueLbl.TextColorKey = null;
            this.ContinueLbl.TextDatabaseKey = "MHU.Continue";
            this.ContinueLbl.TextFontCategory = (TextCategory)20;
            this.ContinueLbl.TextMargin = 0;
            this.ContinueLbl.TextOpacity = 255;
            this.ContinueLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ContinueLbl.TextUseParentText = true;
            this.ContinueLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // RetryLbl
            // 
            this.RetryLbl.DatabaseKey = "MHU.Retry";
            this.RetryLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.RetryLbl.FontCategory = (TextCategory)20;
            this.RetryLbl.ForeColor = System.Drawing.Color.White;
            this.RetryLbl.IdentifierForControl = null;
            this.RetryLbl.Location = new System.Drawing.Point(750, 473);
            this.RetryLbl.Name = "RetryLbl";
            this.RetryLbl.Size = new System.Drawing.Size(175, 32);
            this.RetryLbl.StaticContentControl = true;
            this.RetryLbl.TabIndex = 159;
            this.RetryLbl.Text = "transparentLabel1";
            this.RetryLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.RetryLbl.TextAlignLocked = false;
            this.RetryLbl.TextColorKey = null;
            this.RetryLbl.TextDatabaseKey = "MHU.Retry";
            this.RetryLbl.TextFontCategory = (TextCategory)20;
            this.RetryLbl.TextMargin = 0;
            this.RetryLbl.TextOpacity = 255;
            this.RetryLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.RetryLbl.TextUseParentText = true;
            this.RetryLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // Label1
            // 
            this.Label1.DatabaseKey = null;
            this.Label1.Font = new System.Drawing.Font("Arial", 10F);
            this.Label1.FontCategory = (TextCategory)20;
            this.Label1.ForeColor = System.Drawing.Color.White;
            this.Label1.IdentifierForControl = null;
            this.Label1.Location = new System.Drawing.Point(40, 100);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(640, 75);
            this.Label1.StaticContentControl = true;
            this.Label1.TabIndex = 159;
            this.Label1.Text = "Label1";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Label1.TextAlignLocked = false;
            this.Label1.TextColorKey = null;
            this.Label1.TextDatabaseKey = null;
            this.Label1.TextFontCategory = (TextCategory)20;
            this.Label1.TextMargin = 0;
            this.Label1.TextOpacity = 255;
            this.Label1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Label1.TextUseParentText = true;
            this.Label1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // Label2
            // 
            this.Label2.DatabaseKey = null;
            this.Label2.Font = new System.Drawing.Font("Arial", 10F);
            this.Label2.FontCategory = (TextCategory)20;
            this.Label2.ForeColor = System.Drawing.Color.White;
            this.Label2.IdentifierForControl = null;
            this.Label2.Location = new System.Drawing.Point(40, 185);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(640, 36);
            this.Label2.StaticContentControl = true;
            this.Label2.TabIndex = 159;
            this.Label2.Text = "Label2";
            this.Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Label2.TextAlignLocked = false;
            this.Label2.TextColorKey = null;
            this.Label2.TextDatabaseKey = null;
            this.Label2.TextFontCategory = (TextCategory)20;
            this.Label2.TextMargin = 0;
            this.Label2.TextOpacity = 255;
            this.Label2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Label2.TextUseParentText = true;
            this.Label2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBox2
            // 
            this.imageBox2.DatabaseKey = "FormMultiHeadSetupV2.UpperPlatform";
            this.imageBox2.Location = new System.Drawing.Point(10, 80);
            this.imageBox2.Name = "imageBox2";
            this.imageBox2.Size = new System.Drawing.Size(692, 166);
            this.imageBox2.TabIndex = 166;
            // 
            // SystemSummay_listView
            // 
            this.SystemSummay_listView.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.SystemSummay_listView.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.SystemSummay_listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Slot,
            this.Hostname,
            this.Group,
            this.SystemStatus});
            this.SystemSummay_listView.Font = new System.Drawing.Font("Arial Unicode MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SystemSummay_listView.ForeColor = System.Drawing.SystemColors.Info;
            this.SystemSummay_listView.GridLines = true;
            this.SystemSummay_listView.HoverSelection = true;
            this.SystemSummay_listView.Location = new System.Drawing.Point(33, 375);
            this.SystemSummay_listView.Name = "SystemSummay_listView";
            this.SystemSummay_listView.Size = new System.Drawing.Size(655, 373);
            this.SystemSummay_listView.TabIndex = 201;
            this.SystemSummay_listView.UseCompatibleStateImageBehavior = false;
            this.SystemSummay_listView.View = System.Windows.Forms.View.Details;
            this.SystemSummay_listView.Visible = false;
            // 
            // Slot
            // 
            this.Slot.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Slot.Width = 78;
            // 
            // Hostname
            // 
            this.Hostname.Width = 185;
            // 
            // Group
            // 
            this.Group.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Group.Width = 113;
            // 
            // SystemStatus
            // 
            this.SystemStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.SystemStatus.Width = 300;
            // 
            // btnExit
            // 
            this.btnExit.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnExit.BackColor = System.Drawing.Color.Navy;
            this.btnExit.DatabaseKey = "Common.SmallRedCancel";
            this.btnExit.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnExit.FlatAppearance.BorderSize = 10;
            this.btnExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExit.FontCategory = (TextCategory)12;
            this.btnExit.ForeColor = System.Drawing.Color.White;
            this.btnExit.Hilighted = false;
            this.btnExit.IdentifierForControl = null;
            this.btnExit.Location = new System.Drawing.Point(800, 632);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(79, 79);
            this.btnExit.StaticContentControl = true;
            this.btnExit.TabIndex = 201;
            this.btnExit.Text = "Exit";
            this.btnExit.TextAlignLocked = false;
            this.btnExit.TextColorKey = null;
            this.btnExit.TextDatabaseKey = null;
            this.btnExit.TextFontCategory = (TextCategory)12;
            this.btnExit.TextMargin = 0;
            this.btnExit.TextOpacity = 255;
            this.btnExit.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnExit.TextUseParentText = false;
            this.btnExit.Trimming = System.Drawing.StringTrimming.Word;
            this.btnExit.UseVisualStyleBackColor = false;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnContinue
            // 
            this.btnContinue.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnContinue.BackColor = System.Drawing.Color.Navy;
            this.btnContinue.DatabaseKey = "Common.SmallContinue";
            this.btnContinue.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnContinue.FlatAppearance.BorderSize = 10;
            this.btnContinue.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnContinue.FontCategory = (TextCategory)12;
            this.btnContinue.ForeColor = System.Drawing.Color.White;
            this.btnContinue.Hilighted = false;
            this.btnContinue.IdentifierForControl = null;
            this.btnContinue.Location = new System.Drawing.Point(800, 515);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(79, 79);
            this.btnContinue.StaticContentControl = true;
            this.btnContinue.TabIndex = 200;
            this.btnContinue.Text = "Continue";
            this.btnContinue.TextAlignLocked = false;
            this.btnContinue.TextColorKey = null;
            this.btnContinue.TextDatabaseKey = null;
            this.btnContinue.TextFontCategory = (TextCategory)12;
            this.btnContinue.TextMargin = 0;
            this.btnContinue.TextOpacity = 255;
            this.btnContinue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnContinue.TextUseParentText = false;
            this.btnContinue.Trimming = System.Drawing.StringTrimming.Word;
            this.btnContinue.UseVisualStyleBackColor = false;
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // btnRetry
            // 
            this.btnRetry.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnRetry.BackColor = System.Drawing.Color.Navy;
            this.btnRetry.DatabaseKey = "Photobook.ChangePicture";
            this.btnRetry.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnRetry.FlatAppearance.BorderSize = 10;
            this.btnRetry.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRetry.FontCategory = (TextCategory)12;
            this.btnRetry.ForeColor = System.Drawing.Color.White;
            this.btnRetry.Hilighted = false;
            this.btnRetry.IdentifierForControl = null;
            this.btnRetry.Location = new System.Drawing.Point(800, 391);
            this.btnRetry.Name = "btnRetry";
            this.btnRetry.Size = new System.Drawing.Size(79, 79);
            this.btnRetry.StaticContentControl = true;
            this.btnRetry.TabIndex = 199;
            this.btnRetry.Text = "Retry";
            this.btnRetry.TextAlignLocked = false;
            this.btnRetry.TextColorKey = null;
            this.btnRetry.TextDatabaseKey = null;
            this.btnRetry.TextFontCategory = (TextCategory)12;
            this.btnRetry.TextMargin = 0;
            this.btnRetry.TextOpacity = 255;
            this.btnRetry.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnRetry.TextUseParentText = false;
            this.btnRetry.Trimming = System.Drawing.StringTrimming.Word;
            this.btnRetry.UseVisualStyleBackColor = false;
            this.btnRetry.Click += new System.EventHandler(this.btnRetry_Click);
            // 
            // FormInstallMultiHeadBorders
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.SystemSummay_listView);
            this.Controls.Add(this.btnRetry);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.imageBox2);
            this.Controls.Add(this.RetryLbl);
            this.Controls.Add(this.mapBackground);
            this.Controls.Add(this.ExitLbl);
            this.Controls.Add(this.ContinueLbl);
            this.Controls.Add(this.scanNetworkPanel);
            this.Controls.Add(this.setupPanal);
            this.Controls.Add(this.imageBox4);
            this.MessageTextKey = "ProgressDialogInstallBorders.InstallAllBordersFromCD";
            this.Name = "FormInstallMultiHeadBorders";
            this.ShowInTaskbar = false;
            this.Text = "FormInstallMultiHeadBorders";
            this.Controls.SetChildIndex(this.imageBox4, 0);
            this.Controls.SetChildIndex(this.setupPanal, 0);
            this.Controls.SetChildIndex(this.scanNetworkPanel, 0);
            this.Controls.SetChildIndex(this.ContinueLbl, 0);
            this.Controls.SetChildIndex(this.ExitLbl, 0);
            this.Controls.SetChildIndex(this.mapBackground, 0);
            this.Controls.SetChildIndex(this.RetryLbl, 0);
            this.Controls.SetChildIndex(this.imageBox2, 0);
            this.Controls.SetChildIndex(this.progressBar, 0);
            this.Controls.SetChildIndex(this.Label2, 0);
            this.Controls.SetChildIndex(this.Label1, 0);
            this.Controls.SetChildIndex(this.btnContinue, 0);
            this.Controls.SetChildIndex(this.btnExit, 0);
            this.Controls.SetChildIndex(this.btnRetry, 0);
            this.Controls.SetChildIndex(this.SystemSummay_listView, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Order matters: the step counter and max_step are set before the progress bar range, and
        /// EnteringForm runs before the table is first filled and before the steps start.
        /// </summary>
        public void KioskViewActivated()
        {
            // Clear out labels.
            Label1.Text = "";
            Label2.Text = "";
            MyController.currentShowChoices = eShowChoices.None;
            SystemSummay_listView.Visible = false;

            currentStep = 0;
            // The progress bar below runs from 1 to max_step. With MaxSteps 4, the first three
            // successful steps move it to 2, 3 and 4; later PerformStep calls leave it at the
            // Maximum of 4.
            max_step = MyController.MaxSteps; 

            Slot.Text       = _mm.GetTextString("MHU.Slot");
            Hostname.Text   = _mm.GetTextString("MHU.Hostname");
            Group.Text      = _mm.GetTextString("MHU.Group");
            SystemStatus.Text = _mm.GetTextString("FormHealthChecks.StatusColumnLabel");

            // Init Progress bar
            progressBar.Minimum = 1; progressBar.Maximum = max_step; progressBar.Value = 1; progressBar.Step = 1;

            // Setup messag event 
            MyController.MessageReady -= new InstallMultiHeadBordersMessageReadyHandler(MyController_MessageReady);
            // Removing before adding keeps a single subscription when the view is activated more
            // than once.
            MyController.MessageReady += new InstallMultiHeadBordersMessageReadyHandler(MyController_MessageReady);

            MyController.EnteringForm();

            UpdateSystemSummaryTable();
            SystemSummay_listView.Visible = true;

            SetupChoices();
            
            // Only queues the worker when called on the UI thread.
            DoStepsInit(null);
        }

        /// <summary>
        /// Detaches the MessageReady handler so the controller stops calling into a disposed form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // free other managed objects that implement
                // IDisposable only
                MyController.MessageReady -= new InstallMultiHeadBordersMessageReadyHandler(MyController_MessageReady);
            }        
            base.Dispose(disposing);
        }

        // Need to do this on non GUI thread ...
        private void DoStepsInit(object obj)
        {
            // When called from a non-UI thread, nothing is started.
            if (!InvokeRequired)
            {
                // If queuing fails, the loop runs on the calling thread instead, including its
                // sleeps.
                if (!System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(DoSteps)))
                {
                    // Shouldn't happen, but, OK ...
                    m_EventLogger.LogWarn ("ThreadPool.QueueUserWorkItem failed. Using main GUI thread instead ...");
                    DoSteps(null);
                }
            }
        }

        private void DoSteps(object obj)
        {
            while (currentStep <= max_step)
            {
                // On failure, currentStep is left unchanged, so Retry reruns the same step and
                // Continue moves past it.
                if (MyController.DoStep(currentStep) == false)
                {
                    // Problem ...
                    SetLabelText(Label1, MyController.LblMessage);
                    SetLabelText(Label2, MyController.LblMessage2);
                    break;
                }

                // Update progress bar
                SetLabelText(Label1, MyController.LblMessage);
                SetLabelText(Label2, MyController.LblMessage2);
                // The counter is advanced before the progress bar steps, so a later restart begins
                // at the next step.
                currentStep++;
                SetProgressBarStep();

                // The pause also follows the last step, before the completion message box appears.
                Thread.Sleep(WAIT_AFTER_EACH_STEP_SECONDS * 1000); 
            }

            // Runs after both a failure and a full run, so the buttons reflect the controller's
            // choices at that point.
            SetupChoices();

            // True only when no step failed, including when Continue has pushed currentStep past
            // max_step.
            if (currentStep > max_step)
            {
                BeginInvoke(new MethodInvoker(delegate
                {
                    // Do completed message
                    MyController.MessageReady -= new InstallMultiHeadBordersMessageReadyHandler(MyController_MessageReady);
                    dlg = new KioskMessageBox();
                    dlg.TopMost = true;
                    dlg.TextColor = System.Drawing.Color.White;
                    dlg.LabelDatabaseKeys = "Common.OK";
                    dlg.ButtonDatabaseKeys = "Common.SmallDone";
                    dlg.MessageDatabaseKey = "FormInstallBorders.InstallAllBordersFinished";
                    dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    // The box closes on its own after 60 seconds, after which NavigateContinue
                    // still runs.
                    dlg.AutoDismissSeconds = 60;
                    dlg.ShowDialog();
                    dlg = null;

                    // Might as well do auto continue ...
                    MyController.NavigateContinue();
                }));
            }
        }

        /// <summary>
        /// When called from the controller's thread, it re-posts itself to the UI thread and
        /// returns. Otherwise it shows both messages and rebuilds the table.
        /// </summary>
        public void MyController_MessageReady()
        {
            // Called from backend Thread ...
            // http://stackoverflow.com/questions/5132948/beginiveke-not-working

            if (InvokeRequired)
            {
                BeginInvoke(new InstallMultiHeadBordersMessageReadyHandler(MyController_MessageReady));
                return;
            }

            SetLabelText(Label1, MyController.LblMessage);
            SetLabelText(Label2, MyController.LblMessage2);
            UpdateSystemSummaryTable();

            MyController.MessageReady -= new InstallMultiHeadBordersMessageReadyHandler(MyController_MessageReady);
            // The remove-then-add pair leaves exactly one subscription.
            MyController.MessageReady += new InstallMultiHeadBordersMessageReadyHandler(MyController_MessageReady);
            // Repaints the completion box if it is showing.
            if (dlg != null) dlg.Refresh();
        }

        /// <summary>
        /// Calls from worker threads are posted to the UI thread and return before the label
        /// changes.
        /// </summary>
        private void SetLabelText(Label label, string text)
        {
            // Must check this since this is called from many places ...
            if (InvokeRequired)
            {
                SetLabelText_D d = new SetLabelText_D(SetLabelText);
                BeginInvoke(d, new object[] { label, text});
                return;
            }

            label.Text = text;
        }

        /// <summary>
        /// Advances the bar by its Step of 1.
        /// </summary>
        private void SetProgressBarStep()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(SetProgressBarStep));
                return;
            }

            progressBar.PerformStep();
            if (dlg != null) dlg.Refresh();
        }

        /// <summary>
        /// Each button and its caption label take their visibility from the same controller method.
        /// </summary>
        private void SetupChoices()
        {
            // Called from backend Thread ...
            // http://stackoverflow.com/questions/5132948/beginiveke-not-working
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(SetupChoices));
                return;
            }

            btnRetry.Visible    = MyController.ChoiceAvailRetry();
            btnContinue.Visible = MyController.ChoiceAvailContinue();
            btnExit.Visible     = MyController.ChoiceAvailExit();
            RetryLbl.Visible    = MyController.ChoiceAvailRetry();
            ContinueLbl.Visible = MyController.ChoiceAvailContinue();
            ExitLbl.Visible     = MyController.ChoiceAvailExit();

            return;
        }

        /// <summary>
        /// Skips the failed step. If this pushes currentStep past max_step, the loop body does not
        /// run and the completion box shows at once.
        /// </summary>
        private void btnContinue_Click(object sender, EventArgs e)
        {
            m_EventLogger.LogInfo("btnContinue_Click");
            MyController.currentShowChoices = eShowChoices.None;
            SetupChoices();

            // Move to next step
            currentStep++;

            // Hit this hard ...
            DoStepsInit(null);
        }

        /// <summary>
        /// currentStep is not changed, so the loop restarts at the step that failed.
        /// </summary>
        private void btnRetry_Click(object sender, EventArgs e)
        {
            m_EventLogger.LogInfo("btnRetry_Click");
            MyController.currentShowChoices = eShowChoices.None;
            SetupChoices();

            // Go back to same step for retry.
            DoStepsInit(null);
        }

        /// <summary>
        /// Leaves the form without running the remaining steps.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            m_EventLogger.LogInfo("btnExit_Click");
            MyController.NavigateContinue();            
        }

        /// <summary>
        /// Rebuilds the table from scratch on each call; rows follow the dictionary's enumeration
        /// order.
        /// </summary>
        private void UpdateSystemSummaryTable()
        {
            // Called from backend Thread ...
            // http://stackoverflow.com/questions/5132948/beginiveke-not-working
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(UpdateSystemSummaryTable));
                return;
            }


            // Give more info back ...
            SystemSummay_listView.Items.Clear();
            Dictionary<string, HostInfo> hostSlots = MyController.HostSlots;
            foreach (string slot in hostSlots.Keys)
            {
                HostInfo hi = hostSlots[slot];
                string slotDisplay = hi.Slot.ToString() ?? "";
                // For example, a host in slot 14 shows "(APEX)" and one in slot 3 shows "3".
                if (hi.Slot == SLOT_APEX)
                {
                    slotDisplay = "(APEX)";
                } else if (hi.Slot == SLOT_HOST)
                {
                    slotDisplay = "(HOST)";
                }

                // Entries map to the Slot, Hostname, Group and Status columns in order.
                ListViewItem li = new ListViewItem(new string[] 
                {
                    slotDisplay,        // "12"      Slot
                    hi.Hostname,        // "RT00012" Hostname
                    hi.Group,           // "12" or "APEX" 
                    hi.Status,          // "Scanning Network Segment ..." 
                    null
                });
                // A host is shown in red if either its ping result or its avail result is false.
                if (!hi.PingResult || !hi.AvailResult)
                {
                    li.ForeColor = System.Drawing.Color.Red;
                }

                SystemSummay_listView.Items.Add(li);
            }
        }

        /// <summary>
        /// Hides the kiosk's Previous navigation while this form is showing.
        /// </summary>
        public override bool PreviousVisible
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Hides the kiosk's Start Over navigation while this form is showing.
        /// </summary>
        public override bool StartOverVisible
        {
            get
            {
                return false;
            }
        }
    }
}
