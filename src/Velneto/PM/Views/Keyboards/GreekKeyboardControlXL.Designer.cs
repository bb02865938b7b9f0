using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Velneto.PM.GUIComponentsXL;

namespace Velneto.PM.Views.Keyboards
{
	public class GreekKeyboardControlXL : KeyboardControlBaseXL
	{

		public GreekKeyboardControlXL() 
		{
			this.InitializeComponent();
            this.AltGrVisible = false;
            this.ExtraButtonVisible = true;
            this.ExtraSecondButtonVisible = true;

            this.setStdLower(   " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + 
                                "q" + "w" + "e" + "r" + "t" + "y" + "u" + "i" + "o" + "p" + " " + " " + " " + " " + 
                                "a" + "s" + "d" + "f" + "g" + "h" + "j" + "k" + "l" + " " + " " + " " + " " + 
                                "z" + "x" + "c" + "v" + "b" + "n" + "m" + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " );
            
            this.setStdUpper(	" " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + 
                                "Q" + "W" + "E" + "R" + "T" + "Y" + "U" + "I" + "O" + "P" + " " + " " + " " + " " + 
                                "A" + "S" + "D" + "F" + "G" + "H" + "J" + "K" + "L" + " " + " " + " " + " " + 
                                "Z" + "X" + "C" + "V" + "B" + "N" + "M" + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " );
            
            this.setExtLower(   " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + 
                                "\u03ae" + "\u03c2" + "\u03b5" + "\u03c1" + "\u03c4" + "\u03c5" + "\u03b8" + "\u03b9" + "\u03bf" + "\u03c0" + " " + " " + " " + " " + 
                                "\u03b1" + "\u03c3" + "\u03b4" + "\u03c6" + "\u03b3" + "\u03b7" + "\u03be" + "\u03ba" + "\u03bb" + " " + " " + " " + " " + 
                                "\u03b6" + "\u03c7" + "\u03c8" + "\u03c9" + "\u03b2" + "\u03bd" + "\u03bc" + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " );
            
            this.setExtUpper(	" " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + 
                                "\u038A" + "€" + "\u0395" + "\u03A1" + "\u03A4" + "\u03A5" + "\u0398" + "\u0399" + "\u039F" + "\u03A0" + " " + " " + " " + " " + 
                                "\u0391" + "\u03A3" + "\u0394" + "\u03A6" + "\u0393" + "\u0397" + "\u039E" + "\u039A" + "\u039B" + " " + " " + " " + " " + 
                                "\u0396" + "\u03A7" + "\u03A8" + "\u03A9" + "\u0392" + "\u039D" + "\u039C" + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " );

            this.setShiftExtLower(" " + "1" + "2" + "3" + "4" + "5" + "6" + "7" + "8" + "9" + "0" + "-" + "=" + 
                                  " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + "\u03ac" + "\u03ad" + "\u03cc" + 
                                  " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + "\u03af" + "\u03ca" + 
                                  " " + " " + " " + " " + " " + " " + " " + " " + " " + "\u03cd" + "\u03cb" + "\u03b0" + " " + " " + " " + " " + "\u03bc" + " " + " " );

            this.setShiftExtUpper(" " + "!" + "@" + "#" + "$" + "%" + "^" + "&" + "*" + "(" + ")" + "_" + "+" + 
                                    " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + "\u03aa" + "\u038e" + "\u03ab" + 
                                    " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + "\u038f" + "\u0389" + 
                                    " " + " " + " " + " " + " " + " " + " " + " " + " " + "\u0386" + "\u0388" + "\u038c" + " " + " " + " " + " " + "\u03ce" + " " + " " );
           
            this.setShiftLower(	" " + "1" + "2" + "3" + "4" + "5" + "6" + "7" + "8" + "9" + "0" + "-" + "=" + 
                                " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + "[" + "]" + "\\" + 
                                " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + ";" + "'" + 
                                " " + " " + " " + " " + " " + " " + " " + " " + " " + "," + "." + "/" + " " + " " + " " + " " + "\u03b1" + "\u0390" + " " );
            
            this.setShiftUpper(	" " + "!" + "@" + "#" + "$" + "%" + "^" + "&" + "*" + "(" + ")" + "_" + "+" + 
                                " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + "{" + "}" + "|" + 
                                " " + " " + " " + " " + " " + " " + " " + " " + " " + " " + ":" + "\"" + 
                                " " + " " + " " + " " + " " + " " + " " + " " + " " + "<" + ">" + "?" + " " + " " + " " + " " + "~" + " " + " " );

			this.Initialize();
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.keyButton57)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton56)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyReturn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyTab)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyLeftShift)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyRightShift)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton15)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyBackSpace)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keySpaceBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyAltToggle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyExtToggle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyCapsLock)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton50)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton49)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton48)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton47)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton46)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton45)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton44)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton43)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton42)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton51)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton39)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton38)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton37)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton36)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton35)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton34)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton33)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton32)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton31)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton30)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton29)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton27)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton26)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton25)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton24)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton23)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton22)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton21)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton20)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton19)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton18)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton17)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton16)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton40)).BeginInit();
			this.SuspendLayout();
			// 
			// GreekKeyboardControlXL
			// 
			this.Name = "GreekKeyboardControlXL";
			((System.ComponentModel.ISupportInitialize)(this.keyButton57)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton56)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyReturn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyTab)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyLeftShift)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyRightShift)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton15)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyBackSpace)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keySpaceBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyAltToggle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyExtToggle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyCapsLock)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton50)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton49)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton48)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton47)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton46)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton45)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton44)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton43)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton42)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton51)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton39)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton38)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton37)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton36)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton35)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton34)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton33)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton32)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton31)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton30)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton29)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton27)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton26)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton25)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton24)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton23)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton22)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton21)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton20)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton19)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton18)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton17)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton16)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.keyButton40)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}


    
}
