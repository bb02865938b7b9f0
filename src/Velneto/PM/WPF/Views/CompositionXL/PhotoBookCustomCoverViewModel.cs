using System.ComponentModel;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// A custom cover tile of the photo book's cover selection: the book cover's id, the path of its preview
    /// glyph, and whether it is the selected cover.
    /// </summary>
    public class PhotoBookCustomCoverViewModel : INotifyPropertyChanged
    {
        private bool _selected;

        public PhotoBookCustomCoverViewModel(string coverId, string previewGlyphPath)
        {
            CoverId = coverId;
            PreviewGlyphPath = previewGlyphPath;
        }

        public string CoverId { get; private set; }

        public string PreviewGlyphPath { get; private set; }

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
