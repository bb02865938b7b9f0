namespace Velneto.PM.AppObjects
{   
    /// <summary>
    /// defines contract for line items
    /// </summary>
    public interface ILineItem
    {
        /// <summary>
        /// gets contents of description field
        /// </summary>
        string Description
        {
            get;
        }
        
        /// <summary>
        /// gets quantity value
        /// </summary>
        int Quantity
        {
            get;
        }
        /// <summary>
        /// gets cost each value
        /// </summary>
        double PriceEach
        {
            get;
        }
        /// <summary>
        /// gets total cost value
        /// </summary>
        double PriceTotal
        {
            get;
        }
    }
}
