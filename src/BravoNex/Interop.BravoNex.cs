/*
 * Two sealed sink classes receive event calls through the interfaces they implement, one class per
 * event set, and pass each call straight on to a matching public delegate field. When an interface
 * method is called, it reads its delegate field and, if that field holds a handler, invokes it
 * with the same arguments. If the field is null, the event is dropped and the method returns
 * without effect. Both classes start with every delegate null and m_dwCookie at zero, and their
 * constructors are internal, so only code in this assembly creates them and stores handlers in
 * their fields. The manager sink also forwards StartupComplete, which takes no arguments.
 */
namespace BravoNex {
    /// <summary>
    /// Hidden Class
    /// </summary>
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _IEKCRetailCribGuardianEvents_SinkHelper : _IEKCRetailCribGuardianEvents {
        
        /// <summary>
        /// This is a public field, so assigning a handler replaces any handler already stored,
        /// while Delegate.Combine keeps both, and a multicast delegate runs its handlers in the
        /// order they were added.
        /// </summary>
        public _IEKCRetailCribGuardianEvents_CribServiceBeginEventHandler m_CribServiceBeginDelegate;
        
        public _IEKCRetailCribGuardianEvents_CribServiceProgressEventHandler m_CribServiceProgressDelegate;
        
        public _IEKCRetailCribGuardianEvents_CribServiceDoneEventHandler m_CribServiceDoneDelegate;
        
        public _IEKCRetailCribGuardianEvents_CribServiceErrorEventHandler m_CribServiceErrorDelegate;
        
        public _IEKCRetailCribGuardianEvents_RequestAddedEventHandler m_RequestAddedDelegate;
        
        public _IEKCRetailCribGuardianEvents_RequestDeletedEventHandler m_RequestDeletedDelegate;
        
        public _IEKCRetailCribGuardianEvents_RequestAbortedEventHandler m_RequestAbortedDelegate;
        
        public _IEKCRetailCribGuardianEvents_CribServiceStateChangeEventHandler m_CribServiceStateChangeDelegate;
        
        public int m_dwCookie;
        
        /// <summary>
        /// Forwards the id unchanged. A handler's exception is not caught here, so it passes back
        /// to whoever raised the event.
        /// </summary>
        public void CribServiceBegin(string id) {
            if ((this.m_CribServiceBeginDelegate != null)) {
                this.m_CribServiceBeginDelegate(id);
                return;
            }
        }
        
        /// <summary>
        /// The progress value is passed on as received, with no range check, so handlers see
        /// whatever integer the event source supplied.
        /// </summary>
        public void CribServiceProgress(string id, int progress) {
            if ((this.m_CribServiceProgressDelegate != null)) {
                this.m_CribServiceProgressDelegate(id, progress);
                return;
            }
        }
        
        public void CribServiceDone(string id) {
            if ((this.m_CribServiceDoneDelegate != null)) {
                this.m_CribServiceDoneDelegate(id);
                return;
            }
        }
        
        /// <summary>
        /// The error arrives typed as object, so a handler must test or cast its runtime type
        /// before use; this method does not inspect it.
        /// </summary>
        public void CribServiceError(string id, object error) {
            if ((this.m_CribServiceErrorDelegate != null)) {
                this.m_CribServiceErrorDelegate(id, error);
                return;
            }
        }
        
        public void RequestAdded(string id) {
            if ((this.m_RequestAddedDelegate != null)) {
                this.m_RequestAddedDelegate(id);
                return;
            }
        }
        
        /// <summary>
        /// Only the request id reaches the handler; nothing else about the request is passed.
        /// </summary>
        public void RequestDeleted(string id) {
            if ((this.m_RequestDeletedDelegate != null)) {
                this.m_RequestDeletedDelegate(id);
                return;
            }
        }
        
        public void RequestAborted(string id) {
            if ((this.m_RequestAbortedDelegate != null)) {
                this.m_RequestAbortedDelegate(id);
                return;
            }
        }
        
        /// <summary>
        /// Passes the CribState value and the integer code together in one call; neither is checked
        /// here.
        /// </summary>
        public void CribServiceStateChange(string id, CribState state, int code) {
            if ((this.m_CribServiceStateChangeDelegate != null)) {
                this.m_CribServiceStateChangeDelegate(id, state, code);
                return;
            }
        }
        
        /// <summary>
        /// Sets every field to its default explicitly, so all eight events are dropped until
        /// handlers are assigned.
        /// </summary>
        internal _IEKCRetailCribGuardianEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_CribServiceBeginDelegate = null;
            this.m_CribServiceProgressDelegate = null;
            this.m_CribServiceDoneDelegate = null;
            this.m_CribServiceErrorDelegate = null;
            this.m_RequestAddedDelegate = null;
            this.m_RequestDeletedDelegate = null;
            this.m_RequestAbortedDelegate = null;
            this.m_CribServiceStateChangeDelegate = null;
        }
    }
    /// <summary>
    /// Hidden Class
    /// </summary>
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _IEKCRetailCribManagerEvents_SinkHelper : _IEKCRetailCribManagerEvents {
        
        /// <summary>
        /// These fields follow the same pattern as the guardian sink but use the manager handler
        /// types, so a guardian delegate cannot be stored here without wrapping it in a new
        /// delegate of the right type.
        /// </summary>
        public _IEKCRetailCribManagerEvents_CribServiceBeginEventHandler m_CribServiceBeginDelegate;
        
        public _IEKCRetailCribManagerEvents_CribServiceProgressEventHandler m_CribServiceProgressDelegate;
        
        public _IEKCRetailCribManagerEvents_CribServiceDoneEventHandler m_CribServiceDoneDelegate;
        
        public _IEKCRetailCribManagerEvents_CribServiceErrorEventHandler m_CribServiceErrorDelegate;
        
        public _IEKCRetailCribManagerEvents_RequestAddedEventHandler m_RequestAddedDelegate;
        
        public _IEKCRetailCribManagerEvents_CribServiceStateChangeEventHandler m_CribServiceStateChangeDelegate;
        
        public _IEKCRetailCribManagerEvents_RequestDeletedEventHandler m_RequestDeletedDelegate;
        
        public _IEKCRetailCribManagerEvents_RequestAbortedEventHandler m_RequestAbortedDelegate;
        
        /// <summary>
        /// Holds the handler for the one event this sink has beyond the guardian set.
        /// </summary>
        public _IEKCRetailCribManagerEvents_StartupCompleteEventHandler m_StartupCompleteDelegate;
        
        public int m_dwCookie;
        
        public void CribServiceBegin(string id) {
            if ((this.m_CribServiceBeginDelegate != null)) {
                this.m_CribServiceBeginDelegate(id);
                return;
            }
        }
        
        public void CribServiceProgress(string id, int progress) {
            if ((this.m_CribServiceProgressDelegate != null)) {
                this.m_CribServiceProgressDelegate(id, progress);
                return;
            }
        }
        
        public void CribServiceDone(string id) {
            if ((this.m_CribServiceDoneDelegate != null)) {
                this.m_CribServiceDoneDelegate(id);
                return;
            }
        }
        
        /// <summary>
        /// Like the guardian version, this passes the error object through untouched and leaves its
        /// interpretation to the handler.
        /// </summary>
        public void CribServiceError(string id, object error) {
            if ((this.m_CribServiceErrorDelegate != null)) {
                this.m_CribServiceErrorDelegate(id, error);
                return;
            }
        }
        
        public void RequestAdded(string id) {
            if ((this.m_RequestAddedDelegate != null)) {
                this.m_RequestAddedDelegate(id);
                return;
            }
        }
        
        public void CribServiceStateChange(string id, CribState state, int code) {
            if ((this.m_CribServiceStateChangeDelegate != null)) {
                this.m_CribServiceStateChangeDelegate(id, state, code);
                return;
            }
        }
        
        /// <summary>
        /// These methods are declared in a different order than in the guardian sink, but each one
        /// is tied by name to its own field, so the order has no effect on dispatch.
        /// </summary>
        public void RequestDeleted(string id) {
            if ((this.m_RequestDeletedDelegate != null)) {
                this.m_RequestDeletedDelegate(id);
                return;
            }
        }
        
        public void RequestAborted(string id) {
            if ((this.m_RequestAbortedDelegate != null)) {
                this.m_RequestAbortedDelegate(id);
                return;
            }
        }
        
        /// <summary>
        /// Takes no arguments, so the handler learns only that startup finished. With no handler
        /// stored, the call does nothing.
        /// </summary>
        public void StartupComplete() {
            if ((this.m_StartupCompleteDelegate != null)) {
                this.m_StartupCompleteDelegate();
                return;
            }
        }
        
        /// <summary>
        /// Clears all nine delegate fields and the cookie, giving the same empty starting state as
        /// the guardian sink's constructor.
        /// </summary>
        internal _IEKCRetailCribManagerEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_CribServiceBeginDelegate = null;
            this.m_CribServiceProgressDelegate = null;
            this.m_CribServiceDoneDelegate = null;
            this.m_CribServiceErrorDelegate = null;
            this.m_RequestAddedDelegate = null;
            this.m_CribServiceStateChangeDelegate = null;
            this.m_RequestDeletedDelegate = null;
            this.m_RequestAbortedDelegate = null;
            this.m_StartupCompleteDelegate = null;
        }
    }
}
