/*
 * Runs an order-review screen that loads a shopping cart on a background thread while a timer
 * animates a please-wait label, then returns to the UI thread to fill an eight-row product list,
 * the priority text and the print options. Button handlers change controller settings or the
 * `_accepted` flags in `m_ProdList`, then call `RefreshView`. `RefreshView` rebuilds enabled and
 * checked states from those flags and from the controller. Rows scroll by the offset
 * `m_nCurrentTopProd`, which `SetProductNames` maps onto list entries. `m_nOriginalPriority` holds
 * a sentinel so the priority is captured once per order; Start and Cancel reset it.
 */
using System;
using System.Windows.Forms;
using System.Timers;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.DPS.GUIComponents;
using Velneto.DPS.AppObjects;
using Velneto.DPS.Preview2;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.DPS.EnterOrder
{
    public partial class FormMakeoverOrderXL :
        FormDPSBaseXL,
        IKioskViewTransition,
        IKioskViewTransition2
    {

        #region Designer crapola

        #endregion

        /// <summary>
        /// Sentinel meaning no original priority is captured yet. `FinishLoading` reads
        /// `MyController.SelectedPriority` only while the field holds this value. Start and Cancel
        /// put it back so the next order captures its own priority.
        /// </summary>
        private const int UninitializedPriority = -99;

        #region KioskViewTransition Members - Background shopping cart load

        /// <summary>
        /// Entry point when the view is shown. It locks Start and Cancel, starts the please-wait
        /// animation and blanks the rows left from any earlier order. It then starts `LoadSC` on a
        /// new thread so the form stays responsive while the cart loads.
        /// </summary>
        public void KioskViewActivated()
        {
            // Resets the flag to success for this load. Otherwise a failure from an earlier
            // activation would keep `RefreshView` returning early.
            m_bShoppingCartLoadSuccessful = true;
            btnStart.Enabled = false;
            btnCancel.Enabled = false;
            // First frame of the please-wait text. `timer1_Elapsed` advances it from here.
            _pleasewaitstep = 1;
            timer1.Start();
            labelPleaseWait.Visible = true;
            BlankOutControls();

            m_log.LogInfo("Creating background thread.");
            // Besides running the load, this reference acts as a marker. `FinishLoading` and
            // `btnCancel_Click` set it to null to record that the load has ended or been
            // cancelled.
            _backgroundCartLoadMinion = new System.Threading.Thread(new System.Threading.ThreadStart(LoadSC));
            _backgroundCartLoadMinion.Name = "PAT BackgroundCopyMinion Thread";
            _backgroundCartLoadMinion.Priority = System.Threading.ThreadPriority.Normal;
            _backgroundCartLoadMinion.Start();
        }

        /// <summary>
        /// Thread procedure for the cart load. `FinishLoading` runs after success and after an
        /// ordinary failure, so the screen always leaves its waiting state. An abort caused by
        /// Cancel is only logged, because Cancel has already cleared the thread reference and taken
        /// over.
        /// </summary>
        private void LoadSC()
        {
            try
            {
                m_bShoppingCartLoadSuccessful = MyController.EnteringForm();
                FinishLoading();
            }
            catch (System.Threading.ThreadAbortException)
            {
                m_log.LogInfo("FormMakeoverOrder background load thread aborted.");
            }
            catch (Exception ex)
            {
                m_log.LogErr("FormMakeoverOrder background load thread exception. " + ex.StackTrace + ex.Message);
                // Forces the failure branch in `FinishLoading`, which shows the load-failure
                // dialog instead of filling the product list.
                m_bShoppingCartLoadSuccessful = false;
                // `FinishLoading` can itself throw, for example while marshalling to the form.
                // This inner catch keeps that exception inside the thread procedure and logs it.
                try
                {
                    FinishLoading();
                }
                catch (Exception finishEx)
                {
                    m_log.LogErr("FormMakeoverOrder could not finish background load. " + finishEx.StackTrace + finishEx.Message);
                }
            }
        }

        //delegate is used by FinishLoading to marshal back to the main thread.
        public delegate void FinishLoadingHandler();

        /// <summary>
        /// Re-calls itself through `Invoke` when reached from the background thread, so everything
        /// below runs on the UI thread. `Invoke` is synchronous, so the loader thread waits until
        /// this finishes.
        /// </summary>
        private void FinishLoading()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new FinishLoadingHandler(this.FinishLoading));
                return;
            }
            // Makes the method run at most once per load. If Cancel has already nulled the thread
            // field, a late call from the loader does nothing.
            if (_backgroundCartLoadMinion == null)
            {
                return; // already destroyed.
            }
            _backgroundCartLoadMinion = null; // flag as destroyed

            // Failure path: stops the animation and re-enables Cancel only. Start stays disabled
            // from activation, and the modal dialog shows the failure text.
            if (m_bShoppingCartLoadSuccessful == false)
            {
                timer1.Stop();
                labelPleaseWait.Visible = false;
                btnCancel.Enabled = true;
                APEXMessageBox messageBox = new APEXMessageBox();
                messageBox.BackgroundDatabaseKey = "DialogXL.Background.Alert";
                messageBox.MessageDatabaseKey = "FormMakeoverOrder.ShoppingCartLoadFailure";
                messageBox.LabelDatabaseKeys = "Common.OK";
                messageBox.ButtonDatabaseKeys = "DialogXL.Button.OK";
                messageBox.TopMost = true;
                messageBox.ShowDialog();
                return;
            }

            // Success path: Cancel becomes available again before the base activation logic and
            // the list setup run.
            btnCancel.Enabled = true;
            ViewActivated();

            EnterOrderConfigHelper enterorderconfig = new EnterOrderConfigHelper();
            m_DestinationInfoHelper.GetDestinationMaxCapabilites();

            // Scrolls back to the first product so a new cart never opens partway down the list.
            m_nCurrentTopProd = 0;
            // Each entry is a group of items. The group's name comes from item 0's `_productName`,
            // and its displayed quantity and accept state come from all its items.
            m_ProdList = MyController.GetProductListandQuantities();

            timer1.Stop();
            labelPleaseWait.Visible = false;
            // Captures the priority only while the sentinel is present. If the view is activated
            // again before Start or Cancel, a priority already changed with `btnPriority2`, say
            // from 3 to 6, does not overwrite the original 3.
            if (m_nOriginalPriority == UninitializedPriority)
            {
                m_nOriginalPriority = MyController.SelectedPriority;
            }
            // Shows the captured original priority before `RefreshView` syncs the priority toggle
            // to the currently selected one.
            SetPriorities();
            RefreshView();

            
        }

        public override void KioskViewSuspended()
        {
            base.KioskViewSuspended();
        }

        /// <summary>
        /// Returning to this view does not reload the cart. It only refreshes the priority text
        /// before the base class handles reactivation.
        /// </summary>
        public override void KioskViewReActivated()
        {
            SetPriorities();
            base.KioskViewReActivated();
        }

        #endregion

        #region Button Events

        /// <summary>
        /// Resets the sentinel so the next order captures its priority again. The drop-list index
        /// is sent only when the list is visible, which `RefreshView` allows only for local
        /// digital-capture orders with image-processing changes enabled. The list handed to `Start`
        /// carries the `_accepted` flags set through the rows.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            m_nOriginalPriority = UninitializedPriority;
            if(dropListImgProcOptions.Visible)
            {
                MyController.SetSelectedImageProcessingOptionIndex(dropListImgProcOptions.SelectedIndex);
            }
            MyController.Start(m_ProdList);
        }

        /// <summary>
        /// Resets the priority sentinel, stops any load still running, then has the controller drop
        /// the partly loaded cart and cancel.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            m_nOriginalPriority = UninitializedPriority;

            try
            {
                // Clearing the field after `Abort` also turns any `FinishLoading` call still
                // queued from the loader into a no-op. Exceptions from the abort are logged so the
                // controller cancel below still runs.
                if(null != _backgroundCartLoadMinion)
                {
                    _backgroundCartLoadMinion.Abort();
                    _backgroundCartLoadMinion = null;
                }
            }
            catch (Exception ex)
            {
                m_log.LogErr("Exception occured trying to cancel makeover load. " + ex.Message + ex.StackTrace);
            }
            MyController.CancelLoadCartFromBOs();
            MyController.Cancel();
        }

        /// <summary>
        /// The toggle's `Tag` holds a priority number as text; `btnPriority2` uses "6". Checking it
        /// selects that value and unchecking restores `m_nOriginalPriority`: with an original of 3,
        /// check gives 6 and uncheck gives 3 again. A non-numeric `Tag` makes `int.Parse` throw,
        /// and that is logged.
        /// </summary>
        private void btnPriority_Click(object sender, EventArgs e)
        {
            ImageToggleButton itb = sender as ImageToggleButton;
            if (itb == null)
            {
                return;
            }

            try
            {
                int val = int.Parse(itb.Tag.ToString());
                if (itb.Checked)
                {
                    MyController.SelectedPriority = val;
                }
                else
                {
                    MyController.SelectedPriority = m_nOriginalPriority;
                }
                CheckPriorityButtons(MyController.SelectedPriority);
            }
            catch (Exception ex)
            {
                m_log.LogErr("Exception caught trying to select priority. " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Syncs `btnPriority2` alone: it is checked exactly when its `Tag` value equals `prioval`.
        /// </summary>
        private void CheckPriorityButtons(int prioval)
        {
            try
            {
                if (int.Parse(btnPriority2.Tag.ToString()) == prioval)
                {
                    btnPriority2.Checked = true;
                }
                else
                {
                    btnPriority2.Checked = false;
                }
            }
            catch (Exception ex)
            {
                m_log.LogErr("Error caught trying to figure out priority. " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// `Tag` holds the product name that `SetProductNames` put on this row. Every item of each
        /// group whose first item has that name is set to the button's checked state. `RefreshView`
        /// then recomputes Start and the option controls from the new flags.
        /// </summary>
        private void btnAcceptProd_Click(object sender, EventArgs e)
        {
            ImageToggleButton itb = sender as ImageToggleButton;
            if (itb == null)
            {
                return;
            }
            string prodname = itb.Tag.ToString();
            for (int i = 0; i < m_ProdList.Count; i++)
            {
                if (m_ProdList[i] == null)
                {
                    continue;
                }
                // Groups that are null or have a null first item carry no name to match, so they
                // are skipped.
                if (m_ProdList[i][0] == null)
                {
                    continue;
                }
                if (m_ProdList[i][0]._productName == prodname)
                {
                    var foo = m_ProdList[i];
                    for (int j = 0; j < foo.Count; j++)
                    {
                        if (itb.Checked)
                        {
                            foo[j]._accepted = true;
                        }
                        else
                        {
                            foo[j]._accepted = false;
                        }
                    }
                }
            }
            RefreshView();

        }

        private void btnPreviewProd_Click(object sender, EventArgs e)
        {
            ImageButton ib = sender as ImageButton;
            if (ib == null)
            {
                return;
            }
            // Looks up the group whose first item has this row's name. `FindIndex` yields -1 when
            // none matches, and that value goes to `Preview` unchanged.
            MyController.Preview(m_ProdList.FindIndex(p => p != null && p[0] != null && p[0]._productName == ib.Tag.ToString()));
        }

        private void btnEnableRedEye_Click(object sender, EventArgs e)
        {
            // Each option toggle writes its state to the controller and then refreshes.
            // `RefreshView` reads the value back, so the button shows what the controller holds.
            MyController.RedEye = btnEnableRedEye.Checked;
            RefreshView();
        }

        private void btnEnableWhiteBorder_Click(object sender, EventArgs e)
        {
            MyController.WhiteBorder = btnEnableWhiteBorder.Checked;
            RefreshView();
        }

        private void btnEnableFrontPrint_Click(object sender, EventArgs e)
        {
            MyController.FrontPrint = btnEnableFrontPrint.Checked;
            RefreshView();
        }

        private void btnGlossy_Click(object sender, EventArgs e)
        {
            // Glossy and Satin act as a radio pair. Only `PrintFinish` is set here, and
            // `RefreshView` checks whichever button matches it.
            MyController.PrintFinish = MediaSurface.Glossy;
            RefreshView();
        }

        private void btnSatin_Click(object sender, EventArgs e)
        {
            MyController.PrintFinish = MediaSurface.Satin;
            RefreshView();
        }

        /// <summary>
        /// Scrolls up one row, stopping at the first product.
        /// </summary>
        private void AlarmTextUp_Click(object sender, EventArgs e)
        {
            if (m_nCurrentTopProd > 0)
            {
                m_nCurrentTopProd--;
            }
            RefreshView();
        }

        /// <summary>
        /// Scrolls down one row while a full page of eight still fits below. With 11 products the
        /// top row can be 0 to 3.
        /// </summary>
        private void AlarmTextDown_Click(object sender, EventArgs e)
        {
            if (m_nCurrentTopProd < m_ProdList.Count - 8)
            {
                m_nCurrentTopProd++;
            }
            RefreshView();
        }

        #endregion


        #region Screen Update logic

        /// <summary>
        /// Hide non-relevant Lists
        /// Update the displayed slider position
        /// Update the scrollbar buttons enabled state
        /// </summary>
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            // Re-syncs the rows on every invalidation, before the base class handles the repaint.
            SetProductNames();
            base.OnInvalidated(e);
        }

        /// <summary>
        /// `InitializeComponent` sets `SynchronizingObject` to this form, so this runs on the UI
        /// thread every 250 ms. Steps cycle 1 to 5, giving keys "FormMakeoverOrder.PleaseWait1" to
        /// "FormMakeoverOrder.PleaseWait5". Cancel is re-polled on each tick while loading.
        /// </summary>
        private void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            _pleasewaitstep++;
            if (_pleasewaitstep > 5)
                _pleasewaitstep = 1;
            labelPleaseWait.DatabaseKey = "FormMakeoverOrder.PleaseWait" + _pleasewaitstep;
            btnCancel.Enabled = MyController.EnableCancel();
        }

        private void SetPriorities()
        {
            PickupOptionsHelper pickupoptions = new PickupOptionsHelper();
            // Shows the original priority, not the one the toggle has selected.
            txtPriority.DatabaseKey = pickupoptions.GetPriorityString(m_nOriginalPriority);
        }



        /// <summary>
        /// Fills the eight fixed rows: row i shows group `m_nCurrentTopProd + i`, and rows past the
        /// end of the list are hidden. It also sets the scroll buttons and moves the slider. Any
        /// exception is logged, leaving the rows as they were.
        /// </summary>
        private void SetProductNames()
        {
            try
            {
                if (m_ProdList != null)
                {
                    int nTheCount = m_ProdList.Count;

                    for (int i = 0; i < 8; i++)
                    {
                        if (i + m_nCurrentTopProd >= nTheCount)
                        {
                            m_ProdListText[i].Visible = false;
                            m_ProdListQty[i].Visible = false;
                            m_ProdListAccepted[i].Visible = false;
                            m_ProdListPreview[i].Visible = false;
                        }
                        else
                        {
                            m_ProdListText[i].Visible = true;
                            m_ProdListQty[i].Visible = true;
                            m_ProdListAccepted[i].Visible = true;
                            m_ProdListPreview[i].Visible = true;

                            // currprod = displayed index + currtopprod
                            int currprod = m_nCurrentTopProd + i;

                            if (m_ProdList[currprod] != null)
                            {
                                if (m_ProdList[currprod][0] != null)
                                {
                                    string prodname = m_ProdList[currprod][0]._productName;
                                    // The name goes into both button tags because the accept and
                                    // preview handlers find their group by this string.
                                    m_ProdListPreview[i].Tag = prodname;
                                    m_ProdListAccepted[i].Tag = prodname;
                                    m_ProdListText[i].DatabaseKey = _mm.GetMetricOrEnglishKey(prodname);


                                    // Quantity adds up items that are accepted or not yet
                                    // previewed, leaving out only items previewed and not
                                    // accepted. For items of 2 (accepted), 3 (previewed, not
                                    // accepted) and 1 (unpreviewed), it shows 3 and the row is
                                    // checked. The row is checked when any one item is accepted.
                                    int pendingqty = 0;
                                    bool accepted = false;
                                    for (int j = 0; j < m_ProdList[currprod].Count; j++)
                                    {
                                        if (m_ProdList[currprod][j]._accepted)
                                        {
                                            // count only accepted
                                            pendingqty += m_ProdList[currprod][j]._currentqty;
                                            accepted = true; // any of them are accepted
                                        }
                                        else if (!m_ProdList[currprod][j]._previewed)
                                        {
                                            // the items that havent been previewed count towards the not accepted quantity. It doesnt make a difference though since no job was created for it.
                                            pendingqty += m_ProdList[currprod][j]._currentqty;
                                        }
                                    }
                                    m_ProdListQty[i].DatabaseKey = "" + pendingqty;
                                    m_ProdListAccepted[i].Checked = accepted;
                                }
                            }

                        }
                    }

                    // Eight or fewer products fit on one page, so the slider is disabled. The up
                    // and down checks below still decide the arrow buttons.
                    if (nTheCount <= 8)
                    {
                        AlarmTextDown.Enabled = false;
                        AlarmTextUp.Enabled = false;
                        AlarmTextSlider.Enabled = false;
                    }
                    else
                    {
                        AlarmTextSlider.Enabled = true;
                    }

                    if (m_nCurrentTopProd > 0)
                    {
                        AlarmTextUp.Enabled = true;
                    }
                    else
                    {
                        AlarmTextUp.Enabled = false;
                    }

                    if (m_nCurrentTopProd < (nTheCount - 8))
                    {
                        AlarmTextDown.Enabled = true;
                    }
                    else
                    {
                        AlarmTextDown.Enabled = false;
                    }

                    // Number of scroll positions past the first page. The slider moves only when
                    // it is positive.
                    int nRange = nTheCount - 8;

                    // Now move the slider
                    if (nRange > 0)
                    {
                        // Top of the slider's travel: the bottom of the up arrow, 230 + 64 = 294
                        // with the layout in `InitializeComponent`.
                        int nMinp = AlarmTextUp.Location.Y + AlarmTextUp.Size.Height;

                        if (m_nCurrentTopProd == 0)
                        {
                            AlarmTextSlider.Location = new System.Drawing.Point(AlarmTextSlider.Location.X, nMinp);
                        }
                        else
                        {
                            // Splits the travel evenly across `nRange` steps. With the down arrow
                            // at 697 and a slider 55 high, the span is 697 - 55 - 294 = 348. With
                            // 12 products, `nRange` is 4 and the step is 87, so top row 2 puts the
                            // slider at 294 + 174 = 468 and top row 4 at 642. Integer division can
                            // leave the last position a few pixels short.
                            int nIncrement = (AlarmTextDown.Location.Y - AlarmTextSlider.Size.Height - nMinp) / nRange;
                            int newy = nMinp + (m_nCurrentTopProd * nIncrement);
                            AlarmTextSlider.Location = new System.Drawing.Point(AlarmTextSlider.Location.X, newy);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                m_log.LogErr("Exception caught updating product list: " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns the screen to its loading state. Rows and conditional options are hidden, text
        /// is set to a single space, and the image-processing items are cleared. `RefreshView`
        /// shows only what the loaded order allows.
        /// </summary>
        private void BlankOutControls()
        {

            // hide products controls
            for (int i = 0; i < 8; i++)
            {
                m_ProdListText[i].Visible = false;
                m_ProdListQty[i].Visible = false;
                m_ProdListAccepted[i].Visible = false;
                m_ProdListPreview[i].Visible = false;
            }

            txtPriority.Text = " ";
            txtPriority.DatabaseKey = " ";
            txtEmail.Text = " ";
            txtFirstName.Text = " ";
            txtLastName.Text = " ";
            txtOrderID.Text = " ";
            txtPhone.Text = " ";
            lblInputSetting1.DatabaseKey = " ";
            txtInputSource.DatabaseKey = " ";
            AlarmTextDown.Enabled = false;
            AlarmTextUp.Enabled = false;
            AlarmTextSlider.Enabled = false;
            btnEnableFrontPrint.Visible = false;
            lblFrontPrint.Visible = false;
            btnGlossy.Visible = false;
            btnSatin.Visible = false;
            lblGlossy.Visible = false;
            lblSatin.Visible = false;
            lblPrintFinishHeader.Visible = false;
            dropListImgProcOptions.Visible = false;
            dropListImgProcOptions.ListItemDBKeys.Clear();
            lblDropListImgProcOptions.Visible = false;
        }




        /// <summary>
        /// Rebuilds every dependent control from `m_ProdList` and the controller. It does nothing
        /// after a failed load, and logs any exception instead of letting it escape a click
        /// handler.
        /// </summary>
        private void RefreshView()
        {

            try
            {
                if (!m_bShoppingCartLoadSuccessful)
                {
                    return;
                }

                // Runs first so each row's accept checkbox is current before the preview-button
                // loop below reads it.
                SetProductNames();

                bool bAtLeastOneAccepted = false;

                bool bAtLeastOneWB = false;
                bool bAtLeastOneFP = false;
                bool bAtLeastOneAltFinish = false;
                // Scans every item, including those scrolled out of view. An option becomes
                // enabled when at least one accepted product supports it, and Start is enabled
                // only when some item is accepted.
                for (int i = 0; i < m_ProdList.Count; i++)
                {
                    for (int j = 0; j < m_ProdList[i].Count; j++)
                    {
                        if (m_ProdList[i][j]._accepted == true)
                        {
                            string productname = m_ProdList[i][j]._productName;
                            if (MyController.IsProductAlternativeSurfaceable(productname))
                            {
                                bAtLeastOneAltFinish = true;
                            }
                            if (MyController.IsProductFrontPrintable(productname))
                            {
                                bAtLeastOneFP = true;
                            }
                            if (MyController.IsProductWhiteBorderable(productname))
                            {
                                bAtLeastOneWB = true;
                            }
                            bAtLeastOneAccepted = true;
                        }
                    }
                }

                btnCancel.Enabled = MyController.EnableCancel();
                btnStart.Enabled = bAtLeastOneAccepted;

                txtOrderID.Text = MyController.OrderNumber;
                txtInputSource.DatabaseKey = "FormMakeover.Source." + MyController.InputSource;
                txtFirstName.Text = MyController.FirstName;
                txtLastName.Text = MyController.LastName;
                txtEmail.Text = MyController.Email;
                txtPhone.Text = MyController.Phone1;


                // Configuration decides whether the finish controls appear at all. Accepted
                // products decide whether they can be used, and their checked state follows
                // `PrintFinish` only then.
                if (EnterOrderConfigHelper.IsAlternateSurfaceAvailable)
                {
                    btnGlossy.Visible = true;
                    btnSatin.Visible = true;
                    lblGlossy.Visible = true;
                    lblSatin.Visible = true;
                    lblPrintFinishHeader.Visible = true;
                    if (bAtLeastOneAltFinish)
                    {
                        btnGlossy.Enabled = true;
                        btnSatin.Enabled = true;
                        btnGlossy.Checked = (MyController.PrintFinish == MediaSurface.Glossy) ? true : false;
                        btnSatin.Checked = (MyController.PrintFinish == MediaSurface.Satin) ? true : false;
                    }
                    else
                    {
                        btnGlossy.Enabled = false;
                        btnSatin.Enabled = false;
                    }
                }
                else
                {
                    btnGlossy.Visible = false;
                    btnSatin.Visible = false;
                    lblGlossy.Visible = false;
                    lblSatin.Visible = false;
                    lblPrintFinishHeader.Visible = false;
                }

                // A row's preview button is usable only while that row is accepted.
                for (int i = 0; i < 8; i++)
                {
                    if (m_ProdListAccepted[i].Checked)
                    {
                        m_ProdListPreview[i].Enabled = true;
                    }
                    else
                    {
                        m_ProdListPreview[i].Enabled = false;
                    }

                }

                btnEnableRedEye.Checked = MyController.RedEye;
                btnEnableWhiteBorder.Checked = MyController.WhiteBorder;
                btnEnableWhiteBorder.Enabled = bAtLeastOneWB;

                CheckPriorityButtons(MyController.SelectedPriority);

                // When configuration hides front printing, the controller flag is also forced off
                // so a hidden setting cannot stay active.
                if (EnterOrderConfigHelper.IsFrontPrintAvailable)
                {
                    btnEnableFrontPrint.Visible = true;
                    lblFrontPrint.Visible = true;
                    if (bAtLeastOneFP)
                    {
                        btnEnableFrontPrint.Enabled = true;
                        btnEnableFrontPrint.Checked = MyController.FrontPrint;
                    }
                    else
                    {
                        btnEnableFrontPrint.Enabled = false;
                    }
                }
                else
                {
                    btnEnableFrontPrint.Visible = false;
                    lblFrontPrint.Visible = false;
                    MyController.FrontPrint = false;
                }



                // Chooses how the image-processing setting appears. A local digital-capture order
                // with changes enabled gets an editable drop list. A non-local digital-capture
                // order gets a read-only label keyed "FormOrderSettings." plus the enum name. All
                // other sources hide both.
                switch (MyController.InputSource)
                {
                    case InputSource.DigitalCapture:
                        txtInputSetting1.Visible = false;
                        lblInputSetting1.Visible = false;
                        if (MyController.LocalOrder)
                        {
                            if (MyController.EnableImageProcessingChanges)
                            {
                                // Copies the controller's options into a new string list for the
                                // drop list, then preselects the controller's current index.
                                dropListImgProcOptions.ListItemDBKeys = new System.Collections.Generic.List<string>((string[])MyController.DigitalImageProcessingOptions.ToArray(typeof(string)));
                                dropListImgProcOptions.SelectedIndex = MyController.DigitalImageProcessingIndex;
                                dropListImgProcOptions.Visible = true;
                                lblDropListImgProcOptions.Visible = true;
                            }
                            else
                            {
                                dropListImgProcOptions.Visible = false;
                                dropListImgProcOptions.ListItemDBKeys.Clear();
                                lblDropListImgProcOptions.Visible = false;
                            }
                            txtInputSetting1.Visible = false;
                            lblInputSetting1.Visible = false;
                        }
                        else
                        {
                            dropListImgProcOptions.Visible = false;
                            lblDropListImgProcOptions.Visible = false;
                            lblInputSetting1.DatabaseKey = "FormOrderSettings.lblKPT";
                            string stringKey = string.Format("FormOrderSettings.{0}", Enum.GetName(typeof(ImageProcessing), MyController.DigitalImageProcessingOption));
                            txtInputSetting1.DatabaseKey = stringKey; 
                            txtInputSetting1.Visible = true;
                            lblInputSetting1.Visible = true;
                        }
                        break;
                    case InputSource.InputSource35mmChop:
                        txtInputSetting1.Visible = false;
                        lblInputSetting1.Visible = false;
                        dropListImgProcOptions.Visible = false;
                        lblDropListImgProcOptions.Visible = false;
                        break;
                    default:
                        txtInputSetting1.Visible = false;
                        lblInputSetting1.Visible = false;
                        dropListImgProcOptions.Visible = false;
                        lblDropListImgProcOptions.Visible = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_log.LogErr("An error occurred while refreshing the view. {0}", ex.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Wired to `imageBox6`'s `Load` event in `InitializeComponent`; its body is empty, so that
        /// event triggers nothing.
        /// </summary>
        private void imageBox6_Load(object sender, EventArgs e)
        {

        }

    }
}
