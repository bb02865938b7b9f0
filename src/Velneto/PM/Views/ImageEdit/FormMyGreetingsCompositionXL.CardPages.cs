/*
 * Drives page navigation and control state for the XL greetings composition form. A card has up to
 * four pages: front, inside front, inside back and back, indexed 0 to 3. Choosing a page clears
 * the composite, InitCardPage wipes the editor and sets the background and tab highlight, and
 * RenderPreview is queued with BeginInvoke. Layer changes flow through UpdateControls to a text or
 * picture branch that sets action flags and opens or closes the floating panels. UpdateForm then
 * reconciles page buttons, the one-shot pictures popup and tab enabling, and a failed preview
 * leads to a start over.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


// core type references
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Imaging;

// layer composite related
using Velneto.RetailPlatform.LayeredCompositeUtilities;
using Velneto.RetailPlatform.Imaging.ImageObjects;

using Velneto.PM.GUIComponentsXL;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;

// music
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.PM.AppObjects;

#pragma warning disable 0108

namespace Velneto.PM.Views.ImageEdit
{
    public partial class FormMyGreetingsCompositionXL : KpkFormBaseXL, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, IKioskNavigationPanelSettings, IDragWindowTarget, IMorePicturesPanel, ITextEditPanel, IEditPicturePanel
    {
        /// <summary>
        /// Method to hide page selection buttons
        /// </summary>
        private void HidePageSelectionButtons()
        {
            // Both flags start true. DoubleSidedNoInsideNoBack hides every page control, and
            // SingleSidedNoInsideNoBack keeps only sides 0 and 1 plus previous, next and
            // change-view. All other usages show everything.
            bool landscapeUsage = true;
            bool singleSided = true;

            if (MyController.CardUsage == MGCHelper.Usage.DoubleSidedNoInsideNoBack)
            {
                //calendar
                singleSided = false;
            }

            if (MyController.CardUsage == MGCHelper.Usage.SingleSidedNoInsideNoBack)
            {
                //filmstrip
                landscapeUsage = false;
            }

            imageButtonSide0.Visible = singleSided;
            imageButtonSide1.Visible = singleSided;
            imageButtonSide2.Visible = singleSided && landscapeUsage;
            imageButtonSide3.Visible = singleSided && landscapeUsage;
            imageButtonPreviousSide.Visible = singleSided;
            imageButtonNextSide.Visible = singleSided;
            transparentLabelChangeView.Visible = singleSided;
        }

        /// <summary>
        /// Updates the controls.
        /// </summary>
        /// <param name="whatChanged">The what changed.</param>
        private void UpdateControls(Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangeMode whatChanged)
        {
            // Check for the active image hole whose layering image is not empty, if we have one then enable the yourPicture button
            if (LayeredObject == null || currentEditor.LayerCount == 0)
            {
                return;
            }

            // On page 0 with CurrentLayer in range, YourPicture follows the controller's current
            // layer: enabled for a floating or background image layer, disabled otherwise. Other
            // pages, or an out-of-range layer, leave it unchanged.
            if (MyController.CurrentLayer >= 0 && MyController.CurrentLayer < currentEditor.LayerCount && MyController.CurrentPage == 0)
            {
                Velneto.RetailPlatform.Imaging.ImageObjects.IEditableLayer currentlayerClass = (Velneto.RetailPlatform.Imaging.ImageObjects.IEditableLayer)currentEditor.GetLayerTag(MyController.CurrentLayer);
                if (currentlayerClass is Velneto.RetailPlatform.LayeredCompositeUtilities.FloatingImageLayer || currentlayerClass is Velneto.RetailPlatform.Imaging.ImageObjects.ILayeredBackgroundImage)
                {
                    imageButtonYourPicture.Enabled = true;
                }
                else
                {
                    imageButtonYourPicture.Enabled = false;
                }
            }

            // Dispatches on the selected object's type; an object that is neither text nor a
            // picture layer gets no further update.
            if (LayeredObject is Velneto.RetailPlatform.Imaging.ImageObjects.ILayeredText)
            {
                UpdateTextControls(whatChanged);
            }
            else if (LayeredObject is Velneto.RetailPlatform.Imaging.ImageObjects.ILayeredBackgroundImage ||
                        LayeredObject is Velneto.RetailPlatform.LayeredCompositeUtilities.FloatingImageLayer)
            {
                UpdatePictureControls(whatChanged);
            }
        }

        private void UpdateTextControls(
            Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangeMode whatChanged)
        {
            switch (whatChanged)

            {
                // Selecting text first closes the picture side. The edit-picture panel is disposed
                // and its page reset to -1, the more-pictures panel is hidden but kept, and an
                // open text options panel is re-shown for the new layer before the edit button is
                // moved.
                case Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangeMode.LayerSelected:
                    // Text uses black text to indicate that user needs to click on it to edit
                    // Turn off EditPhoto as soon as user selects the TextLayout so that view doesn't jump around.
                    imageButtonEditPhoto.Enabled = false;

                    // and hide Picture controls
                    if (_editPicturePanel != null)
                    {
                        MyController.EditPicturePanelPage = -1;
                        _editPicturePanel.Hide();
                        _editPicturePanel.Dispose();
                        _editPicturePanel = null;
                        editPanelClosedNamed("dummy");
                    }

                    if (_morePicturesPanel != null)
                    {
                        _morePicturesPanel.Hide();
                        MyController.MorePicturesPanelVisible = false;
                        // Restore TabBar buttons
                        EnableAllPageSelectionButtons(true);
                    }

                    // Reinitialize text control panel in case an old one was displayed
                    if (_textOptionsPanel != null)
                    {
                        ShowTextOptionsPanel();
                    }

                    PositionTextEditControl();
                    
                    // These flags are set only while a text options panel exists. Each readonly
                    // attribute disables its action, and size up and down are both set directly
                    // from FontSizeReadonly.
                    if (_textOptionsPanel != null)
                    {
                        MGCHelper.NodeInfo ni = (MGCHelper.NodeInfo)((Velneto.RetailPlatform.Imaging.ImageObjects.ILayeredObject)LayeredObject).ClientObj;

                        // Set up enabling/disabling
                        if (ni.textAttributes.FontReadonly)
                        {
                            MyController.FontEnabled = false;
                        }
                        else
                        {
                            // Set to true if not readonly
                            MyController.FontEnabled = true;
                        }

                        if (ni.textAttributes.FontColorReadonly)
                        {
                            MyController.ColorEnabled = false;
                        }
                        else
                        {
                            // Set to true if not readonly
                            MyController.ColorEnabled = true;
                        }

                        if (ni.textAttributes.FontSizeReadonly)
                        {
                            MyController.SizeDownEnabled = false;
                            MyController.SizeUpEnabled = false;
                        }
                        else
                        {
                            // Set to true if not readonly
                            MyController.SizeDownEnabled = true;
                            MyController.SizeUpEnabled = true;
                        }

                        if (ni.textAttributes.JustificationReadonly)
                        {
                            MyController.AlignmentEnabled = false;
                        }
                        else
                        {
                            // Set to true if not readonly
                            MyController.AlignmentEnabled = true;
                        }

                        if (ni.textAttributes.PositionReadonly)
                        {
                            MyController.PositionEnabled = false;
                        }
                        else
                        {
                            // Set to true if not readonly
                            MyController.PositionEnabled = true;
                        }
                    }

                    UpdatePanelButtons();
                    break;

                // Text moved outside the field of view hides the edit button and disables every
                // text action except Add.
                case Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangeMode.ImageOutsideFOV:
                    imageButtonTextEdit.Hide();
                    // Disable all text sub functionality.
                    MyController.FontEnabled = false;
                    MyController.ColorEnabled = false;
                    MyController.SizeDownEnabled = false;
                    MyController.SizeUpEnabled = false;
                    MyController.AlignmentEnabled = false;
                    MyController.PositionEnabled = false;
                    MyController.EditTextEnabled = false;
                    MyController.DeleteTextEnabled = false;
                    UpdatePanelButtons();
                    break;

                // Moving, scaling or rotating text moves the edit button along with it.
                case Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangeMode.ImageRotated:
                case Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangeMode.ImageScaled:
                case Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangeMode.ImageTranslated:

                    PositionTextEditControl();
                    UpdatePanelButtons();

                    break;

                // Any other change shows the edit button without repositioning it.
                default:
                    imageButtonTextEdit.Show();
                    break;
            }
        }

        /// <summary>
        /// Returns at once when no layer, or layer 0, is selected, so the button keeps its place
        /// and visibility.
        /// </summary>
        private void PositionTextEditControl()
        {
            // Position imageButtonTextEdit
            if (currentEditor.SelectedLayerIndex < 1) { return; }

            _logger.LogDebug("MyController.CurrentLayer:  " + MyController.CurrentLayer + " ,  currentEditor.SelectedLayerIndex:  " + currentEditor.SelectedLayerIndex);

            // hide the button while edit control is moved to the new position
            imageButtonTextEdit.Hide();

            // place the text edit control, after hiding it, in the position of the visible text. The edit control is wider than the text so
            // that when the user activates the control the empty space around the text will not go completely to the right.

            if (currentEditor.SelectedLayerIndex != -1 && (!(LayeredObject is ILayeredText)))
            {
                // For a selected non-text layer this returns after the hide, leaving the button
                // hidden. The two returns in the bounding-box step below also leave it hidden,
                // because only the final try block restores visibility.
                return;
            }

            // get the lefthand position and vertical center of the ILayeredText
            double xLocation = LayeredObject.XLocation;
            double yLocation = LayeredObject.YLocation;

            // Nullable so a missing box can be told apart from a failure. No value logs an error,
            // while an exception logs only a warning; both paths return.
            System.Nullable<Rectangle> screenBoundingRect = null;
            try
            {
                screenBoundingRect = currentEditor.GetLayerScreenBoundingBox(currentEditor.SelectedLayerIndex);
                if (!screenBoundingRect.HasValue)
                {
                    _logger.LogErr("pagePreviewComposition.GetLayerScreenBoundingBox returned null");
                    return;
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarn("Exception caught in UpdateTextControls. This may not be a problem if the user did not click on a layer.\n" + ex.ToString());
                return;
            }

            // now compute where the middle of the text is located (user slides past edge of middle of text to activate)
            try
            {
                Rectangle newValue = screenBoundingRect.Value;
                // Worked example: xLocation 0.25, editor width 800, box width 200 and editor X 100
                // give X = 200 + 200 + 100 = 500. The button's left edge thus sits one box width
                // past the text's left edge.
                newValue.X = (int)((xLocation * currentEditor.Width) + newValue.Width + currentEditor.Location.X);

                // the text can span more than one line so make sure the button is vertically centered on the last line
                newValue.Y = (int)(yLocation * currentEditor.Height + newValue.Height / 2 + currentEditor.Location.Y) -
                    imageButtonTextEdit.Height / 2;

                // convert absoulte screen coordinates to locations on the form
                Rectangle clientRect = this.RectangleToClient(newValue);

                // set the location to that of the edit layers
                imageButtonTextEdit.Location = new Point(clientRect.X, clientRect.Y);

            }
            catch (Exception ex)
            {
                // A failure here is logged, and the finally block still shows the button at its
                // previous location.
                _logger.LogErr("Exception caught in PositionTextEdit.\n" + ex.ToString());
                return;
            }
            finally
            {
                // resume showing the edit control
                imageButtonTextEdit.Show();
            }
        }

        /// <summary>
        /// On every picture-layer change, EditPhoto tracks whether the active hole holds a picture.
        /// </summary>
        private void UpdatePictureControls(
            Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangeMode whatChanged)
        {
            // Enable button if current hole contains an image.
            if (MyController.ActiveImageHoleEmpty)
            {
                imageButtonEditPhoto.Enabled = false;
            }
            else
            {
                imageButtonEditPhoto.Enabled = true;
            }
            // Disable EditText
            switch (whatChanged)
            {
                // Selecting a picture closes every open text panel, disposing each one and calling
                // editPanelClosedNamed once per panel closed. Other change kinds leave the panels
                // alone.
                case Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangeMode.LayerSelected:
                    // Hide TextControl Panel if it is shown.                    
                    if (_textOptionsPanel != null)
                    {
                        _textOptionsPanel.Hide();
                        _textOptionsPanel.Dispose();
                        _textOptionsPanel = null;
                        editPanelClosedNamed("dummy");
                    }
                    if (_colorPanel != null)
                    {
                        _colorPanel.Hide();
                        _colorPanel.Dispose();
                        _colorPanel = null;
                        editPanelClosedNamed("dummy");
                    }
                    if (_positionPanel != null)
                    {
                        _positionPanel.Hide();
                        _positionPanel.Dispose();
                        _positionPanel = null;
                        editPanelClosedNamed("dummy");
                    }
                    if (_fontPanel != null)
                    {
                        _fontPanel.Hide();
                        _fontPanel.Dispose();
                        _fontPanel = null;
                        editPanelClosedNamed("dummy");
                    }
                    if (_alignmentPanel != null)
                    {
                        _alignmentPanel.Hide();
                        _alignmentPanel.Dispose();
                        _alignmentPanel = null;
                        editPanelClosedNamed("dummy");
                    }
                    break;
                default:
                    // Do nothing to the picture panel.
                    break;
            }
        }

        /// <summary>
        /// Refreshes the page's controls in a fixed order: page buttons, card-class overrides, the
        /// optional pictures popup, then tab enabling. Tab enabling comes last so any visible panel
        /// can turn the tabs back off.
        /// </summary>
        private void UpdateForm()
        {
            UpdateCardPageButtons(true);
            imageButtonTextEdit.RefreshBackground();

            // If no text is selected, hide the edit control
            if (currentEditor.SelectedLayerIndex == -1)
            {
                imageButtonTextEdit.Hide();
            }

            // Special Case - Allow focus on Text for PeelOffs and Greeting Cards when on the first page
            if ((MyController.CardClass == MGCHelper.CardClass.GreetingCard) && (MyController.CurrentPage == 0) && (LayeredComposite.LayeredObjectCount > 0))
            {
                imageButtonYourText.Enabled = true;
            }

            if ((MyController.CurrentPage == 3) && (LayeredComposite.LayeredObjectCount > 0))
            {
                imageButtonYourText.Enabled = true;
            }

            // One-shot popup: the flag is cleared before the panel opens, and hole selection is
            // reset to 0. A new panel starts at half the stored display index by integer division
            // (5 gives 2). The stored index is reset only when a panel is created here.
            if (MyController.AutoPopupPicturesPanelOnEntry)
            {
                MyController.ActiveImageHole = 0;
                currentEditor.SelectLayerContentHole(0, MyController.ActiveImageHole);
                EnableAllPageSelectionButtons(false);

                // Auto Popup the more pictures panel
                MyController.AutoPopupPicturesPanelOnEntry = false;
                if (_morePicturesPanel == null)
                {
                    int index = InitialDisplayImageIndex / 2;
                    InitialDisplayImageIndex = 0;
                    _morePicturesPanel = new FormMorePicturesPanelXL(this as IMorePicturesPanel, MyController.CurrentProductItems, index);
                    _morePicturesPanel.Owner = this;
                    _morePicturesPanel.setTitle = _media.GetTextString("MyGreetings.YourPhoto");
                    _morePicturesPanel.Location = new Point(1480, 89);
                }
                _morePicturesPanel.Show();
                this.MessageTextKey = "FormMyGreetingsComposition.MessageMorePictures";
            }

            // since there is a bug with auto popup (which causes tabs to be misaligned), enable tabs here
            EnableAllPageSelectionButtons(true);

            // disable tab selection on edit picture panel
            if (_editPicturePanel != null && _editPicturePanel.Visible)
            {
                // Tabs were just enabled unconditionally; each visible panel below disables them
                // again, so tabs stay on only when no panel is showing.
                EnableAllPageSelectionButtons(false);
            }
            // disable tab selection on more pictures panel
            if (_morePicturesPanel != null && _morePicturesPanel.Visible)
            {
                EnableAllPageSelectionButtons(false);
            }
            // disable tab selection on  text options
            if (_textOptionsPanel != null && _textOptionsPanel.Visible)
            {
                EnableAllPageSelectionButtons(false);
            }
            // disable tab selection on colors
            if (_colorPanel != null && _colorPanel.Visible)
            {
                EnableAllPageSelectionButtons(false);
            }
            // disable tab selection on position
            if (_positionPanel != null && _positionPanel.Visible)
            {
                EnableAllPageSelectionButtons(false);
            }
            // disable tab selection on alignment
            if (_alignmentPanel != null && _alignmentPanel.Visible)
            {
                EnableAllPageSelectionButtons(false);
            }

        }

        /// <summary>
        /// With enable false, all three action buttons are disabled. Otherwise the page decides:
        /// page 0 depends on card class, and pages 1 to 3 use fixed settings. Any other page, or a
        /// page-0 class not listed, keeps the buttons as they were.
        /// </summary>
        private void UpdateCardPageButtons(bool enable)
        {
            if (enable == false)
            {
                imageButtonYourText.Enabled = false;
                imageButtonYourPicture.Enabled = false;
                imageButtonEditPhoto.Enabled = false;
                return;
            }

            switch (MyController.CurrentPage)
            {
                // handle our first page which will allow all possible buttons
                case 0:

                    // Special Case for Notes - no Picture based around borders
                    if ((MyController.CardClass == MGCHelper.CardClass.PhotoNote) || (MyController.CardClass == MGCHelper.CardClass.PhotoIdea))
                    {
                        imageButtonYourText.Enabled = true;

                        // For notes and ideas, YourPicture is offered unless a text layer is
                        // selected.
                        if (currentEditor.SelectedLayerIndex != -1
                            && LayeredObject is ILayeredText)
                        {
                            imageButtonYourPicture.Enabled = false;
                        }
                        else
                        {
                            imageButtonYourPicture.Enabled = true;
                        }

                        imageButtonEditPhoto.Enabled = false;
                    }

                    // Special Case - No Text 
                    else if (MyController.CardClass == MGCHelper.CardClass.GreetingCard)
                    {
                        imageButtonYourText.Enabled = false;
                        imageButtonYourPicture.Enabled = false;
                        imageButtonEditPhoto.Enabled = false;
                    }

                    // Special Case - No Picture Border Option
                    else if (MyController.CardClass == MGCHelper.CardClass.AnnualGreeting)
                    {
                        imageButtonYourText.Enabled = true;
                        imageButtonYourPicture.Enabled = false;
                        imageButtonEditPhoto.Enabled = false;
                    }
                    break;

                // handle pages 2 through 4 which will allow "normal" behavior
                case 1:   // InsideFront
                    imageButtonYourText.Enabled = true;
                    imageButtonYourPicture.Enabled = true;
                    imageButtonEditPhoto.Enabled = false;
                    break;
                case 2:  // InsideBack
                    imageButtonYourText.Enabled = true;
                    imageButtonYourPicture.Enabled = false;
                    imageButtonEditPhoto.Enabled = false;
                    break;
                case 3:  // Back
                    imageButtonYourText.Enabled = false;
                    imageButtonYourPicture.Enabled = false;
                    imageButtonEditPhoto.Enabled = false;
                    break;

            }

            // Afterwards, a selected background or floating picture layer overrides EditPhoto on
            // any page: on when the active hole has a picture, off when it is empty.
            if (LayeredObject != null)
            {
                // allow EditPhoto only if there is a background image or FloatingImageLayer and the user has inserted a picture
                if (LayeredObject is ILayeredBackgroundImage ||
                    LayeredObject is FloatingImageLayer)
                {
                    if (MyController.ActiveImageHoleEmpty)
                    {
                        imageButtonEditPhoto.Enabled = false;
                    }
                    else
                    {
                        imageButtonEditPhoto.Enabled = true;
                    }
                }
            }

        }


        /// <summary>
        /// Resets the editor for a new page: layers are removed, the selection is cleared, and the
        /// three action buttons stay disabled until controls are refreshed. Callers set CurrentPage
        /// first so the background matches the new page.
        /// </summary>
        private void InitCardPage()
        {
            transparentLabelMiscText.Hide();

            // hide the text edit button so that it does not show up on screen while text is being positioned. Position is off until the text has been added
            // to the composite.
            imageButtonTextEdit.Hide();

            // destroy old composite
            currentEditor.RemoveAllLayers(true, false);
            LayeredObject = null;

            SetPageBackGround(MyController.CurrentPage);     // Set background based on page
            UpdateCardPageButtons(false);
        }


        /// <summary>
        /// Does nothing once the form has been left. The display index is halved and reset to 0 on
        /// every call, even when the panel already exists and is not recreated, so a stored index
        /// is consumed once.
        /// </summary>
        protected virtual void InitMorePicturesPanel()
        {
            _logger.LogInfo("InitMorePicturesPanel - Entering");
            if (!_formActive) { return; }

            // take care of any intervening paint events before potentially recreating the more pictures
            // panel
            Update();

            // Create _morePicturesPanel if is hasn't already been initialized
            int index = InitialDisplayImageIndex / 2;
            InitialDisplayImageIndex = 0;
            if (_morePicturesPanel == null)
            {
                _morePicturesPanel = new FormMorePicturesPanelXL(this as IMorePicturesPanel, MyController.CurrentProductItems, index);
                _morePicturesPanel.Owner = this;
                _morePicturesPanel.setTitle = _media.GetTextString("MyGreetings.YourPhoto");
                _morePicturesPanel.Location = new Point(1480, 89);
            }
        }


        /// <summary>
        /// Builds the preview for the current page. The please-wait blink starts with the label
        /// hidden, and nothing happens once the form has been left.
        /// </summary>
        protected virtual void RenderPreview()
        {
            _logger.LogInfo("RenderPreview - Entering");
            if (!_formActive) { return; }

            StartPreviewPleaseWaitMsg(false);   // This is only called from BeginInvoke()

            bool buildPreviewSucceeded = true;

            try
            {
                // First, check border less card
                if (MyController.CardClass == MGCHelper.CardClass.PhotoNote || MyController.CardClass == MGCHelper.CardClass.PhotoIdea)
                {
                    // Second check main preview page
                    if (MyController.FixedImageHolesOnCurrentPage > 0 && MyController.CurrentPage == 0)
                    {
                        MyController.GetPreviewWithActiveHole();
                    }
                    else
                    {
                        MyController.GetPreview();
                    }
                }
                else
                {
                    MyController.GetPreview();
                }
            }
            catch (Exception ex)
            {
                // A failure flags the view for a forced start over and shows the problem dialog
                // below; audio is still handled afterwards.
                _logger.LogErr("Error in Render Preview when calling GetPreviewWithActiveHole or GetPreview: {0}", ex.ToString());
                buildPreviewSucceeded = false;
                _forceStartOver = true;
            }

            if (!buildPreviewSucceeded)
            {
                ShowProblemWithImagesDialog();
            }

            // Check AudioEnabled
            if (MyController.ShouldPlayAudio)
            {
                // A fixed navigation clip plays when text is needed and no text edit is in the
                // chain; otherwise PlayAudio is used.
                if (MyController.NeedText && !MyController.textEditInChain)
                {
                    Velneto.RetailPlatform.Media.MediaSupport.Instance.PlayAudio(
                        "FormBorderCompositionCalendar.Audio",
                        Velneto.RetailPlatform.Media.AudioCategory.Navigation);
                }
                else
                {
                    PlayAudio();
                }
            }
        }

        /// <summary>
        /// Creates and shows the modal error dialog only while _renderErrorDialog is null, so it
        /// appears at most once per form instance. After it closes, base.HandleStartOver is called
        /// directly, which bypasses this class's ViewBusy check.
        /// </summary>
        private void ShowProblemWithImagesDialog()
        {
            // create the message on demand
            if (_renderErrorDialog == null)
            {
                _renderErrorDialog = new KioskMessageBoxXL();
                _renderErrorDialog.ButtonDatabaseKeys = "Navigate.StartOver";
                _renderErrorDialog.LabelDatabaseKeys = "ICE_BTN_STARTOVER";  // side effect of making the startover button say "continue"
                _renderErrorDialog.AutoDismissButtonIndex = 0;
                _renderErrorDialog.AutoDismissSeconds = 0;
                _renderErrorDialog.MessageDatabaseKey = "GreetingCard.ProblemPreparingImages";
                _renderErrorDialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
                _renderErrorDialog.Owner = this;
                _renderErrorDialog.ShowDialog();

                // Clicking start over will blow view back.
                base.HandleStartOver();
            }
        }
 
        /// <summary>
        /// Lays out the form for the current card in order: page controls per usage, hidden misc
        /// text and edit button, cleared please-wait labels, hidden editor and category path.
        /// Background position, size and tab image keys are then chosen by orientation and usage,
        /// and InitCardPage finishes for the current page.
        /// </summary>
        private void InitializeForm()
        {
            HidePageSelectionButtons();

            transparentLabelMiscText.Hide();
            transparentLabelMiscText.TextDatabaseKey = "MyGreetings.CouldNotDisplayCard";

            // hide the text edit button so that it does not show up on screen while text is being positioned
            imageButtonTextEdit.Hide();

            // Only clear active labels:  Specific errors MUST be cleared in a non-generic fashion
            _activePleaseWaitLabels.Clear();
            transparentLabelPleaseWait.Visible = false;

            // Should be hidden until later.
            currentEditor.Visible = false;

            // Set Category path
            transparentLabelNavPath.Text = MyController.DisplayCreativeCategoryPath;

            // wake up the tabs
            imageBoxCardBackground.Visible = MyController.ShowViews();

            // These statements should not be needed since they only effect the simple/off view and filmstrip usages. Previously these usages were
            // not being calculated properly.
            if (MyController.CardUsage == MGCHelper.Usage.SingleSidedNoInsideNoBack)
            {
                // Single-sided usage moves the change-view label and the two remaining side tabs
                // before the orientation-specific background layout is applied.
                transparentLabelChangeView.Location = new Point(1210, 425);
                imageButtonSide0.Location = new Point(1222, 501);
                imageButtonSide1.Location = new Point(1222, 619);
            }

            // Single-sided usage sets keys only for sides 0 and 1, matching
            // HidePageSelectionButtons, which hides sides 2 and 3 for that usage.
            if (MyController.CardOrientation == MGCHelper.Orientation.Landscape)
            {
                if (MyController.CardUsage == MGCHelper.Usage.SingleSidedNoInsideNoBack)
                {
                    imageBoxCardBackground.Location = new Point(353, 341);
                    imageBoxCardBackground.Size = new Size(711, 490);
                    imageButtonSide0.DatabaseKey = "FormMyGreetingsComposition.LandSide1Single";
                    imageButtonSide1.DatabaseKey = "FormMyGreetingsComposition.LandSide2Single";
                }
                else
                {
                    imageBoxCardBackground.Location = new Point(374, 348);
                    imageBoxCardBackground.Size = new Size(644, 468);
                    imageButtonSide0.DatabaseKey = "FormMyGreetingsComposition.LandSide1";
                    imageButtonSide1.DatabaseKey = "FormMyGreetingsComposition.LandSide2";
                    imageButtonSide2.DatabaseKey = "FormMyGreetingsComposition.LandSide3";
                    imageButtonSide3.DatabaseKey = "FormMyGreetingsComposition.LandSide4";
                }
            }
            else
            {
                if (MyController.CardUsage == MGCHelper.Usage.SingleSidedNoInsideNoBack)
                {
                    imageBoxCardBackground.Location = new Point(481, 267);
                    imageBoxCardBackground.Size = new Size(440, 640);
                    imageButtonSide0.DatabaseKey = "FormMyGreetingsComposition.PortSide1Single";
                    imageButtonSide1.DatabaseKey = "FormMyGreetingsComposition.PortSide2Single";
                }
                else
                {
                    imageBoxCardBackground.Location = new Point(475, 268);
                    imageBoxCardBackground.Size = new Size(440, 598);
                    imageButtonSide0.DatabaseKey = "FormMyGreetingsComposition.PortSide1";
                    imageButtonSide1.DatabaseKey = "FormMyGreetingsComposition.PortSide2";
                    imageButtonSide2.DatabaseKey = "FormMyGreetingsComposition.PortSide3";
                    imageButtonSide3.DatabaseKey = "FormMyGreetingsComposition.PortSide4";
                }
            }

            InitCardPage();
        }

        /// <summary>
        /// Sets the background key and highlights exactly one tab for pages 0 to 3; any other page
        /// changes nothing. Only pages 0 and 1 switch between bordered and borderless backgrounds
        /// through HasBorder. Pages 2 and 3 keep whatever visibility was set before.
        /// </summary>
        private void SetPageBackGround(int page)
        {
            switch (page)
            {
                // front of card
                case 0:

                    // Without a border, the borderless background image replaces the card
                    // background.
                    if (!MyController.HasBorder())
                    {
                        imageBoxCardBackground.Visible = false;
                        imageBoxBorderLessCardBackground.Visible = true;
                    }
                    else
                    {
                        imageBoxCardBackground.Visible = true;
                        imageBoxBorderLessCardBackground.Visible = false;
                    }

                    // Single-sided usage uses its own front and back images on pages 0 and 1.
                    if (MyController.CardUsage == MGCHelper.Usage.SingleSidedNoInsideNoBack)
                    {
                        if (MyController.CardOrientation == MGCHelper.Orientation.Landscape)
                        {
                            imageBoxCardBackground.DatabaseKey = "FormMyGreetingsComposition.LandscapeSingleFront";
                        }
                        else
                        {
                            imageBoxCardBackground.DatabaseKey = "FormMyGreetingsComposition.PortraitSingleFront";
                        }
                    }
                    else
                    {
                        if (MyController.CardOrientation == MGCHelper.Orientation.Landscape)
                        {
                            imageBoxCardBackground.DatabaseKey = "FormMyGreetingsComposition.LandscapeBack";
                        }
                        else
                        {
                            imageBoxCardBackground.DatabaseKey = "FormMyGreetingsComposition.PortraitFront";
                        }
                    }

                    // highlight the appropriate tab
                    imageButtonSide0.Hilighted = true;
                    imageButtonSide1.Hilighted = false;
                    imageButtonSide2.Hilighted = false;
                    imageButtonSide3.Hilighted = false;
                    break;

                // front of card inside
                case 1:

                    if (!MyController.HasBorder())
                    {
                        imageBoxCardBackground.Visible = false;
                        imageBoxBorderLessCardBackground.Visible = true;
                    }
                    else
                    {
                        imageBoxCardBackground.Visible = true;
                        imageBoxBorderLessCardBackground.Visible = false;
                    }

                    if (MyController.CardUsage == MGCHelper.Usage.SingleSidedNoInsideNoBack)
                    {
                        if (MyController.CardOrientation == MGCHelper.Orientation.Landscape)
                        {
                            imageBoxCardBackground.DatabaseKey = "FormMyGreetingsComposition.LandscapeSingleBack";
                        }
                        else
                        {
                            imageBoxCardBackground.DatabaseKey = "FormMyGreetingsComposition.PortraitSingleBack";
                        }
                    }
                    else
                    {
                        if (MyController.CardOrientation == MGCHelper.Orientation.Landscape)
                        {
                            imageBoxCardBackground.DatabaseKey = "FormMyGreetingsComposition.LandscapeInsideFront";
                        }
                        else
                        {
                            imageBoxCardBackground.DatabaseKey = "FormMyGreetingsComposition.PortraitInsideFront";
                        }
                    }

                    // highlight the appropriate tab
                    imageButtonSide0.Hilighted = false;
                    imageButtonSide1.Hilighted = true;
                    imageButtonSide2.Hilighted = false;
                    imageButtonSide3.Hilighted = false;
                    break;

                // back of card inside
                case 2:

                    if (MyController.CardOrientation == MGCHelper.Orientation.Landscape)
                    {
                        imageBoxCardBackground.DatabaseKey = "FormMyGreetingsComposition.LandscapeInsideBack";
                    }
                    else
                    {
                        imageBoxCardBackground.DatabaseKey = "FormMyGreetingsComposition.PortraitInsideBack";
                    }

                    // highlight the appropriate tab
                    imageButtonSide0.Hilighted = false;
                    imageButtonSide1.Hilighted = false;
                    imageButtonSide2.Hilighted = true;
                    imageButtonSide3.Hilighted = false;
                    break;

                // back of card
                case 3:

                    if (MyController.CardOrientation == MGCHelper.Orientation.Landscape)
                    {
                        imageBoxCardBackground.DatabaseKey = "FormMyGreetingsComposition.LandscapeBack";
                    }
                    else
                    {
                        imageBoxCardBackground.DatabaseKey = "FormMyGreetingsComposition.PortraitBack";
                    }

                    // highlight the appropriate tab
                    imageButtonSide0.Hilighted = false;
                    imageButtonSide1.Hilighted = false;
                    imageButtonSide2.Hilighted = false;
                    imageButtonSide3.Hilighted = true;
                    break;

                default:
                    break;
            }
        }

        #region "Event Handlers"

        /// <summary>
        /// Repaints the edit button's background after the editor image changes; this is skipped
        /// once the form has been left.
        /// </summary>
        private void pagePreviewComposition_ImageChanged(object sender, System.EventArgs e)
        {
            if (!_formActive) { return; }
            imageButtonTextEdit.RefreshBackground();
            imageButtonTextEdit.Update();
        }

        /// <summary>
        /// Previous and next step CurrentPage by one and keep the active image hole, unlike the
        /// side tabs. The composite is cleared before InitCardPage, and RenderPreview is queued
        /// with BeginInvoke so the click handler returns first.
        /// </summary>
        private void previousSideButton_Click(object sender, System.EventArgs e)
        {
            if (ViewBusy)
                return;

            LayeredComposite = null;
            MyController.CurrentPage -= 1;

            InitCardPage();

            // Don't Block the UI
            this.BeginInvoke(new MethodInvoker(RenderPreview));
        }

        private void nextSideButton_Click(object sender, System.EventArgs e)
        {
            if (ViewBusy)
                return;

            LayeredComposite = null;
            MyController.CurrentPage += 1;

            InitCardPage();

            // Don't Block the UI
            this.BeginInvoke(new MethodInvoker(RenderPreview));
        }

        /// <summary>
        /// Each side tab is ignored while busy or when already on its page. Otherwise it clears the
        /// composite, sets the page and resets the active hole to 0 before reinitializing and
        /// queueing the preview.
        /// </summary>
        private void imageButtonSide0_Click(object sender, System.EventArgs e)
        {
            if (ViewBusy)
                return;

            if (MyController.CurrentPage == 0)
                return;

            LayeredComposite = null;

            MyController.CurrentPage = 0;
            MyController.ActiveImageHole = 0;

            InitCardPage();

            // Don't Block the UI
            this.BeginInvoke(new MethodInvoker(RenderPreview));
        }

        private void imageButtonSide1_Click(object sender, System.EventArgs e)
        {
            if (ViewBusy)
                return;

            if (MyController.CurrentPage == 1)
                return;

            LayeredComposite = null;

            MyController.CurrentPage = 1;
            MyController.ActiveImageHole = 0;

            InitCardPage();

            // Don't Block the UI
            this.BeginInvoke(new MethodInvoker(RenderPreview));
        }

        private void imageButtonSide2_Click(object sender, System.EventArgs e)
        {
            if (ViewBusy)
                return;

            if (MyController.CurrentPage == 2)
                return;

            LayeredComposite = null;

            MyController.CurrentPage = 2;
            MyController.ActiveImageHole = 0;

            InitCardPage();

            // Don't Block the UI
            this.BeginInvoke(new MethodInvoker(RenderPreview));
        }

        private void imageButtonSide3_Click(object sender, System.EventArgs e)
        {
            if (ViewBusy)
                return;

            if (MyController.CurrentPage == 3)
                return;

            LayeredComposite = null;

            MyController.CurrentPage = 3;
            MyController.ActiveImageHole = 0;

            InitCardPage();

            // Don't Block the UI
            this.BeginInvoke(new MethodInvoker(RenderPreview));
        }

        /// <summary>
        /// A timeout is passed to the base only while the view is busy; when idle it is ignored.
        /// </summary>
        public override void HandleTimeout()
        {
            if (ViewBusy)
            {
                // If view is busy then user interacted with the queque view...call the BaseClass to reset
                base.HandleTimeout();
            }
        }

        /// <summary>
        /// Start over and previous are blocked while busy; start over then reports false to show
        /// the view stayed.
        /// </summary>
        public override bool HandleStartOver()
        {
            if (ViewBusy)
            {
                return false;
            }
            return base.HandleStartOver();
        }

        public override void HandlePrevious()
        {
            if (ViewBusy)
            {
                return;
            }
            base.HandlePrevious();
        }

        #endregion "Event Handlers"
    }
}
#pragma warning restore 0108
