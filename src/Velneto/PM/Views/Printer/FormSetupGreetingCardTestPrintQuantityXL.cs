/*
 * Drives a full-screen quantity picker for a greeting card test print: up and down arrow buttons
 * step a number shown in a text field and write it into the controller's curQuantity, kept between
 * its minQuantity and maxQuantity. Activation calls the controller's setup methods and resets the
 * field to the minimum. Each click parses the field, moves to the next or previous multiple of
 * five, clamps to the bounds, calls setData and refreshes which buttons are enabled. Clicks set
 * the controller's ChangesMade flag, which PromptForVerify reports, and the action button calls
 * setData before the base handling runs.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Printer
{

    /// <summary>
    /// XL Version of FormSetupGreetingCardTestPrintQuantity
    /// </summary>
    public class FormSetupGreetingCardTestPrintQuantityXL : SetupKioskFormBaseXL, IKioskViewTransition, IKioskActionSettings
    {
        private System.ComponentModel.Container components = null;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelQuantity;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonIncrementQuantity;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonDecrementQuantity;
        /// <summary>
        /// Its TextDatabaseKey string holds the displayed quantity; the click handlers parse it
        /// back with Convert.ToInt32, so it must stay a plain integer string.
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.TextField textValueQuantity;
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

        /// <summary>
        /// Returns a Dummy 
        /// </summary>
        private DummyController _dummy = null;
        /// <summary>
        /// Falls back to a lazily created DummyController only when no controller is set and
        /// DebugMode is on; otherwise the 'as' cast yields null for a controller without this
        /// interface, and every caller checks for null first.
        /// </summary>
        private FormSetupGreetingCardTestPrintQuantity.IController MyController
        {
            get
            {
                if (this.Controller == null && DebugMode)
                {
                    if (this._dummy == null)
                    {
                        // The dummy reports zero for both bounds, so the increment button starts
                        // disabled.
                        this._dummy = new DummyController(null);
                    }

                    return this._dummy;
                }
                return this.Controller as FormSetupGreetingCardTestPrintQuantity.IController;
            }
        }


        public FormSetupGreetingCardTestPrintQuantityXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormSetupGreetingCardTestPrintQuantityXL");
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelQuantity = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonIncrementQuantity = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonDecrementQuantity = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.textValueQuantity = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.SuspendLayout();
            // 
            // labelQuantity
            // 
            this.labelQuantity.DatabaseKey = "FormOrderSummary.QuantityLabel";
            this.labelQuantity.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelQuantity.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskPhotoPrintText;
            this.labelQuantity.ForeColor = System.Drawing.Color.White;
            this.labelQuantity.IdentifierForControl = null;
            this.labelQuantity.Location = new System.Drawing.Point(298, 183);
            this.labelQuantity.Name = "labelQuantity";
            this.labelQuantity.Size = new System.Drawing.Size(170, 33);
            this.labelQuantity.StaticContentControl = true;
            this.labelQuantity.TabIndex = 4;
            this.labelQuantity.Text = "labelRed";
            this.labelQuantity.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelQuantity.TextAlignLocked = false;
            this.labelQuantity.TextColorKey = null;
            this.labelQuantity.TextDatabaseKey = "FormOrderSummary.QuantityLabel";
            this.labelQuantity.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskPhotoPrintText;
            this.labelQuantity.TextMargin = 0;
            this.labelQuantity.TextOpacity = 255;
            this.labelQuantity.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelQuantity.TextUseParentText = true;
            this.labelQuantity.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonIncrementQuantity
            // 
            this.buttonIncrementQuantity.DatabaseKey = "Common.SmallArrowUp";
            this.buttonIncrementQuantity.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskOrderSummary;
            this.buttonIncrementQuantity.Hilighted = false;
            this.buttonIncrementQuantity.IdentifierForControl = null;
            this.buttonIncrementQuantity.Location = new System.Drawing.Point(356, 222);
            this.buttonIncrementQuantity.Name = "buttonIncrementQuantity";
            this.buttonIncrementQuantity.SecureLogging = false;
            this.buttonIncrementQuantity.Size = new System.Drawing.Size(55, 46);
            this.buttonIncrementQuantity.StaticContentControl = true;
            this.buttonIncrementQuantity.TabIndex = 5;
            this.buttonIncrementQuantity.Text = null;
            this.buttonIncrementQuantity.TextAlignLocked = false;
            this.buttonIncrementQuantity.TextColorKey = null;
            this.buttonIncrementQuantity.TextDatabaseKey = null;
            this.buttonIncrementQuantity.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskOrderSummary;
            this.buttonIncrementQuantity.TextMargin = 0;
            this.buttonIncrementQuantity.TextOpacity = 255;
            this.buttonIncrementQuantity.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonIncrementQuantity.TextUseParentText = false;
            this.buttonIncrementQuantity.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonIncrementQuantity.Click += new System.EventHandler(this.buttonIncrementQuantity_Click);
            // 
            // buttonDecrementQuantity
            // 
            this.buttonDecrementQuantity.DatabaseKey = "Common.SmallArrowDown";
            this.buttonDecrementQuantity.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskOrderSummary;
            this.buttonDecrementQuantity.Hilighted = false;
            this.buttonDecrementQuantity.IdentifierForControl = null;
            this.buttonDecrementQuantity.Location = new System.Drawing.Point(356, 304);
            this.buttonDecrementQuantity.Name = "buttonDecrementQuantity";
            this.buttonDecrementQuantity.SecureLogging = false;
            this.buttonDecrementQuantity.Size = new System.Drawing.Size(55, 46);
            this.buttonDecrementQuantity.StaticContentControl = true;
            this.buttonDecrementQuantity.TabIndex = 6;
            this.buttonDecrementQuantity.Text = null;
            this.buttonDecrementQuantity.TextAlignLocked = false;
            this.buttonDecrementQuantity.TextColorKey = null;
            this.buttonDecrementQuantity.TextDatabaseKey = null;
            this.buttonDecrementQuantity.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskOrderSummary;
            this.buttonDecrementQuantity.TextMargin = 0;
            this.buttonDecrementQuantity.TextOpacity = 255;
            this.buttonDecrementQuantity.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonDecrementQuantity.TextUseParentText = false;
            this.buttonDecrementQuantity.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonDecrementQuantity.Click += new System.EventHandler(this.buttonDecrementQuantity_Click);
            // 
            // textValueQuantity
            // 
            this.textValueQuantity.CaretBackgroundColor = System.Drawing.Color.White;
            this.textValueQuantity.CaretColor = System.Drawing.Color.Black;
            this.textValueQuantity.CaretHeight = 20;
            this.textValueQuantity.CaretPosition = 0;
            this.textValueQuantity.CaretWidth = 2;
            this.textValueQuantity.DatabaseKey = "Setup.SingleNumberField";
            this.textValueQuantity.ForeColor = System.Drawing.Color.White;
            this.textValueQuantity.Location = new System.Drawing.Point(352, 269);
            this.textValueQuantity.Name = "textValueQuantity";
            this.textValueQuantity.Size = new System.Drawing.Size(63, 34);
            this.textValueQuantity.SpaceWidth = 6;
            this.textValueQuantity.TabIndex = 7;
            this.textValueQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textValueQuantity.TextAlignLocked = false;
            this.textValueQuantity.TextColorKey = null;
            this.textValueQuantity.TextDatabaseKey = "0";
            this.textValueQuantity.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskPhotoPrintText;
            this.textValueQuantity.TextMargin = 5;
            this.textValueQuantity.TextOpacity = 255;
            this.textValueQuantity.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textValueQuantity.TextUseParentText = true;
            // 
            // FormSetupGreetingCardTestPrintQuantityXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.textValueQuantity);
            this.Controls.Add(this.buttonDecrementQuantity);
            this.Controls.Add(this.buttonIncrementQuantity);
            this.Controls.Add(this.labelQuantity);
            this.MessageTextKey = "FormSetupGreetingCardTestPrintXL.ScreenTitle";
            this.Name = "FormSetupGreetingCardTestPrintQuantityXL";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupGreetingCardTestPrintQuantityXL";
            this.Controls.SetChildIndex(this.labelQuantity, 0);
            this.Controls.SetChildIndex(this.buttonIncrementQuantity, 0);
            this.Controls.SetChildIndex(this.buttonDecrementQuantity, 0);
            this.Controls.SetChildIndex(this.textValueQuantity, 0);
            this.ResumeLayout(false);
        }

        #region IKioskViewTransition Members
        /// <summary>
        /// The field is reset to minQuantity on every activation, and decrement is disabled because
        /// the value starts at the minimum. Increment is enabled only when the range is non-empty,
        /// e.g. min 1 and max 1 leaves both buttons off.
        /// </summary>
        public void KioskViewActivated()
        {
            if (MyController != null)
            {
                MyController.EnteringForm();
                MyController.setData();
                textValueQuantity.TextDatabaseKey = MyController.minQuantity.ToString();
                this.buttonDecrementQuantity.Enabled = false;
                this.buttonIncrementQuantity.Enabled = (MyController.minQuantity < MyController.maxQuantity);
            }
        }

        #endregion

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
            get { return "Navigate.Save"; }
        }


        #endregion

        /// <summary>
        /// setData is called before base.HandleAction so the controller sees the current state
        /// before the base action proceeds.
        /// </summary>
        public override void HandleAction()
        {
            if (MyController != null)
            {
                MyController.setData();
            }
            base.HandleAction();
        }

        #region changed button pressed events
        /// <summary>
        /// Increments the Quantity
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonIncrementQuantity_Click(object sender, EventArgs e)
        {
            if (MyController != null)
            {
                // Clicks are ignored for a value below the minimum, though the button states below
                // are still recomputed from curQuantity.
                int tmpNum = System.Convert.ToInt32(textValueQuantity.TextDatabaseKey);

                if (tmpNum >= MyController.minQuantity)
                {
                    //  >>increment button is always set to output a value that is divisible by five
                    // OR the maximum value for the quantity  
                    // ie. if we start with 6, we will increment to 10 and no further 

                    MyController.curQuantity = tmpNum + 5 - (((tmpNum % 5) + 5) % 5);
                    // Clamping means a max of 12 turns a step from 10 to 15 into 12, and the
                    // button then disables.
                    MyController.curQuantity = Math.Min(MyController.curQuantity, MyController.maxQuantity);

                    MyController.setData();
                    textValueQuantity.TextDatabaseKey = MyController.curQuantity.ToString();
                }

                // Both buttons are re-evaluated after every click so that reaching one bound
                // re-enables the opposite button.
                this.buttonIncrementQuantity.Enabled = (MyController.curQuantity < MyController.maxQuantity);
                this.buttonDecrementQuantity.Enabled = (MyController.curQuantity > MyController.minQuantity);

                modifyDirtyFlag();
            }
        }
        /// <summary>
        /// Decrement the Quantity
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDecrementQuantity_Click(object sender, EventArgs e)
        {
            if (MyController != null)
            {
                int tmpNum = System.Convert.ToInt32(textValueQuantity.TextDatabaseKey);
                if (tmpNum > MyController.minQuantity)
                {
                    // Steps to the multiple of five strictly below the value: 12 has remainder 2,
                    // giving (2+5-1)%5+1 = 2 and 12-2 = 10; 10 has remainder 0, giving 4+1 = 5 and
                    // 10-5 = 5.
                    MyController.curQuantity = tmpNum - (((((tmpNum % 5) + 5) - 1) % 5) + 1);
                    // Clamping to the minimum means that with a min of 3, a step from 5 to 0
                    // becomes 3 and decrement then disables.
                    MyController.curQuantity = Math.Max(MyController.curQuantity, MyController.minQuantity);

                    MyController.setData();
                    textValueQuantity.TextDatabaseKey = MyController.curQuantity.ToString();
                }
                

                this.buttonIncrementQuantity.Enabled = (MyController.curQuantity < MyController.maxQuantity);
                this.buttonDecrementQuantity.Enabled = (MyController.curQuantity > MyController.minQuantity);

                

                modifyDirtyFlag();
            }
        }
        #endregion changed button pressed events

        /// <summary>
        /// Sets ChangesMade after a click even when the value did not move, for example at a bound.
        /// </summary>
        private void modifyDirtyFlag()
        {
            if (MyController != null)
            {
                MyController.ChangesMade = true;
            }

        }

        /// <summary>
        /// Returns the controller's ChangesMade flag, and false when there is no controller.
        /// </summary>
        protected override bool PromptForVerify()
        {
            if (MyController != null)
            {
                if (MyController.ChangesMade)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        #region Inner type DummyController

        /// <summary>
        /// Null-object controller for debug use: both bounds and curQuantity read as zero, setters
        /// discard their values, and ChangesMade stays false, so PromptForVerify never asks for
        /// verification with it.
        /// </summary>
        public class DummyController : KioskFormController, FormSetupGreetingCardTestPrintQuantity.IController
        {
            public DummyController(Navigator navigator)
                : base(navigator)
            {
            }
            #region IController Members
            public void EnteringForm()
            {
            }

            public int maxQuantity
            {
                get
                {
                    return 0;
                }
            }

            public int minQuantity
            {
                get
                {
                    return 0;
                }
            }

            public int curQuantity
            {
                get { return 0; }
                set { }
            }

            public void getData()
            {
            }

            public void setData()
            {
            }

            public bool ChangesMade
            {
                get { return false; }
                set { }
            }
            #endregion
        }

        #endregion
    }
}
