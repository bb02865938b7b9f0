/*
 * Receives a ConfigSetCommand, whose settable Result and FailureMessage carry the outcome.
 */
namespace Velneto.RetailPlatform.Config
{
	public interface IConfigSetCommandTarget
	{
		void ReceiveConfigSetCommand(ConfigSetCommand command);
	}
}
