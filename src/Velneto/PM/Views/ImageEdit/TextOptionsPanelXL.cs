/*
 * Shows a panel of text-styling buttons (size up and down, color, font, position, alignment, add,
 * edit and delete text) and forwards each press to an ITextEditPanel controller as the button's
 * Tag string. The controller also decides which buttons are enabled: UpdateButtons reads its
 * flags, and SetButtonState switches single buttons by name. Clicking the separator line three
 * times toggles a static override, shared by every instance, that forces color, font, position and
 * alignment on. Pressing OK hides the panel and reports its Name to the controller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.ImageEdit
{
	public class TextOptionsPanelXL : KioskPanelBaseXL
	{
		private bool _isEditing;
		private IContainer components;
		private LoggingHelper _logger;
		private bool _showAddTextBtns;
		private ITextEditPanel _controller;
		protected ImageButton mBtnLarger;
		protected TransparentLabel arrowLabel;
		protected ImageButtonWithLabel mBtnAlignment;
		protected ImageButtonWithLabel mBtnNextFont;
		protected ImageButtonWithLabel mBtnPosition;
		protected ImageButtonWithLabel mBtnNextColor;
		protected ImageButtonWithLabel mBtnDeleteText;
		protected ImageButtonWithLabel mBtnAddText;
		protected ImageButtonWithLabel mBtnEditText;
		private ImageBox separater2;
		protected ImageButton mBtnSmaller;
		/// <summary>
		/// Static, so a toggle on one panel affects all instances, but only when each one's
		/// UpdateButtons runs.
		/// </summary>
		public static bool textOverrideEnabled = false;
		/// <summary>
		/// Counts separator clicks for this instance only, and is reset to 0 on the third click.
		/// </summary>
		private int textOverrideClickCount;

		static TextOptionsPanelXL()
		{
		}

		public TextOptionsPanelXL(ITextEditPanel controller2)
		{
			this._logger = new LoggingHelper("TextOptionsPanelXL");
			this._controller = controller2;
			this.InitializeComponent();
			// In this constructor _showAddTextBtns has not been set, so it is still false and the
			// edit, add and delete buttons are hidden.
			this.mBtnEditText.Visible = this._showAddTextBtns;
			this.mBtnAddText.Visible = this._showAddTextBtns;
			this.mBtnDeleteText.Visible = this._showAddTextBtns;
			base.setTitle = "FormEditAddTextMyGreetings.TextOptions";
		}

		public TextOptionsPanelXL(ITextEditPanel controller2, bool showAddTextBtns)
		{
			this._logger = new LoggingHelper("TextOptionsPanelXL");
			this._controller = controller2;
			this._showAddTextBtns = showAddTextBtns;
			this.InitializeComponent();
			this.mBtnEditText.Visible = this._showAddTextBtns;
			this.mBtnAddText.Visible = this._showAddTextBtns;
			this.mBtnDeleteText.Visible = this._showAddTextBtns;
			base.setTitle = "FormEditAddTextMyGreetings.TextOptions";
		}

		public TextOptionsPanelXL(ITextEditPanel controller2, bool showEddTextBtn, bool showAddTextBtn, bool showDeleteTextBtn, bool showPositionBtn)
		{
			this._controller = controller2;
			this._logger = new LoggingHelper("TextOptionsPanelXL");
			this.InitializeComponent();
			this.mBtnEditText.Visible = showEddTextBtn;
			this.mBtnAddText.Visible = showAddTextBtn;
			this.mBtnDeleteText.Visible = showDeleteTextBtn;
			this.mBtnPosition.Visible = showPositionBtn;
			// The separator sits at y 754, just above the add and delete row at y 791, so it is
			// hidden only when both of those buttons are hidden.
			if (!showAddTextBtn && !showDeleteTextBtn)
			{
				this.separater2.Visible = false;
			}
			base.setTitle = "FormEditAddTextMyGreetings.TextOptions";
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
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

		private void InitializeComponent()
		{
			this.mBtnLarger = new ImageButton();
			this.arrowLabel = new TransparentLabel();
			this.mBtnSmaller = new ImageButton();
			this.mBtnAlignment = new ImageButtonWithLabel();
			this.mBtnNextFont = new ImageButtonWithLabel();
			this.mBtnPosition = new ImageButtonWithLabel();
			this.mBtnNextColor = new ImageButtonWithLabel();
			this.mBtnDeleteText = new ImageButtonWithLabel();
			this.mBtnAddText = new ImageButtonWithLabel();
			this.mBtnEditText = new ImageButtonWithLabel();
			this.separater2 = new ImageBox();
			base.SuspendLayout();
			this.mBtnLarger.AutoClickEnabled = true;
			this.mBtnLarger.AutoClicksPerSecond = 10;
			this.mBtnLarger.DatabaseKey = "Common.SmallArrowUp";
			this.mBtnLarger.FontCategory = (TextCategory)12;
			this.mBtnLarger.Hilighted = false;
			this.mBtnLarger.IdentifierForControl = null;
			this.mBtnLarger.Location = new Point(295, 180);
			this.mBtnLarger.Name = "mBtnLarger";
			this.mBtnLarger.SecureLogging = false;
			this.mBtnLarger.Size = new Size(55, 46);
			this.mBtnLarger.StaticContentControl = true;
			this.mBtnLarger.TabIndex = 88;
			this.mBtnLarger.TabStop = false;
			this.mBtnLarger.Tag = "textLarger";
			this.mBtnLarger.Text = null;
			this.mBtnLarger.TextAlignLocked = false;
			this.mBtnLarger.TextColorKey = null;
			this.mBtnLarger.TextDatabaseKey = null;
			this.mBtnLarger.TextFontCategory = (TextCategory)12;
			this.mBtnLarger.TextMargin = 0;
			this.mBtnLarger.TextOpacity = 255;
			this.mBtnLarger.TextTrimming = StringTrimming.Word;
			this.mBtnLarger.TextUseParentText = false;
			this.mBtnLarger.Trimming = StringTrimming.Word;
			this.mBtnLarger.AutoClick += new EventHandler(this.any_button_Click);
			this.mBtnLarger.Click += new EventHandler(this.any_button_Click);
			this.arrowLabel.DatabaseKey = "Edit.TextSize";
			this.arrowLabel.Font = new Font("Arial", 10f);
			this.arrowLabel.FontCategory = (TextCategory)4;
			this.arrowLabel.ForeColor = Color.White;
			this.arrowLabel.IdentifierForControl = null;
			this.arrowLabel.Location = new Point(227, 283);
			this.arrowLabel.Name = "arrowLabel";
			this.arrowLabel.Size = new Size(191, 62);
			this.arrowLabel.StaticContentControl = true;
			this.arrowLabel.TabIndex = 94;
			this.arrowLabel.Text = "textSizeLabel";
			this.arrowLabel.TextAlign = ContentAlignment.TopCenter;
			this.arrowLabel.TextAlignLocked = false;
			this.arrowLabel.TextColorKey = "Form.SmallButtonLabel";
			this.arrowLabel.TextDatabaseKey = "Edit.TextSize";
			this.arrowLabel.TextFontCategory = (TextCategory)4;
			this.arrowLabel.TextMargin = 0;
			this.arrowLabel.TextOpacity = 255;
			this.arrowLabel.TextTrimming = StringTrimming.Word;
			this.arrowLabel.TextUseParentText = true;
			this.arrowLabel.Trimming = StringTrimming.Word;
			this.mBtnSmaller.AutoClickEnabled = true;
			this.mBtnSmaller.AutoClicksPerSecond = 10;
			this.mBtnSmaller.DatabaseKey = "Common.SmallArrowDown";
			this.mBtnSmaller.FontCategory = (TextCategory)12;
			this.mBtnSmaller.Hilighted = false;
			this.mBtnSmaller.IdentifierForControl = null;
			this.mBtnSmaller.Location = new Point(295, 232);
			this.mBtnSmaller.Name = "mBtnSmaller";
			this.mBtnSmaller.SecureLogging = false;
			this.mBtnSmaller.Size = new Size(55, 46);
			this.mBtnSmaller.StaticContentControl = true;
			this.mBtnSmaller.TabIndex = 89;
			this.mBtnSmaller.TabStop = false;
			this.mBtnSmaller.Tag = "textSmaller";
			this.mBtnSmaller.Text = null;
			this.mBtnSmaller.TextAlignLocked = false;
			this.mBtnSmaller.TextColorKey = null;
			this.mBtnSmaller.TextDatabaseKey = null;
			this.mBtnSmaller.TextFontCategory = (TextCategory)12;
			this.mBtnSmaller.TextMargin = 0;
			this.mBtnSmaller.TextOpacity = 255;
			this.mBtnSmaller.TextTrimming = StringTrimming.Word;
			this.mBtnSmaller.TextUseParentText = false;
			this.mBtnSmaller.Trimming = StringTrimming.Word;
			this.mBtnSmaller.AutoClick += new EventHandler(this.any_button_Click);
			this.mBtnSmaller.Click += new EventHandler(this.any_button_Click);
			this.mBtnAlignment.ButtonSize = new Size(111, 91);
			this.mBtnAlignment.Checked = false;
			this.mBtnAlignment.DatabaseKey = "TED.Alignment";
			this.mBtnAlignment.FontCategory = (TextCategory)11;
			this.mBtnAlignment.Hilighted = false;
			this.mBtnAlignment.IdentifierForControl = null;
			this.mBtnAlignment.Location = new Point(230, 563);
			this.mBtnAlignment.Name = "mBtnAlignment";
			this.mBtnAlignment.SecureLogging = false;
			this.mBtnAlignment.Size = new Size(191, 153);
			this.mBtnAlignment.StaticContentControl = true;
			this.mBtnAlignment.TabIndex = 104;
			this.mBtnAlignment.Tag = "textAlignment";
			this.mBtnAlignment.Text = "mBtnAlignment";
			this.mBtnAlignment.TextAlign = ContentAlignment.TopCenter;
			this.mBtnAlignment.TextAlignLocked = false;
			this.mBtnAlignment.TextColorKey = "Form.SmallButtonLabel";
			this.mBtnAlignment.TextDatabaseKey = "Edit.AlignmentLabel";
			this.mBtnAlignment.TextFontCategory = (TextCategory)11;
			this.mBtnAlignment.TextImageRelation = TextImageRelation.ImageAboveText;
			this.mBtnAlignment.TextMargin = 0;
			this.mBtnAlignment.TextOpacity = 255;
			this.mBtnAlignment.TextTrimming = StringTrimming.Word;
			this.mBtnAlignment.TextUseParentText = false;
			this.mBtnAlignment.Trimming = StringTrimming.Word;
			this.mBtnAlignment.UseVisualStyleBackColor = true;
			this.mBtnAlignment.Click += new EventHandler(this.any_button_Click);
			this.mBtnNextFont.ButtonSize = new Size(111, 91);
			this.mBtnNextFont.Checked = false;
			this.mBtnNextFont.DatabaseKey = "Edit.SelectTextStyle";
			this.mBtnNextFont.FontCategory = (TextCategory)11;
			this.mBtnNextFont.Hilighted = false;
			this.mBtnNextFont.IdentifierForControl = null;
			this.mBtnNextFont.Location = new Point(230, 373);
			this.mBtnNextFont.Name = "mBtnNextFont";
			this.mBtnNextFont.SecureLogging = false;
			this.mBtnNextFont.Size = new Size(191, 153);
			this.mBtnNextFont.StaticContentControl = true;
			this.mBtnNextFont.TabIndex = 103;
			this.mBtnNextFont.Tag = "textFont";
			this.mBtnNextFont.Text = "mBtnNextFont";
			this.mBtnNextFont.TextAlign = ContentAlignment.TopCenter;
			this.mBtnNextFont.TextAlignLocked = false;
			this.mBtnNextFont.TextColorKey = "Form.SmallButtonLabel";
			this.mBtnNextFont.TextDatabaseKey = "Edit.StyleLabel";
			this.mBtnNextFont.TextFontCategory = (TextCategory)11;
			this.mBtnNextFont.TextImageRelation = TextImageRelation.ImageAboveText;
			this.mBtnNextFont.TextMargin = 0;
			this.mBtnNextFont.TextOpacity = 255;
			this.mBtnNextFont.TextTrimming = StringTrimming.Word;
			this.mBtnNextFont.TextUseParentText = false;
			this.mBtnNextFont.Trimming = StringTrimming.Word;
			this.mBtnNextFont.UseVisualStyleBackColor = true;
			this.mBtnNextFont.Click += new EventHandler(this.any_button_Click);
			this.mBtnPosition.ButtonSize = new Size(111, 91);
			this.mBtnPosition.Checked = false;
			this.mBtnPosition.DatabaseKey = "TED.Position";
			this.mBtnPosition.FontCategory = (TextCategory)11;
			this.mBtnPosition.Hilighted = false;
			this.mBtnPosition.IdentifierForControl = null;
			this.mBtnPosition.Location = new Point(20, 563);
			this.mBtnPosition.Name = "mBtnPosition";
			this.mBtnPosition.SecureLogging = false;
			this.mBtnPosition.Size = new Size(191, 153);
			this.mBtnPosition.StaticContentControl = true;
			this.mBtnPosition.TabIndex = 102;
			this.mBtnPosition.Tag = "textPosition";
			this.mBtnPosition.Text = "mBtnPosition";
			this.mBtnPosition.TextAlign = ContentAlignment.TopCenter;
			this.mBtnPosition.TextAlignLocked = false;
			this.mBtnPosition.TextColorKey = "Form.SmallButtonLabel";
			this.mBtnPosition.TextDatabaseKey = "Edit.PositionLabel";
			this.mBtnPosition.TextFontCategory = (TextCategory)11;
			this.mBtnPosition.TextImageRelation = TextImageRelation.ImageAboveText;
			this.mBtnPosition.TextMargin = 0;
			this.mBtnPosition.TextOpacity = 255;
			this.mBtnPosition.TextTrimming = StringTrimming.Word;
			this.mBtnPosition.TextUseParentText = false;
			this.mBtnPosition.Trimming = StringTrimming.Word;
			this.mBtnPosition.UseVisualStyleBackColor = true;
			this.mBtnPosition.Click += new EventHandler(this.any_button_Click);
			this.mBtnNextColor.ButtonSize = new Size(111, 91);
			this.mBtnNextColor.Checked = false;
			this.mBtnNextColor.DatabaseKey = "Edit.AdjustColor";
			this.mBtnNextColor.FontCategory = (TextCategory)11;
			this.mBtnNextColor.Hilighted = false;
			this.mBtnNextColor.IdentifierForControl = null;
			this.mBtnNextColor.Location = new Point(20, 373);
			this.mBtnNextColor.Name = "mBtnNextColor";
			this.mBtnNextColor.SecureLogging = false;
			this.mBtnNextColor.Size = new Size(191, 153);
			this.mBtnNextColor.StaticContentControl = true;
			this.mBtnNextColor.TabIndex = 101;
			this.mBtnNextColor.Tag = "textColor";
			this.mBtnNextColor.Text = "mBtnNextColor";
			this.mBtnNextColor.TextAlign = ContentAlignment.TopCenter;
			this.mBtnNextColor.TextAlignLocked = false;
			this.mBtnNextColor.TextColorKey = "Form.SmallButtonLabel";
			this.mBtnNextColor.TextDatabaseKey = "Edit.ColorLabel";
			this.mBtnNextColor.TextFontCategory = (TextCategory)11;
			this.mBtnNextColor.TextImageRelation = TextImageRelation.ImageAboveText;
			this.mBtnNextColor.TextMargin = 0;
			this.mBtnNextColor.TextOpacity = 255;
			this.mBtnNextColor.TextTrimming = StringTrimming.Word;
			this.mBtnNextColor.TextUseParentText = false;
			this.mBtnNextColor.Trimming = StringTrimming.Word;
			this.mBtnNextColor.UseVisualStyleBackColor = true;
			this.mBtnNextColor.Click += new EventHandler(this.any_button_Click);
			this.mBtnDeleteText.ButtonSize = new Size(111, 91);
			this.mBtnDeleteText.Checked = false;
			this.mBtnDeleteText.DatabaseKey = "PhotoBook.DeletePicture";
			this.mBtnDeleteText.FontCategory = (TextCategory)11;
			this.mBtnDeleteText.Hilighted = false;
			this.mBtnDeleteText.IdentifierForControl = null;
			this.mBtnDeleteText.Location = new Point(227, 791);
			this.mBtnDeleteText.Name = "mBtnDeleteText";
			this.mBtnDeleteText.SecureLogging = false;
			this.mBtnDeleteText.Size = new Size(191, 153);
			this.mBtnDeleteText.StaticContentControl = true;
			this.mBtnDeleteText.TabIndex = 105;
			this.mBtnDeleteText.Tag = "deleteText";
			this.mBtnDeleteText.Text = "mBtnDeleteText";
			this.mBtnDeleteText.TextAlign = ContentAlignment.TopCenter;
			this.mBtnDeleteText.TextAlignLocked = false;
			this.mBtnDeleteText.TextColorKey = "Form.SmallButtonLabel";
			this.mBtnDeleteText.TextDatabaseKey = "Edit.DeleteText";
			this.mBtnDeleteText.TextFontCategory = (TextCategory)11;
			this.mBtnDeleteText.TextImageRelation = TextImageRelation.ImageAboveText;
			this.mBtnDeleteText.TextMargin = 0;
			this.mBtnDeleteText.TextOpacity = 255;
			this.mBtnDeleteText.TextTrimming = StringTrimming.Word;
			this.mBtnDeleteText.TextUseParentText = false;
			this.mBtnDeleteText.Trimming = StringTrimming.Word;
			this.mBtnDeleteText.UseVisualStyleBackColor = true;
			this.mBtnDeleteText.Click += new EventHandler(this.any_button_Click);
			this.mBtnAddText.ButtonSize = new Size(111, 91);
			this.mBtnAddText.Checked = false;
			this.mBtnAddText.DatabaseKey = "Edit.AddMoreText";
			this.mBtnAddText.FontCategory = (TextCategory)11;
			this.mBtnAddText.Hilighted = false;
			this.mBtnAddText.IdentifierForControl = null;
			this.mBtnAddText.Location = new Point(20, 791);
			this.mBtnAddText.Name = "mBtnAddText";
			this.mBtnAddText.SecureLogging = false;
			this.mBtnAddText.Size = new Size(191, 153);
			this.mBtnAddText.StaticContentControl = true;
			this.mBtnAddText.TabIndex = 106;
			this.mBtnAddText.Tag = "addText";
			this.mBtnAddText.Text = "mBtnAddText";
			this.mBtnAddText.TextAlign = ContentAlignment.TopCenter;
			this.mBtnAddText.TextAlignLocked = false;
			this.mBtnAddText.TextColorKey = "Form.SmallButtonLabel";
			this.mBtnAddText.TextDatabaseKey = "Edit.AddMoreText";
			this.mBtnAddText.TextFontCategory = (TextCategory)11;
			this.mBtnAddText.TextImageRelation = TextImageRelation.ImageAboveText;
			this.mBtnAddText.TextMargin = 0;
			this.mBtnAddText.TextOpacity = 255;
			this.mBtnAddText.TextTrimming = StringTrimming.Word;
			this.mBtnAddText.TextUseParentText = false;
			this.mBtnAddText.Trimming = StringTrimming.Word;
			this.mBtnAddText.UseVisualStyleBackColor = true;
			this.mBtnAddText.Click += new EventHandler(this.any_button_Click);
			this.mBtnEditText.ButtonSize = new Size(111, 91);
			this.mBtnEditText.Checked = false;
			this.mBtnEditText.DatabaseKey = "Edit.AddMoreText";
			this.mBtnEditText.FontCategory = (TextCategory)11;
			this.mBtnEditText.Hilighted = false;
			this.mBtnEditText.IdentifierForControl = null;
			this.mBtnEditText.Location = new Point(20, 190);
			this.mBtnEditText.Name = "mBtnEditText";
			this.mBtnEditText.SecureLogging = false;
			this.mBtnEditText.Size = new Size(191, 153);
			this.mBtnEditText.StaticContentControl = true;
			this.mBtnEditText.TabIndex = 107;
			this.mBtnEditText.Tag = "editText";
			this.mBtnEditText.Text = "mBtnEditText";
			this.mBtnEditText.TextAlign = ContentAlignment.TopCenter;
			this.mBtnEditText.TextAlignLocked = false;
			this.mBtnEditText.TextColorKey = "Form.SmallButtonLabel";
			this.mBtnEditText.TextDatabaseKey = "Edit.ChangeText";
			this.mBtnEditText.TextFontCategory = (TextCategory)11;
			this.mBtnEditText.TextImageRelation = TextImageRelation.ImageAboveText;
			this.mBtnEditText.TextMargin = 0;
			this.mBtnEditText.TextOpacity = 255;
			this.mBtnEditText.TextTrimming = StringTrimming.Word;
			this.mBtnEditText.TextUseParentText = false;
			this.mBtnEditText.Trimming = StringTrimming.Word;
			this.mBtnEditText.UseVisualStyleBackColor = true;
			this.mBtnEditText.Click += new EventHandler(this.any_button_Click);
			this.separater2.DatabaseKey = "Common.PanelLine";
			this.separater2.IdentifierForControl = "Common.PanelLine";
			this.separater2.Location = new Point(7, 754);
			this.separater2.Name = "separater2";
			this.separater2.Size = new Size(425, 10);
			this.separater2.StaticContentControl = false;
			this.separater2.TabIndex = 108;
			this.separater2.Click += new EventHandler(this.textOverride_Click);
			this.AutoScaleBaseSize = new Size(5, 13);
			this.BackColor = Color.FromArgb(224, 224, 224);
			base.ClientSize = new Size(438, 981);
			base.ControlBox = false;
			base.Controls.Add(this.separater2);
			base.Controls.Add(this.mBtnLarger);
			base.Controls.Add(this.mBtnSmaller);
			base.Controls.Add(this.mBtnEditText);
			base.Controls.Add(this.mBtnAddText);
			base.Controls.Add(this.mBtnDeleteText);
			base.Controls.Add(this.mBtnAlignment);
			base.Controls.Add(this.mBtnNextFont);
			base.Controls.Add(this.mBtnPosition);
			base.Controls.Add(this.mBtnNextColor);
			base.Controls.Add(this.arrowLabel);
			base.Location = new Point(704, 79);
			base.Name = "TextOptionsPanelXL";
			this.Text = "TextOptionsPanelXL";
			base.TopMost = true;
			base.Activated += new EventHandler(this.FormEditPagePanel_Activated);
			base.Controls.SetChildIndex(this.arrowLabel, 0);
			base.Controls.SetChildIndex(this.mBtnNextColor, 0);
			base.Controls.SetChildIndex(this.mBtnPosition, 0);
			base.Controls.SetChildIndex(this.mBtnNextFont, 0);
			base.Controls.SetChildIndex(this.mBtnAlignment, 0);
			base.Controls.SetChildIndex(this.mBtnDeleteText, 0);
			base.Controls.SetChildIndex(this.mBtnAddText, 0);
			base.Controls.SetChildIndex(this.mBtnEditText, 0);
			base.Controls.SetChildIndex(this.mBtnSmaller, 0);
			base.Controls.SetChildIndex(this.mBtnLarger, 0);
			base.Controls.SetChildIndex(this.separater2, 0);
			base.ResumeLayout(false);
		}

		public override void okButton_Click(object sender, EventArgs e)
		{
			// Hides the panel without disposing it; the controller tells panels apart by Name,
			// which InitializeComponent sets to "TextOptionsPanelXL".
			this.Visible = false;
			this._controller.editPanelClosedNamed(this.Name);
		}

		private void FormEditPagePanel_Activated(object sender, EventArgs e)
		{
		}

		public void UpdateButtons()
		{
			this.mBtnLarger.Enabled = this._controller.sizeUpEnabled;
			this.mBtnSmaller.Enabled = this._controller.sizeDownEnabled;
			this.mBtnNextColor.Enabled = this._controller.colorEnabled;
			this.mBtnNextFont.Enabled = this._controller.fontEnabled;
			this.mBtnPosition.Enabled = this._controller.positionEnabled;
			this.mBtnAlignment.Enabled = this._controller.alignmentEnabled;
			this.mBtnAddText.Enabled = this._controller.addTextEnabled;
			this.mBtnEditText.Enabled = this._controller.editTextEnabled;
			this.mBtnDeleteText.Enabled = this._controller.deleteTextEnabled;
			// The override is applied after the controller's flags so it wins for these four
			// buttons; size, add, edit and delete still follow the controller.
			if (TextOptionsPanelXL.textOverrideEnabled)
			{
				this.mBtnNextColor.Enabled = true;
				this.mBtnNextFont.Enabled = true;
				this.mBtnPosition.Enabled = true;
				this.mBtnAlignment.Enabled = true;
			}
		}

		/// <summary>
		/// Matches are exact and case-sensitive ("nextfont" is all lower case, "nextColor" is not);
		/// a null or unknown name changes nothing. These names differ from the Tag strings sent by
		/// any_button_Click, such as "textFont".
		/// </summary>
		public void SetButtonState(string name, bool state)
		{
			try
			{
				string buttonName;
				if ((buttonName = name) != null)
				{
					if (buttonName == "position")
					{
						this.mBtnPosition.Enabled = state;
					}
					else if (buttonName == "larger")
					{
						this.mBtnLarger.Enabled = state;
					}
					else if (buttonName == "smaller")
					{
						this.mBtnSmaller.Enabled = state;
					}
					else if (buttonName == "alignment")
					{
						this.mBtnAlignment.Enabled = state;
					}
					else if (buttonName == "nextfont")
					{
						this.mBtnNextFont.Enabled = state;
					}
					else if (buttonName == "nextColor")
					{
						this.mBtnNextColor.Enabled = state;
					}
					else if (buttonName == "addText")
					{
						this.mBtnAddText.Enabled = state;
					}
					else if (buttonName == "editText")
					{
						this.mBtnEditText.Enabled = state;
					}
					else if (buttonName == "deleteText")
					{
						this.mBtnDeleteText.Enabled = state;
					}
				}
			}
			catch (Exception ex)
			{
				this._logger.LogErr("Problem disabling button {0}, {1}", new object[]
				{
					name,
					ex.ToString()
				});
			}
		}

		protected virtual void any_button_Click(object sender, EventArgs e)
		{
			// The controller receives the Tag set in InitializeComponent, for example "textLarger"
			// or "deleteText". The larger and smaller buttons also route their AutoClick events,
			// configured at 10 per second, through here.
			this._controller.anybuttonclicked(((ImageButton)sender).Tag.ToString());
		}

		private void textOverride_Click(object sender, EventArgs e)
		{
			this.textOverrideClickCount++;
			// Clicks 1 and 2 only count; on click 3 the count is 3 > 2, so it resets to 0 and
			// flips the override, then refreshes the buttons.
			if (this.textOverrideClickCount > 2)
			{
				this.textOverrideClickCount = 0;
				if (!TextOptionsPanelXL.textOverrideEnabled)
				{
					TextOptionsPanelXL.textOverrideEnabled = true;
				}
				else
				{
					TextOptionsPanelXL.textOverrideEnabled = false;
				}
				this.UpdateButtons();
			}
		}
	}
}
