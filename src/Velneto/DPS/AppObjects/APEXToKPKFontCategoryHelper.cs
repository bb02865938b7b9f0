/*
 * Translates a TextCategory into another TextCategory through a name-to-name map read from the
 * configuration key APEXToKPKTranslation\FontCategoryMap. The shared Instance loads the map on
 * first access. TranslateFontCat then looks up the category's enum name and parses the mapped
 * string back into a TextCategory.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.AppObjects
{
    public class APEXToKPKFontCategoryHelper
    {
        private const string CFGFilePath       = @"APEXToKPKTranslation\";
        private const string CFGFontCatMapKey  = @"FontCategoryMap";
        
        private Dictionary<string, string> _APEXToKPKFontCatMap = new Dictionary<string, string>();
        
        private LoggingHelper _log = new LoggingHelper("APEXToKPKFontCategoryHelper");
        private static APEXToKPKFontCategoryHelper _helper;
        
        /// <summary>
        /// Each value name under the key becomes a map key, and its string value becomes the target
        /// name. A duplicate name or a config failure throws and is logged, and only the entries
        /// added before it stay in the map.
        /// </summary>
        public APEXToKPKFontCategoryHelper()
        {
            try
            {
                string key = CFGFilePath + CFGFontCatMapKey;
                string[] names = Cfg.GetValueNames(key);

                foreach (string name in names)
                {
                    string value = Cfg.GetString(key, name);
                    _APEXToKPKFontCatMap.Add(name, value);
                }
            }
            catch (Exception exc)
            {
                _log.LogErr("Exception occured while reading in configuration data. {0}", exc.ToString());
            }
        }

        /// <summary>
        /// Built lazily on first read and reused afterwards.
        /// </summary>
        public static APEXToKPKFontCategoryHelper Instance
        {
            get
            {
                if (_helper == null)
                {
                    _helper = new APEXToKPKFontCategoryHelper();
                }
                return _helper;
            }
        }

        public TextCategory TranslateFontCat(TextCategory eAPEXFont)
        {
            TextCategory eFontCategory = eAPEXFont;
            
            try
            {
                // A category with no entry is returned unchanged.
                if ((_APEXToKPKFontCatMap != null) && (_APEXToKPKFontCatMap.ContainsKey(eAPEXFont.ToString())))
                {
                    string sKPKTypeFontCat = _APEXToKPKFontCatMap[eAPEXFont.ToString()];
                    // If the mapped string names no TextCategory member, Parse throws. The catch
                    // then returns default(TextCategory), the zero value, rather than the input.
                    eFontCategory = (TextCategory)Enum.Parse(typeof(TextCategory), sKPKTypeFontCat);
                }
            }
            catch (Exception exc)
            {
                _log.LogErr("Exception occurred while translating font category {0}. {1}", eAPEXFont, exc.ToString());
                eFontCategory = default(TextCategory);
            }
            return eFontCategory;
        }
    }
}
