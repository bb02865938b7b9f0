#region

using Microsoft.ApplicationBlocks.UIProcess;

#endregion

namespace Velneto.PM.Views.Products
{
  /// <summary>
  /// Kiosk form for selecting a collage banner design.
  /// </summary>
  public class FormSelectCollageBanner : KioskFormBase
  {
    #region Constructor/Destructor

    /// <summary>
    /// Create a KioskFormBase using the given viewsettings instance
    /// </summary>
    /// <param name="viewSettings"></param>
    public FormSelectCollageBanner(ViewSettings viewSettings) : base(viewSettings)
    {
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    } // Dispose

    #endregion

    private IController MyController => Controller as IController;

      public interface IController
      {
          void EnteringForm();
          int GetNumberOfThemesInCategory(string categoryName);
          string GetCategoryName(int index);
          string GetThemeNameInCategory(string categoryName, int themeIndex);
          void PageChanged(int pageIndex);

          event ThumbNailReadyHandler ThumbnailReady;
          int CurrentCategoryIndex { get; set; }
          int SelectedCategoryIndex { get; set; }
          int SelectedThemeIndex { get; set; }
          int MaxThumbsPerPage { get; set; }
          int MaxThumbsPerTheme { get; set; }
          int MaxThemesPerPage { get; set; }
          int ThumbnailSize { get; set; }
          int NumberOfCategories { get; }
          void StartCaching(int firstImage);
          void StopCaching();
          string NoProductsAvailErrorTag { get; }
          int CurrentPage { get; }
      }
      public delegate void ThumbNailReadyHandler(int index, System.Drawing.Image img);

  }
} // Namespace Velneto.PM.Views.Products
