/*
 * Type sizes ascend from TYPE_SIZE_SMALL at 0 to TYPE_SIZE_XLARGE at 3, so a larger value means a
 * bigger size.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("0A052566-13E0-4400-9E7E-C6A49EE35C6B")]
    public enum RPBOTypeSize
    {
        TYPE_SIZE_SMALL,
        TYPE_SIZE_MEDIUM,
        TYPE_SIZE_LARGE,
        TYPE_SIZE_XLARGE
    }
}
