using System.ComponentModel;
using Velneto.RetailPlatform.ContentServiceClient;

namespace Velneto.PM.WPF.Models
{
    /// <summary>
    /// A theme tile of the theme trays (photo book, calendar): the content theme, its label and picture, whether
    /// it is the selected one, and the custom cover and layout style that its combo definition sets.
    /// </summary>
    public class ThemeViewModel : INotifyPropertyChanged
    {
        private bool _selected;

        public ThemeViewModel(ITheme theme, string automationName)
        {
            Theme = theme;
            AutomationName = automationName;
        }

        /// <summary>The content theme (its backgrounds are the book's page backgrounds).</summary>
        public ITheme Theme { get; private set; }

        /// <summary>The calendar theme, where the tile stands for one.</summary>
        public ICalendarTheme CalendarTheme { get; set; }

        public string Label { get; set; }

        /// <summary>The path of the tile's picture.</summary>
        public string ImagePath { get; set; }

        /// <summary>The cover that goes with the theme, if any.</summary>
        public string CustomCoverID { get; set; }

        /// <summary>The layout style that the theme's pages get, if any.</summary>
        public string LayoutStyleID { get; set; }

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
