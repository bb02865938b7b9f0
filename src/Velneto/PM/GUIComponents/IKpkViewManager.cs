using System;

namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// The kiosk's view manager: gives the form container of a task.
	/// </summary>
	public interface IKpkViewManager
	{
		IKpkFormContainer GetFormContainer(Guid taskId);
	}
}
