/*
 * Turns incoming calls on the _ICalbelorFlowControllerEvents interface into ordinary .NET delegate
 * calls. The sink keeps one public delegate field for each event method. Each method checks its
 * field and, when the field is set, calls it with the same arguments in the same order; otherwise
 * it returns without doing anything. Only code in the same assembly can construct the sink, since
 * the constructor is internal, and that code then assigns whichever delegates it wants raised. The
 * only other state is an integer cookie that starts at zero.
 */
namespace CyteRa
{

    /// <summary>
    /// FHidden hides the type in type library browsers, and ClassInterfaceType.None stops the
    /// runtime from generating a class interface, so COM callers reach the object only through the
    /// event interface it implements.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _ICalbelorFlowControllerEvents_SinkHelper : CyteRa._ICalbelorFlowControllerEvents
    {
        
        /// <summary>
        /// Each delegate field is public and starts null; a null field means the matching event is
        /// dropped, not queued. The field is read when the event arrives, so a handler assigned
        /// later catches only events that come after it.
        /// </summary>
        public CyteRa._ICalbelorFlowControllerEvents_OrderStartedEventHandler m_OrderStartedDelegate;
        
        public CyteRa._ICalbelorFlowControllerEvents_OrderCompletedEventHandler m_OrderCompletedDelegate;
        
        public CyteRa._ICalbelorFlowControllerEvents_OrderPausingEventHandler m_OrderPausingDelegate;
        
        public CyteRa._ICalbelorFlowControllerEvents_OrderPausedEventHandler m_OrderPausedDelegate;
        
        public CyteRa._ICalbelorFlowControllerEvents_OrderCancellingEventHandler m_OrderCancellingDelegate;
        
        public CyteRa._ICalbelorFlowControllerEvents_OrderCancelledEventHandler m_OrderCancelledDelegate;
        
        public CyteRa._ICalbelorFlowControllerEvents_OrderResumingEventHandler m_OrderResumingDelegate;
        
        public CyteRa._ICalbelorFlowControllerEvents_OrderResumedEventHandler m_OrderResumedDelegate;
        
        public CyteRa._ICalbelorFlowControllerEvents_TaskInfoEventHandler m_TaskInfoDelegate;
        
        public CyteRa._ICalbelorFlowControllerEvents_TaskCompleteEventHandler m_TaskCompleteDelegate;
        
        public CyteRa._ICalbelorFlowControllerEvents_TaskFailedEventHandler m_TaskFailedDelegate;
        
        public CyteRa._ICalbelorFlowControllerEvents_TaskStartedEventHandler m_TaskStartedDelegate;
        
        public CyteRa._ICalbelorFlowControllerEvents_RecipeUpdatedEventHandler m_RecipeUpdatedDelegate;
        
        public CyteRa._ICalbelorFlowControllerEvents_TaskQueuedEventHandler m_TaskQueuedDelegate;
        
        public CyteRa._ICalbelorFlowControllerEvents_OrderUpdatedEventHandler m_OrderUpdatedDelegate;
        
        /// <summary>
        /// Starts at zero from the constructor; nothing in this class reads or changes it, so its
        /// value is whatever the owning code stores here.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Passes the order id on unchanged; when no handler is assigned, the call finishes
        /// silently and no exception reaches the caller.
        /// </summary>
        public void OrderStarted(
                        int id)
        {
            if ((this.m_OrderStartedDelegate != null))
            {
                this.m_OrderStartedDelegate(id);
                return;
            }
        }

        public void OrderCompleted(
                        int id)
        {
            if ((this.m_OrderCompletedDelegate != null))
            {
                this.m_OrderCompletedDelegate(id);
                return;
            }
        }

        public void OrderPausing(
                        int id)
        {
            if ((this.m_OrderPausingDelegate != null))
            {
                this.m_OrderPausingDelegate(id);
                return;
            }
        }

        /// <summary>
        /// Unlike the other order events, paused and cancelled notifications carry a qualifier,
        /// which goes to the handler exactly as received.
        /// </summary>
        public void OrderPaused(
                        int id,
                        CyteRa.CalbelorFlowEventQualifier qualifier)
        {
            if ((this.m_OrderPausedDelegate != null))
            {
                this.m_OrderPausedDelegate(id, qualifier);
                return;
            }
        }

        public void OrderCancelling(
                        int id)
        {
            if ((this.m_OrderCancellingDelegate != null))
            {
                this.m_OrderCancellingDelegate(id);
                return;
            }
        }

        public void OrderCancelled(
                        int id,
                        CyteRa.CalbelorFlowEventQualifier qualifier)
        {
            if ((this.m_OrderCancelledDelegate != null))
            {
                this.m_OrderCancelledDelegate(id, qualifier);
                return;
            }
        }

        public void OrderResuming(
                        int id)
        {
            if ((this.m_OrderResumingDelegate != null))
            {
                this.m_OrderResumingDelegate(id);
                return;
            }
        }

        public void OrderResumed(
                        int id)
        {
            if ((this.m_OrderResumedDelegate != null))
            {
                this.m_OrderResumedDelegate(id);
                return;
            }
        }

        /// <summary>
        /// The three strings reach the handler in the order received, and null strings pass through
        /// without checks; TaskComplete, TaskFailed, TaskStarted and TaskQueued follow the same
        /// pattern with two strings.
        /// </summary>
        public void TaskInfo(
                        int id,
                        string text1,
                        string text2,
                        string text3)
        {
            if ((this.m_TaskInfoDelegate != null))
            {
                this.m_TaskInfoDelegate(id, text1, text2, text3);
                return;
            }
        }

        public void TaskComplete(
                        int id,
                        string text1,
                        string text2)
        {
            if ((this.m_TaskCompleteDelegate != null))
            {
                this.m_TaskCompleteDelegate(id, text1, text2);
                return;
            }
        }

        public void TaskFailed(
                        int id,
                        string text1,
                        string text2)
        {
            if ((this.m_TaskFailedDelegate != null))
            {
                this.m_TaskFailedDelegate(id, text1, text2);
                return;
            }
        }

        public void TaskStarted(
                        int id,
                        string text1,
                        string text2)
        {
            if ((this.m_TaskStartedDelegate != null))
            {
                this.m_TaskStartedDelegate(id, text1, text2);
                return;
            }
        }

        public void RecipeUpdated(
                        int id)
        {
            if ((this.m_RecipeUpdatedDelegate != null))
            {
                this.m_RecipeUpdatedDelegate(id);
                return;
            }
        }

        public void TaskQueued(
                        int id,
                        string text1,
                        string text2)
        {
            if ((this.m_TaskQueuedDelegate != null))
            {
                this.m_TaskQueuedDelegate(id, text1, text2);
                return;
            }
        }

        /// <summary>
        /// Passes the CalbelorOrderUpdateEvent value through without looking at it, so any reading
        /// of the update happens in the handler.
        /// </summary>
        public void OrderUpdated(
                        int id,
                        CyteRa.CalbelorOrderUpdateEvent updateEvent)
        {
            if ((this.m_OrderUpdatedDelegate != null))
            {
                this.m_OrderUpdatedDelegate(id, updateEvent);
                return;
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly can create the sink; code elsewhere must be
        /// given an existing instance.
        /// </summary>
        internal _ICalbelorFlowControllerEvents_SinkHelper()
        {
            // Sets the cookie and every delegate to their defaults, so a new sink ignores every
            // event until a handler is assigned.
            this.m_dwCookie = 0;
            this.m_OrderStartedDelegate = null;
            this.m_OrderCompletedDelegate = null;
            this.m_OrderPausingDelegate = null;
            this.m_OrderPausedDelegate = null;
            this.m_OrderCancellingDelegate = null;
            this.m_OrderCancelledDelegate = null;
            this.m_OrderResumingDelegate = null;
            this.m_OrderResumedDelegate = null;
            this.m_TaskInfoDelegate = null;
            this.m_TaskCompleteDelegate = null;
            this.m_TaskFailedDelegate = null;
            this.m_TaskStartedDelegate = null;
            this.m_RecipeUpdatedDelegate = null;
            this.m_TaskQueuedDelegate = null;
            this.m_OrderUpdatedDelegate = null;
        }
    }
}
