using Velneto.RetailPlatform.CommonDefs;
using System.Collections.Generic;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// This interface defines method and data required for additional app options for an photo object selected in app
    /// </summary>
    /// <remarks>
    /// NOTE: THIS IS ALSO USED FOR ANY NON PHOTO OBJECT CARRIED IN THE APP!! 
    /// </remarks>
    public interface IAdditionalAppOptions
    {
        /// <summary>
        /// Property that defined product options for a photo in the app. This base variable will not be null. In the non-cribbed usage and will remain null in the cribbed usage
        /// </summary>
        List<IProductOptions> ProductOptionsList { get; set; }

        #region Starting Price Based Properties

        /// <summary>
        /// Property that defines the product id for the price
        /// </summary>
        string StartingPriceProductID { get; }

        /// <summary>
        /// Property defining the formatted starting price 
        /// </summary>
        string FormattedStartingPrice { get; }

        /// <summary>
        /// Property defining the starting price value as a decimal 
        /// </summary>
        decimal StartingPriceValue { get; }

        /// <summary>
        /// Property defining the formatted starting RBC price 
        /// </summary>
        string RBCFormattedPrice { get; }

        /// <summary>
        /// Property defining the starting RBC price value as a decimal 
        /// </summary>
        decimal RBCPriceValue { get; }

        /// <summary>
        /// Property defining the starting service level text
        /// </summary>
        string StartingPriceServiceLevelTag { get; }

        /// <summary>
        /// Property defining the service level value associated with the starting price. THIS SHOULD MATCH THE CORRESPONDING TAG IN SERVICE LEVEL TAG MAP
        /// </summary>
        int? StartingPriceServiceLevelValue { get; }

        /// <summary>
        /// Property defining whatever the displayed starting price is exact or not
        /// </summary>
        bool IsExactPrice { get; }

        #endregion

        /// <summary>
        /// A deep clone function to clone complete data of the service
        /// </summary>
        /// <returns>The cloned service</returns>
        IAdditionalAppOptions Clone();
    }
}
