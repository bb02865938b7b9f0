using System;
using System.Security.Cryptography.X509Certificates;
using Velneto.PM.EnablerManagement;
using System.IO;
using Velneto.RetailPlatform.Licensing;
using System.Xml.Serialization;

namespace Velneto.PM.AppObjects
{
    public class ServiceBackdoor
    {
        /// <summary>
        /// Gives us a convenient way to turn off the functionality on a store by store basis for now.
        /// Note - in future releases this logic may be completely removed.
        /// </summary>
        public static bool IsServiceBackdoorCheckEnabled
        {
            get
            {
                return EnablerManager.IsDeviceEnabled("DataPrivacy");
            }
        }
        /// <summary>
        /// Checks if the service backdoor should be open.  This looks for the presense of 
        /// a service USB thumb drive.
        /// </summary>
        public static bool IsServiceBackdoorOpen
        {
            get
            {
                bool isOpen = false;
                try
                {
                    // Only check USB if the USB service level drive functionality is enabled.
                    if (IsServiceBackdoorCheckEnabled)
                    {
                        // Go through all removable drives, look at the volume names and if we
                        // find a service volume do the security check.
                        DriveInfo[] allDrives = DriveInfo.GetDrives();
                        foreach (DriveInfo di in allDrives)
                        {
                            if ((di.IsReady) && (di.DriveType == DriveType.Removable))
                            {
                                // For now - look for all named as ESVCMOD-10, ESVCMOD-50 and SVCTECHMOD because
                                // we need to support those during the beta
                                if ((di.VolumeLabel.Equals("ESVCMOD-10")) ||
                                    (di.VolumeLabel.Equals("ESVCMOD-50")) ||
                                    (di.VolumeLabel.Equals("SVCTECHMOD")))
                                {
                                    try
                                    {
                                        USBThumbDriveLicenseMedia media = new USBThumbDriveLicenseMedia(di.Name);
                                        isOpen = media.IsMediaValid();
                                        if (isOpen)
                                        {
                                            break;
                                        }
                                    }
                                    catch (Exception) { }
                                }
                            }
                        }
                    }
                }
                catch (Exception) { }
                return isOpen;
            }
        }
    }
}
