using EPXCLEANERUPPERLib;
using Velneto.RetailPlatform.PermanentServices;

namespace Velneto.PM.OrderManagementSupport
{
	public partial class OmOrderCollection
	{
		/// <summary>
		/// The clean-up server that removes the resources of purged orders, as the kiosk's
		/// permanent services hold it; null when none runs.
		/// </summary>
		protected IEpxCleanerUpperer MyCleaner
		{
			get
			{
				if ( myMrClean == null )
				{
					myMrClean = PermanentServices.GetService("EpxCleanerUpperer") as IEpxCleanerUpperer;
				}
				return myMrClean;
			}
		}
	}
}
