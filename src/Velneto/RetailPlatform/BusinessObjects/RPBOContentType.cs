/*
 * Lists three content kinds numbered by position 0 to 2, with PRODUCT as the default zero value.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("0E30E7C7-A8E9-4618-BDCF-1AA50C55CE1B")]
    public enum RPBOContentType
    {
        PRODUCT,
        SYSTEM_ORDERED_PRODUCT,
        NAME_VALUE_PAIR
    }
}
