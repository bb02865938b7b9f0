/*
 * Contract giving the queue manager button's visibility, both normally and when idle.
 */
namespace Microsoft.ApplicationBlocks.UIProcess
{
	public interface IKioskQueueManagerButtonSettings
	{
		bool QueueManagerButtonVisible { get; }
		bool QueueManagerButtonVisibleWhenIdle { get; }
	}
}
