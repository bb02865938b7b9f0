// Stand-in for the FX35 film scanner's endpoint types (Velneto.RetailPlatform.Fx35Endpoints: the film-to-files device
// interface, its scan job and its job and machine states). No film scanner is attached here: the device manager has no
// FX135FILMSCANNER device, so nothing implements the interface, no scan job runs and no event is ever raised.
namespace Velneto.RetailPlatform.Fx35Endpoints
{
    using Velneto.RetailPlatform.BusinessObjects;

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

    public enum FilmFormat { FORMAT_35 }
    public enum DiceState { DICE_DISABLE, DICE_ENABLE }
    public enum KPTState { KPT_DISABLE, KPT_ENABLE }
    public enum Resolution { RESOLUTION_2 = 2, RESOLUTION_3 = 3, RESOLUTION_4 = 4 }   // the scan's base (16 Base at 4)
    public enum StripType { UNCUT, CUT }

    /// <summary>A scan job: the film's format and type, Digital ICE, KPT, the resolution, a roll or cut strips; the order's id.</summary>
    public class FilmScanJob
    {
        public FilmFormat FilmFormat;
        public int JobId;
        public FilmType FilmType;
        public DiceState Dice;
        public KPTState KPT;
        public Resolution Resolution;
        public StripType StripType;
    }

    public interface IFilmToFilesDeviceInterface
    {
        event FilmToFilesEventDelegate FilmToFilesEvent;
        void Ping();
        void ScanJob(FilmScanJob job);
        void MoveFilm(bool forward, int frames);
        void CancelOperation(int jobId);
        void StopOperation();
        void ConnectRetry();
        int FramesScanned();
        void RunCorrections();
        void RunFilmTrackTest();
    }
}
