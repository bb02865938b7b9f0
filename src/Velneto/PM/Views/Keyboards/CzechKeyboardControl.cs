namespace Velneto.PM.Views.Keyboards
{
    /// <summary>
    /// Control to display a Czech QWERTY Keyboard. This is a horizontally scrollable panel of buttons.
    /// </summary>
    public class CzechKeyboardControl : KeyboardControlBase
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public CzechKeyboardControl()
            : base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            AltGrVisible = true;
            ExtraButtonVisible = true;

            // Current set 0
            // ------ start of 0
            setStdLower("               qwertyuiop    asdfghjkl    zxcvbnm          ");
            setStdUpper("               QWERTYUIOP    ASDFGHJKL    ZXCVBNM          ");
            setExtLower("               àáâãäåèéêë    ìíîïñòóôõ    ùúûüýçß          ");
            setExtUpper("               ÀÁÂÃÄÅÈÉÊË    ÌÍÎÏÑÒÓÔÕ    ÙÚÛÜÝÇß          ");
            // ------ End of 0

            // current set 5
            // ------- start of 5
            setAltLower("                  €ĎŤŇ           ďťň                        ");
            setAltUpper("                  €ĎŤŇ           ďťň                        ");
            // ------- end of 5

            // current set 7
            // ------- start of 7
            setShiftAltLower(" +ěščřžýáíé=´            ú)           ů§         ?:-         ");
            setShiftAltUpper("  ĚŠČŘŽÝÁÍÉ%             /(           Ů           ×÷_         ");
            // ------- end of 7
            
            // current set 1
            // ------- start of 1
            setShiftLower(" 1234567890-=            []\\          ;'         ,./    ö ");
            setShiftUpper(" !@#$%^&*()_+            {}|          :\"         <>?    Ö   ");
            // ------- end of 1

            // current set 4
            // ------- start of 4
            setShiftExtLower(" ¡¢£¤¥¿¼½¾ÿšž            «»þ          øð         æª°    º  ");
            setShiftExtUpper(" ©®µ¶€ ¹²³  §            ŸŠÞ          ØÐ         Æ±Ž       ");
            // ------- end of 4

            // Initialize the variables
            Initialize();
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CzechKeyboardControl
            // 
            this.Name = "CzechKeyboardControl";
            this.ResumeLayout(false);

        }
    }
}
