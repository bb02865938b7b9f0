using System.ComponentModel;

namespace Velneto.PM.Views.MainScreenCommon
{
    /// <summary>
    /// What a button of the new main screen shows (its text key); the button follows a change of it
    /// (the cart button's text on a language change).
    /// </summary>
    public class ButtonDescriptor : INotifyPropertyChanged
    {
        private string _textKey;

        public event PropertyChangedEventHandler PropertyChanged;

        public string TextKey
        {
            get { return _textKey; }
            set
            {
                _textKey = value;
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("TextKey"));
                }
            }
        }
    }
}
