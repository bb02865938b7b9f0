namespace Velneto.RetailPlatform.ShoppingCart
{
  /// <summary>
  /// Defines methods and properties that may be used to determine whether
  /// one products is expected to have additional pages that must be paid
  /// for.
  /// </summary>
  public interface ICanHaveAdditionalPages
  {
    // Property returning the identifier of the product used to describe
    // additional pages.
    string AdditionalPageProductIdentifier { get; }
    
    // Property returning the maximum number of pages that may be associated with this
    // product before customers must pay for additional pages in some way.
    int NumberOfAdditionalPages { get; }
  }
}
