using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Velneto.PM.Views.Output
{
	/// <summary>
	/// Summary description for MusicTab.
	/// </summary>
	public class MusicTabXL : KioskUserControlBase, IAutomatedTestingSupport
	{
		private ImageBox tabBackground;
		private TransparentLabel tabLabel;
		private System.ComponentModel.Container components = null;

		private string _tabLabelDatabaseKey;
		private bool _selected;
		private string _selectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
		private string _regularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";

		public MusicTabXL()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.tabBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.tabLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.SuspendLayout();
			// 
			// tabBackground
			// 
			this.tabBackground.DatabaseKey = "FormCreatives.TabUnSelected";
			this.tabBackground.IdentifierForControl = "FormCreatives.TabUnSelected";
			this.tabBackground.Location = new System.Drawing.Point(0, 0);
			this.tabBackground.Name = "tabBackground";
			this.tabBackground.Size = new System.Drawing.Size(255, 93);
			this.tabBackground.StaticContentControl = false;
			this.tabBackground.TabIndex = 1;
			this.tabBackground.Click += new System.EventHandler(this.tab_Click);
			this.tabBackground.DoubleClick += new System.EventHandler(this.tab_Click);
			// 
			// tabLabel
			// 
			this.tabLabel.DatabaseKey = null;
			this.tabLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.tabLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Message;
			this.tabLabel.ForeColor = System.Drawing.Color.Black;
			this.tabLabel.IdentifierForControl = null;
			this.tabLabel.Location = new System.Drawing.Point(14, 9);
			this.tabLabel.Name = "tabLabel";
			this.tabLabel.Size = new System.Drawing.Size(226, 73);
			this.tabLabel.StaticContentControl = true;
			this.tabLabel.TabIndex = 10;
			this.tabLabel.Text = "9999A";
			this.tabLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.tabLabel.TextAlignLocked = true;
			this.tabLabel.TextColorKey = "Form.Tab.TextNotSelected";
			this.tabLabel.TextDatabaseKey = null;
			this.tabLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Message;
			this.tabLabel.TextMargin = 0;
			this.tabLabel.TextOpacity = ((System.Byte)(255));
			this.tabLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.tabLabel.TextUseParentText = true;
			this.tabLabel.Trimming = System.Drawing.StringTrimming.Word;
			this.tabLabel.Click += new System.EventHandler(this.tab_Click);
			this.tabLabel.DoubleClick += new System.EventHandler(this.tab_Click);
			// 
			// MusicTabXL
			// 
			this.Controls.Add(this.tabLabel);
			this.Controls.Add(this.tabBackground);
			this.Name = "MusicTabXL";
			this.Size = new System.Drawing.Size(255, 93);
			this.ResumeLayout(false);

		}

		#region Properties
		public string SelectedBackgroundDatabaseKey
		{
			get
			{
				return _selectedBackgroundDatabaseKey;
			}
			set
			{
				_selectedBackgroundDatabaseKey = value;
				MediaSupport.Instance.GetBitmap( _selectedBackgroundDatabaseKey );

				if ( _selected )
				{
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
				_regularBackgroundDatabaseKey = value;

				if ( _selected == false )
				{
					StateChanged();
				}
			}
		}
		/// <summary>
		/// The Text for this control should come from the creatives session
		/// </summary>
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
		[
		Browsable(false), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public bool SelectedMode
		{
			get
			{
				return _selected;
			}
			set
			{
				_selected = value;
                
				// Change color of label text based on selection
				if ( _selected )
				{
					tabLabel.TextColorKey = "Form.Tab.TextSelected";
				}
				else
				{
					tabLabel.TextColorKey = "Form.Tab.TextNotSelected";
				}

				StateChanged();
			}
		}

		/// <summary>
		/// The TabLabelText get and set methods should only used to
		/// override any database texts set as the label or for debuging 
		/// purposes.
		/// 
		/// The Text should be set from the creatives session instead of 
		/// being set from a label control in the designer.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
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
		/// <summary>
		/// Raised when the tab is clicked on.
		/// </summary>
		/// <remarks>
		/// The parent control should listen for this event and act 
		/// accordingly.  Such as changing the "selected" mode to true
		/// updaing the touch timer and showing the music tracks within
		/// the selected tab.
		/// </remarks>
		public event EventHandler TabClicked;

		void RaiseTabTouched()
		{
			// Check to see if tab is already selected
			if ( _selected == false )
			{
				if ( TabClicked != null )
				{
					TabClicked( this, null );
				}
			}
		}
		#endregion

		#region Methods

		void StateChanged()
		{
			if ( _selected )
			{
				tabBackground.DatabaseKey = _selectedBackgroundDatabaseKey;
			}
			else
			{
				tabBackground.DatabaseKey = _regularBackgroundDatabaseKey;
			}

			tabLabel.RefreshBackground();
		}
		#endregion

		#region IEventHandlers
		
		
		/// <summary>
		/// Handles the Click from the parent control.
		/// 
		/// The handling of the Click event allows the control to appear
		/// as a button to the user.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tab_Click(object sender, EventArgs e)
		{
			RaiseTabTouched();
		}

		#endregion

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
