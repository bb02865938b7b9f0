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
    }

    public enum DPSProcessingPackage 
    {
        ProcessingNone = 0,
        ProcessingBasic,
        ProcessingPremium,
        ProcessingPremiumPlus,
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
        FilmTypeAPS
    }

    public enum DPS35mmFilmLength
    {
        FilmLengthNone = 0,
        FilmLength12,
        FilmLength24,
        FilmLength36
    }

    public enum DPSAPSFilmLength
    {
        FilmLengthNone = 0,
        FilmLength15,
        FilmLength25,
        FilmLength40
    }

    public enum DPSImageSelection
    {
        ImageSelectNone = 0,
        ImageSelectManual,
        ImageSelectAll
    }

    public enum DPSPriority
    {
        PriorityNone = 0,
        PriorityASAP,
        PriorityOneHour,
        PriorityNextDay,
        PriorityMultiDay,
        PrioritySameDay,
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
        PausedOrder = StepOrderPaused, PausedDevice = StepPaused, ICON_RESET = StepNone,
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
