/*
 * Shows a sliding kiosk panel that lists selectable fonts. Each row has a toggle button, a number
 * label and a sample of the user's text drawn in that font. The font names come from the text-edit
 * controller, and optionally from an extra list. Each name is resolved through configured family,
 * bold and italic settings, and it is kept only if the system can create that exact family.
 * Clicking a row pushes the chosen font name and index back to the controller and asks it to
 * re-render. Two timers slide the panel in from the right edge of the primary screen and, when OK
 * is pressed, slide it out again before the controller is notified that the panel closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using System.Text.RegularExpressions;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// The parallel arrays _fontButtons and _fontLabels and the list fonts share one index space.
    /// Position i in each array is the font at fonts[i], and its Tag strings hold that same i.
    /// </summary>
    public class FontSelectionPanel2 : KioskPanelBase, IAnimateDialog
    {
        #region constants
        private const int MaxNumFonts = 8;
        #endregion


        #region splessApp
        /// <summary>
        /// Reads per-font display attributes from configuration under FontDirectory\fontName. An
        /// unconfigured font such as "Script" resolves to family "Script" with neither bold nor
        /// italic, because the family lookup defaults to the font name itself and both flags
        /// default to false.
        /// </summary>
        public class FontAttributesHelper
        {
            private const string FontDirectory = @"TextConfig\TextComposeAgg\FontAttributes";
            private const string Family = "FontFamily";
            private const string Bold = "Bold";
            private const string Italic = "Italic";

            public static string GetFontFamily(string fontName)
            {
                string path = FontDirectory + @"\" + fontName;
                // The font name passed in is also the fallback family, so a font needs a config
                // entry only when its family name differs from its list name.
                string fontFamily = Cfg.GetString(path, Family, fontName);
                return fontFamily;
            }

            public static bool GetBold(string fontName)
            {
                string path = FontDirectory + @"\" + fontName;
                bool bold = Cfg.GetBool(path, Bold, false);
                return bold;
            }

            public static bool GetItalic(string fontName)
            {
                string path = FontDirectory + @"\" + fontName;
                bool italic = Cfg.GetBool(path, Italic, false);
                return italic;
            }
        }
        #endregion

        #region "member objects"

        #region members

        private LoggingHelper _logger;
        private ITextEditPanel _textPanelController;
        private ImageToggleButton[] _fontButtons;
        private TransparentLabel[] _fontLabels;
        /// <summary>
        /// Index into fonts of the currently checked row, kept in step with the controller's
        /// CurrentFontNum.
        /// </summary>
        private int _selectedFontIndex;
        private SmoothScrollBox smoothScroll;
        /// <summary>
        /// timer1 drives easeIn and timer2 drives easeOut, each at a 10 ms interval. timer1 is
        /// enabled in InitializeComponent, so the slide-in starts as soon as the panel is built.
        /// </summary>
        private Timer timer1;
        private Timer timer2;
        private Container components = null;

        /// <summary>the text to use for the style sample.</summary>
        private string _theText;

        /// <summary>
        /// When false, easeOut closes the panel on its first tick instead of animating it off
        /// screen.
        /// </summary>
        private bool _slidingPanels;

        /// <summary>
        /// Only names that passed IsFontValid are stored here, so its count sets the number of rows
        /// and the array sizes.
        /// </summary>
        private List<string> fonts = new List<string>();

        #endregion

        #endregion
        #region Constructors and Destructors
        /// <summary>
        /// Builds the panel from the controller's own font list only. The controller must be
        /// assigned before LoadFonts, because LoadFonts reads it. InitializeComponent must run
        /// before UpdateButtons1, which fills the smoothScroll it creates.
        /// </summary>
        public FontSelectionPanel2(ITextEditPanel textPanelController, string theText, bool slidingPanels)
        {
            _logger = new LoggingHelper("FontSelectionDialog");
            int charCount = 0;

            // Null, empty, or five blank CRLF lines are replaced by a localized placeholder string
            // used as the sample text.
            if (theText == "\r\n\r\n\r\n\r\n\r\n" || theText == null || theText == "")
            {
                theText = MediaSupport.Instance.GetTextString("MyGreetings.YourText");
            }
            else
            {
                // Keeps only the first non-empty line as the sample. For example
                // "\r\nHello\nWorld" splits into "", "Hello" and "World", and "Hello" is used.
                // Input made only of other line breaks, such as "\r\n", has no non-empty piece and
                // is kept unchanged.
                var subStrings = Regex.Split(theText, "\r?\n");

                for (charCount = 0; charCount < subStrings.Length; charCount++)
                {
                    if (subStrings[charCount].Length > 0)
                    {
                        theText = subStrings[charCount];
                        break;
                    }
                }
            }

            _theText = theText;
            _slidingPanels = slidingPanels;

            InitializeComponent();

            _textPanelController = textPanelController;

            LoadFonts();
            int count = fonts.Count;
            // The arrays are sized after filtering, so every valid font gets exactly one button
            // and one label.
            _fontButtons = new ImageToggleButton[count];
            _fontLabels = new TransparentLabel[count];

            // Taken from the controller before the rows are built, so the matching row starts out
            // checked.
            _selectedFontIndex = _textPanelController.CurrentFontNum;

            UpdateButtons1();
           
            setTitle = "Edit.StyleLabel";
            setBackground = "TextPanel.Background";
            setLabelAlignment = ContentAlignment.MiddleCenter;
        }

        /// <summary>
        /// Same as the other constructor, except that newFonts are appended after the controller's
        /// fonts. Controller fonts therefore keep the lower indices, and the extra ones follow in
        /// the given order.
        /// </summary>
        public FontSelectionPanel2(ITextEditPanel textPanelController, List<string> newFonts, string theText, bool slidingPanels)
        {
            _logger = new LoggingHelper("FontSelectionDialog");
            int charCount = 0;

            if (theText == "\r\n\r\n\r\n\r\n\r\n" || theText == null || theText == "")
            {
                theText = MediaSupport.Instance.GetTextString("MyGreetings.YourText");
            }
            else
            {
                var subStrings = Regex.Split(theText, "\r?\n");

                for (charCount = 0; charCount < subStrings.Length; charCount++)
                {
                    if (subStrings[charCount].Length > 0)
                    {
                        theText = subStrings[charCount];
                        break;
                    }
                }
            }

            _theText = theText;
            _slidingPanels = slidingPanels;

            InitializeComponent();

            _textPanelController = textPanelController;

            LoadFonts();
            AddNewFonts(newFonts);
            int count = fonts.Count;
            _fontButtons = new ImageToggleButton[count];
            _fontLabels = new TransparentLabel[count];

            _selectedFontIndex = _textPanelController.CurrentFontNum;

            UpdateButtons1();
           
            setTitle = "Edit.StyleLabel";
            setBackground = "TextPanel.Background";
            setLabelAlignment = ContentAlignment.MiddleCenter;
        }
        #endregion

#region helper functions
        private void LoadFonts()
        {
            // If the controller does not implement IProvideFontNameList, fonts stays empty and the
            // panel shows no rows.
            var fontSetter = (this._textPanelController as IProvideFontNameList);
            if (fontSetter != null)
            {
                var newFonts = fontSetter.FontNameList;

                foreach (var font in newFonts)
                {
                    AddFont(font);
                }
            }
        }

        private void AddFont(string font)
        {
            bool fontIsValid = IsFontValid(font);

            if (fontIsValid)
            {
                fonts.Add(font);
            }
        }
        /// <summary>
        /// Builds a 14 pt font from the configured family and style. It then compares Font.Name,
        /// the family GDI+ actually used, with OriginalFontName, the family that was requested. A
        /// mismatch means the family was substituted because it is not installed, so the font is
        /// rejected and logged.
        /// </summary>
        private bool IsFontValid(string font)
        {
            bool fontIsValid = true;

            string fontName = font;

            var fontStyle = FontStyle.Regular;
            // Bold takes precedence here: italic is consulted only when bold is not set.
            if (FontAttributesHelper.GetBold(fontName))
            {
                fontStyle |= FontStyle.Bold;
            }
            else if (FontAttributesHelper.GetItalic(fontName))
            {
                fontStyle |= FontStyle.Italic;
            }

            var validFontFamily = FontAttributesHelper.GetFontFamily(fontName);


            Font newFont = new Font(validFontFamily, 14f, fontStyle);

            var actualName = newFont.Name;
            var expectedName = newFont.OriginalFontName;

            if (!actualName.Equals(expectedName))
            {
                fontIsValid = false;
                _logger.LogErr("Attempt to create new font {0}, resulted in creating font {1}. Font will not be added to font list.", expectedName, actualName);
            }

            return fontIsValid;
        }

        /// <summary>
        /// Appends each new name that is not already in fonts, using a case-sensitive ordinal
        /// comparison. A name repeated inside newFonts is added once, because the second copy then
        /// finds the first in fonts. That does not happen if the first copy failed validation, in
        /// which case it is validated again and rejected again.
        /// </summary>
        private void AddNewFonts(List<string> newFonts)
        {
            bool notFound;

            foreach (var newFont in newFonts)
            {
                notFound = true;
                foreach (var existingFont in fonts)
                {
                    if (existingFont.ToString().Equals(newFont.ToString()))
                    {
                        notFound = false;
                    }
                }

                if (notFound)
                {
                    AddFont(newFont.ToString());
                }
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The timers were created with components as their container, so disposing components
            // also disposes both timers.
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
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.smoothScroll = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 10;
            this.timer1.Tick += new System.EventHandler(this.easeIn);
            // 
            // timer2
            // 
            this.timer2.Interval = 10;
            this.timer2.Tick += new System.EventHandler(this.easeOut);
            // 
            // smoothScroll
            // 
            this.smoothScroll.AllowDeselection = false;
            this.smoothScroll.AllowScrollWrap = false;
            this.smoothScroll.AllowSlideScrolling = false;
            this.smoothScroll.BackgroundImageKey = "EditPanel.ScrollerBackground";
            this.smoothScroll.BorderAroundScrollList = 1;
            this.smoothScroll.BorderBetweenControls = 5;
            this.smoothScroll.BorderBetweenRows = 5;
            this.smoothScroll.BorderSize = 1;
            this.smoothScroll.DownButtonImageKey = "Common.SmoothScrollDownButton";
            this.smoothScroll.EnhanceSlideScrollingControl = 0;
            this.smoothScroll.HideScrollBar = false;
            this.smoothScroll.HorizontalBuffer = 5;
            this.smoothScroll.ImageKeyBackground = "EditPanel.ScrollerBackground";
            this.smoothScroll.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            this.smoothScroll.ImageKeyDownButton = "Common.SmoothScrollDownButton";
            this.smoothScroll.ImageKeyScrollBar = "FormNHCScrollBar.VerticalBackground";
            this.smoothScroll.ImageKeyScrollKnob = "Common.SmoothScrollVerticalKnob";
            this.smoothScroll.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.smoothScroll.ImageKeyUpButton = "Common.SmoothScrollUpButton";
            this.smoothScroll.LeftMargin = 0;
            this.smoothScroll.Location = new System.Drawing.Point(13, 133);
            this.smoothScroll.Margin = new System.Windows.Forms.Padding(0);
            this.smoothScroll.Name = "smoothScroll";
            this.smoothScroll.NumberOfSelectedRow = -1;
            this.smoothScroll.PauseLayoutRedrawing = false;
            this.smoothScroll.PauseUpdating = false;
            this.smoothScroll.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.NoBackground;
            this.smoothScroll.ScrollBarImageKey = "FormNHCScrollBar.VerticalBackground";
            this.smoothScroll.ScrollingAmount = 4;
            this.smoothScroll.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.NoBackground;
            this.smoothScroll.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this.smoothScroll.ScrollingSpeed = 0;
            this.smoothScroll.ScrollingSteps = 1;
            this.smoothScroll.ScrollKnobImageKey = "Common.SmoothScrollVerticalKnob";
            this.smoothScroll.SelectedRow = -1;
            this.smoothScroll.SelectionAlwaysVisible = true;
            this.smoothScroll.ShowSelectedRow = false;
            this.smoothScroll.Size = new System.Drawing.Size(302, 540);
            this.smoothScroll.TabIndex = 20;
            this.smoothScroll.TopMargin = 0;
            this.smoothScroll.TopRowAlwaysSelected = false;
            this.smoothScroll.UpButtonImageKey = "Common.SmoothScrollUpButton";
            this.smoothScroll.UseDeselection = false;
            this.smoothScroll.UseDividers = false;
            this.smoothScroll.UseScrollWrap = false;
            this.smoothScroll.UseSelectedRow = false;
            this.smoothScroll.UseSelectionAlwaysVisible = true;
            this.smoothScroll.UseSlideScrolling = false;
            this.smoothScroll.UseSnapToGrid = true;
            this.smoothScroll.UseTopRowAlwaysSelected = false;
            this.smoothScroll.UseVerticalDivider = false;
            this.smoothScroll.VerticalBuffer = 5;
            this.smoothScroll.VerticalDividerImageKey = "FormOrderSettings.ScrollboxLine";
            this.smoothScroll.ClickEvent += new Velneto.RetailPlatform.Gui.WinForm.ClickEventHandler(this.OnClickEvent);
            // 
            // FontSelectionPanel2
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(320, 689);
            this.ControlBox = false;
            this.Controls.Add(this.smoothScroll);
            this.Location = new System.Drawing.Point(704, 81);
            this.MinimizeBox = false;
            this.Name = "FontSelectionPanel2";
            this.Text = "FontSelectionDialog";
            this.Controls.SetChildIndex(this.smoothScroll, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region event handling
        /// <summary>
        /// The button's Tag is its index into fonts. That index gets the only checked button, and
        /// the font name and number are written to the controller before it re-renders the image.
        /// </summary>
        private void fontButton_Click(object sender, EventArgs e)
        {
            var currentTag = ((ImageToggleButton)sender).Tag.ToString();
            var whichFont = Convert.ToInt32(currentTag);

            for (int i = 0; i < fonts.Count; i++)
            {
                if (i == whichFont)
                {
                    _fontButtons[i].Checked = true;
                    _selectedFontIndex = whichFont;
                    _fontButtons[i].Invalidate();
                }
                else
                {
                    _fontButtons[i].Checked = false;
                    _fontButtons[i].Invalidate();
                    _fontButtons[i].Invalidate();
                }
            }

            
            // Forces any pending repaint of the invalidated buttons to happen now, before the
            // possibly slower RenderImage call.
            Update();

            _textPanelController.CurrentFont = fonts[int.Parse(currentTag)].ToString();
            _textPanelController.CurrentFontNum = whichFont;

            _textPanelController.RenderImage();

        }

        /// <summary>
        /// Mirrors fontButton_Click for clicks on the sample label. Both controls of a row carry
        /// the same Tag, so either one selects the same font.
        /// </summary>
        private void fontLabel_Click(object sender, EventArgs e)
        {
            var currentTag = ((TransparentLabel)sender).Tag.ToString();
            var whichFont = Convert.ToInt32(currentTag);

            for (int i = 0; i < fonts.Count; i++)
            {
                if (i == whichFont)
                {
                    _fontButtons[i].Checked = true;
                    _selectedFontIndex = whichFont;
                    _fontButtons[i].Invalidate();
                }
                else
                {
                    _fontButtons[i].Checked = false;
                    _fontButtons[i].Invalidate();
                    _fontButtons[i].Invalidate();
                }
            }

            Update();

            _textPanelController.CurrentFont = fonts[int.Parse(currentTag)].ToString();
            _textPanelController.CurrentFontNum = whichFont;

            _textPanelController.RenderImage();
        }     

        /// <summary>
        /// Re-syncs the checked row with the controller's CurrentFont. It compares against each
        /// label's resolved Font.Name, not the list entry, so it works with family names. An exact
        /// match is tried first, then a substring match: for instance, a current font "Arial
        /// Narrow" would select the first row whose family name it contains, such as "Arial". If
        /// neither matches, the previously selected index is checked again. Any exception is
        /// logged, not thrown.
        /// </summary>
        public void UpdateButtons()
        {
            try
            {
                for (int i = 0; i < fonts.Count; i++)
                {
                    _fontButtons[i].Checked = false;
                    _fontButtons[i].Invalidate();
                    _fontButtons[i].Invalidate();
                }

                bool fontIsFound = false;

                for (int i = 0; i < fonts.Count; i++)
                {
                    // The first exact match wins and scrolls that row into view. Later rows with
                    // the same family are not considered.
                    if (_textPanelController.CurrentFont.ToString().Equals(_fontLabels[i].Font.Name.ToString()))
                    {
                        fontIsFound = true;
                        _fontButtons[i].Checked = true;
                        _selectedFontIndex = i;

                        _fontButtons[i].Invalidate();
                        smoothScroll.ScrollUntilRowVisible(i);

                        break;
                    }
                }

                if (!fontIsFound)
                {
                    for (int i = 0; i < fonts.Count; i++)
                    {
                        if (_textPanelController.CurrentFont.ToString().Contains(_fontLabels[i].Font.Name.ToString()))
                        {
                            fontIsFound = true;
                            _fontButtons[i].Checked = true;
                            _selectedFontIndex = i;

                            _fontButtons[i].Invalidate();
                            smoothScroll.ScrollUntilRowVisible(i);
                            break;
                        }
                    }
                }

                if (!fontIsFound)
                {
                    // Falls back to the last known selection, which came from the controller's
                    // CurrentFontNum or from a click.
                    _fontButtons[_selectedFontIndex].Checked = true;
                    _fontButtons[_selectedFontIndex].Invalidate();
                    smoothScroll.ScrollUntilRowVisible(_selectedFontIndex);

                    _logger.LogWarn("No font match for the current selection:  {0}.  Using default font: MS Sans Serif", _textPanelController.CurrentFont.ToString());
                }

                Update();
                
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error updating buttons in font selection panel 2 {0}", ex.ToString());
            }
        }
        #endregion

        #region animation
        /// <summary>
        /// Hides the panel, stops the slide-in in case it is still running, and starts the
        /// slide-out timer. Closing then completes inside easeOut.
        /// </summary>
        public override void okButton_Click(object sender, EventArgs e)
        {
            Visible = false;

            timer1.Enabled = false;
            timer2.Enabled = true;
            timer2.Start();
        }

        /// <summary>
        /// Moves the panel left by 30 px per tick until its right edge meets the screen's right
        /// edge. The panel stays bottom-aligned on the primary screen. With a 1920 px screen and a
        /// 320 px panel, the target X is 1600. From X = 1615, the step would give 1585, which is
        /// past the target, so X snaps to 1600. On the next tick, X &lt;= 1600 stops timer1.
        /// </summary>
        public void easeIn(object sender, EventArgs e)
        {
            if (this.Location.X > Screen.PrimaryScreen.Bounds.Width - this.Width)
            {
                if (this.Location.X - 30 < Screen.PrimaryScreen.Bounds.Width - this.Width)
                {
                    this.Location = new Point(Screen.PrimaryScreen.Bounds.Width - this.Width, Screen.PrimaryScreen.Bounds.Height - Height);
                }
                else
                {
                    this.Location = new Point((this.Location.X - 30), Screen.PrimaryScreen.Bounds.Height - Height);
                }
            }
            else
            {
                if (this.Location.X <= Screen.PrimaryScreen.Bounds.Width - this.Width)
                {
                    timer1.Stop();
                }

            }

        }

        /// <summary>
        /// With sliding enabled, moves the panel right by 30 px per tick and clamps it at X equal
        /// to the screen width. A later tick finds it fully off screen, stops timer2, tells the
        /// controller which panel closed by its Name, and sets DialogResult to OK. Without sliding,
        /// the same closing steps run on the first tick.
        /// </summary>
        public void easeOut(object sender, EventArgs e)
        {
            if (_slidingPanels)
            {
                if (this.Location.X < Screen.PrimaryScreen.Bounds.Width)
                {
                    if (this.Location.X + 30 > Screen.PrimaryScreen.Bounds.Width)
                    {
                        this.Location = new Point(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height - Height);
                    }
                    else
                    {
                        this.Location = new Point((this.Location.X + 30), Screen.PrimaryScreen.Bounds.Height - Height);
                    }
                }
                else
                {
                    if (this.Location.X >= Screen.PrimaryScreen.Bounds.Width)
                    {
                        timer2.Stop();
                        this._textPanelController.editPanelClosedNamed(this.Name.ToString());
                        DialogResult = DialogResult.OK;
                        Visible = false;
                    }
                }
            }
            else
            {
                timer2.Stop();
                this._textPanelController.editPanelClosedNamed(this.Name.ToString());
                DialogResult = DialogResult.OK;
                Visible = false;
            }
        }
        #endregion

        private void OnClickEvent(Int32 fontNum)
        {
        }
        /// <summary>
        /// Creates one scroll row per font, in fonts order. The scroll row index, array index and
        /// Tag therefore all equal i. Each row holds three controls: a 43x43 toggle button, a 22x43
        /// label whose TextDatabaseKey is the 1-based number (i = 0 gives "1"), and a 179x43 label
        /// that shows _theText in that font.
        /// </summary>
        private void UpdateButtons1()
        {
            // startingFont is 0, so this counter always equals i.
            var whichControl = 0;

            // Saved here because the loop below overwrites CurrentFontNum with each row index, and
            // the saved value is written back after the loop.
            _selectedFontIndex = _textPanelController.CurrentFontNum;

            var startingFont = 0;
            var numberOfFonts = fonts.Count;
            var familyCollection = FontFamily.Families;
            for (int i = startingFont; i < numberOfFonts; i++)
            {
                ArrayList buttonBunch = new ArrayList();

                _textPanelController.CurrentFontNum = i;
                string fontName = fonts[i].ToString();
                var fontStyle = FontStyle.Regular;
                // Unlike IsFontValid, both flags are applied here, so a font configured as bold
                // and italic is shown with both styles.
                if (FontAttributesHelper.GetBold(fontName))
                {
                    fontStyle |= FontStyle.Bold;
                }

                if (FontAttributesHelper.GetItalic(fontName))
                {
                    fontStyle |= FontStyle.Italic;
                }

                var validFontFamily = FontAttributesHelper.GetFontFamily(fontName);


                // Font.Name of this label font is what UpdateButtons later matches against the
                // controller's CurrentFont.
                var nextFont = new Font(validFontFamily, 14f, fontStyle);

                this._fontLabels[whichControl] = new TransparentLabel();
                _fontLabels[whichControl].UseCompatibleTextRendering = true;
                this._fontButtons[whichControl] = new ImageToggleButton();

                this._fontLabels[whichControl].Font = nextFont;
                this._fontLabels[whichControl].Text = _theText;

                _fontButtons[whichControl].Tag = i.ToString();
                _fontButtons[whichControl].Name = "fontButton" + i.ToString();
                _fontButtons[whichControl].Checked = false;

                _fontButtons[whichControl].DatabaseKey = "Setup.CheckboxSmallest";
                _fontButtons[whichControl].FontCategory = Velneto.RetailPlatform.Media.TextCategory.RoundButtons;
                _fontButtons[whichControl].Hilighted = false;
                _fontButtons[whichControl].IdentifierForControl = null;
                _fontButtons[whichControl].Size = new Size(43, 43);
                _fontButtons[whichControl].TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.RoundButtons;
                _fontButtons[whichControl].TextTrimming = System.Drawing.StringTrimming.Word;
                _fontButtons[whichControl].Trimming = System.Drawing.StringTrimming.Word;

                _fontButtons[whichControl].Click += new System.EventHandler(this.fontButton_Click);

                _fontLabels[whichControl].DatabaseKey = null;
                _fontLabels[whichControl].FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
                _fontLabels[whichControl].ForeColor = System.Drawing.Color.White;
                _fontLabels[whichControl].Size = new System.Drawing.Size(179, 43);
                _fontLabels[whichControl].TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                _fontLabels[whichControl].TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
                _fontLabels[whichControl].Tag = i.ToString();

                _fontLabels[whichControl].Click += new System.EventHandler(this.fontLabel_Click);
                _fontLabels[whichControl].TextOpacity = 255;
                _fontLabels[whichControl].TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
                _fontLabels[whichControl].TextUseParentText = true;
                _fontLabels[whichControl].Trimming = System.Drawing.StringTrimming.EllipsisCharacter;

                _fontButtons[whichControl].Show();
                _fontLabels[whichControl].Show();

                // Only the row matching the controller's index starts checked. If that index is
                // outside 0..Count-1, no row is checked.
                if (_selectedFontIndex == i)
                {
                    _fontButtons[whichControl].Checked = true;
                    _selectedFontIndex = i;
                }
                else
                {
                    _fontButtons[whichControl].Checked = false;
                }

                var theDivider = new TransparentLabel();
                theDivider.DatabaseKey = null;
                theDivider.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
                theDivider.ForeColor = System.Drawing.Color.White;
                // This initial size is replaced below by the 22x43 number-column size.
                theDivider.Size = new System.Drawing.Size(240, 52);
                theDivider.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                theDivider.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
                theDivider.TextOpacity = 255;
                theDivider.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
                theDivider.TextUseParentText = true;
                theDivider.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;

                var fontNumberForLabel = (i + 1);
                theDivider.TextDatabaseKey = fontNumberForLabel.ToString();
                theDivider.Size = new Size(22, 43);

                buttonBunch.Add(_fontButtons[whichControl]);
                buttonBunch.Add(theDivider);
                buttonBunch.Add(_fontLabels[whichControl]);

                // The control order in buttonBunch sets the left-to-right order within the row:
                // button, number, sample.
                smoothScroll.AddControls(buttonBunch);
                whichControl++;
            }

            // Restores the controller's font index that the loop overwrote, then selects that row
            // in the scroll box and scrolls it into view.
            _textPanelController.CurrentFontNum = _selectedFontIndex;

            smoothScroll.SelectedRow = _selectedFontIndex;
            smoothScroll.MakeRowVisible(_selectedFontIndex);

        }

    }
}
