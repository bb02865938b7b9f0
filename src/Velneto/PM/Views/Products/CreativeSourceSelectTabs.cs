/*
 * Shows one selectable tab made of a background image with a label drawn on top, where the
 * background's database key is swapped between a selected and a regular key. Setting SelectedMode,
 * or changing the key for the state currently shown, runs StateChanged, which assigns the key and
 * refreshes the label. A click on either child control raises TabClicked, but only while the tab
 * is not selected, and the listener is left to set SelectedMode.
 */
using System;
using System.ComponentModel;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Products
{
	public class CreativeTab : KioskUserControlBase, IAutomatedTestingSupport
	{
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox tabBackground;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel tabLabel;


		private Container components = null;
		

		string _tabLabelDatabaseKey;
		/// <summary>
		/// The regular default matches the key the designer code gives tabBackground, so a new tab
		/// already looks unselected before StateChanged is ever called.
		/// </summary>
		string _selectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
		string _regularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
		bool _selected;
		#region initialization 

		public CreativeTab()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
				components.Dispose();
			base.Dispose( disposing );
		}
		#region Component Designer generated code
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
			this.tabLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.tabLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Highlight;
			this.tabLabel.ForeColor = System.Drawing.Color.Black;
			this.tabLabel.Location = new System.Drawing.Point(14, 9);
			this.tabLabel.Name = "tabLabel";
			this.tabLabel.Size = new System.Drawing.Size(124, 53);
			this.tabLabel.TabIndex = 10;
			this.tabLabel.Text = "9999A";
			this.tabLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.tabLabel.TextAlignLocked = true;
			this.tabLabel.TextColorKey = null;
			this.tabLabel.TextDatabaseKey = null;
			this.tabLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Highlight;
			this.tabLabel.TextMargin = 0;
			this.tabLabel.TextOpacity = ((System.Byte)(255));
			this.tabLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.tabLabel.TextUseParentText = true;
			this.tabLabel.Trimming = System.Drawing.StringTrimming.Word;
			this.tabLabel.Click += new System.EventHandler(this.tab_Click);
			this.tabLabel.DoubleClick += new System.EventHandler(this.tab_Click);
			// 
			// CreativeTab
			// 
			this.Controls.Add(this.tabLabel);
			this.Controls.Add(this.tabBackground);
			this.Name = "CreativeTab";
			this.Size = new System.Drawing.Size(151, 71);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
		#region public properties
		public string SelectedBackgroundDatabaseKey
		{
			get
			{
				return _selectedBackgroundDatabaseKey;
			}
			set
			{
				_selectedBackgroundDatabaseKey = value;
				// preload the selected background to make it available locally
				Velneto.RetailPlatform.Media.MediaSupport.Instance.GetBitmap(_selectedBackgroundDatabaseKey);

				// Only the key for the state currently shown needs a redraw; a new selected key on
				// an unselected tab is just stored (and preloaded) until SelectedMode turns true.
				if ( _selected )
				{   // because we are selected state's bitmap has changed
					// we should also update the state
					StateChanged();
				}
			}
		}
		public string RegularBackgroundDatabaseKey
		{
			get
			{
				return _regularBackgroundDatabaseKey;
			}
			set
			{
				// Unlike the selected key, this setter does not preload the bitmap.
				_regularBackgroundDatabaseKey = value;
				if ( !_selected )
				{   // because we are unselected state's bitmap has changed
					// we should also update the state
					StateChanged();
				}
			}
		}
		public string CreativeTabDatabaseKey
		{
			get
			{
				return _tabLabelDatabaseKey;
			}

			set
			{
				_tabLabelDatabaseKey = value;
				tabLabel.DatabaseKey = _tabLabelDatabaseKey;
			}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool SelectedMode
		{
			get
			{
				return _selected;
			}
			set
			{
				// StateChanged runs even if the value is unchanged, so setting the same mode again
				// still reassigns the key and refreshes the label.
				_selected = value;
				StateChanged();
			}
		}
        [Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string TabLabelText 
        {
            get
            {
                return tabLabel.Text;
            }
            set
            {
                tabLabel.Text = value;
            }
        }
		#endregion
		#region Events
		public event EventHandler TabClicked;
		private void RaiseTabTouched()
		{
			// Touching the tab that is already selected raises nothing, so a listener never gets a
			// repeat selection of the current tab.
			if (_selected) return;

			if (TabClicked != null)
			{
				// Passes null instead of EventArgs.Empty, so handlers must not read the event
				// arguments.
				TabClicked(this, null);
			}
		}
		#endregion
		/// <summary>
		/// Change the look of the selection button
		/// </summary>
		private void StateChanged()
		{
			if (_selected)
			{
				tabBackground.DatabaseKey = _selectedBackgroundDatabaseKey;
			}
			else
			{
				tabBackground.DatabaseKey = _regularBackgroundDatabaseKey;
			}
			// tabLabel is added to Controls before tabBackground and so sits above it; it is
			// refreshed here so that it redraws against the new background image.
			tabLabel.RefreshBackground();
		}
		#region UI Actions
		private void tab_Click(object sender, System.EventArgs e)
		{
			RaiseTabTouched();
		}
		#endregion
		#region IAutomatedTestingSupport Members

		public bool StaticContentControl
		{
			get
			{
				// Always false, and the setter discards any value.
				return false;
			}
			set
			{
			}
		}

		public string  IdentifierForControl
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
