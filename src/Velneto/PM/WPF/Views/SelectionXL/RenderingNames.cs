namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// A holder of strings that describe the names of IRenderables that are created
    /// within this application.
    /// </summary>
    public class RenderingNames
    {
        /// <summary>
        /// Magnified Mosaic image.
        /// </summary>
        public const string magnified = "magnified";

        /// <summary>
        /// A Folder object.
        /// </summary>
        public const string folder = "folder";

        /// <summary>
        /// Content for a Folder object.
        /// </summary>
        public const string foldercontent = "foldercontent";

        /// <summary>
        /// Content for SelectedSet object in KPK Adv Edit work-flow.
        /// </summary>
        public const string selectedset = "selectedset";

        /// <summary>
        /// Thumbnail definition for magnyfied thumbnail overlay display.
        /// </summary>
        public const string magnifythumb = "magnifythumb";

        /// <summary>
        /// An item that will be rendered for a product image.
        /// </summary>
        public const string product = "product";

        /// <summary>
        /// An item that will be rendered for a tray.
        /// </summary>
        public const string tray = "tray";

        /// <summary>
        /// An item that will be rendered for textures.
        /// </summary>
        public const string textureset = "textureset";
    }
}
