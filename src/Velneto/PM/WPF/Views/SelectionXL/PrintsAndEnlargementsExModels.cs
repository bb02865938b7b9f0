using System.Collections.Generic;
using System.ComponentModel;
using Velneto.PM.WPF.Models;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// The grouping the prints and enlargements screen's view buttons ask for: the capture device's first grouping
    /// (its folders), its second (its dates), or one folder of all the pictures.
    /// </summary>
    public enum Grouping { Folder, Date, AllPictures }

    /// <summary>
    /// The screen found its folders (none: no picture to show); printsInTray: the order already holds prints.
    /// </summary>
    public delegate void FoldersFoundHandler(int numFound, bool printsInTray);

    /// <summary>
    /// A size of the sizes panel of the picture selected: the size, and the product of the picture in that size
    /// when the order has one.
    /// </summary>
    public class SizesPanelItemViewModel : INotifyPropertyChanged
    {
        private ProductViewModel _product;

        public SizesPanelItemViewModel(MoreSizesProductModel size)
        {
            Size = size;
        }

        public MoreSizesProductModel Size { get; private set; }

        public string ProductID
        {
            get { return Size.ProductTextKey; }
        }

        /// <summary>The picture in this size; none until one is ordered</summary>
        public ProductViewModel Product
        {
            get { return _product; }
            set
            {
                _product = value;
                RaisePropertyChanged("Product");
                RaisePropertyChanged("Quantity");
            }
        }

        public int Quantity
        {
            get { return _product == null ? 0 : _product.Quantity; }
        }

        public void RefreshQuantity()
        {
            RaisePropertyChanged("Quantity");
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propName));
            }
        }
    }

    /// <summary>
    /// The tiles of a scrolled list (the folder contents) and the window of them on screen, the ones whose
    /// thumbnails are wanted.
    /// </summary>
    public class ImageWindowCache
    {
        private readonly List<ImageDataViewModel> _images = new List<ImageDataViewModel>();

        public IList<ImageDataViewModel> Images
        {
            get { return _images; }
        }

        public int FirstImage { get; set; }

        public int WindowSize { get; set; }

        public void InsertImage(ImageDataViewModel image, int index)
        {
            _images.Insert(System.Math.Max(0, System.Math.Min(index, _images.Count)), image);
        }

        /// <summary>The tiles on screen</summary>
        public IEnumerable<ImageDataViewModel> ImagesInWindow
        {
            get
            {
                int count = WindowSize > 0 ? WindowSize : _images.Count;
                for (int i = System.Math.Max(0, FirstImage); i < _images.Count && i < FirstImage + count; i++)
                {
                    yield return _images[i];
                }
            }
        }
    }
}
