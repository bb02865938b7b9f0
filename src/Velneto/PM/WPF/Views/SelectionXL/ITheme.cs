namespace Velneto.PM.WPF.Views.SelectionXL
{
    using Velneto.RetailPlatform.ContentServiceClient;

    /// <summary>
    /// Providing background user selection.
    /// </summary>
    public interface IThemeBackground
    {
        #region Properties

        /// <summary>
        /// Gets the current selected theme.
        /// </summary>
        ITheme Theme { get; }

        /// <summary>
        /// Gets current background index.
        /// </summary>
        int BackgroundIndex { get; }

        /// <summary>
        /// Gets theme image path.
        /// </summary>
        string ImagePath { get; }

        /// <summary>
        /// Gets the background ID.
        /// </summary>
        string BackgroundID { get; }

        #endregion
    }
}
