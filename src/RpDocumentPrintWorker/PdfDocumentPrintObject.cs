/*
 * Prints PDF documents by starting a configured external program once per copy, aimed at a network
 * or local printer queue that is chosen and, for network printers, rewired through WMI for the
 * job. LoadConfiguration reads timeouts and the destination map and detects which of two printer
 * models is attached. PrintDocument holds a named mutex across the whole job: it resolves the
 * queue through GetPrinterName, applies a stored driver setting, makes the queue the default, runs
 * the copies and waits on the spooler. Its finally block restores the previous port and the
 * "Default" settings. Per-product settings come from the database, with fallback rules, and are
 * cached per identifier and destination.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Printing;
using System.Threading;
using System.Management;

using Velneto.Hop.NetworkPrinting;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.RpCommonCode;

namespace RpDocumentPrintWorker
{
    /// <summary>
    /// Provides Acrobat-pdf-specific print logic for print worker service.
    /// </summary>
    public class PdfDocumentPrintObject : DocumentPrintObjBase
    {
        /// <summary>
        /// Cached settings for one product identifier and destination pair; DevmodeConfigKey is
        /// filled after construction by GetProductProperties and stays null when no matching
        /// database row has a value.
        /// </summary>
        public class ProductProperties
        {
            public ProductProperties(string productIdentifier, string destination)
            {
                ProductIdentifier = productIdentifier;
                ProductDestination = destination;
            }

            public string ProductIdentifier { get; set; }

            public string ProductDestination { get; set; }

            public string DevmodeConfigKey { get; set; }
        }

        /// <summary>
        /// Keyed as "identifier:destination", for example "P1:Left"; entries are only added in this
        /// class, so a cached value, including a cached null, is reused for the life of the object.
        /// </summary>
        Dictionary<string, ProductProperties> ProductPropertiesMap = new Dictionary<string, ProductProperties>();
        /// <summary>
        /// Maps each value name under the PrintDestinations config key to the printer name stored
        /// in that value.
        /// </summary>
        Dictionary<string, string> PrintDestinationMap = new Dictionary<string, string>();

        private IBOFactory mBOFactory;
        /// <summary>
        /// The factory is created on first access and then reused for every property lookup.
        /// </summary>
        protected IBOFactory BOFactory
        {
            get
            {
                if (mBOFactory == null)
                {
                    mBOFactory = new BOFactory();
                }
                return mBOFactory;
            }
        }

        /// <summary>
        /// Address reported by the model-specific config class: a serial-number form, an IP form
        /// (see the prefixes below) or a plain queue name. It is reloaded at the start of every
        /// print.
        /// </summary>
        private string PrinterAddress;

        internal enum Printer
        {
            DL2100 = 0,
            DL2200 = 1,
        }
        /// <summary>
        /// Compared case-insensitively with StartsWith in GetPrinterName to choose the
        /// serial-number or IP lookup path.
        /// </summary>
        internal const string kSerialNumberPrefix = "ZFRQSN";
        internal const string kIPAddressPrefix = "ZFRQIP";

        /// <summary>
        /// Created per PrintDocument call under a fixed name, so every process in the same session
        /// that opens "HOP_PDF_SYNC" contends for the same lock; it is released and closed in the
        /// finally block.
        /// </summary>
        private Mutex mMutex;

        /// <summary>
        /// Set by LoadPrinterAddress; selects the model-specific config and lookup classes in every
        /// branch below.
        /// </summary>
        internal Printer PrinterType;

        /// <summary>
        /// All four values are read in LoadConfiguration; the defaults are 5000 ms, 2000 ms, 300000
        /// ms and true.
        /// </summary>
        private int ProcessWaitTimeInMSecs { get; set; }
        private int SpoolerWaitTimeInMSecs { get; set; }
        private int MaxSpoolerWaitTimeInMSecs { get; set; }
        private bool WaitForCurrentPrintJob { get; set; }
        /// <summary>
        /// Set by GetPrinterName; the finally block in PrintDocument restores the original queue
        /// port only when this is true.
        /// </summary>
        private bool ConnectedToNetworkDriver { get; set; }

        public PdfDocumentPrintObject(RpDocumentPrintWorker hostWorker, ILoggingHelper logger)
            : base(hostWorker, logger)
        {
        }

        public override void LoadConfiguration(string cfgKey, string mimeType)
        {
            // Runs first so that CfgKey is set and ExeFullPath resolved before the keys below are
            // read under CfgKey; the base call throws FileNotFoundException when the executable
            // cannot be found.
            base.LoadConfiguration(cfgKey, mimeType);

            ProcessWaitTimeInMSecs = Cfg.GetInt(CfgKey, "ProcessWaitTimeInMSecs", 5000);
            SpoolerWaitTimeInMSecs = Cfg.GetInt(CfgKey, "SpoolerWaitTimeInMSecs", 2000);
            MaxSpoolerWaitTimeInMSecs = Cfg.GetInt(CfgKey, "MaxSpoolerWaitTimeInMSecs", 300000);
            WaitForCurrentPrintJob = Cfg.GetBool(CfgKey, "WaitForCurrentPrintJob", true);

            // A missing PrintDestinations key is fatal: it is logged and then thrown as an
            // exception.
            if (!Cfg.KeyExists(CfgKey + @"\PrintDestinations"))
            {
                string msg = String.Format("PdfDocumentPrintObject.LoadConfiguration({0}): config set is missing the PrintDestinations key", CfgKey);
                Log.LogErr(msg);
                throw new Exception(msg);
            }

            string[] destinations = Cfg.GetValueNames(CfgKey + @"\PrintDestinations");
            // A null list of value names leaves the map empty instead of failing.
            if (destinations != null)
            {
                foreach(string destination in destinations)
                {
                    string printerName = Cfg.GetString(CfgKey + @"\PrintDestinations", destination);
                    PrintDestinationMap[destination] = printerName;
                }
            }

            // Detecting the printer here makes configuration fail with InvalidOperationException
            // when neither model answers.
            LoadPrinterAddress();
        }


        /// <summary>
        /// Tries the DL2100 first; an exception or an empty address moves on to the DL2200, and
        /// only a DL2200 failure throws.
        /// </summary>
        private void LoadPrinterAddress()
        {
            // prinName could be ZFRQSNxxxx or ZFRQIP:n.n.n.n
            EKDL2100WinConfig s_dl2100 = new EKDL2100WinConfig();
            // Cleared first so that an address from an earlier call is never reused after a failed
            // lookup.
            PrinterAddress = null;
            try
            {
                PrinterAddress = s_dl2100.GetPrinterAddress();
                PrinterType = Printer.DL2100;
            }
            catch (Exception)
            {
                PrinterAddress = null;
            }

            if (string.IsNullOrEmpty(PrinterAddress))
            {
                // DL2100 is not attached, then check if DL2200 is attached.
                EKDL2200WinConfig s_dl2200 = new EKDL2200WinConfig();
                try
                {
                    PrinterAddress = s_dl2200.GetPrinterAddress();
                    PrinterType = Printer.DL2200;
                }
                catch (Exception msg)
                {
                    throw new InvalidOperationException(String.Format("PdfDocumentPrintObject.PrintDocument => Unable to get printer name ( {0} )", msg.Message));
                }
            }
        }


        /// <summary>
        /// Forks a process to print document.
        /// </summary>
        /// <param name="docFilename">Document filename (fully qualified pathname).</param>
        public override void PrintDocument(IRow productBO, string docFilename, string productIdentifier, string destination, int nCopies, string taskName)
        {
            // Not owned when created; ownership is taken by WaitOne inside the try block.
            mMutex = new Mutex(false, "HOP_PDF_SYNC");

            // Detecting again on every job picks up a printer that was swapped since
            // configuration.
            LoadPrinterAddress();

            // Trace call in/outs since pdf printing is highly variable
            string tracelogMsg = String.Format("PdfDocumentPrintObject.PrintDocument(productId={0}, filename=\"{1}\", productIdentifier=\"{2}\", destination=\"{3}\", nCopies={4})",
                                                productBO.Id.ToString(), docFilename, productIdentifier, destination, nCopies);
            Log.LogInfo("Entering {0} to Printer type={1} address={2}",
                tracelogMsg, PrinterType, PrinterAddress);

            // Written before the wait on the mutex, so the product shows IN_PROGRESS while it is
            // queued behind other jobs.
            UpdateProductStatus(productBO, CompletionStatus.IN_PROGRESS);

            // Runs before the try block, so an exception here propagates without the ABORTED
            // update and without the cleanup in finally.
            ProductProperties pp = GetProductProperties(productIdentifier, destination);
            // Stays null until GetPrinterName runs; with a null name WaitUntilIdle uses the
            // default queue and LoadDriverSettings returns without doing anything.
            string printerName = null;
            string prevPort = null;
            
            

            try
            {
                Log.LogInfo("Waiting for HOP_PDF_SYNC mutex.");
                // Blocks with no timeout until any other holder of the named mutex releases it.
                mMutex.WaitOne();
                Log.LogInfo("Got HOP_PDF_SYNC mutex.");

                // printerName is still null here, so this waits for the current default print
                // queue (possibly the one an earlier job made default) to drain.
                WaitUntilIdle(printerName);

                UpdateTaskStatus(productBO, taskName);

                // Get the Net Direct (IP address) printer that has print queue attached
                // Change its port to a new preconfigured port
                // Find the queue that has the new port attached
                // and get the printer name
                string printerModelName;
                // The chosen string is passed to GetPrinterName as the name of the TCP/IP port
                // that the queue is switched to.
                if (PrinterType == Printer.DL2100)
                {
                    printerModelName = "DL2100_NetDirect";
                }
                else
                {
                    printerModelName = "DL2200_NetDirect";
                }
                
                // For a network address this also rewrites the named port's host address and swaps
                // the queue onto that port, returning the old port in prevPort.
                GetPrinterName(PrinterAddress, out printerName, out prevPort, printerModelName);

                // load Printer Driver setting
                LoadDriverSettings(printerName, pp.DevmodeConfigKey);

                // The {drivername} placeholder is replaced with an empty string below, so the
                // arguments name no printer; making this queue the default is what points the job
                // at it.
                myPrinters.SetDefaultPrinter(printerName);

                int nCopiesCompleted = 0;
                // When nCopies is zero or negative no copy runs and the product is still marked
                // COMPLETED after the finally block.
                for(int i = 0; i < nCopies; i++)
                {
                    Log.LogInfo("Starting copy #{0} in {1}", (i + 1), tracelogMsg);

                    using (Process proc = new Process())
                    {
                        proc.StartInfo.FileName = ExeFullPath;
                        // Placeholders are plain text substitutions: a format of "-p
                        // \"{filename}\" {drivername}" with C:\d\a.pdf becomes "-p \"C:\d\a.pdf\"
                        // ".
                        proc.StartInfo.Arguments = ArgumentsFormat.Replace(@"{filename}", docFilename);
                        proc.StartInfo.Arguments = proc.StartInfo.Arguments.Replace(@"{drivername}", string.Empty);
                        proc.StartInfo.Verb = "Print";
                        proc.StartInfo.RedirectStandardError = true;
                        proc.StartInfo.RedirectStandardOutput = true;
                        proc.StartInfo.UseShellExecute = false;
                        proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        proc.StartInfo.CreateNoWindow = true;

                        // Start executable process.
                        proc.Start();

                        Log.LogInfo("Waiting for Process to exit for copy #{0} in {1}", (i + 1), tracelogMsg);
             
                        // Returns after at most ProcessWaitTimeInMSecs even if the program is
                        // still running; the copy is counted either way and any leftover process
                        // is killed below.
                        proc.WaitForExit(ProcessWaitTimeInMSecs);

                        proc.Close();
                    }

                    Log.LogInfo("Finishing copy #{0} in {1}", (i + 1), tracelogMsg);

                    nCopiesCompleted++;
                    // Written to the database per copy, so after a failure partway through the
                    // loop numberfulfilled reflects the copies already done.
                    UpdateCopyCount(productBO, 1);

                    if (WaitForCurrentPrintJob)
                    {
                        // Holds the mutex until the queue drains or the maximum wait passes, so
                        // the next job does not switch ports while this one is still spooling.
                        WaitUntilIdle(printerName);
                    }

                    // Forcibly kill acrobat process since the AcroRd32 process
                    // may stay hanging around after it has was requested to exit.
                    KillProcess();
                }
            }
            catch (Exception)
            {
                // In case of error, mark product printing as failed (re-throw).
                UpdateProductStatus(productBO, CompletionStatus.ABORTED);

                // The rethrow skips the COMPLETED update after the finally block, leaving the
                // status at ABORTED.
                throw;
            }
            finally
            {
                // Cleanup errors are swallowed so that the mutex release below is always reached.
                try
                {
                    KillProcess();

                    // Passing prevPort as the new port puts the queue back on its original port;
                    // the port it replaces is written to portString and discarded.
                    if (ConnectedToNetworkDriver)
                    {
                        // Reset printer queue to use the previous port.
                        string portString = null;
                        CacheAndSetPort(printerName, ref portString, prevPort);
                    }

                    //make sure we restore the original settings
                    LoadDriverSettings(printerName, "Default");
                }
                catch { }

                // Release and close happen even after a failure, so a later job in any process can
                // acquire the mutex.
                mMutex.ReleaseMutex();
                mMutex.Close();
            }

            // Mark product as fulfilled
            UpdateProductStatus(productBO, CompletionStatus.COMPLETED, printerName);
        }


        /// <summary>
        /// Kill the acrobat process.
        /// </summary>
        void KillProcess()
        {
            try 
            {
                // Matches every process with this name on the machine, not only the ones this
                // object started.
                Process[] prs = Process.GetProcessesByName("AcroRd32");

                // Kill all processes still hanging around.
                foreach (Process pr in prs)
                {
                    try
                    {
                        // Gives each process up to ProcessWaitTimeInMSecs to settle;
                        // InvalidOperationException, thrown for example when the process has no
                        // message loop or has exited, is ignored.
                        pr.WaitForInputIdle(ProcessWaitTimeInMSecs);
                    }
                    catch (InvalidOperationException) { }

                    if (!pr.HasExited)
                    {
                        pr.Kill();
                        // Waits without a timeout for the killed process to end.
                        pr.WaitForExit();
                    }
                }
            }
            catch { }
        }

        // after print jobs are submitted to print queue, we need to wait for it to 
        // be spooled. PrintServer 1.0 does not allow us to check if the job has 
        // spooled but PrintServer 2.0 allows us to do so.
        private void WaitUntilIdle(string printerName)
        {
            PrintServer ps = new PrintServer();
            PrintQueue selectedQueue = null;

            // An empty name means the default queue; otherwise the first local queue with an
            // exactly equal name is used, and when none matches the method returns at once.
            if (string.IsNullOrEmpty(printerName))
                selectedQueue = LocalPrintServer.GetDefaultPrintQueue();
            else
                selectedQueue = ps.GetPrintQueues().FirstOrDefault(q => q.Name == printerName);

            if(selectedQueue != null)
            {
                Stopwatch waitTime = new Stopwatch();
                waitTime.Start();

                bool keepWaiting = true;
                do
                {
                    // The elapsed time is checked before each sleep, so with the defaults it polls
                    // every 2000 ms and gives up at the first check at or after 300000 ms, up to
                    // one sleep later than the limit.
                    if (selectedQueue.NumberOfJobs == 0 || waitTime.ElapsedMilliseconds >= MaxSpoolerWaitTimeInMSecs)
                    {
                        keepWaiting = false;
                        waitTime.Stop();
                        break;
                    }
                    else
                    {
                        Thread.Sleep(SpoolerWaitTimeInMSecs);
                        // Refresh is needed because NumberOfJobs is a cached value that does not
                        // update by itself.
                        selectedQueue.Refresh();
                    }
                }
                while (keepWaiting);
            }
        }

        // Change some printer settings
        private void LoadDriverSettings(string driverName, string settingName)
        {
            // A null setting name, such as a product with no DevmodeConfigKey row, leaves the
            // driver settings unchanged.
            if (string.IsNullOrEmpty(driverName) ||
                settingName == null)
            {
                return;
            }

            try
            {
                // Loads the named saved settings as the queue's default driver settings through
                // the config class for the detected model.
                if (PrinterType == Printer.DL2100)
                {
                    EKDL2100WinConfig dl2100 = new EKDL2100WinConfig();
                    dl2100.SetDefaultDevmodeFromFile(driverName, settingName);
                }
                else
                {
                    EKDL2200WinConfig dl2200 = new EKDL2200WinConfig();
                    dl2200.SetDefaultDevmodeFromFile(driverName, settingName);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private ProductProperties GetProductProperties(string productIdentifier, string destination)
        {
            ProductProperties productProperties = null;
            // Found values and missing values (null DevmodeConfigKey) are both cached, so each
            // pair is looked up in the database at most once.
            string productKey = productIdentifier + ':' + destination;
            if (ProductPropertiesMap.ContainsKey(productKey))
            {
                productProperties = ProductPropertiesMap[productKey];
            }
            else
            {
                productProperties = new ProductProperties(productIdentifier, destination);
                productProperties.DevmodeConfigKey = (string)GetProductProperty("DevmodeConfigKey", productIdentifier, destination);
                ProductPropertiesMap[productKey] = productProperties;
            }
            return productProperties;
        }

        private static string EscapeFilterValue(string value)
        {
            // Doubles single quotes so a value stays inside its quoted filter literal, for example
            // it's becomes it''s.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Queries are tried in order: the exact destination, then a NULL destination, then an
        /// empty destination; the first query that returns rows wins. For P1 with destination Left
        /// and only a NULL-destination row, the second query supplies the value.
        /// </summary>
        public object GetProductProperty(string propertyName, string productIdentifier, string destination)
        {
            IRowCollectionBase productPropertyCollectionBO = BOFactory.GetBO("ProductPropertyCollection") as IRowCollectionBase;

            string safeIdentifier = EscapeFilterValue(productIdentifier);
            string safeDestination = EscapeFilterValue(destination);
            string safePropertyName = EscapeFilterValue(propertyName);

            IRow[] rows = null;
            rows = productPropertyCollectionBO.GetRows(false,
                                    string.Format("[ProductIdentifier] = '{0}' AND [Destination] = '{1}' AND [PropertyName] = '{2}'", safeIdentifier, safeDestination, safePropertyName));
            if (rows.Count() == 0)
            {
                rows = productPropertyCollectionBO.GetRows(false,
                                    string.Format("[ProductIdentifier] = '{0}' AND [Destination] IS NULL AND [PropertyName] = '{1}'", safeIdentifier, safePropertyName));
            }
            if (rows.Count() == 0)
            {
                rows = productPropertyCollectionBO.GetRows(false,
                                    string.Format("[ProductIdentifier] = '{0}' AND [Destination] = '' AND [PropertyName] = '{1}'", safeIdentifier, safePropertyName));
            }
            // More than one row from the winning query is an error instead of an arbitrary choice.
            if (rows.Count() > 1)
            {
                throw new Exception(string.Format("ProductIdentifier ({0}) has more than one ProductProperty row with PropertyName = {1}", productIdentifier, propertyName));
            }
            // A missing row, a null value and an empty string all yield null.
            if (rows.Count() == 0 || rows[0]["PropertyValue"] == null || ((string)rows[0]["PropertyValue"]).IsEmpty())
            {
                return null;
            }
            else
            {
                return rows[0]["PropertyValue"];
            }
        }

        // Given a printer address, return a printer name. If the printerAddress is
        // actually a printer queue name, just return that name. If it is a serial
        // number or an IP number, look up the Print Queue for the pureNet driver.
        // At the same time, swap a format port to be used for Print Job, and return
        // the previous port as well.
        private void GetPrinterName(string printerAddress, out string printerName, out string previousPort, string newPort)
        {
            // printName could be ZFRQSNxxxx or ZFRQIP:n.n.n.n
            string pureIPAddress = null;

            // Reset on every call so the finally block in PrintDocument does not act on a value
            // left from an earlier job.
            ConnectedToNetworkDriver = false;

            previousPort = null;
            printerName = null;
            if (printerAddress.StartsWith(kSerialNumberPrefix, true, null))
            {
                ConnectedToNetworkDriver = true;
                // Takes the text after the last colon: "ZFRQSN:1234" gives "1234", while
                // "ZFRQSN1234" has no colon and is passed whole.
                string serialNumber = printerAddress.Split(':').Last();

                // Lookup Printers using serial number;
                pureIPAddress = GetIPAddressFromSerialNumber(serialNumber);
            }
            else if (printerAddress.StartsWith(kIPAddressPrefix, true, null))
            {
                ConnectedToNetworkDriver = true;
                pureIPAddress = printerAddress.Split(':').Last();

                // Verify if IP exists
                pureIPAddress = VerifyIPAddress(pureIPAddress);
            }
            else
            {
                // This is locally connected printer.
                printerName = printerAddress;
            }

            if (ConnectedToNetworkDriver)
            {
                // The queue is found by printer model, not by address; the address only decides
                // which IP the port is set to.
                if (PrinterType == Printer.DL2100)
                {
                    EKDL2100WinConfig printer = new EKDL2100WinConfig();
                    printerName = printer.GetPrinterNameOfNetPrinterModel(VelnetoOkidataPrinterModel.DL2100);

                }
                else
                {
                    EKDL2200WinConfig printer = new EKDL2200WinConfig();
                    printerName = printer.GetPrinterNameOfNetPrinterModel(VelnetoOkidataPrinterModel.DL2200);

                }
                if (!string.IsNullOrEmpty(printerName))
                {
                    // From queue, get its driver, get current port used, and override the port with
                    // a default port prepared at the installation time.
                    previousPort = ChangeDriverPortAndPortIPAddress(printerName, previousPort, newPort, pureIPAddress);
                }
                else
                    throw new Exception(string.Format("Unable to change printer port({0}) and address({1}), because printername is empty or null", newPort, pureIPAddress));
            }
        }

        /// <summary>
        /// The order matters: the port is pointed at the new IP first, and then the queue is moved
        /// onto that port while its old port is captured and returned.
        /// </summary>
        private string ChangeDriverPortAndPortIPAddress(string printerName, string previousPort, string newPort, string IPAddress)
        {
            // Those two work together. Make the port point to the new IP address
            // and tell the printer to use the new IP address for the port.
            ChangePrinterPortIpAddress(newPort, IPAddress);
            CacheAndSetPort(printerName, ref previousPort, newPort);

            return previousPort;
        }

        private string GetIPAddressFromSerialNumber(string serialNumber)
        {
            string sn = null;
            string[] snList = null;
            string snListString;

            // SerialNumbers is a semicolon-separated list; the serial must match an entry exactly
            // and case-sensitively, so "A1;B2" with "B2" goes on to the IP lookup while "b2"
            // returns null.
            if (PrinterType == Printer.DL2100)
            {
                EKDL2100Bonjour printer1 = new EKDL2100Bonjour();
                snListString = printer1.SerialNumbers;
            }
            else
            {
                EKDL2200Bonjour printer = new EKDL2200Bonjour();
                snListString = printer.SerialNumbers;
            }
            if (!string.IsNullOrEmpty(snListString))
            {
                snList = snListString.Split(';');
                if (snList != null)
                {
                    sn = snList.FirstOrDefault(x => x == serialNumber);
                }
            }

            string ipAddress = null;

            if (!string.IsNullOrEmpty(sn))
            {
                if (PrinterType == Printer.DL2100)
                {
                    EKDL2100Bonjour printer1 = new EKDL2100Bonjour();
                    ipAddress = printer1.GetIPAddressOfPrinterSN(sn);
                }
                else
                {
                    EKDL2200Bonjour printer = new EKDL2200Bonjour();
                    ipAddress = printer.GetIPAddressOfPrinterSN(sn);
                }
            }

            return ipAddress;
        }

        private string VerifyIPAddress(string IPAddress)
        {
            string ipListString;
            if (PrinterType == Printer.DL2100)
            {
                EKDL2100Bonjour printer1 = new EKDL2100Bonjour();
                ipListString = printer1.IPAddresses;
            }
            else
            {
                EKDL2200Bonjour printer = new EKDL2200Bonjour();
                ipListString = printer.IPAddresses;
            }

            string[] ipList = null;
            string ipAddress = null;

            if (!string.IsNullOrEmpty(ipListString))
            {
                ipList = ipListString.Split(';');
                if (ipList != null)
                {
                    ipAddress = ipList.FirstOrDefault(x => x == IPAddress);
                }
            }
            return ipAddress;
        }

        private static string EscapeWqlValue(string value)
        {
            // Backslashes are doubled before quotes are escaped; the other order would double the
            // backslashes added for the quotes. For example, a\b'c becomes a\\b\'c.
            return value == null ? null : value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// Cache the port in use by printerName, and set the new port (or the HP default port) to
        /// the printer.
        /// </summary>
        /// <param name="printerName"></param>
        /// <param name="previousPort"></param>
        /// <param name="newPort"></param>
        /// <returns></returns>
        private bool CacheAndSetPort(string inPrinterName, ref string previousPort, string newPort)
        {
            // This could be just a queue name w/o \server name, or 
            // queue name with \server name. If contains '\', we split it and get the right.
            // It aactually format is a little complicated than that. if it is a remote queue,
            // it is '\\servername\queueName'
            //
            // Better way is to query the PrintQueus in .NET, but then I need to use
            // another name space. sigh....
            //
            string printerName = "";
            // A remote queue name such as \\srv\Queue1 is reduced to its last segment, Queue1.
            if (inPrinterName.Contains('\\'))
            {
                string[] parts = inPrinterName.Split('\\');
                printerName = parts[parts.Length - 1];
            }
            else
                printerName = inPrinterName;

            ManagementScope scope = new ManagementScope("\\root\\cimv2");
            scope.Connect();

            // LIKE with a leading % matches any printer whose name ends with the given text, so
            // both "Queue1" and "Office Queue1" would be updated.
            ManagementObjectSearcher oSearcher = new ManagementObjectSearcher(
                string.Format("SELECT * from Win32_Printer WHERE Name LIKE '%{0}'", EscapeWqlValue(printerName)));

            ManagementObjectCollection oReturnCollection = oSearcher.Get();
            if (oReturnCollection.Count == 0)
                return false;

            // With several matches previousPort ends up holding the last match's port; the loop
            // stops without changes at the first printer that reports no port.
            foreach (ManagementObject oReturn in oReturnCollection)
            {
                previousPort = oReturn["PortName"] as string;
                if (string.IsNullOrEmpty(previousPort))
                    break;

                oReturn["PortName"] = newPort;
                oReturn.Put();
            }

            // False when no printer matched or the last port read was empty.
            if (string.IsNullOrEmpty(previousPort))
                return false;

            return true;
        }

        // Based on port given, fid and change its ip address.
        private bool ChangePrinterPortIpAddress(string portName, string ipAddress)
        {
            bool ret = false;
            ManagementScope scope = new ManagementScope("\\root\\cimv2");
            scope.Connect();

            // Suffix match on TCP/IP ports; every matching port gets the new host address, and the
            // method returns true if at least one was updated.
            ManagementObjectSearcher oSearcher = new ManagementObjectSearcher(
                string.Format("SELECT * from Win32_TCPIPPrinterPort WHERE Name LIKE '%{0}'", EscapeWqlValue(portName)));

            ManagementObjectCollection oReturnCollection = oSearcher.Get();
            if (oReturnCollection.Count != 0)
            {
                foreach (ManagementObject oReturn in oReturnCollection)
                {
                    string hostAddress = oReturn["HostAddress"] as string;

                    oReturn["HostAddress"] = ipAddress;
                    oReturn.Put();
                    ret = true;
                }
            }

            return ret;
        }
    }
}
