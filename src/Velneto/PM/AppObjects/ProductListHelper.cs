/*
 * Turns named product lists kept in configuration into sorted arrays of ProductListItem and writes
 * the enabled selection back. An enabled list is a comma-separated string under
 * ProductSettings\Enabled, and each name's position in it sets the item's display order. A choices
 * list is the set of value names under ProductList\Choices\<list>, and each value holds its own
 * order. Each item loads its ID, text keys and graphic key from ProductList\Products\<name> when
 * it is built. Saving joins the names of enabled items in array order, so the next read returns
 * them in that order. A separate step drops products whose destination belongs to an enabler that
 * is off.
 */
using System;
using System.Collections;
using System.Text;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Summary description for ProductListHelper.
    /// </summary>
    public class ProductListHelper
    {
        /// <summary>
        /// The value name under this key is the list name. Its data is the comma-separated product
        /// names that GetEnabledProducts reads and SaveEnabledProducts writes.
        /// </summary>
        private const string ENABLED_PRODS_KEY = @"ProductSettings\Enabled";
        /// <summary>
        /// Ends in a backslash so the list name can be appended, for example
        /// ProductList\Choices\Print Sizes.
        /// </summary>
        private const string PROD_CHOICES_KEY = @"ProductList\Choices\";

        /// <summary>
        /// Return the enabled products from the hopconfig file.
        /// </summary>
        /// <param name="prodListName"></param>
        /// <returns></returns>
        public static ProductListItem[] GetEnabledProducts(string prodListName)
        {
            ArrayList arr = new ArrayList();
            string prodlist = Cfg.GetString(ENABLED_PRODS_KEY, prodListName, "");
            string[] prods;
            // An empty string yields no products rather than one item with an empty name. Names
            // are not trimmed, so spaces around commas stay part of each name.
            if (prodlist.Equals(""))
                prods = new string[0];
            else
                prods = prodlist.Split(',');

            for (int i = 0; i < prods.Length; i++)
            {
                ProductListItem pli = new ProductListItem(prods[i]);
                // Replaces the DisplayOrder read from the product's own key with its position in
                // the stored string, so "4x6,5x7" sorts 4x6 (0) before 5x7 (1).
                pli.DisplayOrder = i;
                arr.Add(pli);
            }

            arr.Sort();
            return (ProductListItem[])arr.ToArray(typeof(ProductListItem));
        }

        /// <summary>
        /// Return the products to choose from from the hopconfig file.
        /// </summary>
        /// <param name="prodListName"></param>
        /// <returns></returns>
        public static ProductListItem[] GetProductChoices(string prodListName)
        {
            ArrayList arr = new ArrayList();
            string[] prods = Cfg.GetValueNames(PROD_CHOICES_KEY + prodListName);
            for (int i = 0; i < prods.Length; i++)
            {
                ProductListItem pli = new ProductListItem(prods[i]);
                // Each value's data under the list key is that product's order, or 0 if it is
                // absent. Equal orders come out in no guaranteed sequence, because ArrayList.Sort
                // is not stable.
                pli.DisplayOrder = Cfg.GetInt(PROD_CHOICES_KEY + prodListName, prods[i], 0);
                arr.Add(pli);
            }
            arr.Sort();
            return (ProductListItem[])arr.ToArray(typeof(ProductListItem));
        }

        /// <summary>
        /// Return the default enabled ID Photo Products
        /// </summary>
        /// <returns></returns>
        public static ProductListItem[] GetEnabledIDPhotoProducts()
        {
            // The "ID Photo" flag defaults to true. When it is false, no ID photo sizes are
            // returned, whatever the stored list holds.
            if (Cfg.GetBool(ENABLED_PRODS_KEY, @"ID Photo", true))
                return GetEnabledProducts(@"ID Photo Sizes");
            return new ProductListItem[0];
        }

        /// <summary>
        /// Return the ID Photo Products to choose from
        /// </summary>
        /// <returns></returns>
        public static ProductListItem[] GetIDPhotoProductChoices()
        {
            return GetProductChoices(@"ID Photo Sizes");
        }

        /// <summary>
        /// Saves the list to registry
        /// </summary>
        /// <param name="products"></param>
        public static void SaveEnabledIDPhotoProducts(ProductListItem[] products)
        {
            SaveEnabledProducts(products, @"ID Photo Sizes");
        }

        public static ProductListItem[] GetPrintProductChoices()
        {
            return GetProductChoices(@"Print Sizes");
        }

        /// <summary>
        /// Return the default enabled Print Products
        /// </summary>
        /// <returns></returns>
        public static ProductListItem[] GetEnabledPrintProducts()
        {
            return GetEnabledProducts(@"Print Sizes");
        }

        /// <summary>
        /// Saves the list to registry
        /// </summary>
        /// <param name="products"></param>
        public static void SaveEnabledPrintProducts(ProductListItem[] products)
        {
            SaveEnabledProducts(products, @"Print Sizes");
        }

        /// <summary>
        /// Drops from the list the products printed on a destination that an enabler enables while that enabler
        /// is not enabled on this kiosk.
        /// </summary>
        public static void RemoveEnablerDependentProductsFromPSL(ref Velneto.RetailPlatform.ProductSupport.ProductSelectionList productList)
        {
            if (productList == null)
                return;
            ArrayList enabled = new ArrayList(Velneto.PM.EnablerManagement.EnablerManager.GetEnabledList());
            ArrayList disabledDestinations = new ArrayList();
            foreach (string enabler in Velneto.PM.EnablerManagement.EnablerManager.GetListOfEnablers())
            {
                string destination = Velneto.PM.EnablerManagement.EnablerManager.GetDestinationByEnabler(enabler);
                // Enablers with no destination are skipped, so only destinations tied to a
                // disabled enabler cause removals.
                if (!enabled.Contains(enabler) && !string.IsNullOrEmpty(destination))
                    disabledDestinations.Add(destination);
            }
            // Walks backwards so that removing index i does not shift the items still to be
            // checked.
            for (int i = productList.Count - 1; i >= 0; i--)
            {
                if (disabledDestinations.Contains(productList.Item(i).Destination))
                    productList.Remove(i);
            }
        }

        /// <summary>
        /// Saves the list to registry
        /// </summary>
        /// <param name="products"></param>
        public static void SaveEnabledProducts(ProductListItem[] products, string prodListName)
        {
            StringBuilder sb = new StringBuilder();
            foreach (ProductListItem pli in products)
            {
                if (pli.Enabled)
                {
                    if (sb.Length > 0)
                        sb.Append(",");
                    sb.Append(pli.ProductName);
                }
            }

            // Writes an empty string when no item is enabled, which GetEnabledProducts reads back
            // as an empty list.
            Cfg.SetString(ENABLED_PRODS_KEY, prodListName, sb.ToString());
        }
    }

    public class ProductListItem : IComparable
    {
        int _order;
        string _id;
        string _prodname;
        string _textKey;
        string _altTextKey;
        string _graphicKey;
        bool _enabled;

        public ProductListItem(string prodname)
        {
            _prodname = prodname;
            string key = @"ProductList\Products\" + prodname;
            _order = Cfg.GetInt(key, "DisplayOrder", 0);
            _id = Cfg.GetString(key, "ID");
            _textKey = Cfg.GetString(key, "TextKey");
            // AltTextKey falls back to TextKey when no separate key is configured.
            _altTextKey = Cfg.GetString(key, "AltTextKey", _textKey);
            _graphicKey = Cfg.GetString(key, "GraphicKey");
            // New items start enabled. Callers clear Enabled to leave an item out of
            // SaveEnabledProducts.
            _enabled = true;
        }

        public int DisplayOrder
        {
            get { return _order; }
            set { _order = value; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public string ID
        {
            get { return _id; }
        }
        public string TextKey
        {
            get { return _textKey; }
        }
        public string AltTextKey
        {
            get { return _altTextKey; }
        }
        public string GraphicKey
        {
            get { return _graphicKey; }
        }
        public string ProductName
        {
            get { return _prodname; }
        }

        #region IComparable Members

        public int CompareTo(object obj)
        {
            ProductListItem pli = obj as ProductListItem;
            // An object that is not a ProductListItem compares as equal instead of throwing.
            if (pli == null)
                return 0;

            return DisplayOrder.CompareTo(pli.DisplayOrder);
        }

        #endregion
    }
}
