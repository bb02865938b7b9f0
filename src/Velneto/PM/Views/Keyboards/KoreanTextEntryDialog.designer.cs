namespace Velneto.PM.Views.Keyboards
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Text;
	using System.Diagnostics;
    using Velneto.RetailPlatform.Media;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Logging;

	/// <summary>
	/// On screen keyboard - Korean
	/// </summary>
	public class KoreanTextEntryDialog : Velneto.PM.Views.Keyboards.IMETextEntryBase
    {
        private const int IME_KHOTKEY_ENGLISH = 82;

        private string thiscomp = "";
        private string sofar = "";

        private byte[] arrayStdLowerCodes = new byte[] { 48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 48, 189, 187, 8, 81, 87, 69, 82, 84, 89, 85, 73, 79, 80, 219, 221, 220, 32, 65, 83, 68, 70, 71, 72, 74, 75, 76, 186, 222, 32, 32, 90, 88, 67, 86, 66, 78, 77, 188, 190, 191, 32 };
        private byte[] arrayStdUpperCodes = new byte[] { 48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 48, 189, 187, 8, 81, 87, 69, 82, 84, 89, 85, 73, 79, 80, 219, 221, 220, 32, 65, 83, 68, 70, 71, 72, 74, 75, 76, 186, 222, 32, 32, 90, 88, 67, 86, 66, 78, 77, 188, 190, 191, 32 };
        private byte[] arrayExtLowerCodes = new byte[] { 48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 48, 189, 187, 8, 81, 87, 69, 82, 84, 89, 85, 73, 79, 80, 219, 221, 220, 32, 65, 83, 68, 70, 71, 72, 74, 75, 76, 186, 222, 32, 32, 90, 88, 67, 86, 66, 78, 77, 188, 190, 191, 32 };
        private byte[] arrayExtUpperCodes = new byte[] { 48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 48, 189, 187, 8, 81, 87, 69, 82, 84, 89, 85, 73, 79, 80, 219, 221, 220, 32, 65, 83, 68, 70, 71, 72, 74, 75, 76, 186, 222, 32, 32, 90, 88, 67, 86, 66, 78, 77, 188, 190, 191, 32 };

        private ArrayList codesets = new ArrayList();

		public KoreanTextEntryDialog()
		{        
            // set up the dialog box
			InitializeComponent();
			IMEtextLine1.Font = new Font("Gulim", 14);
			IMEtextLine2.Font = new Font("Gulim", 14);
			IMEtextLine3.Font = new Font("Gulim", 14);
		
            setStdLower(" 1234567890-= ᄇᄌᄃᄀ\u1109\u116Dᅧᅣᅢᅦ[]  ᆷᆫᆼᄅ\u1112\u1169ᅥᅡᅵ;'  ᆿᄐᄎᄑㅠㅜㅡ,./" );
            setStdUpper(" !@#$%^&*()_+ ᄈᄍᄄᄁᄊ   ᅤᅨ{}|          :\" ~       <>?" );

            setExtLower(" 1234567890-= qwertyuiop[] @asdfghjkl;'  zxcvbnm,./" );
            setExtUpper(" !@#$%^&*()_+ QWERTYUIOP{}| ASDFGHJKL:\" ~ZXCVBNM<>?");

            codesets.Add(arrayStdLowerCodes);
            codesets.Add(arrayStdUpperCodes);
            codesets.Add(arrayExtLowerCodes);
            codesets.Add(arrayExtUpperCodes);

            // things that adjust completely by language
            setShowAltGr(false);
            setIMECode(localeKorean);

            //Added for the Input Method consistency of all Input Method Applications R.7
            LoadKeyboardLayout(new StringBuilder(localeKorean), 1);

            int hWnd = Handle.ToInt32();
            int hImc = ImmGetContext(hWnd);            
            ImmSetConversionStatus(hImc, 9, 1);
            ImmReleaseContext(hWnd, hImc);

            SystemParametersInfo(111, 0, null, 0);
		}

        #region member functions

        /// <summary>
        /// This is done when the dialog box is displayed.  It sets attributes
        /// that are change from language to language.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnActivated(EventArgs e)
        {
            keyAltToggle.Visible = showAltGr;

            if (charsCurrent == _CHARS_EXT)
                keyExtToggle.TextDatabaseKey = mediaStdToggleButtonName;
            else
                keyExtToggle.TextDatabaseKey = mediaExtToggleButtonName;

            if (caseCurrent == _CASE_UPPER)
                keyCapsLock.TextDatabaseKey = mediaCapsUnLockButtonName;
            else
                keyCapsLock.TextDatabaseKey = mediaCapsLockButtonName;

            setAlphaKeysText();
            setFocusLine(currentLine);
           
            base.OnActivated(e);
        }

        /// <summary>
        /// Allows the dialog box lines to be set to 1 or 3
        /// </summary>
        /// <param name="numLines">Number of Lines, 1..3</param>
        public override void setNumberOfLines(int numLines)
        {
            switch (numLines)
            {
                case _ONE_LINE:
                case _THREE_LINES:
                    bool visible;
                    visible = (numLines == _THREE_LINES);
                    keyUpButton.Visible = visible;
                    keyDownButton.Visible = visible;
                    for (int i = _LINE1; i <= _LINE3; i++)
                    {
                        if (i == _LINE2)
                            continue;
                        lines[i].Visible = visible;
                        lineBgs[i].Visible = visible;
                        if (!visible)
                            lines[i].Dispose();
                    }
                    // if single line, use line 2 else what we have
                    int lineToFocus;
                    if (numLines == _ONE_LINE)
                        lineToFocus = _LINE2;
                    else
                        lineToFocus = currentLine;
                    setFocusLine(lineToFocus);
                    GotImeEndComposition(lineToFocus);
                    processChange(lineToFocus);
                    break;
            }
        }

        /// <summary>
        /// Overrides base method to add composition events
        /// </summary>
        /// <param name="line"></param>
        /// <param name="text"></param>
        public override void setLineText(int line, string text)
        {
            if (line < 1 || line > 3)
                return;

            lines[line].Text = "";
            if (text.Length > maxLengthDefault)
                lines[line].Text = text.Substring(0, maxLengthDefault);
            else
                lines[line].Text = text;
            if (line == currentLine)
                GotImeEndComposition(line);
            processChange(currentLine);
        }

        /// <summary>
        /// This sets the alpha key face for the Korean keyboard
        /// and is called at window show and dependent on case shift and extended character pressing.
        /// The code values are pulled from the codeset arrays since they may change
        /// depending on keyboard laguage.
        /// </summary>
        protected override void setAlphaKeysText()
        {
            for (int i = 0; i < 51; i++)
            {
                KeyButton key = (KeyButton)keys[i];
                if (key != null)
                {
                    key.Text = ((string)charsets[charsCurrent + caseCurrent])[i].ToString();
                    key.KeyCode = ((byte[])codesets[charsCurrent + caseCurrent])[i];
                    key.IMEKeyText = ((string)charsets[_CHARS_EXT + _CASE_LOWER])[i].ToString();
                    key.IMEShiftKeyText = ((string)charsets[_CHARS_EXT + _CASE_UPPER])[i].ToString();
                }
            }
        }

        /// <summary>
        /// Add new text to the composition string
        /// Process change
        /// </summary>
        /// <param name="newText"></param>
        private void AppendText(string newText)
        {
            thiscomp += newText;
            processChange();
        }

        /// <summary>
        /// sets Capslock => upper and forces redisplay.  
        /// </summary>
        /// <param name="upper">uppercase => true, else => lowercase</param>
        protected void setCapslockToUpper( bool upper)
        {
            if (upper && caseCurrent == _CASE_UPPER)
                return;
            if (!upper && caseCurrent == _CASE_LOWER)
                return;
            
            if (upper && caseCurrent == _CASE_LOWER)
            {
                caseCurrent = _CASE_UPPER;
                keyCapsLock.TextDatabaseKey = mediaCapsUnLockButtonName;
            }
            else
            {
                caseCurrent = _CASE_LOWER;
                keyCapsLock.TextDatabaseKey = mediaCapsLockButtonName;
            }

            keyCapsLock.Invalidate();
            keyCapsLock.Update();

            setAlphaKeysText();
        }     

        /// <summary>
        /// Sets Ext Toggle => STD (English) and forces display
        /// </summary>
        /// <param name="std">language standard given if true if false extended if true</param>
        private void setExtToggleToStd(bool std)
        {
            if (std && charsCurrent == _CHARS_STD)
                return;
            if (!std && charsCurrent == _CHARS_EXT)
                return;
            
            if (std && charsCurrent == _CHARS_EXT)
            {
                charsCurrent = _CHARS_STD;
                keyExtToggle.TextDatabaseKey = mediaExtToggleButtonName;
            }
            else
            {
                charsCurrent = _CHARS_EXT;
                keyExtToggle.TextDatabaseKey = mediaStdToggleButtonName;                
            }
            
            int hWnd = Handle.ToInt32();
            ImmSimulateHotKey(hWnd, IME_KHOTKEY_ENGLISH);

            keyExtToggle.Update();
            keyExtToggle.Invalidate();
            setAlphaKeysText();
        }  
        
        public void GotImeEndComposition()
        {
            GotImeEndComposition(currentLine);
        }
        
        /// <summary>
        /// When Hangul/English toggle changes, commit unfinished syllable to current line text.
        /// </summary>
        /// <param name="line"></param>
        public void GotImeEndComposition(int line)
        {
            sofar = lines[line].Text;
            thiscomp = "";
        }

        /// <summary>
        /// Show the committed text on the current line
        /// Send the keys so far to the system
        /// </summary>
        private void processChange()
        {
            processChange(currentLine);
        }

        /// <summary>
        /// Show the committed text on the given line
        /// Send the keys so far to the system
        /// </summary>
        private void processChange(int line)
        {
            lines[line].Focus();
            lines[line].Text = sofar;
            int len = (int) (lines[line].Text.Length);
            lines[line].SelectionStart = len;
            lines[line].SelectionLength = 0;
            SendKeysSoFar();
        }

        /// <summary>
        /// Simulate keypresses or Hangul Jamo entrance into OS
        /// </summary>
        private void SendKeysSoFar()
        {
            for (int i = 0; i < thiscomp.Length; i++)
            {
                char ch = thiscomp[i];
                if (ch == Convert.ToChar(' '))
                {
                    simulateKeyPress(ch);
                }
                else if (charsCurrent == _CHARS_STD)
                {
                    bool shift = false;

                    for (int extShiftCount = 0; extShiftCount < strExtUpper.Length; extShiftCount++)
                    {
                        if (ch == strExtUpper[extShiftCount])  // shift key
                        {
                            shift = true;
                            simulateShiftedKeyPress(ch);
                        }
                    }
                    if (!shift)
                        simulateKeyPress(ch);
                }
                else if (charsCurrent == _CHARS_EXT)
                {
                    if (caseCurrent == _CASE_LOWER)
                    {
                        if (ch != '@')     // special case
                            simulateKeyPress(ch);
                        else
                            simulateShiftedKeyPress(ch);
                    }
                    else
                        simulateShiftedKeyPress(ch);
                }
            }
        }

        /// <summary>
        /// This is called when a character key is pressed
        /// </summary>
        /// <param name="sender">reference to sending key button</param>
        /// <param name="e">event args</param>
        protected override void keyButton_click(object sender, EventArgs e)
        {
            string key = ((KeyButton)sender).getString();
            if (key.Equals(" "))
            {
                playIgnoredBeep();
                return;
            }

            setFocusLine(currentLine);

            
            if (charsCurrent == _CHARS_STD)
            {
                if (caseCurrent == _CASE_LOWER)
                {
                    string Label = ((KeyButton)sender).IMEKeyText;
                    AppendText(Label);
                }
                else if (caseCurrent == _CASE_UPPER)
                {
                    string ShiftLabel = ((KeyButton)sender).IMEShiftKeyText;
                    AppendText(ShiftLabel);
                }
            }
            else if (charsCurrent == _CHARS_EXT)
            {
                if (caseCurrent == _CASE_LOWER )
                {
                    string Label = ((KeyButton)sender).IMEKeyText;
                    AppendText(Label);
                }
                else if (caseCurrent == _CASE_UPPER)
                {
                    string ShiftLabel = ((KeyButton)sender).IMEShiftKeyText;
                    AppendText(ShiftLabel);
                }
            }


        }
                
        /// <summary>
        /// Append a space character
        /// </summary>
        /// <param name="sender">reference to sending key button</param>
        /// <param name="e">event args</param>
        protected override void keySpaceBar_click(object sender, EventArgs e)
        {
            AppendText(" ");
        }

        /// <summary>
        /// Update "sofar" from the line text
        /// If length > 0 clear temp string, display one fewer letter and process change
        /// </summary>
        /// <param name="sender">reference to sending key button</param>
        /// <param name="e">event args</param>
        protected override void keyBackSpace_click(object sender, EventArgs e)
        {
            sofar = lines[currentLine].Text;
            int length = (int)(sofar.Length);
            if (length > 0)
            {
                thiscomp = "";
                sofar = sofar.Substring(0, length - 1);
                processChange();
            }
        }

        /// <summary>
        /// The user has pressed the caps key, so adjust the face and update the key
        /// </summary>
        /// <param name="sender">reference to sending key button</param>
        /// <param name="e">event args</param>
        protected override void keyCapsLock_click(object sender, EventArgs e)
        {
            if (caseCurrent == _CASE_LOWER)
                setCapslockToUpper(true);
            else
                setCapslockToUpper(false);

            if (charsCurrent == _CHARS_STD)
                return;

            GotImeEndComposition();

            processChange();
        }

        /// <summary>
        /// User has pressed the Korean Ext (toggle) key
        /// Adjust the face of the key as appropriate
        /// </summary>
        /// <param name="sender">reference to sending key button</param>
        /// <param name="e">event args</param>
        protected override void keyExtToggle_click(object sender, EventArgs e)
        {
            if (charsCurrent == _CHARS_STD)
                setExtToggleToStd(false);
            else
                setExtToggleToStd(true);

            GotImeEndComposition();

            processChange();
        }

        /// <summary>
        /// Commits the composition and moves focus up one line
        /// </summary>
        /// <param name="sender">reference to sending key button</param>
        /// <param name="e">event args</param>
        protected override void keyUpButton_click(object sender, EventArgs e)
        {
            if (currentLine == _LINE1)
                return;
            GotImeEndComposition(currentLine);
            setFocusLine(currentLine - 1);

            int pos = (int)(lines[currentLine].Text.Length);
            lines[currentLine].SelectionStart = pos;
            lines[currentLine].SelectionLength = 0;
            lines[currentLine].SelectionLength = 0;
            sofar = getLineText(currentLine);
        }


        /// <summary>
        /// Commits the composition and moves focus to the next line
        /// </summary>
        /// <param name="sender">reference to sending key button</param>
        /// <param name="e">event args</param>
        protected override void keyDownButton_click(object sender, EventArgs e)
        {
            if (currentLine == _LINE3)
                return;
            GotImeEndComposition();
            setFocusLine(currentLine + 1);
            int position = (int)(lines[currentLine].Text.Length);
            lines[currentLine].SelectionStart = position;
            lines[currentLine].SelectionLength = 0;
            sofar = getLineText(currentLine);
        }

        /// <summary>
        /// Load English keyboard locale, because switching to an English alphanumeric/special character keyboard
        /// </summary>
        private void loadEnglishLocale()
        {
            // switch the IME to English if the extended character set is not active
            if (charsCurrent != _CHARS_EXT)
            {
                int hWnd = Handle.ToInt32();
                ImmSimulateHotKey(hWnd, IME_KHOTKEY_ENGLISH ); 
            }
            //Added for the Input Method consistency of all Input Method Applications R.7 
            LoadKeyboardLayout(new StringBuilder(localeEnglish), 1);
        }

        protected override void keyCancelButton_click(object sender, System.EventArgs e)
        {
            loadEnglishLocale();
            base.keyCancelButton_click(sender, e);
        }

        protected override void keyEnterButton_click(object sender, System.EventArgs e)
        {
            loadEnglishLocale();
            base.keyEnterButton_click(sender, e);
		}

        private static KoreanTextEntryDialog createKoreanTextEntryDialog()
        {
           try
           {
               return new KoreanTextEntryDialog();
           }
           catch (Exception ex)
           {
               logger.LogEvent(EventSeverity.Error,
                    EventCategory.ControlFlow,
                    " KoreanTextEntryDialog error " + ex.Message);
               return null;
           }
        }



        /// <summary>
        /// Static to display a password dialog
        /// </summary>
        /// <param name="owner">Parent window</param>
        /// <param name="line1">First line value</param>
        /// <param name="maxlen">Max length of the result odd numbers will be lowered by 1</param>
        /// <param name="crypt">any letter to be used for privacy; sets the style for these characters</param>
        /// <returns>buttton clicked</returns>
        public static DialogResult DoPasswordTextDialog(Form owner, StringBuilder line1, int maxlen, string crypt)
        {
            DialogResult rtn;
            KoreanTextEntryDialog dlg = createKoreanTextEntryDialog();
            

            if (null == dlg)
            {
                return DialogResult.Abort;
            }

            dlg.setNumberOfLines(_ONE_LINE);
            dlg.setCryptString(crypt);
            Debug.Assert(null != dlg);
            rtn = dlg.setAndDisplayTextDialog(owner, new StringBuilder(), line1, new StringBuilder(), maxlen);
            dlg.Dispose();
            dlg = null;
            return rtn;
        }
        
        /// <summary>
        /// Static to display a single line of text and perform some translation of the text
        /// </summary>
        /// <param name="owner">Parent window</param>
        /// <param name="line1">First line value</param>
        /// <param name="maxlen">Max length of the result odd numbers will be lowered by 1</param>
        /// <returns>buttton clicked</returns>
        public static DialogResult DoSingleLineTextDialog(Form owner, StringBuilder line1, int maxlen)
        {
            DialogResult rtn;
            KoreanTextEntryDialog dlg = createKoreanTextEntryDialog();

            if (null == dlg)
            {
                return DialogResult.Abort;
            }
            
            dlg.setNumberOfLines(_ONE_LINE);
            Debug.Assert(null != dlg);
            rtn = dlg.setAndDisplayTextDialog(owner, new StringBuilder(), line1, new StringBuilder(), maxlen);
            dlg.Dispose();
            dlg = null;
            return rtn;
        }

        /// <summary>
        /// Static to display a three line text box dialog and perform some translation 
        /// of the texts in individual lines
        /// </summary>
        /// <param name="owner">Parent window</param>
        /// <param name="line1">First line value</param>
        /// <param name="line2">Second line value</param>
        /// <param name="line3">Third line value</param>
        /// <param name="maxlen">Max length of the result odd numbers will be lowered by 1</param>
        /// <returns>buttton clicked</returns>
        public static DialogResult DoThreeLineTextDialog(Form owner, StringBuilder line1, StringBuilder line2, StringBuilder line3, int maxlen)
        {
            DialogResult rtn;
            KoreanTextEntryDialog dlg = createKoreanTextEntryDialog();

            if (null == dlg)
            {
                return DialogResult.Abort;
            }

            dlg.setNumberOfLines(_THREE_LINES);
            dlg.setTextRequired(false);
            Debug.Assert(null != dlg);
            rtn = dlg.setAndDisplayTextDialog(owner, line1, line2, line3, maxlen);
            dlg.Dispose();
            dlg = null;
            return rtn;
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// The dialog has no designer controls of its own
        /// </summary>
        private void InitializeComponent()
        {
        } 
        #endregion
    }
}
