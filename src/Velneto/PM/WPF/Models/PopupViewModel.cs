using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.WPF.Models
{
    /// <summary>
    /// Base of the view models of the XL screens' popups (more edits, color effects): the items the popup shows, whether
    /// it is open, and the launch name a chosen item asks the screen to navigate to.
    /// </summary>
    public abstract class PopupViewModel : INotifyPropertyChanged
    {
        private ObservableCollection<object> _items = new ObservableCollection<object>();
        private bool _isOpen;
        protected LoggingHelper _logger;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raised with the launch name of the screen a popup item leads to.</summary>
        public event Action<string> NavigationRequired;

        protected PopupViewModel()
        {
            _logger = new LoggingHelper(LoggingSource);
        }

        /// <summary>The name the popup logs under.</summary>
        protected abstract string LoggingSource { get; }

        public LoggingHelper Log
        {
            get { return _logger; }
        }

        public ObservableCollection<object> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                NotifyPropertyChanged("Items");
            }
        }

        public bool IsOpen
        {
            get { return _isOpen; }
            set
            {
                _isOpen = value;
                NotifyPropertyChanged("IsOpen");
            }
        }

        public virtual void ShowPopup()
        {
            IsOpen = true;
        }

        public virtual void ClosePopup()
        {
            IsOpen = false;
        }

        protected void RaiseNavigationRequired(string launchName)
        {
            if (NavigationRequired != null)
            {
                NavigationRequired(launchName);
            }
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
