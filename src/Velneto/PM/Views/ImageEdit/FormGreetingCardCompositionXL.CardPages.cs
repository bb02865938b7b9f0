/*
 * Drives the card-face editing screen of a greeting-card composition form, as one part of a
 * partial class. Clicks on the side or previous/next buttons set CurrentFaceIndex, call
 * InitCardPage to reset the background and disable the edit buttons, then queue RenderPreview to
 * draw the face and play audio. UpdateForm and UpdateCardPageButtons re-enable the text, picture
 * and edit-photo buttons from the face, the card class and the selected input hole.
 * PositionTextEditControl places the floating text-edit button beside the selected text layer. The
 * ViewBusy flag, set while rendering, makes the click handlers and navigation overrides ignore
 * input.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.Views.PreviewXL;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.LayeredCompositeUtilities;
using Velneto.PM.GUIComponentsXL;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.Views.ImageEdit
{
    public partial class FormGreetingCardCompositionXL : KpkFormBaseXL, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3,
                                                IKioskActionSettings, IKioskNavigationPanelSettings, IDragWindowTarget,
                                                IMorePicturesPanel, ITextEditPanel, IEditPicturePanel, IProvideFontNameList
    {

        private void PositionTextEditControl()
        {
            // Layer indexes below 1 return before the button is hidden, so it keeps its current
            // visibility; in particular the layer-0 content hole selected in UpdateForm never gets
            // a text-edit button.
            if (CompositionEditor.SelectedLayerIndex < 1)
            {
                return;
            }

            _logger.LogDebug("MyController.CurrentLayer:  " + MyController.CurrentLayer +
                " ,  CompositionEditor.SelectedLayerIndex:  " + CompositionEditor.SelectedLayerIndex);

            // Hidden before the later checks, so every early return below leaves the button
            // hidden; only the second try block's finally shows it again.
            imageButtonTextEdit.Hide();

            // A selected hole that is not for a text block gets no text-edit button; a null hole
            // falls through and is positioned from the selected layer.
            if (SelectedInputHole != null && !SelectedInputHole.IsForATextBlock)
            {
                return;
            }

            // XLocation and YLocation are multiplied by the editor's width and height below, so
            // they are fractions of the editor size rather than pixels.
            double xLocation = SelectedEditableLayer.XLocation;
            double yLocation = SelectedEditableLayer.YLocation;

            Rectangle? boundingBox = null;

            try
            {
                // A null result or an exception here returns before the second try, so its finally
                // does not run and the button stays hidden.
                boundingBox = CompositionEditor.GetLayerScreenBoundingBox(CompositionEditor.SelectedLayerIndex);

                if (!boundingBox.HasValue)
                {
                    _logger.LogErr("pagePreviewComposition.GetLayerScreenBoundingBox returned null");
                    return;
                }
            }
            catch (Exception e)
            {
                _logger.LogWarn("Exception caught in UpdateTextControls. This may not be a problem if the user did not click on a layer.\n" + e.ToString());
                return;
            }

            try
            {
                // Only X and Y are rewritten below; the box's Width and Height are used as the
                // layer's size in the offsets.
                Rectangle rect = boundingBox.Value;

                // if the angle = 90 or 270, it means that text base dimensions have been inversed
                if (Math.Abs(SelectedEditableLayer.RotationAngle) == 0 ||
                    Math.Abs(SelectedEditableLayer.RotationAngle) == 180)
                {
                    // Places the button one layer-width to the right of the layer's left edge and
                    // centres it on the layer vertically. Example: xLocation 0.25, editor width
                    // 800, rect.Width 200, editor X 100 gives X = 200 + 200 + 100 = 500; yLocation
                    // 0.5, height 600, rect.Height 100, editor Y 50, button height 40 gives Y =
                    // 300 + 50 + 50 - 20 = 380.
                    rect.X = (int)((xLocation * CompositionEditor.Width) + rect.Width + CompositionEditor.Location.X);
                    rect.Y = (int)((yLocation * CompositionEditor.Height) + (rect.Height / 2d) + CompositionEditor.Location.Y) - imageButtonTextEdit.Height / 2;
                }
                else
                {
                    // Any angle other than 0 or ±180 lands here; width and height swap roles, so X
                    // moves half the height plus half the width and Y centres on half the width.
                    rect.X = (int)((xLocation * CompositionEditor.Width) + rect.Height / 2d + rect.Width / 2d + CompositionEditor.Location.X);
                    rect.Y = (int)((yLocation * CompositionEditor.Height) + rect.Width / 2d + CompositionEditor.Location.Y) - imageButtonTextEdit.Height / 2;
                }

                // RectangleToClient treats rect as screen coordinates and converts it to this
                // form's client coordinates; only the converted X and Y are used for the button.
                Rectangle newLoc = this.RectangleToClient(rect);

                imageButtonTextEdit.Location = new Point(newLoc.X, newLoc.Y);
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception caught in PositionTextEdit.\n" + e.ToString());
                return;
            }
            finally
            {
                // Runs after both a successful placement and a caught exception, so the button
                // reappears even when positioning fails, possibly at its old location.
                imageButtonTextEdit.Show();
            }
        }

        private void UpdatePictureControls(ImaCompositionEditor.LayerChangeMode whatChanged)
        {
            // Edit Photo needs an image hole. For a non-FF image hole it is enabled only when the
            // active content hole holds content; an FF image hole always enables it; text holes or
            // no hole disable it.
            if (SelectedInputHole != null && SelectedInputHole.IsForAnImage && !(SelectedInputHole is ProductInputFFHole))
            {
                if (MyController.ActiveContentHoleEmpty)
                {
                    imageButtonEditPhoto.Enabled = false;
                }
                else
                {
                    imageButtonEditPhoto.Enabled = true;
                }
            }
            else if (SelectedInputHole != null && SelectedInputHole.IsForAnImage && SelectedInputHole is ProductInputFFHole)
            {
                imageButtonEditPhoto.Enabled = true;
            }
            else
            {
                imageButtonEditPhoto.Enabled = false;
            }

            switch (whatChanged)
            {
                // Only a change of selected layer tears down the text panels; other change modes
                // keep them open.
                case ImaCompositionEditor.LayerChangeMode.LayerSelectionChanged:

                    // re-initialize text panels
                    if (_textOptionsPanel != null)
                    {
                        // Each open panel is hidden, disposed and nulled, and editPanelClosedNamed
                        // is called once per panel closed, so the close handler runs between zero
                        // and five times. Nulling the fields makes later null checks treat the
                        // panels as absent.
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


        private void UpdateForm()
        {

            // Sets the per-face button states first; the steps below only adjust them.
            UpdateCardPageButtons(true);

            imageButtonTextEdit.RefreshBackground();

            // -1 means no layer is selected, so the text-edit button has nothing to sit beside.
            if (CompositionEditor.SelectedLayerIndex < 0)
            {
                imageButtonTextEdit.Hide();
            }

            // This only enables the button; with no text boxes the state from
            // UpdateCardPageButtons stays as it is.
            if (NumTextBoxes > 0)
            {
                imageButtonYourText.Enabled = true;
            }

            if (MyController.AutoPopupPicturesPanelOnEntry)
            {
                //the m_morePicturesPanel should auto popup when coming from Photo Select.
                //add a (hidden) content hole so we can edit it

                //this should kill the no images surface
                CompositionEditor.SelectLayerContentHole(0, MyController.ActiveContentHole);

                //disable the buttons while we pop up the more pictures panel
                EnableAllPageSelectionButtons(false);

                // The panel is created once and reused; later calls only show it again.
                if (_morePicturesPanel == null)
                {
                    // Integer division halves the stored index, so 7 becomes 3. The field is then
                    // reset to 0, so the stored start index is used only once.
                    int imageIndex = InitialDisplayImageIndex / 2;

                    InitialDisplayImageIndex = 0;

                    //the FormMorePicturesPanelXL is designed to be placed within a larger form
                    //So it lacks the top and bottom buttons.
                    _morePicturesPanel = new FormMorePicturesPanelXL(this, MyController.CurrentProductItems, imageIndex);
                    // Owning the panel keeps it above this form and ties its lifetime to the form.
                    _morePicturesPanel.Owner = this;

                    //set the title
                    _morePicturesPanel.setTitle = _media.GetTextString("MyGreetings.YourPhoto");
                    // Fixed screen position beside the card editor; the panel is a separate window
                    // rather than a child control.
                    _morePicturesPanel.Location = new Point(1480, 89);
                }

                _morePicturesPanel.Show();

                // Replaces the prompt text shown by the base form while the pictures panel is
                // open.
                base.MessageTextKey = "FormMyGreetingsComposition.MessageMorePictures";
            }

            // Re-enables the page buttons without condition, including after the disable in the
            // auto-popup branch; the checks below disable them again if the edit-picture,
            // text-options, color, position or alignment panel is visible. The font panel and the
            // pictures panel are not checked here.
            EnableAllPageSelectionButtons(true);

            if ((_editPicturePanel != null) && _editPicturePanel.Visible)
            {
                EnableAllPageSelectionButtons(false);
            }

            if (_textOptionsPanel !=null && _textOptionsPanel.Visible)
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

        private void UpdateCardPageButtons(bool enable)
        {
            // Disabling is unconditional; InitCardPage passes false so every face starts with all
            // three buttons off until UpdateForm passes true.
            if (!enable)
            {
                imageButtonYourText.Enabled = false;
                imageButtonYourPicture.Enabled = false;
                imageButtonEditPhoto.Enabled = false;
            }
            else
            {
                // Face index values outside the four cases leave the buttons unchanged.
                switch (CurrentFaceIndex)
                {
                    case (int)eGreetingCardFace.Front:
                        {
                            // OutOfTheBox and PersonalTemplate cards allow both text and picture
                            // on the front, except that picture is off while a text-box layer is
                            // selected. Card classes not named in this block leave the buttons as
                            // they were.
                            if (MyController.CardClass == MGCHelper.CardClass.OutOfTheBox
                                || MyController.CardClass == MGCHelper.CardClass.PersonalTemplate)
                            {
                                imageButtonYourText.Enabled = true;
                                //if we selected a text layer then disable pictures 
                                if (CompositionEditor.SelectedLayerIndex != -1 &&
                                   SelectedEditableLayer is ILayeredTextBoxProperties)
                                {
                                    imageButtonYourPicture.Enabled = false;
                                }
                                else
                                {
                                    imageButtonYourPicture.Enabled = true;
                                }
                                imageButtonEditPhoto.Enabled = false;
                            }
                            else if (MyController.CardClass == MGCHelper.CardClass.Invitation)
                            {
                                imageButtonYourText.Enabled = false;
                                imageButtonYourPicture.Enabled = false;
                                imageButtonEditPhoto.Enabled = false;
                            }
                            else if (MyController.CardClass == MGCHelper.CardClass.GreetingsOnly)
                            {
                                imageButtonYourText.Enabled = true;
                                imageButtonYourPicture.Enabled = false;
                                imageButtonEditPhoto.Enabled = false;
                            }
                        }
                        break;
                    case (int)eGreetingCardFace.Inside_Front:
                        {
                            // The cast requires the current face to implement IHaveSafeRegions, or
                            // an InvalidCastException is thrown. When neither condition holds,
                            // text and picture keep their previous states, which are off after
                            // InitCardPage.
                            if (((IHaveSafeRegions)MyController.CurrentCardFace).CanAddSafeRegionInput ||
                               (SelectedInputHole != null && SelectedInputHole is ProductInputFFHole))
                            {
                                imageButtonYourText.Enabled = true;
                                imageButtonYourPicture.Enabled = true;
                            }
                            imageButtonEditPhoto.Enabled = false;
                        }
                        break;
                    case (int)eGreetingCardFace.Inside_Back:
                        imageButtonYourText.Enabled = true;
                        imageButtonYourPicture.Enabled = false;
                        imageButtonEditPhoto.Enabled = false;
                        break;
                    case (int)eGreetingCardFace.Back:
                        imageButtonYourText.Enabled = false;
                        imageButtonYourPicture.Enabled = false;
                        imageButtonEditPhoto.Enabled = false;
                        break;
                }

                // Same Edit Photo decision as in UpdatePictureControls; it overrides the per-face
                // setting above, so a selected image hole can enable Edit Photo on any face.
                if (SelectedInputHole != null && SelectedInputHole.IsForAnImage && !(SelectedInputHole is ProductInputFFHole))
                {
                    if (MyController.ActiveContentHoleEmpty)
                    {
                        imageButtonEditPhoto.Enabled = false;
                    }
                    else
                    {
                        imageButtonEditPhoto.Enabled = true;
                    }
                }
                else if (SelectedInputHole != null && SelectedInputHole.IsForAnImage && SelectedInputHole is ProductInputFFHole)
                {
                    imageButtonEditPhoto.Enabled = true;
                }
                else
                {
                    imageButtonEditPhoto.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Configure the _card.  This method is called
        /// from the Form_Load and also after the user changes views (backs front, etc).
        /// </summary>
        private void InitCardPage()
        {
            // reset a few items:
            transparentLabelMiscText.Hide();
            // The button is hidden until PositionTextEditControl places it for a selected text
            // layer on the new face.
            imageButtonTextEdit.Hide();

            // Sets the background and highlights the side button for the face, then disables the
            // edit buttons until a later UpdateCardPageButtons(true).
            SetPageBackGround(CurrentFaceIndex);
            UpdateCardPageButtons(false);
        }

        /// <summary>
        /// Initialize the FormMorePicturesPanelXL
        /// </summary>
        protected virtual void InitMorePicturesPanel()
        {
            _logger.LogInfo("InitMorePicturesPanel - Entering");

            // Nothing is created while the form is inactive, and InitialDisplayImageIndex keeps
            // its value for a later call.
            if (!_formActive)
            {
                return;
            }

            // Forces any pending paint of this form to run now, before the panel is built.
            this.Update();

            // The index is halved and reset even when the panel already exists, so the stored
            // index is consumed on every call that passes the active check.
            int imageIndex = InitialDisplayImageIndex / 2;

            InitialDisplayImageIndex = 0;

            if (_morePicturesPanel == null)
            {
                //the FormMorePicturesPanelXL is designed to be placed within a larger form
                //So it lacks the top and bottom buttons.
                _morePicturesPanel = new FormMorePicturesPanelXL(this, MyController.CurrentProductItems, imageIndex);
                _morePicturesPanel.Owner = this;

                //set the title
                _morePicturesPanel.setTitle = _media.GetTextString("MyGreetings.YourPhoto");
                // The panel is only created and positioned here; showing it is left to the
                // callers.
                _morePicturesPanel.Location = new Point(1480, 89);
            }
        }

        /// <summary>
        /// Render the image into the composition editor.
        /// </summary>
        protected virtual void RenderPreview()
        {
           _logger.LogInfo("RenderPreview - Entering");

            // Set before anything else so clicks and navigation overrides return early while the
            // face is drawn.
            ViewBusy = true;

            if (!_formActive)
            {
                return;
            }

            StartPreviewPleaseWaitMsg(false);

            bool isShown = true;

            try
            {
                // Any exception while drawing counts as a failed render; it is logged and the
                // screen then offers only Start Over.
                DrawGreetingCardFaceImage();
            }
            catch (Exception e)
            {
                _logger.LogErr("Error in Render Preview when calling GetPreviewWithActiveHole or GetPreview: {0}", e.ToString());
                isShown = false;
                // Records that the session must restart; the dialog below is shown only after
                // ViewBusy is cleared.
                _forceStartOver = true;
            }

            // Cleared before the dialog so its Start Over path is not blocked by the busy flag.
            ViewBusy = false;


            if (!isShown)
            {
                ShowProblemWithCardDialog();
            }

            // Play the audio after the image renders.
            if (MyController.ShouldPlayAudio == true)
            {
                // When text is needed and no text edit is chained, a fixed audio prompt plays
                // instead of the screen's own audio.
                if (MyController.NeedText == true && !MyController.textEditInChain)
                {
                    MediaSupport.Instance.PlayAudio("FormBorderCompositionCalendar.Audio",
                    AudioCategory.MenuTouchScreenSound);
                }
                else
                {
                    PlayAudio();
                }
            }
        }


        /// <summary>
        /// Show the dialog saying something is wrong.  Get rid of it when during an activate.
        /// </summary>
        private void ShowProblemWithImagesDialog()
        {
            // The dialog is built and shown only while the field is null; nothing here resets it,
            // so a second failure on the same form shows no dialog.
            if (_renderErrorDialog == null)
            {
                _renderErrorDialog = new KioskMessageBoxXL();
                _renderErrorDialog.ButtonDatabaseKeys = "Navigate.StartOver";
                _renderErrorDialog.LabelDatabaseKeys = "ICE_BTN_STARTOVER";
                _renderErrorDialog.AutoDismissButtonIndex = 0;
                _renderErrorDialog.AutoDismissSeconds = 0;
                _renderErrorDialog.MessageDatabaseKey = "GreetingCard.ProblemPreparingImages";
                _renderErrorDialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
                _renderErrorDialog.Owner = this;
                // ShowDialog blocks until the user dismisses the box, and only then is Start Over
                // run.
                _renderErrorDialog.ShowDialog();
                // Calls the base directly, so this class's HandleStartOver override and its
                // ViewBusy check are bypassed.
                base.HandleStartOver();
            }
        }


        /// <summary>
        /// Show the dialog saying something is wrong.  Get rid of it when during an activate.
        /// </summary>
        private void ShowProblemWithCardDialog()
        {
            // Same flow as ShowProblemWithImagesDialog with a different message key; both share
            // _renderErrorDialog, so whichever shows first prevents the other.
            if (_renderErrorDialog == null)
            {
                _renderErrorDialog = new KioskMessageBoxXL();
                _renderErrorDialog.ButtonDatabaseKeys = "Navigate.StartOver";
                _renderErrorDialog.LabelDatabaseKeys = "ICE_BTN_STARTOVER";
                _renderErrorDialog.AutoDismissButtonIndex = 0;
                _renderErrorDialog.AutoDismissSeconds = 0;
                _renderErrorDialog.MessageDatabaseKey = "MyGreetings.CouldNotDisplayCard";
                _renderErrorDialog.BackgroundDatabaseKey = "Dialog.Background.Alert";

                _renderErrorDialog.Owner = this;
                _renderErrorDialog.ShowDialog();
                // Calls the base directly, so this class's override and its ViewBusy check are
                // bypassed.
                base.HandleStartOver();
            }
        }

        private void SetupImaCompositionEditor()
        {

            // Unlocked first so the Size assignments below take effect.
            foldedCardEditor.UnlockBaseSize();

            // Picks one of six location and size pairs from card usage times orientation; any
            // other usage value leaves the editor where it was.
            if (MyController.CardUsage == MGCHelper.Usage.OneFold)
            {
                if (MyController.CardOrientation == MGCHelper.Orientation.Landscape)
                {
                    foldedCardEditor.Location = FOLDED_CARD_LANDSCAPE_LOC;
                    foldedCardEditor.Size = FOLDED_CARD_LANDSCAPE_SIZE;
                }
                else
                {
                    foldedCardEditor.Location = FOLDED_CARD_PORTRAIT_LOC;
                    foldedCardEditor.Size = FOLDED_CARD_PORTRAIT_SIZE;
                }
            }
            else if (MyController.CardUsage == MGCHelper.Usage.Duplex)
            {
                if (MyController.CardOrientation == MGCHelper.Orientation.Landscape)
                {
                    foldedCardEditor.Location = FLAT_DUPLEX_CARD_LANDSCAPE_LOC;
                    foldedCardEditor.Size = FLAT_DUPLEX_CARD_LANDSCAPE_SIZE;
                }
                else
                {
                    foldedCardEditor.Location = FLAT_DUPLEX_CARD_PORTRAIT_LOC;
                    foldedCardEditor.Size = FLAT_DUPLEX_CARD_PORTRAIT_SIZE;
                }
            }
            else if (MyController.CardUsage == MGCHelper.Usage.Flat)
            {
                if (MyController.CardOrientation == MGCHelper.Orientation.Landscape)
                {
                    foldedCardEditor.Location = FLAT_CARD_LANDSCAPE_LOC;
                    foldedCardEditor.Size = FLAT_CARD_LANDSCAPE_SIZE;
                }
                else
                {
                    foldedCardEditor.Location = FLAT_CARD_PORTRAIT_LOC;
                    foldedCardEditor.Size = FLAT_CARD_PORTRAIT_SIZE;
                }
            }
        }

        private void InitializeForm()
        {
            // Resets the screen to a hidden, neutral state before the card-specific layout below.
            HidePageSelectionButtons();

            transparentLabelMiscText.Hide();
            transparentLabelMiscText.TextDatabaseKey = "MyGreetings.CouldNotDisplayCard";
            imageButtonTextEdit.Hide();
            transparentLabelPleaseWait.Visible = false;
            // The editor stays hidden here; it is made visible elsewhere.
            CompositionEditor.Visible = false;

            //clear the current list of "plese wait" labels
            _activePleaseWaitLabels.Clear();

            transparentLabelNavPath.Text = MyController.DisplayCreativeCategoryPath;

            //conver to blank card if needed:
            imageBoxCardBackground.Visible = MyController.ShowViews();
            
            // reposition change view controls for card usage:
            if (MyController.CardUsage == MGCHelper.Usage.Duplex)  //flat duplex, only show 2 buttons
            {
                // Flat duplex shows only two side buttons, so the label and both buttons sit 117
                // pixels lower than in the four-button layout (308 to 425, 384 to 501, 502 to
                // 619).
                transparentLabelChangeView.Location = new System.Drawing.Point(1210, 425);
                imageButtonSide0.Location = new System.Drawing.Point(1222, 501);
                imageButtonSide1.Location = new System.Drawing.Point(1222, 619);
            }
            else
            {
                transparentLabelChangeView.Location = new System.Drawing.Point(1210, 308);
                imageButtonSide0.Location = new System.Drawing.Point(1222, 384);
                imageButtonSide1.Location = new System.Drawing.Point(1222, 502);
            }

            if (MyController.CardOrientation == MGCHelper.Orientation.Landscape)
            {
                if (MyController.CardUsage == MGCHelper.Usage.Duplex)
                {
                    // Duplex sets keys only for sides 0 and 1; sides 2 and 3 keep whatever keys
                    // they already had.
                    imageButtonSide0.DatabaseKey = "FormMyGreetingsComposition.LandSide1Single";
                    imageButtonSide1.DatabaseKey = "FormMyGreetingsComposition.LandSide2Single";
                }
                else
                {
                    imageButtonSide0.DatabaseKey = "FormMyGreetingsComposition.LandSide1";
                    imageButtonSide1.DatabaseKey = "FormMyGreetingsComposition.LandSide2";
                    imageButtonSide2.DatabaseKey = "FormMyGreetingsComposition.LandSide3";
                    imageButtonSide3.DatabaseKey = "FormMyGreetingsComposition.LandSide4";
                }
            }
            else
            {
                if (MyController.CardUsage == MGCHelper.Usage.Duplex)
                {
                    imageButtonSide0.DatabaseKey = "FormMyGreetingsComposition.PortSide1Single";
                    imageButtonSide1.DatabaseKey = "FormMyGreetingsComposition.PortSide2Single";
                }
                else
                {
                    imageButtonSide0.DatabaseKey = "FormMyGreetingsComposition.PortSide1";
                    imageButtonSide1.DatabaseKey = "FormMyGreetingsComposition.PortSide2";
                    imageButtonSide2.DatabaseKey = "FormMyGreetingsComposition.PortSide3";
                    imageButtonSide3.DatabaseKey = "FormMyGreetingsComposition.PortSide4";
                }
            }

            // Finishes by applying the current face's background and disabling the edit buttons.
            InitCardPage();
        }

        /// <summary>
        /// Set the background image and button status based on the current page
        /// Options: "front", "inside_left", "inside_right", "back".
        /// </summary>
        private void SetPageBackGround(int page)
        {
            // The int is cast straight to eGreetingCardFace; values outside the four cases change
            // nothing.
            switch ((eGreetingCardFace)page)
            {
                case eGreetingCardFace.Front:

                    // Borderless cards swap the framed background for the borderless one, whose
                    // location depends on whether the card is flat duplex.
                    if (MyController.HasBorder() == false)
                    {
                        imageBoxCardBackground.Visible = false;
                        if (MyController.CardUsage == MGCHelper.Usage.Duplex)
                        {
                            imageBoxBorderLessCardBackground.Location = FLAT_DUPLEX_CARD_BORDERLESS_BACKGROUND_LOC;
                        }
                        else
                        {
                        imageBoxBorderLessCardBackground.Location = FLAT_CARD_BORDERLESS_BACKGROUND_LOC;
                        }
                        imageBoxBorderLessCardBackground.Visible = true;

                    }
                    else
                    {
                        imageBoxCardBackground.Visible = true;
                        imageBoxBorderLessCardBackground.Visible = false;
                    }
                    // Duplex cards use the Single background keys; the key is set even when the
                    // framed background is hidden.
                    if (MyController.CardUsage == MGCHelper.Usage.Duplex)
                    {
                        if (MyController.CardOrientation == MGCHelper.Orientation.Landscape)
                        {
                            imageBoxCardBackground.DatabaseKey = "FormMyGreetingsCompositionXL.LandscapeSingleFront";
                        }
                        else
                        {
                            imageBoxCardBackground.DatabaseKey = "FormMyGreetingsCompositionXL.PortraitSingleFront";
                        }
                    }
                    else
                    {
                        if (MyController.CardOrientation == MGCHelper.Orientation.Landscape)
                        {
                            imageBoxCardBackground.DatabaseKey = "FormMyGreetingsCompositionXL.LandscapeFront";
                        }
                        else
                        {
                            imageBoxCardBackground.DatabaseKey = "FormMyGreetingsCompositionXL.PortraitFront";
                        }
                    }

                    // Exactly one side button is highlighted in each case, matching the face
                    // shown.
                    imageButtonSide0.Hilighted = true;
                    imageButtonSide1.Hilighted = false;
                    imageButtonSide2.Hilighted = false;
                    imageButtonSide3.Hilighted = false;
                    break;
                case eGreetingCardFace.Inside_Front:

                    // Unlike the front, the borderless background's location is not set here, so
                    // it keeps the location from the last front-face call.
                    if (MyController.HasBorder() == false)
                    {
                        imageBoxCardBackground.Visible = false;
                        imageBoxBorderLessCardBackground.Visible = true;

                    }
                    else
                    {
                        imageBoxCardBackground.Visible = true;
                        imageBoxBorderLessCardBackground.Visible = false;
                    }
                    if (MyController.CardUsage == MGCHelper.Usage.Duplex)
                    {
                        if (MyController.CardOrientation == MGCHelper.Orientation.Landscape)
                        {
                            imageBoxCardBackground.DatabaseKey = "FormMyGreetingsCompositionXL.LandscapeSingleBack";
                        }
                        else
                        {
                            imageBoxCardBackground.DatabaseKey = "FormMyGreetingsCompositionXL.PortraitSingleBack";
                        }
                    }
                    else
                    {
                        if (MyController.CardOrientation == MGCHelper.Orientation.Landscape)
                        {
                            imageBoxCardBackground.DatabaseKey = "FormMyGreetingsCompositionXL.LandscapeInsideFront";
                        }
                        else
                        {
                            imageBoxCardBackground.DatabaseKey = "FormMyGreetingsCompositionXL.PortraitInsideFront";
                        }
                    }
                    imageButtonSide0.Hilighted = false;
                    imageButtonSide1.Hilighted = true;
                    imageButtonSide2.Hilighted = false;
                    imageButtonSide3.Hilighted = false;
                    break;

                case eGreetingCardFace.Inside_Back:

                    // Inside-back and back do not touch the visibility of either background, so
                    // they keep the states left by the previous face.
                    if (MyController.CardOrientation == MGCHelper.Orientation.Landscape)
                    {
                        imageBoxCardBackground.DatabaseKey = "FormMyGreetingsCompositionXL.LandscapeInsideBack";
                    }
                    else
                    {
                        imageBoxCardBackground.DatabaseKey = "FormMyGreetingsCompositionXL.PortraitInsideBack";
                    }

                    imageButtonSide0.Hilighted = false;
                    imageButtonSide1.Hilighted = false;
                    imageButtonSide2.Hilighted = true;
                    imageButtonSide3.Hilighted = false;
                    break;

                case eGreetingCardFace.Back:

                    if (MyController.CardOrientation == MGCHelper.Orientation.Landscape)
                    {
                        imageBoxCardBackground.DatabaseKey = "FormMyGreetingsCompositionXL.LandscapeBack";
                    }
                    else
                    {
                        imageBoxCardBackground.DatabaseKey = "FormMyGreetingsCompositionXL.PortraitBack";
                    }
                    imageButtonSide0.Hilighted = false;
                    imageButtonSide1.Hilighted = false;
                    imageButtonSide2.Hilighted = false;
                    imageButtonSide3.Hilighted = true;
                    break;
            }
        }

        private void pagePreviewComposition_ImageChanged(object sender, EventArgs e)
        {
            // Change events while the form is inactive are ignored.
            if (!_formActive)
            {
                return;
            }

            imageButtonTextEdit.RefreshBackground();
            // Update repaints at once so the button's refreshed background matches the changed
            // image.
            imageButtonTextEdit.Update();
        }

        private void previousSideButton_Click(object sender, EventArgs e)
        {
            if (ViewBusy)
            {
                return;
            }

            // No bounds check here; the index moves by one. Unlike the side buttons, the edit is
            // not ended and the selection indexes are not reset.
            CurrentFaceIndex--;

            InitCardPage();

            // BeginInvoke queues RenderPreview on the UI message loop, so the click handler
            // returns and the reset from InitCardPage shows before drawing starts.
            BeginInvoke(new MethodInvoker(RenderPreview));
        }


        private void nextSideButton_Click(object sender, EventArgs e)
        {
            if (ViewBusy)
            {
                return;
            }

            // Moves to the next face with no bounds check, mirroring previousSideButton_Click.
            CurrentFaceIndex++;

            InitCardPage();

            BeginInvoke(new MethodInvoker(RenderPreview));
        }

        private void imageButtonSide0_Click(object sender, EventArgs e)
        {
            // Ignored while rendering, and clicking the face already shown does nothing, so no
            // redundant render runs.
            if (ViewBusy)
            {
                return;
            }
            else if (CurrentFaceIndex == (int)eGreetingCardFace.Front)
            {
                return;
            }

            // Runs while CurrentFaceIndex still names the old face, so the edit is closed on the
            // face being left.
            EndEditOnCardFace(true);

            // The pictures panel is hidden rather than disposed, and the controller flag is kept
            // in step with it.
            if (_morePicturesPanel != null)
            {
                _morePicturesPanel.Hide();
                MyController.MorePicturesPanelVisible = false;
            }

            CurrentFaceIndex = (int)eGreetingCardFace.Front;

            InitCardPage();

            // -1 marks no selected input, face layer or added text layer on the new face.
            SelectedInputIndex = -1;
            CardFaceLayerIndex = -1;
            AddedTextLayerIndex = -1;

            BeginInvoke(new MethodInvoker(RenderPreview));
        }

        private void imageButtonSide1_Click(object sender, EventArgs e)
        {
            if (ViewBusy)
            {
                return;
            }
            else if (CurrentFaceIndex == (int)eGreetingCardFace.Inside_Front)
            {
                return;
            }

            // Ends the edit on the face being left before switching, as in the other side
            // handlers.
            EndEditOnCardFace(true);

            if (_morePicturesPanel != null)
            {
                _morePicturesPanel.Hide();
                MyController.MorePicturesPanelVisible = false;
            }

            CurrentFaceIndex = (int)eGreetingCardFace.Inside_Front;

            InitCardPage();

            SelectedInputIndex = -1;
            CardFaceLayerIndex = -1;
            AddedTextLayerIndex = -1;

            BeginInvoke(new MethodInvoker(RenderPreview));

        }

        private void imageButtonSide2_Click(object sender, EventArgs e)
        {
            if (ViewBusy)
            {
                return;
            }
            else if (CurrentFaceIndex == (int)eGreetingCardFace.Inside_Back)
            {
                return;
            }

            // Same sequence as the other side buttons, targeting the inside back.
            EndEditOnCardFace(true);

            if (_morePicturesPanel != null)
            {
                _morePicturesPanel.Hide();
                MyController.MorePicturesPanelVisible = false;
            }

            CurrentFaceIndex = (int)eGreetingCardFace.Inside_Back;

            InitCardPage();

            SelectedInputIndex = -1;
            CardFaceLayerIndex = -1;
            AddedTextLayerIndex = -1;

            BeginInvoke(new MethodInvoker(RenderPreview));

        }

        private void imageButtonSide3_Click(object sender, EventArgs e)
        {
            if (ViewBusy)
            {
                return;
            }
            else if (CurrentFaceIndex == (int)eGreetingCardFace.Back)
            {
                return;
            }

            // Same sequence as the other side buttons, targeting the back face.
            EndEditOnCardFace(true);

            if (_morePicturesPanel != null)
            {
                _morePicturesPanel.Hide();
                MyController.MorePicturesPanelVisible = false;
            }

            CurrentFaceIndex = (int)eGreetingCardFace.Back;

            InitCardPage();

            SelectedInputIndex = -1;
            CardFaceLayerIndex = -1;
            AddedTextLayerIndex = -1;

            BeginInvoke(new MethodInvoker(RenderPreview));

        }
        /// <summary>
        /// Override the base so we can reset the Text manager if we are timing out
        /// </summary>
        public override void HandleTimeout()
        {
            // A timeout during a render is ignored and does not reset the text override.
            if (ViewBusy)
            {
                return;
            }

            // The flag is static on TextOptionsPanelXL, so it is cleared for every panel instance
            // before the base handles the timeout.
            TextOptionsPanelXL.textOverrideEnabled = false;
            base.HandleTimeout();
        }

        /// <summary>
        /// Override the base so we can reset the Text manager in case someone taps
        /// "Start Over"
        /// </summary>
        public override bool HandleStartOver()
        {
            if (ViewBusy)
            {
                // Returns false without calling the base, so Start Over is refused while the view
                // is busy.
                return false;
            }

            // Cleared before the base runs, so the static text override does not carry into the
            // next session.
            TextOptionsPanelXL.textOverrideEnabled = false;

            return base.HandleStartOver();
        }

        /// <summary>
        /// Override the base so we can reset the Text manager in case someone taps
        /// "Previous"
        /// </summary>
        public override void HandlePrevious()
        {
            if (ViewBusy)
            {
                return;
            }

            // Reset before leaving the screen by Previous, matching the timeout and Start Over
            // overrides.
            TextOptionsPanelXL.textOverrideEnabled = false;

            base.HandlePrevious();

        }
    }
}
