/*
 * Each entry runs in a fixed order. EnteringForm makes sure a data provider exists, empties its
 * list, shows the title and, if the provider asks, the busy state, then starts a worker. On the
 * worker, PopulateProducts hands the provider the task state and has it fill its list. On
 * completion that list is copied into ProductCollection and the busy flags are cleared. The
 * provider and the category-product map live in fields, so they are kept across entries. Choosing
 * a tile and going back both go through the provider.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.CommonXL;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.WPF.Views.ProductsXL
{
    /// <summary>
    /// Controller of the XL paper selection screen (FormPaperSelectionXL, PaperSelectionXLContainer): one tile a paper
    /// of the task's categories (State["categories"], State["media-type"]) or of its category-product map
    /// (State["CategoryProductMap"]), loaded by a data provider in the background while the view shows busy; the chosen
    /// tile's product becomes the task's current product and the task goes on with "continue".
    /// </summary>
    public class FormPaperSelectionXLController : KpkFormController, INotifyPropertyChanged
    {
        /// <summary>
        /// Made on first use by CreateDataProvider and kept for later entries.
        /// </summary>
        protected IPaperSelectionDataProvider _dataProvider;
        /// <summary>
        /// Read from State["CategoryProductMap"] only while still null. Once set, it takes priority
        /// over the categories and media type.
        /// </summary>
        protected Dictionary<string, ProductAttributes> _categoryProductMap;

        private ObservableCollection<ProductModel> _productCollection;
        private string _titleText;
        private string _productText;
        private string _busyMessage;
        private bool _indeterminateProgress;
        private bool _viewBusy;
        private readonly ICommand _productCommand;
        private readonly LoggingHelper _logger = new LoggingHelper("FormPaperSelectionXLController");

        public FormPaperSelectionXLController(Navigator navigator)
            : base(navigator)
        {
            // The predicate lets a tile's command run only with a ProductModel parameter.
            _productCommand = new DelegateCommand(ProductSelected, o => o is ProductModel);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region View properties

        /// <summary>The paper tiles shown.</summary>
        public ObservableCollection<ProductModel> ProductCollection
        {
            get { return _productCollection; }
            set { _productCollection = value; RaisePropertyChanged("ProductCollection"); }
        }

        /// <summary>The command of a paper tile: chooses its product.</summary>
        public ICommand ProductCommand
        {
            get { return _productCommand; }
        }

        public string TitleText
        {
            get { return _titleText; }
            set { _titleText = value; RaisePropertyChanged("TitleText"); }
        }

        public string ProductText
        {
            get { return _productText; }
            set { _productText = value; RaisePropertyChanged("ProductText"); }
        }

        public string BusyMessage
        {
            get { return _busyMessage; }
            set { _busyMessage = value; RaisePropertyChanged("BusyMessage"); }
        }

        public bool IndeterminateProgress
        {
            get { return _indeterminateProgress; }
            set { _indeterminateProgress = value; RaisePropertyChanged("IndeterminateProgress"); }
        }

        public bool ViewBusy
        {
            get { return _viewBusy; }
            set { _viewBusy = value; RaisePropertyChanged("ViewBusy"); }
        }

        #endregion

        #region Showing the view

        /// <summary>Asked by the view before it is shown.</summary>
        public virtual ViewChange ShouldShowForm()
        {
            // The base screen is always shown, and subclasses can override this to skip it.
            return ViewChange.AcceptShow;
        }

        /// <summary>The view is shown: its papers are loaded in the background.</summary>
        public override void EnteringForm()
        {
            if (_dataProvider == null)
            {
                _dataProvider = CreateDataProvider();
            }
            // Emptied before the worker refills it, so tiles from an earlier entry do not stay in
            // the list.
            _dataProvider.ProductModelList.Clear();
            TitleText = _dataProvider.Title;

            // The busy state and the kiosk-wide busy flag are set only when the provider asks for
            // them. PopulateProductsCompleted clears them in every case.
            if (_dataProvider.ShowBusy)
            {
                KioskBusyManager.Instance.IsBusy = true;
                BusyMessage = MediaSupport.Instance.GetTextString("Dialog.PleaseWait");
                IndeterminateProgress = true;
                ViewBusy = true;
            }

            // DoWork runs off the calling thread. RunWorkerCompleted is raised through the
            // synchronization context captured by RunWorkerAsync.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += PopulateProducts;
            worker.RunWorkerCompleted += PopulateProductsCompleted;
            worker.RunWorkerAsync();
        }

        /// <summary>The data provider of the screen's papers.</summary>
        protected virtual IPaperSelectionDataProvider CreateDataProvider()
        {
            return new PaperSelectionDataProvider();
        }

        /// <summary>Loads the papers of the task's category-product map, or else of its categories and media type.</summary>
        protected virtual void PopulateProducts(object sender, DoWorkEventArgs arg)
        {
            if (_dataProvider == null)
            {
                _dataProvider = CreateDataProvider();
            }
            // Handed over before the title and product text are read again and before any load,
            // since these may depend on the state.
            _dataProvider.ControllerState = State;
            TitleText = _dataProvider.Title;
            ProductText = _dataProvider.ProductText;

            if (_categoryProductMap == null && State.Contains("CategoryProductMap"))
            {
                _categoryProductMap = State["CategoryProductMap"] as Dictionary<string, ProductAttributes>;
            }
            // A map, once found, wins, and the categories and media type are then not read at all.
            if (_categoryProductMap != null)
            {
                _dataProvider.LoadProductData(_categoryProductMap, ProductCommand);
                return;
            }

            // Without a categories entry the provider gets null categories. Without a media type
            // it gets an empty string.
            string[] categories = null;
            if (State.Contains("categories") && State["categories"] != null)
            {
                categories = ExtractCategories(State["categories"].ToString());
            }
            string mediaType = string.Empty;
            if (State.Contains("media-type") && State["media-type"] != null)
            {
                mediaType = State["media-type"].ToString();
            }
            _dataProvider.LoadProductData(categories, mediaType, ProductCommand);
        }

        /// <summary>The papers are loaded: the view shows them.</summary>
        protected virtual void PopulateProductsCompleted(object sender, RunWorkerCompletedEventArgs arg)
        {
            // An error is only logged. The view still gets whatever the provider's list holds,
            // possibly nothing, and leaves the busy state.
            if (arg != null && arg.Error != null)
            {
                _logger.LogErr("Error loading the papers: {0}", arg.Error);
            }
            // The new collection copies the list, so later changes to the provider's list reach
            // the view only at the next completion.
            ProductCollection = new ObservableCollection<ProductModel>(_dataProvider.ProductModelList);
            ViewBusy = false;
            IndeterminateProgress = false;
            KioskBusyManager.Instance.IsBusy = false;
        }

        /// <summary>The categories of the task state's comma separated list.</summary>
        protected string[] ExtractCategories(string categories)
        {
            // For example, "a, ,b " gives ["a", "b"]: blank entries are dropped and each kept one
            // is trimmed. PopulateProducts passes only non-null state values here.
            List<string> result = new List<string>();
            foreach (string category in categories.Split(','))
            {
                if (category.Trim().Length > 0)
                {
                    result.Add(category.Trim());
                }
            }
            return result.ToArray();
        }

        #endregion

        #region Choosing

        /// <summary>A paper tile was chosen: its product becomes the task's current product, and the task goes on.</summary>
        protected virtual void ProductSelected(object o)
        {
            ProductModel product = o as ProductModel;
            // Anything but a ProductModel is ignored, matching the command's predicate.
            if (product == null)
            {
                return;
            }
            _logger.LogInfo("Paper chosen: {0}", product.ProductInfo);
            // The provider makes the product the task's current one before the task moves on.
            _dataProvider.UpdateProductSelected(product);
            Navigate("continue");
        }

        public override void HandlePrevious()
        {
            // Going back unloads the provider's product data, while the provider itself is kept
            // for a later entry.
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
