using System;
using System.Collections.ObjectModel;
using Velneto.PM.WPF.CommonXL;
using Velneto.PM.WPF.Models;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The background helper of the collage (CollageBackgroundHelper) as the collage screens hand it on in the task's
    /// state ("collage-background-helper"): its background style, its textures with their tints, whether designs
    /// are installed.
    /// </summary>
    public interface ICollageBackgroundHelper : IDisposable
    {
        void Initialize(bool changeBackgroundMode = false);

        void ClearState();

        BackgroundStyle CurrentBackgroundStyle { get; set; }

        bool DesignsInstalled { get; }

        ThreadSafeObservableCollection<TextureBackgroundViewModel> TextureSet { get; }

        event TexturesLoadedHandler TexturesLoaded;

        void LoadTextures();

        TextureBackgroundViewModel GetTextureByID(string textureID);

        void TextureTapped(TextureBackgroundViewModel textureViewModel);

        ObservableCollection<ColorSelectionViewModel> TextureTints { get; }

        void TintTapped(ColorSelectionViewModel colorViewModel);
    }
}
