/*
 * Lets the user pick a country calling code from a scrolling list in a modal dialog, and reports
 * the chosen country code and which button closed it. ShowDialog loads data through the helper and
 * adds one label row per entry. It preselects the row matching CountryCode, or the "USA" row if
 * there is no match, then rounds the form's corners and shows it. Clicking a row stores that row's
 * code. OK or Cancel sets ButtonPressed and DialogResult, then unhooks and empties the list and
 * closes. Callers set CountryCode (and optionally MessageText and CornerRadius) before ShowDialog
 * and read CountryCode afterwards.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// Dialog that lets the user choose a country calling code.
	/// </summary>
	public class CountryCallingCodeDialogXL : DialogBaseForm
	{
		#region Declarations
		[CLSCompliant(false)]
		protected TransparentLabel message_Label;
		[CLSCompliant(false)]
		protected ImageButton ok_Button;
		[CLSCompliant(false)]
		protected ImageButton cancel_Button;
		[CLSCompliant(false)]
		protected TransparentLabel ok_Label;
		[CLSCompliant(false)]
		protected TransparentLabel cancel_Label;
        [CLSCompliant(false)]
        protected int _cornerRadius = 1;

        /// <summary>
        /// Holds the clicked button's Tag as a number: 1 for OK, 2 for Cancel, and 0 until a button
        /// is clicked.
        /// </summary>
        private int _buttonIndex;
        private SmoothScrollBox countryScrollBox;

        private LoggingHelper _logger;
        private const string COUNTRY_CODE_DEFAULT = "USA";  // default country code
        /// <summary>
        /// Holds the code to preselect when ShowDialog starts. A row click then overwrites it, even
        /// if the user later presses Cancel.
        /// </summary>
        private string _currentCountryCode = "USA";            // the selected country code
         
        private CountryCallingCodeHelper _helper;
		#endregion

		#region Constructors
		/// <summary>
		/// Default constructor
		/// </summary>
		public CountryCallingCodeDialogXL()
		{
            InitializeComponent();
            _logger = new LoggingHelper("CountryCallingCodeDialogXL");
            _helper = new CountryCallingCodeHelper();
		}
		#endregion
        
		#region Windows Dialog Designer generated code
        private void InitializeComponent()
        {
            this.message_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ok_Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.cancel_Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.countryScrollBox = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.SuspendLayout();
            // 
            // message_Label
            // 
            this.message_Label.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.message_Label.DatabaseKey = "CountryCallingCodeDialog.MakeChoice";
            this.message_Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.message_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.message_Label.ForeColor = System.Drawing.Color.White;
            this.message_Label.IdentifierForControl = null;
            this.message_Label.Location = new System.Drawing.Point(128, 25);
            this.message_Label.Name = "message_Label";
            this.message_Label.Size = new System.Drawing.Size(515, 49);
            this.message_Label.StaticContentControl = true;
            this.message_Label.TabIndex = 14;
            this.message_Label.Text = "label";
            this.message_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.message_Label.TextAlignLocked = false;
            this.message_Label.TextColorKey = null;
            this.message_Label.TextDatabaseKey = "CountryCallingCodeDialog.MakeChoice";
            this.message_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.message_Label.TextMargin = 0;
            this.message_Label.TextOpacity = 255;
            this.message_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.message_Label.TextUseParentText = true;
            this.message_Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ok_Button
            // 
            this.ok_Button.BackColor = System.Drawing.SystemColors.Control;
            this.ok_Button.DatabaseKey = "Dialog.Primary";
            this.ok_Button.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.ok_Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.ok_Button.Hilighted = false;
            this.ok_Button.IdentifierForControl = null;
            this.ok_Button.Location = new System.Drawing.Point(390, 680);
            this.ok_Button.Name = "ok_Button";
            this.ok_Button.SecureLogging = false;
            this.ok_Button.Size = new System.Drawing.Size(300, 88);
            this.ok_Button.StaticContentControl = true;
            this.ok_Button.TabIndex = 11;
            this.ok_Button.Tag = "1";
            this.ok_Button.Text = "ok_Button";
            this.ok_Button.TextAlignLocked = false;
            this.ok_Button.TextColorKey = "Common.White";
            this.ok_Button.TextDatabaseKey = "Navigate.Save";
            this.ok_Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.ok_Button.TextMargin = 0;
            this.ok_Button.TextOpacity = 255;
            this.ok_Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ok_Button.TextUseParentText = false;
            this.ok_Button.Trimming = System.Drawing.StringTrimming.Word;
            this.ok_Button.UseVisualStyleBackColor = false;
            this.ok_Button.Click += new System.EventHandler(this.myButtonClick);
            // 
            // cancel_Button
            // 
            this.cancel_Button.BackColor = System.Drawing.SystemColors.Control;
            this.cancel_Button.BorderVisible = true;
            this.cancel_Button.DatabaseKey = "Dialog.Secondary";
            this.cancel_Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cancel_Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.cancel_Button.Hilighted = false;
            this.cancel_Button.IdentifierForControl = null;
            this.cancel_Button.Location = new System.Drawing.Point(60, 680);
            this.cancel_Button.Name = "cancel_Button";
            this.cancel_Button.SecureLogging = false;
            this.cancel_Button.Size = new System.Drawing.Size(300, 88);
            this.cancel_Button.StaticContentControl = true;
            this.cancel_Button.TabIndex = 7;
            this.cancel_Button.Tag = "2";
            this.cancel_Button.Text = "cancel_Button";
            this.cancel_Button.TextAlignLocked = false;
            this.cancel_Button.TextColorKey = "Common.VelnetoRed";
            this.cancel_Button.TextDatabaseKey = "Common.Cancel";
            this.cancel_Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.cancel_Button.TextMargin = 0;
            this.cancel_Button.TextOpacity = 255;
            this.cancel_Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.cancel_Button.TextUseParentText = false;
            this.cancel_Button.Trimming = System.Drawing.StringTrimming.Word;
            this.cancel_Button.UseVisualStyleBackColor = false;
            this.cancel_Button.Click += new System.EventHandler(this.myButtonClick);
            // 
            // countryScrollBox
            // 
            this.countryScrollBox.AllowDeselection = true;
            this.countryScrollBox.AllowScrollWrap = false;
            this.countryScrollBox.AllowSlideScrolling = false;
            this.countryScrollBox.BackgroundImageKey = "FormSelectInputsByGroup.TabBackgroundShort";
            this.countryScrollBox.BorderAroundScrollList = 5;
            this.countryScrollBox.BorderBetweenControls = 5;
            this.countryScrollBox.BorderBetweenRows = 5;
            this.countryScrollBox.BorderSize = 5;
            this.countryScrollBox.DownButtonImageKey = "Common.ScrollArrowDown";
            this.countryScrollBox.EnhanceSlideScrollingControl = 0;
            this.countryScrollBox.HideScrollBar = true;
            this.countryScrollBox.HorizontalBuffer = 5;
            this.countryScrollBox.ImageKeyBackground = "FormSelectInputsByGroup.TabBackgroundShort";
            this.countryScrollBox.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            this.countryScrollBox.ImageKeyDownButton = "Common.ScrollArrowDown";
            this.countryScrollBox.ImageKeyScrollBar = "FormSelectInputsByGroup.VerticalScrollBar2";
            this.countryScrollBox.ImageKeyScrollKnob = "FormBorderComposition.VertTrackKnob";
            this.countryScrollBox.ImageKeySelectionBox = "ContactItem.BackgroundSelected";
            this.countryScrollBox.ImageKeyUpButton = "Common.ScrollArrowUp";
            this.countryScrollBox.LeftMargin = 0;
            this.countryScrollBox.Location = new System.Drawing.Point(24, 85);
            this.countryScrollBox.Name = "countryScrollBox";
            this.countryScrollBox.NumberOfSelectedRow = -1;
            this.countryScrollBox.PauseLayoutRedrawing = false;
            this.countryScrollBox.PauseUpdating = false;
            this.countryScrollBox.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.ScrollBarNotExisting;
            this.countryScrollBox.ScrollBarImageKey = "FormSelectInputsByGroup.VerticalScrollBar2";
            this.countryScrollBox.ScrollingAmount = 3;
            this.countryScrollBox.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.ScrollBarNotExisting;
            this.countryScrollBox.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.ScrollingVertical;
            this.countryScrollBox.ScrollingSpeed = 20;
            this.countryScrollBox.ScrollingSteps = 3;
            this.countryScrollBox.ScrollKnobImageKey = "FormBorderComposition.VertTrackKnob";
            this.countryScrollBox.SelectedRow = -1;
            this.countryScrollBox.SelectionAlwaysVisible = false;
            this.countryScrollBox.ShowSelectedRow = true;
            this.countryScrollBox.Size = new System.Drawing.Size(699, 567);
            this.countryScrollBox.TabIndex = 73;
            this.countryScrollBox.TopMargin = 0;
            this.countryScrollBox.TopRowAlwaysSelected = false;
            this.countryScrollBox.UpButtonImageKey = "Common.ScrollArrowUp";
            this.countryScrollBox.UseDeselection = true;
            this.countryScrollBox.UseDividers = false;
            this.countryScrollBox.UseScrollWrap = false;
            this.countryScrollBox.UseSelectedRow = true;
            this.countryScrollBox.UseSelectionAlwaysVisible = false;
            this.countryScrollBox.UseSlideScrolling = false;
            this.countryScrollBox.UseSnapToGrid = true;
            this.countryScrollBox.UseTopRowAlwaysSelected = false;
            this.countryScrollBox.UseVerticalDivider = false;
            this.countryScrollBox.VerticalBuffer = 5;
            this.countryScrollBox.VerticalDividerImageKey = "FormOrderSettings.ScrollboxLine";
            // 
            // CountryCallingCodeDialogXL
            // 
            this.BackgroundDatabaseKey = "Dialog.Background.Question";
            this.ClientSize = new System.Drawing.Size(750, 800);
            this.Controls.Add(this.countryScrollBox);
            this.Controls.Add(this.message_Label);
            this.Controls.Add(this.cancel_Button);
            this.Controls.Add(this.ok_Button);
            this.DoubleBuffered = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "CountryCallingCodeDialogXL";
            this.Controls.SetChildIndex(this.ok_Button, 0);
            this.Controls.SetChildIndex(this.cancel_Button, 0);
            this.Controls.SetChildIndex(this.message_Label, 0);
            this.Controls.SetChildIndex(this.countryScrollBox, 0);
            this.ResumeLayout(false);

        }
		#endregion

		#region Public Functions
		/// <summary>
		/// Shows the country calling code dialog modally, blocking all input to the
		/// app until it is closed.
		/// </summary>
		/// <returns> DialogResult.OK / DialogResult.Cancel </returns> 
		public new DialogResult ShowDialog()
        {
            try
            {
                // Data is reloaded and the rows rebuilt on every call, so the list reflects the
                // helper's current state.
                _helper.LoadData();
                countryScrollBox.RemoveAllRows();
                // Resets the designer's scroll bar setting to the enum's zero value.
                countryScrollBox.ScrollingAppearance = default(ScrollBarType);
                countryScrollBox.UseSlideScrolling = true;
                // The handler is attached on each call and detached in myButtonClick.
                countryScrollBox.ClickEvent += new ClickEventHandler(countryScrollBox_Click);

                if (_helper.CountryCallingCodePrefixList.Count > 0)
                {
                    int i = 0;
                    int idx = -1;
                    int idx2 = -1;
                    // i increases once per added row, so it equals the row index that
                    // ScrollUntilRowVisible and NumberOfSelectedRow expect.
                    foreach (string key in _helper.CountryCallingCodePrefixList.Keys)
                    {
                        CountryCallingCodeInfo codePrefix = _helper.GetCountryCallingCodePrefix(key);

                        // Both sides are upper-cased, so "usa" and "USA" match. The constant below
                        // is already upper case, so it needs no conversion.
                        if (codePrefix.CountryCode.ToUpper() == CountryCode.ToUpper())
                        {
                            // select the current country code
                            idx = i;
                        }
                        if (codePrefix.CountryCode.ToUpper() == COUNTRY_CODE_DEFAULT)
                        {
                            // by default select country "United States"
                            idx2 = i;
                        }

                        AddItemToScrollBox(codePrefix);
                        i++;
                    }

                    // An exact match wins over the default. For example, if CountryCode is not in
                    // the list and "USA" is row 40, row 40 is selected. If neither is found, no
                    // row is selected.
                    if (idx < 0 && idx2 >= 0)
                    {
                        idx = idx2;
                    }
                    if (idx >= 0)
                    {
                        // Scrolls first so the selected row is on screen when the selection is
                        // applied.
                        countryScrollBox.ScrollUntilRowVisible(idx);
                        countryScrollBox.NumberOfSelectedRow = idx;
                    }
                }

                SetRegion();
                return base.ShowDialog();
            }
            catch (Exception e)
            {
                // Any failure, including in LoadData, is logged with only its message, and the
                // dialog is reported as cancelled without being shown.
                _logger.LogErr("ShowDialog {0}", e.Message);
            }
            return DialogResult.Cancel;
        }

        /// <summary>
        /// Selected Country Code property
        /// </summary>
        public string CountryCode
        {
            get { return _currentCountryCode; }
            set { _currentCountryCode = value; }
        }

		/// <summary>
		/// gets and sets the index of the button that the user pressed
		/// </summary>
		public int ButtonPressed
		{
			get { return _buttonIndex; }
			set
			{
				_buttonIndex = value;
			}
        }

		/// <summary>
		/// Sets the database key of the message displayed to the user
		/// </summary>
		public string MessageText
		{
			set
			{
				message_Label.TextDatabaseKey = value;
			}
		}

		/// <summary>
		/// Sets the radius of the corners of the dialog.
		/// The dialog will have rounded corners if this is set explicitly.
		/// </summary>
		public int CornerRadius
		{
			set
			{
				// set the corner radius
				_cornerRadius = value;
			}
        }
        #endregion

		#region Private Functions
		/// <summary>
		/// Makes the current form have rounded corners
		/// </summary>
		private void SetRegion()
		{
			// create the rectangular areas that are needed
			RectangleF rect = new RectangleF(0, 0, Width, Height);
			RectangleF curveRect = new RectangleF(0, 0, _cornerRadius, _cornerRadius);

			// set up the graphics path
			GraphicsPath path = new GraphicsPath();
			// Quarter arcs are traced clockwise from the top-left corner: 180° for top-left, 270°
			// for top-right, 0° for bottom-right and 90° for bottom-left. Moving curveRect between
			// the calls places each arc in its corner.
			path.AddArc(curveRect, 180, 90);
			curveRect.X = rect.Right - _cornerRadius;
			path.AddArc(curveRect, 270, 90);
			curveRect.Y = rect.Bottom - _cornerRadius;
			path.AddArc(curveRect, 0, 90);
			curveRect.X = 0;
			path.AddArc(curveRect, 90, 90);
			// CloseFigure and the path's joins between consecutive arcs supply the straight edges.
			path.CloseFigure();

			// set the region
			Region = new Region(path);
		}

		/// <summary>
		/// Event handler that handles clicking on the okay and cancel buttons
		/// </summary>
		/// <param name="sender">who sent the event</param>
		/// <param name="e">Data that is associated with the event</param>
		private void myButtonClick(object sender, System.EventArgs e)
		{
			// retrieve which button the user pressed
            ImageButton buttonPressed = sender as ImageButton;
           
            if(buttonPressed != null)
            {
                // The designer sets the Tags to "1" for OK and "2" for Cancel.
                ButtonPressed = Int32.Parse((string)buttonPressed.Tag);
                _logger.LogInfo("Button clicked: Tag[{0}] Name[{1}]", ButtonPressed, buttonPressed.Name);
                // Only Tag 1 yields OK; every other value yields Cancel.
                DialogResult = (ButtonPressed == 1) ? DialogResult.OK : DialogResult.Cancel;
            }

            if (countryScrollBox != null)
            {
                countryScrollBox.ClickEvent -= new ClickEventHandler(countryScrollBox_Click);
                countryScrollBox.RemoveAllRows();
                // Once this field is null, a later ShowDialog on the same instance fails at
                // RemoveAllRows, goes to the catch block and returns Cancel.
                countryScrollBox = null;

            }
            // close the dialog
            Close();
		}

        private void countryScrollBox_Click(int row)
        {

            // Each row holds exactly one control, the label built in AddItemToScrollBox, whose Tag
            // is the row's country code.
            TransparentLabel _codePrefix_Label = countryScrollBox.GetControlsInRow(row)[0] as TransparentLabel;
            _currentCountryCode = (string)_codePrefix_Label.Tag;
        }

        private void AddItemToScrollBox(CountryCallingCodeInfo info)
        {
            ArrayList controlsList = new ArrayList();
            TransparentLabel _codePrefix_Label = new TransparentLabel();
            _codePrefix_Label.Size = new Size(700, 32);
            int maxLength = 28;
            // The localized country name is padded or cut to exactly 28 characters. A 35-character
            // name loses its last 7, and a 10-character name gains 18 spaces.
            string subString = MediaSupport.Instance.GetTextString(info.CountryName).PadRight(maxLength).Substring(0, maxLength);

            // Right-aligns the code in 4 characters and "+" plus the prefix in 6. For example,
            // "USA" with prefix 1 becomes " USA" followed by "    +1".
            _codePrefix_Label.Text = String.Format("{0}{1,4}{2,6}", subString, info.CountryCode, "+" + info.CountryDialPrefix);
            _codePrefix_Label.FontCategory = TextCategory.Display;
            _codePrefix_Label.ImageAlign = ContentAlignment.MiddleLeft;
            // countryScrollBox_Click reads this Tag back to set the selected country code.
            _codePrefix_Label.Tag = info.CountryCode;

            controlsList.Add(_codePrefix_Label);

            countryScrollBox.AddControls(controlsList);
        }
		#endregion
    }
}
