using System;

using Velneto.RetailPlatform.BusinessObjects;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace RpDocumentPrintWorker
{
	/// <summary>
	/// Provides abstract base class for DocumentPrintObject. Inheriting classes
    /// override PrintDocument() to provide document type specific print logic.
	/// </summary>
    public abstract class DocumentPrintObjBase : IPrintDocument
    {
        public abstract void PrintDocument(IRow productBO, string docFilename, string productIdentifier,  string destination, int nCopies, string taskName);

        protected ILoggingHelper Log { get; private set; }

        public DocumentPrintObjBase(RpDocumentPrintWorker hostWorker, ILoggingHelper logger)
        {
            HostWorker = hostWorker;
            Log = logger;
        }

        protected void UpdateCopyCount(IRow productBO, int nCopiesCompleted)
        {
            if(productBO != null)
            {
                int numberfulfilled =  (int)productBO["numberfulfilled"];
                productBO["numberfulfilled"] = numberfulfilled + nCopiesCompleted;
                productBO.Update();
            }
            else
            {
                Log.LogWarn("Unable to update numberfulfilled for product because the productBO parameter is null. This is a logic error!");
            }
        }

        public void UpdateProductStatus(IRow productBO, CompletionStatus completionStatus, string printerName = null)
        {
            if (productBO != null)
            {
                productBO["completionstatus"] = completionStatus;

                if (completionStatus == CompletionStatus.COMPLETED)
                {
                    productBO["datefulfilled"] = System.DateTime.Now;

                    if(printerName != null)
                    {
                        productBO["printer"] = printerName.Substring(0, Math.Min(printerName.Length, 64));
                    }

                    uint slotNumber = HostWorker.GetLocalSlotNumber();
                    if (slotNumber != uint.MaxValue)
                    {
                        try
                        {
                            productBO["slotwherefulfilled"] = slotNumber;
                        }
                        catch (Exception msg)
                        {
                            Log.LogWarn("Exception caught when updating slot where fulfilled in database for product with id = {0} in order with id = {1} and slot where fulfilled = {2}:\n{3}", productBO.Id.ToString(), Convert.ToString(productBO["orderid"]), slotNumber, msg.ToString());
                        }
                    }
                }

                productBO.Update();
            }
            else
            {
                Log.LogWarn("Unable to update completeStatus for product because the productBO parameter is null. This is a logic error!");
            }
        }

        public void UpdateTaskStatus(IRow productBO, string taskName)
        {
            //sometimes tasks need to be updated in the database, especially for mock mode
            if (productBO != null && !string.IsNullOrWhiteSpace(taskName))
            {
                // Don't get any other values from productBO because calling a bo getter when in Dispose or Dispose must be called first.
                int orderID = (int)productBO["orderid"];
                HostWorker.UpdateTaskStatus(orderID, taskName);
            }
            else
            {
                Log.LogWarn("Unable to update taskStatus for product because either the productBO parameter is null or the taskName parameter is null. This is a logic error!");
            }
        }

        /// <summary>
        /// Gets or sets the host worker.
        /// </summary>
        /// <value>The host worker.</value>
        public RpDocumentPrintWorker HostWorker
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets the configuration key for this document print object.
        /// </summary>
        public string CfgKey
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets the full path and filename for the print program to be executed.
        /// </summary>
        public string ExeFullPath
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets the file extension for documents that print program should process.
        /// </summary>
        public string DocExtension
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets the format specification for command line arguments send to printing process.
        /// </summary>
        public string ArgumentsFormat
        {
            get;
            protected set;
        }

        /// <summary>
        /// Set CfgKey and load config-driven values from it.
        /// </summary>
        /// <param name="cfgKeyRoot"></param>
        public virtual void LoadConfiguration(string cfgKeyRoot, string mimeType)
        {
            CfgKey = cfgKeyRoot + @"\" + mimeType;

            ExeFullPath = Cfg.GetString(CfgKey, "ExeFullPath", string.Empty);

            ArgumentsFormat = Cfg.GetString(CfgKey, "ArgumentsFormat");

            ExeFullPath = ResolveExePath(ExeFullPath, mimeType);
        }

        private string ResolveExePath(string exeFullPath, string mimeType)
        {
            string resolvedPath = PathAccessor.Qualify(exeFullPath);

            if (System.IO.File.Exists(resolvedPath))
                return resolvedPath;

            resolvedPath = exeFullPath.Replace("{ProgramFiles}", @"C:\Program Files (x86)");

            if (System.IO.File.Exists(resolvedPath))
                return resolvedPath;

            if (!System.IO.File.Exists(exeFullPath))
                resolvedPath = exeFullPath.Replace("{ProgramFiles}", @"C:\Program Files");

            if (System.IO.File.Exists(resolvedPath))
                return resolvedPath;

            throw new System.IO.FileNotFoundException(
                string.Format("IPrintDocument.LoadConfiguration => Unable to find executable, \"{0}\", required to print documents with \"{1}\" mimeType",
                              exeFullPath, mimeType),
                exeFullPath);
        }
    }
}
