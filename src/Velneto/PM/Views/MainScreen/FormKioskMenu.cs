/*
 * Shows a menu as a four-column grid of up to twelve image buttons whose images, labels and count
 * come from the controller. The menu name is the view's StartMenu attribute, or else the root
 * menu. Activation enters the controller with that name, and a button touch passes the button's
 * index to the controller, which redraws the menu when it returns true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.KioskMenuManagement;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.MainScreen
{
	/// <summary>
	/// A kiosk menu (a sub-menu of the main menu, named in the view's StartMenu attribute; the root menu
	/// without it): up to twelve buttons, one per item of the menu, each with its graphic and label;
	/// a touch launches the item through the controller (FormKioskMenuController).
	/// </summary>
	public class FormKioskMenu : KioskFormBase, IKioskViewTransition
	{
		public interface IController
		{
			void EnteringForm(string menuName, bool moreShoppingMode);
			bool MenuButtonPressed(int index);
			string LabelDatabaseKey(int index);
			string ButtonDatabaseKey(int index);
			int MenuItemCount { get; }
			bool StartOverClicked();
			bool PreviousClicked();
			string MenuInstructionsKey { get; }
			string CurrentOrderMessage { get; }
			bool IsMoreShopping();
		}

		public interface IController2
		{
			string MenuItemName(int index);
		}

		private const int Columns = 4;
		private const int ButtonCount = 12;

		private ImageButtonWithLabel[] _buttons;
		private string _menuName;
		private bool _moreShoppingMode;

		public FormKioskMenu(ViewSettings viewSettings)
			: base(viewSettings)
		{
			InitializeComponent();

			_menuName = viewSettings.Navigator.GetAttribute("StartMenu", String.Empty);
			if (_menuName == null || _menuName.Length == 0)
			{
				_menuName = KioskMenuManager.Mgr.RootMenu;
			}
		}

		private IController MyController
		{
			get { return Controller as IController; }
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			_buttons = new ImageButtonWithLabel[ButtonCount];
			for (int i = 0; i < ButtonCount; i++)
			{
				ImageButtonWithLabel button = new ImageButtonWithLabel();
				button.Name = "button" + (i + 1);
				button.ButtonSize = new Size(140, 140);
				button.Size = new Size(200, 180);
				button.Location = new Point(62 + (i % Columns) * 230, 150 + (i / Columns) * 190);
				button.DatabaseKey = "FormKioskMenu.Blank";
				button.TextColorKey = "MainMenu.NUpText";
				button.TextImageRelation = TextImageRelation.ImageAboveText;
				button.Visible = false;
				button.Click += new EventHandler(menuButton_Click);
				_buttons[i] = button;
				Controls.Add(button);
			}
			ClientSize = new Size(1024, 768);
			Name = "FormKioskMenu";
			ResumeLayout(false);
		}

		#region IKioskViewTransition

		public void KioskViewActivated()
		{
			ViewBusy = true;
			_moreShoppingMode = MyController.IsMoreShopping();
			MyController.EnteringForm(_menuName, _moreShoppingMode);
			DisplayMenu();
		}

		#endregion

		private void menuButton_Click(object sender, EventArgs e)
		{
			ViewBusy = true;
			// Tag holds the index set by DisplayMenu, and only buttons that DisplayMenu made
			// visible can be clicked.
			if (MyController.MenuButtonPressed((int)((Control)sender).Tag))
			{
				DisplayMenu();
			}
			ViewBusy = false;
		}

		public override void HandleTimeout()
		{
			ViewBusy = true;
			// In more-shopping mode the base timeout applies. Otherwise the controller handles the
			// timeout only if it implements IKioskTimeoutHandler, and nothing happens if it does
			// not.
			if (_moreShoppingMode)
			{
				base.HandleTimeout();
			}
			else
			{
				IKioskTimeoutHandler timeoutHandler = Controller as IKioskTimeoutHandler;
				if (timeoutHandler != null)
				{
					timeoutHandler.HandleTimeout();
				}
			}
			ViewBusy = false;
		}

		public override void HandlePrevious()
		{
			ViewBusy = true;
			MyController.PreviousClicked();
			ViewBusy = false;
		}

		public override bool HandleStartOver()
		{
			ViewBusy = true;
			MyController.StartOverClicked();
			ViewBusy = false;
			return true;
		}

		private void DisplayMenu()
		{
			MessageTextKey = MyController.MenuInstructionsKey;
			int count = MyController.MenuItemCount;
			for (int i = 0; i < _buttons.Length; i++)
			{
				if (i < count)
				{
					_buttons[i].DatabaseKey = MyController.ButtonDatabaseKey(i);
					_buttons[i].TextDatabaseKey = MyController.LabelDatabaseKey(i);
					_buttons[i].Tag = i;
				}
				// Buttons past the item count are hidden but keep their old keys and tag; with
				// seven items, buttons 7 to 11 hide. Items beyond twelve never show.
				_buttons[i].Visible = i < count;
			}
			ViewBusy = false;
		}
	}
}
