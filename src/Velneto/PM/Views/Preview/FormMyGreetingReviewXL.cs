using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Media;


namespace Velneto.PM.Views.Preview {
	public partial class FormMyGreetingReviewXL: KioskFormBaseXL,
												   IKioskActionSettings,
												   IKioskViewTransition,
												   IKioskViewTransition3 {
		public FormMyGreetingReviewXL() {
			InitializeComponent();
		}

		public FormMyGreetingReviewXL(ViewSettings vs)
			: base(vs) {
			InitializeComponent();
		}
		
		#region Private Properties
		private FormMyGreetingReview.IController MyController {
			get {
				return this.Controller as FormMyGreetingReview.IController;
			}
		}
		#endregion     

		#region Public Properties
		// This property is used to stop evenhandlers from processing events when the form
		// is not the active form.
		public bool IsActiveForm {
			get {
				if (this.Navigator == null)
					return true;
				return base.IsActiveForm;
			}
		}

		// Used to flag that certain ElementHost controls need to be initialized.
		// Calling one-time code many times would prevent the form from being disposed.
		private bool _needsOneTimeSetup = true;
		#endregion

		#region Action Code
		public string ActionGraphicKey {
			get {
				return "Navigate.Action.Done";
			}
		}

		public string ActionTextKey {
			get {
				return "Navigate.Done";
			}
		}

		public bool ActionVisible {
			get {
				return true;
			}
		}

		#endregion

		#region KioskViewTransition Handlers
		public void KioskViewActivated() {
			OneTimeSetup();

			MyController.RefreshFields += HandleRefreshFields;
			MyController.CardFaceReady += HandleCardFaceReady;
			MyController.MaximumQuantityExceeded += HandleMaximumQuantityExceeded;

			// Clear out existing information and display unrotated product image for
			// product while we wait for the actual images.
			flat_previewer.Reset();
			folded_previewer.Reset();

			MyController.EnteringForm();

			if (MyController.HasBorder()) {
				// Make the borderless card background invisible.
				imageBoxBorderLessCardBackground.Visible = false;

				// Make the ElementHosts transparent so that they don't block view of the background.
				// Setting each one on a separate line is a work-around for maintaining background image.
				elementHost.BackColorTransparent = true;
				elementHost1.BackColorTransparent = true;

				// Refresh so that the transparency takes affect as well for the nextViewBtn, prevViewBtn, and changeViewLbl.
				nextViewBtn.Refresh();
				prevViewBtn.Refresh();
				changeViewLbl.Refresh();
			}
			else {
				// Borderless cards are processed differently and need to be display in a landscape snapshot
				// rather than a portrait snapshot. Additionally, current card controls doe not support
				// landscape snapshots. So we shall use a static image that contains the background image 
				// for all pages.
				imageBoxBorderLessCardBackground.Visible = true;

				// Make the ElementHosts not transparent so that they show the background.
				elementHost.BackColorTransparent = false;
				elementHost1.BackColorTransparent = false;

				// Refresh so that the non-transparency takes affect as well for the nextViewBtn, prevViewBtn, and changeViewLbl.
				nextViewBtn.Refresh();
				prevViewBtn.Refresh();
				changeViewLbl.Refresh();
			}

			flat_previewer.Reset();
			folded_previewer.Reset();

			flat_previewer[0] = null;
			flat_previewer[1] = null;
			flat_previewer[2] = null;

			folded_previewer[0] = null;
			folded_previewer[1] = null;
			folded_previewer[2] = null;

			// Disable click events for card-nav buttons until we have card images.
			nextViewBtn.Enabled = false;
			prevViewBtn.Enabled = false;
			ChangeToNewViewState(CardView.Front);
		}

		private void HandleCardFaceReady(int index, Bitmap bitmap) {
			if (!IsActiveForm)
				return;

			if (InvokeRequired) {
				((Control)this).BeginInvoke(new Action<int, Bitmap>(HandleCardFaceReady), index, bitmap);
				return;
			}

			if (MyController.CardPages == 4) {
				// Bifold folded look
				folded_previewer.SetCardFaceBitmap(index, bitmap);

				folded_selector[index] = folded_previewer[index];

				folded_previewer.LookingAt = folded_previewer.LookingAt;  // This causes the ProductReady to be fired
			}
			else {
				// Tri Folded or Single Card Flat Look
				if (index >= 2) {
					return;
				}

				flat_previewer.SetCardFaceBitmap(index, bitmap);

				flat_selector.Reset();
				flat_selector[index] = flat_previewer[index];

				flat_previewer.LookingAt = flat_previewer.LookingAt;  // This causes the ProductReady to be fired
			}
		}

		private void HandleRefreshFields(object sender, EventArgs e) {
			if (!IsActiveForm)
				return;

			// Number of cards ordered
			quantityField.Text = MyController.CardsOrdered.ToString();
			quantityUpBtn.Enabled = MyController.CanIncrementQuantity;
			quantityDownBtn.Enabled = MyController.CanDecrementQuantity;
			
			productLabel.DatabaseKey = (MyController.CardsOrdered == 1) ? "FormGreetingReview.Card" : "FormGreetingReview.Cards";

			// Order Total
			orderFields.OrderTotalVisible = MyController.ShowOrderTotal;
			orderFields.OrderTotal = MyController.OrderTotal;

			orderFields.PrintsOrderedVisible = MyController.ShowPrintsOrdered;
			orderFields.PrintsOrdered = MyController.PrintsOrdered.ToString();
		}

		private void HandleMaximumQuantityExceeded(int selected, int limit) {
			if (!IsActiveForm)
				return;

			using (KioskMessageBoxXL confirm = new KioskMessageBoxXL()) {
				confirm.ButtonDatabaseKeys = "Dialog.Button.OK";
				confirm.LabelDatabaseKeys = "Common.OK";
				confirm.AutoDismissButtonIndex = 0;
				confirm.AutoDismissSeconds = 30;
				string tooManyPictures =
					MediaSupport.Instance.GetTextStringSubst("FormComboImage.TooManyPictures",
															 new string[] { limit.ToString(),
															 selected.ToString() });
				confirm.MessageText = tooManyPictures;
				confirm.Owner = this;
				confirm.BackgroundDatabaseKey = "Dialog.Background.Info";

				confirm.ShowDialog();
			}
		}
		#endregion

		#region Event Handlers
		private void quantityUpBtn_Click(object sender, EventArgs e) {
			MyController.IncrementQuantity();
		}

		private void quantityDownBtn_Click(object sender, EventArgs e) {
			MyController.DecrementQuantity();
		}

		private void customQuantityButton_Click(object sender, EventArgs e) {
			NumericKeyboardXL quantityNumericKeyboard = new NumericKeyboardXL();
			quantityNumericKeyboard.TitleDatabaseKey = "Keyboard.EnterQuantityPrompt";
			quantityNumericKeyboard.ShowDialog();
			if (quantityNumericKeyboard.DialogResult == DialogResult.OK) {
				string enteredText = quantityNumericKeyboard.GetPlainText();
				int quantity = 0;
				if (!string.IsNullOrEmpty(enteredText) && !int.TryParse(enteredText, out quantity)) return;

				MyController.SetCardsOrdered(quantity);
			}
		}

		private void nextViewBtn_Click(object sender, EventArgs e) {
			if (MyController.CardPages == 4) {
				if (folded_previewer.LookingAt == CardView.Front) {
					ChangeToNewViewState(CardView.Inside);
				}
				else if (folded_previewer.LookingAt == CardView.Inside) {
					ChangeToNewViewState(CardView.Back);
				}
				else {
					ChangeToNewViewState(CardView.Front);
				}
			}
			else {
				if (flat_previewer.LookingAt == CardView.Front) {
					ChangeToNewViewState(CardView.Back);
				}
				else {
					ChangeToNewViewState(CardView.Front);
				}
			}
		}

		private void prevViewBtn_Click(object sender, EventArgs e) {
			if (MyController.CardPages == 4) {
				if (folded_previewer.LookingAt == CardView.Inside) {
					ChangeToNewViewState(CardView.Front);
				}
				else if (folded_previewer.LookingAt == CardView.Back) {
					ChangeToNewViewState(CardView.Inside);
				}
				else {
					ChangeToNewViewState(CardView.Back);
				}
			}
			else {
				if (flat_previewer.LookingAt == CardView.Front) {
					ChangeToNewViewState(CardView.Back);
				}
				else {
					ChangeToNewViewState(CardView.Front);
				}
			}
		}
		#endregion

		private void OneTimeSetup() {
			if (!_needsOneTimeSetup)
				return;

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

			customQuantityButton.Visible = MyController.ShowCustomQuantityButton;

			// Lots of card types rely on database-specified pixel values rather than the precomputed border values.
			bool computeBorder = MyController.ShouldComputeBorder();
			flat_previewer.ComputeBorder = computeBorder;
			flat_selector.ComputeBorder = computeBorder;

			if (!computeBorder) {   // i.e. rely on database values rather than computed border.
				flat_previewer.ProductHeight = MyController.GetProductHeight();
				flat_previewer.ProductWidth = MyController.GetProductWidth();
				// Doesn't make any difference for selector.
				flat_selector.ProductHeight = MyController.GetProductHeight();
				flat_selector.ProductWidth = MyController.GetProductWidth();
			}

			flat_previewer.Reset();

			if (MyController.CardPages == 4) {
				Image bg = GuiUtils.GetBackground(elementHost, true);
				this.elementHost.BackgroundImage = bg;
				this.elementHost.Child = folded_previewer;

				bg = GuiUtils.GetBackground(elementHost1, true);
				this.elementHost1.BackgroundImage = bg;
				this.elementHost1.Child = folded_selector;
			}
			else {
				Image bg = GuiUtils.GetBackground(elementHost, true);
				this.elementHost.BackgroundImage = bg;
				this.elementHost.Child = flat_previewer;

				bg = GuiUtils.GetBackground(elementHost1, true);
				this.elementHost1.BackgroundImage = bg;
				this.elementHost1.Child = flat_selector;
			}

			// Don't run this code again.
			_needsOneTimeSetup = false;
		}

		void selector_LookingAtChanged(CardView newView) {
			ChangeToNewViewState(newView);
		}

		void ChangeToNewViewState(CardView newState) {
			if (MyController.CardPages == 4) {
				if (folded_selector.LookingAt != newState) {
					folded_selector.LookingAt = newState;
				}

				if (folded_previewer.LookingAt != newState) {
					folded_previewer.LookingAt = newState;
				}

				nextViewBtn.Enabled = !(folded_previewer.LookingAt == CardView.Back);
				prevViewBtn.Enabled = !(folded_previewer.LookingAt == CardView.Front);
			}
			else {
				if (newState == CardView.Inside)
					return;

				if (flat_selector.LookingAt != newState) {
					flat_selector.LookingAt = newState;
				}

				if (flat_previewer.LookingAt != newState) {
					flat_previewer.LookingAt = newState;
				}

				nextViewBtn.Enabled = !(flat_previewer.LookingAt == CardView.Back);
				prevViewBtn.Enabled = !(flat_previewer.LookingAt == CardView.Front);
			}
		}

		private void DisposeElementHostControls() {
			try {
				flat_selector.LookingAtChanged -= selector_LookingAtChanged;
				folded_selector.LookingAtChanged -= selector_LookingAtChanged;
				MyController.RefreshFields -= HandleRefreshFields;
				MyController.CardFaceReady -= HandleCardFaceReady;
				MyController.MaximumQuantityExceeded -= HandleMaximumQuantityExceeded;

				// Tri Fold and Single Page Flat Look
				if (flat_selector != null) {
					flat_selector[0] = null;
					flat_selector[1] = null;
					flat_selector = null;
				}

				// Bi Fold Look
				if (folded_selector != null) {
					folded_selector[0] = null;
					folded_selector[1] = null;
					folded_selector[2] = null;
					folded_selector = null;
				}

				// Tri Fold and Single Page Flat Look
				if (flat_previewer != null) {
					flat_previewer.Reset();
					flat_previewer = null;
				}

				// Bi Fold Look
				if (folded_previewer != null) {
					folded_previewer.Reset();
					folded_previewer = null;
				}

				// Dispose of non-double buffered element hosts background images
				if (elementHost != null) {
					if (elementHost.BackgroundImage != null) {
						elementHost.BackgroundImage.Dispose();
						elementHost.BackgroundImage = null;
					}
					// Setting the child to null essentially calls the Dispose method of the WPF objects.
					elementHost.Child = null;
				}

				if (elementHost1 != null) {
					if (elementHost1.BackgroundImage != null) {
						elementHost1.BackgroundImage.Dispose();
						elementHost1.BackgroundImage = null;
					}
					// Setting the child to null essentially calls the Dispose method of the WPF objects.
					elementHost1.Child = null;
				}

			}
			catch (Exception) {
				// not fatal
			}

			_needsOneTimeSetup = true;
		}

		public void KioskViewRemoved() {
			DisposeElementHostControls();

			MyController.RefreshFields -= HandleRefreshFields;
			MyController.CardFaceReady -= HandleCardFaceReady;
			MyController.MaximumQuantityExceeded -= HandleMaximumQuantityExceeded;

			MyController.LeavingForm();
		}

		public override void HandlePrevious() {
			DisposeElementHostControls();

			// reset back to default so it will not interfer with future jobs
			MyController.SetCardsOrdered(-1);

			base.HandlePrevious();
		}

		#region Old-style Form Cleanup
		protected override void Dispose(bool disposing) {
			if (disposing) {
				DisposeElementHostControls();

				// Unregister event handlers for control events
				customQuantityButton.Click -= customQuantityButton_Click;
				quantityUpBtn.Click -= quantityUpBtn_Click;
				quantityDownBtn.Click -= quantityDownBtn_Click;
				nextViewBtn.Click -= nextViewBtn_Click;
				prevViewBtn.Click -= prevViewBtn_Click;

				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion
	}
}
