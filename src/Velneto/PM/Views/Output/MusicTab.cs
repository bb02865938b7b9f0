using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.Output
{
	/// <summary>
	/// Displays a selectable category tab for the music selection screen.
	/// </summary>
	public class MusicTab : KioskUserControlBase, IAutomatedTestingSupport
	{
		#region Private Attributes

		private ImageBox tabBackground;

		private TransparentLabel tabLabel;

		private Container components = null;

		private string _tabLabelDatabaseKey;
		private bool _selected = false;

		private string _selectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
		private string _regularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";

		#endregion Private Attributes

		#region Construction/ Disposal

		public MusicTab()
		{
			// This call is required by the Windows.Forms Designer. DO NOT REMOVE.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.tabLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.SuspendLayout();
			// 
			// tabBackground
			// 
			this.tabBackground.DatabaseKey = "FormCreatives.TabUnSelected";
			this.tabBackground.Location = new System.Drawing.Point(0, 0);
			this.tabBackground.Name = "tabBackground";
			this.tabBackground.Size = new System.Drawing.Size(151, 71);
			this.tabBackground.TabIndex = 1;
			this.tabBackground.Click += new System.EventHandler(this.tab_Click);
			this.tabBackground.DoubleClick += new System.EventHandler(this.tab_Click);
			//
			// tabLabel
			//
			this.tabLabel.DatabaseKey = null;
			this.tabLabel.Font = new Font("Arial", 10f);
			this.tabLabel.FontCategory = TextCategory.Category4;
			this.tabLabel.ForeColor = Color.Black;
			this.tabLabel.Location = new Point(14, 9);
			this.tabLabel.Name = "tabLabel";
			this.tabLabel.Size = new Size(124, 53);
			this.tabLabel.TabIndex = 10;
			this.tabLabel.Text = "9999A";
			this.tabLabel.TextAlign = ContentAlignment.MiddleCenter;
			this.tabLabel.TextAlignLocked = true;
			this.tabLabel.TextColorKey = null;
			this.tabLabel.TextDatabaseKey = null;
			this.tabLabel.TextFontCategory = TextCategory.Category4;
			this.tabLabel.TextMargin = 0;
			this.tabLabel.TextOpacity = 255;
			this.tabLabel.TextTrimming = StringTrimming.Word;
			this.tabLabel.TextUseParentText = true;
			this.tabLabel.Trimming = StringTrimming.Word;
			this.tabLabel.Click += new EventHandler(this.tab_Click);
			this.tabLabel.DoubleClick += new EventHandler(this.tab_Click);

			this.Controls.Add(this.tabLabel);
			this.Controls.Add(this.tabBackground);
			this.Name = "CreativeTab";
			this.Size = new System.Drawing.Size(151, 71);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion Construction/ Disposal

		#region Properties

		/// <summary>
		/// Database Key lookup for the background shown while this tab is selected
		/// </summary>
		public string SelectedBackgroundDatabaseKey
		{
			get { return _selectedBackgroundDatabaseKey; }
			set
			{
				_selectedBackgroundDatabaseKey = value;
				// Pre-load selected-state background
				MediaSupport.Instance.GetBitmap(_selectedBackgroundDatabaseKey);

				// Make sure the background graphic represents the new fields
				if (_selected)
					StateChanged();
			}
		}

		public string RegularBackgroundDatabaseKey
		{
			get { return _regularBackgroundDatabaseKey; }
			set
			{
				_regularBackgroundDatabaseKey = value;
				// Make sure the background graphic represents the new fields
				if (!_selected)
					StateChanged();
			}
		}

		public string CreativeTabDatabaseKey
		{
			get { return _tabLabelDatabaseKey; }
			set
			{
				_tabLabelDatabaseKey = value;
				tabLabel.DatabaseKey = _tabLabelDatabaseKey;
			}
		}

		/// <summary>
		/// Tell the tab to be selected (usually sets it to display like a tab is UP)
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool SelectedMode
		{
			get { return _selected; }
			set
			{
				_selected = value;
				StateChanged();
			}
		}


		/// <summary>
		/// The tab's name to load into the tabLabel label
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TabLabelText
		{
			get { return tabLabel.Text; }
			set { tabLabel.Text = value; }
		}
		#endregion Properties

		#region Event Handlers

		/// <summary>
		/// Fired when one music tab is clicked or double-clicked
		/// </summary>
		public event EventHandler TabClicked;

		private void RaiseTabTouched()
		{
			// The tab is already selected so it was touched twice in a row.  
			// Don't do anything more if this happens since it's already selected.
			if (_selected)
				return;

			// Invoke the tab clicked event
			if (this.TabClicked != null)
				TabClicked(this, null);
		}
		#endregion Event Handlers

		#region Private Methods

		private void StateChanged()
		{
			// Load the appropriate graphic
			if (_selected == true)
			{
				this.tabBackground.DatabaseKey = _selectedBackgroundDatabaseKey;
			}
			else
			{
				this.tabBackground.DatabaseKey = _regularBackgroundDatabaseKey;
			}
			this.tabLabel.RefreshBackground();
		}

		/// <summary>
		/// handles the user touching a tab
		/// </summary>
		private void tab_Click(object sender, EventArgs e)
		{
			RaiseTabTouched();
		}
		#endregion Private Methods

		#region IAutomatedTestingSupport Members

		public bool StaticContentControl
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		public string IdentifierForControl
		{
			get
			{
				return this.Text;
			}
			set
			{
				this.Text = value;
			}
		}
		#endregion
	}
}
