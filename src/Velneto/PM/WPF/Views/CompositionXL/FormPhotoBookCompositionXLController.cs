/*
 * Keeps the photo book's per-page background and layout choices in step between the product model
 * and the WPF page editors. Each page's chosen background, tint, effect and style live in
 * _pageCompositionInfoList. UpdatePhotoBookPageBackground copies them onto the IPhotoBookPage in
 * _pbProdInstance and then recalculates its layout. ResetWPFVisualLayoutEditor rebuilds an editor
 * from that page: UpdateWPFVisualLayoutEditorBackground picks a texture, design, picture or empty
 * background, then the layout is loaded and refreshed. UpdateLayoutsAndGUI runs after an image or
 * background change to refresh thumbnail use counts, reload the matching layout and save crash
 * recovery data. The _startingOver flag stops the editor setup and rendering methods early.
 */
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.Views;
using Velneto.PM.WPF.Views.CompositionXL.Common;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.MultiPanel;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.Styles;
using Velneto.RetailPlatform.Config;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.GUIComponentsXL;
using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Analytics;
using System;
using System.Collections.Generic;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Linq;
using Velneto.MITETEC.Helpers;
using System.Drawing;
using System.Windows;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Media.Imaging;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    public partial class FormPhotoBookCompositionXLController : PhotoBookControllerBase, IThumbnailCacheSupport, FormPhotoBookCompositionXL.IController, IBackgroundSelection, ILayoutStyleSelection, IBottomTrayWithModesContent, IBottomTrayContent
    {
        /// <summary>
        /// Runs after a page's image or background changes. It recomputes the thumbnail's use
        /// count, finds the layout whose style matches the page's selected style, reloads it into
        /// the editor that shows that page, and saves recovery data. When imageAdded is true the
        /// added element is selected, when false an image on the page is reselected, and when null
        /// the selection is left alone.
        /// </summary>
        private void UpdateLayoutsAndGUI(int pageIndex, bool? imageAdded, object image, IProductItem item)
        {
            // useCount stays 0 when the image is neither type or no thumbnail is found, so the
            // cache refresh near the end is skipped in that case.
            int useCount = 0;
            SelectionImageViewModel selectionImage = null;
            if (image is SelectionImageViewModel)
            {
                selectionImage = image as SelectionImageViewModel;
            }
            else if (image is VisualLayoutElement)
            {
                var approvedImage = image as VisualLayoutElement;
                // An element placed on the page is traced back to its thumbnail through the unique
                // ID of its input image.
                selectionImage = FindSelectionImageWithInputSourceID(approvedImage.ProductInputImage.UniqueID);
            }

            if (selectionImage != null)
            {
                // ImageUsedInProduct returns both whether the source is placed and how many times.
                // The badge shows only from two uses up: a count of 2 shows it, a count of 1 does
                // not.
                selectionImage.IsUsedInProduct = ImageUsedInProduct(selectionImage.InputSource, out useCount);
                selectionImage.UseCount = useCount;
                selectionImage.ShowUseCount = (useCount > 1);
            }

            // The layout count is read once and used by whichever branch runs below.
            int numLayouts = MyLayoutController.NGLULayoutSelector.GetNumberOfNGLUPageLayouts(pageIndex);
            // The current page keeps its selection in the controller's SelectedStyleID and
            // SelectedLayoutTitle, mirrored into CurrentStyleInfo. Other pages keep theirs only in
            // their own PageStyleInfo entry.
            if (pageIndex == CurrentPageIndex)
            {
                // Current page is changing background or image. First, find the layout since the style doesn't change.
                for (int i = 0; i < numLayouts; i++)
                {
                    // The first layout whose style ID equals the selected style wins. If none
                    // matches, SelectedLayoutTitle keeps its previous value.
                    INGLUPageLayout thisLayout = MyLayoutController.NGLULayoutSelector.GetPageLayout(pageIndex, i);
                    if (thisLayout != null &&
                        thisLayout.LayoutStyle != null &&
                        String.Equals(thisLayout.LayoutStyle.StyleId, SelectedStyleID))
                    {
                        SelectedLayoutTitle = thisLayout.Title;
                        CurrentStyleInfo.SelectedLayoutTitle = SelectedLayoutTitle;
                        break;
                    }
                }
                // The layout is loaded into MyLayoutController first and the selector's index is
                // read afterwards. That index is then copied into CurrentStyleInfo so both records
                // agree.
                MyLayoutController.GetPageSpecificLayout(pageIndex, SelectedLayoutTitle, SelectedStyleID);
                SelectedLayoutIndex = MyLayoutController.NGLULayoutSelector.GetPageLayoutIndex(pageIndex);
                CurrentStyleInfo.SelectedLayoutIndex = SelectedLayoutIndex;

                // Refresh the template and image selection
                RefreshWPFVisualLayoutEditor(WPFVisualLayoutEditor, MyLayoutController, CurrentPageModel);
                // imageAdded is nullable. Testing for true and for false separately leaves null as
                // the no-change case.
                if (imageAdded != null && imageAdded == true)
                {
                    if (item != null)
                    {
                        // Only an item whose data supplier is ProductEdits can be selected by
                        // unique ID; any other supplier leaves the selection as it was.
                        ProductEdits pEdits = item.ItemDataSupplier as ProductEdits;
                        if (pEdits != null)
                        {
                            WPFVisualLayoutEditor.SetSelectedElement(pEdits.UniqueID);
                        }
                    }
                }
                else if (imageAdded != null && imageAdded == false)
                {
                    SelectImageOnPage(WPFVisualLayoutEditor, pageIndex);
                }
            }
            else
            {
                // Not current page but possibly both sides of the spread. Will only need to update one page.
                PageStyleInfo pageStyleInfo = _pageCompositionInfoList[pageIndex].StyleInfo;

                // Find the current layout since the style doesn't change.
                for (int i = 0; i < numLayouts; i++)
                {
                    INGLUPageLayout thisLayout = MyLayoutController.NGLULayoutSelector.GetPageLayout(pageIndex, i);
                    if (thisLayout != null &&
                        thisLayout.LayoutStyle != null &&
                        String.Equals(thisLayout.LayoutStyle.StyleId, pageStyleInfo.SelectedStyleID))
                    {
                        pageStyleInfo.SelectedLayoutTitle = thisLayout.Title;
                        break;
                    }
                }
                pageStyleInfo.SelectedLayoutIndex = MyLayoutController.NGLULayoutSelector.GetPageLayoutIndex(pageIndex);

                // Only a duplex view shows a second page. When the changed page is the visible
                // left or right page and is a standard page, that side's controller and editor are
                // refreshed; otherwise no editor is touched here.
                if (_isDuplex)
                {
                    if (pageIndex == _currentLeftPageIndex && CurrentPageSet.LeftPage != null && CurrentPageSet.LeftPage.IsStandardPage)
                    {
                        LeftLayoutController.GetPageSpecificLayout(pageIndex, pageStyleInfo.SelectedLayoutTitle, pageStyleInfo.SelectedStyleID);
                        RefreshWPFVisualLayoutEditor(WPFVisualLayoutEditorLeftPage, LeftLayoutController, CurrentPageSet.LeftPage as PhotoBookPageViewModel);
                    }
                    else if (pageIndex == _currentRightPageIndex && CurrentPageSet.RightPage != null && CurrentPageSet.RightPage.IsStandardPage)
                    {
                        RightLayoutController.GetPageSpecificLayout(pageIndex, pageStyleInfo.SelectedLayoutTitle, pageStyleInfo.SelectedStyleID);
                        RefreshWPFVisualLayoutEditor(WPFVisualLayoutEditorRightPage, RightLayoutController, CurrentPageSet.RightPage as PhotoBookPageViewModel);
                    }
                }
            }

            // Refresh the cache if we are hiding pictures in the product and this image use count is 1
            if (HideUsedPictures && useCount == 1)
            {
                RefreshSelectedSetCache();
            }

            // Runs on every path, even when no editor was refreshed, so recovery data reflects the
            // new use counts and style info.
            UpdateCrashRecoveryData();
        }

        /// <summary>
        /// True only when the page has a background and that background returns a layout region.
        /// The x and y outputs are not used.
        /// </summary>
        private bool BackgroundHasLayoutRegion(int pageIndex)
        {
            var backgroundInfo = _pageCompositionInfoList[pageIndex].BackgroundInfo;
            double x, y;
            return backgroundInfo.Background != null &&
                   backgroundInfo.Background.GetLayoutRegion(out x, out y) != null;
        }

        /// <summary>
        /// Clears the page's layout region unless the background supplies one or the page's layout
        /// style ID contains "Modern". A null or empty style ID also leads to clearing.
        /// </summary>
        private void SetLayoutRegionIfNeeded(int pageIndex)
        {
            if (BackgroundHasLayoutRegion(pageIndex))
                return;

            var photoBookPage = _pbProdInstance.GetPhotoBookPage(pageIndex);
            if (String.IsNullOrEmpty(photoBookPage.LayoutStyleID) ||
                (!String.IsNullOrEmpty(photoBookPage.LayoutStyleID) &&
                 !photoBookPage.LayoutStyleID.Contains("Modern")))
            {
                photoBookPage.SetLayoutRegion(null);
            }
        }

        /// <summary>
        /// Pushes the background held in the page's PageCompositionInfo onto the product page. A
        /// picture background becomes a new product item set as BackgroundUserImage, a theme sets
        /// Background plus any texture tint, and with no theme the background and layout region are
        /// cleared. The method ends with RecalculateLayout, passing stickToCurrentLayout through.
        /// </summary>
        private void UpdatePhotoBookPageBackground(int pageIndex, bool stickToCurrentLayout = false)
        {
            IPhotoBookPage photoBookPage = _pbProdInstance.GetPhotoBookPage(pageIndex);
            if (photoBookPage == null)
                return;

            // Clear out any theme background at this point... we want to determine
            // what if any theme background is in effect as we process each required
            // image, so reset back to nothing
            photoBookPage.AutoSelectBackgroundUserImage = false;
            // The old image is kept so it can be removed from the product below if no picture
            // background replaces it.
            var previousBackgroundUserImage = photoBookPage.BackgroundUserImage;
            photoBookPage.BackgroundUserImage = null;

            // Clear out any existing tint values since we're going to reset them
            // using the default edits if this is a theme-based background
            ClearPageBackgroundColorSettings(photoBookPage);

            // At most one of these two is set. A Picture style takes priority over any theme
            // stored in the same info.
            InputSourceIdentifier pictureBackgroundID = null;
            ITheme theme = null;
            PageCompositionInfo pageCompositionInfo = _pageCompositionInfoList[pageIndex];
            // Color.Transparent marks "no tint" for both picture and texture tints in this class.
            if (pageCompositionInfo.BackgroundInfo.BackgroundStyle == BackgroundStyle.Picture)
            {
                pictureBackgroundID = pageCompositionInfo.BackgroundInfo.PictureBackgroundID;
            }
            else if (pageCompositionInfo.BackgroundInfo.Theme != null)
            {
                theme = pageCompositionInfo.BackgroundInfo.Theme;
                var background = pageCompositionInfo.BackgroundInfo.BackgroundIndex;
            }

            if (pictureBackgroundID != null)
            {
                // The new item is built from the picture's input source. The page's stored crop
                // (PictureRoi) is applied before the item is attached to the page and added to the
                // product.
                IInputSource inputSource = _mike.ConvertInputSourceID(pictureBackgroundID);

                // Create a new product item and set it to the page
                IProductItem backgroundProductItem = _mike.CreateItem(null, inputSource, _defaultProductID, _productDestination, _applicationName);

                backgroundProductItem.ItemDataSupplier.RegionOfInterest = pageCompositionInfo.BackgroundInfo.PictureRoi;
                photoBookPage.BackgroundUserImage = backgroundProductItem.ItemDataSupplier as IProductInputImage;

                // Set the product instance to reference the new picture background image
                _pbProdInstance.AddProductItem(backgroundProductItem);

                // Set the appropriate background color tint to the image if one was specified
                UpdatePictureBackgroundColorChoice(pageIndex);
            }
            else
            {
                // Clearing this picture background out, cleanup product if this is the only reference to the product item
                if (previousBackgroundUserImage != null)
                {
                    // The old image is put back on the page for a moment so its unique ID can
                    // drive the item lookup and the use count.
                    photoBookPage.BackgroundUserImage = previousBackgroundUserImage;
                    IProductItem itemToDelete = FindItemWithProductEditsIDInBook(photoBookPage.BackgroundUserImage.UniqueID);
                    if (itemToDelete != null)
                    {
                        int imageUseCount = GetBackgroundUserImageUseCount(photoBookPage.BackgroundUserImage.UniqueID);
                        // The item is removed only when this is its sole background use. For
                        // example, a count of 2 keeps the item in the product.
                        if (imageUseCount == 1)
                        {
                            _pbProdInstance.RemoveProductItem(itemToDelete);
                        }
                    }
                }
                // Reached whether or not the item was removed, so the page ends with no user image
                // when no picture background was chosen.
                photoBookPage.BackgroundUserImage = null;
            }

            // A picture background and a theme are exclusive here. With a picture background,
            // theme stays null and the else branch also clears Background and the layout region.
            if (theme != null)
            {
                photoBookPage.Background = pageCompositionInfo.BackgroundInfo.Background;
                // When layout regions are not allowed, a Design background's region is cleared
                // right after the background is assigned.
                if (!_allowBackgroundLayoutRegions && pageCompositionInfo.BackgroundInfo.BackgroundStyle == BackgroundStyle.Design)
                {
                    photoBookPage.SetLayoutRegion(null);
                }

                // Any tint other than Transparent is applied through
                // UpdatePageTextureBackgroundTint, which also sets opacity to 1.
                if (pageCompositionInfo.BackgroundInfo.TextureTint != Color.Transparent)
                {
                    UpdatePageTextureBackgroundTint(pageIndex);
                }
            }
            else
            {
                photoBookPage.Background = null;
                photoBookPage.SetLayoutRegion(null);
            }

            photoBookPage.RecalculateLayout(stickToCurrentLayout);
        }

        /// <summary>
        /// Maps the stored picture tint and effect onto the page. A tint wins and renders at full
        /// opacity. A Color effect resets to StrobeColor at full opacity. Any other effect, such as
        /// black and white, is applied at 0.5 opacity.
        /// </summary>
        private void UpdatePictureBackgroundColorChoice(int pageIndex)
        {
            IPhotoBookPage photoBookPage = _pbProdInstance.GetPhotoBookPage(pageIndex);
            if (photoBookPage == null)
                return;

            PageCompositionInfo pageCompositionInfo = _pageCompositionInfoList[pageIndex];
            Color pictureTint = pageCompositionInfo.BackgroundInfo.PictureTint;
            ColorEffectType pictureEffect = pageCompositionInfo.BackgroundInfo.PictureEffect;
            if (pictureTint != Color.Transparent)
            {
                // Apply tint picked out by user, no filter effects desired
                photoBookPage.BackgroundUserTint = pictureTint;
                photoBookPage.BackgroundOpacity = 1;
            }
            else if (pictureEffect == ColorEffectType.Color)
            {
                // Reset the kiosk to its default state
                // Calling set to default causes this to be set to 0 (ColorEffectType.Color) which is not desired as the default state
                ((ISpecialtyProductPartInternal)photoBookPage).BackgroundUserImageColorEffect = ColorEffectType.StrobeColor;
                photoBookPage.BackgroundOpacity = 1;
            }
            else
            {
                // Apply filter like bw desired with no additional tint
                ((ISpecialtyProductPartInternal)photoBookPage).BackgroundUserImageColorEffect = pageCompositionInfo.BackgroundInfo.PictureEffect;

                // Do not set opacity back to 1 here since the tint/texture has to be rendered in a way to do this
                photoBookPage.BackgroundOpacity = 0.5;
            }
        }

        /// <summary>
        /// Sets the tint for a texture background so that only one tint is set. If the layout style
        /// can show its own background colour, that colour becomes the system tint and the user
        /// tint is cleared. Otherwise the stored texture tint becomes the user tint and the system
        /// tint is cleared.
        /// </summary>
        private void UpdatePageTextureBackgroundTint(int pageIndex)
        {
            IPhotoBookPage photoBookPage = _pbProdInstance.GetPhotoBookPage(pageIndex);
            if (photoBookPage == null)
                return;
            PageCompositionInfo pageCompositionInfo = _pageCompositionInfoList[pageIndex];

            //Since texture is rendered on the fly to handle the transparency effect need to make sure the opacity is set
            //to 1 so the texture image without opacity is used in the rendering done in BackgroundManager::RenderDesignBackground
            photoBookPage.BackgroundOpacity = 1;

            //If need to show a solid color show that instead of a texture
            ILayoutStyle layoutStyle = GetLayoutStyle(SelectedStyleID);
            // The style looked up is SelectedStyleID, the controller-level selection, whatever
            // pageIndex is passed in.
            Color layoutBackgroundColor;
            if (CanShowLayoutBackgroundColor(layoutStyle))
            {
                layoutBackgroundColor = GetBackgroundColor(layoutStyle.BackgroundColor);

                // Set the System Tint so the SaturatedColor filter will be applied
                photoBookPage.BackgroundSystemTint = layoutBackgroundColor;
                photoBookPage.BackgroundUserTint = null;
            }
            else
            {
                //Set the user tint so the TintEffect will be applied
                Color tint = pageCompositionInfo.BackgroundInfo.TextureTint;
                photoBookPage.BackgroundUserTint = tint;
                photoBookPage.BackgroundSystemTint = null;
            }
        }

        /// <summary>
        /// Returns a page to the neutral colour state used before a background is reapplied: no
        /// user or system tint, opacity 1 and the StrobeColor effect. A null page is ignored.
        /// </summary>
        private void ClearPageBackgroundColorSettings(IPhotoBookPage page)
        {
            if (page != null)
            {
                page.BackgroundUserTint = null;
                page.BackgroundOpacity = 1;
                ((ISpecialtyProductPartInternal)page).BackgroundUserImageColorEffect = ColorEffectType.StrobeColor;
                page.BackgroundSystemTint = null;
            }
        }

        /// <summary>
        /// Sets up an editor for preview display at the photo book's page size. It does nothing
        /// while _startingOver is set.
        /// </summary>
        private void SetupWPFVisualLayoutEditor(WPFVisualLayout wpfVisualLayoutEditor)
        {
            if (_startingOver)
                return;

            if (wpfVisualLayoutEditor != null)
            {
                // Element swapping is turned off for these editors.
                wpfVisualLayoutEditor.AllowSwappingElements = false;

                // Disable interaction with the image elements to improve performance
                wpfVisualLayoutEditor.PreviewMode = true;

                //Set the canvas size
                wpfVisualLayoutEditor.CanvasHeight = _pbProdInstance.PhotoBook.PageHeight;
                wpfVisualLayoutEditor.CanvasWidth = _pbProdInstance.PhotoBook.PageWidth;
                // The canvas size is set before UpdateScale and the "Fill" scale, so both work
                // from the page dimensions.
                wpfVisualLayoutEditor.UpdateScale();
                wpfVisualLayoutEditor.SetEditorScale("Fill");
            }
        }

        /// <summary>
        /// Rebuilds one editor for one page: reset, draw the background, hook layout events,
        /// reanalyse inputs, load the page's layout, size images, refresh, and on first entry
        /// select an image. Exceptions are logged rather than rethrown, so a failure leaves the
        /// editor as far as it got.
        /// </summary>
        private void ResetWPFVisualLayoutEditor(WPFVisualLayout wpfVisualLayoutEditor, LayoutController layoutController, PhotoBookPageViewModel pageModel)
        {
            if (_startingOver)
                return;

            try
            {
                if (wpfVisualLayoutEditor != null)
                {
                    wpfVisualLayoutEditor.Reset();
                    int pageIndex = pageModel.Page.PageIndex;
                    // An index outside 0 to NumberofPagesInProduct - 1 leaves the editor reset but
                    // empty. For example, with 20 pages, index 20 is skipped.
                    if (pageIndex >= 0 && pageIndex < ((IMultiPageProductInstance)_pbProdInstance).NumberofPagesInProduct)
                    {
                        // Set up background
                        UpdateWPFVisualLayoutEditorBackground(wpfVisualLayoutEditor, pageIndex);

                        // Make sure that PropertyChanged events are connected
                        layoutController.UpdateUIEvent -= new UpdateUI(LayoutController_UpdateUIEvent);
                        // The handler is removed before it is added, so repeated resets keep
                        // exactly one subscription.
                        layoutController.UpdateUIEvent += new UpdateUI(LayoutController_UpdateUIEvent);

                        // update this layoutcontroller to be in sync with input sources of this product
                        // this needs to look at all inputsources of the page not just images.
                        layoutController.ReAnalyzeInputs(pageIndex);

                        // Now pull the page's layout
                        if (pageIndex == CurrentPageIndex)
                        {
                            // The current page uses the controller-level selection; any other page
                            // reads its own from PageCompositionInfo.
                            layoutController.GetPageSpecificLayout(pageIndex, SelectedLayoutTitle, SelectedStyleID);
                        }
                        else
                        {
                            PageCompositionInfo pageCompositionInfo = _pageCompositionInfoList[pageIndex];
                            layoutController.GetPageSpecificLayout(pageIndex, pageCompositionInfo.StyleInfo.SelectedLayoutTitle, pageCompositionInfo.StyleInfo.SelectedStyleID);
                        }

                        // Any page model that is not a left page is treated as right-facing when
                        // image sizes are calculated.
                        bool rightFacingPage = !pageModel.IsLeftPage;
                        if (layoutController.Currentlayout != null)
                        {
                            layoutController.Currentlayout.CalculateImageSize(rightFacingPage, true);
                        }

                        // Refresh the template and image selection
                        RefreshWPFVisualLayoutEditor(wpfVisualLayoutEditor, layoutController, pageModel);

                        // An image is selected on first entry or when _updateImageSelection is
                        // set, but only for the current page. Clearing _isFirstEntry makes later
                        // resets skip this unless _updateImageSelection is set.
                        if (_isFirstEntry || _updateImageSelection)
                        {
                            if (pageIndex == CurrentPageIndex)
                            {
                                _isFirstEntry = false;
                                SelectImageOnPage(wpfVisualLayoutEditor, pageIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception is logged; the editor is left as far as it got.
                _logger.LogErr("Error resetting WPFVisualLayout editor {0}", ex);
            }
        }

        /// <summary>
        /// Chooses how the editor background is drawn. A Texture style with a user or system tint
        /// goes through the texture renderer. Otherwise a design image file is used, then a picture
        /// background, and failing both the background is cleared. The tint colour is then passed
        /// to the editor whenever background info exists.
        /// </summary>
        private void UpdateWPFVisualLayoutEditorBackground(WPFVisualLayout wpfVisualLayoutEditor, int pageIndex)
        {
            // Set up background
            IPhotoBookPage photoBookPage = _pbProdInstance.GetPhotoBookPage(pageIndex);
            PageBackgroundInfo pageBackgroundInfo = _pageCompositionInfoList[pageIndex].BackgroundInfo;
            if (pageBackgroundInfo != null)
            {
                // An untinted Texture style falls through to the design-file path.
                if ((photoBookPage.BackgroundUserTint != null || photoBookPage.BackgroundSystemTint != null) &&
                    pageBackgroundInfo.BackgroundStyle == BackgroundStyle.Texture)
                {
                    RenderWPFVisualLayoutEditorTextureBackground(wpfVisualLayoutEditor, pageIndex);
                }
                else
                {
                    if (photoBookPage.Background != null && photoBookPage.Background.BackgroundImagePath != null)
                    {
                        RenderWPFVisualLayoutEditorDesignBackground(wpfVisualLayoutEditor, photoBookPage.Background.BackgroundImagePath);
                    }
                    else if (photoBookPage.BackgroundUserImage != null)
                    {
                        RenderWPFVisualLayoutEditorPictureBackgroundColorChoice(wpfVisualLayoutEditor, pageIndex);
                    }
                    else
                    {
                        // With no design file and no user image, the editor background is set to
                        // null at full opacity.
                        wpfVisualLayoutEditor.BackgroundImageSource(null, 1.0);
                    }
                }

                SetWPFVisualLayoutEditorBackgroundTint(wpfVisualLayoutEditor, pageIndex);
            }
        }

        /// <summary>
        /// Renders the page's picture background for the editor. When recovered crash data belongs
        /// to the active task, it first reloads the composition list from UIP state and rebuilds
        /// _productDestination if none is set. It then builds a separate item from the book's item,
        /// applies a tint or black and white or sepia edits, renders a preview bitmap and deletes
        /// that item.
        /// </summary>
        private void RenderWPFVisualLayoutEditorPictureBackgroundColorChoice(WPFVisualLayout wpfVisualLayoutEditor, int pageIndex)
        {
            if (_startingOver)
                return;

            if (CrashCheckpointSupport.Instance.UsingRecoveredDataInSession)
            {
                string crashAppName = CrashCheckpointSupport.Instance.ComputeProductEditTask();
                string appName = Microsoft.ApplicationBlocks.UIProcess.KioskFormViewManager.FrontmostContainer.GetActiveView().Navigator.Name;
                _logger.LogInfo("RenderWPFVisualLayoutEditorPictureBackgroundColorChoice - running with recovered data, recovery app name = {0}, current nav graph name = {1}", crashAppName, appName);

                // Recovered state is used only when the recovered task name equals the active
                // navigator's name.
                if (crashAppName.Equals(appName))
                {
                    _logger.LogInfo("RenderWPFVisualLayoutEditorPictureBackgroundColorChoice - running with recovered data, setting up background image data");
                    // The in-memory composition list is replaced by the recovered one, so the
                    // background info read below comes from the recovered session.
                    if (base.State.Contains("photobook-page-composition-info"))
                    {
                        _pageCompositionInfoList = (List<PageCompositionInfo>)base.State["photobook-page-composition-info"];
                    }

                    if (_productDestination == null)
                    {
                        _logger.LogInfo("RenderWPFVisualLayoutEditorPictureBackgroundColorChoice - no product destination exists, create from UIP State data");
                        String mediaType = base.State["media-type"].ToString();
                        String destination = (String)base.State["Destination"];
                        // A missing Destination is treated as empty, so the Equals call below has
                        // a string to work on.
                        if (destination == null)
                        {
                            destination = "";
                        }
                        bool isConsumer = false;
                        // isConsumer is true only for the destination "BehindTheCounterThermal",
                        // and it is passed to the destination query.
                        if (destination.Equals("BehindTheCounterThermal"))
                        {
                            isConsumer = true;
                        }

                        String[] outDestinations;
                        ProductSupportMgr.Mgr.GetProductDestinationsAvailable(_defaultProductID, mediaType, isConsumer, out outDestinations);
                        // With several destinations the list is filtered first and the first entry
                        // is taken. A null or empty result leaves _productDestination unset.
                        if (outDestinations != null && outDestinations.Length > 0)
                        {
                            // Filter the list of product destinations available down if multiple destinations are available
                            if (outDestinations.Length > 1)
                            {
                                ProductSupportMgr.Mgr.FilterProductDestinations(_defaultProductID, ref outDestinations);
                            }

                            _productDestination = outDestinations[0];
                        }
                    }
                }
                else
                {
                    _logger.LogInfo("RenderWPFVisualLayoutEditorPictureBackgroundColorChoice - not setting up background image data since not running in the product edit task");
                }
            }

            // These defaults hold when no book item matches the page's image: opacity 1, no
            // transform and no item to delete.
            double opacity = 1;
            Velneto.RetailPlatform.Imaging.Transforms.ITransform transform = null;
            IProductItem backgroundProductItem = null;
            IRenderable backgroundRenderable = null;
            IInputSource backgroundInputSource = null;
            IProductItem imageProductItem = null;
            PageBackgroundInfo pageBackgroundInfo = _pageCompositionInfoList[pageIndex].BackgroundInfo;

            IPhotoBookPage photoBookPage = _pbProdInstance.GetPhotoBookPage(pageIndex);
            if (photoBookPage != null && photoBookPage.BackgroundUserImage != null)
            {
                imageProductItem = FindItemWithProductEditsIDInBook(photoBookPage.BackgroundUserImage.UniqueID);
            }

            // When the page's image maps to an item in the book, a separate item is created from
            // it to carry the preview edits, and it is deleted at the end. Otherwise the page's
            // user image is rendered directly.
            if (imageProductItem != null)
            {
                // Apply picture edits to the picture background when shown outside of an approved output window
                InputSourceIdentifier inputSourceIdentifier = null;
                if (pageBackgroundInfo.PictureBackgroundID != null)
                {
                    inputSourceIdentifier = pageBackgroundInfo.PictureBackgroundID;
                }

                backgroundInputSource = _mike.ConvertInputSourceID(inputSourceIdentifier);
                backgroundProductItem = _mike.CreateItem(imageProductItem, backgroundInputSource, _defaultProductID, _productDestination, _applicationName);
                backgroundProductItem.ItemDataSupplier.RegionOfInterest = pageBackgroundInfo.PictureRoi;

                if (pageBackgroundInfo.PictureTint != Color.Transparent)
                {
                    // Apply tint choice to background image at preview time too if one was selected by the user
                    var tintSupplier = new TintSupplier(pageBackgroundInfo.PictureTint.R, pageBackgroundInfo.PictureTint.G, pageBackgroundInfo.PictureTint.B, "TintSettingsPrivate\\PictureTintSettings");
                   
                    // The tint path renders from the item's preview sRGB transform chain wrapped
                    // in a TintRenderable. The chain is released after the bitmap is made.
                    transform = (backgroundProductItem.ItemDataSupplier as ProductEdits).GetChain(ColorSpaceNames.Srgb8, Velneto.RetailPlatform.Imaging.Common.ImageSize.Preview, null);
                    backgroundRenderable = new TintRenderable(transform, tintSupplier);
                }
                else if (pageBackgroundInfo.PictureEffect == ColorEffectType.BlackAndWhite || pageBackgroundInfo.PictureEffect == ColorEffectType.Sepia)
                {
                    // Apply black and white or sepia to background image
                    ImageProcessingHelper.ApplyBWSepiaEdit(backgroundProductItem.ItemDataSupplier as ProductEdits, pageBackgroundInfo.PictureEffect == ColorEffectType.Sepia);
                }

                // Any effect other than Color halves the opacity, whether or not a tint is set.
                // For example, Sepia renders at 0.5 and Color at 1.
                if (pageBackgroundInfo.PictureEffect != ColorEffectType.Color)
                {
                    opacity = 0.5;
                }

                // Without a tint renderable, the edited item renders itself.
                if (backgroundRenderable == null)
                    backgroundRenderable = backgroundProductItem.RenderProductItem();
            }
            else
            {
                // Background image used inside the design comp time
                backgroundRenderable = _pbProdInstance.GetPhotoBookPage(pageIndex).BackgroundUserImage as IRenderable;
            }

            // The bitmap is rendered at preview size, bounded by MAX_BACKGROUND_DIMENSION.
            var backgroundBitmap = ImageProcessingHelper.RenderImage(
                    "photoBookBackground",
                    backgroundRenderable,
                    MAX_BACKGROUND_DIMENSION,
                    ImageSize.Preview,
                    0,
                     null);

            wpfVisualLayoutEditor.BackgroundImageSource(backgroundBitmap, opacity);

            // Cleanup runs only after the bitmap is rendered and handed to the editor, so the
            // transform and the separate item live no longer than this call.
            if(transform!=null)
                transform.Release();

            if (backgroundProductItem != null)
            {
                _mike.DeleteItem(backgroundProductItem);
            }
        }

        /// <summary>
        /// Draws a tinted texture for the editor. Without a design image file, the stored texture
        /// file is tinted with the solid colour settings; with one, the design image is tinted with
        /// the texture settings. A transparent texture tint leaves the renderable null, and that
        /// null is what is passed to RenderImage.
        /// </summary>
        private void RenderWPFVisualLayoutEditorTextureBackground(WPFVisualLayout wpfVisualLayoutEditor, int pageIndex)
        {
            if (_startingOver)
                return;

            PageBackgroundInfo pageBackgroundInfo = _pageCompositionInfoList[pageIndex].BackgroundInfo;

            // Apply any page texture background tint
            IRenderable textureRenderable = null;
            if (pageBackgroundInfo.TextureTint != Color.Transparent)
            {
                string tintSettingsType = null;
                string fileName = null;
                IPhotoBookPage photoBookPage = _pbProdInstance.GetPhotoBookPage(pageIndex);

                if (photoBookPage.Background == null || photoBookPage.Background.BackgroundImagePath == null)
                {
                    tintSettingsType = "TintSettingsPrivate\\SolidColorTextureTintSettings";
                    fileName = pageBackgroundInfo.TextureBackgroundFilePath;
                }
                else
                {
                    tintSettingsType = "TintSettingsPrivate\\TextureTintSettings";
                    fileName = photoBookPage.Background.BackgroundImagePath;
                }

                ISupplyTint supplier = new TintSupplier(pageBackgroundInfo.TextureTint.R, pageBackgroundInfo.TextureTint.G, pageBackgroundInfo.TextureTint.B, tintSettingsType);
                textureRenderable = new TintRenderable(fileName, supplier);
            }

            var textureBitmap = ImageProcessingHelper.RenderImage(
                    "photoBookPageBackground",
                    textureRenderable,
                    MAX_BACKGROUND_DIMENSION,
                    ImageSize.Preview,
                    0,
                    null);

            // The texture is always shown at opacity 1, in line with
            // UpdatePageTextureBackgroundTint setting the page opacity to 1.
            wpfVisualLayoutEditor.BackgroundImageSource(textureBitmap, 1);
        }

        /// <summary>
        /// Loads the design image file as a frozen BitmapImage decoded 1000 pixels wide. If that
        /// fails, the error is logged and the editor background is left unchanged.
        /// </summary>
        private void RenderWPFVisualLayoutEditorDesignBackground(WPFVisualLayout wpfVisualLayoutEditor, string backgroundFileName)
        {
            if (_startingOver)
                return;

            // Render bitmap image for file
            try
            {
                // Use the decode option to decrease the memory consumption of the background.
                // Also be sure to cache only during the load of the image and to freeze the image so it is completely handled in unmanaged space
                // so it won't consume any managed space.
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.UriSource = new Uri(backgroundFileName, UriKind.RelativeOrAbsolute);
                // Only the width is set, so the decoder keeps the aspect ratio. For example, a
                // 4000x3000 file decodes to 1000x750.
                image.DecodePixelWidth = 1000;
                // OnLoad reads the whole file during EndInit, so the file is not held open
                // afterwards.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.EndInit();

                if (image.CanFreeze)
                {
                    // A frozen bitmap cannot be changed and can be used from other threads.
                    image.Freeze();
                }

                // Update the background in the Visual Composition tool
                wpfVisualLayoutEditor.BackgroundImageSource(image, 1);
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error creating bitmap from file: {0}", ex.ToString());
            }
        }
        /// <summary>
        /// Passes the page's user tint to the editor as an "R,G,B" string, for example "255,128,0".
        /// With no user tint, null is passed, and the system tint is never sent to the editor.
        /// </summary>
        private void SetWPFVisualLayoutEditorBackgroundTint(WPFVisualLayout wpfVisualLayoutEditor, int pageIndex)
        {
            if (_startingOver)
                return;
            //Get the background color string
            IPhotoBookPage photoBookPage = _pbProdInstance.GetPhotoBookPage(pageIndex);
            if (photoBookPage.BackgroundUserTint != null)
            {
                String tintString = photoBookPage.BackgroundUserTint.Value.R.ToString() + "," + photoBookPage.BackgroundUserTint.Value.G.ToString() + "," + photoBookPage.BackgroundUserTint.Value.B.ToString();
                wpfVisualLayoutEditor.SetBackgroundTintColor(tintString);
            }
            else
            {
                wpfVisualLayoutEditor.SetBackgroundTintColor(null);
            }
        }
    }
}
