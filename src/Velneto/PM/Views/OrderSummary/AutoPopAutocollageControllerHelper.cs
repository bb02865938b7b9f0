/*
 * Builds and manages a single-page auto-collage upsell product. MakeAutoPopProduct creates the
 * product instance and adds it to MIKE. It then fills the product with the autopop items, putting
 * a copy of the first item at the front as a faded background. CreateCTS then measures each image,
 * lets PageLayout place them on the page in pixels at PAGE_PPI, and writes the placements as an
 * XML layout file in inches, which is attached to the product. Preview, quantity, edit and
 * finalize calls all use _collageProductInstance, so they need MakeAutoPopProduct to have
 * succeeded first; RemoveAutoPopProduct undoes that work and clears the instance.
 */
namespace Velneto.PM.Views.OrderSummary
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.IO;
		using System.Text;
    using Velneto.RetailPlatform.Imaging.Common;
    using Velneto.PM.MIKEObjects;
    using Microsoft.ApplicationBlocks.UIProcess;
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.AutoPageLayout;
    using System.Collections.Generic;
    using Velneto.RetailPlatform.ShoppingCart;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Input;
    using IMediaObject = Velneto.RetailPlatform.Input.ISource;   // the input's media object (IInputSource.Source)
		using Velneto.RetailPlatform.Logging;

	public class AutoPopAutocollageControllerHelper : IAutoPopControllerHelper
    {
		/// <summary>
		/// One collage slot. It holds pixel values straight from the page layout, and
		/// generateCollageCTS later rescales those values to inches; doubles keep the fractions
		/// after rescaling.
		/// </summary>
		public struct ImageRectangle
		{
			public double X;
			public double Y;
			public double Height;
			public double Width;
		}

        #region Fields
        /// <summary>
        /// Config section read for the optional EdgeWidth setting in CreateCTS.
        /// </summary>
        private const string ConfigKey = "AutoCollagePrivate";


        /// <summary>
        /// Assigned, not added to, by GetAutoPopPreviewImage and the PreviewReadyHandler setter, so
        /// only the most recently set handler is called.
        /// </summary>
        public event FormOrderSummaryUpsell.PreviewReadyHandler PreviewReady;
        /// <summary>
        /// When true, product item 0 is the background copy and only items 1..N-1 are laid out as
        /// collage images.
        /// </summary>
        private bool _usePictureBackground = true;
        /// <summary>
        /// Pixels per inch used to convert inch sizes to layout pixels and back, e.g. 8 in becomes
        /// 2400 px.
        /// </summary>
        private double PAGE_PPI = 300.0;
        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// _mike is only set when a session exists for the task id; the other fields needed later
        /// are filled by MakeAutoPopProduct.
        /// </summary>
        public AutoPopAutocollageControllerHelper(State theState)
        {
            _state = theState;
            _session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(theState.TaskId);
            if (_session != null)
            {
                _mike = _session.GetBusinessObject("mike") as MIKE;
            }
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("AutoPopAutocollageControllerHelper");
            _auh = Velneto.PM.Views.Preview.ActiveUpsellHelper.Instance;
        }
        #endregion Constructors

        #region Properties (4)

        /// <summary>
        /// A collage is always one page, so the multi-page members report false and 0.
        /// </summary>
        public bool IsMultiPage
        {
            get { return false; }
        }

        public int NumPages
        {
            get { return 0; }
        }

        /// <summary>
        /// Reads and writes the quantity on the product instance; the getter truncates it to int.
        /// </summary>
        public int Quantity
        {
            get { return (int)_collageProductInstance.Quantity; }
            set { _collageProductInstance.Quantity = value; }
        }

        /// <summary>
        /// The page is always 0, and setting it is ignored.
        /// </summary>
        public int AutoPopProductPage
        {
            get
            {
                return 0;
            }
            set
            {
                // does nothing for this scenario, id like to throw an error but it might break logic elsewhere.
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// A collage has no songs, so this returns null for any index.
        /// </summary>
        public string GetSong(int index)
        {
            return null;
        }

        public string GetSongDBKey(int index)
        {
            return null;
        }

        /// <summary>
        /// Stores the handler, then drops any queued request under the same name so that only the
        /// newest preview is rendered. It then queues a 280-pixel render whose completion goes to
        /// PreviewRenderDone. If RenderProduct returns null, nothing is queued and PreviewReady is
        /// never raised. Any exception raises it at once with a null image.
        /// </summary>
        public void GetAutoPopPreviewImage(Velneto.PM.Views.OrderSummary.FormOrderSummaryUpsell.PreviewReadyHandler theEvent)
        {
            PreviewReady = theEvent;
            int size = 280;
            IRenderable rend = null;
            try {
                // Uses the same request name as the RenderRequest below, so a repeated call
                // replaces the pending preview instead of stacking a second one.
                RenderThread.Queue.Delete("AutoPopAutoCollageUpsellController");
                rend = _collageProductInstance.RenderProduct();
				if (rend != null) {
					RenderRequest req = new RenderRequest("AutoPopAutoCollageUpsellController", rend, new RenderRequest.RenderDoneHandler(PreviewRenderDone), (uint)size);
					req.InputRes = ImageSize.PrintSize;
					RenderThread.Queue.Add(req);
				}
			} catch (System.Exception) {
					RaisePreviewReady(null);
			}
}

        /// <summary>
        /// The paged overload does nothing: it does not store the handler and never calls back.
        /// </summary>
        public void GetAutoPopPreviewImage(Velneto.PM.Views.OrderSummary.FormOrderSummaryUpsell.PreviewReadyHandler theEvent, int pageNumber)
        {

        }

        /// <summary>
        /// Render completion callback. It unhooks itself, and on a Done status it saves the image
        /// as Page0.jpg through ActiveUpsellHelper. It raises PreviewReady with that image, or with
        /// null for any other status.
        /// </summary>
        protected void PreviewRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
        {
            if (req == null) return;
            // Removing a new delegate works because delegates compare equal by target and method,
            // so this request will not call back again.
            req.OnRenderDone -= new RenderRequest.RenderDoneHandler(PreviewRenderDone);
            System.Drawing.Image img = null;
            if (renderInfo.Status == RenderRequest.RenderState.Done)
            {
                // this is the image we want.
                img = renderInfo.RenderedImage;
                string imgName = "Page0.jpg";
                Velneto.PM.Views.Preview.ActiveUpsellHelper.ImageWrapper iw = new Velneto.PM.Views.Preview.ActiveUpsellHelper.ImageWrapper(img, imgName, null, 0);
                _auh.writeAsJpeg(iw);
            }
            RaisePreviewReady(img);
        }
        /// <summary>
        /// Write-only way to set the handler as an object; the cast throws if the value is not a
        /// PreviewReadyHandler.
        /// </summary>
        public object PreviewReadyHandler
        {
            set
            {
                PreviewReady = (FormOrderSummaryUpsell.PreviewReadyHandler)value;
            }
        }

        /// <summary>
        /// Makes a fresh item for the upsell product, destination and app name from an existing
        /// item, with an empty string array. On failure it logs and returns null.
        /// PopulateCollageProductInstance uses it only for CD or DVD media.
        /// </summary>
        private IProductItem CloneProductItem(IProductItem oldProductItem)
        {
            try
            {
                IProductItem productItem = oldProductItem.CreateNewItem(_upsellProductID, _dest, _appName, new string[]{});
                return productItem;
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception occurred in CloneProductItem() : {0}.", e.Message);
            }
            return null;
        }

        /// <summary>
        /// Collects one pixel Size per collage image and gets the usable page area in pixels. It
        /// lays out the images, shifts each slot by the edge offset, and writes the layout file,
        /// which becomes the product's spec file.
        /// </summary>
        private void CreateCTS()
        {
            int numImages;
            // With a background, item 0 is skipped: for example, 5 items in the product give 4
            // images, read from indices 1 to 4.
            if (_usePictureBackground)
                numImages = _collageProductInstance.NumberOfItemsInProduct - 1;
            else
                numImages = _collageProductInstance.NumberOfItemsInProduct;

            ArrayList CollageImages = new ArrayList(numImages);
            _prodSize = this.GetProductSize();
            if (_usePictureBackground)
            {
                for (int i = 1; i < numImages+1; i++)
                {
                    Size imgSize = new Size();
                    IImageDataSupplier imgDataSup = _collageProductInstance[i].ItemDataSupplier;
                    // Edited items take their size from the edit chain in inches times PAGE_PPI,
                    // e.g. 4 x 6 in becomes 1200 x 1800 px. Unedited items use the pixel size of
                    // their source, and that cast throws if the source is not an ImageSource.
                    if (imgDataSup != null)
                    {
                        ProductEdits prodEdits = imgDataSup as ProductEdits;
                        double width, height;
                        Velneto.PM.Views.Preview.ActiveUpsellHelper.GetWidthAndHeightFromImageChain(prodEdits, out width, out height);
                        imgSize.Width = (int)(width * PAGE_PPI);
                        imgSize.Height = (int)(height * PAGE_PPI);
                    }
                    else
                    {
                        IMediaObject mediaObj = _collageProductInstance[i].InputSource.Source;
                        ImageSource imgObj = (ImageSource)mediaObj;
                        imgSize.Width = (int)imgObj.Width;
                        imgSize.Height = (int)imgObj.Height;
                    }
                    CollageImages.Add(imgSize);
                }
            }
            else
            {
                // Without a background, every item from index 0 on is a collage image.
                for (int i = 0; i < numImages; i++)
                {
                    Size imgSize = new Size();
                    IImageDataSupplier imgDataSup = _collageProductInstance[i].ItemDataSupplier;
                    if (imgDataSup != null)
                    {
                        ProductEdits prodEdits = imgDataSup as ProductEdits;
                        double width, height;
                        Velneto.PM.Views.Preview.ActiveUpsellHelper.GetWidthAndHeightFromImageChain(prodEdits, out width, out height);
                        imgSize.Width = (int)(width*PAGE_PPI);
                        imgSize.Height = (int)(height*PAGE_PPI);
                    }
                    else
                    {
                        IMediaObject mediaObj = _collageProductInstance[i].InputSource.Source;
                        ImageSource imgObj = (ImageSource)mediaObj;
                        imgSize.Width = (int)imgObj.Width;
                        imgSize.Height = (int)imgObj.Height;
                    }
                    CollageImages.Add(imgSize);
                }
            }

            // accounting for the edge-width, to match Affinity's placement code
            try
            {
                // EdgeWidth is in inches, e.g. "0.125" gives 37 px because 37.5 is truncated.
                // Missing or unparsable values leave _originOffset unchanged, which is 0 on a new
                // instance.
                string strEdge = Cfg.GetString(ConfigKey, "EdgeWidth", "");
                if (strEdge.Length > 0)
                {
                    double d = double.Parse(strEdge);
                    _originOffset = (int)(d * PAGE_PPI);
                }
            }
            catch (Exception) {}
            
            // The layout area is the product size in pixels less the edge on both sides, e.g. a 10
            // x 8 in page with a 37 px edge gives 2926 x 2326. Both values must fit in a short.
            int layoutWidth = (int)(_prodSize.Width * PAGE_PPI);
            int layoutHeight = (int)(_prodSize.Height * PAGE_PPI);
            short shrtLayoutWidth = (short)(layoutWidth - (2 * _originOffset));
            short shrtLayoutHeight = (short)(layoutHeight - (2 * _originOffset));

            // Returns one "x y width height" string per image, in the same order as CollageImages.
            string[] locations = PageLayOut(numImages, shrtLayoutHeight, shrtLayoutWidth, CollageImages);

            ArrayList pixRects = new ArrayList();
            for(int i=0;i<numImages;i++)
            {
                // int.Parse throws on a malformed location, and the exception reaches
                // MakeAutoPopProduct, which removes the product.
                string[] location = locations[i].Split(' ');

                ImageRectangle rect = new ImageRectangle();

                // Only the origin is shifted by the edge, back into full-page coordinates; width
                // and height stay as laid out.
                rect.X =  int.Parse(location[0])  + _originOffset;
                rect.Y = int.Parse(location[1])  + _originOffset ;
                rect.Width = int.Parse(location[2]) ;
                rect.Height = int.Parse(location[3]);
                
                pixRects.Add(rect);
            }

            // A null name means writing failed. The exception makes MakeAutoPopProduct roll the
            // product back instead of leaving it without a layout.
            string ctsName = generateCollageCTS(pixRects);
            if (ctsName == null)
                throw new Exception("CreateCTS - collage layout file could not be written");
            _collageProductInstance.SetSpecFileName(ctsName, true);
            ((IAdditionalFilesForProduct)_collageProductInstance).AddAdditionalFileForProduct(ctsName);
        }

        /// <summary>
        /// The PageLayout calls run in a fixed order: Initialize with the count, set the scale
        /// factor and the page size (width first), set each image size by index, calculate, and
        /// then read one location per index.
        /// </summary>
        private string[] PageLayOut(int numImages, short shrtLayoutHeight, short shrtLayoutWidth, ArrayList CollageImages)
        {
            string[] locations;
            PageLayout thePageLayout = new PageLayout();
            float scaleFactor = 0.91f;
            thePageLayout.Initialize(numImages);
            thePageLayout.SetImageScaleFactor(scaleFactor);
            thePageLayout.SetPageDimension(shrtLayoutWidth, shrtLayoutHeight);

            for (int i = 0; i < numImages; i++)
            {
                Size size = (Size)CollageImages[i];
                thePageLayout.SetImageDimension(i, (int)size.Width, (int)size.Height);
            }
            thePageLayout.CalculateImageLayout();

            locations = new string[numImages];

            for (int i = 0; i < numImages; i++)
            {
                locations[i] = thePageLayout.GetImageLocation(i);
            }

            return locations;
        }

        /// <summary>
        /// Writes the layout file into {customer-assets-root}\Order_&lt;order id&gt;, creating the
        /// folder if needed, and returns the full path, or null after logging any exception. Border
        /// and shadow widths are a share of the larger product side, capped. For example, a 10 in
        /// side gives a 0.045 border and a 0.135 shadow, while a 20 in side gives 0.09 and 0.27,
        /// which are capped to 0.05 and 0.15.
        /// </summary>
        private string generateCollageCTS(ArrayList pixRects)
        {
            double lineWidthPercentage = 0.0045;
            double shadowWidthPercentage = 0.0135;
            double maxBorderWidth = 0.05;
            double maxShadowWidth = 0.15;
            double backGroundImageOpacity = 0.3;
            SimpleCTSWriter ctsWriter;
            SimpleCTSWriter.Image winImg = null;
            string ctsName = null;

            try
            {
                Velneto.PM.AppObjects.IOrderAccessor OrderAccessor = (Velneto.PM.AppObjects.IOrderAccessor)_session.GetBusinessObject("order-accessor");
                StringBuilder orderLoc = new StringBuilder();
                orderLoc.Append(PathAccessor.Qualify("{customer-assets-root}"));
                orderLoc.Append(@"\Order_");
                orderLoc.Append(((int)OrderAccessor.Order.Id).ToString());

                if (!Directory.Exists(orderLoc.ToString()))
                    Directory.CreateDirectory(orderLoc.ToString());

                double imageWidth = _prodSize.Width;
                double imageHeight = _prodSize.Height;

                // generate CTS filename
                ctsName = orderLoc.ToString() + generateCTSName(_prodSize);

                // Image Dimension is set to the product dimensions
                ctsWriter = new SimpleCTSWriter(imageWidth, imageHeight);
                double biggestSide = Math.Max(imageWidth, imageHeight);
                double lineWidth = biggestSide * lineWidthPercentage;
                double shadowWidth = biggestSide * shadowWidthPercentage;

                if (lineWidth > maxBorderWidth)
                    lineWidth = maxBorderWidth;
                if (shadowWidth > maxShadowWidth)
                    shadowWidth = maxShadowWidth;

                // The background covers the whole page at 30% opacity. It is added first, so it is
                // element 0, which is the index BackgroundElement points to.
                if (_usePictureBackground)
                {
                    winImg = new SimpleCTSWriter.Image(0.0, 0.0, imageWidth, imageHeight, false, false);
                    winImg.Opacity = backGroundImageOpacity;
                    ctsWriter.BackgroundElement = 0;
                    ctsWriter.Add(winImg);
                }

                // Converts layout pixels back to inches, e.g. 600 px times 1/300 gives 2 in.
                double scale = 1.0;
                scale = (1.0/PAGE_PPI);
                // create a collage image for each block
                for (int i = 0; i < pixRects.Count; i++)
                {
                    // Unboxing copies the struct, so the scaling below changes only this local
                    // copy, not the entry in pixRects.
                    ImageRectangle wndRect = (ImageRectangle)pixRects[i];

                    //convert points to inches (hence the divide by PAGE_PPI)
                    wndRect.X = wndRect.X * scale;
                    wndRect.Y = wndRect.Y * scale;
                    wndRect.Width = wndRect.Width * scale;
                    wndRect.Height = wndRect.Height * scale;

                    winImg = new SimpleCTSWriter.Image(wndRect.X, wndRect.Y, wndRect.Width, wndRect.Height);
                    winImg.BorderWidth = lineWidth;
                    winImg.ShadowWidth = shadowWidth;
                    ctsWriter.Add(winImg);

                }

                //writes CTS File
                ctsWriter.Write(ctsName);

            }
            catch (Exception e)
            {
                _logger.LogErr("generateCollageCTS - exception writing CTS file = " + e.ToString());
                ctsName = null;
            }

            return ctsName;
        }

        /// <summary>
        /// Appended to the order folder, so it starts with a backslash. It includes the size and a
        /// timestamp to the second, so two calls with the same size in the same second give the
        /// same name.
        /// </summary>
        private string generateCTSName(SizeF theSize)
        {
            // keep the name unique
            string textDate;
            DateTime dt = DateTime.Now;

            textDate = dt.ToString("MM_dd_yyyy_HH_mm_ss");

            return @"\AutoCollage__" + theSize.Width + "x" + theSize.Height + "_" + textDate + "_.xml";
        }
				
        /// <summary>
        /// Takes the product's main hole size in inches and orders the sides by orientation:
        /// landscape makes width the larger side, e.g. an 8 x 10 hole becomes 10 wide by 8 high. A
        /// failed lookup returns 0 x 0 after logging, and a null definition leaves both sides 0.
        /// </summary>
        private SizeF GetProductSize()
        {
            float paperDimensionWidth,paperDimensionHeight;
            Velneto.RetailPlatform.ShoppingCart.ProductInfo.ProductDefinition prodDef = null;
            try
            {
                prodDef = Velneto.RetailPlatform.ShoppingCart.ProductInfo.GetDefinition(_upsellProductID);
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception occurred in GetProductSize() : {0}. " + e.ToString());
                return new SizeF(0, 0);
            }
            SizeF finalSize = new SizeF();
            if (prodDef != null)
            {
                finalSize.Width = (float)prodDef.MainHoleWidth;
                finalSize.Height = (float)prodDef.MainHoleHeight;
            }

            // MakeAutoPopProduct sets this key to "landscape" before CreateCTS, so the key must
            // exist when this runs.
            if (_state["AutoCollageOrientation"].ToString().Equals("landscape"))
            {
                paperDimensionHeight = Math.Min(finalSize.Width, finalSize.Height);
                paperDimensionWidth = Math.Max(finalSize.Width, finalSize.Height);
            }
            else
            {
                paperDimensionHeight = Math.Max(finalSize.Width, finalSize.Height);
                paperDimensionWidth = Math.Min(finalSize.Width, finalSize.Height);
            }
            finalSize.Width = paperDimensionWidth;
            finalSize.Height = paperDimensionHeight;
            return finalSize;
        }

        // Note: we do not remove the product here because the flow code calls this under
        //       other cirumstances.  All disposal of autopop product instances should be
        //       exlplicit, to avoid misunderstanding as to when the Remove() occurs.
        private void RaisePreviewReady(System.Drawing.Image img)
        {
            // Does nothing when no handler has been set.
            if (PreviewReady != null)
            {
                PreviewReady(img);
            }
        }

				#region Private members

				private State _state;
				private Velneto.PM.Common.Session.ISession _session;
				private MIKE _mike;
				private Velneto.PM.Views.Preview.ActiveUpsellHelper _auh;
				private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
				/// <summary>
				/// _upsellProductID, _appName and _dest are set by MakeAutoPopProduct and used when
				/// items are cloned, the size is looked up and the edit state is built.
				/// </summary>
				private string _upsellProductID;
				private IProductInstance _collageProductInstance;
				/// <summary>
				/// Edge offset in layout pixels, added to each slot's X and Y.
				/// </summary>
				private int _originOffset;
				private SizeF _prodSize;
				private string _appName;
				private string _dest;
        #endregion

				/// <summary>
				/// PopulateCollageProductInstance stops once the next slot index passes this value.
				/// Starting from an empty product, that allows slots 0 to 8, which with a
				/// background is the background plus 8 images.
				/// </summary>
				private static int MAX_IMAGES_AUTOCOLLAGE_PAGE = 8;

        /// <summary>
        /// The steps run in order: resolve the product id and app name, prime the orientation,
        /// create the product (which also sets _dest), add it to MIKE, fill it, then write its
        /// layout. Any exception is logged, everything is removed through RemoveAutoPopProduct, and
        /// the method returns false.
        /// </summary>
        public bool MakeAutoPopProduct(string autopopUpsellID)
        {
            bool result = true;
            _upsellProductID = _auh.upsellAutoPopProduct(autopopUpsellID);
            _appName = _auh.upsellStateAppName(autopopUpsellID);

            // need to prime AutoCollageOrientation, because we may have unknown images
            _state["AutoCollageOrientation"] = "landscape";

            try
            {
                string txnID;
                _collageProductInstance = Velneto.PM.Views.Preview.ActiveUpsellHelper.Instance.CreateAutoPopProduct(_state, _upsellProductID, _appName, out txnID, out _dest);
                _mike.AddProduct(_collageProductInstance);
                PopulateCollageProductInstance();
                CreateCTS();
            }
            catch (System.Exception e)
            {
                _logger.LogErr("in MakeAutoPopProduct: " + e.ToString());
                RemoveAutoPopProduct();
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Fills slots starting at the product's current item count. CD or DVD media gets cloned
        /// items, and other media reuse the supplied items. With a background, the first item goes
        /// in twice: once as the background slot and again as the first collage image. It is also
        /// recorded in state as the selected context image, with the "picture" background type.
        /// </summary>
        private void PopulateCollageProductInstance() {
            bool addBackgroundPlaceHolder = false;
            int index = _collageProductInstance.NumberOfItemsInProduct;

            IProductItem prodItem = null;
            // get four/six/eightsomething from ActiveUpsellHelper
            IProductItem[] productItems = _auh.GetAutopopProductItems();    
            for (int i = 0; i < productItems.Length; i++) {
                // only do this on a DVD or CD
                if (_state.Contains("media-type")) {
                    if (_state["media-type"].Equals("CD") || _state["media-type"].Equals("DVD")) {
                        prodItem = CloneProductItem(productItems[i]);
                    } else {
                        prodItem = productItems[i];
                    }
                } else {
                    prodItem = productItems[i];
                }
                // if _usePictureBackground then we need to add a fake image to use as the backdrop.
                if (_usePictureBackground && !addBackgroundPlaceHolder) {
                    _collageProductInstance[index++] = prodItem;
                    _state["context-image-selected"] = prodItem.InputSource;
                    _state["COLLAGEBACKGROUNDTYPE"] = "picture";
                    addBackgroundPlaceHolder = true;
                }
                _collageProductInstance[index++] = prodItem;
                if (index > AutoPopAutocollageControllerHelper.MAX_IMAGES_AUTOCOLLAGE_PAGE) {
                    return;
                }
            }
        }

        /// <summary>
        /// Clears the two state keys set while filling the product, removes every item, then
        /// removes and deletes the product from MIKE. Failures only log a warning, and the instance
        /// is nulled either way, so a second call just clears state.
        /// </summary>
        public void RemoveAutoPopProduct() {
            if (_state.Contains("context-image-selected")) {
                _state.Remove("context-image-selected");
            }
            if (_state.Contains("COLLAGEBACKGROUNDTYPE")) {
                _state.Remove("COLLAGEBACKGROUNDTYPE");
            }
            if (_collageProductInstance != null) {
                try {
                    IProductItem[] pi = _collageProductInstance.GetProductItems();
                    foreach (IProductItem item in pi) {
                        _collageProductInstance.RemoveProductItem(item);
                    }
                    _mike.RemoveProduct(_collageProductInstance);
                    _mike.DeleteProduct(_collageProductInstance);
                } catch (System.Exception e) {
                    _logger.LogWarn(" removing current autocollage product from Mike: " + e.ToString());
                }
                _collageProductInstance = null;
            }
        }

        /// <summary>
        /// Sets quantity to 1 and picks the batch info, falling back to the item batch entry. It
        /// then publishes a dictionary of the product id, media, background, orientation, app name
        /// and batch under "upselledit-state-setup" in the session state for the edit flow.
        /// </summary>
        public void PrepProductForEdit() {
						// there needs to be a valid _collageProductInstance before this method is called
						_collageProductInstance.Quantity = 1;
						Velneto.PM.Views.Preview.IBatchInformation itemBatchInfo = (Velneto.PM.Views.Preview.IBatchInformation)_state["batch-information"];
						if (itemBatchInfo == null) {
							itemBatchInfo = (Velneto.PM.Views.Preview.IBatchInformation)_state["itembatch-information"];
						}
            System.Collections.Hashtable sessionState = (System.Collections.Hashtable)_session.GetBusinessObject("session-state");
            Dictionary<string, object> itemState = new Dictionary<string, object>();
            itemState.Add("CURRENTPRODUCTID", _upsellProductID);
            itemState.Add("media-type", _state["media-type"]);
            itemState.Add("COLLAGEBACKGROUNDTYPE", _state["COLLAGEBACKGROUNDTYPE"]);
            itemState.Add("context-image-selected", _state["context-image-selected"]);
            itemState.Add("autopop-appname", _appName);
            itemState.Add("AutoCollageOrientation", _state["AutoCollageOrientation"]);
            itemState.Add("autopop-itembatch", itemBatchInfo);

            // service-type is added only when the product has a serviceLevel attribute.
            object serviceLevel = null;
            serviceLevel = _collageProductInstance.GetAttribute("serviceLevel");
            if (serviceLevel != null) {
								itemState.Add("service-type", serviceLevel);
            }

            sessionState["upselledit-state-setup"] = itemState;
						
        }

				/// <summary>
				/// Needs a product instance, the same as PrepProductForEdit.
				/// </summary>
				public void FinalizeForOrder() {
						_collageProductInstance.Quantity = 1;
				}

				/// <summary>
				/// Null until MakeAutoPopProduct has run.
				/// </summary>
				public string GetUpsellProductId() {
					return _upsellProductID;
				}
        #endregion

    }
}
