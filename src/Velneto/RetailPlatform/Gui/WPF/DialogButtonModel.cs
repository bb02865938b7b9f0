using System.ComponentModel;
using System.Windows.Input;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WPF
{
    /// <summary>
    /// One button of a KioskMessageContainerXL: its graphic and label keys, the value ButtonPressed takes when it is
    /// pressed, whether it is the primary button, and the command the dialog runs for it.
    /// </summary>
    public class DialogButtonModel : INotifyPropertyChanged
    {
        private ICommand _command;

        public event PropertyChangedEventHandler PropertyChanged;

        public DialogButtonModel(int index, string buttonDatabaseKey, string labelDatabaseKey, bool isPrimary)
        {
            Index = index;
            ButtonDatabaseKey = buttonDatabaseKey;
            LabelDatabaseKey = labelDatabaseKey;
            IsPrimary = isPrimary;
        }

        /// <summary>The value of ButtonPressed when this button is pressed.</summary>
        public int Index { get; private set; }
        public string ButtonDatabaseKey { get; private set; }
        public string LabelDatabaseKey { get; private set; }
        public bool IsPrimary { get; private set; }

        /// <summary>The label: the text of LabelDatabaseKey (the key itself where the text database has none).</summary>
        public string Label
        {
            get { return MediaSupport.Instance.GetTextString(LabelDatabaseKey); }
        }

        public ICommand Command
        {
            get { return _command; }
            set
            {
                _command = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Command"));
            }
        }
    }
}
