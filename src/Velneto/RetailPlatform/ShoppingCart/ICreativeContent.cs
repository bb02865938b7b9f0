using System;
using System.ComponentModel;

using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.ShoppingCart
{
  // The CreativeContent class is modelled after the EIA 2025 CreativeContentType
  // used in the 2025 item CatalogItemCreativeContentCollection; indeed, the
  // ICreativeContent interace defines the attributes supported by the EIA 
  // CreativeContentType, with the exception of CreativeNarrative, which
  // is not required for our applications, and average rating, which
  // does not appear to be defined anywhere in 2025 (Page 218)
  //
  // EIA Reference:  EIA-2025 Section 4.2.8.1
  //
  public interface ICreativeContent
  {
    // Properties map onto EIA 2025 AttributeType complextype.
    /// Unique identifier for the creative used to identify templates within a layout and 
    /// render them accordingly.
    String CreativeIdentifier     { get; set; }

    /// Business Object creative is associated with i.e. PhotoBook, CardKit, etc. 
    String CreativeOwnerBOName   { get; set; }
    
    String CreativeCategory       { get; set; }

    String Description            { get; set; }

    /// Number of creatives that the customer purchased. This applies to large format posters, 
    /// but may apply to other product categories as well (e.g. CollageTray). 
    Int32 Quantity                { get; set; }

    /// MIME type or other file type attributes.
    String CreativeContentType    { get; set; }

    // (Not defined in EIA-2025, but required in PBWK3 for "FulfillerOrderInfo.xml"...)
    String Artist                 { get; set; }
    String Vendor                 { get; set; }
  }
}
