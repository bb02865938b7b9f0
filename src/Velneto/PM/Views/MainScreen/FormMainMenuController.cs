/*
 * Controller for the kiosk main menu, registered with UIPManager as a listener for task launches
 * and shutdowns. A launch hides this task's view container, and the end of any other task shows it
 * again, routing to "timeout" on a timeout end and leaving it hidden after a side task. Start-over
 * goes to "change-language" from the top level, otherwise it rebuilds the root menu.
 */
using System;
using System.Collections;
using Velneto.RetailPlatform.DestinationSupport;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.KioskMenuManagement;

namespace Velneto.PM.Views.MainScreen
{
	/// <summary>
	/// The purpose of this class is to act as to control the Starting and Ending of the MainMenu
	/// And to act as a portal to launch tasks
	/// </summary>
	[System.CLSCompliant(false)]
	public class FormMainMenuController : FormKioskMenuController, 
		IShutdownUIPListener, ILaunchUIPListener
	{
		#region Protected Members...

		/// <summary>
		/// An empty stack is treated as being at the top-level menu.
		/// </summary>
		private Stack _menuStack = new Stack();

		#endregion

		#region Public Members...

		public FormMainMenuController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) : base(navigator)
		{
			UIPManager.RegisterShutdownListener (this);

			UIPManager.RegisterLaunchListener(this);

		}

		public void EndThisTask()
		{
			EndTask (TaskEndOptions.EndApplication);
		}

		public void ChangeLanguageButtonClick()
		{
			StartOverClicked();
		}



		public override bool StartOverClicked()
		{
			if (_menuStack.Count == 0)
			{
				this.Navigate("change-language");
				return true;
			}
			
			_menuStack.Clear();
			// KeepCache is reset in finally, so a failing MakeMenu cannot leave it set.
			DestinationMgr.Mgr.KeepCache = true;
			try
			{
				_currentMenu = KioskMenuManager.Mgr.MakeMenu(KioskMenuManager.Mgr.RootMenu);
			}
			finally
			{
				DestinationMgr.Mgr.KeepCache = false;
			}
			return true;
		}


		public override void HandleTimeout()
		{
			this.Navigate("timeout");	
		}

		#endregion

		#region IShutdownUIPListener Members

		public void Shutdown(System.Guid taskId, TaskEndOptions endOptions)
		{
			// Its own task's end needs no handling here.
			if (taskId == State.TaskId) return;

  			if ( endOptions.NavigationGraphName.Equals ("Setup") )
			{
				KioskMenuManager.Mgr.ClearAvailabilityCache( KioskMenuManager.Mgr.RootMenu );
			}


			if (endOptions == TaskEndOptions.EndTimeout)
			{
				this.Navigator.ViewManager.SetContainerVisible (State.TaskId, true);
				this.Navigate("timeout");
				return;
			}

			// The container stays hidden after a side task ends.
			if (endOptions == TaskEndOptions.EndSideTask)
			{
				return;
			}

			Navigator.ViewManager.SetContainerVisible (State.TaskId, true);
		}

		#endregion

		#region ILaunchUIPListener Members

		public void UIPLaunched(string name, Guid taskId)
		{
			Navigator.ViewManager.SetContainerVisible(State.TaskId,false);
		}

		#endregion
	}
}
