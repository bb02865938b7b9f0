using Velneto.PM.Views.ImageEdit;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// A design background of a theme (collage, photo book, calendar): the theme's background with the
    /// orientation it is made for.
    /// </summary>
    public interface IDesignBackground : IThemeBackground
    {
        OrientationEnum Orientation { get; }
    }
}
