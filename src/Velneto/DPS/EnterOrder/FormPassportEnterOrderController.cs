/*
 * Drives a form for entering a passport photo order: it remembers one selected country and
 * product, turns a copy count into per-product quantities, collects an order number and customer
 * details, and on save builds a shopping cart and an Order business object and hands the order to
 * a flow controller. EnteringForm must run first, because it loads the copy limit and the default
 * country and product and resets the fields. Quantities live in the shared ProductSetupHelper
 * singleton: the QtyVal setter writes them, and CreateShoppingCart later reads them back through
 * OrderedProducts. Save moves on only when the order has started on flow; failures are logged and
 * the form stays where it is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.DPS.ManageOrders;
using Velneto.DPS.AppObjects;
using Velneto.DPS.CommonForms;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.MultiheadHelper;

using Velneto.RetailPlatform.ShoppingCart;
namespace Velneto.DPS.EnterOrder
{
    public class FormPassportEnterOrderController : FormDPSBaseController, FormPassportEnterOrder.IController
    {
        /// <summary>
        /// Every catch block in this controller reports through this logger and does not rethrow.
        /// </summary>
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

        public FormPassportEnterOrderController(Navigator navigator)
            : base(navigator)
        {
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormPassportEnterOrderController");
        }

        /// <summary>
        /// Keys used with ShoppingCart.SetAttribute and with the order row.
        /// </summary>
        private const string orderAttribOrderNumber = "ordernumber";
        private const string orderAttribFlags = "flags";
        private const string orderAttribRedEye = "autoredeye";
        private const string orderAttribPriority = "prioritylevel";
        private const string orderAttribKptProcessing = "ImageProcessing";
        private const string orderAttribInputSource = "InputSource";
        private const string orderAttribOriginator = "originatingclient";
        private const string orderAttribCustomerId = "customerid";
        private const string orderAttribExtOrderNum = "ExternalOrderNumber";

        /// <summary>
        /// Keys for the customer attributes that CreateShoppingCart copies from the form fields.
        /// </summary>
        private const string custAttribFirstname = "firstName";
        private const string custAttribLastname = "lastName";
        private const string custAttribEmail = "email";
        private const string custAttribPhone = "phone1";

        #region IController Members

        /// <summary>
        /// _maxCopies is returned by QtyMax; _Country and _CountryProduct hold the single selected
        /// passport country and product; _Qty backs QtyVal.
        /// </summary>
        private int _maxCopies;
        private string _Country;
        private string _CountryProduct;
        private int _Qty;

        /// <summary>
        /// Gives qty to the named product and zero to every other available product in the
        /// category, so only that product keeps a quantity. For example, with products A, B and C,
        /// product B and qty 2, the result is A=0, B=2 and C=0. If the product matches none of
        /// them, including when it is null, all are zeroed. Exceptions are logged and swallowed, so
        /// an update that stops partway is left as it is.
        /// </summary>
        private void SetProductQty(string cat, string product, int qty)
        {
            try
            {
                List<string> list = ProductSetupHelper.Instance.GetProductsAvailableByCategory(cat);
                foreach (string prod in list)
                {
                    int productQty = prod.Equals(product) ? qty : 0;

                    ProductSetupHelper.Instance.SetProductQuantity2(prod, productQty);
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception occurred while setting the quantity for a passport product. {0}", e.ToString());
            }
        }

        /// <summary>
        /// Returns the quantity of the first product in the category whose quantity is positive.
        /// For example, quantities 0, 3 and 5 give 3. It returns 1 when the list is empty or every
        /// quantity is zero.
        /// </summary>
        private int InitProductQty(string cat)
        {
            int qty = 1;

            List<string> list = ProductSetupHelper.Instance.GetProductsAvailableByCategory(cat);
            foreach (string prod in list)
            {
                int productQty = ProductSetupHelper.Instance.GetProductQuantity(prod);
                if (productQty > 0)
                {
                    qty = productQty;
                    break;
                }
            }
            return qty;
        }

        /// <summary>
        /// True only when both the product and the country equal the remembered selection. A null
        /// product or country throws, because Equals is called on them.
        /// </summary>
        public bool GetIsPassportChecked(string country, string product)
        {
            bool retVal = false;

            if (product.Equals(_CountryProduct) && country.Equals(_Country))
            {
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Records the selection only; the product quantities are not redistributed until QtyVal is
        /// set again.
        /// </summary>
        public void SetIsPassportChecked(string country, string product)
        {
            _CountryProduct = product;
            _Country = country;
        }

        /// <summary>
        /// Order matters here: _CountryProduct must be loaded before QtyVal = 1, because the QtyVal
        /// setter uses it to choose which passport product gets the quantity. An exception is
        /// logged, and the fields after the failing step are not reset.
        /// </summary>
        public virtual void EnteringForm()
        {
            try
            {
                _maxCopies = ProductSetupHelper.Instance.GetCategoryMaxCopies(ProductSetupHelper.CAT_IDPhoto, new EnterOrderConfigHelper().MaxCopies);
                _Country = IDPhotoHelper.Instance.OeCountry;
                _CountryProduct = IDPhotoHelper.Instance.OeCountryProductId;
                // Through the setter, the selected passport product gets 1 copy and every other
                // passport product gets 0.
                QtyVal = 1;
                HaveChanges = false;

                // initialize the UI
                OrderNumber = "";
                FirstName = "";
                LastName = "";
                Email = "";
                PhoneNumber = "";
            }
            catch (Exception ex)
            {
                _logger.LogErr("Init(): Error: " + ex.ToString());
            }
        }

        /// <summary>
        /// Navigates with "continue" only if the cart was built and the order started on flow;
        /// otherwise nothing navigates and the error is already logged.
        /// </summary>
        public void SaveBtnClicked()
        {
            if (CreateShoppingCart())
            {
                Navigate("continue");
            }
        }

        public void CancelBtnClicked()
        {
            // Leaves through the base controller's previous handling without building a cart or an
            // order.
            HandlePrevious();
        }

        public bool HaveChanges
        {
            get;
            set;
        }

        public List<string> PassportCountries
        {
            get
            {
                return IDPhotoHelper.Instance.GetEnabledCountries(true);
            }
        }
        public string GetPassportCountryTextKey(string country)
        {
            return IDPhotoHelper.Instance.GetCountryText(country);
        }

        public List<string> GetPassportCountryProducts(string country)
        {
            return IDPhotoHelper.Instance.GetProducts(country);
        }

        public int QtyMax
        {
            get
            {
                return _maxCopies;
            }
        }

        /// <summary>
        /// A minimum of zero lets QtyVal zero every passport product, which makes
        /// EnableMainActionButton false unless another category has an ordered product.
        /// </summary>
        public int QtyMin
        {
            get
            {
                return 0;
            }
        }

        public int QtyVal
        {
            get
            {
                return _Qty;
            }
            set
            {
                // The value is stored before it is pushed into the product quantities, so the
                // getter still returns it even if the push failed and was only logged.
                _Qty = value;
                SetProductQty(ProductSetupHelper.CAT_Passport, _CountryProduct, _Qty);
            }
        }

        public string OrderNumber
        {
            get;
            set;
        }

        public string FirstName
        {
            get;
            set;
        }

        public string LastName
        {
            get;
            set;
        }

        public string PhoneNumber
        {
            get;
            set;
        }

        public string Email
        {
            get;
            set;
        }

        /// <summary>
        /// Requires a non-empty order number and AnyProductOrdered returning true. For example, an
        /// order number of "" gives false whatever the quantities are.
        /// </summary>
        public bool EnableMainActionButton
        {
            get
            {
                if ((OrderNumber != null) && (OrderNumber.Length > 0))
                {
                    if (ProductSetupHelper.Instance.AnyProductOrdered())
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Builds the cart and a new Order business object, stores both in State, copies the form
        /// values and each ordered product into the cart, sets priority and previewrequired on the
        /// order row, then starts the order on flow. Returns true only if StartOrderOnFlow
        /// succeeds. Any exception is logged and yields false, and the code does not remove the
        /// State entries written before the failure.
        /// </summary>
        private bool CreateShoppingCart()
        {
            try
            {

                ShoppingCart shoppingCart = new ShoppingCart();
                EnterOrderConfigHelper configHelper = new EnterOrderConfigHelper();

                IBOFactory factory = new BOFactory(MultiheadHelper.GetDatabaseName(MultiheadHelper.DPSSlot));
                object retObj;
                IBusinessObj newOrder = factory.CreateBO("Order", out retObj);

                // save the cart as State[scOrderEntryShoppingCart_#]
                string keyStr = "scOrderEntryShoppingCart_" + ((int)newOrder.Id).ToString();
                // The key carries the order id; for example, id 42 gives
                // "scOrderEntryShoppingCart_42", so carts for different orders get different keys,
                // while "objBoOrder" holds only the latest order.
                State[keyStr] = shoppingCart;
                State["objBoOrder"] = newOrder;

                // set up the shopping cart
                shoppingCart.SetAttribute(orderAttribOrderNumber, OrderNumber);
                shoppingCart.SetAttribute(orderAttribOriginator, configHelper.GetOriginatingClientID(EnterOrderConfigHelper.CLIENTID_PASSPORT));

                // flags ends up as 4 when back printing is enabled and 8 otherwise; no other
                // values are added here.
                int flags = 0;

                if (BackPrintSetupHelper.BackPrintEnabled)
                {
                    flags = flags + 4;
                }
                else
                {
                    flags = flags + 8;
                }

                shoppingCart.SetAttribute(orderAttribFlags, flags);
                shoppingCart.SetAttribute(orderAttribInputSource, InputSource.IN_STORE);
                shoppingCart.SetAttribute(orderAttribPriority, DPSPriority.NORMAL);

                shoppingCart.SetCustomerAttribute(custAttribFirstname, FirstName);
                shoppingCart.SetCustomerAttribute(custAttribLastname, LastName);
                shoppingCart.SetCustomerAttribute(custAttribPhone, PhoneNumber);
                shoppingCart.SetCustomerAttribute(custAttribEmail, Email);

                // set the order's input source
                State["InputSource"] = InputSource.IN_STORE.ToString();

                // Setup the ordered products
                List<string> orderedProds = ProductSetupHelper.Instance.OrderedProducts;
                // Each product's copy count comes from the quantities set through QtyVal. Each
                // product also gets fixed creator and glossy media attributes, plus the helper's
                // setup, before it is added to the cart.
                foreach (string prodId in orderedProds)
                {
                    // Create the product object as well as determining the qty.
                    ProductInfo product = new ProductInfo(prodId);
                    product.NumberOfCopies = ProductSetupHelper.Instance.GetProductQuantity(prodId);

                    // Set the Creator ID so the PCC end user knows where this came from.
                    product.SetAttribute("creatorid", EnterOrderConfigHelper.DPS_ORDERENTRY);
                    product.SetAttribute("mediasurface", MediaSurface.GLOSSY);

                    ProductSetupHelper.Instance.SetupProduct(product);

                    // The customer country is set to the same IDPhotoHelper value on every pass,
                    // so it is set at all only when at least one product is ordered.
                    string countryFull = IDPhotoHelper.Instance.OeCountry;

                    shoppingCart.SetCustomerAttribute("country", countryFull);

                    // add the product to the basket
                    shoppingCart.AddProduct(product);
                }
                // The order is cast to IRow so its priority and previewrequired can be set
                // directly; if the cast fails, the outer catch logs it and false is returned.
                IRow addValueRow = (IRow)newOrder;
                addValueRow[orderAttribPriority] = DPSPriority.NORMAL;
                addValueRow["previewrequired"] = false;

                _logger.LogInfo("CreateShoppingCart created cart. Order number: {0} Order ID: {1}", OrderNumber, ((int)newOrder.Id).ToString());

                try
                {
                    // The inner try keeps a flow failure from being logged as a cart-building
                    // error; both failure paths fall through to return false.
                    if (StartOrderOnFlow((int)newOrder.Id))
                    {
                        return true;
                    }
                    else
                    {
                        _logger.LogErr("CreateShoppingCart failed to start order, order ID {0}.", ((int)newOrder.Id).ToString());
                    }
                }
                catch
                {
                    _logger.LogErr("CreateShoppingCart caught an error starting order, order ID {0}.", ((int)newOrder.Id).ToString());
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("An error occurred while creating a shopping for the new order, order number {0}. {1}", OrderNumber, ex.ToString());
            }
            return false;
        }

        private const string _CFG_RECIPE_KEY = "EnterOrder\\Recipes";
        private const string _CFG_RECIPE_NO_PREVIEW = "WithoutPreview";

        // submits an order to the flow controller.
        private bool StartOrderOnFlow(int orderId)
        {
            try
            {
                // The recipe path is read from the EnterOrder\Recipes WithoutPreview setting, with
                // "{config}\recipe.xml" as the third argument, and PathAccessor.Qualify then turns
                // it into a qualified path.
                string recipeFile = Velneto.RetailPlatform.Config.Cfg.GetString(_CFG_RECIPE_KEY, _CFG_RECIPE_NO_PREVIEW, "{config}\\recipe.xml");

                recipeFile = Velneto.RetailPlatform.Config.PathAccessor.Qualify(recipeFile);

                CyteRa.ICalbelorFlowController flowController = null;
                try
                {
                    // A failed service lookup returns false at once; a null result is handled
                    // below with its own logged error.
                    flowController = (CyteRa.ICalbelorFlowController)Velneto.RetailPlatform.PermanentServices.PermanentServices.GetService("Flow Controller");
                }
                catch (Exception ex)
                {
                    _logger.LogErr("GetFlowController exception occurred while initializing the flow controller component. {0}", ex.ToString());
                    return false;
                }

                if (flowController != null)
                {
                    // submit the order to flow
                    try
                    {

                        // The second argument is passed as false. Success is counted as soon as
                        // this call returns without throwing.
                        flowController.StartOrderWithRecipe(orderId, false, recipeFile);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("StartOrderOnFlow an exception occurred when calling StartOrderWithRecipe on flow.\nOrder ID: {0}\nMessage: {1}",
                            orderId.ToString(), ex.ToString());
                        return false;
                    }

                    _logger.LogInfo("Stared order on flow for order with ID {0}", orderId.ToString());
                    return true;
                }
                else
                {
                    _logger.LogErr("StartOrderOnFlow unable to get flow to start the order. orderId: {0}", orderId.ToString());
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("An exception occurred while trying to submit an order to Flow Controller. order ID = {0}. {1}",
                            orderId.ToString(), ex.ToString());
            }

            return false;
        }
    }
}
