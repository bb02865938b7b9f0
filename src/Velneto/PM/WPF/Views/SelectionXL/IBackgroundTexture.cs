namespace Velneto.PM.WPF.Views.SelectionXL
{
    using Velneto.PM.WPF.CommonXL;
    using Velneto.PM.WPF.Models;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Texture selection interface.
    /// </summary>
    public interface IBackgroundTexture
    {
        #region Contol methods

        /// <summary>
        /// Calls after texture selection event occurs.
        /// </summary>
        /// <param name="textureViewModel">Selected texture.</param>
        void TextureTapped(CollageTextureBackgroundViewModel textureViewModel);

        #endregion

        #region Properties

        /// <summary>
        /// Gets texture set.
        /// </summary>
        ThreadSafeObservableCollection<CollageTextureBackgroundViewModel> TextureSet { get; }

        /// <summary>
        /// Gets current texture selection.
        /// </summary>
        CollageTextureBackgroundViewModel CurrentTextureSelection { get; }

        /// <summary>
        /// Gets texture tints.
        /// </summary>
        ObservableCollection<ColorSelectionViewModel> TextureTints { get; }

        /// <summary>
        /// Gets selected texture tint.
        /// </summary>
        ColorSelectionViewModel SelectedTextureTint { get; }

        #endregion

        /// <summary>
        /// Loads textures to picture selection.
        /// </summary>
        void LoadTextures();

        /// <summary>
        /// Gets texture by it's ID.
        /// </summary>
        /// <param name="textureID">Texture ID.</param>
        /// <returns>Texture view model</returns>
        CollageTextureBackgroundViewModel GetTextureByID(string textureID);

       /// <summary>
       /// Clear the record of selected texture and associated data.
       /// </summary>
       void ClearTextureSelection();

        #region Properties

        /// <summary>
        /// Gets a value indicating whether textures are loading or not.
        /// </summary>
        bool TexturesLoading { get; }
        #endregion

        #region Events

        /// <summary>
        /// Fires after texture collection have been created.
        /// </summary>
        event TexturesLoadedHandler TexturesLoaded;

        /// <summary>
        /// Refresh event for textures.
        /// </summary>
        event RefreshTexturesHandler RefreshTextures;

        /// <summary>
        /// Scroll event to current texture.
        /// </summary>
        event ScrollToSelectedTextureHandler ScrollToSelectedTexture;

        #endregion
    }
}
