namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
  public enum PartLayoutType
  {
    Fixed,
    Auto,
    FreeForm,
    None,
    Nglu = Auto,            // the page factories' and the photo book's spellings: an NGLU page is laid out automatically,
    CTS = Fixed,            // a CTS page has the fixed layout of its CTS file
    LayoutFromBook = Fixed,
  }
}
