/*
 * Stores the tag of the slot picked on FormCollageHoleSelection in session state under
 * AutoCollageOrientation, then follows the navigator's continue transition.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.Views.ImageEdit;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.Imaging.ImageObjects;



namespace Velneto.PM.Views.Products
{
	/// <summary>
	/// Summary description for FormCollageOrientationController.
	/// </summary>
	[System.CLSCompliant(false)]
	public class FormCollageOrientationController : KioskFormController, FormCollageHoleSelection.IController
	{
		protected LoggingHelper _logger;
		public FormCollageOrientationController(Navigator navigator) : base(navigator)
		{
			_logger = new LoggingHelper("FormCollageOrientationController");
		}
		#region IController Members

		public virtual void EnteringForm()
		{}

		/// <summary>
		/// Returning false keeps the form from redrawing its grid once navigation has been
		/// requested.
		/// </summary>
		public virtual bool MenuButtonPressed(string tag)
		{
			//Propagate the choice to the state
			State["AutoCollageOrientation"] = tag;
			this.Navigate("continue");
			return false;
			
		}
		#endregion
	}
}
