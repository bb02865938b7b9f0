/*
 * Exposes the "EpxLabsOffline" configuration section as typed properties. Each getter reads its
 * value through Cfg on every access, falling back to 0 or an empty string, and each setter writes
 * straight back. The object caches nothing, so every instance sees the same stored settings. The
 * public int fields name the values that Enabled and Mode hold.
 */
using System.Text;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    public class LabsOfflineSettings
    {   
        /// <summary>
        /// An unset Enabled value reads as 0, which equals DISABLED.
        /// </summary>
        public static int ENABLED = 1;
        public static int DISABLED = 0;
        
        /// <summary>
        /// An unset Mode value reads as 0, which equals MANUAL_MODE.
        /// </summary>
        public static int MANUAL_MODE = 0;
        public static int AUTO_MODE = 1;

        //This value is used to enable test mode for each order
        public static int SUPPORTED = 1;
        
        private const string LabOfflineKey = "EpxLabsOffline";
        private const string EnableVal = "enabled";
        private const string ModeVal = "mode";
        private const string DeviceNameVal = "deviceName";
        private const string DeviceDriveVal = "deviceDrive";
        private const string SupportVal = "supported";

        /// <summary>
        /// Backing field for Instance; it stays null until the first read of Instance.
        /// </summary>
        private static LabsOfflineSettings labsOfflineSettings = null;

        /// <summary>
        /// The constructor is public, so other instances can exist, but they share all state
        /// through Cfg.
        /// </summary>
        public LabsOfflineSettings()
        { }

        /// <summary>
        /// Lazily creates one shared instance on first access and returns that instance afterwards.
        /// </summary>
        public static LabsOfflineSettings Instance
        {
            get 
            {
                if( labsOfflineSettings == null )
                    labsOfflineSettings = new LabsOfflineSettings();
                return labsOfflineSettings;
            }
        }

        public int Enabled
        {
            get 
            {
                return Cfg.GetInt(LabOfflineKey, EnableVal, 0);                
            }
            set 
            {
                Cfg.SetInt(LabOfflineKey, EnableVal, value);
            }
        }


        public int Mode
        {
            get 
            {
                return Cfg.GetInt(LabOfflineKey, ModeVal, 0);
            }
            set 
            {
                Cfg.SetInt(LabOfflineKey, ModeVal, value);
            }
        }
        
        public string DeviceName
        {
            get 
            {
                return Cfg.GetString(LabOfflineKey, DeviceNameVal, "");
            }
            set 
            {
                Cfg.SetString(LabOfflineKey, DeviceNameVal, value);
            }
        }

        public string DeviceDrive
        {
            get 
            {
                return Cfg.GetString(LabOfflineKey, DeviceDriveVal, "");            
            }
            set 
            {
                Cfg.SetString(LabOfflineKey, DeviceDriveVal, value);
            }
        }

        //This value is used for overiding the Enabled value on an order by order basis.
        public int Supported
        {               
     	    get
            {
                return Cfg.GetInt(LabOfflineKey, SupportVal, 0);
            }
            set 
            {
                Cfg.SetInt(LabOfflineKey, SupportVal, value);
            }
        }
    }
}
