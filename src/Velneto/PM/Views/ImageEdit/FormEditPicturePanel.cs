/*
 * Shows a side panel of picture-edit buttons built from configuration and split into pages. A list
 * of button names is looked up in config for label, image and user-mode keys. Buttons whose user
 * mode is set but not enabled are dropped, and the page count is worked out from what remains.
 * ShowHideButtons then places the names onto eight fixed button and label slots for the current
 * page. Page 1 adds an arrow pad, and when more pages exist button8 becomes a paging button that
 * cycles pages, while every other click goes to the controller by Tag.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using VelnetoI100 = Velneto.RetailPlatform.Gui.WinForm;
using RetailConfig = Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.ImageEdit
{
	public class FormEditPicturePanel : KioskPanelBase
	{
		#region Member Variables
        /// <summary>
        /// Option buttons shown on each page after the first; they fill slots 0 to 6, leaving
        /// button8 for the paging button.
        /// </summary>
        private const Int32 numberButtonsPerPage = 7;
        /// <summary>
        /// Option capacity of page 1 when the whole list fits on one page (slots 2 to 7); when
        /// paging is needed, page 1 shows one fewer so button8 can become the paging button.
        /// </summary>
        private const Int32 numberButtonsFirstPage = 6;
		private System.ComponentModel.IContainer components;
        protected bool LabelToTheRight = false;
		/// <summary>
		/// Supplies the enable flags read by ShowHideButtons and receives every non-paging click
		/// and the closed signal.
		/// </summary>
		private IEditPicturePanel _controller = null;
        private LoggingHelper _logger;
        private VelnetoI100.TransparentLabel buttonLabel2;
        private VelnetoI100.TransparentLabel buttonLabel1;
        private VelnetoI100.ImageButton button2;
        private VelnetoI100.ImageButton button1;
        private VelnetoI100.TransparentLabel buttonLabel3;
        private VelnetoI100.ImageButton button3;
        private VelnetoI100.TransparentLabel buttonLabel4;
        private VelnetoI100.ImageButton button4;
        private VelnetoI100.ImageButton button6;
        private VelnetoI100.ImageButton button5;
        private VelnetoI100.TransparentLabel buttonLabel6;
        private VelnetoI100.TransparentLabel buttonLabel5;
        private VelnetoI100.ImageButton moveUp;
        private VelnetoI100.ImageButton moveRight;
        private VelnetoI100.ImageButton moveDown;
        private VelnetoI100.ImageButton moveLeft;
        private ImageButton[] panelButtons;
        private TransparentLabel[] panelLabels;
        private TransparentLabel buttonLabel7;
        private ImageButton button7;
        private TransparentLabel buttonLabel8;
        private ImageButton button8;
        /// <summary>
        /// -1 means no page chosen yet; both constructors turn it into 1 before the first
        /// ShowHideButtons.
        /// </summary>
        private Int32 _currentPanelPage = -1;
        private Int32 _numPanelPages = 0;
        private Boolean _isEditing = false;
        private bool _moveUpEnabled = true;
        private bool _moveDownEnabled = true;
        private bool _moveLeftEnabled = true;
        private bool _moveRightEnabled = true;
		private bool _zoomInEnabled = true;
		private bool _zoomOutEnabled = true;
        protected Int32 ButtonWidth = 79;
        protected Int32 ButtonHeight = 79;
        protected Int32 LabelWidth = 137;
        protected Int32 LabelHeight = 46;
        protected Int32 ButtonsPerRow = 3;
        protected Int32 FirstButtonX = 44;
        protected Int32 FirstButtonY = 319;
        protected Int32 HorizButtonSpacing = 150;
        protected Int32 VerticalButtonSpacing = 150;
        protected TextCategory LabelFont = TextCategory.CompositionBorderTextColor;
        private const Char CommaSeparator = ',';
        /// <summary>
        /// The label, database and user-mode lists are filled in the same order as _buttonNames, so
        /// index i in each describes the same button until buttonsToDisplay filters them.
        /// </summary>
        private ArrayList _buttonDatabaseNames = new ArrayList();
        private ArrayList _buttonLabelNames = new ArrayList();
        private ArrayList _buttonNames = new ArrayList();
        private ArrayList _buttonUserModes = new ArrayList();

        #endregion
        #region Constructors
        public FormEditPicturePanel(IEditPicturePanel controller)
		{
            _controller = controller;
            _logger = new LoggingHelper("FormEditPicturePanel");
            // Default button order; each name is also the config section suffix and later becomes
            // the button Tag passed to the controller.
            String ButtonNamesSTRING = "ZoomIn,ZoomOut,Rotate,Enhancement,ZoomCropEditButton,RetouchEditButton,PetEyeEditButton,RedEyeEditButton,AddTextEditButton,SepiaEditButton,BritContEditButton,VibrancyEditButton,ColorAdjustEditButton";
            String[] ButtonArray = ButtonNamesSTRING.Split(CommaSeparator);
            int i;
            for (i = 0; i < ButtonArray.Length; i++)
            {
                _buttonNames.Add(ButtonArray[i].ToString());
            }
            // Controls must exist first: the location uses the designer width and setPageLabel
            // writes to button8 and buttonLabel8.
            InitializeComponent();
            Rectangle rScreen = Screen.PrimaryScreen.Bounds;
            // Pins the panel to the right edge of the primary screen, 81 pixels from the top,
            // replacing the designer location.
            this.Location = new Point(rScreen.Width - this.Width,81);
            // Order matters: buttonsToDisplay reads the user-mode list built here, and
            // findTotalNumPages counts the list left after filtering.
            CreateButtonLists();
            buttonsToDisplay();
            findTotalNumPages();
            // Selects page 1 on first use and otherwise pulls an out-of-range page back to the
            // last one.
            if (CurrentPagePanel == -1)
            {
                CurrentPagePanel = 1;
            }
            else if (CurrentPagePanel > NumPagePanel)
            {
                CurrentPagePanel = NumPagePanel;
            }
            if (NumPagePanel > 1)
            {
                setPageLabel();
            }
            // The slot arrays are built here because ShowHideButtons indexes them; setPageLabel
            // above uses button8 and buttonLabel8 directly, so it can run earlier.
            panelLabels = new TransparentLabel[] {buttonLabel1, buttonLabel2,buttonLabel3,buttonLabel4,buttonLabel5,buttonLabel6,buttonLabel7,buttonLabel8};
            panelButtons = new ImageButton[] { button1, button2, button3, button4, button5, button6, button7, button8 };
            ShowHideButtons();
            this.setTitle = "EditPanel.EditPictures";
        }

        /// <summary>
        /// Same setup as the default constructor but with a caller-supplied name list. The list is
        /// stored by reference, so the filtering in buttonsToDisplay also removes entries from the
        /// caller's ArrayList.
        /// </summary>
        public FormEditPicturePanel(IEditPicturePanel controller, ArrayList ButtonNames)
        {
            _controller = controller;
            _logger = new LoggingHelper("FormEditPicturePanel");
            _buttonNames = ButtonNames;
            InitializeComponent();
            Rectangle rScreen = Screen.PrimaryScreen.Bounds;
            this.Location = new Point(rScreen.Width - this.Width, 81);
            CreateButtonLists();
            buttonsToDisplay();
            findTotalNumPages();
            if (CurrentPagePanel == -1)
            {
                CurrentPagePanel = 1;
            }
            else if (CurrentPagePanel > NumPagePanel)
            {
                CurrentPagePanel = NumPagePanel;
            }
            if (NumPagePanel > 1)
            {
                setPageLabel();
            }
            panelLabels = new TransparentLabel[] { buttonLabel1, buttonLabel2, buttonLabel3, buttonLabel4, buttonLabel5, buttonLabel6, buttonLabel7, buttonLabel8 };
            panelButtons = new ImageButton[] { button1, button2, button3, button4, button5, button6, button7, button8 };
            ShowHideButtons();
            this.setTitle = "EditPanel.EditPictures";
        }
        #endregion
        /// <summary>
        /// Removes buttons whose configured user mode is set but not enabled. k walks the original
        /// positions, which the user-mode list keeps because it is never shrunk, while i tracks the
        /// position in the three shrinking lists. Example: modes "", disabled, "" over A, B, C: k=0
        /// keeps A (i=1), k=1 removes index 1 (B), k=2 keeps C, leaving A, C.
        /// </summary>
        protected void buttonsToDisplay()
        {
            // The count is taken once, before any removal, so the loop covers every original
            // entry.
            Int32 j = buttonNames.Count;
            Int32 i = 0;
            for (int k = 0; k < j; k++)
            {
                if (RetailConfig.UserModeSettings.IsEnabled(buttonUserModes[k].ToString()) ||
                    buttonUserModes[k].ToString().Equals(""))
                {
                    i++;
                }
                else
                {
                    buttonNames.RemoveAt(i);
                    buttonLabelNames.RemoveAt(i);
                    buttonDatabaseNames.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Reads the label text key, database key and user mode for each name from the config
        /// section EditPanelButtons\name, passing "" as the default; an empty user mode is treated
        /// by buttonsToDisplay as always shown.
        /// </summary>
        protected void CreateButtonLists()
        {
            for (Int32 i = 0; i < _buttonNames.Count; i++)
            {
                _buttonLabelNames.Add(Cfg.GetString(@"EditPanelButtons\" + _buttonNames[i].ToString(), "LabelTextKey", ""));
                _buttonDatabaseNames.Add(Cfg.GetString(@"EditPanelButtons\" + _buttonNames[i].ToString(), "DatabaseKey", ""));
                _buttonUserModes.Add(Cfg.GetString(@"EditPanelButtons\" + _buttonNames[i].ToString(), "UserMode", ""));
            }
        }

        /// <summary>
        /// Setters replace a list outright; the name, label and database lists must stay the same
        /// length and order for ShowHideButtons.
        /// </summary>
        public ArrayList buttonDatabaseNames
        {
            get
            {
                return _buttonDatabaseNames;
            }
            set
            {
                _buttonDatabaseNames = value;
            }
        }

        public ArrayList buttonUserModes
        {
            get
            {
                return _buttonUserModes;
            }
            set
            {
                _buttonUserModes = value;
            }
        }

        public ArrayList buttonLabelNames
        {
            get
            {
                return _buttonLabelNames;
            }
            set
            {
                _buttonLabelNames = value;
            }
        }

        public ArrayList buttonNames
        {
            get
            {
                return _buttonNames;
            }
            set
            {
                _buttonNames = value;
            }
        }

        /// <summary>
        /// Only flags the controller and hides the panel; the form is not disposed here.
        /// </summary>
        public override void okButton_Click(object sender, System.EventArgs e)
		{
            _controller.editPanelClosed = true;
            this.Visible = false;
		}

        /// <summary>
        /// Turns button8 into the paging control. Its label gets the localized N of X text built
        /// from the current and total page, e.g. page 2 of 3 passes "2" and "3", and its Tag
        /// becomes the marker any_button_Click checks.
        /// </summary>
        protected void setPageLabel()
        {
            Int32 currentValue = CurrentPagePanel;
            Int32 maxValue = NumPagePanel;
            String[] textSubstValues = { currentValue.ToString(), maxValue.ToString() };
            this.buttonLabel8.Text = MediaSupport.Instance.GetTextStringSubst("Common.MoreEditsNofX", textSubstValues);
            this.buttonLabel8.DatabaseKey = null;
            this.button8.Tag = "MoreEditsPaging";
            this.button8.DatabaseKey = "FormBorderCompositionEditPanel2.EditPicture";
        }

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

        #region Properties
        public Int32 CurrentPagePanel
        {
            get
            {
                return _currentPanelPage;
            }
            set
            {
                _currentPanelPage = value;
            }
        }

        public Int32 NumPagePanel
        {
            get
            {
                return _numPanelPages;
            }
            set
            {
                _numPanelPages = value;
            }
        }
        #endregion
        #region Delegates

        public delegate void ZoomPanPropertiesReadyHandler();

        #endregion

        private delegate void AutoEnhanceDelegate();
		private delegate void MoreEditsDelegate();
        /// <summary>
        /// Only the upper bound is clamped: a page above NumPagePanel becomes the last page, and no
        /// lower bound is applied here. The page label and slots are then redrawn.
        /// </summary>
        public void setCurrentPagePanel(Int32 page)
        {
            this.CurrentPagePanel = page;
            if (this.CurrentPagePanel > this.NumPagePanel)
            {
                this.CurrentPagePanel = NumPagePanel;
            }
            if (NumPagePanel > 1)
            {
                setPageLabel();
            }
            ShowHideButtons();
        }

        /// <summary>
        /// Page 1 holds 5 options when paging is needed and each later page 7, so pages =
        /// ceil((count - 5) / 7 + 1). Example: 13 buttons gives 8 / 7 + 1 ≈ 2.14, rounded up to 3
        /// pages (5 + 7 + 1); 12 gives exactly 2 (5 + 7); 6 or fewer fit on one page.
        /// </summary>
        public void findTotalNumPages()
        {
            if (this.buttonDatabaseNames.Count > numberButtonsFirstPage)
            {
                double SecondPages = buttonDatabaseNames.Count - (numberButtonsFirstPage - 1);
                double ActualPages = (SecondPages / numberButtonsPerPage);
                double ExtraPage = ActualPages + 1;
                // Ceiling yields a whole-number double, which is turned into an int through its
                // string form.
                NumPagePanel = int.Parse(System.Math.Ceiling(ExtraPage).ToString());
            }
            else
            {
                NumPagePanel = 1;
            }
        }

        /// <summary>
        /// Sets Enabled on the slot whose Tag equals name. It checks the Tags currently held by
        /// slots 2 onward, counting them with the same page 1 rule as ShowHideButtons. Any
        /// exception is logged with the name and not rethrown.
        /// </summary>
        public void SetButtonState(String name, Boolean state)
        {
            try
            {
                Int32 max = 0;
                if (buttonNames.Count < numberButtonsFirstPage)
                {
                    max = buttonNames.Count;
                }
                else if (NumPagePanel > 1)
                {
                    max = numberButtonsPerPage - 2;
                }
                else
                {
                    max = numberButtonsFirstPage;
                }
                for (int i = 0; i < max; i++)
                {
                    // Option slots start at index 2 because slots 0 and 1 are hidden on page 1.
                    ImageButton button = this.panelButtons[i + 2];
                    if (button.Tag.Equals(name))
                    {
                        button.Enabled = state;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Problem disabling button {0}, {1}", name, ex.ToString());
            }
        }
        /// <summary>
        /// These six flags only store values; ShowHideButtons reads the like-named flags on the
        /// controller instead.
        /// </summary>
        public bool moveUpEnabled
        {
            get
            {
                return _moveUpEnabled;
            }
            set
            {
                _moveUpEnabled = value;
            }
        }

        public bool moveDownEnabled
        {
            get
            {
                return _moveDownEnabled;
            }
            set
            {
                _moveDownEnabled = value;
            }
        }

        public bool moveLeftEnabled
        {
            get
            {
                return _moveLeftEnabled;
            }
            set
            {
                _moveLeftEnabled = value;
            }
        }

        public bool moveRightEnabled
        {
            get
            {
                return _moveRightEnabled;
            }
            set
            {
                _moveRightEnabled = value;
            }
        }

        public bool zoomInEnabled
        {
            get
            {
                return _zoomInEnabled;
            }
            set
            {
                _zoomInEnabled = value;
            }
        }

        public bool zoomOutEnabled
        {
            get
            {
                return _zoomOutEnabled;
            }
            set
            {
                _zoomOutEnabled = value;
            }
        }

        public bool IsEditing
        {
            get
            {
                return this._isEditing;
            }
            set
            {
                this._isEditing = value;
            }
        }
		#region Auto-generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.buttonLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.button1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button3 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonLabel4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button4 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.button6 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.button5 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonLabel6 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonLabel5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.moveUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moveRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moveDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moveLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonLabel7 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button7 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonLabel8 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button8 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SuspendLayout();
            // 
            // buttonLabel2
            // 
            this.buttonLabel2.DatabaseKey = "Edit.button2";
            this.buttonLabel2.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.buttonLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CompositionBorderTextColor;
            this.buttonLabel2.ForeColor = System.Drawing.Color.White;
            this.buttonLabel2.IdentifierForControl = null;
            this.buttonLabel2.Location = new System.Drawing.Point(166, 250);
            this.buttonLabel2.Name = "buttonLabel2";
            this.buttonLabel2.Size = new System.Drawing.Size(130, 30);
            this.buttonLabel2.StaticContentControl = true;
            this.buttonLabel2.TabIndex = 68;
            this.buttonLabel2.Text = "Zoom Out";
            this.buttonLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonLabel2.TextAlignLocked = false;
            this.buttonLabel2.TextColorKey = null;
            this.buttonLabel2.TextDatabaseKey = "Edit.button2";
            this.buttonLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CompositionBorderTextColor;
            this.buttonLabel2.TextMargin = 0;
            this.buttonLabel2.TextOpacity = 255;
            this.buttonLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonLabel2.TextUseParentText = true;
            this.buttonLabel2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonLabel1
            // 
            this.buttonLabel1.DatabaseKey = "Edit.button1";
            this.buttonLabel1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.buttonLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CompositionBorderTextColor;
            this.buttonLabel1.ForeColor = System.Drawing.Color.White;
            this.buttonLabel1.IdentifierForControl = null;
            this.buttonLabel1.Location = new System.Drawing.Point(30, 250);
            this.buttonLabel1.Name = "buttonLabel1";
            this.buttonLabel1.Size = new System.Drawing.Size(130, 30);
            this.buttonLabel1.StaticContentControl = true;
            this.buttonLabel1.TabIndex = 67;
            this.buttonLabel1.Text = "Zoom In";
            this.buttonLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonLabel1.TextAlignLocked = false;
            this.buttonLabel1.TextColorKey = null;
            this.buttonLabel1.TextDatabaseKey = "Edit.button1";
            this.buttonLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CompositionBorderTextColor;
            this.buttonLabel1.TextMargin = 0;
            this.buttonLabel1.TextOpacity = 255;
            this.buttonLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonLabel1.TextUseParentText = true;
            this.buttonLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button2
            // 
            this.button2.AutoClickDelay = 250;
            this.button2.AutoClicksPerSecond = 4F;
            this.button2.DatabaseKey = "";
            this.button2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageEditButtonsText;
            this.button2.Hilighted = false;
            this.button2.IdentifierForControl = null;
            this.button2.Location = new System.Drawing.Point(186, 169);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(79, 79);
            this.button2.StaticContentControl = true;
            this.button2.TabIndex = 66;
            this.button2.Text = null;
            this.button2.TextAlignLocked = false;
            this.button2.TextColorKey = null;
            this.button2.TextDatabaseKey = null;
            this.button2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageEditButtonsText;
            this.button2.TextMargin = 0;
            this.button2.TextOpacity = 255;
            this.button2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button2.TextUseParentText = false;
            this.button2.Trimming = System.Drawing.StringTrimming.Word;
            this.button2.Click += new System.EventHandler(this.any_button_Click);
            // 
            // button1
            // 
            this.button1.AutoClickDelay = 250;
            this.button1.AutoClicksPerSecond = 4F;
            this.button1.DatabaseKey = "";
            this.button1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageEditButtonsText;
            this.button1.Hilighted = false;
            this.button1.IdentifierForControl = null;
            this.button1.Location = new System.Drawing.Point(50, 169);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(79, 79);
            this.button1.StaticContentControl = true;
            this.button1.TabIndex = 65;
            this.button1.Text = "button1";
            this.button1.TextAlignLocked = false;
            this.button1.TextColorKey = null;
            this.button1.TextDatabaseKey = null;
            this.button1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageEditButtonsText;
            this.button1.TextMargin = 0;
            this.button1.TextOpacity = 255;
            this.button1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button1.TextUseParentText = false;
            this.button1.Trimming = System.Drawing.StringTrimming.Word;
            this.button1.Click += new System.EventHandler(this.any_button_Click);
            // 
            // buttonLabel3
            // 
            this.buttonLabel3.DatabaseKey = "Edit.button3";
            this.buttonLabel3.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.buttonLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CompositionBorderTextColor;
            this.buttonLabel3.ForeColor = System.Drawing.Color.White;
            this.buttonLabel3.IdentifierForControl = null;
            this.buttonLabel3.Location = new System.Drawing.Point(30, 378);
            this.buttonLabel3.Name = "buttonLabel3";
            this.buttonLabel3.Size = new System.Drawing.Size(130, 30);
            this.buttonLabel3.StaticContentControl = true;
            this.buttonLabel3.TabIndex = 72;
            this.buttonLabel3.Text = "label";
            this.buttonLabel3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonLabel3.TextAlignLocked = false;
            this.buttonLabel3.TextColorKey = null;
            this.buttonLabel3.TextDatabaseKey = "Edit.button3";
            this.buttonLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CompositionBorderTextColor;
            this.buttonLabel3.TextMargin = 0;
            this.buttonLabel3.TextOpacity = 255;
            this.buttonLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonLabel3.TextUseParentText = true;
            this.buttonLabel3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button3
            // 
            this.button3.DatabaseKey = "";
            this.button3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageEditButtonsText;
            this.button3.Hilighted = false;
            this.button3.IdentifierForControl = null;
            this.button3.Location = new System.Drawing.Point(50, 297);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(79, 79);
            this.button3.StaticContentControl = true;
            this.button3.TabIndex = 71;
            this.button3.Text = null;
            this.button3.TextAlignLocked = false;
            this.button3.TextColorKey = null;
            this.button3.TextDatabaseKey = null;
            this.button3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageEditButtonsText;
            this.button3.TextMargin = 0;
            this.button3.TextOpacity = 255;
            this.button3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button3.TextUseParentText = false;
            this.button3.Trimming = System.Drawing.StringTrimming.Word;
            this.button3.Click += new System.EventHandler(this.any_button_Click);
            // 
            // buttonLabel4
            // 
            this.buttonLabel4.DatabaseKey = "Edit.button4";
            this.buttonLabel4.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.buttonLabel4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CompositionBorderTextColor;
            this.buttonLabel4.ForeColor = System.Drawing.Color.White;
            this.buttonLabel4.IdentifierForControl = null;
            this.buttonLabel4.Location = new System.Drawing.Point(166, 378);
            this.buttonLabel4.Name = "buttonLabel4";
            this.buttonLabel4.Size = new System.Drawing.Size(130, 30);
            this.buttonLabel4.StaticContentControl = true;
            this.buttonLabel4.TabIndex = 74;
            this.buttonLabel4.Text = "label";
            this.buttonLabel4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonLabel4.TextAlignLocked = false;
            this.buttonLabel4.TextColorKey = null;
            this.buttonLabel4.TextDatabaseKey = "Edit.button4";
            this.buttonLabel4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CompositionBorderTextColor;
            this.buttonLabel4.TextMargin = 0;
            this.buttonLabel4.TextOpacity = 255;
            this.buttonLabel4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonLabel4.TextUseParentText = true;
            this.buttonLabel4.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button4
            // 
            this.button4.DatabaseKey = "";
            this.button4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageEditButtonsText;
            this.button4.Hilighted = false;
            this.button4.IdentifierForControl = null;
            this.button4.Location = new System.Drawing.Point(186, 297);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(79, 79);
            this.button4.StaticContentControl = true;
            this.button4.TabIndex = 73;
            this.button4.Text = null;
            this.button4.TextAlignLocked = false;
            this.button4.TextColorKey = null;
            this.button4.TextDatabaseKey = null;
            this.button4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageEditButtonsText;
            this.button4.TextMargin = 0;
            this.button4.TextOpacity = 255;
            this.button4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button4.TextUseParentText = false;
            this.button4.Trimming = System.Drawing.StringTrimming.Word;
            this.button4.Click += new System.EventHandler(this.any_button_Click);
            // 
            // button6
            // 
            this.button6.AutoClickDelay = 250;
            this.button6.AutoClicksPerSecond = 4F;
            this.button6.DatabaseKey = "";
            this.button6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageEditButtonsText;
            this.button6.Hilighted = false;
            this.button6.IdentifierForControl = null;
            this.button6.Location = new System.Drawing.Point(186, 425);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(79, 79);
            this.button6.StaticContentControl = true;
            this.button6.TabIndex = 82;
            this.button6.Text = null;
            this.button6.TextAlignLocked = false;
            this.button6.TextColorKey = null;
            this.button6.TextDatabaseKey = null;
            this.button6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageEditButtonsText;
            this.button6.TextMargin = 0;
            this.button6.TextOpacity = 255;
            this.button6.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button6.TextUseParentText = false;
            this.button6.Trimming = System.Drawing.StringTrimming.Word;
            this.button6.Click += new System.EventHandler(this.any_button_Click);
            // 
            // button5
            // 
            this.button5.AutoClickDelay = 250;
            this.button5.AutoClicksPerSecond = 4F;
            this.button5.DatabaseKey = "";
            this.button5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageEditButtonsText;
            this.button5.Hilighted = false;
            this.button5.IdentifierForControl = null;
            this.button5.Location = new System.Drawing.Point(50, 425);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(79, 79);
            this.button5.StaticContentControl = true;
            this.button5.TabIndex = 81;
            this.button5.Text = null;
            this.button5.TextAlignLocked = false;
            this.button5.TextColorKey = null;
            this.button5.TextDatabaseKey = null;
            this.button5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageEditButtonsText;
            this.button5.TextMargin = 0;
            this.button5.TextOpacity = 255;
            this.button5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button5.TextUseParentText = false;
            this.button5.Trimming = System.Drawing.StringTrimming.Word;
            this.button5.Click += new System.EventHandler(this.any_button_Click);
            // 
            // buttonLabel6
            // 
            this.buttonLabel6.DatabaseKey = "Edit.button6";
            this.buttonLabel6.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.buttonLabel6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CompositionBorderTextColor;
            this.buttonLabel6.ForeColor = System.Drawing.Color.White;
            this.buttonLabel6.IdentifierForControl = null;
            this.buttonLabel6.Location = new System.Drawing.Point(166, 506);
            this.buttonLabel6.Name = "buttonLabel6";
            this.buttonLabel6.Size = new System.Drawing.Size(130, 30);
            this.buttonLabel6.StaticContentControl = true;
            this.buttonLabel6.TabIndex = 84;
            this.buttonLabel6.Text = "Zoom Out";
            this.buttonLabel6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonLabel6.TextAlignLocked = false;
            this.buttonLabel6.TextColorKey = null;
            this.buttonLabel6.TextDatabaseKey = "Edit.button6";
            this.buttonLabel6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CompositionBorderTextColor;
            this.buttonLabel6.TextMargin = 0;
            this.buttonLabel6.TextOpacity = 255;
            this.buttonLabel6.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonLabel6.TextUseParentText = true;
            this.buttonLabel6.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonLabel5
            // 
            this.buttonLabel5.DatabaseKey = "Edit.button5";
            this.buttonLabel5.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.buttonLabel5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CompositionBorderTextColor;
            this.buttonLabel5.ForeColor = System.Drawing.Color.White;
            this.buttonLabel5.IdentifierForControl = null;
            this.buttonLabel5.Location = new System.Drawing.Point(30, 506);
            this.buttonLabel5.Name = "buttonLabel5";
            this.buttonLabel5.Size = new System.Drawing.Size(130, 30);
            this.buttonLabel5.StaticContentControl = true;
            this.buttonLabel5.TabIndex = 83;
            this.buttonLabel5.Text = "Zoom In";
            this.buttonLabel5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonLabel5.TextAlignLocked = false;
            this.buttonLabel5.TextColorKey = null;
            this.buttonLabel5.TextDatabaseKey = "Edit.button5";
            this.buttonLabel5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CompositionBorderTextColor;
            this.buttonLabel5.TextMargin = 0;
            this.buttonLabel5.TextOpacity = 255;
            this.buttonLabel5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonLabel5.TextUseParentText = true;
            this.buttonLabel5.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // moveUp
            // 
            this.moveUp.AutoClickDelay = 250;
            this.moveUp.AutoClicksPerSecond = 4F;
            this.moveUp.DatabaseKey = "Common.MediumArrowUp";
            this.moveUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageEditButtonsText;
            this.moveUp.Hilighted = false;
            this.moveUp.IdentifierForControl = null;
            this.moveUp.Location = new System.Drawing.Point(124, 134);
            this.moveUp.Name = "moveUp";
            this.moveUp.Size = new System.Drawing.Size(72, 47);
            this.moveUp.StaticContentControl = true;
            this.moveUp.TabIndex = 64;
            this.moveUp.Tag = "moveUp";
            this.moveUp.Text = null;
            this.moveUp.TextAlignLocked = false;
            this.moveUp.TextColorKey = null;
            this.moveUp.TextDatabaseKey = null;
            this.moveUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageEditButtonsText;
            this.moveUp.TextMargin = 0;
            this.moveUp.TextOpacity = 255;
            this.moveUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveUp.TextUseParentText = false;
            this.moveUp.Trimming = System.Drawing.StringTrimming.Word;
            this.moveUp.AutoClick += new System.EventHandler(this.any_button_Click);
            this.moveUp.Click += new System.EventHandler(this.any_button_Click);
            // 
            // moveRight
            // 
            this.moveRight.AutoClickDelay = 250;
            this.moveRight.AutoClicksPerSecond = 4F;
            this.moveRight.DatabaseKey = "Common.MediumArrowRight";
            this.moveRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageEditButtonsText;
            this.moveRight.Hilighted = false;
            this.moveRight.IdentifierForControl = null;
            this.moveRight.Location = new System.Drawing.Point(199, 180);
            this.moveRight.Name = "moveRight";
            this.moveRight.Size = new System.Drawing.Size(46, 72);
            this.moveRight.StaticContentControl = true;
            this.moveRight.TabIndex = 63;
            this.moveRight.Tag = "moveRight";
            this.moveRight.Text = null;
            this.moveRight.TextAlignLocked = false;
            this.moveRight.TextColorKey = null;
            this.moveRight.TextDatabaseKey = null;
            this.moveRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageEditButtonsText;
            this.moveRight.TextMargin = 0;
            this.moveRight.TextOpacity = 255;
            this.moveRight.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveRight.TextUseParentText = false;
            this.moveRight.Trimming = System.Drawing.StringTrimming.Word;
            this.moveRight.AutoClick += new System.EventHandler(this.any_button_Click);
            this.moveRight.Click += new System.EventHandler(this.any_button_Click);
            // 
            // moveDown
            // 
            this.moveDown.AutoClickDelay = 250;
            this.moveDown.AutoClicksPerSecond = 4F;
            this.moveDown.DatabaseKey = "Common.MediumArrowDown";
            this.moveDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageEditButtonsText;
            this.moveDown.Hilighted = false;
            this.moveDown.IdentifierForControl = null;
            this.moveDown.Location = new System.Drawing.Point(124, 260);
            this.moveDown.Name = "moveDown";
            this.moveDown.Size = new System.Drawing.Size(72, 47);
            this.moveDown.StaticContentControl = true;
            this.moveDown.TabIndex = 62;
            this.moveDown.Tag = "moveDown";
            this.moveDown.Text = null;
            this.moveDown.TextAlignLocked = false;
            this.moveDown.TextColorKey = null;
            this.moveDown.TextDatabaseKey = null;
            this.moveDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageEditButtonsText;
            this.moveDown.TextMargin = 0;
            this.moveDown.TextOpacity = 255;
            this.moveDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveDown.TextUseParentText = false;
            this.moveDown.Trimming = System.Drawing.StringTrimming.Word;
            this.moveDown.AutoClick += new System.EventHandler(this.any_button_Click);
            this.moveDown.Click += new System.EventHandler(this.any_button_Click);
            // 
            // moveLeft
            // 
            this.moveLeft.AutoClickDelay = 250;
            this.moveLeft.AutoClicksPerSecond = 4F;
            this.moveLeft.DatabaseKey = "Common.MediumArrowLeft";
            this.moveLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageEditButtonsText;
            this.moveLeft.Hilighted = false;
            this.moveLeft.IdentifierForControl = null;
            this.moveLeft.Location = new System.Drawing.Point(72, 180);
            this.moveLeft.Name = "moveLeft";
            this.moveLeft.Size = new System.Drawing.Size(46, 72);
            this.moveLeft.StaticContentControl = true;
            this.moveLeft.TabIndex = 61;
            this.moveLeft.Tag = "moveLeft";
            this.moveLeft.Text = null;
            this.moveLeft.TextAlignLocked = false;
            this.moveLeft.TextColorKey = null;
            this.moveLeft.TextDatabaseKey = null;
            this.moveLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageEditButtonsText;
            this.moveLeft.TextMargin = 0;
            this.moveLeft.TextOpacity = 255;
            this.moveLeft.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveLeft.TextUseParentText = false;
            this.moveLeft.Trimming = System.Drawing.StringTrimming.Word;
            this.moveLeft.AutoClick += new System.EventHandler(this.any_button_Click);
            this.moveLeft.Click += new System.EventHandler(this.any_button_Click);
            // 
            // buttonLabel7
            // 
            this.buttonLabel7.DatabaseKey = "Edit.button7";
            this.buttonLabel7.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.buttonLabel7.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CompositionBorderTextColor;
            this.buttonLabel7.ForeColor = System.Drawing.Color.White;
            this.buttonLabel7.IdentifierForControl = null;
            this.buttonLabel7.Location = new System.Drawing.Point(30, 634);
            this.buttonLabel7.Name = "buttonLabel7";
            this.buttonLabel7.Size = new System.Drawing.Size(130, 30);
            this.buttonLabel7.StaticContentControl = true;
            this.buttonLabel7.TabIndex = 86;
            this.buttonLabel7.Text = "Zoom Out";
            this.buttonLabel7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonLabel7.TextAlignLocked = false;
            this.buttonLabel7.TextColorKey = null;
            this.buttonLabel7.TextDatabaseKey = "Edit.button7";
            this.buttonLabel7.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CompositionBorderTextColor;
            this.buttonLabel7.TextMargin = 0;
            this.buttonLabel7.TextOpacity = 255;
            this.buttonLabel7.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonLabel7.TextUseParentText = true;
            this.buttonLabel7.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button7
            // 
            this.button7.AutoClickDelay = 250;
            this.button7.AutoClicksPerSecond = 4F;
            this.button7.DatabaseKey = "";
            this.button7.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageEditButtonsText;
            this.button7.Hilighted = false;
            this.button7.IdentifierForControl = null;
            this.button7.Location = new System.Drawing.Point(50, 553);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(79, 79);
            this.button7.StaticContentControl = true;
            this.button7.TabIndex = 85;
            this.button7.Text = null;
            this.button7.TextAlignLocked = false;
            this.button7.TextColorKey = null;
            this.button7.TextDatabaseKey = null;
            this.button7.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageEditButtonsText;
            this.button7.TextMargin = 0;
            this.button7.TextOpacity = 255;
            this.button7.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button7.TextUseParentText = false;
            this.button7.Trimming = System.Drawing.StringTrimming.Word;
            this.button7.Click += new System.EventHandler(this.any_button_Click);
            // 
            // buttonLabel8
            // 
            this.buttonLabel8.DatabaseKey = "Edit.button8";
            this.buttonLabel8.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.buttonLabel8.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CompositionBorderTextColor;
            this.buttonLabel8.ForeColor = System.Drawing.Color.White;
            this.buttonLabel8.IdentifierForControl = null;
            this.buttonLabel8.Location = new System.Drawing.Point(166, 634);
            this.buttonLabel8.Name = "buttonLabel8";
            this.buttonLabel8.Size = new System.Drawing.Size(130, 30);
            this.buttonLabel8.StaticContentControl = true;
            this.buttonLabel8.TabIndex = 88;
            this.buttonLabel8.Text = "Zoom Out";
            this.buttonLabel8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonLabel8.TextAlignLocked = false;
            this.buttonLabel8.TextColorKey = null;
            this.buttonLabel8.TextDatabaseKey = "Edit.button8";
            this.buttonLabel8.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CompositionBorderTextColor;
            this.buttonLabel8.TextMargin = 0;
            this.buttonLabel8.TextOpacity = 255;
            this.buttonLabel8.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonLabel8.TextUseParentText = true;
            this.buttonLabel8.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button8
            // 
            this.button8.AutoClickDelay = 250;
            this.button8.AutoClicksPerSecond = 4F;
            this.button8.DatabaseKey = "";
            this.button8.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageEditButtonsText;
            this.button8.Hilighted = false;
            this.button8.IdentifierForControl = null;
            this.button8.Location = new System.Drawing.Point(186, 553);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(79, 79);
            this.button8.StaticContentControl = true;
            this.button8.TabIndex = 87;
            this.button8.Text = null;
            this.button8.TextAlignLocked = false;
            this.button8.TextColorKey = null;
            this.button8.TextDatabaseKey = null;
            this.button8.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageEditButtonsText;
            this.button8.TextMargin = 0;
            this.button8.TextOpacity = 255;
            this.button8.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button8.TextUseParentText = false;
            this.button8.Trimming = System.Drawing.StringTrimming.Word;
            this.button8.Click += new System.EventHandler(this.any_button_Click);
            // 
            // FormEditPicturePanel
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            this.ClientSize = new System.Drawing.Size(320, 689);
            this.ControlBox = false;
            this.Controls.Add(this.buttonLabel8);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.buttonLabel7);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.buttonLabel5);
            this.Controls.Add(this.buttonLabel6);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.buttonLabel1);
            this.Controls.Add(this.buttonLabel2);
            this.Controls.Add(this.buttonLabel3);
            this.Controls.Add(this.buttonLabel4);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.moveUp);
            this.Controls.Add(this.moveRight);
            this.Controls.Add(this.moveDown);
            this.Controls.Add(this.moveLeft);
            this.Location = new System.Drawing.Point(718, 81);
            this.Name = "FormEditPicturePanel";
            this.Text = "FormEditPicturePanel";
            this.TopMost = true;
            this.Controls.SetChildIndex(this.moveLeft, 0);
            this.Controls.SetChildIndex(this.moveDown, 0);
            this.Controls.SetChildIndex(this.moveRight, 0);
            this.Controls.SetChildIndex(this.moveUp, 0);
            this.Controls.SetChildIndex(this.button4, 0);
            this.Controls.SetChildIndex(this.button3, 0);
            this.Controls.SetChildIndex(this.button2, 0);
            this.Controls.SetChildIndex(this.button1, 0);
            this.Controls.SetChildIndex(this.buttonLabel4, 0);
            this.Controls.SetChildIndex(this.buttonLabel3, 0);
            this.Controls.SetChildIndex(this.buttonLabel2, 0);
            this.Controls.SetChildIndex(this.buttonLabel1, 0);
            this.Controls.SetChildIndex(this.button6, 0);
            this.Controls.SetChildIndex(this.button5, 0);
            this.Controls.SetChildIndex(this.buttonLabel6, 0);
            this.Controls.SetChildIndex(this.buttonLabel5, 0);
            this.Controls.SetChildIndex(this.button7, 0);
            this.Controls.SetChildIndex(this.buttonLabel7, 0);
            this.Controls.SetChildIndex(this.button8, 0);
            this.Controls.SetChildIndex(this.buttonLabel8, 0);
            this.ResumeLayout(false);
        }

		#endregion
		#region Button Clicks
		/// <summary>
		/// The paging button cycles pages. Below the last page it moves forward; on the last page
		/// (CurrentPagePanel + 1) % NumPagePanel wraps back, e.g. page 3 of 3 gives 4 % 3 = 1. Any
		/// other button passes its Tag, the configured button name, to the controller. In both
		/// cases the slots are redrawn, which also picks up the controller's current enable flags.
		/// </summary>
		protected virtual void any_button_Click(object sender, System.EventArgs e)
		{
            if (((ImageButton)sender).Tag.ToString().Equals("MoreEditsPaging"))
            {
                if (CurrentPagePanel < NumPagePanel)
                {
                    CurrentPagePanel++;
                }
                else if(CurrentPagePanel >= NumPagePanel)//Go back to Page 1
                {
                    // NumPagePanel is at least 2 here, since the paging Tag is only assigned by
                    // setPageLabel, and every call to setPageLabel happens when there is more than
                    // one page.
                    CurrentPagePanel = ((CurrentPagePanel + 1) % NumPagePanel);
                }
            }
            else
            {
                _controller.anyButtonClick(((ImageButton)sender).Tag.ToString());
            }
            ShowHideButtons();
		}
        #endregion

        /// <summary>
        /// Redraws the slots so the controller's current flags and the current page are applied.
        /// </summary>
        public void UpdateButtons()
        {
            ShowHideButtons();
        }

        # region ShowHideButtons for pagination
        /// <summary>
        /// Places the filtered button list onto the eight fixed slots for the current page, and
        /// must run after panelButtons and panelLabels are built. Each shown slot gets its Name and
        /// Tag from buttonNames, and its image and label keys from the database and label lists.
        /// </summary>
        private void ShowHideButtons()
        {
            Int32 max = 0;

            // Page 1 shows the arrow pad and hides slots 0 and 1, so its options start at slot 2.
            if (CurrentPagePanel == 1)
            {
                this.moveUp.Enabled = this._controller.moveUpEnabled;
                this.moveDown.Enabled = this._controller.moveDownEnabled;
                this.moveLeft.Enabled = this._controller.moveLeftEnabled;
                this.moveRight.Enabled = this._controller.moveRightEnabled;
                this.moveDown.Visible = true;
                this.moveUp.Visible = true;
                this.moveLeft.Visible = true;
                this.moveRight.Visible = true;
                this.button1.Visible = false;
                this.buttonLabel1.Visible = false;
                this.button2.Visible = false;
                this.buttonLabel2.Visible = false;
                // Slot count on page 1: all buttons if there are fewer than 6; 5 when more pages
                // follow, because slot 7 is the paging button; otherwise exactly 6, which fills
                // slots 2 to 7.
                if (buttonNames.Count < numberButtonsFirstPage)
                {
                    max = buttonNames.Count;
                }
                else if (NumPagePanel > 1)
                {
                    max = numberButtonsPerPage - 2;
                }
                else
                {
                    max = numberButtonsFirstPage;
                }

                for (int i = 0; i < max; i++)
                {
                    ImageButton newButton = this.panelButtons[i + 2];
                    TransparentLabel newLabel = this.panelLabels[i + 2];
                    newButton.Visible = true;
                    newButton.Name = buttonNames[i].ToString();
                    newButton.Tag = newButton.Name.ToString();
                    newButton.DatabaseKey = buttonDatabaseNames[i].ToString();
                    newLabel.Visible = true;
                    newLabel.Name = buttonNames[i].ToString();
                    newLabel.DatabaseKey = buttonLabelNames[i].ToString();
                    // Only the zoom and rotate buttons take Enabled from the controller here; the
                    // other page 1 buttons keep whatever Enabled they already had.
                    if (newButton.Tag.Equals("ZoomIn"))
                    {
                        newButton.Enabled = this._controller.zoomInEnabled;
                    }
                    else if (newButton.Tag.Equals("ZoomOut"))
                    {
                        newButton.Enabled = this._controller.zoomOutEnabled;
                    }
                    else if (newButton.Tag.Equals("Rotate"))
                    {
                        newButton.Enabled = this._controller.rotateEnabled; 
                    }
                }
                // With a single page, slots past the last option are hidden, e.g. 4 buttons fill
                // slots 2 to 5 and hide 6 and 7. With several pages, slot 7 stays as the paging
                // button.
                if (NumPagePanel <= 1)
                {
                    for (int j = (panelButtons.Length - 1); j >= max + 2; j--)
                    {
                        this.panelButtons[j].Visible = false;
                        this.panelLabels[j].Visible = false;
                    }
                }
            }
            else
            {
                this.moveDown.Visible = false;
                this.moveUp.Visible = false;
                this.moveLeft.Visible = false;
                this.moveRight.Visible = false;
                // Options left for this page: page 1 used 5 and each earlier later page used 7.
                // Example with 13 buttons on page 3: 13 - 6 + 1 - 7 = 1.
                max = buttonNames.Count - numberButtonsFirstPage + 1 - ((CurrentPagePanel - 2) * numberButtonsPerPage);
                Int32 ThisPageMax = max;
                if (ThisPageMax > numberButtonsPerPage)
                {
                    ThisPageMax = numberButtonsPerPage;
                }
                for (int i = 0; i < ThisPageMax; i++)
                {
                    ImageButton newButton = this.panelButtons[i];
                    TransparentLabel newLabel = this.panelLabels[i];
                    newButton.Visible = true;
                    // Index into the list: page 2 starts at 5 and page 3 at 12.
                    Int32 x = (numberButtonsFirstPage - 1) + ((CurrentPagePanel - 2) * numberButtonsPerPage) + i;
                    newButton.Name = buttonNames[x].ToString();
                    newButton.Tag = newButton.Name.ToString();
                    newButton.DatabaseKey = buttonDatabaseNames[x].ToString();
                    newLabel.Visible = true;
                    newLabel.Name = buttonNames[x].ToString();
                    newLabel.DatabaseKey = buttonLabelNames[x].ToString();
                    // Every option on later pages is enabled; the controller's zoom and rotate
                    // flags are applied only on page 1.
                    newButton.Enabled = true;
                }

                // Hides unused slots among 0 to 6; slot 7 keeps the paging button.
                for (int j = numberButtonsPerPage - 1; j >= ThisPageMax; j--)
                {
                    this.panelButtons[j].Visible = false;
                    this.panelLabels[j].Visible = false;
                }
            }

            // Refreshes the N of X text and re-marks button8 as the paging button after each
            // redraw.
            if (NumPagePanel > 1)
            {
                this.setPageLabel();
            }
        }

        #endregion
    }
}
