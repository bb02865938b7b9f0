/*
 * Shows a privacy notice on a kiosk screen, word-wraps it into fixed-width lines, lets the user
 * page through it and passes the accept or decline choice to a controller. The constructor loads
 * the text from media support, wraps it with MakeLines into _viewWindow and fills the text box.
 * The arrow handlers build the new visible lines from _viewWindow and the page offset
 * _firstLineDisplayed, move that offset by one page, then refresh which arrows are enabled. In
 * debug mode with no controller set, calls go to a DummyController that does nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Velneto.PM.Common.Session;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.Misc
{
	public class FormPrivacyNotice : KioskFormBase, IKioskViewTransition
	{
		/// <summary>
		/// Page size in lines: each arrow press moves the offset by this amount, and the right
		/// arrow stays enabled only while more than this many lines remain.
		/// </summary>
		private const int NumberOfViewLines = 15;
		/// <summary>
		/// Target wrap width used by MakeLines; a line can run longer when a single word exceeds
		/// it.
		/// </summary>
		private const int NumberOfCharsPerLine = 38;

		private System.ComponentModel.Container components = null;
		private LoggingHelper _logger;
		private ImageButton leftButton;
		private ImageButton rightButton;
		private ImageButton disagreeButton;
		private ImageButton agreeButton;
		private ImageBox noticeFrame;
		private TransparentLabel agreeLabel;
		private TransparentLabel disagreeLabel;
		private TextBox noticeBox;
		/// <summary>
		/// Index in _viewWindow of the top line shown; it stays a multiple of NumberOfViewLines.
		/// </summary>
		private int _firstLineDisplayed;
		private int _numberOfLines;
		private string[] _viewWindow;

		public interface IController
		{
			void AcceptPrivacyNotice();
			void DoNotAcceptPrivacyNotice();
			void EnteringForm();
		}

		public class DummyController : KioskFormController, IController
		{
			public DummyController(Navigator navigator) : base(navigator)
			{
			}

			public void EnteringForm()
			{
			}

			public ViewChange ShouldShowForm()
			{
				return ViewChange.None;
			}

			public void AcceptPrivacyNotice()
			{
			}

			public void DoNotAcceptPrivacyNotice()
			{
			}
		}

		/// <summary>
		/// In debug mode with no controller, creates one DummyController on first use and reuses
		/// it. Otherwise the 'as' cast returns null if the controller does not implement
		/// IController.
		/// </summary>
		private IController MyController
		{
			get
			{
				if (this.Controller == null && DebugMode == true)
				{
					if (_dummy == null)
					{
						_dummy = new DummyController(null);
					}

					return _dummy;
				}
                
				return this.Controller as IController;
			}
		}
		private Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;
        private DummyController _dummy;
		private ImageBox imageBox1;

		public FormPrivacyNotice(ViewSettings viewSettings) : base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this._logger = new LoggingHelper("FormPrivacyNotice");

			// parse the privacy notice into lines
			string sbPrivacyNotice = this._mm.GetTextString("FormPrivacyNotice.Text");
			System.Text.StringBuilder sbPrivacyString = new System.Text.StringBuilder(sbPrivacyNotice);
			string[] viewLines = this._viewWindow = this.MakeLines(sbPrivacyString);

			// display the first page of text
			this.noticeBox.Lines = viewLines;
			this._numberOfLines = viewLines.Length;
			this._firstLineDisplayed = 0;

			// enable the correct buttons
			this.UpdateButtons();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.leftButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.rightButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.disagreeButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.agreeButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.noticeFrame = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.agreeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.disagreeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.noticeBox = new System.Windows.Forms.TextBox();
			this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.SuspendLayout();
			// 
			// leftButton
			// 
			this.leftButton.DatabaseKey = "Common.MediumArrowLeft";
			this.leftButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.leftButton.Hilighted = false;
			this.leftButton.Location = new System.Drawing.Point(104, 680);
			this.leftButton.Name = "leftButton";
			this.leftButton.Size = new System.Drawing.Size(56, 72);
			this.leftButton.TabIndex = 32;
			this.leftButton.Text = "imageButton1";
			this.leftButton.TextAlignLocked = false;
			this.leftButton.TextColorKey = null;
			this.leftButton.TextDatabaseKey = null;
			this.leftButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.leftButton.TextMargin = 0;
			this.leftButton.TextOpacity = 255;
			this.leftButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.leftButton.TextUseParentText = false;
			this.leftButton.Trimming = System.Drawing.StringTrimming.Word;
			this.leftButton.Click += new System.EventHandler(this.leftButton_Click);
			// 
			// rightButton
			// 
			this.rightButton.DatabaseKey = "Common.MediumArrowRight";
			this.rightButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.rightButton.Hilighted = false;
			this.rightButton.Location = new System.Drawing.Point(504, 680);
			this.rightButton.Name = "rightButton";
			this.rightButton.Size = new System.Drawing.Size(48, 72);
			this.rightButton.TabIndex = 33;
			this.rightButton.Text = "rightButton";
			this.rightButton.TextAlignLocked = false;
			this.rightButton.TextColorKey = null;
			this.rightButton.TextDatabaseKey = null;
			this.rightButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.rightButton.TextMargin = 0;
			this.rightButton.TextOpacity = 255;
			this.rightButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.rightButton.TextUseParentText = false;
			this.rightButton.Trimming = System.Drawing.StringTrimming.Word;
			this.rightButton.Click += new System.EventHandler(this.rightButton_Click);
			// 
			// disagreeButton
			// 
			this.disagreeButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Component;
			this.disagreeButton.DatabaseKey = "FormPrivacyNotice.DoNotAccept";
			this.disagreeButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.disagreeButton.Hilighted = false;
			this.disagreeButton.Location = new System.Drawing.Point(648, 544);
			this.disagreeButton.Name = "disagreeButton";
			this.disagreeButton.Size = new System.Drawing.Size(104, 104);
			this.disagreeButton.TabIndex = 28;
			this.disagreeButton.Text = "imageButton2";
			this.disagreeButton.TextAlignLocked = false;
			this.disagreeButton.TextColorKey = null;
			this.disagreeButton.TextDatabaseKey = null;
			this.disagreeButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.disagreeButton.TextMargin = 0;
			this.disagreeButton.TextOpacity = 255;
			this.disagreeButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.disagreeButton.TextUseParentText = false;
			this.disagreeButton.Trimming = System.Drawing.StringTrimming.Word;
			this.disagreeButton.Click += new System.EventHandler(this.disagreeButton_Click);
			// 
			// agreeButton
			// 
			this.agreeButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Component;
			this.agreeButton.DatabaseKey = "FormPrivacyNotice.Accept";
			this.agreeButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.agreeButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.agreeButton.Hilighted = false;
			this.agreeButton.Location = new System.Drawing.Point(648, 376);
			this.agreeButton.Name = "agreeButton";
			this.agreeButton.Size = new System.Drawing.Size(104, 104);
			this.agreeButton.TabIndex = 27;
			this.agreeButton.Text = "imageButton1";
			this.agreeButton.TextAlignLocked = false;
			this.agreeButton.TextColorKey = null;
			this.agreeButton.TextDatabaseKey = null;
			this.agreeButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.agreeButton.TextMargin = 0;
			this.agreeButton.TextOpacity = 255;
			this.agreeButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.agreeButton.TextUseParentText = false;
			this.agreeButton.Trimming = System.Drawing.StringTrimming.Word;
			this.agreeButton.Click += new System.EventHandler(this.agreeButton_Click);
			// 
			// noticeFrame
			// 
			this.noticeFrame.DatabaseKey = "COPYRIGHT_BACKGROUND";
			this.noticeFrame.Location = new System.Drawing.Point(96, 104);
			this.noticeFrame.Name = "noticeFrame";
			this.noticeFrame.Size = new System.Drawing.Size(456, 576);
			this.noticeFrame.TabIndex = 31;
			this.noticeFrame.TabStop = false;
			// 
			// agreeLabel
			// 
			this.agreeLabel.DatabaseKey = "Common.Accept";
			this.agreeLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.agreeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Info;
			this.agreeLabel.ForeColor = System.Drawing.Color.White;
			this.agreeLabel.Location = new System.Drawing.Point(632, 480);
			this.agreeLabel.Name = "agreeLabel";
			this.agreeLabel.Size = new System.Drawing.Size(137, 46);
			this.agreeLabel.TabIndex = 30;
			this.agreeLabel.Text = "transparentLabel1";
			this.agreeLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.agreeLabel.TextAlignLocked = false;
			this.agreeLabel.TextColorKey = null;
			this.agreeLabel.TextDatabaseKey = "Common.Accept";
			this.agreeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Info;
			this.agreeLabel.TextMargin = 0;
			this.agreeLabel.TextOpacity = 255;
			this.agreeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.agreeLabel.TextUseParentText = true;
			this.agreeLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// disagreeLabel
			// 
			this.disagreeLabel.DatabaseKey = "Common.DoNotAccept";
			this.disagreeLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.disagreeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Info;
			this.disagreeLabel.ForeColor = System.Drawing.Color.White;
			this.disagreeLabel.Location = new System.Drawing.Point(632, 648);
			this.disagreeLabel.Name = "disagreeLabel";
			this.disagreeLabel.Size = new System.Drawing.Size(137, 46);
			this.disagreeLabel.TabIndex = 29;
			this.disagreeLabel.Text = "transparentLabel1";
			this.disagreeLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.disagreeLabel.TextAlignLocked = false;
			this.disagreeLabel.TextColorKey = null;
			this.disagreeLabel.TextDatabaseKey = "Common.DoNotAccept";
			this.disagreeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Info;
			this.disagreeLabel.TextMargin = 0;
			this.disagreeLabel.TextOpacity = 255;
			this.disagreeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.disagreeLabel.TextUseParentText = true;
			this.disagreeLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// noticeBox
			// 
			this.noticeBox.Cursor = System.Windows.Forms.Cursors.No;
			this.noticeBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.noticeBox.Location = new System.Drawing.Point(152, 192);
			this.noticeBox.Multiline = true;
			this.noticeBox.Name = "noticeBox";
			this.noticeBox.ReadOnly = true;
			this.noticeBox.Size = new System.Drawing.Size(360, 384);
			this.noticeBox.TabIndex = 34;
			this.noticeBox.Text = "textBox1";
			// 
			// imageBox1
			// 
			this.imageBox1.DatabaseKey = "Common.WidePlatform";
			this.imageBox1.Location = new System.Drawing.Point(5, 82);
			this.imageBox1.Name = "imageBox1";
			this.imageBox1.Size = new System.Drawing.Size(818, 677);
			this.imageBox1.TabIndex = 35;
			// 
			// FormPrivacyNotice
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ButtonPlatformVisible = false;
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.noticeBox);
			this.Controls.Add(this.leftButton);
			this.Controls.Add(this.rightButton);
			this.Controls.Add(this.disagreeButton);
			this.Controls.Add(this.agreeButton);
			this.Controls.Add(this.noticeFrame);
			this.Controls.Add(this.agreeLabel);
			this.Controls.Add(this.disagreeLabel);
			this.Controls.Add(this.imageBox1);
			this.Name = "FormPrivacyNotice";
			this.Text = "FormPrivacyNotice";
			this.Controls.SetChildIndex(this.imageBox1, 0);
			this.Controls.SetChildIndex(this.disagreeLabel, 0);
			this.Controls.SetChildIndex(this.agreeLabel, 0);
			this.Controls.SetChildIndex(this.noticeFrame, 0);
			this.Controls.SetChildIndex(this.agreeButton, 0);
			this.Controls.SetChildIndex(this.disagreeButton, 0);
			this.Controls.SetChildIndex(this.rightButton, 0);
			this.Controls.SetChildIndex(this.leftButton, 0);
			this.Controls.SetChildIndex(this.noticeBox, 0);
			this.ResumeLayout(false);

		}

		public void KioskViewActivated()
		{
			MyController.EnteringForm();
			PlayAudio();
		}

		#region Button Controls

		private void agreeButton_Click(object sender, System.EventArgs e)
		{
			_logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", Name, agreeButton.Name);
			MyController.AcceptPrivacyNotice();
		}

		private void disagreeButton_Click(object sender, System.EventArgs e)
		{
			_logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", Name, disagreeButton.Name);
			MyController.DoNotAcceptPrivacyNotice();
		}

		#endregion
		//---------------------------------------------------------------------
		#region Navigation Buttons

		private void rightButton_Click(object sender, System.EventArgs e)
		{
			string[] incremented = this.IncrementLines();
			this._firstLineDisplayed += NumberOfViewLines;
			this.UpdateButtons();
			this.noticeBox.Lines = incremented;
		}

		private void leftButton_Click(object sender, System.EventArgs e)
		{
			string[] decremented = this.DecrementLines();
			this._firstLineDisplayed -= NumberOfViewLines;
			this.UpdateButtons();
			this.noticeBox.Lines = decremented;
		}
	
		#endregion
		//---------------------------------------------------------------------
		#region View Utility Methods
		// this method puts the lines into the window
		// so they can be worked with
		private string[] MakeLines(System.Text.StringBuilder privacyString)
		{
			// declare variables
			int lineCount = 0, breakIndex = FormPrivacyNotice.NumberOfCharsPerLine;
			// lineStart is the index of the last inserted break, and -1 before any break. This
			// keeps the backward scan from running into the previous line.
			int lineStart = -1, limit;
			string[] viewLines;

			// loop through privacyString until the end of the text
			while (0 <= breakIndex && breakIndex < privacyString.Length)
			{
				// use breakIndex to find the last place in the current subtext
				//		to place a newline character
				limit = breakIndex;
				// Walks back from the candidate break to the nearest white-space. For example, if
				// index 38 is a letter and index 30 is a space, the space at 30 becomes the break
				// and the next candidate is 68.
				while (lineStart < breakIndex && !Char.IsWhiteSpace(privacyString[breakIndex]))
					breakIndex--;
				// a word longer than a line: break at the first white-space after it
				if (breakIndex == lineStart)
				{
					breakIndex = limit;
					// If no white-space follows the long word, breakIndex reaches the end and the
					// outer loop stops.
					while (breakIndex < privacyString.Length && !Char.IsWhiteSpace(privacyString[breakIndex]))
						breakIndex++;
				}
				// place newline character after white-space found by previous while loop
				if (0 <= breakIndex && breakIndex < privacyString.Length)
				{
					// The white-space character is overwritten in place, so the text keeps its
					// length and no character is lost except that separator.
					privacyString[breakIndex] = '\n';
					lineStart = breakIndex;
					breakIndex += FormPrivacyNotice.NumberOfCharsPerLine;
					lineCount++;
				}
			}

			// convert viewable string then return
			lineCount++;
			// Text of 38 characters or fewer skips the loop, so lineCount is 1 and the whole
			// string is one line. The count caps the pieces at one more than the breaks inserted.
			viewLines = privacyString.ToString().Split(new char[] {'\n'}, lineCount);
			return viewLines;
		}

		private void UpdateButtons()
		{
			this.UpdateLeftButton();
			this.UpdateRightButton();
		}

		private void UpdateLeftButton()
		{
			if (0 < this._firstLineDisplayed)
				this.leftButton.Enabled = true;
			else
				this.leftButton.Enabled = false;
		}

		private void UpdateRightButton()
		{
			// Example: with 40 lines, offset 15 leaves 25 lines (enabled) and offset 30 leaves 10
			// (disabled).
			if (FormPrivacyNotice.NumberOfViewLines < (this._numberOfLines - this._firstLineDisplayed))
				this.rightButton.Enabled = true;
			else
				this.rightButton.Enabled = false;
		}

		private string[] IncrementLines()
		{
			// declare variables
			int numberOfNewlines = this._numberOfLines
				- (this._firstLineDisplayed + FormPrivacyNotice.NumberOfViewLines);
			// The result holds every line after the current page, not just one page.
			string[] incremented = new string[numberOfNewlines];

			// increment lines
			for (int i = 0; i < numberOfNewlines; i++)
				incremented[i] = this._viewWindow[this._firstLineDisplayed
					+ FormPrivacyNotice.NumberOfViewLines + i];

			// return new lines
			return incremented;
		}

		private string[] DecrementLines()
		{
			// declare variables
			string[] decremented = new string[FormPrivacyNotice.NumberOfViewLines];

			// decrement lines
			for (int i = 0; i < FormPrivacyNotice.NumberOfViewLines; i++)
				decremented[i] = this._viewWindow[this._firstLineDisplayed
					- FormPrivacyNotice.NumberOfViewLines + i];

			// return decremented lines
			return decremented;
		}

		#endregion
		//---------------------------------------------------------------------
	
    }
}
