/*
 * Defines the constructor and disposal logic for a WinForms kiosk form that lists up to eight
 * products. The other members sit in the designer half of this partial class. The constructor
 * first builds the designer controls. It then gathers each product row's name label, quantity
 * label, accept toggle and preview button into four parallel arrays, so that one index reaches the
 * whole row. It also gives the front-print label combined two-line text from the media text store.
 * Disposal releases the designer component container before handing off to the base form.
 */
#region Using Directives

using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

using Microsoft.ApplicationBlocks.UIProcess;
using Microsoft.Win32;

using Velneto.DPS.AppObjects;
using Velneto.DPS.GUIComponents;
using Velneto.DPS.ManageOrders;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using GUI = Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Media;

using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.DPS.Preview2;

using ErrorHandling = Velneto.DPS.AppObjects.DPSExceptionPublisher;
#endregion

namespace Velneto.DPS.EnterOrder
{
	/// <summary>
	/// Summary description for FormMakeoverOrder.
	/// </summary>
	public partial class FormMakeoverOrderXL : Velneto.DPS.GUIComponents.FormDPSBaseXL, IKioskViewTransition, IKioskViewTransition2
	{
		/// <summary>
		/// Sets the length of the four per-row control arrays. C# requires a constant size in those
		/// array creations, and each initializer list must hold exactly this many elements, so
		/// changing the value means editing all four lists to match.
		/// </summary>
		private const int m_nNumProds = 8;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblFirstName;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblLastName;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblPhone;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblEmail;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblInputSource;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblPrintSize;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        private Velneto.RetailPlatform.Logging.LoggingHelper m_log;
        private Velneto.DPS.AppObjects.DestinationInfoHelper m_DestinationInfoHelper;
        private ImageButton btnStart;
        private TransparentLabel lblStart;
        private TransparentLabel lblOrderNumber;
        private TransparentLabel lblOrderInformation;
        private TransparentLabel transparentLabel1;
        private ImageToggleButton btnPriority2;
        private TransparentLabel lblPriority2;
        private TransparentLabel txtOrderID;
        private TransparentLabel txtFirstName;
        private TransparentLabel txtLastName;
        private TransparentLabel txtEmail;
        private TransparentLabel txtInputSource;
        private TransparentLabel txtPhone;
        private ImageButton btnCancel;
        private TransparentLabel transparentLabel4;
        private ImageToggleButton btnEnableFrontPrint;

        private ImageToggleButton btnSatin;
        private ImageToggleButton btnGlossy;
        private TransparentLabel lblFrontPrint;
        private TransparentLabel lblSatin;
        private TransparentLabel lblGlossy;
        private TransparentLabel transparentLabel5;
        private TransparentLabel transparentLabel7;
        private ImageButton AlarmTextSlider;
        private ImageButton AlarmTextUp;
        private ImageButton AlarmTextDown;
        private ImageToggleButton btnAcceptProd1;
        private TransparentLabel lblNameProd1;
        private TransparentLabel lblQtyProd1;
        private TransparentLabel lblNameProd2;
        private TransparentLabel lblQtyProd2;
        private ImageToggleButton btnAcceptProd2;
        private TransparentLabel lblNameProd3;
        private TransparentLabel lblQtyProd3;
        private ImageToggleButton btnAcceptProd3;
        private TransparentLabel lblNameProd4;
        private TransparentLabel lblQtyProd4;
        private ImageToggleButton btnAcceptProd4;
        private TransparentLabel lblNameProd5;
        private TransparentLabel lblQtyProd5;
        private ImageToggleButton btnAcceptProd5;
        private ImageBox AlarmTextSliderTrack;
        private ImageBox imageBox6;
        private TransparentLabel lblPrintFinishHeader;
        private TransparentLabel labelPleaseWait;
        private ImageToggleButton btnEnableRedEye;
        private TransparentLabel transparentLabel6;
        private ImageButton btnPreviewProd5;
        private ImageButton btnPreviewProd4;
        private ImageButton btnPreviewProd3;
        private ImageButton btnPreviewProd2;
        private ImageButton btnPreviewProd1;
        /// <summary>
        /// This array and the three below run in parallel: the same index gives the same product
        /// row's controls. Index 0 holds row 1 and index 7 holds row 8.
        /// </summary>
        private TransparentLabel[] m_ProdListText;
        private TransparentLabel[] m_ProdListQty;
        private ImageToggleButton[] m_ProdListAccepted;
        private ImageButton[] m_ProdListPreview;
        private ImageToggleButton btnEnableWhiteBorder;
        private TransparentLabel transparentLabel2;
        private TransparentLabel transparentLabel9;
        private TransparentLabel lblDropListImgProcOptions;
        private DropList dropListImgProcOptions;
        private TransparentLabel lblPriority;
        private TransparentLabel txtPriority;
        private ImageBox picturePackageBase;
        private System.Timers.Timer timer1;
        private TransparentLabel lblNameProd7;
        private TransparentLabel lblNameProd6;
        private TransparentLabel lblNameProd8;
        private TransparentLabel lblQtyProd8;
        private TransparentLabel lblQtyProd7;
        private TransparentLabel lblQtyProd6;
        private ImageButton btnPreviewProd8;
        private ImageButton btnPreviewProd7;
        private ImageButton btnPreviewProd6;
        private ImageToggleButton btnAcceptProd8;
        private ImageToggleButton btnAcceptProd7;
        private ImageToggleButton btnAcceptProd6;
        private TransparentLabel lblInputSetting1;
        private TransparentLabel txtInputSetting1;
        /// <summary>
        /// Nested lists of preview product images, held by the form but not filled in by the code
        /// here.
        /// </summary>
        private List<List<PreviewProductImage>> m_ProdList;
        private int m_nCurrentTopProd;
        private int _pleasewaitstep = 1;
				private int m_nOriginalPriority = -99;
        /// <summary>
        /// Stays null until a thread object is assigned to it. Nothing in this code creates or
        /// starts it.
        /// </summary>
        private Thread _backgroundCartLoadMinion = null;
        /// <summary>
        /// Starts as true, so any read made before a cart load sets it reports success.
        /// </summary>
        private bool m_bShoppingCartLoadSuccessful = true;
        private IMediaSupport _mm = MediaSupport.Instance;

        private FormMakeoverOrder.IController MyController
        {
            // Uses an as-cast, so this returns null instead of throwing when Controller is not a
            // FormMakeoverOrder.IController. Callers must allow for null.
            get { return Controller as FormMakeoverOrder.IController; }
        }

        #region Constructor

        public FormMakeoverOrderXL(ViewSettings viewSettings) :
            base(viewSettings)
        {
            InitializeComponent();

            m_log = new LoggingHelper("FormMakeoverOrder");
            m_task = DPSTask.PicturePackage;

            m_DestinationInfoHelper =
                new DestinationInfoHelper();
            UIPManager.InvokeControl = this;

            // For example, index 4 picks lblNameProd5 here, lblQtyProd5, btnAcceptProd5 and
            // btnPreviewProd5 on the next lines, so row-based code can loop 0 to m_nNumProds - 1
            // over all four arrays at once.
            m_ProdListText = new TransparentLabel[m_nNumProds] { lblNameProd1, lblNameProd2, lblNameProd3, lblNameProd4, lblNameProd5, lblNameProd6, lblNameProd7, lblNameProd8 };
            m_ProdListQty = new TransparentLabel[m_nNumProds] { lblQtyProd1, lblQtyProd2, lblQtyProd3, lblQtyProd4, lblQtyProd5, lblQtyProd6, lblQtyProd7, lblQtyProd8 };
            m_ProdListAccepted = new ImageToggleButton[m_nNumProds] { btnAcceptProd1, btnAcceptProd2, btnAcceptProd3, btnAcceptProd4, btnAcceptProd5, btnAcceptProd6, btnAcceptProd7, btnAcceptProd8 };
            m_ProdListPreview = new ImageButton[m_nNumProds] { btnPreviewProd1, btnPreviewProd2, btnPreviewProd3, btnPreviewProd4, btnPreviewProd5, btnPreviewProd6, btnPreviewProd7, btnPreviewProd8 };

            // Joins two looked-up strings with " /" and a newline, so the label reads the
            // clear-caption text ending in " /" on its first line and the front-print text on its
            // second.
            lblFrontPrint.TextDatabaseKey = _mm.GetTextString("Setup.PrintOptions.lblClearCaption") + " /\n" +
                                            _mm.GetTextString("Setup.PrintOptions.lblFrontPrint");
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// The designer container is released only on an explicit Dispose call. On the
			// finalizer path, with disposing false, managed objects are left alone.
			if (disposing)
			{
				// components may still be null when the designer created nothing that needs the
				// container.
				if (components != null)
				{
					components.Dispose();
				}
			}
			// Runs on both paths so that the base form always does its own cleanup, whatever the
			// value of disposing.
			base.Dispose(disposing);
		}
    }
}
