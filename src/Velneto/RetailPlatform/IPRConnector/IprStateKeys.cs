/*
 * Names the keys under which connector state values are stored and read, such as the album owner
 * that FlickrVirtualAlbums looks up through GetStateValue. Holding them as constants lets every
 * writer and reader of a state value use the same string.
 */
namespace Velneto.RetailPlatform.IPRConnector
{
    public struct IprStateKeys
    {
        public const string _ALBUM_OWNER_ID = "album_owner_id";
        public const string _ALBUM_ID = "album_id";
        public const string _ENTRY_INDEX = "entry_index";
        public const string _NUMBER_OF_ENTRIES = "number_of_entries";
        public const string _IMAGE_HIGH_RESOLUTION_LIMIT = "image_high_resolution_limit";
        public const string _ALBUM_ID_LIST = "album_id_list";
        public const string _NEXT_PAGE_ID = "next_page_id";
        public const string _CURRENCY = "currency";
        public const string _REVENUE = "revenue";
        public const string _UNFULFILLABLES = "unfulfillables";
    }
}
