using System.ComponentModel;
using Velneto.PM.WPF.Views.CompositionXL;
using Velneto.PM.WPF.Views.SelectionXL;

namespace Velneto.PM.WPF.Models
{
    /// <summary>
    /// A tile of the collage background trays that can be the chosen one (Selected), the base of the style,
    /// picture colour and design tiles.
    /// </summary>
    public abstract class CollageBackgroundChoiceViewModel : INotifyPropertyChanged
    {
        private bool _selected;

        public string Label { get; set; }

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

    /// <summary>A background style of the collage (texture, design, picture) in the style selector.</summary>
    public class CollageBackgroundStyleViewModel : CollageBackgroundChoiceViewModel
    {
        public CollageBackgroundStyleViewModel(Velneto.PM.WPF.Views.SelectionXL.CollageBackgroundStyle style)
        {
            Style = style;
        }

        public Velneto.PM.WPF.Views.SelectionXL.CollageBackgroundStyle Style { get; private set; }
    }

    /// <summary>A colour treatment of the collage's picture background (original, soft colour, B/W, sepia, custom tint).</summary>
    public class CollagePictureBackgroundColorViewModel : CollageBackgroundChoiceViewModel
    {
        public CollagePictureBackgroundColorViewModel(Velneto.PM.WPF.Views.CompositionXL.CollagePictureBackgroundColorType colorType)
        {
            ColorType = colorType;
        }

        public Velneto.PM.WPF.Views.CompositionXL.CollagePictureBackgroundColorType ColorType { get; private set; }
    }

    /// <summary>A design background of the collage's theme in the designs tray.</summary>
    public class CollageDesignBackgroundViewModel : CollageBackgroundChoiceViewModel
    {
        public CollageDesignBackgroundViewModel(IDesignBackground design)
        {
            Design = design;
        }

        public IDesignBackground Design { get; private set; }
    }
}
