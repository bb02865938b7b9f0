/*
 * When the kiosk view is activated, the form asks its controller for a block of text and lists it
 * line by line in a Courier New list box under a label and a background panel image. The
 * controller is the base Controller, or in debug mode without one a DummyController that returns
 * fixed text. The form also reports action settings that hide the action button while still naming
 * its graphic and text keys. Any exception while filling the list is logged as a warning rather
 * than passed on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Timers;
using System.Windows.Forms;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Network
{
	/// <summary>
	/// Summary description for FormSetupNetworkViewConfig.
	/// </summary>
	public class FormSetupNetworkViewConfig : SetupKioskFormBase , IKioskViewTransition , IKioskActionSettings
    {
        #region Private Members
        private System.ComponentModel.Container components = null;
        private LoggingHelper _logger;        
        /// <summary>
        /// Filled only by LoadLogFile, one item per non-empty line of the controller's Output.
        /// </summary>
        private ListBox LogFilelistBox;        
        private DummyController _dummy;        
        private TransparentLabel RptLabel;
        private ImageBox backPlatform;
       #endregion

        #region Constructor
        /// <summary>
        /// The logger is created after InitializeComponent, so it is not available during designer
        /// setup.
        /// </summary>
        public FormSetupNetworkViewConfig(ViewSettings viewSettings) : base (viewSettings)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            _logger = new LoggingHelper("FormSetupNetworkViewConfig");           
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then always defers to the
        /// base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.LogFilelistBox = new System.Windows.Forms.ListBox();
            this.backPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.RptLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // LogFilelistBox
            // 
            this.LogFilelistBox.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LogFilelistBox.HorizontalScrollbar = true;
            this.LogFilelistBox.ItemHeight = 16;
            this.LogFilelistBox.Location = new System.Drawing.Point(37, 136);
            this.LogFilelistBox.Name = "LogFilelistBox";
            this.LogFilelistBox.Size = new System.Drawing.Size(638, 580);
            this.LogFilelistBox.TabIndex = 10;
            // 
            // backPlatform
            // 
            this.backPlatform.DatabaseKey = "Setup.Panel";
            this.backPlatform.Location = new System.Drawing.Point(0, 81);
            this.backPlatform.Name = "backPlatform";
            this.backPlatform.Size = new System.Drawing.Size(704, 679);
            this.backPlatform.TabIndex = 11;
            // 
            // RptLabel
            // 
            this.RptLabel.DatabaseKey = "FormSetupNetworkViewConfig.Message";
            this.RptLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.RptLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Paragraph;
            this.RptLabel.ForeColor = System.Drawing.Color.White;
            this.RptLabel.Location = new System.Drawing.Point(42, 105);
            this.RptLabel.Name = "RptLabel";
            this.RptLabel.Size = new System.Drawing.Size(627, 22);
            this.RptLabel.TabIndex = 12;
            this.RptLabel.Text = "IPConfig";
            this.RptLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.RptLabel.TextAlignLocked = false;
            this.RptLabel.TextColorKey = null;
            this.RptLabel.TextDatabaseKey = "FormSetupNetworkViewConfig.Message";
            this.RptLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Paragraph;
            this.RptLabel.TextMargin = 0;
            this.RptLabel.TextOpacity = ((byte)(255));
            this.RptLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.RptLabel.TextUseParentText = true;
            this.RptLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormSetupNetworkViewConfig
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.RptLabel);
            this.Controls.Add(this.LogFilelistBox);
            this.Controls.Add(this.backPlatform);
            this.MessageTextKey = "FormSetupNetworkViewConfig.Message";
            this.Name = "FormSetupNetworkViewConfig";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupNetworkViewConfig";
            this.Controls.SetChildIndex(this.backPlatform, 0);
            this.Controls.SetChildIndex(this.LogFilelistBox, 0);
            this.Controls.SetChildIndex(this.RptLabel, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region Events
        /// <summary>
        /// EnteringForm runs before LoadLogFile, so any work the controller does on entry happens
        /// before Output is read.
        /// </summary>
        public void KioskViewActivated()
        {
            MyController.EnteringForm();
            LoadLogFile();
        }
        #endregion

        #region VerifyStartOver()
        protected override bool VerifyStartOver()
        {
            return true;
        }
        #endregion

        #region IKioskActionSettings
        /// <summary>
        /// The action is hidden, although its graphic and text keys are still supplied below.
        /// </summary>
        public bool ActionVisible
        {
            get { return false; }
        }
        public string ActionGraphicKey
        {
            get { return "Common.Install"; }
        }
        public string ActionTextKey
        {
            get { return "Setup.CopyDiags"; }
        }

        #endregion

        #region IController
        /// <summary>
        /// Besides the entry notification, the controller must expose the text that LoadLogFile
        /// splits into lines.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            string Output { get; }
        }
        #endregion

        #region controller
        /// <summary>
        /// A DummyController is used only when Controller is null and DebugMode is on; otherwise a
        /// controller not implementing this IController gives null and LoadLogFile logs the
        /// resulting exception.
        /// </summary>
        private IController MyController
        {
            get
            {
                if ((Controller == null) && (DebugMode))
                {
                    if (_dummy == null)
                    {
                        _dummy = new DummyController(null);
                    }
                    return _dummy as IController;
                }
                else
                {
                    return Controller as IController;
                }
            }
        }


        #endregion

        #region LoadLogFile()
        /// <summary>
        /// Clears first so repeated activations do not append to old lines. For example, an Output
        /// of "a\r\n\r\nb" yields lines "a", "" and "b"; the empty one is skipped, leaving two
        /// items.
        /// </summary>
        public void LoadLogFile()
        {
            LogFilelistBox.Items.Clear();

            try
            {

                // A null Output makes the StringReader constructor throw ArgumentNullException,
                // which the catch below logs, leaving the list empty.
                using (StringReader reader = new StringReader(MyController.Output))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // ReadLine splits on \r, \n and \r\n, so a returned line holds no
                        // terminator, this search gives -1, and crlf becomes the full line length.
                        int crlf = line.IndexOfAny(new char[] { '\n', '\r' });

                        if (crlf < 0)
                        {
                            crlf = line.Length;
                        }

                        // A zero length means a blank line, which is left out of the list.
                        if (crlf > 0)
                        {
                            LogFilelistBox.Items.Add(line.Substring(0, crlf));
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                // Only the exception message is logged, at warning severity; whatever lines were
                // added before the failure stay in the list.
                _logger.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow, ex.Message);
            }
        }
        #endregion

        #region class DummyController

        /// <summary>
        /// Its fixed Output has no line breaks, so in debug mode the list shows exactly one item.
        /// </summary>
        public class DummyController : KioskFormController, IController
        {
            public DummyController(Navigator navigator)
                : base(navigator)
            {
            }

            public void EnteringForm()
            {
            }

            public string Output
            {
                get { return "bogus test output"; }
            }

            public ViewChange ShouldShowForm()
            {
                return ViewChange.AcceptShow;                        // default action.
            }
        }
        #endregion
    }
}
