/*
 * Holds the parameters of a media search: whose items, which tags and free text, which kinds of
 * item, and the sort order. It can be filled by the full constructor or by the setters, and
 * nothing is validated or normalised.
 */
using System;

namespace Velneto.RetailPlatform.Device.IPR
{
    public class SearchCriteria
    {
        /// <summary>
        /// These values are bit flags meant to be combined, so PHOTOS | ALBUMS gives 0x0005. ALL is
        /// 0x001F, the five low bits only, so it leaves out PrintStation, Tags, LifeEvents and
        /// DateRange.
        /// </summary>
        [Flags]
        public enum SearchFocusEnum : int
        {
            PHOTOS            = 0x0001,
            VIDEOS            = 0x0002,
            ALBUMS            = 0x0004,
            UNALBUMED_PHOTOS  = 0x0008,
            UNALBUMED_VIDEOS  = 0x0010,
            ALL               = 0x0001 | 0x0002 | 0x0004 | 0x0008 | 0x0010,
            PrintStation      = 0x0020, // what a phone app sends to the kiosk's print station (the Wi-Fi screens)
            /// <summary>
            /// These names share their values with PHOTOS or ALBUMS, so code cannot tell them apart
            /// from those members.
            /// </summary>
            Album             = ALBUMS,
            GetAllPhotos      = PHOTOS,
            GetAlbumMembers   = ALBUMS,
            Media             = PHOTOS,
            Photos            = PHOTOS,
            Albums            = ALBUMS,
            Tags              = 0x0040,
            LifeEvents        = 0x0080,
            DateRange         = 0x0100
        }

        public enum WhoseStuffTypeEnum : int
        {
           USER = 0,
           GROUP = 1,
           Friend = 2 // a contact of the user's (the contact's own pictures)
        }

        public enum SortOrderEnum : int
        {
           /// <summary>
           /// The members after NONE take the implicit values 1 to 8, so Name is 8, and inserting a
           /// member shifts the values of every member after it.
           /// </summary>
           NONE = 0,
           DATEP_POSTED_ASC,
           DATE_POSTED_DESC,
           DATE_TAKEN_ACS,
           DATE_TAKEN_DESC,
           INTERESTINGNESS_ASC,
           INTERESTINGNESS_DESC,
           RELEVANCE,
           Name // by the name of the album or contact
        }

        private String _whoseStuff;
        private WhoseStuffTypeEnum _whoseStuffType;
        private String[] _arrTags;
        private bool _bAndTags;
        private String _freeText;
        private SearchFocusEnum _searchFocus;
        private SortOrderEnum _sortOrder;
        /// <summary>
        /// Each argument is stored as given. The tag array is kept by reference, so later changes
        /// to the caller's array show through Tags.
        /// </summary>
        public SearchCriteria(String whoseStuff,
                              WhoseStuffTypeEnum whoseStuffType,
                              String[] arrTags,
                              Boolean bAndTags,
                              String freeText,
                              SearchFocusEnum searchFocus,
                              SortOrderEnum sortOrder)
        {
            _whoseStuff     = whoseStuff;
            _whoseStuffType = whoseStuffType;
            _arrTags        = arrTags;
            _bAndTags       = bAndTags;
            _freeText       = freeText;
            _searchFocus    = searchFocus;
            _sortOrder      = sortOrder;
        }

        /// <summary>
        /// Fields keep their defaults: null strings and tags, USER, AndTags false, NONE, and a
        /// SearchFocus of 0, which sets no flag.
        /// </summary>
        public SearchCriteria() {}

        public String WhoseStuff
        {
            get{return(_whoseStuff);}
            set {_whoseStuff = value;}
        }

        public WhoseStuffTypeEnum WhoseStuffType
        {
            get { return(_whoseStuffType);}
            set {_whoseStuffType = value;}
        }

        public String[] Tags
        {
            get { return (_arrTags); }
            set { _arrTags = value; }
        }

        public String FreeText
        {
            get { return (_freeText); }
            set { _freeText = value; }
        }

        public Boolean AndTags
        {
            get { return (_bAndTags); }
            set { _bAndTags = value; }
        }

        public SearchFocusEnum SearchFocus
        {
            get { return (_searchFocus); }
            set { _searchFocus = value; }
        }

        public SortOrderEnum SortOrder
        {
            get { return (_sortOrder); }
            set { _sortOrder = value; }
        }
    }
}
