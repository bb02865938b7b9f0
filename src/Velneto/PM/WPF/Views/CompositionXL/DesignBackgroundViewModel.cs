using System.Collections.Generic;
using System.ComponentModel;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// A design background of the designs tray: the content service's background it stands for (BackgroundBaseID;
    /// the page and cover versions of a design share it as part of their IDs), the design backgrounds it offers,
    /// the page's aspect ratio, and whether it is the chosen design.
    /// </summary>
    public class DesignBackgroundViewModel : INotifyPropertyChanged
    {
        private bool _selected;

        public DesignBackgroundViewModel(string backgroundBaseID, double aspectRatio, string automationName)
        {
            BackgroundBaseID = backgroundBaseID;
            AspectRatio = aspectRatio;
            AutomationName = automationName;
        }

        public DesignBackgroundViewModel(string backgroundBaseID, string automationName)
            : this(backgroundBaseID, 1.0, automationName)
        {
        }

        public string BackgroundBaseID { get; private set; }

        public double AspectRatio { get; private set; }

        public string AutomationName { get; private set; }

        public List<DesignBackground> Backgrounds { get; set; }

        /// <summary>The file of the design's picture (of its first background).</summary>
        public string ImagePath
        {
            get { return Backgrounds != null && Backgrounds.Count > 0 ? Backgrounds[0].ImagePath : null; }
        }

        public bool ShowLayoutCount { get; set; }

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
