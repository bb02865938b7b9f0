using Velneto.RetailPlatform.ShoppingCart;
using System;

namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// This class is a unique identifier for a single product instance
    /// </summary>
    [Serializable]
    public class ProductInstanceIdentifier
    {
        private int _productInstanceID;

        /// <summary>
        /// Constructor (only constructor) which requires a product instance ID to be passed in
        /// </summary>
        /// <param name="InstanceID"></param>
        public ProductInstanceIdentifier(int InstanceID)
        {
            _productInstanceID = InstanceID;
        }

        public override bool Equals(object obj) //must be overridden for the dictionary with object keys to work as expected
        {
            bool bEqual = false;
            ProductInstanceIdentifier otherPII = obj as ProductInstanceIdentifier;
            if(otherPII != null)
            {
                bEqual = otherPII.InstanceID == this.InstanceID;
            }
            return bEqual;
        }

        public override int GetHashCode()
        {
            return _productInstanceID.GetHashCode();
        }

        public int InstanceID
        {
            get { return _productInstanceID; }
        }

    }
}
