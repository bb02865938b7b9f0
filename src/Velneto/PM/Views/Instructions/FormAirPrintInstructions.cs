/*
 * Builds a fixed 1920x1080 kiosk screen with a header, two numbered steps (each a text label above
 * an image), and a four-line border box around them. Each control gets its database, colour and
 * font-category keys along with its layout. The form offers a visible action button whose text key
 * is the Continue key. When the view is activated, it hands control to its controller through the
 * nested IController's EnteringForm.
 */
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Instructions
{
    // This form shows the two-step AirPrint instructions screen.
    public class FormAirPrintInstructions :
        KioskFormBaseXL,
        IKioskViewTransition,
        IKioskViewTransition3,
        Microsoft.ApplicationBlocks.UIProcess.IKioskActionSettings
    {

        #region IController
        /// <summary>
        /// The `new` modifier hides the base form's IController, so MyController casts to this
        /// narrower contract.
        /// </summary>
        public new interface IController
        {
            /// <summary>
            /// FormAirPrintInstructions calls this when it is about to be displayed.
            /// </summary>
            void EnteringForm();
        }
        #endregion

        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel step1Label;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel step2Label;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox step1ImageBox;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox step2ImageBox;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel step1_LabelText;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox step1_ImageBox;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel step2_LabelText;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox step2_ImageBox;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel boxTop;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel boxLeft;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel boxBottom;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel boxRight;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel headerLabel;
        private Microsoft.ApplicationBlocks.UIProcess.ViewSettings mViewSettings;

        public FormAirPrintInstructions(ViewSettings settings) : base(settings)
        {
            mViewSettings = settings;
            InitializeComponent();
        }
        #region Initialization

        /// <summary>
        /// Each SetChildIndex(…, 0) moves a control to the front, so the last one moved
        /// (headerLabel) ends at index 0 and step1Label ends last. Each number badge image is moved
        /// before its number text, so the "1." and "2." labels sit above their badge images.
        /// </summary>
        private void InitializeComponent()
        {
            this.step1Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.step2Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.step1ImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.step2ImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.step1_LabelText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.step1_ImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.step2_LabelText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.step2_ImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.boxTop = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.boxLeft = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.boxBottom = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.boxRight = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.headerLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // step1Label
            // 
            this.step1Label.DatabaseKey = "FormAirPrintInstructions.Step1";
            this.step1Label.Font = new System.Drawing.Font("Verdana", 22.5F);
            this.step1Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk_GeneralButtonHeader;
            this.step1Label.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.step1Label.IdentifierForControl = null;
            this.step1Label.Location = new System.Drawing.Point(172, 300);
            this.step1Label.Name = "step1Label";
            this.step1Label.Size = new System.Drawing.Size(648, 150);
            this.step1Label.StaticContentControl = true;
            this.step1Label.TabIndex = 33;
            this.step1Label.Text = "label";
            this.step1Label.TextAlignLocked = false;
            this.step1Label.TextColorKey = "Dialog.TitleText";
            this.step1Label.TextDatabaseKey = "FormAirPrintInstructions.Step1";
            this.step1Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk_GeneralButtonHeader;
            this.step1Label.TextMargin = 0;
            this.step1Label.TextOpacity = ((byte)(255));
            this.step1Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.step1Label.TextUseParentText = true;
            this.step1Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // step2Label
            // 
            this.step2Label.DatabaseKey = "FormAirPrintInstructions.Step2";
            this.step2Label.Font = new System.Drawing.Font("Verdana", 22.5F);
            this.step2Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk_GeneralButtonHeader;
            this.step2Label.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.step2Label.IdentifierForControl = null;
            this.step2Label.Location = new System.Drawing.Point(1094, 300);
            this.step2Label.Name = "step2Label";
            this.step2Label.Size = new System.Drawing.Size(657, 150);
            this.step2Label.StaticContentControl = true;
            this.step2Label.TabIndex = 34;
            this.step2Label.Text = "label";
            this.step2Label.TextAlignLocked = false;
            this.step2Label.TextColorKey = "Dialog.TitleText";
            this.step2Label.TextDatabaseKey = "FormAirPrintInstructions.Step2";
            this.step2Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk_GeneralButtonHeader;
            this.step2Label.TextMargin = 0;
            this.step2Label.TextOpacity = ((byte)(255));
            this.step2Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.step2Label.TextUseParentText = true;
            this.step2Label.Trimming = System.Drawing.StringTrimming.Word;
            //
            // image1
            //
            this.step1ImageBox.DatabaseKey = "FormAirPrintInstructions.Step1";
            this.step1ImageBox.IdentifierForControl = "FormAirPrintInstructions.Step1";
            this.step1ImageBox.ImageFilePath = null;
            this.step1ImageBox.Location = new System.Drawing.Point(174, 500);
            this.step1ImageBox.Name = "step1ImageBox";
            this.step1ImageBox.Size = new System.Drawing.Size(670, 425);
            this.step1ImageBox.StaticContentControl = false;
            this.step1ImageBox.TabIndex = 56;
            //
            // image2
            //
            this.step2ImageBox.DatabaseKey = "FormAirPrintInstructions.Step2";
            this.step2ImageBox.IdentifierForControl = "FormAirPrintInstructions.Step2";
            this.step2ImageBox.ImageFilePath = null;
            this.step2ImageBox.Location = new System.Drawing.Point(1100, 500);
            this.step2ImageBox.Name = "step2ImageBox";
            this.step2ImageBox.Size = new System.Drawing.Size(670, 425);
            this.step2ImageBox.StaticContentControl = false;
            this.step2ImageBox.TabIndex = 57;
            // 
            // step1number
            // 
            this.step1_LabelText.DatabaseKey = "";
            this.step1_LabelText.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.step1_LabelText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk_GeneralButtonHeader;
            this.step1_LabelText.ForeColor = System.Drawing.Color.White;
            this.step1_LabelText.IdentifierForControl = null;
            this.step1_LabelText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.step1_LabelText.Location = new System.Drawing.Point(99, 305);
            this.step1_LabelText.Name = "step1_LabelText";
            this.step1_LabelText.Size = new System.Drawing.Size(49, 30);
            this.step1_LabelText.StaticContentControl = true;
            this.step1_LabelText.TabIndex = 77;
            this.step1_LabelText.Text = "1.";
            this.step1_LabelText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.step1_LabelText.TextAlignLocked = false;
            this.step1_LabelText.TextColorKey = "Common.White";
            this.step1_LabelText.TextDatabaseKey = "";
            this.step1_LabelText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk_GeneralButtonHeader;
            this.step1_LabelText.TextMargin = 0;
            this.step1_LabelText.TextOpacity = ((byte)(255));
            this.step1_LabelText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.step1_LabelText.TextUseParentText = true;
            this.step1_LabelText.Trimming = System.Drawing.StringTrimming.Word;
            this.step1_ImageBox.DatabaseKey = "FormAirPrintInstructions.StepNumBG";
            this.step1_ImageBox.IdentifierForControl = "FormAirPrintInstructions.StepNumBG";
            this.step1_ImageBox.ImageFilePath = null;
            this.step1_ImageBox.Location = new System.Drawing.Point(71, 270);
            this.step1_ImageBox.Name = "step1_ImageBox";
            this.step1_ImageBox.Size = new System.Drawing.Size(100, 100);
            this.step1_ImageBox.StaticContentControl = false;
            this.step1_ImageBox.TabIndex = 76;
            //
            // step2number
            //
            this.step2_LabelText.DatabaseKey = "";
            this.step2_LabelText.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.step2_LabelText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk_GeneralButtonHeader;
            this.step2_LabelText.ForeColor = System.Drawing.Color.White;
            this.step2_LabelText.IdentifierForControl = null;
            this.step2_LabelText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.step2_LabelText.Location = new System.Drawing.Point(1022, 305);
            this.step2_LabelText.Name = "step2_LabelText";
            this.step2_LabelText.Size = new System.Drawing.Size(49, 30);
            this.step2_LabelText.StaticContentControl = true;
            this.step2_LabelText.TabIndex = 79;
            this.step2_LabelText.Text = "2.";
            this.step2_LabelText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.step2_LabelText.TextAlignLocked = false;
            this.step2_LabelText.TextColorKey = "Common.White";
            this.step2_LabelText.TextDatabaseKey = "";
            this.step2_LabelText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk_GeneralButtonHeader;
            this.step2_LabelText.TextMargin = 0;
            this.step2_LabelText.TextOpacity = ((byte)(255));
            this.step2_LabelText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.step2_LabelText.TextUseParentText = true;
            this.step2_LabelText.Trimming = System.Drawing.StringTrimming.Word;
            //
            // step2 numberbar
            //
            this.step2_ImageBox.DatabaseKey = "FormAirPrintInstructions.StepNumBG";
            this.step2_ImageBox.IdentifierForControl = "FormAirPrintInstructions.StepNumBG";
            this.step2_ImageBox.ImageFilePath = null;
            this.step2_ImageBox.Location = new System.Drawing.Point(994, 270);
            this.step2_ImageBox.Name = "step2_ImageBox";
            this.step2_ImageBox.Size = new System.Drawing.Size(100, 100);
            this.step2_ImageBox.StaticContentControl = false;
            this.step2_ImageBox.TabIndex = 78;
            // 
            // boxTop
            // 
            this.boxTop.DatabaseKey = "Setup.HorizontalLine";
            this.boxTop.Location = new System.Drawing.Point(52, 238);
            this.boxTop.Name = "boxTop";
            this.boxTop.Size = new System.Drawing.Size(1803, 3);
            this.boxTop.TabIndex = 80;
            // 
            // boxLeft
            // 
            this.boxLeft.DatabaseKey = "Setup.VerticalLine";
            this.boxLeft.Location = new System.Drawing.Point(50, 239);
            this.boxLeft.Name = "boxLeft";
            this.boxLeft.Size = new System.Drawing.Size(4, 752);
            this.boxLeft.TabIndex = 81;
            // 
            // boxBottom
            // 
            this.boxBottom.DatabaseKey = "Setup.HorizontalLine";
            this.boxBottom.Location = new System.Drawing.Point(52, 990);
            this.boxBottom.Name = "boxBottom";
            this.boxBottom.Size = new System.Drawing.Size(1803, 3);
            this.boxBottom.TabIndex = 82;
            // 
            // boxRight
            // 
            this.boxRight.DatabaseKey = "Setup.VerticalLine";
            this.boxRight.Location = new System.Drawing.Point(1853, 240);
            this.boxRight.Name = "boxRight";
            this.boxRight.Size = new System.Drawing.Size(4, 752);
            this.boxRight.TabIndex = 83;
            // 
            // headerLabel
            // 
            this.headerLabel.DatabaseKey = "FormAirPrintInstructions.Header";
            this.headerLabel.Font = new System.Drawing.Font("Verdana", 22.5F);
            this.headerLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk_GeneralHeader;
            this.headerLabel.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.headerLabel.IdentifierForControl = null;
            this.headerLabel.Location = new System.Drawing.Point(52, 157);
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.Size = new System.Drawing.Size(675, 78);
            this.headerLabel.StaticContentControl = true;
            this.headerLabel.TabIndex = 84;
            this.headerLabel.Text = "label";
            this.headerLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.headerLabel.TextAlignLocked = false;
            this.headerLabel.TextColorKey = "Dialog.TitleText";
            this.headerLabel.TextDatabaseKey = "FormAirPrintInstructions.Header";
            this.headerLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk_GeneralHeader;
            this.headerLabel.TextMargin = 0;
            this.headerLabel.TextOpacity = ((byte)(255));
            this.headerLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.headerLabel.TextUseParentText = true;
            this.headerLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormAirPrintInstructions
            // 
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.headerLabel);
            this.Controls.Add(this.boxRight);
            this.Controls.Add(this.boxBottom);
            this.Controls.Add(this.boxLeft);
            this.Controls.Add(this.boxTop);
            this.Controls.Add(this.step2_LabelText);
            this.Controls.Add(this.step2_ImageBox);
            this.Controls.Add(this.step1_LabelText);
            this.Controls.Add(this.step1_ImageBox);
            this.Controls.Add(this.step2ImageBox);
            this.Controls.Add(this.step1ImageBox);
            this.Controls.Add(this.step2Label);
            this.Controls.Add(this.step1Label);
            this.Name = "FormAirPrintInstructions";
            this.Controls.SetChildIndex(this.step1Label, 0);
            this.Controls.SetChildIndex(this.step2Label, 0);
            this.Controls.SetChildIndex(this.step1ImageBox, 0);
            this.Controls.SetChildIndex(this.step2ImageBox, 0);
            this.Controls.SetChildIndex(this.step1_ImageBox, 0);
            this.Controls.SetChildIndex(this.step1_LabelText, 0);
            this.Controls.SetChildIndex(this.step2_ImageBox, 0);
            this.Controls.SetChildIndex(this.step2_LabelText, 0);
            this.Controls.SetChildIndex(this.boxTop, 0);
            this.Controls.SetChildIndex(this.boxLeft, 0);
            this.Controls.SetChildIndex(this.boxBottom, 0);
            this.Controls.SetChildIndex(this.boxRight, 0);
            this.Controls.SetChildIndex(this.headerLabel, 0);
            this.ResumeLayout(false);
        }
        
        /// <summary>
        /// Type-casted version of IController; for use internally.
        /// </summary>
        private IController MyController
        {
            get
            {
                // The `as` cast yields null, rather than throwing, when the controller is of
                // another type.
                return Controller as IController;
            }
        }
        #endregion Initialization

        #region IKioskActionSettings Members

        public string ActionGraphicKey
        {
            get
            {
                return "";
            }
        }

        public string ActionTextKey
        {
            get
            {
                return "FormAirPrintInstructions.Continue";
            }
        }

        public bool ActionVisible
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region IKioskViewTransition Members

        /// <summary>
        /// called when form loaded and ready to show at this time Controller invoked
        /// </summary>
        public void KioskViewActivated()
        {
            // This runs each time the view is activated, so EnteringForm is called on every
            // display, not only the first.
            MyController.EnteringForm();
        }

        public void KioskViewRemoved()
        {
        }
        #endregion
    }
}
