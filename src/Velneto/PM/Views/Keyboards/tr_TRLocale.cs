/*
 * Turkish layout that replaces only the shift and extended shift rows, with Turkish letters such
 * as Ğ, Ü, Ş and İ. The caps rows keep the base values. Both extra keys are shown in every state.
 */
namespace Velneto.PM.Views.Keyboards
{
    public class tr_TRLocale : Locale
    {
        protected override void SetKeyChars() 
        {
            base.SetKeyChars();
            _keyChars[KeyStates.ShiftTop] =    " !‘@+%&/()=?_            ĞÜ|          Şİ         ÖÇ:      ";
            _keyChars[KeyStates.ShiftBottom] = " 1234567890*-            ğü\\          şi         öç.    <>";
            _keyChars[KeyStates.ExtShiftTop] =    " ©®µ¶€ð¹²³Ðº§            ŸŠÞ          ÖØ         Æ±Ž     Ð";
            _keyChars[KeyStates.ExtShiftBottom] = " ¡¢£¤¥¿¼½¾ÿšž            «»þ          öø         æª°    ºð";
        }

        public override string CultureCode
        {
            get { return "tr-TR"; }
        }
        public override bool IsExtraLeftShown 
        {
            // Returns true unconditionally, unlike the AltGr locales, so this key stays visible in
            // every mode.
            get { return true; }
        }
        public override bool IsExtraRightShown 
        {
            get { return true; }
        }
    }
}
