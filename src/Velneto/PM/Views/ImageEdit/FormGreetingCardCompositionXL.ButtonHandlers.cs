/*
 * Handles the button and action input of the XL greeting card composition view and the teardown
 * that comes before each move to another view. Most entry points return at once while ViewBusy is
 * set; after that they check the card class, the current face and the selected layer or input
 * hole, then either open a side panel or navigate through the controller. Panels are created when
 * their field is null and placed at (1480, 89), and LeavingForm must run before navigating so
 * event handlers are unhooked, panels disposed and please-wait labels and timers released.
 * Confirmation dialogs return true only for the second button, and the text sizing helpers share
 * the selected layer's min, max and best-fit sizes to decide and apply size changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Drawing;
using System.Threading;

using Velneto.PM.GUIComponents;
using Velneto.PM.CommonForms;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.LayeredCompositeUtilities;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.GreetingCard;

using Velneto.PM.Views;
using Velneto.PM.Views.PreviewXL;

using MGCHelper = Velneto.PM.Views.ImageEdit.MGCHelper;

using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

using Velneto.RetailPlatform.SpecialtyProduct.Common;

namespace Velneto.PM.Views.ImageEdit
{
    public partial class FormGreetingCardCompositionXL : KpkFormBaseXL, IKioskViewTransition,
        IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, IKioskNavigationPanelSettings, IDragWindowTarget, IMorePicturesPanel, ITextEditPanel, IEditPicturePanel, IProvideFontNameList
    {
        #region "Overrides"

        /// <summary>
        /// Method called when the view receives an action event.
        /// </summary>
        public override void HandleAction()
        {
            // Input is ignored while the view is busy, so the card state is not checked or changed
            // mid-operation.
            if (ViewBusy)
            {
                return;
            }

            // textOverrideEnabled is reached through the type name, so this clears a static flag
            // shared by all TextOptionsPanelXL uses.
            TextOptionsPanelXL.textOverrideEnabled = false;
            
            // Editing on the card face is ended before any check, so the counts tested below
            // include the latest edits.
            EndEditOnCardFace(true);

            // With the editor hidden there is nothing to check or submit, so the action is
            // dropped.
            if (CompositionEditor.Visible == false)
                return;

            if ( MyController.CardClass == MGCHelper.CardClass.SinglePhotoCard ||
                 MyController.CardClass == MGCHelper.CardClass.OpenFoldPhotoCard )
            {
                // Every fixed image hole on the first page must hold a picture; for example, 2
                // holes with 1 picture shows the dialog and the view stays open.
                if (MyController.NumberFixedImageHolesOnPage(0) != MyController.GetNumberOfPicturesOnPage(0))
                {
                    ShowPhotosNeededDialog();
                    return;
                }
                // LeavingForm(true) tears everything down, and the display index is reset to 0
                // before the base class moves on.
                LeavingForm(true);
                InitialDisplayImageIndex = 0;

                base.HandleAction();
            }
            else if (MyController.CardClass == MGCHelper.CardClass.SingleTextCard)
            {
                // A single text card cannot continue until its writable text has been set.
                if (MyController.WriteableTextSet == false)
                {
                    ShowWritableTextNeededDialog();
                    return;
                }

                LeavingForm(true);
                InitialDisplayImageIndex = 0;

                base.HandleAction();
            }
            else
            {
                LeavingForm(true);
                InitialDisplayImageIndex = 0;

                base.HandleAction();
            }

        }

        #region "New Event Handlers"

        private void imageButtonAddPicture_Click(object sender, EventArgs e)
        {
            yourPicture();
        }

        private void yourPicture()
        {
            // With items to choose from, the pictures panel opens in place; with none, the view is
            // left so the controller can fetch the user's pictures.
            if (MyController.CurrentProductItems.Count > 0)
            {
                MyController.AutoPopupPicturesPanelOnEntry = false;

                if (_morePicturesPanel == null)
                {
                    // Integer division halves the stored index, for example 5 becomes 2; the
                    // stored index is then reset to 0 so it only affects the panel created here.
                    int displayImageIndex = InitialDisplayImageIndex / 2;
                    InitialDisplayImageIndex = 0;
                    _morePicturesPanel = new FormMorePicturesPanelXL(this, MyController.CurrentProductItems, displayImageIndex);
                    _morePicturesPanel.Owner = this;
                    _morePicturesPanel.setTitle = _media.GetTextString("MyGreetings.YourPhoto");
                    _morePicturesPanel.Location = new Point(1480, 89);
                }

                _morePicturesPanel.Show();
                MessageTextKey = "FormMyGreetingsComposition.MessageMorePictures";
            }
            else
            {
                // LeavingForm() keeps panels that may persist, and editing on the face is ended
                // before the controller fetches pictures.
                LeavingForm();
                EndEditOnCardFace(true);
                MyController.AutoPopupPicturesPanelOnEntry = true;
                MyController.GetUserPictures();
            }
        }

        private void imageButtonEditPhoto_Click(object sender, EventArgs e)
        {
            if (ViewBusy)
            {
                return;
            }

            // Disable the page selection buttons
            EnableAllPageSelectionButtons(false);

            // Change mouse mode to disable box resizing buttons in Edit panel
            CompositionEditor.MouseMode = ImaCompositionEditor.EditMode.Edit;

            // Tools offered in the edit panel
            char delimiter = ',';
            // Comma-separated names of the tools the edit panel shows; the list is split below and
            // passed to the panel.
            string tools = "ZoomIn,ZoomOut,Rotate,DeletePictureButton,RetouchEditButton,PetEyeEditButton,RedEyeEditButton,SepiaEditButton,BritContEditButton,VibrancyEditButton,ColorAdjustEditButton,Enhancement";

            // The delete button is not offered on the first face of photo cards
            if ( MyController.CardClass == MGCHelper.CardClass.SinglePhotoCard ||
                 MyController.CardClass == MGCHelper.CardClass.OpenFoldPhotoCard )
            {
                // On the first face of single-photo and open-fold photo cards, the same list is
                // used without DeletePictureButton.
                if (CurrentFaceIndex == 0)
                {
                    tools = "ZoomIn,ZoomOut,Rotate,RetouchEditButton,PetEyeEditButton,RedEyeEditButton,SepiaEditButton,BritContEditButton,VibrancyEditButton,ColorAdjustEditButton,Enhancement";
                }
            }


            string[] arrayTools = tools.Split(delimiter);

            // Define a new Array that is a clone of the delimited string
            ArrayList _toolList = new ArrayList();
            // Each name from the split is copied into the ArrayList that the panel constructor
            // takes.
            for (int i = 0; i < arrayTools.Length; i++)
                _toolList.Add(arrayTools[i].ToString());

            if (_editPicturePanel == null)
            {
                // The panel receives the tool list only when it is created here; if the field is
                // already set, the existing panel is shown again.
                _editPicturePanel = new FormEditPicturePanelXL(this, _toolList);
            }

            _editPicturePanel.Owner = this;
            _editPicturePanel.Location = new Point(1480, 89);
            _editPicturePanel.Show();
        }

        private void imageButtonYourText_Click(object sender, EventArgs e)
        {
            yourText();
        }

        private void yourText()
        {
            if (ViewBusy)
            {
                return;
            }

            // -1 means no writable text hole has been found; only the first match is kept.
            int firstAvailableTextEntry = -1;
            // The search runs only when an image hole is selected, so pressing the text button
            // moves the selection to a text hole on the same face.
            if (SelectedInputHole != null && SelectedInputHole.IsForAnImage)
            {
                List<IProductInputHole> holes = CurrentCardFace.Holes;
                for (int i = 0; i < holes.Count; i++)
                {
                    IProductInputHole h = holes[i];
                    if (h != null && h.IsForATextBlock)
                    {
                        ITextBoxCollection inputTextBoxes = h.Input as ITextBoxCollection;
                        // Only the first text box of each text-block hole decides whether that
                        // hole is writable.
                        ITextBox tb = inputTextBoxes[0];
                        if (!tb.SuggestedTextReadOnly && firstAvailableTextEntry == -1)
                        {
                            firstAvailableTextEntry = i;
                        }
                    }
                }
                if (firstAvailableTextEntry != -1)
                {
                    // Selects layer 0's content hole at the index found, which equals the hole's
                    // position in CurrentCardFace.Holes.
                    CompositionEditor.SelectLayerContentHole(0, firstAvailableTextEntry);
                }
            }

            IEditableLayer2 selectedLayer = SelectedEditableLayer;
            // A writable text layer is edited in a separate view, so this form is left before
            // navigating.
            if (selectedLayer != null && selectedLayer is IEditableWritableTextLayer)
            {
                LeavingForm();
                MyController.NavigateAddWriteableText(selectedLayer);
            }
            else if (NumTextBoxes == 0 ||
                     (CompositionEditor.SelectedLayerIndex != -1 && SelectedInputHole != null &&
                      !SelectedInputHole.IsForATextBlock && CurrentCardFace.SafeRegions.Count > 0))
            {
                // New text is added when the face has no text boxes, or when a non-text hole is
                // selected and the face has at least one safe region.
                AddText();
            }
            else
            {
                // Otherwise the text options panel opens, with page selection turned off while it
                // is in use.
                EnableAllPageSelectionButtons(false);
                ShowTextOptionsPanel();
            }
        }

        private void imageButtonTextEdit_Click(object sender, EventArgs e)
        {
            if (ViewBusy)
            {
                return;
            }

            IEditableLayer2 selectedLayer = SelectedEditableLayer;
            // Writable text goes to the add-writable-text view; a traditional text box ends
            // editing on the face and goes to the edit-text view.
            if (selectedLayer is IEditableWritableTextLayer)
            {
                LeavingForm();
                MyController.NavigateAddWriteableText(selectedLayer);
            }
            else if (selectedLayer is ILayeredTextBoxProperties)
            {
                LeavingForm();
                EndEditOnCardFace(false);
                MyController.NavigateEditText();
            }
            else
            {
                // Any other layer type, including none selected, is only logged and the view stays
                // as it is.
                _logger.LogErr("Unexpected => IEditableLayer is not for a writable textbox or a traditional textbox");
            }
        }
        #endregion


        private void LeavingForm()
        {
            // Calls the full teardown with false, so panels that may persist between page changes
            // are kept.
            LeavingForm(false);
        }

        /// <summary>
        /// Available to explicitly clean up the view when it is being destroyed
        /// </summary>
        /// <param name="disposeEverything">if true, total destruction, otherwise some panels might be kept to persist between page changes</param>
        private void LeavingForm(bool disposeEverything)
        {
            // The form is marked inactive and its handlers are unhooked before any panels or
            // timers are released.
            _formActive = false;
            UnHookEventHandlers();

            DisposeEditPanels(disposeEverything);

            // Clean up the please wait labels
            lock (_activePleaseWaitLabels)
             _activePleaseWaitLabels.Clear();
            ImageHolePleaseWaitFlashTimer = null;
            
            // and disable the timer handling them
            PleaseWaitFlashTimer = null;  // set timer to null - calling setter will now dispose it and set it to null

            this.transparentLabelMiscText.Hide();

            // Each label is hidden, disposed, removed from Controls and its slot nulled; the array
            // is then dropped, so a later call skips this block.
            if (_imageHolePleaseWaitLabels != null)
            {
                for (int i = 0; i < _imageHolePleaseWaitLabels.Length; i++)
                {
                    _imageHolePleaseWaitLabels[i].Visible = false;
                    _imageHolePleaseWaitLabels[i].Dispose();
                    this.Controls.Remove(_imageHolePleaseWaitLabels[i]);
                    _imageHolePleaseWaitLabels[i] = null;
                }
                _imageHolePleaseWaitLabels = null;
            }
        }

        private void _pleaseWaitFlashTimer_Tick(object sender, EventArgs e)
        {
            // Each tick flips the label's visibility, so with the 500 ms interval it is shown for
            // half a second, then hidden for half a second.
            if (this.transparentLabelPleaseWait.Visible)
            {
                this.transparentLabelPleaseWait.Hide();
            }
            else
            {
                this.transparentLabelPleaseWait.Show();
            }
        }

        /// <summary>
        /// Accessor to the Please Wait flashing timer.  Creates it if necessary.
        /// Acts a wrapper around _pleaseWaitFlashTimer;
        /// </summary>
        private System.Windows.Forms.Timer PleaseWaitFlashTimer
        {
            get
            {
                // Access is locked on the form so two callers cannot each create a timer.
                lock (this)
                {
                    // Create timer if it doesn't already exist:
                    if (_pleaseWaitFlashTimer == null)
                    {
                        // The timer is created already enabled with a 500 ms interval, so it
                        // starts ticking as soon as it is first read.
                        _pleaseWaitFlashTimer = new System.Windows.Forms.Timer();
                        _pleaseWaitFlashTimer.Interval = 500;
                        _pleaseWaitFlashTimer.Tick += new EventHandler(_pleaseWaitFlashTimer_Tick);
                        _pleaseWaitFlashTimer.Enabled = true;
                    }
                    return _pleaseWaitFlashTimer;
                }
            }

            set
            {
                lock (this)
                {
                    // Delete timer if it exists and the new timer isn't defined:
                    if ((value == null) && (_pleaseWaitFlashTimer != null))
                    {
                        _pleaseWaitFlashTimer.Stop();
                        _pleaseWaitFlashTimer.Tick -= _pleaseWaitFlashTimer_Tick;
                        _pleaseWaitFlashTimer.Dispose();
                        _pleaseWaitFlashTimer = null;
                    }
                }
            }
        }

        private void StartPreviewPleaseWaitMsg(bool showFirst)
        {
            // Dispose any existing timer; the getter below creates a fresh one
            this.PleaseWaitFlashTimer = null;

            // flash the please wait message to indicate progress
            if (showFirst)
            {
                this.transparentLabelPleaseWait.Show();
            }
            else
            {
                this.transparentLabelPleaseWait.Hide();
            }
            // The label is raised above the other controls and its background redrawn before
            // flashing begins.
            this.transparentLabelPleaseWait.BringToFront();
            this.transparentLabelPleaseWait.RefreshBackground();
            // Reading the property here creates a new timer, since the setter call above cleared
            // the old one.
            this.PleaseWaitFlashTimer.Start();
        }

        protected override bool VerifyStartOver()
        {
            bool retVal = false;

            // When _forceStartOver is set, the base class confirmation is skipped and start over
            // goes ahead.
            if (_forceStartOver)
            {
                retVal = true;
            }
            else
            {
                retVal = base.VerifyStartOver();
            }

            // Only once start over is confirmed does the view end editing without keeping changes,
            // stop the media-gone check and tear down, keeping persistable panels.
            if (retVal)
            {
                this.EndEditOnCardFace(false);
                this.StopCheckingForMediaGone();
                LeavingForm();
            }

            return retVal;
        }

        protected override bool VerifyPrevious()
        {
            // Going back needs the user to accept losing changes; when they accept, everything is
            // torn down with LeavingForm(true).
            bool ret = ShowDiscardChangesWarning();
            if (ret)
            {
                this.EndEditOnCardFace(false);
                this.StopCheckingForMediaGone();
                LeavingForm(true);
            }
            return ret;
        }

        protected bool ShowDiscardChangesWarning()
        {
            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            dialog.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
            dialog.LabelDatabaseKeys = "FormBatchSelectTN.BackupNo,FormBatchSelectTN.BackupYes";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            dialog.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
            dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dialog.Owner = this;
            dialog.ShowDialog();
            // The buttons are Cancel at index 0 and Continue at index 1, so only Continue returns
            // true.
            return (dialog.ButtonPressed == 1);
        }

        /// <summary>
        /// Prompt user to confirm adding text to more than one.
        /// </summary>
        /// <returns></returns>
        protected bool ConfirmAddNewText()
        {
            // The user is asked only when text already exists; with no text boxes the method
            // returns true without a dialog.
            if (NumTextBoxes > 0)
            {
                KioskMessageBoxXL dialog = new KioskMessageBoxXL();
                dialog.TopMost = true;
                dialog.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
                dialog.LabelDatabaseKeys = "Common.No,Common.Yes";
                dialog.AutoDismissButtonIndex = 0;
                dialog.AutoDismissSeconds = 0;
                dialog.MessageDatabaseKey = "FormMyGreetingsComposition.ConfirmAddNewText";
                dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
                dialog.Owner = this;
                dialog.ShowDialog();
                if (dialog.ButtonPressed == 1)
                {
                    return true;
                }
                return false;

            }
            return true;
        }

        /// <summary>
        /// Prompt user to confirm deleting text.
        /// </summary>
        /// <returns></returns>
        protected bool ConfirmDeleteText()
        {
            // Always asks, and returns true only when the user presses the second button.
            KioskMessageBoxXL dialog = new KioskMessageBoxXL();
            dialog.TopMost = true;
            dialog.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
            dialog.LabelDatabaseKeys = "Common.No,Common.Yes";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            dialog.MessageDatabaseKey = "FormMyGreetingsComposition.ConfirmDeleteText";
            dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dialog.Owner = this;
            dialog.ShowDialog();
            if (dialog.ButtonPressed == 1)
            {
                return true;
            }
            return false;

        }
        private void ShowTextOptionsPanel()
        {
            // The panel is created and positioned once, then reused on later calls while the field
            // holds it.
            if (_textOptionsPanel == null)
            {
                _textOptionsPanel = new TextOptionsPanelXL(this, true);
                _textOptionsPanel.Owner = this;
                _textOptionsPanel.Location =
                    new System.Drawing.Point(1480, 89);
            }

            // With no text boxes, or a selected layer that is not a traditional text box, every
            // formatting option is turned off and only adding text can stay on.
            if (NumTextBoxes == 0 || (SelectedEditableLayer is ILayeredTextBoxProperties) == false)
            {
                MyController.FontEnabled = false;
                MyController.ColorEnabled = false;
                MyController.SizeUpEnabled = false;
                MyController.SizeDownEnabled = false;
                MyController.AlignmentEnabled = false;
                MyController.PositionEnabled = false;
                // Any safe region => user should be able to add writeable text
                if (CurrentCardFace.SafeRegions.Count > 0)
                {
                    MyController.AddTextEnabled = true;
                }
                else
                {
                    MyController.AddTextEnabled = false;
                }
                MyController.EditTextEnabled = false;
                MyController.DeleteTextEnabled = false;
            }
            else
            {
                ITextBoxCollection tbc = SelectedInputHole.Input as ITextBoxCollection;
                ITextBox tb = tbc[0];
                
                // Each formatting option follows the read-only flag of the first text box in the
                // selected hole, for example a fixed font disables the font panel.
                MyController.FontEnabled = !(tb.FontNameReadOnly);  // Disable the Font panel for fixed font text holes
                MyController.ColorEnabled = !(tb.TextColorReadOnly);  // Disable the Color panel for fixed color text holes
                MyController.SizeDownEnabled = !(tb.FontSizeReadOnly);  // Disable the Size Down button for fixed font text holes
                MyController.SizeUpEnabled = !(tb.FontSizeReadOnly);  // Disable the Size Up button for fixed font text holes
                MyController.AlignmentEnabled = !(tb.JustificationReadOnly);  // Disable the Alignment button for fixed text holes
                // A layer that cannot rotate and is fixed in place has Position turned off.
                if (SelectedEditableLayer != null &&
                    SelectedEditableLayer.Rotatability == Rotatability.No &&
                    SelectedEditableLayer.Movability == Movability.FixedInPlace)  // disable Position button for "frame" layers
                {
                    MyController.PositionEnabled = false;
                }
                else
                {
                    MyController.PositionEnabled = true;  // Position is now enabled for fixed font text holes as well.
                }

                // Any safe region => user should be able to add writeable text
                if (CurrentCardFace.SafeRegions.Count > 0)
                {
                    MyController.AddTextEnabled = true;
                }
                else
                {
                    MyController.AddTextEnabled = false;
                }
                MyController.EditTextEnabled = true;
                MyController.DeleteTextEnabled = true;

                // On the front face of a multi-photo card, text can be neither added nor deleted,
                // even where safe regions exist.
                if (MyController.CardClass == MGCHelper.CardClass.MultiPhotoCard && CurrentFaceIndex == 0)
                {
                    MyController.AddTextEnabled = false;
                    MyController.DeleteTextEnabled = false;
                }

                // Back page is not editable
                if (CurrentFaceIndex == 3)
                {
                    MyController.AddTextEnabled = false;
                    MyController.DeleteTextEnabled = false;
                }
            }

            // The panel buttons are refreshed after all flags are set, so the panel shows the new
            // states when it appears.
            UpdatePanelButtons();
            _textOptionsPanel.Show();
        }

        private void TextLarger()
        {
            ILayeredTextBoxProperties ltb = SelectedEditableLayer as ILayeredTextBoxProperties;
            if (ltb != null)
            {
                ITextBoxCollection inputTextBoxes = SelectedInputHole.Input as ITextBoxCollection;
                ITextBox h = inputTextBoxes[0];
                float? maxFontSizeForHeight = (h.MaxFontSizeForHeight < ltb.FontPointSizeMax) ?
                                              h.MaxFontSizeForHeight : ltb.FontPointSizeMax; // in pixel, determined by KCMS
                maxFontSizeForHeight = (float)Math.Floor((double)maxFontSizeForHeight);         // Round down cuz we are converting from pixel to point 

                // Starts from the explicit size when fixed sizing is in use, otherwise from the
                // best-fit size.
                float? newSize = ltb.UseFixedTextSize ? ltb.FontPointSize : ltb.FontPointSizeBestFit;

                // Grows by 2 points; a null size stays null, and a null size skips the cap below
                // because a comparison with null is false.
                newSize = (newSize != null) ? newSize + 2 : null;

                if (newSize > MyController.ApplicationMaxFontSize)
                {
                    // Caps at the application maximum; for example, with a cap of 32, size 31
                    // becomes 33 and is cut to 32.
                    newSize = MyController.ApplicationMaxFontSize;
                }

                // The new size is stored and fixed sizing turned on, so the layer keeps this
                // explicit size instead of a best fit.
                ltb.FontPointSize = newSize;
                if (!ltb.UseFixedTextSize)
                {
                    ltb.UseFixedTextSize = true;
                }


                // The layer is redrawn in the editor and the panel buttons refreshed, so the
                // enlarge and shrink buttons match the new size.
                RefreshLayerInEditor(AddedTextLayerIndex, SelectedEditableLayer);
                UpdatePanelButtons();
            }
        }

        private void TextSmaller()
        {
            ILayeredTextBoxProperties ltb = SelectedEditableLayer as ILayeredTextBoxProperties;
            if (ltb != null)
            {
                float? minFontSize = ltb.FontPointSizeMin;
                float? newSize = ltb.UseFixedTextSize ? ltb.FontPointSize : ltb.FontPointSizeBestFit;
                // Shrinks by 1 point, half the enlarge step; for example, size 12 with a minimum
                // of 12 becomes 11 and is raised back to 12.
                newSize = (newSize != null) ? newSize - 1 : null;

                // When either value is null the comparison is false, so no minimum is applied.
                if (newSize < minFontSize)
                {
                    // reached minimum
                    newSize = minFontSize;
                }

                // As in TextLarger, the size becomes explicit and fixed sizing is turned on before
                // the layer is redrawn.
                ltb.FontPointSize = newSize;
                if (!ltb.UseFixedTextSize)
                {
                    ltb.UseFixedTextSize = true;
                }

                RefreshLayerInEditor(AddedTextLayerIndex, SelectedEditableLayer);
                UpdatePanelButtons();
            }
        }

        private bool CanShrinkSelectedLayer()
        {
            // No selected layer means there is nothing to shrink.
            if (CompositionEditor.SelectedLayerIndex < 0)
            {
                return false;
            }

            ILayeredTextBoxProperties ltb = SelectedEditableLayer as ILayeredTextBoxProperties;
            if (ltb != null)
            {
                ITextBoxCollection inputTextBoxes = SelectedInputHole.Input as ITextBoxCollection;
                ITextBox h = inputTextBoxes[0];
                // A text box whose font size is read-only cannot be resized.
                if (h.FontSizeReadOnly)
                {
                    return false;
                }
                float? min = ltb.FontPointSizeMin;
                // Without a minimum there is nothing to compare against, so shrinking is reported
                // as unavailable and logged.
                if (min == null)
                {
                    _logger.LogErr("CanShrinkSelectedLayer encountered null FontPointSizeMin, using FontPointSize: {0} . Text sizing disabled for CardContent.Id; {1} ", ltb.FontPointSize.ToString(), CurrentCardFace.MyCard.CardContent.Id.ToString());
                    return false;
                }
                float? val = ltb.FontPointSizeMin;
                // A best-fit size is checked first, even when fixed sizing is on; for example,
                // best fit 14 with a minimum of 10 allows shrinking.
                if (ltb.FontPointSizeBestFit != null)
                {
                    if (ltb.FontPointSizeBestFit > val)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (ltb.UseFixedTextSize)
                {
                    // With fixed sizing and no best fit, the explicit size must be strictly above
                    // the minimum.
                    if (ltb.FontPointSize > val)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        private bool CanEnlargeSelectedLayer()
        {
            bool result = false;

            if (CompositionEditor.SelectedLayerIndex < 0)
            {
                return false;
            }
            ILayeredTextBoxProperties ltb = SelectedEditableLayer as ILayeredTextBoxProperties;
            if (ltb != null)
            {
                // As in the shrink check, only the first text box of the selected hole is
                // consulted.
                ITextBoxCollection inputTextBoxes = SelectedInputHole.Input as ITextBoxCollection;
                ITextBox h = inputTextBoxes[0];
                if (h.FontSizeReadOnly)
                {
                    return false;
                }

                float? max = ltb.FontPointSizeMax;
                if (max == null)
                {
                    _logger.LogErr("CanEnlargeSelectedLayer encountered null FontPointSizeMax, using FontPointSize: {0} . Text sizing disabled for CardContent.Id; {1} ", ltb.FontPointSize.ToString(), CurrentCardFace.MyCard.CardContent.Id.ToString());
                    return false;
                }

                // The cap is the smaller of the height limit and the layer maximum, rounded down;
                // for example, 36.7 and 48 give 36. A null height limit falls back to the layer
                // maximum.
                float? maxFontSizeForHeight = (h.MaxFontSizeForHeight < ltb.FontPointSizeMax) ?
                                              h.MaxFontSizeForHeight : ltb.FontPointSizeMax; // in pixel, determined by KCMS
                maxFontSizeForHeight = (float)Math.Floor((double)maxFontSizeForHeight);      // Round down cuz we are converting from pixel to point 

                // The cap is lowered further to the application maximum, so 36 becomes 32 when the
                // application allows 32.
                if (maxFontSizeForHeight > MyController.ApplicationMaxFontSize)
                {
                    maxFontSizeForHeight = MyController.ApplicationMaxFontSize;
                }

                if (ltb.FontPointSizeBestFit != null)
                {
                    // Allow to enlarge best fit size beyond the max specified in scene to ensure appearance in the print is the same as in preview (KCMS ultimately scales the text up when necessary).
                    if ((ltb.FontPointSizeBestFit < maxFontSizeForHeight))
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
                else if (ltb.UseFixedTextSize)
                {
                    // With a cap of 40, size 37 allows enlarging because 39 is below 40, but size
                    // 38 does not because 40 is not below 40.
                    if (ltb.FontPointSize + 2 < maxFontSizeForHeight)    // don't enlarge text beyond height of text area
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    // With no best fit and fixed sizing off, there is no current size to enlarge
                    // from.
                    result = false;
                }
            }
            return result;
        }
        #endregion
    }
}
