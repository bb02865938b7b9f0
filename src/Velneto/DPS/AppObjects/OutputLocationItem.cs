using System;
using Velneto.RetailPlatform.Config;

namespace Velneto.DPS.AppObjects
{
    /// <summary>
    /// Info for saved output locations.
    /// </summary>
    public class OutputLocationItem
    {
        private string _PrinterDeviceName;
        private string _PhysicalPrinterName;
        private string _SerialNumber;
        private string _OutputLocation;
        private DateTime _modificationDate;


        public OutputLocationItem()
        {
            _modificationDate = DateTime.Now;
        }

        public OutputLocationItem(string devName, string ppName, string serialNum, string outputLoc)
        {
            try
            {
                _PrinterDeviceName = devName;
                _PhysicalPrinterName = ppName;
                _SerialNumber = serialNum;
                _OutputLocation = outputLoc;
                _modificationDate = DateTime.Now;
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Get/Set the printer device name
        /// </summary>
        public string PrinterDeviceName
        {
            get { return _PrinterDeviceName; }
            set { _PrinterDeviceName = value; }
        }

        /// <summary>
        /// Get/Set the physical printer name
        /// </summary>
        public string PhysicalPrinterName
        {
            get { return _PhysicalPrinterName; }
            set { _PhysicalPrinterName = value; }
        }

        /// <summary>
        /// Get/Set the serial number of the applicable printer
        /// </summary>
        public string SerialNumber
        {
            get { return _SerialNumber; }
            set { _SerialNumber = value; }
        }

        /// <summary>
        /// Get/Set the output location of the applicable printer
        /// </summary>
        public string OutputLocation
        {
            get { return _OutputLocation; }
            set { _OutputLocation = value; }
        }

        /// <summary>
        /// Get/Set the modification date
        /// </summary>
        public DateTime ModificationDate
        {
            get { return _modificationDate; }
            set { _modificationDate = value; }
        }

        /// <summary>
        /// Delete the instance in the registry
        /// </summary>
        public void Delete(string basePath)
        {
            if (basePath != null)
            {
                Cfg.DeleteKey(basePath + @"\" + PrinterDeviceName);
            }
        }

        /// <summary>
		/// Persist the instance in the registry
		/// </summary>
		public void Persist(string basePath)
		{
			IConfigManager cs = ConfigManager.Instance;
            cs.CreateSubKey(basePath, PrinterDeviceName);

			string subKeyPath = basePath + @"\" + PrinterDeviceName;

			cs.SetValue(subKeyPath, "PhysicalPrinterName", PhysicalPrinterName);
			cs.SetValue(subKeyPath, "SerialNumber", SerialNumber);
			cs.SetValue(subKeyPath, "OutputLocation", OutputLocation);
			cs.SetValue(subKeyPath, "ModificationDate", _modificationDate.ToString());
		}
    }
}
