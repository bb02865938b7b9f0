using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.PM.AppObjects;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.EnablerManagement;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;

namespace Velneto.PM.ApplicationControllers
{
	/// <summary>
	/// ApplicationController for the YES Video theme.
	/// </summary>
	[System.CLSCompliant(false)]
	public class YESVideoAppController : ApplicationControllerBase
	{ 
		#region Constructors
		/// <summary>
		/// A default constructor
		/// </summary>
		public YESVideoAppController()
		{
		}
		#endregion
		#region UIMenuItemController Members

		/// <summary>
		/// This method encapsulates the setting of the state values.  Subclasses that have to
		/// us this method should override SetStateValues and not LaunchApplication ...
		/// </summary>
		/// <param name="state">The state object</param>
		protected override void SetStateValues(State state)
		{
			base.SetStateValues(state);
		}

		#endregion

		#region ApplicationControllerBase Members

		/// <summary>
		/// Determines if the user should be offered this application
		/// </summary>
		/// <param name="settings">The source for settings.</param>
		public override Availability GetAvailability(ISettingsSource settings)
		{
			return base.GetAvailability (settings);
		}
		/// <summary>
		/// Checks that the receipt printer is enabled
		/// and that no products are selected yet in the session
		/// </summary>
		/// <returns>Whether the task can be performed</returns>
		protected override bool CheckOther()
		{
			if (!ReceiptSettingHelper.PrinterEnabled)
			{
				_log.LogInfo("Cannot run YesVideoApplication. Receipt printer is not enabled.");
				return false;
			}

			ISession session = SessionManager.Instance.GetTaskSession(Guid.Empty);
			if (session == null)
				return true;

			MIKE mp = session.GetBusinessObject("mike") as MIKE;
			if (mp == null)
				return true;

			IProductInstance []products = mp.GetSelectedProducts();
			if (products != null && products.Length > 0)
				return false;

			return true;
		}

		private bool RoutingTierRegistered()
		{
			EIAHelper eiaHelper = new EIAHelper();
			try
			{
				if (!eiaHelper.IsRegistered)
				{
					_log.LogInfo("Cannot run YesVideoApplication. Routing tier has not been registered yet.");
					return false;
				}
			}
			catch(Exception e)
			{
				_log.LogErr("Cannot run YesVideoApplication.  Routing tier classes not registered.");
				return false;
			}
			return true;
		}
		#endregion
	}
}
