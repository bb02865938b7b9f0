/*
 * Decides whether the DVD music install button may launch. It requires a valid system model, an
 * available DVD device, a physically present local DVD on the Brainiac model, and the install
 * application to be enabled. Any exception during the checks is logged, and the button is then
 * reported as unavailable.
 */
using System;
using Velneto.PM.Views.SelectionViews;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using System.Windows.Forms;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.PM.EnablerManagement;
using Velneto.PM.AppObjects;


namespace Velneto.PM.Views.Setup
{
    public class InstallDVDMusicButtonController : GenericWorkflowButtonController,ILaunchUIP2
	{
        private LoggingHelper _logger;
        private ViewSettings mViewSettings;
        /// <summary>
        /// Model list passed to IsModelIncompatible. Its result, negated, becomes modelValid.
        /// </summary>
        private string[] systemIncompatibleModels = {"NoDVDSet"};
        string[] deviceList = {"DVDOutputSet"};
        private string appName = "InstallPictureDVDMusic";



        public InstallDVDMusicButtonController(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper("InstallDVDMusicButtonController");
        }

        public virtual ViewSettings ViewSettings
        {
            set { mViewSettings = value; }
        }

        public override bool CanLaunchUIP()
        {
            bool result = false;
            bool modelValid = false;
            bool deviceAvailable = false;
            bool appEnabled = false;
            bool deviceOnSystem = true;
            SystemModelHelper systemModel = new SystemModelHelper();
            try
            {
                modelValid = !systemModel.IsModelIncompatible(systemIncompatibleModels);
                // On the BrainiacDVDSet model, a disabled APEXLocalDVD marks the device as absent,
                // which independently blocks the launch.
                if (systemModel.IsModelCompatible(new string[] { "BrainiacDVDSet" }))
                {
                    //if the install is available but the local dvd is off
                    if (!EnablerManager.IsDeviceEnabled("APEXLocalDVD"))
                    {
                        deviceOnSystem = false;
                    }
                }
                DeviceHelper dh = new DeviceHelper();
               
                 
                // A non-null, non-empty result from the device lookup marks a DVD output device as
                // available.
                string[] deviceAvailableList = dh.DeviceAvailable(deviceList);
                if (deviceAvailableList != null && deviceAvailableList.Length>0)
                {
                    deviceAvailable = true;
                }
               // On BrainiacDVDSet, the APEXLocalDVD enabler alone decides availability and
               // overrides the device lookup. For example, with the lookup finding a device but
               // the enabler off, the result is false.
               if (systemModel.IsModelCompatible(new string[] { "BrainiacDVDSet" }))
                {
                    if (EnablerManager.IsDeviceEnabled("APEXLocalDVD"))
                    {
                        deviceAvailable = true;
                    }
                    else
                    {
                        deviceAvailable = false;
                    }
                }
                // On any model that is neither NoDVDSet nor BrainiacDVDSet, an enabled
                // APEXLocalDVD makes the device available even when the lookup found nothing.
                if (!systemModel.IsModelCompatible(new string[] { "NoDVDSet" }))
                {
                    if (!systemModel.IsModelCompatible(new string[] { "BrainiacDVDSet" }))
                    {
                        if (EnablerManager.IsDeviceEnabled("APEXLocalDVD"))
                        {
                            deviceAvailable = true;
                        }
                    }
                }
                appEnabled = EnablerManager.IsApplicationEnabled(appName);
                
                // All four conditions must hold. For example, a BrainiacDVDSet model with
                // APEXLocalDVD off fails on both deviceAvailable and deviceOnSystem.
                if (modelValid && deviceAvailable && appEnabled && deviceOnSystem)
                {
                    result = true;
                }

            }
            catch (Exception)
            {
                // The result stays false, so a failed check hides the button instead of letting it
                // launch.
                _logger.LogWarn("Could not check if the systemModel is valid or necessary devices are available");
            }
            return result;
        }
    }
}
