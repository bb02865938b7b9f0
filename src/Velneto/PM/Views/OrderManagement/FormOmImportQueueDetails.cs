/*
 * Declares the details screen for import-queue orders and the controller contract it expects. The
 * contract has three commands and five events that deliver vendor, consumer, product, error and
 * image data as strings or string arrays. The form reaches its controller by casting the base
 * Controller, which gives null when that controller lacks the contract.
 */
using Velneto.PM.Views.Preview;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.OrderManagement
{
	/// <summary>
	/// FormOmImportQueueDetails
	/// </summary>
	public class FormOmImportQueueDetails : KioskFormBase
	{
		#region Controller & View Declarations/implementations

		#region Controller delegates

		/// <summary>
		/// Single-string payload shared by the vendor, consumer and error events.
		/// </summary>
		public delegate void UpdateInfoEventHandler(string info);
		public delegate void UpdateProductInfoEventHandler(string[] info);
		public delegate void UpdateImageFilesEventHandler(string[] images);

		#endregion

		/// <summary>The number of the order's pictures the details screens show (their thumbnails).</summary>
		public const int ButtonsPanel = 3;

		/// <summary>
		/// IController
		/// </summary>
		public new interface IController
		{
			#region Commands

			void EnteringForm(int maxImages);
			void HookedUp();
			void Unhook();
			#endregion

			#region Events

			event UpdateInfoEventHandler VendorInformationIsReady;
			event UpdateInfoEventHandler ConsumerInformationIsReady;
			event UpdateProductInfoEventHandler ProductInformationIsReady;
			event UpdateInfoEventHandler ErrorInformationIsReady;
			event UpdateImageFilesEventHandler ImageFilesAreReady;
			#endregion
		}

		#region Command Helpers

		private FormOmImportQueueDetails.IController MyController
		{
			get { return Controller as FormOmImportQueueDetails.IController; }
		}
		#endregion
		#endregion
	}
}
