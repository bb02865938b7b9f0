/*
 * Arabic layout: Arabic letters in the extended caps states and Latin digits and symbols in the
 * extended shift states. Non-extended states keep what the base class set. Extra glyphs for three
 * key indexes are supplied only in shifted or caps-locked extended mode.
 */
using System.Collections.Generic;


namespace Velneto.PM.Views.Keyboards
{
    public class ar_ARLocale : Locale, ILocaleKeyGlyphs
    {
        protected override void SetKeyChars() //override
        {
            // The base call runs first so the four assignments below replace its values and are
            // not overwritten by it.
            base.SetKeyChars();
           _keyChars[KeyStates.ExtShiftTop] =   " !@#$%^&*()_+                                              ";

           _keyChars[KeyStates.ExtShiftBottom] = " 1234567890-=                                              ";
            _keyChars[KeyStates.ExtCapsAffectedLower] = 
                         "               ضصثقفغعهخحج   شسيبلاتنمكط  ئءؤرﻻىةوزظ         ";
            _keyChars[KeyStates.ExtCapsAffectedUpper] =
                         "                ًٌَُ إ‘÷×؛    ٍِ][ أـ،/:\"  ~ْ}{ آ’         ";
         }

        public override string CultureCode
        {
            get { return "ar-AR"; }
        }

        public Dictionary<int,char> GetSpecialGlyphs() 
        {
            // A new dictionary is built on each call. It stays empty unless IsExt holds and either
            // Shift or Caps Lock is on.
            Dictionary<int, char> glyphs = new Dictionary<int, char>();
            if (IsExt)
            {
                if (IsShifted || IsCapsLock)
                {
                    glyphs.Add(18, 'ﻹ');
                    glyphs.Add(32, 'ﻷ');
                    glyphs.Add(45, 'ﻵ');
                }
            }
            return glyphs;
        }
   }
}
