// Stand-in for the FX35 film scanner's endpoint types (Velneto.RetailPlatform.Fx35Endpoints: the film-to-files device
// interface and its job and machine states). No film scanner is attached here: the device manager has no
// FX135FILMSCANNER device, so nothing implements the interface and no event is ever raised.
namespace Velneto.RetailPlatform.Fx35Endpoints
{
    public enum Fx35MachineState
    {
        kFx35MachineStateUnknown,
        kFx35MachineStateIdle,
        kFx35MachineStateBusy,
        kFx35MachineStateError
    }

    public enum Fx35JobState
    {
        kFx35JobStateUnknown,
        kFx35JobStateSubmitted,
        kFx35JobStateScanning,
        kFx35JobStateCompleted,
        kFx35JobStateIntervention,
        kFx35JobStateRelease,
        kFx35JobStateRepairFailure,
        JOB_SUCCESS,                // a strip or roll scanned
        JOB_SUBMITTED = kFx35JobStateSubmitted,
        JOB_COMPLETE = kFx35JobStateCompleted
    }

    public enum Fx35JobError
    {
        JOB_ERROR_NONE,
        FILM_INSERT_TIMEOUT
    }

    /// <summary>A film-to-files device's report: the machine's state, the job's state and error, the job's data and id.</summary>
    public delegate void FilmToFilesEventDelegate(object sender, Fx35MachineState state, Fx35JobState status, Fx35JobError jobError, object o, int jobId);

    public interface IFilmToFilesDeviceInterface
    {
        event FilmToFilesEventDelegate FilmToFilesEvent;
        void Ping();
    }
}
