/*
 * Drives a kiosk main-menu form: it answers the form's queries about which buttons, languages and
 * setup password to show, and turns presses into navigation or top-level task-end actions. Shared
 * session State carries a startup timestamp, written on first form entry and read by the
 * setup-password check, and an order message written by the form. Cart figures come from the task
 * session keyed by an empty Guid and are priced through PricingHelper. Many menu-content members
 * return empty or zero values and are virtual, so derived controllers can supply real items and
 * launch handling.
 */
using System;
using System.Windows.Forms;

using Velneto.PM.AppObjects;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.GUIComponents;
using Velneto.PM.TaskEndManagement;
using Velneto.PM.Common.Session;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ShoppingCart;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.SelroTor
{
    [CLSCompliant(false)]
    public class FormEasyFitMainMenuController : Microsoft.ApplicationBlocks.UIProcess.KioskFormController,
                                                  FormKPKMainMenu.IController
    {
        #region Protected Data Members
        protected LoggingHelper _logger;
        /// <summary>
        /// Menu built by Initialize from the name given to EnteringForm; stays null until the form
        /// has been entered.
        /// </summary>
        protected KioskMenu _currentMenu = null;
        #endregion
        #region Public Methods
        public FormEasyFitMainMenuController(Navigator navigator): base(navigator)
		{
			_logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormEasyFitMainMenuController");
		}

        public virtual void EnteringForm(string menuName, bool moreShoppingMode)
        {
            // The menu is rebuilt on every entry, but the startup timestamp below is written only
            // on the first one, so later entries keep the original time.
            Initialize(menuName);

            if (!(State.Contains("DateTime-system-startup")))
                State["DateTime-system-startup"] = System.DateTime.Now;
        }

        public virtual bool MenuButtonPressed(object tag)
        {
            // The tag must be a KioskMenuItem; any other object makes the cast yield null and the
            // member access then throws.
            KioskMenuItem menuItem = tag as KioskMenuItem;
            return ProcessLaunch(menuItem.LaunchItem);
        }

        public virtual bool ShowKKCButton()
        {
            return TransactionSettings.KKCPayModeActivated;
        }

        public virtual bool ShowLanguageSelectionButton()
        {
            return UserModeSettings.IsEnabled("UM_LANGUAGE_SCREEN_ENABLED");
        }

        public virtual void KKCButtonPressed()
        {
            this.Navigate("checkkioskcard");
        }

        // Databse key functions
        #region FormKPKMainMenu.IController Members

        public virtual int TopMenuItemCount
        {
            get { return (0); }
        }

        public virtual int BottomMenuItemCount
        {
            get { return (0); }
        }


        public virtual string LabelDatabaseKey(int index)
        {
            return("");
        }

        public virtual string ButtonDatabaseKey(int index)
        {
            return(null);
        }

        public virtual string ImageDatabaseKey(int index)
        {
            return (null);
        }

        public virtual object ButtonTag(int index)
        {
            return(null);
        }

        public virtual bool SetupPasswordRequired
        {
            get
            {
                // Without a recorded startup time, the reference point is five minutes ahead, so
                // ts is about -300 seconds and the delay check returns false unless PwdDelay is
                // below that.
                DateTime startDelay = DateTime.Now + new TimeSpan (0,0,5, 0, 0);
                if (State.Contains("DateTime-system-startup"))
                    startDelay = (DateTime)State["DateTime-system-startup"];

                TimeSpan ts = DateTime.Now - startDelay;
                // For example, startup recorded 10 seconds ago with PwdDelay 30 gives 10 < 30, so
                // no password is asked yet; after 30 seconds the enabled setting decides.
                if (ts.TotalSeconds < PasswordSettings.PwdDelay)
                    return (false);

                return PasswordSettings.SetupPasswordEnabled;
            }
        }

        public virtual string SetupPassword
        {
            get { return (PasswordSettings.SetupPassword); }
        }

        public virtual void SetupClicked()
        {
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
        }

        public virtual bool SetupHidden()
        {
            return (MainMenuHelper.Instance.SetupHidden);
        }

        public virtual string SlideShowKey(int index)
        {
            return (null);
        }

        public virtual int SlideShowRate(int index)
        {
            return (0);
        }

        public virtual void LanguageClicked()
        {
            // Load the new language
            if (!Languages.Current.Equals(Languages.Primary))
            {
                Languages.Current = Languages.Primary;
            }
            else
            {
                if (!(Languages.Secondary.Equals("ICE_LANGUAGE_NONE")))
                    Languages.Current = Languages.Secondary;
            }

        }

        public virtual void LanguageSelectionClicked()
        {
            this.Navigate("languageSelection");
        }

        public virtual void StartOverClicked()
        {
            TaskEndMonitor.TopLevelAction("MainMenuStartOver");
        }

        public override void HandlePrevious()
        {
            base.HandlePrevious();
        }

        public virtual string LanguageButtonLabelKey
        {
            get
            {
                string lang = null;
                // The label names the language a press would switch to, mirroring LanguageClicked:
                // secondary while primary is current, primary otherwise.
                if (Languages.Current.Equals(Languages.Primary))
                {
                    lang = Languages.Secondary;
                }
                else
                {
                    lang = Languages.Primary;
                }

                Languages.LanguageDefinition ShowLangButton = new Languages.LanguageDefinition(lang);
                return (ShowLangButton.DatabaseKey);

            }
        }

        public virtual bool LanguageVisible
        {
            get
            {
                // "ICE_LANGUAGE_NONE" marks that no secondary language exists, which hides the
                // button and keeps LanguageClicked from leaving primary.
                return !Languages.Secondary.Equals("ICE_LANGUAGE_NONE");
            }
        }

        public virtual string MenuInstructionsKey
        {
            get
            {
                return ("");

            }
        }

        #endregion

        #region FormChooseYourProductController Members

        public virtual bool PricingEnabled
        {
            get {return PricingHelper.PricingEnabled; }
        }

        public virtual void GetCartData(ref int itemsInCart, ref string orderTotal)
        {
            // Outputs are reset first so that a missing session or cart returns zero items and an
            // empty total.
            itemsInCart = 0;
            orderTotal = "";

            // Get the shopping cart amount from the session
            ISession session = SessionManager.Instance.GetTaskSession(Guid.Empty);
            if (session == null)
                return;

            IShoppingCart cart = session.GetBusinessObject("shopping-cart") as IShoppingCart;
            if (cart == null)
                return;

            PricingHelper pricing = new PricingHelper();
            pricing.ShoppingCart = cart;

            // Calculate the total
            if (PricingEnabled)
                orderTotal = PricingHelper.FormatAmount(pricing.Total);

            // Calculate the cart items
            for (int i = 0; i < pricing.Count; i++)
            {
                PricingLineItem lineItem = pricing[i];
                // Only merchandise lines count, summed by quantity: lines of quantity 2 and 1 plus
                // a line of another type give 3.
                if (lineItem.type == PricingLineItem.LineType.MerchandiseSKU)
                {
                    itemsInCart = itemsInCart + lineItem.quantity;
                }
            }
        }

        public virtual string CurrentOrderMessage
        {
            // Write-only; the value goes into shared State where other code reads it.
            set { State["current-order-message"] = value; }
        }

        public virtual bool IsMoreShopping()
        {
            // Counts as more shopping whenever the cart of the empty-Guid session holds anything.
            return (!TaskEndMonitor.ShoppingCartEmpty(Guid.Empty));
        }

        public override void HandleTimeout()
        {
            Velneto.PM.TaskEndManagement.TaskEndMonitor.TopLevelAction("TopLevelTimeout");
        }

        public override bool HandleStartOver()
        {
            Velneto.PM.TaskEndManagement.TaskEndMonitor.TopLevelAction("TopLevelTimeoutCancelOrder");
            // Returning true reports the start-over as handled after the cancel-order action is
            // raised.
            return (true);
        }
        #endregion

        #endregion

        #region Protected Methods
        protected virtual void Initialize(string menuName)
        {
            _currentMenu = KioskMenuManager.Mgr.MakeMenu(menuName);
        }

        protected virtual bool ProcessLaunch(KioskMenuItem menuItem)
        {
            return (false);
        }

        #endregion

        #region Task End Handling

        public void HandleTaskEndAction(string action, TaskEndOptions teo)
        {
            switch (action)
            {
                case "hide-shutter":
                    // Only "hide-shutter" is acted on, and only when the navigator is a
                    // KpkNavigator; any other action or navigator is ignored.
                    if (Navigator is KpkNavigator)
                    {
                        KpkNavigator nav = (KpkNavigator)Navigator;
                        nav.HideContainerShutter();
                    }
                    break;

            }
        }

        #endregion Task End Handling

        #region Task Methods

        /*
		 * Start a new session task
		 */
		public void StartTask(string taskName)
		{
			_logger.LogEvent(Velneto.RetailPlatform.Logging.EventSeverity.Informational, Velneto.RetailPlatform.Logging.EventCategory.ControlFlow, "FormEasyFitMainMenuController:StartTask() called");
			ITaskInitializer initializer = null;
			// The initializer passed to SessionTask is null; the returned session id is needed
			// before the launch listeners below can be notified.
			Guid sessionID = UIPUtil.StartNavigationTask(taskName, new SessionTask(initializer));
			string logMessage = "FormEasyFitMainMenuController:StartTask() called" + " - taskName: " + taskName;
			_logger.LogEvent(Velneto.RetailPlatform.Logging.EventSeverity.Informational, Velneto.RetailPlatform.Logging.EventCategory.ControlFlow, logMessage);

			UIPManager.NotifyLaunchListeners(taskName, sessionID);
		}

		#endregion  Task Methods
    }
}
