/*
 * Decides whether the kiosk should show a remove-media prompt and, once it is shown, waits for the
 * media to go before navigating on with "continue". View setup first purges unused input-source
 * collections from the session's MIKE object. It then probes capture devices for loaded media, but
 * only when session state says removable media was used and the history/WebApp condition does not
 * hold. Next it queues a CD drawer open on the thread pool and applies the bypass setting. When
 * the view is shown, the media detection device's no-media event, button -1 or button 2 all end in
 * MediaRemoved, which unsubscribes and navigates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.CommonForms;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DataHelper;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Checkout
{
    public class RemoveMediaDialogController : KioskFormController, FormDialog.IController, CommonForms.FormDialog.IController6        
    {
        /// <summary>
        /// Holds the device from the most recent lookup in the probe loop, which is not necessarily
        /// one that had media.
        /// </summary>
        private ICaptureDevice _dev = null;
        /// <summary>
        /// One delegate instance, created in the constructor, is reused for every subscribe and
        /// unsubscribe on the media detection device.
        /// </summary>
        private NoMediaDetectedEventHandler _noMediaDetectedHandler = null;
        protected LoggingHelper _logger;

        public RemoveMediaDialogController(Navigator navigator)
            : base(navigator)
        {
            _noMediaDetectedHandler = new NoMediaDetectedEventHandler(NoMediaDetected);
            _logger = new LoggingHelper("RemoveMediaDialogController");
        }

        public ViewChange InitializeKioskFormView()
        {
            // The dialog stays hidden unless a probed device reports loaded media.
            ViewChange ret = ViewChange.RejectShow;

            bool mediaLoaded = false;

            // The purge runs on every initialization, whether or not the dialog is then shown.
            CleanupInputSources();

            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            Hashtable ss = (Hashtable)session.GetBusinessObject("session-state");

            Stack myStack = null;
            if (State.Contains("history"))
            {
                myStack = (Stack)State["history"];
            }

            // This is true only when State holds a non-empty history stack and a
            // WebApp.Application entry; the device probe is then skipped and the dialog stays
            // hidden.
            bool fromPostops = false;
            if ((myStack != null) && (State.Contains("WebApp.Application")) && (myStack.Count > 0))
            {
                fromPostops = true;
            }

            // if at any point in this session, removable media has been
            // used, ask user to remove
            if ((string)ss["removable-media-used"] == "true" && !fromPostops)
            {
                // need to query for any input source with cameraCardReader device as input
                string[] devices = new string[] { "CAMERACARDREADERDEVICE", "USBREADERDEVICE", "PTPDEVICE" };
                // Devices are probed in array order, and the first one with loaded media ends the
                // loop. A failed lookup or IsMediaLoaded call is swallowed and the next name is
                // tried.
                foreach (string deviceName in devices)
                {
                    try
                    {
                        _dev = DeviceManager.Instance.GetDevice(deviceName) as ICaptureDevice;
                        if (_dev != null)
                        {
                            mediaLoaded = _dev.IsMediaLoaded;
                            if (mediaLoaded)
                            {
                                ret = ViewChange.ChangeView;
                                break;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // The drawer open is queued whatever ret is, and it does not delay the view decision.
            bool ejectCD = Cfg.GetBool("Debug", "EjectCD", true);
            if (ejectCD) ThreadPool.QueueUserWorkItem(new WaitCallback(OpenCDDrawer), null);

            // BypassRemove overrides any media found, but only after the device probes have
            // already run.
            bool bypass = Cfg.GetBool("Debug", "BypassRemove", false);
            if (bypass)
            {
                ret = ViewChange.RejectShow;
            }

            // Changed to use the Media detection devices concept.  This will allow
            // additional non file based devices to use the remove media screen in a generic way.
            if (ret == ViewChange.ChangeView)
            {
                // The no-media event is subscribed only when the dialog will actually appear.
                ConnectEvents();
            }

            return ret;
        }

        public void EnteringForm()
        {

        }

        public string[] GetMessageArgs()
        {
            return null;
        }

        /// <summary>
        /// Button -1 goes through NoMediaFound, which posts MediaRemoved to the UI control. Button
        /// 2 calls MediaRemoved directly, and any other value does nothing.
        /// </summary>
        public void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
        {
            if (buttonpressed == -1)
            {
                NoMediaFound();
            }
            else if (buttonpressed == 2)
            {
                MediaRemoved();
            }
        }

        /// <summary>
        /// Runs on a thread pool thread and swallows every exception. The first character of
        /// InputDrives becomes the drive root, so "E" gives "E:\", and the drawer opens only if
        /// that directory exists.
        /// </summary>
        private void OpenCDDrawer(object info)
        {
            try
            {
                IFileCaptureDevice cd = DeviceManager.Instance.GetDevice("CDROMREADERDEVICE") as IFileCaptureDevice;
                if (cd != null)
                {
                    string inputDrives = cd.InputDrives;
                    if ((inputDrives != null) && (inputDrives.Length > 0))
                    {
                        string driveDesignator = inputDrives[0].ToString() + ":\\";
                        if (Directory.Exists(driveDesignator))
                        {
                            DataCDHelper cdhelper = new DataCDHelper();
                            cdhelper.OpenDrawer();
                            IDataHelper3 dataHelper = cdhelper;
                            dataHelper.Dispose();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public void DisconnectEvents()
        {
            IMediaDetectEvents me = DeviceManager.Instance.GetDevice("MEDIADETECTIONDEVICE") as IMediaDetectEvents;
            if (me != null)
            {
                me.NoMediaDetectedEvent -= _noMediaDetectedHandler;
            }
        }
        public void ConnectEvents()
        {
            IMediaDetectEvents me = DeviceManager.Instance.GetDevice("MEDIADETECTIONDEVICE") as IMediaDetectEvents;
            if (me != null)
            {
                // Removing the handler before adding it keeps a repeated ConnectEvents call from
                // subscribing twice.
                me.NoMediaDetectedEvent -= _noMediaDetectedHandler;
                me.NoMediaDetectedEvent += _noMediaDetectedHandler;

                // The same device object is used to start detection once the handler is attached.
                IMediaDetectionDevice mdd = (IMediaDetectionDevice)me;
                if (mdd != null)
                {
                    mdd.StartNoMediaDetection();
                }
            }
        }

        /// <summary>
        /// Unsubscribes at once, then queues NoMediaFound on the UI control, which queues
        /// MediaRemoved in turn, so navigation comes after two asynchronous hops.
        /// </summary>
        public void NoMediaDetected()
        {
            DisconnectEvents();
            NoMediaFoundDelegate nmf = new NoMediaFoundDelegate(NoMediaFound);
            UIPManager.InvokeControl.BeginInvoke(nmf);
        }

        private void NoMediaFound()
        {
            DisconnectEvents();
            MediaRemovedDelegate mr = new MediaRemovedDelegate(MediaRemoved);
            UIPManager.InvokeControl.BeginInvoke(mr);
        }

        /// <summary>
        /// Also unsubscribes here, because button 2 reaches this method directly. A navigation
        /// failure is logged with its message only and is not rethrown.
        /// </summary>
        public void MediaRemoved()
        {
            DisconnectEvents();
            try
            {
                Navigate("continue");
            }
            catch (Exception e)
            {
                _logger.LogErr("MediaRemoved threw an exception calling Navigate(continue) " + e.Message);
            }
        }

        public string ChangedTextMsg()
        {
            return "MSG_MEDIA_NOT_REMOVED";
        }

        private void CleanupInputSources()
        {
            // Example of this is mid order timeout scenario.  No reason to show unused captures to customer

            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            MIKE mike = (MIKE)session.GetBusinessObject("mike");
            // A null list skips the cleanup. Each collection is handled on its own, and its
            // failures are swallowed.
            string[] collectionNames = mike.EnumInputSourceCollections();
            if (collectionNames != null)
            {
                foreach (string coll in collectionNames)
                {
                    try
                    {
                        IInputSourceCollection isColl = mike.GetInputSourceCollection(coll);
                        if (isColl.AllowPurge)
                        {
                            IInputSourcePurgedInputsSupport purgedSupport = isColl as IInputSourcePurgedInputsSupport;
                            // Purges only collections that allow purging, expose purge support and
                            // were not yet purged. Products are purged before their input sources.
                            if (purgedSupport != null && purgedSupport.CollectionWasPurged == false)
                            {
                                mike.PurgeUnusedProductsUsingInputSources(coll);
                                mike.PurgeInputSources(coll);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Parameterless delegates used with BeginInvoke on the UI control.
        /// </summary>
        private delegate void MediaRemovedDelegate();
        private delegate void NoMediaFoundDelegate();
    }
}
