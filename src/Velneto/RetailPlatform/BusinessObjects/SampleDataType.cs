/*
 * Sample storage kinds numbered 0 to 3 by position, counting on from Single8 pinned at 0.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("4B4D845B-6FC8-4767-BE3E-F760421B88E5")]
    public enum SampleDataType
    {
        Single8 = 0,
        Single16,
        Single32,
        Packed32
    }
}
