// Stand-in for the COS order converter's interop namespace (Velneto.RetailPlatform.COSOrderConverter, outside code: the
// maker's converter of a COS order file, an order sent from the web, into a shopping cart): the property keys its callers
// set before a COS order file is converted, and the converter. The CRIB receipt printer (106) and the CRIB order check
// (189) name the keys in two spellings (the first four are the same keys). No file of the tree describes the COS format
// and the tree has no COS file, so this converter only keeps the properties it is given and does not start (Init false):
// its callers take their own paths for an order that can't be converted (the CRIB check: the order is in error; the CRIB
// receipt printer: the order from the database).
using System.Collections;
using Velneto.RetailPlatform.ShoppingCart;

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

    public enum COS_CONVERTER_ERROR_CODES { COS_CONVERTER_SUCCESS }

    public interface ICOSOrderConverter2
    {
        IShoppingCart CreateShoppingCart();
        int GetCOSFileData(string cosFileName);
        bool Init();
        void SetPropertyValue(PROPERTY_KEYS key, object value);
        void GetPropertyValue(PROPERTY_KEYS key, ref object value);
    }

    public interface ICOSOrderConverter3
    {
        void SetCustomData(int index, string name, string value);
    }

    public class COSOrderConverter : ICOSOrderConverter2, ICOSOrderConverter3
    {
        private readonly Hashtable _properties = new Hashtable();

        public bool Init() { return false; }
        public int GetCOSFileData(string cosFileName) { return -1; }
        public IShoppingCart CreateShoppingCart() { return null; }
        public void SetPropertyValue(PROPERTY_KEYS key, object value) { _properties[key] = value; }
        public void GetPropertyValue(PROPERTY_KEYS key, ref object value) { value = _properties[key]; }
        public void SetCustomData(int index, string name, string value) { }
    }
}
