/*
 * Handles the button actions of the XL composition form. A single dispatcher, anybuttonclicked,
 * maps tag strings to text-layer work: it navigates to add or edit text, removes a selected text
 * layer, opens the color, font, alignment or position panels, and resizes or shifts the selected
 * layer. RenderImage copies the controller's color, font and justification onto the selected text
 * layer, then queues RenderPreview on the UI thread. The four layout thumbnails record a layout
 * index and ask the controller for a new background, and UpdateLayoutTheme re-syncs the thumbnails
 * afterwards. The quantity buttons change the product quantity, refresh the order totals and may
 * show a one-time warning when prints exceed the maximum. Several interface properties forward to
 * the controller or return fixed values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.LayeredCompositeUtilities;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Velneto.PM.GUIComponentsXL;
using Velneto.PM.MIKEObjects;

namespace Velneto.PM.Views.ImageEdit
{
    public partial class FormSocialPrintCompositionXL : KpkFormBaseXL, IKioskViewTransition, IKioskActionSettings, IEditPicturePanel, IDragWindowTarget, IProvideScrollingControls, IProvideIRenderables4, IProvideIRenderables3, IProvideIRenderables2, IProvideIRenderables, IChangeBackgroundPanel, ITextEditPanel, IProvideFontNameList
    {
        private delegate void NoImagesFoundDelegate();

        /// <summary>
        /// Static, so a single lock object is shared by every instance of the form.
        /// </summary>
        private static object _renderLock = new object();

        /// <summary>
        /// Static list of five tool tag names, shared by all instances.
        /// </summary>
        protected static string[] _buttonArray = new string[] { "ZoomIn", "ZoomOut", "Rotate", "Enhancement", "MoreEdits" };

        /// <summary>
        /// Does nothing while the view is busy, when no layer object is selected, or when the
        /// preview has no layers. captionSoFar starts as the localized text for
        /// "MyGreetings.YourText"; the text branches replace it with the selected text's caption.
        /// </summary>
        public void anybuttonclicked(string tag)
        {
            if (ViewBusy || LayeredObject == null || previewComposition.LayerCount == 0)
            {
                return;
            }

            string captionSoFar = MediaSupport.Instance.GetTextString("MyGreetings.YourText");

            switch (tag)
            {
                case "addText":
                    if (LayeredComposite.LayeredObjectCount > 0)
                    {
                        // The selected index is copied to the controller only when the preview
                        // holds exactly one more layer than the composite's layered objects. For
                        // example, with 3 layered objects and 4 preview layers, the selected index
                        // is copied and then advanced by one; with 3 and 3, the controller keeps
                        // its current layer.
                        if (previewComposition.LayerCount == LayeredComposite.LayeredObjectCount + 1)
                        {
                            MyController.CurrentLayer = previewComposition.SelectedLayerIndex;
                            MyController.AddOneToCurrentLayer();
                        }
                    }
                    // LeavingForm runs before the controller navigates away.
                    LeavingForm();
                    MyController.NavigateAddText();
                    break;
                case "editText":
                    if (LayeredComposite.LayeredObjectCount > 0)
                    {
                        if (previewComposition.LayerCount == LayeredComposite.LayeredObjectCount + 1)
                        {
                            MyController.CurrentLayer = previewComposition.SelectedLayerIndex;
                        }
                    }
                    LeavingForm();
                    MyController.NavigateEditText();
                    break;
                case "deleteText":
                    // Only layers whose tag is text are removed. For any other layer the
                    // composition is left alone, but the button states are still refreshed.
                    IEditableLayer layer = (IEditableLayer)previewComposition.GetLayerTag(previewComposition.SelectedLayerIndex);
                    if (layer as ILayeredText != null)
                    {
                        previewComposition.RemoveLayer(previewComposition.SelectedLayerIndex, false);
                    }
                    UpdateTextPanelButtons();
                    UpdatePanelButtons();
                    break;
                case "textColor":
                    // Existing edit panels are disposed before the new panel is created.
                    DisposeEditPanels();
                    if (LayeredObject as ILayeredText != null)
                    {
                        ILayeredText layeredText = LayeredObject as ILayeredText;
                        // The controller's current color is seeded from the selected text, so the
                        // panel opens on that color.
                        MyController.CurrentColor = layeredText.TextColor;
                        captionSoFar = layeredText.TextCaption;
                    }
                    // Collects the color of every text layer, in layer order with duplicates kept,
                    // for the color panel.
                    List<Color> colors = new List<Color>();
                    for (int i = 0; i < LayeredComposite.LayeredObjectCount; i++)
                    {
                        if (LayeredComposite.GetLayeredObject(i) as ILayeredText != null)
                        {
                            colors.Add(((ILayeredText)LayeredComposite.GetLayeredObject(i)).TextColor);
                        }
                    }

                    _colorPanel = new ColorSelectionPanel2XL(this, colors, captionSoFar, false, false);
                    _colorPanel.Owner = this;
                    UpdatePanelButtons();
                    _colorPanel.Show();
                    break;
                case "textFont":
                    DisposeEditPanels();
                    if (LayeredObject as ILayeredText != null)
                    {
                        ILayeredText layeredText = LayeredObject as ILayeredText;
                        captionSoFar = layeredText.TextCaption;
                    }
                    // Collects the font name of every text layer, in layer order with duplicates
                    // kept, for the font panel.
                    List<string> fonts = new List<string>();
                    for (int i = 0; i < LayeredComposite.LayeredObjectCount; i++)
                    {
                        if (LayeredComposite.GetLayeredObject(i) as ILayeredText != null)
                        {
                            fonts.Add(((ILayeredText)LayeredComposite.GetLayeredObject(i)).TextFontName);
                        }
                    }
                    _fontPanel = new FontSelectionPanel2XL(this, fonts, captionSoFar, false);
                    _fontPanel.Owner = this;
                    UpdatePanelButtons();
                    _fontPanel.Show();
                    break;
                case "textAlignment":
                    DisposeEditPanels();
                    // Centered is used when the selected object is not text.
                    TextJustification textJust = TextJustification.Centered;
                    if (LayeredObject as ILayeredText != null)
                    {
                        ILayeredText layeredText = LayeredObject as ILayeredText;
                        textJust = layeredText.TextJustification;
                    }
                    _alignmentPanel = new AlignmentPanel2XL(this, textJust, false);
                    _alignmentPanel.Owner = this;
                    UpdatePanelButtons();
                    _alignmentPanel.Show();
                    break;
                case "textPosition":
                    DisposeEditPanels();
                    _positionPanel = new PositionDialogXL(this, false);
                    _positionPanel.Owner = this;
                    UpdatePanelButtons();
                    _positionPanel.Show();
                    break;
                case "customColor":
                    if (LayeredObject as ILayeredText != null)
                    {
                        ILayeredText layeredText = LayeredObject as ILayeredText;
                        captionSoFar = layeredText.TextCaption;
                    }
                    // The custom color panel opens at a fixed screen point and starts from the
                    // controller's current color. Unlike the other panels, it does not call
                    // DisposeEditPanels first, and the text panel is disposed only after the new
                    // panel is shown.
                    _customColorPanel = new CustomColorSelectionPanel(this, MyController.CurrentColor, captionSoFar);
                    _customColorPanel.Location = new System.Drawing.Point(1017,46);
                    _customColorPanel.Owner = this;
                    UpdatePanelButtons();
                    _customColorPanel.Show();
                    DisposeTextPanel();
                    break;
                // Each resize or shift below is followed by UpdatePanelButtons, so the button
                // states match the new layer.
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
                // Unknown tags are ignored.
                default:
                    break;
            }
        }

        private void TextLarger()
        {
            this.previewComposition.EnlargeSelectedLayer(ImaCompositionEditor.LayerAnchorPoint.Center);
        }

        private void TextSmaller()
        {
            this.previewComposition.ShrinkSelectedLayer(ImaCompositionEditor.LayerAnchorPoint.Center);
        }

        /// <summary>
        /// Returns true only for a caption, meaning a text node whose attribute name contains
        /// "Caption", that has not been moved yet. Any exception, including one from a null
        /// layeredObject or a ClientObj that is not a NodeInfo, is logged as a warning and yields
        /// false.
        /// </summary>
        private bool UseOriginalLocation()
        {
            bool useOriginal = false;
            ILayeredObject layeredObject = LayeredObject as ILayeredObject;
            try
            {
                if (layeredObject.ClientObj != null)
                {
                    MGCHelper.NodeInfo info = (MGCHelper.NodeInfo)layeredObject.ClientObj;
                    if (info != null && info.textAttributes != null && info.textAttributes.Name != null && info.textAttributes.Name.Contains("Caption"))
                    {
                        if(!info.textAttributes.Moved)
                            useOriginal = true;                    
                    }
                }
            }
            catch (Exception)
            {
                _logger.LogWarn("Just in case I missed a null");
            }
            return useOriginal;
        }

        /// <summary>
        /// No checks are made here; call it only after UseOriginalLocation returned true, as
        /// RenderImage does. OriginalYLocation has the same precondition.
        /// </summary>
        private float OriginalXLocation()
        {
            float x;
            ILayeredObject layeredObject = LayeredObject as ILayeredObject;
            MGCHelper.NodeInfo info = (MGCHelper.NodeInfo)layeredObject.ClientObj;
            x = info.textAttributes.OriginalLocation.X;
            return x;
        }

        private float OriginalYLocation()
        {
            float y;
            ILayeredObject layeredObject = LayeredObject as ILayeredObject;
            MGCHelper.NodeInfo info = (MGCHelper.NodeInfo)layeredObject.ClientObj;
            y = info.textAttributes.OriginalLocation.Y;
            return y;
        }

        /// <summary>
        /// Returns at once while _rendering is set. An unmoved caption is placed from its original
        /// location with its maximum composed size; any other text uses its current location and
        /// composed size. The justification is mapped to a horizontal alignment by enum name,
        /// case-insensitively, with vertical alignment fixed to Top. Errors are logged, and the
        /// preview render is queued with BeginInvoke in every case.
        /// </summary>
        public void RenderImage()
        {
            if (_rendering)
                return;

            LayeredText layTxt = LayeredObject as LayeredText;

            Roi roi = null;
            if(UseOriginalLocation())
                roi = new Roi(OriginalXLocation(), OriginalYLocation(), layTxt.MaxComposedWidth, layTxt.MaxComposedHeight);
            else
                roi = new Roi(layTxt.XLocation, layTxt.YLocation, layTxt.ComposedWidth, layTxt.ComposedHeight);

            try
            {
                ((ILayeredText)LayeredObject).TextColor = MyController.CurrentColor;
                ((ILayeredText)LayeredObject).TextFontName = MyController.CurrentFont;

                (LayeredObject as ILayeredTextHelper).SetTextAlignment(roi,
                        (LayeredTextHorizontalAlignment)Enum.Parse(typeof(LayeredTextHorizontalAlignment), MyController.Justification2.ToString(), true),
                        LayeredTextVerticalAlignment.Top);

                ((ILayeredText)LayeredObject).TextJustification = MyController.Justification2;
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error in Render Image setting the color, font and justifcation on layered composite {0}", ex.ToString());
            }
            this.BeginInvoke(new MethodInvoker(RenderPreview));
        }

        /// <summary>
        /// These properties read and write the controller's values directly.
        /// </summary>
        public System.Drawing.Color CurrentColor { get { return MyController.CurrentColor; } set { MyController.CurrentColor = value; } }
        public string CurrentFont { get { return MyController.CurrentFont; } set { MyController.CurrentFont = value; } }
        public TextJustification Justification2 { get { return MyController.Justification2; } set { MyController.Justification2 = value; } }

        /// <summary>
        /// These position properties always return 0, and their setters discard the value.
        /// </summary>
        public double XLoc { get { return 0; } set { } }
        public double xLocation { get { return 0; } set { } }
        public double yLocation { get { return 0; } set { } }
        public double YLoc { get { return 0; } set { } }
        public double MaxX { get { return 0; } set { } }
        public double MinX { get { return 0; } set { } }
        public double MaxY { get { return 0; } set { } }
        public double MinY { get { return 0; } set { } }
        public double PanAmt { get { return 0; } set { } }
        public double maxXLoc { get { return 0; } set { } }
        public double minXLoc { get { return 0; } set { } }
        public double maxYLoc { get { return 0; } set { } }
        public double minYLoc { get { return 0; } set { } }

        /// <summary>
        /// Both getters return a fixed value, and both setters ignore their input.
        /// </summary>
        public string Caption { get { return ""; } set { } }
        public string CaptionSoFar { get { return ""; } set { } }

        /// <summary>
        /// The enabled flags are stored on the controller, not on the form.
        /// </summary>
        public bool colorEnabled { get { return MyController.ColorEnabled; } set { MyController.ColorEnabled = value; } }
        public bool fontEnabled { get { return MyController.FontEnabled; } set { MyController.FontEnabled = value; } }
        public bool alignmentEnabled { get { return MyController.AlignmentEnabled; } set { MyController.AlignmentEnabled = value; } }
        public bool positionEnabled { get { return MyController.PositionEnabled; } set { MyController.PositionEnabled = value; } }
        public bool addTextEnabled { get { return MyController.AddTextEnabled; } set { MyController.AddTextEnabled = value; } }
        public bool editTextEnabled { get { return MyController.EditTextEnabled; } set { MyController.EditTextEnabled = value; } }
        public bool deleteTextEnabled { get { return MyController.DeleteTextEnabled; } set { MyController.DeleteTextEnabled = value; } }

        /// <summary>
        /// The layer is marked as moved first, so later renders use its current location. The angle
        /// advances by 90 and wraps modulo 360; for example 270 becomes 0. The layer info is read
        /// into the shared x, y, scale and angle fields.
        /// </summary>
        public void RotateText()
        {
            try
            {
                SetMovedToTrue();
                previewComposition.GetLayerInfo(previewComposition.SelectedLayerIndex, ref editorTag, ref x, ref y, ref scale, ref angle);
                angle = (angle + 90) % 360;
                previewComposition.SetLayerAngle(previewComposition.SelectedLayerIndex, angle);
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error Rotating text {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Sets Moved only on caption text. Once it is set, UseOriginalLocation returns false and
        /// RenderImage places the text from its current XLocation and YLocation. Failures are
        /// logged as warnings.
        /// </summary>
        public void SetMovedToTrue()
        {
            try
            {
                if (LayeredObject != null)
                {
                    if (LayeredObject as ILayeredText != null)
                    {
                        ILayeredObject layeredObject = LayeredObject as ILayeredObject;
                        MGCHelper.NodeInfo info = (MGCHelper.NodeInfo)layeredObject.ClientObj;

                        if (info != null && info.textAttributes != null && info.textAttributes.Name != null && info.textAttributes.Name.Contains("Caption"))
                        {
                            info.textAttributes.Moved = true;
                        }

                    }
                }
            }
            catch (Exception)
            {

                _logger.LogWarn("cannot set to true since not a caption");
            }
        }

        /// <summary>
        /// Each move marks the caption as moved before shifting, so a later render does not snap it
        /// back to its original location. MoveUp, MoveRight and MoveLeft follow the same order.
        /// </summary>
        public void MoveDown()
        {
            SetMovedToTrue();
            previewComposition.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Down);
        }


        public void MoveUp()
        {
            SetMovedToTrue();
            previewComposition.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Up);
        }

        public void MoveRight()
        {
            SetMovedToTrue();
            previewComposition.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Right);
        }

        public void MoveLeft()
        {
            SetMovedToTrue();
            previewComposition.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Left);
        }

        /// <summary>
        /// Fixed ranges: color numbers run from 0 to 15 and font numbers from 0 to 10. The current
        /// numbers always read 0.
        /// </summary>
        public int CurrentColorNum { get { return 0; } set { } }
        public IEditParameter Justification { get { return null; } set { } }
        public int MaxColorNum { get { return 15; } }
        public int MinColorNum { get { return 0; } }
        public int MaxFontNum { get { return 10; } }
        public int MinFontNum { get { return 0; } }
        public int CurrentFontNum { get { return 0; } set { } }

        /// <summary>
        /// Ignored while editing, while the text options panel is open, or when there is no current
        /// product. If deleting the product changes the layout index, _isChangingLayout is set so
        /// UpdateLayoutTheme re-syncs the thumbnails. The composite is cleared and the preview
        /// render is queued.
        /// </summary>
        private void DeleteProductButton_Click(object sender, EventArgs e)
        {
            if (_editing)
            {
                return;
            }

            if (_textOptionsPanel != null)
                return;

            if (MyController.CurrentProduct == null)
            {
                return;
            }

            int lastIndex = MyController.CurrentLayoutIndex;

            MyController.DeleteCurrentProduct();

            if (lastIndex != MyController.CurrentLayoutIndex)
            {
                _isChangingLayout = true;
            }

            LayeredComposite = null;
            this.BeginInvoke(new MethodInvoker(RenderPreview));
        }

        /// <summary>
        /// Acts only after a layout change was flagged. It hides every crop box, then shows the one
        /// for index 0 to 3; any other index leaves all four hidden. If the background panel is
        /// open, it is closed and the themes for the layout are reloaded. The flag is cleared at
        /// the end in every case.
        /// </summary>
        public void UpdateLayoutTheme()
        {
            if (_isChangingLayout)
            {
                int layout = MyController.CurrentLayoutIndex;

                layout1.ShowCropBox = false;
                layout2.ShowCropBox = false;
                layout3.ShowCropBox = false;
                layout4.ShowCropBox = false;

                switch (layout)
                {
                    case 0:
                        layout1.ShowCropBox = true;
                        MyController.CurrentLayoutIndex = 0;
                        break;
                    case 1:
                        layout2.ShowCropBox = true;
                        MyController.CurrentLayoutIndex = 1;
                        break;
                    case 2:
                        layout3.ShowCropBox = true;
                        MyController.CurrentLayoutIndex = 2;
                        break;
                    case 3:
                        layout4.ShowCropBox = true;
                        MyController.CurrentLayoutIndex = 3;
                        break;
                }

                if (ChangeBackgroundPanelVisible)
                {
                    _changeBackgroundPanel.Close();
                    MyController.GetAllThemesForLayout();
                }

                UpdateThumbnailSelectedStatus();
            }

            _isChangingLayout = false;
        }

        /// <summary>
        /// Ignored while editing or while the text options panel is open. The thumbnail is
        /// highlighted at once, but the layout index, the flag and the background request change
        /// only when a different layout was selected, so clicking the current layout does nothing
        /// more.
        /// </summary>
        private void layout1_Click(object sender, EventArgs e)
        {
            if (_editing)
            {
                return;
            }

            if (_textOptionsPanel != null)
                return;

            layout1.ShowCropBox = true;
            layout2.ShowCropBox = false;
            layout3.ShowCropBox = false;
            layout4.ShowCropBox = false;

            if (MyController.CurrentLayoutIndex != 0)
            {
                MyController.CurrentLayoutIndex = 0;
                _isChangingLayout = true;
                MyController.ChangeBackground();
            }
        }

        /// <summary>
        /// Same as layout1_Click, for layout index 1.
        /// </summary>
        private void layout2_Click(object sender, EventArgs e)
        {
            if (_editing)
            {
                return;
            }

            if (_textOptionsPanel != null)
                return;

            layout1.ShowCropBox = false;
            layout2.ShowCropBox = true;
            layout3.ShowCropBox = false;
            layout4.ShowCropBox = false;

            if (MyController.CurrentLayoutIndex != 1)
            {
                MyController.CurrentLayoutIndex = 1;
                _isChangingLayout = true;
                MyController.ChangeBackground();
            }
        }

        /// <summary>
        /// Same as layout1_Click, for layout index 2.
        /// </summary>
        private void layout3_Click(object sender, EventArgs e)
        {
            if (_editing)
            {
                return;
            }

            if (_textOptionsPanel != null)
                return;

            layout1.ShowCropBox = false;
            layout2.ShowCropBox = false;
            layout3.ShowCropBox = true;
            layout4.ShowCropBox = false;

            if (MyController.CurrentLayoutIndex != 2)
            {
                MyController.CurrentLayoutIndex = 2;
                _isChangingLayout = true;
                MyController.ChangeBackground();
            }
        }

        /// <summary>
        /// Same as layout1_Click, for layout index 3.
        /// </summary>
        private void layout4_Click(object sender, EventArgs e)
        {
            if (_editing)
            {
                return;
            }

            if (_textOptionsPanel != null)
                return;

            layout1.ShowCropBox = false;
            layout2.ShowCropBox = false;
            layout3.ShowCropBox = false;
            layout4.ShowCropBox = true;

            if (MyController.CurrentLayoutIndex != 3)
            {
                MyController.CurrentLayoutIndex = 3;
                _isChangingLayout = true;
                MyController.ChangeBackground();
            }
        }

        /// <summary>
        /// No upper bound is enforced here; UpdateQuantityControl disables this button once prints
        /// ordered reach the maximum.
        /// </summary>
        private void quantityUpBtn_Click(object sender, EventArgs e)
        {
            if (MyController.CurrentProduct != null)
            {
                _curQuantity++;
                MyController.ProductQuantity = _curQuantity;
                UpdateQuantityControl();
            }
        }

        private void quantityDownBtn_Click(object sender, EventArgs e)
        {
            if (MyController.CurrentProduct != null)
            {
                // Clamped at zero; for example 0 becomes -1 and is reset to 0.
                _curQuantity--;
                if (_curQuantity < 0)
                {
                    _curQuantity = 0;
                }
                MyController.ProductQuantity = _curQuantity;
                UpdateQuantityControl();
            }
        }

        /// <summary>
        /// The down button is disabled at zero. The up button is disabled when a maximum is set
        /// (anything other than -1) and prints ordered have reached it; for example, with a maximum
        /// of 50 and 50 ordered, it is disabled.
        /// </summary>
        private void UpdateQuantityControl()
        {
            quantityValue.Text = _curQuantity.ToString();

            if (_curQuantity == 0)
            {
                quantityDownBtn.Enabled = false;
            }
            else
            {
                quantityDownBtn.Enabled = true;
            }

            if (MyController.MaximumPrintCount != -1 && MyController.PrintsOrdered >= MyController.MaximumPrintCount)
            {
                quantityUpBtn.Enabled = false;
            }
            else
            {
                quantityUpBtn.Enabled = true;
            }

            if (MyController.IsPricingEnabled)
            {
                orderFields.OrderTotal = MyController.OrderTotal;
            }

            UpdateOrderTotals();
        }

        /// <summary>
        /// The cart totals are refreshed only when the order total or the print count is visible,
        /// and before those values are read. The maximum-print check runs last.
        /// </summary>
        protected void UpdateOrderTotals()
        {
            if (orderFields.OrderTotalVisible || orderFields.PrintsOrderedVisible)
            {
                MyController.RefreshCartTotals();
            }

            if (orderFields.OrderTotalVisible)
            {
                orderFields.OrderTotal = MyController.OrderTotal;
            }

            if (orderFields.TotalPicturesVisible)
            {
                orderFields.TotalPictures = MyController.TotalImages.ToString();
            }

            if (orderFields.PrintsOrderedVisible)
            {
                orderFields.PrintsOrdered = MyController.PrintsOrdered.ToString();
            }

            MaximumPrintCountCheck();
        }

        /// <summary>
        /// Warns only when a maximum is set, prints ordered strictly exceed it, and the warning has
        /// not been shown. For example, with a maximum of 50, 50 prints give no warning and 51 do.
        /// </summary>
        private void MaximumPrintCountCheck()
        {
            int maximum = MyController.MaximumPrintCount;

            if (maximum == -1)
            {
                return;
            }

            if (MyController.PrintsOrdered <= maximum)
            {
                return;
            }

            if (MyController.PrintsExceededWarningDisplayed)
            {
                return;
            }

            ShowPrintsExceededWarning(maximum);
        }

        /// <summary>
        /// The dialog is modal. The displayed flag is set only after it closes, so later checks
        /// skip the warning while the flag stays set.
        /// </summary>
        private void ShowPrintsExceededWarning(int maximum)
        {
            KioskMessageBoxXL messageBox = new KioskMessageBoxXL();
            messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            messageBox.LabelDatabaseKeys = "Common.OK";
            messageBox.AutoDismissButtonIndex = 0;
            messageBox.AutoDismissSeconds = 0;

            string message = MyController.GetPrintsExceededMessage(maximum);

            messageBox.MessageDatabaseKey = message;
            messageBox.Owner = this;
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Info";

            messageBox.ShowDialog();

            MyController.PrintsExceededWarningDisplayed = true;
        }

        /// <summary>
        /// Enabling goes through UpdateProductNavigationGUI rather than simply turning all three
        /// buttons on; disabling turns the next, previous and delete buttons off.
        /// </summary>
        private void EnableNavProductButtons(bool enable)
        {
            if (enable)
            {
                UpdateProductNavigationGUI();
            }
            else
            {
                nextProductButton.Enabled = enable;
                previousProductButton.Enabled = enable;
                DeleteProductButton.Enabled = enable;
            }
        }

        /// <summary>
        /// Editing is allowed only when the active image hole holds a picture.
        /// </summary>
        private void UpdateEditPhotoButton()
        {
            if (MyController.ActiveImageHoleEmpty)
            {
                editButton.Enabled = false;
            }
            else
            {
                editButton.Enabled = true;
            }
        }
    }
}
