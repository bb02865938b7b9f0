/*
 * Drives a quick-book selection form, keeping the page count of the shared photo book product
 * instance in step with how many thumbnails are selected. Selection quantities live in
 * _currentItemBatch, and each single or select-all change is also reported to ActiveUpsellHelper.
 * Page counts run from the standard count up to a maximum, and both limits depend on whether the
 * book is duplex. PopulatePhotoBookProductInstance adds clones of the selected image items, sorted
 * by date, to the book and records them in _pageItems. HandleAction publishes that list in State
 * under "page-items", so RemoveItemsOnPrevious can later take those clones out of the book again.
 */
using System.Collections.Generic;
using System;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Views.Preview;
using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;

using Velneto.PM.CommonForms;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Preview
{
	[CLSCompliant(false)]
	public class FormQuickBookSelectController : FormPhotoBookSelectController, FormBatchSelectTN6.IController2
	{
        /// <summary>
        /// Clones added to the book by PopulatePhotoBookProductInstance. The same list object is
        /// placed in State["page-items"], and RemoveItemsOnPrevious may replace this field with the
        /// list read back from State.
        /// </summary>
        private List<IProductItem> _pageItems = new List<IProductItem>();

        public FormQuickBookSelectController(Navigator navigator) : base(navigator)
		{
			_logger = new LoggingHelper("FormQuickBookSelectController");
		}

        public override void EnteringForm()
        {
            base.EnteringForm();
            // We need to show the resolution warning, since we are coming into the
            // form, based upon the current state.
            _showResolutionWarning   = true;
        }

        /// <summary>
        /// The warning comes from the per-item batch, not from the photo book instance.
        /// </summary>
        public override bool ShowWarningForThumbnail(int index)
        {
            return _currentItemBatch.GetProductResolutionWarning(index);
        }

        public override string GetDisplayID
        {
            get
            {
                // Maps landscape-order IDs to portrait order for display. The first matching check
                // wins and replaces the whole ID, so any other text is dropped: an ID containing
                // "7x5" is returned as just "5x7". IDs that match none of the checks are returned
                // unchanged.
                string productId = State["CURRENTPRODUCTID"].ToString();
                if( productId.Contains("6x4"))
                {
                    productId = "4x6";
                }
                else if( productId.Contains("7x5"))
                {
                    productId = "5x7";
                }
                else if( productId.Contains("8x6"))
                {
                    productId = "6x8";
                }
                return productId;
            }
        }


        /// <summary>
        /// Adds or removes one page for each image past the standard count, staying within the
        /// maximum. Example with a standard count of 20 and a maximum of 40: selecting a 21st image
        /// makes TotalImages 21, which is above 20 and at most 40, so a page is added. Dropping
        /// from 21 to 20 images gives 20, which is below 40 and at least 20, so the page at index
        /// 20 is removed.
        /// </summary>
        public override void SetThumbnailQuantity(int index, int quantity)
        {
            _currentItemBatch.SetProductQuantity(index, quantity);

            // Check whether the item can be added to the active up-sell
            ActiveUpsellHelper.Instance.quantityChanged(index, quantity);

            int numOfStandardPages = this.ImagesInStandardPhotoBook;
            int maxKitPages = this.MaximumPagesInQuickBook;

            // This is read after SetProductQuantity, so the count already includes the change just
            // made.
            int numberOfTotalImages = this.TotalImages;

            if (quantity == 0)
            {
                // we are removing an image from the currently selected group.
                if ((numberOfTotalImages < maxKitPages) && (numberOfTotalImages >= numOfStandardPages))
                {
                    ((IPhotoBookProductInstance)_PhotoBookProductInstance).RemovePageAt(numOfStandardPages);
                }
                // A zero quantity is handled only as a removal, so the add check below is skipped.
                return;
            }

            // we are adding another image to the currently selected group.
            if ((numberOfTotalImages > numOfStandardPages) && (numberOfTotalImages <= maxKitPages))
            {
                ((IPhotoBookProductInstance)_PhotoBookProductInstance).AddPage();
            }
        }

        /// <summary>
        /// Only items whose quantity is currently zero are considered. Image-source items that fail
        /// their health check are marked unselectable first, so the IsItemSelectable test below
        /// skips them. Pages are added one item at a time with the same rule as
        /// SetThumbnailQuantity. Each selection that takes the total past the standard count, up to
        /// the maximum, adds exactly one page.
        /// </summary>
        public override void SelectAll()
        {
            int numOfStandardPages = this.ImagesInStandardPhotoBook;
            int maxKitPages = this.MaximumPagesInQuickBook;

            int numOfImages;
            for (int i = 0; i < _currentItemBatch.Count; i++)
            {
                if (_currentItemBatch.GetProductQuantity(i) == 0)
                {
                    IProductItem itemToCheck = _currentItemBatch[i] as IProductItem;
                    if (itemToCheck != null)
                    {
                        if (itemToCheck.InputSource.Source is ImageSource)
                        {
                            IImageSourceHealthCheck isHealth =  itemToCheck.InputSource.Source as IImageSourceHealthCheck;
                            if (isHealth != null && !isHealth.IsOK)
                            {
                                _currentItemBatch.MarkItemUnselectable(i);
                            }
                        }
                    }
                    if (_currentItemBatch.IsItemSelectable(i))
                    {
                        _currentItemBatch.SetProductQuantity(i, 1);

                        // Check whether the item can be added to the active up-sell
                        ActiveUpsellHelper.Instance.quantityChanged(i, 1);

                        numOfImages = this.TotalImages;
                        if ((numOfImages > numOfStandardPages) && (numOfImages <= maxKitPages))
                        {
                            ((IPhotoBookProductInstance)_PhotoBookProductInstance).AddPage();
                        }
                    }

                }
            }
        }

        public override void DeselectAll()
        {
            int numOfStandardPages = this.ImagesInStandardPhotoBook;
            int maxKitPages = this.MaximumPagesInQuickBook;

            for (int i = 0; i < _currentItemBatch.Count; i++)
            {
                if (_currentItemBatch.GetProductQuantity(i) > 0)
                {
                    _currentItemBatch.SetProductQuantity(i, 0);
                }
            }
            //remove pages
            for (int j = ((IPhotoBookProductInstance)_PhotoBookProductInstance).NumberofPagesInProduct-1; j >= numOfStandardPages; j--)
            {
                ((IPhotoBookProductInstance)_PhotoBookProductInstance).RemovePageAt(j);
            }
        }

        public override int ImagesInStandardPhotoBook
        {
            get
            {
                if (_isDuplex)
                    return PhotoBookHelper.Instance.Current_PagesPerDuplexQuickBook;
                else
                    return PhotoBookHelper.Instance.Current_PagesPerSingleQuickBook;
            }
        }

        public override int MaximumPrintCount
        {
            get
            {
                // The print limit equals the maximum page count for the current mode.
                return MaximumPagesInQuickBook;
            }
        }

        public override bool AllowAdditionalPages
        {
            get
            {
                // Once the image count reaches the maximum, no further pages are allowed, whatever
                // the base class allows.
                if (this.TotalImages >= this.MaximumPagesInQuickBook)
                {
                    return false;
                }

                return base.AllowAdditionalPages;
            }
            set
            {
                // Only true does anything. It resets both page-count fields to the standard counts
                // and pads the book up to the standard count. It then adds pages until there is at
                // least one per image, and finally caps the item count at the maximum. Example,
                // duplex with a standard count of 10: a book with 6 pages and 14 images gets 4
                // pages, reaching 10, and then 4 more, reaching 14. If the book already has more
                // pages than the standard count, diffCount is negative and the first loop does not
                // run.
                if (value == true)
                {
                    _currentNumberOfPagesInBook = PhotoBookHelper.Instance.Current_PagesPerSingleQuickBook;
                    _currentNumberOfPagesInDuplexBook = PhotoBookHelper.Instance.Current_PagesPerDuplexQuickBook;
                    int diffCount = 0;
                    if (_isDuplex)
                    {
                        diffCount = _currentNumberOfPagesInDuplexBook - ((IPhotoBookProductInstance)_PhotoBookProductInstance).NumberofPagesInProduct;
                    }
                    else
                    {
                        diffCount = _currentNumberOfPagesInBook - ((IPhotoBookProductInstance)_PhotoBookProductInstance).NumberofPagesInProduct;
                    }
                    for (int i = 0; i < diffCount; i++)
                    {
                        ((IPhotoBookProductInstance)_PhotoBookProductInstance).AddPage();
                    }
                    int numPages = ((IPhotoBookProductInstance)_PhotoBookProductInstance).NumberofPagesInProduct;
                    if (this.TotalImages > numPages)
                    {
                        diffCount = this.TotalImages - numPages;
                        for (int i = 0; i < diffCount; i++)
                        {
                            ((IPhotoBookProductInstance)_PhotoBookProductInstance).AddPage();
                        }
                    }
                    ((IPhotoBookProductInstance)_PhotoBookProductInstance).SetMaxItems(MaximumPagesInQuickBook);
                }
            }
        }

		/// <summary>
		/// Multiplies the items per page by the page-count field for the current mode; those fields
		/// are set by the AllowAdditionalPages setter. Any exception is logged and yields 0.
		/// </summary>
		protected override int ImagesAllowedIncludingAdditionalPages
		{
			get
			{
				int numberOfImages;
				try
				{
					if (_isDuplex)
					{
						numberOfImages = (((IPhotoBookProductInstance)_PhotoBookProductInstance).MaxItemsPerPage * _currentNumberOfPagesInDuplexBook);
					}
					else
					{
						numberOfImages = (((IPhotoBookProductInstance)_PhotoBookProductInstance).MaxItemsPerPage * _currentNumberOfPagesInBook);
					}
				}
				catch (Exception e)
				{
					_logger.LogErr("Exception caught: " + e.Message);
					numberOfImages = 0;
				}
				return numberOfImages;
			}
		}

		public override bool ExceededNumPages
		{
			 get
            {
                // Always false, so the page limit is never reported as exceeded for a quick book.
                return false;
            }
		}

        public bool AddFromDifferentMedia
        {
            get { return _addFromDifferentMedia; }
            // Setting false clears only the field. A title-page flag already stored in State stays
            // set.
            set
            {
                _addFromDifferentMedia = value;
                // If we add from different media, flag for preview page.
                if (value)
                {
                    State["title-page-has-different-media"] = true;
                }
            }
        }

		/// <summary>
		/// True while fewer images are selected than the standard page count for the current mode.
		/// </summary>
		public bool ShowBelowStandardNumPages
		{
			get
			{
				if (_isDuplex)
				{
                    if (this.TotalImages < PhotoBookHelper.Instance.Current_PagesPerDuplexQuickBook)
                        return true;
					else
					  return false;
				}
				else
				{
                    if (this.TotalImages < PhotoBookHelper.Instance.Current_PagesPerSingleQuickBook)
                        return true;
					else
					  return false;
				}
			}
		}

        public override void HandleAction()
        {
            // The list object itself is stored in State, so clones added to _pageItems later are
            // also visible through State.
            State["page-items"] = _pageItems;
            base.HandleAction();
        }

        /// <summary>
        /// When items came from different media, the clones stay in the book and only the flag is
        /// reset. Otherwise each recorded clone is removed from the book. In both cases the list is
        /// emptied, which is the same object held in State, and the key is dropped.
        /// </summary>
        protected override void RemoveItemsOnPrevious()
        {
            if (State.Contains("page-items"))
            {
                if (!_addFromDifferentMedia)
                {
                    _pageItems = State["page-items"] as List<IProductItem>;
                    if (_pageItems.Count > 0)
                    {
                        foreach (IProductItem productItem in _pageItems)
                        {
                            ((IPhotoBookProductInstance)_PhotoBookProductInstance).RemoveProductItemFromBook(productItem, false);
                        }
                    }
                }
                else
                {
                    _addFromDifferentMedia = false;
                }
                _pageItems.Clear();
                State.Remove("page-items");
            }
        }

        /// <summary>
        /// The upper page limit, taken from PhotoBookHelper for the current duplex or single mode.
        /// </summary>
        private int MaximumPagesInQuickBook
        {
            get
            {
                if (_isDuplex)
                    return PhotoBookHelper.Instance.Current_MaxPagesPerDuplexQuickBook;
                else
                    return PhotoBookHelper.Instance.Current_MaxPagesPerSingleQuickBook;
            }
        }

        /// <summary>
        /// Appends after any items already in the book, because index starts at the book's current
        /// item count. A book that already holds items does not get a new background. Only selected
        /// items with an ImageSource input are copied.
        /// </summary>
        public override void PopulatePhotoBookProductInstance()
        {
            bool bFirstPage = false;
            int index = 0;
            if (_PhotoBookProductInstance != null)
            {
                index = _PhotoBookProductInstance.NumberOfItemsInProduct;
                if (index > 0)
                    bFirstPage = true;
            }

            try
            {
                List<object> sortedItems = new List<object>();
                for (int i = 0; i < _currentItemBatch.Count; i++)
                {
                    if(GetThumbnailQuantity(i) > 0)
                    {
                        if(_currentItemBatch[i].InputSource.Source is ImageSource)
                        {
                            sortedItems.Add(_currentItemBatch[i]);
                        }
                    }
                }
                sortedItems.Sort(new CompareObjects("date"));

                foreach (IProductItem productItem in sortedItems)
                {
                    IProductItem clone = CloneProductItem(productItem);
                    try
                    {
                        ((MultiPageProductInstance)_PhotoBookProductInstance).AddProductItemToPage(index++, clone);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("Exception adding product to page = " + index.ToString() + "\n" + ex.ToString());
                    }

                    // In an empty book, the first clone also becomes the background at index 0, at
                    // half opacity.
                    if (!bFirstPage)
                    {
                        ((PhotoBookProductInstance)_PhotoBookProductInstance).AddBackgroundProductItem(clone, 0);
                        ((Velneto.PM.MIKEObjects.PhotoBookProductInstance)_PhotoBookProductInstance).GetPhotoBookPage().BackgroundOpacity = 0.5;
                        bFirstPage = true;
                    }
                    _pageItems.Add(clone);
                }
            }
            catch (Exception e)
            {
                // An exception outside the per-item add stops the remaining items; those already
                // added stay in the book and in _pageItems.
                _logger.LogErr("Exception in PopulatePhotoBookProductInstance() = " + e.ToString());
            }

        }

        public override void HandlePrevious()
        {
            // With the key gone, RemoveItemsOnPrevious finds nothing to remove until HandleAction
            // stores the list again.
            _pageItems.Clear();
            if (State.Contains("page-items"))
            {
                State.Remove("page-items");
            }
            base.HandlePrevious();
        }

        /// <summary>
        /// Creates a new item with the product code CURRENTPRODUCTID plus "Page", the same
        /// destination and the application name with "_clone" appended. Any full-image crop is then
        /// stripped. Failures are logged and return null.
        /// </summary>
        private IProductItem CloneProductItem(IProductItem oldProductItem)
        {
            try
            {
                string catalogName = (String)State["Destination"];
                string appName = (String)State["application-name"] + "_clone";
                string productCode = "";

                productCode = State["CURRENTPRODUCTID"].ToString() + "Page";
                IProductItem productItem = oldProductItem.CreateNewItem(productCode, oldProductItem.ProductDestination, appName);
                RemoveFullImageCrop(productItem);
                return productItem;
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception occurred in CloneProductItem() : {0}.", e.Message);
            }
            return null;
        }

        /// <summary>
        /// Opens the crop edit and reads its PrintFullImage flag. If the flag is set, it removes
        /// and commits the crop, then applies the default crop. Otherwise it ends the edit without
        /// committing. Items whose data supplier is not an IEditImage are left unchanged.
        /// </summary>
        private void RemoveFullImageCrop(IProductItem aProductItem)
        {
            bool hasFullImageCrop = false;

            IEditImage editImage = aProductItem.ItemDataSupplier as IEditImage;

            if (editImage != null)
            {
                IEditFormHelper helper = editImage.BeginEdit(EditNames.CropName, false);
                hasFullImageCrop = helper.ReadNamedBoolParameter(ParameterNames.PrintFullImage);

                if (hasFullImageCrop)
                {
                    editImage.RemoveEdit(EditNames.CropName);
                    editImage.EndEdit(true);

                    aProductItem.SetDefaultCrop(0, false);
                }
                else
                {
                    editImage.EndEdit(false);
                }
            }
        }

        public override bool Interface11Supported
        {
            get
            {
                // Always reports that Interface11 is not supported.
                return false;
            }
        }
    }
}
