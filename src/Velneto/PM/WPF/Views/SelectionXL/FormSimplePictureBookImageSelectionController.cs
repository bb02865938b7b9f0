/*
 * Drives image selection for a quick-book style photo book, where the selection count must match a
 * page limit that depends on whether the product is duplex. IsDuplex looks up and caches the
 * product's feature type, and the page limits and dialog images follow from it. When the user
 * finishes, CheckSelectionCountAndDisplayWarning validates the count and may show a zero, too-few
 * or too-many dialog built on a BestFitModel. FinishHandleAction then fills the product's pages
 * from the selected set and rebuilds the arrange-screen items in State["current-image-set"]. It
 * also writes keep-out margins into State, balances the pages if needed and navigates to
 * "continue".
 */
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.SpecialtyProduct.Common;


using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Velneto.PM.WPF.Views.SelectionXL
{
	public class FormSimplePictureBookImageSelectionController : FormPhotoBookImageSelectionXLController
	{
		/// <summary>
		/// Cached feature type, where none means not fetched yet; IsDuplex repeats the lookup on
		/// each read while the lookup keeps returning none.
		/// </summary>
		Velneto.PM.AppObjects.PhotoBookHelper.PhotobookFeatureType _photoBookFeatureType = PhotoBookHelper.PhotobookFeatureType.none;
		/// <summary>
		/// Arrange-screen product items, replaced on each populate and published as
		/// State["current-image-set"].
		/// </summary>
		List<object> _itemListForArrangeScreen = new List<object>();
		/// <summary>
		/// Set by HandleAction and cleared by CheckSelectionCountAndDisplayWarning and
		/// FinishPhotoBookCreation, so selection dialogs appear only during that action.
		/// </summary>
		bool _inHandleAction = false;
		/// <summary>
		/// One-shot guard for the first too-many warning; nothing in this class resets it.
		/// </summary>
		bool _shownTooManyImagesDialog = false;


		/// <summary>
		/// Constructor for the simple picture book image selection controller.
		/// </summary>
		public FormSimplePictureBookImageSelectionController(Navigator navigator) : base(navigator)
		{ }

		protected override bool HasMaximumSelectionCount
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// The product's item limit equals the page limit, one image per page.
		/// </summary>
		protected override Int32 GetMaxItemsFromCurrentProduct()
		{
			return MaximumPagesInQuickBook;
		}

		public override int MaxNumPages
		{
			get
			{
				return MaximumPagesInQuickBook;
			}
		}

		private int MaximumPagesInQuickBook
		{
			get
			{
				return IsDuplex ?
				   PhotoBookHelper.Instance.Current_MaxPagesPerDuplexQuickBook :
				   PhotoBookHelper.Instance.Current_MaxPagesPerSingleQuickBook;
			}
		}

		protected override int MinimumSelectionCount
		{
			get
			{
				// The minimum is the standard page count per quick book, which the
				// AllowAdditionalPages setter also uses as its base page count.
				return IsDuplex ?
				   PhotoBookHelper.Instance.Current_PagesPerDuplexQuickBook :
				   PhotoBookHelper.Instance.Current_PagesPerSingleQuickBook;
			}
		}

		protected override void SetSelectedSetCount(int count)
		{
			// The page count follows the selection count, and the ProgPointerText notification
			// makes bound progress text refresh.
			this.UpdateSelectedSetCount(count);
			this.CurrentNumPages = count;
			this.RaisePropertyChanged("ProgPointerText");
		}

		protected override bool CheckSelectionCountAndDisplayWarning(bool alreadyShown)
		{
			bool validSelection = this.ValidateSelection();
			// With a limit of 20 and 23 images selected, this warns once, asking to remove 3.
			if (!_shownTooManyImagesDialog &&
				SelectedSetCount > MaximumPagesInQuickBook)
			{
				// clicked Done with too many images selected
				_shownTooManyImagesDialog = true;
				this.ShowTooManyImagesDialog();
			}
			// Shown only inside HandleAction and only when the caller has not already shown a
			// warning.
			if (_inHandleAction && !validSelection && !alreadyShown)
			{
				this.ShowImageSelectionDialog();
			}
			_inHandleAction = false;
			return validSelection;
		}

		protected override bool ValidateSelection()
		{
			bool ret = true;

			// Exact equality is required, so both fewer and more images than MaximumSelectionCount
			// fail.
			if (this.SelectedSetCount != this.MaximumSelectionCount)
			{
				ret = false;
			}

			return ret;
		}

		private void ShowImageSelectionDialog()
		{
			if (this.SelectedSetCount == 0)
			{
				this.ShowZeroImagesDialog();
			}
			else
			{
				// A count from 1 up to one below the limit gets the less-than-full dialog; any
				// other count falls to the too-many dialog.
				if (SelectedSetCount < this.MaximumPagesInQuickBook)
				{
					this.ShowLessThanFullDialog();
				}

				else // too many images in set
				{
					this.ShowTooManyImagesDialog();
				}
			}
		}

		private void ShowZeroImagesDialog()
		{
			BestFitModel mymodel = new BestFitModel();
			mymodel.TitleTextBlock = "BestFitWindow.NoPicsTitle";
			// Message text takes the minimum and maximum counts as substitutions.
			mymodel.NoPicsDialog = MediaSupport.Instance.GetTextStringSubst("FileSelection.SelectionRangeMinMax",
				new string[] { this.MinimumSelectionCount.ToString(), this.MaximumPagesInQuickBook.ToString() });
			mymodel.NoPicsStack = Visibility.Visible;

			this.LaunchMessageBoxWindow(mymodel);
		}

		private void ShowLessThanFullDialog()
		{
			BestFitModel mymodel = new BestFitModel();

			if (this.IsDuplex)
			{
				mymodel.ContinueTooFewImage = "layout_duplex1-2.xaml";
			}

			else
			{
				mymodel.ContinueTooFewImage = "layout_simplex1.xaml";
			}

			// The title separates a count below the minimum from one between the minimum and the
			// limit.
			if (this.SelectedSetCount < this.MinimumSelectionCount)
			{
				mymodel.TitleTextBlock = "BestFitWindow.TooFewTitle";
			}

			else
			{
				mymodel.TitleTextBlock = "BestFitWindow.FullBookTitle";
			}

			mymodel.TooFewStack = Visibility.Visible;
			// The dialog's buttons run the controller's continue and get-more-pictures commands.
			mymodel.Continue = this.ContinueCommand;
			mymodel.GetMorePictures = this.GetMorePicturesCommand;

			this.LaunchMessageBoxWindow(mymodel);
		}

		private void ShowTooManyImagesDialog()
		{
			BestFitModel mymodel = new BestFitModel();
			// Example: 23 selected with a limit of 20 gives removeNum "3" and maxImages "20".
			string removeNum = (this.SelectedSetCount - this.MaximumPagesInQuickBook).ToString();
			string maxImages = this.GetMaxItemsFromCurrentProduct().ToString();

			if (this.IsDuplex)
			{
				mymodel.MaxPicsImage = "layout_duplexTooMany.xaml";
			}

			else
			{
				mymodel.MaxPicsImage = "layout_simplexTooMany.xaml";
			}

			mymodel.TitleTextBlock = "BestFitWindow.TooManyTitle";
			mymodel.TooManyDialog = MediaSupport.Instance.GetTextStringSubst("BestFitWindow.TooManyDialog",
				new string[] { maxImages, removeNum });
			mymodel.TooManyStack = Visibility.Visible;

			ViewBusy = false;

			this.LaunchMessageBoxWindow(mymodel);
		}

		public override void HandleAction()
		{
			// Set before the base call so a selection check run during base handling may show
			// dialogs.
			_inHandleAction = true;
			base.HandleAction();
		}

		public override bool AllowAdditionalPages
		{
			get
			{
				// True only while fewer images than the page limit are selected.
				return this.SelectedSetCount < this.MaximumPagesInQuickBook;
			}

			set
			{
				// Assigning false does nothing.
				if (value)
				{
					// go ahead and add additional pages
					Int32 numPagesToAdd = 0;
					if (this.IsDuplex)
					{
						_currentNumberOfPagesInDuplexBook =
						  PhotoBookHelper.Instance.Current_PagesPerDuplexQuickBook;

						// Example: a standard count of 20 with 14 existing pages adds 6; a
						// negative difference skips the loop, so pages are never removed.
						numPagesToAdd = _currentNumberOfPagesInDuplexBook
						   - _pbProdInstance.NumberofPagesInProduct;
					}

					else
					{
						_currentNumberOfPagesInBook =
						   PhotoBookHelper.Instance.Current_PagesPerSingleQuickBook;

						numPagesToAdd = _currentNumberOfPagesInBook
						   - _pbProdInstance.NumberofPagesInProduct;
					}

					for (int i = 0; i < numPagesToAdd; i++)
					{
						_pbProdInstance.AddPage();
					}

					// add more pages if an image would be left over
					Int32 currentNumberOfPages = _pbProdInstance.NumberofPagesInProduct;
					// Tops up so each selected image gets a page: 20 pages with 23 images selected
					// adds 3 more.
					if (this.SelectedSetCount > currentNumberOfPages)
					{
						numPagesToAdd = this.SelectedSetCount - currentNumberOfPages;
						for (int i = 0; i < numPagesToAdd; i++)
						{
							_pbProdInstance.AddPage();
						}
					}

					//	the maximum page count is not fixed, but does depend on whether or
					//	not this is a duplex book
					_pbProdInstance.SetMaxItems(this.MaximumPagesInQuickBook);
				}
			}
		}

		private bool IsDuplex
		{
			get
			{
				bool isDuplex = false;
				// Only the none value triggers the lookup, so a known type is fetched once.
				if (_photoBookFeatureType == PhotoBookHelper.PhotobookFeatureType.none)
				{
					// Get the featuretype
					_photoBookFeatureType = PhotoBookHelper.Instance.GetPhotobookFeatureType(_defaultProductID);
				}
				switch (_photoBookFeatureType)
				{
					// Unlisted feature types count as simplex.
					case PhotoBookHelper.PhotobookFeatureType.simplex:
					default:
						isDuplex = false;
						break;
					case PhotoBookHelper.PhotobookFeatureType.qbDuplex:
					case PhotoBookHelper.PhotobookFeatureType.slpDuplex:
						isDuplex = true;
						break;
				}
				return isDuplex;
			}
		}

		protected override void FinishPhotoBookCreation()
		{
			Microsoft.ApplicationBlocks.UIProcess.KioskBusyManager.Instance.IsBusy = true;
			this.PopulatePhotoBookProductInstanceUsingSelectedSet();

			_inHandleAction = false;

			double bindMargin = 0;
			// check for binding
			if (PhotoBookHelper.Instance.ShowBindingMargin(_pbProdInstance.ProductID))
			{
				bindMargin =
				   PhotoBookHelper.Instance.Current_BindingMargin;
				// This key is overwritten further down with the binding margin plus the text
				// keep-out.
				base.State["AdditionalLeftKeepOutArea"] = bindMargin;
				base.State["ShowBindingMargin"] = "true";
				base.State["BindingMargin"] = bindMargin;
			}

			double textKeepOutArea = 0.1; // default to 10% keepout area around
										  // left/right/top/bottom page boundaries
			string keepOutArea =
			   Cfg.GetString(CONFIG_KEY_PB, "TextKeepOutArea", string.Empty);
			// An empty setting keeps the 0.1 default; a value double.Parse cannot read throws out
			// of this method.
			if (keepOutArea.Length > 0)
			{
				textKeepOutArea = double.Parse(keepOutArea);
			}

			// Example: binding margin 0.25 and keep-out 0.1 give 0.35 on the left and 0.1 on the
			// other sides.
			base.State["AdditionalLeftKeepOutArea"] =
			   bindMargin + textKeepOutArea;

			base.State["AdditionalRightKeepOutArea"] = textKeepOutArea;
			base.State["AdditionalToptKeepOutArea"] = textKeepOutArea;
			base.State["AdditionalBottomKeepOutArea"] = textKeepOutArea;

			// Balancing runs only when the product reports it is not balanced, using the selection
			// count and sort type name.
			if (!_pbProdInstance.Balanced)
			{
				_pbProdInstance.BalanceProductsOnPages(false, SelectedSetCount, PhotoBookSortType.ToString());
			}
			Microsoft.ApplicationBlocks.UIProcess.KioskBusyManager.Instance.IsBusy = false;
		}

		public override void FinishHandleAction()
		{
			ShowPleaseWait();

			// When starting over, the product is not built and no navigation happens, but the
			// please-wait display is still shown and hidden.
			if (!StartingOver)
			{
				this.FinishPhotoBookCreation();
			}

			HidePleaseWait();
			if (!StartingOver)
			{
				this.Navigate("continue");
			}
		}
		public override void PopulatePhotoBookProductInstanceUsingSelectedSet()
		{
			IMultiPageProductInstance multiPageInstance = _pbProdInstance as IMultiPageProductInstance;
			// Without the multi-page interface nothing is added and the arrange-screen items are
			// not regenerated.
			if (multiPageInstance == null)
			{
				_logger.LogErr("FormPhotoBookSelectController::PopulatePhotoBookProductInstance - Could not cast " +
					"_PhotoBookProductInstance" + " to IMultiPageProductInstance");
				return;
			}

			// True means a background is already in place; a product that already has items gets
			// no new background.
			bool firstImage = false;

			//	first check if the product already has an item - if we do, we must be starting over
			//		and requesting more images - however, we still need to go through the process of
			//		selecting the images and adding them
			if (_pbProdInstance != null)
			{
				if (_pbProdInstance.NumberOfItemsInProduct > 0)
				{
					firstImage = true;
				}
			}

			//	then we get the numInputSources because we need that much product items
			int numInputSources = _selectedSet.NumberOfInputSourcesInSet;
			string ProductID = State["TNDisplayProductID"].ToString();

			// Bounded by both the input count and MaxItems: with 25 inputs and MaxItems 20, only
			// the first 20 are placed.
			for (int id = 0; id < numInputSources && id < _pbProdInstance.MaxItems; id++)
			{
				// create the product item
				IProductItem productItem = _mike.CreateItem((IProductItem)null,
						_selectedSet.InputSourcesInSet[id], ProductID,
							_productDestination, State["application-name"].ToString(), null);
				// add a page if pbProdInstance doesn't already have enough pages.
				try
				{
					// Adds a page when the item index reaches the current page count.
					if (id >= multiPageInstance.NumberofPagesInProduct) // looks like we are adding more pages here.
					{
						multiPageInstance.AddPage();
					}
					//	the product item instance knows which page(s) it occupies
					((MultiPageProductInstance)(PhotoBookProductInstance)_pbProdInstance).AddProductItemToPage(id, productItem);

					//	if we don't have a background yet, add one
					if (!firstImage)
					{
						((PhotoBookProductInstance)_pbProdInstance).AddBackgroundProductItem(productItem, 0);
						((ISpecialtyProductPart)((PhotoBookProductInstance)_pbProdInstance).GetPhotoBookPage()).BackgroundOpacity = 0.5;

						//		able to move on to images
						firstImage = true;
					}

					// Moves to the next page once the current one is full.
					if (multiPageInstance.IsPageFull)
					{
						multiPageInstance.CurrentPageIndex++;
					}
				}
				catch (Exception e)
				{
					// A failure is logged for that item and the loop continues with the next one.
					_logger.LogErr("Exception adding product to page = " + id + "\n" + e.ToString());
				}
			}

			// Clearing empties the list object that State may still hold before a fresh list
			// replaces it.
			_itemListForArrangeScreen.Clear();
			_itemListForArrangeScreen = null;
			_itemListForArrangeScreen = new List<object>();

			this.GenerateArrangeScreenItems();
		}

		public void GenerateArrangeScreenItems()
		{
			string Destination = (string)State["Destination"];
			string application = ((string)State["application-name"]) + "_clone";
			string TNDisplayID = State["TNDisplayProductID"].ToString();
			// Walks CurrentImageSet rather than the selected set, creating each item under its
			// input source's workflow name.
			foreach (object item in CurrentImageSet)
			{
				try
				{
					// An item that is not a SelectionImageViewModel yields null, and the resulting
					// exception is caught and logged below.
					SelectionImageViewModel selectionImage = item as SelectionImageViewModel;
					IProductItem workingItem = _mike.CreateItem((IProductItem)null,
						   selectionImage.InputSource, TNDisplayID, _productDestination,
						   selectionImage.InputSource.WorkflowName, null);

					_itemListForArrangeScreen.Add(workingItem);
				}
				catch (Exception e)
				{
					_logger.LogErr("Exception creating product item:  \n" + e.ToString());
				}
			}

			// Any earlier entry is removed before the new list is stored under the same key.
			if (State.Contains("current-image-set"))
			{
				State.Remove("current-image-set");
			}

			State["current-image-set"] = _itemListForArrangeScreen;
		}
	}
}
