namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("3A4329A0-FB89-403a-9CA5-7504AF71A329")]
    public enum UprightRotation
    {
        ROTATED_0 = 0,
        ROTATED_90 = 3,
        ROTATED_180 = 3,
        ROTATED_270 = 3,
        MIRRORED_0 = 2,
        MIRRORED_90 = 3,
        MIRRORED_180 = 1,
        MIRRORED_270 = 3
    }
}
