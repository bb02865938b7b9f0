/*
 * Lets the operator set a greeting-card test-print quantity with up and down buttons, keeping the
 * number as text in textValueRed.TextDatabaseKey and copying it into the controller's curQuantity.
 * KioskViewActivated resets the field to minQuantity. Each click then moves to the next or
 * previous multiple of five, clamps it to the limits, calls setData, sets the buttons from
 * curQuantity and marks ChangesMade. The action button calls setData before the base action, and
 * PromptForVerify asks for confirmation only when ChangesMade is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Printer
{
    public class FormSetupGreetingCardTestPrintQuantity : SetupKioskFormBase, IKioskViewTransition, IKioskActionSettings
    {
        private Container components = null;
        private BorderPanel panelMain;
        private BorderPanel panelExtra;
        private LoggingHelper _logger;
        private ImageButton buttonIncrementQuantity;
        private TextField textValueRed;
        private ImageButton buttonDecrementQuantity;
        private TransparentLabel labelQuantity;
        private DummyController _dummy = null;
        /// <summary>
        /// What the screen needs from its controller: the quantity limits, the current quantity,
        /// setData to pass it on, and ChangesMade, which decides PromptForVerify.
        /// </summary>
        public interface IController
        {
           
            void EnteringForm();

            int maxQuantity { get; }
            int minQuantity { get; }
            int curQuantity { get; set; }

            void getData();
            void setData();

            bool ChangesMade { get; set; }  
        }

        /// <summary>
        /// Returned by MyController only in DebugMode when there is no controller: both limits and
        /// curQuantity read 0, the setters and methods do nothing, and ChangesMade stays false, so
        /// PromptForVerify returns false.
        /// </summary>
        public class DummyController : KioskFormController, IController
        {
            public DummyController(Navigator navigator) : base(navigator) { }
            public void EnteringForm() {}

            public int maxQuantity
            {
                get { return 0; }
            }

            public int minQuantity
            {

                get { return 0; }
            }

            public int curQuantity
            {

                get { return 0; }
                set {}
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

        }
    

   
        /// <summary>
        /// Controller cast to IController, so this is null when the controller is missing or of
        /// another type; in DebugMode without a controller, one DummyController is made on first
        /// use and kept in _dummy.
        /// </summary>
        IController MyController
        {
            get
            {
                if (Controller == null && DebugMode)
                {
                    if (_dummy == null)
                    {
                        _dummy = new DummyController(null);
                    }
                    return _dummy;
                }
                return Controller as IController;
            }
        }

        public FormSetupGreetingCardTestPrintQuantity(ViewSettings viewSettings)
            : base(viewSettings)
		{
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            _logger = new LoggingHelper("FormSetupGreetingCardTestPrintQuantity");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            panelMain = new BorderPanel();
            panelExtra = new BorderPanel();
            buttonIncrementQuantity = new ImageButton();
            textValueRed = new TextField();
            buttonDecrementQuantity = new ImageButton();
            labelQuantity = new TransparentLabel();
            SuspendLayout();
            // 
            // panelMain
            // 
            panelMain.DatabaseKey = "Setup.Panel";
            panelMain.Location = new Point(0, 81);
            panelMain.Name = "panelMain";
            panelMain.Size = new Size(704, 679);
            panelMain.TabIndex = 1;
            // 
            // panelExtra
            // 
            panelExtra.DatabaseKey = "Setup.OneButtonPlatform2";
            panelExtra.Location = new Point(704, 241);
            panelExtra.Name = "panelExtra";
            panelExtra.Size = new Size(320, 310);
            panelExtra.TabIndex = 2;
            // 
            // buttonIncrementQuantity
            // 
            buttonIncrementQuantity.DatabaseKey = "Common.SmallArrowUp";
            buttonIncrementQuantity.FontCategory = TextCategory.SmallButton;
            buttonIncrementQuantity.Hilighted = false;
            buttonIncrementQuantity.IdentifierForControl = null;
            buttonIncrementQuantity.Location = new Point(99, 188);
            buttonIncrementQuantity.Name = "buttonIncrementQuantity";
            buttonIncrementQuantity.SecureLogging = false;
            buttonIncrementQuantity.Size = new Size(75, 42);
            buttonIncrementQuantity.StaticContentControl = true;
            buttonIncrementQuantity.TabIndex = 5;
            buttonIncrementQuantity.Text = null;
            buttonIncrementQuantity.TextAlignLocked = false;
            buttonIncrementQuantity.TextColorKey = null;
            buttonIncrementQuantity.TextDatabaseKey = null;
            buttonIncrementQuantity.TextFontCategory = TextCategory.SmallButton;
            buttonIncrementQuantity.TextMargin = 0;
            buttonIncrementQuantity.TextOpacity = 255;
            buttonIncrementQuantity.TextTrimming = StringTrimming.Word;
            buttonIncrementQuantity.TextUseParentText = false;
            buttonIncrementQuantity.Trimming = StringTrimming.Word;
            buttonIncrementQuantity.Click += new EventHandler(buttonIncrementQuantity_Click);
            // 
            // textValueRed
            // 
            textValueRed.CaretBackgroundColor = Color.White;
            textValueRed.CaretColor = Color.Black;
            textValueRed.CaretHeight = 20;
            textValueRed.CaretPosition = 0;
            textValueRed.CaretWidth = 2;
            textValueRed.DatabaseKey = "Setup.SingleNumberField";
            textValueRed.ForeColor = Color.White;
            textValueRed.Location = new Point(105, 235);
            textValueRed.Name = "textValueRed";
            textValueRed.Size = new Size(63, 34);
            textValueRed.SpaceWidth = 6;
            textValueRed.TabIndex = 7;
            textValueRed.TextAlign = ContentAlignment.MiddleCenter;
            textValueRed.TextAlignLocked = false;
            textValueRed.TextColorKey = null;
            textValueRed.TextDatabaseKey = "1";
            textValueRed.TextFontCategory = TextCategory.LargeValue;
            textValueRed.TextMargin = 5;
            textValueRed.TextOpacity = 255;
            textValueRed.TextTrimming = StringTrimming.Word;
            textValueRed.TextUseParentText = true;
            // 
            // buttonDecrementQuantity
            // 
            buttonDecrementQuantity.DatabaseKey = "Common.SmallArrowDown";
            buttonDecrementQuantity.FontCategory = TextCategory.SmallButton;
            buttonDecrementQuantity.Hilighted = false;
            buttonDecrementQuantity.IdentifierForControl = null;
            buttonDecrementQuantity.Location = new Point(99, 270);
            buttonDecrementQuantity.Name = "buttonDecrementQuantity";
            buttonDecrementQuantity.SecureLogging = false;
            buttonDecrementQuantity.Size = new Size(75, 42);
            buttonDecrementQuantity.StaticContentControl = true;
            buttonDecrementQuantity.TabIndex = 6;
            buttonDecrementQuantity.Text = null;
            buttonDecrementQuantity.TextAlignLocked = false;
            buttonDecrementQuantity.TextColorKey = null;
            buttonDecrementQuantity.TextDatabaseKey = null;
            buttonDecrementQuantity.TextFontCategory = TextCategory.SmallButton;
            buttonDecrementQuantity.TextMargin = 0;
            buttonDecrementQuantity.TextOpacity = 255;
            buttonDecrementQuantity.TextTrimming = StringTrimming.Word;
            buttonDecrementQuantity.TextUseParentText = false;
            buttonDecrementQuantity.Trimming = StringTrimming.Word;
            buttonDecrementQuantity.Click += new EventHandler(buttonDecrementQuantity_Click);
            // 
            // labelQuantity
            // 
            labelQuantity.DatabaseKey = "FormOrderSummary.QuantityLabel";
            labelQuantity.Font = new Font("Arial", 13f, FontStyle.Bold);
            labelQuantity.FontCategory = TextCategory.Label;
            labelQuantity.ForeColor = Color.White;
            labelQuantity.IdentifierForControl = null;
            labelQuantity.Location = new Point(72, 149);
            labelQuantity.Name = "labelQuantity";
            labelQuantity.Size = new Size(130, 33);
            labelQuantity.StaticContentControl = true;
            labelQuantity.TabIndex = 4;
            labelQuantity.Text = "labelRed";
            labelQuantity.TextAlign = ContentAlignment.BottomCenter;
            labelQuantity.TextAlignLocked = false;
            labelQuantity.TextColorKey = null;
            labelQuantity.TextDatabaseKey = "FormOrderSummary.QuantityLabel";
            labelQuantity.TextFontCategory = TextCategory.Label;
            labelQuantity.TextMargin = 0;
            labelQuantity.TextOpacity = 255;
            labelQuantity.TextTrimming = StringTrimming.Word;
            labelQuantity.TextUseParentText = true;
            labelQuantity.Trimming = StringTrimming.Word;
            // 
            // FormSetupGreetingCardTestPrintQuantity
            // 
            AutoScaleBaseSize = new Size(5, 13);
            ClientSize = new Size(1024, 768);
            Controls.Add(textValueRed);
            Controls.Add(buttonDecrementQuantity);
            Controls.Add(buttonIncrementQuantity);
            Controls.Add(labelQuantity);
            Controls.Add(panelExtra);
            Controls.Add(panelMain);
            MessageTextKey = "FormSetupGreetingCardTestPrintXL.ScreenTitle";
            Name = "FormSetupGreetingCardTestPrintQuantity";
            ShowInTaskbar = false;
            Text = "FormSetupGreetingCardTestPrintQuantity";
            Controls.SetChildIndex(panelMain, 0);
            Controls.SetChildIndex(panelExtra, 0);
            Controls.SetChildIndex(labelQuantity, 0);
            Controls.SetChildIndex(buttonIncrementQuantity, 0);
            Controls.SetChildIndex(buttonDecrementQuantity, 0);
            Controls.SetChildIndex(textValueRed, 0);
            ResumeLayout(false);
        }

        public void KioskViewActivated()
        {
            if (MyController != null)
            {
                MyController.EnteringForm();
                MyController.setData();

                // The field restarts at minQuantity on every activation, whatever curQuantity the
                // controller holds; because it sits at the minimum, decrement starts disabled, and
                // increment is enabled only when there is room above it.
                textValueRed.TextDatabaseKey = MyController.minQuantity.ToString();

                buttonDecrementQuantity.Enabled = false;
                buttonIncrementQuantity.Enabled = (MyController.minQuantity < MyController.maxQuantity);
            }
        }


        public bool ActionVisible
        {
            get
            {
                return true;
            }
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
        /// setData runs first so the controller holds the shown quantity before the base action is
        /// handled.
        /// </summary>
        public override void HandleAction()
        {
            if (MyController != null)
                MyController.setData();

            base.HandleAction();
        }
        protected override bool PromptForVerify()
        {
            if (MyController != null)
            {
                if (MyController.ChangesMade)
                    return true;
                else
                    return false;
            }
            else
            {
                return false;
            }
        }

        private void buttonIncrementQuantity_Click(object sender, EventArgs e)
        {
            if (MyController != null)
            {
                // Convert.ToInt32 reads a null string as 0 and throws FormatException for
                // non-numeric text.
                int temp = Convert.ToInt32(textValueRed.TextDatabaseKey);
                if (temp >= MyController.minQuantity)
                {
                    // Next multiple of five strictly above temp; the (x % 5 + 5) % 5 term keeps
                    // the remainder non-negative for negative values. Example: 7 gives 7 + 5 - 2 =
                    // 10 and 10 gives 15; with maxQuantity 12 the clamp turns 15 into 12.
                    MyController.curQuantity = temp + 5 - (temp % 5 + 5) % 5;
                    MyController.curQuantity = Math.Min(MyController.curQuantity, MyController.maxQuantity);
                    MyController.setData();
                    textValueRed.TextDatabaseKey = MyController.curQuantity.ToString();

                }

                // Button states follow curQuantity rather than the field, so they are refreshed
                // even when the step was skipped because the field was below minQuantity.
                if (MyController.curQuantity >= MyController.maxQuantity)
                    buttonIncrementQuantity.Enabled = false;
                else
                    buttonIncrementQuantity.Enabled = true;

                if (MyController.curQuantity <= MyController.minQuantity)
                    buttonDecrementQuantity.Enabled = false;
                else
                    buttonDecrementQuantity.Enabled = true;

                modifyDirtyFlag();
            }
        }

        private void buttonDecrementQuantity_Click(object sender, EventArgs e)
        {
            if (MyController != null)
            {
                int temp = Convert.ToInt32(textValueRed.TextDatabaseKey);
                if (temp > MyController.minQuantity)
                {
                    // Previous multiple of five strictly below temp: 12 gives 12 - 2 = 10, 10
                    // gives 10 - 5 = 5 and 1 gives 0; the clamp then raises the result to
                    // minQuantity if needed.
                    MyController.curQuantity = temp - ((temp % 5 + 5 - 1) % 5 + 1);
                    MyController.curQuantity = Math.Max(MyController.curQuantity, MyController.minQuantity);
                    MyController.setData();
                    textValueRed.TextDatabaseKey = MyController.curQuantity.ToString();
               
                }

                if (MyController.curQuantity >= MyController.maxQuantity)
                    buttonIncrementQuantity.Enabled = false;
                else
                    buttonIncrementQuantity.Enabled = true;

                if (MyController.curQuantity <= MyController.minQuantity)
                    buttonDecrementQuantity.Enabled = false;
                else
                    buttonDecrementQuantity.Enabled = true;

                modifyDirtyFlag();
            }
        }

        /// <summary>
        /// Set on every click, even one that leaves the quantity unchanged, such as increment at
        /// maxQuantity.
        /// </summary>
        private void modifyDirtyFlag()
        {
            if (MyController != null)
            {
                MyController.ChangesMade = true;
            }
        }


    }
}
