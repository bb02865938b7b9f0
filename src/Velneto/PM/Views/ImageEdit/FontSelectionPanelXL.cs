/*
 * Builds a panel with one scrollable row per font number that the text-edit controller offers, so
 * the user can pick a typestyle for the greeting text. Each row holds a toggle button, a number
 * label and a sample of the user's first line of text drawn in that font. The font's family, bold
 * and italic settings are read from config through the nested helper. Clicking a button or a
 * sample label checks only that row and writes the font number back to the controller, which then
 * re-renders the image. The OK button hides the panel and tells the controller which panel closed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;

using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.ImageEdit
{
    public class FontSelectionPanelXL : KioskPanelBaseXL
    {
        LoggingHelper _logger;

        // Construction arguments
        private ITextEditPanel _textPanelController;
        /// <summary>
        /// Single line of sample text shown in every font row; set once in the constructor before
        /// the rows are built.
        /// </summary>
        private string _theText;

        // Configuration
        private const int MaxNumFonts = 8;

        // These are the image buttons which show each typestyle integer
        private ImageToggleButton[] _fontButtons;
        private TransparentLabel[] _fontLabels;

        /// <summary>
        /// Holds a font number as used by the controller (MinFontNum..MaxFontNum), not a slot index
        /// into the button arrays.
        /// </summary>
        private int _selectedFontIndex;
        private Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox smoothScroll;
        private System.ComponentModel.IContainer components;

        #region Constructors and Dispose
        public FontSelectionPanelXL(ITextEditPanel textPanelController, string theText, bool slidingPanels)
        {
            int i = 0;
            string[] split;

            // Five blank lines, null and the empty string all count as no text, so the localized
            // placeholder is shown instead.
            if ((theText == "\r\n\r\n\r\n\r\n\r\n") ||
                (theText == null) ||
                (theText == ""))
            {
                theText = MediaSupport.Instance.GetTextString("MyGreetings.YourText");
            }
            else
            {
                // Keeps only the first non-empty line, e.g. "\r\nHello\r\nWorld" splits to "",
                // "Hello", "World" and gives "Hello"; if every line is empty, such as "\r\n", the
                // loop finds nothing and theText keeps its original value.
                split = Regex.Split(theText, "\r?\n");
                for (i = 0; i < split.Length; i++)
                {
                    if (split[i].Length > 0)
                    {
                        theText = split[i];
                        break;
                    }
                }
            }

            _theText = theText;

            // Required for Windows Form Designer support
            InitializeComponent();

            _logger = new LoggingHelper("FontSelectionPanelXL");

            // The controller must be set before the arrays are sized and before UpdateButtons,
            // which reads its font range and current font.
            _textPanelController = textPanelController;

            // The return value is 1 based.   We need zero-based, so I add another button
            int numFonts = _textPanelController.MaxFontNum + 1;

            // Create one button for each fontnum
            _fontButtons = new ImageToggleButton[ numFonts ];
            // Both arrays get MaxFontNum + 1 slots, but UpdateButtons fills only MaxFontNum -
            // MinFontNum + 1 of them from slot 0 up, so any trailing slots stay null; the click
            // loops stop at the first null.
            _fontLabels = new TransparentLabel[ numFonts ];

            _selectedFontIndex = _textPanelController.CurrentFontNum;

            // Builds every row into smoothScroll, which InitializeComponent has to create first.
            UpdateButtons();

            this.setTitle = "Edit.StyleLabel";
        }
  
        override protected void Dispose(bool disposing)
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }

                //Remove the event handlers set
                try
                {
                    // Each label and button is unhooked from its click handler before it is
                    // disposed; an exception here is logged so that base.Dispose still runs below.
                    if (null != _fontLabels)
                    {
                        for (int i = 0; i < _fontLabels.Length; ++i)
                        {
                            _fontLabels[i].Click -= new System.EventHandler(this.fontLabel_Click);
                            _fontLabels[i].Dispose();
                        }
                        _fontLabels = null;
                    }
                    if (null != _fontButtons)
                    {
                        for (int i = 0; i < _fontButtons.Length; ++i)
                        {
                            _fontButtons[i].Click -= new System.EventHandler(this.fontButton_Click);
                            _fontButtons[i].Dispose();
                        }
                        _fontButtons = null;
                    }

                    // dispose scrolling box
                    if (smoothScroll != null)
                    {
                        smoothScroll.Dispose();
                    }

                }
                catch (Exception e)
                {
                    _logger.LogErr("Exception trying to dispose of the font labels, buttons or the smooth scroller in dispose...oh well {0}", e.ToString()); 
                }
        }			

            base.Dispose( disposing );
         }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Creates the scroll box that holds the font rows and routes its ClickEvent to
        /// OnClickEvent, which does nothing; row clicks are handled by the per-control Click
        /// handlers added in UpdateButtons.
        /// </summary>
        private void InitializeComponent()
        {
            this.smoothScroll = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.SuspendLayout();
            // 
            // smoothScroll
            // 
            this.smoothScroll.AllowDeselection = false;
            this.smoothScroll.AllowScrollWrap = false;
            this.smoothScroll.AllowSlideScrolling = false;
            this.smoothScroll.BackColor = System.Drawing.Color.Black;
            this.smoothScroll.BackgroundImageKey = "FontSelectionDialog.ScrollerBackground";
            this.smoothScroll.BorderAroundScrollList = 1;
            this.smoothScroll.BorderBetweenControls = 10;
            this.smoothScroll.BorderBetweenRows = 5;
            this.smoothScroll.BorderSize = 1;
            this.smoothScroll.DownButtonImageKey = "Common.ScrollArrowDown";
            this.smoothScroll.EnhanceSlideScrollingControl = 0;
            this.smoothScroll.HideScrollBar = false;
            this.smoothScroll.HorizontalBuffer = 10;
            this.smoothScroll.ImageKeyBackground = "FontSelectionDialog.ScrollerBackground";
            this.smoothScroll.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            this.smoothScroll.ImageKeyDownButton = "Common.ScrollArrowDown";
            this.smoothScroll.ImageKeyScrollBar = "FormSelectInputsByGroup.VerticalScrollBar2";
            this.smoothScroll.ImageKeyScrollKnob = "FormBorderComposition.VertTrackKnob";
            this.smoothScroll.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.smoothScroll.ImageKeyUpButton = "Common.ScrollArrowUp";
            this.smoothScroll.LeftMargin = 0;
            this.smoothScroll.Location = new System.Drawing.Point(39, 183);
            this.smoothScroll.Name = "smoothScroll";
            this.smoothScroll.NumberOfSelectedRow = -1;
            this.smoothScroll.PauseLayoutRedrawing = false;
            this.smoothScroll.PauseUpdating = false;
            this.smoothScroll.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.AutomaticScrollBar;
            this.smoothScroll.ScrollBarImageKey = "FormSelectInputsByGroup.VerticalScrollBar2";
            this.smoothScroll.ScrollingAmount = 1;
            this.smoothScroll.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.AutomaticScrollBar;
            this.smoothScroll.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this.smoothScroll.ScrollingSpeed = 0;
            this.smoothScroll.ScrollingSteps = 5;
            this.smoothScroll.ScrollKnobImageKey = "FormBorderComposition.VertTrackKnob";
            this.smoothScroll.SelectedRow = -1;
            this.smoothScroll.SelectionAlwaysVisible = true;
            this.smoothScroll.ShowSelectedRow = false;
            this.smoothScroll.Size = new System.Drawing.Size(355, 743);
            this.smoothScroll.TabIndex = 20;
            this.smoothScroll.TopMargin = 0;
            this.smoothScroll.TopRowAlwaysSelected = false;
            this.smoothScroll.UpButtonImageKey = "Common.ScrollArrowUp";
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
            // FontSelectionPanelXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(438, 981);
            this.ControlBox = false;
            this.Controls.Add(this.smoothScroll);
            this.Location = new System.Drawing.Point(0, 0);
            this.MinimizeBox = false;
            this.Name = "FontSelectionPanelXL";
            this.Text = "FontSelectionPanelXL";
            this.Controls.SetChildIndex(this.smoothScroll, 0);
            this.ResumeLayout(false);

        }

        #endregion

        // Helper class which provides access to font attributes in config for this class
        public class FontAttributesHelper
        {
            /// <summary>
            /// Each font's settings live in the config section formed by adding a backslash and the
            /// font name to this path, e.g. fontName "Script" reads from
            /// "TextConfig\TextComposeAgg\FontAttributes\Script".
            /// </summary>
            const string FontDirectory = @"TextConfig\TextComposeAgg\FontAttributes";
            const string Family        = @"FontFamily";
            const string Bold          = @"Bold";
            const string Italic        = @"Italic";

            /// <summary>
            /// Returns the configured family name, or the font name itself when the section has no
            /// FontFamily entry.
            /// </summary>
            public static string GetFontFamily( string fontName )
            {
                string section = FontDirectory + @"\" + fontName;

                string fontFamily = Cfg.GetString( section, Family, fontName );

                return fontFamily;
            }

            /// <summary>
            /// Defaults to false when the Bold entry is not configured.
            /// </summary>
            public static bool GetBold( string fontName )
            {
                string section = FontDirectory + @"\" + fontName;

                bool fontBold = Cfg.GetBool( section, Bold, false );

                return fontBold;
            }

            /// <summary>
            /// Defaults to false when the Italic entry is not configured.
            /// </summary>
            public static bool GetItalic( string fontName )
            {
                string section = FontDirectory + @"\" + fontName;

                bool fontItalic = Cfg.GetBool( section, Italic, false );

                return fontItalic;
            }

        }

        /// <summary>
        /// The button's Tag holds its font number as a string, set in UpdateButtons.
        /// </summary>
        private void fontButton_Click(object sender, EventArgs e)
        {
            ImageButton fontButton = (ImageButton) sender;

            string tag = fontButton.Tag.ToString();

            int fontIndex = System.Convert.ToInt32( tag );

            for (int i = 0; i < _fontButtons.Length && _fontButtons[ i ] != null; i++ )
            {
                // Slot i holds font number i + MinFontNum, e.g. with MinFontNum 1 a click on font
                // 3 checks slot 2 and unchecks every other slot, so only one row stays checked.
                if ( i + _textPanelController.MinFontNum == fontIndex )
                {
                    _fontButtons[ i ].Checked = true;
                    _selectedFontIndex = fontIndex;
                    _fontButtons[ i ].Invalidate();
                }
                else
                {
                    _fontButtons[ i ].Checked = false;
                    _fontButtons[ i ].Invalidate();
                    _fontButtons[ i ].Invalidate();
                }
            }

            // Forces the new check states to repaint before the controller re-renders, which may
            // take a while.
            this.Update();

            _textPanelController.CurrentFontNum = fontIndex;

            _textPanelController.RenderImage();
        }
        /// <summary>
        /// Same handling as fontButton_Click, so clicking the sample text selects its row just as
        /// the toggle button does.
        /// </summary>
        private void fontLabel_Click(object sender, EventArgs e)
        {
            TransparentLabel fontLabel = (TransparentLabel) sender;

            string tag = fontLabel.Tag.ToString();

            int fontIndex = System.Convert.ToInt32( tag );

            // The label's Tag carries the same font number as the button in its row, so the
            // matching button is the one that gets checked.
            for (int i = 0; i < _fontButtons.Length && _fontButtons[ i ] != null; i++ )
            {
                if ( i + _textPanelController.MinFontNum == fontIndex )
                {
                    _fontButtons[ i ].Checked = true;
                    _selectedFontIndex = fontIndex;
                    _fontButtons[ i ].Invalidate();
                }
                else
                {
                    _fontButtons[ i ].Checked = false;
                    _fontButtons[ i ].Invalidate();
                    _fontButtons[ i ].Invalidate();
                }
            }

            this.Update();

            _textPanelController.CurrentFontNum = fontIndex;

            _textPanelController.RenderImage();
        }

        /// <summary>
        /// Hides the panel and passes the controller this panel's Name, which InitializeComponent
        /// sets.
        /// </summary>
        public override void okButton_Click(object sender, EventArgs e)
        {
            // Hide this tray panel and give the calling (editor) panel back its 
            // image display area
            this.Visible = false;

            _textPanelController.editPanelClosedNamed( this.Name.ToString() );
        }

        private void OnClickEvent(int fontNum)
        {
        }

        /// <summary>
        /// Builds one scroll-box row per font number from MinFontNum to MaxFontNum inclusive; it
        /// must run only once, since each call adds more rows to smoothScroll.
        /// </summary>
        private void UpdateButtons()
        {
            int currentButton = 0;
            int i;

            // The current font is captured before the loop, because the loop changes
            // CurrentFontNum on the controller to read each font's name.
            _selectedFontIndex = _textPanelController.CurrentFontNum;

            int minFontIndex = _textPanelController.MinFontNum;
            int maxFontIndex = _textPanelController.MaxFontNum;

            FontFamily[] families = System.Drawing.FontFamily.Families;

            for (i = minFontIndex; i <= maxFontIndex; i++)
            {
                ArrayList buttons = new ArrayList();

                _textPanelController.CurrentFontNum = i;

                string currentFont = _textPanelController.CurrentFont;

                // Given a font family name, get the parameters for the family and style
                FontStyle fs = FontStyle.Regular;

                if (FontAttributesHelper.GetBold( currentFont ))
                {
                    fs |= FontStyle.Bold;
                }

                if (FontAttributesHelper.GetItalic( currentFont ))
                {
                    fs |= FontStyle.Italic;
                }

                string fontFamily = FontAttributesHelper.GetFontFamily( currentFont );

                // A 17-point sample font built from the configured family plus any bold and italic
                // flags.
                Font newFont = new Font( fontFamily, 17, fs );

                _fontLabels[currentButton] = new TransparentLabel();
                _fontLabels[currentButton].UseCompatibleTextRendering = true;

                _fontButtons[currentButton] = new ImageToggleButton();
                _fontLabels[currentButton].Font = newFont;

                _fontLabels[currentButton].Text = _theText;

                // The font number is stored as a string Tag on both the button and the label, and
                // the click handlers read it back with Convert.ToInt32.
                _fontButtons[currentButton].Tag = i.ToString();
                _fontButtons[currentButton].Name = @"fontButton" + i.ToString();
                _fontButtons[currentButton].Checked = false;
                _fontButtons[currentButton].DatabaseKey = "Common.Checkbox";
                _fontButtons[currentButton].FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body2;
                _fontButtons[currentButton].Hilighted = false;
                _fontButtons[currentButton].IdentifierForControl = null;
                _fontButtons[currentButton].Size = new System.Drawing.Size(61, 61);
                _fontButtons[currentButton].TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body2;
                _fontButtons[currentButton].TextTrimming = System.Drawing.StringTrimming.Word;
                _fontButtons[currentButton].Trimming = System.Drawing.StringTrimming.Word;
                _fontButtons[currentButton].Click += new System.EventHandler(this.fontButton_Click);

                _fontLabels[currentButton].DatabaseKey = null;
                _fontLabels[currentButton].FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body1;
                _fontLabels[currentButton].ForeColor = System.Drawing.Color.White;
                _fontLabels[currentButton].Size = new System.Drawing.Size(200, 61);
                _fontLabels[currentButton].TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                _fontLabels[currentButton].TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body1;
                _fontLabels[currentButton].Tag = i.ToString();
                _fontLabels[currentButton].Click += new System.EventHandler(this.fontLabel_Click);
                _fontLabels[currentButton].TextOpacity = 255;
                _fontLabels[currentButton].TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
                _fontLabels[currentButton].TextUseParentText = true;
                _fontLabels[currentButton].Trimming = System.Drawing.StringTrimming.EllipsisCharacter;

                _fontButtons[currentButton].Show();
                _fontLabels[currentButton].Show();

                // Only the row for the font that was current on entry starts checked.
                if (_selectedFontIndex == i)
                {
                    _fontButtons[currentButton].Checked = true;
                    _selectedFontIndex = i;
                }
                else
                {
                    _fontButtons[currentButton].Checked = false;
                }

                TransparentLabel divider = new TransparentLabel();
                divider.DatabaseKey = null;
                divider.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button1;
                divider.ForeColor = System.Drawing.Color.White;
                divider.Size = new System.Drawing.Size(240, 52);
                divider.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                divider.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button1;
                divider.TextOpacity = 255;
                divider.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
                divider.TextUseParentText = true;
                divider.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
                // The number label shows the font number plus one, e.g. font 0 is shown as "1".
                int dividerText = i + 1;
                divider.TextUseParentText = true;
                divider.Text = dividerText.ToString();
                divider.Size = new System.Drawing.Size(32, 61);
                

                // add both buttons
                buttons.Add(_fontButtons[currentButton]);
                // The row order is toggle button, number label, then sample text label, which is
                // the order the controls are handed to AddControls.
                buttons.Add(divider);

                // add the labels using a special format
                buttons.Add(_fontLabels[currentButton]);

                // Each call to AddControls adds one row to the scroll box from the list built in
                // this pass.
                smoothScroll.AddControls(buttons);

                currentButton += 1;

            }   // for i


            _textPanelController.CurrentFontNum = _selectedFontIndex;

            // Promote visibility of the selected item
            smoothScroll.NumberOfSelectedRow = _selectedFontIndex;

            // The selected font number is passed as the row number, so the scroll box selects that
            // row and scrolls until it is visible.
            smoothScroll.ScrollUntilRowVisible(_selectedFontIndex);
        }
    }   // End of class FontSelectionPanelXL
}
