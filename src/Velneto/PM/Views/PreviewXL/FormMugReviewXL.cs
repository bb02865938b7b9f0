using Velneto.PM.CommonFormsXL;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace Velneto.PM.Views.PreviewXL
{
    /// <summary>
    /// Summary description for FormMugReviewXL.
    /// </summary>
    public class FormMugReviewXL : KpkFormBaseXL, IKioskActionSettings, IKioskViewTransition, IKioskViewTransition3
    {
        /// <summary>
        /// Preview the Mug (2D).
        /// </summary>
        private UpsellMugControl2D mug2DPreviewer;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ImageButton quantityUpBtn;
        private TransparentLabel productLabel;
        private ImageButton quantityDownBtn;
        protected OrderInformationFieldsXL orderFields;
        private TextField quantityField;
        private ElementHost elementHost;
        /// <summary>
        /// This is a flag used to check to see if we have already
        /// done the initialization to display the prices, assests, etc.
        /// </summary>
        private bool _needsOneTimeSetup = true;
        private BorderPanel borderPanel;
        protected System.Windows.Forms.PictureBox panelLine1;

        #region Initialization
        /// <summary>
        /// Constructor for XamlSharp Controller.
        /// </summary>
        public FormMugReviewXL() => InitializeComponent();

        /// <summary>
        /// Constructor for Kodakery Controller.
        /// Must be called by derived class to ensure correct construction ordering.
        /// </summary>
        /// <param name="vs"></param>
        public FormMugReviewXL(ViewSettings vs) : base(vs) => InitializeComponent();

        /// <summary>
        /// MyController - The IController interface for this Form.
        /// </summary>
        private IController MyController => this.Controller as IController;

        /// <summary>
        /// To display online help, controllers of IHelpModalScreenSet should use the IsActiveForm property instead of Visible.
        /// </summary>
        public bool IsActiveForm => this.Navigator == null || base.IsActiveForm; // KioskFormBase.IsActiveForm

        #endregion

        #region IKioskActionSettings functions
        public string ActionGraphicKey => "Navigate.Action.Done";

        public string ActionTextKey => "Navigate.Done";

        public bool ActionVisible => true;

        #endregion

        #region IKioskViewTransition functions

        /// <summary>
        /// KioskViewActivated, called as a global event to be sure that all other controls
        /// are properly loaded.  It then safe to set the TabOrder properties on the
        /// controls
        /// </summary>
        /// 
        public override void KioskViewActivated()
        {
            OneTimeSetup();
            
            StartCheckingForMediaGone();
            MyController.RefreshFields += this.HandleRefreshFields;
            MyController.MugReady += HandleCardFaceReady;
            MyController.MaximumQuantityExceeded += HandleMaximumQuantityExceeded;
            MyController.EnteringForm();
            elementHost.BackColorTransparent = false;
        }

        private void HandleCardFaceReady(int index, Bitmap bitmap)
        {
            if (IsActiveForm)
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action<int, Bitmap>(HandleCardFaceReady), new object[] { index, bitmap });
                    return;
                }
                mug2DPreviewer.IsRoyalty = MyController.IsRoyalty;
                mug2DPreviewer.SetCreativeBitmap(bitmap);
            }
            
        }

        /// <summary>
        /// Where the form fields are populated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleRefreshFields(object sender, EventArgs e)
        {
            if (IsActiveForm)
            {
                this.quantityField.Text = MyController.MugsOrdered.ToString();
                this.quantityUpBtn.Enabled = MyController.CanIncrementQuantity;
                this.quantityDownBtn.Enabled = MyController.CanDecrementQuantity;
                productLabel.DatabaseKey = MyController.MugsOrdered == 1 ? "FormMugReviewXL.Mug" : "FormMugReviewXL.Mugs";
                orderFields.OrderTotalVisible = MyController.ShowOrderTotal;
                orderFields.OrderTotal = MyController.OrderTotal;
                orderFields.PrintsOrderedVisible = MyController.ShowPrintsOrdered;
                orderFields.PrintsOrdered = MyController.PrintsOrdered.ToString();              
            }
        }

        private void HandleMaximumQuantityExceeded(int selected, int limit)
        {
            if (IsActiveForm)
            {
                KioskMessageWindowXL messageWindow = new KioskMessageWindowXL();
                messageWindow.ButtonDatabaseKeys = "Dialog.Button.OK";
                messageWindow.LabelDatabaseKeys = "Common.OK";
                messageWindow.AutoDismissButtonIndex = 0;
                messageWindow.AutoDismissSeconds = 30;

                string messageText = MediaSupport.Instance.GetTextStringSubst("FormComboImage.TooManyPictures", new string[] { limit.ToString(), selected.ToString() });
                messageWindow.MessageText = messageText;
                messageWindow.BackgroundDatabaseKey = "Dialog.Background.Info";

                messageWindow.ShowDialog();
                int pressedButton = messageWindow.ButtonPressed;
                messageWindow = null;
            }
        }

        /// <summary>
        /// quantityUpBtn_Click, increment the amount of mugs ordered.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void quantityUpBtn_Click(object sender, EventArgs e) => MyController.IncrementQuantity();

        /// <summary>
        /// quantityDownBtn_Click, decrement the amount of mugs ordered.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void quantityDownBtn_Click(object sender, EventArgs e) => MyController.DecrementQuantity();

        /// <summary>
        /// customQuantityButton_Click, show the numeric keyboard for user to enter
        /// their custom quantity.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void customQuantityButton_Click(object sender, EventArgs e)
        {
            const int minValue = 0;
            NumericKeyboardXL keyboard = new NumericKeyboardXL();
            keyboard.TitleDatabaseKey = "Keyboard.EnterQuantityPrompt";

            keyboard.ShowDialog();
            if (keyboard.DialogResult == DialogResult.OK)
            {
                // Get the number that the user entered.
                string userNumber = keyboard.GetPlainText();

                int quantity = minValue;
                if (!string.IsNullOrEmpty(userNumber) && !int.TryParse(userNumber, out quantity))
                    return;
                MyController.SetMugsOrdered(quantity);
            }
        }


        /// <summary>
        /// Performs one time assets been programmed initialization tasks for showing the dialog
        /// </summary>
        private void OneTimeSetup()
        {
            if (this._needsOneTimeSetup)
            {
                // Set the Order Fields
                this.orderFields.TotalPicturesVisible = false;
                this.orderFields.PrintsRemainingVisible = false;
                this.orderFields.MaxSelectableVisible = false;
                this.orderFields.PrintsOrderedVisible = false;

                MyController.InitializeProduct();
                this.mug2DPreviewer = new UpsellMugControl2D();
                this.elementHost.Child = this.mug2DPreviewer;
                Image background = GuiUtils.GetBackground(this.elementHost, true);
                this.elementHost.BackgroundImage = background;
            }
            this._needsOneTimeSetup = false;
        }

        /// <summary>
        /// Performs cleanup.
        /// </summary>
        private void Cleanup()
        {
            try
            {
                MyController.RefreshFields -= this.HandleRefreshFields;
                MyController.MugReady -= HandleCardFaceReady;
                MyController.MaximumQuantityExceeded -= HandleMaximumQuantityExceeded;
                if (this.mug2DPreviewer != null)
                {
                    this.mug2DPreviewer = null;
                }
                if (this.elementHost != null)
                {
                    if (this.elementHost.BackgroundImage != null)
                    {
                        this.elementHost.BackgroundImage.Dispose();
                        this.elementHost.BackgroundImage = null;
                    }

                    System.Windows.FrameworkElement childFrameworkElement = this.elementHost.Child as System.Windows.FrameworkElement;
                    if (childFrameworkElement != null)
                    {
                        System.Windows.SizeChangedEventHandler eventHandler =
                            (System.Windows.SizeChangedEventHandler)System.Delegate.CreateDelegate(typeof(System.Windows.SizeChangedEventHandler),
                                this.elementHost, "childFrameworkElement_SizeChanged");
                        childFrameworkElement.SizeChanged -= eventHandler;
                    }
                    this.elementHost.Child = null;
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("FormMugReviewXL::Cleanup:  ", ex.Message);
            }

            this._needsOneTimeSetup = true;
        }

        /// <summary>
        /// Perform any helper functions before kiosk view is removed
        /// </summary>
        /// 
        public override void KioskViewRemoved()
        {
            Cleanup();

            // Clean up should also includes unregister the event handlers.
            MyController.RefreshFields -= this.HandleRefreshFields;
            MyController.MugReady -= HandleCardFaceReady;
            MyController.MaximumQuantityExceeded -= HandleMaximumQuantityExceeded;
            MyController.LeavingForm();
            base.KioskViewRemoved();
        }

        #endregion

        #region Kiosk Navigation
        public override void HandlePrevious()
        {
            this.Cleanup();
            MyController.SetMugsOrdered(-1);
            base.HandlePrevious();
        }

        public override void HandleAction()
        {
            MyController.HandleImmediacy();
            base.HandleAction();
        }
        #endregion

        #region IDisposable
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.quantityUpBtn.Click -= new System.EventHandler(this.quantityUpBtn_Click);
                this.quantityDownBtn.Click -= new System.EventHandler(this.quantityDownBtn_Click);
                this.Cleanup();
                if (this.elementHost != null)
                {
                    this.elementHost.Dispose();
                    this.elementHost = null;
                }


                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.quantityUpBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.productLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.quantityDownBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFieldsXL();
            this.quantityField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.borderPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.panelLine1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.panelLine1)).BeginInit();
            this.SuspendLayout();
            // 
            // quantityUpBtn
            // 
            this.quantityUpBtn.DatabaseKey = "Common.SmallArrowUp";
            this.quantityUpBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.quantityUpBtn.Hilighted = false;
            this.quantityUpBtn.IdentifierForControl = null;
            this.quantityUpBtn.Location = new System.Drawing.Point(1677, 360);
            this.quantityUpBtn.Name = "quantityUpBtn";
            this.quantityUpBtn.SecureLogging = false;
            this.quantityUpBtn.Size = new System.Drawing.Size(55, 46);
            this.quantityUpBtn.StaticContentControl = true;
            this.quantityUpBtn.TabIndex = 117;
            this.quantityUpBtn.Text = null;
            this.quantityUpBtn.TextAlignLocked = false;
            this.quantityUpBtn.TextColorKey = null;
            this.quantityUpBtn.TextDatabaseKey = null;
            this.quantityUpBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.quantityUpBtn.TextMargin = 0;
            this.quantityUpBtn.TextOpacity = 255;
            this.quantityUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.TextUseParentText = false;
            this.quantityUpBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.Click += new System.EventHandler(this.quantityUpBtn_Click);
            // 
            // productLabel
            // 
            this.productLabel.DatabaseKey = "FormOrderSummary.QuantityLabel";
            this.productLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.productLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormStaticText;
            this.productLabel.ForeColor = System.Drawing.Color.White;
            this.productLabel.IdentifierForControl = null;
            this.productLabel.Location = new System.Drawing.Point(1752, 388);
            this.productLabel.Name = "productLabel";
            this.productLabel.Size = new System.Drawing.Size(138, 69);
            this.productLabel.StaticContentControl = true;
            this.productLabel.TabIndex = 120;
            this.productLabel.Text = "quantityLabel";
            this.productLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.productLabel.TextAlignLocked = false;
            this.productLabel.TextColorKey = "Dialog.ButtonText";
            this.productLabel.TextDatabaseKey = "FormOrderSummary.QuantityLabel";
            this.productLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormStaticText;
            this.productLabel.TextMargin = 0;
            this.productLabel.TextOpacity = 255;
            this.productLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.productLabel.TextUseParentText = true;
            this.productLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // quantityDownBtn
            // 
            this.quantityDownBtn.DatabaseKey = "Common.SmallArrowDown";
            this.quantityDownBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.quantityDownBtn.Hilighted = false;
            this.quantityDownBtn.IdentifierForControl = null;
            this.quantityDownBtn.Location = new System.Drawing.Point(1677, 440);
            this.quantityDownBtn.Name = "quantityDownBtn";
            this.quantityDownBtn.SecureLogging = false;
            this.quantityDownBtn.Size = new System.Drawing.Size(55, 46);
            this.quantityDownBtn.StaticContentControl = true;
            this.quantityDownBtn.TabIndex = 118;
            this.quantityDownBtn.Text = null;
            this.quantityDownBtn.TextAlignLocked = false;
            this.quantityDownBtn.TextColorKey = null;
            this.quantityDownBtn.TextDatabaseKey = null;
            this.quantityDownBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.quantityDownBtn.TextMargin = 0;
            this.quantityDownBtn.TextOpacity = 255;
            this.quantityDownBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.TextUseParentText = false;
            this.quantityDownBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.Click += new System.EventHandler(this.quantityDownBtn_Click);
            // 
            // orderFields
            // 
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
            this.orderFields.PrintsOrderedVisible = true;
            this.orderFields.PrintsRemaining = "";
            this.orderFields.PrintsRemainingVisible = false;
            this.orderFields.setPrintsOrderedLabel = "OrderInformation.PrintsOrdered";
            this.orderFields.setTotalPicturesLabel = "OrderInformation.TotalPictures";
            this.orderFields.Size = new System.Drawing.Size(421, 175);
            this.orderFields.StaticContentControl = true;
            this.orderFields.TabIndex = 121;
            this.orderFields.TotalPictures = "";
            this.orderFields.TotalPicturesVisible = true;
            // 
            // quantityField
            // 
            this.quantityField.CaretBackgroundColor = System.Drawing.Color.White;
            this.quantityField.CaretColor = System.Drawing.Color.Black;
            this.quantityField.CaretHeight = 20;
            this.quantityField.CaretPosition = 0;
            this.quantityField.CaretWidth = 2;
            this.quantityField.DatabaseKey = "TN8ImageCellXL.QuantityFieldBackground";
            this.quantityField.ForeColor = System.Drawing.Color.White;
            this.quantityField.Location = new System.Drawing.Point(1679, 412);
            this.quantityField.Name = "quantityField";
            this.quantityField.Size = new System.Drawing.Size(53, 26);
            this.quantityField.SpaceWidth = 6;
            this.quantityField.TabIndex = 124;
            this.quantityField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.quantityField.TextAlignLocked = false;
            this.quantityField.TextColorKey = "Common.Color.Blue";
            this.quantityField.TextDatabaseKey = null;
            this.quantityField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormStaticText;
            this.quantityField.TextMargin = 5;
            this.quantityField.TextOpacity = 255;
            this.quantityField.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityField.TextUseParentText = true;
            // 
            // elementHost
            // 
            this.elementHost.BackColor = System.Drawing.SystemColors.Control;
            this.elementHost.Location = new System.Drawing.Point(338, 142);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(800, 800);
            this.elementHost.TabIndex = 125;
            this.elementHost.Text = "elementHost1";
            this.elementHost.Child = null;
            // 
            // borderPanel
            // 
            this.borderPanel.DatabaseKey = "FormFileInputDeviceInstructionsXL.AnimationBckgnd";
            this.borderPanel.Location = new System.Drawing.Point(388, 163);
            this.borderPanel.Name = "borderPanel";
            this.borderPanel.Size = new System.Drawing.Size(707, 686);
            this.borderPanel.TabIndex = 128;
            this.borderPanel.Visible = false;
            // 
            // panelLine1
            // 
            this.panelLine1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.panelLine1.Location = new System.Drawing.Point(1489, 770);
            this.panelLine1.Name = "panelLine1";
            this.panelLine1.Size = new System.Drawing.Size(421, 1);
            this.panelLine1.TabIndex = 136;
            this.panelLine1.TabStop = false;
            // 
            // FormMugReviewXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.panelLine1);
            this.Controls.Add(this.elementHost);
            this.Controls.Add(this.orderFields);
            this.Controls.Add(this.borderPanel);
            this.Controls.Add(this.quantityField);
            this.Controls.Add(this.quantityUpBtn);
            this.Controls.Add(this.productLabel);
            this.Controls.Add(this.quantityDownBtn);
            this.MessageTextKey = "FormGreetingReview.Message";
            this.Name = "FormMugReviewXL";
            this.Text = "FormGreetingCardReviewXL";
            this.Controls.SetChildIndex(this.quantityDownBtn, 0);
            this.Controls.SetChildIndex(this.productLabel, 0);
            this.Controls.SetChildIndex(this.quantityUpBtn, 0);
            this.Controls.SetChildIndex(this.quantityField, 0);
            this.Controls.SetChildIndex(this.borderPanel, 0);
            this.Controls.SetChildIndex(this.orderFields, 0);
            this.Controls.SetChildIndex(this.elementHost, 0);
            this.Controls.SetChildIndex(this.panelLine1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panelLine1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Controller Interface
        public interface IController
        {
            /// <summary>
            /// Set when the form becomes active.
            /// </summary>
            void EnteringForm();
            /// <summary>
            /// Set when the form becomes deactive.
            /// </summary>
            void LeavingForm();
            /// <summary>
            /// Controls the form's button states.
            /// </summary>
            bool CanIncrementQuantity { get; }
            /// <summary>
            /// Controls the form's button states.
            /// </summary>
            bool CanDecrementQuantity { get; }
            /// <summary>
            /// Increments the Mug quantity up by 1.
            /// </summary>
            void IncrementQuantity();
            /// <summary>
            /// Decrements the Mug quantity down by 1.
            /// </summary>
            void DecrementQuantity();
            /// <summary>
            /// Sets the quantity of Mugs. This property is used when
            /// the user enters a custom quantity. Consequences of this call raising the
            /// quantity value will include changing of the Total price to display to the user
            /// and setting the Creative amount
            /// and the Credit Card Charge to a non-zero value.
            /// </summary>
            /// <param name="number">The new quantity of Mugs.</param>
            void SetMugsOrdered(int number);
            /// <summary>
            /// Gets the current quantity of Mugs.
            /// </summary>
            int MugsOrdered { get; }
            /// <summary>
            /// The form may can this to determined the display orientation of something.
            /// </summary>
            bool IsLandscape { get; }
            /// <summary>
            /// Gets the total number of Prints Ordered.
            /// </summary>
            int PrintsOrdered { get; }
            /// <summary>
            /// Gets the Order Total.
            /// </summary>
            string OrderTotal { get; }
            /// <summary>
            /// Used to determine if the OrderTotal field should be shown.
            /// </summary>
            bool ShowOrderTotal { get; }
            /// <summary>
            /// Used to determine if the PrintsOrdered field should be shown.
            /// </summary>
            bool ShowPrintsOrdered { get; }
            /// <summary>
            /// Preview the Mug.
            /// </summary>
            event Action<int, Bitmap> MugReady;
            /// <summary>
            /// Raised when the form fields need to be refreshed.
            /// </summary>
            event EventHandler RefreshFields;
            /// <summary>
            /// Indicates that the maximum quantity of an order has been reached.
            /// The first int parameter indicates the total selected, the second the limit.
            /// </summary>
            event Action<int, int> MaximumQuantityExceeded;
            /// <summary>
            /// Called when the customer chooses the action (Done) button.
            /// </summary>
            void HandleImmediacy();
            /// <summary>
            /// Programs assets.
            /// </summary>
            void InitializeProduct();
            /// <summary>
            /// Is an image for this mug a royalty image
            /// </summary>
            bool IsRoyalty { get; set; }
        }
        #endregion
    }
}
