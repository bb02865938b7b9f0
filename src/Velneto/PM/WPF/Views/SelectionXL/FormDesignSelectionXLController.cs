using System.ComponentModel;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// Base controller of the XL design selection screens (the mini prints design selection over it): the border
    /// designs of the task's product (BorderBackgroundHelper, its filters set up by SetupSearchFilters on entering),
    /// the busy state while they load, and the chosen design (BorderBackgroundHelper_CreativeDesignSelected), which
    /// becomes the task's creative content and navigates "continue".
    /// </summary>
    public class FormDesignSelectionXLController : KpkFormController, INotifyPropertyChanged
    {
        protected LoggingHelper _logger;
        private BorderBackgroundHelper _borderBackgroundHelper;
        private string _busyMessage;
        private bool _viewBusy;

        public FormDesignSelectionXLController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormDesignSelectionXLController");
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The border designs of the task's product; made with the task's State on first use.</summary>
        public BorderBackgroundHelper BorderBackgroundHelper
        {
            get
            {
                if (_borderBackgroundHelper == null)
                {
                    _borderBackgroundHelper = new BorderBackgroundHelper(State);
                    _borderBackgroundHelper.OnCreativeDesignSelected += BorderBackgroundHelper_CreativeDesignSelected;
                }
                return _borderBackgroundHelper;
            }
        }

        /// <summary>The product the designs are chosen for (State "default-product").</summary>
        public string ProductId
        {
            get { return State.Contains("default-product") && State["default-product"] != null ? State["default-product"].ToString() : string.Empty; }
        }

        public string BusyMessage
        {
            get { return _busyMessage; }
            set
            {
                _busyMessage = value;
                RaisePropertyChanged("BusyMessage");
            }
        }

        /// <summary>True while the screen waits (the designs load, a design is being taken).</summary>
        public bool ViewBusy
        {
            get { return _viewBusy; }
            set
            {
                _viewBusy = value;
                RaisePropertyChanged("ViewBusy");
            }
        }

        public virtual ViewChange ShouldShowForm()
        {
            return ViewChange.AcceptShow;
        }

        public override void EnteringForm()
        {
            SetupSearchFilters();
        }

        /// <summary>Sets the filters the designs are searched with; none by default.</summary>
        protected virtual void SetupSearchFilters()
        {
            BorderBackgroundHelper.DesignFilters = null;
            BorderBackgroundHelper.OrientationFilter = null;
        }

        /// <summary>
        /// A design has been chosen (model and contentInfo null where none is): it becomes the task's creative content
        /// and the screen goes on.
        /// </summary>
        protected virtual void BorderBackgroundHelper_CreativeDesignSelected(DesignSelectionViewModel model, Velneto.RetailPlatform.ContentServiceClient.ContentInfo contentInfo)
        {
            if (model != null)
            {
                State["CreativeGreetingsProductContentInfo"] = contentInfo;
                ViewBusy = false;
                Navigate("continue");
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            WpfGuiUtils.ThreadSafeRaisePropertyChanged(this, PropertyChanged, propertyName);
        }
    }
}
