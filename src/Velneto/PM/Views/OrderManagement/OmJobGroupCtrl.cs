/*
 * Displays one order as a row of labels, a thumbnail viewer, eight output icons and two buttons,
 * all laid over a background image box that fills the control. The properties mostly pass straight
 * through to a child's Visible, Text, TextDatabaseKey or Size. Clicks are turned into three
 * events: the details button and the error button each raise their own event, and the labels,
 * thumbnail viewer and background share a handler that raises OmJobGroupTouched. IsSelected, or
 * ToggleSelected, switches the text color key on the six labels and rebuilds the background key
 * from m_idx and the selection state.
 */
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.OrderManagement
{
	public partial class OmJobGroupCtrl : KioskUserControlBase, ITopLevelKioskWindow
	{
		#region Component Designer generated code
		/// <summary>
		/// Disposes the designer container only when called from Dispose() and the container
		/// exists. base.Dispose always runs afterwards.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose(  );
			base.Dispose( disposing );
		}
		#endregion

		#region Member variables
		/// <summary>
		/// Backing field for IsSelected. Its setter writes this field before using it to pick keys.
		/// </summary>
		private bool _isSelected = false;
		private string _labelColorMapKey = "OmJobGroup.TextColor.NotSelected";
		/// <summary>
		/// Number inserted into the background key by IsSelected, and set by ToggleSelected. It
		/// starts at 1, which matches the "OmJobGroup1.Background.NotSelected" key the designer
		/// assigns.
		/// </summary>
		int m_idx = 1;
		/// <summary>
		/// The heights are kept unchanged by GrowOrderNumberLabel, which only alters position and
		/// width. The values are the designer sizes, 30 for the order number and 36 for the
		/// customer ID.
		/// </summary>
		static int ORDER_NUMBER_HEIGHT = 30;
		static int CUSTOMER_ID_HEIGHT = 36;
		#endregion
		#region Controls
		private ImageButton _orderDetailsButton;
		private TransparentLabel _customerIDLabel;
		private TransparentLabel _orderNumberLabel;
		private TransparentLabel _orderStatusLabel;
		private TransparentLabel _orderIDLabel;
		private TransparentLabel _orderDateLabel;
		private ImageButton _errorDetailsButton;
		private TransparentLabel _orderOutputDetailsLabel;
		private ImageBox _background;
		private ImageBox _orderOutput1Icon;
		private ImageBox _orderOutput2Icon;
		private ImageBox _orderOutput3Icon;
		private ImageBox _orderOutput4Icon;
		private ImageBox _orderOutput5Icon;
		private ImageBox _orderOutput6Icon;
		private ImaViewer _thumbnailViewer;
		private ImageBox _orderOutput7Icon;
		private ImageBox _orderOutput8Icon;
		#endregion
		/// <summary>
		/// InitializeComponent has to run first, because every control field is null until it
		/// creates them.
		/// </summary>
		public OmJobGroupCtrl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Sets the control's own Visible from its children right after they are created, so
			// the control starts hidden if no child reports visible.
			SetComponentLevelVisibility();

			// Each label and both buttons are subscribed so they get notified whenever the
			// background image changes. The thumbnail viewer and the output icons are not
			// subscribed.
			_background.ImageChanged += _customerIDLabel.UnderlyingImageChangedHandler;
			_background.ImageChanged += _orderNumberLabel.UnderlyingImageChangedHandler;
			_background.ImageChanged += _orderStatusLabel.UnderlyingImageChangedHandler;
			_background.ImageChanged += _orderIDLabel.UnderlyingImageChangedHandler;
			_background.ImageChanged += _orderDateLabel.UnderlyingImageChangedHandler;
			_background.ImageChanged += _orderOutputDetailsLabel.UnderlyingImageChangedHandler;
			_background.ImageChanged += _orderDetailsButton.UnderlyingImageChangedHandler;
			_background.ImageChanged += _errorDetailsButton.UnderlyingImageChangedHandler;
		}


		#region Public events on the top-level
    #pragma warning disable 0067
    /// <summary>
    /// Raised with a null EventArgs by _someControl_Click. Clicks on the output icons and the two
    /// buttons do not raise it.
    /// </summary>
    public event EventHandler OmJobGroupTouched;
    #pragma warning restore 0067
    public event EventHandler OmJobGroupDetailsTouched;
		public event EventHandler OmJobGroupErrorTouched;
		#endregion

		[
		System.ComponentModel.Description("The Visibility of the Order Details Button"),
		]
		public bool OrderDetailsButtonVisible
		{
			get 
			{
				return _orderDetailsButton.Visible;
			}
			set 
			{
				_orderDetailsButton.Visible = value;
				SetComponentLevelVisibility();
			}
		}

        [
        System.ComponentModel.Description("The Visibility of the ThumbnailViewer ImxViewer"),
        ]
        public bool ThumbnailViewerVisible
        {
            get
            {
                return _thumbnailViewer.Visible;
            }
            set
            {
                _thumbnailViewer.Visible = value;
            }
        }

		[
        System.ComponentModel.Description("The image to display in the image cell.  Set to null for render failure message."),
		]
		public System.Drawing.Image ThumbnailViewerPicture
		{
			set
			{
				_thumbnailViewer.PreRenderedImageSource = value;
			}
		}

        [
        System.ComponentModel.Description("Return the ImaViewer is the client wants to do \"raw\" stuff with it."),
        ]
        public ImaViewer ThumbnailViewer
        {
            get
            {
                return _thumbnailViewer;
            }
        }

		[
		System.ComponentModel.Description("Text for the CustomerID label (no Database lookup"),
		]
		public string CustomerIDLabelText
		{
			get 
			{
				return _customerIDLabel.Text;
			}

			set 
			{
				_customerIDLabel.Text = value;
			}
		}

		[
		System.ComponentModel.Description("The Visibility of the CustomerID Label"),
		]
		public bool CustomerIDLabelVisible
		{
			get 
			{
				return _customerIDLabel.Visible;
			}
			set 
			{
				_customerIDLabel.Visible = value;
			}
		}

		[
		System.ComponentModel.Description("Text for the Order Number label (no Database lookup"),
		]
		public string OrderNumberLabelText
		{
			get 
			{
				return _orderNumberLabel.Text;
			}

			set 
			{
				_orderNumberLabel.Text = value;
			}
		}

		[
		System.ComponentModel.Description("The Visibility of the OrderNumber Label"),
		]
		public bool OrderNumberLabelVisible
		{
			get 
			{
				return _orderNumberLabel.Visible;
			}
			set 
			{
				_orderNumberLabel.Visible = value;
			}
		}

		[
		System.ComponentModel.Description("Expand the OrderNumber field and make it larger"),
		]
		public bool GrowOrderNumberLabel
		{
			set 
			{
				if (value == true)
				{
					_orderNumberLabel.Location = new System.Drawing.Point(120,45 );
					_orderNumberLabel.Size = new System.Drawing.Size(188,ORDER_NUMBER_HEIGHT );
					_customerIDLabel.Location =new System.Drawing.Point(120,4 );
					_customerIDLabel.Size = new System.Drawing.Size(188,CUSTOMER_ID_HEIGHT );
				}
				else
				{
					_orderNumberLabel.Location = new System.Drawing.Point(180,45 );
					_orderNumberLabel.Size = new System.Drawing.Size(128,ORDER_NUMBER_HEIGHT );
					_customerIDLabel.Location =new System.Drawing.Point(180,4 );
					_customerIDLabel.Size = new System.Drawing.Size(128,CUSTOMER_ID_HEIGHT );
				}
			}
		}

        [
        System.ComponentModel.Description("Expand the OrderStatus field - make it larger"),
        ]
        public bool GrowOrderStatusLabel
        {
            set
            {
                if (value == true)
                {
                    _orderStatusLabel.Size = new System.Drawing.Size(143, 30);
                }
                else
                {
                    _orderStatusLabel.Size =  new System.Drawing.Size(83, 30);
                }
            }
        }

		[
		System.ComponentModel.Description("Database tag for the Order Status label"),
		]
		public string OrderStatusLabelTag
		{
			get 
			{
				return _orderStatusLabel.TextDatabaseKey;
			}

			set 
			{
				_orderStatusLabel.TextDatabaseKey = value;
			}
		}

		[
		System.ComponentModel.Description("The Visibility of the OrderStatus Label"),
		]
		public bool OrderStatusLabelVisible
		{
			get 
			{
				return _orderStatusLabel.Visible;
			}
			set 
			{
				_orderStatusLabel.Visible = value;
			}
		}

		[
		System.ComponentModel.Description("Text for the Order ID label (no Database lookup"),
		]
		public string OrderIDLabelText
		{
			get 
			{
				return _orderIDLabel.TextDatabaseKey;
			}

			set 
			{
				_orderIDLabel.TextDatabaseKey = value;
			}
		}

		[
		System.ComponentModel.Description("The Visibility of the OrderID Label"),
		]
		public bool OrderIDLabelVisible
		{
			get 
			{
				return _orderIDLabel.Visible;
			}
			set 
			{
				_orderIDLabel.Visible = value;
			}
		}

		[
		System.ComponentModel.Description("The Visibility of the Error Details Button"),
		]
		public bool ErrorDetailsButtonVisible
		{
			get 
			{
				return _errorDetailsButton.Visible;
			}
			set 
			{
				_errorDetailsButton.Visible = value;
			}
		}

		[
		System.ComponentModel.Description("Text for the Order Data label (no Database lookup"),
		]
		public string OrderDateLabelText
		{
			// Also reads and writes TextDatabaseKey rather than Text.
			get 
			{
				return _orderDateLabel.TextDatabaseKey;
			}

			set 
			{
				_orderDateLabel.TextDatabaseKey = value;
			}
		}

		[
		System.ComponentModel.Description("The Visibility of the Order Date Label"),
		]
		public bool OrderDateLabelVisible
		{
			get 
			{
				return _orderDateLabel.Visible;
			}
			set 
			{
				_orderDateLabel.Visible = value;
			}
		}

		[
		System.ComponentModel.Description("The Visibility of the Order Output #1 Icon"),
		]
		public bool OrderOutput1IconVisible
		{
			get 
			{
				return _orderOutput1Icon.Visible;
			}
			set 
			{
				_orderOutput1Icon.Visible = value;
			}
		}

		[
		System.ComponentModel.Description("The Visibility of the Order Output #2 Icon"),
		]
		public bool OrderOutput2IconVisible
		{
			get 
			{
				return _orderOutput2Icon.Visible;
			}
			set 
			{
				_orderOutput2Icon.Visible = value;
			}
		}

		[
		System.ComponentModel.Description("The Visibility of the Order Output #3 Icon"),
		]
		public bool OrderOutput3IconVisible
		{
			get 
			{
				return _orderOutput3Icon.Visible;
			}
			set 
			{
				_orderOutput3Icon.Visible = value;
			}
		}

		[
		System.ComponentModel.Description("The Visibility of the Order Output #4 Icon"),
		]
		public bool OrderOutput4IconVisible
		{
			get 
			{
				return _orderOutput4Icon.Visible;
			}
			set 
			{
				_orderOutput4Icon.Visible = value;
			}
		}

		[
		System.ComponentModel.Description("The Visibility of the Order Output #5 Icon"),
		]
		public bool OrderOutput5IconVisible
		{
			get 
			{
				return _orderOutput5Icon.Visible;
			}
			set 
			{
				_orderOutput5Icon.Visible = value;
			}
		}

		[
		System.ComponentModel.Description("The Visibility of the Order Output #6 Icon"),
		]
		public bool OrderOutput6IconVisible
		{
			get 
			{
				return _orderOutput6Icon.Visible;
			}
			set 
			{
				_orderOutput6Icon.Visible = value;
			}
		}

		[
		System.ComponentModel.Description("The Visibility of the Order Output #7 Icon"),
		]
		public bool OrderOutput7IconVisible
		{
			get 
			{
				return _orderOutput7Icon.Visible;
			}
			set 
			{
				_orderOutput7Icon.Visible = value;
			}
		}

		[
		System.ComponentModel.Description("The Visibility of the Order Output #8 Icon"),
		]
		public bool OrderOutput8IconVisible
		{
			get 
			{
				return _orderOutput8Icon.Visible;
			}
			set 
			{
				_orderOutput8Icon.Visible = value;
			}
		}

		[
		System.ComponentModel.Description("Text for the Output Details label (no Database lookup"),
		]
		public string OrderOutputDetailsLabelText
		{
			get 
			{
				return _orderOutputDetailsLabel.TextDatabaseKey;
			}
			// Stores the value and, if it is non-null, measures it in the label's TextFont wrapped
			// to the label width. If the wrapped text is taller than the label (39 high in the
			// designer), the font category drops to OrderManagementSmall. A null value skips the
			// measurement and leaves the font category as it is.
			set 
			{
				_orderOutputDetailsLabel.TextDatabaseKey = value;
				if (value != null)
				{
					// A temporary Graphics is created only to measure the text and is disposed
					// after the size check.
					System.Drawing.Graphics g = _orderOutputDetailsLabel.CreateGraphics();
					System.Drawing.SizeF s = g.MeasureString(_orderOutputDetailsLabel.TextDatabaseKey,_orderOutputDetailsLabel.TextFont,_orderOutputDetailsLabel.Width);
					if(s.Height > _orderOutputDetailsLabel.Height)
					{
						_orderOutputDetailsLabel.FontCategory = TextCategory.OrderManagementSmall;
					}
					g.Dispose();
				}
			}
		}

		[
		System.ComponentModel.Description("The Visibility of the Order Output Details Label"),
		]
		public bool OrderOutputDetailsLabelVisible
		{
			get 
			{
				return _orderOutputDetailsLabel.Visible;
			}
			set 
			{
				_orderOutputDetailsLabel.Visible = value;
			}
		}

		[
		System.ComponentModel.Description("Get/Set the background image box database key."),
		]
		public string BackgroundBitmapKey
		{
            get
            {
                return _background.DatabaseKey;
            }
            set
            {
                _background.DatabaseKey = value;
            }
		}

		[
		System.ComponentModel.Description("Get/Set the label color map key. See Velneto.PM.Media.xml"),
		]
		public string LabelColorMapKey
		{
			get
			{
				return _labelColorMapKey; 
			}
			set
			{
				_labelColorMapKey = value;
			}
		}

		[
		System.ComponentModel.Description("Change background bitmap and label color map based on selection state."),
		]
		public bool IsSelected
		{
			get 
			{
				return _isSelected ; 
			}
			// The six labels get the Selected or NotSelected text color key. The background key is
			// built from m_idx, so m_idx must be set first if it is to change.
			set 
			{
				_isSelected = value;

				string labelColorKey = "OmJobGroup.TextColor.NotSelected";
				if(_isSelected == true) labelColorKey = "OmJobGroup.TextColor.Selected";

				_customerIDLabel.TextColorKey = labelColorKey;
				_orderNumberLabel.TextColorKey = labelColorKey;
				_orderStatusLabel.TextColorKey = labelColorKey;
				_orderIDLabel.TextColorKey = labelColorKey;
				_orderDateLabel.TextColorKey = labelColorKey;
				_orderOutputDetailsLabel.TextColorKey = labelColorKey;

				// Example: with m_idx = 2 and _isSelected true, the key becomes
				// "OmJobGroup2.Background.Selected".
				string background = "OmJobGroup" + m_idx.ToString() + ".Background.NotSelected";
				if(_isSelected == true) background = "OmJobGroup" + m_idx.ToString() + ".Background.Selected";
				_background.DatabaseKey = background;
			}
		}

		/// <summary>
		/// Assigns m_idx before setting IsSelected, so the background key built in the IsSelected
		/// setter uses the new index.
		/// </summary>
		public void ToggleSelected (int idx, bool isSelected)
		{
			m_idx = idx;
			IsSelected = isSelected;
		}

		/// <summary>
		/// Walks the child controls and stops at the first one whose Visible is true. The control
		/// itself is shown only if such a child was found, so with no children it ends up hidden.
		/// </summary>
		private void SetComponentLevelVisibility()
		{
			bool visible = false;
			for(int i = 0; i < Controls.Count; i++)
			{
				System.Collections.IEnumerator myEnumerator = Controls.GetEnumerator();
				while (myEnumerator.MoveNext())
				{
					System.Windows.Forms.Control control = (System.Windows.Forms.Control) myEnumerator.Current;
					if(control.Visible == true)
					{
						visible = true;
						break;
					}
				}
			}

			Visible = visible;
		}

		/// <summary>
		/// Shared click handler that the designer attaches to the six labels, the thumbnail viewer
		/// and the background.
		/// </summary>
		private void _someControl_Click(object sender, System.EventArgs e)
		{
			RaiseOmJobGroupTouched();
		}

		#region Event raising functions
		/// <summary>
		/// When nobody has subscribed, nothing happens. Handlers receive this control as sender and
		/// a null EventArgs, so they must not dereference e.
		/// </summary>
		private void RaiseOmJobGroupTouched()
		{
			if (OmJobGroupTouched != null)
				OmJobGroupTouched(this, null);
		}

		private void RaiseOmJobGroupDetailsTouched()
		{
			if (OmJobGroupDetailsTouched != null)
				OmJobGroupDetailsTouched(this, null);
		}
		private void RaiseOmJobGroupErrorTouched()
		{
			if (OmJobGroupErrorTouched != null)
				OmJobGroupErrorTouched(this, null);
		}
		#endregion

		/// <summary>
		/// The empty override stops the base class from painting a background. The _background
		/// image box, docked to fill, covers the whole 777x82 area instead.
		/// </summary>
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
		{
		}

		/// <summary>
		/// Clicks on the details button raise only OmJobGroupDetailsTouched, because the button is
		/// not wired to _someControl_Click.
		/// </summary>
		private void _orderDetailsButton_Click(object sender, System.EventArgs e)
		{
			RaiseOmJobGroupDetailsTouched();
		}

		/// <summary>
		/// Clicks on the error button likewise raise only OmJobGroupErrorTouched.
		/// </summary>
		private void _errorDetailsButton_Click(object sender, System.EventArgs e)
		{
			RaiseOmJobGroupErrorTouched() ;
		}
	}
}
