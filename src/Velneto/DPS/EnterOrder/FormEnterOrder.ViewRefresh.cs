/*
 * Refreshes the order-entry screen from the controller's state. RefreshView is the main pass: it
 * sets the enabled, visible and checked states and skin keys of the product, option and
 * input-source buttons, lays out the name fields, and then rebuilds the quantity adjusters, the
 * ordered-product list and the order-settings pane. It also writes some values back into
 * MyController, such as the index print flag, cleared requests, the print finish and zeroed 4R/5R
 * quantities, so it changes order state as well as the view. RefreshDisableAllBecausePhotoID runs
 * last so its disabling wins over earlier enables. CheckInputScanners hides unavailable input
 * sources, moves the controller off a hidden source, and packs the visible source buttons into
 * fixed slots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Velneto.DPS.AppObjects;
using Velneto.DPS.CommonForms;
using Velneto.DPS.ManageOrders;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.ProductSupport;
using LAB_MANAGER_SERVICELib;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ShoppingCart;
using Microsoft.Win32;


namespace Velneto.DPS.EnterOrder
{
    public partial class FormEnterOrder : FormDPSBase, IKioskViewTransition, IKioskViewTransition2,
        IKioskLanguageChangeHandler
    {
        /// <summary>
        /// Locks the screen down while a Photo ID is in the order. On the unlocked path it
        /// re-enables only btnFilm and btnFileExport, and every other button keeps the state
        /// RefreshView gave it. That is why RefreshView calls this after all its other steps.
        /// </summary>
        private void RefreshDisableAllBecausePhotoID()
        {        
            // Photo ID path: btnFilm is used without a null check, but each optional product
            // button is checked for null first because it may not exist on this layout.
            if (MyController.PhotoIDInOrder == true)
            {
                btnFilm.Enabled = false;
                if (btnPosterPrint != null)
                {
                    btnPosterPrint.Enabled = false;                
                }
                if (btn5InchPrint != null)
                {
                    btn5InchPrint.Enabled = false;                                
                }
                if (btnSquarePrints != null)
                {
                    btnSquarePrints.Enabled = false;
                }
                if (btnEnlargement != null)
                {
                    btnEnlargement.Enabled = false;
                }
                if (btnFileExport != null)
                {
                    btnFileExport.Enabled = false;
                }
                if (btnIndexPrint != null)
                {
                    btnIndexPrint.Enabled = false;
                }
                if (btnPictureCD != null)
                {
                    btnPictureCD.Enabled = false;
                }
                if (btnCDIndexPrint != null)
                {
                    btnCDIndexPrint.Enabled = false;
                }
                if (btnDVDArchive != null)
                {
                    btnDVDArchive.Enabled = false;
                }
                // Only adjusters whose tag begins with "up:" are disabled, so quantities cannot be
                // raised. Adjusters with any other tag keep their current state.
                foreach (Control control in _productQuantityAdjusters)
                {
                    string tag = control.Tag.ToString();

                    if (tag.StartsWith("up:"))
                    {
                        control.Enabled = false;
                    }
                }
                // Every picture package button is disabled, whatever package is selected.
                for (int i = 0; i < _picturePackageButtons.Length; i++)
                {
                    ImageButton button = _picturePackageButtons[i];
                    button.Enabled = false;                
                }
            }
            else
            {
                // Only the film source and file export are switched back on here. The other
                // product buttons were already set from the Offered flags earlier in RefreshView.
                btnFilm.Enabled = true;
                if (btnFileExport != null)
                {
                    btnFileExport.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Rebuilds the ordered-product list with one row per entry of OrderedProductIDList. Each
        /// row holds a 240 px name label and a 30 px quantity label. An ID may carry a media key
        /// after a "|", and the name and media key are translated separately.
        /// </summary>
        private void RefreshOrderedProductList()
        {
            //Controls
            ArrayList productAndQuantityLabels;
            TransparentLabel labelForProduct;
            TransparentLabel labelForQuantity;

            //the product name may also include the media key.  We drop the media key off for this list.
            //first clear the list
            this.OrderedProductList_SmoothScrollBox.RemoveAllRows();
            // The list was just cleared, so row indexes start again from 0 and increase by one per
            // product.
            int rowNum = 0;

            foreach (string rawProductID in MyController.OrderedProductIDList)
            {
                string productName = rawProductID;

                // When the CD type ordered is Shoebox, CD products are listed under the "Shoebox"
                // key instead of their own ID. That name has no "|", so no media key is split off
                // for them.
                if ((ProductSetupHelper.Instance.IsCDproduct(rawProductID)) && (MyController.CDTypeOrdered == DPSCDType.Shoebox))
                {
                    productName = "Shoebox";
                }	

                string productMediaKey = "";

                // Splits at the first "|". For example, "4R|abc" gives the name key "4R" and the
                // media key "abc". An ID without "|" keeps an empty media key, so nothing is
                // appended below.
                if (productName.Contains("|"))
                {
                    productName = productName.Substring(0, productName.IndexOf("|"));
                    // Takes the media key from rawProductID, which still equals productName here
                    // because productName only contains "|" when it was not replaced by "Shoebox".
                    productMediaKey = rawProductID.Substring(rawProductID.IndexOf("|")+1, rawProductID.Length-(rawProductID.IndexOf("|")+1));
                }


                productAndQuantityLabels = new ArrayList();


                // Display the product name using key for product/Metric directive
                string productNameText = _mm.GetTextString(_mm.GetMetricOrEnglishKey(productName));

                // The translated media key text is appended after a space, so the truncation below
                // applies to the combined text.
                if (productMediaKey.Length > 0)
                {
                    productNameText +=" " + _mm.GetTextString(productMediaKey);
                }

                //if the name is longer than the max we truncate it and add the ellipses
                if (productNameText != null && productNameText.Length > PRODUCT_LIST_NAME_MAX_FOR_TRUNCACTION)
                {
                    // The kept text is PRODUCT_LIST_NAME_MAX_FOR_TRUNCACTION characters long and
                    // the suffix is added after it, so a truncated name ends up longer than the
                    // limit by the suffix length.
                    productNameText = productNameText.Substring(0, PRODUCT_LIST_NAME_MAX_FOR_TRUNCACTION) + PRODUCT_LIST_NAME_TRUNCACTION_SUFFIX;
                }

                // The quantity is looked up by the full raw ID, media key included, not by the
                // trimmed display name.
                int productQuantity = MyController.GetProductQuantity(rawProductID);

                labelForProduct = new TransparentLabel();

                labelForProduct.Size = new Size(240, 18);
                labelForProduct.FontCategory = TextCategory.Value;
                labelForProduct.TextAlign = ContentAlignment.MiddleLeft;
                labelForProduct.Text = productNameText;
                productAndQuantityLabels.Add(labelForProduct);

                labelForQuantity = new TransparentLabel();
                labelForQuantity.Size = new Size(30, 18);
                labelForQuantity.FontCategory = TextCategory.Value;
                labelForQuantity.TextAlign = ContentAlignment.MiddleLeft;
                labelForQuantity.Text = productQuantity.ToString();
                productAndQuantityLabels.Add(labelForQuantity);

                // Adds the name and quantity labels together as one row at the next index.
                OrderedProductList_SmoothScrollBox.AddControls(productAndQuantityLabels, rowNum++);
            }
        }

        /// <summary>
        /// Rebuilds the quantity adjusters before the controller works out product availability and
        /// checks the quantities.
        /// </summary>
        private void RefreshProductSelection()
        {
            Cursor.Current = Cursors.WaitCursor;
            CreateProductQuantityAdjusters();
            MyController.DetermineProductAvailability();
            MyController.CheckProductQuantities();
            Cursor.Current = Cursors.WaitCursor;
        }

        /// <summary>
        /// Passes a null filter, which RefreshQuantityAdjusters receives as its productIDFilter.
        /// </summary>
        private void RefreshView()
        {
            RefreshView(null);
        }

        /// <summary>
        /// Pushes the controller's state into every control on the screen. Any exception is logged
        /// and the remaining steps are skipped. The cursor reset at the end sits outside the try,
        /// so it still runs after a failure.
        /// </summary>
        private void RefreshView(string productIDFilter)
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // For web orders, preview is shown as checked-but-disabled and cannot be changed.
                // The index print checkbox uses the disabled-checked skin only for drop-off
                // orders.
                if (InputSource.WebOrder == MyController.InputSource)
                {
                    btnEnablePreview.DatabaseKey = "CommonForm.checkboxCheckedDisabled";
                    btnEnablePreview.Enabled = false;
                    if (OrderType.DropOffOrder == MyController.FilmDropOrderType)
                    { btnIndexPrint.DatabaseKey = "CommonForm.checkboxCheckedDisabled";
                    }
                    else
                    { btnIndexPrint.DatabaseKey = "CommonForm.checkbox";  }
                }
                else
                {
                    // FLOWS - for all other flows, Preview is enabled - user must interact to enable/disable preview, and
                    //  will unfortunately get to specify for each image or for each cd
                    btnIndexPrint.DatabaseKey = "CommonForm.checkbox";
                    btnEnablePreview.DatabaseKey = "CommonForm.checkbox";
                    btnEnablePreview.Enabled = true;
                }

                // Modify is available for every input source except Unknown.
                btnModify.Enabled = !(InputSource.Unknown == MyController.InputSource);
                btnStart.Enabled = MyController.CanStartOrder();
                btnRecall.Enabled = MyController.HasRecallInfo;


                // With promised time enabled, the order number fields are hidden. First name moves
                // to x=20 (text at 29) and last name to x=173 (text at 181), the slots that order
                // number and first name use in the normal layout.
                if (SetupPCMHelper.EnablePromisedTime)
                {
                    this.txtOrderNumber.Visible = false;
                    this.editOrderNumber.Visible = false;
                    this.lblOrderNumber.Visible = false;

                    // Max the editbox wide - and move it to the left a little
                    this.lblFirstName.Left = 20;
                    this.editFirstname.Left = 20;
                    this.txtFirstName.Left = 29;
                    
                    // Move the LastName over to the right edge
                    this.lblLastName.Left = 173;
                    this.editLastname.Left = 173;
                    this.txtLastName.Left = 181;

                }
                else
                {
                    // Show Everything, in normal locations for Modify Order Settings
                    this.txtOrderNumber.Visible = true;
                    // Normal layout has three columns: order number at 20, first name at 173 and
                    // last name at 324. Each text box sits about 7–9 px right of its label.
                    this.editOrderNumber.Visible = true;
                    this.lblOrderNumber.Visible = true;

                    // Move the LastName block back to the center on this pane
                    this.lblOrderNumber.Left = 20;
                    this.editOrderNumber.Left = 20;
                    this.txtOrderNumber.Left = 29;
                    this.lblFirstName.Left = 173;
                    this.editFirstname.Left = 173;
                    this.txtFirstName.Left = 181;
                    // Move the LastName over to the right edge
                    this.lblLastName.Left = 324;
                    this.editLastname.Left = 324;
                    this.txtLastName.Left = 331;

                    // The order number text is filled only when its field is visible.
                    this.txtOrderNumber.Text = MyController.OrderNumber;
                }

                // For web orders, IndexPrintOrdered is forced from the order type, true only for
                // drop-off orders. This must run before the index print block below, which copies
                // it into btnIndexPrint.Checked.
                if (InputSource.WebOrder == MyController.InputSource)
                {
                    if (OrderType.DropOffOrder == MyController.FilmDropOrderType )
                    {
                        MyController.IndexPrintOrdered = true;
                    }
                    else
                    {
                        MyController.IndexPrintOrdered = false;
                    }
                }

                // Copies the preview flag after the web-order block above has already disabled the
                // button for web orders.
                btnEnablePreview.Checked = MyController.Preview;
                // The products header and the list share one visibility flag.
                var productsVisible = MyController.IsOrderedProductListVisible;

                lblProducts.Visible = productsVisible;
                OrderedProductList_SmoothScrollBox.Visible = productsVisible;
                
                if (btnPosterPrint != null)
                {
                    // Each optional product button follows the same rule: it is enabled when its
                    // product is offered, and its skin key shows Active or Inactive depending on
                    // whether the product is in the order.
                    btnPosterPrint.Enabled = MyController.PosterOffered;
                    btnPosterPrint.DatabaseKey = (MyController.PosterInOrder ? "MoreProducts.DualState.Active" :
                                                "MoreProducts.DualState.Inactive");
                }

                if (btnPhotoID != null)
                {
                    btnPhotoID.Enabled = MyController.PhotoIDOffered;
                    btnPhotoID.DatabaseKey = (MyController.PhotoIDInOrder ? "MoreProducts.DualState.Active" :
                                                "MoreProducts.DualState.Inactive");
                }
                
                if (btn5InchPrint != null)
                {
                    btn5InchPrint.Enabled = MyController.FiveInchPrintOffered;
                    btn5InchPrint.DatabaseKey = (MyController.FiveInchPrintInOrder ?  "MoreProducts.DualState.Active" :
                                                "MoreProducts.DualState.Inactive");
                }               

                if (btnSquarePrints != null)
                {
                    btnSquarePrints.Enabled = MyController.SquarePrintsOffered;
                    btnSquarePrints.DatabaseKey = (MyController.SquarePrintsInOrder ? "MoreProducts.DualState.Active" :
                                                "MoreProducts.DualState.Inactive");
                }

                if (btnEnlargement != null)
                {
                    btnEnlargement.Enabled = MyController.EnlargementOffered;
                    btnEnlargement.DatabaseKey = (MyController.EnlargementInOrder ? "MoreProducts.DualState.Active" :
                                                "MoreProducts.DualState.Inactive");
                }

                // VSTS 158630 - Only keep the Checked state when the option is offered.
                if (MyController.FileExportOffered == true && btnFileExport != null)
                {
                    // Checked is copied only when export is offered and the button exists. In
                    // every other case, including offered with no button, the controller's request
                    // is cleared.
                    btnFileExport.Checked = MyController.FileExportRequested;
                }
                else
                    MyController.FileExportRequested = false;
                
                // When white borders are offered but no white-border prints are in the order, the
                // button is disabled and its checked state and WhiteBordersRequested are left
                // unchanged. Only the not-offered branch clears the request.
                if (MyController.WhiteBordersOffered)
                {
                    this.btnWhiteBorders.Visible = true;
                    this.lblWhiteBorders.Visible = true;

                    if (MyController.WhiteBorderPrintsInOrder)
                    {
                        btnWhiteBorders.Enabled = true;
                        this.btnWhiteBorders.Checked = MyController.WhiteBordersRequested;
                    }
                    else
                    {
                        // 232306 - Disable the "White Borders" button when it is no longer ordered either manually
                        // by the user or by initial order settings.
                        btnWhiteBorders.Enabled = false;
                    }
                }
                else
                {
                    this.btnWhiteBorders.Visible = false;
                    this.btnWhiteBorders.Checked = false;
                    MyController.WhiteBordersRequested = false;
                    this.lblWhiteBorders.Visible = false;
                }

                // **************************
                // Full Image Button Logic
                this.btnFullImage.Visible = MyController.FullImageVisible;
                // Visibility and availability are separate flags. When full image is unavailable
                // the box is disabled and unchecked, but FullImageRequested in the controller is
                // not cleared.
                this.lblFullImage.Visible = MyController.FullImageVisible;
                if (MyController.FullImageAvailable)
                {
                    this.btnFullImage.Enabled = true;
                    this.btnFullImage.Checked = MyController.FullImageRequested;
                }
                else
                {
                    this.btnFullImage.Enabled = false;
                    this.btnFullImage.Checked = false;
                }

                // **************************
                // Picture Package Button Logic

                RefreshPicturePackageButtons();

                // **************************
                // Print Finish Button Logic
               
                if (MyController.OfferPrintFinishOptions)
                {
                    // All four finish controls are shown together when finish options are offered.
                    this.btnGlossyFinish.Visible = true;
                    this.btnSatinFinish.Visible = true;
                    this.lblGlossyFinish.Visible = true;
                    this.lblSatinFinish.Visible = true;

                    // Web orders reuse the satin label with the matte text key.
                    if (InputSource.WebOrder == MyController.InputSource)
                        lblSatinFinish.DatabaseKey = "FormEnterOrder.lblMatteFinish";
                    else
                        lblSatinFinish.DatabaseKey = "FormEnterOrder.lblSatinFinish";

                    // When finish options are disabled, both buttons are disabled. For a web order
                    // whose processing package is anything other than Basic, glossy is re-enabled
                    // and checked. The satin button's checked state is not changed on this path.
                    if (MyController.DisablePrintFinishOptions)
                    {
                        this.btnGlossyFinish.Enabled = false;
                        this.btnSatinFinish.Enabled = false;

                        // 240144 - Allow for web orders only for Basic processing...
                        if (InputSource.WebOrder == MyController.InputSource)
                        {
                            DPSProcessingPackage PackageType = OrderSettingsHelper.GetProcessingPackage(InputSource.WebOrder);
                            if ( PackageType != DPSProcessingPackage.Basic)
                             {
                                 this.btnGlossyFinish.Enabled = true;
                                 this.btnGlossyFinish.Checked = true;   // Set to the Glossy finish...
                            }
                        }
                    }
                    else
                    {   // 240144 - Allow for web orders only for Basic processing...
                        // Both buttons are enabled and reflect PrintFinishOrdered. A finish other
                        // than Glossy or Satin leaves both unchecked.
                        this.btnGlossyFinish.Enabled = true;
                        this.btnSatinFinish.Enabled = true;

                        this.btnGlossyFinish.Checked = MyController.PrintFinishOrdered == MediaSurface.Glossy;
                        this.btnSatinFinish.Checked = MyController.PrintFinishOrdered == MediaSurface.Satin;
                    }
                }
                else
                {
                    this.btnGlossyFinish.Visible = false;
                    this.btnSatinFinish.Visible = false;
                    this.lblGlossyFinish.Visible = false;
                    this.lblSatinFinish.Visible = false;
                    // When no finish choice is offered, the controller's finish is reset to
                    // Glossy.
                    MyController.PrintFinishOrdered = MediaSurface.Glossy;
                }

                // Customer details are copied from the controller on every refresh, overwriting
                // whatever the text boxes held.
                this.txtFirstName.Text = MyController.FirstName;
                this.txtLastName.Text = MyController.LastName;
                this.txtEmail.Text = MyController.Email;
                this.txtPhone1.Text = MyController.Phone1;
                this.txtClaimCheck.Text = MyController.ClaimCheckNumber;

                if (MyController.AnyIndexPrintAvailable)
                {
                    if (btnIndexPrint != null)
                    {
                        // Web orders show the index print state but cannot change it, and that
                        // state was forced above.
                        btnIndexPrint.Enabled = (InputSource.WebOrder != MyController.InputSource);
                        btnIndexPrint.Checked = MyController.IndexPrintOrdered;
                    }
                    if (btnCDIndexPrint != null)
                    {
                        // CD index print is usable only when a CD or a DVD archive is ordered.
                        // Otherwise only the checkbox is unchecked; CDIndexPrintOrdered in the
                        // controller is left as it is.
                        if ((MyController.CDOrdered == true) || (MyController.DVDArchiveOrdered == true))
                        {
                            btnCDIndexPrint.Checked = MyController.CDIndexPrintOrdered;
                            btnCDIndexPrint.Enabled = true;
                        }
                        else
                        {
                            btnCDIndexPrint.Checked = false;
                            btnCDIndexPrint.Enabled = false;
                        }
                    }
                    if (btnDVDCover != null)
                    {
                        // DVD cover printing depends on the DVD archive alone, not on a CD order.
                        if (MyController.DVDArchiveOrdered == true)
                        {
                            btnDVDCover.Checked = MyController.DVDCoverPrintOrdered;
                            btnDVDCover.Enabled = true;
                        }
                        else
                        {
                            btnDVDCover.Checked = false;
                            btnDVDCover.Enabled = false;
                        }
                    }
                }
                else
                {
                    // With no index print available, all three index-related checkboxes are
                    // unchecked and disabled.
                    if (btnIndexPrint != null)
                    {
                        btnIndexPrint.Enabled = false;
                        btnIndexPrint.Checked = false;
                    }
                    if (btnCDIndexPrint != null)
                    {
                        btnCDIndexPrint.Checked = false;
                        btnCDIndexPrint.Enabled = false;
                    }
                    if (btnDVDCover != null)
                    {
                        btnDVDCover.Checked = false;
                        btnDVDCover.Enabled = false;
                    }
                }

                // Index print is hidden for iKiosk input whatever its availability and enabled
                // state set above.
                btnIndexPrint.Visible = !(this.MyController.InputSource == InputSource.iKiosk);
                lblIndexPrint.Visible = !(this.MyController.InputSource == InputSource.iKiosk);                

                if (btnDVDArchive != null)
                {
                    btnDVDArchive.Checked = MyController.DVDArchiveOrdered;
                }

                // Highlights the button for the current input source and resets the Picture CD
                // label key. The flatbed case may relabel it, because that label is shared with
                // Shoebox CD. Any other source, such as Unknown, clears the first five highlights.
                switch (MyController.InputSource)
                {
                    case InputSource.Film:
                        btnFilm.Hilighted = true;
                        btnDigital.Hilighted = false;
                        btnArchive.Hilighted = false;
                        btnFlatbedScan.Hilighted = false;
                        btnFilmDrop.Hilighted = false;
                        btnProject.Hilighted = false;
                        if (null != lblPictureCD)
                        {
                            lblPictureCD.TextDatabaseKey = "FormEnterOrder.lblPictureCD";
                        }
                        break;
                    case InputSource.Electronic:
                        btnFilm.Hilighted = false;
                        btnDigital.Hilighted = true;
                        btnArchive.Hilighted = false;
                        btnFlatbedScan.Hilighted = false;
                        btnFilmDrop.Hilighted = false;
                        btnProject.Hilighted = false;
                        if (null != lblPictureCD)
                        {
                            lblPictureCD.TextDatabaseKey = "FormEnterOrder.lblPictureCD";
                        }
                        break;
                    // Flatbed scanning decides whether the CD label reads Shoebox CD or Picture CD
                    // from the health of the batch scanner and the flatbed prescanner.
                    case InputSource.FlatbedScan:
                        btnFilm.Hilighted = false;
                        btnDigital.Hilighted = false;
                        btnArchive.Hilighted = false;
                        btnFlatbedScan.Hilighted = true;
                        btnFilmDrop.Hilighted = false;
                        btnProject.Hilighted = false;

                        // 139232 - Since the lblPictureCD is shared between FlatbedScan/ShoeboxCD, need to enable the text inside since this could have been changed
                        // Possible Scenarios: Flatbed Scan (Limited, Enhanced, QualityView) | Prescan (BatchScan/SmartScan)

                        bool getLabelPictureCDText = true;

                        // Get the health status of both scanners...
                        bool isBatchScannerOK = _batchscanhelper.IsScannerHealthy;
                        bool isPrescannerOK = _flatbedscanhelper.IsScannerHealthy;

                        // Both scanners healthy: Shoebox CD is used only when the print scanner
                        // type configured for flatbed scanning is Prescanner. Only the batch
                        // scanner healthy: Shoebox CD. Batch scanner not healthy: Picture CD.
                        if (isBatchScannerOK && isPrescannerOK)
                        {
                            // Get printscannertype value for flatbedscanning to determine whether to display Shoebox or not...
                            PrintScannerType value = OrderSettingsHelper.GetPrintScannerType(InputSource.FlatbedScan);
                            if (value == PrintScannerType.Prescanner)
                                getLabelPictureCDText = false;
                        }
                        else if (isBatchScannerOK) //isPrescannerOK is not
                        {
                            getLabelPictureCDText = false;
                        }

                        // For example, with the batch scanner healthy and the prescanner not,
                        // getLabelPictureCDText is false and the label key becomes
                        // FormEnterOrder.lblShoeboxCD.
                        if (!getLabelPictureCDText)
                        {
                            // We should go ahead and call it "Shoebox CD"...
                            if (null != lblPictureCD)
                            {
                                lblPictureCD.TextDatabaseKey = "FormEnterOrder.lblShoeboxCD";
                            }
                        }
                        else
                        {
                            // We continue calling it "Picture CD" because we do not have PSC available...
                            if (null != lblPictureCD)
                            {
                                lblPictureCD.TextDatabaseKey = "FormEnterOrder.lblPictureCD";
                            }
                        }
                        break;
                    case InputSource.ICA:
                        btnFilm.Hilighted = false;
                        btnDigital.Hilighted = false;
                        btnArchive.Hilighted = true;
                        btnFlatbedScan.Hilighted = false;
                        btnFilmDrop.Hilighted = false;
                        btnProject.Hilighted = false;
                        if (null != lblPictureCD)
                        {
                            lblPictureCD.TextDatabaseKey = "FormEnterOrder.lblPictureCD";
                        }
                        break;
                    case InputSource.WebOrder:
                        btnFilm.Hilighted = false;
                        btnDigital.Hilighted = false;
                        btnArchive.Hilighted = false;
                        btnFlatbedScan.Hilighted = false;
                        btnFilmDrop.Hilighted = true;
                        btnProject.Hilighted = false;
                        if (null != lblPictureCD)
                        {
                            lblPictureCD.TextDatabaseKey = "FormEnterOrder.lblPictureCD";
                        }
                        break;
                    case InputSource.iKiosk:
                        btnFilm.Hilighted = false;
                        btnDigital.Hilighted = false;
                        btnArchive.Hilighted = false;
                        btnFlatbedScan.Hilighted = false;
                        btnFilmDrop.Hilighted = false;
                        btnProject.Hilighted = true;
                        if (null != lblPictureCD)
                        {
                            lblPictureCD.TextDatabaseKey = "FormEnterOrder.lblPictureCD";
                        }
                        break;
                    default:
                        btnFilm.Hilighted = false;
                        btnDigital.Hilighted = false;
                        btnArchive.Hilighted = false;
                        btnFlatbedScan.Hilighted = false;
                        btnFilmDrop.Hilighted = false;
                        if (null != lblPictureCD)
                        {
                            lblPictureCD.TextDatabaseKey = "FormEnterOrder.lblPictureCD";
                        }
                        break;
                }

                // The Picture CD checkbox mirrors PictureCDOrdered only while a CD is ordered.
                // Otherwise it is unchecked, and the controller flag is not changed.
                if (MyController.CDOrdered == true)
                {
                    // Retailer & Customer CD:
                    // 1st time, give user the choice to choose.
                    // When user come back, stay with the value user has.

                    if (MyController.PictureCDOrdered)
                    {
                        if (btnPictureCD != null)
                        {
                            btnPictureCD.Checked = true;
                        }
                    }
                    else
                    {
                        if (btnPictureCD != null)
                        {
                            btnPictureCD.Checked = false;
                        }
                    }
                }
                else
                {
                    if (btnPictureCD != null)
                    {
                        btnPictureCD.Checked = false;
                    }
                }


                // For Webinterface Based on the programming sheet 877, 875, 874 and
                // 872 and 879 (mutually exclusive buttons)
                lblPrintSize.TextDatabaseKey = MyController.PrintSizeLabelKey;

                // For web orders, 4R and 5R cannot both be ordered. If both quantities are
                // positive, both are zeroed; for example, 4R=2 and 5R=1 become 0 and 0, while 4R=2
                // and 5R=0 stay as they are.
                if (InputSource.WebOrder == MyController.InputSource)
                {
                    if ((MyController.GetProductQuantity("4R") > 0) &&
                        (MyController.GetProductQuantity("5R") > 0))
                    {
                        MyController.SetProductQuantity("4R", 0);
                        MyController.SetProductQuantity("5R", 0);
                    }
                    // For scan-only orders the Picture CD button is disabled and both the picture
                    // CD and retailer CD orders are cleared in the controller. For the
                    // "btnPackage_0" package the button is only disabled and the orders are kept.
                    if(OrderType.ScanOnlyOrder_Electra == MyController.FilmDropOrderType)
                        {
                        if (btnPictureCD != null)
                        {
                            btnPictureCD.Enabled = false;
                        }

                        MyController.PictureCDOrdered = false;
                        MyController.RetailerCDOrdered = false;
                        }
                    else if (MyController.PicturePackageButton != null &&
                             MyController.PicturePackageButton.Equals("btnPackage_0"))
                    {
                        if (btnPictureCD != null)
                        {
                            btnPictureCD.Enabled = false;
                        }
                    }
                    else
                    {
                        if (btnPictureCD != null)
                        {   
                            btnPictureCD.Enabled = true;
                        }
                    }
                }
                else
                {
                    // For all other sources, CD and DVD archive are always enabled and every
                    // quantity adjuster is made visible again. Web orders skip this, so any
                    // adjusters hidden for them stay hidden.
                    SetProductName();
                    if (btnPictureCD != null)
                    {
                        btnPictureCD.Enabled = true;
                    }
                    if (btnDVDArchive != null)
                    {
                        btnDVDArchive.Enabled = true;
                    }

                    //not web order flow, should bring the 3R/4R admin back
                    for (int i = 0; i < _productQuantityAdjusters.Count; i++)
                    {
                      _productQuantityAdjusters[i].Visible = true;
                    }

                }

                // The dependent panes are rebuilt after all flags above are final. The Photo ID
                // pass runs last so its disabling overrides the enables set earlier in this
                // method.
                RefreshQuantityAdjusters(productIDFilter);
                RefreshOrderedProductList();
                RefreshOrderSettingsPane();

                // If anything changed is Photo ID, we need to refresh the whole UI, especially
                // for those items disable for Photo ID.
                RefreshDisableAllBecausePhotoID();
            }
            catch (Exception exc)
            {
                // Logs the full exception text. Controls already updated before the failure keep
                // their new state.
                m_log.LogErr("An error occurred while refreshing the view. {0}", exc.ToString());
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Rebuilds the order-settings pane from the setting list for the current input source.
        /// Each row holds a 180 px header label and a 190 px field showing the first checked
        /// setting's name.
        /// </summary>
        private void RefreshOrderSettingsPane()
        {
            List<SettingsListItem> mySettingList = new List<SettingsListItem>();

            ssb_ordersettingspane.RemoveAllRows();
            mySettingList = FormOrderSettingsController.CreateSettingList(MyController.InputSource);

            for (int i = 0; i < mySettingList.Count; i++)
            {
                TransparentLabel label2Add = new TransparentLabel();

                label2Add.Size = new Size(180, 18);
                label2Add.FontCategory = TextCategory.Value;
                label2Add.TextAlign = ContentAlignment.TopLeft;
                label2Add.DatabaseKey = mySettingList[i].Header;

                TransparentLabel field2Add = new TransparentLabel();

                field2Add.Size = new Size(190, 18);
                field2Add.FontCategory = TextCategory.Value;
                field2Add.TextAlign = ContentAlignment.TopLeft;
                field2Add.TextColorKey = "Text.Value";
                bool enabled = true;
                // Only the first checked Setting is used, and entries that are not Setting objects
                // are skipped. If none is checked, the field has no key but the row is still
                // added.
                for (int j = 0; j < mySettingList[i].Settings.Count; j++)
                {
                    Setting s = mySettingList[i].Settings[j] as Setting;
                    if (s != null && s.Checked)
                    {
                        if (!s.Enabled)
                        {
                            enabled = false;
                        }
                        field2Add.DatabaseKey = s.Name;
                        break;
                    }
                }
                // The row is omitted when its first checked setting is disabled. Rows are added at
                // index i of the full list, not at a packed count.
                if (enabled)
                {
                    // The KPT header gets 32 px high labels instead of 18 px.
                    if (mySettingList[i].Header == "FormOrderSettings.lblKPT")
                    {
                        label2Add.Size = new Size(180, 32);
                        field2Add.Size = new Size(190, 32);
                    }
                    ArrayList settingLabels = new ArrayList { label2Add, field2Add };
                    ssb_ordersettingspane.AddControls(settingLabels, i);
                }
            }
        }

        /// <summary>
        /// Shows or hides input-source buttons based on hardware and configuration. If the
        /// controller's current source loses its button, the source falls back to Electronic.
        /// btnDigital and btnArchive visibility is not changed here.
        /// </summary>
        private void CheckInputScanners()
        {   //*****************************
            // Display/Hide the Button with filmscanner unit availability 

            if (!_filmscannerhelper.IsScannerHealthy)
            {
                btnFilm.Visible = false;
                    if (MyController.InputSource == InputSource.Film)
                    {
                        MyController.InputSource = InputSource.Electronic;
                    }
                }
            else
            {
                btnFilm.Visible = true;
                btnFilm.Enabled = true;
                }

            //*****************************
            // Display/Hide the Button with Film Drop availability 

            bool IsThereLabUploadExist = (LabUploadHelper.EnableLabUpload && LabUploadHelper.WhichLabEnabled.Equals("DLS"));
            // Film drop needs both the film drop setting and lab upload enabled with the lab named
            // exactly "DLS". string.Equals is ordinal and case-sensitive, so "dls" does not match.
            bool IsFilmDrop_Enabled = SetupPCMHelper.EnableFilmDrop && IsThereLabUploadExist;

            if (IsFilmDrop_Enabled == true)
                {
                btnFilmDrop.Visible = true;
                btnFilmDrop.Enabled = true;
                }
            else
                {
                btnFilmDrop.Visible = false;
                if (MyController.InputSource == InputSource.WebOrder)
                    {
                    MyController.InputSource = InputSource.Electronic;
                    }
                }

            //*****************************
            // Display/Hide the Button with FlatbedScan unit availability 

            // Batch Scanning and Flatbed Scanning is not available
            bool batchScannerOK = _batchscanhelper.IsScannerHealthy;
            // Flatbed scanning stays available if either the batch scanner or the flatbed
            // prescanner is healthy. The button is hidden only when both are unhealthy.
            bool prescannerOK = _flatbedscanhelper.IsScannerHealthy;

            if ((batchScannerOK == false) && (prescannerOK == false))
            {
                btnFlatbedScan.Visible = false;
                if (MyController.InputSource == InputSource.FlatbedScan)
                {
                    MyController.InputSource = InputSource.Electronic;
                }
            }
            else
            {
                btnFlatbedScan.Visible = true;
                btnFlatbedScan.Enabled = true;
            }
            // Project input has no fallback, so InputSource may stay iKiosk even when this button
            // is hidden.
            if (MyController.IsProjectInputEnabled)
            {
                btnProject.Visible = true;
                btnProject.Enabled = true;
            }
            else
            {
                btnProject.Visible = false;
                btnProject.Enabled = false;
            }

            //*******************************************
            //Adjust the Button Location one by one
            int i = 0;
            // Visible buttons take consecutive slots of _inputSourceLocs in a fixed order. For
            // example, with film and flatbed hidden, Digital, Archive, Film Drop and Project get
            // slots 0 to 3. The array needs one slot per visible button, up to six.
            if (btnFilm.Visible)
            {
                btnFilm.Location = _inputSourceLocs[i++];
            }
            if (btnDigital.Visible)
            {
                btnDigital.Location = _inputSourceLocs[i++];
            }
            if (btnArchive.Visible)
            {
                btnArchive.Location = _inputSourceLocs[i++];
            }
            if (btnFlatbedScan.Visible)
            {
                btnFlatbedScan.Location = _inputSourceLocs[i++];
            }
            if (btnFilmDrop.Visible)
            {
                btnFilmDrop.Location = _inputSourceLocs[i++];
            }
            if (btnProject.Visible)
            {
                btnProject.Location = _inputSourceLocs[i++];
            }
        }
    }
}
