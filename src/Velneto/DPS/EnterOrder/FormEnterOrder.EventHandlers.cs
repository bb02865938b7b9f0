using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Velneto.DPS.ManageOrders;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;
using System.Collections.Generic;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.DPS.EnterOrder
{
    public partial class FormEnterOrder : FormDPSBase, IKioskViewTransition, IKioskViewTransition2, IKioskLanguageChangeHandler
    {
        public void KioskViewActivated()
        {
            // Call the controller to perform actions whenenever we enter this form
            MyController.EnteringForm();

            ViewActivated();

            EnterOrderConfigHelper config = new EnterOrderConfigHelper();

            // Check the scanners
            CheckInputScanners();

            // Refresh the list of additional products
            RefreshProductSelection();
            CreateMoreProductsList();

            SetInputLanguage(true);
            RefreshView();
        }

        /// <summary>
        /// Called when the form is reactivated (called by the framework)
        /// </summary>
        public override void KioskViewReActivated()
        {
            // Check the scanners
            CheckInputScanners();

            // Refresh the list of additional products
            RefreshProductSelection();
            CreateMoreProductsList();

            SetInputLanguage(true);
            RefreshView();
            base.KioskViewReActivated();
            
        }

        /// <summary>
        /// Called when the form is suspended (called by the framework)
        /// </summary>
        public override void KioskViewSuspended()
        {
            SetInputLanguage(false);
            base.KioskViewSuspended();
        }

        /// <summary>
        /// Called when the user pushes the Start button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStart_Click(object sender, EventArgs e)
        {
            if (MyController.ShowConfirmStartOrder)
            {
                KioskMessageBox dlg = new KioskMessageBox();

                dlg.LabelDatabaseKeys = "Dialog.Button.No,Dialog.Button.Yes";
                dlg.ButtonDatabaseKeys = "Dialog.Button.No,Dialog.Button.Yes";
                dlg.BackgroundDatabaseKey = "Dialog.Background.Question";
                dlg.MessageDatabaseKey = "FormEnterOrder.msgConfirmSubmit";
                dlg.ShowDialog();

                if (dlg.ButtonPressed == 0)
                {
                    return;
                }
            }

            // Call the controller to attempt to create the order
            bool success = MyController.Start();

            if (success == false)
            {
                KioskMessageBox dlg = new KioskMessageBox();

                dlg.BackgroundDatabaseKey = "Dialog.Background.Info";
                dlg.MessageDatabaseKey = "FormEnterOrder.OrderCreationFailure";
                dlg.LabelDatabaseKeys = "Common.OK";
                dlg.ButtonDatabaseKeys = "Dialog.Button.OK";
                dlg.TopMost = true;
                dlg.ShowDialog();
            }
            RefreshView();
        }

        /// <summary>
        /// Called when the user pushes one of the input source buttons
        /// </summary>
        private void btnInputSource_Click(object sender, EventArgs e)
        {
            Control btn = (Control)sender;
            String source = btn.Tag.ToString();

            InputSource inputSource = (InputSource)Enum.Parse(typeof(InputSource), source);

            MyController.InputSource = inputSource;

            // Refresh the list of additional products (affected by input source)
            CreateMoreProductsList();

            RefreshProductSelection();

            RefreshView();
        }

        /// <summary>
        /// Called when user pushes Modify Delivery button
        /// </summary>
        private void btnModify_Click(object sender, EventArgs e)
        {
            MyController.OrderSettingsBtnClicked();

            RefreshView();
        }

        /// <summary>
        /// Called when user pushes Productx_UP button
        /// </summary>
        private void productQuantityUp_Click(object sender, EventArgs e)
        {
            Control btn = (Control)sender;
            string productID = ProductIDFromTag(btn.Tag);

            if (MyController.CanIncreaseQuantity(productID))
            {
                int quantity = MyController.GetProductQuantity(productID);

                MyController.SetProductQuantity(productID, quantity + 1);

                RefreshView(productID);
            }
        }

        /// <summary>
        /// Called when user pushes Productx_DOWN button
        /// </summary>
        private void productQuantityDown_Click(object sender, EventArgs e)
        {
            Control btn = (Control)sender;
            string productID = ProductIDFromTag(btn.Tag);

            if (MyController.CanDecreaseQuantity(productID))
            {
                int quantity = MyController.GetProductQuantity(productID);

                MyController.SetProductQuantity(productID, quantity - 1);

                RefreshView(productID);
            }
        }

        /// <summary>
        /// Called when user pushes EnablePreview button
        /// </summary>
        private void btnEnablePreview_Click(object sender, EventArgs e)
        {
            bool value = btnEnablePreview.Checked;

            // Set this via the controller
            MyController.Preview = value;

            RefreshView();
        }

        /// <summary>
        /// Called when user pushes IndexPrint button
        /// </summary>
        private void btnIndexPrint_Click(object sender, EventArgs e)
        {
            bool value = btnIndexPrint.Checked;
            // Set this via the controller
            MyController.IndexPrintOrdered = value;
            RefreshView();
        }

        /// <summary>
        /// Called when user pushes WhiteBorders button
        /// </summary>
        private void btnWhiteBorders_Click(object sender, EventArgs e)
        {
            bool value = btnWhiteBorders.Checked;

            // Set this via the controller
            MyController.WhiteBordersRequested = value;

            RefreshView();
        }

        /// <summary>
        /// Called when user pushes FullImage button
        /// </summary>
        private void btnFullImage_Click(object sender, EventArgs e)
        {
            bool value = btnFullImage.Checked;

            // Set this via the controller
            MyController.FullImageRequested = value;

            RefreshView();
        }

        /// <summary>
        /// Called when user pushes FileExport button
        /// </summary>
        private void btnFileExport_Click(object sender, EventArgs e)
        {
            bool value = btnFileExport.Checked;

            // Set this via the controller
            MyController.FileExportRequested = value;

            RefreshView();
        }

        /// <summary>
        /// Called when user pushes PictureCD button
        /// </summary>
        private void btnPictureCD_Click(object sender, EventArgs e)
        {
            bool value = btnPictureCD.Checked;

            // Set this via the controller
            MyController.PictureCDOrdered = value;

            RefreshView();
        }

        /// <summary>
        /// Called when user pushes DVDArchive button
        /// </summary>
        private void btnDVDArchive_Click(object sender, EventArgs e)
        {
            bool value = btnDVDArchive.Checked;

            // Set this via the controller
            MyController.DVDArchiveOrdered = value;

            RefreshView();
        }

        /// <summary>
        /// Called when user pushes DVDCover button
        /// </summary>
        private void btnDVDCover_Click(object sender, EventArgs e)
        {
            bool value = btnDVDCover.Checked;

            // Set this via the controller
            MyController.DVDCoverPrintOrdered = value;

            RefreshView();
        }

        /// <summary>
        /// Called when user pushes GlossyFinish button
        /// </summary>
        private void btnGlossyFinish_Click(object sender, EventArgs e)
        {
            // Set this via the controller
            MyController.PrintFinishOrdered = MediaSurface.Glossy;

            RefreshView();
        }

        /// <summary>
        /// Called when user pushes SatinFinish button
        /// </summary>
        private void btnSatinFinish_Click(object sender, EventArgs e)
        {
            // Set this via the controller
            MyController.PrintFinishOrdered = MediaSurface.Satin;

            RefreshView();
        }

        /// <summary>
        /// Called when user pushes CDIndexPrint button
        /// </summary>
        private void btnCDIndexPrint_Click(object sender, EventArgs e)
        {
            bool value = btnCDIndexPrint.Checked;

            // Set this via the controller
            MyController.CDIndexPrintOrdered = value;

            RefreshView();
        }

        /// <summary>
        /// Called when user pushes Recall button
        /// </summary>
        private void btnRecall_Click(object sender, EventArgs e)
        {
            MyController.RecallBtnClicked();

            RefreshView();
        }

        /// <summary>
        /// Called when the user pushes the ResetOrder button
        /// </summary>
        private void btnResetOrder_Click(object sender, EventArgs e)
        {
            // Call the controller to reset the order
            MyController.ResetOrderBtnClicked();

            CheckInputScanners();
            RefreshPicturePackageButtons();

            // Refresh the whole view
            RefreshView();
        }

        /// <summary>
        /// Occurs when the user is changing the content of the order number text box
        /// </summary>
        private void txtOrderNumber_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Validate the order number entered here
                bool success = true;
                string errMsg = "";

                // Validate the order number according to the requirements in config
                string orderNum = txtOrderNumber.Text;
                if (orderNum.Length > 0)
                {
                    EnterOrderConfigHelper config = new EnterOrderConfigHelper();
                    if (config.NumericOrderNumber == true)
                    {
                        // Must be a number
                        int num = 0;
                        try
                        {
                            num = Convert.ToInt32(orderNum);
                        }
                        catch (Exception)
                        {
                            success = false;
                            errMsg = "FormEnterOrder.msgInvalidOrderNumber";
                        }

                        if (success == true)
                        {
                            if (num < config.MinOrderNumber || num > config.MaxOrderNumber)
                            {
                                success = false;
                                errMsg = String.Format(_mm.GetTextString("FormEnterOrder.msgNumberOutOfRange"),
                                    config.MinOrderNumber, config.MaxOrderNumber);
                            }
                        }
                    }
                    else
                    {
                        // Alpha numeric
                        for (int i = 0; i < orderNum.Length; i++)
                        {
                            if (Char.IsLetterOrDigit(orderNum, i) == false)
                            {
                                success = false;
                                errMsg = "FormEnterOrder.msgInvalidAlphaOrderNumber";
                                break;
                            }
                        }
                    }

                    // If validation failed warn the user and empty the text box
                    if (success == false)
                    {
                        KioskMessageBox dlg = new KioskMessageBox();
                        dlg.TextColor = Color.FromArgb(72, 72, 72);
                        dlg.LabelDatabaseKeys = "Dialog.Button.OK";
                        dlg.ButtonDatabaseKeys = "Dialog.Button.OK";
                        dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                        dlg.MessageDatabaseKey = errMsg;
                        dlg.ShowDialog();

                        txtOrderNumber.Text = "";
                        return;
                    }
                }

                // Pass the order number entered here to the controller..
                MyController.OrderNumber = txtOrderNumber.Text;

                RefreshView();
            }
            catch (Exception ex)
            {
                m_log.LogErr("An error occurred while validating the order number. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Occurs when user is changing the content of txtFirstName textbox
        /// </summary>
        private void txtFirstName_TextChanged(object sender, EventArgs e)
        {
            // Pass first name to the controller
            MyController.FirstName = txtFirstName.Text;
        }

        /// <summary>
        ///  Occurs when user is changing the content of txtLastName textbox
        /// </summary>
        private void txtLastName_TextChanged(object sender, EventArgs e)
        {
            // Pass last name to the controller
            MyController.LastName = txtLastName.Text;
        }

        /// <summary>
        ///  Occurs when user is changing the content of txtPhone1 textbox
        /// </summary>
        private void txtPhone1_TextChanged(object sender, EventArgs e)
        {
            // Pass phone number to the controller
            MyController.Phone1 = txtPhone1.Text;
        }

        /// <summary>
        ///  Occurs when user is changing the content of txtEmail textbox
        /// </summary>
        private void txtEmail_TextChanged(object sender, EventArgs e)
        {
            // Pass Email address to the controller
            MyController.Email = txtEmail.Text;
        }

        /// <summary>
        ///  Occurs when the user is changing the content of txtClaimCheck textbox
        /// </summary>
        private void txtClaimCheck_TextChanged(object sender, EventArgs e)
        {
            // Pass claim check to the controller
            MyController.ClaimCheckNumber = txtClaimCheck.Text;
        }

        /// <summary>
        /// Occurs when user is typing a character in the claim check textbox.
        /// </summary>
        private void txtClaimCheck_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar != '@') &&
                (e.KeyChar != '.') &&
                (e.KeyChar != 8) && // Backspace
                Char.IsLetterOrDigit(e.KeyChar) == false)
            {
                // Only allow letters, digits, '@' and '.' in the claim check number
                e.Handled = true;
            }
        }

        /// <summary>
        /// Occurs when user pushes the picture package button
        /// </summary>
        private void btnPackage_X_Click(object sender, EventArgs e)
        {
            //turn on the clicked button's highlight
            ((ImageButton)sender).Hilighted = true;

            // Let the controller know what's up
            MyController.PicturePackageButton = ((Control)sender).Name;

            // Check for GSCL possibility as well.
            if (InputSource.WebStore == MyController.InputSource &&
                        MyController.PicturePackageButton.Equals("btnPackage_0"))
            {
                MyController.RetailerCDOrdered = true;
            }

            // Refresh the list of additional products (affected by package choice)
            RefreshProductSelection();
            CreateMoreProductsList();

            RefreshView();
        }

        /// <summary>
        /// Occurs when user clicks the poster print button
        /// </summary>
        private void btnPosterPrint_Click(object sender, EventArgs e)
        {
            MyController.PosterButtonClicked();

            RefreshView();
        }

        // Handler for the customer clicking the btnEnlargement button in the attribute selector
        private void btnEnlargement_Click(object sender, EventArgs e)
        {
            MyController.EnlargementButtonClicked();

            RefreshView();
        }

        /// <summary>
        /// Occurs when user clicks the photo id button
        /// </summary>
        private void btnPhotoID_Click(object sender, EventArgs e)
        {
            MyController.PhotoIDButtonClicked();

            RefreshView();
        }

        /// <summary>
        /// Occurs when user clicks the 5 inch print button
        /// </summary>
        private void btn5InchPrint_Click(object sender, EventArgs e)
        {
            MyController.FiveInchPrintButtonClicked();

            RefreshView();
        }

        /// <summary>
        /// Occurs when user clicks the square prints button
        /// </summary>
        private void btnSquarePrints_Click(object sender, EventArgs e)
        {
            MyController.SquarePrintsButtonClicked();

            RefreshView();
        }

        /// <summary>
        /// Occurs in response to RefreshUI call form the controller
        /// </summary>
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            SetProductName();

            RefreshOrderedProductList();

            base.OnInvalidated(e);
        }

        /// <summary>
        /// Create dynamic labels and button to control the ordering of product Quantities
        /// (one set of controls for each product).
        /// </summary>
        private void CreateProductQuantityAdjusters()
        {
            // Remove any existing quantity adjusters
            RemoveProductQuantityAdjusters();

            string[] productIDList = MyController.PrintProductIDList;

            // Iterate through the product list..
            for (int i = 0; i < productIDList.Length; i++)
            {
                // Crete a whole set of controls for that product
                CreateProductQuantityAdjuster(i, productIDList[i]);
            }
            Controls.AddRange(_productQuantityAdjusters.ToArray());

            // Bring all the adjusters to the front of the z axis
            foreach (Control control in _productQuantityAdjusters)
            {
                Controls.SetChildIndex(control, 0);
            }
        }

        /// <summary>
        /// Create the list of additional products
        /// </summary>
        private void CreateMoreProductsList()
        {
            ISmoothScrollBox ssbMoreProducts = ssb_MoreProductsList;

            // Clear out the existing list
            ssbMoreProducts.RemoveAllRows(false);

            List<ImageButton> buttons = new List<ImageButton>();
            List<TransparentLabel> labels = new List<TransparentLabel>();

            ImageToggleButton checkbox = new ImageToggleButton();
            checkbox.Checked = false;
            checkbox.DatabaseKey = "MoreProducts.Checkbox";
            checkbox.FontCategory = TextCategory.TransparentButton;
            checkbox.Size = new System.Drawing.Size(70, 50);
            checkbox.TextFontCategory = TextCategory.TransparentButton;
            checkbox.TextTrimming = System.Drawing.StringTrimming.Word;
            checkbox.Trimming = System.Drawing.StringTrimming.Word;

            ImageButton radiobutton = new ImageButton();
            radiobutton.DatabaseKey = "MoreProducts.DualState.Active";
            radiobutton.FontCategory = TextCategory.TransparentButton;
            radiobutton.Size = new System.Drawing.Size(70, 50);
            radiobutton.TextFontCategory = TextCategory.TransparentButton;
            radiobutton.TextTrimming = System.Drawing.StringTrimming.Word;
            radiobutton.Trimming = System.Drawing.StringTrimming.Word;

            TransparentLabel label = new TransparentLabel();
            label.FontCategory = TextCategory.Instructions;
            label.ForeColor = Color.FromArgb(72, 72, 72);
            label.Size = new Size(70, 42); 
            label.TextAlign = ContentAlignment.TopCenter;
            label.TextFontCategory = TextCategory.Instructions;
            label.TextTrimming = System.Drawing.StringTrimming.Word;
            label.Trimming = System.Drawing.StringTrimming.Word;

            if (MyController.PictureCDVisible)
            {
                if (btnPictureCD == null)
                {
                    btnPictureCD = Clone(checkbox, 0, 0, 0);
                    lblPictureCD = Clone(label, 0, 0, 0);

                    btnPictureCD.Click += new System.EventHandler(btnPictureCD_Click);
                    btnPictureCD.Name = "FormEnterOrder.lblPictureCD";
                    lblPictureCD.TextDatabaseKey = "FormEnterOrder.lblPictureCD";
                }

                // Use a radio button if this button needs to be in the same group as the GSCL instead of with the other buttons
                if (MyController.RetailerCDVisible || MyController.DVDArchiveVisible)
                {
                    btnPictureCD.DatabaseKey = "MoreProducts.RadioButton";
                }
                else
                {
                    btnPictureCD.DatabaseKey = "MoreProducts.Checkbox";
                }

                buttons.Add(btnPictureCD);
                labels.Add(lblPictureCD);
            }
            
            if (MyController.DVDArchiveVisible)
            {
                if (btnDVDArchive == null)
                {
                    btnDVDArchive = Clone(checkbox, 0, 0, 0);
                    lblDVDArchive = Clone(label, 0, 0, 0);

                    btnDVDArchive.DatabaseKey = "MoreProducts.RadioButton";
                    btnDVDArchive.Click += new System.EventHandler(btnDVDArchive_Click);
                    btnDVDArchive.Name = "PictureDVDArchive";
                    lblDVDArchive.TextDatabaseKey = "PictureDVDArchive";
                }

                buttons.Add(btnDVDArchive);
                labels.Add(lblDVDArchive);
            }

            if (MyController.DVDCoverPrintVisible)
            {
                if (btnDVDCover == null)
                {
                    btnDVDCover = Clone(checkbox, 0, 0, 0);
                    lblDVDCover = Clone(label, 0, 0, 0);

                    btnDVDCover.Click += new System.EventHandler(btnDVDCover_Click);
                    btnDVDCover.Name = "PictureDVDCover";
                    lblDVDCover.TextDatabaseKey = "PictureDVDCover";
                }
                
                buttons.Add(btnDVDCover);
                labels.Add(lblDVDCover);
            }

            if (MyController.CDIndexPrintVisible)
            {
                if (btnCDIndexPrint == null)
                {
                    btnCDIndexPrint = Clone(checkbox, 0, 0, 0);
                    lblCDIndexPrint = Clone(label, 0, 0, 0);

                    btnCDIndexPrint.Click += new System.EventHandler(btnCDIndexPrint_Click);
                    btnCDIndexPrint.Name = "FormEnterOrder.lblCDIndexPrint";
                    lblCDIndexPrint.TextDatabaseKey = "FormEnterOrder.lblCDIndexPrint";
                }

                buttons.Add(btnCDIndexPrint);
                labels.Add(lblCDIndexPrint);
            }

            if (MyController.SquarePrintsVisible)
            {
                if (btnSquarePrints == null)
                {
                    btnSquarePrints = Clone(radiobutton, 0, 0, 0);
                    lblSquarePrints = Clone(label, 0, 0, 0);

                    btnSquarePrints.Click += new System.EventHandler(btnSquarePrints_Click);
                    btnSquarePrints.Name = "Category_SquarePrints";
                    lblSquarePrints.TextDatabaseKey = "Category_SquarePrints";
                }

                buttons.Add(btnSquarePrints);
                labels.Add(lblSquarePrints);
            }
            
            if (MyController.FiveInchPrintVisible)
            {
                if (btn5InchPrint == null)
                {
                    btn5InchPrint = Clone(radiobutton, 0, 0, 0);
                    lbl5InchPrint = Clone(label, 0, 0, 0);

                    btn5InchPrint.Click += new System.EventHandler(btn5InchPrint_Click);
                    btn5InchPrint.Name = "Category_5InchPrint";
                    lbl5InchPrint.TextDatabaseKey = "Category_5InchPrint";
                }

                buttons.Add(btn5InchPrint);
                labels.Add(lbl5InchPrint);
            }

            if (MyController.EnlargementVisible)
            {
                if (btnEnlargement == null)
                {
                    btnEnlargement = Clone(radiobutton, 0, 0, 0);
                    lblEnlargement = Clone(label, 0, 0, 0);

                    btnEnlargement.Click += new System.EventHandler(btnEnlargement_Click);
                    btnEnlargement.Name = "Category_Enlargement";
                    lblEnlargement.TextDatabaseKey = "FormEnterOrderXP.Enlargement";
                }

                buttons.Add(btnEnlargement);
                labels.Add(lblEnlargement);
            }

            if (MyController.PosterVisible)
            {
                if (btnPosterPrint == null)
                {
                    btnPosterPrint = Clone(radiobutton, 0, 0, 0);
                    lblPosterPrint = Clone(label, 0, 0, 0);

                    btnPosterPrint.Click += new System.EventHandler(btnPosterPrint_Click);
                    btnPosterPrint.Name = "Category_Poster";
                    lblPosterPrint.TextDatabaseKey = "Category_Poster";
                }

                buttons.Add(btnPosterPrint);
                labels.Add(lblPosterPrint);
            }
            
            if (MyController.PhotoIDVisible)
            {
                if (btnPhotoID == null)
                {
                    btnPhotoID = Clone(radiobutton, 0, 0, 0);
                    lblPhotoID = Clone(label, 0, 0, 0);

                    btnPhotoID.Click += new System.EventHandler(btnPhotoID_Click);
                    btnPhotoID.Name = "Category_IDPhoto";
                    lblPhotoID.TextDatabaseKey = "Category_IDPhoto";
                }

                buttons.Add(btnPhotoID);
                labels.Add(lblPhotoID);
            }

            if (MyController.FileExportOffered)
            {
                if (btnFileExport == null)
                {
                    btnFileExport = Clone(checkbox, 0, 0, 0);
                    lblFileExport = Clone(label, 0, 0, 0);

                    btnFileExport.Click += new System.EventHandler(btnFileExport_Click);
                    btnFileExport.Name = "FormEnterOrder.FileExport";
                    lblFileExport.TextDatabaseKey = "FormEnterOrder.FileExport";
                }

                buttons.Add(btnFileExport);
                labels.Add(lblFileExport);
            }

            while (buttons.Count != 0)
            {
                ArrayList buttonsInRow = new ArrayList();
                ArrayList labelsInRow = new ArrayList();
                buttonsInRow.Add(buttons[0]);
                labelsInRow.Add(labels[0]);
                buttons.RemoveAt(0);
                labels.RemoveAt(0);

                // Force two column layout
                if (buttons.Count != 0 && buttonsInRow[0] != btnCDIndexPrint)
                {
                    buttonsInRow.Add(buttons[0]);
                    labelsInRow.Add(labels[0]);
                    buttons.RemoveAt(0);
                    labels.RemoveAt(0);
                }

                ssbMoreProducts.AddControls(buttonsInRow);
                ssbMoreProducts.AddControls(labelsInRow);
            }
        }

        /// <summary>
        /// Remove all the dynamic controls used for adjusting product quantities
        /// </summary>
        private void RemoveProductQuantityAdjusters()
        {
            // Remove the existing quantity adjusters
            if (_productQuantityAdjusters != null)
            {
                foreach (Control control in _productQuantityAdjusters)
                {
                    Controls.Remove(control);
                }
            }

            _productQuantityAdjusters = new List<Control>();
        }

        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel Clone(Velneto.RetailPlatform.Gui.WinForm.TransparentLabel original, object tag, int xOffset, int yOffset)
        {
            Velneto.RetailPlatform.Gui.WinForm.TransparentLabel l = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            l.Location = new Point(original.Location.X + xOffset, original.Location.Y + yOffset);
            l.Size = original.Size;
            l.TextFontCategory = original.TextFontCategory;
            l.TextAlign = original.TextAlign;
            l.Font = original.Font;
            l.Tag = tag;

            l.TextColorKey = original.TextColorKey;
            l.TextUseParentText = original.TextUseParentText;
            l.TextMargin = original.TextMargin;
            l.TextOpacity = original.TextOpacity;
            l.TextAlignLocked = original.TextAlignLocked;
            l.TextDatabaseKey = original.TextDatabaseKey;
            l.TextTrimming = original.TextTrimming;

            return l;
        }

        private ImageButton Clone(ImageButton original, object tag, int xOffset, int yOffset)
        {
            ImageButton ib = new ImageButton();
            ib.Location = new Point(original.Location.X + xOffset, original.Location.Y + yOffset);
            ib.Size = original.Size;
            ib.DatabaseKey = original.DatabaseKey;
            ib.Tag = tag;

            return ib;
        }

        private ImageToggleButton Clone(ImageToggleButton original, object tag, int xOffset, int yOffset)
        {
            ImageToggleButton ib = new ImageToggleButton();
            ib.Location = new Point(original.Location.X + xOffset, original.Location.Y + yOffset);
            ib.Size = original.Size;
            ib.DatabaseKey = original.DatabaseKey;
            ib.Tag = tag;

            return ib;
        }

        private TextField Clone(TextField original, object tag, int xOffset, int yOffset, string text)
        {
            TextField t = new TextField();
            t.Location = new Point(original.Location.X + xOffset, original.Location.Y + yOffset);
            t.Size = original.Size;
            t.DatabaseKey = original.DatabaseKey;
            t.Tag = tag;
            t.Font = original.Font;

            t.TextFontCategory = original.TextFontCategory;
            t.TextUseParentText = original.TextUseParentText;
            t.TextAlign = original.TextAlign;
            t.TextColorKey = original.TextColorKey;
            t.TextMargin = original.TextMargin;
            t.TextOpacity = original.TextOpacity;
            t.TextAlignLocked = original.TextAlignLocked;
            t.TextDatabaseKey = original.TextDatabaseKey;
            t.TextTrimming = original.TextTrimming;

            t.Text = text;

            return t;
        }

        private void CreateProductQuantityAdjuster(int index, String productID)
        {
            int xOffset = index * productQuantityAdjusterSpacing;

            // product text
            TransparentLabel pLabel = Clone(lblProduct, "name:" + productID, xOffset, 0);
            pLabel.TextDatabaseKey = _mm.GetMetricOrEnglishKey("ProductName." + productID);

            // product up button
            ImageButton pUp = Clone(btnProductUp, "up:" + productID, xOffset, 0);
            pUp.IdentifierForControl = "btn" + productID + "Up";
            pUp.Click += new System.EventHandler(productQuantityUp_Click);

            // product down button
            ImageButton pDown = Clone(btnProductDown, "down:" + productID, xOffset, 0);
            pDown.IdentifierForControl = "btn" + productID + "Down";
            pDown.Click += new System.EventHandler(productQuantityDown_Click);

            // product quantity textbox
            TextField pTextBox = Clone(fieldProduct, "quantity:" + productID, xOffset, 0, "0");

            // Finally add them to the quantity adjusters list..
            _productQuantityAdjusters.Add(pLabel);
            _productQuantityAdjusters.Add(pUp);
            _productQuantityAdjusters.Add(pTextBox);
            _productQuantityAdjusters.Add(pDown);
        }

        private string ProductIDFromTag(object tag)
        {
            if (tag == null)
                return null;

            string tagStr = tag.ToString();

            int i = tagStr.IndexOf(':');
            if (i == -1)
                return tagStr;

            return tagStr.Substring(i + 1);
        }

        private void SetProductName()
        {
            if (_productQuantityAdjusters == null)
            {
                return;
            }

            String[] productIDList = MyController.PrintProductIDList;

            for (int i = 0; i < _productQuantityAdjusters.Count; i++)
            {
                Control control = _productQuantityAdjusters[i];
                string ctrlTag = control.Tag.ToString();

                if (ctrlTag.StartsWith("name:"))
                {
                    TransparentLabel labelProduct = (TransparentLabel)control;
                    string id = ProductIDFromTag(ctrlTag);

                    labelProduct.DatabaseKey = _mm.GetMetricOrEnglishKey("ProductName." + id);
                }
            }
        }

        private void RefreshQuantityAdjusters(string productIDFilter)
        {
            if (InputSource.WebStore == MyController.InputSource)
            {
                productIDFilter = null; //GSCL so reset the filter, it won't work with the "package-related" products.
            }
            // Iterate through the controls
            foreach (Control control in _productQuantityAdjusters)
            {
                string ctrlTag = control.Tag.ToString();
                string id = ProductIDFromTag(ctrlTag);

                if ((productIDFilter == null) || id.Equals(productIDFilter))
                {
                    if (ctrlTag.StartsWith("quantity:"))
                    {
                        TextField textboxQuantity = (TextField)control;
                        textboxQuantity.Text = MyController.GetProductQuantity(id).ToString();
                    }
                    else if (ctrlTag.StartsWith("up:"))
                    {
                        control.Enabled = MyController.CanIncreaseQuantity(id);
                    }
                    else if (ctrlTag.StartsWith("down:"))
                    {
                        control.Enabled = MyController.CanDecreaseQuantity(id);
                    }
                }
            }
        }
    }
}
