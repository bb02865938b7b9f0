using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.ContentService.ServiceRef;
using Velneto.RetailPlatform.Input;
using System;

namespace Velneto.PM.WPF.Views.SelectionXL {
    /// <summary>
    /// A view model that describes the source of an image that will be used in an
    /// CollageTextureBackgroundViewModel.
    /// </summary>    
    public class CollageTextureBackgroundViewModel : ImageDataViewModel
    {
        /// <summary>
        /// What interface supplies the selected tints?
        /// </summary>
        private ISupplyTint _tintSupplier;

        /// <summary>
        /// The renderable (tint objects) will constuct them from the backgroundTheme
        /// pointers passed in.
        /// </summary>
        private IRenderable _tintRenderable;

        /// <summary>
        /// Indicates whether this collage background theme has been selected or not.
        /// </summary>
        private bool _selected;

        /// <summary>
		/// Initializes a new instance of the CollageTextureBackgroundViewModel class.
		/// </summary>
        public CollageTextureBackgroundViewModel(IThemeBackground backgroundTheme, ISupplyTint tintSupplier, string sequenceID)
            : base(sequenceID, new String[] { RenderingNames.textureset })
        {
            if (backgroundTheme is null)
            {
                throw new ArgumentNullException("themeBackground", "Invalid theme.");
            }
            if (tintSupplier is null)
            {
                throw new ArgumentNullException("tintSupplier", "Invalid ISupplyTint object.");
            }

            BackgroundTheme = backgroundTheme;
            _tintSupplier = tintSupplier;
        }

        /// <summary>
		/// Indicates whether this collage background theme has been selected or not.
		/// </summary>
        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                _selected = value;
                RaisePropertyChanged("Selected");
            }
        }

        /// <summary>
        /// Details about the current collage background theme (also has the TintTarget).
        /// </summary>
        public IThemeBackground BackgroundTheme { get; private set; } = null;

        /// <summary>
        /// Gets or sets the AssetType for this background theme.
        /// </summary>
        public AssetType AssetType { get; set; }

        /// <summary>
        /// Returns a render-able object (tint).
        /// </summary>
        public override IRenderable Renderable
        {
            get
            {
                // Create the tint renderable object if not already done.
                
                if (_tintRenderable is null)
                {
                    _tintRenderable = new TintRenderable(BackgroundTheme.ImagePath, _tintSupplier);
                }
                return _tintRenderable;
            }
        }
    }
}
