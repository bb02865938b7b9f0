using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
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
            List<BackgroundStyleViewModel> styles = new List<BackgroundStyleViewModel>();
            styles.Add(new BackgroundStyleViewModel { NameKey = "FormCollageSelectBackgroundXL.Custom", AutomationName = "TextureButton", Style = BackgroundStyle.Texture });
            if (DesignsInstalled)
            {
                styles.Add(new BackgroundStyleViewModel { NameKey = "FormCollageSelectBackgroundXL.Designed", AutomationName = "DesignButton", Style = BackgroundStyle.Design });
            }
            styles.Add(new BackgroundStyleViewModel { NameKey = "FormCollageSelectBackgroundXL.Picture", AutomationName = "PictureButton", Style = BackgroundStyle.Picture });
            Styles = new ObservableCollection<object>(styles);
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
