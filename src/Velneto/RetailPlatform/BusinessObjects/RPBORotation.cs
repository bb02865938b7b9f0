/*
 * Quarter-turn rotations numbered 0 to 3, so the value times 90 gives the angle: ROTATE_180 is 2.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("BD451A04-126D-4b9b-9456-6CF91CB23E7F")]
    public enum RPBORotation
    {
        NOT_ROTATED,
        ROTATE_90,
        ROTATE_180,
        ROTATE_270
    }
}
