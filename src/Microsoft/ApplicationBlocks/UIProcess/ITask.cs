/*
 * Contract for getting the current task Guid and creating a task from one.
 */
using System;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	public interface ITask
	{ 
		Guid Get();
		void Create(Guid taskId);
	}
}
