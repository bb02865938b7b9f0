using System.Windows.Forms;

namespace Velneto.PM.Views.Keyboards
{
    public class FrenchEuropeKeyboardControl : KeyboardControlBase
    {

        public FrenchEuropeKeyboardControl()
        {
            InitializeComponent();

            this.AltGrVisible = true;               // set for AltGr button display
            this.ExtraButtonVisible = true;         // set for alternate button display
            this.ExtraSecondButtonVisible = true;   // set for second alternate button display

            // initialize the character sets
            setStdLower("               azertyuiop    qsdfghjkl    wxcvbnm          ");
            setStdUpper("               AZERTYUIOP    QSDFGHJKL    WXCVBNM          ");
            setExtLower("               àáâãäåèéêë    ìíîïñòóôõ    ùúûüýçß          ");
            setExtUpper("               ÀÁÂÃÄÅÈÉÊË    ÌÍÎÏÑÒÓÔÕ    ÙÚÛÜÝÇß          ");
            setAltLower("                 €                                          ");
            setAltUpper("                 €                                          ");
            setShiftAltLower("  ~#{[|`\\^@]}             ¤            §                     ");
            setShiftAltUpper("                                                              ");
            setShiftLower(" &é\"'(-è_çà)=            ^$*          ,ù         ;:!    <>");
            setShiftUpper(" 1234567890°+            ¨£µ          ?%         ./§    *µ  ");
            setShiftExtLower(" ¡¢£¤¥¿¼½¾ÿšž            «»þ          øð         ;:!    º  ");
            setShiftExtUpper(" ©®µ¶€ ¹²³  §            ŸŠÞ          ØÐ         ./§       ");

            Initialize();
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FrenchEuropeKeyboardControl
            //             
            this.Name = "FrenchEuropeKeyboardControl";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
