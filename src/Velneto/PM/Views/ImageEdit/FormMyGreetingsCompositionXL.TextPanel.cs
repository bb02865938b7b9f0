/*
 * Handles the composition form's text and picture controls: the your text, text edit, your picture
 * and edit photo buttons either open a floating panel at one fixed screen point or hand control to
 * another screen through the controller. Before any hand-off, LeavingForm writes the edited
 * composite back into the image editor under the render lock, unhooks handlers, disposes the
 * panels and tears down the please-wait labels and timers. The text panels call back through
 * anybuttonclicked and editPanelClosedNamed. UpdatePanelButtons keeps the enabled state of the
 * size, move and panel buttons in step after each change. RenderImage pushes the controller's
 * color, font and justification into the selected text object and queues a preview redraw.
 */
namespace Velneto.PM.Views.ImageEdit
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.ApplicationBlocks.UIProcess;
    using Velneto.PM.GUIComponents;
    using Velneto.PM.GUIComponentsXL;
    using Velneto.PM.Views.Keyboards;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Imaging.Common;
    using Velneto.RetailPlatform.Imaging.EditHelpers;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.LayeredCompositeUtilities;

    /// <summary>
    /// The text and edit panel piece of the My Greetings composition: the your text, text edit, your picture and
    /// edit photo buttons, the text panels and their callbacks, leaving the form and the please wait message.
    /// </summary>
    public partial class FormMyGreetingsCompositionXL : KpkFormBaseXL, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, IKioskNavigationPanelSettings, IDragWindowTarget, IMorePicturesPanel, ITextEditPanel, IEditPicturePanel
    {
        #region Event Handlers

        /// <summary>
        /// Opens the picture edit panel for the current photo unless the view is busy; page
        /// selection is disabled and the editor's mouse mode set to None while the panel is open.
        /// </summary>
        private void imageButtonEditPhoto_Click(object sender, EventArgs e)
        {
            if (ViewBusy)
            {
                return;
            }
            EnableAllPageSelectionButtons(false);
            currentEditor.MouseMode = ImaCompositionEditor.EditMode.None;
            // Photo cards cannot delete the picture on their first page.
            string buttonList = "ZoomIn,ZoomOut,Rotate,DeletePictureButton,RetouchEditButton,PetEyeEditButton,RedEyeEditButton,SepiaEditButton,BritContEditButton,VibrancyEditButton,ColorAdjustEditButton,Enhancement";
            // The shorter list has eleven tags and the full one twelve; only the Photo and
            // PhotoFlat classes on page index 0 take the shorter one.
            if (MyController.CardClass == MGCHelper.CardClass.Photo || MyController.CardClass == MGCHelper.CardClass.PhotoFlat)
            {
                if (MyController.CurrentPage == 0)
                {
                    buttonList = "ZoomIn,ZoomOut,Rotate,RetouchEditButton,PetEyeEditButton,RedEyeEditButton,SepiaEditButton,BritContEditButton,VibrancyEditButton,ColorAdjustEditButton,Enhancement";
                }
            }
            // Splitting on commas gives one string tag per button, so "ZoomIn,ZoomOut" becomes two
            // entries.
            ArrayList buttonTags = new ArrayList(buttonList.Split(','));
            // The panel is built once and then reused, so its button tags come from the first
            // click; a later click on another page shows the panel with the list chosen on that
            // first click.
            if (_editPicturePanel == null)
            {
                _editPicturePanel = new FormEditPicturePanelXL(this, buttonTags);
            }
            _editPicturePanel.Owner = this;
            _editPicturePanel.Location = new Point(1480, 89);
            _editPicturePanel.Show();
        }

        private void imageButtonYourText_Click(object sender, EventArgs e)
        {
            yourText();
        }

        /// <summary>
        /// Chooses between the in-place text options panel and the add-text screen.
        /// </summary>
        private void yourText()
        {
            if (ViewBusy)
            {
                return;
            }
            // Holds the index of the first text layer whose suggested text is not read-only, or -1
            // while none has been found.
            int readOnlyLayer = -1;

            // When the selection is not a text object, every editor layer is scanned and the first
            // text layer with editable suggested text is selected; with text layers at 1 and 3
            // where layer 1 is read-only, layer 3 is chosen. If none qualifies, the selection is
            // left as it was.
            if (!(LayeredObject is ILayeredText))
            {
                for (int i = 0; i < currentEditor.LayerCount; i++)
                {
                    IEditableLayer eLayer = (IEditableLayer)currentEditor.GetLayerTag(i);
                    if (eLayer is ILayeredText)
                    {
                        MGCHelper.NodeInfo n = (MGCHelper.NodeInfo)((ILayeredObject)eLayer).ClientObj;
                        if (!n.textAttributes.SuggestedTextReadonly && readOnlyLayer == -1)
                        {
                            readOnlyLayer = i;
                        }
                    }
                }
                if (readOnlyLayer != -1)
                    currentEditor.SelectedLayerIndex = readOnlyLayer;

                // The controller's current layer follows the editor selection whether or not the
                // scan changed it.
                MyController.CurrentLayer = currentEditor.SelectedLayerIndex;
            }
            // Goes to the add-text screen for a Writable card on page index 0, when the composite
            // has no objects, or when a layer is still selected but the selected object is not
            // text; CurrentLayer is reset to -1 first. Otherwise the text options panel opens in
            // place.
            if ((MyController.CardClass == MGCHelper.CardClass.Writable && MyController.CurrentPage == 0) ||
                (LayeredComposite.LayeredObjectCount == 0 || ((currentEditor.SelectedLayerIndex != -1) && (!(LayeredObject is ILayeredText)))))
            {
                MyController.CurrentLayer = -1;
                transparentLabelMiscText.Hide();
                LeavingForm();
                MyController.NavigateAddText();
                return;
            }
            EnableAllPageSelectionButtons(false);
            ShowTextOptionsPanel();
        }

        /// <summary>
        /// Leaves for the text edit screen, first passing the selected layer to the controller.
        /// </summary>
        private void imageButtonTextEdit_Click(object sender, EventArgs e)
        {
            if (ViewBusy)
            {
                return;
            }

            // The selection is translated only when the editor holds exactly two more layers than
            // the composite has objects. With 3 objects, 5 editor layers and index 2 selected,
            // CurrentLayer becomes 1 before AddOneToCurrentLayer runs. Otherwise the controller's
            // current layer is left untouched.
            if ((LayeredComposite.LayeredObjectCount > 0) && (currentEditor.LayerCount == LayeredComposite.LayeredObjectCount + 2))
            {
                MyController.CurrentLayer = currentEditor.SelectedLayerIndex - 1;
                MyController.AddOneToCurrentLayer();
            }
            LeavingForm();
            MyController.NavigateEditText();
        }

        private void imageButtonAddPicture_Click(object sender, EventArgs e)
        {
            yourPicture();
        }

        /// <summary>
        /// With product items present, the more pictures panel opens over this form; with none, the
        /// form is left so the controller can fetch the user's pictures.
        /// </summary>
        private void yourPicture()
        {
            if (MyController.CurrentProductItems.Count > 0)
            {
                // The auto popup flag is cleared when the panel is shown here, and set only in the
                // else branch before leaving.
                MyController.AutoPopupPicturesPanelOnEntry = false;

                if (_morePicturesPanel == null)
                {
                    // The start index is half of InitialDisplayImageIndex by integer division, so
                    // 5 gives 2. The field is then reset to 0, and because the panel is built only
                    // once, this index applies only on first creation.
                    int index = InitialDisplayImageIndex / 2;
                    InitialDisplayImageIndex = 0;
                    _morePicturesPanel = new FormMorePicturesPanelXL(this, MyController.CurrentProductItems, index);
                    _morePicturesPanel.Owner = this;
                    _morePicturesPanel.setTitle = _media.GetTextString("MyGreetings.YourPhoto");
                    _morePicturesPanel.Location = new Point(1480, 89);
                }

                EnableAllPageSelectionButtons(false);
                _morePicturesPanel.Show();
                // While the panel is open the message line shows the more pictures text;
                // editPanelClosedNamed restores the normal message key when that panel closes.
                MessageTextKey = "FormMyGreetingsComposition.MessageMorePictures";
            }
            else
            {
                LeavingForm();
                MyController.AutoPopupPicturesPanelOnEntry = true;
                MyController.GetUserPictures();
            }
        }

        #endregion

        #region Leaving the form, please wait

        /// <summary>
        /// Leaves without disposing everything; see the overload.
        /// </summary>
        private void LeavingForm()
        {
            LeavingForm(false);
        }

        /// <summary>
        /// Ends this form's session. It runs before each navigation away in this code, so the
        /// editor holds the current composite when the next screen starts.
        /// </summary>
        private void LeavingForm(bool disposeEverything)
        {
            _formActive = false;
            if (Editor != null)
            {
                // The composite is written back through a BeginEdit/EndEdit pair with _renderLock
                // held for the whole exchange. The result of BeginEdit is used without a null
                // check, so it must be a LayeredCompositeHelper. When Editor is null the step is
                // skipped.
                lock (_renderLock)
                {
                    LayeredCompositeHelper lch = Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                    lch.LayeredComposite = LayeredComposite;
                    Editor.EndEdit(true);
                }
            }

            UnHookEventHandlers();
            // disposeEverything is passed straight on to DisposeEditPanels.
            DisposeEditPanels(disposeEverything);

            // The list is cleared while holding the list itself as the lock object.
            lock (_activePleaseWaitLabels)
            {
                _activePleaseWaitLabels.Clear();
            }

            // For PleaseWaitFlashTimer, assigning null stops, unhooks and disposes the timer
            // rather than only dropping the field.
            ImageHolePleaseWaitFlashTimer = null;
            PleaseWaitFlashTimer = null;

            transparentLabelMiscText.Hide();

            // Each image hole label is hidden, disposed, removed from Controls and its slot
            // cleared, then the array itself is dropped. A second LeavingForm call therefore finds
            // null and skips this block.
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

        /// <summary>
        /// Toggles the please-wait label on every tick; at the 500 ms interval, one show-and-hide
        /// cycle takes one second.
        /// </summary>
        private void _pleaseWaitFlashTimer_Tick(object sender, EventArgs e)
        {
            if (transparentLabelPleaseWait.Visible)
            {
                transparentLabelPleaseWait.Hide();
                return;
            }
            transparentLabelPleaseWait.Show();
        }

        /// <summary>
        /// Lazily created timer: the first read after a reset builds a new one that is already
        /// enabled, so merely reading the property starts the flashing.
        /// </summary>
        private System.Windows.Forms.Timer PleaseWaitFlashTimer
        {
            get
            {
                lock (this)
                {
                    if (_pleaseWaitFlashTimer == null)
                    {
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
                // Only a null assignment has any effect, and only when a timer exists; any other
                // value is ignored and the existing timer is kept.
                lock (this)
                {
                    if (value == null && _pleaseWaitFlashTimer != null)
                    {
                        _pleaseWaitFlashTimer.Stop();
                        // Removing the handler with a new delegate works because delegates to the
                        // same method and target compare equal.
                        _pleaseWaitFlashTimer.Tick -= new EventHandler(_pleaseWaitFlashTimer_Tick);
                        _pleaseWaitFlashTimer.Dispose();
                        _pleaseWaitFlashTimer = null;
                    }
                }
            }
        }

        /// <summary>
        /// Restarts the flash from a known phase: the old timer is discarded, the label is shown or
        /// hidden according to showFirst and its background refreshed, and the getter then builds a
        /// fresh enabled timer. With showFirst true, the label is visible for the first 500 ms.
        /// </summary>
        private void StartPreviewPleaseWaitMsg(bool showFirst)
        {
            PleaseWaitFlashTimer = null;
            if (showFirst)
            {
                transparentLabelPleaseWait.Show();
            }
            else
            {
                transparentLabelPleaseWait.Hide();
            }
            transparentLabelPleaseWait.RefreshBackground();
            PleaseWaitFlashTimer.Start();
        }

        /// <summary>
        /// _forceStartOver skips the base confirmation; the form is torn down only when leaving is
        /// confirmed.
        /// </summary>
        protected override bool VerifyStartOver()
        {
            bool leave = _forceStartOver || base.VerifyStartOver();
            if (leave)
            {
                LeavingForm();
            }
            return leave;
        }

        /// <summary>
        /// Going back always asks about discarding changes; on Continue, the media check is stopped
        /// before the form is left.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            bool leave = ShowDiscardChangesWarning();
            if (leave)
            {
                StopCheckingForMediaGone();
                LeavingForm();
            }
            return leave;
        }

        #endregion

        #region Dialogs

        /// <summary>
        /// Returns true only for button index 1, the Continue entry in ButtonDatabaseKeys; any
        /// other result keeps the user on this form.
        /// </summary>
        protected bool ShowDiscardChangesWarning()
        {
            KioskMessageBoxXL msgBox = new KioskMessageBoxXL();
            msgBox.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
            msgBox.LabelDatabaseKeys = "FormBatchSelectTN.BackupNo,FormBatchSelectTN.BackupYes";
            msgBox.AutoDismissButtonIndex = 0;
            msgBox.AutoDismissSeconds = 0;
            msgBox.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
            msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            msgBox.Owner = this;
            msgBox.ShowDialog();
            return (msgBox.ButtonPressed == 1);
        }

        /// <summary>
        /// Asks only when the current page already has suggested text areas; with zero it returns
        /// true without showing a dialog.
        /// </summary>
        protected bool ConfirmAddNewText()
        {
            if (MyController.SuggestedTextAreasOnCurrentPage > 0)
            {
                KioskMessageBoxXL msgBox = new KioskMessageBoxXL();
                msgBox.TopMost = true;
                msgBox.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
                msgBox.LabelDatabaseKeys = "Common.No,Common.Yes";
                msgBox.AutoDismissButtonIndex = 0;
                msgBox.AutoDismissSeconds = 0;
                msgBox.MessageDatabaseKey = "FormMyGreetingsComposition.ConfirmAddNewText";
                msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                msgBox.Owner = this;
                msgBox.ShowDialog();
                return (msgBox.ButtonPressed == 1);
            }
            return true;
        }

        /// <summary>
        /// Same dialog pattern as ConfirmAddNewText but always shown; the result is true only when
        /// Continue (index 1) is pressed.
        /// </summary>
        protected bool ConfirmDeleteText()
        {
            KioskMessageBoxXL msgBox = new KioskMessageBoxXL();
            msgBox.TopMost = true;
            msgBox.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
            msgBox.LabelDatabaseKeys = "Common.No,Common.Yes";
            msgBox.AutoDismissButtonIndex = 0;
            msgBox.AutoDismissSeconds = 0;
            msgBox.MessageDatabaseKey = "FormMyGreetingsComposition.ConfirmDeleteText";
            msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            msgBox.Owner = this;
            msgBox.ShowDialog();
            return (msgBox.ButtonPressed == 1);
        }

        #endregion

        #region Text panels

        /// <summary>
        /// The panel is created once at the shared panel location and then reused; the controller's
        /// enabled flags are refreshed every time before it is shown.
        /// </summary>
        private void ShowTextOptionsPanel()
        {
            if (_textOptionsPanel == null)
            {
                _textOptionsPanel = new TextOptionsPanelXL(this, true);
                _textOptionsPanel.Owner = this;
                _textOptionsPanel.Location = new Point(1480, 89);
            }
            // With no objects or a non-text selection, adding text is the only action left
            // enabled.
            if (LayeredComposite.LayeredObjectCount == 0 || !(LayeredObject is ILayeredText))
            {
                MyController.FontEnabled = false;
                MyController.ColorEnabled = false;
                MyController.SizeUpEnabled = false;
                MyController.SizeDownEnabled = false;
                MyController.AlignmentEnabled = false;
                MyController.PositionEnabled = false;
                MyController.AddTextEnabled = true;
                MyController.EditTextEnabled = false;
                MyController.DeleteTextEnabled = false;
            }
            else
            {
                // Each style flag is the inverse of the matching read-only attribute in the node's
                // text attributes.
                MGCHelper.NodeInfo n = (MGCHelper.NodeInfo)((ILayeredObject)LayeredObject).ClientObj;
                MyController.FontEnabled = !n.textAttributes.FontReadonly;
                MyController.ColorEnabled = !n.textAttributes.FontColorReadonly;
                if (n.textAttributes.FontSizeReadonly)
                {
                    MyController.SizeUpEnabled = false;
                    MyController.SizeDownEnabled = false;
                }
                else
                {
                    MyController.SizeUpEnabled = currentEditor.CanEnlargeSelectedLayer();
                    MyController.SizeDownEnabled = CanShrinkSelectedLayer();
                }
                MyController.AlignmentEnabled = !n.textAttributes.JustificationReadonly;
                MyController.PositionEnabled = !n.textAttributes.PositionReadonly;

                // Add, Edit, Delete
                MyController.AddTextEnabled = true;
                MyController.EditTextEnabled = true;
                MyController.DeleteTextEnabled = true;
                // Stationary cards on page index 0 keep edit but lose add and delete.
                if (MyController.CardClass == MGCHelper.CardClass.Stationary && MyController.CurrentPage == 0)
                {
                    MyController.AddTextEnabled = false;
                    MyController.DeleteTextEnabled = false;
                }
                if (MyController.CurrentPage == 3) // no suggested text allowed on page 4
                {
                    MyController.AddTextEnabled = false;
                    MyController.DeleteTextEnabled = false;
                }
            }
            // Recomputes the move and size flags from the editor and refreshes any open panels
            // before the options panel is shown.
            UpdatePanelButtons();
            _textOptionsPanel.Show();
        }

        private void TextLarger()
        {
            currentEditor.EnlargeSelectedLayer(ImaCompositionEditor.LayerAnchorPoint.Center);
        }

        private void TextSmaller()
        {
            currentEditor.ShrinkSelectedLayer(ImaCompositionEditor.LayerAnchorPoint.Center);
        }

        /// <summary>
        /// When a text layer is selected, the four move flags and the size flags are recomputed
        /// from the editor; otherwise all of them are turned off. Each panel that exists is then
        /// asked to refresh its buttons from these values, and panels not yet created are skipped.
        /// </summary>
        private void UpdatePanelButtons()
        {
            if (currentEditor.SelectedLayerIndex != -1 && LayeredObject is ILayeredText)
            {
                currentEditor.CanShiftSelectedLayer(out _moveUpEnabled, out _moveDownEnabled, out _moveLeftEnabled, out _moveRightEnabled);
                MyController.SizeUpEnabled = currentEditor.CanEnlargeSelectedLayer();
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
            if (_colorPanel != null)
            {
                _colorPanel.UpdateButtons();
            }
            if (_alignmentPanel != null)
            {
                _alignmentPanel.UpdateButtons();
            }
            if (_fontPanel != null)
            {
                _fontPanel.UpdateButtons();
            }
            if (_textOptionsPanel != null)
            {
                _textOptionsPanel.UpdateButtons();
            }
            if (_positionPanel != null)
            {
                _positionPanel.UpdateButtons();
            }
        }

        #endregion

        #region Edit Panel Helpers

        /// <summary>
        /// Panels toggle the size buttons through these properties; the values themselves live on
        /// the controller.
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

        /// <summary>
        /// Called by a panel when it closes, with the panel's name. Page selection is re-enabled
        /// for every name. Closing a style sub-panel returns to the text options panel, and closing
        /// the options panel disposes the edit panels. Unknown names do nothing more.
        /// </summary>
        public void editPanelClosedNamed(string name)
        {
            EnableAllPageSelectionButtons(true);
            switch (name)
            {
                case "FormMorePicturesPanel":
                    MessageTextKey = "FormMyGreetingsComposition.Message";
                    break;
                case "TextOptionsPanel":
                    DisposeEditPanels();
                    break;
                case "ColorSelectionPanel2":
                case "PositionDialog":
                case "AlignmentDialog":
                case "ColorSelectionDialog2":
                case "FontSelectionPanel2":
                    ShowTextOptionsPanel();
                    break;
            }
        }

        /// <summary>
        /// Callback for the text panels' button click events
        /// </summary>
        public void anybuttonclicked(string tag)
        {
            // Ignored while the view is busy, when nothing is selected, or when the editor has no
            // layers.
            if (ViewBusy)
            {
                return;
            }
            if (LayeredObject == null || currentEditor.LayerCount == 0)
            {
                return;
            }
            // Default sample text for the style panels; the selected object's caption replaces it
            // below where one applies.
            string text2Write = _media.GetTextString("MyGreetings.YourText");
            switch (tag)
            {
                case "addText":
                    if (ConfirmAddNewText())
                    {
                        // Same layer translation as imageButtonTextEdit_Click, done before leaving
                        // for the add-text screen.
                        if ((LayeredComposite.LayeredObjectCount > 0) && (currentEditor.LayerCount == LayeredComposite.LayeredObjectCount + 2))
                        {
                            MyController.CurrentLayer = currentEditor.SelectedLayerIndex - 1;
                            MyController.AddOneToCurrentLayer();
                        }
                        LeavingForm();
                        MyController.NavigateAddText();
                    }
                    break;
                case "editText":
                    if ((LayeredComposite.LayeredObjectCount > 0) && (currentEditor.LayerCount == LayeredComposite.LayeredObjectCount + 2))
                    {
                        MyController.CurrentLayer = currentEditor.SelectedLayerIndex - 1;
                        MyController.AddOneToCurrentLayer();
                    }
                    LeavingForm();
                    MyController.NavigateEditText();
                    break;
                case "deleteText":
                    {
                        if (!ConfirmDeleteText())
                        {
                            break;
                        }
                        // Only a text layer is removed; if the selected layer is any other kind,
                        // confirming does nothing.
                        IEditableLayer eLayer = (IEditableLayer)currentEditor.GetLayerTag(currentEditor.SelectedLayerIndex);
                        if (eLayer is ILayeredText)
                        {
                            currentEditor.RemoveLayer(currentEditor.SelectedLayerIndex, false);
                        }
                    }
                    break;
                case "textColor":
                    {
                        // Each style panel case first disposes the open edit panels, then builds a
                        // new panel on every click.
                        DisposeEditPanels();
                        if (LayeredObject is ILayeredText)
                        {
                            ILayeredText lot = LayeredObject as ILayeredText;
                            MyController.CurrentColor = lot.TextColor;
                            text2Write = lot.TextCaption;
                        }

                        // Collects one color per text object in composite order, keeping
                        // duplicates; two red texts and one blue give red, red, blue.
                        List<Color> colors = new List<Color>();
                        for (int i = 0; i < LayeredComposite.LayeredObjectCount; i++)
                        {
                            if (LayeredComposite.GetLayeredObject(i) is ILayeredText)
                            {
                                colors.Add(((ILayeredText)LayeredComposite.GetLayeredObject(i)).TextColor);
                            }
                        }

                        _colorPanel = new ColorSelectionPanel2XL(this, colors, text2Write, false, false);
                        _colorPanel.Owner = this;
                        _colorPanel.Location = new Point(1480, 89);
                        UpdatePanelButtons();
                        _colorPanel.Show();
                    }
                    break;
                case "textFont":
                    {
                        DisposeEditPanels();
                        if (LayeredObject is ILayeredText)
                        {
                            ILayeredText lot = LayeredObject as ILayeredText;
                            // The sample text prefers a set, non-empty caption, then a non-empty
                            // suggested caption, and otherwise keeps the default string.
                            if (lot.TextCaptionSet && lot.TextCaption != "")
                            {
                                text2Write = lot.TextCaption;
                            }
                            else if (lot.SuggestedTextCaption != "")
                            {
                                text2Write = lot.SuggestedTextCaption;
                            }
                        }
                        List<string> fonts = new List<string>();
                        for (int i = 0; i < LayeredComposite.LayeredObjectCount; i++)
                        {
                            if (LayeredComposite.GetLayeredObject(i) is ILayeredText)
                            {
                                fonts.Add(((ILayeredText)LayeredComposite.GetLayeredObject(i)).TextFontName);
                            }
                        }
                        _fontPanel = new FontSelectionPanel2XL(this, fonts, text2Write, false);
                        _fontPanel.Owner = this;
                        _fontPanel.Location = new Point(1480, 89);
                        UpdatePanelButtons();
                        _fontPanel.Show();
                    }
                    break;
                case "textAlignment":
                    {
                        DisposeEditPanels();
                        // This default justification is kept when the selection is not text.
                        TextJustification justification = new TextJustification(3);
                        if (LayeredObject is ILayeredText)
                        {
                            justification = ((ILayeredText)LayeredObject).TextJustification;
                        }
                        _alignmentPanel = new AlignmentPanel2XL(this, justification, false);
                        _alignmentPanel.Owner = this;
                        _alignmentPanel.Location = new Point(1480, 89);
                        UpdatePanelButtons();
                        _alignmentPanel.Show();
                    }
                    break;
                case "textPosition":
                    DisposeEditPanels();
                    _positionPanel = new PositionDialogXL(this, false);
                    _positionPanel.Owner = this;
                    _positionPanel.Location = new Point(1480, 89);
                    UpdatePanelButtons();
                    _positionPanel.Show();
                    break;
                // Unlike the other panels, the custom color panel opens without disposing the
                // others and starts from the controller's current color.
                case "customColor":
                    if (LayeredObject is ILayeredText)
                    {
                        text2Write = ((ILayeredText)LayeredObject).TextCaption;
                    }
                    _customColorPanel = new CustomColorSelectionPanel(this, MyController.CurrentColor, text2Write);
                    _customColorPanel.Location = new Point(1480, 89);
                    _customColorPanel.Owner = this;
                    UpdatePanelButtons();
                    _customColorPanel.Show();
                    break;
                // Size and move actions change the selected layer, so the enabled flags are
                // recomputed from the editor right after each one.
                case "textLarger":
                    TextLarger();
                    UpdatePanelButtons();
                    break;
                case "textSmaller":
                    TextSmaller();
                    UpdatePanelButtons();
                    break;
                case "moveLeft":
                    MoveLeft();
                    UpdatePanelButtons();
                    break;
                case "moveRight":
                    MoveRight();
                    UpdatePanelButtons();
                    break;
                case "moveUp":
                    MoveUp();
                    UpdatePanelButtons();
                    break;
                case "moveDown":
                    MoveDown();
                    UpdatePanelButtons();
                    break;
            }
        }

        /// <summary>
        /// Re-draws the preview
        /// </summary>
        public void RenderImage()
        {
            // Builds a region from the selected text object's location and composed size, for use
            // in the alignment step.
            LayeredText lot = LayeredObject as LayeredText;
            Roi partialLayer = new Roi(((LayeredObjectBase)lot).XLocation, ((LayeredObjectBase)lot).YLocation, ((LayeredResizableObject)lot).ComposedWidth, ((LayeredResizableObject)lot).ComposedHeight);

            // Applies the controller's color and font, then the alignment derived from the region,
            // then the controller's justification. Any exception is logged, and the preview is
            // still queued.
            try
            {
                ((ILayeredText)LayeredObject).TextColor = MyController.CurrentColor;
                ((ILayeredText)LayeredObject).TextFontName = MyController.CurrentFont;
                ((ILayeredTextHelper)LayeredObject).SetTextAlignmentToJustification(partialLayer);
                ((ILayeredText)LayeredObject).TextJustification = MyController.Justification2;
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error in Render Image setting the color, font and justifcation on layered composite {0}", ex.ToString());
            }

            // BeginInvoke posts RenderPreview to this form's message queue, so it runs on the UI
            // thread after the current call returns.
            BeginInvoke(new MethodInvoker(RenderPreview));
        }

        /// <summary>
        /// Pass-throughs to the controller, so the panels read and write the same color and font
        /// values the controller holds.
        /// </summary>
        public Color CurrentColor
        {
            get { return MyController.CurrentColor; }
            set { MyController.CurrentColor = value; }
        }

        public string CurrentFont
        {
            get { return MyController.CurrentFont; }
            set { MyController.CurrentFont = value; }
        }

        #endregion
    }
}
