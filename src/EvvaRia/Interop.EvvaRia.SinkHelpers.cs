/*
 * Two sealed classes each implement an event interface from the EvvaRia namespace and forward each
 * incoming call to a matching public delegate field with the same arguments, doing nothing when
 * that field is null. Code elsewhere in the assembly creates an instance, since constructors are
 * internal, and assigns the delegate fields it cares about; unassigned events are dropped
 * silently. Each method stands alone, so no call order is needed and the two classes share no
 * state. ClassInterfaceType.None exposes only the implemented interface to COM, and FHidden marks
 * each type as hidden in the type library.
 */
namespace EvvaRia
{

    /// <summary>
    /// COM source interface declaration EvvaRia._ProdRenditionEvents
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _ProdRenditionEvents_SinkHelper : EvvaRia._ProdRenditionEvents
    {
        /// <summary>
        /// One delegate field per interface method; each starts null, so that event is ignored
        /// until a handler is assigned.
        /// </summary>
        public _ProdRenditionEvents_ProgressEventHandler m_ProgressDelegate = null;

        public _ProdRenditionEvents_OperationStartEventHandler m_OperationStartDelegate = null;

        public _ProdRenditionEvents_OperationCompleteEventHandler m_OperationCompleteDelegate = null;

        public _ProdRenditionEvents_OperationCompleteWithErrorEventHandler m_OperationCompleteWithErrorDelegate = null;

        public _ProdRenditionEvents_ErrorEventHandler m_ErrorDelegate = null;

        public _ProdRenditionEvents_PrintJobCompleteEventHandler m_PrintJobCompleteDelegate = null;

        /// <summary>
        /// Starts at 0 and is neither read nor changed by anything in this class.
        /// </summary>
        public int m_dwCookie = 0;

        /// <summary>
        /// Internal, so only code in this assembly can create the helper; every delegate field is
        /// null at that point.
        /// </summary>
        internal _ProdRenditionEvents_SinkHelper()
        {
        }

        /// <summary>
        /// For example, Progress(7, 50) with a handler assigned calls it as handler(7, 50); with
        /// m_ProgressDelegate null it returns without effect.
        /// </summary>
        public void Progress(int operationId, short percent)
        {
            if (m_ProgressDelegate != null) m_ProgressDelegate(operationId, percent);
        }
        public void OperationStart(int operationId)
        {
            if (m_OperationStartDelegate != null) m_OperationStartDelegate(operationId);
        }
        public void OperationComplete(int operationId)
        {
            if (m_OperationCompleteDelegate != null) m_OperationCompleteDelegate(operationId);
        }
        public void OperationCompleteWithError(int operationId)
        {
            if (m_OperationCompleteWithErrorDelegate != null) m_OperationCompleteWithErrorDelegate(operationId);
        }
        /// <summary>
        /// All seven error details are passed through unchanged and in the same order, so the
        /// handler's parameter list must match exactly.
        /// </summary>
        public void Error(int operationId, short number, string description, int scode, string source, string helpFile, int helpContext)
        {
            if (m_ErrorDelegate != null) m_ErrorDelegate(operationId, number, description, scode, source, helpFile, helpContext);
        }
        /// <summary>
        /// The status enum value and message go to the handler as received, with no mapping or
        /// checks.
        /// </summary>
        public void PrintJobComplete(int operationId, EvvaRia.HOP_PRINT_JOB_COMPLETION_STATUS status, string message)
        {
            if (m_PrintJobCompleteDelegate != null) m_PrintJobCompleteDelegate(operationId, status, message);
        }
    }

    /// <summary>
    /// COM source interface declaration EvvaRia.IEKCOutputRenditionEvents
    /// </summary>
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class IEKCOutputRenditionEvents_SinkHelper : EvvaRia.IEKCOutputRenditionEvents
    {
        /// <summary>
        /// Unlike the class above, these events identify the operation by a string rather than an
        /// int, and prep and output phases each get their own start, progress, complete and error
        /// delegates.
        /// </summary>
        public IEKCOutputRenditionEvents_OperationPrepStartEventHandler m_OperationPrepStartDelegate = null;

        public IEKCOutputRenditionEvents_PrepProgressEventHandler m_PrepProgressDelegate = null;

        public IEKCOutputRenditionEvents_OperationPrepCompleteEventHandler m_OperationPrepCompleteDelegate = null;

        public IEKCOutputRenditionEvents_OperationOutputStartEventHandler m_OperationOutputStartDelegate = null;

        public IEKCOutputRenditionEvents_OutputProgressEventHandler m_OutputProgressDelegate = null;

        public IEKCOutputRenditionEvents_OperationOutputCompleteEventHandler m_OperationOutputCompleteDelegate = null;

        public IEKCOutputRenditionEvents_OperationOutputErrorEventHandler m_OperationOutputErrorDelegate = null;

        public IEKCOutputRenditionEvents_OperationPrepErrorEventHandler m_OperationPrepErrorDelegate = null;

        /// <summary>
        /// Starts at 0 and is neither read nor changed by anything in this class.
        /// </summary>
        public int m_dwCookie = 0;

        internal IEKCOutputRenditionEvents_SinkHelper()
        {
        }

        public void OperationPrepStart(string operation)
        {
            if (m_OperationPrepStartDelegate != null) m_OperationPrepStartDelegate(operation);
        }
        public void PrepProgress(string operation, short percent)
        {
            if (m_PrepProgressDelegate != null) m_PrepProgressDelegate(operation, percent);
        }
        /// <summary>
        /// completionCode is forwarded as received, with no check on its value.
        /// </summary>
        public void OperationPrepComplete(string operation, EvvaRia.IEKCCompletionCode
            completionCode)
        {
            if (m_OperationPrepCompleteDelegate != null) m_OperationPrepCompleteDelegate(operation, completionCode);
        }
        public void OperationOutputStart(string operation)
        {
            if (m_OperationOutputStartDelegate != null) m_OperationOutputStartDelegate(operation);
        }
        public void OutputProgress(string operation, short percent)
        {
            if (m_OutputProgressDelegate != null) m_OutputProgressDelegate(operation, percent);
        }
        public void OperationOutputComplete(string operation, EvvaRia.IEKCCompletionCode
            completionCode)
        {
            if (m_OperationOutputCompleteDelegate != null) m_OperationOutputCompleteDelegate(operation, completionCode);
        }
        /// <summary>
        /// Output errors and prep errors share a parameter shape but go to separate delegates, so
        /// assigning only one leaves the other phase's errors unreported.
        /// </summary>
        public void OperationOutputError(string operation, short number, string description, int scode, string source, string helpFile, int helpContext)
        {
            if (m_OperationOutputErrorDelegate != null) m_OperationOutputErrorDelegate(operation, number, description, scode, source, helpFile, helpContext);
        }
        /// <summary>
        /// Routes to m_OperationPrepErrorDelegate only; an output-phase handler will not see these
        /// calls.
        /// </summary>
        public void OperationPrepError(string operation, short number, string description, int scode, string source, string helpFile, int helpContext)
        {
            if (m_OperationPrepErrorDelegate != null) m_OperationPrepErrorDelegate(operation, number, description, scode, source, helpFile, helpContext);
        }
    }
}
