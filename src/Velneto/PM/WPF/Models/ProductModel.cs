/*
 * Holds the display data for one product entry as a bindable WPF model. Each full property's
 * setter stores its value and then calls NotifyPropertyChanged with its own name, so a bound
 * control re-reads that property. The auto-properties (ProductInfo, LayoutIndex,
 * IMultiPanelProductInstance, TextKey, PanelLayout, PanelList) raise no notification, so a bound
 * view only sees the values they had when it read them. With no constructor, every member starts
 * at its default (null, 0 or false) until a caller assigns it.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using System.Collections.Generic;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Gui.WPF.MultiPanelCropEditor;
using Velneto.RetailPlatform.MultiPanel;


namespace Velneto.PM.WPF.Models
{
    public class ProductModel : INotifyPropertyChanged
    {
        #region Data Members

        private string _automationName;
        public string AutomationName
        {
            get
            {
                return _automationName;
            }
            set
            {
                _automationName = value;

                // The string passed must match the property name exactly; a typo here would leave
                // bindings to AutomationName showing the old value while the field holds the new
                // one.
                NotifyPropertyChanged("AutomationName");
            }
        }

        private string _imageKey;
        public string ImageKey
        {
            get
            {
                return _imageKey;
            }
            set
            {
                _imageKey = value;

                NotifyPropertyChanged("ImageKey");
            }
        }

        private string _nameText;
        public string NameText
        {
            get
            {
                return _nameText;
            }
            set
            {
                _nameText = value;

                NotifyPropertyChanged("NameText");
            }
        }

        private string _descriptionText;
        public string DescriptionText
        {
            get
            {
                return _descriptionText;
            }
            set
            {
                _descriptionText = value;

                NotifyPropertyChanged("DescriptionText");
            }
        }

        private string _sizeText;
        public string SizeText
        {
            get
            {
                return _sizeText;
            }
            set
            {
                _sizeText = value;

                NotifyPropertyChanged("SizeText");
            }
        }

        private string _priceText;
        public string PriceText
        {
            get
            {
                return _priceText;
            }
            set
            {
                _priceText = value;

                NotifyPropertyChanged("PriceText");
            }
        }

        private string _serviceLevelText;
        public string ServiceLevelText
        {
            get
            {
                return _serviceLevelText;
            }
            set
            {
                _serviceLevelText = value;

                NotifyPropertyChanged("ServiceLevelText");
            }
        }

        /// <summary>
        /// Raising the change here lets a command assigned after the view has bound still reach the
        /// bound control.
        /// </summary>
        private ICommand _selectProductCommand;
        public ICommand SelectProductCommand
        {
            get
            {
                return _selectProductCommand;
            }
            set
            {
                _selectProductCommand = value;

                NotifyPropertyChanged("SelectProductCommand");
            }
        }

        /// <summary>
        /// Defaults to 0 until set, so an unassigned model and the first product share the same
        /// index value.
        /// </summary>
        private int _productIndex;

        public int ProductIndex
        {
            get
            {
                return _productIndex;
            }
            set
            {
                _productIndex = value;

                NotifyPropertyChanged("ProductIndex");
            }
        }

        /// <summary>
        /// Kept apart from ServiceLevelText: neither setter updates the other, so callers must set
        /// both to keep the number and its text in step.
        /// </summary>
        private int _serviceLevel;
        public int ServiceLevel
        {
            get
            {
                return _serviceLevel;
            }
            set
            {
                _serviceLevel = value;

                NotifyPropertyChanged("ServiceLevel");
            }
        }

        private string _category;
        public string Category
        {
            get
            {
                return _category;
            }
            set
            {
                _category = value;

                NotifyPropertyChanged("Category");
            }
        }

        /// <summary>
        /// Starts as false until a caller sets it.
        /// </summary>
        private bool _limitedSizesAvailable;
        public bool LimitedSizesAvailable
        {
            get
            {
                return _limitedSizesAvailable;
            }
            set
            {
                _limitedSizesAvailable = value;

                NotifyPropertyChanged("LimitedSizesAvailable");
            }
        }

        //a generic place to store product specific info.
        public object ProductInfo { get; set; }

        // a layout of a multi-panel product (the multi-panel compositions' layout tray): the product instance,
        // the index of the layout among its layouts, its panels and their print panel description, its text key
        public int LayoutIndex { get; set; }
        /// <summary>
        /// Like the other auto-properties in this group, reassigning it raises no PropertyChanged,
        /// so a view bound to it is not refreshed by the change.
        /// </summary>
        public IMultiPanelProductInstance IMultiPanelProductInstance { get; set; }
        public string TextKey { get; set; }
        public PrintPanelLayoutDescription PanelLayout { get; set; }
        public List<IPanel> PanelList { get; set; }

        #endregion

        /// <summary>
        /// Stays null while no handler is attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every notifying setter funnels through here after storing its field, so the event fires
        /// with the new value already readable.
        /// </summary>
        protected void NotifyPropertyChanged(String propertyName)
        {
            // With no subscribers the event is null, and invoking it would throw, so a model used
            // before binding simply skips the notification.
            if (PropertyChanged != null)
            {
                // Passes this model as sender so a handler bound to several products can tell
                // which one changed.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
