/*
 * Each filter takes its own bit, 0x1 to 0x40, so filters combine by OR: CUSTOMER with
 * CREATED_AFTER gives 0x6.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("21D3DB3B-45CF-4f37-BCD0-B8D96DF7BA04")]
    public enum QueryFilterType
    {
        BACKPRINT_ID = 0x1,
        CUSTOMER = 0x2,
        CREATED_AFTER = 0x4,
        CREATED_BEFORE = 0x8,
        PURGE_AFTER = 0x10,
        PURGE_BEFORE = 0x20,
        PRINTED = 0x40
    }
}
