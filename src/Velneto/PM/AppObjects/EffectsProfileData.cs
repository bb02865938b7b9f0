using System.Xml.Serialization;

namespace Velneto.PM.AppObjects
{
  // This struct is only used for the PM_Kiosk
  // and created so that all required data can be partially stored in
  // one known location. Originally created for the association of an "Effects Profile" folder name (FolderPath) 
  // with the text associate with a thumbnail that the user can use to identify the Effect Profile (EffectsProfileTextKey).
  // Created from frmMainKiosk.cs for the code that cycles through Farand DLL effects folders on startup
  public struct EffectsProfileData
  {
    public string  EffectsProfileDataEntryName;
    public string EffectsProfileNameTextDBKey;
    public string EffectsProfileDataFolderPath;
  }
}
