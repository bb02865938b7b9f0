/*
 * Keeps a local copy of the upload requests held by an upload service COM object, and lets callers
 * hold, release, time-release or delete them by their position in a list. At start-up the
 * constructor loads the service's requests into a Hashtable of OmUploadQueueEntry keyed by request
 * cookie, plus an ArrayList that keeps their order. It then starts an STA background thread that
 * creates the monitor worker and waits on pumpCOM. Event handlers such as RequestAdded,
 * OutputServiceDone2 and RequestCanceled add, update or remove entries in those two shared
 * collections, and some start a short-lived thread that writes an order history line. The bulk
 * operations queue their work on the thread pool and call the service under a lock on the ordered
 * list, without changing the local entries themselves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

using Velneto.PM.AppObjects;
using EKCGENERICUPLOADSERVICELib;
using EPXCLEANERUPPERLib;
using EPXGUSMONITORWORKERLib;
using EPXWORKMSGLib;

using Velneto.RetailPlatform.Logging;
using static Velneto.RetailPlatform.Logging.GlobalEventLogger;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.OrderManagementSupport
{
    /// <summary>
    /// Singelton Class that Monitors Upload Requests send to Gus
    /// </summary>
    public partial class OmUploadOrderMonitor
    {
        #region SINGLETON DEFINITION
        private OmSystemState _myState;
        static private OmUploadOrderMonitor myInstance = null;
        static OmUploadOrderMonitor()
        {

        }
        /// <summary>
        /// The first read runs the constructor, which loads the queue and starts the event thread.
        /// Later reads return that same object.
        /// </summary>
        public static OmUploadOrderMonitor Instance
        {
            get
            {
                if (myInstance == null)
                {
                    myInstance = new OmUploadOrderMonitor();
                }
                return myInstance;
            }
        }
        public OmSystemState CurrentState
        {
            get
            {
                return _myState;
            }
        }
        #endregion

        #region PUBLIC ATTRIBUTES & CONSTRUCTOR

        /// <summary>
        /// Returns the live ordered list itself, not a copy, so callers see appends and removals
        /// made by the handlers. Positions in this list are the indexes that DeleteOrders,
        /// HoldOrders, ReleaseOrders and TimedReleaseOrders expect. Unlike getOrderedJobList, it
        /// still includes completed, canceled, failed and cancelling jobs.
        /// </summary>
        public ArrayList JobIDs
        {
            get
            {
                return m_jobsInCreationOrder;
            }
        }

        /// <summary>
        /// Looks the entry up by request cookie and returns null when the id is not stored, so
        /// every caller null-checks the result.
        /// </summary>
        public OmUploadQueueEntry getUploadQueueEntry(string jobid)
        {
            if( ! m_jobs.Contains ( jobid ) )
                return null;
            OmUploadQueueEntry entry = (OmUploadQueueEntry) m_jobs[ jobid ];
            return entry;
        }

        /// <summary>
        /// Scans only the jobs that getOrderedJobList keeps, in list order, and returns the first
        /// whose FSProductCookie matches. A stored entry in a completed, canceled, failed or
        /// cancelling state is therefore not found.
        /// </summary>
        public OmUploadQueueEntry getUploadQueueEntryByFSCookie(string FScookie)
        {
            ArrayList jobs = getOrderedJobList();
            string jobSS = null;
            OmUploadQueueEntry entry = null;
            for (int i = 0; i < jobs.Count; i++)
            {
                jobSS = (string)jobs[i];
                entry = getUploadQueueEntry(jobSS);
                if ((entry != null) && (entry.FSProductCookie.Equals(FScookie)))
                {
                    return entry;
                }
            }

            return null;
        }
        public OmUploadOrderMonitor()
        {
            m_logger = new LoggingHelper("OmUploadOrderMonitor");

            // When UploadQueueEnabled is off, no service object or event thread is created, and
            // both collections stay empty.
            if (EnablerManager.IsDeviceEnabled("UploadQueueEnabled"))
            {
                m_us = new EkcUploadServiceClass();
                try
                {
                    if (m_us != null)
                    {
                        // The queue is loaded and logged before the event thread starts, so the
                        // tables already hold the service's requests when the worker is created on
                        // that thread.
                        LoadQueue();
                        dumpQueue();
                        m_logger.LogInfo("Starting GUSEventThread ...");

                        gusEventThread = new Thread(this.OmGUSEventThread);
                        gusEventThread.Name = "OmGUSEventThread";
                        // The worker built in createObjects is a COM object created on this
                        // thread, so the thread must be STA. As a background thread it does not
                        // keep the process alive.
                        gusEventThread.ApartmentState = ApartmentState.STA;
                        gusEventThread.IsBackground = true;
                        gusEventThread.Start();
                    }
                }
                catch (System.Exception e)
                {
                    // A failure here is only logged. The instance is still returned, possibly with
                    // a partly loaded queue and no event thread.
                    m_logger.LogErr(e.ToString());
                }
            }
            else
                m_logger.LogInfo("No Labs are enabled.  Will not instanitiate GUS");
        }
        #endregion

        #region PRIVATE ATTRIBUTES
        /// <summary>
        ///  Because this is an event notifier subclass, this event pump is necessary to
        /// make sure the events are properly fired off to the handlers.  This must be run
        /// on its own STA thread.   
        /// <seealso cref="WaitOne"/>
        /// </summary>
        private AutoResetEvent pumpCOM = new AutoResetEvent(false);

        /// <summary>
        /// Every status query, schedule read and schedule change goes through this service object.
        /// It stays null when the queue is disabled, and destroy sets it back to null.
        /// </summary>
        private EKCGENERICUPLOADSERVICELib.IEkcUploadService m_us;
        private EPXGUSMONITORWORKERLib.IEpxGusMonitorWorker m_gusMonitorWorker;
        private Thread gusEventThread;   // thr that waits for COM events so they can be propagated
        /// <summary>
        /// The event thread reads this flag only when pumpCOM wakes it, so setting it alone does
        /// not end the loop.
        /// </summary>
        private bool m_AbortThread;        // used to flag if we should terminate a wait for COM events
        private LoggingHelper m_logger, m_EventLogger;


        // table of OmUploadQueueEntry's, keyed by product cookie string
        private Hashtable m_jobs = new Hashtable();

        // sorted list of productCookie strings, used to maintain the order of the entries in map
        private ArrayList m_jobsInCreationOrder = new ArrayList();

        /// <summary>
        /// Holds the last entry named by an error event. It keeps that reference after
        /// handleErrorEvent returns, even if the job is later removed from the tables.
        /// </summary>
        private OmUploadQueueEntry m_queueEntryInError = null;

        // request and status handed over to the order history thread
        private string OmOrderHistoryRequestID;
        private string OmOrderHistoryStatus;
        /// <summary>
        /// Serializes the history threads, so that one request and status pair is logged and
        /// cleared before another thread overwrites the hand-off fields.
        /// </summary>
        private readonly object m_orderHistoryLock = new object();


        // The following values belong in the resource file.  They are not by mistake
        // These values the name values that would show up on the transaction log.  However
        // We do not want these values to be localized, which is why they are here and then
        // dynamically combined to produce a valid log line.
        #region Order History Status values
        string OHS_OFFLINE = "Offline";
        string OHS_SUCCESS = "Success";
        string OHS_ERROR_FATAL = "Error";
        string OHS_DELETED = "Deleted";
        /// <summary>
        /// Every history line is written with this category and severity, and the same category is
        /// passed when disposing the history logger.
        /// </summary>
        short OHS_CATEGORY = EventCategory.RemoteOrderHistoryLog;
        EventSeverity OHS_SEVERITY = EventSeverity.Informational;
        #endregion
        #endregion

        #region HELPER METHODS
        /// <summary>
        /// Selects which service call ProcessList makes for each selected job.
        /// </summary>
        public enum OperationsEnum { OpDelete, OpHold, OpRelease, OpTimedRelease };

        /// <summary>
        ///  creates a new local UQE and adds it into the request queue.
        ///  should only be called through addrequest().
        /// </summary>
        /// <param name="request">product cookie string</param>
        /// <param name="stateMask">jobstate for the request, should be gus workflow stateevents.</param>
        private void makeUploadQueueEntry(string request, int stateMask)
        {
            object o;

            // The entry is filled step by step and stored at the end, even when fetching the info
            // object or reading its values fails. In that case it keeps only State and whatever
            // fields were set before the failure.
            OmUploadQueueEntry entry = new OmUploadQueueEntry();
            EKCGENERICINFOLib.IEKCGenericInfo info = null;

            try
            {
                entry.State = stateMask;
                // The "as" cast turns an object of another type into null, which is then handled
                // like a failed fetch.
                info = m_us.GetInfoObject(request) as EKCGENERICINFOLib.IEKCGenericInfo;
            }
            catch (System.Exception e)
            {
                m_logger.LogErr("Exception fetching GenericInfoObject: " + request + " from GUSService. " + e.ToString());
                info = null;
            }

            if (info != null)
            {
                try
                {
                    EKCGENERICUPLOADSERVICELib.EkcRequestUploadScheduleType r;
                    r = 0;
                    object o1 = null;
                    // The schedule type and its data come back through ref parameters. The data is
                    // cast to DateTime only for ektByReleaseDate.
                    m_us.GetRequestUploadSchedule(request, ref r, ref o1);
                    entry.RequestType = (int)r;
                    if (r == EKCGENERICUPLOADSERVICELib.EkcRequestUploadScheduleType.ektByReleaseDate)
                    {
                        entry.ReleaseDate = (System.DateTime)o1;
                    }

                    string s;

                    s = "";
                    o = info.GetValue("OutputType");
                    if (o != null)
                        s = o.ToString();
                    entry.OutputType = s;

                    // TotalPrints is read as text and passed to Int32.Parse. A non-numeric value
                    // throws into the catch below, which skips every later field.
                    o = info.GetValue("TotalPrints");
                    if (o != null)
                    {
                        s = o.ToString();
                        entry.NumberOfSheets = Int32.Parse(s);
                    }

                    s = "";
                    o = info.GetValue("productCookie");
                    if (o != null)
                        s = o.ToString();
                    entry.FSProductCookie = s;

                    o = info.GetValue("OrderContents");
                    if (o != null)
                    {
                        s = o.ToString();
                        entry.OutputContent = s;
                    }

                    o = info.GetValue("COSOrder");
                    if (o != null)
                    {
                        // The COSOrder value is cast to the COS interfaces to read the consumer id
                        // and the vendor order number. A failed cast also ends in the catch below.
                        COSDATALib.IEKCCOSOrder cosOrder = (COSDATALib.IEKCCOSOrder)o;
                        entry.CustomerID = ((COSDATALib.IEKCCOSConsumerInfo)cosOrder.ConsumerInfo).ConsumerID;
                        entry.OrderID = ((COSDATALib.IEKCCOSVendorInfo)cosOrder.VendorInfo).VendorOrderNumber;
                    }

                    o = info.GetValue("SubmittedDate");
                    if (o != null)
                    {
                        DateTime date = DateTime.Now;
                        string dateStr = o.ToString();
                        // A 12-character value is split at offsets 0, 4, 6, 8 and 10 into year,
                        // month, day, hour and minute, with seconds taken from the current clock.
                        // Any other length goes to DateTime.Parse with the current culture.
                        if (dateStr.Length == 12)
                        {
                            // parse the date result from the server
                            int yyyy = int.Parse(dateStr.Substring(0, 4));
                            int mo = int.Parse(dateStr.Substring(4, 2));
                            int dd = int.Parse(dateStr.Substring(6, 2));
                            int hh = int.Parse(dateStr.Substring(8, 2));
                            int mm = int.Parse(dateStr.Substring(10, 2));
                            date = new DateTime(yyyy, mo, dd, hh, mm, DateTime.Now.Second);
                        }
                        else
                        {
                            date = DateTime.Parse(dateStr);
                        }

                        

                        entry.CreationDate = date;
                    }
                }
                catch (System.Exception e)
                {
                    m_logger.LogErr("Exception fetching information from GenericInfoObject for requestid: " + request + "\n" + e.ToString());
                }
            }
            // Only the two error states fill the error fields, and they are filled from the
            // service status at the time the entry is made.
            if (stateMask == (int)EKCFlowControllerStateEventIDs.ektIOServicePrintFatalError || stateMask == (int)EKCFlowControllerStateEventIDs.ektTestPatternError)
            {
                entry.ErrorCode = (uint)m_us.GetStatus(request);
                entry.ErrorComponent = (uint)m_us.GetStatus(request);
            }

            m_logger.LogDebug("GM: makeQueueEntry " + request + " state=" + stateMask);
            // Hashtable.Add throws on an existing key, so an older entry is removed first and a
            // reload replaces it.
            if (m_jobs.Contains(request))
                m_jobs.Remove(request);
            m_jobs.Add(request, entry);
        }

        public void addRequest(string request)
        {
            // fetch this order from GUS and dump it into the local data structures
            try
            {
                // A failure reading the status ends the whole add, and the error is only logged.
                int stateMask = (int)m_us.GetStatus(request);
                // some sanity checks
                if (!m_jobsInCreationOrder.Contains(request))
                {
                    m_jobsInCreationOrder.Add(request);
                    makeUploadQueueEntry(request, stateMask);
                }
                else
                {
                    EkcRequestUploadScheduleType st = 0;
                    object o = null;
                    // first of all update the schedule type
                    OmUploadQueueEntry entry = getUploadQueueEntry(request);
                    {
                        // schedule typed stuffs
                        if (entry != null)
                        {
                            m_us.GetRequestUploadSchedule(request, ref st, ref o);
                            entry.RequestType = (int)st;
                            if (st == EkcRequestUploadScheduleType.ektByReleaseDate)
                            {
                                entry.ReleaseDate = (System.DateTime)o;
                            }
                        }
                    }
                }

                m_logger.LogDebug("GM: add request " + request + " state=" + stateMask);
                // Finished, canceled or failed requests are dropped at once. For example, a
                // request whose status is already ektIOServicePrintCompleted is appended and then
                // removed within this same call.
                switch (stateMask)
                {
                    case (int)EKCFlowControllerStateEventIDs.ektIOServicePrintCanceled:
                    case (int)EKCFlowControllerStateEventIDs.ektIOServicePrintCompleted:
                    case (int)EKCFlowControllerStateEventIDs.ektIOServicePrintFatalError:
                    case (int)EKCFlowControllerStateEventIDs.ektTestPatternCompleted:
                    case (int)EKCFlowControllerStateEventIDs.ektTestPatternCancelled:
                    case (int)EKCFlowControllerStateEventIDs.ektTestPatternError:
                        removeJob(request);
                        break;
                }
            }
            catch (System.Exception e)
            {
                m_logger.LogErr("Exception while Adding Request: " + request + ". " + e.ToString());
            }
        }

        /// <summary>
        /// Does nothing for unknown ids. For known ids it refreshes the schedule type, the release
        /// date and the State from the service.
        /// </summary>
        private void updateSchedType(string request)
        {
            OmUploadQueueEntry entry = getUploadQueueEntry(request);
            if (entry == null)
                return;

            // this just deals with fetching the schedule info, and setting it in the corresponding
            // UploadQueueEntry
            EkcRequestUploadScheduleType st = 0;
            object o = null;

            try
            {
                m_us.GetRequestUploadSchedule(request, ref st, ref o);
                entry.RequestType = (int)st;
                if (st == EkcRequestUploadScheduleType.ektByReleaseDate)
                {
                    entry.ReleaseDate = (DateTime)o;
                }
                entry.State = (int)m_us.GetStatus(request);
                // Error fields are cleared unless the new state is one of the two error states, so
                // a job that recovered no longer shows an old code.
                if (entry.State != (int)EKCFlowControllerStateEventIDs.ektIOServicePrintFatalError && entry.State!=(int)EKCFlowControllerStateEventIDs.ektTestPatternError)
                {
                    entry.ErrorCode = 0;
                    entry.ErrorComponent = 0;
                }
                m_logger.LogInfo("UpdateSchedType: ScheduleType=" + entry.RequestType + " State=" + entry.State);
            }
            catch (System.Exception e)
            {
                m_logger.LogErr("GM: problem updating entry status. " + e.ToString() );
            }
            // This debug line is written even when the refresh above failed.
            m_logger.LogDebug("GM: schedule Changed");
        }

        private ArrayList getOrderedJobList()
        {
            ArrayList customOrder = new ArrayList();
            try
            {
                ArrayList creationorder = m_jobsInCreationOrder;
                for (int i = 0; i < creationorder.Count; i++)
                {

                    // An id with no stored entry yields null, and reading its State throws into
                    // the catch below. The list built up to that point is then returned.
                    OmUploadQueueEntry currentQueueEntry = (OmUploadQueueEntry)(m_jobs[(string)creationorder[i]]);

                    // Keeps only jobs still active: completed, canceled, failed and cancelling
                    // jobs are left out, but their ids stay in m_jobsInCreationOrder.
                    if (currentQueueEntry.State != (int)EKCFlowControllerStateEventIDs.ektIOServicePrintCompleted &&
                          currentQueueEntry.State != (int)EKCFlowControllerStateEventIDs.ektIOServicePrintCanceled &&
                          currentQueueEntry.State != (int)EKCFlowControllerStateEventIDs.ektIOServicePrintFailed &&
                          currentQueueEntry.State != (int)EkcUploadState.ektCancelling)
                    {
                        customOrder.Add((string)creationorder[i]);
                    }
                }
            }
            catch (System.Exception e)
            {
                m_logger.LogErr("GM: getOrderedJobList: exception." + e.ToString());
            }
            return customOrder;
        }

        /// <summary>
        /// Checks if offline processing is enabled.
        /// </summary>
        /// <returns>True when offline processing is enabled or False otherwise.</returns>
        private static bool isOfflineEnabled()
        {
            if (LabsOfflineSettings.Instance.Enabled == LabsOfflineSettings.ENABLED)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Checks if the offline mode is set to auto or manual.
        /// </summary>
        /// <returns>True when mode is auto or False when manual.</returns>
        private static bool isOfflineModeAuto()
        {
            // Any mode other than MANUAL_MODE counts as auto.
            if (LabsOfflineSettings.Instance.Mode == LabsOfflineSettings.MANUAL_MODE)
            {
                return false;
            }
            else
            {
                return true;
            }
        }


        private bool ProcessList(OperationsEnum op, object objOrderIdxs)
        {
            ArrayList orderIdxs;

            try
            {
                // An argument that is not an ArrayList throws InvalidCastException here, and the
                // outer catch returns false.
                orderIdxs = (ArrayList)objOrderIdxs;

                if (orderIdxs == null || orderIdxs.Count == 0)
                {
                    return true;
                }

                // removeJob takes the same lock, so a removal cannot shift the positions while
                // this loop runs. addRequest only appends, which leaves existing positions
                // unchanged.
                lock (m_jobsInCreationOrder)
                {
                    for (int i = 0; i < orderIdxs.Count; i++)
                    {
                        // Out-of-range indexes are skipped silently. For example, with three
                        // stored ids and indexes [0, 5], only the first id is acted on.
                        if ((int)orderIdxs[i] >= 0 && (int)orderIdxs[i] < m_jobsInCreationOrder.Count)
                        {
                            string jobID = (string)m_jobsInCreationOrder[(int)orderIdxs[i]];

                            // The status is read only for the log. An exception here is outside
                            // the inner try, so it ends the whole batch and returns false.
                            int iState = (int)m_us.GetStatus(jobID);
                            m_logger.LogInfo("ProcessList: JobID=" + jobID + " State=" + iState);

                            // A failing service call for one job is logged, and the loop continues
                            // with the next index.
                            try
                            {
                                switch (op)
                                {
                                    case OperationsEnum.OpDelete:
                                        m_us.CancelRequest(jobID);
                                        break;
                                    
                                    case OperationsEnum.OpHold:
                                        m_us.SetRequestUploadSchedule(jobID, EkcRequestUploadScheduleType.ektOnHold, null);
                                        break;
                                    
                                    case OperationsEnum.OpRelease:
                                        m_us.SetRequestUploadSchedule(jobID, EkcRequestUploadScheduleType.ektImmediate, null);
                                        break;
                                    
                                    case OperationsEnum.OpTimedRelease:
                                        // Get the system's current date
                                        DateTime releaseDate = createNewDateString();

                                        m_us.SetRequestUploadSchedule(jobID,
                                            EkcRequestUploadScheduleType.ektByReleaseDate, releaseDate);
                                        break;
                                }
                            }
                            catch (System.Exception e)
                            {
                                m_logger.LogErr("ProcessList FAILED: {0}", e.ToString());
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                m_logger.LogErr("ProcessList FAILED: {0}", e.ToString());
                return false;
            }
            return true;
        }

        // ------------------------------------------------------------------
        public void DeleteOrders(ArrayList orderIdxs)
        {
            // An empty or null selection returns at once without queuing work. The result of
            // ProcessList is not reported to the caller.
            if (orderIdxs == null || orderIdxs.Count == 0)
            {
                return;
            }

            // The pool receives a copy, so the caller may change its list after this returns. If
            // queuing reports failure, the work runs on the calling thread with the original list.
            if (!ThreadPool.QueueUserWorkItem(DeleteOrders2, orderIdxs.Clone()))
            {
                m_logger.LogWarn("ThreadPool.QueueUserWorkItem failed. Using main thread instead ...");
                DeleteOrders2(orderIdxs);
            }
        }
        /// <summary>
        /// Callback form used by the thread pool. ProcessList casts the object back to an ArrayList
        /// of int indexes.
        /// </summary>
        public void DeleteOrders2(object objOrderIdxs)
        {
            m_logger.LogInfo("DeleteOrders2");
            ProcessList(OperationsEnum.OpDelete, objOrderIdxs);
        }

        // ------------------------------------------------------------------
        public void ReleaseOrders(ArrayList orderIdxs)
        {
            if (orderIdxs == null || orderIdxs.Count == 0)
            {
                return;
            }

            // Same queuing rules as DeleteOrders: a copy goes to the pool, with a synchronous
            // fallback on the original list.
            if (!ThreadPool.QueueUserWorkItem(ReleaseOrders2, orderIdxs.Clone()))
            {
                m_logger.LogWarn("ThreadPool.QueueUserWorkItem failed. Using main thread instead ...");
                ReleaseOrders2(orderIdxs);
            }
        }
        /// <summary>
        /// Sets each selected job's schedule to immediate through ProcessList.
        /// </summary>
        public void ReleaseOrders2(object objOrderIdxs)
        {
            m_logger.LogInfo("ReleaseOrders2");
            ProcessList(OperationsEnum.OpRelease, objOrderIdxs);
        }

        // ------------------------------------------------------------------
        public void TimedReleaseOrders(ArrayList orderIdxs)
        {
            if (orderIdxs == null || orderIdxs.Count == 0)
            {
                return;
            }

            // Same queuing rules as DeleteOrders, with the release time computed later on the
            // worker thread.
            if (!ThreadPool.QueueUserWorkItem(TimedReleaseOrders2, orderIdxs.Clone()))
            {
                m_logger.LogWarn("ThreadPool.QueueUserWorkItem failed. Using main thread instead ...");
                TimedReleaseOrders2(orderIdxs);
            }
        }
        /// <summary>
        /// Schedules each selected job by release date through ProcessList.
        /// </summary>
        public void TimedReleaseOrders2(object objOrderIdxs)
        {
            m_logger.LogInfo("TimedReleaseOrders2");
            ProcessList(OperationsEnum.OpTimedRelease, objOrderIdxs);
        }

        // ------------------------------------------------------------------
        public void HoldOrders(ArrayList orderIdxs)
        {
            if (orderIdxs == null || orderIdxs.Count == 0)
            {
                return;
            }

            // Same queuing rules as DeleteOrders.
            if (!ThreadPool.QueueUserWorkItem(HoldOrders2, orderIdxs.Clone()))
            {
                m_logger.LogWarn("ThreadPool.QueueUserWorkItem failed. Using main thread instead ...");
                HoldOrders2(orderIdxs);
            }
        }
        /// <summary>
        /// Puts each selected job on hold through ProcessList.
        /// </summary>
        public void HoldOrders2(object objOrderIdxs)
        {
            m_logger.LogInfo("HoldOrders2");
            ProcessList(OperationsEnum.OpHold, objOrderIdxs);
        }

        /// <summary>
        /// Removes the id from both collections under the list lock. An unknown id leaves them
        /// unchanged.
        /// </summary>
        private void removeJob(string jobid)
        {
            lock (m_jobsInCreationOrder)
            {
                if (m_jobsInCreationOrder.Contains(jobid))
                    m_jobsInCreationOrder.Remove(jobid);

                OmUploadQueueEntry entry = getUploadQueueEntry(jobid);
                if (entry != null)
                {
                    m_jobs.Remove(jobid);
                }
            }
        }

        /// <summary>
        /// Builds today's date at LabOptionReleaseHours and LabOptionReleaseMinutes with zero
        /// seconds.
        /// </summary>
        private DateTime createNewDateString()
        {
            // Get the system's current date
            DateTime releaseDate;
            DateTime date = DateTime.Now;
            releaseDate = new DateTime(date.Year, DateTime.Now.Month,
                DateTime.Now.Day, LabSettings.Instance.LabOptionReleaseHours,
                LabSettings.Instance.LabOptionReleaseMinutes, 0);

            // Only hours are compared. With a release time of 18:30, a call at 17:59 gives today
            // 18:30, while a call at 18:10 gives tomorrow 18:30.
            if (DateTime.Now.Hour >= releaseDate.Hour)
            {
                releaseDate = releaseDate.AddDays(1);
            }
            return releaseDate;
        }

        /// <summary>
        /// Logs each stored entry in Hashtable order, not in creation order, and stops at the first
        /// key that is not a string or value that is not an entry.
        /// </summary>
        private void dumpQueue()
        {
            string jobID = null;
            OmUploadQueueEntry entry = null;
            
            foreach( object key in m_jobs.Keys )
            {
                jobID = key as string;
                if (jobID == null) return;

                entry = m_jobs[jobID] as OmUploadQueueEntry;
                if (entry == null) return;

                // The State value is used directly as the lookup into UQEntryStates.
                m_logger.LogInfo("GM: dumpQueue: product " + jobID + " state=" + (int)entry.State + " (" + OmUploadQueueEntry.UQEntryStates[entry.State] + ")");
                switch (entry.State)
                {
                    case (int)EKCFlowControllerStateEventIDs.ektIOServicePrintFatalError:
                    case (int)EKCFlowControllerStateEventIDs.ektTestPatternError:
                        m_logger.LogInfo("--- error component " + entry.ErrorComponent + " code " + entry.ErrorCode);
                        break;
                }
            }
        }

        private void LoadQueue()
        {
            // Only the ordered list is cleared. Entries in m_jobs are replaced key by key as
            // makeUploadQueueEntry runs.
            m_jobsInCreationOrder.Clear();
            object oAry;
            string jobid;
            object o= null;
            // NULL FILTER
            try
            {
                // fetch the jobs in the queue with NULL filter
                oAry = m_us.GetRequests(EkcRequestFilter.ektRequestsByQueuedState, o);
                if (oAry != null)
                {
                    // request is the job id
                    foreach (string request1 in (string[])oAry)
                    {
                        jobid = request1;
                        m_logger.LogDebug("GM: reloadQueue: loading request " + jobid);
                        // add it into the list
                        m_jobsInCreationOrder.Add(jobid);
                    }
                }
            }
            catch (System.Exception e)
            {
                m_logger.LogErr("Exception while getting the orders that are queue with Null filter.  " + e.ToString());
            }

            // QUEUED
            try
            {
                // The upload state used as the filter is also stored as the entry's State, instead
                // of a value read with GetStatus. Each query has its own try, so one failing query
                // does not stop the others.
                o = EkcUploadState.ektQueued;
                // fetch the jobs in the queue
                oAry = m_us.GetRequests(EkcRequestFilter.ektRequestsByState, o);
                if (oAry != null)
                {
                    // request is the job id
                    foreach (string request1 in (string[])oAry)
                    {
                        jobid = request1;
                        m_logger.LogDebug("GM: reloadQueue: loading queued request " + jobid);
                        // make the uploadqueue entry
                        makeUploadQueueEntry(jobid, (int)EkcUploadState.ektQueued);
                    }
                }
            }
            catch (Exception e)
            {
                m_logger.LogErr("Exception while getting the orders that are queued.  " + e.ToString());
            }

            // UPLOADING
            try
            {
                // Jobs currently uploading get entries whose State is ektUploading.
                o = EkcUploadState.ektUploading;
                // fetch the jobs in the queue
                oAry = m_us.GetRequests(EkcRequestFilter.ektRequestsByState, o);
                if (oAry != null)
                {

                    // request is the job id
                    foreach (string request1 in (string[])oAry)
                    {
                        jobid = request1;
                        m_logger.LogDebug("GM: reloadQueue: loading uploading request " + jobid);
                        // make the uploadqueue entry
                        makeUploadQueueEntry(jobid, (int)EkcUploadState.ektUploading);
                    }
                }
            }
            catch (Exception e)
            {
                m_logger.LogErr("Exception while getting the orders that are Uploading.  " + e.ToString());
            }

            // CANCELLING
            try
            {
                // Cancelling jobs are loaded too, but getOrderedJobList filters them out of its
                // result.
                o = EkcUploadState.ektCancelling;
                oAry = m_us.GetRequests(EkcRequestFilter.ektRequestsByState, o);
                if (oAry != null)
                {
                    // request is the job id
                    foreach (string request1 in (string[])oAry)
                    {
                        jobid = request1;
                        m_logger.LogDebug("GM: reloadQueue: loading cancelled request " + jobid);
                        // make the uploadqueue entry
                        makeUploadQueueEntry(jobid, (int)EkcUploadState.ektCancelling);
                    }
                }
            }
            catch (Exception e)
            {
                m_logger.LogErr("Exception while getting the orders that are cancelling.  " + e.ToString());
            }

            // FAILED
            try
            {
                // Failed jobs get entries whose State is ektFailed.
                o = EkcUploadState.ektFailed;
                // fetch the jobs in the queue
                oAry = m_us.GetRequests(EkcRequestFilter.ektRequestsByState, o);
                if (oAry != null)
                {

                    // request is the job id
                    foreach (string request1 in (string[])oAry)
                    {
                        jobid = request1;
                        m_logger.LogDebug("GM: reloadQueue: loading failed request " + jobid);
                        // make the uploadqueue entry
                        makeUploadQueueEntry(jobid, (int)EkcUploadState.ektFailed);
                    }
                }
            }
            catch (Exception e)
            {
                m_logger.LogErr("Exception while getting the orders that have failed.  " + e.ToString());
            }

            // make sure that this had failsafe
            for (int i = 0; i < m_jobsInCreationOrder.Count; i++)
            {
                // Ids without an entry are pruned. i-- re-checks the position that the next id
                // slid into. For example, with [A, B, C] and no entry for B, B is removed at i =
                // 1, C moves to 1, i drops to 0 and then returns to 1 to check C.
                if (!m_jobs.ContainsKey(m_jobsInCreationOrder[i]))
                {
                    m_jobsInCreationOrder.RemoveAt(i);
                    i--;
                }
            }

        }

        /// <summary>
        /// Converts a 12-hour time inside the text to a 24-hour time. The text must contain "AM" or
        /// "PM" and a colon right after the hour. With neither marker, IndexOf gives -1 and
        /// Substring throws.
        /// </summary>
        private string removeAmPmFromDate(string relDate)
        {
            string newDate = "";

            int AmPmStarts = 0;

            if ((AmPmStarts = relDate.IndexOf("AM")) >= 0)
            {
                relDate = relDate.Substring(0, AmPmStarts);
                // The first colon in the text before the marker is taken as the end of the hour,
                // so any text before the time must contain no colon.
                AmPmStarts = relDate.IndexOf(":");
                string temp = null;
                int len = 2;

                // A space two characters before the colon means a one-digit hour, so one character
                // is replaced instead of two.
                if (relDate[AmPmStarts - 2] == ' ')
                {
                    temp = relDate.Substring(AmPmStarts - 1, 1);
                    len = 1;
                }
                else
                    temp = relDate.Substring(AmPmStarts - 2, 2);

                int temp1 = 0;
                if (temp.Length > 0)
                    temp1 = int.Parse(temp);

                // 12 AM becomes 0, and other AM hours are kept. In the PM branch, 12 stays and
                // every other hour gets 12 added.
                if (temp1 == 12)
                    temp1 = temp1 - 12;

                newDate = relDate.Substring(0, AmPmStarts - len) + temp1.ToString() + relDate.Substring(AmPmStarts);
            }
            else
            {
                AmPmStarts = relDate.IndexOf("PM");
                relDate = relDate.Substring(0, AmPmStarts);
                AmPmStarts = relDate.IndexOf(":");
                string temp = null;
                int len = 2;

                if (relDate[AmPmStarts - 2] == ' ')
                {
                    temp = relDate.Substring(AmPmStarts - 1, 1);
                    len = 1;
                }
                else
                    temp = relDate.Substring(AmPmStarts - 2, 2);

                int temp1 = 0;
                if (temp.Length > 0)
                    temp1 = int.Parse(temp);

                if (temp1 != 12)
                    temp1 = temp1 + 12;

                // For example, a suffix " 1:05 PM" is cut to " 1:05 ", the hour "1" becomes 13,
                // and the result ends " 13:05 " with the space before the marker kept.
                newDate = relDate.Substring(0, AmPmStarts - len) + temp1.ToString() + relDate.Substring(AmPmStarts);
            }
            return newDate;
        }

        private void destroy()
        {
            // Aborts the event thread and drops the service reference, so later service calls in
            // this instance would find m_us null.
            if (gusEventThread != null)
            {
                gusEventThread.Abort();
                gusEventThread = null;
            }

            m_us = null;
        }

        /// <summary>
        /// Creates Thread to log Order History on another thread to save time for printing up till it is done.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="status"></param>
        public void generateLogOrderHistory(string request, string status)
        {
            try
            {
                // Each call starts its own thread, which captures this request and status. Inside
                // the lock it copies them to the hand-off fields and logs, so the threads write
                // one line at a time, in no fixed order.
                Thread oOHLog = new Thread(() =>
                {
                    lock (m_orderHistoryLock)
                    {
                        OmOrderHistoryRequestID = request;
                        OmOrderHistoryStatus = status;
                        logOrderHistory();
                    }
                });
                oOHLog.Name = "OmOrderHistoryThread";
                // STA and background like the event thread, so a pending history write does not
                // keep the process alive.
                oOHLog.ApartmentState = ApartmentState.STA;
                oOHLog.IsBackground = true;
                oOHLog.Start();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Logs Order History on a seperate thread to save time.
        /// </summary>
        public void logOrderHistory()
        {
            // Reads the pair set by generateLogOrderHistory. It returns without logging when no
            // request is set or when the request has no entry left in m_jobs.
            ILogEvent uploadEvent = null;
            try
            {
                string request = null;
                string status = null;
                if (OmOrderHistoryRequestID == null)
                {
                    return;
                }

                request = OmOrderHistoryRequestID;
                status = OmOrderHistoryStatus;
                
                // Get entry for request.
                OmUploadQueueEntry entry = getUploadQueueEntry(request);
                if (entry == null)
                {
                    return;
                }
                uploadEvent = GlobalLogger.GetEventLogger("OmUploadMonitorOrderHistory", OHS_SEVERITY);

                // A Success status is written as Offline when offline processing is enabled and
                // the mode is manual.
                if ((status == OHS_SUCCESS) && (isOfflineEnabled() && !isOfflineModeAuto()))
                {
                    status = OHS_OFFLINE;
                }

                string sLogString;
                // The line holds the current time in short "g" format, then the output type, a
                // colon, and the order id, customer id, sheet count and status, separated by
                // spaces.
                sLogString = System.DateTime.Now.ToString("g", null) +
                    " " +
                    entry.OutputType + ": " +
                    entry.OrderID + " " +
                    entry.CustomerID + " " +
                    entry.NumberOfSheets + " " +
                    status;

                uploadEvent.LogEvent(OHS_SEVERITY, OHS_CATEGORY, sLogString);
                // The hand-off fields are cleared only on this path. An early return or an
                // exception leaves them set.
                OmOrderHistoryRequestID = null;
                OmOrderHistoryStatus = null;
                GlobalLogger.DisposeLogger("OmUploadMonitorOrderHistory", OHS_CATEGORY);
            }
            catch (System.Exception)
            {

            }
            finally
            {
                if (uploadEvent != null)
                {
                    GlobalLogger.DisposeLogger("OmUploadMonitorOrderHistory", OHS_CATEGORY);
                    uploadEvent = null;
                }
            }
        }

        #endregion

        #region HANDLERS
        private void handleErrorEvent(string productCookie, string description, uint helpContext, long severity)
        {
            m_logger.LogInfo("HandleErrorEvent: Received an error event from GusMonitorWorker." +
                " Description: " + description + "ErrorCode: " + helpContext);
            // The looked-up entry stays in m_queueEntryInError after this returns. Unknown cookies
            // end the handler here.
            m_queueEntryInError = getUploadQueueEntry(productCookie);
            if (m_queueEntryInError == null)
                return;
            // fatal error??
            if (severity == 1)
            {
                m_queueEntryInError.isFatal = true;
                generateLogOrderHistory(productCookie, OHS_ERROR_FATAL);
            }
            // The state becomes the fatal error state for every severity, not only for fatal
            // events.
            m_queueEntryInError.State = (int)EKCFlowControllerStateEventIDs.ektIOServicePrintFatalError;
            // The error fields are rewritten only when helpContext differs from the stored
            // ErrorComponent, so a repeated event with the same code leaves them unchanged.
            // ErrorComponent and ErrorCode both receive helpContext.
            if (helpContext != m_queueEntryInError.ErrorComponent) //the error came only once
            {
                m_queueEntryInError.ErrorComponent = helpContext;
                // don't let the queue entry go away
                if (m_queueEntryInError != null)
                {
                    m_queueEntryInError.ErrorCode = helpContext;
                    // this is printer's info of err code from Error event
                    m_queueEntryInError.ErrorSubComponent = description;
                }
            }
            m_logger.LogInfo("HandleErrorEvent: ");
        }

        /// <summary>
        ///  STA thread entry point
        /// </summary>
        public void OmGUSEventThread()
        {
            m_EventLogger = new LoggingHelper("OmGUSEventThread");
            m_EventLogger.LogInfo("Started");

            // The worker is created here so it lives in this thread's STA apartment. The loop then
            // only re-checks m_AbortThread each time pumpCOM is signalled.
            createObjects();

            while (!m_AbortThread)
            {
                pumpCOM.WaitOne();    // wait until some event fires to pump the COM
            }

            // Runs only after m_AbortThread is set and pumpCOM is signalled once more.
            releaseObjects();
        }
        #endregion
        #region GUSEventPumpingAndHandling
        // these handlers run on threads other than this main one, be sure not to
        // share critical data between the main and thread without some kind of critsec

        public void OutputServiceBegin2(string requestCookie)
        {
            //Local State OmUploadQueueEntry
            try
            {
                m_logger.LogInfo("OutputServiceBegin2: Starting " + requestCookie);
                OmUploadQueueEntry taskEntry = getUploadQueueEntry(requestCookie);
                // Events for cookies not stored locally are ignored.
                if (taskEntry == null)
                    return;
                // Error event sets error codes to none zero only never to 0. seems
                // event are called in non deterministic order
                if (taskEntry.ErrorCode != 0)
                {
                    // A nonzero ErrorCode left by an earlier error event makes the entry show
                    // ektTestPatternError instead of uploading.
                    taskEntry.State = (int)EKCFlowControllerStateEventIDs.ektTestPatternError;
                }
                else
                {
                    taskEntry.State = (int)EKCUploadOutputServicesWorkflowIDs.ektIOServiceUploading;
                }

                m_logger.LogInfo("OutputServiceBegin2: Requested added to Upload Collection");
            }
            catch (System.Exception e)
            {
                m_logger.LogWarn("GET: OutputServiceBegin2: Exception:{0}", e.ToString());
            }
        }

        public void OutputServiceProgress2(string requestCookie, int sPercent)
        {
            //Local State OmUploadQueueEntry
            try
            {
                m_logger.LogInfo("OutputServiceProgress2: Updating Progress for: " + requestCookie);
                OmUploadQueueEntry taskEntry = getUploadQueueEntry(requestCookie);
                if (taskEntry == null)
                    return;
                // The percentage is not stored. Each report marks the entry uploading and clears
                // any error values recorded earlier, such as those from handleErrorEvent.
                taskEntry.State = (int)EKCUploadOutputServicesWorkflowIDs.ektIOServiceUploading;
                // Reset these after restart
                taskEntry.ErrorCode = 0;
                taskEntry.ErrorComponent = 0;
                taskEntry.ErrorSubComponent = "";
                m_logger.LogInfo("OutputServiceProgress2: Progress Updated in Collection");
            }
            catch (System.Exception e)
            {
                m_logger.LogWarn("GET: OutputServiceProgress2: Exception:{0}", e.ToString());
            }
        }

        public void OutputServiceDone2(string requestCookie)
        {
            try
            {
                //Local State omUploadQueueEntry remove job from queue
                m_logger.LogInfo("OutputServiceDone2: Done Event Received for: " + requestCookie);
                OmUploadQueueEntry taskEntry = getUploadQueueEntry(requestCookie);
                if (taskEntry == null)
                    return;
                // A non-fatal job gets a Success history line, which may become Offline. The job
                // is then removed from both collections.
                if (taskEntry.isFatal == false)
                {
                    //Log success if the job was not fatal
                    generateLogOrderHistory(requestCookie, OHS_SUCCESS);
                }
                //Remove Job
                removeJob(requestCookie);
                m_logger.LogInfo("GET: Generated log and removed Job from collection.");
            }
            catch (System.Exception e)
            {
                m_logger.LogWarn("GET: OutputServiceDone2: Exception:{0}", e.ToString());
            }
        }

        public void OutputServiceEvent2(string /*BSTR*/ requestCookie, EKCOutputServiceEventType nEvent, object vEventData)
        {
            // Only logs. No local state changes for this event.
            m_logger.LogInfo("GET: ServiceEvent " + requestCookie + " " + nEvent);
        }

        public void GUSMonitorWorkerError2(string requestCookie, string outputType, string outputID, string systemID, string orderID, int njobID, int severity, string source, string description, string helpfile, uint helpContext)
        {
            m_logger.LogErr("GUSMonitorWorkerError2: Error Event Received for: " + requestCookie);           
            // An empty cookie skips all handling. The int severity is widened to long, and
            // handleErrorEvent treats only 1 as fatal.
            if (requestCookie.Length > 0)
            {
                m_logger.LogInfo("GUSMonitorWorkerError2: RequestCookie not Empty: Do Work");
                handleErrorEvent(requestCookie, description,helpContext, severity);
            }
            m_logger.LogInfo("GUSMonitorWorkerError2: Error Event Handled");
        }

        public void OutputServiceError2(string requestCookie, string outputType, string outputID, string systemID, string orderID, int njobID, object errorInfo, EKCOutputServiceSeverity severity)
        {
            //Local State OMUploadQueueEntry 
            m_logger.LogInfo("OutputServiceError2: Error Event Received for: " + requestCookie);
            EkcRequestUploadScheduleType st = 0;
            object o = null;
            // Only queries and logs the schedule and status, leaving local entries unchanged.
            // There is no try here, so a service exception propagates to the caller of this
            // handler.
            m_us.GetRequestUploadSchedule(requestCookie, ref st, ref o);
            int iStType = (int)st;
            int iState = (int)m_us.GetStatus(requestCookie);
            m_logger.LogInfo("UpdateSchedType: ScheduleType=" + iStType + " State=" + iState);
        }

        public void RequestAdded(string requestCookie, string outputType, int jobID)
        {
            //Local State Add Job To queue.
            try
            {
                m_logger.LogInfo("RequestAdded: RequestAdded Event for: " + requestCookie);
                // addRequest logs its own failures, so this catch sees only exceptions from the
                // logging calls.
                addRequest(requestCookie);
                m_logger.LogInfo("RequestAdded: Request Added");
            }
            catch (Exception)
            {
                m_logger.LogWarn("GET: RequestAdded: Error adding request");

            }
        }

        public void RequestRemoved(string requestCookie, string outputType, int jobID)
        {
            //Local State - Make sure job is.
            //also check if the job is supposed to be trashed and a log entry
            //should be generated for that order.

            //Removed a job and no log entry exist for it show generate log.
            try
            {
                m_logger.LogInfo("RequestRemoved: Request Removed Event for: " + requestCookie);
                OmUploadQueueEntry taskEntry = getUploadQueueEntry(requestCookie);
                if (taskEntry == null)
                    return;
                // A non-fatal job gets a Deleted history line before it is removed from both
                // collections.
                if (taskEntry.isFatal == false)
                {
                    generateLogOrderHistory(requestCookie, OHS_DELETED);
                }
                //Remove Job
                removeJob(requestCookie);
                m_logger.LogInfo("RequestRemoved: Job Removed from Upload Collection");
            }
            catch (Exception)
            {
                m_logger.LogWarn("RequestRemoved: Error removing request");
            }
           
        }

        public void PriorityChangedForRequest(string requestCookie, string outputType, int jobID)
        {
            // Only logs. Priority changes are not reflected locally.
            m_logger.LogInfo("GET: PriorityChanged " + requestCookie);
        }

        public void RequestCanceled(string requestCookie, string outputType, int jobID)
        {
            try
            {
                //Local State, Check and delete
                m_logger.LogInfo("RequestCanceled: Cancelled Event Received for: " + requestCookie);
                OmUploadQueueEntry taskEntry = getUploadQueueEntry(requestCookie);
                if (taskEntry == null)
                    return;
                if (taskEntry.isFatal == false)
                {
                    generateLogOrderHistory(requestCookie, OHS_DELETED);
                }
                // The entry object is set to canceled before it leaves the tables, so any
                // reference already handed out, such as m_queueEntryInError, sees that state.
                taskEntry.State = (int)EKCFlowControllerStateEventIDs.ektIOServicePrintCanceled;

                removeJob(requestCookie);

                m_logger.LogInfo("RequestCanceled: Cancel completed");
            }
            catch (Exception)
            {
                m_logger.LogWarn("RequestCanceled: Error cancelling request");
            }
            
        }

        public void RequestScheduleTypeChanged(string requestCookie, string outputType, int jobID)
        {
            //Local State - Update Queue entry
            try
            {
                m_logger.LogInfo("RequestScheduleChanged: Received a Changed Schedule Event for: " + requestCookie);
                // updateSchedType catches service failures itself and ignores unknown ids.
                updateSchedType(requestCookie);
                m_logger.LogInfo("RequestScheduleChanged: Scheduled Updated.");
            }
            catch (Exception)
            {
                m_logger.LogWarn("GET: RequestScheduleChanged: Error setting request schedule type");
            }
        }
        private void createObjects()
        {
            // the worker that tells this monitor of the upload service's requests (GUS), made on the STA event thread
            m_gusMonitorWorker = new EpxGusMonitorWorkerClass();
        }

        private void releaseObjects()
        {
            
        }
        
        #endregion
    }
}
