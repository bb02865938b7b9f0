/*
 * Holds the settings of one display column of fulfillment steps: its tasks, destinations, labels,
 * alarms, release type and progress options. It also derives three answers from them: whether the
 * column needs a release step, which icon to show, and how many products wait for release. For the
 * icon and the waiting count, callers pass a Hashtable that maps task names to DPSOrderTaskInfo
 * objects. These are matched against the TaskInfo list the column holds, in the order of that
 * list. DPSOrderTaskInfo carries the live state of one task, including progress given as a
 * percentage or as parts. SaveSettings writes two of the column's flags back to configuration.
 */
using System;
using System.Collections;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.AppObjects
{
	/// <summary>
	/// Each instance starts disabled, with order -1, empty strings, empty task and destination
	/// lists and a progress multiplier of 1, and is filled through the setters.
	/// </summary>
	public class ColumnInfo
	{
        private	bool			m_bEnabled			= false;
        /// <summary>
        /// Holds the enum's zero value until ReleaseType is set; RequiresRelease's switch gives
        /// false for any value it does not list.
        /// </summary>
        private	DPSReleaseTypes m_eReleaseType		= 0;
        private bool            m_bDisplayOnCompleted = false;
        private bool            m_bDisplayProgress    = false;
        private bool            m_bCanDisplayProgress = false;
        private bool            m_bAutoReleaseMode    = false;
        private bool            m_bNeedsMetricTranslation = false;

        private string	m_strName			    = "";
		/// <summary>
		/// Stays -1 until set; GetIconState also puts it in its error log entry to identify the
		/// column.
		/// </summary>
		private int		m_nColumnOrder		    = -1;
        private string  m_strLabelKey           = "";
        private string  m_strLabelKeyNoHyphen   = "";
        private string  m_strReleaseAlarms      = "";
        private string  m_strConfirmAlarm       = "";

		/// <summary>
		/// Elements are cast to TaskInfo by HasTask, GetIconState and CheckForLastProductRelease,
		/// and their order decides which task GetIconState reports first.
		/// </summary>
		private ArrayList	m_arrTasks			= new ArrayList();
        /// <summary>
        /// HasDestination compares each element to a name with Equals, so string entries match by
        /// value.
        /// </summary>
        private ArrayList   m_arrDestinations   = new ArrayList();

        private double  m_nProgressMultiplier = 1;

        private string	m_strPosterLPs		          = "";
        private	string	m_strEnlargementLPs           = "";
        private string  m_strConfirmLabelKey          = "";
        private string  m_strDisableIfDestinationDisabled = "";
        private string  m_strSurfaces                 = "";
        private Velneto.RetailPlatform.Logging.LoggingHelper m_log = new Velneto.RetailPlatform.Logging.LoggingHelper ("FulfillmentStepHelper");

        /// <summary>
        /// Evaluated once, when the class is first used, so a later change to the device's enabled
        /// state is not seen by RequiresRelease.
        /// </summary>
        private static bool c_bPrintTower = Velneto.PM.EnablerManagement.EnablerManager.IsDeviceEnabled("PrintTower");

		public ColumnInfo() 
		{
		}

        public string Name
        {
            get
            {
                return m_strName;
            }
            set
            {
                m_strName = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return m_bEnabled;
            }
            set
            {
                m_bEnabled = value;
            }
        }

        public int ColumnOrder
        {
            get
            {
                return m_nColumnOrder;
            }
            set
            {
                m_nColumnOrder = value;
            }
        }

        public string LabelKey
        {
            get
            {
                return m_strLabelKey;
            }
            set
            {
                m_strLabelKey = value;
            }
        }

        public string LabelKeyNoHyphen
        {
            get
            {
                return m_strLabelKeyNoHyphen;
            }
            set
            {
                m_strLabelKeyNoHyphen = value;
            }
        }

        public ArrayList Tasks
        {
            get
            {
                return m_arrTasks;
            }
            set
            {
                m_arrTasks = value;
            }
        }

        /// <summary>
        /// A null list, which the Tasks setter allows, counts as zero tasks; GetIconState and
        /// CheckForLastProductRelease loop up to this count.
        /// </summary>
        public int NumberOfTasks
        {
            get
            {
                if (m_arrTasks == null)
                    return 0;
                return m_arrTasks.Count;
            }
        }

        /// <summary>
        /// Write-only; the list is read back only through NumberOfDestinations and HasDestination.
        /// </summary>
        public ArrayList Destinations
        {
            set
            {
                m_arrDestinations = value;
            }
        }

        public int NumberOfDestinations
        {
            get
            {
                if (m_arrDestinations == null)
                    return 0;
                return m_arrDestinations.Count;
            }
        }

		// Release Step stuff
        public bool RequiresRelease
        {
            // Auto-release mode is checked first and wins over the release type. Release,
            // Transition and Edit columns need the step. A Hold column needs it only when the hold
            // helper asks for a release button, promised time is enabled or the print tower device
            // is enabled. Any other type needs none.
            get
            {
                bool bReturn = false;
                if (AutoReleaseMode){
                    return false;
                }
                switch (m_eReleaseType)
                {
                case DPSReleaseTypes.Release:
                case DPSReleaseTypes.Transition:
                case DPSReleaseTypes.Edit:
                    bReturn = true;
                    break;
                case DPSReleaseTypes.Hold:
                    // A new helper is created on each read of this property for a Hold column.
                    OrderHoldHelper helper = new OrderHoldHelper();
                    bool bNeedsReleaseButton = helper.NeedsReleaseButton;
                    bool bEnablePromisedTime = SetupPCMHelper.EnablePromisedTime;
                    if (bNeedsReleaseButton || bEnablePromisedTime || c_bPrintTower)
                    {
                        bReturn = true;
                    }

                    break;
                default:
                    break;
                }

                return bReturn;
            }
        }

        public DPSReleaseTypes ReleaseType
        {
            get
            {
                return m_eReleaseType;
            }
            set
            {
                m_eReleaseType = value;
            }
        }

        /// <summary>The alarm that releases the column (the screens' singular spelling of ReleaseAlarms).</summary>
        public string ReleaseAlarm
        {
            get { return ReleaseAlarms; }
        }

        public string ReleaseAlarms
        {
            get
            {
                return m_strReleaseAlarms;
            }
            set
            {
                m_strReleaseAlarms = value;
            }
        }

        public string ConfirmAlarm
        {
            get
            {
                return m_strConfirmAlarm;
            }
            set
            {
                m_strConfirmAlarm = value;
            }
        }

        /// <summary>The media confirmation alarms of the column (the XL screens' plural spelling of ConfirmAlarm).</summary>
        public string ConfirmAlarms
        {
            get { return ConfirmAlarm; }
        }

        public bool DisplayOnCompleted
        {
            get
            {
                return m_bDisplayOnCompleted;
            }
            set
            {
                m_bDisplayOnCompleted = value;
            }
        }

        public bool DisplayProgress
        {
            get
            {
                return m_bDisplayProgress;
            }
            set
            {
                m_bDisplayProgress = value;
            }
        }

        public bool CanDisplayProgress
        {
            get
            {
                return m_bCanDisplayProgress;
            }
            set
            {
                m_bCanDisplayProgress = value;
            }
        }

        public double ProgressMultiplier
        {
            get
            {
                return m_nProgressMultiplier;
            }
            // Zero, negative and NaN values are ignored and the previous value is kept, so the
            // multiplier stays above zero; setting -2 after 1.5 leaves 1.5.
            set
            {
                if (value > 0)
                    m_nProgressMultiplier = value;
            }
        }

        /// <summary>
        /// Matches strTask against each TaskInfo name with string.Equals, a case-sensitive ordinal
        /// match. An exception in the loop, such as an element that is not a TaskInfo, is logged
        /// and the answer is false.
        /// </summary>
        public bool HasTask(string strTask)
        {
            // No tasks?  This is the easy case!
            if (m_arrTasks == null)
                return false;

            try
            {
                for (int i = 0; i < m_arrTasks.Count; i++)
                {
                    if (((TaskInfo)(m_arrTasks[i])).m_strTaskName.Equals(strTask))
                        return true;
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("Exception while determining if this column has the task {0}. {1}", strTask, e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Each element's Equals decides the match. An exception, for example from a null element,
        /// is logged and the answer is false.
        /// </summary>
        public bool HasDestination(string strDestination)
        {
            // No destinations?  This is the easy case!
            if (m_arrDestinations == null)
                return false;

            try
            {
                for (int i = 0; i < m_arrDestinations.Count; i++)
                {
                    if (m_arrDestinations[i].Equals(strDestination))
                        return true;
                }
            }
            catch (Exception e)
            {
                m_log.LogErr("Exception while determining if this column has the destination {0}. {1}", strDestination, e.ToString());
            }
            return false;
        }

        /// <summary>
        /// When true, RequiresRelease answers false whatever the release type.
        /// </summary>
        public bool AutoReleaseMode
        {
            get
            {
                return m_bAutoReleaseMode;
            }
            set
            {
                m_bAutoReleaseMode = value;
            }
        }

        public string PosterLP
		{
			get
			{
				return m_strPosterLPs;
			}
			set
			{
				m_strPosterLPs = value;
			}
		}

        /// <summary>The poster media (LP) the simple active queue asks the operator to confirm before the column's release.</summary>
        public string LPtoRelease { get; set; }

        public string EnlargementLPs
		{
			get
			{
				return m_strEnlargementLPs;
			}
			set
			{
				m_strEnlargementLPs = value;
			}
		}

        // LabelKeys used for confirm dialog
        public string ConfirmLabelKey
        {
            get
            {
                return m_strConfirmLabelKey;
            }
            set
            {
                m_strConfirmLabelKey = value;
            }
        }

        public bool NeedsMetricTranslation
        {
            get
            {
                return m_bNeedsMetricTranslation;
            }
            set
            {
                m_bNeedsMetricTranslation = value;
            }
        }

        public string DisableIfDestinationDisabled
        {
            get
            {
                return m_strDisableIfDestinationDisabled;
            }
            set
            {
                m_strDisableIfDestinationDisabled = value;
            }
        }

        public string Surfaces
        {
            get
            {
                return m_strSurfaces;
            }
            set
            {
                m_strSurfaces = value;
            }
        }

        /// <summary>
        /// Looks up each of the column's tasks by name in tasks and picks the icon in two passes.
        /// The first pass takes the first task in column order that is queued, executing or
        /// stopped. Failing that, the second takes the first task present at all. Returns StepNone
        /// when tasks is null or empty, the task list is null, or no column task appears in the
        /// table.
        /// </summary>
        public DPSFulfillmentIconStates GetIconState(Hashtable tasks, bool bWriting)
        {
            DPSFulfillmentIconStates eState = DPSFulfillmentIconStates.StepNone;

            if (tasks == null || tasks.Count <= 0 || m_arrTasks == null)
                return DPSFulfillmentIconStates.StepNone;

            try
            {
                // The first match returns at once, so an earlier task's state hides the later
                // ones. States are compared exactly, so a combined flag value matches no case here
                // and is left to the second pass. For example, A Completed and B Executing returns
                // StepActive from B.
                for (int i = 0; i < NumberOfTasks; i++)
                {
                    TaskInfo taskInfo = (TaskInfo)(m_arrTasks[i]);

                    DPSOrderTaskInfo task = null;
                    if (tasks.ContainsKey(taskInfo.m_strTaskName))
                        task = (DPSOrderTaskInfo)(tasks[taskInfo.m_strTaskName]);

                    if (task != null)
                    {
                        switch (task.State)
                        {
                            case EPXRECIPELib.EpxTaskState.EpxTaskQueued:
                                eState = DPSFulfillmentIconStates.StepQueued;
                                // A special icon replaces the queued icon only in Transition and
                                // Hold columns. The text must name a DPSFulfillmentIconStates
                                // member; otherwise Enum.Parse throws and the catch below returns
                                // the state reached so far.
                                if (taskInfo.m_strSpecialIcon != null && taskInfo.m_strSpecialIcon.Length > 0) 
                                {
                                    if (ReleaseType == DPSReleaseTypes.Transition || ReleaseType == DPSReleaseTypes.Hold)
                                        eState = (DPSFulfillmentIconStates)Enum.Parse(typeof(DPSFulfillmentIconStates), taskInfo.m_strSpecialIcon);
                                }

                                break;
                            case EPXRECIPELib.EpxTaskState.EpxTaskExecuting:
                                eState = DPSFulfillmentIconStates.StepActive;
                                // While executing, these two tasks show as queued unless bWriting
                                // is set.
                                if (task.Name.Equals("FinishCDs") || task.Name.Equals("DVDFulfiller"))
                                {
                                    if (!bWriting)
                                        eState = DPSFulfillmentIconStates.StepQueued;
                                }

                                // An executing Packaging task takes its special icon in any
                                // release type, since this check ignores ReleaseType.
                                if (task.Name.Equals("Packaging"))
                                    eState = (DPSFulfillmentIconStates)Enum.Parse(typeof(DPSFulfillmentIconStates), taskInfo.m_strSpecialIcon);

                                // If there's a special icon, that takes precedent to the active icon the TC sends us - unless we're a transition 
                                // column and we're waiting on a product list release - then we wait in rp
                                if (taskInfo.m_strSpecialIcon != null && taskInfo.m_strSpecialIcon.Length > 0 && ReleaseType != DPSReleaseTypes.Transition)
                                {
                                    // This runs last, so it also replaces the queued icon set
                                    // above for FinishCDs or DVDFulfiller; only Transition columns
                                    // keep the icon chosen earlier.
                                    eState =  (DPSFulfillmentIconStates)Enum.Parse(typeof(DPSFulfillmentIconStates), taskInfo.m_strSpecialIcon);
                                }
                      
                                break;
                            // Minimized, error and shutdown tasks all show as stopped.
                            case EPXRECIPELib.EpxTaskState.EpxTaskMinimized:
                            case EPXRECIPELib.EpxTaskState.EpxTaskError:
                            case EPXRECIPELib.EpxTaskState.EpxTaskShutdown:
                                eState = DPSFulfillmentIconStates.StepStopped;
                                break;
                        }

                        if (eState != DPSFulfillmentIconStates.StepNone)
                            return eState;
                    }
                }

                // Reached only when no task is queued, executing or stopped. The Hashtable indexer
                // gives null for a missing name, so absent tasks are skipped. Every case sets a
                // non-None state, so the first task present decides. A Completed then B Completed
                // gives StepComplete; A NotPresent then B Completed gives StepNotScheduled.
                for (int j = 0; j < NumberOfTasks; j++)
                {
                    TaskInfo taskInfo = (TaskInfo)(m_arrTasks[j]);

                    DPSOrderTaskInfo task = (DPSOrderTaskInfo)(tasks[taskInfo.m_strTaskName]);
                    if (task != null)
                    {
                        switch (task.State)
                        {
                            case EPXRECIPELib.EpxTaskState.EpxTaskCompleted:
                                eState = DPSFulfillmentIconStates.StepComplete;
                                break;
                            case EPXRECIPELib.EpxTaskState.EpxTaskNotPresent:
                                eState = DPSFulfillmentIconStates.StepNotScheduled;
                                break;
                            default:
                                eState = DPSFulfillmentIconStates.StepScheduled;
                                break;
                        }

                        if (eState != DPSFulfillmentIconStates.StepNone)
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // The method then returns whatever eState held when the exception was thrown.
                m_log.LogErr("Exception while determining the icon state for column {0}. {1}", ColumnOrder, e.ToString());
            }

            return eState;
        }

        // This function should only be called on columns that have release steps
        public int CheckForLastProductRelease(Hashtable tasks)
        {
            if (tasks == null || tasks.Count <= 0 || m_arrTasks == null)
                return 0;

            int numProductsToRelease = 0;
            try
            {
                for (int i = 0; i < NumberOfTasks; i++)
                {
                    TaskInfo taskInfo = (TaskInfo)(m_arrTasks[i]);
                    if (taskInfo.m_strSpecialIcon != null && taskInfo.m_strSpecialIcon.Equals("StepWaitRelease"))
                    {
                        if (ReleaseType == DPSReleaseTypes.Transition || ReleaseType == DPSReleaseTypes.Hold)
                        {
                            DPSOrderTaskInfo task = null;
                            if (tasks.ContainsKey(taskInfo.m_strTaskName))
                                task = (DPSOrderTaskInfo)(tasks[taskInfo.m_strTaskName]);
                            if (task != null)
                            {
                                switch (task.State)
                                {
                                    case EPXRECIPELib.EpxTaskState.EpxTaskQueued:
                                    case EPXRECIPELib.EpxTaskState.EpxTaskScheduled:
                                    case EPXRECIPELib.EpxTaskState.EpxTaskExecuting:
                                    case EPXRECIPELib.EpxTaskState.EpxTaskError | EPXRECIPELib.EpxTaskState.EpxTaskExecuting | EPXRECIPELib.EpxTaskState.EpxTaskQueued:
                                    case EPXRECIPELib.EpxTaskState.EpxTaskShutdown | EPXRECIPELib.EpxTaskState.EpxTaskScheduled:
                                        ++numProductsToRelease;
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The count gathered before the exception is returned.
                m_log.LogErr("Exception occurred while determining if there is only one product waiting to be released. {0}", e.ToString());
            }

            return numProductsToRelease;
        }

        public void SaveSettings()
        {
            try
            {
                // Only Enabled and DisplayProgress are persisted, under a key built from Name. A
                // failure is logged and not rethrown, so the caller gets no sign of it.
                string strKey = "FulfillmentSteps\\Columns\\" + Name;
                Velneto.RetailPlatform.Config.Cfg.SetBool(strKey, "Enabled", Enabled);
                Velneto.RetailPlatform.Config.Cfg.SetBool(strKey, "DisplayProgress", DisplayProgress);
            }
            catch (Exception e)
            {
                m_log.LogErr("Exception occurred while saving configuration settings. {0}", e.ToString());
            }
        }
    }

    /// <summary>
    /// Live state of one order task, as stored by name in the Hashtable read by GetIconState and
    /// CheckForLastProductRelease. A new instance is Scheduled, with no estimate and no start time.
    /// </summary>
    public class DPSOrderTaskInfo
    {
        private int m_nPercentComplete = 0;
        private int m_nPartsComplete = 0;
        private int m_nPartsTotal = 0;
        private bool m_bUsingPercent = false;
        private string m_strName = "";
        private EPXRECIPELib.EpxTaskState m_eState = EPXRECIPELib.EpxTaskState.EpxTaskScheduled;
        private string m_strPrinter = "";
        /// <summary>
        /// -1 until an estimate is set.
        /// </summary>
        private int m_nEstimatedTaskTime = -1;
        /// <summary>
        /// Zero ticks, the DateTime minimum, until TaskStarted is called.
        /// </summary>
        private DateTime m_dtTaskStarted = new DateTime(0L);

		public DPSOrderTaskInfo()
        {
        }

		/// <summary>
		/// Copies every field, including the start time and the UsingPercent flag, so the copy
		/// keeps the same progress mode; a null task throws when its fields are read.
		/// </summary>
		public DPSOrderTaskInfo(DPSOrderTaskInfo task)
		{
			m_strName = task.m_strName;
			m_eState = task.m_eState;
			m_strPrinter = task.m_strPrinter;
			m_nPercentComplete = task.m_nPercentComplete;
			m_nPartsComplete = task.m_nPartsComplete;
			m_nPartsTotal = task.m_nPartsTotal;
			m_bUsingPercent = task.m_bUsingPercent;
			m_nEstimatedTaskTime = task.m_nEstimatedTaskTime;
			m_dtTaskStarted = task.m_dtTaskStarted;
		}

        /// <summary>
        /// Sets only name and state; printer, progress, estimate and start time keep their
        /// defaults.
        /// </summary>
        public DPSOrderTaskInfo(string strName, EPXRECIPELib.EpxTaskState eState)
        {
            m_strName = strName;
            m_eState = eState;
        }

        public EPXRECIPELib.EpxTaskState State
        {
            get
            {
                return m_eState;
            }
            set
            {
                m_eState = value;
            }
        }

        public string Name
        {
            get
            {
                return m_strName;
            }
            set
            {
                m_strName = value;
            }
        }

        public string PrinterName
        {
            get
            {
                return m_strPrinter;
            }
            set
            {
                m_strPrinter = value;
            }
        }

        public int PercentComplete
        {
            get
            {
                return m_nPercentComplete;
            }
            // Each progress setter recomputes UsingPercent from its own value only, so the last
            // one set wins. Setting PercentComplete to 50 and then PartsTotal to 10 leaves it
            // false; the reverse order leaves it true.
            set
            {
                m_nPercentComplete = value;
                m_bUsingPercent = (m_nPercentComplete > 0);
            }
        }

        public int PartsComplete
        {
            get
            {
                return m_nPartsComplete;
            }
            set
            {
                m_nPartsComplete = value;
                // Zero or negative completed parts switch to percent mode; a positive count
                // switches to parts mode.
                m_bUsingPercent = (m_nPartsComplete <= 0);
            }
        }

        public int PartsTotal
        {
            get
            {
                return m_nPartsTotal;
            }
            set
            {
                m_nPartsTotal = value;
                // A total of zero or less switches to percent mode; a positive total switches to
                // parts mode.
                m_bUsingPercent = (m_nPartsTotal <= 0);
            }
        }

        /// <summary>
        /// Read-only; it changes only through the three progress setters.
        /// </summary>
        public bool UsingPercent
        {
            get
            {
                return m_bUsingPercent;
            }
        }

        public int EstimatedTaskTime
        {
            get
            {
                return m_nEstimatedTaskTime;
            }
            set
            {
                m_nEstimatedTaskTime = value;
            }
        }

        /// <summary>
        /// Read-only; it is set by TaskStarted or copied by the copy constructor.
        /// </summary>
        public DateTime TimeTaskStarted
        {
            get
            {
                return m_dtTaskStarted;
            }
        }

        public void TaskStarted()
        {
            // Stamps local time, and each call overwrites the previous start time.
            m_dtTaskStarted = DateTime.Now;
        }

    }
}
