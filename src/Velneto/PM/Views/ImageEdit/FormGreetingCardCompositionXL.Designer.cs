namespace Velneto.PM.Views.ImageEdit
{
    public partial class FormGreetingCardCompositionXL : Velneto.PM.GUIComponents.KpkFormBaseXL, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition2, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition3, Microsoft.ApplicationBlocks.UIProcess.IKioskActionSettings, Microsoft.ApplicationBlocks.UIProcess.IKioskNavigationPanelSettings, Velneto.PM.GUIComponents.IDragWindowTarget, IMorePicturesPanel, ITextEditPanel, IEditPicturePanel, IProvideFontNameList
    {
        private void InitializeComponent()
        {
            this.foldedCardEditor = new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor();
            this.imageButtonNextSide = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageButtonPreviousSide = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageButtonSide0 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageButtonSide1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageButtonSide2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageButtonSide3 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageBoxCardBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.transparentLabelPleaseWait = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabelNavPath = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageButtonTextEdit = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.transparentLabelMiscText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabelChangeView = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageButtonYourText = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.imageButtonEditPhoto = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.imageButtonYourPicture = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.imageBoxBorderLessCardBackground = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.SuspendLayout();

            // 
            // foldedCardEditor
            //            
            this.foldedCardEditor.ActiveLayerCorners = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.All;
            this.foldedCardEditor.BackColor = System.Drawing.Color.White;
            this.foldedCardEditor.DefaultDropShadowAngle = 135F;
            this.foldedCardEditor.DefaultDropShadowBlurWidth = 0.01F;
            this.foldedCardEditor.DefaultDropShadowColor = System.Drawing.Color.Black;
            this.foldedCardEditor.DefaultDropShadowOffset = 0.01F;
            this.foldedCardEditor.DefaultDropShadowOpacity = 0.5F;
            this.foldedCardEditor.DefaultLocationLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LocationLimitMode.ContentInLayer;
            this.foldedCardEditor.DefaultPrimaryLayerRoiTreatment = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.PrimaryLayerRoiTreatment.RoiInImage;
            this.foldedCardEditor.DefaultScaleApplicationMode = Velneto.RetailPlatform.Imaging.ImageObjects.ScaleApplicationMode.ShrinkAndGrow;
            this.foldedCardEditor.DefaultScaleLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.ScaleLimitMode.ShrinkAndGrow;
            this.foldedCardEditor.DefaultSolidMarginColor = System.Drawing.Color.White;
            this.foldedCardEditor.DefaultSolidMarginCropBias = 0.2F;
            this.foldedCardEditor.DefaultSolidMarginWidth = 0.005F;
            this.foldedCardEditor.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.foldedCardEditor.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.foldedCardEditor.HighlightWidth = 2.5F;
            this.foldedCardEditor.HilightColor = System.Drawing.Color.Gold;
            this.foldedCardEditor.LayerHitTestMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HitTestMode.BoundingBoxInclusive;
            this.foldedCardEditor.Location = new System.Drawing.Point(358, 282);
            this.foldedCardEditor.MinimumContentRoiWH = 0.25F;
            this.foldedCardEditor.MinimumLayerRoiWH = 0.25F;
            this.foldedCardEditor.MouseWheelMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.WheelMode.ZoomLayer;
            this.foldedCardEditor.MouseWheelRotateSnaps = false;
            this.foldedCardEditor.Name = "foldedCardEditor";
            this.foldedCardEditor.RoiPanFactor = 0.1F;
            this.foldedCardEditor.RotateSnapDegrees = 0F;
            this.foldedCardEditor.Selectable = true;
            this.foldedCardEditor.SelectionHilightVisibility = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HilightVisibility.ShowAndWarn;
            this.foldedCardEditor.SelectNextLayerOnClick = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.SelectNextLayerOnClickMode.SelectNextLayer;
            this.foldedCardEditor.ShiftFactor = 0.01F;
            this.foldedCardEditor.Size = new System.Drawing.Size(465, 706);
            this.foldedCardEditor.SizeHandleDimension = 75;
            this.foldedCardEditor.TabIndex = 8;
            this.foldedCardEditor.Text = "foldedCardEditor";
            this.foldedCardEditor.ZoomFactor = 1.05F;
            this.foldedCardEditor.LayerChanged += new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangedEvent(this.pagePreviewComposition_LayerChanged);
            this.foldedCardEditor.ImageChanged += new System.EventHandler(this.pagePreviewComposition_ImageChanged);
            this.foldedCardEditor.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pagePreviewComposition_MouseDown);
            this.foldedCardEditor.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pagePreviewComposition_MouseUp);
            // 
            // imageButtonNextSide
            // 
            this.imageButtonNextSide.DatabaseKey = "Common.LongArrowNext";
            this.imageButtonNextSide.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabels;
            this.imageButtonNextSide.Hilighted = false;
            this.imageButtonNextSide.IdentifierForControl = null;
            this.imageButtonNextSide.Location = new System.Drawing.Point(1058, 581);
            this.imageButtonNextSide.Name = "imageButtonNextSide";
            this.imageButtonNextSide.SecureLogging = false;
            this.imageButtonNextSide.Size = new System.Drawing.Size(44, 44);
            this.imageButtonNextSide.StaticContentControl = true;
            this.imageButtonNextSide.TabIndex = 65;
            this.imageButtonNextSide.Text = "imageButtonNextSide";
            this.imageButtonNextSide.TextAlignLocked = false;
            this.imageButtonNextSide.TextColorKey = null;
            this.imageButtonNextSide.TextDatabaseKey = null;
            this.imageButtonNextSide.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabels;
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
            this.imageButtonPreviousSide.DatabaseKey = "Common.LongArrowPrev ";
            this.imageButtonPreviousSide.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabels;
            this.imageButtonPreviousSide.Hilighted = false;
            this.imageButtonPreviousSide.IdentifierForControl = null;
            this.imageButtonPreviousSide.Location = new System.Drawing.Point(78, 581);
            this.imageButtonPreviousSide.Name = "imageButtonPreviousSide";
            this.imageButtonPreviousSide.SecureLogging = false;
            this.imageButtonPreviousSide.Size = new System.Drawing.Size(44, 44);
            this.imageButtonPreviousSide.StaticContentControl = true;
            this.imageButtonPreviousSide.TabIndex = 66;
            this.imageButtonPreviousSide.Text = "imageButtonPreviousSide";
            this.imageButtonPreviousSide.TextAlignLocked = false;
            this.imageButtonPreviousSide.TextColorKey = null;
            this.imageButtonPreviousSide.TextDatabaseKey = null;
            this.imageButtonPreviousSide.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabels;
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
            this.imageButtonSide0.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ButtonSelect1;
            this.imageButtonSide0.DatabaseKey = "FormMyGreetingsComposition.PortSide1";
            this.imageButtonSide0.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabels;
            this.imageButtonSide0.Hilighted = false;
            this.imageButtonSide0.IdentifierForControl = null;
            this.imageButtonSide0.Location = new System.Drawing.Point(1222, 384);
            this.imageButtonSide0.Name = "imageButtonSide0";
            this.imageButtonSide0.SecureLogging = false;
            this.imageButtonSide0.Size = new System.Drawing.Size(93, 88);
            this.imageButtonSide0.StaticContentControl = true;
            this.imageButtonSide0.TabIndex = 67;
            this.imageButtonSide0.Text = " ";
            this.imageButtonSide0.TextAlignLocked = false;
            this.imageButtonSide0.TextColorKey = null;
            this.imageButtonSide0.TextDatabaseKey = null;
            this.imageButtonSide0.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabels;
            this.imageButtonSide0.TextMargin = 0;
            this.imageButtonSide0.TextOpacity = ((byte)(255));
            this.imageButtonSide0.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonSide0.TextUseParentText = true;
            this.imageButtonSide0.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonSide0.Click += new System.EventHandler(this.imageButtonSide0_Click);
            // 
            // imageButtonSide1
            // 
            this.imageButtonSide1.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ButtonSelect1;
            this.imageButtonSide1.DatabaseKey = "FormMyGreetingsComposition.PortSide2";
            this.imageButtonSide1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabels;
            this.imageButtonSide1.Hilighted = false;
            this.imageButtonSide1.IdentifierForControl = null;
            this.imageButtonSide1.Location = new System.Drawing.Point(1222, 502);
            this.imageButtonSide1.Name = "imageButtonSide1";
            this.imageButtonSide1.SecureLogging = false;
            this.imageButtonSide1.Size = new System.Drawing.Size(93, 88);
            this.imageButtonSide1.StaticContentControl = true;
            this.imageButtonSide1.TabIndex = 68;
            this.imageButtonSide1.Text = null;
            this.imageButtonSide1.TextAlignLocked = false;
            this.imageButtonSide1.TextColorKey = null;
            this.imageButtonSide1.TextDatabaseKey = null;
            this.imageButtonSide1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabels;
            this.imageButtonSide1.TextMargin = 0;
            this.imageButtonSide1.TextOpacity = ((byte)(255));
            this.imageButtonSide1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonSide1.TextUseParentText = true;
            this.imageButtonSide1.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonSide1.Click += new System.EventHandler(this.imageButtonSide1_Click);
            // 
            // imageButtonSide2
            // 
            this.imageButtonSide2.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ButtonSelect1;
            this.imageButtonSide2.DatabaseKey = "FormMyGreetingsComposition.PortSide3";
            this.imageButtonSide2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabels;
            this.imageButtonSide2.Hilighted = false;
            this.imageButtonSide2.IdentifierForControl = null;
            this.imageButtonSide2.Location = new System.Drawing.Point(1222, 620);
            this.imageButtonSide2.Name = "imageButtonSide2";
            this.imageButtonSide2.SecureLogging = false;
            this.imageButtonSide2.Size = new System.Drawing.Size(93, 88);
            this.imageButtonSide2.StaticContentControl = true;
            this.imageButtonSide2.TabIndex = 69;
            this.imageButtonSide2.Text = null;
            this.imageButtonSide2.TextAlignLocked = false;
            this.imageButtonSide2.TextColorKey = null;
            this.imageButtonSide2.TextDatabaseKey = null;
            this.imageButtonSide2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabels;
            this.imageButtonSide2.TextMargin = 0;
            this.imageButtonSide2.TextOpacity = ((byte)(255));
            this.imageButtonSide2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonSide2.TextUseParentText = true;
            this.imageButtonSide2.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonSide2.Click += new System.EventHandler(this.imageButtonSide2_Click);
            // 
            // imageButtonSide3
            // 
            this.imageButtonSide3.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ButtonSelect1;
            this.imageButtonSide3.DatabaseKey = "FormMyGreetingsComposition.PortSide4";
            this.imageButtonSide3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabels;
            this.imageButtonSide3.Hilighted = false;
            this.imageButtonSide3.IdentifierForControl = null;
            this.imageButtonSide3.Location = new System.Drawing.Point(1222, 738);
            this.imageButtonSide3.Name = "imageButtonSide3";
            this.imageButtonSide3.SecureLogging = false;
            this.imageButtonSide3.Size = new System.Drawing.Size(93, 88);
            this.imageButtonSide3.StaticContentControl = true;
            this.imageButtonSide3.TabIndex = 70;
            this.imageButtonSide3.Text = null;
            this.imageButtonSide3.TextAlignLocked = false;
            this.imageButtonSide3.TextColorKey = null;
            this.imageButtonSide3.TextDatabaseKey = null;
            this.imageButtonSide3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabels;
            this.imageButtonSide3.TextMargin = 0;
            this.imageButtonSide3.TextOpacity = ((byte)(255));
            this.imageButtonSide3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonSide3.TextUseParentText = true;
            this.imageButtonSide3.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonSide3.Click += new System.EventHandler(this.imageButtonSide3_Click);
            // 
            // imageBoxCardBackground
            // 
            this.imageBoxCardBackground.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.imageBoxCardBackground.DatabaseKey = "FormMyGreetingsCompositionXL.PortraitFront";
            this.imageBoxCardBackground.IdentifierForControl = "GreetingCardLargePortraitSide1";
            this.imageBoxCardBackground.Location = new System.Drawing.Point(131, 154);
            this.imageBoxCardBackground.Name = "imageBoxCardBackground";
            this.imageBoxCardBackground.Size = new System.Drawing.Size(914, 908);
            this.imageBoxCardBackground.StaticContentControl = false;
            this.imageBoxCardBackground.TabIndex = 92;
            // 
            // transparentLabelPleaseWait
            // 
            this.transparentLabelPleaseWait.DatabaseKey = "Common.PreparingPreview";
            this.transparentLabelPleaseWait.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabelPleaseWait.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InstructionText;
            this.transparentLabelPleaseWait.ForeColor = System.Drawing.Color.White;
            this.transparentLabelPleaseWait.IdentifierForControl = null;
            this.transparentLabelPleaseWait.Location = new System.Drawing.Point(576, -2);
            this.transparentLabelPleaseWait.Name = "transparentLabelPleaseWait";
            this.transparentLabelPleaseWait.Size = new System.Drawing.Size(285, 236);
            this.transparentLabelPleaseWait.StaticContentControl = true;
            this.transparentLabelPleaseWait.TabIndex = 93;
            this.transparentLabelPleaseWait.Text = "transparentLabelPleaseWait";
            this.transparentLabelPleaseWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabelPleaseWait.TextAlignLocked = false;
            this.transparentLabelPleaseWait.TextColorKey = "Common.Color.White";
            this.transparentLabelPleaseWait.TextDatabaseKey = "Common.PreparingPreview";
            this.transparentLabelPleaseWait.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InstructionText;
            this.transparentLabelPleaseWait.TextMargin = 0;
            this.transparentLabelPleaseWait.TextOpacity = ((byte)(255));
            this.transparentLabelPleaseWait.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelPleaseWait.TextUseParentText = true;
            this.transparentLabelPleaseWait.Trimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelPleaseWait.Visible = false;
            // 
            // transparentLabelNavPath
            // 
            this.transparentLabelNavPath.DatabaseKey = null;
            this.transparentLabelNavPath.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabelNavPath.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Level1HeaderText;
            this.transparentLabelNavPath.ForeColor = System.Drawing.Color.White;
            this.transparentLabelNavPath.IdentifierForControl = null;
            this.transparentLabelNavPath.Location = new System.Drawing.Point(21, 93);
            this.transparentLabelNavPath.Name = "transparentLabelNavPath";
            this.transparentLabelNavPath.Size = new System.Drawing.Size(1192, 42);
            this.transparentLabelNavPath.StaticContentControl = true;
            this.transparentLabelNavPath.TabIndex = 95;
            this.transparentLabelNavPath.Text = "navPathLabel";
            this.transparentLabelNavPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabelNavPath.TextAlignLocked = false;
            this.transparentLabelNavPath.TextColorKey = null;
            this.transparentLabelNavPath.TextDatabaseKey = null;
            this.transparentLabelNavPath.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Level1HeaderText;
            this.transparentLabelNavPath.TextMargin = 0;
            this.transparentLabelNavPath.TextOpacity = ((byte)(255));
            this.transparentLabelNavPath.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelNavPath.TextUseParentText = true;
            this.transparentLabelNavPath.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageButtonTextEdit
            // 
            this.imageButtonTextEdit.DatabaseKey = "FormMyGreetingsComposition.EditText";
            this.imageButtonTextEdit.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabels;
            this.imageButtonTextEdit.Hilighted = false;
            this.imageButtonTextEdit.IdentifierForControl = null;
            this.imageButtonTextEdit.Location = new System.Drawing.Point(1143, 170);
            this.imageButtonTextEdit.Name = "imageButtonTextEdit";
            this.imageButtonTextEdit.SecureLogging = false;
            this.imageButtonTextEdit.Size = new System.Drawing.Size(70, 44);
            this.imageButtonTextEdit.StaticContentControl = true;
            this.imageButtonTextEdit.TabIndex = 96;
            this.imageButtonTextEdit.Text = "imageButton1";
            this.imageButtonTextEdit.TextAlignLocked = false;
            this.imageButtonTextEdit.TextColorKey = null;
            this.imageButtonTextEdit.TextDatabaseKey = null;
            this.imageButtonTextEdit.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabels;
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
            this.transparentLabelMiscText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.transparentLabelMiscText.ForeColor = System.Drawing.Color.White;
            this.transparentLabelMiscText.IdentifierForControl = null;
            this.transparentLabelMiscText.Location = new System.Drawing.Point(448, 485);
            this.transparentLabelMiscText.Name = "transparentLabelMiscText";
            this.transparentLabelMiscText.Size = new System.Drawing.Size(285, 236);
            this.transparentLabelMiscText.StaticContentControl = true;
            this.transparentLabelMiscText.TabIndex = 97;
            this.transparentLabelMiscText.Text = "transparentLabelMiscText";
            this.transparentLabelMiscText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabelMiscText.TextAlignLocked = false;
            this.transparentLabelMiscText.TextColorKey = "Background.Fill.Color";
            this.transparentLabelMiscText.TextDatabaseKey = "MyGreetings.YourTextHere";
            this.transparentLabelMiscText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.transparentLabelMiscText.TextMargin = 0;
            this.transparentLabelMiscText.TextOpacity = ((byte)(255));
            this.transparentLabelMiscText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelMiscText.TextUseParentText = true;
            this.transparentLabelMiscText.Trimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelMiscText.Visible = false;
            // 
            // transparentLabelChangeView
            // 
            this.transparentLabelChangeView.DatabaseKey = "FormBatchSelectTN.ChangeView";
            this.transparentLabelChangeView.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.transparentLabelChangeView.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.transparentLabelChangeView.ForeColor = System.Drawing.Color.White;
            this.transparentLabelChangeView.IdentifierForControl = null;
            this.transparentLabelChangeView.Location = new System.Drawing.Point(1210, 308);
            this.transparentLabelChangeView.Name = "transparentLabelChangeView";
            this.transparentLabelChangeView.Size = new System.Drawing.Size(116, 56);
            this.transparentLabelChangeView.StaticContentControl = true;
            this.transparentLabelChangeView.TabIndex = 98;
            this.transparentLabelChangeView.Text = "Reset";
            this.transparentLabelChangeView.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabelChangeView.TextAlignLocked = false;
            this.transparentLabelChangeView.TextColorKey = "Dialog.ButtonText";
            this.transparentLabelChangeView.TextDatabaseKey = "FormBatchSelectTN.ChangeView";
            this.transparentLabelChangeView.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.transparentLabelChangeView.TextMargin = 0;
            this.transparentLabelChangeView.TextOpacity = ((byte)(255));
            this.transparentLabelChangeView.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelChangeView.TextUseParentText = true;
            this.transparentLabelChangeView.Trimming = System.Drawing.StringTrimming.Word;
            //
            // imageButtonYourText
            // 
            this.imageButtonYourText.ButtonSize = new System.Drawing.Size(111, 91);
            this.imageButtonYourText.Checked = false;
            this.imageButtonYourText.DatabaseKey = "Edit.AddText";
            this.imageButtonYourText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.imageButtonYourText.Hilighted = false;
            this.imageButtonYourText.IdentifierForControl = null;
            this.imageButtonYourText.Location = new System.Drawing.Point(1614, 275);
            this.imageButtonYourText.Name = "imageButtonYourText";
            this.imageButtonYourText.SecureLogging = false;
            this.imageButtonYourText.Size = new System.Drawing.Size(191, 173);
            this.imageButtonYourText.StaticContentControl = true;
            this.imageButtonYourText.TabIndex = 100;
            this.imageButtonYourText.Text = "imageButtonYourText";
            this.imageButtonYourText.TextAlignLocked = false;
            this.imageButtonYourText.TextColorKey = "Dialog.ButtonText";
            this.imageButtonYourText.TextDatabaseKey = "MyGreetings.YourText";
            this.imageButtonYourText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.imageButtonYourText.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.imageButtonYourText.TextMargin = 0;
            this.imageButtonYourText.TextOpacity = ((byte)(255));
            this.imageButtonYourText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonYourText.TextUseParentText = false;
            this.imageButtonYourText.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonYourText.Click += new System.EventHandler(this.imageButtonYourText_Click);
            // 
            // imageButtonEditPhoto
            // 
            this.imageButtonEditPhoto.ButtonSize = new System.Drawing.Size(111, 91);
            this.imageButtonEditPhoto.Checked = false;
            this.imageButtonEditPhoto.DatabaseKey = "Edit.EditPicture";
            this.imageButtonEditPhoto.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.imageButtonEditPhoto.Hilighted = false;
            this.imageButtonEditPhoto.IdentifierForControl = null;
            this.imageButtonEditPhoto.Location = new System.Drawing.Point(1614, 488);
            this.imageButtonEditPhoto.Name = "imageButtonEditPhoto";
            this.imageButtonEditPhoto.SecureLogging = false;
            this.imageButtonEditPhoto.Size = new System.Drawing.Size(191, 173);
            this.imageButtonEditPhoto.StaticContentControl = true;
            this.imageButtonEditPhoto.TabIndex = 101;
            this.imageButtonEditPhoto.Text = "imageButtonEditPhoto";
            this.imageButtonEditPhoto.TextAlignLocked = false;
            this.imageButtonEditPhoto.TextColorKey = "Dialog.ButtonText";
            this.imageButtonEditPhoto.TextDatabaseKey = "Edit.EditPhoto";
            this.imageButtonEditPhoto.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.imageButtonEditPhoto.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.imageButtonEditPhoto.TextMargin = 0;
            this.imageButtonEditPhoto.TextOpacity = ((byte)(255));
            this.imageButtonEditPhoto.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonEditPhoto.TextUseParentText = false;
            this.imageButtonEditPhoto.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonEditPhoto.Click += new System.EventHandler(this.imageButtonEditPhoto_Click);
            // 
            // imageButtonYourPicture
            // 
            this.imageButtonYourPicture.ButtonSize = new System.Drawing.Size(111, 91);
            this.imageButtonYourPicture.Checked = false;
            this.imageButtonYourPicture.DatabaseKey = "EditPanel.GetMorePictures";
            this.imageButtonYourPicture.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.imageButtonYourPicture.Hilighted = false;
            this.imageButtonYourPicture.IdentifierForControl = null;
            this.imageButtonYourPicture.Location = new System.Drawing.Point(1614, 707);
            this.imageButtonYourPicture.Name = "imageButtonYourPicture";
            this.imageButtonYourPicture.SecureLogging = false;
            this.imageButtonYourPicture.Size = new System.Drawing.Size(191, 173);
            this.imageButtonYourPicture.StaticContentControl = true;
            this.imageButtonYourPicture.TabIndex = 102;
            this.imageButtonYourPicture.Text = "imageButtonYourPicture";
            this.imageButtonYourPicture.TextAlignLocked = false;
            this.imageButtonYourPicture.TextColorKey = "Dialog.ButtonText";
            this.imageButtonYourPicture.TextDatabaseKey = "MyGreetings.YourPhoto";
            this.imageButtonYourPicture.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.imageButtonYourPicture.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.imageButtonYourPicture.TextMargin = 0;
            this.imageButtonYourPicture.TextOpacity = ((byte)(255));
            this.imageButtonYourPicture.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonYourPicture.TextUseParentText = false;
            this.imageButtonYourPicture.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonYourPicture.Click += new System.EventHandler(this.imageButtonAddPicture_Click);
            // 
            // imageBoxBorderLessCardBackground
            // 
            this.imageBoxBorderLessCardBackground.DatabaseKey = "FormMyGreetingsComposition.BorderlessCardBackground";
            this.imageBoxBorderLessCardBackground.Location = new System.Drawing.Point(272, 151);
            this.imageBoxBorderLessCardBackground.Name = "imageBoxBorderLessCardBackground";
            this.imageBoxBorderLessCardBackground.Size = new System.Drawing.Size(914, 908);
            this.imageBoxBorderLessCardBackground.TabIndex = 104;
            // 
            // FormGreetingCardCompositionXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.transparentLabelPleaseWait);
            this.Controls.Add(this.transparentLabelMiscText);
            this.Controls.Add(this.imageButtonTextEdit);
            this.Controls.Add(this.foldedCardEditor);
            this.Controls.Add(this.imageButtonNextSide);
            this.Controls.Add(this.imageButtonYourPicture);
            this.Controls.Add(this.imageButtonEditPhoto);
            this.Controls.Add(this.imageButtonPreviousSide);
            this.Controls.Add(this.imageButtonYourText);
            this.Controls.Add(this.transparentLabelChangeView);
            this.Controls.Add(this.transparentLabelNavPath);
            this.Controls.Add(this.imageBoxCardBackground);
            this.Controls.Add(this.imageBoxBorderLessCardBackground);
            this.Controls.Add(this.imageButtonSide3);
            this.Controls.Add(this.imageButtonSide2);
            this.Controls.Add(this.imageButtonSide1);
            this.Controls.Add(this.imageButtonSide0);
            this.MessageTextKey = "FormMyGreetingsComposition.Message";
            this.Name = "FormGreetingCardCompositionXL";
            this.ShowInTaskbar = false;
            this.Text = "FormGreetingCardCompositionXL";
            this.Controls.SetChildIndex(this.imageButtonSide0, 0);
            this.Controls.SetChildIndex(this.imageButtonSide1, 0);
            this.Controls.SetChildIndex(this.imageButtonSide2, 0);
            this.Controls.SetChildIndex(this.imageButtonSide3, 0);
            this.Controls.SetChildIndex(this.imageBoxBorderLessCardBackground, 0);
            this.Controls.SetChildIndex(this.imageBoxCardBackground, 0);
            this.Controls.SetChildIndex(this.transparentLabelNavPath, 0);
            this.Controls.SetChildIndex(this.transparentLabelChangeView, 0);
            this.Controls.SetChildIndex(this.imageButtonYourText, 0);
            this.Controls.SetChildIndex(this.imageButtonPreviousSide, 0);
            this.Controls.SetChildIndex(this.imageButtonEditPhoto, 0);
            this.Controls.SetChildIndex(this.imageButtonYourPicture, 0);
            this.Controls.SetChildIndex(this.imageButtonNextSide, 0);
            this.Controls.SetChildIndex(this.foldedCardEditor, 0);
            this.Controls.SetChildIndex(this.imageButtonTextEdit, 0);
            this.Controls.SetChildIndex(this.transparentLabelMiscText, 0);
            this.Controls.SetChildIndex(this.transparentLabelPleaseWait, 0);
            this.ResumeLayout(false);
        }
    }
}
