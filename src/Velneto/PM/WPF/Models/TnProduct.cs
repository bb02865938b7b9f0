namespace Velneto.PM.WPF.Models
{
    using System;
    using System.Drawing;
    using System.Text;
    using System.Windows.Threading;
    using System.Windows;
    using Microsoft.ApplicationBlocks.UIProcess;
    using Velneto.PM.MIKEObjects;
    using Velneto.RetailPlatform.Imaging.Common;
    using Velneto.RetailPlatform.Imaging.EditHelpers;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Imaging.Transforms;
    using Velneto.RetailPlatform.Input;
    using Velneto.RetailPlatform.Media;
    using Velneto.RetailPlatform.ProductSupport;
    using Velneto.RetailPlatform.Gui.WPF;
    using System.Windows.Media.Imaging;
    using System.Windows.Input;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// TnProduct holds all the data for a product item thumbnail on the Edit Management.
    /// This data allows for the change in representations based on state.
    /// </summary>
    public class TnProduct : TnItem
    {
        
        /// <summary>
        /// image for processing
        /// </summary>
        private IProductInstance _prod;

        private IProductItem _item;
        private static BitmapSource _progressImage = null;
        private static BitmapSource _checkBox = null;

        /// <summary>
        /// The thumbnail
        /// </summary>
        private BitmapSource _thumbnail;

        /// <summary>
        /// Normalized background crop image view for crop viewPort
        /// </summary>
        private BitmapSource _cropImage;

        /// <summary>
        /// Unnormalized crop image for product viewer
        /// </summary>
        private BitmapSource _productImage;

        /// <summary>
        /// order of rendering, crop first then product,
        /// set to true when cropImage is requested
        /// </summary>
        private bool _cropImageRequested = true;
        /// <summary>
        /// Set to true when productImage is requested
        /// </summary>
        private bool _productImageRequested = true;

        /// <summary>
        /// Set to true when cropImage is loaded
        /// </summary>
        private bool _cropImageLoaded;

        /// <summary>
        /// Set to true when productImage is loaded
        /// </summary>
        private bool _productImageLoaded;

        /// <summary>
        /// Set to true to hide the crop reticle on the next image render
        /// </summary>
        private bool _forceHiddenCropReticle;

        /// <summary>
        /// if the product is selected
        /// </summary>
        private bool _selected;

        /// <summary>
        /// If the product's product viewer has been clicked, we should display a warning
        /// icon if the render is unable to take place.
        /// </summary>
        private bool _productViewClicked = false;

        /// <summary>
        /// Store last opacity value to restore if modifying the value but not loading a new
        /// image
        /// </summary>
        private double _previousOpacity = 0;

        /// <summary>
        /// Current opacity of the crop indicator
        /// </summary>
        private double _opacity = 1d;

        /// <summary>
        /// Magnify the thumbnail
        /// </summary>
        protected ICommand _magnifyCommand;

        /// <summary>
        /// select the thumbnail
        /// </summary>
        protected ICommand _selectCommand;

        public bool IsChecked = false;

        public TnProduct(IProductInstance prod)
            : base()
        {
            ThumbNailType = TnType.PRODUCT;
            _prod = prod;
            _item = prod.GetProductItems()[0];
            Quantity = prod.Quantity;
            _checkBoxvisibility = prod.Quantity <= 0 ? Visibility.Hidden : Visibility.Visible;
            ThumbnailLoaded = false;
        }

        public TnProduct(IProductItem item)
            : base()
        {
            ThumbNailType = TnType.PRODUCT;
            _prod = null;
            _item = item;
            ThumbnailLoaded = false;
        }

        public ICommand MagnifyCommand
        {
            get { return _magnifyCommand; }
            set
            {
                _magnifyCommand = value;
                NotifyPropertyChanged("MagnifyCommand");
            }
        }
               
        public ICommand SelectCommand
        {
            get { return _selectCommand; }
            set
            {
                _selectCommand = value;
                NotifyPropertyChanged("SelectCommand");
            }
        }

        /// <summary>
        /// Gets the get product item.
        /// </summary>
        /// <value>The get product item.</value>
        public IProductItem GetProductItem
        {
            get { return _item; }
        }

        /// <summary>
        /// Gets the image thumbnail.
        /// </summary>
        /// <value>The image thumbnail.</value>
        public BitmapSource ImageThumbnail
        {
            get
            {
                if (!ThumbnailLoaded)
                {
                    if (_progressImage == null)
                    {
                            var bitmapProgress = MediaSupport.Instance.GetBitmapPath("BlackCircularProgress");
                            _progressImage = new BitmapImage(new System.Uri(bitmapProgress));
                            _progressImage.Freeze();
                    }

                    try
                    {
                        if (!_thumbnailRequested)
                        {
                            //Only render again if thumbnail is not requested.
                            if (_prod != null)
                            {
                                _tnRenderQid = "TnProduct_" + this.ProdInstanceID.InstanceID;
                            }
                            else
                            {
                                _tnRenderQid = "TnProduct_" + GetProductItem.Identifier.ItemID;
                            }
                            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new Action<uint, ImageSize, string>(SubmitRenderRequest), System.Windows.Threading.DispatcherPriority.Background, new object[] { 220u, ImageSize.Thumbnail, _tnRenderQid });
                            _thumbnailRequested = true;
                        }
                    }
                    catch (Exception)
                    {
                        _thumbnailRequested = false;
                    }

                    _thumbnail = _progressImage;
                }

                return _thumbnail;
            }
            set
            {
                _thumbnail = value;
                NotifyPropertyChanged("ImageThumbnail");
            }
        }

        /// <summary>
        /// Bound to the image in ArbitraryCropWith.  This is normalized to the output product size.
        /// </summary>
        public BitmapSource ImageCropView
        {
            get
            {
                if (!_cropImageLoaded)
                {
                    if (_progressImage == null)
                    {
                        var bitmapProgress = MediaSupport.Instance.GetBitmapPath("BlackCircularProgress");
                            _progressImage = new BitmapImage(new System.Uri(bitmapProgress));
                            _progressImage.Freeze();
                    }

                    try
                    {
                        if (!_cropImageRequested)
                        {
                            _forceHiddenCropReticle = true;
                            this.NotifyPropertyChanged("CropReticleVisible");

                            _previousOpacity = this.CropROIChanged;
                            this.CropROIChanged = 0.0;
                            
                            bool showCropReticle = (!this.FullImageMode && !this.ProductItemHasCreative);

                            Dispatcher.CurrentDispatcher.BeginInvoke(new Action<uint, ImageSize, string, bool>(this.SubmitRenderRequest), DispatcherPriority.Background, new object[] { CROP_IMAGE_SIZE, ImageSize.Preview, "TnProductImageCrop", showCropReticle });

                            _cropImageRequested = true;
                        }
                    }
                    catch (Exception)
                    {
                    }

                    if (ThumbnailLoaded)
                    {
                        _cropImage = _thumbnail;
                    }
                    else
                    {
                        _cropImage = _progressImage;
                    }
                }

                return _cropImage;
            }
            set
            {
                _cropImage = value;
                _cropImageRequested = false;
                this.NotifyPropertyChanged("ImageCropView");
            }
        }

        public BitmapSource ImageProductView
        {
            get
            {
                if (!_productImageLoaded)
                {
                    if (_progressImage == null)
                    {
                        var bitmapProgress = MediaSupport.Instance.GetBitmapPath("BlackCircularProgress");
                            _progressImage = new BitmapImage(new System.Uri(bitmapProgress));
                            _progressImage.Freeze();
                    }

                    try
                    {
                        if (!_productImageRequested)
                        {
                            Dispatcher.CurrentDispatcher.BeginInvoke(new Action<uint, ImageSize, string, bool>(this.SubmitRenderRequest), DispatcherPriority.Background, new object[] { PRODUCT_IMAGE_SIZE, ImageSize.Preview, "TnProductImageProduct", false });

                            _productImageRequested = true;
                        }
                    }
                    catch (Exception)
                    {
                    }

                    if (ThumbnailLoaded)
                    {
                        _productImage = _thumbnail;
                    }
                    else
                    {
                        _productImage = _progressImage;
                    }
                }

                return _productImage;
            }
            set
            {
                _productImage = value;
                _productImageRequested = false;
                this.NotifyPropertyChanged("ImageProductView");
            }
        }

        /// <summary>
        /// Gets or sets the crop REGION.
        /// </summary> 
        /// <value>The crop ROI.</value>
        public CropViewerRegion CropROI
        {
            get
            {
                CropViewerRegion cropRegion = new CropViewerRegion();
                Roi normalizedRoi = this._item.ItemDataSupplier.RegionOfInterest;

                cropRegion.W = this._item.ItemDataSupplier.ProductInputWidth * normalizedRoi.Width;
                cropRegion.H = this._item.ItemDataSupplier.ProductInputHeight * normalizedRoi.Height;
                cropRegion.X = this._item.ItemDataSupplier.ProductInputWidth * normalizedRoi.XLoc;
                cropRegion.Y = this._item.ItemDataSupplier.ProductInputHeight * normalizedRoi.YLoc;

                cropRegion.SourceImageWidth = this._item.ItemDataSupplier.ProductInputWidth;
                cropRegion.SourceImageHeight = this._item.ItemDataSupplier.ProductInputHeight;

                double ratio = (double)Math.Max(cropRegion.W, cropRegion.H) / Math.Min(cropRegion.W, cropRegion.H);
                if (cropRegion.H >= cropRegion.W)
                {
                    ratio = 1 / ratio;
                }

                cropRegion.AspectRatio = ratio;

                return cropRegion;
            }
            set
            {
                Roi roi = Roi.CreateNormalizedRoi(value.X, value.Y, value.W, value.H, this._item.ItemDataSupplier.ProductInputWidth, this._item.ItemDataSupplier.ProductInputHeight);
                this._item.ItemDataSupplier.RegionOfInterest = roi;
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action<uint, ImageSize, string>(this.SubmitRenderRequest), DispatcherPriority.Background, new object[] { 220u, ImageSize.Thumbnail, "TnProduct" });
                this._productImageLoaded = false;
                this.NotifyPropertyChanged("WarningVisibility");
                this.NotifyPropertyChanged("CropROIChanged");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the crop reticle should be visible.  If the product item has text or the
        /// cropping is set to full image mode, then this will return false.
        /// </summary>
        public bool CropReticleVisible
        {
            get
            {
                if (this._forceHiddenCropReticle)
                {
                    return false;
                }

                if (!this.FullImageMode && !this.ProductItemHasCreative)
                {
                    return true;
                }

                return false;
            }
        }

        public double CropROIChanged
        {
            get
            {
                if (ProductItemHasCreative)
                {
                    return _opacity = 0;  // Cropping a creative poster would move the text off the bottom of the document.
                }
                
                if (IsChecked)
                {
                    if ((_item.ItemDataSupplier.RegionOfInterest.Width < 1.0 && _item.ItemDataSupplier.RegionOfInterest.Height < 1.0))
                    {
                        return _opacity = 0.6;
                    }
                    return _opacity;
                }
                return _opacity;
            }
            set
            {
                this._opacity = value;
                this.NotifyPropertyChanged("CropROIChanged");
            }
        }

        public bool ProductItemHasCreative
        {
            get
            {
                try
                {
                    IEditImage editImg = GetProductItem.ItemDataSupplier as IEditImage;

                    if (editImg.EditIsInChain(EditNames.CreativeComposeName))
                        return true;         
                    return false;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the current crop mode is full image.  Reading the value
        /// will judge the whole chain.  Writing the value will only modify on portion of the chain.
        /// </summary>
        public bool FullImageMode
        {
            get
            {
                bool fullImage = false;

                IEditImage editImg = _item.ItemDataSupplier as IEditImage;
                IEditFormHelper editHelper = null;

                if (!editImg.EditIsInChain(EditNames.ProductInputCropName))
                {
                    editHelper = editImg.GetEdit(EditNames.CropName) as IEditFormHelper;
                    if (editHelper != null)
                    {
                        fullImage = editHelper.ReadNamedBoolParameter(ParameterNames.PrintFullImage);
                    }
                }
                else if (!editImg.EditIsInChain(EditNames.CropName))
                {
                    editHelper = editImg.GetEdit(EditNames.CropName) as IEditFormHelper;
                    if (editHelper != null)
                    {
                        fullImage = editHelper.ReadNamedBoolParameter(ParameterNames.PrintFullImage);
                    }
                }

                return fullImage;
            }
            set
            {
                IEditImage img = this._item.ItemDataSupplier as IEditImage;
                IEditFormHelper editHelper = null;

                // modifying product input crop - These only happen when a product item does not have a crop edit.
                // This should not happen with creative composer out items for instance.
                if (img.EditIsInChain(EditNames.ProductInputCropName))
                {
                    // Swap out product input crop if it exists
                    editHelper = img.BeginEdit(EditNames.ProductInputCropName, false);
                    img.RemoveEdit(EditNames.ProductInputCropName);
                    img.EndEdit(true);

                    // Add a new crop
                    editHelper = img.BeginEdit(EditNames.CropName, false);
                    editHelper.WriteNamedBoolParameter(ParameterNames.PrintFullImage, value);

                    if (value == true)
                    {
                        Roi cropRegion = new Roi(0, 0, 1, 1);
                        editHelper.WriteNamedRoiParameter(ParameterNames.CropRegion, cropRegion);
                        img.EndEdit(true);
                    }
                    else
                    {
                        img.RemoveEdit(EditNames.CropName);
                        img.EndEdit(true);

                        _item.SetDefaultCrop(0, false);
                    }
                }
                else // modifying normal crop
                {
                    editHelper = img.BeginEdit(EditNames.CropName, false);
                    editHelper.WriteNamedBoolParameter(ParameterNames.PrintFullImage, value);

                    if (value == true)
                    {
                        Roi cropRegion = new Roi(0, 0, 1, 1);
                        editHelper.WriteNamedRoiParameter(ParameterNames.CropRegion, cropRegion);
                        img.EndEdit(true);
                    }
                    else
                    {
                        if (img.EditIsInChain(EditNames.TextName))
                        {
                            /// Make default crop (.1 boundry) and 
                            /// put the default crop into the product input crop

                            img.RemoveEdit(EditNames.CropName);
                            img.EndEdit(true);
                            _item.SetDefaultCrop(0, false);

                            // copy the default crop values
                            editHelper = img.BeginEdit(EditNames.CropName, false);
                            Roi cropRegion = editHelper.ReadNamedRoiParameter(ParameterNames.CropRegion);
                            img.RemoveEdit(EditNames.CropName);
                            img.EndEdit(true);

                            // write to Product input crop
                            editHelper = img.BeginEdit(EditNames.ProductInputCropName, false);
                            editHelper.WriteNamedRoiParameter(ParameterNames.CropRegion, cropRegion);
                            img.EndEdit(true);

                        }
                        else
                        {
                            /// Normal behavior - remove the crop
                            img.RemoveEdit(EditNames.CropName);
                            img.EndEdit(true);
                            _item.SetDefaultCrop(0, false);
                        }
                    }
                }

                this.RefreshImage();
            }
        }

        /// <summary>
        /// Rotates the image.
        /// </summary>
        public void RotateImage()
        {
            MIKE.RotateItem(this.GetProductItem, 90, true);
            RefreshImage();
        }

        /// <summary>
        /// Rotates the crop.
        /// </summary>
        public void RotateCrop()
        {
            CropViewerRegion region = this.CropROI;
            region = region.Rotate(this._item.ItemDataSupplier.ProductInputWidth, this._item.ItemDataSupplier.ProductInputHeight);
            this.CropROI = region;
            this.NotifyPropertyChanged("CropROI");
        }

        /// <summary>
        /// Refreshes the preview image (when edit is applied)
        /// </summary>
        public void RefreshImage()
        {
            ThumbnailLoaded = false;
            _thumbnailRequested = false;

            _cropImageLoaded = false;
            _cropImageRequested = false;

            _productImageLoaded = false;
                        
            this.NotifyPropertyChanged("ImageThumbnail");
            this.NotifyPropertyChanged("TnHilightColor");
            this.NotifyPropertyChanged("ImageCropView");
            this.NotifyPropertyChanged("CropROI");
            this.NotifyPropertyChanged("CropReticleVisible");
            this.NotifyPropertyChanged("CropROIChanged");

        }

        public void RefreshProductImage()
        {
            if (!_productImageLoaded)
            {
                _productImageRequested = false;
                _cropImageRequested = true;
                NotifyPropertyChanged("ImageProductView");
            }
        }

        public void RefreshCropImage()
        {
            if (!_cropImageLoaded)
            {
                _cropImageRequested = false;
                _productImageRequested = true;
                NotifyPropertyChanged("ImageCropView");
            }
        }

        #region Properties

        /// <summary>
        /// Gets the file name.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileName
        {
            get
            {
                return ((ISource4)_item.InputSource.Source).Title;
            }
        }

        /// <summary>
        /// Gets the name of the product.
        /// </summary>
        /// <value>The name of the product.</value>
        public string ProductName
        {
            get
            {
                if (_prod != null)
                {
                    return this._prod.ProductID;
                }

                return " ";
            }
        }

        /// <summary>
        /// Gets the product name with Metric or English key and file extension characteristics removed.
        /// </summary>
        /// <value>The metric or english product name.</value>
        public string MetricOrEnglishProductName
        {
            get
            {
                if (_prod != null)
                {
                    return MediaSupport.Instance.GetMetricOrEnglishKey(_prod.ProductID);
                }

                return " ";
            }
        }

        /// <summary>
        /// Gets or sets the third line of information. This is context specific. For the edit
        /// tray, the line should contain if there is an error.
        /// </summary>
        /// <value>The line3.</value>
        public string Line3 { get; set; }

        /// <summary>
        /// Gets the automation ID.
        /// </summary>
        /// <value>The automation ID.</value>
        public string AutomationID
        {
            get
            {
                return "TNProduct" + this.Index;
            }
        }

        /// <summary>
        /// Gets the name of the magnify automation.
        /// </summary>
        /// <value>The name of the magnify automation.</value>
        public string MagnifyAutomationName
        {
            get
            {
                return "TNProduct_Magnify" + this.Index;
            }
        }

        public override ProductInstanceIdentifier ProdInstanceID
        {
            get
            {
                if (_prod != null)
                {
                    return _prod.Identifier;
                }

                return null;
            }
        }

        public override IProductInstance ProductInstance
        {
            get { return _prod; }
        }

        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether [thumbnail selected].
        /// </summary>
        /// <value><c>true</c> if [thumbnail selected]; otherwise, <c>false</c>.</value>
        public override bool ThumbnailSelected
        {
            get
            {
                return this._selected;
            }

            set
            {
                if (this._selected != value)
                {
                    this._selected = value;

                    if (this._selected)
                    {
                        this.TnHilightColor = "Button.Hilight";
                        this.NotifyPropertyChanged("ThumbnailSelected");
                        this.TestForHighPriorityRender();
                    }
                    else
                    {
                        this.TnHilightColor = "Button.NoHilight";
                    }
                }
            }
        }

        private void TestForHighPriorityRender()
        {
            // thumbnail is not loaded and the number of items in the render Q is substantial
            if (!ThumbnailLoaded && RenderQ.Count > 10)
            {
                RenderQ.Delete("TnProductHp");
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action<uint, ImageSize, string>(this.SubmitRenderRequest), DispatcherPriority.Background, new object[] { 220u, ImageSize.Thumbnail, "TnProductHp" });
                _thumbnailRequested = true;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [selectable].
        /// </summary>
        /// <value><c>true</c> if [selectable]; otherwise, <c>false</c>.</value>
        public override bool Selectable
        {
            get
            {
                if (_prod != null)
                {
                    return _prod.ValidOutputProduct;
                }

                return _item.ItemIsValidForOutput;
            }

            set
            {
                if (_prod != null)
                {
                    _prod.ValidOutputProduct = value;

                    // If the product is deemed to not be selectable, we should
                    // not print it.
                    if (!_prod.ValidOutputProduct)
                    {
                        Quantity = 0;
                    }
                }
                else
                {
                    _item.ItemIsValidForOutput = value;

                    // If the product is deemed to not be selectable, we should
                    // not print it.
                    if (!_item.ItemIsValidForOutput)
                    {
                        Quantity = 0;
                    }
                }

                this.NotifyPropertyChanged("Selectable");
            }
        }

        /// <summary>
        /// The _selectvisiblity
        /// </summary>
        private Visibility _selectVisibility = Visibility.Hidden;
        /// <summary>
        /// Visible if the thunbnail is determined to be selectable
        /// </summary>
        public Visibility SelectVisibility
        {
            get
            {
                return _selectVisibility;
            }
            set
            {
                _selectVisibility = value;
                NotifyPropertyChanged("SelectVisibility");
            }
        }

        /// <summary>
        /// The _checkbox
        /// </summary>
        private Visibility _checkBoxvisibility = Visibility.Hidden;
        /// <summary>
        /// Gets or sets the checkbox visibility.
        /// </summary>
        override public Visibility CheckBoxVisibility
        {
            get
            {
                return _checkBoxvisibility;
            }

            set
            {
                _checkBoxvisibility = value;
                NotifyPropertyChanged("CheckBoxVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the check box.
        /// </summary>
        /// <value>The check box.</value>
        public override BitmapSource CheckBox
        {
            get
            {
                if (_checkBox == null)
                {
                    var bitmapCheckbox = MediaSupport.Instance.GetBitmapPath("Checkbox");
                    _checkBox = new BitmapImage(new System.Uri(bitmapCheckbox));
                    _checkBox.Freeze();
                }

                return TnProduct._checkBox;
            }

            set
            {
                _checkBox = value;
                this.NotifyPropertyChanged("CheckBox");
            }
        }

        /// <summary>
        /// no image for the thumbnail visibility
        /// </summary>
        private Visibility _noImageVisibility = Visibility.Collapsed;
        public Visibility NoImageVisibility
        {
            get
            {
                return _noImageVisibility;
            }
            set
            {
                _noImageVisibility = value;
                NotifyPropertyChanged("NoImageVisibility");
            }
        }

        private Visibility _warningvisibility = Visibility.Hidden;
        public Visibility WarningVisibility
        {
            get
            {
                bool okToDisplay = true;

                if (this._prod != null)
                {
                    okToDisplay = this._prod.ProductResolutionOK;
                }
                else
                {
                    okToDisplay = this._item.ProductResolutionOK;
                }

                try
                {
                    if ((this._productViewClicked && this.ImageThumbnail != null) || okToDisplay)
                    {
                        return _warningvisibility = Visibility.Hidden;
                    }

                    return _warningvisibility = Visibility.Visible;
                }
                catch
                {
                    return _warningvisibility = Visibility.Hidden;
                }
            }

            set
            {
                _warningvisibility = value;
                this._productViewClicked = true;
                NotifyPropertyChanged("WarningVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the quantity of the object
        /// </summary>
        public override int Quantity
        {
            get
            {
                if (_prod != null)
                {
                    return _prod.Quantity;
                }
                return this._quantity;
            }

            set
            {
                if (_prod != null)
                {
                    _prod.Quantity = value;
                }
                else
                {
                    this._quantity = value;
                }

                if (Quantity > 0)
                {
                    CheckBoxVisibility = Visibility.Visible;
                    ForegroundTextColor = "TnProduct.HasQuantity";
                }
                else
                {
                    CheckBoxVisibility = Visibility.Hidden;
                    ForegroundTextColor = "TnProduct.NoQuantity";
                }

                NotifyPropertyChanged("Quantity");
            }
        }

        /// <summary>
        /// the warning on crop viewer when the resolution is bad.
        /// </summary>
        /// <value>The show warningon crop viewer.</value>
        private string _showResImageonCrop = "TnProduct.WarningGlyph";
        /// <summary>
        /// Gets or sets the low resolution warning image on the cropviewer.
        /// </summary>
        /// <value>The low res warning image on crop viewer</value>
        public string LowResWarningImageonCropViewer
        {
            get
            {
                return _showResImageonCrop;
            }
            set
            {
                _showResImageonCrop = value;
                NotifyPropertyChanged("LowResWarningImageonCropViewer");
            }
        }

        /// <summary>
        /// the gray "warning" circle icon is displayed when there is a low
        /// resolution error on the product.  This displays the resource
        /// id for a template to display the object.
        /// </summary>
        private string _showResImage = "TnProduct.WarningGlyphThumbnail";
        public string LowResWarningImage
        {
            get
            {
                return _showResImage;
            }
            set
            {
                _showResImage = value;
                NotifyPropertyChanged("LowResWarningImage");
            }
        }

        /// <summary>
        /// used to set the color of the background to indicate that
        /// the object is selected.
        /// </summary>
        private string _tnHilightColor = "Button.NoHilight";
        /// <summary>
        /// Gets or sets the color of the tn hilight.
        /// </summary>
        /// <value>The color of the tn hilight.</value>
        public string TnHilightColor
        {
            get
            {
                return _tnHilightColor;
            }
            set
            {
                _tnHilightColor = value;
                NotifyPropertyChanged("TnHilightColor");
            }
        }

        /// <summary>
        /// used to set the color of the foreground text.
        /// </summary>
        private string _foregroundTextColor = "TnProduct.NoQuantity";
        /// <summary>
        /// Gets or sets the color of the foreground text.
        /// </summary>
        /// <value>The color of the foreground text.</value>
        public string ForegroundTextColor
        {
            get
            {
                return _foregroundTextColor;
            }
            set
            {
                _foregroundTextColor = value;
                NotifyPropertyChanged("ForegroundTextColor");
            }
        }

        /// <summary>
        /// Get the file name colorkey.
        /// </summary>
        /// <value>The color of the file name.</value>
        public string FileNameColorKey
        {
            get
            {
                return "Common.Color.LTGray";
            }
        }

        /// <summary>
        /// Gets the file text catagory enum.
        /// </summary>
        /// <value>The file text catagory enum.</value>
        public TextCategory FileTextCategoryEnum
        {
            get
            {
                return TextCategory.FileTextNormal;
            }
        }

        /// <summary>
        /// Gets the text category enum.
        /// </summary>
        /// <value>The text category enum.</value>
        public TextCategory TextCategoryEnum
        {
            get
            {
                return TextCategory.ReviewText;
            }
        }

        #region Render

        /// <summary>
        /// Submits the render request.
        /// </summary>        
        protected virtual void SubmitRenderRequest(uint renderSize, ImageSize resolution)
        {
            this.SubmitRenderRequest(renderSize, resolution, null, true);
        }

        /// <summary>
        /// Submits the render request.
        /// </summary>        
        protected virtual void SubmitRenderRequest(uint renderSize, ImageSize resolution, string submitterID)
        {
            if (this._removedFromView && submitterID.Equals(_tnRenderQid))
            {
                _removedFromView = false;
                return;
            }

            this.SubmitRenderRequest(renderSize, resolution, submitterID, true);
        }

        /// <summary>
        /// Submits the render request.
        /// </summary>        
        protected virtual void SubmitRenderRequest(uint renderSize, ImageSize resolution, string submitterID, bool cropReticleVisible)
        {            
            try
            {
                IRenderable rqItem = null;
                string editExclusions = null;
                int priority = 15;
                if (resolution == ImageSize.Preview)
                {
                    priority = 10;
                    if (cropReticleVisible)
                    {
                        StringBuilder builder = new StringBuilder(EditNames.CropName);
                        builder.Append(",");
                        builder.Append(EditNames.ProductInputCropName);
                        editExclusions = builder.ToString();
                    }

                    if ((this._prod != null) && (this.FullImageMode || submitterID == "TnProductImageProduct"))
                    {
                        rqItem = this._prod.RenderProduct();
                    }
                    else
                    {
                        rqItem = this._item.RenderProductItem();
                    }

                    if (submitterID != null)
                    {
                        this.RenderQ.Delete(submitterID);
                    }
                }
                else if (submitterID.Equals("TnProductHp"))
                {
                    priority = 10;
                    if (this._prod != null)
                    {
                        rqItem = this._prod.RenderProduct();
                    }
                    else
                    {
                        rqItem = this._item.RenderProductItem();
                    }
                }
                else
                {
                    if (this._prod != null)
                    {
                        rqItem = this._prod.RenderProduct();
                    }
                    else
                    {
                        rqItem = this._item.RenderProductItem();
                    }
                }

                RenderRequest r = new RenderRequest(submitterID, rqItem, RenderDone, renderSize, resolution);
                r.EditExclusions = editExclusions;
                r.Priority = (uint)priority;
                this.RenderQ.Add(r);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Renders the done.
        /// </summary>
        /// <param name="req">The render request.</param>
        /// <param name="renderInfo">The render result.</param>
        protected virtual void RenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
        {
            if (req == null)
            {
                _thumbnailRequested = false;
                return;
            }
            try
            {
                Bitmap image = null;

                if (renderInfo.Status == RenderRequest.RenderState.DONEWITHRESULTS)
                {
                    image = renderInfo.RenderedImage as Bitmap;
                }

                if (image != null)
                {
                    NoImageVisibility = Visibility.Collapsed;
                    // freeze
                    BitmapSource pic = WpfGuiUtils.ConvertBitmapToBitmapSource(image);
                    pic.Freeze();
                    image.Dispose();
                    image = null;
                    if (req.InputRes == ImageSize.Thumbnail)
                    {
                        this.ThumbnailLoaded = true;
                        ImageThumbnail = pic;
                        // initialize other views
                        if (!_productImageLoaded)
                        {
                            _productImage = pic;
                        }
                        if (!_cropImageLoaded)
                        {
                            _cropImage = pic;
                        }
                        SelectVisibility = Visibility.Visible;
                    }
                    else if (req.InputRes == ImageSize.Preview && req.MaxSize == CROP_IMAGE_SIZE)
                    {
                        _cropImageLoaded = true;
                        ImageCropView = pic;
                        this._forceHiddenCropReticle = false;
                        this.NotifyPropertyChanged("CropReticleVisible");
                        this.CropROIChanged = this._previousOpacity;
                    }
                    else if (req.InputRes == ImageSize.Preview && req.MaxSize == PRODUCT_IMAGE_SIZE)
                    {
                        _productImageLoaded = true;
                        ImageProductView = pic;
                    }
                }
                else
                {
                    SetCannotDisplay();
                }
            }
            catch (Exception)
            {
                SetCannotDisplay();
            }
        }
        
        private void SetCannotDisplay()
        {
            this.Selectable = false;
            this.ThumbnailLoaded = true;
            this.ImageThumbnail = null;
            this.NoImageVisibility = Visibility.Visible;
            this.SelectVisibility = Visibility.Hidden;
        }
        #endregion
    }
}
