/*
 * Shows a cube product in a WPF 3D preview hosted inside a WinForms ElementHost and lets the
 * customer set how many cubes to order. On activation it runs a guarded one-time setup, which
 * builds the preview after the controller has initialized the product. It then subscribes to the
 * controller's three events and calls EnteringForm. The quantity buttons and the numeric keyboard
 * only forward requests to the controller, and the on-screen values change only in
 * HandleRefreshFields. Removal, going back and disposal all run Cleanup, which unsubscribes, tears
 * down the hosted child and re-arms the setup flag.
 */
#region Using Directives

using System;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;
using System.Drawing;
using System.Windows.Forms.Integration;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Gui.WPF;
#endregion Using Directives
namespace Velneto.PM.Views.PreviewXL
{
    /// <summary>
    /// Summary description for FormCubeReviewXL.
    /// </summary>
    public class FormCubeReviewXL : KpkFormBaseXL,  IKioskActionSettings, IKioskViewTransition, IKioskViewTransition3
    {
        /// <summary>
        /// Created in OneTimeSetup and set back to null in Cleanup, so it is null before the first
        /// activation and after the form is left.
        /// </summary>
        private CubeControl3D Cube2DPreviewer = null;
    

        /// <summary>
        /// Contract the form's controller must implement; MyController obtains it with an "as"
        /// cast, so a controller that does not implement it yields null here.
        /// </summary>
        public interface IController
        {
            /// <summary>
            /// The form uses only the bitmap; the int index is passed along but ignored by
            /// HandleCardFaceReady.
            /// </summary>
            event Action<int, Bitmap> CubeReady;

            event EventHandler RefreshFields;

            /// <summary>
            /// Arguments arrive as (selected, limit) and are swapped into the message as (limit,
            /// selected).
            /// </summary>
            event Action<int, int> MaximumQuantityExceeded;

            void EnteringForm();
            void LeavingForm();

            bool CanIncrementQuantity { get; }
            bool CanDecrementQuantity { get; }

            void IncrementQuantity();
            void DecrementQuantity();

            /// <summary>
            /// Called with -1 by HandlePrevious and with 0 when the keyboard returns empty text.
            /// </summary>
            void SetCubesOrdered(int number);
            int CubesOrdered { get; }
            bool IsLandscape { get; }
            int PrintsOrdered { get; }
            string OrderTotal
            {
                get;
            }
            bool IsOrnamentCube { get; }

            void HandleImmediacy();
            void InitializeProduct();
            bool ShowOrderTotal { get; }
            bool ShowPrintsOrdered { get; }
        }
        #region Constructors/Destructor
        public FormCubeReviewXL() : base()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
        }

        public FormCubeReviewXL(ViewSettings vs ) : base(vs)
        {
            // Required for Windows Form Designer support
            InitializeComponent();
        }
        #endregion Constructors/Destructor

        private IController MyController
        {
            get { return base.Controller as IController; }
        }
        public bool IsActiveForm
        {
            // True when no Navigator is attached, so event handlers still update the form outside
            // kiosk navigation.
            get { return ((Navigator == null) || base.IsActiveForm); }
        }
        #region IKioskActionSettings
        public string ActionGraphicKey
        {
            get
            {
                return "Navigate.Action.Done";
            }
        }

        public string ActionTextKey
        {
            get
            {
                return "Navigate.Done";
            }
        }
        public bool ActionVisible
        {
            get
            {
                return true;
            }
        }
        #endregion IKioskActionSettings
        private bool _needsOneTimeSetup = true;
        /// <summary>
        /// Setup must come before subscribing so Cube2DPreviewer exists when CubeReady fires, and
        /// EnteringForm comes last so any events it raises reach handlers that are already
        /// attached.
        /// </summary>
        public override void KioskViewActivated()
        {
            StartCheckingForMediaGone();

            OneTimeSetup();
            MyController.RefreshFields += HandleRefreshFields;
            MyController.CubeReady += HandleCardFaceReady;
            MyController.MaximumQuantityExceeded += HandleMaximumQuantityExceeded;
            MyController.EnteringForm();
            this.elementHost.BackColorTransparent = false;
        }
        /// <summary>
        /// Controller events may arrive off the UI thread; the call is re-posted with BeginInvoke
        /// and re-enters this method on the UI thread, where IsActiveForm is checked again before
        /// the bitmap replaces the preview's creative.
        /// </summary>
        private void HandleCardFaceReady(int index, Bitmap bitmap)
        {
            if (IsActiveForm == true)
            {
                if (this.InvokeRequired == true)
                {
                    this.BeginInvoke(new Action<int, Bitmap>(HandleCardFaceReady), new object[] { index, bitmap });
                    return;
                }
                this.Cube2DPreviewer.SetCreativeBitmap(bitmap);
            }
        }
        private void HandleRefreshFields(object sender, EventArgs e)
        {
            if (IsActiveForm == true)
            {
                this.quantityField.Text = MyController.CubesOrdered.ToString();
                this.quantityUpBtn.Enabled = MyController.CanIncrementQuantity;
                this.quantityDownBtn.Enabled = MyController.CanDecrementQuantity;
                // Picks the label key by count: exactly 1 gives the singular key, while 0 or 2
                // gives the plural key.
                productLabel.DatabaseKey = (MyController.CubesOrdered == 1)? "FormCubeReviewXL.Cube" : "FormCubeReviewXL.Cubes";
                this.orderFields.OrderTotalVisible = MyController.ShowOrderTotal;
                this.orderFields.OrderTotal = MyController.OrderTotal;
                this.orderFields.PrintsOrderedVisible = MyController.ShowPrintsOrdered;
                this.orderFields.PrintsOrdered = MyController.PrintsOrdered.ToString();

            }
        }
        /// <summary>
        /// Shows a modal notice; for selected 12 and limit 10 the substitution array is {"10",
        /// "12"}, so the limit fills the first slot of the text.
        /// </summary>
        private void HandleMaximumQuantityExceeded(int selected, int limit)
        {
            if (IsActiveForm == true)
            {
                 // strMessage will contain database key or direct message that needs rendering
                string[] messages = new string[2];
                messages[0] = limit.ToString();
                messages[1] = selected.ToString();
                string strMessage = "FormComboImage.TooManyPictures";

                KioskMessageWindowXL kioskMessageBox = new KioskMessageWindowXL();
                kioskMessageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                kioskMessageBox.LabelDatabaseKeys = "Common.OK";
                kioskMessageBox.AutoDismissButtonIndex = 0;
                // The dialog closes itself after 30 seconds as if button 0 had been pressed.
                kioskMessageBox.AutoDismissSeconds = 30;

                string messageString = MediaSupport.Instance.GetTextStringSubst(strMessage, messages);
                kioskMessageBox.MessageText = messageString;

                kioskMessageBox.BackgroundDatabaseKey = "Dialog.Background.Info";
                // ShowDialog blocks the UI thread until the dialog is dismissed.
                kioskMessageBox.ShowDialog();
                int buttonPressed = kioskMessageBox.ButtonPressed;
                kioskMessageBox = null;
            }
        }

        private void quantityUpBtn_Click(object sender, EventArgs e)
        {
            MyController.IncrementQuantity();
        }

        private void quantityDownBtn_Click(object sender, EventArgs e)
        {
            MyController.DecrementQuantity();
        }

        private void customQuantityButton_Click(object sender, EventArgs e)
        {
            NumericKeyboardXL keyboard = new NumericKeyboardXL();
            keyboard.TitleDatabaseKey = "Keyboard.EnterQuantityPrompt";
            keyboard.ShowDialog();

            if (keyboard.DialogResult == DialogResult.OK)
            {
                string result = keyboard.GetPlainText();
                int number = 0;
                // Traced cases: "5" sends 5; empty or null text skips parsing and sends 0; "abc"
                // fails parsing and returns without changing the order; "-3" parses and sends -3
                // unchanged.
                if (!string.IsNullOrEmpty(result) && !int.TryParse(result, out number))
                    return;
                MyController.SetCubesOrdered(number);
            }
        }
        #region IKioskViewTransition
        /// <summary>
        /// Runs once per activation cycle, guarded by the flag that Cleanup resets.
        /// InitializeProduct must run before IsOrnamentCube is read, because that value fixes which
        /// kind of CubeControl3D is built.
        /// </summary>
        private void OneTimeSetup()
        {
            if (_needsOneTimeSetup == true)
            {
                orderFields.TotalPicturesVisible = false;
                orderFields.PrintsRemainingVisible = false;
                orderFields.MaxSelectableVisible = false;
                orderFields.PrintsOrderedVisible = false;

                MyController.InitializeProduct();
                bool isForOrnamentCube = MyController.IsOrnamentCube;

                Cube2DPreviewer = new CubeControl3D(isForOrnamentCube);

                elementHost.Child = Cube2DPreviewer;

                // This image is owned by the form and is disposed in Cleanup.
                Image background = Velneto.RetailPlatform.Gui.WinForm.GuiUtils.GetBackground(this.elementHost, true);
                this.elementHost.BackgroundImage = background;
                _needsOneTimeSetup = false;
            }
        }
        /// <summary>
        /// Undoes OneTimeSetup and the event subscriptions. Any exception inside is swallowed, so
        /// the flag reset at the end always runs and the next activation rebuilds the preview.
        /// </summary>
        private void Cleanup()
        {
            try
            {
                MyController.RefreshFields -= HandleRefreshFields;
                MyController.CubeReady -= HandleCardFaceReady;
                MyController.MaximumQuantityExceeded -= HandleMaximumQuantityExceeded;

                if (this.Cube2DPreviewer != null)
                {
                    this.Cube2DPreviewer = null;
                }
                if (this.elementHost != null)
                {
                    if (this.elementHost.BackgroundImage != null)
                    {
                        this.elementHost.BackgroundImage.Dispose();
                        this.elementHost.BackgroundImage = null;
                    }

                    // Unhook the host's SizeChanged handler from the child element.
                    System.Windows.FrameworkElement childFrameworkElement = this.elementHost.Child as System.Windows.FrameworkElement;
                    if (childFrameworkElement != null)
                    {
                        // Builds a delegate bound to the host's instance method of that name;
                        // because delegates compare by target and method, removing this fresh
                        // delegate detaches the one the host added. If no such method exists,
                        // CreateDelegate throws and the catch below absorbs it.
                        System.Windows.SizeChangedEventHandler sizeChangeHandler = (System.Windows.SizeChangedEventHandler)
                         Delegate.CreateDelegate(typeof(System.Windows.SizeChangedEventHandler),
                        this.elementHost, "childFrameworkElement_SizeChanged");
                        childFrameworkElement.SizeChanged -= sizeChangeHandler;

                    }
                    this.elementHost.Child = null;
                }
            }
            catch (Exception)
            {
            }
            _needsOneTimeSetup = true;
        }   


        /// <summary>
        /// Cleanup already unsubscribes, and removing handlers that are not attached has no effect.
        /// LeavingForm is called only after the handlers are detached, so events it raises do not
        /// reach this form.
        /// </summary>
        public override void KioskViewRemoved()
        {
            Cleanup();

            MyController.RefreshFields -= HandleRefreshFields;
            MyController.CubeReady -= HandleCardFaceReady;
            MyController.MaximumQuantityExceeded -= HandleMaximumQuantityExceeded;
            MyController.LeavingForm();
            base.KioskViewRemoved();
        }

        /// <summary>
        /// Tears down the preview before telling the controller -1 and navigating back through the
        /// base class.
        /// </summary>
        public override void HandlePrevious()
        {
            Cleanup();

            MyController.SetCubesOrdered(-1);
            base.HandlePrevious();
        }

        /// <summary>
        /// The controller handles immediacy before the base class performs the action navigation.
        /// </summary>
        public override void HandleAction()
        {
            MyController.HandleImmediacy();
            base.HandleAction();
        }

        #endregion IKioskViewTransition

        /// <summary>
        /// Cleanup runs first so it can still reach elementHost's child and background before the
        /// host itself is disposed and cleared.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                Cleanup();

                if (this.elementHost != null)
                {
                    this.elementHost.Dispose();
                    this.elementHost.Parent = null;
                    this.elementHost = null;
                }
                
                // Removing a newly created EventHandler works because it equals the designer's
                // handler by target and method.
                this.quantityUpBtn.Click -= new EventHandler(this.quantityUpBtn_Click);
                this.quantityDownBtn.Click -= new EventHandler(this.quantityDownBtn_Click);
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private ImageButton quantityUpBtn;
        private TransparentLabel productLabel;
        private ImageButton quantityDownBtn;
        protected OrderInformationFieldsXL orderFields;
        private TextField quantityField;
        /// <summary>
        /// Starts with no child; OneTimeSetup assigns the 3D preview and Cleanup clears it again.
        /// </summary>
        private ElementHost elementHost;
        private BorderPanel borderPanel;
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
            this.SuspendLayout();
            // 
            // quantityUpBtn
            // 
            this.quantityUpBtn.DatabaseKey = "Common.SmallArrowUp";
            this.quantityUpBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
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
            this.quantityUpBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.quantityUpBtn.TextMargin = 0;
            this.quantityUpBtn.TextOpacity = ((byte)(255));
            this.quantityUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.TextUseParentText = false;
            this.quantityUpBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.Click += new System.EventHandler(this.quantityUpBtn_Click);
            // 
            // productLabel
            // 
            this.productLabel.DatabaseKey = "FormOrderSummary.QuantityLabel";
            this.productLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.productLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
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
            this.productLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
            this.productLabel.TextMargin = 0;
            this.productLabel.TextOpacity = ((byte)(255));
            this.productLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.productLabel.TextUseParentText = true;
            this.productLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // quantityDownBtn
            // 
            this.quantityDownBtn.DatabaseKey = "Common.SmallArrowDown";
            this.quantityDownBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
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
            this.quantityDownBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.quantityDownBtn.TextMargin = 0;
            this.quantityDownBtn.TextOpacity = ((byte)(255));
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
            this.quantityField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
            this.quantityField.TextMargin = 5;
            this.quantityField.TextOpacity = ((byte)(255));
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
            // FormCubeReviewXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.elementHost);
            this.Controls.Add(this.orderFields);
            this.Controls.Add(this.borderPanel);
            this.Controls.Add(this.quantityField);
            this.Controls.Add(this.quantityUpBtn);
            this.Controls.Add(this.productLabel);
            this.Controls.Add(this.quantityDownBtn);
            this.MessageTextKey = "FormGreetingReview.Message";
            this.Name = "FormCubeReviewXL";
            this.Text = "FormGreetingCardReviewXL";
            this.Controls.SetChildIndex(this.quantityDownBtn, 0);
            this.Controls.SetChildIndex(this.productLabel, 0);
            this.Controls.SetChildIndex(this.quantityUpBtn, 0);
            this.Controls.SetChildIndex(this.quantityField, 0);
            this.Controls.SetChildIndex(this.borderPanel, 0);
            this.Controls.SetChildIndex(this.orderFields, 0);
            this.Controls.SetChildIndex(this.elementHost, 0);
            this.ResumeLayout(false);

        }
        #endregion Windows Form Designer generated code
    }
}
