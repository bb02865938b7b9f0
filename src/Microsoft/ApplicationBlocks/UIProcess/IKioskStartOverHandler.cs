/*
 * Contract for handling Start Over, returning a boolean result to the caller.
 */
namespace Microsoft.ApplicationBlocks.UIProcess
{
	public interface IKioskStartOverHandler
	{
		bool HandleStartOver();
	}
}
