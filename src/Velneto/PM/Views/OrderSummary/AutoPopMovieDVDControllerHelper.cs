/*
 * Drives an order-summary upsell that auto-adds a movie DVD. MakeAutoPopProduct creates the
 * product through ActiveUpsellHelper, adds it to the session's MIKE object and fills it with the
 * upsell's product items, and RemoveAutoPopProduct strips those items and deletes the product
 * again. Preview images are rendered asynchronously on the shared RenderThread queue and handed
 * back through the PreviewReady event. MakeAutoPopProduct must succeed first, because Quantity,
 * the preview, PrepProductForEdit and FinalizeForOrder all use the product instance it creates.
 */
namespace Velneto.PM.Views.OrderSummary
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Microsoft.ApplicationBlocks.UIProcess;
    using Velneto.PM.MIKEObjects;
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.Imaging.Common;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Input;
    using Velneto.RetailPlatform.Logging;

    /// <summary>
    /// The order summary upsell's auto-pop movie DVD (ActiveUpsellPrivate\UPSELL ProducerClass): a picture DVD of the
    /// order's pictures, previewed by its first picture, with the upsell's song choices (Animation1-3, their labels
    /// ChoiceLabel1-3).
    /// </summary>
    public class AutoPopMovieDVDControllerHelper : IAutoPopControllerHelper
    {
        #region Fields
        /// <summary>
        /// The upsell ID is appended to this prefix to name the config section that GetSong and
        /// GetSongDBKey read.
        /// </summary>
        private const string UpsellKey = "ActiveUpsellPrivate\\";

        public event FormOrderSummaryUpsell.PreviewReadyHandler PreviewReady;

        private State _state;
        private Velneto.PM.Common.Session.ISession _session;
        private MIKE _mike;
        private Velneto.PM.Views.Preview.ActiveUpsellHelper _auh;
        private LoggingHelper _logger;
        private string _autopopUpsellID;
        private string _upsellProductID;
        private IProductInstance _dvdProductInstance;
        private string _mediaType;
        private string _appName;
        private string _dest;
        #endregion Fields

        public AutoPopMovieDVDControllerHelper(State theState)
        {
            _state = theState;
            // The session is found by the State's task ID. If none exists, _mike stays null, and
            // MakeAutoPopProduct's AddProduct call throws, which its catch turns into a false
            // result.
            _session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(theState.TaskId);
            if (_session != null)
            {
                _mike = _session.GetBusinessObject("mike") as MIKE;
            }
            _logger = new LoggingHelper("AutoPopMovieDVDControllerHelper");
            _auh = Velneto.PM.Views.Preview.ActiveUpsellHelper.Instance;
        }

        #region Properties

        /// <summary>
        /// This is a single-page product: the page count is 0, the page index is always 0, and sets
        /// of the index are ignored.
        /// </summary>
        public bool IsMultiPage
        {
            get { return false; }
        }

        public int NumPages
        {
            get { return 0; }
        }

        public int AutoPopProductPage
        {
            get { return 0; }
            set { }
        }

        public int Quantity
        {
            // Reads and writes the DVD instance directly, so a product must already have been
            // made.
            get { return _dvdProductInstance.Quantity; }
            set { _dvdProductInstance.Quantity = value; }
        }

        public object PreviewReadyHandler
        {
            // This is set-only. The value must be a PreviewReadyHandler, or the cast throws.
            set { PreviewReady = (FormOrderSummaryUpsell.PreviewReadyHandler)value; }
        }

        #endregion Properties

        #region Methods

        public bool MakeAutoPopProduct(string autopopUpsellID)
        {
            bool result = true;
            _autopopUpsellID = autopopUpsellID;
            // These lookups run before the try, so a failure in them propagates instead of
            // returning false.
            _upsellProductID = _auh.upsellAutoPopProduct(autopopUpsellID);
            _appName = _auh.upsellStateAppName(autopopUpsellID);
            try
            {
                // The media type and destination come back through out parameters. They are kept
                // for the item creation below and for PrepProductForEdit.
                _dvdProductInstance = _auh.CreateAutoPopProduct(_state, _upsellProductID, _appName, out _mediaType, out _dest);
                _mike.AddProduct(_dvdProductInstance);
                foreach (IProductItem item in _auh.GetAutopopProductItems())
                {
                    // Each autopop item is copied for this product, with an empty string array as
                    // the last argument.
                    _dvdProductInstance.AddProductItem(item.CreateNewItem(_upsellProductID, _dest, _appName, new string[] { }));
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("in MakeAutoPopProduct: " + e.ToString());
                // On any failure, the partly built product is taken back out of MIKE before false
                // is returned.
                RemoveAutoPopProduct();
                result = false;
            }
            return result;
        }

        public string GetSong(int index)
        {
            // Indexes 0 to 2 read Animation1 to Animation3. Any other index falls back to
            // Animation1 (see ChoiceNumber).
            return Cfg.GetString(UpsellKey + _autopopUpsellID, "Animation" + ChoiceNumber(index));
        }

        public string GetSongDBKey(int index)
        {
            return Cfg.GetString(UpsellKey + _autopopUpsellID, "ChoiceLabel" + ChoiceNumber(index));
        }

        public void GetAutoPopPreviewImage(FormOrderSummaryUpsell.PreviewReadyHandler theEvent)
        {
            PreviewReady = theEvent;
            try
            {
                // Any queued request with the same name is deleted first, so only the latest
                // preview request stays queued.
                RenderThread.Queue.Delete("AutoPopMovieDVDUpsellController");
                IProductItem[] items = _dvdProductInstance.GetProductItems();
                // Only the first product item is rendered. With no items or no renderable,
                // listeners get a null image at once.
                IRenderable rend = items.Length > 0 ? items[0].RenderProductImage() : null;
                if (rend != null)
                {
                    // PreviewRenderDone receives the finished render.
                    RenderRequest req = new RenderRequest("AutoPopMovieDVDUpsellController", rend, new RenderRequest.RenderDoneHandler(PreviewRenderDone), 280);
                    req.InputRes = ImageSize.Preview;
                    RenderThread.Queue.Add(req);
                }
                else
                {
                    RaisePreviewReady(null);
                }
            }
            catch (Exception)
            {
                RaisePreviewReady(null);
            }
        }

        public void GetAutoPopPreviewImage(FormOrderSummaryUpsell.PreviewReadyHandler theEvent, int pageIndex)
        {
            // The page index is ignored because this product has a single page.
            GetAutoPopPreviewImage(theEvent);
        }

        public void RemoveAutoPopProduct()
        {
            if (_dvdProductInstance != null)
            {
                try
                {
                    // Items are removed one by one, then the product is removed and deleted from
                    // MIKE. Errors are logged as warnings and the reference is still cleared, so a
                    // second call does nothing.
                    foreach (IProductItem item in _dvdProductInstance.GetProductItems())
                    {
                        _dvdProductInstance.RemoveProductItem(item);
                    }
                    _mike.RemoveProduct(_dvdProductInstance);
                    _mike.DeleteProduct(_dvdProductInstance);
                }
                catch (Exception e)
                {
                    _logger.LogWarn("removing the auto-pop DVD from Mike: " + e.ToString());
                }
                _dvdProductInstance = null;
            }
        }

        public void PrepProductForEdit()
        {
            // Quantity is reset to 1, and the item state is stored in the session-state table
            // under upselledit-state-setup, replacing any earlier entry.
            _dvdProductInstance.Quantity = 1;
            Hashtable sessionState = (Hashtable)_session.GetBusinessObject("session-state");
            Dictionary<string, object> itemState = new Dictionary<string, object>();
            itemState.Add("CURRENTPRODUCTID", _upsellProductID);
            itemState.Add("default-product", _upsellProductID);
            itemState.Add("media-type", _mediaType);
            itemState.Add("autopop-appname", _appName);
            // service-type is added only when the product carries a serviceLevel attribute.
            object serviceLevel = _dvdProductInstance.GetAttribute("serviceLevel");
            if (serviceLevel != null)
            {
                itemState.Add("service-type", serviceLevel);
            }
            sessionState["upselledit-state-setup"] = itemState;
        }

        public void FinalizeForOrder()
        {
            _dvdProductInstance.Quantity = 1;
        }

        private static int ChoiceNumber(int index)
        {
            // Maps index 0, 1, 2 to choices 1, 2, 3; for example, index 5 or -1 gives 1.
            return index >= 0 && index <= 2 ? index + 1 : 1;
        }

        private void PreviewRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
        {
            if (req == null) return;
            // The handler unhooks itself from the request so it runs once per request.
            req.OnRenderDone -= new RenderRequest.RenderDoneHandler(PreviewRenderDone);
            System.Drawing.Image img = null;
            // Any status other than Done reports a null image.
            if (renderInfo.Status == RenderRequest.RenderState.Done)
            {
                img = renderInfo.RenderedImage;
            }
            RaisePreviewReady(img);
        }

        private void RaisePreviewReady(System.Drawing.Image img)
        {
            // Nothing is raised when no handler has been supplied.
            if (PreviewReady != null)
            {
                PreviewReady(img);
            }
        }

        #endregion Methods
    }
}
