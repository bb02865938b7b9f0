using System.ComponentModel;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// A background style of a page (design, texture, picture) in the background tray's style selector: its text
    /// key, its automation name, and whether it is the chosen style.
    /// </summary>
    public class BackgroundStyleViewModel : INotifyPropertyChanged
    {
        private bool _selected;

        public BackgroundStyle Style { get; set; }

        public string NameKey { get; set; }

        public string AutomationName { get; set; }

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
