namespace Velneto.PM.Views.MainScreen
{
	using System;
	using Microsoft.ApplicationBlocks.UIProcess;
	using Velneto.PM.AppObjects;
	using Velneto.RetailPlatform.Logging;
	using Velneto.PM.Common.Session;
	using Velneto.PM.KioskMenuManagement;
	using Velneto.PM.GUIComponents;

	using Velneto.PM.TaskEndManagement;
	using Velneto.PM.Common;
	using Velneto.RetailPlatform.Config;


	[CLSCompliant(false)]
	public class FormKioskFourUpNewMenuController : KioskFormController, FormKioskFourUpNewMenu.IController
	{
		private LoggingHelper _logger;
		protected KioskMenu _currentMenu;
		protected bool _moreShoppingMode = false;
		protected bool doubleExists = false;
		protected bool singleExists = false;

		/// <summary>
		/// The constructor.
		/// </summary>
		/// <param name="navigator">The navigator object</param>
		public FormKioskFourUpNewMenuController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) : base(navigator)
		{
			_logger = new LoggingHelper ("FormKioskFourUpNewMenuController");
	
		}//ctor
		#region IController Members
		public virtual void EnteringForm(string menuName, bool moreShoppingMode)
		{
			_currentMenu = KioskMenuManager.Mgr.MakeMenu(menuName);
			_moreShoppingMode = moreShoppingMode;
		}
		/// <summary>
		/// Respond to a button pressed, either selecting a menu, or launching an app.
		/// </summary>
		/// <param name="index">The index.</param>
		public bool MenuButtonPressed(int index)
		{
	
			KioskMenuItem menuItem = _currentMenu[index];

			return ProcessLaunch(menuItem.LaunchItem);
		}

		public string LabelDatabaseKey(int index)
		{
			string key = _currentMenu[index]["GUI\\TextKey"];
			if (key == null || key.Trim().Length == 0)
			{
				return _currentMenu.ToString();
			}
			else
			{
				return key;
			}
		}

		public string ButtonDatabaseKey(int index)
		{
			string key = _currentMenu[index]["GUI\\GraphicKey"];
			if (key == null || key.Trim().Length == 0)
			{
				return null;
			}
			else
			{
				return key;
			}
		}
		public string ImageDatabaseKey(int index)
		{
			string key = _currentMenu[index]["GUI\\ImageKey"];
			if (key == null || key.Trim().Length == 0)
			{
				return null;
			}
			else
			{
				return key;
			}
		}
		public string MTextDatabaseKey(int index)
		{
			string key = _currentMenu[index]["GUI\\MarketingText"];
			if (key == null || key.Trim().Length == 0)
			{
				return null;
			}
			else
			{
				return key;
			}
		}

		public virtual bool DoubleQuadAppExists(int index)
		{
			bool exists = false;
			string key = _currentMenu[index]["GUI\\MarketingText"];
			if (key != null && key.Trim().Length !=  0)
			{
				exists = true;
			}
			return exists;
		}
		
	
		public string AnimationDatabaseKey(int index)
		{
			string key = _currentMenu[index]["GUI\\SlideShowKey"];
			if (key == null || key.Trim().Length == 0)
			{
				return null;
			}
			else
			{
				return key;
			}
		}

		public string MTextDetailDatabaseKey(int index)
		{
			string key = _currentMenu[index]["GUI\\MarketingTextDetail"];

			if (key == null || key.Trim().Length == 0)
			{
				return null;
			}
			else
			{
				return key;
			}
		}
		public virtual int SlideShowRate(int index)
		{
			string rate = _currentMenu[index]["GUI\\SlideShowRate"];
			if (rate == null || rate.Trim().Length == 0)
				return 0;
			return int.Parse(rate);
		}

		/// <summary>
		/// Number of items in the menu.
		/// </summary>
		public int MenuItemCount
		{
			get { return _currentMenu.Count; }
		}

		public bool StartOverClicked()
		{
			if (_moreShoppingMode)
			{
				TaskEndMonitor.TopLevelAction("MoreShoppingStartOver");
			}
			else
			{
				TaskEndMonitor.TopLevelAction("MainMenuStartOver");
			}

			// Don't expect the startover call to return.
			return false;
		}

		public bool PreviousClicked()
		{
			HandlePrevious();
			return false;
		}

		public string MenuInstructionsKey
		{
			get
			{
				return _currentMenu["MenuInstructionsKey"];
			}
		}
		public string CurrentOrderMessage
		{
			get
			{
				if (!this.State.Contains("current-order-message"))
					return null;
				return this.State["current-order-message"].ToString();
			}
		}

		#endregion
		public virtual bool IsMoreShopping()
		{
			// Look to our order to see whether there are any items in it.
			return !TaskEndMonitor.ShoppingCartEmpty(Guid.Empty);
		}//IsMoreShopping

		public override void HandleTimeout()
		{
			TaskEndMonitor.TopLevelAction("TopLevelTimeout");

		}//HandleTimeout
		/// <summary>
		/// Handles the start over action.
		/// </summary>
		public override bool HandleStartOver()
		{
			TaskEndMonitor.TopLevelAction("TopLevelTimeoutCancelOrder");
			return true;
		}//HandleStartOver
		public void DetermineAppButtonLayout(int numApps)
		{
			// determine how to display the existing apps
			int app = 0;
			int appsLeft = numApps;
			DoubleExists = false;
			SingleExists = false;
			
			if (numApps > 2) //build out single quad apps
			{
				SingleExists = true;
			}
			
			while (appsLeft < 4 && app < numApps)
			{
				if (DoubleQuadAppExists(app))
				{

					appsLeft = appsLeft + 1;
					DoubleExists = true;
				}
				else
				{
					app = numApps;
					SingleExists = true;
				}
				app = app + 1;
			}
		}
		public bool DoubleExists
		{
			get{return doubleExists;}
			set { doubleExists = value;}
		}
		public bool SingleExists
		{
			get{return singleExists;}
			set { singleExists = value;}
		}
		#region Private Methods
		
		/// <summary>
		/// Launch the menu item either as a new task or as a navigation.
		/// </summary>
		/// <param name="menuItem"></param>
		protected virtual bool ProcessLaunch(KioskMenuItem menuItem)
		{
			string launchMode = menuItem["LaunchMode"];
			string launchName = menuItem["LaunchName"];

			switch (launchMode)
			{
				case "task":
					if (launchName != null)
					{

						if (this.Navigator is BralarenNavigator)
						{
							((BralarenNavigator)this.Navigator).ShowContainerShutter();
						}

						//
						//---
						//Dear reader,
						//TaskEndMonitor.Instance is a singleton.  Because of Microsoft's UIProcess design, the controllers are only activated when
						//they are entering a new form (thus, they are singleton).  A controller evidently does NOT "wake itself" based off GUI events.
						//NavDispatch.PostAction is used to send off a message to the controller of the new task.  However, it also brings focus to the
						//newly-active controller (assuming it is a task the controller processes).  
						//These observations are based off testing and an understanding of NavDispatch/UIPManager.
						//---
						
						//---
						//We must perform the following steps:
						//1]  Remove the Task_OnEnded event handler, if it exists.
						//2]  Then add it.
						//---
						TaskEndMonitor.Instance.TaskEnded -= new TaskEndedActionHandler(this.HandleTaskEndAction);
						TaskEndMonitor.Instance.TaskEnded += new TaskEndedActionHandler(this.HandleTaskEndAction);
						ITaskInitializer taskInitializer = null;
						if (menuItem != null)
						{
							taskInitializer = menuItem.Controller as ITaskInitializer;
						}
						Guid taskID = UIPUtil.StartNavigationTask(launchName, new SessionTask (taskInitializer));
						UIPManager.NotifyLaunchListeners(launchName, taskID);
						return false;
					} //if

					break;

				case "navigate":
					if (launchName != null)
					{
						this.Navigate(launchName);
						return false;
					} //if

					break;
			}//switch


			_logger.LogErr("Invalid Launch Mode/Name: " + launchMode + "(launchName=" + launchName + "; menuItem=" + menuItem.ToString() + ")");
			return false;

		}//ProcessLaunch
		/// <summary>
		/// Handle an action coming from a task previously launched.  Only one action should be supported: hide the shutter.
		/// </summary>
		/// <param name="action"></param>
		/// <param name="teo"></param>
		public void HandleTaskEndAction(string action, TaskEndOptions teo)
		{
			//
			//---
			//Hide the container shutter, which tells the user that we are forcefully transitioning between apps.
			//The standard transition kept the shutter open, and GC cleanup inhibited the old task and its navigator
			//from causing trouble.
			//---
			switch (action)
			{
				case "hide-shutter":
					if (this.Navigator is BralarenNavigator)
					{
						((BralarenNavigator)this.Navigator).HideContainerShutter();
					}
					break;
			}//switch
		}//HandleTaskEndAction
		#endregion
	}
}
