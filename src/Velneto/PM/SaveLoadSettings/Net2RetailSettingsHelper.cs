/*
 * On the first export pass, checks whether this system is registered to the Net2Retail server. It
 * returns a warning document when the system is not registered or when the status cannot be read.
 * Import needs no help from it and always returns null.
 */
using System;
using System.Xml;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.SaveLoadSettings
{
  public class Net2RetailSettingsHelper : SettingsHelperBase, ISettingsHelper
  {
    /// <summary>
    /// Config location and value name that HelpDuringExport passes to Cfg.GetBool to read the
    /// registered flag.
    /// </summary>
    private static string _CFG_NET2RETAIL_DYNAMIC_PATH = "Net2RetailDynamic";
    private static string _CFG_NET2RETAIL_ISREGISTERED_VALUE_NAME = "IsRegistered";

    public Net2RetailSettingsHelper()
    {
    }

    public override XmlDocument HelpDuringImport(string path, GroupType setting, bool hasSettingsBeenLoadedYet)
    {
      return null;
    }

    public override XmlDocument HelpDuringExport(string path, GroupType setting, bool hasSettingsBeenLoadedYet)
    {
      XmlDocument errorFile = null;

      // only check the flag once
      if (false == hasSettingsBeenLoadedYet)
      {
        try
        {
          bool isRegistered = Cfg.GetBool(_CFG_NET2RETAIL_DYNAMIC_PATH, _CFG_NET2RETAIL_ISREGISTERED_VALUE_NAME);

          // A registered system leaves errorFile null. Calls made after settings have loaded skip
          // the check and also return null.
          if (false == isRegistered)
          {
            WriteErrorInFile("Warning", "Setting will not be exported because this system is not registered to the Net2Retail server", ref errorFile);
            LoggingHelper.LogWarn("Setting will not be exported because this system is not registered to the Net2Retail server");
          }
        }
        catch(Exception ex)
        {
          WriteErrorInFile("Warning", "Setting will not be exported because of an exception when getting the Net2Retail registered status ", ref errorFile);
          LoggingHelper.LogErr("Setting will not be exported because unable to get the Net2Retail registered status due to exception = " + ex);
        }
      }
      return errorFile;
    }

    protected override string LoggingSourceName
    {
      get
      {
        return "Net2RetailSettingsHelper";
      }
    }

  }
}
