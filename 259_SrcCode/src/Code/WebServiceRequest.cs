using Velneto.RetailPlatform.Instrumentation;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Threading;

namespace Velneto.RetailPlatform.Net2RetailServices
{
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
        [DataMember]
        private string PersistedFile { get; set; }
        [DataMember]
        public bool RaiseAlarmForCommunicationFailure { get; set; }
        static private ITraceLoggingHelper mLog;
        private ManualResetEvent mDoneEvent;
        private IWebServiceRequestFactory mRequestFactory;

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
        public virtual IWebServiceRequest CommunicationCheckRequest(string netId)
        {
            return null;
        }
        public void DeletePersistedFile()
        {
            if (PersistedFile != null)
                File.Delete(PersistedFile);
        }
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
        public bool HasOneTry
        {
            get { return Type == WebServiceRequestType.VERIFY_SERVICE || Type == WebServiceRequestType.FIRE_AND_FORGET; }
        }
        public virtual bool IsObsolete(IWebServiceRequest oldReq)
        {
            return false;
        }
        protected abstract ResultCode MakeTheCall();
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
        public string QueueName
        {
            get
            {
                if (ServiceName == null)
                    throw new InvalidOperationException(string.Format("{0}.ServiceName is null", GetType().Name));

                return ((NetId == null) ? ServiceName : string.Format("{0}.{1}", NetId, ServiceName));
            }
        }
        public virtual void RequestDone()
        {
            if (mDoneEvent != null)
                mDoneEvent.Set();
        }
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

        protected static string StringOrNull(string s)
        {
            return (s == null) ? "null" : s;
        }

        protected static string StringOrEmpty(string s)
        {
            return (s == null) ? "" : s;
        }

        protected string BuildNetOrderId(string orderId, bool redoCountSpecified, int redoCount)
        {
            string retval = StringOrEmpty(orderId);
            if (retval.Length > 0)
                retval += "_" + (redoCountSpecified ? redoCount.ToString() : "0");
            return retval;
        }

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
        internal static void SetLoggerForTesting(ITraceLoggingHelper log)
        {
            mLog = log;
        }
        #endregion
    }
}
