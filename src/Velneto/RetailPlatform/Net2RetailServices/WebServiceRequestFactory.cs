using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    internal class WebServiceRequestFactory : IWebServiceRequestFactory
    {
        public WebServiceRequestFactory()
        {
            Serializer = new DataContractSerializer(typeof(WebServiceRequest));
        }

        //persistence helper
        private DataContractSerializer Serializer { get; set; }

        #region Logging

        ITraceLoggingHelper mLog;

        private ITraceLoggingHelper Log
        {
            get
            {
                if (mLog == null)
                {
                    mLog = new Logger("WebServiceRequestFactory: ");
                }
                return mLog;
            }
        }
        #endregion

        /// <summary>
        /// Depersist a persisted WebServiceRequest back into a WebServiceRequest object 
        /// </summary>
        /// <param name="filename">Name of the file for which to depersist WebServiceRequest object</param>
        /// <returns>IWebServiceRequest object from the file</returns>
        public IWebServiceRequest DepersistFromFile(string filename)
        {
            if (filename == null)
            {
                throw new ArgumentNullException("filename");
            }
            if (!File.Exists(filename))
            {
                throw new ArgumentException(string.Format("The filename ({0}) does not exist.", filename), "filename");
            }

            IWebServiceRequest ret;
            using (var s = File.OpenRead(filename))
            {
                ret = (IWebServiceRequest)Serializer.ReadObject(s);
                ret.RequestFactory = this;
                ret.UpdatePersistedDateTime();
            }
            return ret;
        }
        
        /// <summary>
        /// Depersist all requests for a queue and invoke the specified function on them.
        /// </summary>
        /// <param name="queueName">Name of the queue for which to depersist all WebServiceRequest files</param>
        /// <param name="action">Function to invoke on each request that is depersisted</param>
        public void DepersistRequestsForQueue(string queueName, Action<IWebServiceRequest> action)
        {
            var folder = PersistentDataFolderForQueue(queueName);
            if (!Directory.Exists(folder))
            {
                return;
            }

            var files = Directory.GetFiles(folder);
            if (files != null)
            {
                //Requests need to be processed in the order in which they originated, so we sort the file list 
                //in ascending order by when the file was created.
                foreach (var file in files.OrderBy(f => new FileInfo(f).CreationTime))
                {
                    try
                    {
                        action(DepersistFromFile(file));
                    }
                    catch (Exception ex)
                    {
                        Log.LogErr("DepersistRequestsForQueue({0}) - Problem encountered with WebServiceRequest file {1} (exc = {2})", queueName, file, ex);
                        File.Delete(file);
                    }
                }
            }
        }

        /// <summary>
        /// Root folder where all queues are persisted
        /// </summary>
        public string QueuesPersistentDataFolder
        {
            get
            {
                return PathAccessor.Qualify(Path.Combine(Cfg.GetString("Net2RetailDynamic", "PersistentDataFolder", "{system-base-root}\\Net2Retail"), "WebServiceRequestQueues"));
            }
        }

        /// <summary>
        /// Returns the full path of the folder in which a named queue's persisted WebServiceRequest data resides
        /// </summary>
        /// <param name="queueName"></param>
        /// <returns></returns>
        public string PersistentDataFolderForQueue(string queueName)
        {
            return Path.Combine(QueuesPersistentDataFolder, queueName);
        }
    }
}
