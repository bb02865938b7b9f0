using Velneto.RetailPlatform.ShoppingCart;
using System.Collections.Generic;
using Velneto.RetailPlatform.CommonDefs;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// This interface defines method and data required for product option for a photo object selected in app
    /// </summary>
    public interface IProductOptions
    {
        /// <summary>
        /// Property that defines the Product ID
        /// </summary>
        string ProductID { get; set; }

        /// <summary>
        /// Property the defines whatever to project is a favorite product or not
        /// </summary>
        bool IsFavorite { get; set; }

        /// <summary>
        /// PRoperty that defines the base size id associated with this product option
        /// </summary>
        string BaseSizeID { get; set; }

        /// <summary>
        /// This property defines the product category
        /// </summary>
        string ProductCategory { get; set; }

        /// <summary>
        /// Property that defines the list of product level price infos
        /// </summary>
        List<IServiceLevelPriceInfo> ServiceLevelPriceInfoList { get; set; }

        #region Starting Price Based Properties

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

        #endregion

        /// <summary>
        /// Product max. items
        /// </summary>
        int? ProductMaxItems { get; set; }

        /// <summary>
        /// A deep clone function to clone complete data of the service
        /// </summary>
        /// <returns>The cloned service</returns>
        IProductOptions Clone();
    }
}
