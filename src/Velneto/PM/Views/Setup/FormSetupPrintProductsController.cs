using System;
using System.Collections;
using System.Linq;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;
using Velneto.PM.CMSSupport;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ConfigMonitor;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;
using System.Collections.Generic;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.Setup
{
	public class FormSetupPrintProductsController : SetupKioskFormController, FormSetupPrintProducts.IController
	{
        LoggingHelper _logger = new LoggingHelper("FormSetupPrintProductsController");

        protected ArrayList printProductsCategoryList;

        protected String printProductsCategory;
		
		protected bool _btcProducts = false;

        protected eMediaType _mediaType = eMediaType.none;
        protected eMediaType _duplexMediaType = eMediaType.none;
        protected const int DuplexProductsCategory = 16;
        protected const int DIYProductsCategory = 17;
        protected const int PosterProductsCategory = 18;
        protected const int CreativePosterProductsCategory = 19;
        protected const int DecorativePanelsProductsCategory = 20;


        private const string MINI_PRINTS_PRODUCTS = "MiniPrintsPrivate\\Products";

		protected string[] _apsCategories = null;
		protected string[] _miniCategories = null;
		protected string[] _multiUpCategories = null;
		protected string[] _packageCategories = null;
		protected string[] _photoIdCategories = null;
		protected string[] _specialCategories = null;
		protected string[] _standardCategories = null;
		protected string[] _duplexCategories = null;
        protected string[] _canvasCategories = null;
        protected string[] _metallicCategories = null;
        protected string[] _repositionableCategories = null;
        protected string[] _wrappingPaperCategories = null;
        protected string[] _puzzlePrintCategories = null;
        protected string[] _sameDayBoardCategories = null;
        protected string[] _photoMagnetCategories = null;
        protected string[] _morePhotoMagnetCategories = null;
        protected string[] _diyCategories = null;
        protected string[] _mugCategories = null;
        protected string[] _drinkwareCategories = null;
        protected string squarePrintsCategory = "ProdCat_SquareStandardPrintProducts";
        protected string PanoramicPrintsCategory = "ProdCat_PanoramicPrintProducts";

        protected ArrayList printProductsStandardProductList;
        protected ArrayList printProductsMultiupProductList;
        protected ArrayList printProductsSpecialProductList;
        protected ArrayList printProductsPhotoIDProductList;
        protected ArrayList printProductsPackageProductList;
        protected ArrayList printProductsMiniProductList;
        protected ArrayList printProductsAPSProductList;
        protected ArrayList printProductsDuplexProductList;
        protected ArrayList printProductsCanvasProductList;
        protected ArrayList printProductsMetallicProductList;
        protected ArrayList printProductsRepositionableProductList;
        protected ArrayList printProductsWrappingPaperProductList;
        protected ArrayList printProductsPuzzlePrintProductList;
        protected ArrayList printProductsSameDayBoardProductList;
        protected List<string>  squarePrintProductsList;
        protected List<string>  PanoramicPrintProductsList;
        protected ArrayList printProductsPhotoMagnetProductList;
        protected ArrayList printProductsDIYProductList;
        protected ArrayList printProductsMugProductList;
        protected ArrayList printProductsDrinkwareProductList;

        protected ArrayList printProductsStandardProductSelectedList;
        protected ArrayList printProductsMultiupProductSelectedList;
        protected ArrayList printProductsSpecialProductSelectedList;
        protected ArrayList printProductsPhotoIDProductSelectedList;
        protected ArrayList printProductsPackageProductSelectedList;
        protected ArrayList printProductsMiniProductSelectedList;
        protected ArrayList printProductsAPSProductSelectedList;
        protected ArrayList printProductsDuplexProductSelectedList;
        protected ArrayList printProductsCanvasProductSelectedList;
        protected ArrayList printProductsMetallicProductSelectedList;
        protected ArrayList printProductsRepositionableProductSelectedList;
        protected ArrayList printProductsWrappingPaperProductSelectedList;
        protected ArrayList printProductsPuzzlePrintProductSelectedList;
        protected ArrayList printProductsSameDayBoardProductSelectedList;
        protected List<bool> squarePrintProductsSelectedList;
        protected List<bool> PanoramicPrintProductsSelectedList;
        protected ArrayList printProductsPhotoMagnetProductSelectedList;
        protected ArrayList printProductsDIYProductSelectedList;
        protected ArrayList printProductsMugProductSelectedList;
        protected ArrayList printProductsDrinkwareProductSelectedList;

		protected bool printProductsPhotoIDPassportGuideEnabled;
		protected ArrayList printProductsPhotoIDHeadSizeList;
		protected String printProductsPhotoIDHeadSize;

        protected bool biometricIDManualAdjustEnabled;
        protected List<int> biometricServiceLevelDefaultList;
        protected int biometricServiceLevelDefault;

        protected bool printProductsStandardBatchEnlargementEnabled;
        protected String printProductsStandardBatchEnlargement;

		protected ArrayList printProductsStandardSizeDefaultList;
		protected ArrayList printProductsStandardSizeFavorite1List;
		protected ArrayList printProductsStandardSizeFavorite2List;
        protected ArrayList printProductsPhotoIDSizeDefaultList;
        protected List<string> squarePrintProductsSizeDefaultList;
        protected List<string> squarePrintProductsSizeFavorite1List;
        protected List<string> squarePrintProductsSizeFavorite2List;
        protected ArrayList printProductsPhotoMagnetSizeDefaultList;
        protected ArrayList printProductsPhotoMagnetSizeFavorite1List;
        protected ArrayList printProductsPhotoMagnetSizeFavorite2List;
        protected List<string> PanoramicPrintProductsSizeDefaultList;
        protected List<string> PanoramicPrintProductsSizeFavorite1List;
        protected List<string> PanoramicPrintProductsSizeFavorite2List;

		protected String printProductsStandardSizeDefault;
        protected String printProductsStandardSizeFavorite1;
        protected String printProductsStandardSizeFavorite2;
        protected String squarePrintProductsSizeDefault;
        protected String squarePrintProductsSizeFavorite1;
        protected String squarePrintProductsSizeFavorite2;
        protected String PanoramicPrintProductsSizeDefault;
        protected String PanoramicPrintProductsSizeFavorite1;
        protected String PanoramicPrintProductsSizeFavorite2;
		protected String printProductsPhotoIDSizeDefault;
        protected String printProductsPhotoMagnetSizeDefault;
        protected String printProductsPhotoMagnetSizeFavorite1;
        protected String printProductsPhotoMagnetSizeFavorite2;

		protected bool isLoadedCategoryStandard;
		protected bool isLoadedCategoryMultiup;
		protected bool isLoadedCategorySpecial;
		protected bool isLoadedCategoryPhotoID;
		protected bool isLoadedCategoryPackage;
		protected bool isLoadedCategoryMini;
		protected bool isLoadedCategoryAPS;
		protected bool isLoadedCategoryDuplex;
        protected bool isLoadedCategoryCanvas;
        protected bool isLoadedCategoryMetallic;
        protected bool isLoadedCategoryRepositionable;
        protected bool isLoadedCategoryWrappingPaper;
        protected bool isLoadedCategoryPuzzlePrint;
        protected bool isLoadedCategorySameDayBoard;
        protected bool isLoadedCategoryPhotoMagnet;
        protected bool isLoadedCategoryDIY;
        protected bool isLoadedCategoryMug;
        protected bool isLoadedCategoryDrinkware;

		protected bool isShownCategoryStandard;
		protected bool isShownCategoryMultiup;
		protected bool isShownCategorySpecial;
		protected bool isShownCategoryPhotoID;
		protected bool isShownCategoryPackage;
		protected bool isShownCategoryMini;
		protected bool isShownCategoryAPS;
		protected bool isShownCategoryDuplex;
        protected bool isShownCategoryCanvas;
        protected bool isShownCategoryMetallic;
        protected bool isShownCategoryRepositionable;
        protected bool isShownCategoryWrappingPaper;
        protected bool isShownCategorySameDayBoard;
        protected bool isShownCategoryPhotoMagnet;
        protected bool isShownCategoryPuzzlePrint;
        protected bool isShownCategoryDIY;
        protected bool isShownCategoryMug;
        protected bool isShownCategoryDrinkware;

		protected bool printProductsShowFavoriteOther;
        protected bool printProductsShowBatchEnlargement;

        /// <summary>
        /// This indicates whether or not to show the standard size check dialog.
        /// </summary>
        protected bool printProductsShowStandardCheckDialog;

        /// <summary>
        /// This indicates whether or not to show the photo Id size check dialog.
        /// </summary>
        protected bool printProductsShowPhotoIDCheckDialog;

        /// <summary>
        /// This indicates whether or not to show the Square Print size check dialog.
        /// </summary>
        protected bool squarePrintProductsShowCheckDialog;

        /// <summary>
        /// This indicates whether or not to show the Square Print default size toggle.
        /// </summary>
        protected bool squarePrintProductsShowDefaultSize;

        /// <summary>
        /// This indicates whether or not to show the Square Print Favorite toggle.
        /// </summary>
        protected bool squarePrintProductsShowFavorite;

        /// <summary>
        /// This indicates whether or not to show the Square Print settings plate.
        /// </summary>
        protected bool squarePrintProductsShowSettings;

        /// <summary>
        /// This indicates whether or not to show the photo Magnet size check dialog.
        /// </summary>
        protected bool printProductsShowPhotoMagnetCheckDialog;

        /// <summary>
        /// This indicates whether or not to show the Panoramic Print default size toggle.
        /// </summary>
        protected bool PanoramicPrintProductsShowDefaultSize;

        /// <summary>
        /// This indicates whether or not to show the Panoramic Print size check dialog.
        /// </summary>
        protected bool PanoramicPrintProductsShowCheckDialog;

        /// <summary>
        /// This indicates whether or not to show the Panoramic Print Favorite toggle.
        /// </summary>
        protected bool PanoramicPrintProductsShowFavorite;

        /// <summary>
        /// This indicates whether or not to show the Panoramic Print settings plate.
        /// </summary>
        protected bool PanoramicPrintProductsShowSettings;

        // this indicates whether or not to enable the default size toggle
        protected bool printProductsShowStdDefaultSize = true;
        // this indicates whether or not to enable the batch enlargement toggle
        protected bool printProductsShowToggleBatchEnlargement = true;
        // this indicates whether or not to enable the Favorite toggle
        protected bool printProductsShowFavorite = true;
        // this indicates whether or not to enable default size toggle for photo magnet
        protected bool printProductsPhotoMagnetShowDefaultSize = true;
        // this indicates whether or not to enable Favorite toggle for photo magnet
        protected bool printProductsPhotoMagnetShowFavorite = true;

		protected bool _dirty;

		/// <summary>
		/// FormSetupPrintProductsController constructor.
		/// </summary>
		/// <param name="navigator">an instance of Microsoft.ApplicationBlocks.UIProcess.Navigator</param>
		public FormSetupPrintProductsController(Navigator navigator) : base(navigator) { }
        private void InitializeSquarePrintSettings()
        {
            if (squarePrintProductsShowSettings)
            {
                squarePrintProductsShowFavorite = true;
                squarePrintProductsShowDefaultSize = true;               
            }
            else
            {
                squarePrintProductsShowFavorite = false; ;
                squarePrintProductsShowDefaultSize = false; ;               
            }

        }
        private void InitializePanoramicPrintSettings()
        {
            if (PanoramicPrintProductsShowSettings)
            {
                PanoramicPrintProductsShowFavorite = true;
                PanoramicPrintProductsShowDefaultSize = true;
            }
            else
            {
                PanoramicPrintProductsShowFavorite = false; ;
                PanoramicPrintProductsShowDefaultSize = false; ;
            }
        }

		/// <summary>
		/// Called first when navigating to the next form. This operation is served as a constructor 
		/// both on the business object and the Controller side.
		/// </summary>
		public virtual void EnteringForm()
		{
            InitializeSquarePrintSettings();
            InitializePanoramicPrintSettings();
            FilterOutCategoryList = null;
            ProductIdsToExclude = null;
            BuildFilterOutLists();
			loadData();
			_dirty = false;
		}        	

		/// <summary> Returns the length of printProductsCategoryList.
		///		<returns> int the length of printProductsCategoryList </returns> 
		/// </summary>
		public virtual int getPrintProductsCategoryCount() { return printProductsCategoryList.Count; }

		/// <summary> Returns the element at the specified position in printProductsCategoryList.
		///		<param name="index"> index of the printProductsCategoryList object to return </param>
		///		<returns> String the printProductsCategoryList object at the specified position </returns> 
		/// </summary>
		public virtual String getPrintProductsCategoryList(int index)
		{ 
			if (index < 0 || index >= printProductsCategoryList.Count)
				return "";
		
			return (String) printProductsCategoryList[index]; 
		}

		/// <summary> Returns the length of a product list within a category.
		///		<param name="indexCategory"> index of the product category </param>
		///		<returns> int the length of product list </returns> 
		/// </summary>
		public virtual int getPrintProductsProductCount(int indexCategory) 
		{
			if (indexCategory < 0 || indexCategory >= printProductsCategoryList.Count)
				return 0;
		
			switch (indexCategory)
			{
				case 0:
					return printProductsStandardProductList.Count;

				case 1:
					return printProductsMultiupProductList.Count;

				case 2:
					return printProductsSpecialProductList.Count;
			
				case 3:
					return printProductsPhotoIDProductList.Count;

				case 4:
					return printProductsPackageProductList.Count;

				case 5:
					return printProductsMiniProductList.Count;

				case 6:
					return printProductsAPSProductList.Count;
                
                case 7:
                    return printProductsCanvasProductList.Count;

                case 8:
                    return printProductsMetallicProductList.Count;

                case 9:
                    return printProductsRepositionableProductList.Count;

                case 10:
                    return printProductsWrappingPaperProductList.Count;

                case 11:
                    return printProductsSameDayBoardProductList.Count;

                case 12:
                    return printProductsPhotoMagnetProductList.Count;

                case 13:
                    return printProductsPuzzlePrintProductList.Count;

                case 14:
                    return printProductsMugProductList.Count;

                case 15:
                    return printProductsDrinkwareProductList.Count;

                case DuplexProductsCategory:
                    return printProductsDuplexProductList.Count;
                case DIYProductsCategory:
                    return printProductsDIYProductList.Count;
                default:
					return 0;
			}
		}

		/// <summary> Returns the element at the specified position in a product list.
		///		<param name="indexCategory"> index of the product category </param>
		///		<param name="indexList"> index of the product list object to return </param>
		///		<returns> String the product list object at the specified position </returns> 
		/// </summary>
		public virtual String getPrintProductsProductList(int indexCategory, int indexList)
		{
			if (indexCategory < 0 || indexCategory >= printProductsCategoryList.Count)
				return "";
		
			switch (indexCategory)
			{
				case 0:
					if (indexList < 0 || indexList >= printProductsStandardProductList.Count)
						return "";
					return (String) printProductsStandardProductList[indexList];
					
				case 1:
					if (indexList < 0 || indexList >= printProductsMultiupProductList.Count)
						return "";
					return (String) printProductsMultiupProductList[indexList];

				case 2:
					if (indexList < 0 || indexList >= printProductsSpecialProductList.Count)
						return "";
					return (String) printProductsSpecialProductList[indexList];
					
				case 3:
					if (indexList < 0 || indexList >= printProductsPhotoIDProductList.Count)
						return "";
					return (String) printProductsPhotoIDProductList[indexList];

				case 4:
					if (indexList < 0 || indexList >= printProductsPackageProductList.Count)
						return "";
					return (String) printProductsPackageProductList[indexList];

				case 5:
					if (indexList < 0 || indexList >= printProductsMiniProductList.Count)
						return "";
					return (String) printProductsMiniProductList[indexList];

				case 6:
					if (indexList < 0 || indexList >= printProductsAPSProductList.Count)
						return "";
					return (String) printProductsAPSProductList[indexList];

                case 7: if (indexList < 0 || indexList >= printProductsCanvasProductList.Count)
                        return "";
                    return (String)printProductsCanvasProductList[indexList];
                case 8: if (indexList < 0 || indexList >= printProductsMetallicProductList.Count)
                        return "";
                    return (String)printProductsMetallicProductList[indexList];
                case 9: if (indexList < 0 || indexList >= printProductsRepositionableProductList.Count)
                        return "";
                    return (String)printProductsRepositionableProductList[indexList];
                case 10: if (indexList < 0 || indexList >= printProductsWrappingPaperProductList.Count)
                        return "";
                    return (String)printProductsWrappingPaperProductList[indexList];
                case 11: if (indexList < 0 || indexList >= printProductsSameDayBoardProductList.Count)
                        return "";
                    return (String)printProductsSameDayBoardProductList[indexList];
                case 12: if (indexList < 0 || indexList >= printProductsPhotoMagnetProductList.Count)
                        return "";
                    return (String)printProductsPhotoMagnetProductList[indexList];
                case 13: if (indexList < 0 || indexList >= printProductsPuzzlePrintProductList.Count)
                        return "";
                    return (String)printProductsPuzzlePrintProductList[indexList];
                case 14: if (indexList < 0 || indexList >= printProductsMugProductList.Count)
                        return "";
                    return (String)printProductsMugProductList[indexList];
                case 15: if (indexList < 0 || indexList >= printProductsDrinkwareProductList.Count)
                        return "";
                    return (String)printProductsDrinkwareProductList[indexList];

                case DuplexProductsCategory: if (indexList < 0 || indexList >= printProductsDuplexProductList.Count)
                        return "";
                    return (String)printProductsDuplexProductList[indexList];
                case DIYProductsCategory: if (indexList < 0 || indexList >= printProductsDIYProductList.Count)
                        return "";
                    return (String)printProductsDIYProductList[indexList];

				default:
					return "";
			}
		}

		/// <summary> Returns the element at the specified position in a product selection list.
		///		<param name="indexCategory"> index of the product category </param>
		///		<param name="indexList"> index of the product selection list object to return </param>
		///		<returns> bool the product selection list object at the specified position </returns> 
		/// </summary>
		public virtual bool getPrintProductsProductSelectedList(int indexCategory, int indexList)
		{
			if (indexCategory < 0 || indexCategory >= printProductsCategoryList.Count)
				return false;
		
			switch (indexCategory)
			{
				case 0:
					if (indexList < 0 || indexList >= printProductsStandardProductList.Count)
						return false;
					return (bool) printProductsStandardProductSelectedList [indexList];
					
				case 1:
					if (indexList < 0 || indexList >= printProductsMultiupProductList.Count)
						return false;
					return (bool) printProductsMultiupProductSelectedList [indexList];

				case 2:
					if (indexList < 0 || indexList >= printProductsSpecialProductList.Count)
						return false;
					return (bool) printProductsSpecialProductSelectedList [indexList];
					
				case 3:
					if (indexList < 0 || indexList >= printProductsPhotoIDProductList.Count)
						return false;
					return (bool) printProductsPhotoIDProductSelectedList [indexList];

				case 4:
					if (indexList < 0 || indexList >= printProductsPackageProductList.Count)
						return false;
					return (bool) printProductsPackageProductSelectedList [indexList];

				case 5:
					if (indexList < 0 || indexList >= printProductsMiniProductList.Count)
						return false;
					return (bool) printProductsMiniProductSelectedList [indexList];

				case 6:
					if (indexList < 0 || indexList >= printProductsAPSProductList.Count)
						return false;
					return (bool) printProductsAPSProductSelectedList [indexList];
                case 7: if (indexList < 0 || indexList >= printProductsCanvasProductList.Count)
						return false;
					return (bool) printProductsCanvasProductSelectedList [indexList];
                case 8: if (indexList < 0 || indexList >= printProductsMetallicProductList.Count)
						return false;
					return (bool) printProductsMetallicProductSelectedList [indexList];
                case 9: if (indexList < 0 || indexList >= printProductsRepositionableProductList.Count)
						return false;
					return (bool) printProductsRepositionableProductSelectedList [indexList];
                case 10: if (indexList < 0 || indexList >= printProductsWrappingPaperProductList.Count)
						return false;
					return (bool) printProductsWrappingPaperProductSelectedList [indexList];
                case 11: if (indexList < 0 || indexList >= printProductsSameDayBoardProductList.Count)
						return false;
					return (bool) printProductsSameDayBoardProductSelectedList [indexList];
                case 12: if (indexList < 0 || indexList >= printProductsPhotoMagnetProductList.Count)
						return false;
					return (bool) printProductsPhotoMagnetProductSelectedList [indexList];
                case 13: if (indexList < 0 || indexList >= printProductsPuzzlePrintProductList.Count)
						return false;
					return (bool) printProductsPuzzlePrintProductSelectedList [indexList];
               case 14: if (indexList < 0 || indexList >= printProductsMugProductList.Count)
						return false;
					return (bool) printProductsMugProductSelectedList [indexList];
                case 15: if (indexList < 0 || indexList >= printProductsDrinkwareProductList.Count)
						return false;
					return (bool) printProductsDrinkwareProductSelectedList[indexList];

                case DuplexProductsCategory: if (indexList < 0 || indexList >= printProductsDuplexProductList.Count)
                        return false;
                    return (bool)printProductsDuplexProductSelectedList[indexList];
                case DIYProductsCategory: if (indexList < 0 || indexList >= printProductsDIYProductList.Count)
                        return false;
                    return (bool)printProductsDIYProductSelectedList[indexList];

				default:
					return false;
			}
		}

		/// <summary> Returns the printProductsPhotoIDPassportGuideEnabled data member.
		///		<returns> bool the data member </returns> 
		/// </summary>
		public virtual bool getPrintProductsPhotoIDPassportGuideEnabled()
		{ 
			return printProductsPhotoIDPassportGuideEnabled; 
		}
	
        /// <summary>
        /// Does the config allow for the user to manually adjust the biometric image
        /// </summary>
        /// <returns></returns>
		public virtual bool getBiometricIDManualAdjustEnabled()
        { 
            return biometricIDManualAdjustEnabled; 
        }

        /// <summary>
        /// Return the size of the default biometric camera service level list
        /// </summary>
        /// <returns></returns>
        public virtual int getDefaultBiometricServiceLevelCount() 
        {
            if (biometricServiceLevelDefaultList == null)
            {
                return 0;
            }
            else
            {
                return biometricServiceLevelDefaultList.Count;
            }
        }

        /// <summary>
        /// Return the element at the specified position in the biometric service level list
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public virtual int getDefaultBiometricServiceLevelList(int index)
        {
            if ((biometricServiceLevelDefaultList == null) || (index < 0 || index >= biometricServiceLevelDefaultList.Count))
                return -1;

            return biometricServiceLevelDefaultList[index];
        }

        /// <summary>
        /// Returns the selected biometric service level.
        /// </summary>
        /// <returns></returns>
        public int getDefaultBiometricServiceLevelIndex()
        {
            if (biometricServiceLevelDefaultList == null)
                return 0;

            for (int n = 0; n < biometricServiceLevelDefaultList.Count; n++)
			{
                if (biometricServiceLevelDefaultList[n] == biometricServiceLevelDefault)
					return n;
			}
			
			return -1;
        }

		/// <summary> Returns the length of printProductsPhotoIDHeadSizeList.
		///		<returns> int the length of printProductsPhotoIDHeadSizeList </returns> 
		/// </summary>
		public virtual int getPrintProductsPhotoIDHeadSizeCount() { return printProductsPhotoIDHeadSizeList.Count; }

		/// <summary> Returns the element at the specified position in printProductsPhotoIDHeadSizeList.
		///		<param name="index"> index of the printProductsPhotoIDHeadSizeList object to return </param>
		///		<returns> String the printProductsPhotoIDHeadSizeList object at the specified position </returns> 
		/// </summary>
		public virtual String getPrintProductsPhotoIDHeadSizeList(int index)
		{ 
			if (index < 0 || index >= printProductsPhotoIDHeadSizeList.Count)
				return "";
			
			return (String) printProductsPhotoIDHeadSizeList[index];
		}

        /// <summary>
        /// Returns the selected photo id head size.
        /// </summary>
        /// <returns></returns>
		public virtual int getPrintProductsPhotoIDHeadSizeIndex()
		{
			for (int n = 0; n < printProductsPhotoIDHeadSizeList.Count; n++)
			{
				if ((String) printProductsPhotoIDHeadSizeList[n] == printProductsPhotoIDHeadSize)
					return n;
			}
			
			return -1;
		}

		/// <summary> Returns the printProductsStandardBatchEnlargementEnabled data member.
		///		<returns> bool the data member </returns> 
		/// </summary>
		public virtual bool getPrintProductsStandardBatchEnlargementEnabled() 
		{ 
			return printProductsStandardBatchEnlargementEnabled; 
		}

        /// <summary>
        /// Returns the printProductsStandardBatchEnlargement data member
        /// </summary>
        /// <returns></returns>
        public string getPrintProductsStandardBatchEnlargement()
        {
            return printProductsStandardBatchEnlargement;
        }

		/// <summary> Returns the length of printProductsStandardSizeDefaultList.
		///		<returns> int the length of printProductsStandardSizeDefaultList </returns> 
		/// </summary>
		public virtual int getPrintProductsStandardSizeDefaultCount() { return printProductsStandardSizeDefaultList.Count; }

		/// <summary> Returns the element at the specified position in printProductsStandardSizeDefaultList.
		///		<param name="index"> index of the printProductsStandardSizeDefaultList object to return </param>
		///		<returns> String the printProductsStandardSizeDefaultList object at the specified position </returns> 
		/// </summary>
		public virtual String getPrintProductsStandardSizeDefaultList(int index)
		{ 
			if (index < 0 || index >= printProductsStandardSizeDefaultList.Count)
				return "";
		
			return (String) printProductsStandardSizeDefaultList [index];
		}

        /// <summary>
        /// Returns the selected standard product Default size.
        /// </summary>
        /// <returns></returns>
        public int getPrintProductsStandardSizeDefaultIndex()
        {
            for (int n = 0; n < printProductsStandardSizeDefaultList.Count; n++)
            {
                if ((String)printProductsStandardSizeDefaultList[n] == printProductsStandardSizeDefault)
                    return n;
            }

            return -1;
        }

		/// <summary> Returns the length of printProductsStandardSizeFavorite1List.
		///		<returns> int the length of printProductsStandardSizeFavorite1List </returns> 
		/// </summary>
		public virtual int getPrintProductsStandardSizeFavorite1Count() { return printProductsStandardSizeFavorite1List.Count; }

		/// <summary> Returns the element at the specified position in printProductsStandardSizeFavorite1List.
		///		<param name="index"> index of the printProductsStandardSizeFavorite1List object to return </param>
		///		<returns> String the printProductsStandardSizeFavorite1List object at the specified position </returns> 
		/// </summary>
		public virtual String getPrintProductsStandardSizeFavorite1List(int index)
		{ 
			if (index < 0 || index >= printProductsStandardSizeFavorite1List.Count)
				return "";
		
			return (String) printProductsStandardSizeFavorite1List [index];
		}

        /// <summary>
        /// Returns the selected standard product favourite1 size.
        /// </summary>
        /// <returns>-1 if not found, otherwise an index int</returns>
        public int getPrintProductsStandardSizeFavorite1Index()
        {
            for (int n = 0; n < printProductsStandardSizeFavorite1List.Count; n++)
            {
                if ((String)printProductsStandardSizeFavorite1List[n] == printProductsStandardSizeFavorite1)
                    return n;
            }

            return -1;
        }

		/// <summary> Returns the length of printProductsStandardSizeFavorite2List.
		///		<returns> int the length of printProductsStandardSizeFavorite2List </returns> 
		/// </summary>
		public virtual int getPrintProductsStandardSizeFavorite2Count() { return printProductsStandardSizeFavorite2List.Count; }

		/// <summary> Returns the element at the specified position in printProductsStandardSizeFavorite2List.
		///		<param name="index"> index of the printProductsStandardSizeFavorite2List object to return </param>
		///		<returns> String the printProductsStandardSizeFavorite2List object at the specified position </returns> 
		/// </summary>
		public virtual String getPrintProductsStandardSizeFavorite2List(int index)
		{ 
			if (index < 0 || index >= printProductsStandardSizeFavorite2List.Count)
				return "";
		
			return (String) printProductsStandardSizeFavorite2List [index];
		}

        /// <summary>
        /// Return the selected standard product favourite2 size.
        /// </summary>
        /// <returns>the index of the selected size, return -1 if not found</returns>
        public int getPrintProductsStandardSizeFavorite2Index()
        {
            for (int n = 0; n < printProductsStandardSizeFavorite2List.Count; n++)
            {
                if ((String)printProductsStandardSizeFavorite2List[n] == printProductsStandardSizeFavorite2)
                    return n;
            }

            return -1;
        }

		/// <summary> Returns the length of printProductsPhotoIDSizeDefaultList.
		///		<returns> int the length of printProductsPhotoIDSizeDefaultList </returns> 
		/// </summary>
		public virtual int getPrintProductsPhotoIDSizeDefaultCount() { return printProductsPhotoIDSizeDefaultList.Count; }

		/// <summary> Returns the element at the specified position in printProductsPhotoIDSizeDefaultList.
		///		<param name="index"> index of the printProductsPhotoIDSizeDefaultList object to return </param>
		///		<returns> String the printProductsPhotoIDSizeDefaultList object at the specified position </returns> 
		/// </summary>
		public virtual String getPrintProductsPhotoIDSizeDefaultList(int index)
		{ 
			if (index < 0 || index >= printProductsPhotoIDSizeDefaultList.Count)
				return "";
		
			return (String) printProductsPhotoIDSizeDefaultList [index];
		}

        /// <summary>
        /// Return the selected photo id size default.
        /// </summary>
        /// <returns>-1 if not found, else the int index.</returns>
		public virtual int getPrintProductsPhotoIDSizeDefaultIndex()
		{
			for (int n = 0; n < printProductsPhotoIDSizeDefaultList.Count; n++)
			{
				if ((String) printProductsPhotoIDSizeDefaultList[n] == printProductsPhotoIDSizeDefault)
					return n;
			}
			
			return -1;
		}

        /// <summary> Returns the length of squarePrintProductsSizeDefaultList.
        ///		<returns> int the length of squarePrintProductsSizeDefaultList </returns> 
        /// </summary>
        public virtual int getSquarePrintProductsSizeDefaultCount() { return squarePrintProductsSizeDefaultList.Count; }

        /// <summary> Returns the element at the specified position in squarePrintProductsSizeDefaultList.
        ///		<param name="index"> index of the squarePrintProductsSizeDefaultList object to return </param>
        ///		<returns> String the squarePrintProductsSizeDefaultList object at the specified position </returns> 
        /// </summary>
        public virtual String getSquarePrintProductsSizeDefaultList(int index)
        {
            if (index < 0 || index >= squarePrintProductsSizeDefaultList.Count)
                return "";

            return (String)squarePrintProductsSizeDefaultList[index];
        }

        /// <summary>
        /// Returns the selected square product Default size.
        /// </summary>
        /// <returns></returns>
        public int getSquarePrintProductsSizeDefaultIndex()
        {
            for (int n = 0; n < squarePrintProductsSizeDefaultList.Count; n++)
            {
                if (squarePrintProductsSizeDefaultList[n] == squarePrintProductsSizeDefault)
                    return n;
            }

            return -1;
        }

        /// <summary> Returns the length of squarePrintProductsSizeFavorite1List.
        ///		<returns> int the length of squarePrintProductsSizeFavorite1List </returns> 
        /// </summary>
        public virtual int getSquarePrintProductsSizeFavorite1Count() { return squarePrintProductsSizeFavorite1List.Count; }

        /// <summary> Returns the element at the specified position in squarePrintProductsSizeFavorite1List.
        ///		<param name="index"> index of the squarePrintProductsSizeFavorite1List object to return </param>
        ///		<returns> String the squarePrintProductsSizeFavorite1List object at the specified position </returns> 
        /// </summary>
        public virtual String getSquarePrintProductsSizeFavorite1List(int index)
        {
            if (index < 0 || index >= squarePrintProductsSizeFavorite1List.Count)
                return "";

            return (String)squarePrintProductsSizeFavorite1List[index];
        }

        /// <summary>
        /// Returns the selected square product favourite1 size.
        /// </summary>
        /// <returns>-1 if not found, otherwise an index int</returns>
        public int getSquarePrintProductsSizeFavorite1Index()
        {
            for (int n = 0; n < squarePrintProductsSizeFavorite1List.Count; n++)
            {
                if (squarePrintProductsSizeFavorite1List[n] == squarePrintProductsSizeFavorite1)
                    return n;
            }

            return -1;
        }

        /// <summary> Returns the length of squarePrintProductsSizeFavorite2List.
        ///		<returns> int the length of squarePrintProductsSizeFavorite2List </returns> 
        /// </summary>
        public virtual int getSquarePrintProductsSizeFavorite2Count() { return squarePrintProductsSizeFavorite2List.Count; }

        /// <summary> Returns the element at the specified position in squarePrintProductsSizeFavorite2List.
        ///		<param name="index"> index of the squarePrintProductsSizeFavorite2List object to return </param>
        ///		<returns> String the squarePrintProductsSizeFavorite2List object at the specified position </returns> 
        /// </summary>
        public virtual String getSquarePrintProductsSizeFavorite2List(int index)
        {
            if (index < 0 || index >= squarePrintProductsSizeFavorite2List.Count)
                return "";

            return (String)squarePrintProductsSizeFavorite2List[index];
        }

        /// <summary>
        /// Return the selected square product favourite2 size.
        /// </summary>
        /// <returns>the index of the selected size, return -1 if not found</returns>
        public int getSquarePrintProductsSizeFavorite2Index()
        {
            for (int n = 0; n < squarePrintProductsSizeFavorite2List.Count; n++)
            {
                if (squarePrintProductsSizeFavorite2List[n] == squarePrintProductsSizeFavorite2)
                    return n;
            }

            return -1;
        }

        /// <summary> Returns the length of PanoramicPrintProductsSizeDefaultList.
        ///		<returns> int the length of PanoramicPrintProductsSizeDefaultList </returns> 
        /// </summary>
        public virtual int getPanoramicPrintProductsSizeDefaultCount() { return PanoramicPrintProductsSizeDefaultList.Count; }

        /// <summary> Returns the element at the specified position in PanoramicPrintProductsSizeDefaultList.
        ///		<param name="index"> index of the PanoramicPrintProductsSizeDefaultList object to return </param>
        ///		<returns> String the PanoramicPrintProductsSizeDefaultList object at the specified position </returns> 
        /// </summary>
        public virtual String getPanoramicPrintProductsSizeDefaultList(int index)
        {
            if (index < 0 || index >= PanoramicPrintProductsSizeDefaultList.Count)
                return "";

            return (String)PanoramicPrintProductsSizeDefaultList[index];
        }

        /// <summary>
        /// Returns the selected Panoramic product Default size.
        /// </summary>
        /// <returns></returns>
        public int getPanoramicPrintProductsSizeDefaultIndex()
        {
            for (int n = 0; n < PanoramicPrintProductsSizeDefaultList.Count; n++)
            {
                if (PanoramicPrintProductsSizeDefaultList[n] == PanoramicPrintProductsSizeDefault)
                    return n;
            }

            return -1;
        }

        /// <summary> Returns the length of PanoramicPrintProductsSizeFavorite1List.
        ///		<returns> int the length of PanoramicPrintProductsSizeFavorite1List </returns> 
        /// </summary>
        public virtual int getPanoramicPrintProductsSizeFavorite1Count() { return PanoramicPrintProductsSizeFavorite1List.Count; }

        /// <summary> Returns the element at the specified position in PanoramicPrintProductsSizeFavorite1List.
        ///		<param name="index"> index of the PanoramicPrintProductsSizeFavorite1List object to return </param>
        ///		<returns> String the PanoramicPrintProductsSizeFavorite1List object at the specified position </returns> 
        /// </summary>
        public virtual String getPanoramicPrintProductsSizeFavorite1List(int index)
        {
            if (index < 0 || index >= PanoramicPrintProductsSizeFavorite1List.Count)
                return "";

            return (String)PanoramicPrintProductsSizeFavorite1List[index];
        }

        /// <summary>
        /// Returns the selected Panoramic product favourite1 size.
        /// </summary>
        /// <returns>-1 if not found, otherwise an index int</returns>
        public int getPanoramicPrintProductsSizeFavorite1Index()
        {
            for (int n = 0; n < PanoramicPrintProductsSizeFavorite1List.Count; n++)
            {
                if (PanoramicPrintProductsSizeFavorite1List[n] == PanoramicPrintProductsSizeFavorite1)
                    return n;
            }

            return -1;
        }

        /// <summary> Returns the length of PanoramicPrintProductsSizeFavorite2List.
        ///		<returns> int the length of PanoramicPrintProductsSizeFavorite2List </returns> 
        /// </summary>
        public virtual int getPanoramicPrintProductsSizeFavorite2Count() { return PanoramicPrintProductsSizeFavorite2List.Count; }

        /// <summary> Returns the element at the specified position in PanoramicPrintProductsSizeFavorite2List.
        ///		<param name="index"> index of the PanoramicPrintProductsSizeFavorite2List object to return </param>
        ///		<returns> String the PanoramicPrintProductsSizeFavorite2List object at the specified position </returns> 
        /// </summary>
        public virtual String getPanoramicPrintProductsSizeFavorite2List(int index)
        {
            if (index < 0 || index >= PanoramicPrintProductsSizeFavorite2List.Count)
                return "";

            return (String)PanoramicPrintProductsSizeFavorite2List[index];
        }

        /// <summary>
        /// Return the selected Panoramic product favourite2 size.
        /// </summary>
        /// <returns>the index of the selected size, return -1 if not found</returns>
        public int getPanoramicPrintProductsSizeFavorite2Index()
        {
            for (int n = 0; n < PanoramicPrintProductsSizeFavorite2List.Count; n++)
            {
                if (PanoramicPrintProductsSizeFavorite2List[n] == PanoramicPrintProductsSizeFavorite2)
                    return n;
            }

            return -1;
        }

        /// <summary> Returns the length of printProductsPhotoMagnetSizeDefaultList.
        ///		<returns> int the length of printProductsPhotoMagnetSizeDefaultList </returns> 
        /// </summary>
        public virtual int getPrintProductsPhotoMagnetSizeDefaultCount() { return printProductsPhotoMagnetSizeDefaultList.Count; }

        /// <summary> Returns the element at the specified position in printProductsPhotoMagnetSizeDefaultList.
        ///		<param name="index"> index of the printProductsPhotoMagnetSizeDefaultList object to return </param>
        ///		<returns> String the printProductsPhotoMagnetSizeDefaultList object at the specified position </returns> 
        /// </summary>
        public virtual String getPrintProductsPhotoMagnetSizeDefaultList(int index)
        {
            if (index < 0 || index >= printProductsPhotoMagnetSizeDefaultList.Count)
                return "";

            return (String)printProductsPhotoMagnetSizeDefaultList[index];
        }

        /// <summary>
        /// Returns the selected product Default size.
        /// </summary>
        /// <returns></returns>
        public int getPrintProductsPhotoMagnetSizeDefaultIndex()
        {
            for (int n = 0; n < printProductsPhotoMagnetSizeDefaultList.Count; n++)
            {
                if ((String)printProductsPhotoMagnetSizeDefaultList[n] == printProductsPhotoMagnetSizeDefault)
                    return n;
            }

            return -1;
        }

        /// <summary> Returns the length of printProductsPhotoMagnetSizeFavorite1List.
        ///		<returns> int the length of printProductsPhotoMagnetSizeFavorite1List </returns> 
        /// </summary>
        public virtual int getPrintProductsPhotoMagnetSizeFavorite1Count() { return printProductsPhotoMagnetSizeFavorite1List.Count; }

        /// <summary> Returns the element at the specified position in printProductsPhotoMagnetSizeFavorite1List.
        ///		<param name="index"> index of the printProductsPhotoMagnetSizeFavorite1List object to return </param>
        ///		<returns> String the printProductsPhotoMagnetSizeFavorite1List object at the specified position </returns> 
        /// </summary>
        public virtual String getPrintProductsPhotoMagnetSizeFavorite1List(int index)
        {
            if (index < 0 || index >= printProductsPhotoMagnetSizeFavorite1List.Count)
                return "";

            return (String)printProductsPhotoMagnetSizeFavorite1List[index];
        }

        /// <summary>
        /// Returns the selected product favourite1 size.
        /// </summary>
        /// <returns>-1 if not found, otherwise an index int</returns>
        public int getPrintProductsPhotoMagnetSizeFavorite1Index()
        {
            for (int n = 0; n < printProductsPhotoMagnetSizeFavorite1List.Count; n++)
            {
                if ((String)printProductsPhotoMagnetSizeFavorite1List[n] == printProductsPhotoMagnetSizeFavorite1)
                    return n;
            }

            return -1;
        }

        /// <summary> Returns the length of printProductsPhotoMagnetSizeFavorite2List.
        ///		<returns> int the length of printProductsPhotoMagnetSizeFavorite2List </returns> 
        /// </summary>
        public virtual int getPrintProductsPhotoMagnetSizeFavorite2Count() { return printProductsPhotoMagnetSizeFavorite2List.Count; }

        /// <summary> Returns the element at the specified position in printProductsPhotoMagnetSizeFavorite2List.
        ///		<param name="index"> index of the printProductsPhotoMagnetSizeFavorite2List object to return </param>
        ///		<returns> String the printProductsPhotoMagnetSizeFavorite2List object at the specified position </returns> 
        /// </summary>
        public virtual String getPrintProductsPhotoMagnetSizeFavorite2List(int index)
        {
            if (index < 0 || index >= printProductsPhotoMagnetSizeFavorite2List.Count)
                return "";

            return (String)printProductsPhotoMagnetSizeFavorite2List[index];
        }

        /// <summary>
        /// Return the selected product favourite2 size.
        /// </summary>
        /// <returns>the index of the selected size, return -1 if not found</returns>
        public int getPrintProductsPhotoMagnetSizeFavorite2Index()
        {
            for (int n = 0; n < printProductsPhotoMagnetSizeFavorite2List.Count; n++)
            {
                if ((String)printProductsPhotoMagnetSizeFavorite2List[n] == printProductsPhotoMagnetSizeFavorite2)
                    return n;
            }

            return -1;
        }

		/// <summary> Sets printProductsCategory with a given value from printProductsCategoryList with a specified position.
		///		<param name="index"> index of the printProductsCategoryList to read the value from </param>
		/// </summary>
		public virtual void setPrintProductsCategory(int index) 
		{
			if (index < 0 || index >= printProductsCategoryList.Count)
				printProductsCategory = "";
			else
				printProductsCategory = (String) printProductsCategoryList [index];
		}

        /// <summary> 
        /// sets squarePrintProductsSelectedList with a given value from squarePrintProductsSelectedList and printProductsStandardProductList.
        ///		<param name="listIndex"> index of printProductsStandardProductList which has changed </param>
        ///     <param name="newValue"> new value to set </param>
        /// </summary>
        public virtual void setSquarePrintProductsSelectedList(int listIndex, bool newValue)
        {
            for (int i = 0; i < squarePrintProductsList.Count; i++)
            {             
                if (((String)printProductsStandardProductList[listIndex]) == squarePrintProductsList[i])
                {
                    squarePrintProductsSelectedList[i] = newValue; 
                    break;
                }
            }
        }

        /// <summary> 
        /// sets PanoramicPrintProductsSelectedList with a given value from PanoramicPrintProductsSelectedList and printProductsStandardProductList.
        ///		<param name="listIndex"> index of printProductsStandardProductList which has changed </param>
        ///     <param name="newValue"> new value to set </param>
        /// </summary>
        public virtual void setPanoramicPrintProductsSelectedList(int listIndex, bool newValue)
        {
            for (int i = 0; i < PanoramicPrintProductsList.Count; i++)
            {
                if (((String)printProductsStandardProductList[listIndex]) == PanoramicPrintProductsList[i])
                {
                    PanoramicPrintProductsSelectedList[i] = newValue;
                    break;
                }
            }
        }

        /// <summary> 
        /// sets printProductsProductSelectedList with a given value from printProductsProductSelectedList with a specified position.
		///		<param name="indexCategory"> index of the product category </param>
		///		<param name="indexList"> index of the printProductsProductSelectedList to read the value from </param>
        ///     <param name="newVal"> new value to set </param>
        /// </summary>
        public virtual void setPrintProductsProductSelectedList(int indexCategory, int indexList, bool newVal)
		{
			if (indexCategory < 0 || indexCategory >= printProductsCategoryList.Count)
				return;

			switch (indexCategory)
			{
				case 0:
					if (indexList < 0 || indexList >= printProductsStandardProductList.Count)
						return;							
                    setSquarePrintProductsSelectedList (indexList, newVal);
                    setPanoramicPrintProductsSelectedList(indexList, newVal);
                    printProductsStandardProductSelectedList [indexList] = newVal;						
					break;
					
				case 1:
					if (indexList < 0 || indexList >= printProductsMultiupProductList.Count)
						return;							
					printProductsMultiupProductSelectedList [indexList] = newVal;						
					break;

				case 2:
					if (indexList < 0 || indexList >= printProductsSpecialProductList.Count)
						return;							
					printProductsSpecialProductSelectedList [indexList] = newVal;						
					break;
					
				case 3:
					if (indexList < 0 || indexList >= printProductsPhotoIDProductList.Count)
						return;							
					printProductsPhotoIDProductSelectedList [indexList] = newVal;						
					break;

				case 4:
					if (indexList < 0 || indexList >= printProductsPackageProductList.Count)
						return;							
					printProductsPackageProductSelectedList [indexList] = newVal;						
					break;

				case 5:
					if (indexList < 0 || indexList >= printProductsMiniProductList.Count)
						return;							
					printProductsMiniProductSelectedList [indexList] = newVal;						
					break;

				case 6:
					if (indexList < 0 || indexList >= printProductsAPSProductList.Count)
						return;							
					printProductsAPSProductSelectedList [indexList] = newVal;						
					break;

                case 7: if (indexList < 0 || indexList >= printProductsCanvasProductList.Count)
                        return;
                    printProductsCanvasProductSelectedList[indexList] = newVal;
                    break;
                case 8: if (indexList < 0 || indexList >= printProductsMetallicProductList.Count)
                        return;
                    printProductsMetallicProductSelectedList[indexList] = newVal;
                    break;
                case 9: if (indexList < 0 || indexList >= printProductsRepositionableProductList.Count)
                        return;
                    printProductsRepositionableProductSelectedList[indexList] = newVal;
                    break;
                case 10: if (indexList < 0 || indexList >= printProductsWrappingPaperProductList.Count)
                        return;
                    printProductsWrappingPaperProductSelectedList[indexList] = newVal;
                    break;
                case 11: if (indexList < 0 || indexList >= printProductsSameDayBoardProductList.Count)
                        return;
                    printProductsSameDayBoardProductSelectedList[indexList] = newVal;
                    break;
                case 12: if (indexList < 0 || indexList >= printProductsPhotoMagnetProductList.Count)
                        return;
                    printProductsPhotoMagnetProductSelectedList[indexList] = newVal;
                    break;
                case 13: if (indexList < 0 || indexList >= printProductsPuzzlePrintProductList.Count)
                        return;
                    printProductsPuzzlePrintProductSelectedList[indexList] = newVal;
                    break;
                case 14: if (indexList < 0 || indexList >= printProductsMugProductList.Count)
                        return;
                    printProductsMugProductSelectedList[indexList] = newVal;
                    break;
                case 15: if (indexList < 0 || indexList >= printProductsDrinkwareProductList.Count)
                        return;
                    printProductsDrinkwareProductSelectedList[indexList] = newVal;
                    break;
                case DuplexProductsCategory: if (indexList < 0 || indexList >= printProductsDuplexProductList.Count)
                        return;
                    printProductsDuplexProductSelectedList[indexList] = newVal;
                    break;
                case DIYProductsCategory: if (indexList < 0 || indexList >= printProductsDIYProductList.Count)
                        return;
                    printProductsDIYProductSelectedList[indexList] = newVal;
                    break;
			}
		}

		/// <summary> Sets printProductsPhotoIDPassportGuideEnabled data member with a given value.
		///		<param name="newVal"> the new value to set </param>
		/// </summary>
		public virtual void setPrintProductsPhotoIDPassportGuideEnabled(bool newVal)
		{
			printProductsPhotoIDPassportGuideEnabled = newVal;
		}

        /// <summary>
        /// Updates the biometric manual adjust option
        /// </summary>
        /// <param name="newVal"></param>
		public virtual void setBiometricIDManualAdjustEnabled(bool newVal)
        {
            biometricIDManualAdjustEnabled = newVal;
        }

        /// <summary>
        /// Updates the default biometric camera service level
        /// </summary>
        /// <param name="index"></param>
        public virtual void setDefaultBiometricServiceLevel(int index)
        {
            if ((biometricServiceLevelDefaultList == null) || (index < 0 || index >= biometricServiceLevelDefaultList.Count))
                biometricServiceLevelDefault = -1;
            else
                biometricServiceLevelDefault = biometricServiceLevelDefaultList[index];
        }

		/// <summary> Sets printProductsPhotoIDHeadSize with a given value from printProductsPhotoIDHeadSizeList with a specified position.
		///		<param name="index"> index of printProductsPhotoIDHeadSizeList to read the new value from </param>
		/// </summary>
		public virtual void setPrintProductsPhotoIDHeadSize(int index) 
		{
			if (index < 0 || index >= printProductsPhotoIDHeadSizeList.Count)
				printProductsPhotoIDHeadSize = "";
			else
				printProductsPhotoIDHeadSize = (String) printProductsPhotoIDHeadSizeList [index];
		}

		/// <summary> Sets printProductsStandardBatchEnlargementEnabled data member with a given value.
		///		<param name="newVal"> the new value to set </param>
		/// </summary>
		public virtual void setPrintProductsStandardBatchEnlargementEnabled(bool newVal)
		{
			printProductsStandardBatchEnlargementEnabled = newVal;
		}
        /// <summary>
        /// Sets the printProductsStandardBatchEnlargement
        /// </summary>
        /// <param name="newVal"></param>
        public virtual void setPrintProductsStandardBatchEnlargement(string newVal)
        {
            printProductsStandardBatchEnlargement = newVal;
        }

        /// <summary>
        /// Sets printProductsStandardSizeFavorite1List
        /// </summary>
        public virtual void setPrintProductsStandardSizeFavorite1List()
        {
            printProductsStandardSizeFavorite1List.Clear();

            printProductsStandardSizeFavorite1List.Add("None");

            for (int n = 0; n < printProductsStandardProductList.Count; n++)
            {
                if (((bool)printProductsStandardProductSelectedList[n]))
                {
                    printProductsStandardSizeFavorite1List.Add((string)printProductsStandardProductList[n]);
                }
            }
        }

        /// <summary>
        /// Sets printProductsStandardSizeFavorite2List
        /// </summary>
        public virtual void setPrintProductsStandardSizeFavorite2List()
        {
            printProductsStandardSizeFavorite2List.Clear();

            printProductsStandardSizeFavorite2List.Add("None");

            for (int n = 0; n < printProductsStandardProductList.Count; n++)
            {
                if (((bool)printProductsStandardProductSelectedList[n]))
                {
                    printProductsStandardSizeFavorite2List.Add((string)printProductsStandardProductList[n]);
                }
            }
        }

        /// <summary>
        /// Sets printProductsStandardSizeDefault
        /// </summary>
        public virtual void setPrintProductsStandardSizeDefault(int index)
        {
            if (index < 0 || index >= printProductsStandardSizeDefaultList.Count)
                printProductsStandardSizeDefault = "";
            else
                printProductsStandardSizeDefault = (String)printProductsStandardSizeDefaultList[index];
        }

        /// <summary>
        /// Sets printProductsStandardSizeFavorite1
        /// </summary>
        public virtual void setPrintProductsStandardSizeFavorite1(int index)
        {
            if (index < 0 || index >= printProductsStandardSizeFavorite1List.Count)
                printProductsStandardSizeFavorite1 = "";
            else
                printProductsStandardSizeFavorite1 = (String)printProductsStandardSizeFavorite1List[index];
        }

        /// <summary>
        /// Sets printProductsStandardSizeFavorite2
        /// </summary>
        public virtual void setPrintProductsStandardSizeFavorite2(int index)
        {
            if (index < 0 || index >= printProductsStandardSizeFavorite2List.Count)
                printProductsStandardSizeFavorite2 = "";
            else
                printProductsStandardSizeFavorite2 = (String)printProductsStandardSizeFavorite2List[index];
        }

		/// <summary> Sets printProductsPhotoIDSizeDefault with a given value from printProductsPhotoIDSizeDefaultList with a specified position.
		///		<param name="index"> index of printProductsPhotoIDSizeDefaultList to read the new value from </param>
		/// </summary>
		public virtual void setPrintProductsPhotoIDSizeDefault(int index) 
		{
			if (index < 0 || index >= printProductsPhotoIDSizeDefaultList.Count)
				printProductsPhotoIDSizeDefault = "";
			else
				printProductsPhotoIDSizeDefault = (String) printProductsPhotoIDSizeDefaultList [index];
		}

            /// <summary>
        /// Sets squarePrintProductsSizeFavorite1List
        /// </summary>
        public virtual void setSquarePrintProductsSizeFavorite1List()
        {
            squarePrintProductsSizeFavorite1List.Clear();

            squarePrintProductsSizeFavorite1List.Add("None");

            for (int n = 0; n < squarePrintProductsList.Count; n++)
            {
                if (squarePrintProductsSelectedList[n])
                {
                    squarePrintProductsSizeFavorite1List.Add(squarePrintProductsList[n]);
                }
            }
        }

        /// <summary>
        /// Sets squarePrintProductsSizeFavorite2List
        /// </summary>
        public virtual void setSquarePrintProductsSizeFavorite2List()
        {
            squarePrintProductsSizeFavorite2List.Clear();

            squarePrintProductsSizeFavorite2List.Add("None");

            for (int n = 0; n < squarePrintProductsList.Count; n++)
            {
                if (squarePrintProductsSelectedList[n])
                {
                    squarePrintProductsSizeFavorite2List.Add(squarePrintProductsList[n]);
                }
            }
        }

        /// <summary>
        /// Sets squarePrintProductsSizeDefault
        /// </summary>
        public virtual void setSquarePrintProductsSizeDefault(int index)
        {
            if (index < 0 || index >= squarePrintProductsSizeDefaultList.Count)
                squarePrintProductsSizeDefault = "";
            else
                squarePrintProductsSizeDefault = squarePrintProductsSizeDefaultList[index];
        }

        /// <summary>
        /// Sets squarePrintProductsSizeFavorite1
        /// </summary>
        public virtual void setSquarePrintProductsSizeFavorite1(int index)
        {
            if (index < 0 || index >= squarePrintProductsSizeFavorite1List.Count)
                squarePrintProductsSizeFavorite1 = "";
            else
                squarePrintProductsSizeFavorite1 = squarePrintProductsSizeFavorite1List[index];
        }

        /// <summary>
        /// Sets squarePrintProductsSizeFavorite2
        /// </summary>
        public virtual void setSquarePrintProductsSizeFavorite2(int index)
        {
            if (index < 0 || index >= squarePrintProductsSizeFavorite2List.Count)
                squarePrintProductsSizeFavorite2 = "";
            else
                squarePrintProductsSizeFavorite2 = squarePrintProductsSizeFavorite2List[index];
        }

        /// <summary>
        /// Sets PanoramicPrintProductsSizeFavorite1List
        /// </summary>
        public virtual void setPanoramicPrintProductsSizeFavorite1List()
        {
            PanoramicPrintProductsSizeFavorite1List.Clear();

            PanoramicPrintProductsSizeFavorite1List.Add("None");

            for (int n = 0; n < PanoramicPrintProductsList.Count; n++)
            {
                if (PanoramicPrintProductsSelectedList[n])
                {
                    PanoramicPrintProductsSizeFavorite1List.Add(PanoramicPrintProductsList[n]);
                }
            }
        }

        /// <summary>
        /// Sets PanoramicPrintProductsSizeFavorite2List
        /// </summary>
        public virtual void setPanoramicPrintProductsSizeFavorite2List()
        {
            PanoramicPrintProductsSizeFavorite2List.Clear();

            PanoramicPrintProductsSizeFavorite2List.Add("None");

            for (int n = 0; n < PanoramicPrintProductsList.Count; n++)
            {
                if (PanoramicPrintProductsSelectedList[n])
                {
                    PanoramicPrintProductsSizeFavorite2List.Add(PanoramicPrintProductsList[n]);
                }
            }
        }

        /// <summary>
        /// Sets PanoramicPrintProductsSizeDefault
        /// </summary>
        public virtual void setPanoramicPrintProductsSizeDefault(int index)
        {
            if (index < 0 || index >= PanoramicPrintProductsSizeDefaultList.Count)
                PanoramicPrintProductsSizeDefault = "";
            else
                PanoramicPrintProductsSizeDefault = PanoramicPrintProductsSizeDefaultList[index];
        }

        /// <summary>
        /// Sets PanoramicPrintProductsSizeFavorite1
        /// </summary>
        public virtual void setPanoramicPrintProductsSizeFavorite1(int index)
        {
            if (index < 0 || index >= PanoramicPrintProductsSizeFavorite1List.Count)
                PanoramicPrintProductsSizeFavorite1 = "";
            else
                PanoramicPrintProductsSizeFavorite1 = PanoramicPrintProductsSizeFavorite1List[index];
        }

        /// <summary>
        /// Sets PanoramicPrintProductsSizeFavorite2
        /// </summary>
        public virtual void setPanoramicPrintProductsSizeFavorite2(int index)
        {
            if (index < 0 || index >= PanoramicPrintProductsSizeFavorite2List.Count)
                PanoramicPrintProductsSizeFavorite2 = "";
            else
                PanoramicPrintProductsSizeFavorite2 = PanoramicPrintProductsSizeFavorite2List[index];
        }

        /// <summary> Sets printProductsPhotoMagnetSizeDefault with a given value from printProductsPhotoMagnetSizeDefaultList with a specified position.
        ///		<param name="index"> index of printProductsPhotoMagnetSizeDefaultList to read the new value from </param>
        /// </summary>
        public virtual void setPrintProductsPhotoMagnetSizeDefault(int index)
        {
            if (index < 0 || index >= printProductsPhotoMagnetSizeDefaultList.Count)
                printProductsPhotoMagnetSizeDefault = "";
            else
                printProductsPhotoMagnetSizeDefault = (String)printProductsPhotoMagnetSizeDefaultList[index];
        }

        /// <summary>
        /// Sets printProductsPhotoMagnetSizeFavorite1List
        /// </summary>
        public virtual void setPrintProductsPhotoMagnetSizeFavorite1List()
        {
            printProductsPhotoMagnetSizeFavorite1List.Clear();

            printProductsPhotoMagnetSizeFavorite1List.Add("None");

            for (int n = 0; n < printProductsPhotoMagnetProductList.Count; n++)
            {
                string product = (string)printProductsPhotoMagnetProductList[n];
                // do not add collage magnet to the toggle
                if (((bool)printProductsPhotoMagnetProductSelectedList[n]) && (!(product.ToLower().Contains("collage")))) 
                {
                    printProductsPhotoMagnetSizeFavorite1List.Add(product);
                }
            }
        }

        /// <summary>
        /// Sets printProductsPhotoMagnetSizeFavorite2List
        /// </summary>
        public virtual void setPrintProductsPhotoMagnetSizeFavorite2List()
        {
            printProductsPhotoMagnetSizeFavorite2List.Clear();

            printProductsPhotoMagnetSizeFavorite2List.Add("None");

            for (int n = 0; n < printProductsPhotoMagnetProductList.Count; n++)
            {
                string product = (string)printProductsPhotoMagnetProductList[n];
                // do not add collage magnet to the toggle
                if (((bool)printProductsPhotoMagnetProductSelectedList[n]) && (!(product.ToLower().Contains("collage"))))
                {
                    printProductsPhotoMagnetSizeFavorite2List.Add(product);
                }
            }
        }

        public virtual void setSquarePrintProductsPhotoMagnetSizeDefault(int index)
        {
            if (index < 0 || index >= printProductsPhotoMagnetSizeDefaultList.Count)
                printProductsPhotoMagnetSizeDefault = "";
            else
                printProductsPhotoMagnetSizeDefault = (String)printProductsPhotoMagnetSizeDefaultList[index];
        }

        /// <summary>
        /// Sets printProductsPhotoMagnetSizeFavorite1
        /// </summary>
        public virtual void setPrintProductsPhotoMagnetSizeFavorite1(int index)
        {
            if (index < 0 || index >= printProductsPhotoMagnetSizeFavorite1List.Count)
                printProductsPhotoMagnetSizeFavorite1 = "";
            else
                printProductsPhotoMagnetSizeFavorite1 = (String)printProductsPhotoMagnetSizeFavorite1List[index];
        }

        /// <summary>
        /// Sets printProductsPhotoMagnetSizeFavorite2
        /// </summary>
        public virtual void setPrintProductsPhotoMagnetSizeFavorite2(int index)
        {
            if (index < 0 || index >= printProductsPhotoMagnetSizeFavorite2List.Count)
                printProductsPhotoMagnetSizeFavorite2 = "";
            else
                printProductsPhotoMagnetSizeFavorite2 = (String)printProductsPhotoMagnetSizeFavorite2List[index];
        }

		/// <summary> Returns printProductsShowBatchEnlargement variable </summary>
		public virtual bool getPrintProductsShowBatchEnlargement() { return printProductsShowBatchEnlargement; }

		/// <summary> Returns printProductsShowStdDefaultSize variable </summary>
		public virtual bool getPrintProductsShowStdDefaultSize() { return printProductsShowStdDefaultSize; }

		/// <summary> Returns squarePrintProductsShowDefaultSize variable </summary>
		public virtual bool getSquarePrintProductsShowDefaultSize() { return squarePrintProductsShowDefaultSize; }

		/// <summary> Returns PanoramicPrintProductsShowDefaultSize variable </summary>
		public virtual bool getPanoramicPrintProductsShowDefaultSize() { return PanoramicPrintProductsShowDefaultSize; }

		/// <summary> Returns printProductsPhotoMagnetShowDefaultSize variable </summary>
		public virtual bool getPrintProductsPhotoMagnetShowDefaultSize() { return printProductsPhotoMagnetShowDefaultSize; }
		/// <summary> Returns printProductsShowFavoriteOther variable </summary>
		public virtual bool getPrintProductsShowFavoriteOther() { return printProductsShowFavoriteOther; }
		/// <summary> Returns printProductsShowStandardCheckDialog variable </summary>
		public virtual bool getPrintProductsShowStandardCheckDialog() { return printProductsShowStandardCheckDialog; }
        /// <summary> Returns squarePrintProductsShowCheckDialog variable </summary>
        public virtual bool getSquarePrintProductsShowCheckDialog() { return squarePrintProductsShowCheckDialog; }
        /// <summary> Returns PanoramicPrintProductsShowCheckDialog variable </summary>
        public virtual bool getPanoramicPrintProductsShowCheckDialog() { return PanoramicPrintProductsShowCheckDialog; }
        /// <summary> Returns printProductsShowStandardCheckDialog variable for the photo ID category </summary>
        public virtual bool getPrintProductsShowPhotoIDCheckDialog() { return printProductsShowStandardCheckDialog; }
        /// <summary> Returns printProductsShowPhotoMagnetCheckDialog variable </summary>
        public virtual bool getPrintProductsShowPhotoMagnetCheckDialog() { return printProductsShowPhotoMagnetCheckDialog; }

        /// <summary> Sets printProductsShowFavorite variable </summary>
		public virtual void setPrintProductsShowFavorite(bool show) { printProductsShowFavorite = show; }
        /// <summary> Sets squarePrintProductsShowFavorite variable </summary>
        public virtual void setSquarePrintProductsShowFavorite(bool show) { squarePrintProductsShowFavorite = show; }

        /// <summary> Sets squarePrintProductsShowSettings variable </summary>
        public virtual void setSquarePrintProductsShowSettings(bool preference) { squarePrintProductsShowSettings = preference; }

        /// <summary> Sets PanoramicPrintProductsShowFavorite variable </summary>
        public virtual void setPanoramicPrintProductsShowFavorite(bool show) { PanoramicPrintProductsShowFavorite = show; }

        /// <summary> Sets PanoramicPrintProductsShowSettings variable </summary>
        public virtual void setPanoramicPrintProductsShowSettings(bool preference) { PanoramicPrintProductsShowSettings = preference; }

		/// <summary> Returns printProductsShowToggleBatchEnlargement variable </summary>
		public virtual bool getPrintProductsShowToggleBatchEnlargement() { return printProductsShowToggleBatchEnlargement; }
		
		/// <summary> Sets printProductsPhotoMagnetShowFavorite variable </summary>
		public virtual void setPrintProductsPhotoMagnetShowFavorite(bool show)
		{
			printProductsPhotoMagnetShowFavorite = show;
		}



		/// <summary> Returns true if the data member is loaded with data, false otherwise. </summary>
		public virtual bool isCategoryLoaded(int categoryIndex) 
		{ 
			switch (categoryIndex)
			{
				case 0:
					return isLoadedCategoryStandard;

				case 1:
					return isLoadedCategoryMultiup;

				case 2:
					return isLoadedCategorySpecial;

				case 3:
					return isLoadedCategoryPhotoID;

				case 4:
					return isLoadedCategoryPackage;

				case 5:
					return isLoadedCategoryMini;

				case 6:
					return isLoadedCategoryAPS;

                case 7:
                    return isLoadedCategoryCanvas;

                case 8:
                    return isLoadedCategoryMetallic;

                case 9:
                    return isLoadedCategoryRepositionable;

                case 10:
                    return isLoadedCategoryWrappingPaper;

                case 11:
                    return isLoadedCategorySameDayBoard;

                case 12:
                    return isLoadedCategoryPhotoMagnet;

                case 13:
                    return isLoadedCategoryPuzzlePrint;

                case 14:
                    return isLoadedCategoryMug;

                case 15:
                    return isLoadedCategoryDrinkware;

                case DuplexProductsCategory:
                    return isLoadedCategoryDuplex;

                case DIYProductsCategory:
                    return isLoadedCategoryDIY;

				default:
					return false;
			}
		}

		/// <summary> Sets shown (true) a given category.
		///		<param name="categoryIndex"> index of the category </param>
		/// </summary>
		public virtual void showCategory(int categoryIndex) 
		{ 
			switch (categoryIndex)
			{
				case 0:
					isShownCategoryStandard = true;
					break;

				case 1:
					isShownCategoryMultiup = true;
					break;

				case 2:
					isShownCategorySpecial = true;
					break;
					
				case 3:
					isShownCategoryPhotoID = true;
					break;

				case 4:
					isShownCategoryPackage = true;
					break;

				case 5:
					isShownCategoryMini = true;
					break;

				case 6:
					isShownCategoryAPS = true;
					break;

                case 7:
                    isShownCategoryCanvas = true;
                    break;

                case 8:
                    isShownCategoryMetallic = true;
                    break;

                case 9:
                    isShownCategoryRepositionable = true;
                    break;

                case 10:
                    isShownCategoryWrappingPaper = true;
                    break;

                case 11:
                    isShownCategorySameDayBoard = true;
                    break;

                case 12:
                    isShownCategoryPhotoMagnet = true;
                    break;

                case 13:
                    isShownCategoryPuzzlePrint = true;
                    break;

                case 14:
                    isShownCategoryMug = true;
                    break;

                case 15:
                    isShownCategoryDrinkware = true;
                    break;

                case DuplexProductsCategory:
                    isShownCategoryDuplex = true;
                    break;

                case DIYProductsCategory:
                    isShownCategoryDIY = true;
                    break;

            }
		}

		/// <summary> Returns true if the data member is set shown (true), false otherwise.
		///		<param name="categoryIndex"> index of the category </param>
		///		<returns> </returns>
		/// </summary>
		public virtual bool	isCategoryShown(int categoryIndex) 
		{ 
			switch (categoryIndex)
			{
				case 0:
					return isShownCategoryStandard;

				case 1:
					return isShownCategoryMultiup;

				case 2:
					return isShownCategorySpecial;
					
				case 3:
					return isShownCategoryPhotoID;

				case 4:
					return isShownCategoryPackage;

				case 5:
					return isShownCategoryMini;

				case 6:
					return isShownCategoryAPS;

                case 7:
                    return isShownCategoryCanvas;
                case 8:
                    return isShownCategoryMetallic;
                case 9:
                    return isShownCategoryRepositionable;
                case 10:
                    return isShownCategoryWrappingPaper;
                case 11:
                    return isShownCategorySameDayBoard;
                case 12:
                    return isShownCategoryPhotoMagnet;
                case 13:
                    return isShownCategoryPuzzlePrint;
                case 14:
                    return isShownCategoryMug;
                case 15:
                    return isShownCategoryDrinkware;

                case DuplexProductsCategory:
                    return isShownCategoryDuplex;

                case DIYProductsCategory:
                    return isShownCategoryDIY;

				default:
					return false;
			}
		}

		/// <summary> Loads data of a given category.
		///		<param name="categoryIndex"> index of the category </param>
		///		<returns> bool true if the loading of data is successful; false otherwise </returns>
		/// </summary>
		public virtual bool	loadSettings(int categoryIndex) 
		{ 
			if (categoryIndex < 0 || categoryIndex >= printProductsCategoryList.Count)
				return false;
		
			switch (categoryIndex)
			{
				case 0:
					if (!isLoadedCategoryStandard)
					{
						if (!loadCategoryStandard ())
							return false;
					    
						isLoadedCategoryStandard = true;
					}
					break;

				case 1:
					if (!isLoadedCategoryMultiup)
					{
						if (!loadCategoryMultiup ())
							return false;

						isLoadedCategoryMultiup = true;
					}
					break;

				case 2:
					if (!isLoadedCategorySpecial)
					{
						if (!loadCategorySpecial ())
							return false;

						isLoadedCategorySpecial = true;
					}
					break;
					
				case 3:
					if (!isLoadedCategoryPhotoID)
					{
						if (!loadCategoryPhotoID ())
							return false;

						isLoadedCategoryPhotoID = true;
					}
					break;

				case 4:
					if (!isLoadedCategoryPackage)
					{
						if (!loadCategoryPackage ())
							return false;

						isLoadedCategoryPackage = true;
					}
					break;

				case 5:
					if (!isLoadedCategoryMini)
					{
						if (!loadCategoryMini ())
							return false;

						isLoadedCategoryMini = true;
					}
					break;

				case 6:
					if (!isLoadedCategoryAPS)
					{
						if (!loadCategoryAPS ())
							return false;

						isLoadedCategoryAPS = true;
					}
					break;

                case 7:
                    if (!isLoadedCategoryCanvas)
                    {
                        if (!loadCategoryCanvas())
                            return false;

                        isLoadedCategoryCanvas = true;
                    }
                    break;

                case 8:
                    if (!isLoadedCategoryMetallic)
                    {
                        if (!loadCategoryMetallic())
                            return false;

                        isLoadedCategoryMetallic = true;
                    }
                    break;

                case 9:
                    if (!isLoadedCategoryRepositionable)
                    {
                        if (!loadCategoryRepositionable())
                            return false;

                        isLoadedCategoryRepositionable = true;
                    }
                    break;

                case 10:
                    if (!isLoadedCategoryWrappingPaper)
                    {
                        if (!loadCategoryWrappingPaper())
                            return false;

                        isLoadedCategoryWrappingPaper = true;
                    }
                    break;

                case 11:
                    if (!isLoadedCategorySameDayBoard)
                    {
                        if (!loadCategorySameDayBoard())
                            return false;

                        isLoadedCategorySameDayBoard = true;
                    }
                    break;

                case 12:
                    if (!isLoadedCategoryPhotoMagnet)
                    {
                        if (!loadCategoryPhotoMagnet())
                            return false;

                        isLoadedCategoryPhotoMagnet = true;
                    }
                    break;

                case 13:
                    if (!isLoadedCategoryPuzzlePrint)
                    {
                        if (!loadCategoryPuzzlePrint())
                            return false;

                        isLoadedCategoryPuzzlePrint = true;
                    }
                    break;

                case 14:
                    if (!isLoadedCategoryMug)
                    {
                        if (!loadCategoryMug())
                            return false;

                        isLoadedCategoryMug = true;
                    }
                    break;

                case 15:
                    if (!isLoadedCategoryDrinkware)
                    {
                        if (!loadCategoryDrinkware())
                            return false;

                        isLoadedCategoryDrinkware = true;
                    }
                    break;

                case DuplexProductsCategory:
                    if (!isLoadedCategoryDuplex)
                    {
                        if (!loadCategoryDuplex())
                            return false;

                        isLoadedCategoryDuplex = true;
                    }
                    break;

                case DIYProductsCategory:
                    if (!isLoadedCategoryDIY)
                    {
                        if (!loadCategoryDIY())
                            return false;

                        isLoadedCategoryDIY = true;
                    }
                    break;
				default:
					return false;
			}
			
			return true;
		}

		/// <summary> Saves changed data of every category to the Safe Config.
		///		<returns> bool true if the saving of data is successful; false otherwise </returns>
		/// </summary>
		public virtual bool	saveAllSettings() 
		{ 
			return saveData (); 
		}

		////////////////////////////////////
		//IstatusController methods
		public virtual bool	ChangesMade 
		{
			get { return _dirty; }
			set { _dirty = value; }
		}

        [Obsolete]
		public virtual String getMessageText() 
		{
			return "FormSetupPrintProducts.Message";
		}

		public virtual bool	getPrintProductsShowFavorites() { return true; }
        public virtual bool getSquarePrintProductsShowFavorites() { return squarePrintProductsShowFavorite; }
        public virtual bool getSquarePrintProductsShowSettings() { return squarePrintProductsShowSettings; }
        public virtual bool getPanoramicPrintProductsShowFavorites() { return PanoramicPrintProductsShowFavorite; }
        public virtual bool getPanoramicPrintProductsShowSettings() { return PanoramicPrintProductsShowSettings; }
		//We want the favorite toggle to always be on at the photo magnet category
		public virtual bool getPrintProductsPhotoMagnetShowFavorites() { return true; }
		////////////////////////////////////

		/// <summary> Retrieves categories data. </summary>
		protected virtual void loadData() 
		{
			printProductsCategoryList = new ArrayList ();
			printProductsCategoryList.Add(MediaSupport.Instance.GetTextString("FormSetupPrintProducts.LabelProductStandard"));				// 0
			printProductsCategoryList.Add(MediaSupport.Instance.GetTextString("FormSetupPrintProducts.LabelProductMultiup"));				// 1
			printProductsCategoryList.Add(MediaSupport.Instance.GetTextString("FormSetupPrintProducts.LabelProductSpecial"));				// 2
			printProductsCategoryList.Add(MediaSupport.Instance.GetTextString("FormSetupPrintProducts.LabelProductPhotoID"));				// 3
			printProductsCategoryList.Add(MediaSupport.Instance.GetTextString("FormSetupPrintProducts.LabelProductPackage"));				// 4
			printProductsCategoryList.Add(MediaSupport.Instance.GetTextString("FormSetupPrintProducts.LabelProductMini"));					// 5
			printProductsCategoryList.Add(MediaSupport.Instance.GetTextString("FormSetupPrintProducts.LabelProductAPS"));					// 6
            printProductsCategoryList.Add(MediaSupport.Instance.GetTextString("FormSetupPrintProducts.LabelProductCanvas"));				// 7
            printProductsCategoryList.Add(MediaSupport.Instance.GetTextString("FormSetupPrintProducts.LabelProductMetallic"));				// 8
            printProductsCategoryList.Add(MediaSupport.Instance.GetTextString("FormSetupPrintProducts.LabelProductRepositionable"));		// 9
            printProductsCategoryList.Add(MediaSupport.Instance.GetTextString("FormSetupPrintProducts.LabelProductWrappingPaper"));		// 10
            printProductsCategoryList.Add(MediaSupport.Instance.GetTextString("FormSetupPrintProducts.LabelProductSameDayBoard"));		// 11
            printProductsCategoryList.Add(MediaSupport.Instance.GetTextString("FormSetupPrintProducts.LabelProductPhotoMagnet"));		// 12
            printProductsCategoryList.Add(MediaSupport.Instance.GetTextString("FormSetupPrintProducts.LabelProductPuzzlePrint"));		// 13
            printProductsCategoryList.Add(MediaSupport.Instance.GetTextString("FormSetupPrintProducts.LabelProductMug"));				// 14
            printProductsCategoryList.Add(MediaSupport.Instance.GetTextString("FormSetupPrintProducts.LabelProductDrinkware"));			// 15

            printProductsCategoryList.Add(MediaSupport.Instance.GetTextString("FormSetupPrintProducts.LabelDuplex"));                   // 16
            printProductsCategoryList.Add(MediaSupport.Instance.GetTextString("FormSetupPrintProducts.LabelProductDIY"));					// 17
			printProductsCategory = "";

			isLoadedCategoryStandard = false; 
			isLoadedCategoryMultiup = false; 
			isLoadedCategorySpecial = false; 
			isLoadedCategoryPhotoID = false;
			isLoadedCategoryPackage = false;
			isLoadedCategoryMini = false;
			isLoadedCategoryAPS = false;
			isLoadedCategoryDuplex = false;
            isLoadedCategoryCanvas = false;
            isLoadedCategoryMetallic = false;
            isLoadedCategoryRepositionable = false;
            isLoadedCategoryWrappingPaper = false;
            isLoadedCategoryPuzzlePrint = false;
            isLoadedCategorySameDayBoard = false;
            isLoadedCategoryPhotoMagnet = false;
			isLoadedCategoryDIY = false;
            isLoadedCategoryMug = false;
            isLoadedCategoryDrinkware = false;

			isShownCategoryStandard = false; 
			isShownCategoryMultiup = false; 
			isShownCategorySpecial = false; 
			isShownCategoryPhotoID = false;
			isShownCategoryPackage = false;
			isShownCategoryMini = false;
			isShownCategoryAPS = false;
			isShownCategoryDuplex = false;
            isShownCategoryCanvas = false;
            isShownCategoryMetallic = false;
            isShownCategoryRepositionable = false;
            isShownCategoryWrappingPaper = false;
            isShownCategoryPuzzlePrint = false;
            isShownCategorySameDayBoard = false;
            isShownCategoryPhotoMagnet = false;
			isShownCategoryDIY = false;
            isShownCategoryMug = false;
            isShownCategoryDrinkware = false;
		}

		/// <summary> Retrieves data from a category - "1-Standard Prints". </summary>
		protected virtual bool loadCategoryStandard() 
		{
			printProductsStandardProductList = new ArrayList ();
			printProductsStandardProductSelectedList = new ArrayList ();
            squarePrintProductsList = new List<string>();
            squarePrintProductsSelectedList = new List<bool>();
            PanoramicPrintProductsList = new List<string>();
            PanoramicPrintProductsSelectedList = new List<bool>();
			
			ProductSelectionList productList = GetProductSelectionList (_standardCategories, _mediaType, _btcProducts);

			FilterOutProductList (ref productList);

            FilterSquarePrints(ref productList);
            FilterPanoramicPrints(ref productList);
			int totalCount = (productList == null) ? 0 : productList.Count;
			for (int n = 0; n < totalCount; n++)
			{
				printProductsStandardProductList.Add (productList.Item (n).ProductID);
				printProductsStandardProductSelectedList.Add (_btcProducts ? productList.Item(n).IsBtcEnabled : productList.Item(n).Enabled);
			}

			printProductsStandardBatchEnlargementEnabled = false;
			printProductsStandardBatchEnlargement = "";

			printProductsStandardSizeDefaultList = new ArrayList ();
			printProductsStandardSizeFavorite1List = new ArrayList ();
			printProductsStandardSizeFavorite2List = new ArrayList ();
			printProductsStandardSizeDefault = "";
            printProductsStandardSizeFavorite1 = "";
            printProductsStandardSizeFavorite2 = "";
		
			setPrintProductsStandardSizeFavorite1List ();
			setPrintProductsStandardSizeFavorite2List ();

            squarePrintProductsSizeDefaultList = new List<string>();
            squarePrintProductsSizeFavorite1List = new List<string>();
            squarePrintProductsSizeFavorite2List = new List<string>();	
            squarePrintProductsSizeDefault = "";
            squarePrintProductsSizeFavorite1 = "";
            squarePrintProductsSizeFavorite2 = "";
            setSquarePrintProductsSizeFavorite1List();
            setSquarePrintProductsSizeFavorite2List();

            PanoramicPrintProductsSizeDefaultList = new List<string>();
            PanoramicPrintProductsSizeFavorite1List = new List<string>();
            PanoramicPrintProductsSizeFavorite2List = new List<string>();
            PanoramicPrintProductsSizeDefault = "";
            PanoramicPrintProductsSizeFavorite1 = "";
            PanoramicPrintProductsSizeFavorite2 = "";
            setPanoramicPrintProductsSizeFavorite1List();
            setPanoramicPrintProductsSizeFavorite2List();

            return true;
		}

		/// <summary> Retrieves data from a category - "2-Multi-up". </summary>
		protected virtual bool loadCategoryMultiup() 
		{
			printProductsMultiupProductList = new ArrayList ();
			printProductsMultiupProductSelectedList = new ArrayList ();

			ProductSelectionList productList = GetProductSelectionList (_multiUpCategories, _mediaType, _btcProducts);
            FilterOutProductList (ref productList);

			int totalCount = (productList == null) ? 0 : productList.Count;
			for (int n = 0; n < totalCount; n++)
			{
				printProductsMultiupProductList.Add (productList.Item (n).ProductID);
				printProductsMultiupProductSelectedList.Add (_btcProducts ? productList.Item(n).IsBtcEnabled : productList.Item(n).Enabled);
			}

			return true;
		}

		/// <summary> Retrieves data from a category - "3-Special". </summary>
		protected virtual bool loadCategorySpecial() 
		{
			printProductsSpecialProductList = new ArrayList ();
			printProductsSpecialProductSelectedList = new ArrayList ();

			ProductSelectionList productList = GetProductSelectionList (_specialCategories, _mediaType, _btcProducts);
            FilterOutProductList (ref productList);

			int totalCount = (productList == null) ? 0 : productList.Count;
			for (int n = 0; n < totalCount; n++)
			{
				printProductsSpecialProductList.Add (productList.Item (n).ProductID);
				printProductsSpecialProductSelectedList.Add (_btcProducts ? productList.Item(n).IsBtcEnabled : productList.Item(n).Enabled);
			}

			return true;
		}

		/// <summary> Retrieves data from a category - "4-Photo ID". </summary>
		protected virtual bool loadCategoryPhotoID() 
		{
			printProductsPhotoIDProductList = new ArrayList ();
			printProductsPhotoIDProductSelectedList = new ArrayList ();

			ProductSelectionList productList = GetProductSelectionList (_photoIdCategories, _mediaType, _btcProducts);
			FilterOutProductList (ref productList);
			
			int totalCount = (productList == null) ? 0 : productList.Count;
			for (int n = 0; n < totalCount; n++)
			{
				printProductsPhotoIDProductList.Add (productList.Item (n).ProductID);
				printProductsPhotoIDProductSelectedList.Add (_btcProducts ? productList.Item(n).IsBtcEnabled : productList.Item(n).Enabled);
			}

			printProductsPhotoIDPassportGuideEnabled = false;
			printProductsPhotoIDHeadSizeList = new ArrayList ();
			printProductsPhotoIDHeadSize = "";

		    biometricIDManualAdjustEnabled = false;

			printProductsPhotoIDSizeDefaultList = new ArrayList ();

            // Fill in the photo ID size default list
            for (int n = 0; n < printProductsPhotoIDProductList.Count; n++)
            {
                printProductsPhotoIDSizeDefaultList.Add(printProductsPhotoIDProductList[n]);
            }
			printProductsPhotoIDSizeDefault = "";
			
			return true;
		}

		/// <summary> Retrieves data from a category - "6-Package". </summary>
		protected virtual bool loadCategoryPackage() 
		{
			printProductsPackageProductList = new ArrayList ();
			printProductsPackageProductSelectedList = new ArrayList ();
			
			ProductSelectionList productList = GetProductSelectionList (_packageCategories, _mediaType, _btcProducts);
			FilterOutProductList (ref productList);

			int totalCount = (productList == null) ? 0 : productList.Count;
			for (int n = 0; n < totalCount; n++)
			{
				printProductsPackageProductList.Add (productList.Item (n).ProductID);
				printProductsPackageProductSelectedList.Add (_btcProducts ? productList.Item(n).IsBtcEnabled : productList.Item(n).Enabled);
			}

			return true;
		}

		/// <summary> Retrieves data from a category - "7-Mini Prints". </summary>
		protected virtual bool loadCategoryMini() 
		{
			try
			{
				printProductsMiniProductList = new ArrayList ();
				printProductsMiniProductSelectedList = new ArrayList ();
			
				ProductSelectionList productList = GetProductSelectionList (_miniCategories, _mediaType, _btcProducts);

                // Created ProductsToExclude list
                ProductIdsToExclude = new List<string>();
                string[] miniProducts = Cfg.GetSubKeyNames(MINI_PRINTS_PRODUCTS);
                if (miniProducts != null)
                {
                    foreach (string miniProduct in miniProducts)
                    {
                        string key = MINI_PRINTS_PRODUCTS + "\\" + miniProduct;
                        string alternateProductID = Cfg.GetString(key, "AlternateProductID", "");
                        string productID = Cfg.GetString(key, "ProductID", "");
                        if (alternateProductID != null && alternateProductID.Length > 0 && productID != null && productID.Length > 0 &&
                            ListContains(productList, productID) && ListContains(productList, alternateProductID) &&
                            !ProductIdsToExclude.Contains(alternateProductID))
                        {
                            ProductIdsToExclude.Add(alternateProductID);
                        }
                    }
                }

				FilterOutProductList (ref productList);

				int totalCount = (productList == null) ? 0 : productList.Count;
				for (int n = 0; n < totalCount; n++)
				{
					printProductsMiniProductList.Add (productList.Item (n).ProductID);
					printProductsMiniProductSelectedList.Add (_btcProducts ? productList.Item(n).IsBtcEnabled : productList.Item(n).Enabled);
				}
			}
			catch (Exception ex)
			{
				_logger.LogErr("Exception occurred while loading the list of mini print products. {0}", ex.ToString());
				return false;
			}
			
			return true;
		}

		/// <summary> Retrieves data from a category - "8-APS". </summary>
		protected virtual bool loadCategoryAPS() 
		{
			printProductsAPSProductList = new ArrayList ();
			printProductsAPSProductSelectedList = new ArrayList ();
			
			ProductSelectionList productList = GetProductSelectionList (_apsCategories, _mediaType, _btcProducts);
			FilterOutProductList (ref productList);

			int totalCount = (productList == null) ? 0 : productList.Count;
			for (int n = 0; n < totalCount; n++)
			{
				printProductsAPSProductList.Add (productList.Item (n).ProductID);
				printProductsAPSProductSelectedList.Add (_btcProducts ? productList.Item(n).IsBtcEnabled : productList.Item(n).Enabled);
			}

			return true;
		}

		/// <summary> Retrieves data from a category - "12-duplex". </summary>
		protected virtual bool loadCategoryDuplex() 
		{
			printProductsDuplexProductList = new ArrayList ();
			printProductsDuplexProductSelectedList = new ArrayList ();
			
			ProductSelectionList productList = GetProductSelectionList (_duplexCategories, _duplexMediaType, _btcProducts);
			FilterOutProductList (ref productList);

			int totalCount = (productList == null) ? 0 : productList.Count;
			for (int n = 0; n < totalCount; n++)
			{
				printProductsDuplexProductList.Add (productList.Item (n).ProductID);
				printProductsDuplexProductSelectedList.Add (_btcProducts ? productList.Item(n).IsBtcEnabled : productList.Item(n).Enabled);
			}

			return true;
		}

        /// <summary> Retrieves data from a category - "Canvas Prints". </summary>
        protected virtual bool loadCategoryCanvas()
        {
            printProductsCanvasProductList = new ArrayList();
            printProductsCanvasProductSelectedList = new ArrayList();

            ProductSelectionList productList = GetProductSelectionList(_canvasCategories, _mediaType, _btcProducts);
            FilterOutProductList(ref productList);

            int totalCount = (productList == null) ? 0 : productList.Count;
            for (int n = 0; n < totalCount; n++)
            {
                printProductsCanvasProductList.Add(productList.Item(n).ProductID);
                printProductsCanvasProductSelectedList.Add(_btcProducts ? productList.Item(n).IsBtcEnabled : productList.Item(n).Enabled);
            }

            return true;
        }

        /// <summary> Retrieves data from a category - "Metallic Prints". </summary>
        protected virtual bool loadCategoryMetallic()
        {
            printProductsMetallicProductList = new ArrayList();
            printProductsMetallicProductSelectedList = new ArrayList();

            ProductSelectionList productList = GetProductSelectionList(_metallicCategories, _mediaType, _btcProducts);
            FilterOutProductList(ref productList);

            int totalCount = (productList == null) ? 0 : productList.Count;
            for (int n = 0; n < totalCount; n++)
            {
                printProductsMetallicProductList.Add(productList.Item(n).ProductID);
                printProductsMetallicProductSelectedList.Add(_btcProducts ? productList.Item(n).IsBtcEnabled : productList.Item(n).Enabled);
            }

            return true;
        }

        /// <summary> Retrieves data from a category - "Repositionable Prints". </summary>
        protected virtual bool loadCategoryRepositionable()
        {
            printProductsRepositionableProductList = new ArrayList();
            printProductsRepositionableProductSelectedList = new ArrayList();

            ProductSelectionList productList = GetProductSelectionList(_repositionableCategories, _mediaType, _btcProducts);
            FilterOutProductList(ref productList);

            int totalCount = (productList == null) ? 0 : productList.Count;
            for (int n = 0; n < totalCount; n++)
            {
                printProductsRepositionableProductList.Add(productList.Item(n).ProductID);
                printProductsRepositionableProductSelectedList.Add(_btcProducts ? productList.Item(n).IsBtcEnabled : productList.Item(n).Enabled);
            }

            return true;
        }

        /// <summary> Retrieves data from a category - "Wrapping Paper Prints". </summary>
        protected virtual bool loadCategoryWrappingPaper()
        {
            printProductsWrappingPaperProductList = new ArrayList();
            printProductsWrappingPaperProductSelectedList = new ArrayList();

            ProductSelectionList productList = GetProductSelectionList(_wrappingPaperCategories, _mediaType, _btcProducts);
            FilterOutProductList(ref productList);

            int totalCount = (productList == null) ? 0 : productList.Count;
            for (int n = 0; n < totalCount; n++)
            {
                printProductsWrappingPaperProductList.Add(productList.Item(n).ProductID);
                printProductsWrappingPaperProductSelectedList.Add(_btcProducts ? productList.Item(n).IsBtcEnabled : productList.Item(n).Enabled);
            }

            return true;
        }

        /// <summary> Retrieves data from a category - "Puzzle Prints". </summary>
        protected virtual bool loadCategoryPuzzlePrint()
        {
            printProductsPuzzlePrintProductList = new ArrayList();
            printProductsPuzzlePrintProductSelectedList = new ArrayList();

            ProductSelectionList productList = GetProductSelectionList(_puzzlePrintCategories, _mediaType, _btcProducts);
            FilterOutProductList(ref productList);

            int totalCount = (productList == null) ? 0 : productList.Count;
            for (int n = 0; n < totalCount; n++)
            {
                printProductsPuzzlePrintProductList.Add(productList.Item(n).ProductID);
                printProductsPuzzlePrintProductSelectedList.Add(_btcProducts ? productList.Item(n).IsBtcEnabled : productList.Item(n).Enabled);
            }

            return true;
        }

        /// <summary> Retrieves data from a category - "Same Day Board Prints". </summary>
        protected virtual bool loadCategorySameDayBoard()
        {
            printProductsSameDayBoardProductList = new ArrayList();
            printProductsSameDayBoardProductSelectedList = new ArrayList();

            ProductSelectionList productList = GetProductSelectionList(_sameDayBoardCategories, _mediaType, _btcProducts);
            FilterOutProductList(ref productList);

            int totalCount = (productList == null) ? 0 : productList.Count;
            for (int n = 0; n < totalCount; n++)
            {
                printProductsSameDayBoardProductList.Add(productList.Item(n).ProductID);
                printProductsSameDayBoardProductSelectedList.Add(_btcProducts ? productList.Item(n).IsBtcEnabled : productList.Item(n).Enabled);
            }

            return true;
        }

        /// <summary> Retrieves data from a category - "Photo Magnet Prints". </summary>
        protected virtual bool loadCategoryPhotoMagnet()
        {
            ProductSelectionList productList1 = GetProductSelectionList(_photoMagnetCategories, _mediaType, _btcProducts);
            ProductSelectionList productList2 = GetProductSelectionList(_morePhotoMagnetCategories, _mediaType, _btcProducts);
           
            int totalCount = 0;
            FilterOutProductList(ref productList1);
            FilterOutProductList(ref productList2);

            printProductsPhotoMagnetProductList = new ArrayList();
            printProductsPhotoMagnetProductSelectedList = new ArrayList();

            totalCount = (productList1 == null) ? 0 : productList1.Count;
            for (int n = 0; n < totalCount; n++)
            {
                string productID = "PRODUCT_" + productList1.Item(n).ProductID;
                printProductsPhotoMagnetProductList.Add(productID);
                printProductsPhotoMagnetProductSelectedList.Add(_btcProducts ? productList1.Item(n).IsBtcEnabled : productList1.Item(n).Enabled);
            }

            totalCount = (productList2 == null) ? 0 : productList2.Count;
            for (int n = 0; n < totalCount; n++)
            {
                string productID = productList2.Item(n).ProductID;
                printProductsPhotoMagnetProductList.Add(productID);
                printProductsPhotoMagnetProductSelectedList.Add(_btcProducts ? productList2.Item(n).IsBtcEnabled : productList2.Item(n).Enabled);
            }

            printProductsPhotoMagnetSizeDefaultList = new ArrayList();
            printProductsPhotoMagnetSizeFavorite1List = new ArrayList();
            printProductsPhotoMagnetSizeFavorite2List = new ArrayList();
            printProductsPhotoMagnetSizeDefault = "";
            printProductsPhotoMagnetSizeFavorite1 = "";
            printProductsPhotoMagnetSizeFavorite2 = "";

            setPrintProductsPhotoMagnetSizeFavorite1List();
            setPrintProductsPhotoMagnetSizeFavorite2List();

            return true;
        }

        /// <summary> Retrieves data from DIY category. </summary>
        /// if the config does not enable DIY then skip to load the category.
        /// The DIY enablers decide whether DIY is enabled.
        protected virtual bool loadCategoryDIY()
        {
            if (!DIYEnabled)
                return false;

            printProductsDIYProductList = new ArrayList();
            printProductsDIYProductSelectedList = new ArrayList();

            ProductSelectionList productList = GetProductSelectionList(_diyCategories, _mediaType, _btcProducts);
            FilterOutProductList(ref productList);

            int totalCount = (productList == null) ? 0 : productList.Count;
            for (int n = 0; n < totalCount; n++)
            {
                string productID = productList.Item(n).ProductID;
                if (productID == _diyPhotoMagnetProductName)
                {
                    productID = "PRODUCT_" + productID;
                }
                printProductsDIYProductList.Add(productID);
                printProductsDIYProductSelectedList.Add(_btcProducts ? productList.Item(n).IsBtcEnabled : productList.Item(n).Enabled);
            }

            return true;
        }

        private const string _diyPhotoMagnetProductName = "4x6_DIYPhotoMagnet";

        /// <summary> Retrieves data from MUG category. </summary>
        protected virtual bool loadCategoryMug()
        {
            printProductsMugProductList = new ArrayList();
            printProductsMugProductSelectedList = new ArrayList();

            ProductSelectionList productList = GetProductSelectionList(_mugCategories, _mediaType, _btcProducts);
            FilterOutProductList(ref productList);

            int totalCount = (productList == null) ? 0 : productList.Count;
            for (int n = 0; n < totalCount; n++)
            {
                printProductsMugProductList.Add(productList.Item(n).ProductID);
                printProductsMugProductSelectedList.Add(_btcProducts ? productList.Item(n).IsBtcEnabled : productList.Item(n).Enabled);
            }

            return true;
        }

        /// <summary> Retrieves data from DRINKWARE category. </summary>
        protected virtual bool loadCategoryDrinkware()
        {
            printProductsDrinkwareProductList = new ArrayList();
            printProductsDrinkwareProductSelectedList = new ArrayList();

            ProductSelectionList productList = GetProductSelectionList(_drinkwareCategories, _mediaType, _btcProducts);
            FilterOutProductList(ref productList);

            int totalCount = (productList == null) ? 0 : productList.Count;
            for (int n = 0; n < totalCount; n++)
            {
                printProductsDrinkwareProductList.Add(productList.Item(n).ProductID);
                printProductsDrinkwareProductSelectedList.Add(_btcProducts ? productList.Item(n).IsBtcEnabled : productList.Item(n).Enabled);
            }

            return true;
        }

		/// <summary> Saves data to the Safe Config. </summary>
		protected virtual bool saveData() 
		{
            if (isShownCategoryCanvas)
			    SetProductSelectionList (printProductsCanvasProductSelectedList, _canvasCategories, _mediaType, _btcProducts);

            if (isShownCategoryMetallic)
                SetProductSelectionList(printProductsMetallicProductSelectedList, _metallicCategories, _mediaType, _btcProducts);
            if (isShownCategoryRepositionable)
                SetProductSelectionList(printProductsRepositionableProductSelectedList, _repositionableCategories, _mediaType, _btcProducts);
            if (isShownCategoryWrappingPaper)
                SetProductSelectionList(printProductsWrappingPaperProductSelectedList, _wrappingPaperCategories, _mediaType, _btcProducts);
            if (isShownCategoryPuzzlePrint)
			    SetProductSelectionList (printProductsPuzzlePrintProductSelectedList, _puzzlePrintCategories, _mediaType, _btcProducts);
            if (isShownCategorySameDayBoard)
                SetProductSelectionList(printProductsSameDayBoardProductSelectedList, _sameDayBoardCategories, _mediaType, _btcProducts);
            if (isShownCategoryDuplex)
                SetProductSelectionList(printProductsDuplexProductSelectedList, _duplexCategories, _duplexMediaType, _btcProducts);
            if (isShownCategoryAPS)
                SetProductSelectionList(printProductsAPSProductSelectedList, _apsCategories, _mediaType, _btcProducts);
            if (isShownCategoryMini)
                SetProductSelectionList(printProductsMiniProductSelectedList, _miniCategories, _mediaType, _btcProducts);
            if (isShownCategoryMultiup)
                SetProductSelectionList(printProductsMultiupProductSelectedList, _multiUpCategories, _mediaType, _btcProducts);
            if (isShownCategoryPackage)
                SetProductSelectionList(printProductsPackageProductSelectedList, _packageCategories, _mediaType, _btcProducts);
            if (isShownCategoryPhotoID)
                SetProductSelectionList(printProductsPhotoIDProductSelectedList, _photoIdCategories, _mediaType, _btcProducts);
            if (isShownCategorySpecial)
                SetProductSelectionList(printProductsSpecialProductSelectedList, _specialCategories, _mediaType, _btcProducts);
            if (isShownCategoryStandard)
                SetProductSelectionList(printProductsStandardProductSelectedList, _standardCategories, _mediaType, _btcProducts);                        
            if (isShownCategoryPhotoMagnet)
            {
                string[] photoMagnetCategories = _photoMagnetCategories.Concat(_morePhotoMagnetCategories).ToArray();
                SetProductSelectionList(printProductsPhotoMagnetProductSelectedList, photoMagnetCategories, _mediaType, _btcProducts);
            }
			if (isShownCategoryDIY)
				SetProductSelectionList (printProductsDIYProductSelectedList, _diyCategories, _mediaType, _btcProducts);

            if (isShownCategoryMug)
                SetProductSelectionList(printProductsMugProductSelectedList, _mugCategories, _mediaType, _btcProducts);
            if (isShownCategoryDrinkware)
                SetProductSelectionList(printProductsDrinkwareProductSelectedList, _drinkwareCategories, _mediaType, _btcProducts);

            SystemConfigurationMonitor config = new SystemConfigurationMonitor(false);
            config.NotifyConfigurationChanged("FormSetupPrintProductsController");

			return true;
		}

        public static ArrayList FilterOutCategoryList = null;
        public static ArrayList FilterOutUserModeList = null;
        public static List<string> ProductIdsToExclude = null;

        protected virtual ArrayList BuildFilterOutList(string val)
        {
            ArrayList list = new ArrayList();
            if (val != null && val.Length > 0)
            {
            string[] tokenList = val.Split(new char[] { ',' });
                foreach (string token in tokenList)
                {
                    list.Add(token);
                }
            }

            return list;
        }

        protected virtual void BuildFilterOutLists()
        {
            if (FilterOutCategoryList == null)
            {
                FilterOutCategoryList = BuildFilterOutList(FilterOutCategories);
                FilterOutUserModeList = BuildFilterOutList(FilterOutUserModes);
            }
        }

        protected virtual string FilterOutCategories
        {
            get
            {
                return Cfg.GetString("ProductSettingsPrivate", "FilterCategories-Pair1", "");
            }
        }

        protected virtual string FilterOutUserModes
        {
            get
            {
                return Cfg.GetString("ProductSettingsPrivate", "FilterUserModes-Pair1", "");
            }
        }

        protected virtual bool IsUsermodesEnabled(string listOfUsermodes)
        {
            if (listOfUsermodes == null || listOfUsermodes.Length == 0)
                return true;

            bool ret = false;    // it is enough that one of the user modes is Enabled for this to be true
            string[] tokens = listOfUsermodes.Split(new char[] { ';' });
            foreach (string token in tokens)
            {
                ret |= UserModeSettings.IsEnabled(token);
            }

            return ret;
        }

        protected virtual bool IsUsermodesHidden(string listOfUsermodes)
        {
            if (listOfUsermodes == null || listOfUsermodes.Length == 0)
            {
                return true;
            }

            bool allmodeshidden = true;
            bool modelist_hasORing = false;

            string[] tokens;
            if (listOfUsermodes.IndexOf(";") >= 0)
            {
                modelist_hasORing = true;
                allmodeshidden = false;
                tokens = listOfUsermodes.Split(new char[] { ';' });  //By default, Modelist is seperated by '+'; use ';' for OR process.
            }
            else
            {
                tokens = listOfUsermodes.Split(new char[] { '+' });
            }

            foreach (string token in tokens)
            {
                UserModeSettings.UserModeSetting us = new UserModeSettings.UserModeSetting(token); //try not to use UserModeSettings.IsHidden which will call the UserModeSettings constructor by default.
                if (modelist_hasORing)
                    allmodeshidden |= us.Hidden;
                else
                    allmodeshidden &= us.Hidden;
            }

            return allmodeshidden;
        }

        protected virtual void FilterSquarePrints(ref ProductSelectionList productList)
        {
            if (productList == null || productList.Count == 0)
                return;

            try
            {
                IBOFactory boFactory = new BOFactory();
                IRowCollection rowCollection = (IRowCollection)boFactory.GetBO("CategoryToProductXRefCollection", true);

                if (squarePrintsCategory != null && squarePrintsCategory != "")
                {
                    IRow[] rows = rowCollection.GetRows(true, "categoryname='" + squarePrintsCategory.Replace("'", "''") + "'");

                    if (rows != null)
                    {
                        for (int n = 0; n < rows.Length; n++)
                        {
                            string[] productIDs = productList.getProductIDs();
                            for (int i = 0; i < productIDs.Length; i++)
                            {                              
                                if ((String)rows[n]["ProductIdentifier"] == productIDs[i])
                                {
                                    squarePrintProductsList.Add(productIDs[i]);
                                    squarePrintProductsSelectedList.Add((_btcProducts ? productList.Item(i).IsBtcEnabled : productList.Item(i).Enabled));
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception caught while FilterSquarePrints \n\n{0}", ex.ToString());
            }
        }
        protected virtual void FilterOutProductList(ref ProductSelectionList productList)
        {
            if (productList == null || productList.Count == 0)
                return;

            try
            {
                //Remove productIDs that are bound to categories hidden under current user mode.
                IBOFactory boFactory = new BOFactory();
                IRowCollection rowCollection = (IRowCollection)boFactory.GetBO("CategoryToProductXRefCollection", true);
                if (FilterOutCategoryList != null && FilterOutUserModeList != null && FilterOutCategoryList.Count > 0 && FilterOutUserModeList.Count == FilterOutCategoryList.Count)
                {
                    for (int i = 0; i < FilterOutCategoryList.Count; i++)
                    {

                        if (IsUsermodesHidden ((String) FilterOutUserModeList[i]))
                        {
                            IRow[] rows = rowCollection.GetRows(true, "categoryname='" + ((string)FilterOutCategoryList[i]).Replace("'", "''") + "'");
                            if (rows != null)
                            {
                                for (int j = 0; j < rows.Length; j++)
                                {
                                    string[] productIDs = productList.getProductIDs();
                                    for (int n = 0; n < productIDs.Length; n++)
                                    {
                                        if ((String)rows[j]["ProductIdentifier"] == productIDs[n])
                                        {
                                            productList.Remove(n);
                                            break;
                                        }
                                    }
                                }
                                    
                            }
                        }
                    }
                }

                // Remove products associated with an enabler that is downloaded to the box.
                ProductListHelper.RemoveEnablerDependentProductsFromPSL(ref productList);

                // remove excluded products - used by Mini Prints mostly
                List<int> indexList = new List<int>();

                if ((ProductIdsToExclude != null) && (ProductIdsToExclude.Count > 0))
                {
                    for (int n = 0; n < productList.Count; n++)
                    {
                        ProductSelectionItem item = productList.Item(n);
                        if (ProductIdsToExclude.Contains(item.ProductID))
                            indexList.Add(n);
                    }

                    for (int i = indexList.Count - 1; i >= 0; i--)
                        productList.Remove(indexList[i]);
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception caught while FilterOutProductList \n\n{0}", ex.ToString());
            }
        }

        protected virtual void FilterPanoramicPrints(ref ProductSelectionList productList)
        {
            if (productList == null || productList.Count == 0)
                return;

            try
            {
                IBOFactory boFactory = new BOFactory();
                IRowCollection rowCollection = (IRowCollection)boFactory.GetBO("CategoryToProductXRefCollection", true);
                if (PanoramicPrintsCategory != null && PanoramicPrintsCategory != "")
                {
                    IRow[] rows = rowCollection.GetRows(true, "categoryname='" + PanoramicPrintsCategory.Replace("'", "''") + "'");
                    if (rows != null)
                    {
                        for (int n = 0; n < rows.Length; n++)
                        {
                            string[] productIDs = productList.getProductIDs();
                            for (int i = 0; i < productIDs.Length; i++)
                            {
                                if ((String)rows[n]["ProductIdentifier"] == productIDs[i])
                                {
                                    PanoramicPrintProductsList.Add(productIDs[i]);
                                    PanoramicPrintProductsSelectedList.Add((_btcProducts ? productList.Item(i).IsBtcEnabled : productList.Item(i).Enabled));
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception caught while FilterPanoramicPrints \n\n{0}", ex.ToString());
            }
        }
        

		protected ProductSelectionList GetProductSelectionList (string[] categories, eMediaType media, bool isBtc)
		{
			if (categories == null || categories.Length == 0)
				return null;

			if (media == eMediaType.thermal || isBtc == true)
				return ProductSupportMgr.Mgr.GetAllProductList (categories, media, isBtc);
			else
				return ProductSupportMgr.Mgr.GetAllProductList (categories, media, false);
		}

		protected void SetProductSelectionList (ArrayList selections, string[] categories, eMediaType media, bool isBtc)
		{
			ProductSelectionList productList = GetProductSelectionList (categories, media, isBtc);
			FilterOutProductList (ref productList);

			int totalCount = (productList == null) ? 0 : productList.Count;
			for (int n = 0; n < totalCount; n++)
			{        
				if (_btcProducts)
                {
                    productList.Item(n).IsBtcEnabled = (bool)selections[n];
                }
                else 
                {
                    productList.Item(n).Enabled = (bool)selections[n];
                }
			}

			ProductSupportMgr.Mgr.SetProductsStatus (productList, media, isBtc);
		}

        protected bool ListContains(ProductSelectionList list, string productID)
        {
            foreach (ProductSelectionItem item in list)
            {
                if (item.ProductID.Equals(productID))
                    return true;
            }

            return false;
        }

        protected bool DIYEnabled
        {
            //if any of these are enabled
            get
            {
                return Cfg.GetBool("EnablerList", "DIYProductsEMEA", false) ||					//enables DIY standard prints (matte finish)
						Cfg.GetBool("EnablerList", "DIYProductsEMEA-M", false) ||
						Cfg.GetBool("EnablerList", "DIYProductsUSC", false) ||
						Cfg.GetBool("EnablerList", "DIYProductsHermes", false) ||
						Cfg.GetBool("EnablerList", "DIYDesignerBlock", false) ||		//enables all wood blocks
						Cfg.GetBool("EnablerList", "DIYDesignerBlock2", false) ||
						Cfg.GetBool("EnablerList", "DIYDesignerBlock3", false) ||
						Cfg.GetBool("EnablerList", "DIYAcrylicBlock", false) ||		//enables acrylic block
						Cfg.GetBool("EnablerList", "DIYOrnament", false) ||
						Cfg.GetBool("EnablerList", "DIYSnowflakeOrnament", false) ||	//enables three ornament stock types
						Cfg.GetBool("EnablerList", "DIYKeyring", false) ||				//enables surlyn keyring stock
						Cfg.GetBool("EnablerList", "DIYCoaster", false) ||
						Cfg.GetBool("EnablerList", "DIYDesignerFrame", false) ||		//enables standard frames
						Cfg.GetBool("EnablerList", "DIYGlassFrame", false) ||			//enables glass frames
						Cfg.GetBool("EnablerList", "DIYPhotoMagnet", false) ||			//enables standard photo magnet
						Cfg.GetBool("EnablerList", "DIYBorderedMagnet", false) ||		//enables bordered photo magnet
						Cfg.GetBool("EnablerList", "DIYCollageMagnet", false) ||		//enables 2x three magnet
                        Cfg.GetBool("EnablerList", "DIYSnowGlobe", false) ||           //enables snow globes
                        Cfg.GetBool("EnablerList", "DIYTwoPackMagnet", false);
            }
        }
	}
}
