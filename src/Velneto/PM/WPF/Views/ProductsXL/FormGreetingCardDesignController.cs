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
using Velneto.RetailPlatform.Media;
using ContentInfo = Velneto.RetailPlatform.ContentService.ServiceRef.ContentInfo;

namespace Velneto.PM.WPF.Views.ProductsXL
{
    /// <summary>
    /// Controller of the XL greeting card design screen (FormGreetingCardDesign, GreetingCardDesignContainer): the designs
    /// of the content service that the search starter chosen on the shopping screen finds (its "type:value" filters,
    /// State "search-starter"), loaded in the background when the screen is entered. Touching a design shows its preview
    /// window; choosing it there makes it the task's design ("Creative-ProductID", "CreativeGreetingsProductContentInfo")
    /// and the task goes on with "continue".
    /// </summary>
    public class FormGreetingCardDesignController : KpkFormController, FormGreetingCardDesign.IController, INotifyPropertyChanged
    {
        /// <summary>The most designs one search shows.</summary>
        public const int DesignsPerSearch = 600;

        private readonly LoggingHelper _logger = new LoggingHelper("FormGreetingCardDesignController");
        private readonly ICommand _previewDesignCommand;
        private readonly ICommand _chooseDesignCommand;
        private ObservableCollection<GreetingCardDesignViewModel> _designs = new ObservableCollection<GreetingCardDesignViewModel>();

        public FormGreetingCardDesignController(Navigator navigator)
            : base(navigator)
        {
            _previewDesignCommand = new DelegateCommand(PreviewDesign, o => o is GreetingCardDesignViewModel);
            _chooseDesignCommand = new DelegateCommand(ChooseDesign, o => o is GreetingCardDesignViewModel);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event ShowPreviewDesignWindowHandler ShowDesignWindow;

        public event ClosePreviewDesignWindowHandler CloseDesignWindow;

        public event RefreshDesignCardsHandler RefreshDesignCards;

        /// <summary>The designs found.</summary>
        public ObservableCollection<GreetingCardDesignViewModel> Designs
        {
            get { return _designs; }
            private set { _designs = value; RaisePropertyChanged("Designs"); }
        }

        /// <summary>Touching a design: its preview.</summary>
        public ICommand PreviewDesignCommand
        {
            get { return _previewDesignCommand; }
        }

        /// <summary>Choosing the previewed design.</summary>
        public ICommand ChooseDesignCommand
        {
            get { return _chooseDesignCommand; }
        }

        /// <summary>The screen is shown: the designs of the search starter are loaded in the background.</summary>
        public override void EnteringForm()
        {
            Filter[] filters = SearchFilters(State.Contains("search-starter") ? State["search-starter"] as string : null);
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (sender, e) => e.Result = LoadDesigns(filters);
            worker.RunWorkerCompleted += (sender, e) =>
            {
                if (e.Error != null)
                {
                    _logger.LogErr("Error loading the designs: {0}", e.Error);
                }
                IEnumerable<ContentInfo> designs = e.Error == null ? (ContentInfo[])e.Result : null;
                Designs = new ObservableCollection<GreetingCardDesignViewModel>((designs ?? new ContentInfo[0]).Select(d => new GreetingCardDesignViewModel(d)));
                if (RefreshDesignCards != null)
                {
                    RefreshDesignCards();
                }
            };
            worker.RunWorkerAsync();
        }

        /// <summary>The content service filters of a search starter's "type:value" pairs (comma separated; the service
        /// appends its own as "type.value": the type ends at the first ':' or '.'); a pair of no grouping the service
        /// knows is left out.</summary>
        protected Filter[] SearchFilters(string searchStarter)
        {
            List<Filter> filters = new List<Filter>();
            foreach (string pair in (searchStarter ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split(new[] { ':', '.' }, 2);
                GroupingType grouping;
                if (parts.Length == 2 && Enum.TryParse(parts[0].Trim(), true, out grouping))
                {
                    filters.Add(new Filter { Grouping = grouping, Id = parts[1].Trim() });
                }
                else
                {
                    _logger.LogWarn("Search starter filter left out: {0}", pair);
                }
            }
            return filters.ToArray();
        }

        /// <summary>The designs of the filters; none when the content service cannot be reached.</summary>
        protected virtual ContentInfo[] LoadDesigns(Filter[] filters)
        {
            try
            {
                bool searchComplete;
                return new ContentAccess().GetContentDesigns(filters, 0, DesignsPerSearch, out searchComplete).Content;
            }
            catch (Exception e)
            {
                _logger.LogErr("The content service gave no designs: {0}", e.Message);
                return null;
            }
        }

        /// <summary>The content service's description of the chosen design, as the composition screens read it.</summary>
        protected virtual Velneto.RetailPlatform.ContentServiceClient.IContentInfo LoadContentInfo(string designId)
        {
            return new Velneto.RetailPlatform.ContentServiceClient.ContentInfo(Languages.Current, new ContentAccess().GetContentInfo(designId));
        }

        private void PreviewDesign(object o)
        {
            GreetingCardDesignViewModel design = o as GreetingCardDesignViewModel;
            if (design != null && ShowDesignWindow != null)
            {
                ShowDesignWindow(design);
            }
        }

        private void ChooseDesign(object o)
        {
            GreetingCardDesignViewModel design = o as GreetingCardDesignViewModel;
            if (design == null)
            {
                return;
            }
            if (CloseDesignWindow != null)
            {
                CloseDesignWindow();
            }
            _logger.LogInfo("Design chosen: {0}", design.Info.Id);
            State["Creative-ProductID"] = design.Info.Id;
            State["CreativeGreetingsProductContentInfo"] = LoadContentInfo(design.Info.Id);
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
