using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;


namespace Velneto.PM.CommonForms
{
    /// <summary>
    /// This form serves as a base for the other help forms. It uses the FormAppHelp.IController
    /// to provide the help with context specific values
    /// </summary>
    public class FormAppHelpXL : Velneto.PM.GUIComponents.KioskFormBaseXL, IKioskViewTransition, IKioskActionSettings,
        IKioskVersionLabelSettings
    {
        private System.ComponentModel.Container components = null;
        private LoggingHelper _logger = null;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel helpTextLabel;

        // these are really only used to allow the form to be used in design mode
        private DummyController _dummy = null;

        // Members for holding ViewXml settings
        string _HelpMessageKey = null;
        string _HelpTextKey = null;
        string _HelpAudioKey = null;

        private FormAppHelp.IController MyController
        {
            get
            {
                if ((Controller == null) && (DebugMode))
                {
                    if (_dummy == null)
                    {
                        _dummy = new DummyController(null);
                    }
                    return _dummy;
                }
                else
                {
                    return Controller as FormAppHelp.IController;
                }
            }
        }

        public FormAppHelpXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            // Required Form Designer Support
            InitializeComponent();
            _logger = new LoggingHelper("FormAppHelpXL");
            try
            {
                string helpmsgkey = viewSettings.Navigator.GetAttribute("HelpMessageKey","");
                if ((helpmsgkey != null) && (helpmsgkey.Length > 0))
                {
                    _HelpMessageKey = helpmsgkey;
                }
                helpmsgkey = viewSettings.Navigator.GetAttribute("HelpTextKey","");
                if ((helpmsgkey != null) && (helpmsgkey.Length > 0))
                {
                    _HelpTextKey = helpmsgkey;
                }
                helpmsgkey = viewSettings.Navigator.GetAttribute("HelpAudioKey","");
                if ((helpmsgkey != null) && (helpmsgkey.Length > 0))
                {
                    _HelpAudioKey = helpmsgkey;
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarn("Problem getting values from ViewXml. Exception={0}", ex.ToString());
            }
        }

        /// <summary>
        /// Clean up any resources being used.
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.helpTextLabel = new TransparentLabel();
            this.SuspendLayout();

            this.helpTextLabel.DatabaseKey = null;
            this.helpTextLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.helpTextLabel.FontCategory = TextCategory.HelpMessage;
            this.helpTextLabel.ForeColor = System.Drawing.Color.White;
            this.helpTextLabel.IdentifierForControl = null;
            this.helpTextLabel.Location = new System.Drawing.Point(70, 176);
            this.helpTextLabel.Name = "helpTextLabel";
            this.helpTextLabel.Size = new System.Drawing.Size(1279, 729);
            this.helpTextLabel.StaticContentControl = true;
            this.helpTextLabel.TabIndex = 8;
            this.helpTextLabel.Text = "helpTextLabel";
            this.helpTextLabel.TextAlignLocked = false;
            this.helpTextLabel.TextColorKey = null;
            this.helpTextLabel.TextDatabaseKey = null;
            this.helpTextLabel.TextFontCategory = TextCategory.HelpMessage;
            this.helpTextLabel.TextMargin = 0;
            this.helpTextLabel.TextOpacity = 255;
            this.helpTextLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.helpTextLabel.TextUseParentText = true;
            this.helpTextLabel.Trimming = System.Drawing.StringTrimming.Word;

            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.helpTextLabel);
            this.MessageTextKey = "FormAppHelp.Message";
            this.Name = "FormAppHelpXL";
            this.ShowInTaskbar = false;
            this.Text = "FormAppHelpXL";
            this.Controls.SetChildIndex(this.helpTextLabel, 0);
            this.ResumeLayout(false);
        }
        #endregion

        public void KioskViewActivated()
        {
            MyController.EnteringForm();

            MessageTextKey = (String.IsNullOrEmpty(_HelpMessageKey)) ? MyController.GetHelpMessageKey() : _HelpMessageKey;
            helpTextLabel.DatabaseKey = (String.IsNullOrEmpty(_HelpTextKey)) ? MyController.GetHelpTextKey() : _HelpTextKey;

            AudioKey = (String.IsNullOrEmpty(_HelpAudioKey))? MyController.GetHelpAudioKey() : _HelpAudioKey; 
#if DEBUG
            // Log mis-configured ViewSettings
            if (String.IsNullOrEmpty(AudioKey))
            {
                _logger.LogWarn("AudioKey is null, probable configuration error");
            }
#endif

            PlayAudio();
        }

        #region IKioskActionSettings Members
        public bool ActionVisible
        {
            get { return true; }
        }

        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        public string ActionTextKey
        {
            get { return "Common.Continue"; }
        }
        #endregion


        #region IKioskNavButtonSettings Members

        public override bool PreviousVisible
        {
            get
            {
                return true;
            }
        }
       
        public override string PreviousTextKey
        {
            get
            {
                return null; // use the default value for buttons, no override
            }
        }

        public override string PreviousBtnKey
        {
            get
            {
                return null; // use the default value for buttons, no override
            }
        }

        public override bool StartOverVisible
        {
            get
            {
                return true;
            }
        }

       public override string StartOverTextKey
        {
            get
            {
                return null; // use the default value for buttons, no override
            }
        }

        public override string StartOverBtnKey
        {
            get
            {
                return null; // use the default value for buttons, no override
            }
        }
        #endregion

        #region IKioskFrameworkHandler
        public override void HandleAction()
        {
            base.HandleAction();
        }

        public override void HandlePrevious()
        {
            base.HandlePrevious();
        }

        protected override bool VerifyPrevious()
        {
            return base.VerifyPrevious();
        }

        public override bool HandleStartOver()
        {
            return base.HandleStartOver();
        }

        protected override bool VerifyStartOver()
        {
            return base.VerifyStartOver();
        }

        public override void HandleTimeout()
        {
            base.HandleTimeout();
        }

        public override bool QueueManagerButtonVisible
        {
            get { return true; }
        }

        public override bool QueueManagerButtonVisibleWhenIdle
        {
            get { return false; }
        }


        #endregion

        #region IKioskVersionLabelSettings
        public virtual bool VersionLabelVisible
        {
            get { return true; }
        }
        #endregion IKioskVersionLabelSettings
        
        #region DummyController
        // this class is used for design-mode form support only
        public class DummyController : KioskFormController, FormAppHelp.IController
        {
			public DummyController(Navigator navigator) : base(navigator) {}

            public void EnteringForm() { }

            public string GetHelpMessageKey()
            {
                return "Read the message below for help.";
            }

            public string GetHelpTextKey()
            {
                return "Seize the day.";
            }

            public string GetBackgroundPanel()
            {
                return "Setup.Panel";
            }

            public string GetHelpAudioKey()
            {
                return "Crib.AppHelpAudio";
            }

            public ViewChange ShouldShowForm()
            {
                return ViewChange.OK;
            }

        }
        #endregion
    }
}
