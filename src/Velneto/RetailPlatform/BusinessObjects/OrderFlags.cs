/*
 * Order bit flags: each option has a do bit and a no bit, and their sum, such as 4 + 8 = 12, marks
 * the option as specified.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("89E0129A-064A-464c-8261-28B69696CCF4"), Flags]
    public enum OrderFlags
    {
        DO_SYS_GEN_ANNOTATION = 1,
        NO_SYS_GEN_ANNOTATION = 2,
        SYS_GEN_ANNOTATION_SPECIFIED = 3,
        /// <summary>
        /// These take the same values as the annotation trio above.
        /// </summary>
        DO_FRONT_PRINT = 1,
        NO_FRONT_PRINT = 2,
        FRONT_PRINTING_SPECIFIED = 3,
        DO_BACK_PRINT = 4,
        NO_BACK_PRINT = 8,
        BACK_PRINTING_SPECIFIED = 12,
        MINE_FOR_MARCOM = 16
    }
}
