/*
 * Holds the state of the XL setup screen for print products. It has a category selector, a page of
 * eighteen size toggles with page buttons, and a head size picker. It has buttons for a default
 * and two favourite print sizes for standard, square and panoramic prints, plus batch enlargement,
 * passport guide and biometric toggles, with integer indices for the current choices. The
 * constructor keeps the view settings, builds the controls through InitializeComponent and then
 * makes the logger. Dispose frees the designer container only when disposing is true, and passes
 * on to the base in every case.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;

using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.Media;

using Microsoft.ApplicationBlocks.UIProcess;


using Velneto.RetailPlatform.Config;

using Velneto.PM.Views.Keyboards;

using Velneto.PM.Views.Setup;
using Velneto.PM.GUIComponents;
using Velneto.PM.GUIComponentsXL;

namespace Velneto.PM.Views.Setup
{
    public partial class FormSetupPrintProductsXL : SetupKioskFormBaseXL, IKioskViewTransition, IKioskActionSettings
	{
		#region Constants
		private const string _cstrSelectionRequiredDBKey	= "FormSimplePassportEnterOrder.SelectionRequired";
		private const string _cstrDefaultServiceLevel		= "FormSetupPrintProducts.DefaultServiceLevel";
		#endregion

		#region Member variables
		/// <summary>
		/// Evaluated on each read as an as-cast of Controller, so it yields null, not an exception,
		/// when the controller does not implement FormSetupPrintProducts.IController.
		/// </summary>
		private FormSetupPrintProducts.IController MyController =>
			Controller as FormSetupPrintProducts.IController;
		private IMediaSupport _mm = MediaSupport.Instance;

		/// <summary>
		/// Designer component container; it stays null unless assigned, which is why Dispose checks
		/// it before disposing.
		/// </summary>
		private System.ComponentModel.Container	components = null;
		private BorderPanel						panelCategory;
		private ImageButton						buttonUpCategory;
		private ImageButton						buttonDownCategory;
		private TextField						textCategory;
		private ImageButtonWithLabel			toggleSize1;
		private ImageButtonWithLabel			toggleSize2;
		private ImageButtonWithLabel			toggleSize3;
		private ImageButtonWithLabel			toggleSize4;
		private ImageButtonWithLabel			toggleSize5;
		private ImageButtonWithLabel			toggleSize6;
		private ImageButtonWithLabel			toggleSize7;
		private ImageButtonWithLabel			toggleSize8;
		private ImageButtonWithLabel			toggleSize9;
		private ImageButtonWithLabel			toggleSize10;
		private ImageButtonWithLabel			toggleSize11;
		private ImageButtonWithLabel			toggleSize12;
		private ImageButtonWithLabel			toggleSize13;
		private ImageButtonWithLabel			toggleSize14;
		private ImageButtonWithLabel			toggleSize15;
		private ImageButtonWithLabel			toggleSize16;
		private ImageButtonWithLabel			toggleSize17;
		private ImageButtonWithLabel			toggleSize18;
		/// <summary>
		/// Starts empty; being an ArrayList, anything read back from it is an object and needs a
		/// cast to its control type.
		/// </summary>
		private ArrayList						toggleSizeControls	= new ArrayList();
		private ImageButton						buttonUpPage;
		private ImageButton						buttonDownPage;
		private TextField						textPageValue;
		private TransparentLabel				labelPageText;
		/// <summary>
		/// Equal to the count of toggleSize fields, toggleSize1 to toggleSize18; at 18 per page, 40
		/// items would give pages of 18, 18 and 4.
		/// </summary>
		private const int						pageItemCount		= 18;
		private int[]							currentPageList;
		private int								currentCategoryIndex;
		private int								currentHeadSizeIndex;
		/// <summary>
		/// The standard, square, panoramic and photo magnet sizes each keep a default and two
		/// favourite indices; photo ID keeps a default only.
		/// </summary>
		private int								currentStandardSizeDefaultIndex;
		private int								currentStandardSizeFavorite1Index;
		private int								currentStandardSizeFavorite2Index;
		private int								currentSquarePrintSizeDefaultIndex;
		private int								currentSquarePrintSizeFavorite1Index;
		private int								currentSquarePrintSizeFavorite2Index;
		private int								currentPanoramicPrintSizeDefaultIndex;
		private int								currentPanoramicPrintSizeFavorite1Index;
		private int								currentPanoramicPrintSizeFavorite2Index;
		private int								currentPhotoIDSizeDefaultIndex;
		private int								currentPhotoMagnetSizeDefaultIndex;
		private int								currentPhotoMagnetSizeFavorite1Index;
		private int								currentPhotoMagnetSizeFavorite2Index;
		private int								currentDefaultBiometricServiceLevelIndex;
		private BorderPanel						panelExtra2;
		private TransparentLabel				labelBatchEnlargement;
		private ImageButtonWithLabel			toggleEnablePassportGuide;
		private ImageButtonWithLabel			toggleEnableBatchEnlargement;
		private ImageButtonWithLabel			toggleBatchEnlargementLab;
		private ImageButtonWithLabel			toggleBatchEnlargementPM;
		private TransparentLabel				labelHeadSize;
		private ImageButton						buttonUpHeadSize;
		private ImageButton						buttonDownHeadSize;
		private TextField						textValueHeadSize;
		private TransparentLabel				labelPrintSize;
		private ImageButton						buttonSquarePrintSizeFavorite2;
		private ImageButton						buttonSquarePrintSizeFavorite1;
		private ImageButton						buttonSquarePrintSizeDefault;
		private TransparentLabel				labelSquarePrintSize;
		private TransparentLabel				labelPanoramicPrintSize;
		private ImageButton						buttonPanoramicPrintSizeFavorite2;
		private ImageButton						buttonPanoramicPrintSizeFavorite1;
		private ImageButton						buttonPanoramicPrintSizeDefault;
		private ImageButton						buttonPrintSizeDefault;
		private ImageButton						buttonPrintSizeFavorite1;
		private ImageButton						buttonPrintSizeFavorite2;
		private TransparentLabel				labelPrintSizeFavoriteOther;
		protected ViewSettings					_viewSettings;
		LoggingHelper							_logger;
		private ImageButton buttonDefaultBiometricServiceLevel;
		private ImageButtonWithLabel toggleEnableBiometricIDAdjust;
		#endregion

		/// <summary>
		/// The steps run in order: _viewSettings is set before InitializeComponent and _logger only
		/// after it, so code run during InitializeComponent sees the settings but a null _logger.
		/// </summary>
		public FormSetupPrintProductsXL(ViewSettings viewSettings) : base(viewSettings)
		{
			_viewSettings = viewSettings;
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
			// The log source is the FormSetupPrintProducts name rather than this XL form's own
			// name.
			_logger = new LoggingHelper("FormSetupPrintProducts");

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// From a finalizer (disposing false) the managed container is left alone and only the
			// base runs.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

	}
}
