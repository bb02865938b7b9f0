/*
 * Lets the setup screen choose default and favorite print sizes through a modal size picker, and
 * keeps the form's index fields, the button captions and the controller in step. Each set method
 * copies a size list out of the controller by count and index, and opens
 * DialogPrintSizeSelectionXL on a starting index. On OK it stores the chosen index, calls the
 * matching change method, passes the index to the controller and marks the setup dirty. The change
 * methods clamp an index to its list, rebuild a button caption from localized text and push the
 * index to the controller. The standard, PhotoID and magnet pickers depend on
 * currentCategoryIndex, while the square and panoramic favorite pickers run in any category. The
 * check methods test a size name against the selected products of a category, and every method
 * does nothing when MyController is null.
 */
using System.Windows.Forms;
using Velneto.PM.Views;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Media;
using Velneto.PM.Views.SelectionViews;

namespace Velneto.PM.Views.Setup
{
	public partial class FormSetupPrintProductsXL
	{



		#region Methods


		#region Helpers
		/// <summary>
		/// Opens the default-size picker for the current category: 3 uses the PhotoID size lists, 0
		/// the standard lists and 12 the photo magnet lists, and any other category opens nothing.
		/// The dialog starts at the stored default index as it is, with no clamping, unlike the
		/// favorite pickers below.
		/// </summary>
		private void setPrintSizeDefault()
		{
			// Without a controller nothing is shown and no field changes.
			if (MyController != null)
			{
				// Each category branch returns once its dialog has closed, so at most one picker
				// appears per call.
				if (currentCategoryIndex == 3)
				{
					// The controller exposes the list only by count and index, so it is copied
					// into an array entry by entry; a count of 0 gives an empty array and an empty
					// picker.
					int count = MyController.getPrintProductsPhotoIDSizeDefaultCount();
					string[] displayValueList = new string[count];
					for (int i = 0 ; i < count ; i++)
						displayValueList[i] = MyController.getPrintProductsPhotoIDSizeDefaultList(i);
					// The dialog receives a text key for its type, the display list and the
					// starting index; PrintSizeValueIndex is read back only when the user confirms
					// with OK.
					DialogPrintSizeSelectionXL dialogSizeSelection = new DialogPrintSizeSelectionXL();
					dialogSizeSelection.PrintSizeType = "PrintSizeDefault";
					dialogSizeSelection.PrintSizeValueList = displayValueList;
					dialogSizeSelection.PrintSizeValueIndex = currentPhotoIDSizeDefaultIndex;
					if (dialogSizeSelection.ShowDialog() == DialogResult.OK)
					{
						// The chosen index is stored in the field before changePrintSizeDefault
						// runs and before it is passed to the controller. The dirty flag is set
						// even when the user confirms the index that was already selected.
						currentPhotoIDSizeDefaultIndex = dialogSizeSelection.PrintSizeValueIndex;
						changePrintSizeDefault();
						MyController.setPrintProductsPhotoIDSizeDefault(currentPhotoIDSizeDefaultIndex);
						modifyDirtyFlag();
					}
					// A form shown with ShowDialog is not disposed when it closes, so it is
					// disposed here on every outcome, OK or cancel.
					dialogSizeSelection.Dispose();
					dialogSizeSelection = null;
					return;
				}
				// Same flow on the standard default list and currentStandardSizeDefaultIndex.
				if (currentCategoryIndex == 0) // print
				{
					int count = MyController.getPrintProductsStandardSizeDefaultCount();
					string[] displayValueList = new string[count];
					for (int i = 0 ; i < count ; i++)
						displayValueList[i] = MyController.getPrintProductsStandardSizeDefaultList(i);
					DialogPrintSizeSelectionXL dialogSizeSelection = new DialogPrintSizeSelectionXL();
					dialogSizeSelection.PrintSizeType = "PrintSizeDefault";
					dialogSizeSelection.PrintSizeValueList = displayValueList;
					dialogSizeSelection.PrintSizeValueIndex = currentStandardSizeDefaultIndex;
					if (dialogSizeSelection.ShowDialog() == DialogResult.OK)
					{
						currentStandardSizeDefaultIndex = dialogSizeSelection.PrintSizeValueIndex;
						changePrintSizeDefault();
						MyController.setPrintProductsStandardSizeDefault(currentStandardSizeDefaultIndex);
						modifyDirtyFlag();
					}
					dialogSizeSelection.Dispose();
					dialogSizeSelection = null;
					return;
				}
				// Same flow on the photo magnet default list and
				// currentPhotoMagnetSizeDefaultIndex.
				if (currentCategoryIndex == 12)
				{
					int count = MyController.getPrintProductsPhotoMagnetSizeDefaultCount();
					string[] displayValueList = new string[count];
					for (int i = 0; i < count; i++)
						displayValueList[i] = MyController.getPrintProductsPhotoMagnetSizeDefaultList(i);
					DialogPrintSizeSelectionXL dialogSizeSelection = new DialogPrintSizeSelectionXL();
					dialogSizeSelection.PrintSizeType = "PrintSizeDefault";
					dialogSizeSelection.PrintSizeValueList = displayValueList;
					dialogSizeSelection.PrintSizeValueIndex = currentPhotoMagnetSizeDefaultIndex;
					if (dialogSizeSelection.ShowDialog() == DialogResult.OK)
					{
						currentPhotoMagnetSizeDefaultIndex = dialogSizeSelection.PrintSizeValueIndex;
						changePrintSizeDefault();
						MyController.setPrintProductsPhotoMagnetSizeDefault(currentPhotoMagnetSizeDefaultIndex);
						modifyDirtyFlag();
					}
					dialogSizeSelection.Dispose();
					dialogSizeSelection = null;
					return;
				}
			}
		}


		/// <summary>
		/// Opens the favorite-1 picker for category 0 (standard lists) or 12 (photo magnet lists);
		/// other categories, including 3, do nothing. Unlike the default picker, the starting index
		/// is reloaded from the controller and clamped before the dialog opens.
		/// </summary>
		private void setPrintSizeFavorite1()
		{
			if (MyController != null)
			{
				if (currentCategoryIndex == 0) // print
				{
					int count = MyController.getPrintProductsStandardSizeFavorite1Count();
					string[] displayValueList = new string[count];
					for (int i = 0 ; i < count ; i++)
						displayValueList[i] = MyController.getPrintProductsStandardSizeFavorite1List(i);
					// Clamp the controller's stored index into the list. With count 4 (max 3), a
					// stored 7 becomes 0 rather than 3, a stored -2 becomes 0, and 2 stays 2. An
					// empty list sets the index to -1, and that -1 is handed to the dialog as its
					// start index.
					if (count > 0)
					{
						int minIndex = 0;
						int maxIndex = count - 1;
						currentStandardSizeFavorite1Index = MyController.getPrintProductsStandardSizeFavorite1Index();
						currentStandardSizeFavorite1Index = (currentStandardSizeFavorite1Index > maxIndex ? minIndex : (currentStandardSizeFavorite1Index < minIndex ? minIndex : currentStandardSizeFavorite1Index));
					}
					else
						currentStandardSizeFavorite1Index = -1;
					DialogPrintSizeSelectionXL dialogSizeSelection = new DialogPrintSizeSelectionXL();
					dialogSizeSelection.PrintSizeType = "PrintSizeFavorite1";
					dialogSizeSelection.PrintSizeValueList = displayValueList;
					dialogSizeSelection.PrintSizeValueIndex = currentStandardSizeFavorite1Index;
					// On OK the dialog's index replaces the clamped one, then the change method,
					// the controller setter and the dirty flag run in that order. On cancel the
					// field still holds the clamped controller value, even though nothing is
					// saved.
					if (dialogSizeSelection.ShowDialog() == DialogResult.OK)
					{
						currentStandardSizeFavorite1Index = dialogSizeSelection.PrintSizeValueIndex;
						changePrintSizeFavorite1();
						MyController.setPrintProductsStandardSizeFavorite1(currentStandardSizeFavorite1Index);
						modifyDirtyFlag();
					}
					dialogSizeSelection.Dispose();
					dialogSizeSelection = null;
					return;
				}
				// Photo magnet branch: the same reload, clamp and dialog steps on the magnet
				// favorite-1 list and currentPhotoMagnetSizeFavorite1Index.
				if (currentCategoryIndex == 12)
				{
					int count = MyController.getPrintProductsPhotoMagnetSizeFavorite1Count();
					string[] displayValueList = new string[count];
					for (int i = 0; i < count; i++)
						displayValueList[i] = MyController.getPrintProductsPhotoMagnetSizeFavorite1List(i);
					if (count > 0)
					{
						int minIndex = 0;
						int maxIndex = count - 1;
						currentPhotoMagnetSizeFavorite1Index = MyController.getPrintProductsPhotoMagnetSizeFavorite1Index();
						currentPhotoMagnetSizeFavorite1Index = (currentPhotoMagnetSizeFavorite1Index > maxIndex ? minIndex : (currentPhotoMagnetSizeFavorite1Index < minIndex ? minIndex : currentPhotoMagnetSizeFavorite1Index));
					}
					else
						currentPhotoMagnetSizeFavorite1Index = -1;
					DialogPrintSizeSelectionXL dialogSizeSelection = new DialogPrintSizeSelectionXL();
					dialogSizeSelection.PrintSizeType = "PrintSizeFavorite1";
					dialogSizeSelection.PrintSizeValueList = displayValueList;
					dialogSizeSelection.PrintSizeValueIndex = currentPhotoMagnetSizeFavorite1Index;
					if (dialogSizeSelection.ShowDialog() == DialogResult.OK)
					{
						currentPhotoMagnetSizeFavorite1Index = dialogSizeSelection.PrintSizeValueIndex;
						changePrintSizeFavorite1();
						MyController.setPrintProductsPhotoMagnetSizeFavorite1(currentPhotoMagnetSizeFavorite1Index);
						modifyDirtyFlag();
					}
					dialogSizeSelection.Dispose();
					dialogSizeSelection = null;
					return;
				}
			}
		}


		/// <summary>
		/// Same as setPrintSizeFavorite1 but with the favorite-2 lists, fields and change method,
		/// again only for categories 0 and 12.
		/// </summary>
		private void setPrintSizeFavorite2()
		{
			if (MyController != null)
			{
				if (currentCategoryIndex == 0) // print
				{
					int count = MyController.getPrintProductsStandardSizeFavorite2Count();
					string[] displayValueList = new string[count];
					for (int i = 0 ; i < count ; i++)
						displayValueList[i] = MyController.getPrintProductsStandardSizeFavorite2List(i);
					// Same clamp rule: an index above the last entry resets to 0, not to the last
					// entry.
					if (count > 0)
					{
						int minIndex = 0;
						int maxIndex = count - 1;
						currentStandardSizeFavorite2Index = MyController.getPrintProductsStandardSizeFavorite2Index();
						currentStandardSizeFavorite2Index = (currentStandardSizeFavorite2Index > maxIndex ? minIndex : (currentStandardSizeFavorite2Index < minIndex ? minIndex : currentStandardSizeFavorite2Index));
					}
					else
						currentStandardSizeFavorite2Index = -1;
					DialogPrintSizeSelectionXL dialogSizeSelection = new DialogPrintSizeSelectionXL();
					dialogSizeSelection.PrintSizeType = "PrintSizeFavorite2";
					dialogSizeSelection.PrintSizeValueList = displayValueList;
					dialogSizeSelection.PrintSizeValueIndex = currentStandardSizeFavorite2Index;
					if (dialogSizeSelection.ShowDialog() == DialogResult.OK)
					{
						currentStandardSizeFavorite2Index = dialogSizeSelection.PrintSizeValueIndex;
						changePrintSizeFavorite2();
						MyController.setPrintProductsStandardSizeFavorite2(currentStandardSizeFavorite2Index);
						modifyDirtyFlag();
					}
					dialogSizeSelection.Dispose();
					dialogSizeSelection = null;
					return;
				}
				if (currentCategoryIndex == 12)
				{
					int count = MyController.getPrintProductsPhotoMagnetSizeFavorite2Count();
					string[] displayValueList = new string[count];
					for (int i = 0; i < count; i++)
						displayValueList[i] = MyController.getPrintProductsPhotoMagnetSizeFavorite2List(i);
					if (count > 0)
					{
						int minIndex = 0;
						int maxIndex = count - 1;
						currentPhotoMagnetSizeFavorite2Index = MyController.getPrintProductsPhotoMagnetSizeFavorite2Index();
						currentPhotoMagnetSizeFavorite2Index = (currentPhotoMagnetSizeFavorite2Index > maxIndex ? minIndex : (currentPhotoMagnetSizeFavorite2Index < minIndex ? minIndex : currentPhotoMagnetSizeFavorite2Index));
					}
					else
						currentPhotoMagnetSizeFavorite2Index = -1;
					DialogPrintSizeSelectionXL dialogSizeSelection = new DialogPrintSizeSelectionXL();
					dialogSizeSelection.PrintSizeType = "PrintSizeFavorite2";
					dialogSizeSelection.PrintSizeValueList = displayValueList;
					dialogSizeSelection.PrintSizeValueIndex = currentPhotoMagnetSizeFavorite2Index;
					if (dialogSizeSelection.ShowDialog() == DialogResult.OK)
					{
						currentPhotoMagnetSizeFavorite2Index = dialogSizeSelection.PrintSizeValueIndex;
						changePrintSizeFavorite2();
						MyController.setPrintProductsPhotoMagnetSizeFavorite2(currentPhotoMagnetSizeFavorite2Index);
						modifyDirtyFlag();
					}
					dialogSizeSelection.Dispose();
					dialogSizeSelection = null;
					return;
				}
			}
		}


		/// <summary>
		/// Returns true when printSize may be used for category indexCategory. That holds when the
		/// category has no products, when the size is the literal "None", or when some product in
		/// the category is both selected and named exactly printSize. Returns false when
		/// MyController is null.
		/// </summary>
		private bool checkPrintSize(int indexCategory, string printSize)
		{
			bool pass = false;

			if (MyController != null)
			{
				// A product count of 0 or less accepts any size, so an empty product list never
				// rejects a choice.
				if (MyController.getPrintProductsProductCount(indexCategory) <= 0)
					return true;

				if (printSize == "None")
					return true;

				// The product count is read from the controller again on each pass. The loop stops
				// at the first selected product whose name matches by C# string equality, which is
				// case-sensitive, so "4x6" and "4X6" do not match.
				for (int index = 0 ; index < MyController.getPrintProductsProductCount(indexCategory) ; index++)
				{
					if (MyController.getPrintProductsProductSelectedList(indexCategory, index) && MyController.getPrintProductsProductList(indexCategory, index) == printSize)
					{
						pass = true;
						break;
					}
				}
			}

			return pass;
		}


		/// <summary>
		/// Only forwards to the controller's list setter and leaves
		/// currentSquarePrintSizeFavorite1Index alone; that index is clamped only in
		/// changeSquarePrintSizeFavorite1.
		/// </summary>
		private void refreshSquarePrintSizeFavorite1List()
		{
			if (MyController != null)
			{
				MyController.setSquarePrintProductsSizeFavorite1List();
			}
		}


		/// <summary>
		/// Favorite-2 counterpart: forwards to the controller and leaves
		/// currentSquarePrintSizeFavorite2Index as it is.
		/// </summary>
		private void refreshSquarePrintSizeFavorite2List()
		{
			if (MyController != null)
			{
				MyController.setSquarePrintProductsSizeFavorite2List();
			}
		}


		/// <summary>
		/// In category 0 only, clamps the square default index to the square default list, relabels
		/// buttonSquarePrintSizeDefault and passes the index to the controller.
		/// </summary>
		private void changeSquarePrintSizeDefault()
		{
			if (MyController != null)
			{
				if (currentCategoryIndex == 0) // print
				{
					// The index is kept from before clamping so that the dirty flag is set only
					// when clamping actually moved it.
					int currentIndex = currentSquarePrintSizeDefaultIndex;
					if (MyController.getSquarePrintProductsSizeDefaultCount() > 0)
					{
						int minIndex = 0;
						int maxIndex = MyController.getSquarePrintProductsSizeDefaultCount() - 1;
						// With 3 entries (max 2), an index of 5 resets to 0, -1 resets to 0, and 1
						// stays 1; with no entries the index becomes -1.
						currentSquarePrintSizeDefaultIndex = (currentSquarePrintSizeDefaultIndex > maxIndex ? minIndex : (currentSquarePrintSizeDefaultIndex < minIndex ? minIndex : currentSquarePrintSizeDefaultIndex));
					}
					else
						currentSquarePrintSizeDefaultIndex = -1;
					// The caption goes through Text after TextDatabaseKey is cleared and
					// TextUseParentText is set, whereas the favorite buttons below receive their
					// composed text through TextDatabaseKey.
					buttonSquarePrintSizeDefault.TextDatabaseKey = null;
					buttonSquarePrintSizeDefault.TextUseParentText = true;
					// The size name from the list goes through
					// ProductNameHelper.SetupProductNameOverrideKey and is then looked up with
					// _mm.GetTextString, and that result follows the localized "PrintSizeDefault"
					// label in the caption.
					string defaultString = (_mm.GetTextString(ProductNameHelper.SetupProductNameOverrideKey(MyController.getSquarePrintProductsSizeDefaultList(currentSquarePrintSizeDefaultIndex))));
					buttonSquarePrintSizeDefault.Text = _mm.GetTextString("PrintSizeDefault") + " " + defaultString;
					MyController.setSquarePrintProductsSizeDefault(currentSquarePrintSizeDefaultIndex);
					if (currentIndex != currentSquarePrintSizeDefaultIndex)
						modifyDirtyFlag();
				}
			}
		}


		/// <summary>
		/// Clamps the square favorite-1 index, writes the composed label to
		/// buttonSquarePrintSizeFavorite1.TextDatabaseKey and passes the index to the controller.
		/// It runs in any category and never sets the dirty flag; its callers do that.
		/// </summary>
		private void changeSquarePrintSizeFavorite1()
		{
			if (MyController != null)
			{
				if (MyController.getSquarePrintProductsSizeFavorite1Count() > 0)
				{
					int minIndex = 0;
					int maxIndex = MyController.getSquarePrintProductsSizeFavorite1Count() - 1;
					currentSquarePrintSizeFavorite1Index = (currentSquarePrintSizeFavorite1Index > maxIndex ? minIndex : (currentSquarePrintSizeFavorite1Index < minIndex ? minIndex : currentSquarePrintSizeFavorite1Index));
				}
				else
					currentSquarePrintSizeFavorite1Index = -1;
				buttonSquarePrintSizeFavorite1.TextDatabaseKey = (_mm.GetTextString("PrintSizeFavorite1") + " " + _mm.GetTextString(ProductNameHelper.SetupProductNameOverrideKey(MyController.getSquarePrintProductsSizeFavorite1List(currentSquarePrintSizeFavorite1Index))));
				MyController.setSquarePrintProductsSizeFavorite1(currentSquarePrintSizeFavorite1Index);
			}
		}


		/// <summary>
		/// Same as changeSquarePrintSizeFavorite1 for favorite 2, except that the controller
		/// receives the index before the button label is built.
		/// </summary>
		private void changeSquarePrintSizeFavorite2()
		{
			if (MyController != null)
			{
				if (MyController.getSquarePrintProductsSizeFavorite2Count() > 0)
				{
					int minIndex = 0;
					int maxIndex = MyController.getSquarePrintProductsSizeFavorite2Count() - 1;
					currentSquarePrintSizeFavorite2Index = (currentSquarePrintSizeFavorite2Index > maxIndex ? minIndex : (currentSquarePrintSizeFavorite2Index < minIndex ? minIndex : currentSquarePrintSizeFavorite2Index));
				}
				else
					currentSquarePrintSizeFavorite2Index = -1;
				MyController.setSquarePrintProductsSizeFavorite2(currentSquarePrintSizeFavorite2Index);
				buttonSquarePrintSizeFavorite2.TextDatabaseKey = (_mm.GetTextString("PrintSizeFavorite2") + " " + _mm.GetTextString(ProductNameHelper.SetupProductNameOverrideKey(MyController.getSquarePrintProductsSizeFavorite2List(currentSquarePrintSizeFavorite2Index))));
			}
		}


		/// <summary>
		/// Square default picker, shown only in category 0. The dialog starts at the field value
		/// without clamping. On OK the field is set, changeSquarePrintSizeDefault clamps, relabels
		/// and pushes it, the setter is then called again with the same index, and the dirty flag
		/// is set regardless of whether anything changed.
		/// </summary>
		private void setSquarePrintSizeDefault()
		{
			if (MyController != null)
			{
				if (currentCategoryIndex == 0)
				{
					int count = MyController.getSquarePrintProductsSizeDefaultCount();
					string[] displayValueList = new string[count];
					for (int i = 0; i < count; i++)
						displayValueList[i] = MyController.getSquarePrintProductsSizeDefaultList(i);
					DialogPrintSizeSelectionXL dialogSizeSelection = new DialogPrintSizeSelectionXL();
					dialogSizeSelection.PrintSizeType = "PrintSizeDefault";
					dialogSizeSelection.PrintSizeValueList = displayValueList;
					dialogSizeSelection.PrintSizeValueIndex = currentSquarePrintSizeDefaultIndex;
					if (dialogSizeSelection.ShowDialog() == DialogResult.OK)
					{
						currentSquarePrintSizeDefaultIndex = dialogSizeSelection.PrintSizeValueIndex;
						changeSquarePrintSizeDefault();
						MyController.setSquarePrintProductsSizeDefault(currentSquarePrintSizeDefaultIndex);
						modifyDirtyFlag();
					}
					dialogSizeSelection.Dispose();
					dialogSizeSelection = null;
				}
			}
		}


		/// <summary>
		/// Square favorite-1 picker, shown in every category. It reloads and clamps the stored
		/// index from the controller like the standard favorite pickers, so a cancelled dialog
		/// still leaves the field holding the controller's clamped value.
		/// </summary>
		private void setSquarePrintSizeFavorite1()
		{
			if (MyController != null)
			{
				int count = MyController.getSquarePrintProductsSizeFavorite1Count();
				string[] displayValueList = new string[count];
				for (int i = 0; i < count; i++)
					displayValueList[i] = MyController.getSquarePrintProductsSizeFavorite1List(i);
				if (count > 0)
				{
					int minIndex = 0;
					int maxIndex = count - 1;
					currentSquarePrintSizeFavorite1Index = MyController.getSquarePrintProductsSizeFavorite1Index();
					currentSquarePrintSizeFavorite1Index = (currentSquarePrintSizeFavorite1Index > maxIndex ? minIndex : (currentSquarePrintSizeFavorite1Index < minIndex ? minIndex : currentSquarePrintSizeFavorite1Index));
				}
				else
					currentSquarePrintSizeFavorite1Index = -1;
				DialogPrintSizeSelectionXL dialogSizeSelection = new DialogPrintSizeSelectionXL();
				dialogSizeSelection.PrintSizeType = "PrintSizeFavorite1";
				dialogSizeSelection.PrintSizeValueList = displayValueList;
				dialogSizeSelection.PrintSizeValueIndex = currentSquarePrintSizeFavorite1Index;
				if (dialogSizeSelection.ShowDialog() == DialogResult.OK)
				{
					currentSquarePrintSizeFavorite1Index = dialogSizeSelection.PrintSizeValueIndex;
					changeSquarePrintSizeFavorite1();
					MyController.setSquarePrintProductsSizeFavorite1(currentSquarePrintSizeFavorite1Index);
					modifyDirtyFlag();
				}
				dialogSizeSelection.Dispose();
				dialogSizeSelection = null;
			}
		}


		/// <summary>
		/// Square favorite-2 picker: the same reload, clamp, dialog and OK sequence on the
		/// favorite-2 list, field and change method.
		/// </summary>
		private void setSquarePrintSizeFavorite2()
		{
			if (MyController != null)
			{
				int count = MyController.getSquarePrintProductsSizeFavorite2Count();
				string[] displayValueList = new string[count];
				for (int i = 0; i < count; i++)
					displayValueList[i] = MyController.getSquarePrintProductsSizeFavorite2List(i);
				if (count > 0)
				{
					int minIndex = 0;
					int maxIndex = count - 1;
					currentSquarePrintSizeFavorite2Index = MyController.getSquarePrintProductsSizeFavorite2Index();
					currentSquarePrintSizeFavorite2Index = (currentSquarePrintSizeFavorite2Index > maxIndex ? minIndex : (currentSquarePrintSizeFavorite2Index < minIndex ? minIndex : currentSquarePrintSizeFavorite2Index));
				}
				else
					currentSquarePrintSizeFavorite2Index = -1;
				DialogPrintSizeSelectionXL dialogSizeSelection = new DialogPrintSizeSelectionXL();
				dialogSizeSelection.PrintSizeType = "PrintSizeFavorite2";
				dialogSizeSelection.PrintSizeValueList = displayValueList;
				dialogSizeSelection.PrintSizeValueIndex = currentSquarePrintSizeFavorite2Index;
				if (dialogSizeSelection.ShowDialog() == DialogResult.OK)
				{
					currentSquarePrintSizeFavorite2Index = dialogSizeSelection.PrintSizeValueIndex;
					changeSquarePrintSizeFavorite2();
					MyController.setSquarePrintProductsSizeFavorite2(currentSquarePrintSizeFavorite2Index);
					modifyDirtyFlag();
				}
				dialogSizeSelection.Dispose();
				dialogSizeSelection = null;
			}
		}


		/// <summary>
		/// Runs the same test as checkPrintSize for a square size name: an empty category or "None"
		/// passes, otherwise a selected product with that exact name is required.
		/// </summary>
		private bool checkSquarePrintSize(int indexCategory, string printSize)
		{
			bool pass = false;

			if (MyController != null)
			{
				if (MyController.getPrintProductsProductCount(indexCategory) <= 0)
					return true;

				if (printSize == "None")
					return true;

				for (int index = 0; index < MyController.getPrintProductsProductCount(indexCategory); index++)
				{
					if (MyController.getPrintProductsProductSelectedList(indexCategory, index) && MyController.getPrintProductsProductList(indexCategory, index) == printSize)
					{
						pass = true;
						break;
					}
				}
			}

			return pass;
		}


		/// <summary>
		/// Runs the same test as checkPrintSize for a panoramic size name, over the same
		/// per-category product list.
		/// </summary>
		private bool checkPanoramicPrintSize(int indexCategory, string printSize)
		{
			bool pass = false;

			if (MyController != null)
			{
				if (MyController.getPrintProductsProductCount(indexCategory) <= 0)
					return true;

				if (printSize == "None")
					return true;

				for (int index = 0; index < MyController.getPrintProductsProductCount(indexCategory); index++)
				{
					if (MyController.getPrintProductsProductSelectedList(indexCategory, index) && MyController.getPrintProductsProductList(indexCategory, index) == printSize)
					{
						pass = true;
						break;
					}
				}
			}

			return pass;
		}


		/// <summary>
		/// Only forwards to the controller's list setter; currentPanoramicPrintSizeFavorite1Index
		/// is clamped later, in changePanoramicPrintSizeFavorite1.
		/// </summary>
		private void refreshPanoramicPrintSizeFavorite1List()
		{
			if (MyController != null)
			{
				MyController.setPanoramicPrintProductsSizeFavorite1List();
			}
		}


		/// <summary>
		/// Favorite-2 counterpart: forwards to the controller and leaves
		/// currentPanoramicPrintSizeFavorite2Index as it is.
		/// </summary>
		private void refreshPanoramicPrintSizeFavorite2List()
		{
			if (MyController != null)
			{
				MyController.setPanoramicPrintProductsSizeFavorite2List();
			}
		}


		/// <summary>
		/// Panoramic counterpart of changeSquarePrintSizeDefault, for category 0 only. It clamps,
		/// sets the caption through Text, passes the index to the controller, and marks the setup
		/// dirty only when clamping changed the index.
		/// </summary>
		private void changePanoramicPrintSizeDefault()
		{
			if (MyController != null)
			{
				if (currentCategoryIndex == 0) // print
				{
					int currentIndex = currentPanoramicPrintSizeDefaultIndex;
					if (MyController.getPanoramicPrintProductsSizeDefaultCount() > 0)
					{
						int minIndex = 0;
						int maxIndex = MyController.getPanoramicPrintProductsSizeDefaultCount() - 1;
						currentPanoramicPrintSizeDefaultIndex = (currentPanoramicPrintSizeDefaultIndex > maxIndex ? minIndex : (currentPanoramicPrintSizeDefaultIndex < minIndex ? minIndex : currentPanoramicPrintSizeDefaultIndex));
					}
					else
						currentPanoramicPrintSizeDefaultIndex = -1;
					buttonPanoramicPrintSizeDefault.TextDatabaseKey = null;
					buttonPanoramicPrintSizeDefault.TextUseParentText = true;
					string defaultString = (_mm.GetTextString(ProductNameHelper.SetupProductNameOverrideKey(MyController.getPanoramicPrintProductsSizeDefaultList(currentPanoramicPrintSizeDefaultIndex))));
					buttonPanoramicPrintSizeDefault.Text = _mm.GetTextString("PrintSizeDefault") + " " + defaultString;
					MyController.setPanoramicPrintProductsSizeDefault(currentPanoramicPrintSizeDefaultIndex);
					if (currentIndex != currentPanoramicPrintSizeDefaultIndex)
						modifyDirtyFlag();
				}
			}
		}


		/// <summary>
		/// Panoramic counterpart of changeSquarePrintSizeFavorite1. The label goes to
		/// TextDatabaseKey, the index goes to the controller, and the dirty flag is left to the
		/// caller.
		/// </summary>
		private void changePanoramicPrintSizeFavorite1()
		{
			if (MyController != null)
			{
				if (MyController.getPanoramicPrintProductsSizeFavorite1Count() > 0)
				{
					int minIndex = 0;
					int maxIndex = MyController.getPanoramicPrintProductsSizeFavorite1Count() - 1;
					currentPanoramicPrintSizeFavorite1Index = (currentPanoramicPrintSizeFavorite1Index > maxIndex ? minIndex : (currentPanoramicPrintSizeFavorite1Index < minIndex ? minIndex : currentPanoramicPrintSizeFavorite1Index));
				}
				else
					currentPanoramicPrintSizeFavorite1Index = -1;
				buttonPanoramicPrintSizeFavorite1.TextDatabaseKey = (_mm.GetTextString("PrintSizeFavorite1") + " " + _mm.GetTextString(ProductNameHelper.SetupProductNameOverrideKey(MyController.getPanoramicPrintProductsSizeFavorite1List(currentPanoramicPrintSizeFavorite1Index))));
				MyController.setPanoramicPrintProductsSizeFavorite1(currentPanoramicPrintSizeFavorite1Index);
			}
		}


		/// <summary>
		/// The controller receives the clamped panoramic favorite-2 index before the label is
		/// built, which is the same order as the square favorite-2 method.
		/// </summary>
		private void changePanoramicPrintSizeFavorite2()
		{
			if (MyController != null)
			{
				if (MyController.getPanoramicPrintProductsSizeFavorite2Count() > 0)
				{
					int minIndex = 0;
					int maxIndex = MyController.getPanoramicPrintProductsSizeFavorite2Count() - 1;
					currentPanoramicPrintSizeFavorite2Index = (currentPanoramicPrintSizeFavorite2Index > maxIndex ? minIndex : (currentPanoramicPrintSizeFavorite2Index < minIndex ? minIndex : currentPanoramicPrintSizeFavorite2Index));
				}
				else
					currentPanoramicPrintSizeFavorite2Index = -1;
				MyController.setPanoramicPrintProductsSizeFavorite2(currentPanoramicPrintSizeFavorite2Index);
				buttonPanoramicPrintSizeFavorite2.TextDatabaseKey = (_mm.GetTextString("PrintSizeFavorite2") + " " + _mm.GetTextString(ProductNameHelper.SetupProductNameOverrideKey(MyController.getPanoramicPrintProductsSizeFavorite2List(currentPanoramicPrintSizeFavorite2Index))));
			}
		}


		/// <summary>
		/// Panoramic default picker, category 0 only. It follows the same steps as
		/// setSquarePrintSizeDefault: unclamped start index, then change method, setter and dirty
		/// flag on OK.
		/// </summary>
		private void setPanoramicPrintSizeDefault()
		{
			if (MyController != null)
			{
				if (currentCategoryIndex == 0)
				{
					int count = MyController.getPanoramicPrintProductsSizeDefaultCount();
					string[] displayValueList = new string[count];
					for (int i = 0; i < count; i++)
						displayValueList[i] = MyController.getPanoramicPrintProductsSizeDefaultList(i);
					DialogPrintSizeSelectionXL dialogSizeSelection = new DialogPrintSizeSelectionXL();
					dialogSizeSelection.PrintSizeType = "PrintSizeDefault";
					dialogSizeSelection.PrintSizeValueList = displayValueList;
					dialogSizeSelection.PrintSizeValueIndex = currentPanoramicPrintSizeDefaultIndex;
					if (dialogSizeSelection.ShowDialog() == DialogResult.OK)
					{
						currentPanoramicPrintSizeDefaultIndex = dialogSizeSelection.PrintSizeValueIndex;
						changePanoramicPrintSizeDefault();
						MyController.setPanoramicPrintProductsSizeDefault(currentPanoramicPrintSizeDefaultIndex);
						modifyDirtyFlag();
					}
					dialogSizeSelection.Dispose();
					dialogSizeSelection = null;
				}
			}
		}


		/// <summary>
		/// Panoramic favorite-1 picker for any category. The start index comes from the controller,
		/// clamped into range, or -1 for an empty list.
		/// </summary>
		private void setPanoramicPrintSizeFavorite1()
		{
			if (MyController != null)
			{
				int count = MyController.getPanoramicPrintProductsSizeFavorite1Count();
				string[] displayValueList = new string[count];
				for (int i = 0; i < count; i++)
					displayValueList[i] = MyController.getPanoramicPrintProductsSizeFavorite1List(i);
				if (count > 0)
				{
					int minIndex = 0;
					int maxIndex = count - 1;
					currentPanoramicPrintSizeFavorite1Index = MyController.getPanoramicPrintProductsSizeFavorite1Index();
					currentPanoramicPrintSizeFavorite1Index = (currentPanoramicPrintSizeFavorite1Index > maxIndex ? minIndex : (currentPanoramicPrintSizeFavorite1Index < minIndex ? minIndex : currentPanoramicPrintSizeFavorite1Index));
				}
				else
					currentPanoramicPrintSizeFavorite1Index = -1;
				DialogPrintSizeSelectionXL dialogSizeSelection = new DialogPrintSizeSelectionXL();
				dialogSizeSelection.PrintSizeType = "PrintSizeFavorite1";
				dialogSizeSelection.PrintSizeValueList = displayValueList;
				dialogSizeSelection.PrintSizeValueIndex = currentPanoramicPrintSizeFavorite1Index;
				if (dialogSizeSelection.ShowDialog() == DialogResult.OK)
				{
					currentPanoramicPrintSizeFavorite1Index = dialogSizeSelection.PrintSizeValueIndex;
					changePanoramicPrintSizeFavorite1();
					MyController.setPanoramicPrintProductsSizeFavorite1(currentPanoramicPrintSizeFavorite1Index);
					modifyDirtyFlag();
				}
				dialogSizeSelection.Dispose();
				dialogSizeSelection = null;
			}
		}


		/// <summary>
		/// Panoramic favorite-2 picker: the same reload, clamp and dialog steps on the favorite-2
		/// list, with changePanoramicPrintSizeFavorite2 run on OK.
		/// </summary>
		private void setPanoramicPrintSizeFavorite2()
		{
			if (MyController != null)
			{
				int count = MyController.getPanoramicPrintProductsSizeFavorite2Count();
				string[] displayValueList = new string[count];
				for (int i = 0; i < count; i++)
					displayValueList[i] = MyController.getPanoramicPrintProductsSizeFavorite2List(i);
				if (count > 0)
				{
					int minIndex = 0;
					int maxIndex = count - 1;
					currentPanoramicPrintSizeFavorite2Index = MyController.getPanoramicPrintProductsSizeFavorite2Index();
					currentPanoramicPrintSizeFavorite2Index = (currentPanoramicPrintSizeFavorite2Index > maxIndex ? minIndex : (currentPanoramicPrintSizeFavorite2Index < minIndex ? minIndex : currentPanoramicPrintSizeFavorite2Index));
				}
				else
					currentPanoramicPrintSizeFavorite2Index = -1;
				DialogPrintSizeSelectionXL dialogSizeSelection = new DialogPrintSizeSelectionXL();
				dialogSizeSelection.PrintSizeType = "PrintSizeFavorite2";
				dialogSizeSelection.PrintSizeValueList = displayValueList;
				dialogSizeSelection.PrintSizeValueIndex = currentPanoramicPrintSizeFavorite2Index;
				if (dialogSizeSelection.ShowDialog() == DialogResult.OK)
				{
					currentPanoramicPrintSizeFavorite2Index = dialogSizeSelection.PrintSizeValueIndex;
					changePanoramicPrintSizeFavorite2();
					MyController.setPanoramicPrintProductsSizeFavorite2(currentPanoramicPrintSizeFavorite2Index);
					modifyDirtyFlag();
				}
				dialogSizeSelection.Dispose();
				dialogSizeSelection = null;
			}
		}


		/// <summary>
		/// Marks the setup as changed by setting ChangesMade on the controller. Nothing in these
		/// methods ever clears it, and without a controller the call does nothing.
		/// </summary>
		private void modifyDirtyFlag()
		{
			if (MyController != null)
			{
				MyController.ChangesMade = true;
			}
		}
		#endregion


		#endregion

	}
}
