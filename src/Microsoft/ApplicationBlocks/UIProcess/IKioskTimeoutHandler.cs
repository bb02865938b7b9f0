/*
 * Contract for a component that handles a kiosk idle timeout.
 */
namespace Microsoft.ApplicationBlocks.UIProcess
{
	public interface IKioskTimeoutHandler
	{
		void HandleTimeout();
	}
}
