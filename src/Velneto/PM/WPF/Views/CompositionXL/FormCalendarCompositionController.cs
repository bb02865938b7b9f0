/*
 * Edits the photos on calendar pages: it replaces one photo with another, removes a photo from the
 * current page, and swaps two photos. Replace and remove find the product item by its ProductEdits
 * unique ID and change the calendar product instance. When the selected style name contains
 * "Mosaic" or "Modern", they also reset the visual layout editor. Afterwards they refresh the
 * editor and recompute use counts for images in the selected set. Each edit shows progress first
 * and clears it later through a BeginInvoke on the application dispatcher, so the busy state ends
 * after any UI work already queued.
 */
using System;
using System.Linq;
using Velneto.PM.GUIComponents;
using Velneto.PM.EnablerManagement;
using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.PM.WPF.Views.CompositionXL.Common;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Gui.WPF;
using System.Windows;
using Velneto.RetailPlatform.Calendar;
using Velneto.RetailPlatform.Collage;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.ShoppingCart;



namespace Velneto.PM.WPF.Views.CompositionXL
{
    public partial class FormCalendarCompositionController : CompositionControllerBase, IThumbnailCacheSupport, FormCalendarComposition.IController, IBottomTrayWithCalendarModes, IBottomTrayWithModesContent, IBottomTrayContent, Velneto.PM.WPF.Models.IBackgroundSelection, ILayoutStyleSelection
    {
        /// <summary>
        /// Replaces the item whose ID is imageToRemoveID with a new item built from imageToAdd.
        /// imageToAdd may be a SelectionImageViewModel from the selection tray or a
        /// VisualLayoutElement already in a layout; any other type yields no new item, and the
        /// method logs this and returns. Exceptions are logged, not thrown, and crash recovery data
        /// is still updated afterwards.
        /// </summary>
        public void ReplaceImageInPage(CalendarPageViewModel pageToUpdate, object imageToAdd, string imageToRemoveID)
        {
            try
            {
                var pageIndex = ((ISpecialtyPage)pageToUpdate.Page).PageIndex;
                //need to see if the guid that is passed in is for the one being edited on the main screen or the one being edited in the layout screen
                var itemToReplace = FindItemWithProductEditsID(pageIndex, imageToRemoveID);
                // This return happens before ShowProgress, so there is no progress indicator to
                // hide.
                if (itemToReplace == null)
                {
                    hq.LogErr("Cannot find item to replace on either page");
                    return;
                }

                ShowProgress();
                // EditButtonPressed stays true until a dispatcher callback at one of the exits
                // sets it back to false.
                EditButtonPressed = true;

                IProductItem productItem = null;
                if (imageToAdd is SelectionImageViewModel)
                {
                    var image = imageToAdd as SelectionImageViewModel;
                    // A tray image gets a new item from its input source, with null as the first
                    // argument, unlike the branch below that passes an existing calendar item.
                    productItem = _mike.CreateItem(null, image.InputSource, "Write1toDisk", _productDestination, ApplicationName);
                }
                else if (imageToAdd is VisualLayoutElement)
                {
                    var theElement = imageToAdd as VisualLayoutElement;
                    if (theElement.ProductInputImage != null)
                    {
                        //see if the image is already in the calendar
                        IProductItem copyOfItemFromCalendar = FindItemWithProductEditsIDInCalendar(theElement.ProductInputImage.UniqueID);
                        // If the element's picture is not yet an item in the calendar, the item is
                        // built from the matching selection image. If no selection image matches,
                        // productItem stays null and the check below stops the method.
                        if (copyOfItemFromCalendar == null)
                        {
                            SelectionImageViewModel selectionImage = FindSelectionImageWithInputSourceID(theElement.ProductInputImage.UniqueID);
                            if (selectionImage != null)
                            {
                                productItem = _mike.CreateItem(null, selectionImage.InputSource, "Write1toDisk", _productDestination, ApplicationName);
                            }
                        }
                        else
                        {
                            // If the picture is already in the calendar, the existing item is
                            // passed to CreateItem and then removed from the calendar instance
                            // before the new item is placed.
                            productItem = _mike.CreateItem(copyOfItemFromCalendar, copyOfItemFromCalendar.InputSource, "Write1toDisk", _productDestination, ApplicationName);
                            _calendarProductInstance.RemoveProductItem(copyOfItemFromCalendar);
                        }
                    }
                }

                // This return is inside the try, so the crash recovery update at the end is
                // skipped, but EditButtonPressed and progress are still cleared through the
                // dispatcher.
                if (productItem == null)
                {
                    hq.LogErr("Cannot find item to add to page");
                    WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() =>
                    {
                        EditButtonPressed = false;
                        HideProgress();
                    }));
                    return;
                }

                _calendarProductInstance.ReplaceProductItem(CurrentPageIndex, itemToReplace, productItem);
                //The WPFVisualLayout needs to be Reset when the wrong style is applied to some layout types
                if (SelectedStyleIdName != null)
                {
                    // Contains is a case-sensitive substring test, so a name such as "MosaicGrid"
                    // causes a reset, but "mosaic" does not.
                    if (SelectedStyleIdName.Contains("Mosaic") || SelectedStyleIdName.Contains("Modern"))
                        WPFVisualLayoutEditor.Reset();
                }

                //Refresh adorner
                var productEdits = productItem.ItemDataSupplier as ProductEdits;

                SelectionImageViewModel newSelImage = null;
                RefreshWPFVisualLayoutEditor();
                // After the refresh, the editor selects the new element by its ProductEdits unique
                // ID so the adorner shows on the replaced picture.
                WPFVisualLayoutEditor.SetSelectedElement(productEdits.UniqueID);

                // Finds the selection image whose input source owns the replaced item, matched on
                // ItemID, and recomputes its usage. The outer loop stops at the first match.
                // ShowUseCount is true only when the count is above one: uc = 2 shows the count,
                // uc = 1 hides it.
                foreach (SelectionImageViewModel image in _selectedSetList)
                {
                    foreach (var productObj in image.InputSource.GetProductItems())
                    {
                        if (productObj.Identifier.ItemID == itemToReplace.Identifier.ItemID)
                        {
                            newSelImage = image;
                            break;
                        }
                    }
                    if (newSelImage != null)
                    {
                        int uc;
                        newSelImage.IsUsedInProduct = ImageUsedInProduct(newSelImage.InputSource, out uc);
                        newSelImage.UseCount = uc;
                        newSelImage.ShowUseCount = (uc > 1);
                        break;
                    }
                }

                // The added picture's usage is recomputed too. For a layout element, its selection
                // image is found by the unique ID of its input image.
                SelectionImageViewModel imageToRemove = null;
                if (imageToAdd is SelectionImageViewModel)
                {
                    imageToRemove = imageToAdd as SelectionImageViewModel;
                }
                else if (imageToAdd is VisualLayoutElement)
                {
                    imageToRemove = FindSelectionImageWithInputSourceID((imageToAdd as VisualLayoutElement).ProductInputImage.UniqueID);
                }

                if (imageToRemove != null)
                {
                    int uc;
                    imageToRemove.IsUsedInProduct = ImageUsedInProduct(imageToRemove.InputSource, out uc);
                    imageToRemove.UseCount = uc;
                    imageToRemove.ShowUseCount = (uc > 1);
                }

                // When used pictures are hidden, the selected set cache is rebuilt so the usage
                // changed above affects which pictures the tray lists.
                if (HideUsedPictures)
                {
                    RefreshSelectedSetCache();
                }
                GetSelectedLayoutTitle();
                // Saves the current layout title into the style info of the current page's
                // composition info, if that page has style info.
                var clInfo = _pageCompositionInfoList[CurrentPageIndex].StyleInfo;
                if (clInfo != null)
                {
                    clInfo.SelectedLayoutTitle = SelectedLayoutTitle;
                }

                RefreshWPFVisualLayoutEditor();
            }
            catch (Exception ex2)
            {
                hq.LogErr("Error replacing image on page: {0}", ex2);
            }


            // Runs after the try/catch, so it runs when the replacement failed with an exception,
            // but not after the early returns above.
            UpdateCrashRecoveryData();

            WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() =>
            {
                EditButtonPressed = false;
                HideProgress();
            }));
        }

        /// <summary>
        /// Scans every calendar product item in order and returns the first one whose ProductEdits
        /// UniqueID equals uniqueID. It returns null when there are no items, when nothing matches,
        /// or when an exception is logged.
        /// </summary>
        public IProductItem FindItemWithProductEditsIDInCalendar(string uniqueID)
        {
            IProductItem prodItem = null;

            try
            {
                var items = _calendarProductInstance.GetProductItems();
                if (items != null && items.Length > 0)
                {

                    foreach (var pi in items)
                    {
                        var pe = pi.ItemDataSupplier as ProductEdits;
                        if (pe != null)
                        {
                            if (pe.UniqueID == uniqueID)
                            {
                                prodItem = pi;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                hq.LogErr("Error FindItemWithProductEditsIDInCalendar: {0}", ex);
            }

            return prodItem;
        }

        /// <summary>
        /// Returns the first selected-set image whose input source has a product item with an
        /// IProductInputImage UniqueID equal to uniqueID, or null. string.Equals here is ordinal
        /// and case-sensitive. The inner break exits only the item loop; the check at the end of
        /// each image stops the outer loop.
        /// </summary>
        private SelectionImageViewModel FindSelectionImageWithInputSourceID(string uniqueID)
        {
            SelectionImageViewModel selImage = null;

            foreach (var img in _selectedSetList)
            {
                var items = img.InputSource.GetProductItems();
                if (items != null && items.Length > 0)
                {
                    foreach (var pi in items)
                    {
                        var pii = pi.ItemDataSupplier as IProductInputImage;
                        if (pii != null)
                        {
                            if (string.Equals(pii.UniqueID, uniqueID))
                            {
                                selImage = img;
                                break;
                            }
                        }
                    }
                }
                if (selImage != null)
                {
                    break;
                }
            }

            return selImage;
        }

        /// <summary>
        /// Removes a layout element's item from the current page. It does nothing when the element
        /// is null, when the item is not on the current page, or when no selection image owns the
        /// picture.
        /// </summary>
        public void RemoveImageFromPage(VisualLayoutElement elementToRemove)
        {
            if (elementToRemove != null)
            {
                var theItem = FindItemWithProductEditsID(CurrentPageIndex, elementToRemove.ProductInputImage.UniqueID);
                if (theItem == null)
                    return;

                var image = FindSelectionImageWithInputSourceID(elementToRemove.ProductInputImage.UniqueID);
                if (image == null)
                {
                    return;
                }

                RemoveItemFromPage(image, theItem);
            }
        }

        /// <summary>
        /// Removes the item from the current page only, then updates layouts and the GUI for that
        /// page and image. Progress is hidden through the dispatcher even if an exception was
        /// logged.
        /// </summary>
        private void RemoveItemFromPage(SelectionImageViewModel image, IProductItem item)
        {
            ShowProgress();

            try
            {
                _calendarProductInstance.RemoveProductItemFromPage(CurrentPageIndex, item);

                //The WPFVisualLayout needs to be Reset when the wrong style is applied to some layout types
                if (SelectedStyleIdName != null)
                {
                    if (SelectedStyleIdName.Contains("Mosaic") || SelectedStyleIdName.Contains("Modern"))
                        WPFVisualLayoutEditor.Reset();
                }
                UpdateLayoutsAndGUI(CurrentPageIndex, false, image, item);


                RefreshWPFVisualLayoutEditor();
            }
            catch (Exception ex2)
            {
                hq.LogErr("Error removing image from page: {0}", ex2);
            }

            WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() =>
            {
                HideProgress();
            }));
        }

        /// <summary>
        /// Swaps two elements through the layout controller, which is set up first, and then
        /// rebuilds the current page's layout.
        /// </summary>
        public void SwapImages(VisualLayoutElement firstElement, VisualLayoutElement secondElement)
        {
            ShowProgress();
            SetupLayoutController();

            // The layout controller is given CurrentPageIndex + 1, so index 0 becomes page 1.
            MyLayoutController.CurrentPage = CurrentPageIndex + 1;
            MyLayoutController.SwapElements(firstElement, secondElement);


            ResetLayoutOnSwap();


            // The second element is selected after the swap.
            WPFVisualLayoutEditor.SetSelectedElement(secondElement.ProductInputImage.UniqueID);

            WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() =>
            {
                HideProgress();
            }));
        }
        /// <summary>
        /// Reads the selected layout title before resetting the editor, because UseLayout applies
        /// SelectedLayoutTitle to the current page. The editor and the page thumbnail are refreshed
        /// only after the layout is reapplied.
        /// </summary>
        public void ResetLayoutOnSwap()
        {
            GetSelectedLayoutTitle();
            WPFVisualLayoutEditor.Reset();


            ((ISpecialtyPage)CurrentCalendarPage).UseLayout(SelectedLayoutTitle);
            RefreshWPFVisualLayoutEditor();
            RefreshPageThumbnail(CurrentPrintModel, false);
        }
    }
}
