/*
 * Menu form that builds workflow buttons from view configuration and pages through them.
 * Initialize reads the comma list of view names, and AddWorkflowButton builds each button with its
 * controller and label, storing them at the same index of two parallel lists.
 * LayoutWorkflowButtons works out afresh which buttons can launch, places one page of them in a
 * grid, hides all others, then sets the arrows. _indexOfFirstButton is the page cursor shared by
 * layout, the arrow handlers and KioskViewActivated. The layout properties take effect only at the
 * next layout, and the arrow properties only at the next SetUpArrows.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Microsoft.ApplicationBlocks.UIProcess.Exceptions;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.SelectionViews
{
	/// <summary>
	/// A menu view of workflow buttons (setup menus, the edit screen...). The buttons are the views named in
	/// the view's WorkflowButtons attribute (comma list), each a WorkflowButtonCtrl with its own controller
	/// (a GenericWorkflowButtonController: DatabaseKey, LabelTextKey, LaunchName...). The buttons that can
	/// launch are laid out in rows (ButtonsPerRow, spacing, first button position) with their labels under
	/// them, MaxButtonsPerPage to a page; the previous and next arrows page through them.
	/// </summary>
	public class FormGenericWorkflow : KioskFormBase, IPermissionToNavigate, IKioskViewTransition
	{
		protected ImageButton _prevButton;
		protected ImageButton _nextButton;
		/// <summary>
		/// Position, among the currently launchable buttons and not in _workflowButtons, of the
		/// first button on the shown page. The arrows move it by whole pages.
		/// </summary>
		protected int _indexOfFirstButton;

		private bool _refreshOnShow;
		/// <summary>
		/// Parallel lists: the label at index i belongs to the button at index i, and layout relies
		/// on that.
		/// </summary>
		private ArrayList _workflowButtons = new ArrayList();
		private ArrayList _workflowLabels = new ArrayList();

		private int _buttonWidth = 128;
		private int _buttonHeight = 128;
		private int _buttonsPerRow = 4;
		private int _firstButtonX = 40;
		private int _firstButtonY = 180;
		private int _verticalButtonSpacing = 170;
		private int _horizButtonSpacing = 170;
		private int _labelWidth = 170;
		private int _labelHeight = 40;
		private int _maxButtonsPerPage = 12;
		private TextCategory _labelFont = TextCategory.FONTCAT_BUTTON_SMALL;
		private int _arrowWidth = 76;
		private int _arrowHeight = 56;
		private int _nextArrowX = 648;
		private int _nextArrowY = 700;
		private int _prevArrowX = 300;
		private int _prevArrowY = 700;
		private string _nextArrowDBKey = "Common.LongArrowNext";
		private string _prevArrowDBKey = "Common.LongArrowPrev";

		public FormGenericWorkflow()
			: base()
		{
			// Arrows are made here with the default arrow properties; changing those properties
			// later needs another SetUpArrows call.
			SetUpArrows();
		}

		public FormGenericWorkflow(ViewSettings viewSettings)
			: base(viewSettings)
		{
			SetUpArrows();
		}

		#region Layout properties

		public int ButtonWidth { get { return _buttonWidth; } set { _buttonWidth = value; } }
		public int ButtonHeight { get { return _buttonHeight; } set { _buttonHeight = value; } }
		/// <summary>
		/// Kept at least 1 because it divides the slot number in layout. MaxButtonsPerPage is kept
		/// at least 1 for the same reason in Page and TotalPages.
		/// </summary>
		public int ButtonsPerRow { get { return _buttonsPerRow; } set { _buttonsPerRow = Math.Max(1, value); } }
		public int FirstButtonX { get { return _firstButtonX; } set { _firstButtonX = value; } }
		public int FirstButtonY { get { return _firstButtonY; } set { _firstButtonY = value; } }
		public int VerticalButtonSpacing { get { return _verticalButtonSpacing; } set { _verticalButtonSpacing = value; } }
		public int HorizButtonSpacing { get { return _horizButtonSpacing; } set { _horizButtonSpacing = value; } }
		public int LabelWidth { get { return _labelWidth; } set { _labelWidth = value; } }
		public int LabelHeight { get { return _labelHeight; } set { _labelHeight = value; } }
		public int MaxButtonsPerPage { get { return _maxButtonsPerPage; } set { _maxButtonsPerPage = Math.Max(1, value); } }
		public TextCategory LabelFont { get { return _labelFont; } set { _labelFont = value; } }
		public int ArrowWidth { get { return _arrowWidth; } set { _arrowWidth = value; } }
		public int ArrowHeight { get { return _arrowHeight; } set { _arrowHeight = value; } }
		public int NextArrowX { get { return _nextArrowX; } set { _nextArrowX = value; } }
		public int NextArrowY { get { return _nextArrowY; } set { _nextArrowY = value; } }
		public int PrevArrowX { get { return _prevArrowX; } set { _prevArrowX = value; } }
		public int PrevArrowY { get { return _prevArrowY; } set { _prevArrowY = value; } }
		public string NextArrowDBKey { get { return _nextArrowDBKey; } set { _nextArrowDBKey = value; } }
		public string PrevArrowDBKey { get { return _prevArrowDBKey; } set { _prevArrowDBKey = value; } }

		/// <summary>
		/// Whether the buttons are laid out again each time the view is shown.
		/// </summary>
		public bool RefreshOnShow { get { return _refreshOnShow; } set { _refreshOnShow = value; } }

		#endregion

		#region Buttons

		/// <summary>
		/// Creates (once) and places the previous and next arrows by the arrow properties.
		/// </summary>
		protected void SetUpArrows()
		{
			// The null checks let SetUpArrows run again after arrow properties change without
			// adding a second button or click handler.
			if (_prevButton == null)
			{
				_prevButton = new ImageButton();
				_prevButton.Name = "prevButton";
				_prevButton.Click += new EventHandler(prevButton_click);
				Controls.Add(_prevButton);
			}
			if (_nextButton == null)
			{
				_nextButton = new ImageButton();
				_nextButton.Name = "nextButton";
				_nextButton.Click += new EventHandler(nextButton_click);
				Controls.Add(_nextButton);
			}
			_prevButton.DatabaseKey = _prevArrowDBKey;
			_prevButton.Bounds = new Rectangle(_prevArrowX, _prevArrowY, _arrowWidth, _arrowHeight);
			_nextButton.DatabaseKey = _nextArrowDBKey;
			_nextButton.Bounds = new Rectangle(_nextArrowX, _nextArrowY, _arrowWidth, _arrowHeight);
			_prevButton.BringToFront();
			_nextButton.BringToFront();
		}

		/// <summary>
		/// Creates the workflow buttons named in the view's WorkflowButtons attribute.
		/// </summary>
		public override void Initialize(TaskArgumentsHolder args, ViewSettings settings)
		{
			base.Initialize(args, settings);
			// With no settings or an empty attribute, the menu gets no buttons and no layout pass
			// runs here.
			string names = settings == null ? null : settings.Navigator.GetAttribute("WorkflowButtons", "");
			if (names == null || names.Trim().Length == 0) return;
			// Names are trimmed, and empty entries such as the middle one in "A,,B" are skipped. A
			// name listed twice gets two buttons.
			foreach (string name in names.Split(','))
			{
				if (name.Trim().Length > 0)
				{
					AddWorkflowButton(args, name.Trim());
				}
			}
			LayoutWorkflowButtons(this, null);
		}

		private void AddWorkflowButton(TaskArgumentsHolder args, string viewName)
		{
			// An unknown view name throws and stops Initialize, so names after it get no buttons.
			ViewSettings buttonSettings = UIPConfiguration.Config.GetViewSettings(viewName);
			if (buttonSettings == null)
				throw new UIPException("UIP configuration: no workflow button view \"" + viewName + "\".");
			ControllerBase controller = null;
			// The controller is optional; without one, null is handed to the button's context.
			if (buttonSettings.Controller != null && buttonSettings.Controller.Length > 0)
			{
				ObjectTypeSettings controllerSettings = UIPConfiguration.Config.GetNamedControllerSettings(buttonSettings.Controller);
				if (controllerSettings == null)
					throw new UIPException("UIP configuration: controller \"" + buttonSettings.Controller + "\" of workflow button \"" + viewName + "\" is not among the object types.");
				controller = (ControllerBase)GenericFactory.Create(controllerSettings, new object[] { Navigator });
			}

			WorkflowButtonCtrl button;
			// The pending context exists only around this constructor and is cleared in finally
			// even if construction throws.
			ViewContext.Pending = new ViewContext(viewName, TaskId, Navigator, controller);
			try
			{
				button = new WorkflowButtonCtrl();
			}
			finally
			{
				ViewContext.Pending = null;
			}
			button.Name = viewName;
			button.Initialize(args, buttonSettings);

			TransparentLabel label = new TransparentLabel();
			label.Name = viewName + "Label";
			// Read after button.Initialize, so the key comes from the button's own settings.
			label.TextDatabaseKey = button.LableTextKey;
			label.FontCategory = _labelFont;
			label.ForeColor = Color.White;
			label.TextAlign = ContentAlignment.TopCenter;

			_workflowButtons.Add(button);
			_workflowLabels.Add(label);
			Controls.Add(button);
			Controls.Add(label);
			button.BringToFront();
			label.BringToFront();
		}

		/// <summary>
		/// The buttons shown: those whose controller can launch now.
		/// </summary>
		private ArrayList DisplayedButtons()
		{
			// Holds indices into _workflowButtons rather than the buttons, so layout can reach the
			// matching label.
			ArrayList displayed = new ArrayList();
			for (int i = 0; i < _workflowButtons.Count; i++)
			{
				// CanLaunchUIP is asked on each call, so the set can differ between layouts.
				// NumButtonsDisplay, TotalPages and SetPrevNextButtons each ask again.
				if (((WorkflowButtonCtrl)_workflowButtons[i]).CanLaunchUIP())
				{
					displayed.Add(i);
				}
			}
			return displayed;
		}

		/// <summary>
		/// The number of buttons that can launch now.
		/// </summary>
		public int NumButtonsDisplay
		{
			get { return DisplayedButtons().Count; }
		}

		/// <summary>
		/// The page shown (from 1).
		/// </summary>
		public int Page
		{
			// With 12 per page, a cursor of 12 gives page 2.
			get { return _indexOfFirstButton / _maxButtonsPerPage + 1; }
		}

		public int TotalPages
		{
			// Rounds up with a minimum of 1. With 13 buttons and 12 per page, (13 + 11) / 12 = 2,
			// and with none it is 1.
			get { return Math.Max(1, (NumButtonsDisplay + _maxButtonsPerPage - 1) / _maxButtonsPerPage); }
		}

		/// <summary>
		/// Places the page of buttons that starts at _indexOfFirstButton and hides the others.
		/// </summary>
		protected void LayoutWorkflowButtons(object sender, EventArgs e)
		{
			ArrayList displayed = DisplayedButtons();
			// When fewer buttons can launch than the cursor expects, it goes back to the first
			// page: a cursor of 12 with only 10 launchable becomes 0.
			if (_indexOfFirstButton >= displayed.Count) _indexOfFirstButton = 0;
			// Hiding all first keeps buttons that cannot launch, or belong to other pages, out of
			// view.
			for (int i = 0; i < _workflowButtons.Count; i++)
			{
				((Control)_workflowButtons[i]).Visible = false;
				((Control)_workflowLabels[i]).Visible = false;
			}
			for (int n = _indexOfFirstButton; n < displayed.Count && n < _indexOfFirstButton + _maxButtonsPerPage; n++)
			{
				int i = (int)displayed[n];
				int slot = n - _indexOfFirstButton;
				// Slot to grid with the defaults: slot 5 with 4 per row is column 1, row 1, so x =
				// 40 + 170 = 210 and y = 180 + 170 = 350.
				int x = _firstButtonX + (slot % _buttonsPerRow) * _horizButtonSpacing;
				int y = _firstButtonY + (slot / _buttonsPerRow) * _verticalButtonSpacing;
				WorkflowButtonCtrl button = (WorkflowButtonCtrl)_workflowButtons[i];
				button.Bounds = new Rectangle(x, y, _buttonWidth, _buttonHeight);
				// Stretches the button's children so its image follows ButtonWidth and
				// ButtonHeight.
				foreach (Control inner in button.Controls)
				{
					inner.Bounds = new Rectangle(0, 0, _buttonWidth, _buttonHeight);
				}
				TransparentLabel label = (TransparentLabel)_workflowLabels[i];
				// Centres the label under the button. With a 170 label and a 128 button the label
				// starts 21 to the left, and its top is at y + 128.
				label.Bounds = new Rectangle(x + (_buttonWidth - _labelWidth) / 2, y + _buttonHeight, _labelWidth, _labelHeight);
				button.Visible = true;
				label.Visible = true;
			}
			SetPrevNextButtons();
		}

		/// <summary>
		/// Shows the previous arrow when there is a page before this one and the next arrow when there is one after.
		/// </summary>
		protected virtual void SetPrevNextButtons()
		{
			int displayed = NumButtonsDisplay;
			_prevButton.Visible = _indexOfFirstButton > 0;
			// Next shows only when a launchable button lies past this page. With cursor 0, 12 per
			// page and exactly 12 buttons, it is hidden.
			_nextButton.Visible = _indexOfFirstButton + _maxButtonsPerPage < displayed;
			// Raised again because AddWorkflowButton brings each button and label to the front.
			_prevButton.BringToFront();
			_nextButton.BringToFront();
		}

		protected virtual void nextButton_click(object source, EventArgs e)
		{
			// Advances only when another page exists, but the layout runs anyway, so launchability
			// is rechecked.
			if (_indexOfFirstButton + _maxButtonsPerPage < NumButtonsDisplay)
			{
				_indexOfFirstButton += _maxButtonsPerPage;
			}
			LayoutWorkflowButtons(this, null);
		}

		protected virtual void prevButton_click(object source, EventArgs e)
		{
			// Clamped at 0, so previous on the first page just lays out again.
			_indexOfFirstButton = Math.Max(0, _indexOfFirstButton - _maxButtonsPerPage);
			LayoutWorkflowButtons(this, null);
		}

		#endregion

		#region IPermissionToNavigate, IKioskViewTransition

		/// <summary>
		/// This menu never blocks navigation away.
		/// </summary>
		public virtual bool PermissionToNavigate
		{
			get { return true; }
		}

		/// <summary>
		/// Shows the first page of the buttons that can launch now.
		/// </summary>
		public virtual void KioskViewActivated()
		{
			// Every activation starts again at the first page, with launchability rechecked.
			_indexOfFirstButton = 0;
			LayoutWorkflowButtons(this, null);
		}

		#endregion
	}
}
