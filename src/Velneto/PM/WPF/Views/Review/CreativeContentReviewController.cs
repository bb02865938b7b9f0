using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.WPF.Views.Review
{
    /// <summary>
    /// Controller of the creative content review (CreativeContentReviewForm, CreativeContentReviewContainer): the
    /// product made from the chosen creative content is the task's current product in MIKE (State["CURRENTPRODUCTID"]
    /// of the task's application, State["application-name"], the latest one made); its quantity is the number ordered.
    /// On entering, the page is told to fade the review image in. Going back sets the quantity to 0 (the form).
    /// </summary>
    public class CreativeContentReviewController : KpkFormController, CreativeContentReviewForm.IController
    {
        private readonly LoggingHelper _logger = new LoggingHelper("CreativeContentReviewController");
        private MIKE _mike;
        private IProductInstance _productInstance;

        public CreativeContentReviewController(Navigator navigator)
            : base(navigator)
        {
        }

        public event ReviewImageFadeInHandler ReviewImageFadeIn;

        public override void EnteringForm()
        {
            _productInstance = null;
            if (ProductInstance == null)
            {
                return;
            }

            ReviewImageFadeInHandler handler = ReviewImageFadeIn;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>Lets go of the product (no pointer into MIKE is kept once the review is left).</summary>
        public void ClearOutEverything()
        {
            _productInstance = null;
            _mike = null;
        }

        /// <summary>The number of the reviewed product ordered (0 without a product).</summary>
        public int Quantity
        {
            get
            {
                IProductInstance product = ProductInstance;
                return product != null ? product.Quantity : 0;
            }
            set
            {
                IProductInstance product = ProductInstance;
                if (product != null)
                {
                    product.Quantity = value;
                }
            }
        }

        private MIKE Mike
        {
            get
            {
                if (_mike == null)
                {
                    ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                    _mike = (MIKE)session.GetBusinessObject("mike");
                }
                return _mike;
            }
        }

        private IProductInstance ProductInstance
        {
            get
            {
                if (_productInstance == null)
                {
                    string productId = State.Contains("CURRENTPRODUCTID") ? State["CURRENTPRODUCTID"] as string : null;
                    string appName = State.Contains("application-name") ? State["application-name"] as string : null;
                    try
                    {
                        IProductInstance[] products = Mike.GetProducts(productId, appName);
                        if (products != null && products.Length > 0)
                        {
                            _productInstance = products[products.Length - 1];
                        }
                        else
                        {
                            _logger.LogErr("No product instance in MIKE: productID={0}; application-name={1}", productId, appName);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("Error getting the product instance from MIKE: " + ex.Message);
                    }
                }
                return _productInstance;
            }
        }
    }
}
