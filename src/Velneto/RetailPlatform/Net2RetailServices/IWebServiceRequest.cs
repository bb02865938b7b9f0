using System;
using System.Collections.Generic;
using System.Threading;
using Velneto.RetailPlatform.Instrumentation;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    /// <summary>
    /// A call of a Net2Retail web service, queued and executed by the WebServiceRequestQueueManager.
    /// </summary>
    internal interface IWebServiceRequest
    {
        string Description { get; }
        string NetId { get; }
        DateTime PersistedDateTime { get; }
        ResultCode Result { get; set; }
        string ServiceName { get; }
        WebServiceRequestType Type { get; }
        bool RaiseAlarmForCommunicationFailure { get; set; }
        bool HasOneTry { get; }
        bool ShouldPersist { get; }
        bool PropagateCommunicationFailures { get; }
        string QueueName { get; }
        IWebServiceRequestFactory RequestFactory { get; set; }
        ITraceLoggingHelper Log { get; }

        IWebServiceRequest CommunicationCheckRequest(string netId);
        ResultCode Execute();
        bool IsObsolete(IWebServiceRequest oldReq);
        string PersistToQueue();
        void DeletePersistedFile();
        void UpdatePersistedDateTime();
        void RequestDone();
        void Wait();
    }

    /// <summary>
    /// Persists the requests that must be delivered, and reads them back into their queues.
    /// </summary>
    internal interface IWebServiceRequestFactory
    {
        IWebServiceRequest DepersistFromFile(string filename);
        void DepersistRequestsForQueue(string queueName, Action<IWebServiceRequest> action);
        string QueuesPersistentDataFolder { get; }
        string PersistentDataFolderForQueue(string queueName);
    }
}
