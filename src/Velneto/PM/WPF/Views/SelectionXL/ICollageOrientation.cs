namespace Velneto.PM.WPF.Views.SelectionXL
{
    using Velneto.PM.Views.ImageEdit;

    /// <summary>
    /// Interface providing current collage orientation.
    /// </summary>
    public interface ICollageOrientation
    {
        /// <summary>
        /// Gets the current collage orientation.
        /// </summary>
        OrientationEnum Orientation { get; }
    }
}
