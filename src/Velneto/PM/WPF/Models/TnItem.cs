namespace Velneto.PM.WPF.Models
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Media.Imaging;
    using Velneto.PM.MIKEObjects;
    using Velneto.RetailPlatform.Imaging.ImageObjects;

    /// <summary>
    /// TnItem is a thumbnail of the thumbnail trays (prints and enlargements, edit management): its place in the
    /// tray, its type, quantity and selection, and whether its thumbnail has been rendered. TnProduct (a product
    /// thumbnail) overrides the members that come from its product.
    /// </summary>
    public class TnItem : INotifyPropertyChanged
    {
        /// <summary>Render size of the crop viewer's image.</summary>
        protected const uint CROP_IMAGE_SIZE = 600;

        /// <summary>Render size of the product viewer's image.</summary>
        protected const uint PRODUCT_IMAGE_SIZE = 800;

        /// <summary>A thumbnail render has been submitted.</summary>
        protected bool _thumbnailRequested;

        /// <summary>The submitter id of the thumbnail render.</summary>
        protected string _tnRenderQid;

        /// <summary>The thumbnail left the view: its pending thumbnail render is not submitted.</summary>
        protected bool _removedFromView;

        /// <summary>The quantity of a thumbnail without a product.</summary>
        protected int _quantity;

        private int _index;
        private bool _largeVersion;
        private bool _thumbnailLoaded;
        private bool _selected;
        private bool _selectable = true;
        private Visibility _checkBoxVisibility = Visibility.Hidden;
        private BitmapSource _checkBox;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>The kind of thumbnail (product, video, folder).</summary>
        public TnType ThumbNailType { get; set; }

        /// <summary>The place of the thumbnail in its tray.</summary>
        public int Index
        {
            get { return _index; }
            set
            {
                _index = value;
                NotifyPropertyChanged("Index");
            }
        }

        /// <summary>The tray shows large thumbnails.</summary>
        public bool LargeVersion
        {
            get { return _largeVersion; }
            set
            {
                _largeVersion = value;
                NotifyPropertyChanged("LargeVersion");
            }
        }

        /// <summary>The thumbnail's image has been rendered (or could not be).</summary>
        public bool ThumbnailLoaded
        {
            get { return _thumbnailLoaded; }
            set
            {
                _thumbnailLoaded = value;
                NotifyPropertyChanged("ThumbnailLoaded");
            }
        }

        /// <summary>The render queue the thumbnails' renders go to.</summary>
        public IRenderQueue RenderQ
        {
            get { return RenderThread.Queue; }
        }

        public virtual ProductInstanceIdentifier ProdInstanceID
        {
            get { return null; }
        }

        public virtual IProductInstance ProductInstance
        {
            get { return null; }
        }

        public virtual bool ThumbnailSelected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                NotifyPropertyChanged("ThumbnailSelected");
            }
        }

        public virtual bool Selectable
        {
            get { return _selectable; }
            set
            {
                _selectable = value;
                NotifyPropertyChanged("Selectable");
            }
        }

        public virtual Visibility CheckBoxVisibility
        {
            get { return _checkBoxVisibility; }
            set
            {
                _checkBoxVisibility = value;
                NotifyPropertyChanged("CheckBoxVisibility");
            }
        }

        public virtual BitmapSource CheckBox
        {
            get { return _checkBox; }
            set
            {
                _checkBox = value;
                NotifyPropertyChanged("CheckBox");
            }
        }

        public virtual int Quantity
        {
            get { return _quantity; }
            set
            {
                _quantity = value;
                NotifyPropertyChanged("Quantity");
            }
        }
    }
}
