/*
 * Keeps the order-entry form's picture-package buttons and keyboard input language in line with
 * the controller state and the current display language. The nested IController contract is the
 * form's only view of the order: it reads order settings and product availability through it, and
 * reports button clicks back to it. RefreshPicturePackageButtons sets each package button's label,
 * tooltip, highlight and enabled state from that contract. LanguageChanged reruns the refresh
 * after a language switch. The selected package is shared as the button name stored in
 * MyController.PicturePackageButton, which the refresh both compares against and, for film-drop
 * orders, overwrites.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.DPS.ManageOrders;

namespace Velneto.DPS.EnterOrder
{
	public partial class FormEnterOrder : FormDPSBase
		, IKioskViewTransition, IKioskViewTransition2, IKioskLanguageChangeHandler
	{
		#region IController
		/// <summary>
		/// Contract the form calls for order state, product availability and button actions;
		/// RetailerCDOrdered has only a setter, so the form can record it but never read it back.
		/// </summary>
		public interface IController
		{
			void EnteringForm();
			bool Start();
			void OrderSettingsBtnClicked();
			void RecallBtnClicked();
			void ResetOrderBtnClicked();

			InputSource InputSource {get; set;}
			bool CDOrdered{get;}
			DPSCDType CDTypeOrdered{get;set;}
			MediaSurface PrintFinishOrdered{get;set;}
			void SetProductQuantity(string strProduct, int nQuantity);
			
			string[] PicturePackageNames{ get;}
			string[] PicturePackageButtonNames{ get;}
			InputSource PicturePackageInputSource(int pkgIndex);
			Hashtable PicturePackageOutputList(int pkgIndex);

			bool ProductAvailable(string strProduct);
			int GetProductQuantity(string strProduct);

			string OrderNumber{get;set;}
			string FirstName{get;set;}
			string LastName{get;set;}
			string Phone1{get;set;}
			string Email{get;set;}
			string PicturePackageButton{get;set;}
			string PriorityUIName{ get;}
			bool Preview{get;set;}
			bool RedEye{get;}
			bool FrontPrint{get;}
			FilmScanResolution ScanResolution{get;}
			bool DigitalICE{get;}
			bool BWFilm{get;}
			OrderType FilmOrderType{get;}
			OrderType FilmDropOrderType{get;}
			FilmRollType RollType{get;}
			DPSFilmType FilmType{get;}
			string FilmLength{get;}
			ImageProcessing FilmKPT{get;}
			ImageProcessing FilmDropKPT{get;}
			ImageProcessing DigitalKPT{get;}
			ImageProcessing BatchScanKPT{get;}
			DPSImageSelection DigitalImageSelect { get; } 
			DPSImageSelection ArchiveImageSelect { get; }
			bool HasRecallInfo { get; }

			string[] PrintProductIDList{get;}
			string[] ExpandedPrintProductIDList{get;}
			bool CanIncreaseQuantity(string strProduct);
			bool CanDecreaseQuantity(string strProduct);
			bool CanStartOrder();
			bool DisablePrintFinishOptions{ get;}
			bool OfferPrintFinishOptions{ get;}
			List<string> OrderedProductIDList{get;}
			bool IsOrderedProductListVisible{ get;}
			bool AnyIndexPrintAvailable { get; }

			void DetermineProductAvailability();
			void CheckProductQuantities();
			bool ShowConfirmStartOrder{ get;}
			bool WhiteBordersOffered { get; }
			bool WhiteBordersRequested { get; set; }
			bool WhiteBorderPrintsInOrder { get; }
			bool FullImageAvailable{ get;}
			bool FullImageRequested {get; set;}
			bool FileExportOffered { get; }
			bool FileExportRequested { get; set; }
			string ClaimCheckNumber { get; set; }
			bool IsProjectInputEnabled{get;}

			string PrintSizeLabelKey{get;}

			bool IndexPrintVisible{ get;}
			bool IndexPrintOrdered {get; set;}
			bool CDIndexPrintVisible{ get;}
			bool CDIndexPrintOrdered {get; set;}
			bool DVDArchiveVisible{ get;}
			bool DVDArchiveOrdered {get; set;}
			bool DVDCoverPrintVisible {get;}
			bool DVDCoverPrintOrdered{get; set;}
			bool PictureCDVisible{ get;}
			bool PictureCDOrdered {get; set;}
			bool RetailerCDVisible{ get;}
			bool RetailerCDOrdered {set;}
			bool PosterOffered {get;}
			bool PosterVisible {get;}
			bool PosterInOrder {get;}
			void PosterButtonClicked();
			bool PhotoIDOffered {get;}
			bool PhotoIDVisible {get;}
			bool PhotoIDInOrder{ get;}
			void PhotoIDButtonClicked();
			bool FiveInchPrintOffered {get;}
			bool FiveInchPrintVisible {get;}
			bool FiveInchPrintInOrder{ get;}
			void FiveInchPrintButtonClicked();
			bool SquarePrintsOffered {get;}
			bool SquarePrintsVisible {get;}
			bool SquarePrintsInOrder {get;}
			void SquarePrintsButtonClicked();
			bool EnlargementOffered {get;}
			bool EnlargementVisible {get;}
			bool EnlargementInOrder {get;}
			void EnlargementButtonClicked();
			bool FullImageVisible{get;}
		}
		#endregion

		/// <summary>
		/// Exceptions are logged and not rethrown, so a failure on one button leaves the buttons
		/// before it updated and the rest untouched.
		/// </summary>
		private void RefreshPicturePackageButtons()
		{
			try
			{
				for (int i = 0; i < _picturePackageButtons.Length; ++i)
				{
					ImageButton imgBtn	= _picturePackageButtons[i];
					imgBtn.Visible		= true;
					imgBtn.Enabled			= true;
						
					// The Tag holds the zero-based package index as text and is used to index both
					// name arrays; a non-numeric Tag throws and ends up in the catch below. The
					// label is substituted with index+1, so Tag "0" is shown as package 1.
					int index			= int.Parse(imgBtn.Tag.ToString());
					int rindex			= index;
					string buttonTextKey= MyController.PicturePackageButtonNames[rindex];
					imgBtn.TextDatabaseKey = _mm.GetTextStringSubst(buttonTextKey, new string[]{ (rindex+1).ToString()});

					string tipTextKey = MyController.PicturePackageNames[rindex];
					SetToolTipTextKey(imgBtn, tipTextKey);

					// A button is highlighted only when the stored selection equals its Name
					// exactly; a null selection highlights none.
					bool hilighted	= MyController.PicturePackageButton != null && MyController.PicturePackageButton.Equals(imgBtn.Name);
					imgBtn.Hilighted= hilighted;

					// Outside film-drop orders, a package is disabled when the input button for
					// its source is hidden or disabled, and then when any product it outputs is
					// unavailable.
					if(MyController.InputSource != InputSource.FilmDrop)
					{
						// Input sources other than these three leave the button enabled at this
						// step.
						switch(MyController.PicturePackageInputSource(rindex))
						{
							case InputSource.Film:
								if(!btnFilm.Visible || !btnFilm.Enabled)
								{
									imgBtn.Enabled = false;
								}
								break;
							case InputSource.Flatbed:
								if(!btnFlatbedScan.Visible || !btnFlatbedScan.Enabled)
								{
									imgBtn.Enabled = false;
								}
								break;
							case InputSource.FilmDrop:
								if(!btnFilmDrop.Visible || !btnFilmDrop.Enabled)
								{
									imgBtn.Enabled = false;
								}
								break;
						}
						if (imgBtn.Enabled)
						{
							Hashtable h= MyController.PicturePackageOutputList(rindex);
							foreach(DictionaryEntry de in h)
							{
								string productid = de.Key.ToString();
								// Index-print keys are checked as "4x6" availability and CD keys
								// as "PictureCD"; because the IndexPrint test comes first, a key
								// containing both is treated as an index print. The loop stops at
								// the first unavailable product.
								if (productid.Contains("IndexPrint"))
								{
									productid = "4x6";
								}
								else if (productid.Contains("CD"))
								{
									productid = "PictureCD";
								}
								if (!MyController.ProductAvailable(productid))
								{
									imgBtn.Enabled = false;
									break;
								}
							}
						}
					}
					else
					{
						//Hide all but needed and first one
						if(rindex>2)
						{
							imgBtn.Visible = false;
						}
						//Make sure there is at least one picture package selected
						if(MyController.PicturePackageButton == null || MyController.PicturePackageButton == "")
						{
							MyController.PicturePackageButton = "btnPackage_1";
						}
						// ADVANTIX film, any 5R quantity above zero, or an Archive film-drop order
						// forces the selection to btnPackage_2 and disables the first two buttons.
						// This runs on every pass of the loop, so it also overrides the
						// btnPackage_1 default set just above.
						if(MyController.FilmType == DPSFilmType.ADVANTIX || MyController.GetProductQuantity("5R")>0 || MyController.FilmDropOrderType == OrderType.Archive)
						{
							MyController.PicturePackageButton = "btnPackage_2";
							btnPackage_0.Enabled = false;
							btnPackage_1.Enabled = false;
						}
					}
				}
			}
			catch(Exception e)
			{
				m_log.LogErr("RefreshPicturePackageButtons {0}", e.ToString());
			}
		}

		/// <summary>
		/// Picks the first installed input language whose culture English name starts with "Arabic"
		/// when the current language is Arabic and the form is being displayed; in every other case
		/// it picks the first one starting with "English". If nothing matches, the input language
		/// stays as it was and nothing is logged.
		/// </summary>
		private void SetInputLanguage(bool bDisplayForm)
		{
			try
			{
				if (Languages.Current.Equals("Arabic") & bDisplayForm)
				{
					foreach(InputLanguage lang in System.Windows.Forms.InputLanguage.InstalledInputLanguages) 
					{
						if(lang.Culture.EnglishName.StartsWith("Arabic"))
						{
							System.Windows.Forms.InputLanguage.CurrentInputLanguage = lang;
							m_log.LogInfo("The keyboard input language has been set to Arabic.");
							break;
						}
					}
				}
				else
				{
					foreach(InputLanguage lang in System.Windows.Forms.InputLanguage.InstalledInputLanguages) 
					{
						if(lang.Culture.EnglishName.StartsWith("English"))
						{
							System.Windows.Forms.InputLanguage.CurrentInputLanguage = lang;
							m_log.LogInfo("The keyboard input language has been set to English.");
							break;
						}
					}
				}
			}
			catch (System.Exception exc)
			{
				m_log.LogErr("Exception occurred while changing the input language. {0}", exc.ToString());
			}
		}

		#region IKioskLanguageChangeHandler Members

		/// <summary>
		/// The keyboard language is switched only when this form is the front-most form, but the
		/// package buttons are refreshed in every case, because their text keys are rebuilt for the
		/// new language.
		/// </summary>
		public void LanguageChanged()
		{
			if (this == GetFrontMostForm())
			{
				SetInputLanguage(true);
			}
			RefreshPicturePackageButtons();
		}

		#endregion
	}
}
