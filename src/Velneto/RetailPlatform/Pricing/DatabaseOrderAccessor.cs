namespace Velneto.RetailPlatform.Pricing
{
    using System;
    using System.Collections.Generic;
    using Velneto.RetailPlatform.BusinessObjects;
    using Velneto.RetailPlatform.OrderAccessor;

    /// <summary>
    /// Gives the pricing calculator an order kept in the database: the business-object Order's products (read through
    /// a BOFactory), with the copies the stage asks for (at the fulfilled stage those fulfilled once a copy of the order
    /// is, else, as at checkout's conversion, those ordered), filtered by a list of product identifiers (ordered or
    /// fulfilled) or by collection filters, and its charges;
    /// to the lab's task time calculators, the order's attributes and products (IOrderAccessor). The pricing calculator
    /// writes back the revenue of each product and charge (IOrderPricingRWAccessor: their revenue fields, in hundredths).
    /// </summary>
    public class DatabaseOrderAccessor : OrderLinesPricingAccessor, IOrderAccessor, IOrderPricingRWAccessor
    {
        private IBusinessObj mOrder = null;
        private IRowCollection mProducts;
        private IRowCollection mCharges;
        private int mOrderId;
        private List<IProductAccessor> mProductAccessors = new List<IProductAccessor>();
        private eProductStage mProductStage = eProductStage.Ordered;

        public DatabaseOrderAccessor()
        {
        }

        public DatabaseOrderAccessor(int orderId)
        {
            InitFromOrder(orderId);
        }

        public void InitFromOrder(int orderId)
        {
            InitFromOrder(orderId, eProductStage.Ordered);
        }

        public void InitFromOrder(int orderId, eProductStage productStage)
        {
            InitFromOrder(orderId, productStage, eFilterType.None, null);
        }

        public void InitFromOrder(int orderId, eProductStage productStage, eFilterType filterType, List<string> productIds)
        {
            Init(orderId, productStage, null, null, row =>
            {
                bool inFilter = productIds != null && (productIds.Contains(Text(row, "productIdentifier")) || productIds.Contains(Text(row, "fulfilledProductIdentifier")));
                return filterType == eFilterType.Include ? inFilter : filterType != eFilterType.Exclude || !inFilter;
            });
        }

        /// <summary>The order's products and charges that the filters (IRowCollection.FilterCollection) leave.</summary>
        public void InitFromOrder(int orderId, eProductStage productStage, Action<IRowCollection> productFilter, Action<IRowCollection> chargeFilter)
        {
            Init(orderId, productStage, productFilter, chargeFilter, row => true);
        }

        private void Init(int orderId, eProductStage productStage, Action<IRowCollection> productFilter, Action<IRowCollection> chargeFilter, Predicate<IRow> productGetsPriced)
        {
            mOrder = new BOFactory().GetBO("Order", orderId, true);
            mOrderId = orderId;
            mProductStage = productStage;
            ClearLines();
            mProductAccessors.Clear();
            IRow order = (IRow)mOrder;
            OrderCurrency = Text(order, "orderCurrency");
            AllProductsAreFulfilled = true;

            IRowCollection products = mProducts = (IRowCollection)order.GetChild("ProductCollection", false);
            if (products != null)
            {
                if (productFilter != null)
                    productFilter(products);
                IRow[] rows = products.GetRows(true) ?? new IRow[0];
                bool fulfilled = mProductStage == eProductStage.Fulfilled && Array.Exists(rows, row => Number(row, "numberFulfilled") > 0);
                foreach (IRow row in rows)
                {
                    mProductAccessors.Add(new ProductAccessor { ProductIdentifier = Text(row, "productIdentifier"), Destination = Text(row, "destination") });
                    if (Number(row, "numberFulfilled") < Number(row, "numberOfCopies"))
                        AllProductsAreFulfilled = false;
                    int copies = Number(row, fulfilled ? "numberFulfilled" : "numberOfCopies");
                    if (copies > 0 && productGetsPriced(row))
                        AddProduct(Text(row, "productIdentifier"), Text(row, "destination"), Number(row, "serviceLevel"), Number(row, "productId"), copies);
                }
            }

            IRowCollection charges = mCharges = (IRowCollection)order.GetChild("ChargeCollection", false);
            if (charges != null)
            {
                if (chargeFilter != null)
                    chargeFilter(charges);
                foreach (IRow row in charges.GetRows(true) ?? new IRow[0])
                {
                    AddCharge(Text(row, "chargeIdentifier"), "", Number(row, "chargeId"), Number(row, "quantity"));
                }
            }
        }

        /// <summary>The product's (productId) revenue, given in hundredths.</summary>
        public void SetProductPricingData(int nUniqueId, int nRevenue, string sPriceableItemId)
        {
            SetRevenue(mProducts, "productId", nUniqueId, nRevenue);
        }

        /// <summary>The charge's (chargeId) revenue, given in hundredths.</summary>
        public void SetChargePricingData(int nUniqueId, int nRevenue, string sPriceableItemId)
        {
            SetRevenue(mCharges, "chargeId", nUniqueId, nRevenue);
        }

        /// <summary>The order has no virtual creatives (NumUniqueVirtualCreatives is 0).</summary>
        public void AddCreativePricingData(int nUniqueId, int nRevenue, string sPriceableItemId)
        {
            throw new IndexOutOfRangeException();
        }

        private static void SetRevenue(IRowCollection rows, string idField, int id, int revenue)
        {
            foreach (IRow row in (rows == null ? null : rows.GetRows(true)) ?? new IRow[0])
            {
                if (Number(row, idField) == id)
                {
                    row["revenue"] = revenue / 100m;
                    row.Update(false);
                    return;
                }
            }
            throw new ArgumentException("The order has no row of that id.", "nUniqueId");
        }

        /// <summary>The order's id ("orderid"), else the value of the order's attribute (OrderAttribute) of that name; null: none.</summary>
        public object GetAttribute(string name)
        {
            if (string.Equals(name, "orderid", StringComparison.OrdinalIgnoreCase))
                return mOrderId;
            IRowCollection attributes = mOrder == null ? null : (IRowCollection)((IRow)mOrder).GetChild("OrderAttributeCollection", false);
            if (attributes == null)
                return null;
            foreach (IRow row in attributes.GetRows(true) ?? new IRow[0])
            {
                if (string.Equals(Text(row, "attributeName"), name, StringComparison.OrdinalIgnoreCase))
                    return row["attributeValue"];
            }
            return null;
        }

        /// <summary>The order's products (identifier and destination).</summary>
        public List<IProductAccessor> ProductAccessors
        {
            get { return new List<IProductAccessor>(mProductAccessors); }
        }

        private class ProductAccessor : IProductAccessor
        {
            public string ProductIdentifier { get; set; }
            public string Destination { get; set; }
        }

        /// <summary>The order's currency (its symbol) as the order holds it.</summary>
        public string OrderCurrency { get; private set; }

        /// <summary>Every copy of every product of the order is fulfilled.</summary>
        public bool AllProductsAreFulfilled { get; private set; }

        /// <summary>The order read by InitFromOrder is priced (its total is set).</summary>
        public bool OrderIsPriced
        {
            get { return GetOrderIsPriced(mOrder as IRow); }
        }

        /// <summary>An order is priced once its total is set.</summary>
        public static bool GetOrderIsPriced(IRow order)
        {
            return order != null && order.ContainsField("total") && order["total"] != null && !(order["total"] is DBNull);
        }

        private static string Text(IRow row, string field)
        {
            object value = row.ContainsField(field) ? row[field] : null;
            return value == null || value is DBNull ? null : value.ToString();
        }

        private static int Number(IRow row, string field)
        {
            int number;
            return int.TryParse(Text(row, field), out number) ? number : 0;
        }
    }
}
