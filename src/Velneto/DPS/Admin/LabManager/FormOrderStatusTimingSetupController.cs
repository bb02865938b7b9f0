/*
 * Lets a form edit the completion-time refresh rate. EnteringForm copies it from
 * OrderStatusUpdateHelper into a field and the property changes that copy. Save writes it back and
 * returns to the previous panel, while Cancel returns without writing.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.LabMgr;

namespace Velneto.DPS.Admin.LabManager
{
    internal class FormOrderStatusTimingSetupController : SetupKioskFormController,
        FormOrderStatusTimingSetup.IFormOrderStatusTimingSetupController
    {

		/// <summary>
		/// Stays 0 until EnteringForm runs, so that call must come before Save.
		/// </summary>
		private int _refreshRate;

		public FormOrderStatusTimingSetupController( Navigator navigator ) : base(navigator)
		{
		}

		#region IFormOrderStatusTimingSetupController Members

		public void Save()
		{
			OrderStatusUpdateHelper.CompletionTimeRefreshRate = _refreshRate;

			// Return to the previous panel.
			Navigator.Navigate( "previous" );
		}

		public void Cancel()
		{
			// Return to the previous panel.
			Navigator.Navigate( "previous" );
		}

		public void EnteringForm()
		{
			_refreshRate = OrderStatusUpdateHelper.CompletionTimeRefreshRate;
		}

		public int CompletionTimeRefreshRate
		{
			get
			{
				return _refreshRate;
			}
			set
			{
				_refreshRate = value;
			}
		}

		#endregion
    }
}
