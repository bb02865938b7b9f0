/*
 * Simplified Chinese layout in which typing goes through an IME. The key rows are Latin in both
 * normal and extended states. Outside extended mode the locale asks for the IME and its UI, with a
 * fixed code page and conversion and sentence flags.
 */
namespace Velneto.PM.Views.Keyboards
{
    public class zh_CHSLocale : Locale //Note: Simplified Chinese use Shift to select alphabet chars, while Traditional Chinese don't use Shift to select
    {
        protected override void SetKeyChars() //override
        {
            base.SetKeyChars();

            _keyChars[KeyStates.ShiftTop] =    " !@#$%^&*()_+            {}|          :\"         <>?    ~ ";
            // This row and the extended bottom row match except at the last filled slot, which
            // holds a different degree-like sign.
            _keyChars[KeyStates.ShiftBottom] = " 1234567890-=            []\\          ;'         ,./    ° ";
            _keyChars[KeyStates.CapsAffectedLower] = "               qwertyuiop    asdfghjkl    zxcvbnm          ";
            _keyChars[KeyStates.CapsAffectedUpper] = "               QWERTYUIOP    ASDFGHJKL    ZXCVBNM          ";

            _keyChars[KeyStates.ExtShiftTop] =    " !@#$%^&*()_+            {}|          :\"         <>?    ~ ";
            _keyChars[KeyStates.ExtShiftBottom] = " 1234567890-=            []\\          ;'         ,./    º ";
            _keyChars[KeyStates.ExtCapsAffectedLower] = "               qwertyuiop    asdfghjkl    zxcvbnm         ";
            _keyChars[KeyStates.ExtCapsAffectedUpper] = "               QWERTYUIOP    ASDFGHJKL    ZXCVBNM         ";
        }

        public override string CultureCode
        {
            get { return "zh-CHS"; }
        }
        public override bool IsIMENeeded //override
        {
            // Extended mode switches IME input off, so the extended rows are typed directly as
            // Latin.
            get { return !IsExt; } 
        }
        public override string CodePage //override
        {
            // Returns a fixed string, independent of the key state.
            get{ return "00000804"; } //Win Default according to http://msdn2.microsoft.com/en-us/goglobal/bb895996.aspx
        }
        public override KeyboardEmulator.IMEHelper.ConversionMode ConversionModeFlags 
        {
            get
            {
                // The three flags are OR-ed into one value; the Traditional Chinese locale uses
                // the same combination without Symbol.
                return (KeyboardEmulator.IMEHelper.ConversionMode.Native | KeyboardEmulator.IMEHelper.ConversionMode.FullShape | KeyboardEmulator.IMEHelper.ConversionMode.Symbol);
            }
        }
        public override KeyboardEmulator.IMEHelper.SentenceMode SentenceModeFlags
        {
            get
            {
                return KeyboardEmulator.IMEHelper.SentenceMode.PluralClause;
            }
        }
        public override bool ShowIMEUI
        {
            get
            {
                // Follows the same rule as IsIMENeeded: the IME window is shown only when the IME
                // is in use.
                return !IsExt;
            }
        }
    }
}
