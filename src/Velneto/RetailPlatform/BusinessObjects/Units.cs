/*
 * Measurement units numbered by position, from INCH at 0 to HEIGHT at 5.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("DD612894-DDD7-4149-9C52-E7EDF1EF221B")]
    public enum Units
    {
        INCH,
        CM,
        PIXEL,
        NORMALIZED,
        WIDTH,
        HEIGHT
    }
}
