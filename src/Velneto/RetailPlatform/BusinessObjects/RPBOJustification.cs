/*
 * Justification values pinned 0 to 3, where 0 is undefined, so a default instance has no
 * justification set.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("71BF9892-F95B-4184-8AF6-6C51C4F8B626")]
    public enum RPBOJustification
    {
        UNDEFINED_JUSTIFICATION = 0,
        JUSTIFIED_LEFT = 1,
        JUSTIFIED_CENTER = 2,
        TALNORIO_JUSTIFIED_RIGHT = 3
    }
}
