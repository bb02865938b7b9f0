using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.CloudConfiguration.Tasks.Applications
{
  class WebAppUpdate: ApplicationUpdate
  {
    public static bool IsLaunchingPage(ApplicationObject app)
    {
      var webapp = app.Data as IApplicationWebApp;
      if (webapp == null)
        return false;

      return Cfg.GetSubKeyNames("CloudConfiguration\\Tasks\\Applications\\launching_pages\\client_ids").Contains(webapp.ClientId);
    }

    public static string WebAppCfgPrefix(ApplicationObject app)
    {
      return IsLaunchingPage(app) ? "WebApp-LaunchingPage-" : "WebApp-";
    }

    public override void Remove()
    {
      if (App.Data.ApplicationType != "webapp")
        throw new InvalidOperationException($"Do not use {nameof(WebAppUpdate)} for '{App.Data.ApplicationType}' application type.");

      //carry out whatever common updates to applications get done.
      base.Remove();

      var webApp = App.Data as IApplicationWebApp;
      if (webApp == null)
      {
        Log.LogWarn("Remove - App.Data is not an IApplicationWebApp.");
        return;
      }

      var masterPath = PathAccessor.Qualify("{master-config}");
      if (!File.Exists(masterPath))
      {
        Log.LogWarn("Remove - master config file '{0}' does not exist.", masterPath);
        return;
      }

      //make sure the master file is not read-only, load it and remove the web_app_keys config element.
      var fileInfo = new FileInfo(masterPath);
      if (fileInfo.IsReadOnly)
        fileInfo.IsReadOnly = false;
      var masterDoc = XDocument.Load(masterPath);
      var cfgKey = WebAppCfgPrefix(App) + App.Data.ApplicationName;
      var element = masterDoc.Root.Elements().FirstOrDefault(e => e.Attributes().FirstOrDefault(a => a.Name == "Name" && a.Value == cfgKey) != null);
      if (element == null)
        return;
      element.Remove();

      // try to write the master file to a temp file, then replace it
      var tempFile = Path.GetTempFileName();
      masterDoc.Save(tempFile);
      try
      {
        File.Copy(tempFile, masterPath, true);
      }
      catch (Exception err)
      {
        Log.LogErr("Remove - failed to replace the master file '{0}' with temp file '{1}'.{2}{3}", masterPath, tempFile,
          Environment.NewLine, err.ToString());
      }
      finally
      {
        File.Delete(tempFile);
      }

      //remove the entry from the config set
      if (Cfg.KeyExists(cfgKey))
        Cfg.DeleteKey(cfgKey);

      var devCacheKey = @"WebBrowserDevice\cache\pages\webapps\cacheable_factory\configuration\web_app_keys";
      if (Cfg.KeyExists(devCacheKey))
      {
        if (Cfg.GetValueNames(devCacheKey).Contains(cfgKey))
          Cfg.DeleteValue(devCacheKey, cfgKey);
      }
      else
        Log.LogWarn("Add - the web device cache key '" + devCacheKey + "' does not exist.");
    }

    public override void Add()
    {
      if (!ApplicationAllowedForThisStore)
      {
        Log.LogWarn("Add - the application {0} is not allowed at this store (retailer store id: {1}).", App.Data.ApplicationName,
          RetailerStoreId);
        return;
      }

      if (App.Data.ApplicationType != "webapp")
        throw new InvalidOperationException($"Do not use {nameof(WebAppUpdate)} for '{App.Data.ApplicationType}' application type.");

      //carry out whatever common updates to applications get done.
      base.Add();

      var webApp = App.Data as IApplicationWebApp;
      if (webApp == null)
      {
        Log.LogWarn("Add - App.Data is not an IApplicationWebApp.");
        return;
      }

      //find the configuration element and update it if it is not there
      var masterPath = PathAccessor.Qualify("{master-config}");
      if (!File.Exists(masterPath))
      {
        Log.LogWarn("Add - master config file '{0}' does not exist.", masterPath);
        return;
      }

      //make sure the master file is not read-only, load it and find the web_app_key config element.
      var fileInfo = new FileInfo(masterPath);
      if (fileInfo.IsReadOnly)
       fileInfo.IsReadOnly = false;
      var masterDoc = XDocument.Load(masterPath);
      var cfgKey = WebAppCfgPrefix(App) + App.Data.ApplicationName;
      var xmlFileName = cfgKey + ".xml";
      var element = masterDoc.Root.Elements().FirstOrDefault(
        e => e.Attributes().FirstOrDefault(a => a.Name == "Name" && a.Value == cfgKey) != null);

      //create and write the config entry to the file
      if (element == null)
      {
        //clean up the xml file name if needed
        Array.ForEach(Path.GetInvalidFileNameChars(), c => { xmlFileName = xmlFileName.Replace(c, '_'); });
        element = new XElement("ConfigSetDef",
          new XAttribute("Name", cfgKey),
          new XAttribute("SetType", "Xml"),
          new XAttribute("Location", "{config}\\Private\\" + xmlFileName),
          new XAttribute("Access", "Full"));

        //add the element to the master file
        masterDoc.Root.Add(element);

        // try to write the master file to a temp file, then replace it
        var tempFile = Path.GetTempFileName();
        masterDoc.Save(tempFile);
        try
        {
          File.Copy(tempFile, masterPath, true);
        }
        catch (Exception err)
        {
          Log.LogErr("Failed to replace the file '{0}' with file '{1}'.{2}{3}", masterPath, tempFile,
            Environment.NewLine, err.ToString());
        }
        finally
        {
          File.Delete(tempFile);
        }
      }
      else
      {
        //it is already there so do a warning and move on
        Log.LogWarn("Add - config entry already exists for '{0}'.", cfgKey);
      }

      //this creates the config entry in the master set and it is NOT saved to disk. We 
      //need to write the master config set to reload this. It should not conflict with the
      //local file created at startup, as each are consistent with the other for the app 
      //being added
      var setDefHash = ((object)ConfigManager.Instance).GetType().GetField("m_setDefs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ConfigManager.Instance) as System.Collections.Hashtable;
      if (setDefHash != null)
      {
        if (!setDefHash.ContainsKey(cfgKey))
        {
          setDefHash.Add(cfgKey, new ConfigSetDef
          {
            Access = "Full",
            Location = "{config}\\Private\\" + xmlFileName,
            Name = cfgKey,
            SetType = "Xml"
          });
        }
      }
      else
        Log.LogWarn("Add - failed to get the 'm_setDefs' field from the ConfigManager. Configuration of the web app will not be successful.");

      //create the config set and write the web app entries
      Cfg.ReloadConfigSet(cfgKey);
      Cfg.CreateSubKey("", cfgKey);
      Cfg.SetString(cfgKey, "client_id", webApp.ClientId);
      Cfg.SetString(cfgKey, "client_key", webApp.ClientKey);
      Cfg.SetString(cfgKey, "web_init_url", webApp.UrlInit);
      Cfg.SetString(cfgKey, "auth_url", webApp.UrlAuth);
      Cfg.SetString(cfgKey, "cancel_url", webApp.UrlCancel);
      if (0 < webApp.WebNavigationTimeout)
        Cfg.SetInt(cfgKey, "web_nav_completed_timeout_ms", webApp.WebNavigationTimeout);

      //get the external scripting object key and value
      //if it is a launching page, get this from the local launching pages settings
      var externalScriptingObjectKeyValue = webApp.ExternalScriptingObject;
      if (String.IsNullOrWhiteSpace(externalScriptingObjectKeyValue) && IsLaunchingPage(App))
      {
        //get the CDN configured value
        var launchingPagesSettingsCfgKey = @"CloudConfiguration\Tasks\Applications\launching_pages\client_ids\" + webApp.ClientId;
        var launchingPagesSettingsCfgName1 = Cfg.GetString(launchingPagesSettingsCfgKey, "external_scripting_objects_key", null);
        var launchingPagesSettingsCfgName2 = Cfg.GetString(launchingPagesSettingsCfgKey, "external_scripting_objects_value", null);
        if (Cfg.KeyExists(launchingPagesSettingsCfgName1) && Cfg.ValueExists(launchingPagesSettingsCfgName1, launchingPagesSettingsCfgName2))
          externalScriptingObjectKeyValue = Cfg.GetString(launchingPagesSettingsCfgName1, launchingPagesSettingsCfgName2);
      }

      if (!String.IsNullOrWhiteSpace(externalScriptingObjectKeyValue))
      {
        Cfg.CreateSubKey(cfgKey, "external_scripting_objects");
        Cfg.CreateSubKey(cfgKey + "\\external_scripting_objects", "*");
        Cfg.SetString(cfgKey + "\\external_scripting_objects\\*", "*", externalScriptingObjectKeyValue);
      }

      var valueKey = @"WebBrowserDevice\cache\pages\webapps\cacheable_factory\configuration\web_app_keys";
      if (Cfg.KeyExists(valueKey))
      {
        if (!Cfg.GetValueNames(valueKey).Contains(cfgKey))
          Cfg.SetString(valueKey, cfgKey, String.Empty);
      }
      else
        Log.LogWarn("Add - the web device cache key '" + valueKey + "' does not exist.");
    }
  }
}
