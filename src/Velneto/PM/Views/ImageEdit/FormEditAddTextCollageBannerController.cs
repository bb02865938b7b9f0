/*
 * Drives a text-editing form for one page of a multi-page creative product and produces page
 * previews for it. EnteringForm copies keys from the navigation State into fields: the layer and
 * page indexes, the page list, the product instances, the shared cache of rendered images and an
 * optional location rectangle. It then picks the current page from the list. BeginEditing takes
 * the layered composite from the rendered product, and EndEditing writes it back when committing.
 * GetPreview calls RequestPage, which either reports a fully cached page at once or queues render
 * requests. Their results come back through PreviewRenderDone, which fills the cache and raises
 * PagePreviewReady once the page is complete. Checkpoint, position and move members are empty
 * overrides or return constants.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System;
using System.Drawing;
using System.Collections;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.Views.Preview;
using Velneto.PM.CommonForms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.Common.Session;
using Velneto.PM.GUIComponents;
using Velneto.PM.Common;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DestinationSupport;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Summary description for FormEditAddTextCollageBannerController.
    /// </summary>
    public class FormEditAddTextCollageBannerController : Velneto.PM.Views.ImageEdit.FormEditAddTextController,
                                                        FormEditAddTextCollageBanner.IController,
                                                        FormEditAddTextWithPreview.IController
    {
        #region Private Member Variables and Constants

        // Suffix to use when renddering page previews.  Used in creating a render queue ID.
        protected const string PREVIEW_SUFFIX = "_preview";

        // Register string path for the default font list based on language code.
        private const string TEXT_CONFIG_KEY = @"TextConfig\TextComposeAgg";

        // General logger
        private LoggingHelper _logger;

        // MIKE object obtained from the session.  
        protected Velneto.PM.MIKEObjects.MIKE _mike;

        // The maximum dimension used when requesting renders for previews
        private int _previewMaxDim;

        // Handles sending the preview image to the next form
        private FormEditAddTextCollageBanner.PagePreviewReadyHandler pagePreviewReady = null;

        // dictionary for all the images being rendered for the current pages
        protected Dictionary<string, System.Drawing.Image> _renderedImages;

        // the product instance being edited
        protected IProductInstance _prodInstance;

        // the IMultiPageProductInstance object passed from the parent form
        protected IMultiPageProductInstance3 _productInstance;

        // indicates whether a call has been made to SetDefaultCaption
        protected bool _has_default_caption;

        // the default caption
        protected string _new_default_caption = "";

        // List of all pages in the product
        private List<CreativePageInfo> _pages;

        // current page being modified
        public int? _currentPage;

        // a dictionary keyed on the text layer representing if the text has been changed
        private Dictionary<int, bool> EditedText { get; set; }

        // identifier for default product
        private string _productIdentifier = "";

        /// <summary>
        /// Size of the preview area. The PreviewSize setter stores it and also derives
        /// _previewMaxDim from it.
        /// </summary>
        protected System.Drawing.Size _previewSize = System.Drawing.Size.Empty;

        /// <summary>
        /// Text color taken from State only when the form is entered in add-text mode. It stays
        /// null otherwise and is reset to null by HandleAction and HandlePrevious.
        /// </summary>
        private double[] _suggestedTextColor = null;
        /// <summary>
        /// Font name taken from State together with the suggested color, with the same lifetime:
        /// set only in add-text mode and cleared when leaving the form in either direction.
        /// </summary>
        private string _suggestedTextFont = null;

        // the greeting card content passed from the parent form
        protected Velneto.RetailPlatform.GreetingCard.GreetingCard _greetingCardObj;

        /// <summary>
        /// Rectangle read from State on entry and removed from State at once, so it applies to a
        /// single visit. It is null when the key is absent.
        /// </summary>
        private RectangleF? _locationLimitModeRoi = null;

        /// <summary>
        /// Page info for the current page, chosen from the page list by index at the end of
        /// EnteringForm. The text position, size and attribute properties read its TextNodes.
        /// </summary>
        public CreativePageInfo CurrentProduct
        {
            get;
            set;
        }

        /// <summary>
        /// Edit interface of the rendered current product. BeginEditing assigns it and EndEditing
        /// uses it; while it is null, EndEditing does nothing.
        /// </summary>
        public IEditImage Editor
        {
            get;
            set;
        }

        /// <summary>
        /// Composite taken from the LayeredCompositeHelper in BeginEditing. EndEditing hands it
        /// back to the editor on commit, and RotateText looks up the active text layer in it.
        /// </summary>
        public ILayeredComposite LayeredComposite
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Only creates the logger; all page, product and layer state is loaded later, in
        /// EnteringForm.
        /// </summary>
        public FormEditAddTextCollageBannerController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
            : base(navigator)
        {                        
            _logger = new LoggingHelper("FormEditAddTextCollageBannerController");
        }

        /// <summary>
        /// Set to true when the form is entered with the "addText" key in State; both HandleAction
        /// and HandlePrevious clear it.
        /// </summary>
        public bool addingText
        {
            get;
            set;
        }

        public override void EnteringForm()
        {
            ExplodingViewer = true;

            // get MIKE object from the session
            try
            {
                // Any exception from the session lookup is swallowed, so _mike keeps whatever
                // value it had before this call.
                Velneto.PM.Common.Session.ISession session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(this.State.TaskId);
                _mike = session.GetBusinessObject("mike") as Velneto.PM.MIKEObjects.MIKE;
            }
            catch (Exception)
            {
            }

            if (this.State.Contains("addText"))
            {
                // The key is removed as soon as it is read, so a later entry opens add-text mode
                // only if the key has been set again.
                this.State.Remove("addText");
                this.addingText = true;
                if (this.State.Contains("SuggestedTextColor"))
                {
                    // The "as" cast yields null when the stored value is not a double array, which
                    // leaves no suggested color.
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
                // ActiveTextLayer is always one less than the stored layer. For example, a stored
                // 3 gives CurrentLayer 3 and ActiveTextLayer 2.
                this.CurrentLayer = (int)(this.State["MyGreetings-Current-Layer"]);
                this.ActiveTextLayer = this.CurrentLayer - 1;
            }
            else
            {
                // Without a stored layer, both values start at zero, which the ActiveTextLayer
                // property treats as the first text layer.
                this.CurrentLayer = 0;
                this.ActiveTextLayer = 0;
            }

            if (this.State.Contains("new-default-text"))
            {
                // This key is not removed from State, so the default caption stays in effect on
                // every later entry while the key remains.
                this._has_default_caption = true;
                this._new_default_caption = (string)this.State["new-default-text"];
            }

            // figure the current page and the product instances
            if (this.State.Contains("MyGreetings-Current-Page"))
            {
                // Unboxing cast: the stored value must be a boxed int, otherwise this line throws
                // InvalidCastException.
                this._currentPage = (int)(this.State["MyGreetings-Current-Page"]);
            }

            if (this.State.Contains("MyGreetings-Page-List"))
            {
                this._pages = this.State["MyGreetings-Page-List"] as List<CreativePageInfo>;
            }

            if (this.State.Contains("CARD-CONTENT"))
            {
                this._greetingCardObj = this.State["CARD-CONTENT"] as Velneto.RetailPlatform.GreetingCard.GreetingCard;
            }

            // Reset first so that a product instance from an earlier visit is not reused when the
            // key is missing this time.
            this._productInstance = null;
            if (this.State.Contains("current-product-instance"))
            {
                this._productInstance = this.State["current-product-instance"] as Velneto.PM.MIKEObjects.IMultiPageProductInstance3;
            }

            // The multi-page instance is stored as the plain product instance as well.
            // CurrentProductInfo renders that field, so BeginEditing works on this object.
            SetProductInstance(_productInstance);


            // grab the dictionary of rendered images
            if (this.State.Contains("MyGreetingsCard-Rendered-Images"))
            {
                // The dictionary is the same object held in State. Images that PreviewRenderDone
                // adds to it can therefore be seen by any other holder of that State entry.
                this._renderedImages = this.State["MyGreetingsCard-Rendered-Images"] as Dictionary<string, Image>;
            }

            if (this.State.Contains("CURRENTPRODUCTID"))
            {
                _productIdentifier = this.State["CURRENTPRODUCTID"].ToString();
            }

            // The identifier is an empty string when CURRENTPRODUCTID is missing. The result is
            // only checked for existence; the products themselves are not kept.
            Velneto.PM.MIKEObjects.IProductInstance[] products = _mike.GetProducts(_productIdentifier, this.State["application-name"].ToString());

            if (products == null || products.Length == 0)
            {
                _logger.LogErr("EnteringForm called, product instance not found in MIKE:  defaultProductID = " + _productIdentifier + "\r\nState[application-name] = " + this.State["application-name"].ToString());
                throw new Exception("Product instance not found in MIKE!");
            }

            // Needs both the page list and the page index. _currentPage.Value throws
            // InvalidOperationException when no page index was stored.
            this.CurrentProduct = _pages[_currentPage.Value];


            if (this.State.Contains("MyGreetings-LocationLimitModeRoi"))
            {
                // The "as" conversion gives null when the stored value is not a RectangleF, so a
                // value of the wrong type behaves like a missing key.
                _locationLimitModeRoi = this.State["MyGreetings-LocationLimitModeRoi"] as RectangleF?;
                this.State.Remove("MyGreetings-LocationLimitModeRoi");
            }
            else
            {
                _locationLimitModeRoi = null;
            }
        }

        #region "Overrides"

        // return the list of font names
        public List<string> FontNameList
        {
            get
            {
                // Fallback configuration subkey, used when the current language has no font list
                // of its own.
                string language = "Default Font List";
                if (Velneto.RetailPlatform.Config.Cfg.KeyExists(TEXT_CONFIG_KEY + "\\" + Velneto.RetailPlatform.Media.MediaSupport.Instance.CurrentLanguage))
                {
                    language = Velneto.RetailPlatform.Media.MediaSupport.Instance.CurrentLanguage;
                }

                string[] fonts = Velneto.RetailPlatform.Config.Cfg.GetValueNames(TEXT_CONFIG_KEY + "\\" + language);
                List<string> fontList = new List<string>();

                // Each value name under the chosen subkey adds one font, taken from that value's
                // string data, in the order GetValueNames returns the names.
                foreach (string font in fonts)
                {
                    fontList.Add(Velneto.RetailPlatform.Config.Cfg.GetString(TEXT_CONFIG_KEY + "\\" + language, font));
                }

                return fontList;
            }
        }

        // here to support FormEditAddTextWithPreview.IController
        public double[] SuggestedTextColor
        {
            get
            {
                return _suggestedTextColor;
            }
        }

        // here to support FormEditAddTextWithPreview.IController
        public string SuggestedTextFont
        {
            get
            {
                return _suggestedTextFont;
            }
        }
        // here to support FormEditAddTextWithPreview.IController
        // Return the default caption
        public string GetDefaultCaption()
        {
            // Returns an empty string unless EnteringForm found "new-default-text" in State.
            return _new_default_caption;
        }

        // here to support FormEditAddTextWithPreview.IController
        // check if a default caption has been set.
        public bool HasDefaultCaption()
        {
            return _has_default_caption;
        }

        // set the current product instance 
        public void SetProductInstance(Velneto.PM.MIKEObjects.IProductInstance prod)
        {
            // Changes only _prodInstance, which rendering uses; the multi-page field
            // _productInstance is left as it is.
            _prodInstance = prod;
        }

        // begin editing the editable layer of CurrentProduct
        public override void BeginEditing()
        {
            // Opens the layered composite edit only to fetch the composite, then ends the edit at
            // once with true; the composite is changed later and stored back by EndEditing. If the
            // edit object is not a LayeredCompositeHelper, LayeredComposite becomes null. An
            // exception, such as one from calling BeginEdit on a null Editor, is logged, and
            // Editor keeps the value assigned before the failure.
            try
            {
                Editor = CurrentProductInfo as IEditImage;
                LayeredCompositeHelper hlper = Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                LayeredComposite = hlper == null ? null : hlper.LayeredComposite;
                Editor.EndEdit(true);
            }
            catch (Exception e)
            {
                _logger.LogErr("FormEditAddTextCollageBannerController: Error getting the image and beginning the edit" + e + e.StackTrace);
            }
        }

        public RectangleF? LocationLimitModeRoi
        {
            get
            {
                return _locationLimitModeRoi;
            }
        }

        /// <summary>
        /// Plain storage. HandleAction reads its Length, so the value must be non-null by the time
        /// the user clicks next.
        /// </summary>
        public override string Caption
        {
            get;
            set;
        }

        /// <summary>
        /// The checkpoint operations below do nothing, and NumberOfCheckpoints always reports 0.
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

        public override int NumberOfCheckpoints
        {
            get { return 0; }
        }

        public override string CurrentFont
        {
            get;
            set;
        }

        public override int CurrentFontNum
        {
            get;
            set;
        }

        public override int MaxFontNum
        {
            // The font index range reported to the form is 0 to 10.
            get { return 10; }
        }

        public override int MinFontNum
        {
            get { return 0; }
        }

        public override int CurrentColorNum
        {
            get;
            set;
        }

        public override int MaxColorNum
        {
            // The color index range reported to the form is 0 to 15.
            get { return 15; }
        }

        public override int MinColorNum
        {
            get { return 0; }
        }

        public Velneto.RetailPlatform.Imaging.Common.TextJustification Justification2
        {
            get;
            set;
        }

        public override Velneto.RetailPlatform.Imaging.Common.IEditParameter Justification
        {
            get
            {
                // A new TextJustification(2) is built on every read and the setter discards its
                // value, so the form always sees the same justification. Justification2 and
                // JustificationNew are separate stores and do not affect it.
                return new TextJustification(2);
            }
            set
            {
            }
        }

        public Velneto.RetailPlatform.Imaging.Common.TextJustification JustificationNew
        {
            get;
            set;
        }

        // end editing, storing the layered composite back when committing
        public override void EndEditing(bool commit)
        {
            // On commit, reopens the layered composite edit, puts the composite held here into the
            // helper and ends with true to keep it. Without commit, it opens the edit and ends it
            // with false. Nothing happens if Editor was never set.
            if (Editor != null)
            {
                if (commit)
                {
                    LayeredCompositeHelper hlper = Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                    hlper.LayeredComposite = this.LayeredComposite;
                    Editor.EndEdit(true);
                }
                else
                {
                    Editor.BeginEdit(EditNames.LayeredCompositeName, false);
                    Editor.EndEdit(false);
                }
            }
        }

        // Keep track of the currrent layer we are working on
        public int CurrentLayer
        {
            get;
            set;
        }

        // MyGreetings stores the current layer, as between pages the state gets wiped out.

        #region FormEditAddTextCollageBanner.IController Members

        public override void HandleAction()
        {
            // user clicks next, so remember what layer was chosen, for the trip back
            if (this.Caption.Length > 0)
            {
                // The remembered layer is what EnteringForm restores on the way back. A non-empty
                // caption stores CurrentLayer; an empty caption stores -1.
                this.State["MyGreetings-Current-Layer"] = this.CurrentLayer;
            }
            else
            {
                this.State["MyGreetings-Current-Layer"] = (int)(-1);
            }
            // Add-text mode and the suggested color and font apply to one visit only, so they are
            // cleared before the base class moves on.
            this.addingText = false;
            _suggestedTextColor = null;
            _suggestedTextFont = null;
            base.HandleAction();
        }

        public override void HandlePrevious()
        {
            this.addingText = false;
            _suggestedTextColor = null;
            _suggestedTextFont = null;
            base.HandlePrevious();
        }

        // should we set the data editing page?
        public virtual ViewChange ShouldShowForm()
        {
            if (this.State.Contains("currentMyGreetingCard"))
            {
                // Returns Replace when "currentMyGreetingCard" is present in State, otherwise
                // Show.
                return ViewChange.Replace;
            }

            return ViewChange.Show;
        }

        #endregion

        #endregion
        // given a string key, return the corresponding value from the navigation system state
        // return the defaultValue if key is not found.
        protected string GetStateString(string key, string defaultValue)
        {
            // Returns defaultValue when the key is absent; otherwise returns the stored object's
            // ToString.
            string value = defaultValue;
            if (this.State.Contains(key))
            {
                value = this.State[key].ToString();
            }
            return value;
        }

        // directly set the product instance to be affected
        public IMultiPageProductInstance3 CurrentProduct2
        {
            set
            {
                // Write-only and changes only the multi-page field. _prodInstance, which rendering
                // uses, stays as it was unless SetProductInstance is also called.
                _productInstance = value;
            }
        }

        // Renders and returns the MIKE instance of the current product.
        public IProductInfo9 CurrentProductInfo
        {
            get
            {
                // Calls RenderProduct on every read. The "as" cast gives null if the rendered
                // object is not an IProductInfo9.
                IProductInfo9 theProduct = CurrentProductLocal.RenderProduct() as IProductInfo9;

                if (this._prodInstance == null)
                {
                    return null;
                }

                return theProduct;
            }
        }

        // directly set the product instance to be affected
        private Velneto.PM.MIKEObjects.IProductInstance CurrentProductLocal
        {
            get
            {
                // Wraps _prodInstance, the same field that SetProductInstance and
                // CurrentProductInfo use.
                return _prodInstance;
            }
            set
            {
                _prodInstance = value;
            }
        }

        // Returns the product instance identifier of the product we are working on.
        private ProductInstanceIdentifier GetInstanceIdentifier()
        {
            // Returns null both when the key is missing and when reading it fails. For example, a
            // non-int value makes the unboxing cast throw; the exception is logged and null is
            // returned.
            ProductInstanceIdentifier prodId = null;
            try
            {
                if (this.State.Contains("MyGreetings-prod-identifier"))
                {
                    int id = (int)this.State["MyGreetings-prod-identifier"];
                    prodId = new ProductInstanceIdentifier(id);
                }
            }
            catch (Exception outerException)
            {
                _logger.LogErr("Error getting product InstanceID out of State: " + outerException.ToString());
                prodId = null;
            }

            return prodId;
        }

        // get a smaller render of the current page
        public void GetPreview()
        {
            // The preview is reported through PagePreviewReady. That happens inside this call when
            // the page is fully cached, and otherwise later from PreviewRenderDone.
            _logger.LogInfo("GetPreview Called");
            CreativePageInfo pageInfo = this._pages[_currentPage.Value];
            RequestPage(_currentPage.Value, pageInfo, PREVIEW_SUFFIX);
        }

        protected void RequestPage(int pageIndex, CreativePageInfo CreativePageInfo, string renderType)
        {
            // don't send renders out if we already have all the renders we need.
            if (CreativePageInfo.NumberPicturesRendered(_renderedImages) == CreativePageInfo._pictures.Count &&
                CreativePageInfo.BackgroundRendered)
            {
                // Cache hit: every picture of the page is in _renderedImages and the background is
                // set. For example, a page with 3 pictures needs all 3 item IDs present. No render
                // is queued, and for previews the event fires at once.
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
                    // clear out any previous preview renders
                    RenderThread.Queue.Delete(this.State["application-name"].ToString() + renderType);
                }

                // The queue ID removed above is the same one CreateRenderRequest builds, so the
                // removal drops every preview request this controller queued before.
                try
                {
                    MyCreativePageRenderRequest renderReq;
                    RenderRequest.RenderDoneHandler renderDoneHandler = null;

                    if (renderType == PREVIEW_SUFFIX)
                    {
                        // Only preview requests get a completion callback. Other render types are
                        // queued with a null handler, so this class never stores their results.
                        renderDoneHandler = new RenderRequest.RenderDoneHandler(this.PreviewRenderDone);
                    }

                    for (int i = 0; i < CreativePageInfo._pictures.Count; i++)
                    {
                        // Only the missing pictures are queued, one request each carrying its
                        // index i, so a partly cached page renders just the rest.
                        if (!CreativePageInfo.IsPictureRendered(i, _renderedImages))
                        {
                            // We don't have this pciture.  Render it.
                            IProductItem Picitem =
                                _mike.ConvertProductItemID(CreativePageInfo._pictures[i].TheProductItemIdentifier);
                            renderReq = CreateRenderRequest(Picitem.RenderProductItem(), renderDoneHandler, pageIndex, i,
                                                            CreativePageInfo, renderType);
                            RenderThread.Queue.Add(renderReq);
                        }
                    }

                    IRenderable backgroundRenderable = null;
                    if (CreativePageInfo._background == null)
                    {
                        backgroundRenderable = CreateRenderableForBackground(CreativePageInfo._backgroundFilename);
                        // Image index -1 marks this request as the page background, which tells
                        // PreviewRenderDone where to store the result.
                        renderReq = CreateRenderRequest(backgroundRenderable, renderDoneHandler, pageIndex, -1,
                                                        CreativePageInfo, renderType);
                        RenderThread.Queue.Add(renderReq);
                    }
                }
                catch (System.Exception e)
                {
                    _logger.LogErr("Exception in RequestPage(): " + e.ToString());
                }
            }
        }

        // called when the requested image fully renders. send the event that the preview is ready.
        protected void PreviewRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
        {
            // Stores one finished render into the page or the shared cache, then raises the
            // preview event if the page is now complete. Requests of any other type are ignored.
            MyCreativePageRenderRequest curReq = req as MyCreativePageRenderRequest;

            // this should only be non-null.
            if (curReq == null)
                return;

            // A new delegate for the same method and target removes the earlier subscription,
            // because delegate equality compares the target and the method.
            curReq.OnRenderDone -= new RenderRequest.RenderDoneHandler(PreviewRenderDone);

            Image previewImage;
            if (renderInfo.Status == RenderRequest.RenderState.Complete)
            {
                previewImage = renderInfo.RenderedImage;
            }
            else
            {
                // Any status other than Complete still gives an image (1x1), so the slot counts as
                // filled and the page can still complete.
                previewImage = new Bitmap(1, 1);
            }

            CreativePageInfo page = curReq.CreativePage;

            // store the rendered image.
            if (curReq.ImageIndex == -1)
            {
                // The first background result is kept; a later duplicate is disposed, so only one
                // background image stays referenced.
                if (page._background == null)
                {
                    page._background = previewImage;
                }
                else
                {
                    previewImage.Dispose();
                }
            }
            else
            {
                // Pictures are keyed by the item ID string, the same keys the cache checks use. A
                // second image for an item already cached is disposed, so each item keeps one
                // image.
                string productItemId = page._pictures[curReq.ImageIndex].TheProductItemIdentifier.ItemID.ToString();

                if (!_renderedImages.ContainsKey(productItemId))
                {
                    _renderedImages[productItemId] = previewImage;
                }
                else
                {
                    previewImage.Dispose();
                }
            }

            // if we have completed the preview page, then fire the event so the preview can be updated.
            if (page.NumberPicturesRendered(_renderedImages) == page._pictures.Count &&
                page.BackgroundRendered)
            {
                // Checked after every stored result, so the event is raised as soon as the last
                // missing picture or background arrives, with the page index carried by the
                // request.
                page.UpdatePictureReferences(_renderedImages);
                FirePagePreviewReady(curReq.CreativePageIndex, page);
            }
        }

        // create a renderable for the background image file
        protected IRenderable CreateRenderableForBackground(string filename)
        {
            // Builds a file-based image source for the background file. The media type string is
            // set as given.
            ImageSource source = new FileImageSource();

            source.OriginalFileName = filename;
            source.MediaObj = new InputMedia();
            source.MediaObj.MediaType = "IDS_PICTURE_EXCHANGE_KIOSK_DEVICE";

            return source;
        }

        // create a MyCreativePageRenderRequest from the given information
        protected MyCreativePageRenderRequest CreateRenderRequest(IRenderable renderable, RenderRequest.RenderDoneHandler
                                                         renderDoneHander, int pageIndex, int imageIndex, CreativePageInfo CreativePageInfo, string renderType)
        {
            // The queue ID is the application name plus the render type, matching the ID
            // RequestPage deletes. The maximum dimension comes from _previewMaxDim, which stays 0
            // until PreviewSize is set. Crop edits are excluded from the render.
            return new MyCreativePageRenderRequest(this.State["application-name"].ToString() + renderType,
                                                 renderable,
                                                 renderDoneHander,
                                                 (uint)_previewMaxDim)
            {
                InputRes = ImageSize.Preview,
                EditExclusions = EditNames.CropName + "," + EditNames.ProductInputCropName,
                CreativePageIndex = pageIndex,
                ImageIndex = imageIndex,
                CreativePage = CreativePageInfo
            };
        }

        // set the size of the preview
        public System.Drawing.Size PreviewSize
        {
            set
            {
                _previewSize = value;
                // The larger side becomes the maximum dimension: 400x300 gives 400, and 300x400
                // also gives 400. Equal sides use the height.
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
            // Calls every subscriber with the page index and page info, and does nothing when no
            // subscriber is registered.
            if (pagePreviewReady != null)
            {
                pagePreviewReady(page, pageInfo);
            }
        }

        // register the a PagePreviewHandler
        public event
            FormEditAddTextCollageBanner.PagePreviewReadyHandler
            PagePreviewReady
        {
            add
            {
                // Custom accessors keep subscriptions in the private pagePreviewReady delegate
                // that FirePagePreviewReady calls.
                pagePreviewReady += value;
            }
            remove
            {
                pagePreviewReady -= value;
            }
        }

        // which layer we are editing
        // 0 is first text layer, 1 is second, etc.
        // FormEditAddTextWithPreview
        public int ActiveTextLayer
        {
            get;
            set;
        }

        public Image BackgroundImage
            // FormEditAddTextWithPreview
        {
            get;
            set;
        }

        public MGCHelper.CardClass CardClass
        {
            get
            {
                // Read from State on each access; the key must hold a boxed CardClass value, or
                // the cast throws.
                return (MGCHelper.CardClass)this.State["MyGreetings-Current-Page-Type"];
            }
        }

        public int CurrentPage
        {
            get
            {
                // Unlike _currentPage, this is read from State on each access, so it follows later
                // changes to the stored page.
                return (int)this.State["MyGreetings-Current-Page"];
            }
        }

        public float textXLocation
        {
            get
            {
                // The text position and size properties read the active text node's attributes.
                // textWidth and textHeight both return its FontSize.
                return CurrentProduct.TextNodes[ActiveTextLayer].textAttributes.Location.X;
            }
        }

        public float textYLocation
        {
            get
            {
                return CurrentProduct.TextNodes[ActiveTextLayer].textAttributes.Location.Y;
            }
        }

        public double textWidth
        {
            get
            {
                return CurrentProduct.TextNodes[ActiveTextLayer].textAttributes.FontSize;
            }
        }

        public double textHeight
        {
            get
            {
                return CurrentProduct.TextNodes[ActiveTextLayer].textAttributes.FontSize;
            }
        }

        // set/get the current color
        public override System.Drawing.Color CurrentColor
        {
            get;
            set;
        }


        public override double XLoc
        {
            get
            {
                // The position, limit and pan properties here all return 0, their setters discard
                // the value, and the move methods below do nothing.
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
        /// Enable flags for the form's controls. They are plain storage; nothing in this class sets
        /// them.
        /// </summary>
        public virtual bool ColorEnabled
        {
            get;
            set;
        }

        public virtual bool FontEnabled
        {
            get;
            set;
        }

        public virtual bool AlignmentEnabled
        {
            get;
            set;
        }

        // FormEditAddTextWithPreview
        public virtual bool PositionEnabled
        {
            get;
            set;
        }

        public virtual bool AddTextEnabled
        {
            get;
            set;
        }

        public virtual bool EditTextEnabled
        {
            get;
            set;
        }

        public virtual bool DeleteTextEnabled
        {
            get;
            set;
        }

        public virtual bool SizeUpEnabled
        {
            get;
            set;
        }

        public virtual bool SizeDownEnabled
        {
            get;
            set;
        }

        public override void RotateText()
        {
            // Sets the active text layer's rotation back to 0. LayeredComposite must have been set
            // by BeginEditing first.
            IEditableLayer editableLayer = LayeredComposite.GetLayeredObject(ActiveTextLayer) as IEditableLayer;
            editableLayer.RotationAngle = 0;
        }

        public MGCHelper.TextAttributes CurrentTextHoleAttrs
        {
            get
            {
                try
                {
                    // Falls back to the first text node when ActiveTextLayer is past the end. For
                    // example, with 2 nodes and layer 3, node 0's attributes are returned. Any
                    // exception, such as an empty node list, gives new default attributes.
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
                    return new MGCHelper.TextAttributes();
                }
            }
        }
    }
}
