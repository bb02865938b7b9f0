/*
 * Summarizes a BorderBase's sub-borders as a comma-separated list of distinct sizes and as an
 * array of distinct language definitions. Both methods walk SubBorders once and drop repeats
 * through a SortedList keyed by the value. They then read the values back out, so results come out
 * in sorted key order.
 */
using System;
using System.Collections;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.AppObjects
{
    public class BorderHelper
    {
        //define logger
        private LoggingHelper _logger;

        public BorderHelper()
        {
            //intialize logger
            _logger = new LoggingHelper("BorderHelper");
        }

        public string getAllSize(BorderBase _borderbaseInstance)
        {
            System.Collections.SortedList _sortListAlreadyAdded = new System.Collections.SortedList();
            string _size;
            int _count = _borderbaseInstance.SubBorders.Count;
            for (int i = 0; i < _count; i++)
            {
                // The size defaults to the first two characters of the creative ID, and this
                // throws if the ID is shorter than two characters.
                _size = _borderbaseInstance.SubBorders[i].CreativeID.Substring(0, 2);

                // Need to check, if exists, the PageWidth and PageHeight properties
                if (_borderbaseInstance.SubBorders[i].PageWidth > 0 && _borderbaseInstance.SubBorders[i].PageHeight > 0)
                {
                    // Positive page dimensions replace the ID prefix after truncation, so a page
                    // of 8.5 by 11.75 becomes "8x11".
                    int whole1 = (int)Math.Floor(_borderbaseInstance.SubBorders[i].PageWidth);
                    int whole2 = (int)Math.Floor(_borderbaseInstance.SubBorders[i].PageHeight);
                    _size = whole1.ToString() + "x" + whole2.ToString();
                }

                // Sub-borders that resolve to a size already collected are skipped, so each size
                // appears once.
                if (!_sortListAlreadyAdded.ContainsKey(_size))
                    _sortListAlreadyAdded.Add(_size, _size);
			
            }

            //Use display string as value matched
            string valueMatched = "";
            // Each size is appended with a trailing ", " separator, and the final two characters
            // are cut on return.
            foreach (string val in _sortListAlreadyAdded.Values)
                {
                    valueMatched += val+", " ;
                }

            //remove the last separator
            return valueMatched.Substring(0, valueMatched.Length-2); 
        }


        public  Velneto.RetailPlatform.Media.Languages.LanguageDefinition[] getAllLang(BorderBase _borderbaseInstance)
        {
            System.Collections.SortedList _sortListAlreadyAdded = new System.Collections.SortedList();
            string _lang;
            bool _all = false;

            int _count = _borderbaseInstance.SubBorders.Count;
            for (int i = 0; i < _count; i++)
            {
                // A language of "all" in any letter case ends the scan at once, and languages
                // collected before it are not used.
                _lang = _borderbaseInstance.SubBorders[i].Language;

                //If any all in the creative id then just get all languages supported in Platform
                if (_lang.ToLower() == "all")
                {
                    _all = true;
                    break;
                }
                else
                {
                    if (!_sortListAlreadyAdded.ContainsKey(_lang))
                        _sortListAlreadyAdded.Add(_lang, new Velneto.RetailPlatform.Media.Languages.LanguageDefinition(_lang));
                }
			
            }

            Velneto.RetailPlatform.Media.Languages.LanguageDefinition[] arrLangDef;
            if (_all)
            {
                // The platform's full set of available languages is returned in place of the
                // collected ones.
                arrLangDef = Velneto.RetailPlatform.Media.Languages.Available;
            }
            else
            { 
                //Convert sorted list to array
                arrLangDef = new Velneto.RetailPlatform.Media.Languages.LanguageDefinition[_sortListAlreadyAdded.Count];
                int i = 0;
                // The SortedList's key order carries into the array, so definitions are ordered by
                // their language string.
                foreach (Velneto.RetailPlatform.Media.Languages.LanguageDefinition _ld in _sortListAlreadyAdded.Values)
                {
                    arrLangDef[i] = _ld;
                    i++;
                }
            }
            return arrLangDef;

        }
    }
}
