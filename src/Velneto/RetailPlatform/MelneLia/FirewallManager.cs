/*
 * Audits the local Windows Firewall setup and, when active is true, changes it so that the
 * standard ports listed in SecurityData stay open and other openings are closed. Check builds a
 * THREAT bit set: each finding goes to caller.reportDetail and the log. In report-only mode most
 * findings add FAIL|FIXAVAILABLE; in active mode the change is applied and only FIXAVAILABLE is
 * added. When Misc.Win7() is false it works through the COM firewall profile (global ports,
 * applications, services) and then each sharing connection, treating the one whose Guid equals
 * instanceId differently. Otherwise it issues netsh advfirewall commands. Log.init must already
 * have run, since every Log call uses the helper it creates.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Management;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.ServiceProcess;
using Microsoft.Win32;
using NetFwTypeLib;
using NETCONLib;

namespace Velneto.RetailPlatform.MelneLia
{
    class FirewallManager
    {
        /// <summary>
        /// Returns THREAT.NONE when nothing was found, otherwise the OR of the flags added by each
        /// section. For example, a disabled firewall plus two enabled extra ports in report-only
        /// mode gives FAIL|FIXAVAILABLE, while the same state in active mode gives only
        /// FIXAVAILABLE after it has been repaired.
        /// </summary>
        static public THREAT Check(string instanceId, bool active, SecurityManager caller)
        {
            Log.logLine("Firewall check. ActiveSecurity:{0}", active);
            THREAT ret = THREAT.NONE;
            // The firewall manager is reached by ProgID, so the profile read below is whichever
            // profile is current at the time of the call.
            INetFwMgr fwMgr = Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwMgr")) as INetFwMgr;
            INetFwPolicy fwPolicy = fwMgr.LocalPolicy;
            INetFwProfile fwProfile = fwPolicy.CurrentProfile;
            bool fwEnabled = fwMgr.LocalPolicy.CurrentProfile.FirewallEnabled;
            if (!fwEnabled)
            {
                caller.reportDetail("firewall:disabled");
                // In active mode the firewall is switched on right away, and the result records
                // that a fix was made, without FAIL.
                if (active)
                {
                    fwMgr.LocalPolicy.CurrentProfile.FirewallEnabled = true;
                    ret |= THREAT.FIXAVAILABLE;
                    Log.logWarning("Windows Firewall was DISABLED. Now enabled.");
                }
                else
                {
                    ret |= THREAT.FAIL | THREAT.FIXAVAILABLE;
                    Log.logError("Windows Firewall is DISABLED");
                }
            }
            if (active)
            {
                // Setting ExceptionsNotAllowed to false lets the exception lists take effect, so
                // the standard ports added below actually open. Turning notifications off stops
                // the firewall from prompting.
                fwProfile.ExceptionsNotAllowed = false;
                fwProfile.NotificationsDisabled = true;
            }
            if (!Misc.Win7() )
            {
              // remove the existing non-standard ports on WinXP
              SecurityData.FwPtItem[] fwExceptions = SecurityData.firewallPortExceptionsXP;
              // Counts only enabled non-standard ports, so disabled ones are removed silently. For
              // example, three non-standard ports with one disabled give a count of 2, yet active
              // mode removes all three.
              int nPortsRemoved = 0;
              int idx = 0;
              // Ports are collected here and removed after the foreach, because the collection is
              // being enumerated.
              List<INetFwOpenPort> portLater = new List<INetFwOpenPort>();
              foreach (INetFwOpenPort globallyOpenPort in fwProfile.GloballyOpenPorts)
              {
                  Log.logLine("{0,3} {1} {2,5} {3} {4,-25} {5,-15} {6}",
                      idx++, globallyOpenPort.Enabled ? 'T' : 'F', globallyOpenPort.Port,
                      globallyOpenPort.Protocol, globallyOpenPort.Scope,
                      globallyOpenPort.RemoteAddresses, globallyOpenPort.Name);
                  bool isStandardPort = false;
                  for (int i = 0; i < fwExceptions.Length; ++i)
                  {
                      // A port counts as standard only when both port number and protocol match an
                      // entry. A listed TCP port that is open for UDP is therefore still treated
                      // as non-standard.
                      if ((globallyOpenPort.Port == fwExceptions[i].port) && (globallyOpenPort.Protocol == fwExceptions[i].pcol))
                      {
                          isStandardPort = true;
                      }
                  }
                  if (!isStandardPort)
                  {
                      if (globallyOpenPort.Enabled)
                      {
                          caller.reportDetail("firewall.port:{0}/{1}/{2}",globallyOpenPort.Port, globallyOpenPort.Protocol, globallyOpenPort.Name);
                          ++nPortsRemoved;
                      }
                      if (active)
                      {
                          // The port is disabled first, so it stays closed even if the later
                          // Remove does not take effect.
                          globallyOpenPort.Enabled = false;
                      }
                      portLater.Add(globallyOpenPort);
                  }
              }
              if (active)
              {
                  // can't remove whilst enumerating so do it later
                  foreach (INetFwOpenPort globallyOpenPort in portLater)
                  {
                      // Removal is keyed by port and protocol, the same pair used for the
                      // standard-port test.
                      fwProfile.GloballyOpenPorts.Remove(globallyOpenPort.Port, globallyOpenPort.Protocol);
                  }
              }
              if (nPortsRemoved > 0)
              {
                  if (active)
                  {
                      ret |= THREAT.FIXAVAILABLE;
                      Log.logWarning("{0} globally open ports found. Now removed.", nPortsRemoved);
                  }
                  else
                  {
                      ret |= THREAT.FAIL | THREAT.FIXAVAILABLE;
                      Log.logError("{0} globally open ports found.", nPortsRemoved);
                  }
              }
              if (active)
              {
                  // Every standard exception is added enabled with scope ALL, whether or not a
                  // matching entry already existed.
                  foreach (SecurityData.FwPtItem fwEx in fwExceptions)
                  {
                      INetFwOpenPort newPort = (INetFwOpenPort)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FWOpenPort"));
                      newPort.Name = fwEx.name;
                      newPort.Port = fwEx.port;
                      newPort.Scope = NET_FW_SCOPE_.NET_FW_SCOPE_ALL;
                      newPort.Protocol = fwEx.pcol;
                      newPort.Enabled = true;
                      fwProfile.GloballyOpenPorts.Add(newPort);
                   }
              }
              // remove all the existing application exceptions
              int nAppsRemoved = 0;
              idx = 0;
              // Unlike ports, there is no allowlist here: in active mode every authorized
              // application is removed. Only the enabled ones are counted as findings.
              List<INetFwAuthorizedApplication> appLater = new List<INetFwAuthorizedApplication>();
              foreach (INetFwAuthorizedApplication authApp in fwProfile.AuthorizedApplications)
              {
                  Log.logLine("{0,3} {1} {2} {3} {4}",
                      idx++, authApp.Enabled ? 'T' : 'F',
                      authApp.ProcessImageFileName, authApp.RemoteAddresses, authApp.Name);
                  if (authApp.Enabled)
                  {
                      caller.reportDetail("firewall.app:{0}", authApp.ProcessImageFileName);
                      ++nAppsRemoved;
                  }
                  appLater.Add(authApp);
              }
              if (active)
              {
                  foreach (INetFwAuthorizedApplication authApp in appLater)
                  {
                      // Applications are removed by image path, so each path listed is dropped
                      // once.
                      fwProfile.AuthorizedApplications.Remove(authApp.ProcessImageFileName);
                   }
              }
              if (nAppsRemoved > 0)
              {
                  if (active)
                  {
                      ret |= THREAT.FIXAVAILABLE;
                      Log.logWarning("{0} application exceptions found. Now removed.", nAppsRemoved);
                  }
                  else
                  {
                      ret |= THREAT.FAIL | THREAT.FIXAVAILABLE;
                      Log.logError("{0} application exceptions found.", nAppsRemoved);
                  }
              }
              // remove all the existing service exceptions
              int nSvcRemoved = 0;
              idx = 0;
              List<INetFwService> svcLater = new List<INetFwService>();
              // Services are disabled rather than removed, and each service's own port list is
              // cleared as well.
              foreach (INetFwService service in fwProfile.Services)
              {
                  Log.logLine("{0,3} {1} {2,-40} {3} {4,-25} {5,-15}",
                      idx++, service.Enabled ? 'T' : 'F',
                      service.Name, service.Type, service.Scope, service.RemoteAddresses);
                  if (service.Enabled)
                  {
                      caller.reportDetail("firewall.service:{0}", service.Name);
                      ++nSvcRemoved;
                  }
                  if (active)
                  {
                      service.Enabled = false;
                  }
                  svcLater.Add(service);
                  // nested loop to handle broken services like "File and Printer Sharing"
                  int idx2 = 0;
                  List<INetFwOpenPort> svcPortLater = new List<INetFwOpenPort>();
                  // A service keeps its own GloballyOpenPorts list, apart from the profile's list
                  // handled above. These ports are disabled and then removed with no standard-port
                  // exemption.
                  foreach (INetFwOpenPort svcPort in service.GloballyOpenPorts)
                  {
                      Log.logLine("  {0,3} {1} {2,5} {3,-25} {4,-15} {5}",
                          idx2++, svcPort.Enabled ? 'T' : 'F',
                          svcPort.Port, svcPort.Scope, svcPort.RemoteAddresses, svcPort.Name );
                      if (active)
                      {
                          svcPort.Enabled = false;
                      }
                      svcPortLater.Add(svcPort);
                  }
                  if (active)
                  {
                      // can't iterate whilst enumerating
                      try
                      {
                          foreach (INetFwOpenPort svcPort in svcPortLater)
                          {
                              service.GloballyOpenPorts.Remove(svcPort.Port, svcPort.Protocol);
                          }
                      }
                      catch
                      {
                          // if it's broken we can't do anything more anyway, so ignore it
                      }
                  }
              }
              if (nSvcRemoved > 0)
              {
                  if (active)
                  {
                      ret |= THREAT.FIXAVAILABLE;
                      Log.logWarning("{0} globally allowed services found. Now disabled.", nSvcRemoved);
                  }
                  else
                  {
                      ret |= THREAT.FAIL | THREAT.FIXAVAILABLE;
                      Log.logError("{0} globally allowed services found.", nSvcRemoved);
                  }
              }
              // The sharing manager exposes the per-connection firewall and port mappings,
              // separate from the profile-wide settings above.
              INetSharingManager shrMgr = Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.HNetShare.1")) as INetSharingManager;
              bool connectionSharing = shrMgr.SharingInstalled;
              INetSharingEveryConnectionCollection conns = shrMgr.EnumEveryConnection;
              System.Collections.IEnumerator enConn = conns.GetEnumerator();
              while (enConn.MoveNext())
              {
                  INetConnection conn = (INetConnection)enConn.Current;
                  INetConnectionProps props = shrMgr.get_NetConnectionProps(conn);
                  Log.logLine(props.DeviceName);
                  INetSharingConfiguration cfg = shrMgr.get_INetSharingConfigurationForINetConnection(conn);
                  Log.logLine("fwen:" + cfg.InternetFirewallEnabled + " shct:" + cfg.SharingConnectionType + " shen:" + cfg.SharingEnabled);
                  // The two GUID strings are compared with ordinal ==, so instanceId must match
                  // the format and letter case of props.Guid exactly.
                  if (props.Guid == instanceId)
                  {
                      // check the adapter specific firewall
                      if (!cfg.InternetFirewallEnabled)
                      {
                          caller.reportDetail("firewallwifi:disabled");
                          if (active)
                          {
                              cfg.EnableInternetFirewall();
                              ret |= THREAT.FIXAVAILABLE;
                              Log.logWarning("Windows Firewall for Wifi connection was DISABLED. Now enabled.");
                          }
                          else
                          {
                              ret |= THREAT.FAIL | THREAT.FIXAVAILABLE;
                              Log.logError("Windows Firewall for Wifi connection is DISABLED");
                          }
                      }
                      // remove any existing port mappings for the adapter.
                      INetSharingPortMappingCollection pmappings = cfg.get_EnumPortMappings(tagSHARINGCONNECTION_ENUM_FLAGS.ICSSC_DEFAULT);
                      pmappings.GetEnumerator();
                      int mapIdx = 0;
                      int nPmappingsRemoved = 0;
                      foreach (INetSharingPortMapping pmap in pmappings)
                      {
                          INetSharingPortMappingProps pmapProps = pmap.Properties;
                          Log.logLine("{0,3} {1} {2,2} {3,5} {4,5} {5} {6}", mapIdx++, pmapProps.Enabled ? 'T' : 'F',
                              pmapProps.IPProtocol, pmapProps.InternalPort, pmapProps.ExternalPort,
                              pmapProps.TargetIPAddress, pmapProps.Name);
                          bool isStandardPort = false;
                          for (int i = 0; i < fwExceptions.Length; ++i)
                          {
                              // The firewall protocol value is cast to byte so it can be compared
                              // with the mapping's IP protocol number. The internal port is
                              // matched against the standard list.
                              if ((pmapProps.InternalPort == fwExceptions[i].port) && (pmapProps.IPProtocol == (byte)fwExceptions[i].pcol))
                              {
                                  isStandardPort = true;
                              }
                          }
                          if (!isStandardPort)
                          {
                              if (pmapProps.Enabled)
                              {
                                  caller.reportDetail("firewall.map:{0}/{1}/{2}", pmapProps.ExternalPort, pmapProps.IPProtocol, pmapProps.Name);
                                  ++nPmappingsRemoved;
                              }
                              if (active)
                              {
                                  // The mapping is disabled before it is deleted, so it is already
                                  // inactive if Delete fails.
                                  pmap.Disable();
                                  pmap.Delete();
                              }
                          }
                      }
                      if (nPmappingsRemoved > 0)
                      {
                          if (active)
                          {
                              ret |= THREAT.FIXAVAILABLE;
                              Log.logWarning("{0} connection specific port mappings found. Now removed.", nPmappingsRemoved);
                          }
                          else
                          {
                              ret |= THREAT.FAIL | THREAT.FIXAVAILABLE;
                              Log.logError("{0} connection specific port mappings found.", nPmappingsRemoved);
                          }
                      }
                      if (active)
                      {
                          foreach (SecurityData.FwPtItem fwEx in fwExceptions)
                          {
                              // Each standard port is mapped with the same external and internal
                              // number to the name localhost, and then enabled.
                              INetSharingPortMapping pmap = cfg.AddPortMapping(fwEx.name, (byte)fwEx.pcol, fwEx.port, fwEx.port, 0, "localhost", tagICS_TARGETTYPE.ICSTT_NAME);
                              pmap.Enable();
                          }
                      }
                  }
                  else
                  {
                      // make sure the internet firewall is disabled for connections other than Wifi
                      if (cfg.InternetFirewallEnabled)
                      {
                          caller.reportDetail("firewallother:enabled");
                          if (active)
                          {
                              cfg.DisableInternetFirewall();
                              ret |= THREAT.FIXAVAILABLE;
                              Log.logWarning("Windows Firewall for other connection was ENABLED. Now disabled.");
                          }
                          else
                          {
                              ret |= THREAT.FIXAVAILABLE;
                              Log.logError("Windows Firewall for other connection is ENABLED");
                          }
                      }
                  }
              }
            }
            else
            {
                // configure the firewall on Windows 7
                Misc.executeCommand("netsh.exe", "advfirewall firewall set rule name=all new interfacetype=lan");
                foreach (SecurityData.FwRule fwRule  in SecurityData.firewallRulesW7)
                {
                    // The rule name is built from name, protocol and direction, for example name
                    // Web, TCP, in gives "Wifi Web (TCP-in)". Deleting that name before adding it
                    // keeps repeated runs from creating duplicates.
                    string name = string.Format("Wifi {0} ({1}-{2})", fwRule.name, fwRule.pcol, fwRule.dir);
                    string args = string.Format("advfirewall firewall delete rule name=\"{0}\"", name );
                    Misc.executeCommand("netsh.exe", args );
                    args = string.Format("advfirewall firewall add rule name=\"{0}\" dir={1} action=allow enable=yes profile=any localport={2} interfacetype=wireless protocol={3}",
                        name, fwRule.dir, fwRule.port, fwRule.pcol );
                    Misc.executeCommand("netsh.exe", args); 
                }
            }
            return ret;
        }
    }
}
