/*
 * Edits the hard disk file import and export settings by forwarding each property to one
 * FileFolderDeviceHelper that holds the pending values. EnteringForm and CancelBtnClicked call the
 * helper's RestoreCurrentSettings, while SaveBtnClicked saves its settings, updates the export
 * fulfillment column and enables the hard disk destination, then returns to the previous form. The
 * two status properties check the network paths on disk each time they are read.
 */
using System;
using System.IO;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.DestinationSupport;

namespace Velneto.DPS.Admin.SystemConfig
{
    public class FormSetupHardDiskController : SetupKioskFormController, FormSetupHardDisk.IController
    {
        private LoggingHelper _logger;
        private Velneto.DPS.AppObjects.FileFolderDeviceHelper m_FileDevHelper;

        public FormSetupHardDiskController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormSetupHardDiskController");

            // If the helper cannot be built, the error is logged and the field stays null, so the
            // members that use it throw a NullReferenceException.
            try
            {
                m_FileDevHelper = new Velneto.DPS.AppObjects.FileFolderDeviceHelper();
            }
            catch (System.Exception ex)
            {
                _logger.LogErr("Error: " + ex.ToString());
            }
        }

        public bool FileImportEnabled
        {
            get
            {
                return m_FileDevHelper.Enabled; ;
            }
            set
            {
                m_FileDevHelper.Enabled = value;
            }
        }

        public string GetHDDLocation()
        {
            return m_FileDevHelper.FileImportLocalPath;
        }

        public virtual void EnteringForm()
        {
            m_FileDevHelper.RestoreCurrentSettings();
        }

        public void SaveBtnClicked()
        {
            m_FileDevHelper.SaveAllSettings();

            Velneto.DPS.AppObjects.FulfillmentStepHelper _fsHelper = new Velneto.DPS.AppObjects.FulfillmentStepHelper();
            // The Export column's enabled state follows the export flag that was just saved.
            _fsHelper.SetEnabledForColumn("Export", m_FileDevHelper.FileExportEnabled);
            // Marks the HardDisk destination enabled on every save, whatever the import and export
            // flags are.
            DestinationMgr.Mgr.SetPropertyForDestination("HardDisk", "enabled", "true");

            HandlePrevious();
        }

        public void CancelBtnClicked()
        {
            // Makes the same RestoreCurrentSettings call as EnteringForm, then leaves without
            // saving.
            m_FileDevHelper.RestoreCurrentSettings();

            HandlePrevious();
        }

        public bool FileExportEnabled
        {
            get
            {
                return m_FileDevHelper.FileExportEnabled;
            }
            set
            {
                m_FileDevHelper.FileExportEnabled = value;
            }
        }

        public string FileExportNetworkPath
        {
            get
            {
                return m_FileDevHelper.FileExportNetworkPath;
            }
            set
            {
                m_FileDevHelper.FileExportNetworkPath = value;
            }
        }

        public bool UseFileExportNetworkPath
        {
            get
            {
                return m_FileDevHelper.UseFileExportNetworkPath;
            }
            set
            {
                m_FileDevHelper.UseFileExportNetworkPath = value;
            }
        }

        public string FileExportLocalPath
        {
            get
            {
                return m_FileDevHelper.FileExportLocalPath;
            }
        }

        public bool UseFileImportNetworkPath
        {
            get
            {
                return m_FileDevHelper.UseFileImportNetworkPath;
            }
            set
            {
                m_FileDevHelper.UseFileImportNetworkPath = value;
            }
        }

        public string FileImportNetworkPath
        {
            get
            {
                return m_FileDevHelper.FileImportNetworkPath;
            }
            set
            {
                m_FileDevHelper.FileImportNetworkPath = value;
            }
        }

        public string FileImportLocalPath
        {
            get
            {
                return m_FileDevHelper.FileImportLocalPath;
            }
        }

        public FormSetupHardDisk.PathAuditResult FileExportNetworkPathStatus
        {
            get
            {
                // The export path audit also tries to write a file; the import status below stops
                // once the folder is found.
                FormSetupHardDisk.PathAuditResult result = AuditPath(FileExportNetworkPath, true);

                return result;
            }
        }

        public FormSetupHardDisk.PathAuditResult FileImportNetworkPathStatus
        {
            get
            {
                FormSetupHardDisk.PathAuditResult result = AuditPath(FileImportNetworkPath, false);

                return result;
            }
        }

        /// <summary>
        /// Checks a network share path in order and returns the first failure: null or blank gives
        /// PathMissing, a trimmed path not starting with two backslashes gives NotFullyQualified, a
        /// missing folder gives DoesNotExist, and with checkWritability a failed test file create
        /// gives NotWriteable. For example C:\Export gives NotFullyQualified, while " \\srv\out "
        /// is trimmed and checked as \\srv\out.
        /// </summary>
        private FormSetupHardDisk.PathAuditResult AuditPath(string path, bool checkWritability)
        {
            if (null == path)
            {
                return FormSetupHardDisk.PathAuditResult.PathMissing;
            }

            // Trimming changes only this local copy; the stored path keeps its spaces.
            path = path.Trim();

            if (path.Length == 0)
            {
                return FormSetupHardDisk.PathAuditResult.PathMissing;
            }
            else if ((path.Length < 2) || !path.StartsWith(@"\\"))
            {
                return FormSetupHardDisk.PathAuditResult.NotFullyQualified;
            }
            else if (!Directory.Exists(path))
            {
                return FormSetupHardDisk.PathAuditResult.DoesNotExist;
            }

            if (checkWritability)
            {
                // File.Create overwrites any existing file of this name, and the delete that
                // follows removes it.
                string testFilePath = Path.Combine(path, "AccessCheck.txt");
                FileStream f = null;

                try
                {
                    f = File.Create(testFilePath);
                }
                catch (Exception)
                {
                    return FormSetupHardDisk.PathAuditResult.NotWriteable;
                }

                // Reached only when the create succeeded; if the delete throws, the exception
                // leaves the status getter.
                f.Close();
                File.Delete(testFilePath);
            }

            return FormSetupHardDisk.PathAuditResult.Success;
        }

        public virtual ViewChange ShouldShowForm()
        {
            return ViewChange.Default;
        }
    }
}
