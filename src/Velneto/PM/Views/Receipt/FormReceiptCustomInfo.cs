/*
 * A kiosk setup screen for editing up to five custom receipt text lines through a controller. On
 * activation it loads the controller's current values, one shared length limit and the visibility
 * of lines two to five into the text boxes, then focuses the first box. Each line's button opens
 * an on-screen keyboard seeded with that box's text, and writes the result back only when the
 * dialog ends with OK. Saving and the verify check both push all five box values into the
 * controller and call ChangesMadeVerify before saving or reading ChangesMade. When no controller
 * is attached and DebugMode is on, a lazily built DummyController answers instead.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Keyboards;


namespace Velneto.PM.Views.Receipt
{
    /// <summary>
    /// All controller access goes through MyController, so the form depends only on IController
    /// plus the base class's Controller and DebugMode.
    /// </summary>
    public class FormReceiptCustomInfo : SetupKioskFormBase, IKioskViewTransition, IKioskActionSettings
    {
        /// <summary>
        /// Controller interface that allows for interacting with the receipt custom info form.
        /// </summary>
        public interface IController
        {
            /// <summary>
            /// The five getters feed KioskViewActivated, which copies each value into the matching
            /// text box.
            /// </summary>
            string getCustomInfoValue1();
            string getCustomInfoValue2();
            string getCustomInfoValue3();
            string getCustomInfoValue4();
            string getCustomInfoValue5();
            /// <summary>
            /// The setters receive the raw box text from both HandleAction and PromptForVerify.
            /// </summary>
            void setCustomInfoValue1(string val);
            void setCustomInfoValue2(string val);
            void setCustomInfoValue3(string val);
            void setCustomInfoValue4(string val);
            void setCustomInfoValue5(string val);

            /// <summary>
            /// One limit serves all five boxes as MaxLength and is also passed on to the keyboard
            /// dialog.
            /// </summary>
            int getMaxCustomInfoLength();
            /// <summary>
            /// The form always calls this after all five setters and before reading ChangesMade or
            /// calling SaveAllSettings.
            /// </summary>
            void ChangesMadeVerify();
            bool SaveAllSettings();

            void EnteringForm();

            bool ChangesMade { get; }

            /// <summary>
            /// These switch the box, button and label of lines two to five together; line one has
            /// no switch and stays visible.
            /// </summary>
            bool ShowCustomInfoValue2 { get; }
            bool ShowCustomInfoValue3 { get; }
            bool ShowCustomInfoValue4 { get; }
            bool ShowCustomInfoValue5 { get; }
        }

        /// <summary>
        /// Returns empty text, a limit of 48, every line visible, ChangesMade true and a successful
        /// save, and it is built with a null navigator.
        /// </summary>
        public class DummyController : KioskFormController, IController
        {
            public DummyController(Navigator navigator)
                : base(navigator)
            {
            }

            #region IController Members

            public string getCustomInfoValue1() { return ""; }
            public string getCustomInfoValue2() { return ""; }
            public string getCustomInfoValue3() { return ""; }
            public string getCustomInfoValue4() { return ""; }
            public string getCustomInfoValue5() { return ""; }
            public void setCustomInfoValue1(string val) { }
            public void setCustomInfoValue2(string val) { }
            public void setCustomInfoValue3(string val) { }
            public void setCustomInfoValue4(string val) { }
            public void setCustomInfoValue5(string val) { }
            public int getMaxCustomInfoLength() { return 48; }
            public void ChangesMadeVerify() { }
            public bool SaveAllSettings() { return true; }
            public void EnteringForm() { }
            /// <summary>
            /// Because this is true, PromptForVerify returns true whenever the dummy is in use.
            /// </summary>
            public bool ChangesMade { get { return true; } }
            public ViewChange ShouldShowForm() { return ViewChange.Backward; }
            public bool ShowCustomInfoValue2 { get { return true; } }
            public bool ShowCustomInfoValue3 { get { return true; } }
            public bool ShowCustomInfoValue4 { get { return true; } }
            public bool ShowCustomInfoValue5 { get { return true; } }


            #endregion
        }

        #region MVC Related Methods

        // If a controller can not be found, we can use a dummy controller is DEBUG mode is on.
        IController MyController
        {
            get
            {
                // The fallback applies only when no controller is set and DebugMode is on;
                // otherwise the as-cast yields null for a controller that does not implement
                // IController, which HandleAction and PromptForVerify check for.
                if (Controller == null && DebugMode)
                {
                    // The dummy is created once and then reused, so repeated reads of this
                    // property return the same object.
                    if (_dummy == null)
                        _dummy = new DummyController(null);
                    return _dummy;
                }
                return Controller as IController;
            }
        }


        #endregion

        /// <summary>
        /// Stays null, so Dispose skips disposing it.
        /// </summary>
        System.ComponentModel.Container components = null;
        /// <summary>
        /// Created in the constructor and used by the button handlers and showKeyboard.
        /// </summary>
        Velneto.RetailPlatform.Logging.LoggingHelper _logger = null; 
        DummyController _dummy;
        RetailPlatform.Gui.WinForm.BorderPanel borderPanel;
        Velneto.RetailPlatform.Gui.WinForm.TransparentLabel titleTextLabel;
        Velneto.RetailPlatform.Gui.WinForm.TransparentLabel customText1Label;
        Velneto.RetailPlatform.Gui.WinForm.TransparentLabel customText2Label;
        Velneto.RetailPlatform.Gui.WinForm.TransparentLabel customText3Label;
        Velneto.RetailPlatform.Gui.WinForm.TransparentLabel customText4Label;
        Velneto.RetailPlatform.Gui.WinForm.TransparentLabel customText5Label;
        private System.Windows.Forms.TextBox customText1;
        private System.Windows.Forms.TextBox customText2;
        private System.Windows.Forms.TextBox customText3;
        private System.Windows.Forms.TextBox customText4;
        private System.Windows.Forms.TextBox customText5;
        private ImageButton customText1Btn;
        private ImageButton customText2Btn;
        private ImageButton customText3Btn;
        private ImageButton customText4Btn;
        private ImageButton customText5Btn;
        private BorderPanel borderPanel1;
        private ImageBox horizRule;

        #region Constructors
        public FormReceiptCustomInfo(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormReceiptCustomInfo");

            // Priority goes to custom settings.  
            try
            {
                // This must run after InitializeComponent, which sets MessageTextKey to
                // "FormReceiptCustomInfo.Message"; a null or empty attribute keeps that default.
                // Any exception jumps to the empty catch, so if reading MessageText throws,
                // HeadingText is never read.
                string setting = viewSettings.Navigator.GetAttribute("MessageText", "");
                if ((setting != null)&&(setting.Length>0))
                {
                    MessageTextKey = setting;
                }

                // optionally sent Heading Text
                setting = viewSettings.Navigator.GetAttribute("HeadingText", "");
                // A non-empty HeadingText replaces the title label's text key that the designer
                // set.
                if ((setting != null)&&(setting.Length>0))
                {
                    titleTextLabel.TextDatabaseKey = setting;
                }
            }
            catch (Exception)
            {
            }

        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// This method is required for Windows Form Designer support.
        /// Do not change the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.titleTextLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.customText1Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.customText2Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.customText3Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.customText4Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.customText5Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.customText1 = new System.Windows.Forms.TextBox();
            this.customText2 = new System.Windows.Forms.TextBox();
            this.customText3 = new System.Windows.Forms.TextBox();
            this.customText4 = new System.Windows.Forms.TextBox();
            this.customText5 = new System.Windows.Forms.TextBox();
            this.customText1Btn = new RetailPlatform.Gui.WinForm.ImageButton();
            this.customText2Btn = new RetailPlatform.Gui.WinForm.ImageButton();
            this.customText3Btn = new RetailPlatform.Gui.WinForm.ImageButton();
            this.customText4Btn = new RetailPlatform.Gui.WinForm.ImageButton();
            this.customText5Btn = new RetailPlatform.Gui.WinForm.ImageButton();
            this.horizRule = new RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // borderPanel1
            // 
            this.borderPanel1.DatabaseKey = "Setup.Panel";
            this.borderPanel1.Location = new System.Drawing.Point(0, 81);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(704, 679);
            this.borderPanel1.TabIndex = 7;
            // 
            // titleTextLabel
            // 
            this.titleTextLabel.DatabaseKey = "FormReceiptCustomInfo.titleTextLabel";
            this.titleTextLabel.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold);
            this.titleTextLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextFontHeadingLabel;
            this.titleTextLabel.ForeColor = System.Drawing.Color.White;
            this.titleTextLabel.Location = new System.Drawing.Point(52, 102);
            this.titleTextLabel.Name = "titleTextLabel";
            this.titleTextLabel.Size = new System.Drawing.Size(612, 22);
            this.titleTextLabel.TabIndex = 0;
            this.titleTextLabel.Text = "titleTextLabel";
            this.titleTextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.titleTextLabel.TextAlignLocked = false;
            this.titleTextLabel.TextColorKey = null;
            this.titleTextLabel.TextDatabaseKey = "FormReceiptCustomInfo.titleTextLabel";
            this.titleTextLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextFontHeadingLabel;
            this.titleTextLabel.TextMargin = 0;
            this.titleTextLabel.TextOpacity = 255;
            this.titleTextLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.titleTextLabel.TextUseParentText = true;
            this.titleTextLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // customText1Label
            // 
            this.customText1Label.DatabaseKey = "FormReceiptCustomInfo.customText1Label";
            this.customText1Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.customText1Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextFontControlInstruction;
            this.customText1Label.ForeColor = System.Drawing.Color.White;
            this.customText1Label.Location = new System.Drawing.Point(55, 145);
            this.customText1Label.Name = "customText1Label";
            this.customText1Label.Size = new System.Drawing.Size(508, 24);
            this.customText1Label.TabIndex = 0;
            this.customText1Label.Text = "customText1Label";
            this.customText1Label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.customText1Label.TextAlignLocked = false;
            this.customText1Label.TextColorKey = null;
            this.customText1Label.TextDatabaseKey = "FormReceiptCustomInfo.customText1Label";
            this.customText1Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextFontControlInstruction;
            this.customText1Label.TextMargin = 0;
            this.customText1Label.TextOpacity = 255;
            this.customText1Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customText1Label.TextUseParentText = true;
            this.customText1Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // customText2Label
            // 
            this.customText2Label.DatabaseKey = "FormReceiptCustomInfo.customText2Label";
            this.customText2Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.customText2Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextFontControlInstruction;
            this.customText2Label.ForeColor = System.Drawing.Color.White;
            this.customText2Label.Location = new System.Drawing.Point(55, 263);
            this.customText2Label.Name = "customText2Label";
            this.customText2Label.Size = new System.Drawing.Size(508, 24);
            this.customText2Label.TabIndex = 0;
            this.customText2Label.Text = "customText2Label";
            this.customText2Label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.customText2Label.TextAlignLocked = false;
            this.customText2Label.TextColorKey = null;
            this.customText2Label.TextDatabaseKey = "FormReceiptCustomInfo.customText2Label";
            this.customText2Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextFontControlInstruction;
            this.customText2Label.TextMargin = 0;
            this.customText2Label.TextOpacity = 255;
            this.customText2Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customText2Label.TextUseParentText = true;
            this.customText2Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // customText3Label
            // 
            this.customText3Label.DatabaseKey = "FormReceiptCustomInfo.customText3Label";
            this.customText3Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.customText3Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextFontControlInstruction;
            this.customText3Label.ForeColor = System.Drawing.Color.White;
            this.customText3Label.Location = new System.Drawing.Point(55, 380);
            this.customText3Label.Name = "customText3Label";
            this.customText3Label.Size = new System.Drawing.Size(508, 24);
            this.customText3Label.TabIndex = 0;
            this.customText3Label.Text = "customText3Label";
            this.customText3Label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.customText3Label.TextAlignLocked = false;
            this.customText3Label.TextColorKey = null;
            this.customText3Label.TextDatabaseKey = "FormReceiptCustomInfo.customText3Label";
            this.customText3Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextFontControlInstruction;
            this.customText3Label.TextMargin = 0;
            this.customText3Label.TextOpacity = 255;
            this.customText3Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customText3Label.TextUseParentText = true;
            this.customText3Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // customText4Label
            // 
            this.customText4Label.DatabaseKey = "FormReceiptCustomInfo.customText4Label";
            this.customText4Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.customText4Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextFontControlInstruction;
            this.customText4Label.ForeColor = System.Drawing.Color.White;
            this.customText4Label.Location = new System.Drawing.Point(55, 498);
            this.customText4Label.Name = "customText4Label";
            this.customText4Label.Size = new System.Drawing.Size(508, 24);
            this.customText4Label.TabIndex = 0;
            this.customText4Label.Text = "customText4Label";
            this.customText4Label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.customText4Label.TextAlignLocked = false;
            this.customText4Label.TextColorKey = null;
            this.customText4Label.TextDatabaseKey = "FormReceiptCustomInfo.customText4Label";
            this.customText4Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextFontControlInstruction;
            this.customText4Label.TextMargin = 0;
            this.customText4Label.TextOpacity = 255;
            this.customText4Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customText4Label.TextUseParentText = true;
            this.customText4Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // customText5Label
            // 
            this.customText5Label.DatabaseKey = "FormReceiptCustomInfo.customText5Label";
            this.customText5Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.customText5Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextFontControlInstruction;
            this.customText5Label.ForeColor = System.Drawing.Color.White;
            this.customText5Label.Location = new System.Drawing.Point(55, 616);
            this.customText5Label.Name = "customText5Label";
            this.customText5Label.Size = new System.Drawing.Size(508, 24);
            this.customText5Label.TabIndex = 0;
            this.customText5Label.Text = "customText5Label";
            this.customText5Label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.customText5Label.TextAlignLocked = false;
            this.customText5Label.TextColorKey = null;
            this.customText5Label.TextDatabaseKey = "FormReceiptCustomInfo.customText5Label";
            this.customText5Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextFontControlInstruction;
            this.customText5Label.TextMargin = 0;
            this.customText5Label.TextOpacity = 255;
            this.customText5Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customText5Label.TextUseParentText = true;
            this.customText5Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // customText1
            // 
            this.customText1.Font = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetFont(Velneto.RetailPlatform.Media.TextType.TextVirtualKeyboard);
            this.customText1.Location = new System.Drawing.Point(55, 176);
            this.customText1.Name = "customText1";
            this.customText1.Size = new System.Drawing.Size(510, 31);
            this.customText1.TabIndex = 0;
            this.customText1.Text = "";
            this.customText1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // customText2
            // 
            this.customText2.Font = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetFont(Velneto.RetailPlatform.Media.TextType.TextVirtualKeyboard);
            this.customText2.Location = new System.Drawing.Point(55, 294);
            this.customText2.Name = "customText2";
            this.customText2.Size = new System.Drawing.Size(510, 31);
            this.customText2.TabIndex = 0;
            this.customText2.Text = "";
            this.customText2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // customText3
            // 
            this.customText3.Font = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetFont(Velneto.RetailPlatform.Media.TextType.TextVirtualKeyboard);
            this.customText3.Location = new System.Drawing.Point(55, 411);
            this.customText3.Name = "customText3";
            this.customText3.Size = new System.Drawing.Size(510, 31);
            this.customText3.TabIndex = 0;
            this.customText3.Text = "";
            this.customText3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // customText4
            // 
            this.customText4.Font = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetFont(Velneto.RetailPlatform.Media.TextType.TextVirtualKeyboard);
            this.customText4.Location = new System.Drawing.Point(55, 529);
            this.customText4.Name = "customText4";
            this.customText4.Size = new System.Drawing.Size(510, 31);
            this.customText4.TabIndex = 0;
            this.customText4.Text = "";
            this.customText4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // customText5
            // 
            this.customText5.Font = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetFont(Velneto.RetailPlatform.Media.TextType.TextVirtualKeyboard);
            this.customText5.Location = new System.Drawing.Point(55, 646);
            this.customText5.Name = "customText5";
            this.customText5.Size = new System.Drawing.Size(510, 31);
            this.customText5.TabIndex = 0;
            this.customText5.Text = "";
            this.customText5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // customText1Btn
            // 
            this.customText1Btn.DatabaseKey = "TED.Button";
            this.customText1Btn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextFontNavigationKeys;
            this.customText1Btn.Hilighted = false;
            this.customText1Btn.Location = new System.Drawing.Point(586, 159);
            this.customText1Btn.Name = "customText1Btn";
            this.customText1Btn.Size = new System.Drawing.Size(79, 79);
            this.customText1Btn.TabIndex = 5;
            this.customText1Btn.TabStop = false;
            this.customText1Btn.TextAlignLocked = false;
            this.customText1Btn.TextColorKey = null;
            this.customText1Btn.TextDatabaseKey = null;
            this.customText1Btn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextFontNavigationKeys;
            this.customText1Btn.TextMargin = 0;
            this.customText1Btn.TextOpacity = 255;
            this.customText1Btn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customText1Btn.TextUseParentText = false;
            this.customText1Btn.Trimming = System.Drawing.StringTrimming.Word;
            this.customText1Btn.Click += new System.EventHandler(this.customText1Btn_Click);
            // 
            // customText2Btn
            // 
            this.customText2Btn.DatabaseKey = "TED.Button";
            this.customText2Btn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextFontNavigationKeys;
            this.customText2Btn.Hilighted = false;
            this.customText2Btn.Location = new System.Drawing.Point(586, 277);
            this.customText2Btn.Name = "customText2Btn";
            this.customText2Btn.Size = new System.Drawing.Size(79, 79);
            this.customText2Btn.TabIndex = 5;
            this.customText2Btn.TabStop = false;
            this.customText2Btn.TextAlignLocked = false;
            this.customText2Btn.TextColorKey = null;
            this.customText2Btn.TextDatabaseKey = null;
            this.customText2Btn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextFontNavigationKeys;
            this.customText2Btn.TextMargin = 0;
            this.customText2Btn.TextOpacity = 255;
            this.customText2Btn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customText2Btn.TextUseParentText = false;
            this.customText2Btn.Trimming = System.Drawing.StringTrimming.Word;
            this.customText2Btn.Click += new System.EventHandler(this.customText2Btn_Click);
            // 
            // customText3Btn
            // 
            this.customText3Btn.DatabaseKey = "TED.Button";
            this.customText3Btn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextFontNavigationKeys;
            this.customText3Btn.Hilighted = false;
            this.customText3Btn.Location = new System.Drawing.Point(586, 394);
            this.customText3Btn.Name = "customText3Btn";
            this.customText3Btn.Size = new System.Drawing.Size(79, 79);
            this.customText3Btn.TabIndex = 5;
            this.customText3Btn.TabStop = false;
            this.customText3Btn.TextAlignLocked = false;
            this.customText3Btn.TextColorKey = null;
            this.customText3Btn.TextDatabaseKey = null;
            this.customText3Btn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextFontNavigationKeys;
            this.customText3Btn.TextMargin = 0;
            this.customText3Btn.TextOpacity = 255;
            this.customText3Btn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customText3Btn.TextUseParentText = false;
            this.customText3Btn.Trimming = System.Drawing.StringTrimming.Word;
            this.customText3Btn.Click += new System.EventHandler(this.customText3Btn_Click);
            // 
            // customText4Btn
            // 
            this.customText4Btn.DatabaseKey = "TED.Button";
            this.customText4Btn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextFontNavigationKeys;
            this.customText4Btn.Hilighted = false;
            this.customText4Btn.Location = new System.Drawing.Point(586, 512);
            this.customText4Btn.Name = "customText4Btn";
            this.customText4Btn.Size = new System.Drawing.Size(79, 79);
            this.customText4Btn.TabIndex = 5;
            this.customText4Btn.TabStop = false;
            this.customText4Btn.TextAlignLocked = false;
            this.customText4Btn.TextColorKey = null;
            this.customText4Btn.TextDatabaseKey = null;
            this.customText4Btn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextFontNavigationKeys;
            this.customText4Btn.TextMargin = 0;
            this.customText4Btn.TextOpacity = 255;
            this.customText4Btn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customText4Btn.TextUseParentText = false;
            this.customText4Btn.Trimming = System.Drawing.StringTrimming.Word;
            this.customText4Btn.Click += new System.EventHandler(this.customText4Btn_Click);
            // 
            // customText5Btn
            // 
            this.customText5Btn.DatabaseKey = "TED.Button";
            this.customText5Btn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextFontNavigationKeys;
            this.customText5Btn.Hilighted = false;
            this.customText5Btn.Location = new System.Drawing.Point(586, 629);
            this.customText5Btn.Name = "customText5Btn";
            this.customText5Btn.Size = new System.Drawing.Size(79, 79);
            this.customText5Btn.TabIndex = 5;
            this.customText5Btn.TabStop = false;
            this.customText5Btn.TextAlignLocked = false;
            this.customText5Btn.TextColorKey = null;
            this.customText5Btn.TextDatabaseKey = null;
            this.customText5Btn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextFontNavigationKeys;
            this.customText5Btn.TextMargin = 0;
            this.customText5Btn.TextOpacity = 255;
            this.customText5Btn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customText5Btn.TextUseParentText = false;
            this.customText5Btn.Trimming = System.Drawing.StringTrimming.Word;
            this.customText5Btn.Click += new System.EventHandler(this.customText5Btn_Click);
            // 
            // horizRule
            // 
            this.horizRule.DatabaseKey = "Setup.HorizontalLine";
            this.horizRule.Location = new System.Drawing.Point(33, 131);
            this.horizRule.Name = "horizRule";
            this.horizRule.Size = new System.Drawing.Size(649, 3);
            this.horizRule.TabIndex = 0;
            this.horizRule.TabStop = false;
            // 
            // FormReceiptCustomInfo
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.customText5Label);
            this.Controls.Add(this.customText4Label);
            this.Controls.Add(this.customText3Label);
            this.Controls.Add(this.customText2Label);
            this.Controls.Add(this.customText1Label);
            this.Controls.Add(this.titleTextLabel);
            this.Controls.Add(this.customText5Btn);
            this.Controls.Add(this.customText4Btn);
            this.Controls.Add(this.customText3Btn);
            this.Controls.Add(this.customText2Btn);
            this.Controls.Add(this.customText1Btn);
            this.Controls.Add(this.horizRule);
            this.Controls.Add(this.customText1);
            this.Controls.Add(this.customText2);
            this.Controls.Add(this.customText3);
            this.Controls.Add(this.customText4);
            this.Controls.Add(this.customText5);
            this.Controls.Add(this.borderPanel1);
            this.MessageTextKey = "FormReceiptCustomInfo.Message";
            this.Name = "FormReceiptCustomInfo";
            this.ShowInTaskbar = false;
            this.Text = "FormReceiptCustomInfo";
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.Controls.SetChildIndex(this.customText5, 0);
            this.Controls.SetChildIndex(this.customText4, 0);
            this.Controls.SetChildIndex(this.customText3, 0);
            this.Controls.SetChildIndex(this.customText2, 0);
            this.Controls.SetChildIndex(this.customText1, 0);
            this.Controls.SetChildIndex(this.horizRule, 0);
            this.Controls.SetChildIndex(this.customText1Btn, 0);
            this.Controls.SetChildIndex(this.customText2Btn, 0);
            this.Controls.SetChildIndex(this.customText3Btn, 0);
            this.Controls.SetChildIndex(this.customText4Btn, 0);
            this.Controls.SetChildIndex(this.customText5Btn, 0);
            this.Controls.SetChildIndex(this.titleTextLabel, 0);
            this.Controls.SetChildIndex(this.customText1Label, 0);
            this.Controls.SetChildIndex(this.customText2Label, 0);
            this.Controls.SetChildIndex(this.customText3Label, 0);
            this.Controls.SetChildIndex(this.customText4Label, 0);
            this.Controls.SetChildIndex(this.customText5Label, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region IKioskViewTransition Members

        /// <summary>
        /// Called when the form is first navigated to, but after InitializeForm is called.
        /// </summary>
        public void KioskViewActivated()
        {
            // EnteringForm runs before any getter is read.
            MyController.EnteringForm();
            customText1.Text = MyController.getCustomInfoValue1();
            customText2.Text = MyController.getCustomInfoValue2();
            customText3.Text = MyController.getCustomInfoValue3();
            customText4.Text = MyController.getCustomInfoValue4();
            customText5.Text = MyController.getCustomInfoValue5();

            // MaxLength is set after Text, and a TextBox limit only restricts typing, so a stored
            // value longer than the limit still shows in full.
            customText1.MaxLength = MyController.getMaxCustomInfoLength();
            customText2.MaxLength = MyController.getMaxCustomInfoLength();
            customText3.MaxLength = MyController.getMaxCustomInfoLength();
            customText4.MaxLength = MyController.getMaxCustomInfoLength();
            customText5.MaxLength = MyController.getMaxCustomInfoLength();

            // The chained assignment gives the box, button and label the same visibility.
            customText2.Visible = customText2Btn.Visible = customText2Label.Visible = MyController.ShowCustomInfoValue2;
            customText3.Visible = customText3Btn.Visible = customText3Label.Visible = MyController.ShowCustomInfoValue3;
            customText4.Visible = customText4Btn.Visible = customText4Label.Visible = MyController.ShowCustomInfoValue4;
            customText5.Visible = customText5Btn.Visible = customText5Label.Visible = MyController.ShowCustomInfoValue5;
            customText1.Focus();
        }

        #endregion

        #region Action bar

        /// <summary>
        /// The action bar is always shown, with the done graphic and save text keys.
        /// </summary>
        public bool ActionVisible
        {
            get { return true; }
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
                return "Navigate.Save";
            }
        }

        /// <summary>
        /// Save all the custom text values so that they can be found in the instances and then send up.
        /// </summary>
        public override void HandleAction()
        {
            // Values are pushed and verified before the save, and base.HandleAction runs whether
            // or not a controller exists.
            if (MyController != null)
            {
                MyController.setCustomInfoValue1(customText1.Text);
                MyController.setCustomInfoValue2(customText2.Text);
                MyController.setCustomInfoValue3(customText3.Text);
                MyController.setCustomInfoValue4(customText4.Text);
                MyController.setCustomInfoValue5(customText5.Text);
                MyController.ChangesMadeVerify();
                MyController.SaveAllSettings();
            }
            base.HandleAction();
        }


        /// <summary>
        /// Returns ChangesMade after pushing the current box text and calling ChangesMadeVerify,
        /// and returns false when there is no controller. Either way the controller is left holding
        /// the edited text.
        /// </summary>
        protected override bool PromptForVerify()
        {
            if (MyController != null)
            {
                MyController.setCustomInfoValue1(customText1.Text);
                MyController.setCustomInfoValue2(customText2.Text);
                MyController.setCustomInfoValue3(customText3.Text);
                MyController.setCustomInfoValue4(customText4.Text);
                MyController.setCustomInfoValue5(customText5.Text);
                MyController.ChangesMadeVerify();
                if (MyController.ChangesMade)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }


        public override void HandlePrevious()
        {
            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            return base.HandleStartOver();
        }

        #endregion

        /// <summary>
        /// Seeds the keyboard with the box's current text and MaxLength, with text not required. A
        /// null result, which happens only when the keyboard cannot be created, leaves the box
        /// unchanged.
        /// </summary>
        private void customText1Btn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptCustomInfo : Custom Text1 button clicked");
            string refInString = customText1.Text;
            string stringFromKeyboard = this.showKeyboard(refInString,customText1.MaxLength, false);
            if (stringFromKeyboard != null)
            {
                customText1.Text = stringFromKeyboard;
            }
        }

        /// <summary>
        /// Same flow as the first handler, applied to box two.
        /// </summary>
        private void customText2Btn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptCustomInfo : Custom Text2 button clicked");
            string refInString = customText2.Text;
            string stringFromKeyboard = this.showKeyboard(refInString, customText2.MaxLength, false);
            if (stringFromKeyboard != null)
            {
                customText2.Text = stringFromKeyboard;
            }
      }

        /// <summary>
        /// Same flow as the first handler, applied to box three.
        /// </summary>
        private void customText3Btn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptCustomInfo : Custom Text3 button clicked");
            string refInString = customText3.Text;
            string stringFromKeyboard = this.showKeyboard(refInString, customText3.MaxLength, false);
            if (stringFromKeyboard != null)
            {
                customText3.Text = stringFromKeyboard;
            }
        }
        /// <summary>
        /// Same flow as the first handler, applied to box four.
        /// </summary>
        private void customText4Btn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptCustomInfo : Custom Text4 button clicked");
            string refInString = customText4.Text;
            string stringFromKeyboard = this.showKeyboard(refInString, customText4.MaxLength, false);
            if (stringFromKeyboard != null)
            {
                customText4.Text = stringFromKeyboard;
            }
        }

        /// <summary>
        /// Same flow as the first handler, applied to box five.
        /// </summary>
        private void customText5Btn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptCustomInfo : Custom Text5 button clicked");
            string refInString = customText5.Text;
            string stringFromKeyboard = this.showKeyboard(refInString, customText5.MaxLength, false);
            if (stringFromKeyboard != null)
            {
                customText5.Text = stringFromKeyboard;
            }
        }

        /// <summary>
        /// Returns null only when the keyboard factory throws. Otherwise it returns inString unless
        /// the dialog returns OK. For example, with inString "ABC" and a cancelled dialog the
        /// result is "ABC", while OK with "XYZ" typed returns "XYZ".
        /// </summary>
        private string showKeyboard(string inString, int maxLength, bool required)
        {
            IKeyboard kbd = null;
            string ret = null;

            // Create a keyboard
            try
            {
                kbd = KeyboardFactory.getKeyboardDialog();
            }
            catch (Exception e)
            {
                _logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message);
                return null;
            }

            // The dialog is set up for one editable line at the box's length limit. Line two
            // carries the text being edited, and lines one and three are blanked.
            kbd.setTextRequired(required);
            kbd.setNumberOfLines(1);
            kbd.setMaxLineLength(maxLength);
            kbd.setLineText(1,"");
            kbd.setLineText(2,inString);
            kbd.setLineText(3,"");
            kbd.setAudioTag(null);

            // Display the keyboard
            DialogResult dlgReturn = DialogResult.Abort;
            try
            {
                // An exception from the dialog is logged and treated as Abort, so the caller gets
                // the original text back.
                dlgReturn = kbd.doTheDialog(this);
            }
            catch (Exception e)
            {
                _logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message);
                dlgReturn = DialogResult.Abort;
            }

            // The input is the default result, so any outcome other than OK leaves the text as it
            // was.
            ret = inString;
            // Process the results
            if (dlgReturn == DialogResult.OK)
            {
                // This reads line two, the same line that was seeded with inString above.
                ret = kbd.getLineText(2);
            }

            return ret;
        }
    }
}
