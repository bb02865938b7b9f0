using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.KioskMenuManagement;

namespace Velneto.PM.ApplicationControllers
{
	/// <summary>
	/// Menu item controller for the lab service level.
	/// </summary>
	[System.CLSCompliant(false)]
	public class LabMenuItemController : ApplicationControllerBase
	{
		#region Constructors
		/// <summary>
		/// A default constructor
		/// </summary>
		public LabMenuItemController()
		{
		}
		#endregion
		/// <summary>
		/// Determines if the user should be offered this application
		/// </summary>
		/// <param name="settings">The source for settings.</param>
		public override Availability GetAvailability(ISettingsSource settings)
		{
			_settings = settings;
			return Availability.EnabledAvailable;
		}

		/// <summary>
		/// Access the settings.
		/// </summary>
		/// <param name="valName">The name of the setting.</param>
		/// <returns>The setting value or null if it can't be found.</returns>
		public override string this[string valName]
		{
			get
			{
				switch (valName)
				{ 
					case "GUI\\TextKey":
					    return _settings["GUI\\TextKeys\\" + LabServiceLevelTextKey];
					case "GUI\\GraphicKey":
					    return _settings["GUI\\GraphicKeys\\" + LabServiceLevelGraphicKey];
					default:
						return base[valName];
				}
			}
		}
	}
}
