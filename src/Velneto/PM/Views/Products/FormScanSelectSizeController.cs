/*
 * Controller for a scan size screen whose buttons come from configured size names rather than
 * product data. EnteringForm turns either the standard or the APS size array, picked by the
 * _alternate toggle, into a list of enabled items. The form's per-index queries then read keys and
 * visibility from that list. Picking a button stores the size name, cut at "_size", in
 * State["ScanSize"] and navigates through "continue".
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.Products
{
    public class FormScanSelectSizeController : KioskFormController, Form12Buttons.IController, FormScanSelectSize.IScanSelectSizeController
    {
        LoggingHelper _logger;

        #region Declarations
        /// <summary>
        /// Rebuilt from scratch on every EnteringForm; each query method indexes into it, so
        /// indexes match the order of the chosen size array.
        /// </summary>
        ProductSelectionList _adjustedProductList;

        string[] _categories;
        string[] _sizeChoices;
        string[] _sizeChoicesAPS;
        /// <summary>
        /// Holds only 0 or 1; it starts at 0, so the standard sizes are shown first.
        /// </summary>
        int _alternate;

        #endregion

        #region constructor & public members

        public FormScanSelectSizeController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormScanSelectSizeController");
        }

        #region IScanSelectSizeController Members

        public virtual string[] Categories
        {
            get
            {
                return _categories;
            }
            set
            {
                _categories = value;
            }
        }

        public virtual string[] SizeChoices
        {
            get
            {
                return _sizeChoices;
            }
            set
            {
                _sizeChoices = value;
            }
        }

        public virtual string[] SizeChoicesAPS
        {
            get
            {
                return _sizeChoicesAPS;
            }
            set
            {
                _sizeChoicesAPS = value;
            }
        }

        public virtual void EnteringForm()
        {
            string[] sizeChoices;
            // A null array here would throw at Length, so the matching size property must be set
            // before the form is entered.
            if (_alternate == 1)
                sizeChoices = _sizeChoicesAPS;
            else
                sizeChoices = _sizeChoices;

            _adjustedProductList = new ProductSelectionList();
            for (int i = 0; i < sizeChoices.Length; i++)
            {
                ProductSelectionItem product = new ProductSelectionItem();
                product.ProductID = sizeChoices[i];
                product.Enabled = true;
                _adjustedProductList.Add(product);
            }
        }

        public void SwitchViews()
        {
            // 1 - x flips 0 to 1 and 1 to 0; rebuilding the list at once makes ButtonCount and the
            // keys follow the newly chosen set.
            _alternate = 1 - _alternate;
            EnteringForm();
        }

        public virtual void ButtonSelected(int prodIndex)
        {
            ProductSelectionItem productSelectionItem = _adjustedProductList.Item(prodIndex);
            string prodName = productSelectionItem.ProductID;

            string newValue = prodName;
            // Example: "4x6_size" is stored as "4x6"; a name without "_size", or one starting with
            // it (index 0), is stored unchanged.
            int ind = newValue.IndexOf("_size");
            if (ind > 0)
            {
                newValue = newValue.Substring(0, ind);
            }
            State["ScanSize"] = newValue;

            Navigate("continue");
        }

        public virtual string LabelDatabaseKey(int index)
        {
            ProductSelectionItem productSelectionItem = _adjustedProductList.Item(index);
            string prodName = productSelectionItem.ProductID;

            // Names starting with "ProdCat" are used as keys as-is; other names go through the
            // metric-or-English key lookup. A null name is returned as null.
            if (prodName != null && !prodName.StartsWith("ProdCat"))
            {
                prodName = MediaSupport.Instance.GetMetricOrEnglishKey(prodName);
            }
            return prodName;
        }

        public virtual string ButtonDatabaseKey(int index)
        {
            ProductSelectionItem productSelectionItem = _adjustedProductList.Item(index);
            string prodName = productSelectionItem.ProductID;
            return prodName;
        }

        public virtual int ButtonCount
        {
            get { return _adjustedProductList.Count; }
        }

        /// <summary>
        /// Every item built in EnteringForm is enabled, so this returns true for each valid index.
        /// </summary>
        public virtual bool ButtonVisible(int index)
        {
            ProductSelectionItem productSelectionItem = _adjustedProductList.Item(index);
            return productSelectionItem.Enabled;
        }

        #endregion

        #endregion

    }
}
