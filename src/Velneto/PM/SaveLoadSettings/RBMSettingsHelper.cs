/*
 * Ties settings transfer to RBM licensing. Export adds a warning on its first pass when RBMHelper
 * reports no license. Import acts only on the pass after settings have loaded: it makes sure the
 * RBMWanted enabler is on and, if no license is present, deactivates and then re-requests one.
 * Only a failed enable reaches the returned error document; licensing outcomes and exceptions are
 * only logged.
 */
using System;
using System.Xml;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.RBMSupport;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.SaveLoadSettings
{
  public class RBMSettingsHelper : SettingsHelperBase, ISettingsHelper
  {
    public RBMSettingsHelper()
    {
    }

    public override XmlDocument HelpDuringExport(string path, GroupType setting, bool hasSettingsBeenLoadedYet)
    {
      // only check the flag once
      if (false == hasSettingsBeenLoadedYet)
      {
        if (RBMHelper.IsLicensed())
        {
          return null;
        }
        else
        {
          XmlDocument errorFile = null;
          WriteErrorInFile("Warning", "Setting will not be exported because RBMHelper says it is not licensed", ref errorFile);
          LoggingHelper.LogWarn("Setting will not be exported because RBMHelper says it is not licensed");
          return errorFile;
        }
      }

      return null;
    }

    public override XmlDocument HelpDuringImport(string path, GroupType setting, bool hasSettingsBeenLoadedYet)
    {
      XmlDocument errorFile = null;

      try
      {
        if (hasSettingsBeenLoadedYet)
        {
          LoggingHelper.LogInfo("About to help with importing RBM Settings...");

          if (EnablerManager.IsDeviceEnabled("RBMWanted") == false)
          {
            LoggingHelper.LogInfo("RBMWanted was not enabled.  Need to enable it for the RBM device to start in healthchecks");
            // EnableThis reports problems as child nodes of its returned document's root, so a
            // null document or an empty root counts as success.
            XmlDocument errDoc = EnablerManager.EnableThis("RBMWanted");
            // If no error doc or no error node was found, this is considered a success.
            if ((errDoc != null) && (errDoc.DocumentElement.HasChildNodes == true))
            {
              LoggingHelper.LogInfo("Was not able to enable RBMWanted");
              WriteErrorInFile("Warning", "Could not enable RBMWanted", ref errorFile);
            }
          }

          LoggingHelper.LogInfo("Checking if a RBM License exist...");

          // License and Activate appropriately.
          if (RBMHelper.IsLicensed() == false)
          {
            LoggingHelper.LogInfo("Attempting to deactivate license");
            // A status of 0 means success. QuietlyLicense runs only after a successful
            // deactivation, and a non-zero status from either call ends in the same warning. For
            // example, deactivate returning 1 skips licensing and logs that RBM could not be
            // licensed.
            int status = RBMHelper.QuietlyDeactivateLicense();
            if (status == 0)
            {
              LoggingHelper.LogInfo("Deactivate successful, attempting to get license");
              status = RBMHelper.QuietlyLicense();
            }

            if (status == 0)
            {
              LoggingHelper.LogInfo("Done Licensing to RBM.");
            }
            else
            {
              LoggingHelper.LogWarn("Could not License to RBM Server");
            }
          }
        }
      }
      catch (Exception e)
      {
        // An exception anywhere above is only logged. Any warning already added to errorFile is
        // still returned.
        LoggingHelper.LogErr("Exception while in call HelpDuringImport in RBMSettingsHelper. " + e.Message);
      }
      return errorFile;
    }
    protected override string LoggingSourceName
    {
      get
      {
        return "RBMSettingsHelper";
      }
    }
  }

}
