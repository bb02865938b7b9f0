/*
 * Event sink that receives __PCCEBT callbacks from the COM object and forwards each one to the
 * matching delegate field. The delegate fields and m_dwCookie are public so that registering code
 * can set them. A callback whose delegate is still null is ignored rather than raising an
 * exception.
 */
namespace activeCharge {
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class __PCCEBT_SinkHelper : __PCCEBT {
        
        public __PCCEBT_FinishEventHandler m_FinishDelegate;
        
        public __PCCEBT_ErrorEventHandler m_ErrorDelegate;
        
        public __PCCEBT_OnUpdateEventHandler m_OnUpdateDelegate;
        
        public __PCCEBT_MACEventHandler m_MACDelegate;
        
        /// <summary>
        /// Set to 0 by the constructor; this class never reads or changes it afterward.
        /// </summary>
        public int m_dwCookie;
        
        public void Finish() {
            if ((m_FinishDelegate != null)) {
                m_FinishDelegate();
            }
        }
        
        public void Error() {
            if ((m_ErrorDelegate != null)) {
                m_ErrorDelegate();
            }
        }
        
        /// <summary>
        /// The int is handed to the delegate by reference, so any change a handler makes reaches
        /// the COM caller.
        /// </summary>
        public void OnUpdate(ref int a) {
            if ((m_OnUpdateDelegate != null)) {
                m_OnUpdateDelegate(ref a);
            }
        }
        
        /// <summary>
        /// MACState is forwarded by reference in the same way, letting a handler replace the state
        /// seen by the caller.
        /// </summary>
        public void MAC(ref MACState a) {
            if ((m_MACDelegate != null)) {
                m_MACDelegate(ref a);
            }
        }
        
        /// <summary>
        /// Internal, so outside assemblies cannot construct a sink; each one starts with no
        /// handlers and a cookie of 0.
        /// </summary>
        internal __PCCEBT_SinkHelper() {
            m_dwCookie = 0;
            m_FinishDelegate = null;
            m_ErrorDelegate = null;
            m_OnUpdateDelegate = null;
            m_MACDelegate = null;
        }
    }
}
