/*
 * Handles the WPF composition editor for the card editing screen: it reacts to the editor's
 * layer-change events, keeps the selected editable layer and hole geometry in step with the
 * editor, and drives the text-editing tray, keyboard and profanity checks.
 * ResetWPFImaCompositionEditor rebuilds the editor from the current card face, re-attaches the
 * LayerChanged handler, and picks a hole to select. Small card face refreshes are deferred through
 * a SystemIdle DispatcherTimer. FinishRefreshSmallCardFace then ends the current layer edit and
 * re-adds the selected text input as a fresh editor layer. Flags such as _skipOpenKeyboard,
 * _skipCollapseEditPanel and _skipProfanityDialog are set by one step and read by a later handler,
 * so the order of calls matters.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Velneto.MITETEC.Helpers;
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.Calendar;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Color = System.Windows.Media.Color;
using Point = System.Windows.Point;
using Velneto.RetailPlatform.MultiPanel;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Analytics;
using System.Windows.Threading;
using Velneto.PM.Common.Session;

using Velneto.PM.WPF.Views.CompositionXL.Common;
namespace Velneto.PM.WPF.Views.CompositionXL
{
    partial class FormContentBasedCompositionXLController : FormContentBasedCompositionXL.IController, IBottomTrayContent, Velneto.PM.WPF.Models.IBackgroundSelection
    {
        /// <summary>
        /// Central LayerChanged handler. Nothing happens while _editButtonPressed is true. The
        /// meaning of val1 and val2 depends on whatChanged: for Dropped they are the new composed
        /// width and height, for Offset the new X and Y, for Scaled (val1) the scale factor, for
        /// Rotating (val1) the angle, and for ProfanityCheckLayerDeselected val1 is truncated to a
        /// hole index.
        /// </summary>
        private void WpfImaCompositionEditor_LayerChanged(int layerIndex, object tag, ImaCompositionEditor.LayerChangeMode whatChanged, double val1, double val2)
        {
            if (!_editButtonPressed)
            {
                switch (whatChanged)
                {
                    // These continuous-interaction modes are accepted but cause no model update
                    // here.
                    case ImaCompositionEditor.LayerChangeMode.Rotated:
                    case ImaCompositionEditor.LayerChangeMode.Dragged:
                    case ImaCompositionEditor.LayerChangeMode.Sized:
                    case ImaCompositionEditor.LayerChangeMode.OutOfBoundsMove:
                    case ImaCompositionEditor.LayerChangeMode.Squeezed:
                    case ImaCompositionEditor.LayerChangeMode.Stretched:
                    case ImaCompositionEditor.LayerChangeMode.Faded:
                        break;
                    case ImaCompositionEditor.LayerChangeMode.EditEnd:
                        // Closing text editor
                        IEditableLayer2 editableLayer = (IEditableLayer2)tag;
                        if (editableLayer != null && editableLayer is ILayeredTextBoxProperties)
                        {
                            ILayeredTextBoxProperties textLayer = editableLayer as ILayeredTextBoxProperties;
                            // An unchanged suggested caption is cleared only when a sample-only
                            // text box is being tracked, so sample text is not kept as the user's
                            // caption when editing ends.
                            if (textLayer.TextCaption.Equals(textLayer.SuggestedTextCaption) && _exampleTextBox != null)
                            {
                                textLayer.TextCaption = "";
                            }

                            // CompleteTextProcessing is raised only for the Korean language
                            // setting, and only while a focus control exists.
                            if (Languages.Current == "Korean" && FocusControl != null)
                            {
                                CompleteTextProcessing?.Invoke();
                            }
                        }
                        break;
                    case ImaCompositionEditor.LayerChangeMode.ProfanityCheckLayerDeselected:
                        // On profanity, the current hole is reselected instead of the requested
                        // one, and _skipProfanityDialog is raised. The LayerDeselected branch
                        // consumes that flag and returns without showing the dialog a second time.
                        // Without profanity, val1 gives the hole to select.
                        if (TextCaptionContainsProfanity(true, false))
                        {
                            _skipProfanityDialog = true;
                            OnHoleSelected(SelectedInputIndex, true);
                        }
                        else
                        {
                            OnHoleSelected((int)val1, true);
                        }
                        break;
                    case ImaCompositionEditor.LayerChangeMode.LayerDeselected:
                        // With profanity present this returns early, so none of the selection,
                        // tray or CardFaceLayerIndex updates below run. The skip flag is reset
                        // here whether or not the dialog was shown, so it suppresses at most one
                        // dialog.
                        if (TextCaptionContainsProfanity(true, true))
                        {
                            if (!_skipProfanityDialog)
                            {
                                ShowProfanityDialog();
                            }
                            _skipProfanityDialog = false;
                            return;
                        }
                        // All selection handling below is skipped once continue has been pressed.
                        if (_continuePressed == false)
                        {
                            IEditableLayer2 selectedEditableLayer = (IEditableLayer2)tag;
                            // Writable-text layers load WritableText into the text box, with null
                            // treated as empty, centre it, and put the caret at the end before
                            // focusing.
                            if (selectedEditableLayer != null && selectedEditableLayer is IEditableWritableTextLayer)
                            {
                                if (WritableText == null)
                                {
                                    this.YourTextBox.Text = "";
                                }
                                else
                                {
                                    this.YourTextBox.Text = WritableText;
                                }
                                this.YourTextBox.TextAlignment = TextAlignment.Center;
                                this.YourTextBox.SelectionStart = this.YourTextBox.Text.Length;
                                FocusTextBox();
                            }
                            else if (selectedEditableLayer != null && selectedEditableLayer is ILayeredTextBoxProperties)
                            {
                                _isSampleText = false;

                                // The header is reset to the suggested-text key first; the
                                // sample-only check below may switch it to the example-text key.
                                this.SuggestedTextHeader = "ContentBasedComposition.SuggestedText";

                                // _skipCollapseEditPanel is a one-shot flag set by
                                // RefreshSmallCardFace: it prevents a single collapse and is then
                                // cleared.
                                if (_skipCollapseEditPanel == false)
                                {
                                    CollapseTextEditTrayItemsStackPanel?.Invoke();
                                }
                                else
                                {
                                    _skipCollapseEditPanel = false;
                                }

                                // Existing text wins only if it was set and is neither empty nor a
                                // single space. Otherwise a non-empty suggested caption is used.
                                // If neither holds, YourText keeps whatever value it already had.
                                if (SelectedTextBox.TextCaptionSet && !SelectedTextBox.TextCaption.Equals(String.Empty) && !SelectedTextBox.TextCaption.Equals(" "))
                                {
                                    // If the caller specified some pre-existing text then use that
                                    YourText = SelectedTextBox.TextCaption;
                                }
                                else if (SelectedTextBox.SuggestedTextCaption != String.Empty)
                                {
                                    // Otherwise, if the defauft card had suggested text that is used for the placeholder
                                    YourText = SelectedTextBox.SuggestedTextCaption;
                                }

                                // _sizeChange is only updated for best-fit sizes above 180 points.
                                // Math.Round rounds halves to even: 200 gives 3.33 → 3, 210 gives
                                // 3.5 → 4, and 270 gives 4.5 → 4.
                                if (SelectedTextBox.FontPointSizeBestFit > 180f)
                                {
                                    _sizeChange = (Int32)Math.Round((SelectedTextBox.FontPointSizeBestFit ?? 0) / 60.0);
                                }


                                if (SelectedTextBox.SuggestedTextCaption != null && SelectedTextBox.SuggestedTextCaption.Length > 0)
                                {
                                    // Suggested text is shown unless it equals the localized "your
                                    // text here" placeholder, in which case it is hidden.
                                    if (!MediaSupport.Instance.GetTextString("MyGreetings.YourTextHere").Equals(SelectedTextBox.SuggestedTextCaption))
                                        ShowSuggestedText?.Invoke();
                                    else
                                    {
                                        if (MediaSupport.Instance.GetTextString("MyGreetings.YourTextHere").Equals(SelectedTextBox.SuggestedTextCaption))
                                            HideSuggestedText?.Invoke();
                                    }

                                    _suggestedTextReplacement = SelectedTextBox.SuggestedTextCaption;
                                    SuggestedText = SelectedTextBox.SuggestedTextCaption;
                                    ResetSuggestedTextVisibility = true;
                                }
                                else
                                {
                                    // With no suggestion, SuggestedText becomes a single space
                                    // rather than an empty string.
                                    SuggestedText = " ";
                                }

                                // The first text box of the selected hole's collection decides the
                                // sample-text behaviour below.
                                var exampleTextBox = (SelectedInputHole.Input as ITextBoxCollection)[0];

                                // Sample-only text that cannot be appended to is labelled as
                                // example text, and its visibility is not reset.
                                if (exampleTextBox.SuggestedTextIsSampleTextOnly && !exampleTextBox.SuggestedTextIsAppendable)
                                {
                                    this.SuggestedTextHeader = "ContentBasedComposition.ExampleText";
                                    ResetSuggestedTextVisibility = false;
                                }
                                //possible placeholder text. If YourText matches suggestedText, the caption needs to be selected and keyboard brought in
                                if (exampleTextBox.SuggestedTextIsSampleTextOnly)
                                {
                                    // The EditEnd branch reads _exampleTextBox to decide whether
                                    // an unchanged suggested caption should be cleared.
                                    _exampleTextBox = exampleTextBox;
                                }
                                else
                                {
                                    _exampleTextBox = null;
                                }

                                // The tray's colour, font and justification are copied from the
                                // selected text box before the text box alignment is applied.
                                CurrentColor = SelectedTextBox.TextColor;
                                CurrentFont = SelectedTextBox.TextFontName;
                                CurrentJustification = SelectedTextBox.TextJustification;
                                TextAlignYourTextBox();
                                // When the text still equals non-appendable sample text,
                                // _isSampleText is set and the whole text is selected, so the
                                // first keystroke replaces it. ParseTextLines supplies the text
                                // and the caret start. Any failure here is logged, and
                                // _isSampleText is set back to false instead of the exception
                                // propagating.
                                if (YourText.Equals(SelectedTextBox.SuggestedTextCaption) && exampleTextBox.SuggestedTextIsSampleTextOnly && !exampleTextBox.SuggestedTextIsAppendable)
                                {
                                    _isSampleText = true;
                                    if (Languages.Current == "Korean" && FocusControl != null)
                                    {
                                        CompleteTextProcessing?.Invoke();
                                    }
                                    try
                                    {
                                        string textToParse;
                                        int startIndex;
                                        ParseTextLines(out textToParse, out startIndex);
                                        SuggestedText = textToParse;
                                        YourText = textToParse;
                                        YourTextBox.SelectionStart = startIndex;
                                        YourTextBox.Select(0, YourTextBox.Text.Length);
                                        FocusTextBox();
                                    }
                                    catch (Exception ex)
                                    {
                                        _isSampleText = false;
                                        hq.LogErr("Error trying to select all the text {0}", ex.ToString());
                                    }
                                }
                                else
                                {
                                    // Ordinary text uses the ParseTextLines overload without
                                    // outputs, and the selection is left untouched.
                                    _isSampleText = false;
                                    ParseTextLines();
                                }

                                // The keyboard is requested only when neither it nor the text tray
                                // is open and no caller has set _skipOpenKeyboard.
                                if (!KeyboardOpen && !YourTextTrayOpen && !_skipOpenKeyboard)
                                {
                                    // If the keyboard was already open, don't even bother.
                                    ShowKeyboard?.Invoke();
                                }

                                CheckForIME();
                            }

                            // CardFaceLayerIndex follows the editor's selected layer for every
                            // deselection that reaches here, not only for text layers.
                            int oldCardFaceLayerIndex = CardFaceLayerIndex;

                            CardFaceLayerIndex = MyWpfEditor.SelectedLayerIndex;

                            // A null tag restores the previous index. KeepTextLayerSelected then
                            // reselects that layer after a short delay.
                            if (tag == null)
                            {
                                CardFaceLayerIndex = oldCardFaceLayerIndex;
                                // Someone clicked on the big layer when a text box layer was the selected layer.  We want to keep the text layer selected
                                KeepTextLayerSelected();
                            }
                        }
                        break;
                    case ImaCompositionEditor.LayerChangeMode.MatteLayerSelected:
                    case ImaCompositionEditor.LayerChangeMode.MatteLayerDeselected:
                        // Matte events only matter for image layers. The ROI is read from the
                        // editor using a local copy of SelectedInputIndex passed by ref, so the
                        // property itself is not changed. An invalid ROI is discarded, but the
                        // buttons are refreshed either way.
                        if (SelectedEditableLayer != null && SelectedEditableLayer is EditableImageLayer)
                        {
                            int selectedInputIndex = SelectedInputIndex;
                            Roi roi = new Roi(MyWpfEditor.GetLayerContentRoi(layerIndex, ref selectedInputIndex));

                            if (ProductItemEditHelper.IsValidRoi(roi))
                            {
                                ((IEditableLayer)SelectedEditableLayer).Roi = roi;
                            }

                            UpdateSmallFaceSelectionButtons();
                        }
                        break;
                    case ImaCompositionEditor.LayerChangeMode.Dropped:
                        if (SelectedEditableLayer == null)
                        {
                            break;
                        }

                        // Dropped sizes are clamped to at most 0.75 wide and 0.5 high: a drop
                        // reported as 0.9 × 0.6 is stored as 0.75 × 0.5.
                        if (val1 > 0.75)
                        {
                            val1 = 0.75;
                        }

                        if (val2 > 0.5)
                        {
                            val2 = 0.5;
                        }

                        // resizedComposed is set when either dimension moves by more than 0.01.
                        // For example, a previous width of 0.70 against a new 0.75 differs by
                        // 0.05.
                        bool resizedComposed = false;

                        if ((Math.Abs((SelectedEditableLayer).ComposedWidth - val1) > 0.01) || (Math.Abs((SelectedEditableLayer).ComposedHeight - val2) > 0.01))
                        {
                            resizedComposed = true;
                        }

                        (SelectedEditableLayer).ComposedWidth = val1;
                        (SelectedEditableLayer).ComposedHeight = val2;
                        // The hole geometry in editor layer 0 is updated only when the rebuilt ROI
                        // passes IsValidRoi; the layer's own size is updated regardless.
                        Roi newRoi = new Roi((SelectedEditableLayer).XLocation, (SelectedEditableLayer).YLocation, (SelectedEditableLayer).ComposedWidth, (SelectedEditableLayer).ComposedHeight);
                        if (ProductItemEditHelper.IsValidRoi(newRoi))
                        {
                            OnHoleRoiChange(SelectedInputIndex, newRoi);
                        }

                        // A real resize, outside text-box rotation, rebuilds the small card face
                        // and its text layer. Otherwise only this layer's image is re-rendered.
                        if (resizedComposed && !_rotatingTextBox)
                        {
                            FinishRefreshSmallCardFace();
                        }
                        else
                        {
                            RefreshLayerInEditor(layerIndex, SelectedEditableLayer);
                        }

                        // _skipOpenKeyboard is raised only for the duration of UpdateControls, so
                        // the LayerDeselected branch's keyboard check fails during that call.
                        _skipOpenKeyboard = true;
                        UpdateControls();
                        _skipOpenKeyboard = false;
                        break;
                    case ImaCompositionEditor.LayerChangeMode.Scaled:
                        if (SelectedEditableLayer == null)
                        {
                            break;
                        }

                        (SelectedEditableLayer).ScaleFactor = val1;
                        // Only the layer image is re-rendered; the hole ROI is not touched for a
                        // scale change.
                        RefreshLayerInEditor(layerIndex, SelectedEditableLayer);
                        break;
                    case ImaCompositionEditor.LayerChangeMode.Offset:
                        if (SelectedEditableLayer == null)
                        {
                            break;
                        }

                        (SelectedEditableLayer).XLocation = val1;
                        (SelectedEditableLayer).YLocation = val2;
                        // The ROI is built from the new location with the unchanged composed size,
                        // and is pushed to the hole only if it is valid.
                        Roi rectangle = new Roi((SelectedEditableLayer).XLocation, (SelectedEditableLayer).YLocation, (SelectedEditableLayer).ComposedWidth, (SelectedEditableLayer).ComposedHeight);
                        if (ProductItemEditHelper.IsValidRoi(rectangle))
                        {
                            OnHoleRoiChange(SelectedInputIndex, rectangle);
                        }

                        _skipOpenKeyboard = true;
                        UpdateControls();
                        _skipOpenKeyboard = false;
                        // Offsets arrive repeatedly while dragging, so the small face refresh goes
                        // through the debounced timer rather than running directly.
                        RefreshSmallCardFaceOnTimer();
                        break;
                    case ImaCompositionEditor.LayerChangeMode.Rotating:
                        // We're rotating the INPUT hole.
                        if (SelectedEditableLayer != null)
                        {
                            (SelectedEditableLayer).RotationAngle = val1;
                            // The layer stores the editor's angle, while OnHoleRotated stores the
                            // negated angle on the hole.
                            OnHoleRotated(SelectedInputIndex, val1);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Schedules a single reselection of CardFaceLayerIndex 125 ms later, and only when the
        /// editor has layer 0 selected. The selected index and layer count are captured when
        /// scheduling, not when the timer fires. A non-null _keepLayerSelectedTimer means a
        /// reselection is pending, so further calls are ignored until it fires.
        /// </summary>
        private void KeepTextLayerSelected()
        {
            Int32 selectedLayerIndex = -1;
            Int32 layerCount = -1;
            selectedLayerIndex = MyWpfEditor.SelectedLayerIndex;
            layerCount = MyWpfEditor.LayerCount;

            if (_keepLayerSelectedTimer == null && selectedLayerIndex == 0)
            {
                _keepLayerSelectedTimer = new System.Windows.Forms.Timer { Interval = 125 };

                // The handler is declared before it is assigned so the lambda can refer to itself
                // and unsubscribe on its only tick.
                EventHandler handler = null;

                handler = new EventHandler(
                   (Object Sender, EventArgs Args) =>
                   {
                       _keepLayerSelectedTimer.Stop();
                       _keepLayerSelectedTimer.Tick -= handler;

                       // Reselection needs more than one layer; with only the card face layer
                       // there is nothing else to select.
                       if (selectedLayerIndex == 0 && layerCount > 1)
                       {
                           MyWpfEditor.SelectedLayerIndex = this.CardFaceLayerIndex;
                       }

                       // Clearing the field lets the next call schedule a new reselection.
                       _keepLayerSelectedTimer = null;
                   }
                );

                _keepLayerSelectedTimer.Tick += handler;
                _keepLayerSelectedTimer.Start();
            }
        }


        public void ResetIsSampleText()
        {
            _isSampleText = false;
        }

        /// <summary>
        /// Sets _skipCollapseEditPanel first, so the text-layer handling triggered by the refresh
        /// keeps the edit panel open once.
        /// </summary>
        private void RefreshSmallCardFace()
        {
            _skipCollapseEditPanel = true;
            FinishRefreshSmallCardFace();
        }

        public Boolean MouseMoving { get; set; }

        /// <summary>
        /// Debounced refresh, requested only when the keyboard is closed, wrapping paper or a two-
        /// or four-side view is visible, and the mouse is not moving. A pending timer is reused
        /// with its interval set again, so repeated calls never create a second timer. SystemIdle
        /// priority lets the tick run only when the dispatcher has no other work.
        /// </summary>
        public void RefreshSmallCardFaceOnTimer()
        {
            if (!KeyboardOpen)
            {
                if (WrappingPaperVisible || TwoSidesVisible || FourSidesVisible)
                {
                    if (!MouseMoving)
                    {
                        if (_refreshSmallCardFaceTimer != null)
                        {
                            _refreshSmallCardFaceTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);
                        }
                        else
                        {
                            _refreshSmallCardFaceTimer = (new DispatcherTimer(DispatcherPriority.SystemIdle) { Interval = new TimeSpan(0, 0, 0, 0, 500) });
                            _refreshSmallCardFaceTimer.Tick += RefreshSmallCardFaceTimer_Tick;
                            _refreshSmallCardFaceTimer.Start();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs once: the timer is stopped and detached right after the refresh. HideProgress is
        /// queued with BeginInvoke, so it runs after the work already on the dispatcher.
        /// </summary>
        private void RefreshSmallCardFaceTimer_Tick(Object sender, EventArgs e)
        {
            ShowProgress();
            RefreshSmallCardFace();
            StopRefreshSmallCardFaceTimer();
            WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() => { HideProgress(); }));
        }

        /// <summary>
        /// Setting the field to null is what lets RefreshSmallCardFaceOnTimer create a new timer
        /// next time.
        /// </summary>
        private void StopRefreshSmallCardFaceTimer()
        {
            if (_refreshSmallCardFaceTimer != null)
            {
                _refreshSmallCardFaceTimer.Stop();
                _refreshSmallCardFaceTimer.Tick -= RefreshSmallCardFaceTimer_Tick;
                _refreshSmallCardFaceTimer = null;
            }
        }

        /// <summary>
        /// Does nothing while _refreshingSmallFace is true, or unless a card face exists and a text
        /// block hole is selected. The current edit is ended with _doCommitEdit and the layer
        /// indexes are reset. The selected input is then fetched as a new editable layer, rendered
        /// at _maxLayerDimension, added to the editor and selected. Finally it is constrained to
        /// the safe-region ROI when one exists.
        /// </summary>
        public void FinishRefreshSmallCardFace()
        {
            if (!_refreshingSmallFace)
            {
                if (CurrentCardFace != null && IsSelectedInputHoleTextBlock)
                {
                    if (SelectedEditableLayer != null)
                    {
                        SelectedEditableLayer.EndEdit(_doCommitEdit);
                        SelectedEditableLayer = null;
                    }

                    CardFaceLayerIndex = 0;
                    AddedTextLayerIndex = -1;
                    UpdateSmallFaceSelectionButtons();

                    try
                    {
                        // Any exception while re-adding the layer is swallowed, so
                        // PositionTextEditControl and the flag reset below still run.
                        if (CurrentCardFace != null && SelectedInputHole != null && SelectedInputHole.Input != null && SelectedEditableLayer == null)
                        {
                            SelectedEditableLayer = CurrentCardFace.GetEditableInput(SelectedInputIndex);

                            if (SelectedEditableLayer != null)
                            {
                                Image layerImage = SelectedEditableLayer.GetImageForEditor(_maxLayerDimension);

                                AddedTextLayerIndex = MyWpfEditor.AddLayer(layerImage, SelectedEditableLayer);
                                // Keyboard opening is suppressed while the new layer is selected
                                // programmatically.
                                _skipOpenKeyboard = true;
                                MyWpfEditor.SelectedLayerIndex = AddedTextLayerIndex;
                                _skipOpenKeyboard = false;
                                Roi roi = GetSafeRegionRoi(CurrentCardFace, true);
                                if (roi != null)
                                {
                                    MyWpfEditor.SetLayerContainRoi(AddedTextLayerIndex, roi.ToRectangleF());
                                }
                            }
                            else
                            {
                                hq.LogDebug("TEST - BeginEdit - GetEditable SelectedEditableLayer FAILED!!");
                            }
                        }
                    }
                    catch
                    {
                    }

                    PositionTextEditControl();

                    _refreshingSmallFace = false;
                }
            }
        }

        /// <summary>
        /// Text block holes get a ROI recomputed for the angle; other holes keep their normalized
        /// input ROI. The editor receives the angle as given on layer 0, while the hole stores its
        /// negation: 15 in the editor is stored as -15.
        /// </summary>
        public void OnHoleRotated(int holeIndex, double angle)
        {
            Roi roi = CurrentCardFace.Holes[holeIndex].InputNormalizedRoi;
            if (CurrentCardFace.Holes[holeIndex].IsForATextBlock)
            {
                roi = GetRotatedHoleRoi(CurrentCardFace, CurrentCardFace.Holes[holeIndex], angle);
            }
            MyWpfEditor.SetLayerContentHoleProperties(0, holeIndex, roi.ToRectangleF(), angle);
            CurrentCardFace.Holes[holeIndex].RotationAngle = angle * -1d;
        }

        /// <summary>
        /// Geometry changes always target layer 0, the layer that carries the card face holes.
        /// </summary>
        public void OnHoleRoiChange(int holeIndex, Roi newRoi)
        {
            MyWpfEditor.SetLayerContentHoleProperties(0, holeIndex, newRoi.ToRectangleF());
        }

        /// <summary>
        /// Takes the larger of the editor's actual dimensions. Convert.ToInt32 rounds halves to
        /// even, so 800.5 × 600 gives 800.
        /// </summary>
        private int EditorMaxSize => Convert.ToInt32(Math.Max(MyWpfEditor.ActualHeight, MyWpfEditor.ActualWidth));

        /// <summary>
        /// A rendering failure is swallowed, and a null image leaves the editor layer unchanged.
        /// </summary>
        private void RefreshLayerInEditor(Int32 editorIndex, IEditableLayer layer)
        {
            Image newEditorImage = null;

            try
            {
                newEditorImage = layer.GetImageForEditor(EditorMaxSize);
            }
            catch
            {
            }

            if (newEditorImage != null)
            {
                MyWpfEditor.SetLayerImage(editorIndex, newEditorImage, true);
            }
        }

        /// <summary>
        /// The setter also raises change notifications for three properties whose bindings depend
        /// on this visibility.
        /// </summary>
        public Visibility WpfEditorVisible
        {
            get
            {
                return _wpfEditorVisible;
            }

            set
            {
                _wpfEditorVisible = value;
                RaisePropertyChanged("WpfEditorVisible");
                RaisePropertyChanged("IsCardBackgroundVisible");
                RaisePropertyChanged("IsRoyalty");
                RaisePropertyChanged("IsEditorCardBackgroundVisible");
            }
        }

        /// <summary>
        /// Rebuilds every editor layer from the current card face. It returns early while starting
        /// over, and needs both the editor and _gcpi. The editor is hidden during the rebuild with
        /// visual synchronization suspended. The finally block resumes synchronization, shows the
        /// editor and selects a hole even after an exception.
        /// </summary>
        private void ResetWPFImaCompositionEditor()
        {
            if (_startingOver)
            {
                return;
            }

            if (MyWpfEditor != null && _gcpi != null)
            {
                Image cardFacePreview = null;

                try
                {
                    // The render size is changed once per controller, and only for vinyl banners.
                    if (!_editorRenderSizeUpdated && IsVinylBanner)
                    {
                        MyWpfEditor.InternalRenderSize = _maxLayerDimension;
                        _editorRenderSizeUpdated = true;
                    }

                    WpfEditorVisible = Visibility.Hidden;
                    EditorChanging?.Invoke();
                    RaisePropertyChanged("CanNextSide");
                    RaisePropertyChanged("CanPreviousSide");
                    // Removing the handler before adding it keeps exactly one subscription no
                    // matter how many times the reset runs.
                    MyWpfEditor.LayerChanged -= WpfImaCompositionEditor_LayerChanged;
                    MyWpfEditor.LayerChanged += WpfImaCompositionEditor_LayerChanged;
                    MyWpfEditor.SuspendVisualSynchronization();
                    // AddedTextLayerIndex is cleared because RemoveAllLayers discards the text
                    // layer it pointed to.
                    AddedTextLayerIndex = -1;
                    MyWpfEditor.RemoveAllLayers(true, false);

                    if (CurrentCardFace != null)
                    {
                        cardFacePreview = GetCardFacePreview(false, true);
                        // The card face preview becomes a border layer carrying the hole
                        // information, and its index becomes CardFaceLayerIndex.
                        CardFaceLayerIndex = MyWpfEditor.AddBorderLayer(cardFacePreview, HoleInfosForCurrentCardFace);
                        if (IsSelectedInputHoleTextBlock && (SelectedInputHole.Input != null))
                        {
                            UpdateSmallFaceSelectionButtons();
                        }

                        if (!IsDiyOrnament)
                        {
                            MyWpfEditor.EnableLayerBoundsHighlight(CardFaceLayerIndex, System.Drawing.Color.FromArgb(255, System.Drawing.Color.Gray), System.Drawing.Color.FromArgb(128, System.Drawing.Color.White), System.Drawing.Drawing2D.DashStyle.Dot, new float[] { 2f, 2f }); //Disabling highlight for DIY Ornaments only works for zero layer where it looks bad when an image is moved
                        }

                        for (Int32 i = 0; i < CurrentCardFace.Holes.Count; i++)
                        {
                            ShowContentHoleHighlights(i, true);
                        }

                        // Select-all highlight and layer 0's bounds highlight are turned off, and
                        // the card face layer becomes selected.
                        MyWpfEditor.EnableControlSelectAllHighlight(false);
                        MyWpfEditor.DisableLayerBoundsHilight(0, true);
                        MyWpfEditor.SelectedLayerIndex = CardFaceLayerIndex;
                    }
                }
                catch (Exception ex)
                {
                    hq.LogErr("Exception updating WpfImaCompositionEditor {0}", ex.ToString());
                }
                finally
                {
                    // The page text image is sized to the editor's larger dimension. It is added
                    // last, locked against selection, rotation, moving and sizing, and it is also
                    // added when the rebuild above failed.
                    Bitmap wrapTextImage = GetPageTextImage((int)Math.Max(MyWpfEditor.ActualWidth, MyWpfEditor.ActualHeight));

                    if (wrapTextImage != null)
                    {
                        MyWpfEditor.AddLayer(wrapTextImage, "text", 0, 0, 1, 0, 2, Selectability.Unselectable, Rotatability.NoRotate, Movability.None, Sizeability.None);
                    }

                    MyWpfEditor.ResumeVisualSynchronization();

                    // When continue has been pressed, the editor stays hidden.
                    if (!_continuePressed)
                    {
                        WpfEditorVisible = Visibility.Visible;
                    }

                    Int32 selectableInputIndex = -1;

                    // Hole choice: with nothing selected, the next empty image hole is tried
                    // first. If that yields -1 (or something was already selected), the current
                    // selection is used if it is at least 0, then hole 0 if any holes exist,
                    // otherwise -1. For example, no selection, no empty image hole and three holes
                    // gives 0.
                    if (SelectedInputIndex == -1)
                    {
                        selectableInputIndex = NextEmptyImageHole;
                    }

                    if (selectableInputIndex == -1)
                    {
                        if (SelectedInputIndex >= 0)
                        {
                            selectableInputIndex = SelectedInputIndex;
                        }
                        else if (CurrentCardFace != null && CurrentCardFace.Holes.Count > 0)
                        {
                            selectableInputIndex = 0;
                        }
                        else
                        {
                            selectableInputIndex = -1;
                        }
                    }

                    //if we are deleting the text, reset the selectedInputIndex back to the first empty image hole.
                    //this will allow for users to add images without having to deselect the texts.
                    if (_textDeletionInProgress == true)
                    {
                        // The deletion flag is one-shot. The first text-block hole whose first
                        // text box is not suggested-text read-only replaces the chosen hole.
                        _textDeletionInProgress = false;

                        for (int holeIndex = 0; holeIndex < CurrentCardFace.Holes.Count; holeIndex++)
                        {
                            if (CurrentCardFace.Holes[holeIndex].IsForATextBlock)
                            {
                                ITextBox textBox = (CurrentCardFace.Holes[holeIndex].Input as ITextBoxCollection)[0];
                                if (!((ITextBoxLayoutInfo)textBox).SuggestedTextReadOnly)
                                {
                                    selectableInputIndex = holeIndex;
                                    break;
                                }
                            }
                        }
                    }

                    // SelectedInputIndex is assigned only when it was -1, but OnHoleSelected below
                    // always receives the computed hole.
                    if (SelectedInputIndex == -1)
                    {
                        // Adding new Image Hole
                        SelectedInputIndex = selectableInputIndex;
                    }

                    if (WritableCardFace == true)
                    {
                        // The preview kept here is null if the rebuild failed or there was no card
                        // face. Modified is cleared on every text box of the CardFaceIndex hole.
                        _writableCardFaceImage = cardFacePreview;
                        foreach (ITextBox p in CurrentCardFace.Holes[CardFaceIndex].Input as ITextBoxCollection)
                        {
                            if (p.Modified == true)
                                p.Modified = false;
                        }
                    }

                    // new logic for blank text box, no saved text and placeholders
                    if (!_lastTextOnFaceDeleted)
                    {
                        // Normal path: select the hole in the model and in the editor, then
                        // refresh the controls.
                        OnHoleSelected(selectableInputIndex, false);
                        MyWpfEditor.SelectLayerContentHole(CardFaceLayerIndex, selectableInputIndex);
                        UpdateControls();
                    }
                    else
                    {
                        // After the last text on the face is deleted, no hole is selected. Text
                        // controls are disabled, only the "your text" button stays available, the
                        // keyboard is hidden, and the one-shot flag is cleared.
                        TextFontEditorEnabled = false;
                        TextColorEditorEnabled = false;
                        TextSizeEditorEnabled = false;
                        TextAdjustSizeDwnButtonEnabled = false;
                        TextAdjustSizeUpButtonEnabled = false;
                        TextAlignmentEditorEnabled = false;
                        MoveTextUpEnabled = false;
                        MoveTextDownEnabled = false;
                        MoveTextLeftEnabled = false;
                        MoveTextRightEnabled = false;
                        RotateTextEnabled = false;
                        NextTextButtonEnabled = false;
                        DeleteTextButtonEnabled = false;
                        ShowTextPositionRotateEditorButton = false;
                        YourTextButtonEnabled = ShowYourTextButton = true;
                        FloatingEditTextButtonVisible = false;
                        HideKeyboard?.Invoke();
                        EditTextButtonVisible = false;
                        _lastTextOnFaceDeleted = false;
                    }

                    // Deleting a picture is allowed only for an image hole whose input is not a
                    // placeholder image.
                    if (SelectedInputHole != null && SelectedInputHole.IsForAnImage && SelectedInputHole.Input != null && IsPlaceholderImage(SelectedInputHole.Input.ProductInputImage) == false)
                    {
                        DeletePictureButtonEnabled = true;
                    }
                    else
                    {
                        DeletePictureButtonEnabled = false;
                    }

                    // EditorReady is raised last, once the layers, selection and controls are all
                    // set.
                    EditorReady?.Invoke();
                }
            }
        }

        /// <summary>
        /// Renders the text of face 0 of the greeting card through the TextHelper found in that
        /// face's edit chain. It returns null if _gcpi, the face, the text edit or a TextHelper is
        /// missing. excludeLastPieceOfText is passed straight to the helper.
        /// </summary>
        private Bitmap GetPageTextImage(int maxDimension, bool excludeLastPieceOfText = false)
        {
            Bitmap wrapTextImage = null;

            if (_gcpi != null)
            {
                IEditImage face = _gcpi.GreetingCard.GetFace(0);
                IImageEditHelper ieHelper = null;

                if (face != null)
                {
                    if (face.EditIsInChain(EditNames.TextName))
                    {
                        ieHelper = (IImageEditHelper)face.GetEdit(EditNames.TextName);
                    }

                    if (ieHelper != null)
                    {
                        TextHelper textHelper = ieHelper as TextHelper;

                        if (textHelper != null)
                        {
                            wrapTextImage = textHelper.GenerateImageOfText(maxDimension, excludeLastPieceOfText);
                        }
                    }
                }
            }

            return wrapTextImage;
        }
    }
}
