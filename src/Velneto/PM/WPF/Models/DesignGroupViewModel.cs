using System.Collections.Generic;
using System.ComponentModel;
using Velneto.PM.WPF.Views.CompositionXL;
using Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.PM.WPF.Models
{
    /// <summary>
    /// A group of design backgrounds in the background trays' category list (the current theme, all designs, a
    /// group of the content service): its label, the content filters that select its designs, and whether it is
    /// the chosen group.
    /// </summary>
    public class DesignGroupViewModel : INotifyPropertyChanged
    {
        private bool _selected;

        public DesignBackgroundCategory DesignCategory { get; set; }

        public string Label { get; set; }

        public string AutomationName { get; set; }

        /// <summary>The content service filters of the group's designs (null: no filter of its own).</summary>
        public List<Filter> Filters { get; set; }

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
