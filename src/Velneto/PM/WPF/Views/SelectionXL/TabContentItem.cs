using System.ComponentModel;
using System.Windows;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// A tab of the prints and enlargements screen's folder tabs: one way of grouping the customer's pictures into
    /// folders (one input source grouping)
    /// </summary>
    public class TabContentItem : INotifyPropertyChanged
    {
        private bool _tabSelected;
        private bool _useAlternateTabButtonText;
        private Visibility _tabVisible = Visibility.Visible;

        public TabContentItem(int groupIndex, string tabButtonText, string alternateTabButtonText)
        {
            GroupIndex = groupIndex;
            TabButtonText = tabButtonText;
            AlternateTabButtonText = alternateTabButtonText;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The index of the grouping (the controller's group dictionary key)</summary>
        public int GroupIndex { get; private set; }

        public string TabButtonText { get; private set; }

        /// <summary>The tab's text while a folder of it is open (e.g. back to the folders)</summary>
        public string AlternateTabButtonText { get; private set; }

        /// <summary>The text the tab shows</summary>
        public string Text
        {
            get { return _useAlternateTabButtonText ? AlternateTabButtonText : TabButtonText; }
        }

        public bool UseAlternateTabButtonText
        {
            get { return _useAlternateTabButtonText; }
            set
            {
                _useAlternateTabButtonText = value;
                RaisePropertyChanged("UseAlternateTabButtonText");
                RaisePropertyChanged("Text");
            }
        }

        public bool TabSelected
        {
            get { return _tabSelected; }
            set
            {
                _tabSelected = value;
                RaisePropertyChanged("TabSelected");
            }
        }

        public Visibility TabVisible
        {
            get { return _tabVisible; }
            set
            {
                _tabVisible = value;
                RaisePropertyChanged("TabVisible");
            }
        }

        private void RaisePropertyChanged(string propName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
