/*
 * Holds the bindable state of one quantity control: its identifier, product text key, quantity
 * with its minimum and maximum, selection and visibility flags, and the extra sizes a more button
 * can reveal. Each settable property stores the value and then raises a change notification under
 * its own name through RaisePropertyChanged from ContentItem. It does not compare with the old
 * value, so every assignment notifies even when nothing changed. IsPosterSize and AutomationName
 * are computed on each read and raise no notification of their own.
 */
#region Using Directives
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

#endregion

namespace Velneto.PM.WPF.Models
{
    public class QuantityControlModel : ContentItem, IVisibility
    {
        #region Member Variables/Constants

        /// <summary>
        /// This is the upper limit until MaxQuantity is set; nothing in this class keeps Quantity
        /// between MinQuantity and MaxQuantity.
        /// </summary>
        private const int DEFAULT_MAX_QUANTITY = 999;

        private QuantityControlId _controlIdentifier;

        private int _quantity;

        private int _minQuantity;

        private string _textKey = "";

        private int _maxQuantity = DEFAULT_MAX_QUANTITY;

        private bool _selected;

        private bool _visible;

        private bool _moreSizesAvail;

        private ObservableCollection<object> _moreSizesProducts = new ObservableCollection<object>();

        private bool _moreSizesProductsAreVisible;

        private List<string> _posterSizes;

        private ICommand _quantityCommand;

        private ICommand _moreButtonCommand;
        #endregion

        #region Constructors/Destructor

        public QuantityControlModel()
        {
        }

        /// <summary>
        /// IsPosterSize searches this list for ProductTextKey; the parameterless constructor leaves
        /// it null.
        /// </summary>
        public QuantityControlModel(List<string> posterSizes)
        {
            _posterSizes = posterSizes;
        }
        #endregion

        #region Properties

        public ICommand QuantityCommand
        {
            get { return _quantityCommand; }
            set
            {
                _quantityCommand = value;

                RaisePropertyChanged("QuantityCommand");
            }
        }

        public ICommand MoreButtonCommand
        {
            get { return _moreButtonCommand; }
            set
            {
                _moreButtonCommand = value;

                RaisePropertyChanged("MoreButtonCommand");
            }
        }
        /// <summary>
        /// Derived from the string form of ControlIdentifier, whose setter raises only
        /// ControlIdentifier, so bindings on this name are not told of the change.
        /// </summary>
        public string AutomationName
        {
            get
            {
                return _controlIdentifier.ToString();
            }
        }

        public QuantityControlId ControlIdentifier
        {
            get { return _controlIdentifier; }
            set 
            {
                _controlIdentifier = value;
                
                RaisePropertyChanged("ControlIdentifier");
            }
        }

        public string ProductTextKey
        {
            get { return _textKey; }
            set 
            { 
                _textKey = value;

                RaisePropertyChanged("ProductTextKey");
            }
        }

        public int Quantity
        {
            get { return _quantity; }
            set 
            {
                _quantity = value;

                RaisePropertyChanged("Quantity");
            }
        }

        public int MinQuantity
        {
            get { return _minQuantity; }
            set 
            {
                _minQuantity = value;

                RaisePropertyChanged("MinQuantity");
            }
        }

        public int MaxQuantity
        {
            get { return _maxQuantity; }
            set 
            {
                _maxQuantity = value;

                RaisePropertyChanged("MaxQuantity");
            }
        }

        public bool IsSelected
        {
            get { return _selected; }
            set 
            {
                _selected = value;

                RaisePropertyChanged("IsSelected");
            }
        }

        public bool IsMoreSizes
        {
            get { return _moreSizesAvail; }
            set
            {
                _moreSizesAvail = value;

                RaisePropertyChanged("IsMoreSizes");
            }
        }

        /// <summary>
        /// Replacing the collection notifies bindings, while items added to the existing collection
        /// are reported by the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<object> MoreSizesProducts
        {
            get 
            {
                return _moreSizesProducts; 
            }
            set 
            {
                _moreSizesProducts = value;

                RaisePropertyChanged("MoreSizesProducts");
            }
        }

        public bool MoreSizesProductsAreVisible
        {
            get
            {
                return _moreSizesProductsAreVisible;
            }
            set
            {
                _moreSizesProductsAreVisible = value;

                RaisePropertyChanged("MoreSizesProductsAreVisible");
            }
        }

        /// <summary>
        /// Returns false when no poster-size list was given. Otherwise it does an exact,
        /// case-sensitive List.Contains match of ProductTextKey, and changing ProductTextKey does
        /// not notify this property.
        /// </summary>
        public bool IsPosterSize
        {
            get
            {
                if (_posterSizes == null)
                {
                    return false;
                }
                return _posterSizes.Contains(ProductTextKey);
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set 
            {
                _visible = value;

                RaisePropertyChanged("Visible");
            }
        }
        #endregion
    }
}
