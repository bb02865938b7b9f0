/*
 * When navigation ends successfully, this controller starts a progress timer and a
 * below-normal-priority STA thread. That thread opens every create-at-home input source through a
 * RalteVan converter, builds one CreateAtHomeProject per source, and stores the list in State
 * under "create-at-home-information". When navigation ends with failure, it navigates to a
 * configurable no-images label instead. Whether the thread succeeds, fails or is aborted, it
 * disposes the converter, stops the timer, reports 100 progress and navigates to either the
 * images-found or the no-images-found outcome.
 */
using System;
using System.IO;
using System.Collections;
using System.Threading;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.MIKEObjects;
using Velneto.PM.EnablerManagement;
using Velneto.PM.Common.Session;
using Velneto.PM.Views.Preview;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.OrderConverterInterfaces;
using Velneto.RetailPlatform.RalteVan;

using Timer = System.Windows.Forms.Timer;

namespace Velneto.PM.Views.Selection
{
    public class ControllerCheckForCAHImages : ControllerCheckForImages
    {

        /// <summary>
        /// Worker thread running CreateCAHFileInformation; cleared to null when that method
        /// finishes or when the thread cannot be started.
        /// </summary>
        private Thread _backgroundFileOpen;
        private Timer _progressTimer;
        /// <summary>
        /// Pulse value reported on each timer tick; it cycles through 5..95 and wraps to 0.
        /// </summary>
        private int _progressValue = 0;

        /// <summary>
        /// Reading this property creates the timer under a lock if none exists, with a 1000 ms
        /// interval, and enables it at once. Assigning null stops, unhooks and disposes the timer;
        /// any non-null assignment is ignored.
        /// </summary>
        private Timer ProgressTimer {
            get
            {
                lock (this) {
                    if (_progressTimer == null)
                    {
                        _progressTimer = new Timer();
                        _progressTimer.Interval = 1000;
                        _progressTimer.Tick += new EventHandler(_progressTimer_Tick);
                        _progressTimer.Enabled = true;
                    }
                    return _progressTimer;
                }
            }
            set {
                lock (this) {
                    if (value == null && _progressTimer != null)
                    {
                        _progressTimer.Stop();
                        // The handler is removed so the disposed timer keeps no reference back to
                        // this controller.
                        _progressTimer.Tick -= new EventHandler(_progressTimer_Tick);
                        _progressTimer.Dispose();
                        _progressTimer = null;
                    }
                }
            }
        }
        
        public ControllerCheckForCAHImages(Navigator navigator)
            : base(navigator)
        {
            mLog = new LoggingHelper("CheckForCAHImages");
        }

        /// <summary>
        /// DoEnd gets called when the navigation is ending
        /// </summary>
        /// <param name="bFailure"></param>
        public override void DoEnd(bool bFailure)
        {
            if (bFailure)
            {
                // The label comes from the navigator attribute "NoImagesNavigationValue"; a null
                // or empty value falls back to "noImagesFound".
                string theLabel = mSettings.Navigator.GetAttribute("NoImagesNavigationValue", "");
                if (theLabel == null || theLabel == "")
                {
                    theLabel = "noImagesFound";
                }

                Navigate(theLabel);
            }
            else
            {
                this.RestartProgress();
                ProgressTimer.Start();
                try
                {
                    _backgroundFileOpen = new Thread(new ThreadStart(CreateCAHFileInformation));
                    _backgroundFileOpen.Name = "BackgroundDecryption";
                    // The decryption thread runs in a single-threaded apartment at below-normal
                    // priority, so the UI thread keeps driving the progress timer.
                    _backgroundFileOpen.SetApartmentState(ApartmentState.STA);
                    _backgroundFileOpen.Priority = ThreadPriority.BelowNormal;
                    _backgroundFileOpen.Start();
                }
                catch (Exception e)
                {
                    // If the thread cannot be created or started, the progress is finished at 100
                    // and the flow goes straight to "noImagesFound", as if no files had been
                    // found.
                    mLog.LogErr("Exception = " + e.Message);
                    _backgroundFileOpen = null;
                    ProgressTimer.Stop();
                    FireProgress(100);
                    this.Navigate("noImagesFound");
                }
            }
        }

        /// <summary>
        /// This will save the number of products and set the values in the state
        /// so that the Thumbview will find them.
        /// </summary>
        private void CreateCAHFileInformation()
        {
            RalteVan converter = null;
            bool bFailure = false;
            try
            {
                converter = new RalteVan();
                // If Init returns false, no files are examined, and the method ends through the
                // failure path in the finally block.
                if (converter.Init())
                {
                    // Use the MIKE interface directly so that we can make resolution modifications
                    // to each input source prior
                    ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                    MIKE mike = session.GetBusinessObject(ApplicationState.MIKE) as MIKE;
                    Hashtable sessionData = (Hashtable)session.GetBusinessObject(ApplicationState.APP_STATE);

                    // need to allow this to be called many times,
                    // don't filter on isSelected
                    mike.InputTypesFilter = InputSourceFilter.CreateAtHome;
                    // The filter must be set before GetSources, because it limits the result to
                    // create-at-home sources. The collection name is read from session data.
                    IInputSource[] sourceArray = mike.GetSources(sessionData[ApplicationState.INPUT_SOURCE_COLLECTION_NAME].ToString());

                    ArrayList cahItems = new ArrayList();
                    if (!Directory.Exists(PathAccessor.Qualify(PathAccessor._FULFILLMENT_TEMP)))
                    {
                        //we currently do not guarantee the location on the KSOS machine, so we need to
                        //always ensure it exists before we use it.
                        Directory.CreateDirectory(PathAccessor.Qualify(PathAccessor._FULFILLMENT_TEMP));
                    }
                    for (int i = 0; i < sourceArray.Length; i++)
                    {
                        ISource source = sourceArray[i].Source;
                        // Each open replaces the converter's current file, so ProductID, thumbnail
                        // path, page count, orientation and creator are read right after it and
                        // belong to that source. The result enum is stored in the project as a
                        // long.
                        GetFileDataResult result = (GetFileDataResult)converter.OpenZaldanoFile(source.OriginalFileName);
                        string productID = converter.ProductID;
                        string productUsage = converter.GetProductUsage(productID);

                        CreateAtHomeProject item =
                            new CreateAtHomeProject(
                            source.OriginalFileName,
                            converter.GetThumbnailPath,
                            productID,
                            productUsage,
                            converter.GetNumberOfPages,
                            converter.Orientation,
                            converter.CreatorId,
                            (long)result);

                        cahItems.Add(item);
                    }
                    // An empty source list still counts as success: an empty list is stored and
                    // the images-found route is taken.
                    mLog.LogInfo("Found {0} CreateAtHome files.", cahItems.Count);

                    // A collection of products. Even though in the current version only 1 file is returned/processed.
                    // Save for other classes to access.
                    State["create-at-home-information"] = cahItems;
                }
                else
                {
                    mLog.LogWarn("the RalteVan failed to initialize, cannot determine if any files exist");
                    bFailure = true;
                }
            }
            catch (ThreadAbortException)
            {
                // ResetAbort cancels the abort, so the finally block still navigates; an aborted
                // scan is treated as failure.
                Thread.ResetAbort();
                bFailure = true;
            }
            catch (Exception e)
            {
                mLog.LogErr("BackgroundDecryption caughtException: " + e.Message + e.StackTrace);
                bFailure = true;
            }
            finally
            {
                // Cleanup and navigation run on every exit path, so each successful DoEnd start
                // leads to exactly one navigation.
                if (converter != null)
                {
                    converter.Dispose();
                }
                _backgroundFileOpen = null;
                ProgressTimer.Stop();
                FireProgress(100);
                if (bFailure)
                {
                    this.Navigate(_NAVIGATE_NO_IMAGES_FOUND);
                }
                else
                {
                    this.Navigate(_NAVIGATE_IMAGES_FOUND);
                }
            }
        }

        void _progressTimer_Tick(object sender, EventArgs e)
        {
            // Each one-second tick adds 5. After 95, the next step gives 100, which is over 95, so
            // the value resets to 0. The reported sequence is 5, 10, …, 95, 0, 5, ….
            _progressValue += 5;
            if (_progressValue > 95)
            {
                _progressValue = 0;
            }
            FireProgress(_progressValue);
        }
    }
}
