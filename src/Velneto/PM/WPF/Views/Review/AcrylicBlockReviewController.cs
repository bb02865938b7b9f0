/*
 * Drives the review step for an acrylic block style product, reading its product from the task
 * state and pricing it by quantity. GetProductFromState takes the product chosen earlier, either
 * "selected-product" or "last-product-instance", as _productInstance. Unless Previous is blocked,
 * it copies that product's first item into a new MIKE ProductInstance registered with the
 * session's MIKE object. The state keys "create-new-product", "cannot-previous", "makeAnother" and
 * "makeAnotherProductCreated" carry decisions between forms. EnteringForm reads them to show or
 * hide Previous, while HandlePrevious and MakeAnother set or clear them. HandlePrevious undoes the
 * MIKE registration, and Checkout only shows a kiosk message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velneto.PM.WPF.CommonXL;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.EnablerManagement;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Gui.WPF.MultiPanelCropEditor;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using System.Windows;
using Velneto.RetailPlatform.Logging;
using System.Windows.Controls;
using Velneto.RetailPlatform.MultiPanel;
using System.Windows.Threading;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.BusinessObjects;
using ProductInstance = Velneto.PM.MIKEObjects.ProductInstance;

namespace Velneto.PM.WPF.Views.Review
{
    /// <summary>
    /// Generates UI Controller for the Acrylic Block Review form
    /// </summary>
    public class AcrylicBlockReviewController : FormReviewMultiPanelProductXLController
    {
        /// <summary>
        /// Cached MIKE object, filled on first access through the Mike property from the task
        /// session.
        /// </summary>
        private MIKE _mike;
        /// <summary>
        /// Quantity given to the next ProductInstance that CreateProductInstance builds.
        /// HandlePrevious saves the current quantity here so a recreated instance keeps it, and
        /// MakeAnother puts it back to 1.
        /// </summary>
        private int _quantity =1 ;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigator"></param>
        public AcrylicBlockReviewController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
            : base(navigator)
        {
            // The logger is used by the catch in GetProductFromState.
            _logger = new LoggingHelper("AcrylicBlockReviewController");
        }

        /// <summary>
        /// Previous is hidden when the flow came through make-another or Previous was blocked,
        /// unless "makeAnotherProductCreated" is present. In that case it falls through and
        /// Previous is shown.
        /// </summary>
        public override void EnteringForm()
        {
            base.EnteringForm();

            if (State.Contains("makeAnother") || State.Contains("cannot-previous")) {

                if (!State.Contains("makeAnotherProductCreated")) {

                    PreviousVisible = false;
                    // "makeAnother" is removed only on this hidden path.
                    State.Remove("makeAnother");
                    // Returning here keeps the last line from setting PreviousVisible back to
                    // true.
                    return;
                }
            }

            PreviousVisible = true;
        }

        /// <summary>
        /// The MIKE object
        /// </summary>
        private MIKE Mike
        {
            get
            {
                if (_mike == null)
                {
                    // The session is found by the task id of the current state, so each task has
                    // its own MIKE object.
                    ISession m_Session = SessionManager.Instance.GetTaskSession(State.TaskId);
                    // If the stored object is not a MIKE, the cast gives null, nothing is cached,
                    // and the lookup runs again on the next access.
                    _mike = m_Session.GetBusinessObject("mike") as MIKE;
                }

                return _mike;
            }
        }

        /// <summary>
        /// Create a mixed format list of print panels from the given product
        /// </summary>
        /// <param name="panelList"></param>
        /// <returns></returns>
        protected override PrintPanelLayoutDescription CreatePanelLayout(List<IPanel> panelList) {

            // Each panel is laid out at its full print size, and its source rectangle covers the
            // whole panel from the origin. For example, a 400 by 600 panel gives size 400x600 and
            // source rect (0,0,400,600).
            return CreateMixedLayout(panels => {

                for (int i = 0; i < panelList.Count; ++i) {

                    Size panelSize = new Size(panelList[i].PrintWidth, panelList[i].PrintHeight);
                    Rect sourceRect = new Rect(0, 0, panelList[i].PrintWidth, panelList[i].PrintHeight);

                    panels.Add(new PrintPanel(panelSize, sourceRect, null));
                }
            });
        }

        /// <summary>
        /// Handle check out
        /// </summary>
        public override void Checkout() {

            // Checkout does not go to a cart. It only shows the kiosk notice from NotifyUser.
            NotifyUser();
        }

        #region Buttons

        /// <summary>
        /// Handle previous navigation
        /// </summary>
        public override void HandlePrevious()
        {

            // remove the product item contained in this product instance and reset quantities

            foreach (IProductItem productItem in ProductInstance.GetProductItems()) {

                // The product items are detached before the instance is dropped from MIKE.
                ProductInstance.RemoveProductItem(productItem);
            }

            // The current quantity is saved before it is zeroed, so a later CreateProductInstance
            // restores it.
            _quantity = Quantity;
            ProductInstance.Quantity = 0;

            // remove product instance from mike

            Mike.RemoveProduct(ProductInstance);
            // Clearing the instance lets GetProductFromState create a fresh one when this form is
            // entered again.
            ProductInstance = null;

            // Base navigation runs only after the MIKE cleanup is done.
            base.HandlePrevious();
        }

        /// <summary>
        /// handle make another
        /// </summary>
        protected override void MakeAnother()
        {
            // remove any state flags
            if (State.Contains("selected-product"))
            {
                State.Remove("selected-product");
            }
            if (State.Contains("makeAnotherProductCreated"))
            {
                State.Remove("makeAnotherProductCreated");
            }
            if (State.Contains("cannot-previous"))
            {
                State.Remove("cannot-previous");
            }
            if (State.Contains("current-product-instance"))
            {
                // The current instance is kept as "last-product-instance". If no new product is
                // selected, GetProductFromState reuses it and blocks Previous.
                State["last-product-instance"] = State["current-product-instance"];
                State.Remove("current-product-instance");
            }
            // reset quantity
            _quantity = 1;
            // This clears the selected product held by the base class. The private ProductInstance
            // stays set.
            _productInstance = null;

            if (State != null && !State.Contains("create-new-product"))
            {
                State.Add("create-new-product", true);
            }
            // set a flag for make another
            State["makeAnother"] = true;

            // Navigates along the "makeAnother" transition.
            Navigate("makeAnother");
        }

        /// <summary>
        /// Notifies the user that the product should be taken to a kiosk for printing
        /// </summary>
        public override void NotifyUser()
        {

            KioskMessageImageBoxModel kioskMessageImageBoxModel = new KioskMessageImageBoxModel();

            kioskMessageImageBoxModel.MessageText = MediaSupport.Instance.GetTextString("ReviewDoItYourselfProducts.NotifyUser");
            // This is a text key, not display text.
            kioskMessageImageBoxModel.ButtonText = "KioskMessageImageBox.OkButton";
            // The OK button runs the base ContinueCommand.
            kioskMessageImageBoxModel.ContinueCommand = ContinueCommand;
            kioskMessageImageBoxModel.MessageBoxGraphicKey = "DIYProducts.Merchandiser";
            DisplayMessageImageBox(kioskMessageImageBoxModel);
        }
        #endregion Buttons

        #region Product

        /// <summary>
        /// Checkout Command
        /// </summary>
        public override DelegateCommand CheckoutCommand { get; set; }

        /// <summary>
        /// The current product instance
        /// </summary>
        private ProductInstance ProductInstance { get; set; }


        /// <summary>
        /// Get product from state
        /// </summary>
        protected override void GetProductFromState()
        {
            // Any failure in this method is only logged. Fields set before the failure keep their
            // values.
            try {
                // get the selected product instance and renderable
                // - product was selected
                if (State != null && State.Contains("selected-product"))
                {
                    // Selected-product branch: it renders the edits of the multi-panel input, not
                    // a full product render.
                    _collagePanel = false;
                    _productInstance = State["selected-product"] as IMultiPanelProductInstance;
                    // Retrieve product edits for this instance
                    ProductEdits editedFace = ((IMultiPanelProductInstance)_productInstance).MultiPanel.Input;
                    // Render product edits
                    _renderable = editedFace;
                }
                // - return to the Review form from some other form which shouldn't recreate the product
                else if (State != null && State.Contains("last-product-instance"))
                {
                    // Retrieve face product instance
                    _productInstance = State["last-product-instance"] as IProductInstance;
                    // Render face
                    _renderable = _productInstance.RenderProduct();
                    // setup the state objects
                    State["current-product-instance"] = _productInstance;
                    // Republishing the instance as current and selected makes later entries take
                    // the first branch.
                    State["selected-product"] = _productInstance;
                    // This branch runs only once per "last-product-instance" value, because the
                    // key is consumed.
                    State.Remove("last-product-instance");
                    // set a flag to disable the previous button
                    State["cannot-previous"] = true;

                }

                // if a new product needs to be created, set product instance to null
                bool createNew = false;
                if (State != null && State.Contains("create-new-product"))
                {
                    // A requested new product drops the existing ProductInstance. The flag is then
                    // removed, so it applies to one entry only.
                    ProductInstance = null;
                    createNew = true;
                    State.Remove("create-new-product");
                }


                // Deal with Product Instances
                if (ProductInstance == null && (createNew || !State.Contains("cannot-previous" )))
                {
                    // A product is created when none exists and either a new one was asked for or
                    // Previous is not blocked. The reuse path with "cannot-previous" and no
                    // request skips creation.
                    CreateProductInstance();
                }

                // get from product instance
                Quantity = ProductInstance.Quantity;
                // Determine current product
                if (State != null && State.Contains("default-product"))
                {
                    // Setting Quantity from the instance also refreshes pricing and raises change
                    // notifications.
                    string defaultProduct = State["default-product"].ToString();
                    if (defaultProduct.Contains("AcrylicBlock"))
                    {
                        // These checks are separate ifs, so a later match overwrites an earlier
                        // one. A name with no match leaves CurrentProduct unchanged.
                        CurrentProduct = "MenuItem.[acrylic-block]";
                    }
                    if (defaultProduct.Contains("DesignerBlock2"))
                    {
                        // DesignerBlock2 and DesignerBlock3 are tested before plain DesignerBlock.
                        // Otherwise "DesignerBlock3" would match the generic entry.
                        CurrentProduct = "MenuItem.[designer-block2]";
                    } else if (defaultProduct.Contains("DesignerBlock3"))
                    {
                        CurrentProduct = "MenuItem.[designer-block3]";
                    } else if (defaultProduct.Contains("DesignerBlock"))
                    {
                        CurrentProduct = "MenuItem.[designer-block]";
                    }
                    if (defaultProduct.Contains("DesignerFrame"))
                    {
                        CurrentProduct = "MenuItem.[designer-frame]";
                    }

                    if (defaultProduct.Contains("GlassFrame"))
                    {
                        CurrentProduct = "MenuItem.[glass-frame]";
                    }
                }

                // setting layout index for super designer frame
                // passed back from an edit in left indent form                
                if (State != null && State.Contains("layout-index"))
                {
                    // The stored value is unboxed as int. When the key is absent, -1 is used
                    // instead.
                    LayoutIndex = (int)State["layout-index"];
                } else
                {
                    LayoutIndex = -1;
                }
            } catch (Exception e) {
                // Only the message is logged, not the stack trace.
                _logger.LogErr("Error in GetProductFromState: " + e.Message);
            }
        }

        /// <summary>
        /// Create the Product instance and add it to MIKE
        /// </summary>
        private void CreateProductInstance()
        {
            // Items come from the product chosen in GetProductFromState. Only the first one is
            // used below, so an empty array makes the indexing at the AddProductItem call throw.
            IProductItem[] productItems = _productInstance.GetProductItems();

            string mediaType = State["media-type"].ToString();

            string destination = (string)State["Destination"];
            string applicationName = State["application-name"].ToString();

            string defaultProduct = State["default-product"].ToString();
            string[] destinations = null;
            // Fallback destination, used when the lookup returns no destinations.
            string productDestination = "68XXLP";
            bool ShowThermal = false;
            if (destination == null) {
                destination = "";
            }
            // Thermal destinations are asked for only on an exact "BehindTheCounterThermal" match.
            if (destination.Equals("BehindTheCounterThermal")) {
                ShowThermal = true;
            }
            ProductSupportMgr.Mgr.GetProductDestinationsAvailable(defaultProduct, mediaType, ShowThermal,
                out destinations);
            if (destinations != null && destinations.Length != 0) {
                // The first available destination wins.
                productDestination = (string)destinations[0];
            }

            ProductInstance productInstance =
                Mike.CreateProduct(defaultProduct, productDestination, mediaType, applicationName) as ProductInstance;

            productInstance.AddProductItem(productItems[0]);
            // The quantity is _quantity: 1 for a new product, or the value saved by
            // HandlePrevious.
            productInstance.Quantity = _quantity;
            ProductInstance = productInstance;

            // The instance is added to MIKE only after its item and quantity are set.
            Mike.AddProduct(productInstance);
        }

        public override Visibility DIYProductTextVisible
        {
            get
            {
                return Visibility.Visible;
            }
        }

        public override Visibility MakeAnotherVisible {

            get {

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Number of copies of the product to produce
        /// </summary>
        public override int Quantity {

            get {
                // Without an instance the quantity reads as 0. Then CanIncreaseQuantity depends
                // only on MaximumQuantity.
                if (ProductInstance == null) {
                    return 0;
                }

                return  ProductInstance.Quantity;
            }
            set {
                // Sets are ignored without an instance. Otherwise pricing is refreshed and both
                // Can flags are re-raised, since they are derived from Quantity.
                if (ProductInstance != null) {
                    ProductInstance.Quantity = value;
                    PricingHelper.Refresh();
                    NotifyPropertyChanged("Quantity");
                    NotifyPropertyChanged("CanDecreaseQuantity");
                    NotifyPropertyChanged("CanIncreaseQuantity");
                }
            }
        }

        public override bool CanDecreaseQuantity {
            get {
                // The comparison is strict. For example, with a minimum of 1 and a quantity of 1,
                // decreasing is off.
                return Quantity > MinimumQuantity;
            }
        }

        public override bool CanIncreaseQuantity {
            get {
                // The comparison is strict, so the quantity can reach MaximumQuantity but not pass
                // it.
                return Quantity < MaximumQuantity;
            }
        }
        #endregion Product
    }
}
