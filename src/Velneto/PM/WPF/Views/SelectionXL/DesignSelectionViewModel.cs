using System.ComponentModel;
using Velneto.RetailPlatform.ContentServiceClient;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// A design of the border designs tray (BorderBackgroundHelper.DesignCollection): the content it stands for, its
    /// name, its picture, the number of picture holes it has, the background it puts on the product, and whether it
    /// is the chosen design.
    /// </summary>
    public class DesignSelectionViewModel : INotifyPropertyChanged
    {
        private bool _selected;

        public DesignSelectionViewModel(ContentInfo contentInfo, string designId, string imagePath, int imageHoleCount)
        {
            ContentInfo = contentInfo;
            DesignId = designId;
            ImagePath = imagePath;
            ImageHoleCount = imageHoleCount;
        }

        public ContentInfo ContentInfo { get; private set; }

        public string DesignId { get; private set; }

        public string ImagePath { get; private set; }

        public int ImageHoleCount { get; private set; }

        public IBackground Background { get; set; }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs("Selected"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
