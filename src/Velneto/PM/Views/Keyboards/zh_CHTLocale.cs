/*
 * Traditional Chinese layout in which the non-extended rows place Bopomofo symbols and the
 * extended rows give a plain US-style Latin layout. The IME and its UI are requested only outside
 * extended mode. The code page and conversion flags differ from the Simplified Chinese locale.
 */
namespace Velneto.PM.Views.Keyboards
{
    public class zh_CHTLocale : Locale
    {
        protected override void SetKeyChars() //override
        {
            //Note: Traditional Chinese uses ctrl+space to control on/off of the Eng letters. We won't implement the logic. Only lower case letters are used for text entry, while upper case not used always. (see below)
            base.SetKeyChars();

            // In the normal states the digits and punctuation sit on this row, while the Bopomofo
            // tone marks and symbols sit on the bottom row.
            _keyChars[KeyStates.ShiftTop]    = " 1234567890─　            []\\          ;'         ，。/        ";
            _keyChars[KeyStates.ShiftBottom] = " ㄅㄉˇˋㄓˊ˙ㄚㄞㄢㄦ=            []\\          ㄤ'         ㄡㄝㄥ        ";
            // The Bopomofo symbols are on the caps-affected lower row, and the upper row holds
            // lowercase Latin letters.
            _keyChars[KeyStates.CapsAffectedLower] = "               ㄆㄊㄍㄐㄔㄗ一ㄛㄟㄣ    ㄇㄋㄎㄑㄕㄘㄨㄜㄠ    ㄈㄌㄏㄒㄖㄙㄩ           ";
            _keyChars[KeyStates.CapsAffectedUpper] = "               qwertyuiop    asdfghjkl    zxcvbnm           ";

            _keyChars[KeyStates.ExtShiftTop] =    " !@#$%^&*()_+            {}|          :\"         <>?        ";
            _keyChars[KeyStates.ExtShiftBottom] = " 1234567890-=            []\\          ;'         ,./        ";
            // The extended rows are the same US-style layout as in the Simplified Chinese locale,
            // minus the extra symbol key.
            _keyChars[KeyStates.ExtCapsAffectedLower] = "               qwertyuiop    asdfghjkl    zxcvbnm           ";
            _keyChars[KeyStates.ExtCapsAffectedUpper] = "               QWERTYUIOP    ASDFGHJKL    ZXCVBNM           ";
        }

        public override string CultureCode
        {
            get { return "zh-CHT"; }
        }
        public override bool IsIMENeeded //override
        {
            // Extended mode turns the IME off, so Latin keys are typed directly.
            get { return !IsExt; } 
        }
        public override string CodePage //override
        {
            // Returns a fixed string that differs from the Simplified Chinese locale's value.
            get{ return "00000404"; } //Win Default according to http://msdn2.microsoft.com/en-us/goglobal/bb895996.aspx
        }
        public override KeyboardEmulator.IMEHelper.ConversionMode ConversionModeFlags 
        {
            get
            {
                // Native and FullShape only. Symbol, which the Simplified Chinese locale adds, is
                // left out here.
                return (KeyboardEmulator.IMEHelper.ConversionMode.Native | KeyboardEmulator.IMEHelper.ConversionMode.FullShape);
            }
        }
        public override KeyboardEmulator.IMEHelper.SentenceMode SentenceModeFlags
        {
            get
            {
                // The same sentence mode as the Simplified Chinese locale.
                return KeyboardEmulator.IMEHelper.SentenceMode.PluralClause;
            }
        }
        public override bool ShowIMEUI
        {
            get
            {
                // Matches IsIMENeeded, so the IME window appears exactly when the IME is
                // requested.
                return !IsExt;
            }
        }
   }
}
