/*
 * Controller for the screen that chooses which languages' borders to delete. Init builds the
 * option list from the available primary languages plus a trailing "All" entry, and the form's
 * checkbox array is read by index against that list. CheckLanguageBordersSelected turns the
 * checked boxes into a language array, runs a disk-space check on it and keeps the resulting
 * percentage for DiskSpacePercentage. The constructor runs InitializeComponent before Init, so the
 * options exist as soon as the controller is built.
 */
using System.Windows.Forms;
using System.ComponentModel;

using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;

using lh = Velneto.RetailPlatform.Logging.LoggingHelper;

namespace Velneto.PM.Views.InstallBorders
{
	/// <summary>
	/// Summary description for FormSelectLanguageBordersToDeleteController.
	/// </summary>
	public class FormSelectLanguageBordersToDeleteController : SetupKioskFormController, FormSelectLanguageBordersToDelete.IController
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Velneto.RetailPlatform.Media.Languages.LanguageDefinition[] langTypes;
		private int  diskSpacePercentage;
		private bool canInstall;

		public FormSelectLanguageBordersToDeleteController(Navigator navigator) : base(navigator)
		{
			InitializeComponent();
			Init();
        }
 
		// Initialize the controller.
		public void Init()
		{
			this.mLog = new lh("FormSelectLanguageBordersToDeleteController");
			this._BorderObject = new InstallBorderObject();
			Velneto.RetailPlatform.Media.Languages.LanguageDefinition[] l = GetPrimaryLanguageList();
			// One extra slot holds the "All" entry: with three available languages, indices 0 to 2
			// are those languages and index 3 is "All".
			langTypes = new Velneto.RetailPlatform.Media.Languages.LanguageDefinition[l.Length+ 1];
			for (int i = 0; i < l.Length; i++)
			{
				langTypes[i] =l[i];
			}
          
			Velneto.RetailPlatform.Media.Languages.LanguageDefinition def = new Velneto.RetailPlatform.Media.Languages.LanguageDefinition ("All");
			langTypes[l.Length] = def;
		}
		/// <summary>
		/// Holds the value from the most recent CheckLanguageBordersSelected call, and is 0 before
		/// any call.
		/// </summary>
		public int DiskSpacePercentage
		{
			get
			{
				return diskSpacePercentage;
			}
		} 
		/// <summary>
		/// CheckBoxStatus is matched to langTypes by position, so its order must follow the one
		/// that GetOptionName reports.
		/// </summary>
		public bool CheckLanguageBordersSelected(bool[] CheckBoxStatus)
		{
			int numberOfSelected = 0;

			for (int i = 0; i < CheckBoxStatus.Length; i++)
			{
				if (CheckBoxStatus[i])
				{
					numberOfSelected++;
				}
			}
			// The first pass counts the checked boxes so this array can be sized exactly, and the
			// second pass fills it in order; for {true, false, true} it holds langTypes[0] and
			// langTypes[2].
			Velneto.RetailPlatform.Media.Languages.LanguageDefinition[] _langTypes = new Velneto.RetailPlatform.Media.Languages.LanguageDefinition[numberOfSelected];

			numberOfSelected=0;
			for (int i = 0; i < CheckBoxStatus.Length; i++)
			{
				if (CheckBoxStatus[i])
				{
					_langTypes[numberOfSelected] = langTypes[i];

					numberOfSelected++;
				}
			}
			DiskSpaceUsageCheck diskSpace = new DiskSpaceUsageCheck();
			// No border collection is passed, so the check that follows is driven by the selected
			// language array alone.
			diskSpace.InitDiskSpaceUsageCheck(null);
			canInstall = diskSpace.CheckCanInstall(_langTypes);
			this.diskSpacePercentage = diskSpace.DiskSpacePercentage;
			return canInstall;
		}
		public Velneto.RetailPlatform.Media.Languages.LanguageDefinition[] GetPrimaryLanguageList()
		{
			return Velneto.RetailPlatform.Media.Languages.Available; 
		}

		private System.Collections.SortedList GetBorderLanguageList()
		{
			System.Collections.SortedList borderLanguageList = _BorderObject.BorderProductInfoLanguages();
			return borderLanguageList;
		}

		public int GetNumOptions()
		{
			return (langTypes.Length);
		}
		public string GetOptionName(int i)
		{
			// Indices at or past the end give null instead of reading outside the array.
			if (i< (langTypes.Length))
			{
				return langTypes[i].LanguageID;
			}
			return null;
		}
		public bool saveAllSettings()
		{
			return (true);
		}
        #region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		private InstallBorderObject _BorderObject;
		private lh mLog;
	}
}
