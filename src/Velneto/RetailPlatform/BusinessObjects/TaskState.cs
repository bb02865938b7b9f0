/*
 * Task states are pinned at 1 to 5, so a default of 0 is no named state.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("0A03A652-F936-44d3-AA65-743FE8BADCE3")]
    public enum TaskState
    {
        STARTED = 1,
        COMPLETED = 2,
        FAILED = 3,
        STOPPING = 4,
        STOPPED = 5
    }
}
