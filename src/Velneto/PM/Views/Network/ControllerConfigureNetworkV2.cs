/*
 * Backs the network configuration form. It loads the current adapter values into private fields,
 * lets the form read and edit them through properties, and writes them back in Save. Several
 * getters (system name, workgroup, file sharing, subnet mask and the DNS values) re-read the live
 * setting and overwrite their field, so a value set before that getter runs is replaced, and Save
 * applies whatever the fields hold at that moment. SetNetworkInterface loops over _Networks, so
 * NetworkInterfaces must be read first. CommandList and Execute let the form run configured
 * diagnostic commands and show their standard output.
 */
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.Collections;
using Velneto.RetailPlatform.Network;
using Velneto.RetailPlatform.Config;
using System.IO;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.SaveLoadSettings;

namespace Velneto.PM.Views.Network
{
    public class ControllerConfigureNetworkV2 : SetupKioskFormController, FormConfigureNetworkV2.IController
    {
        private const string ConfigFile = "FormConfigureNetworkV2";
        /// <summary>
        /// Appended to ConfigFile to form the config section "FormConfigureNetworkV2\Commands",
        /// whose numbered keys hold the custom commands.
        /// </summary>
        private const string CommandsKey = @"\Commands";

        /// <summary>
        /// Built once by NetworkInterfaces and always holds exactly one entry.
        /// </summary>
        private string[] _Networks;
        private int _CurrentNetwork;
        private string[] _Commands;

        /// <summary>
        /// These fields stage the values that Save applies. They are filled by SetNetworkInterface,
        /// the property setters, or the getters that re-read live values.
        /// </summary>
        private bool dhcp;
        private bool connected;
        private bool filesharing;
        private string ip;
        private string gateway;
        private string mac;
        private string systemname;
        private string workgroup;
        private string subnetmask;
        private string dnsserver;
        private string dnsdomain;
        private string dnshostname;
        private LoggingHelper _logger;

        public ControllerConfigureNetworkV2(Navigator navigator)
            : base(navigator) { }

        public void EnteringForm() { }

        public string[] NetworkInterfaces
        {
            get
            {
                // The list is built on the first read and cached, so later reads return the same
                // array without querying the adapter again.
                if (_Networks == null)
                {
                    _Networks = new string[1];
                    string desc = "";
                    try
                    {
                        desc = IPHelper.GetDescription();
                        // Keeps only the text before the first " - ", so "Adapter X - Scheduler"
                        // becomes "Adapter X". If the separator is at index 0 or absent, the text
                        // stays whole.
                        int idx = desc.IndexOf(" - ");
                        if (idx > 0)
                        {
                            desc = desc.Substring(0, idx);
                        }
                    }
                    catch
                    {
                        // Any failure makes this message the only entry, and the following
                        // SetNetworkInterface call is still made with it.
                        desc = "ERROR - Use Windows Control Panel";
                    }
                    _Networks[0] = desc;
                    _CurrentNetwork = 0;
                    // Fills the dhcp, ip, gateway, mac and connected fields for the single entry.
                    SetNetworkInterface(_Networks[_CurrentNetwork]);
                }
                return _Networks;
            }
        }

        public void SetNetworkInterface(string interfaceToUse)
        {
            // Matches by exact string equality. If no entry matches, the fields keep their
            // previous values.
            for (int i = 0; i < _Networks.Length; i++)
            {
                if (_Networks[i] == interfaceToUse)
                {
                    _CurrentNetwork = i;
                    Dhcp dhcp = new Dhcp();
                    this.dhcp = dhcp.DhcpEnabled;
                    ip = IPHelper.GetIP();
                    gateway = IPHelper.GetGateway();
                    mac = IPHelper.GetMAC();
                    connected = IPHelper.GetConnected();
                }
            }
        }

        public bool UseDHCP
        {
            get { return dhcp; }
            set { dhcp = value; }
        }
        public string IPAddress
        {
            get { return ip; }
            set { ip = value; }
        }
        public string Gateway
        {
            get { return gateway; }
            set { gateway = value; }
        }
        public string MAC
        {
            get { return mac; }
        }
        public bool Connected
        {
            get { return connected; }
        }
        public string SystemName
        {
            get
            {
                // Reading overwrites the staged name with the live one, so Save sees a change only
                // if the setter ran after the last read.
                systemname = SystemNameHelper.Name;
                return systemname;
            }
            set { systemname = value; }
        }
        public string Workgroup
        {
            get
            {
                workgroup = WorkgroupHelper.Workgroup;
                return workgroup;
            }
            set { workgroup = value; }
        }

        public void Save()
        {
            try
            {
                // With DHCP on, the staged IP, gateway, subnet and DNS fields are not used.
                if (dhcp)
                {
                    Logger.LogInfo("Turning on DHCP");
                    Dhcp Mydhcp = new Dhcp();
                    Mydhcp.DhcpEnabled = true;
                    IPHelper.ObtainDNSFromDHCP();
                }
                else
                {
                    Logger.LogInfo("Setting static IP {0}, gateway {1}", ip, gateway);
                    Dhcp Mydhcp = new Dhcp();
                    // subnetmask holds whatever the last SubnetMask get or set left in it.
                    Mydhcp.SetStaticIP(ip, gateway, subnetmask);
                    if (dnsserver != null)
                    {
                        Logger.LogInfo("Enabling DNS host={0} domain={1} server={2}", dnshostname, dnsdomain, dnsserver);
                        IPHelper.EnableDNS(dnshostname, dnsdomain, dnsserver.Split(','));
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors in the network step are only logged, and Save still goes on to apply the
                // name, workgroup and sharing settings.
                Logger.LogErr("Save: exception: {0}", ex.ToString());
            }

            string oldname = SystemNameHelper.Name;
            if (oldname != systemname)
            {
                // On a multihead setup the helper is told about the rename and the MultiHead
                // settings are exported. A failed rename is logged but does not stop the local
                // name change below.
                if (!Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.IsSingleKiosk)
                {
                    Logger.LogInfo("Telling MultiheadHelper to RenameThisComputer({0},{1})", oldname, systemname);
                    bool b = Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.RenameThisComputer(oldname, systemname);
                    if (!b)
                    {
                        Logger.LogErr("Save: Rename() failed.");
                    }
                    try
                    {
                        // Any exception from the export is discarded, so the name change still
                        // runs.
                        SaveLoadSettingsMgr.Instance.SaveSettings(
                            Velneto.RetailPlatform.Config.PathAccessor.Qualify("{exported-settings}"),
                            new string[] { "MultiHead" },
                            SaveLoadSettingsMgr.ModeExport,
                            false);
                    }
                    catch (Exception)
                    {
                    }

                }

                Logger.LogInfo("Setting system name to '{0}'", systemname);
                SystemNameHelper.Name = systemname;
            }
            // Workgroup and sharing are applied on every Save, whether or not they changed.
            Logger.LogInfo("Setting workgroup to '{0}'", workgroup);
            WorkgroupHelper.Workgroup = workgroup;
            Logger.LogInfo("Setting File and Printer Sharing to {0}", filesharing);
            BindingHelper.FileAndPrinterSharing = filesharing;
        }

        public string [] CommandList
        {
            get
            {
                if (_Commands == null)
                {
                    ArrayList list = new ArrayList();
                    
                    // Keys are read as "1", "2", and so on, and reading stops at the first missing
                    // key. If keys 1 and 3 exist but 2 does not, only key 1 is loaded.
                    int Num = 1;
                    string value;

                    // Load list of custom commands first.
                    while ((value = Cfg.GetString(ConfigFile + CommandsKey, Num.ToString(), null)) != null)
                    {
                        list.Add(value);
                        Num++;
                    }
                    if (list.Count == 0)
                    {
                        // The default is used only when no custom command is configured.
                        list.Add("ping {0}");
                    }
                    _Commands = (string[])list.ToArray(typeof(string));
                }
                return _Commands;
            }
        }

        public string Execute(string cmd)
        {
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            // Shell execution must be off for standard output to be redirected. Only standard
            // output is captured, not standard error.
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
            // Output is read to the end before WaitForExit, so the child process cannot block on a
            // full output pipe while this call waits.
            string result = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return result;
        }
        public bool FileSharing
        {
            get
            {
                // Each read replaces the staged value with the live setting.
                return filesharing = BindingHelper.FileAndPrinterSharing;
            }
            set
            {
                filesharing = value;
            }
        }
        public string SubnetMask
        {
            get { return subnetmask = IPHelper.GetSubnet(); }
            set { subnetmask = value; }
        }
        public string DNSServer
        {
            // The servers are joined with commas, which is the format Save splits on.
            get { return dnsserver = String.Join(",", IPHelper.GetDNSServers()); }
            set {
                dnsserver = value.Replace(" ", ""); 
            }
        }
        public string DNSDomain
        {
            get { return dnsdomain = IPHelper.GetDNSDomain(); }
            set { dnsdomain = value; }
        }
        public string DNSHostname
        {
            get { return dnshostname = IPHelper.GetDNSHostName(); }
            set { dnshostname = value; }
        }
        protected LoggingHelper Logger
        {
            get
            {
                // The logger is created on first use and then reused.
                if (_logger == null)
                {
                    _logger = new LoggingHelper("ControllerConfigureNetworkV2");
                }
                return _logger;
            }
        }
    }
}
