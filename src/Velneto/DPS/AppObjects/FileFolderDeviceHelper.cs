using System;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.AppObjects
{
    public class FileFolderDeviceHelper
    {
        // config names
        private const string pathFileFolderValues = "FileFolderCaptureDeviceValues\\";
        private const string valueDeviceName = "FILEFOLDERREADERDEVICE";
        private const string valueDriveLetter = "DriveLetter";
        private const string valueFolderName = "FileFolderNames";

        // changes for PLUS image import from hard drive
        private const string FileExportConfigPath = @"SetupHardDiskValues\FileExport";
        private const string FileImportConfigPath = @"SetupHardDiskValues\FileImport";
        
        private LoggingHelper m_log;
        DeviceManagerSettings dms = new DeviceManagerSettings();

        public FileFolderDeviceHelper()
        {
            m_log = new LoggingHelper("FileFolderDeviceHelper");
            RestoreCurrentSettings();
        }

        /// <summary>
        /// enables or disables the device
        /// </summary>
        public bool Enabled
        {
            get
            {
                return (this.FileImportEnabled);
            }
            set
            {
                FileImportEnabled = value;
            }
        }

        #region properties
        /// <summary>
        /// UNC network path to import folder
        /// </summary>
        public string FileImportNetworkPath { get; set; }

        /// <summary>
        /// use the UNC network path for the import folder
        /// </summary>
        public bool UseFileImportNetworkPath { get; set; }

        /// <summary>
        /// UNC network path to export folder
        /// </summary>
        public string FileExportNetworkPath { get; set; }

        /// <summary>
        /// use the UNC network path for the export folder
        /// </summary>
        public bool UseFileExportNetworkPath { get; set; }

        private string m_FileExportLocalPath;
        /// <summary>
        /// returns the locale path configured for file export
        /// </summary>
        public string FileExportLocalPath
        {
            get{ return m_FileExportLocalPath; }
        }

        private string m_FileImportLocalPath;
        /// <summary>
        /// returns the locale path configured for file import
        /// </summary>
        public string FileImportLocalPath
        {
            get { return m_FileImportLocalPath; }
        }
       
        /// <summary>
        /// psudo locks file exports
        /// </summary>
        public bool FileExportEnabled { get; set; }

        /// <summary>
        /// psudo locks file imports
        /// </summary>
        public bool FileImportEnabled { get; set; }
        #endregion properties
    
        /// <summary>
        /// Restores settings from the config file. 
        /// </summary>
        public void RestoreCurrentSettings()
        {
            this.FileImportNetworkPath = Cfg.GetString(FileFolderDeviceHelper.FileImportConfigPath, "NetworkPath", "");
            this.UseFileImportNetworkPath = Cfg.GetBool(FileFolderDeviceHelper.FileImportConfigPath, "UseNetworkPath", false);
            m_FileImportLocalPath = PathAccessor.GetPath("file-import-local-path");
            FileImportEnabled = dms.IsDeviceEnabled(valueDeviceName);

            this.FileExportNetworkPath = Cfg.GetString(FileFolderDeviceHelper.FileExportConfigPath, "NetworkPath", "");
            this.UseFileExportNetworkPath = Cfg.GetBool(FileFolderDeviceHelper.FileExportConfigPath, "UseNetworkPath", false);
            m_FileExportLocalPath = PathAccessor.GetPath("file-export-local-path");
            FileExportEnabled = Cfg.GetBool(FileFolderDeviceHelper.FileExportConfigPath, "Enabled");
        }

        /// <summary>
        /// Saves all the settings in this object to the config file.
        /// </summary>
        public void SaveAllSettings()
        {
            Cfg.SetString(FileExportConfigPath, "NetworkPath", this.FileExportNetworkPath);
            Cfg.SetBool(FileExportConfigPath, "UseNetworkPath", UseFileExportNetworkPath);
            Cfg.SetBool(FileExportConfigPath, "Enabled", FileExportEnabled);
            
            Cfg.SetString(FileImportConfigPath, "NetworkPath", FileImportNetworkPath);
            Cfg.SetBool(FileImportConfigPath, "UseNetworkPath", UseFileImportNetworkPath);            
            
            if (FileImportEnabled)
            {
                SaveFileFolderDevicePath(FileImportPath);
                // enable the device
                DeviceManager.Instance.EnableDevice(valueDeviceName);

                // There has been sporadic cases where importing electronic files does nto work after changing the 
                // enabled properties in edit station. Restarting the FileFolderCapture device has usually worked, 
                // I dont knoww why this happens though. it could be a lost network thing, this is also maybe the reason why
                // the dms is defined at the top of this object. it needs to be created as a class variable.
                try
                {
                    IDevice device = DeviceManager.Instance.GetDevice(valueDeviceName);
                    device.InitDevice();
                }
                catch (Exception exp)
                {
                    m_log.LogErr(exp.ToString());
                }
            }
            else
            {
                // disable the device - only way to lock files
                DeviceManager.Instance.DisableDevice(valueDeviceName);
            }
        }

        /// <summary>
        /// determines the network export path and returns it
        /// </summary>
        public static string FileExportPath
        {
            get
            {
                bool bUseNetworkPath = Cfg.GetBool(FileFolderDeviceHelper.FileExportConfigPath, "UseNetworkPath", false);
                string path = null;
                if (bUseNetworkPath)
                {
                    path = Cfg.GetString(FileExportConfigPath, "NetworkPath", "");
                }
                else
                {
                    path = PathAccessor.GetPath("file-export-local-path");
                }
                return path;
            }
        }

        /// <summary>
        /// determines the network import path and returns it
        /// </summary>
        public static string FileImportPath
        {
            get
            {
                bool bUseNetworkPath = Cfg.GetBool(FileFolderDeviceHelper.FileImportConfigPath, "UseNetworkPath", false);
                string path = null;
                if (bUseNetworkPath)
                {
                    path = Cfg.GetString(FileImportConfigPath, "NetworkPath", "");
                }
                else
                {
                    path = PathAccessor.GetPath("file-import-local-path");
                }
                return path;
            }
        }

        private string GetFullPathOfFolder()
        {
            string driveLetter = Cfg.GetString(pathFileFolderValues, valueDriveLetter);
            string folderName = Cfg.GetString(pathFileFolderValues, valueFolderName);

            string strFullPath;
            if (driveLetter.Length == 1)
            {
                strFullPath = driveLetter + ":" + folderName;
            }
            else
            {
                strFullPath = driveLetter + folderName;
            }

            return strFullPath;
        }

        // Set the registry information to the appropriate place for FileFolderCaptureDevice, which is in the FileFolderCaptureDeviceValues key under its parent key.
        // fullPath should begin with the drive letter and positive array position number.
        private void SaveFileFolderDevicePath(string fullpath)
        {
            string driveLetter = "";
            string folderName = "";

            if (fullpath == null || fullpath.Length == 0)
            {
                throw new Exception("Can't set null or empty path in FileFolderDeviceHelper.SaveFileFolderDevicePath");
            }
            if (fullpath.StartsWith(@"\\"))
            {
                // this is a UNC network path, find the first three parts and assume they are the driveLetter value, the rest is folderName. 
                int index = fullpath.IndexOf(@"\", 2);
                if (index > 0)
                {
                    index = fullpath.IndexOf(@"\", index + 1);
                }

                if (index <= 0)
                {
                    // odd - maybe just the server, try to be a little generic and use it whole anyway
                    index = fullpath.Length;
                }

                driveLetter = fullpath.Substring(0, index);
                folderName = fullpath.Substring(index);
            }
            else if (fullpath.IndexOf(":") > 0)
            {
                // I believe filefolder expects the folderName value to begin and end with a "\" character so the values are saved into driveLetter and folderName with those in mind.   
                string[] ary = fullpath.Split(new char[] { ':' }, 2);

                driveLetter = ary[0];
                folderName = ary[1];
            }

            if (!folderName.StartsWith("\\"))
            {
                folderName = "\\" + folderName;
            }

            if (!folderName.EndsWith("\\"))
            {
                folderName += "\\";
            }

            Cfg.SetString(pathFileFolderValues, valueDriveLetter, driveLetter);
            Cfg.SetString(pathFileFolderValues, valueFolderName, folderName);
        }
    }
}
