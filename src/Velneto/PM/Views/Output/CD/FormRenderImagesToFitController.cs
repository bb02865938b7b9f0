using System;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Collections;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.MIKEObjects;
using static Velneto.PM.CommonForms.FormDialog;
using Velneto.PM.Common.Session;

namespace Velneto.PM.Views.Output.CD
{
    /// <summary>
    /// Controller class for the kiosk form FormCompressImagesFitPrompt
    /// </summary>
    internal class FormRenderImagesToFitController : KioskFormController, IController
    {
        private LoggingHelper _logger;
        private IProductInstance _cdProduct;
        private IProductInstance _newCDProduct;
        private int _numberRenderCDs;

        private const string auxProductID = "PictureCDUpsell";
        private const string usermodeString = "UM_ALLOW_RENDER_IMAGES_CDS";

        // the session-state Hashtable reference
        private Hashtable ss;

        // The MIKE instance needed to retrieve all the product instances in the Cart
        private MIKE mike;

        /// <summary>
        /// Constructor for the FormRenderImagesToFitController class
        /// </summary>
        /// <param name="navigator"></param>
        public FormRenderImagesToFitController(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper("FormRenderImagesToFitController");
        }

        /// <summary>
        /// Override the default message arguments - necessary since
        /// this is a User prompt controller.
        /// </summary>  
        /// <returns></returns>
        public string[] GetMessageArgs()
        {
            return new string[] { ((ICDProductInstance)_cdProduct).NumberOfCDsToBeCreated.ToString(), _numberRenderCDs.ToString() };
        }

        // We are going to return mVC as a member variable so that we can switch subsequent
        // to this step in think and navigate. SetFormSettings is called after ongoing 
        // navigations, so we cannot count on this method to set our ViewChange. Keeping
        // it in a member variable allows us to check it in a place where we are controlling
        // navigation with the intelligence.
        private ViewChange mVC = ViewChange.RejectShow;

        /// <summary>
        /// InitializeKioskFormView will determine if the prompt should be displayed.
        /// 
        /// </summary>
        /// <returns></returns>
        public ViewChange InitializeKioskFormView()
        {
           if (UserModeSettings.IsEnabled(usermodeString))
           {
                //Which CD do we need?
                // 1. "Do we have retail or picture cd in the cart?" - need MKE
                if (mike == null)
                {
                    ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                    ss = (Hashtable)session.GetBusinessObject("session-state");
                    mike = session.GetBusinessObject("mike") as MIKE;
                }

                // Get a list of productInstances in the MIKE cart that are this product type
                IProductInstance[] products = mike.GetProducts("", (string)State["application-name"]);

                // Which product id was specified in the userguide.xml as the default product? That
                // is the one we are upsell (since there are some CD products that are not upsellable, Cat 20)
                String productID = ((object)(State["default-product"])).ToString();

                _cdProduct = _newCDProduct = null;

                for (int i = 0; i < products.Length; ++i)
                {
                    if (products[i].AllowProductInShoppingCart == true && products[i] is ICDProductInstance && products[i].ProductID.Equals(productID))
                    {
                        _cdProduct = products[i];
                        break;
                    }
                }
                
                // this is probably only necessary for bundles
                if (_cdProduct == null && State.Contains("upsell-application-name"))
                {
                    String appName = State["upsell-application-name"] as string;
                    if (!string.IsNullOrEmpty(appName))
                    {
                       
                        IProductInstance[] upsellProducts = mike.GetProducts("", appName);
                        for (int j = 0; j < upsellProducts.Length; ++j)
                        {
                            if (upsellProducts[j].AllowProductInShoppingCart == true && 
                                upsellProducts[j] is ICDProductInstance &&
                                upsellProducts[j].Quantity > 0)
                            {
                                _cdProduct = upsellProducts[j];
                                break;
                            }
                        }
                    }
                }


                if (_cdProduct == null)
                {
                    /* There is no CD in the cart, we will skip this prompt */
                    mVC = ViewChange.RejectShow;
                    return mVC;
                }

                if (((ICDProductInstance)_cdProduct).NumberOfCDsToBeCreated == 1)
                {
                    /*
                       One cd from a CD kit, we will skip the prompt 
                       Applies to the unlikely case when more than one CD kits have been added the the cart.
                       where the combined number of the CDs to be generated is two.
                    */             
                    mVC = ViewChange.RejectShow;
                    return mVC;
                }

                _numberRenderCDs = CreateNewCDProduct();
                if (_numberRenderCDs > 0 && _numberRenderCDs < ((ICDProductInstance)_cdProduct).NumberOfCDsToBeCreated)
                {
                    /* The cd could not contain all the images even if all images are rendered, we will show the prompt */
                    mVC = ViewChange.BACK;
                }
                else
                {
                    /* All images can be fit into one cd thus we do not show this prompt. */
                    mVC = ViewChange.RejectShow;
                }
            }
            else
            {
                /* Feature is turned off */
                mVC = ViewChange.RejectShow;
            }
            return mVC;
        }

        /// <summary>
        /// This function creates a new Product instance of type cd or pc with all the same attributes to the one
        /// in the shopping cart except that it will contain hires or spbw original images with burncount as 0 and quantity as 1.
        /// </summary>
        /// <returns></returns>
        private int CreateNewCDProduct()
        {
            if (mike == null)
            {
                ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                ss = (Hashtable)session.GetBusinessObject("session-state");
                mike = session.GetBusinessObject("mike") as MIKE;
            }

            if (_cdProduct != null)
            {
                _newCDProduct = mike.CreateProduct(_cdProduct.ProductID, _cdProduct.ProductDestination, _cdProduct.ProductMediaType, _cdProduct.WorkflowName);
                _newCDProduct.ClientData["RenderAllImages"] = true; // Flag to indicate to CD workflow that all the images need to compressed.
                ICDIndexPrintsSupport _newCDIndexPrintsSupport = _newCDProduct as ICDIndexPrintsSupport;
                if (_newCDIndexPrintsSupport != null)
                {
                    _newCDIndexPrintsSupport.IndexPrintsForCDProductEnabled =
                        (_cdProduct as ICDIndexPrintsSupport).IndexPrintsForCDProductEnabled;
                }
                foreach (IProductItem pi in _cdProduct.GetProductItems())
                {
                    /* To speedup rendering, we create a new DSCPhoto item since we know that original
                     * image rendering is enough. This speeds up rendering considerably 
                     */
                    RetailPlatform.Input.ISource5 isrc = (RetailPlatform.Input.ISource5)pi.InputSource.Source;
                    if (isrc is RetailPlatform.Imaging.ImageObjects.ImageSource && pi.ItemDataSupplier == null)
                    {
                        IProductItem newItem = pi.CreateNewItem(auxProductID, _cdProduct.ProductDestination,
                                                    _cdProduct.WorkflowName, null);
                        _newCDProduct.AddProductItem(newItem);
                    }
                    else
                    {
                        _newCDProduct.AddProductItem(pi);
                    }
                }
                _newCDProduct.Quantity = 0; // This will be decided in Think and Navigate.
                return ((ICDProductInstance)_newCDProduct).NumberOfCDsToBeCreated;
            }
            return 0;
        }

        /// <summary>
        /// Handle the user response - will be called only if this is a User prompt 
        /// screen.
        /// </summary>
        /// <param name="buttonpressed"></param>
        public void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
        {
            if (mVC == ViewChange.BACK)
            {
                if (buttonpressed == 0)
                {
                    /* The customer wants us to render all images, we swap the original cd and the new cd that has all images hires or SPB&W */
                    _logger.LogInfo("Customer wants us the render all images on a CD");

                    if (mike == null)
                    {
                        ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                        ss = (Hashtable)session.GetBusinessObject("session-state");
                        mike = session.GetBusinessObject("mike") as MIKE;
                    }

                    _newCDProduct.Quantity = 1;     // One CD with hires images!!
                    _cdProduct.Quantity = 0;        // Reducing the original image product from the cart
                    mike.AddProduct(_newCDProduct); // The new product overrides the old product in the cart.
                }
                else if (buttonpressed == 1)
                {
                    _cdProduct.Quantity = 1; // The maximum images are rendered in the CD!
                }
                else
                {
                    _cdProduct.Quantity = 0;
                }

                this.Navigate("continue");
            }
            else
                this.Navigate("CompressionNotAvailable");
        }
    }
}
