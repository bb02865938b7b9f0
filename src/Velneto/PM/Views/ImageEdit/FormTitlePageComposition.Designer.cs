namespace Velneto.PM.Views.ImageEdit
{
    using Velneto.PM.AppObjects;
    using Velneto.PM.GUIComponents;
    using Velneto.PM.Views;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Input;
    using Velneto.RetailPlatform.Media;
    using Velneto.RetailPlatform.ProductSupport;
    using Velneto.RetailPlatform.ShoppingCart.Conversion;
    using Microsoft.ApplicationBlocks.UIProcess;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Velneto.PM.GUIComponentsXL;

    public class FormTitlePageCompositionXL : KpkFormBaseXL, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, IProvideIRenderables2, IProvideIRenderables, IProvideScrollingControls, IEditPicturePanel, IDragWindowTarget, ISortPanel
    {
        private System.ComponentModel.Container components;
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        private ImaCompositionEditor pagePreviewComposition;
        protected TransparentLabel titlePageLbl;
        protected PhotoBookHelper.CutOutHelper _cutout;
        private TNCollageCellXL[] _TNScrollImageCells;
        private DragWindow _dragWindow;
        private System.Drawing.Point _dropPosition;
        private Bitmap bmp;
        private int _currentSelectedImageLayer = 1;
        private const int _currentPreviewPage = 0;
        private FormEditPicturePanelXL _editpanel;
        private bool addingPicture;
        private bool _isEditPanelClosed;
        private IMediaSupport _media;
        private bool _rotateEnabled = true;
        private int _cutoutHighlightLayer = 0;
        protected KioskMessageBoxXL pleaseWaitBox;
        private SmoothScrollBox smoothScrollBox1;
        private TransparentLabel bookNameSize;
        private ImageButtonWithLabel rotateBtn;
        private ImageButtonWithLabel addTextBtn;
        private ImageButtonWithLabel changeLayoutBtn;
        private ImageButtonWithLabel editPictureBtn;

        [DllImport("user32.dll")]
        private static extern bool GetCursorPos(ref Point lpPoint);

        private FormTitlePageComposition.IController MyController
        {
            get
            {
                return this.Controller as FormTitlePageComposition.IController;
            }
        }

        public FormTitlePageCompositionXL(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
            pagePreviewComposition.DefaultScaleApplicationMode = ScaleApplicationMode.ScaleUniformly;
            pagePreviewComposition.LayerHitTestMode = ImaCompositionEditor.HitTestMode.HitLayerRoi;
            pagePreviewComposition.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.LayerRoi;


            this._logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormTitlePageComposition");
            this._media = MediaSupport.Instance;
            InitPleaseWait();
        }

        private void DisposeEditPanels()
        {
            if (this._editpanel != null)
            {
                this._editpanel.Hide();
                this._editpanel.Dispose();
                this._editpanel = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveEventHandlers();
                if (smoothScrollBox1 != null)
                {
                    for (int i = 0; i < smoothScrollBox1.NumberOfRows; ++i)
                    {
                        foreach (Control c in smoothScrollBox1.GetControlsInRow(i))
                        {
                            try
                            {
                                TNCollageCellXL imgCell = c as TNCollageCellXL;
                                if (imgCell != null)
                                {
                                    imgCell.ImageCellTouched -= new EventHandler(this._TNScrollImageCell_ImageCellTouched);
                                    imgCell.MouseDown -= new MouseEventHandler(this._TNScrollImageCell_MouseDown);
                                }
                            }
                            catch (System.Exception err)
                            {
                                this._logger.LogErr("Error {0}", err.ToString());
                            }
                        }
                    }
                    this.smoothScrollBox1.RemoveAllRows();
                }
                this._TNScrollImageCells = null;
                try
                {
                    this.suspendRendering();
                }
                catch (System.Exception)
                {
                }

                if (this.pleaseWaitBox != null)
                {
                    this.pleaseWaitBox.Dispose();
                    this.pleaseWaitBox = null;
                }

                if (this._editpanel != null)
                {
                    this._editpanel.Dispose();
                    this._editpanel = null;
                }
                if (this._dragWindow != null)
                {
                    this._dragWindow.Dispose();
                    this._dragWindow = null;
                }

                if (components != null)
                {
                    components.Dispose();
                    components = null;
                }

                if (bmp != null)
                {
                    bmp.Dispose();
                    bmp = null;
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.pagePreviewComposition = new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor();
            this.titlePageLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.smoothScrollBox1 = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.bookNameSize = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.rotateBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.addTextBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.changeLayoutBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.editPictureBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // pagePreviewComposition
            // 
            this.pagePreviewComposition.ActiveLayerCorners = ((Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners)(((((Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.Southwest | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.Northwest) 
            | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.Southeast) 
            | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.Northeast))));
            this.pagePreviewComposition.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.pagePreviewComposition.DefaultDropShadowAngle = 135F;
            this.pagePreviewComposition.DefaultDropShadowBlurWidth = 0.01F;
            this.pagePreviewComposition.DefaultDropShadowColor = System.Drawing.Color.Black;
            this.pagePreviewComposition.DefaultDropShadowOffset = 0.01F;
            this.pagePreviewComposition.DefaultDropShadowOpacity = 0.5F;
            this.pagePreviewComposition.DefaultLocationLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LocationLimitMode.MustBeInside;
            this.pagePreviewComposition.DefaultPrimaryLayerRoiTreatment = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.PrimaryLayerRoiTreatment.LayerRoi;
            this.pagePreviewComposition.DefaultScaleApplicationMode = Velneto.RetailPlatform.Imaging.ImageObjects.ScaleApplicationMode.ScaleUniformly;
            this.pagePreviewComposition.DefaultScaleLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.ScaleLimitMode.ScaleNotMoreThanOriginal;
            this.pagePreviewComposition.DefaultSolidMarginColor = System.Drawing.Color.White;
            this.pagePreviewComposition.DefaultSolidMarginCropBias = 0.2F;
            this.pagePreviewComposition.DefaultSolidMarginWidth = 0.005F;
            this.pagePreviewComposition.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.pagePreviewComposition.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.pagePreviewComposition.HighlightWidth = 3F;
            this.pagePreviewComposition.HilightColor = System.Drawing.Color.Red;
            this.pagePreviewComposition.LayerHitTestMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HitTestMode.HitLayerRoi;
            this.pagePreviewComposition.Location = new System.Drawing.Point(344, 145);
            this.pagePreviewComposition.MinimumContentRoiWH = 0F;
            this.pagePreviewComposition.MinimumLayerRoiWH = 0.5F;
            this.pagePreviewComposition.MouseWheelMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.WheelMode.ZoomLayer;
            this.pagePreviewComposition.MouseWheelRotateSnaps = false;
            this.pagePreviewComposition.Name = "pagePreviewComposition";
            this.pagePreviewComposition.RoiPanFactor = 0.1F;
            this.pagePreviewComposition.RotateSnapDegrees = 0F;
            this.pagePreviewComposition.Selectable = true;
            this.pagePreviewComposition.SelectionHilightVisibility = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HilightVisibility.Always;
            this.pagePreviewComposition.SelectNextLayerOnClick = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.SelectNextLayerOnClickMode.Off;
            this.pagePreviewComposition.ShiftFactor = 0.01F;
            this.pagePreviewComposition.Size = new System.Drawing.Size(792, 612);
            this.pagePreviewComposition.SizeHandleDimension = 25;
            this.pagePreviewComposition.TabIndex = 8;
            this.pagePreviewComposition.Text = "pagePreviewComposition";
            this.pagePreviewComposition.ZoomFactor = 1.05F;
            this.pagePreviewComposition.LayerChanged += new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangedEvent(this.pagePreviewComposition_LayerChanged);
            this.pagePreviewComposition.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pagePreviewComposition_MouseDown);
            // 
            // titlePageLbl
            // 
            this.titlePageLbl.DatabaseKey = "PhotoBook.TitlePage";
            this.titlePageLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.titlePageLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Screen;
            this.titlePageLbl.ForeColor = System.Drawing.Color.White;
            this.titlePageLbl.IdentifierForControl = null;
            this.titlePageLbl.Location = new System.Drawing.Point(1185, 99);
            this.titlePageLbl.Name = "titlePageLbl";
            this.titlePageLbl.Size = new System.Drawing.Size(262, 36);
            this.titlePageLbl.StaticContentControl = true;
            this.titlePageLbl.TabIndex = 81;
            this.titlePageLbl.Text = "PhotoBook.TitlePage";
            this.titlePageLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.titlePageLbl.TextAlignLocked = false;
            this.titlePageLbl.TextColorKey = null;
            this.titlePageLbl.TextDatabaseKey = "PhotoBook.TitlePage";
            this.titlePageLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Screen;
            this.titlePageLbl.TextMargin = 0;
            this.titlePageLbl.TextOpacity = 255;
            this.titlePageLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.titlePageLbl.TextUseParentText = true;
            this.titlePageLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // smoothScrollBox1
            // 
            this.smoothScrollBox1.AllowDeselection = true;
            this.smoothScrollBox1.AllowScrollWrap = false;
            this.smoothScrollBox1.AllowSlideScrolling = false;
            this.smoothScrollBox1.BackColor = System.Drawing.Color.Black;
            this.smoothScrollBox1.BackgroundImageKey = "FormBorderCompositionXL.ScrollerBackground";
            this.smoothScrollBox1.BorderAroundScrollList = 1;
            this.smoothScrollBox1.BorderBetweenControls = 5;
            this.smoothScrollBox1.BorderBetweenRows = 5;
            this.smoothScrollBox1.BorderSize = 1;
            this.smoothScrollBox1.DownButtonImageKey = "Common.LongArrowNext";
            this.smoothScrollBox1.EnhanceSlideScrollingControl = 0;
            this.smoothScrollBox1.HideScrollBar = false;
            this.smoothScrollBox1.HorizontalBuffer = 5;
            this.smoothScrollBox1.ImageKeyBackground = "FormBorderCompositionXL.ScrollerBackground";
            this.smoothScrollBox1.ImageKeyDivider = "";
            this.smoothScrollBox1.ImageKeyDownButton = "Common.LongArrowNext";
            this.smoothScrollBox1.ImageKeyScrollBar = "FormBatchSelectTN.TrackbarBackground";
            this.smoothScrollBox1.ImageKeyScrollKnob = "FormBatchSelectTN.TrackbarKnob";
            this.smoothScrollBox1.ImageKeySelectionBox = "";
            this.smoothScrollBox1.ImageKeyUpButton = "Common.LongArrowPrev";
            this.smoothScrollBox1.LeftMargin = 0;
            this.smoothScrollBox1.Location = new System.Drawing.Point(49, 826);
            this.smoothScrollBox1.Name = "smoothScrollBox1";
            this.smoothScrollBox1.NumberOfSelectedRow = -1;
            this.smoothScrollBox1.PauseLayoutRedrawing = false;
            this.smoothScrollBox1.PauseUpdating = false;
            this.smoothScrollBox1.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.None;
            this.smoothScrollBox1.ScrollBarImageKey = "FormBatchSelectTN.TrackbarBackground";
            this.smoothScrollBox1.ScrollingAmount = 10;
            this.smoothScrollBox1.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.None;
            this.smoothScrollBox1.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.VerticalOnly;
            this.smoothScrollBox1.ScrollingSpeed = 10;
            this.smoothScrollBox1.ScrollingSteps = 15;
            this.smoothScrollBox1.ScrollKnobImageKey = "FormBatchSelectTN.TrackbarKnob";
            this.smoothScrollBox1.SelectedRow = -1;
            this.smoothScrollBox1.SelectionAlwaysVisible = false;
            this.smoothScrollBox1.ShowSelectedRow = false;
            this.smoothScrollBox1.Size = new System.Drawing.Size(1382, 187);
            this.smoothScrollBox1.TabIndex = 97;
            this.smoothScrollBox1.TopMargin = 0;
            this.smoothScrollBox1.TopRowAlwaysSelected = false;
            this.smoothScrollBox1.UpButtonImageKey = "Common.LongArrowPrev";
            this.smoothScrollBox1.UseDeselection = true;
            this.smoothScrollBox1.UseDividers = false;
            this.smoothScrollBox1.UseScrollWrap = false;
            this.smoothScrollBox1.UseSelectedRow = false;
            this.smoothScrollBox1.UseSelectionAlwaysVisible = false;
            this.smoothScrollBox1.UseSlideScrolling = false;
            this.smoothScrollBox1.UseSnapToGrid = true;
            this.smoothScrollBox1.UseTopRowAlwaysSelected = false;
            this.smoothScrollBox1.UseVerticalDivider = false;
            this.smoothScrollBox1.VerticalBuffer = 5;
            this.smoothScrollBox1.VerticalDividerImageKey = "";
            this.smoothScrollBox1.ClickEvent += new Velneto.RetailPlatform.Gui.WinForm.ClickEventHandler(this.smoothScrollBox1_ClickEvent);
            // 
            // bookNameSize
            // 
            this.bookNameSize.DatabaseKey = "";
            this.bookNameSize.Font = new System.Drawing.Font("Arial", 10F);
            this.bookNameSize.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Screen;
            this.bookNameSize.ForeColor = System.Drawing.Color.White;
            this.bookNameSize.IdentifierForControl = null;
            this.bookNameSize.Location = new System.Drawing.Point(29, 99);
            this.bookNameSize.Name = "bookNameSize";
            this.bookNameSize.Size = new System.Drawing.Size(512, 36);
            this.bookNameSize.StaticContentControl = true;
            this.bookNameSize.TabIndex = 98;
            this.bookNameSize.Text = "bookNameSize";
            this.bookNameSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bookNameSize.TextAlignLocked = false;
            this.bookNameSize.TextColorKey = null;
            this.bookNameSize.TextDatabaseKey = "";
            this.bookNameSize.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Screen;
            this.bookNameSize.TextMargin = 0;
            this.bookNameSize.TextOpacity = 255;
            this.bookNameSize.TextTrimming = System.Drawing.StringTrimming.Word;
            this.bookNameSize.TextUseParentText = true;
            this.bookNameSize.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // rotateBtn
            // 
            this.rotateBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.rotateBtn.Checked = false;
            this.rotateBtn.DatabaseKey = "Edit.Rotate";
            this.rotateBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Screen;
            this.rotateBtn.Hilighted = false;
            this.rotateBtn.IdentifierForControl = null;
            this.rotateBtn.Location = new System.Drawing.Point(1506, 270);
            this.rotateBtn.Name = "rotateBtn";
            this.rotateBtn.SecureLogging = false;
            this.rotateBtn.Size = new System.Drawing.Size(186, 159);
            this.rotateBtn.StaticContentControl = true;
            this.rotateBtn.TabIndex = 108;
            this.rotateBtn.Text = "rotateBtn";
            this.rotateBtn.TextAlignLocked = false;
            this.rotateBtn.TextColorKey = "Form.SmallButtonLabel";
            this.rotateBtn.TextDatabaseKey = "FormComboLayout.Rotate";
            this.rotateBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Screen;
            this.rotateBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.rotateBtn.TextMargin = 0;
            this.rotateBtn.TextOpacity = 255;
            this.rotateBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.rotateBtn.TextUseParentText = false;
            this.rotateBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.rotateBtn.UseVisualStyleBackColor = true;
            this.rotateBtn.Click += new System.EventHandler(this.rotateBtn_Click);
            // 
            // addTextBtn
            // 
            this.addTextBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.addTextBtn.Checked = false;
            this.addTextBtn.DatabaseKey = "Edit.AddText";
            this.addTextBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Screen;
            this.addTextBtn.Hilighted = false;
            this.addTextBtn.IdentifierForControl = null;
            this.addTextBtn.Location = new System.Drawing.Point(1716, 270);
            this.addTextBtn.Name = "addTextBtn";
            this.addTextBtn.SecureLogging = false;
            this.addTextBtn.Size = new System.Drawing.Size(186, 159);
            this.addTextBtn.StaticContentControl = true;
            this.addTextBtn.TabIndex = 113;
            this.addTextBtn.Text = "addTextBtn";
            this.addTextBtn.TextAlignLocked = false;
            this.addTextBtn.TextColorKey = "Form.SmallButtonLabel";
            this.addTextBtn.TextDatabaseKey = "Edit.AddText";
            this.addTextBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Screen;
            this.addTextBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.addTextBtn.TextMargin = 0;
            this.addTextBtn.TextOpacity = 255;
            this.addTextBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.addTextBtn.TextUseParentText = false;
            this.addTextBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.addTextBtn.UseVisualStyleBackColor = true;
            this.addTextBtn.Click += new System.EventHandler(this.addTextBtn_Click);
            // 
            // changeLayoutBtn
            // 
            this.changeLayoutBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.changeLayoutBtn.Checked = false;
            this.changeLayoutBtn.DatabaseKey = "Common.ChangeLocation";
            this.changeLayoutBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Screen;
            this.changeLayoutBtn.Hilighted = false;
            this.changeLayoutBtn.IdentifierForControl = null;
            this.changeLayoutBtn.Location = new System.Drawing.Point(1506, 459);
            this.changeLayoutBtn.Name = "changeLayoutBtn";
            this.changeLayoutBtn.SecureLogging = false;
            this.changeLayoutBtn.Size = new System.Drawing.Size(186, 159);
            this.changeLayoutBtn.StaticContentControl = true;
            this.changeLayoutBtn.TabIndex = 114;
            this.changeLayoutBtn.Text = "changeLayoutBtn";
            this.changeLayoutBtn.TextAlignLocked = false;
            this.changeLayoutBtn.TextColorKey = "Form.SmallButtonLabel";
            this.changeLayoutBtn.TextDatabaseKey = "FormBorderComposition.ChangeInput";
            this.changeLayoutBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Screen;
            this.changeLayoutBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.changeLayoutBtn.TextMargin = 0;
            this.changeLayoutBtn.TextOpacity = 255;
            this.changeLayoutBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.changeLayoutBtn.TextUseParentText = false;
            this.changeLayoutBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.changeLayoutBtn.UseVisualStyleBackColor = true;
            this.changeLayoutBtn.Click += new System.EventHandler(this.changeLayoutBtn_Click);
            // 
            // editPictureBtn
            // 
            this.editPictureBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.editPictureBtn.Checked = false;
            this.editPictureBtn.DatabaseKey = "Edit.EditPicture";
            this.editPictureBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Screen;
            this.editPictureBtn.Hilighted = false;
            this.editPictureBtn.IdentifierForControl = null;
            this.editPictureBtn.Location = new System.Drawing.Point(1716, 459);
            this.editPictureBtn.Name = "editPictureBtn";
            this.editPictureBtn.SecureLogging = false;
            this.editPictureBtn.Size = new System.Drawing.Size(186, 159);
            this.editPictureBtn.StaticContentControl = true;
            this.editPictureBtn.TabIndex = 115;
            this.editPictureBtn.Text = "editPictureBtn";
            this.editPictureBtn.TextAlignLocked = false;
            this.editPictureBtn.TextColorKey = "Form.SmallButtonLabel";
            this.editPictureBtn.TextDatabaseKey = "Edit.EditPicture";
            this.editPictureBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Screen;
            this.editPictureBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.editPictureBtn.TextMargin = 0;
            this.editPictureBtn.TextOpacity = 255;
            this.editPictureBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.editPictureBtn.TextUseParentText = false;
            this.editPictureBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.editPictureBtn.UseVisualStyleBackColor = true;
            this.editPictureBtn.Click += new System.EventHandler(this.editPictureBtn_Click);
            // 
            // FormTitlePageCompositionXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.editPictureBtn);
            this.Controls.Add(this.changeLayoutBtn);
            this.Controls.Add(this.addTextBtn);
            this.Controls.Add(this.rotateBtn);
            this.Controls.Add(this.bookNameSize);
            this.Controls.Add(this.smoothScrollBox1);
            this.Controls.Add(this.titlePageLbl);
            this.Controls.Add(this.pagePreviewComposition);
            this.MessageTextKey = "FormTitlePageComposition.Message";
            this.Name = "FormTitlePageCompositionXL";
            this.ScreenTitleTextKey = "FormTitlePageCompositionXL.ScreenTitle";
            this.ShowInTaskbar = false;
            this.Text = "FormTitlePageComposition";
            this.Controls.SetChildIndex(this.pagePreviewComposition, 0);
            this.Controls.SetChildIndex(this.titlePageLbl, 0);
            this.Controls.SetChildIndex(this.smoothScrollBox1, 0);
            this.Controls.SetChildIndex(this.bookNameSize, 0);
            this.Controls.SetChildIndex(this.rotateBtn, 0);
            this.Controls.SetChildIndex(this.addTextBtn, 0);
            this.Controls.SetChildIndex(this.changeLayoutBtn, 0);
            this.Controls.SetChildIndex(this.editPictureBtn, 0);
            this.ResumeLayout(false);

        }

        private void pagePreviewComposition_LayerChanged(int layerIndex, object tag, ImaCompositionEditor.LayerChangeMode whatChanged, double val1, double val2)
        {
            switch (whatChanged)
            {
                case ImaCompositionEditor.LayerChangeMode.SelectionChanged:
                    _currentSelectedImageLayer = pagePreviewComposition.SelectedLayerIndex;
                    this.MyController.CurrentPictureInfo = tag as IProductInputHole;

                    break;
                case ImaCompositionEditor.LayerChangeMode.RoiChanged:
                case ImaCompositionEditor.LayerChangeMode.KeyboardRoiMove:
                    pagePreviewComposition.SelectedLayerIndex = _currentSelectedImageLayer;
                    this.MyController.CurrentPictureInfo = tag as IProductInputHole;
                    if (this.MyController.CurrentPictureInfo != null)
                    {
                        Velneto.RetailPlatform.Imaging.Common.Roi newRoi = new Velneto.RetailPlatform.Imaging.Common.Roi(pagePreviewComposition.GetLayerRoi(pagePreviewComposition.SelectedLayerIndex));
                        this.MyController.DoZoomPanEdit(this.MyController.CurrentPictureInfo, newRoi);
                        pagePreviewComposition.SuspendVisualSynchronization();
                        this.MyController.GetPreviewPage(_currentPreviewPage);
                        if (_editpanel != null)
                        {
                            _editpanel.UpdateButtons();
                        }
                    }

                    break;
            }
        }

        private void pagePreviewComposition_MouseDown(object sender, MouseEventArgs e)
        {

        }

        private void smoothScrollBox1_ClickEvent(int rownum)
        {
        }

        #region Controller events
        private void MyController_PageLayoutComplete()
        {
            if (this.InvokeRequired)
            {
                if (!this.IsActiveForm)
                {
                    return;
                }
                this.BeginInvoke(new FormTitlePageComposition.PageLayoutCompleteHandler(DoLayoutComplete));
            }
            else
            {
                DoLayoutComplete();
            }
        }

        private void DoLayoutComplete()
        {
            this.pagePreviewComposition.SuspendVisualSynchronization();
            this.MyController.GetPreviewPage(_currentPreviewPage);
            UpdatePageScrollingButtons();
        }

        private void GetLayoutPages()
        {
            this.MyController.GetPreviewPage(_currentPreviewPage);
            UpdatePageScrollingButtons();
        }

        protected bool ShowDiscardChangesWarning()
        {
            KioskMessageBoxXL MediaBackupTypeBox = new KioskMessageBoxXL();

            MediaBackupTypeBox.ButtonDatabaseKeys = "Dialog.Button.OK,Common.SmallRedCancel";
            MediaBackupTypeBox.LabelDatabaseKeys = "FormBatchSelectTN.BackupYes,FormBatchSelectTN.BackupNo";
            MediaBackupTypeBox.AutoDismissButtonIndex = 0;
            MediaBackupTypeBox.AutoDismissSeconds = 0;
            MediaBackupTypeBox.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
            MediaBackupTypeBox.BackgroundDatabaseKey = "Dialog.Background.Alert";

            MediaBackupTypeBox.Owner = this;
            MediaBackupTypeBox.ShowDialog();

            int nButton = MediaBackupTypeBox.ButtonPressed;

            MediaBackupTypeBox.Dispose();
            MediaBackupTypeBox = null;

            return (nButton == 0);   // yes left
        }
        #endregion  //Controller Events

        #region IKioskForm Interface
        public override void HandleAction()
        {
            if (!FormActive)
                return;

            if (MyController.imageSelectedIndex == -1)
            {
                KioskMessageBoxXL hasNotTouchedImageMsgBox = new KioskMessageBoxXL();
                hasNotTouchedImageMsgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                hasNotTouchedImageMsgBox.MessageDatabaseKey = "FormTitlePageComposition.NeedImage";
                hasNotTouchedImageMsgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                hasNotTouchedImageMsgBox.LabelDatabaseKeys = "Common.OK";
                hasNotTouchedImageMsgBox.ShowDialog();
                hasNotTouchedImageMsgBox.Dispose();
                hasNotTouchedImageMsgBox = null;
            }
            else
            {
                if (MyController.firstTimeSort)
                {
                    MyController.SortImages();
                }
                this.MyController.HandleAction();
            }

        }

        public override void HandlePrevious()
        {
            if (!FormActive)
                return;

            if (ShowDiscardChangesWarning())
            {
                // stop any timers....
                this.StopCheckingForMediaGone();

                if (this._editpanel != null)
                {
                    this._editpanel.Hide();
                }
                MyController.HandlePrevious();
            }
        }

        protected override bool VerifyStartOver()
        {
            bool bOK2StartOver = false;

            if (!FormActive)
                return  false;

            if (ForceStartOver)
            {
                return true;
            }
            bOK2StartOver = base.VerifyStartOver();

            if (bOK2StartOver)
            {
                if (this._editpanel != null)
                {
                    this._editpanel.Hide();
                }
            }

            return bOK2StartOver;
        }

        public override void HandleTimeout()
        {
            base.HandleTimeout();
        }


        private void MyController_PreviewPageReady(int pageIndex, Image page)
        {
            if (this.InvokeRequired)
            {
                if (!this.IsActiveForm)
                {
                    return;
                }
                this.BeginInvoke(new FormTitlePageComposition.PreviewPageReadyHandler(DoPreviewPageReady), pageIndex, page);
            }
            else
            {
                DoPreviewPageReady(pageIndex, page);
            }
        }

        private void DoPreviewPageReady(int pageIndex, Image img)
        {
            try
            {
                if (!this.FormActive)
                    return;

                if (pageIndex == _currentPreviewPage)
                {
                    this.pagePreviewComposition.SuspendVisualSynchronization();
                    int prevMarginLayer = pagePreviewComposition.GetLayerIndex("margin");
                    if (prevMarginLayer >= 0)
                    {
                        pagePreviewComposition.RemoveLayer(prevMarginLayer);
                    }

                    int prevTextLayer = pagePreviewComposition.GetLayerIndex("text");
                    if (prevTextLayer >= 0)
                    {
                        pagePreviewComposition.RemoveLayer(prevTextLayer);
                    }

                    this.pagePreviewComposition.RemoveAllLayers();

                    if (img == null)
                    {
                        img = this.MyController.GetImage((uint)pagePreviewComposition.Width, (uint)pagePreviewComposition.Height);
                    }

                    pagePreviewComposition.AddLayer(img, "background", 0.0, 0.0, 1.0, 0.0, 0, Selectability.Unselectable, Rotatability.NoRotate, Movability.Immovable, Sizeability.Unsizeable);

                    // she says that it will have zero or one image hole.  But the name photos or title page don't have image holes.
                    foreach (Velneto.RetailPlatform.Imaging.ImageObjects.IProductInputHole ph in ((Velneto.RetailPlatform.SpecialtyProduct.Common.ISpecialtyProductPart)this.MyController.GetMyPhotoBookPage(pageIndex)).Holes)
                    {
                        float leftMargin = 0.0f;
                        float rightMargin = 0.0f;
                        float topMargin = 0.0f;
                        float bottomMargin = 0.0f;
                        double width;
                        double height;
                        double left;
                        double top;
                        if (this.MyController.GetMyPhotoBookPage(pageIndex) is Velneto.RetailPlatform.PhotoBook.PhotoBookCTSPage)
                        {
                            width = ph.ImageNormalizedRoi.Width;
                            height = ph.ImageNormalizedRoi.Height;
                            left = ph.ImageNormalizedRoi.XLoc;
                            top = ph.ImageNormalizedRoi.YLoc;
                        }
                        else
                        {
                            width = ph.ImageWithShadowNormalizedRoi.Width;
                            height = ph.ImageWithShadowNormalizedRoi.Height;
                            left = ph.ImageWithShadowNormalizedRoi.XLoc;
                            top = ph.ImageWithShadowNormalizedRoi.YLoc;
                            leftMargin = (float)(ph.ImageNormalizedRoi.XLoc - ph.ImageWithShadowNormalizedRoi.XLoc);
                            rightMargin = (float)(ph.ImageWithShadowNormalizedRoi.Width - (leftMargin + ph.ImageNormalizedRoi.Width));
                            topMargin = (float)(ph.ImageNormalizedRoi.YLoc - ph.ImageWithShadowNormalizedRoi.YLoc);
                            bottomMargin = (float)(ph.ImageWithShadowNormalizedRoi.Height - (topMargin + ph.ImageNormalizedRoi.Height));
                        }

                        if (ph.Input != null)
                        {
                            Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits imageEdits = ph.Input as Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits;
                            if (this.MyController.GetMyPhotoBookPage(pageIndex) is Velneto.RetailPlatform.PhotoBook.PhotoBookCTSPage)
                            {
                                if (imageEdits.EditIsInChain(Velneto.RetailPlatform.Imaging.Common.EditNames.CropName))
                                {
                                    Velneto.RetailPlatform.Imaging.Common.Roi wholeRoi = new Velneto.RetailPlatform.Imaging.Common.Roi(0, 0, 1, 1);
                                    if (imageEdits.RegionOfInterest.Equals(wholeRoi))
                                    {
                                        imageEdits.DeleteEdit(Velneto.RetailPlatform.Imaging.Common.EditNames.CropName);
                                        imageEdits.ApplyDefaultCrop(ph.ImageNonNormalizedRoi.Width, ph.ImageNonNormalizedRoi.Height, false);
                                    }
                                }
                                else if (imageEdits.EditIsInChain(Velneto.RetailPlatform.Imaging.Common.EditNames.ProductInputCropName))
                                {
                                    Velneto.RetailPlatform.Imaging.Common.Roi wholeRoi = new Velneto.RetailPlatform.Imaging.Common.Roi(0, 0, 1, 1);
                                    if (imageEdits.RegionOfInterest.Equals(wholeRoi))
                                    {
                                        imageEdits.DeleteEdit(Velneto.RetailPlatform.Imaging.Common.EditNames.ProductInputCropName);
                                        imageEdits.ApplyDefaultCrop(ph.ImageNonNormalizedRoi.Width, ph.ImageNonNormalizedRoi.Height, false);
                                    }
                                }
                                else
                                {
                                    // they just do not provide the edits for ctx at all in some cases for reasons I do not understand
                                    imageEdits.ApplyDefaultCrop(ph.ImageNonNormalizedRoi.Width, ph.ImageNonNormalizedRoi.Height, false);
                                }
                            }

                            int photoLayer = pagePreviewComposition.AddFloatingLayer(MyController.GetImageInActiveHole(), ph, left, top, width);
                            if (!(this.MyController.GetMyPhotoBookPage(0) is Velneto.RetailPlatform.PhotoBook.PhotoBookCTSPage))                            {
                                pagePreviewComposition.SetLayerSolidMarginSettings(photoLayer, true, Color.FromArgb(0, 0, 0, 0), null, 0.5f, leftMargin, rightMargin, topMargin, bottomMargin);
                            }
                            _currentSelectedImageLayer = photoLayer;
                            pagePreviewComposition.SelectedLayerIndex = _currentSelectedImageLayer;

                            RectangleF tempLayerRoi = new RectangleF((float)imageEdits.RegionOfInterest.XLoc, (float)imageEdits.RegionOfInterest.YLoc, (float)imageEdits.RegionOfInterest.Width, (float)imageEdits.RegionOfInterest.Height);
                            pagePreviewComposition.SetLayerRoi(photoLayer, tempLayerRoi);

                            pagePreviewComposition.SetLayerProperties(photoLayer, Movability.Movable, Sizeability.SizeUniformly);
                            pagePreviewComposition.SelectedLayerIndex = photoLayer;
                        }
                    }

                    Image textImage = this.MyController.GetPageTextImage(pageIndex, Math.Max(this.pagePreviewComposition.Size.Width, this.pagePreviewComposition.Size.Height));
                    if (textImage != null)
                    {
                        pagePreviewComposition.AddLayer(textImage, "text", 0.0, 0.0, 1.0, 0.0, 2, Selectability.Unselectable, Rotatability.NoRotate, Movability.Immovable, Sizeability.Unsizeable);
                    }
                    this.pagePreviewComposition.ResumeVisualSynchronization();

                    DoHighlight();
                    //update the preview page
                    if (!this.pagePreviewComposition.Visible)
                    {
                        this.pagePreviewComposition.Show();
                    }
                }
                addingPicture = false;
                _rotateEnabled = true;
                if (_editpanel != null)
                {
                    _editpanel.UpdateButtons();
                }
                SetupButtons();
            }
            catch (Exception e)
            {
                _logger.LogErr("DoPreviewPageReady(): Error updating ImaCompositionEditor!  " + e.ToString());
            }

        }

        protected void setNameSizeLabel()
        {
            string name = _media.GetMetricOrEnglishKey(MyController.PhotoBookName);
            
            bookNameSize.Text = _media.GetTextString(name);
        }

        #endregion //IKioskForm
        #region IKioskFormView Interface

        public override void KioskViewActivated()
        {
            this.FormActive = true;
            base.ForceStartOver = false;
            MyController.EnteringForm();
            // if they came in here from one of the photobooks, then firsttimeSort will be false, and revert to our message
            if (!MyController.firstTimeSort)
            {
                pleaseWaitBox.MessageDatabaseKey = "Dialog.PleaseWait";
            }
            showPleaseWait();
            // this is never normally activated.
            // The order of things is initialize form view, which will advance to next form without showing this one IF it's been shown before.
            if (MyController.firstTimeSort)
            {
                MyController.SortImages();
            }
            MyController.PageLayoutComplete -= new FormTitlePageComposition.PageLayoutCompleteHandler(MyController_PageLayoutComplete);
            MyController.PageLayoutComplete += new FormTitlePageComposition.PageLayoutCompleteHandler(MyController_PageLayoutComplete);

			string [] vals = new string[] { "" };
            PhotoBookHelper.CutOutHelper _coverHelper;
            if (_cutout == null)
            {
                _coverHelper = PhotoBookHelper.Instance.GetCutOutInfoForSize(MyController.ProductID);
            }
            else
            {
                _coverHelper = new PhotoBookHelper.CutOutHelper(_cutout);
            }

            if (_coverHelper.IsOn)
            {
                vals[0] = MediaSupport.Instance.GetTextString("FormTitlePageComposition.Instructions_cover");
                this.AudioKey = "FormTitlePageComposition.Instructions_cover";
            }
            else
            {
                this.AudioKey = "FormTitlePageComposition.Instructions";
            }

            this.MessageText = MediaSupport.Instance.GetTextStringSubst("FormTitlePageComposition.Message", vals);
            this.MessageTextKey = "";  // disable automatic message text setting.

            this.Interval = 3000;

            StartCheckingForMediaGone();

            // they're not editing yet
            if (MyController.imageSelectedIndex == -1)
            {
                MyController.PreviewPageReady -= new FormTitlePageComposition.PreviewPageReadyHandler(MyController_PreviewPageReady);
                MyController.PreviewPageReady += new FormTitlePageComposition.PreviewPageReadyHandler(MyController_PreviewPageReady);
                GetLayoutPages();
            }
            else
            {
                this.pagePreviewComposition.SuspendVisualSynchronization();
                this.MyController.GetPreviewPage(_currentPreviewPage);
            }

            SetupThumbnails();
            SetupButtons();
            UpdatePageScrollingButtons();

            pagePreviewComposition.SuspendVisualSynchronization();
            pagePreviewComposition.MouseMode = ImaCompositionEditor.EditMode.Keyboard;

            // set up layer corner buttons. Only image layer has the corner buttons; default layer editing is fixed (content only - no roi editing with touch).
            try
            {
                Image enlargeGraphic = MediaSupport.Instance.GetButtonGraphic("Corner.Zoom", ButtonGraphicType.Normal);
                pagePreviewComposition.SetLayerCornerGraphic(ImaCompositionEditor.LayerCorners.Southeast, enlargeGraphic);
            }
            catch (Exception)
            {
            }

            if (!editPanelClosed && _editpanel != null)
            {
                pagePreviewComposition.MouseMode = ImaCompositionEditor.EditMode.Layer;
                pagePreviewComposition.SelectedLayerIndex = _currentSelectedImageLayer;

                _editpanel.Owner = this;
                _editpanel.Location = new Point(1480, 89);             
                _editpanel.Show();

            }

            setNameSizeLabel();

            addingPicture = false;	// Turn cell labels back on
            this.AudioKey = "FormFileInputSelectOneForTitlePage.SelectOneAudio";

            this.pagePreviewComposition.HilightColor = Color.FromArgb(0, 0, 0, 0);  //hide until user touches an image
            hidePleaseWait();
        }


        public virtual void KioskViewRemoved()
        {
            this.FormActive = false;

            this.StopCheckingForMediaGone();
        }

        #endregion //Kiosk from
        #region Page Composition steps
        protected void showPleaseWait()
        {
            if (pleaseWaitBox != null)
            {
                pleaseWaitBox.BringToFront();
                pleaseWaitBox.Visible = true;
                pleaseWaitBox.Update();
            }
        }

        protected void InitPleaseWait()
        {
            this.pleaseWaitBox = new KioskMessageBoxXL();
            this.pleaseWaitBox.TextColor = Color.White;
            this.pleaseWaitBox.MessageDatabaseKey = "PleaseWaitPhotobook";
            this.pleaseWaitBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            this.pleaseWaitBox.StartPosition = FormStartPosition.CenterScreen;
            this.pleaseWaitBox.SendToBack();
            this.pleaseWaitBox.Visible = false;
            this.pleaseWaitBox.Owner = this;
            this.pleaseWaitBox.StartPosition = FormStartPosition.Manual;
            this.pleaseWaitBox.Location = new Point(this.Location.X + ((this.Width - this.pleaseWaitBox.Width) / 2), this.Location.Y + ((this.Height - this.pleaseWaitBox.Height) / 2));
            this.pleaseWaitBox.Show();
            this.pleaseWaitBox.Update();
        }

        protected void hidePleaseWait()
        {
            if (pleaseWaitBox != null)
            {
                pleaseWaitBox.SendToBack();
                pleaseWaitBox.Visible = false;
               this.Enabled = true;
            }
        }
        #endregion Page Composition Steps

        #region ISortFormProperties stuff

        public bool ActionVisible
        {
            get
            {
                return true;
            }
        }

        public string ActionGraphicKey
        {
            get
            {
                return "Navigate.Action.Done";
            }
        }

        public string ActionTextKey
        {
            get
            {
                return "Common.Continue";
            }
        }
        #endregion  //ISortFormProperties

        #region Form Specific Stuff

        protected void DoHighlight()
        {
            // let's highlight it:
            PhotoBookHelper.CutOutHelper _coverHelper;

            if (_cutout == null)
            {
                _coverHelper = PhotoBookHelper.Instance.GetCutOutInfoForSize(MyController.ProductID);
            }
            else
            {
                _coverHelper = new PhotoBookHelper.CutOutHelper(_cutout);
            }

            if (_coverHelper != null && _coverHelper.IsOn)
            {
                try
                {
                    Size actualProductSize = MyController.GetCollageProductSize();
                    Velneto.RetailPlatform.PhotoBook.IPhotoBookPage myPage = MyController.GetMyPhotoBookPage(0);
                    Velneto.RetailPlatform.Imaging.Common.Roi cutRoi = myPage.CutoutNonNormalizedRois[0];

                    double Width = cutRoi.Width * pagePreviewComposition.Size.Width / actualProductSize.Width;
                    double Height = cutRoi.Height * pagePreviewComposition.Size.Height / actualProductSize.Height;
                    double XLoc = cutRoi.XLoc * pagePreviewComposition.Size.Width / actualProductSize.Width;
                    double YLoc = cutRoi.YLoc * pagePreviewComposition.Size.Height / actualProductSize.Height;

                    bmp = new System.Drawing.Bitmap(pagePreviewComposition.Size.Width, pagePreviewComposition.Size.Height);
                    Rectangle rect = new Rectangle((int)XLoc, (int)YLoc, (int)Width, (int)Height);
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
                    {
                        // draw green rectangle on bmp with width 6  
                        using (Pen pen = new Pen(Brushes.Green, 6))
                        {
                            // draw rectangle defined by rectangle rect in bmp  
                            g.DrawRectangle(pen, rect);
                        }
                    }

                    pagePreviewComposition.DefaultScaleApplicationMode = ScaleApplicationMode.ScaleUniformly;
                    int cutLayerIndex = pagePreviewComposition.AddLayer(bmp, "box", 0.0, 0.0, 1.0, 0.0, 99, Selectability.Unselectable, Rotatability.NoRotate, Movability.Immovable, Sizeability.Unsizeable);
                    this._cutoutHighlightLayer = cutLayerIndex;
                    pagePreviewComposition.SetLayerProperties(cutLayerIndex, Movability.Immovable, Sizeability.Unsizeable);
                }
                catch (Exception)
                {
                    _logger.LogErr("no highlight.  Only mismatch of cutout from xml to database should get here");
                }
            }


            if (this.MyController.ShowBindingMargin || this.MyController.PrintPageNumbers)
            {
                Bitmap marginImage = this.MyController.GetBindingMarginImage(pagePreviewComposition.Size.Width, pagePreviewComposition.Size.Height, 0);
                pagePreviewComposition.AddLayer(marginImage, "margin", 0.0, 0.0, 1.0, 0.0, 3, Selectability.Unselectable, Rotatability.NoRotate, Movability.Immovable, Sizeability.Unsizeable);
            }
        }

        #endregion //FormSpecific

        #region SmoothScroller
        public void DoneWithControl(Control control, int controlnum)
        {
            // we can't share inner controls accross rows...
            control.Dispose();
        }

        public Control GetControl(int controlnum)
        {
            TNCollageCellXL cell = new TNCollageCellXL();
            cell.CellIndex = controlnum;
            cell.EditsButtonVisible = false;
            cell.Expanded = false;
            cell.AlternateProductText = string.Format("{0}", controlnum + 1);
            cell.UseAlternateProductText = true;
            cell.ShowProductLabel = true;

            cell.ImageCellTouched += new EventHandler(this._TNScrollImageCell_ImageCellTouched);
            cell.MouseIsDown += new EventHandler(this._TNScrollImageCell_MouseDown);

            cell.Tag = controlnum;
            cell.ImageID = "";
            cell.Name = string.Format("imageCell{0}", controlnum);

            if (cell != null)
            {
                cell.Title = "";
            }
            else
            {
                cell.Filename = "";
            }

            cell.MaximumQuantity = -1;
            cell.ProductInfo = "";
            cell.Quantity = 0;
            cell.Selectable = true;
            cell.ToggleMode = true;
            cell.WarningVisible = false;

            this._TNScrollImageCells[controlnum] = cell;


            return cell;
        }

        // mouse down, drag window
        private void _TNScrollImageCell_MouseDown(System.Object sender, System.EventArgs e)
        {
            if (!((TNCollageCellXL)sender).Selectable)
                return;

            if (!addingPicture)
            {
                _dragWindow = new DragWindow();

                _dragWindow.Opacity = .5;
                _dragWindow.Image = ((TNCollageCellXL)sender).Picture;
                Point scrn = new Point();
                GetCursorPos(ref scrn);
                _dragWindow.Location = new Point(scrn.X - _dragWindow.Image.Width / 2, scrn.Y - _dragWindow.Image.Height / 2);

                _dropPosition = _dragWindow.Location;
                _dragWindow.Tag = ((TNCollageCellXL)sender).Tag;
                _dragWindow.TopMost = true;
                _dragWindow.Show();
                _dragWindow.Width = _dragWindow.Image.Width;
                _dragWindow.Height = _dragWindow.Image.Height;
                _dragWindow.BringToFront();
                _dragWindow.StartDragging(this);
            }
        }//end TNScrollImageCell_MouseDown

        // I've been forced into suspending my own rendering, in favor of the smooth scroller:
        public void suspendRendering()
        {
            if (pagePreviewComposition != null)
            {
                this.pagePreviewComposition.SuspendVisualSynchronization();
                this.pagePreviewComposition.RemoveAllLayers();
            }
        }

        public void resumeRendering()
        {

            this.pagePreviewComposition.ResumeVisualSynchronization();
            if (!this.pagePreviewComposition.Visible)
            {
                this.pagePreviewComposition.Show();
            }

        }

        public void _TNScrollImageCell_ImageCellTouched(System.Object sender, System.EventArgs e)
        {
            if (!FormActive)
                return;

            if (!((TNCollageCellXL)sender).Selectable)
                return;

            if (!addingPicture)
            {
                addingPicture = true;
                int imageIndex = (int.Parse(((TNCollageCellXL)sender).AlternateProductText) - 1);
                MyController.imageSelectedIndex = imageIndex; // remember their new selection
                PhotoBookHelper.CutOutHelper _coverHelper;
                if (_cutout == null)
                {
                    _coverHelper = PhotoBookHelper.Instance.GetCutOutInfoForSize(MyController.ProductID);
                }
                else
                {
                    _coverHelper = new PhotoBookHelper.CutOutHelper(_cutout);
                }
                MyController.AddPictureToPageInfo();
                MyController.PreviewPageReady -= new FormTitlePageComposition.PreviewPageReadyHandler(MyController_PreviewPageReady);
                MyController.PreviewPageReady += new FormTitlePageComposition.PreviewPageReadyHandler(MyController_PreviewPageReady);
                GetLayoutPages();
            }
        }//end scrollImageCell_ImageCellTouched

        public void ImageReady(System.Drawing.Image img, System.Windows.Forms.Control control, int controlnum, int imagenum)
        {
            if (this.InvokeRequired == true)
            {
                if (!this.IsActiveForm)
                {
                    return;
                }
                BeginInvoke(new IProvideIRenderablesReadyHandler(ImageReady), img, control, controlnum, imagenum);
            }
            else
            {
                try
                {
                    // we need to do something about nonselectable cells being preview sized, not 32x32...
                    TNCollageCellXL fistCell = control as TNCollageCellXL;

                    if (fistCell != null)
                    {
                        fistCell.Picture = img;
                    }

                    fistCell.Selectable = (img != null);
                }
                catch (Exception err)
                {
                    _logger.LogErr(@"Image Ready threw an error. " + err.Message + err.StackTrace);
                }
            }
        }

        public IRenderable ImageRenderable(Control control, int controlnum, int imagenum)
        {
            return (MyController.CurrentProductItems[controlnum].RenderProductItem());
        }
        public int MaxDimension(Control control, int controlnum, int imagenum)
        {
            return 148;  // got to get our 32x32
        }

        public int NumberofRenders(Control control, int controlnum)
        {
            return 1;   // we need only one render per composition
        }
        #endregion //SmoothScroller

        #region Edit Panel
        private void editPictureBtn_Click(object sender, EventArgs e)
        {
            if (!FormActive)
                return;

            if (this.pagePreviewComposition.SelectedLayerIndex <= 0)
            {
                this.pagePreviewComposition.SelectedLayerIndex = 1;
            }
            if (!addingPicture)
            {
                // Only create panel if it doesn't exist
                if (_editpanel == null)
                {
                    ArrayList _originalPanelButtons = new ArrayList();

                    string orderedTags = "ZoomIn,ZoomOut,Rotate,Enhancement,RetouchEditButton,PetEyeEditButton,RedEyeEditButton,AddTextEditButton,SepiaEditButton,BritContEditButton,VibrancyEditButton,ColorAdjustEditButton";

                    foreach (string tag in orderedTags.Split(','))
                    {
                        _originalPanelButtons.Add(tag.ToString());
                    }
                    // Create it
                    _editpanel = new FormEditPicturePanelXL(this, _originalPanelButtons);
                }

                // Show Edit Panel
                this.editPanelClosed = false;
                pagePreviewComposition.MouseMode = ImaCompositionEditor.EditMode.Layer;	// Keyboard allowed in this form
                _editpanel.Owner = this;
                _editpanel.Location = new Point(1480, 89);
                _editpanel.Show();

            }
        }

        private void addTextBtn_Click(object sender, EventArgs e)
        {
            if (!FormActive)
                return;

            if (!addingPicture)
            {
                // make a snapshot of the page preview composition
                // this will allow us to use a snapshot of the preview composition as a background for the text edit form
                PhotoBookHelper.CutOutHelper cover = PhotoBookHelper.Instance.GetCutOutInfoForSize(MyController.ProductID);

                // minimize investment in the following rendering pause:
                pagePreviewComposition.SuspendVisualSynchronization();
                int TextLayerIndex = this.pagePreviewComposition.GetLayerIndex("text");
                // Hide text layer
                if (TextLayerIndex >= 0)
                {
                    this.pagePreviewComposition.SetLayerVisibility(TextLayerIndex, false);
                }

               // hide the cutout highlight border too
                if (cover != null && cover.IsOn && this.pagePreviewComposition.LayerCount > 2)
                {
                    this.pagePreviewComposition.SetLayerVisibility(_cutoutHighlightLayer, false);
                }

                this.pagePreviewComposition.ResumeVisualSynchronization();
                Image img = pagePreviewComposition.Freeze();

                // Show text layer
                if (TextLayerIndex >= 0)
                {
                    this.pagePreviewComposition.SetLayerVisibility(TextLayerIndex, true);
                }

                // show the cutout highlight border too
                if (cover != null && cover.IsOn && this.pagePreviewComposition.LayerCount > 2)
                {
                    this.pagePreviewComposition.SetLayerVisibility(_cutoutHighlightLayer, true);
                }

                // to the next form
                MyController.AddPageTextButtonClicked(_currentPreviewPage, img);
            }//end if not adding picture
        }

        private void rotateBtn_Click(object sender, EventArgs e)
        {
            if (!FormActive)
                return;

            if (!addingPicture)
            {
                _rotateEnabled = false;
                this.rotateBtn.Enabled = false;
                this.pagePreviewComposition.SuspendVisualSynchronization();
                MyController.RotatePicture(_currentPreviewPage, MyController.CurrentPictureInfo);
                MyController.GetPreviewPage(_currentPreviewPage);
            }
        }
        private void changeLayoutBtn_Click(object sender, EventArgs e)
        {
            if (!FormActive)
                return;

            if (!addingPicture)
            {
                MyController.ChangeInput();
            }
        }

        public void anyButtonClick(string buttonTag)
        {
            if (!FormActive)
                return;

            switch (buttonTag)
            {
                case "moveUp":
                    try
                    {
                        if (moveUpEnabled)
                            pagePreviewComposition.PanLayerRoi(_currentSelectedImageLayer, ImaCompositionEditor.RoiPanDirection.PanUp);
                    }
                    catch (Exception)
                    {
                        _logger.LogWarn("trying to move up but could not");  // likely not enabled correctly
                    }
                    break;
                case "moveDown":
                    try
                    {
                        if (moveDownEnabled)
                            pagePreviewComposition.PanLayerRoi(_currentSelectedImageLayer, ImaCompositionEditor.RoiPanDirection.PanDown);

                    }
                    catch (Exception)
                    {
                        _logger.LogWarn("trying to move down but could not");  // likely not enabled correctly
                    }
                    break;
                case "moveLeft":
                    try
                    {
                        if (moveLeftEnabled)
                            pagePreviewComposition.PanLayerRoi(_currentSelectedImageLayer, ImaCompositionEditor.RoiPanDirection.PanLeft);
                    }
                    catch (Exception)
                    {
                        _logger.LogWarn("trying to move left but could not");  // likely not enabled correctly
                    }
                    break;
                case "moveRight":
                    try
                    {
                        if (moveRightEnabled)
                            pagePreviewComposition.PanLayerRoi(_currentSelectedImageLayer, ImaCompositionEditor.RoiPanDirection.PanRight);
                    }
                    catch (Exception)
                    {
                        _logger.LogWarn("trying to move right but could not");  // likely not enabled correctly
                    }
                    break;
                case "ZoomIn":
                    try
                    {
                        if (zoomInEnabled)
                            pagePreviewComposition.ZoomLayerIn(_currentSelectedImageLayer);
                    }
                    catch (Exception)
                    {
                        _logger.LogWarn("trying to zoom but could not");  // likely not enabled correctly
                    }
                    break;
                case "ZoomOut":
                    try
                    {
                        if (zoomOutEnabled)
                            pagePreviewComposition.ZoomLayerOut(_currentSelectedImageLayer);
                    }
                    catch (Exception)
                    {
                        _logger.LogWarn("trying to zoom out but could not");  // likely not enabled correctly
                    }
                    break;
                #region Edit Panel
                case "Enhancement":
                    DisposeEditPanels();
                    MyController.EnhancePictureEdit(_currentPreviewPage, MyController.CurrentPictureInfo);
                    break;
                case "RetouchEditButton":
                    DisposeEditPanels();
                    MyController.RetouchPictureEdit(_currentPreviewPage, MyController.CurrentPictureInfo);
                    break;
                case "PetEyeEditButton":
                    DisposeEditPanels();
                    MyController.PetEyePictureEdit(_currentPreviewPage, MyController.CurrentPictureInfo);
                    break;
                case "RedEyeEditButton":
                    DisposeEditPanels();
                    MyController.RedEyePictureEdit(_currentPreviewPage, MyController.CurrentPictureInfo);
                    break;
                case "BritContEditButton":
                    DisposeEditPanels();
                    MyController.BritContPictureEdit(_currentPreviewPage, MyController.CurrentPictureInfo);
                    break;
                case "SepiaEditButton":
                    DisposeEditPanels();
                    MyController.SepiaPictureEdit(_currentPreviewPage, MyController.CurrentPictureInfo);
                    break;
                case "ColorAdjustEditButton":
                    DisposeEditPanels();
                    MyController.ColorAdjustPictureEdit(_currentPreviewPage, MyController.CurrentPictureInfo);
                    break;
                case "VibrancyEditButton":
                    DisposeEditPanels();
                    MyController.ColorRestoreEdit(_currentPreviewPage, MyController.CurrentPictureInfo);
                    break;
                case "ZoomCropEditButton":
                    DisposeEditPanels();
                    MyController.ZoomCropPictureEdit(_currentPreviewPage, MyController.CurrentPictureInfo);
                    break;
                case "AddTextEditButton":
                    DisposeEditPanels();
                    MyController.AddPictureTextEdit(_currentPreviewPage, MyController.CurrentPictureInfo);
                    break;
                #endregion
                case "Rotate":
                    _rotateEnabled = false;
                    this.pagePreviewComposition.SuspendVisualSynchronization();
                    MyController.RotatePicture(_currentPreviewPage, MyController.CurrentPictureInfo);
                    MyController.GetPreviewPage(_currentPreviewPage);
                    break;
            }
        }


        public bool moveDownEnabled
        {
            get
            {
                bool temp = false;
                try
                {
                    ImaCompositionEditor.RoiPanDirection pan = pagePreviewComposition.CanPanLayerRoi(this._currentSelectedImageLayer);
                    temp = ((pan & ImaCompositionEditor.RoiPanDirection.PanDown) == ImaCompositionEditor.RoiPanDirection.PanDown);
                }
                catch (Exception)
                {
                }

                return temp;
            }
            set { }
        }

        public bool moveLeftEnabled
        {
            get
            {
                bool temp = false;
                try
                {
                    ImaCompositionEditor.RoiPanDirection pan = pagePreviewComposition.CanPanLayerRoi(this._currentSelectedImageLayer);
                    temp = ((pan & ImaCompositionEditor.RoiPanDirection.PanLeft) == ImaCompositionEditor.RoiPanDirection.PanLeft);
                }
                catch (Exception)
                {
                }

                return temp;
            }
            set { }
        }
        public bool moveRightEnabled
        {
            get
            {
                bool temp = false;
                try
                {
                    ImaCompositionEditor.RoiPanDirection pan = pagePreviewComposition.CanPanLayerRoi(this._currentSelectedImageLayer);
                    temp = ((pan & ImaCompositionEditor.RoiPanDirection.PanRight) == ImaCompositionEditor.RoiPanDirection.PanRight);
                }
                catch (Exception)
                {
                }

                return temp;
            }
            set { }
        }
        public bool moveUpEnabled
        {
            get
            {
                bool temp = false;
                try
                {
                    ImaCompositionEditor.RoiPanDirection pan = pagePreviewComposition.CanPanLayerRoi(this._currentSelectedImageLayer);
                    temp = ((pan & ImaCompositionEditor.RoiPanDirection.PanUp) == ImaCompositionEditor.RoiPanDirection.PanUp);
                }
                catch (Exception)
                {
                }

                return temp;
            }
            set { }
        }

        public bool zoomInEnabled
        {
            get
            {
                bool temp = false;
                try
                {
                    temp = pagePreviewComposition.CanZoomLayerIn(this._currentSelectedImageLayer);
                }
                catch (Exception)
                {
                }

                return temp;
            }
            set { }
        }

        public bool zoomOutEnabled
        {
            get
            {
                bool temp = false;
                try
                {
                    temp = pagePreviewComposition.CanZoomLayerOut(this._currentSelectedImageLayer);
                }
                catch (Exception)
                {
                    _logger.LogWarn("way to fast and normally would crash");
                }
                return temp;
            }
            set { }
        }

        public bool editPanelClosed
        {
            get { return _isEditPanelClosed; }
            set { _isEditPanelClosed = value; }
        }
        #endregion

        public System.Drawing.Point Position
        {
            set { _dropPosition = value; }
        }

        public void WasLetGo(DragWindow dw)
        {
            if (FormActive && !addingPicture)
            {

                if (pagePreviewComposition.Bounds.Contains(this.PointToClient(_dropPosition)))
                {
                    addingPicture = true;
                    int imageIndex = int.Parse(_dragWindow.Tag.ToString());
                    MyController.imageSelectedIndex = imageIndex; // remember their new selection

                    PhotoBookHelper.CutOutHelper _coverHelper;
                    if (_cutout == null)
                    {
                        _coverHelper = PhotoBookHelper.Instance.GetCutOutInfoForSize(MyController.ProductID);
                    }
                    else
                    {
                        _coverHelper = new PhotoBookHelper.CutOutHelper(_cutout);
                    }
                    MyController.AddPictureToPageInfo();
                    MyController.PreviewPageReady -= new FormTitlePageComposition.PreviewPageReadyHandler(MyController_PreviewPageReady);
                    MyController.PreviewPageReady += new FormTitlePageComposition.PreviewPageReadyHandler(MyController_PreviewPageReady);
                    GetLayoutPages();
                }
                else
                {
                    // what about the scrollbox thumbnails:
                    try
                    {
                        Point local = this.smoothScrollBox1.PointToClient(_dropPosition);
                        System.Windows.Forms.Control c = smoothScrollBox1.GetControlAtPoint(local);
                        if (c != null && c is TNCollageCellXL)
                        {
                            int? n = c.Tag as int?;
                            if (n.Value == int.Parse(dw.Tag.ToString()))
                            {
                                addingPicture = true;
                                int imageIndex = int.Parse(dw.Tag.ToString());
                                MyController.imageSelectedIndex = imageIndex; // remember their new selection
                                PhotoBookHelper.CutOutHelper _coverHelper;
                                if (_cutout == null)
                                {
                                    _coverHelper = PhotoBookHelper.Instance.GetCutOutInfoForSize(MyController.ProductID);
                                }
                                else
                                {
                                    _coverHelper = new PhotoBookHelper.CutOutHelper(_cutout);
                                }
                                MyController.AddPictureToPageInfo();
                                MyController.PreviewPageReady -= new FormTitlePageComposition.PreviewPageReadyHandler(MyController_PreviewPageReady);
                                MyController.PreviewPageReady += new FormTitlePageComposition.PreviewPageReadyHandler(MyController_PreviewPageReady);
                                GetLayoutPages();
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            if (_dragWindow != null)
            {
                _dragWindow.Dispose();
                _dragWindow = null;
            }

            if (dw != null)
            {
                dw.Dispose();
                dw = null;
            }
        }


        public Velneto.RetailPlatform.Imaging.Common.ImageSize ImageSize(Control control, int controlnum, int imagenum)
        {
            return Velneto.RetailPlatform.Imaging.Common.ImageSize.Medium;
        }

        /// <summary>
        /// RemoveEventHandlers - Remove event handlers for this form.  Needed for Stop button
        /// </summary>
        private void RemoveEventHandlers()
        {
            this.MyController.PageLayoutComplete -= new FormTitlePageComposition.PageLayoutCompleteHandler(MyController_PageLayoutComplete);
            this.MyController.PreviewPageReady -= new FormTitlePageComposition.PreviewPageReadyHandler(MyController_PreviewPageReady);
        }

        #region touchupstuff
        private void nextThumbsBtn_Click(object sender, EventArgs e)
        {
            if (!FormActive)
                return;

            int rowNum = smoothScrollBox1.NumberOfTopRow;
            rowNum = rowNum + smoothScrollBox1.ScrollingAmount;

            if (rowNum >= this.MyController.NumberOfThumbnails)
            {
                rowNum = MyController.NumberOfThumbnails - 1;
            }

            smoothScrollBox1.ScrollUntilRowAtTop(rowNum);

            UpdatePageScrollingButtons();
        }

        private void previousThumbsBtn_Click(object sender, EventArgs e)
        {
            if (!FormActive)
                return;

            int rowNum = smoothScrollBox1.NumberOfTopRow;
            rowNum = rowNum - smoothScrollBox1.ScrollingAmount;

            if (rowNum < 0)
            {
                rowNum = 0;
            }

            smoothScrollBox1.ScrollUntilRowAtTop(rowNum);

            UpdatePageScrollingButtons();
        }

        private void UpdatePageScrollingButtons()
        {
        }


        private void SetupButtons()
        {
            if (MyController.imageSelectedIndex == -1)
            {
                editPictureBtn.Enabled = false;
                rotateBtn.Enabled = false;
                addTextBtn.Enabled = false;
            }
            else
            {
                
                editPictureBtn.Enabled = true;
                rotateBtn.Enabled = true;
                addTextBtn.Enabled = true;
            }
        }

        private void SetupThumbnails()
        {
            try
            {
                smoothScrollBox1.RemoveAllRows(true);
                this._TNScrollImageCells = new TNCollageCellXL[MyController.NumberOfThumbnails];
                smoothScrollBox1.AddPsuedoControls(0, this.MyController.NumberOfThumbnails, 1, this.GetControl(0), this, this);
            }
            catch (System.Exception err)
            {
                this._logger.LogErr("Problem setting up the form's smooth scroller.", err);
            }


        }
        #endregion //Touchup stuff

        public bool FormActive { get; set; }
        public void KioskViewReActivated()
        {
        }

        public void KioskViewSuspended()
        {
            // This form can interfere with others when it is behind something else.
            _logger.LogInfo("Form is no longer in the front.  We will dismiss the edit panels because it may block other forms and dialogs");
            DisposeEditPanels();
        }
        public bool rotateEnabled 
        {
            get
            {
                return _rotateEnabled;
            }
            set
            {
                _rotateEnabled = value;
            }
        }

        protected override bool MediaRemovedRetry()
        {
            if (!FormActive)
                return false;

            RemoveEventHandlers();
	        
            smoothScrollBox1.FlushAllRenders();           

            this.MyController.EnteringForm();

            SetupThumbnails();
            SetupButtons();
            UpdatePageScrollingButtons();

            this.MyController.PageLayoutComplete += new FormTitlePageComposition.PageLayoutCompleteHandler(MyController_PageLayoutComplete);
            MyController.PreviewPageReady += new FormTitlePageComposition.PreviewPageReadyHandler(MyController_PreviewPageReady);
            GetLayoutPages();

            return true;
        }

        public override ViewChange InitializeKioskFormView()
        {
            //This will call onload again, and we dont want to get stuf twice if we dont have to!
            ViewChange change = MyController.ShouldShowForm();


            if (change == ViewChange.CurrentForm)  //they should not return Back in this existing architecture
            {
                if (MyController.firstTimeSort)
                {
                    MyController.SortImages();
                }
                StopCheckingForMediaGone();
                hidePleaseWait();
                MyController.HandleRejection();

            }

            return change;
        }

        #region Sorting

        public bool SortByDate
        {
            get
            {
                return this.MyController.SortByDate;
            }
            set
            {
                this.MyController.SortByDate = value;
            }
        }

        #endregion

        public void editPanelClosedNamed(string tag)
        {
        }

    }

}
