using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.CommonXL;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.WPF.Views.ProductsXL
{
    /// <summary>
    /// Controller of the XL product selection screen (FormProductSelectionXL, ProductSelectionXLContainer): one tile a
    /// product of the view's categories and media types (its Categories/MediaTypes attributes, else the task state's
    /// "categories"/"media-type"), loaded in the background by the data provider of the view's ProductType; the chosen
    /// tile's product becomes the task's current product and the task goes on with "continue".
    /// </summary>
    public class FormProductSelectionXLController : KpkFormController, FormProductSelectionXL.IController, INotifyPropertyChanged
    {
        protected IProductSelectionDataProvider _dataProvider;

        private ObservableCollection<ProductModel> _productCollection;
        private string _titleText;
        private string _subTitleText;
        private string _busyMessage;
        private bool _viewBusy;
        private readonly ICommand _productCommand;
        private readonly LoggingHelper _logger = new LoggingHelper("FormProductSelectionXLController");

        public FormProductSelectionXLController(Navigator navigator)
            : base(navigator)
        {
            _productCommand = new DelegateCommand(ProductSelected, o => o is ProductModel);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region FormProductSelectionXL.IController

        /// <summary>The kind of product chosen (a ProductSelectionType name).</summary>
        public string ProductType { get; set; }

        /// <summary>The product categories, comma separated.</summary>
        public string Categories { get; set; }

        /// <summary>The media types the products print on.</summary>
        public string MediaTypes { get; set; }

        /// <summary>The view is shown: its products are loaded in the background.</summary>
        public override void EnteringForm()
        {
            if (_dataProvider == null)
            {
                _dataProvider = CreateDataProvider();
            }
            if (_dataProvider.ShowBusy)
            {
                KioskBusyManager.Instance.IsBusy = true;
                BusyMessage = MediaSupport.Instance.GetTextString("Dialog.PleaseWait");
                ViewBusy = true;
            }

            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += PopulateProducts;
            worker.RunWorkerCompleted += PopulateProductsCompleted;
            worker.RunWorkerAsync();
        }

        #endregion

        #region View properties

        /// <summary>The product tiles shown.</summary>
        public ObservableCollection<ProductModel> ProductCollection
        {
            get { return _productCollection; }
            set { _productCollection = value; RaisePropertyChanged("ProductCollection"); }
        }

        /// <summary>The command of a product tile: chooses its product.</summary>
        public ICommand ProductCommand
        {
            get { return _productCommand; }
        }

        public string TitleText
        {
            get { return _titleText; }
            set { _titleText = value; RaisePropertyChanged("TitleText"); }
        }

        public string SubTitleText
        {
            get { return _subTitleText; }
            set { _subTitleText = value; RaisePropertyChanged("SubTitleText"); }
        }

        public string BusyMessage
        {
            get { return _busyMessage; }
            set { _busyMessage = value; RaisePropertyChanged("BusyMessage"); }
        }

        public bool ViewBusy
        {
            get { return _viewBusy; }
            set { _viewBusy = value; RaisePropertyChanged("ViewBusy"); }
        }

        #endregion

        #region Loading

        /// <summary>Asked by the view before it is shown.</summary>
        public virtual ViewChange ShouldShowForm()
        {
            return ViewChange.AcceptShow;
        }

        /// <summary>The data provider of the view's product type: the panel products have their own.</summary>
        protected virtual IProductSelectionDataProvider CreateDataProvider()
        {
            ProductSelectionType productType;
            if (string.IsNullOrEmpty(ProductType) || !Enum.TryParse(ProductType, true, out productType))
            {
                return new ProductSelectionDataProvider();
            }
            switch (productType)
            {
                case ProductSelectionType.SinglePanel:
                case ProductSelectionType.CustomPanel:
                case ProductSelectionType.CollagePanel:
                case ProductSelectionType.MultiplePhotoPanels:
                    return new PanelProductSelectionDataProvider(productType);
                default:
                    return new ProductSelectionDataProvider(productType);
            }
        }

        /// <summary>Loads the products of the view's (else the task state's) categories and media types.</summary>
        protected virtual void PopulateProducts(object sender, DoWorkEventArgs arg)
        {
            if (_dataProvider == null)
            {
                _dataProvider = CreateDataProvider();
            }
            _dataProvider.ControllerState = State;

            string categories = Categories;
            if (categories == null && State.Contains("categories") && State["categories"] != null)
            {
                categories = State["categories"].ToString();
            }
            string mediaTypes = MediaTypes;
            if (mediaTypes == null && State.Contains("media-type") && State["media-type"] != null)
            {
                mediaTypes = State["media-type"].ToString();
            }
            MIKE mike = SessionManager.Instance.GetTaskSession(State.TaskId).GetBusinessObject("mike") as MIKE;
            string applicationName = State.Contains("application-name") ? (string)State["application-name"] : null;

            _dataProvider.LoadProductData(categories == null ? null : categories.Split(','), mediaTypes, mike, applicationName, ProductCommand);
        }

        /// <summary>The products are loaded: the view shows them under the provider's titles.</summary>
        protected virtual void PopulateProductsCompleted(object sender, RunWorkerCompletedEventArgs arg)
        {
            if (arg != null && arg.Error != null)
            {
                _logger.LogErr("Error loading the products: {0}", arg.Error);
            }
            TitleText = _dataProvider.Title;
            SubTitleText = _dataProvider.SubTitle;
            ProductCollection = new ObservableCollection<ProductModel>(_dataProvider.ProductModelList ?? new System.Collections.Generic.List<ProductModel>());
            ViewBusy = false;
            KioskBusyManager.Instance.IsBusy = false;
        }

        #endregion

        #region Choosing

        /// <summary>A product tile was chosen: its product becomes the task's current product, and the task goes on.</summary>
        protected virtual void ProductSelected(object o)
        {
            ProductModel product = o as ProductModel;
            if (product == null)
            {
                return;
            }
            _logger.LogInfo("Product chosen: {0}", product.ProductInfo);
            _dataProvider.UpdateProductSelected(product);
            Navigate("continue");
        }

        public override void HandlePrevious()
        {
            if (_dataProvider != null)
            {
                _dataProvider.UnloadProductData();
            }
            base.HandlePrevious();
        }

        #endregion

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
