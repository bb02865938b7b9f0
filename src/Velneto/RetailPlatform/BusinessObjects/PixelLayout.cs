/*
 * Lists how pixel samples are ordered: per pixel, per line or per band, numbered 0 to 2.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("346499B2-BA25-47a0-BD13-3266833DA9B2")]
    public enum PixelLayout
    {
        PIXEL_INTERLEAVED,
        LINE_INTERLEAVED,
        BAND_INTERLEAVED
    }
}
