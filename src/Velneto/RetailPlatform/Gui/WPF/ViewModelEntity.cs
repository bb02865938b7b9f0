using System.ComponentModel;

namespace Velneto.RetailPlatform.Gui.WPF
{
    /// <summary>
    /// Base of the WPF view models (MessageBoxModel): raises PropertyChanged for the bindings of their views.
    /// </summary>
    public abstract class ViewModelEntity : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
