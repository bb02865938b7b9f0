/*
 * Declares the disk-routing setup form and the controller contract it needs: the disk
 * destinations, a fulfillment location per destination, the CD/DVD type of service, a changes flag
 * and Save.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Btc
{
	public class FormSetupDiskRouting : SetupKioskFormBase
	{
        #region IController interface
        public interface IController
		{
			void EnteringForm();

			string[] DiskDestinations
			{ get; }

			AppObjects.DiskRoutingHelper.FulfillmentLocation this[string destination]
			{ get; set; }

			bool ChangesMade
			{ get; set; }

			void setCdDVDOptionTypeOfService( string service );
			string getCdDVDOptionTypeOfService();
			void Save();
		} 
        #endregion

		private IController MyController
		{ get { return this.Controller as IController; } }
	}
}
