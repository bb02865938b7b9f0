using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.TaskEndManagement;
using Velneto.PM.GUIComponents;
using Velneto.PM.Common.Session;

namespace Velneto.PM.Views.MainScreen
{
	/// <summary>
	/// Base controller class for FormKioskMenu
	/// </summary>
	[System.CLSCompliant(false)]
	public class FormKioskMenuController : Microsoft.ApplicationBlocks.UIProcess.KioskFormController, FormKioskMenu.IController
	{
		protected LoggingHelper _logger;
		protected KioskMenu _currentMenu;
		protected bool _moreShoppingMode;

		public FormKioskMenuController(Navigator navigator) : base(navigator)
		{
			_logger = new LoggingHelper("FormKioskMenuController");
		}

		public virtual void EnteringForm(string menuName, bool moreShoppingMode)
		{
			_currentMenu = KioskMenuManager.Mgr.MakeMenu(menuName);
			_moreShoppingMode = moreShoppingMode;
		}

		/// <summary>
		/// Button handler that launches the item of the pressed menu button
		/// </summary>
		public virtual bool MenuButtonPressed(int index)
		{
			KioskMenuItem mi = _currentMenu[index];
			return ProcessLaunch(mi.LaunchItem);
		}

		public virtual string LabelDatabaseKey(int index)
		{
			string key =  _currentMenu[index]["GUI\\TextKey"];
			
			if (key == null || key.Trim().Length == 0)
			{
				return _currentMenu.ToString();
			}
			else
			{
				return key;
			}
		}

		public virtual string ButtonDatabaseKey(int index)
		{
			string key =  _currentMenu[index]["GUI\\GraphicKey"];
			
			if (key == null || key.Trim().Length == 0)
			{
				return null;
			}
			else
			{
				return key;
			}
		}

		public virtual int MenuItemCount
		{
			get
			{
				return _currentMenu.Count;
			}
		}
		public virtual bool StartOverClicked()
		{
			if (_moreShoppingMode)
			{
				TaskEndMonitor.TopLevelAction("MoreShoppingStartOver");	
			}
			else
			{
				TaskEndMonitor.TopLevelAction("MainMenuStartOver");
			}
			return false;

		}


		public virtual bool PreviousClicked()
		{
			HandlePrevious();
			return false;
		}


		public virtual string MenuInstructionsKey
		{
			get
			{
				return _currentMenu["MenuInstructionsKey"];
			}
		}

		public virtual string CurrentOrderMessage
		{
			get
			{
				if (State.Contains("current-order-message") == false)
                {
                   return null;
                }
				else
				{ 
					return State["current-order-message"].ToString();
				}
			}
		}

		public virtual bool IsMoreShopping()
		{
			return (TaskEndMonitor.ShoppingCartEmpty(Guid.Empty) == false);
		}


		public override void HandleTimeout()
		{
			TaskEndMonitor.TopLevelAction("TopLevelTimeout");	
		}

		public override bool HandleStartOver()
		{
			TaskEndMonitor.TopLevelAction("TopLevelTimeoutCancelOrder");
			return true;	
		}

		/// <summary>
		/// Reads the arguemnts for the launch of a menu item and starts the task or navigates
		/// </summary>
		/// <param name="menuItem">The menu item to use to retrieve the LaunchMode and LaunchName parameters</param>
		/// <returns>Always false; an invalid launch mode or name is logged</returns>
		protected virtual bool ProcessLaunch(KioskMenuItem menuItem)
		{
			string launchMode = menuItem["LaunchMode"];
			string launchName = menuItem["LaunchName"];

			switch (launchMode)
			{
				case "task":	// Launch this task
					if (launchName != null)
					{
						if (Navigator as KpkNavigator != null)
						{
							((KpkNavigator)Navigator).ShowContainerShutter();
						}

						//Code used to register the event. Only required to be registered once.
						//Register the task-ended event. (Used to hide the shutter.)
						TaskEndMonitor.Instance.TaskEnded -= HandleTaskEndAction;
						TaskEndMonitor.Instance.TaskEnded += HandleTaskEndAction;

						ITaskInitializer init = null;
						if (menuItem != null)
						{
							init = menuItem.Controller as ITaskInitializer;
						}

						Guid newTaskId = UIPUtil.StartNavigationTask(launchName, new Velneto.PM.Common.Session.SessionTask(init));

						UIPManager.NotifyLaunchListeners(launchName, newTaskId);
						return false;
					}
					break;

				case "navigate":
					if (launchName != null)
					{
						Navigate(launchName);
						return false;
					}
					break;
			}

			_logger.LogErr("Invalid Launch Mode/Name: " + launchMode + "(launchName=" + launchName + "; menuItem=" + menuItem.ToString() + ")");
			return false;
		}

		/// <summary>
		/// Callback function for TaskEndAction.
		/// </summary>
		/// <param name="action">The action (e.g. 'hide-shutter')</param>
		/// <param name="teo">Specifics about how to end the task</param>
		public void HandleTaskEndAction(string action, TaskEndOptions teo)
		{
			switch(action)
			{
				case "hide-shutter":
					if (Navigator is KpkNavigator)
					{
						((KpkNavigator)Navigator).HideContainerShutter();
					}
					break;
			}
		}
	}
}
