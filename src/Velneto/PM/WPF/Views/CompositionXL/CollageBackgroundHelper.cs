using System;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The background helper of the collage: the background choices of BackgroundHelperBase, its styles (texture,
    /// design when designs are installed, picture) and its chosen style, which the collage start options set
    /// (texture for the express and curated collages, designs for "guide me").
    /// </summary>
    [Serializable]
    public class CollageBackgroundHelper : BackgroundHelperBase, ICollageBackgroundHelper
    {
        public CollageBackgroundHelper(State state)
            : base(state)
        {
        }

        public BackgroundStyle CurrentBackgroundStyle
        {
            get { return _selectedBackgroundStyle; }
            set
            {
                _selectedBackgroundStyle = value;
                foreach (BackgroundStyleViewModel style in Styles)
                {
                    style.Selected = style.Style == value;
                }
                RaisePropertyChanged("CurrentBackgroundStyle");
            }
        }

        /// <summary>
        /// Sets up the styles: textures always, designs when the designs are installed, the customer's pictures;
        /// the texture style is chosen unless the background is being changed (changeBackgroundMode).
        /// </summary>
        public void Initialize(bool changeBackgroundMode = false)
        {
            CreateStyles();
            CurrentBackgroundStyle = changeBackgroundMode ? _selectedBackgroundStyle : BackgroundStyle.Texture;
        }

        /// <summary>Forgets the chosen design, texture and picture (a new collage starts).</summary>
        public void ClearState()
        {
            ClearDesignSelection();
            ClearTextureSelection();
            ClearPictureSelection();
        }
    }
}
