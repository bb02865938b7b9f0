/*
 * Drives an on-screen keyboard for Traditional Chinese input through the IME. The constructor
 * loads the glyph strings, switches this control's window to the Traditional Chinese IME,
 * registers ten key-code tables in codesets and starts in the standard lower-case set before
 * setAlphaKeysText fills every key. The extended toggle moves charsCurrent between the standard
 * set, where the IME is on and its candidate buttons are shown, and the extended set, where
 * standard input is used. _imeActive carries that choice to the visibility properties. DoIMEAction
 * turns candidate-list commands into simulated key presses.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;

using System.Runtime.InteropServices;

namespace Velneto.PM.Views.Keyboards
{
    /// <summary>
    /// This is a user control with the IME Keyboard functionality.
    /// </summary>
    public class TraditionalChineseKeyboardControl : IMEKeyboardControlBase
    {
        /// <summary>
        /// Windows virtual-key codes for the arrow keys. DoIMEAction sends them through
        /// simulateKeyPress to move through the IME candidate list or the caret.
        /// </summary>
        private const byte
            VK_LEFT = 0x25,
            VK_RIGHT = 0x27,
            VK_DOWN = 0x28,
            VK_UP = 0x26;


        /* key codes */
        private byte[] arrayStdLowerCodes = new byte[]
		{
			48,49,50,51,52,53,54,55,56,57,48,189,187,8,143,81,87,69,82,84,
			89,85,73,79,80,219,221,220,20,65,83,68,70,71,72,74,75,76,
			186,222,13,16,90,88,67,86,66,78,77,188,190,191,16,32,32,32,32,32
		};

        /// <summary>
        /// Each key-code table holds 58 entries, one for each key position that setAlphaKeysText
        /// visits. All ten tables hold the same values, so the code a key sends does not change
        /// with the character set or case shown.
        /// </summary>
        private byte[] arrayStdUpperCodes = new byte[]
		{
			48,49,50,51,52,53,54,55,56,57,48,189,187,8,143,81,87,69,82,84,
			89,85,73,79,80,219,221,220,20,65,83,68,70,71,72,74,75,76,
			186,222,13,16,90,88,67,86,66,78,77,188,190,191,16,32,32,32,32,32
		};


        private byte[] arrayExtLowerCodes = new byte[]
		{
			48,49,50,51,52,53,54,55,56,57,48,189,187,8,143,81,87,69,82,84,
			89,85,73,79,80,219,221,220,20,65,83,68,70,71,72,74,75,76,
			186,222,13,16,90,88,67,86,66,78,77,188,190,191,16,32,32,32,32,32
		};

        private byte[] arrayExtUpperCodes = new byte[]
		{
			48,49,50,51,52,53,54,55,56,57,48,189,187,8,143,81,87,69,82,84,
			89,85,73,79,80,219,221,220,20,65,83,68,70,71,72,74,75,76,
			186,222,13,16,90,88,67,86,66,78,77,188,190,191,16,32,32,32,32,32
		};


        private byte[] arrayAltLowerCodes = new byte[]
		{
			48,49,50,51,52,53,54,55,56,57,48,189,187,8,143,81,87,69,82,84,
			89,85,73,79,80,219,221,220,20,65,83,68,70,71,72,74,75,76,
			186,222,13,16,90,88,67,86,66,78,77,188,190,191,16,32,32,32,32,32
		};

        private byte[] arrayAltUpperCodes = new byte[]
		{
			48,49,50,51,52,53,54,55,56,57,48,189,187,8,143,81,87,69,82,84,
			89,85,73,79,80,219,221,220,20,65,83,68,70,71,72,74,75,76,
			186,222,13,16,90,88,67,86,66,78,77,188,190,191,16,32,32,32,32,32
		};

        private byte[] arrayShiftLowerCodes = new byte[]
		{
			48,49,50,51,52,53,54,55,56,57,48,189,187,8,143,81,87,69,82,84,
			89,85,73,79,80,219,221,220,20,65,83,68,70,71,72,74,75,76,
			186,222,13,16,90,88,67,86,66,78,77,188,190,191,16,32,32,32,32,32
		};

        private byte[] arrayShiftUpperCodes = new byte[]
		{
			48,49,50,51,52,53,54,55,56,57,48,189,187,8,143,81,87,69,82,84,
			89,85,73,79,80,219,221,220,20,65,83,68,70,71,72,74,75,76,
			186,222,13,16,90,88,67,86,66,78,77,188,190,191,16,32,32,32,32,32
		};

        private byte[] arrayShiftExtLowerCodes = new byte[]
		{
			48,49,50,51,52,53,54,55,56,57,48,189,187,8,143,81,87,69,82,84,
			89,85,73,79,80,219,221,220,20,65,83,68,70,71,72,74,75,76,
			186,222,13,16,90,88,67,86,66,78,77,188,190,191,16,32,32,32,32,32
		};

        private byte[] arrayShiftExtUpperCodes = new byte[]
		{
			48,49,50,51,52,53,54,55,56,57,48,189,187,8,143,81,87,69,82,84,
			89,85,73,79,80,219,221,220,20,65,83,68,70,71,72,74,75,76,
			186,222,13,16,90,88,67,86,66,78,77,188,190,191,16,32,32,32,32,32
		};

        /// <summary>
        /// Holds the key-code tables in the order the constructor adds them. setAlphaKeysText
        /// indexes this list with the same offsets it uses on charsets, so the positions here must
        /// line up with the order of the glyph strings.
        /// </summary>
        private ArrayList codesets = new ArrayList();

        /// <summary>
        /// True while the standard (IME) set is shown. It backs all six IME button visibility
        /// properties and is changed only by setExtToggleToStd.
        /// </summary>
        private System.Boolean _imeActive = true;

        public TraditionalChineseKeyboardControl()
        {
            // Traditional Chinese Characters ...
            setStdLower("               ㄆㄊㄍㄐㄔㄗ一ㄛㄟㄣ    ㄇㄋㄎㄑㄕㄘㄨㄜㄠ    ㄈㄌㄏㄒㄖㄙㄩ           ");
            setStdUpper("               qwertyuiop    asdfghjkl    zxcvbnm           ");
            setShiftLower(" ㄅㄉˇˋㄓˊ˙ㄚㄞㄢㄦ=            []\\          ㄤ'         ㄡㄝㄥ        ");
            setShiftUpper(" 1234567890─　            []\\          ;'         ，。/        ");
            setExtUpper("               QWERTYUIOP    ASDFGHJKL    ZXCVBNM           ");
            setExtLower("               qwertyuiop    asdfghjkl    zxcvbnm           ");
            setShiftExtLower(" 1234567890-=            []\\          ;'         ,./        ");
            setShiftExtUpper(" !@#$%^&*()_+            {}|          :\"         <>?        ");

            // We need to do it this way to push the Chinese IME DLL into the calling process space.
            // If we just include the HKL value in the shell.exe frontend, this call fails.
            //
            SetToTraditionalChineseInput(Handle);

            // Ten tables are added in a fixed order: index 0 is the standard lower table and index
            // 9 the shift-extended upper table.
            codesets.Add(arrayStdLowerCodes);
            codesets.Add(arrayStdUpperCodes);
            codesets.Add(arrayExtLowerCodes);
            codesets.Add(arrayExtUpperCodes);
            codesets.Add(arrayAltLowerCodes);
            codesets.Add(arrayAltUpperCodes);
            codesets.Add(arrayShiftLowerCodes);
            codesets.Add(arrayShiftUpperCodes);
            codesets.Add(arrayShiftExtLowerCodes);
            codesets.Add(arrayShiftExtUpperCodes);
            // if key select is used it sends different scancodes that are not
            // processed corrrectly.
            IMECode = localeTraditionalChinese;

            // InitializeComponent runs after the IME is switched on. Reading Handle above has
            // already forced the window handle to be created.
            InitializeComponent();

            // Starts with AltGr hidden, caps off, no shift, the standard set and lower case. The
            // toggle and caps keys are pointed at their text-database keys before the first fill
            // of the key faces.
            AltGrVisible = false;
            setCaps = false;
            shift.noShift = true;
            charsCurrent = IMEKeyboardControlBase.ruSTD;
            caseCurrent = IMEKeyboardControlBase.ruLOWER;
            keyExtToggle.TextDatabaseKey = this.mediaExtToggleButtonName;
            keyCapsLock.TextDatabaseKey = this.mediaCapsUnLockButtonName;
            setAlphaKeysText();
        }

        /// <summary>
        /// Fills the 58 key buttons. The main glyph, key code and IME text come from set
        /// charsCurrent + caseCurrent, the second ones from charsCurrent + 7 and the third from
        /// charsCurrent + 6, each read at the key's position i. Every glyph string therefore needs
        /// at least 58 characters, and null entries in keys are skipped.
        /// </summary>
        protected override void setAlphaKeysText()
        {
            for (int i = 0; i < 58; i++)
            {
                KeyButton keyButton = (KeyButton)keys[i];
                if (keyButton != null)
                {
                    // A charsCurrent of -2 is replaced by 4 before any index is taken, and the new
                    // value stays in the field.
                    if (charsCurrent == -2)
                    {
                        charsCurrent = 4;
                    }

                    keyButton.Glyph = ((string)charsets[charsCurrent + caseCurrent])[i].ToString();
                    keyButton.Glyph2 = ((string)charsets[charsCurrent + 7])[i].ToString();
                    keyButton.Glyph3 = ((string)charsets[charsCurrent + 6])[i].ToString();
                    keyButton.KeyCode = ((byte[])codesets[charsCurrent + caseCurrent])[i];
                    keyButton.KeyCode2 = ((byte[])codesets[charsCurrent + 7])[i];
                    keyButton.KeyCode3 = ((byte[])codesets[charsCurrent + 6])[i];
                    keyButton.IMEKeyText1 = ((string)charsets[charsCurrent + caseCurrent])[i].ToString();
                    keyButton.IMEKeyText2 = ((string)charsets[charsCurrent + 7])[i].ToString();
                    keyButton.IMEKeyText3 = ((string)charsets[charsCurrent + 6])[i].ToString();
                    // Case and shift.noShift are copied to each button only here, so a state
                    // change reaches the buttons once this method runs.
                    keyButton.Case = caseCurrent;
                    keyButton.noShift = shift.noShift;
                }
            }
        }

        private void InitializeComponent()
        {

            //
            // TraditionalChineseKeyboardControl
            //
            this.Size = new System.Drawing.Size(IMEKeyboardControlBase.IME_CMODE_SYMBOL, 355);
            this.Name = "TraditionalChineseKeyboardControl";
        }

        protected virtual void ConfigureIMEControls()
        {
        }

        /// <summary>
        /// Turns an IME command from the surrounding UI into a simulated key press. Accept sends
        /// Return and raises IMEStateChanged with empty text. While the standard set is showing,
        /// the choice commands send arrow keys. In any other set they first set focus and then send
        /// Down, Page Up (VK_PRIOR), Page Down (VK_NEXT) or Up.
        /// </summary>
        public override void DoIMEAction(IMEActionType imeAction)
        {
            switch (imeAction)
            {
                case IMEActionType.Accept:
                    SetControlFocusNoSelect();
                    simulateKeyPress(VK_RETURN);
                    RaiseKeystroke(this, KeyboardControlEventType.IMEStateChanged, "");
                    break;
                case IMEActionType.ChoicesDown:
                    if (charsCurrent != IMEKeyboardControlBase.ruSTD)
                    {
                        SetControlFocusNoSelect();
                        simulateKeyPress(VK_DOWN);
                    }
                    else
                    {
                        simulateKeyPress(VK_DOWN);
                    }
                    break;
                case IMEActionType.ChoicesLeft:
                    if (charsCurrent != IMEKeyboardControlBase.ruSTD)
                    {
                        SetControlFocusNoSelect();
                        simulateKeyPress(VK_PRIOR);
                    }
                    else
                    {
                        simulateKeyPress(VK_LEFT);
                    }
                    break;
                case IMEActionType.ChoicesRight:
                    if (charsCurrent != IMEKeyboardControlBase.ruSTD)
                    {
                        SetControlFocusNoSelect();
                        simulateKeyPress(VK_NEXT);
                    }
                    else
                    {
                        simulateKeyPress(VK_RIGHT);
                    }
                    break;
                // For Up outside the standard set, the key is sent before focus is set, which is
                // the reverse of the other choice commands.
                case IMEActionType.ChoicesUp:
                    if (charsCurrent != IMEKeyboardControlBase.ruSTD)
                    {
                        simulateKeyPress(VK_UP);
                        SetControlFocusNoSelect();
                    }
                    else
                    {
                        simulateKeyPress(VK_UP);
                    }

                    break;
                // MoreChoices only sets focus and sends no key.
                case IMEActionType.MoreChoices:
                    SetControlFocusNoSelect();
                    break;
                // Closing the keyboard switches the window's input back to the standard layout.
                case IMEActionType.ClosingKeyboard:
                    SetToStandardInput(Handle);
                    break;
            }
        }

        /// <summary>
        /// All six IME buttons report visible exactly while _imeActive is true, which is while the
        /// standard set is selected.
        /// </summary>
        public override bool IMEAcceptVisible { get { return _imeActive; } }
        public override bool IMEMoreChoicesVisible { get { return _imeActive; } }
        public override bool IMELeftVisible { get { return _imeActive; } }
        public override bool IMERightVisible { get { return _imeActive; } }
        public override bool IMEUpVisible { get { return _imeActive; } }
        public override bool IMEDownVisible { get { return _imeActive; } }


        /// <summary>
        /// From the standard set this asks for the extended set; from any other value it asks for
        /// the standard set.
        /// </summary>
        protected override void keyExtToggle_click(Object sender, EventArgs e)
        {
            if (charsCurrent == IMEKeyboardControlBase.ruSTD)
            {
                setExtToggleToStd(false);
            }
            else
            {
                setExtToggleToStd(true);
            }
        }

        protected override void keyCapsLock_click(Object sender, EventArgs e)
        {
            base.keyCapsLock_click(sender, e);
        }


        /// <summary>
        /// Focus moves to the target control without selecting text, and Return is sent after that.
        /// </summary>
        protected override void keyReturn_click(Object sender, EventArgs e)
        {
            SetControlFocusNoSelect();
            simulateKeyPress(VK_RETURN);
        }

        /// <summary>
        /// Switches charsCurrent between ruSTD and ruEXT and keeps the IME in step: the standard
        /// set turns the Traditional Chinese IME on, and the extended set switches to standard
        /// input. A request that matches the current set returns at once, so repeated clicks cause
        /// no extra IME calls.
        /// </summary>
        private void setExtToggleToStd(bool std)
        {
            if (std == true && charsCurrent == IMEKeyboardControlBase.ruSTD)
            {
                return;
            }
            if (std == false && charsCurrent == IMEKeyboardControlBase.ruEXT)
            {
                return;
            }
            // swap display and selection states
            // toggle letters
            if (std == true && charsCurrent == IMEKeyboardControlBase.ruEXT)
            {
                // The toggle's caption names the set a click would switch to, so the standard set
                // shows the extended caption.
                charsCurrent = IMEKeyboardControlBase.ruSTD;
                // multi-language translation update.
                keyExtToggle.TextDatabaseKey = this.mediaExtToggleButtonName;
            }
            else
            {
                charsCurrent = IMEKeyboardControlBase.ruEXT;
                keyExtToggle.TextDatabaseKey = this.mediaStdToggleButtonName;
            }

            // _imeActive follows the requested set, which also drives the IME button visibility
            // properties.
            _imeActive = std;
            if (_imeActive)
            {
                SetToTraditionalChineseInput(Handle);
            }
            else
            {
                SetToStandardInput(Handle);
            }

            ((Control)this.keyExtToggle).Update();
            ((Control)this.keyExtToggle).Invalidate();
            // Key faces and codes are rebuilt last, after charsCurrent has changed.
            setAlphaKeysText();
        }
    }
}
