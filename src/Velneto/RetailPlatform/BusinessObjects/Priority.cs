/*
 * Ranks priorities from LOW at 0 through ONE to FIVE up to HIGH at 6, so comparing values orders
 * them.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("B47F94D6-5C4D-46c9-9486-26C40BEBE55F")]
    public enum Priority
    {
        LOW = 0,
        ONE = 1,
        TWO = 2,
        THREE = 3,
        FOUR = 4,
        FIVE = 5,
        HIGH = 6
    }
}
