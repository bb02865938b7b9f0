using System.ComponentModel;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.WPF.Models;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// The quantity selector of the prints and enlargements screen: how many prints of the selected picture are
    /// ordered in its size, the size's name, the task's default size, and whether a picture is selected
    /// (the properties of QuantitySelectorProperty)
    /// </summary>
    public class QuantitySelectorViewModel : INotifyPropertyChanged
    {
        private int _quantity;
        private string _defaultProductSize;
        private string _productTextKey;
        private bool _selected;

        public QuantitySelectorViewModel(State state)
        {
            State = state;
            if (state != null && state.Contains("default-product"))
            {
                _defaultProductSize = state["default-product"] as string;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public State State { get; private set; }

        public int Quantity
        {
            get { return _quantity; }
            set
            {
                _quantity = value;
                RaisePropertyChanged(QuantitySelectorProperty.QUANTITY, "Quantity");
            }
        }

        public string DefaultProductSize
        {
            get { return _defaultProductSize; }
            set
            {
                _defaultProductSize = value;
                RaisePropertyChanged(QuantitySelectorProperty.DEFAULT_PRODUCT_SIZE, "DefaultProductSize");
            }
        }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                RaisePropertyChanged(QuantitySelectorProperty.SELECTED, "Selected");
            }
        }

        public string ProductTextKey
        {
            get { return _productTextKey; }
            set
            {
                _productTextKey = value;
                RaisePropertyChanged(QuantitySelectorProperty.PRODUCT_TEXT_KEY, "ProductTextKey");
            }
        }

        /// <summary>The property of the selector that changed last</summary>
        public QuantitySelectorProperty LastChangedProperty { get; private set; }

        private void RaisePropertyChanged(QuantitySelectorProperty property, string propName)
        {
            LastChangedProperty = property;
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
