/*
 * Contract for a listener told the name and task Guid of each launch.
 */
using System;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	public interface ILaunchUIPListener
	{
		void UIPLaunched(string name, Guid taskId);
	}
}
