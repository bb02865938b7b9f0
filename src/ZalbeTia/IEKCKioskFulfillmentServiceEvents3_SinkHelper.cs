/*
 * Receives callbacks for each event declared by the IEKCKioskFulfillmentServiceEvents3 interface
 * and forwards each one to a matching delegate field, doing nothing when that field is null. Other
 * code attaches handlers by assigning the public delegate fields and keeps an integer in
 * m_dwCookie, which this class itself only sets to zero. Control always flows one way: the event
 * source calls an interface method, the method checks its one delegate, and the delegate receives
 * the arguments unchanged and in the same order. The methods share no state other than their own
 * delegate fields, so the order of event calls does not matter here.
 */
namespace ZalbeTia {
    using System.Security.Permissions;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    /// <summary>
    /// FHidden marks the type as hidden in the type library, and ClassInterfaceType.None stops COM
    /// interop from generating a class interface, so COM callers reach the object only through the
    /// events interface it implements.
    /// </summary>
    [TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class IEKCKioskFulfillmentServiceEvents3_SinkHelper : IEKCKioskFulfillmentServiceEvents3 {
        
        /// <summary>
        /// Each public delegate field below pairs with exactly one event method of the same base
        /// name; assigning null detaches that event, and since these are delegates, several
        /// handlers can be combined into one field with Delegate.Combine or +=.
        /// </summary>
        public IEKCKioskFulfillmentServiceEvents3_RequestEndedEventHandler m_RequestEndedDelegate;

        public IEKCKioskFulfillmentServiceEvents3_RequestCanceledEventHandler m_RequestCanceledDelegate;

        public IEKCKioskFulfillmentServiceEvents3_ProductCanceledEventHandler m_ProductCanceledDelegate;

        public IEKCKioskFulfillmentServiceEvents3_PriorityChangedForRequestEventHandler m_PriorityChangedForRequestDelegate;

        public IEKCKioskFulfillmentServiceEvents3_PriorityChangedForProductEventHandler m_PriorityChangedForProductDelegate;

        public IEKCKioskFulfillmentServiceEvents3_RemovedRequestEventHandler m_RemovedRequestDelegate;

        public IEKCKioskFulfillmentServiceEvents3_RemovedProductEventHandler m_RemovedProductDelegate;

        public IEKCKioskFulfillmentServiceEvents3_PrepStartForRequestEventHandler m_PrepStartForRequestDelegate;

        public IEKCKioskFulfillmentServiceEvents3_PrepStartForProductEventHandler m_PrepStartForProductDelegate;

        public IEKCKioskFulfillmentServiceEvents3_PrepProgressForProductEventHandler m_PrepProgressForProductDelegate;

        public IEKCKioskFulfillmentServiceEvents3_PrepCompleteForRequestEventHandler m_PrepCompleteForRequestDelegate;

        public IEKCKioskFulfillmentServiceEvents3_PrepCompleteForProductEventHandler m_PrepCompleteForProductDelegate;

        public IEKCKioskFulfillmentServiceEvents3_OutputStartForRequestEventHandler m_OutputStartForRequestDelegate;

        public IEKCKioskFulfillmentServiceEvents3_OutputStartForProductEventHandler m_OutputStartForProductDelegate;

        public IEKCKioskFulfillmentServiceEvents3_OutputProgressForProductEventHandler m_OutputProgressForProductDelegate;

        public IEKCKioskFulfillmentServiceEvents3_OutputCompleteForRequestEventHandler m_OutputCompleteForRequestDelegate;

        public IEKCKioskFulfillmentServiceEvents3_OutputCompleteForProductEventHandler m_OutputCompleteForProductDelegate;

        public IEKCKioskFulfillmentServiceEvents3_ErrorForRequestEventHandler m_ErrorForRequestDelegate;

        public IEKCKioskFulfillmentServiceEvents3_ErrorForProductEventHandler m_ErrorForProductDelegate;

        public IEKCKioskFulfillmentServiceEvents3_PrepProgressEventForProductEventHandler m_PrepProgressEventForProductDelegate;

        public IEKCKioskFulfillmentServiceEvents3_OutputProgressEventForProductEventHandler m_OutputProgressEventForProductDelegate;

        public IEKCKioskFulfillmentServiceEvents3_OutputProgressDetailedEventForProductEventHandler m_OutputProgressDetailedEventForProductDelegate;

        /// <summary>
        /// Starts at zero in the constructor and is never read or changed by any method of this
        /// class, so any meaning it has comes from the code that stores into it.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Every event method follows this shape: if no handler is attached the event is dropped
        /// silently with no error returned, otherwise the handler runs on the caller's thread and
        /// any exception it throws propagates back to the caller of this method.
        /// </summary>
        public void RequestEnded(string a) {
            if ((this.m_RequestEndedDelegate != null)) {
                this.m_RequestEndedDelegate(a);
            }
        }
        
        public void RequestCanceled(string a) {
            if ((this.m_RequestCanceledDelegate != null)) {
                this.m_RequestCanceledDelegate(a);
            }
        }
        
        /// <summary>
        /// Two-argument events pass a before b to the delegate exactly as received, so a handler
        /// must keep the same parameter order as this method.
        /// </summary>
        public void ProductCanceled(string a, string b) {
            if ((this.m_ProductCanceledDelegate != null)) {
                this.m_ProductCanceledDelegate(a, b);
            }
        }
        
        public void PriorityChangedForRequest(string a) {
            if ((this.m_PriorityChangedForRequestDelegate != null)) {
                this.m_PriorityChangedForRequestDelegate(a);
            }
        }
        
        public void PriorityChangedForProduct(string a, string b) {
            if ((this.m_PriorityChangedForProductDelegate != null)) {
                this.m_PriorityChangedForProductDelegate(a, b);
            }
        }
        
        public void RemovedRequest(string a) {
            if ((this.m_RemovedRequestDelegate != null)) {
                this.m_RemovedRequestDelegate(a);
            }
        }
        
        public void RemovedProduct(string a, string b) {
            if ((this.m_RemovedProductDelegate != null)) {
                this.m_RemovedProductDelegate(a, b);
            }
        }
        
        public void PrepStartForRequest(string a) {
            if ((this.m_PrepStartForRequestDelegate != null)) {
                this.m_PrepStartForRequestDelegate(a);
            }
        }
        
        public void PrepStartForProduct(string a, string b) {
            if ((this.m_PrepStartForProductDelegate != null)) {
                this.m_PrepStartForProductDelegate(a, b);
            }
        }
        
        /// <summary>
        /// The short c is forwarded as is; no clamping or range check is done here, so a handler
        /// sees whatever value the event source sent, negative values included.
        /// </summary>
        public void PrepProgressForProduct(string a, string b, short c) {
            if ((this.m_PrepProgressForProductDelegate != null)) {
                this.m_PrepProgressForProductDelegate(a, b, c);
            }
        }
        
        /// <summary>
        /// The gartelioFulfillmentCode value is passed through without being tested, so an
        /// undefined enum value reaches the handler unchanged.
        /// </summary>
        public void PrepCompleteForRequest(string a, gartelioFulfillmentCode b) {
            if ((this.m_PrepCompleteForRequestDelegate != null)) {
                this.m_PrepCompleteForRequestDelegate(a, b);
            }
        }
        
        public void PrepCompleteForProduct(string a, string b, gartelioFulfillmentCode c) {
            if ((this.m_PrepCompleteForProductDelegate != null)) {
                this.m_PrepCompleteForProductDelegate(a, b, c);
            }
        }
        
        public void OutputStartForRequest(string a) {
            if ((this.m_OutputStartForRequestDelegate != null)) {
                this.m_OutputStartForRequestDelegate(a);
            }
        }
        
        public void OutputStartForProduct(string a, string b) {
            if ((this.m_OutputStartForProductDelegate != null)) {
                this.m_OutputStartForProductDelegate(a, b);
            }
        }
        
        public void OutputProgressForProduct(string a, string b, short c) {
            if ((this.m_OutputProgressForProductDelegate != null)) {
                this.m_OutputProgressForProductDelegate(a, b, c);
            }
        }
        
        public void OutputCompleteForRequest(string a, gartelioFulfillmentCode b) {
            if ((this.m_OutputCompleteForRequestDelegate != null)) {
                this.m_OutputCompleteForRequestDelegate(a, b);
            }
        }
        
        public void OutputCompleteForProduct(string a, string b, gartelioFulfillmentCode c) {
            if ((this.m_OutputCompleteForProductDelegate != null)) {
                this.m_OutputCompleteForProductDelegate(a, b, c);
            }
        }
        
        /// <summary>
        /// All seven arguments go to the delegate in declared order; strings may arrive null, and
        /// nothing here checks them before the call.
        /// </summary>
        public void ErrorForRequest(string a, short b, string c, int d, string e, string f, int g) {
            if ((this.m_ErrorForRequestDelegate != null)) {
                this.m_ErrorForRequestDelegate(a, b, c, d, e, f, g);
            }
        }
        
        /// <summary>
        /// Same as ErrorForRequest but with one extra leading string, so the delegate takes eight
        /// arguments and every later argument shifts by one position.
        /// </summary>
        public void ErrorForProduct(string a, string b, short c, string d, int e, string f, string g, int h) {
            if ((this.m_ErrorForProductDelegate != null)) {
                this.m_ErrorForProductDelegate(a, b, c, d, e, f, g, h);
            }
        }
        
        /// <summary>
        /// Unlike PrepProgressForProduct, which carries a short, this event carries an
        /// IEKCOutputRenditionEventCodes value; both can be handled separately because each has its
        /// own delegate field.
        /// </summary>
        public void PrepProgressEventForProduct(string a, string b, IEKCOutputRenditionEventCodes c) {
            if ((this.m_PrepProgressEventForProductDelegate != null)) {
                this.m_PrepProgressEventForProductDelegate(a, b, c);
            }
        }
        
        public void OutputProgressEventForProduct(string a, string b, IEKCOutputRenditionEventCodes c) {
            if ((this.m_OutputProgressEventForProductDelegate != null)) {
                this.m_OutputProgressEventForProductDelegate(a, b, c);
            }
        }
        
        /// <summary>
        /// Passes four ints and a trailing short straight to the delegate; for example, a call with
        /// c = 1, d = 2, e = 3, f = 4, g = 5 reaches the handler with those same five values in
        /// that order.
        /// </summary>
        public void OutputProgressDetailedEventForProduct(string a, string b, int c, int d, int e, int f, short g) {
            if ((this.m_OutputProgressDetailedEventForProductDelegate != null)) {
                this.m_OutputProgressDetailedEventForProductDelegate(a, b, c, d, e, f, g);
            }
        }
        
        /// <summary>
        /// Internal, so only code in this assembly can create the sink. It leaves every delegate
        /// null and the cookie at zero, which matches the field defaults, so a new sink ignores all
        /// events until handlers are assigned.
        /// </summary>
        internal IEKCKioskFulfillmentServiceEvents3_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_RequestEndedDelegate = null;
            this.m_RequestCanceledDelegate = null;
            this.m_ProductCanceledDelegate = null;
            this.m_PriorityChangedForRequestDelegate = null;
            this.m_PriorityChangedForProductDelegate = null;
            this.m_RemovedRequestDelegate = null;
            this.m_RemovedProductDelegate = null;
            this.m_PrepStartForRequestDelegate = null;
            this.m_PrepStartForProductDelegate = null;
            this.m_PrepProgressForProductDelegate = null;
            this.m_PrepCompleteForRequestDelegate = null;
            this.m_PrepCompleteForProductDelegate = null;
            this.m_OutputStartForRequestDelegate = null;
            this.m_OutputStartForProductDelegate = null;
            this.m_OutputProgressForProductDelegate = null;
            this.m_OutputCompleteForRequestDelegate = null;
            this.m_OutputCompleteForProductDelegate = null;
            this.m_ErrorForRequestDelegate = null;
            this.m_ErrorForProductDelegate = null;
            this.m_PrepProgressEventForProductDelegate = null;
            this.m_OutputProgressEventForProductDelegate = null;
            this.m_OutputProgressDetailedEventForProductDelegate = null;
        }
    }
}
