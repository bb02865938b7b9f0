/*
 * Lists print kinds numbered by position 0 to 3, with SERVICE_PRINT as the default zero value.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("25BDE7E2-3C1B-4f2d-BC3F-02E1539B47EB")]
    public enum PrintType
    {
        SERVICE_PRINT,
        INDEX_PRINT,
        WOP,
        BONUS_PRINT
    }
}
