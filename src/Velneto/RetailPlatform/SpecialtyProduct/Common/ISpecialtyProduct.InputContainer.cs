using System;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    /// <summary>
    /// This interface is implemented by the set of objects that define a Specialty Product. 
    /// It is a superset of IProductInfo17 allowing it to act as a plain vanilla ShoppingCartItem
    /// Though callers can recognize when dealing with a Specilty Product vs. a product with
    /// a MultiPageGroup # in the ProductInfo record by casting to ISpecialtyProduct
    /// </summary>
    public interface ISpecialtyProduct : ISpecialtyProductInputContainer
    {
        string ProductIdentifier { get; }

        /// <summary>
        /// The service level of the product as used with checkout. This stores an attribute in the product.
        /// </summary>
        Nullable<int> ServiceLevel { get; set; }
    }
}
