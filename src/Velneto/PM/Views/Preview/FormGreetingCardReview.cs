/*
 * Runs the kiosk screen where a customer reviews a greeting card order, previews its faces and
 * sets the quantity. Each time the screen is activated, OneTimeSetup builds a WPF previewer and
 * selector pair and places the pair inside the two ElementHosts. The folded pair is used when the
 * controller reports 4 faces and the flat pair otherwise. The controller then feeds the screen
 * through three events: CardFaceReady brings face bitmaps, RefreshFields updates the quantity and
 * totals, and MaximumQuantityExceeded shows a warning. Front, Inside and Back view changes from
 * the arrow buttons or the selector all go through ChangeToNewViewState, which keeps the selector,
 * the previewer and the arrows in step. DisposeElementHostControls tears the pairs down and sets
 * _needsOneTimeSetup, so the next activation rebuilds them.
 */
#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using GuiWPF = Velneto.RetailPlatform.Gui.WPF;
using Velneto.PM.Views.Keyboards;
using System.Windows.Forms.Integration;
using System.Windows;

namespace Velneto.PM.Views.Preview
{
    /// <summary>
    /// Summary description for FormGreetingCardReview.
    /// </summary>
    public class FormGreetingCardReview : KioskFormBase, IKioskActionSettings, IKioskViewTransition, IKioskViewTransition3
    {
        #region Private Field Declarations

        /// <summary>
        /// The flat pair serves products whose CardFaces is not 4. It is created in OneTimeSetup
        /// and set back to null by DisposeElementHostControls, so it is null before the first
        /// activation.
        /// </summary>
        private FlatCardPreviewer3D flat_previewer;
        private FlatCardFaceSelector flat_selector;

        /// <summary>
        /// The folded pair serves products whose CardFaces is exactly 4. It has the same lifetime
        /// as the flat pair.
        /// </summary>
        private FoldedCardPreviewer3D folded_previewer;
        private CardFaceSelector folded_selector;

        private System.ComponentModel.IContainer components;

        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel customQuantityLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton customQuantityButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton quantityUpBtn;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel productLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton quantityDownBtn;
        
        /// <summary>
        /// While this is true, the next OneTimeSetup builds the previewers. OneTimeSetup clears it,
        /// and DisposeElementHostControls sets it again so that the next activation starts fresh.
        /// </summary>
        private bool _needsOneTimeSetup = true;

        protected Velneto.PM.GUIComponents.OrderInformationFields orderFields;
        private Velneto.RetailPlatform.Gui.WinForm.TextField quantityField;
        /// <summary>
        /// elementHost holds the large previewer and elementHost1 holds the small selector. Each
        /// gets a new background image in OneTimeSetup, and that image is disposed in
        /// DisposeElementHostControls.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost elementHost;
        private System.Windows.Forms.Integration.ElementHost elementHost1;

        private ImageButton nextViewBtn;
        private ImageButton prevViewBtn; 
        private BorderPanel borderPanel;
        private TransparentLabel changeViewLbl;
        #endregion

        /// <summary>
        /// Constructor, called by the framework
        /// </summary>
        /// <param name="vs">The ViewSettings specified in the navigation xml</param>
        public FormGreetingCardReview( ViewSettings vs )
            : base(vs)
        {
            //
            // The designer manipulates this section
            //
            InitializeComponent();
        }

        #region Members to adhere to IKioskViewTransition

        /// <summary>
        /// This is the base Controller cast to this form's interface. If the controller does not
        /// implement IController, the cast yields null and every use of MyController throws.
        /// </summary>
        private IController MyController
        {
            get { return this.Controller as IController; }
        }

        /// <summary>
        /// Checks to see if this form is the active form
        /// </summary>
        public bool IsActiveForm
        {
            get
            {
                // When there is no Navigator, the form counts itself as active, so the controller
                // event handlers still act.
                if (Navigator == null)
                    return true;
                else
                    return base.IsActiveForm;
            }
        }

        /// <summary>
        /// Get the database key of the graphic to be displayed on the action button
        /// </summary>
        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        /// <summary>
        /// Get the database key of the text to be displayed next to the action button
        /// </summary>
        public string ActionTextKey
        {
            get { return "Navigate.Done"; }
        }

        /// <summary>
        /// Controls whether the action button is visible
        /// </summary>
        public bool ActionVisible
        {
            get { return true; }
        }
        
        /// <summary>
        ///  Called after this screen has been fully transitioned to,
        /// </summary>
        public void KioskViewActivated()
        {
            // This must run before the subscriptions and Reset calls below, because the previewers
            // it creates are null until then.
            OneTimeSetup();

            // Every activation adds these handlers once. They are removed in
            // DisposeElementHostControls and again in KioskViewRemoved, so each add has a matching
            // remove.
            MyController.RefreshFields += HandleRefreshFields;
            MyController.CardFaceReady += HandleCardFaceReady;

            MyController.MaximumQuantityExceeded += HandleMaximumQuantityExceeded;

            // OneTimeSetup always creates both previewers, so both can be cleared here even though
            // only one is hosted. Faces from an earlier visit stay hidden until CardFaceReady
            // delivers new bitmaps.
            flat_previewer.Reset();
            folded_previewer.Reset();

            flat_previewer[0] = null;
            flat_previewer[1] = null;
            flat_previewer[2] = null;

            folded_previewer[0] = null;
            folded_previewer[1] = null;
            folded_previewer[2] = null;

            // Both arrows start disabled, and ChangeToNewViewState then sets them for the Front
            // view. For example, at Front, next becomes enabled and prev stays disabled.
            nextViewBtn.Enabled = false;
            prevViewBtn.Enabled = false;

            ChangeToNewViewState(CardView.Front);

            // EnteringForm comes after the handlers are attached, so any event it raises already
            // reaches this form.
            MyController.EnteringForm();
            PlayAudio();
        }

        /// <summary>
        /// Events that arrive while the form is inactive are dropped. When an event arrives on a
        /// worker thread, BeginInvoke queues a call to this same method on the GUI thread, and that
        /// call checks IsActiveForm again.
        /// </summary>
        private void HandleCardFaceReady(int index, System.Drawing.Bitmap bitmap)
        {
            if (IsActiveForm)
            {
                if (InvokeRequired)
                {
                    // must marshal this call back onto the gui thread
                    BeginInvoke( new Action<int, System.Drawing.Bitmap>(HandleCardFaceReady), index, bitmap );
                    return;
                }

                // For a 4-face product, the selector gets the face from the previewer at the same
                // index instead of being handed the raw bitmap.
                if (MyController.CardFaces == 4)
                {
                    folded_previewer.SetCardFaceBitmap(index, bitmap);
                    folded_selector[index] = folded_previewer[index];

                    // refresh the entire thing
                    folded_previewer.LookingAt = folded_previewer.LookingAt;
                }
                else if (index < 2) // is a flat product
                {
                    // A flat product only keeps indices 0 and 1, so a bitmap for index 2 or higher
                    // is ignored here. The selector is reset and then given the face that the
                    // previewer now holds at this index.
                    flat_previewer.SetCardFaceBitmap(index, bitmap);
                    flat_selector.Reset();
                    flat_selector[index] = flat_previewer[index];

                    // refresh the entire thing
                    flat_previewer.LookingAt = flat_previewer.LookingAt;
                }
            }
        }

        /// <summary>
        /// All values are pulled from the controller each time. The label uses the singular key
        /// only when exactly 1 card is ordered; for example, 0 and 5 both use the plural key.
        /// </summary>
        private void HandleRefreshFields(object sender, EventArgs e)
        {
            if (IsActiveForm)
            {
                quantityField.Text = MyController.CardsOrdered.ToString();
                quantityUpBtn.Enabled = MyController.CanIncrementQuantity;
                quantityDownBtn.Enabled = MyController.CanDecrementQuantity;
                productLabel.DatabaseKey = MyController.CardsOrdered == 1 ? "FormGreetingReview.Card" : "FormGreetingReview.Cards";

                orderFields.OrderTotalVisible = MyController.ShowOrderTotal;
                orderFields.OrderTotal = MyController.OrderTotal;
                orderFields.PrintsOrderedVisible = MyController.ShowPrintsOrdered;
                orderFields.PrintsOrdered = MyController.PrintsOrdered.ToString();
            }
        }

        /// <summary>
        /// The warning is a modal dialog whose button 0 is pressed automatically after 30 seconds.
        /// It is disposed as soon as ShowDialog returns.
        /// </summary>
        private void HandleMaximumQuantityExceeded(int selected, int limit)
        {
            if (IsActiveForm)
            {
                KioskMessageBox kmb = new KioskMessageBox();

                kmb.ButtonDatabaseKeys = "Dialog.Button.OK";
                kmb.LabelDatabaseKeys = "Common.OK";
                kmb.AutoDismissButtonIndex = 0;
                kmb.AutoDismissSeconds = 30;

                // The limit is substituted first and the selected count second, which is the
                // reverse of the handler's parameter order.
                string message = MediaSupport.Instance.GetTextStringSubst(
                    "FormComboImage.TooManyPictures",
                    new string[] { limit.ToString(), selected.ToString() } );

                kmb.MessageText = message;
                kmb.Owner = this;
                kmb.BackgroundDatabaseKey = "Dialog.Background.Info";

                kmb.ShowDialog();
                kmb.Dispose();
            }
        }

        #endregion

        #region Event handlers for quantity up/down buttons

        /// <summary>
        /// The up and down buttons only ask the controller to change the count. The field, the
        /// arrows and the label update afterwards through RefreshFields.
        /// </summary>
        private void quantityUpBtn_Click( object sender, EventArgs e )
        {
            MyController.IncrementQuantity();
        }

        private void quantityDownBtn_Click( object sender, EventArgs e )
        {
            MyController.DecrementQuantity();
        }
        private void customQuantityButton_Click(object sender, EventArgs e)
        {
            // The dialog blocks until it is closed, and only an OK result changes the quantity.
            NumericKeyboard kbd = new NumericKeyboard();
            kbd.TitleDatabaseKey = "Keyboard.EnterQuantityPrompt";
            kbd.ShowDialog();

            if (kbd.DialogResult == DialogResult.OK)
            {
                // get the value
                string str = kbd.GetPlainText();

                // Empty text leaves qty at 0, and that 0 is sent to the controller. Text that does
                // not parse returns without any change. For example, "12" sends 12, "" sends 0 and
                // "abc" sends nothing.
                int qty = 0;
                if (!string.IsNullOrEmpty(str) && !int.TryParse(str, out qty))
                    return;

                // set the quantity -- explicitly validate it.
                MyController.SetCardsOrdered(qty);
            }
        }

        #endregion

        #region Event handlers for prev/next view buttons

        /// <summary>
        /// A folded card steps from Front to Inside to Back, then wraps to Front;
        /// ChangeToNewViewState disables this button at Back. A flat card toggles between Front and
        /// Back.
        /// </summary>
        private void nextViewBtn_Click(object sender, EventArgs e)
        {
            if (MyController.CardFaces == 4)
            {
                if (folded_previewer.LookingAt == CardView.Front)
                    ChangeToNewViewState(CardView.Inside);
                else if (folded_previewer.LookingAt == CardView.Inside)
                    ChangeToNewViewState(CardView.Back);
                else
                    ChangeToNewViewState(CardView.Front);
            }
            else
            {
                if (flat_previewer.LookingAt == CardView.Front)
                    ChangeToNewViewState(CardView.Back);
                else
                    ChangeToNewViewState(CardView.Front);
            }
        }

        /// <summary>
        /// This mirrors the next button: Inside goes to Front, Back goes to Inside, and Front wraps
        /// to Back. A flat card toggles in the same way as next.
        /// </summary>
        private void prevViewBtn_Click(object sender, EventArgs e)
        {
            if (MyController.CardFaces == 4)
            {
                if (folded_previewer.LookingAt == CardView.Inside)
                    ChangeToNewViewState(CardView.Front);
                else if (folded_previewer.LookingAt == CardView.Back)
                    ChangeToNewViewState(CardView.Inside);
                else
                    ChangeToNewViewState(CardView.Back);
            }
            else
            {
                if (flat_previewer.LookingAt == CardView.Front)
                    ChangeToNewViewState(CardView.Back);
                else
                    ChangeToNewViewState(CardView.Front);
            }
        }


        /// <summary>
        /// The layout is chosen by CardFaces. A value of 4 hosts the folded pair; 2 hosts the flat
        /// pair with the arrows shown; any other value hosts the flat pair with the arrows, the
        /// label and the selector host hidden. Both pairs are created every time, but only one is
        /// hosted.
        /// </summary>
        void OneTimeSetup()
        {
            if (_needsOneTimeSetup)
            {
                flat_previewer = new FlatCardPreviewer3D();
                folded_previewer = new FoldedCardPreviewer3D();

                flat_selector = new FlatCardFaceSelector();
                flat_selector.LookingAt = CardView.Front;

                folded_selector = new CardFaceSelector();
                folded_selector.LookingAt = CardView.Front;

                flat_selector.LookingAtChanged += selector_LookingAtChanged;
                folded_selector.LookingAtChanged += selector_LookingAtChanged;

                orderFields.TotalPicturesVisible = false;
                orderFields.PrintsRemainingVisible = false;
                orderFields.MaxSelectableVisible = false;

                // InitializeProduct is called once per setup, before the quantity button and
                // border queries.
                MyController.InitializeProduct();

                customQuantityButton.Visible = MyController.ShowCustomQuantityButton;
                customQuantityLabel.Visible = MyController.ShowCustomQuantityButton;

                bool computeBorder = MyController.ShouldComputeBorder();

                // Only the flat pair receives the border setting; the folded pair never gets it.
                flat_previewer.ComputeBorder = computeBorder;
                flat_selector.ComputeBorder = computeBorder;

                // The folded branch never calls SetupFlatPreviewerHeightAndWidth. Only the flat
                // previewer is sized from the product dimensions.
                if (MyController.CardFaces == 4)
                {
                    // // Folded 4-sided Greeting Card
                    // setup background of element host to flow with DX5 HL at beginning with normal at the end
                    System.Drawing.Image backgroundImage = GuiUtils.GetBackground(elementHost, true);
                    // These background images are disposed in DisposeElementHostControls, so each
                    // setup must fetch new ones.
                    elementHost.BackgroundImage = backgroundImage;

                    // construct and add the folded previewer
                    elementHost.Child = folded_previewer;

                    // setup background of element host to flow with DX5 Hl at beginning with normal at the end
                    // must call GetBackground with true to get the update HL area or data is not automatically reloaded
                    backgroundImage = GuiUtils.GetBackground(elementHost1, true);
                    elementHost1.BackgroundImage = backgroundImage;

                    // construct and add the folded selector
                    elementHost1.Child = folded_selector;

                    nextViewBtn.Visible = true;
                    prevViewBtn.Visible = true;
                    changeViewLbl.Visible = true;
                    
                    elementHost1.Visible = true;
                }  
                else if (MyController.CardFaces == 2)
                {
                    // // Flat 2-sided Greeting Card

                    SetupFlatPreviewerHeightAndWidth();
                    // setup background of element host to flow with DX5 Hl at beginning with normal at the end
                    // must call GetBackground with true to get the update HL area or data is not automatically reloaded
                    System.Drawing.Image backgroundImage = GuiUtils.GetBackground(elementHost, true);
                    elementHost.BackgroundImage = backgroundImage;

                    // construct and add the flat previewer
                    elementHost.Child = flat_previewer;

                    // setup background of element host to flow with DX5 Hl at beginning with normal at the end
                    // must call GetBackground with true to get the update HL area or data is not automatically reloaded
                    backgroundImage = GuiUtils.GetBackground(elementHost1, true);
                    elementHost1.BackgroundImage = backgroundImage;

                    // construct and add the flat selector
                    elementHost1.Child = flat_selector;

                    nextViewBtn.Visible = true;
                    prevViewBtn.Visible = true;
                    changeViewLbl.Visible = true;

                    elementHost1.Visible = true;
                }
                else
                {
                    // // Flat 1-sided Greeting Card

                    SetupFlatPreviewerHeightAndWidth();
                    // setup background of element host to flow with DX5 Hl at beginning with normal at the end
                    // must call GetBackground with true to get the update HL area or data is not automatically reloaded
                    System.Drawing.Image backgroundImage = GuiUtils.GetBackground(elementHost, true);
                    elementHost.BackgroundImage = backgroundImage;

                    // construct and add the flat previewer
                    elementHost.Child = flat_previewer;

                    // setup background of element host to flow with DX5 Hl at beginning with normal at the end
                    // must call GetBackground with true to get the update HL area or data is not automatically reloaded
                    backgroundImage = GuiUtils.GetBackground(elementHost1, true);
                    elementHost1.BackgroundImage = backgroundImage;

                    // construct and add the flat selector
                    elementHost1.Child = flat_selector;

                    nextViewBtn.Visible = false;
                    prevViewBtn.Visible = false;
                    changeViewLbl.Visible = false;
                    
                    // For a one-sided card the selector host is hidden with the arrows.
                    // ChangeToNewViewState still sets their Enabled state.
                    elementHost1.Visible = false;
                }
            }

            _needsOneTimeSetup = false;
        }

        /// <summary>
        /// The dimensions are swapped only for a landscape product that reports height greater than
        /// width. For example, height 7 and width 5 become height 5 and width 7. The previewer and
        /// selector are given the same values, so the two stay proportional.
        /// </summary>
        void SetupFlatPreviewerHeightAndWidth()
        {
            double height = MyController.GetProductHeight();
            double width = MyController.GetProductWidth();

            // the card size does not take into angle the flipping of the paper, so we flip it, here.
            if (MyController.IsLandscape && (height > width))
            {
                double temp = height;
                height = width;
                width = temp;
            }

            flat_previewer.ProductHeight = height;
            flat_previewer.ProductWidth = width;

            flat_selector.ProductHeight = height;
            flat_selector.ProductWidth = width;
        }

        /// <summary>
        /// A tap on the selector takes the same path as the arrow buttons, so the previewer and the
        /// arrows follow it.
        /// </summary>
        void selector_LookingAtChanged(CardView newView)
        {
            ChangeToNewViewState( newView );
        }

        /// <summary>
        /// Each target is set only when it differs from the new state. This means a nested call
        /// coming back through selector_LookingAtChanged does not set either one a second time.
        /// </summary>
        void ChangeToNewViewState(CardView newState)
        {
            if (MyController.CardFaces == 4)
            {
                if (folded_selector.LookingAt != newState)
                    folded_selector.LookingAt = newState;

                if (folded_previewer.LookingAt != newState)
                    folded_previewer.LookingAt = newState;

                nextViewBtn.Enabled = !(folded_previewer.LookingAt == CardView.Back);
                prevViewBtn.Enabled = !(folded_previewer.LookingAt == CardView.Front);
            }
            else
            {
                // A flat card has no Inside face, so the request is ignored and the buttons keep
                // their current state.
                if (newState == CardView.Inside) return;

                if (flat_selector.LookingAt != newState)
                    flat_selector.LookingAt = newState;

                if (flat_previewer.LookingAt != newState)
                    flat_previewer.LookingAt = newState;

                // For a flat card, Front enables next and disables prev, and Back does the
                // opposite. The folded branch works the same way, with Inside enabling both
                // arrows.
                nextViewBtn.Enabled = !(flat_previewer.LookingAt == CardView.Back);
                prevViewBtn.Enabled = !(flat_previewer.LookingAt == CardView.Front);
            }
        }

        /// <summary>
        /// Any exception ends the teardown at the step that threw, and the exception is discarded.
        /// The flag below is set outside the try, so the next activation still rebuilds everything.
        /// </summary>
        private void DisposeElementHostControls()
        {
            try
            {
                flat_selector.LookingAtChanged -= selector_LookingAtChanged;
                folded_selector.LookingAtChanged -= selector_LookingAtChanged;

                MyController.RefreshFields -= HandleRefreshFields;
                MyController.CardFaceReady -= HandleCardFaceReady;

                MyController.MaximumQuantityExceeded -= HandleMaximumQuantityExceeded;

                // The flat selector has two face slots cleared and the folded selector has three,
                // to match the face counts each one serves.
                if (flat_selector != null)
                {
                    flat_selector[0] = null;
                    flat_selector[1] = null;
                    
                    flat_selector = null;
                }

                if (folded_selector != null)
                {
                    folded_selector[0] = null;
                    folded_selector[1] = null;
                    folded_selector[2] = null;

                    folded_selector = null;
                }

                if (flat_previewer != null)
                {
                    flat_previewer.Reset();
                    flat_previewer = null;
                }

                if (folded_previewer != null)
                {
                    folded_previewer.Reset();
                    folded_previewer = null;
                }

                // Each background image is disposed and detached before the hosted child is
                // removed. OneTimeSetup supplies new images on the next activation.
                if (elementHost != null)
                {
                    if (elementHost.BackgroundImage != null)
                    {
                        elementHost.BackgroundImage.Dispose();
                        elementHost.BackgroundImage = null;
                    }

                    elementHost.Child = null;
                }

                if (elementHost1 != null)
                {
                    if (elementHost1.BackgroundImage != null)
                    {
                        elementHost1.BackgroundImage.Dispose();
                        elementHost1.BackgroundImage = null;
                    }

                    elementHost1.Child = null;
                }    
            }
            catch (Exception)
            {
                // swallow on purpose
            }
            _needsOneTimeSetup = true;
        }

        /// <summary>
        ///  Called after this screen has been fully transitioned from,
        /// </summary>
        public void KioskViewRemoved()
        {
            // These unsubscriptions are repeated here so that the controller handlers are detached
            // even if the teardown stopped early on an exception.
            DisposeElementHostControls();

            MyController.RefreshFields -= HandleRefreshFields;
            MyController.CardFaceReady -= HandleCardFaceReady;

            MyController.MaximumQuantityExceeded -= HandleMaximumQuantityExceeded;

            // LeavingForm is called only after the view has detached from the controller's events.
            MyController.LeavingForm();
        }
        #endregion

        /// <summary>
        /// The teardown also runs here. If KioskViewRemoved runs it again, the selectors are
        /// already null, so that run stops at its first step and the exception is discarded.
        /// </summary>
        public override void HandlePrevious()
        {
            // as a precaution, clear the selected quantity by setting it to an invalid value
            DisposeElementHostControls();
            MyController.SetCardsOrdered(-1);

            base.HandlePrevious();
        }

        /// <summary>
        /// Managed teardown releases the hosted WPF content first. It then removes the click
        /// handlers that InitializeComponent attached before disposing the designer components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeElementHostControls();

                this.customQuantityButton.Click -= this.customQuantityButton_Click;
                this.quantityUpBtn.Click -= this.quantityUpBtn_Click;
                this.quantityDownBtn.Click -= this.quantityDownBtn_Click;
                this.nextViewBtn.Click -= this.nextViewBtn_Click;
                this.prevViewBtn.Click -= this.prevViewBtn_Click;

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// This is the controller contract: the view reads state through the properties and redraws
        /// when the events fire. CardFaces selects the layout, with 4 for folded, 2 for flat
        /// two-sided and any other value for flat one-sided.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            void LeavingForm();

            bool CanIncrementQuantity { get; }
            bool CanDecrementQuantity { get; }

            void IncrementQuantity();
            void DecrementQuantity();

            void SetCardsOrdered(int number);

            int CardsOrdered { get; }
            int CardFaces { get; }
            bool IsLandscape { get; }


            int PrintsOrdered { get; }
            string OrderTotal { get; }

            bool ShowOrderTotal { get; }
            bool ShowPrintsOrdered { get; }
            bool ShowCustomQuantityButton { get; }

            /// <summary>
            /// The handler for this event accepts calls from any thread and moves them onto the GUI
            /// thread. The view clears face indices 0 through 2.
            /// </summary>
            event Action<int, System.Drawing.Bitmap> CardFaceReady;
            /// <summary>
            /// The arguments are the selected count followed by the limit.
            /// </summary>
            event Action<int, int> MaximumQuantityExceeded;

            event EventHandler RefreshFields;

            /// <summary>
            /// View should call this to find out if it needs to compute a border for the
            /// product area.
            /// </summary>
            /// <returns>True or False</returns>
            bool ShouldComputeBorder();
            /// <summary>
            /// View will call this when it needs to know the width to use for the product frame
            /// </summary>
            /// <returns></returns>
            double GetProductWidth();

            /// <summary>
            /// View will call this when it needs to know the height to use for the product frame
            /// </summary>
            /// <returns></returns>
            double GetProductHeight();

            /// <summary>
            /// Allows the view to say "we're in immediacy mode"
            /// </summary>
            void HandleImmediacy();

            void InitializeProduct();

        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.customQuantityLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.customQuantityButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.quantityUpBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.productLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.quantityDownBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFields();
            this.quantityField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.nextViewBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.prevViewBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.borderPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.changeViewLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.SuspendLayout();
            // 
            // customQuantityLabel
            // 
            this.customQuantityLabel.DatabaseKey = "FormBatchCustomSelect2.QuantityButton";
            this.customQuantityLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.customQuantityLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskTextButton12Font;
            this.customQuantityLabel.ForeColor = System.Drawing.Color.White;
            this.customQuantityLabel.IdentifierForControl = null;
            this.customQuantityLabel.Location = new System.Drawing.Point(788, 436);
            this.customQuantityLabel.Name = "customQuantityLabel";
            this.customQuantityLabel.Size = new System.Drawing.Size(103, 45);
            this.customQuantityLabel.StaticContentControl = true;
            this.customQuantityLabel.TabIndex = 123;
            this.customQuantityLabel.Text = "transparentLabel1";
            this.customQuantityLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.customQuantityLabel.TextAlignLocked = false;
            this.customQuantityLabel.TextColorKey = null;
            this.customQuantityLabel.TextDatabaseKey = "FormBatchCustomSelect2.QuantityButton";
            this.customQuantityLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskTextButton12Font;
            this.customQuantityLabel.TextMargin = 0;
            this.customQuantityLabel.TextOpacity = ((byte)(255));
            this.customQuantityLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customQuantityLabel.TextUseParentText = true;
            this.customQuantityLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // customQuantityButton
            // 
            this.customQuantityButton.DatabaseKey = "Keypad.Button";
            this.customQuantityButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskTextButtonFont;
            this.customQuantityButton.Hilighted = false;
            this.customQuantityButton.IdentifierForControl = null;
            this.customQuantityButton.Location = new System.Drawing.Point(800, 358);
            this.customQuantityButton.Name = "customQuantityButton";
            this.customQuantityButton.Size = new System.Drawing.Size(79, 79);
            this.customQuantityButton.StaticContentControl = true;
            this.customQuantityButton.TabIndex = 122;
            this.customQuantityButton.Text = null;
            this.customQuantityButton.TextAlignLocked = false;
            this.customQuantityButton.TextColorKey = null;
            this.customQuantityButton.TextDatabaseKey = null;
            this.customQuantityButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskTextButtonFont;
            this.customQuantityButton.TextMargin = 0;
            this.customQuantityButton.TextOpacity = ((byte)(255));
            this.customQuantityButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customQuantityButton.TextUseParentText = false;
            this.customQuantityButton.Trimming = System.Drawing.StringTrimming.Word;
            this.customQuantityButton.Click += new System.EventHandler(this.customQuantityButton_Click);
            // 
            // quantityUpBtn
            // 
            this.quantityUpBtn.DatabaseKey = "Common.SmallArrowUp";
            this.quantityUpBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskTextButtonFont;
            this.quantityUpBtn.Hilighted = false;
            this.quantityUpBtn.IdentifierForControl = null;
            this.quantityUpBtn.Location = new System.Drawing.Point(803, 229);
            this.quantityUpBtn.Name = "quantityUpBtn";
            this.quantityUpBtn.Size = new System.Drawing.Size(75, 43);
            this.quantityUpBtn.StaticContentControl = true;
            this.quantityUpBtn.TabIndex = 117;
            this.quantityUpBtn.Text = null;
            this.quantityUpBtn.TextAlignLocked = false;
            this.quantityUpBtn.TextColorKey = null;
            this.quantityUpBtn.TextDatabaseKey = null;
            this.quantityUpBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskTextButtonFont;
            this.quantityUpBtn.TextMargin = 0;
            this.quantityUpBtn.TextOpacity = ((byte)(255));
            this.quantityUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.TextUseParentText = false;
            this.quantityUpBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.Click += new System.EventHandler(this.quantityUpBtn_Click);
            // 
            // productLabel
            // 
            this.productLabel.DatabaseKey = "FormGreetingReview.Cards";
            this.productLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.productLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskTextLabel5Font;
            this.productLabel.ForeColor = System.Drawing.Color.White;
            this.productLabel.IdentifierForControl = null;
            this.productLabel.Location = new System.Drawing.Point(878, 257);
            this.productLabel.Name = "productLabel";
            this.productLabel.Size = new System.Drawing.Size(138, 69);
            this.productLabel.StaticContentControl = true;
            this.productLabel.TabIndex = 120;
            this.productLabel.Text = "quantityLabel";
            this.productLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.productLabel.TextAlignLocked = false;
            this.productLabel.TextColorKey = null;
            this.productLabel.TextDatabaseKey = "FormGreetingReview.Cards";
            this.productLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskTextLabel5Font;
            this.productLabel.TextMargin = 0;
            this.productLabel.TextOpacity = ((byte)(255));
            this.productLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.productLabel.TextUseParentText = true;
            this.productLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // quantityDownBtn
            // 
            this.quantityDownBtn.DatabaseKey = "Common.SmallArrowDown";
            this.quantityDownBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskTextButtonFont;
            this.quantityDownBtn.Hilighted = false;
            this.quantityDownBtn.IdentifierForControl = null;
            this.quantityDownBtn.Location = new System.Drawing.Point(803, 309);
            this.quantityDownBtn.Name = "quantityDownBtn";
            this.quantityDownBtn.Size = new System.Drawing.Size(75, 43);
            this.quantityDownBtn.StaticContentControl = true;
            this.quantityDownBtn.TabIndex = 118;
            this.quantityDownBtn.Text = null;
            this.quantityDownBtn.TextAlignLocked = false;
            this.quantityDownBtn.TextColorKey = null;
            this.quantityDownBtn.TextDatabaseKey = null;
            this.quantityDownBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskTextButtonFont;
            this.quantityDownBtn.TextMargin = 0;
            this.quantityDownBtn.TextOpacity = ((byte)(255));
            this.quantityDownBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.TextUseParentText = false;
            this.quantityDownBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.Click += new System.EventHandler(this.quantityDownBtn_Click);
            // 
            // orderFields
            // 
            this.orderFields.LocalizedCoordsLanguage = "";
            this.orderFields.Location = new System.Drawing.Point(748, 640);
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
            this.orderFields.Size = new System.Drawing.Size(276, 128);
            this.orderFields.TabIndex = 121;
            this.orderFields.TotalPictures = "";
            this.orderFields.TotalPicturesVisible = true;
            // 
            // quantityField
            // 
            this.quantityField.DatabaseKey = "Setup.SingleNumberField";
            this.quantityField.ForeColor = System.Drawing.Color.White;
            this.quantityField.Location = new System.Drawing.Point(809, 274);
            this.quantityField.Name = "quantityField";
            this.quantityField.Size = new System.Drawing.Size(63, 34);
            this.quantityField.TabIndex = 124;
            this.quantityField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.quantityField.TextAlignLocked = false;
            this.quantityField.TextColorKey = null;
            this.quantityField.TextDatabaseKey = null;
            this.quantityField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskButtonNumberTransparentBackgroundFont;
            this.quantityField.TextMargin = 5;
            this.quantityField.TextOpacity = ((byte)(255));
            this.quantityField.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityField.TextUseParentText = true;
            // 
            // elementHost
            // 
            this.elementHost.Location = new System.Drawing.Point(46, 119);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(612, 612);
            this.elementHost.TabIndex = 125;
            this.elementHost.Text = "elementHost1";
            this.elementHost.Child = null;
            // 
            // nextViewBtn
            // 
            this.nextViewBtn.DatabaseKey = "Common.SmallArrowNext";
            this.nextViewBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskTextButtonFont;
            this.nextViewBtn.Hilighted = false;
            this.nextViewBtn.IdentifierForControl = null;
            this.nextViewBtn.Location = new System.Drawing.Point(660, 374);
            this.nextViewBtn.Name = "nextViewBtn";
            this.nextViewBtn.Size = new System.Drawing.Size(43, 75);
            this.nextViewBtn.StaticContentControl = true;
            this.nextViewBtn.TabIndex = 126;
            this.nextViewBtn.Text = null;
            this.nextViewBtn.TextAlignLocked = false;
            this.nextViewBtn.TextColorKey = null;
            this.nextViewBtn.TextDatabaseKey = null;
            this.nextViewBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskTextButtonFont;
            this.nextViewBtn.TextMargin = 0;
            this.nextViewBtn.TextOpacity = ((byte)(255));
            this.nextViewBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextViewBtn.TextUseParentText = false;
            this.nextViewBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.nextViewBtn.Click += new System.EventHandler(this.nextViewBtn_Click);
            // 
            // prevViewBtn
            // 
            this.prevViewBtn.DatabaseKey = "Common.SmallArrowPrev";
            this.prevViewBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskTextButtonFont;
            this.prevViewBtn.Hilighted = false;
            this.prevViewBtn.IdentifierForControl = null;
            this.prevViewBtn.Location = new System.Drawing.Point(0, 374);
            this.prevViewBtn.Name = "prevViewBtn";
            this.prevViewBtn.Size = new System.Drawing.Size(43, 75);
            this.prevViewBtn.StaticContentControl = true;
            this.prevViewBtn.TabIndex = 127;
            this.prevViewBtn.Text = null;
            this.prevViewBtn.TextAlignLocked = false;
            this.prevViewBtn.TextColorKey = null;
            this.prevViewBtn.TextDatabaseKey = null;
            this.prevViewBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskTextButtonFont;
            this.prevViewBtn.TextMargin = 0;
            this.prevViewBtn.TextOpacity = ((byte)(255));
            this.prevViewBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.prevViewBtn.TextUseParentText = false;
            this.prevViewBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.prevViewBtn.Click += new System.EventHandler(this.prevViewBtn_Click);
            // 
            // borderPanel
            // 
            this.borderPanel.DatabaseKey = "FormEditAddText.EditPreviewArea";
            this.borderPanel.Location = new System.Drawing.Point(0, 82);
            this.borderPanel.Name = "borderPanel";
            this.borderPanel.Size = new System.Drawing.Size(707, 686);
            this.borderPanel.TabIndex = 128;
            // 
            // changeViewLbl
            // 
            this.changeViewLbl.DatabaseKey = "FormBatchSelectTN.ChangeView";
            this.changeViewLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.changeViewLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskTextLabel5Font;
            this.changeViewLbl.ForeColor = System.Drawing.Color.White;
            this.changeViewLbl.IdentifierForControl = null;
            this.changeViewLbl.Location = new System.Drawing.Point(740, 508);
            this.changeViewLbl.Name = "changeViewLbl";
            this.changeViewLbl.Size = new System.Drawing.Size(254, 25);
            this.changeViewLbl.StaticContentControl = true;
            this.changeViewLbl.TabIndex = 132;
            this.changeViewLbl.Text = "transparentLabel1";
            this.changeViewLbl.TextAlignLocked = false;
            this.changeViewLbl.TextColorKey = null;
            this.changeViewLbl.TextDatabaseKey = "FormBatchSelectTN.ChangeView";
            this.changeViewLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskTextLabel5Font;
            this.changeViewLbl.TextMargin = 0;
            this.changeViewLbl.TextOpacity = ((byte)(255));
            this.changeViewLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.changeViewLbl.TextUseParentText = true;
            this.changeViewLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // elementHost1
            // 
            this.elementHost1.Location = new System.Drawing.Point(719, 534);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(297, 100);
            this.elementHost1.TabIndex = 134;
            this.elementHost1.Text = "elementHostBtns";
            this.elementHost1.Child = null;
            // 
            // FormGreetingCardReview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.elementHost1);
            this.Controls.Add(this.elementHost);
            this.Controls.Add(this.changeViewLbl);
            this.Controls.Add(this.customQuantityButton);
            this.Controls.Add(this.customQuantityLabel);
            this.Controls.Add(this.orderFields);
            this.Controls.Add(this.prevViewBtn);
            this.Controls.Add(this.nextViewBtn);
            this.Controls.Add(this.borderPanel);
            this.Controls.Add(this.quantityField);
            this.Controls.Add(this.quantityUpBtn);
            this.Controls.Add(this.productLabel);
            this.Controls.Add(this.quantityDownBtn);
            this.MessageTextKey = "FormGreetingReview.Message";
            this.Name = "FormGreetingCardReview";
            this.Text = "FormGreetingCardReview";
            this.Controls.SetChildIndex(this.quantityDownBtn, 0);
            this.Controls.SetChildIndex(this.productLabel, 0);
            this.Controls.SetChildIndex(this.quantityUpBtn, 0);
            this.Controls.SetChildIndex(this.quantityField, 0);
            this.Controls.SetChildIndex(this.borderPanel, 0);
            this.Controls.SetChildIndex(this.nextViewBtn, 0);
            this.Controls.SetChildIndex(this.prevViewBtn, 0);
            this.Controls.SetChildIndex(this.orderFields, 0);
            this.Controls.SetChildIndex(this.customQuantityLabel, 0);
            this.Controls.SetChildIndex(this.customQuantityButton, 0);
            this.Controls.SetChildIndex(this.changeViewLbl, 0);
            this.Controls.SetChildIndex(this.elementHost, 0);
            this.Controls.SetChildIndex(this.elementHost1, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }

    #pragma warning restore 1591
}
