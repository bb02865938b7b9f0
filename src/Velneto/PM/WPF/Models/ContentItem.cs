using System.ComponentModel;
using System.Windows.Input;

namespace Velneto.PM.WPF.Models
{
    /// <summary>
    /// Base of the items the XL screens' item lists show (a quantity control, an edit button): the command the item
    /// runs when touched, and the change notification of its properties.
    /// </summary>
    public abstract class ContentItem : INotifyPropertyChanged
    {
        private ICommand _command;

        public event PropertyChangedEventHandler PropertyChanged;

        public ICommand Command
        {
            get { return _command; }
            set
            {
                _command = value;
                RaisePropertyChanged("Command");
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
