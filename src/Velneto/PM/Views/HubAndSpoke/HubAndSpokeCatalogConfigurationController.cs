using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.HubCatalogManagement;
using Velneto.RetailPlatform.Config;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.InstallBorders;

namespace Velneto.PM.Views.HubAndSpoke
{
    /// <summary>
    /// Summary description for HubAndSpokeCatalogConfigurationController.
    /// </summary>
    internal class HubAndSpokeCatalogConfigurationController : SetupKioskFormController,
                                                              FormHubAndSpokeCatalogConfiguration.IController
    {
        LoggingHelper logger = new LoggingHelper("HubAndSpokeCatalogConfigurationController");
        /// <summary>
        /// A bool to hold whether or not to include the prices
        /// </summary>
        private bool includePrices = false;
        /// <summary>
        /// The folder in which the catalog will be exported to
        /// </summary>
        public string outputFolder = "..\\..\\ZALSALIO\\bin\\HubExport\\";
        /// <summary>
        /// The folder from which the catalog will be imported from
        /// </summary>
        public string importFolder = "..\\..\\ZALSALIO\\bin\\HubExport\\";

        /// <summary>
        /// The constructor
        /// </summary>
        /// <param name="navigator"></param>
        public HubAndSpokeCatalogConfigurationController(Navigator navigator) : base(navigator)
        {
        }

        /// <summary>
        /// Checks whether the catalog to import is older than the installed one.
        /// </summary>
        public HcmErrorCode CatalogVersionCheck(out bool versionOlder)
        {
            // Set the variables
            versionOlder = false;
            HcmErrorCode returnCode = HcmErrorCode.FAILURE;
            string currentCatalogVersion = "";
            string loadedCatalogVersion = "";

            // Get the version number of the current catalog
            currentCatalogVersion = HubSettings.Instance.DateOfLastImport;

            // Get the version date of the catalog to import
            try
            {
                returnCode = HubCatalogManager.VersionSequenceNumber
                                                        (this.importFolder, out loadedCatalogVersion);

                if (HcmErrorCode.SUCCESS == returnCode)
                {
                    if (null != loadedCatalogVersion
                        && "" != loadedCatalogVersion
                        && null != currentCatalogVersion
                        && "" != currentCatalogVersion)
                    {
                        if (LoadedCatalogIsNewer(currentCatalogVersion, loadedCatalogVersion))
                        {
                            // The loaded catalog version is not older than the current version
                            return returnCode;
                        }
                        else
                        {
                            // The loaded catalog version is older than the current version
                            versionOlder = true;
                            return returnCode;
                        }
                    }
                }
                else
                {
                    // VersionSeqeunceNumber was not able to get the version from the INI file...data corruption
                    return returnCode;
                }
            }
            catch (Exception ex)
            {
                logger.LogErr("Exception caught in CatalogVersionCheck():  " + ex.ToString());
                return returnCode;
            }
            // Catalog version could not be checked
            return returnCode;
        }
        /// <summary>
        /// Import an image catalog and data update
        /// </summary>
        public HcmErrorCode LoadCatalog()
        {
            HcmErrorCode returnCode = HcmErrorCode.FAILURE;
            returnCode = HubCatalogManager.ImportData(importFolder);
            return returnCode;
        }
        /// <summary>
        /// Export an image catalog
        /// </summary>
        public HcmErrorCode ExportCatalog()
        {
            HcmErrorCode returnCode = HcmErrorCode.FAILURE;
            returnCode = HubCatalogManager.ExportData(outputFolder);
            return returnCode;
        }
        /// <summary>
        /// This function will alter the UseCatalogPricing setting in HubSettings
        /// </summary>
        /// <param name="status"></param>
        public void ChangeIncludeStatus(bool status)
        {
            HubSettings.Instance.UseCatalogPricing = status;
        }
        /// <summary>
        /// This function will alter the AutoEnableNewHubProducts setting in HubSettings
        /// </summary>
        /// <param name="status"></param>
        public void ChangeProductEnablerStatus(bool status)
        {
            HubSettings.Instance.AutoEnableNewHubProducts = status;
        }
        /// <summary>
        /// This function will get the value of the UseCatalogPricing setting in HubSettings
        /// </summary>
        /// <returns></returns>
        public bool GetIncludeStatus()
        {
            return HubSettings.Instance.UseCatalogPricing;
        }
        /// <summary>
        /// This method will retrieve the product enabler status from HubSettings
        /// </summary>
        /// <returns></returns>
        public bool GetProductEnablerStatus()
        {
            return HubSettings.Instance.AutoEnableNewHubProducts;
        }
        /// <summary>
        /// This function will get the value of the DateOfLastImport setting in HubSettings
        /// </summary>
        /// <returns></returns>
        public string GetLastLoadDate()
        {
            try
            {
                if (null != HubSettings.Instance.DateOfLastImport
                    && "" != HubSettings.Instance.DateOfLastImport)
                {
                    DateTime lastLoadDate = DateTime.ParseExact(
                                                        HubSettings.Instance.DateOfLastImport,
                                                        CatalogManifest.MANIFEST_VERSION_SEQNO_FORMAT,
                                                        null);
                    return (lastLoadDate.ToString());
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                logger.LogErr("Exception caught getting the last load date:  " + ex.ToString());
                return "";
            }
        }
        /// <summary>
        /// This function will get the value of the DateOfLastExport setting in HubSettings
        /// </summary>
        /// <returns></returns>
        public string GetLastExportDate()
        {
            try
            {
                if (null != HubSettings.Instance.DateOfLastExport
                    && "" != HubSettings.Instance.DateOfLastExport)
                {
                    DateTime lastExportDate = DateTime.ParseExact(
                                                        HubSettings.Instance.DateOfLastExport,
                                                        CatalogManifest.MANIFEST_VERSION_SEQNO_FORMAT,
                                                        null);
                    return (lastExportDate.ToString());
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                logger.LogErr("Exception caught getting the last export date:  " + ex.ToString());
                return "";
            }
        }
        /// <summary>
        /// This method is used to reset the user entered folder.
        /// </summary>
        public void SetOutputFolder()
        {
            try
            {
                // Get the output folder
                outputFolder = Cfg.GetString("HubSettingsPrivate", "HubExportFolder");
                outputFolder = PathAccessor.Qualify(this.outputFolder);

            }
            catch (Exception ex)
            {
                logger.LogErr("Exception caught setting the output folder:  " + ex.ToString()
                            + "\n Setting the output folder to the DEFAULT_OUTPUT_FOLDER");
                outputFolder = HubCatalogManager.DEFAULT_OUTPUT_FOLDER;
            }
        }
        /// <summary>
        /// This method is used to set the import folder to the CD drive.
        /// </summary>
        public void SetImportFolder()
        {
            // We need to import the catalog data from the CD

            string retVal = null;
            bool foundCD = false;

            // This gets all the available drive letters.
            try
            {
                string[] drives = System.IO.Directory.GetLogicalDrives();

                for (int i = 0; i < drives.Length && !foundCD; i++)
                {
                    // Loop through all the logical drives to find the one the kiosk just
                    // detected...should be the D:.
                    DirectoryInfo di = new DirectoryInfo(drives[i]);
                    BorderCDAccessor.DriveType type = BorderCDAccessor.GetDriveType(di.ToString());

                    if (BorderCDAccessor.DriveType.DRIVE_CDROM == type)
                    {
                        retVal = drives[i];
                        foundCD = true;
                    }
                }
                this.importFolder = retVal;
            }
            catch (Exception ex)
            {
                logger.LogErr("Exception caught setting the import folder:  " + ex.ToString()
                            + "\n Setting the import folder to the DEFAULT_OUTPUT_FOLDER");
                importFolder = HubCatalogManager.DEFAULT_OUTPUT_FOLDER;
            }
        }
        /// <summary>
        /// This method is used to set the SummaryAction menu to saveTo
        /// </summary>
        public void SaveTo()
        {
            State["SaveFolder"] = outputFolder;
            Navigate("saveTo");
        }
        /// <summary>
        /// This method is used to set the media type to CD
        /// </summary>
        public void SetDestinationMediaChoiceCD()
        {
            State["WriteFolderTo"] = 0;     // set the destination to CD.
        }
        /// <summary>
        /// This method is used to set the SummaryAction menu to loadFrom
        /// </summary>
        public void Import()
        {
            Navigate("loadFrom");
        }
        /// <summary>
        /// This method is used to get the correct error text for the XML file
        /// </summary>
        /// <returns></returns>
        public string GetErrorText(HcmErrorCode currentError)
        {
            string textString = "";

            switch (currentError)
            {
                // Failures that arise from exporting catalog
                case HcmErrorCode.CANT_CONNECT_TO_APEX:
                    textString = "Setup.HubAndSpoke.CatalogConfig.CANT_CONNECT_TO_APEX";
                    break;
                case HcmErrorCode.FAILURE:
                    textString = "Setup.HubAndSpoke.CatalogConfig.FAILURE";
                    break;
                case HcmErrorCode.IMPORT_FOLDER_NOT_FOUND:
                    textString = "Setup.HubAndSpoke.CatalogConfig.IMPORT_FOLDER_NOT_FOUND";
                    break;
                case HcmErrorCode.IMPORT_LOAD_DATA_FAILED:
                    textString = "Setup.HubAndSpoke.CatalogConfig.IMPORT_LOAD_DATA_FAILED";
                    break;
                case HcmErrorCode.IMPORT_MISSING_FILE:
                    textString = "Setup.HubAndSpoke.CatalogConfig.IMPORT_MISSING_FILE";
                    break;
                case HcmErrorCode.IMPORT_UPDATE_DB_FAILED:
                    textString = "Setup.HubAndSpoke.CatalogConfig.IMPORT_UPDATE_DB_FAILED";
                    break;
                case HcmErrorCode.NOT_SATELLITE_TO_APEX:
                    textString = "Setup.HubAndSpoke.CatalogConfig.NOT_SATELLITE_TO_APEX";
                    break;
                case HcmErrorCode.NO_ADMIN_ACCESS_TO_APEX_FOLDER:
                    textString = "Setup.HubAndSpoke.CatalogConfig.NOT_SATELLITE_TO_APEX";
                    break;
                case HcmErrorCode.NO_N2R_CATALOG_AT_APEX:
                    textString = "Setup.HubAndSpoke.CatalogConfig.NO_N2R_CATALOG_AT_APEX";
                    break;
                default:
                    textString = "Setup.HubAndSpoke.CatalogConfig.FAILURE";
                    break;
            }
            return textString;
        }

        
        #region private methods
        /// <summary>
        /// This method is used to determine if the version of the
        /// catalog on the CD is newer than what is currently installed.
        /// </summary>
        /// <returns>Boolean. True: the CD version is newer, False: not</returns>
        protected bool LoadedCatalogIsNewer(string currentCat, string loadedCat)
        {
            try
            {
                if (long.Parse(currentCat) <= long.Parse(loadedCat))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                logger.LogErr("Exception caught while comparing category versions:  " + ex.ToString());

                return true;
            }
        }

        #endregion
    }
}
