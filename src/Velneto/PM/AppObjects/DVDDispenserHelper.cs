/*
 * Reports and changes the media type loaded in a disc autoloader, keeping stored configuration, an
 * attached authoring device and order hold settings in step. The getter starts from the configured
 * value and, when the DVD writer device is enabled, lets the first autoloader reported by the
 * authoring device override it. The setter pushes a new value to that autoloader or, failing that,
 * to configuration. It then updates hold flags and destination availability only for the media
 * types being left or entered. The authoring object is created once per helper instance and shared
 * by both accessors.
 */
using System;
using System.Text;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DestinationSupport;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Helper class for DVD/CD Dispenser utilities
    /// </summary>
    public class DVDDispenserHelper
    {
        #region Config Constants
        private const string DVDDispenserKey = @"DVDDispenserSettings\";
        private const string MediaTypeVal = @"AutoLoaderMediaType";

        private const string DeviceManagerConfigSet = @"DeviceManagerValues";
        private const string DVDWriterDevice = @"DVDWRITERDEVICE";
        #endregion
        #region Reference Object Constants
        public const string DVD = @"DVD";
        public const string CD = @"CD";
        public const string ArchiveDVD = @"ArchiveDVD";
        public const string RETAILER_CD = @"RetailerCD";
        #endregion
        #region Construction/Destruction

        public DVDDispenserHelper() {}
        #endregion
        #region Private Properties
        private EpxDVDAuthoringLib.IEpxAuthoringDeviceInfo _dvdInfo = null;
        /// <summary>
        /// The object is created on first use and cached for this instance. The as cast gives null
        /// when the object lacks the device-info interface, which is why both accessors check for
        /// null.
        /// </summary>
        private EpxDVDAuthoringLib.IEpxAuthoringDeviceInfo DVDAuthoringDevice
        {
            get
            {
                if (_dvdInfo == null)
                {
                    EpxDVDAuthoringLib.EpxDVDAuthoringClass authoring = new EpxDVDAuthoringLib.EpxDVDAuthoringClass();
                    _dvdInfo = authoring as EpxDVDAuthoringLib.IEpxAuthoringDeviceInfo;
                }
                return _dvdInfo;
            }
        }
        #endregion
        #region Public Property
        /// <summary>
        /// Property accessor to the media type loaded in the disc autoloader.
        /// </summary>
        public string MediaType
        {
            get
            {
                // Defaults to CD when nothing is configured, and this stays the result whenever
                // the writer device is disabled or no autoloader is found.
                string mediaType = Cfg.GetString(DVDDispenserKey, MediaTypeVal, CD);
                if (Cfg.GetBool(DeviceManagerConfigSet + @"\Device Enabled", DVDWriterDevice, false))
                {
                    if (DVDAuthoringDevice != null)
                    {
                        Object devices = null;
                        // The index list comes back through a ref object and is cast to an int
                        // array; only the first autoloader in that list is consulted.
                        DVDAuthoringDevice.GetDeviceIndexList(ref devices);
                        int[] test = (int[])devices;
                        if (test.Length > 0)
                        {
                            foreach (int index in test)
                            {
                                if (DVDAuthoringDevice.IsAutoLoader(index))
                                {
                                    DVDAuthoringDevice.GetAutoLoaderMediaType(index, ref mediaType);
                                    break;
                                }
                            }
                        }
                    }
                }
                return (mediaType);
            }
            set
            {
                string oldMedia = Cfg.GetString(DVDDispenserKey, MediaTypeVal, CD);
                // Compares with the stored configuration value, not the device-derived getter
                // result, so nothing runs when the configured value already matches.
                if (value != oldMedia)      // only change on difference
                {
                    bool changedAuthoringDevice = false;
                    try
                    {
                        // Am I DVD capable
                        if (DVDAuthoringDevice != null)
                        {
                            Object devices = null;
                            DVDAuthoringDevice.GetDeviceIndexList(ref devices);
                            int[] test = (int[])devices;
                            if (test.Length > 0)
                            {
                                foreach (int index in test)
                                {
                                    if (DVDAuthoringDevice.IsAutoLoader(index))
                                    {
                                        DVDAuthoringDevice.SetAutoLoaderMediaType(index, value);
                                        changedAuthoringDevice = true;
                                        break;
                                    }
                                }
                            }
                            // Runs whenever the authoring device exists, even if no autoloader
                            // took the new value.
                            DVDAuthoringDevice.ResetDevices();
                        }
                    }
                    catch
                    {
                    }
                    // Configuration is written only when no autoloader accepted the value,
                    // including when the device calls threw before the flag was set.
                    if (!changedAuthoringDevice)
                    {
                        Cfg.SetString(DVDDispenserKey, MediaTypeVal, value);
                    }
                    bool fulfillHere = false;
                    SetupPictureCD setupCD = null;
                    bool fulfillRetailerCD = false;
                    bool fulfiledDVD = false;
                    bool fullfillArchiveDVD = false;
                    // Local fulfilment through SetupPictureCD is checked only for non-CD media;
                    // for CD, fulfillHere stays false.
                    if (value != CD)
                    {
                        setupCD = new SetupPictureCD();
                        if (setupCD.FulfilledHere)
                        {
                            setupCD.ShowProgressForm = true;
                            fulfillHere = true;
                        }
                    }
                    fulfillRetailerCD = true;
                    // Each of these two flags is false only for its own media type, so the
                    // matching hold setting below becomes true for the media just selected.
                    fulfiledDVD = value != DVD;
                    fullfillArchiveDVD = value != ArchiveDVD;
                    // Each block runs only when its media is the new or the old value. Example:
                    // changing from CD to DVD sets LocalCD HoldOrder and availability to
                    // !fulfillHere, sets LocalDVD HoldOrder to true, and leaves the RetailerCD and
                    // ArchiveDVD settings alone.
                    if (value == CD || oldMedia == CD)
                    {
                        Cfg.SetBool(@"RpOrderHoldWorkerCfg\HoldCDorDVD\CDFulfillerWorker\LocalCD", "HoldOrder", !fulfillHere);
                        DestinationMgr.Mgr.SetPropertyForDestination("LocalCD", eDestinationProperty.DestAvailable.ToString(), (!fulfillHere).ToString());
                    }
                    if (value == RETAILER_CD || oldMedia == RETAILER_CD)
                    {
                        // fulfillRetailerCD is always true here, so this writes HoldOrder false
                        // whether RetailerCD is entered or left.
                        Cfg.SetBool(@"RpOrderHoldWorkerCfg\HoldCDorDVD\CDFulfillerWorker\RetailerCDMedia", "HoldOrder", !fulfillRetailerCD);
                        // no destination ready to take over for Promotion CD, do not change destination state
                    }
                    if (value == DVD || oldMedia == DVD)
                    {
                        Cfg.SetBool(@"RpOrderHoldWorkerCfg\HoldCDorDVD\DVDFulfillerWorker\LocalDVD", "HoldOrder", !fulfiledDVD);
                    }
                    if (value == ArchiveDVD || oldMedia == ArchiveDVD)
                    {
                        Cfg.SetBool(@"RpOrderHoldWorkerCfg\HoldCDorDVD\DVDFulfillerWorker\ArchiveDVD", "HoldOrder", !fullfillArchiveDVD);
                        // ArchiveDVD serves both as the media value and as the destination name.
                        DestinationMgr.Mgr.SetPropertyForDestination(ArchiveDVD, eDestinationProperty.DestAvailable.ToString(), (!fullfillArchiveDVD).ToString());
                    }
                }
           }
        }
        #endregion
    }
}
