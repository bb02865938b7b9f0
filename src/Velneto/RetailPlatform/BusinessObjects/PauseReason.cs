/*
 * Lists pause and cancel reasons numbered by position from 0; NO_PAUSE sits at 3 among them, so
 * the zero value is not NO_PAUSE.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("7F13718D-8ACE-419f-B6A0-D4C856FD8940")]
    public enum PauseReason
    {
        CANCELLED_BY_OP,
        CANCELLED_DUE_TO_ERR,
        CANCELLED_FOR_XF_HOLD,
        NO_PAUSE,
        CANCELLED_FOR_PS_HOLD,
        PAUSED_BY_OP,
        PAUSED_DUE_TO_ERR
    }
}
