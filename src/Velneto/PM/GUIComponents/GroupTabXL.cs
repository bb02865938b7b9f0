using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// A tab of the select-by-group screens, one per way of grouping the pictures (by date, by folder...):
	/// its label (CreativeTabDatabaseKey) on the regular or, when it is the selected tab (SelectedMode),
	/// the selected background; a touch raises TabClicked.
	/// </summary>
	public class GroupTabXL : KioskUserControlBase
	{
		private ImageBox _background;
		private TransparentLabel _label;
		private bool _selectedMode;
		private string _regularBackgroundDatabaseKey = "GroupTab.Regular";
		private string _selectedBackgroundDatabaseKey = "GroupTab.Selected";

		public event EventHandler TabClicked;

		public GroupTabXL()
		{
			_background = new ImageBox();
			_background.Name = "background";
			_background.Dock = DockStyle.Fill;
			_label = new TransparentLabel();
			_label.Name = "label";
			_label.Dock = DockStyle.Fill;
			_label.TextAlign = ContentAlignment.MiddleCenter;
			_label.ForeColor = Color.White;
			_label.FontCategory = TextCategory.FONTCAT_BUTTON_SMALL;
			_label.Click += new EventHandler(part_Click);
			_background.Click += new EventHandler(part_Click);
			Controls.Add(_label);
			Controls.Add(_background);
			_label.BringToFront();
			ShowBackground();
		}

		public string RegularBackgroundDatabaseKey
		{
			get { return _regularBackgroundDatabaseKey; }
			set { _regularBackgroundDatabaseKey = value; ShowBackground(); }
		}

		public string SelectedBackgroundDatabaseKey
		{
			get { return _selectedBackgroundDatabaseKey; }
			set { _selectedBackgroundDatabaseKey = value; ShowBackground(); }
		}

		/// <summary>
		/// The text key of the tab's label.
		/// </summary>
		public string CreativeTabDatabaseKey
		{
			get { return _label.TextDatabaseKey; }
			set { _label.TextDatabaseKey = value; }
		}

		/// <summary>
		/// Whether this is the selected tab.
		/// </summary>
		public bool SelectedMode
		{
			get { return _selectedMode; }
			set { _selectedMode = value; ShowBackground(); }
		}

		private void ShowBackground()
		{
			_background.DatabaseKey = _selectedMode ? _selectedBackgroundDatabaseKey : _regularBackgroundDatabaseKey;
		}

		private void part_Click(object sender, EventArgs e)
		{
			if (TabClicked != null)
			{
				TabClicked(this, e);
			}
		}
	}

	/// <summary>
	/// The group tab of the classic select-by-group screen.
	/// </summary>
	public class GroupTab : GroupTabXL
	{
	}
}
