/*
 * Does per-group side work when settings are saved or loaded, chosen by the group's name. On
 * export it either writes this machine's MAC address to macAddress.txt or lists the enabled
 * enablers of the group's category in EnablerList.txt. On import it checks that MAC file against
 * this machine, or refreshes runtime state such as retailer settings, pricing, the lab schedule,
 * receipt barcodes and the DVD media type. Problems are gathered as elements of one XML error
 * document shared through ref parameters; groups with no matching case get null.
 */
using System.Xml;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Network;
using Velneto.RetailPlatform.ReceiptPrinting;
using System;
using System.IO;
using Velneto.RetailPlatform.Pricing;
using Velneto.PM.EnablerManagement;
using Velneto.PM.AppObjects;
using Velneto.PM.ModuleSupport.TopScreenModule;
using Velneto.RetailPlatform.RBMSupport;

namespace Velneto.PM.SaveLoadSettings
{
  public class CreateFileHelper : SettingsHelperBase, ISettingsHelper
  {
    private const string ReceiptSettingsKey = "ReceiptSettings";
    private const string BarcodeFormatValue = "BarcodeFormat";
    private const string ReceiptBarcodeSettingKey = ReceiptSettingsKey + @"\BarcodeSetting";
    private const string ImagingPreferencesKey = "ImagingPrefSettings";
    private const string AutoRedeyeValue = "AutoRedeye";
    private const string IDAutoRedeyeValue = "IDAutoRedeye";

    public CreateFileHelper()
    {
    }

    protected override string LoggingSourceName
    {
      get
      {
        return "CreateFileHelper";
      }
    }

    public override XmlDocument HelpDuringImport(string path, GroupType group, bool hasSettingsBeenLoadedYet)
    {
      XmlDocument errorDoc = null;

      // The hasSettingsBeenLoadedYet flag is not consulted here, so each matching case runs on
      // every call.
      switch (group.Name)
      {
        case "USBFlashDriveSettings":
          CheckMacAddress(path, ref errorDoc);
          break;

        case "Basic":
          // Each definition is made current and its CurrentValue is assigned and post-processed
          // again, so every retailer setting goes back through the Value setter and doPostProcess.
          foreach (RetailerSettings.RetailerSettingsDefinition element in RetailerSettings.Available)
          {
            RetailerSettings.CurrentKeyName = element.KeyName;
            RetailerSettings.Value = element.CurrentValue;
            element.doPostProcess(element.CurrentValue, element);
          }
          ImagingPrefsHelper imaging = new ImagingPrefsHelper();
          // Assigning each property to itself passes the stored value back through its setter;
          // dvd.MediaType uses the same pattern.
          imaging.AutoRedeye = imaging.AutoRedeye;
          imaging.IDAutoRedeye = imaging.IDAutoRedeye;
          TopScreen.Officer.LoadSettingsAttemptToActivateCURRENT_MID();
          TopScreen.Officer.UpdateTopScreenModule();
          break;

        case "Pricing":
          PricingData.GetSingleton().Refresh();
          PricingHelper.PricesUpdated = true;
          break;

        case "LabSettings":
          LabSettings.Instance.ResetGUSSchedule();
          break;

        case "Receipts":
          LoadFromSettingsFile(ref errorDoc);
          break;

        case "DVDDispenserSettings":
          DVDDispenserHelper dvd = new DVDDispenserHelper();
          dvd.MediaType = dvd.MediaType;
          break;
      }
      return errorDoc;
    }

    public override XmlDocument HelpDuringExport(string path, GroupType group, bool hasSettingsBeenLoadedYet)
    {
      XmlDocument errorFile = null;

      switch (group.Name)
      {
        case "USBFlashDriveSettings":
          SaveMacAddress(path, ref errorFile);
          break;
        case "LabSettings":
          // Three groups share this handling and write EnablerList.txt for the enabler category
          // named by group.RequiredEnabler. Errors from it are not caught here.
          CreateEnablerFile(path, group.RequiredEnabler);
          break;
        case "ThermalSettings":
          CreateEnablerFile(path, group.RequiredEnabler);
          break;
        case "PaymentProcessingSettings":
          CreateEnablerFile(path, group.RequiredEnabler);
          break;
        default: break;
      }
      return errorFile;
    }
    /// <summary>
    /// Formats a 12-character MAC as dash-separated pairs. For example, 001A2B3C4D5E becomes
    /// 00-1A-2B-3C-4D-5E: the loop takes the pairs starting at 0, 2, 4, 6 and 8, each followed by a
    /// dash, and the last pair is added after the loop. Any other length returns null.
    /// </summary>
    private string GetMacAddress()
    {
      string address = IPHelper.GetMAC();
      string temp = null;
      if (address.Length != 12)
      {
        return temp;
      }

      for (int i = 1; i < 10; i += 2)
      {
        temp += address[i - 1].ToString() + address[i].ToString() + '-';
      }

      temp += address[10].ToString() + address[11].ToString();
      return temp;
    }

    private void SaveMacAddress(string path, ref XmlDocument errorDoc)
    {
      try
      {
        // A null or empty address and any exception both give the same Error entry.
        // File.CreateText replaces an existing macAddress.txt.
        string temp = GetMacAddress();
        if (string.IsNullOrEmpty(temp))
        {
          WriteErrorInFile("Error", "Could not Save Mac Address", ref errorDoc);
        }
        else
        {
          string fullPath = path + "\\macAddress.txt";
          if (false == Directory.Exists(path))
          {
            Directory.CreateDirectory(path);
          }
          StreamWriter sw = File.CreateText(fullPath);
          sw.WriteLine(temp);
          sw.Close();
        }
      }
      catch (Exception)
      {
        WriteErrorInFile("Error", "Could not Save Mac Address", ref errorDoc);
      }
    }
    private void CheckMacAddress(string path, ref XmlDocument errorDoc)
    {
      try
      {
        string fullPath = path + "\\macAddress.txt";
        if (File.Exists(fullPath))
        {
          using (StreamReader sr = new StreamReader(fullPath))
          {
            // Only the file's first line is compared. An empty file and a different address give
            // separate Error entries. If the current address cannot be formatted, a non-null line
            // counts as a mismatch.
            string temp = GetMacAddress();
            string line = null;
            if (null == (line = sr.ReadLine()))
            {
              WriteErrorInFile("Error", "Mac Address does not exist in file", ref errorDoc);
            }
            else if (line != temp)
            {
              WriteErrorInFile("Error", "Mac Addresses do not match", ref errorDoc);
            }
          }
        }
        else
        {
          WriteErrorInFile("Error", "Mac Address File does not exist", ref errorDoc);
        }
      }
      catch (Exception)
      {
        WriteErrorInFile("Error", "Could not compare Mac Addresses", ref errorDoc);
      }
    }
    private void LoadFromSettingsFile(ref XmlDocument errorFile)
    {
      // The stored barcode format integer is cast to the enum and passed to the UPC reload. Only
      // that reload is guarded, and pricing is refreshed even after it fails.
      BarcodeLineAttributes.BarcodeFormat origBarcodeLinePref = (BarcodeLineAttributes.BarcodeFormat)Cfg.GetInt(ReceiptBarcodeSettingKey, BarcodeFormatValue);
      DBUpcUpdater dBUpcUpdater = new DBUpcUpdater();
      try
      {
        dBUpcUpdater.LoadUPCCodeFromDatabase(origBarcodeLinePref);
      }
      catch (System.Exception e)
      {
        WriteErrorInFile("Error", "Exception updating UPC codes for barcode format. " + e.ToString(), ref errorFile);
      }
      PricingData.GetSingleton().Refresh();
    }
    private void CreateEnablerFile(string path, string enablerType)
    {
      string fullPath = path + "\\EnablerList.txt";
      if (false == Directory.Exists(path))
      {
        Directory.CreateDirectory(path);
      }

      StreamWriter writer = null;
      string enablersLine = null;
      // Names are joined with commas in enabled-list order; for example, enabled A, B and C with A
      // and C in the category gives A,C. The file is created only on the first match, so with no
      // match nothing is written and any existing file is left unchanged.
      string[] enabledList = EnablerManager.GetEnabledList();
      foreach (string enablerName in enabledList)
      {
        if (EnablerManager.IsEnablerInCategory(enablerName, enablerType))
        {
          if (writer == null)
          {
            writer = File.CreateText(fullPath);
            enablersLine = enablerName;
          }
          else
          {
            enablersLine += ("," + enablerName);
          }
        }
      }
      if (writer != null)
      {
        writer.WriteLine(enablersLine);
        writer.Close();
      }
    }
  }
}
