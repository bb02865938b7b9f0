/*
 * Polish layout on top of AltGrLocale. It keeps the base caps rows and replaces the shift, AltGr
 * and extended rows. AltGr gives the Polish letters, in lower and upper case on the AltGr shift
 * rows. The left extra key is hidden while AltGr is active.
 */
namespace Velneto.PM.Views.Keyboards
{
    public class pl_PLLocale : AltGrLocale
    {
        protected override void SetKeyChars() //override
        {
            // The caps rows are not assigned below, so they keep the values the base set.
            base.SetKeyChars();

            _keyChars[KeyStates.ShiftBottom] = " 1234567890-=            []\\          ;'         ,./    ö   ";
            _keyChars[KeyStates.ShiftTop]    = " !@#$%^&*()_+            {}|          :\"         <>?    Ö   ";

            _keyChars[KeyStates.AltShiftBottom] = "                          łąś         żź         ńć         ";
            _keyChars[KeyStates.AltShiftTop]    = "                          ŁĄŚ         ŻŹ         ŃĆ         ";
            _keyChars[KeyStates.AltCapsAffectedLower] = "                ę   €                                       ";
            _keyChars[KeyStates.AltCapsAffectedUpper] = "                Ę                                           ";

            _keyChars[KeyStates.ExtShiftBottom] = " ¡¢£¤¥¿¼½¾ÿšž            «»þ          øð         æª°    ~   ";
            _keyChars[KeyStates.ExtShiftTop]    = " ©®µ¶€ö¹²³Öº§            ŸŠÞ          ØÐ         Æ±Ž        ";
        }

        public override string CultureCode
        {
            get { return "pl-PL"; }
        }
        public override bool IsExtraLeftShown 
        {
            // Only the left extra key is affected; the right one keeps the base behaviour.
            get { return !IsAltGr; }
        }
    }
}
