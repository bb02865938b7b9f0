using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Input;
using System;
using System.Windows.Media;

namespace Velneto.PM.WPF.Views.SelectionXL {
    /// <summary>
    /// A view model that describes the source of an image that will be used in an image button
    /// for a context in which the image button can be selected.
    /// </summary>
    public class SelectionSetImageViewModel : ImageDataViewModel {
        /// <summary>
        /// Indicates whether this image button is selected or not.
        /// </summary>
        private bool _selected = false;

        /// <summary>
        /// Initializes a new instance of the SelectionSetImageViewModel class.
        /// </summary>
        public SelectionSetImageViewModel(IInputSource inputSource, IProductItem item, string sequenceID)
            : base(sequenceID, new String[] { RenderingNames.selectedset }) {
            if (inputSource is null) {
                throw new ArgumentNullException("inputSource", "Invalid IInputSource object");
            }

            InputSource = inputSource;
            ProductItem = item;
        }

        /// <summary>
        /// Gets or sets the view model's content to be imaged.
        /// </summary>
        public IInputSource InputSource { get; private set; }

        public IProductItem ProductItem { get; private set; }

        /// <summary>
        /// Indicates whether this image button is selected or not.
        /// </summary>
        public bool Selected {
            get {
                return _selected;
            }
            set {
                _selected = value;
                RaisePropertyChanged("Selected");
            }
        }

        #region Designer Properties
        /// <summary>
        /// Gets the view model's Renderable.
        /// </summary>
        public override IRenderable Renderable {
            get {
                IRenderable Image = null;

                try {
                    Image = ProductItem.RenderProductItem();
                }
                catch (Exception ex) {
                    new RetailPlatform.Logging.LoggingHelper("SelectedSetImageViewModel").LogErr("Error getting renderable: {0}", ex.ToString());
                    Image = null;
                }

                return Image;
            }
        }

        /// <summary>
        /// Gets the view model's ScaleMode.
        /// </summary>
        public Stretch ImageStretch {
            get {
                return Stretch.Uniform;
            }
        }
        #endregion
    }
}
