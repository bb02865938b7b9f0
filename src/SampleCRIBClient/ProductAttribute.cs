/*
 * Holds one product attribute as a name, a data type tag and a value kept as text, all readable
 * and writable through properties.
 */
namespace SampleCRIBClient
{
    public class ProductAttribute
    {
        private string mName = "";
        /// <summary>
        /// Left at the enum's default value when the parameterless constructor is used.
        /// </summary>
        private ProductAttributeDataType mDataType;

        /// <summary>
        /// Stored as text whatever DataType says; nothing here converts or checks it against that
        /// type.
        /// </summary>
        private string mValue = "";
        
        public ProductAttribute()
        {
        }

        /// <summary>
        /// Arguments are stored as given, so a null name or value replaces the empty-string
        /// defaults.
        /// </summary>
        public ProductAttribute(string name, ProductAttributeDataType datatype, string val)
        {
            this.mName = name;
            this.mDataType = datatype;
            this.mValue = val;
        }

        public string Name
        {
            get { return this.mName; }
            set { this.mName = value; }
        }

        public ProductAttributeDataType DataType
        {
            get { return this.mDataType;}
            set {this.mDataType = value;}
        }

        public string Value
        {
            get {return this.mValue;}
            set {this.mValue = value;}
        }

    }
}
