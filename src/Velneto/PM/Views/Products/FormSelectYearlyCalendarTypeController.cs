/*
 * Narrows the calendar-type selection controller to a single choice by overriding its three enable
 * checks so that only the yearly calendar type reports itself as enabled.
 */
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;

using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.Products
{
	/// <summary>
	/// Summary description for FormSelectYearlyCalendarTypeController.
	/// </summary>
	public class FormSelectYearlyCalendarTypeController : FormSelectCalendarTypeController
	{
        protected MIKE _mike;

        public FormSelectYearlyCalendarTypeController( Navigator navigator ) : base(navigator)
		{
            // Runs after the base constructor, so this assignment gives the subclass its own named
            // logger.
            _logger = new LoggingHelper("SelectYearlyCalendarTypeController");
        }

        /// <summary>
        /// Free-form and 12-month both return false, leaving yearly as the only enabled type.
        /// </summary>
        protected override bool bIsFreeFormCalEnabled()
        {
            return false;
        }

        protected override bool bIs12MonthCalEnabled()
        {
            return false;
        }
        protected override bool bIsYearlyCalEnabled()
        {
            return true;
        }

    }
}
