/*
 * Provides an on-screen Japanese keyboard dialog that drives the Windows IME: each key button
 * holds a display character and a virtual-key code, and a click sends that key to the focused text
 * line so the IME composes hiragana, katakana or plain ASCII. The constructor fills six character
 * tables and six matching key-code tables, loads the IME keyboard layout, opens the IME and sets
 * hiragana conversion. charsCurrent plus caseCurrent picks the table pair, and setInputMode keeps
 * the IME conversion mode in step with it. Cancel and Enter first turn the IME off if Japanese was
 * active and reload the English layout. Static Do*Dialog helpers build, show and dispose one
 * dialog per call.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Keyboards
{
	public class JapaneseTextEntryDialog : IMETextEntryBase
	{
		/// <summary>
		/// The mode values are table offsets, not IME flags: adding caseCurrent (0 lower, 1 upper)
		/// gives an index into codesets and charsets, so hiragana lower is 0, English upper is 3
		/// and katakana upper is 4+1=5.
		/// </summary>
		private const int  JapaneseHiraganaChars = 0;	// input IME to hiragana
		private const int  JapaneseKatakanaChars = 4;	// input IME to katakana
		private const int  JapaneseChars = JapaneseHiraganaChars;  // default to hiragana
		private const int  EnglishChars  = 2;

		// byte constants for ::simulateKeyPress()
		private const byte  VK_RIGHT  = 0x27;
		/// <summary>
		/// The arrow keys move through the IME candidate list, and VK_CONVERT asks it for more
		/// conversions.
		/// </summary>
		private const byte  VK_UP     = 0x26;
		private const byte  VK_DOWN   = 0x28;
		private const byte  VK_LEFT   = 0x25;
		private const byte  VK_CONVERT   = 0x1C;


      //constants for DLL Imp.
      public const int IME_JHOTKEY_CLOSE_OPEN	= 0x30;	// Ctrl + IME on/off
      public const int IME_CMODE_ALPHANUMERIC	= 0x0000;// sentence or multi
      public const int IME_CMODE_NATIVE      = 0x0001;// native hiragana/katakana
      public const int IME_CMODE_FULLSHAPE   = 0x0008;// full size of glyphs
      /// <summary>
      /// FULL_ASCII has the same value as FULLSHAPE; setInputMode uses it for English mode.
      /// </summary>
      public const int IME_CMODE_HIRAGANA    = 0x0009;//  Hiragana,   Native to about
      public const int IME_CMODE_KATAKANA    = 0x000b;//  Full/HanKaku Katakana
      public const int IME_SMODE_AUTOMATIC   = 0x0004;// multy convert mode
      public const int IME_CMODE_FULL_ASCII  = 0x0008; //  Re-Con mode for Display Category
      
		/// <summary>
		/// Last conversion mode given to the IME; putCharOnLine reads it to decide whether to
		/// refocus the line on every key.
		/// </summary>
		private int  inputMode;  // 0 or JapaneseChars ... EnglishChars ... JapaneseKatakanaChars

	   /// <summary>
	   /// Set false after the first Japanese key press and never reset, so only the first IME key
	   /// of a dialog refocuses the line.
	   /// </summary>
	   private bool firstFocus = true;  // bool var to check for input of first char

		// char constant here
		private byte[]  HirLowerCodes = { 48,49,50,51,52,53,54,55,56,57,48,189,187,8,  // digits and backspace
												        81,87,69,82,84,89,85,73,79,80,219,221,220,192,  // qwerty row
												        65,83,68,70,71,72,74,75,76,186,222,32,  // home row with spacebar
												        90,88,67,86,66,78,77,188,190,191,220 };  // bottom row

		/// <summary>
		/// Each code table holds 51 entries, one per alpha key that setAlphaKeysText fills.
		/// </summary>
		private byte[]  HirUpperCodes = { 48,49,50,51,52,53,54,55,56,57,48,189,187,8,  // digits and backspace
												        81,87,69,82,84,89,85,73,79,80,219,221,220,192,  // qwerty row
												        65,83,68,70,71,72,74,75,76,186,222,32,  // home row with spacebar
												        90,88,67,86,66,78,77,188,190,191,220 };  // bottom row

		private byte[]  KatLowerCodes = { 48,49,50,51,52,53,54,55,56,57,48,189,187,8,  // digits and backspace
												        81,87,69,82,84,89,85,73,79,80,219,221,220,192,  // qwerty row
												        65,83,68,70,71,72,74,75,76,186,222,32,  // home row with spacebar
												        90,88,67,86,66,78,77,188,190,191,220 };  // bottom row

		private byte[]  KatUpperCodes = { 48,49,50,51,52,53,54,55,56,57,48,189,187,8,  // digits and backspace
												        81,87,69,82,84,89,85,73,79,80,219,221,220,192,  // qwerty row
												        65,83,68,70,71,72,74,75,76,186,222,32,  // home row with spacebar
												        90,88,67,86,66,78,77,188,190,191,220 };  // bottom row

		/// <summary>
		/// The English tables put separate ENTER and SPACEBAR slots in the home row and drop the
		/// final code, so they stay at 51 entries.
		/// </summary>
		private byte[]  EngLowerCodes = { 48,49,50,51,52,53,54,55,56,57,48,189,187,8,  // digits and backspace
												        81,87,69,82,84,89,85,73,79,80,219,221,220,192,  // qwerty row
												        65,83,68,70,71,72,74,75,76,186,222,
												        32,  // ENTER
												        32,  // SPACEBAR
												        90,88,67,86,66,78,77,188,190,191 };  // bottom row

		private byte[]  EngUpperCodes = { 48,49,50,51,52,53,54,55,56,57,48,189,187,8,  // digits and backspace
												        81,87,69,82,84,89,85,73,79,80,219,221,220,192,  // qwerty row
												        65,83,68,70,71,72,74,75,76,186,222,
												        32,  // ENTER
												        32,  // SPACEBAR
												        90,88,67,86,66,78,77,188,190,191 };  // bottom row

		/// <summary>
		/// Filled in the constructor; the index of each table must match the charsets entry of the
		/// same index, since both are read with charsCurrent + caseCurrent.
		/// </summary>
		private ArrayList  codesets = new ArrayList();


		/// <summary>
		/// hIMC is an input context from ImmGetContext; ConvMode and SentMode are one-element
		/// output arrays.
		/// </summary>
		[DllImport("imm32.dll")]
		private static extern bool ImmGetConversionStatus(int hIMC, int[] ConvMode, int[] SentMode);

		[DllImport("imm32.dll")]
		private static extern bool ImmSetConversionStatus(int hIMC, int ConvMode, int SentMode);

		public JapaneseTextEntryDialog()
		{
			InitializeComponent();

			// The three text lines get a font that can draw kana.
			IMEtextLine1.Font = new System.Drawing.Font( "MS UI Gothic", 10);
			IMEtextLine2.Font = new System.Drawing.Font( "MS UI Gothic", 10);
			IMEtextLine3.Font = new System.Drawing.Font( "MS UI Gothic", 10);

				// hiragana lower case
			setStdLower (" " + "ぬふあうえお"
						+ "やゆよ"
						+ "わほへ" + " "
						+ "たていすか"	+"ん"
						+ "なにらせ"
						+ "゛゜" + "む"		// wide-width japanese chars != wide-width keyboard chars
						+ "ろ"
						+ "ちとしは"
						+ "きくま"	+ "の"
						+ "りれけつ"	+ "つ"
						+ "さそひこ"	+ "み" + "も" + "ね" + "る" + "め" + "￥" );

			setStdUpper(" " + "ぬふぁぅ" + "ぇぉ"
						+ "ゃゅょ" + "を" + "ー" + "へ" + " "
						+ "たてぃすか"	+ "ん"
						+ "なにらせ" + "「"	+ "」" + "む"
						+ "ろ"
						+ "ちとしは"
						+ "きくま"	+ "の"
						+ "りれけつ"	+ "っ"
						+ "さそひこ"	+ "み" + "も" + "、"		// full-width comma and period
						+ "。" + "・" + "￥" );

			setExtLower( " " + "1234567890" + "-=" + " "
						+ "qwertyuiop" + "[]" + "\\"
						+ " "
						+ "asdfghjkl" + ";'" + "  "	/* ENTER key not this character */
						+ "zxcvbnm" + ",./" );

			setExtUpper( " " + "!@#$%^&*()" + "_+" + " "
						+ "QWERTYUIOP" + "{}" + "|"
						+ " "
						+ "ASDFGHJKL" + ":\"" + "  "
						+ "ZXCVBNM" + "<>" + "?" + " " );

			setAltLower( " " + "ヌフアウエオ"
						+ "ヤユヨ"
						+ "ワホヘ" + " "
						+ "タテイスカ"	+ "ン"
						+ "ナニラセ"
						+ "゛゜" + "ム"	// wide-width japanese chars != wide-width keyboard chars
						+ "ロ"
						+ "チトシハ"
						+ "キクマ"	+ "ノ"
						+ "リレケツ"	+ "ツ"
						+ "サソヒコ"	+ "ミ" + "モ" + "ネ" + "ル" + "メ" + "￥"
						);

			setAltUpper( " " + "ヌファゥ" + "ェォ"
						+ "ャュョ" + "ヲ" + "ー"	// full-width hyphen
						+ "ヘ" + " "
						+ "タティスカ"	+ "ン"
						+ "ナニラセ"	+ "「"	+ "」" + "ム"
						+ "ロ"
						+ "チトシハ"
						+ "キクマ"	+ "ノ"
						+ "リレケツ"	+ "ッ"
						+ "サソヒコ"	+ "ミ" + "モ" + "、" + "。" + "・"	// full-width comma and period
						+ "￥" );

			setIMECode( "e0010411" );

			setShowAltGr( true );

			// Order matters: the indexes 0 to 5 must equal
			// JapaneseChars/EnglishChars/JapaneseKatakanaChars plus case.
			codesets.Add( HirLowerCodes );
			codesets.Add( HirUpperCodes );
			codesets.Add( EngLowerCodes );
			codesets.Add( EngUpperCodes );
			codesets.Add( KatLowerCodes );
			codesets.Add( KatUpperCodes );
         // The IME layout is loaded before the hotkey below, so the hotkey opens that IME.
         LoadKeyboardLayout(new System.Text.StringBuilder(localeIME), 1);

         // The hotkey toggles the IME open state; here it opens it.
         IMETextEntryBase.ImmSimulateHotKey((int)this.Handle, IME_JHOTKEY_CLOSE_OPEN);
         int hWnd = (int)this.Handle;
         int imc = IMETextEntryBase.ImmGetContext(hWnd);
         // Starts in hiragana with automatic conversion, matching the JapaneseChars default.
         ImmSetConversionStatus(imc, IME_CMODE_HIRAGANA, IME_SMODE_AUTOMATIC);
         IMETextEntryBase.ImmReleaseContext(hWnd, imc);
         // The IME context must be released after each ImmGetContext, as it is here and in
         // setInputMode.
         IMETextEntryBase.SystemParametersInfo(0x006F, 0, (int[])null, 0);

		}

		private DialogSimplifiedChineseTextEntryController MyController
		{
			get {  return (DialogSimplifiedChineseTextEntryController) Controller;  }
		}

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

		protected override void OnActivated(EventArgs e)
		{
			// The hiragana/katakana toggle only makes sense in Japanese mode, so it is hidden in
			// English.
			keyAltToggle.Visible = ( charsCurrent != EnglishChars );
			keyExtToggle.TextDatabaseKey = ( charsCurrent == EnglishChars ) ? mediaStdToggleButtonName : mediaExtToggleButtonName;
			keyCapsLock.TextDatabaseKey = ( caseCurrent == 1 ) ? mediaCapsUnLockButtonName : mediaCapsLockButtonName;

			setAlphaKeysText();
			setFocusLine( currentLine );

			ShowChoicesButton(true);

			base.OnActivated( e );  // enabler support
		}

		protected override void setAlphaKeysText()
		{
			// Loops over the 51 alpha keys; each charset string and code table must have at least
			// 51 entries or indexing throws.
			for ( int i = 0; i < 51; i++ )
			{
				KeyButton  key = (KeyButton)keys[i];			  // bug if keys not of type KeyButton
				if ( key != null )
				{
					// For example, katakana with caps on reads table 4+1=5 for both label and
					// code, so label and key stay paired.
					key.Text      = ((string)charsets[charsCurrent + caseCurrent])[i].ToString();
					key.KeyCode   = ((byte[])codesets[charsCurrent + caseCurrent])[i];
				}
			}
		}

		private void loadEnglishLocale()
		{
		// need to turn the IME off if Japanese was active
			if ( charsCurrent == JapaneseChars || charsCurrent == JapaneseKatakanaChars )
				IMETextEntryBase.ImmSimulateHotKey ((int) this.Handle, IME_JHOTKEY_CLOSE_OPEN);  // turn off
			// The IME is toggled only when Japanese was active because the hotkey is a toggle;
			// sending it in English mode would turn the IME on.
			IMETextEntryBase.LoadKeyboardLayout (new System.Text.StringBuilder( localeEnglish ), 1);
		}

		private void setInputMode( int  inputMode )
		{
			int	context = 0;
			this.inputMode = inputMode;		  // bookkeeping
			context = IMETextEntryBase.ImmGetContext( (int)this.Handle );
			// Maps the offset to a conversion mode; any value other than hiragana or katakana,
			// including EnglishChars, gets FULL_ASCII.
			if ( inputMode == JapaneseChars )  // hiragana
				ImmSetConversionStatus( context, IME_CMODE_HIRAGANA, IME_SMODE_AUTOMATIC );
			else if ( inputMode == JapaneseKatakanaChars )  // katakana
				ImmSetConversionStatus( context, IME_CMODE_KATAKANA, IME_SMODE_AUTOMATIC );
			else  // English
				ImmSetConversionStatus( context, IME_CMODE_FULL_ASCII, IME_SMODE_AUTOMATIC );
			IMETextEntryBase.ImmReleaseContext( (int)this.Handle, context );
		}

		private void setExtToggleToStd( bool std )
		{
			// These early returns keep the hotkey below from toggling the IME when the requested
			// view is already showing.
			if ( std == true && charsCurrent == JapaneseChars )  // already showing hiragana
				return;
			if ( std == false && charsCurrent == EnglishChars )  // already showing English
				return;

			if ( std == true && charsCurrent == EnglishChars )
			{
				// Going back from English lands on hiragana and sets the IME mode through
				// toggleIMEInputModes.
				toggleIMEInputModes( true );
				keyExtToggle.TextDatabaseKey = mediaExtToggleButtonName; // std == true -> show "External" keys only
				displayJapaneseIMEButtons(true);
			}
			else
			{
				// Only the offset changes here; setInputMode is called later, when a key is
				// clicked.
				charsCurrent = EnglishChars;
				keyExtToggle.TextDatabaseKey = mediaStdToggleButtonName; // std == false -> show "Standard" keys only
				displayJapaneseIMEButtons(false);
			}

			// Flips the IME open state in step with the view change: opened on the way to
			// Japanese, closed on the way to English.
			IMETextEntryBase.ImmSimulateHotKey( (int)this.Handle, IME_JHOTKEY_CLOSE_OPEN );

			// Candidate navigation buttons show only in the Japanese view.
			ShowChoicesButton( std );

			keyExtToggle.Update();
			keyExtToggle.Invalidate();

			setAlphaKeysText();
		}

		protected override void ShowChoicesButton(bool std)
		{
			keyNextChoices.Visible = std;
			keyPrevChoices.Visible = std;
			keyMoreChoices.Visible = std;
			keyEnterAccept.Visible = std;

         keyUpChoices.Visible = std;
         keyDownChoices.Visible = std;

		}

		private void displayJapaneseIMEButtons(bool showIMEButtons)
		{
         
         keyNextChoices.Visible = showIMEButtons;
         keyPrevChoices.Visible = showIMEButtons;
         keyUpChoices.Visible = showIMEButtons;
         keyDownChoices.Visible = showIMEButtons;
         keyMoreChoices.Visible = showIMEButtons;
         keyEnterAccept.Visible = showIMEButtons;
         keyAltToggle.Visible   = showIMEButtons;
			// Refocusing keeps later simulated key presses going to the current line.
			setFocusLine( currentLine );
		}

		protected override void keyBackSpace_click(object sender ,EventArgs e)
		{
			setFocusLine( currentLine );
			// Backspace and space are sent to the IME, so during composition they edit or convert
			// the pending text.
			simulateKeyPress( 0x08 );  // VK_BACKSPACE 
		}

		protected override void keySpaceBar_click(object sender , EventArgs e)
		{
			setFocusLine( currentLine );
			simulateKeyPress( 0x20 );  // VK_SPACE
		}

		protected override void keyButton_click(object sender , EventArgs e)
		{
			// The conversion mode is reapplied on every key, so the IME stays in step with the
			// displayed table.
			setInputMode( charsCurrent );
			putCharOnLine((KeyButton) sender );
		}

		protected override void keyButton50_click(object sender , EventArgs e)
		{
			// This key is always sent with English conversion, whatever table is showing.
			setInputMode( EnglishChars );
			putCharOnLine((KeyButton) sender );
		}

		private void putCharOnLine( KeyButton  sender )
		{
			string toAdd = ((KeyButton)sender).getString();
			string oldText = ((TextBox)lines[currentLine]).Text;
			// A key labeled with a single space is a blank slot and is refused, as is any key that
			// would take the line past maxLengthDefault: with 20 chars, a 1-char key and a limit
			// of 20, 21 > 20 beeps and returns.
			if ( toAdd.Equals( " " ) || ( oldText.Length + toAdd.Length ) > maxLengthDefault)
      { 
            playIgnoredBeep();
			return;
      }

		 // allow the first IME char to get refreshed to the display at the case set by the conversion tables
		 	if ( inputMode == EnglishChars )
			{
		 		// In English mode the line is refocused on every key.
		 		setFocusLine( currentLine );
		 		((TextBox)lines[currentLine]).Focus();
		 	}
			else if (firstFocus)  // switch to IME keys
			{
            ((TextBox)lines[currentLine]).Focus();
            // In Japanese mode focus is set once, for the first IME char.
            firstFocus = false;
			}

		  // Upper case sends the key with Shift, except the yen sign, which is sent unshifted in
		  // both cases.
		  if ( caseCurrent == 0 )
			 simulateKeyPress((byte) ((KeyButton) sender).KeyCode);
		  else if ( !toAdd.Equals( "￥" ) )
			 simulateShiftedKeyPress((byte) ((KeyButton) sender).KeyCode);
		  else
			 simulateKeyPress((byte) ((KeyButton) sender).KeyCode);
		}

		protected override void keyAltToggle_click(object source, EventArgs e)
		{
			// Toggles between hiragana and katakana; any other offset, including English, switches
			// to hiragana.
			if ( charsCurrent == JapaneseChars )  // hiragana
				toggleIMEInputModes( false );
			else
				toggleIMEInputModes( true );
		}

		private void toggleIMEInputModes( bool Hiragana )
		{
			if ( Hiragana )
			  	charsCurrent = JapaneseChars;
			else
				charsCurrent = JapaneseKatakanaChars;
			setInputMode( charsCurrent );
			setAlphaKeysText();
		}

		protected override void keyExtToggle_click(object sender , EventArgs e)
		{
			// Japanese views switch to English (std false); English switches back to hiragana (std
			// true).
			if ( charsCurrent == JapaneseChars || charsCurrent == JapaneseKatakanaChars )
				setExtToggleToStd( false );
			else
				setExtToggleToStd( true );
		}

		protected override void keyNextChoices_click(object sender , EventArgs e)
		{
			simulateKeyPress( VK_RIGHT );
		}

		protected override void keyPrevChoices_click(object sender , EventArgs e)
		{
			simulateKeyPress( VK_LEFT );
		}

		protected override void keyMoreChoices_click(object sender , EventArgs e)
		{
			((TextBox)lines[currentLine]).Focus();
			// The line is focused first so the convert key reaches the IME composing for it.
			simulateKeyPress( VK_CONVERT );
		}

		protected override void keyUpChoices_click (object sender, System.EventArgs e)
		{
         simulateKeyPress( VK_UP );
		}

		protected override void keyDownChoices_click (object sender, System.EventArgs e)
		{
         simulateKeyPress( VK_DOWN );
		}

		protected override void keyCancelButton_click(object sender , EventArgs e)
		{
			// The IME is closed before the base class ends the dialog, so the English layout is
			// active afterwards.
			loadEnglishLocale();
			base.keyCancelButton_click(sender , e);
		}

		protected override void keyEnterButton_click(object sender , EventArgs e)
		{
			loadEnglishLocale();
			base.keyEnterButton_click(sender , e);
		}

		private static JapaneseTextEntryDialog  createJapaneseTextEntryDialog()
		{
			// Construction calls the IME and Win32 APIs, so any exception is logged as a warning
			// and null is returned.
			JapaneseTextEntryDialog  dialog = null;

			try
			{
				dialog = new JapaneseTextEntryDialog();
			}
			catch (Exception ex)
			{
            UITextEntryBase.logger.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow, "JapaneseTextEntryDialog error : " + ex.Message);
				return null;

			}

			return dialog;
		}

		public static DialogResult  DoPasswordTextDialog(
			Form  owner,
			System.Text.StringBuilder  line1,
			int			maxlen,
			string	crypt )
		{
			DialogResult  returnValue;

			JapaneseTextEntryDialog  textEntryDialog = createJapaneseTextEntryDialog();
			// A failed construction shows no dialog and reports Abort.
			if ( textEntryDialog == null )
				return DialogResult.Abort;

			textEntryDialog.setNumberOfLines( 1 );
			textEntryDialog.setCryptString( crypt );
			// Only the middle position carries the caller's builder, so line1 is the single edited
			// line; the empty builders fill the unused slots.
			returnValue = textEntryDialog.setAndDisplayTextDialog( owner, new System.Text.StringBuilder(), line1, new System.Text.StringBuilder(), maxlen );

			// The dialog is disposed once setAndDisplayTextDialog returns; each call uses a new
			// instance, so firstFocus starts over each time.
			textEntryDialog.Dispose();
			textEntryDialog = null;

			return  returnValue;
		}

		public static DialogResult  DoSingleLineTextDialog(
			Form    owner,
			System.Text.StringBuilder  line1,
			int			maxlen )
		{
			DialogResult  returnValue;

			JapaneseTextEntryDialog  textEntryDialog = createJapaneseTextEntryDialog();
			if ( textEntryDialog == null )
				return DialogResult.Abort;

			textEntryDialog.setNumberOfLines( 1 );
			returnValue = textEntryDialog.setAndDisplayTextDialog( owner, new System.Text.StringBuilder(), line1, new System.Text.StringBuilder(), maxlen );

			textEntryDialog.Dispose();
			textEntryDialog = null;

			return  returnValue;
		}

		public static DialogResult  DoThreeLineTextDialog(
			Form    owner,
			System.Text.StringBuilder  line1,
			System.Text.StringBuilder  line2,
			System.Text.StringBuilder  line3,
			int			maxlen )
		{
			DialogResult  returnValue;

			JapaneseTextEntryDialog  textEntryDialog = createJapaneseTextEntryDialog();
			if ( textEntryDialog == null )
				return DialogResult.Abort;

			textEntryDialog.setNumberOfLines( 3 );
			// Here, unlike the single-line helpers, the lines may be left empty.
			textEntryDialog.setTextRequired( false );
			returnValue = textEntryDialog.setAndDisplayTextDialog( owner, line1, line2, line3, maxlen );

			textEntryDialog.Dispose();
			textEntryDialog = null;

			return  returnValue;
		}

		/// <summary>
		/// Empty; the constructor calls it before setting the IMEtextLine fonts.
		/// </summary>
		private void InitializeComponent()
		{
		}
    }
}
