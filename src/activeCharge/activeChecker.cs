/*
 * Receives event callbacks from COM source interfaces and forwards each one to a .NET delegate.
 * Each sealed class implements one interface, holds one public delegate field per callback plus an
 * int cookie, and relays the callback's string argument, or no argument for Tick, unchanged. A
 * callback that arrives while its delegate field is null does nothing. Four classes share the
 * Finished, Error and StatusChanged shape; the timer class has only Tick.
 */
using System.Runtime.InteropServices;

namespace activeCharge
{
    /// <summary>
    /// ClassInterfaceType.None stops COM from generating a class interface, so clients see the
    /// class only through the interface it implements; FHidden hides the type from type-library
    /// browsers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class __PccCHSTAuth_SinkHelper : __PccCHSTAuth
    {
        /// <summary>
        /// Internal, so only code in this assembly can create a helper; all delegates start null,
        /// so every callback is a no-op until a handler is assigned.
        /// </summary>
        internal __PccCHSTAuth_SinkHelper()
        {
            m_dwCookie = 0;
            m_FinishedDelegate = null;
            m_ErrorDelegate = null;
            m_StatusChangedDelegate = null;
        }

        /// <summary>
        /// Assigning a delegate here routes the matching callback to it; a combined delegate runs
        /// each of its handlers in order, and setting the field to null stops delivery.
        /// </summary>
        public __PccCHSTAuth_FinishedEventHandler m_FinishedDelegate;
        public __PccCHSTAuth_ErrorEventHandler m_ErrorDelegate;
        public __PccCHSTAuth_StatusChangedEventHandler m_StatusChangedDelegate;
        public int m_dwCookie;

        public void Finished(string a)
        {
            // Without this check, a callback arriving before any handler is set would throw
            // NullReferenceException back into the COM caller.
            if (m_FinishedDelegate != null)
                m_FinishedDelegate(a);
        }

        public void Error(string a)
        {
            if (m_ErrorDelegate != null)
                m_ErrorDelegate(a);
        }

        public void StatusChanged(string a)
        {
            if (m_StatusChangedDelegate != null)
                m_StatusChangedDelegate(a);
        }

    }

    /// <summary>
    /// Same forwarding pattern as the first helper, bound to a different source interface and its
    /// own delegate types.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class __PccCcrdTcpAuth_SinkHelper : __PccCcrdTcpAuth
    {
        internal __PccCcrdTcpAuth_SinkHelper()
        {
            m_dwCookie = 0;
            m_FinishedDelegate = null;
            m_ErrorDelegate = null;
            m_StatusChangedDelegate = null;
        }

        public __PccCcrdTcpAuth_FinishedEventHandler m_FinishedDelegate;
        public __PccCcrdTcpAuth_ErrorEventHandler m_ErrorDelegate;
        public __PccCcrdTcpAuth_StatusChangedEventHandler m_StatusChangedDelegate;
        public int m_dwCookie;

        public void Finished(string a)
        {
            if (m_FinishedDelegate != null)
                m_FinishedDelegate(a);
        }

        public void Error(string a)
        {
            if (m_ErrorDelegate != null)
                m_ErrorDelegate(a);
        }

        public void StatusChanged(string a)
        {
            if (m_StatusChangedDelegate != null)
                m_StatusChangedDelegate(a);
        }

    }

    /// <summary>
    /// Same forwarding pattern again; Finished, Error and StatusChanged each pass their string
    /// straight to the matching delegate.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class __PccAmexHttpsAuth_SinkHelper : __PccAmexHttpsAuth
    {
        internal __PccAmexHttpsAuth_SinkHelper()
        {
            m_dwCookie = 0;
            m_FinishedDelegate = null;
            m_ErrorDelegate = null;
            m_StatusChangedDelegate = null;
        }

        public __PccAmexHttpsAuth_FinishedEventHandler m_FinishedDelegate;
        public __PccAmexHttpsAuth_ErrorEventHandler m_ErrorDelegate;
        public __PccAmexHttpsAuth_StatusChangedEventHandler m_StatusChangedDelegate;
        public int m_dwCookie;

        public void Finished(string a)
        {
            if (m_FinishedDelegate != null)
                m_FinishedDelegate(a);
        }

        public void Error(string a)
        {
            if (m_ErrorDelegate != null)
                m_ErrorDelegate(a);
        }

        public void StatusChanged(string a)
        {
            if (m_StatusChangedDelegate != null)
                m_StatusChangedDelegate(a);
        }

    }

    /// <summary>
    /// The timer sink has a single callback with no arguments, so it holds only one delegate and
    /// the cookie.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class __XTimer_SinkHelper : __XTimer
    {
        internal __XTimer_SinkHelper()
        {
            m_dwCookie = 0;
            m_TickDelegate = null;
        }

        public __XTimer_TickEventHandler m_TickDelegate;
        public int m_dwCookie;

        /// <summary>
        /// Each tick invokes the delegate synchronously on whatever thread delivered the callback.
        /// </summary>
        public void Tick()
        {
            if (m_TickDelegate != null)
                m_TickDelegate();
        }

    }

    /// <summary>
    /// Same three-callback forwarding pattern, for its own source interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class __PccENCNAuth_SinkHelper : __PccENCNAuth
    {
        internal __PccENCNAuth_SinkHelper()
        {
            m_dwCookie = 0;
            m_FinishedDelegate = null;
            m_ErrorDelegate = null;
            m_StatusChangedDelegate = null;
        }

        public __PccENCNAuth_FinishedEventHandler m_FinishedDelegate;
        public __PccENCNAuth_ErrorEventHandler m_ErrorDelegate;
        public __PccENCNAuth_StatusChangedEventHandler m_StatusChangedDelegate;
        public int m_dwCookie;

        public void Finished(string a)
        {
            if (m_FinishedDelegate != null)
                m_FinishedDelegate(a);
        }

        public void Error(string a)
        {
            if (m_ErrorDelegate != null)
                m_ErrorDelegate(a);
        }

        /// <summary>
        /// Status text is passed through exactly as received, with no parsing or filtering.
        /// </summary>
        public void StatusChanged(string a)
        {
            if (m_StatusChangedDelegate != null)
                m_StatusChangedDelegate(a);
        }

    }
}
