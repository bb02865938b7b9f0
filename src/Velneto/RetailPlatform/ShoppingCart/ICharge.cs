using System;

using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.ShoppingCart
{
  public interface ICharge {

    /// Set/Return the charge tag
    /// The tag is a unique identifier for a charge within a cart.
    /// e.g. A price adjustment might have a tag like "STOREPRICE"
    ///
    String ChargeTag         { get; set; }

    // Set/return the destination for the charge
    // The destination defines where the charge should be applied i.e.
    // Total: the charge will be used as the grand total for the cart
    String ChargeDestinationTag { get; set; }

    int NumberOfCopies    { get; set; }
    decimal PriceOverride { get; set; }
    decimal Revenue       { get; set; }
    
    String CreatorID      { get; set; }
    
    IModifierCollection  Modifiers { get; set; }
  }

  public interface ICharge2 : ICharge {

    // Set/return type of the charge 
    // i.e. Product, Discount, Tax or Modifier
    ChargeType ChargeType     { get; set; }

    String Name               { get; set; }
    String UPC                { get; set; }
    decimal Percentage        { get; set; }
    decimal Value             { get; set; }

    decimal UnitPrice         { get; set; }
    decimal TotalPrice        { get; set; }
  }
}
