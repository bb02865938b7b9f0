/*
 * Keeps the XL enter-order screen in step with its controller: each event handler writes the
 * user's choice into MyController and then calls RefreshView, which reads the whole order state
 * back and sets the visibility, enabled, checked and highlighted state of every control from it.
 * On activation and reset, the input-source buttons are checked first, because that step can
 * change the input source, and only then is the product selection rebuilt for that source. The
 * print-product adjusters are built at run time from template controls, and their tags carry the
 * product ID. They are kept in _productQuantityAdjusters, and _nProductPage picks which page of
 * products is shown. Invalidation and language changes re-resolve the text keys of these generated
 * controls and rebuild the generated rows of the ordered-products list.
 */
namespace Velneto.DPS.EnterOrder
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Velneto.DPS.AppObjects;
    using Velneto.DPS.GUIComponents;
    using Velneto.DPS.ManageOrders;
    using Velneto.RetailPlatform.BusinessObjects;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Media;

    // The XL enter-order screen's view logic over the enter-order controller (FormEnterOrder.IController), as the classic
    // screen's (161 FormEnterOrder): the input sources (digital, archive, print scan, project), the print products'
    // quantity adjusters (nMaxProducts a page; btnProductScroll shows the next page), the more-products row, the order
    // settings pane and the ordered products list; the customer's fields go to the controller as they are typed.
    public partial class FormEnterOrderXL
    {
        public void KioskViewActivated()
        {
            // Call the controller to perform actions whenever we enter this form
            MyController.EnteringForm();

            // The base activation runs after the controller has prepared for this form, so the
            // view state it reads already reflects EnteringForm.
            ViewActivated();

            // This runs before the product selection is rebuilt, because a missing scanner
            // switches the input source to Electronic, and the adjusters must match the final
            // source.
            CheckInputScanners();
            // A fresh visit always starts at the first page of print products.
            _nProductPage = 0;
            RefreshProductSelection();

            // The Arabic keyboard is used only when the screen language is Arabic; any other
            // language selects English.
            SetInputLanguage(true);
            RefreshView();
        }

        public override void KioskViewReActivated()
        {
            // On reactivation the product page is kept; CreateProductQuantityAdjusters still falls
            // back to page 0 if the list has shrunk below the current page.
            CheckInputScanners();
            RefreshProductSelection();

            SetInputLanguage(true);
            RefreshView();
            // The base class is called last here, after the view has already been refreshed from
            // the controller.
            base.KioskViewReActivated();
        }

        public override void KioskViewSuspended()
        {
            // Passing false always selects an English keyboard while another screen is on top.
            SetInputLanguage(false);
            base.KioskViewSuspended();
        }

        #region IKioskLanguageChangeHandler Members

        public void LanguageChanged()
        {
            // Only the front-most form may change the keyboard, so a language change does not
            // switch the keyboard under another screen.
            if (this == GetFrontMostForm())
            {
                SetInputLanguage(true);
            }
            // The text keys are refreshed even when the form is hidden, so it shows the new
            // language when it comes back.
            RefreshView();
        }

        #endregion

        private void SetInputLanguage(bool bDisplayForm)
        {
            try
            {
                // With bDisplayForm false, the wanted name is "English" whatever the current
                // language is.
                string wanted = (Languages.Current.Equals("Arabic") && bDisplayForm) ? "Arabic" : "English";
                foreach (InputLanguage lang in InputLanguage.InstalledInputLanguages)
                {
                    // The first installed input language whose English culture name starts with
                    // the wanted word is used, so "Arabic" matches a name such as "Arabic (Saudi
                    // Arabia)". If none matches, the keyboard is left as it is and nothing is
                    // logged.
                    if (lang.Culture.EnglishName.StartsWith(wanted))
                    {
                        InputLanguage.CurrentInputLanguage = lang;
                        m_log.LogInfo("The keyboard input language has been set to " + wanted + ".");
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
                // A failure here is only logged, so activation and language changes go on with the
                // keyboard unchanged.
                m_log.LogErr("Exception occurred while changing the input language. {0}", exc.ToString());
            }
        }

        #region Button Events

        private void btnStart_Click(object sender, EventArgs e)
        {
            // The confirmation dialog appears only when the controller asks for it; otherwise the
            // order starts straight away.
            if (MyController.ShowConfirmStartOrder)
            {
                APEXMessageBox dlg = new APEXMessageBox();
                dlg.LabelDatabaseKeys = "DialogXL.Button.No,DialogXL.Button.Yes";
                dlg.ButtonDatabaseKeys = "DialogXL.Button.No,DialogXL.Button.Yes";
                dlg.BackgroundDatabaseKey = "DialogXL.Background.Question";
                dlg.MessageDatabaseKey = "FormEnterOrder.msgConfirmSubmit";
                dlg.ShowDialog();
                // Button 0 is the first of the two keys, the No button, so the order is not
                // started and the view is not refreshed.
                if (dlg.ButtonPressed == 0)
                {
                    return;
                }
            }

            // Start reports failure by returning false, which shows an information dialog; the
            // view is refreshed either way, since a failed start may still change controller
            // state.
            if (!MyController.Start())
            {
                APEXMessageBox dlg = new APEXMessageBox();
                dlg.BackgroundDatabaseKey = "DialogXL.Background.Info";
                dlg.MessageDatabaseKey = "FormEnterOrder.OrderCreationFailure";
                dlg.LabelDatabaseKeys = "Common.OK";
                dlg.ButtonDatabaseKeys = "DialogXL.Button.OK";
                // TopMost keeps the failure message above any other window on the kiosk.
                dlg.TopMost = true;
                dlg.ShowDialog();
            }
            RefreshView();
        }

        private void btnInputSource_Click(object sender, EventArgs e)
        {
            // Each input-source button's Tag must hold the name of an InputSource member, because
            // Enum.Parse throws for any other text.
            MyController.InputSource = (InputSource)Enum.Parse(typeof(InputSource), ((Control)sender).Tag.ToString());

            // the products offered depend on the input source
            _nProductPage = 0;
            RefreshProductSelection();
            RefreshView();
        }

        /// <summary>
        /// What the order-settings action does is left to the controller; the view only re-reads
        /// the state afterwards.
        /// </summary>
        private void btnModify_Click(object sender, EventArgs e)
        {
            MyController.OrderSettingsBtnClicked();
            RefreshView();
        }

        private void btnRecall_Click(object sender, EventArgs e)
        {
            MyController.RecallBtnClicked();
            RefreshView();
        }

        private void btnResetOrder_Click(object sender, EventArgs e)
        {
            MyController.ResetOrderBtnClicked();
            // After a reset the scanners are checked again, and the product list is rebuilt from
            // page 0, as on activation.
            CheckInputScanners();
            _nProductPage = 0;
            RefreshProductSelection();
            RefreshView();
        }

        private void btnProductScroll_Click(object sender, EventArgs e)
        {
            // This is a ceiling division. For example, 7 products with nMaxProducts 3 give (7 + 2)
            // / 3 = 3 pages.
            int pages = (MyController.PrintProductIDList.Length + nMaxProducts - 1) / nMaxProducts;
            // The pages wrap around: from page 2 of 3, (2 + 1) % 3 gives 0. An empty list gives 0
            // pages, and the guard avoids a modulo by zero.
            _nProductPage = pages > 0 ? (_nProductPage + 1) % pages : 0;
            // Only the adjusters are rebuilt here. Availability and quantity checks are not run
            // again, because paging does not change the order.
            CreateProductQuantityAdjusters();
            RefreshView();
        }

        private void productQuantityUp_Click(object sender, EventArgs e)
        {
            // The tag has the form "up:<productID>", so the text after the colon is the product
            // ID.
            string productID = ProductIDFromTag(((Control)sender).Tag);
            // The controller's limit is checked first, so a click past the maximum does nothing
            // and does not refresh the view.
            if (MyController.CanIncreaseQuantity(productID))
            {
                MyController.SetProductQuantity(productID, MyController.GetProductQuantity(productID) + 1);
                // Passing the product ID limits the adjuster refresh to this product's controls;
                // the rest of the screen is still refreshed in full.
                RefreshView(productID);
            }
        }

        private void productQuantityDown_Click(object sender, EventArgs e)
        {
            string productID = ProductIDFromTag(((Control)sender).Tag);
            // Lowering follows the same path as raising, with the controller's lower limit as the
            // guard.
            if (MyController.CanDecreaseQuantity(productID))
            {
                MyController.SetProductQuantity(productID, MyController.GetProductQuantity(productID) - 1);
                RefreshView(productID);
            }
        }

        private void btnEnablePreview_Click(object sender, EventArgs e)
        {
            // The button's Checked state goes to the controller, and RefreshView then sets Checked
            // back from the controller's Preview value, so the two stay equal.
            MyController.Preview = btnEnablePreview.Checked;
            RefreshView();
        }

        private void btnIndexPrint_Click(object sender, EventArgs e)
        {
            MyController.IndexPrintOrdered = btnIndexPrint.Checked;
            RefreshView();
        }

        private void btnWhiteBorders_Click(object sender, EventArgs e)
        {
            MyController.WhiteBordersRequested = btnWhiteBorders.Checked;
            RefreshView();
        }

        private void btnFullImage_Click(object sender, EventArgs e)
        {
            MyController.FullImageRequested = btnFullImage.Checked;
            RefreshView();
        }

        private void btnFileExport_Click(object sender, EventArgs e)
        {
            MyController.FileExportRequested = btnFileExport.Checked;
            RefreshView();
        }

        private void btnPictureCD_Click(object sender, EventArgs e)
        {
            MyController.PictureCDOrdered = btnPictureCD.Checked;
            RefreshView();
        }

        private void btnRetailCD_Click(object sender, EventArgs e)
        {
            MyController.RetailerCDOrdered = btnRetailCD.Checked;
            RefreshView();
        }

        private void btnDVDArchive_Click(object sender, EventArgs e)
        {
            MyController.DVDArchiveOrdered = btnDVDArchive.Checked;
            RefreshView();
        }

        private void btnDVDCover_Click(object sender, EventArgs e)
        {
            MyController.DVDCoverPrintOrdered = btnDVDCover.Checked;
            RefreshView();
        }

        private void btnCDIndexPrint_Click(object sender, EventArgs e)
        {
            MyController.CDIndexPrintOrdered = btnCDIndexPrint.Checked;
            RefreshView();
        }

        private void btnGlossyFinish_Click(object sender, EventArgs e)
        {
            // Glossy and satin each set the finish outright rather than toggling it. RefreshView
            // then checks whichever of the two matches the ordered surface.
            MyController.PrintFinishOrdered = MediaSurface.Glossy;
            RefreshView();
        }

        private void btnSatinFinish_Click(object sender, EventArgs e)
        {
            MyController.PrintFinishOrdered = MediaSurface.Satin;
            RefreshView();
        }

        private void btnPosterPrint_Click(object sender, EventArgs e)
        {
            // The poster, enlargement, photo ID, 5-inch and square buttons hand the click to the
            // controller, which decides whether the product is added or removed. RefreshView shows
            // the result through the button's active or inactive key.
            MyController.PosterButtonClicked();
            RefreshView();
        }

        private void btnEnlargement_Click(object sender, EventArgs e)
        {
            MyController.EnlargementButtonClicked();
            RefreshView();
        }

        private void btnPhotoID_Click(object sender, EventArgs e)
        {
            MyController.PhotoIDButtonClicked();
            RefreshView();
        }

        private void btn5InchPrint_Click(object sender, EventArgs e)
        {
            MyController.FiveInchPrintButtonClicked();
            RefreshView();
        }

        private void btnSquarePrints_Click(object sender, EventArgs e)
        {
            MyController.SquarePrintsButtonClicked();
            RefreshView();
        }

        #endregion

        #region Customer fields

        private void txtOrderNumber_TextChanged(object sender, EventArgs e)
        {
            try
            {
                string orderNum = txtOrderNumber.Text;
                string errMsg = null;
                // An empty field skips all checks and clears the controller's order number.
                if (orderNum.Length > 0)
                {
                    EnterOrderConfigHelper config = new EnterOrderConfigHelper();
                    // The configuration decides whether order numbers must be integers within
                    // bounds or may be any letters and digits.
                    if (config.NumericOrderNumber)
                    {
                        int num;
                        // Text that is not a valid int, including a number too large for int, gets
                        // the invalid-number message.
                        if (!int.TryParse(orderNum, out num))
                        {
                            errMsg = "FormEnterOrder.msgInvalidOrderNumber";
                        }
                        else if (num < config.MinOrderNumber || num > config.MaxOrderNumber)
                        {
                            // Unlike the other cases, this message is formatted at once with both
                            // bounds. For example, with bounds 1 and 9999, "12345" gets a message
                            // naming 1 and 9999.
                            errMsg = String.Format(_mm.GetTextString("FormEnterOrder.msgNumberOutOfRange"), config.MinOrderNumber, config.MaxOrderNumber);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < orderNum.Length; i++)
                        {
                            // Char.IsLetterOrDigit accepts Unicode letters and digits, so only
                            // spaces, punctuation and symbols are refused.
                            if (!Char.IsLetterOrDigit(orderNum, i))
                            {
                                errMsg = "FormEnterOrder.msgInvalidAlphaOrderNumber";
                                break;
                            }
                        }
                    }
                }

                // If validation failed warn the user and empty the text box
                if (errMsg != null)
                {
                    APEXMessageBox dlg = new APEXMessageBox();
                    dlg.LabelDatabaseKeys = "DialogXL.Button.OK";
                    dlg.ButtonDatabaseKeys = "DialogXL.Button.OK";
                    dlg.BackgroundDatabaseKey = "DialogXL.Background.Alert";
                    dlg.MessageDatabaseKey = errMsg;
                    dlg.ShowDialog();
                    // The controller's order number is left unchanged when the entry is refused.
                    txtOrderNumber.Text = "";
                    return;
                }

                MyController.OrderNumber = orderNum;
                // The full refresh lets the Start button's state follow the new order number.
                RefreshView();
            }
            catch (Exception ex)
            {
                m_log.LogErr("An error occurred while validating the order number. {0}", ex.ToString());
            }
        }

        private void txtFirstName_TextChanged(object sender, EventArgs e)
        {
            // The name, phone, email and claim-check fields update only the controller and do not
            // refresh the view. RefreshView writes these fields back from the controller on every
            // refresh.
            MyController.FirstName = txtFirstName.Text;
        }

        private void txtLastName_TextChanged(object sender, EventArgs e)
        {
            MyController.LastName = txtLastName.Text;
        }

        private void txtPhone1_TextChanged(object sender, EventArgs e)
        {
            MyController.Phone1 = txtPhone1.Text;
        }

        private void txtEmail_TextChanged(object sender, EventArgs e)
        {
            MyController.Email = txtEmail.Text;
        }

        private void txtClaimCheck_TextChanged(object sender, EventArgs e)
        {
            MyController.ClaimCheckNumber = txtClaimCheck.Text;
        }

        private void txtClaimCheck_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only allow letters, digits, '@' and '.' (and backspace) in the claim check number
            if (e.KeyChar != '@' && e.KeyChar != '.' && e.KeyChar != 8 && !Char.IsLetterOrDigit(e.KeyChar))
            {
                // Marking the key as handled drops the character before it reaches the text box,
                // so typed input cannot add other characters to the field.
                e.Handled = true;
            }
        }

        #endregion

        #region Screen Update logic

        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            // Every repaint request re-resolves the product name keys and rebuilds the
            // ordered-products rows. Language or unit changes therefore show without a full
            // RefreshView.
            SetProductName();
            RefreshOrderedProductList();
            base.OnInvalidated(e);
        }

        private void RefreshProductSelection()
        {
            // The adjusters are built before the controller checks availability and quantities.
            // Callers run RefreshView afterwards to fill in quantities and enabled states.
            CreateProductQuantityAdjusters();
            MyController.DetermineProductAvailability();
            MyController.CheckProductQuantities();
        }

        /// <summary>
        /// The quantity adjusters (name, up, quantity, down) of the print products of the page shown.
        /// </summary>
        private void CreateProductQuantityAdjusters()
        {
            // The previous page's controls are removed from the form before a new set is built, so
            // adjusters never pile up on top of each other.
            if (_productQuantityAdjusters != null)
            {
                foreach (Control control in _productQuantityAdjusters)
                {
                    Controls.Remove(control);
                }
            }
            _productQuantityAdjusters = new List<Control>();

            string[] productIDList = MyController.PrintProductIDList;
            // A page that starts past the end of the list falls back to page 0. For example, 3
            // products on page 2 with nMaxProducts 3 gives 6 >= 3. An empty list always ends up on
            // page 0 with no adjusters.
            if (_nProductPage * nMaxProducts >= productIDList.Length)
            {
                _nProductPage = 0;
            }
            // With nMaxProducts 3 on page 1, products 3 to 5 are placed at slots 0 to 2.
            for (int i = _nProductPage * nMaxProducts; i < productIDList.Length && i < (_nProductPage + 1) * nMaxProducts; i++)
            {
                CreateProductQuantityAdjuster(i - _nProductPage * nMaxProducts, productIDList[i]);
            }
            // The scroll button appears only when the products do not fit on one page.
            btnProductScroll.Visible = productIDList.Length > nMaxProducts;

            Controls.AddRange(_productQuantityAdjusters.ToArray());
            foreach (Control control in _productQuantityAdjusters)
            {
                // Each generated control is moved to the front of the z-order, so it draws above
                // the template controls it copies.
                Controls.SetChildIndex(control, 0);
            }
        }

        private void CreateProductQuantityAdjuster(int index, string productID)
        {
            // Slot n is drawn n * productQuantityAdjusterSpacing pixels to the right of the
            // template controls.
            int xOffset = index * productQuantityAdjusterSpacing;

            TransparentLabel pLabel = new TransparentLabel();
            pLabel.Location = new Point(lblProduct.Location.X + xOffset, lblProduct.Location.Y);
            pLabel.Size = lblProduct.Size;
            pLabel.Font = lblProduct.Font;
            pLabel.TextFontCategory = lblProduct.TextFontCategory;
            pLabel.TextAlign = lblProduct.TextAlign;
            pLabel.TextColorKey = lblProduct.TextColorKey;
            pLabel.TextUseParentText = lblProduct.TextUseParentText;
            pLabel.TextTrimming = lblProduct.TextTrimming;
            // The "name:", "up:", "down:" and "quantity:" prefixes are how SetProductName and
            // RefreshQuantityAdjusters tell the four controls apart. The ID after the colon is
            // what ProductIDFromTag returns.
            pLabel.Tag = "name:" + productID;
            pLabel.TextDatabaseKey = _mm.GetMetricOrEnglishKey("ProductName." + productID);

            ImageButton pUp = CloneButton(btnProductUp, "up:" + productID, xOffset);
            pUp.IdentifierForControl = "btn" + productID + "Up";
            pUp.Click += new EventHandler(productQuantityUp_Click);

            ImageButton pDown = CloneButton(btnProductDown, "down:" + productID, xOffset);
            pDown.IdentifierForControl = "btn" + productID + "Down";
            pDown.Click += new EventHandler(productQuantityDown_Click);

            TextField pTextBox = new TextField();
            pTextBox.Location = new Point(fieldProduct.Location.X + xOffset, fieldProduct.Location.Y);
            pTextBox.Size = fieldProduct.Size;
            pTextBox.DatabaseKey = fieldProduct.DatabaseKey;
            pTextBox.Font = fieldProduct.Font;
            pTextBox.TextFontCategory = fieldProduct.TextFontCategory;
            pTextBox.TextUseParentText = fieldProduct.TextUseParentText;
            pTextBox.TextAlign = fieldProduct.TextAlign;
            pTextBox.TextColorKey = fieldProduct.TextColorKey;
            pTextBox.Tag = "quantity:" + productID;
            // The quantity shows 0 until RefreshQuantityAdjusters writes the controller's value.
            pTextBox.Text = "0";

            _productQuantityAdjusters.Add(pLabel);
            _productQuantityAdjusters.Add(pUp);
            _productQuantityAdjusters.Add(pTextBox);
            _productQuantityAdjusters.Add(pDown);
        }

        /// <summary>
        /// Only position (shifted by xOffset), size, image key and tag are copied. Callers attach
        /// the Click handler themselves.
        /// </summary>
        private static ImageButton CloneButton(ImageButton original, object tag, int xOffset)
        {
            ImageButton ib = new ImageButton();
            ib.Location = new Point(original.Location.X + xOffset, original.Location.Y);
            ib.Size = original.Size;
            ib.DatabaseKey = original.DatabaseKey;
            ib.Tag = tag;
            return ib;
        }

        private static string ProductIDFromTag(object tag)
        {
            if (tag == null)
                return null;
            string tagStr = tag.ToString();
            int i = tagStr.IndexOf(':');
            // The split happens at the first colon: "up:4x6" gives "4x6", and a tag without a
            // colon is returned whole.
            return i == -1 ? tagStr : tagStr.Substring(i + 1);
        }

        private void SetProductName()
        {
            // Invalidation can happen before the first set of adjusters has been built, so there
            // may be nothing to update yet.
            if (_productQuantityAdjusters == null)
            {
                return;
            }
            foreach (Control control in _productQuantityAdjusters)
            {
                string ctrlTag = control.Tag.ToString();
                if (ctrlTag.StartsWith("name:"))
                {
                    ((TransparentLabel)control).DatabaseKey = _mm.GetMetricOrEnglishKey("ProductName." + ProductIDFromTag(ctrlTag));
                }
            }
        }

        private void RefreshQuantityAdjusters(string productIDFilter)
        {
            foreach (Control control in _productQuantityAdjusters)
            {
                string ctrlTag = control.Tag.ToString();
                string id = ProductIDFromTag(ctrlTag);
                // A null filter updates every product. Otherwise only the four controls of the
                // matching product are touched.
                if (productIDFilter != null && !id.Equals(productIDFilter))
                {
                    continue;
                }
                if (ctrlTag.StartsWith("quantity:"))
                {
                    ((TextField)control).Text = MyController.GetProductQuantity(id).ToString();
                }
                else if (ctrlTag.StartsWith("up:"))
                {
                    // nothing more of a photo ID order
                    control.Enabled = MyController.CanIncreaseQuantity(id) && !MyController.PhotoIDInOrder;
                }
                else if (ctrlTag.StartsWith("down:"))
                {
                    control.Enabled = MyController.CanDecreaseQuantity(id);
                }
            }
        }

        /// <summary>
        /// Shows the input source buttons the station has the devices for, one beside the other.
        /// </summary>
        private void CheckInputScanners()
        {
            bool batchScannerOK = _batchscanhelper.IsScannerHealthy;
            bool prescannerOK = _flatbedscanhelper.IsScannerHealthy;
            // The scan button is offered when either the batch scanner or the flatbed prescanner
            // is healthy.
            btnFlatbedScan.Visible = batchScannerOK || prescannerOK;
            if (!btnFlatbedScan.Visible && MyController.InputSource == InputSource.FlatbedScan)
            {
                // A scan source without a working scanner falls back to Electronic, which
                // RefreshView highlights as the digital button.
                MyController.InputSource = InputSource.Electronic;
            }

            btnProject.Visible = MyController.IsProjectInputEnabled;

            int i = 0;
            foreach (ImageButton button in new ImageButton[] { btnDigital, btnArchive, btnFlatbedScan, btnProject })
            {
                // Hidden buttons are also disabled, so they cannot be triggered while invisible.
                button.Enabled = button.Visible;
                if (button.Visible)
                {
                    // Visible buttons fill the slots in _inputSourceLocs in order. For example,
                    // with the scan button hidden, the project button takes slot 2 instead of slot
                    // 3.
                    button.Location = _inputSourceLocs[i++];
                }
            }
        }

        /// <summary>
        /// These are the left edges of the more-products buttons' designer positions, sorted left
        /// to right. They are captured once, because later refreshes move the buttons.
        /// </summary>
        private List<int> _moreProductsSlots;

        /// <summary>
        /// Shows the more products the controller offers, one beside the other in the more products row.
        /// </summary>
        private void RefreshMoreProducts()
        {
            // Each row holds a button, its label, and the button again when the controller shows
            // that product, or null when it does not.
            Control[,] moreProducts = new Control[,] {
                { btnPictureCD, lblPictureCD, MyController.PictureCDVisible ? btnPictureCD : null },
                { btnRetailCD, lblRetailCD, MyController.RetailerCDVisible ? btnRetailCD : null },
                { btnDVDArchive, lblDVDArchive, MyController.DVDArchiveVisible ? btnDVDArchive : null },
                { btnDVDCover, lblDVDCover, MyController.DVDCoverPrintVisible ? btnDVDCover : null },
                { btnCDIndexPrint, lblCDIndexPrint, MyController.CDIndexPrintVisible ? btnCDIndexPrint : null },
                { btn5InchPrint, lbl5InchPrint, MyController.FiveInchPrintVisible ? btn5InchPrint : null },
                { btnSquarePrints, lblSquarePrints, MyController.SquarePrintsVisible ? btnSquarePrints : null },
                { btnPosterPrint, lblPosterPrint, MyController.PosterVisible ? btnPosterPrint : null },
                { btnPhotoID, lblPhotoID, MyController.PhotoIDVisible ? btnPhotoID : null },
                { btnFileExport, lblFileExport, MyController.FileExportOffered ? btnFileExport : null },
                { btnEnlargement, lblEnlargement, MyController.EnlargementVisible ? btnEnlargement : null } };

            // the slots of the row: where the designer put the buttons, left to right
            if (_moreProductsSlots == null)
            {
                // This is only filled on the first call, before any button has moved, so the slots
                // are the designer positions.
                _moreProductsSlots = new List<int>();
                for (int i = 0; i < moreProducts.GetLength(0); i++)
                {
                    _moreProductsSlots.Add(moreProducts[i, 0].Left);
                }
                _moreProductsSlots.Sort();
            }
            List<int> slots = _moreProductsSlots;

            int slot = 0;
            for (int i = 0; i < moreProducts.GetLength(0); i++)
            {
                Control button = moreProducts[i, 0];
                Control label = moreProducts[i, 1];
                bool visible = moreProducts[i, 2] != null;
                button.Visible = visible;
                label.Visible = visible;
                if (visible)
                {
                    // Visible products take slots in table order, not designer order, and the
                    // label moves by the same amount as its button. For example, if only Retail CD
                    // and Photo ID are shown, they take the two leftmost slots.
                    int dx = slots[slot++] - button.Left;
                    button.Left += dx;
                    label.Left += dx;
                }
            }
            // The row's title and background appear only when at least one product is shown.
            lblMoreProducts.Visible = MoreProducts_imageBox.Visible = slot > 0;
        }

        private void RefreshView()
        {
            RefreshView(null);
        }

        private void RefreshView(string productIDFilter)
        {
            try
            {
                // The settings button needs an input source to be chosen first.
                btnModify.Enabled = !(InputSource.Unknown == MyController.InputSource);
                btnStart.Enabled = MyController.CanStartOrder();
                btnRecall.Enabled = MyController.HasRecallInfo;

                // When promised time is enabled, the order-number field and its labels are hidden.
                bool orderNumberShown = !SetupPCMHelper.EnablePromisedTime;
                txtOrderNumber.Visible = orderNumberShown;
                editOrderNumber.Visible = orderNumberShown;
                lblOrderNumber.Visible = orderNumberShown;
                // The field is written only when it differs from the controller's value, with null
                // treated as empty. This keeps RefreshView from rewriting the text being typed and
                // from triggering the validation handler again.
                if (orderNumberShown && txtOrderNumber.Text != (MyController.OrderNumber ?? ""))
                {
                    txtOrderNumber.Text = MyController.OrderNumber;
                }

                btnEnablePreview.Checked = MyController.Preview;
                lblProducts.Visible = OrderedProductList_SmoothScrollBox.Visible = MyController.IsOrderedProductListVisible;

                btnWhiteBorders.Visible = lblWhiteBorders.Visible = MyController.WhiteBordersOffered;
                if (!MyController.WhiteBordersOffered)
                {
                    btnWhiteBorders.Checked = false;
                    // White borders that are not offered are also cleared in the controller, so a
                    // hidden option cannot stay requested.
                    MyController.WhiteBordersRequested = false;
                }
                else
                {
                    // no white borders without prints to put them on
                    btnWhiteBorders.Enabled = MyController.WhiteBorderPrintsInOrder;
                    btnWhiteBorders.Checked = MyController.WhiteBorderPrintsInOrder && MyController.WhiteBordersRequested;
                }

                btnFullImage.Visible = lblFullImage.Visible = MyController.FullImageVisible;
                btnFullImage.Enabled = MyController.FullImageAvailable;
                btnFullImage.Checked = MyController.FullImageAvailable && MyController.FullImageRequested;

                bool finishes = MyController.OfferPrintFinishOptions;
                btnGlossyFinish.Visible = btnSatinFinish.Visible = lblGlossyFinish.Visible = lblSatinFinish.Visible = finishes;
                if (finishes)
                {
                    btnGlossyFinish.Enabled = btnSatinFinish.Enabled = !MyController.DisablePrintFinishOptions;
                    btnGlossyFinish.Checked = MyController.PrintFinishOrdered == MediaSurface.Glossy;
                    btnSatinFinish.Checked = MyController.PrintFinishOrdered == MediaSurface.Satin;
                }
                else
                {
                    // Without finish options the controller is reset to glossy on every refresh.
                    MyController.PrintFinishOrdered = MediaSurface.Glossy;
                }

                txtFirstName.Text = MyController.FirstName;
                txtLastName.Text = MyController.LastName;
                txtEmail.Text = MyController.Email;
                txtPhone1.Text = MyController.Phone1;
                txtClaimCheck.Text = MyController.ClaimCheckNumber;

                bool indexPrints = MyController.AnyIndexPrintAvailable;
                // A DVD archive counts like a CD for the CD index print.
                bool cdOrdered = MyController.CDOrdered || MyController.DVDArchiveOrdered;
                btnIndexPrint.Enabled = indexPrints;
                btnIndexPrint.Checked = indexPrints && MyController.IndexPrintOrdered;
                btnCDIndexPrint.Enabled = indexPrints && cdOrdered;
                btnCDIndexPrint.Checked = indexPrints && cdOrdered && MyController.CDIndexPrintOrdered;
                // The DVD cover print needs a DVD archive in the order, as well as index prints
                // being available.
                btnDVDCover.Enabled = indexPrints && MyController.DVDArchiveOrdered;
                btnDVDCover.Checked = indexPrints && MyController.DVDArchiveOrdered && MyController.DVDCoverPrintOrdered;
                // Index prints are hidden for the iKiosk source.
                btnIndexPrint.Visible = lblIndexPrint.Visible = MyController.InputSource != InputSource.iKiosk;
                btnDVDArchive.Checked = MyController.DVDArchiveOrdered;
                btnPictureCD.Checked = MyController.CDOrdered && MyController.PictureCDOrdered;

                InputSource source = MyController.InputSource;
                // Two sources share one button each: Electronic lights the digital button, ICA the
                // archive button, and iKiosk the project button.
                btnDigital.Hilighted = source == InputSource.Digital || source == InputSource.Electronic;
                btnArchive.Hilighted = source == InputSource.Archive || source == InputSource.ICA;
                btnFlatbedScan.Hilighted = source == InputSource.FlatbedScan;
                btnProject.Hilighted = source == InputSource.Project || source == InputSource.iKiosk;

                lblPrintSize.TextDatabaseKey = MyController.PrintSizeLabelKey;
                SetProductName();

                // The quantities, the ordered list and the settings pane depend on the state set
                // above, so they are refreshed after it.
                RefreshQuantityAdjusters(productIDFilter);
                RefreshOrderedProductList();
                RefreshOrderSettingsPane();

                // the more products row last: what it offers asks the destinations' and devices' helpers
                RefreshMoreProducts();
                btnPosterPrint.Enabled = MyController.PosterOffered;
                // The active or inactive image shows whether the product is already in the order;
                // Enabled shows whether it can be added.
                btnPosterPrint.DatabaseKey = MyController.PosterInOrder ? "MoreProducts.DualState.Active" : "MoreProducts.DualState.Inactive";
                btnPhotoID.Enabled = MyController.PhotoIDOffered;
                btnPhotoID.DatabaseKey = MyController.PhotoIDInOrder ? "MoreProducts.DualState.Active" : "MoreProducts.DualState.Inactive";
                btn5InchPrint.Enabled = MyController.FiveInchPrintOffered;
                btn5InchPrint.DatabaseKey = MyController.FiveInchPrintInOrder ? "MoreProducts.DualState.Active" : "MoreProducts.DualState.Inactive";
                btnSquarePrints.Enabled = MyController.SquarePrintsOffered;
                btnSquarePrints.DatabaseKey = MyController.SquarePrintsInOrder ? "MoreProducts.DualState.Active" : "MoreProducts.DualState.Inactive";
                btnEnlargement.Enabled = MyController.EnlargementOffered;
                btnEnlargement.DatabaseKey = MyController.EnlargementInOrder ? "MoreProducts.DualState.Active" : "MoreProducts.DualState.Inactive";

                // Only keep the Checked state when the option is offered.
                if (MyController.FileExportOffered)
                {
                    btnFileExport.Checked = MyController.FileExportRequested;
                }
                else
                {
                    MyController.FileExportRequested = false;
                }


                // a photo ID order takes nothing else
                if (MyController.PhotoIDInOrder)
                {
                    // This runs after every Enabled value above, so a photo ID order overrides
                    // them.
                    foreach (Control control in new Control[] { btnPosterPrint, btn5InchPrint, btnSquarePrints, btnEnlargement, btnFileExport, btnIndexPrint, btnPictureCD, btnCDIndexPrint, btnDVDArchive })
                    {
                        control.Enabled = false;
                    }
                }
            }
            catch (Exception exc)
            {
                // An exception stops the refresh part-way and is only logged, so controls after
                // the failing step keep their old state.
                m_log.LogErr("An error occurred while refreshing the view. {0}", exc.ToString());
            }
        }

        private void RefreshOrderedProductList()
        {
            // The list is rebuilt from scratch on each call, one row per ordered product ID.
            OrderedProductList_SmoothScrollBox.RemoveAllRows();
            int rowNum = 0;
            foreach (string rawProductID in MyController.OrderedProductIDList)
            {
                string productName = rawProductID;
                if (ProductSetupHelper.Instance.IsCDproduct(rawProductID) && MyController.CDTypeOrdered == DPSCDType.Shoebox)
                {
                    // With the Shoebox CD type, every CD product is listed under the name
                    // "Shoebox", without a media suffix.
                    productName = "Shoebox";
                }

                // the product name may include the media key
                string productMediaKey = "";
                if (productName.Contains("|"))
                {
                    // An ID such as "4x6|Media.Lustre" is split at the first '|' into the name key
                    // "4x6" and the media key "Media.Lustre". The media key's text is then added
                    // after the name.
                    productName = productName.Substring(0, productName.IndexOf("|"));
                    productMediaKey = rawProductID.Substring(rawProductID.IndexOf("|") + 1);
                }

                string productNameText = _mm.GetTextString(_mm.GetMetricOrEnglishKey(productName));
                if (productMediaKey.Length > 0)
                {
                    productNameText += " " + _mm.GetTextString(productMediaKey);
                }
                if (productNameText != null && productNameText.Length > PRODUCT_LIST_NAME_MAX_FOR_TRUNCACTION)
                {
                    // Names longer than the limit keep that many characters, followed by the
                    // truncation suffix.
                    productNameText = productNameText.Substring(0, PRODUCT_LIST_NAME_MAX_FOR_TRUNCACTION) + PRODUCT_LIST_NAME_TRUNCACTION_SUFFIX;
                }

                TransparentLabel labelForProduct = new TransparentLabel();
                labelForProduct.Size = new Size(360, 27);
                labelForProduct.FontCategory = TextCategory.Value;
                labelForProduct.TextAlign = ContentAlignment.MiddleLeft;
                labelForProduct.Text = productNameText;

                TransparentLabel labelForQuantity = new TransparentLabel();
                labelForQuantity.Size = new Size(45, 27);
                labelForQuantity.FontCategory = TextCategory.Value;
                labelForQuantity.TextAlign = ContentAlignment.MiddleLeft;
                // Each row pairs the product name with its current quantity from the controller.
                labelForQuantity.Text = MyController.GetProductQuantity(rawProductID).ToString();

                OrderedProductList_SmoothScrollBox.AddControls(new ArrayList { labelForProduct, labelForQuantity }, rowNum++);
            }
        }

        private void RefreshOrderSettingsPane()
        {
            ssb_ordersettingspane.RemoveAllRows();
            // The settings shown depend on the current input source.
            List<SettingsListItem> mySettingList = FormOrderSettingsController.CreateSettingList(MyController.InputSource);
            for (int i = 0; i < mySettingList.Count; i++)
            {
                TransparentLabel label2Add = new TransparentLabel();
                label2Add.Size = new Size(270, 27);
                label2Add.FontCategory = TextCategory.Value;
                label2Add.TextAlign = ContentAlignment.TopLeft;
                label2Add.DatabaseKey = mySettingList[i].Header;

                TransparentLabel field2Add = new TransparentLabel();
                field2Add.Size = new Size(285, 27);
                field2Add.FontCategory = TextCategory.Value;
                field2Add.TextAlign = ContentAlignment.TopLeft;
                field2Add.TextColorKey = "Text.Value";
                bool enabled = true;
                foreach (object setting in mySettingList[i].Settings)
                {
                    // The first checked setting gives the value's key and decides whether the row
                    // is shown. If none is checked, the row is shown with no value key.
                    Setting s = setting as Setting;
                    if (s != null && s.Checked)
                    {
                        enabled = s.Enabled;
                        field2Add.DatabaseKey = s.Name;
                        break;
                    }
                }
                if (enabled)
                {
                    // The row number is the item's position in the list. Rows for disabled
                    // settings are skipped without renumbering the rows that follow.
                    ssb_ordersettingspane.AddControls(new ArrayList { label2Add, field2Add }, i);
                }
            }
        }

        #endregion
    }
}
