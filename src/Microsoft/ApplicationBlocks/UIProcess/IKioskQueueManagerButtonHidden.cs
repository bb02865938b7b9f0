namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// Marks a view during which the queue manager button stays hidden.
	/// </summary>
	public interface IKioskQueueManagerButtonHidden
	{
	}
}
