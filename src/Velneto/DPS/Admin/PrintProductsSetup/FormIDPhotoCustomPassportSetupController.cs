/*
 * Controller behind the custom passport setup form, passing its reads and writes through to shared
 * helper singletons. The product list comes from the passport category of ProductSetupHelper,
 * while the chosen product, the head percent and its bounds live in IDPhotoHelper. Save and Cancel
 * both go back through HandlePrevious; saving happens when the form sets the properties before it
 * calls SaveBtnClicked.
 */
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.DPS.AppObjects;
using Velneto.PM.GUIComponents;

namespace Velneto.DPS.Admin.PrintProductsSetup
{
    public class FormIDPhotoCustomPassportSetupController : SetupKioskFormController, FormIDPhotoCustomPassportSetup.IController
    {
        #region Datamembers
        private LoggingHelper _logger;
        #endregion

        #region Constructor
        public FormIDPhotoCustomPassportSetupController(Navigator navigator)
            : base(navigator)
		{
            _logger = new LoggingHelper("FormIDPhotoCustomPassportSetupController");
		}
        #endregion

        #region IController Implementation
        /// <summary>
        /// Does nothing here; it is virtual so a derived controller can prepare state before the
        /// form reads it.
        /// </summary>
        public virtual void EnteringForm()
        { 
        }

        public void SaveBtnClicked()
        {
            HandlePrevious();
        }

        public void CancelBtnClicked()
        {
            HandlePrevious();
        }

        public List<string> GetIDPhotoProductList()
        {
            return ProductSetupHelper.Instance.GetProductsByCategory(ProductSetupHelper.CAT_Passport); 
        }

        #region Properties
        /// <summary>
        /// The custom product is the first entry of the "Other" product list. The getter returns an
        /// empty string when that list is null or empty. The setter replaces the whole list with
        /// one element.
        /// </summary>
        public string CustomProduct
        {
            get 
            {
                string product = "";
                List<string> products = IDPhotoHelper.Instance.GetProducts("Other");
                if (products != null && products.Count > 0)
                {
                    product = products[0];
                }
                return product; 
            }
            set 
            {
                List<string> products = new List<string>();
                products.Add(value);
                IDPhotoHelper.Instance.SetProducts("Other", products);
            }
        }

        public int CustomHeadPercentValue
        {
            get { return IDPhotoHelper.Instance.CustomHeadPercent; }
            set { IDPhotoHelper.Instance.CustomHeadPercent = value; }
        }

        public int CustomHeadPercentMax
        {
            get { return IDPhotoHelper.Instance.CustomHeadPercentMax; }
        }

        public int CustomHeadPercentMin
        {
            get { return IDPhotoHelper.Instance.CustomHeadPercentMin; }
        }
        #endregion
        #endregion

        #region Controller override
        /// <summary>
        /// Always keeps the current view.
        /// </summary>
        public virtual ViewChange ShouldShowForm()
        {
            return ViewChange.StayInCurrentView;
        }
        #endregion
	}
}
