namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    // 1 flips the picture top to bottom, 2 left to right, and 4 first swaps its sides (turns and mirrors are sums of these)
    [Guid("3A4329A0-FB89-403a-9CA5-7504AF71A329")]
    public enum UprightRotation
    {
        ROTATED_0 = 0,
        ROTATED_90 = 6,
        ROTATED_180 = 3,
        ROTATED_270 = 5,
        MIRRORED_0 = 2,
        MIRRORED_90 = 7,
        MIRRORED_180 = 1,
        MIRRORED_270 = 4
    }
}
