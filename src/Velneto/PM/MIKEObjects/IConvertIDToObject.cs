using System;

namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// Interface IConvertIDToObject defines methods that convert an MIKE object ID to an object reference.
    /// Objects implementing this interface are accessible from the ProductSpecific objects via the Session object
    /// since ProductSpecific objects have access to a ISession reference.
    /// </summary>
    public interface IConvertIDToObject
    {
        /// <summary>
        /// Convert the InputSourceID sent in to an InputSourceReference
        /// </summary>
        /// <param name="InputSourceID"></param>
        /// <returns>reference to the input source</returns>
        IInputSource ConvertInputSourceID(InputSourceIdentifier InputSourceID);

        /// <summary>
        /// Convert the ProductItemID sent in to a ProductItemReference
        /// </summary>
        /// <param name="ProductItemID"></param>
        /// <returns></returns>
        IProductItem ConvertProductItemID(ProductItemIdentifier ProductItemID);

        /// <summary>
        /// Convert the product instance id sent in to a product instance reference.
        /// </summary>
        /// <param name="ProductInstanceID"></param>
        /// <returns></returns>
        IProductInstance ConvertProductInstanceID(ProductInstanceIdentifier ProductInstanceID);
    }
}
