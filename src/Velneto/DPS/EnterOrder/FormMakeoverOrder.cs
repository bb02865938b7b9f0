/*
 * Declares the controls and state of a kiosk form for a makeover order, and builds the form. The
 * constructor creates the designer controls and sets up logging, the task and a destination
 * helper. It makes this form the InvokeControl of UIPManager. It groups the five product rows'
 * name, quantity, accept and preview controls into four parallel arrays indexed by row, and
 * composes the front print caption from two text database strings. Dispose releases the components
 * container before handing off to the base form.
 */
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.ManageOrders;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.DPS.AppObjects;
using Velneto.DPS.Preview2;

namespace Velneto.DPS.EnterOrder
{
	public partial class FormMakeoverOrder : FormDPSBase, IKioskViewTransition, IKioskViewTransition2
	{
		#region Controls
		private System.ComponentModel.Container components;
		private TransparentLabel lblFirstName;
		private TransparentLabel lblLastName;
		private TransparentLabel lblPhone;
		private TransparentLabel lblEmail;
		private TransparentLabel lblInputSource;
		private TransparentLabel lblPrintSize;
		private ImageButton btnStart;
		private TransparentLabel lblStart;
		private TransparentLabel lblInputSetting1;
		private TransparentLabel lblInputSetting2;
		private TransparentLabel lblInputSetting3;
		private TransparentLabel txtInputSetting1;
		private TransparentLabel txtInputSetting2;
		private TransparentLabel txtInputSetting3;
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
		private ImageBox imageBox1;
		private ImageBox imageBox3;
		private ImageBox imageBox5;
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
		private ImageBox imageBox2;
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
		/// These four arrays are filled in the constructor and run in parallel: index i in each
		/// holds a control of the same product row. For example, index 0 holds lblNameProd1,
		/// lblQtyProd1, btnAcceptProd1 and btnPreviewProd1.
		/// </summary>
		private TransparentLabel[] m_ProdListText;
		private TransparentLabel[] m_ProdListQty;
		private ImageToggleButton[] m_ProdListAccepted;
		private ImageButton[] m_ProdListPreview;
		private ImageToggleButton btnEnableWhiteBorder;
		private TransparentLabel transparentLabel2;
		private TransparentLabel transparentLabel9;
		private ImageBox imageBox9;
		private ImageBox imageBox8;
		private ImageBox imageBox7;
		private TransparentLabel lblDropListImgProcOptions;
		private DropList dropListImgProcOptions;
		private TransparentLabel lblInputSetting4;
		private TransparentLabel txtInputSetting4;
		private TransparentLabel lblPriority;
		private TransparentLabel txtPriority;
		private ImageBox picturePackageBase;
		private System.Timers.Timer timer1;
		#endregion

		/// <summary>
		/// The base Controller is cast with as, so this property yields null instead of throwing
		/// when the controller does not implement IController.
		/// </summary>
		private IController MyController
		{
			get { return Controller as IController; }
		}

		#region Private Field Members
		private LoggingHelper m_log;
		private DestinationInfoHelper m_DestinationInfoHelper;
		#endregion

		#region Private Field Members
		/// <summary>
		/// Number of product rows on screen, equal to the length of each of the four row arrays
		/// built in the constructor.
		/// </summary>
		private const int m_nNumProds = 5;
		private List<List<PreviewProductImage>> m_ProdList;
		private int m_nCurrentTopProd = 0;
		private int _pleasewaitstep = 1;
		private Thread _backgroundCartLoadMinion;
		private int m_nOriginalPriority = -99;
		private bool m_bShoppingCartLoadSuccessful = true;

		/// <summary>
		/// A field initializer runs before the constructor body, so this media support instance is
		/// already available for the caption lookup at the end of the constructor.
		/// </summary>
		Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;
		#endregion

		#region Constructor
		public FormMakeoverOrder(ViewSettings viewSettings) : base(viewSettings)
		{
			// Must come before the arrays below are built. The arrays copy the control fields'
			// values at that moment, so a field still null then would stay null in its array even
			// if it were set later.
			InitializeComponent();

			m_log = new LoggingHelper("FormMakeoverOrder");
			m_task = DPSTask.MakeoverOrder;
			m_DestinationInfoHelper = new DestinationInfoHelper();
			UIPManager.InvokeControl = this;

			// The order of elements fixes the row mapping, so a control listed out of order would
			// be shown or read for the wrong product row.
			m_ProdListText = new RetailPlatform.Gui.WinForm.TransparentLabel[5] { lblNameProd1, lblNameProd2, lblNameProd3, lblNameProd4, lblNameProd5 };
			m_ProdListQty = new RetailPlatform.Gui.WinForm.TransparentLabel[5] { lblQtyProd1, lblQtyProd2, lblQtyProd3, lblQtyProd4, lblQtyProd5 };
			m_ProdListAccepted = new RetailPlatform.Gui.WinForm.ImageToggleButton[5] { btnAcceptProd1, btnAcceptProd2, btnAcceptProd3, btnAcceptProd4, btnAcceptProd5 };
			m_ProdListPreview = new RetailPlatform.Gui.WinForm.ImageButton[5] { btnPreviewProd1, btnPreviewProd2, btnPreviewProd3, btnPreviewProd4, btnPreviewProd5 };

			// The caption is two looked-up strings joined by a space, a slash and a line break. If
			// the lookups return A and B, the result is "A /" on one line and "B" on the next. The
			// result is assigned to TextDatabaseKey.
			lblFrontPrint.TextDatabaseKey = _mm.GetTextString("Setup.PrintOptions.lblClearCaption") +  " /\n" + _mm.GetTextString("Setup.PrintOptions.lblFrontPrint");
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The components container is checked for null before it is disposed, and only on an
			// explicit dispose, not from a finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// Runs whether or not the container existed, so the base form's own cleanup still
			// happens.
			base.Dispose(disposing);
		}
		#endregion
	}
}
