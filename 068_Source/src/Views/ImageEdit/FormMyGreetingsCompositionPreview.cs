using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.LayeredCompositeUtilities;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ShoppingCart;

#pragma warning disable 0108

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// The My Greetings composition screen's preview, page tabs and buttons: the same as the XL screen's
    /// (FormMyGreetingsCompositionXL), on the classic screen's controls and places.
    /// </summary>
    public partial class FormMyGreetingsComposition : KpkFormBase, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, IKioskNavigationPanelSettings, IDragWindowTarget, IMorePicturesPanel, ITextEditPanel, IEditPicturePanel
    {

        /// <summary>
        /// Method to hide page selection buttons
        /// </summary>
        private void HidePageSelectionButtons()
        {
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

                case Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangeMode.ImageRotated:
                case Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangeMode.ImageScaled:
                case Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangeMode.ImageTranslated:

                    PositionTextEditControl();
                    UpdatePanelButtons();

                    break;

                default:
                    imageButtonTextEdit.Show();
                    break;
            }
        }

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
                return;
            }

            // get the lefthand position and vertical center of the ILayeredText
            double xLocation = LayeredObject.XLocation;
            double yLocation = LayeredObject.YLocation;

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
                _logger.LogErr("Exception caught in PositionTextEdit.\n" + ex.ToString());
                return;
            }
            finally
            {
                // resume showing the edit control
                imageButtonTextEdit.Show();
            }
        }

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
                    _morePicturesPanel = new FormMorePicturesPanel(this as IMorePicturesPanel, MyController.CurrentProductItems, index);
                    _morePicturesPanel.Owner = this;
                    _morePicturesPanel.setTitle = _media.GetTextString("MyGreetings.YourPhoto");
                }
                _morePicturesPanel.Show();
                this.MessageTextKey = "FormMyGreetingsComposition.MessageMorePictures";
            }

            // since there is a bug with auto popup (which causes tabs to be misaligned), enable tabs here
            EnableAllPageSelectionButtons(true);

            // disable tab selection on edit picture panel
            if (_editPicturePanel != null && _editPicturePanel.Visible)
            {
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
                _morePicturesPanel = new FormMorePicturesPanel(this as IMorePicturesPanel, MyController.CurrentProductItems, index);
                _morePicturesPanel.Owner = this;
                _morePicturesPanel.setTitle = _media.GetTextString("MyGreetings.YourPhoto");
            }
        }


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

        private void ShowProblemWithImagesDialog()
        {
            // create the message on demand
            if (_renderErrorDialog == null)
            {
                _renderErrorDialog = new KioskMessageBox();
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
                transparentLabelChangeView.Location = new Point(733, 265);
                imageButtonSide0.Location = new Point(745, 317);
                imageButtonSide1.Location = new Point(745, 435);
            }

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
                    imageBoxCardBackground.Location = new Point(147, 137);
                    imageBoxCardBackground.Size = new Size(440, 598);
                    imageButtonSide0.DatabaseKey = "FormMyGreetingsComposition.PortSide1";
                    imageButtonSide1.DatabaseKey = "FormMyGreetingsComposition.PortSide2";
                    imageButtonSide2.DatabaseKey = "FormMyGreetingsComposition.PortSide3";
                    imageButtonSide3.DatabaseKey = "FormMyGreetingsComposition.PortSide4";
                }
            }

            InitCardPage();
        }

        private void SetPageBackGround(int page)
        {
            switch (page)
            {
                // front of card
                case 0:

                    imageBoxCardBackground.Visible = MyController.HasBorder();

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

                    imageBoxCardBackground.Visible = MyController.HasBorder();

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

        private void pagePreviewComposition_ImageChanged(object sender, System.EventArgs e)
        {
            if (!_formActive) { return; }
            imageButtonTextEdit.RefreshBackground();
            imageButtonTextEdit.Update();
        }

        private void previousSideButton_Click(object sender, System.EventArgs e)
        {
            if (ViewBusy)
                return;

            MyController.CurrentPage -= 1;

            InitCardPage();

            // Don't Block the UI
            this.BeginInvoke(new MethodInvoker(RenderPreview));
        }

        private void nextSideButton_Click(object sender, System.EventArgs e)
        {
            if (ViewBusy)
                return;

            MyController.CurrentPage += 1;

            InitCardPage();

            // Don't Block the UI
            this.BeginInvoke(new MethodInvoker(RenderPreview));
        }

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

        public override void HandleTimeout()
        {
            if (ViewBusy)
            {
                // If view is busy then user interacted with the queque view...call the BaseClass to reset
                base.HandleTimeout();
            }
        }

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



        #region events

        void MyController_PagePreviewReady(int page, CreativePageInfo pageInfo, int holeIndex, Image img)
        {
            _logger.LogInfo("MyController_PagePreviewReady - Entering");
            try
            {
            if (!_formActive)
                return;
            if (InvokeRequired)
            {
                FormMyGreetingsComposition.PagePreviewReadyHandler h = new FormMyGreetingsComposition.PagePreviewReadyHandler(MyController_PagePreviewReady);
                BeginInvoke(h, new object[] { page, pageInfo, holeIndex, img });
                return;
            }
            ViewBusy = true;
            PleaseWaitFlashTimer = null;//Turn off the please wait message
            transparentLabelPleaseWait.Hide();


            if (page == MyController.CurrentPage)
            lock (_renderLock)
            {
                currentEditor.Tag = pageInfo;
                currentEditor.SuspendVisualSynchronization();
                //temporarily turn off invalid regions so as to not affect performance when removing existing layers
                currentEditor.ForeColor = currentEditor.BackColor;
                Editor = MyController.CurrentProductInfo as IEditImage;

                if (LayeredComposite == null)
                {
                    LayeredCompositeHelper helper = Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                    LayeredComposite = helper != null ? helper.LayeredComposite : null;
                    Editor.EndEdit(false);
                }

                if ( ( ( MyController.CardClass == MGCHelper.CardClass.Folded ) || ( MyController.CardClass == MGCHelper.CardClass.Postcard ) ) &&
                    MyController.FixedImageHolesOnCurrentPage > 0 && MyController.CurrentPage == 0)
                {
                    Image loadedBitmap = null;
                    Image backgroundBmp = null;
                    RectangleF contentRoi = new RectangleF(0, 0, 1, 1);
                    List<RectangleF> content_rects = pageInfo.FixedImageNodeLocations;

                    if (MyController.ActiveImageHoleEmpty)
                    {
                        backgroundBmp = img;

                        if( _emptyHoleBmp == null)_emptyHoleBmp = new Bitmap(10,10);
                        loadedBitmap = _emptyHoleBmp;
                        contentRoi = new RectangleF(0, 0, 1, 1);

                    }
                    else
                    {

                        ProductInfo folded = Editor as ProductInfo;

                        backgroundBmp = pageInfo._background;                        

                        if( System.IO.File.Exists("C:\\temp\\greetingsborderImage.png"))
                        {
                            backgroundBmp.Save("C:\\temp\\greetingsborderImage.png");                            
                        }

                        if (backgroundBmp == null)
                            throw new Exception("productInfo.GetBorderImage returned a null image. Creative Category Path: " +
                                                MyController.DisplayCreativeCategoryPath);

                        contentRoi = MyController.ActiveImageROI;

                        float edw = currentEditor.Width;
                        float edh = currentEditor.Height;
                        float widthandtemp = edw;
                        float heightandtemp = edh;
                        uint sidelength = (uint)Math.Max(widthandtemp, heightandtemp);
                        loadedBitmap = folded.GetHoleContentImage(MyController.ActiveImageHole, sidelength);

                        if (System.IO.File.Exists("C:\\temp\\greetingsholeContentImage.png") )
                        {
                            loadedBitmap.Save("C:\\temp\\greetingsholeContentImage.png");
                        }
                    }


                    if (currentEditor.LayerCount == 0)
                    {
                        currentEditor.AddBorderLayer(backgroundBmp, content_rects.ToArray(), LayeredComposite.Background, 0, loadedBitmap, contentRoi);


                        //detect when the background size changes. sort of hack.
                        if (_savedBackgroundSize != backgroundBmp.Size)
                        {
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
                    currentEditor.RemoveAllLayers(true, false);
                    if (MyController.NeedWritableRendering)
                    {
                        this.currentEditor.Hide();
                    }

                    if (MyController.CardClass == MGCHelper.CardClass.Digest && MyController.CurrentPage == 0 &&
                        !MyController.WritableImageAvailable)
                    {
                        transparentLabelMiscText.TextDatabaseKey = "MyGreetings.YourTextHere";
                        transparentLabelMiscText.Show();
                        transparentLabelMiscText.Hide();
                    }

                    else transparentLabelMiscText.Hide();

                    Image im = LayeredComposite.Background.GetImageForEditor(currentEditor.LongSideSize);
                                       

                    if (im == null)
                        throw new Exception("LayeredComposite.Background.GetImageForEditor returned a null image. Creative Category Path: " +
                                            MyController.DisplayCreativeCategoryPath);

                    currentEditor.AddLayer(im, LayeredComposite.Background);

                    ProductInfo prodInfo = (ProductInfo)Editor;

                    int numHoles = prodInfo.CurrentNumberOfInputs;

                    for( int i = 0; i<numHoles; i++)
                    {
                        double w = MyController.CurrentCreative.Width;
                        double h = MyController.CurrentCreative.Height;
                        Roi r = MyController.CurrentCreative.ImageHoleRoi(i);
                        FloatingImageLayer fil = new FloatingImageLayer((IImageDataSupplier)prodInfo[i],
                                                                         w / h, r.Width, r.Height);
                        currentEditor.AddLayer(MyController.GetImageInActiveHole(), fil );
                    }
                }

                EasterEggTextJam(pageInfo);

                AddPlaceHolder(pageInfo);

            	_logger.LogInfo("MyController_PagePreviewReady - Adding Text Layers");


                if (!_addingPictureInProgress)
                {//Text Layers
                    for (int i = currentEditor.LayerCount - 1; i > 0; i--)
                    {
                        object o = currentEditor.GetLayerTag(i);
                        if (o is LayeredText)
                            currentEditor.RemoveLayer(i, false, false, false);
                    }
                    for (int i = 0; i < LayeredComposite.LayeredObjectCount; i++)
                    {
                        ILayeredObject lo = LayeredComposite.GetLayeredObject(i);
                        MGCHelper.NodeInfo nodeInfo = (MGCHelper.NodeInfo) lo.ClientObj;

                        if (nodeInfo.textAttributes.SuggestedTextIsSampleTextOnly)
                            ((ILayeredText) lo).EnableSuggestedText = true; //for the suggestedtext

                        Image im = lo.GetImageForEditor(currentEditor.LongSideSize);
                        int layerIndex = currentEditor.AddLayer(im, lo);

                        double aspectRatio2 = 1.0f;
                        RectangleF roi2 = MyController.LocationLimitModeROI;
                        currentEditor.SetLayerContainRoi(layerIndex, roi2);
                        currentEditor.SetLayerLocationLimitMode(layerIndex, ImaCompositionEditor.LocationLimitMode.Freedom);
                        currentEditor.SetLayerScaleApplicationMode(layerIndex, ScaleApplicationMode.PreservePixelSize);
                        aspectRatio2 = roi2.Width;

                        currentEditor.SetLayerMaxScale(layerIndex, aspectRatio2);

                        try
                        {
                            MyController.CurrentFont = ((ILayeredText) lo).TextFontName;
                            MyController.CurrentColor = ((ILayeredText) lo).TextColor;
                            MyController.Justification2 = ((ILayeredText)lo).TextJustification;
                        }
                        catch (Exception e)
                        {
                            _logger.LogErr("Error trying to update the color, font and justification for the now selected node {0}", e.ToString());
                        }

                        if (!nodeInfo.textAttributes.SuggestedTextReadonly)
                        {
                            Color boundsColor1 = Color.Gray, boundsColor2 = Color.White;
                            currentEditor.EnableLayerBoundsHighlight(layerIndex, Color.FromArgb(255, boundsColor1), Color.FromArgb(128, boundsColor2), DashStyle.Dot, new float[] {2.0f, 2.0f});
                        }

                        //Tweak movability here if 'text'; text is readonly in this mode
                        if (nodeInfo.textAttributes.SuggestedTextReadonly)
                            currentEditor.SetLayerProperties(layerIndex, Movability.Locked, Sizeability.Locked, Rotatability.Disabled, Selectability.Disabled);
                        else if (nodeInfo.textAttributes.PositionReadonly ||
                            ( MyController.CardClass == MGCHelper.CardClass.Digest && MyController.CurrentPage == 0 ) )
                            currentEditor.SetLayerProperties(layerIndex, Movability.Locked, Sizeability.Locked, Rotatability.Disabled, Selectability.Enabled);
                        else
                            currentEditor.SetLayerProperties(layerIndex, Movability.Enabled, Sizeability.Locked, Rotatability.Enabled, Selectability.Enabled);
                    }
                }

                _addingPictureInProgress = false;
				_logger.LogInfo("MyController_PagePreviewReady - Selecting Layer");

				

				int backgroundLayer = -1;
				int picLayer = -1;
				int textLayer = -1;
				int selectedLayerIndex = MyController.CurrentLayer;


				if ( MyController.CardClass == MGCHelper.CardClass.Folded ||
					MyController.CardClass == MGCHelper.CardClass.Postcard )
				{
					if (MyController.CurrentPage == 0)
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

				if ( MyController.CardClass == MGCHelper.CardClass.Folded ||
					MyController.CardClass == MGCHelper.CardClass.Postcard )
				{
					if (MyController.CurrentPage == 0)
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
				}

				currentEditor.ResumeVisualSynchronization();
                

                currentEditor.SelectedLayerIndex = selectedLayerIndex;

                UpdateForm();

              if (_autoSelectEmptyImageHole && !MyController.ImageHoleEmpty(MyController.ActiveImageHole))
                {
                    if ( ( MyController.CardClass == MGCHelper.CardClass.Folded ) ||
                    ( MyController.CardClass == MGCHelper.CardClass.Postcard ) )
                    {
                        if (MyController.CurrentPage == 0)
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
                    }
                }

                MyController.CurrentLayer = currentEditor.SelectedLayerIndex;
                if (!currentEditor.Visible)
                {
                    if (MyController.NeedWritableRendering)
                    {
                        currentEditor.Hide();
                    }
                    else
                        currentEditor.Show();
                }

                if (currentEditor.SelectedLayerIndex != -1)
                {
                    IEditableLayer selectedLayerTag = (IEditableLayer)currentEditor.GetLayerTag(currentEditor.SelectedLayerIndex);
                    if (selectedLayerTag is ILayeredBackgroundImage || selectedLayerTag is FloatingImageLayer)
                        imageButtonTextEdit.Hide();
                }

                if (MyController.NeedWritableRendering)
                {
                    imageButtonTextEdit.Hide();
                    transparentLabelMiscText.Hide();
                    StartPreviewPleaseWaitMsg(false);
                    MyController.GenerateWritableImage();//Will cause this script to be called again.
                }
                else
                {
                    //Disable the wait msg
                    PleaseWaitFlashTimer = null;

                    if (MyController.CardClass == MGCHelper.CardClass.Digest &&
                        MyController.CurrentPage == 0 && MyController.WritableImageAvailable)
                        transparentLabelMiscText.Hide();

                    if (_editPicturePanel != null)
                        _editPicturePanel.UpdateButtons();
                    ViewBusy = false;
                }
            }//lock

            _logger.LogInfo("MyController_PagePreviewReady - Leaving");
            }//try
            catch( Exception e)
            {
                ViewBusy = false;
                PleaseWaitFlashTimer = null;//Turn off the please wait message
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
        }//MyController_PagePreviewReady

        void EasterEggTextJam(CreativePageInfo pageInfo)
        {
            //The 'do you know jack' easter egg:
            if (MyController.CurrentPage == 2 && MyController.CardClass == MGCHelper.CardClass.Digest && MyController.CardOrientation == MGCHelper.Orientation.Landscape
                 && MyController.EasterEgg && LayeredComposite.LayeredObjectCount == 0)
            {
                string s = "";
                string font = "Arial";
                float xpos = 50 / 1000.0f, ypos = 50 / 1000.0f,
                    width = 900 / 1000.0f, height = 900 / 1000.0f;
                RectangleF location =
                    new RectangleF((float)xpos, (float)ypos, (float)width, (float)height);
                MGCHelper.NodeInfo nodeInfo = new MGCHelper.NodeInfo();
                MGCHelper.TextAttributes aTextAttributes = new MGCHelper.TextAttributes();

                s = "Software\n";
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
                font = "Comic Sans MS";

                nodeInfo.imageAttributes = null;
                nodeInfo.nodeType = MGCHelper.NodeType.Text;
                nodeInfo.userFilled = false;
                aTextAttributes.Location = location;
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
                pageInfo._nodes.Add(nodeInfo);

                Velneto.RetailPlatform.Imaging.Common.Roi roi = new Velneto.RetailPlatform.Imaging.Common.Roi(aTextAttributes.Location.X, aTextAttributes.Location.Y, width, height);

                LayeredText text = new LayeredText(s, Color.FromArgb(red, green, blue), font, aTextAttributes.Justification, false, false, false);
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
                for (int i = 0; i < LayeredComposite.LayeredObjectCount; i++)
                {
                    ILayeredText layeredText = (ILayeredText)LayeredComposite.GetLayeredObject(0);
                    if (layeredText.SuggestedTextCaption.StartsWith("Created"))
                    {
                        ((IEditableLayer)layeredText).XLocation -= .1;
                        layeredText.TextCaption = "Created By \nVelneto's\nPicture Maker Kiosk Team!";
                    }
                }
            }
        }

		void AddPlaceHolder(CreativePageInfo pageInfo)
		{
			int textCount = pageInfo._pictures.Count;
			int picCount = MyController.GetNumberOfPicturesOnCurrentPage();
			if (
				( MyController.CardClass == MGCHelper.CardClass.Digest && MyController.CurrentPage == 0 && !MyController.WritableImageAvailable)
				||
				( textCount == 0 && MyController.CurrentPage == 1 && LayeredComposite.LayeredObjectCount == 0) ||
				(MyController.CurrentPage == 2 && LayeredComposite.LayeredObjectCount == 0 && MyController.CardClass != MGCHelper.CardClass.Flat)
				)
			{
				RectangleF placeHolderROI = MyController.PlaceHolderROI;

				int placeHolderW = (int)Math.Round((currentEditor.Width * placeHolderROI.Width));
				int placeHolderH = (int)Math.Round((currentEditor.Height * placeHolderROI.Height));

				if( _placeHolderBmp != null)
					_placeHolderBmp.Dispose();

				_placeHolderBmp = new Bitmap(placeHolderW, placeHolderH, PixelFormat.Format32bppArgb);

                using( Graphics graphics = Graphics.FromImage( _placeHolderBmp ))
                {
                    graphics.FillRectangle( Brushes.WhiteSmoke, 0, 0, _placeHolderBmp.Width, _placeHolderBmp.Height );
                    
                    string message;
				if (MyController.CurrentPage == 1)
						message = _media.GetTextString("MyGreetings.PlaceHolderMessage");
				else
						message = _media.GetTextString("MyGreetings.YourTextHere");

                    GuiUtils.DrawText(
                        graphics,
                        message,
                        0,
                        new Rectangle( (int)( _placeHolderBmp.Width * 0.1), 0, (int)(_placeHolderBmp.Width * 0.8), _placeHolderBmp.Height ),
                        StringTrimming.EllipsisCharacter,
                        false,
                        ContentAlignment.MiddleCenter,
                        "MarketingMessage",
                        Color.LightGray,
                        255,
                        MediaSupport.Instance.GetFontForCategory(TextCategory.MarketingMessage),
                        this.Font );
                }

				LayeredComposite.Background.ClientObj = null;
				
				int layerIndex = currentEditor.AddFloatingLayer(_placeHolderBmp, LayeredComposite.Background, placeHolderROI.X, placeHolderROI.Y, placeHolderROI.Width, 0.0f, 2);
                currentEditor.SetLayerProperties(layerIndex, Movability.Locked, Sizeability.Locked, Rotatability.Disabled, Selectability.Enabled);
                currentEditor.SetLayerScaleApplicationMode(layerIndex, ScaleApplicationMode.Preview);

				currentEditor.EnableLayerBoundsHighlight(layerIndex, Color.FromArgb(128, Color.Gray), DashStyle.Dot, new float[] { 2, 2 });
				float opacity = 0.5f;
				currentEditor.SetLayerOpacity(layerIndex, opacity);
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
            MyController.PagePreviewReady -= MyController_PagePreviewReady;
            MyController.PagePreviewReady += MyController_PagePreviewReady;
            MyController.CreativesLoaded -= MyController_CreativesLoaded;
            MyController.CreativesLoaded += MyController_CreativesLoaded;
            MyController.WritableImageRendered -= MyController_WritableImageRendered;
            MyController.WritableImageRendered += MyController_WritableImageRendered;
        }
		/// <summary>
		/// Calls HidePageSelectionButtons then enables/disables the 4 page skip buttons and 2 page arrows based on 1 flag.
		/// </summary>
		private void EnableAllPageSelectionButtons(bool enable)
		{
			this.HidePageSelectionButtons();
				imageButtonSide0.Enabled = enable;
				imageButtonSide1.Enabled = enable;
				imageButtonSide2.Enabled = enable;
				imageButtonSide3.Enabled = enable;
			imageButtonPreviousSide.Enabled = enable;
			imageButtonNextSide.Enabled = enable;
		}
        #endregion


        #region Buttons
        private void startOverButton_Click(object sender, EventArgs e)
        {
            if (ViewBusy)
                return;

            HandleStartOver();
        }

        private void previousButton_Click(object sender, EventArgs e)
        {
            if (ViewBusy)
                return;

            HandlePrevious();
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            HandleAction();
        }

        public override void HandleAction()
        {
            // Ignore clicks while the view is busy
            if (ViewBusy)
                return;

            // A photo card needs a picture in each image hole of its front, a writable card its text
            if (MyController.CardClass == MGCHelper.CardClass.Photo || MyController.CardClass == MGCHelper.CardClass.PhotoFlat)
            {
                if (MyController.GetNumberOfFixedImageHolesOnPage(0) != MyController.GetNumberOfPicturesOnPage(0))
                {
                    ShowPhotosNeededDialog();
                    return;
                }
            }
            else if (MyController.CardClass == MGCHelper.CardClass.Writable && !MyController.WritableImageAvailable)
            {
                ShowWritableTextNeededDialog();
                return;
            }

            // Back to the InitialDisplayIndex for the next time this screen is loaded
            LeavingForm(true);
            InitialDisplayImageIndex = 0;
            base.HandleAction();
        }

        private void imageButtonAddPicture_Click(object sender, EventArgs e)
        {
            yourPicture();
        }

        private void yourPicture()
        {
            if (MyController.CurrentProductItems.Count > 0)
            {
                MyController.AutoPopupPicturesPanelOnEntry = false;

                if (_morePicturesPanel == null)
                {
                    int replacePosition = InitialDisplayImageIndex / 2;
                    InitialDisplayImageIndex = 0; // Don't need this initial position value anymore

                    _morePicturesPanel = new FormMorePicturesPanel(this, MyController.CurrentProductItems, replacePosition);
                    _morePicturesPanel.Owner = this;
                    _morePicturesPanel.setTitle = _media.GetTextString("MyGreetings.YourPhoto");
                }

                _morePicturesPanel.Show();
                MessageTextKey = "FormMyGreetingsComposition.MessageMorePictures";
            }
            else
            {
                // No pictures yet: get them, then come back with the panel open
                LeavingForm();
                MyController.AutoPopupPicturesPanelOnEntry = true;
                MyController.GetUserPictures();
            }
        }
        #endregion
    }
}
#pragma warning restore 0108
