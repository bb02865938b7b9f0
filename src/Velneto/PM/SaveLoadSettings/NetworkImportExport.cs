/*
 * Saves and restores network identity as a settings document of named entries keyed by the Key
 * constants. Export records whether DHCP is on, adds address, gateway, subnet and DNS details only
 * when it is off, then adds system name, workgroup and file and printer sharing, and saves the
 * result. Import looks each entry up by name through ValueSelector and applies addressing, DNS,
 * system name, workgroup, sharing, then the multihead role when the name changed. Both return null
 * on success and a document holding a Warning element when an exception is caught.
 */
using System;
using System.IO;
using System.Xml;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Network;

namespace Velneto.PM.SaveLoadSettings
{

  public class NetworkImportExport : CfgImportExport
  {
    public const string KeyUseDHCP = "UseDHCP";
    public const string KeyIPAddress = "IPAddress";
    public const string KeyGateway = "Gateway";
    public const string KeySubnetMask = "SubnetMask";
    public const string KeyDNSServers = "DNSServers";
    public const string KeyDNSDomain = "DNSDomain";
    public const string KeyDNSHostname = "DNSHostname";
    public const string KeySystemName = "SystemName";
    public const string KeyWorkgroup = "Workgroup";
    public const string KeyFileAndPrinterSharing = "FileAndPrinterSharing";
    public const string KeyAddValue = "AddValue";
    public const string KeyName = "Name";

    public NetworkImportExport()
    {
      _log = new LoggingHelper("NetworkImportExport");
    }

    public override XmlDocument ExportConfig(string dir, SettingType settingToBeSaved)
    {
      XmlDocument doc = null;
      XmlDocument exportDoc = new XmlDocument();

      try
      {
        XmlNode cfgExport = exportDoc.CreateElement("CfgExport");
        exportDoc.AppendChild(cfgExport);

        cfgExport.AppendChild(CreateVersion(exportDoc, settingToBeSaved.Name, settingToBeSaved.Version));

        Dhcp dhcp = new Dhcp();

        // Written as True or False so that bool.Parse on import reads it back.
        cfgExport.AppendChild(CreateAddValueNode(exportDoc, KeyUseDHCP, dhcp.DhcpEnabled ? "True" : "False"));

        // With DHCP on, the static values are left out; import reads them only when UseDHCP is
        // false, so the two stay in step.
        if (!dhcp.DhcpEnabled)
        {
          cfgExport.AppendChild(CreateAddValueNode(exportDoc, KeyIPAddress, IPHelper.GetIP()));
          cfgExport.AppendChild(CreateAddValueNode(exportDoc, KeyGateway, IPHelper.GetGateway()));
          cfgExport.AppendChild(CreateAddValueNode(exportDoc, KeySubnetMask, IPHelper.GetSubnet()));
          // Servers are joined with commas, for example two servers a and b become "a,b", and
          // import splits on the same comma.
          cfgExport.AppendChild(CreateAddValueNode(exportDoc, KeyDNSServers, string.Join(",", IPHelper.GetDNSServers())));
          cfgExport.AppendChild(CreateAddValueNode(exportDoc, KeyDNSDomain, IPHelper.GetDNSDomain()));
          cfgExport.AppendChild(CreateAddValueNode(exportDoc, KeyDNSHostname, IPHelper.GetDNSHostName()));
        }

        cfgExport.AppendChild(CreateAddValueNode(exportDoc, KeySystemName, SystemNameHelper.Name));
        cfgExport.AppendChild(CreateAddValueNode(exportDoc, KeyWorkgroup, WorkgroupHelper.Workgroup));
        cfgExport.AppendChild(CreateAddValueNode(exportDoc, KeyFileAndPrinterSharing, BindingHelper.FileAndPrinterSharing.ToString()));
      }
      catch (Exception e)
      {
        _log.LogErr("ExportConfig exception: {0}", e.ToString());
        
        doc = new XmlDocument();
        XmlNode cfgErrorFile = doc.CreateElement("NetworkImportExport-ErrorFile");
        doc.AppendChild(cfgErrorFile);

        XmlNode errorStr = doc.CreateElement("Warning");
        errorStr.InnerText = "Could not Export Settings Name " + settingToBeSaved.Name + ".xml";
        doc.DocumentElement.AppendChild(errorStr);
        _log.LogErr("Could not export " + settingToBeSaved.Name + ".xml");
      }

      // exportDoc is always set by this point, so whatever entries were added before any exception
      // are still written.
      if (exportDoc != null)
      {
        SaveExportFile(dir, settingToBeSaved, exportDoc);
      }

      // Null means success; otherwise the caller gets the warning document built in the catch
      // block.
      return doc;
    }

    public override XmlDocument ImportConfig(string filename, SettingType setting)
    {
      XmlDocument doc = new XmlDocument();
      // With no resolver, loading does not fetch external DTDs or entities referenced by the file.
      doc.XmlResolver = null;

      doc.Load(filename);

      if (doc == null)
      {
        _log.LogErr("Could not Import settings.  No document passed in.");
      }
      else
      {
        _log.LogInfo("Importing " + setting.Name + "...");
        try
        {
          // Note, order of operations is important

          Dhcp dhcp = new Dhcp();

          XmlNode node;

          // A missing entry leaves node null; the resulting exception lands in the catch block,
          // which returns the warning document.
          node = doc.DocumentElement.SelectSingleNode(ValueSelector(KeyUseDHCP));
          bool bDhcp = bool.Parse(node.InnerText);

          if (bDhcp)
          {
            dhcp.DhcpEnabled = true;
          }
          else
          {
            node = doc.DocumentElement.SelectSingleNode(ValueSelector(KeyIPAddress));
            string ipaddr = node.InnerText;

            node = doc.DocumentElement.SelectSingleNode(ValueSelector(KeyGateway));
            string gateway = node.InnerText;

            node = doc.DocumentElement.SelectSingleNode(ValueSelector(KeySubnetMask));
            string subnetMask = node.InnerText;

            dhcp.SetStaticIP(ipaddr, gateway, subnetMask);

            node = doc.DocumentElement.SelectSingleNode(ValueSelector(KeyDNSServers));
            string dnsServers = node.InnerText;

            node = doc.DocumentElement.SelectSingleNode(ValueSelector(KeyDNSDomain));
            string dnsDomain = node.InnerText;

            node = doc.DocumentElement.SelectSingleNode(ValueSelector(KeyDNSHostname));
            string dnsHostname = node.InnerText;

            // The comma-separated list from export is split back into separate server entries.
            IPHelper.EnableDNS(dnsHostname, dnsDomain, dnsServers.Split(','));
          }

          node = doc.DocumentElement.SelectSingleNode(ValueSelector(KeySystemName));
          string systemName = node.InnerText;
          // The old name is read before the assignment so both comparisons below can tell whether
          // the name changed.
          string existingSystemName = SystemNameHelper.Name;
          SystemNameHelper.Name = systemName;
          if (!existingSystemName.Equals(systemName, StringComparison.InvariantCultureIgnoreCase))
          {
            // SystemNameHelper can't be reliably changed during an import because windows forms won't repaint. 
            // So a flag file needs to be created on import so the SystemName page can update its name starting
            // after the reboot
            System.IO.File.Create(PathAccessor.Qualify("{config}\\Private\\SystemRenamedByLoadSettings")).Close();
          }

          node = doc.DocumentElement.SelectSingleNode(ValueSelector(KeyWorkgroup));

          string workgroup = node.InnerText;
          WorkgroupHelper.Workgroup = workgroup;
          node = doc.DocumentElement.SelectSingleNode(ValueSelector(KeyFileAndPrinterSharing));
          // A file without this entry leaves the current sharing setting unchanged, while the
          // entries read above are required.
          if (node != null)
          {
            bool fp = bool.Parse(node.InnerText);
            BindingHelper.FileAndPrinterSharing = fp;
          }

          // This check is case-sensitive, unlike the flag-file check above, so a rename that only
          // changes letter case reapplies the multihead role without creating the flag file.
          if (systemName != existingSystemName)
          {
            // The current role is reapplied with the stored cluster key, and a satellite keeps its
            // existing slot number; a machine that is neither host nor satellite is left alone.
            if (MultiheadHelper.IsHost || MultiheadHelper.IsSatellite)
            {
              string key = MultiHeadSettingHelper.Instance.ClusterKey;
              if (MultiheadHelper.IsHost)
              {
                MultiheadHelper.SetSystemAsHost(key);
              }
              else
                MultiheadHelper.SetSystemAsSatellite(MultiheadHelper.SlotNumber, key);
            }
          }
        }
        catch (Exception e)
        {
          _log.LogErr("ImportConfig exception: {0}", e.ToString());
          XmlDocument errDoc = new XmlDocument();
          XmlNode cfgErrorFile = errDoc.CreateElement("NetworkImportExport-ErrorFile");
          errDoc.AppendChild(cfgErrorFile);
          XmlNode errorStr = errDoc.CreateElement("Warning");
          errorStr.InnerText = "Could not Import Settings Name " + setting.Name + ".xml";
          errDoc.DocumentElement.AppendChild(errorStr);
          return errDoc;
        }
      }
      // Null here tells the caller the import succeeded.
      return null;
    }

    protected string Selector(string tag, string name, string val)
    {
      string s = string.Format("{0}[@{1}='{2}']", tag, name, val);
      return s;
    }

    protected string ValueSelector(string val)
    {
      // ImportConfig applies these paths relative to the document element, so entries must be its
      // direct children.
      return Selector(KeyAddValue, KeyName, val);
    }
  }
}
