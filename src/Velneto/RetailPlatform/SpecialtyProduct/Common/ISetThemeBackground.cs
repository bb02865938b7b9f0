/*
 * Applies a theme's background, chosen by index, to the implementer.
 */
using Velneto.RetailPlatform.ContentServiceClient;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    public interface ISetThemeBackground
    {
        void SetThemeBackground(ITheme theme, int themeBackgroundIndex);
    }
}
