/*
 * Shows a paged grid of checkbox toggles, one per option supplied by the controller, and writes
 * each toggle's state back into that option's Enabled flag. On activation the form measures the
 * checkbox graphic and reads layout attributes from the navigator. FetchOptions then pulls the
 * option array, ComputeLayout derives whichever grid figures are missing, and PopulateForm builds
 * one page's worth of hidden toggle and label slots. ShowPage binds those reusable slots to the
 * options of the current page. The layout fields are state shared by these steps, so they must run
 * in that order; the previous and next buttons move between pages.
 */
namespace Velneto.PM.CommonForms {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Resources;
    using System.Windows.Forms;
    using Microsoft.ApplicationBlocks.UIProcess;
    using Velneto.PM.GUIComponents;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.PM.AppObjects;
    using Velneto.RetailPlatform.Media;
    using Velneto.RetailPlatform.Logging;

    public class FormOptions : Velneto.PM.GUIComponents.SetupKioskFormBase, IKioskViewTransition, IKioskActionSettings {
        /// <summary>
        /// Supplies the options to edit. EnteringForm runs first on activation, ShouldShowForm
        /// decides whether the view is shown at all, and ChangesMade decides whether leaving the
        /// form asks for verification.
        /// </summary>
        public interface IController {
            void EnteringForm();
            ViewChange ShouldShowForm();
            bool ChangesMade {
                get;
            }
            IOption[] Options {
                get;
            }
        }

        /// <summary>
        /// One editable option: DatabaseKey becomes the label's text key and the toggle's name, and
        /// Enabled mirrors the toggle's checked state.
        /// </summary>
        public interface IOption {
            string DatabaseKey {
                get;
            }
            bool Enabled {
                get; set;
            }
        }

        private System.ComponentModel.Container components = null;

        private LoggingHelper _logger = null;
        /// <summary>
        /// Layout figures, where null or zero means not configured. ComputeLayout fills in
        /// whichever member of each pair is missing, rows with cell height and columns with cell
        /// width.
        /// </summary>
        private int? _rows = null;
        private int? _columns = null;
        private int? _width = null;
        private int? _height = null;
        private int? _startx = null;
        private int? _starty = null;
        private int? _endx = null;
        private int? _endy = null;
        private int? _pad = null;
        /// <summary>
        /// Size of the checkbox graphic, read on activation; the layout adds or subtracts its width
        /// and height in every cell calculation.
        /// </summary>
        private Size _boxsize;
        /// <summary>
        /// When true, boxes sit at the top of their cell and labels align top-left instead of being
        /// vertically centred.
        /// </summary>
        private bool _alignTop = false;
        /// <summary>
        /// When configured, this replaces the vertical box offset that would otherwise come from
        /// the cell height and AlignTop.
        /// </summary>
        private int? _boxOffsetY = null;

        /// <summary>
        /// The base controller cast with as; it is null when the controller does not implement
        /// IController.
        /// </summary>
        private IController MyController { 
            get { 
                return this.Controller as IController; 
            } 
        }

        private string formName = "FormOptions";
        private ViewSettings _settings;
        /// <summary>
        /// Default checkbox graphic key, replaced by the CheckboxDatabaseKey attribute when that
        /// attribute is not empty.
        /// </summary>
        private string _boxkey = "Common.CheckboxSetup";
        private TextCategory _textfontcategory = TextCategory.R24pt;
        private string _textcolorkey = "default";

        private ImageButton nextBtn;
        private ImageButton previousBtn;

        private IOption[] _options;
        /// <summary>
        /// Zero-based page number; slot n on page p shows option p * Rows * Columns + n.
        /// </summary>
        private int _currentPage;
        /// <summary>
        /// One toggle and one label per slot of a single page, indexed column by column. These
        /// controls are reused across pages rather than rebuilt for each page.
        /// </summary>
        private ImageToggleButton[] _buttons;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel[] _labels;

        public FormOptions(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            this.MyViewSettings = viewSettings;
        }

        public FormOptions()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.nextBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.previousBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SuspendLayout();
            // 
            // nextBtn
            // 
            this.nextBtn.AutoClickEnabled = true;
            this.nextBtn.DatabaseKey = "Common.LongArrowNext";
            this.nextBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.R14pt;
            this.nextBtn.Hilighted = false;
            this.nextBtn.IdentifierForControl = null;
            this.nextBtn.Location = new System.Drawing.Point(396, 699);
            this.nextBtn.Name = "nextBtn";
            this.nextBtn.Size = new System.Drawing.Size(76, 56);
            this.nextBtn.StaticContentControl = true;
            this.nextBtn.TabIndex = 12;
            this.nextBtn.Text = "nextBtn";
            this.nextBtn.TextAlignLocked = false;
            this.nextBtn.TextColorKey = null;
            this.nextBtn.TextDatabaseKey = null;
            this.nextBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.R14pt;
            this.nextBtn.TextMargin = 0;
            this.nextBtn.TextOpacity = 255;
            this.nextBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextBtn.TextUseParentText = false;
            this.nextBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.nextBtn.Click += new System.EventHandler(this.nextBtn_Click);
            // 
            // previousBtn
            // 
            this.previousBtn.AutoClickEnabled = true;
            this.previousBtn.DatabaseKey = "Common.LongArrowPrev";
            this.previousBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.R14pt;
            this.previousBtn.Hilighted = false;
            this.previousBtn.IdentifierForControl = null;
            this.previousBtn.Location = new System.Drawing.Point(240, 699);
            this.previousBtn.Name = "previousBtn";
            this.previousBtn.Size = new System.Drawing.Size(76, 56);
            this.previousBtn.StaticContentControl = true;
            this.previousBtn.TabIndex = 11;
            this.previousBtn.Text = "previousBtn";
            this.previousBtn.TextAlignLocked = false;
            this.previousBtn.TextColorKey = null;
            this.previousBtn.TextDatabaseKey = null;
            this.previousBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.R14pt;
            this.previousBtn.TextMargin = 0;
            this.previousBtn.TextOpacity = 255;
            this.previousBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousBtn.TextUseParentText = false;
            this.previousBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.previousBtn.Click += new System.EventHandler(this.previousBtn_Click);
            // 
            // FormOptions
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.nextBtn);
            this.Controls.Add(this.previousBtn);
            this.Name = "FormOptions";
            this.ShowInTaskbar = false;
            this.Text = "FormOptions";
            this.Controls.SetChildIndex(this.previousBtn, 0);
            this.Controls.SetChildIndex(this.nextBtn, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The checkbox bitmap is measured before FetchDimensions and FetchOptions run, because
        /// cell widths, column steps and box offsets are all derived from its size.
        /// </summary>
        public virtual void KioskViewActivated() {
            MyController.EnteringForm();
            this.Name = FormName;
            this.Text = FormName;
            // The view always starts on the first page when it is entered.
            this.CurrentPage = 0;

            string checkboxkey = MyViewSettings.Navigator.GetAttribute("CheckboxDatabaseKey", "");
            if (String.Empty != checkboxkey) {
                _boxkey = checkboxkey;
            }

            Bitmap boxbitmap = MediaSupport.Instance.GetButtonGraphic(_boxkey, ButtonGraphicType.NoTouch);

            _boxsize = boxbitmap.Size;
            
            FetchDimensions();
            FetchOptions();
            this.ShowPage(0);
        }

        /// <summary>
        /// The controller alone decides whether this form is shown.
        /// </summary>
        public override ViewChange InitializeKioskFormView() {
            ViewChange result = MyController.ShouldShowForm();
            
            return result;
        }

        #region IKioskActionSettings Members

        public bool ActionVisible {
            get { 
                return true; 
            }
        }

        public string ActionGraphicKey {
            get { 
                return "Navigate.Action.Done"; 
            }
        }

        public string ActionTextKey {
            get { 
                return "Navigate.Save"; 
            }
        }

        /// <summary>
        /// Verification is requested only when the controller reports that changes were made.
        /// </summary>
        protected override bool PromptForVerify()  {
            return MyController.ChangesMade;
        }

        #endregion

        protected void FetchOptions() {
            // Options must be set before PopulateForm and ShowPage run, because both of them read
            // it.
            this.Options = MyController.Options;
            
            this.ComputeLayout();

            this.PopulateForm();
        }


        /// <summary>
        /// Sets the default layout and retrieves any available settings.
        /// </summary>
        protected void FetchDimensions() {
            // Defaults for the card region and the pad. The attributes read below may replace all
            // of these except Pad, which has no attribute. Rows, Columns, CellWidth and CellHeight
            // are not reset here, so values left by an earlier activation stay unless an attribute
            // replaces them.
            this.Endx = 700;
            this.Endy = 750;
            this.Startx = 10;
            this.Starty = 90;
            this.Pad = 4;

            SetDimension("Rows", ref this._rows);
            SetDimension("Columns", ref this._columns);
            SetDimension("Width", ref this._width);
            SetDimension("Height", ref this._height);
            SetDimension("StartX", ref this._startx);
            SetDimension("StartY", ref this._starty);
            SetDimension("EndX", ref this._endx);
            SetDimension("EndY", ref this._endy);
            SetDimension("BoxOffsetY", ref this._boxOffsetY);
            // A name that cannot be parsed is logged and the default font is kept; a result of
            // TextCategory.None is ignored in the same way.
            String temp = MyViewSettings.Navigator.GetAttribute("TextFontCategory", "");
            if (String.Empty != temp) {
                TextCategory tmp = TextCategory.None;
                try {
                    tmp = (TextCategory)Enum.Parse(typeof(TextCategory), temp);
                }
                catch (Exception) {
                    this.Logger.LogErr("FetchDimensions: failed to parse {0}", temp);
                }

                if (tmp != TextCategory.None)
                    _textfontcategory = tmp;
            }
            temp = MyViewSettings.Navigator.GetAttribute("TextColorKey", "");
            if (String.Empty != temp) {
                _textcolorkey = temp;
            }

            temp = MyViewSettings.Navigator.GetAttribute("AlignTop", "");
            if (String.Empty != temp) {
                // bool.Parse accepts only true or false, in any case; any other text throws.
                _alignTop = bool.Parse(temp);
            }
        }

        /// <summary>
        /// Determines button sizes, number of rows and columns
        /// need cellsize, boxsize, text size (width - boxsize)
        /// fill rows or columns and determine other
        /// 
        /// set: this.Rows, this.Columns, this.CellWidth, this.CellHeight
        /// Uses: this.Options, this.Pad, this.Startx, this.Stary, this.Endx, this.Endy
        /// </summary>
        protected void ComputeLayout() {
            // With the default region, the available space is 700 - 10 = 690 wide and 750 - 90 =
            // 660 high. Each column holds a box, the pad and the text. With Columns = 2, a box 50
            // wide and Pad 4, CellWidth = 690 / 2 - 50 - 4 = 291. If CellWidth is given instead,
            // Columns = 690 / (291 + 50 + 4) = 2. Integer division drops any remainder.
            int count, cardX, cardY;
            count = Options.Length;
            cardX = Convert.ToInt32(this.Endx) - Convert.ToInt32(this.Startx);
            cardY = Convert.ToInt32(this.Endy) - Convert.ToInt32(this.Starty);
            this.Logger.LogDebug("ComputeLayout: Startx={0} Starty={1} Endx={2} Endy={3} xavailable={4} yavailable={5} Pad={6}",
                this.Startx, this.Starty, this.Endx, this.Endy, cardX, cardY, this.Pad);
            this.Logger.LogDebug("ComputeLayout: incoming Rows={0} Columns={1} Height={2} Width={3}",
                this.Rows, this.Columns, this.CellHeight, this.CellWidth);
            // When neither a width nor a column count is given, one column is assumed.
            if ((null == this.CellWidth || 0 == this.CellWidth)
                && (null == this.Columns || 0 == this.Columns)) {
                this.Logger.LogWarn("ComputeLayout: should specify one of Width or Columns");
                this.Columns = 1;
            }
            if (null == this.CellWidth || 0 == this.CellWidth) {
                this.CellWidth = (cardX / Convert.ToInt32(this.Columns) - _boxsize.Width) - Convert.ToInt32(this.Pad);
            }
            else {
                if (null == this.Columns || 0 == this.Columns) {
                    this.Columns = cardX / (Convert.ToInt32(this.CellWidth) + _boxsize.Width + Convert.ToInt32(this.Pad));
                }
            }

            // When neither a height nor a row count is given, cells are 80 high, which gives 660 /
            // 80 = 8 rows in the default region.
            if ((null == this.Rows || 0 == this.Rows)
                && (null == this.CellHeight || 0 == this.CellHeight)) {
                this.Logger.LogWarn("ComputeLayout: should specify one of Height or Rows");
                this.CellHeight = 80;
            }
            if (null == this.CellHeight || 0 == this.CellHeight) {
                this.CellHeight = cardY / Convert.ToInt32(this.Rows);
            }
            else {
                if (null == this.Rows || 0 == this.Rows) {
                    this.Rows = cardY / Convert.ToInt32(this.CellHeight);
                }
            }
            this.Logger.LogDebug("ComputeLayout: outgoing Rows={0} Columns={1} Height={2} Width={3}",
                this.Rows, this.Columns, this.CellHeight, this.CellWidth);
        }


        /// <summary>
        /// Creates and populates the controls for display.
        /// Uses: this.Rows, this.Columns, this.StartX, this.StartY, this.CellHeight
        /// this.CellWidth, this.Options
        /// </summary>
        protected void PopulateForm() {
            // Builds the controls for one page. All of them are created hidden; ShowPage later
            // binds options to them and makes them visible.
            this.SuspendLayout();
            
            // remove old controls.
            try {
                if (null != this._buttons) {
                    for (int index = 0; index < this._buttons.Length; index++) {
                        if (null != this._buttons[index]) {
                            this.Controls.Remove(this._buttons[index]);
                        }
                    }
                }
                if (null != this._labels) {
                    for (int index = 0; index < this._labels.Length; index++) {
                        if (null != this._labels[index]) {
                            this.Controls.Remove(this._labels[index]);
                        }
                    }
                }
            }
            catch (Exception e) {
                this.Logger.LogErr("PopulateForm: while removing old controls: {0}", e.ToString());
            }
            // The arrays hold exactly one page, Columns * Rows slots, however many options there
            // are.
            this._buttons = new ImageToggleButton[Convert.ToInt32(this.Columns) * Convert.ToInt32(this.Rows)];
            this._labels = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel[Convert.ToInt32(this.Columns) * Convert.ToInt32(this.Rows)];

            // checkbox adjustment.
            int x = Convert.ToInt32(this.Startx);
            // This offset centres the box vertically in a cell. With CellHeight 80 and a box 40
            // high, y = -(40 - 80) / 2 = 20. AlignTop sets it to 0, and BoxOffsetY, when
            // configured, overrides both.
            int y = -(this._boxsize.Height - Convert.ToInt32(this.CellHeight)) / 2;
            if (_alignTop) {
                y = 0;
            }

            if (this._boxOffsetY.HasValue) {
                y = this._boxOffsetY.Value;
            }

            // Slots are filled column by column using slot = column * Rows + row. With 8 rows, the
            // first column holds slots 0 to 7 and the second starts at 8.
            for (int column = 0; column < Convert.ToInt32(this.Columns); column++) {
                int cardY = Convert.ToInt32(this.Starty); // reset to the top
                for (int row = 0; row < Convert.ToInt32(this.Rows); row++) {
                    int idx = column * Convert.ToInt32(this.Rows) + row;
                    if (idx > this.Options.Length) {
                        break;    // from the inner for loop
                    }
                    // checkboxes
                    ImageToggleButton btn = new ImageToggleButton();
                    btn.Location = new Point(x, (cardY + y));
                    btn.DatabaseKey = this._boxkey;
                    btn.Size = this._boxsize;
                    // Tag stores the slot index, which button_Click combines with the current page
                    // to find the option.
                    btn.Tag = idx;
                    btn.Name = "Button" + btn.Tag;
                    btn.Click += new System.EventHandler(this.button_Click);
                    btn.Visible = false;
                    this._buttons[idx] = btn;
                    // text
                    Velneto.RetailPlatform.Gui.WinForm.TransparentLabel txt = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
                    // The label starts after the box and the pad and spans the full cell height.
                    // Only the box is shifted by the vertical offset y.
                    txt.Location = new Point(x + this._boxsize.Width + Convert.ToInt32(this.Pad), cardY);
                    txt.Size = new Size(Convert.ToInt32(this.CellWidth), Convert.ToInt32(this.CellHeight));
                    txt.TextFontCategory = this._textfontcategory;
                    txt.TextAlign = (_alignTop ? ContentAlignment.TopLeft : ContentAlignment.MiddleLeft);
                    txt.TextColorKey = this._textcolorkey;
                    txt.Name = "Label" + btn.Tag;
                    txt.Visible = false;
                    _labels[idx] = txt;
                    // increment `card' Y
                    cardY += Convert.ToInt32(this.CellHeight);
                }
                // increment `card' X
                x += (Convert.ToInt32(this.CellWidth) + Convert.ToInt32(this.Pad) + this._boxsize.Width);
            }
            // Buttons and labels are added only after every slot is built. Each one is brought to
            // front so it draws over the form's existing controls.
            for (int index = 0; index < this._buttons.Length; index++) {
                if (null != this._buttons[index]) {
                    this.Controls.Add(this._buttons[index]);
                    this._buttons[index].BringToFront();
                }
                if (null != this._labels[index]) {
                    this.Controls.Add(this._labels[index]);
                    this._labels[index].BringToFront();
                }
            }
            this.ResumeLayout();
            // Forces an immediate repaint after the layout change.
            this.Invalidate();
            this.Update();
        }

        /// <summary>
        /// Maps the clicked slot back to its option. For example, on page 1 with 8 rows and 2
        /// columns, slot 3 updates option 1 * 16 + 3 = 19.
        /// </summary>
        private void button_Click(object sender, EventArgs e) {
            ImageToggleButton b = sender as ImageToggleButton;
            int index = CurrentPage * Rows.Value * Columns.Value + (int)b.Tag;
            this.Options[index].Enabled = b.Checked;
        }

        /// <summary>
        /// Binds the options of the current page to the slots and hides slots past the last option.
        /// The navigation buttons appear only when there are more options than fit on one page.
        /// With 20 options and 16 slots, next is enabled on page 0 (20 &gt; 16) and disabled on
        /// page 1 (20 &gt; 32 is false); previous is enabled on any page after the first.
        /// </summary>
        protected void ShowPage(int page) {
            Logger.LogDebug("ShowPage({0})", page);
            CurrentPage = page;

            // show the toggles / labels of this page, hide the rest
            for (int i = 0; i < Columns; ++i) {
                for (int j = 0; j < Rows; ++j) {
                    int n, optionIndex;
                    n = i * Rows.Value + j;
                    optionIndex = CurrentPage * (Rows.Value * Columns.Value) + n;
                    if (null != _buttons[n]) {
                        if (optionIndex >= Options.Length) {
                            _buttons[n].Visible = false;
                            _labels[n].Visible = false;
                        } else {
                            _buttons[n].Checked = this.Options[optionIndex].Enabled;
                            _labels[n].TextDatabaseKey = this.Options[optionIndex].DatabaseKey;
                            // The option key replaces the slot-based name that PopulateForm gave
                            // the button.
                            _buttons[n].Name = this.Options[optionIndex].DatabaseKey;
                            _buttons[n].Visible = true;
                            _labels[n].Visible = true;
                        }
                    }
                }
            }

            this.previousBtn.Visible = (Options.Length > (Rows * Columns));
            this.previousBtn.Enabled = (CurrentPage > 0);
            this.nextBtn.Visible = this.previousBtn.Visible;
            this.nextBtn.Enabled = Options.Length > ((CurrentPage + 1) * Rows.Value * Columns.Value);
            Logger.LogDebug("ShowPage exit");
        }

        /// <summary>
        /// Leaves dim unchanged when the attribute is empty or is not a valid integer.
        /// </summary>
        private void SetDimension(string attrName, ref int? dim) {
            string tmpstr = MyViewSettings.Navigator.GetAttribute(attrName, "");

            if (String.Empty != tmpstr) {

                int tmpint;
                bool success = Int32.TryParse(tmpstr, out tmpint);
                if (success) {
                    dim = tmpint;
                }
            }
        }

        // Properties
        protected LoggingHelper Logger {
            // The logger is created on first use and named after FormName at that moment.
            get {
                if (null == _logger) {
                    _logger = new LoggingHelper(FormName);
                }
                return _logger;
            }
        }

        protected String FormName { 
            get {
                return formName;
            } 

            set {
                formName = value;
            } 
        }

        protected ViewSettings MyViewSettings  { 
            get { 
                return _settings; 
            } 
            set { 
                _settings = value; 
            }
        }
               
        protected IOption[] Options { 
            get { 
                return _options; 
            } 
            set { 
                _options = value; 
            } 
        }
        protected int CurrentPage { 
            get { 
                return _currentPage; 
            }
            set { 
                _currentPage = value; 
            }
        }

        // Members
        /// <summary>
        /// Number of rows of field options
        /// If this is zero it is computed from CellHeight
        /// </summary>
        protected int? Rows { 
            get { 
                return _rows; 
            }
            set { 
                _rows = value; 
            }
        }

        /// <summary>
        /// Number of columns of field options
        /// If this is zero it is computed from CellWidth
        /// </summary>
        protected int? Columns { 
            get { 
                return _columns; 
            } 
            set { 
                _columns = value; 
            }
        }

        /// <summary>
        /// The width of the text of a field option cell,
        /// less the width of the checkbox and the pad.
        /// If this is zero it is computed from the number of columns
        /// </summary>
        protected int? CellWidth { 
            get { 
                return _width; 
            } 
            set { 
                _width = value; 
            } 
        }

        /// <summary>
        /// The height of a field option cell.
        /// If this is zero it is computed from the number of rows
        /// </summary>
        protected int? CellHeight { 
            get { 
                return _height; 
            } 
            set { 
                _height = value; 
            } 
        }

        /// <summary>
        /// The x coordinate of the upper left corner of the card region
        /// </summary>
        protected int? Startx { 
            get { 
                return _startx; 
            } 
            set { 
                _startx = value; 
            } 
        }

        /// <summary>
        /// The y coordinate of the upper left corner of the card region
        /// </summary>
        protected int? Starty { 
            get { 
                return _starty; 
            } 
            set { 
                _starty = value; 
            } 
        }

        /// <summary>
        /// The x coordinate of the lower right corner of the card region
        /// </summary>
        protected int? Endx { 
            get { 
                return _endx; 
            } 
            set { 
                _endx = value; 
            } 
        }

        /// <summary>
        /// The y coordinate of the lower right corner of the card region
        /// </summary>
        protected int? Endy { 
            get { 
                return _endy; 
            } 
            set { 
                _endy = value; 
            } 
        }

        /// <summary>
        /// On computing the number and size of fields
        /// there will be a pad between the checkbox and its
        /// text, and between neighbouring columns.
        /// </summary>
        protected int? Pad { 
            get { 
                return _pad; 
            } 
            set { 
                _pad = value; 
            } 
        }

        #region event handlers
        /// <summary>
        /// Neither handler checks the page range itself; ShowPage enables each button only when a
        /// page exists in that direction.
        /// </summary>
        protected void previousBtn_Click(object sender, EventArgs e) {
            this.ShowPage(CurrentPage - 1);
        }

        protected void nextBtn_Click(object sender, EventArgs e) {
            this.ShowPage(CurrentPage + 1);
        }
        #endregion
    }
}
