/*
 * Two type faces, normal at 0 and bold at 1, with normal as the default.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("CDBE2B63-F2A0-4a87-A75B-80089CE1E2E2")]
    public enum RPBOTypeFace
    {
        TYPEFACE_NORMAL,
        TYPEFACE_BOLD
    }
}
