/*
 * Runs the card page of the greeting composition form. Pages 0 to 3 are front, inside front,
 * inside back and back. The code lays out the card background and side buttons by orientation and
 * usage, and enables the text, picture and edit-photo buttons by page and card class. A side
 * change drops the composite, clears the editor and queues RenderPreview with BeginInvoke. The
 * PagePreviewReady handler then rebuilds the editor's layers, chooses a selection and calls
 * UpdateForm. ViewBusy is set while a preview loads and blocks side changes, previous and start
 * over.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.LayeredCompositeUtilities;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// The card page piece of the My Greetings composition: the card's sides (background and side buttons by
    /// orientation and usage), the page preview, the buttons' state and the navigation buttons.
    /// </summary>
    public partial class FormMyGreetingsComposition : KpkFormBase, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, IKioskNavigationPanelSettings, IDragWindowTarget, IMorePicturesPanel, ITextEditPanel, IEditPicturePanel
    {
        /// <summary>
        /// Method to hide page selection buttons
        /// </summary>
        private void HidePageSelectionButtons()
        {
            // Visibility depends on card usage. The calendar usage hides every side and arrow
            // button. The filmstrip usage keeps sides 0 and 1, the arrows and the label. Every
            // other usage shows all of them.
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

            // Example: filmstrip gives singleSided true and landscapeUsage false, so sides 2 and 3
            // hide while sides 0 and 1 and the arrows show.
            imageButtonSide0.Visible = singleSided;
            imageButtonSide1.Visible = singleSided;
            imageButtonSide2.Visible = singleSided && landscapeUsage;
            imageButtonSide3.Visible = singleSided && landscapeUsage;
            imageButtonPreviousSide.Visible = singleSided;
            imageButtonNextSide.Visible = singleSided;
            transparentLabelChangeView.Visible = singleSided;
        }

        /// <summary>
        /// Calls HidePageSelectionButtons then enables/disables the 4 page skip buttons and 2 page arrows based on 1 flag.
        /// </summary>
        private void EnableAllPageSelectionButtons(bool enable)
        {
            // Visibility is recomputed from the usage on every call, then all six buttons take the
            // same enabled state.
            HidePageSelectionButtons();
            imageButtonSide0.Enabled = enable;
            imageButtonSide1.Enabled = enable;
            imageButtonSide2.Enabled = enable;
            imageButtonSide3.Enabled = enable;
            imageButtonPreviousSide.Enabled = enable;
            imageButtonNextSide.Enabled = enable;
        }

        /// <summary>
        /// Updates the controls.
        /// </summary>
        /// <param name="whatChanged">The what changed.</param>
        private void UpdateControls(ImaCompositionEditor.LayerChangeMode whatChanged)
        {
            // Check for the active image hole whose layering image is not empty, if we have one then enable the yourPicture button
            if (LayeredObject == null || currentEditor.LayerCount == 0)
            {
                // Nothing is updated without a selected layered object or when the editor is
                // empty.
                return;
            }

            // The your-picture button is reconsidered only on the front page with an in-range
            // current layer. It turns on for a floating picture or background layer and off
            // otherwise. On other pages it keeps the state UpdateCardPageButtons gave it.
            if (MyController.CurrentLayer >= 0 && MyController.CurrentLayer < currentEditor.LayerCount && MyController.CurrentPage == 0)
            {
                IEditableLayer currentlayerClass = (IEditableLayer)currentEditor.GetLayerTag(MyController.CurrentLayer);
                if (currentlayerClass is FloatingImageLayer || currentlayerClass is ILayeredBackgroundImage)
                {
                    imageButtonYourPicture.Enabled = true;
                }
                else
                {
                    imageButtonYourPicture.Enabled = false;
                }
            }

            // Text and picture layers each get their own follow-up, driven by the kind of change.
            if (LayeredObject is ILayeredText)
            {
                UpdateTextControls(whatChanged);
            }
            else if (LayeredObject is ILayeredBackgroundImage || LayeredObject is FloatingImageLayer)
            {
                UpdatePictureControls(whatChanged);
            }
        }

        private void UpdateTextControls(ImaCompositionEditor.LayerChangeMode whatChanged)
        {
            switch (whatChanged)
            {
                case ImaCompositionEditor.LayerChangeMode.LayerSelected:
                    // Turn off EditPhoto as soon as user selects the TextLayout so that view doesn't jump around.
                    imageButtonEditPhoto.Enabled = false;

                    // and hide Picture controls
                    if (_editPicturePanel != null)
                    {
                        // The panel is disposed and its field cleared so later null checks treat
                        // it as closed. A page of -1 records the same in the controller, and
                        // editPanelClosedNamed is then run for it.
                        MyController.EditPicturePanelPage = -1;
                        _editPicturePanel.Hide();
                        _editPicturePanel.Dispose();
                        _editPicturePanel = null;
                        editPanelClosedNamed("dummy");
                    }

                    // The pictures panel is only hidden, not disposed, so the same instance is
                    // shown again later. Page buttons come back because showing that panel
                    // disabled them.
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

                    // The node's read-only flags become the controller's enable flags, so the
                    // options panel offers only what this text allows. For example,
                    // FontSizeReadonly set to true turns off both size buttons.
                    if (_textOptionsPanel != null)
                    {
                        MGCHelper.NodeInfo ni = (MGCHelper.NodeInfo)((ILayeredObject)LayeredObject).ClientObj;

                        MyController.FontEnabled = !ni.textAttributes.FontReadonly;
                        MyController.ColorEnabled = !ni.textAttributes.FontColorReadonly;
                        MyController.SizeDownEnabled = !ni.textAttributes.FontSizeReadonly;
                        MyController.SizeUpEnabled = !ni.textAttributes.FontSizeReadonly;
                        MyController.AlignmentEnabled = !ni.textAttributes.JustificationReadonly;
                        MyController.PositionEnabled = !ni.textAttributes.PositionReadonly;
                    }

                    UpdatePanelButtons();
                    break;

                // When the change mode reports the image outside the field of view, the edit
                // button is hidden and every text action is turned off, including edit and delete.
                case ImaCompositionEditor.LayerChangeMode.ImageOutsideFOV:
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

                // Any rotation, scale or translation moves the floating edit button to follow the
                // text.
                case ImaCompositionEditor.LayerChangeMode.ImageRotated:
                case ImaCompositionEditor.LayerChangeMode.ImageScaled:
                case ImaCompositionEditor.LayerChangeMode.ImageTranslated:
                    PositionTextEditControl();
                    UpdatePanelButtons();
                    break;

                // Any other change mode just shows the edit button again.
                default:
                    imageButtonTextEdit.Show();
                    break;
            }
        }

        private void PositionTextEditControl()
        {
            // Returns for index 0 as well as -1 (no selection). Layer 0 is the first layer
            // PagePreviewReady adds: the background or the bordered hole layer.
            if (currentEditor.SelectedLayerIndex < 1) { return; }

            _logger.LogDebug("MyController.CurrentLayer:  " + MyController.CurrentLayer + " ,  currentEditor.SelectedLayerIndex:  " + currentEditor.SelectedLayerIndex);

            // hide the button while edit control is moved to the new position
            imageButtonTextEdit.Hide();

            // The index is at least 1 here, so this returns whenever the selection is not text,
            // and the button stays hidden.
            if (currentEditor.SelectedLayerIndex != -1 && (!(LayeredObject is ILayeredText)))
            {
                return;
            }

            // get the lefthand position and vertical center of the ILayeredText
            double xLocation = LayeredObject.XLocation;
            // The location is normalized to the editor, from 0 to 1 across its width and height.
            double yLocation = LayeredObject.YLocation;

            // If the bounding box is missing or its lookup throws, the button stays hidden.
            Rectangle? screenBoundingRect = null;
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
                // Only the box's width and height are used. X is the normalized location scaled by
                // the editor width, plus the box width and the editor's left edge. Example: x 0.2,
                // editor width 500 at X 100 and box width 150 give 100 + 150 + 100 = 350, just
                // right of the text. Y adds half the box height to the scaled y and subtracts half
                // the button height.
                Rectangle newValue = screenBoundingRect.Value;
                newValue.X = (int)((xLocation * currentEditor.Width) + newValue.Width + currentEditor.Location.X);

                // the text can span more than one line so make sure the button is vertically centered on the last line
                newValue.Y = (int)(yLocation * currentEditor.Height + newValue.Height / 2 + currentEditor.Location.Y) -
                    imageButtonTextEdit.Height / 2;

                // convert absoulte screen coordinates to locations on the form
                Rectangle clientRect = this.RectangleToClient(newValue);

                imageButtonTextEdit.Location = new Point(clientRect.X, clientRect.Y);
            }
            catch (Exception ex)
            {
                // The finally block shows the button again whether positioning succeeded or not.
                // After a failure it stays at its previous location.
                _logger.LogErr("Exception caught in PositionTextEdit.\n" + ex.ToString());
                return;
            }
            finally
            {
                // resume showing the edit control
                imageButtonTextEdit.Show();
            }
        }

        private void UpdatePictureControls(ImaCompositionEditor.LayerChangeMode whatChanged)
        {
            // Enable button if current hole contains an image.
            imageButtonEditPhoto.Enabled = !MyController.ActiveImageHoleEmpty;

            // Selecting a picture layer hides, disposes and clears each open text panel, and runs
            // the closed-panel callback once per panel closed. Other change modes leave the panels
            // alone.
            switch (whatChanged)
            {
                case ImaCompositionEditor.LayerChangeMode.LayerSelected:
                    // Hide the text panels if they are shown.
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
                    break;
            }
        }

        /// <summary>
        /// Order matters here. Card page buttons are set first, then page-specific overrides turn
        /// your-text on, then the pictures panel may pop up. Last, page selection is re-enabled and
        /// then disabled again if any panel is visible, so an open panel always wins.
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
                // Your-text is forced on for greeting cards on the front and for any class on the
                // back whenever the page has layered objects. This overrides
                // UpdateCardPageButtons, which turns it off in both cases.
                imageButtonYourText.Enabled = true;
            }

            if ((MyController.CurrentPage == 3) && (LayeredComposite.LayeredObjectCount > 0))
            {
                imageButtonYourText.Enabled = true;
            }

            // The auto popup selects hole 0 of layer 0 and opens the pictures panel once. Clearing
            // the flag keeps later refreshes from reopening it.
            if (MyController.AutoPopupPicturesPanelOnEntry)
            {
                MyController.ActiveImageHole = 0;
                currentEditor.SelectLayerContentHole(0, MyController.ActiveImageHole);
                EnableAllPageSelectionButtons(false);

                // Auto Popup the more pictures panel
                MyController.AutoPopupPicturesPanelOnEntry = false;
                if (_morePicturesPanel == null)
                {
                    // The stored display index is halved and then reset to 0. For example, a
                    // stored 6 opens the panel at position 3.
                    int index = InitialDisplayImageIndex / 2;
                    InitialDisplayImageIndex = 0;
                    _morePicturesPanel = new FormMorePicturesPanel(this, MyController.CurrentProductItems, index);
                    _morePicturesPanel.Owner = this;
                    _morePicturesPanel.setTitle = _media.GetTextString("MyGreetings.YourPhoto");
                }
                _morePicturesPanel.Show();
                MessageTextKey = "FormMyGreetingsComposition.MessageMorePictures";
            }

            EnableAllPageSelectionButtons(true);

            // page selection stays disabled while an edit panel is open
            if (_editPicturePanel != null && _editPicturePanel.Visible)
            {
                EnableAllPageSelectionButtons(false);
            }
            if (_morePicturesPanel != null && _morePicturesPanel.Visible)
            {
                EnableAllPageSelectionButtons(false);
            }
            if (_textOptionsPanel != null && _textOptionsPanel.Visible)
            {
                EnableAllPageSelectionButtons(false);
            }
            if (_colorPanel != null && _colorPanel.Visible)
            {
                EnableAllPageSelectionButtons(false);
            }
            if (_positionPanel != null && _positionPanel.Visible)
            {
                EnableAllPageSelectionButtons(false);
            }
            if (_alignmentPanel != null && _alignmentPanel.Visible)
            {
                EnableAllPageSelectionButtons(false);
            }
        }

        /// <summary>
        /// Passing false turns all three buttons off without looking at the page. InitCardPage uses
        /// this while a new page loads.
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

            // On page 0 only the note, greeting and annual greeting classes set buttons. Any other
            // class keeps the states from before the call.
            switch (MyController.CurrentPage)
            {
                // the first page allows all possible buttons
                case 0:
                    // Special Case for Notes - no Picture based around borders
                    if ((MyController.CardClass == MGCHelper.CardClass.PhotoNote) || (MyController.CardClass == MGCHelper.CardClass.PhotoIdea))
                    {
                        imageButtonYourText.Enabled = true;
                        // Your-picture stays off while a text layer is selected.
                        imageButtonYourPicture.Enabled = !(currentEditor.SelectedLayerIndex != -1 && LayeredObject is ILayeredText);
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

            // allow EditPhoto only if there is a background image or FloatingImageLayer and the user has inserted a picture
            if (LayeredObject is ILayeredBackgroundImage || LayeredObject is FloatingImageLayer)
            {
                // A selected picture or background layer decides edit photo on any page,
                // overriding the page rules above: it is on only when the active hole holds an
                // image.
                imageButtonEditPhoto.Enabled = !MyController.ActiveImageHoleEmpty;
            }
        }

        /// <summary>
        /// Prepares the editor for a new side. The page background and tab highlight are switched,
        /// and the card buttons stay off until the preview arrives.
        /// </summary>
        private void InitCardPage()
        {
            transparentLabelMiscText.Hide();

            // hide the text edit button while text is being positioned
            imageButtonTextEdit.Hide();

            // destroy old composite
            currentEditor.RemoveAllLayers(true, false);
            // The selected object is cleared along with the layers, so nothing refers to a removed
            // layer.
            LayeredObject = null;

            SetPageBackGround(MyController.CurrentPage);
            UpdateCardPageButtons(false);
        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke after a side change or on entry, and does
        /// nothing once the form is inactive. Borderless note classes with fixed holes on the front
        /// ask for the active-hole preview, and everything else asks for the plain one. A failure
        /// is logged, sets _forceStartOver and shows the start-over dialog.
        /// </summary>
        protected virtual void RenderPreview()
        {
            _logger.LogInfo("RenderPreview - Entering");
            if (!_formActive) { return; }

            StartPreviewPleaseWaitMsg(false);   // This is only called from BeginInvoke()

            bool buildPreviewSucceeded = true;

            try
            {
                // border less notes show the active hole on their main page
                if ((MyController.CardClass == MGCHelper.CardClass.PhotoNote || MyController.CardClass == MGCHelper.CardClass.PhotoIdea)
                    && MyController.FixedImageHolesOnCurrentPage > 0 && MyController.CurrentPage == 0)
                {
                    MyController.GetPreviewWithActiveHole();
                }
                else
                {
                    MyController.GetPreview();
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error in Render Preview when calling GetPreviewWithActiveHole or GetPreview: {0}", ex.ToString());
                buildPreviewSucceeded = false;
                _forceStartOver = true;
            }

            if (!buildPreviewSucceeded)
            {
                ShowProblemWithImagesDialog();
            }

            // A page that needs text outside the text-edit chain plays a fixed navigation prompt.
            // Otherwise the form's own audio plays.
            if (MyController.ShouldPlayAudio)
            {
                if (MyController.NeedText && !MyController.textEditInChain)
                {
                    MediaSupport.Instance.PlayAudio("FormBorderCompositionCalendar.Audio", AudioCategory.Navigation);
                }
                else
                {
                    PlayAudio();
                }
            }
        }

        /// <summary>
        /// The dialog is built and shown modally only while the field is null. The field is never
        /// cleared here, so later calls return at once. After it closes, the base start over runs.
        /// </summary>
        private void ShowProblemWithImagesDialog()
        {
            // create the message on demand
            if (_renderErrorDialog == null)
            {
                _renderErrorDialog = new KioskMessageBox();
                _renderErrorDialog.ButtonDatabaseKeys = "Navigate.StartOver";
                _renderErrorDialog.LabelDatabaseKeys = "ICE_BTN_STARTOVER";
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
        /// Sets the layout once before the first preview. It hides status labels, the edit button
        /// and the editor, places and sizes the card background, and picks the side button images.
        /// It ends by preparing the current page.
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

            transparentLabelNavPath.Text = MyController.DisplayCreativeCategoryPath;

            imageBoxCardBackground.Visible = MyController.ShowViews();

            // the single sided usage shows two side buttons only
            if (MyController.CardUsage == MGCHelper.Usage.SingleSidedNoInsideNoBack)
            {
                // Single-sided usage moves the label and the two visible side buttons into a fixed
                // column.
                transparentLabelChangeView.Location = new Point(733, 265);
                imageButtonSide0.Location = new Point(745, 317);
                imageButtonSide1.Location = new Point(745, 435);
            }

            // There are four layouts: landscape or portrait, each single-sided or not.
            // Single-sided layouts set images only for sides 0 and 1, the only side buttons they
            // show.
            if (MyController.CardOrientation == MGCHelper.Orientation.Landscape)
            {
                if (MyController.CardUsage == MGCHelper.Usage.SingleSidedNoInsideNoBack)
                {
                    imageBoxCardBackground.Location = new Point(3, 200);
                    imageBoxCardBackground.Size = new Size(711, 490);
                    imageButtonSide0.DatabaseKey = "FormMyGreetingsComposition.LandSide1Single";
                    imageButtonSide1.DatabaseKey = "FormMyGreetingsComposition.LandSide2Single";
                }
                else
                {
                    imageBoxCardBackground.Location = new Point(45, 215);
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
                    imageBoxCardBackground.Location = new Point(132, 130);
                    imageBoxCardBackground.Size = new Size(440, 640);
                    imageButtonSide0.DatabaseKey = "FormMyGreetingsComposition.PortSide1Single";
                    imageButtonSide1.DatabaseKey = "FormMyGreetingsComposition.PortSide2Single";
                }
                else
                {
                    imageBoxCardBackground.Location = new Point(169, 137);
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
        /// Chooses the background image key for a page and highlights the matching side button.
        /// Pages 0 and 1 also hide the background on borderless cards and use single-sided images
        /// for that usage. Pages 2 and 3 leave visibility as it was. Page numbers outside 0 to 3
        /// change nothing.
        /// </summary>
        private void SetPageBackGround(int page)
        {
            switch (page)
            {
                // front of card
                case 0:
                    // a border less card shows no card background
                    imageBoxCardBackground.Visible = MyController.HasBorder();

                    if (MyController.CardUsage == MGCHelper.Usage.SingleSidedNoInsideNoBack)
                    {
                        imageBoxCardBackground.DatabaseKey = MyController.CardOrientation == MGCHelper.Orientation.Landscape ?
                            "FormMyGreetingsComposition.LandscapeSingleFront" : "FormMyGreetingsComposition.PortraitSingleFront";
                    }
                    else
                    {
                        imageBoxCardBackground.DatabaseKey = MyController.CardOrientation == MGCHelper.Orientation.Landscape ?
                            "FormMyGreetingsComposition.LandscapeBack" : "FormMyGreetingsComposition.PortraitFront";
                    }

                    // highlight the appropriate tab
                    imageButtonSide0.Hilighted = true;
                    imageButtonSide1.Hilighted = false;
                    imageButtonSide2.Hilighted = false;
                    imageButtonSide3.Hilighted = false;
                    break;

                // front of card inside
                case 1:
                    imageBoxCardBackground.Visible = MyController.HasBorder();

                    if (MyController.CardUsage == MGCHelper.Usage.SingleSidedNoInsideNoBack)
                    {
                        imageBoxCardBackground.DatabaseKey = MyController.CardOrientation == MGCHelper.Orientation.Landscape ?
                            "FormMyGreetingsComposition.LandscapeSingleBack" : "FormMyGreetingsComposition.PortraitSingleBack";
                    }
                    else
                    {
                        imageBoxCardBackground.DatabaseKey = MyController.CardOrientation == MGCHelper.Orientation.Landscape ?
                            "FormMyGreetingsComposition.LandscapeInsideFront" : "FormMyGreetingsComposition.PortraitInsideFront";
                    }

                    imageButtonSide0.Hilighted = false;
                    imageButtonSide1.Hilighted = true;
                    imageButtonSide2.Hilighted = false;
                    imageButtonSide3.Hilighted = false;
                    break;

                // back of card inside
                case 2:
                    imageBoxCardBackground.DatabaseKey = MyController.CardOrientation == MGCHelper.Orientation.Landscape ?
                        "FormMyGreetingsComposition.LandscapeInsideBack" : "FormMyGreetingsComposition.PortraitInsideBack";

                    imageButtonSide0.Hilighted = false;
                    imageButtonSide1.Hilighted = false;
                    imageButtonSide2.Hilighted = true;
                    imageButtonSide3.Hilighted = false;
                    break;

                // back of card
                case 3:
                    imageBoxCardBackground.DatabaseKey = MyController.CardOrientation == MGCHelper.Orientation.Landscape ?
                        "FormMyGreetingsComposition.LandscapeBack" : "FormMyGreetingsComposition.PortraitBack";

                    imageButtonSide0.Hilighted = false;
                    imageButtonSide1.Hilighted = false;
                    imageButtonSide2.Hilighted = false;
                    imageButtonSide3.Hilighted = true;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// With pictures available, the pictures panel is opened, created only the first time, and
        /// page selection stays locked while it shows. Without pictures, the form is left to fetch
        /// them. The auto-popup flag set before leaving makes the next UpdateForm open the panel.
        /// </summary>
        private void yourPicture()
        {
            if (MyController.CurrentProductItems.Count > 0)
            {
                MyController.AutoPopupPicturesPanelOnEntry = false;

                if (_morePicturesPanel == null)
                {
                    int index = InitialDisplayImageIndex / 2;
                    InitialDisplayImageIndex = 0;
                    _morePicturesPanel = new FormMorePicturesPanel(this, MyController.CurrentProductItems, index);
                    _morePicturesPanel.Owner = this;
                    _morePicturesPanel.setTitle = _media.GetTextString("MyGreetings.YourPhoto");
                }

                EnableAllPageSelectionButtons(false);
                _morePicturesPanel.Show();
                MessageTextKey = "FormMyGreetingsComposition.MessageMorePictures";
            }
            else
            {
                LeavingForm();
                MyController.AutoPopupPicturesPanelOnEntry = true;
                MyController.GetUserPictures();
            }
        }

        #region MC Callbacks

        /// <summary>
        /// Controller callback carrying a rendered page. Calls from another thread re-post
        /// themselves with BeginInvoke and return. Only a preview for the page currently shown is
        /// used. Under _renderLock the editor's layers are rebuilt and a selection is chosen. The
        /// form is then refreshed, and either a writable image is requested or ViewBusy is cleared.
        /// Any exception puts the view into an error state.
        /// </summary>
        void MyController_PagePreviewReady(int page, CreativePageInfo pageInfo, int holeIndex, Image img)
        {
            _logger.LogInfo("MyController_PagePreviewReady - Entering");
            try
            {
                if (!_formActive)
                    return;
                if (InvokeRequired)
                {
                    BeginInvoke(new PagePreviewReadyHandler(MyController_PagePreviewReady), new object[] { page, pageInfo, holeIndex, img });
                    return;
                }
                ViewBusy = true;
                PleaseWaitFlashTimer = null; //Turn off the please wait message
                transparentLabelPleaseWait.Hide();

                // The lock covers the whole rebuild when the page matches. A preview for any other
                // page does nothing more.
                if (page == MyController.CurrentPage)
                lock (_renderLock)
                {
                    currentEditor.Tag = pageInfo;
                    // Suspended here and resumed only after the layers are built, just before the
                    // selection is set.
                    currentEditor.SuspendVisualSynchronization();
                    Editor = MyController.CurrentProductInfo as IEditImage;

                    // Side changes null the composite, so the first preview of a page opens a
                    // layered-composite edit and keeps its composite for later previews of that
                    // page.
                    if (LayeredComposite == null)
                    {
                        LayeredCompositeHelper helper = Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                        LayeredComposite = helper != null ? helper.LayeredComposite : null;
                        Editor.EndEdit(false);
                    }

                    // Folded cards and postcards with fixed holes on the front get one border
                    // layer that holds the page image and the active hole's content. Every other
                    // case gets the composite background plus one floating layer per picture hole.
                    if (((MyController.CardClass == MGCHelper.CardClass.Folded) || (MyController.CardClass == MGCHelper.CardClass.Postcard)) &&
                        MyController.FixedImageHolesOnCurrentPage > 0 && MyController.CurrentPage == 0)
                    {
                        Image loadedBitmap = null;
                        Image backgroundBmp = null;
                        RectangleF contentRoi = new RectangleF(0, 0, 1, 1);
                        List<RectangleF> content_rects = pageInfo.FixedImageNodeLocations;

                        // An empty active hole shows the rendered page with a 10x10 blank bitmap
                        // as content, created once and reused. A filled hole uses the page's
                        // border image and the hole's content.
                        if (MyController.ActiveImageHoleEmpty)
                        {
                            backgroundBmp = img;
                            if (_emptyHoleBmp == null) _emptyHoleBmp = new Bitmap(10, 10);
                            loadedBitmap = _emptyHoleBmp;
                        }
                        else
                        {
                            ProductInfo folded = Editor as ProductInfo;

                            backgroundBmp = pageInfo._background;
                            if (backgroundBmp == null)
                                throw new Exception("productInfo.GetBorderImage returned a null image. Creative Category Path: " +
                                                    MyController.DisplayCreativeCategoryPath);

                            contentRoi = MyController.ActiveImageROI;

                            // Content is requested square at the editor's longer side. For
                            // example, a 600x400 editor asks for 600.
                            uint sidelength = (uint)Math.Max(currentEditor.Width, currentEditor.Height);
                            loadedBitmap = folded.GetHoleContentImage(MyController.ActiveImageHole, sidelength);
                        }

                        // A fresh editor gets the border layer added and its active hole selected.
                        // Otherwise layer 0's image and content are replaced in place.
                        if (currentEditor.LayerCount == 0)
                        {
                            currentEditor.AddBorderLayer(backgroundBmp, content_rects.ToArray(), LayeredComposite.Background, 0, loadedBitmap, contentRoi);

                            //detect when the background size changes.
                            if (_savedBackgroundSize != backgroundBmp.Size)
                            {
                                // Resuming and then suspending forces one synchronization pass
                                // whenever the background size differs from the last size seen.
                                _savedBackgroundSize = backgroundBmp.Size;
                                currentEditor.ResumeVisualSynchronization();
                                currentEditor.SuspendVisualSynchronization();
                            }
                            currentEditor.SelectLayerContentHole(0, MyController.ActiveImageHole);
                        }
                        else currentEditor.SetLayerImageAndContent(0, img, true, loadedBitmap, true, contentRoi);
                    }
                    else
                    {
                        // Other layouts rebuild from scratch. When writable rendering is pending,
                        // the editor stays hidden.
                        currentEditor.RemoveAllLayers(true, false);
                        if (MyController.NeedWritableRendering)
                        {
                            currentEditor.Hide();
                        }

                        transparentLabelMiscText.Hide();

                        Image im = LayeredComposite.Background.GetImageForEditor(currentEditor.LongSideSize);
                        if (im == null)
                            throw new Exception("LayeredComposite.Background.GetImageForEditor returned a null image. Creative Category Path: " +
                                                MyController.DisplayCreativeCategoryPath);

                        // Layer 0 is the background. Picture layers follow in hole order, each
                        // built from its hole ROI and the creative's aspect ratio w / h.
                        currentEditor.AddLayer(im, LayeredComposite.Background);

                        ProductInfo prodInfo = (ProductInfo)Editor;
                        int numHoles = prodInfo.CurrentNumberOfInputs;
                        for (int i = 0; i < numHoles; i++)
                        {
                            double w = MyController.CurrentCreative.Width;
                            double h = MyController.CurrentCreative.Height;
                            Roi r = MyController.CurrentCreative.ImageHoleRoi(i);
                            FloatingImageLayer fil = new FloatingImageLayer((IImageDataSupplier)prodInfo[i], w / h, r.Width, r.Height);
                            currentEditor.AddLayer(prodInfo.GetHoleContentImage(i, (uint)Math.Max(currentEditor.Width, currentEditor.Height)), fil);
                        }
                    }

                    // These may add a text object to the composite and a placeholder layer to the
                    // editor before the text layers are rebuilt.
                    EasterEggTextJam(pageInfo);

                    AddPlaceHolder(pageInfo);

                    _logger.LogInfo("MyController_PagePreviewReady - Adding Text Layers");

                    // Unless a picture is being added, text layers are rebuilt. Existing
                    // LayeredText layers are removed from the top down so lower indexes stay
                    // valid, and layer 0 is never checked. Each layered object is then added fresh
                    // with its containment ROI, scale rules, highlight and locks.
                    if (!_addingPictureInProgress)
                    {
                        for (int i = currentEditor.LayerCount - 1; i > 0; i--)
                        {
                            if (currentEditor.GetLayerTag(i) is LayeredText)
                                currentEditor.RemoveLayer(i, false, false, false);
                        }
                        for (int i = 0; i < LayeredComposite.LayeredObjectCount; i++)
                        {
                            ILayeredObject lo = LayeredComposite.GetLayeredObject(i);
                            MGCHelper.NodeInfo nodeInfo = (MGCHelper.NodeInfo)lo.ClientObj;

                            // Text marked as sample only is shown as suggested text.
                            if (nodeInfo.textAttributes.SuggestedTextIsSampleTextOnly)
                                ((ILayeredText)lo).EnableSuggestedText = true;

                            Image im = lo.GetImageForEditor(currentEditor.LongSideSize);
                            int layerIndex = currentEditor.AddLayer(im, lo);

                            RectangleF roi2 = MyController.LocationLimitModeROI;
                            currentEditor.SetLayerContainRoi(layerIndex, roi2);
                            currentEditor.SetLayerLocationLimitMode(layerIndex, ImaCompositionEditor.LocationLimitMode.Freedom);
                            currentEditor.SetLayerScaleApplicationMode(layerIndex, ScaleApplicationMode.PreservePixelSize);
                            // Maximum scale is limited to the width of the location-limit ROI.
                            currentEditor.SetLayerMaxScale(layerIndex, roi2.Width);

                            // The controller's font, color and justification end up holding those
                            // of the last text object in the composite. Cast or read errors are
                            // logged and the loop continues.
                            try
                            {
                                MyController.CurrentFont = ((ILayeredText)lo).TextFontName;
                                MyController.CurrentColor = ((ILayeredText)lo).TextColor;
                                MyController.Justification2 = ((ILayeredText)lo).TextJustification;
                            }
                            catch (Exception e)
                            {
                                _logger.LogErr("Error trying to update the color, font and justification for the now selected node {0}", e.ToString());
                            }

                            // Only editable suggested text gets the dotted bounds highlight.
                            if (!nodeInfo.textAttributes.SuggestedTextReadonly)
                            {
                                currentEditor.EnableLayerBoundsHighlight(layerIndex, Color.FromArgb(255, Color.Gray), Color.FromArgb(128, Color.White), DashStyle.Dot, new float[] { 2.0f, 2.0f });
                            }

                            // text is readonly in this mode
                            if (nodeInfo.textAttributes.SuggestedTextReadonly)
                                currentEditor.SetLayerProperties(layerIndex, Movability.Locked, Sizeability.Locked, Rotatability.Disabled, Selectability.Disabled);
                            else if (nodeInfo.textAttributes.PositionReadonly ||
                                (MyController.CardClass == MGCHelper.CardClass.Digest && MyController.CurrentPage == 0))
                                currentEditor.SetLayerProperties(layerIndex, Movability.Locked, Sizeability.Locked, Rotatability.Disabled, Selectability.Enabled);
                            else
                                currentEditor.SetLayerProperties(layerIndex, Movability.Enabled, Sizeability.Locked, Rotatability.Enabled, Selectability.Enabled);
                        }
                    }

                    // Cleared here so the next preview rebuilds the text layers.
                    _addingPictureInProgress = false;
                    _logger.LogInfo("MyController_PagePreviewReady - Selecting Layer");

                    // The controller's current layer is kept unless it is -1. Otherwise the first
                    // editable text layer is chosen, then the first floating picture layer, then
                    // the first background layer.
                    int backgroundLayer = -1;
                    int picLayer = -1;
                    int textLayer = -1;
                    int selectedLayerIndex = MyController.CurrentLayer;
                    bool foldedFront = (MyController.CardClass == MGCHelper.CardClass.Folded || MyController.CardClass == MGCHelper.CardClass.Postcard)
                        && MyController.CurrentPage == 0;

                    // On a folded or postcard front, any empty fixed hole discards the remembered
                    // selection so a new one is chosen below.
                    if (foldedFront)
                    {
                        for (int i = 0; i < MyController.FixedImageHolesOnCurrentPage; i++)
                        {
                            if (MyController.ImageHoleEmpty(i))
                            {
                                MyController.CurrentLayer = -1;
                                selectedLayerIndex = -1;
                            }
                        }
                    }

                    for (int i = 0; i < currentEditor.LayerCount; i++)
                    {
                        IEditableLayer o = (IEditableLayer)currentEditor.GetLayerTag(i);
                        if (o is ILayeredText)
                        {
                            MGCHelper.NodeInfo nodeInfo = (MGCHelper.NodeInfo)((ILayeredObject)o).ClientObj;
                            if (!nodeInfo.textAttributes.SuggestedTextReadonly && selectedLayerIndex == -1 && textLayer == -1)
                                textLayer = i;
                        }
                        else if (o is FloatingImageLayer && selectedLayerIndex == -1 && picLayer == -1)
                        {
                            picLayer = i;
                        }
                        else if (o is ILayeredBackgroundImage && selectedLayerIndex == -1 && backgroundLayer == -1)
                        {
                            backgroundLayer = i;
                        }
                    }

                    if (selectedLayerIndex == -1)
                    {
                        if (textLayer != -1)
                            selectedLayerIndex = textLayer;
                        else if (picLayer != -1)
                            selectedLayerIndex = picLayer;
                        else if (backgroundLayer != -1)
                            selectedLayerIndex = backgroundLayer;
                    }

                    // An empty hole on that front then overrides the choice with the background
                    // layer. For example, holes [filled, empty] with the background at index 0
                    // select layer 0 even when editable text exists.
                    if (foldedFront)
                    {
                        for (int i = 0; i < MyController.FixedImageHolesOnCurrentPage; i++)
                        {
                            if (MyController.ImageHoleEmpty(i))
                            {
                                if (backgroundLayer != -1)
                                    selectedLayerIndex = backgroundLayer;
                                break;
                            }
                        }
                    }

                    currentEditor.ResumeVisualSynchronization();

                    currentEditor.SelectedLayerIndex = selectedLayerIndex;

                    // UpdateForm runs after the selection is set because it reads
                    // SelectedLayerIndex.
                    UpdateForm();

                    // With auto-select on and the active hole already filled, the first empty hole
                    // on the folded front becomes active.
                    if (_autoSelectEmptyImageHole && !MyController.ImageHoleEmpty(MyController.ActiveImageHole) && foldedFront)
                    {
                        for (int i = 0; i < MyController.FixedImageHolesOnCurrentPage; i++)
                        {
                            if (MyController.ImageHoleEmpty(i))
                            {
                                MyController.ActiveImageHole = i;
                                currentEditor.SelectLayerContentHole(0, MyController.ActiveImageHole);
                                break;
                            }
                        }
                    }

                    // The controller stores the final selection, so the next preview of this page
                    // starts from it.
                    MyController.CurrentLayer = currentEditor.SelectedLayerIndex;
                    if (!currentEditor.Visible)
                    {
                        if (MyController.NeedWritableRendering)
                            currentEditor.Hide();
                        else
                            currentEditor.Show();
                    }

                    if (currentEditor.SelectedLayerIndex != -1)
                    {
                        IEditableLayer selectedLayerTag = (IEditableLayer)currentEditor.GetLayerTag(currentEditor.SelectedLayerIndex);
                        if (selectedLayerTag is ILayeredBackgroundImage || selectedLayerTag is FloatingImageLayer)
                            imageButtonTextEdit.Hide();
                    }

                    // When writable rendering is needed, the editor and labels stay hidden and the
                    // wait message runs. ViewBusy stays set until a later preview takes the else
                    // branch.
                    if (MyController.NeedWritableRendering)
                    {
                        imageButtonTextEdit.Hide();
                        transparentLabelMiscText.Hide();
                        StartPreviewPleaseWaitMsg(false);
                        MyController.GenerateWritableImage(); //Will cause this to be called again.
                    }
                    else
                    {
                        //Disable the wait msg
                        PleaseWaitFlashTimer = null;

                        if (_editPicturePanel != null)
                            _editPicturePanel.UpdateButtons();
                        ViewBusy = false;
                    }
                }

                _logger.LogInfo("MyController_PagePreviewReady - Leaving");
            }
            catch (Exception e)
            {
                // Error state: busy is cleared so previous and start over work again, while page
                // selection and card buttons stay off and the error label replaces the editor.
                ViewBusy = false;
                PleaseWaitFlashTimer = null; //Turn off the please wait message
                EnableAllPageSelectionButtons(false);
                imageButtonEditPhoto.Enabled = false;
                imageButtonYourText.Enabled = false;
                imageButtonYourPicture.Enabled = false;
                imageButtonTextEdit.Hide();
                currentEditor.Hide();
                transparentLabelPleaseWait.Hide();
                transparentLabelMiscText.TextDatabaseKey = "MyGreetings.CouldNotDisplayCard";
                transparentLabelMiscText.Show();
                _logger.LogErr("Exception caught in MyController_PagePreviewReady, may be rendering a file as we leave form.\n" + e.ToString());
            }
        }

        /// <summary>
        /// On the landscape Digest inside back, with the controller's EasterEgg flag set and no
        /// layered objects, one read-only credits text is added to both the page info and the
        /// composite. On the back with exactly one object whose suggested caption starts with
        /// "Created", that object moves left by 0.1 and gets a new caption.
        /// </summary>
        void EasterEggTextJam(CreativePageInfo pageInfo)
        {
            //The 'do you know jack' easter egg:
            if (MyController.CurrentPage == 2 && MyController.CardClass == MGCHelper.CardClass.Digest && MyController.CardOrientation == MGCHelper.Orientation.Landscape
                 && MyController.EasterEgg && LayeredComposite.LayeredObjectCount == 0)
            {
                // Values are thousandths of the page: 0.05 margins and 0.9 for width and height.
                float xpos = 50 / 1000.0f, ypos = 50 / 1000.0f, width = 900 / 1000.0f, height = 900 / 1000.0f;
                MGCHelper.NodeInfo nodeInfo = new MGCHelper.NodeInfo();
                MGCHelper.TextAttributes aTextAttributes = new MGCHelper.TextAttributes();

                string s = "Software\n";
                s += "Alan Carver, Pete Lindgren, Oscar Delaney, Nora Whitfield,\nGary Pembrook, Lisa Pembrook, Hank Ostrow, Hugh Dunmore,\nJoan Marsh, Ellen Voss, Carla Denton, Neil Hartley, Owen Fairbanks\n\n";
                s += "Commercialization\n";
                s += "Paul Granger, Irene Stoll, Wanda Ellis\n\n";
                s += "Content\n";
                s += "Tara Quinlan, Rosa Benning, Ellen Voss, \nCarla Denton, Megan Archer\n\n";
                s += "Advanced Development\n";
                s += "Oscar Delaney\n\n";
                s += "Quality Assurance and Testing\n";
                s += "Lou Fenwick, Carl Brandt, Vera Holcomb, Glen Sutter, Frank Ames,\nWalt Kessler, Seth Morrow, Earl Dobson, Ravi Sandhu\n\n";
                s += "Release Engineering\n";
                s += "Dean Colby, Jack Rennick, Mark Tolliver";

                int red = 0, green = 0, blue = 0;
                string font = "Comic Sans MS";

                nodeInfo.imageAttributes = null;
                nodeInfo.nodeType = MGCHelper.NodeType.Text;
                nodeInfo.userFilled = false;
                aTextAttributes.Location = new RectangleF(xpos, ypos, width, height);
                aTextAttributes.Font = font;
                aTextAttributes.FontColor = new double[] { red, green, blue };
                aTextAttributes.FontColorReadonly = false;
                aTextAttributes.FontReadonly = true;
                aTextAttributes.FontSize = 12;
                aTextAttributes.FontSizeReadonly = true;
                aTextAttributes.Justification = new TextJustification(3);
                aTextAttributes.JustificationReadonly = true;
                aTextAttributes.PositionReadonly = true;
                aTextAttributes.SuggestedText = s;
                aTextAttributes.SuggestedTextIsAppendable = false;
                aTextAttributes.SuggestedTextIsSampleTextOnly = true;
                aTextAttributes.SuggestedTextReadonly = true;
                nodeInfo.textAttributes = aTextAttributes;
                // The node is stored in both the page info and the text's ClientObj, so the
                // text-layer loop later reads its read-only flags and locks it.
                pageInfo._nodes.Add(nodeInfo);

                Roi roi = new Roi(aTextAttributes.Location.X, aTextAttributes.Location.Y, width, height);

                LayeredText text = new LayeredText(s, Color.FromArgb(red, green, blue), font, aTextAttributes.Justification, false, false, false);
                // The 12-point size is converted to the text's size unit using the creative's
                // width and height.
                text.TextSize = text.ConvertToTextSize((int)aTextAttributes.FontSize, MyController.CurrentCreative.Width, MyController.CurrentCreative.Height);
                text.ClientObj = nodeInfo;
                text.TextCaption = s;
                LayeredComposite.AddLayeredObject(text);
                text.SetTextAlignmentToJustification(roi);
            }

            //The 'Created By' easter egg:
            if (MyController.CurrentPage == 3 && MyController.CardClass == MGCHelper.CardClass.Digest && MyController.CardOrientation == MGCHelper.Orientation.Landscape
                 && MyController.EasterEgg && LayeredComposite.LayeredObjectCount == 1)
            {
                ILayeredText layeredText = (ILayeredText)LayeredComposite.GetLayeredObject(0);
                if (layeredText.SuggestedTextCaption.StartsWith("Created"))
                {
                    ((IEditableLayer)layeredText).XLocation -= .1;
                    layeredText.TextCaption = "Created By \nVelneto's\nPicture Maker Kiosk Team!";
                }
            }
        }

        void AddPlaceHolder(CreativePageInfo pageInfo)
        {
            int textCount = pageInfo._pictures.Count;
            // textCount holds the page's picture count. A placeholder is added for a Digest front
            // without a writable image, for an inside front with no pictures and no objects, or
            // for an inside back with no objects unless the card is Flat.
            if ((MyController.CardClass == MGCHelper.CardClass.Digest && MyController.CurrentPage == 0 && !MyController.WritableImageAvailable) ||
                (textCount == 0 && MyController.CurrentPage == 1 && LayeredComposite.LayeredObjectCount == 0) ||
                (MyController.CurrentPage == 2 && LayeredComposite.LayeredObjectCount == 0 && MyController.CardClass != MGCHelper.CardClass.Flat))
            {
                RectangleF placeHolderROI = MyController.PlaceHolderROI;

                // The bitmap matches the placeholder ROI in editor pixels. For example, ROI 0.5 x
                // 0.25 on a 600x400 editor gives 300x100.
                int placeHolderW = (int)Math.Round((currentEditor.Width * placeHolderROI.Width));
                int placeHolderH = (int)Math.Round((currentEditor.Height * placeHolderROI.Height));

                // The old bitmap is disposed only when a new one replaces it, so the field always
                // holds the bitmap currently used.
                if (_placeHolderBmp != null)
                    _placeHolderBmp.Dispose();

                _placeHolderBmp = new Bitmap(placeHolderW, placeHolderH, PixelFormat.Format32bppArgb);

                using (Graphics graphics = Graphics.FromImage(_placeHolderBmp))
                {
                    graphics.FillRectangle(Brushes.WhiteSmoke, 0, 0, _placeHolderBmp.Width, _placeHolderBmp.Height);

                    string message;
                    if (MyController.CurrentPage == 1)
                        message = _media.GetTextString("MyGreetings.PlaceHolderMessage");
                    else
                        message = _media.GetTextString("MyGreetings.YourTextHere");

                    // The message is drawn in the middle 80% of the width, inset 10% on each side,
                    // and trimmed with an ellipsis if it does not fit.
                    GuiUtils.DrawText(
                        graphics,
                        message,
                        0,
                        new Rectangle((int)(_placeHolderBmp.Width * 0.1), 0, (int)(_placeHolderBmp.Width * 0.8), _placeHolderBmp.Height),
                        StringTrimming.EllipsisCharacter,
                        false,
                        ContentAlignment.MiddleCenter,
                        "MarketingMessage",
                        Color.LightGray,
                        255,
                        MediaSupport.Instance.GetFontForCategory(TextCategory.MarketingMessage),
                        this.Font);
                }

                // The layer is tagged with the composite background object, and that object's
                // ClientObj is cleared first.
                LayeredComposite.Background.ClientObj = null;

                int layerIndex = currentEditor.AddFloatingLayer(_placeHolderBmp, LayeredComposite.Background, placeHolderROI.X, placeHolderROI.Y, placeHolderROI.Width, 0.0f, 2);
                currentEditor.SetLayerProperties(layerIndex, Movability.Locked, Sizeability.Locked, Rotatability.Disabled, Selectability.Enabled);
                currentEditor.SetLayerScaleApplicationMode(layerIndex, ScaleApplicationMode.Preview);

                currentEditor.EnableLayerBoundsHighlight(layerIndex, Color.FromArgb(128, Color.Gray), DashStyle.Dot, new float[] { 2, 2 });
                // The placeholder can be selected but is locked in place and drawn at half
                // opacity.
                currentEditor.SetLayerOpacity(layerIndex, 0.5f);
            }
        }

        void UnHookEventHandlers()
        {
            MyController.PagePreviewReady -= MyController_PagePreviewReady;
            MyController.CreativesLoaded -= MyController_CreativesLoaded;
            MyController.WritableImageRendered -= MyController_WritableImageRendered;
        }

        void HookUpEventHandlers()
        {
            // Each event is removed before it is added, so a handler stays attached once even if
            // this runs more than once.
            MyController.PagePreviewReady -= MyController_PagePreviewReady;
            MyController.PagePreviewReady += MyController_PagePreviewReady;
            MyController.CreativesLoaded -= MyController_CreativesLoaded;
            MyController.CreativesLoaded += MyController_CreativesLoaded;
            MyController.WritableImageRendered -= MyController_WritableImageRendered;
            MyController.WritableImageRendered += MyController_WritableImageRendered;
        }

        #endregion

        #region Event Handlers

        private void pagePreviewComposition_ImageChanged(object sender, System.EventArgs e)
        {
            if (!_formActive) { return; }
            imageButtonTextEdit.RefreshBackground();
            imageButtonTextEdit.Update();
        }

        private void saveButton_Click(object sender, System.EventArgs e)
        {
            HandleAction();
        }

        private void previousButton_Click(object sender, System.EventArgs e)
        {
            if (ViewBusy)
                return;
            HandlePrevious();
        }

        private void startOverButton_Click(object sender, System.EventArgs e)
        {
            if (ViewBusy)
                return;
            HandleStartOver();
        }

        private void imageButtonAddPicture_Click(object sender, System.EventArgs e)
        {
            yourPicture();
        }

        /// <summary>
        /// The side arrows step the page by one and, like ShowSide, drop the composite and clear
        /// the editor. RenderPreview is queued so the click handler returns before the preview is
        /// built.
        /// </summary>
        private void previousSideButton_Click(object sender, System.EventArgs e)
        {
            if (ViewBusy)
                return;

            LayeredComposite = null;
            MyController.CurrentPage -= 1;
            InitCardPage();

            // Don't Block the UI
            BeginInvoke(new MethodInvoker(RenderPreview));
        }

        private void nextSideButton_Click(object sender, System.EventArgs e)
        {
            if (ViewBusy)
                return;

            LayeredComposite = null;
            MyController.CurrentPage += 1;
            InitCardPage();

            // Don't Block the UI
            BeginInvoke(new MethodInvoker(RenderPreview));
        }

        private void imageButtonSide0_Click(object sender, System.EventArgs e)
        {
            ShowSide(0);
        }

        private void imageButtonSide1_Click(object sender, System.EventArgs e)
        {
            ShowSide(1);
        }

        private void imageButtonSide2_Click(object sender, System.EventArgs e)
        {
            ShowSide(2);
        }

        private void imageButtonSide3_Click(object sender, System.EventArgs e)
        {
            ShowSide(3);
        }

        /// <summary>
        /// Ignored while busy or when the page is already shown. The active hole resets to 0 for
        /// the new side.
        /// </summary>
        private void ShowSide(int page)
        {
            if (ViewBusy)
                return;

            if (MyController.CurrentPage == page)
                return;

            LayeredComposite = null;

            MyController.CurrentPage = page;
            MyController.ActiveImageHole = 0;

            InitCardPage();

            // Don't Block the UI
            BeginInvoke(new MethodInvoker(RenderPreview));
        }

        /// <summary>
        /// Timeouts reach the base only while the view is busy and are ignored otherwise.
        /// </summary>
        public override void HandleTimeout()
        {
            if (ViewBusy)
            {
                // If view is busy then user interacted with the queue view...call the BaseClass to reset
                base.HandleTimeout();
            }
        }

        /// <summary>
        /// Start over is refused and reports false while a preview is loading. Previous below does
        /// the same without a result.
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

        #endregion
    }
}
