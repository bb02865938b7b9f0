/*
 * Drives the text-editing step of a My Greetings card page and supplies that step with page
 * previews. EnteringForm pulls the page list, current page, creatives, product instance and cached
 * rendered images out of the shared UI-process state. BeginEditing then opens the layered
 * composite of the current product so the view can edit text layers, and EndEditing writes the
 * composite back or discards it. GetPreview and RequestPage either report a page at once from the
 * shared image cache or queue background renders; PreviewRenderDone fills the cache and raises
 * PagePreviewReady once every picture and the background are present. HandleAction and
 * HandlePrevious save the current layer and clear the one-visit text suggestions before leaving
 * the form.
 */
using System;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.PM.MIKEObjects;
using System.Drawing;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using static Velneto.PM.Views.ImageEdit.MGCHelper;
using Velneto.RetailPlatform.ContentAccessor;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using System.ComponentModel;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.EditHelpers;



namespace Velneto.PM.Views.ImageEdit
{
    public class FormEditAddTextMyGreetingsController : FormEditAddTextController, FormEditAddTextMyGreetings.IController, FormEditAddTextWithPreview.IController
    {
        /// <summary>
        /// Product id looked up in _mike on entry; it stays empty when CURRENTPRODUCTID is absent
        /// from state.
        /// </summary>
        private string _productIdentifier = "";
        /// <summary>
        /// Appended to the application name to form the render-queue request name, and the only
        /// render type that gets a completion handler.
        /// </summary>
        protected const string PREVIEW_SUFFIX = "_preview";

        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        protected Velneto.PM.MIKEObjects.MIKE _mike = null;
        protected System.Drawing.Size _previewSize = System.Drawing.Size.Empty;
        /// <summary>
        /// Derived in the PreviewSize setter and passed to each render request as its size limit;
        /// it is 0 until PreviewSize is set.
        /// </summary>
        private int _previewMaxDim = 0;       // largest preview dimension (to speed up re-render)

        /// <summary>
        /// Rendered pictures keyed by product item ID text, taken from state on entry.
        /// PreviewRenderDone adds to it, and RequestPage checks it to skip pictures that are
        /// already rendered.
        /// </summary>
        protected Dictionary<String, System.Drawing.Image> _renderedImages;

        protected Velneto.PM.MIKEObjects.IMultiPageProductInstance3 _productInstance = null;
        protected bool _has_default_caption = false;
        protected string _new_default_caption = "";
        private List<CreativePageInfo> _pages = null;
        protected string _caption = "";
        /// <summary>
        /// Index into _pages of the page being edited, set from state on entry and used by
        /// GetPreview.
        /// </summary>
        public int? _currentPage = null;
        private ICreative[] _creatives = null;
       
        private IContent _content = null;

        private double[] _suggestedTextColor = null;
        private string _suggestedTextFont = null;

        private Dictionary<int, bool> EditedText { get; set; }

        /// <summary>
        /// Region read from state on entry and removed there, so it applies only to that one visit.
        /// </summary>
        private System.Drawing.RectangleF? _locationLimitModeRoi = null;

        public CreativePageInfo CurrentProduct { get; set; }

        public IEditImage Editor { get; set; }

        public ILayeredComposite LayeredComposite { get; set; }

        /// <summary>
        /// Raised with the page index and page info once all of that page's pictures and its
        /// background are rendered.
        /// </summary>
        public event FormEditAddTextMyGreetings.PagePreviewReadyHandler PagePreviewReady;



        public FormEditAddTextMyGreetingsController(Navigator navigator)
            : base(navigator)
        {
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormEditAddTextMyGreetingsController");
        }

        public bool addingText { get; set; }

        /// <summary>
        /// State is read before the product lookup. The lookup throws when _mike returns no
        /// instances, which leaves later fields such as CurrentProduct and the location-limit
        /// region unset.
        /// </summary>
        public override void EnteringForm()
        {
            ExplodingViewer = true;

            // Get task specific MIKE
            try
            {
                Velneto.PM.Common.Session.ISession taskSession = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(this.State.TaskId);
                _mike = taskSession.GetBusinessObject("mike") as Velneto.PM.MIKEObjects.MIKE;
            }
            catch (System.Exception)
            {
            }

            // The addText flag and the suggested font and colour are removed from state as they
            // are read, so the suggestions apply to one visit. HandleAction and HandlePrevious
            // clear the copied values.
            if (this.State.Contains("addText"))
            {
                this.State.Remove("addText");
                this.addingText = true;

                if (this.State.Contains("SuggestedTextColor"))
                {
                    this._suggestedTextColor = this.State["SuggestedTextColor"] as double[];
                    this.State.Remove("SuggestedTextColor");
                }
                if (this.State.Contains("SuggestedTextFont"))
                {
                    this._suggestedTextFont = this.State["SuggestedTextFont"] as string;
                    this.State.Remove("SuggestedTextFont");
                }
            }

            if (this.State.Contains("MyGreetings-Current-Layer"))
            {
                // The text layer in use is one below the stored layer; for example, a stored 3
                // gives CurrentLayer 3 and ActiveTextLayer 2.
                this.CurrentLayer = (this.State["MyGreetings-Current-Layer"] as int?).Value;
                this.ActiveTextLayer = this.CurrentLayer - 1;
            }
            else
            {
                this.CurrentLayer = 0;
                this.ActiveTextLayer = 0;
            }

            
            // Unlike addText, this key is left in state, so the default caption is offered again
            // on each entry.
            if (this.State.Contains("new-default-text"))
            {
                this._has_default_caption = true;
                this._new_default_caption = (string)this.State["new-default-text"];
            }

            if (this.State.Contains("MyGreetings-Current-Page"))
            {
                _currentPage = (this.State["MyGreetings-Current-Page"] as int?).Value;
            }
            if (this.State.Contains("MyGreetings-Page-List"))
            {
                _pages = (this.State["MyGreetings-Page-List"] as List<CreativePageInfo>);
            }
            if (this.State.Contains("MyGreetings-Creatives"))
            {
                _creatives = (this.State["MyGreetings-Creatives"] as ICreative[]);
            }

            this._productInstance = null;
            if (this.State.Contains("current-product-instance"))
            {
                // The as-cast leaves _productInstance null when the stored object is not an
                // IMultiPageProductInstance3.
                this._productInstance = this.State["current-product-instance"] as Velneto.PM.MIKEObjects.IMultiPageProductInstance3;
            }
            // The call is virtual, so a subclass can keep the instance in its own field.
            this.SetProductInstance(this._productInstance);  // does nothing when _productInstance == null

            if (this.State.Contains("MyGreetingsCard-Rendered-Images"))
            {
                this._renderedImages = this.State["MyGreetingsCard-Rendered-Images"] as System.Collections.Generic.Dictionary<string, Image>;
            }

            if (this.State.Contains("CURRENTPRODUCTID"))
            {
                _productIdentifier = this.State["CURRENTPRODUCTID"].ToString();
            }
            // The returned instances are only checked for presence; the form goes on using
            // _productInstance and the page list.
            Velneto.PM.MIKEObjects.IProductInstance[] insts = _mike.GetProducts(_productIdentifier, this.State["application-name"].ToString());

            if (insts == null || insts.Length == 0)
            {
                _logger.LogErr("EnteringForm called, product instance not found in MIKE:  defaultProductID = " + _productIdentifier + "\r\nState[application-name] = " + this.State["application-name"].ToString());
                throw new Exception("Product instance not found in MIKE!");
            }
            //Get our page
            CurrentProduct = (CreativePageInfo)_pages[(int)_currentPage];

            //locationLimitMode
            if (this.State.Contains("MyGreetings-LocationLimitModeRoi"))
            {
                // Removed after reading so the limit holds for this visit only; without the key
                // the region is reset to null.
                this._locationLimitModeRoi = this.State["MyGreetings-LocationLimitModeRoi"] as RectangleF?;
                this.State.Remove("MyGreetings-LocationLimitModeRoi");
            }
            else
            {
                this._locationLimitModeRoi = null;
            }

        }

        public double[] SuggestedTextColor
        {
            get
            {
                return _suggestedTextColor;
            }
        }

        public string SuggestedTextFont
        {
            get
            {
                return _suggestedTextFont;
            }
        }



        /// <summary>
        /// Gets the string of the initial default text
        /// </summary>
        public string GetDefaultCaption()
        {
            return _new_default_caption;

        }


        /// <summary>
        /// Checks to see if the story has an associated caption
        /// </summary>
        public bool HasDefaultCaption()
        {
            return _has_default_caption;
        }

        /// <summary>
        /// Sets the current product instance.
        /// </summary>
        /// <param name="prod">The new product instance.</param>
        public virtual void SetProductInstance(Velneto.PM.MIKEObjects.IProductInstance prod)
        {
            this._productInstance = (Velneto.PM.MIKEObjects.IMultiPageProductInstance3)prod;
        }

        /// <summary>
        /// Refreshes _content and _creatives from state. A failure is logged and leaves the earlier
        /// values in place.
        /// </summary>
        public void LoadCreatives()
        {
            try
            {
                if (this.State.Contains("CreativeGreetingsProduct"))
                {
                    this._content = (this.State["CreativeGreetingsProduct"]) as IContent;
                }
                if (this.State.Contains("MyGreetings-Creatives"))
                {
                    this._creatives = (this.State["MyGreetings-Creatives"] as ICreative[]);
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("LoadCreatives - Failed to Load Creatives" + e);
            }
        }


        /// <summary>
        /// Obtains the image and begins the edit
        /// </summary>
        public override void BeginEditing()
        {

            try
            {
                // Opens the layered composite edit only to read the composite out, then ends it
                // with true at once; EndEditing reopens the edit to store changes. Any exception,
                // such as CurrentProductInfo not being an IEditImage, is logged, and
                // LayeredComposite keeps its earlier value.
                Editor = CurrentProductInfo as IEditImage;

                LayeredCompositeHelper helper = Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                
                LayeredComposite = helper == null ? null : helper.LayeredComposite;
                
                Editor.EndEdit(true);
            }
            catch (Exception e)
            {
                _logger.LogErr("FormEditAddTextMyGreetingsController: Error getting the image and beginning the edit" + e + e.StackTrace);
            }
        }

        public RectangleF? LocationLimitModeRoi
        {
            get { return this._locationLimitModeRoi; }
        }

        public override string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }

        /// <summary>
        /// This controller keeps no checkpoints: each checkpoint call does nothing, and
        /// NumberOfCheckpoints reports 0.
        /// </summary>
        public override void CreateCheckpoint()
        {
        }

        public override void DeleteCheckpoint(int i)
        {
        }
        public override void DeleteAllCheckpoints()
        {
        }

        public override void RollbackToCheckpoint(int i)
        {
        }
        public override void RollbackToLastCheckpoint()
        {
        }

        //properties
        public override int NumberOfCheckpoints
        {
            get
            {
                return 0;
            }
        }

        public override string CurrentFont { get; set; }

        public override int CurrentFontNum { get; set; }

        /// <summary>
        /// Font steps run from MinFontNum 0 up to 10.
        /// </summary>
        public override int MaxFontNum
        {
            get { return 10; }
        }


        public override int MinFontNum
        {
            get { return 0; }
        }


        public override int CurrentColorNum { get; set; }
        /// <summary>
        /// Colour steps run from MinColorNum 0 up to 15.
        /// </summary>
        public override int MaxColorNum
        {
            get
            {
                int maxColorNum = 15;
                return maxColorNum;
            }
        }

        public override int MinColorNum
        {
            get { return 0; }
        }

        public override void EndEditing(bool commit)
        {
            // Nothing happens when BeginEditing never set Editor.
            if (this.Editor != null)
            {
                // On commit the edited composite is placed into a fresh layered composite edit
                // before that edit ends with true. Otherwise the edit is opened and ended with
                // false, which drops the changes.
                if (commit)
                {
                    LayeredCompositeHelper helper = Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                    helper.LayeredComposite = LayeredComposite;
                    Editor.EndEdit(true);
                }
                else
                {
                    Editor.BeginEdit(EditNames.LayeredCompositeName, false);
                    Editor.EndEdit(false);
                }
            }
        }

        public TextJustification Justification2 { get; set; }

        /// <summary>
        /// Always reports a new TextJustification(2), and assigned values are ignored;
        /// JustificationNew and Justification2 are separate stored properties.
        /// </summary>
        public override IEditParameter Justification
        {
            get
            {
                return new TextJustification(2);
            }
            set { }

        }

        public TextJustification JustificationNew { get; set; }

        public int CurrentLayer { get; set; }

        /// <summary>
        /// Stores the layer for the next EnteringForm, which derives ActiveTextLayer from it; an
        /// empty caption stores -1 instead.
        /// </summary>
        public override void HandleAction()
        {
            // Save off the Current layer as State for next time the form is entered.
            if (this.Caption.Length != 0)
            {
                this.State["MyGreetings-Current-Layer"] = this.CurrentLayer;
            }
            else
            {
                this.State["MyGreetings-Current-Layer"] = -1;
            }

            // Clears the one-visit suggestions before the base class moves on.
            this.addingText = false;
            this._suggestedTextColor = null;
            this._suggestedTextFont = null;
            base.HandleAction();
        }

        public override void HandlePrevious()
        {
            this.addingText = false;
            this._suggestedTextColor = null;
            this._suggestedTextFont = null;
            base.HandlePrevious();
        }



        public virtual Microsoft.ApplicationBlocks.UIProcess.ViewChange ShouldShowForm()
        {
            // Returns Previous when a greeting card is in state, sending the user back; otherwise
            // the view updates in place.
            if (this.State.Contains("currentMyGreetingCard") == true)
            {
                return ViewChange.Previous;
                // FormEditAddTextMyGreetingsController do not require an ImageForm anymore.
                // Go back to the Greetings customization form.
            }
            return ViewChange.Update;
        }



        //Gets the ProductInstanceIdentifier (of the product selected) from the state.
        private Velneto.PM.MIKEObjects.ProductInstanceIdentifier GetInstanceIdentifier()
        {
            Velneto.PM.MIKEObjects.ProductInstanceIdentifier ProductInstanceID = null;

            try
            {
                if (this.State.Contains("MyGreetings-prod-identifier"))
                {
                    // The value must be a boxed int; other types throw, which is logged and gives
                    // a null result.
                    int instID = (int)this.State["MyGreetings-prod-identifier"];
                    ProductInstanceID = new Velneto.PM.MIKEObjects.ProductInstanceIdentifier(instID);
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Error getting product InstanceID out of State: " + e.ToString());
                ProductInstanceID = null;
            }
            return ProductInstanceID;

        }

        //takes the string with the key and a default if we don't have the key.
        protected string GetStateString(string key, string defaultValue)
        {
            // Returns defaultValue when the key is absent; otherwise it returns the stored
            // object's ToString, so a stored 5 gives "5".
            string retString = defaultValue;
            if (this.State.Contains(key))
            {
                retString = this.State[key].ToString();
            }
            return retString;
        }

        /// <summary>
        /// Reads and writes the same field that SetProductInstance and EnteringForm set.
        /// </summary>
        public virtual Velneto.PM.MIKEObjects.IMultiPageProductInstance3 CurrentProduct2
        {
            get
            {
                return this._productInstance;
            }
            set
            {
                this._productInstance = value;
            }
        }

        public virtual Velneto.RetailPlatform.ShoppingCart.IProductInfo9 CurrentProductInfo
        {
            get
            {
                // Asks the multi-page instance for its page and keeps the result only when it is
                // an IProductInfo9.
                Velneto.RetailPlatform.ShoppingCart.IProductInfo9 prodInfo = ((Velneto.PM.MIKEObjects.IMultiPageProductInstance)this.CurrentProduct2).GetPage() as Velneto.RetailPlatform.ShoppingCart.IProductInfo9;
                if (this._productInstance == null)
                {
                    return null;
                }
                return prodInfo;
            }
        }

        public void GetPreview()
        {
            _logger.LogInfo("GetPreview Called");
            // Depends on _currentPage and _pages having been loaded by EnteringForm.
            int pageIndex = (int)_currentPage;
            CreativePageInfo pageInfo = _pages[pageIndex];
            this.RequestPage(pageIndex, pageInfo, PREVIEW_SUFFIX);
        }


        protected void RequestPage(int pageIndex, CreativePageInfo CreativePageInfo, string renderType)
        {
            // When every picture is in the cache and a background is present, the preview is
            // reported at once and synchronously, with no rendering.
            if ((CreativePageInfo.NumberPicturesRendered(_renderedImages) == CreativePageInfo._pictures.Count) && CreativePageInfo.BackgroundRendered)
            {
                CreativePageInfo.UpdatePictureReferences(_renderedImages);
                if (renderType == PREVIEW_SUFFIX)
                {
                    FirePagePreviewReady(pageIndex, CreativePageInfo);
                }
            }
            else
            {
                if (renderType == PREVIEW_SUFFIX)
                {
                    // Drops any queued preview request for this application. Every request made
                    // below shares the name application-name plus renderType.
                    RenderThread.Queue.Delete(this.State["application-name"].ToString() + renderType);
                }

                try
                {
                    MyCreativePageRenderRequest renderRequest = null;

                    // Only bother with the the RendoerDoneHandler for the preview because we don't render
                    // anything other than "_preview" anymore.
                    RenderRequest.RenderDoneHandler renderDoneHandler = null;
                    // Only previews get a completion handler, so other render types are queued
                    // without a callback.
                    if (renderType == PREVIEW_SUFFIX)
                    {
                        renderDoneHandler = new RenderRequest.RenderDoneHandler(this.PreviewRenderDone);
                    }

                    // Trigger a render for each of the pictures on the page.
                    for (int i = 0; i < CreativePageInfo._pictures.Count; i++)
                    {
                        // Queues one request for each picture missing from _renderedImages, tagged
                        // with its picture index; pictures already cached are skipped.
                        if (CreativePageInfo.IsPictureRendered(i, _renderedImages) == false)
                        {
                            Velneto.PM.MIKEObjects.IProductItem thePI;
                            thePI = _mike.ConvertProductItemID(CreativePageInfo._pictures[i].TheProductItemIdentifier);
                            renderRequest = CreateRenderRequest(thePI.RenderProductItem(), renderDoneHandler, pageIndex, i, CreativePageInfo, renderType);
                            RenderThread.Queue.Add(renderRequest);
                        }
                    }
                    // Trigger a render for the background.
                    Velneto.RetailPlatform.Input.IRenderable BackgroundRenderable = null;
                    // The background gets its own request with image index -1, which
                    // PreviewRenderDone uses to tell it apart from pictures.
                    if (CreativePageInfo._background == null)
                    {
                        BackgroundRenderable = CreateRenderableForBackground(CreativePageInfo._backgroundFilename);
                        renderRequest = CreateRenderRequest(BackgroundRenderable, renderDoneHandler, pageIndex, -1, CreativePageInfo, renderType);
                        RenderThread.Queue.Add(renderRequest);
                    }
                }

                catch (Exception e)
                {
                    _logger.LogErr("Exception in RequestPage(): " + e.ToString());
                }
            }
        }  // RequestPage() 



        protected void PreviewRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
        {
            MyCreativePageRenderRequest CreativePageRenderReq = req as MyCreativePageRenderRequest;
            // Requests of any other type are ignored.
            if (CreativePageRenderReq == null) return;

            //Remove the event handler
            CreativePageRenderReq.OnRenderDone -= new RenderRequest.RenderDoneHandler(PreviewRenderDone);

            Image RenderedImage;
            //Get the image, or the error indicator
            if (renderInfo.Status == RenderRequest.RenderState.Complete)
            {
                RenderedImage = renderInfo.RenderedImage;
            }
            else
            {
                // Use a blank placeholder image when the render did not complete.
                RenderedImage = new System.Drawing.Bitmap(1,1);
            }

            CreativePageInfo CreativePage = CreativePageRenderReq.CreativePage;
            // Image index -1 marks the background request.
            if (CreativePageRenderReq.ImageIndex == -1)
            {
                //Should be the background picture
                if (CreativePage._background == null)
                {
                    // The first background image wins; a later duplicate is disposed rather than
                    // kept.
                    CreativePage._background = RenderedImage;
                }
                else
                {
                    RenderedImage.Dispose();
                }
            }
            else
            {
                // Pictures are cached under the item ID text; if an image for that ID has already
                // arrived, the new one is disposed.
                string picID = CreativePage._pictures[CreativePageRenderReq.ImageIndex].TheProductItemIdentifier.ItemID.ToString();
                if (!_renderedImages.ContainsKey(picID))
                {
                    _renderedImages[picID] = RenderedImage;
                }
                else
                {
                    RenderedImage.Dispose();
                }
            }

            // Each completion rechecks the whole page, so the event fires after the last missing
            // picture or background arrives, using the page index carried in the request.
            if ((CreativePage.NumberPicturesRendered(_renderedImages) == CreativePage._pictures.Count) && CreativePage.BackgroundRendered)
            {
                CreativePage.UpdatePictureReferences(_renderedImages);

                this.FirePagePreviewReady(CreativePageRenderReq.CreativePageIndex, CreativePage);
            }
        }


        protected Velneto.RetailPlatform.Input.IRenderable CreateRenderableForBackground(string filename)
        {
            Velneto.RetailPlatform.Imaging.ImageObjects.FileImageSource imageFile = new Velneto.RetailPlatform.Imaging.ImageObjects.FileImageSource();
            imageFile.OriginalFileName = filename;
            // The media type is a fixed string identifier set on a new InputMedia.
            imageFile.MediaObj = new Velneto.RetailPlatform.Input.InputMedia();
            // All the libraries that use this are not OEM, so it is OK to hardcode this.
            imageFile.MediaObj.MediaType = "IDS_PICTURE_EXCHANGE_KIOSK_DEVICE";
            return imageFile;
        }

        protected MyCreativePageRenderRequest CreateRenderRequest(Velneto.RetailPlatform.Input.IRenderable renderable, RenderRequest.RenderDoneHandler renderDoneHander, int pageIndex, int imageIndex, CreativePageInfo CreativePageInfo, string renderType)
        {
            // The name matches the one RequestPage deletes by, and the size limit is
            // _previewMaxDim cast to uint.
            MyCreativePageRenderRequest RenderRequest = new MyCreativePageRenderRequest(this.State["application-name"].ToString() + renderType, renderable, renderDoneHander, (uint)_previewMaxDim);
            RenderRequest.InputRes = ImageSize.Desired;
            // Exclude both the crop and the product input crop.
            RenderRequest.EditExclusions = EditNames.CropName + "," + EditNames.ProductInputCropName;
            // The page index, image index and page travel with the request so PreviewRenderDone
            // can file the result.
            RenderRequest.CreativePageIndex = pageIndex;
            RenderRequest.ImageIndex = imageIndex;
            RenderRequest.CreativePage = CreativePageInfo;
            return RenderRequest;
        }

        //preview size
        public System.Drawing.Size PreviewSize
        {
            set
            {
                // The larger side becomes the render limit: 640x480 gives 640, 300x400 gives 400,
                // and a square uses its height.
                this._previewSize = value;

                if (_previewSize.Width > _previewSize.Height)
                {
                    _previewMaxDim = _previewSize.Width;
                }
                else
                {
                    _previewMaxDim = _previewSize.Height;
                }
            }
        }

        protected virtual void FirePagePreviewReady(int page, CreativePageInfo pageInfo)
        {
            // Raising is skipped when there are no subscribers.
            if (this.PagePreviewReady != null)
            {
                this.PagePreviewReady(page, pageInfo);
            }
        }

        public int ActiveTextLayer { get; set; }

        public System.Drawing.Image BackgroundImage { get; set; }

        public CardClass CardClass
        {
            get
            {
                // Read directly from state on each call, unlike _currentPage, which is captured on
                // entry; a missing key or a value of another type throws.
                return (CardClass)this.State["MyGreetings-Current-Page-Type"];
            }
        }

        public int CurrentPage
        {
            get
            {
                return (int)this.State["MyGreetings-Current-Page"];
            }
        }

        public float textXLocation
        {
            get
            {
                // The location comes from the text attributes of the active text node on the
                // current page.
                return this.CurrentProduct.TextNodes[ActiveTextLayer].textAttributes.Location.X;
            }
        }

        public float textYLocation
        {
            get
            {
                return this.CurrentProduct.TextNodes[ActiveTextLayer].textAttributes.Location.Y;
            }
        }

        public double textWidth
        {
            get
            {
                // Both textWidth and textHeight report the active node's font size.
                return this.CurrentProduct.TextNodes[ActiveTextLayer].textAttributes.FontSize;
            }
        }

        public double textHeight
        {
            get
            {
                return this.CurrentProduct.TextNodes[ActiveTextLayer].textAttributes.FontSize;
            }
        }

        
        public override System.Drawing.Color CurrentColor { get; set; }



        /// <summary>
        /// The position and range properties report 0 and their setters ignore values. The Move
        /// methods do nothing, so text is not moved through this controller.
        /// </summary>
        public override double XLoc
        {
            get
            {
                return 0;
            }
        }

        public override double xLocation
        {
            get
            {
                return 0;
            }

            set
            {
            }
        }

        public override double yLocation
        {
            get
            {
                return 0;
            }

            set
            {
            }
        }


        public override double YLoc
        {
            get
            {
                return 0;
            }
        }

        public override double MaxX
        {
            get
            {
                return 0;
            }
        }

        public override double MinX
        {
            get
            {
                return 0;
            }
        }

        public override double MaxY
        {
            get
            {
                return 0;
            }
        }

        public override double MinY
        {
            get
            {
                return 0;
            }
        }

        public override double PanAmt
        {
            get
            {
                return 0;
            }
        }

        public override double maxXLoc
        {
            get
            {
                return 0;
            }

            set
            {
                //do nothing
            }
        }

        public override double minXLoc
        {
            get
            {
                return 0;
            }

            set
            {

            }

        }

        public override double maxYLoc
        {
            get
            {
                return 0;

            }

            set
            {
                // do nothing
            }
        }

        public override double minYLoc
        {
            get
            {
                return 0;

            }

            set
            {
                //do nothing
            }
        }

        public override void MoveDown()
        {
            
        }

        public override void MoveUp()
        {
            
        }

        public override void MoveRight()
        {
            
        }

        public override void MoveLeft()
        {
            
        }

        /// <summary>
        /// Plain flags that the view can set and read to enable its controls; the controller itself
        /// does not change them.
        /// </summary>
        public virtual bool ColorEnabled { get; set; }

        public virtual bool FontEnabled { get; set; }

        public virtual bool AlignmentEnabled { get; set; }

        public virtual bool PositionEnabled { get; set; }

        public virtual bool AddTextEnabled { get; set; }

        public virtual bool EditTextEnabled { get; set; }

        public virtual bool DeleteTextEnabled { get; set; }

        public virtual bool SizeUpEnabled { get; set; }

        public virtual bool SizeDownEnabled { get; set; }

        public override void RotateText()
        {
            // Resets the active layer's rotation to 0. The object at ActiveTextLayer must be an
            // IEditableLayer, or the cast throws.
            IEditableLayer layer = (IEditableLayer)LayeredComposite.GetLayeredObject(ActiveTextLayer);

            layer.RotationAngle = 0;
        }

        public TextAttributes CurrentTextHoleAttrs
        {
            get
            {
                try
                {
                    // Falls back to the first text node when ActiveTextLayer is past the end; for
                    // example, two nodes and layer 3 give node 0. Any exception, such as no nodes
                    // or no current page, returns a new TextAttributes.
                    if (CurrentProduct.TextNodes.Count > ActiveTextLayer)
                    {
                        return CurrentProduct.TextNodes[ActiveTextLayer].textAttributes;
                    }
                    else
                    {
                        return CurrentProduct.TextNodes[0].textAttributes;
                    }
                }
                catch (Exception)
                {
                    return new TextAttributes();
                }
            }
        }
    }
}
