using System.Collections.Generic;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// This interface defines a serice level price information
    /// </summary>
    public interface IServiceLevelPriceInfo
    {
        /// <summary>
        /// Property defining the service level text for the price info
        /// </summary>
        string ServiceLevelTag { get; set; }

        /// <summary>
        /// Property defining the service level value for the price info .THIS SHOULD MATCH THE CORRESPONDING TAG IN SERVICE LEVEL TAG MAP
        /// </summary>
        int? ServiceLevelValue { get; set; }

        /// <summary>
        /// Property defines the formatted price
        /// </summary>
        string FormattedPrice { get; set; }

        /// <summary>
        /// Property defines the decimal value of the price
        /// </summary>
        decimal PriceValue { get; set; }

        /// <summary>
        /// Property defines the formatted RBC price
        /// </summary>
        string RBCFormattedPrice { get; set; }

        /// <summary>
        /// Property defines the decimal value of the RBC price
        /// </summary>
        decimal RBCPriceValue { get; set; }

        /// <summary>
        /// Property defines the MenuItem ID associated with this price
        /// </summary>
        string MenuItemID { get; set; }

        /// <summary>
        /// Property defines the output immediacy associated with this price
        /// </summary>
        string OutputImmediacy { get; set; }

        /// <summary>
        /// Property defines the destination associated with this price
        /// </summary>
        string Destination { get; set; }

        /// <summary>
        /// Property defining whatever the price is exact or not
        /// </summary>
        bool IsExactPrice { get; set; }

        /// <summary>
        /// The bands of a price that changes with the quantity (empty or null for an exact price)
        /// </summary>
        List<IPriceBandInfo> PriceBands { get; set; }

        /// <summary>
        /// A deep clone function to clone complete data of the service
        /// </summary>
        /// <returns>The cloned service</returns>
        IServiceLevelPriceInfo Clone();
    }
}
