using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.PM.MIKEObjects;
using Velneto.PM.PhotoGiftingSupport;
using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Logging;
using System;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ShoppingCart;


namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// This is the flexible controller for Photo Gifting compositions.
    /// </summary>
    internal class FormPhotoGiftCompositionController : TemplateCompositionController,
        FormPhotoGiftComposition.IController,  // even though the name indicates a gift, this interface is also used for mugs
        ICreateDuplexGreetingPreview,
        FormFinishedPhotoGiftingController.IPhotoGiftingRenderController
    {
        #region ICreateDuplexGreetingPreview Members
        // PhotoGifting cannot create its own generic products or else the MIKE
        // will throw an exception for non-media-type products.  Use this 
        // placeholder instead.
        const string GENERICPRODUCTINSTANCENAME = "PhotoGiftingProduct";
        private string _productID;
        private ProductType _product;
        private string _app_dest;
        private IProductInstance _currentProductInstance;
        private PhotoGiftingProductInstance _photoGiftingProductInstance;
        private Image _textImage;

        public event EventHandler OnPreviewImageReady;

        public FormPhotoGiftCompositionController()
        {
            _previewOnly = true;
        }

        public FormPhotoGiftCompositionController(Navigator navigator)
            : base(navigator)
        {
        }

        // source name used for log entries
        protected override string LoggingSource
        {
            get
            {
                return "FormPhotoGiftCompositionController";
            }
        }

        protected override void HandleEnteringForm()
        {
            if (_mike == null)
            {
                Velneto.PM.Common.Session.ISession taskSession = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(this.State.TaskId);
                _mike = taskSession.GetBusinessObject("mike") as MIKE;
            }
            _productID = State["CURRENTPRODUCTID"].ToString();
            _product = PhotoGiftingSupport.PhotoGiftingSupport.Instance.FindProduct(_productID);

            // create the product if the first call, else use the existing one.  The controller may be
            // called again by returning from Zoom, OneImageConfirm, Rotate, etc.
            IProductInstance[] products = _mike.GetProducts(_productID, State["application-name"].ToString());
            if (products.Length > 0)
            {
                // this controller was recently used, so there may be an existing product of the right name
                ProductInstanceIdentifier pid = State["PhotoGifting-product-ID"] as ProductInstanceIdentifier;
                if (pid != null)
                {
                    if (products.Length == 1)
                    {
                        _currentProductInstance = products[0];
                    }
                    else
                    {
                        foreach (IProductInstance oneProduct in products)
                        {
                            if (oneProduct.Identifier.Equals(pid))
                            {
                                _currentProductInstance = oneProduct;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    _currentProductInstance = CreatePhotoGiftingProduct();
                }
            }
            else
            {
                _currentProductInstance = CreatePhotoGiftingProduct();
            }

            _photoGiftingProductInstance = _currentProductInstance as PhotoGiftingProductInstance;
            base.State["current-product-instance"] = _photoGiftingProductInstance;
            _activePageIndex = 0;
            _activeImageHoleIndexForPage = new int[_product.Images.Length];
            base.HandleEnteringForm();
        }

        private IProductInstance CreatePhotoGiftingProduct()
        {
            string mediaType = State["media-type"].ToString();
            _app_dest = (string)State["Destination"];
            // prepopulate for our friends in unit test
            if (_app_dest == null)
                _app_dest = "EIA";

            IProductInstance productInstance = _mike.CreateProduct(GENERICPRODUCTINSTANCENAME, _app_dest, mediaType, State["application-name"].ToString());
            // now it is not generic !
            _mike.ChangeProductID(productInstance, _productID);
            productInstance.Quantity = 1;
            _mike.AddProduct(productInstance);

            ProductInstanceIdentifier pid = productInstance.Identifier;
            State["PhotoGifting-product-ID"] = pid;
            return productInstance;
        }

        public override OrientationEnum ProductOrientation
        {
            get
            {
                if (ProductInfo.GetDefinition(_productID).PageWidth >= ProductInfo.GetDefinition(_productID).PageHeight)
                {
                    return OrientationEnum.Landscape;
                }
                else
                {
                    return OrientationEnum.Portrait;
                }
            }
        }

        public override string MessageTextKey
        {
            get
            {
                return "FormPhotoGiftComposition.Instructions";
            }
        }

        public override bool ProvideChangeInputButton
        {
            get
            {
                return false;
            }
        }

        public override bool ProvideAddTextButton
        {
            get
            {
                // do not allow edit buttons for preview-only operations (e.g., Mystery Box)
                if (_previewOnly)
                {
                    return false;
                }
                return true;
            }
        }

        public override Size PreviewSize
        {
            set
            {
                base.PreviewSize = value;
                _textImage = CreateTextImage();
            }
        }

        protected override void OnBgThreadCleanup()
        {
            if (_navigatingAwayForGood && _textImage != null)
            {
                _textImage.Dispose();
                _textImage = null;
            }
            base.OnBgThreadCleanup();
        }
        private Image CreateTextImage()
        {
            Image textImage = null;
            try
            {
                IEditImage img = _photoGiftingProductInstance.GetEditableProduct();
                if (img == null)
                {
                    Log.LogWarn("Null editable image in PhotoGiftingCompositionController.CreateTextImage");
                    return null;
                }
                if (!img.EditIsInChain(EditNames.TextName))
                {
                    // no text is in the edit chain
                    return null;
                }
                TextHelper m_text = img.GetEdit(EditNames.TextName) as TextHelper;
                if (m_text == null)
                {
                    Log.LogWarn("Text edit helper is not of type TextHelper in PhotoGiftingCompositionController.CreateTextImage");
                    return null;
                }
                // need max image dimension for the GenerateImageOfText method
                int imageWidth = _previewImageWidth;
                int imageHeight = _previewImageHeight;
                int maxDimension = (imageWidth > imageHeight ? imageWidth : imageHeight);
                textImage = m_text.GenerateImageOfText(maxDimension);
            }
            catch (Exception err)
            {
                Log.LogErr("Exception caught in PhotoGiftingCompositionController.CreateTextImage " + err.ToString());
            }
            return textImage;
        }

        protected override void DecorateBorder(Image img)
        {
            if (_textImage != null)
            {
                using (Graphics graphics = Graphics.FromImage(img))
                {
                    graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
                    graphics.DrawImageUnscaled(_textImage, 0, 0);
                }
            }
        }


        /// ///////////////////////////////////////////////////////
        // SELECT IMAGE HOLE STUFF
        /// ///////////////////////////////////////////////////////
        public override void AddText()
        {
            // do not allow edit buttons for preview-only operations (e.g., Mystery Box)
            if (_previewOnly)
            {
                return;
            }

            // tell the background thread to forget what it has so far -- which may be based
            // on the image we are about to handoff for editing
            new FlushCachedBorderRequest(0, this);

            IEditImage productEdits = _photoGiftingProductInstance.GetEditableProduct();
            State["image-to-edit"] = productEdits;
            ShutdownBgThread();  // synchronize
            RaiseNavigatingToEditEvent();
            if (productEdits.EditIsInChain(EditNames.TextName))
            {
                Navigate("modifyText");
            }
            else
            {
                Navigate("addText");
            }
        }

        public override void EditButtonClicked()
        {
            // do not allow edit buttons for preview-only operations (e.g., Mystery Box)
            if (_previewOnly)
            {
                return;
            }
            base.EditButtonClicked();
        }

        public bool AnyImagesRequired
        {
            get
            {
                return (_product.Images.Length > 0);
            }
        }

        public override string NeedImagesDialogMessageKey
        {
            get
            {
                // need to check our count here, because we can fool the shell with 
                // two prepop images on a single-hole product
                if (_currentProductInstance.NumberOfItemsInProduct < _product.Images.Length)
                {
                    return "FormPhotoGiftComposition.ActionSelectOne";
                }
                else
                {
                    return null;
                }
            }
        }

        public override bool OkayToShowEditPanelNow
        {
            get
            {
                if (ActiveImageHoleEmpty)
                {
                    string messageKey = "FormPhotoGiftComposition.SelectImageBeforeEdit";
                    KioskMessageBox kmb = new KioskMessageBox();
                    kmb.LabelDatabaseKeys = "Common.OK";
                    kmb.ButtonDatabaseKeys = "Dialog.Yellow.Button.Previous";
                    kmb.BackgroundDatabaseKey = "Dialog.Background.Question";
                    kmb.MessageDatabaseKey = messageKey;
                    kmb.AutoDismissButtonIndex = 0;
                    kmb.AutoDismissSeconds = 0;
                    kmb.ShowDialog();
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }



        protected override void ApplyDefaultCrop(int pageIndex, int holeIndex, IProductItem pi)
        {
            try
            {
                if (_previewOnly)
                {
                    return;
                }
                IImageDataSupplier idp = pi.ItemDataSupplier;

                ProductInfo.ApplyDefaultCrop((ProductEdits)idp, _productID, null, _app_dest, pageIndex, false, false);
            }
            catch (Exception thisException)
            {
                Log.LogErr("Exception caught in FormPhotoGiftCompositionController.ApplyDefaultCrop: {0}", thisException.ToString());
            }
        }

        protected override int NumberOfPages
        {
            get
            {
                return _product.Images.Length;
            }
        }

        protected override string GetBorderProductIdentifier(int pageIndex)
        {
            // the check for a cts file ensures the we do not try to call MediaSupport
            // with an empty string -- MediaSupport will return a copy of the HP logo
            // and we end up stuck with it permanently (the picture)!
            string retailCtsFileName = ProductInfo.GetDefinition(_productID).CtsFileName;
            string previewCtsFileName = ProductInfo.GetDefinition(_productID).PreviewCtsFileName;

            if ((null == retailCtsFileName || retailCtsFileName.Length == 0) &&
                (null == previewCtsFileName || previewCtsFileName.Length == 0))
            {
                // empty string will cause media support to return a copy of the HP logo AND DISABLE
                // ALL FUTURE BORDER HANDLING.  Not kidding, there is no recovery short of rebooting
                // the kiosk.  Very very bad!
                return "NoTemplate";
            }
            else
            {
                return _productID;
            }
        }

        protected override Roi GetBorderROI(int pageIndex)
        {
            return new Roi(0.0, 0.0, 1.0, 1.0);
        }

        protected override Rectangle GetBorderRectangle(int pageIndex)
        {
            double pageX = ProductInfo.GetDefinition(_productID).PageWidth;
            double pageY = ProductInfo.GetDefinition(_productID).PageHeight;
            int trueWidth = _previewImageWidth;
            // sanity check !!!!!! bug # 8205 
            int trueHeight = (int)((double)trueWidth * pageY / pageX);
            if (trueHeight > _previewImageHeight)
            {  // image height is longer since aspect ration < 1
                trueHeight = _previewImageHeight;
                trueWidth = (int)((double)trueHeight * pageX / pageY);
            }
            return new Rectangle((_previewImageWidth - trueWidth) / 2,
                                    (_previewImageHeight - trueHeight) / 2,
                                    trueWidth, trueHeight);
        }

        // This is the only method called to produce a preview image.
        protected override System.Drawing.Image CreateBorderWithAlpha(TemplatedCompositionPreview previewData)
        {
            // create the preview + alpha - then we can dispose of it's copy of the background image.
            MyTemplatedCompositionPreview p = new MyTemplatedCompositionPreview(0, this, _previewImageWidth, _previewImageHeight);
            Image img = base.CreateBorderWithAlpha(p);

            return img;
        }

        /// ///////////////////////////////////////////////////////
        // IMAGE HOLE STUFF
        /// ///////////////////////////////////////////////////////

        protected override int GetNumberOfImageHoles(int pageIndex)
        {
            return 1;
        }

        protected override IProductItem GetImageHoleInput(int pageIndex, int holeIndex)
        {
            return _currentProductInstance[pageIndex];
        }

        protected override Rectangle GetImageHoleRect(int pageIndex, int holeIndex)
        {
            // this is is roughly the same as ImagePositionController.GetImageHoleRectOnBorderImg
            // except it doesn't depend on the state machine running in the background thread
            // to run the LayeredCompositeManager
            ProductInfo.ProductDefinition def = ProductInfo.GetDefinition(_productID);
            string retailCtsFileName = ProductInfo.GetDefinition(_productID).CtsFileName;
            string previewCtsFileName = ProductInfo.GetDefinition(_productID).PreviewCtsFileName;

            if ((null == retailCtsFileName || retailCtsFileName.Length == 0) &&
                (null == previewCtsFileName || previewCtsFileName.Length == 0))
            {
                // the image hole covers the entire border preview
                return GetBorderRectangle(pageIndex);
            }

            double holeX = def.GetImageHoleXLocation(holeIndex);
            double holeY = def.GetImageHoleYLocation(holeIndex);
            double holeWidth = def.GetImageHoleCompositionWidth(holeIndex);
            double holeHeight = def.GetImageHoleCompositionHeight(holeIndex);

            Rectangle borderArea = GetBorderRectangle(pageIndex);
            int ixLeft = ((int)(holeX * borderArea.Width + 0.5)) + borderArea.X;
            int ixTop = ((int)(holeY * borderArea.Height + 0.5)) + borderArea.Y;
            int ixWidth = ((int)(holeWidth * borderArea.Width + 0.5));
            int ixHeight = ((int)(holeHeight * borderArea.Height + 0.5));

            if (null != previewCtsFileName && 0 < previewCtsFileName.Length)
            {
                return new Rectangle(ixLeft, ixTop, ixWidth, ixHeight);
            }
            else
            {
                return new Rectangle(ixLeft - 1, ixTop - 1, ixWidth + 2, ixHeight + 2);
            }
        }

        protected override void InsertImageIntoActiveImageHole(IProductItem item)
        {
            ApplyDefaultCrop(_activePageIndex, 0, item);
            try
            {
                _currentProductInstance[_activePageIndex] = item;
            }
            catch (Exception thisException)
            {
                Log.LogErr("Error trying to assign the product instance to the selected item {0}", thisException.ToString());
            }
        }

        protected override void RemoveImageFromActiveImageHole()
        {
            _currentProductInstance[_activePageIndex] = null;
        }

        public override bool ShowWarningForThumbnail(int index)
        {
            return false;
        }


        public override bool ShowResolutionWarning()
        {
            _currentProductInstance.ResolutionWarningAuditStatus = ResolutionWarningAuditStatus.AuditNotShown;
            return !_currentProductInstance.ProductResolutionOK;
        }

        public string ProductNameKey
        {
            get
            {
                return _product.Name;
            }
        }

        public string IconKey
        {
            get
            {
                return _product.IconKey;
            }
        }
        protected override bool RaisePreviewReadyEvent(Image img)
        {
            // for Preview mode, do not ref-count anything in the bgProxy since
            // hopefully that is all taken care of in the client code
            if (null != OnPreviewImageReady)
            {
                try
                {
                    DuplexGreetingPreviewResults results = new DuplexGreetingPreviewResults();
                    results.Image = img;
                    OnPreviewImageReady.Invoke(this, results);
                }
                catch (Exception ex)
                {
                    Log.LogErr("Exception caught in MugCompositionController.RaisePreviewReadyEvent: {0}", ex.ToString());
                    if (img != null)
                    {
                        img.Dispose();
                    }
                }
            }
            else
            {
                base.RaisePreviewReadyEvent(img);
            }
            return true;
        }

        #region ICreateDuplexGreetingPreview Members

        public void GeneratePreviewImage()
        {
            NeedPreviewImage();
        }

        public Size GetDesiredPreviewSize()
        {
            Rectangle r = GetBorderRectangle(_activePageIndex);
            return r.Size;
        }

        public void Init(Navigator navigator)
        {
            // in preview-only mode, we bypass the background thread in the TemplateCompositionController.
            if (!_previewOnly)
            {
                throw new Exception("FormPhotoGiftCompositionController -- ICreateDuplexGreetingPreview.Init can only be called when the controller was constructed for PREVIEW-ONLY mode");
            }

            if (_currentProductInstance != null)
            {
                throw new Exception("FormPhotoGiftCompositionController -- ICreateDuplexGreetingPreview.Init appears to have been called more than once.");
            }

            // tie us to the input navigator
            SetNavigator(navigator);

            // start the flow as if we are entering the form
            EnteringForm();
        }

        public bool PreviewShouldBeLandscape
        {
            get
            {
                // in preview-only mode, we bypass the background thread in the TemplateCompositionController.
                if (!_previewOnly)
                {
                    throw new Exception("FormPhotoGiftCompositionController -- ICreateDuplexGreetingPreview.PreviewShouldBeLandscape can only be called when the controller was constructed for PREVIEW-ONLY mode");
                }

                return (ProductOrientation == OrientationEnum.Landscape);
            }
        }

        public void SetPreviewSize(int w, int h)
        {
            // in preview-only mode, we bypass the background thread in the
            // TemplateCompositionController.  This is our only chance to be
            // assured a particular preview size.
            if (!_previewOnly)
            {
                throw new Exception("FormPhotoGiftCompositionController -- ICreateDuplexGreetingPreview.SetPreviewSize can only be called when the controller was constructed for PREVIEW-ONLY mode");
            }

            if (0 != _previewImageWidth || 0 != _previewImageHeight)
            {
                throw new Exception("FormPhotoGiftCompositionController -- ICreateDuplexGreetingPreview.SetPreviewSize appears to have been called after the preview size was already set");
            }

            // the parameter order is always (width, height), even if width < height.  We are used to this convention
            // but it irks some developers from time to time.
            if (ProductOrientation == OrientationEnum.Landscape)
            {
                if (w < h)
                {
                    Log.LogInfo("FormPhotoGiftCompositionController({0},{1}) called for landscape preview", w, h);
                }
            }
            else
            {
                if (w > h)
                {
                    Log.LogInfo("FormPhotoGiftCompositionController({0},{1}) called for portrait preview", w, h);
                }
            }

            PreviewSize = new Size(w, h);
        }
        #endregion
        #endregion

        #region IPhotoGiftingRenderController Members

        public void PreviousProduct()
        {
            base.PreviousProduct();
            return;
        }

        public void NextProduct()
        {
            base.NextProduct();
            return;
        }

        public int NumberOfImages
        {
            get { return base.NumberOfProducts; }
        }

        public int CurrentPageIndex
        {
            get
            {
                return _activePageIndex;
            }
        }
        #endregion

    }

    // this class enables us to get the preview size in PreviewSetPhotoGiftController
    internal class MyTemplatedCompositionPreview : TemplateCompositionController.TemplatedCompositionPreview
    {
        // this one rectangle is the only important one.  The BorderRect override points
        // this 'window' on this rectangle onto the TemplateBorderDisplayRect.  Since
        // the preview image always starts at 0,0, then the BorderRect corners are offsets
        // into TBDR.
        private Rectangle _myBorderRect;

        public MyTemplatedCompositionPreview(int pageIndex, TemplateCompositionController controller, int width, int height)
            : base(pageIndex, controller)
        {
            _myBorderRect = new Rectangle(0, 0, width, height);
        }

        public override Rectangle BorderRect
        {
            get
            {
                return _myBorderRect;
            }
        }
    }

}
