/*
 * Contract for a component reporting whether it uses its own idle timeout.
 */
namespace Microsoft.ApplicationBlocks.UIProcess
{
	public interface IHelpControlIdleTimeouts
	{
		bool UseMyTimeout { get; }
	}
}
