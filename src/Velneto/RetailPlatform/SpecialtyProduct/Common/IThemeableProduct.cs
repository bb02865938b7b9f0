using Velneto.RetailPlatform.ContentServiceClient;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
  /// <summary>
  /// This interface is for Specialty Products that want to expose a theme.
  /// </summary>
  public interface IThemeableProduct
  {
    ITheme Theme { get; set; }
  }
}
