/*
 * Holds part of a kiosk order-entry form. The view-settings constructor builds the designer
 * controls, creates a logger, registers the form with UIProcess and gathers six fixed input
 * positions. Field initializers fetch shared media and scanner helper instances, and the
 * controller is read through a typed view of the base Controller.
 */
namespace Velneto.DPS.EnterOrder
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Velneto.DPS.AppObjects;
    using Velneto.DPS.GUIComponents;
    using Velneto.DPS.ManageOrders;
    using Velneto.RetailPlatform.Common;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Media;
    using Microsoft.ApplicationBlocks.UIProcess;

    public partial class FormEnterOrderXL : FormDPSBaseXL, IKioskViewTransition, IKioskViewTransition2, IKioskLanguageChangeHandler
    {
        private const int productQuantityAdjusterSpacing = 100;
        private const int nMaxProducts = 11;
        private System.ComponentModel.Container components;

        //logging
        private LoggingHelper m_log;

        public FormEnterOrderXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_log = new LoggingHelper("FormEnterOrderXL");
            // Registers this form as the control UIProcess invokes on; the parameterless
            // constructor sets neither this, the logger nor the location array.
            UIPManager.InvokeControl = this;

            // Field initializers run before this body, so the six points are already set: one row
            // at y 350, x from 100 to 1000 in steps of 180, index 0 being (100, 350).
            this._inputSourceLocs = new Point[] { INPUT1_LOCATION, INPUT2_LOCATION, INPUT3_LOCATION, INPUT4_LOCATION, INPUT5_LOCATION, INPUT6_LOCATION };
        }

        public FormEnterOrderXL()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null check covers a form whose designer code never assigned components.
                if (components != null)
                    components.Dispose();
            }
            // The base form is disposed whether or not disposing is true, after the local
            // container.
            base.Dispose(disposing);
        }

        private IMediaSupport _mm = MediaSupport.Instance;

        FormEnterOrder.IController MyController
        {
            // The as cast yields null rather than throwing when Controller does not implement
            // FormEnterOrder.IController.
            get { return Controller as FormEnterOrder.IController; }
        }

        #region Display Locations
        Point INPUT1_LOCATION = new Point(100, 350);
        Point INPUT2_LOCATION = new Point(280, 350);
        Point INPUT3_LOCATION = new Point(460, 350);
        Point INPUT4_LOCATION = new Point(640, 350);
        Point INPUT5_LOCATION = new Point(820, 350);
        Point INPUT6_LOCATION = new Point(1000, 350);
        #endregion

        private List<Control> _productQuantityAdjusters;
        private Point[] _inputSourceLocs;

        private int PRODUCT_LIST_NAME_MAX_FOR_TRUNCACTION = 38;
        private string PRODUCT_LIST_NAME_TRUNCACTION_SUFFIX = "...";
        #region Scanning Service Helper Objects
        /// <summary>
        /// Each helper is a shared instance, and Dispose here leaves them untouched.
        /// </summary>
        private FilmScannerHelper _filmscannerhelper = FilmScannerHelper.Instance;
        private BatchScannerHelper _batchscanhelper = BatchScannerHelper.Instance;
        private FlatbedScannerHelper _flatbedscanhelper = FlatbedScannerHelper.Instance;
        #endregion

        /// <summary>
        /// Starts at 0, the int default.
        /// </summary>
        private int _nProductPage;
    }
}
