/*
 * Lists three choices with values pinned at 0, 1 and 2, so reordering the names keeps their
 * numbers.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("9B3C0038-A806-4045-96A9-35D66CBC9562")]
    public enum Par
    {
        CLASSIC = 0,
        HDTV = 1,
        PAN = 2
    }
}
