/*
 * Declares the contract a controller must meet to drive the generic save/load setup form. It
 * supplies the text keys, lists and validates settings groups, builds settings XML, picks CD or
 * USB as the destination, and cancels. The view reaches its controller only through MyController.
 */
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// Summary description for FormGenericSaveLoadSetupInfo.
	/// </summary>
	public class FormGenericSaveLoadSetupInfo : SetupKioskFormBase
	{
		#region Interface
		public interface IController
		{
            ViewSettings vs { set; }
            void EnteringForm();
			string GetMessageTextKey();
			string GetActionTextKey();
            string GetNoneAvailableKey();
            string GetUIName(string grpName);
            bool ShowLoadPersonalityButton();

            string[] GetAvailableSettingsGroups();
            void ClearWorkingFolder();

            System.Xml.XmlDocument SaveSettings(bool[] checklist, bool lpso);
            bool IsSaveInEffect { get; }
            SaveLoadSettings.SaveLoadSettingsMgr.Verification ValidateGroup(string grpName);
            void SetDestinationMediaChoiceCD();
            void SetDestinationMediaChoiceUSB();
            void Cancel();
        }
		#endregion
		/// <summary>
		/// Casts to the concrete FormGenericSaveLoadSetupInfoController with `as`, so any other
		/// controller type yields null instead of throwing.
		/// </summary>
		private IController MyController
		{
			get { return Controller as FormGenericSaveLoadSetupInfoController; }
		}
    }
}
