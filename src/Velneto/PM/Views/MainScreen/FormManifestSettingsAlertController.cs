/*
 * Decides whether to show an alert when the safe and current settings manifests differ, builds the
 * list of setting groups at issue, and supplies the alert's text and three button actions.
 * InitializeKioskFormView must run first: it fills the discrepancy list that the list-box entries
 * and both merge actions read. Button 1 calls MergeEntry with Safe first and asks for a reboot.
 * Button 2 asks for confirmation and calls MergeEntry with Current first. Button 3 changes
 * nothing. A disabled manager, no displayable discrepancy, an enabled CMS device or any error
 * while comparing skips the screen.
 */
using System;
using System.Collections.Generic;
using Velneto.PM.SettingsManifestManager;
using Velneto.RetailPlatform.SoftwareManifest;
using Velneto.PM.SaveLoadSettings;
using Velneto.RetailPlatform.Media;
using Velneto.PM.CommonForms;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.MainScreen
{
    public class FormManifestSettingsAlertController : Microsoft.ApplicationBlocks.UIProcess.KioskFormController,
        FormManifestAlert.IController
    {
        #region Private Vars
        ISettingsManifestSupport settingsMgr = new SettingsManifestMgr();
        IMediaSupport _mm = MediaSupport.Instance;
        Microsoft.ApplicationBlocks.UIProcess.ViewSettings mViewSettings;

        LoggingHelper _log;

        /// <summary>
        /// Holds the entries the alert is about; it is rebuilt by CreateDiscrepancyList on each
        /// initialization and read through DiscrepancyList.
        /// </summary>
        private List<ISettingsEntry> _discrepancyList;
        #endregion

        #region Constructor
        public FormManifestSettingsAlertController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
            : base(navigator)
        {
            _log = new LoggingHelper("FormManifestSettingsAlertController");
        }
        #endregion

        #region Properties

        /// <summary>
        /// Creates the list on first use, so callers can read Count or add entries without a null
        /// check.
        /// </summary>
        private List<ISettingsEntry> DiscrepancyList
        {
            get
            {
                if (_discrepancyList == null)
                {
                    _discrepancyList = new List<ISettingsEntry>();
                }
                return _discrepancyList;
            }
        }

        public Microsoft.ApplicationBlocks.UIProcess.ViewSettings MyViewSettings
        {
            get
            {
                return mViewSettings;
            }
            set
            {
                mViewSettings = value;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Each skip path calls Redirect("continue") and returns Proceed; Transition is returned
        /// only when the manager is enabled, the comparison succeeds, at least one discrepancy has
        /// a UI name and the CMS device is not enabled.
        /// </summary>
        public Microsoft.ApplicationBlocks.UIProcess.ViewChange InitializeKioskFormView()
        {
            Microsoft.ApplicationBlocks.UIProcess.ViewChange result = Microsoft.ApplicationBlocks.UIProcess.ViewChange.Transition;

            if (settingsMgr.Enabled == false)
            {
                Redirect("continue");
                return Microsoft.ApplicationBlocks.UIProcess.ViewChange.Proceed;
            }

            try
            {
                List<ISettingsEntry> safeOnlyEntries, currentOnlyEntries;
                // Entries that differ between the two manifests come back as differences; entries
                // found only in the safe manifest come back through safeOnlyEntries.
                List<ISettingsEntryDifference> differences = settingsMgr.GetDifferences(ManifestType.Safe, ManifestType.Current, out safeOnlyEntries, out currentOnlyEntries);
                CreateDiscrepancyList(differences, safeOnlyEntries);

                // Only entries whose group has a UI name count. For example, 3 discrepancies of
                // which 1 has a UI name gives 1, and the screen still shows.
                if (GetNumberOfDisplayableDiscrepancies() == 0)
                {
                    Redirect("continue");
                    return Microsoft.ApplicationBlocks.UIProcess.ViewChange.Proceed;
                }

                // This check runs after the list is built, so the log can record that a display
                // was actually prevented.
                if (EnablerManager.IsDeviceEnabled("CMS"))
                {
                    _log.LogInfo("Settings Manifest Discrepancies dialog would display - prevented by CMS");
                    Redirect("continue");
                    return Microsoft.ApplicationBlocks.UIProcess.ViewChange.Proceed;
                }

                return result;
            }
            catch (Exception ex)
            {
                // Any failure in comparing or building the list bypasses the form rather than
                // blocking the flow.
                _log.LogErr("Could not get the Settings Manifest Discrepancies.  If we can't get it, we will bypass this form.  " + ex.Message);
                Redirect("continue");
                return Microsoft.ApplicationBlocks.UIProcess.ViewChange.Proceed;
            }
        }

        /// <summary>
        /// Splits the text on '\n' and appends '\n' after each piece, so the result always ends in
        /// a newline. For example, "A\nB" becomes "A\nB\n", and empty text becomes "\n".
        /// </summary>
        public string GetAlertMessageForTopListBox()
        {
            string message = null;
            string[] messageArray = _mm.GetTextString("FormManifestSettingsAlert.AlertMessage").Split(new char[] { '\n' });

            foreach (string m in messageArray)
            {
                message += m;
                message += "\n";
            }

            return message;
        }

        public List<string> GetAlertEntriesForTopListBox()
        {
            List<string> uiList = new List<string>();
            if (DiscrepancyList.Count > 0)
            {
                string uiName;
                foreach (ISettingsEntry entry in DiscrepancyList)
                {
                    // Groups without a UI name are left out, which matches the count used to
                    // decide whether the screen shows. Each shown line is tab-indented text looked
                    // up by that name.
                    uiName = SaveLoadSettingsMgr.Instance.GetVerifiableSettingsUIName(entry.VerifiableGroupName);
                    if (string.IsNullOrEmpty(uiName) == false)
                    {
                        uiList.Add("\t" + _mm.GetTextString(uiName));
                    }
                }
            }
            return uiList;
        }

        /// <summary>
        /// This alert uses only the top list box, so the bottom-box getters return null.
        /// </summary>
        public bool UsingBottomListBox { get { return false; } }
        public string GetAlertMessageForBottomListBox() { return null; }
        public List<string> GetAlertEntriesForBottomListBox() { return null; }

        // button sections
        public string SetupPassword { get { return PasswordSettings.SetupPassword; } }

        // For first button, use safe settings
        public bool Button1_SetupPasswordRequired { get { return SetupPasswordRequired; } }
        public bool Button1_ShowAreYouSureDialog { get { return false; } }
        public string Button1_AreYouSureDialogDbKey { get { return null; } }
        /// <summary>
        /// Returns only after the merge is done; Button1_RebootRequired then reports that a reboot
        /// is needed.
        /// </summary>
        public void Button1_DoWork()
        {
            RestoreBackupSettings();
        }
        public bool Button1_RebootRequired { get { return true; } }

        // For the second button, keep current settings
        public bool Button2_SetupPasswordRequired { get { return SetupPasswordRequired; } }
        public bool Button2_ShowAreYouSureDialog { get { return true; } }
        /// <summary>
        /// Button 2 shows this confirmation before its work runs.
        /// </summary>
        public string Button2_AreYouSureDialogDbKey { get { return "FormManifestSettingsAlert.ConfirmOutdatedDialog.Message"; } }
        public void Button2_DoWork()
        {
            UseCurrentSettings();
        }
        public bool Button2_RebootRequired { get { return false; } }

        // For the third button, do nothing
        public bool Button3_SetupPasswordRequired { get { return false; } }
        public bool Button3_ShowAreYouSureDialog { get { return false; } }
        public string Button3_AreYouSureDialogDbKey { get { return "FormManifestSettingsAlert.ConfirmOutdatedDialog.Message"; } }
        public void Button3_DoWork()
        {
        }
        public bool Button3_RebootRequired { get { return false; } }
        #endregion

        /// <summary>
        /// The list is cleared first, so it reflects only the latest comparison. Safe-only entries
        /// are added when their group can be loaded, then EntryA of each difference is added when
        /// it is newer and loadable. Example: safe-only G1 (loadable) and G2 (not loadable), plus
        /// differences G3 (A newer, loadable) and G4 (A not newer), give G1, G3.
        /// </summary>
        private void CreateDiscrepancyList(List<ISettingsEntryDifference> EntriesInBoth, List<ISettingsEntry> EntriesOnlyInSafe)
        {
            if (DiscrepancyList != null)
            {
                DiscrepancyList.Clear();
            }

            if (EntriesOnlyInSafe != null && EntriesOnlyInSafe.Count > 0)
            {
                foreach (ISettingsEntry entry in EntriesOnlyInSafe)
                {
                    if (SaveLoadSettingsMgr.Instance.CanLoadVerifiableGroup(entry.VerifiableGroupName))
                    {
                        DiscrepancyList.Add(entry);
                    }
                }
            }

            if (EntriesInBoth != null && EntriesInBoth.Count > 0)
            {
                foreach (ISettingsEntryDifference difference in EntriesInBoth)
                {
                    if (difference.EntryAIsNewer)
                    {
                        if (SaveLoadSettingsMgr.Instance.CanLoadVerifiableGroup(difference.EntryA.VerifiableGroupName))
                        {
                            DiscrepancyList.Add(difference.EntryA);
                        }
                    }
                }
            }

            if (DiscrepancyList.Count == 0)
            {
                _log.LogInfo("No Discrepancies where found");
            }
            else
            {
                // Logs the group names, each followed by ", ".
                string reportMe = "";
                foreach (ISettingsEntry entry in DiscrepancyList)
                {
                    reportMe += entry.VerifiableGroupName + ", ";
                }
                _log.LogInfo("Discrepancies found: " + reportMe);
            }
        }

        /// <summary>
        /// Does nothing when the manager is disabled or there are no discrepancies. Otherwise a
        /// please-wait dialog stays up while the merge runs and is disposed afterward.
        /// </summary>
        private void RestoreBackupSettings()
        {
            if (settingsMgr.Enabled && DiscrepancyList.Count > 0)
            {
                PleaseWaitDialog p = new PleaseWaitDialog();
                p.Visible = true;
                p.BringToFront();
                p.SetLabelText("FormGenericSaveLoadSetupInfo.LoadProgress");
                // Update repaints the dialog now, because the merge runs on this thread and would
                // keep it from painting.
                p.Update();
                settingsMgr.MergeEntry(DiscrepancyList, ManifestType.Safe, ManifestType.Current);
                p.Visible = false;
                p.Dispose();
                p = null;
            }
        }
        private void UseCurrentSettings()
        {
            if (settingsMgr.Enabled && DiscrepancyList.Count > 0)
            {
                PleaseWaitDialog p = new PleaseWaitDialog();
                p.Visible = true;
                p.BringToFront();
                p.SetLabelText("FormGenericSaveLoadSetupInfo.LoadProgress");
                p.Update();
                // Same steps as RestoreBackupSettings, but with Current passed before Safe.
                settingsMgr.MergeEntry(DiscrepancyList, ManifestType.Current, ManifestType.Safe);
                p.Visible = false;
                p.Dispose();
                p = null;
            }
        }
        /// <summary>
        /// Buttons 1 and 2 require the setup password whenever it is enabled in PasswordSettings.
        /// </summary>
        private bool SetupPasswordRequired
        {
            get { return PasswordSettings.SetupPasswordEnabled; }
        }

        /// <summary>
        /// Counts the entries whose group has a non-empty UI name; this is the same filter
        /// GetAlertEntriesForTopListBox applies when listing lines.
        /// </summary>
        private int GetNumberOfDisplayableDiscrepancies()
        {
            int retVal = 0;

            foreach (ISettingsEntry entry in DiscrepancyList)
            {
                if (string.IsNullOrEmpty(SaveLoadSettingsMgr.Instance.GetVerifiableSettingsUIName(entry.VerifiableGroupName)) == false)
                {
                    retVal++;
                }
            }

            return retVal;
        }
    }
}
