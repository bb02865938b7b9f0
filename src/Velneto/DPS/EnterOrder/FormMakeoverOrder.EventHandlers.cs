/*
 * Loads an order's shopping cart on a background thread while an animated "please wait" label
 * runs, then moves back to the UI thread to fill a five-row scrolling product list and the order's
 * option controls from the controller. User actions write their choices to the controller and then
 * call RefreshView, which recomputes from the accepted items which options are enabled. The
 * handlers share m_ProdList, m_nCurrentTopProd, m_bShoppingCartLoadSuccessful, m_nOriginalPriority
 * and the loader thread reference. KioskViewActivated sets up the loader thread. FinishLoading or
 * a cancel clears it. m_ProdList is filled only by FinishLoading, so accept, scroll and start
 * actions depend on a completed load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.DPS.AppObjects;
using Velneto.DPS.CommonForms;
using Velneto.DPS.ManageOrders;
using Velneto.DPS.Preview2;
using Velneto.RetailPlatform.Media;


namespace Velneto.DPS.EnterOrder
{
	public partial class FormMakeoverOrder : FormDPSBase, IKioskViewTransition, IKioskViewTransition2
    {
       #region Controller Interface
        /// <summary>
        /// Contract through which the form reads order data and the controller's settings and
        /// writes back the user's choices.
        /// </summary>
        public interface IController
        {
            /// <summary>
            /// Runs on the background loader thread, and its result decides whether the load counts
            /// as successful.
            /// </summary>
            bool EnteringForm();
            /// <summary>
            /// Receives m_ProdList, with the _accepted flags as set by the accept buttons.
            /// </summary>
            void Start(List<List<PreviewProductImage>> prodlist);
            bool EnableCancel ();
            void Cancel();
            void Preview(int prodIndex);
            void CancelLoadCartFromBOs ();
            /// <summary>
            /// Each outer entry is one row of the product list, and its inner list holds every
            /// PreviewProductImage tallied into that row.
            /// </summary>
            List<List<PreviewProductImage>> GetProductListandQuantities();
			
      		string OrderNumber {get; }
            string FirstName { get; }
            string LastName { get; }
            string Phone1 { get; }
            string Email { get; }
            DateTime NextAvailableOrderTime { get; }

            int SelectedPriority { get; set; }

            bool EnableImageProcessingChanges {get;}
            bool FrontPrint { get; set; }
            bool RedEye { get; set; }
            bool WhiteBorder { get; set; }
            MediaSurface PrintFinish { get; set; }

            /// <summary>
            /// RefreshView asks these for the _productName of each accepted item to decide whether
            /// the matching option can be enabled.
            /// </summary>
            bool IsProductWhiteBorderable (string prodID); 
            bool IsProductFrontPrintable (string prodID); 
            bool IsProductAlternativeSurfaceable (string prodID);  

            InputSource InputSource { get; }
            FilmScanResolution ScanResolution { get; }
            bool DigitalICE { get; }
            OrderType OrderType { get; }
            FilmRollType RollType { get; }
            ImageProcessing FilmImageProcessingOption { get; }
            ImageProcessing DigitalImageProcessingOption { get; }
            /// <summary>
            /// RefreshView casts this list to string[], so it must hold only strings.
            /// </summary>
            ArrayList DigitalImageProcessingOptions { get; }
            int DigitalImageProcessingIndex { get; }
            void SetSelectedImageProcessingOptionIndex (int imgProcIndex);
            bool LocalOrder { get; }
        }
        #endregion

        public void KioskViewActivated()
		{
            // Reset to true so that a failure from an earlier load does not make RefreshView skip
            // this one.
            m_bShoppingCartLoadSuccessful = true;
            // Both buttons stay disabled during the load, and timer ticks re-enable Cancel once
            // the controller's EnableCancel allows it.
            btnStart.Enabled = false;
            btnCancel.Enabled = false;
            _pleasewaitstep = 1;
            timer1.Start ();
            labelPleaseWait.Visible = true;
            // Hides the rows and clears the fields so the previous order's data is not shown while
            // this cart loads.
            BlankOutControls();
		    m_log.LogInfo("Creating background thread.");
		    // create the background thread and start it
            _backgroundCartLoadMinion = new Thread(LoadSC);
		    _backgroundCartLoadMinion.Name = "JORDAN BackgroundCopyMinion Thread";
		    _backgroundCartLoadMinion.Priority = ThreadPriority.Normal;
		    _backgroundCartLoadMinion.Start();
		}

		// method that will be executed in the thread
		void LoadSC()
		{
		    // An abort from btnCancel is only logged, and FinishLoading is not called because the
		    // cancel has already cleared the thread reference. Any other exception marks the load
		    // failed and still calls FinishLoading, so the UI shows the failure alert instead of
		    // staying on the wait animation.
		    try
		    {
                m_bShoppingCartLoadSuccessful = MyController.EnteringForm();

                FinishLoading();
            }
            catch ( ThreadAbortException )
			{
		        m_log.LogInfo("FormMakeoverOrder background load thread aborted.");
			}
			catch (Exception ex)
			{
			    m_log.LogErr("FormMakeoverOrder background load thread exception. " + ex.StackTrace + ex.Message);
			    m_bShoppingCartLoadSuccessful = false;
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

        public delegate void FinishLoadingHandler();
        private void FinishLoading ()
        {
            // Invoke re-enters this same method on the UI thread and blocks the loader thread
            // until it returns.
            if (this.InvokeRequired == true)
            {
                // The Wait thread cannot update the GUI, so we must hand it off if there's an invoke condition.
                this.Invoke(new FinishLoadingHandler(FinishLoading) );
                return;
            }
            if (_backgroundCartLoadMinion == null)
            {
                // this can happen if the cancel button is hit while the desk is loading.
                // Even though the thread is aborted, we might have still gotten in a 
                // race condition.
                return;
            }

            // Clearing the reference marks the load as finished, so a later Cancel no longer tries
            // to abort the thread.
            _backgroundCartLoadMinion = null;

            // In the failure path Start stays disabled and the product rows stay hidden, so Cancel
            // is the only way forward after the alert.
            if ( m_bShoppingCartLoadSuccessful == false )
            {
                timer1.Stop();
                labelPleaseWait.Visible = false;
                btnCancel.Enabled = true; 

                KioskMessageBox mb = new KioskMessageBox();
                mb.BackgroundDatabaseKey = "Dialog.Background.Alert";
                mb.MessageDatabaseKey = "FormMakeoverOrder.ShoppingCartLoadFailure";
                mb.LabelDatabaseKeys = "Common.OK";
                mb.ButtonDatabaseKeys = "Dialog.Button.OK";
                mb.TopMost = true;
                mb.ShowDialog();
                return;
            }

            btnCancel.Enabled = true;           
            ViewActivated();
            EnterOrderConfigHelper orderhelper = new EnterOrderConfigHelper();

            m_DestinationInfoHelper.GetDestinationMaxCapabilites();
            // Every load starts the list scrolled to its first row.
            m_nCurrentTopProd = 0;
            m_ProdList = MyController.GetProductListandQuantities();
            timer1.Stop();
            labelPleaseWait.Visible = false;

            // -99 means that no priority has been captured yet. Start and Cancel set it back to
            // -99, so the priority shown when a cart first loads is kept for the whole order and
            // is used when a priority button is unchecked.
            if (m_nOriginalPriority == -99)
            {
                m_nOriginalPriority = MyController.SelectedPriority;
            }

            SetPriorities();
            // m_ProdList is assigned above, and RefreshView and SetProductNames depend on it.
            RefreshView();
        }

        public override void KioskViewSuspended()
        {
            base.KioskViewSuspended();
        }

        /// <summary>
        /// Reactivation does not reload the cart, so accept flags and the scroll position in
        /// m_ProdList are kept, and only the priority text is refreshed.
        /// </summary>
        public override void KioskViewReActivated ()
        {
            SetPriorities();
            base.KioskViewReActivated();
        }

        #region eventhandlers

		private void btnStart_Click(object sender, EventArgs e)
		{
            // Resetting to -99 makes the next order capture its own original priority.
            m_nOriginalPriority = -99;
            
            // RefreshView shows the drop list only for local digital orders with image-processing
            // changes enabled, so only then does the user's selection go to the controller.
            if (dropListImgProcOptions.Visible == true)
            {
                MyController.SetSelectedImageProcessingOptionIndex (dropListImgProcOptions.SelectedIndex);
            }
            MyController.Start(m_ProdList);
        }

        private void btnCancel_Click(object sender, EventArgs e)
		{
            m_nOriginalPriority = -99;    // reset so new order will start
             try
            {
                // Aborting raises ThreadAbortException in LoadSC. Nulling the reference makes any
                // FinishLoading call already queued on the UI thread return at its null check.
                if(_backgroundCartLoadMinion != null)
                {
                    _backgroundCartLoadMinion.Abort();
                    _backgroundCartLoadMinion = null;
                }
            }

            catch (Exception ex)
			{
                m_log.LogErr("Exception occured trying to cancel makeover load. " + ex.Message + ex.StackTrace);
			}

            MyController.CancelLoadCartFromBOs ();        
            MyController.Cancel();
        }

		private void btnPriority_Click(object sender, EventArgs e)
		{
			// The Tag holds the priority number as text. A missing or non-numeric Tag throws, and
			// the catch below logs it.
			ImageToggleButton _TheButton = sender as ImageToggleButton;
			if (_TheButton == null)
				return;   

			try
			{
				int prioval = Int32.Parse(_TheButton.Tag.ToString());

				// Checking a button selects its priority, and unchecking it reverts to the
				// captured original. For example, with an original of 0 and a Tag of "2", checking
				// sets 2 and unchecking sets 0.
				if (_TheButton.Checked)
				{
                    MyController.SelectedPriority = prioval;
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
		/// Only btnPriority2 is synced here, and it ends up checked exactly when its numeric Tag
		/// equals prioval.
		/// </summary>
		private void CheckPriorityButtons(int prioval)
		{
			try
			{
				if (Int32.Parse(btnPriority2.Tag.ToString()) == prioval)
				{
					btnPriority2.Checked = true;
				}
				else
				{
					btnPriority2.Checked = false;
				}
			}
			catch ( Exception ex )
			{ 
				m_log.LogErr("Error caught trying to figure out priority. " + ex.Message + ex.StackTrace);
			}
		}

		private void btnAcceptProd_Click(object sender, EventArgs e)
		{
			ImageToggleButton _TheButton = sender as ImageToggleButton;
			if (_TheButton == null)
				return;

            // SetProductNames sets the Tag to this row's boxed index into m_ProdList.
            int prodListIndex = (int)_TheButton.Tag;
            List<PreviewProductImage> _list = m_ProdList[prodListIndex];
			// Every entry in the group takes the button's state, so a row is accepted or rejected
			// as a whole.
			for (int i = 0; i < _list.Count; i++)
			{
				if (_TheButton.Checked)
					_list[i]._accepted = true;
				else
					_list[i]._accepted = false;
			} 
			// The accept flags decide whether Start is enabled, which options can be used and
			// which preview buttons work.
			RefreshView();
		}

		private void btnPreviewProd_Click(object sender, EventArgs e)
		{
			ImageButton _TheButton = sender as ImageButton;
			if (_TheButton == null)
				return;	
			// The Tag holds the m_ProdList index set in SetProductNames. RefreshView enables this
			// button only for accepted rows.
			MyController.Preview((int)_TheButton.Tag);
		}

        private void btnEnableRedEye_Click(object sender, EventArgs e)
		{
			// RefreshView reads the setting back from the controller, so the button always shows
			// what the controller holds.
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
            MyController.PrintFinish = MediaSurface.Glossy;
            RefreshView();
		}

        private void btnSatin_Click(object sender, EventArgs e)
		{
            MyController.PrintFinish = MediaSurface.Satin;
            RefreshView();
		}

        private void AlarmTextUp_Click(object sender, EventArgs e)
		{
			// m_nCurrentTopProd is the m_ProdList index shown in the first of the five rows, and
			// it cannot go below 0.
			if (m_nCurrentTopProd > 0)
			{
				m_nCurrentTopProd--;
			}
			RefreshView();
		}

		private void AlarmTextDown_Click(object sender, EventArgs e)
		{
			// The largest top index is Count - 5. For example, with 8 groups it runs from 0 to 3,
			// and at 3 the rows show groups 3 to 7.
			if (m_nCurrentTopProd < (m_ProdList.Count - 5))  
			{
				m_nCurrentTopProd++;
			}
			RefreshView();
		}
 
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            // The rows are filled again on every invalidation, and SetProductNames does nothing
            // while m_ProdList is still null.
            SetProductNames();
            base.OnInvalidated(e);            
        }
		

		private void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The step runs 1, 2, 3, 4, 5 and then back to 1, which selects the keys PleaseWait1
            // to PleaseWait5 in turn.
            _pleasewaitstep++;
            if (_pleasewaitstep > 5)
            {
                _pleasewaitstep = 1;
            }

            labelPleaseWait.DatabaseKey = "FormMakeoverOrder.PleaseWait" + _pleasewaitstep.ToString();

            // This lets Cancel become available during the load as soon as the controller allows
            // it.
            btnCancel.Enabled = MyController.EnableCancel();
        }
        #endregion
		
        private void SetPriorities()
		{
			PickupOptionsHelper porthelp	= new PickupOptionsHelper();
            // The text shows the original priority captured for the order, not the currently
            // selected one.
            txtPriority.DatabaseKey = porthelp.GetPriorityString (m_nOriginalPriority);
		}

        private void SetProductNames()
        {
            try
            {
                if (m_ProdList != null)
                {
                    int iProducts = m_ProdList.Count;
                    int i;
                    for (i = 0; i < 5; i++)
                    {
                        // Rows beyond the end of the list are hidden. For example, with 3 groups
                        // and the top at 0, rows 0 to 2 are shown and rows 3 and 4 are hidden.
                        if ((i + m_nCurrentTopProd) >= iProducts)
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

                            int prodListIdx = (m_nCurrentTopProd + i);
                            //prodlist is a List<List<PreviewProductImage>>.  For each list there's an arbitrary
                            //number of PreviewProductImage entries.  
                            //Here we pull off the first one, since we only need the _productName.
                            //Therefore we are asusming that all of the PreviewProductImages
                            //in a list have the same name. 
                            if ((m_ProdList[prodListIdx] != null) && (m_ProdList[prodListIdx][0] != null))
                            {
                                string productName = m_ProdList[prodListIdx][0]._productName;
                                // The click handlers read these Tags to find the group for the
                                // row.
                                m_ProdListPreview[i].Tag = prodListIdx;
                                m_ProdListAccepted[i].Tag = prodListIdx;
                                m_ProdListText[i].DatabaseKey = _mm.GetMetricOrEnglishKey(productName);
                                //tally up quantities of the same product shown in listbox, which may not be a 1:1 correlation of everything in the shopping cart

                                //Start adding up quantities of else's that fall into this bucket
                                int itemqty = 0;
                                // Accepted entries are counted and also check the row. Unaccepted
                                // entries are counted only if they have not been previewed. For
                                // example, an accepted entry of 2, a previewed but unaccepted
                                // entry of 3 and an untouched entry of 1 show a quantity of 3 with
                                // the row checked.
                                bool isEitherAccepted = false;
                                for (int j = 0; j < m_ProdList[prodListIdx].Count; j++)
                                {//go through all preview items that can be combined in this bucket
                                    //accepted getting greatest priority in deciding blendmode of quantity display; skip those that have been previewed and want to be shown blank quantity
                                    if (m_ProdList[prodListIdx][j]._accepted)
                                    {
                                        //always count accepted items and tell user
                                        itemqty += m_ProdList[prodListIdx][j]._currentqty;
                                        isEitherAccepted = true;
                                    }
                                    else if (!m_ProdList[prodListIdx][j]._previewed)
                                    {
                                        //hasn't been accepted OR edited
                                        itemqty += m_ProdList[prodListIdx][j]._currentqty;
                                    }
                                }
                                //Set text qty, can be zero
                                m_ProdListQty[i].DatabaseKey = itemqty.ToString();
                                //Check if items were accepted
                                m_ProdListAccepted[i].Checked = isEitherAccepted;
                            }
                        }
                    } //for (i = 0; i < 5; i++)

                    // Five or fewer groups fit without scrolling, so all the scroll controls are
                    // disabled. The arrow checks below then also leave both arrows disabled,
                    // because the top stays at 0.
                    if (iProducts <= 5)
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

                    if (m_nCurrentTopProd < (iProducts - 5))
                    {
                        AlarmTextDown.Enabled = true;
                    }
                    else
                    {
                        AlarmTextDown.Enabled = false;
                    }

                    // Set the text line slider
                    // We've got 5 lines to slide down
                    // the scroll bar is about 190 pixels
                    // set that start position to the down arrow pos + 1 line
                    // calc how many pixels per line between the up line pos and
                    // half a line before the down pos
                    // set slider position to start pos + m_nCurrentTopAlarm * per line offset
                    int iSlide = iProducts - 5;
                    // The slider travels from just below the up arrow to where its bottom meets
                    // the top of the down arrow, split into iSlide integer steps. For example,
                    // with the up arrow's bottom at 100, the down arrow's top at 300, a slider
                    // height of 20 and 8 groups, the step is 60, so a top of 2 puts the slider at
                    // 220.
                    if (iSlide > 0)
                    {
                        int iYPos = AlarmTextUp.Location.Y + AlarmTextUp.Size.Height;
                        if (m_nCurrentTopProd == 0)
                        {
                            AlarmTextSlider.Location = new Point(AlarmTextSlider.Location.X, iYPos);
                        }
                        else
                        {
                            int iPerLine = (AlarmTextDown.Location.Y - AlarmTextSlider.Size.Height - iYPos) / iSlide;
                            int iOffset = iYPos + (m_nCurrentTopProd * iPerLine);
                            AlarmTextSlider.Location = new Point(AlarmTextSlider.Location.X, iOffset);
                        }
                    }

                }
            } //try
            catch (Exception ex)
            {
                m_log.LogErr("Exception caught updating product list: " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// The fields are set to a single space, and every option group is hidden. RefreshView
        /// shows the groups again according to configuration and input source.
        /// </summary>
        private void BlankOutControls()
		{
			int iLoop;
			
			// Hide the product list controls
			for (iLoop = 0; iLoop < 5; iLoop++)
			{
				m_ProdListText[iLoop].Visible = false;
				m_ProdListQty[iLoop].Visible = false;;
				m_ProdListAccepted[iLoop].Visible = false;;
				m_ProdListPreview[iLoop].Visible = false;;
			}
			txtPriority.Text = " ";
			txtPriority.DatabaseKey = " ";
			txtEmail.Text = " ";
			txtFirstName.Text = " ";
			txtLastName.Text = " ";
			txtOrderID.Text = " ";
			txtPhone.Text = " ";
			txtInputSetting1.DatabaseKey = " ";
			lblInputSetting1.DatabaseKey = " ";
			txtInputSetting2.DatabaseKey = " ";
			lblInputSetting2.DatabaseKey = " ";
            txtInputSetting3.DatabaseKey = " ";
            lblInputSetting3.DatabaseKey = " ";
            txtInputSetting4.DatabaseKey = " ";
            lblInputSetting4.DatabaseKey = " ";
			txtInputSource.DatabaseKey = " ";
			AlarmTextDown.Enabled = false;
			AlarmTextUp.Enabled = false;
			AlarmTextSlider.Enabled = false;
			
            // hide the front print
			btnEnableFrontPrint.Visible = false;
            lblFrontPrint.Visible = false;

            //hide the surface
            btnGlossy.Visible = false;
            btnSatin.Visible = false;
            lblGlossy.Visible = false;
            lblSatin.Visible = false;
            lblPrintFinishHeader.Visible = false;

            //hide the image processing options
            dropListImgProcOptions.Visible = false;
            // The items are cleared so that btnStart does not send an index from the previous
            // order's options.
            dropListImgProcOptions.ListItemDBKeys.Clear(); 
            lblDropListImgProcOptions.Visible = false;
        }
		
		// Update the display with new values
		// Centralized method that's improved to reduce repeated code
		private void RefreshView()
		{
            try
            {
                // After a failed load nothing is filled in, and the controls stay as
                // BlankOutControls left them.
                if (!m_bShoppingCartLoadSuccessful)
                {
                    return;
                }

                SetProductNames();

                // figure out what things are marked accepted to make the front print and white borders available
                bool bEnableing = false;
                bool bWhiteBorder = false;
                bool bPrintFinish = false;
                bool bFrontPrint = false;   
                // Every entry of every group is scanned. Any accepted entry enables Start, and an
                // option becomes usable when at least one accepted product supports it.
                for (int ProdListIndex = 0; ProdListIndex < m_ProdList.Count; ProdListIndex++)
                {
                    for (int imageIndex=0;  imageIndex < m_ProdList[ProdListIndex].Count; imageIndex++)
                    {
                        if (m_ProdList[ProdListIndex][imageIndex]._accepted == true)
                        {
                            string prodID = m_ProdList[ProdListIndex][imageIndex]._productName; 
                            if (MyController.IsProductAlternativeSurfaceable(prodID) == true)
                            {
                                bPrintFinish = true;
                            }
                            if (MyController.IsProductFrontPrintable(prodID) == true)
                            {
                                bFrontPrint = true;
                            }
                            if (MyController.IsProductWhiteBorderable(prodID) == true)
                            {
                                bWhiteBorder = true;
                            }
                            bEnableing = true; 
                        }
                    }
                } 

                btnCancel.Enabled = MyController.EnableCancel();     
                btnStart.Enabled = bEnableing;  

                txtOrderID.Text = MyController.OrderNumber;
                txtInputSource.DatabaseKey = "FormMakeover.Source." + MyController.InputSource.ToString();
                txtFirstName.Text = MyController.FirstName;
                txtLastName.Text = MyController.LastName;
                txtEmail.Text = MyController.Email;
                txtPhone.Text = MyController.Phone1;

                // Set up the print surface options
                if (EnterOrderConfigHelper.IsAlternateSurfaceAvailable == true)
                {
                    btnGlossy.Visible = true;
                    btnSatin.Visible = true;
                    lblGlossy.Visible = true;
                    lblSatin.Visible = true;
                    lblPrintFinishHeader.Visible = true;

                    // When no accepted product supports another surface, the buttons stay visible
                    // but disabled, and their checked state is not updated.
                    if (bPrintFinish == true)
                    {
                        btnGlossy.Enabled = true;
                        btnSatin.Enabled = true;
                        btnGlossy.Checked = (MyController.PrintFinish == MediaSurface.Glossy);
                        btnSatin.Checked = (MyController.PrintFinish == MediaSurface.Satin);
                    }
                    else
                    {
                        // The products in the order are not alt surface selectable.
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

                // Preview is allowed only for rows whose accept button SetProductNames has
                // checked.
                for (int i = 0; i < 5; i++)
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
                // The white-border toggle always shows the controller's value but can be changed
                // only when an accepted product supports it.
                btnEnableWhiteBorder.Enabled = bWhiteBorder;

                CheckPriorityButtons(MyController.SelectedPriority);

                // Set up the Front Print option
                if (EnterOrderConfigHelper.IsFrontPrintAvailable == true)
                {
                    btnEnableFrontPrint.Visible = true;
                    lblFrontPrint.Visible = true;

                    if (bFrontPrint == true)  
                    {
                        btnEnableFrontPrint.Enabled = true;
                        btnEnableFrontPrint.Checked = MyController.FrontPrint;
                    }
                    else
                    {
                        // The products in the order are not front printable.
                        btnEnableFrontPrint.Enabled = false;
                    }
                }
                else
                {
                    // When front print is not offered, the controller's setting is forced off so
                    // that Start never carries it.
                    btnEnableFrontPrint.Visible = false;
                    lblFrontPrint.Visible = false;

                    // set front print to false when the destination does
                    // not support it
                    MyController.FrontPrint = false;
                }

                // Each input source decides which of the four setting rows and which
                // image-processing controls are shown.
                switch (MyController.InputSource)
				{
					case InputSource.FilmScanner:
						txtInputSetting1.Visible = true;
						lblInputSetting1.Visible = true;

						txtInputSetting2.Visible = true;
						lblInputSetting2.Visible = true;

						txtInputSetting3.Visible = true;
						lblInputSetting3.Visible = true;

						dropListImgProcOptions.Visible = false; 
						lblDropListImgProcOptions.Visible = true;

						txtInputSetting4.Visible = true;
						lblInputSetting4.Visible = true;


						lblInputSetting1.DatabaseKey = "FormOrderSettings.lblScanResolution";
						// The value key is built from the enum member's name, for example
						// "FormOrderSettings." followed by the ScanResolution name.
						txtInputSetting1.DatabaseKey = String.Format("FormOrderSettings.{0}", Enum.GetName(typeof(FilmScanResolution),MyController.ScanResolution));

						lblInputSetting2.DatabaseKey = "FormOrderSettings.lblDigitalICE";
						txtInputSetting2.DatabaseKey = MyController.DigitalICE ? "FormOrderSettings.lblOn" : "FormOrderSettings.lblOff";

						lblInputSetting3.DatabaseKey = "FormOrderSettings.lblKPT";
						txtInputSetting3.DatabaseKey = String.Format("FormOrderSettings.{0}", Enum.GetName(typeof(ImageProcessing),MyController.FilmImageProcessingOption));

						lblInputSetting4.DatabaseKey = "FormOrderSettings.lblOrderType";
						// Only new full rolls, reorder full rolls and reorder cut strips set a
						// key. Any other combination leaves the key from BlankOutControls or from
						// an earlier refresh.
						if (OrderType.OrderTypeNew == MyController.OrderType
							&& FilmRollType.FullRoll == MyController.RollType)
							txtInputSetting4.DatabaseKey = "FormOrderSettings.OrderTypeNewFull";
						else if (OrderType.OrderTypeReorder == MyController.OrderType)
						{
							if (FilmRollType.FullRoll == MyController.RollType)
								txtInputSetting4.DatabaseKey = "FormOrderSettings.OrderTypeReorderFull";
							else if (FilmRollType.CutStrips == MyController.RollType)
								txtInputSetting4.DatabaseKey = "FormOrderSettings.OrderTypeCutStrips";
						}
					break;

					case InputSource.DigitalCapture:
					    // Note: No settings are recorded for card/CD order.
						txtInputSetting1.Visible = false;
						lblInputSetting1.Visible = false;

						txtInputSetting2.Visible = false;
						lblInputSetting2.Visible = false;

						txtInputSetting3.Visible = false;
						lblInputSetting3.Visible = false;

						txtInputSetting4.Visible = false;
						lblInputSetting4.Visible = false;

                        if (MyController.LocalOrder == true)
						{
                            // Note: Local digital image order - display the image processing options, if enabled
                            if (MyController.EnableImageProcessingChanges == true)
                            {
                                // The controller's option list becomes the drop list's keys, and
                                // its current index becomes the selection that btnStart sends
                                // back.
                                dropListImgProcOptions.ListItemDBKeys = new List<string>((string[])MyController.DigitalImageProcessingOptions.ToArray(typeof(string)));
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

                            lblInputSetting1.Visible = false;
                            txtInputSetting1.Visible = false;
                        }
                        else
                        {
                            // Note: This is a remote digital image order - no image processing choice here. Display the option recorded for the shopping cart.
                            dropListImgProcOptions.Visible = false;
                            lblDropListImgProcOptions.Visible = false;

                            // Remote digital orders show the image processing recorded with the
                            // cart as read-only text in the first setting row.
                            lblInputSetting1.DatabaseKey = "FormOrderSettings.lblKPT";
                            txtInputSetting1.DatabaseKey = String.Format("FormOrderSettings.{0}", Enum.GetName(typeof(ImageProcessing), MyController.DigitalImageProcessingOption));

                            lblInputSetting1.Visible = true;
                            txtInputSetting1.Visible = true;
                        }
					break;

					case InputSource.InputSource35mmChop:
						txtInputSetting1.Visible = false;
						lblInputSetting1.Visible = false;

						txtInputSetting2.Visible = false;
						lblInputSetting2.Visible = false;

						txtInputSetting3.Visible = false;
						lblInputSetting3.Visible = false;

						txtInputSetting4.Visible = false;
						lblInputSetting4.Visible = false;

						dropListImgProcOptions.Visible = false; 
						lblDropListImgProcOptions.Visible = false;

						break;

					default:
						txtInputSetting1.Visible = false;
						lblInputSetting1.Visible = false;

						txtInputSetting2.Visible = false;
						lblInputSetting2.Visible = false;

						txtInputSetting3.Visible = false;
						lblInputSetting3.Visible = false;

						txtInputSetting4.Visible = false;
						lblInputSetting4.Visible = false;

						dropListImgProcOptions.Visible = false; 
					    lblDropListImgProcOptions.Visible = false;

						break;
				} 
            }
            catch (Exception ex)
            {                
                // Any exception stops the refresh at that point, and the controls not yet updated
                // keep their previous state.
                this.m_log.LogErr("An error occurred while refreshing the view. {0}", ex.ToString());
            }
        }
    }
}
