/*
 * Sets up an on-screen keyboard with Spanish characters such as ñ, ¡ and ¿. It shows the AltGr and
 * extra buttons, then passes one character string per key state (standard, extended, Alt, Shift,
 * and their Shift combinations) to setters inherited from KeyboardControlBaseXL.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Velneto.PM.Views.Keyboards
{
  public class SpanishKeyboardControlXL : KeyboardControlBaseXL
  {
    public SpanishKeyboardControlXL()
    {
      this.InitializeComponent();
      this.AltGrVisible = true;
      this.ExtraButtonVisible = true;
      // Letter keys sit after the same number of leading spaces in the standard and extended
      // strings.
      this.setStdLower("               qwertyuiop    asdfghjkl    zxcvbnm          ");
      this.setStdUpper("               QWERTYUIOP    ASDFGHJKL    ZXCVBNM          ");
      this.setExtLower("               àáâãäåèéêë    ìíîïñòóôõ    ùúûüýçß          ");
      this.setExtUpper("               ÀÁÂÃÄÅÈÉÊË    ÌÍÎÏÑÒÓÔÕ    ÙÚÛÜÝÇß          ");
      this.setAltLower("               \\|@#€~¬<>     []          {}                 ");
      this.setAltUpper("               \\|@#€~¬<>     []          {}                 ");
      this.setShiftAltLower("                                                            ");
      this.setShiftAltUpper("                                                              ");
      this.setShiftLower(" 1234567890'¡            `+ñ          'ç         ,.-    °  ");
      this.setShiftUpper(" !\"'$%&/()=?¿            ^*Ñ          \"Ç         ;:_    ª   ");
      this.setShiftExtLower("                                                           ");
      this.setShiftExtUpper("                                                           ");
      // Initialize is called last, after InitializeComponent and every table setter have run.
      this.Initialize();
    }

    private void InitializeComponent()
    {
      this.SuspendLayout();
      this.Name = "SpanishKeyboardControlXL";
      this.ResumeLayout(false);
    }
  }
}
