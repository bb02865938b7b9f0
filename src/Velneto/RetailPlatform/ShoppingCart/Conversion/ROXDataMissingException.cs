using System;

namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// Thrown when a business object that should hold an object's ROX definition (e.g. an archive item's RoxDef) holds none.
    /// </summary>
    [Serializable]
    public class ROXDataMissingException : Exception
    {
        public ROXDataMissingException(string boName, int boId)
            : base("The " + boName + " with id " + boId + " holds no ROX data.")
        {
            BOName = boName;
            BOId = boId;
        }

        /// <summary>The kind of business object.</summary>
        public string BOName { get; private set; }

        /// <summary>Its id.</summary>
        public int BOId { get; private set; }
    }
}
