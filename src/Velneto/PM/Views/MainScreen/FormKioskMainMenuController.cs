/*
 * Controls a kiosk main-menu screen. On entry it builds the named menu, splits its items into top
 * and bottom lists, and serves per-index GUI settings for each button. Each button, language,
 * setup, start-over, previous, timeout and cancel action becomes a navigation, a task launch or a
 * task-end action. EnteringForm must run first, because every index accessor and menu property
 * reads lists and a menu that Initialize fills. A startup time kept in the shared State dictionary
 * controls when the setup password is needed. Most handlers first kill any process named
 * "timed_out".
 */
using System;
using System.Collections;
using System.Diagnostics;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Config;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.PM.DeviceControllers;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.GUIComponents;
using Velneto.PM.TaskEndManagement;
using Velneto.PM.EnablerManagement;
using Velneto.PM.CMSSupport;

using KodakState=Microsoft.ApplicationBlocks.UIProcess.VelnetoPMState;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// The view passes buttons by index into _allMenus, so every per-index accessor below reads the
    /// ordering that Initialize sets.
    /// </summary>
    [System.CLSCompliant(false)]
    public class FormKioskMainMenuController 
        : AppLaunchingController,FormKioskMainMenu.IController
    {
        protected LoggingHelper             _logger;
        protected KioskMenu                 _currentMenu;
        /// <summary>
        /// Set on each EnteringForm. When true, the KKC and language-selection buttons are hidden,
        /// and start-over and previous go to the more-shopping task-end actions.
        /// </summary>
        protected bool                      _moreShoppingMode;
        /// <summary>
        /// Filled by Initialize. Items whose GUI\MenuPosition is "top" go here and all others go to
        /// _bottomMenus; _allMenus is top items followed by bottom items.
        /// </summary>
        protected ArrayList                 _topMenus;
        protected ArrayList                 _bottomMenus;
        protected ArrayList                 _allMenus;

        public FormKioskMainMenuController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormKioskMainMenuController");
        }

        #region IController Members
        /// <summary>
        /// Initialize runs before anything else so the counts and per-index accessors are valid by
        /// the time the view queries them.
        /// </summary>
        public virtual void EnteringForm(string menuName,bool moreShoppingMode)
        {
            Initialize(menuName);
            _moreShoppingMode = moreShoppingMode;

            // Only the first entry stores the time, and later entries keep it, so the
            // setup-password window in SetupPasswordRequired counts from the first menu display
            // recorded in this State.
            if (!State.Contains("DateTime-system-startup"))
            {
                State["DateTime-system-startup"] = DateTime.Now;
            }

            ListenToBarcodes = true;

            // The navigation is requested but the method does not return early, so the timed_out
            // cleanup and the base EnteringForm still run afterwards.
            if (!moreShoppingMode && IsIPRLoggedIn)
            {
                Navigate("goto-mainmenu");
            }
            KillTimedOutProcess();
            EnteringForm();
       }
        /// <summary>
        /// The tag is the object returned by ButtonTag. When both controllers are present, the
        /// item's one-time state data is copied onto the launch item's controller before launch;
        /// both must implement IOneTimeSettingsSource or the casts throw InvalidCastException. The
        /// method returns whatever ProcessLaunch reports.
        /// </summary>
        public virtual bool MenuButtonPressed(object tag)
        {
            KioskMenuItem item = tag as KioskMenuItem;
            if(item != null &&
                item.Controller != null && item.LaunchItem != null && item.LaunchItem.Controller != null)
                ((IOneTimeSettingsSource)item.LaunchItem.Controller).OneTimeStateData = ((IOneTimeSettingsSource)item.Controller).OneTimeStateData;
            LeavingForm();
            return ProcessLaunch(item.LaunchItem);
        }
        public virtual bool ShowKKCButton()
        {
            if(_moreShoppingMode)
                return false;
            // The button shows when KKC pay mode is active, or when the KKCDisplayOnly flag in the
            // PubPayProcessing section is set. The flag defaults to false if missing.
            bool show = TransactionSettings.KKCPayModeActivated ||
                        Cfg.GetBool("PubPayProcessing","KKCDisplayOnly",false);
            return show;
        }
        public virtual bool ShowLanguageSelectionButton()
        {
            if(_moreShoppingMode)
                return false;
            bool show = Velneto.RetailPlatform.Config.UserModeSettings.IsEnabled("UM_LANGUAGE_SCREEN_ENABLED");
            return show;
        }


        public virtual void KKCButtonPressed()
        {
            KillTimedOutProcess();

            Navigate("checkkioskcard");
        }
        public virtual int TopMenuItemCount
        {
            get
            {
                // Returns 0 before Initialize has built the lists.
                if (_topMenus == null)
                    return 0;
                return _topMenus.Count;
            }
        }
        public virtual int BottomMenuItemCount
        {
            get
            {
                return _bottomMenus.Count;
            }
        }
        /// <summary>
        /// Unlike the other GUI accessors, this never returns null: a missing or blank GUI\TextKey
        /// (for example "  ") falls back to the item's ToString().
        /// </summary>
        public virtual string LabelDatabaseKey(int index)
        {
            string data =((KioskMenuItem)_allMenus[index])["GUI\\TextKey"];
            if (data == null || data.Trim().Length == 0)
                return _allMenus[index].ToString();
            return data;
        }
        public virtual string ButtonDatabaseKey(int index)
        {
            string data =((KioskMenuItem)_allMenus[index])["GUI\\GraphicKey"];
            if (data == null || data.Trim().Length == 0)
                return null;
            return data;
        }
        public virtual string SlideShowKey(int index)
        {
            string data =((KioskMenuItem)_allMenus[index])["GUI\\SlideShowKey"];
            if (data == null || data.Trim().Length == 0)
                return null;
            return data;
        }
        /// <summary>
        /// Returns 0 when GUI\SlideShowRate is unset or blank; otherwise Int32.Parse converts it,
        /// so "5" gives 5 and non-numeric text throws FormatException.
        /// </summary>
        public virtual int SlideShowRate(int index)
        {
            string data =((KioskMenuItem)_allMenus[index])["GUI\\SlideShowRate"];
            if (data == null || data.Trim().Length == 0)
                return 0;
            return Int32.Parse(data);
        }
        public virtual string MarketingText(int index)
        {
            string data =((KioskMenuItem)_allMenus[index])["GUI\\MarketingText"];
            if (data == null || data.Trim().Length == 0)
                return null;
            return data;
        }
        public virtual string MarketingTextContent(int index)
        {
            string data =((KioskMenuItem)_allMenus[index])["GUI\\MarketingTextContent"];
            if (data == null || data.Trim().Length == 0)
                return null;
            return data;
        }
        /// <summary>
        /// Scans items in order and stops at the first whose GUI\DoubleKey parses as true; setting
        /// i to Count and the !doubled test both end the loop. Blank keys are skipped.
        /// Boolean.Parse throws FormatException on text other than true/false. An empty list gives
        /// false.
        /// </summary>
        public virtual bool DoubleButtonAppExists()
        {
            bool doubled = false;
            for (int i = 0; i < _allMenus.Count && !doubled; i++)
            {
                string double_key = ((KioskMenuItem)_allMenus[i])["GUI\\DoubleKey"];
                if (double_key != null && double_key.Trim().Length != 0)
                {
                    bool double_app = Boolean.Parse(double_key);
                    if (double_app)
                    {
                        doubled = true;
                        i = _allMenus.Count;
                    }
                }
            }
            return doubled;
        }

        /// <summary>
        /// Returns true exactly when the item at index has non-blank GUI\MarketingText; it reads
        /// that key, not GUI\DoubleKey.
        /// </summary>
        public virtual bool DoubleQuadAppExists(int index)
        {
            bool doubled = false;
            string double_key = ((KioskMenuItem)_allMenus[index])["GUI\\MarketingText"];
            if (double_key != null && double_key.Trim().Length != 0)
            {
                doubled = true;
            }
            return doubled;
        }


        public virtual object ButtonTag(int index)
        {
            return _allMenus[index];
        }


        /// <summary>
        /// Inside a grace window of PwdDelay seconds after the recorded startup, no password is
        /// needed if the setup password or the backdoor check is disabled, or if the backdoor is
        /// open. After the window it just mirrors SetupPasswordEnabled. With no recorded startup,
        /// start is five minutes ahead, so elapsed is about -300 s and counts as inside the window.
        /// Example: PwdDelay 120, entry 60 s ago, backdoor open gives false; at 200 s it gives
        /// SetupPasswordEnabled.
        /// </summary>
        public virtual bool SetupPasswordRequired
        {
            get
            {
                DateTime start = DateTime.Now + new TimeSpan(0, 0, 5, 0, 0);
                if (State.Contains("DateTime-system-startup"))
                {
                    start = (DateTime)State["DateTime-system-startup"];
                }

                if ((System.DateTime.Now - start).TotalSeconds < PasswordSettings.PwdDelay)
                {
                    if (!PasswordSettings.SetupPasswordEnabled || !ServiceBackdoor.IsServiceBackdoorCheckEnabled)
                    {
                        return false;
                    }
                    DateTime startCheck = DateTime.Now;
                    bool isServiceBackdoorOpen = ServiceBackdoor.IsServiceBackdoorOpen;
                    // Logs how long the backdoor query took alongside its result.
                    _logger.LogInfo("SetupPasswordRequired: Service Backdoor Open? {0}, took {1} to run", isServiceBackdoorOpen, DateTime.Now - startCheck);
                    if (isServiceBackdoorOpen)
                    {
                        return false; //service backdoor is open, so no password is required
                    }
                }
                return PasswordSettings.SetupPasswordEnabled;
            }
        }
        public virtual string SetupPassword
        {
            get {return PasswordSettings.SetupPassword;}
        }
        public virtual void SetupClicked()
        {
            KillTimedOutProcess();
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
        }
        public virtual bool SetupHidden()
        {
            return Velneto.RetailPlatform.Config.UserModeSettings.IsEnabled("UM_HIDE_SETUP_BUTTOM_ENABLED");
        }
        public virtual bool CMSEnabled
        {
            get { return EnablerManager.IsDeviceEnabled("CMS"); }
        }
        public virtual bool CMSLocked
        {
            get { return CMSLockAgentHelper.IsLocked; }
        }
        public virtual string CMSDaysRemaining
        {
            get
            {
                // Any exception from the lock agent leaves the default, so the screen shows "0"
                // days.
                string days = "0";
                try
                {
                    days = (CMSLockAgentHelper.GetDaysUntilRelock()).ToString();
                }
                catch (Exception)
                { }
                return days;
            }
        }
        public virtual bool CMSGUIVisible
        {
            get { return CMSLockAgentHelper.ShowGUI; }
        }

        /// <summary>
        /// Toggles the language. Any non-primary language returns to primary; from primary it moves
        /// to secondary only if one is configured, that is, not "ICE_LANGUAGE_NONE", so with no
        /// secondary the language stays primary.
        /// </summary>
        public virtual void LanguageClicked()
        {
            KillTimedOutProcess();
            if (!Velneto.RetailPlatform.Media.Languages.Current.Equals(Velneto.RetailPlatform.Media.Languages.Primary))
            {
                Velneto.RetailPlatform.Media.Languages.Current = Velneto.RetailPlatform.Media.Languages.Primary;
            }
            else
            {
                if (!Velneto.RetailPlatform.Media.Languages.Secondary.Equals("ICE_LANGUAGE_NONE"))
                {
                    Velneto.RetailPlatform.Media.Languages.Current = Velneto.RetailPlatform.Media.Languages.Secondary;
                }
            }
        }
        public virtual void LanguageSelectionClicked()
        {
            KillTimedOutProcess();
            Navigate("languageSelection");
        }
        public virtual void StartOverClicked()
        {
            KillTimedOutProcess();
            // Start-over leads to a different task-end action depending on whether the menu was
            // entered in more-shopping mode.
            if (_moreShoppingMode)
            {
                TaskEndMonitor.TopLevelAction("MoreShoppingMainStartOver");
            }
            else
            {
                TaskEndMonitor.TopLevelAction("MainMenuStartOver");
            }
        }
        /// <summary>
        /// LeavingForm runs in both branches. In more-shopping mode the task-end monitor handles
        /// "previous" instead of the base navigation.
        /// </summary>
        public override void HandlePrevious()
        {
            LeavingForm();

            if (_moreShoppingMode)
            {
                TaskEndMonitor.TopLevelAction("MoreShoppingMainPrevious");
            }
            else
            {
               base.HandlePrevious();
            }
         }
        public override void LeavingForm()
        {
            KillTimedOutProcess();
            base.LeavingForm();
        }
        #endregion

        #region IDesKioskMainMenu.IController Members

        /// <summary>
        /// Gives the label of the language a press of LanguageClicked would switch to, the
        /// secondary while primary is current and the primary otherwise. LanguageVisible hides the
        /// button when no secondary exists.
        /// </summary>
        public virtual string LanguageButtonLabelKey
        {
            get 
            {
                string newLanguageKey;
                if (Velneto.RetailPlatform.Media.Languages.Current.Equals(Velneto.RetailPlatform.Media.Languages.Primary))
                {
                    newLanguageKey = Velneto.RetailPlatform.Media.Languages.Secondary;
                }
                else
                {
                    newLanguageKey = Velneto.RetailPlatform.Media.Languages.Primary;
                }

                Velneto.RetailPlatform.Media.Languages.LanguageDefinition labelLanguage = new Velneto.RetailPlatform.Media.Languages.LanguageDefinition(newLanguageKey);
                return labelLanguage.DatabaseKey;
            }
        }

        public virtual bool LanguageVisible
        {
            get 
            {
                return (!Velneto.RetailPlatform.Media.Languages.Secondary.Equals("ICE_LANGUAGE_NONE"));
            }
        }

        /// <summary>
        /// These menu properties read the menu built by Initialize, so they depend on EnteringForm
        /// having run.
        /// </summary>
        public virtual string MenuInstructionsKey
        {
            get
            {
                return _currentMenu["MenuInstructionsKey"];
            }
        }

        public virtual string PanelBitmap
        {
            get
            {
                return _currentMenu["PanelBitmap"];
            }
        }

        public virtual string PanelMoreBitmap
        {
            get
            {
                return _currentMenu["PanelMoreBitmap"];
            }
        }

        public virtual string PanelLabel
        {
            get
            {
                return _currentMenu["PanelLabel"];
            }
        }
        #endregion


        #region IMainMenu.IController Members

        public virtual bool PricingEnabled
        {
            get
            {
                return PricingHelper.PricingEnabled;
            }
        }

        /// <summary>
        /// Both outputs are reset first, so each early return leaves 0 items and an empty total.
        /// Data comes from the pricing helper stored in the session for Guid.Empty.
        /// </summary>
        public virtual void GetCartData(ref int itemsInCart,ref string orderTotal)
        {
            itemsInCart = 0;
            orderTotal = "";

            ISession session = SessionManager.Instance.GetTaskSession(Guid.Empty);
            if (session == null)
            {
                return;  // null session!
            }
            PricingHelper pricingHelper = session.GetBusinessObject("pricing-helper") as PricingHelper;
            if(pricingHelper == null)
            {
                return;  // null pricing helper either before capture data screen or after more shopping is added!
            }
            if(PricingEnabled)
            {
                // The total is formatted only when pricing is enabled; otherwise orderTotal stays
                // empty while the item count is still computed.
                orderTotal = PricingHelper.FormatAmount(pricingHelper.Total);
            }
            // Only product lines add to the count, by quantity. Example: product lines of quantity
            // 2 and 1 plus one non-product line give 3.
            for(int i = 0;i < pricingHelper.Count;i++)
            {
                PricingLineItem item = pricingHelper[i];
                if(item.type == PricingLineItem.LineType.Product)
                {
                    itemsInCart += item.quantity;
                }
            }
        }
        public virtual string CurrentOrderMessage
        {
            set
            {
                State["current-order-message"] = value;
            }
        }
        public virtual bool IsMoreShopping()
        {
            // True when the cart for the Guid.Empty task is not empty.
            return (!TaskEndMonitor.ShoppingCartEmpty(Guid.Empty));
        }

        /// <summary>
        /// Starts a navigation task with no initializer, then notifies launch listeners with the
        /// new task's id so they can track it.
        /// </summary>
        public void StartTask(string taskName)
        {
            _logger.LogEvent(EventSeverity.Debug, EventCategory.ControlFlow, "FormKioskMainMenuController:StartTask() called");

            ITaskInitializer initializer = null;  // no task initializer
            Guid taskID =
                UIPUtil.StartNavigationTask(
                    taskName,
                    new SessionTask(initializer));

            string logMsg = "FormKPKMainMenuController:StartTask() called - taskName: " + taskName;
            _logger.LogEvent(EventSeverity.Debug, EventCategory.ControlFlow, logMsg);

            UIPManager.NotifyLaunchListeners(taskName, taskID);
        }

        /// <summary>
        /// Kills every running process named "timed_out" and disposes each handle, whether or not
        /// it had already exited. Any exception is swallowed so callers go on with their
        /// navigation.
        /// </summary>
        private static void KillTimedOutProcess()
        {
            try
            {
                Process[] proc = Process.GetProcessesByName("timed_out");
                foreach (Process pNext in proc)
                {
                    if (!pNext.HasExited)
                    {
                        pNext.Kill();
                    }
                    pNext.Dispose();
                }
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Returns true only when the State is the aliased state type holding crash-recovery data
        /// and a task was started for it.
        /// </summary>
        public bool StartedRecoveryTask()
        {
            bool retVal = false;

            if (this.State is KodakState && ((KodakState)this.State).CrashRecoveryState != null)
            {
                object myState = ((KodakState)this.State).CrashRecoveryState;
                CrashRecoveryData myCrashRecoveryState = null;
                if (myState is CrashRecoveryData)
                {
                    myCrashRecoveryState = myState as CrashRecoveryData;
                }
                ((KodakState)this.State).CrashRecoveryState = null;
                StartTask(myCrashRecoveryState.AppTaskName);

                retVal = true;
            }

            return retVal;
        }

        #endregion

        #region	Timeout & Cancel Overrides

        /// <summary>
        /// Both overrides leave the form first, which kills timed_out processes, and then hand
        /// control to the task-end monitor. HandleStartOver always returns true.
        /// </summary>
        public override void HandleTimeout()
        {
            LeavingForm();
            TaskEndMonitor.TopLevelAction("TopLevelTimeout");
        }

        public override bool HandleStartOver()
        {
            LeavingForm();
            TaskEndMonitor.TopLevelAction("TopLevelTimeoutCancelOrder");
            return true;
        }
        #endregion

        /// <summary>
        /// The availability cache for this menu is cleared before MakeMenu, so a re-entry builds
        /// the menu without cached availability results.
        /// </summary>
        protected virtual void Initialize(string menuName)
        {
            KioskMenuManager.Mgr.ClearAvailabilityCache(menuName);
            _currentMenu = KioskMenuManager.Mgr.MakeMenu(menuName);
            _topMenus = new ArrayList();
            _bottomMenus = new ArrayList();

            for (int i = 0; i < _currentMenu.Count; ++i)
            {
                // The match is exact and case-sensitive: any position value other than "top" sends
                // the item to the bottom list.
                if (_currentMenu[i]["GUI\\MenuPosition"].Equals("top"))
                {
                    _topMenus.Add(_currentMenu[i]);
                }
                else
                {
                    _bottomMenus.Add(_currentMenu[i]);
                }
            }

            // The split layout is used only with at least 3 top and 2 bottom items; otherwise
            // every item goes to the top list. Example: 4 top and 1 bottom becomes 5 top and 0
            // bottom, while 3 top and 2 bottom stays split.
            if (_topMenus.Count < 3 || _bottomMenus.Count < 2)
            {
                // put everything in the top menu
                _topMenus.AddRange(_bottomMenus);
                _bottomMenus.Clear();
            }

            // Rebuilt after the fallback so indices match the final layout: top items first, then
            // bottom items.
            _allMenus = new ArrayList();
            _allMenus.AddRange(_topMenus);
            _allMenus.AddRange(_bottomMenus);
        }

        private void LogoutIprs()
        {
            try
            {
                string[] allIprIds = IprStateInformation.IprIdentifiers;
                if (allIprIds == null || allIprIds.Length < 1)
                {
                    return; // nothing to do
                }
                foreach (string iprId in IprStateInformation.IprIdentifiers)
                {
                    try
                    {
                        IprStateInformation info = IprStateInformation.GetIprStateInformation(iprId);
                        if (info == null)
                        {
                            continue;
                        }
                        if (info.IsLoggedIn)
                        {
                            Velneto.RetailPlatform.Device.IDevice device = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice(iprId);
                            if (device == null)
                            {
                                continue;
                            }
                            device.ResetDevice();
                            _logger.LogInfo("LogoutIprs - logged out IPR '{0}'.", iprId);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.LogWarn("LogoutIprs - exception logging out IPR '{0}'.{1}{2}", iprId, Environment.NewLine, ex);
                    } // One IPR caused an exception. Go on to the next one.
                }
                IprStateInformation.ClearAllInformation();
            }
            catch (Exception ex)
            {
                _logger.LogWarn("LogoutIprs - exception logging out IPRs.{0}{1}", Environment.NewLine, ex);
            }
        }

        /// <summary>
        /// True as soon as any known IPR identifier's state reports logged in; EnteringForm uses it
        /// to leave for the main menu when not in more-shopping mode.
        /// </summary>
        private bool IsIPRLoggedIn
        {
            get
            {
                foreach (string iprId in IprStateInformation.IprIdentifiers)
                {
                    Velneto.RetailPlatform.Device.IDevice device = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice(iprId);
                    if (IprStateInformation.GetIprStateInformation(iprId).IsLoggedIn)
                        return true;
                }
                return false;
            }
        } 
    }
}
