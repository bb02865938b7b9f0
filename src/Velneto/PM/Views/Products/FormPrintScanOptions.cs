/*
 * Twelve-button kiosk form offering print or scan options, with all content chosen by a
 * controller. The constructor reads comma-separated lists (categories, nav values, flow types,
 * destinations) and product range settings from navigator attributes. On activation these are
 * pushed into the controller before the base activation runs; the controller then decides the key
 * and visibility of each button and label, and of the extra scan-now and show-all buttons. Clicks
 * on the extra buttons go straight to the controller. In debug mode with no controller attached, a
 * do-nothing dummy stands in so the form can still be shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;


using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Device;    

namespace Velneto.PM.Views.Products
{
    public class FormPrintScanOptions : Form12Buttons, IKioskViewTransition
	{
        #region Declarations
		private string[] _categories;
        private string[] _navValues;
        private string[] _flowTypes;
        private string[] _destinations;
        private string _family;
        private string _usage;
        private string _MediaState;

        private ImageButton scanNowButton;
        private ImageButton showAllButton;
        private TransparentLabel scanNowLabel;
        private TransparentLabel showAllLabel;

        private ImageBox scanNowPlatform;
        protected ImageBox horizLine;
        protected ImageBox shortLine;

        #endregion



        /// <summary>
        /// Created lazily by MyController on first use and reused on later calls.
        /// </summary>
        private FormPrintScanOptions.MyDummyController _dummy;
        public delegate void NavDelegate(string navValue);

        /// <summary>
        /// Returns the attached controller cast to the nested interface, or the dummy when none is
        /// attached and DebugMode is set; a controller that lacks the interface yields null from
        /// the cast.
        /// </summary>
        private IPrintScanOptoinsController MyController
        {
            get
            {
                if (this.Controller == null && this.DebugMode)
                {
                    if (_dummy == null)
                        _dummy = new FormPrintScanOptions.MyDummyController(null);
                    return _dummy;
                }
                return this.Controller as IPrintScanOptoinsController;
            }
        }

		#region Construction and Finalization
        public FormPrintScanOptions(ViewSettings viewSettings)
			: base(viewSettings)
		{
			InitializeComponent();
            _logger = new LoggingHelper("FormPrintScanOptions");

            // get the categorys to display
            string cats = viewSettings.Navigator.GetAttribute("Categories", "");
            // Split on an empty attribute gives a one-element array holding an empty string, not
            // an empty array; the same holds for the three lists below.
            _categories = cats.Split(',');

            string nvs = viewSettings.Navigator.GetAttribute("NavValues", "");
            _navValues = nvs.Split(',');

            string ft = viewSettings.Navigator.GetAttribute("FlowTypes", "");
            _flowTypes = ft.Split(',');  

            string dest = viewSettings.Navigator.GetAttribute("Destinations", "");
            _destinations = dest.Split(',');

            // pick up the range settings
            _family = viewSettings.Navigator.GetAttribute("ProductFamily", "");
            _usage = viewSettings.Navigator.GetAttribute("ProductUsage", "");
            _MediaState = viewSettings.Navigator.GetAttribute("MediaState", "");

            // Buttons 8 to 11 form the bottom row at y=556, spaced 200 pixels apart; their labels
            // sit 132 pixels lower at y=688, each shifted 35 pixels left of its button.
            _buttons[8].Location = new Point(50, 556);
            _buttons[9].Location = new Point(250, 556);
            _buttons[10].Location = new Point(450, 556);
            _buttons[11].Location = new Point(650, 556);

            _labels[8].Location = new Point(15, 688);
            _labels[9].Location = new Point(215, 688);
            _labels[10].Location = new Point(415, 688);
            _labels[11].Location = new Point(615, 688);

            this.arrowPlatform.Visible = false;

		}
		#endregion

		#region Disposal
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

        #endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.scanNowButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.showAllButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.scanNowLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.showAllLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.scanNowPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.horizLine = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.shortLine = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // FormPrintScanOptions
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Name = "FormPrintScanOptions";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormPrintScanOptions";
            // 
            // scanNowPlatform
            // 
            this.scanNowPlatform.DatabaseKey = "Common.ExtraLongButtonPlatform";
            this.scanNowPlatform.Location = new System.Drawing.Point(820, 241);
            this.scanNowPlatform.Name = "scanNowPlatform";
            this.scanNowPlatform.Size = new System.Drawing.Size(204, 379);
            // 
            // Divider
            // 
            this.shortLine.DatabaseKey = "Common.DividerLine";
            this.shortLine.Location = new System.Drawing.Point(836, 448);
            this.shortLine.Name = "Divider";
            this.shortLine.Size = new System.Drawing.Size(175, 3);
            // 
            // scanNowButton
            // 
            this.scanNowButton.DatabaseKey = "FormPrintScanOptions.ScanFirst";
            this.scanNowButton.Location = new System.Drawing.Point(861, 248);
            this.scanNowButton.Name = "scanNowButton";
            this.scanNowButton.Size = new System.Drawing.Size(128, 128);
            this.scanNowButton.TabIndex = 53;
            this.scanNowButton.Click += new System.EventHandler(this.scanNowButton_Click);
            // 
            // scanNowLabel
            // 
            this.scanNowLabel.Location = new System.Drawing.Point(840, 378);
            this.scanNowLabel.Name = "scanNowLabel";
            this.scanNowLabel.Size = new System.Drawing.Size(164, 56);
            this.scanNowLabel.Text = null;
            this.scanNowLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.scanNowLabel.TextAlignLocked = false;
            this.scanNowLabel.TextColorKey = null;
            this.scanNowLabel.TextDatabaseKey = "FormPrintScanOptions.ScanFirst";
            this.scanNowLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenMedium;
            this.scanNowLabel.TextMargin = 0;
            this.scanNowLabel.TextOpacity = 255;
            this.scanNowLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.scanNowLabel.TextUseParentText = true;
            this.scanNowLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // showAllButton
            // 
            this.showAllButton.DatabaseKey = "ProdCat_ShowAll";
            this.showAllButton.Location = new System.Drawing.Point(885, 462);
            this.showAllButton.Name = "showAllButton";
            this.showAllButton.Size = new System.Drawing.Size(79, 79);
            this.showAllButton.TabIndex = 54;
            this.showAllButton.Click += new System.EventHandler(this.showAllButton_Click);
            // 
            // showAllLabel
            // 
            this.showAllLabel.Location = new System.Drawing.Point(840, 543);
            this.showAllLabel.Name = "showAllLabel";
            this.showAllLabel.Size = new System.Drawing.Size(164, 56);
            this.showAllLabel.Text = null;
            this.showAllLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.showAllLabel.TextAlignLocked = false;
            this.showAllLabel.TextColorKey = null;
            this.showAllLabel.TextDatabaseKey = "ProdCat_ShowAll";
            this.showAllLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenMedium;
            this.showAllLabel.TextMargin = 0;
            this.showAllLabel.TextOpacity = 255;
            this.showAllLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.showAllLabel.TextUseParentText = true;
            this.showAllLabel.Trimming = System.Drawing.StringTrimming.Word;
            //
            // Divider
            //
            this.horizLine.DatabaseKey = "FormPrintScanOptions.Divider";
            this.horizLine.Location = new System.Drawing.Point(9, 498);
            this.horizLine.Name = "Divider";
            this.horizLine.Size = new System.Drawing.Size(807, 43);

            this.ResumeLayout(false);

            this.Controls.Add(this.scanNowButton);
            this.Controls.Add(this.scanNowLabel);
            this.Controls.Add(this.showAllButton);
            this.Controls.Add(this.showAllLabel);
            this.Controls.Add(this.horizLine);
            this.Controls.Add(this.shortLine);
            this.Controls.Add(this.scanNowPlatform);
            this.Controls.SetChildIndex(this.scanNowPlatform, 0);
            this.Controls.SetChildIndex(this.shortLine, 0);
            this.Controls.SetChildIndex(this.horizLine, 0);
            this.Controls.SetChildIndex(this.scanNowLabel, 0);
            this.Controls.SetChildIndex(this.scanNowButton, 0);
            this.Controls.SetChildIndex(this.showAllLabel, 0);
            this.Controls.SetChildIndex(this.showAllButton, 0);

        }
        #endregion

        #region Base class overrides
        /// <summary>
        /// Settings reach the controller before base.KioskViewActivated runs, and the show-all and
        /// scan-now visibility is read only after it.
        /// </summary>
        public override void KioskViewActivated() 
        {
            // first fill in the MyController properties
            MyController.Categories = _categories;
            MyController.Destinations = _destinations;
            MyController.ProductFamily = _family;
            MyController.ProductUsage = _usage;
            MyController.MediaState = _MediaState;
            MyController.NavValues = _navValues;
            MyController.FlowTypes = _flowTypes ;
            base.KioskViewActivated();
            this.MessageTextKey = "FormPrintScanOptions.Instructions";

            // Each extra button and its label share one visibility flag, so they always show or
            // hide together.
            this.showAllButton.Visible = MyController.ShowAllVisible;
            this.showAllLabel.Visible = MyController.ShowAllVisible;

            this.scanNowButton.Visible = MyController.ScanNowVisible;
            this.scanNowLabel.Visible = MyController.ScanNowVisible;
        }
        #endregion

        #region Event Handlers
        private void scanNowButton_Click(object sender, System.EventArgs e)
        {
            MyController.scanNow();
        }

        private void showAllButton_Click(object sender, System.EventArgs e)
        {
            MyController.ShowAllButtonClick();
        }
        #endregion

        /// <summary>
        /// Whether this form is shown at all is left to the controller; the dummy always answers
        /// Continue.
        /// </summary>
        public override ViewChange InitializeKioskFormView() 
        {
           return MyController.ShouldShowForm();

        }

        /// <summary>
        /// Runs once per button index; label key, button key and visibility all come from the
        /// controller for that same index, and the index itself is stored in the button's Tag.
        /// </summary>
        protected override void SetupButton(int index)
        {
            _labels[index].TextDatabaseKey = MyController.LabelDatabaseKey(index);
            _buttons[index].DatabaseKey = MyController.ButtonDatabaseKey(index);
            _buttons[index].Tag = index;
            ShowButton(index, MyController.ButtonVisible(index));
        }

        #region dummy controller for the voice screen
        public class MyDummyController : KioskFormController, IPrintScanOptoinsController
        {
           public MyDummyController(Navigator navigator) :
                base(navigator)
            { }

            public void EnteringForm()
            {

            }

            public ViewChange ShouldShowForm()
            {
                return ViewChange.Continue;
            }

            public string[] Categories
            {
                set
                {

                }
            }

            public string[] NavValues
            {
                set
                {

                }
            }

            public string[] FlowTypes
            {
                set
                {

                }
            }

            public string[] Destinations
            {
                set
                { }
            }

            public string ProductUsage
            {
                set { }
            }

            public string ProductFamily
            {
                set { }
            }

            public string MediaState
            {
                set { }
            }

            public void ButtonSelected(int index)
            { }

            public string ButtonDatabaseKey(int index)
            {
                return "";
            }
            public string LabelDatabaseKey(int index)
            {
                return "";
            }

            public bool ButtonVisible(int index)
            { return true; }


            public void scanNow()
            {
            }
            public bool ShowAllVisible
            {
                get
                {
                    return true;
                } 
            }


            public void ShowAllButtonClick()
            {
            }
            public bool ScanNowVisible
            {
                get
                { return true; }
            }
        }
        #endregion

        #region controller interface

        /// <summary>
        /// Contract between this form and its controller: configuration arrives through write-only
        /// properties on activation, and per-index queries supply each button's keys and
        /// visibility.
        /// </summary>
        public interface IPrintScanOptoinsController
        {
            string[] Categories { set; }

            string[] NavValues { set; }

            string[] FlowTypes { set; }

            string[] Destinations { set; }

            string ProductUsage { set; }
            string ProductFamily { set; }
            string MediaState { set; }

            string LabelDatabaseKey(int index);

            string ButtonDatabaseKey(int index);

            void ButtonSelected (int index);

            bool ButtonVisible (int index);

            bool ShowAllVisible { get;}

            void scanNow();

            void ShowAllButtonClick();

            bool ScanNowVisible { get; }

             ViewChange ShouldShowForm();
        }

        #endregion
    }
}
