/*
 * Fills each calendar-grid hole of a product part with one month's data: the month and year, a
 * localized month name, localized day names and the first day of the week. SetupGrids counts the
 * grid holes and steps back one month when there are three. It then hands consecutive months to
 * the grids in hole order, moving the caller's month and year forward through ref parameters, and
 * tells the part that its grids changed. Names are localized through a translation collection that
 * is loaded on first use, and the results are cached per instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ContentService.ServiceRef;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.RetailPlatform.Calendar
{
    internal class GridSetupHelper
    {
        public GridSetupHelper(string language, string defaultDayNameFormatForMainGrid, string defaultDayNameFormatForNextPrevGrid, int? firstDayOfWeek)
        {
            mLanguage = language;
            // Enum.Parse is case-sensitive here, so the language string must exactly match a
            // Language member name, or the constructor throws.
            mLanguageCode = (Language)Enum.Parse(typeof(Language), language);
            mTranslationCollection = null;
            mDefaultDayNameFormatForMainGrid = defaultDayNameFormatForMainGrid;
            mDefaultDayNameFormatForNextPrevGrid = defaultDayNameFormatForNextPrevGrid;
            // An explicit firstDayOfWeek wins; null falls back to the configured value for this
            // language.
            mFirstDayOfWeek = firstDayOfWeek ?? DefaultFirstDayOfWeek(language);
            mLocalizedDayNamesByFormat = new Dictionary<String, String[]>();
            mLocalizedMonthNames = new String[12];
       }

        /// <summary>
        /// Month is 1 to 12. Example: three grids with month 1 of year Y give grids December Y-1,
        /// January and February; the loop leaves month at 3, and the final PrevMonth returns 2, the
        /// page's last month. With one grid, month 5 fills May and returns 6.
        /// </summary>
        public void SetupGrids(ISpecialtyProductPart productPart, ref int month, ref int year)
        {
            int numGridsOnPage = 0;
            foreach ( IProductInputHole hole in productPart.Holes )
            {
                if ( hole is IProductInputCalendarGridHole ) numGridsOnPage ++;
            }

            int currGridIndex = 0;
            // On a three-grid page the requested month becomes the middle grid, so the first grid
            // starts one month earlier.
            if ( numGridsOnPage == 3 )
            {
                // start one month earlier
                PrevMonth(ref month, ref year);
            }

            if (numGridsOnPage > 0)
            {
                for (int holeIndex = 0; holeIndex < productPart.Holes.Count; holeIndex++)
                {
                    IProductInputCalendarGridHole calendarGridHole = productPart.Holes[holeIndex] as IProductInputCalendarGridHole;
                    if (calendarGridHole != null)
                    {
                        CalendarMonth calendarMonth = new CalendarMonth();
                        // The index counts only grid holes, from 0 in hole order, and
                        // DefaultDayNameFormat uses it to tell the outer grids from the middle
                        // one.
                        calendarMonth.IndexOrName = currGridIndex ++;
                        calendarMonth.Month = month;
                        calendarMonth.Year = year;
                        // Month is 1-based but the name cache is 0-based.
                        calendarMonth.MonthName = LocalizedMonthName(calendarMonth.Month - 1);
                        // A format set on the hole overrides the position-based default.
                        calendarMonth.DayNames = LocalizedDayNames(calendarGridHole.DayNameFormat ?? DefaultDayNameFormat(numGridsOnPage, (int)calendarMonth.IndexOrName));
                        calendarMonth.FirstDayOfWeek = mFirstDayOfWeek;

                        NextMonth(ref month, ref year);

                        // The grid hole must also implement IProductInputHoleInternal, because its
                        // Input is written through that interface.
                        IProductInputHoleInternal calendarGridHoleInternal = calendarGridHole as IProductInputHoleInternal;
                        calendarGridHoleInternal.Input = calendarMonth;
                    }
                }

                // Notify our parent page that the grid data has changed, so it can update its IProductPartData info
                ((ICalendarPageInternal)productPart).OnCalendarGridsUpdated();
            }

            // make the start month the last month on the page (August in the case of a June-August quarter)
            if ( numGridsOnPage == 3 )
            {
                PrevMonth(ref month, ref year);
            }
        }

        public static int DefaultFirstDayOfWeek(String language)
        {
            // Read per language from configuration; 0 when no value exists.
            return Cfg.ValueExists("Calendar\\FirstDayOfWeek", language) ? Cfg.GetInt("Calendar\\FirstDayOfWeek", language) : 0;
        }
        
        /// <summary>
        /// Returns the translation of an English key for this instance's language, or the key
        /// itself when none is found. Null passes through, and en_US returns early without touching
        /// the translation data.
        /// </summary>
        private String Localize(String s)
        {
            if ( s == null ) return null;
            if ( mLanguageCode == Language.en_US ) return s;

            // The collection is created once and reused by every later lookup on this instance.
            if ( mTranslationCollection == null )
            {
                BusinessObjects.BOFactory factory = new BusinessObjects.BOFactory();
                mTranslationCollection = (IRowCollectionBase)factory.GetBONoRows("TranslationCollection");
            }
            // Single quotes are doubled so that the key stays one literal inside the filter
            // string.
            BusinessObjects.IRow[] rows = mTranslationCollection.GetRows(true, string.Format("LookupKey = '{0}' AND LanguageCode = {1}", s.Replace("'", "''"), (int)mLanguageCode));
            if ( rows == null || rows.Length == 0 ) return s;

            // Only the first matching row is used; an empty Text counts as missing.
            String translation = rows[0]["Text"] as String;
            if ( translation == null || translation.Length == 0 ) return s;

            return translation;
        }
            
        /// <summary>
        /// Wraps from January back to December of the previous year.
        /// </summary>
        private void PrevMonth(ref int month, ref int year)
        {
            if ( month == 1 )
            {
                month = 12;
                year --;
            }
            else month --;
        }

        /// <summary>
        /// Wraps from December forward to January of the next year.
        /// </summary>
        private void NextMonth(ref int month, ref int year)
        {
            if ( month == 12 )
            {
                month = 1;
                year ++;
            }
            else month ++;
        }

        /// <summary>
        /// Cached by the exact format string, so "Abbreviated" and "Abbreviation" get separate
        /// entries with the same names. The translation must keep its commas for Split to yield one
        /// name per day.
        /// </summary>
        private String[] LocalizedDayNames(String dayNameFormat)
        {
             String[] result = null;
            if (!mLocalizedDayNamesByFormat.TryGetValue(dayNameFormat, out result))
            {
                result = Localize(EnglishDayNames(dayNameFormat)).Split(',');
                mLocalizedDayNamesByFormat[dayNameFormat] = result;
            }

            return result;
        }

        private String LocalizedMonthName(int monthIndex)
        {
            if ( mLocalizedMonthNames[monthIndex] == null )
            {
                // The English lists are the translation keys. Any empty slot refills all twelve
                // entries from two six-name lists, so each translated list needs at least six
                // comma-separated names.
                String[] names = Localize("January,February,March,April,May,June").Split(',');
                mLocalizedMonthNames[0] = names[0];
                mLocalizedMonthNames[1] = names[1];
                mLocalizedMonthNames[2] = names[2];
                mLocalizedMonthNames[3] = names[3];
                mLocalizedMonthNames[4] = names[4];
                mLocalizedMonthNames[5] = names[5];

                names = Localize("July,August,September,October,November,December").Split(',');
                mLocalizedMonthNames[6] = names[0];
                mLocalizedMonthNames[7] = names[1];
                mLocalizedMonthNames[8] = names[2];
                mLocalizedMonthNames[9] = names[3];
                mLocalizedMonthNames[10] = names[4];
                mLocalizedMonthNames[11] = names[5];
            }
            
            return mLocalizedMonthNames[monthIndex];
        }

        /// <summary>
        /// Maps a format to an English comma-separated list, which Localize then uses as its lookup
        /// key. Null is treated as SingleLetter.
        /// </summary>
        private String EnglishDayNames(String dayNameFormat)
        {
            if ( dayNameFormat == null ) dayNameFormat = SingleLetterDayNames;

            switch ( dayNameFormat )
            {
                case FullDayNames: return "Sunday,Monday,Tuesday,Wednesday,Thursday,Friday,Saturday";
                case AbbreviatedDayNames: case AbbreviatedDayNames2: return "Sun,Mon,Tue,Wed,Thu,Fri,Sat";
                case SingleLetterDayNames: case SingleLetterDayNames2: case SingleLetterDayNames3: return "S,M,T,W,T,F,S";
            }

            // a little sloppier for cases like
            //      I_New_Half_Page_Vert_Calendar_6x9_Gallery_Wrap           has DayNameFormat="SingleLetter"          ; however, in the legacy code, any dayNameFormat containing the string "Single" (not case sensitive) is interpreted as "SingleLetter"
            //      "Wall Calendar One Month New"                           has DayNameFormat="Single"                ; however, in the legacy code, any dayNameFormat containing the string "Single" (not case sensitive) is interpreted as "SingleLetter"
            //      "Tabletop_3x8_Full_Cover_New"                           has DayNameFormat="Single_Letter_Day_Names; however, in the legacy code, any dayNameFormat containing the string "Single" (not case sensitive) is interpreted as "SingleLetter"
            //      "Calendar_Half_Page_Bound_Vert_Gallery_Wrap_Horizontal" has DayNameFormat="Abbreviation"          ; however, in the legacy code, any dayNameFormat containing the string "Abbrev" (not case sensitive) is interpreted as "Abbreviated"
            if ( dayNameFormat.ToLower().Contains("single") ) return "S,M,T,W,T,F,S";
            // "single" is tested before "abbrev", so a value containing both resolves to single
            // letters; a value with neither throws.
            if ( dayNameFormat.ToLower().Contains("abbrev") ) return "Sun,Mon,Tue,Wed,Thu,Fri,Sat";
            
            // If we still haven't figured it out, give up
            throw new Exception(string.Format("Unrecognized DayNameFormat \"{0}\" (expected \"{1}\", \"{2}\", \"{3}\", \"{4}\", \"{5}\", or \"{6}\")", 
                dayNameFormat, FullDayNames, AbbreviatedDayNames, AbbreviatedDayNames2, SingleLetterDayNames, SingleLetterDayNames2, SingleLetterDayNames3));
        }

        /// <summary>
        /// On a three-grid page, grids 0 and 2 use the next/prev format and the middle grid uses
        /// the main format. On any other page, every grid uses the main format.
        /// </summary>
        private String DefaultDayNameFormat(int numGridsOnPage, int currGridIndex)
        {
            if ( numGridsOnPage == 3 )
            {
                if ( currGridIndex == 0 || currGridIndex == 2 ) return mDefaultDayNameFormatForNextPrevGrid;
            }

            return mDefaultDayNameFormatForMainGrid;
        }
            
        /// <summary>
        /// These six strings are the exact matches EnglishDayNames accepts before it falls back to
        /// substring checks.
        /// </summary>
        public const String FullDayNames = "Full";
        public const String AbbreviatedDayNames = "Abbreviated";                // new xml puts this value in calendar sizes.xml
        public const String AbbreviatedDayNames2 = "Abbreviation";              // old xml puts this value in PSSXMLData.xml
        public const String SingleLetterDayNames = "SingleLetter";              // new xml puts this value in calendar sizes.xml
        public const String SingleLetterDayNames2 = "Single_Letter";            // old xml puts this value in PSSXMLData.xml
        public const String SingleLetterDayNames3 = "Single";                   // old xml puts this value in PSSXMLData.xml

        /// <summary>
        /// Kept as given; mLanguageCode holds its parsed form for translation queries.
        /// </summary>
        private String mLanguage;
        private Velneto.RetailPlatform.ContentService.ServiceRef.Language mLanguageCode;
        /// <summary>
        /// Null until Localize first needs a translation for a language other than en_US.
        /// </summary>
        private Velneto.RetailPlatform.BusinessObjects.IRowCollectionBase mTranslationCollection;
        private String mDefaultDayNameFormatForMainGrid;
        private String mDefaultDayNameFormatForNextPrevGrid;
        private int mFirstDayOfWeek;
        /// <summary>
        /// Keyed by the day-name format string; each value is the split, localized list for that
        /// format.
        /// </summary>
        private Dictionary<String ,String[]> mLocalizedDayNamesByFormat;
        /// <summary>
        /// Twelve 0-based slots, filled together on the first lookup of any empty slot.
        /// </summary>
        private String[] mLocalizedMonthNames;
    }
}
