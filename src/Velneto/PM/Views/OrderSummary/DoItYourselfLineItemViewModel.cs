/*
 * Builds a view model for do-it-yourself line items by copying the shared fields of an existing
 * order summary line item, then choosing a product image key from its LineItemID. The key is
 * exposed through ProductImage, whose setter raises a change notification so bound views refresh.
 */
namespace Velneto.PM.Views.OrderSummary
{
    public class DoItYourselfLineItemViewModel : OrderSummaryLineItemViewModel
    {

        #region variables
        private string _productImage = string.Empty;
        #endregion variables

        #region constructors
        public DoItYourselfLineItemViewModel(OrderSummaryLineItemViewModel model)
        {
            this.AlternatingRowIndex = model.AlternatingRowIndex;
            this.LineItemID = model.LineItemID;
            this.Type = model.Type;
            this.Name = model.Name;
            this.Quantity = model.Quantity;

            // Only these four IDs set an image key; any other ID, including null, leaves
            // ProductImage as the empty string.
            switch (this.LineItemID)
            {
                case "4x6_DesignerBlock":
                    this.ProductImage = "DesignerBlock.Product";
                    break;
                case "6x8_DesignerFrame":
                    this.ProductImage = "DesignerFrame.Product";
                    break;
                case "6x8_Ornament":
                    this.ProductImage = "Ornament.Product";
                    break;
                case "6x8_SnowflakeOrnament":
                    this.ProductImage = "Ornament.Snowflake.Product";
                    break;
            }
        }
        #endregion constructors

        #region properties
        public string ProductImage
        {
            get { return _productImage; }
            set { _productImage = value; NotifyPropertyChanged("ProductImage"); }
        }
        #endregion properties
    }
}
