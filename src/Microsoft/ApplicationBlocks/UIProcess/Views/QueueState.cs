/*
 * The four fulfillment queue states; the default value is idle, and each state selects the
 * button's image and label keys.
 */
namespace Microsoft.ApplicationBlocks.UIProcess.Views
{
	public enum QueueState 
	{
		idle,
		active,
		error,
		down
	}
}
