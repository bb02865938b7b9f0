/*
 * A color picker panel that lays out color swatches four per row inside a SmoothScrollBox and
 * writes the picked color back to an ITextEditPanel controller. Each constructor fills the colors
 * list with sixteen RGB rows; the widest one also appends the caller's colors that are not already
 * listed. It then finds the index matching the controller's current color and lets the scroller
 * build its rows. The scroller calls back into GetControl for each slot, which creates one
 * PictureBox per color, raises the border of the selected one and records it in
 * _colorPictureBoxes. A swatch click moves the raised border, sets the controller's color and asks
 * it to re-render, while UpdateButtons re-syncs the border from the controller's color. The
 * rendering callbacks return fixed values and supply no images.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Velneto.PM.Views.ImageEdit;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.Common;
using IRenderable = Velneto.RetailPlatform.Input.IRenderable;
using Velneto.RetailPlatform.Media ;

namespace Velneto.PM.Views.ImageEdit
{
    public class ColorSelectionPanel2XL : ColorSelectionPanelXL, IProvideScrollingControls, IProvideIRenderables3, IProvideIRenderables2, IProvideIRenderables
    {
        /// <summary>
        /// Each entry holds R, G and B values that are passed to Color.FromArgb in that order; an
        /// entry's position in the list is the controlnum, Name suffix and Tag of its swatch.
        /// </summary>
        List<Int32[]> colors = new List<Int32[]>();
        private const int MaxNumColorsCustom = 17;
        protected const int MaxNumColors = 16;

        private ImageButton customColorBtn;
        protected TransparentLabel customColorLbl;
        private ImageBox horzLineBottom;
        protected TransparentLabel customColorTitle;
        /// <summary>
        /// Decides whether the custom color button, label, title and divider line are shown; the
        /// first constructor never sets it and hides them all.
        /// </summary>
        private bool _customColorEnabled;
        private SmoothScrollBox smoothScroll;
        private System.ComponentModel.IContainer components;
        protected LoggingHelper _logger;
        /// <summary>
        /// Holds only real swatches, in the order GetControl created them; filler slots past the
        /// end of the palette are not added.
        /// </summary>
        protected List<PictureBox> _colorPictureBoxes;
        protected int _numberOfColors;
        /// <summary>
        /// Index into colors of the swatch that GetControl draws raised; it is 0 on a new instance
        /// until FindSelectedColor finds a match.
        /// </summary>
        protected int _selectedColor;
        /// <summary>
        /// The swatch currently drawn with the Fixed3D border; pictureBox_Click and UpdateButtons
        /// read it before replacing it, so it must already be set by GetControl.
        /// </summary>
        protected PictureBox _selectedPictureBox;
        protected PictureBox pictureBox2;
        protected PictureBox pictureBox3;
        protected PictureBox pictureBox4;
        protected PictureBox pictureBox5;
        protected PictureBox pictureBox6;
        protected PictureBox pictureBox7;
        protected PictureBox pictureBox8;
        protected PictureBox pictureBox9;
        protected PictureBox pictureBox10;
        protected PictureBox pictureBox11;
        protected PictureBox pictureBox12;
        protected PictureBox pictureBox13;
        protected PictureBox pictureBox14;
        protected PictureBox pictureBox15;
        protected PictureBox pictureBox1;
        protected TransparentLabel colorSelectionDialogLabel;
        protected PictureBox pictureBox16;
        protected ITextEditPanel _textPanelController;
        protected string _caption;
        protected bool _slidingPanels;

        /// <summary>
        /// Does not call InitializeComponent or SetupForm, so after this constructor no child
        /// controls exist and the palette is empty.
        /// </summary>
        public ColorSelectionPanel2XL()
        {

        }

        /// <summary>
        /// The order of steps matters: _colorPictureBoxes must exist before FindSelectedColor,
        /// which does nothing while it is null, and before SetupSmoothScroller, whose GetControl
        /// calls append to it.
        /// </summary>
        public ColorSelectionPanel2XL(ITextEditPanel textPanelController, string caption, bool slidingPanels)
        {
            InitializeComponent();
            // SetupForm runs after InitializeComponent so its Location, based on Width, uses the
            // 438-wide client size and replaces the (0,0) set there.
            SetupForm();
            this._caption = caption;
            this._logger = new LoggingHelper("ColorSelectionPanel2XL");
            this._textPanelController = textPanelController;
            colors.Clear();
            colors.Add(new[] { 255, 255, 255 });
            colors.Add(new[] { 0, 0, 0 });
            colors.Add(new[] { 80, 87, 88 });
            colors.Add(new[] { 255, 0, 0 });
            colors.Add(new[] { 140, 26, 54 });
            colors.Add(new[] { 0, 0, 250 });
            colors.Add(new[] { 57, 156, 255 });
            colors.Add(new[] { 0, 41, 103 });
            colors.Add(new[] { 255, 255, 0 });
            colors.Add(new[] { 96, 0, 191 });
            colors.Add(new[] { 255, 128, 0 });
            colors.Add(new[] { 0, 150, 0 });
            colors.Add(new[] { 0, 80, 57 });
            colors.Add(new[] { 133, 64, 43 });
            colors.Add(new[] { 220, 163, 100 });
            colors.Add(new[] { 255, 149, 200 });
            this._slidingPanels = slidingPanels;
            this._colorPictureBoxes = new List<PictureBox>();
            // This constructor hides the custom color widgets whatever SetupForm set.
            customColorLbl.Visible = false;
            customColorBtn.Visible = false;
            customColorTitle.Visible = false;
            horzLineBottom.Visible = false;

            // Must run before SetupSmoothScroller because GetControl compares each controlnum with
            // _selectedColor to decide which swatch starts raised.
            FindSelectedColor();
            SetupSmoothScroller();
            smoothScroll.Visible = true;
            // For the default 16 colors SetupSmoothScroller asks for 4 rows, so more than 6 rows
            // needs over 24 colors, which only the constructor taking extra colors can reach.
            if (smoothScroll.NumberOfRows > 6)
            {
                smoothScroll.ScrollingAppearance = ScrollBarType.PreferredSize;
            }
            else
            {
                smoothScroll.ScrollingAppearance = ScrollBarType.None;
            }
            // Runs after the scroller has created the swatches, so the box matching the
            // controller's color gets the raised border.
            UpdateButtons();
            base.setTitle = "Edit.ColorLabel";
        }

        /// <summary>
        /// Scans every palette row and keeps the last index whose RGB equals the controller's
        /// CurrentColor. With no match _selectedColor keeps its earlier value, so on a new instance
        /// swatch 0 is raised. Any exception, for example from a null controller, is logged and
        /// swallowed.
        /// </summary>
        private void FindSelectedColor()
        {
            Int32 index = 0;
            try
            {
                if (colors != null && _colorPictureBoxes != null)
                {
                    foreach (Int32[] color in colors)
                    {
                        if (index < colors.Count)
                        {
                            if (_textPanelController.CurrentColor.Equals(Color.FromArgb(color[0], color[1], color[2])))
                            {
                                _selectedColor = index;   
                            }
                        }
                        index++;
                    }
                }
            }
            catch (Exception e)
            {
                this._logger.LogErr("Error setting the selected color {0}", e.ToString());
            }
        }

        /// <summary>
        /// Same sequence as the three-argument constructor, except that the custom color widgets
        /// are shown or hidden by customColorEnabled and the logger gets a different name.
        /// </summary>
        public ColorSelectionPanel2XL(ITextEditPanel textPanelController, string caption, bool slidingPanels, bool customColorEnabled)
        {
            InitializeComponent();
            SetupForm();
            this._caption = caption;
            this._logger = new LoggingHelper("ColorSelectionPanel");
            this._textPanelController = textPanelController;
            this._customColorEnabled = customColorEnabled;
            // No Clear is needed here because the field initializer leaves the list empty at this
            // point, so the palette again ends with exactly 16 rows.
            colors.Add(new[] { 255, 255, 255 });
            colors.Add(new[] { 0, 0, 0 });
            colors.Add(new[] { 80, 87, 88 });
            colors.Add(new[] { 255, 0, 0 });
            colors.Add(new[] { 140, 26, 54 });
            colors.Add(new[] { 0, 0, 250 });
            colors.Add(new[] { 57, 156, 255 });
            colors.Add(new[] { 0, 41, 103 });
            colors.Add(new[] { 255, 255, 0 });
            colors.Add(new[] { 96, 0, 191 });
            colors.Add(new[] { 255, 128, 0 });
            colors.Add(new[] { 0, 150, 0 });
            colors.Add(new[] { 0, 80, 57 });
            colors.Add(new[] { 133, 64, 43 });
            colors.Add(new[] { 220, 163, 100 });
            colors.Add(new[] { 255, 149, 200 });
            this._colorPictureBoxes = new List<PictureBox>();
            this._slidingPanels = slidingPanels;
            this.customColorLbl.Visible = this._customColorEnabled;
            this.customColorBtn.Visible = this._customColorEnabled;
            this.customColorTitle.Visible = this._customColorEnabled;
            this.horzLineBottom.Visible = this._customColorEnabled;
            

            FindSelectedColor();
            SetupSmoothScroller();
            smoothScroll.Visible = true;
            if (smoothScroll.NumberOfRows > 6)
            {
                smoothScroll.ScrollingAppearance = ScrollBarType.PreferredSize;
            }
            else
            {
                smoothScroll.ScrollingAppearance = ScrollBarType.None;
            }
            UpdateButtons();
            base.setTitle = "Edit.ColorLabel";
        }

        /// <summary>
        /// Appends the caller's colors after the sixteen defaults and before selection and scroller
        /// setup, so they become swatches 16 onward and can be matched as the selected color.
        /// </summary>
        public ColorSelectionPanel2XL(ITextEditPanel textPanelController, List<Color> newColors, string caption, bool slidingPanels,
            bool customColorEnabled)
        {
            InitializeComponent();
            SetupForm();
            this._caption = caption;
            this._logger = new LoggingHelper("ColorSelectionPanel");
            this._textPanelController = textPanelController;
            this._customColorEnabled = customColorEnabled;
            colors.Clear();
            colors.Add(new[] { 255, 255, 255 });
            colors.Add(new[] { 0, 0, 0 });
            colors.Add(new[] { 80, 87, 88 });
            colors.Add(new[] { 255, 0, 0 });
            colors.Add(new[] { 140, 26, 54 });
            colors.Add(new[] { 0, 0, 250 });
            colors.Add(new[] { 57, 156, 255 });
            colors.Add(new[] { 0, 41, 103 });
            colors.Add(new[] { 255, 255, 0 });
            colors.Add(new[] { 96, 0, 191 });
            colors.Add(new[] { 255, 128, 0 });
            colors.Add(new[] { 0, 150, 0 });
            colors.Add(new[] { 0, 80, 57 });
            colors.Add(new[] { 133, 64, 43 });
            colors.Add(new[] { 220, 163, 100 });
            colors.Add(new[] { 255, 149, 200 });
            this._colorPictureBoxes = new List<PictureBox>();
            this._slidingPanels = slidingPanels;
            this.customColorLbl.Visible = this._customColorEnabled;
            this.customColorBtn.Visible = this._customColorEnabled;
            this.customColorTitle.Visible = this._customColorEnabled;
            this.horzLineBottom.Visible = this._customColorEnabled;
            AddNewColors(newColors);
            FindSelectedColor();
            SetupSmoothScroller();
            smoothScroll.Visible = true;
            if (smoothScroll.NumberOfRows > 6)
            {
                smoothScroll.ScrollingAppearance = ScrollBarType.PreferredSize;
            }
            else
            {
                smoothScroll.ScrollingAppearance = ScrollBarType.None;
            }
            UpdateButtons();
            base.setTitle = "Edit.ColorLabel";
        }


        /// <summary>
        /// Appends each RGB of newColors unless a row with the same R, G and B already exists; the
        /// flag stays true only when no row matches, and alpha is ignored. Example: with the
        /// defaults, passing (255,0,0) and then (1,2,3) skips the first, which equals row 3, and
        /// adds the second as row 16. A repeat inside newColors is also skipped, because the scan
        /// sees rows added earlier in the loop. A null list throws from the foreach.
        /// </summary>
        private void AddNewColors(List<Color> newColors)
        {
            foreach (Color newColor in newColors)
            {
                bool foundColor = true;
                foreach (Int32[] colorRow in colors)
                {
                    if (colorRow[0].Equals((Int32)newColor.R) && colorRow[1].Equals((Int32)newColor.G) && colorRow[2].Equals((Int32)newColor.B))
                    {
                        foundColor = false;
                    }
                }
                if (foundColor)
                {
                    colors.Add(new Int32[] { newColor.R, newColor.G, newColor.B });
                }
            }
        }


        /// <summary>
        /// Used to setup the test Scroller.
        /// </summary>
        private void SetupSmoothScroller()
        {
            // First remove anything left over in the widget.
            try
            {
                // Clears rows left from any earlier setup before new ones are added.
                smoothScroll.RemoveAllRows(true);

                Int32 noOfRows;
                // Ceiling division by four swatches per row. For 16 colors this gives 16 / 4 = 4
                // rows, and for 18 colors it gives 18 / 4 + 1 = 5 rows, which is 20 slots with two
                // blank fillers.
                if (colors.Count % 4 == 0)
                {
                    noOfRows = colors.Count / 4;
                }
                else
                {
                    noOfRows = (colors.Count / 4) + 1;
                }
                // GetControl(0) is called here directly, so swatch 0 is built and recorded in
                // _colorPictureBoxes before the scroller asks for the rest. This panel is passed
                // as both callback providers.
                smoothScroll.AddPsuedoControls(0, noOfRows, 4, GetControl(0), this, this);
            
            }

            catch (Exception e)
            {

                // On failure the error is logged and the panel is left without swatches.
                this._logger.LogErr("Problem setting up the form's smooth scroller.", e);
            }
        }

        /// <summary>
        /// Hides the panel instead of closing it and tells the controller which panel finished by
        /// its Name, which SetupForm sets to "ColorSelectionPanel2XL".
        /// </summary>
        public override void okButton_Click(Object sender, EventArgs e)
        {
            this.Visible = false;
            _textPanelController.editPanelClosedNamed(this.Name.ToString());
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the custom color button, label, title and divider line, with the button hidden;
        /// the constructors decide afterwards whether all four are visible.
        /// </summary>
        private void SetupForm()
        {
            this.customColorBtn = new ImageButton();
            this.customColorLbl = new TransparentLabel();
            this.horzLineBottom = new ImageBox();
            this.customColorTitle = new TransparentLabel();
            this.SuspendLayout();
            // 
            // customColorBtn
            // 
            this.customColorBtn.DatabaseKey = "Edit.SelectTextColor";
            this.customColorBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PopupKeyboard;
            this.customColorBtn.Hilighted = false;
            this.customColorBtn.IdentifierForControl = null;
            this.customColorBtn.Location = new System.Drawing.Point(193, 534);
            this.customColorBtn.Name = "customColorBtn";
            this.customColorBtn.Size = new System.Drawing.Size(79, 79);
            this.customColorBtn.StaticContentControl = true;
            this.customColorBtn.TabIndex = 86;
            this.customColorBtn.Tag = "customColor";
            this.customColorBtn.Text = "imageButton1";
            this.customColorBtn.TextAlignLocked = false;
            this.customColorBtn.TextColorKey = null;
            this.customColorBtn.TextDatabaseKey = null;
            this.customColorBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PopupKeyboard;
            this.customColorBtn.TextMargin = 0;
            this.customColorBtn.TextOpacity = 255;
            this.customColorBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customColorBtn.TextUseParentText = false;
            this.customColorBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.customColorBtn.UseVisualStyleBackColor = true;
            this.customColorBtn.Visible = false;
            // Clicking the custom color button forwards its Tag, "customColor", to the controller
            // through customColorBtn_click.
            this.customColorBtn.Click += new System.EventHandler(this.customColorBtn_click);
            // 
            // customColorLbl
            // 
            this.customColorLbl.DatabaseKey = "Edit.ColorLabel";
            this.customColorLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.customColorLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.customColorLbl.ForeColor = System.Drawing.Color.White;
            this.customColorLbl.IdentifierForControl = null;
            this.customColorLbl.Location = new System.Drawing.Point(181, 616);
            this.customColorLbl.Name = "customColorLbl";
            this.customColorLbl.Size = new System.Drawing.Size(103, 58);
            this.customColorLbl.StaticContentControl = true;
            this.customColorLbl.TabIndex = 87;
            this.customColorLbl.Text = "label";
            this.customColorLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.customColorLbl.TextAlignLocked = false;
            this.customColorLbl.TextColorKey = null;
            this.customColorLbl.TextDatabaseKey = "Edit.ColorLabel";
            this.customColorLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.customColorLbl.TextMargin = 0;
            this.customColorLbl.TextOpacity = 255;
            this.customColorLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customColorLbl.TextUseParentText = true;
            this.customColorLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // horzLineBottom
            // 
            this.horzLineBottom.DatabaseKey = "Common.HorizontalLine";
            this.horzLineBottom.Location = new System.Drawing.Point(14, 475);
            this.horzLineBottom.Name = "horzLineBottom";
            this.horzLineBottom.Size = new System.Drawing.Size(300, 3);
            this.horzLineBottom.TabIndex = 88;
            // 
            // customColorTitle
            // 
            this.customColorTitle.DatabaseKey = "Custom Color";
            this.customColorTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.customColorTitle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.customColorTitle.ForeColor = System.Drawing.Color.White;
            this.customColorTitle.IdentifierForControl = null;
            this.customColorTitle.Location = new System.Drawing.Point(31, 499);
            this.customColorTitle.Name = "customColorTitle";
            this.customColorTitle.Size = new System.Drawing.Size(265, 33);
            this.customColorTitle.StaticContentControl = true;
            this.customColorTitle.TabIndex = 89;
            this.customColorTitle.Text = "label";
            this.customColorTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.customColorTitle.TextAlignLocked = false;
            this.customColorTitle.TextColorKey = null;
            this.customColorTitle.TextDatabaseKey = "Custom Color";
            this.customColorTitle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.customColorTitle.TextMargin = 0;
            this.customColorTitle.TextOpacity = 255;
            this.customColorTitle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customColorTitle.TextUseParentText = true;
            this.customColorTitle.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ColorSelectionPanel2XL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ControlBox = false;
            this.Controls.Add(this.customColorTitle);
            this.Controls.Add(this.horzLineBottom);
            this.Controls.Add(this.customColorLbl);
            this.Controls.Add(this.customColorBtn);
            // Aligns the panel's right edge with the primary screen's right edge at y 89; Width
            // here already comes from the 438 client width set in InitializeComponent.
            this.Location = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Width - Width, 89);
            this.Name = "ColorSelectionPanel2XL";
            this.Text = "ColorSelectionPanel2XL";
            // Each SetChildIndex(…, 0) moves a control to the front, so after the four calls
            // customColorTitle is frontmost and all four sit above smoothScroll.
            this.Controls.SetChildIndex(this.customColorBtn, 0);
            this.Controls.SetChildIndex(this.customColorLbl, 0);
            this.Controls.SetChildIndex(this.horzLineBottom, 0);
            this.Controls.SetChildIndex(this.customColorTitle, 0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Wired only to real swatches in GetControl, so the sender is one of the palette
        /// PictureBoxes. The old selection is lowered and the clicked box raised, then its
        /// BackColor becomes the controller's color and RenderImage redraws.
        /// </summary>
        public void pictureBox_Click(Object sender, EventArgs e)
        {
            PictureBox senderBox = sender as PictureBox;

            _selectedPictureBox.BorderStyle = BorderStyle.FixedSingle;
            senderBox.BorderStyle = BorderStyle.Fixed3D;
            _selectedPictureBox = senderBox;
            _textPanelController.CurrentColor = _selectedPictureBox.BackColor;
            _textPanelController.RenderImage();
        }

        /// <summary>
        /// The Tag set in SetupForm is "customColor", so the controller always receives that string
        /// from this button.
        /// </summary>
        private void customColorBtn_click(Object sender, EventArgs e)
        {
            _textPanelController.anybuttonclicked(((ImageButton)sender).Tag.ToString());
        }

        /// <summary>
        /// Moves the raised border to every recorded swatch whose BackColor equals the controller's
        /// CurrentColor, so if several match, the last one ends up selected. When nothing matches,
        /// the current selection is left as it is.
        /// </summary>
        public void UpdateButtons()
        {
            if (_colorPictureBoxes != null)
            {
                for (int i = 0; i < _colorPictureBoxes.Count; i++)
                {
                    if (_colorPictureBoxes[i] != null  && _colorPictureBoxes[i].BackColor == _textPanelController.CurrentColor)
                    {
                        _selectedPictureBox.BorderStyle = BorderStyle.FixedSingle;
                        _colorPictureBoxes[i].BorderStyle = BorderStyle.Fixed3D;
                        _selectedPictureBox = _colorPictureBoxes[i];
                    }
                }
            }
        }
        /// <summary>
        /// Builds an opaque Color from each row and returns true on the first row equal to
        /// newColor. For example, Color.FromArgb(255, 0, 0) returns true because it matches row 3.
        /// </summary>
        public bool ContainsColor(Color  newColor)
        {
            foreach (Int32[] color in colors)
            {
                if (Color.FromArgb(color[0], color[1], color[2]) == newColor)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the 438×981 client size and places the 358×791 scroller at (40,155). SetupForm runs
        /// after this and overrides Location, then pushes its own controls in front of the
        /// scroller.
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
            this.smoothScroll.ImageKeyScrollBar = "TrackBarCen.VerticalBackground";
            this.smoothScroll.ImageKeyScrollKnob = "TrackBarCen.VerticalKnob";
            this.smoothScroll.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.smoothScroll.ImageKeyUpButton = "Common.ScrollArrowUp";
            this.smoothScroll.LeftMargin = 0;
            this.smoothScroll.Location = new System.Drawing.Point(40, 155);
            this.smoothScroll.Name = "smoothScroll";
            this.smoothScroll.NumberOfSelectedRow = -1;
            this.smoothScroll.PauseLayoutRedrawing = false;
            this.smoothScroll.PauseUpdating = false;
            this.smoothScroll.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.PreferredSize;
            this.smoothScroll.ScrollBarImageKey = "TrackBarCen.VerticalBackground";
            this.smoothScroll.ScrollingAmount = 1;
            this.smoothScroll.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.PreferredSize;
            this.smoothScroll.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this.smoothScroll.ScrollingSpeed = 0;
            this.smoothScroll.ScrollingSteps = 1;
            this.smoothScroll.ScrollKnobImageKey = "TrackBarCen.VerticalKnob";
            this.smoothScroll.SelectedRow = -1;
            this.smoothScroll.SelectionAlwaysVisible = true;
            this.smoothScroll.ShowSelectedRow = false;
            this.smoothScroll.Size = new System.Drawing.Size(358, 791);
            this.smoothScroll.TabIndex = 84;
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
            // 
            // ColorSelectionPanel2XL
            // 
            this.ClientSize = new System.Drawing.Size(438, 981);
            this.Controls.Add(this.smoothScroll);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "ColorSelectionPanel2XL";
            this.Controls.SetChildIndex(this.smoothScroll, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region IProvideScrollingControls Members

        /// <summary>
        /// This is the method in IProvideScrollingControls where we can do cleanup when a control is
        /// about to dispose itself.
        /// </summary>
        /// <param name="control"></param>
        public void DoneWithControl(Control control, Int32 controlnum)
        {
            // Disposes a control the scroller hands back and ignores null; the box is not removed
            // from _colorPictureBoxes.
            if (control != null)
            {
                control.Dispose();
            }
        }

        /// <summary>
        /// This is the method of IProvideScrollingControls where we will provide our test control
        /// for the widget to work with.
        /// </summary>
        /// <param name="controlnum"></param>
        /// <returns></returns>
        public Control GetControl(Int32 controlnum)
        {
            PictureBox box = new PictureBox();
            // Slots past the end of the palette, such as slots 17 to 19 when 17 colors fill 5
            // rows, get a blank 65×65 box. It has no color, no click handler and is not recorded.
            if (controlnum >= colors.Count)
            {
                box.Size = new System.Drawing.Size(65, 65);
                box.TabStop = false;
                return box;
            }
            // Each swatch draws only its BackColor, taken from the palette row at controlnum.
            box.BackColor = Color.FromArgb(colors[controlnum][0],colors[controlnum][1],colors[controlnum][2]);
            box.BorderStyle = BorderStyle.FixedSingle;
            box.Location = new System.Drawing.Point(96, 150);
            box.Name = "pictureBox" + controlnum;
            box.Size = new System.Drawing.Size(65, 65);
            box.TabIndex = 1;
            box.TabStop = false;
            // Tag carries the palette index so a box can be traced back to its row in colors.
            box.Tag = controlnum;
            box.Text = "pictureBox" + controlnum;
            box.Click += new EventHandler(pictureBox_Click);
            // The swatch at _selectedColor becomes the starting _selectedPictureBox, which
            // pictureBox_Click and UpdateButtons rely on being set.
            if (controlnum == _selectedColor)
            {
                _selectedPictureBox = box;
                box.BorderStyle = BorderStyle.Fixed3D;
            }
            else
            {
                box.BorderStyle = BorderStyle.FixedSingle;
            }
            _colorPictureBoxes.Add(box);
            return box;
        }
        #endregion

        #region IProvideIRenderables Members
        /// <summary>
        /// We don't use this method provided in the IProvideIRenderables interface.  
        /// You could use it to "paint" the control as you see fit.  You should not call
        /// the Indicate.Render methods though!
        /// </summary>
        /// <param name="control"></param>
        /// <param name="controlnum"></param>
        /// <returns></returns>
        public bool RenderImagesByControl(Control control, Int32 controlnum)
        {
            // Returning false leaves the swatches unpainted by this provider, so they show only
            // their BackColor.
            return false;
        }

        #endregion

        #region IProvideIRenderables2 Members
        /// <summary>
        /// This method of IProvideIRenderables2 is called in descending order from 100x100 to 1x1 until
        /// you provide the size.  After you provide the size we ask for the image at that size.  This allows
        /// the caller of the interface to control the renderings of the images depending on the size.
        /// Providing the "best" image for a given size.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="controlnum"></param>
        /// <param name="imagenum"></param>
        /// <returns></returns>
        public ImageSize ImageSize(Control control, Int32 controlnum, Int32 imagenum)
        {
            // Gives the same size for every control and image number, whatever the arguments.
            return Velneto.RetailPlatform.Imaging.Common.ImageSize.R90X75;
        }

        /// <summary>
        /// This is the method of IProvideIRenderables2 where you recieve the image.  The call happens 
        /// when the image is done loading.  The call happens asynchronously from the calling thread, so you
        /// should marshal the control thread before using the control in this method!
        /// </summary>
        /// <param name="img"></param>
        /// <param name="control"></param>
        /// <param name="controlnum"></param>
        /// <param name="imagenum"></param>
        public void ImageReady(System.Drawing.Image img, Control control, Int32 controlnum, Int32 imagenum)
        {
        }

        #endregion

        #region IProvideIRenderables3 Members

        /// <summary>
        /// This is the method of IProvideIRenderables3 where we are given the ability to use the image number
        /// to return a different image (LayeredCompositeBuilder) for each of the images that can be rendered.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="imagenum"></param>
        /// <returns></returns>
        public IRenderable ImageRenderable(Control control, Int32 controlnum, Int32 imagenum)
        {
            // Supplies no renderable for any control or image number.
            return null;
        }

        /// <summary>
        /// This is the method of IProvideIRenderables3 where we are called and given the max dimesion
        /// that will be asked of us.  This allows us to give artwork suited to the max dimesion that 
        /// will be requested, allowing us to give faster loading artwork.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="controlnum"></param>
        /// <param name="imagenum"></param>
        /// <returns></returns>
        public Int32 MaxDimension(Control control, Int32 controlnum, Int32 imagenum)
        {
            // Reports the same maximum dimension of 90 for every request.
            return 90;
        }

        /// <summary>
        /// This is the method of IProvideIRenderables3 that you return an integer that is the
        /// number of renders to expect - given the control.  THis lets you change the number
        /// of renders you will be providing.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="controlnum"></param>
        /// <returns></returns>
        public Int32 NumberofRenders(Control control, Int32 controlnum)
        {
            // Asks for one render per control, regardless of controlnum.
            return 1;
        }

        #endregion

    }
}
