using System.ComponentModel;
using System.Windows.Forms;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// French Canadian Keyboard 
	/// </summary>
	public class FrenchCanadaKeyboardControlXL : KeyboardControlBaseXL
	{
        public FrenchCanadaKeyboardControlXL()
		{
            InitializeComponent();
            
            //Enable AltGR, Ext and Alt keys
            AltGrVisible = true;
            ExtraButtonVisible = true;
            ExtraSecondButtonVisible = true;

            //standard layout (without shift or ext)
            setStdLower ("               qwertyuiop    asdfghjkl    zxcvbnm          ");
            setStdUpper ("               QWERTYUIOP    ASDFGHJKL    ZXCVBNM          ");

            //extended characters (without shift)
            setExtLower ("               àáâãäåèéêë    ìíîïñòóôõ    ùúûüýçß          ");
            setExtUpper ("               ÀÁÂÃÄÅÈÉÊË    ÌÍÎÏÑÒÓÔÕ    ÙÚÛÜÝÇß          ");

            //Alt (and AltGr) Keys
            setAltLower ("                  €                                         ");
            setAltUpper ("                  €                                         ");
            
            //Shift-AltKeys
            setShiftAltLower("                          )            §         ?:-         ");
            setShiftAltUpper("                         /(                       ×÷_         ");

            //shift key layout
            setShiftLower (" 1234567890-=            []\\          ;'         ,./    «»"); 
            setShiftUpper (" !\"/$%?&*()_+            ^\"¨          :\"         <>?      # "); 
           
            //shift key extended layout
            setShiftExtLower (" ¡¢£¤¥¿¼½¾ÿšž            «»þ          øð         æª°       ");
            setShiftExtUpper (" ©®µ¶€ ¹²³  §            ŸŠÞ          ØÐ         Æ±Ž       ");
            
            //final initialization() -- must be the last thing done here
            Initialize();
		}
        #region Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FrenchCanadaKeyboardControlXL
            // 
            this.Name = "FrenchCanadaKeyboardControlXL";
            this.ResumeLayout(false);
        }
        #endregion 

	}
}
