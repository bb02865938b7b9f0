/*
 * Decides whether to show an alert about software in the safe manifest that is missing or newer
 * than what is available, and supplies the alert's list texts and three button actions.
 * InitializeKioskFormView cancels and redirects to "continue" in any of these cases: the manifest
 * feature is off; date checking is on and the stored next-display time is still ahead; no
 * discrepancies are found; the CMS device is enabled; only the top list is used and it is empty;
 * or reading the manifests throws. Discrepancies are gathered into one shared list, then split by
 * install mechanism between the top and bottom lists. MyViewSettings must be set first, because
 * its setter loads CheckDate and UsingBottomListBox reads the stored settings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.SoftwareManifest;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;


namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// FormManifestSWAlertController - This is the controlling object for the 
    /// view that alerts about software manifest discrepancies.
    /// </summary>
    public class FormManifestSWAlertController : KioskFormController, FormManifestAlert.IController
    {
        #region Constants

        /// <summary>
        /// Configuration set that holds the NextSoftwareManifestAlert timestamp, which is read to
        /// hold back the alert and written by buttons 2 and 3.
        /// </summary>
        private const string TIMESTAMP_CONFIGSET = "TimeStampPrivateValues";
        /// <summary>
        /// Days that button 2 postpones the alert. Pressed now, it keeps the form hidden for the
        /// next seven days, but only while date checking is on.
        /// </summary>
        private const Double NUMBER_OF_DAY_TO_WAIT = 7;

        #endregion

        #region Fields and Constructors

        Microsoft.ApplicationBlocks.UIProcess.ViewSettings mViewSettings;
        IMediaSupport _mm = MediaSupport.Instance;


        private LoggingHelper _log;

        /// <summary>
        /// Set only through MyViewSettings from the navigator's CheckDate attribute. While false,
        /// the stored next-display time is never read.
        /// </summary>
        private bool _checkDate;

        /// <summary>
        /// Created on first access through DiscrepancyList and refilled by CreateDiscrepancyList on
        /// each initialization.
        /// </summary>
        private  List<IManifestEntry> _discrepancyList;

        private ISoftwareManifestSupport swManifestMgr;

        /// <summary>
        /// Defines and sets up the FormManifestSWAlert requirements.
        /// </summary>
        public FormManifestSWAlertController(Navigator navigator)
            : base(navigator)
        {
            _log = new LoggingHelper("FormManifestSWAlertController");
            swManifestMgr = new SoftwareManifestManager();
        }

        #endregion

        #region Properties
        public Microsoft.ApplicationBlocks.UIProcess.ViewSettings MyViewSettings
        {
            get { return mViewSettings; }
            set
            {
                mViewSettings = value;
        
                // Only a non-empty attribute changes CheckDate. The comparison ignores case, so
                // "TRUE" enables it, while any other non-empty text such as "yes" disables it.
                String cd = mViewSettings.Navigator.GetAttribute("CheckDate","");
                if (!String.IsNullOrEmpty(cd))
                {
                    //CheckDate
                    CheckDate = cd.ToLower() == "true";
                }

            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called by the view before it displays to allow the controller
        /// to initialize it before OnLoad is called.
        /// </summary>
        /// <returns>ViewChange flag - Continue=0, Cancel=1</returns>
        public virtual ViewChange InitializeKioskFormView()
        {
            if (!swManifestMgr.Enabled)
            {
                _log.LogWarn("FormManifestSWAlertController - use of the SW manifest is disabled");
                this.Redirect("continue");
                return ViewChange.Cancel;
            }

            // Check to see if its to soon to display
            try
            {
                if (_checkDate)
                {
                    string nextTimeToDisplay = Cfg.GetString(TIMESTAMP_CONFIGSET, "NextSoftwareManifestAlert");

                    if (!string.IsNullOrEmpty(nextTimeToDisplay))
                    {
                        // The value is written by UpdateNextDisplayTime with DateTime.ToString and
                        // parsed back here with the current culture. A parse failure is caught
                        // below, and the form goes on as if no date were stored.
                        DateTime dtNext = DateTime.Parse(nextTimeToDisplay);

                        if (DateTime.Now < dtNext)
                        {
                            _log.LogInfo(("FormManifestSWAlertController - not time to display this form, next date to display = " + dtNext.ToString()));
                            Redirect("continue");
                            return ViewChange.Cancel;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This catch covers only the date check, so a bad stored timestamp is logged and
                // the discrepancy check still runs.
                _log.LogErr("Could not parse the nextTimeToDisplay value in configurtion.  We'll ignore error.  " + ex.Message);
            }
            List<IManifestEntry> safeEntries;
            List<IManifestEntry> availableEntries;

            try
            {
                // Entries found in both manifests come back as differences. The first out list
                // goes to CreateDiscrepancyList as the safe-side entries.
                List<IManifestEntryDifference> entriesInBoth = swManifestMgr.GetDifferences(ManifestType.Safe, ManifestType.Available, out safeEntries, out availableEntries);

                CreateDiscrepancyList(entriesInBoth, safeEntries);

                // If MIKE does not see a problem with the software versions, return to MIKE start screen
                if ((DiscrepancyList == null) || (DiscrepancyList.Count == 0))
                {
                    _log.LogInfo(("FormManifestSWAlertController - no need to display this form, next date to display the alert, there are are no SW manifest discrepancies"));
                    this.Redirect("continue");
                    return ViewChange.Cancel;
                }

                // An enabled CMS device suppresses the alert even when discrepancies exist.
                if (EnablerManagement.EnablerManager.IsDeviceEnabled("CMS"))
                {
                    _log.LogInfo("Software Manifest Discrepancies dialog would display - prevented by CMS");
                    this.Redirect("continue");
                    return ViewChange.Cancel;
                }

                //Check to see if there are any entries to show
                List<string> topScrollMessages = GetAlertEntriesForTopListBox();

                // With the bottom list in use, the form shows even if the top list is empty.
                // Without it, the top list must have entries or the form is skipped.
                if (!UsingBottomListBox)
                {
                    if ((topScrollMessages == null) || (topScrollMessages.Count == 0))
                    {
                        _log.LogErr("FormManifestSWAlertController - configured to use top scroll box only, but no entries are available for the top scroll box. Not showing the form.");
                        Redirect("continue");
                        return ViewChange.Cancel;
                    }
                }
                return ViewChange.Continue;
            }
            catch (Exception ex)
            {
                // Any failure reading or comparing the manifests skips the form instead of showing
                // a partial list.
                _log.LogErr("Could not get the Software Manifest Discrepancies.  If we can't get it, we will bypass this form.  " + ex.Message);
                Redirect("continue");
                return ViewChange.Cancel;
            }
        }

        #endregion Methods

        #region IController Members



        #region Scrolling Boxes
        public  string GetAlertMessageForTopListBox()
        {
            return _mm.GetTextString("FormManifestSWAlert.AlertMessage.RemovableMedia");
        }

        public  List<string> GetAlertEntriesForTopListBox()
        {
            List<string> listMessages = new List<string>();

            // Only RobustCD entries feed the top list. It returns null rather than an empty list
            // when there are none, and the initialization check treats both alike.
            List<string> lsRobusCD = GetDiscrepancyMediaNameByType(InstallMechanism.RobustCD);

            if ((lsRobusCD != null) && (lsRobusCD.Count > 0))
            {
                foreach (string st in lsRobusCD)
                {
                    if (!listMessages.Contains(st))
                    {
                        listMessages.Add(st);
                    }
                }
            }

            if (listMessages.Count == 0)
            {
                return null;
            }

            return listMessages;
        }

        /// <summary>
        /// Read from the navigator attribute on every access. Only "true" in any case enables it,
        /// and a missing or empty attribute gives false.
        /// </summary>
        public bool UsingBottomListBox
        {
            get {
                bool usingBottomListBox = false;

                String s = mViewSettings.Navigator.GetAttribute("UseBottomListBox", "");
                if (!String.IsNullOrEmpty(s))
                {
                    //UseBottomListBox
                    usingBottomListBox = s.ToLower() == "true";
                }

                return usingBottomListBox; 
            }
        }
        public  string GetAlertMessageForBottomListBox()
        {
            return _mm.GetTextString("FormManifestSWAlert.AlertMessage.Remote");
        }

        /// <summary>
        /// Merges Bulletin, then ServerUpdate, then Patch names, each prefixed with a tab, and
        /// drops duplicates across the three. A Bulletin and a Patch entry both named X yield one
        /// "\tX" line. Returns null when nothing is found.
        /// </summary>
        public  List<string> GetAlertEntriesForBottomListBox()
        {
            List<string> listMessages = new List<string>();

            List<string> lsEPCD = GetDiscrepancyMediaNameByType(InstallMechanism.Bulletin);
            List<string> lsServer = GetDiscrepancyMediaNameByType(InstallMechanism.ServerUpdate);
            List<string> lsPatch = GetDiscrepancyMediaNameByType(InstallMechanism.Patch);

            bool how = (lsEPCD != null) && (lsEPCD.Count > 0);
            bool howIs = (lsServer != null) && (lsServer.Count > 0);
            bool howItWas = (lsPatch != null) && (lsPatch.Count > 0);

            if (how || howIs || howItWas)
            {
                foreach (string st in lsEPCD)
                {
                    if (!listMessages.Contains("\t" + st))
                    {
                        listMessages.Add("\t" + st);
                    }
                }

                foreach (string st in lsServer)
                {
                    if (!listMessages.Contains("\t" + st))
                    {
                        listMessages.Add("\t" + st);
                    }
                }

                foreach (string st in lsPatch)
                {
                    if (!listMessages.Contains("\t" + st))
                    {
                        listMessages.Add("\t" + st);
                    }
                }
            }

            if (listMessages.Count == 0)
            {
                return null;
            }

            return listMessages;
        }
        #endregion

        #region Three Buttons
        //Button 1
        public string SetupPassword
        {
            get { return PasswordSettings.SetupPassword; }
        }

        public bool Button1_SetupPasswordRequired
        {
            get { return false; }
        }

        public bool Button1_ShowAreYouSureDialog
        {
            get { return false; }
        }

        public string Button1_AreYouSureDialogDbKey
        {
            get { return null; }
        }


        public void Button1_DoWork()
        {
        }

        public bool Button1_RebootRequired
        {
            get { return false; }
        }

        //Button 2
        public bool Button2_SetupPasswordRequired
        {
            get { return false; }
        }

        public bool Button2_ShowAreYouSureDialog
        {
            get { return false; }
        }

        public string Button2_AreYouSureDialogDbKey
        {
            get { return null; }
        }


        /// <summary>
        /// Postpones the alert by NUMBER_OF_DAY_TO_WAIT days from now.
        /// </summary>
        public void Button2_DoWork()
        {
            UpdateNextDisplayTime(DateTime.Now.AddDays(NUMBER_OF_DAY_TO_WAIT));
        }
        public bool Button2_RebootRequired
        {
            get { return false; }
        }
        //Button 3
        public bool Button3_SetupPasswordRequired
        {
            // Only button 3 can require the setup password, and only while the platform's setup
            // password is enabled.
            get { return SetupPasswordRequired; } 
        }

        public bool Button3_ShowAreYouSureDialog
        {
            get { return true; }
        }

        public string Button3_AreYouSureDialogDbKey
        {
            get { return "FormManifestSWAlert.DoNotRecover.Message"; }
        }

        public void Button3_DoWork()
        {
            //UPDATE SETTINGS TAB with current dirty machine SW
            swManifestMgr.ReplaceManifest(ManifestType.Available, ManifestType.Safe);
            // After the available manifest replaces the safe one, the display time is set to now.
            // This clears any earlier postponement for date-checked runs.
            UpdateNextDisplayTime(DateTime.Now);
        }
        public bool Button3_RebootRequired
        {
            get { return false; }
        }
        #endregion

        private bool CheckDate
        {
            get { return _checkDate; }
            set { _checkDate = value; }
        }

        /// <summary>
        /// Never returns null, because the list is created on first access.
        /// </summary>
        private List<IManifestEntry> DiscrepancyList
        {
            get
            { 
                if (_discrepancyList == null)
                {
                    _discrepancyList = new List<IManifestEntry>();
                }

                return _discrepancyList; 
            }
        }

        /// <summary>
        /// Keeps only RobustCD, ServerUpdate, Patch and Bulletin entries. It takes each such entry
        /// from the safe-side list, plus EntryA of each difference whose EntryAIsNewer is true. It
        /// clears the list first so that repeated initialization does not pile up entries.
        /// </summary>
        private void CreateDiscrepancyList(List<IManifestEntryDifference> EntriesInBoth, List<IManifestEntry> EntriesOnlyInSafeManifest)
        {

            if (DiscrepancyList != null)
            {
                DiscrepancyList.Clear();
            }
            //only the following entry types will display on this form
            List<InstallMechanism> validEntryTypes
                = new List<InstallMechanism>() { InstallMechanism.RobustCD, InstallMechanism.ServerUpdate, InstallMechanism.Patch, InstallMechanism.Bulletin };

            //any software in the safe manifest that MIKE can't find
            if ((EntriesOnlyInSafeManifest != null) && (EntriesOnlyInSafeManifest.Count > 0))
            {
                foreach (IManifestEntry ent in EntriesOnlyInSafeManifest)
                {
                    if (validEntryTypes.Contains(ent.InstallMechanism))
                    {
                        DiscrepancyList.Add(ent);
                    }
                    
                }
            }


            //any software in the safe Manifest that has a more recent release date the the same software in the available manifest
            if ((EntriesInBoth != null) && (EntriesInBoth.Count > 0))
            {
                foreach (IManifestEntryDifference d in EntriesInBoth)
                {
                    if (d.EntryAIsNewer && validEntryTypes.Contains(d.EntryA.InstallMechanism))
                    {
                        DiscrepancyList.Add(d.EntryA);
                    }
                }
            }


            if (DiscrepancyList.Count == 0)
            {
                _log.LogInfo("No Discrepancies where found");
            }
            else
            {
                // Titles are joined with a trailing ", " only to build the log line.
                String output = "";
                foreach (IManifestEntry d in DiscrepancyList)
                {
                    output = output + d.ISoftwareID.Title + ", ";
                }

                _log.LogInfo("Discrepancies found: " + output);
            }
        }

        /// <summary>
        /// Uses InstallMediaName when set, otherwise the software's DisplayableName, and skips
        /// entries that have neither. Duplicates are dropped, so two Patch entries on the same
        /// media yield one name. Always returns a list, which may be empty.
        /// </summary>
        private List<string> GetDiscrepancyMediaNameByType(InstallMechanism installMechanism)
        {
            List<string> stList = new List<string>();

            foreach (IManifestEntry d in DiscrepancyList)
            {
                if (d.InstallMechanism == installMechanism)
                {
                    string medName = d.InstallMediaName;

                    if (!String.IsNullOrEmpty(medName))
                    {
                        if (!stList.Contains(medName))
                        {
                            stList.Add(medName);
                        }
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(d.ISoftwareID.DisplayableName))
                        {
                            if (!stList.Contains(d.ISoftwareID.DisplayableName))
                            {
                                stList.Add(d.ISoftwareID.DisplayableName);
                            }
                        }
                    }
                }
            }

            return stList;
        }
       
        private void UpdateNextDisplayTime(DateTime nextShowDateTime)
        {
            // Stored as DateTime.ToString text, which InitializeKioskFormView reads back with
            // DateTime.Parse when date checking is on.
            Cfg.SetString(TIMESTAMP_CONFIGSET, "NextSoftwareManifestAlert", nextShowDateTime.ToString());
        }
        private bool SetupPasswordRequired
        {
            get { return PasswordSettings.SetupPasswordEnabled; }
        }

        #endregion
    }//FormManifestSWAlertController
}
