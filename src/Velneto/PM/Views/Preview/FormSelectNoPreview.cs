/*
 * Runs a kiosk screen with no image preview, where the customer steps a product's print quantity
 * up and down while order totals stay in view. On activation, KioskViewActivated reads the product
 * text, current quantity and copy increment from the controller and refreshes the display. Each
 * arrow click adds or subtracts the increment, writes the new quantity back through
 * SetProductQuantity, and reruns UpdateControls. That method refreshes cart totals and enables or
 * disables each arrow against the controller's minimum and maximum. MaximumPrintCountCheck warns
 * once per controller flag, while HandleAction warns on every attempt and withholds the base
 * action while prints ordered exceed the limit.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Preview
{
    ///<summary>
    ///	This form has no preview area.
    ///</summary>
    [CLSCompliant(false)]
    public class FormSelectNoPreview : KioskFormBase, IKioskActionSettings, IKioskViewTransition
    {
        private IContainer components;
        private ImageBox previewBackground;
        private TransparentLabel titleLabel;
        private string _name = "FormSelectNoPreview";
        private ImageButton quantityUpBtn;
        private ImageButton quantityDownBtn;
        private ImageBox quantityBkrd;
        private TransparentLabel quantityValue;
        private TransparentLabel quantityLabel;
        private ImageBox buttonBkrd;
        /// <summary>
        /// Shared media singleton used to look up localized strings and metric or English text
        /// keys.
        /// </summary>
        private Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;
        /// <summary>
        /// _curQuantity mirrors the controller's product quantity; _copyInc is the step per arrow
        /// click and stays 1 until KioskViewActivated reads CopiesIncrement.
        /// </summary>
        private int _curQuantity, _copyInc = 1;
        protected OrderInformationFields orderFields;

        private Velneto.RetailPlatform.Logging.LoggingHelper m_EventLogger;

        public FormSelectNoPreview(ViewSettings viewSettings) : base(viewSettings)
        {
            // Logger tagged with the form's name, so errors caught in KioskViewActivated identify
            // this screen.
            m_EventLogger = new Velneto.RetailPlatform.Logging.LoggingHelper(_name);
            InitializeComponent();

        }

        //*******************************************************************************************************
        //
        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose, and the null check skips them
            // when no container was created.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Windows Form Designer generated code

        /// <summary>
        /// Lays out the 1024x768 screen; every control is moved to child index 0 in turn, so
        /// orderFields ends topmost and previewBackground at the back. The design-time texts of
        /// titleLabel and quantityValue are replaced at activation.
        /// </summary>
        private void InitializeComponent()
        {
            this.previewBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.titleLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.quantityUpBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.quantityDownBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.quantityBkrd = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.quantityValue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.quantityLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonBkrd = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFields();
            this.SuspendLayout();
            // 
            // previewBackground
            // 
            this.previewBackground.DatabaseKey = "FormEditZoomCrop.LargeViewerBackground";
            this.previewBackground.Location = new System.Drawing.Point(0, 81);
            this.previewBackground.Name = "previewBackground";
            this.previewBackground.Size = new System.Drawing.Size(702, 679);
            this.previewBackground.TabIndex = 6;
            // 
            // titleLabel
            // 
            this.titleLabel.DatabaseKey = "";
            this.titleLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.titleLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BtnYesNoLabel_Std;
            this.titleLabel.ForeColor = System.Drawing.Color.White;
            this.titleLabel.Location = new System.Drawing.Point(47, 176);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(618, 246);
            this.titleLabel.TabIndex = 14;
            this.titleLabel.Text = "titleLabel";
            this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.titleLabel.TextAlignLocked = false;
            this.titleLabel.TextColorKey = null;
            this.titleLabel.TextDatabaseKey = "";
            this.titleLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BtnYesNoLabel_Std;
            this.titleLabel.TextMargin = 0;
            this.titleLabel.TextOpacity = 255;
            this.titleLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.titleLabel.TextUseParentText = true;
            this.titleLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // quantityUpBtn
            // 
            this.quantityUpBtn.DatabaseKey = "FormBatchCustomSelect2.QuantityUp";
            this.quantityUpBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Link;
            this.quantityUpBtn.Hilighted = false;
            this.quantityUpBtn.Location = new System.Drawing.Point(744, 288);
            this.quantityUpBtn.Name = "quantityUpBtn";
            this.quantityUpBtn.Size = new System.Drawing.Size(75, 43);
            this.quantityUpBtn.TabIndex = 17;
            this.quantityUpBtn.TextAlignLocked = false;
            this.quantityUpBtn.TextColorKey = null;
            this.quantityUpBtn.TextDatabaseKey = null;
            this.quantityUpBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Link;
            this.quantityUpBtn.TextMargin = 0;
            this.quantityUpBtn.TextOpacity = 255;
            this.quantityUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.TextUseParentText = false;
            this.quantityUpBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.Click += new System.EventHandler(this.quantityUpBtn_Click);
            // 
            // quantityDownBtn
            // 
            this.quantityDownBtn.DatabaseKey = "FormBatchCustomSelect2.QuantityDown";
            this.quantityDownBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Link;
            this.quantityDownBtn.Hilighted = false;
            this.quantityDownBtn.Location = new System.Drawing.Point(744, 368);
            this.quantityDownBtn.Name = "quantityDownBtn";
            this.quantityDownBtn.Size = new System.Drawing.Size(75, 43);
            this.quantityDownBtn.TabIndex = 18;
            this.quantityDownBtn.TextAlignLocked = false;
            this.quantityDownBtn.TextColorKey = null;
            this.quantityDownBtn.TextDatabaseKey = null;
            this.quantityDownBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Link;
            this.quantityDownBtn.TextMargin = 0;
            this.quantityDownBtn.TextOpacity = 255;
            this.quantityDownBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.TextUseParentText = false;
            this.quantityDownBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.Click += new System.EventHandler(this.quantityDownBtn_Click);
            // 
            // quantityBkrd
            // 
            this.quantityBkrd.DatabaseKey = "Setup.SingleNumberField";
            this.quantityBkrd.Location = new System.Drawing.Point(752, 336);
            this.quantityBkrd.Name = "quantityBkrd";
            this.quantityBkrd.Size = new System.Drawing.Size(63, 34);
            this.quantityBkrd.TabIndex = 19;
            // 
            // quantityValue
            // 
            this.quantityValue.DatabaseKey = null;
            this.quantityValue.Font = new System.Drawing.Font("Arial", 10F);
            this.quantityValue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BtnYesNoLabel_Std;
            this.quantityValue.ForeColor = System.Drawing.Color.Black;
            this.quantityValue.Location = new System.Drawing.Point(760, 336);
            this.quantityValue.Name = "quantityValue";
            this.quantityValue.Size = new System.Drawing.Size(63, 34);
            this.quantityValue.TabIndex = 20;
            this.quantityValue.Text = "9";
            this.quantityValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.quantityValue.TextAlignLocked = false;
            this.quantityValue.TextColorKey = null;
            this.quantityValue.TextDatabaseKey = null;
            this.quantityValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BtnYesNoLabel_Std;
            this.quantityValue.TextMargin = 0;
            this.quantityValue.TextOpacity = 255;
            this.quantityValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityValue.TextUseParentText = true;
            this.quantityValue.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // quantityLabel
            // 
            this.quantityLabel.DatabaseKey = "";
            this.quantityLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.quantityLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BtnYesNoLabel_Std;
            this.quantityLabel.ForeColor = System.Drawing.Color.White;
            this.quantityLabel.Location = new System.Drawing.Point(824, 344);
            this.quantityLabel.Name = "quantityLabel";
            this.quantityLabel.Size = new System.Drawing.Size(191, 16);
            this.quantityLabel.TabIndex = 49;
            this.quantityLabel.Text = "quantityLabel";
            this.quantityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.quantityLabel.TextAlignLocked = false;
            this.quantityLabel.TextColorKey = null;
            this.quantityLabel.TextDatabaseKey = "";
            this.quantityLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BtnYesNoLabel_Std;
            this.quantityLabel.TextMargin = 0;
            this.quantityLabel.TextOpacity = 255;
            this.quantityLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityLabel.TextUseParentText = true;
            this.quantityLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonBkrd
            // 
            this.buttonBkrd.DatabaseKey = "FormBatchSelectTN.4ButtonPlatform";
            this.buttonBkrd.Location = new System.Drawing.Point(712, 241);
            this.buttonBkrd.Name = "buttonBkrd";
            this.buttonBkrd.Size = new System.Drawing.Size(312, 277);
            this.buttonBkrd.TabIndex = 7;
            // 
            // orderFields
            // 
            this.orderFields.LocalizedCoordsLanguage = "";
            this.orderFields.Location = new System.Drawing.Point(748, 640);
            this.orderFields.Name = "orderFields";
            this.orderFields.OrderTotal = "";
            this.orderFields.OrderTotalVisible = true;
            this.orderFields.PrintsOrdered = "";
            this.orderFields.PrintsOrderedVisible = true;
            this.orderFields.setPrintsOrderedLabel = "OrderInformation.PrintsOrdered";
            this.orderFields.setTotalPicturesLabel = "OrderInformation.TotalPictures";
            this.orderFields.Size = new System.Drawing.Size(276, 128);
            this.orderFields.TabIndex = 50;
            this.orderFields.TotalPictures = "";
            this.orderFields.TotalPicturesVisible = true;
            // 
            // FormSelectNoPreview
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.orderFields);
            this.Controls.Add(this.quantityLabel);
            this.Controls.Add(this.quantityValue);
            this.Controls.Add(this.quantityBkrd);
            this.Controls.Add(this.quantityDownBtn);
            this.Controls.Add(this.quantityUpBtn);
            this.Controls.Add(this.buttonBkrd);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.previewBackground);
            this.Name = "FormSelectNoPreview";
            this.Controls.SetChildIndex(this.previewBackground, 0);
            this.Controls.SetChildIndex(this.titleLabel, 0);
            this.Controls.SetChildIndex(this.buttonBkrd, 0);
            this.Controls.SetChildIndex(this.quantityUpBtn, 0);
            this.Controls.SetChildIndex(this.quantityDownBtn, 0);
            this.Controls.SetChildIndex(this.quantityBkrd, 0);
            this.Controls.SetChildIndex(this.quantityValue, 0);
            this.Controls.SetChildIndex(this.quantityLabel, 0);
            this.Controls.SetChildIndex(this.orderFields, 0);
            this.ResumeLayout(false);
        }

        #endregion
        //
        //*******************************************************************************************************
        #region Event Handlers

        //********************************************************************
        //
        public void KioskViewActivated()
        {
            // Any exception from the controller or media lookups is logged below instead of
            // propagating, and the remaining setup steps are then skipped.
            try
            {

                // Page size is set before EnteringForm is called.
                this.MyController.PageSize = 1; // used so kiosk code doesn't have to change
                MyController.EnteringForm();

                // Visibility is set before the first refresh, so UpdateOrderTotals reads the
                // controller's setting rather than the designer default.
                orderFields.OrderTotalVisible = this.MyController.ShowOrderTotal;
                // At this point _curQuantity and _copyInc still hold their earlier values; the
                // second UpdateControls call at the end redraws with the controller's values.
                UpdateControls(false);
                // The parameterless overload also fills TotalPictures and always runs
                // MaximumPrintCountCheck, so entering the form can pop the limit warning if it has
                // not been shown yet.
                UpdateOrderTotals();
                PlayAudio();

                // Set the visibility flags for the Order Info controls
                orderFields.OrderTotalVisible = this.MyController.ShowOrderTotal;

                // Determine message text
                this.MessageText = _mm.GetTextString("FormCombo.Instructions2");

                // The product info is turned into a metric or English key, which is then looked up
                // as the localized title text.
                titleLabel.Text = _mm.GetTextString(_mm.GetMetricOrEnglishKey(this.MyController.GetProductInfo()));

                // Get the quantity for this image...this value gets updated when the 
                // up/down arrows are clicked
                _curQuantity = this.MyController.GetProductQuantity();

                // Get the copies increment
                _copyInc = this.MyController.CopiesIncrement;

                // Set quantity display to value from database
                quantityValue.Text = _curQuantity.ToString();

                // Update Controls
                UpdateControls(false);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged; the stack trace is dropped.
                m_EventLogger.LogEvent(EventSeverity.Error, Velneto.RetailPlatform.Logging.EventCategory.ImageScience, ex.Message);
            }
        } // end KioskViewActivated


        #region IKioskActionSettings Members

        /// <summary>
        /// Whether the ActionButton is visible
        /// </summary>
        public bool ActionVisible
        {
            // The action button is always shown, with a fixed graphic and label key.
            get { return true; }
        }

        /// <summary>
        /// Graphic for ActionButton
        /// </summary>
        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        /// <summary>
        /// Text for ActionButton
        /// </summary>
        public string ActionTextKey
        {
            get { return "FormBatchSelectTN.ActionLabel"; }
        }



        #endregion

        #region IKioskViewTransition Members

        /// <summary>
        /// A maximum of -1 means no limit. With a maximum of 50 and 52 prints ordered, the warning
        /// shows and base.HandleAction is not run. Unlike MaximumPrintCountCheck, this path ignores
        /// PrintsExceededWarningDisplayed and warns on every attempt.
        /// </summary>
        public override void HandleAction()
        {
            int prints = MyController.PrintsOrdered;
            int max = MyController.MaximumPrintCount;
            if (-1 != max && prints > max)
            {
                ShowPrintsExceededWarning(max);
                return;
            }

            base.HandleAction();

        }

        #endregion

        #endregion

        //***********************************************************************
        //
        // Quantity Buttons & Display Functions
        //
        //***********************************************************************

        #region Quantity Buttons & Display Functions

        //********************************************************************
        //
        //
        private void quantityUpBtn_Click(object sender, EventArgs e)
        {
            // No bound is checked here; UpdateQuantityControl disables this button whenever one
            // more step would exceed MaximumQty.
            _curQuantity += _copyInc;
            MyController.SetProductQuantity(_curQuantity);
            UpdateControls(true);
        }

        //********************************************************************
        //
        //
        private void quantityDownBtn_Click(object sender, EventArgs e)
        {
            // No bound is checked here either; the down button is disabled once a step would drop
            // below MinimumPrintCount.
            _curQuantity -= _copyInc;
            MyController.SetProductQuantity(_curQuantity);
            UpdateControls(true);
        }

        //********************************************************************
        //
        //
        private void UpdateControls(bool checkMaxPrints)
        {
            // Totals are refreshed before the arrows, and the limit warning is checked only when
            // checkMaxPrints is true, which only the arrow clicks pass.
            UpdateOrderTotals(checkMaxPrints);
            UpdateQuantityControl();
        } // end UpdateControls

        //********************************************************************
        //
        //
        private void UpdateQuantityControl()
        {
            // Only a quantity of exactly 1 uses the singular word; 0 and every other value use the
            // plural key.
            quantityValue.Text = _curQuantity.ToString();

            // Set word next to quantity
            if (_curQuantity == 1)
            {
                quantityLabel.DatabaseKey = "FormPreview.Sheet";
            }
            else
            {
                quantityLabel.DatabaseKey = "FormPreview.Sheets";
            }

            // Decrement button
            if ((_curQuantity - _copyInc) < MyController.MinimumPrintCount)
            {
                quantityDownBtn.Enabled = false;
            }
            else
            {
                quantityDownBtn.Enabled = true;
            }

            // Increment button
            if ((_curQuantity + _copyInc) > MyController.MaximumQty)
            {
                quantityUpBtn.Enabled = false;
            }
            else
            {
                quantityUpBtn.Enabled = true;
            }

        } // end UpdateQuantityControls

        //*******************************************************************************************
        //
        /// <summary>
        /// Refresh order total & prints ordered
        /// </summary>
        protected void UpdateOrderTotals()
        {
            // Cart totals are recomputed only when a field that shows them is visible.
            // TotalPictures is read without forcing a refresh.
            if (orderFields.OrderTotalVisible || orderFields.PrintsOrderedVisible)
            {
                MyController.RefreshCartTotals();
            }
            if (orderFields.OrderTotalVisible) orderFields.OrderTotal = MyController.OrderTotal;
            if (orderFields.TotalPicturesVisible) orderFields.TotalPictures = MyController.TotalImages.ToString();
            if (orderFields.PrintsOrderedVisible) orderFields.PrintsOrdered = MyController.PrintsOrdered.ToString();

            MaximumPrintCountCheck();
        } // end UpdateOrderTotals


        //****************************************************************************
        //
        /// <summary>
        /// If the new number of prints ordered would exceed the maximum number of prints allowed, displays a warning.
        /// </summary>
        private void MaximumPrintCountCheck()
        {
            // The check returns early in three cases: no limit, limit not exceeded, or warning
            // already shown.
            int maximumNumberOfPrints = MyController.MaximumPrintCount;

            // -1 is the controller's marker for no print limit.
            if (-1 == maximumNumberOfPrints)
            {
                // No maximum exists; nothing more to do.
                return;
            }

            if (MyController.PrintsOrdered <= maximumNumberOfPrints)
            {
                // The maximum has not been exceeded.
                return;
            }

            // The flag is kept on the controller, and ShowPrintsExceededWarning sets it only after
            // the dialog closes.
            if (MyController.PrintsExceededWarningDisplayed)
            {
                // A warning has already been shown.
                return;
            }

            // The maximum has been exceeded, so show the warning.
            ShowPrintsExceededWarning(maximumNumberOfPrints);

        } // end MaximumPrintCountCheck


        //****************************************************************************
        //
        /// <summary>
        /// Display a warning saying that the number of prints ordered exceeds the maximum
        /// number of prints allowed.
        /// </summary>
        /// <param name="maximum">The maximum number of prints allowed.</param>
        private void ShowPrintsExceededWarning(int maximum)
        {
            // Create a new message box
            KioskMessageBox msgBox = new KioskMessageBox();

            msgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            msgBox.LabelDatabaseKeys = "Common.OK";
            msgBox.AutoDismissButtonIndex = 0; // OK button
            msgBox.AutoDismissSeconds = 0;

            // The localized template is filled with the maximum and the current prints ordered, in
            // that order.
            string translation = MediaSupport.Instance.GetTextStringSubst(
                                    "FormBatchSelectTN.TooManyPictures",
                                    new String[] { maximum.ToString(),
                                    MyController.PrintsOrdered.ToString() });

            msgBox.MessageDatabaseKey = translation;
            // The dialog is owned by this form, and ShowDialog blocks until the user dismisses it.
            msgBox.Owner = this;

            msgBox.BackgroundDatabaseKey = "Dialog.Background.Info";

            // Show the message box
            msgBox.ShowDialog();

            // Record that the warning dialog was shown so it is not shown again.
            MyController.PrintsExceededWarningDisplayed = true;
        } // end ShowPrintsExceededWarning

        //********************************************************************
        //
        /// <summary>
        /// Display a warning saying that no pictures have been selected
        /// </summary>
        private void ShowNoPrintsWarning()
        {
            // Create a new message box
            KioskMessageBox msgBox = new KioskMessageBox();

            msgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            msgBox.LabelDatabaseKeys = "Common.OK";
            msgBox.AutoDismissButtonIndex = 0; // OK button
            msgBox.AutoDismissSeconds = 0;

            msgBox.MessageDatabaseKey = "FormBatchSelectTN.NoPicturesWarning";

            msgBox.BackgroundDatabaseKey = "Dialog.Background.Info";
            msgBox.Owner = this;
            // The call is modal, so control returns only after the user closes the dialog.
            msgBox.ShowDialog();
        } // end ShowNoPrintsWarning

        //********************************************************************
        //
        /// <summary>
        /// Display a warning saying that the no pictures are selected.
        /// </summary>
        private void ShowNoPictureSelectedWarning()
        {
            // Create a new message box
            KioskMessageBox msgBox = new KioskMessageBox();


            msgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            msgBox.LabelDatabaseKeys = "Common.OK";
            msgBox.AutoDismissButtonIndex = 0; // OK button
            msgBox.AutoDismissSeconds = 0;

            msgBox.MessageDatabaseKey = "FormBatchSelectTN.MustSelectPicture";

            msgBox.BackgroundDatabaseKey = "Dialog.Background.Info";
            msgBox.Owner = this;
            // The call is modal, like the other warnings in this form.
            msgBox.ShowDialog();
        } // end ShowNoPictureSelectedWarning

        ///<summary>
        /// Gets the controller.
        ///</summary>
        private FormSelectNoPreviewController MyController
        {
            // A hard cast throws InvalidCastException if the assigned controller is any other
            // type, and every MyController use depends on it.
            get { return (FormSelectNoPreviewController)this.Controller; }
        }

        //*******************************************************************************************
        //
        /// <summary>
        /// Refresh order totals
        /// </summary>
        /// <param name="checkMaxPrints"></param>
        protected void UpdateOrderTotals(bool checkMaxPrints)
        {
            // Unlike the parameterless overload, this one leaves TotalPictures untouched and runs
            // the limit check only on request.
            if (orderFields.OrderTotalVisible || orderFields.PrintsOrderedVisible)
            {
                MyController.RefreshCartTotals();
            }
            if (orderFields.OrderTotalVisible) orderFields.OrderTotal = MyController.OrderTotal;
            if (orderFields.PrintsOrderedVisible) orderFields.PrintsOrdered = MyController.PrintsOrdered.ToString();

            // Activation passes false here, so the limit warning can only come from the
            // parameterless overload or from arrow clicks.
            if (checkMaxPrints)
            {
                // Check if number of prints ordered exceeds allowed max
                MaximumPrintCountCheck();
            }
        } // end UpdateOrderTotals

        #endregion
    }
}
