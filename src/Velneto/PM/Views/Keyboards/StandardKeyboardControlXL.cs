using System.Drawing;
using System.Windows.Forms;

namespace Velneto.PM.Views.Keyboards
{
  /// <summary>
  /// Keyboard with Latin letter tables, US-style shifted symbols and accented extended tables;
  /// AltGr is hidden. Its public properties toggle key visibility, restrict input to numbers, or
  /// switch the letter keys to uppercase.
  /// </summary>
  public class StandardKeyboardControlXL : KeyboardControlBaseXL
  {
    /// <summary>
    /// Only records the last value assigned to CapsLockLetters; the getter returns it unchanged.
    /// </summary>
    private bool _capsLockLetters;

    public StandardKeyboardControlXL()
    {
      this.InitializeComponent();
      this.AltGrVisible = false;
      this.ExtraButtonVisible = true;
      this.setStdLower("               qwertyuiop    asdfghjkl    zxcvbnm         ");
      this.setStdUpper("               QWERTYUIOP    ASDFGHJKL    ZXCVBNM         ");
      this.setExtLower("               àáâãäåèéêë    ìíîïñòóôõ    ùúûüýçß         ");
      this.setExtUpper("               ÀÁÂÃÄÅÈÉÊË    ÌÍÎÏÑÒÓÔÕ    ÙÚÛÜÝÇß         ");
      this.setAltLower(" this is test for alt lower character set ........  ");
      this.setAltUpper(" this is test for alt upper character set ........  ");
      this.setShiftLower(" 1234567890-=            []\\          ;'         ,./    ° ");
      this.setShiftUpper(" !@#$%^&*()_+            {}|          :\"         <>?    ~ ");
      this.setShiftExtLower(" ¡¢£¤¥¿¼½¾ÿšž            «»þ          öø         æªº      ð ");
      this.setShiftExtUpper(" ©®µ¶€ð¹²³Ð §            ŸŠÞ          ÖØ         Æ±Ž      Ð ");
      // Starts with Caps Lock not forcing upper case; CapsLockLetters can later switch this to
      // true.
      this.setCapslockToUpper(false);
      this.Initialize();
    }

    private void InitializeComponent()
    {
      this.SuspendLayout();
      this.Name = "StandardKeyboardControl";
      this.Size = new System.Drawing.Size(1880, 449);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Narrows the control from 1880 to 1468 pixels wide, keeping height 449, before the inherited
    /// key shift runs.
    /// </summary>
    public override void ShiftKeysLeft()
    {
      this.Size = new System.Drawing.Size(1468, 449);
      base.ShiftKeysLeft();
    }

    /// <summary>
    /// These three properties read and write the Visible flag of an inherited key control directly.
    /// </summary>
    public bool ShowEuroCharactersBtn
    {
      get
      {
        return this.keyExtToggle.Visible;
      }
      set
      {
        this.keyExtToggle.Visible = value;
      }
    }

    public bool ReturnButtonVisible
    {
      get
      {
        return this.keyReturn.Visible;
      }
      set
      {
        this.keyReturn.Visible = value;
      }
    }

    public bool CapsLockButtonVisible
    {
      get
      {
        return this.keyCapsLock.Visible;
      }
      set
      {
        this.keyCapsLock.Visible = value;
      }
    }

    public bool EnableOnlyNumbers
    {
      get
      {
        return this.OnlyNumbersEnabled;
      }
      set
      {
        this.OnlyNumbersEnabled = value;
        // setShift is called only when enabling while caseCurrent is 0; disabling, or enabling in
        // another case state, leaves the case unchanged.
        if (this.caseCurrent != 0 || !value)
          return;
        this.setShift();
      }
    }

    public bool CapsLockLetters
    {
      get
      {
        return this._capsLockLetters;
      }
      set
      {
        this._capsLockLetters = value;
        // Setting false only stores the flag; the standard lower table and Caps Lock mode keep
        // their current contents.
        if (!value)
          return;
        // Replaces the lowercase letter table with uppercase letters, so unshifted presses produce
        // capitals.
        this.setStdLower("               QWERTYUIOP    ASDFGHJKL    ZXCVBNM         ");
        this.setCapslockToUpper(true);
      }
    }
  }
}
