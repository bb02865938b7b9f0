/*
 * Exposes two read-only status light checks and five settable flags for system and order state.
 */
namespace Velneto.PM.AppObjects
{
	public interface IStatusLightSupport
	{
		bool StatusLightIsEnabled { get; }
		bool StatusLightDeviceIsAvailable { get; }
		bool SystemIsRunning { get; set; }
		bool OrderFulfillmentInProgress { get; set; }
		bool OrderNeedsAttention { get; set; }
		bool NetworkOrdersExist { get; set; }
		bool SystemNeedsAttention { get; set; }
	}
}
