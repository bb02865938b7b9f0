using System;
using System.Collections.Generic;
using System.Threading;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.ReceiptPrinting
{
    class PrintQueue
    {
        // Primary queue, where one object is created per device.
        private static Queue<PrintJob> _queue;

        // We have one thread per queue,
        // An event to tell us if there is a job (wait on that mostly)
        // An event to tell us that print is complete (used by the Printer_OnReceiptDeviceProgress event handler)
        // A lock used by both queu methods that lock the queue, since the queue can be changed on multiple threads.
        private static Thread _printThread;
        private static AutoResetEvent _waitForJob;
        private static AutoResetEvent _waitForPrinting;
        private static object _lock = new object();
        private static bool _keepProcessing = false;

        // To log where someone else is logging or null if no logging is wanted.
        private static ILoggingHelper _log;

        // Call this to force static object creation, creates the queue when it is
        // needed, and on first object creation starts a background thread to 
        // process queue jobs in a never ending loop.
        private static Queue<PrintJob> MyQueue
        {
            get
            {
                if (_queue == null)
                {
                    _queue = new Queue<PrintJob>();
                    _keepProcessing = true;
                    _waitForJob = new AutoResetEvent(false);
                    _waitForPrinting = new AutoResetEvent(false);
                    _printThread = new Thread(ProcessJobs);
                    _printThread.Name = "Receipt PrintQueueThread";
                    _printThread.IsBackground = true;
                    _printThread.Start();
                }
                return _queue;
            }
        }

        private static void ProcessJobs()
        {
            PrintJob job;
            while (_keepProcessing)
            {
                if (_queue.Count < 1)
                {
                    _waitForJob.WaitOne();       // wait for a job that is in the queue, event is set in AddJob
                }
                if (!_keepProcessing)
                { // end the thread if we were aborted or are ending.
                    return;
                }
                job = null;
                lock (_lock)
                {
                    if (_queue.Count < 1)      // this happens if some dumbdumb exits without the lock, no job, so continue
                    {
                        continue;
                    }
                    job = _queue.Dequeue();
                }
                job.Printer.OnReceiptDeviceProgress += Printer_OnReceiptDeviceProgress;
                try
                {
                    try
                    { // now that we have a lock on a job, we start the print and wait for the user (in Printer_OnReceiptDeviceProgress) to tell
                      // us that the print job is done.  Our zombi state.
                        if (Log != null)
                        {
                            Log.LogInfo("PrintQueue.ProcessTasks -> starting print job on {0}.",
                                job.Printer.DeviceName);
                        }
                        job.Printer.PrintPages(job.Pages);

                        if (Log != null)
                        {
                            Log.LogInfo("PrintQueue.ProcessTasks -> print job returned, waiting for {0} to tell us it's done.",
                                job.Printer.DeviceName);
                        }
                        _waitForPrinting.WaitOne();  // wait for our wakeup event from the print progress event handler

                        if (Log != null)
                        {                          // If we get here, then not only the printer has us looping (zombi) since the print is done printing,
                            Log.LogInfo("PrintQueue.ProcessTasks -> {0} is done.",
                                job.Printer.DeviceName);
                        }
                    }
                    catch (Exception e)
                    { // we added a little extra logging to help us find device errors while synchronous printing
                        if (Log != null)
                        {
                            Log.LogErr("PrintQueue.ProcessTasks -> was printing pages on device {0}.{1}{2}",
                                 job != null && job.Printer != null ? job.Printer.DeviceName : "NULL", Environment.NewLine, e);
                        }
                    }
                }
                finally
                {
                    if (job != null && job.Printer != null)
                    {
                        job.Printer.OnReceiptDeviceProgress -= Printer_OnReceiptDeviceProgress;
                        job = null;
                    }
                }
                if (Log != null)
                {
                    Log.LogDebug("PrintQueue.ProcessTasks -> print job finished. Should be a message about a receipt end event"
                        + " between the printing started message and this one, if not then synchronous printing is not happening.");
                }
            }
        }

        private static void Printer_OnReceiptDeviceProgress(object sender, ReceiptProgressEventArgs e)
        {
            switch (e.EventType)
            {
                case ProgressEventType.ReceiptEnd_Cancel:
                case ProgressEventType.ReceiptEnd_Error:
                case ProgressEventType.ReceiptEnd_Success:
                    if (Log != null)
                    {
                        Log.LogDebug("PrintQueue.Printer_OnReceiptDeviceProgress -> receipt end event {0} received.", e.EventType);
                    }
                    AutoResetEvent waitForPrinting = _waitForPrinting;
                    if (waitForPrinting != null)
                    {
                        waitForPrinting.Set();   // this is the event that wakes ProcessTasks back up after printing
                    }
                    break;
            }
        }

        // stops the processing thread and releases the queue and its events
        private static void EndProcessing(object nullObject)
        {
            if (Thread.CurrentThread == _printThread)
            { // this is really for the Velneto.RetailPlatform.Receipt.Tests, it shouldn't need to be called from the thread.
                System.Threading.ThreadPool.QueueUserWorkItem(EndProcessing);
                return;
            }
            try
            {
                int spinCount = 0;
                while (_printThread != null && _printThread.IsAlive && spinCount < 10)
                {
                    _keepProcessing = false;
                    _waitForJob.Set();           // if processingthread is waiting on job to be queued for processing, we need to get it un out of that wait so we can terminate
                    _waitForPrinting.Set();      // likewise if it is waiting for a print job to report its end
                    spinCount++;
                    Thread.Sleep(100);           // when this is called by a unit test, and we are testing an app unloading thread while
                }                                // still printing, than we want the printqueue to cancel and clean up
            }
            catch
            {
            }
            finally
            {
                _printThread = null;
                _waitForJob = null;
                _waitForPrinting = null;
                _queue = null;
            }
        }

        public static ILoggingHelper Log
        {
            get { return _log; }
            set { _log = value; }
        }

        public static void AddJob(PrintJob job)
        {
            lock (_lock)
            {
                MyQueue.Enqueue(job);
                _waitForJob.Set();               // this is the event that releases ProcessTasks in its loop when it is waiting for a job to process.
            }
        }

        /// <summary>
        /// Call this to end the ProcessJobs thread. This will also kill any print jobs that are in the queue.
        /// Consider this the destructor.
        /// </summary>
        public static void EndProcessing()
        {
            EndProcessing(null);
        }
    }

    class PrintJob
    {
        object[] _pdlPages;
        IReceiptPrinterDevice _printer;

        public PrintJob(object[] pdlPages, IReceiptPrinterDevice printer)
        {
            _pdlPages = pdlPages;
            _printer = printer;
        }

        public object[] Pages
        {
            get { return _pdlPages; }
        }

        public IReceiptPrinterDevice Printer
        {
            get { return _printer; }
        }
    }
}
