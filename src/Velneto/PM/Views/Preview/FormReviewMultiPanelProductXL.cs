/*
 * A kiosk screen for reviewing one multi-panel product and choosing how many to order. A WPF
 * ReviewMultipanelProductContainer is hosted in an ElementHost, with WinForms up/down buttons, a
 * quantity field and order-information fields beside it. On activation the form gives the
 * container the controller as its data context and lets the controller set up the product. It then
 * reads the stored quantity and refreshes everything through ChangeQuantity(0). Every quantity
 * change runs through ChangeQuantity, which sends the count to the controller, re-checks the
 * buttons against the controller's limits and updates the order total.
 */
namespace Velneto.PM.Views.Preview
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Velneto.PM.GUIComponents;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Media;
    using Microsoft.ApplicationBlocks.UIProcess;
    using System.Windows.Controls;
    using System.Windows.Media.Effects;
    using System.Windows.Media;
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Imaging.Transforms;
    using Velneto.RetailPlatform.MultiPanel;
    using Velneto.PM.MIKEObjects;
    using Velneto.RetailPlatform.Imaging.Common;
    using Velneto.PM.WPF.CommonXL;
    using Velneto.PM.AppObjects;
    using Velneto.RetailPlatform.Gui.WPF;
    using Velneto.RetailPlatform.Gui.WPF.MultiPanelCropEditor;
    using Velneto.RetailPlatform.Input;

    public class FormReviewMultiPanelProductXL : KioskFormBaseXL, IKioskActionSettings, IKioskViewTransition, IKioskViewTransition3
    {
        private IContainer components;
        private ImageButton quantityUpBtn;
        private TransparentLabel productLabel;
        private ImageButton quantityDownBtn;
        protected OrderInformationFieldsXL orderFields;
        private Velneto.RetailPlatform.Gui.WinForm.TextField quantityField;
        private System.Windows.Forms.Integration.ElementHost elementHost;
        private ReviewMultipanelProductContainer _reviewMultipanelProduct;
        protected PictureBox panelDivider;
        protected LoggingHelper _logger;

        /// <summary>
        /// The click handlers are unhooked before the components are disposed, so the buttons no
        /// longer call back into this form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.quantityUpBtn.Click -= new EventHandler(this.quantityUpBtn_Click);
                this.quantityDownBtn.Click -= new EventHandler(this.quantityDownBtn_Click);
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls are placed at fixed pixel positions on a 1920x1080 client area, and the WPF
        /// container becomes the ElementHost's child. Each SetChildIndex(..., 0) moves that control
        /// to the front of the z-order, so the last one moved, panelDivider, ends up topmost.
        /// </summary>
        private void InitializeComponent()
        {
            this.quantityUpBtn = new ImageButton();
            this.productLabel = new TransparentLabel();
            this.quantityDownBtn = new ImageButton();
            this.orderFields = new OrderInformationFieldsXL();
            this.quantityField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this._reviewMultipanelProduct = new ReviewMultipanelProductContainer();
            this.panelDivider = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.panelDivider)).BeginInit();
            SuspendLayout();
            quantityUpBtn.DatabaseKey = "Common.SmallArrowUp";
            quantityUpBtn.FontCategory = TextCategory.Small;
            quantityUpBtn.Hilighted = false;
            quantityUpBtn.IdentifierForControl = null;
            quantityUpBtn.Location = new Point(1677, 360);
            quantityUpBtn.Name = "quantityUpBtn";
            quantityUpBtn.SecureLogging = false;
            quantityUpBtn.Size = new Size(55, 46);
            quantityUpBtn.StaticContentControl = true;
            quantityUpBtn.TabIndex = 117;
            quantityUpBtn.Text = null;
            quantityUpBtn.TextAlignLocked = false;
            quantityUpBtn.TextColorKey = null;
            quantityUpBtn.TextDatabaseKey = null;
            quantityUpBtn.TextFontCategory = TextCategory.Small;
            quantityUpBtn.TextMargin = 0;
            quantityUpBtn.TextOpacity = byte.MaxValue;
            quantityUpBtn.TextTrimming = StringTrimming.Word;
            quantityUpBtn.TextUseParentText = false;
            quantityUpBtn.Trimming = StringTrimming.Word;
            quantityUpBtn.Click += new EventHandler(this.quantityUpBtn_Click);
            productLabel.DatabaseKey = "FormOrderSummary.QuantityLabel";
            productLabel.Font = new Font("Arial", 10F);
            productLabel.FontCategory = TextCategory.SmallTitle;
            productLabel.ForeColor = System.Drawing.Color.White;
            productLabel.IdentifierForControl = null;
            productLabel.Location = new Point(1542, 388);
            productLabel.Name = "productLabel";
            productLabel.Size = new Size(138, 69);
            productLabel.StaticContentControl = true;
            productLabel.TabIndex = 120;
            productLabel.Text = "quantityLabel";
            productLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            productLabel.TextAlignLocked = false;
            productLabel.TextColorKey = "Dialog.ButtonText";
            productLabel.TextDatabaseKey = "FormOrderSummary.QuantityLabel";
            productLabel.TextFontCategory = TextCategory.SmallTitle;
            productLabel.TextMargin = 0;
            productLabel.TextOpacity = byte.MaxValue;
            productLabel.TextTrimming = StringTrimming.Word;
            productLabel.TextUseParentText = true;
            productLabel.Trimming = StringTrimming.Word;
            quantityDownBtn.DatabaseKey = "Common.SmallArrowDown";
            quantityDownBtn.FontCategory = TextCategory.Small;
            quantityDownBtn.Hilighted = false;
            quantityDownBtn.IdentifierForControl = null;
            quantityDownBtn.Location = new Point(1677, 440);
            quantityDownBtn.Name = "quantityDownBtn";
            quantityDownBtn.SecureLogging = false;
            quantityDownBtn.Size = new Size(55, 46);
            quantityDownBtn.StaticContentControl = true;
            quantityDownBtn.TabIndex = 118;
            quantityDownBtn.Text = null;
            quantityDownBtn.TextAlignLocked = false;
            quantityDownBtn.TextColorKey = null;
            quantityDownBtn.TextDatabaseKey = null;
            quantityDownBtn.TextFontCategory = TextCategory.Small;
            quantityDownBtn.TextMargin = 0;
            quantityDownBtn.TextOpacity = byte.MaxValue;
            quantityDownBtn.TextTrimming = StringTrimming.Word;
            quantityDownBtn.TextUseParentText = false;
            quantityDownBtn.Trimming = StringTrimming.Word;
            quantityDownBtn.Click += new EventHandler(this.quantityDownBtn_Click);
            this.orderFields.IdentifierForControl = null;
            this.orderFields.LocalizedCoordsLanguage = "";
            this.orderFields.Location = new System.Drawing.Point(1491, 890);
            this.orderFields.MaxSelectable = "";
            this.orderFields.MaxSelectableLabelKey = "OrderInformation.MaxSelectable";
            this.orderFields.MaxSelectableVisible = false;
            this.orderFields.Name = "orderFields";
            this.orderFields.OrderTotal = "";
            this.orderFields.OrderTotalVisible = true;
            this.orderFields.PrintsOrdered = "";
            this.orderFields.PrintsOrderedVisible = false;
            this.orderFields.PrintsRemaining = "";
            this.orderFields.PrintsRemainingVisible = false;
            this.orderFields.setPrintsOrderedLabel = "OrderInformation.PrintsOrdered";
            this.orderFields.setTotalPicturesLabel = "OrderInformation.TotalPictures";
            this.orderFields.Size = new System.Drawing.Size(421, 175);
            this.orderFields.StaticContentControl = true;
            this.orderFields.TabIndex = 121;
            this.orderFields.TotalPictures = "";
            this.orderFields.TotalPicturesVisible = false;
            quantityField.CaretBackgroundColor = System.Drawing.Color.White;
            quantityField.CaretColor = System.Drawing.Color.Black;
            quantityField.CaretHeight = 20;
            quantityField.CaretPosition = 0;
            quantityField.CaretWidth = 2;
            quantityField.DatabaseKey = "TN8ImageCellXL.QuantityFieldBackground";
            quantityField.ForeColor = System.Drawing.Color.White;
            quantityField.Location = new Point(1679, 412);
            quantityField.Name = "quantityField";
            quantityField.Size = new Size(53, 26);
            quantityField.SpaceWidth = 6;
            quantityField.TabIndex = 124;
            quantityField.TextAlign = ContentAlignment.MiddleCenter;
            quantityField.TextAlignLocked = false;
            quantityField.TextColorKey = "Common.Color.Blue";
            quantityField.TextDatabaseKey = null;
            quantityField.TextFontCategory = TextCategory.SmallTitle;
            quantityField.TextMargin = 5;
            quantityField.TextOpacity = byte.MaxValue;
            quantityField.TextTrimming = StringTrimming.Word;
            quantityField.TextUseParentText = true;
            this.elementHost.BackColor = System.Drawing.SystemColors.Control;
            this.elementHost.Location = new System.Drawing.Point(40,142);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(1400,900);
            this.elementHost.TabIndex = 125;
            this.elementHost.Text = "elementHost1";
            this.elementHost.Child = this._reviewMultipanelProduct;
            this.panelDivider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.panelDivider.Location = new System.Drawing.Point(1489, 770);
            this.panelDivider.Name = "panelLine1";
            this.panelDivider.Size = new System.Drawing.Size(421, 1);
            this.panelDivider.TabIndex = 136;
            this.panelDivider.TabStop = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.panelDivider);
            this.Controls.Add(this.elementHost);
            this.Controls.Add(this.orderFields);
            this.Controls.Add(quantityField);
            this.Controls.Add(quantityUpBtn);
            this.Controls.Add(productLabel);
            this.Controls.Add(quantityDownBtn);
            MessageTextKey = "FormReviewMultiPanelProduct.Message";
            this.Name = "FormReviewMultiPanelProductXL";
            this.Text = "FormReviewMultiPanelProduct";
            this.Controls.SetChildIndex(this.quantityDownBtn, 0);
            this.Controls.SetChildIndex(this.productLabel, 0);
            this.Controls.SetChildIndex(this.quantityUpBtn, 0);
            this.Controls.SetChildIndex(this.quantityField, 0);
            this.Controls.SetChildIndex(this.orderFields, 0);
            this.Controls.SetChildIndex(this.elementHost, 0);
            this.Controls.SetChildIndex(this.panelDivider, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panelDivider)).EndInit();
            this.ResumeLayout(false);
        }

        public FormReviewMultiPanelProductXL()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The view settings are handed to the base form before the controls are built.
        /// </summary>
        public FormReviewMultiPanelProductXL(ViewSettings viewSettings) : base(viewSettings)
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The controller is cast with "as", so this is null when the base controller does not
        /// implement IController.
        /// </summary>
        private IController MyController
        {
            get
            {
                return (base.Controller as IController);
            }
        }

        /// <summary>
        /// When there is no navigator, the form counts as active, so quantity changes and the limit
        /// dialog still run; otherwise the base form decides.
        /// </summary>
        public bool IsActiveForm
        {
            get
            {
                if (base.Navigator == null)
                {
                    return true;
                }
                return base.IsActiveForm;
            }
        }

        /// <summary>
        /// These three properties make the kiosk's action button visible, with this background key
        /// and the checkout caption key.
        /// </summary>
        public string ActionGraphicKey
        {
            get
            {
                return "ActionButton.Background";
            }
        }

        public string ActionTextKey
        {
            get
            {
                return "Common.Checkout";
            }
        }

        public bool ActionVisible
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// EnteringForm runs first so the controller has set the product before GetQuantity is
        /// read. ChangeQuantity(0) then leaves the count unchanged but pushes it back to the
        /// controller and refreshes the buttons, total and container.
        /// </summary>
        public void KioskViewActivated()
        {
            _reviewMultipanelProduct.DataContext = base.Controller as FormReviewMultiPanelProductXLController;
            MyController.EnteringForm();
            ProductQuantity = MyController.GetQuantity();
            ChangeQuantity(0);
        }

        /// <summary>
        /// The dialog is shown only while the form is active, with the limit and the selected count
        /// substituted into the message text. It auto-dismisses through button 0 after 30 seconds
        /// and is disposed once ShowDialog returns.
        /// </summary>
        private void HandleMaximumQuantityExceeded(int selected, int limit)
        {
            if (IsActiveForm)
            {
                KioskMessageBoxXL box = new KioskMessageBoxXL();
                box.ButtonDatabaseKeys = "Dialog.Button.OK";
                box.LabelDatabaseKeys = "Common.OK";
                box.AutoDismissButtonIndex = 0;
                box.AutoDismissSeconds = 30;
                string str = MediaSupport.Instance.GetTextStringSubst("FormComboImage.TooManyPictures", new string[] { limit.ToString(), selected.ToString() });
                box.MessageText = str;
                box.Owner = this;
                box.BackgroundDatabaseKey = "Dialog.Background.Info";
                box.ShowDialog();
                box.Dispose();
            }
        }

        private void quantityUpBtn_Click(object sender, EventArgs e)
        {
            ChangeQuantity(+1);
        }

        private void quantityDownBtn_Click(object sender, EventArgs e)
        {
            ChangeQuantity(-1);
        }

        /// <summary>
        /// The count shown in quantityField; KioskViewActivated seeds it from the controller.
        /// </summary>
        public int ProductQuantity { get; set; }

        /// <summary>
        /// The change is added without clamping; staying in range depends on the buttons being
        /// disabled at the limits. For example, with MaximumQuantity 5 and a count of 4, an up
        /// click gives 5, CanIncrementQuantity (6 &lt;= 5) becomes false, the up button is disabled
        /// and the dialog reports limit 5, selected 5. Because the check looks at the current
        /// count, the dialog also appears on activation if the stored quantity already equals the
        /// maximum.
        /// </summary>
        private void ChangeQuantity(int change)
        {
            if (IsActiveForm)
            {
                ProductQuantity += change;

                quantityField.Text = ProductQuantity.ToString();
                MyController.SetQuantityOrdered(ProductQuantity);
                quantityUpBtn.Enabled = CanIncrementQuantity;
                quantityDownBtn.Enabled = CanDecrementQuantity;
                this.orderFields.OrderTotalVisible = MyController.ShowOrderTotal;
                this.orderFields.OrderTotal = MyController.OrderTotal;
                if (!CanIncrementQuantity)
                {
                    HandleMaximumQuantityExceeded(ProductQuantity, MyController.MaximumQuantity);
                }
                ConfigureContainerGuiElements();
            }

        }

        /// <summary>
        /// True while one more item would still be within MaximumQuantity.
        /// </summary>
        public bool CanIncrementQuantity
        {
            get
            {
                bool flag = (this.ProductQuantity + 1) <= this.MyController.MaximumQuantity;
                return flag;
            }
        }

        /// <summary>
        /// The comparison is strict, so with MinimumQuantity 1 and a count of 1 the down button is
        /// disabled.
        /// </summary>
        public bool CanDecrementQuantity
        {
            get
            {
                bool flag = this.ProductQuantity > this.MyController.MinimumQuantity;
                return flag;
            }
        }

        #region Implementation of IKioskViewTransition3

        /// <summary>
        /// Called when the view is removed from the container.
        /// </summary>
        public void KioskViewRemoved()
        {
        }

        /// <summary>
        /// If we are leaving the form, set the selected quantity of prints
        /// to zero. Let the base class go ahead and finish doing it's thing.
        /// </summary>
        public override void HandlePrevious()
        {
            MyController.SetQuantityOrdered(0);
            base.HandlePrevious();
        }

        #endregion

        /// <summary>
        /// Interface Velneto.PM.Views.Preview.FormReviewMultipanelProductXL.IController
        /// This is an interface to replace the controller.
        /// </summary>
        public interface IController
        {
            /// <summary>
            /// Called when this form is entered. The controller should set
            /// the product being reviewed.
            /// </summary>
            void EnteringForm();

            /// <summary>
            /// Called to ask the controller how many of the current product
            /// type are being ordered.
            /// </summary>
            int GetQuantity();

            /// <summary>
            /// Called to tell the controller how many of the current product
            /// type are being ordered.
            /// </summary>
            void SetQuantityOrdered(int number);

            /// <summary>
            /// The maximum number of products that can be ordered. If
            /// there is no maximum, set this to 99.
            /// </summary>
            int MaximumQuantity { get; }

            /// <summary>
            /// The minimum number of products that can be ordered. This
            /// is usually one, unless the minimum is zero, in which case
            /// this should return one.
            /// </summary>
            int MinimumQuantity { get; }

            /// <summary>
            /// The string value for the total price, or an empty string if there is no price.
            /// This includes all currency symbols, formats and locales.
            /// </summary>
            string OrderTotal { get;  }

            /// <summary>
            /// Determines whether or not the order total is visible on the form.
            /// Price Restrictions can make it visible in a task, while other price
            /// restrictions can hide it in the same task.
            /// </summary>
            bool ShowOrderTotal { get; }
        }
    }
}
