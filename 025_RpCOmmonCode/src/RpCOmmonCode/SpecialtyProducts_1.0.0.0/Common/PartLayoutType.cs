namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
  public enum PartLayoutType
  {
    Fixed,
    Auto,
    FreeForm,
    None,
  }
}
