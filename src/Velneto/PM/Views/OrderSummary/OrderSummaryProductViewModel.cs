namespace Velneto.PM.Views.OrderSummary
{
    /// <summary>
    /// One line of the XL order summary: a product of the order (its product ID, the line item's identifier), its
    /// name, quantity and amount as the pricing shows them.
    /// </summary>
    public class OrderSummaryProductViewModel
    {
        public OrderSummaryProductViewModel(string productId, string name, int quantity, string amountFormatted)
        {
            ProductId = productId;
            Name = name;
            Quantity = quantity;
            AmountFormatted = amountFormatted;
        }

        public string ProductId { get; private set; }

        public string Name { get; private set; }

        public int Quantity { get; private set; }

        public string AmountFormatted { get; private set; }
    }
}
