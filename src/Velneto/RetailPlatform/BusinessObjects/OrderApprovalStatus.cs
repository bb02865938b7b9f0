/*
 * Lists approval states numbered by position, from PENDING at 0 to NOT_REQUIRED at 3.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("578DCCDA-6D68-443e-9B02-FFAEA5EE0A1D")]
    public enum OrderApprovalStatus
    {
        PENDING,
        APPROVED,
        REJECTED,
        NOT_REQUIRED
    }
}
