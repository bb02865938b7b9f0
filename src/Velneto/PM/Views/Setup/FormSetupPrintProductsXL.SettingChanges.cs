/*
 * Keeps the print-products setup screen in step with a controller object: the selected category
 * decides which products, page and extra size controls are shown, and the user's choices are
 * written back through the controller's setters. changeCategory is the entry point. It clamps
 * currentCategoryIndex, then calls changePage and changeSelectedCount, and shows a
 * category-specific group of controls for category 3, 0 or 12. Each size method clamps or wraps
 * its own index field, updates a label, and passes the same index to the controller. Every method
 * reads currentCategoryIndex, so it must be settled before the dependent methods run.
 * currentPageList remembers one page per category.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.PM.AppObjects;
using Velneto.PM.SaveLoadSettings;
using Velneto.PM.GUIComponentsXL;
using Velneto.PM.GUIComponents;
using Velneto.PM.CommonForms;
using Velneto.PM.ModuleSupport.TopScreenModule;


namespace Velneto.PM.Views.Setup
{
	public partial class FormSetupPrintProductsXL : SetupKioskFormBaseXL,
		IKioskViewTransition,
		IKioskActionSettings
	{		
		/// <summary>
		/// Resolves currentCategoryIndex to a usable category, refreshes the product page and
		/// selected count, then shows only the extra controls that belong to that category.
		/// Categories other than 0, 3 and 12 end with every extra control hidden. If there are no
		/// categories, or every category is empty, the index becomes -1 and both category buttons
		/// are disabled.
		/// </summary>
		private void changeCategory()
		{
			if (null != MyController)
			{
				if (MyController.getPrintProductsCategoryCount() > 0)
				{
					// upIndex ends at the first non-empty category and downIndex at the last.
					// Example with 14 categories where 0, 1 and 13 are empty: upIndex is 2 and
					// downIndex is 12.
					int upIndex;
					int downIndex;

					// 先向下循環找到可換的Index.
					for ( upIndex = 0, downIndex = MyController.getPrintProductsCategoryCount() - 1; upIndex <= downIndex && isEmptyCategory( upIndex ); upIndex++ );

					// 前向上循環找到可換的Index.
					for ( ; downIndex >= upIndex && isEmptyCategory( downIndex ); downIndex-- );

					// The two scans crossed, so every category is empty.
					if (downIndex < upIndex)
					{
						currentCategoryIndex = -1;
						buttonUpCategory.Enabled = false;
						buttonDownCategory.Enabled = false;
					}
					else
					{
						// Clamps the current index into [upIndex, downIndex] and disables a button
						// at either edge. With the example above, -1 becomes 2, Up is disabled and
						// Down stays enabled.
						if (currentCategoryIndex <= upIndex)
						{
							currentCategoryIndex = upIndex;
							buttonUpCategory.Enabled = false;
						}
						else
						{
							buttonUpCategory.Enabled = true;
						}
				
						if (currentCategoryIndex >= downIndex)
						{
							currentCategoryIndex = downIndex;
							buttonDownCategory.Enabled = false;
						}
						else
						{
							buttonDownCategory.Enabled = true;
						}

						// Clamping can still land on an empty category lying between upIndex and
						// downIndex; in that case the selection is dropped instead.
						if (( currentCategoryIndex < 0 )
							|| ( currentCategoryIndex >= MyController.getPrintProductsCategoryCount() )
							|| ( isEmptyCategory( currentCategoryIndex ) ))
						{
							currentCategoryIndex = -1;
							buttonUpCategory.Enabled = false;
							buttonDownCategory.Enabled = false;
						}
					}
				}
				else
				{
					currentCategoryIndex = -1;
					buttonUpCategory.Enabled = false;
					buttonDownCategory.Enabled = false;
				}

				// The controller receives the index even when it is -1; showCategory below is only
				// called for an in-range index.
				textCategory.TextDatabaseKey = MyController.getPrintProductsCategoryList(currentCategoryIndex);
				MyController.setPrintProductsCategory(currentCategoryIndex);
				if ((currentCategoryIndex >= 0) && (currentCategoryIndex < MyController.getPrintProductsCategoryCount()))
				{
					MyController.showCategory(currentCategoryIndex);
				}
				// changePage must run after the index is final, because it indexes currentPageList
				// with it.
				changePage();
				changeSelectedCount();

				// Hides every optional control first, so the branches below only need to show what
				// their category uses.
				panelExtra2.Hide();
				toggleEnablePassportGuide.Hide();
				toggleEnableBiometricIDAdjust.Hide();
				labelHeadSize.Hide();
				buttonUpHeadSize.Hide();
				textValueHeadSize.Hide();
				buttonDownHeadSize.Hide();

				buttonDefaultBiometricServiceLevel.Hide();                

				toggleEnableBatchEnlargement.Hide();
				labelBatchEnlargement.Hide();
				toggleBatchEnlargementLab.Hide();
				toggleBatchEnlargementPM.Hide();

				labelPrintSize.Hide();
				buttonPrintSizeDefault.Hide();
				buttonPrintSizeFavorite1.Hide();
				buttonPrintSizeFavorite2.Hide();

				labelSquarePrintSize.Hide();
				buttonSquarePrintSizeDefault.Hide();
				buttonSquarePrintSizeFavorite1.Hide();
				buttonSquarePrintSizeFavorite2.Hide();

				labelPanoramicPrintSize.Hide();
				buttonPanoramicPrintSizeDefault.Hide();
				buttonPanoramicPrintSizeFavorite1.Hide();
				buttonPanoramicPrintSizeFavorite2.Hide();

				labelPrintSizeFavoriteOther.Hide();

				if (MyController.getPrintProductsCategoryCount() > 0)
				{
					// Category 3 drives the PhotoID settings. Its biometric controls follow the
					// helper's BiometricIDEnabled flag, and its default-size button is always
					// shown while both favourites stay hidden.
					if (this.currentCategoryIndex == 3)
					{
						panelExtra2.Show();
						toggleEnablePassportGuide.Show();
						toggleEnableBiometricIDAdjust.Visible = ManualBiometricIDHelper.Instance.BiometricIDEnabled;
						buttonDefaultBiometricServiceLevel.Visible = ManualBiometricIDHelper.Instance.BiometricIDEnabled;

						labelHeadSize.Show();
						buttonUpHeadSize.Show();
						textValueHeadSize.Show();						
						buttonDownHeadSize.Show();

						toggleEnableBatchEnlargement.Hide();
						labelBatchEnlargement.Hide();
						toggleBatchEnlargementLab.Hide();
						toggleBatchEnlargementPM.Hide();

						labelPrintSize.Show();
						buttonPrintSizeDefault.Show();
						buttonPrintSizeFavorite1.Hide();
						buttonPrintSizeFavorite2.Hide();
            
						// These calls push the current toggle and size state to the controller and
						// refresh the labels now that the controls are visible.
						changePasspordGuideEnable();
						changeHeadSize();
						changePrintSizeDefault();
						changeDefaultBiometricServiceLevel();                        
					    return;
					}

					// Category 0 drives the Standard sizes, including batch enlargement and the
					// optional square and panoramic size groups.
					if (this.currentCategoryIndex == 0)
					{
						panelExtra2.Show();
						toggleEnablePassportGuide.Hide();

						toggleEnableBiometricIDAdjust.Hide();
						labelHeadSize.Hide();
						buttonUpHeadSize.Hide();
						textValueHeadSize.Hide();
						buttonDownHeadSize.Hide();

						buttonDefaultBiometricServiceLevel.Hide();                        

						if (MyController.getPrintProductsShowToggleBatchEnlargement())
						{
							toggleEnableBatchEnlargement.Show();
						}

						if (MyController.getPrintProductsShowBatchEnlargement())
						{
							labelBatchEnlargement.Show();
							toggleBatchEnlargementLab.Show();
							toggleBatchEnlargementPM.Show();
						}

						// panelExtra2 is hidden again when neither batch-enlargement control has
						// been shown, so an empty panel is never left visible.
						if ((MyController.getPrintProductsShowToggleBatchEnlargement() == false)
							&& (MyController.getPrintProductsShowBatchEnlargement() == false))
						{
							panelExtra2.Visible = false;
						}

						if (MyController.getPrintProductsShowStdDefaultSize())
						{
							buttonPrintSizeDefault.Show();
						}

						if (MyController.getPrintProductsShowFavorites())
						{
							buttonPrintSizeFavorite1.Show();
							buttonPrintSizeFavorite2.Show();
							labelPrintSize.Show();
						}
						else
						{
							buttonPrintSizeFavorite1.Hide();
							buttonPrintSizeFavorite2.Hide();
							labelPrintSize.Hide();
						}
						
						// A square or panoramic group is only offered when the controller enables
						// it and more than one default size exists to choose from.
						if (MyController.getSquarePrintProductsShowSettings() && (MyController.getSquarePrintProductsSizeDefaultCount() > 1))
						{
							buttonSquarePrintSizeDefault.Show();
							buttonSquarePrintSizeFavorite1.Show();
							buttonSquarePrintSizeFavorite2.Show();
							labelSquarePrintSize.Show();
							changeSquarePrintSizeDefault();
							changeSquarePrintSizeFavorite1();
							changeSquarePrintSizeFavorite2();
						}
						else
						{
							buttonSquarePrintSizeDefault.Hide();
							buttonSquarePrintSizeFavorite1.Hide();
							buttonSquarePrintSizeFavorite2.Hide();
							labelSquarePrintSize.Hide();
						}										

						if (MyController.getPanoramicPrintProductsShowSettings() && (MyController.getPanoramicPrintProductsSizeDefaultCount() > 1))
						{
							buttonPanoramicPrintSizeDefault.Show();
							buttonPanoramicPrintSizeFavorite1.Show();
							buttonPanoramicPrintSizeFavorite2.Show();
							labelPanoramicPrintSize.Show();						
							changePanoramicPrintSizeDefault();
							changePanoramicPrintSizeFavorite1();
							changePanoramicPrintSizeFavorite2();
						}
						else
						{
							buttonPanoramicPrintSizeDefault.Hide();
							buttonPanoramicPrintSizeFavorite1.Hide();
							buttonPanoramicPrintSizeFavorite2.Hide();
							labelPanoramicPrintSize.Hide();
						}										

						// changeBatchEnlargement runs after the favourites were shown or hidden
						// above, so its own decision about the favourite buttons and
						// labelPrintSizeFavoriteOther overrides the earlier one.
						changeBatchEnlargementEnable();
						changeBatchEnlargement(MyController.getPrintProductsStandardBatchEnlargement());
						changePrintSizeDefault();
						changePrintSizeFavorite1();
						changePrintSizeFavorite2();
						return;
					}

					// Category 12 uses the PhotoMagnet size lists. It has no extra panel and no
					// square or panoramic groups, and because it is the last branch no return is
					// needed.
					if (this.currentCategoryIndex == 12)
					{
						toggleEnablePassportGuide.Hide();
                       
						toggleEnableBiometricIDAdjust.Hide();                        
						labelHeadSize.Hide();
						buttonUpHeadSize.Hide();
						textValueHeadSize.Hide();
						buttonDownHeadSize.Hide();

						buttonDefaultBiometricServiceLevel.Hide();

						toggleEnableBatchEnlargement.Hide();
						labelBatchEnlargement.Hide();
						toggleBatchEnlargementLab.Hide();
						toggleBatchEnlargementPM.Hide();

						panelExtra2.Hide();
						if (MyController.getPrintProductsPhotoMagnetShowDefaultSize())
						{
							buttonPrintSizeDefault.Show();
						}

						if (MyController.getPrintProductsPhotoMagnetShowFavorites())
						{
							buttonPrintSizeFavorite1.Show();
							buttonPrintSizeFavorite2.Show();
							labelPrintSize.Show();
						}
						else
						{
							buttonPrintSizeFavorite1.Hide();
							buttonPrintSizeFavorite2.Hide();
							labelPrintSize.Hide();
						}

						buttonSquarePrintSizeDefault.Hide();
						buttonSquarePrintSizeFavorite1.Hide();
						buttonSquarePrintSizeFavorite2.Hide();
						labelSquarePrintSize.Hide();

						buttonPanoramicPrintSizeDefault.Hide();
						buttonPanoramicPrintSizeFavorite1.Hide();
						buttonPanoramicPrintSizeFavorite2.Hide();
						labelPanoramicPrintSize.Hide();

						changePrintSizeDefault();
						changePrintSizeFavorite1();
						changePrintSizeFavorite2();
					}
				}
			}

		}

		/// <summary>
		/// Clamps the remembered page of the current category, sets the page buttons, and fills the
		/// toggle controls with that page's products. Unused slots are hidden.
		/// </summary>
		private void changePage()
		{
			if (null != MyController)
			{
				if ((MyController.getPrintProductsCategoryCount() > 0)
					&& (currentCategoryIndex >= 0)
					&& (currentCategoryIndex < MyController.getPrintProductsCategoryCount()) )
				{
					int minPageIndex = 0;					
					// Gives the last page index. Example: 17 products with pageItemCount 8 gives
					// (17-1)/8 = 2, so pages 0 to 2. With 0 products, -1/8 truncates to 0.
					int maxPageIndex = (MyController.getPrintProductsProductCount(currentCategoryIndex) - 1) / pageItemCount;
					// The page is stored per category, so switching away from a category and back
					// returns to the same page.
					if (currentPageList[currentCategoryIndex] <= minPageIndex)
					{
						currentPageList[currentCategoryIndex] = minPageIndex;
						buttonUpPage.Enabled = false;
					}
					else
					{
						buttonUpPage.Enabled = true;
					}
				
					if (currentPageList[currentCategoryIndex] >= maxPageIndex)
					{
						currentPageList[currentCategoryIndex] = maxPageIndex;
						buttonDownPage.Enabled = false;
					}
					else
					{
						buttonDownPage.Enabled = true;
					}
				}
				else
				{
					buttonUpPage.Enabled = false;
					buttonDownPage.Enabled = false;
				}

				if ((MyController.getPrintProductsCategoryCount() > 0) 
					&& (currentCategoryIndex >= 0)
					&& (currentCategoryIndex < MyController.getPrintProductsCategoryCount()) )
				{
					int currPageIndex = currentPageList[currentCategoryIndex];	
					int totalProductCount = MyController.getPrintProductsProductCount(currentCategoryIndex);

					// For the current page, the first index of the product for the given page 					
					int currentIndexBase = currPageIndex * pageItemCount;

					// Shows only the products left from this page's first one, capped at
					// pageItemCount. Example: page 2 of 17 with 8 per page has base 16, so 1 slot
					// is shown and 7 are hidden.
					int remainCount = totalProductCount - currentIndexBase;
					remainCount = (remainCount > pageItemCount) ? pageItemCount : remainCount;


					textCategory.TextDatabaseKey = MyController.getPrintProductsCategoryList(currentCategoryIndex);
					// Slot index maps to product index currentIndexBase + index. Each toggle gets
					// the product's name key and its stored selected state.
					for (int index = 0 ; index < remainCount; index++)
					{
						((ImageToggleButton)toggleSizeControls[index]).TextDatabaseKey = ProductNameHelper.SetupProductNameOverrideKey( MyController.getPrintProductsProductList(currentCategoryIndex, (currentIndexBase + index)) );
						((Control)toggleSizeControls[index]).Show();
						((ImageToggleButton)toggleSizeControls[index]).Checked = MyController.getPrintProductsProductSelectedList(currentCategoryIndex, (currentIndexBase + index));
					}
					for (int index = remainCount ; index < pageItemCount; index++)
					{
						((Control)toggleSizeControls[index]).Hide();
					}				
				}
				else
				{
					// With no valid category, every product slot is hidden.
					for (int index = 0 ; index < pageItemCount; index++)
					{
						((Control)toggleSizeControls[index]).Hide();
					}				
				}

			}
		}

		/// <summary>
		/// Counts the selected products across every page of the current category, not only the
		/// visible page, and shows the total as the key of textPageValue.
		/// </summary>
		private void changeSelectedCount()
		{
			if (null != MyController)
			{
				int selectedCount = 0;

				int productCount = MyController.getPrintProductsProductCount(currentCategoryIndex);
				for (int index = 0 ; index < productCount; index ++)
				{
					if (MyController.getPrintProductsProductSelectedList(currentCategoryIndex, index))
					{
						selectedCount++;
					}
				}
			

				textPageValue.TextDatabaseKey = selectedCount.ToString();
			}
		}

		/// <summary>
		/// Handles a toggle on the visible page. The argument is the slot position, and it is
		/// mapped to the product index as currentPage * pageItemCount + index. Example: page 1, 8
		/// per page, slot 3 writes product 11.
		/// </summary>
		private void changeProductSize(int index)
		{
			if (null != MyController)		
			{
				if ((MyController.getPrintProductsCategoryCount() > 0)
					&& (currentCategoryIndex >= 0)
					&& (currentCategoryIndex < MyController.getPrintProductsCategoryCount()) )
				{
					int currentPageIndex         = currentPageList[currentCategoryIndex];				
					int currentIndex             = currentPageIndex * pageItemCount;

					MyController.setPrintProductsProductSelectedList(currentCategoryIndex, (currentIndex + index), ((ImageToggleButton)toggleSizeControls[index]).Checked);

				}

				// The count is recomputed and the settings are marked dirty even when no valid
				// category was selected.
				changeSelectedCount();
				modifyDirtyFlag();
			}
		}



		/// <summary>
		/// Copies the toggle's checked state to the controller; the toggle itself is not changed.
		/// </summary>
		private void changePasspordGuideEnable()
		{
			if ( null != MyController )				
			{
				MyController.setPrintProductsPhotoIDPassportGuideEnabled(toggleEnablePassportGuide.Checked);
			}
		}
		
		/// <summary>
		/// Clamps currentHeadSizeIndex to [0, count-1] without wrapping and disables Up or Down at
		/// the matching end. With no head sizes, the index becomes -1.
		/// </summary>
		private void changeHeadSize()
		{
			if (null != MyController)
			{
				if (MyController.getPrintProductsPhotoIDHeadSizeCount() > 0)
				{
					int minHeadSizeIndex = 0;
					int maxHeadSizeIndex = MyController.getPrintProductsPhotoIDHeadSizeCount() - 1;
					if (currentHeadSizeIndex <= minHeadSizeIndex)
					{
						currentHeadSizeIndex = minHeadSizeIndex;
						buttonUpHeadSize.Enabled = false;
					}
					else
					{
						buttonUpHeadSize.Enabled = true;
					}
				
					if (currentHeadSizeIndex >= maxHeadSizeIndex)
					{
						currentHeadSizeIndex = maxHeadSizeIndex;
						buttonDownHeadSize.Enabled = false;
					}
					else
					{
						buttonDownHeadSize.Enabled = true;
					}
				}
				else
				{
					currentHeadSizeIndex = -1;
					buttonUpHeadSize.Enabled = false;
					buttonDownHeadSize.Enabled = false;
				}

				// The label and the controller both receive the final index, -1 included.
				textValueHeadSize.TextDatabaseKey = MyController.getPrintProductsPhotoIDHeadSizeList(currentHeadSizeIndex);
				MyController.setPrintProductsPhotoIDHeadSize(currentHeadSizeIndex);
			}
		}

		/// <summary>
		/// Copies the batch-enlargement toggle to the controller.
		/// </summary>
		private void changeBatchEnlargementEnable()
		{	
			if ( null != MyController )				
			{
				MyController.setPrintProductsStandardBatchEnlargementEnabled(this.toggleEnableBatchEnlargement.Checked);
			}
		}

		/// <summary>
		/// Applies a batch-enlargement mode given as a string. The mode also decides whether the
		/// favourite size buttons or labelPrintSizeFavoriteOther appear. Only the exact,
		/// case-sensitive values "Lab" and "thermal" are recognised.
		/// </summary>
		private void changeBatchEnlargement(string batchEnlargment)
		{
			if (null != MyController)
			{
				// In "Lab" mode, the Lab toggle is checked and both favourite buttons are shown
				// regardless of getPrintProductsShowFavorites.
				if (batchEnlargment == "Lab")
				{											
					MyController.setPrintProductsStandardBatchEnlargement(batchEnlargment);					
					toggleBatchEnlargementLab.Checked = true;
					toggleBatchEnlargementPM.Checked = false;

					buttonPrintSizeFavorite1.Show();
					buttonPrintSizeFavorite2.Show();
					labelPrintSizeFavoriteOther.Hide();
					MyController.setPrintProductsShowFavorite(true);
				
					return;
				}				

				if (batchEnlargment == "thermal")
				{										
					MyController.setPrintProductsStandardBatchEnlargement(batchEnlargment);					
					toggleBatchEnlargementLab.Checked = false;
					toggleBatchEnlargementPM.Checked = true;

					// In "thermal" mode, when the controller reports ShowFavoriteOther, the two
					// favourite buttons are replaced by labelPrintSizeFavoriteOther and the
					// show-favourite flag is cleared.
					if (MyController.getPrintProductsShowFavoriteOther())
					{
						buttonPrintSizeFavorite1.Hide();
						buttonPrintSizeFavorite2.Hide();
						labelPrintSizeFavoriteOther.Show();
						MyController.setPrintProductsShowFavorite(false);
					}					
					else
					{
						buttonPrintSizeFavorite1.Show();
						buttonPrintSizeFavorite2.Show();
						labelPrintSizeFavoriteOther.Hide();
						MyController.setPrintProductsShowFavorite(true);
					}			

					return;
				}				
					
				// Any other value, null included, is stored as an empty string and unchecks both
				// mode toggles. The favourite buttons then follow getPrintProductsShowFavorites,
				// yet the show-favourite flag is still set to true.
				MyController.setPrintProductsStandardBatchEnlargement("");				
				toggleBatchEnlargementLab.Checked = false;
				toggleBatchEnlargementPM.Checked = false;

				if (MyController.getPrintProductsShowFavorites())
				{
					buttonPrintSizeFavorite1.Show();
					buttonPrintSizeFavorite2.Show();
				}
				else
				{
					buttonPrintSizeFavorite1.Hide();
					buttonPrintSizeFavorite2.Hide();					
				}

				labelPrintSizeFavoriteOther.Hide();
				MyController.setPrintProductsShowFavorite(true);
			}
		}

		/// <summary>
		/// Asks the controller to rebuild the first favourite list for category 0 or 12; other
		/// categories are ignored.
		/// </summary>
		private void refreshPrintSizeFavorite1List()
		{
			if (null != MyController)
			{
				if (currentCategoryIndex == 0)
				{
					MyController.setPrintProductsStandardSizeFavorite1List();
				}
				else if (currentCategoryIndex == 12)
				{
					MyController.setPrintProductsPhotoMagnetSizeFavorite1List();
				}
			}
		}

		/// <summary>
		/// Same as the first favourite list refresh, for the second favourite list.
		/// </summary>
		private void refreshPrintSizeFavorite2List()
		{
			if (null != MyController)
			{
				if (currentCategoryIndex == 0)
				{
					MyController.setPrintProductsStandardSizeFavorite2List();
				}
				else if (currentCategoryIndex == 12)
				{
					MyController.setPrintProductsPhotoMagnetSizeFavorite2List();
				}
			}
		}



		/// <summary>
		/// Normalises the default-size index of the current category and shows its product name on
		/// buttonPrintSizeDefault. The settings are marked dirty only when normalising changed the
		/// index.
		/// </summary>
		private void changePrintSizeDefault()
		{
			if (null != MyController)
			{
				if (currentCategoryIndex == 3)
				{
					int oldValue = currentPhotoIDSizeDefaultIndex;
					string productName;
					if (MyController.getPrintProductsPhotoIDSizeDefaultCount() > 0)
					{
						int minPrintSizeDefaultIndex = -1;
						int maxPrintSizeDefaultIndex = MyController.getPrintProductsPhotoIDSizeDefaultCount() - 1;
						// For PhotoID, the range is -1 to max and it cycles. Example with 4 sizes:
						// 4 becomes -1, and -2 becomes 3.
						currentPhotoIDSizeDefaultIndex = ( currentPhotoIDSizeDefaultIndex > maxPrintSizeDefaultIndex ) ? minPrintSizeDefaultIndex : ( currentPhotoIDSizeDefaultIndex < minPrintSizeDefaultIndex ) ? maxPrintSizeDefaultIndex : currentPhotoIDSizeDefaultIndex;
					}
					else
					{
						currentPhotoIDSizeDefaultIndex = -1;
					}

					// The database key is cleared before assigning the composed, already-localised
					// Text.
					buttonPrintSizeDefault.TextDatabaseKey = null;
					buttonPrintSizeDefault.TextUseParentText = true;
					productName = _mm.GetTextString(ProductNameHelper.SetupProductNameOverrideKey(MyController.getPrintProductsPhotoIDSizeDefaultList(currentPhotoIDSizeDefaultIndex)));
					buttonPrintSizeDefault.Text = _mm.GetTextString("PrintSizeDefault") + " " + productName;
					MyController.setPrintProductsPhotoIDSizeDefault(currentPhotoIDSizeDefaultIndex);

					if (oldValue != currentPhotoIDSizeDefaultIndex)
					{
						modifyDirtyFlag();
					}
				}
				else if (currentCategoryIndex == 0)
				{
					int oldValue = currentStandardSizeDefaultIndex;
					string productName;
					if (MyController.getPrintProductsStandardSizeDefaultCount() > 0)
					{
						int minPrintSizeDefaultIndex = 0;
						int maxPrintSizeDefaultIndex = MyController.getPrintProductsStandardSizeDefaultCount() - 1;
						// For Standard, stepping past the end wraps to 0, but a negative index
						// also becomes 0 instead of max. Example with 4 sizes: 4 becomes 0, and -1
						// becomes 0.
						currentStandardSizeDefaultIndex = ( currentStandardSizeDefaultIndex > maxPrintSizeDefaultIndex ) ? minPrintSizeDefaultIndex : ( currentStandardSizeDefaultIndex < minPrintSizeDefaultIndex ) ? minPrintSizeDefaultIndex : currentStandardSizeDefaultIndex;
					}
					else
					{
						currentStandardSizeDefaultIndex = -1;
					}

					buttonPrintSizeDefault.TextDatabaseKey = null;
					buttonPrintSizeDefault.TextUseParentText = true;
					productName = _mm.GetTextString(ProductNameHelper.SetupProductNameOverrideKey(MyController.getPrintProductsStandardSizeDefaultList(currentStandardSizeDefaultIndex)));
					buttonPrintSizeDefault.Text = _mm.GetTextString("PrintSizeDefault") + " " + productName;
					MyController.setPrintProductsStandardSizeDefault(currentStandardSizeDefaultIndex);

					if (oldValue != currentStandardSizeDefaultIndex)
					{
						modifyDirtyFlag();
					}
				}
				else if (currentCategoryIndex == 12)
				{
					int oldValue = currentPhotoMagnetSizeDefaultIndex;
					string productName;
					if (MyController.getPrintProductsPhotoMagnetSizeDefaultCount() > 0)
					{
						int minPrintSizeDefaultIndex = 0;
						int maxPrintSizeDefaultIndex = MyController.getPrintProductsPhotoMagnetSizeDefaultCount() - 1;
						// PhotoMagnet uses the same wrap-to-0 rule as Standard.
						currentPhotoMagnetSizeDefaultIndex = ( currentPhotoMagnetSizeDefaultIndex > maxPrintSizeDefaultIndex ) ? minPrintSizeDefaultIndex : ( currentPhotoMagnetSizeDefaultIndex < minPrintSizeDefaultIndex ) ? minPrintSizeDefaultIndex : currentPhotoMagnetSizeDefaultIndex;
					}
					else
					{
						currentPhotoMagnetSizeDefaultIndex = -1;
					}

					buttonPrintSizeDefault.TextDatabaseKey = null;
					buttonPrintSizeDefault.TextUseParentText = true;
					productName = _mm.GetTextString(ProductNameHelper.SetupProductNameOverrideKey(MyController.getPrintProductsPhotoMagnetSizeDefaultList(currentPhotoMagnetSizeDefaultIndex)));
					buttonPrintSizeDefault.Text = _mm.GetTextString("PrintSizeDefault") + " " + productName;
					MyController.setPrintProductsPhotoMagnetSizeDefault(currentPhotoMagnetSizeDefaultIndex);

					if (oldValue != currentPhotoMagnetSizeDefaultIndex)
					{
						modifyDirtyFlag();
					}
				}
			}
		}
		
		/// <summary>
		/// Normalises the first favourite index for category 0 or 12 with the same wrap-to-0 rule,
		/// then labels the button. Here the composed localised text is stored as the
		/// TextDatabaseKey, and no dirty flag is set.
		/// </summary>
		private void changePrintSizeFavorite1()
		{			
			if (null != MyController)
			{
				if (currentCategoryIndex == 0)
				{
					if (MyController.getPrintProductsStandardSizeFavorite1Count() > 0)
					{
						int minPrintSizeFavorite1Index = 0;
						int maxPrintSizeFavorite1Index = MyController.getPrintProductsStandardSizeFavorite1Count() - 1;
						currentStandardSizeFavorite1Index = ( currentStandardSizeFavorite1Index > maxPrintSizeFavorite1Index ) ? minPrintSizeFavorite1Index : ( currentStandardSizeFavorite1Index < minPrintSizeFavorite1Index ) ? minPrintSizeFavorite1Index : currentStandardSizeFavorite1Index;
					}
					else
					{
						// With an empty favourite list, -1 is passed to both the list lookup and
						// the controller.
						currentStandardSizeFavorite1Index = -1;
					}
					buttonPrintSizeFavorite1.TextDatabaseKey = _mm.GetTextString("PrintSizeFavorite1") + " " + _mm.GetTextString(ProductNameHelper.SetupProductNameOverrideKey(MyController.getPrintProductsStandardSizeFavorite1List(currentStandardSizeFavorite1Index)));
					MyController.setPrintProductsStandardSizeFavorite1(currentStandardSizeFavorite1Index);
				}
				else if (currentCategoryIndex == 12)
				{
					if (MyController.getPrintProductsPhotoMagnetSizeFavorite1Count() > 0)
					{
						int minPrintSizeFavorite1Index = 0;
						int maxPrintSizeFavorite1Index = MyController.getPrintProductsPhotoMagnetSizeFavorite1Count() - 1;
						currentPhotoMagnetSizeFavorite1Index = ( currentPhotoMagnetSizeFavorite1Index > maxPrintSizeFavorite1Index ) ? minPrintSizeFavorite1Index : ( currentPhotoMagnetSizeFavorite1Index < minPrintSizeFavorite1Index ) ? minPrintSizeFavorite1Index : currentPhotoMagnetSizeFavorite1Index;
					}
					else
					{
						currentPhotoMagnetSizeFavorite1Index = -1;
					}
					buttonPrintSizeFavorite1.TextDatabaseKey = _mm.GetTextString("PrintSizeFavorite1") + " " + _mm.GetTextString(ProductNameHelper.SetupProductNameOverrideKey(MyController.getPrintProductsPhotoMagnetSizeFavorite1List(currentPhotoMagnetSizeFavorite1Index)));
					MyController.setPrintProductsPhotoMagnetSizeFavorite1(currentPhotoMagnetSizeFavorite1Index);
				}
			}
		} 

		/// <summary>
		/// Handles the second favourite the same way as the first, except that the controller is
		/// updated before the button label is built. Categories other than 0 and 12 are left
		/// untouched.
		/// </summary>
		private void changePrintSizeFavorite2()
		{
			if (null != MyController)
			{
				if (currentCategoryIndex == 0)
				{
					if (MyController.getPrintProductsStandardSizeFavorite2Count() > 0)
					{
						int minPrintSizeFavorite2Index = 0;
						int maxPrintSizeFavorite2Index = MyController.getPrintProductsStandardSizeFavorite2Count() - 1;
						currentStandardSizeFavorite2Index = ( currentStandardSizeFavorite2Index > maxPrintSizeFavorite2Index ) ? minPrintSizeFavorite2Index : ( currentStandardSizeFavorite2Index < minPrintSizeFavorite2Index ) ? minPrintSizeFavorite2Index : currentStandardSizeFavorite2Index;
					}
					else
					{
						currentStandardSizeFavorite2Index = -1;
					}

					MyController.setPrintProductsStandardSizeFavorite2(currentStandardSizeFavorite2Index);
					buttonPrintSizeFavorite2.TextDatabaseKey = _mm.GetTextString("PrintSizeFavorite2") + " " + _mm.GetTextString(ProductNameHelper.SetupProductNameOverrideKey(MyController.getPrintProductsStandardSizeFavorite2List(currentStandardSizeFavorite2Index)));
				}
				else if (currentCategoryIndex == 12)
				{
					if (MyController.getPrintProductsPhotoMagnetSizeFavorite2Count() > 0)
					{
						int minPrintSizeFavorite2Index = 0;
						int maxPrintSizeFavorite2Index = MyController.getPrintProductsPhotoMagnetSizeFavorite2Count() - 1;
						currentPhotoMagnetSizeFavorite2Index = ( currentPhotoMagnetSizeFavorite2Index > maxPrintSizeFavorite2Index ) ? minPrintSizeFavorite2Index : ( currentPhotoMagnetSizeFavorite2Index < minPrintSizeFavorite2Index ) ? minPrintSizeFavorite2Index : currentPhotoMagnetSizeFavorite2Index;
					}
					else
					{
						currentPhotoMagnetSizeFavorite2Index = -1;
					}

					MyController.setPrintProductsPhotoMagnetSizeFavorite2(currentPhotoMagnetSizeFavorite2Index);
					buttonPrintSizeFavorite2.TextDatabaseKey = _mm.GetTextString("PrintSizeFavorite2") + " " + _mm.GetTextString(ProductNameHelper.SetupProductNameOverrideKey(MyController.getPrintProductsPhotoMagnetSizeFavorite2List(currentPhotoMagnetSizeFavorite2Index)));
				}
			}
		}
	}
}
