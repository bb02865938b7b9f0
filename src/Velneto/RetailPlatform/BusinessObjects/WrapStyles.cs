/*
 * Lists wrap styles for COM callers, numbered from 0 in declaration order.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("9A8B2FE1-8FCB-4E76-ACC9-7960371F8EB5")]
    public enum WrapStyles
    {
        WRAPPED,
        MIRRORED,
        EXTENDED,
        // the product-wrap styles of the cart (126 ProductInfo)
        NotWrapped,
        /// <summary>
        /// WrapNormally is 4, so no cart style reuses WRAPPED to EXTENDED's 0 to 2.
        /// </summary>
        WrapNormally,
        WrapAsIfPageSizeIsReversed
    }
}
