/*
 * Sets up an on-screen keyboard whose standard and shifted tables hold Thai characters and whose
 * extended tables hold Latin letters and ASCII symbols. AltGr is hidden, and Initialize runs after
 * all tables are set.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Velneto.PM.Views.Keyboards
{
  public class ThaiKeyboardControlXL : KeyboardControlBaseXL
  {
    public ThaiKeyboardControlXL()
    {
      this.InitializeComponent();
      this.AltGrVisible = false;
      this.setStdLower("               ๆไำพะัีรนย    ฟหกดเ้่าส    ผปแอิืท                  ");
      this.setStdUpper("               ๐\"ฎฑธํ๊ณฯญ    ฅฤฆฏโฌ็๋ษ    .()ฉฮฺ์                ");
      this.setExtLower("               qwertyuiop    asdfghjkl    zxcvbnm          ");
      this.setExtUpper("               QWERTYUIOP    ASDFGHJKL    ZXCVBNM          ");
      this.setAltLower(" this is test for alt lower character set ........ ");
      this.setAltUpper(" this is test for alt upper character set ........ ");
      this.setShiftLower(" ๅ/-ภถุึคตจขช            บลฃฟ         ศซ         มใฝ                       ");
      this.setShiftUpper(" +๑๒๓๔ู฿๕๖๗๘๙            บลฃ          วง         ฐๆฒ          ");
      this.setShiftExtLower(" 1234567890_=            []\\          ;'         ,./ฬ            ");
      this.setShiftExtUpper(" !@#$%^&*()-+            {}|          :\"         <>?ฦ             ");
      this.setCapslockToUpper(false);
      this.Initialize();
    }

    /// <summary>
    /// Each inherited key control gets BeginInit before layout is suspended and the Name set, then
    /// EndInit in the same order.
    /// </summary>
    private void InitializeComponent()
    {
      ((ISupportInitialize) this.keyButton57).BeginInit();
      ((ISupportInitialize) this.keyButton56).BeginInit();
      ((ISupportInitialize) this.keyReturn).BeginInit();
      ((ISupportInitialize) this.keyTab).BeginInit();
      ((ISupportInitialize) this.keyLeftShift).BeginInit();
      ((ISupportInitialize) this.keyRightShift).BeginInit();
      ((ISupportInitialize) this.keyButton15).BeginInit();
      ((ISupportInitialize) this.keyBackSpace).BeginInit();
      ((ISupportInitialize) this.keyButton12).BeginInit();
      ((ISupportInitialize) this.keyButton11).BeginInit();
      ((ISupportInitialize) this.keyButton10).BeginInit();
      ((ISupportInitialize) this.keyButton9).BeginInit();
      ((ISupportInitialize) this.keyButton8).BeginInit();
      ((ISupportInitialize) this.keyButton7).BeginInit();
      ((ISupportInitialize) this.keyButton6).BeginInit();
      ((ISupportInitialize) this.keyButton5).BeginInit();
      ((ISupportInitialize) this.keyButton4).BeginInit();
      ((ISupportInitialize) this.keyButton3).BeginInit();
      ((ISupportInitialize) this.keyButton2).BeginInit();
      ((ISupportInitialize) this.keyButton1).BeginInit();
      ((ISupportInitialize) this.keySpaceBar).BeginInit();
      ((ISupportInitialize) this.keyAltToggle).BeginInit();
      ((ISupportInitialize) this.keyExtToggle).BeginInit();
      ((ISupportInitialize) this.keyCapsLock).BeginInit();
      ((ISupportInitialize) this.keyButton50).BeginInit();
      ((ISupportInitialize) this.keyButton49).BeginInit();
      ((ISupportInitialize) this.keyButton48).BeginInit();
      ((ISupportInitialize) this.keyButton47).BeginInit();
      ((ISupportInitialize) this.keyButton46).BeginInit();
      ((ISupportInitialize) this.keyButton45).BeginInit();
      ((ISupportInitialize) this.keyButton44).BeginInit();
      ((ISupportInitialize) this.keyButton43).BeginInit();
      ((ISupportInitialize) this.keyButton42).BeginInit();
      ((ISupportInitialize) this.keyButton51).BeginInit();
      ((ISupportInitialize) this.keyButton39).BeginInit();
      ((ISupportInitialize) this.keyButton38).BeginInit();
      ((ISupportInitialize) this.keyButton37).BeginInit();
      ((ISupportInitialize) this.keyButton36).BeginInit();
      ((ISupportInitialize) this.keyButton35).BeginInit();
      ((ISupportInitialize) this.keyButton34).BeginInit();
      ((ISupportInitialize) this.keyButton33).BeginInit();
      ((ISupportInitialize) this.keyButton32).BeginInit();
      ((ISupportInitialize) this.keyButton31).BeginInit();
      ((ISupportInitialize) this.keyButton30).BeginInit();
      ((ISupportInitialize) this.keyButton29).BeginInit();
      ((ISupportInitialize) this.keyButton27).BeginInit();
      ((ISupportInitialize) this.keyButton26).BeginInit();
      ((ISupportInitialize) this.keyButton25).BeginInit();
      ((ISupportInitialize) this.keyButton24).BeginInit();
      ((ISupportInitialize) this.keyButton23).BeginInit();
      ((ISupportInitialize) this.keyButton22).BeginInit();
      ((ISupportInitialize) this.keyButton21).BeginInit();
      ((ISupportInitialize) this.keyButton20).BeginInit();
      ((ISupportInitialize) this.keyButton19).BeginInit();
      ((ISupportInitialize) this.keyButton18).BeginInit();
      ((ISupportInitialize) this.keyButton17).BeginInit();
      ((ISupportInitialize) this.keyButton16).BeginInit();
      ((ISupportInitialize) this.keyButton40).BeginInit();
      this.SuspendLayout();
      this.Name = "ThaiKeyboardControlXL";
      ((ISupportInitialize) this.keyButton57).EndInit();
      ((ISupportInitialize) this.keyButton56).EndInit();
      ((ISupportInitialize) this.keyReturn).EndInit();
      ((ISupportInitialize) this.keyTab).EndInit();
      ((ISupportInitialize) this.keyLeftShift).EndInit();
      ((ISupportInitialize) this.keyRightShift).EndInit();
      ((ISupportInitialize) this.keyButton15).EndInit();
      ((ISupportInitialize) this.keyBackSpace).EndInit();
      ((ISupportInitialize) this.keyButton12).EndInit();
      ((ISupportInitialize) this.keyButton11).EndInit();
      ((ISupportInitialize) this.keyButton10).EndInit();
      ((ISupportInitialize) this.keyButton9).EndInit();
      ((ISupportInitialize) this.keyButton8).EndInit();
      ((ISupportInitialize) this.keyButton7).EndInit();
      ((ISupportInitialize) this.keyButton6).EndInit();
      ((ISupportInitialize) this.keyButton5).EndInit();
      ((ISupportInitialize) this.keyButton4).EndInit();
      ((ISupportInitialize) this.keyButton3).EndInit();
      ((ISupportInitialize) this.keyButton2).EndInit();
      ((ISupportInitialize) this.keyButton1).EndInit();
      ((ISupportInitialize) this.keySpaceBar).EndInit();
      ((ISupportInitialize) this.keyAltToggle).EndInit();
      ((ISupportInitialize) this.keyExtToggle).EndInit();
      ((ISupportInitialize) this.keyCapsLock).EndInit();
      ((ISupportInitialize) this.keyButton50).EndInit();
      ((ISupportInitialize) this.keyButton49).EndInit();
      ((ISupportInitialize) this.keyButton48).EndInit();
      ((ISupportInitialize) this.keyButton47).EndInit();
      ((ISupportInitialize) this.keyButton46).EndInit();
      ((ISupportInitialize) this.keyButton45).EndInit();
      ((ISupportInitialize) this.keyButton44).EndInit();
      ((ISupportInitialize) this.keyButton43).EndInit();
      ((ISupportInitialize) this.keyButton42).EndInit();
      ((ISupportInitialize) this.keyButton51).EndInit();
      ((ISupportInitialize) this.keyButton39).EndInit();
      ((ISupportInitialize) this.keyButton38).EndInit();
      ((ISupportInitialize) this.keyButton37).EndInit();
      ((ISupportInitialize) this.keyButton36).EndInit();
      ((ISupportInitialize) this.keyButton35).EndInit();
      ((ISupportInitialize) this.keyButton34).EndInit();
      ((ISupportInitialize) this.keyButton33).EndInit();
      ((ISupportInitialize) this.keyButton32).EndInit();
      ((ISupportInitialize) this.keyButton31).EndInit();
      ((ISupportInitialize) this.keyButton30).EndInit();
      ((ISupportInitialize) this.keyButton29).EndInit();
      ((ISupportInitialize) this.keyButton27).EndInit();
      ((ISupportInitialize) this.keyButton26).EndInit();
      ((ISupportInitialize) this.keyButton25).EndInit();
      ((ISupportInitialize) this.keyButton24).EndInit();
      ((ISupportInitialize) this.keyButton23).EndInit();
      ((ISupportInitialize) this.keyButton22).EndInit();
      ((ISupportInitialize) this.keyButton21).EndInit();
      ((ISupportInitialize) this.keyButton20).EndInit();
      ((ISupportInitialize) this.keyButton19).EndInit();
      ((ISupportInitialize) this.keyButton18).EndInit();
      ((ISupportInitialize) this.keyButton17).EndInit();
      ((ISupportInitialize) this.keyButton16).EndInit();
      ((ISupportInitialize) this.keyButton40).EndInit();
      this.ResumeLayout(false);
    }
  }
}
