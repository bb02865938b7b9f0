/*
 * Answers the language-border selection form with fixed values: selection checks and saving always
 * succeed, disk space reads as a constant, and the options come from the available languages.
 */
using System.Windows.Forms;
using NM = Microsoft.Win32;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;


namespace Velneto.PM.Views.InstallBorders
{
	/// <summary>
	/// Summary description for DummyController.
	/// </summary>
	public class DummyController : KioskFormController , FormSelectLanguageBordersToDelete.IController
	{
		/// <summary>
		/// Never changed, so DiskSpacePercentage always reports 10.
		/// </summary>
		int _percentDone = 10;
		public DummyController(Navigator navigator)
			:base(navigator)
		{

		}


		#region IController Members
		public int DiskSpacePercentage
		{
			get{return _percentDone;}
		}

		#endregion

		#region IController Members

		public void Init()
		{
		}

		#endregion

		#region IController Members

		public bool CheckLanguageBordersSelected(bool[] CheckBoxStatus)
		{
			// Accepts any checkbox state without inspecting it, including an empty array.
			return true;
		}

		#endregion

		#region IController Members

		public Languages.LanguageDefinition[] GetPrimaryLanguageList()
		{
			return Languages.Available;
		}

		public int GetNumOptions()
		{
			return Languages.Available.Length;
		}

		/// <summary>
		/// Option i is the LanguageID of the i-th available language, so i must lie between 0 and
		/// GetNumOptions() - 1.
		/// </summary>
		public string GetOptionName(int i)
		{
			return Languages.Available[i].LanguageID;
		}

		#endregion

		#region IController Members

		/// <summary>
		/// Nothing is stored; success is reported unconditionally.
		/// </summary>
		public bool saveAllSettings()
		{
			return true;
		}

		#endregion

	}
}
