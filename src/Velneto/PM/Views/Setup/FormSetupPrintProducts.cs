/*
 * Declares the print products setup screen and the large contract its controller must implement.
 * Settings are grouped by product family: categories and their products, photo ID, standard size,
 * square, photo magnet, panoramic and biometric service levels. Most lists share a triple of
 * calls, a count, a string entry by position and a current position, paired with setters that take
 * a position. Separate bool getters decide which parts of the screen to show. The contract ends
 * with a ChangesMade flag and a saveAllSettings call that returns a bool.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.CMSSupport;

//Namespace Cover for Class Items
namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// Summary description for FormSetupPrintProducts.
	/// </summary>
	public class FormSetupPrintProducts : SetupKioskFormBase
	{
		
		#region Class Constructor
		public FormSetupPrintProducts()
		{ }
		#endregion // Class Constructor

		#region Helper Functions
		private IController MyController {
			// The as-cast gives null instead of throwing when the attached controller does not
			// implement IController.
			get { return base.Controller as IController; }
		}

		#endregion // Helper Functions

		#region Interface IController

		public interface IController
		{
			void EnteringForm();

			/// <summary>
			/// Category calls take a single int position. Product calls take a category position
			/// first and a position within that category second, so one product setting is named by
			/// a pair of ints.
			/// </summary>
			int getPrintProductsCategoryCount();
			string getPrintProductsCategoryList(int index);

			int getPrintProductsProductCount(int indexCategory);
			string getPrintProductsProductList(int indexCategory, int indexList);
			bool getPrintProductsProductSelectedList(int indexCategory, int indexList);

			// Photo ID Products
			bool getPrintProductsPhotoIDPassportGuideEnabled();
			/// <summary>
			/// The head size list follows the count, text-by-position and current-position triple.
			/// setPrintProductsPhotoIDHeadSize later takes a position of the same kind.
			/// </summary>
			int getPrintProductsPhotoIDHeadSizeCount();
			string getPrintProductsPhotoIDHeadSizeList(int index);
			int getPrintProductsPhotoIDHeadSizeIndex();

			// Standard Size Products
			bool getPrintProductsStandardBatchEnlargementEnabled();
			/// <summary>
			/// Batch enlargement is exchanged as a string in both directions, with a separate bool
			/// that says whether it is on.
			/// </summary>
			string getPrintProductsStandardBatchEnlargement();

			// Produce Standard Size Default Item List
			int getPrintProductsStandardSizeDefaultCount();
			string getPrintProductsStandardSizeDefaultList(int index);
			int getPrintProductsStandardSizeDefaultIndex();
			// Produce Standard Size Favorite Item List 1
			int getPrintProductsStandardSizeFavorite1Count();
			string getPrintProductsStandardSizeFavorite1List(int index);
			int getPrintProductsStandardSizeFavorite1Index();
			// Produce Standard Size Favorite Item List 2
			int getPrintProductsStandardSizeFavorite2Count();
			string getPrintProductsStandardSizeFavorite2List(int index);
			int getPrintProductsStandardSizeFavorite2Index();

			// Produce Photo ID Size Default Item List
			int getPrintProductsPhotoIDSizeDefaultCount();
			string getPrintProductsPhotoIDSizeDefaultList(int index);
			int getPrintProductsPhotoIDSizeDefaultIndex();

			// Produce Square Size Default Item List
			int getSquarePrintProductsSizeDefaultCount();
			string getSquarePrintProductsSizeDefaultList(int index);
			int getSquarePrintProductsSizeDefaultIndex();
			// Produce Square Size Favorite Item List 1
			int getSquarePrintProductsSizeFavorite1Count();
			string getSquarePrintProductsSizeFavorite1List(int index);
			int getSquarePrintProductsSizeFavorite1Index();
			// Produce Square Size Favorite Item List 2
			int getSquarePrintProductsSizeFavorite2Count();
			string getSquarePrintProductsSizeFavorite2List(int index);
			int getSquarePrintProductsSizeFavorite2Index();

			// Square Length Settings
			bool getSquarePrintProductsShowDefaultSize();
			bool getSquarePrintProductsShowFavorites();
			bool getSquarePrintProductsShowSettings();

			// Produce Photo Magnet Default Item List
			int getPrintProductsPhotoMagnetSizeDefaultCount();
			string getPrintProductsPhotoMagnetSizeDefaultList(int index);
			int getPrintProductsPhotoMagnetSizeDefaultIndex();
			// Produce Photo Magnet Favorite Item List 1
			int getPrintProductsPhotoMagnetSizeFavorite1Count();
			string getPrintProductsPhotoMagnetSizeFavorite1List(int index);
			int getPrintProductsPhotoMagnetSizeFavorite1Index();
			// Produce Photo Magnet Favorite Item List 2
			int getPrintProductsPhotoMagnetSizeFavorite2Count();
			string getPrintProductsPhotoMagnetSizeFavorite2List(int index);
			int getPrintProductsPhotoMagnetSizeFavorite2Index();

			// Produce Photo Magnet Item Settings
			bool getPrintProductsPhotoMagnetShowDefaultSize();
			bool getPrintProductsPhotoMagnetShowFavorites();

			/// <summary>
			/// The Obsolete attribute makes the compiler warn at each call through this member, but
			/// every implementer must still provide it.
			/// </summary>
			[Obsolete]
			string getMessageText();
			
			//Standard Item Settings
			bool getPrintProductsShowStdDefaultSize();
			bool getPrintProductsShowToggleBatchEnlargement();
			
			//Standard Item Settings
			bool getPrintProductsShowBatchEnlargement();
			bool getPrintProductsShowFavoriteOther();

			bool getPrintProductsShowFavorites();

			/// <summary>
			/// There is one check-dialog flag per family: standard, square, photo ID and photo
			/// magnet here, and panoramic at the end of the contract.
			/// </summary>
			bool getPrintProductsShowStandardCheckDialog();
			bool getSquarePrintProductsShowCheckDialog();
			bool getPrintProductsShowPhotoIDCheckDialog();
			bool getPrintProductsShowPhotoMagnetCheckDialog();

			// Standard Item Favorite Button Setting
			void setPrintProductsShowFavorite(bool show);
			void setSquarePrintProductsShowFavorite(bool show);
			void setSquarePrintProductsShowSettings(bool preference);
			void setPrintProductsPhotoMagnetShowFavorite(bool show);
			bool getBiometricIDManualAdjustEnabled();
			void setBiometricIDManualAdjustEnabled(bool bEnabled);

			// Default Service Levels
			int getDefaultBiometricServiceLevelIndex();
			/// <summary>
			/// Unlike the other List calls, this one returns an int for the entry at the given
			/// position, not display text.
			/// </summary>
			int getDefaultBiometricServiceLevelList(int index);
			int getDefaultBiometricServiceLevelCount();
			void setDefaultBiometricServiceLevel(int index);

			/// <summary>
			/// There are three calls per category position: whether the category is loaded, a
			/// request to show it, and whether it is shown. loadSettings further down also takes a
			/// category position and returns a bool.
			/// </summary>
			bool isCategoryLoaded(int categoryIndex);
			void showCategory(int categoryIndex);
			bool isCategoryShown(int categoryIndex);

			void setPrintProductsCategory(int index);
			void setPrintProductsProductSelectedList(int indexCategory, int indexList, bool newVal);

			//Photo IDs
			void setPrintProductsPhotoIDPassportGuideEnabled(bool newVal);
			void setPrintProductsPhotoIDHeadSize(int index);

			//Standard
			void setPrintProductsStandardBatchEnlargementEnabled(bool newVal);
			void setPrintProductsStandardBatchEnlargement(string newVal);
			/// <summary>
			/// The Favorite1List and Favorite2List setters take no arguments, unlike the
			/// position-taking setters beside them. The same shape repeats for square, photo magnet
			/// and panoramic.
			/// </summary>
			void setPrintProductsStandardSizeFavorite1List();
			void setPrintProductsStandardSizeFavorite2List();
			void setPrintProductsStandardSizeDefault(int index);
			void setPrintProductsStandardSizeFavorite1(int index);
			void setPrintProductsStandardSizeFavorite2(int index);

			//Photo ID
			void setPrintProductsPhotoIDSizeDefault(int index);

			// Produce Square Settings
			void setSquarePrintProductsSizeFavorite1List();
			void setSquarePrintProductsSizeFavorite2List();
			void setSquarePrintProductsSizeDefault(int index);
			void setSquarePrintProductsSizeFavorite1(int index);
			void setSquarePrintProductsSizeFavorite2(int index);

			// Produce Photo Magnet Settings
			void setPrintProductsPhotoMagnetSizeDefault(int index);
			void setPrintProductsPhotoMagnetSizeFavorite1(int index);
			void setPrintProductsPhotoMagnetSizeFavorite2(int index);
			void setPrintProductsPhotoMagnetSizeFavorite1List();
			void setPrintProductsPhotoMagnetSizeFavorite2List();

			bool loadSettings(int categoryIndex);

			/// <summary>
			/// This is the only property in the contract and can be read and written, unlike the
			/// method pairs used everywhere else.
			/// </summary>
			bool ChangesMade { get; set; }

			bool saveAllSettings();

			//Panoramic
			// Produce Panoramic Size Default Item List
			int getPanoramicPrintProductsSizeDefaultCount();
			/// <summary>
			/// Panoramic mirrors the square group's default and two favourite lists and its three
			/// show getters, but declares no setters for its show flags.
			/// </summary>
			string getPanoramicPrintProductsSizeDefaultList(int index);
			int getPanoramicPrintProductsSizeDefaultIndex();
			// Produce Panoramic Size Favorite Item List 1
			int getPanoramicPrintProductsSizeFavorite1Count();
			string getPanoramicPrintProductsSizeFavorite1List(int index);
			int getPanoramicPrintProductsSizeFavorite1Index();
			// Produce Panoramic Size Favorite Item List 2
			int getPanoramicPrintProductsSizeFavorite2Count();
			string getPanoramicPrintProductsSizeFavorite2List(int index);
			int getPanoramicPrintProductsSizeFavorite2Index();

			// Panoramic Length Settings
			bool getPanoramicPrintProductsShowDefaultSize();
			bool getPanoramicPrintProductsShowFavorites();
			bool getPanoramicPrintProductsShowSettings();

			void setPanoramicPrintProductsSizeFavorite1List();
			void setPanoramicPrintProductsSizeFavorite2List();
			void setPanoramicPrintProductsSizeDefault(int index);
			void setPanoramicPrintProductsSizeFavorite1(int index);
			void setPanoramicPrintProductsSizeFavorite2(int index);

			bool getPanoramicPrintProductsShowCheckDialog();

		}

		#endregion // Interface IController
	}
}
