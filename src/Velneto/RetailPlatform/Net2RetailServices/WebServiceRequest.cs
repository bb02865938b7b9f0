/*
 * Runs calls to remote Net2Retail services in the background and keeps MUST_DELIVER requests on
 * disk until they are taken. A caller builds a WebServiceRequest subclass and hands it to
 * WebServiceRequestQueueManager, which finds or creates the queue for its QueueName, persists the
 * request if needed and appends it. The queue's worker thread calls Execute, which runs the
 * subclass's MakeTheCall and turns exceptions into a ResultCode, then decides whether to retry and
 * whether to keep the file. RequestDone then signals the request's event, releasing any caller
 * blocked in Wait. WebServiceWrapperCache separately builds and caches one WCF client per service
 * and net, using configured or repository-issued credentials.
 */
using System.Text.RegularExpressions;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.Collections.Generic;
using Velneto.RetailPlatform.Instrumentation;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Threading;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    /// <summary>
    /// The serializer in PersistToQueue is created for this base type, so only the subclasses
    /// listed as known types can be written and read back through it.
    /// </summary>
    [DataContract]
    [KnownType(typeof(WebServiceRequest_SubmitOrderStatus))]
    [KnownType(typeof(NullWebServiceRequest))]
    internal abstract class WebServiceRequest : IWebServiceRequest
    {
        [DataMember]
        public string Description { get; protected set; }
        [DataMember]
        public string NetId { get; private set; }
        [DataMember]
        public DateTime PersistedDateTime { get; private set; }
        [DataMember]
        public ResultCode Result { get; set; }
        [DataMember]
        public string ServiceName { get; private set; }
        [DataMember]
        public WebServiceRequestType Type { get; private set; }
        /// <summary>
        /// Kept as a data member so the path is written into the file itself; a request read back
        /// from disk can then delete its own file.
        /// </summary>
        [DataMember]
        private string PersistedFile { get; set; }
        [DataMember]
        public bool RaiseAlarmForCommunicationFailure { get; set; }
        /// <summary>
        /// Static and not a data member: one logger is shared by all requests, it is never
        /// serialized, and it is created lazily in Log.
        /// </summary>
        static private ITraceLoggingHelper mLog;
        /// <summary>
        /// Not a data member, so a request read back by DataContractSerializer (which skips
        /// constructors) has a null event; RequestDone and Wait check for that, and Wait then
        /// returns at once.
        /// </summary>
        private ManualResetEvent mDoneEvent;
        /// <summary>
        /// Also null after deserialization; RequestFactory then creates a default factory on first
        /// use.
        /// </summary>
        private IWebServiceRequestFactory mRequestFactory;

        /// <summary>
        /// Result starts as INTERNAL_ERROR, so a request that is never executed still reports a
        /// failure. For example, a format of "Order {0}" with argument "A1" gives the Description
        /// "Order A1".
        /// </summary>
        public WebServiceRequest(WebServiceRequestType reqType, string serviceName, string netId, string descriptionFormat, params object[] descriptionArgs)
        {
            Description = string.Format(descriptionFormat, descriptionArgs);
            NetId = netId;
            Result = ResultCode.INTERNAL_ERROR;
            ServiceName = serviceName;
            Type = reqType;
            mDoneEvent = new ManualResetEvent(false);
            RaiseAlarmForCommunicationFailure = true;
        }
        /// <summary>
        /// The base class returns null, meaning it has no check request; subclasses may override
        /// this.
        /// </summary>
        public virtual IWebServiceRequest CommunicationCheckRequest(string netId)
        {
            return null;
        }
        /// <summary>
        /// File.Delete does not throw for a missing file, and PersistedFile is not cleared, so
        /// repeated calls are harmless.
        /// </summary>
        public void DeletePersistedFile()
        {
            if (PersistedFile != null)
                File.Delete(PersistedFile);
        }
        /// <summary>
        /// MakeTheCall failures come back as a ResultCode from ExceptionHelper instead of an
        /// exception. The value is also stored in Result.
        /// </summary>
        public virtual ResultCode Execute()
        {
            try
            {
                Log.LogInfo("Calling {0}", Description);
                Result = MakeTheCall();
                Log.LogInfo("{0} returned {1}", Description, Result);
            }
            catch (Exception exc)
            {
                Result = ExceptionHelper.AnalyzeException(exc, Log, Description);
            }
            return Result;
        }
        /// <summary>
        /// Requests of these two types get exactly one call from the queue worker, whatever
        /// ShouldRetry would say.
        /// </summary>
        public bool HasOneTry
        {
            get { return Type == WebServiceRequestType.VERIFY_SERVICE || Type == WebServiceRequestType.FIRE_AND_FORGET; }
        }
        /// <summary>
        /// The base class never makes another request obsolete. RequestQueue.Add calls this on a
        /// new UPDATEABLE request, once for each queued request of the same runtime type.
        /// </summary>
        public virtual bool IsObsolete(IWebServiceRequest oldReq)
        {
            return false;
        }
        protected abstract ResultCode MakeTheCall();
        /// <summary>
        /// The old file is deleted first, so persisting again does not leave two files. The name
        /// joins the type name and a new Guid, for example
        /// "WebServiceRequest_SubmitOrderStatus_&lt;guid&gt;.xml". On failure the partial file is
        /// removed and the exception is rethrown, so Add fails before the request is queued.
        /// </summary>
        public virtual string PersistToQueue()
        {
            DeletePersistedFile();
            string path = RequestFactory.PersistentDataFolderForQueue(this.QueueName);
            PersistedFile = Path.Combine(path, string.Format("{0}_{1}.xml", GetType().Name, Guid.NewGuid().ToString()));
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            try
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(WebServiceRequest));
                // Update persisted timestamp to current time
                PersistedDateTime = DateTime.Now;
                using (Stream st = File.Create(PersistedFile))
                {
                    serializer.WriteObject(st, this);
                }
            }
            catch (Exception exc)
            {
                DeletePersistedFile();
                Log.LogErr("Problem serializing {0}, exc = {1}",
                    GetType().FullName, exc);
                throw;
            }
            return PersistedFile;
        }
        /// <summary>
        /// Names both the queue in the manager and the folder for persisted files. For example,
        /// NetId "N7" and ServiceName "OrderServiceFS" give "N7.OrderServiceFS"; a null NetId gives
        /// just "OrderServiceFS". It throws while ServiceName is null.
        /// </summary>
        public string QueueName
        {
            get
            {
                if (ServiceName == null)
                    throw new InvalidOperationException(string.Format("{0}.ServiceName is null", GetType().Name));

                return ((NetId == null) ? ServiceName : string.Format("{0}.{1}", NetId, ServiceName));
            }
        }
        /// <summary>
        /// A ManualResetEvent stays signaled, so all current waiters and any later Wait call return
        /// at once.
        /// </summary>
        public virtual void RequestDone()
        {
            if (mDoneEvent != null)
                mDoneEvent.Set();
        }
        /// <summary>
        /// The setter lets a caller supply its own factory; otherwise a WebServiceRequestFactory is
        /// created on first access.
        /// </summary>
        public IWebServiceRequestFactory RequestFactory
        {
            get
            {
                if (mRequestFactory == null)
                    mRequestFactory = new WebServiceRequestFactory();
                return mRequestFactory;
            }
            set
            {
                mRequestFactory = value;
            }
        }
        public bool ShouldPersist
        {
            get { return (Type == WebServiceRequestType.MUST_DELIVER); }
        }
        /// <summary>
        /// Replaces the saved time with the file's creation time; without a file the value is left
        /// as it is.
        /// </summary>
        public void UpdatePersistedDateTime()
        {
            if (PersistedFile != null)
                PersistedDateTime = File.GetCreationTime(PersistedFile);
        }
        public virtual void Wait()
        {
            if (mDoneEvent != null)
                mDoneEvent.WaitOne();
        }

        #region Private
        public Velneto.RetailPlatform.Instrumentation.ITraceLoggingHelper Log
        {
            get
            {
                if (mLog == null)
                    mLog = new Logger("WebServiceCall: ");
                return mLog;
            }
        }

        public virtual bool PropagateCommunicationFailures
        {
            get { return true; }
        }

        /// <summary>
        /// Makes null visible in log messages as the word "null".
        /// </summary>
        protected static string StringOrNull(string s)
        {
            return (s == null) ? "null" : s;
        }

        protected static string StringOrEmpty(string s)
        {
            return (s == null) ? "" : s;
        }

        /// <summary>
        /// Worked examples: ("A1", true, 3) gives "A1_3", ("A1", false, 3) gives "A1_0", and null
        /// or "" gives "" with no suffix.
        /// </summary>
        protected string BuildNetOrderId(string orderId, bool redoCountSpecified, int redoCount)
        {
            string retval = StringOrEmpty(orderId);
            if (retval.Length > 0)
                retval += "_" + (redoCountSpecified ? redoCount.ToString() : "0");
            return retval;
        }

        /// <summary>
        /// This is the reverse of BuildNetOrderId. It splits at the last underscore so order ids
        /// that contain underscores survive: "A_B_3" gives "A_B", 3, true. "A1_0" gives
        /// redoCountSpecified true, so ("A1", false) does not round-trip exactly. netOrderId must
        /// not be null, because Length is read first.
        /// </summary>
        protected void BreakDownNetOrderId(string netOrderId, out string orderId, out bool redoCountSpecified, out int redoCount)
        {
            if (netOrderId.Length < 1)
            {
                orderId = "";
                redoCount = 0;
                redoCountSpecified = false;
                return;
            }
            int lastUnderscore = netOrderId.LastIndexOf("_");
            if (lastUnderscore == -1)
            {
                orderId = netOrderId;
                redoCount = 0;
                redoCountSpecified = false;
                return;
            }
            orderId = netOrderId.Substring(0, lastUnderscore);
            try
            {
                // Convert.ToInt32 throws on a non-numeric or too-large suffix. For example, "A_x"
                // ends in the catch below with orderId "A", redoCount 0, not specified, and a
                // warning logged.
                redoCount = Convert.ToInt32(netOrderId.Substring(lastUnderscore + 1));
                redoCountSpecified = true;
            }
            catch (Exception exc)
            {
                Log.LogWarn("Failed to parse redoCount from netOrderId \"{0}\" (\"{1}\")",
                    StringOrNull(netOrderId), StringOrNull(exc.GetType().ToString()));
                redoCount = 0;
                redoCountSpecified = false;
            }
        }
        #endregion
        #region For Testing
        /// <summary>
        /// Replaces the logger shared by every request instance, not just one.
        /// </summary>
        internal static void SetLoggerForTesting(ITraceLoggingHelper log)
        {
            mLog = log;
        }
        #endregion
    }

    /// <summary>
    /// Executes the web service requests: one queue and one worker thread per queue name (service and net), so that
    /// the requests of a queue go out in the order they were added. A communication failure is retried as
    /// ExceptionHelper.ShouldRetry says; a request that must be delivered is persisted when it is added and its file
    /// is deleted once the service has taken it (it stays for the next start when the service can't be reached).
    /// A newer updateable request replaces the queued one it makes obsolete.
    /// </summary>
    internal class WebServiceRequestQueueManager
    {
        private static readonly object mInstanceLock = new object();
        private static WebServiceRequestQueueManager mInstance;

        private readonly object mLock = new object();
        /// <summary>
        /// Keyed by QueueName. This code never removes an entry, so each queue and its thread live
        /// as long as the process.
        /// </summary>
        private readonly Dictionary<string, RequestQueue> mQueues = new Dictionary<string, RequestQueue>();

        public static WebServiceRequestQueueManager Instance
        {
            get
            {
                lock (mInstanceLock)
                {
                    if (mInstance == null)
                        mInstance = new WebServiceRequestQueueManager();
                    return mInstance;
                }
            }
        }

        /// <summary>
        /// Queues the request; it is executed on its queue's thread.
        /// </summary>
        public void Add(IWebServiceRequest request)
        {
            if (request == null)
                throw new ArgumentNullException("request");
            // QueueFor runs before PersistToQueue, so when the queue is new, the factory is asked
            // to depersist before this request's own file exists.
            RequestQueue queue = QueueFor(request.QueueName, request.RequestFactory);
            if (request.ShouldPersist)
                request.PersistToQueue();
            queue.Add(request);
        }

        /// <summary>
        /// Queues the request and waits until it has been executed.
        /// </summary>
        public void AddAndWait(IWebServiceRequest request)
        {
            Add(request);
            // Blocks until RequestDone. An updateable request made obsolete by a later one returns
            // here with SUCCESS without having been called.
            request.Wait();
        }

        private RequestQueue QueueFor(string queueName, IWebServiceRequestFactory factory)
        {
            // The lock is held through depersisting, so a concurrent Add for the same name gets
            // the queue only after the restored requests are in it, and its request goes behind
            // them.
            lock (mLock)
            {
                RequestQueue queue;
                if (!mQueues.TryGetValue(queueName, out queue))
                {
                    queue = new RequestQueue(queueName);
                    mQueues.Add(queueName, queue);
                    // the requests that were persisted and not delivered before go out first
                    if (factory != null)
                        factory.DepersistRequestsForQueue(queueName, queue.Add);
                }
                return queue;
            }
        }

        private class RequestQueue
        {
            private readonly LinkedList<IWebServiceRequest> mRequests = new LinkedList<IWebServiceRequest>();
            /// <summary>
            /// Set calls made while the worker is busy collapse into one signal. Run drains the
            /// list through Next before it waits again, so no request is missed.
            /// </summary>
            private readonly AutoResetEvent mAdded = new AutoResetEvent(false);
            private readonly Thread mThread;

            public RequestQueue(string name)
            {
                mThread = new Thread(Run);
                // A background thread does not keep the process alive. Requests still in memory
                // are then not executed; only persisted files remain.
                mThread.IsBackground = true;
                mThread.Name = "WebServiceRequestQueue " + name;
                mThread.Start();
            }

            public void Add(IWebServiceRequest request)
            {
                lock (mRequests)
                {
                    // Only the new request can make queued ones obsolete. The request the worker
                    // is currently executing has already left the list and is never replaced. A
                    // removed request counts as SUCCESS, loses its file and releases its waiter.
                    if (request.Type == WebServiceRequestType.UPDATEABLE)
                    {
                        LinkedListNode<IWebServiceRequest> node = mRequests.First;
                        while (node != null)
                        {
                            // Taken before Remove, because a removed node's Next becomes null.
                            LinkedListNode<IWebServiceRequest> next = node.Next;
                            if (node.Value.GetType() == request.GetType() && request.IsObsolete(node.Value))
                            {
                                mRequests.Remove(node);
                                node.Value.Result = ResultCode.SUCCESS;
                                node.Value.DeletePersistedFile();
                                node.Value.RequestDone();
                            }
                            node = next;
                        }
                    }
                    mRequests.AddLast(request);
                }
                // Signaled after the lock is released, so the woken worker can take the list lock
                // at once.
                mAdded.Set();
            }

            private IWebServiceRequest Next()
            {
                lock (mRequests)
                {
                    if (mRequests.Count == 0)
                        return null;
                    IWebServiceRequest request = mRequests.First.Value;
                    mRequests.RemoveFirst();
                    return request;
                }
            }

            private void Run()
            {
                while (true)
                {
                    IWebServiceRequest request = Next();
                    if (request == null)
                    {
                        mAdded.WaitOne();
                        continue;
                    }
                    Execute(request);
                }
            }

            /// <summary>
            /// The try number starts at 1 and is passed to ShouldRetry. This loop itself adds no
            /// delay between tries. The file is kept only when the final result is
            /// WEB_COMMUNICATION_FAILURE. The catch keeps the worker thread alive, and finally
            /// always releases waiters.
            /// </summary>
            private static void Execute(IWebServiceRequest request)
            {
                try
                {
                    ResultCode result;
                    int tryNumber = 1;
                    while (true)
                    {
                        result = request.Execute();
                        if (request.HasOneTry || !ExceptionHelper.ShouldRetry(result, tryNumber, request))
                            break;
                        tryNumber++;
                    }
                    request.Result = result;
                    if (result != ResultCode.WEB_COMMUNICATION_FAILURE)
                        request.DeletePersistedFile();
                }
                catch (Exception e)
                {
                    request.Result = ResultCode.INTERNAL_ERROR;
                    request.Log.LogErr("Unexpected exception executing {0}: {1}", request.Description, e);
                }
                finally
                {
                    request.RequestDone();
                }
            }
        }
    }

    /// <summary>
    /// Hands the WebServiceRequest_* classes the client ("wrapper") of a Net2Retail service on a net, and the version of
    /// the service's API. The address, credentials and service namespace (its API version, e.g. ".../v1_0/...") come
    /// from the Net2Retail settings (Net2RetailConfigData: Net2RetailDynamic\Services\SERVICE\NETID); a service
    /// without a namespace in the settings is v1_0. A client is kept per service and net until it faults.
    /// </summary>
    internal static class WebServiceWrapperCache
    {
        private const string DEFAULT_VERSION = "v1_0";

        private static readonly object mLock = new object();
        private static readonly Dictionary<string, ICommunicationObject> mWrappers = new Dictionary<string, ICommunicationObject>();
        private static readonly Dictionary<string, string> mVersions = new Dictionary<string, string>();
        private static string mRepositoryUsername;
        private static string mRepositoryPassword;

        /// <summary>
        /// The key is, for example, "OrderServiceFS|N7", or "OrderServiceFS|" for a null net. A
        /// cached client is reused while Created or Opened; any other state drops and aborts it,
        /// and a new one is built. Everything, including reading the configuration, runs under one
        /// lock.
        /// </summary>
        public static ResultCode GetWrapper(string serviceName, string netId, out object wrapper, out string version)
        {
            wrapper = null;
            version = null;
            string key = serviceName + "|" + (netId ?? "");
            lock (mLock)
            {
                ICommunicationObject cached;
                if (mWrappers.TryGetValue(key, out cached))
                {
                    if (cached.State == CommunicationState.Created || cached.State == CommunicationState.Opened)
                    {
                        wrapper = cached;
                        version = mVersions[key];
                        return ResultCode.SUCCESS;
                    }
                    mWrappers.Remove(key);
                    cached.Abort();
                }

                string url, endpointName, username, password, securityKey;
                Net2RetailConfigData config = new Net2RetailConfigData();
                try
                {
                    // Only ArgumentException is mapped to MISSING_CONFIGURATION_DATA; other
                    // exceptions reach the caller.
                    config.GetServiceInfo(serviceName, netId, out url, out endpointName, out username, out password, out securityKey);
                }
                catch (ArgumentException)
                {
                    return ResultCode.MISSING_CONFIGURATION_DATA;
                }
                if (string.IsNullOrEmpty(url))
                    return ResultCode.MISSING_CONFIGURATION_DATA;

                // Once UpdateRepositoryServiceCredentials has supplied a username, it overrides
                // the configured credentials for both repository service names.
                if (IsRepository(serviceName) && !string.IsNullOrEmpty(mRepositoryUsername))
                {
                    username = mRepositoryUsername;
                    password = mRepositoryPassword;
                }
                if (string.IsNullOrEmpty(password))
                    password = securityKey;

                version = VersionOf(config.ServiceNamespace(serviceName, netId));
                // For another version, the result is SUCCESS with a null wrapper and the version
                // set. Nothing is cached, so each call reads the configuration again.
                if (version != DEFAULT_VERSION)
                {
                    // the tree holds the clients of the v1_0 APIs only; the request says it does not support another
                    wrapper = null;
                    return ResultCode.SUCCESS;
                }

                // NewClient returns null for a service name it doesn't know, which is reported as
                // missing configuration.
                ICommunicationObject client = NewClient(serviceName, BindingFor(url, username), new EndpointAddress(url), username, password);
                if (client == null)
                    return ResultCode.MISSING_CONFIGURATION_DATA;
                mWrappers[key] = client;
                mVersions[key] = version;
                wrapper = client;
                return ResultCode.SUCCESS;
            }
        }

        /// <summary>
        /// Credentials the repository handed out at registration; they replace the configured ones for its calls.
        /// </summary>
        public static void UpdateRepositoryServiceCredentials(string username, string password, string securityKey)
        {
            lock (mLock)
            {
                mRepositoryUsername = username;
                mRepositoryPassword = string.IsNullOrEmpty(password) ? securityKey : password;
                List<string> repositoryKeys = new List<string>();
                foreach (string key in mWrappers.Keys)
                {
                    if (IsRepository(key.Substring(0, key.IndexOf('|'))))
                        repositoryKeys.Add(key);
                }
                foreach (string key in repositoryKeys)
                {
                    mWrappers[key].Abort();
                    mWrappers.Remove(key);
                }
            }
        }

        private static bool IsRepository(string serviceName)
        {
            return serviceName == "RepositoryService" || serviceName == "BootstrapRepositoryService";
        }

        /// <summary>
        /// The version must sit between slashes. For example, "a/v1_2/b" gives "v1_2", "a/v_2_0/b"
        /// gives "v2_0", and a namespace with no match gives v1_0.
        /// </summary>
        private static string VersionOf(string serviceNamespace)
        {
            if (string.IsNullOrEmpty(serviceNamespace))
                return DEFAULT_VERSION;
            Match m = Regex.Match(serviceNamespace, @"/(v_?\d+_\d+)/");
            return m.Success ? m.Groups[1].Value.Replace("v_", "v") : DEFAULT_VERSION;
        }

        /// <summary>
        /// An https address gets transport security, with Basic authentication only when a username
        /// is set. The sizes and quotas are raised to int.MaxValue so large replies are not cut off
        /// by the binding's defaults.
        /// </summary>
        private static Binding BindingFor(string url, string username)
        {
            bool secure = url.StartsWith("https:", StringComparison.OrdinalIgnoreCase);
            BasicHttpBinding binding = new BasicHttpBinding(secure ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None);
            if (secure && !string.IsNullOrEmpty(username))
                binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            return binding;
        }

        /// <summary>
        /// Both repository names share one client type. The user name and password are set only
        /// when a username is given.
        /// </summary>
        private static ICommunicationObject NewClient(string serviceName, Binding binding, EndpointAddress address, string username, string password)
        {
            ICommunicationObject client;
            System.ServiceModel.Description.ClientCredentials credentials;
            switch (serviceName)
            {
                case "RepositoryService":
                case "BootstrapRepositoryService":
                    var repository = new RepositoryService_v1_0.RepositoryService_v1_0Client(binding, address);
                    client = repository; credentials = repository.ClientCredentials;
                    break;
                case "MonitoringService":
                    var monitoring = new MonitoringService_v1_0.MonitoringService_v1_0Client(binding, address);
                    client = monitoring; credentials = monitoring.ClientCredentials;
                    break;
                case "OrderServiceFS":
                    var orders = new OrderServiceFS_v1_0.OrderServiceFS_v1_0Client(binding, address);
                    client = orders; credentials = orders.ClientCredentials;
                    break;
                case "MasterDataService":
                    var masterData = new MasterDataService_v1_0.MasterDataService_v1_0Client(binding, address);
                    client = masterData; credentials = masterData.ClientCredentials;
                    break;
                case "RepositoryOrderTrackerService":
                    var repositoryTracker = new OrderTrackerService_v1_0repository.OrderTrackingService_v1_0Client(binding, address);
                    client = repositoryTracker; credentials = repositoryTracker.ClientCredentials;
                    break;
                case "NetOrderTrackerService":
                    var netTracker = new OrderTrackerService_v1_0net.OrderTrackingService_v1_0Client(binding, address);
                    client = netTracker; credentials = netTracker.ClientCredentials;
                    break;
                default:
                    return null;
            }
            if (!string.IsNullOrEmpty(username))
            {
                credentials.UserName.UserName = username;
                credentials.UserName.Password = password;
            }
            return client;
        }
    }
}
