/*
 * Runs the order-summary upsell screen of a kiosk workflow. It decides which active upsell to
 * offer, builds and prices an auto-pop product through a helper type named in configuration, and
 * routes the user to edit, remake, accept or launch flows. NextActiveUpsell turns the cart into a
 * fingerprint (session ID plus summed quantities per product ID) and keeps it in a static
 * snapshot, so the same cart is not offered an upsell twice; ShouldShowForm peeks without
 * recording it. The paging, preview, song and finalize members fall back to defaults or do nothing
 * until MakeAutoPopProduct has created the helper. Choices go on a static list shared by every
 * instance, which is reset only when the constructor sees a new session ID, and start-over,
 * timeout or an unchanged cart report those choices back as unfinished.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Common;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.Views.Preview;

using Velneto.RetailPlatform;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

using Velneto.PM.EnablerManagement;
using Velneto.PM.KioskMenuManagement;

namespace Velneto.PM.Views.OrderSummary
{
    /// <summary>
    /// Implements the form's controller interface on top of KioskFormController, which supplies
    /// State (the navigator's task state that most members read and write), Navigate and Redirect.
    /// </summary>
    public class FormOrderSummaryUpsellController : KioskFormController, FormOrderSummaryUpsell.IController
    {
        #region Constants
        /// <summary>
        /// Section suffix under ActiveUpsellPrivate for the promo upsell's settings;
        /// CheckPromoProduct also returns it as an upsell name, so NextActiveUpsell can yield it
        /// like any other upsell ID.
        /// </summary>
        private const string PROMO_UPSELL_TAG = "PromoAutopop";
        #endregion

        #region Member Variables
        /// <summary>
        /// Backing delegate for PreviewReady; GetPreviewImage hands its current value to the
        /// helper.
        /// </summary>
        private FormOrderSummaryUpsell.PreviewReadyHandler PreviewReadyDelegate;
        public event FormOrderSummaryUpsell.PreviewReadyHandler PreviewReady
        {
            add
            {
                // Lock-free subscribe: reads the current delegate, builds a combined one, and
                // stores it only if no other thread changed the field in between; otherwise it
                // retries from the value it found.
                FormOrderSummaryUpsell.PreviewReadyHandler handler = PreviewReadyDelegate;
                FormOrderSummaryUpsell.PreviewReadyHandler assumed;

                do
                {
                    assumed = handler;
                    FormOrderSummaryUpsell.PreviewReadyHandler combined = (FormOrderSummaryUpsell.PreviewReadyHandler)System.Delegate.Combine(assumed, value);
                    // CompareExchange returns the value it actually saw; if that differs from
                    // assumed, another thread got there first and the loop repeats with that
                    // value.
                    handler = System.Threading.Interlocked.CompareExchange<FormOrderSummaryUpsell.PreviewReadyHandler>(ref PreviewReadyDelegate, combined, assumed);
                }
                while (handler != assumed);
            }
            remove
            {
                // Same compare-and-swap loop as add, but with Delegate.Remove; removing a handler
                // that was never added leaves the delegate unchanged, and removing the last one
                // leaves null.
                FormOrderSummaryUpsell.PreviewReadyHandler handler = PreviewReadyDelegate;
                FormOrderSummaryUpsell.PreviewReadyHandler assumed;

                do
                {
                    assumed = handler;
                    FormOrderSummaryUpsell.PreviewReadyHandler removed = (FormOrderSummaryUpsell.PreviewReadyHandler)System.Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange<FormOrderSummaryUpsell.PreviewReadyHandler>(ref PreviewReadyDelegate, removed, assumed);
                }
                while (handler != assumed);
            }
        }
        /// <summary>
        /// Path parts that SetStateValues joins with ConfigUtil.MakePath to reach MenuManager,
        /// MenuItems, the app name and its State subsection.
        /// </summary>
        protected const string CS_MenuManager = "MenuManager";
        protected const string MenuItemsKey = "MenuItems";  // used in MenuManager section
        protected const string StateParametersValue = "StateParameters";
        protected const string StateKey = "State";

        /// <summary>
        /// These static fields are shared by every instance of this controller; _sessionID records
        /// which session they belong to, so the constructor can reset them when a new session
        /// appears.
        /// </summary>
        private static System.Guid _sessionID = System.Guid.Empty;
        /// <summary>
        /// Cart fingerprint last recorded by NextActiveUpsell; it starts empty for each new
        /// session, so the first cart always counts as new.
        /// </summary>
        private static string _productSnapshot = "";
        /// <summary>
        /// Each entry is either a bare upsell ID (accepted) or "upsellID+marker", where the marker
        /// is ActiveUpsellHelper.EDIT or REMAKE; text after the first "+" is split off as the app
        /// name when the entry is reported unfinished.
        /// </summary>
        private static System.Collections.Generic.List<string> _chosen = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Set by an edit or make-my-own choice and cleared by EnteringForm; while set, an
        /// unchanged cart in NextActiveUpsell rolls the last choice back as unfinished.
        /// </summary>
        private static bool _choosing = false;

        /// <summary>
        /// Separator between the upsell ID and the edit or remake marker in _chosen entries.
        /// </summary>
        private static string DELIMITER = "+";
        private ISession _session = null;
        /// <summary>
        /// Taken from the session's "mike" business object; stays null when there is no session or
        /// the object is of another type.
        /// </summary>
        protected MIKEObjects.MIKE _mike = null;
        /// <summary>
        /// In the code shown, only NextActiveUpsell assigns this, falling back to
        /// ActiveUpsellHelper.Instance; members that use it directly depend on that call having run
        /// first.
        /// </summary>
        protected ActiveUpsellHelper _auh = null;
        /// <summary>
        /// App name saved by PrepProductForEdit; when an upsell has no navigation destination,
        /// DoActiveUpsell launches this app instead.
        /// </summary>
        private string _navValue;

        protected LoggingHelper _logger;
        /// <summary>
        /// Created by MakeAutoPopProduct from a configured type name; null until then or after a
        /// failed creation, and most members check it and fall back.
        /// </summary>
        private IAutoPopControllerHelper myHelper;
        #endregion

        #region Constructor

        /// <summary>
        /// Just does what the base class does.
        /// </summary>
        /// <param name="navigator"></param>
        public FormOrderSummaryUpsellController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormOrderSummaryUpsellController");
            // The session is looked up by the task ID in the navigator state; if none is found,
            // _mike stays null and the static state is not touched.
            _session = SessionManager.Instance.GetTaskSession(this.State.TaskId);

            if (_session != null)
            {
                _mike = _session.GetBusinessObject("mike") as MIKE;

                // A different session ID means a new customer, so the snapshot, the choice list
                // and the choosing flag left by the previous session are cleared; building a new
                // controller within the same session keeps them.
                if (!_sessionID.Equals(_session.SessionId))
                {
                    _sessionID = _session.SessionId;
                    _productSnapshot = "";
                    _choosing = false;
                    if (_chosen != null)
                    {
                        _chosen.Clear();
                    }
                }
            }
        }

        #endregion

        #region AutoPop Active Upsell Methods
        /// <summary>
        /// Tell upsell controller that we're in the AutoPop upsell
        /// </summary>
        public void EnteringForm()
        {
            // With _choosing cleared, returning here with an unchanged cart no longer rolls back
            // the most recent choice.
            _choosing = false;
            //Sanitize for multiple AutoPops
            if (State.Contains("upsell-application-name"))
            {
                // Without this removal, ShouldShowForm would redirect past the next auto-pop
                // because of a creator ID stored earlier by DoActiveUpsell.
                State.Remove("upsell-application-name");
            }

            //This will have already been present if edit had been used before
            if (!State.Contains("upsell-already-offered"))
            {
                // Added only once; a value already left by an earlier edit is kept as it is.
                State.Add("upsell-already-offered", "true");
            }
        }

        /// <summary>
        /// Check whether product contains less than the minimum number of images 
        /// </summary>
        /// <param name="autopopUpsellID"></param>
        /// <returns>Whether there are not an suboptimal number of images</returns>
        public bool VerifySuboptimal(string autopopUpsellID)
        {
            // Returns false only when a positive suboptimal threshold is set and the selected
            // image count is at or above it but below the minimum. Example: suboptimal 10, minimum
            // 24: 12 images gives false, while 8 or 24 images give true. A threshold of 0 always
            // gives true. All three counts come from _auh.
            bool verify = true;
            int images = _auh.getTotalImagesSelected();
            int subOptimal = _auh.upsellSuboptimalImages(autopopUpsellID);
            int minimum = _auh.upsellMinImages(autopopUpsellID);

            if ((subOptimal > 0 && images >= subOptimal) && (images < minimum))
            {
                verify = false;
            }

            return verify;
        }

        /// <summary>
        /// Make an Auto Pop product based on the Upsell ID
        /// </summary>
        /// <param name="autopopUpsellID">ID to Active Upsell section.</param>
        public bool MakeAutoPopProduct(string autopopUpsellID)
        {
            bool retCode = true;
            try
            {
                // Get the producer class from the configuration file
                string upsellPath = "ActiveUpsellPrivate\\" + autopopUpsellID;
                string producerClass = Cfg.GetString(upsellPath, "ProducerClass");
                _logger.LogInfo("AutoPopController - ProducerClass:{0}", producerClass);
                // For an unknown name Type.GetType returns null and Activator.CreateInstance then
                // throws; the catch logs it and any helper created by an earlier call is kept.
                Type theType = Type.GetType(producerClass);
                // The helper type needs a constructor that takes the navigator State as its only
                // argument.
                object[] args = { this.State };
                object helperObject = Activator.CreateInstance(theType, args);
                if (helperObject != null)
                {
                    // If the created type does not implement IAutoPopControllerHelper, the cast
                    // throws and the exception is logged by the catch below.
                    myHelper = (IAutoPopControllerHelper)helperObject;
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error in AutoPopController creator, Err:{0}", ex.ToString());
            }
            // Without a helper the method builds nothing and returns true.
            if (myHelper != null)
            {
                retCode = myHelper.MakeAutoPopProduct(autopopUpsellID);
            }
            return retCode;

        }
        #endregion


        /// <summary>
        /// Paging members pass through to the helper; without one they report a single-page product
        /// (false, 0 pages, page 0) and the CurrentPage setter does nothing.
        /// </summary>
        public bool IsMultiPage
        {
            get
            {
                bool isMultiPage = false;
                if (myHelper != null)
                {
                    isMultiPage = myHelper.IsMultiPage;

                }
                return isMultiPage;
            }
        }
        public int NumPages
        {
            get
            {
                int numberPages = 0;
                if (myHelper != null)
                {
                    numberPages = myHelper.NumPages;

                }
                return numberPages;
            }
        }
        public int CurrentPage
        {
            get
            {
                int currentPage = 0;
                if (myHelper != null)
                {
                    currentPage = myHelper.AutoPopProductPage;

                }
                return currentPage;
            }
            set
            {
                if (myHelper != null)
                {
                    myHelper.AutoPopProductPage = value;
                }
            }
        }

        /// <summary>
        /// Get the Auto Pop product info for the presentation.
        /// </summary>
        /// <param name="upsellID">ID to Active Upsell section</param>
        /// <param name="theName">Product Description</param>
        /// <param name="thePrice">Product Price</param>
        public void GetAutoPopProductInfo(string upsellID, out string theName, out string thePrice)
        {
            // Both outputs start empty so the caller gets blank text if pricing throws; once a
            // line is found, thePrice is null unless pricing is enabled and the unit price is
            // above zero.
            theName = "";
            thePrice = "";

            string product = _auh.upsellAutoPopProduct(upsellID);
            // The cart is read from the session's "shopping-cart" object so PricingHelper can
            // price the product.
            IShoppingCart shoppingCart = (IShoppingCart)_session.GetBusinessObject("shopping-cart");

            // Tell controller how many products we will buy
            // so it can get the price and do nothing else.
            try
            {
                if (myHelper != null)
                {
                    myHelper.Quantity = 1;
                }
                // Get the info back.
                PricingHelper pricing = new PricingHelper(shoppingCart);
                // The line is looked up by the product ID configured as the upsell's auto-pop
                // product; its name becomes the displayed product name.
                PricingLineItem line = pricing[product];
                theName = line.name;
                thePrice = null;
                if (PricingHelper.PricingEnabled && line.solePrice > 0)
                {
                    thePrice = PricingHelper.FormatAmount(line.solePrice);
                }
                if (myHelper != null)
                {
                    myHelper.Quantity = 0;
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception in GetAutoPopProductInfo, Error  = {0}", ex.ToString());
            }
        }

        // This function checks which upsells should be treated as auto-pops at run-time
        public bool IsAutoPop(string autopopUpsellID)
        {
            bool retValue = false;
            // Get the producer class from the configuration file
            string upsellPath = "ActiveUpsellPrivate\\" + autopopUpsellID;
            string producerClass = Cfg.GetString(upsellPath, "ProducerClass");
            // An upsell counts as auto-pop whenever its section has any ProducerClass value; the
            // type is neither loaded nor checked here.
            if (producerClass != null)
            {
                retValue = true;
            }

            return retValue;
        }
        /// <summary>
        /// With a helper, the song comes from it. Otherwise the promo section's keys are read:
        /// index 0, 1, 2 maps to Animation1, Animation2, Animation3, and any other index (for
        /// example 5 or -1) falls back to Animation1.
        /// </summary>
        public string GetSong(int index)
        {
            string retValue = null;
            if (myHelper != null)
            {
                retValue = myHelper.GetSong(index);
            }
            else
            {
                string name = "ActiveUpsellPrivate\\" + PROMO_UPSELL_TAG;
                switch (index)
                {
                    case 0:
                        retValue = Cfg.GetString(name, "Animation1");
                        break;
                    case 1:
                        retValue = Cfg.GetString(name, "Animation2");
                        break;
                    case 2:
                        retValue = Cfg.GetString(name, "Animation3");
                        break;
                    default:
                        retValue = Cfg.GetString(name, "Animation1");
                        break;
                }
            }
            return retValue;
        }
        /// <summary>
        /// Same index mapping as GetSong, but reads ChoiceLabel1 to ChoiceLabel3, the label key for
        /// each choice.
        /// </summary>
        public string GetSongDBKey(int index)
        {
            string retValue = null;
            if (myHelper != null)
            {
                retValue = myHelper.GetSongDBKey(index);
            }
            else
            {
                string name = "ActiveUpsellPrivate\\" + PROMO_UPSELL_TAG;
                switch (index)
                {
                    case 0:
                        retValue = Cfg.GetString(name, "ChoiceLabel1");
                        break;
                    case 1:
                        retValue = Cfg.GetString(name, "ChoiceLabel2");
                        break;
                    case 2:
                        retValue = Cfg.GetString(name, "ChoiceLabel3");
                        break;
                    default:
                        retValue = Cfg.GetString(name, "ChoiceLabel1");
                        break;
                }
            }
            return retValue;
        }

        public void GetPreviewImage()
        {
            if (myHelper != null)
            {
                // The delegate is passed as it is now; handlers added to PreviewReady after this
                // call do not reach the helper, since delegates cannot be changed in place.
                myHelper.GetAutoPopPreviewImage(PreviewReadyDelegate);
            }
        }
        public void CleanUpPreviewHandler()
        {
            if (myHelper != null)
            {
                // Clears the handler the helper holds so it no longer calls the form's
                // subscribers; PreviewReady's own subscriber list is left unchanged.
                myHelper.PreviewReadyHandler = null;
            }
        }
        #region Overriden Navigation Methods
        /// <summary>
        /// Overridden to inform work flow that the auto pop event was not finished entirely.
        /// </summary>
        /// <returns>true or false depending on if the form should switch</returns>
        public override bool HandleStartOver()
        {
            // Unfinished choices are reported only when the base allows the start-over, but
            // RemoveAutoPopProduct below runs whatever the base returns.
            bool retCode = base.HandleStartOver();
            if (retCode && _auh != null)
            {
                foreach (string selection in _chosen)
                {
                    string selectionType = selection;
                    string appName = null;
                    // Example: "X+Y" is split into selectionType "X" and appName "Y"; an entry
                    // without "+", as stored by FinalizeForOrder, passes a null appName.
                    int delimiterLoc = selectionType.IndexOf(DELIMITER);

                    if (-1 != delimiterLoc)
                    {
                        appName = selectionType.Substring(delimiterLoc + 1, selectionType.Length - delimiterLoc - 1);
                        selectionType = selectionType.Substring(0, delimiterLoc);
                    }

                    // _chosen is not cleared here; its entries stay until NextActiveUpsell pops
                    // them or the constructor sees a new session ID.
                    _auh.upsellNotFinished(selectionType, appName);
                }
            }
            RemoveAutoPopProduct();
            return retCode;
        }
        /// <summary>
        /// Overridden to tell work flow that the auto pop event was not finished entirely.
        /// </summary>
        public override void HandlePrevious()
        {
            // set the phase first since remove product can use the phase.
            _auh.CurrentPhase = ActiveUpsellHelper.Phase.CapturedExpression;
            // The product stays only if FinalizeForOrder marked the upsell as accepted in State;
            // otherwise it is removed before the base navigates back.
            if (State.Contains("user-accepted-autopop-upsell") == false)
            {
                RemoveAutoPopProduct();
            }
            base.HandlePrevious();
        }

        /// <summary>
        /// Reports every recorded choice as unfinished, like HandleStartOver, but leaves the
        /// auto-pop product in place and always runs the base timeout.
        /// </summary>
        public override void HandleTimeout()
        {
            if (_auh != null)
            {
                foreach (string selection in _chosen)
                {
                    string selectionType = selection;
                    string appName = null;
                    int delimiterLoc = selectionType.IndexOf(DELIMITER);

                    if (-1 != delimiterLoc)
                    {
                        appName = selectionType.Substring(delimiterLoc + 1, selectionType.Length - delimiterLoc - 1);
                        selectionType = selectionType.Substring(0, delimiterLoc);
                    }

                    _auh.upsellNotFinished(selectionType, appName);
                }
            }
            base.HandleTimeout();
        }

        public void RemoveAutoPopProduct()
        {
            // Remove this variable so that the user will be asked to
            // accept the product the next time he goes over this upsell
            if (myHelper != null)
            {
                // The helper owns the product it created; without a helper there is nothing to
                // remove.
                myHelper.RemoveAutoPopProduct();
            }
        }
        #endregion
        #region Other/Client Upsells AS-IS
        public void PrepProductForEdit(string upsell)
        {
            // Records the edit with the upsell helper and keeps it as "upsell+EDIT", so backing
            // out or a timeout can report it unfinished.
            _auh.upsellEdited(upsell);
            _chosen.Add(upsell + DELIMITER + ActiveUpsellHelper.EDIT);
            _choosing = true;
            if (myHelper != null)
            {
                // The edit menu and navigation target are set up only when an auto-pop helper
                // exists; otherwise only the choice is recorded.
                KioskMenuManager.Mgr.MakeMenu("upsell-autopop-edit");
                // Upsell IDs that contain "dvd" in any case navigate to the plain app name; all
                // others get the helper's edit suffix appended.
                if (upsell.ToLower().IndexOf("dvd") >= 0)
                {
                    _navValue = _auh.upsellAppName(upsell);
                }
                else
                {
                    _navValue = _auh.upsellAppName(upsell) + _auh._editAppSuffix;
                }
                myHelper.PrepProductForEdit();
            }
        }
        public void PrepForMakeMyOwn(string upsell)
        {
            // We don't need creators for these products since they can be accepted.
            if (upsell.Equals("AutoPopPictureCD") || upsell.Equals("AutoPopArchiveDVD"))
            {
                // These two upsells are accepted directly and return before any choice is recorded
                // or any sub-state is built.
                _auh.upsellAccepted(upsell);
                return;
            }
            _auh.upsellConsumerMade(upsell);
            _chosen.Add(upsell + DELIMITER + ActiveUpsellHelper.REMAKE);
            _choosing = true;

            // Source images come from "batch-information", or from "itembatch-information" when
            // that is null; with neither, only the choice is recorded.
            IBatchInformation sourceBatchInfo = (IBatchInformation)State["batch-information"];
            if (sourceBatchInfo == null)
            {
                sourceBatchInfo = (IBatchInformation)State["itembatch-information"];
            }

            if (sourceBatchInfo != null)
            {
                object service = null;
                if (State.Contains("media-type"))
                {
                    // A CD or DVD media type is rewritten in State to a thermal prints setup, and
                    // the service level is derived from the upsell's configured output immediacy
                    // and media type; these State changes stay after the method returns.
                    if ((State["media-type"].Equals("CD")) || ((State["media-type"].Equals("DVD"))))
                    {
                        State["input-file-types"] = "Image";
                        State["media-type"] = "thermal";
                        State["application-name"] = "PrintsEnlargementsDigitalThermal";
                        State["default-product"] = "Write1toDisk";
                        service = ActiveUpsellHelper.SetServiceLevel(_auh.upsellStateOutputImmediacy(upsell), _auh.upsellStateMediaType(upsell));
                    }
                }
                // A new batch is built over the same State; reqIdx advances only for products with
                // an image source, so other products are skipped without leaving gaps.
                IBatchInformation itemBatchInfo = new ItemBatchInformation(State);

                int reqIdx = 0;

                for (int i = 0; i < sourceBatchInfo.NumberOfProducts; i++)
                {
                    IProductItem item = sourceBatchInfo.GetProductItem(i, 0);
                    if (item != null)
                    {
                        if (item.InputSource.Source is ImageSource)
                        {
                            // Each image product starts at quantity 0 and becomes 1 only if its
                            // source quantity is above zero. Example: source quantities 3, 0, 2
                            // become 1, 0, 1.
                            itemBatchInfo.SetProductQuantity(reqIdx, 0);
                            if (sourceBatchInfo.GetProductQuantity(i) > 0)
                            {
                                itemBatchInfo.SetProductQuantity(reqIdx, 1);
                                // Without a CD or DVD service level, it is taken from the first
                                // product reference of the first ordered image item that has one.
                                if (service == null)
                                {
                                    // For product specific upsells, so there are one product
                                    IProductInstance[] products = item.ProductRefs;
                                    if(products.Length > 0)
                                    service = products[0].GetAttribute("serviceLevel");
                                }
                            }
                            reqIdx++;
                        }
                    }
                }
                // The sub-state is stored in the session-state hashtable under
                // "upselledit-state-setup" for the creator flow, replacing any earlier value.
                Hashtable sessionState = (Hashtable)_session.GetBusinessObject("session-state");
                Dictionary<string, object> subState = new Dictionary<string, object>();
                subState.Add("itembatch-information", itemBatchInfo);
                subState.Add("context-image-index", 0);
                if (service != null)
                {
                    subState.Add("service-type", service);
                }
                // The creator app name is the upsell's state app name followed by the helper's
                // creator suffix.
                string appName = _auh.upsellStateAppName(upsell) + _auh._creatorIdSuffix;
                subState.Add("application-name", appName);
                if (State.Contains("output-immediacy") && State.Contains("media-type"))
                {
                    try
                    {
                        // Hub output adds media type "Hub" to the sub-state; this is checked only
                        // when both keys exist, and any error is logged instead of thrown.
                        if (State["output-immediacy"].Equals("Hub"))
                        {
                            subState.Add("media-type", "Hub");
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("There was an error in FormOrderSummaryUpsellController: " + ex.ToString());
                    }
                }
                sessionState["upselledit-state-setup"] = subState;
            }
        }

        #endregion  AS-IS Upsells

        #region Finalization
        public void FinalizeForOrder(string upsell)
        {
            // An accepted upsell is stored without a marker, so replaying it passes a null app
            // name.
            _auh.upsellAccepted(upsell);
            _chosen.Add(upsell);
            if (myHelper != null)
            {
                // The acceptance marker is added only when a helper exists; HandlePrevious reads
                // it to decide whether to keep the product.
                myHelper.FinalizeForOrder();
                // Mark that the user has accepted the upsell so that we don't create the product again
                State.Add("user-accepted-autopop-upsell", "true");
            }
        }



        /// <summary>
        /// This method creates an AutoPop product for the Promo products. We
        /// have to create a dummy image to create the product with that is fed
        /// to the engine with the user's choice included in the filename
        /// (YYYY_xxx.mpg).
        /// </summary>
        /// <param name="upsell">The upsell to add.</param>
        public void MakePromoProduct(string upsell, int choice)
        {
            // 1. Create the product instance
            string instanceID;
            // Builds a product whose single item uses a placeholder image source. Its file name
            // comes from the promo section's ProductContent keys: choice 0, 1, 2 maps to
            // ProductContent1 to ProductContent3, and any other value to ProductContent1.
            string itemID;
            string theProduct = "ActiveUpsellPrivate\\"+PROMO_UPSELL_TAG;
            string productToMake = _auh.upsellAutoPopProduct(upsell);
            string theAppName = _auh.upsellAppName(upsell);

            // Creates the product instance together with its instance and item IDs; the item ID is
            // reused below for the input item.
            IProductInstance theProductInstance = ActiveUpsellHelper.Instance.CreateAutoPopProduct(this.State,
                                                                                               productToMake,
                                                                                               theAppName,
                                                                                               out instanceID,
                                                                                               out itemID);
            // Add the product to the product to the session
            _mike.AddProduct(theProductInstance);
            string imageFilename = null;
            switch (choice)
            {
                case 0:
                    imageFilename = Cfg.GetString(theProduct,  "ProductContent1");
                    break;
                case 1:
                    imageFilename = Cfg.GetString(theProduct, "ProductContent2");
                    break;
                case 2:
                    imageFilename = Cfg.GetString(theProduct, "ProductContent3");
                    break;
                default:
                    imageFilename = Cfg.GetString(theProduct, "ProductContent1");
                    break;
            }
            // 2. Create the bogus image source
            // create a new source
            ImageSource imageSource = new FileImageSource();
            // Set its location
            imageSource.OriginalFileName = imageFilename;
            // MediaObj must exist before its MediaType is set on the next line; the cast to Source
            // reaches the same object.
            imageSource.MediaObj = new InputMedia();
            // also set up bogus input Media
            ((Source)imageSource).MediaObj.MediaType = "IDS_PICTURE_EXCHANGE_KIOSK_DEVICE";
            // Add the source to the session
            _mike.CreateInputSourceCollection("RawAutoPopImageSource",
                                               false,
                                               false,
                                               null);
            // The single placeholder source goes into the collection named RawAutoPopImageSource
            // under the upsell's app name.
            IImageSource[] imgSource = { imageSource };
            _mike.AddSources(imgSource, "RawAutoPopImageSource", theAppName);

            // 3. Create the input item
            IInputSource[] bogusSupply = _mike.GetSources("RawAutoPopImageSource");
            // The input item links the placeholder source to the product, using the item ID from
            // CreateAutoPopProduct and no parent item.
            IProductItem inputItem = _mike.CreateItem((IProductItem)null, bogusSupply[0],
                                                        productToMake,
                                                        itemID, theAppName, null);
            // Add the product item to the product
            theProductInstance.AddProductItem(inputItem);
        }

        /// <summary>
        /// Returns the promo tag when any selected product's ID equals, ignoring case, one of the
        /// comma-separated IDs in UpsellRequiresProduct, and null when the key is missing or
        /// nothing matches. The entries are compared exactly as split, with no trimming. Example:
        /// setting "A,B" with a cart product "b" returns the tag.
        /// </summary>
        private string CheckPromoProduct(IProductInstance[]productlist)
        {
            bool useIt = false;
            string promoProduct = null;
            string name = "ActiveUpsellPrivate\\" + PROMO_UPSELL_TAG;
            string productsCheck = Cfg.GetString(name, "UpsellRequiresProduct");
            if(productsCheck != null)
            {
                productsCheck = productsCheck.ToLower();
                string[]products = productsCheck.Split(',');
                foreach (IProductInstance productinstance in productlist)
                {
                    foreach(string product in products)
                    {
                        if (productinstance.ProductID.ToLower().Equals(product))
                        {
                            useIt = true;
                            // This break leaves only the inner loop; the outer loop goes on, but
                            // useIt cannot go back to false.
                            break;
                        }
                    }
                }
            if (useIt)
                {
                    promoProduct = PROMO_UPSELL_TAG;
                }
            }
            return promoProduct;
        }
        #endregion Finalization

        /// <summary>
        /// Determine if the song choices are allowed.
        /// </summary>
        public bool ShowSongs
        {
            // With a helper, songs are shown only for the movie DVD helper type; without one, the
            // promo section's MultipleChoice flag decides, defaulting to false.
            get
            {
                bool retValue = false;
                if (myHelper != null)
                {
                    if (myHelper is AutoPopMovieDVDControllerHelper)
                    {
                        retValue = true;
                    }
                }
                else
                {
                    string name = "ActiveUpsellPrivate\\" + PROMO_UPSELL_TAG;
                    retValue = Cfg.GetBool(name, "MultipleChoice", false);
                }
                return retValue;
            }
        }

        public string ProductDescription(string upsellID)
        {
            string upsellPath = "ActiveUpsellPrivate\\" + upsellID;
            // Returns the raw ProductNameDBTag value from the upsell's section, not a resolved
            // description.
            string retValue = Cfg.GetString(upsellPath, "ProductNameDBTag");
            return retValue;
        }

        /// <summary>
        /// Image-source cleanup and the seen marker are set before Navigate leaves the form.
        /// </summary>
        public virtual void PromoButtonPressed(string appToLaunch)
        {
            MaintainImageSource();

            // Store the app that we are about to lauch and set the state to 
            // pretend OrderSummary was displayed so that when we come back and
            // get sent over to ScreenSaver, we appear to be at the beginning
            State["app-to-launch"] = appToLaunch;
            ActAsIfFormOrderSummaryWasShown();
            Navigate("launch-app");
        }

        public virtual void ExitingForm()
        {
            return;
        }


        public void DoActiveUpsell(string upsell)
        {
            // Three routes, checked in order: a configured navigation destination, then the app
            // saved by PrepProductForEdit, then the upsell's own app name.
            string dest = _auh.upsellNavigate(upsell);

            if (dest != null && (dest.Length > 0))
            {
                MaintainImageSource();
                // Add in any new variables we need before making the purchase
                if (dest.Equals("addDVDtoOrder"))
                {
                    // The destination "addDVDtoOrder" copies the AddDVDToOrder menu item's state
                    // values. Any other destination uses the CD action, which becomes the Rimage
                    // index CD action and destination when that device is enabled.
                    SetStateValues("AddDVDToOrder");
                }
                else
                {
                    string actionToUse = "AddCDToOrder";
                    if (EnablerManager.IsDeviceEnabled("APEXRimage"))
                    {
                        actionToUse = "AddRimageIndexCDToOrder";
                        dest = "addRimageCDtoOrder";
                    }
                    SetStateValues(actionToUse);
                }
                // The creator ID is stored so ShouldShowForm skips this form on return while the
                // upsell app runs; EnteringForm removes it.
                string creatorId = dest + _auh._creatorIdSuffix;
                if (State.Contains("upsell-application-name"))
                {
                    State["upsell-application-name"] = creatorId;
                }
                else
                {
                    State.Add("upsell-application-name", creatorId);
                }
                // Good to go with upsell activation;
                ActAsIfFormOrderSummaryWasShown();
                Navigate(dest);
                return;
            }
            else if (_navValue != null)
            {
                // Goes to something like SCAN
                PromoButtonPressed(_navValue);
                return;
            }
            // Determine which button was pressed
            string appName = _auh.upsellAppName(upsell);
            // With no app name, nothing is navigated and the user stays on the form.
            if (appName == null || appName.Length == 0)
            {
                _logger.LogErr(string.Format("Sanity check: category to appName returned a null"));
                return;
            }
            // navigate to the proper object
            PromoButtonPressed(appName);
        }


        public virtual void MoreShoppingPressed()
        {
            MaintainImageSource();

            ActAsIfFormOrderSummaryWasShown();
            // Same cleanup and seen marker as the other exits, then the moreShopping route.
            Navigate("moreShopping");
        }

        public virtual bool PreviousVisible
        {
            get
            {
                // Previous is shown when there is no history or it is not a Stack; otherwise only
                // when the stack has entries.
                if (!State.Contains("history"))
                    return true;

                Stack history = State["history"] as Stack;

                if (history == null)
                    return true;

                return history.Count > 0;
            }
        }

        /// <summary>
        /// This function helps the OrderSummaryUpsell form decide which upsell to show, if 
        /// any.
        /// </summary>
        /// <returns>The upsell name or empty string if no upsell.</returns>
        public String NextActiveUpsell()
        {
            // Records the snapshot, so a second call with the same cart returns null.
            return NextActiveUpsell(true);
        }

        /// <summary>
        /// This function helps the OrderSummaryUpsell form decide which upsell to show, if 
        /// any.
        /// </summary>
        /// <param name="record">Record whether another call will be made to determine
        /// what the next upsell is.</param>
        /// <returns>The upsell name or empty string if no upsell.</returns>
        public String NextActiveUpsell(bool record)
        {
            //The client had an issue where they were getting null for upsell even though _auh did exist.
            if (_auh == null)
            {
                // The singleton is fetched on first use; the shown code assigns _auh nowhere else.
                _auh = ActiveUpsellHelper.Instance;
            }
            // This will add up all products to prevent differing orderings making things unique
            Dictionary<string, int> combinedProducts = new Dictionary<string, int>();

            IProductInstance[] productlist = _mike.GetSelectedProducts();

            // A promo auto-pop that a cart product requires is returned before the snapshot check,
            // so an unchanged cart does not suppress it and the snapshot is not updated.
            if (_auh.PromoAutopopExists())
            {
                // Check if product requires promo autopop first
                string promoProduct = CheckPromoProduct(productlist);
                if (promoProduct != null)
                {
                    return promoProduct;
                }
            }

            // Quantities are summed per product ID so that splitting one product over several
            // instances gives the same key. Example: two instances of "P" with quantities 2 and 3
            // give "<session>:P,5,".
            foreach (IProductInstance instance in productlist)
            {
                if (combinedProducts.ContainsKey(instance.ProductID))
                {
                    combinedProducts[instance.ProductID] = combinedProducts[instance.ProductID] + instance.Quantity;
                }
                else
                {
                    combinedProducts[instance.ProductID] = instance.Quantity;
                }
            }
            // Create the key, by combining all instances quantities and sessionID
            string key = _session.SessionId.ToString() + ":";
            foreach (string strKey in combinedProducts.Keys)
            {
                key += strKey + "," + combinedProducts[strKey] + ",";
            }

            // An unchanged cart since the last recorded call means the upsell was already handled,
            // so null is returned. If a choice was in progress, the most recent one is reported
            // unfinished and popped, one entry per such call.
            if (key.Equals(_productSnapshot))
            {
                if (_choosing)
                {
                    if (_chosen.Count > 0)
                    {
                        string selectionType = _chosen[_chosen.Count - 1];
                        string appName = null;
                        int delimiterLoc = selectionType.IndexOf(DELIMITER);

                        if (-1 != delimiterLoc)
                        {
                            appName = selectionType.Substring(delimiterLoc + 1, selectionType.Length - delimiterLoc - 1);
                            selectionType = selectionType.Substring(0, delimiterLoc);
                        }

                        _auh.upsellNotFinished(selectionType, appName);
                        _chosen.RemoveAt(_chosen.Count - 1);
                    }
                }
                return null;
            }
            else
            {
                // With record false, as from ShouldShowForm, the snapshot is not updated, so a
                // later recording call still sees the cart as new.
                if (record)
                {
                    _productSnapshot = key;
                }
            }
            // The record flag is also passed to GetActiveUpsell; an upsell that the helper says
            // cannot be used with the current State is returned as null.
            string upsell = _auh.GetActiveUpsell(record);
            if (_auh.CheckIfProductCannotBeUsed(this.State, upsell))
            {
                upsell = null;
            }
            return upsell;
        }        
        #region Helper functions

        protected virtual void MaintainImageSource()
        {
            ISession session = null;
            // For each of the two flags, a value of "false" (in any case) drops the current
            // capture device and input source collection from session state; the flag is removed
            // whatever its value, so it applies once.
            if (State.Contains("MaintainImageSource"))
            {
                if ((((string)State["MaintainImageSource"]).ToLower().Equals("false")))
                {
                    session = SessionManager.Instance.GetTaskSession(State.TaskId);
                    Hashtable sessionState = session.GetBusinessObject("session-state") as Hashtable;

                    sessionState.Remove("current-capture-device");
                    sessionState.Remove("current-input-source-collection");
                }

                State.Remove("MaintainImageSource");
            }

            if (State.Contains("AllowLicensedSourceReuse"))
            {
                if ((((string)State["AllowLicensedSourceReuse"]).ToLower().Equals("false")))
                {
                    session = SessionManager.Instance.GetTaskSession(State.TaskId);
                    Hashtable sessionState = session.GetBusinessObject("session-state") as Hashtable;

                    sessionState.Remove("current-capture-device");
                    sessionState.Remove("current-input-source-collection");
                }

                State.Remove("AllowLicensedSourceReuse");
            }
        }

        protected void SetStateValues(string upsellAppName)
        {
            string[] parameters;
            // Reads a comma-separated list of State keys from the StateParameters value of the
            // MenuManager/MenuItems/<app> section, defaulting to an empty string.
            parameters = Cfg.GetString(ConfigUtil.MakePath(CS_MenuManager,
                                                            MenuItemsKey,
                                                            upsellAppName),
                                       StateParametersValue,
                                       "").Split(',');

            foreach (string key in parameters)
            {
                if (State.Contains(key))
                {
                    // An existing value is saved under "pre-upsell-<key>" before the value from
                    // the State subsection replaces it. Example: key "media-type" holding "CD"
                    // saves "CD" as "pre-upsell-media-type".
                    State["pre-upsell-" + key] = State[key];
                }
                State[key] = Cfg.GetString(ConfigUtil.MakePath(CS_MenuManager,
                                                                MenuItemsKey,
                                                                upsellAppName,
                                                                StateKey),
                                            key);
            }
        }


        //This method serves as a tweak to make the navigation framework happy.  Basically,
        //it looks as if the user had seen the Order Summary page for a single frame in time
        //before navigating to their chosen page.  It trics the navigation framwork into thinking
        //it's ok to navigate backwards to the MoreShopping form the next time the user clicks on
        //the Back button in that form.  If we didn't call this method, the navigation framework
        //would trick back to ScreenSaver or Splash, which is a behavior the client doesn't care for
        private void ActAsIfFormOrderSummaryWasShown()
        {
            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            Hashtable sessionState = session.GetBusinessObject("session-state") as Hashtable;
            // Set only if absent, and never cleared here, so it stays for the rest of the session.
            if (!sessionState.ContainsKey("FormOrderSummary.Seen"))
            {
                sessionState["FormOrderSummary.Seen"] = true;
            }
        }

        
        #endregion

        /// <summary>
        /// Skips the form when an upsell application is already chosen or no upsell is pending.
        /// </summary>
        public virtual ViewChange ShouldShowForm()
        {
            // Skips the form when an upsell app is already chosen; otherwise it peeks at the next
            // upsell without recording the snapshot, so the form's own NextActiveUpsell call still
            // sees the cart as new.
            if (State.Contains("upsell-application-name"))
            {
                Redirect("continue");
                return ViewChange.Redirected;
            }
            string upsell = NextActiveUpsell(false);
            if (upsell == null)
            {
                Redirect("continue");
                return ViewChange.Redirected;
            }
            return ViewChange.None;
        }
    }
}
