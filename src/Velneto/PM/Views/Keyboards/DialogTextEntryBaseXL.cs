using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Velneto.PM.CommonForms;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Keyboards
{
    /// <summary>
    /// Summary description for KeyboardXL. This was literaly cut-and-pasted from
    /// PM1.1 and modified for PM2 (lets not go into how bad this seems now)
    /// </summary>
    public class DialogTextEntryBaseXL : UITextEntryBaseXL
    {
        #region Static members/vars
        protected static Velneto.RetailPlatform.Logging.LoggingHelper logger = new Velneto.RetailPlatform.Logging.LoggingHelper("DialogTextEntryBaseXL");

        #endregion

        #region Constructors/Destructor
        public DialogTextEntryBaseXL()
        {
            InitializeComponent();

            lines.Add(null);    // add something in lines[0]. We don't want lines[0] to be focused or in display
            lines.Add(textLine1);
            lines.Add(textLine2);
            lines.Add(textLine3);

            enteredText.Add(null);
            enteredText.Add(line1Text);
            enteredText.Add(line2Text);
            enteredText.Add(line3Text);
        }


        #endregion

        #region Controller

        private DialogTextEntryBaseController MyController
        {
            get { return (DialogTextEntryBaseController)Controller; }
        }
        #endregion

        #region Private members
        protected ArrayList lines = new ArrayList();        // these are the sub-field UI elements
        private System.Text.StringBuilder line1Text = new StringBuilder();  // the device independent
        private System.Text.StringBuilder line2Text = new StringBuilder();
        private System.Text.StringBuilder line3Text = new StringBuilder();
        private ArrayList enteredText = new ArrayList();    // this group points to the device independent strings
        #endregion

        #region Inherited Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //when we are activated, update the label images and display whatever text is in our strings
        protected override void OnActivated(EventArgs e)
        {
            keyAltToggle.Visible = showAltGr;
            keyExtToggle.TextDatabaseKey = (charsCurrent == CHARSET_EXT) ? mediaStdToggleButtonName :
                                            mediaExtToggleButtonName;

            keyCapsLock.TextDatabaseKey = (caseCurrent == CASE_UPPER) ? mediaCapsUnLockButtonName : mediaCapsLockButtonName;

            setAlphaKeysText();

            // Open the dialog below the top screen bar
            this.Location = new Point(17, 433); 
            ScreenPositionHelper.ShiftScreenPosition(this);

            base.OnActivated(e);
        }
        public override void setMaxLineLength(int max)
        {
            max = max > maxLengthUpper ? maxLengthUpper : max;
            max = max <= 0 ? 1 : max;
            maxLengthDefault = max;

            for (Int32 i = FIRST_LINE; i <= LAST_LINE; i++)
            {
                if (((StringBuilder)enteredText[i]).Length > maxLengthDefault )
                {
                    ((StringBuilder)enteredText[i]).Length = maxLengthDefault;
                    displayLineContents(i);
                }
            }
        }


        //if we switch to a single line entry box, there's a lot of work to do: disable and hide
        //the up/down line switch buttons. Take the labels and Item contours for the
        //inactive lines, set the labels to white and the contours to neutral (light grey)
        public override void setNumberOfLines(int numLines)
        {
            switch (numLines)
            {
                case 1:
                case 3:
                    bool lines_visible = (numLines == 3);

                    keyUpButton.Visible = lines_visible;
                    keyDownButton.Visible = lines_visible;

                    //ensure only the correct line-graphics are visible
                    for (Int32 line = 1; line <= 3; line++)
                    {
                        if (line != 2)
                        {
                            ((KeyboardEntryLabelXL)lines[line]).Visible = lines_visible;
                            ((ImageBox)lineBgs[line]).Visible = lines_visible;
                        }
                    }

                    //if we show the buttons, go to the top line
                    if (numLines == 3)
                    {
                        setFocusLine(currentLine);
                    }
                    //if we hide the buttons, go to the text line
                    else
                    {
                        setFocusLine(TEXT_LINE);
                    }
                    break;
                default:
                    return;
            }
        }


        //if a line number is outside of the listing valid for this dialog, do nothing. Else
        //set the text of the line using a data-independent stringBuilder object. If the string is
        //too long for the line, it will be truncated without warning
        public override void setLineText(int line, string text)
        {
            if ((line < FIRST_LINE) || (line > LAST_LINE))
            {
                return;
            }

            ((StringBuilder)enteredText[line]).Length = 0;

            if (text.Length > maxLengthDefault)   // if text passed in is too long, then truncate on the right
            {
                ((StringBuilder)enteredText[line]).Append(text.Substring(0, maxLengthDefault));
            }
            else
            {
                ((StringBuilder)enteredText[line]).Append(text);
            }

            displayLineContents(line);
        }


        public override void setInfoText(string infoText)
        {
            _ShowInfoText(infoText);
        }


        public override string getLineText(int line)
        {
            if ((line < FIRST_LINE) || (line > LAST_LINE))
            {
                return "bad line number: " + line;
            }
            return (((StringBuilder)enteredText[line]).ToString());
        }


        //the ext-toggle key needs to change depending on feedback; while the toggle isnt engaged, text
        //should say "ext" (to engage extended charset) and once its set to ext, it should read "std" (to
        //undo the change)
        protected void setMediaExtToggleButtonName(string name)
        {
            mediaExtToggleButtonName = name;
        }


        //same as above, but where the button might text might say "std"
        protected void setMediaStdToggleButtonName(string name)
        {
            mediaStdToggleButtonName = name;
        }


        // the text on the capsLock button changes depending on if we are currently in CapLock or notCapsLock mode.
        // as such, we need access to two text strings:
        // one string that changes the caplock button to say "All Caps"
        // another way to say "No Caps"
        protected void setMediaCapsLockButtonName(string name)
        {
            mediaCapsLockButtonName = name;
        }


        // Same as above
        protected void setMediaCapsUnLockButtonName(string name)
        {
            mediaCapsUnLockButtonName = name;
        }


        //when the dialog starts, the default character set can't be changed.
        protected void setDefaultCharSet(int charSet)
        {
            if ((charSet >= CHARSET_STD) && (charSet <= CHARSET_EXT))
                charsCurrent = charSet;

            charsDefault = charsCurrent;
        }


        // Set the current focus line to line; set color & text-color of lines appropriately
        protected void setFocusLine(int line)
        {            
            //set the button behaviors
            currentLine = line;
            keyUpButton.Enabled = line != 1;
            keyUpButton.Invalidate();
            keyDownButton.Enabled = line != 3;
            keyDownButton.Invalidate();

            //gray out the inactive lines, high-contrast the active one
            for (Int32 i = FIRST_LINE; i <= LAST_LINE; i++)
            {
                indicateLine(i, false);
            }
            indicateLine(currentLine, true);
        }


        //depending on whether we are capsLock, extended or standard (or neither) load the appropriate font
        protected virtual void setAlphaKeysText()
        {
            for (Int32 i = 0; i < 51; ++i)
            {
                KeyButton k = (KeyButton)keys[i];

                if (k != null)
                {
                    k.Text = ((String)charsets[charsCurrent + caseCurrent])[i].ToString();
                }
            }
        }
        #endregion

        #region Public Methods

        //if we are currently standard and caps-lock is off, we can toggle between standard and extended. This feature
        //is not available if we are caps-locked
        public override void setCapslockToUpper(bool upper)
        {
            //check if our request is valid.
            //it is not valid if the combo of the request and state result in no change
            if ((upper && (caseCurrent == CASE_UPPER)) ||
                (!upper && (caseCurrent == CASE_LOWER)))
                return;

            if (upper && (caseCurrent == CASE_LOWER))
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


        //change the extend charset. While the system wants us to toggle between standard<->extended charsets; 
        //they want to toggle between extended<->standard. We also make sure that a change reflects a
        //true shift we can make (we can't shift from standard to standard). In the end, we check if the request
        //is valid, then set lower & prompt appropriately
        private void setExtToggleToStd(bool std)
        {
            //if the requested state is the same as the current state, nothing needs to change
            //(std && STD) or (!std && EXT)
            if ((std && (charsCurrent == CHARSET_STD)) || 
                (!std && (charsCurrent == CHARSET_EXT)))
                return;

            //if the requested state is the opposite of our current state, then switch!
            //(std && EXT) or (!std && STD)
            if (std && (charsCurrent == CHARSET_EXT))
            {
                charsCurrent = CHARSET_STD;
                keyExtToggle.TextDatabaseKey = mediaExtToggleButtonName;
            }
            else
            {
                charsCurrent = CHARSET_EXT;
                keyExtToggle.TextDatabaseKey = mediaStdToggleButtonName;
            }

            keyExtToggle.Update();
            keyExtToggle.Invalidate();
            setAlphaKeysText();
        }


        //gray out the inactive lines, high-contrast the active one
        private void indicateLine(Int32 i, Boolean indicate)
        {
            ((ImageBox)lineBgs[i]).DatabaseKey = indicate ? mediaCharDisplayAlt : mediaCharDisplay;

            ((KeyboardEntryLabelXL)lines[i]).Active = indicate;

            Update();
        }


        //if we need to display encrypted text, write the encrypted glyphs rather than the actual text.
        //otherwise simply display the actual text
        private void displayLineContents(Int32 line)
        {
            if (cryptText == null)
            {
                ((KeyboardEntryLabelXL)lines[line]).Text = ((StringBuilder)enteredText[line]).ToString();
            }
            else
            {
                StringBuilder params1 = new StringBuilder();
                for (int i = 0; i < ((StringBuilder)enteredText[line]).Length; i++)
                {
                    params1.Append(cryptText);
                }
                ((KeyboardEntryLabelXL)lines[line]).Text = params1.ToString();
            }

            ((KeyboardEntryLabelXL)lines[line]).Invalidate();
        }


        //if a request isnt beyond the maximum length permitted, append the incoming text to the currently
        //selected line. if it's greater than we can support, don't append and make an error noise
        protected void appendText(string newText)
        {
            StringBuilder currentString = (StringBuilder)enteredText[currentLine];

            if ((currentString.Length + newText.Length) > maxLengthDefault)
            {
                playIgnoredBeep();
                return;
            }

            currentString.Append(newText);

            displayLineContents(currentLine);
        }


        //if all lines are empty;
        private Boolean areAllFieldsBlank()
        {
            for (Int32 i = FIRST_LINE; i <= LAST_LINE; i++)
            {
                if (!String.IsNullOrEmpty(getLineText(i)))
                    return false;
            }

            return true;
        }



        //tell the Kiosk to make an error noise, because somehow we've failed.
        protected void playIgnoredBeep()
        {
            string soundFilename = media.GetMultiMedia("AUDIO_ERROR");
            media.PlayAudio(soundFilename, true);
        }


        #endregion


        #region Event Handlers

        //append text
        protected override void keyButton_click(object sender, EventArgs e)
        {
            String text = ((KeyButton)sender).getString();
            if(text.Equals(" "))
            {
                playIgnoredBeep();
                return;
            }

            this.appendText(text);
        }

        //add space to current line
        protected override void keySpaceBar_click(object sender, EventArgs e)
        {
            appendText(" ");
        }

        //backspace pressed. if there's something left to delete, do so; else do nothing
        protected override void keyBackSpace_click(object sender, EventArgs e)
        {
            StringBuilder currentString = (StringBuilder)enteredText[currentLine];

            if (currentString.Length == 0)
            {
                playIgnoredBeep();
                return;
            }

            currentString.Length = currentString.Length - 1;
            displayLineContents(currentLine);
        }

        //capslock toggle pressed; if we are currently in standard ("ext") mode, switch to caps; otherwise do
        //the opposite.
        protected override void keyCapsLock_click(object sender, EventArgs e)
        {            
            if (caseCurrent == CASE_LOWER)
            {
                this.setCapslockToUpper(true);
            }
            else
            {
                this.setCapslockToUpper(false);
            }
        }

        //extended charset toggle pressed; if we are currently in Extended ("std") mode, switch to std; otherwise do
        //the opposite.
        protected override void keyExtToggle_click(object sender, EventArgs e)
        {
            if (charsCurrent == CHARSET_STD)
            {
                this.setExtToggleToStd(false);
            }
            else
            {
                this.setExtToggleToStd(true);
            }
        }


        //if we are not in alt charset mode enter it. otherwise revert to the default charset
        //the default may be extended, but we remember extended may not be permitted
        //this feature is an exception; once alt is set, there's no way to back to the prior setting via the
        //ext set key.
        protected override void keyAltToggle_click(object sender, EventArgs e)
        {
            if (charsCurrent != CHARSET_ALT)
            {
                charsCurrent = CHARSET_ALT;
            }
            else
            {
                //since we are escaping alt charset mode, assume it wasnt in extended (which might have
                //changed regular spacebar to a "non-print character at the start)
                charsCurrent = charsDefault;
                keyExtToggle.TextDatabaseKey = mediaExtToggleButtonName;

                keyExtToggle.Update();
                keyExtToggle.Invalidate();
            }

            setAlphaKeysText();
        }


        //if we are greater than the minimum line, go up a line
        protected override void keyUpButton_click(object sender, EventArgs e)
        {
            if (currentLine == FIRST_LINE)
            {
                return;
            }

            setFocusLine(currentLine-1);
        }


        //if we are less than the maximum line, go down a line. other wise do nothing
        protected override void keyDownButton_click(object sender, EventArgs e)
        {
            if (currentLine == LAST_LINE)
            {
                return;
            }

            setFocusLine(currentLine+1);
        }


        //close & OK
        protected override void keyEnterButton_click(Object sender, EventArgs e)
        {            
            if (String.IsNullOrEmpty(cryptText) && areAllFieldsBlank() && textRequired)
            {
                switch (PlsEnterTextDialog())
                {
                    case DialogResult.OK:
                        this.setLineText(FIRST_LINE, "");
                        this.setLineText(FIRST_LINE + 1, "");
                        this.setLineText(FIRST_LINE + 2, "");
                        break;

                    case DialogResult.Cancel:
                        DialogResult = DialogResult.Cancel;
                        break;
                    default:
                        DialogResult = DialogResult.Abort;
                        break;
                }
                return;
            }

            DialogResult = DialogResult.OK;

        }


        //close and return cancel
        protected override void keyCancelButton_click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        #endregion


        private void _ShowInfoText(string infoText)
        {
            // Show the info text
            if (!String.IsNullOrEmpty(infoText))
            {
                labelInfo.Visible = true;
                labelInfo.Text = infoText;
            }
        }


        protected DialogResult setAndDisplayTextDialog(Form owner, StringBuilder line1, StringBuilder line2, StringBuilder line3, int maxlen)
        {
            DialogResult result;

            setMaxLineLength(maxlen);
            setLineText(FIRST_LINE, line1.ToString());
            setLineText(FIRST_LINE + 1, line2.ToString());
            setLineText(FIRST_LINE + 2, line3.ToString());

            setCapslockToUpper(false);

            setAudioTag("AUDIO_KEYBOARD");
            _ShowInfoText(_infoText);

            try
            {
                result = doTheDialog(owner);
            }
            catch (Exception ex)
            {
                logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, ex.Message);
                result = DialogResult.Abort;
            }

            if (result == DialogResult.OK)
            {
                line1.Length = 0;
                line1.Append(getLineText(FIRST_LINE));
                line2.Length = 0;
                line2.Append(getLineText(FIRST_LINE + 1));
                line3.Length = 0;
                line3.Append(getLineText(FIRST_LINE + 2));
            }

            return result;
        }


        #region Public Static Methods

        public static DialogResult DoPasswordTextDialog(Form owner, StringBuilder line1, int maxlen, string crypt)
        {
            DialogResult result;

            DialogTextEntryBaseXL keyboard = createDialogTextEntryBase();

            if (keyboard == null)
            {
                return DialogResult.Abort;
            }

            keyboard.setNumberOfLines(1);
            keyboard.setCryptString(crypt);

            result = keyboard.setAndDisplayTextDialog(owner, new StringBuilder(), line1, new StringBuilder(), maxlen);

            keyboard.Dispose();
            keyboard = null;

            return result;
        }


        public static DialogResult DoSingleLineTextDialog(Form owner, StringBuilder line1, int maxlen)
        {
            DialogResult result;

            DialogTextEntryBaseXL keyboard = createDialogTextEntryBase();

            if (keyboard == null)
            {
                return DialogResult.Abort;
            }
            keyboard.setNumberOfLines(1);

            result = keyboard.setAndDisplayTextDialog(owner, new StringBuilder(), line1, new StringBuilder(), maxlen);

            keyboard.Dispose();
            keyboard = null;

            return result;
        }


        public static DialogResult DoThreeLineTextDialog(
            Form owner,
            StringBuilder line1,
            StringBuilder line2,
            StringBuilder line3,
            int maxlen)
        {
            DialogResult result;

            DialogTextEntryBaseXL keyboard = createDialogTextEntryBase();

            if (keyboard == null)
            {
                return DialogResult.Abort;
            }
            keyboard.setNumberOfLines(3);

            result = keyboard.setAndDisplayTextDialog(owner, line1, line2, line3, maxlen);

            keyboard.Dispose();
            keyboard = null;

            return result;
        }


        public static DialogTextEntryBaseXL createDialogTextEntryBase()
        {
            try
            {
                DialogTextEntryBaseXL mode = new DialogTextEntryBaseXL();
                return mode;
            }
            catch (Exception e)
            {
                logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message + "");
                return null;
            }
        }


        #region CodeDom management

        private void InitializeComponent()
        {
            // 
            // DialogTextEntryBase
            // 
            this.Name = "DialogTextEntryBase";
            this.ShowInTaskbar = false;
            this.Text = "DialogTextEntryBase";
            this.ResumeLayout(false);
        }
        #endregion

        #endregion
    }
}
