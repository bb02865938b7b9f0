/*
 * Setup kiosk screen that shows the activity report and lets the hard-key action copy it. On each
 * activation it tells the controller the user has arrived, then rebuilds the report file under the
 * diagnostics root and lists its lines one per row. The hard-key action hands that same file path
 * to the controller's SaveTo. The report path is fixed once in the constructor and shared by
 * loading and saving.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.ActivityReport;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.Setup
{
    public class FormSetupViewActivityLogXL : SetupKioskFormBaseXL, IKioskViewTransition, Microsoft.ApplicationBlocks.UIProcess.IKioskActionSettings
    {
        private System.ComponentModel.Container components = null;
        private Velneto.PM.ActivityReport.ActivityReport actRpt;
        private LoggingHelper _logger;
        /// <summary>
        /// Uses an "as" cast, so this is null when the assigned controller does not implement this
        /// interface, and the calls through it would then throw.
        /// </summary>
        private FormSetupViewActivityLog.IController MyController
        {
            get { return Controller as FormSetupViewActivityLog.IController; }
        }
        private System.Windows.Forms.ListBox LogFilelistBox;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel RptLabel;
        string _logfilename;

        /// <summary>
        /// Constructor.
        /// </summary>
        public FormSetupViewActivityLogXL(ViewSettings viewSettings) : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            _logger = new LoggingHelper("FormSetupViewActivityLogXL");
            actRpt = new Velneto.PM.ActivityReport.ActivityReport();
            // Built once per form instance, so every later load and save in this form uses this
            // same file.
            _logfilename = System.IO.Path.Combine(PathAccessor.GetPath("diags-root"), Velneto.PM.ActivityReport.ActivityReport.DefaultReportFileName);
        }

        protected override void Dispose( bool disposing )
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.LogFilelistBox = new System.Windows.Forms.ListBox();
            this.RptLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // LogFilelistBox
            // 
            this.LogFilelistBox.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LogFilelistBox.HorizontalScrollbar = true;
            this.LogFilelistBox.ItemHeight = 16;
            this.LogFilelistBox.Location = new System.Drawing.Point(42, 187);
            this.LogFilelistBox.Name = "LogFilelistBox";
            this.LogFilelistBox.Size = new System.Drawing.Size(660, 570);
            this.LogFilelistBox.TabIndex = 10;
            // 
            // RptLabel
            // 
            this.RptLabel.DatabaseKey = "FormSetupActivityLog.Message";
            this.RptLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.RptLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NumeralsSetup;
            this.RptLabel.ForeColor = System.Drawing.Color.White;
            this.RptLabel.IdentifierForControl = null;
            this.RptLabel.Location = new System.Drawing.Point(42, 140);
            this.RptLabel.Name = "RptLabel";
            this.RptLabel.Size = new System.Drawing.Size(627, 35);
            this.RptLabel.StaticContentControl = true;
            this.RptLabel.TabIndex = 12;
            this.RptLabel.Text = "Activity Report";
            this.RptLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.RptLabel.TextAlignLocked = false;
            this.RptLabel.TextColorKey = null;
            this.RptLabel.TextDatabaseKey = "FormSetupActivityLog.Message";
            this.RptLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NumeralsSetup;
            this.RptLabel.TextMargin = 0;
            this.RptLabel.TextOpacity = ((byte)(255));
            this.RptLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.RptLabel.TextUseParentText = true;
            this.RptLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormSetupViewActivityLogXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.RptLabel);
            this.Controls.Add(this.LogFilelistBox);
            this.MessageTextKey = "FormSetupViewActivityLog.Message";
            this.Name = "FormSetupViewActivityLogXL";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupViewActivityLogXL";
            this.Controls.SetChildIndex(this.LogFilelistBox, 0);
            this.Controls.SetChildIndex(this.RptLabel, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// This is the method that is called when the view is activated.
        /// </summary>
        public void KioskViewActivated()
        {
            //tell controller user has arrived so short timeout i.e. screen saver disable can work
            MyController.EnteringForm();
            // Runs after EnteringForm, so the controller is notified even if building or reading
            // the report then fails.
            LoadLogFile();
        }
        /// <summary>
        /// This method is called when the hard-key action is pressed while on this screen.
        /// </summary>
        public override void HandleAction()
        {
            // Nothing is regenerated here; the file saved is whatever the last activation wrote to
            // this path.
            MyController.SaveTo(_logfilename);
        }
        
        /// <summary>
        /// This method always returns true If no user is specified to perform a screen action
        /// </summary>
        protected override bool VerifyStartOver()
        {
            // Start-over is never blocked on this screen.
            return true;
        }

        /// <summary>
        /// Indicates if the Hard Key action for this screen is visible or not.
        /// </summary>
        public bool ActionVisible
        {
            get { return true; }
        }

        /// <summary>
        /// Returns the graphic key for the hard key prompt.
        /// </summary>
        public string ActionGraphicKey
        {
            get { return "Common.Install"; }
        }

        /// <summary>
        /// Returns the text key for the hard key prompt.
        /// </summary>
        public string ActionTextKey
        {
            get { return "Setup.CopyDiags"; }
        }

        /// <summary>
        /// This Method should fill the listbox with the lines of the activity log file to be shown on the View
        /// </summary>
        public void LoadLogFile()
        {
            // Clearing first keeps repeated activations from appending a second copy of the
            // report.
            LogFilelistBox.Items.Clear();
            // The file is read only when creating the report succeeds; on failure the list stays
            // empty and only an error is logged.
            if(actRpt.CreateActivityReport(_logfilename))
            {
                try
                {
                    using (System.IO.StreamReader r = new System.IO.StreamReader(_logfilename))
                    {
                        string Line;
                        while ((Line = r.ReadLine()) != null)
                        {
                            // Each file line becomes one list item; long lines rely on the
                            // horizontal scrollbar set in InitializeComponent.
                            LogFilelistBox.Items.Add(Line);
                        }
                    }
                }
                catch(System.Exception e)
                {
                    // Only the message is logged, and any lines added before the failure stay in
                    // the list.
                    _logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message);
                }
            }
            else
			{
				_logger.LogErr("Unable to create ActivityRpt");
			}

        }

    }
}
