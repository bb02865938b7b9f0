/*
 * Lets the photo gifting setup button launch its workflow only when EnablerManager reports the
 * application named by appName as enabled.
 */
using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.SelectionViews;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// Summary description for FormSetupPhotoGiftingButtonController.
	/// </summary>
	public class FormSetupPhotoGiftingButtonController : GenericWorkflowButtonController
	{
		private LoggingHelper _logger = null;

		/// <summary>
		/// Name looked up in EnablerManager each time CanLaunchUIP runs.
		/// </summary>
		private string appName = "PhotoGiftingSetup";

		public FormSetupPhotoGiftingButtonController(Navigator navigator) : base(navigator)
		{
			_logger = new LoggingHelper("FormSetupPhotoGiftingButtonController");
		}

		public override bool CanLaunchUIP()
		{
			// Starts false, so only a check that completes and returns true allows the launch.
			bool canLaunch = false;
			try
			{
				bool enabled = EnablerManager.IsApplicationEnabled(appName);
				if (enabled)
				{
					canLaunch = true;
				}
			}
			catch (Exception)
			{
				// A failed check is only logged; canLaunch stays false and the button cannot
				// launch.
				_logger.LogWarn("Could not check EnablerManager to see if app is available");
			}
			return canLaunch;
		}
	}
}
