/*
 * An on-screen keyboard dialog that routes input through the Windows input method by injecting
 * real key events with keybd_event, instead of writing characters into the text boxes itself. A
 * key click focuses the current IME text line and then sends that key's virtual-key code, wrapped
 * in Shift when upper case is active. TextChanged handlers trim any overflow after the input
 * method has written its text. The lines list, currentLine, caseCurrent and maxLengthDefault are
 * shared by all handlers. setAndDisplayTextDialog applies the length, the initial text and the
 * case in that order, runs the dialog, and copies the lines back only on OK.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Velneto.PM.GUIComponentsXL;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Keyboards
{
	public class IMETextEntryBaseXL : UITextEntryBaseXL
	{
		[DllImport("user32.dll")]
		protected static extern int LoadKeyboardLayout(StringBuilder pwszKLID, int Flags);

		[DllImport("user32.dll")]
		protected static extern void keybd_event(byte bVk, byte notUsed, int dwFlags, int dwExtraInfo);

		[DllImport("user32.dll")]
		protected static extern bool SystemParametersInfo(int uiAction, int uiParam, int[] pvParam, int fWinIni);

		[DllImport("user32.dll")]
		protected static extern short VkKeyScan(char ch);

		[DllImport("imm32.dll")]
		protected static extern short ImmSimulateHotKey(int hWnd, int hotkeyID);

		[DllImport("imm32.dll")]
		protected static extern int ImmGetContext(int hWnd);

		[DllImport("imm32.dll")]
		protected static extern bool ImmSetOpenStatus(int hIMC, bool fOpen);

		[DllImport("imm32.dll")]
		protected static extern bool ImmReleaseContext(int hWnd, int hIMC);

		/// <summary>
		/// Passed to LoadKeyboardLayout so that this layout is made active again before the Enter
		/// and Cancel paths close the dialog.
		/// </summary>
		protected const string localeEnglish = "00000409";

		/// <summary>
		/// These are standard Windows virtual-key codes; letter and digit codes equal the ASCII
		/// codes of the upper-case characters, so 'A' is 0x41.
		/// </summary>
		protected const byte VK_A = 0x41;
		protected const byte VK_B = 0x42;
		protected const byte VK_C = 0x43;
		protected const byte VK_D = 0x44;
		protected const byte VK_E = 0x45;
		protected const byte VK_F = 0x46;
		protected const byte VK_G = 0x47;
		protected const byte VK_H = 0x48;
		protected const byte VK_I = 0x49;
		protected const byte VK_J = 0x4A;
		protected const byte VK_K = 0x4B;
		protected const byte VK_L = 0x4C;
		protected const byte VK_M = 0x4D;
		protected const byte VK_N = 0x4E;
		protected const byte VK_O = 0x4F;
		protected const byte VK_P = 0x50;
		protected const byte VK_Q = 0x51;
		protected const byte VK_R = 0x52;
		protected const byte VK_S = 0x53;
		protected const byte VK_T = 0x54;
		protected const byte VK_U = 0x55;
		protected const byte VK_V = 0x56;
		protected const byte VK_W = 0x57;
		protected const byte VK_X = 0x58;
		protected const byte VK_Y = 0x59;
		protected const byte VK_Z = 0x5A;

		protected const byte VK_0 = 0x30;
		protected const byte VK_1 = 0x31;
		protected const byte VK_2 = 0x32;
		protected const byte VK_3 = 0x33;
		protected const byte VK_4 = 0x34;
		protected const byte VK_5 = 0x35;
		protected const byte VK_6 = 0x36;
		protected const byte VK_7 = 0x37;
		protected const byte VK_8 = 0x38;
		protected const byte VK_9 = 0x39;

		protected const byte VK_OEM_4		= 0xDB;
		protected const byte VK_OEM_6		= 0xDD;
		protected const byte VK_OEM_5		= 0xDC;
		protected const byte VK_OEM_7		= 0xDE;
		protected const byte VK_OEM_1		= 0xBA;
		protected const byte VK_OEM_COMMA	= 0xBC;
		protected const byte VK_OEM_PERIOD	= 0xBE;
		protected const byte VK_OEM_2		= 0xBF;
		protected const byte VK_OEM_PLUS	= 0xBB;
		protected const byte VK_OEM_MINUS	= 0xBD;
		protected const byte VK_OEM_3		= 0xC0;

		protected const byte VK_BACK	= 0x08;
		/// <summary>
		/// Sent only by the next and previous choice buttons, as Page Up and Page Down to the
		/// focused line.
		/// </summary>
		private   const byte VK_PRIOR	= 0x21;
		private   const byte VK_NEXT	= 0x22;
		protected const byte VK_SHIFT	= 0x10;
		protected const byte VK_SPACE	= 0x20;
		protected const byte VK_RETURN	= 0x0D;
		protected const byte VK_CAPITAL	= 0x14;

		/// <summary>
		/// With this flag LoadKeyboardLayout makes the loaded layout active as well as loading it.
		/// </summary>
		protected const int KLF_ACTIVATE = 0x00000001; 
		protected const int IME_CHOTKEY_IME_NOIME_TOGGLE = 0x10;

		protected const byte KEYEVENTF_EXTENDEDKEY	= 0x0001;
		protected const byte KEYEVENTF_KEYUP		= 0x0002;

		protected const int SPI_SETSHOWIMEUI   = 111; 

		/// <summary>
		/// Index 0 holds null so that line numbers 1 to 3 can index the list directly; every loop
		/// here runs from 1 to 3.
		/// </summary>
		protected ArrayList lines = new ArrayList();

		protected String localeIME = "";

		public IMETextEntryBaseXL() : base()
		{
			InitializeComponent();

			// Position of those two buttons depend on the number of Numbers.. So do them by hand.
			keyUpButton.Location = new Point( 164, 40 );
			keyDownButton.Location = new Point( 164, 108 );

			// Setup the 3 Line arrays - don't need the EN
			textLine1.Visible = false;
			textLine2.Visible = false;
			textLine3.Visible = false;
			IMEtextLine1.Visible = true;
			IMEtextLine2.Visible = true;
			IMEtextLine3.Visible = true;
			lines.Add( null );
			lines.Add( IMEtextLine1 );
			lines.Add( IMEtextLine2 );
			lines.Add( IMEtextLine3 );

			// Setup a common event handler and default beforehand
			for( int i = 0; i < 51; i++ )
			{
				// Slots in keys may be null and are skipped. NoControl keeps focusing a key button
				// from changing the input method state, and each button routes GotFocus to the
				// overridable hook.
				KeyButton kb = (KeyButton)keys[ i ];
				if( kb != null )
				{
					ImeMode im = kb.ImeMode;
					kb.ImeMode = System.Windows.Forms.ImeMode.NoControl;
					kb.GotFocus += new System.EventHandler(this.keyButton_GotFocus); 
				}
			}
			keyBackSpace.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			keyBackSpace.GotFocus += new System.EventHandler(this.keyButton_GotFocus); 
			keyCapsLock.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			keyCapsLock.GotFocus += new System.EventHandler(this.keyButton_GotFocus); 
			keyExtToggle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			keyExtToggle.GotFocus += new System.EventHandler(this.keyButton_GotFocus); 
			keySpaceBar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			keySpaceBar.GotFocus += new System.EventHandler(this.keyButton_GotFocus); 
			keyUpButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			keyUpButton.GotFocus += new System.EventHandler(this.keyButton_GotFocus); 
			keyDownButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			keyDownButton.GotFocus += new System.EventHandler(this.keyButton_GotFocus); 
			keyNextChoices.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			keyNextChoices.GotFocus += new System.EventHandler(this.keyButton_GotFocus); 
			keyPrevChoices.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			keyPrevChoices.GotFocus += new System.EventHandler(this.keyButton_GotFocus); 
			keyMoreChoices.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			keyMoreChoices.GotFocus += new System.EventHandler(this.keyButton_GotFocus); 
			keyEnterAccept.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			keyEnterAccept.GotFocus += new System.EventHandler(this.keyButton_GotFocus); 
			keyUpChoices.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			keyUpChoices.GotFocus += new System.EventHandler(this.keyButton_GotFocus); 
			keyDownChoices.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			keyDownChoices.GotFocus += new System.EventHandler(this.keyButton_GotFocus); 
		}

		public void setIMECode(String code) 
		{
			localeIME = code;
		}

		/// <summary>
		/// Clamps the limit to the range 1 to maxLengthUpper, so 0 becomes 1 and anything above
		/// maxLengthUpper becomes maxLengthUpper. MaxLength is set only on boxes whose text is
		/// already longer than the limit; setLineText and IMEstring still cut text against
		/// maxLengthDefault themselves.
		/// </summary>
		public override void setMaxLineLength(int max)
		{
			max = max > maxLengthUpper ? maxLengthUpper : max;
			max = max <= 0 ? 1 : max;
			maxLengthDefault = max;
			for( int i = 1; i <= 3; i++ )
			{
				TextBox tb = (TextBox)lines[ i ];
				if( tb.Text.Length > maxLengthDefault )
				{
					tb.MaxLength = maxLengthDefault;
				}
			}
		}

		public override void setNumberOfLines(int numLines)
		{
			int newLine;
			switch (numLines)
			{
				case 3:
					newLine = currentLine;
					keyUpButton.Visible = true;
					keyDownButton.Visible = true;
					break;

				case 1:
					newLine = 2;
					keyUpButton.Visible = false;
					keyDownButton.Visible = false;
					break;

				default:
					return;
			}

			for( int i = 1; i <= 3; i++ )
			{
				if( i != 2 )
				{
					( (TextBox)lines[ i ] ).Visible = (numLines == 3);
					( (ImageBox)lineBgs[ i ] ).Visible = (numLines == 3);
					if( numLines != 3)
					{
						( (TextBox)lines[ i ] ).Dispose();
					}
				}
			}
			setFocusLine( newLine );
			processChange( newLine );
		}

		/// <summary>
		/// A line number outside 1 to 3 is ignored. Text longer than maxLengthDefault is cut, so
		/// with a limit of 5, "abcdefg" is stored as "abcde". The caret is moved to the end only
		/// when the line is the current one.
		/// </summary>
		public override void setLineText(int line, String text)
		{
			if( line < 1 || line > 3 )
			{
				return;
			}

			TextBox tb = (TextBox)lines[ line ];

			tb.Text = "";
			if( text.Length > maxLengthDefault )
			{
				tb.Text = text.Substring( 0, maxLengthDefault );
			}
			else
			{
				tb.Text = text;
			}
		
			if( line == currentLine )
			{
				processChange( currentLine );	
			}
		}

		/// <summary>
		/// Returns a message instead of throwing on a bad number, so callers that loop over 1 to 3
		/// never see it.
		/// </summary>
		public override String getLineText(int line)
		{
			if( line < 1 || line > 3 )
			{
				return "bad line number: " + line;
			}
			TextBox tb = (TextBox)lines[ line ];
			return tb.Text;
		}

		protected virtual void setAlphaKeysText()
		{
		}

		/// <summary>
		/// Returns early when the case already matches the request. Upper case is set only from
		/// CASE_LOWER; every other combination ends in CASE_LOWER. The caps key shows the label for
		/// the opposite action, and it is repainted at once before the alpha keys are relabelled.
		/// </summary>
		protected void setCapslockToUpper( bool upper )
		{
			if( upper == true && caseCurrent == CASE_UPPER )
			{
				return;
			}
			if( upper == false && caseCurrent == CASE_LOWER )
			{
				return;
			}
			if( upper == true && caseCurrent == CASE_LOWER )
			{
				caseCurrent = CASE_UPPER;
				keyCapsLock.TextDatabaseKey = mediaCapsUnLockButtonName;
			}
			else
			{
				caseCurrent = CASE_LOWER;
				keyCapsLock.TextDatabaseKey = mediaCapsLockButtonName;
			}
			keyCapsLock.Invalidate();
			keyCapsLock.Update();
			setAlphaKeysText();
		}

		protected virtual void keyButton_GotFocus(object sender, System.EventArgs e)
		{
		}
		protected virtual void ShowChoicesButton( bool std )
		{	
		}

		/// <summary>
		/// The line must have focus before any keybd_event call, because injected keys go to
		/// whichever window holds focus. All backgrounds are reset first, so only the current line
		/// is highlighted.
		/// </summary>
		protected void setFocusLine(int line)
		{
			currentLine = line;

			keyUpButton.Enabled = ( line == 1 ? false : true );
			keyUpButton.Invalidate();
			keyDownButton.Enabled = ( line == 3 ? false : true );
			keyDownButton.Invalidate();

			for( int i = 1; i <= 3; i++ )
			{
				( (ImageBox)lineBgs[ i ] ).DatabaseKey = mediaCharDisplay;
			}
			( (ImageBox)lineBgs[ currentLine ] ).DatabaseKey = mediaCharDisplayAlt; 
			( (TextBox)lines[ currentLine ] ).Focus();
		}

		/// <summary>
		/// Lines that hold only whitespace count as blank, because each text is trimmed before the
		/// comparison.
		/// </summary>
		protected bool areAllFieldsBlank()
		{
			bool isBlank = true;
			for( int i = 1; i <= 3; i++ )
			{
				string text = getLineText( i );
				text = text.Trim();
				isBlank = isBlank && text.Equals( "" );
			}
			return isBlank;
		}

		/// <summary>
		/// Places the caret after the last character with nothing selected, so the next injected
		/// key appends to the text; for "abc", SelectionStart becomes 3.
		/// </summary>
		protected void processChange(int line)
		{
			TextBox tb = ( (TextBox)lines[ line ] );
			int i = tb.Text.Length;
			tb.SelectionStart = i;
			tb.SelectionLength = 0;
		}

		/// <summary>
		/// VkKeyScan packs the virtual key into the low byte and the shift state into the high
		/// byte; the cast to byte keeps only the key code, and a result of -1 becomes 0xFF.
		/// </summary>
		protected void simulateKeyPress( char c )
		{
			simulateKeyPress( (byte)VkKeyScan( c ) );			
		}

		/// <summary>
		/// Queues a key-down and then a key-up into the system input stream; the text box changes
		/// only when those messages are processed, not before this method returns.
		/// </summary>
		protected void simulateKeyPress( byte keyCode )
		{
			keybd_event( keyCode,( byte )0,( byte )0,( byte )0 );
			keybd_event( keyCode,( byte )0, KEYEVENTF_KEYUP,( byte )0 );	
		}

		protected void simulateShiftedKeyPress( char c )
		{
			simulateShiftedKeyPress( (byte)VkKeyScan( c ) );			
		}

		/// <summary>
		/// Shift goes down before the key and comes up after it, so the key is read as shifted. All
		/// four events carry the extended-key flag.
		/// </summary>
		protected void simulateShiftedKeyPress( byte keyCode )
		{
			keybd_event( VK_SHIFT,0,KEYEVENTF_EXTENDEDKEY,0);
			keybd_event( keyCode,0,KEYEVENTF_EXTENDEDKEY,0);
			keybd_event( keyCode, 0, (byte) ( KEYEVENTF_EXTENDEDKEY | KEYEVENTF_KEYUP ) ,0);
			keybd_event( VK_SHIFT, 0, (byte) ( KEYEVENTF_EXTENDEDKEY | KEYEVENTF_KEYUP ) ,0);
		}

		protected void playIgnoredBeep()
		{
			String key = media.GetMultiMedia("AUDIO_ERROR");
			media.PlayAudio(key, true);
		}

		/// <summary>
		/// Rejects a key whose string is a single space, or one whose string would push the line
		/// past the limit: with a limit of 10, 9 characters and "ab", 9 + 2 = 11, so the error
		/// sound plays. Otherwise the key code is sent, shifted when upper case is active.
		/// </summary>
		protected override void keyButton_click(object sender, System.EventArgs e)
		{
			KeyButton kb = (KeyButton)sender;
			String s = kb.getString();
			TextBox tb = ( (TextBox)lines[ currentLine ] );
			String s1 = tb.Text;
			if( s.Equals( " " ) || s1.Length + s.Length > maxLengthDefault )
			{
				playIgnoredBeep();
				return;
			}

			setFocusLine( currentLine );
			if( caseCurrent == CASE_LOWER )
			{
				simulateKeyPress( kb.KeyCode );
			}
			else
			{
				simulateShiftedKeyPress( kb.KeyCode );
			}
		}
	
		/// <summary>
		/// Runs after every text change and acts on currentLine, whichever box raised the event.
		/// When text committed by the input method overruns the limit (8 characters plus 4 with a
		/// limit of 10 gives 12), it cuts the text back to 10, moves the caret to the end and plays
		/// the error sound.
		/// </summary>
		protected void IMEstring()
		{
			String s = ( (TextBox)lines[ currentLine ] ).Text;
			if( s.Length > maxLengthDefault )
			{
				( (TextBox)lines[ currentLine ] ).Text = s.Substring( 0, maxLengthDefault );
				( (TextBox)lines[ currentLine ] ).SelectionStart = maxLengthDefault;
				( (TextBox)lines[ currentLine ] ).SelectionLength = 0;
				playIgnoredBeep();
				return;
			}
		}

		protected override void keyCapsLock_click(object sender, System.EventArgs e)
		{
			if( caseCurrent == CASE_LOWER )
			{
				setCapslockToUpper( true );
			}
			else
			{
				setCapslockToUpper( false );
			}
		}

		protected override void IMEtextLine1_TextChanged(object sender, System.EventArgs e)
		{
			IMEstring();
		}

		protected override void IMEtextLine2_TextChanged(object sender, System.EventArgs e)
		{
			IMEstring();
		}

		protected override void IMEtextLine3_TextChanged(object sender, System.EventArgs e)
		{
			IMEstring();
		}

		protected override void keyMoreChoices_click(object sender, System.EventArgs e)
		{
		}

		protected override void keyUpChoices_click(object sender, System.EventArgs e)
		{
		}

		protected override void keyDownChoices_click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Backspace and space are sent without the length check in keyButton_click; any overflow
		/// from a space is trimmed later by IMEstring.
		/// </summary>
		protected override void keyBackSpace_click(object sender, System.EventArgs e)
		{
			setFocusLine( currentLine );
			simulateKeyPress( VK_BACK );
		}

		protected override void keySpaceBar_click(object sender, System.EventArgs e)
		{
			setFocusLine( currentLine );
			simulateKeyPress( VK_SPACE );
		}

		/// <summary>
		/// These three handlers only focus the line, without setFocusLine, so the arrow states and
		/// background highlight stay as they were.
		/// </summary>
		protected override void keyNextChoices_click(object sender, System.EventArgs e)
		{
			( (TextBox)lines[ currentLine ] ).Focus();
			simulateKeyPress( VK_NEXT );
		}

		protected override void keyPrevChoices_click(object sender, System.EventArgs e)
		{
			( (TextBox)lines[ currentLine ] ).Focus();
			simulateKeyPress( VK_PRIOR );
		}

		protected override void keyEnterAccept_click(object sender, System.EventArgs e)
		{
			( (TextBox)lines[ currentLine ] ).Focus();
			simulateKeyPress( VK_RETURN );
		}

		protected override void keyUpButton_click(object sender, System.EventArgs e)
		{
			if( currentLine == 1 )
			{
				return;
			}

			// The pre-decrement updates currentLine before setFocusLine assigns the same value;
			// the guard above keeps the line at 1 or higher.
			setFocusLine( --currentLine );
			processChange( currentLine );
		}

		protected override void keyDownButton_click(object sender, System.EventArgs e)
		{
			if( currentLine == 3 )
			{
				return;
			}

			setFocusLine( ++currentLine );
			processChange( currentLine );
		}

		/// <summary>
		/// When every line is blank and text is required, OK from the prompt clears the lines and
		/// leaves the keyboard open. Cancel restores the layout and closes with Cancel, and any
		/// other answer closes with Abort without restoring it. In all other cases the layout is
		/// restored and the dialog closes with OK.
		/// </summary>
		protected override void keyEnterButton_click(object sender, System.EventArgs e)
		{
			if( areAllFieldsBlank() && textRequired )
			{
				DialogResult d = PlsEnterTextDialog();

				if( d == DialogResult.OK )
				{
					setLineText( 1, "" );
					setLineText( 2, "" );
					setLineText( 3, "" );
				}
				else if( d == DialogResult.Cancel )
				{
					LoadKeyboardLayout( new StringBuilder( localeEnglish ), KLF_ACTIVATE );	
					DialogResult = DialogResult.Cancel;
				}
				else
				{
					DialogResult = DialogResult.Abort;
				}
			}
			else
			{
				LoadKeyboardLayout( new StringBuilder( localeEnglish ), KLF_ACTIVATE );	
				DialogResult = DialogResult.OK;
			}
		}

		protected override void keyCancelButton_click(object sender, System.EventArgs e)
		{
			LoadKeyboardLayout( new StringBuilder( localeEnglish ), KLF_ACTIVATE );	
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// A failure in the constructor is logged as a warning and turned into a null return, so
		/// callers must check for null.
		/// </summary>
		private static SimplifiedChineseTextEntryDialogXL createSimplifiedChineseTextEntryDialog()
		{
			try
			{
				return new SimplifiedChineseTextEntryDialogXL();
			}
			catch (Exception e)
			{
				logger.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow, e.Message);
				return null;
			}
		}

		/// <summary>
		/// The limit is set before the texts because setLineText cuts against it. The
		/// StringBuilders act as in-out parameters and are overwritten only on OK. An exception
		/// from doTheDialog is logged and reported as Abort.
		/// </summary>
		protected DialogResult setAndDisplayTextDialog( System.Windows.Forms.Form owner, StringBuilder line1, StringBuilder line2, StringBuilder line3, int maxlen )
		{
			setMaxLineLength( maxlen );
			setLineText( 1, line1.ToString() );
			setLineText( 2, line2.ToString() );
			setLineText( 3, line3.ToString() );
			setCapslockToUpper( false );
			setAudioTag( "AUDIO_KEYBOARD" );

			DialogResult d;

			try 
			{
				d = doTheDialog( owner );
			}
			catch( Exception e )
			{
				logger.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow, e.Message);
				d = DialogResult.Abort;
			}

			if( d == DialogResult.OK )
			{
				line1.Length = 0;
				line1.Append( getLineText( 1 ) );
				line2.Length = 0;
				line2.Append( getLineText( 2 ) );
				line3.Length = 0;
				line3.Append( getLineText( 3 ) );
			}

			return d;
		}
		

		/// <summary>
		/// BeginInit and EndInit bracket the form's size and location settings on every designer
		/// component, and layout is suspended until the end.
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyBackSpace)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton14)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton15)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton16)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton17)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton18)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton19)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton20)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton21)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton22)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton23)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton24)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton25)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton26)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton27)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton28)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton29)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton30)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton31)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton32)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton33)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton34)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton35)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton36)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton37)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton38)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton40)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton41)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton42)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton43)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton44)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton45)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton46)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton47)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton48)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton49)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton50)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyCapsLock)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyExtToggle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keySpaceBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyAltToggle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyUpButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyDownButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyNextChoices)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyPrevChoices)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyMoreChoices)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyEnterAccept)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyUpChoices)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyDownChoices)).BeginInit();
			this.SuspendLayout();
			// 
			// IMETextEntryBaseXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 630);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "IMETextEntryBaseXL";
			((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyBackSpace)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton14)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton15)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton16)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton17)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton18)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton19)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton20)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton21)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton22)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton23)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton24)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton25)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton26)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton27)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton28)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton29)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton30)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton31)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton32)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton33)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton34)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton35)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton36)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton37)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton38)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton40)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton41)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton42)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton43)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton44)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton45)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton46)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton47)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton48)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton49)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton50)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyCapsLock)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyExtToggle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keySpaceBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyAltToggle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyUpButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyDownButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyNextChoices)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyPrevChoices)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyMoreChoices)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyEnterAccept)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyUpChoices)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyDownChoices)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
