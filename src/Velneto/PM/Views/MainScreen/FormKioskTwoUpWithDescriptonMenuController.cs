/*
 * Backs a two-up menu screen that shows a description for each item. EnteringForm builds
 * _currentMenu from a menu name through the menu manager. The view then asks for the item count
 * and, by index, for each item's keys, each read from a "GUI\\..." entry of that item. A button
 * press takes the item's launch entry and either starts a navigation task or navigates by name,
 * depending on its LaunchMode. Start-over, timeout and previous actions go to TaskEndMonitor or
 * the base class. EnteringForm must run before any index-based call, since they all read
 * _currentMenu.
 */
using System;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.TaskEndManagement;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.MainScreen
{
	/// <summary>
	/// A simple menu
	/// </summary>
    [global::System.CLSCompliant(false)]
    public class FormKioskTwoUpWithDescriptonMenuController : KioskFormController, FormKioskTwoUpWithDescriptonMenu.IController
    {
        #region Fields

        private LoggingHelper _logger;

        /// <summary>
        /// Set by EnteringForm and read by every index-based accessor, MenuInstructionsKey and
        /// MenuItemCount, so it stays null until that call.
        /// </summary>
        protected KioskMenu _currentMenu;
        /// <summary>
        /// Chooses which top-level action StartOverClicked reports: "MoreShoppingStartOver" when
        /// true, "MainMenuStartOver" otherwise.
        /// </summary>
        protected bool _moreShoppingMode;

        #endregion

        #region Constructor(s)
		///<summary>
		/// Defines and sets up the menu controller requirements.
		/// </summary>
		public FormKioskTwoUpWithDescriptonMenuController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormKioskTwoUpWithDescriptonMenuController");
        }

		#endregion

        #region IController Implementation

        public virtual void EnteringForm(string menuName, bool moreShoppingMode)
        {
            _currentMenu = KioskMenuManager.Mgr.MakeMenu(menuName);
            _moreShoppingMode = moreShoppingMode;
        }
                
		public bool MenuButtonPressed(int index)
		{
            // Passes the item's LaunchItem rather than the item itself, so LaunchMode, LaunchName
            // and Controller are read from the launch entry.
            KioskMenuItem menuItem = _currentMenu[index];
            return ProcessLaunch(menuItem.LaunchItem);
		}

		public string LabelDatabaseKey(int index) 
		{
            string value = _currentMenu[index]["GUI\\TextKey"];
            // A missing or whitespace-only text key falls back to the menu's own string form. The
            // graphic, image and description accessors return null in the same case.
            if (value == null || value.Trim().Length == 0)
            {
                return _currentMenu.ToString();
            }

            return value;
		}

		public string ButtonDatabaseKey(int index)
		{
		    string value = _currentMenu[index]["GUI\\GraphicKey"];
            if (value == null || value.Trim().Length == 0)
            {
                return null;
            }

		    return value;
		}

        public string ImageDatabaseKey(int index)
        {
            string value = _currentMenu[index]["GUI\\ImageKey"];
            if (value == null || value.Trim().Length == 0)
            {
                return null;
            }

            return value;
        }

        public string DescriptionTitleDatabaseKey(int index)
        {
            string value = _currentMenu[index]["GUI\\DescriptionTitle"];
            if (value == null || value.Trim().Length == 0)
            {
                return null;
            }

            return value;
        }

        public string DescriptionDatabaseKey(int index, int linenumber)
        {
            // Description lines are addressed by number: linenumber 2 reads
            // "GUI\\Description\\Line2". A missing or blank line yields null, so the caller can
            // tell where the lines end.
            string LineKey = "GUI\\Description\\Line" + linenumber.ToString();
            string value = _currentMenu[index][LineKey];

            if (value == null || value.Trim().Length == 0)
            {
                return null;
            }

            return value;
        }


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
            // Returns false after reporting the action in either mode.
            return false;
        }

        public bool PreviousClicked()
        {
            HandlePrevious();
            return false;
        }

        public string MenuInstructionsKey
        {
            get { return _currentMenu["MenuInstructionsKey"]; }
        }

        public string CurrentOrderMessage
        {
            get
            {
                if (!State.Contains("current-order-message"))
                {
                    return null;
                }

                return State["current-order-message"].ToString();
            }
        }

        #endregion

        #region IKioskFormController implementation

        public virtual bool IsMoreShopping()
        {
            // Passes Guid.Empty to the cart check. More shopping means the cart is not empty.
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
        #endregion

        #region Private members

        /// <summary>
        /// Returns false on every path, including the error path. The outcome shows only as a
        /// started task, a navigation or a logged error.
        /// </summary>
        protected virtual bool ProcessLaunch(KioskMenuItem menuItem)
        {
            string launchMode = menuItem["LaunchMode"];
            string launchName = menuItem["LaunchName"];
            // Acts only for "task" or "navigate" with a non-null LaunchName. Any other mode, a
            // null mode or a null name falls through to the error log below.
            switch(launchMode)
            {
                case "task":
                {
                    if (launchName != null)
                    {
                        // show the shutter
                        if (Navigator is KpkNavigator)
                            ((KpkNavigator)Navigator).ShowContainerShutter();

                        // add a taskend handler for hiding the shutter
                        TaskEndMonitor.Instance.TaskEnded -= new TaskEndedActionHandler(HandleTaskEndAction);
                        // Removing the handler before adding it keeps a single subscription when
                        // several items are launched in turn, so "hide-shutter" is handled once
                        // per task end.
                        TaskEndMonitor.Instance.TaskEnded += new TaskEndedActionHandler(HandleTaskEndAction);

                        // start the task
                        ITaskInitializer ti = null;

                        // The session task gets the item's Controller only when it implements
                        // ITaskInitializer, and null otherwise.
                        if (menuItem != null)
                            ti = menuItem.Controller as ITaskInitializer;

                        // The token returned for the started task is passed with the task name to
                        // the launch listeners.
                        Guid token = UIPUtil.StartNavigationTask(
                            launchName, new SessionTask(ti));
                        UIPManager.NotifyLaunchListeners(launchName, token);
                        return false;
                    }
                    break;
                }
                case "navigate":
                {
                    if (launchName != null)    
                    {
                        Navigate(launchName);
                        return false;
                    }
                    break;
                }
            }
            
            _logger.LogErr("Invalid Launch Mode/Name: " + launchMode 
                + "(launchName=" + launchName + "; menuItem=" + menuItem + ")");
            return false;
        }

        /// <summary>
        /// Handles only "hide-shutter", and hides the shutter only when the navigator is a
        /// KpkNavigator. Other actions are ignored.
        /// </summary>
        public void HandleTaskEndAction(string action, TaskEndOptions teo)
        {
            switch(action)
            {
                case "hide-shutter":
                {
                    // hide shutter if we have a shutter
                    if (Navigator is KpkNavigator)
                        ((KpkNavigator)Navigator).HideContainerShutter();                                   
                    break;
                } 
            }
        }
        #endregion
    }
}
