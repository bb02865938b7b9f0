/*
 * Shows the lines of a configured text file in a list box on a kiosk setup screen and lets the
 * operator type a string on an on-screen keyboard to find and select the first line that contains
 * it. The constructor reads the file path, a line-prefix filter, the maximum search length and
 * whether text is required from the view's navigator attributes, falling back to constants when
 * the last two cannot be parsed. Each activation notifies the controller and then reloads the
 * file, and the Find button gets text through showKeyboard before scanning the loaded lines.
 */
#region using ...
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.CMSSupport;
#endregion using ...

namespace Velneto.PM.Views.Setup
{

    /// <summary> Remote order history view that lists the lines of a log file
    /// and lets the remote operator search them for a string.
    /// </summary> 
    public class FormViewRemoteOrderHistoryXL : SetupKioskFormBaseXL, IKioskViewTransition, IKioskActionSettings
	{
		#region Private Properties 
		        private System.ComponentModel.Container components = null;
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel FindimageButton;
        private ListBox LogFilelistBox;
        private string _logfilename;
        private int _maxSearchStrLength;
        private bool _ifSearchStrRequired;

        private const int MAXSEARCHSTRLEN = 30;
        private const bool IFSEARCHSTRREQUIRED = false;
        #endregion Private Properties 

		 #region Properties
		/// <summary>
		/// The as cast yields null when the current controller does not implement this interface.
		/// </summary>
		private FormViewRemoteOrderHistory.IController MyController  { get { return Controller as FormViewRemoteOrderHistory.IController; } }
		#endregion Properties 

		#region Constructors
		/// <summary> 
		/// Initializes a new instance of the class, "FormViewRemoteOrderHistoryXL". 
		/// </summary> 
		/// <param name="viewSettings"> View Settings from the Controller class </param>
        public FormViewRemoteOrderHistoryXL(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
            _logger = new LoggingHelper("FormViewRemoteOrderHistoryXL");

            // A missing attribute gives an empty path, and the failure to open it surfaces later
            // in LoadLogFile, not here.
            _logfilename = viewSettings.Navigator.GetAttribute("LogFilePathName", "");
            _logfilename = Velneto.RetailPlatform.Config.PathAccessor.Qualify(_logfilename);

            // Lines starting with this prefix are left out of the list; an empty value keeps every
            // line.
            _filterOut = viewSettings.Navigator.GetAttribute("FilterOut", "");

            try
            {
                // A missing, non-numeric or out-of-range value makes Parse throw, so the limit
                // becomes 30. A negative number parses without error and is used as it stands.
                _maxSearchStrLength = Int32.Parse(viewSettings.Navigator.GetAttribute("MaxSearchStrLength", ""));
            }
            catch (Exception)
            {
                _maxSearchStrLength = MAXSEARCHSTRLEN;
                _logger.LogEvent(EventSeverity.Warning, EventCategory.Undefined, "MaxSearchStrLength has not been set, the default value will be used.");

            }
            try
            {
                // Only "true" or "false" (in any case) parse; anything else, including an empty
                // attribute, falls back to false.
                _ifSearchStrRequired = System.Boolean.Parse(viewSettings.Navigator.GetAttribute("IfRequireStr", ""));
            }
            catch (Exception)
            {
                _ifSearchStrRequired = IFSEARCHSTRREQUIRED;
                _logger.LogEvent(EventSeverity.Warning, EventCategory.Undefined, "IfRequireStr has not been set, the default value will be used.");
            }
            
        }
        #endregion Constructors

        #region Overrides
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
        }
        #endregion

        #region InitializeComponent

		#region Windows Form Designer generated code 
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor. 
		/// </summary> 
		private void InitializeComponent()
        {
            this.FindimageButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.LogFilelistBox = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // FindimageButton
            // 
            this.FindimageButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.FindimageButton.Checked = false;
            this.FindimageButton.DatabaseKey = "TED.Button";
            this.FindimageButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.FindimageButton.Hilighted = false;
            this.FindimageButton.IdentifierForControl = null;
            this.FindimageButton.Location = new System.Drawing.Point(1211, 453);
            this.FindimageButton.Name = "FindimageButton";
            this.FindimageButton.SecureLogging = false;
            this.FindimageButton.Size = new System.Drawing.Size(150, 150);
            this.FindimageButton.StaticContentControl = true;
            this.FindimageButton.TabIndex = 7;
            this.FindimageButton.Text = null;
            this.FindimageButton.TextAlignLocked = false;
            this.FindimageButton.TextColorKey = "Dialog.ButtonText";
            this.FindimageButton.TextDatabaseKey = "Common.Find";
            this.FindimageButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.FindimageButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.FindimageButton.TextMargin = 0;
            this.FindimageButton.TextOpacity = ((byte)(255));
            this.FindimageButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.FindimageButton.TextUseParentText = false;
            this.FindimageButton.Trimming = System.Drawing.StringTrimming.Word;
            this.FindimageButton.UseVisualStyleBackColor = true;
            this.FindimageButton.Click += new System.EventHandler(this.FindStringButton_Click);
            // 
            // LogFilelistBox
            // 
            this.LogFilelistBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LogFilelistBox.HorizontalScrollbar = true;
            this.LogFilelistBox.ItemHeight = 20;
            this.LogFilelistBox.Location = new System.Drawing.Point(42, 187);
            this.LogFilelistBox.Name = "LogFilelistBox";
            this.LogFilelistBox.Size = new System.Drawing.Size(1056, 724);
            this.LogFilelistBox.TabIndex = 10;
            // 
            // FormViewRemoteOrderHistoryXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.FindimageButton);
            this.Controls.Add(this.LogFilelistBox);
            this.MessageTextKey = "FormViewRemoteOrderHistory.Message";
            this.Name = "FormViewRemoteOrderHistoryXL";
            this.ShowInTaskbar = false;
            this.Text = "FormViewRemoteOrderHistoryXL";
            this.Controls.SetChildIndex(this.LogFilelistBox, 0);
            this.Controls.SetChildIndex(this.FindimageButton, 0);
            this.ResumeLayout(false);

        }
		#endregion

		#endregion InitializeComponent

		#region Events
		/// <summary> 
		/// Functionality to run when a view is activated.
		/// </summary> 
		public void KioskViewActivated()
		{
			// The controller is told about entry before the file is reloaded, so every activation
			// shows the file as it is now.
			MyController.EnteringForm();
            LoadLogFile();
        }

        protected override Boolean VerifyStartOver()
        {
            // Always allows start over, whatever the view's state.
            return true;

        }

        private void FindStringButton_Click(object sender, EventArgs e)
        {
            string inputstr = showKeyboard("", _maxSearchStrLength, _ifSearchStrRequired);
            // showKeyboard returns null on cancel or when no keyboard could be created; both that
            // and an empty string skip the search.
            if ((inputstr != null) && (inputstr !=""))
            {
                bool found = false;
                // Only the first matching line is selected, so searching again for the same text
                // selects the same line.
                for (int i = 0; i < LogFilelistBox.Items.Count; i++)
                {
                    // The cast holds because LoadLogFile only ever adds strings.
                    String str = (String)LogFilelistBox.Items[i];
                    // Both sides are upper-cased, so the match ignores case: searching "err" finds
                    // a line containing "ERROR".
                    if (str.ToUpper().IndexOf(inputstr.ToUpper()) >= 0)
                    {
                        _logger.LogEvent(EventSeverity.Informational, EventCategory.ControlFlow, "FormRemoteOrderHistory: Found [" + inputstr + "] at index [" + i + "]");
                        LogFilelistBox.SetSelected(i, true);
                        found = true;
                        break; 
                    }
                }
                if (found == false)
                {
                    _logger.LogEvent(EventSeverity.Informational, EventCategory.ControlFlow, "FormRemoteOrderHistory: Cant find: [" + inputstr + "]");
                    // A modal message box reports the miss and is disposed once the user closes
                    // it.
                    KioskMessageBoxXL askWindow = new KioskMessageBoxXL();
                    askWindow.TextColor = Color.Red;
                    askWindow.LabelDatabaseKeys = "Common.OK";
                    askWindow.ButtonDatabaseKeys = "Dialog.Button.Yes";
                    askWindow.MessageDatabaseKey = "Common.NotFound";
                    askWindow.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    askWindow.ShowDialog();
                    askWindow.Dispose();
                    askWindow = null;
                }
            }
        }
        private string _filterOut;

        /// <summary>
        /// The text comes back only when the dialog ends with OK. A failure to create the keyboard,
        /// an exception inside the dialog, or any other result gives null.
        /// </summary>
        protected string showKeyboard(string inString, int maxLength, bool required)
        {
            IKeyboard dialog = null;
            string outString = null;
            DialogResult askerResult;

            try
            {
                dialog = KeyboardFactoryXL.getKeyboardDialog();
            }
            catch (Exception ip)
            {
                _logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, ip.Message);
                return null;
            }

            // Passing required on to the keyboard lets the dialog itself enforce whether an empty
            // entry is accepted.
            dialog.setTextRequired(required);
            dialog.setNumberOfLines(1);
            dialog.setMaxLineLength(maxLength);
            dialog.setLineText(1, "");              // the prefix
            dialog.setLineText(2, inString);        // the initial string
            dialog.setLineText(3, "");              // the suffix
            dialog.setAudioTag(null);               // no audio

            try
            {
                askerResult = dialog.doTheDialog(this);

            }
            catch (Exception ip)
            {

                _logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, ip.Message);
                // Treating the exception as Abort keeps outString null, so callers see it the same
                // way as a cancel.
                askerResult = DialogResult.Abort;
            }

            if (askerResult == DialogResult.OK)
            {
                outString = dialog.getLineText(2);
            }

            return outString;

        }
        #endregion Events

        #region IKioskActionSettings Members
        
		/// <summary>
		/// The action button is hidden, so the graphic and text keys below only matter if this
		/// returns true.
		/// </summary>
		public bool ActionVisible
		{
			get { return false; }
		}

		public string ActionGraphicKey
		{
			get{return "Navigate.Action.Done";}
		}

		public string ActionTextKey
		{
			get{return "PM2K_CONTINUE_LBL";}
		}

		#endregion
        public void LoadLogFile()

        {
            try
            {
                // Clearing first stops repeated activations from appending the file again.
                if (LogFilelistBox.Items.Count > 0)
                {
                    LogFilelistBox.Items.Clear();
                }
                // Any open or read error, such as a missing file or empty path, is caught below
                // and logged. Because the list was cleared first, it may then be empty or hold
                // only the lines read before the error.
                using (StreamReader sr = new StreamReader(_logfilename))
                {
                    string s;
                    while ((s = sr.ReadLine()) != null)
                    {
                        // With FilterOut set to "#", a line "#start" is dropped while "start #" is
                        // kept, because only the start of each line is checked.
                        if (_filterOut == null || _filterOut.Length <= 0 || !s.StartsWith(_filterOut))
                        {
                            this.LogFilelistBox.Items.Add(s);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message);
            }

        }
    }
}
