using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.Views.Preview;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Device;
using EpxCtsBorderInfo;
using EPXCROPCALCULATORLib;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.ProductSupport;

using Velneto.RetailPlatform.GreetingCard;

namespace Velneto.PM.Views.ImageEdit
{
    public partial class FormMyGreetingsComposition : KpkFormBase, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, IKioskNavigationPanelSettings, IDragWindowTarget, IMorePicturesPanel, ITextEditPanel, IEditPicturePanel
    {
        private void InitializeComponent()
        {
            this.foldedCardEditor = new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor();
            this.navigationBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageButtonSave = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageButtonPrevious = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageButtonStartOver = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.saveLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.previousLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.startOverLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageButtonNextSide = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageButtonPreviousSide = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageButtonSide0 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageButtonSide1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageButtonSide2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageButtonSide3 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageButtonYourPicture = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageButtonEditPhoto = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageButtonYourText = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.transparentLabelYourText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabelEditPhoto = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabelYourPhoto = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBoxCardBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.transparentLabelPleaseWait = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.Viewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.transparentLabelNavPath = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageButtonTextEdit = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.transparentLabelMiscText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabelChangeView = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.flatCardEditor = new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor();
            this.SuspendLayout();
            // 
            // foldedCardEditor
            // 
            this.foldedCardEditor.ActiveLayerCorners = ((Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners)((((Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.TopLeftCorner | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.TopRightCorner)
                        | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.BottomRightCorner)
                        | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.BottomLeftCorner)));
            this.foldedCardEditor.BackColor = System.Drawing.Color.White;
            this.foldedCardEditor.DefaultDropShadowAngle = 135F;
            this.foldedCardEditor.DefaultDropShadowBlurWidth = 0.01F;
            this.foldedCardEditor.DefaultDropShadowColor = System.Drawing.Color.Black;
            this.foldedCardEditor.DefaultDropShadowOffset = 0.01F;
            this.foldedCardEditor.DefaultDropShadowOpacity = 0.5F;
            this.foldedCardEditor.DefaultLocationLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LocationLimitMode.LimitToSourcePerimeter;
            this.foldedCardEditor.DefaultPrimaryLayerRoiTreatment = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.PrimaryLayerRoiTreatment.ClipToSolidMargins;
            this.foldedCardEditor.DefaultScaleApplicationMode = Velneto.RetailPlatform.Imaging.ImageObjects.ScaleApplicationMode.FitShortSide;
            this.foldedCardEditor.DefaultScaleLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.ScaleLimitMode.LimitToSourceSize;
            this.foldedCardEditor.DefaultSolidMarginColor = System.Drawing.Color.White;
            this.foldedCardEditor.DefaultSolidMarginCropBias = 0.2F;
            this.foldedCardEditor.DefaultSolidMarginWidth = 0.005F;
            this.foldedCardEditor.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.foldedCardEditor.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.foldedCardEditor.HighlightWidth = 2F;
            this.foldedCardEditor.HilightColor = System.Drawing.Color.Gold;
            this.foldedCardEditor.LayerHitTestMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HitTestMode.Alpha;
            this.foldedCardEditor.Location = new System.Drawing.Point(132, 223);
            this.foldedCardEditor.MinimumContentRoiWH = 0.25F;
            this.foldedCardEditor.MinimumLayerRoiWH = 0.25F;
            this.foldedCardEditor.MouseWheelMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.WheelMode.Zoom;
            this.foldedCardEditor.MouseWheelRotateSnaps = false;
            this.foldedCardEditor.Name = "foldedCardEditor";
            this.foldedCardEditor.RoiPanFactor = 0.1F;
            this.foldedCardEditor.RotateSnapDegrees = 0F;
            this.foldedCardEditor.Selectable = true;
            this.foldedCardEditor.SelectionHilightVisibility = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HilightVisibility.Always;
            this.foldedCardEditor.SelectNextLayerOnClick = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.SelectNextLayerOnClickMode.NextDepth;
            this.foldedCardEditor.ShiftFactor = 0.01F;
            this.foldedCardEditor.Size = new System.Drawing.Size(460, 460);
            this.foldedCardEditor.SizeHandleDimension = 150;
            this.foldedCardEditor.TabIndex = 8;
            this.foldedCardEditor.Text = "imaCompositionEditor1";
            this.foldedCardEditor.ZoomFactor = 1.05F;
            this.foldedCardEditor.LayerChanged += new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangedEvent(pagePreviewComposition_LayerChanged);
            this.foldedCardEditor.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pagePreviewComposition_MouseDown);
            this.foldedCardEditor.ImageChanged += new System.EventHandler(this.pagePreviewComposition_ImageChanged);
            this.foldedCardEditor.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pagePreviewComposition_MouseUp);
            // 
            // navigationBackground
            // 
            this.navigationBackground.DatabaseKey = "FormBorderComposition.EditNavigationExtra";
            this.navigationBackground.Location = new System.Drawing.Point(887, 79);
            this.navigationBackground.Name = "navigationBackground";
            this.navigationBackground.Size = new System.Drawing.Size(137, 682);
            this.navigationBackground.TabIndex = 47;
            // 
            // imageButtonSave
            // 
            this.imageButtonSave.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ScreenAction;
            this.imageButtonSave.DatabaseKey = "Navigate.Action.Done";
            this.imageButtonSave.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
            this.imageButtonSave.Hilighted = false;
            this.imageButtonSave.IdentifierForControl = null;
            this.imageButtonSave.Location = new System.Drawing.Point(908, 68);
            this.imageButtonSave.Name = "imageButtonSave";
            this.imageButtonSave.SecureLogging = false;
            this.imageButtonSave.Size = new System.Drawing.Size(104, 104);
            this.imageButtonSave.StaticContentControl = true;
            this.imageButtonSave.TabIndex = 48;
            this.imageButtonSave.Text = null;
            this.imageButtonSave.TextAlignLocked = false;
            this.imageButtonSave.TextColorKey = null;
            this.imageButtonSave.TextDatabaseKey = null;
            this.imageButtonSave.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
            this.imageButtonSave.TextMargin = 0;
            this.imageButtonSave.TextOpacity = ((byte)(255));
            this.imageButtonSave.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonSave.TextUseParentText = false;
            this.imageButtonSave.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonSave.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // imageButtonPrevious
            // 
            this.imageButtonPrevious.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ScreenAction;
            this.imageButtonPrevious.DatabaseKey = "Navigate.Previous";
            this.imageButtonPrevious.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
            this.imageButtonPrevious.Hilighted = false;
            this.imageButtonPrevious.IdentifierForControl = null;
            this.imageButtonPrevious.Location = new System.Drawing.Point(919, 200);
            this.imageButtonPrevious.Name = "imageButtonPrevious";
            this.imageButtonPrevious.SecureLogging = false;
            this.imageButtonPrevious.Size = new System.Drawing.Size(77, 77);
            this.imageButtonPrevious.StaticContentControl = true;
            this.imageButtonPrevious.TabIndex = 50;
            this.imageButtonPrevious.Text = null;
            this.imageButtonPrevious.TextAlignLocked = false;
            this.imageButtonPrevious.TextColorKey = null;
            this.imageButtonPrevious.TextDatabaseKey = null;
            this.imageButtonPrevious.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
            this.imageButtonPrevious.TextMargin = 0;
            this.imageButtonPrevious.TextOpacity = ((byte)(255));
            this.imageButtonPrevious.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonPrevious.TextUseParentText = false;
            this.imageButtonPrevious.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonPrevious.Click += new System.EventHandler(this.previousButton_Click);
            // 
            // imageButtonStartOver
            // 
            this.imageButtonStartOver.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ScreenAction;
            this.imageButtonStartOver.DatabaseKey = "Navigate.StartOver";
            this.imageButtonStartOver.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
            this.imageButtonStartOver.Hilighted = false;
            this.imageButtonStartOver.IdentifierForControl = null;
            this.imageButtonStartOver.Location = new System.Drawing.Point(919, 314);
            this.imageButtonStartOver.Name = "imageButtonStartOver";
            this.imageButtonStartOver.SecureLogging = false;
            this.imageButtonStartOver.Size = new System.Drawing.Size(77, 77);
            this.imageButtonStartOver.StaticContentControl = true;
            this.imageButtonStartOver.TabIndex = 52;
            this.imageButtonStartOver.Text = null;
            this.imageButtonStartOver.Click += new System.EventHandler(this.startOverButton_Click);
            this.imageButtonStartOver.TextAlignLocked = false;
            this.imageButtonStartOver.TextColorKey = null;
            this.imageButtonStartOver.TextDatabaseKey = null;
            this.imageButtonStartOver.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
            this.imageButtonStartOver.TextMargin = 0;
            this.imageButtonStartOver.TextOpacity = ((byte)(255));
            this.imageButtonStartOver.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonStartOver.TextUseParentText = false;
            this.imageButtonStartOver.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // saveLabel
            // 
            this.saveLabel.DatabaseKey = "Common.Done";
            this.saveLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.saveLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label_Small;
            this.saveLabel.ForeColor = System.Drawing.Color.White;
            this.saveLabel.IdentifierForControl = null;
            this.saveLabel.Location = new System.Drawing.Point(900, 171);
            this.saveLabel.Name = "saveLabel";
            this.saveLabel.Size = new System.Drawing.Size(116, 45);
            this.saveLabel.StaticContentControl = true;
            this.saveLabel.TabIndex = 53;
            this.saveLabel.Text = "Save";
            this.saveLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.saveLabel.TextAlignLocked = false;
            this.saveLabel.TextColorKey = null;
            this.saveLabel.TextDatabaseKey = "Common.Done";
            this.saveLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label_Small;
            this.saveLabel.TextMargin = 0;
            this.saveLabel.TextOpacity = ((byte)(255));
            this.saveLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveLabel.TextUseParentText = true;
            this.saveLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // previousLabel
            // 
            this.previousLabel.DatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.previousLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label_Normal;
            this.previousLabel.ForeColor = System.Drawing.Color.White;
            this.previousLabel.IdentifierForControl = null;
            this.previousLabel.Location = new System.Drawing.Point(900, 283);
            this.previousLabel.Name = "previousLabel";
            this.previousLabel.Size = new System.Drawing.Size(116, 32);
            this.previousLabel.StaticContentControl = true;
            this.previousLabel.TabIndex = 54;
            this.previousLabel.Text = "Reset";
            this.previousLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.previousLabel.TextAlignLocked = false;
            this.previousLabel.TextColorKey = null;
            this.previousLabel.TextDatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label_Normal;
            this.previousLabel.TextMargin = 0;
            this.previousLabel.TextOpacity = ((byte)(255));
            this.previousLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousLabel.TextUseParentText = true;
            this.previousLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // startOverLabel
            // 
            this.startOverLabel.DatabaseKey = "ICE_BTN_STARTOVER";
            this.startOverLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.startOverLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label_Normal;
            this.startOverLabel.ForeColor = System.Drawing.Color.White;
            this.startOverLabel.IdentifierForControl = null;
            this.startOverLabel.Location = new System.Drawing.Point(900, 394);
            this.startOverLabel.Name = "startOverLabel";
            this.startOverLabel.Size = new System.Drawing.Size(116, 32);
            this.startOverLabel.StaticContentControl = true;
            this.startOverLabel.TabIndex = 55;
            this.startOverLabel.Text = "Reset";
            this.startOverLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.startOverLabel.TextAlignLocked = false;
            this.startOverLabel.TextColorKey = null;
            this.startOverLabel.TextDatabaseKey = "ICE_BTN_STARTOVER";
            this.startOverLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label_Normal;
            this.startOverLabel.TextMargin = 0;
            this.startOverLabel.TextOpacity = ((byte)(255));
            this.startOverLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.startOverLabel.TextUseParentText = true;
            this.startOverLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageButtonNextSide
            // 
            this.imageButtonNextSide.DatabaseKey = "Common.TallArrowNext";
            this.imageButtonNextSide.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
            this.imageButtonNextSide.Hilighted = false;
            this.imageButtonNextSide.IdentifierForControl = null;
            this.imageButtonNextSide.Location = new System.Drawing.Point(647, 358);
            this.imageButtonNextSide.Name = "imageButtonNextSide";
            this.imageButtonNextSide.SecureLogging = false;
            this.imageButtonNextSide.Size = new System.Drawing.Size(38, 64);
            this.imageButtonNextSide.StaticContentControl = true;
            this.imageButtonNextSide.TabIndex = 65;
            this.imageButtonNextSide.Text = null;
            this.imageButtonNextSide.TextAlignLocked = false;
            this.imageButtonNextSide.TextColorKey = null;
            this.imageButtonNextSide.TextDatabaseKey = null;
            this.imageButtonNextSide.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
            this.imageButtonNextSide.TextMargin = 0;
            this.imageButtonNextSide.TextOpacity = ((byte)(255));
            this.imageButtonNextSide.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonNextSide.TextUseParentText = false;
            this.imageButtonNextSide.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonNextSide.Visible = false;
            this.imageButtonNextSide.Click += new System.EventHandler(this.nextSideButton_Click);
            // 
            // imageButtonPreviousSide
            // 
            this.imageButtonPreviousSide.DatabaseKey = "Common.TallArrowPrevious";
            this.imageButtonPreviousSide.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
            this.imageButtonPreviousSide.Hilighted = false;
            this.imageButtonPreviousSide.IdentifierForControl = null;
            this.imageButtonPreviousSide.Location = new System.Drawing.Point(24, 358);
            this.imageButtonPreviousSide.Name = "imageButtonPreviousSide";
            this.imageButtonPreviousSide.SecureLogging = false;
            this.imageButtonPreviousSide.Size = new System.Drawing.Size(38, 64);
            this.imageButtonPreviousSide.StaticContentControl = true;
            this.imageButtonPreviousSide.TabIndex = 66;
            this.imageButtonPreviousSide.Text = null;
            this.imageButtonPreviousSide.TextAlignLocked = false;
            this.imageButtonPreviousSide.TextColorKey = null;
            this.imageButtonPreviousSide.TextDatabaseKey = null;
            this.imageButtonPreviousSide.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
            this.imageButtonPreviousSide.TextMargin = 0;
            this.imageButtonPreviousSide.TextOpacity = ((byte)(255));
            this.imageButtonPreviousSide.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonPreviousSide.TextUseParentText = false;
            this.imageButtonPreviousSide.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonPreviousSide.Visible = false;
            this.imageButtonPreviousSide.Click += new System.EventHandler(this.previousSideButton_Click);
            // 
            // imageButtonSide0
            // 
            this.imageButtonSide0.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ScreenAction;
            this.imageButtonSide0.DatabaseKey = "FormMyGreetingsComposition.PortSide1";
            this.imageButtonSide0.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
            this.imageButtonSide0.Hilighted = false;
            this.imageButtonSide0.IdentifierForControl = null;
            this.imageButtonSide0.Location = new System.Drawing.Point(745, 199);
            this.imageButtonSide0.Name = "imageButtonSide0";
            this.imageButtonSide0.SecureLogging = false;
            this.imageButtonSide0.Size = new System.Drawing.Size(93, 88);
            this.imageButtonSide0.StaticContentControl = true;
            this.imageButtonSide0.TabIndex = 67;
            this.imageButtonSide0.Text = " ";
            this.imageButtonSide0.TextAlignLocked = false;
            this.imageButtonSide0.TextColorKey = null;
            this.imageButtonSide0.TextDatabaseKey = null;
            this.imageButtonSide0.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
            this.imageButtonSide0.TextMargin = 0;
            this.imageButtonSide0.TextOpacity = ((byte)(255));
            this.imageButtonSide0.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonSide0.TextUseParentText = true;
            this.imageButtonSide0.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonSide0.Click += new System.EventHandler(this.imageButtonSide0_Click);
            // 
            // imageButtonSide1
            // 
            this.imageButtonSide1.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ScreenAction;
            this.imageButtonSide1.DatabaseKey = "FormMyGreetingsComposition.PortSide2";
            this.imageButtonSide1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
            this.imageButtonSide1.Hilighted = false;
            this.imageButtonSide1.IdentifierForControl = null;
            this.imageButtonSide1.Location = new System.Drawing.Point(745, 317);
            this.imageButtonSide1.Name = "imageButtonSide1";
            this.imageButtonSide1.SecureLogging = false;
            this.imageButtonSide1.Size = new System.Drawing.Size(93, 88);
            this.imageButtonSide1.StaticContentControl = true;
            this.imageButtonSide1.TabIndex = 68;
            this.imageButtonSide1.Text = null;
            this.imageButtonSide1.TextAlignLocked = false;
            this.imageButtonSide1.TextColorKey = null;
            this.imageButtonSide1.TextDatabaseKey = null;
            this.imageButtonSide1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
            this.imageButtonSide1.TextMargin = 0;
            this.imageButtonSide1.TextOpacity = ((byte)(255));
            this.imageButtonSide1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonSide1.TextUseParentText = true;
            this.imageButtonSide1.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonSide1.Click += new System.EventHandler(this.imageButtonSide1_Click);
            // 
            // imageButtonSide2
            // 
            this.imageButtonSide2.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ScreenAction;
            this.imageButtonSide2.DatabaseKey = "FormMyGreetingsComposition.PortSide3";
            this.imageButtonSide2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
            this.imageButtonSide2.Hilighted = false;
            this.imageButtonSide2.IdentifierForControl = null;
            this.imageButtonSide2.Location = new System.Drawing.Point(745, 435);
            this.imageButtonSide2.Name = "imageButtonSide2";
            this.imageButtonSide2.SecureLogging = false;
            this.imageButtonSide2.Size = new System.Drawing.Size(93, 88);
            this.imageButtonSide2.StaticContentControl = true;
            this.imageButtonSide2.TabIndex = 69;
            this.imageButtonSide2.Text = null;
            this.imageButtonSide2.TextAlignLocked = false;
            this.imageButtonSide2.TextColorKey = null;
            this.imageButtonSide2.TextDatabaseKey = null;
            this.imageButtonSide2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
            this.imageButtonSide2.TextMargin = 0;
            this.imageButtonSide2.TextOpacity = ((byte)(255));
            this.imageButtonSide2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonSide2.TextUseParentText = true;
            this.imageButtonSide2.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonSide2.Click += new System.EventHandler(this.imageButtonSide2_Click);
            // 
            // imageButtonSide3
            // 
            this.imageButtonSide3.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ScreenAction;
            this.imageButtonSide3.DatabaseKey = "FormMyGreetingsComposition.PortSide4";
            this.imageButtonSide3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
            this.imageButtonSide3.Hilighted = false;
            this.imageButtonSide3.IdentifierForControl = null;
            this.imageButtonSide3.Location = new System.Drawing.Point(745, 553);
            this.imageButtonSide3.Name = "imageButtonSide3";
            this.imageButtonSide3.SecureLogging = false;
            this.imageButtonSide3.Size = new System.Drawing.Size(93, 88);
            this.imageButtonSide3.StaticContentControl = true;
            this.imageButtonSide3.TabIndex = 70;
            this.imageButtonSide3.Text = null;
            this.imageButtonSide3.TextAlignLocked = false;
            this.imageButtonSide3.TextColorKey = null;
            this.imageButtonSide3.TextDatabaseKey = null;
            this.imageButtonSide3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
            this.imageButtonSide3.TextMargin = 0;
            this.imageButtonSide3.TextOpacity = ((byte)(255));
            this.imageButtonSide3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonSide3.TextUseParentText = true;
            this.imageButtonSide3.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonSide3.Click += new System.EventHandler(this.imageButtonSide3_Click);
            // 
            // imageButtonYourPicture
            // 
            this.imageButtonYourPicture.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ScreenAction;
            this.imageButtonYourPicture.DatabaseKey = "FormOmOrderDetails.ChangeQty";
            this.imageButtonYourPicture.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
            this.imageButtonYourPicture.Hilighted = false;
            this.imageButtonYourPicture.IdentifierForControl = null;
            this.imageButtonYourPicture.Location = new System.Drawing.Point(921, 640);
            this.imageButtonYourPicture.Name = "imageButtonYourPicture";
            this.imageButtonYourPicture.SecureLogging = false;
            this.imageButtonYourPicture.Size = new System.Drawing.Size(77, 77);
            this.imageButtonYourPicture.StaticContentControl = true;
            this.imageButtonYourPicture.TabIndex = 71;
            this.imageButtonYourPicture.Text = null;
            this.imageButtonYourPicture.TextAlignLocked = false;
            this.imageButtonYourPicture.TextColorKey = null;
            this.imageButtonYourPicture.TextDatabaseKey = null;
            this.imageButtonYourPicture.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
            this.imageButtonYourPicture.TextMargin = 0;
            this.imageButtonYourPicture.TextOpacity = ((byte)(255));
            this.imageButtonYourPicture.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonYourPicture.TextUseParentText = false;
            this.imageButtonYourPicture.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonYourPicture.Click += new System.EventHandler(this.imageButtonAddPicture_Click);
            // 
            // imageButtonEditPhoto
            // 
            this.imageButtonEditPhoto.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ScreenAction;
            this.imageButtonEditPhoto.DatabaseKey = "FormMyGreetingsComposition.EditPicture";
            this.imageButtonEditPhoto.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
            this.imageButtonEditPhoto.Hilighted = false;
            this.imageButtonEditPhoto.IdentifierForControl = null;
            this.imageButtonEditPhoto.Location = new System.Drawing.Point(920, 536);
            this.imageButtonEditPhoto.Name = "imageButtonEditPhoto";
            this.imageButtonEditPhoto.SecureLogging = false;
            this.imageButtonEditPhoto.Size = new System.Drawing.Size(77, 77);
            this.imageButtonEditPhoto.StaticContentControl = true;
            this.imageButtonEditPhoto.TabIndex = 72;
            this.imageButtonEditPhoto.Text = null;
            this.imageButtonEditPhoto.TextAlignLocked = false;
            this.imageButtonEditPhoto.TextColorKey = null;
            this.imageButtonEditPhoto.TextDatabaseKey = null;
            this.imageButtonEditPhoto.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
            this.imageButtonEditPhoto.TextMargin = 0;
            this.imageButtonEditPhoto.TextOpacity = ((byte)(255));
            this.imageButtonEditPhoto.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonEditPhoto.TextUseParentText = false;
            this.imageButtonEditPhoto.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonEditPhoto.Click += new System.EventHandler(this.imageButtonEditPhoto_Click);
            // 
            // imageButtonYourText
            // 
            this.imageButtonYourText.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ScreenAction;
            this.imageButtonYourText.DatabaseKey = "FormBorderComposition.AddText";
            this.imageButtonYourText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
            this.imageButtonYourText.Hilighted = false;
            this.imageButtonYourText.IdentifierForControl = null;
            this.imageButtonYourText.Location = new System.Drawing.Point(919, 427);
            this.imageButtonYourText.Name = "imageButtonYourText";
            this.imageButtonYourText.SecureLogging = false;
            this.imageButtonYourText.Size = new System.Drawing.Size(77, 77);
            this.imageButtonYourText.StaticContentControl = true;
            this.imageButtonYourText.TabIndex = 73;
            this.imageButtonYourText.Text = null;
            this.imageButtonYourText.TextAlignLocked = false;
            this.imageButtonYourText.TextColorKey = null;
            this.imageButtonYourText.TextDatabaseKey = null;
            this.imageButtonYourText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
            this.imageButtonYourText.TextMargin = 0;
            this.imageButtonYourText.TextOpacity = ((byte)(255));
            this.imageButtonYourText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonYourText.TextUseParentText = false;
            this.imageButtonYourText.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonYourText.Click += new System.EventHandler(this.imageButtonYourText_Click);
            // 
            // transparentLabelYourText
            // 
            this.transparentLabelYourText.DatabaseKey = "MyGreetings.YourText";
            this.transparentLabelYourText.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabelYourText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label_Normal;
            this.transparentLabelYourText.ForeColor = System.Drawing.Color.White;
            this.transparentLabelYourText.IdentifierForControl = null;
            this.transparentLabelYourText.Location = new System.Drawing.Point(905, 507);
            this.transparentLabelYourText.Name = "transparentLabelYourText";
            this.transparentLabelYourText.Size = new System.Drawing.Size(116, 32);
            this.transparentLabelYourText.StaticContentControl = true;
            this.transparentLabelYourText.TabIndex = 89;
            this.transparentLabelYourText.Text = "Reset";
            this.transparentLabelYourText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabelYourText.TextAlignLocked = false;
            this.transparentLabelYourText.TextColorKey = null;
            this.transparentLabelYourText.TextDatabaseKey = "MyGreetings.YourText";
            this.transparentLabelYourText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label_Normal;
            this.transparentLabelYourText.TextMargin = 0;
            this.transparentLabelYourText.TextOpacity = ((byte)(255));
            this.transparentLabelYourText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelYourText.TextUseParentText = true;
            this.transparentLabelYourText.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabelEditPhoto
            // 
            this.transparentLabelEditPhoto.DatabaseKey = "Edit.EditPhoto";
            this.transparentLabelEditPhoto.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabelEditPhoto.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label_Normal;
            this.transparentLabelEditPhoto.ForeColor = System.Drawing.Color.White;
            this.transparentLabelEditPhoto.IdentifierForControl = null;
            this.transparentLabelEditPhoto.Location = new System.Drawing.Point(904, 613);
            this.transparentLabelEditPhoto.Name = "transparentLabelEditPhoto";
            this.transparentLabelEditPhoto.Size = new System.Drawing.Size(116, 32);
            this.transparentLabelEditPhoto.StaticContentControl = true;
            this.transparentLabelEditPhoto.TabIndex = 90;
            this.transparentLabelEditPhoto.Text = "Reset";
            this.transparentLabelEditPhoto.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabelEditPhoto.TextAlignLocked = false;
            this.transparentLabelEditPhoto.TextColorKey = null;
            this.transparentLabelEditPhoto.TextDatabaseKey = "Edit.EditPhoto";
            this.transparentLabelEditPhoto.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label_Normal;
            this.transparentLabelEditPhoto.TextMargin = 0;
            this.transparentLabelEditPhoto.TextOpacity = ((byte)(255));
            this.transparentLabelEditPhoto.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelEditPhoto.TextUseParentText = true;
            this.transparentLabelEditPhoto.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabelYourPhoto
            // 
            this.transparentLabelYourPhoto.DatabaseKey = "MyGreetings.YourPhoto";
            this.transparentLabelYourPhoto.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabelYourPhoto.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label_Normal;
            this.transparentLabelYourPhoto.ForeColor = System.Drawing.Color.White;
            this.transparentLabelYourPhoto.IdentifierForControl = null;
            this.transparentLabelYourPhoto.Location = new System.Drawing.Point(902, 718);
            this.transparentLabelYourPhoto.Name = "transparentLabelYourPhoto";
            this.transparentLabelYourPhoto.Size = new System.Drawing.Size(116, 32);
            this.transparentLabelYourPhoto.StaticContentControl = true;
            this.transparentLabelYourPhoto.TabIndex = 91;
            this.transparentLabelYourPhoto.Text = "Reset";
            this.transparentLabelYourPhoto.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabelYourPhoto.TextAlignLocked = false;
            this.transparentLabelYourPhoto.TextColorKey = null;
            this.transparentLabelYourPhoto.TextDatabaseKey = "MyGreetings.YourPhoto";
            this.transparentLabelYourPhoto.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label_Normal;
            this.transparentLabelYourPhoto.TextMargin = 0;
            this.transparentLabelYourPhoto.TextOpacity = ((byte)(255));
            this.transparentLabelYourPhoto.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelYourPhoto.TextUseParentText = true;
            this.transparentLabelYourPhoto.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBoxCardBackground
            // 
            this.imageBoxCardBackground.DatabaseKey = "GreetingCardLargePortraitSide1";
            this.imageBoxCardBackground.Location = new System.Drawing.Point(169, 137);
            this.imageBoxCardBackground.Name = "imageBoxCardBackground";
            this.imageBoxCardBackground.Size = new System.Drawing.Size(440, 598);
            this.imageBoxCardBackground.TabIndex = 92;
            // 
            // transparentLabelPleaseWait
            // 
            this.transparentLabelPleaseWait.DatabaseKey = "Dialog.PleaseWait";
            this.transparentLabelPleaseWait.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabelPleaseWait.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialog;
            this.transparentLabelPleaseWait.ForeColor = System.Drawing.Color.White;
            this.transparentLabelPleaseWait.IdentifierForControl = null;
            this.transparentLabelPleaseWait.Location = new System.Drawing.Point(228, 338);
            this.transparentLabelPleaseWait.Name = "transparentLabelPleaseWait";
            this.transparentLabelPleaseWait.Size = new System.Drawing.Size(285, 236);
            this.transparentLabelPleaseWait.StaticContentControl = true;
            this.transparentLabelPleaseWait.TabIndex = 93;
            this.transparentLabelPleaseWait.Text = "transparentLabel1";
            this.transparentLabelPleaseWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabelPleaseWait.TextAlignLocked = false;
            this.transparentLabelPleaseWait.TextColorKey = "ImageCell1.PleaseWait";
            this.transparentLabelPleaseWait.TextDatabaseKey = "Dialog.PleaseWait";
            this.transparentLabelPleaseWait.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialog;
            this.transparentLabelPleaseWait.TextMargin = 0;
            this.transparentLabelPleaseWait.TextOpacity = ((byte)(255));
            this.transparentLabelPleaseWait.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelPleaseWait.TextUseParentText = true;
            this.transparentLabelPleaseWait.Trimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelPleaseWait.Visible = false;
            // 
            // Viewer
            // 
            this.Viewer.BackColor = System.Drawing.Color.SteelBlue;
            this.Viewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Viewer.ForeColor = System.Drawing.Color.White;
            this.Viewer.Location = new System.Drawing.Point(615, 640);
            this.Viewer.Name = "Viewer";
            this.Viewer.Size = new System.Drawing.Size(124, 116);
            this.Viewer.TabIndex = 94;
            // 
            // transparentLabelNavPath
            // 
            this.transparentLabelNavPath.DatabaseKey = null;
            this.transparentLabelNavPath.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabelNavPath.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label_Normal;
            this.transparentLabelNavPath.ForeColor = System.Drawing.Color.White;
            this.transparentLabelNavPath.IdentifierForControl = null;
            this.transparentLabelNavPath.Location = new System.Drawing.Point(21, 93);
            this.transparentLabelNavPath.Name = "transparentLabelNavPath";
            this.transparentLabelNavPath.Size = new System.Drawing.Size(664, 50);
            this.transparentLabelNavPath.StaticContentControl = true;
            this.transparentLabelNavPath.TabIndex = 95;
            this.transparentLabelNavPath.Text = "navPathLabel";
            this.transparentLabelNavPath.TextAlignLocked = false;
            this.transparentLabelNavPath.TextColorKey = null;
            this.transparentLabelNavPath.TextDatabaseKey = null;
            this.transparentLabelNavPath.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label_Normal;
            this.transparentLabelNavPath.TextMargin = 0;
            this.transparentLabelNavPath.TextOpacity = ((byte)(255));
            this.transparentLabelNavPath.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelNavPath.TextUseParentText = true;
            this.transparentLabelNavPath.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageButtonTextEdit
            // 
            this.imageButtonTextEdit.DatabaseKey = "FormMyGreetingsComposition.EditText";
            this.imageButtonTextEdit.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
            this.imageButtonTextEdit.Hilighted = false;
            this.imageButtonTextEdit.IdentifierForControl = null;
            this.imageButtonTextEdit.Location = new System.Drawing.Point(88, 239);
            this.imageButtonTextEdit.Name = "imageButtonTextEdit";
            this.imageButtonTextEdit.SecureLogging = false;
            this.imageButtonTextEdit.Size = new System.Drawing.Size(70, 44);
            this.imageButtonTextEdit.StaticContentControl = true;
            this.imageButtonTextEdit.TabIndex = 96;
            this.imageButtonTextEdit.Text = "imageButton1";
            this.imageButtonTextEdit.TextAlignLocked = false;
            this.imageButtonTextEdit.TextColorKey = null;
            this.imageButtonTextEdit.TextDatabaseKey = null;
            this.imageButtonTextEdit.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
            this.imageButtonTextEdit.TextMargin = 0;
            this.imageButtonTextEdit.TextOpacity = ((byte)(255));
            this.imageButtonTextEdit.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonTextEdit.TextUseParentText = false;
            this.imageButtonTextEdit.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonTextEdit.UseVisualStyleBackColor = true;
            this.imageButtonTextEdit.Visible = false;
            this.imageButtonTextEdit.Click += new System.EventHandler(this.imageButtonTextEdit_Click);
            // 
            // transparentLabelMiscText
            // 
            this.transparentLabelMiscText.DatabaseKey = "MyGreetings.YourTextHere";
            this.transparentLabelMiscText.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabelMiscText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialog;
            this.transparentLabelMiscText.ForeColor = System.Drawing.Color.White;
            this.transparentLabelMiscText.IdentifierForControl = null;
            this.transparentLabelMiscText.Location = new System.Drawing.Point(228, 338);
            this.transparentLabelMiscText.Name = "transparentLabelMiscText";
            this.transparentLabelMiscText.Size = new System.Drawing.Size(285, 236);
            this.transparentLabelMiscText.StaticContentControl = true;
            this.transparentLabelMiscText.TabIndex = 97;
            this.transparentLabelMiscText.Text = "transparentLabel1";
            this.transparentLabelMiscText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabelMiscText.TextAlignLocked = false;
            this.transparentLabelMiscText.TextColorKey = "ImageCell1.PleaseWait";
            this.transparentLabelMiscText.TextDatabaseKey = "MyGreetings.YourTextHere";
            this.transparentLabelMiscText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialog;
            this.transparentLabelMiscText.TextMargin = 0;
            this.transparentLabelMiscText.TextOpacity = ((byte)(155));
            this.transparentLabelMiscText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelMiscText.TextUseParentText = true;
            this.transparentLabelMiscText.Trimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelMiscText.Visible = false;
            // 
            // transparentLabelChangeView
            // 
            this.transparentLabelChangeView.DatabaseKey = "FormBatchSelectTN.ChangeView";
            this.transparentLabelChangeView.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.transparentLabelChangeView.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label_Normal;
            this.transparentLabelChangeView.ForeColor = System.Drawing.Color.White;
            this.transparentLabelChangeView.IdentifierForControl = null;
            this.transparentLabelChangeView.Location = new System.Drawing.Point(733, 147);
            this.transparentLabelChangeView.Name = "transparentLabelChangeView";
            this.transparentLabelChangeView.Size = new System.Drawing.Size(116, 32);
            this.transparentLabelChangeView.StaticContentControl = true;
            this.transparentLabelChangeView.TabIndex = 98;
            this.transparentLabelChangeView.Text = "Reset";
            this.transparentLabelChangeView.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabelChangeView.TextAlignLocked = false;
            this.transparentLabelChangeView.TextColorKey = null;
            this.transparentLabelChangeView.TextDatabaseKey = "FormBatchSelectTN.ChangeView";
            this.transparentLabelChangeView.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label_Normal;
            this.transparentLabelChangeView.TextMargin = 0;
            this.transparentLabelChangeView.TextOpacity = ((byte)(255));
            this.transparentLabelChangeView.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelChangeView.TextUseParentText = true;
            this.transparentLabelChangeView.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // flatCardEditor
            // 
            this.flatCardEditor.ActiveLayerCorners = ((Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners)((((Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.TopLeftCorner | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.TopRightCorner)
                        | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.BottomRightCorner)
                        | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.BottomLeftCorner)));
            this.flatCardEditor.BackColor = System.Drawing.Color.White;
            this.flatCardEditor.DefaultDropShadowAngle = 135F;
            this.flatCardEditor.DefaultDropShadowBlurWidth = 0.01F;
            this.flatCardEditor.DefaultDropShadowColor = System.Drawing.Color.Black;
            this.flatCardEditor.DefaultDropShadowOffset = 0.01F;
            this.flatCardEditor.DefaultDropShadowOpacity = 0.5F;
            this.flatCardEditor.DefaultLocationLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LocationLimitMode.LimitToSourcePerimeter;
            this.flatCardEditor.DefaultPrimaryLayerRoiTreatment = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.PrimaryLayerRoiTreatment.ClipToSolidMargins;
            this.flatCardEditor.DefaultScaleApplicationMode = Velneto.RetailPlatform.Imaging.ImageObjects.ScaleApplicationMode.FitShortSide;
            this.flatCardEditor.DefaultScaleLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.ScaleLimitMode.LimitToSourceSize;
            this.flatCardEditor.DefaultSolidMarginColor = System.Drawing.Color.White;
            this.flatCardEditor.DefaultSolidMarginCropBias = 0.2F;
            this.flatCardEditor.DefaultSolidMarginWidth = 0.005F;
            this.flatCardEditor.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.flatCardEditor.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.flatCardEditor.HighlightWidth = 2F;
            this.flatCardEditor.HilightColor = System.Drawing.Color.Gold;
            this.flatCardEditor.LayerHitTestMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HitTestMode.Alpha;
            this.flatCardEditor.Location = new System.Drawing.Point(44, 170);
            this.flatCardEditor.MinimumContentRoiWH = 0.25F;
            this.flatCardEditor.MinimumLayerRoiWH = 0.25F;
            this.flatCardEditor.MouseWheelMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.WheelMode.Zoom;
            this.flatCardEditor.MouseWheelRotateSnaps = false;
            this.flatCardEditor.Name = "flatCardEditor";
            this.flatCardEditor.RoiPanFactor = 0.1F;
            this.flatCardEditor.RotateSnapDegrees = 0F;
            this.flatCardEditor.Selectable = true;
            this.flatCardEditor.SelectionHilightVisibility = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HilightVisibility.Always;
            this.flatCardEditor.SelectNextLayerOnClick = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.SelectNextLayerOnClickMode.NextDepth;
            this.flatCardEditor.ShiftFactor = 0.01F;
            this.flatCardEditor.Size = new System.Drawing.Size(610, 550);
            this.flatCardEditor.SizeHandleDimension = 150;
            this.flatCardEditor.TabIndex = 99;
            this.flatCardEditor.Text = "imaCompositionEditor1";
            this.flatCardEditor.ZoomFactor = 1.05F;
            this.flatCardEditor.LayerChanged += new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangedEvent(pagePreviewComposition_LayerChanged);
            this.flatCardEditor.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pagePreviewComposition_MouseDown);
            this.flatCardEditor.ImageChanged += new System.EventHandler(this.pagePreviewComposition_ImageChanged);
            this.flatCardEditor.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pagePreviewComposition_MouseUp);
            // 
            // FormMyGreetingsComposition
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.transparentLabelMiscText);
            this.Controls.Add(this.transparentLabelPleaseWait);
            this.Controls.Add(this.imageButtonTextEdit);
            this.Controls.Add(this.transparentLabelChangeView);
            this.Controls.Add(this.transparentLabelNavPath);
            this.Controls.Add(this.Viewer);
            this.Controls.Add(this.flatCardEditor);
            this.Controls.Add(this.foldedCardEditor);
            this.Controls.Add(this.imageBoxCardBackground);
            this.Controls.Add(this.transparentLabelYourPhoto);
            this.Controls.Add(this.transparentLabelEditPhoto);
            this.Controls.Add(this.transparentLabelYourText);
            this.Controls.Add(this.imageButtonYourText);
            this.Controls.Add(this.imageButtonEditPhoto);
            this.Controls.Add(this.imageButtonYourPicture);
            this.Controls.Add(this.imageButtonSide3);
            this.Controls.Add(this.imageButtonSide2);
            this.Controls.Add(this.imageButtonSide1);
            this.Controls.Add(this.imageButtonSide0);
            this.Controls.Add(this.imageButtonPreviousSide);
            this.Controls.Add(this.imageButtonNextSide);
            this.Controls.Add(this.startOverLabel);
            this.Controls.Add(this.previousLabel);
            this.Controls.Add(this.saveLabel);
            this.Controls.Add(this.imageButtonStartOver);
            this.Controls.Add(this.imageButtonPrevious);
            this.Controls.Add(this.imageButtonSave);
            this.Controls.Add(this.navigationBackground);
            this.MessageTextKey = "FormMyGreetingsComposition.Message";
            this.Name = "FormMyGreetingsComposition";
            this.ShowInTaskbar = false;
            this.Text = "FormMyGreetingsComposition";
            this.Controls.SetChildIndex(this.navigationBackground, 0);
            this.Controls.SetChildIndex(this.imageButtonSave, 0);
            this.Controls.SetChildIndex(this.imageButtonPrevious, 0);
            this.Controls.SetChildIndex(this.imageButtonStartOver, 0);
            this.Controls.SetChildIndex(this.saveLabel, 0);
            this.Controls.SetChildIndex(this.previousLabel, 0);
            this.Controls.SetChildIndex(this.startOverLabel, 0);
            this.Controls.SetChildIndex(this.imageButtonNextSide, 0);
            this.Controls.SetChildIndex(this.imageButtonPreviousSide, 0);
            this.Controls.SetChildIndex(this.imageButtonSide0, 0);
            this.Controls.SetChildIndex(this.imageButtonSide1, 0);
            this.Controls.SetChildIndex(this.imageButtonSide2, 0);
            this.Controls.SetChildIndex(this.imageButtonSide3, 0);
            this.Controls.SetChildIndex(this.imageButtonYourPicture, 0);
            this.Controls.SetChildIndex(this.imageButtonEditPhoto, 0);
            this.Controls.SetChildIndex(this.imageButtonYourText, 0);
            this.Controls.SetChildIndex(this.transparentLabelYourText, 0);
            this.Controls.SetChildIndex(this.transparentLabelEditPhoto, 0);
            this.Controls.SetChildIndex(this.transparentLabelYourPhoto, 0);
            this.Controls.SetChildIndex(this.imageBoxCardBackground, 0);
            this.Controls.SetChildIndex(this.foldedCardEditor, 0);
            this.Controls.SetChildIndex(this.flatCardEditor, 0);
            this.Controls.SetChildIndex(this.Viewer, 0);
            this.Controls.SetChildIndex(this.transparentLabelNavPath, 0);
            this.Controls.SetChildIndex(this.transparentLabelChangeView, 0);
            this.Controls.SetChildIndex(this.imageButtonTextEdit, 0);
            this.Controls.SetChildIndex(this.transparentLabelPleaseWait, 0);
            this.Controls.SetChildIndex(this.transparentLabelMiscText, 0);
            this.ResumeLayout(false);
        }
    }
}
