/*
 * Contract for a component that handles a single kiosk action request.
 */
namespace Microsoft.ApplicationBlocks.UIProcess
{
	public interface IKioskActionHandler
	{
		void HandleAction();
	}
}
