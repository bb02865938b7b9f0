/*
 * Receives event callbacks through the _SoldeDexEftEvents interface and hands each one to the
 * delegate field of the same event name, with thirteen callback methods matching thirteen delegate
 * fields. Each method checks only its own field and, if a handler is set, passes the arguments
 * through unchanged, including ref arguments whose new values flow back to whoever raised the
 * event. With no handler set, the call does nothing. The internal constructor means only code in
 * this assembly can create the helper, while the public fields let any code that holds it attach
 * handlers before callbacks arrive.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace PosEftLib
{
    /// <summary>
    /// FHidden marks the type hidden in the type library, and ClassInterfaceType.None stops COM
    /// from getting an automatic class interface, so COM clients see the object only through the
    /// interfaces it implements.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _SoldeDexEftEvents_SinkHelper : _SoldeDexEftEvents
    {
        /// <summary>
        /// Each delegate field is the target for one callback; a combined delegate runs every
        /// attached handler in order, and a null field makes that callback a no-op.
        /// </summary>
        public _SoldeDexEftEvents_TransactionResponseEventEventHandler m_TransactionResponseEventDelegate;

        public _SoldeDexEftEvents_LogonResponseEventEventHandler m_LogonResponseEventDelegate;

        public _SoldeDexEftEvents_ReadCardResponseEventEventHandler
            m_ReadCardResponseEventDelegate;

        public _SoldeDexEftEvents_SettlementResponseEventEventHandler
            m_SettlementResponseEventDelegate;

        public _SoldeDexEftEvents_PrintLineEventEventHandler m_PrintLineEventDelegate;

        public _SoldeDexEftEvents_DisplayDataEventEventHandler m_DisplayDataEventDelegate;

        public _SoldeDexEftEvents_ConfirmActionEventEventHandler
            m_ConfirmActionEventDelegate;

        public _SoldeDexEftEvents_StatusResponseEventEventHandler
            m_StatusResponseEventDelegate;

        public _SoldeDexEftEvents_ManualEntryResponseEventEventHandler
            m_ManualEntryResponseEventDelegate;

        public _SoldeDexEftEvents_GetDataEventEventHandler m_GetDataEventDelegate;

        public _SoldeDexEftEvents_LastTxStatusResponseEventEventHandler
            m_LastTxStatusResponseEventDelegate;

        public _SoldeDexEftEvents_StatusUpdateEventEventHandler
            m_StatusUpdateEventDelegate;

        public _SoldeDexEftEvents_ReprintReceiptResponseEventEventHandler
            m_ReprintReceiptResponseEventDelegate;

        /// <summary>
        /// The constructor sets this to zero, and no method in this class reads or changes it.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// Passes status, code and text to the handler exactly as received; the method returns
        /// nothing, so a handler cannot report anything back through this event.
        /// </summary>
        public void TransactionResponseEvent(int status,
                          string code,
                          string text)
        {
            if (m_TransactionResponseEventDelegate != null)
            {
                m_TransactionResponseEventDelegate(status,
                                                   code,
                                                   text);
                // The early return ends the method at the same point it would reach anyway, so the
                // handler call is the only work done.
                return;
            }
        }

        public void LogonResponseEvent(int status,
                               string code,
                               string text)
        {
            if (m_LogonResponseEventDelegate != null)
            {
                m_LogonResponseEventDelegate(status,
                                             code,
                                             text);
                return;
            }
        }

        /// <summary>
        /// Unlike the response events that carry code and text, this one passes only a status and a
        /// single data string.
        /// </summary>
        public void ReadCardResponseEvent(int status,
                               string data)
        {
            if (m_ReadCardResponseEventDelegate != null)
            {
                m_ReadCardResponseEventDelegate(status,
                                                data);
                return;
            }
        }

        public void SettlementResponseEvent(int status,
                               string code,
                               string text)
        {
            if (m_SettlementResponseEventDelegate != null)
            {
                m_SettlementResponseEventDelegate(status,
                                                  code,
                                                  text);
                return;
            }
        }

        /// <summary>
        /// The result argument is passed by ref, so a value the handler writes into it goes back to
        /// the caller; with no handler, result keeps whatever value the caller supplied.
        /// </summary>
        public void PrintLineEvent(int device,
                               int style,
                               string line,
                               ref int result)
        {
            if (m_PrintLineEventDelegate != null)
            {
                m_PrintLineEventDelegate(device,
                                         style,
                                         line,
                                         ref result);
                return;
            }
        }

        public void DisplayDataEvent(int device,
                               string text)
        {
            if (m_DisplayDataEventDelegate != null)
            {
                m_DisplayDataEventDelegate(device,
                                           text);
                return;
            }
        }

        /// <summary>
        /// The handler answers through result; if no handler is attached, the caller gets its own
        /// result value back untouched, so it must not assume any answer was given.
        /// </summary>
        public void ConfirmActionEvent(int action,
                               ref int result)
        {
            if (m_ConfirmActionEventDelegate != null)
            {
                m_ConfirmActionEventDelegate(action,
                                             ref result);
                return;
            }
        }

        public void StatusResponseEvent(int status,
                               string code,
                               string text)
        {
            if (m_StatusResponseEventDelegate != null)
            {
                m_StatusResponseEventDelegate(status,
                                              code,
                                              text);
                return;
            }
        }

        public void ManualEntryResponseEvent(int status,
                               string code,
                               string text)
        {
            if (m_ManualEntryResponseEventDelegate != null)
            {
                m_ManualEntryResponseEventDelegate(status,
                                                   code,
                                                   text);
                return;
            }
        }

        /// <summary>
        /// Both result and value are ref, so the handler can return a status and a string at once;
        /// for example, setting value to an entered string and result to a status, with neither
        /// changed when no handler is set.
        /// </summary>
        public void GetDataEvent(int dataType,
                               string prompt,
                               ref int result,
                               ref string value)
        {
            if (m_GetDataEventDelegate != null)
            {
                m_GetDataEventDelegate(dataType,
                                       prompt,
                                       ref result,
                                       ref value);
                return;
            }
        }

        public void LastTxStatusResponseEvent(int status,
                               string code,
                               string text)
        {
            if (m_LastTxStatusResponseEventDelegate != null)
            {
                m_LastTxStatusResponseEventDelegate(status,
                                                    code,
                                                    text);
                return;
            }
        }

        /// <summary>
        /// The only callback with a single argument, so a handler gets a status number with no code
        /// or text.
        /// </summary>
        public void StatusUpdateEvent(int status)
        {
            if (m_StatusUpdateEventDelegate != null)
            {
                m_StatusUpdateEventDelegate(status);
                return;
            }
        }

        public void ReprintReceiptResponseEvent(int status,
                               string code,
                               string text)
        {
            // Same pass-through pattern as the other status, code and text events; only the field
            // that is checked differs.
            if (m_ReprintReceiptResponseEventDelegate != null)
            {
                m_ReprintReceiptResponseEventDelegate(status,
                                                      code,
                                                      text);
                return;
            }
        }
        /// <summary>
        /// The constructor is internal, so code outside this assembly cannot create a helper
        /// directly.
        /// </summary>
        internal _SoldeDexEftEvents_SinkHelper()
        {
            // These assignments repeat the values the fields would already hold by default, so
            // every event starts with no handler and the cookie starts at zero.
            m_dwCookie = 0;
            m_TransactionResponseEventDelegate = null;
            m_LogonResponseEventDelegate = null;
            m_ReadCardResponseEventDelegate = null;
            m_SettlementResponseEventDelegate = null;
            m_PrintLineEventDelegate = null;
            m_DisplayDataEventDelegate = null;
            m_ConfirmActionEventDelegate = null;
            m_StatusResponseEventDelegate = null;
            m_ManualEntryResponseEventDelegate = null;
            m_GetDataEventDelegate = null;
            m_LastTxStatusResponseEventDelegate = null;
            m_StatusUpdateEventDelegate = null;
            m_ReprintReceiptResponseEventDelegate = null;
        }
    } // End of class _SoldeDexEftEvents_SinkHelper

} // End of namespace PosEftLib
