using System.ComponentModel;
using System.Windows.Forms;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// French Europe Keyboard 
	/// </summary>
	public class FrenchEuropeKeyboardControlXL : KeyboardControlBaseXL
	{
        public FrenchEuropeKeyboardControlXL()
		{
            InitializeComponent();
            
            //Enable AltGR, Ext and Alt keys
            AltGrVisible = true;
            ExtraButtonVisible = true;
            ExtraSecondButtonVisible = true;

            //standard layout (without shift or ext)
            setStdLower ("               azertyuiop    qsdfghjkl    wxcvbnm          ");
            setStdUpper ("               AZERTYUIOP    QSDFGHJKL    WXCVBNM          ");

            //extended characters (without shift)
            setExtLower ("               àáâãäåèéêë    ìíîïñòóôõ    ùúûüýçß          ");
            setExtUpper ("               ÀÁÂÃÄÅÈÉÊË    ÌÍÎÏÑÒÓÔÕ    ÙÚÛÜÝÇß          ");

            //Alt (and AltGr) Keys
            setAltLower ("                 €                                          ");
            setAltUpper ("                 €                                          ");
            
            //Shift-AltKeys
            setShiftAltLower("  ~#{[|`\\^@]}             ¤            §                     ");
            setShiftAltUpper("                                                              ");

            //shift key layout
            setShiftLower (" &é\"'(-è_çà)=            ^$*          ,ù         ;:!    <>"); 
            setShiftUpper (" 1234567890°+            ¨£µ          ?%         ./§    *µ  "); 
           
            //shift key extended layout
            setShiftExtLower (" ¡¢£¤¥¿¼½¾ÿšž            «»þ          øð         ;:!    º  ");
            setShiftExtUpper (" ©®µ¶€ ¹²³  §            ŸŠÞ          ØÐ         ./§       ");
            
            //final initialization() -- must be the last thing done here
            Initialize();
		}

        #region Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FrenchEuropeKeyboardControlXL
            // 
            this.Name = "FrenchEuropeKeyboardControlXL";
            this.ResumeLayout(false);
        }
        #endregion 

	}
}
