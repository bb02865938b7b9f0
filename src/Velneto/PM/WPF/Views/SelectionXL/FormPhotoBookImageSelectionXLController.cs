using System;
using System.Collections.Generic;
using System.Windows.Input;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>Asks the screen to show the best fit window (too few, too many or no pictures for the book).</summary>
    public delegate void LaunchBestFitWindowHandler(BestFitModel model);

    /// <summary>
    /// Base controller of the XL photo book image selection (the simple picture book's over it): the pictures picked
    /// for the task's photo book (the product of State "default-product" in MIKE, made on entering where the task has
    /// none), at most as many as the book takes; Continue fills the book with them, a picture a page, balances it
    /// and navigates "continue". The best fit window's Continue does the same, its Get More Pictures goes back to picking.
    /// </summary>
    public class FormPhotoBookImageSelectionXLController : FormCommonImageSelectionController
    {
        protected const string CONFIG_KEY_PB = "PhotoBookPrivateSettings";

        protected LoggingHelper _logger = new LoggingHelper("FormPhotoBookImageSelectionXLController");
        protected MIKE _mike;
        protected IPhotoBookProductInstance _pbProdInstance;
        protected string _defaultProductID;
        protected string _productDestination;
        protected int _currentNumberOfPagesInBook;
        protected int _currentNumberOfPagesInDuplexBook;

        private bool _viewBusy;
        private int _currentNumPages;
        private bool _allowAdditionalPages;

        public FormPhotoBookImageSelectionXLController(Navigator navigator)
            : base(navigator)
        {
            PhotoBookSortType = PhotoBookSortType.InputSortChronological;
            ContinueCommand = new RpDelegateCommand(o => FinishHandleAction(), o => true);
            GetMorePicturesCommand = new RpDelegateCommand(o => ViewBusy = false, o => true);
        }

        public event LaunchBestFitWindowHandler LaunchBestFitWindow;

        /// <summary>The best fit window's Continue: the book is made of the pictures picked.</summary>
        public ICommand ContinueCommand { get; private set; }

        /// <summary>The best fit window's Get More Pictures: back to picking.</summary>
        public ICommand GetMorePicturesCommand { get; private set; }

        public bool ViewBusy
        {
            get { return _viewBusy; }
            set
            {
                _viewBusy = value;
                RaisePropertyChanged("ViewBusy");
            }
        }

        /// <summary>The number of pages the picked pictures fill.</summary>
        public int CurrentNumPages
        {
            get { return _currentNumPages; }
            set
            {
                _currentNumPages = value;
                RaisePropertyChanged("CurrentNumPages");
            }
        }

        /// <summary>The most pages the book has.</summary>
        public virtual int MaxNumPages
        {
            get { return GetMaxItemsFromCurrentProduct(); }
        }

        /// <summary>Whether the book takes pages beyond those it has.</summary>
        public virtual bool AllowAdditionalPages
        {
            get { return _allowAdditionalPages; }
            set { _allowAdditionalPages = value; }
        }

        /// <summary>The order the pictures go into the book.</summary>
        public PhotoBookSortType PhotoBookSortType { get; set; }

        /// <summary>True once the customer started over: the book is not made.</summary>
        public bool StartingOver { get; private set; }

        /// <summary>The picked pictures as the later screens show them.</summary>
        public IEnumerable<object> CurrentImageSet
        {
            get
            {
                List<object> images = new List<object>();
                foreach (IInputSource inputSource in SelectedSet)
                {
                    images.Add(new SelectionImageViewModel(inputSource, inputSource.Identifier.ToString()));
                }
                return images;
            }
        }

        protected override bool HasMaximumSelectionCount
        {
            get { return true; }
        }

        protected override int MaximumSelectionCount
        {
            get { return GetMaxItemsFromCurrentProduct(); }
        }

        /// <summary>The most pictures the book takes.</summary>
        protected virtual int GetMaxItemsFromCurrentProduct()
        {
            return _pbProdInstance != null ? _pbProdInstance.MaxItems : Int32.MaxValue;
        }

        public override void EnteringForm()
        {
            StartingOver = false;
            base.EnteringForm();

            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            _mike = session.GetBusinessObject("mike") as MIKE;
            _defaultProductID = State.Contains("default-product") ? State["default-product"] as string : null;
            _productDestination = State.Contains("Destination") ? State["Destination"] as string : null;
            string application = State["application-name"] as string;

            IProductInstance[] products = _mike.GetProducts(_defaultProductID, application);
            if (products.Length > 0)
            {
                _pbProdInstance = products[0] as IPhotoBookProductInstance;
            }
            else
            {
                string mediaType = State.Contains("media-type") ? State["media-type"] as string : null;
                _pbProdInstance = _mike.CreateProduct(_defaultProductID, _productDestination, mediaType, application) as IPhotoBookProductInstance;
                if (_pbProdInstance != null)
                {
                    _mike.AddProduct(_pbProdInstance);
                }
            }
            if (_pbProdInstance == null)
            {
                _logger.LogErr("EnteringForm: no photo book {0} in MIKE for {1}", _defaultProductID, application);
            }

            SetSelectedSetCount(SelectedSetCount);
        }

        public override void SelectPicture(IInputSource picture)
        {
            base.SelectPicture(picture);
            SetSelectedSetCount(SelectedSetCount);
        }

        /// <summary>The number of pictures picked changed.</summary>
        protected virtual void SetSelectedSetCount(int count)
        {
            UpdateSelectedSetCount(count);
            CurrentNumPages = count;
        }

        public void UpdateSelectedSetCount(int count)
        {
            SelectedSetCount = count;
        }

        /// <summary>Shows the best fit window of the model.</summary>
        protected void LaunchMessageBoxWindow(BestFitModel model)
        {
            LaunchBestFitWindowHandler handler = LaunchBestFitWindow;
            if (handler != null)
            {
                handler(model);
            }
        }

        public override void HandleAction()
        {
            if (CheckSelectionCountAndDisplayWarning(false))
            {
                FinishHandleAction();
            }
        }

        public override bool HandleStartOver()
        {
            StartingOver = true;
            return base.HandleStartOver();
        }

        /// <summary>Makes the book of the pictures picked and goes on.</summary>
        public virtual void FinishHandleAction()
        {
            ShowPleaseWait();
            if (!StartingOver)
            {
                FinishPhotoBookCreation();
            }
            HidePleaseWait();
            if (!StartingOver)
            {
                Navigate("continue");
            }
        }

        protected virtual void FinishPhotoBookCreation()
        {
            PopulatePhotoBookProductInstanceUsingSelectedSet();
            if (_pbProdInstance != null && !_pbProdInstance.Balanced)
            {
                _pbProdInstance.BalanceProductsOnPages(false, SelectedSetCount, PhotoBookSortType.ToString());
            }
        }

        /// <summary>Puts each picture picked on a page of its own, adding pages as needed.</summary>
        public virtual void PopulatePhotoBookProductInstanceUsingSelectedSet()
        {
            if (_pbProdInstance == null)
            {
                return;
            }

            string application = State["application-name"] as string;
            int index = 0;
            foreach (IInputSource inputSource in _selectedSet.InputSourcesInSet)
            {
                if (index >= _pbProdInstance.MaxItems)
                {
                    break;
                }
                IProductItem productItem = _mike.CreateItem(null, inputSource, _defaultProductID, _productDestination, application);
                if (index >= _pbProdInstance.NumberofPagesInProduct)
                {
                    _pbProdInstance.AddPage();
                }
                _pbProdInstance.AddProductItemToPage(index, productItem);
                index++;
            }
        }

        protected void ShowPleaseWait()
        {
            ViewBusy = true;
        }

        protected void HidePleaseWait()
        {
            ViewBusy = false;
        }
    }
}
