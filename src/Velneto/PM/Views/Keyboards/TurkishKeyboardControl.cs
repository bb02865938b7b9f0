namespace Velneto.PM.Views.Keyboards
{
    /// <summary>
    /// Control to display a Turkish QWERTY Keyboard. This is a horizontally scrollable panel of buttons.
    /// </summary>
    public class TurkishKeyboardControl : KeyboardControlBase
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public TurkishKeyboardControl()
            : base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            AltGrVisible = false;
            ExtraButtonVisible = true;
            ExtraSecondButtonVisible = true;


            // Current set 0
            // ------ start of 0
            setStdLower("               qwertyuıop    asdfghjkl    zxcvbnm         ");
            setStdUpper("               QWERTYUIOP    ASDFGHJKL    ZXCVBNM         ");
            setExtLower("               àáâãäåèéêë    ìíîïñòóôõ    ùúûüýçß         ");
            setExtUpper("               ÀÁÂÃÄÅÈÉÊË    ÌÍÎÏÑÒÓÔÕ    ÙÚÛÜÝÇß         ");
           // ------ end of 0

            // current set 1
            // ------- start of 1
            setShiftLower(" 1234567890*-            ğü\\          şi         öç.    <>");
            setShiftUpper(" !‘@+%&/()=?_            ĞÜ|          Şİ         ÖÇ:      ");
            // ------- end of 1

            // current set 2
            // ------- start of 2
            setShiftExtLower(" ¡¢£¤¥¿¼½¾ÿšž            «»þ          öø         æª°    ºð");
            setShiftExtUpper(" ©®µ¶€ð¹²³Ðº§            ŸŠÞ          ÖØ         Æ±Ž     Ð");
            // ------- end of 2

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
            // TurkishKeyboardControl
            // 
            this.Name = "TurkishKeyboardControl";
            this.Size = new System.Drawing.Size(1024, 355);
            this.ResumeLayout(false);
        }
    }
}
