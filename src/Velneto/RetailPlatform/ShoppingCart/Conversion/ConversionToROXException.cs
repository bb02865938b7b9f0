using System;

namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// Thrown when an object cannot be converted to its ROX form (e.g. while it is saved into an archive item).
    /// </summary>
    [Serializable]
    public class ConversionToROXException : Exception
    {
        public ConversionToROXException(string message) : base(message)
        {
        }
    }
}
