using Velneto.PM.GUIComponents;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// A texture background of a page's texture tray: the theme background it shows, tinted by the helper's
    /// texture tint (CollageTextureBackgroundViewModel), and whether it is the chosen texture.
    /// </summary>
    public class TextureBackgroundViewModel : CollageTextureBackgroundViewModel
    {
        public TextureBackgroundViewModel(IThemeBackground backgroundTheme, ISupplyTint tintSupplier, string sequenceID)
            : base(backgroundTheme, tintSupplier, sequenceID)
        {
        }

        /// <summary>The kind of the background's asset (a calendar's uncropped shared page background is no texture).</summary>
        public Velneto.RetailPlatform.ContentService.ServiceRef.AssetType AssetType { get; set; }
    }
}
