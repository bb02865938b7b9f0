/*
 * Backs an ID-photo order-entry form where the user picks either a passport-style product (a
 * country plus one of its products) or a plain ID-photo product, plus a copy count. EnteringForm
 * calls Init, which copies the current choice and quantity from the shared IDPhotoHelper and
 * ProductSetupHelper singletons into private fields. The form's getters and setters then work on
 * those fields. SaveBtnClicked writes the fields back and sets product quantities before
 * navigating back. CancelBtnClicked only navigates back, so field changes are dropped, but the
 * PassportCountryChecked and ProductChecked setters write to IDPhotoHelper at once.
 */
using System;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.ManageOrders;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.EnterOrder
{
    public class FormIDPhotoEnterOrderController : FormDPSBaseController, FormIDPhotoEnterOrder.IController
    {
        private LoggingHelper _logger;

        /// <summary>
        /// Upper bound reported by QtyMax. Init reads it from the ID-photo category, passing
        /// EnterOrderConfigHelper.MaxCopies as the second argument.
        /// </summary>
        private int _maxCopies;
        /// <summary>
        /// Chooses which branch SaveData takes. The PassportTypeChecked and IDPhotoTypeChecked
        /// setters both write it, so the two radio states are one value.
        /// </summary>
        private bool _IsPassportType;
        private string _Country;
        private string _CountryProduct;
        private string _IDPhotoProduct;
        private int _Qty;

        public FormIDPhotoEnterOrderController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormIDPhotoEnterOrderController");
        }

        private void Init()
        {
            try
            {
                _maxCopies = ProductSetupHelper.Instance.GetCategoryMaxCopies(ProductSetupHelper.CAT_IDPhoto, new EnterOrderConfigHelper().MaxCopies);
                _Country = IDPhotoHelper.Instance.OeCountry;
                _CountryProduct = IDPhotoHelper.Instance.OeCountryProductId;
                _IDPhotoProduct = IDPhotoHelper.Instance.OeIDPhotoProductId;
                _IsPassportType = IDPhotoHelper.Instance.OeIsProductTypePassport;
                // Reads the starting count from whichever category matches the saved type, so
                // reopening the form shows the count saved last time.
                _Qty = this.InitProductQty(_IsPassportType ? ProductSetupHelper.CAT_Passport : ProductSetupHelper.CAT_IDPhoto);
            }
            catch (Exception ex)
            {
                _logger.LogErr("Init(): Error: " + ex.ToString());
            }
        }

        /// <summary>
        /// Gives qty to product and 0 to every other product in cat, then zeroes all of
        /// catToClearAll. Example: passport products A and B, product B, qty 3, gives A=0 and B=3,
        /// and every ID-photo product gets 0. If product is not in cat's list, all of cat ends at
        /// 0.
        /// </summary>
        private void SetProductQty(string cat, string product, int qty, string catToClearAll)
        {
            foreach (var productAvailable in ProductSetupHelper.Instance.GetProductsAvailableByCategory(cat))
            {
                int productQty = productAvailable.Equals(product) ? qty : 0;
                ProductSetupHelper.Instance.SetProductQuantity2(productAvailable, productQty);
            }

            foreach (var productAvailable in ProductSetupHelper.Instance.GetProductsAvailableByCategory(catToClearAll))
            {
                ProductSetupHelper.Instance.SetProductQuantity2(productAvailable, 0);
            }
        }

        /// <summary>
        /// Returns the quantity of the first product in the category that has one above 0. Example:
        /// quantities 0, 2, 4 give 2. It returns 1 when none is set, so a fresh order starts at one
        /// copy.
        /// </summary>
        private int InitProductQty(string cat)
        {
            int ret = 1;

            foreach (var productAvailable in ProductSetupHelper.Instance.GetProductsAvailableByCategory(cat))
            {
                int qty = ProductSetupHelper.Instance.GetProductQuantity(productAvailable);
                if (qty > 0)
                {
                    ret = qty;
                    break;
                }
            }

            return ret;
        }

        #region IController

        /// <summary>
        /// True only when both arguments match the stored pair. Both must be non-null because
        /// Equals is called on them.
        /// </summary>
        public bool GetIsPassportChecked(String country, String product)
        {
            bool ret = false;
            if (product.Equals(_CountryProduct) && country.Equals(_Country))
            {
                ret = true;
            }
            return ret;
        }


        /// <summary>
        /// Keeps a single passport selection. It updates only the fields; IDPhotoHelper is not
        /// changed until SaveData.
        /// </summary>
        public void SetIsPassportChecked(String country, String product)
        {
            _CountryProduct = product;
            _Country = country;
        }


        public bool GetIsIDPhotoChecked(string product)
        {
            bool ret = false;
            if (product.Equals(_IDPhotoProduct))
            {
                ret = true;
            }
            return ret;
        }


        public void SetIsIDPhotoChecked(string product)
        {
            _IDPhotoProduct = product;
        }

        public virtual void EnteringForm()
        {
            Init();
        }

        /// <summary>
        /// SaveData catches and logs its own errors, so navigation back still happens when saving
        /// fails.
        /// </summary>
        public void SaveBtnClicked()
        {
            SaveData();
            this.HandlePrevious();
        }

        public void CancelBtnClicked()
        {
            HandlePrevious();
        }

        private void SaveData()
        {
            try
            {
                // Each branch writes only its own selection, so the ID-photo product id survives a
                // passport save and the country survives an ID-photo save.
                if (_IsPassportType)
                {
                    IDPhotoHelper.Instance.OeCountry = _Country;
                    IDPhotoHelper.Instance.OeCountryProductId = _CountryProduct;
                    IDPhotoHelper.Instance.OeIsProductTypePassport = true;
                    SetProductQty(ProductSetupHelper.CAT_Passport, _CountryProduct, _Qty, ProductSetupHelper.CAT_IDPhoto);
                }
                else
                {
                    IDPhotoHelper.Instance.OeIDPhotoProductId = _IDPhotoProduct;
                    IDPhotoHelper.Instance.OeIsProductTypePassport = false;
                    SetProductQty(ProductSetupHelper.CAT_IDPhoto, _IDPhotoProduct, _Qty, ProductSetupHelper.CAT_Passport);
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error in SaveData: " + ex.ToString());
            }
        }

        public virtual ViewChange ShouldShowForm()
        {
            return ViewChange.SHOW;
        }

        public bool PassportTypeChecked
        {
            get
            {
                // Reports false when no countries are enabled, even if the field is true.
                // IDPhotoTypeChecked then becomes true if ID-photo products exist. Both are false
                // when both lists are empty.
                return _IsPassportType && this.PassportCountries.Count > 0;
            }

            set
            {
                _IsPassportType = value;
            }
        }

        public bool IDPhotoTypeChecked
        {
            get
            {
                bool ret = (!this.PassportTypeChecked && this.IDPhotoProducts.Count > 0);
                return ret;
            }

            // Setting this to false selects the passport type.
            set
            {
                _IsPassportType = !value;
            }
        }

        public bool PassportTypeEnabled
        {
            get
            {
                return (this.PassportCountries.Count > 0);
            }
        }

        public bool IDPhotoTypeEnabled
        {
            get
            {
                return (this.IDPhotoProducts.Count > 0);
            }
        }

        public string PassportHeaderTextKey
        {
            get
            {
                return "IDPhoto.CountrySizes";
            }
        }

        public string IDPhotoHeaderTextKey
        {
            get
            {
                return "IDPhoto.Sizes";
            }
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


        /// <summary>
        /// Writes IDPhotoHelper directly, unlike SetIsPassportChecked. A passport-mode SaveData
        /// then overwrites OeCountry with _Country.
        /// </summary>
        public string PassportCountryChecked
        {
            get
            {
                return IDPhotoHelper.Instance.OeCountry;
            }

            set
            {
                IDPhotoHelper.Instance.OeCountry = value;
            }
        }

        public List<string> IDPhotoProducts
        {
            get
            {
                return ProductSetupHelper.Instance.GetProductsAvailableByCategory(ProductSetupHelper.CAT_IDPhoto);
            }
        }


        public string ProductChecked
        {
            get
            {
                return IDPhotoHelper.Instance.OeIDPhotoProductId;
            }

            set
            {
                IDPhotoHelper.Instance.OeIDPhotoProductId = value;
            }
        }

        public int QtyMax
        {
            get
            {
                return _maxCopies;
            }
        }

        public int QtyMin
        {
            get
            {
                // Zero lets the spinner go down to no copies, although InitProductQty never starts
                // below 1.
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
                _Qty = value;
            }
        }

        #endregion
    }
}
