/*
 * Drives a kiosk main-menu form. Initialize builds a named menu and sorts its items into a top row
 * and a bottom row, aiming for six and three. It can also splice expandable items' submenus into
 * free slots, then joins both rows into one list that the form reads by index for keys, slideshows
 * and button tags. A pressed button's item is dispatched by its LaunchMode to navigation, a task
 * start, a language toggle or a top-level action. EnteringForm must run first, because it fills
 * the lists and sets the more-shopping flag that changes which actions StartOver, Previous and the
 * KKC button use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Velneto.PM.GUIComponents;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.ModuleSupport.TopScreenModule;
using Velneto.PM.Common.Session;
using Velneto.PM.TaskEndManagement;
using Velneto.PM.AppObjects;

#region BarcodeScannerSupport

using Velneto.RetailPlatform.Device;

#endregion

namespace Velneto.PM.Views.SelroTor
{
	[CLSCompliant(false)]
	public class FormBRALARENMainMenuController : KioskFormController, FormBRALARENMainMenu.IController
	{
		#region Data Members

		// logging
		protected LoggingHelper _logger;

		// menu(s)
		protected KioskMenu _currentMenu;
		/// <summary>
		/// Set on every EnteringForm. When true, the KKC button is hidden and start-over and
		/// previous raise the MoreShopping top-level actions.
		/// </summary>
		protected bool _moreShoppingMode;
		/// <summary>
		/// _allMenus holds the top row followed by the bottom row, so indexes below
		/// TopMenuItemCount address top buttons; every index-based accessor reads _allMenus.
		/// </summary>
		protected ArrayList _topMenus, _bottomMenus, _allMenus;

		#endregion

		#region Constructors

		public FormBRALARENMainMenuController(Navigator navigator)
			: base(navigator)
		{
			_logger = new LoggingHelper("FormBRALARENMainMenuController");
		}

		#endregion

		#region FormBRALARENMainMenu.IController Members

		public virtual void EnteringForm(string menuName, bool moreShoppingMode)
		{
			// initialize members
			this.Initialize(menuName);

			// set more shopping if any
			_moreShoppingMode = moreShoppingMode;

			// record first time in to this screen
			if (!State.Contains("DateTime-system-startup"))
			{
				// Stored only on the first entry while State lacks the key; SetupPasswordRequired
				// measures its delay from this moment.
				State["DateTime-system-startup"] = DateTime.Now;
			}
		}

		public virtual bool MenuButtonPressed(object tag)
		{
			// The tag is expected to be the object handed out by ButtonTag. The result is
			// ProcessLaunch's, which is true only for the "language" launch mode.
			KioskMenuItem item = tag as KioskMenuItem;
			return ProcessLaunch(item.LaunchItem);
		}

		public virtual bool ShowKKCButton()
		{
			// More-shopping mode hides the KKC button whatever TransactionSettings says.
			if (this._moreShoppingMode)
			{
				return false;
			}
			bool kkcButtonFlag = TransactionSettings.KKCPayModeActivated;
			return kkcButtonFlag;
		}

        public virtual bool ShowLanguageSelectionButton()
        {
            bool visible = Velneto.RetailPlatform.Config.UserModeSettings.IsEnabled("UM_LANGUAGE_SCREEN_ENABLED");
            return visible;
        }

		public virtual void KKCButtonPressed()
		{
			Navigate("checkkioskcard");
		}

		public virtual int TopMenuItemCount
		{
			get
			{
				// Before EnteringForm has run the lists are null, so both counts report zero
				// instead of failing.
				if (_topMenus == null)
				{
					return 0;
				}

				return (_topMenus.Count);
			}
		}

		public virtual int BottomMenuItemCount
		{
			get
			{
				if (_bottomMenus == null)
				{
					return 0;
				}

				return (_bottomMenus.Count);
			}
		}

		public virtual string LabelDatabaseKey(int index)
		{
			string key;
			// A blank or whitespace text key falls back to the item's ToString as the label.
			key = ((KioskMenuItem)_allMenus[index])["GUI\\TextKey"];
			if (key == null || key.Trim().Length == 0)
			{
				return (_allMenus[index].ToString());
			}
			return (key);
		}

		public virtual string ButtonDatabaseKey(int index)
		{
			string key;
			key = ((KioskMenuItem)_allMenus[index])["GUI\\GraphicKey"];
			// Blank keys come back as null rather than empty, here and in ImageDatabaseKey and
			// SlideShowKey.
			if (key == null || key.Trim().Length == 0)
			{
				return (null);
			}
			return (key);
		}

		public virtual string ImageDatabaseKey(int index)
		{
			string key;
			key = ((KioskMenuItem)_allMenus[index])["GUI\\ImageKey"];
			if (key == null || key.Trim().Length == 0)
			{
				return (null);
			}
			return (key);
		}

		public virtual object ButtonTag(int index)
		{
			return (_allMenus[index]);
		}

		public virtual bool SetupPasswordRequired
		{
			get
			{
				// delay needed?
				DateTime firstTimeIn = DateTime.Now + new TimeSpan(0, 0, 5, 0, 0);
				if (State.Contains("DateTime-system-startup"))
                {
					firstTimeIn = (System.DateTime)State["DateTime-system-startup"];
                }
				if ((DateTime.Now - firstTimeIn).TotalSeconds < PasswordSettings.PwdDelay)
				{
					return false;
				}
				// password required?
				return PasswordSettings.SetupPasswordEnabled;
			}
		}

		public virtual string SetupPassword
		{
			get
			{
				return (PasswordSettings.SetupPassword);
			}
		}

		#region Service Info Support

		public virtual void SetupClicked()
		{
			TaskEndMonitor.TopLevelAction("MainMenuSetup");
		}

		public virtual bool SetupHidden()
        {
            return Velneto.RetailPlatform.Config.UserModeSettings.IsEnabled("UM_HIDE_SETUP_BUTTOM_ENABLED");
        }


		#endregion

		public virtual string SlideShowKey(int index)
		{
			// get expanded key
			string expandedKey;
			expandedKey = ((KioskMenuItem)_allMenus[index])["GUI\\SlideShowKey"];
			if (expandedKey == null || expandedKey.Trim().Length == 0)
			{
				return (null);
			}
			return (expandedKey);
		}

		public virtual int SlideShowRate(int index)
		{
			// get expanded rate
			string rate;
			rate = ((KioskMenuItem)_allMenus[index])["GUI\\SlideShowRate"];
			if (rate == null || rate.Trim().Length == 0)
			{
				return (0);
			}
			// A blank rate yields 0. Int32.Parse throws FormatException on text that is not an
			// integer.
			return (Int32.Parse(rate));
		}

		public virtual void LanguageClicked()
		{
			// Toggles the language. Any non-primary language returns to primary. From primary it
			// switches to secondary only when one is configured, since "ICE_LANGUAGE_NONE" marks
			// no secondary. The "language" launch mode in ProcessLaunch repeats this logic.
			if (!Languages.Current.Equals(Languages.Primary))
			{
				Languages.Current = Languages.Primary;
			}
			else
			{
				if (!Languages.Secondary.Equals("ICE_LANGUAGE_NONE"))
				{
					Languages.Current = Languages.Secondary;
				}
			}
		}

        public virtual void LanguageSelectionClicked()
        {
            Navigate("languageSelection");
        }

		public virtual void StartOverClicked()
		{
			if (_moreShoppingMode)
			{
				TaskEndMonitor.TopLevelAction("MoreShoppingMainStartOver");
			}
			else
			{
				TaskEndMonitor.TopLevelAction("MainMenuStartOver");
			}
		}

		public override void HandlePrevious()
		{
			if (_moreShoppingMode)
			{
				TaskEndMonitor.TopLevelAction("MoreShoppingMainPrevious");
			}
			else
			{
				base.HandlePrevious();
			}
		}

		public virtual string LanguageButtonLabelKey
		{
			get
			{
				string lang;
				// The label names the language the button would switch to: secondary while primary
				// is active, otherwise primary.
				if (Languages.Current.Equals(Languages.Primary))
				{
					lang = Languages.Secondary;
				}
				else
				{
					lang = Languages.Primary;
				}
				Languages.LanguageDefinition ld = new Languages.LanguageDefinition(lang);
				return (ld.DatabaseKey);
			}
		}

		public virtual bool LanguageVisible
		{
			get
			{
				return (!Languages.Secondary.Equals("ICE_LANGUAGE_NONE"));
			}
		}

		public virtual string MenuInstructionsKey
		{
			get
			{
				string customerMessageKey = _currentMenu["MenuInstructionsKey"];
				return (customerMessageKey);
			}
		}

		public virtual bool PricingEnabled
		{
			get
			{
				return PricingHelper.PricingEnabled;
			}
		}

		public virtual void GetCartData(ref int itemsInCart, ref string orderTotal)
		{
			//init
			itemsInCart = 0;
			// Both outputs are reset first, so an early return leaves a count of 0 and an empty
			// total.
			orderTotal = "";

			// Reads the session registered under Guid.Empty, the same key IsMoreShopping passes to
			// ShoppingCartEmpty.
			ISession session = SessionManager.Instance.GetTaskSession(Guid.Empty);
			if (session == null)                          
			{
				return;
			}
			PricingHelper ph = session.GetBusinessObject("pricing-helper") as PricingHelper;
			if(ph == null)
			{
				return;
			}

			if (PricingEnabled)
			{
				orderTotal = PricingHelper.FormatAmount(ph.Total);
			}

			int i;
			// Only product lines are counted, summed by quantity. For example, product lines of
			// quantity 2 and 1 plus a non-product line give itemsInCart 3.
			for (i = 0; i < ph.Count; i++)
			{
				PricingLineItem li = ph[i];
				if (li.type == PricingLineItem.LineType.ProductLine)
				{
					itemsInCart += li.quantity;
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

		// more shopping or new shopping?
		public virtual bool IsMoreShopping()
		{
			return !(TaskEndMonitor.ShoppingCartEmpty(Guid.Empty));
		}

		#endregion

		#region KioskFormController Members

		public override void HandleTimeout()
		{
			Velneto.PM.TaskEndManagement.TaskEndMonitor.TopLevelAction("TopLevelTimeout");
		}

		public override Boolean HandleStartOver()
		{
			TaskEndMonitor.TopLevelAction("TopLevelTimeoutCancelOrder");
			return(true);
		}

		#endregion

		#region Helpers

		protected virtual void Initialize(string menuName)
		{
			// build the top level menu
			_currentMenu = KioskMenuManager.Mgr.MakeMenu(menuName);

			// split out the top and bottom menus
			_topMenus = new ArrayList();
			_bottomMenus = new ArrayList();
			// Only items whose MenuPosition equals "top" go to the top row; every other value goes
			// to the bottom.
			for (int i = 0; i < (int)_currentMenu.Count; i++)
			{
				if (_currentMenu[i]["GUI\\MenuPosition"].Equals("top"))
				{
					_topMenus.Add(_currentMenu[i]);
				}
				else
				{
					_bottomMenus.Add(_currentMenu[i]);
				}
			}

			// balance
			// while bottom has more than 3 and top does not yet have 6
			while (_bottomMenus.Count > 3 && _topMenus.Count < 6)
			{
				// move one from the bottom
				_topMenus.Add(_bottomMenus[3]);
				_bottomMenus.RemoveAt(3);
			}

			// expanded menues?
			if (_topMenus.Count < 6 || _bottomMenus.Count < 3)
			{
				// scan looking for an expanded name
				for (int i = 0; i < (int)_currentMenu.Count; i++)
				{
					if (_currentMenu[i]["GUI\\CanBeExpanded"].Equals("true"))
					{
						// get expanded menu
						string expandedMenu;
						expandedMenu = _currentMenu[i]["GUI\\ExpansionOrderedMenu"];

						// build expanded menu and add in place
						KioskMenu xpMenu = KioskMenuManager.Mgr.MakeMenu(expandedMenu);
						// A submenu with zero or one item is ignored, and the expandable item
						// stays as it is.
						if ((int)xpMenu.Count > 1)
						{
							// cache count
							int numInserted = 0;

							// add and increment count
							for (int j = 0; j < (int)xpMenu.Count; j++)
							{
								// Each top-row entry is inserted at the expandable item's index in
								// the top row, which pushes that item right and keeps the entries
								// in submenu order. When the item is not in the top row, the entry
								// is appended. Bottom entries fill the bottom row first and
								// overflow to the top row.
								if (xpMenu[j]["GUI\\MenuPosition"].Equals("top") && _topMenus.Count < 6)
								{
									int indexer = _topMenus.IndexOf(_currentMenu[i]);
									_topMenus.Insert(indexer < 0 ? _topMenus.Count : indexer, xpMenu[j]);
									numInserted++;
								}
								else if (xpMenu[j]["GUI\\MenuPosition"].Equals("bottom") && _bottomMenus.Count < 3)
								{
									_bottomMenus.Add(xpMenu[j]);
									numInserted++;
								}
								else if (xpMenu[j]["GUI\\MenuPosition"].Equals("bottom") && _topMenus.Count < 6)
								{
									int indexer = _topMenus.IndexOf(_currentMenu[i]);
									_topMenus.Insert(indexer < 0 ? _topMenus.Count : indexer, xpMenu[j]);
									numInserted++;
								}

								if (_topMenus.Count == 6 && _bottomMenus.Count == 3)
								{
									break;
								}
							}

							// based on number inserted is the expanded item removed or swapped?
							if (numInserted == (int)xpMenu.Count)
							{
								if (_topMenus.Contains(_currentMenu[i]))
								{
									int indexer = _topMenus.IndexOf(_currentMenu[i]);
									_topMenus.RemoveAt(indexer);
								}
								else
								{
									int indexer = _bottomMenus.IndexOf(_currentMenu[i]);
									_bottomMenus.RemoveAt(indexer);
								}
							}
							else if (numInserted == (int)xpMenu.Count - 1)
							{
								// swap it
								if (_topMenus.Contains(_currentMenu[i]))
								{
									int indexer = _topMenus.IndexOf(_currentMenu[i]);
									_topMenus.RemoveAt(indexer);
									_topMenus.Insert(indexer, xpMenu[(int)xpMenu.Count - 1]);
								}
								else
								{
									int indexer = _bottomMenus.IndexOf(_currentMenu[i]);
									_bottomMenus.RemoveAt(indexer);
									_bottomMenus.Add(xpMenu[(int)xpMenu.Count - 1]);
								}
							}
						}
					}

					if (_topMenus.Count == 6 && _bottomMenus.Count == 3)
					{
						break;
					}
				}
			}

			// build the all menus order
			_allMenus = new ArrayList();
			// Built after all moves and swaps, so indexes match the final on-screen order.
			_allMenus.AddRange(_topMenus);
			_allMenus.AddRange(_bottomMenus);
		}

		/// <summary>
		/// Returns true only for "language". An unknown mode, or a null LaunchName in any other
		/// mode, falls through to the error log and returns false.
		/// </summary>
		protected virtual bool ProcessLaunch(KioskMenuItem menuItem)
		{
			// get menu parameters
			string launchMode = menuItem["LaunchMode"];
			string launchName = menuItem["LaunchName"];

			// process
			switch (launchMode)
			{
				case "navigate":
					if (launchName != null)
					{
						this.Navigate(launchName);
						return (false);
					}
					break;

				case "task":
				{
					if (launchName != null)
					{
						// show shutter while the task starts
						if(this.Navigator is BralarenNavigator)
						{
							((BralarenNavigator)this.Navigator).ShowContainerShutter();
						}
						// register listeners
						TaskEndMonitor.Instance.TaskEnded -= this.HandleTaskEndAction;
						// Removing before adding keeps exactly one subscription, however many
						// tasks this controller launches.
						TaskEndMonitor.Instance.TaskEnded += this.HandleTaskEndAction;

						// begin task
						ITaskInitializer taskInit = null;
						// look for task initializer...
						if(menuItem != null)
						{
							// A menu item's Controller is used as the task initializer only when
							// it implements ITaskInitializer; otherwise SessionTask receives null.
							taskInit = menuItem.Controller as ITaskInitializer;
						}
						// The task is started before launch listeners are notified of its new
						// Guid.
						Guid newTaskGuid = UIPUtil.StartNavigationTask(launchName, new SessionTask(taskInit));
						UIPManager.NotifyLaunchListeners(launchName, newTaskGuid);
						// the task will take control of the UI
						return (false);
					}
					break;
				}

				case "language":
				{
					if (!Languages.Current.Equals(Languages.Primary))
					{
						Languages.Current = Languages.Primary;
					}
					else
					{
						if (!Languages.Secondary.Equals("ICE_LANGUAGE_NONE"))
						{
							Languages.Current = Languages.Secondary;
						}
					}
					return (true);
				}

				case "action":
					if (launchName != null)
					{
						TaskEndMonitor.TopLevelAction(launchName);
						return (false);
					}
					break;
			}

			_logger.LogErr("Invalid Launch Mode/Name: " + launchMode + "(launchName=" + launchName + "; menuItem=" + menuItem.ToString() + ")");
			return (false);
		}

		public void HandleTaskEndAction(string action, TaskEndOptions teo)
		{
			// Only "hide-shutter" is acted on, to undo the shutter shown when a task was launched;
			// every other action is ignored.
			switch (action)
			{
				case "hide-shutter":
					// hide shutter after navigation
					if(this.Navigator is BralarenNavigator)
					{
						((BralarenNavigator)this.Navigator).HideContainerShutter();
					}
					break;
			}
		}
		#endregion

		#region BarcodeBottomLevelSupport

		/// <summary>
		/// method to link barcode events with the landing page for
		/// the topscreen
		/// </summary>
		private void barcodeScannerEvents_BarCodeScanned(IBarcodeType barcodeType, string code)
		{
			// The menu's first item serves only as the source of a task initializer for
			// "TemplatePhotoBookApp"; the scanned code and barcode type are not read.
			KioskMenu fakeMenu = KioskMenuManager.Mgr.MakeMenu("template-photo-book");
			KioskMenuItem fakeMenuItem = fakeMenu[0];

			_logger.LogEvent(EventSeverity.Informational, EventCategory.ControlFlow, "FormBRALARENMainMenuController:barcodeScannerEvents_BarCodeScanned() called");

			ITaskInitializer taskInit = null;
			// look for task initializer...
			if(fakeMenuItem != null)
			{
				taskInit = fakeMenuItem.Controller as ITaskInitializer;
			}
			Guid newTaskGuid = UIPUtil.StartNavigationTask("TemplatePhotoBookApp", new SessionTask(taskInit));
			UIPManager.NotifyLaunchListeners("TemplatePhotoBookApp", newTaskGuid);
		}

		/// <summary>
		/// Starts a task by name with no initializer, logging before the start and again with the
		/// task name before notifying launch listeners.
		/// </summary>
		public void StartTask(string taskName)
		{
			_logger.LogEvent(EventSeverity.Informational, EventCategory.ControlFlow, "FormBRALARENMainMenuController:StartTask() called");

			ITaskInitializer taskInit = null;
			Guid newTaskGuid = UIPUtil.StartNavigationTask(taskName, new SessionTask(taskInit));
			string taskLaunchInfo = "FormBRALARENMainMenuController:StartTask() called - taskName: " + taskName;
			_logger.LogEvent(EventSeverity.Informational, EventCategory.ControlFlow, taskLaunchInfo);
			UIPManager.NotifyLaunchListeners(taskName, newTaskGuid);
		}

		#endregion

	}
}
