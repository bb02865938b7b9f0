/*
 * Builds lists of content-filter conditions for picking social-print layouts and themes, and reads
 * the default design and border from the SocialPrintsPrivate config key. Callers can merge filter
 * lists with AddFiltersToCurrentList. The nested classes only hold properties. The only state the
 * helper keeps is the current layout string.
 */
using System.Collections.Generic;
using System.Text;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using System.Drawing;


namespace Velneto.PM.AppObjects
{
    public class SocialPrintsHelper
    {
        /// <summary>
        /// Config key under which both defaults are read; the two value names below are looked up
        /// inside it.
        /// </summary>
        private const string CFG_ROOT_KEY_SOCIAL_PRINTS_PRIVATE = "SocialPrintsPrivate";
        private const string CFG_DEFAULT_DESIGN = "DefaultLayout";
        private const string CFG_DEFAULT_BORDER = "DefaultBorder";

        #region Layout & Theme classes

        /// <summary>
        /// Holds one layout's id, glyph image and glyph path; Id and Glyphpath start as empty
        /// strings rather than null, and the Image is stored by reference with nothing here
        /// disposing it.
        /// </summary>
        public class LayoutData
        {
            private string _Id = "";
            public string Id
            {
                get { return _Id; }
                set { _Id = value; }
            }

            private Image _glyph;
            public Image Glyph
            {
                get { return _glyph; }
                set { _glyph = value; }
            }

            private string _path = "";
            public string Glyphpath
            {
                get { return _path; }
                set { _path = value; }
            }
        }
        /// <summary>
        /// Holds a theme id and glyph path, both starting as empty strings.
        /// </summary>
        public class ThemeData
        {
            private string _Id = "";
            public string Id
            {
                get { return _Id; }
                set { _Id = value; }
            }
            private string _glyphPath = "";
            public string GlyphPath
            {
                get { return _glyphPath; }
                set { _glyphPath = value; }
            }
        }


        /// <summary>
        /// Used to populate the Carousel Buttions.  This is the globabl data for the button
        /// and not specific to the underlying image asset.  I.E. button text..
        /// </summary>
        public class CBData
        {
            /// <summary>
            /// Only path has an empty-string default; ID and ContentType start null, and index and
            /// NumItems start at zero.
            /// </summary>
            private string _path = "";
            private string _ID;
            private int _index;
            private string _contentType;
            private int _numItems;

            public string ID
            {
                get { return _ID; }
                set { _ID = value; }
            }
            public int index
            {
                get { return _index; }
                set { _index = value; }
            }
            public int NumItems
            {
                get { return _numItems; }
                set { _numItems = value; }
            }
            public string ContentType
            {
                get { return _contentType; }
                set { _contentType = value; }
            }

            public string path
            {
                get { return _path; }
                set { _path = value; }
            }
        }
        #endregion



        #region Filters

        /// <summary>
        /// Each call returns a new list holding a Design condition fixed to LayoutDesign, then a
        /// Product condition for prodID, so callers may extend it freely.
        /// </summary>
        public List<IFilterCondition> GetLayoutForProductFilters(string prodID)
        {
            List<IFilterCondition> returnList = new List<IFilterCondition>();

            IFilterCondition filter = new FilterCondition(ContentGroupingType.Design, "LayoutDesign");
            returnList.Add(filter);

            IFilterCondition filter3 = new FilterCondition(ContentGroupingType.Product, prodID);
            returnList.Add(filter3);
            
            return returnList;
        }


        public List<IFilterCondition> GetThemeForLayoutFilters(string layoutId, string prodID)
        {
            List<IFilterCondition> returnList = new List<IFilterCondition>();

            // Three conditions in order: FlatCard design, SocialPrint theme, then the given layout
            // id as the Project grouping.
            FilterCondition filter2 = new FilterCondition(ContentGroupingType.Design, "FlatCard");
            returnList.Add(filter2);
            FilterCondition filter1 = new FilterCondition(ContentGroupingType.Theme, "SocialPrint");
            returnList.Add(filter1);

            FilterCondition filter4 = new FilterCondition(ContentGroupingType.Project, layoutId);            
            returnList.Add(filter4);

            return returnList;
        }


        public string CurrentLayout
        {
            get { return _currentLayout; }
            set { _currentLayout = value; }
        }

        /// <summary>
        /// Adds the filters to the current list.
        /// </summary>
        /// <param name="currentList"></param>
        /// <param name="addFiltersList"></param>
        public void AddFiltersToCurrentList(List<IFilterCondition> currentList, List<IFilterCondition> addFiltersList)
        {
            // Appends in place and keeps order; duplicates are not removed, so adding the same
            // list twice doubles its conditions, while addFiltersList is left as it was.
            foreach (IFilterCondition c in addFiltersList)
            {
                currentList.Add(c);
            }
        }
        #endregion


        public string DefaultDesign
        {
            // Read from config on every access rather than cached, so a changed value shows up on
            // the next read; an absent value gives an empty string.
            get { return Cfg.GetString(CFG_ROOT_KEY_SOCIAL_PRINTS_PRIVATE, CFG_DEFAULT_DESIGN, ""); }
        }

        public string DefaultBorder
        {
            get { return Cfg.GetString(CFG_ROOT_KEY_SOCIAL_PRINTS_PRIVATE, CFG_DEFAULT_BORDER, ""); }
        }
       //..........                     private members and methods                          ..........
        private string _currentLayout;

    }

}
