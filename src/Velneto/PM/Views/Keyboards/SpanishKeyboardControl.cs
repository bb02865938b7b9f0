using System.Windows.Forms;


namespace Velneto.PM.Views.Keyboards
{
    /// <summary>
    /// Spanish keyboard control.
    /// </summary>
    public class SpanishKeyboardControl : KeyboardControlBase
    {
        public SpanishKeyboardControl()
        {
            this.InitializeComponent();

            // turn on the alt-gr (alt-key) modifier
            AltGrVisible = true;
            // turn on the extended keyboard , ex: "32" key, at bottom left of keypad
            ExtraButtonVisible = true;

            setStdLower("               qwertyuiop    asdfghjkl    zxcvbnm          ");
            setStdUpper("               QWERTYUIOP    ASDFGHJKL    ZXCVBNM          ");
            setExtLower("               àáâãäåèéêë    ìíîïñòóôõ    ùúûüýçß          ");
            setExtUpper("               ÀÁÂÃÄÅÈÉÊË    ÌÍÎÏÑÒÓÔÕ    ÙÚÛÜÝÇß          ");
            setAltLower("               \\|@#€~¬<>     []          {}                 ");
            setAltUpper("               \\|@#€~¬<>     []          {}                 ");
            setShiftAltLower("                                                            ");
            setShiftAltUpper("                                                              ");
            setShiftLower(" 1234567890'¡            `+ñ          'ç         ,.-    °  ");
            setShiftUpper(" !\"'$%&/()=?¿            ^*Ñ          \"Ç         ;:_    ª   ");
            setShiftExtLower("                                                           ");
            setShiftExtUpper("                                                           ");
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
            // SpanishKeyboardControl
            //
            this.Name = "SpanishKeyboardControl";
            this.ResumeLayout(false);
        }
    }
}
