/*
 * Shows the available fonts as scrollable rows, each made of a toggle button, a numbered spacer
 * label and a sample of the user's text drawn in that font. Both constructors cut the incoming
 * text down to one sample line and build the font list from the controller, with the second also
 * adding extra fonts while skipping duplicates. They then size the button and label arrays to that
 * list and build the rows. Clicking a row's button or label checks that button, unchecks the
 * others and sends the font name and index to the controller, which re-renders the image. The
 * fonts list, both control arrays, the Tag strings and _selectedFontIndex are all matched by the
 * same index, so they must stay in step.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using Velneto.PM.Views.ImageEdit;
using System.Collections.Generic;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.PM.GUIComponents;
namespace Velneto.PM.Views.ImageEdit
{
	public class FontSelectionPanel2XL : KioskPanelBaseXL
	{
		private const int MaxNumFonts = 8;

		private LoggingHelper _logger = new LoggingHelper("FontSelectionDialog");
		private ITextEditPanel _textPanelController = null;
		private ImageToggleButton[] _fontButtons = null;
		private TransparentLabel[] _fontLabels = null;
		/// <summary>
		/// Index into fonts of the checked row; seeded from the controller's CurrentFontNum and
		/// then changed by clicks and by UpdateButtons.
		/// </summary>
		private int _selectedFontIndex = 0;

		private System.ComponentModel.IContainer components; 
		/// <summary>
		/// The single line of sample text that every font label displays.
		/// </summary>
		private string _theText = null;

		private SmoothScrollBox smoothScroll;
		/// <summary>
		/// Only names that passed IsFontValid, kept in load order; a name's position here is its
		/// row's Tag value and the font number reported to the controller.
		/// </summary>
		private List<string> fonts = new List<string>();
		private bool _slidingPanels = false;

		public FontSelectionPanel2XL(ITextEditPanel textPanelController, string theText, bool slidingPanels)
		{
			
			// Null, empty, or exactly five CRLF pairs fall back to the localized default text; any
			// other text is cut to its first non-empty line, so "\r\n\r\nHello\nWorld" splits into
			// "", "", "Hello", "World" and gives "Hello". If every piece is empty, as with "\n\n",
			// the loop never breaks and the text is kept as passed in, newlines included.
			if ((theText == "\r\n\r\n\r\n\r\n\r\n") || theText == null  || theText == "")
			{
				theText = MediaSupport.Instance.GetTextString("MyGreetings.YourText");
			}
			else
			{
				string[] substrings = Regex.Split(theText, "\r?\n");
				int i = 0;
				for(i = 0; i < substrings.Length ; i ++)
				{
					if(substrings[i].Length > 0)
					{
						theText = substrings[i];
						break;
					}
				}
			}
			
			_theText = theText;
			_slidingPanels = slidingPanels;
			// Must run before UpdateButtons1, which adds the rows to the scroll box created here.
			InitializeComponent();
			
			// We position this panel to slide out from the right side of the screen
			Location = new System.Drawing.Point(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - this.Width, 89);
			
			_textPanelController = textPanelController;

			// Necessary so that the dialog will know which font button to highlight
			LoadFonts();
			// The arrays are sized only after the font list is complete, because UpdateButtons1
			// fills exactly one slot per entry in fonts.
			int numFonts = fonts.Count;
			_fontButtons = new ImageToggleButton[numFonts];
			_fontLabels = new TransparentLabel[numFonts];
			_selectedFontIndex = _textPanelController.CurrentFontNum;

			// Set the visual state
			UpdateButtons1();

			// Assigns the title text key used by the base panel.
			setTitle = "Edit.StyleLabel";			
					
		}

		/// <summary>
		/// Used when additional fonts have already been downloaded and saved to disk.
		/// The fonts supplied by the controller are loaded first, then any new fonts
		/// not yet in the list are added.
		/// </summary>
		/// <param name="textPanelController"></param>
		/// <param name="newFonts"></param>
		/// <param name="theText"></param>
		/// <param name="slidingPanels"></param>
		public FontSelectionPanel2XL(ITextEditPanel textPanelController, List<string> newFonts, string theText, bool slidingPanels)
		{
			
			// Same text reduction as the first constructor.
			if ((theText == "\r\n\r\n\r\n\r\n\r\n") || theText == null  || theText == "")
			{
				theText = MediaSupport.Instance.GetTextString("MyGreetings.YourText");
			}
			else
			{
				string[] substrings = Regex.Split(theText, "\r?\n");
				int i = 0;
				for(i = 0; i < substrings.Length ; i ++)
				{
					if(substrings[i].Length > 0)
					{
						theText = substrings[i];
						break;
					}
				}
			}
			
			_theText = theText;
			_slidingPanels = slidingPanels;
			InitializeComponent();
			
			// We position this panel to slide out from the right side of the screen
			Location = new System.Drawing.Point(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - this.Width, 89);
			
			_textPanelController = textPanelController;

			// Necessary so that the dialog will know which font button to highlight
			LoadFonts();
			// Runs after LoadFonts, so the controller's fonts keep the lower indices and only
			// names not already listed are appended; the arrays below are sized to the combined
			// count.
			AddNewFonts(newFonts);

			int numFonts = fonts.Count;
			_fontButtons = new ImageToggleButton[numFonts];
			_fontLabels = new TransparentLabel[numFonts];
			_selectedFontIndex = _textPanelController.CurrentFontNum;

			// Set the visual state
			UpdateButtons1();

			setTitle = "Edit.StyleLabel";			
					
		}
				
				
		/// <summary>
		/// If the controller does not implement IProvideFontNameList, fonts stays empty and the
		/// panel shows no rows.
		/// </summary>
		void LoadFonts ()
		{
			// Retrieve font name list from controller
			IProvideFontNameList controller = _textPanelController as IProvideFontNameList;
			if (controller != null)
			{
				List<string> fontNameList = controller.FontNameList;
				foreach(string font in fontNameList)
				{
					AddFont(font);
				}
			}			
		}
				

		/// <summary>
		/// We want to list all fonts whether custom or not, so verify that the font can in fact be created as expected
		/// </summary>
		private void AddFont(string font)
		{
			if(IsFontValid(font))
			{
				fonts.Add(font);
			}
		}

		/// <summary>
		/// Changing the size of the font itself is not the intention of this method, 
		/// and that is why we only pass 14 into new Font(family, 14, fontstyle).
		/// If the font cannot be created as the original font name requested, then we fail and will create a diffent font.
		/// (Eg. Font name "abc" will create a font with the default font, and will entirely different from requested)
		/// </summary>
		/// <param name="font"></param>
		/// <returns></returns>
		private bool IsFontValid(string font)
		{
			// A font counts as valid when the created Font's Name equals its OriginalFontName;
			// GDI+ substitutes another family when the requested one cannot be created, so a
			// mismatch means substitution and the name is logged and skipped.
			bool isValid = true;

			string fontName = font;
			FontStyle fontStyle = FontStyle.Regular;
			// With else-if, a font configured as both bold and italic is tested as bold only,
			// while UpdateButtons1 combines both styles for the row itself.
			if (FontAttributesHelper.GetBold(fontName))
			{
				fontStyle |= FontStyle.Bold;
			}
			else if (FontAttributesHelper.GetItalic(fontName))
			{
				fontStyle |= FontStyle.Italic;
			}
			String family = FontAttributesHelper.GetFontFamily(fontName);

			// Same 14-point size as the rows built in UpdateButtons1, since only the family and
			// style matter for this check.
			Font fontItem = new Font(family, 14, fontStyle);
			String createdFontName = fontItem.Name.ToString();
			String originalFontName = fontItem.OriginalFontName.ToString();
			if (!createdFontName.Equals(originalFontName))
			{
				isValid = false;
				_logger.LogErr("Attempt to create new font {0}, resulted in creating font {1}. Font will not be added to font list.",
					originalFontName, createdFontName);
			}

			return isValid;
		}
		

		/// <summary>
		/// Compares each new name with the current list by exact string. Because accepted names
		/// join fonts as they go, a name repeated within newFonts is added only once: with fonts =
		/// [A] and newFonts = [B, B], the first B is added and the second is skipped.
		/// </summary>
		private void AddNewFonts(List<string> newFonts)
		{
			bool shouldAdd = true;

			foreach(string item in newFonts)
			{
				shouldAdd = true;
				
				foreach(string fontItem in this.fonts)
				{
					if(fontItem.ToString().Equals(item.ToString()))
					{
						shouldAdd = false;
					}
				}
				
				if(shouldAdd)
				{
					AddFont(item.ToString());
				}
			}
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			this.smoothScroll.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Normal;
			this.smoothScroll.ScrollBarImageKey = "FormSelectInputsByGroup.VerticalScrollBar2";
			this.smoothScroll.ScrollingAmount = 1;
			this.smoothScroll.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Normal;
			this.smoothScroll.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
			this.smoothScroll.ScrollingSpeed = 0;
			this.smoothScroll.ScrollingSteps = 5;
			this.smoothScroll.ScrollKnobImageKey = "FormBorderComposition.VertTrackKnob";
			this.smoothScroll.SelectedRow = -1;
			this.smoothScroll.SelectionAlwaysVisible = true;
			this.smoothScroll.ShowSelectedRow = false;
			this.smoothScroll.Size = new System.Drawing.Size(355, 743);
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
			this.smoothScroll.ClickEvent += new Velneto.RetailPlatform.Gui.WinForm.ClickEventHandler(this.OnClickEvent);
			// 
			// FontSelectionPanel2XL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.ClientSize = new System.Drawing.Size(438, 981);
			this.ControlBox = false;
			this.Controls.Add(this.smoothScroll);
			this.Location = new System.Drawing.Point(0, 0);
			this.MinimizeBox = false;
			this.Name = "FontSelectionPanel2XL";
			this.Text = "FontSelectionPanel2XL";
			this.Controls.SetChildIndex(this.smoothScroll, 0);
			this.ResumeLayout(false);

		}
		#endregion

		#region "Font Button Event Processors"
		/// <summary>
		/// The button's Tag holds its row index as a string. Every row is visited so that exactly
		/// the clicked button ends up checked before the controller is told about the new font.
		/// </summary>
		private void fontButton_Click(object sender, EventArgs e)
		{
			string tag = ((ImageToggleButton)sender).Tag.ToString();
			int fontNum = Convert.ToInt32(tag);

			for (int i = 0; i < fonts.Count; i++)
			{
				if (i == fontNum)
				{
					_fontButtons[i].Checked = true;
					_selectedFontIndex = fontNum;
					_fontButtons[i].Invalidate();
				}
				else
				{
					_fontButtons[i].Checked = false;
					_fontButtons[i].Invalidate();
					_fontButtons[i].Invalidate();
				}
			}
			base.Update();

			// fonts is indexed by the same Tag value, so the name sent matches the index sent on
			// the next line.
			_textPanelController.CurrentFont = fonts[int.Parse(tag)].ToString();
			_textPanelController.CurrentFontNum = fontNum;
			_textPanelController.RenderImage();
		}
		#endregion
		#region "FontLabel Event Processors"
		/// <summary>
		/// Mirrors fontButton_Click so that tapping the sample text selects the font just as
		/// tapping its button does.
		/// </summary>
		private void fontLabel_Click(object sender, EventArgs e)
		{
			string tag = ((TransparentLabel)sender).Tag.ToString();
			int fontNum = Convert.ToInt32(tag);

			for (int i = 0; i < fonts.Count; i++)
			{
				if (i == fontNum)
				{
					_fontButtons[i].Checked = true;
					_selectedFontIndex = fontNum;
					_fontButtons[i].Invalidate();
				}
				else
				{
					_fontButtons[i].Checked = false;
					_fontButtons[i].Invalidate();
					_fontButtons[i].Invalidate();
				}
			}
			base.Update();

			_textPanelController.CurrentFont = fonts[int.Parse(tag)].ToString();
			_textPanelController.CurrentFontNum = fontNum;
			_textPanelController.RenderImage();
		}
		#endregion 

		
		#region "Initial setup of panel"
		/// <summary>
		/// When the dialog's state changes initially, this method updates the highlighting in the UI
		/// </summary>
		public void UpdateButtons()
		{
			// Any exception is caught and logged, for example an index error when no rows were
			// built and the fallback below indexes the empty button array.
			try
			{
				int i;
				for (i = 0; i < fonts.Count; i++)
				{
					_fontButtons[i].Checked = false;
					_fontButtons[i].Invalidate();
					_fontButtons[i].Invalidate();
				}

				// Find the font that matches the name that was passed in to us on construction
				// This is the font that is currently in use either by default or by the last
				// font selected and used to transform the text.
				bool isExactFontNameMatch = false;
				// First pass looks for an exact match between the controller's current font name
				// and a label's resolved family name.
				for (i = 0; i < fonts.Count; i++)
				{
					if (_textPanelController.CurrentFont.ToString().Equals(_fontLabels[i].Font.Name.ToString()))
					{
						isExactFontNameMatch = true;
						_fontButtons[i].Checked = true;
						_selectedFontIndex = i;
						_fontButtons[i].Invalidate();
						smoothScroll.ScrollUntilRowVisible(i);
						break;
					}
				}

				if (!isExactFontNameMatch)
				{
					// Second pass accepts a current name that contains a label's family name: a
					// current font "Arial Bold" matches the first row whose family resolved to
					// "Arial".
					for (i = 0; i < fonts.Count; i++)
					{
						if (_textPanelController.CurrentFont.ToString().Contains(_fontLabels[i].Font.Name.ToString()))
						{
							isExactFontNameMatch = true;
							_fontButtons[i].Checked = true;
							_selectedFontIndex = i;
							_fontButtons[i].Invalidate();
							smoothScroll.ScrollUntilRowVisible(i);
							break;
						}
					}

				}

				// With no match, the previously selected index stays checked and scrolled into
				// view.
				if (!isExactFontNameMatch)
				{
					// This font does not exist in this kiosk, so just keep the currently selected font
					_fontButtons[_selectedFontIndex].Checked = true;
					_fontButtons[_selectedFontIndex].Invalidate();
					smoothScroll.ScrollUntilRowVisible(_selectedFontIndex);
					_logger.LogWarn("No font match for the current selection:  {0}.  Using default font: MS Sans Serif", _textPanelController.CurrentFont.ToString());
				}

				base.Update();
			}
			catch (Exception ex)
			{
				_logger.LogErr("Error updating buttons in font selection panel 2 {0}", ex.ToString());
			}
		}

		/// <summary>
		/// Hides the panel and reports its Name so the controller knows which edit panel closed.
		/// </summary>
		public override void okButton_Click(object sender, EventArgs e)
		{
			base.Visible = false;
			_textPanelController.editPanelClosedNamed(base.Name.ToString());
		}
		
		/// <summary>
		/// Row clicks from the scroll box are not acted on here; selection changes come from the
		/// Click handlers attached to each button and label.
		/// </summary>
		void OnClickEvent (int fontNum)
		{

		}

		void UpdateButtons1()
		{
			int _fontCounter = 0;
			// Captured before the loop because the loop overwrites the controller's
			// CurrentFontNum.
			_selectedFontIndex = _textPanelController.CurrentFontNum;

			// Create a row for every font.
			int nextFont = 0;
			int fontCount = fonts.Count;

			FontFamily[] ffs = FontFamily.Families; 

			for(nextFont = nextFont; nextFont < fontCount; nextFont++)
			{
				ArrayList newRowList = new ArrayList();
				// Temporarily sets the controller's font number to each row in turn; the
				// assignment after the loop puts back the selected index, so it must stay after
				// the loop.
				_textPanelController.CurrentFontNum = nextFont;

				// Resolve system font weight
				string font = fonts[nextFont].ToString();
				// Unlike IsFontValid, bold and italic are combined here when both are configured.
				FontStyle fontStyle = FontStyle.Regular;
				if (FontAttributesHelper.GetBold(font))
				{
					fontStyle |= FontStyle.Bold;
				}
				if (FontAttributesHelper.GetItalic(font))
				{
					fontStyle |= FontStyle.Italic;
				}
				String family = FontAttributesHelper.GetFontFamily(font);

				Font fontItem = new Font(family, 14, fontStyle);
				
				_fontLabels[_fontCounter] = new TransparentLabel();
				_fontLabels[_fontCounter].UseCompatibleTextRendering = true;
				_fontButtons[_fontCounter] = new ImageToggleButton();

				_fontLabels[_fontCounter].Font = fontItem;

				_fontLabels[_fontCounter].Text = _theText;
				// The row index stored as a string is what both click handlers parse to find the
				// font.
				_fontButtons[_fontCounter].Tag = nextFont.ToString();
				_fontButtons[_fontCounter].Name = "fontButton" + nextFont.ToString();
				_fontButtons[_fontCounter].Checked = false;
				_fontButtons[_fontCounter].DatabaseKey = "Setup.CheckboxSmallest";

				_fontButtons[_fontCounter].FontCategory = TextCategory.ButtonOnlyFont;
				_fontButtons[_fontCounter].Hilighted = false;
				_fontButtons[_fontCounter].IdentifierForControl = null;
				_fontButtons[_fontCounter].Size = new System.Drawing.Size(43, 43);
				_fontButtons[_fontCounter].TextFontCategory = TextCategory.ButtonOnlyFont;
				_fontButtons[_fontCounter].TextTrimming = System.Drawing.StringTrimming.Word;
				_fontButtons[_fontCounter].Trimming = System.Drawing.StringTrimming.Word;
				_fontButtons[_fontCounter].Click += new System.EventHandler(this.fontButton_Click);
				_fontLabels[_fontCounter].DatabaseKey = null;
				_fontLabels[_fontCounter].FontCategory = TextCategory.Paragraph;
				_fontLabels[_fontCounter].ForeColor = System.Drawing.Color.White;
				_fontLabels[_fontCounter].Size = new System.Drawing.Size(179, 43);
				_fontLabels[_fontCounter].TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				_fontLabels[_fontCounter].TextFontCategory = TextCategory.Paragraph;
				_fontLabels[_fontCounter].Tag = nextFont.ToString();
				_fontLabels[_fontCounter].Click += new System.EventHandler(this.fontLabel_Click);
				_fontLabels[_fontCounter].TextOpacity = 255;
				_fontLabels[_fontCounter].TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
				_fontLabels[_fontCounter].TextUseParentText = true;
				_fontLabels[_fontCounter].Trimming = System.Drawing.StringTrimming.EllipsisCharacter;

				_fontButtons[_fontCounter].Show();
				_fontLabels[_fontCounter].Show();

				// Checks only the row equal to the seeded index; if CurrentFontNum is outside the
				// range of rows, no button starts checked.
				if (_selectedFontIndex == nextFont)
				{
					_fontButtons[_fontCounter].Checked = true;
					_selectedFontIndex = nextFont;
				}
				else
				{
					_fontButtons[_fontCounter].Checked = false;
				}

				TransparentLabel spacerLabel = new TransparentLabel();
				spacerLabel.DatabaseKey = null;
				spacerLabel.FontCategory = TextCategory.Paragraph;
				spacerLabel.ForeColor = System.Drawing.Color.White;
				spacerLabel.Size = new System.Drawing.Size(240, 52);
				spacerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				spacerLabel.TextFontCategory = TextCategory.Paragraph;
				spacerLabel.TextOpacity = 255;
				spacerLabel.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
				spacerLabel.TextUseParentText = true;
				spacerLabel.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
				// The spacer takes the 1-based row number as its text key, so the first row uses
				// "1".
				spacerLabel.TextDatabaseKey = (nextFont + 1).ToString();
				// Overrides the earlier size, so the spacer ends up 22 by 43.
				spacerLabel.Size = new System.Drawing.Size(22, 43);
				
				
				// Each row holds its controls in this order: toggle button, spacer, sample label.
				newRowList.Add(_fontButtons[_fontCounter]);
				newRowList.Add(spacerLabel);
				newRowList.Add(_fontLabels[_fontCounter]);
				smoothScroll.AddControls(newRowList);
				_fontCounter++;
			}
			_textPanelController.CurrentFontNum = _selectedFontIndex;
			// Hands the selected row to the scroll box and scrolls it into view.
			smoothScroll.NumberOfSelectedRow = _selectedFontIndex;
			smoothScroll.ScrollUntilRowVisible(_selectedFontIndex);
		}

		#endregion

		/// <summary>
		/// Reads per-font settings from the configuration node FontDirectory\fontName.
		/// </summary>
		public class FontAttributesHelper
		{
			private const string FontDirectory = @"TextConfig\TextComposeAgg\FontAttributes";
			private const string Family = "FontFamily";
			private const string Bold = "Bold";
			private const string Italic = "Italic";

			public static string GetFontFamily(string fontName)
			{
				string path = FontDirectory + "\\" + fontName;
				// When no family is configured, the font name itself is used as the family, so
				// "Arial" with no entry resolves to family "Arial".
				string fontFamily = Cfg.GetString(path, Family, fontName);
				return fontFamily;
			}

			public static bool GetBold(string fontName)
			{
				string path = FontDirectory + "\\" + fontName;
				// Bold and italic default to false, so an unconfigured font is created as Regular.
				bool bold = Cfg.GetBool(path, Bold, false);
				return bold;
			}

			public static bool GetItalic(string fontName)
			{
				string path = FontDirectory + "\\" + fontName;
				bool italic = Cfg.GetBool(path, Italic, false);
				return italic;
			}
		}
	}
}
