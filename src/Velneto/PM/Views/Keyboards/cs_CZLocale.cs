/*
 * Czech layout on top of AltGrLocale. It replaces the shift, caps, AltGr and extended character
 * rows that the base set up. The extra left key is hidden while AltGr is active.
 */
namespace Velneto.PM.Views.Keyboards
{
    public class cs_CZLocale : AltGrLocale
    {
        protected override void SetKeyChars() //override
        {
            // Base values are set first. Every state assigned below then overrides them, and any
            // state not assigned keeps the base value.
            base.SetKeyChars();

            _keyChars[KeyStates.ShiftBottom] = " 1234567890-=            []\\          ;'         ,./    ö ";
            _keyChars[KeyStates.ShiftTop]    = " !@#$%^&*()_+            {}|          :\"         <>?    Ö   ";

            _keyChars[KeyStates.CapsAffectedLower] = "               qwertyuiop    asdfghjkl    zxcvbnm          ";
            _keyChars[KeyStates.CapsAffectedUpper] = "               QWERTYUIOP    ASDFGHJKL    ZXCVBNM          ";
            _keyChars[KeyStates.AltShiftBottom] = " +ěščřžýáíé=´            ú)           ů§         ?:-         ";
            _keyChars[KeyStates.AltShiftTop]    = "  ĚŠČŘŽÝÁÍÉ%             /(           Ů           ×÷_         ";
            // The lower and upper AltGr caps rows are identical, so Caps Lock does not change
            // these AltGr characters.
            _keyChars[KeyStates.AltCapsAffectedLower] = "                  €                                         ";
            _keyChars[KeyStates.AltCapsAffectedUpper] = "                  €                                         ";
            _keyChars[KeyStates.ExtShiftBottom] = " ¡¢£¤¥¿¼½¾ÿšž            «»þ          øð         æª°    º  ";
            _keyChars[KeyStates.ExtShiftTop]    = " ©®µ¶€ ¹²³  §            ŸŠÞ          ØÐ         Æ±Ž       ";
        }

        public override string CultureCode
        {
            get { return "cs-CZ"; }
        }
        public override bool IsExtraLeftShown 
        {
            // Only the left extra key is affected; the right one keeps the base behaviour.
            get { return !IsAltGr ; }
        }
    }
}
