namespace Velneto.PM.Views.Keyboards
{
    /// <summary>
    /// Control to display a Standard QWERTY Keyboard. This is a horizontally scrollable panel of buttons.
    /// </summary>
    public class StandardKeyboardControl : KeyboardControlBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public StandardKeyboardControl()
            : base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            AltGrVisible = false;
            ExtraButtonVisible = true;

            // Current set 0
            // ------ start of 0
            setStdLower("               qwertyuiop    asdfghjkl    zxcvbnm         ");
            setStdUpper("               QWERTYUIOP    ASDFGHJKL    ZXCVBNM         ");
            setExtLower("               àáâãäåèéêë    ìíîïñòóôõ    ùúûüýçß         ");
            setExtUpper("               ÀÁÂÃÄÅÈÉÊË    ÌÍÎÏÑÒÓÔÕ    ÙÚÛÜÝÇß         ");
            // ------ End of 0

            // current set 5
            // ------- start of 5
            setAltLower(" this is test for alt lower character set ........  ");
            setAltUpper(" this is test for alt upper character set ........  ");
            // ------- end of 5

            // current set 1
            // ------- start of 1
            setShiftLower(" 1234567890-=            []\\          ;'         ,./    ° ");
            setShiftUpper(" !@#$%^&*()_+            {}|          :\"         <>?    ~ ");
            // ------- end of 1

            // current set 4
            // ------- start of 4
            setShiftExtLower(" ¡¢£¤¥¿¼½¾ÿšž            «»þ          öø         æªº      ð ");
            setShiftExtUpper(" ©®µ¶€ð¹²³Ð §            ŸŠÞ          ÖØ         Æ±Ž      Ð ");
            // ------- end of 4

            //Capslock acts like shift
            setCapslockToUpper(false);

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
            // StandardKeyboardControl
            // 
            this.Name = "StandardKeyboardControl";
            this.Size = new System.Drawing.Size(1024, 357);
            this.ResumeLayout(false);

        }
    }
}
