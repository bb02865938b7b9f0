using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.ContentInteractor;
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.CommonXL;
using Velneto.RetailPlatform.ContentService.ServiceRef;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.WPF.Views.ProductsXL
{
    /// <summary>
    /// Controller of the XL greeting card shopping screen (FormGreetingCardShopping, GreetingCardShoppingContainer): the
    /// content service's search starters, loaded in the background when the screen is entered, those of its "Featured"
    /// category in the featured row, the others' below. Choosing a starter puts its search filters and name into the task
    /// state ("search-starter", "search-starter-name") and the task goes on with "continue".
    /// </summary>
    public class FormGreetingCardShoppingController : KpkFormController, FormGreetingCardShopping.IController, INotifyPropertyChanged
    {
        /// <summary>The content category whose starters fill the featured row.</summary>
        public const string FeaturedCategoryName = "Featured";

        private readonly LoggingHelper _logger = new LoggingHelper("FormGreetingCardShoppingController");
        private readonly ICommand _selectCommand;
        private ObservableCollection<FeaturedSearchStarterViewModel> _featuredSearchStarters = new ObservableCollection<FeaturedSearchStarterViewModel>();
        private ObservableCollection<SearchStarterViewModel> _searchStarters = new ObservableCollection<SearchStarterViewModel>();

        public FormGreetingCardShoppingController(Navigator navigator)
            : base(navigator)
        {
            _selectCommand = new DelegateCommand(StarterSelected, o => o is SearchStarterViewModel);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event FeaturedSearchStartersLoadedHandler FeaturedSearchStartersLoaded;

        public event SearchStartersChangedHandler SearchStartersLoaded;

        /// <summary>The starters of the featured row.</summary>
        public ObservableCollection<FeaturedSearchStarterViewModel> FeaturedSearchStarters
        {
            get { return _featuredSearchStarters; }
            private set { _featuredSearchStarters = value; RaisePropertyChanged("FeaturedSearchStarters"); }
        }

        /// <summary>The other starters.</summary>
        public ObservableCollection<SearchStarterViewModel> SearchStarters
        {
            get { return _searchStarters; }
            private set { _searchStarters = value; RaisePropertyChanged("SearchStarters"); }
        }

        /// <summary>The screen is shown: its starters are loaded in the background.</summary>
        public override void EnteringForm()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (sender, e) => e.Result = LoadSearchStarterCategories();
            worker.RunWorkerCompleted += (sender, e) =>
            {
                if (e.Error != null)
                {
                    _logger.LogErr("Error loading the search starters: {0}", e.Error);
                }
                ShowSearchStarters(e.Error == null ? (ContentCategorySearchStarterInfo[])e.Result : null);
            };
            worker.RunWorkerAsync();
        }

        /// <summary>The search starters of the content service by content category, in the kiosk's language; none when
        /// the service cannot be reached.</summary>
        protected virtual ContentCategorySearchStarterInfo[] LoadSearchStarterCategories()
        {
            ContentServiceClient client = new ContentServiceClient();
            try
            {
                GetContentCategorySearchStartersResponse response =
                    client.GetContentCategorySearchStarters(ContentAccess.SubmitterId, new ContentAccess().Language, null, null);
                client.Close();
                return response.ContentCategorySearchStarterInfos;
            }
            catch (Exception e)
            {
                _logger.LogErr("The content service gave no search starters: {0}", e.Message);
                client.Abort();
                return null;
            }
        }

        /// <summary>Fills the featured row with the enabled starters of the featured category, the other row with those
        /// of the other categories (each starter once), and tells the view.</summary>
        protected void ShowSearchStarters(ContentCategorySearchStarterInfo[] categories)
        {
            IEnumerable<ContentCategorySearchStarterInfo> all = categories ?? new ContentCategorySearchStarterInfo[0];
            Func<ContentCategorySearchStarterInfo, IEnumerable<ContentSearchStarterInfo>> enabledStarters =
                category => (category.ContentSearchStarterInfos ?? new ContentSearchStarterInfo[0]).Where(s => s.isEnabled != false);

            FeaturedSearchStarters = new ObservableCollection<FeaturedSearchStarterViewModel>(all
                .Where(c => c.ContentCategoryName == FeaturedCategoryName)
                .SelectMany(enabledStarters)
                .Select(s => new FeaturedSearchStarterViewModel(s, _selectCommand)));
            SearchStarters = new ObservableCollection<SearchStarterViewModel>(all
                .Where(c => c.ContentCategoryName != FeaturedCategoryName)
                .SelectMany(enabledStarters)
                .GroupBy(s => s.Id)
                .Select(g => new SearchStarterViewModel(g.First(), _selectCommand)));

            if (FeaturedSearchStartersLoaded != null)
            {
                FeaturedSearchStartersLoaded();
            }
            if (SearchStartersLoaded != null)
            {
                SearchStartersLoaded();
            }
        }

        /// <summary>A starter was chosen: the card search starts with its filters.</summary>
        protected virtual void StarterSelected(object o)
        {
            SearchStarterViewModel starter = o as SearchStarterViewModel;
            if (starter == null)
            {
                return;
            }
            _logger.LogInfo("Search starter chosen: {0}", starter.Info.Name);
            State["search-starter"] = starter.Info.SearchFilterString;
            State["search-starter-name"] = starter.Info.Name;
            Navigate("continue");
        }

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
