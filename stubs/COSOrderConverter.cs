// Stand-in for the COS order converter's interop namespace (Velneto.RetailPlatform.COSOrderConverter): the property
// keys its callers set on the converter (BravoNex.COSOrderConverter) before a COS order file is converted. The CRIB
// receipt printer (106) and the CRIB order check (189) name the keys in two spellings (the first four are the same keys).
namespace Velneto.RetailPlatform.COSOrderConverter
{
    public enum PROPERTY_KEYS
    {
        PROP_KEY_MEDIA_THERMAL_NAME_OPTION,
        PROP_KEY_HIRES_ALBUM_NEW_OPTION,
        PROP_KEY_ALBUM_FRAME_OPTION_VALUE,
        PROP_KEY_MEDIA_SOURCE,
        PROP_KEY_APP_MODE,
        PROPKEY_NUM_CONVERTED,
        PROPKEY_ALT_SUBP_SIZES = PROP_KEY_MEDIA_THERMAL_NAME_OPTION,
        PROPKEY_STRICT_SUBP_SELECT = PROP_KEY_HIRES_ALBUM_NEW_OPTION,
        PROPKEY_PREFERRED_RECEIPT_TYPES = PROP_KEY_ALBUM_FRAME_OPTION_VALUE,
        PROPKEY_EVENT_NAME_SUPPLIER = PROP_KEY_MEDIA_SOURCE
    }
}
