using Velneto.RetailPlatform.ContentServiceClient;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
  /// <summary>
  /// Interface to a class that selects the needed CTS file for the product that's asking.
  /// For instance, name book products have more than one CTS file.
  /// </summary>
  public interface ICTSLayoutSelector
  {
    // get the theme for the given CTS file in the collection.
    ICTSTheme CTSTheme { get; }

    // get the maximum number of input holes
    int MaxNumInputs { get; }
  }
}
