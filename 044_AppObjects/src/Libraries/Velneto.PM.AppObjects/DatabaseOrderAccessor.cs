namespace Velneto.RetailPlatform.Pricing
{
    using Velneto.RetailPlatform.BusinessObjects;

    /// <summary>
    /// Gives the pricing calculator an order kept in the database: the business-object Order
    /// (read through a BOFactory) and the stage its products must have reached to be priced.
    /// </summary>
    public class DatabaseOrderAccessor
    {
        private IBusinessObj mOrder = null;
        private eProductStage mProductStage = eProductStage.Ordered;

        public void InitFromOrder(int orderId, eProductStage productStage)
        {
            mOrder = new BOFactory().GetBO("Order", orderId, true);
            mProductStage = productStage;
        }
    }
}
