/*
 * Handles the text side of the greeting card composition form. Text buttons either navigate away
 * from the form or open one of several floating panels: options, color, font, alignment, position
 * or custom color. The choices those panels leave in the controller are then applied back onto the
 * selected text layer. Panels report back through anybuttonclicked with a string tag and through
 * editPanelClosedNamed with their own name, and UpdatePanelButtons refreshes every open panel
 * after each change. Every navigation path here calls LeavingForm first, which unhooks handlers,
 * disposes the panels and removes the flashing please-wait labels and timers. Many interface
 * members simply pass through to MyController or MyController2.
 */
namespace Velneto.PM.Views.ImageEdit
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Text;
    using System.Threading;
    using System.Windows.Forms;
    using Microsoft.ApplicationBlocks.UIProcess;

    using Velneto.PM.AppObjects;
    using Velneto.PM.CommonForms;
    using Velneto.PM.GUIComponents;
    using Velneto.PM.MIKEObjects;
    using Velneto.PM.Views.Preview;
    using Velneto.PM.Views.SelectionViews;
    using Velneto.PM.Views.Keyboards;

    using Velneto.RetailPlatform;
    using Velneto.RetailPlatform.AutoPageLayout;
    using Velneto.RetailPlatform.BusinessObjects;
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.ContentAccessor;
    using Velneto.RetailPlatform.ContentServiceClient;
    using Velneto.RetailPlatform.DestinationSupport;
    using Velneto.RetailPlatform.Device;
    using Velneto.RetailPlatform.Imaging.Common;
    using Velneto.RetailPlatform.Imaging.EditHelpers;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Imaging.Transforms;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Media;
    using Velneto.RetailPlatform.NGLU;
    using Velneto.RetailPlatform.PhotoBook;
    using Velneto.RetailPlatform.ProductSupport;
    using Velneto.RetailPlatform.SpecialtyProduct.Common;
    using Velneto.RetailPlatform.ShoppingCart;

    using EpxCropCalculatorLib;
    using ImxNopOperationCtrlLib;
    using ImxReOrientOperationCtrlLib;

    public partial class FormGreetingCardComposition : KpkFormBase, IMorePicturesPanel, 
        IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, 
        IKioskNavigationPanelSettings, IDragWindowTarget, 
        ITextEditPanel, IEditPicturePanel, IProvideFontNameList
    {
     /// <summary>
     /// Entry point for the "your text" action. When an image hole is selected, it first moves the
     /// editor selection to the first text hole whose suggested text is editable. It then picks one
     /// of three outcomes: writable text layers go to their own screen, the card gets new text
     /// directly, or the text options panel opens with page switching disabled.
     /// </summary>
     private void yourText()
        {
            // Ignore the action while the view is busy, as the other entry points here do.
            if (ViewBusy)
                return;

            // n stays -1 until a candidate is found, and the n == -1 test keeps only the first
            // match. For holes [image, text with read-only suggestion, editable text], n ends at
            // 2.
            int n = -1;
            if (SelectedInputHole != null && SelectedInputHole.IsForAnImage)
            {
                List<IProductInputHole> list = CurrentCardFace.Holes;

                for (int i = 0; i < list.Count; i++)
                {
                    IProductInputHole hole = list[i];
                    if (hole != null)
                    {
                        if (hole.IsForATextBlock)
                        {
                            // Only the first text box of each text block is checked for a
                            // read-only suggestion.
                            ITextBoxCollection bc = hole.Input as ITextBoxCollection;
                            ITextBox t = bc[0];
                            if (!t.SuggestedTextReadOnly && n == -1)
                                n = i;
                        }
                    }
                }

                if (n != -1)
                {
                    // Passes 0 and the hole's position in the face's Holes list; the checks below
                    // then use whatever selection the editor reports after this call.
                    CompositionEditor.SelectLayerContentHole(0, n);
                }
            }

            // Writable text layers are edited on a separate screen, so the form is torn down
            // before navigating there.
            if (this.SelectedEditableLayer != null && this.SelectedEditableLayer is IEditableWritableTextLayer)
            {
                this.LeavingForm();
                this.MyController.NavigateAddWriteableText(this.SelectedEditableLayer);
            }
            else if (NumTextBoxes == 0 || ((CompositionEditor.SelectedLayerIndex != -1) &&
                (SelectedInputHole != null) && (!SelectedInputHole.IsForATextBlock) &&
                (CurrentCardFace.SafeRegions.Count > 0)))
            {
                // Reached when the card has no text yet, or when a layer is selected, that layer's
                // hole holds an image rather than text, and the face has a safe region. For
                // example, NumTextBoxes 2 with an image hole selected on a face with one safe
                // region still adds new text.
                AddText();
            }
            else
            {
                // Page buttons stay disabled while the options panel is up; editPanelClosedNamed
                // turns them back on when any panel closes.
                EnableAllPageSelectionButtons(false);
                ShowTextOptionsPanel();
            }
        }

        /// <summary>
        /// Edit button handler. Writable text layers go to the writable text screen, traditional
        /// text boxes end the card-face edit and go to the text editor, and any other layer is only
        /// logged.
        /// </summary>
        private void imageButtonTextEdit_Click(object sender, EventArgs e)
        {
            if (ViewBusy)
                return;

            if (this.SelectedEditableLayer != null && this.SelectedEditableLayer is IEditableWritableTextLayer)
            {
                this.LeavingForm();
                this.MyController.NavigateAddWriteableText(this.SelectedEditableLayer);
            }
            //"edit a text" codepath
            else if (this.SelectedEditableLayer != null && this.SelectedEditableLayer is ILayeredTextBoxProperties)
            {
                this.LeavingForm();
                // The card-face edit ends after LeavingForm has unhooked handlers and before
                // navigation, the same order the editText tag uses in anybuttonclicked.
                this.EndEditOnCardFace(false);
                this.MyController.NavigateEditText();
            }
            else
            {
                _logger.LogErr("Unexpected => IEditableLayer is not for a writable textbox or a traditional textbox");
            }
        }

        /// <summary>
        /// Default teardown passes false on to DisposeEditPanels; VerifyPrevious and
        /// ExtractVideoThumbnailClicked use the true overload instead.
        /// </summary>
        private void LeavingForm()
        {
            LeavingForm(false);
        }

        /// <summary>
        /// Tears down the form's transient UI before it is left. It marks the form inactive,
        /// unhooks handlers, disposes the edit panels, then stops and removes every flashing
        /// please-wait label.
        /// </summary>
        private void LeavingForm(bool disposeEverything)
        {
            _formActive = false;
            UnHookEventHandlers();
            DisposeEditPanels(disposeEverything);
            
            // Clearing happens inside a lock on the list itself, so it is serialized with any
            // other code that locks the same list.
            lock (_activePleaseWaitLabels)
            {
                _activePleaseWaitLabels.Clear();
            }

            // Assigning null is what stops, unhooks and disposes each timer; see the
            // PleaseWaitFlashTimer setter.
            ImageHolePleaseWaitFlashTimer = null;
            PleaseWaitFlashTimer = null;
            transparentLabelMiscText.Hide();

            // Each image-hole label is hidden, disposed and taken off the form, then the array
            // itself is dropped, so a later call skips this block.
            if (_imageHolePleaseWaitLabels != null)
            {
                for (int i = 0; i < _imageHolePleaseWaitLabels.Length; i++)
                {
                    _imageHolePleaseWaitLabels[i].Visible = false;
                    _imageHolePleaseWaitLabels[i].Dispose();
                    Controls.Remove(_imageHolePleaseWaitLabels[i]);
                    _imageHolePleaseWaitLabels[i] = null;
                }
                _imageHolePleaseWaitLabels = null;
            }
        }

        /// <summary>
        /// Toggles visibility on each tick; with the 500 ms interval the label shows for half a
        /// second, then hides for half a second.
        /// </summary>
        private void _pleaseWaitFlashTimer_Tick(object sender, EventArgs e)
        {
            if (transparentLabelPleaseWait.Visible)
                transparentLabelPleaseWait.Hide();
            else
                transparentLabelPleaseWait.Show();
        }
        /// <summary>
        /// Lazily created timer: reading the property builds, hooks and enables a new timer when
        /// none exists, so merely reading it starts the flashing. The setter acts only on null,
        /// stopping, unhooking and disposing the current timer; any non-null value is ignored. Both
        /// sides lock on the form instance.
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
                lock (this)
                {
                    if (value == null && _pleaseWaitFlashTimer != null)
                    {
                        _pleaseWaitFlashTimer.Stop();
                        // Removal matches the handler added in the getter, because delegates for
                        // the same method and target compare equal.
                        _pleaseWaitFlashTimer.Tick -= new EventHandler(_pleaseWaitFlashTimer_Tick);
                        _pleaseWaitFlashTimer.Dispose();
                        _pleaseWaitFlashTimer = null;
                    }
                }
            }
        }
        /// <summary>
        /// Restarts the flashing. Assigning null disposes any running timer, and the label starts
        /// visible or hidden as asked and is raised above other controls. The getter then creates a
        /// fresh enabled timer before Start. With showFirst true, the first tick at 500 ms hides
        /// the label.
        /// </summary>
        private void StartPreviewPleaseWaitMsg(bool showFirst)
        {
            PleaseWaitFlashTimer = null;
            if (showFirst)
                transparentLabelPleaseWait.Show();
            else
                transparentLabelPleaseWait.Hide();
            transparentLabelPleaseWait.BringToFront();
            transparentLabelPleaseWait.RefreshBackground();
            PleaseWaitFlashTimer.Start();
        }
        /// <summary>
        /// _forceStartOver skips the base class confirmation. Either way, a confirmed start-over
        /// ends the card-face edit before tearing down the form.
        /// </summary>
        protected override bool VerifyStartOver()
        {
            bool verify = false;
            if (_forceStartOver)
            {
                verify = true;
            }
            else
            {
                verify = base.VerifyStartOver();
            }
           
            if (verify)
            {
                EndEditOnCardFace(false);
                LeavingForm();
            }
            return verify;
        }

        /// <summary>
        /// Going back asks the discard-changes question instead of the base confirmation. On
        /// Continue it also stops the media-gone check and tears down with the true flag.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            bool verify = ShowDiscardChangesWarning();
            if (verify)
            {
                EndEditOnCardFace(false);
                StopCheckingForMediaGone();
                LeavingForm(true);
            }
            return verify;
        }

        /// <summary>
        /// Shows a modal kiosk dialog with Cancel at index 0 and Continue at index 1. It returns
        /// true only when button 1 was pressed, so any other result, including auto-dismissal to
        /// button 0, counts as no.
        /// </summary>
        protected bool ShowDiscardChangesWarning()
        {
            KioskMessageBox message = new KioskMessageBox();
            message.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
            message.LabelDatabaseKeys = "FormBatchSelectTN.BackupNo,FormBatchSelectTN.BackupYes";
            message.AutoDismissButtonIndex = 0;            
            message.AutoDismissSeconds = 0;
            message.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
            message.BackgroundDatabaseKey = "Dialog.Background.Alert";
            message.Owner = this;
            message.ShowDialog();            
            return message.ButtonPressed == 1;
        }

        /// <summary>
        /// Asks only when the card already has text; with NumTextBoxes 0 it returns true without
        /// showing a dialog. Index 1 (Yes) confirms.
        /// </summary>
        protected bool ConfirmAddNewText()
        {
            if (NumTextBoxes > 0)
            {
                KioskMessageBox message = new KioskMessageBox();
                message.TopMost = true;
                message.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
                message.LabelDatabaseKeys = "Common.No,Common.Yes";
                message.AutoDismissButtonIndex = 0;
                message.AutoDismissSeconds = 0;
                message.MessageDatabaseKey = "FormMyGreetingsComposition.ConfirmAddNewText";
                message.BackgroundDatabaseKey = "Dialog.Background.Alert";
                message.Owner = this;
                message.ShowDialog();
                if (message.ButtonPressed == 1)
                {
                    return true;
                }
                return false;
            }
            else
                return true;
        }
        /// <summary>
        /// Same dialog shape as ConfirmAddNewText but always shown, with the delete message; only
        /// index 1 confirms.
        /// </summary>
        protected bool ConfirmDeleteText()
        {
            KioskMessageBox message = new KioskMessageBox();
            message.TopMost = true;
            message.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
            message.LabelDatabaseKeys = "Common.No,Common.Yes";
            message.AutoDismissButtonIndex = 0;
            message.AutoDismissSeconds = 0;
            message.MessageDatabaseKey = "FormMyGreetingsComposition.ConfirmDeleteText";
            message.BackgroundDatabaseKey = "Dialog.Background.Alert";
            message.Owner = this;
            message.ShowDialog();
            if (message.ButtonPressed == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates the options panel once and reuses it, then sets every controller enable flag
        /// before showing it. Without a selected traditional text layer, only Add Text can be on,
        /// and only when the face has a safe region. With one, each formatting button follows the
        /// matching read-only flag of the hole's first text box.
        /// </summary>
        private void ShowTextOptionsPanel()
        {
            if (_textOptionsPanel == null)
            {
                _textOptionsPanel = new TextOptionsPanel(this, true);
                _textOptionsPanel.Owner = this;
            }
            if (NumTextBoxes == 0 || !(this.SelectedEditableLayer is ILayeredTextBoxProperties))
            {
                MyController.FontEnabled = false;
                MyController.ColorEnabled = false;
                MyController.SizeUpEnabled = false;
                MyController.SizeDownEnabled = false;
                MyController.AlignmentEnabled = false;
                MyController.PositionEnabled = false;

                // Add Text needs at least one safe region on the current face.
                if (CurrentCardFace.SafeRegions.Count > 0)
                    MyController.AddTextEnabled = true;
                else
                    MyController.AddTextEnabled = false;
                MyController.EditTextEnabled = false;
                MyController.DeleteTextEnabled = false;
            }
            else
            {
                // Formatting flags come from the first text box in the selected hole's collection.
                ITextBoxCollection bc = SelectedInputHole.Input as ITextBoxCollection;
                ITextBox t = bc[0];
                MyController.FontEnabled = !t.FontNameReadOnly;
                MyController.ColorEnabled = !t.TextColorReadOnly;
                MyController.SizeDownEnabled = !t.FontSizeReadOnly;
                MyController.SizeUpEnabled = !t.FontSizeReadOnly;
                MyController.AlignmentEnabled = !t.JustificationReadOnly;

                //Position
                if (this.SelectedEditableLayer != null &&
                    (this.SelectedEditableLayer.Rotatability == Rotatability.NotAllowed) &&
                    (this.SelectedEditableLayer.Movability == Movability.AnchoredXY))
                {
                    MyController.PositionEnabled = false;
                }
                else
                {
                    MyController.PositionEnabled = true;
                }
                if (CurrentCardFace.SafeRegions.Count > 0)
                    MyController.AddTextEnabled = true;
                else
                    MyController.AddTextEnabled = false;
                MyController.EditTextEnabled = true;
                MyController.DeleteTextEnabled = true;
                // Add and Delete are then turned off on face 0 of stationary cards and on face 3
                // of any card, overriding the safe-region result above.
                if (MyController.CardClass == MGCHelper.CardClass.Stationary && CurrentFaceIndex == 0)
                {
                    MyController.AddTextEnabled = false;
                    MyController.DeleteTextEnabled = false;
                }
                if (CurrentFaceIndex == 3)
                {
                    MyController.AddTextEnabled = false;
                    MyController.DeleteTextEnabled = false;
                }
            }
            // UpdatePanelButtons replaces the size flags with CanEnlarge/CanShrink when a text
            // layer is selected. The size buttons therefore end up reflecting whether the layer
            // can grow or shrink, not the FontSizeReadOnly flags set above.
            UpdatePanelButtons();
            _textOptionsPanel.Show();
        }

        /// <summary>
        /// Recomputes the move and size enable flags from the composition editor, then asks each
        /// panel that currently exists to refresh its buttons. With no selected layer (index -1) or
        /// a non-text layer, all four moves and both size changes are disabled.
        /// </summary>
        private void UpdatePanelButtons()
        {
            if (CompositionEditor.SelectedLayerIndex != -1 &&
                this.SelectedEditableLayer is ILayeredTextBoxProperties)
            {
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
        /// Lower-case interface members backed by the same controller flags that
        /// ShowTextOptionsPanel and UpdatePanelButtons set.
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
        /// Called with its name by a panel as it closes, and page buttons are re-enabled first. The
        /// color, position, alignment and font panels reopen the options panel so the user returns
        /// there. Closing the options panel itself disposes the panels. Closing the pictures panel
        /// restores the standard message and clears the auto-popup flag that
        /// ExtractVideoThumbnailClicked sets. Unknown names only refresh the form.
        /// </summary>
        public void editPanelClosedNamed(string name)
        {
            EnableAllPageSelectionButtons(true);
            switch (name)
            {
                case "FormMorePicturesPanel":
                    MessageTextKey = "FormMyGreetingsComposition.Message";
                    MyController.AutoPopupPicturesPanelOnEntry = false;
                    break;
                case "TextOptionsPanel":
                    DisposeEditPanels();
                    break;
                case "ColorSelectionPanel2":
                    ShowTextOptionsPanel();
                    break;
                case "PositionDialog":
                    ShowTextOptionsPanel();
                    break;
                case "AlignmentDialog":
                    ShowTextOptionsPanel();
                    break;
                case "ColorSelectionDialog2":
                    ShowTextOptionsPanel();
                    break;
                case "FontSelectionPanel2":
                    ShowTextOptionsPanel();
                    break;
                default:
                    break;
            }
            UpdateForm();
        }
        /// <summary>
        /// Dispatch point for the text panels' buttons, keyed by tag; nothing happens while busy or
        /// when the editor has no layers. defaultValue starts as the localized "your text" string,
        /// and some cases replace it with the selected box's caption as the sample text handed to a
        /// panel.
        /// </summary>
        public void anybuttonclicked(string tag)
        {
            if (ViewBusy || CompositionEditor.LayerCount == 0)
                return;

            string defaultValue = _media.GetTextString("MyGreetings.YourText");
            switch (tag)
            {
                case "addText":
                    // Cancel leaves the card unchanged; with no text yet, the confirmation passes
                    // without a dialog.
                    if (!ConfirmAddNewText())
                        return;
                    AddText();
                    break;
                case "editText":
                    {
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
                        // The color panel replaces any open panel and receives the first text box
                        // color of every text hole on the face, in hole order.
                        DisposeEditPanels();
                        if (this.SelectedEditableLayer is ILayeredTextBoxProperties)
                        {
                            // The selected text's color becomes the controller's current color, so
                            // the panel opens on it.
                            this.MyController.CurrentColor = this.SelectedTextBox.TextColor;
                            defaultValue = this.SelectedTextBox.TextCaption;
                        }
                        List<System.Drawing.Color> colorValues = new List<System.Drawing.Color>();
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
                        _colorPanel = new ColorSelectionPanel2(this, colorValues,
                            defaultValue, false, false);
                        _colorPanel.Owner = this;
                        // Runs after _colorPanel is assigned, so the new panel is included in the
                        // refresh; the other panel cases follow the same order.
                        UpdatePanelButtons();
                        _colorPanel.Show();

                        break;
                    }
                case "textFont":
                    {
                        DisposeEditPanels();
                        if (this.SelectedEditableLayer is ILayeredTextBoxProperties)
                        {
                            // Caption preference: a set, non-empty caption wins, then a non-empty
                            // suggested caption, otherwise the localized default.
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

                        // Collects the font of every text hole's first text box, duplicates
                        // included, in hole order.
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
                        _fontPanel = new FontSelectionPanel2(this, fontValues, defaultValue, false);
                        _fontPanel.Owner = this;
                        UpdatePanelButtons();
                        _fontPanel.Show();
                        break;

                    }
                case "textAlignment":
                    {
                        DisposeEditPanels();

                        // The default of 3 is what RenderImage maps to right alignment; the
                        // selected text's justification replaces it.
                        Velneto.RetailPlatform.Imaging.Common.TextJustification jus = new Velneto.RetailPlatform.Imaging.Common.TextJustification(3);
                        if (this.SelectedEditableLayer is ILayeredTextBoxProperties)
                        {
                            jus = this.SelectedTextBox.TextJustification;
                        }
                        _alignmentPanel = new AlignmentPanel2(this, jus, false);
                        _alignmentPanel.Owner = this;
                        UpdatePanelButtons();
                        _alignmentPanel.Show();
                        break;
                    }
                case "textPosition":
                    {
                        DisposeEditPanels();
                        _positionPanel = new PositionDialog(this, false);
                        _positionPanel.Owner = this;
                        UpdatePanelButtons();
                        _positionPanel.Show();
                        break;
                    }
                case "customColor":
                    {
                        // Unlike the other panel cases, this one opens without disposing the
                        // current panels. It appears at a fixed screen position and starts from
                        // the controller's current color.
                        if ((this.SelectedEditableLayer != null) && (this.SelectedEditableLayer is ILayeredTextBoxProperties))
                        {
                            defaultValue = this.SelectedTextBox.TextCaption;
                        }
                        _customColorPanel = new CustomColorSelectionPanel(this, this.MyController.CurrentColor, defaultValue);
                        _customColorPanel.Location = new Point(1017, 46);
                        _customColorPanel.Owner = this;
                        UpdatePanelButtons();
                        _customColorPanel.Show();
                        break;
                    }
                case "textLarger":
                    {
                        // Size and move actions change the selected layer directly, then refresh
                        // the enable flags, since a step can reach a limit.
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
        /// Applies the controller's current color, font and justification to the selected text box,
        /// then redraws its layer. If the layer renders as null after a font change, the old font
        /// is restored in both the text box and the controller and an error dialog is shown. A null
        /// image with an unchanged font leaves the editor image as it was.
        /// </summary>
        public void RenderImage()
        {
            this.SelectedTextBox.TextColor = MyController.CurrentColor;

            string currentName = this.SelectedTextBox.TextFontName;
            bool drawingException = false;
            // drawingException records whether the font is changing, because only a font change is
            // rolled back after a failed render.
            if (!MyController.CurrentFont.Equals(currentName))
            {
                drawingException = true;
            }

            this.SelectedTextBox.TextFontName = MyController.CurrentFont;
            if (MyController.Justification2 != null)
            {
                // 1 maps to left, 2 to center and 3 to right. Any other value leaves
                // HorizontalAlignment unchanged but is still stored as the justification below.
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

            // Rendered at the editor's maximum size; on success the bitmap replaces the selected
            // layer's image.
            Image img = this.SelectedEditableLayer.GetImageForEditor(this.EditorMaxSize);
            if (img != null)
            {
                this.CompositionEditor.SetLayerImage(this.CompositionEditor.SelectedLayerIndex, img, true);
            }
            else
            {
                if (drawingException)
                {
                    // Both copies are rolled back so the controller and the text box agree on the
                    // font the layer still renders with.
                    this.SelectedTextBox.TextFontName = currentName;
                    MyController.CurrentFont = currentName;
                    KioskMessageBox message = new KioskMessageBox();
                    message.Owner = this;
                    message.TextColor = Color.White;
                    message.LabelDatabaseKeys = "Common.OK";
                    message.ButtonDatabaseKeys = "Dialog.Button.OK";
                    message.MessageDatabaseKey = "FontSelectionDialog.Error";

                    message.BackgroundDatabaseKey = "Dialog.Background.Alert";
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
        /// Adds 90 degrees to the selected layer's angle, wrapping at 360, so 270 becomes 0.
        /// GetLayerInfo fills the editorTag, x, y, scale and angle fields by reference. The new
        /// angle is applied only when the selected index is above 0, so layer 0 and no selection
        /// (-1) are left as they are. Any exception is logged and swallowed.
        /// </summary>
        public void RotateText()
        {
            try
            {
                CompositionEditor.GetLayerInfo(CompositionEditor.SelectedLayerIndex, ref editorTag, ref x, ref y, ref scale, ref angle);
                angle = (angle + 90.0) % 360.0;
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
        /// Each move shifts the selected layer one step in the editor, then refreshes the enable
        /// flags, which CanShiftSelectedLayer turns off at a limit.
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
        /// Video queries for the pictures panel are answered by MyController2.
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
        /// Tears the form down with the true flag, stores the index and sets
        /// AutoPopupPicturesPanelOnEntry before handing off to MyController2. editPanelClosedNamed
        /// clears that flag when FormMorePicturesPanel closes.
        /// </summary>
        public void ExtractVideoThumbnailClicked(int index)
        {
            LeavingForm(true);
            InitialDisplayImageIndex = index;
            MyController.AutoPopupPicturesPanelOnEntry = true;
            MyController2.ExtractVideoThumbnailClicked(index);
        }

        /// <summary>
        /// Reads and writes go straight through to MyController2.
        /// </summary>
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
