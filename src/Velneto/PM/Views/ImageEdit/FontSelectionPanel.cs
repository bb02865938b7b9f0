/*
 * Shows one row for each font number from the text controller's MinFontNum to its MaxFontNum. Each
 * row has a toggle button, a spacer showing the font's number counted from one, and a sample label
 * that draws the first non-blank line of the user's text in that font. Clicking a button or a
 * label checks only that row, writes the font number back to the controller and asks it to
 * re-render. The panel slides in from the right on timer1. After OK it slides out on timer2 when
 * sliding is enabled, then tells the controller it has closed. Each font's family, bold and italic
 * settings are read from configuration by the nested helper, keyed by font name.
 */
using System;
using System.Collections;
using System.Text;
using Velneto.RetailPlatform;
using Config = Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using System.Windows.Forms;
using System.Drawing;
using Velneto.RetailPlatform.Input;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.ImageEdit
{
    public class FontSelectionPanel : KioskPanelBase, IAnimateDialog
    {
        private const int MaxNumFonts = 8;
        private LoggingHelper _logger;
        private ITextEditPanel _textPanelController;

        /// <summary>
        /// Parallel arrays: index i holds the button and the label for font number MinFontNum + i.
        /// </summary>
        private ImageToggleButton[] _fontButtons;
        private TransparentLabel[] _fontLabels;

        /// <summary>
        /// Holds a font number, not an array index, so it can be compared directly with the Tag
        /// values.
        /// </summary>
        private int _selectedFontIndex;
        private SmoothScrollBox smoothScroll;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The single line of sample text shown by every font label.
        /// </summary>
        private string _theText;
        /// <summary>
        /// When false, easeOut skips the slide and closes on its first tick.
        /// </summary>
        private bool _slidingPanels;

        public FontSelectionPanel(ITextEditPanel textPanelController, string theText, bool slidingPanels)
        {
            // Null, empty, or exactly five CRLF pairs (five blank lines) is treated as no text,
            // and a localized placeholder is shown instead.
            if (theText == "\r\n\r\n\r\n\r\n\r\n" || theText == null || theText == "")
            {
                theText = MediaSupport.Instance.GetTextString("MyGreetings.YourText");
            }
            else
            {
                // Splits on LF with an optional CR and keeps the first non-empty line. For
                // example, "\r\nHello\r\nWorld" gives "", "Hello", "World", so "Hello" is kept. If
                // every line is empty, theText keeps its whole original value.
                string[] lineSeperator = System.Text.RegularExpressions.Regex.Split(theText, "\r?\n");
                for (int index = 0; index < lineSeperator.Length; ++index)
                {
                    if (lineSeperator[index].TrimEnd('\r').Length > 0)
                    {
                        theText = lineSeperator[index];
                        break;
                    }
                }
            }

            _theText = theText;
            _slidingPanels = slidingPanels;
            // Must run before UpdateButtons, which adds rows to smoothScroll.
            InitializeComponent();

            _logger = new LoggingHelper("FontSelectionDialog");
            _textPanelController = textPanelController;

            // The arrays are sized from zero up to MaxFontNum, but only MaxFontNum - MinFontNum +
            // 1 slots are filled. When MinFontNum is above zero the trailing slots stay null,
            // which is why the click loops stop at the first null entry.
            int numberOfButtons = _textPanelController.MaxFontNum + 1;
            _fontButtons = new ImageToggleButton[numberOfButtons];
            _fontLabels = new TransparentLabel[numberOfButtons];

            _selectedFontIndex = _textPanelController.CurrentFontNum;

            UpdateButtons();

            this.setTitle = "Edit.StyleLabel";
            this.setBackground = "TextPanel.Background";
            this.setLabelAlignment = ContentAlignment.MiddleCenter;
        }

        #region Component Designer generated code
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

            // timer1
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
            this.smoothScroll.BackgroundImageKey = "FontSelectionDialog.ScrollerBackground";
            this.smoothScroll.BorderAroundScrollList = 1;
            this.smoothScroll.BorderBetweenControls = 10;
            this.smoothScroll.BorderBetweenRows = 5;
            this.smoothScroll.BorderSize = 1;
            this.smoothScroll.DownButtonImageKey = "ScrollCentered.Down";
            this.smoothScroll.EnhanceSlideScrollingControl = 0;
            this.smoothScroll.HideScrollBar = false;
            this.smoothScroll.HorizontalBuffer = 10;
            this.smoothScroll.ImageKeyBackground = "FontSelectionDialog.ScrollerBackground";
            this.smoothScroll.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            this.smoothScroll.ImageKeyDownButton = "ScrollCentered.Down";
            this.smoothScroll.ImageKeyScrollBar = "TrackBarCen.VerticalBackground";
            this.smoothScroll.ImageKeyScrollKnob = "TrackBarCen.VerticalKnob";
            this.smoothScroll.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.smoothScroll.ImageKeyUpButton = "ScrollCentered.Up";
            this.smoothScroll.LeftMargin = 0;
            this.smoothScroll.Location = new System.Drawing.Point(21, 158);
            this.smoothScroll.Name = "smoothScroll";
            this.smoothScroll.NumberOfSelectedRow = -1;
            this.smoothScroll.PauseLayoutRedrawing = false;
            this.smoothScroll.PauseUpdating = false;
            this.smoothScroll.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.NONE;
            this.smoothScroll.ScrollBarImageKey = "TrackBarCen.VerticalBackground";
            this.smoothScroll.ScrollingAmount = 1;
            this.smoothScroll.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.NONE;
            this.smoothScroll.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this.smoothScroll.ScrollingSpeed = 0;
            this.smoothScroll.ScrollingSteps = 5;
            this.smoothScroll.ScrollKnobImageKey = "TrackBarCen.VerticalKnob";
            this.smoothScroll.SelectedRow = -1;
            this.smoothScroll.SelectionAlwaysVisible = true;
            this.smoothScroll.ShowSelectedRow = false;
            this.smoothScroll.Size = new System.Drawing.Size(290, 477);
            this.smoothScroll.TabIndex = 20;
            this.smoothScroll.TopMargin = 0;
            this.smoothScroll.TopRowAlwaysSelected = false;
            this.smoothScroll.UpButtonImageKey = "ScrollCentered.Up";
            this.smoothScroll.UseDeselection = false;
            this.smoothScroll.UseDividers = false;
            this.smoothScroll.UseScrollWrap = false;
            this.smoothScroll.UseSelectedRow = false;
            this.smoothScroll.UseSelectionAlwaysVisible = true;
            this.smoothScroll.UseSlideScrolling = false;
            this.smoothScroll.UseTopRowAlwaysSelected = false;
            this.smoothScroll.UseVerticalDivider = false;
            this.smoothScroll.VerticalBuffer = 5;
            this.smoothScroll.VerticalDividerImageKey = "FormOrderSettings.ScrollboxLine";
            this.smoothScroll.ClickEvent += new Velneto.RetailPlatform.Gui.WinForm.ClickEventHandler(OnClickEvent);
            // 
            // FontSelectionDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(320, 689);
            this.ControlBox = false;
            this.Controls.Add(this.smoothScroll);
            this.Location = new System.Drawing.Point(704, 81);
            this.MinimizeBox = false;
            this.Name = "FontSelectionDialog";
            this.Text = "FontSelectionDialog";
            this.Controls.SetChildIndex(this.smoothScroll, 0);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Click handlers are detached before each child is disposed. Any exception during that
        /// cleanup is logged and swallowed so that base.Dispose still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                try
                {
                    if (_fontLabels != null)
                    {
                        for (int i = 0; i < _fontLabels.Length; ++i)
                        {
                            _fontLabels[i].Click -= this.fontLabel_Click;
                            _fontLabels[i].Dispose();
                        }
                        _fontLabels = null;
                    }
                    if (_fontButtons != null)
                    {
                        for (int i = 0; i < _fontButtons.Length; ++i)
                        {
                            _fontButtons[i].Click -= this.fontButton_Click;
                            _fontButtons[i].Dispose();
                        }
                        _fontButtons = null;
                    }
                    if (smoothScroll != null)
                    {
                        smoothScroll.Dispose();
                    }
                }
                catch ( Exception ex )
                {
                    _logger.LogErr("Exception trying to dispose of the font labels, buttons or the smooth scroller in dispose...oh well {0}", ex.ToString());
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The sender's Tag is the font number as a string, set in UpdateButtons. Array slot i is
        /// checked when i + MinFontNum equals that number. For example, with MinFontNum 2, clicking
        /// font 4 checks slot 2 and unchecks the rest.
        /// </summary>
        private void fontButton_Click(object sender, EventArgs e)
        {
            ImageToggleButton fontButton = (ImageToggleButton)sender;
            string result = fontButton.Tag.ToString();

            int fontIndex = Convert.ToInt32(result);

            for (int i = 0; i < _fontButtons.Length && _fontButtons[i] != null; i++)
            {
                if (i + _textPanelController.MinFontNum == fontIndex)
                {
                    _fontButtons[i].Checked = true;
                    _selectedFontIndex = fontIndex;
                    _fontButtons[i].Invalidate();
                }
                else
                {
                    _fontButtons[i].Checked = false;
                    _fontButtons[i].Invalidate();
                    _fontButtons[i].Invalidate();
                }
            }
            // Repaints the changed check marks before RenderImage, which runs synchronously on the
            // controller.
            this.Update();
            _textPanelController.CurrentFontNum = fontIndex;
            _textPanelController.RenderImage();
        }

        /// <summary>
        /// Same selection path as fontButton_Click, reached from a click on the sample label; the
        /// label's Tag carries the same font number as its button.
        /// </summary>
        private void fontLabel_Click(object sender, EventArgs e)
        {
            TransparentLabel fontLabel = (TransparentLabel)sender;
            string result = fontLabel.Tag.ToString();

            int fontIndex = Convert.ToInt32(result);

            for (int i = 0; i < _fontButtons.Length && _fontButtons[i] != null; i++)
            {
                if (i + _textPanelController.MinFontNum == fontIndex)
                {
                    _fontButtons[i].Checked = true;
                    _selectedFontIndex = fontIndex;
                    _fontButtons[i].Invalidate();
                }
                else
                {
                    _fontButtons[i].Checked = false;
                    _fontButtons[i].Invalidate();
                    _fontButtons[i].Invalidate();
                }
            }
            this.Update();
            _textPanelController.CurrentFontNum = fontIndex;
            _textPanelController.RenderImage();
        }

        /// <summary>
        /// Hides the panel at once and swaps timers: slide-in stops and slide-out starts. easeOut
        /// then finishes the close and notifies the controller.
        /// </summary>
        public override void okButton_Click(object sender, EventArgs e)
        {
            Visible = false;
            timer1.Enabled = false;
            timer2.Enabled = true;
            timer2.Start();
        }

        /// <summary>
        /// On each 10 ms tick the panel moves 30 px left until its right edge meets the screen
        /// edge, pinned to the bottom, and the last step is clamped. For example, with screen width
        /// 1024 and panel width 320 the target X is 704. From X 720 the step would give 690, which
        /// is below 704, so X snaps to 704. On the next tick X is not above 704, so timer1 stops.
        /// </summary>
        public void easeIn(object sender, EventArgs e)
        {
            if (Location.X > Screen.PrimaryScreen.Bounds.Width - Width)
            {
                if (Location.X - 30 < Screen.PrimaryScreen.Bounds.Width - Width)
                {
                    Location = new Point(
                        Screen.PrimaryScreen.Bounds.Width - Width,
                        Screen.PrimaryScreen.Bounds.Height - Height);
                }
                else
                {
                    Location = new Point(Location.X - 30, Screen.PrimaryScreen.Bounds.Height - Height);
                }
            }
            else
            {
                if (Location.X <= Screen.PrimaryScreen.Bounds.Width - Width)
                {
                    timer1.Stop();
                }
            }
        }

        /// <summary>
        /// With sliding, each tick moves the panel 30 px right, clamped at the screen width. The
        /// tick that finds X at or past the width stops the timer, reports the panel's Name to the
        /// controller and sets the OK result. Without sliding, those closing steps run on the first
        /// tick.
        /// </summary>
        public void easeOut(object sender, EventArgs e)
        {
            if (_slidingPanels)
            {
                if (Location.X < Screen.PrimaryScreen.Bounds.Width)
                {
                    // Example: with screen width 1024, X 1000 would move to 1030, so X is clamped
                    // to 1024 and the close happens on the next tick.
                    if (Location.X + 30 > Screen.PrimaryScreen.Bounds.Width)
                    {
                        Location = new Point(
                            Screen.PrimaryScreen.Bounds.Width,
                            Screen.PrimaryScreen.Bounds.Height - Height);
                    }
                    else
                    {
                        Location = new Point(Location.X + 30, Screen.PrimaryScreen.Bounds.Height - Height);
                    }
                }
                else
                {
                    if (Location.X >= Screen.PrimaryScreen.Bounds.Width)
                    {
                        timer2.Stop();

                        // Notify enclosing panel that I have closed

                        _textPanelController.editPanelClosedNamed(Name.ToString());

                        this.DialogResult = DialogResult.OK;
                        this.Visible = false;
                    }
                }
            }
            else
            {
                timer2.Stop();

                // Notify enclosing panel that I have closed

                _textPanelController.editPanelClosedNamed(Name.ToString());

                this.DialogResult = DialogResult.OK;
                this.Visible = false;
            }
        }

        /// <summary>
        /// Handler for the scroller's ClickEvent; row selection here is driven by the button and
        /// label Click handlers instead.
        /// </summary>
        private void OnClickEvent(int fontNum)
        {
        }

        /// <summary>
        /// Builds one scroller row per font. To read each font's name, the loop sets the
        /// controller's CurrentFontNum to that font, so the user's choice is saved in
        /// _selectedFontIndex first and restored after the loop.
        /// </summary>
        private void UpdateButtons()
        {
            int buttonIndex = 0;
            _selectedFontIndex = _textPanelController.CurrentFontNum;
            int fontBeginning = _textPanelController.MinFontNum;
            int fontEnd = _textPanelController.MaxFontNum;

            for (int fontIndex = fontBeginning; fontIndex <= fontEnd; ++fontIndex)
            {
                ArrayList rowList = new ArrayList();
                // CurrentFont reflects CurrentFontNum, so this must be set before the name is read
                // on the next line.
                _textPanelController.CurrentFontNum = fontIndex;
                string fontName = _textPanelController.CurrentFont;
                FontStyle fontStyle = FontStyle.Regular;
                if (FontAttributesHelper.GetBold(fontName))
                    fontStyle |= FontStyle.Bold;
                if (FontAttributesHelper.GetItalic(fontName))
                    fontStyle |= FontStyle.Italic;

                string familyString = FontAttributesHelper.GetFontFamily(fontName);
                // Samples are drawn at 16 points. The family falls back to the font name itself
                // when configuration has no FontFamily entry.
                Font displayFont = new Font(familyString, 16, fontStyle);

                _fontLabels[buttonIndex] = new TransparentLabel();

                // use same graphics as windows text, else sizes are mis-calculated when the text has an apostrophe, &, or . character
                _fontLabels[buttonIndex].UseCompatibleTextRendering = true;

                _fontButtons[buttonIndex] = new ImageToggleButton();

                _fontLabels[buttonIndex].Font = displayFont;
                _fontLabels[buttonIndex].Text = _theText;

                // Stored as a string and parsed back with Convert.ToInt32 by both click handlers,
                // so label and button must carry the same value.
                _fontButtons[buttonIndex].Tag = fontIndex.ToString();
                _fontButtons[buttonIndex].Name = "fontButton" + fontIndex.ToString();
                _fontButtons[buttonIndex].Checked = false;
                _fontButtons[buttonIndex].DatabaseKey = "Setup.CheckboxSmallest";
                _fontButtons[buttonIndex].FontCategory = TextCategory.None;
                _fontButtons[buttonIndex].Hilighted = false;
                _fontButtons[buttonIndex].IdentifierForControl = null;
                _fontButtons[buttonIndex].Size = new System.Drawing.Size(43, 43);
                _fontButtons[buttonIndex].TextFontCategory = TextCategory.None;
                _fontButtons[buttonIndex].TextTrimming = System.Drawing.StringTrimming.Word;
                _fontButtons[buttonIndex].Trimming = System.Drawing.StringTrimming.Word;
                _fontButtons[buttonIndex].Click += new System.EventHandler(this.fontButton_Click);

                /// label action
                _fontLabels[buttonIndex].DatabaseKey = null;
                _fontLabels[buttonIndex].FontCategory = TextCategory.Body;
                _fontLabels[buttonIndex].ForeColor = System.Drawing.Color.White;
                _fontLabels[buttonIndex].Size = new System.Drawing.Size(179, 43);
                _fontLabels[buttonIndex].TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                _fontLabels[buttonIndex].TextFontCategory = TextCategory.Body;
                _fontLabels[buttonIndex].Tag = fontIndex.ToString();
                _fontLabels[buttonIndex].Click += new System.EventHandler(this.fontLabel_Click);
                _fontLabels[buttonIndex].TextOpacity = 255;
                _fontLabels[buttonIndex].TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
                _fontLabels[buttonIndex].TextUseParentText = true;
                _fontLabels[buttonIndex].Trimming = System.Drawing.StringTrimming.EllipsisCharacter;

                _fontButtons[buttonIndex].Show();
                _fontLabels[buttonIndex].Show();

                ///radio group
                if (_selectedFontIndex == fontIndex)
                {
                    _fontButtons[buttonIndex].Checked = true;
                    _selectedFontIndex = fontIndex;
                }
                else
                {
                    _fontButtons[buttonIndex].Checked = false;
                }

                // The middle cell of the row: a narrow label whose text comes from the number put
                // in TextDatabaseKey.
                TransparentLabel spacer = new TransparentLabel();
                spacer.DatabaseKey = null;
                spacer.FontCategory = TextCategory.Body;
                spacer.ForeColor = System.Drawing.Color.White;
                spacer.Size = new System.Drawing.Size(240, 52);
                spacer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                spacer.TextFontCategory = TextCategory.Body;
                spacer.TextOpacity = 255;
                spacer.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
                spacer.TextUseParentText = true;
                spacer.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;

                // Numbers are shown counting from one, so font 0 is labelled "1".
                int displayFontIndex = fontIndex + 1;
                spacer.TextDatabaseKey = displayFontIndex.ToString();
                // Replaces the 240x52 size set above; the final cell is 22x43, matching the 43 px
                // height of the button and label.
                spacer.Size = new System.Drawing.Size(22, 43);

                // Order in the list sets the left-to-right order in the row: check box, number,
                // sample.
                rowList.Add(_fontButtons[buttonIndex]);
                rowList.Add(spacer);
                rowList.Add(_fontLabels[buttonIndex]);

                this.smoothScroll.AddControls(rowList);

                ++buttonIndex;
            }   /// for fontIndex = fontBeginning; fontIndex <= fontEnd; fontIndex++

            // Undoes the loop's overwriting of CurrentFontNum so the controller keeps the user's
            // font.
            _textPanelController.CurrentFontNum = _selectedFontIndex;
            // Rows were added in ascending font order, so row r holds font MinFontNum + r; the
            // font number itself is passed as the row to select and scroll into view.
            this.smoothScroll.SelectedRow = _selectedFontIndex;
            this.smoothScroll.MakeRowVisible(_selectedFontIndex);
        }

        #region FontAttributesHelper

        /// <summary>
        /// Each lookup reads the configuration section FontAttributes\&lt;fontName&gt;. For
        /// example, font name "X" reads TextConfig\TextComposeAgg\FontAttributes\X. A missing entry
        /// gives the font name as the family and false for bold and italic.
        /// </summary>
        public class FontAttributesHelper
        {
            private const string FontDirectory = "TextConfig\\TextComposeAgg\\FontAttributes";
            private const string Family = "FontFamily";
            private const string Bold = "Bold";
            private const string Italic = "Italic";

            public static string GetFontFamily(string fontName)
            {
                string path = FontDirectory + '\\' + fontName;
                string value = Config.Cfg.GetString(path, Family, fontName);
                return value;
            }
            public static bool GetBold(string fontName)
            {
                string path = FontDirectory + '\\' + fontName;
                bool value = Config.Cfg.GetBool(path, Bold, false);
                return value;
            }
            public static bool GetItalic(string fontName)
            {
                string path = FontDirectory + '\\' + fontName;
                bool value = Config.Cfg.GetBool(path, Italic, false);
                return value;
            }
        }

        #endregion
    }
}
