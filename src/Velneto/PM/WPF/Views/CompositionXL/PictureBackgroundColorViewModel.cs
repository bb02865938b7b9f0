using System.ComponentModel;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// A colour treatment of a picture background (original, soft colour, B/W, sepia, custom tint) in the
    /// background tray: its text key and whether it is the chosen one.
    /// </summary>
    public class PictureBackgroundColorViewModel : INotifyPropertyChanged
    {
        private bool _selected;

        public PictureBackgroundColorViewModel(PictureBackgroundColorType colorType, string nameKey)
        {
            ColorType = colorType;
            NameKey = nameKey;
        }

        public PictureBackgroundColorType ColorType { get; private set; }

        public string NameKey { get; private set; }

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
