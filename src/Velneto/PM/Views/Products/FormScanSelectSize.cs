/*
 * Shows a set of size buttons whose lists come from the flow configuration, plus an extra button
 * that switches between two sets. The constructor splits three comma-separated attributes into
 * arrays, and activation hands those arrays to the controller. The controller then decides how
 * many buttons appear, which keys each one uses and whether each is visible. Pressing the
 * alternate button tells the controller to switch sets and then rebuilds every button slot from
 * its new answers. When debug mode is on and no controller is attached, a dummy controller stands
 * in.
 */
using System;
using System.Drawing;
using System.ComponentModel;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Device;

namespace Velneto.PM.Views.Products
{
    /// <summary>
    /// FormScanSelectSize inherits Form12Buttons and adds an alternate button
    /// that switches to a backup set of size choices
    /// </summary>
    public class FormScanSelectSize : Form12Buttons, IKioskViewTransition
    {
        // alt button
        private ImageButton buttonAlt;
        private TransparentLabel buttonLabelAlt;
        protected ImageBox horizLine;
        private string[] _categories;
        private string[] _sizeChoices;
        private string[] _sizeChoicesAPS;
        /// <summary>
        /// The contract the form drives: its setters receive the configured lists, and the
        /// index-based members describe each slot from 0 up to ButtonCount minus one.
        /// </summary>
        public interface IScanSelectSizeController
        {
            string[] Categories
            {
                set;
            }
            string[] SizeChoices
            {
                set;
            }
            string[] SizeChoicesAPS
            {
                set;
            }
            int ButtonCount
            {
                get;
            }
            string LabelDatabaseKey(int index);
            string ButtonDatabaseKey(int index);
            void ButtonSelected(int index);
            bool ButtonVisible(int index);
            void SwitchViews();
        }
        /// <summary>
        /// Returns the attached controller cast to the interface, which is null if it does not
        /// implement it. A dummy is used only when no controller exists and debug mode is on; it is
        /// created once and reused.
        /// </summary>
        private IScanSelectSizeController MyController
        {
            get
            {
                if (Controller == null && DebugMode)
                {
                    if (_dummy == null)
                        _dummy = new MyDummyController(null);
                    return _dummy;
                }
                return Controller as IScanSelectSizeController;
            }
        }

        private MyDummyController _dummy;
        public class MyDummyController : KioskFormController, IScanSelectSizeController
        {
            public MyDummyController(Navigator navigator) : base(navigator) { }
            #region IScanSelectSizeController Members

            public void EnteringForm() { }
            public ViewChange ShouldShowForm() { return ViewChange.Noop; }
            public string[] Categories
            {
                set { }
            }
            public string[] SizeChoices
            {
                set { }
            }
            public string[] SizeChoicesAPS
            {
                set { }
            }
            public int ButtonCount
            {
                get { return 6; }
            }
            public void SwitchViews() { }
            public void ButtonSelected(int index) { }
            public string ButtonDatabaseKey(int index) { return ""; }
            public string LabelDatabaseKey(int index) { return ""; }
            public bool ButtonVisible(int index) { return true; }
            #endregion
        }

        public FormScanSelectSize(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();

            _logger = new LoggingHelper("FormScanSelectSize");

            // get the lists (separated by commas) passed in from flow config
            string info = viewSettings.Navigator.GetAttribute("Categories", "");
            // An empty attribute still yields a one-element array holding an empty string, because
            // Split with default options never returns an empty array; "A,B" becomes two entries.
            _categories = info.Split(',');

            info = viewSettings.Navigator.GetAttribute("SizeChoices", "");
            _sizeChoices = info.Split(',');

            info = viewSettings.Navigator.GetAttribute("SizeChoicesAPS", "");
            _sizeChoicesAPS = info.Split(',');

            //never show the platform arrow
            this.arrowPlatform.Visible = false;

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            // 
            // FormScanSelectSize
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Name = "FormScanSelectSize";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormScanSelectSize";

            // alt button
            this.buttonAlt = new ImageButton();                        
            this.buttonLabelAlt = new TransparentLabel();
            this.horizLine = new ImageBox();

            // 
            // buttonAlt
            //

            this.buttonAlt.DatabaseKey = "ProdCat_ShowAlt";
            this.buttonAlt.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonAlt.Hilighted = false;
            this.buttonAlt.Location = new System.Drawing.Point(50, 556);
            this.buttonAlt.Name = "buttonAlt";
            this.buttonAlt.Size = new System.Drawing.Size(128, 128);
            this.buttonAlt.TabIndex = 16;
            this.buttonAlt.Text = "imageButtonAlt";
            this.buttonAlt.TextAlignLocked = false;
            this.buttonAlt.TextColorKey = null;
            this.buttonAlt.TextDatabaseKey = null;
            this.buttonAlt.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonAlt.TextMargin = 0;
            this.buttonAlt.TextOpacity = ((Byte)(255));
            this.buttonAlt.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonAlt.TextUseParentText = false;
            this.buttonAlt.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonAlt.Click += new System.EventHandler(altButton_Click);            

            //
            // buttonLabelAlt
            //

            this.buttonLabelAlt.DatabaseKey = null;
            this.buttonLabelAlt.Font = new System.Drawing.Font("Arial", 10F);
            this.buttonLabelAlt.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
            this.buttonLabelAlt.ForeColor = System.Drawing.Color.White;
            this.buttonLabelAlt.Location = new System.Drawing.Point(17, 687);
            this.buttonLabelAlt.Name = "buttonLabelAlt";
            this.buttonLabelAlt.Size = new System.Drawing.Size(195, 60);
            this.buttonLabelAlt.TabIndex = 28;
            this.buttonLabelAlt.Text = "label";
            this.buttonLabelAlt.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonLabelAlt.TextAlignLocked = false;
            this.buttonLabelAlt.TextColorKey = null;
            this.buttonLabelAlt.TextDatabaseKey = "ProdCat_ShowAlt";
            this.buttonLabelAlt.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
            this.buttonLabelAlt.TextMargin = 0;
            this.buttonLabelAlt.TextOpacity = ((Byte)(255));
            this.buttonLabelAlt.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonLabelAlt.TextUseParentText = true;
            this.buttonLabelAlt.Trimming = System.Drawing.StringTrimming.Word;

            //
            // horizLine
            //
            this.horizLine.DatabaseKey = "FormScanSelectSize.Divider";
            this.horizLine.Location = new System.Drawing.Point(9, 498);
            this.horizLine.Name = "Divider";
            this.horizLine.Size = new System.Drawing.Size(807, 43);

            this.Controls.Add(this.buttonLabelAlt);
            this.Controls.Add(this.buttonAlt);
            this.Controls.Add(this.horizLine);

            this.Controls.SetChildIndex(this.horizLine, 0);
            this.Controls.SetChildIndex(this.buttonAlt, 0);
            this.Controls.SetChildIndex(this.buttonLabelAlt, 0);                                    

            this.ResumeLayout(true);

        }

        #endregion

        public override void KioskViewActivated()
        {
            // The lists are handed over before the base activation call, so they are already in
            // place for anything that call does with the controller.
            MyController.Categories = _categories;
            MyController.SizeChoices = _sizeChoices;
            MyController.SizeChoicesAPS = _sizeChoicesAPS;
            base.KioskViewActivated();        
            MessageTextKey = "FormScanSelectSize.Instructions";
        }

        public void redoButtons()
        {
            this.SuspendLayout();
            // Eight slots are walked: those below ButtonCount are rebuilt from the controller and
            // the rest are hidden. With the dummy's count of 6, slots 0 to 5 are set up and slots
            // 6 and 7 are hidden.
            for (int i = 0; i < 8; i++)
            {
                if (i < MyController.ButtonCount)
                    SetupButton(i);
                else
                    ShowButton(i, false);
            }
            this.ResumeLayout();
        }

        #region Events

        private void altButton_Click(object sender, EventArgs e)
        {
            // The switch happens first and the rebuild after, so the slots show the newly chosen
            // set; without the rebuild the old keys would stay on screen.
            MyController.SwitchViews();
            redoButtons();
        }

        #endregion

        protected override void SetupButton(int index)
        {
            _labels[index].TextDatabaseKey = MyController.LabelDatabaseKey(index);
            _buttons[index].DatabaseKey = MyController.ButtonDatabaseKey(index);
            // Each button carries its slot index as its tag, and its visibility comes from the
            // controller rather than being forced on.
            _buttons[index].Tag = index;
            ShowButton(index, MyController.ButtonVisible(index));
        }

    }
}
