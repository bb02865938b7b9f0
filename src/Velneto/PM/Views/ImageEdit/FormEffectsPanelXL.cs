/*
 * Shows a panel of effect toggles, one row per entry in a name-to-enabled dictionary, inside a
 * smooth scroll box, plus two radio-style buttons that choose whether effects go to the page or
 * the book. Each constructor first builds the designer controls, then turns the dictionary into
 * rows of controls in EffectControls, then loads those rows into the scroller. That order is
 * needed because the row builders read Effects and the scroller setup reads EffectControls. Clicks
 * on a row write the toggle state back into Effects and ask the controller to apply that effect.
 * The scope buttons only change the controller's ApplyToPage and ApplyToBook flags, which are then
 * mirrored onto the buttons.
 */
namespace Velneto.PM.Views.ImageEdit
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.PM.GUIComponents;
    using Velneto.RetailPlatform.Logging;

    public class FormEffectsPanelXL : KioskPanelBaseXL
    {
        #region Constructors

        public FormEffectsPanelXL(IEffectsPanel controller)
        {
            // Starts with two effects, both on, which setupDefaultEffects creates because no
            // dictionary is passed in.
            _controller = controller;
            _logger = new LoggingHelper("FormEffectsPanel");
            this.InitializeComponent();
            ApplyToBook.Visible = _showApplyToPageBook;
            ApplyToPage.Visible = _showApplyToPageBook;
            // Pins the panel to the right edge of the primary screen, replacing the location set
            // in InitializeComponent.
            this.Location = new Point(Screen.PrimaryScreen.Bounds.Width - this.Width, 81);
            this.setupDefaultEffects();
            this.setupSmoothScroller();
            this.setTitle = "EditPanel.Effects";
        }

        public FormEffectsPanelXL(IEffectsPanel controller, Dictionary<string, bool> effects)
        {
            _controller = controller;
            // The caller's dictionary is kept by reference, so toggles in this panel change the
            // caller's values as well.
            _effects = effects;
            _logger = new LoggingHelper("FormEffectsPanel");
            this.InitializeComponent();
            ApplyToBook.Visible = _showApplyToPageBook;
            ApplyToPage.Visible = _showApplyToPageBook;
            this.Location = new Point(Screen.PrimaryScreen.Bounds.Width - this.Width, 81);
            this.setupEffects();
            this.setupSmoothScroller();
            this.setTitle = "EditPanel.Effects";
        }

        #endregion Constructors

        #region Fields

        private IEffectsPanel _controller;
        private Dictionary<string, bool> _effects;
        /// <summary>
        /// One ArrayList per effect row, indexed in the order the Effects keys are enumerated.
        /// </summary>
        private ArrayList[] _effectControls;
        private System.ComponentModel.IContainer components = null;
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        protected ImageButtonWithLabel ApplyToPage;
        protected ImageButtonWithLabel ApplyToBook;
        private Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox smoothScrollBox1;
        /// <summary>
        /// Defaults to true, so both scope buttons are visible unless showApplyToPageBook is set to
        /// false.
        /// </summary>
        private bool _showApplyToPageBook = true;

        #endregion Fields

        #region Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Methods

        #region Properties

        public Dictionary<string, bool> Effects
        {
            get { return _effects; }
            set { _effects = value; }
        }

        public ArrayList[] EffectControls
        {
            get { return _effectControls; }
            set { _effectControls = value; }
        }

        /// <summary>
        /// Each row's first control must be the toggle button, since it is cast to
        /// ImageToggleButton, and its Tag must be a key in Effects or the lookup throws. Every row
        /// is reapplied through the controller, and then the scope buttons are synced.
        /// </summary>
        public void UpdateButtons()
        {
            // Update the effects to whats in the _effects table
            for (int rownum = 0; rownum < smoothScrollBox1.NumberOfRows; ++rownum)
            {
                List<Control> controlList = smoothScrollBox1.GetControlsInRow(rownum);
                ImageToggleButton effectButton = (ImageToggleButton)controlList[0];
                effectButton.Checked = Effects[controlList[0].Tag.ToString()];
                _controller.ApplyEffects(controlList[0].Text.ToString());
            }
            ShowHideButtons();
        }

        /// <summary>
        /// Write-only; it stores the flag and shows or hides both scope buttons at once.
        /// </summary>
        public bool showApplyToPageBook
        {
            set
            {
                _showApplyToPageBook = value;
                this.ApplyToBook.Visible = _showApplyToPageBook;
                this.ApplyToPage.Visible = _showApplyToPageBook;
            }
        }

        #endregion Properties

        /// <summary>
        /// Handles setting up the controls in the smooth scroll box.
        /// </summary>
        private void setupSmoothScroller()
        {
            try
            {
                // Add rows
                for (int i = 0; i < Effects.Count; i++)
                {
                    // Each ArrayList becomes one row, so Effects.Count must not exceed the length
                    // of EffectControls.
                    smoothScrollBox1.AddControls(EffectControls[i], 10000000);
                }

                // More than four rows turns on the scroll bar. With the two default effects, for
                // example, the list does not scroll.
                if (Effects.Count > 4)
                {
                    smoothScrollBox1.ScrollBarAppearance = ScrollBarType.ScrollBox;
                }
                else
                {
                    smoothScrollBox1.ScrollBarAppearance = ScrollBarType.NoScrolling;
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the panel can still open with only some
                // rows added.
                _logger.LogErr("FormEffectsPanel: Error adding controls to the Smooth Scroller", ex);
            }
        }

        /// <summary>
        /// Sets up the default list of effects
        /// </summary>
        private void setupDefaultEffects()
        {
            _effects = new Dictionary<string, bool>();
            _effects.Add("Effect.DropShadow", true);
            _effects.Add("Effect.Border", true);
            // A new panel always starts with page scope selected and book scope cleared.
            _controller.ApplyToPage = true;
            _controller.ApplyToBook = false;

            try
            {
                _effectControls = new ArrayList[_effects.Count];
                ImageToggleButton effectButton;
                TransparentLabel effectLabel;
                ArrayList list;
                int row = 0;
                foreach (string i in this.Effects.Keys)
                {
                    list = new ArrayList();
                    effectLabel = new TransparentLabel();
                    effectButton = new ImageToggleButton();

                    // The label gets its text from the effect key, while the button uses the
                    // shared checkbox key for its images.
                    effectLabel.DatabaseKey = i;
                    effectLabel.Size = new System.Drawing.Size(142, 50);
                    effectLabel.TextAlign = ContentAlignment.MiddleLeft;

                    effectButton.DatabaseKey = "Common.CheckboxSetup";
                    effectButton.Size = new System.Drawing.Size(55, 55);
                    // Text and Tag both hold the effect key. The click handler reads Text and
                    // UpdateButtons reads Tag to find the dictionary entry.
                    effectButton.Text = i;
                    effectButton.Name = i;
                    effectButton.Checked = _effects[i];
                    effectButton.Tag = i;
                    // The button goes in before the label, which puts the button first in the row.
                    list.Add(effectButton);
                    list.Add(effectLabel);
                    _effectControls[row] = list;
                    row++;
                }

            }
            catch (Exception ex)
            {
                _logger.LogErr("FormEffectsPanel: Error setting up effects!!! ", ex);
            }
        }

        /// <summary>
        /// Sets up the controls for the current list of effects
        /// </summary>
        private void setupEffects()
        {
            // Like the default setup, this resets the controller to page scope, whatever the
            // passed-in dictionary holds.
            _controller.ApplyToPage = true;
            _controller.ApplyToBook = false;

            try
            {
                _effectControls = new ArrayList[_effects.Count];
                ImageToggleButton effectButton;
                TransparentLabel effectLabel;
                ArrayList list;
                int row = 0;
                foreach (string i in this.Effects.Keys)
                {
                    list = new ArrayList();
                    effectLabel = new TransparentLabel();
                    effectButton = new ImageToggleButton();

                    effectLabel.DatabaseKey = i;
                    effectLabel.Size = new System.Drawing.Size(125, 100);
                    effectLabel.TextAlign = ContentAlignment.MiddleLeft;
                    effectLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MediumPlus;

                    effectButton.DatabaseKey = "Common.CheckBox";
                    effectButton.Size = new System.Drawing.Size(100, 100);
                    effectButton.Text = i;
                    effectButton.Checked = _effects[i];
                    effectButton.Tag = i;

                    // In this layout the label comes first in the row and the button second.
                    list.Add(effectLabel);
                    list.Add(effectButton);
                    _effectControls[row] = list;
                    row++;
                }

            }
            catch (Exception ex)
            {
                _logger.LogErr("FormEffectsPanel: Error setting up effects!!! ", ex);
            }
        }

        /// <summary>
        /// Copies the controller's scope flags onto the buttons' Checked state and leaves their
        /// visibility alone.
        /// </summary>
        private void ShowHideButtons()
        {
            this.ApplyToBook.Checked = _controller.ApplyToBook;
            this.ApplyToPage.Checked = _controller.ApplyToPage;
        }

        private void ApplyToBook_Click(object sender, EventArgs e)
        {
            // Book and page scope are set as a pair, so exactly one of them is true after the
            // click.
            _controller.ApplyToBook = true;
            _controller.ApplyToPage = false;
            ShowHideButtons();
            // Only the book button triggers ApplyEffects. The page button changes the scope flags
            // and stops there.
            _controller.ApplyEffects("ApplyToBook");
        }

        private void ApplyToPage_Click(object sender, EventArgs e)
        {
            _controller.ApplyToBook = false;
            _controller.ApplyToPage = true;
            ShowHideButtons();
        }

        /// <summary>
        /// Each SetChildIndex(…, 0) moves a control to the front, so ApplyToBook ends up frontmost
        /// and the scroll box backmost.
        /// </summary>
        private void InitializeComponent()
        {
            this.smoothScrollBox1 = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.ApplyToPage = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.ApplyToBook = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // smoothScrollBox1
            // 
            this.smoothScrollBox1.AllowDeselection = true;
            this.smoothScrollBox1.AllowScrollWrap = true;
            this.smoothScrollBox1.AllowSlideScrolling = false;
            this.smoothScrollBox1.BackgroundImageKey = "FontSelectionDialog.ScrollerBackground";
            this.smoothScrollBox1.BorderAroundScrollList = 0;
            this.smoothScrollBox1.BorderBetweenControls = 10;
            this.smoothScrollBox1.BorderBetweenRows = 84;
            this.smoothScrollBox1.BorderSize = 0;
            this.smoothScrollBox1.DownButtonImageKey = "Common.ScrollArrowDown";
            this.smoothScrollBox1.EnhanceSlideScrollingControl = 0;
            this.smoothScrollBox1.HideScrollBar = false;
            this.smoothScrollBox1.HorizontalBuffer = 10;
            this.smoothScrollBox1.ImageKeyBackground = "FontSelectionDialog.ScrollerBackground";
            this.smoothScrollBox1.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            this.smoothScrollBox1.ImageKeyDownButton = "Common.ScrollArrowDown";
            this.smoothScrollBox1.ImageKeyScrollBar = "FormSelectInputsByGroup.VerticalScrollBar2";
            this.smoothScrollBox1.ImageKeyScrollKnob = "FormBorderComposition.VertTrackKnob";
            this.smoothScrollBox1.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.smoothScrollBox1.ImageKeyUpButton = "Common.ScrollArrowUp";
            this.smoothScrollBox1.LeftMargin = 0;
            this.smoothScrollBox1.Location = new System.Drawing.Point(72, 182);
            this.smoothScrollBox1.Name = "smoothScrollBox1";
            this.smoothScrollBox1.NumberOfSelectedRow = -1;
            this.smoothScrollBox1.PauseLayoutRedrawing = false;
            this.smoothScrollBox1.PauseUpdating = false;
            this.smoothScrollBox1.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.ScrollBox;
            this.smoothScrollBox1.ScrollBarImageKey = "FormSelectInputsByGroup.VerticalScrollBar2";
            this.smoothScrollBox1.ScrollingAmount = 1;
            this.smoothScrollBox1.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.ScrollBox;
            this.smoothScrollBox1.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this.smoothScrollBox1.ScrollingSpeed = 0;
            this.smoothScrollBox1.ScrollingSteps = 5;
            this.smoothScrollBox1.ScrollKnobImageKey = "FormBorderComposition.VertTrackKnob";
            this.smoothScrollBox1.SelectedRow = -1;
            this.smoothScrollBox1.SelectionAlwaysVisible = false;
            this.smoothScrollBox1.ShowSelectedRow = false;
            this.smoothScrollBox1.Size = new System.Drawing.Size(289, 565);
            this.smoothScrollBox1.TabIndex = 85;
            this.smoothScrollBox1.TopMargin = 0;
            this.smoothScrollBox1.TopRowAlwaysSelected = false;
            this.smoothScrollBox1.UpButtonImageKey = "Common.ScrollArrowUp";
            this.smoothScrollBox1.UseDeselection = true;
            this.smoothScrollBox1.UseDividers = false;
            this.smoothScrollBox1.UseScrollWrap = true;
            this.smoothScrollBox1.UseSelectedRow = false;
            this.smoothScrollBox1.UseSelectionAlwaysVisible = false;
            this.smoothScrollBox1.UseSlideScrolling = false;
            this.smoothScrollBox1.UseSnapToGrid = true;
            this.smoothScrollBox1.UseTopRowAlwaysSelected = false;
            this.smoothScrollBox1.UseVerticalDivider = false;
            this.smoothScrollBox1.VerticalBuffer = 84;
            this.smoothScrollBox1.VerticalDividerImageKey = "FormOrderSettings.ScrollboxLine";
            this.smoothScrollBox1.ClickEvent += new Velneto.RetailPlatform.Gui.WinForm.ClickEventHandler(this.smoothScrollBox1_ClickEvent);
            // 
            // ApplyToPage
            // 
            this.ApplyToPage.ButtonClickTogglesHighlight = true;
            this.ApplyToPage.ButtonSize = new System.Drawing.Size(65, 65);
            this.ApplyToPage.Checked = false;
            this.ApplyToPage.DatabaseKey = "Common.Radio";
            this.ApplyToPage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.ApplyToPage.Hilighted = false;
            this.ApplyToPage.IdentifierForControl = null;
            this.ApplyToPage.Location = new System.Drawing.Point(42, 793);
            this.ApplyToPage.Name = "ApplyToPage";
            this.ApplyToPage.SecureLogging = false;
            this.ApplyToPage.Size = new System.Drawing.Size(352, 65);
            this.ApplyToPage.StaticContentControl = true;
            this.ApplyToPage.TabIndex = 86;
            this.ApplyToPage.Text = "ApplyToPage";
            this.ApplyToPage.TextAlignLocked = false;
            this.ApplyToPage.TextColorKey = null;
            this.ApplyToPage.TextDatabaseKey = "EditPanel.ApplyToPage";
            this.ApplyToPage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.ApplyToPage.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ApplyToPage.TextMargin = 0;
            this.ApplyToPage.TextOpacity = 255;
            this.ApplyToPage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ApplyToPage.TextUseParentText = false;
            this.ApplyToPage.Trimming = System.Drawing.StringTrimming.Word;
            this.ApplyToPage.UseVisualStyleBackColor = true;
            this.ApplyToPage.Click += new System.EventHandler(this.ApplyToPage_Click);
            // 
            // ApplyToBook
            // 
            this.ApplyToBook.ButtonClickTogglesHighlight = true;
            this.ApplyToBook.ButtonSize = new System.Drawing.Size(65, 65);
            this.ApplyToBook.Checked = false;
            this.ApplyToBook.DatabaseKey = "Common.Radio";
            this.ApplyToBook.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.ApplyToBook.Hilighted = false;
            this.ApplyToBook.IdentifierForControl = null;
            this.ApplyToBook.Location = new System.Drawing.Point(42, 882);
            this.ApplyToBook.Name = "ApplyToBook";
            this.ApplyToBook.SecureLogging = false;
            this.ApplyToBook.Size = new System.Drawing.Size(352, 65);
            this.ApplyToBook.StaticContentControl = true;
            this.ApplyToBook.TabIndex = 87;
            this.ApplyToBook.Text = "ApplyToBook";
            this.ApplyToBook.TextAlignLocked = false;
            this.ApplyToBook.TextColorKey = null;
            this.ApplyToBook.TextDatabaseKey = "EditPanel.ApplyToBook";
            this.ApplyToBook.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.ApplyToBook.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ApplyToBook.TextMargin = 0;
            this.ApplyToBook.TextOpacity = 255;
            this.ApplyToBook.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ApplyToBook.TextUseParentText = false;
            this.ApplyToBook.Trimming = System.Drawing.StringTrimming.Word;
            this.ApplyToBook.UseVisualStyleBackColor = true;
            this.ApplyToBook.Click += new System.EventHandler(this.ApplyToBook_Click);
            // 
            // FormEffectsPanelXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(438, 981);
            this.ControlBox = false;
            this.Controls.Add(this.ApplyToBook);
            this.Controls.Add(this.ApplyToPage);
            this.Controls.Add(this.smoothScrollBox1);
            this.Location = new System.Drawing.Point(704, 79);
            this.Name = "FormEffectsPanelXL";
            this.Text = "FormEffectsPanelXL";
            this.TopMost = true;
            this.Controls.SetChildIndex(this.smoothScrollBox1, 0);
            this.Controls.SetChildIndex(this.ApplyToPage, 0);
            this.Controls.SetChildIndex(this.ApplyToBook, 0);
            this.ResumeLayout(false);

        }

        private void smoothScrollBox1_ClickEvent(int rownum)
        {
            try
            {
                // rownum comes from the scroller's click event and is used to fetch that row's
                // controls.
                List<Control> controlList = smoothScrollBox1.GetControlsInRow(rownum);
                ImageToggleButton effectButton = (ImageToggleButton)controlList[0];
                // Copies the button's current Checked state into Effects under the key held in its
                // Text, so the dictionary always matches the last click.
                if (effectButton.Checked)
                {
                    Effects[controlList[0].Text.ToString()] = true;
                }
                else
                {
                    Effects[controlList[0].Text.ToString()] = false;
                }
                // The controller receives the effect key, not the on or off value, and reads the
                // new state from its own shared state.
                _controller.ApplyEffects(controlList[0].Text.ToString());
            }
            catch (Exception ex)
            {
                // A failure here is logged and swallowed, so a bad row leaves Effects unchanged
                // and the click has no effect.
                _logger.LogErr("FormEffectsPanel: Error clicking and setting the effect on/off", ex);
            }
        }

        public override void okButton_Click(object sender, EventArgs e)
        {
            // The panel is hidden rather than disposed, so it keeps its rows and Effects and can
            // be shown again.
            _controller.EffectsPanelClosed = true;
            this.Visible = false;
        }
    }
}
