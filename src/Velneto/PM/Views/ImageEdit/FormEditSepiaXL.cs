/*
 * Shows the original photo next to a preview of it with one color effect applied, plus a
 * horizontal scroller of effect thumbnails to pick from. On activation the view hooks its events
 * and starts editing through the controller. It renders the before image with the effect index set
 * to 0 and the after image with the current index, then builds one cell per effect name and asks
 * the controller for thumbnails. Thumbnails arrive through ThumbnailReady and are moved onto the
 * UI thread. Selecting a cell or pressing reset changes the controller's effect index and
 * re-renders only the after viewer. The action, timeout and confirmed previous or start-over paths
 * unhook events and call LeavingForm, and only the action path calls EndEditing(true).
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.ImageEdit
{
    public class FormEditSepiaXL : KioskEditFormBaseXL, IKioskActionSettings, IKioskViewTransition
    {
        /// <summary>
        /// Shared media instance, used here only to look up the localized display name of each
        /// effect.
        /// </summary>
        IMediaSupport _mm = MediaSupport.Instance;
        /// <summary>
        /// Becomes the scroller's ScrollingAmount, so one scroll step moves eight cells.
        /// </summary>
        protected const int ImageCellCount = 8;

        /// <summary>
        /// One cell per entry of ColorEffectNames, at the same index as the controller's effect
        /// index. PopulatePageScroller rebuilds it.
        /// </summary>
        MyImageCell[] ColorEffectTNs;
        string[] ColorEffectNames;

        LoggingHelper _logger;
        /// <summary>
        /// Reentry guard for SetViewerImage: a call made while a render is in progress returns
        /// without touching the viewer.
        /// </summary>
        private bool _rendering;

        private TransparentLabel beforeLabel;
        private ImaViewer beforeViewer;
        private ImageBox originalBackground;
        private TransparentLabel afterLabel;
        private ImaViewer afterViewer;
        private ImageBox editedBackground;
        private SmoothScrollBox smoothScroller;
        private ImageButtonWithLabel resetButton;
        private System.ComponentModel.IContainer components;

        #region Constructor

        public FormEditSepiaXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            _logger = new LoggingHelper("FormEditSepiaXL");
        }

        /// <summary>
        /// The "as" cast yields null when the controller does not implement this interface, and any
        /// member access then throws.
        /// </summary>
        private FormEditSepia.IController MyController
        {
            get { return Controller as FormEditSepia.IController; }
        }

        private FormEditSepia.IController2 MyController2
        {
            get { return Controller as FormEditSepia.IController2; }
        }

        #endregion
        #region Initialize the view

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region - Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.beforeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.beforeViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.originalBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.afterLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.afterViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.editedBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.smoothScroller = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.resetButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // beforeLabel
            // 
            this.beforeLabel.DatabaseKey = "Edit.OriginalPicture";
            this.beforeLabel.Font = new System.Drawing.Font("Arial", 13F);
            this.beforeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CTG120;
            this.beforeLabel.ForeColor = System.Drawing.Color.White;
            this.beforeLabel.IdentifierForControl = null;
            this.beforeLabel.Location = new System.Drawing.Point(200, 709);
            this.beforeLabel.Name = "beforeLabel";
            this.beforeLabel.Size = new System.Drawing.Size(384, 36);
            this.beforeLabel.StaticContentControl = true;
            this.beforeLabel.TabIndex = 41;
            this.beforeLabel.Text = "Original Picture";
            this.beforeLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.beforeLabel.TextAlignLocked = false;
            this.beforeLabel.TextColorKey = null;
            this.beforeLabel.TextDatabaseKey = "Edit.OriginalPicture";
            this.beforeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CTG120;
            this.beforeLabel.TextMargin = 0;
            this.beforeLabel.TextOpacity = ((byte)(255));
            this.beforeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.beforeLabel.TextUseParentText = true;
            this.beforeLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // beforeViewer
            // 
            this.beforeViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.beforeViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.beforeViewer.ForeColor = System.Drawing.Color.White;
            this.beforeViewer.Location = new System.Drawing.Point(108, 122);
            this.beforeViewer.Name = "beforeViewer";
            this.beforeViewer.Size = new System.Drawing.Size(569, 569);
            this.beforeViewer.TabIndex = 42;
            // 
            // originalBackground
            // 
            this.originalBackground.DatabaseKey = "FormEditSepiaXL.Background";
            this.originalBackground.IdentifierForControl = "Edit.OriginalBackground";
            this.originalBackground.Location = new System.Drawing.Point(58, 110);
            this.originalBackground.Name = "originalBackground";
            this.originalBackground.Size = new System.Drawing.Size(668, 640);
            this.originalBackground.StaticContentControl = false;
            this.originalBackground.TabIndex = 43;
            // 
            // afterLabel
            // 
            this.afterLabel.DatabaseKey = "Edit.EditedPicture";
            this.afterLabel.Font = new System.Drawing.Font("Arial", 13F);
            this.afterLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CTG120;
            this.afterLabel.ForeColor = System.Drawing.Color.White;
            this.afterLabel.IdentifierForControl = null;
            this.afterLabel.Location = new System.Drawing.Point(896, 709);
            this.afterLabel.Name = "afterLabel";
            this.afterLabel.Size = new System.Drawing.Size(384, 36);
            this.afterLabel.StaticContentControl = true;
            this.afterLabel.TabIndex = 45;
            this.afterLabel.Text = "Edited Picture";
            this.afterLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.afterLabel.TextAlignLocked = false;
            this.afterLabel.TextColorKey = null;
            this.afterLabel.TextDatabaseKey = "Edit.EditedPicture";
            this.afterLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CTG120;
            this.afterLabel.TextMargin = 0;
            this.afterLabel.TextOpacity = ((byte)(255));
            this.afterLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.afterLabel.TextUseParentText = true;
            this.afterLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // afterViewer
            // 
            this.afterViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.afterViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.afterViewer.ForeColor = System.Drawing.Color.White;
            this.afterViewer.Location = new System.Drawing.Point(803, 122);
            this.afterViewer.Name = "afterViewer";
            this.afterViewer.Size = new System.Drawing.Size(569, 569);
            this.afterViewer.TabIndex = 46;
            // 
            // editedBackground
            // 
            this.editedBackground.DatabaseKey = "FormEditSepiaXL.Background";
            this.editedBackground.IdentifierForControl = "Edit.EditedBackground";
            this.editedBackground.Location = new System.Drawing.Point(754, 110);
            this.editedBackground.Name = "editedBackground";
            this.editedBackground.Size = new System.Drawing.Size(668, 640);
            this.editedBackground.StaticContentControl = false;
            this.editedBackground.TabIndex = 47;
            // 
            // smoothScroller
            // 
            this.smoothScroller.AllowDeselection = false;
            this.smoothScroller.AllowScrollWrap = false;
            this.smoothScroller.AllowSlideScrolling = true;
            this.smoothScroller.BackgroundImageKey = "FormBorderCompositionXL.ScrollerBackground";
            this.smoothScroller.BorderAroundScrollList = 0;
            this.smoothScroller.BorderBetweenControls = 1;
            this.smoothScroller.BorderBetweenRows = 0;
            this.smoothScroller.BorderSize = 0;
            this.smoothScroller.DownButtonImageKey = "Common.LongArrowNext";
            this.smoothScroller.EnhanceSlideScrollingControl = 0;
            this.smoothScroller.HideScrollBar = false;
            this.smoothScroller.HorizontalBuffer = 1;
            this.smoothScroller.ImageKeyBackground = "FormBorderCompositionXL.ScrollerBackground";
            this.smoothScroller.ImageKeyDivider = "";
            this.smoothScroller.ImageKeyDownButton = "Common.LongArrowNext";
            this.smoothScroller.ImageKeyScrollBar = "FormBatchSelectTN.TrackbarBackground";
            this.smoothScroller.ImageKeyScrollKnob = "FormBatchSelectTN.TrackbarKnob";
            this.smoothScroller.ImageKeySelectionBox = "";
            this.smoothScroller.ImageKeyUpButton = "Common.LongArrowPrev";
            this.smoothScroller.LeftMargin = 0;
            this.smoothScroller.Location = new System.Drawing.Point(17, 765);
            this.smoothScroller.Name = "smoothScroller";
            this.smoothScroller.NumberOfSelectedRow = -1;
            this.smoothScroller.PauseLayoutRedrawing = false;
            this.smoothScroller.PauseUpdating = false;
            this.smoothScroller.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Invisible;
            this.smoothScroller.ScrollBarImageKey = "FormBatchSelectTN.TrackbarBackground";
            this.smoothScroller.ScrollingAmount = 1;
            this.smoothScroller.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Invisible;
            this.smoothScroller.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Horizontal;
            this.smoothScroller.ScrollingSpeed = 10;
            this.smoothScroller.ScrollingSteps = 10;
            this.smoothScroller.ScrollKnobImageKey = "FormBatchSelectTN.TrackbarKnob";
            this.smoothScroller.SelectedRow = -1;
            this.smoothScroller.SelectionAlwaysVisible = true;
            this.smoothScroller.ShowSelectedRow = false;
            this.smoothScroller.Size = new System.Drawing.Size(1447, 272);
            this.smoothScroller.TabIndex = 48;
            this.smoothScroller.TopMargin = 0;
            this.smoothScroller.TopRowAlwaysSelected = false;
            this.smoothScroller.UpButtonImageKey = "Common.LongArrowPrev";
            this.smoothScroller.UseDeselection = false;
            this.smoothScroller.UseDividers = false;
            this.smoothScroller.UseScrollWrap = false;
            this.smoothScroller.UseSelectedRow = false;
            this.smoothScroller.UseSelectionAlwaysVisible = true;
            this.smoothScroller.UseSlideScrolling = true;
            this.smoothScroller.UseSnapToGrid = true;
            this.smoothScroller.UseTopRowAlwaysSelected = false;
            this.smoothScroller.UseVerticalDivider = false;
            this.smoothScroller.VerticalBuffer = 0;
            this.smoothScroller.VerticalDividerImageKey = "";
            // 
            // resetButton
            // 
            this.resetButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.resetButton.Checked = false;
            this.resetButton.DatabaseKey = "Edit.Reset";
            this.resetButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CTG122;
            this.resetButton.Hilighted = false;
            this.resetButton.IdentifierForControl = null;
            this.resetButton.Location = new System.Drawing.Point(1612, 299);
            this.resetButton.Name = "resetButton";
            this.resetButton.SecureLogging = false;
            this.resetButton.Size = new System.Drawing.Size(191, 153);
            this.resetButton.StaticContentControl = true;
            this.resetButton.TabIndex = 49;
            this.resetButton.Text = "resetButton";
            this.resetButton.TextAlignLocked = false;
            this.resetButton.TextColorKey = "Dialog.ButtonText";
            this.resetButton.TextDatabaseKey = "Edit.Reset";
            this.resetButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CTG122;
            this.resetButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.resetButton.TextMargin = 0;
            this.resetButton.TextOpacity = ((byte)(255));
            this.resetButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.resetButton.TextUseParentText = false;
            this.resetButton.Trimming = System.Drawing.StringTrimming.Word;
            this.resetButton.UseVisualStyleBackColor = true;
            // 
            // FormEditSepiaXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.resetButton);
            this.Controls.Add(this.smoothScroller);
            this.Controls.Add(this.afterLabel);
            this.Controls.Add(this.afterViewer);
            this.Controls.Add(this.editedBackground);
            this.Controls.Add(this.beforeLabel);
            this.Controls.Add(this.beforeViewer);
            this.Controls.Add(this.originalBackground);
            this.MessageText = "";
            this.MessageTextKey = "FormEditSepia.Message";
            this.Name = "FormEditSepiaXL";
            this.Controls.SetChildIndex(this.originalBackground, 0);
            this.Controls.SetChildIndex(this.beforeViewer, 0);
            this.Controls.SetChildIndex(this.beforeLabel, 0);
            this.Controls.SetChildIndex(this.editedBackground, 0);
            this.Controls.SetChildIndex(this.afterViewer, 0);
            this.Controls.SetChildIndex(this.afterLabel, 0);
            this.Controls.SetChildIndex(this.smoothScroller, 0);
            this.Controls.SetChildIndex(this.resetButton, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

        #region IKioskActionSettings Members

        public bool ActionVisible
        {
            get { return true; }
        }

        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        public string ActionTextKey
        {
            get { return "Common.Done"; }
        }

        #endregion

        /// <summary>
        /// ThumbnailReady is not hooked here but in KioskViewActivated, after the cells exist.
        /// DisconnectMyEvents removes all three.
        /// </summary>
        protected void ConnectMyEvents()
        {
            smoothScroller.ClickEvent += new ClickEventHandler(smoothScroller_ClickEvent);
            smoothScroller.Click += new EventHandler(smoothScroller_Click);
            resetButton.Click += resetButton_Click;
        }

        protected void DisconnectMyEvents()
        {
            smoothScroller.ClickEvent -= new ClickEventHandler(smoothScroller_ClickEvent);
            smoothScroller.Click -= new EventHandler(smoothScroller_Click);
            resetButton.Click -= resetButton_Click;
            // Removal with a new delegate instance still works because delegates compare equal by
            // target and method.
            MyController2.ThumbnailReady -= new FormEditSepia.ThumbNailReadyHandler(MyController2_ThumbnailReady);
        }

        /// <summary>
        /// Only this exit commits the edit with EndEditing(true), before leaving the form.
        /// </summary>
        public override void HandleAction()
        {
            DisconnectMyEvents();
            MyController.EndEditing(true);
            MyController2.LeavingForm();
            base.HandleAction();
        }

        /// <summary>
        /// A timeout leaves without calling EndEditing.
        /// </summary>
        public override void HandleTimeout()
        {
            DisconnectMyEvents();
            MyController2.LeavingForm();
            base.HandleTimeout();
        }

        /// <summary>
        /// Returns true only when the user pressed Continue in the warning. Only then are events
        /// unhooked and the form left, so Cancel keeps the view fully live.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            bool result = ShowDiscardChangesWarning(true);
            if (result == true)
            {
                DisconnectMyEvents();
                MyController2.LeavingForm();
            }
            return result;
        }

        protected override bool VerifyStartOver()
        {
            bool result = ShowDiscardChangesWarning(false);
            if (result == true)
            {
                DisconnectMyEvents();
                MyController2.LeavingForm();
            }
            return result;
        }

        public override void KioskViewActivated()
        {
            ConnectMyEvents();
            _rendering = false;
            _changesMade = false;
            MyController.BeginEditing();

            // GetPreviewImage takes no effect argument and reads CurrentEffectIndex. The index is
            // therefore forced to 0 for the before image and restored before the after image is
            // rendered.
            int current = MyController2.CurrentEffectIndex;
            MyController2.CurrentEffectIndex = 0;
            SetViewerImage(beforeViewer, beforeLabel);
            MyController2.CurrentEffectIndex = current;
            SetViewerImage(afterViewer, afterLabel);

            ColorEffectNames = MyController2.ColorEffectNames;

            UpdateAfterLabel(MyController2.CurrentEffectIndex);

            PopulatePageScroller();

            // Throws if the stored effect index is outside the list of effect names.
            ColorEffectTNs[MyController2.CurrentEffectIndex].SelectedState = true;
            smoothScroller.ScrollUntilRowAtTop(MyController2.CurrentEffectIndex);

            // Matches the 124x124 thumbnail viewer inside MyImageCellXL.
            MyController2.ThumbnailSize = 124;
            // The page covers every effect, so PageChanged(0) requests thumbnails for all cells at
            // once.
            MyController2.PageSize = ColorEffectNames.Length;
            // Subscribed only after the cells exist, because the handler indexes ColorEffectTNs.
            MyController2.ThumbnailReady += new FormEditSepia.ThumbNailReadyHandler(MyController2_ThumbnailReady);
            MyController2.PageChanged(0);
        }

        public override bool PreviousVisible
        {
            get { return true; }
        }

        public override bool StartOverVisible
        {
            get { return true; }
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            base.HandleAction();
        }

        /// <summary>
        /// The preview is requested at the viewer's larger side: for 569x569 that is 569. The label
        /// is then placed 8 px below the image: with the viewer at Y 122 and an image 400 high, it
        /// moves to Y 530. Any exception is logged, and the guard flag is cleared in either case.
        /// </summary>
        private void SetViewerImage(ImaViewer viewer, TransparentLabel label)
        {
            if (_rendering == true)
                return;

            try
            {
                _rendering = true;
                int maxDim = (viewer.Width > viewer.Height ? viewer.Width : viewer.Height);
                Image image = MyController.GetPreviewImage(maxDim);
                viewer.PreRenderedImageSource = image;
                if (image != null)
                {
                    label.Location = new Point(label.Location.X, viewer.Location.Y + image.Height + 8);
                    image.Dispose();
                    image = null;
                }
            }
            catch (Exception err)
            {
                _logger.LogErr("Exception occurred in FormEditSepiaXL.SetViewerImage() : {0}.", err.Message);
            }
            _rendering = false;
        }

        /// <summary>
        /// Index 0 is treated as "no edit": the label shows the NoEditApplied text instead of the
        /// edited caption.
        /// </summary>
        private void UpdateAfterLabel(int rownum)
        {
            afterLabel.TextDatabaseKey = (rownum == 0 ? "Edit.NoEditApplied" : "Edit.EditedPicture");
            afterLabel.Update();
        }

        private void previousButton_Click(object sender, EventArgs e)
        {
            base.HandlePrevious();
        }

        private void startOverButton_Click(object sender, EventArgs e)
        {
            base.HandleStartOver();
        }

        /// <summary>
        /// Each effect gets its own one-cell row. Tag stores the effect index, and the name key is
        /// "ColorEffect." plus the effect name.
        /// </summary>
        private void PopulatePageScroller()
        {
            smoothScroller.RemoveAllRows(true);
            smoothScroller.ScrollingAmount = ImageCellCount;
            smoothScroller.BorderBetweenControls = 1;
            ColorEffectTNs = new MyImageCell[ColorEffectNames.Length];
            for (int i = 0; i < ColorEffectNames.Length; i++)
            {
                System.Collections.ArrayList cells = new System.Collections.ArrayList(1);

                MyImageCell cell = new MyImageCellXL();
                cell.EffectName = _mm.GetTextString("ColorEffect." + ColorEffectNames[i]);
                cell.Tag = i;

                cells.Add(cell);
                smoothScroller.AddControls(cells);
                ColorEffectTNs[i] = cell;
            }
        }

        /// <summary>
        /// The controller may raise this from another thread. BeginInvoke queues the update on the
        /// UI thread without waiting for it.
        /// </summary>
        void MyController2_ThumbnailReady(int index, Image img)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new FormEditSepia.ThumbNailReadyHandler(DoThumbnailReadyProcessing), new object[] { index, img });
                return;
            }
            DoThumbnailReadyProcessing(index, img);
        }

        /// <summary>
        /// A failure while assigning the picture is logged, and the cell is still refreshed.
        /// </summary>
        private void DoThumbnailReadyProcessing(int index, Image img)
        {
            MyImageCell cell = ColorEffectTNs[index];
            try
            {
                cell.Picture = img;
            }
            catch (Exception e)
            {
                _logger.LogErr("DoThumbnailReadyProcessing: exception, trying to continue: {0}\n{1}", e.Message, e.StackTrace);
            }
            cell.Refresh();
        }

        /// <summary>
        /// Ignored while the form is not active. Exactly the clicked row ends up selected, then the
        /// controller index and the after preview follow it.
        /// </summary>
        private void smoothScroller_ClickEvent(int rownum)
        {
            if (this.IsActiveForm == false)
                return;

            for (int i = 0; i < ColorEffectTNs.Length; i++)
            {
                ColorEffectTNs[i].SelectedState = (i == rownum);
            }

            MyController2.CurrentEffectIndex = rownum;
            SetViewerImage(afterViewer, afterLabel);
            UpdateAfterLabel(rownum);
        }

        private void smoothScroller_Click(object sender, EventArgs e)
        {
            if (this.IsActiveForm == false)
                return;
        }

        /// <summary>
        /// Reset is the same as selecting effect 0 and scrolling the list back to its start.
        /// </summary>
        private void resetButton_Click(object sender, EventArgs e)
        {
            if (this.IsActiveForm == false)
                return;

            smoothScroller_ClickEvent(0);
            smoothScroller.ScrollUntilRowAtTop(0);
        }

        /// <summary>
        /// The previous flag picks the label and message keys for going back or starting over.
        /// Returns true only when button index 1, Continue, was pressed.
        /// </summary>
        protected bool ShowDiscardChangesWarning(bool previous)
        {
            KioskMessageBoxXL dlg = new KioskMessageBoxXL();
            dlg.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
            dlg.LabelDatabaseKeys = (previous ?
                "FormBatchSelectTN.BackupNo,FormBatchSelectTN.BackupYes" :
                "FormBatchSelectTN.BackupNo,START_OVER_YES");
            dlg.AutoDismissButtonIndex = 0;
            dlg.AutoDismissSeconds = 0;
            dlg.MessageDatabaseKey = (previous ? "FormBatchSelectTN.LoseChangesWarning" : "START_OVER_MESSAGE");
            dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dlg.Owner = this;
            dlg.ShowDialog();
            return (dlg.ButtonPressed == 1);
        }

    }

    /// <summary>
    /// Larger cell layout: a 180x203 tile with a 124x124 thumbnail and the name under it.
    /// </summary>
    internal class MyImageCellXL : MyImageCell
    {
        public MyImageCellXL()
        {
            selectedBackgroundKey = "TN32ImageCellXL.ExpandedBackground";
            unselectedBackgroundKey = "TN32ImageCellXL.RegularBackground";
            InitializeComponent();
        }

        protected void InitializeComponent()
        {
            backgroundImageBox.DatabaseKey = "TN32ImageCellXL.RegularBackground";
            backgroundImageBox.Size = new System.Drawing.Size(180, 203);

            effectName.Location = new System.Drawing.Point(4, 171);
            effectName.Size = new System.Drawing.Size(172, 22);

            imaViewer.Location = new System.Drawing.Point(28, 39);
            imaViewer.Size = new System.Drawing.Size(124, 124);

            Size = new System.Drawing.Size(180, 203);
        }
    }
}
