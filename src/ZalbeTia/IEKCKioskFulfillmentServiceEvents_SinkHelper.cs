/*
 * Receives calls through the IEKCKioskFulfillmentServiceEvents interface and relays each one to a
 * delegate held in a matching public field. The sealed class holds twelve delegate fields, one per
 * event method, plus an integer cookie, and the internal constructor sets them all to null or
 * zero, so code in this assembly must create the helper and assign the fields it cares about. Each
 * event method checks only its own field: when it is set, every argument passes through unchanged,
 * and otherwise the call is dropped silently. The events cover the prep and output stages at
 * request level and, with an added OrderLineID, at product level, plus errors at either level.
 */
namespace ZalbeTia
{
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// FHidden hides the type in type-library browsers, and ClassInterfaceType.None stops interop
    /// from generating a class interface, so COM callers reach the object only through the events
    /// interface it implements.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class IEKCKioskFulfillmentServiceEvents_SinkHelper : IEKCKioskFulfillmentServiceEvents
    {
        
        /// <summary>
        /// Set to zero by the constructor and never read or changed by any method here, so its
        /// meaning and value are left to the code that owns the helper.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Assigning a field replaces any earlier handler, and a combined multicast delegate runs
        /// all of its targets in order when the event fires.
        /// </summary>
        public IEKCKioskFulfillmentServiceEvents_PrepStartForRequestEventHandler m_PrepStartForRequestDelegate;
        
        public IEKCKioskFulfillmentServiceEvents_PrepStartForProductEventHandler m_PrepStartForProductDelegate;
        
        public IEKCKioskFulfillmentServiceEvents_PrepProgressForProductEventHandler m_PrepProgressForProductDelegate;
        
        public IEKCKioskFulfillmentServiceEvents_PrepCompleteForRequestEventHandler m_PrepCompleteForRequestDelegate;
        
        public IEKCKioskFulfillmentServiceEvents_PrepCompleteForProductEventHandler m_PrepCompleteForProductDelegate;
        
        public IEKCKioskFulfillmentServiceEvents_OutputStartForRequestEventHandler m_OutputStartForRequestDelegate;
        
        public IEKCKioskFulfillmentServiceEvents_OutputStartForProductEventHandler m_OutputStartForProductDelegate;
        
        public IEKCKioskFulfillmentServiceEvents_OutputProgressForProductEventHandler m_OutputProgressForProductDelegate;
        
        public IEKCKioskFulfillmentServiceEvents_OutputCompleteForRequestEventHandler m_OutputCompleteForRequestDelegate;
        
        public IEKCKioskFulfillmentServiceEvents_OutputCompleteForProductEventHandler m_OutputCompleteForProductDelegate;
        
        public IEKCKioskFulfillmentServiceEvents_ErrorForRequestEventHandler m_ErrorForRequestDelegate;
        
        public IEKCKioskFulfillmentServiceEvents_ErrorForProductEventHandler m_ErrorForProductDelegate;
        
        /// <summary>
        /// The explicit nulls mean that every event is ignored until its field is assigned.
        /// </summary>
        internal IEKCKioskFulfillmentServiceEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_PrepStartForRequestDelegate = null;
            m_PrepStartForProductDelegate = null;
            m_PrepProgressForProductDelegate = null;
            m_PrepCompleteForRequestDelegate = null;
            m_PrepCompleteForProductDelegate = null;
            m_OutputStartForRequestDelegate = null;
            m_OutputStartForProductDelegate = null;
            m_OutputProgressForProductDelegate = null;
            m_OutputCompleteForRequestDelegate = null;
            m_OutputCompleteForProductDelegate = null;
            m_ErrorForRequestDelegate = null;
            m_ErrorForProductDelegate = null;
        }
        
        /// <summary>
        /// With no handler the event is swallowed and the caller gets no sign that nobody listened;
        /// an exception thrown by a handler propagates back to the caller of this method.
        /// </summary>
        public void PrepStartForRequest(string CorrelationID)
        {
            if ((this.m_PrepStartForRequestDelegate != null))
            {
                this.m_PrepStartForRequestDelegate(CorrelationID);
                return;
            }
            return;
        }
        
        public void PrepStartForProduct(string CorrelationID, string OrderLineID)
        {
            if ((this.m_PrepStartForProductDelegate != null))
            {
                this.m_PrepStartForProductDelegate(CorrelationID, OrderLineID);
                return;
            }
            return;
        }
        
        /// <summary>
        /// Progress is a short passed along as is; nothing here checks its range, so clamping or
        /// scaling is up to the handler.
        /// </summary>
        public void PrepProgressForProduct(string CorrelationID, string OrderLineID, short Progress)
        {
            if ((this.m_PrepProgressForProductDelegate != null))
            {
                this.m_PrepProgressForProductDelegate(CorrelationID, OrderLineID, Progress);
                return;
            }
            return;
        }
        
        /// <summary>
        /// The fulfillment code reaches the handler without being inspected, so success and failure
        /// alike are reported through this one call.
        /// </summary>
        public void PrepCompleteForRequest(string CorrelationID, gartelioFulfillmentCode Code)
        {
            if ((this.m_PrepCompleteForRequestDelegate != null))
            {
                this.m_PrepCompleteForRequestDelegate(CorrelationID, Code);
                return;
            }
            return;
        }
        
        public void PrepCompleteForProduct(string CorrelationID, string OrderLineID, gartelioFulfillmentCode Code)
        {
            if ((this.m_PrepCompleteForProductDelegate != null))
            {
                this.m_PrepCompleteForProductDelegate(CorrelationID, OrderLineID, Code);
                return;
            }
            return;
        }
        
        public void OutputStartForRequest(string CorrelationID)
        {
            if ((this.m_OutputStartForRequestDelegate != null))
            {
                this.m_OutputStartForRequestDelegate(CorrelationID);
                return;
            }
            return;
        }
        
        public void OutputStartForProduct(string CorrelationID, string OrderLineID)
        {
            if ((this.m_OutputStartForProductDelegate != null))
            {
                this.m_OutputStartForProductDelegate(CorrelationID, OrderLineID);
                return;
            }
            return;
        }
        
        /// <summary>
        /// Mirrors PrepProgressForProduct for the output stage, with the same unchecked Progress
        /// value.
        /// </summary>
        public void OutputProgressForProduct(string CorrelationID, string OrderLineID, short Progress)
        {
            if ((this.m_OutputProgressForProductDelegate != null))
            {
                this.m_OutputProgressForProductDelegate(CorrelationID, OrderLineID, Progress);
                return;
            }
            return;
        }
        
        public void OutputCompleteForRequest(string CorrelationID, gartelioFulfillmentCode Code)
        {
            if ((this.m_OutputCompleteForRequestDelegate != null))
            {
                this.m_OutputCompleteForRequestDelegate(CorrelationID, Code);
                return;
            }
            return;
        }
        
        /// <summary>
        /// As with the prep version, the handler alone decides what each gartelioFulfillmentCode
        /// means for the order line.
        /// </summary>
        public void OutputCompleteForProduct(string CorrelationID, string OrderLineID, gartelioFulfillmentCode Code)
        {
            if ((this.m_OutputCompleteForProductDelegate != null))
            {
                this.m_OutputCompleteForProductDelegate(CorrelationID, OrderLineID, Code);
                return;
            }
            return;
        }
        
        /// <summary>
        /// The arguments go to the delegate in the same positions they arrive in; several share a
        /// type (four strings, two ints), so a reordered delegate signature would still compile but
        /// would hand values to the wrong parameters.
        /// </summary>
        public void ErrorForRequest(string CorrelationID, short Stage, string Category, int ErrNumber, string ErrSource, string ErrDesc, int ErrHelpContext)
        {
            if ((this.m_ErrorForRequestDelegate != null))
            {
                this.m_ErrorForRequestDelegate(CorrelationID, Stage, Category, ErrNumber, ErrSource, ErrDesc, ErrHelpContext);
                return;
            }
            return;
        }
        
        /// <summary>
        /// Same forwarding as ErrorForRequest, with OrderLineID inserted after CorrelationID so
        /// that the handler can tie the error to one product.
        /// </summary>
        public void ErrorForProduct(string CorrelationID, string OrderLineID, short Stage, string Category, int ErrNumber, string ErrSource, string ErrDesc, int ErrHelpContext)
        {
            if ((this.m_ErrorForProductDelegate != null))
            {
                this.m_ErrorForProductDelegate(CorrelationID, OrderLineID, Stage, Category, ErrNumber, ErrSource, ErrDesc, ErrHelpContext);
                return;
            }
            return;
        }
    }
}
