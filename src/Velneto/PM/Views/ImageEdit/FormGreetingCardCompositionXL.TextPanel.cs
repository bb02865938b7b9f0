/*
 * Handles text editing for the large greeting card composition form. One tag-driven dispatcher
 * opens a single floating edit panel at a time (color, font, alignment, position or custom color),
 * or adds, deletes, resizes and moves the selected text. The closed-panel callback either sends
 * the user back to the text options panel or disposes the panels. Color, font, justification and
 * the size-button flags live on MyController, and the interface properties here pass straight
 * through to it. RenderImage copies that state onto the selected text box and redraws its layer,
 * and UpdatePanelButtons recomputes move and size availability after any change and refreshes
 * every open panel.
 */
namespace Velneto.PM.Views.ImageEdit
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.ApplicationBlocks.UIProcess;

    using Velneto.PM.AppObjects;
    using Velneto.PM.GUIComponents;
    using Velneto.PM.MIKEObjects;

    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.GreetingCard;
    using Velneto.RetailPlatform.Imaging.Common;
    using Velneto.RetailPlatform.Imaging.EditHelpers;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Imaging.Transforms;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Media;
    using Velneto.RetailPlatform.ProductSupport;
    using Velneto.RetailPlatform.SpecialtyProduct.Common;

    /// <summary>
    /// The greeting card composition: its text panel and the panels' interfaces.
    /// </summary>
    public partial class FormGreetingCardCompositionXL : KpkFormBaseXL, IKioskViewTransition,
        IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, IKioskNavigationPanelSettings, IDragWindowTarget, IMorePicturesPanel, ITextEditPanel, IEditPicturePanel, IProvideFontNameList
    {
        /// <summary>
        /// Sets the move and size flags first, then asks each open panel to refresh. The panels
        /// read those flags back through this form, so the order matters.
        /// </summary>
        private void UpdatePanelButtons()
        {
            // -1 means no layer is selected. A selected picture or background layer also falls
            // through to the else branch, which turns every move and size action off.
            if (CompositionEditor.SelectedLayerIndex != -1 &&
                this.SelectedEditableLayer is ILayeredTextBoxProperties)
            {
                // The editor writes through out parameters whether the selected layer can still
                // shift in each direction, straight into the backing fields.
                CompositionEditor.CanShiftSelectedLayer(out _moveUpEnabled, out _moveDownEnabled,
                    out _moveLeftEnabled, out _moveRightEnabled);
                MyController.SizeUpEnabled = CanEnlargeSelectedLayer();
                MyController.SizeDownEnabled = CanShrinkSelectedLayer();
            }
            else
            {
                _moveUpEnabled = false;
                _moveDownEnabled = false;
                _moveLeftEnabled = false;
                _moveRightEnabled = false;
                MyController.SizeDownEnabled = false;
                MyController.SizeUpEnabled = false;
            }
            // A panel field is null when that panel is not open, so only panels that are live get
            // refreshed.
            if (_colorPanel != null)
                _colorPanel.UpdateButtons();

            if (_alignmentPanel != null)
                _alignmentPanel.UpdateButtons();

            if (_fontPanel != null)
                _fontPanel.UpdateButtons();

            if (_textOptionsPanel != null)
                _textOptionsPanel.UpdateButtons();

            if (_positionPanel != null)
                _positionPanel.UpdateButtons();

            if (_editPicturePanel != null)
                _editPicturePanel.UpdateButtons();
        }

        #region IProvideFontNameList interface
        public List<string> FontNameList
        {
            get
            {
                return MyController.FontNameList;
            }
        }
        #endregion IProvideFontNameList interface

        #region IEditPicturePanel interface
        /// <summary>
        /// These lower-case members share the same controller flags that UpdatePanelButtons writes.
        /// A panel setting them therefore changes the text size buttons as well.
        /// </summary>
        public bool sizeUpEnabled
        {
            get { return MyController.SizeUpEnabled; }
            set { MyController.SizeUpEnabled = value; }
        }
        public bool sizeDownEnabled
        {
            get { return MyController.SizeDownEnabled; }
            set { MyController.SizeDownEnabled = value; }
        }
        #endregion IEditPicturePanel interface
        #region ITextEditPanel interface
        /// <summary>
        /// Called by an edit panel as it closes, passing the panel's type name. Page selection is
        /// re-enabled first. Closing a color, position, alignment or font sub-panel returns to the
        /// text options panel. Closing the options panel disposes all edit panels. Closing the
        /// pictures panel restores the prompt and clears the auto-popup flag so it does not open
        /// again on entry. Any other name only refreshes the form.
        /// </summary>
        public void editPanelClosedNamed(string name)
        {
            EnableAllPageSelectionButtons(true);
            switch (name)
            {
                case "FormMorePicturesPanelXL":
                    MessageTextKey = "FormMyGreetingsComposition.Message";
                    MyController.AutoPopupPicturesPanelOnEntry = false;
                    break;
                case "TextOptionsPanelXL":
                    DisposeEditPanels();
                    break;
                case "ColorSelectionPanel2XL":
                    ShowTextOptionsPanel();
                    break;
                case "PositionDialogXL":
                    ShowTextOptionsPanel();
                    break;
                case "AlignmentPanel2XL":
                    ShowTextOptionsPanel();
                    break;
                case "FontSelectionPanel2XL":
                    ShowTextOptionsPanel();
                    break;
                default:
                    break;
            }
            UpdateForm();
        }
        /// <summary>
        /// Clicks are ignored while the view is busy or the editor has no layers. defaultValue
        /// starts as the localized sample text. The color, font and custom color cases replace it
        /// with the selected text's caption so the panel previews real text.
        /// </summary>
        public void anybuttonclicked(string tag)
        {
            if (ViewBusy || CompositionEditor.LayerCount == 0)
                return;

            string defaultValue = _media.GetTextString("MyGreetings.YourText");
            switch (tag)
            {
                case "addText":
                    // Adding and deleting both ask for confirmation and drop the click if the user
                    // declines.
                    if (!ConfirmAddNewText())
                        return;
                    AddText();
                    break;
                case "editText":
                    {
                        // The layer to edit is remembered only when the card has text boxes.
                        // Editing on the card face is then ended before navigating to the separate
                        // text-edit view.
                        if (NumTextBoxes > 0)
                            this.CardFaceLayerIndex = CompositionEditor.SelectedLayerIndex;
                        LeavingForm();
                        EndEditOnCardFace(false);
                        this.MyController.NavigateEditText();
                        break;
                    }
                case "deleteText":
                    {
                        if (!ConfirmDeleteText())
                            return;
                        DeleteText();
                        break;
                    }
                case "textColor":
                    {
                        // Every panel-opening case except custom color disposes any open panel
                        // first, so only one of those panels is open at a time.
                        DisposeEditPanels();
                        if (this.SelectedEditableLayer is ILayeredTextBoxProperties)
                        {
                            // The controller's color is seeded from the selected text so the color
                            // panel opens on it.
                            this.MyController.CurrentColor = this.SelectedTextBox.TextColor;
                            defaultValue = this.SelectedTextBox.TextCaption;
                        }
                        List<System.Drawing.Color> colorValues = new List<System.Drawing.Color>();
                        // Collects the color of the first text box in each text hole on the
                        // current face, so the panel can offer colors already in use. For example,
                        // a face with a red and a blue text hole gives [red, blue]. Null holes and
                        // picture holes are skipped.
                        List<IProductInputHole> list = CurrentCardFace.Holes;
                        for (int i = 0; i < list.Count; i++)
                        {
                            IProductInputHole hole = list[i];
                            if (hole != null)
                            {
                                if (hole.IsForATextBlock)
                                {
                                    ITextBoxCollection bc = hole.Input as ITextBoxCollection;
                                    ITextBox t = bc[0];
                                    colorValues.Add(t.TextColor.Value);
                                }
                            }
                        }
                        // Every panel opened here uses the same fixed screen position. Setting
                        // Owner to this form keeps the panel above it.
                        _colorPanel = new ColorSelectionPanel2XL(this, colorValues,
                            defaultValue, false, false);
                        _colorPanel.Owner = this;
                        _colorPanel.Location = new Point(1480, 89);
                        // Buttons are refreshed before Show, with the new panel field already set,
                        // so the panel opens with current enabled states.
                        UpdatePanelButtons();
                        _colorPanel.Show();

                        break;
                    }
                case "textFont":
                    {
                        DisposeEditPanels();
                        if (this.SelectedEditableLayer is ILayeredTextBoxProperties)
                        {
                            // Prefers the caption the user set, then the suggested caption, and
                            // otherwise keeps the localized sample text. An empty string counts as
                            // not set in both checks.
                            if (this.SelectedTextBox.TextCaptionSet && this.SelectedTextBox.TextCaption != "")
                            {
                                defaultValue = this.SelectedTextBox.TextCaption;
                            }
                            else if (this.SelectedTextBox.SuggestedTextCaption != "")
                            {
                                defaultValue = this.SelectedTextBox.SuggestedTextCaption;
                            }
                        }
                        List<string> fontValues = new List<string>();

                        // Same scan as the color case, but collecting each text hole's first font
                        // name.
                        List<IProductInputHole> list = MyController.CurrentCardFace.Holes;
                        for (int i = 0; i < list.Count; i++)
                        {
                            IProductInputHole hole = list[i];
                            if (hole != null)
                            {
                                if (hole.IsForATextBlock)
                                {
                                    ITextBoxCollection bc = hole.Input as ITextBoxCollection;
                                    ITextBox t = bc[0];
                                    fontValues.Add(t.FontName);
                                }
                            }
                        }
                        _fontPanel = new FontSelectionPanel2XL(this, fontValues, defaultValue, false);
                        _fontPanel.Owner = this;
                        _fontPanel.Location = new Point(1480, 89);
                        UpdatePanelButtons();
                        _fontPanel.Show();
                        break;

                    }
                case "textAlignment":
                    {
                        DisposeEditPanels();

                        // When no text is selected, justification defaults to 3, which RenderImage
                        // maps to right alignment.
                        Velneto.RetailPlatform.Imaging.Common.TextJustification jus = new Velneto.RetailPlatform.Imaging.Common.TextJustification(3);
                        if (this.SelectedEditableLayer is ILayeredTextBoxProperties)
                        {
                            jus = this.SelectedTextBox.TextJustification;
                        }
                        _alignmentPanel = new AlignmentPanel2XL(this, jus, false);
                        _alignmentPanel.Owner = this;
                        _alignmentPanel.Location = new Point(1480, 89);
                        UpdatePanelButtons();
                        _alignmentPanel.Show();
                        break;
                    }
                case "textPosition":
                    {
                        DisposeEditPanels();
                        // The position panel is opened without a seed value.
                        _positionPanel = new PositionDialogXL(this, false);
                        _positionPanel.Owner = this;
                        _positionPanel.Location = new Point(1480, 89);
                        UpdatePanelButtons();
                        _positionPanel.Show();
                        break;
                    }
                case "customColor":
                    {
                        // Unlike the other panel cases, custom color leaves open panels in place
                        // and seeds from the controller's current color rather than from the text
                        // box.
                        if ((this.SelectedEditableLayer != null) && (this.SelectedEditableLayer is ILayeredTextBoxProperties))
                        {
                            defaultValue = this.SelectedTextBox.TextCaption;
                        }
                        _customColorPanel = new CustomColorSelectionPanel(this, this.MyController.CurrentColor, defaultValue);
                        _customColorPanel.Location = new Point(1480, 89);
                        _customColorPanel.Owner = this;
                        UpdatePanelButtons();
                        _customColorPanel.Show();
                        break;
                    }
                case "textLarger":
                    {
                        // Size and move actions change the selected layer in place and then
                        // refresh the buttons, since the layer may now sit at a limit.
                        TextLarger();
                        UpdatePanelButtons();
                        break;
                    }
                case "textSmaller":
                    {
                        TextSmaller();
                        UpdatePanelButtons();
                        break;
                    }
                case "moveLeft":
                    {
                        MoveLeft();
                        UpdatePanelButtons();
                        break;
                    }
                case "moveRight":
                    {
                        MoveRight();
                        UpdatePanelButtons();
                        break;
                    }
                case "moveUp":
                    {
                        MoveUp();
                        UpdatePanelButtons();
                        break;
                    }
                case "moveDown":
                    {
                        MoveDown();
                        UpdatePanelButtons();
                        break;
                    }
            }
        }
        /// <summary>
        /// Copies the controller's color, font and justification onto the selected text box, then
        /// redraws its layer at the editor's maximum size. If no image comes back and the font had
        /// just changed, the font is assumed to be the cause. The old font is then restored on both
        /// the box and the controller, and a modal alert is shown. A null image with an unchanged
        /// font leaves the layer as it was.
        /// </summary>
        public void RenderImage()
        {
            this.SelectedTextBox.TextColor = MyController.CurrentColor;

            string currentName = this.SelectedTextBox.TextFontName;
            bool drawingException = false;
            // The flag only records that the font is about to change. It matters only if rendering
            // then returns no image.
            if (!MyController.CurrentFont.Equals(currentName))
            {
                drawingException = true;
            }

            this.SelectedTextBox.TextFontName = MyController.CurrentFont;
            if (MyController.Justification2 != null)
            {
                // Justification values 1, 2 and 3 map to left, center and right. Any other value
                // leaves the horizontal alignment unchanged but is still stored as the
                // justification.
                switch (MyController.Justification2.Value)
                {
                    case 3:
                        {
                            this.SelectedTextBox.HorizontalAlignment = LayeredTextHorizontalAlignment.Right;
                            break;
                        }
                    case 1:
                        {
                            this.SelectedTextBox.HorizontalAlignment = LayeredTextHorizontalAlignment.Left;
                            break;
                        }
                    case 2:
                        {
                            this.SelectedTextBox.HorizontalAlignment = LayeredTextHorizontalAlignment.Center;
                            break;
                        }
                }
                    
                this.SelectedTextBox.TextJustification = MyController.Justification2;
            }

            Image img = this.SelectedEditableLayer.GetImageForEditor(this.EditorMaxSize);
            if (img != null)
            {
                this.CompositionEditor.SetLayerImage(this.CompositionEditor.SelectedLayerIndex, img, true);
            }
            else
            {
                if (drawingException)
                {
                    this.SelectedTextBox.TextFontName = currentName;
                    MyController.CurrentFont = currentName;
                    KioskMessageBoxXL message = new KioskMessageBoxXL();
                    message.Owner = this;
                    message.TextColor = Color.White;
                    message.LabelDatabaseKeys = "Common.OK";
                    message.ButtonDatabaseKeys = "Dialog.Button.OK";
                    message.MessageDatabaseKey = "FontSelectionDialog.Error";

                    message.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    // ShowDialog blocks until the alert is dismissed, and the box is disposed
                    // straight after.
                    message.ShowDialog();
                    message.Dispose();
                    message = null;
                }
            }
        }

        public System.Drawing.Color CurrentColor
        {
            get { return this.MyController.CurrentColor; }
            set { this.MyController.CurrentColor = value; }
        }

        public string CurrentFont
        {
            get { return this.MyController.CurrentFont; }
            set { this.MyController.CurrentFont = value; }
        }

        public TextJustification Justification2
        {
            get { return this.MyController.Justification2; }
            set { this.MyController.Justification2 = value; }
        }

        /// <summary>
        /// The getters of these index-based interface members return fixed values and their setters
        /// discard writes. Color, font and justification travel through the controller-backed
        /// properties above instead.
        /// </summary>
        public int CurrentColorNum
        {
            get { return 0; }
            set { return; }
        }

        public IEditParameter Justification
        {
            get { return null; }
            set { return; }
        }

        /// <summary>
        /// Fixed index ranges are reported: colors 0 to 15 and fonts 0 to 10.
        /// </summary>
        public int MaxColorNum
        {
            get { return 15; }
        }

        public int MinColorNum
        {
            get { return 0; }
        }

        public int MaxFontNum
        {
            get { return 10; }
        }

        public int MinFontNum
        {
            get { return 0; }
        }

        public int CurrentFontNum
        {
            get { return 0; }
            set { return; }
        }

        /// <summary>
        /// The location, limit and pan members all return 0 and ignore writes. Layer movement goes
        /// through the Move methods below.
        /// </summary>
        public double XLoc
        {
            get { return 0; }
            set { return; }
        }

        public double xLocation
        {
            get { return 0; }
            set { return; }
        }

        public double yLocation
        {
            get { return 0; }
            set { return; }
        }

        public double YLoc
        {
            get { return 0; }
            set { return; }
        }

        public double MaxX
        {
            get { return 0; }
            set { return; }
        }

        public double MinX
        {
            get { return 0; }
            set { return; }
        }

        public double MaxY
        {
            get { return 0; }
            set { return; }
        }

        public double MinY
        {
            get { return 0; }
            set { return; }
        }

        public double PanAmt
        {
            get { return 0; }
            set { return; }
        }

        public double maxXLoc
        {
            get { return 0; }
            set { return; }
        }

        public double minXLoc
        {
            get { return 0; }
            set { return; }
        }

        public double maxYLoc
        {
            get { return 0; }
            set { return; }
        }

        public double minYLoc
        {
            get { return 0; }
            set { return; }
        }

        /// <summary>
        /// Both caption members return an empty string and ignore writes.
        /// </summary>
        public string Caption
        {
            get { return ""; }
            set { ;}
        }

        public string CaptionSoFar
        {
            get { return ""; }
            set { return; }
        }

        /// <summary>
        /// GetLayerInfo fills the form's shared editorTag, x, y, scale and angle fields by
        /// reference. Adding 90 and taking the remainder wraps the angle, so 270 becomes 0. Editor
        /// errors are logged, not rethrown.
        /// </summary>
        public void RotateText()
        {
            try
            {
                CompositionEditor.GetLayerInfo(CompositionEditor.SelectedLayerIndex, ref editorTag, ref x, ref y, ref scale, ref angle);
                angle = (angle + 90.0) % 360.0;
                // The angle is applied only above index 0, so layer 0 and no selection (-1) are
                // never rotated.
                if (CompositionEditor.SelectedLayerIndex > 0)
                {
                    CompositionEditor.SetLayerAngle(CompositionEditor.SelectedLayerIndex, angle);
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error Rotating text {0}", ex.ToString());
            }
        }

        #region Layer movement and size functions
        /// <summary>
        /// Each method shifts the selected layer one editor step and refreshes the buttons, which
        /// can disable a direction once the layer reaches its limit.
        /// </summary>
        public void MoveDown()
        {
            CompositionEditor.ShiftSelectedLayer(Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.ShiftDirection.Down);
            UpdatePanelButtons();
        }

        public void MoveUp()
        {
            CompositionEditor.ShiftSelectedLayer(Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.ShiftDirection.Up);
            UpdatePanelButtons();
        }

        public void MoveRight()
        {
            CompositionEditor.ShiftSelectedLayer(Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.ShiftDirection.Right);
            UpdatePanelButtons();
        }

        public void MoveLeft()
        {
            CompositionEditor.ShiftSelectedLayer(Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.ShiftDirection.Left);
            UpdatePanelButtons();
        }
        #endregion Layer movement and size functions
        #endregion

        #region IMorePicturesPanel Interface
        /// <summary>
        /// Picture panel queries are passed by image index to the second controller.
        /// </summary>
        public bool IsVideoSource(int index)
        {
            return MyController2.IsVideoSource(index);
        }

        public bool IsVideoFrameExtractionSupported(int index)
        {
            return MyController2.IsVideoFrameExtractionSupported(index);
        }

        public bool IsVideoSelectable
        {
            get
            {
                return MyController2.IsVideoSelectable;
            }
        }


        public string VideoTime(int index)
        {
            return MyController2.VideoTime(index);
        }

        /// <summary>
        /// Leaves the form for frame extraction. It records the index as the initial display index
        /// and sets the flag that pops up the pictures panel when the user returns.
        /// </summary>
        public void ExtractVideoThumbnailClicked(int index)
        {
            LeavingForm(true);
            InitialDisplayImageIndex = index;
            MyController.AutoPopupPicturesPanelOnEntry = true;
            MyController2.ExtractVideoThumbnailClicked(index);
        }

        public int InitialDisplayImageIndex
        {
            get
            {
                return MyController2.InitialDisplayImageIndex;
            }
            set
            {
                MyController2.InitialDisplayImageIndex = value;
            }
        }

        #endregion IMorePicturesPanel Interface
    }
}
