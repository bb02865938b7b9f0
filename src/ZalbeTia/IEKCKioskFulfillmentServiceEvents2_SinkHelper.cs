/*
 * Receives fulfillment notifications through the IEKCKioskFulfillmentServiceEvents2 interface and
 * hands each one to a matching public delegate field. Each interface method checks its own field
 * and, if it holds a delegate, calls it with the arguments unchanged; otherwise the notification
 * is dropped without error. Callers set the fields after construction, and nothing in the class
 * links one field to another, so any subset of notifications can be handled.
 */
namespace ZalbeTia {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ClassInterfaceType.None keeps COM from getting a class interface for this type, so COM
    /// callers see it only through the interfaces it implements. FHidden marks the type as hidden
    /// in the type library.
    /// </summary>
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FHidden)]
    public sealed class IEKCKioskFulfillmentServiceEvents2_SinkHelper : IEKCKioskFulfillmentServiceEvents2 {
        /// <summary>
        /// Each delegate field pairs with the interface method of the same stem. A null field means
        /// that notification is ignored. Because the fields are public, any code holding the
        /// instance can replace or clear them at any time.
        /// </summary>
        public IEKCKioskFulfillmentServiceEvents2_PrepStartForRequestEventHandler m_PrepStartForRequestDelegate;
        
        public IEKCKioskFulfillmentServiceEvents2_PrepStartForProductEventHandler m_PrepStartForProductDelegate;
        
        /// <summary>
        /// Handlers assigned here get the raw short progress value, because PrepProgressForProduct
        /// does no range checking or scaling.
        /// </summary>
        public IEKCKioskFulfillmentServiceEvents2_PrepProgressForProductEventHandler m_PrepProgressForProductDelegate;
        
        public IEKCKioskFulfillmentServiceEvents2_PrepCompleteForRequestEventHandler m_PrepCompleteForRequestDelegate;
        
        public IEKCKioskFulfillmentServiceEvents2_PrepCompleteForProductEventHandler m_PrepCompleteForProductDelegate;
        
        public IEKCKioskFulfillmentServiceEvents2_OutputStartForRequestEventHandler m_OutputStartForRequestDelegate;
        
        public IEKCKioskFulfillmentServiceEvents2_OutputStartForProductEventHandler m_OutputStartForProductDelegate;
        
        public IEKCKioskFulfillmentServiceEvents2_OutputProgressForProductEventHandler m_OutputProgressForProductDelegate;
        
        public IEKCKioskFulfillmentServiceEvents2_OutputCompleteForRequestEventHandler m_OutputCompleteForRequestDelegate;
        
        public IEKCKioskFulfillmentServiceEvents2_OutputCompleteForProductEventHandler m_OutputCompleteForProductDelegate;
        
        /// <summary>
        /// Holds the handler for request-level errors. The product-level field below gets the same
        /// arguments plus a productId.
        /// </summary>
        public IEKCKioskFulfillmentServiceEvents2_ErrorForRequestEventHandler m_ErrorForRequestDelegate;
        
        public IEKCKioskFulfillmentServiceEvents2_ErrorForProductEventHandler m_ErrorForProductDelegate;
        
        /// <summary>
        /// The three event-code handlers get an IEKCOutputRenditionEventCodes value instead of a
        /// numeric progress value.
        /// </summary>
        public IEKCKioskFulfillmentServiceEvents2_PrepProgressEventForProductEventHandler m_PrepProgressEventForProductDelegate;
        
        public IEKCKioskFulfillmentServiceEvents2_OutputProgressEventForProductEventHandler m_OutputProgressEventForProductDelegate;
        
        public IEKCKioskFulfillmentServiceEvents2_OutputProgressDetailedEventForProductEventHandler m_OutputProgressDetailedEventForProductDelegate;
        
        /// <summary>
        /// An int that the constructor sets to zero. No method of this class reads it. Being
        /// public, it can be read or written from outside.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// The request and product start, complete and error methods below follow this pattern. If
        /// the field holds a multicast delegate, every target runs in order, and an exception
        /// thrown by a handler goes back to whoever called this method.
        /// </summary>
        public void PrepStartForRequest(string requestId) {
            if ((this.m_PrepStartForRequestDelegate != null)) {
                this.m_PrepStartForRequestDelegate(requestId);
                return;
            }
        }
        
        public void PrepStartForProduct(string requestId, string productId) {
            if ((this.m_PrepStartForProductDelegate != null)) {
                this.m_PrepStartForProductDelegate(requestId, productId);
                return;
            }
        }
        
        /// <summary>
        /// No delegate set means nothing happens. For example, a call with ("r1", "p1", 50) while
        /// the field is null simply returns. With a handler set, that handler receives exactly
        /// ("r1", "p1", 50).
        /// </summary>
        public void PrepProgressForProduct(string requestId, string productId, short progress) {
            if ((this.m_PrepProgressForProductDelegate != null)) {
                this.m_PrepProgressForProductDelegate(requestId, productId, progress);
                return;
            }
        }
        
        /// <summary>
        /// The gartelioFulfillmentCode value is passed to the handler as received, so interpreting
        /// it is left to the handler.
        /// </summary>
        public void PrepCompleteForRequest(string requestId, gartelioFulfillmentCode code) {
            if ((this.m_PrepCompleteForRequestDelegate != null)) {
                this.m_PrepCompleteForRequestDelegate(requestId, code);
                return;
            }
        }
        
        public void PrepCompleteForProduct(string requestId, string productId, gartelioFulfillmentCode code) {
            if ((this.m_PrepCompleteForProductDelegate != null)) {
                this.m_PrepCompleteForProductDelegate(requestId, productId, code);
                return;
            }
        }
        
        public void OutputStartForRequest(string requestId) {
            if ((this.m_OutputStartForRequestDelegate != null)) {
                this.m_OutputStartForRequestDelegate(requestId);
                return;
            }
        }
        
        public void OutputStartForProduct(string requestId, string productId) {
            if ((this.m_OutputStartForProductDelegate != null)) {
                this.m_OutputStartForProductDelegate(requestId, productId);
                return;
            }
        }
        
        public void OutputProgressForProduct(string requestId, string productId, short progress) {
            if ((this.m_OutputProgressForProductDelegate != null)) {
                this.m_OutputProgressForProductDelegate(requestId, productId, progress);
                return;
            }
        }
        
        public void OutputCompleteForRequest(string requestId, gartelioFulfillmentCode code) {
            if ((this.m_OutputCompleteForRequestDelegate != null)) {
                this.m_OutputCompleteForRequestDelegate(requestId, code);
                return;
            }
        }
        
        public void OutputCompleteForProduct(string requestId, string productId, gartelioFulfillmentCode code) {
            if ((this.m_OutputCompleteForProductDelegate != null)) {
                this.m_OutputCompleteForProductDelegate(requestId, productId, code);
                return;
            }
        }
        
        /// <summary>
        /// All seven values, including the optional-looking details and data, go to the handler in
        /// the same order they arrive. Nothing here filters by severity or errorCode.
        /// </summary>
        public void ErrorForRequest(string requestId, short severity, string source, int errorCode, string message, string details, int data) {
            if ((this.m_ErrorForRequestDelegate != null)) {
                this.m_ErrorForRequestDelegate(requestId, severity, source, errorCode, message, details, data);
                return;
            }
        }
        
        public void ErrorForProduct(string requestId, string productId, short severity, string source, int errorCode, string message, string details, int data) {
            if ((this.m_ErrorForProductDelegate != null)) {
                this.m_ErrorForProductDelegate(requestId, productId, severity, source, errorCode, message, details, data);
                return;
            }
        }
        
        public void PrepProgressEventForProduct(string requestId, string productId, IEKCOutputRenditionEventCodes eventCode) {
            if ((this.m_PrepProgressEventForProductDelegate != null)) {
                this.m_PrepProgressEventForProductDelegate(requestId, productId, eventCode);
                return;
            }
        }
        
        public void OutputProgressEventForProduct(string requestId, string productId, IEKCOutputRenditionEventCodes eventCode) {
            if ((this.m_OutputProgressEventForProductDelegate != null)) {
                this.m_OutputProgressEventForProductDelegate(requestId, productId, eventCode);
                return;
            }
        }
        
        /// <summary>
        /// value1 to value4 are forwarded without interpretation alongside progress, so their
        /// meaning has to be agreed between the sender and the handler.
        /// </summary>
        public void OutputProgressDetailedEventForProduct(string requestId, string productId, int value1, int value2, int value3, int value4, short progress) {
            if ((this.m_OutputProgressDetailedEventForProductDelegate != null)) {
                this.m_OutputProgressDetailedEventForProductDelegate(requestId, productId, value1, value2, value3, value4, progress);
                return;
            }
        }
        
        /// <summary>
        /// Being internal, the helper can only be created inside this assembly. The explicit
        /// assignments of zero and null repeat the CLR field defaults, so a new instance ignores
        /// every notification until handlers are assigned.
        /// </summary>
        internal IEKCKioskFulfillmentServiceEvents2_SinkHelper() {
            this.m_dwCookie = 0;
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
