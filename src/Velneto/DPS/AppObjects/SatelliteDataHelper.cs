namespace Velneto.DPS.AppObjects
{
    using Velneto.RetailPlatform.Logging;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Threading;
    using Velneto.RetailPlatform.MultiheadHelper;

    /// <summary>
    /// Helper class for interactions with satellites to retrieve system information.
    /// </summary>
    public class SatelliteDataHelper
    {
        private const string SATELLITE_SYSTEM_DATA_FILE_NAME = @"SystemData.txt";
        private const string SATELLITE_SYSTEM_DATA_VALUE_SEPARATOR = @":";
        private const string SATELLITE_SYSTEM_DATA_KNUMBER_NAME_VALUE_NAME = "KNumber";
        private const string CUSTOMER_ASSETS_FOLDER_NAME = @"CustomerAssets";

        private LoggingHelper _logger;                              // for logging, which we can't do without
        private Thread _readSatelliteDataThread;                    // background thread to read Satellite data file
        private List<SatelliteData> _knumberData;                   // output from reading the data from satellites
        private ManualResetEvent _threadStartWorkEvent;             // event to let the background read thread know it can do work
        private ManualResetEvent _threadWorkCompleteEvent;          // event to let the UI thread know the back thread has completed work

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SatelliteDataHelper()
        {
            _logger = new LoggingHelper("SatelliteDataHelper");
        }

        /// <summary>
        /// Gets all the currently known K-numbers from the satellites of this DPS.
        /// </summary>
        public List<SatelliteData> SatelliteKNumbers
        {
            get
            {
                _knumberData = new List<SatelliteData>();                       // setup the output list

                try
                {
                    _threadStartWorkEvent = new ManualResetEvent(false);        // initialize the event for the thread to start
                    _threadWorkCompleteEvent = new ManualResetEvent(false);     // initialize the event to know when the thread is done

                    _logger.LogInfo("SatelliteKNumbers: satellite slot count = {0}", MultiheadHelper.SatelliteSlotCount);    // log it
                    _logger.LogInfo("SatelliteKNumbers: DPS slot = {0}", MultiheadHelper.DPSSlot);                          // log it
                    _logger.LogInfo("SatelliteKNumbers: Host slot = {0}", MultiheadHelper.HostSlot);                        // log it
                    _logger.LogInfo("SatelliteKNumbers: being processing satellites from first slot = {0} to the last slot = {1}", MultiheadHelper.FirstSlot, MultiheadHelper.LastSlot);

                    for (uint slotNumber = MultiheadHelper.FirstSlot; slotNumber < MultiheadHelper.LastSlot; slotNumber++)  // go through the slot numbers...they are only numbers
                    {
                        if (slotNumber != MultiheadHelper.DPSSlot)      // only deal with the satellite slots and they are not the DPS of course
                        {
                            string workstationName = MultiheadHelper.GetSatelliteNameBySlotNumber(slotNumber);  // get the satellite name

                            if (!String.IsNullOrEmpty(workstationName))     // did we get a name?
                            {
                                _logger.LogInfo("SatelliteKNumbers: begin getting data for satellite with name = {0}", workstationName); // we obviously have no real data yet

                                SatelliteData satData = new SatelliteData();        // satellite data we'll return
                                satData.WorkstationName = workstationName;          // store the workstation name we got from the slot number
                                satData.SlotNumber = slotNumber;                    // store the slot number, too, why not?
                                _knumberData.Add(satData);                          // add it to the list

                                _threadStartWorkEvent.Reset();                      // reset the event that the background thread will wait on
                                _threadWorkCompleteEvent.Reset();                   // reset the event that we will wait on for the background thread completion

                                CreateReadDataThread(satData);                      // create the background thread
                                _threadStartWorkEvent.Set();                        // set the event to let the thread go to work

                                if (_threadWorkCompleteEvent.WaitOne(15000))        // wait up to 15 seconds for the thread to complete the job
                                {
                                    _logger.LogInfo("SatelliteKNumbers: getting data for satellite with name = {0} is complete", workstationName);
                                }
                                else
                                {
                                    if (_readSatelliteDataThread != null)
                                    {
                                        Thread threadToAbort = _readSatelliteDataThread;        // save reference, the thread may be CloseDataThread'ed
                                        threadToAbort.Join(5000);                               // give it some time to end on its on
                                        if (threadToAbort.IsAlive)                              // still working?
                                        { 
                                            threadToAbort.Abort("Aborting the read satellite data thread for slot number = " + slotNumber);  // hurry up, would you!
                                        }
                                    }

                                    satData.Status = SatelliteDataStatus.UnableToAccessSatellite;       // not any more accurate than unable to reach due to wait timeout
                                    _logger.LogInfo("SatelliteKNumbers: failed to get data for satellite with name = {0}", workstationName);
                                }
                            }
                        }
                    }

                    _threadStartWorkEvent.Dispose();            // close managed event
                    _threadStartWorkEvent = null;               // and free the instance variable
                    _threadWorkCompleteEvent.Dispose();         // close managed event
                    _threadWorkCompleteEvent = null;            // and free the instance variable
                }
                catch (Exception e)
                {
                    _logger.LogErr("SatelliteKNumbers: exception during processing, exception = {0}", e);
                }

                _logger.LogInfo("SatelliteKNumbers: returning data for {0} satellites", _knumberData.Count);        // log it

                return _knumberData;
            }
        }

        /// <summary>
        /// Determines whether the given workstation is a satellite.
        /// </summary>
        private bool IsSatellite(string workstationName, out int assignedSlotNumber)                       // returns only the slot number using out param)
        {
            bool bIsSatellite = false;

            try
            {
                assignedSlotNumber = -1;                                                                    // nothing really

                if (!String.IsNullOrEmpty(workstationName))
                {
                    string group = null;
                    if (MultiheadHelper.GetSlotData(workstationName, out assignedSlotNumber, out group))         // get slot number and group from workstation name
                    {
                        _logger.LogInfo("IsSatellite: GetSlotData for workstation name = {0} returned slot number = {1} and group = {2}", workstationName, assignedSlotNumber, group);

                        if (assignedSlotNumber != MultiheadHelper.DPSSlot)                              // not the DPS?
                        {  
                            bIsSatellite = true;                                                        // must be a satellite then, return it
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("IsSatellite: exception during processing, exception = {0}", e);
                bIsSatellite = false;
                assignedSlotNumber = -1;
            }

            return bIsSatellite;
        }

        /// <summary>
        /// Creates a background thread to read the satellite data file.
        /// </summary>
        private void CreateReadDataThread(SatelliteData satData)
        {
            try
            {
                _readSatelliteDataThread = new Thread(ReadSatelliteDataThread);                            // initialize instance variable
                _readSatelliteDataThread.Name = "Read Satellite Data Thread";
                _readSatelliteDataThread.IsBackground = true;
                _readSatelliteDataThread.SetApartmentState(ApartmentState.STA);
                _readSatelliteDataThread.Priority = ThreadPriority.Normal;
                _readSatelliteDataThread.Start(satData);                                                   // start the background read
            }
            catch(Exception e)
            {
                _logger.LogDebug("CreateReadDataThread - exception creating background thread, exception = {0}", e);     // log it
            }
        }

        /// <summary>
        /// Destroys the background read data thread.
        /// </summary>
        private void StopReadDataThread()
        {
            if (_readSatelliteDataThread != null)                                                       // is the read going on still?
            {
                try
                {
                    Thread threadToClose = _readSatelliteDataThread;                                    // save reference, just in case it gets reset while this code executes
                    _readSatelliteDataThread = null;                                                    // this will signal to the thread to stop, reset here so we don't deal with race conditions

                    threadToClose.Join(5000);                                                           // wait around for it to finish
                    if (threadToClose.IsAlive)                                                          // still going?
                    {
                        threadToClose.Abort("Aborting the read satellite data thread");                 // yes, abort it!
                    }
                }
                catch (Exception e)
                {
                    _logger.LogErr("StopReadDataThread: exception during processing, exception = {0}", e);     // log it
                }
            }
        }

        /// <summary>
        /// Handler for background thread to read the satellite file.
        /// </summary>
        private void ReadSatelliteDataThread(object satDataObj)
        {
            _threadStartWorkEvent.WaitOne();                                                            // wait until everything is set up then go

            try
            {
                SatelliteData satData = (SatelliteData)satDataObj;
                string satelliteDataFileUNCPath = BuildUNCPathToSatelliteDataFile(satData.WorkstationName);                // build a UNC path to the satellite data file
                _logger.LogInfo("ReadSatelliteDataThread: path to satellite data file = {0}", satelliteDataFileUNCPath);

                bool bKNumberFound = false;
                string[] valueSeparator = { SATELLITE_SYSTEM_DATA_VALUE_SEPARATOR };

                FileInfo fileInfo = new FileInfo(satelliteDataFileUNCPath);
                if (fileInfo.Exists)                                                                        // does the file exist?
                { 
                    using (StreamReader reader = new StreamReader(satelliteDataFileUNCPath))                // open a stream to the file
                    {
                        while (reader.Peek() >= 0)                                                          // is there data in the stream to read?
                        {
                            string line = reader.ReadLine();                                                // peek() told us there was a line there, so let's read it!
                            _logger.LogInfo("ReadSatelliteDataThread: line read = {0}", line);
                            
                            string[] nameValuePair = line.Split(valueSeparator, StringSplitOptions.None);   // split name and value from the line read
                            if (nameValuePair.Length == 2)                                                  // we only are supposed to split into two entries
                            {
                                _logger.LogInfo("ReadSatelliteDataThread: name = {0}, value = {1}", nameValuePair[0], nameValuePair[1]);

                                if (!String.IsNullOrEmpty(nameValuePair[0]) && nameValuePair[0].Equals(SATELLITE_SYSTEM_DATA_KNUMBER_NAME_VALUE_NAME))  // sanity check before the return
                                {
                                    satData.KNumber = nameValuePair[1];                                     // value is the K-number value, so store it
                                    satData.Status = SatelliteDataStatus.Success;                           // this was working
                                    bKNumberFound = true;                                                   // found it
                                    break;                                                                  // early out
                                }
                            }
                            else
                            {
                                _logger.LogWarn("ReadSatelliteDataThread: split line was not equal to 2 (length = {0})", nameValuePair.Length);
                            }
                        }
                    }

                    if (!bKNumberFound)                                         // well, it exists but the K-number is missing, okay...
                    {
                        _logger.LogWarn("ReadSatelliteDataThread: KNumber not found in satellite data file with path = {0}", satelliteDataFileUNCPath);
                        satData.Status = SatelliteDataStatus.DataNotFoundInFile;            // weak status, but appropriate
                    }
                }
                else
                {
                    _logger.LogWarn("ReadSatelliteDataThread: the satellite data file with path = {0} does not exist", satelliteDataFileUNCPath);
                    satData.Status = SatelliteDataStatus.DataFileNotFound;                  // well, it's not there...
                }
                _threadWorkCompleteEvent.Set();
            }
            catch (ThreadAbortException)                // this gets called from an Abort(), ignore and reset
            {
                System.Threading.Thread.ResetAbort();                                       // reset the Abort exception state
            }
            catch (Exception)
            {
            }
            finally                                     // make sure we clear this bad boy up
            {
                _readSatelliteDataThread = null;        // no thread is running, clean up
            }

            return;
        }

        /// <summary>
        /// Builds a UNC path to the satellite data file contained in the shared CustomerAssets folder.
        /// </summary>
        /// <param name="satelliteWorkstationName"></param>
        /// <returns>string representing the UNC path to the satellite data file</returns>
        private string BuildUNCPathToSatelliteDataFile(string satelliteWorkstationName)
        {
            StringBuilder filePath = new StringBuilder();

            try
            {
                filePath.Append(@"\\");
                filePath.Append(satelliteWorkstationName);
                filePath.Append(Path.DirectorySeparatorChar);
                filePath.Append(CUSTOMER_ASSETS_FOLDER_NAME);
                filePath.Append(Path.DirectorySeparatorChar);
                filePath.Append(SATELLITE_SYSTEM_DATA_FILE_NAME);
            }
            catch (Exception e)
            {
                _logger.LogErr("BuildUNCPathToSatelliteDataFile: exception during processing, exception = {0}", e);
                filePath.Clear();
            }

            return filePath.ToString();
        }

        private string BuilsUriPathToSatelliteDataFile(string satelliteWorkstationName)
        {
            string uriPath = null;

            try
            {
                UriBuilder u = new UriBuilder();
                u.Scheme = "file";
                u.Host = satelliteWorkstationName;

                StringBuilder path = new StringBuilder();
                path.Append(Path.DirectorySeparatorChar);
                path.Append(CUSTOMER_ASSETS_FOLDER_NAME);
                path.Append(Path.DirectorySeparatorChar);
                path.Append(SATELLITE_SYSTEM_DATA_FILE_NAME);
                u.Path = path.ToString();

                Uri uri = u.Uri;

                _logger.LogInfo("BuilsUriPathToSatelliteDataFile: path to satellite data file using URI builder = {0}", uri);
            }
            catch (Exception e)
            {
                _logger.LogErr("BuilsUriPathToSatelliteDataFile: exception during processing, exception = {0}", e);
                uriPath = null;
            }

            return uriPath;
        }
    }
}
