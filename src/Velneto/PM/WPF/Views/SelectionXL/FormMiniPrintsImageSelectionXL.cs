using System.Drawing;
using System.Windows;
using Velneto.RetailPlatform.Gui.WPF;
using Microsoft.ApplicationBlocks.UIProcess;

//<FormMiniPrintsImageSelectionXL>
namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// Image selection form for Mini Print
    /// </summary>
    public partial class FormMiniPrintsImageSelectionXL
    : FormCommonImageSelection, IKioskViewTransition
    {
        /// <summary>
        /// Task 18712: FormMiniPrintsImageSelectionXL - additional members beyond those defined in FormMiniPrintsImageSelection
        /// </summary>
        public interface IController
        {
            event FillOptionSelectHandler FillOptionSelect; 
        }

        /// <summary>
        /// The AISI framework calls this constructor.
        /// </summary>
        /// <param name="viewSettings">The view's settings</param>
        public FormMiniPrintsImageSelectionXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
        }

        private IController MyController
        {
            get
            {
                return this.Controller as IController;
            }
        }

        public override void KioskViewActivated()
        {
            // The base implementation of this method is what tells the AISI framework
            // to call HandleAction, HandlePrevious, etc. in the controller.

            MyController.FillOptionSelect += new FillOptionSelectHandler(MyController_FillOptionSelect); 

            base.KioskViewActivated();
        }

        public override void KioskViewRemoved()
        {
            MyController.FillOptionSelect -= new FillOptionSelectHandler(MyController_FillOptionSelect); 
            
            base.KioskViewRemoved();
        }

        void MyController_FillOptionSelect(Models.FillOptionsViewModel fillOptionsModel)
        {
            FillOptionsDialog fillOptionDlg = new FillOptionsDialog()
            {
                DataContext = fillOptionsModel, 
                AutoDismissSeconds = 60
            };

            fillOptionDlg.ShowDialog();
        }
    }
}
//</FormMiniPrintsImageSelectionXL>
