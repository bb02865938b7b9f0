using System;

namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// This class is used by IProductItem implementations to track the number of references there are to the file
    /// that it implements.  References are added when an item is connected to a product, scanned into a product, etc.
    /// </summary>
    [Serializable]
    public class ProductItemReference
    {
        private int _referenceCount;
        private ProductInstanceIdentifier _instanceID;

        public ProductItemReference(ProductInstanceIdentifier instanceID)
        {
            _instanceID = instanceID;
        }

        public int References
        {
            get { return _referenceCount; }
        }

        public ProductInstanceIdentifier InstanceID
        {
            get { return _instanceID; }
        }

        public int AddReference()
        {
            _referenceCount++;
            return _referenceCount;
        }

        public int RemoveReference()
        {
            if (_referenceCount > 0)
            {
                _referenceCount--;
            }
            return _referenceCount;
        }
    }
}
