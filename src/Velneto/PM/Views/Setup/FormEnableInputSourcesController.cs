/*
 * Implements the form's IController by handing every call directly to the static
 * UserModeSettings.Setup and returning its result, with no caching, filtering or checks of its
 * own. The navigator goes unchanged to the SetupKioskFormController base.
 */
using static Velneto.RetailPlatform.Config.UserModeSettings;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Setup
{
	public class FormEnableInputSourcesController : SetupKioskFormController,
		FormEnableInputSources.IController
	{
		private LoggingHelper _logger;
		public FormEnableInputSourcesController (Navigator navigator) : base (navigator)
		{
			_logger = new LoggingHelper("FormEnableInputSourcesController");
		}
		public UserModeCategory[] GetUserModeCategoryList()
		{
			return Velneto.RetailPlatform.Config.UserModeSettings.Setup.GetUserModeCategories();
		}
		public UserModeDefinition[] GetUserModeList()
		{
			return Velneto.RetailPlatform.Config.UserModeSettings.Setup.GetUserModes();

		}
		/// <summary>
		/// The category name is passed through as given, so what happens for a null or unknown name
		/// depends entirely on UserModeSettings.Setup.
		/// </summary>
		public UserModeSetting[] GetUserModesForCategory(string cat)
		{
			return Velneto.RetailPlatform.Config.UserModeSettings.Setup.GetUserModeSettings(cat);

		}
		public string GetCurrentlySavedUserMode()
		{
			return Velneto.RetailPlatform.Config.UserModeSettings.Setup.GetCurrentUserMode();

		}

		public UserModeCategory GetCategory (string cat)
		{
			return Velneto.RetailPlatform.Config.UserModeSettings.Setup.GetCategory(cat);

		}
	}
}
