/*
 * Sets up an on-screen QWERTY keyboard on KeyboardControlBase, with the extra-character button
 * shown and AltGr and Return hidden. The constructor first runs the designer setup, then sets the
 * visibility flags, the character set strings and the caps lock option, and calls Initialize last.
 * No second alternate button is enabled here, and no shift-alt sets are assigned.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Velneto.PM.Views.Keyboards
{
    public class OnlineKeyboardControl : KeyboardControlBase
    {
        public OnlineKeyboardControl()
        {
            InitializeComponent();

            this.AltGrVisible = false;              // set for AltGr button display
            this.ExtraButtonVisible = true;         // set for alternate button display

            // The Return key, which is a base class member, is hidden for this layout only.
            this.keyReturn.Visible = false;

            // initialize the character sets
            setStdLower("               qwertyuiop    asdfghjkl    zxcvbnm         ");
            setStdUpper("               QWERTYUIOP    ASDFGHJKL    ZXCVBNM         ");
            setExtLower("               àáâãäåèéêë    ìíîïñòóôõ    ùúûüýçß         ");
            setExtUpper("               ÀÁÂÃÄÅÈÉÊË    ÌÍÎÏÑÒÓÔÕ    ÙÚÛÜÝÇß         ");
            setAltLower(" this is test for alt lower character set ........  ");
            setAltUpper(" this is test for alt upper character set ........  ");
            setShiftLower(" 1234567890-=            []\\          ;'         ,./    ° ");
            setShiftUpper(" !@#$%^&*()_+            {}|          :\"         <>?    ~ ");
            setShiftExtLower(" ¡¢£¤¥¿¼½¾ÿšž            «»þ          öø         æªº      ð ");
            setShiftExtUpper(" ©®µ¶€ð¹²³Ð §            ŸŠÞ          ÖØ         Æ±Ž      Ð ");

            // Caps lock here is set not to switch to the upper sets.
            this.setCapslockToUpper(false);

            // Initialize runs after every flag and character set above has been assigned.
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
            // OnlineKeyboardControl
            // 
            this.Name = "OnlineKeyboardControl";
            this.Size = new System.Drawing.Size(1024, 357);            
            this.ResumeLayout(false);

        }
        #endregion
    }
}
