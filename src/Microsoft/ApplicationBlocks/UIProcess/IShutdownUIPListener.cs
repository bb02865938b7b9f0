/*
 * Contract for a listener told when a task ends, with its end options.
 */
using System;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	public interface IShutdownUIPListener
	{
		void Shutdown(Guid taskId, TaskEndOptions endOptions);
	}
}
