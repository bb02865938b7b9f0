/*
 * Contract for a component that handles the kiosk Previous request.
 */
namespace Microsoft.ApplicationBlocks.UIProcess
{
	public interface IKioskPreviousHandler
	{
		void HandlePrevious();
	}
}
