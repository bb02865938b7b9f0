using System.ComponentModel;
using System.Windows.Media;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.TileLayout;
using ImageSource = System.Windows.Media.ImageSource;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// One picture of a WPFVisualLayout: its place on the page (the layout element, page units), the picture
    /// shown there (Image) and the product input image of the product that it stands for (ProductInputImage).
    /// </summary>
    public class VisualLayoutElement : LayoutElement, INotifyPropertyChanged
    {
        private ImageSource _image;
        private bool _isSelected;

        public VisualLayoutElement()
        {
            OnPropertyChangedEventHandler += NotifyPropertyChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IProductInputImage ProductInputImage { get; set; }

        public ImageSource Image
        {
            get { return _image; }
            set
            {
                _image = value;
                NotifyPropertyChanged("Image");
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    NotifyPropertyChanged("IsSelected");
                }
            }
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
