using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Languages = Velneto.RetailPlatform.Media.Languages;
using Velneto.PM.ModuleSupport;

namespace Velneto.PM.Views.InstallBorders
{
	/// <summary>
	/// Custom visual component representing an image viewer and presents label linked to an image name
	/// </summary>
	public class BorderCell : KioskUserControlBase, ITopLevelKioskWindow
	{
		#region Private fields

		private const int numOfIconsSupported = 14;

		private ImaViewer imaViewer;
		private bool showFullProductName;
		private System.ComponentModel.Container components = null;
		private TransparentLabel prodNameLabel;
		private ImageBox iconPic2;
		private ImageBox iconPic3;
		private ImageBox iconPic4;
		private ImageBox iconPic5;
		private ImageBox iconPic6;
		private ImageBox iconPic7;
		private ImageBox iconPic14;
		private ImageBox iconPic13;
		private ImageBox iconPic12;
		private ImageBox iconPic11;
		private ImageBox iconPic10;
		private ImageBox iconPic9;
		private ImageBox iconPic8;
		private ImageBox[] iconPicList;
		private ImageBox iconPic1;
		private uint originalViewerSize;
		private bool _selected;
		private bool showLanguages;
		private Languages.LanguageDefinition[] dispLang;
		private int _productQty;
		private int _prevProdQty;
		private string _productNameText = "";
		private string mCategory = "";
		private string mProductOutType = "";
		private string mProductSizeCollection = "";
		private int _maxProdQty = 1;
		private bool _showActionBtn = true;
		private Size _selectedCellSize = new Size(207, 326);
		private Size _unSelectedCellSize = new Size(207, 251);
		private string _prodSelIconKey = "TN6ImageCell.SelectedIcon";
		private string _prodUnSelIconKey = "TN6ImageCell.UnselectedIcon";

		#endregion Private fields

		#region Public events

		/// <summary>
		/// Notifies interested parties when the product quantity of the cell changes
		/// </summary>
		public event EventHandler QuantityChanged;

		/// <summary>
		/// Notifies interested parties when rendering of the displayed image fails
		/// </summary>
		public event EventHandler ImageRenderFailed;

		#endregion Public events

		#region Constructor and Dispose

		/// <summary>
		/// Creates the cell and wires up the image viewer.
		/// </summary>
		public BorderCell()
		{
			this.showFullProductName = true;
			InitializeComponent();

			this.originalViewerSize = (uint)this.imaViewer.Width;

			Image selIcon = MediaSupport.Instance.GetBitmap(_prodSelIconKey);
			this.prodSelIcon.Size = selIcon.Size;

			this.imaViewer.ImageChanged += this.prodSelIcon.UnderlyingImageChangedHandler;
			this.imaViewer.ImageChanged += this.frameNumberLabel.UnderlyingImageChangedHandler;
			this.imaViewer.EventError += new EventHandler(OnImaViewerRenderError);

			initLanguageIcon();
			UpdateImageCellDisplay();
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

		#endregion Constructor and Dispose

		#region Public methods

		public ImageBox backgroundImageBox;
    
		private TransparentLabel frameNumberLabel;
		private ImageBox prodSelIcon;
		/// <summary>
		/// Renders something async.
		/// </summary>
		/// <param name="submitterID">A string that uniquely identifies the calling context,
		/// so that the implementation knows if it needs to abort the render by 
		/// forwarding an Abort() call to its local renderer.</param>
		/// <param name="renderable">The thing to be rendered.</param>
		/// <param name="sourceRes">The image will be chosen that best matches this size.</param>
		/// <param name="editExclusions">Edit functions in this list will be excluded from the rendering.</param>
		/// <returns>True if invocation had no major problems (i.e., payload object's substance wasn't null).</returns>
		/// <remarks>If the invocation fails, using the destination image
		/// cache key (i.e., the image source name) will return the error
		/// image specified by the image cache.</remarks>
		[CLSCompliant(false)]
		public bool Render(string submitterID, Velneto.RetailPlatform.Input.IRenderable renderable, Velneto.RetailPlatform.Imaging.Common.ImageSize sourceRes, string editExclusions)
		{
			return imaViewer.Render(submitterID, renderable, sourceRes, editExclusions);
		}
        
		/// <summary>
		/// Sets image source
		/// </summary>
		public string ImageSource
		{
			set
			{
				if (value == null || value.Length == 0) 
				{
					imaViewer.PreRenderedImageSource = null ;
				}
				else
				{
					imaViewer.ImageSource = value;
				}
			}
		}
        
		/// <summary>
		/// Sets the prerendered image used as the source image
		/// </summary>
		public Image PreRenderedImageSource
		{
			set
			{
				imaViewer.PreRenderedImageSource = value;
			}
		}

		/// <summary>
		/// Gets the maximum image size, in pixels, of the underlying ImaViewer custom control
		/// </summary>
		[CLSCompliant(false)]
		public uint MaxImageSize
		{
			get
			{
				return this.originalViewerSize;
			}
		}
    
		/// <summary>
		/// Overrides base class implementation: Does nothing, preventing unwanted repaints and flashing.
		/// </summary>
		/// <param name="pevent"></param>
		/// <see cref="KioskUserControlBase.OnPaintBackground"/>
		/// <seealso cref="KioskUserControlBase.OnPaintBackground"/>
        
		protected override void OnPaintBackground (PaintEventArgs pevent)
		{
			// do nothing...
			return;
		}
        
		#endregion Public methods

		#region Public Properties

		/// <summary>
		/// Sets whether or not to show the full product name for this cell instance.
		/// </summary>
		/// <remarks>
		/// Defaults to true.
		/// </remarks>
		public bool ShowFullProductName
		{
			get
			{
				return this.showFullProductName;
			}
			set
			{
				if (this.showFullProductName != value)
				{
					this.showFullProductName = value;
					updateNameLable();
				}
			}
		}


		/// <summary>
		/// Gets and sets prod selected icon key
		/// </summary>
		public string ProdSelIconKey
		{
			get
			{
				return _prodSelIconKey;
			}
			set
			{			
				_prodSelIconKey = value;
			}
		}

		/// <summary>
		/// Gets and sets prod unselected icon key
		/// </summary>
		public string ProdUnSelIconKey
		{
			get
			{
				return _prodUnSelIconKey;
			}
			set
			{			
				_prodUnSelIconKey = value;
			}
		}

		/// <summary>
		/// Gets and sets if this cell is the current selection
		/// </summary>
		public bool Selected
		{
			get
			{
				return _selected;
			}
			set	
			{
				_selected = value;
				UpdateImageCellDisplay();
			}
		}

		/// <summary>
		/// Sets whether or not to show the languages the image supports at bottom of the cell
		/// </summary>
		public bool ShowLanguages
		{
			get
			{
				return this.showLanguages;
			}
			set
			{
				this.showLanguages = value;
				this.updateLanguagesIcons();
			}
		}
		
		/// <summary>
		/// Sets the languages displayed at bottom of the cell if ShowLanguages is set to True
		/// </summary>
		public Languages.LanguageDefinition[] ProductLang
		{
			get
			{
				return dispLang;
			}

			set
			{
				this.dispLang = value;
				this.updateLanguagesIcons();
			}
		}

		/// <summary>
		/// Gets and sets frame number text 
		/// </summary>
		public string FrameNumberLabel
		{
			get
			{
				return this.frameNumberLabel.Text;
			}
			set
			{
				this.frameNumberLabel.Text = value;
			}
		}

		/// <summary>
		/// Gets and sets name of the product displayed
		/// </summary>
		public string ProductNameLabel
		{
			get
			{
				return _productNameText;
			}
			set
			{
				_productNameText = value;	
				updateNameLable();
			}
		}

		/// <summary>
		/// Gets and sets Catetory of the product displayed
		/// </summary>
		public string ProductCategory
		{
			get
			{
				return mCategory;
			}
			set
			{
				mCategory = value;
			}
		}

		/// <summary>
		/// Gets and sets OutputType of the product displayed
		/// </summary>
		public string ProductOutType
		{
			get
			{
				return mProductOutType;
			}
			set
			{
				mProductOutType = value;  
			}
		}

		/// <summary>
		/// Gets and sets Size of the product displayed
		/// </summary>
		public string ProductSizeCollection
		{
			get
			{
				return mProductSizeCollection;
			}
			set
			{
				mProductSizeCollection = value;   
			}
		}

		/// <summary>
		/// Gets and sets "quantity" of images being printed
		/// </summary>
		public int ProductQuantity
		{
			get
			{
				return _productQty;
			}
			set
			{
				_productQty = value;
				ValidateProdQtyRange();                
				UpdateProductSelectionIconDisplay();
			}
		}

		/// <summary>
		/// Gets and sets Max posible 'quantity' of images to be printable
		/// </summary>
		public int MaxProductQuantity
		{
			get
			{
				return _maxProdQty;
			}
			set	
			{
				_maxProdQty = value;
			}
		}

		/// <summary>
		/// Gets and sets if ActionButton should displayed or not. Defaults to true.
		/// </summary>
		public bool ShowActionButton
		{
			get
			{
				return _showActionBtn;
			}
			set	
			{
				_showActionBtn = value;
			}
		}
		#endregion Public Properties

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.backgroundImageBox = new ImageBox();
			this.prodSelIcon = new ImageBox();
			this.frameNumberLabel = new TransparentLabel();
			this.imaViewer = new ImaViewer();
			this.prodNameLabel = new TransparentLabel();
			this.iconPic1 = new ImageBox();
			this.iconPic2 = new ImageBox();
			this.iconPic3 = new ImageBox();
			this.iconPic4 = new ImageBox();
			this.iconPic5 = new ImageBox();
			this.iconPic6 = new ImageBox();
			this.iconPic7 = new ImageBox();
			this.iconPic14 = new ImageBox();
			this.iconPic13 = new ImageBox();
			this.iconPic12 = new ImageBox();
			this.iconPic11 = new ImageBox();
			this.iconPic10 = new ImageBox();
			this.iconPic9 = new ImageBox();
			this.iconPic8 = new ImageBox();
			this.SuspendLayout();
			// 
			// backgroundImageBox
			// 
			this.backgroundImageBox.DatabaseKey = "BorderCell.BackGroundImage";
			this.backgroundImageBox.Location = new Point(0, 0);
			this.backgroundImageBox.Name = "backgroundImageBox";
			this.backgroundImageBox.Size = new Size(214, 342);
			this.backgroundImageBox.TabIndex = 0;
			this.backgroundImageBox.Click += new EventHandler(this.backgroundImageBox_Click);
			// 
			// prodSelIcon
			// 
			this.prodSelIcon.DatabaseKey = "TN6ImageCell.SelectedIcon";
			this.prodSelIcon.Location = new Point(9, 8);
			this.prodSelIcon.Name = "prodSelIcon";
			this.prodSelIcon.Size = new Size(22, 21);
			this.prodSelIcon.TabIndex = 1;
			this.prodSelIcon.Click += new EventHandler(this.backgroundImageBox_Click);
			// 
			// frameNumberLabel
			// 
			this.frameNumberLabel.DatabaseKey = "";
			this.frameNumberLabel.Font = new Font("Arial", 10F);
			this.frameNumberLabel.FontCategory = TextCategory.Small;
			this.frameNumberLabel.ForeColor = Color.White;
			this.frameNumberLabel.Location = new Point(168, 8);
			this.frameNumberLabel.Name = "frameNumberLabel";
			this.frameNumberLabel.Size = new Size(40, 16);
			this.frameNumberLabel.TabIndex = 2;
			this.frameNumberLabel.Text = "9999A";
			this.frameNumberLabel.TextAlign = ContentAlignment.TopRight;
			this.frameNumberLabel.TextAlignLocked = false;
			this.frameNumberLabel.TextColorKey = null;
			this.frameNumberLabel.TextDatabaseKey = "";
			this.frameNumberLabel.TextFontCategory = TextCategory.Small;
			this.frameNumberLabel.TextMargin = 0;
			this.frameNumberLabel.TextOpacity = 255;
			this.frameNumberLabel.TextTrimming = StringTrimming.EllipsisPath;
			this.frameNumberLabel.TextUseParentText = true;
			this.frameNumberLabel.Trimming = StringTrimming.EllipsisPath;
			this.frameNumberLabel.Click += new EventHandler(this.backgroundImageBox_Click);
			// 
			// imaViewer
			// 
			this.imaViewer.BackColor = Color.SlateGray;
			this.imaViewer.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.imaViewer.ForeColor = Color.White;
			this.imaViewer.Location = new Point(13, 27);
			this.imaViewer.Name = "imaViewer";
			this.imaViewer.Size = new Size(190, 172);
			this.imaViewer.TabIndex = 3;
			this.imaViewer.Click += new EventHandler(this.backgroundImageBox_Click);
			// 
			// prodNameLabel
			// 
			this.prodNameLabel.DatabaseKey = "";
			this.prodNameLabel.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.prodNameLabel.FontCategory = TextCategory.Body;
			this.prodNameLabel.ForeColor = Color.Black;
			this.prodNameLabel.Location = new Point(12, 203);
			this.prodNameLabel.Name = "prodNameLabel";
			this.prodNameLabel.Size = new Size(190, 95);
			this.prodNameLabel.TabIndex = 5;
			this.prodNameLabel.Text = "Name";
			this.prodNameLabel.TextAlign = ContentAlignment.TopCenter;
			this.prodNameLabel.TextAlignLocked = false;
			this.prodNameLabel.TextColorKey = null;
			this.prodNameLabel.TextDatabaseKey = "";
			this.prodNameLabel.TextFontCategory = TextCategory.Body;
			this.prodNameLabel.TextMargin = 0;
			this.prodNameLabel.TextOpacity = 255;
			this.prodNameLabel.TextTrimming = StringTrimming.Word;
			this.prodNameLabel.TextUseParentText = true;
			this.prodNameLabel.Trimming = StringTrimming.Word;
			this.prodNameLabel.Click += new EventHandler(this.backgroundImageBox_Click);
			// 
			// iconPic1
			// 
			this.iconPic1.DatabaseKey = "LanguageIcon.IconMore";
			this.iconPic1.Location = new Point(14, 301);
			this.iconPic1.Name = "iconPic1";
			this.iconPic1.Size = new Size(24, 16);
			this.iconPic1.TabIndex = 12;
			this.iconPic1.Visible = false;
			// 
			// iconPic2
			// 
			this.iconPic2.DatabaseKey = "LanguageIcon.IconMore";
			this.iconPic2.Location = new Point(41, 301);
			this.iconPic2.Name = "iconPic2";
			this.iconPic2.Size = new Size(24, 16);
			this.iconPic2.TabIndex = 13;
			this.iconPic2.Visible = false;
			// 
			// iconPic3
			// 
			this.iconPic3.DatabaseKey = "LanguageIcon.IconMore";
			this.iconPic3.Location = new Point(68, 301);
			this.iconPic3.Name = "iconPic3";
			this.iconPic3.Size = new Size(24, 16);
			this.iconPic3.TabIndex = 14;
			this.iconPic3.Visible = false;
			// 
			// iconPic4
			// 
			this.iconPic4.DatabaseKey = "LanguageIcon.IconMore";
			this.iconPic4.Location = new Point(95, 301);
			this.iconPic4.Name = "iconPic4";
			this.iconPic4.Size = new Size(24, 16);
			this.iconPic4.TabIndex = 15;
			this.iconPic4.Visible = false;
			// 
			// iconPic5
			// 
			this.iconPic5.DatabaseKey = "LanguageIcon.IconMore";
			this.iconPic5.Location = new Point(122, 301);
			this.iconPic5.Name = "iconPic5";
			this.iconPic5.Size = new Size(24, 16);
			this.iconPic5.TabIndex = 16;
			this.iconPic5.Visible = false;
			// 
			// iconPic6
			// 
			this.iconPic6.DatabaseKey = "LanguageIcon.IconMore";
			this.iconPic6.Location = new Point(149, 301);
			this.iconPic6.Name = "iconPic6";
			this.iconPic6.Size = new Size(24, 16);
			this.iconPic6.TabIndex = 17;
			this.iconPic6.Visible = false;
			// 
			// iconPic7
			// 
			this.iconPic7.DatabaseKey = "LanguageIcon.IconMore";
			this.iconPic7.Location = new Point(176, 301);
			this.iconPic7.Name = "iconPic7";
			this.iconPic7.Size = new Size(24, 16);
			this.iconPic7.TabIndex = 18;
			this.iconPic7.Visible = false;
			// 
			// iconPic14
			// 
			this.iconPic14.DatabaseKey = "LanguageIcon.IconMore";
			this.iconPic14.Location = new Point(176, 319);
			this.iconPic14.Name = "iconPic14";
			this.iconPic14.Size = new Size(24, 16);
			this.iconPic14.TabIndex = 25;
			this.iconPic14.Visible = false;
			// 
			// iconPic13
			// 
			this.iconPic13.DatabaseKey = "LanguageIcon.IconMore";
			this.iconPic13.Location = new Point(149, 319);
			this.iconPic13.Name = "iconPic13";
			this.iconPic13.Size = new Size(24, 16);
			this.iconPic13.TabIndex = 24;
			this.iconPic13.Visible = false;
			// 
			// iconPic12
			// 
			this.iconPic12.DatabaseKey = "LanguageIcon.IconMore";
			this.iconPic12.Location = new Point(122, 319);
			this.iconPic12.Name = "iconPic12";
			this.iconPic12.Size = new Size(24, 16);
			this.iconPic12.TabIndex = 23;
			this.iconPic12.Visible = false;
			// 
			// iconPic11
			// 
			this.iconPic11.DatabaseKey = "LanguageIcon.IconMore";
			this.iconPic11.Location = new Point(95, 319);
			this.iconPic11.Name = "iconPic11";
			this.iconPic11.Size = new Size(24, 16);
			this.iconPic11.TabIndex = 22;
			this.iconPic11.Visible = false;
			// 
			// iconPic10
			// 
			this.iconPic10.DatabaseKey = "LanguageIcon.IconMore";
			this.iconPic10.Location = new Point(68, 319);
			this.iconPic10.Name = "iconPic10";
			this.iconPic10.Size = new Size(24, 16);
			this.iconPic10.TabIndex = 21;
			this.iconPic10.Visible = false;
			// 
			// iconPic9
			// 
			this.iconPic9.DatabaseKey = "LanguageIcon.IconMore";
			this.iconPic9.Location = new Point(41, 319);
			this.iconPic9.Name = "iconPic9";
			this.iconPic9.Size = new Size(24, 16);
			this.iconPic9.TabIndex = 20;
			this.iconPic9.Visible = false;
			// 
			// iconPic8
			// 
			this.iconPic8.DatabaseKey = "LanguageIcon.IconMore";
			this.iconPic8.Location = new Point(14, 319);
			this.iconPic8.Name = "iconPic8";
			this.iconPic8.Size = new Size(24, 16);
			this.iconPic8.TabIndex = 19;
			this.iconPic8.Visible = false;
			// 
			// BorderCell
			// 
			this.Controls.Add(this.iconPic14);
			this.Controls.Add(this.iconPic13);
			this.Controls.Add(this.iconPic12);
			this.Controls.Add(this.iconPic11);
			this.Controls.Add(this.iconPic10);
			this.Controls.Add(this.iconPic9);
			this.Controls.Add(this.iconPic8);
			this.Controls.Add(this.iconPic7);
			this.Controls.Add(this.iconPic6);
			this.Controls.Add(this.iconPic5);
			this.Controls.Add(this.iconPic4);
			this.Controls.Add(this.iconPic3);
			this.Controls.Add(this.iconPic2);
			this.Controls.Add(this.prodNameLabel);
			this.Controls.Add(this.iconPic1);
			this.Controls.Add(this.frameNumberLabel);
			this.Controls.Add(this.prodSelIcon);
			this.Controls.Add(this.imaViewer);
			this.Controls.Add(this.backgroundImageBox);
			this.Name = "BorderCell";
			this.Size = new Size(214, 342);
			this.ResumeLayout(false);
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Initializes the language icon array
		/// </summary>
		private void initLanguageIcon()
		{
			this.iconPicList = new ImageBox[]{this.iconPic1,
												 this.iconPic2,
												 this.iconPic3,
												 this.iconPic4,
												 this.iconPic5,
												 this.iconPic6,
												 this.iconPic7,
												 this.iconPic8,
												 this.iconPic9,
												 this.iconPic10,
												 this.iconPic11,
												 this.iconPic12,
												 this.iconPic13,
												 this.iconPic14};
			foreach (ImageBox icon in this.iconPicList)
			{
				icon.Visible = true;
			}
		}

		/// <summary>
		///  Updates display, displaying (or not) images, etc.
		/// </summary>
		private void UpdateImageCellDisplay()
		{
			UpdateProductSelectionIconDisplay();
			updateNameLable();
		}	

				
		/// <summary>
		/// Updates text for product name label based on ShowFullProductName's value.
		/// </summary>
		private void updateNameLable()
		{
			if (showFullProductName)
			{
				prodNameLabel.Text = this._productNameText + "\n" +
					mCategory + "\n" +
					mProductOutType + "\n" +
					mProductSizeCollection;
			}
			else
			{
				prodNameLabel.Text = _productNameText;
			}
		}
		/// <summary>
		/// Instantiates and add/removes language icons based the given languages at bottom of the cell
		/// </summary>
		private void updateLanguagesIcons()
		{
			int i = 0;
			string keyStr = "";

			/* ---------------------- 
			 * Hides all the icons 
			 *-----------------------  */
			for (i=0; i<numOfIconsSupported; i++)
			{
				this.iconPicList[i].Visible = false;
			}
			
			i=0;
			if (this.ShowLanguages == true)
			{
				if (this.dispLang == null || this.dispLang.Length == Languages.Available.Length)
				{
					return;
				}
				foreach(Languages.LanguageDefinition language in this.dispLang )
				{
					if (language.ButtonGraphicKey != null)
					{
						keyStr = language.ButtonGraphicKey.Replace("LanguageButton", "LanguageIcon");
					}
					else
					{
						keyStr = "LanguageIcon.IconMore";
					}
					
					if (i == (numOfIconsSupported - 1))
					{
						if (this.dispLang.Length == (numOfIconsSupported))
						{
							this.iconPicList[i].DatabaseKey = keyStr;
						}
						else
						{
							this.iconPicList[i].DatabaseKey = "LanguageIcon.IconMore";
						}
						this.iconPicList[i].Visible = true;
						break;
					}
					else
					{
						this.iconPicList[i].DatabaseKey = keyStr;
						this.iconPicList[i].Visible = true;
						i++;
					}
				}
			}
		}
        
		/// <summary>
		/// Updates product selection icon.
		/// </summary>
		private void UpdateProductSelectionIconDisplay()
		{
			if (_productQty > 0)
			{
				prodSelIcon.DatabaseKey = _prodSelIconKey;
			}
			else
			{
				prodSelIcon.DatabaseKey = _prodUnSelIconKey;
			}			
			_prevProdQty = _productQty;
		}

		/// <summary>
		/// Logic if product qty changed.
		/// </summary>
		private void OnProductQtyChanged()
		{
			ValidateProdQtyRange();
			UpdateProductSelectionIconDisplay();
			if (QuantityChanged != null)
			{
				QuantityChanged(this, null);
			}
		}

		/// <summary>
		/// Validates product qty's range
		/// </summary>
		private void ValidateProdQtyRange()
		{
			if (_productQty < 0)
			{
				_productQty = 0;
			} 
			// out of print paper
			else if(_productQty > _maxProdQty)
			{
				_productQty = _maxProdQty;
			}
		}
		#endregion Private Methods


		#region:  Event Handlers
		private void backgroundImageBox_Click(object sender, EventArgs e)
		{
			this.OnClick(null);
		}

		private void OnImaViewerRenderError(object obj, EventArgs args)
		{
			if (ImageRenderFailed != null)
			{
				ImageRenderFailed(this, null);
			}
		}
		#endregion:  Event Handlers
    
	}
}
