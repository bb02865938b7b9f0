/*
 * Handles the events of the print products setup screen. On activation it gathers the eighteen
 * size toggles, picks the first category that has products, and resets every category's page to 0.
 * The arrow buttons step through categories and skip empty ones; the other handlers pass choices
 * to MyController and mark the form dirty. HandleAction checks the default and visible favourite
 * sizes of the shown categories, stopping at the first failure with an alert, before asking the
 * controller to save all settings. isEmptyCategory loads each category it tests through
 * loadCurrentCategory, which copies the category's current indexes into the form's fields, so
 * skipping categories also loads their settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.SoftwareManifest;
using Velneto.PM.ModuleSupport.TopScreenModule;

namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// FormSetupPrintProducts class
	/// </summary>
	public partial class FormSetupPrintProductsXL : Velneto.PM.GUIComponents.SetupKioskFormBaseXL , IKioskViewTransition, IKioskActionSettings
	{
		#region KioskForm
		/// <summary>
		/// Does nothing without a controller. EnteringForm runs first, so the controller is
		/// prepared before categories are counted and loaded.
		/// </summary>
		public void KioskViewActivated()
		{
			if(MyController != null)
			{
				MyController.EnteringForm();
				// A non-empty MessageTextKey attribute on the view replaces the message key; an
				// empty or missing attribute keeps the current one.
				string strMessageTextKey = _viewSettings.Navigator.GetAttribute("MessageTextKey", "");
				if(strMessageTextKey != null && 0 < strMessageTextKey.Length)
				{
					this.MessageTextKey = strMessageTextKey;
				}
				
				
				// The price notice is modal and its button is ignored; setup continues once it
				// closes.
				if(Velneto.PM.AppObjects.PricingHelper.PricingEnabled)
				{// Launch a Dialog with a message on it. 
					KioskMessageBoxXL dialogBox = new KioskMessageBoxXL();
					dialogBox.TextColor = Color.White;
					dialogBox.LabelDatabaseKeys = "Common.OK";      // Text on button
					dialogBox.ButtonDatabaseKeys = "Dialog.Button.OK";         // Text next to button
					dialogBox.MessageDatabaseKey = "Dialog.UpdatePriceMsg";
					dialogBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
					//regardless of button pressed
					dialogBox.ShowDialog();

					dialogBox.Dispose();
					dialogBox = null;
				}
				

				// The list is rebuilt on every activation in toggle order, so position N-1 holds
				// toggleSizeN, matching the 0-based slot each toggleSizeN_Click passes to
				// changeProductSize.
				toggleSizeControls.Clear();
				toggleSizeControls.Add(toggleSize1);
				toggleSizeControls.Add(toggleSize2);
				toggleSizeControls.Add(toggleSize3);
				toggleSizeControls.Add(toggleSize4);
				toggleSizeControls.Add(toggleSize5);
				toggleSizeControls.Add(toggleSize6);
				toggleSizeControls.Add(toggleSize7);
				toggleSizeControls.Add(toggleSize8);
				toggleSizeControls.Add(toggleSize9);
				toggleSizeControls.Add(toggleSize10);
				toggleSizeControls.Add(toggleSize11);
				toggleSizeControls.Add(toggleSize12);
				toggleSizeControls.Add(toggleSize13);
				toggleSizeControls.Add(toggleSize14);
				toggleSizeControls.Add(toggleSize15);
				toggleSizeControls.Add(toggleSize16);
				toggleSizeControls.Add(toggleSize17);
				toggleSizeControls.Add(toggleSize18);
				
				// Example: with 4 categories where 0 and 1 have no products, the scan stops at 2;
				// if all 4 are empty the index becomes -1. With no categories at all, the index is
				// -1 and currentPageList is null.
				int categCount = MyController.getPrintProductsCategoryCount();
				if (categCount > 0)
				{
					currentCategoryIndex = 0;
					while (currentCategoryIndex < categCount && isEmptyCategory(currentCategoryIndex))
					{
						currentCategoryIndex++;
					}
					currentCategoryIndex = (currentCategoryIndex >= categCount ? -1 : currentCategoryIndex);
					currentPageList = new int[categCount];
					for (int i = 0; i < categCount; i++)
					{
						currentPageList[i] = 0;
					}
				}
				else
				{
					currentCategoryIndex = -1;
					currentPageList = null;
				}
				// changeCategory receives currentCategoryIndex as it stands, including -1.
				changeCategory();
			}
		}
		/// <summary>
		/// The action button is always shown, with the Done graphic and the Save text; pressing it
		/// runs HandleAction.
		/// </summary>
		public bool ActionVisible
		{
			get
			{
				return (true);
			}
		}
		public string ActionGraphicKey
		{
			get
			{
				return ("Navigate.Action.Done");
			}
		}
		public string ActionTextKey
		{
			get
			{
				return ("Navigate.Save");
			}
		}

		/// <summary>
		/// Each check block below runs only when the controller shows that category and asks for
		/// the check. The first failure shows the "product not selected" alert and returns without
		/// saving and without calling base.HandleAction.
		/// </summary>
		public override void HandleAction()
		{
			if(MyController != null)
			{

                if (MyController.isCategoryShown(0))
                {
                    // For standard sizes in category 0, the default is always checked and each
                    // favourite only when its button is visible.
                    if (MyController.getPrintProductsShowStandardCheckDialog())
                    {
                        string strDefault = MyController.getPrintProductsStandardSizeDefaultList(currentStandardSizeDefaultIndex);
                        string strFavorite1 = MyController.getPrintProductsStandardSizeFavorite1List(currentStandardSizeFavorite1Index);
                        string strFavorite2 = MyController.getPrintProductsStandardSizeFavorite2List(currentStandardSizeFavorite2Index);

                        if (!checkPrintSize(0, strDefault) ||
                            (buttonPrintSizeFavorite1.Visible && !checkPrintSize(0, strFavorite1)) ||
                            (buttonPrintSizeFavorite2.Visible && !checkPrintSize(0, strFavorite2)))
                        {
                            KioskMessageBoxXL dialogBox = new KioskMessageBoxXL();
                            dialogBox.TextColor = Color.White;
                            dialogBox.LabelDatabaseKeys = "Common.OK";                      // Text on button
                            dialogBox.ButtonDatabaseKeys = "Dialog.Button.OK";              // Text next to button
                            dialogBox.MessageDatabaseKey = "FormSetupPrintProducts.MessageProductNotSelected";
                            dialogBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                            dialogBox.ShowDialog();                                         //regardless of button pressed

                            dialogBox.Dispose();
                            dialogBox = null;

                            return;
                        }
                        else if (strFavorite1.ToLower().Equals("none") && strFavorite2.ToLower().Equals("none"))
                        {
                            KioskMessageBoxXL dialogBox = new KioskMessageBoxXL();
                            dialogBox.TextColor = Color.White;
                            dialogBox.LabelDatabaseKeys = "Common.Yes,Common.Return";           // Text on button
                            dialogBox.ButtonDatabaseKeys = "Dialog.Button.Yes,Dialog.Button.Retry";    // Text next to button
                            dialogBox.MessageDatabaseKey = "FormSetupPrintProducts.NoDefaultSizes";
                            dialogBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                            SoftwareManifestManager softManiManager = new SoftwareManifestManager();
                            // On a system that ChkGenesisSystem recognises, the question is not
                            // shown, and ButtonPressed is read from the box as it was created.
                            if (!ChkGenesisSystem(softManiManager))
                            {
                                dialogBox.ShowDialog();
                            }

                            bool bProceed = (dialogBox.ButtonPressed == 1);
                            dialogBox.Dispose();
                            dialogBox = null;
                            if (bProceed)       // Proceed on selected...
                                return;
                        }


                    }
                }
                // The square check, also under category 0, tests the default only when its button
                // is visible, unlike the standard check; the panoramic block below follows the
                // same pattern.
                if (MyController.isCategoryShown(0) && MyController.getSquarePrintProductsShowCheckDialog())
                {
                    string strSquarePrintSizeDefault = MyController.getSquarePrintProductsSizeDefaultList(currentSquarePrintSizeDefaultIndex);
                    string strSquarePrintSizeFavorite1 = MyController.getSquarePrintProductsSizeFavorite1List(currentSquarePrintSizeFavorite1Index);
                    string strSquarePrintSizeFavorite2 = MyController.getSquarePrintProductsSizeFavorite2List(currentSquarePrintSizeFavorite2Index);
                    if( (buttonSquarePrintSizeDefault.Visible && !checkSquarePrintSize(0, strSquarePrintSizeDefault)) ||
                            (buttonSquarePrintSizeFavorite1.Visible && !checkSquarePrintSize(0, strSquarePrintSizeFavorite1)) ||
                            (buttonSquarePrintSizeFavorite2.Visible && !checkSquarePrintSize(0, strSquarePrintSizeFavorite2)))
                    {
                        KioskMessageBoxXL dialogBox = new KioskMessageBoxXL();
                        dialogBox.TextColor = Color.White;
                        dialogBox.LabelDatabaseKeys = "Common.OK";                      // Text on button
                        dialogBox.ButtonDatabaseKeys = "Dialog.Button.OK";              // Text next to button
                        dialogBox.MessageDatabaseKey = "FormSetupPrintProducts.MessageProductNotSelected";
                        dialogBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                        dialogBox.ShowDialog();                                         //regardless of button pressed

                        dialogBox.Dispose();
                        dialogBox = null;

                        return;
                    }
                }
                if (MyController.isCategoryShown(0) && MyController.getPanoramicPrintProductsShowCheckDialog())
                {
                    string strPanoramicPrintSizeDefault = MyController.getPanoramicPrintProductsSizeDefaultList(currentPanoramicPrintSizeDefaultIndex);
                    string strPanoramicPrintSizeFavorite1 = MyController.getPanoramicPrintProductsSizeFavorite1List(currentPanoramicPrintSizeFavorite1Index);
                    string strPanoramicPrintSizeFavorite2 = MyController.getPanoramicPrintProductsSizeFavorite2List(currentPanoramicPrintSizeFavorite2Index);
                    if ((buttonPanoramicPrintSizeDefault.Visible && !checkPanoramicPrintSize(0, strPanoramicPrintSizeDefault)) ||
                            (buttonPanoramicPrintSizeFavorite1.Visible && !checkPanoramicPrintSize(0, strPanoramicPrintSizeFavorite1)) ||
                            (buttonPanoramicPrintSizeFavorite2.Visible && !checkPanoramicPrintSize(0, strPanoramicPrintSizeFavorite2)))
                    {
                        KioskMessageBoxXL dialogBox = new KioskMessageBoxXL();
                        dialogBox.TextColor = Color.White;
                        dialogBox.LabelDatabaseKeys = "Common.OK";                      // Text on button
                        dialogBox.ButtonDatabaseKeys = "Dialog.Button.OK";              // Text next to button
                        dialogBox.MessageDatabaseKey = "FormSetupPrintProducts.MessageProductNotSelected";
                        dialogBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                        dialogBox.ShowDialog();                                         //regardless of button pressed

                        dialogBox.Dispose();
                        dialogBox = null;

                        return;
                    }
                }
                // Category 3 is checked on its default size alone.
                if (MyController.isCategoryShown(3) && MyController.getPrintProductsShowPhotoIDCheckDialog())
				{
					string strPhotoIDSizeDefault = MyController.getPrintProductsPhotoIDSizeDefaultList(currentPhotoIDSizeDefaultIndex);
					if (!checkPrintSize(3, strPhotoIDSizeDefault))
					{
						KioskMessageBoxXL dialogBox = new KioskMessageBoxXL();
						dialogBox.TextColor = Color.White;
						dialogBox.LabelDatabaseKeys = "Common.OK";          // Text on button
						dialogBox.ButtonDatabaseKeys = "Dialog.Button.OK";  // Text next to button
						dialogBox.MessageDatabaseKey = "FormSetupPrintProducts.MessageProductNotSelected";
						dialogBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
						dialogBox.ShowDialog();                             //regardless of button pressed

						dialogBox.Dispose();
						dialogBox = null;

						return;
					}
				}

				// Category 12's favourites are checked only when the standard favourite buttons,
				// buttonPrintSizeFavorite1 and 2, are visible.
				if (MyController.isCategoryShown(12) && MyController.getPrintProductsShowPhotoMagnetCheckDialog())
				{
					string strPhotoMagnetSizeDefault = MyController.getPrintProductsPhotoMagnetSizeDefaultList(currentPhotoMagnetSizeDefaultIndex);
					string strPhotoMagnetSizeFavorite1 = MyController.getPrintProductsPhotoMagnetSizeFavorite1List(currentPhotoMagnetSizeFavorite1Index);
					string strPhotoMagnetSizeFavorite2 = MyController.getPrintProductsPhotoMagnetSizeFavorite2List(currentPhotoMagnetSizeFavorite2Index);
					if (!checkPrintSize(12, strPhotoMagnetSizeDefault) ||
						(buttonPrintSizeFavorite1.Visible && !checkPrintSize(12, strPhotoMagnetSizeFavorite1)) ||
						(buttonPrintSizeFavorite2.Visible && !checkPrintSize(12, strPhotoMagnetSizeFavorite2)))
					{
						KioskMessageBoxXL dialogBox = new KioskMessageBoxXL();
						dialogBox.TextColor = Color.White;
						dialogBox.LabelDatabaseKeys = "Common.OK";                      // Text on button
						dialogBox.ButtonDatabaseKeys = "Dialog.Button.OK";              // Text next to button
						dialogBox.MessageDatabaseKey = "FormSetupPrintProducts.MessageProductNotSelected";
						dialogBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
						dialogBox.ShowDialog();                                         //regardless of button pressed

						dialogBox.Dispose();
						dialogBox = null;

						return;
					}
				}
                // Reached only when every applicable check has passed. base.HandleAction runs
                // after the save, and also runs when there is no controller.
                MyController.saveAllSettings();
            }
			base.HandleAction();
		}
 
		/// <summary>
		/// A verify prompt is requested only when a controller exists and reports changes.
		/// </summary>
		protected override bool PromptForVerify()
		{
			if(MyController != null)
			{
				if(MyController.ChangesMade)
				{
					return (true);
				}
				else
				{
					return (false);
				}
			}
			else
			{
				return (false);
			}
		}

		#endregion

		#region KioskForm Properties
		/// <summary>
		/// This command button will determine if it is visible or not.
		/// This should be set and not referenced during a form transition as
		/// there is a specific time this needs to be called.
		/// </summary>
		public override bool QueueManagerButtonVisible
		{
			get
			{
				return(false);
			}
		}

		/// <summary>
		/// This determines if the Queue Manage button is visible when the machine
		/// is idle.  This will make it so that the button is not visible when the user clicks
		/// Setting from the Queue Manager button.
		/// This should be set and not referenced during a form transition as
		/// there is a specific time this needs to be called.
		/// </summary>
		public override bool QueueManagerButtonVisibleWhenIdle
		{
			get
			{
				return(false);
			}
		}

		/// <summary>
		/// This command button will determine if it is visible or not
		/// This should be set and not referenced during a form transition as
		/// there is a specific time this needs to be called.
		/// </summary>
		public override bool CartEnabled
		{
			get
			{
				return(false);
			}
		}

		#endregion


		#region button handlers
		/// <summary>
		/// Moving up skips empty categories, and each isEmptyCategory call loads that category's
		/// settings. Past the first non-empty category, the index ends at -1 and is handed to
		/// changeCategory as is.
		/// </summary>
		private void buttonUpCategory_Click(object sender, System.EventArgs e)
		{
			currentCategoryIndex--;
			while (currentCategoryIndex >= 0 && isEmptyCategory(currentCategoryIndex))
			{
				currentCategoryIndex--;
			}
			changeCategory();
		}

		/// <summary>
		/// Moving down stops at the category count when every later category is empty; the count is
		/// re-read from the controller at each step.
		/// </summary>
		private void buttonDownCategory_Click(object sender, System.EventArgs e)
		{
			currentCategoryIndex++;	
			while (currentCategoryIndex < MyController.getPrintProductsCategoryCount() && isEmptyCategory(currentCategoryIndex))
			{
				currentCategoryIndex++;
			}
			changeCategory();
		}

		/// <summary>
		/// Pages are kept per category in currentPageList, so going back to a category returns to
		/// its page until the next activation resets them all to 0.
		/// </summary>
		private void buttonUpPage_Click(object sender, System.EventArgs e)
		{
			currentPageList[currentCategoryIndex]--;
			changePage();
		}

		private void buttonDownPage_Click(object sender, System.EventArgs e)
		{
			currentPageList[currentCategoryIndex]++;
			changePage();
		}

		/// <summary>
		/// Each toggle handler passes its 0-based slot: toggleSize1 is 0 and toggleSize18 is 17.
		/// </summary>
		private void toggleSize1_Click(object sender, System.EventArgs e)
		{
			changeProductSize(0);
		}

		private void toggleSize2_Click(object sender, System.EventArgs e)
		{
			changeProductSize(1);
		}

		private void toggleSize3_Click(object sender, System.EventArgs e)
		{
			changeProductSize(2);
		}

		private void toggleSize4_Click(object sender, System.EventArgs e)
		{
			changeProductSize(3);
		}

		private void toggleSize5_Click(object sender, System.EventArgs e)
		{
			changeProductSize(4);
		}

		private void toggleSize6_Click(object sender, System.EventArgs e)
		{
			changeProductSize(5);
		}

		private void toggleSize7_Click(object sender, System.EventArgs e)
		{
			changeProductSize(6);
		}

		private void toggleSize8_Click(object sender, System.EventArgs e)
		{
			changeProductSize(7);
		}

		private void toggleSize9_Click(object sender, System.EventArgs e)
		{
			changeProductSize(8);
		}

		private void toggleSize10_Click(object sender, System.EventArgs e)
		{
			changeProductSize(9);
		}

		private void toggleSize11_Click(object sender, System.EventArgs e)
		{
			changeProductSize(10);
		}

		private void toggleSize12_Click(object sender, System.EventArgs e)
		{
			changeProductSize(11);
		}

		private void toggleSize13_Click(object sender, System.EventArgs e)
		{
			changeProductSize(12);
		}

		private void toggleSize14_Click(object sender, System.EventArgs e)
		{
			changeProductSize(13);
		}

		private void toggleSize15_Click(object sender, System.EventArgs e)
		{
			changeProductSize(14);
		}

		private void toggleSize16_Click(object sender, System.EventArgs e)
		{
			changeProductSize(15);
		}

		private void toggleSize17_Click(object sender, System.EventArgs e)
		{
			changeProductSize(16);
		}

		private void toggleSize18_Click(object sender, System.EventArgs e)
		{
			changeProductSize(17);
		}

		/// <summary>
		/// Each of these settings handlers applies the change first and then marks the form dirty.
		/// </summary>
		private void toggleEnablePassportGuide_Click(object sender, System.EventArgs e)
		{
			changePasspordGuideEnable();
			modifyDirtyFlag();
		}

		private void buttonUpHeadSize_Click(object sender, System.EventArgs e)
		{
			currentHeadSizeIndex--;
			changeHeadSize();
			modifyDirtyFlag();
		}

		private void buttonDownHeadSize_Click(object sender, System.EventArgs e)
		{
			currentHeadSizeIndex++;			
			changeHeadSize();
			modifyDirtyFlag();
		}

		private void toggleEnableBatchEnlargement_Click(object sender, System.EventArgs e)
		{
			changeBatchEnlargementEnable();
			modifyDirtyFlag();
		}

		private void toggleBatchEnlargementLab_Click(object sender, System.EventArgs e)
		{
			// The batch enlargement target is passed as the string "Lab" or "thermal".
			changeBatchEnlargement("Lab");			
			modifyDirtyFlag();
		}

		private void toggleBatchEnlargementPM_Click(object sender, System.EventArgs e)
		{
			changeBatchEnlargement("thermal");			
			modifyDirtyFlag();
		}


		private void buttonPrintSizeDefault_Click(object sender, System.EventArgs e)
		{
			setPrintSizeDefault();
		}

		private void buttonSquarePrintSizeDefault_Click(object sender, System.EventArgs e)
		{
			setSquarePrintSizeDefault();
		}

		/// <summary>
		/// Each favourite handler refreshes that favourite's list before the selection runs, so the
		/// choice is made against current values.
		/// </summary>
		private void buttonPrintSizeFavorite1_Click(object sender, System.EventArgs e)
		{
			refreshPrintSizeFavorite1List();
			setPrintSizeFavorite1();
		}

		private void buttonPrintSizeFavorite2_Click(object sender, System.EventArgs e)
		{
			refreshPrintSizeFavorite2List();
			setPrintSizeFavorite2();
		}

		private void buttonSquarePrintSizeFavorite1_Click(object sender, System.EventArgs e)
		{
			refreshSquarePrintSizeFavorite1List();
			setSquarePrintSizeFavorite1();
		}

		private void buttonSquarePrintSizeFavorite2_Click(object sender, System.EventArgs e)
		{
			refreshSquarePrintSizeFavorite2List();
			setSquarePrintSizeFavorite2();
		}

		private void toggleEnableBiometricIDAdjust_Click(object sender, System.EventArgs e)
		{
			changeBiometricIDAdjustEnable();
			modifyDirtyFlag();
		}

		private void changeBiometricIDAdjustEnable()
		{
			if (MyController != null)
			{
				// Copies the toggle's new state to the controller.
				MyController.setBiometricIDManualAdjustEnabled(toggleEnableBiometricIDAdjust.Checked);
			}

		}

		private void buttonDefaultBiometricServiceLevel_Click(object sender, System.EventArgs e)
		{
			setBiometricServiceLevelDefault();
			modifyDirtyFlag();
		}

		/// <summary>
		/// Acts only when category 3 is shown. The list puts the selection-required text at
		/// position 0, so a list position is the controller index plus one: index -1 (nothing
		/// chosen) shows as position 0, and index 2 as position 3. On OK, the chosen position minus
		/// one is stored, redisplayed and sent to the controller. Exceptions are logged, not
		/// rethrown.
		/// </summary>
		private void setBiometricServiceLevelDefault()
		{
			if (MyController != null)
			{
				try
				{
					if (currentCategoryIndex == 3)
					{
						int iServiceLevelCnt = MyController.getDefaultBiometricServiceLevelCount();
						string[] arrServiceLevelValues = new string[iServiceLevelCnt + 1];

						arrServiceLevelValues[0] = _mm.GetTextString(_cstrSelectionRequiredDBKey);

						for (int i = 0; i < iServiceLevelCnt; i++)
						{
							arrServiceLevelValues[i + 1] = _mm.GetTextString(ManualBiometricIDHelper.Instance.KPKServiceLevelToString(MyController.getDefaultBiometricServiceLevelList(i)));
						}

						DialogPrintSizeSelectionXL dlg = new DialogPrintSizeSelectionXL();
						dlg.PrintSizeType = _cstrDefaultServiceLevel;
						dlg.PrintSizeValueList = arrServiceLevelValues;
						dlg.PrintSizeValueIndex = currentDefaultBiometricServiceLevelIndex + 1;
						if (dlg.ShowDialog() == DialogResult.OK)
						{
							currentDefaultBiometricServiceLevelIndex = dlg.PrintSizeValueIndex - 1;
							changeDefaultBiometricServiceLevel();
							MyController.setDefaultBiometricServiceLevel(currentDefaultBiometricServiceLevelIndex);
							modifyDirtyFlag();
						}
						dlg.Dispose();
						dlg = null;
					}
				}
				catch (Exception ex)
				{
					_logger.LogErr("Exception occurred while setting the default service levle for manual biometric ID. {0}", ex.ToString());
				}
			}
		}

		/// <summary>
		/// Limits the index to -1 through count-1: a value above the top wraps to -1, a value below
		/// -1 becomes -1, and with no levels the index is -1. For example, with 3 levels, 5 becomes
		/// -1 and 1 stays 1.
		/// </summary>
		private void changeDefaultBiometricServiceLevel()
		{
			if (MyController != null)
			{
				try
				{
					if (currentCategoryIndex == 3)
					{
						int currentDefaultBiometricServiceLevelIndexOld = currentDefaultBiometricServiceLevelIndex;
						if (MyController.getDefaultBiometricServiceLevelCount() > 0)
						{
							int bottom = -1;
							int top = MyController.getDefaultBiometricServiceLevelCount() - 1;
							currentDefaultBiometricServiceLevelIndex = (currentDefaultBiometricServiceLevelIndex > top ? bottom :
																	    (currentDefaultBiometricServiceLevelIndex < bottom ? bottom :
																		 currentDefaultBiometricServiceLevelIndex));
						}
						else
						{
							currentDefaultBiometricServiceLevelIndex = -1;
						}

						// Clearing the key lets the composed text show: the service level label
						// followed by the chosen level, or the selection-required text for -1.
						buttonDefaultBiometricServiceLevel.TextDatabaseKey = null;
						buttonDefaultBiometricServiceLevel.TextUseParentText = true;
						string strServiceLevelVal = "";
						if (currentDefaultBiometricServiceLevelIndex == -1)
						{
							strServiceLevelVal = _mm.GetTextString(_cstrSelectionRequiredDBKey);
						}
						else
						{
							strServiceLevelVal = _mm.GetTextString(ManualBiometricIDHelper.Instance.KPKServiceLevelToString(MyController.getDefaultBiometricServiceLevelList(currentDefaultBiometricServiceLevelIndex)));
						}
						buttonDefaultBiometricServiceLevel.Text = _mm.GetTextString(_cstrDefaultServiceLevel) + " " + strServiceLevelVal;

						// The controller is updated on every call, but the form is marked dirty
						// only when the limiting step changed the index.
						MyController.setDefaultBiometricServiceLevel(currentDefaultBiometricServiceLevelIndex);

						if (currentDefaultBiometricServiceLevelIndexOld != currentDefaultBiometricServiceLevelIndex)
						{
							modifyDirtyFlag();
						}
					}
				}
				catch (Exception ex)
				{
					_logger.LogErr("Exception occurred while changing the default service level. {0}", ex.ToString());
				}
			}
		}

        private void buttonPanoramicPrintSizeDefault_Click(object sender, System.EventArgs e)
        {
            setPanoramicPrintSizeDefault();
        }

        private void buttonPanoramicPrintSizeFavorite1_Click(object sender, System.EventArgs e)
        {
            refreshPanoramicPrintSizeFavorite1List();
            setPanoramicPrintSizeFavorite1();
        }

        private void buttonPanoramicPrintSizeFavorite2_Click(object sender, System.EventArgs e)
        {
            refreshPanoramicPrintSizeFavorite2List();
            setPanoramicPrintSizeFavorite2();
        }
        #endregion

        /// <summary>
        /// Returns true only when the manifest is enabled, has exactly one APPLICATION entry, and
        /// that entry's classification equals TopScreenModule.GENESIS_CLASSIFICATION, ignoring
        /// case. A disabled manifest or a wrong entry count is logged and gives false; a
        /// classification that does not match gives false with no log.
        /// </summary>
        private bool ChkGenesisSystem(SoftwareManifestManager SWMM)
        {
            bool bGenesisSystem = false;

            if (SWMM.Enabled)
            {
                // Get the application manifest entry
                List<IManifestEntry> appManifestEntryList = SWMM.GetEntriesByCategory(ManifestType.APPLICATION, 
                                                                                new List<Category>() { Category.APPLICATION});
                
                // Should only be one... retrieve the classification and display it
                if (appManifestEntryList != null && appManifestEntryList.Count == 1)
                {
                    IManifestEntry manifestEntry = appManifestEntryList[0];
                    string strClass = manifestEntry.ISoftwareID.Classification;
                    if (!string.IsNullOrWhiteSpace(strClass) && strClass.Equals(TopScreenModule.GENESIS_CLASSIFICATION, StringComparison.CurrentCultureIgnoreCase))
                    {
                        bGenesisSystem = true;
                    }
                }
                else
                {
                    _logger.LogErr("SW manifest must have APPLICATION entry verify system classification!");
                }
            }
            else
            {
                _logger.LogErr("SW manifest must be enabled to verify system classification!");
            }
            return bGenesisSystem;
        }

		/// <summary>
		/// Returns the controller's loadSettings result. On success, if the controller reports the
		/// category loaded, copies its current indexes and toggle states into the form: category 0
		/// for standard, square and panoramic sizes, 3 for photo ID, 12 for magnets. Other
		/// categories are only loaded.
		/// </summary>
		private bool loadCurrentCategory(int index)
		{
			if (MyController.loadSettings(index))
			{
				if (index == 0 && MyController.isCategoryLoaded(index))
				{
					currentStandardSizeDefaultIndex = MyController.getPrintProductsStandardSizeDefaultIndex();
					currentStandardSizeFavorite1Index = MyController.getPrintProductsStandardSizeFavorite1Index();
					currentStandardSizeFavorite2Index = MyController.getPrintProductsStandardSizeFavorite2Index();

					// Square and panoramic indexes are copied only when the controller shows those
					// settings; otherwise the fields keep their earlier values.
					if (MyController.getSquarePrintProductsShowSettings())
					{
						currentSquarePrintSizeDefaultIndex = MyController.getSquarePrintProductsSizeDefaultIndex();
						currentSquarePrintSizeFavorite1Index = MyController.getSquarePrintProductsSizeFavorite1Index();
						currentSquarePrintSizeFavorite2Index = MyController.getSquarePrintProductsSizeFavorite2Index();
					}

					if (MyController.getPanoramicPrintProductsShowSettings())
					{
						currentPanoramicPrintSizeDefaultIndex = MyController.getPanoramicPrintProductsSizeDefaultIndex();
						currentPanoramicPrintSizeFavorite1Index = MyController.getPanoramicPrintProductsSizeFavorite1Index();
						currentPanoramicPrintSizeFavorite2Index = MyController.getPanoramicPrintProductsSizeFavorite2Index();
					}

					if (MyController.getPanoramicPrintProductsShowSettings())
					{
						currentPanoramicPrintSizeDefaultIndex = MyController.getPanoramicPrintProductsSizeDefaultIndex();
						currentPanoramicPrintSizeFavorite1Index = MyController.getPanoramicPrintProductsSizeFavorite1Index();
						currentPanoramicPrintSizeFavorite2Index = MyController.getPanoramicPrintProductsSizeFavorite2Index();
					}

					toggleEnableBatchEnlargement.Checked = MyController.getPrintProductsStandardBatchEnlargementEnabled();
				}
				else if (index == 3 && MyController.isCategoryLoaded(index))
				{
					currentHeadSizeIndex = MyController.getPrintProductsPhotoIDHeadSizeIndex();
					currentPhotoIDSizeDefaultIndex = MyController.getPrintProductsPhotoIDSizeDefaultIndex();
					toggleEnablePassportGuide.Checked = MyController.getPrintProductsPhotoIDPassportGuideEnabled();
					toggleEnableBiometricIDAdjust.Checked = MyController.getBiometricIDManualAdjustEnabled();
					currentDefaultBiometricServiceLevelIndex = MyController.getDefaultBiometricServiceLevelIndex();
				}
				else if (index == 12 && MyController.isCategoryLoaded(index))
				{
					currentPhotoMagnetSizeDefaultIndex = MyController.getPrintProductsPhotoMagnetSizeDefaultIndex();
					currentPhotoMagnetSizeFavorite1Index = MyController.getPrintProductsPhotoMagnetSizeFavorite1Index();
					currentPhotoMagnetSizeFavorite2Index = MyController.getPrintProductsPhotoMagnetSizeFavorite2Index();
				}

				return(true);
			}
			else
			{
				return(false);
			}
		}

		/// <summary>
		/// A category counts as empty when there is no controller, there are no categories, the
		/// index is out of range, loading fails, or it has no products. A category that is in range
		/// is loaded as part of this test.
		/// </summary>
		private bool isEmptyCategory(int index)
		{
			if (MyController != null)
			{
				if (MyController.getPrintProductsCategoryCount() > 0)
				{
					if (index < 0 || index >= MyController.getPrintProductsCategoryCount())
					{
						return true;
					}

					if (!loadCurrentCategory(index))
					{
						return true;
					}

					if (MyController.getPrintProductsProductCount(index) > 0)
					{
						return false;
					}
				}
			}
			return true;
		}

	}
}
