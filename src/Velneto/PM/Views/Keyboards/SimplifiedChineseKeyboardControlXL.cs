/*
 * Drives an on-screen keyboard for Simplified Chinese input, mapping each of 58 key positions to
 * display glyphs and key codes. The constructor fills ten character strings and ten code arrays,
 * registers the code arrays in a fixed order, and sets the window's input mode to Simplified
 * Chinese. setAlphaKeysText repaints every key from the layout (charsCurrent) and case
 * (caseCurrent) currently selected. The caps-lock and extended-toggle handlers change those two
 * indexes and then call setAlphaKeysText. The extended toggle also switches the input mode between
 * Simplified Chinese and standard, and its state drives the IME button visibility properties and
 * how DoIMEAction handles the arrow actions.
 */
using System;

namespace Velneto.PM.Views.Keyboards
{
  public class SimplifiedChineseKeyboardControlXL : IMEKeyboardControlBaseXL
  {
    /// <summary>
    /// Each code array holds one byte per key position, and all ten arrays have the same contents.
    /// setAlphaKeysText reads positions 0 to 57, so each array needs at least 58 entries.
    /// </summary>
    private byte[] arrayStdLowerCodes = new byte[]{(byte) 48, (byte) 49, (byte) 50, (byte) 51, (byte) 52, (byte) 53, (byte) 54, (byte) 55, (byte) 56, (byte) 57, (byte) 48, (byte) 189, (byte) 187, (byte) 8, (byte) 143, (byte) 81, (byte) 87, (byte) 69, (byte) 82, (byte) 84, (byte) 89, (byte) 85, (byte) 73, (byte) 79, (byte) 80, (byte) 219, (byte) 221, (byte) 220, (byte) 20, (byte) 65, (byte) 83, (byte) 68, (byte) 70, (byte) 71, (byte) 72, (byte) 74, (byte) 75, (byte) 76, (byte) 186, (byte) 222, (byte) 13, (byte) 16, (byte) 90, (byte) 88, (byte) 67, (byte) 86, (byte) 66, (byte) 78, (byte) 77, (byte) 188, (byte) 190, (byte) 191, (byte) 16, (byte) 32, (byte) 32, (byte) 32, (byte) 32, (byte) 32};
    private byte[] arrayStdUpperCodes = new byte[]{(byte) 48, (byte) 49, (byte) 50, (byte) 51, (byte) 52, (byte) 53, (byte) 54, (byte) 55, (byte) 56, (byte) 57, (byte) 48, (byte) 189, (byte) 187, (byte) 8, (byte) 143, (byte) 81, (byte) 87, (byte) 69, (byte) 82, (byte) 84, (byte) 89, (byte) 85, (byte) 73, (byte) 79, (byte) 80, (byte) 219, (byte) 221, (byte) 220, (byte) 20, (byte) 65, (byte) 83, (byte) 68, (byte) 70, (byte) 71, (byte) 72, (byte) 74, (byte) 75, (byte) 76, (byte) 186, (byte) 222, (byte) 13, (byte) 16, (byte) 90, (byte) 88, (byte) 67, (byte) 86, (byte) 66, (byte) 78, (byte) 77, (byte) 188, (byte) 190, (byte) 191, (byte) 16, (byte) 32, (byte) 32, (byte) 32, (byte) 32, (byte) 32};
    private byte[] arrayExtLowerCodes = new byte[]{(byte) 48, (byte) 49, (byte) 50, (byte) 51, (byte) 52, (byte) 53, (byte) 54, (byte) 55, (byte) 56, (byte) 57, (byte) 48, (byte) 189, (byte) 187, (byte) 8, (byte) 143, (byte) 81, (byte) 87, (byte) 69, (byte) 82, (byte) 84, (byte) 89, (byte) 85, (byte) 73, (byte) 79, (byte) 80, (byte) 219, (byte) 221, (byte) 220, (byte) 20, (byte) 65, (byte) 83, (byte) 68, (byte) 70, (byte) 71, (byte) 72, (byte) 74, (byte) 75, (byte) 76, (byte) 186, (byte) 222, (byte) 13, (byte) 16, (byte) 90, (byte) 88, (byte) 67, (byte) 86, (byte) 66, (byte) 78, (byte) 77, (byte) 188, (byte) 190, (byte) 191, (byte) 16, (byte) 32, (byte) 32, (byte) 32, (byte) 32, (byte) 32};
    private byte[] arrayExtUpperCodes = new byte[]{(byte) 48, (byte) 49, (byte) 50, (byte) 51, (byte) 52, (byte) 53, (byte) 54, (byte) 55, (byte) 56, (byte) 57, (byte) 48, (byte) 189, (byte) 187, (byte) 8, (byte) 143, (byte) 81, (byte) 87, (byte) 69, (byte) 82, (byte) 84, (byte) 89, (byte) 85, (byte) 73, (byte) 79, (byte) 80, (byte) 219, (byte) 221, (byte) 220, (byte) 20, (byte) 65, (byte) 83, (byte) 68, (byte) 70, (byte) 71, (byte) 72, (byte) 74, (byte) 75, (byte) 76, (byte) 186, (byte) 222, (byte) 13, (byte) 16, (byte) 90, (byte) 88, (byte) 67, (byte) 86, (byte) 66, (byte) 78, (byte) 77, (byte) 188, (byte) 190, (byte) 191, (byte) 16, (byte) 32, (byte) 32, (byte) 32, (byte) 32, (byte) 32};
    private byte[] arrayAltLowerCodes = new byte[]{(byte) 48, (byte) 49, (byte) 50, (byte) 51, (byte) 52, (byte) 53, (byte) 54, (byte) 55, (byte) 56, (byte) 57, (byte) 48, (byte) 189, (byte) 187, (byte) 8, (byte) 143, (byte) 81, (byte) 87, (byte) 69, (byte) 82, (byte) 84, (byte) 89, (byte) 85, (byte) 73, (byte) 79, (byte) 80, (byte) 219, (byte) 221, (byte) 220, (byte) 20, (byte) 65, (byte) 83, (byte) 68, (byte) 70, (byte) 71, (byte) 72, (byte) 74, (byte) 75, (byte) 76, (byte) 186, (byte) 222, (byte) 13, (byte) 16, (byte) 90, (byte) 88, (byte) 67, (byte) 86, (byte) 66, (byte) 78, (byte) 77, (byte) 188, (byte) 190, (byte) 191, (byte) 16, (byte) 32, (byte) 32, (byte) 32, (byte) 32, (byte) 32};
    private byte[] arrayAltUpperCodes = new byte[]{(byte) 48, (byte) 49, (byte) 50, (byte) 51, (byte) 52, (byte) 53, (byte) 54, (byte) 55, (byte) 56, (byte) 57, (byte) 48, (byte) 189, (byte) 187, (byte) 8, (byte) 143, (byte) 81, (byte) 87, (byte) 69, (byte) 82, (byte) 84, (byte) 89, (byte) 85, (byte) 73, (byte) 79, (byte) 80, (byte) 219, (byte) 221, (byte) 220, (byte) 20, (byte) 65, (byte) 83, (byte) 68, (byte) 70, (byte) 71, (byte) 72, (byte) 74, (byte) 75, (byte) 76, (byte) 186, (byte) 222, (byte) 13, (byte) 16, (byte) 90, (byte) 88, (byte) 67, (byte) 86, (byte) 66, (byte) 78, (byte) 77, (byte) 188, (byte) 190, (byte) 191, (byte) 16, (byte) 32, (byte) 32, (byte) 32, (byte) 32, (byte) 32};
    private byte[] arrayShiftLowerCodes = new byte[]{(byte) 48, (byte) 49, (byte) 50, (byte) 51, (byte) 52, (byte) 53, (byte) 54, (byte) 55, (byte) 56, (byte) 57, (byte) 48, (byte) 189, (byte) 187, (byte) 8, (byte) 143, (byte) 81, (byte) 87, (byte) 69, (byte) 82, (byte) 84, (byte) 89, (byte) 85, (byte) 73, (byte) 79, (byte) 80, (byte) 219, (byte) 221, (byte) 220, (byte) 20, (byte) 65, (byte) 83, (byte) 68, (byte) 70, (byte) 71, (byte) 72, (byte) 74, (byte) 75, (byte) 76, (byte) 186, (byte) 222, (byte) 13, (byte) 16, (byte) 90, (byte) 88, (byte) 67, (byte) 86, (byte) 66, (byte) 78, (byte) 77, (byte) 188, (byte) 190, (byte) 191, (byte) 16, (byte) 32, (byte) 32, (byte) 32, (byte) 32, (byte) 32};
    private byte[] arrayShiftUpperCodes = new byte[]{(byte) 48, (byte) 49, (byte) 50, (byte) 51, (byte) 52, (byte) 53, (byte) 54, (byte) 55, (byte) 56, (byte) 57, (byte) 48, (byte) 189, (byte) 187, (byte) 8, (byte) 143, (byte) 81, (byte) 87, (byte) 69, (byte) 82, (byte) 84, (byte) 89, (byte) 85, (byte) 73, (byte) 79, (byte) 80, (byte) 219, (byte) 221, (byte) 220, (byte) 20, (byte) 65, (byte) 83, (byte) 68, (byte) 70, (byte) 71, (byte) 72, (byte) 74, (byte) 75, (byte) 76, (byte) 186, (byte) 222, (byte) 13, (byte) 16, (byte) 90, (byte) 88, (byte) 67, (byte) 86, (byte) 66, (byte) 78, (byte) 77, (byte) 188, (byte) 190, (byte) 191, (byte) 16, (byte) 32, (byte) 32, (byte) 32, (byte) 32, (byte) 32};
    private byte[] arrayShiftExtLowerCodes = new byte[]{(byte) 48, (byte) 49, (byte) 50, (byte) 51, (byte) 52, (byte) 53, (byte) 54, (byte) 55, (byte) 56, (byte) 57, (byte) 48, (byte) 189, (byte) 187, (byte) 8, (byte) 143, (byte) 81, (byte) 87, (byte) 69, (byte) 82, (byte) 84, (byte) 89, (byte) 85, (byte) 73, (byte) 79, (byte) 80, (byte) 219, (byte) 221, (byte) 220, (byte) 20, (byte) 65, (byte) 83, (byte) 68, (byte) 70, (byte) 71, (byte) 72, (byte) 74, (byte) 75, (byte) 76, (byte) 186, (byte) 222, (byte) 13, (byte) 16, (byte) 90, (byte) 88, (byte) 67, (byte) 86, (byte) 66, (byte) 78, (byte) 77, (byte) 188, (byte) 190, (byte) 191, (byte) 16, (byte) 32, (byte) 32, (byte) 32, (byte) 32, (byte) 32};
    private byte[] arrayShiftExtUpperCodes = new byte[]{(byte) 48, (byte) 49, (byte) 50, (byte) 51, (byte) 52, (byte) 53, (byte) 54, (byte) 55, (byte) 56, (byte) 57, (byte) 48, (byte) 189, (byte) 187, (byte) 8, (byte) 143, (byte) 81, (byte) 87, (byte) 69, (byte) 82, (byte) 84, (byte) 89, (byte) 85, (byte) 73, (byte) 79, (byte) 80, (byte) 219, (byte) 221, (byte) 220, (byte) 20, (byte) 65, (byte) 83, (byte) 68, (byte) 70, (byte) 71, (byte) 72, (byte) 74, (byte) 75, (byte) 76, (byte) 186, (byte) 222, (byte) 13, (byte) 16, (byte) 90, (byte) 88, (byte) 67, (byte) 86, (byte) 66, (byte) 78, (byte) 77, (byte) 188, (byte) 190, (byte) 191, (byte) 16, (byte) 32, (byte) 32, (byte) 32, (byte) 32, (byte) 32};
    /// <summary>
    /// The slot order matters because setAlphaKeysText indexes by position: 0 StdLower, 1 StdUpper,
    /// 2 ExtLower, 3 ExtUpper, 4 ShiftLower, 5 ShiftUpper, 6 ShiftExtLower, 7 ShiftExtUpper, 8
    /// AltLower, 9 AltUpper.
    /// </summary>
    private System.Collections.ArrayList codesets = new System.Collections.ArrayList();
    private const byte VK_RIGHT = 39;
    private const byte VK_LEFT = 37;
    private const byte VK_DOWN = 40;
    private const byte VK_UP = 38;
    /// <summary>
    /// Starts true to match the standard layout (charsCurrent 0) that the constructor selects.
    /// setExtToggleToStd updates it whenever the layout changes.
    /// </summary>
    private bool _imeActive = true;
    protected const int IME_CHOTKEY_IME_NOIME_TOGGLE = 16;

    public SimplifiedChineseKeyboardControlXL()
    {
      // Each string supplies one character per key position, indexed the same way as the code
      // arrays. The Ext strings repeat the Std letters, and the ShiftExt and Alt strings repeat
      // the Shift symbols.
      this.setStdLower("               qwertyuiop    asdfghjkl    zxcvbnm         ");
      this.setStdUpper("               QWERTYUIOP    ASDFGHJKL    ZXCVBNM         ");
      this.setShiftLower(" 1234567890-=            []\\          ;'         ,./    º ");
      this.setShiftUpper(" !@#$%^&*()_+            {}|          :\"         <>?    ~ ");
      this.setExtLower("               qwertyuiop    asdfghjkl    zxcvbnm         ");
      this.setExtUpper("               QWERTYUIOP    ASDFGHJKL    ZXCVBNM         ");
      this.setShiftExtLower(" 1234567890-=            []\\          ;'         ,./    º ");
      this.setShiftExtUpper(" !@#$%^&*()_+            {}|          :\"         <>?    ~ ");
      this.setAltLower(" 1234567890-=            []\\          ;'         ,./    º ");
      this.setAltUpper(" !@#$%^&*()_+            {}|          :\"         <>?    ~ ");
      // These must be added in exactly this order, because setAlphaKeysText picks an array by list
      // index rather than by name.
      this.codesets.Add((object) this.arrayStdLowerCodes);
      this.codesets.Add((object) this.arrayStdUpperCodes);
      this.codesets.Add((object) this.arrayExtLowerCodes);
      this.codesets.Add((object) this.arrayExtUpperCodes);
      this.codesets.Add((object) this.arrayShiftLowerCodes);
      this.codesets.Add((object) this.arrayShiftUpperCodes);
      this.codesets.Add((object) this.arrayShiftExtLowerCodes);
      this.codesets.Add((object) this.arrayShiftExtUpperCodes);
      this.codesets.Add((object) this.arrayAltLowerCodes);
      this.codesets.Add((object) this.arrayAltUpperCodes);
      this.IMECode = localeSimplifiedChinese;
      // setAlphaKeysText runs last because it reads keys, keyExtToggle and the charset and codeset
      // lists, all of which must be filled in first.
      this.InitializeComponent();
      this.AltGrVisible = false;
      this.setCaps = false;
      this.shift.noShift = true;
      // Starts on the standard layout (0) in lower case (0), so the main glyphs come from codeset
      // slot 0.
      this.charsCurrent = 0;
      this.caseCurrent = 0;
      this.keyExtToggle.TextDatabaseKey = this.mediaExtToggleButtonName;
      this.keyCapsLock.TextDatabaseKey = this.mediaCapsUnLockButtonName;
      this.setAlphaKeysText();
    }

    /// <summary>
    /// Rebuilds all three glyph and code sets on every key. The main glyph uses slot charsCurrent +
    /// caseCurrent, the second uses charsCurrent + 7 and the third uses charsCurrent + 6. For
    /// example, on the standard layout in upper case (0 + 1) the main codes come from slot 1
    /// (StdUpper), the second from slot 7 and the third from slot 6. On the extended layout (2) in
    /// lower case, the slots are 2, 9 and 8.
    /// </summary>
    protected override void setAlphaKeysText()
    {
      for (int index = 0; index < 58; ++index)
      {
        KeyButton key = (KeyButton) this.keys[index];
        // Positions with no key button are skipped, so gaps in the key list are allowed.
        if (key != null)
        {
          key.Glyph = ((string) this.charsets[this.charsCurrent + this.caseCurrent])[index].ToString();
          key.Glyph2 = ((string) this.charsets[this.charsCurrent + 7])[index].ToString();
          key.Glyph3 = ((string) this.charsets[this.charsCurrent + 6])[index].ToString();
          key.KeyCode = ((byte[]) this.codesets[this.charsCurrent + this.caseCurrent])[index];
          key.KeyCode2 = ((byte[]) this.codesets[this.charsCurrent + 7])[index];
          key.KeyCode3 = ((byte[]) this.codesets[this.charsCurrent + 6])[index];
          key.IMEKeyText1 = ((string) this.charsets[this.charsCurrent + this.caseCurrent])[index].ToString();
          key.IMEKeyText2 = ((string) this.charsets[this.charsCurrent + 7])[index].ToString();
          key.IMEKeyText3 = ((string) this.charsets[this.charsCurrent + 6])[index].ToString();
          key.Case = this.caseCurrent;
          // Each key also copies the current case and shift flag, so key behaviour stays in step
          // with the glyphs just assigned.
          key.noShift = this.shift.noShift;
        }
      }
    }

    /// <summary>
    /// Reading Handle here creates the window handle if it does not exist yet, so the Simplified
    /// Chinese input mode can be bound to it during construction.
    /// </summary>
    private void InitializeComponent()
    {
      IMEKeyboardControlBaseXL.SetToSimplifiedChineseInput(this.Handle);
      this.Size = new System.Drawing.Size(1880, 449);
      this.Name = "SimplifiedChineseKeyboardControlXL";
    }

    /// <summary>
    /// Returns without doing anything if the requested case is already active. Otherwise it flips
    /// caseCurrent between 0 and 1, swaps the caps-lock button's label and image keys, and repaints
    /// that button at once before refreshing all the key glyphs.
    /// </summary>
    public override void setCapslockToUpper(bool upper)
    {
      if (upper && this.caseCurrent == 1 || !upper && this.caseCurrent == 0)
        return;
      if (upper && this.caseCurrent == 0)
      {
        this.caseCurrent = 1;
        this.keyCapsLock.TextDatabaseKey = this.mediaCapsUnLockButtonName;
        this.keyCapsLock.DatabaseKey = this.CapslockUpperButtonKey;
      }
      else
      {
        this.caseCurrent = 0;
        this.keyCapsLock.TextDatabaseKey = this.mediaCapsLockButtonName;
        this.keyCapsLock.DatabaseKey = this.CapslockLowerButtonKey;
      }
      this.keyCapsLock.Invalidate();
      this.keyCapsLock.Update();
      this.setAlphaKeysText();
    }

    /// <summary>
    /// Sends the backspace code through the same simulated-keypress path as ordinary keys.
    /// </summary>
    protected override void keyBackSpace_click(object sender, EventArgs e)
    {
      this.simulateKeyPress((byte) 8);
    }

    /// <summary>
    /// How the arrow actions behave depends on the layout. On the standard layout (charsCurrent 0),
    /// left, right, up and down send key codes 37, 39, 38 and 40. On the extended layout, focus
    /// returns to the target control first; left and right then send 33 and 34, while up and down
    /// only restore focus.
    /// </summary>
    public override void DoIMEAction(IMEActionType imeAction)
    {
      switch (imeAction)
      {
        case IMEActionType.IMEActionAccept:
          this.SetControlFocusNoSelect();
          // Focus is restored before the accept keystroke is raised, so the accept lands on the
          // target control without selecting its text.
          this.RaiseKeystroke((object) this, KeyboardControlEventType.Key_imeAccept, "");
          break;
        case IMEActionType.IMEActionLeft:
          if (this.charsCurrent != 0)
          {
            this.SetControlFocusNoSelect();
            this.simulateKeyPress((byte) 33);
            break;
          }
          this.simulateKeyPress((byte) 37);
          break;
        case IMEActionType.IMEActionRight:
          if (this.charsCurrent != 0)
          {
            this.SetControlFocusNoSelect();
            this.simulateKeyPress((byte) 34);
            break;
          }
          this.simulateKeyPress((byte) 39);
          break;
        case IMEActionType.IMEActionUp:
          if (this.charsCurrent != 0)
          {
            this.SetControlFocusNoSelect();
            break;
          }
          this.simulateKeyPress((byte) 38);
          break;
        case IMEActionType.IMEActionDown:
          if (this.charsCurrent != 0)
          {
            this.SetControlFocusNoSelect();
            break;
          }
          this.simulateKeyPress((byte) 40);
          break;
        case IMEActionType.IMEActionMoreChoices:
          this.SetControlFocusNoSelect();
          break;
        case IMEActionType.IMEActionIMEMode:
          // Only the window's input mode changes here. charsCurrent and _imeActive are left as
          // they are, so the key layout and the IME button visibility do not change.
          IMEKeyboardControlBaseXL.SetToStandardInput(this.Handle);
          break;
      }
    }

    /// <summary>
    /// All six IME button visibility properties return _imeActive. They are true on the standard
    /// layout and false after switching to the extended layout.
    /// </summary>
    public override bool IMEAcceptVisible
    {
      get
      {
        return this._imeActive;
      }
    }

    public override bool IMEMoreChoicesVisible
    {
      get
      {
        return this._imeActive;
      }
    }

    public override bool IMELeftVisible
    {
      get
      {
        return this._imeActive;
      }
    }

    public override bool IMERightVisible
    {
      get
      {
        return this._imeActive;
      }
    }

    public override bool IMEUpVisible
    {
      get
      {
        return this._imeActive;
      }
    }

    public override bool IMEDownVisible
    {
      get
      {
        return this._imeActive;
      }
    }

    /// <summary>
    /// Acts as a toggle: from the standard layout (0) it switches to extended, and from any other
    /// value it switches back to standard.
    /// </summary>
    protected override void keyExtToggle_click(object sender, EventArgs e)
    {
      if (this.charsCurrent == 0)
        this.setExtToggleToStd(false);
      else
        this.setExtToggleToStd(true);
    }

    protected override void keyReturn_click(object sender, EventArgs e)
    {
      this.simulateKeyPress((byte) 13);
    }

    /// <summary>
    /// Tab is sent as five space key presses rather than as a tab code.
    /// </summary>
    protected override void keyTab_click(object sender, EventArgs e)
    {
      this.simulateKeyPress((byte) 32);
      this.simulateKeyPress((byte) 32);
      this.simulateKeyPress((byte) 32);
      this.simulateKeyPress((byte) 32);
      this.simulateKeyPress((byte) 32);
    }

    /// <summary>
    /// Returns early if the requested layout is already active, where standard is 0 and extended is
    /// 2. Otherwise it sets charsCurrent, swaps the toggle label, and ties _imeActive and the
    /// window's input mode to the new layout: Simplified Chinese on the standard layout, standard
    /// input on the extended one.
    /// </summary>
    private void setExtToggleToStd(bool std)
    {
      if (std && this.charsCurrent == 0 || !std && this.charsCurrent == 2)
        return;
      if (std && this.charsCurrent == 2)
      {
        this.charsCurrent = 0;
        this.keyExtToggle.TextDatabaseKey = this.mediaExtToggleButtonName;
      }
      else
      {
        this.charsCurrent = 2;
        this.keyExtToggle.TextDatabaseKey = this.mediaStdToggleButtonName;
      }
      this._imeActive = std;
      if (this._imeActive)
        IMEKeyboardControlBaseXL.SetToSimplifiedChineseInput(this.Handle);
      else
        IMEKeyboardControlBaseXL.SetToStandardInput(this.Handle);
      this.keyExtToggle.Update();
      this.keyExtToggle.Invalidate();
      // The final refresh re-reads every key using the new charsCurrent. This moves the main
      // glyphs between slots 0/1 and 2/3, and the secondary glyphs between slots 7/6 and 9/8.
      this.setAlphaKeysText();
    }
  }
}
