/*
 * Backs a kiosk menu screen: EnteringForm builds the menu by name through the menu manager, and
 * the screen then reads each item's text, graphic and image keys and the item count by index from
 * that menu. A button press turns the item's LaunchMode and LaunchName into either a new
 * navigation task, started with the item's controller as task initializer, or a plain navigation.
 * Launching a task shows the container shutter on a KpkNavigator and subscribes to task-end
 * events, so a later "hide-shutter" action can hide it again. Start-over, previous and timeout
 * actions go to the task-end monitor, and the start-over action depends on the shopping mode saved
 * on entry.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using MIKE = Velneto.PM.MIKEObjects;
using KMM = global::Velneto.PM.KioskMenuManagement;
using GUI = global::Velneto.PM.GUIComponents;
using SES = global::Velneto.PM.Common.Session;
using TEM = global::Velneto.PM.TaskEndManagement;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.MainScreen
{
	[CLSCompliant(false)]
    public class FormKioskFourUpMenuController: KioskFormController, FormKioskFourUpMenu.IController
	{
        private LoggingHelper _logger;
        /// <summary>
        /// Set only by EnteringForm, and every index-based member and MenuInstructionsKey
        /// dereference it, so EnteringForm must run before any of them.
        /// </summary>
        protected KMM.KioskMenu _currentMenu;
        protected bool _moreShoppingMode = false;
		public FormKioskFourUpMenuController(Navigator navigator) : base(navigator)
		{
            _logger = new LoggingHelper("FormKioskFourUpMenuController");
		}

        public virtual void EnteringForm(string menuName, bool moreShoppingMode)
        {
            this._currentMenu = KMM.KioskMenuManager.Mgr.MakeMenu(menuName);
            this._moreShoppingMode = moreShoppingMode;
        }
        public bool MenuButtonPressed(int index)
        {
            // The result is whatever ProcessLaunch returns, and the base ProcessLaunch returns
            // false on every path.
            KMM.KioskMenuItem mi = this._currentMenu[index];
            return ProcessLaunch(mi.LaunchItem);
        }
        public String LabelDatabaseKey(int index)
        {
            String dbkey = this._currentMenu[index]["GUI\\TextKey"];
            // A null, empty or whitespace-only text key falls back to the string form of the whole
            // menu, not of the item.
            if (dbkey == null || dbkey.Trim().Length == 0)
                return ""+this._currentMenu;
            return dbkey;
        }
        public String ButtonDatabaseKey(int index)
        {
            String dbkey = this._currentMenu[index]["GUI\\GraphicKey"];
            // Unlike the label key, a missing or blank graphic key yields null rather than a
            // fallback.
            if (dbkey == null || dbkey.Trim().Length == 0)
                return null;
            return dbkey;
        }
        public String ImageDatabaseKey(int index)
        {
            String dbkey = this._currentMenu[index]["GUI\\ImageKey"];
            if (dbkey == null || dbkey.Trim().Length == 0)
                return null;
            return dbkey;
        }
        public int MenuItemCount
        {
            get
            {
                return this._currentMenu.Count;
            }
        }
        public bool StartOverClicked()
        {
            // In more-shopping mode the start over is reported as MoreShoppingStartOver, otherwise
            // as MainMenuStartOver, and the method returns false either way.
            if (this._moreShoppingMode)
            {
                TEM.TaskEndMonitor.TopLevelAction("MoreShoppingStartOver");
            }
            else
            {
                TEM.TaskEndMonitor.TopLevelAction("MainMenuStartOver");
            }
            return false;
        }
        public bool PreviousClicked()
        {
            HandlePrevious();
            return false;
        }
        public String MenuInstructionsKey
        {
            get
            {
                return this._currentMenu["MenuInstructionsKey"];
            }
        }
        public String CurrentOrderMessage
        {
            get
            {
                // A missing key gives null, and otherwise the stored object's ToString is
                // returned.
                if (!State.Contains("current-order-message"))
                    return null;
                return State["current-order-message"].ToString();
            }
        }
        public virtual bool IsMoreShopping()
        {
            // The cart is checked under Guid.Empty, and a non-empty cart counts as more shopping.
            return (!TEM.TaskEndMonitor.ShoppingCartEmpty(System.Guid.Empty));
        }
        public override void HandleTimeout()
        {
            TEM.TaskEndMonitor.TopLevelAction("TopLevelTimeout");
        }
        public override bool HandleStartOver()
        {
            TEM.TaskEndMonitor.TopLevelAction("TopLevelTimeoutCancelOrder");
            // Unlike the other handlers in this class, this one returns true.
            return true;
        }
        #region Private Navigation Functions

        protected virtual bool ProcessLaunch(KMM.KioskMenuItem menuItem)
        {
            string launchMode = menuItem["LaunchMode"];
            string launchName = menuItem["LaunchName"];
            // Only "task" and "navigate" with a non-null LaunchName return early, and any other
            // mode or a null name breaks out to the error log; for example, LaunchMode "task" with
            // no LaunchName is logged as invalid.
            switch (launchMode)
            {
                case "task":
                    if (launchName != null)
                    {
                        // The shutter is shown only on a KpkNavigator, and HandleTaskEndAction
                        // hides it again when the "hide-shutter" action arrives.
                        if (Navigator is global::Velneto.PM.GUIComponents.KpkNavigator)
                        {
                            ((global::Velneto.PM.GUIComponents.KpkNavigator)Navigator).ShowContainerShutter();
                        }
                        
                        // Removing before adding keeps this controller's handler registered once
                        // however many tasks are launched, because delegates with the same target
                        // and method compare equal.
                        global::Velneto.PM.TaskEndManagement.TaskEndMonitor.Instance.TaskEnded -= new TEM.TaskEndedActionHandler(HandleTaskEndAction);
                        global::Velneto.PM.TaskEndManagement.TaskEndMonitor.Instance.TaskEnded += new TEM.TaskEndedActionHandler(HandleTaskEndAction);
                        SES.ITaskInitializer taskInitializer = null;
                        if (menuItem != null)
                        {
                            // A controller that is not an ITaskInitializer passes a null
                            // initializer to the session task.
                            taskInitializer = menuItem.Controller as SES.ITaskInitializer;
                        }
                        Guid taskId = GUI.UIPUtil.StartNavigationTask(launchName,
                                                                      new SES.SessionTask(taskInitializer));
                        // Listeners get the launch name together with the id of the task that was
                        // just started.
                        UIPManager.NotifyLaunchListeners(launchName, taskId);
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
            this._logger.LogErr("Invalid Launch Mode/Name: " + launchMode + "(launchName=" + launchName + "; menuItem=" + menuItem + ")");
            return false;
        }
        public void HandleTaskEndAction(string action, TaskEndOptions teo)
        {
            // Only "hide-shutter" has an effect, and every other action is ignored.
            switch (action)
            {
                case "hide-shutter":
                    if (Navigator is global::Velneto.PM.GUIComponents.KpkNavigator)
                    {
                        ((global::Velneto.PM.GUIComponents.KpkNavigator)Navigator).HideContainerShutter();
                    }
                    break;
                default:
                    break;
            }

         }
		#endregion
	}
}
