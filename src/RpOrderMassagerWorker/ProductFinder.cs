using System.Linq;
using Velneto.RetailPlatform.BusinessObjects;

namespace RpOrderMassagerWorker
{
    /// <summary>
    /// Finds the products of an order in the DLX database that this kiosk fulfills: those fulfilled in its slot (or in
    /// no slot named), narrowed by the filters given.
    /// </summary>
    public class ProductFinder : IProductFinder
    {
        private IBOFactory mFactory;

        private IBOFactory Factory
        {
            get { return mFactory ?? (mFactory = new BOFactory()); }
        }

        public IProductCollection FindProductsIFulfill(int orderId, params string[] filters)
        {
            IRow order = Factory.GetBO("Order", orderId, false) as IRow;
            if (order == null)
                return null;

            IProductCollection products = order.GetChild("ProductCollection", false) as IProductCollection;
            if (products == null)
                return null;

            string filter = string.Join(" AND ", new[] { "(SlotWhereFulfilled IS NULL OR SlotWhereFulfilled = " + Factory.SlotNumber + ")" }
                .Concat((filters ?? new string[0]).Where(f => !string.IsNullOrEmpty(f)).Select(f => "(" + f + ")")));
            products.GetRows(true);
            products.FilterCollection(filter, true);
            return products;
        }

        public string With(string fieldName, object value)
        {
            return value == null ? fieldName + " IS NULL" : fieldName + " = '" + value.ToString().Replace("'", "''") + "'";
        }
    }
}
