/*
 * Serves the language screen straight from the static Languages settings and keeps no state of its
 * own. Every read goes to Languages on each call, and Save writes back only the values that
 * differ.
 */
using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// Summary description for FormSetupLanguageController.
	/// </summary>
	public class FormSetupLanguageController : SetupKioskFormController, FormSetupLanguage.IController
	{
		public FormSetupLanguageController(Navigator navigator) : base(navigator)
		{}

		#region Controller Methods

		public Languages.LanguageDefinition[] GetPrimaryLanguageList()
		{
			return Languages.Available;
		}

		public Languages.LanguageDefinition[] GetSecondaryLanguageList()
		{
			Languages.LanguageDefinition[] list = GetPrimaryLanguageList();

			// The array is one slot larger so an extra entry built from the fixed key can take
			// index 0. With 3 available languages the result has 4 entries, and CopyTo places
			// those 3 at indexes 1 to 3.
			Languages.LanguageDefinition[] secondaryList = new Languages.LanguageDefinition[list.Length+1];
			secondaryList[0] = new Languages.LanguageDefinition("ICE_LANGUAGE_NONE");
			list.CopyTo(secondaryList, 1);

			return secondaryList;
		}

		public string GetPrimaryLanguage()
		{
			return Languages.Primary;
		}

		public string GetSecondaryLanguage()
		{
			return Languages.Secondary;
		}

		public bool GetMetricsDisplay()
		{
			return Languages.MetricsDisplay;
		}

		public void Save(bool metrics, string primary, string secondary)
		{
			if (metrics != Languages.MetricsDisplay)
			{
				Languages.MetricsDisplay = metrics;
			}

			if (secondary != Languages.Secondary)
			{
				Languages.Secondary = secondary;
			}

			// A changed primary language updates Languages.Current before Languages.Primary.
			// String != compares by value, so passing the same text causes no write.
			if (primary != Languages.Primary)
			{
                Languages.Current = primary;
				Languages.Primary = primary;
			}
		}

		#endregion // Controller Methods
	}
}
