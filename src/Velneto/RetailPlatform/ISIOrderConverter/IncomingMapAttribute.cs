/*
 * Plain value type holding an attribute's name and value, their localized forms, and a finishing
 * instructions flag.
 */
namespace Velneto.RetailPlatform.ISIOrderConverter
{
    public struct IncomingMapAttribute {
        public string name;
        public string value;
        public string localizedName;
        public string localizedValue;
        public bool includeFinishingInstructions;
    }
}
