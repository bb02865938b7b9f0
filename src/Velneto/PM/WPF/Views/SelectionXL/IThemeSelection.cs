using Velneto.PM.WPF.Models;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// Providing theme selection.
    /// </summary>
    public interface IThemeSelection
    {
        void ThemeTapped(ThemeViewModel themeModel);
    }
}
