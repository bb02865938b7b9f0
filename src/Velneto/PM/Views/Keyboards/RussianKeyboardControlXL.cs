/*
 * Russian on-screen keyboard control that hides AltGr, shows both extra buttons and loads eight
 * layout strings before calling Initialize. The strings are Latin lower and upper, Cyrillic lower
 * and upper, and the shifted digit and symbol rows for each.
 */
using System.ComponentModel;

namespace Velneto.PM.Views.Keyboards
{
    public class RussianKeyboardControlXL : KeyboardControlBaseXL
    {
        public RussianKeyboardControlXL()
        {
            InitializeComponent();

            AltGrVisible = false;
            ExtraButtonVisible = true;
            ExtraSecondButtonVisible = true;

            // The strings line up column by column, so q and й share a position, as do [ and х in
            // the shifted maps.
            setStdLower("               qwertyuiop    asdfghjkl    zxcvbnm         ");
            setStdUpper("               QWERTYUIOP    ASDFGHJKL    ZXCVBNM         ");
            setExtLower("               йцукенгшщз    фывапролд    ячсмить         ");
            setExtUpper("               ЙЦУКЕНГШЩЗ    ФЫВАПРОЛД    ЯЧСМИТЬ         ");
            setShiftLower(" 1234567890-=            []\\          ;'         ,./      ");
            setShiftUpper(" !@#$%^&*()_+            {}|          :\"         <>?      ");
            setShiftExtLower(" 1234567890-=            хъ\\          жэ         бю.    ё~");
            setShiftExtUpper(" !\"№;%:?*()_+            ХЪ/          ЖЭ         БЮ,    Ё ");

            // Called last, once every layout and flag above is set.
            Initialize();
        }

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(keyButton57)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton56)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyReturn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyTab)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyLeftShift)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyRightShift)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyBackSpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keySpaceBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyAltToggle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyExtToggle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyCapsLock)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton50)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton49)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton48)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton47)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton46)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton45)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton44)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton43)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton42)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton51)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton39)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton38)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton37)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton36)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton35)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton34)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton33)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton40)).BeginInit();
            SuspendLayout();
            // 
            // RussianKeyboardControlXL
            // 
            Name = "RussianKeyboardControlXL";
            ((System.ComponentModel.ISupportInitialize)(keyButton57)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton56)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyReturn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyTab)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyLeftShift)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyRightShift)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyBackSpace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keySpaceBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyAltToggle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyExtToggle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyCapsLock)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton50)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton49)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton48)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton47)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton46)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton45)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton44)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton43)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton42)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton51)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton39)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton38)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton37)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton36)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton35)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton34)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton33)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton40)).EndInit();
            ResumeLayout(false);
        }
    }
}
