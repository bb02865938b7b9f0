using System;
using System.Windows;
using System.Windows.Controls;


namespace Velneto.PM.WPF.Views.ProductsXL
{
    /// <summary>
    /// Interaction logic for ProductSelectionXLContainer.xaml
    /// </summary>
    public partial class ProductSelectionXLContainer : UserControl
    {
        #region Construction / Destruction
        /// <summary>
        /// Class constructor.
        /// </summary>
        public ProductSelectionXLContainer()
        {
            this.InitializeComponent();
            this.Loaded += ProductSelectionXLContainer_Loaded;
        } 

        /// <summary>
        /// Loads the product selector control once the container has been loaded.
        /// </summary>
        void ProductSelectionXLContainer_Loaded(object sender, RoutedEventArgs e)
        {
            _productSelectorControl.Content = GetProductSelectorControl();
            this.Loaded -= ProductSelectionXLContainer_Loaded;
        }

        /// <summary>
        /// Determines the correct UI control to load, based on the type of product passed in
        /// and returns it.
        /// </summary>
        Object GetProductSelectorControl()
        {
            Object ctrl = null;

            // Get product type from controller.
            var controller = DataContext as FormProductSelectionXLController;
            if (controller != null && !string.IsNullOrEmpty(controller.ProductType))
            { 
                switch (controller.ProductType)
                {
                    
                    case "MultiPanel":
                    default:
                        ctrl = new MultiPanelProductSelectorControl();
                        break;
                   
                }
            }
                
            return ctrl;
        }
        #endregion
    }
}
