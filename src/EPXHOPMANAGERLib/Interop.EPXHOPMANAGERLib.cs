/*
 * Receives printer tray occupied and cleared notifications through a hidden sink class, which
 * forwards each tray name to whichever delegate is set, and defines the numbered states a print
 * job can be in.
 */
namespace EPXHOPMANAGERLib {
    using System.Runtime.InteropServices;

    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IEpxHopErrorHandlerEvents_SinkHelper : _IEpxHopErrorHandlerEvents {
        public _IEpxHopErrorHandlerEvents_PrintTrayClearedEventHandler m_PrintTrayClearedDelegate;
        public _IEpxHopErrorHandlerEvents_PrintTrayOccupiedEventHandler m_PrintTrayOccupiedDelegate;
        public int m_dwCookie;
        /// <summary>
        /// With no delegate set, the notification is dropped without error.
        /// </summary>
        public void PrintTrayCleared(string trayName) {
            if (m_PrintTrayClearedDelegate != null) {
                this.m_PrintTrayClearedDelegate(trayName);
                return;
            }
        }
        public void PrintTrayOccupied(string trayName) {
            if (m_PrintTrayOccupiedDelegate != null) {
                this.m_PrintTrayOccupiedDelegate(trayName);
                return;
            }
        }
        /// <summary>
        /// Both delegates start null, so events are ignored until one is assigned.
        /// </summary>
        internal _IEpxHopErrorHandlerEvents_SinkHelper() {
            this.m_dwCookie = 0;
            m_PrintTrayClearedDelegate = null;
            m_PrintTrayOccupiedDelegate = null;
        }
    }

    /// <summary>
    /// Explicit values 0 through 9 keep each state's integer fixed even if members are reordered.
    /// </summary>
    public enum COM_JOB_STATE {
        JOB_INITIALIZING = 0,
        JOB_READY = 1,
        JOB_SCHEDULING = 2,
        JOB_ASSIGNED = 3,
        JOB_PRINTING = 4,
        JOB_CANCELING = 5,
        JOB_DONE = 6,
        JOB_RESETTING = 7,
        JOB_ABORTING = 8,
        JOB_PAUSED = 9,
    }
}
