using System.Collections.Generic;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.AppObjects
{
    #region Enumerations

    public enum DPSCDIndexPrintOptions
    {
        CDIndexPrintOptionNone = 0,
        CDIndexPrintOptionAlways,
        CDIndexPrintOptionMaybe,
        CDIndexPrintOptionNever,
        // the order entry screen's spellings
        AutoCDIndexPrint = CDIndexPrintOptionAlways, UserCDIndexPrint = CDIndexPrintOptionMaybe,
    }


    public enum DPSCDType
    {
        PictureCD = 0,
        RetailerCD,
        ShoeboxCD,
        PictureCDArchive,
        RetailerCDArchive,
        TargetCD,
        TargetCDArchive,
        ArchiveDVD,
        // the order entry screens' spellings of the CD kinds (a Velneto CD is the picture CD)
        VelnetoCD = PictureCD, Shoebox = ShoeboxCD, PictureDVDArchive = ArchiveDVD,
        VelnetoCDWithThumbnails, TargetCDWithThumbnails,
    }

    public enum DPSProcessingPackage 
    {
        ProcessingNone = 0,
        ProcessingBasic,
        ProcessingPremium,
        ProcessingPremiumPlus,
        Basic = ProcessingBasic, Premium = ProcessingPremium, PremiumPlus = ProcessingPremiumPlus,
    }

    public enum DPSReleaseTypes
    {
        None = 0,
        Release,
        Hold,
        Transition,
        Edit,
        Approval,
        // the screens name the release types in other spellings
        ReleaseUsingGate = Release, MediaOut = Release, ReleaseNetworkPrinting = Release,
        ReleaseUsingTransition = Approval, Normal = Approval, CanvasPrintRelease = Transition,
        ReleaseForEdit = Edit, GotoEdit = Edit,
    }

    public enum DPSFilmType
    {
        FilmTypeNone = 0,
        FilmType35mm,
        FilmTypeAPS,
        _35mm = FilmType35mm, Type35mmFilm = FilmType35mm, APS = FilmTypeAPS, APSFilm = FilmTypeAPS, ADVANTIX = FilmTypeAPS,
    }

    public enum DPS35mmFilmLength
    {
        FilmLengthNone = 0,
        FilmLength12,
        FilmLength24,
        FilmLength36,
        Undefined = FilmLengthNone, RollOf12 = FilmLength12, RollOf24 = FilmLength24, RollOf36 = FilmLength36,
        Film35mmRoll12 = FilmLength12, Film35mmRoll24 = FilmLength24, Film35mmRoll36 = FilmLength36,
    }

    public enum DPSAPSFilmLength
    {
        FilmLengthNone = 0,
        FilmLength15,
        FilmLength25,
        FilmLength40,
        // the rolls by their number of exposures (Classic 15, Advantix 25, Nikon 40)
        Undefined = FilmLengthNone, Classic = FilmLength15, Advantix = FilmLength25, Nikon = FilmLength40,
        APSROLL15 = FilmLength15, APSROLL25 = FilmLength25, APSROLL40 = FilmLength40,
    }

    public enum DPSImageSelection
    {
        ImageSelectNone = 0,
        ImageSelectManual,
        ImageSelectAll,
        ManualSelect = ImageSelectManual, AutoSelect = ImageSelectAll, AllImages = ImageSelectAll,
    }

    public enum DPSPriority
    {
        PriorityNone = 0,
        PriorityASAP,
        PriorityOneHour,
        PriorityNextDay,
        PriorityMultiDay,
        PrioritySameDay,
        // the passport screens' spellings: the normal service and the faster one
        NORMAL = PrioritySameDay, NORMALPLUS = PriorityOneHour,
    }

    public enum DPSFulfillmentIconStates 
    {
        StepNone = 0,
        StepScheduled,
        StepQueued,
        StepActive,
        StepPaused,
        StepComplete,
        StepNotScheduled,
        StepStopped,
        StepWaitRelease,
        StepOrderPaused,
        // the screens' spellings of the step states
        TaskUnassigned = StepNone, TaskActive = StepActive, TaskWaiting = StepQueued, TaskPaused = StepPaused,
        TaskComplete = StepComplete, TaskRetest = StepStopped, WaitingRelease = StepWaitRelease,
        PausedOrder = StepOrderPaused, PausedDevice = StepPaused, ICON_RESET = StepNone, eNoIcon = StepNone,
        // the simple queue screens' spellings (168)
        None = StepNone, NoState = StepNone, Scheduled = StepScheduled, IncomingPicked = StepQueued, InProgress = StepQueued,
        InProcess = StepActive, Partial = StepActive, Pause = StepPaused, TEIPaused = StepPaused, Completed = StepComplete,
        Bypassed = StepNotScheduled, Exception = StepStopped, Error1 = StepStopped, Ready = StepWaitRelease,
        TEIWaitingForRelease = StepWaitRelease, IncomingPause = StepOrderPaused,
        // the XL active queue's spellings (165): a column the order needs no media in, not started, scheduled, printing,
        // released (bypassed after its release), waiting for its release, its output paused, paid at the kiosk (complete)
        MediaNotNeeded = StepNone, NotStarted = StepQueued, StartPending = StepScheduled, Processing = StepActive,
        Released = StepNotScheduled, ReleasePending = StepWaitRelease, Paused = StepPaused, Pickup = StepComplete,
        // the PRINENOR active queue's spellings (172): a column the order has no step in, a step at work, one waiting
        NotShown = StepNone, Working = StepActive, Waiting = StepQueued,
        // the other error states the simple active queue's scroll-to arrows name (no column reports them here)
        Error2 = StepOrderPaused + 1, Error3, Error5, Error7,
    }

    #endregion






    #region IAlarmSounder Interface

    public interface IAlarmSounder
    {
        bool IsEnabled {get; set;}
        bool IsSoundActive {get;}

        void StartSound(string alarmId);
        void StopSound(string alarmId);
        void Quiet();
        //property to list alarm ids
        List<string> AlarmIDs{get;}
    }

    #endregion IAlarmSounder Interface

} // namespace Velneto.DPS.AppObjects
