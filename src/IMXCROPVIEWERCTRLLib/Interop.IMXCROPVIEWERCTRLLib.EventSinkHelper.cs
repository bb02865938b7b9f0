/*
 * Forwards calls made on the IImxCropViewerEvent interface to .NET delegates, and declares two
 * enumerations. Each interface method checks its matching public delegate field. When the field is
 * set, the method invokes it with the arguments unchanged; when it is null, the call does nothing.
 * All fields start null, so code holding the sink must assign them before any event has an effect.
 */
namespace IMXCROPVIEWERCTRLLib {
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None stops COM interop from generating a class interface, so COM callers
    /// reach this object only through IImxCropViewerEvent. FHidden marks the type as hidden in type
    /// library browsers.
    /// </summary>
    [TypeLibType(
        TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class IImxCropViewerEvent_SinkHelper : IImxCropViewerEvent {
        /// <summary>
        /// Each delegate field pairs with the interface method of the same event name and is read
        /// on every call. Assigning a field replaces whatever handler was stored before it.
        /// </summary>
        public IImxCropViewerEvent_EventStartedEventHandler m_EventStartedDelegate;

        public IImxCropViewerEvent_EventDoneEventHandler m_EventDoneDelegate;

        public IImxCropViewerEvent_EventProgressEventHandler m_EventProgressDelegate;

        public IImxCropViewerEvent_EventErrorEventHandler m_EventErrorDelegate;

        public IImxCropViewerEvent_MouseMoveEventHandler m_MouseMoveDelegate;

        public IImxCropViewerEvent_ClickEventHandler m_ClickDelegate;

        public IImxCropViewerEvent_MouseDownEventHandler m_MouseDownDelegate;

        public IImxCropViewerEvent_MouseUpEventHandler m_MouseUpDelegate;

        public IImxCropViewerEvent_MouseDown2EventHandler m_MouseDown2Delegate;

        public IImxCropViewerEvent_MouseUp2EventHandler m_MouseUp2Delegate;

        public IImxCropViewerEvent_MouseMove2EventHandler m_MouseMove2Delegate;

        public IImxCropViewerEvent_MouseDblClickEventHandler m_MouseDblClickDelegate;

        public IImxCropViewerEvent_KeyPressEventHandler m_KeyPressDelegate;

        /// <summary>
        /// Starts at zero. Nothing in this class reads or changes it after construction, so any
        /// other value is set by code outside it.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Every method below follows this same pattern. An exception thrown by the handler is not
        /// caught here, so it reaches whoever called the interface method.
        /// </summary>
        public void EventStarted(int a) {
            if ((this.m_EventStartedDelegate != null)) {
                this.m_EventStartedDelegate(a);
                return;
            }
        }

        public void EventDone(int a) {
            if ((this.m_EventDoneDelegate != null)) {
                this.m_EventDoneDelegate(a);
                return;
            }
        }

        public void EventProgress(int a, int b) {
            if ((this.m_EventProgressDelegate != null)) {
                this.m_EventProgressDelegate(a, b);
                return;
            }
        }

        /// <summary>
        /// All seven arguments, a through g, reach the handler in the same order and with the same
        /// types.
        /// </summary>
        public void EventError(int a, short b, string c, int d, string e, string f, int g) {
            if ((this.m_EventErrorDelegate != null)) {
                this.m_EventErrorDelegate(a, b, c, d, e, f, g);
                return;
            }
        }

        public void MouseMove(short a, short b, int c, int d) {
            if ((this.m_MouseMoveDelegate != null)) {
                this.m_MouseMoveDelegate(a, b, c, d);
                return;
            }
        }

        /// <summary>
        /// Click carries no data, so the handler only learns that the event happened.
        /// </summary>
        public void Click() {
            if ((this.m_ClickDelegate != null)) {
                this.m_ClickDelegate();
                return;
            }
        }

        public void MouseDown(short a, short b, int c, int d) {
            if ((this.m_MouseDownDelegate != null)) {
                this.m_MouseDownDelegate(a, b, c, d);
                return;
            }
        }

        public void MouseUp(short a, short b, int c, int d) {
            if ((this.m_MouseUpDelegate != null)) {
                this.m_MouseUpDelegate(a, b, c, d);
                return;
            }
        }

        public void MouseDown2(short a, short b, int c, int d) {
            if ((this.m_MouseDown2Delegate != null)) {
                this.m_MouseDown2Delegate(a, b, c, d);
                return;
            }
        }

        public void MouseUp2(short a, short b, int c, int d) {
            if ((this.m_MouseUp2Delegate != null)) {
                this.m_MouseUp2Delegate(a, b, c, d);
                return;
            }
        }

        public void MouseMove2(short a, short b, int c, int d) {
            if ((this.m_MouseMove2Delegate != null)) {
                this.m_MouseMove2Delegate(a, b, c, d);
                return;
            }
        }

        public void MouseDblClick(short a, short b, int c, int d) {
            if ((this.m_MouseDblClickDelegate != null)) {
                this.m_MouseDblClickDelegate(a, b, c, d);
                return;
            }
        }

        /// <summary>
        /// Because a is passed by ref, a value the handler writes into it flows back to the caller
        /// of KeyPress. With no handler set, a is returned untouched.
        /// </summary>
        public void KeyPress(ref short a) {
            if ((this.m_KeyPressDelegate != null)) {
                this.m_KeyPressDelegate(ref a);
                return;
            }
        }

        /// <summary>
        /// Being internal, only code in this assembly can create a sink. Setting every field to
        /// null matches the default field values, so all events stay silent until handlers are
        /// assigned.
        /// </summary>
        internal IImxCropViewerEvent_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_EventStartedDelegate = null;
            this.m_EventDoneDelegate = null;
            this.m_EventProgressDelegate = null;
            this.m_EventErrorDelegate = null;
            this.m_MouseMoveDelegate = null;
            this.m_ClickDelegate = null;
            this.m_MouseDownDelegate = null;
            this.m_MouseUpDelegate = null;
            this.m_MouseDown2Delegate = null;
            this.m_MouseUp2Delegate = null;
            this.m_MouseMove2Delegate = null;
            this.m_MouseDblClickDelegate = null;
            this.m_KeyPressDelegate = null;
        }
    }

    /// <summary>
    ///   <para>Énumérateur TALNORIO_METADATA_ALIASKEY dans IMXCROPVIEWERCTRLLib</para>
    /// </summary>
    public enum TALNORIO_METADATA_ALIASKEY {
        /// <summary>
        /// The member's value is written out explicitly, so reordering the members or adding new
        /// ones does not change it.
        /// </summary>
        TALNORIO_METADATA_PERSIST_ALIAS = 0,
    }

    /// <summary>
    ///   <para>Énumérateur TALNORIO_MMA_DUPLICATE_ENTRY_MODE dans IMXCROPVIEWERCTRLLib</para>
    /// </summary>
    public enum TALNORIO_MMA_DUPLICATE_ENTRY_MODE {
        /// <summary>
        /// Values run from 0 to 6 with no gaps, and each is fixed explicitly.
        /// </summary>
        TALNORIO_MMA_DEFAULT = 0,

        TALNORIO_MMA_SILENTLY_OVERWRITE = 1,

        TALNORIO_MMA_SILENTLY_RETAIN = 2,

        TALNORIO_MMA_SILENTLY_APPEND = 3,

        TALNORIO_MMA_THROW_ERROR = 4,

        TALNORIO_MMA_REGISTRY_FILE = 5,

        TALNORIO_MMA_ALIAS_FILE = 6,
    }
}
