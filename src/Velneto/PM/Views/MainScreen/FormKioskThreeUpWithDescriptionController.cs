/*
 * Drives a kiosk menu screen. EnteringForm must run first: it builds the current menu from a name
 * and stores the more-shopping flag, and every later index lookup reads fields of that menu's
 * items. The view asks for per-item label, graphic, title and description-line keys, and for
 * whether the two-item double layout applies. A button press goes through ProcessLaunch, which
 * either starts a navigation task (showing the container shutter until a task-end "hide-shutter"
 * action hides it) or navigates by name. Start over, timeout and previous become TaskEndMonitor
 * top-level actions or base-class handling.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using MediaKpk = Velneto.RetailPlatform.Media;
using Velneto.PM.CommonForms;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.TaskEndManagement;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.MainScreen
{
	/// <summary>
	/// Summary description for FormKioskThreeUpWithDescriptionController.
	/// </summary>
	[System.CLSCompliant(false)]
	public class FormKioskThreeUpWithDescriptionController : KioskFormController, FormKioskThreeUpWithDescriptionMenuXL.IController
    {
        private LoggingHelper _logger;

        // Inputs
        protected KioskMenu _currentMenu;
        protected bool _moreShoppingMode;

        // Control
        protected bool doubleExists;

        public FormKioskThreeUpWithDescriptionController(Navigator navigator)
			: base(navigator)
		{
			_logger = new LoggingHelper("FormKioskThreeUpWithDescriptonController");
		}

		public virtual void EnteringForm(string menuName,	bool moreShoppingMode)
		{
			// Inputs
			_currentMenu = KioskMenuManager.Mgr.MakeMenu(menuName);
			_moreShoppingMode = moreShoppingMode;
		}	

		public bool MenuButtonPressed(int index)
		{
			KioskMenuItem menuItem = _currentMenu[index];
			// ProcessLaunch returns false on every path, so a view that redraws only on true never
			// redraws after a press.
			return ProcessLaunch(menuItem.LaunchItem);
		}

		public string LabelDatabaseKey(int index)
		{
			string key = _currentMenu[index]["GUI\\TextKey"];
			// A blank label key falls back to the menu's ToString, while the graphic, image, title
			// and description lookups return null instead.
			if (key == null || key.Trim().Length == 0)
				return _currentMenu.ToString();
			return key;
		}

		public string ButtonDatabaseKey(int index)
		{
			string key = _currentMenu[index]["GUI\\GraphicKey"];
			if (key == null || key.Trim().Length == 0)
				return null;
			return key;
		}

		public string ImageDatabaseKey(int index)
		{
			string key = _currentMenu[index]["GUI\\ImageKey"];
			if (key == null || key.Trim().Length == 0)
				return null;
			return key;
		}

		public KioskMenu GetKioskMenu
		{
			get { return _currentMenu; }
			set { _currentMenu = value; }
		}
		public string DescriptionTitleDatabaseKey(int index)
		{
			string key = _currentMenu[index]["GUI\\DescriptionTitle"];
			if (key == null || key.Trim().Length == 0)
				return null;
			return key;
		}

		public string DescriptionDatabaseKey(int index, int linenumber)
		{
			string descrString = "GUI\\Description\\Line" + linenumber.ToString();
			string key = _currentMenu[index][descrString];
			if (key == null || key.Trim().Length == 0)
				return null;
			return key;
		}

		public virtual bool DoubleAppExists()
		{
			// By default, exactly 2 apps means 2 side-by-side
			return (MenuItemCount == 2);
		}

		public int MenuItemCount
		{
			get
			{
				return _currentMenu.Count;
			}
		}

		public bool StartOverClicked()
		{
            // The action name depends on whether EnteringForm was given more-shopping mode.
            if (_moreShoppingMode)
                TaskEndMonitor.TopLevelAction("MoreShoppingStartOver");
            else
			    TaskEndMonitor.TopLevelAction("MainMenuStartOver");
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
				// Returns null when session state has no order message.
				if (!this.State.Contains("current-order-message"))
					return null;
				return this.State["current-order-message"].ToString();
			}
		}
       
		public virtual bool IsMoreShopping()
		{
            // We want to know if there's a current order but is it the right order as defined bu the GUID.
            return !TaskEndMonitor.ShoppingCartEmpty(Guid.Empty);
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
		/// The result is left in doubleExists for the view to read through DoubleExists.
		/// </summary>
		public void DetermineAppButtonLayout (int numApps)
		{
			int j = 0; // counter
			int maxPanels = 1; // maximum number of rows allowed
			doubleExists = false;
			// DoubleAppExists gives the same answer on every pass, so doubleExists ends true only
			// when numApps is 1 or 2 and the menu has exactly two items. Trace with numApps 2:
			// pass 0 raises maxPanels to 2, pass 1 raises it to 3, and the loop stops. With
			// numApps 0 or 3 or more, the loop never runs and doubleExists stays false.
			for (; (maxPanels < 3) && (j < numApps) && (numApps < 3); j++)
			{
				// NOTE: Switch to a 3-up view if there is a double
				// DoubleAppExists returns the actual state, but doesn't
				// change it
				if (DoubleAppExists())
				{
					maxPanels++;
					doubleExists = true;
				}
			}		
		}

		public bool DoubleExists
		{
			get { return doubleExists; }
			set { doubleExists = value; }
		}

        #region Non_Interesting
        protected virtual bool ProcessLaunch(KioskMenuItem menuItem)
        {
            string launchMode = menuItem["LaunchMode"];
            string launchName = menuItem["LaunchName"];
            switch (launchMode)
            {
                case "task":
                    if (launchName != null)
                    {

                        // The shutter is shown only for a KpkNavigator. HandleTaskEndAction hides
                        // it again when the task ends.
                        if (this.Navigator is KpkNavigator)
                        {
                            ((KpkNavigator)this.Navigator).ShowContainerShutter();
                        }

                        // Removing before adding keeps a single subscription when several tasks
                        // are launched from this controller.
                        TaskEndMonitor.Instance.TaskEnded -= new TaskEndedActionHandler(HandleTaskEndAction);
                        TaskEndMonitor.Instance.TaskEnded += new TaskEndedActionHandler(HandleTaskEndAction);

                        ITaskInitializer initializer =null;
                        if(menuItem != null)
                        {
                            initializer = menuItem.Controller as ITaskInitializer;
                        }
                        // The returned task id is passed to the launch listeners along with the
                        // launch name.
                        Guid taskGuid = GUIComponents.UIPUtil.StartNavigationTask(launchName, new SessionTask(initializer));
                        UIPManager.NotifyLaunchListeners(launchName, taskGuid);
                        
                        return false;
                    }
                    break;
                case "navigate":
                    if (launchName != null)
                    {
                        this.Navigate(launchName);
                        return false;
                    }
                    break;
            }
            // Reached for an unknown launch mode, or for "task" or "navigate" with a null launch
            // name.
            _logger.LogErr("Invalid Launch Mode/Name: " + launchMode + "(launchName=" + launchName + "; menuItem=" + menuItem + ")");
            return false;

        }

        public void HandleTaskEndAction(string action, TaskEndOptions teo)
        {
            switch (action)
            {
                // Only "hide-shutter" is handled. Other actions are ignored, and the subscription
                // stays in place.
                case "hide-shutter":

                    if (this.Navigator is KpkNavigator)
                    {
                        ((KpkNavigator)this.Navigator).HideContainerShutter();
                    }
                    break;
            }
        }
        #endregion
   
    }
}
