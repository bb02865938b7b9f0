/*
 * Runs a kiosk review screen for a greeting-card order. It shows a 3D card preview and a face
 * selector, both hosted in WPF ElementHosts, lets the user change the card quantity, and mirrors
 * the controller's order fields. When the view is activated it builds the WPF controls if needed,
 * subscribes to controller events, clears old faces, starts on the front view and then calls
 * EnteringForm. The controller then pushes face bitmaps and refresh requests back through events.
 * A four-page card uses the folded pair with Front, Inside and Back views, and any other card uses
 * the flat pair with Front and Back only. Previous, view removal and disposal all tear the hosts
 * down and re-arm setup for the next activation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;


using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.PM.Views.Keyboards;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Preview
{
    public partial class FormMyGreetingReview : KioskFormBase, IKioskActionSettings, IKioskViewTransition, IKioskViewTransition3
    {
        /// <summary>
        /// Contract the form's Controller is cast to. The form reads quantities and visibility
        /// flags from it and reacts to its three events.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            void LeavingForm();
            bool CanIncrementQuantity { get; }
            bool CanDecrementQuantity { get; }
            void IncrementQuantity();
            void DecrementQuantity();
            /// <summary>
            /// The form passes -1 from HandlePrevious and 0 when the custom-quantity keyboard
            /// returns empty text.
            /// </summary>
            void SetCardsOrdered(int number);
            int CardsOrdered { get; }
            int CardPages { get; }
            int PrintsOrdered { get; }
            string OrderTotal { get; }
            bool ShowOrderTotal { get; }
            bool ShowPrintsOrdered { get; }
            bool ShowCustomQuantityButton { get; }

            /// <summary>
            /// Carries a face index and its bitmap. The handler may be called off the UI thread, so
            /// it marshals the call itself.
            /// </summary>
            event Action<int, Bitmap> CardFaceReady;

            event EventHandler RefreshFields;
            /// <summary>
            /// Arguments are the selected count and then the limit. The message substitution lists
            /// them in the reverse order: limit first, then selected.
            /// </summary>
            event Action<int, int> MaximumQuantityExceeded;
            
            bool ShouldComputeBorder();
            double GetProductWidth();
            double GetProductHeight();
            bool HasBorder();
        }

        /// <summary>
        /// True means the previewers and selectors must be built at the next activation.
        /// DisposeElementHostControls sets it back to true.
        /// </summary>
        private bool _needsOneTimeSetup = true;

        /// <summary>
        /// The flat and folded pairs are both created in OneTimeSetup, but only the pair matching
        /// CardPages is placed in the hosts. All four fields are null after teardown until setup
        /// runs again.
        /// </summary>
        private FlatCardPreviewer3D flat_previewer;
        private FlatCardFaceSelector flat_selector;

        private FoldedCardPreviewer3D folded_previewer;
        private CardFaceSelector folded_selector;

        public FormMyGreetingReview(ViewSettings vs) : base(vs)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Uses an as-cast, so it is null if Controller is not an IController. Every handler
        /// dereferences it without a check.
        /// </summary>
        private IController MyController
        {
            get
            {
                return Controller as IController;
            }
        }

        /// <summary>
        /// Hides the base property. With no Navigator, the form counts as active, so the controller
        /// event handlers still do their work.
        /// </summary>
        public new bool IsActiveForm
        {
            get
            {
                if (Navigator == null)
                {
                    return true;
                }
                return base.IsActiveForm;
            }
        }

        #region IKioskActionSettings Members

        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        public string ActionTextKey
        {
            get { return "Navigate.Done"; }
        }

        public bool ActionVisible
        {
            get { return true; }
        }

        #endregion

        /// <summary>
        /// Setup has to run first because the previewers it creates are used below. Subscribing
        /// before EnteringForm lets the handlers see events the controller raises during that call.
        /// </summary>
        public void KioskViewActivated()
        {
            OneTimeSetup();

            MyController.RefreshFields += new EventHandler(HandleRefreshFields);
            MyController.CardFaceReady += new Action<int, Bitmap>(HandleCardFaceReady);
            MyController.MaximumQuantityExceeded += new Action<int, int>(HandleMaximumQuantityExceeded);
            
            // Clears faces 0 to 2 from both previewers so a previous visit's card is not shown.
            // Both navigation buttons stay disabled until ChangeToNewViewState sets them.
            flat_previewer.Reset();
            folded_previewer.Reset();
            flat_previewer[0] = null;
            flat_previewer[1] = null;
            flat_previewer[2] = null;
            folded_previewer[0] = null;
            folded_previewer[1] = null;
            folded_previewer[2] = null;
            nextViewBtn.Enabled = false;
            prevViewBtn.Enabled = false;


            // For Front this enables next and disables prev.
            ChangeToNewViewState(CardView.Front);
            MyController.EnteringForm();
            PlayAudio();
        }

        /// <summary>
        /// A call from another thread is re-posted to the UI thread with BeginInvoke. IsActiveForm
        /// is checked again when the posted call runs.
        /// </summary>
        void HandleCardFaceReady(int index, Bitmap bitmap)
        {
            if (IsActiveForm)
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action<int, Bitmap>(HandleCardFaceReady), index, bitmap);
                }
                else
                {
                    if (MyController.CardPages == 4)
                    {
                        // On a four-page card, the bitmap goes into the previewer and the selector
                        // then takes that previewer's face for the same index.
                        folded_previewer.SetCardFaceBitmap(index, bitmap);
                        folded_selector[index] = folded_previewer[index];
                        folded_previewer.LookingAt = folded_previewer.LookingAt;
                    }
                    else if (index < 2)
                    {
                        // A flat card only shows faces 0 and 1, so higher indices are dropped. The
                        // flat selector is reset before each face is copied into it.
                        flat_previewer.SetCardFaceBitmap(index, bitmap);
                        flat_selector.Reset();
                        flat_selector[index] = flat_previewer[index];
                        flat_previewer.LookingAt = flat_previewer.LookingAt;
                    }
                }
            }
        }

        /// <summary>
        /// Pulls every displayed value from the controller in one pass. The label key is singular
        /// only when exactly 1 card is ordered; 0 and 2 both use the plural key.
        /// </summary>
        void HandleRefreshFields(object sender, EventArgs e)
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
        /// Shows a modal info box that auto-dismisses button 0 after 30 seconds. A form shown with
        /// ShowDialog is not disposed on close, so it is disposed explicitly.
        /// </summary>
        void HandleMaximumQuantityExceeded(int selected, int limit)
        {
            if (IsActiveForm)
            {
                KioskMessageBox kb = new KioskMessageBox();
                kb.ButtonDatabaseKeys = "Dialog.Button.OK";
                kb.LabelDatabaseKeys = "Common.OK";
                kb.AutoDismissButtonIndex = 0;
                kb.AutoDismissSeconds = 30;

                string message = MediaSupport.Instance.GetTextStringSubst("FormComboImage.TooManyPictures", new string[] { limit.ToString(), selected.ToString() });
                kb.MessageText = message;
                kb.Owner = this;
                kb.BackgroundDatabaseKey = "Dialog.Background.Info";
                kb.ShowDialog();
                kb.Dispose();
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

        /// <summary>
        /// Cancelling the keyboard changes nothing. On OK, "12" sets 12, empty text sets 0, and
        /// text that does not parse (for example "abc") returns without a call.
        /// </summary>
        private void customQuantityButton_Click(object sender, EventArgs e)
        {
            NumericKeyboard numericKeyboard = new NumericKeyboard();
            numericKeyboard.TitleDatabaseKey = "Keyboard.EnterQuantityPrompt";
            numericKeyboard.ShowDialog();

            if (numericKeyboard.DialogResult == DialogResult.OK)
            {
                string sNum = numericKeyboard.GetPlainText();
                int num = 0;
                if (!string.IsNullOrEmpty(sNum) && !int.TryParse(sNum, out num)) return;
                MyController.SetCardsOrdered(num);
            }
        }

        /// <summary>
        /// A folded card steps Front to Inside to Back and then wraps to Front. A flat card toggles
        /// between Front and Back.
        /// </summary>
        private void nextViewBtn_Click(object sender, EventArgs e)
        {
            if (MyController.CardPages == 4)
            {
                if (folded_previewer.LookingAt == CardView.Front) ChangeToNewViewState(CardView.Inside);
                else if (folded_previewer.LookingAt == CardView.Inside) ChangeToNewViewState(CardView.Back);
                else ChangeToNewViewState(CardView.Front);
            }
            else
            {
                if (flat_previewer.LookingAt == CardView.Front) ChangeToNewViewState(CardView.Back);
                else ChangeToNewViewState(CardView.Front);
            }
        }

        /// <summary>
        /// A folded card steps Back to Inside to Front and wraps from Front to Back. A flat card
        /// toggles the same way as next.
        /// </summary>
        private void prevViewBtn_Click(object sender, EventArgs e)
        {
            if (MyController.CardPages == 4)
            {
                if (folded_previewer.LookingAt == CardView.Inside) ChangeToNewViewState(CardView.Front);
                else if (folded_previewer.LookingAt == CardView.Back) ChangeToNewViewState(CardView.Inside);
                else ChangeToNewViewState(CardView.Back);
            }
            else
            {
                if (flat_previewer.LookingAt == CardView.Front) ChangeToNewViewState(CardView.Back);
                else ChangeToNewViewState(CardView.Front);
            }
        }

        /// <summary>
        /// The hosts are torn down and the quantity is sent as -1 before the base navigation runs.
        /// </summary>
        public override void HandlePrevious()
        {
            DisposeElementHostControls();
            MyController.SetCardsOrdered(-1);
            base.HandlePrevious();
        }

        /// <summary>
        /// The body runs only while the flag is set, so repeated activations reuse the controls
        /// already built.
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

                // The same handler serves both selectors, so a tap on either one goes through
                // ChangeToNewViewState.
                flat_selector.LookingAtChanged += new FlatCardFaceSelector.LookingAtChangedHandler(selector_LookingAtChanged);
                folded_selector.LookingAtChanged += new CardFaceSelector.LookingAtChangedHandler(selector_LookingAtChanged);

                orderFields.TotalPicturesVisible = false;
                orderFields.PrintsRemainingVisible = false;
                orderFields.MaxSelectableVisible = false;
                customQuantityButton.Visible = MyController.ShowCustomQuantityButton;
                customQuantityLabel.Visible = MyController.ShowCustomQuantityButton;

                // Only the flat pair gets the border setting. When the border is not computed, the
                // flat pair instead uses the product width and height from the controller.
                bool ComputeBorder = MyController.ShouldComputeBorder();
                flat_previewer.ComputeBorder = ComputeBorder;
                flat_selector.ComputeBorder = ComputeBorder;

                if (!ComputeBorder)
                {
                    flat_previewer.ProductHeight = MyController.GetProductHeight();
                    flat_previewer.ProductWidth = MyController.GetProductWidth();
                    flat_selector.ProductHeight = MyController.GetProductHeight();
                    flat_selector.ProductWidth = MyController.GetProductWidth();
                }
               
                // Ensure no pre-drawn frame is visible
                flat_previewer.Reset();

                // In either case, elementHost holds the previewer and elementHost1 holds the
                // selector. Each host gets a background image from GuiUtils before its child is
                // assigned; DisposeElementHostControls later disposes those images.
                if (MyController.CardPages == 4)
                {
                    Image bgImage = GuiUtils.GetBackground(elementHost, true);
                    elementHost.BackgroundImage = bgImage;
                    elementHost.Child = folded_previewer;
                    bgImage = GuiUtils.GetBackground(elementHost1, true);
                    elementHost1.BackgroundImage = bgImage;
                    elementHost1.Child = folded_selector;
                }
                else
                {
                    Image bgImage = GuiUtils.GetBackground(elementHost, true);
                    elementHost.BackgroundImage = bgImage;
                    elementHost.Child = flat_previewer;
                    bgImage = GuiUtils.GetBackground(elementHost1, true);
                    elementHost1.BackgroundImage = bgImage;
                    elementHost1.Child = flat_selector;
                    
                }
            }
            // Cleared outside the if, so the flag is false after any call.
            _needsOneTimeSetup = false;
        }

        /// <summary>
        /// Routes a selector change through the shared path so both controls and the buttons stay
        /// in step.
        /// </summary>
        private void selector_LookingAtChanged(CardView newView)
        {
            ChangeToNewViewState(newView);
        }

        /// <summary>
        /// Assigns LookingAt only where it differs from the requested view, so asking for the
        /// current view changes nothing. Next is disabled on Back and prev on Front, so both are
        /// enabled on Inside.
        /// </summary>
        private void ChangeToNewViewState(CardView newState)
        {
            if (MyController.CardPages == 4)
            {
                if (folded_selector.LookingAt != newState)
                    folded_selector.LookingAt = newState;
                if (folded_previewer.LookingAt != newState)
                    folded_previewer.LookingAt = newState;
                nextViewBtn.Enabled = folded_previewer.LookingAt != CardView.Back;
                prevViewBtn.Enabled = folded_previewer.LookingAt != CardView.Front;
            }
            else
            {
                // A flat card has no inside, so an Inside request is ignored and leaves every
                // control unchanged.
                if (newState == CardView.Inside) return;

                if (flat_selector.LookingAt != newState)
                    flat_selector.LookingAt = newState;
                if (flat_previewer.LookingAt != newState)
                    flat_previewer.LookingAt = newState;
                nextViewBtn.Enabled = flat_previewer.LookingAt != CardView.Back;
                prevViewBtn.Enabled = flat_previewer.LookingAt != CardView.Front;
            }
        }

        /// <summary>
        /// Removing a freshly created delegate works because delegate equality compares the target
        /// and the method.
        /// </summary>
        private void DisposeElementHostControls()
        {
            // Any exception, including one from a selector that is already null, ends the cleanup
            // at that point and is discarded. The flag at the end is still set.
            try
            {
                flat_selector.LookingAtChanged -= new FlatCardFaceSelector.LookingAtChangedHandler(selector_LookingAtChanged);
                folded_selector.LookingAtChanged -= new CardFaceSelector.LookingAtChangedHandler(selector_LookingAtChanged);
                MyController.RefreshFields -= new EventHandler(HandleRefreshFields);
                MyController.CardFaceReady -= new Action<int, Bitmap>(HandleCardFaceReady);
                MyController.MaximumQuantityExceeded -= new Action<int, int>(HandleMaximumQuantityExceeded);
                
                // Clears the selector faces before dropping the reference: faces 0 and 1 for the
                // flat selector, 0 to 2 for the folded one.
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
                // Disposes the background images and detaches the WPF children so the next
                // OneTimeSetup can assign fresh ones.
                if (null != this.elementHost)
                {
                    if (null != elementHost.BackgroundImage)
                    {
                        elementHost.BackgroundImage.Dispose();
                        elementHost.BackgroundImage = null;
                    }
                    elementHost.Child = null;
                }
                if (null != this.elementHost1)
                {
                    if (null != elementHost1.BackgroundImage)
                    {
                        elementHost1.BackgroundImage.Dispose();
                        elementHost1.BackgroundImage = null;
                    }                   
                    elementHost1.Child = null;
                }               
            
            }
            catch (Exception) { }

            // Re-arms OneTimeSetup for the next KioskViewActivated.
            _needsOneTimeSetup = true;
        }

        /// <summary>
        /// Runs the full teardown, removes the controller handlers once more, and tells the
        /// controller it is leaving only after the form has detached.
        /// </summary>
        public void KioskViewRemoved()
        {
            DisposeElementHostControls();
            MyController.RefreshFields -= new EventHandler(HandleRefreshFields);
            MyController.CardFaceReady -= new Action<int, Bitmap>(HandleCardFaceReady);
            MyController.MaximumQuantityExceeded -= new Action<int, int>(HandleMaximumQuantityExceeded);           
          
            MyController.LeavingForm();

        }

        #region Dispose

        /// <summary>
        /// On disposing, tears down the hosts, unhooks the five button click handlers and disposes
        /// the designer components before the base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeElementHostControls();
                customQuantityButton.Click -= new EventHandler(customQuantityButton_Click);
                quantityUpBtn.Click -= new EventHandler(quantityUpBtn_Click);
                quantityDownBtn.Click -= new EventHandler(quantityDownBtn_Click);
                nextViewBtn.Click -= new EventHandler(nextViewBtn_Click);
                prevViewBtn.Click -= new EventHandler(prevViewBtn_Click);

                if (null != components)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
