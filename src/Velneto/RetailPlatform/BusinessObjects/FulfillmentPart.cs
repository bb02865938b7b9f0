using System.ComponentModel;

namespace Velneto.RetailPlatform.BusinessObjects
{
    /// <summary>
    /// One part of an order on the order station's print tower and consumer order status displays: the prints of the
    /// order that go to one part (Name, e.g. the prints of one printer group), how many were ordered and completed, and
    /// the output location (tray) they come out at, 0 while none is known. The displays follow its changes.
    /// </summary>
    public class FulfillmentPart : INotifyPropertyChanged
    {
        private string _name;
        private int _ordered;
        private int _completed;
        private int _outputLocation;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name
        {
            get { return _name; }
            set { _name = value; RaisePropertyChanged("Name"); }
        }

        public int Ordered
        {
            get { return _ordered; }
            set { _ordered = value; RaisePropertyChanged("Ordered"); }
        }

        public int Completed
        {
            get { return _completed; }
            set { _completed = value; RaisePropertyChanged("Completed"); }
        }

        public int OutputLocation
        {
            get { return _outputLocation; }
            set { _outputLocation = value; RaisePropertyChanged("OutputLocation"); }
        }

        private void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
