/*
 * Re-applies the currently selected custom output profile after an import and reports any failure
 * as a warning in an XML error document. Export needs nothing from it. The import work runs only
 * on the call made after settings have been loaded, so the earlier call returns null.
 */
using System.Xml;

using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;
using System;

namespace Velneto.PM.SaveLoadSettings
{
  class CustomOutputProfileSettingsHelper : SettingsHelperBase
  {
    protected override string LoggingSourceName
    {
      get { return "CustomOutputProfileSettingsHelper"; }
    }


    /// <summary>
    /// Export has no checks for this group, so it always returns null and adds no warnings.
    /// </summary>
    public override XmlDocument HelpDuringExport(string path, GroupType setting, bool hasSettingsBeenLoadedYet)
    {
      return null;
    }

    public override XmlDocument HelpDuringImport(string path, GroupType setting, bool hasSettingsBeenLoadedYet)
    {
      XmlDocument errorFile = null;
      if (hasSettingsBeenLoadedYet)
      {
        try
        {
          CustomOutputProfileHelper customOutputProfileHelper = new CustomOutputProfileHelper();
          // A false result and an exception each add one Warning element. In both cases nothing is
          // rethrown and the document is returned to the caller.
          bool result = customOutputProfileHelper.ApplyCurrentlySelectedProfileData();
          if (result)
          {
            LoggingHelper.LogInfo("HelpDuringImport - CustomOutputProfileHelper succes");
          }
          else
          {
            WriteErrorInFile("Warning", "CustomOutputProfileHelper returned a failure", ref errorFile);
            LoggingHelper.LogErr("HelpDuringImport - CustomOutputProfileHelper returned a failure");
          }
        }
        catch (Exception e)
        {
          WriteErrorInFile("Warning", "CustomOutputProfileHelper threw an exception", ref errorFile);
          LoggingHelper.LogErr("HelpDuringImport - CustomOutputProfileHelper threw an exception = " + e);
        }
      }
      return errorFile;
    }
  }
}
