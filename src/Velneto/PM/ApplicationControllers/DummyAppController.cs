using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ProductSupport;

namespace Velneto.PM.ApplicationControllers
{
	/// <summary>
	/// ApplicationController for the Dummy theme.
	/// </summary>
	[System.CLSCompliant(false)]
	public class DummyAppController : ApplicationControllerBase
	{
		#region Constructors
		/// <summary>
		/// A default constructor
		/// </summary>
		public DummyAppController()
		{
		}
		#endregion
		/// <summary>
		/// Determines if the user should be offered this application
		/// </summary>
		/// <param name="settings">The source for settings.</param>
		public override Velneto.PM.KioskMenuManagement.Availability GetAvailability(Velneto.PM.KioskMenuManagement.ISettingsSource settings)
		{
			return Velneto.PM.KioskMenuManagement.Availability.EnabledFutureAvailable;
		}
	}
}
