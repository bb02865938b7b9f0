/*
 * German layout on top of AltGrLocale: QWERTZ letters with umlauts, German shift symbols, and
 * AltGr rows for braces, backslash, @, € and similar. Both extra keys are hidden while AltGr is
 * active.
 */
namespace Velneto.PM.Views.Keyboards
{
    public class de_DELocale : AltGrLocale
    {
        protected override void SetKeyChars() //override
        {
            // Base values are set first so the assignments below override them.
            base.SetKeyChars();

            _keyChars[KeyStates.ShiftBottom] = " ^1234567890ß             +´                     ,.-    <# ";
            _keyChars[KeyStates.ShiftTop]    = " °!\"§$%&/()=?             *`                     ;:_    >' ";

            _keyChars[KeyStates.CapsAffectedLower] = "               qwertzuiopü   asdfghjklöä  yxcvbnm          ";
            _keyChars[KeyStates.CapsAffectedUpper] = "               QWERTZUIOPÜ   ASDFGHJKLÖÄ  YXCVBNM          ";
            _keyChars[KeyStates.AltShiftBottom] = "   ²³   {[]}\\              ~                               ";
            // This row is all spaces, which replaces whatever the base assigned for shifted AltGr
            // keys.
            _keyChars[KeyStates.AltShiftTop]    = "                                                           ";
            // The lower and upper AltGr caps rows are identical, so Caps Lock leaves these
            // characters unchanged.
            _keyChars[KeyStates.AltCapsAffectedLower] = "               @ €                        |      µ         ";
            _keyChars[KeyStates.AltCapsAffectedUpper] = "               @ €                        |      µ         ";
            _keyChars[KeyStates.ExtShiftBottom] = " ¡¢£¤¥¿¼½¾ÿšž            «»þ          öø         æª°    ?ü ";
            _keyChars[KeyStates.ExtShiftTop]    = " ©®µ¶€ ¹²³º §            ŸŠÞ          ÖØ         Æ±Ž    ?Ü ";
        }

        public override string CultureCode
        {
            get { return "de-DE"; }
        }
        public override bool IsExtraLeftShown 
        {
            // The left and right extra keys are both hidden while AltGr is held, and both are
            // shown otherwise.
            get { return !IsAltGr ; }
        }
        public override bool IsExtraRightShown 
        {
            get { return !IsAltGr; }
        }
   }
}
