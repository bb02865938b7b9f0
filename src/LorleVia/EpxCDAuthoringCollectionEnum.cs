/*
 * Int-backed enums, numbered from 0 in declaration order, for the rendering, writer, device-maker
 * and completion values exchanged with the COM component. Because these values cross the boundary
 * as numbers, inserting or reordering members changes what each reported number means.
 */
namespace LorleVia
{
    public enum EpxRenderingState
    {
        CD_RENDER_IDLE,
        CD_REDNER_RENDERING
    }

    public enum EpxWriterState
    {
        CD_WRITER_IDLE,
        CD_WRITER_WRITING,
        CD_WRITER_VERIFYING_CD,
        CD_WRITER_OPENING,
        CD_WRITER_CLOSING,
        CD_WRITER_WAITING_FOR_GENERIC_CD,
        CD_WRITER_WAITING_FOR_HUB_ID,
        CD_WRITER_PREPARING_CD,
        CD_WRITER_UNLOADING_CD,
        CD_WRITER_JOB_STARTED,
        CD_WRITER_FINALIZING_CD
    }

    public enum Epx_DVDCD_DeviceManufacture
    {
        DVDCDMADE_NOT_AVAILABLE,
        DVDCDMADE_MICROORBIT,
        DVDCDMADE_DATATRONICS,
        DVDCDMADE_ACRONOVA
    }

    public enum IEKCCompletionCode
    {
        IEKCCompletionCode_SUCCESS,
        IEKCCompletionCode_ERROR,
        IEKCCompletionCode_CANCELLED,
        IEKCCompletionCode_UNKNOWN
    }
}
