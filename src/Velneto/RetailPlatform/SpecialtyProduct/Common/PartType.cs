namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
  public enum PartType
  {
    // Name Book specific
    Cover,
    InsideCover,  
    Title,

    // Name Book Advanced specific
    Standard,

    // Yearbook 4 line specific.  Appears as 7th from last and last pages, where
    // more pages can come as they may be needed.
    FulfillmentOnlySecondToLast,
    FulfillmentOnlyLast,

    // BackCover
    // BackCoverInside  (duplex paired, but core to compare the two to make copy for the second)
    InsideBackCover,
    BackCover,

    // card face is used in huge flowers cards, where there is only one part, so there
    // are two pages, but only one part.  The others might allow us to do something similar
    // at some point.
    CardFace,

    // used for single part products, where the back isn't really a back, but some filler for
    // duplex mode.
    DuplexFiller
  }
}
