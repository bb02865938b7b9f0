/*
 * Russian layout where Cyrillic letters are reached only through the extended states. Non-extended
 * states keep the base values, and both extra keys are shown only in extended mode.
 */
namespace Velneto.PM.Views.Keyboards
{
    //For this Locale, IsAltGr is always false implicitly. extra Right is covered by IsExt property.
    public class ru_RULocale : Locale
    {
        protected override void SetKeyChars()
        {
            // Only the four extended rows are replaced, so the normal rows stay as the base set
            // them.
            base.SetKeyChars();

            _keyChars[KeyStates.ExtShiftBottom] = " 1234567890-=            хъ\\          жэ         бю.    ё~";
            _keyChars[KeyStates.ExtShiftTop]    = " !\"№;%:?*()_+            ХЪ/          ЖЭ         БЮ,    Ё ";
            _keyChars[KeyStates.ExtCapsAffectedLower] = 
                         "               йцукенгшщз    фывапролд    ячсмить         ";
            _keyChars[KeyStates.ExtCapsAffectedUpper] = 
                         "               ЙЦУКЕНГШЩЗ    ФЫВАПРОЛД    ЯЧСМИТЬ         ";
        }

        public override string CultureCode
        {
            get { return "ru-RU"; }
        }
        public override bool IsExtraLeftShown 
        {
            // The left and right extra keys are shown together and hidden together, both following
            // IsExt.
            get { return IsExt; }
        }
        public override bool IsExtraRightShown 
        {
            get { return IsExt; }
        }
    }
}
