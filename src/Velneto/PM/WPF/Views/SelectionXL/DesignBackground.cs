using Velneto.PM.Views.ImageEdit;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.PM.WPF.Views.CompositionXL;

namespace Velneto.PM.WPF.Views.SelectionXL {
    /// <summary>
    /// A collage design background instance.
    /// </summary>
    public class DesignBackground : ThemeBackground, IDesignBackground {
        /// <summary>
        /// Initializes a new instance of the DesignBackground class.
        /// </summary>
        /// <param name="imagePath">The path to the background image.</param>
        /// <param name="theme">The theme of the design background.</param>
        /// <param name="id">The multisell id of the background.</param>
        /// <param name="index">The index of the background.</param>
        /// <param name="orientation">The orientation of the background.</param>
        public DesignBackground(string imagePath, ITheme theme, string id, int index, OrientationEnum orientation)
            : base(imagePath, theme, id, index) {
            Orientation = orientation;
        }

        /// <summary>
        /// Gets or sets the orientation of the design background.
        /// </summary>
        public OrientationEnum Orientation { get; private set; }

    }

}
