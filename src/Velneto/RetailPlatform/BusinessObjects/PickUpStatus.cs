/*
 * Starts at 1, so NEEDS_PICKUP is 1 and PICKED_UP is 2, and a default of 0 names neither.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("114F58E9-3363-47b6-9CFA-05AAFB2B8CE2")]
    public enum PickUpStatus
    {
        NEEDS_PICKUP = 1,
        PICKED_UP
    }
}
