using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;

namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// Starts the kiosk's tasks and tells the launch listeners (session, menus) which one started.
	/// </summary>
	public class UIPUtil
	{
		private UIPUtil()
		{
		}

		public static Guid StartNavigationTask(string navigationGraphName)
		{
			return StartNavigationTask(navigationGraphName, null);
		}

		public static Guid StartNavigationTask(string navigationGraphName, SessionTask task)
		{
			Guid taskId = UIPManager.StartNavigationTask(navigationGraphName, task);
			UIPManager.NotifyLaunchListeners(navigationGraphName, taskId);
			return taskId;
		}
	}
}
