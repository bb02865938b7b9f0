/*
 * Thai layout: Thai characters in the normal shift and caps states, and a US-style Latin layout in
 * the extended states. Two Thai characters also appear in the extended shift rows. The extra-key
 * visibility comes from the base class.
 */
namespace Velneto.PM.Views.Keyboards
{
    public class th_THLocale : Locale
    {
        protected override void SetKeyChars() //override
        {
            // Base values are set first. All eight states assigned below then replace them.
            base.SetKeyChars();

            _keyChars[KeyStates.ShiftTop] =    " +๑๒๓๔ู฿๕๖๗๘๙            บลฃ          วง         ฐๆฒ          ";
            _keyChars[KeyStates.ShiftBottom] = " ๅ/-ภถุึคตจขช            บลฃฟ         ศซ         มใฝ                       ";
            _keyChars[KeyStates.CapsAffectedUpper] = "               ๐\"ฎฑธํ๊ณฯญ    ฅฤฆฏโฌ็๋ษ    .()ฉฮฺ์                ";
            _keyChars[KeyStates.CapsAffectedLower] = "               ๆไำพะัีรนย    ฟหกดเ้่าส    ผปแอิืท                  ";

            _keyChars[KeyStates.ExtShiftTop] =    " !@#$%^&*()-+            {}|          :\"         <>?ฦ             ";
            _keyChars[KeyStates.ExtShiftBottom] = " 1234567890_=            []\\          ;'         ,./ฬ            ";
            _keyChars[KeyStates.ExtCapsAffectedLower] = "               qwertyuiop    asdfghjkl    zxcvbnm          ";
            _keyChars[KeyStates.ExtCapsAffectedUpper] = "               QWERTYUIOP    ASDFGHJKL    ZXCVBNM          ";
        }

        public override string CultureCode
        {
            get { return "th-TH"; }
        }
    }
}
