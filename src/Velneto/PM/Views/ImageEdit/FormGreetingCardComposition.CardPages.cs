/*
 * Runs the per-face editing screen of a greeting-card composition form. It places the floating
 * text-edit button beside the selected text layer and enables the text, picture and edit-photo
 * buttons by card class, face index and selected hole. It also lays out the card background and
 * side buttons by card usage and orientation, and switches between faces. The four side buttons
 * end editing, hide the more-pictures panel, reset the selection indices and call InitCardPage,
 * then queue RenderPreview through BeginInvoke so the redraw runs after the click handler returns.
 * CurrentFaceIndex is the shared state read by SetPageBackGround, UpdateCardPageButtons and
 * imageButtonEditPhoto_Click. ViewBusy, raised while RenderPreview draws, makes the click handlers
 * and navigation overrides ignore input.
 */
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Device;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.LayeredCompositeUtilities;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.PM.EnablerManagement;
using Microsoft.ApplicationBlocks.UIProcess;

using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

using Velneto.PM.Views.Preview;
using Velneto.PM.Views.SelectionViews;

using EPXCROPCALCULATORLib;

namespace Velneto.PM.Views.ImageEdit
{
    public partial class FormGreetingCardComposition :
    KpkFormBase, IMorePicturesPanel, IKioskViewTransition, IKioskViewTransition2,
        IKioskViewTransition3, IKioskActionSettings, IKioskNavigationPanelSettings, IDragWindowTarget, ITextEditPanel,
        IEditPicturePanel, IProvideFontNameList
    {
        #region Public Methods
        /// <summary>
        /// Moves imageButtonTextEdit next to the selected layer on screen. XLocation and YLocation
        /// are multiplied by the editor's width and height, so they act as fractions of the editor.
        /// The bounding box from GetLayerScreenBoundingBox supplies the width and height offsets.
        /// The result is converted with RectangleToClient before it becomes the button's location.
        /// </summary>
        private void PositionTextEditControl()
        {
            // Index 0 and negative indices leave the method at once. UpdateCardPageButtons treats
            // -1 as no selection. This test is stricter than the one in UpdateForm, which hides
            // the button only below 0.
            if (CompositionEditor.SelectedLayerIndex < 1)
                return;
            _logger.LogDebug("MyController.CurrentLayer:  " + MyController.CurrentLayer + " ,  " + "CompositionEditor.SelectedLayerIndex:  " + CompositionEditor.SelectedLayerIndex);

            // The button is hidden before the remaining checks, so every early return below leaves
            // it hidden. It is shown again only by the finally block of the second try.
            imageButtonTextEdit.Hide();
            // A selected hole that is not for a text block keeps the button hidden. A null hole
            // passes through, so layers with no input hole still get the button.
            if (SelectedInputHole != null && !SelectedInputHole.IsForATextBlock)
                return;

            double pageLocationX = SelectedEditableLayer.XLocation;
            double pageLocationY = SelectedEditableLayer.YLocation;

            Nullable<Rectangle> screenBox = null;
            try
            {
                // A thrown exception and a null result are handled separately. Both log and return
                // with the button hidden.
                screenBox = CompositionEditor.GetLayerScreenBoundingBox(CompositionEditor.SelectedLayerIndex);
                if (screenBox == null)
                {
                    _logger.LogErr("pagePreviewComposition.GetLayerScreenBoundingBox returned null");
                    return;
                }
            }
            catch (Exception exc)
            {
                _logger.LogWarn("Exception caught in UpdateTextControls. This may not be a problem if the user did not click on a layer.\n" + exc.ToString());
                return;
            }
            try
            {
                var rect = (Rectangle)screenBox;

                // Only exact 0 and ±180 degree angles take the first formula. Any other angle,
                // such as 90 or 45, takes the second, which swaps the roles of the box width and
                // height.
                if (Math.Abs(SelectedEditableLayer.RotationAngle) == 0.0 || Math.Abs(SelectedEditableLayer.RotationAngle) == 180.0)
                {
                    rect.X = (int)(pageLocationX * CompositionEditor.Width + rect.Width + CompositionEditor.Location.X);
                    // Subtracting half the button height centres the button on the box's vertical
                    // midpoint. Example: YLocation 0.5, editor height 400, box height 60, editor Y
                    // 20 and button height 40 give 200 + 30 + 20 - 20 = 230.
                    rect.Y = (int)(pageLocationY * CompositionEditor.Height + rect.Height / 2.0 + CompositionEditor.Location.Y) - imageButtonTextEdit.Height / 2;
                }
                else
                {
                    // Example for a 90 degree layer: XLocation 0.25, editor width 600, box height
                    // 80, box width 40 and editor X 50 give 150 + 40 + 20 + 50 = 260.
                    rect.X = (int)(pageLocationX * CompositionEditor.Width + rect.Height / 2.0 + rect.Width / 2.0 + CompositionEditor.Location.X);
                    rect.Y = (int)(pageLocationY * CompositionEditor.Height + rect.Width / 2.0 + CompositionEditor.Location.Y) - imageButtonTextEdit.Height / 2;
                }

                Rectangle clientRect = this.RectangleToClient(rect);

                imageButtonTextEdit.Location = new Point(clientRect.X, clientRect.Y);
            }
            catch (Exception exc)
            {
                _logger.LogErr("Exception caught in PositionTextEdit.\n" + exc.ToString());
                return;
            }
            finally
            {
                // finally also runs when the catch above returns, so a failure in the position
                // math still shows the button, at its previous location.
                imageButtonTextEdit.Show();
            }
        }

        /// <summary>
        /// Sets the Edit Photo button from the selected hole. A ProductInputFFHole image hole
        /// always enables it, any other image hole enables it only when the controller's active
        /// content hole is not empty, and no hole or a non-image hole disables it.
        /// </summary>
        private void UpdatePictureControls(ImaCompositionEditor.LayerChangeMode whatChanged)
        {
            // The Edit Picture button should be enabled only when there is a content hole with content within it, or there is a photo selected.
            if (SelectedInputHole != null && SelectedInputHole.IsForAnImage && !(SelectedInputHole is ProductInputFFHole))
            {
                // On photoCards there is only one input hole, but it might not have content in it yet.
                if (MyController.ActiveContentHoleEmpty)
                    imageButtonEditPhoto.Enabled = false;
                else
                    imageButtonEditPhoto.Enabled = true;
            }

            else if (SelectedInputHole != null && SelectedInputHole.IsForAnImage && SelectedInputHole is ProductInputFFHole)
                imageButtonEditPhoto.Enabled = true;

            else
                imageButtonEditPhoto.Enabled = false;

            // When the selection is cleared, close any popup panel that is still open.
            switch (whatChanged)
            {

                // Deselect is the only mode handled. Any other LayerChangeMode updates only the
                // Edit Photo button above.
                case ImaCompositionEditor.LayerChangeMode.Deselect:
                    if (_textOptionsPanel != null)
                    {
                        _textOptionsPanel.Hide();
                        // Each open panel is disposed and its field set to null. The null checks
                        // in UpdateForm and the other handlers then see it as gone, and a new
                        // instance must be built next time.
                        _textOptionsPanel.Dispose();
                        _textOptionsPanel = null;
                        // editPanelClosedNamed runs once for each panel closed here. A deselect
                        // with two panels open calls it twice.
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

            }
        }


        /// <summary>
        /// Refreshes the whole screen's button state. It enables the page buttons for the current
        /// face, hides the text-edit button when nothing is selected, and reopens the pictures
        /// panel if the controller asked for it. Page selection is then enabled or disabled
        /// according to which edit panels are showing.
        /// </summary>
        private void UpdateForm()
        {

            UpdateCardPageButtons( true );

            // Repaints the floating button's background so it matches the preview currently drawn
            // behind it.
            imageButtonTextEdit.RefreshBackground();

            if (CompositionEditor.SelectedLayerIndex < 0)
            {
                imageButtonTextEdit.Hide();
            }

            // This only turns Your Text on. With no text boxes it keeps whatever
            // UpdateCardPageButtons(true) just set.
            if (NumTextBoxes > 0)
            {
                imageButtonYourText.Enabled = true;
            }

            // Reopen the picture panel when coming back from picking pictures.
            if (MyController.AutoPopupPicturesPanelOnEntry)
            {
                // Selects layer 0 with the controller's active content hole, so the pictures panel
                // opens against that hole.
                CompositionEditor.SelectLayerContentHole(0, MyController.ActiveContentHole);
                EnableAllPageSelectionButtons(false);

                if (_morePicturesPanel == null)
                {
                    // Integer division halves the stored index. For example, 5 gives replace
                    // position 2. The index is reset to 0 only when the panel is created here, and
                    // an existing panel is reused without a new replace position.
                    int replacePosition = InitialDisplayImageIndex / 2;
                    InitialDisplayImageIndex = 0; // Don't need this initial position value anymore      

                    _morePicturesPanel = new FormMorePicturesPanel(this, MyController.CurrentProductItems, replacePosition);
                    _morePicturesPanel.Owner = (Form)TopLevelControl; // the view's container (under Mono a child view as owner leaves the panel below it)
                    _morePicturesPanel.setTitle = _media.GetTextString("MyGreetings.YourPhoto");
                }

                _morePicturesPanel.Show();
                MessageTextKey = "FormMyGreetingsComposition.MessageMorePictures";
            }

            // Page selection stays disabled while an edit panel is open.
            EnableAllPageSelectionButtons(true);

            if (_editPicturePanel != null && _editPicturePanel.Visible)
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
        /// Prepares the screen for a newly chosen face. It hides the message label and the
        /// text-edit button, loads the face background, and disables the three edit buttons.
        /// UpdateForm turns them back on later by calling UpdateCardPageButtons(true).
        /// </summary>
        private void InitCardPage()
        {
            transparentLabelMiscText.Hide();

            imageButtonTextEdit.Hide();

            SetPageBackGround(CurrentFaceIndex);

            UpdateCardPageButtons( false );

        }

        /// <summary>
        /// With enable false all three buttons are turned off and the method returns. Otherwise the
        /// switch picks Your Text and Your Picture per face (0 to 3), and any other face index
        /// leaves them unchanged. The block after the switch always assigns
        /// imageButtonEditPhoto.Enabled, so its final value follows the selected hole, not the
        /// face.
        /// </summary>
        private void UpdateCardPageButtons(bool enable)
        {
            if (!enable)
            {
                imageButtonYourText.Enabled = false;
                imageButtonYourPicture.Enabled = false;
                imageButtonEditPhoto.Enabled = false;
                return;
            }
            switch (CurrentFaceIndex)
            {
                case 0:
                    // On face 0 only Photo, PhotoFlat, Stationary and Writable change the buttons.
                    // Any other card class keeps their previous state.
                    if (MyController.CardClass == MGCHelper.CardClass.Photo || MyController.CardClass == MGCHelper.CardClass.PhotoFlat)
                    {
                        imageButtonYourText.Enabled = true;
                        // && short-circuits, so with no selection (-1) the layer type is not
                        // checked and Your Picture is enabled. A selected text-box layer turns it
                        // off.
                        if (CompositionEditor.SelectedLayerIndex != -1 && SelectedEditableLayer is ILayeredTextBoxProperties)
                            imageButtonYourPicture.Enabled = false;
                        else
                            imageButtonYourPicture.Enabled = true;
                        imageButtonEditPhoto.Enabled = false;
                    }
                    else if (MyController.CardClass == MGCHelper.CardClass.Stationary)
                    {
                        imageButtonYourText.Enabled = false;
                        imageButtonYourPicture.Enabled = false;
                        imageButtonEditPhoto.Enabled = false;
                    }
                    else if (MyController.CardClass == MGCHelper.CardClass.Writable)
                    {
                        imageButtonYourText.Enabled = true;
                        imageButtonYourPicture.Enabled = false;
                        imageButtonEditPhoto.Enabled = false;
                    }
                    break;

                case 1:
                    // && binds tighter than ||, so this reads as CanAddSafeRegionInput || (hole
                    // not null && hole is ProductInputFFHole). CurrentCardFace must implement
                    // IHaveSafeRegions, or the cast throws InvalidCastException. When the
                    // condition is false the two buttons keep their earlier state rather than
                    // being disabled.
                    if ( ( (IHaveSafeRegions)MyController.CurrentCardFace ).CanAddSafeRegionInput ||
                        SelectedInputHole != null && SelectedInputHole is ProductInputFFHole
                        )
                    {
                        imageButtonYourText.Enabled = true;
                        imageButtonYourPicture.Enabled = true;
                    }
                    imageButtonEditPhoto.Enabled = false;
                    break;

                case 2:
                    imageButtonYourText.Enabled = true;
                    imageButtonYourPicture.Enabled = false;
                    imageButtonEditPhoto.Enabled = false;
                    break;

                case 3:
                    imageButtonYourText.Enabled = false;
                    imageButtonYourPicture.Enabled = false;
                    imageButtonEditPhoto.Enabled = false;
                    break;
            }

            // The Edit Picture button should be enabled only when there is a content hole with content within it, or 
            // there is a photo selected.
            // On photoCards there is only one input hole, but it might not have content in it yet.
            if (SelectedInputHole != null && SelectedInputHole.IsForAnImage && !(SelectedInputHole is ProductInputFFHole))
            {
                // Same rule as in UpdatePictureControls. The selection wins over the face switch
                // above.
                if (MyController.ActiveContentHoleEmpty)
                    imageButtonEditPhoto.Enabled = false;
                else
                    imageButtonEditPhoto.Enabled = true;
            }

            else if (SelectedInputHole != null && SelectedInputHole.IsForAnImage && SelectedInputHole is ProductInputFFHole)
                imageButtonEditPhoto.Enabled = true;

            else
                imageButtonEditPhoto.Enabled = false;

        }

        /// <summary>
        /// Builds the more-pictures panel without showing it, and does nothing while the form is
        /// inactive. The replace position is taken and InitialDisplayImageIndex reset on every
        /// call, even when the panel already exists.
        /// </summary>
        protected virtual void InitMorePicturesPanel()
        {

            _logger.LogInfo("InitMorePicturesPanel - Entering");

            // Update() forces any pending paint of the form before the panel is created over it.
            if (!_formActive) return;

            // To ensure we get our form visibility correctly
            this.Update();


            int replacePosition = InitialDisplayImageIndex / 2;
            InitialDisplayImageIndex = 0; // Don't need this initial position value anymore      

            if (_morePicturesPanel == null)
            {
                _morePicturesPanel = new FormMorePicturesPanel(this, MyController.CurrentProductItems, replacePosition);
                _morePicturesPanel.Owner = (Form)TopLevelControl;
                _morePicturesPanel.setTitle = _media.GetTextString("MyGreetings.YourPhoto");
            }
        }

        /// <summary>
        /// Draws the current card face with ViewBusy raised, so the click handlers and navigation
        /// overrides ignore input during the draw. It reports a failed draw with a dialog, then
        /// plays audio chosen by the controller's text state.
        /// </summary>
        protected virtual void RenderPreview()
        {

            _logger.LogInfo("RenderPreview - Entering");

            // Disable navigation buttons
            ViewBusy = true;

            if (!_formActive) return;

            // Starts the please wait graphics for the preview
            StartPreviewPleaseWaitMsg(false);

            // Renders the preview
            var previewSuccessful = true;
            try
            {
                // Any exception from drawing is caught here. The method goes on to clear ViewBusy
                // instead of leaving the view blocked.
                DrawGreetingCardFaceImage();
            }
            catch (Exception exc)
            {
                _logger.LogErr("Error in Render Preview when calling GetPreviewWithActiveHole or GetPreview: {0}", exc.ToString());
                previewSuccessful = false;
                // The failure is recorded in _forceStartOver before the problem dialog is shown
                // below.
                _forceStartOver = true;
            }

            // Enable navigation buttons
            ViewBusy = false;

            // ViewBusy is already false here, so the navigation overrides are no longer blocked
            // while the problem dialog is shown.
            if (previewSuccessful == false)
            {
                ShowProblemWithCardDialog();

            }

            // Audio is chosen regardless of whether the preview succeeded. When text is needed and
            // text editing is not in the chain, a fixed keyed clip plays instead of PlayAudio.
            if (MyController.ShouldPlayAudio)
            {
                if (MyController.NeedText && !MyController.textEditInChain)
                {
                    MediaSupport.Instance.PlayAudio("FormBorderCompositionCalendar.Audio", AudioCategory.Default);
                }
                else
                {
                    PlayAudio();
                }
            }
        }

        /// <summary>
        /// Sets the one-time layout for the card's usage and orientation. It uses fixed pixel
        /// positions and sizes for the background and editor, plus database keys for the side
        /// buttons. Flat cards (FlatCard or FlatDuplexCard) set keys for two sides and resize
        /// foldedCardEditor; folded cards set keys for all four sides.
        /// </summary>
        private void InitializeForm()
        {
            HidePageSelectionButtons();

            transparentLabelMiscText.Hide();
            transparentLabelMiscText.TextDatabaseKey = "MyGreetings.CouldNotDisplayCard";
            imageButtonTextEdit.Hide();

            transparentLabelPleaseWait.Visible = false;
            currentEditor.Visible = false;
            // Clearing the list records that no please-wait label is active when the view starts.
            _activePleaseWaitLabels.Clear(); // No Please Waits are active now

            imageButtonSave.Enabled = true;

            transparentLabelNavPath.Text = MyController.DisplayCreativeCategoryPath;

            // Hides the background and border image in stationary cards.
            imageBoxCardBackground.Visible = MyController.ShowViews();

            // Only duplex flat cards move the change-view label and the first two side buttons.
            if (MyController.CardUsage == MGCHelper.Usage.FlatDuplexCard)
            {
                transparentLabelChangeView.Location = new System.Drawing.Point(733, 265);
                imageButtonSide0.Location = new System.Drawing.Point(745, 317);
                imageButtonSide1.Location = new System.Drawing.Point(745, 435);
            }

            if (MyController.CardOrientation == MGCHelper.Orientation.Landscape)
            {
                if (MyController.CardUsage == MGCHelper.Usage.FlatDuplexCard || MyController.CardUsage == MGCHelper.Usage.FlatCard)
                {
                    Point backgroundOffset = new System.Drawing.Point(3, 200);
                    Size backgroundSize = new System.Drawing.Size(711, 490);
                    foldedCardEditor.Size = new System.Drawing.Size(610, 550);
                    foldedCardEditor.Location = new System.Drawing.Point(44, 170);
                    imageBoxCardBackground.Location = backgroundOffset;
                    imageBoxCardBackground.Size = backgroundSize;
                    imageButtonSide0.DatabaseKey = "FormMyGreetingsComposition.LandSide1Single";
                    imageButtonSide1.DatabaseKey = "FormMyGreetingsComposition.LandSide2Single";
                }
                else
                {
                    Point backgroundOffset = new System.Drawing.Point(45, 215);
                    Size backgroundSize = new System.Drawing.Size(644, 468);
                    imageBoxCardBackground.Location = backgroundOffset;
                    imageBoxCardBackground.Size = backgroundSize;
                    imageButtonSide0.DatabaseKey = "FormMyGreetingsComposition.LandSide1";
                    imageButtonSide1.DatabaseKey = "FormMyGreetingsComposition.LandSide2";
                    imageButtonSide2.DatabaseKey = "FormMyGreetingsComposition.LandSide3";
                    imageButtonSide3.DatabaseKey = "FormMyGreetingsComposition.LandSide4";
                }

            }
            else
            {
                if (MyController.CardUsage == MGCHelper.Usage.FlatDuplexCard || MyController.CardUsage == MGCHelper.Usage.FlatCard)
                {
                    Point backgroundOffset = new System.Drawing.Point(132, 130);
                    Size backgroundSize = new System.Drawing.Size(440, 640);
                    foldedCardEditor.Size = new System.Drawing.Size(610, 550);
                    foldedCardEditor.Location = new System.Drawing.Point(44, 170);
                    imageBoxCardBackground.Location = backgroundOffset;
                    imageBoxCardBackground.Size = backgroundSize;
                    imageButtonSide0.DatabaseKey = "FormMyGreetingsComposition.PortSide1Single";
                    imageButtonSide1.DatabaseKey = "FormMyGreetingsComposition.PortSide2Single";
                }
                else
                {
                    Point backgroundOffset = new System.Drawing.Point(147, 137);
                    Size backgroundSize = new System.Drawing.Size(440, 598);
                    imageBoxCardBackground.Location = backgroundOffset;
                    imageBoxCardBackground.Size = backgroundSize;
                    imageButtonSide0.DatabaseKey = "FormMyGreetingsComposition.PortSide1";
                    imageButtonSide1.DatabaseKey = "FormMyGreetingsComposition.PortSide2";
                    imageButtonSide2.DatabaseKey = "FormMyGreetingsComposition.PortSide3";
                    imageButtonSide3.DatabaseKey = "FormMyGreetingsComposition.PortSide4";
                }
            }

            // Runs last because it depends on CurrentFaceIndex and on the background visibility
            // set above.
            InitCardPage();
        }


        /// <summary>
        /// Picks the background image key from face index and orientation, and highlights exactly
        /// one of the four side buttons for faces 0 to 3. Any other value changes nothing. Duplex
        /// flat cards use the single-sheet keys on faces 0 and 1.
        /// </summary>
        private void SetPageBackGround(int page)
        {

            switch (page)
            {
                case 0:
                    if (MyController.CardUsage == MGCHelper.Usage.FlatDuplexCard)
                    {
                        // This only sets Visible to false. Nothing in this method sets it back to
                        // true when a bordered card is shown later.
                        if (!MyController.HasBorder())
                        {
                            imageBoxCardBackground.Visible = false;
                        }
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
                        // Cards that are not duplex flat, including FlatCard, take the folded-card
                        // keys on face 0.
                        if (MyController.CardOrientation ==
                            MGCHelper.Orientation.Landscape)
                        {
                            imageBoxCardBackground.
                                DatabaseKey = "FormMyGreetingsComposition.LandscapeBack";
                        }
                        else
                        {
                            imageBoxCardBackground.
                                DatabaseKey = "FormMyGreetingsComposition.PortraitFront";
                        }
                    }
                    imageButtonSide0.Hilighted = true;
                    imageButtonSide1.Hilighted = false;
                    imageButtonSide2.Hilighted = false;
                    imageButtonSide3.Hilighted = false;
                    break;

                case 1:
                    if (MyController.CardUsage == MGCHelper.Usage.FlatDuplexCard)
                    {
                        if (!MyController.HasBorder())
                        {
                            imageBoxCardBackground.Visible = false;
                        }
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
                        if (MyController.CardOrientation ==
                            MGCHelper.Orientation.Landscape)
                        {
                            imageBoxCardBackground.
                                DatabaseKey = "FormMyGreetingsComposition.LandscapeInsideFront";
                        }
                        else
                        {
                            imageBoxCardBackground.
                                DatabaseKey = "FormMyGreetingsComposition.PortraitInsideFront";
                        }
                    }
                    imageButtonSide0.Hilighted = false;
                    imageButtonSide1.Hilighted = true;
                    imageButtonSide2.Hilighted = false;
                    imageButtonSide3.Hilighted = false;
                    break;

                case 2:
                    if (MyController.CardOrientation == MGCHelper.Orientation.Landscape)
                    {
                        imageBoxCardBackground.DatabaseKey = "FormMyGreetingsComposition.LandscapeInsideBack";
                    }
                    else
                    {
                        imageBoxCardBackground.DatabaseKey = "FormMyGreetingsComposition.PortraitInsideBack";
                    }
                    imageButtonSide0.Hilighted = false;
                    imageButtonSide1.Hilighted = false;
                    imageButtonSide2.Hilighted = true;
                    imageButtonSide3.Hilighted = false;
                    break;

                case 3:
                    if (MyController.CardOrientation == MGCHelper.Orientation.Landscape)
                    {
                        imageBoxCardBackground.DatabaseKey = "FormMyGreetingsComposition.LandscapeBack";
                    }
                    else
                    {
                        imageBoxCardBackground.DatabaseKey = "FormMyGreetingsComposition.PortraitBack";
                    }
                    imageButtonSide0.Hilighted = false;
                    imageButtonSide1.Hilighted = false;
                    imageButtonSide2.Hilighted = false;
                    imageButtonSide3.Hilighted = true;
                    break;

                default:
                    break;
            }
        }

        #endregion


        #region Events
        /// <summary>
        /// Repaints the floating text-edit button when the preview image changes. Update() makes
        /// the repaint happen immediately rather than on the next paint cycle.
        /// </summary>
        private void pagePreviewComposition_ImageChanged(object sender, EventArgs e)
        {
            if (!_formActive) return;

            imageButtonTextEdit.RefreshBackground();
            imageButtonTextEdit.Update();
        }

        /// <summary>
        /// Steps back one face. Unlike the side buttons, it neither ends editing, hides the
        /// pictures panel nor resets the selection indices.
        /// </summary>
        private void previousSideButton_Click(object sender, EventArgs e)
        {
            // Ignore clicks while the view is busy
            if (ViewBusy) return;

            CurrentFaceIndex = CurrentFaceIndex - 1;
            InitCardPage();
            // BeginInvoke queues RenderPreview on the UI message loop, so the hiding and disabling
            // done by InitCardPage take effect before the slower draw starts.
            BeginInvoke(new MethodInvoker(RenderPreview));
        }

        private void nextSideButton_Click(object sender, EventArgs e)
        {
            // Ignore clicks while the view is busy
            if (ViewBusy) return;

            CurrentFaceIndex = CurrentFaceIndex + 1;
            InitCardPage();
            BeginInvoke(new MethodInvoker(RenderPreview));
        }

        /// <summary>
        /// Switches to face 0. Clicks while busy or already on this face are dropped before any
        /// state changes.
        /// </summary>
        private void imageButtonSide0_Click(object sender, EventArgs e)
        {
            // Ignore clicks while the view is busy
            if (ViewBusy) return;

            // Ignore clicks if we are already on this page
            if (CurrentFaceIndex == 0) return;

            // Editing on the old face is ended before CurrentFaceIndex changes, so the edit is
            // applied to the face it belongs to.
            EndEditOnCardFace( true );

            // Close open change image panel
            if (_morePicturesPanel != null)
            {
                _morePicturesPanel.Hide();
                // The controller's flag is cleared together with hiding the panel, so the two stay
                // in step.
                MyController.MorePicturesPanelVisible = false;
            }

            // Change the side and redraw
            CurrentFaceIndex = 0;
            InitCardPage();
            // The selected input, card-face layer and added-text layer indices are reset to -1,
            // because indices from the previous face do not apply to the new one.
            SelectedInputIndex = -1;
            CardFaceLayerIndex = -1;
            AddedTextLayerIndex = -1;
            BeginInvoke(new MethodInvoker(RenderPreview));
        }

        /// <summary>
        /// Same sequence as imageButtonSide0_Click, targeting face 1.
        /// </summary>
        private void imageButtonSide1_Click(object sender, EventArgs e)
        {
            // Ignore clicks while the view is busy
            if (ViewBusy) return;

            // Ignore clicks if we are already on this page
            if (CurrentFaceIndex == 1) return;

            EndEditOnCardFace( true );

            // Close open change image panel
            if (_morePicturesPanel != null)
            {
                _morePicturesPanel.Hide();
                MyController.MorePicturesPanelVisible = false;
            }

            // Change the side and redraw
            CurrentFaceIndex = 1;
            InitCardPage();
            SelectedInputIndex = -1;
            CardFaceLayerIndex = -1;
            AddedTextLayerIndex = -1;
            BeginInvoke(new MethodInvoker(RenderPreview));
        }

        /// <summary>
        /// Same sequence as imageButtonSide0_Click, targeting face 2.
        /// </summary>
        private void imageButtonSide2_Click(object sender, EventArgs e)
        {
            // Ignore clicks while the view is busy
            if (ViewBusy) return;

            // Ignore clicks if we are already on this page
            if (CurrentFaceIndex == 2) return;

            EndEditOnCardFace( true );

            // Close open change image panel
            if (_morePicturesPanel != null)
            {
                _morePicturesPanel.Hide();
                MyController.MorePicturesPanelVisible = false;
            }

            // Change the side and redraw
            CurrentFaceIndex = 2;
            InitCardPage();
            SelectedInputIndex = -1;
            CardFaceLayerIndex = -1;
            AddedTextLayerIndex = -1;
            BeginInvoke(new MethodInvoker(RenderPreview));
        }

        /// <summary>
        /// Same sequence as imageButtonSide0_Click, targeting face 3.
        /// </summary>
        private void imageButtonSide3_Click(object sender, EventArgs e)
        {
            // Ignore clicks while the view is busy
            if (ViewBusy) return;

            // Ignore clicks if we are already on this page
            if (CurrentFaceIndex == 3) return;

            EndEditOnCardFace( true );

            // Close open change image panel
            if (_morePicturesPanel != null)
            {
                _morePicturesPanel.Hide();
                MyController.MorePicturesPanelVisible = false;
            }

            // Change the side and redraw
            CurrentFaceIndex = 3;
            InitCardPage();
            SelectedInputIndex = -1;
            CardFaceLayerIndex = -1;
            AddedTextLayerIndex = -1;
            BeginInvoke(new MethodInvoker(RenderPreview));
        }


        #endregion



        #region IKioskViewTransition implementation

        /// <summary>
        /// A timeout that arrives while busy is dropped, not deferred.
        /// </summary>
        public override void HandleTimeout()
        {
            if (!ViewBusy)
            {
                base.HandleTimeout();
            }
        }

        /// <summary>
        /// Returning false reports to the caller that start-over was refused because a draw is in
        /// progress.
        /// </summary>
        public override bool HandleStartOver()
        {
            if (ViewBusy)
            {
                return false;
            }
            return base.HandleStartOver();
        }

        /// <summary>
        /// Backward navigation is ignored while the preview is drawing.
        /// </summary>
        public override void HandlePrevious()
        {
            if (ViewBusy)
            {
                return;
            }
            else
                base.HandlePrevious();
        }

        /// <summary>
        /// Moves on to the next view once the card's required content is present. Editing is ended
        /// first, so even a hidden editor or a failed check leaves no edit in progress. Every path
        /// that proceeds calls LeavingForm(true) and resets InitialDisplayImageIndex before
        /// base.HandleAction.
        /// </summary>
        public override void HandleAction()
        {
            // Ignore clicks while the view is busy
            if (ViewBusy) return;

            // If the user is currently editing, the "next" must finish editing first, otherwise it won't go to the next form.
            EndEditOnCardFace( true );

            // Nothing to do while the composition editor is hidden.
            if (!CompositionEditor.Visible) return;

            if (MyController.CardClass == MGCHelper.CardClass.Photo || MyController.CardClass == MGCHelper.CardClass.PhotoFlat)
            {
                // Photo cards check only face 0. Example: 2 fixed image holes and 1 picture show
                // the photos-needed dialog and keep the user on this view.
                if (MyController.NumberFixedImageHolesOnPage(0) != MyController.GetNumberOfPicturesOnPage(0))
                {
                    ShowPhotosNeededDialog();
                    return;
                }
                // Back to the InitialDisplayIndex for the next time this screen is loaded
                LeavingForm(true);
                InitialDisplayImageIndex = 0;
                base.HandleAction();
            }
            else if (MyController.CardClass == MGCHelper.CardClass.Writable)
            {
                // Writable cards cannot proceed until the controller reports its writable text as
                // set.
                if (!MyController.WriteableTextSet)
                {
                    ShowWritableTextNeededDialog();
                    return;
                }
                // Back to the InitialDisplayIndex for the next time this screen is loaded
                LeavingForm(true);
                InitialDisplayImageIndex = 0;
                base.HandleAction();
            }
            else
            {
                // Back to the InitialDisplayIndex for the next time this screen is loaded
                LeavingForm(true);
                InitialDisplayImageIndex = 0;
                base.HandleAction();
            }
        }
        #endregion              
        /// <summary>
        /// Forwards the Add Picture click to yourPicture.
        /// </summary>
        private void imageButtonAddPicture_Click(object sender, EventArgs e)
        {
            yourPicture();
        }
        /// <summary>
        /// With pictures already in the controller, shows the more-pictures panel, creating it on
        /// first use. With none, it leaves the form to collect pictures and sets
        /// AutoPopupPicturesPanelOnEntry, so UpdateForm reopens the panel on return.
        /// </summary>
        private void yourPicture()
        {
            if (MyController.CurrentProductItems.Count > 0)
            {
                // Clearing the flag keeps UpdateForm from reopening the panel a second time.
                MyController.AutoPopupPicturesPanelOnEntry = false;

                if (_morePicturesPanel == null)
                {
                    int replacePosition = InitialDisplayImageIndex / 2;
                    InitialDisplayImageIndex = 0; // Don't need this initial position value anymore      

                    _morePicturesPanel = new FormMorePicturesPanel(this, MyController.CurrentProductItems, replacePosition);
                    _morePicturesPanel.Owner = (Form)TopLevelControl;
                    _morePicturesPanel.setTitle = _media.GetTextString("MyGreetings.YourPhoto");
                }

                _morePicturesPanel.Show();
                MessageTextKey = "FormMyGreetingsComposition.MessageMorePictures";
            }
            else
            {
                LeavingForm();
                EndEditOnCardFace( true );
                // The flag is set before GetUserPictures, so it is already in place when this view
                // is entered again.
                MyController.AutoPopupPicturesPanelOnEntry = true;
                MyController.GetUserPictures();
            }
        }

        /// <summary>
        /// Opens the picture-edit panel. Page selection and drag-and-drop are turned off first, and
        /// the set of editor buttons depends on card class and face.
        /// </summary>
        private void imageButtonEditPhoto_Click(object sender, EventArgs e)
        {
            if (ViewBusy)
                return;

            EnableAllPageSelectionButtons(false);

            // Turn off Drag and Drop so user does not accidentally disturb something.
            CompositionEditor.MouseMode = ImaCompositionEditor.EditMode.NotInUse;

            const char sepChar = ',';
            string _edits = "ZoomIn,ZoomOut,Rotate,DeletePictureButton,RetouchEditButton,PetEyeEditButton," +
                            "RedEyeEditButton,SepiaEditButton,BritContEditButton,VibrancyEditButton,ColorAdjustEditButton,Enhancement";

            // Photo cards cannot delete the picture on the front face.
            if (MyController.CardClass == MGCHelper.CardClass.Photo || MyController.CardClass == MGCHelper.CardClass.PhotoFlat)
            {
                // On the front face of photo cards the list drops DeletePictureButton, giving 11
                // entries instead of 12.
                if (CurrentFaceIndex == 0)
                {
                    _edits = "ZoomIn,ZoomOut,Rotate,RetouchEditButton,PetEyeEditButton," +
                             "RedEyeEditButton,SepiaEditButton,BritContEditButton,VibrancyEditButton,ColorAdjustEditButton,Enhancement";
                }
            }


            // Splitting on the separator gives one button name per entry. The names must match the
            // editor's button names exactly, with no spaces.
            string[] editorButtons = _edits.Split(sepChar);

            ArrayList whichEdits = new ArrayList();
            for (int i = 0; i < editorButtons.Length; i++)
            {
                whichEdits.Add(editorButtons[i].ToString());
            }

            // The panel is built once with the first call's list. Later calls reuse it without
            // passing the newly built list.
            if (_editPicturePanel == null)
            {
                _editPicturePanel = new FormEditPicturePanel(this, whichEdits );
            }
            // Owner is this form here, whereas the pictures panel is owned by TopLevelControl.
            _editPicturePanel.Owner = this;
            _editPicturePanel.Show();
        }


        /// <summary>
        /// Forwards the Your Text click to yourText.
        /// </summary>
        private void imageButtonYourText_Click(object sender, EventArgs e)
        {
            yourText();
        }
    }
}
