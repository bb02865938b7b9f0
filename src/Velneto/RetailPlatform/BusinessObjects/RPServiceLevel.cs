/*
 * Service levels 1 to 10: the first is pinned at 1 and each later one adds one, so
 * RP_SERVICE_LEVEL_7 is 7 and a default of 0 names none.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("0B994B16-C1EC-49c0-8023-08E678BAD80E")]
    public enum RPServiceLevel
    {
        RP_SERVICE_LEVEL_1 = 1,
        RP_SERVICE_LEVEL_2,
        RP_SERVICE_LEVEL_3,
        RP_SERVICE_LEVEL_4,
        RP_SERVICE_LEVEL_5,
        RP_SERVICE_LEVEL_6,
        RP_SERVICE_LEVEL_7,
        RP_SERVICE_LEVEL_8,
        RP_SERVICE_LEVEL_9,
        RP_SERVICE_LEVEL_10
    }
}
