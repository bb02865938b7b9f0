using System.ComponentModel;

namespace Velneto.PM.WPF.Models
{
    /// <summary>
    /// A colour tile of the colour trays (picture and texture tints, card and text colours): the colour, its name
    /// and whether it is the selected one.
    /// </summary>
    public class ColorSelectionViewModel : INotifyPropertyChanged
    {
        private bool _selected;

        public ColorSelectionViewModel(string colorName, System.Drawing.Color color)
        {
            ColorName = colorName;
            Color = color;
        }

        public string ColorName { get; private set; }

        public System.Drawing.Color Color { get; private set; }

        /// <summary>The colour as the drawing code takes it (the session state keeps it so).</summary>
        public System.Drawing.Color DrawingColor
        {
            get { return Color; }
        }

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
