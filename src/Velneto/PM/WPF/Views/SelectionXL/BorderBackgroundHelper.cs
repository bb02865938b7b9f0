using System;
using System.Collections.ObjectModel;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.ContentInteractor;
using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.Views.CompositionXL;
using Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>How the chosen design dresses the product: its own background, the theme's background, or the theme's
    /// background in a tint of its own.</summary>
    public enum DesignStyle { Design, Theme, ThemeRandom }

    public delegate void CreativeDesignSelectedHandler(DesignSelectionViewModel model, Velneto.RetailPlatform.ContentServiceClient.ContentInfo contentInfo);

    /// <summary>
    /// The border designs of a product (the design selection screens and the content based composition's border
    /// tray, BottomBorderTrayContent): the designs of its filters and their groups, the chosen design, the
    /// application and product size the design buttons are sized by, and the product's layout (a cutout gets
    /// square-ish buttons). Choosing a design hands its content on (OnCreativeDesignSelected).
    /// </summary>
    public class BorderBackgroundHelper : BackgroundHelperBase
    {
        private Layout _cutoutLayout;

        public BorderBackgroundHelper(State state)
            : base(state)
        {
            DesignCollection = new ObservableCollection<DesignSelectionViewModel>();
            GroupCollection = new ObservableCollection<DesignGroupViewModel>();
        }

        public AppType AppType { get; set; }

        /// <summary>The content service filters the border designs are searched with.</summary>
        public Filter[] DesignFilters { get; set; }

        /// <summary>The orientation (landscape, portrait) of the designs to show.</summary>
        public string OrientationFilter { get; set; }

        public ObservableCollection<DesignSelectionViewModel> DesignCollection { get; private set; }

        public ObservableCollection<DesignGroupViewModel> GroupCollection { get; private set; }

        public DesignSelectionViewModel CurrentDesignSelectionViewModel { get; private set; }

        /// <summary>The size of the product, by which the design buttons keep its aspect ratio.</summary>
        public System.Windows.Size ProductSizeDefinition { get; set; }

        /// <summary>How the chosen design dresses the product (its own background by default).</summary>
        public DesignStyle DesignStyle { get; set; }

        /// <summary>The tint of the theme's background (ThemeRandom): the chosen texture tint, if any.</summary>
        public System.Drawing.Color? CurrentBackgroundTint
        {
            get { return SelectedTextureTint != null ? SelectedTextureTint.Color : (System.Drawing.Color?)null; }
        }

        /// <summary>
        /// The annual calendar of the task's product on the chosen content: a new product of the task's MIKE, for
        /// the task's destination, media and application.
        /// </summary>
        public IProductInstance CreateAnnualCalendarProductInstance(Velneto.RetailPlatform.ContentService.ServiceRef.ContentInfo contentInfo)
        {
            if (contentInfo == null || _state == null)
                return null;
            MIKE mike = SessionManager.Instance.GetTaskSession(_state.TaskId).GetBusinessObject("mike") as MIKE;
            string mediaType = _state.Contains("media-type") ? _state["media-type"] as string : null;
            string destination = _state.Contains("Destination") ? _state["Destination"] as string : null;
            string application = _state["application-name"].ToString();
            Velneto.RetailPlatform.ContentServiceClient.IContentInfo info = new ContentAccess().GetContentInfo(contentInfo.Id, contentInfo.Usage, _currentProductID);
            return mike.CreateProduct(_currentProductID, destination, mediaType, application, MultiPanelHelper.GetServiceLevel(mediaType), info);
        }

        /// <summary>True where the product or application shows its designs square.</summary>
        public bool SquareDesigns { get; set; }

        public Layout CutoutLayout
        {
            get { return _cutoutLayout; }
            set
            {
                if (_cutoutLayout != value)
                {
                    _cutoutLayout = value;
                    Action<Layout> handler = LayoutChanged;
                    if (handler != null)
                        handler(value);
                }
            }
        }

        /// <summary>
        /// A design was tapped: it becomes the chosen design (the only one selected), the tray scrolls to it and its
        /// content is handed on.
        /// </summary>
        public void DesignSelected(DesignSelectionViewModel designModel)
        {
            foreach (DesignSelectionViewModel design in DesignCollection)
            {
                design.Selected = design == designModel;
            }
            CurrentDesignSelectionViewModel = designModel;
            RaisePropertyChanged("CurrentDesignSelectionViewModel");
            ShowSelectedDesign();

            CreativeDesignSelectedHandler handler = OnCreativeDesignSelected;
            if (handler != null)
                handler(designModel, designModel != null ? designModel.ContentInfo : null);
        }

        public event Action<Layout> LayoutChanged;
        public event ScrollToSelectedDesignHandler OnScrollToZero;
        public event ScrollToSelectedDesignHandler OnHideDesigns;
        public event CreativeDesignSelectedHandler OnCreativeDesignSelected;
    }
}
