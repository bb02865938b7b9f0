/*
 * Shows a panel of on/off image effects, each as a toggle button with a label in a smooth scroll
 * box, plus two radio-style buttons that choose whether effects go to the page or to the book. A
 * constructor either builds a default two-effect dictionary or takes one from the caller. It then
 * turns each entry into a control row stored in EffectControls, and only after that fills the
 * scroll box from those rows. Clicking a row writes the button's checked state back into Effects
 * and asks the controller to apply that effect by name. The page/book choice is held on the
 * controller, and ShowHideButtons copies it onto the two buttons.
 */
using System;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;
using System.Collections;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using System.Drawing;

namespace Velneto.PM.Views.ImageEdit
{
	public class FormEffectsPanel : KioskPanelBase
	{
        private IEffectsPanel _controller;
		/// <summary>
		/// Keyed by effect name; the same string is each button's Text and Tag, which is how a
		/// clicked row maps back to its entry.
		/// </summary>
		private Dictionary<string, bool> _effects;
        /// <summary>
        /// One ArrayList per effect, in dictionary enumeration order, holding the controls of one
        /// scroll-box row.
        /// </summary>
        private ArrayList[] _effectControls;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        private ImageToggleButton ApplyToBook;
        private TransparentLabel applyToBookLbl;
        private TransparentLabel applyToPageLbl;
        private ImageToggleButton ApplyToPage;
        private SmoothScrollBox smoothScrollBox1;
        private bool _showApplyToPageBook=true;
		
		/// <summary>
		/// Order matters here: InitializeComponent must create the controls before their visibility
		/// is set, and setupDefaultEffects must fill Effects and EffectControls before
		/// setupSmoothScroller reads them.
		/// </summary>
		public FormEffectsPanel(IEffectsPanel controller)
		{
            _controller = controller;
            
            _logger = new LoggingHelper("FormEffectsPanel");
            InitializeComponent();
            ApplyToBook.Visible = _showApplyToPageBook;
            ApplyToPage.Visible = _showApplyToPageBook;
            applyToPageLbl.Visible = _showApplyToPageBook;
            applyToBookLbl.Visible = _showApplyToPageBook;
            
            // Pins the panel to the right edge of the primary screen; with a 1024-pixel-wide
            // screen and a Width of 320 it sits at x 704.
            this.Location = new Point(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - this.Width, 81);
            setupDefaultEffects();
            setupSmoothScroller();
            this.setTitle = "EditPanel.Effects";
		}
        /// <summary>
        /// Keeps the caller's dictionary itself, so later clicks change that same dictionary. A
        /// null dictionary throws inside the try blocks of setupEffects and setupSmoothScroller;
        /// the error is only logged and the scroll box stays empty.
        /// </summary>
        public FormEffectsPanel(IEffectsPanel controller, Dictionary<string, bool> effects)
        {
            _controller = controller;
            _effects = effects;
            _logger = new LoggingHelper("FormEffectsPanel");
            InitializeComponent();
            ApplyToBook.Visible = _showApplyToPageBook;
            ApplyToPage.Visible = _showApplyToPageBook;
            applyToPageLbl.Visible = _showApplyToPageBook;
            applyToBookLbl.Visible = _showApplyToPageBook;
            this.Location = new Point(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - this.Width, 81);
            setupEffects();
            setupSmoothScroller();
            this.setTitle = "EditPanel.Effects";
        }
        private LoggingHelper _logger;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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
        /// Reads the first control of each row as the toggle button and sets it from Effects by its
        /// Tag, then re-applies that effect through the controller. A Tag not in Effects throws
        /// here, uncaught.
        /// </summary>
        public void UpdateButtons() 
        {
            for (int x = 0; x < smoothScrollBox1.NumberOfRows; x++)
            {
                List<Control> controls = smoothScrollBox1.GetControlsInRow(x);
                ((ImageToggleButton)controls[0]).Checked = Effects[controls[0].Tag.ToString()];
                _controller.ApplyEffects(controls[0].Text.ToString());
            }
            ShowHideButtons();
        }
        /// <summary>
        /// Write-only; shows or hides both mode buttons and both labels together after
        /// construction, while the constructors apply the field's initial value.
        /// </summary>
        public bool showApplyToPageBook
        {
            set
            {
                _showApplyToPageBook = value;
                ApplyToBook.Visible = _showApplyToPageBook;
                ApplyToPage.Visible = _showApplyToPageBook;
                applyToPageLbl.Visible = _showApplyToPageBook;
                applyToBookLbl.Visible = _showApplyToPageBook;
            }
        }


        /// <summary>
        /// Adds one row per effect from EffectControls. The up/down buttons appear only for more
        /// than four effects: five effects get them, four get none. A failure is logged and can
        /// leave the box partly filled.
        /// </summary>
        private void setupSmoothScroller()
        {
            try
            {
                for (int i = 0; i < Effects.Count; i++)
                {
                    //populate the scroll box with controls
                    smoothScrollBox1.AddControls(EffectControls[i], 10000000);
                }
                if (Effects.Count > 4) smoothScrollBox1.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Up_Down_Buttons;
                else smoothScrollBox1.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.None;
            }
            catch (Exception err)
            {
                _logger.LogErr("FormEffectsPanel: Error adding controls to the Smooth Scroller",err);
            }
        }

        /// <summary>
        /// Creates the two default effects, both on, and puts the controller in page mode. Each row
        /// holds the button and then the label; the effect name becomes the button's Text, Name and
        /// Tag and the label's DatabaseKey.
        /// </summary>
        private void setupDefaultEffects()
        {
            //first we want to setup some defaults for drop shadow and border
            _effects = new Dictionary<string, bool>();
            
            _effects.Add("Effect.DropShadow", true);
            _effects.Add("Effect.Border", true);
            _controller.ApplyToPage = true;
            _controller.ApplyToBook = false;
            try
            {
                EffectControls = new ArrayList[_effects.Count];
                TransparentLabel label;
                ImageToggleButton button;
                ArrayList controls;
                int i = 0;
                foreach (string name in Effects.Keys)
                {
                    controls = new ArrayList();
                    label = new TransparentLabel();
                    button = new ImageToggleButton();
                    label.DatabaseKey = name;
                    label.Size = new System.Drawing.Size(142, 50);
                    label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                    button.DatabaseKey = @"Common.CheckboxSetup";
                    button.Size = new System.Drawing.Size(55,55);
                    button.Text = name;
                    button.Name = name;
                    button.Checked = Effects[name];
                    button.Tag = name;
                    controls.Add(button);
                    controls.Add(label);

                    EffectControls[i++] = controls;
                }
            }
            catch (Exception err)
            {
                _logger.LogErr("FormEffectsPanel: Error setting up effects!!! ", err);
            }
            
        }
		/// <summary>
		/// Builds rows from the supplied Effects with larger controls than the defaults; in these
		/// rows the label is added before the button.
		/// </summary>
		private void setupEffects()
		{
            _controller.ApplyToPage = true;
            _controller.ApplyToBook = false;
			try
			{
                //populate the controls from the effects dictionary
				EffectControls = new ArrayList[_effects.Count];
				TransparentLabel label;
				ImageToggleButton button;
				ArrayList controls;
				int i = 0;
				foreach (string name in Effects.Keys)
				{
					controls = new ArrayList();
					label = new TransparentLabel();
					button = new ImageToggleButton();
					label.DatabaseKey = name;
					label.Size = new System.Drawing.Size(125, 100);
					label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
					label.FontCategory = TextCategory.Cat25;
					button.DatabaseKey = @"Common.CheckBox";
					button.Size = new System.Drawing.Size(100, 100);
                    button.Text = name;
                    button.Checked = Effects[name];
                    button.Tag = name;
					controls.Add(label);
					controls.Add(button);

					EffectControls[i++] = controls;
				}
			}
			catch(Exception err)
			{
                _logger.LogErr("FormEffectsPanel: Error setting up effects!!! ", err);
			}
		}


        /// <summary>
        /// Sets only the checked state of the two mode buttons from the controller's flags and
        /// changes no visibility.
        /// </summary>
        private void ShowHideButtons()
        {
            ApplyToBook.Checked = _controller.ApplyToBook;
            ApplyToPage.Checked = _controller.ApplyToPage;
        }

        /// <summary>
        /// Book and page are kept exclusive on the controller. Switching to book also applies
        /// effects at once under the name ApplyToBook, while switching to page applies nothing.
        /// </summary>
        private void ApplyToBook_Click(object sender, EventArgs e)
        {
            _controller.ApplyToBook = true;
            _controller.ApplyToPage = false;
            ShowHideButtons();
            _controller.ApplyEffects("ApplyToBook");
        }

        private void ApplyToPage_Click(object sender, EventArgs e)
        {
            _controller.ApplyToBook = false;
            _controller.ApplyToPage = true;
            ShowHideButtons();
        }

        private void InitializeComponent()
        {
            this.ApplyToBook = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.applyToBookLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.applyToPageLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ApplyToPage = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.smoothScrollBox1 = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.SuspendLayout();
            // 
            // ApplyToBook
            // 
            this.ApplyToBook.Checked = false;
            this.ApplyToBook.DatabaseKey = "Common.Radio2";
            this.ApplyToBook.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Cat12;
            this.ApplyToBook.Hilighted = false;
            this.ApplyToBook.IdentifierForControl = null;
            this.ApplyToBook.Location = new System.Drawing.Point(25, 596);
            this.ApplyToBook.Name = "ApplyToBook";
            this.ApplyToBook.Size = new System.Drawing.Size(62, 62);
            this.ApplyToBook.StaticContentControl = true;
            this.ApplyToBook.TabIndex = 81;
            this.ApplyToBook.Text = "ApplyToBook";
            this.ApplyToBook.TextAlignLocked = false;
            this.ApplyToBook.TextColorKey = null;
            this.ApplyToBook.TextDatabaseKey = null;
            this.ApplyToBook.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Cat12;
            this.ApplyToBook.TextMargin = 0;
            this.ApplyToBook.TextOpacity = 255;
            this.ApplyToBook.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ApplyToBook.TextUseParentText = false;
            this.ApplyToBook.Trimming = System.Drawing.StringTrimming.Word;
            this.ApplyToBook.UseVisualStyleBackColor = true;
            this.ApplyToBook.Click += new System.EventHandler(this.ApplyToBook_Click);
            // 
            // applyToBookLbl
            // 
            this.applyToBookLbl.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.applyToBookLbl.DatabaseKey = "EditPanel.ApplyToBook";
            this.applyToBookLbl.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.applyToBookLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Cat4;
            this.applyToBookLbl.ForeColor = System.Drawing.Color.White;
            this.applyToBookLbl.IdentifierForControl = null;
            this.applyToBookLbl.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.applyToBookLbl.Location = new System.Drawing.Point(87, 608);
            this.applyToBookLbl.Name = "applyToBookLbl";
            this.applyToBookLbl.Size = new System.Drawing.Size(142, 38);
            this.applyToBookLbl.StaticContentControl = true;
            this.applyToBookLbl.TabIndex = 82;
            this.applyToBookLbl.Text = "ApplyToBookLbl";
            this.applyToBookLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.applyToBookLbl.TextAlignLocked = false;
            this.applyToBookLbl.TextColorKey = null;
            this.applyToBookLbl.TextDatabaseKey = "EditPanel.ApplyToBook";
            this.applyToBookLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Cat4;
            this.applyToBookLbl.TextMargin = 0;
            this.applyToBookLbl.TextOpacity = 255;
            this.applyToBookLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.applyToBookLbl.TextUseParentText = true;
            this.applyToBookLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // applyToPageLbl
            // 
            this.applyToPageLbl.DatabaseKey = "EditPanel.ApplyToPage";
            this.applyToPageLbl.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.applyToPageLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Cat4;
            this.applyToPageLbl.ForeColor = System.Drawing.Color.White;
            this.applyToPageLbl.IdentifierForControl = null;
            this.applyToPageLbl.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.applyToPageLbl.Location = new System.Drawing.Point(87, 540);
            this.applyToPageLbl.Name = "applyToPageLbl";
            this.applyToPageLbl.Size = new System.Drawing.Size(142, 38);
            this.applyToPageLbl.StaticContentControl = true;
            this.applyToPageLbl.TabIndex = 84;
            this.applyToPageLbl.Text = "ApplyToPageLbl";
            this.applyToPageLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.applyToPageLbl.TextAlignLocked = false;
            this.applyToPageLbl.TextColorKey = null;
            this.applyToPageLbl.TextDatabaseKey = "EditPanel.ApplyToPage";
            this.applyToPageLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Cat4;
            this.applyToPageLbl.TextMargin = 0;
            this.applyToPageLbl.TextOpacity = 255;
            this.applyToPageLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.applyToPageLbl.TextUseParentText = true;
            this.applyToPageLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ApplyToPage
            // 
            this.ApplyToPage.Checked = false;
            this.ApplyToPage.DatabaseKey = "Common.Radio2";
            this.ApplyToPage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Cat12;
            this.ApplyToPage.Hilighted = false;
            this.ApplyToPage.IdentifierForControl = null;
            this.ApplyToPage.Location = new System.Drawing.Point(25, 528);
            this.ApplyToPage.Name = "ApplyToPage";
            this.ApplyToPage.Size = new System.Drawing.Size(62, 62);
            this.ApplyToPage.StaticContentControl = true;
            this.ApplyToPage.TabIndex = 83;
            this.ApplyToPage.Text = "ApplyToPage";
            this.ApplyToPage.TextAlignLocked = false;
            this.ApplyToPage.TextColorKey = null;
            this.ApplyToPage.TextDatabaseKey = null;
            this.ApplyToPage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Cat12;
            this.ApplyToPage.TextMargin = 0;
            this.ApplyToPage.TextOpacity = 255;
            this.ApplyToPage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ApplyToPage.TextUseParentText = false;
            this.ApplyToPage.Trimming = System.Drawing.StringTrimming.Word;
            this.ApplyToPage.UseVisualStyleBackColor = true;
            this.ApplyToPage.Click += new System.EventHandler(this.ApplyToPage_Click);
            // 
            // smoothScrollBox1
            // 
            this.smoothScrollBox1.AllowDeselection = true;
            this.smoothScrollBox1.AllowScrollWrap = true;
            this.smoothScrollBox1.AllowSlideScrolling = false;
            this.smoothScrollBox1.BackgroundImageKey = "EditPanel.ScrollerBackground";
            this.smoothScrollBox1.BorderAroundScrollList = 0;
            this.smoothScrollBox1.BorderBetweenControls = 10;
            this.smoothScrollBox1.BorderBetweenRows = 84;
            this.smoothScrollBox1.BorderSize = 0;
            this.smoothScrollBox1.DownButtonImageKey = "Common.SmoothScrollDownButton";
            this.smoothScrollBox1.EnhanceSlideScrollingControl = 0;
            this.smoothScrollBox1.HideScrollBar = false;
            this.smoothScrollBox1.HorizontalBuffer = 10;
            this.smoothScrollBox1.ImageKeyBackground = "EditPanel.ScrollerBackground";
            this.smoothScrollBox1.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            this.smoothScrollBox1.ImageKeyDownButton = "Common.SmoothScrollDownButton";
            this.smoothScrollBox1.ImageKeyScrollBar = "FormNHCScrollBar.VerticalBackground";
            this.smoothScrollBox1.ImageKeyScrollKnob = "Common.SmoothScrollVerticalKnob";
            this.smoothScrollBox1.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.smoothScrollBox1.ImageKeyUpButton = "Common.SmoothScrollUpButton";
            this.smoothScrollBox1.LeftMargin = 0;
            this.smoothScrollBox1.Location = new System.Drawing.Point(20, 132);
            this.smoothScrollBox1.Name = "smoothScrollBox1";
            this.smoothScrollBox1.NumberOfSelectedRow = -1;
            this.smoothScrollBox1.PauseLayoutRedrawing = false;
            this.smoothScrollBox1.PauseUpdating = false;
            this.smoothScrollBox1.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Up_Down_Buttons;
            this.smoothScrollBox1.ScrollBarImageKey = "FormNHCScrollBar.VerticalBackground";
            this.smoothScrollBox1.ScrollingAmount = 1;
            this.smoothScrollBox1.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Up_Down_Buttons;
            this.smoothScrollBox1.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this.smoothScrollBox1.ScrollingSpeed = 0;
            this.smoothScrollBox1.ScrollingSteps = 5;
            this.smoothScrollBox1.ScrollKnobImageKey = "Common.SmoothScrollVerticalKnob";
            this.smoothScrollBox1.SelectedRow = -1;
            this.smoothScrollBox1.SelectionAlwaysVisible = false;
            this.smoothScrollBox1.ShowSelectedRow = false;
            this.smoothScrollBox1.Size = new System.Drawing.Size(288, 369);
            this.smoothScrollBox1.TabIndex = 85;
            this.smoothScrollBox1.TopMargin = 0;
            this.smoothScrollBox1.TopRowAlwaysSelected = false;
            this.smoothScrollBox1.UpButtonImageKey = "Common.SmoothScrollUpButton";
            this.smoothScrollBox1.UseDeselection = true;
            this.smoothScrollBox1.UseDividers = false;
            this.smoothScrollBox1.UseScrollWrap = true;
            this.smoothScrollBox1.UseSelectedRow = false;
            this.smoothScrollBox1.UseSelectionAlwaysVisible = false;
            this.smoothScrollBox1.UseSlideScrolling = false;
            this.smoothScrollBox1.UseTopRowAlwaysSelected = false;
            this.smoothScrollBox1.UseVerticalDivider = false;
            this.smoothScrollBox1.VerticalBuffer = 84;
            this.smoothScrollBox1.VerticalDividerImageKey = "FormOrderSettings.ScrollboxLine";
            this.smoothScrollBox1.ClickEvent += new Velneto.RetailPlatform.Gui.WinForm.ClickEventHandler(this.smoothScrollBox1_ClickEvent);
            // 
            // FormEffectsPanel
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.ClientSize = new System.Drawing.Size(320, 689);
            this.ControlBox = false;
            this.Controls.Add(this.applyToBookLbl);
            this.Controls.Add(this.ApplyToBook);
            this.Controls.Add(this.ApplyToPage);
            this.Controls.Add(this.applyToPageLbl);
            this.Controls.Add(this.smoothScrollBox1);
            this.Location = new System.Drawing.Point(704, 79);
            this.Name = "FormEffectsPanel";
            this.Text = "FormEffectsPanel";
            this.TopMost = true;
            this.Controls.SetChildIndex(this.smoothScrollBox1, 0);
            this.Controls.SetChildIndex(this.applyToPageLbl, 0);
            this.Controls.SetChildIndex(this.ApplyToPage, 0);
            this.Controls.SetChildIndex(this.ApplyToBook, 0);
            this.Controls.SetChildIndex(this.applyToBookLbl, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// rownum picks a scroll-box row, and its first control's Text is the effect key. The
        /// indexer adds the key if it is absent, so no lookup error occurs here; a failed cast or
        /// row fetch is logged, and in that case Effects is left unchanged.
        /// </summary>
        private void smoothScrollBox1_ClickEvent(int rownum)
        {
            try
            {
                List<Control> controls = smoothScrollBox1.GetControlsInRow(rownum);
                if (((ImageToggleButton)controls[0]).Checked) Effects[controls[0].Text.ToString()] = true;
                else Effects[controls[0].Text.ToString()] = false;
                _controller.ApplyEffects(controls[0].Text.ToString());
            }
            catch (Exception err)
            {
                _logger.LogErr("FormEffectsPanel: Error clicking and setting the effect on/off", err);
            }
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
        }

        private void timer1_Tick(object sender, EventArgs e)
        {


        }

        /// <summary>
        /// Closing only flags the controller and hides the panel; the form and its controls are not
        /// disposed here.
        /// </summary>
        public override void okButton_Click(object sender, EventArgs e)
        {
            _controller.EffectsPanelClosed = true;
            Visible = false;
        } 
	}
}
