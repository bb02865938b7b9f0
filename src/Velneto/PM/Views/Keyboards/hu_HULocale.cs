/*
 * Hungarian layout on top of AltGrLocale: a digit row starting at 0, accented vowels on the shift
 * rows, and AltGr rows of diacritics and symbols. Both extra keys are hidden while AltGr is
 * active.
 */
namespace Velneto.PM.Views.Keyboards
{
    public class hu_HULocale : AltGrLocale
    {
        protected override void SetKeyChars() //override
        {
            // Base values are set first so the assignments below override them.
            base.SetKeyChars();

            _keyChars[KeyStates.ShiftBottom] = " 0123456789              óőú          éá         ,.-    ðí ";
            _keyChars[KeyStates.ShiftTop]    = " §'\"+!%/=()              ÓŐÚ          ÉÁ         ?:_    ÐÍ ";
            _keyChars[KeyStates.CapsAffectedLower] = "               qwertzuiop    asdfghjkl    yxcvbnm          ";
            _keyChars[KeyStates.CapsAffectedUpper] = "               QWERTZUIOP    ASDFGHJKL    YXCVBNM          ";
            _keyChars[KeyStates.AltShiftBottom] = " ~ˇ^˘°˛`˙´˝¨¸            í÷×                                ";
            _keyChars[KeyStates.AltShiftTop]    = "                         Í                                  ";
            // The lower and upper AltGr caps rows are identical, so Caps Lock leaves these AltGr
            // characters unchanged.
            _keyChars[KeyStates.AltCapsAffectedLower] = "               \\|Äð*¤€Íß    äđĐ[]íłŁ$    <>#&@{}<;        ";
            _keyChars[KeyStates.AltCapsAffectedUpper] = "               \\|Äð*¤€Íß    äđĐ[]íłŁ$    <>#&@{}<;        ";

            _keyChars[KeyStates.ExtShiftBottom] = " ¡¢£¤¥¿¼½¾ÿšž            «»þ          öø         æª°    űü ";
            _keyChars[KeyStates.ExtShiftTop] = " ©®µ¶€ ¹²³º §            ŸŠÞ          ÖØ         Æ±Ž    ŰÜ ";
        }

        public override string CultureCode
        {
            get { return "hu-HU"; }
        }
        public override bool IsExtraLeftShown 
        {
            // The left and right extra keys are both hidden while AltGr is held.
            get { return !IsAltGr; }
        }
        public override bool IsExtraRightShown 
        {
            get { return !IsAltGr; }
        }
    }
}
