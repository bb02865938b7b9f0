/*
 * Connects the network and multihead setup screen to the machine's live network settings and to
 * the multihead slot table. Property getters read the current values from the system helpers and
 * cache them in private fields, and setters overwrite those fields with the user's edits.
 * SaveBtnClicked applies those fields: it can first re-register this system in its group
 * (ReMultihead), then it writes the network settings (SaveData), can restart the machine, and
 * finally returns to the previous screen. The ClusterKey field is shared by GroupCode, SaveData
 * and ReMultihead, so the order in which GroupCode is read and written decides which group the
 * system joins.
 */
using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;


namespace Velneto.DPS.Admin.SystemConfig
{
    public class FormSetupMultiheadController : Velneto.PM.GUIComponents.SetupKioskFormController, FormSetupMultihead.IController
    {
        const string MultiHeadSettingKey = @"MultiHeadSettings\Settings";
        /// <summary>
        /// The Private section holds the reboot flags, the default data source name and the
        /// slot-removal switch that are read below.
        /// </summary>
        const string MultiHeadPrivateKey = @"MultiHeadSettings\Private";
        const string CLUSTER_KEY = "ClusterKey";
        const string GROUP_CHANGE_REBOOT_KEY = "RebootNeededGroupCodeChange";
        const string HOSTNAME_CHANGE_REBOOT_KEY = "RebootNeededSystemNameChange";
        const string DEFAULT_DATA_SRC_KEY = "DefaultDataSource";
        const string SHOULD_REMOVE_SLOTS_KEY = "RemoveAllSlotsGroupCodeChange";
        /// <summary>
        /// Together with CommandsKey this forms the section "FormConfigureNetworkV2\Commands",
        /// whose numbered keys CommandList reads.
        /// </summary>
        private const string ConfigFile = "FormConfigureNetworkV2";
        private const string CommandsKey = @"\Commands";

        private LoggingHelper _logger;
        /// <summary>
        /// Every read of GroupCode refreshes this from MultiheadHelper.MyGroup, and the setter
        /// stores the user's choice here, so ReMultihead sees whichever happened last.
        /// </summary>
        private string ClusterKey;

        public FormSetupMultiheadController(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper("FormSetupMultiheadController");
        }

        protected Velneto.PM.CommonForms.PleaseWaitDialog _pleaseWaitBox;


        #region Multihead Data

        #region IGroupable Members
        /// <summary>
        /// Reading this has a side effect: it overwrites ClusterKey with the group the system
        /// currently belongs to.
        /// </summary>
        public string GroupCode                   // IGroupable
        {
            get
            {
                _logger.LogInfo("before MultiheadHelper.MyGroup");
                ClusterKey = Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.MyGroup;
                return ClusterKey;
            }

            set
            {
                ClusterKey = value;
            }
        }
        /// <summary>
        /// Returns false only when the target group's slot table exists, parses to at least one
        /// slot, and already contains DPSSlot; an empty table, a failed lookup or any exception
        /// returns true.
        /// </summary>
        public bool GroupCodeAllowed(string groupcode)		// IGroupable
        {
            Boolean rc = false;
            try
            {
                _logger.LogInfo("Check if GroupCode change to \"{0}\" is allowed", groupcode);

                string raw_slottable;
                _logger.LogInfo("before MultiheadHelper.GetSlotTable(\"{0}\")", groupcode);
                Boolean success = Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.GetSlotTable(groupcode, out raw_slottable);
                // A missing or empty slot table means the group has no members yet, so the change
                // is allowed.
                if (success && raw_slottable != null && raw_slottable.Length > 0)
                {
                    _logger.LogInfo("before MultiheadHelper.GetSlotTableData(\"{0}\")", groupcode);
                    int[] slots;
                    string[] names, ips;
                    Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.GetSlotTableData(raw_slottable, out slots, out names, out ips);
                    if (slots != null && slots.Length > 0)
                    {
                        ArrayList availslots = new ArrayList(slots);
                        // rc is set when another system already holds the DPS slot in that group;
                        // the method returns its negation.
                        if (availslots != null && availslots.Contains((int)Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.DPSSlot))
                        {
                            _logger.LogWarn("Cant change GroupCode to \"{0}\". An APEX already exists in that group");
                            rc = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("GroupCodeAllowed: {0}", ex.ToString());
            }
            // For example, slots {1, 3} with DPSSlot = 3 gives rc = true and a result of false.
            return !rc;
        }

        #endregion

        #endregion

        #region IController Members

        /// <summary>
        /// Seeds only the DHCP flag, IP and gateway fields; the remaining fields are filled in as
        /// their getters are read. If any of these calls throws, the operator is told that no
        /// network was found, and fields that were not yet read keep their old values.
        /// </summary>
        public virtual void EnteringForm()
        {
            try
            {
                string oldadapter = Velneto.RetailPlatform.Network.IPHelper.GetDescription();
                int pos = oldadapter.IndexOf(" - ");
                if (pos > 0)	// Strip off the " - Asus Pn-F1 LAN"
                    oldadapter = oldadapter.Substring(0, pos);
                Velneto.RetailPlatform.Network.Dhcp dhcp = new Velneto.RetailPlatform.Network.Dhcp();
                this.dhcp = dhcp.DhcpEnabled;						//	UseDHCP

                this.ip = Velneto.RetailPlatform.Network.IPHelper.GetIP();	//	IPAddress
                this.gateway = Velneto.RetailPlatform.Network.IPHelper.GetGateway();	//	Gateway
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception caught trying to get network adapter." + e.Message + e.StackTrace);
                KioskMessageBox box = new KioskMessageBox();
                box.BackgroundDatabaseKey = @"Dialog.Background.Info";
                box.MessageDatabaseKey = "FormSetupMultihead.NoNetworkFound";
                box.LabelDatabaseKeys = "Common.OK";
                box.ButtonDatabaseKeys = "Dialog.Button.OK";
                box.TopMost = true;
                box.ShowDialog();
            }
        }

        /// <summary>
        /// The order matters: the group is re-registered before the network is changed, the wait
        /// dialog is closed before a possible restart, and navigation back happens last.
        /// </summary>
        public void SaveBtnClicked(bool multihead, bool reboot)
        {
            // The please-wait dialog is shown only when slow work follows; a plain save shows
            // nothing.
            if (multihead || reboot)
            {
                MyPleaseWait = "Common.PleaseWait";
            }

            if (multihead)
                ReMultihead();

            SaveData();
            MyPleaseWait = null;

            if (reboot)
                Velneto.PM.AppObjects.ShutdownHelper.Restart();

            HandlePrevious();
        }

        /// <summary>
        /// A null value hides and disposes the current dialog. Any other value is a text database
        /// key for a newly created dialog.
        /// </summary>
        private string MyPleaseWait
        {
            set
            {
                if (value == null)
                {
                    if (_pleaseWaitBox != null)
                    {
                        _pleaseWaitBox.Visible = false;
                        _pleaseWaitBox.Dispose();
                        _pleaseWaitBox = null;
                    }
                }
                else
                {
                    _pleaseWaitBox = new Velneto.PM.CommonForms.PleaseWaitDialog();
                    _pleaseWaitBox.SetLabelText(value);
                    _pleaseWaitBox.Visible = true;
                    // Update paints the dialog at once, because the work that follows runs on the
                    // same thread before the message loop can repaint it.
                    _pleaseWaitBox.Update();
                }
            }
        }
        public void CancelBtnClicked()
        {
            HandlePrevious();
        }
        #endregion

        #region IController Members

        /// <summary>
        /// Both reboot flags are read from the Private config section each time they are accessed.
        /// </summary>
        public Boolean RebootNeededSystemNameChange
        {
            get
            {
                return Velneto.RetailPlatform.Config.Cfg.GetBool(FormSetupMultiheadController.MultiHeadPrivateKey, FormSetupMultiheadController.HOSTNAME_CHANGE_REBOOT_KEY);
            }
        }

        public Boolean RebootNeededGroupCodeChange
        {
            get
            {
                return Velneto.RetailPlatform.Config.Cfg.GetBool(FormSetupMultiheadController.MultiHeadPrivateKey, FormSetupMultiheadController.GROUP_CHANGE_REBOOT_KEY);
            }
        }

        private Boolean dhcp;
        /// <summary>
        /// These fields stay null until the matching getter or setter runs, and SaveData writes
        /// whatever they hold at that point.
        /// </summary>
        private String ip, gateway, systemname, workgroup, subnetmask, dnsserver, dnsdomain, dnshostname;
        #region IRMconfigurableDevice Members

        public bool UseDHCP
        {
            get
            {
                return dhcp;
            }
            set
            {
                dhcp = value;
            }
        }

        public string IPAddress
        {
            get
            {
                return ip;
            }
            set
            {
                ip = value;
            }
        }

        public string Gateway
        {
            get
            {
                return gateway;
            }
            set
            {
                gateway = value;
            }
        }

        /// <summary>
        /// The getter re-reads the live name on every access, which replaces any value set earlier.
        /// </summary>
        public string SystemName
        {
            get
            {
                systemname = Velneto.RetailPlatform.Network.SystemNameHelper.Name;
                return systemname;
            }
            set
            {
                systemname = value;
            }
        }

        public string Workgroup
        {
            get
            {
                workgroup = Velneto.RetailPlatform.Network.WorkgroupHelper.Workgroup;
                return workgroup;
            }
            set
            {
                workgroup = value;
            }
        }
        #endregion

        /// <summary>
        /// Network errors are logged and swallowed, so the system name, workgroup and slot-table
        /// rename are still attempted after a failed IP change.
        /// </summary>
        private void SaveData()
        {
            try
            {
                if (dhcp)
                {
                    _logger.LogInfo("Turning on DHCP");

                    Velneto.RetailPlatform.Network.Dhcp d = new Velneto.RetailPlatform.Network.Dhcp();
                    d.DhcpEnabled = true;
                }
                else
                {
                    _logger.LogInfo("Setting static IP {0}, gateway {1}", ip, gateway);
                    Velneto.RetailPlatform.Network.Dhcp d = new Velneto.RetailPlatform.Network.Dhcp();
                    // The static path uses subnetmask as cached by SubnetMask, so that property
                    // must have been read or set before this runs.
                    d.SetStaticIP(ip, gateway, subnetmask);
                    if (dnsserver != null)
                    {
                        _logger.LogInfo("Enabling DNS host={0} domain={1} server={2}", dnshostname, dnsdomain, dnsserver);
                        Velneto.RetailPlatform.Network.IPHelper.EnableDNS(dnshostname, dnsdomain, dnsserver.Split(','));
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Save: exception: {0}", ex.ToString());
            }

            _logger.LogInfo("Setting system name to '{0}'", systemname);
            Velneto.RetailPlatform.Network.SystemNameHelper.Name = systemname;

            _logger.LogInfo("Setting workgroup to '{0}'", workgroup);
            Velneto.RetailPlatform.Network.WorkgroupHelper.Workgroup = workgroup;

            try
            {
                string oldHostName = Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.DPSName;
                string newHostName = systemname;

                // The rename is skipped when either name is empty, when the old name equals the
                // configured default data source (default "(local)"), or when the names differ
                // only in case.
                if (oldHostName != null && oldHostName.Length > 0 && newHostName != null && newHostName.Length > 0)
                {
                    String oldname = oldHostName.ToLower();
                    String defaultName = Velneto.RetailPlatform.Config.Cfg.GetString(FormSetupMultiheadController.MultiHeadPrivateKey, FormSetupMultiheadController.DEFAULT_DATA_SRC_KEY, "(local)");
                    String newname = newHostName.ToLower();
                    // For example, old "KIOSK1" and new "kiosk1" are equal after ToLower, so no
                    // rename happens; old "KIOSK1" and new "KIOSK2" trigger RenameThisComputer.
                    if (!oldname.Equals(defaultName.ToLower()) && !oldname.Equals(newname))
                    {  // hostname is being changed (and is not set to (local))
                        string group = ClusterKey;
                        int slot = (int)Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.DPSSlot;
                        _logger.LogInfo("Hostname change requires slot table update: currName:{0}, newName:{1} slot:{2} group:{3}", oldname, newname, slot, group);
                        {  // Maintain the multihead slotting table with the new hostname.
                            _logger.LogInfo("MultiheadHelper.RenameThisComputer({0}, {1})", oldname, newname);
                            // A failed rename is only logged; the other settings have already been
                            // applied.
                            if (!Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.RenameThisComputer(oldname, newname))
                            {
                                _logger.LogErr("MultiheadHelper.RenameThisComputer() failed.");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Save: exception: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Reads keys "1", "2", … in order and stops at the first missing key, so with keys 1, 2
        /// and 4 only the first two are returned. An empty section yields one default entry with a
        /// {0} placeholder.
        /// </summary>
        public string[] CommandList
        {
            get
            {
                ArrayList cmds = new ArrayList();
                int index = 1;
                string cmd;
                while ((cmd = Velneto.RetailPlatform.Config.Cfg.GetString(ConfigFile + CommandsKey, index.ToString(), null)) != null)
                {
                    cmds.Add(cmd);
                    index += 1;
                }
                if (cmds.Count == 0)
                    cmds.Add("ping {0}");
                return (string[])cmds.ToArray(typeof(string));
            }
        }

        /// <summary>
        /// Runs the command with no window and returns only its standard output, blocking until the
        /// process exits.
        /// </summary>
        public string Execute(string cmd)
        {
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardOutput = true;
            int idx = cmd.IndexOf(' ');
            if (idx < 0)
            {
                p.StartInfo.FileName = cmd;
                p.StartInfo.Arguments = null;
            }
            else
            {
                p.StartInfo.FileName = cmd.Substring(0, idx);
                p.StartInfo.Arguments = cmd.Substring(idx + 1);
            }
            p.StartInfo.CreateNoWindow = true;
            p.Start();
            // The output is read to the end before WaitForExit, so a child that fills the output
            // pipe cannot block both processes.
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }

        public string SubnetMask
        {
            get
            {
                try
                {
                    subnetmask = Velneto.RetailPlatform.Network.IPHelper.GetSubnet();
                    return subnetmask;
                }
                catch (Exception ex)
                {
                    _logger.LogDebug(ex.Message + ex.StackTrace);
                    return " ";
                }
            }
            set
            {
                subnetmask = value;
            }
        }

        public string DNSServer
        {
            get
            {
                try
                {
                    dnsserver = string.Join(",", Velneto.RetailPlatform.Network.IPHelper.GetDNSServers());
                    return dnsserver;
                }
                catch (Exception ex)
                {
                    _logger.LogDebug(ex.Message + ex.StackTrace);
                    return " ";
                }
            }
            set
            {
                // Spaces are removed so that "a, b" splits cleanly into "a" and "b" in SaveData.
                dnsserver = value.Replace(" ", "");
            }
        }

        public string DNSDomain
        {
            get
            {
                try
                {
                    dnsdomain = Velneto.RetailPlatform.Network.IPHelper.GetDNSDomain();
                    return dnsdomain;
                }
                catch (Exception ex)
                {
                    _logger.LogDebug(ex.Message + ex.StackTrace);
                    return " ";
                }
            }
            set
            {
                dnsdomain = value;
            }
        }

        public string DNSHostname
        {
            get
            {
                try
                {
                    dnshostname = Velneto.RetailPlatform.Network.IPHelper.GetDNSHostName();
                    return dnshostname;
                }
                catch (Exception ex)
                {
                    _logger.LogDebug(ex.Message + ex.StackTrace);
                    return " ";
                }
            }
            set
            {
                dnshostname = value;
            }
        }

        /// <summary>
        /// All errors are logged and swallowed, so SaveBtnClicked carries on with SaveData even if
        /// re-registration fails.
        /// </summary>
        private void ReMultihead()
        {
            try
            {
                // ClusterKey must be captured before reading GroupCode, because that getter
                // overwrites it. For example, if the user chose "B" while the system is in "A",
                // then group = "B" and groupCode = "A": the slots of A are removed and the system
                // registers as DPS in B.
                String group = this.ClusterKey;
                String groupCode = this.GroupCode;

                // Slots are removed by default; this stays true if the config read throws.
                Boolean should_remove = true;
                try
                {
                    should_remove = Velneto.RetailPlatform.Config.Cfg.GetBool(FormSetupMultiheadController.MultiHeadPrivateKey, FormSetupMultiheadController.SHOULD_REMOVE_SLOTS_KEY);
                }
                catch (Exception)
                {
                }
                if (should_remove == true)
                {
                    _logger.LogInfo("Remove all Slots for group: {0}", groupCode);
                    Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.RemoveSlots(groupCode);
                }

                _logger.LogInfo("MultiheadHelper.SetSystemAsDPS() for group: {0}", group);
                Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.SetSystemAsDPS(group);
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error in ReMultihead: " + ex.ToString());
            }
        }
        #endregion
    }
}
