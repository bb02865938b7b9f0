using System.Collections;
using Microsoft.Win32;
using Velneto.RetailPlatform;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Input;

namespace Velneto.RetailPlatform.FileCaptureDevice
{
    /// <summary>
    /// This class handles a FileFolder device.
    /// </summary>
    public class FileFolderCaptureDevice : FileCaptureDevice
    {

        private const int SPDRP_COMPATIBLEIDS = 0x2;

        private const string FOLDER_NAMES = "FileFolderNames";
        private const string INPUT_MEDIA_TYPE = "MediaTypeKey";

        private string _inputMediaType;

        #region Constructors

        /// <summary>
        /// Constructs a FileFolderCaptureDevice object.
        /// </summary>
        public FileFolderCaptureDevice() : base()
        {
            _dClassGuid = "{4D36E967-E325-11CE-BFC1-08002BE10318}";
            _dClassName = @"gendisk";
            _dClassProperty = SPDRP_COMPATIBLEIDS;
        }

        #endregion

        /// <summary>
        /// OEMPlugin DoInit.
        /// </summary>
        /// <returns> Initialization result. </returns>
        protected override bool DoInitDevice()
        {
            base.DoInitDevice();
            LoadConfigurationData();

            GetDeviceInfo();

            foreach (string info in _deviceInfo)
            {
                // Log and send this back to Kiosk App
                SendInitDataEvent(info);
            }

            return true;
        }

        /// <summary>
        /// This method is responsible for obtaining the input drive(s).
        /// </summary>
        protected override void GetDeviceDrives()
        {
            if (ValueConfigurationKey != null)
            {
                InputDrives = Cfg.GetString(ValueConfigurationKey, "DriveLetter", "C");
            }
        }

        /// <summary>
        /// Returns the supported media type.
        /// </summary>
        /// <returns></returns>
        public override string GetMediaType()
        {
            return _inputMediaType;
        }

        protected override string GetMediaFormat(char driveLetter)
        {
            return null;
        }

        protected void LoadConfigurationData()
        {
            if (ValueConfigurationKey != null)
            {
                FileFolders = Cfg.GetString(ValueConfigurationKey, FOLDER_NAMES);
            }

            if (PrivateConfigurationKey != null)
            {
                _inputMediaType = Cfg.GetString(PrivateConfigurationKey, INPUT_MEDIA_TYPE);
            }
        }

        /// <summary>
        /// This method is used to Retrieve Device Information.
        /// </summary>
        private void GetDeviceInfo()
        {
            _deviceInfo = new ArrayList();

            string[] sDriveArray = InputDrivesToArray;

            string Drives = "";
            foreach (string s in sDriveArray)
            {
                Drives = Drives + s + "; ";
            }

            _deviceInfo.Add("Drive: " + Drives);
        }
    }
}
