/*
 * Supplies the Korean keyboard layout. SetKeyChars overwrites the base tables for eight states:
 * the non-Ext states hold Hangul jamo and the Ext states hold Latin letters. The IME properties
 * ask for the IME only outside the Ext state, with native full-shape conversion, plural-clause
 * sentence mode and no IME window.
 */
using System.Windows.Forms;

namespace Velneto.PM.Views.Keyboards
{
    public class ko_KRLocale : Locale
    {
        protected override void SetKeyChars() //override
        {
            // This is called before the assignments so that they replace the base entries for
            // these states; every other state keeps the base values.
            base.SetKeyChars();

            _keyChars[KeyStates.ShiftTop] =    " !@#$%^&*()_+            {}|          :\"         <>?    ~   ";
            _keyChars[KeyStates.ShiftBottom] = " 1234567890-=            []₩          ;'         ,./        ";
            _keyChars[KeyStates.CapsAffectedLower] = "               ᄇᄌᄃᄀ\u1109\u116Dᅧᅣᅢᅦ    ᆷᆫᆼᄅ\u1112\u1169ᅥᅡᅵ    ᆿᄐᄎᄑㅠㅜㅡ          ";
            // This table fills fewer positions than the lower table above, so only those keys get
            // a separate shifted character.
            _keyChars[KeyStates.CapsAffectedUpper] = "               ᄈᄍᄄᄁᄊ   ᅤᅨ                                 ";

            _keyChars[KeyStates.ExtShiftTop] =    " !@#$%^&*()_+            {}|          :\"         <>?~       ";
            _keyChars[KeyStates.ExtShiftBottom] = " 1234567890-=            []\\          ;'         ,./        ";
            _keyChars[KeyStates.ExtCapsAffectedLower] = "               qwertyuiop    asdfghjkl    zxcvbnm           ";
            _keyChars[KeyStates.ExtCapsAffectedUpper] = "               QWERTYUIOP    ASDFGHJKL    ZXCVBNM           ";
        }

        public override string CultureCode
        {
            get { return "ko-KR"; }
        }
        /// <summary>
        /// The empty body means the base class's Caps Lock handling does not run for this locale.
        /// </summary>
        public override void CapsLockPressed() //override
        {
            //No combination of Caps Lock
        }
        public override bool IsIMENeeded //override
        {
            // The IME is requested only outside the Ext state, whose tables map keys to Latin
            // letters.
            get { return !IsExt; } 
        }
        public override string CodePage //override
        { 
            get{ return "00000412"; } //Windows Default for Korea according to http://msdn2.microsoft.com/en-us/goglobal/bb895996.aspx
        }
        public override KeyboardEmulator.IMEHelper.ConversionMode ConversionModeFlags 
        {
            get
            {
                return (KeyboardEmulator.IMEHelper.ConversionMode.Native | KeyboardEmulator.IMEHelper.ConversionMode.FullShape);
            }
        }
        public override KeyboardEmulator.IMEHelper.SentenceMode SentenceModeFlags 
        {
            get
            {
                return KeyboardEmulator.IMEHelper.SentenceMode.PluralClause;
            }
        }
        /// <summary>
        /// Conversion still follows the flags above, but no IME window is requested.
        /// </summary>
        public override bool ShowIMEUI
        {
            get
            {
                return false;
            }
        }

 
    }
}
