using System;

using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

using ListOfProps = System.Collections.Generic.Dictionary< string, string >;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.ShoppingCart
{
  /// <summary>
  /// Interface for description of where an order will be fulfilled.
  /// </summary>
  public interface IFulfillerDescription : IConvertObject, ILoadFromBusinessObject
  {

    // IFulfillerDescription members

    /// <summary>
    /// Type of the fulfiller. Should be the defined values
    /// of <i>Retailer</i>,
    /// <i>Kiosk</i>,
    /// <i>InternetKiosk</i>,
    /// <i>Wholesaler</i>,
    /// <i>RemoteFulFilling</i>
    /// </summary>
    String type { get; set; }

    /// <summary>
    /// For Type=RemoteFulfilling, this is the unique identifier for
    /// the place where the order will be sent to fulfilled.
    /// </summary>
    String RetailerId { get; set; }

    /// <summary>
    /// If null, a new fulfiller id will be generated.
    /// </summary>
    String FulfillerId { get; set; }


    String Name { get; set; }
    String Address1 { get; set; }
    String Address2 { get; set; }
    String Address3 { get; set; }
    String City { get; set; }
    String StateProvince { get; set; }
    String PostalCode { get; set; }
    String Country { get; set; }
    String Phone { get; set; }
    String Email { get; set; }
    String Language { get; set; }
    bool? ShipToHome { get; set; }

    String BrandingString  { get; set; }
    String ApplicationName { get; set; }
    String ApplicationVersion { get; set; }
 }
}
