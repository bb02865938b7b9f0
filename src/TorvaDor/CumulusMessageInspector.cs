/*
 * Wraps a WCF operation invoker so that a request already flagged by the message inspector can
 * skip the service code. Invoke looks for a "CorrelationState" entry in the current incoming
 * message properties. If it is there and the request is not CORS, it returns null outputs without
 * calling the operation. Otherwise it passes the call to the wrapped invoker. Only synchronous
 * dispatch is supported, and one lazily created logger is shared by all instances.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using Velneto.RetailPlatform.Instrumentation;

namespace TorvaDor
{
    /// <summary>
    /// Class implementing IOperationInvoker
    /// </summary>
    internal class CumulusOperationInvoker : IOperationInvoker
    {
        /// <summary>
        /// The wrapped invoker that does the real work and allocates the inputs.
        /// </summary>
        private IOperationInvoker originalInvoker;
        private static ITraceLoggingHelper mLog;
        private static ITraceLoggingHelper Log
        {
            get
            {
                // Created on first use and then shared through the static field.
                if (mLog == null)
                {
                    mLog = new SimpleTraceLoggingHelper("CumulusMessageInspector");
                }
                return mLog;
            }
        }

        public CumulusOperationInvoker(IOperationInvoker originalInvoker)
        {
            // The wrapped invoker must be synchronous, because this class throws
            // NotSupportedException from InvokeBegin and InvokeEnd.
            if (!originalInvoker.IsSynchronous)
            {
                throw new NotSupportedException("This implementation only supports synchronous invokers");
            }
            this.originalInvoker = originalInvoker;
        }

        // IOperationInvoker implementation
        public object[] AllocateInputs()
        {
            return this.originalInvoker.AllocateInputs();
        }

        public object Invoke(object instance, object[] inputs, out object[] outputs)
        {
            //this is error path communication by the Message inspector which can intercept the message before the service code.
            if (OperationContext.Current.IncomingMessageProperties.ContainsKey("CorrelationState"))
            {
                // The "as" cast gives null if the stored value is some other type.
                WcfErrorResponseData error = OperationContext.Current.IncomingMessageProperties["CorrelationState"] as WcfErrorResponseData;

                if (CumulusMessageInspector.IsCORSRequest == false)
                {
                    Log.LogDebug("CumulusOperationInvoker.Invoke: Error path. Error={0}", error.ToString());
                    // On the error path the operation body never runs, so both the result and the
                    // outputs are null.
                    outputs = null;
                    return null;
                }
                else
                {
                    Log.LogDebug("CumulusOperationInvoker.Invoke: CORS path. Message={0}", error.ToString());
                }
            }

            // Reached when there is no CorrelationState, or when the request is CORS even though
            // the property is present.
            object res = this.originalInvoker.Invoke(instance, inputs, out outputs);
            return res;
        }
        //
        // The asynchronous Begin/End methods will not be called on the dispatcher.
        // To keep the code simple, we simply throw a NotSupportedException.
        //
        public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state)
        {
            throw new NotSupportedException();
        }

        public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        public bool IsSynchronous
        {
            // Returning true makes the WCF dispatcher call Invoke rather than the Begin/End pair.
            get { return true; }
        }
    }
}
