using Velneto.RetailPlatform.ContentServiceClient;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
  /// <summary>
  /// This interface is for SpecialtyProducts and parts (pages, covers, name 
  /// book elements, etc ) that can have a theme (background).
  /// 
  /// If a part has a theme and the theme is null, the normal part theme will 
  /// be the product theme.
  /// Provide a background override to change the theme for a specific part.
  /// 
  /// Finish everything with a call to Save(), which may fail (return false)
  /// if assigning the backgrounds fails because they don't exist.
  /// 
  /// </summary>
  public interface IThemeableProductPart
  {

    IBackground Background { get; set; }

    IBackground BackgroundOverride { get; set; }
  }
}
