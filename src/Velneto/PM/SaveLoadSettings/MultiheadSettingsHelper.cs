/*
 * Guards the multi-head slot setting in both directions. On the first export pass it adds a
 * warning when the local slot equals the helper's single-slot number. On the first import pass it
 * reads the slot number from MultiHeadSettings.xml in the import folder and compares it with the
 * current slot. Each check yields either null or a one-entry warning document built through
 * WriteErrorInFile. Calls made after settings have been loaded return null.
 */
using System;
using System.Xml;
using System.IO;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;

namespace Velneto.PM.SaveLoadSettings
{
  class MultiheadSettingsGroupHelper : SettingsHelperBase, ISettingsHelper
  {
    public override XmlDocument HelpDuringExport(string path, GroupType setting, bool hasSettingsBeenLoadedYet)
    {
      if (false == hasSettingsBeenLoadedYet)
      {
        if (MultiHeadSettingHelper.Instance.getSlotNumberValue() == MultiHeadSettingHelper.Instance.SingleSlotNumber)
        {
          XmlDocument errorFile = null;
          WriteErrorInFile("Warning", "Setting will not be exported because multiheadhelper says it is a single slot", ref errorFile);
          LoggingHelper.LogWarn("Setting will not be exported because multiheadhelper says it is a single slot");
          return errorFile;
        }
      }
      return null;
    }

    public override XmlDocument HelpDuringImport(string path, GroupType setting, bool hasSettingsBeenLoadedYet)
    {
      // only check the flag once
      if (false == hasSettingsBeenLoadedYet)
      {
        string errorMessage = null;
        string multiHeadSettingsPath;
        XmlDocument errorFile;
        try
        {
          multiHeadSettingsPath = PathAccessor.Qualify(Path.Combine(path, @"MultiHeadSettings.xml"));
          if (File.Exists(multiHeadSettingsPath))
          {
            XmlDocument doc = new XmlDocument();
            doc.Load(multiHeadSettingsPath);
            // SlotNumber must be a direct child of the root element. uint.Parse throws on empty,
            // negative, non-numeric or too-large text, and the catch turns that into a parse
            // warning.
            XmlNode node = doc.DocumentElement.SelectSingleNode(@"SlotNumber");
            uint temp = 0;
            if (node != null)
            {
              temp = uint.Parse(node.InnerText);
              // Example: a current slot of 2 and a file value of 2 give a warning, while a file
              // value of 3 returns null with no warning. Only a differing value leaves early;
              // every other path falls through to the shared warning below.
              if (MultiHeadSettingHelper.Instance.getSlotNumberValue() == temp)
              {
                errorMessage = "Will not import multiheadsetting information when slot is already set to the same slot number";
              }
              else
              {
                return null;
              }
            }
            else
            {
              errorMessage = "SlotNumber node does not exist in MultiHeadSettings.xml";
            }
          }
          else
          {
            errorMessage = "MultiHeadSettings.xml file does not exist in path " + path;
          }
        }
        catch (Exception ex)
        {
          errorMessage = "Error trying to parse MultiHeadSettings.xml.  " + ex.Message;
        }
        errorFile = null;
        WriteErrorInFile("Warning", errorMessage, ref errorFile);
        LoggingHelper.LogWarn(errorMessage);
        return errorFile;
      }
      else
      {
        return null;
      }
    }
  }
}
