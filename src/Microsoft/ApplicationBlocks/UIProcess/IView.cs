/*
 * Contract for a view: it exposes its controller, name, task Guid and navigator, and it can be
 * enabled and initialized with task arguments and view settings.
 */
using System;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	public interface IView
	{
		ControllerBase Controller
		{
			get;
		}  
		string ViewName
		{
			get;
		}
		Guid TaskId
		{
			get;
		}
		Navigator Navigator
		{
			get;
		}
		void Enable(bool enabled);
		void Initialize(TaskArgumentsHolder args, ViewSettings settings);
	}
}
