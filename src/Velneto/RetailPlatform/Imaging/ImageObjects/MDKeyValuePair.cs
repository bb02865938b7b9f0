/*
 * Pairs a string key with an untyped object value, both kept as public mutable fields.
 */
namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public class MDKeyValuePair
    {
        public string mKey;
        public object mValue;

        public MDKeyValuePair(string Key, object Value)
        {
            this.mKey = Key;
            this.mValue = Value;
        }
    }
}
