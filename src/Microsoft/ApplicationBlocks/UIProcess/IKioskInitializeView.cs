/*
 * Contract for a view that initializes itself and returns a ViewChange.
 */
namespace Microsoft.ApplicationBlocks.UIProcess
{
	public interface IKioskInitializeView
	{
		ViewChange InitializeKioskFormView();
	}
}
