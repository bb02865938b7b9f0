/*
 * Kiosk screen where a customer places and edits text layers on a page preview. It has a small and
 * a large image composition editor, and only the one chosen by _largePreview is visible and in use
 * at a time. On activation the controller is prepared and RenderPreview asks it for a preview; the
 * PagePreviewReady handler rebuilds the active editor from the controller's layered composite and
 * may add one new sample-text layer. Editor LayerChanged events copy selection, position, rotation
 * and scale back into the layered objects and the controller, while keystrokes and panel buttons
 * go through RenderImage and the text option panels. Editor index 0 holds the background, so a
 * composite index is always the editor index minus one.
 */
namespace Velneto.PM.Views.ImageEdit
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Drawing;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;

	using Microsoft.ApplicationBlocks.UIProcess;

	using Velneto.PM.GUIComponents;
	using Velneto.PM.GUIComponentsXL;
	using Velneto.PM.Views.Keyboards;

	using Velneto.RetailPlatform.Gui.WinForm;
	using Velneto.RetailPlatform.Imaging.EditHelpers;
	using Velneto.RetailPlatform.Imaging.Common;
	using Velneto.RetailPlatform.Imaging.ImageObjects;
	using Velneto.RetailPlatform.Imaging.Transforms;
	using Velneto.RetailPlatform.Logging;
	using Velneto.RetailPlatform.Media;
	using Velneto.RetailPlatform.PhotoBook;
	using Velneto.RetailPlatform.ShoppingCart;

	/// <summary>
	/// View for adding text on photo
	/// </summary>
	public class FormEditAddTextCCovXL : FormEditAddTextWithPreviewXL, IKioskViewTransition, ITextEditPanel, IProvideFontNameList
	{
        /// <summary>
		/// Creates an instance of FormEditAddText
		/// </summary>
        public FormEditAddTextCCovXL(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings) : base(viewSettings)
		{	
			// Designer setup runs first so both editors exist before the modes below are applied;
			// these modes repeat the designer values for each editor.
			InitializeComponent();
			// Base message shown while no text option panel is open; ShowTextOptionsPanel and
			// editPanelClosedNamed switch between this key and the panel-up key.
			base.MessageTextKey		= "FormEditAddTextMyGreetings.Message";
			_logger					= new LoggingHelper("FormEditAddTextCCovXL");
			imaCompositionEditor1.DefaultScaleApplicationMode = ScaleApplicationMode.TransformImage;
            imaCompositionEditor1.LayerHitTestMode = ImaCompositionEditor.HitTestMode.BoundsRectangle;
			imaCompositionEditor1.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.UseLongSide;
			imaCompositionEditorBig.DefaultScaleApplicationMode = ScaleApplicationMode.TransformImage;
            imaCompositionEditorBig.LayerHitTestMode = ImaCompositionEditor.HitTestMode.BoundsRectangle;
			imaCompositionEditorBig.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.UseLongSide;
			// The large editor stays hidden until SetLargePreviewMode(true) rebuilds and shows it.
			imaCompositionEditorBig.Visible = false;
			// Localized text used as the caption of a newly added layer when the controller has no
			// default caption.
			defaultYourText = _mm.GetTextString("MyGreetings.YourTextHere");	//Your Text Here
			yourTextLabel.Visible			= false;
		}
		
		/// <summary>
		/// Private property to return the MyController as the correct type
		/// </summary>
		private FormEditAddTextCCov.IController MyController
		{
			get
			{
				// The as-cast yields null when the base controller is of another type, so every
				// MyController access depends on the view being paired with a
				// FormEditAddTextCCov.IController.
				return base.Controller as FormEditAddTextCCov.IController;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Both editors were wired to the same LayerChanged handler in InitializeComponent, so
			// each one detaches that handler and drops its layers before it is disposed and
			// nulled.
			if (disposing)
			{
                if(imaCompositionEditor1 != null)
                {
                    imaCompositionEditor1.LayerChanged -= new ImaCompositionEditor.LayerChangedEvent(imaCompositionEditor1_layerchanged);
                    imaCompositionEditor1.Visible = false;
                    imaCompositionEditor1.RemoveAllLayers(true);
                    imaCompositionEditor1.Dispose();
                    imaCompositionEditor1 = null;
                }
                if (imaCompositionEditorBig != null)
                {
                    imaCompositionEditorBig.LayerChanged -= new ImaCompositionEditor.LayerChangedEvent(imaCompositionEditor1_layerchanged);
                    imaCompositionEditorBig.Visible = false;
                    imaCompositionEditorBig.RemoveAllLayers(true);
                    imaCompositionEditorBig.Dispose();
                    imaCompositionEditorBig = null;
                }
				// Detaches the preview handler that HookUpEventHandlers attached, so the
				// controller no longer calls back into the disposed form.
				MyController.PagePreviewReady -=
					new FormEditAddTextCCov.PagePreviewReadyHandler(MyController_PagePreviewReady);
				if( components != null )
					components.Dispose();
			}
			// The base class is disposed last, after this form's editors and components are
			// released.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.imaCompositionEditor1 = new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor();
			this.suggestedTextLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.suggestedTextField = new System.Windows.Forms.TextBox();
			this.nextTextAreaBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.textOptionsBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.suggestedTextFieldBkrd = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
			this.imaCompositionEditorBig = new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor();
			this.imageBoxCardBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.SuspendLayout();
			// 
			// imaCompositionEditor1
			// 
			this.imaCompositionEditor1.ActiveLayerCorners = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.TopCorners | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.BottomCorners;
			this.imaCompositionEditor1.BackColor = System.Drawing.Color.White;
			this.imaCompositionEditor1.DefaultDropShadowAngle = 135F;
			this.imaCompositionEditor1.DefaultDropShadowBlurWidth = 0.01F;
			this.imaCompositionEditor1.DefaultDropShadowColor = System.Drawing.Color.Black;
			this.imaCompositionEditor1.DefaultDropShadowOffset = 0.01F;
			this.imaCompositionEditor1.DefaultDropShadowOpacity = 0.5F;
			this.imaCompositionEditor1.DefaultLocationLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LocationLimitMode.LimitToContent;
			this.imaCompositionEditor1.DefaultPrimaryLayerRoiTreatment = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.PrimaryLayerRoiTreatment.UseLongSide;
			this.imaCompositionEditor1.DefaultScaleApplicationMode = Velneto.RetailPlatform.Imaging.ImageObjects.ScaleApplicationMode.TransformImage;
			this.imaCompositionEditor1.DefaultScaleLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.ScaleLimitMode.LimitToContent;
			this.imaCompositionEditor1.DefaultSolidMarginColor = System.Drawing.Color.White;
			this.imaCompositionEditor1.DefaultSolidMarginCropBias = 0.2F;
			this.imaCompositionEditor1.DefaultSolidMarginWidth = 0.005F;
			this.imaCompositionEditor1.DisabledColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.imaCompositionEditor1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.imaCompositionEditor1.HighlightWidth = 1F;
			this.imaCompositionEditor1.HilightColor = System.Drawing.Color.Gold;
			this.imaCompositionEditor1.LayerHitTestMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HitTestMode.BoundsRectangle;
			this.imaCompositionEditor1.Location = new System.Drawing.Point(539, 111);
			this.imaCompositionEditor1.MinimumContentRoiWH = 0F;
			this.imaCompositionEditor1.MinimumLayerRoiWH = 0F;
			this.imaCompositionEditor1.MouseWheelMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.WheelMode.ZoomLayer;
			this.imaCompositionEditor1.MouseWheelRotateSnaps = false;
			this.imaCompositionEditor1.Name = "imaCompositionEditor1";
			this.imaCompositionEditor1.RoiPanFactor = 0.1F;
			this.imaCompositionEditor1.RotateSnapDegrees = 0F;
			this.imaCompositionEditor1.Selectable = false;
			this.imaCompositionEditor1.SelectionHilightVisibility = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HilightVisibility.WhileBoundsChanging;
			this.imaCompositionEditor1.SelectNextLayerOnClick = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.SelectNextLayerOnClickMode.Off;
			this.imaCompositionEditor1.ShiftFactor = 0.01F;
			this.imaCompositionEditor1.Size = new System.Drawing.Size(480, 480);
			this.imaCompositionEditor1.SizeHandleDimension = 150;
			this.imaCompositionEditor1.TabIndex = 10;
			this.imaCompositionEditor1.Text = "imaCompositionEditor1";
			this.imaCompositionEditor1.ZoomFactor = 1.05F;
			this.imaCompositionEditor1.LayerChanged += new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangedEvent(this.imaCompositionEditor1_layerchanged);
			// 
			// suggestedTextLbl
			// 
			this.suggestedTextLbl.DatabaseKey = "";
			this.suggestedTextLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.suggestedTextLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Template;
			this.suggestedTextLbl.ForeColor = System.Drawing.Color.White;
			this.suggestedTextLbl.IdentifierForControl = null;
			this.suggestedTextLbl.Location = new System.Drawing.Point(33, 365);
			this.suggestedTextLbl.Name = "suggestedTextLbl";
			this.suggestedTextLbl.Size = new System.Drawing.Size(469, 24);
			this.suggestedTextLbl.StaticContentControl = true;
			this.suggestedTextLbl.TabIndex = 11;
			this.suggestedTextLbl.Text = "label";
			this.suggestedTextLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.suggestedTextLbl.TextAlignLocked = false;
			this.suggestedTextLbl.TextColorKey = "Form.SmallButtonLabel";
			this.suggestedTextLbl.TextDatabaseKey = "";
			this.suggestedTextLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Template;
			this.suggestedTextLbl.TextMargin = 0;
			this.suggestedTextLbl.TextOpacity = ((System.Byte)(255));
			this.suggestedTextLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.suggestedTextLbl.TextUseParentText = true;
			this.suggestedTextLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// suggestedTextField
			// 
			this.suggestedTextField.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(137)), ((System.Byte)(137)), ((System.Byte)(137)));
			this.suggestedTextField.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.suggestedTextField.Cursor = System.Windows.Forms.Cursors.Default;
			this.suggestedTextField.Font = new System.Drawing.Font("Arial Unicode MS", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.suggestedTextField.ForeColor = System.Drawing.Color.Black;
			this.suggestedTextField.HideSelection = false;
			this.suggestedTextField.Location = new System.Drawing.Point(32, 147);
			this.suggestedTextField.Multiline = true;
			this.suggestedTextField.Name = "suggestedTextField";
			this.suggestedTextField.ReadOnly = true;
			this.suggestedTextField.Size = new System.Drawing.Size(471, 183);
			this.suggestedTextField.TabIndex = 12;
			this.suggestedTextField.Text = "Happy Birthday";
			this.suggestedTextField.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.suggestedTextField.Visible = false;
			this.suggestedTextField.WordWrap = false;
			// 
			// nextTextAreaBtn
			// 
			this.nextTextAreaBtn.ButtonSize = new System.Drawing.Size(111, 91);
			this.nextTextAreaBtn.Checked = false;
			this.nextTextAreaBtn.DatabaseKey = "FormEditAddTextMyGreetings.NextTextNode";
			this.nextTextAreaBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Crtl;
			this.nextTextAreaBtn.Hilighted = false;
			this.nextTextAreaBtn.IdentifierForControl = null;
			this.nextTextAreaBtn.Location = new System.Drawing.Point(1260, 283);
			this.nextTextAreaBtn.Name = "nextTextAreaBtn";
			this.nextTextAreaBtn.SecureLogging = false;
			this.nextTextAreaBtn.Size = new System.Drawing.Size(191, 153);
			this.nextTextAreaBtn.StaticContentControl = true;
			this.nextTextAreaBtn.TabIndex = 86;
			this.nextTextAreaBtn.Text = "nextTextAreaBtn";
			this.nextTextAreaBtn.TextAlignLocked = false;
			this.nextTextAreaBtn.TextColorKey = "Form.SmallButtonLabel";
			this.nextTextAreaBtn.TextDatabaseKey = "FormEditAddTextMyGreetings.NextTextArea";
			this.nextTextAreaBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Crtl;
			this.nextTextAreaBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.nextTextAreaBtn.TextMargin = 0;
			this.nextTextAreaBtn.TextOpacity = ((System.Byte)(255));
			this.nextTextAreaBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.nextTextAreaBtn.TextUseParentText = false;
			this.nextTextAreaBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.nextTextAreaBtn.UseVisualStyleBackColor = true;
			this.nextTextAreaBtn.Click += new System.EventHandler(this.nextTextAreaBtn_Click);
			// 
			// textOptionsBtn
			// 
			this.textOptionsBtn.ButtonSize = new System.Drawing.Size(111, 91);
			this.textOptionsBtn.Checked = false;
			this.textOptionsBtn.DatabaseKey = "FormEditAddTextMyGreetings.TextOptions";
			this.textOptionsBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Crtl;
			this.textOptionsBtn.Hilighted = false;
			this.textOptionsBtn.IdentifierForControl = null;
			this.textOptionsBtn.Location = new System.Drawing.Point(1053, 283);
			this.textOptionsBtn.Name = "textOptionsBtn";
			this.textOptionsBtn.SecureLogging = false;
			this.textOptionsBtn.Size = new System.Drawing.Size(191, 153);
			this.textOptionsBtn.StaticContentControl = true;
			this.textOptionsBtn.TabIndex = 85;
			this.textOptionsBtn.Text = "textOptionsBtn";
			this.textOptionsBtn.TextAlignLocked = false;
			this.textOptionsBtn.TextColorKey = "Form.SmallButtonLabel";
			this.textOptionsBtn.TextDatabaseKey = "FormEditAddTextMyGreetings.TextOptions";
			this.textOptionsBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Crtl;
			this.textOptionsBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.textOptionsBtn.TextMargin = 0;
			this.textOptionsBtn.TextOpacity = ((System.Byte)(255));
			this.textOptionsBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.textOptionsBtn.TextUseParentText = false;
			this.textOptionsBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.textOptionsBtn.UseVisualStyleBackColor = true;
			this.textOptionsBtn.Click += new System.EventHandler(this.textOptionsBtn_Click);
			// 
			// suggestedTextFieldBkrd
			// 
			this.suggestedTextFieldBkrd.DatabaseKey = "FormEditAddTextCCovXL.EnterText";
			this.suggestedTextFieldBkrd.Enabled = false;
			this.suggestedTextFieldBkrd.Location = new System.Drawing.Point(28, 142);
			this.suggestedTextFieldBkrd.Name = "suggestedTextFieldBkrd";
			this.suggestedTextFieldBkrd.Size = new System.Drawing.Size(479, 194);
			this.suggestedTextFieldBkrd.TabIndex = 87;
			this.suggestedTextFieldBkrd.TabStop = false;
			this.suggestedTextFieldBkrd.Visible = false;
			// 
			// imaCompositionEditorBig
			// 
			this.imaCompositionEditorBig.ActiveLayerCorners = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.TopCorners | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.BottomCorners;
			this.imaCompositionEditorBig.BackColor = System.Drawing.Color.White;
			this.imaCompositionEditorBig.DefaultDropShadowAngle = 135F;
			this.imaCompositionEditorBig.DefaultDropShadowBlurWidth = 0.01F;
			this.imaCompositionEditorBig.DefaultDropShadowColor = System.Drawing.Color.Black;
			this.imaCompositionEditorBig.DefaultDropShadowOffset = 0.01F;
			this.imaCompositionEditorBig.DefaultDropShadowOpacity = 0.5F;
			this.imaCompositionEditorBig.DefaultLocationLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LocationLimitMode.LimitToContent;
			this.imaCompositionEditorBig.DefaultPrimaryLayerRoiTreatment = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.PrimaryLayerRoiTreatment.UseLongSide;
			this.imaCompositionEditorBig.DefaultScaleApplicationMode = Velneto.RetailPlatform.Imaging.ImageObjects.ScaleApplicationMode.TransformImage;
			this.imaCompositionEditorBig.DefaultScaleLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.ScaleLimitMode.LimitToContent;
			this.imaCompositionEditorBig.DefaultSolidMarginColor = System.Drawing.Color.White;
			this.imaCompositionEditorBig.DefaultSolidMarginCropBias = 0.2F;
			this.imaCompositionEditorBig.DefaultSolidMarginWidth = 0.005F;
			this.imaCompositionEditorBig.DisabledColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.imaCompositionEditorBig.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.imaCompositionEditorBig.HighlightWidth = 1F;
			this.imaCompositionEditorBig.HilightColor = System.Drawing.Color.Gold;
			this.imaCompositionEditorBig.LayerHitTestMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HitTestMode.BoundsRectangle;
			this.imaCompositionEditorBig.Location = new System.Drawing.Point(299, 135);
			this.imaCompositionEditorBig.MinimumContentRoiWH = 0F;
			this.imaCompositionEditorBig.MinimumLayerRoiWH = 0F;
			this.imaCompositionEditorBig.MouseWheelMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.WheelMode.ZoomLayer;
			this.imaCompositionEditorBig.MouseWheelRotateSnaps = false;
			this.imaCompositionEditorBig.Name = "imaCompositionEditorBig";
			this.imaCompositionEditorBig.RoiPanFactor = 0.1F;
			this.imaCompositionEditorBig.RotateSnapDegrees = 0F;
			this.imaCompositionEditorBig.Selectable = false;
			this.imaCompositionEditorBig.SelectionHilightVisibility = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HilightVisibility.WhileBoundsChanging;
			this.imaCompositionEditorBig.SelectNextLayerOnClick = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.SelectNextLayerOnClickMode.Off;
			this.imaCompositionEditorBig.ShiftFactor = 0.01F;
			this.imaCompositionEditorBig.Size = new System.Drawing.Size(885, 885);
			this.imaCompositionEditorBig.SizeHandleDimension = 150;
			this.imaCompositionEditorBig.TabIndex = 88;
			this.imaCompositionEditorBig.Text = "imaCompositionEditorBig";
			this.imaCompositionEditorBig.ZoomFactor = 1.05F;
			this.imaCompositionEditorBig.LayerChanged += new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangedEvent(this.imaCompositionEditor1_layerchanged);
			// 
			// imageBoxCardBackground
			// 
			this.imageBoxCardBackground.DatabaseKey = "FormEditAddTextMyGreetingsComposition.BorderlessCardBackground";
			this.imageBoxCardBackground.IdentifierForControl = "FormEditAddTextMyGreetingsComposition.BorderlessCardBackground";
			this.imageBoxCardBackground.Location = new System.Drawing.Point(266, 101);
			this.imageBoxCardBackground.Name = "imageBoxCardBackground";
			this.imageBoxCardBackground.Size = new System.Drawing.Size(950, 950);
			this.imageBoxCardBackground.StaticContentControl = false;
			this.imageBoxCardBackground.TabIndex = 89;
			this.imageBoxCardBackground.Visible = false;
			// 
			// FormEditAddTextCCovXL
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.imaCompositionEditorBig);
			this.Controls.Add(this.imageBoxCardBackground);
			this.Controls.Add(this.suggestedTextField);
			this.Controls.Add(this.suggestedTextFieldBkrd);
			this.Controls.Add(this.nextTextAreaBtn);
			this.Controls.Add(this.textOptionsBtn);
			this.Controls.Add(this.imaCompositionEditor1);
			this.Controls.Add(this.suggestedTextLbl);
			this.Name = "FormEditAddTextCCovXL";
			this.Text = "FormEditAddTextCCovXL";
			this.Controls.SetChildIndex(this.suggestedTextLbl, 0);
			this.Controls.SetChildIndex(this.imaCompositionEditor1, 0);
			this.Controls.SetChildIndex(this.textOptionsBtn, 0);
			this.Controls.SetChildIndex(this.nextTextAreaBtn, 0);
			this.Controls.SetChildIndex(this.suggestedTextFieldBkrd, 0);
			this.Controls.SetChildIndex(this.suggestedTextField, 0);
			this.Controls.SetChildIndex(this.imageBoxCardBackground, 0);
			this.Controls.SetChildIndex(this.imaCompositionEditorBig, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		
		#region Designer Variables
        /// <summary>
        /// Shared media support used for localized strings such as the default caption and the
        /// sample text handed to panels.
        /// </summary>
        private IMediaSupport _mm = MediaSupport.Instance;
		/// <summary>
		/// Move flags start true and are overwritten by CanShiftSelectedLayer in RenderImage and
		/// UpdatePanelButtons; the moveXEnabled properties return them and ignore assignments.
		/// </summary>
		private bool                    _moveDownEnabled = true;
		private bool					_moveUpEnabled = true;
		private bool                    _moveLeftEnabled = true;
		private bool					_moveRightEnabled = true;
		
		private DummyController			_dummy = null;
		/// <summary>
		/// Option panels are created on demand, positioned at (1480, 89) and released together by
		/// DisposeEditPanels.
		/// </summary>
		private PositionDialogXL		_positionPanel = null;
		private ColorSelectionPanel2XL	_colorPanel = null;
		private FontSelectionPanel2XL	_fontPanel = null;
		private AlignmentPanel2XL		_alignmentPanel = null;
        private CustomColorSelectionPanel _customColorPanel = null;
        private TextOptionsPanelXL _textOptionsPanel = null;
   
		//Added for new text UI
        public ILayeredBackground _background;

		/// <summary>
		/// Set in the constructor from the localized string; an empty value lasts only until then.
		/// </summary>
		string defaultYourText			= "";
        /// <summary>
        /// Long and short page sides; FindProductDimensions replaces the defaults 6.5 and 4.5, and
        /// ConvertToTextSize uses them to size new text.
        /// </summary>
        double width                    = 6.5;
		double height					= 4.5;
		/// <summary>
		/// Upper scale limit for text layers: 1.0 after FindProductDimensions, or the ROI width
		/// when the controller supplies a location-limit ROI.
		/// </summary>
		double maxScale					= 1.0;
        /// <summary>
        /// Lower scale limit checked by CanShrinkSelectedLayer; at or below 0.2 the Smaller button
        /// and SizeDownEnabled turn off.
        /// </summary>
        double minScale                 = .2;
		/// <summary>
		/// Fixed pan step returned by PanAmt; its setter ignores assignments.
		/// </summary>
		float _panAmt = .01f;
		/// <summary>
		/// Pushed to the controller on every activation; MaxLines can later rise to the line count
		/// of a long suggested text.
		/// </summary>
		int _maxLines					= 40;
		int _maxCharacters				= 100;
		LoggingHelper _logger			= null;
		
		#endregion

		#region Data Controls
		private System.ComponentModel.IContainer components = null;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel suggestedTextLbl;
		private System.Windows.Forms.TextBox suggestedTextField;
		protected Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel nextTextAreaBtn;
		protected Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel textOptionsBtn;
		protected Velneto.RetailPlatform.Gui.WinForm.BorderPanel suggestedTextFieldBkrd;
		private Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor imaCompositionEditorBig;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxCardBackground;
		private Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor imaCompositionEditor1;
		/// <summary>
		/// Gates RenderPreview and the preview handler; true from KioskViewActivated until
		/// NavigateOne or NavigateTwo.
		/// </summary>
		private bool _formActive = false;
		/// <summary>
		/// True while the caption box shows untouched sample text; the next keystroke then replaces
		/// or keeps it, see KeyboardKeystroke.
		/// </summary>
		private bool	 _isSampleText			= false;
		/// <summary>
		/// Picks the active editor in every handler; only ShowOtherControls sets it, as the
		/// opposite of its showThem argument.
		/// </summary>
		private bool _largePreview = false;
		/// <summary>
		/// Scratch values filled by GetLayerInfo in RotateText.
		/// </summary>
		private object editorTag = null;
		private double x;
		private double y;
		private double scale;
		private double angle;
		/// <summary>
		/// Lets VerifyPrevious allow HandlePrevious after a failed activation; cleared again at the
		/// end of KioskViewActivated.
		/// </summary>
		private bool _forcePrevious = false;
		/// <summary>
		/// Starts false, so editor Moved events raised before the first SetupImaCompositionEditor
		/// never mark a caption as moved.
		/// </summary>
		private bool textMovedByMouse = false;

		#endregion

        #region Methods

		/// <summary>
		/// Clean up the UI components used
		/// </summary>
		private void DisposeEditPanels()
		{
			// Disposes and nulls each open panel, the text options panel included, so
			// ShowTextOptionsPanel must build a fresh one afterwards.
			if(_textOptionsPanel != null)
			{
				_textOptionsPanel.Dispose();
				_textOptionsPanel = null;
			}
			
			if (_colorPanel != null)
			{
				_colorPanel.Dispose();
				_colorPanel = null;
			}
			
			if (_alignmentPanel != null)
			{
				_alignmentPanel.Dispose();
				_alignmentPanel = null;
			}
			
			if (_fontPanel != null)
			{
				_fontPanel.Dispose();
				_fontPanel = null;
			}
			
			if (_positionPanel != null)
			{
				_positionPanel.Dispose();
				_positionPanel = null;
			}
		}

		/// <summary>
		/// Prepares the controller and the preview when the view becomes active
		/// </summary>
		public override void KioskViewActivated()
		{
            // Set first so the preview queued at the end of this method is not dropped by the
            // _formActive checks.
            _formActive = true;
			// Detach-then-attach leaves exactly one subscription however often the view is
			// activated on the same instance.
			HookUpEventHandlers();
			// Both editors start hidden in small mode; SetupImaCompositionEditor shows the active
			// one once a preview arrives.
			imaCompositionEditor1.Visible = false;
			imaCompositionEditorBig.Visible = false;
			_largePreview = false;

            // On failure an alert is shown and _forcePrevious lets HandlePrevious pass
            // VerifyPrevious; the method then carries on with the remaining steps.
            try
            {
				MyController.EnteringForm();
            }
			catch (Exception ex)
			{
				_logger.LogErr("Exception occurred in FormEditAddTextCCovXL.EnteringForm() : {0}.",ex.ToString());
                KioskMessageBoxXL settingsMessage = new KioskMessageBoxXL();
                settingsMessage.TextColor = Color.White;
                settingsMessage.LabelDatabaseKeys = "Common.OK";
                settingsMessage.ButtonDatabaseKeys = "Dialog.Button.OK";
                settingsMessage.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
                settingsMessage.BackgroundDatabaseKey = "Dialog.Background.Alert";
                settingsMessage.ShowDialog();
                settingsMessage.Dispose();
                settingsMessage = null;
				_forcePrevious = true;
				HandlePrevious();
			}
            
            // Limits go to the controller before BeginEditing.
            MyController.MaxLines		= _maxLines;
			MyController.MaxCharacters	= _maxCharacters;
			
			try
			{
				// Same failure handling as EnteringForm above: alert, forced previous navigation,
				// then the remaining steps still run.
				MyController.BeginEditing();
			}
			catch (Exception ex)
			{
				_logger.LogErr("Exception occurred in FormEditAddTextCCovXL.BeginEditing() : {0}.",ex.ToString());
                KioskMessageBoxXL settingsMessage = new KioskMessageBoxXL();
                settingsMessage.TextColor = Color.White;
                settingsMessage.LabelDatabaseKeys = "Common.OK";
                settingsMessage.ButtonDatabaseKeys = "Dialog.Button.OK";
                settingsMessage.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
                settingsMessage.BackgroundDatabaseKey = "Dialog.Background.Alert";
                settingsMessage.ShowDialog();
                settingsMessage.Dispose();
                settingsMessage = null;
				_forcePrevious = true;
				HandlePrevious();
			}

			// Cleared after both attempts so later navigation uses the base verification. The
			// preview size that follows comes from the small editor because activation always
			// starts in small mode.
			_forcePrevious = false;
			
			//set the preview size correctly
			MyController.PreviewSize = imaCompositionEditor1.Size;
			
			// The keyboard load handler is run directly with null event args, then the base
			// preview controls are hidden.
			KeyboardDialog_Load(this, null);
			ConfigurePreview();
			// The first preview is queued with BeginInvoke so it runs after this activation call
			// has returned.
			ConfigureIMEControls();
			
			//Causes additional renders to happen
			this.BeginInvoke( new MethodInvoker( RenderPreview ) );
			
		}

		/// <summary>
		/// Subscribes to the controller's page preview notification
		/// </summary>
		private void HookUpEventHandlers()
		{
			// Removing before adding avoids a second delegate, which would rebuild the editor
			// twice per preview.
			MyController.PagePreviewReady -=
				new FormEditAddTextCCov.PagePreviewReadyHandler(MyController_PagePreviewReady);
			MyController.PagePreviewReady +=
				new FormEditAddTextCCov.PagePreviewReadyHandler(MyController_PagePreviewReady);
		}

		/// <summary>
		/// Switches between the small and the large preview editor
		/// </summary>
		protected virtual void SetLargePreviewMode(bool largePreview)
		{
			// ShowOtherControls also sets _largePreview to largePreview; it runs first so that
			// layer events raised during the rebuild reach the editor that is about to be shown.
			ShowOtherControls(!largePreview);

			if (largePreview)
			{
				// Both editors are hidden before the target is rebuilt, so only one is visible
				// afterwards. PreviewSize follows the target editor: 885 x 885 for large, 480 x
				// 480 for small.
				imaCompositionEditorBig.SuspendVisualSynchronization();
                imaCompositionEditorBig.Visible = false;

                imaCompositionEditor1.SuspendVisualSynchronization();
                imaCompositionEditor1.Visible = false;

                MyController.PreviewSize = imaCompositionEditorBig.Size;
				SetupImaCompositionEditor(imaCompositionEditorBig, MyController.GetMyPhotoBookPage());
                imaCompositionEditorBig.ResumeVisualSynchronization();
                imaCompositionEditorBig.Visible = true;
				// The card background image is shown only behind the large editor and hidden again
				// in small mode.
				imageBoxCardBackground.Visible = true;
			}
			else
			{
				imaCompositionEditorBig.SuspendVisualSynchronization();
                imaCompositionEditorBig.Visible = false;

                imaCompositionEditor1.SuspendVisualSynchronization();
                imaCompositionEditor1.Visible = false;

                MyController.PreviewSize = imaCompositionEditor1.Size;
				SetupImaCompositionEditor(imaCompositionEditor1, MyController.GetMyPhotoBookPage());
                imaCompositionEditor1.ResumeVisualSynchronization();
                imaCompositionEditor1.Visible = true;
				imageBoxCardBackground.Visible = false;
			}
		}
		/// <summary>
		/// Plays the form audio and asks the controller for a preview. Nothing is returned here;
		/// the editor is rebuilt only in MyController_PagePreviewReady, which this form subscribes
		/// to.
		/// </summary>
		protected virtual void RenderPreview()
		{
			// Calls queued with BeginInvoke may run after the form was left, so they are ignored
			// once _formActive is false.
			if(_formActive == false)
				return;
		
			this.PlayAudio();
		
			MyController.GetPreview();
		}

		/// <summary>
		/// Find the width, height then calculate the max scale
		/// </summary>
		private void FindProductDimensions()
		{
			try
			{
				// width gets the long side and height the short side; for example a page 8 wide
				// and 10 tall takes the else branch and gives width 10, height 8. For positive
				// sizes the short/long ratio is at most 1, so Math.Max sets maxScale to 1.0.
				if(MyController.GetMyPhotoBookPage().Width > MyController.GetMyPhotoBookPage().Height)
				{
					maxScale = Math.Max(1.0, MyController.GetMyPhotoBookPage().Height / MyController.GetMyPhotoBookPage().Width);
					width = MyController.GetMyPhotoBookPage().Width;
					height = MyController.GetMyPhotoBookPage().Height;
				}
				else
				{
					maxScale = Math.Max(1.0, MyController.GetMyPhotoBookPage().Width / MyController.GetMyPhotoBookPage().Height);
					width = MyController.GetMyPhotoBookPage().Height;
					height = MyController.GetMyPhotoBookPage().Width;
				}
			}
			catch(Exception ex)
			{
				// Errors are only logged, and the previous width, height and maxScale stay in
				// force.
				_logger.LogErr("Error setting max scale of imaCompositionEditor {0}", ex.ToString());
			}
		}

		/// <summary>
		/// Initialize the image composition editor with the background
		/// and layers belonging to the page
		/// </summary>
		private void SetupImaCompositionEditor(ImaCompositionEditor editor, IPhotoBookPage pageInfo)
		{
			// _renderLock is static, so rebuilds are serialized across every instance of this
			// form, not just this one.
			lock (_renderLock)
			{
				FindProductDimensions();
				// The editor's Tag records which page it was last built from.
				editor.Tag = pageInfo;
				//Note:this suspend and resume seem superfluous
				editor.SuspendVisualSynchronization();
                // Layers are cleared and the background is added first, so composite object i
                // lands at editor index i + 1.
                editor.RemoveAllLayers(false);
                editor.AddLayer(MyController.LayeredComposite.Background.GetImageForEditor(editor.LongSideSize), MyController.LayeredComposite.Background);
				editor.ResumeVisualSynchronization();
				editor.SuspendVisualSynchronization();
				// Each composite object must carry a TextNodeContainer in ClientObj because of the
				// casts below.
				for (int i=0; i<MyController.LayeredComposite.LayeredObjectCount;i++)
				{
					ILayeredObject layeredObject = MyController.LayeredComposite.GetLayeredObject(i);
					// Sample-only suggested text is switched on for drawing, so the layer shows
					// the suggestion until a caption is typed.
					bool b = ((TextNodeContainer)layeredObject.ClientObj).textAttributes.SuggestedTextIsSampleTextOnly;
					if(b)
					{
						//Check this to determine whether to render suggested text or not
						((ILayeredText)layeredObject).EnableSuggestedText = true;
					}
					int layeredObjIndex = editor.AddLayer(layeredObject.GetImageForEditor(editor.LongSideSize), layeredObject);
					TextNodeContainer tnc = (TextNodeContainer)layeredObject.ClientObj;

                    // With a location-limit ROI, each layer is confined to that rectangle and
                    // scales its image; without one, scaling is applied to the layer's region
                    // instead.
                    if (MyController.LocationLimitModeRoi.HasValue)
                    {
                        RectangleF r = (RectangleF)MyController.LocationLimitModeRoi;
                        editor.SetLayerContainRoi(layeredObjIndex, r);
                        editor.SetLayerLocationLimitMode(layeredObjIndex, ImaCompositionEditor.LocationLimitMode.LimitToRoi);
                        editor.SetLayerScaleApplicationMode(layeredObjIndex, ScaleApplicationMode.TransformImage);
                        // The ROI width replaces maxScale and stays in force for later layers and
                        // for a newly added text layer; for example an ROI 0.6 wide caps text at
                        // scale 0.6.
                        maxScale = r.Width;
                    }
					else
					{
						editor.SetLayerScaleApplicationMode(layeredObjIndex, ScaleApplicationMode.TransformRoi);
					}
					

					//Allow moves and what not
					textMovedByMouse = false;
					// textMovedByMouse is lowered around SetLayerMaxScale, so a Moved event raised
					// while the limit is applied does not set a caption's Moved flag.
					editor.SetLayerMaxScale(layeredObjIndex, maxScale);
					textMovedByMouse = true;
                    
                    // Only editable text gets the dotted gray and white bounds highlight;
                    // read-only suggested text is drawn without it.
                    if (!tnc.textAttributes.SuggestedTextReadonly)
                    {
                        Color c = Color.Gray;
                        Color w = Color.White;
                        editor.EnableLayerBoundsHighlight(layeredObjIndex, Color.FromArgb(255, c), Color.FromArgb(128, w), System.Drawing.Drawing2D.DashStyle.Dot, new float[]{2, 2});
                    }

					// Read-only text is fixed and cannot be selected; read-only position can be
					// selected but not moved; all other text moves and rotates. No branch allows
					// handle resizing, so size changes go through the larger and smaller actions.
					if (tnc.textAttributes.SuggestedTextReadonly)
					{
						editor.SetLayerProperties(layeredObjIndex, new Movability?(Movability.None),
							new Sizeability?(Sizeability.None), new Rotatability?(Rotatability.FlipOnly), new Selectability?(Selectability.None));
					}
					else if (tnc.textAttributes.PositionReadonly)
					{
						editor.SetLayerProperties(layeredObjIndex, new Movability?(Movability.None),
							new Sizeability?(Sizeability.None), new Rotatability?(Rotatability.FlipOnly), new Selectability?(Selectability.All));
					}
					else
					{
						editor.SetLayerProperties(layeredObjIndex, new Movability?(Movability.All),
							new Sizeability?(Sizeability.None), new Rotatability?(Rotatability.All), new Selectability?(Selectability.All));
					}
				}

				// A pending add request creates one new sample-text layer; addingText is cleared
				// at the end so later rebuilds do not add another.
				if (MyController.addingText)
				{
					string sCaption = "";
					string sFontFamily = "Arial";
					// Defaults in page units: a box 0.5 wide and 0.15 high with its top-left
					// corner at (0.25, 0.75).
					float x = .5f; 
					float y = .15f;
					float xCoord = .25f; 
					float yCoord = .75f;

                    if (MyController.LocationLimitModeRoi.HasValue)
                    {
                        RectangleF r = (RectangleF)MyController.LocationLimitModeRoi;
                        
                        x = .5f; 
					    y = .15f;
                        xCoord = .25f;
                        // With an ROI only the top edge moves, to the ROI's vertical middle; for
                        // example r.Y 0.1 and r.Height 0.6 give yCoord 0.4.
                        yCoord = r.Y + (r.Height / 2); //right below the photo
                    }

					// RectangleF takes x and y first, then width and height, so xCoord and yCoord
					// place the box and x and y size it.
					RectangleF location = new RectangleF(xCoord, yCoord, x, y);

					//Do I need to do this here?
					NodeContainer newText = new NodeContainer();
					newText.nodeType = NodeContainer_NodeType.NodeContainer_NodeType_Text;

					// The controller's default caption takes priority over the localized fallback.
					if(MyController.HasDefaultCaption())
					{
						sCaption = MyController.GetDefaultCaption();
					}
					else
					{
						sCaption = defaultYourText;
					}

					int red = 0;
					int green = 0;
					int blue = 0;

                    // Comic Sans MS is used unless the controller names a suggested font.
                    sFontFamily = "Comic Sans MS";
					if(MyController.SuggestedTextFont != null)
					{
						sFontFamily = MyController.SuggestedTextFont;
					}
					// Color parts arrive in the range 0 to 1 and are scaled by 255 and truncated;
					// for example 0.5 gives 127 and 1.0 gives 255. With no suggested color the
					// text stays black.
					if(MyController.SuggestedTextColor != null &&
						MyController.SuggestedTextColor != null)
					{
						double[] textColorArray = MyController.SuggestedTextColor;
						red = (int)(textColorArray[0] * 255);
						green = (int)(textColorArray[1] * 255);
						blue = (int)(textColorArray[2] * 255);
					}
						
					//Have to parse location
					newText.nodeType = NodeContainer_NodeType.NodeContainer_NodeType_Text;
					// Every text attribute is left editable, and the caption is marked as sample
					// text only.
					newText.userFilled = false;
					newText.textNode.textAttributes.Location = location;
					newText.textNode.textAttributes.Font = sFontFamily;
					newText.textNode.textAttributes.FontColor = Color.FromArgb(red, green, blue);
					newText.textNode.textAttributes.FontColorReadonly = false;
					newText.textNode.textAttributes.FontReadonly = false;
					// Size 36 is converted below by ConvertToTextSize using the width and height
					// from FindProductDimensions.
					newText.textNode.textAttributes.FontSize = 36;
					newText.textNode.textAttributes.FontSizeReadonly = false;
					TextJustification textJustification = new TextJustification((int) LayeredTextHorizontalAlignment.Center);
					newText.textNode.textAttributes.Justification = textJustification;
					newText.textNode.textAttributes.JustificationReadonly = false;
					newText.textNode.textAttributes.PositionReadonly = false;
					newText.textNode.textAttributes.SuggestedText = sCaption;
					newText.textNode.textAttributes.SuggestedTextIsAppendable = false;
					newText.textNode.textAttributes.SuggestedTextIsSampleTextOnly = true;
					newText.textNode.textAttributes.SuggestedTextReadonly = false;
					// Same place and size as the attribute location, used to align the new layer
					// after it joins the composite.
					Roi roiEmpty = new Roi(newText.textNode.textAttributes.Location.X, newText.textNode.textAttributes.Location.Y, x, y);
			
					LayeredText textLayer =
					new LayeredText(sCaption,
						Color.FromArgb(red, green, blue),
						sFontFamily,
						newText.textNode.textAttributes.Justification);
					
					//This is for crossmedia applications oddly enough
					textLayer.TextSize = textLayer.ConvertToTextSize((int)newText.textNode.textAttributes.FontSize.Value, width, height);
			
					textLayer.ClientObj = newText;
					// Sample-only text leaves TextCaption null and draws SuggestedTextCaption;
					// NavigateOne and NavigateTwo later drop layers whose caption is still empty.
					if(newText.textNode.textAttributes.SuggestedTextIsSampleTextOnly)
					{
						textLayer.TextCaption = null;
						textLayer.SuggestedTextCaption = newText.textNode.textAttributes.SuggestedText;
						textLayer.EnableSuggestedText = true;
					}
			
					// The layer joins the composite before it is added to the editor, so its
					// composite index stays one below its editor index.
					MyController.LayeredComposite.AddLayeredObject(textLayer);
					
					textLayer.SetTextAlignmentToJustification(roiEmpty);
					
					//add it to the imagecompositioneditor
					int idx = editor.AddLayer(textLayer.GetImageForEditor(editor.LongSideSize), textLayer);
					// The new layer gets the same highlight and ROI limits as the editable layers
					// built in the loop.
					Color c = Color.Gray;
                    Color w = Color.White;
                    editor.EnableLayerBoundsHighlight(idx, Color.FromArgb(255, c), Color.FromArgb(128, w), System.Drawing.Drawing2D.DashStyle.Dot, new float[]{2, 2});
                    
                    if (MyController.LocationLimitModeRoi.HasValue)
                    {
                        RectangleF r = (RectangleF)MyController.LocationLimitModeRoi;
                        editor.SetLayerContainRoi(idx, r);
                        editor.SetLayerLocationLimitMode(idx, ImaCompositionEditor.LocationLimitMode.LimitToRoi);
                        editor.SetLayerScaleApplicationMode(idx, ScaleApplicationMode.TransformImage);
                        maxScale = r.Width;
                    }
                    else
                    {
                        editor.SetLayerScaleApplicationMode(idx, ScaleApplicationMode.TransformRoi);
                    }
                    
                    editor.SetLayerMaxScale(idx, maxScale);
                    
                    // The new layer becomes current: CurrentLayer holds its editor index and
                    // ActiveTextLayer the composite index one lower. Caption is set to the
                    // suggested text so the preview handler treats it as untouched sample text.
                    MyController.CurrentLayer = idx;
					MyController.ActiveTextLayer = idx-1;
					MyController.addingText = false;
					MyController.Caption = sCaption;
				}

				// The controller's current layer is reselected after every rebuild;
				// ActiveTextLayer is recomputed only when that index exists in the editor.
				editor.SelectedLayerIndex = MyController.CurrentLayer;
				if(editor.LayerCount > MyController.CurrentLayer)
					MyController.ActiveTextLayer = MyController.CurrentLayer - 1;


				editor.ResumeVisualSynchronization();
				// The editor is shown here if it was hidden, which is how activation makes the
				// small editor visible.
				if (editor.Visible == false)
					editor.Show();
			}
			// Counted outside the lock: nextTextAreaBtn is enabled only with two or more text
			// layers, for example a caption plus one added text.
			int iNumLayeredTexts = 0;
			for (int iIndex = 0; iIndex < MyController.LayeredComposite.LayeredObjectCount; iIndex++)
			{
				if (MyController.LayeredComposite.GetLayeredObject(iIndex) is LayeredText)
				{
					iNumLayeredTexts++;
				}
			}
			if (iNumLayeredTexts > 1)
			{
				nextTextAreaBtn.Enabled = true;
			}
			else
			{
				nextTextAreaBtn.Enabled = false;
			}
		}

		/// <summary>
		/// Update the buttons on thie form larger, smaller buttons
		/// </summary>
		private void UpdateButtons()
		{
            // Like every handler here, this acts on the editor that _largePreview marks as active.
            ImaCompositionEditor editor = null;
            if (_largePreview)
            {
                editor = imaCompositionEditorBig;
            }
            else
            {
                editor = imaCompositionEditor1;
            }
			// Larger and Smaller turn off when the composite is empty or the selection is not
			// text, including when nothing is selected. Otherwise the editor decides Larger and
			// the minScale check decides Smaller.
			if (MyController.LayeredComposite.LayeredObjectCount == 0 ||
				!(SelectedLayer(editor) is ILayeredText))
			{
				mBtnLarger.Enabled = false;
				mBtnSmaller.Enabled = false;
			}
			else if (editor.LayerCount > 0)
			{
				mBtnLarger.Enabled = editor.CanEnlargeSelectedLayer();
				mBtnSmaller.Enabled = CanShrinkSelectedLayer();
			}
			// Focus goes back to _field so keyboard input keeps reaching the caption box.
			_field.Focus();
		}

		/// <summary>
		/// Update the buttons on the panels
		/// </summary>
		private void UpdatePanelButtons()
		{
            ImaCompositionEditor editor = null;
            if (_largePreview)
            {
                editor = imaCompositionEditorBig;
            }
            else
            {
                editor = imaCompositionEditor1;
            }
			try
			{
				// With no text selected, every text tool is switched off and only Add Text stays
				// on.
				if (MyController.LayeredComposite.LayeredObjectCount == 0 || !(SelectedLayer(editor) is ILayeredText))
				{
					Invalidate();
					Update();

					MyController.FontEnabled			= false;
					MyController.ColorEnabled			= false;
					MyController.SizeUpEnabled			= false;
					MyController.SizeDownEnabled		= false;
					MyController.AlignmentEnabled		= false;
					MyController.PositionEnabled		= false;
					MyController.AddTextEnabled			= true;
					MyController.EditTextEnabled		= false;
					MyController.DeleteTextEnabled		= false;
				}
				else
				{
					// Each tool follows the matching read-only flag of the selected layer; Add,
					// Edit and Delete are turned off while text is selected.
					TextNodeContainer tnc = (TextNodeContainer)SelectedLayer(editor).ClientObj;

					if (tnc.textAttributes.FontReadonly)
					{
						MyController.FontEnabled = false;
					}
					else
					{
						MyController.FontEnabled = true;
					}
				

					if (tnc.textAttributes.FontColorReadonly)
					{
						MyController.ColorEnabled = false;
					}
					else
					{
						MyController.ColorEnabled = true;
					}
				

					if (tnc.textAttributes.FontSizeReadonly)
					{
						MyController.SizeUpEnabled = false;
						MyController.SizeDownEnabled = false;
					}
					else
					{
						MyController.SizeUpEnabled = true;
						MyController.SizeDownEnabled = true;
						// The true values set just above are replaced by the editor's answers, so
						// the size tools reflect both the read-only flag and the current scale
						// limits.
						MyController.SizeUpEnabled = editor.CanEnlargeSelectedLayer();
						MyController.SizeDownEnabled = CanShrinkSelectedLayer();
					}
				

					if (tnc.textAttributes.JustificationReadonly)
					{
						MyController.AlignmentEnabled = false;
					}
					else
					{
						MyController.AlignmentEnabled = true;
					}
				

					if (tnc.textAttributes.PositionReadonly)
					{
						MyController.PositionEnabled = false;
					}
					else
					{
						MyController.PositionEnabled = true;
					}
				
					MyController.AddTextEnabled = false;
					MyController.EditTextEnabled = false;
					MyController.DeleteTextEnabled = false;
				}
			}
			catch (Exception e)
			{
				// Errors are logged and the open panels are still refreshed below with whatever
				// flags were set.
				_logger.LogErr("Error setting the state for the edit panels {0}", e.ToString());
			}
		
			//Tell the panel to function according to its mode
			if (_colorPanel != null)
				_colorPanel.UpdateButtons();

			if (_alignmentPanel != null)
				_alignmentPanel.UpdateButtons();
			
			if (_fontPanel != null)
				_fontPanel.UpdateButtons();

			if (_textOptionsPanel != null)
				_textOptionsPanel.UpdateButtons();
			

			// The move flags are refreshed from the editor just before the position panel updates
			// its buttons.
			if (_positionPanel != null)
			{
				editor.CanShiftSelectedLayer(out _moveUpEnabled, out _moveDownEnabled, out _moveLeftEnabled, 
					out _moveRightEnabled); 
				_positionPanel.UpdateButtons();
			}
		}

        /// <summary>
        /// Checks whether we can shrink any more for the indexed layer
        /// </summary>
        private bool CanShrinkSelectedLayer()
        {   
            ImaCompositionEditor editor = null;
            if (_largePreview)
            {
                editor = imaCompositionEditorBig;
            }
            else
            {
                editor = imaCompositionEditor1;
            }
			// Reads the selected layer's scale through GetLayerInfo. Shrinking is allowed only
			// above minScale: scale 0.25 returns true, 0.2 or less returns false.
			int selectedLayerIndex = editor.SelectedLayerIndex;

            object e = null;
            double x = 0.0; 
            double y = 0.0; 
            double s = 0.0;
            double a = 0.0;
            
            editor.GetLayerInfo(selectedLayerIndex, ref e, ref x, ref y, ref s, ref a);
            
            if (s <= minScale)
                return false;
                
            return true;
        }

		/// <summary>
		/// Rerender the preview with the new page
		/// </summary>
		private void MyController_PagePreviewReady(int page,IPhotoBookPage pageInfo)
		{
			try
			{
				// Previews that arrive after NavigateOne or NavigateTwo cleared _formActive are
				// dropped.
				if (_formActive == false)
					return;
			

				// The event may be raised off the UI thread, so the handler re-posts itself with
				// BeginInvoke and returns.
				if(this.InvokeRequired)
				{
					this.BeginInvoke( new FormEditAddTextCCov.PagePreviewReadyHandler(MyController_PagePreviewReady), new object [] {page, pageInfo} );
					return;
				}
				ImaCompositionEditor editor = null;
				if (_largePreview)
				{
					editor = imaCompositionEditorBig;
				}
				else
				{
					editor = imaCompositionEditor1;
				}
			
				// Rebuilds the active editor from the page's layered composite; a pending add
				// request is applied here.
				SetupImaCompositionEditor(editor, pageInfo);
				ILayeredObject selectedLayer = SelectedLayer(editor);
				// If the selected text still shows its own sample text (caption equal to the
				// suggestion, sample-only, not appendable), sample mode starts. The first textPos
				// characters are selected so the first keystroke decides what happens to them.
				if(selectedLayer is ILayeredText && MyController.Caption.Equals(((TextNodeContainer)selectedLayer.ClientObj).textAttributes.SuggestedText)
					&& ((TextNodeContainer)selectedLayer.ClientObj).textAttributes.SuggestedTextIsSampleTextOnly == true
					&& !((TextNodeContainer)selectedLayer.ClientObj).textAttributes.SuggestedTextIsAppendable)
				{
					_isSampleText = true;
					try
					{
						string caption;  
						string[] lines;
						int textPos;
						MyController.ParseTextLines(out caption, out lines,	out textPos);
						_field.Text = caption;
						_field.Lines = lines;
						_field.SelectionStart = 0;
						_field.SelectionLength = textPos ;
						MyController.textBoxSelectionStart = textPos;
						_field.Focus();
					}
					catch(Exception ex)
					{
						_logger.LogErr("Error trying to select all the text {0}", ex.ToString());
					}
			
				}
				// The wait indicator is hidden once the editor is rebuilt, and focus returns to
				// the caption box.
				hidePleaseWait();
				_field.Focus();
				
			}
			catch (Exception e)
			{
				// Exceptions are logged as warnings, not errors.
				_logger.LogWarn("Exception caught in MyController_PagePreviewReady, may be rendering a file as we leave form.\n" + e);
			}
		
		}

		/// <summary>
		/// Maps the controller's justification name to the caption box alignment. An unknown name
		/// leaves the alignment unchanged, but _changesMade is still set whenever a justification
		/// exists.
		/// </summary>
		protected override void UpdateAlignment()
		{
			try
			{
				if (MyController.Justification2 != null)
				{
					switch(MyController.Justification2.ToString())
					{
						case "Center":
							_field.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
							break;
						case "Right":
							_field.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
							break;
						case "Left":
							_field.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
							break;
						default:
							break;
			
					}
					_changesMade = true;
				}
			}
			catch(Exception e)
			{
				_logger.LogErr("FormEditAddTextWithPreview: Error Updating Alignment"+e+e.StackTrace);
			}
		}
		protected override void ConfigurePreview()
		{
			// The page is shown in the composition editors, so the base preview viewer and its
			// color, font, position and alignment buttons are hidden.
			previewViewer.Visible = false;
			mBtnNextColor.Visible = false;
			mBtnNextFont.Visible = false;
			mBtnPosition.Visible = false;
			mBtnAlignment.Visible = false;
		}

		protected override bool VerifyPrevious()
		{
			// A failed activation forces HandlePrevious through without the base check.
			if (_forcePrevious == true)
			{
				return true;
			}
			else
			{
				return base.VerifyPrevious ();
			}
		}

		protected override void NavigateOne()
		{
			// Drops every layer whose caption is null or empty; i steps back after a removal so
			// the object that moves into slot i is checked too. For example captions "", "", "Hi"
			// end as just "Hi".
			for (int i = 0; i < MyController.LayeredComposite.LayeredObjectCount; i++)
			{
				if (String.IsNullOrEmpty(((ILayeredText)MyController.LayeredComposite.GetLayeredObject(i)).TextCaption))
				{
					MyController.LayeredComposite.RemoveLayeredObject(i);
					i--;
				}
			}
			// The cleaned composite is stored through a LayeredCompositeHelper edit and committed
			// with EndEdit(true).
			LayeredCompositeHelper layeredCompositeHelper = MyController.Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
			layeredCompositeHelper.LayeredComposite = MyController.LayeredComposite;
			MyController.Editor.EndEdit(true);
            // Both editors are emptied and _formActive cleared, so late preview events are ignored
            // after leaving.
            imaCompositionEditor1.RemoveAllLayers(false);
            imaCompositionEditorBig.RemoveAllLayers(false);
            _formActive = false;
			base.Navigator.Navigate("continue");
		}

		/// <summary>
		/// Does the same cleanup and commit as NavigateOne and also navigates with "continue".
		/// </summary>
		protected override void NavigateTwo()
		{
			for (int i = 0; i < MyController.LayeredComposite.LayeredObjectCount; i++)
			{
				if (String.IsNullOrEmpty(((ILayeredText)MyController.LayeredComposite.GetLayeredObject(i)).TextCaption))
				{
					MyController.LayeredComposite.RemoveLayeredObject(i);
					i--;
				}
			}
			LayeredCompositeHelper layeredCompositeHelper = MyController.Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
			layeredCompositeHelper.LayeredComposite = MyController.LayeredComposite;
			MyController.Editor.EndEdit(true);
            imaCompositionEditor1.RemoveAllLayers(false);
            imaCompositionEditorBig.RemoveAllLayers(false);
            _formActive = false;
			base.Navigator.Navigate("continue");
		}
		
		/// <summary>
		/// Base the action on the type of keyboard key that was pressed
		/// </summary>
		/// <param name="sender">sender of the event</param>
		/// <param name="eventType">keyboard button key type</param>
		/// <param name="data">anything that was typed in</param>
		public override void KeyboardKeystroke(object sender, KeyboardControlEventType eventType, string data)
		{
			// In sample mode the first keystroke decides what happens to the sample text;
			// afterwards keys go straight to the base handling.
			if(_isSampleText == true)
			{
				string[] lines;
				switch(eventType)
				{
					// Arrow keys keep the sample text: the selection is dropped and the caret is
					// placed at textPos.
					case KeyboardControlEventType.Left:
					case KeyboardControlEventType.Right:
					case KeyboardControlEventType.Up:
					case KeyboardControlEventType.Down:
						_isSampleText = false;
						string caption;  
						string[] lines2;
						int textPos;
						_field.SelectionLength = 0;
						MyController.ParseTextLines(out caption, out lines2,	out textPos);
						_field.Text = caption;
						_field.Lines = lines2;
						_field.SelectionStart = textPos;
						MyController.textBoxSelectionStart = textPos;
						break;
					// Any other key empties the controller caption before the reparse, so the key
					// handled by the base call below acts on an empty caption instead of the
					// sample.
					default:
						_isSampleText = false;
						MyController.Caption = "";
						string capt;  
						int textPos2;
						MyController.ParseTextLines(out capt, out lines,	out textPos2);
						_field.Text = capt;
						_field.Lines = lines;
						_field.SelectionStart = textPos2;
						MyController.textBoxSelectionStart = textPos2;
						break;
				}
			}

			// The base handling runs for every key, sample mode or not.
			base.KeyboardKeystroke (sender, eventType, data);
		}

		/// <summary>
		/// Left empty: rendered text is shown in the composition editors, not in the base image
		/// viewer.
		/// </summary>
		public override void SetRenderedImageInViewer(Image img)
		{
		}
        
        /// <summary>
        /// Tell the image composition editor to larger it so.
        /// </summary>
        private void TextLarger()
        {
            ImaCompositionEditor editor = null;
            if (_largePreview)
            {
                editor = imaCompositionEditorBig;
            }
            else
            {
                editor = imaCompositionEditor1;
            }
			// Enlarges the selected layer around its content anchor; TextSmaller does the same in
			// the other direction.
			editor.EnlargeSelectedLayer(ImaCompositionEditor.LayerAnchorPoint.Content);
        }
        
        /// <summary>
        /// Tell the image composition editor to smaller it up.
        /// </summary>
        private void TextSmaller()
        {
            ImaCompositionEditor editor = null;
            if (_largePreview)
            {
                editor = imaCompositionEditorBig;
            }
            else
            {
                editor = imaCompositionEditor1;
            }
            editor.ShrinkSelectedLayer(ImaCompositionEditor.LayerAnchorPoint.Content);
        }

		/// <summary>
		/// Shows or hides other controls
		/// </summary>
		private void ShowOtherControls(bool showThem)
		{
			// Color, font and suggested-text controls stay hidden in both modes; the others follow
			// showThem, and the IME keys also need the keyboard's own flags.
			mBtnNextColor.Visible = false;
			mBtnNextFont.Visible = false;

			suggestedTextFieldBkrd.Visible = false; 
			suggestedTextField.Visible = false; 
			yourTextLabel.Visible = false; 
			suggestedTextLbl.Visible = showThem;

			textField.Visible = showThem;
			_field.Visible = showThem;
			borderPanel1.Visible = showThem;
			keyMoreChoices.Visible = (showThem && _keyboard.IMEMoreChoicesVisible);
			keyEnterAccept.Visible = (showThem && _keyboard.IMEAcceptVisible);
			largePreviewButton.Visible = showThem;
			mBtnLarger.Visible = showThem;
			mBtnSmaller.Visible = showThem;
			arrowLabel.Visible = showThem;
			textOptionsBtn.Visible = showThem;
			nextTextAreaBtn.Visible = showThem;
			_keyboard.Visible = showThem;
			mBtnUp.Visible = showThem;
			mBtnDown.Visible = showThem;
			mBtnLeft.Visible = showThem;
			mBtnRight.Visible  = showThem;

			if (showThem)
			{
				// if the buttons are back we need to get them in front again
				BringForwardCursorButtons();
			}


			// _largePreview is set here, so hiding the controls is what switches the form into
			// large preview mode.
			_largePreview = !showThem;
		}

		/// <summary>
		/// Creates, initializes and displays the wordart panel on the screen
		/// </summary>
		private void ShowTextOptionsPanel()
		{
			// Built once and reused until DisposeEditPanels nulls it.
			if (_textOptionsPanel == null)
			{
				_textOptionsPanel = new TextOptionsPanelXL(this);
				_textOptionsPanel.Owner = this;
                _textOptionsPanel.Location = new Point(1480, 89);
			}

			// Tool states are refreshed before the panel is shown.
			UpdatePanelButtons();

			// Switches to the large editor only when not already there, which avoids an extra
			// rebuild.
			if (_largePreview == false)
			{
				SetLargePreviewMode(true);
			}
			
			base.MessageTextKey = "FormEditAddTextMyGreetings.MessagePanelUp";
			_textOptionsPanel.Show();
		}


        /// <summary>
        /// Retrieve the selected layered object - no convenient way to do it, so let's make one
        /// </summary>
        /// <returns>ILayeredObject</returns>
        private ILayeredObject SelectedLayer(ImaCompositionEditor editor)
        {
            // A negative index (no selection) gives null, and a tag that is not an ILayeredObject
            // also gives null through the as-cast.
            int selectedLayerIndex = editor.SelectedLayerIndex;

            if (selectedLayerIndex < 0)
                return null;
            else
                return editor.GetLayerTag(selectedLayerIndex) as ILayeredObject;
        }



        /// <summary>
        /// Retrieve the selected layered object - no convenient way to do it, so let's make one
        /// </summary>
        /// <returns>ILayeredObject</returns>
        private ILayeredObject SelectedLayer(ImaCompositionEditor editor, int selectedLayerIndex)
        {
            // Same lookup as the overload above, for an index supplied by the caller.
            if (selectedLayerIndex < 0)
                return null;
            else
                return editor.GetLayerTag(selectedLayerIndex) as ILayeredObject;
        }

		#endregion

		#region Event Handlers
		public override void mBtnSmaller_Click(object sender, EventArgs e)
		{
			TextSmaller();
		}

		public override void mBtnLarger_Click(object sender, EventArgs e)
		{
			TextLarger();
		}

		/// <summary>
		/// The large preview button opens the text options panel, which turns on large preview
		/// itself.
		/// </summary>
		public override void largePreviewButton_Click(object sender, EventArgs e)
		{
            ShowTextOptionsPanel();
		}

		private void textOptionsBtn_Click(object sender, EventArgs e)
		{
            ShowTextOptionsPanel();			
		}

		private void nextTextAreaBtn_Click(object sender, EventArgs e)
		{
			ImaCompositionEditor editor = null;
			if (_largePreview)
			{
				editor = imaCompositionEditorBig;
			}
			else
			{
				editor = imaCompositionEditor1;
			}
			editor.SuspendVisualSynchronization();
			// Moves the active editor's selection forward to the next layer.
			editor.SelectNextLayerForward(true);
			editor.ResumeVisualSynchronization();
		}

		/// <summary>
		/// Called when an image's size, location, rotation, or current selection state.
		/// </summary>
		private void imaCompositionEditor1_layerchanged(int layerIndex, object tag, ImaCompositionEditor.LayerChangeMode whatChanged, double val1, double val2)
		{
			// Both editors are wired to this one handler, and it has no sender argument, so the
			// editor is chosen from _largePreview.
			ImaCompositionEditor editor = null;
			if (_largePreview)
			{
				editor = imaCompositionEditorBig;
			}
			else
			{
				editor = imaCompositionEditor1;
			}
			// Only text layers are handled; changes to the background layer also skip the button
			// refresh at the end.
			ILayeredObject layeredObject = (ILayeredObject)tag;

			if (layeredObject is ILayeredText)
			{
				switch (whatChanged)
				{
					case ImaCompositionEditor.LayerChangeMode.SelectedLayerChanged:
						// Selection keeps the editor index in CurrentLayer and the composite
						// index, one lower, in ActiveTextLayer.
						MyController.ActiveTextLayer = layerIndex - 1;
						MyController.CurrentLayer = layerIndex;

						if(SelectedLayer(editor) != null)
						{
							// The controller caption comes from the literal caption "Caption",
							// else from the suggested text when no caption was set, else from the
							// typed caption.
							if(((ILayeredText)SelectedLayer(editor)).TextCaption.ToString().Equals("Caption"))
								MyController.Caption = ((ILayeredText)SelectedLayer(editor)).TextCaption.ToString();
							else if(((ILayeredText)SelectedLayer(editor)).TextCaptionSet == false)
								MyController.Caption = ((ILayeredText)SelectedLayer(editor)).SuggestedTextCaption.ToString();
							else
								MyController.Caption = ((ILayeredText)SelectedLayer(editor)).TextCaption.ToString();
			
							if(((TextNodeContainer)layeredObject.ClientObj).textAttributes.SuggestedText != null)
							{
								// Split on "\n" only, so "A\nB" gives two lines. Forty or more
								// lines raise MaxLines to that count; for example 45 lines set
								// MaxLines to 45.
								string[] lines = Regex.Split(((TextNodeContainer)layeredObject.ClientObj).textAttributes.SuggestedText.ToString(), "\n");   
								if(lines.Length >= _maxLines)
								{
									MyController.MaxLines = lines.Length;
								}
								suggestedTextField.Lines = lines;
								suggestedTextLbl.Text =  ((TextNodeContainer)layeredObject.ClientObj).textAttributes.SuggestedText;
							}
							else
							{
								//need this to show the container
								suggestedTextField.Text = " ";
							}
			
							// In small mode only the layer image is refreshed; the large-mode
							// branch also refreshes the caption box.
							if(!_largePreview)
							{
								editor.SuspendVisualSynchronization();
								editor.SetLayerImage(editor.SelectedLayerIndex,
									SelectedLayer(editor).GetImageForEditor(editor.LongSideSize));
								editor.ResumeVisualSynchronization();

							}
							else
							{
								//update the text stuff in the control as well
								editor.SuspendVisualSynchronization();
								editor.SetLayerImage(editor.SelectedLayerIndex, 
									SelectedLayer(editor).GetImageForEditor(editor.LongSideSize));

								// putting in here prompt to user with suggested text
								//Check if Caption matches suggested text and that it is sample text only, then need to select it
								if(MyController.Caption.Equals(((TextNodeContainer)layeredObject.ClientObj).textAttributes.SuggestedText)
									&& ((TextNodeContainer)layeredObject.ClientObj).textAttributes.SuggestedTextIsSampleTextOnly == true
									&& !((TextNodeContainer)layeredObject.ClientObj).textAttributes.SuggestedTextIsAppendable)
								{
									// Same sample-text selection as in the preview handler: the
									// first textPos characters are selected.
									_isSampleText = true;
									try
									{

										string caption;  
										string[] lines;
										int textPos;
										MyController.ParseTextLines(out caption, out lines,	out textPos);
										_field.Text = caption;
										_field.Lines = lines;
										_field.SelectionStart = 0;
										_field.SelectionLength = textPos ;
										MyController.textBoxSelectionStart = textPos;
										_field.Focus();
									}
									catch(Exception ex)
									{
										_logger.LogErr("Error trying to select all the text {0}", ex.ToString());
									}
				
								}
								else
								{
									// Otherwise the caption box is reparsed normally.
									ParseTextLines();
								}
				
								editor.ResumeVisualSynchronization();
							}

							//have to set the current color and font etc
							if (layeredObject is ILayeredText)
							{
								// The selected layer's color, font and justification go to the
								// controller so the panels start from its values.
								MyController.CurrentColor = ((ILayeredText)layeredObject).TextColor;
								MyController.CurrentFont = ((ILayeredText)layeredObject).TextFontName;
								MyController.Justification2 = ((ILayeredText)layeredObject).TextJustification;
								// The flag is cleared when the current text hole is non-appendable
								// sample text; the check below decides it again.
								if(MyController.CurrentTextHoleAttrs.SuggestedTextIsSampleTextOnly && !MyController.CurrentTextHoleAttrs.SuggestedTextIsAppendable)
									_isSampleText = false;
							}
							//Check if Caption matches suggested text and that it is sample text only, then need to select it
							if(MyController.Caption.Equals(((TextNodeContainer)layeredObject.ClientObj).textAttributes.SuggestedText)
								&& ((TextNodeContainer)layeredObject.ClientObj).textAttributes.SuggestedTextIsSampleTextOnly == true
								&& !((TextNodeContainer)layeredObject.ClientObj).textAttributes.SuggestedTextIsAppendable)
							{
								// This repeats the sample check in both modes, so the caption box
								// always ends up showing the selected layer's text.
								_isSampleText = true;
								try
								{
									string caption;  
									string[] lines;
									int textPos;
									MyController.ParseTextLines(out caption, out lines,	out textPos);
									_field.Text = caption;
									_field.Lines = lines;
									_field.SelectionStart = 0;
									_field.SelectionLength = textPos ;
									MyController.textBoxSelectionStart = textPos;
									_field.Focus();
								}
								catch(Exception ex)
								{
									_logger.LogErr("Error trying to select all the text {0}", ex.ToString());
								}
				
							}
							else
							{
								ParseTextLines();
							}
						}
						break;

					case ImaCompositionEditor.LayerChangeMode.Moved:
						// Moves mark a caption as moved only while textMovedByMouse is set; val1
						// and val2 carry the new location.
						if(textMovedByMouse)
							SetMovedToTrue(editor);
						((IEditableLayer)layeredObject).XLocation = val1;
						((IEditableLayer)layeredObject).YLocation = val2;
						break;

					// val1 is the new rotation angle.
					case ImaCompositionEditor.LayerChangeMode.Rotated:
						((IEditableLayer)layeredObject).RotationAngle = val1;
						break;

					// val1 is the new scale. The image is regenerated and anchored by
					// justification: center keeps its middle, left keeps its top-left and right
					// its top-right, so text grows away from the anchored edge. Other values leave
					// the image as is.
					case ImaCompositionEditor.LayerChangeMode.Scaled:
						((IEditableLayer)layeredObject).ScaleFactor = val1;
						editor.SuspendVisualSynchronization();
						if (layeredObject is ILayeredText)
						{
							Image img = ((IEditableLayer)layeredObject).GetImageForEditor(editor.LongSideSize);
							ILayeredText ilt = (ILayeredText)layeredObject;
							if (ilt.TextJustification.Value == (int)Velneto.PM.Views.ImageEdit.ImageEditAddText.JUSTIFICATION_CENTER)
							{
								editor.SetLayerImage(layerIndex, img, true);
							}
							else if(ilt.TextJustification.Value == (int)Velneto.PM.Views.ImageEdit.ImageEditAddText.JUSTIFICATION_LEFT)
							{
								editor.SetLayerImage(layerIndex, img, true, ImaCompositionEditor.LayerAnchorPoint.TopLeft);
							}
							else if(ilt.TextJustification.Value == (int)Velneto.PM.Views.ImageEdit.ImageEditAddText.JUSTIFICATION_RIGHT)
							{
								editor.SetLayerImage(layerIndex, img, true, ImaCompositionEditor.LayerAnchorPoint.TopRight);
							}
						}
						editor.ResumeVisualSynchronization();
						break;

					case ImaCompositionEditor.LayerChangeMode.DisplayRectChanged:
					case ImaCompositionEditor.LayerChangeMode.ContentRoiChanged:
						// ROI changes are written back only when the controller's Editor is a
						// ProductInfo; GetLayerContentRoi fills editorIndex, which picks the image
						// supplier.
						if (MyController.Editor is ProductInfo)
						{
							int editorIndex = 0; 
							Roi productRoi =	new Roi(editor.GetLayerContentRoi(layerIndex, ref editorIndex));
							((IImageDataSupplier)((ProductInfo)MyController.Editor)[editorIndex]).RegionOfInterest = productRoi;
						}
						break;
				}
				// Panel tools, buttons and caption alignment are refreshed after any text-layer
				// change.
				UpdatePanelButtons();
				UpdateButtons();
				UpdateAlignment();
			}
		}

		/// <summary>
		/// Renders the image
		/// </summary>
		public void RenderCompositionEditor(ImaCompositionEditor editor)
		{
			// A null editor leaves the method before synchronization is suspended.
			if (editor == null)
			{
				return;
			}
			// Resume runs after the try block, so the editor resumes even when rendering fails.
			editor.SuspendVisualSynchronization();
			try
			{
				// A non-null result from SetNewCaption becomes both the controller's CaptionSoFar
				// and the selected layer's caption.
				string s = SetNewCaption();

				ILayeredText selectedLayerText = (ILayeredText)SelectedLayer(editor);
                
                if (s != null)
                {
                    MyController.CaptionSoFar = s;
                    selectedLayerText.TextCaption = MyController.CaptionSoFar;
                }
				if (SelectedLayer(editor) is ILayeredText)
				{
					// The caption is read back into the controller, and the layer image is
					// regenerated and anchored by justification as in the Scaled case.
					MyController.Caption = ((ILayeredText)SelectedLayer(editor)).TextCaption.ToString();
					Image img = SelectedLayer(editor).GetImageForEditor(editor.LongSideSize);
					if (selectedLayerText.TextJustification.Value == (int)Velneto.PM.Views.ImageEdit.ImageEditAddText.JUSTIFICATION_CENTER)
					{
						editor.SetLayerImage(editor.SelectedLayerIndex, img, true);
					}
					else if(selectedLayerText.TextJustification.Value == (int)Velneto.PM.Views.ImageEdit.ImageEditAddText.JUSTIFICATION_LEFT)
					{
						editor.SetLayerImage(editor.SelectedLayerIndex, img, true, ImaCompositionEditor.LayerAnchorPoint.TopLeft);
					}
					else if(selectedLayerText.TextJustification.Value == (int)Velneto.PM.Views.ImageEdit.ImageEditAddText.JUSTIFICATION_RIGHT)
					{
						editor.SetLayerImage(editor.SelectedLayerIndex, img, true, ImaCompositionEditor.LayerAnchorPoint.TopRight);
					}
				}
			}
			catch (Exception e)
			{
				_logger.LogErr("Error in RenderCompositionEditor FEATMyGreetings: {0}", e.ToString());
			}
			editor.ResumeVisualSynchronization();
		}

		/// <summary>
		/// Renders the image
		/// </summary>
		public void RenderCompositionEditorLargePreview(ImaCompositionEditor editor)
		{
			if (editor == null)
			{
				return;
			}
			// Set when the layout is rebuilt from the original location; it triggers one extra
			// preview at the end.
			bool useOriginalLocation = false;
			editor.SuspendVisualSynchronization();
			try
			{
				ILayeredObject sLayer = SelectedLayer(editor);
				LayeredText lText = sLayer as LayeredText;
				Roi originalRoi = null;
				// An unmoved caption layer is laid out again from its original location at its
				// maximum composed size; any other layer keeps its current location and composed
				// size.
				if(UseOriginalLocation(editor))
				{
					originalRoi = new Roi(OriginalXLocation(editor), OriginalYLocation(editor), lText.MaxComposedWidth, lText.MaxComposedHeight);
				}
				else
				{
					originalRoi = new Roi(lText.XLocation, lText.YLocation, lText.ComposedWidth, lText.ComposedHeight);
				}
				if (sLayer is ILayeredText)
				{
					// The justification name is parsed case-insensitively into a horizontal
					// alignment, for example "Left" gives Left, with top vertical alignment.
					if(UseOriginalLocation(editor))
					{
						((ILayeredText)sLayer).TextColor = MyController.CurrentColor;
						((ILayeredText)sLayer).TextFontName = MyController.CurrentFont;
						((ILayeredTextHelper)sLayer).SetTextAlignment(originalRoi,(LayeredTextHorizontalAlignment)Enum.Parse(typeof(LayeredTextHorizontalAlignment), MyController.Justification2.ToString(), true), LayeredTextVerticalAlignment.Top);
						((ILayeredText)sLayer).TextJustification = MyController.Justification2;
						useOriginalLocation = true;
					}
					else
					{
						((ILayeredText)sLayer).TextColor = MyController.CurrentColor;
						((ILayeredText)sLayer).TextFontName = MyController.CurrentFont;
						((LayeredText)sLayer).TextJustification = MyController.Justification2;
						((LayeredText)sLayer).SetTextAlignmentToJustification(originalRoi);
					}
				}
			}
			catch (Exception e)
			{
				_logger.LogErr("Error in RenderCompositionEditorLargePreview FEATMyGreetings: {0}", e.ToString());
			}
			
			try
			{	
				// The caption is applied only when it differs from the suggested caption, so
				// untouched sample text does not become a real caption.
				string s = SetNewCaption();
                
                if (s != null)
                {
                    MyController.CaptionSoFar = s;
                    
                    //if the captions are different, change the text caption - this is a flag so we don't show suggesed text.
                    //we can't show suggested text in large preview mode as it stands, because we don't show the suggested text panel
                    //(The hook to show the suggested text panel has been removed)
                    //The recipe has to set the text we want to show
                    if (!((ILayeredText)SelectedLayer(editor)).SuggestedTextCaption.ToString().Equals(MyController.CaptionSoFar.ToString()))
                        ((ILayeredText)SelectedLayer(editor)).TextCaption = MyController.CaptionSoFar;
                }

				ILayeredText selectedLayerText =  (ILayeredText)SelectedLayer(editor);

				if (SelectedLayer(editor) is ILayeredText)
				{
					//give the caption back to the controller (type back in from the keyboard button)
					if (!((ILayeredText)SelectedLayer(editor)).SuggestedTextCaption.ToString().Equals(MyController.CaptionSoFar.ToString()))
  					{
  						// The same condition decides whether the layer's caption is copied back to
  						// the controller.
  						MyController.Caption = ((ILayeredText)SelectedLayer(editor)).TextCaption.ToString();
					}
					Image img = SelectedLayer(editor).GetImageForEditor(editor.LongSideSize);
					if (selectedLayerText.TextJustification.Value == (int)Velneto.PM.Views.ImageEdit.ImageEditAddText.JUSTIFICATION_CENTER)
					{
						editor.SetLayerImage(editor.SelectedLayerIndex, img, true);
					}
					else if(selectedLayerText.TextJustification.Value == (int)Velneto.PM.Views.ImageEdit.ImageEditAddText.JUSTIFICATION_LEFT)
					{
						editor.SetLayerImage(editor.SelectedLayerIndex, img, true, ImaCompositionEditor.LayerAnchorPoint.TopLeft);
					}
					else if(selectedLayerText.TextJustification.Value == (int)Velneto.PM.Views.ImageEdit.ImageEditAddText.JUSTIFICATION_RIGHT)
					{
						editor.SetLayerImage(editor.SelectedLayerIndex, img, true, ImaCompositionEditor.LayerAnchorPoint.TopRight);
					}
					double x = 0.0, y = 0.0, scale= 0.0, angle = 0.0;
					object tag = null;
					// The editor's current scale is stored on the layer, so the layered object
					// matches the editor after re-anchoring.
					editor.GetLayerInfo(editor.SelectedLayerIndex, ref tag, ref x, ref y, ref scale, ref angle);
					((IEditableLayer)SelectedLayer(editor)).ScaleFactor = scale;
					
				}
			}
			catch (Exception e)
			{
				_logger.LogErr("Error in RenderCompositionEditorLargePreview FEATMyGreetings: {0}", e.ToString());
			}
			editor.ResumeVisualSynchronization();

			// After a relayout from the original location, one more preview is queued.
			if(useOriginalLocation == true)
				this.BeginInvoke( new MethodInvoker( RenderPreview ) );
		}

        /// <summary>
        /// Get the size to use for the editor.
        /// </summary>
        /// <returns>size</returns>
        private Size GetEditorSize(ImaCompositionEditor editor)
        {
            // The page's long side gets the editor's longer dimension minus one; for example a
            // landscape page on the 480 x 480 editor gives 479 x 480.
            int sideSize = Math.Max(editor.Width, editor.Height) - 1;
            int width = editor.Width;
            int height = editor.Height;

            if (MyController.GetMyPhotoBookPage().Width > MyController.GetMyPhotoBookPage().Height)
                width = sideSize;
            else
                height = sideSize;

            return new Size(width, height);
        }

		/// <summary>
		/// True only for a selected layer whose attribute Name contains "Caption" and whose Moved
		/// flag is still false; any exception gives false.
		/// </summary>
		private bool UseOriginalLocation(ImaCompositionEditor editor)
		{
			bool returnVal = false;
			ILayeredObject iloSelected = SelectedLayer(editor);
			
			try
			{
				if(iloSelected != null && iloSelected.ClientObj != null)
				{
					TextNodeContainer textObjSelected = (TextNodeContainer)iloSelected.ClientObj;
					if(textObjSelected != null && textObjSelected.textAttributes != null &&
						textObjSelected.textAttributes.Name != null &&
						textObjSelected.textAttributes.Name.Contains("Caption") == true &&
						textObjSelected.textAttributes.Moved == false)
					{
						returnVal = true;
					}
				}
			}
			catch(Exception)
			{
				_logger.LogWarn("Just in case I missed a null");
			}
			return returnVal;
		}

		/// <summary>
		/// No null checks here; in this form it is called only after UseOriginalLocation returned
		/// true for the same selection.
		/// </summary>
		private float OriginalXLocation(ImaCompositionEditor editor)
		{
			ILayeredObject iloSelected = SelectedLayer(editor);
			float returnVal = 0f;
			TextNodeContainer textObjSelected = (TextNodeContainer)iloSelected.ClientObj;
			returnVal = textObjSelected.textAttributes.OriginalLocation.X;
			return returnVal;
		}

		private float OriginalYLocation(ImaCompositionEditor editor)
		{
			ILayeredObject iloSelected = SelectedLayer(editor);
			float returnVal = 0f;
			TextNodeContainer textObjSelected = (TextNodeContainer)iloSelected.ClientObj;
			returnVal = textObjSelected.textAttributes.OriginalLocation.Y;
			return returnVal;
		}

		/// <summary>
		/// Starts the rendering unless the edit is canceled
		/// </summary>
		public override void RenderImage()
		{
			// Renders through the active editor, then refreshes the move flags from that editor.
			if (_largePreview == true && imaCompositionEditorBig != null)
            {
                RenderCompositionEditorLargePreview(imaCompositionEditorBig);
                imaCompositionEditorBig.CanShiftSelectedLayer(out _moveUpEnabled, out _moveDownEnabled, out _moveLeftEnabled, out _moveRightEnabled);
            }

			else if (_largePreview == false && imaCompositionEditor1 != null)
            {
                RenderCompositionEditor(imaCompositionEditor1);
                imaCompositionEditor1.CanShiftSelectedLayer(out _moveUpEnabled, out _moveDownEnabled, out _moveLeftEnabled, out _moveRightEnabled);
            }

			// The controller's justification is set on the composite object at ActiveTextLayer; a
			// missing or non-text object is only logged.
			try
			{
				((ILayeredText)MyController.LayeredComposite.GetLayeredObject(MyController.ActiveTextLayer)).TextJustification = MyController.Justification2;
			}
			catch(Exception ex)
			{
				_logger.LogErr("Error in Render Image setting justification on layered composite {0}", ex.ToString());
			}
			UpdateButtons();
			UpdatePanelButtons();
		}

		/// <summary>
		/// If this is one of the caption nodes, set moved to true
		/// </summary>
		/// <param name="editor"></param>
		public void SetMovedToTrue(ImaCompositionEditor editor)
		{
			// Once a caption is marked moved, UseOriginalLocation returns false and large-preview
			// renders keep the layer's current location.
			try
			{
				ILayeredObject iloSelected = SelectedLayer(editor);
				if(iloSelected != null)
				{
					TextNodeContainer textObjSelected = (TextNodeContainer)iloSelected.ClientObj;
					if(textObjSelected != null && textObjSelected.textAttributes != null &&
						textObjSelected.textAttributes.Name != null &&
						textObjSelected.textAttributes.Name.Contains("Caption") == true)
					{
						textObjSelected.textAttributes.Moved = true;
					}
				}
			}
			catch(Exception)
			{
				_logger.LogWarn("cannot set to true since not a caption");
			}
		}
        #endregion
        #region IProvideFontNameList Members

        public List<string> FontNameList
        {
            get { return MyController.FontNameList; }
        }

        #endregion
		#region ITextEditPanelXL Members
		
		/// <summary>
		/// Each nudge marks a caption as moved before shifting, so later renders keep the new
		/// position; MoveUp, MoveRight and MoveLeft do the same.
		/// </summary>
		public override void MoveDown()
		{
			ImaCompositionEditor editor = null;
			if (_largePreview)
			{
				editor = imaCompositionEditorBig;
			}
			else
			{
				editor = imaCompositionEditor1;
			}
			SetMovedToTrue(editor);
			editor.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Down);
		}

		public override void MoveUp()
		{
			ImaCompositionEditor editor = null;
			if (_largePreview)
			{
				editor = imaCompositionEditorBig;
			}
			else
			{
				editor = imaCompositionEditor1;
			}
			SetMovedToTrue(editor);
			editor.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Up);
		}
		
		public override void MoveRight()
		{
			ImaCompositionEditor editor = null;
			if (_largePreview)
			{
				editor = imaCompositionEditorBig;
			}
			else
			{
				editor = imaCompositionEditor1;
			}
			SetMovedToTrue(editor);
			editor.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Right);
		}
		
		public override void MoveLeft()
		{
			ImaCompositionEditor editor = null;
			if (_largePreview)
			{
				editor = imaCompositionEditorBig;
			}
			else
			{
				editor = imaCompositionEditor1;
			}
			SetMovedToTrue(editor);
			editor.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Left);
		}
		
		public override void RotateText()
		{
			try
			{
				ImaCompositionEditor editor = null;
				if (_largePreview)
				{
					editor = imaCompositionEditorBig;
				}
				else
				{
					editor = imaCompositionEditor1;
				}
				SetMovedToTrue(editor);
				// The layer info lands in the form's scratch fields, and the angle advances in
				// 90-degree steps; for example 270 becomes (270 + 90) % 360 = 0.
				editor.GetLayerInfo(editor.SelectedLayerIndex, ref editorTag, ref x, ref y, ref scale, ref angle); 
				angle = (angle + 90.0) % 360.0;
				editor.SetLayerAngle(editor.SelectedLayerIndex, angle);
			}
			catch(Exception ex)
			{
				_logger.LogErr("Error Rotating text {0}", ex.ToString());
			}
			// The large editor is rendered again whichever mode is active.
			RenderCompositionEditorLargePreview(imaCompositionEditorBig);
		}
		
		/// <summary>
		/// These properties forward to the controller; the panels read and set tool states through
		/// them.
		/// </summary>
		public override bool sizeUpEnabled
		{
			get { return MyController.SizeUpEnabled; }
			set { MyController.SizeUpEnabled = value; }
		}
		
		public override bool sizeDownEnabled
		{
			get { return MyController.SizeDownEnabled; }
			set { MyController.SizeDownEnabled = value; }
		}
		
		/// <summary>
		/// Move flags can only be read; their values come from CanShiftSelectedLayer and setters
		/// ignore assignments.
		/// </summary>
		public override bool moveDownEnabled
		{
			get { return _moveDownEnabled; }
			set {;}
		}
		
		public override bool moveLeftEnabled
		{
			get { return _moveLeftEnabled; }
			set {;}
		}
		
		public override bool moveRightEnabled
		{
			get { return _moveRightEnabled; }
			set {;}
		}
		
		public override bool moveUpEnabled
		{
			get { return _moveUpEnabled; }
			set {;}
		}
		
		public override bool zoomInEnabled
		{
			get 
			{ 
				ImaCompositionEditor editor = null;
				if (_largePreview)
				{
					editor = imaCompositionEditorBig;
				}
				else
				{
					editor = imaCompositionEditor1;
				}
				// The controller's ActiveTextLayer is passed to the editor as the layer index;
				// zoomOutEnabled does the same.
				return editor.CanZoomLayerIn(MyController.ActiveTextLayer);
			}
			set {;}
		}
		
		public override bool zoomOutEnabled
		{
			get 
			{
				ImaCompositionEditor editor = null;
				if (_largePreview)
				{
					editor = imaCompositionEditorBig;
				}
				else
				{
					editor = imaCompositionEditor1;
				}
				return editor.CanZoomLayerOut(MyController.ActiveTextLayer);
			}
			set {;}
		}
		
		public override bool colorEnabled
		{
			get { return MyController.ColorEnabled; }
			set { MyController.ColorEnabled = value; }
		}
		
		public override bool fontEnabled
		{
			get { return MyController.FontEnabled; }
			set { MyController.FontEnabled = value; }
		}
		
		public override bool alignmentEnabled
		{
			get { return MyController.AlignmentEnabled; }
			set { MyController.AlignmentEnabled = value; }
		}
		
		public override bool positionEnabled
		{
			get { return MyController.PositionEnabled;}
			set { MyController.PositionEnabled = value; }
		}
		
		public override bool addTextEnabled
		{
			get { return MyController.AddTextEnabled;}
			set { MyController.AddTextEnabled = value; }		
		}
		
		public override bool editTextEnabled
		{
			get { return MyController.EditTextEnabled;}
			set { MyController.EditTextEnabled = value; }
		}
		
		public override bool deleteTextEnabled
		{
			get { return MyController.DeleteTextEnabled;}
			set { MyController.DeleteTextEnabled = value; }
		}
		
		public override System.Drawing.Color CurrentColor
		{
			get { return MyController.CurrentColor;}
			set { MyController.CurrentColor = value; }
		}
		
		public override TextJustification Justification2
		{
			get { return MyController.Justification2;}
			set { MyController.Justification2 = value;}
		}
		
		public override string CurrentFont
		{
			get { return MyController.CurrentFont; }
			set { MyController.CurrentFont = value; }
		}
		
		public override int MinColorNum
		{
			get { return MyController.MinColorNum; }
		}
		
		public override int MaxColorNum
		{
			get { return MyController.MaxColorNum; }
		}
		
		public override int CurrentColorNum
		{
			get { return MyController.CurrentColorNum;}
			set { MyController.CurrentColorNum = value; }
		}
		
		public override int CurrentFontNum
		{
			get { return MyController.CurrentFontNum;}
			set { MyController.CurrentFontNum = value; }
		}
		
		public override double XLoc
		{
			get { return MyController.XLoc;}
			set {;}
		}
		
		public override double YLoc
		{
			get { return MyController.YLoc;}
			set {;}
		}
		
		public override double MaxX
		{
			get { return MyController.MaxX;}
			set {;}
		}
		
		public override double MinX
		{
			get { return MyController.MinX;}
			set {;}
		}
		
		public override double MaxY
		{
			get { return MyController.MaxY;}
			set {;}
		}
		
		public override double MinY
		{
			get { return MyController.MinY;}
			set {;}
		}
		
		/// <summary>
		/// Always returns the 0.01 step from _panAmt.
		/// </summary>
		public override double PanAmt
		{
			get { return _panAmt;}
			set {;}
		}
		
		/// <summary>
		/// The getter always returns false, and any assignment reopens the text options panel.
		/// </summary>
		public override bool editPanelClosed
		{
			get { return false; }
			set { ShowTextOptionsPanel(); }
		}
		
		/// <summary>
		/// Closing the options panel goes back to small preview and the normal message; closing a
		/// sub-panel reopens the options panel. Other names are ignored.
		/// </summary>
		public override void editPanelClosedNamed(String name)
		{
			switch(name)
			{
				// Closing the options panel shows the small editor again.
				case "TextOptionsPanelXL":
					SetLargePreviewMode(false);
					base.MessageTextKey = "FormEditAddTextMyGreetings.Message";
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
				case "ColorSelectionDialog2XL":
					ShowTextOptionsPanel();
					break;
				case "FontSelectionPanel2XL":
					ShowTextOptionsPanel();
					break;
			}
		}
		
		
		public override void anybuttonclicked(string tag)
		{
            // The localized text is the sample handed to panels when the controller has no
            // caption.
            string s= _mm.GetTextString("MyGreetings.YourText"); 
			switch(tag)
			{
				case "textColor":
					if(MyController.Caption != null)
					{
						s = MyController.Caption;
					}
					// A sub-panel first disposes every open panel, the options panel included;
					// closing the sub-panel builds a new options panel through
					// editPanelClosedNamed.
					DisposeEditPanels();
				
					// Colors of all text layers, in composite order, go to the color panel.
					List<Color> _mulColors  = new List<Color>();
					for (int i = 0; i < MyController.LayeredComposite.LayeredObjectCount; i++)
					{
						if (MyController.LayeredComposite.GetLayeredObject(i) is ILayeredText)
						{
							_mulColors.Add(((ILayeredText)MyController.LayeredComposite.GetLayeredObject(i)).TextColor);
						}
					}
					ImaCompositionEditor editor = null;
					if (_largePreview)
					{
						editor = imaCompositionEditorBig;
					}
					else
					{
						editor = imaCompositionEditor1;
					}
					// The selected layer's color becomes the controller's current color before the
					// panel opens.
					MyController.CurrentColor = ((ILayeredText)SelectedLayer(editor)).TextColor;
					_colorPanel = new ColorSelectionPanel2XL(this, _mulColors, s, false, false);
					_colorPanel.Owner = this;
                    _colorPanel.Location = new Point(1480, 89);
                    UpdatePanelButtons();
					_colorPanel.Show();
					break;

				case "textFont":
					if(MyController.Caption != null)
					{
						s = MyController.Caption;
					}
					DisposeEditPanels();
				
					List<string> _mulfontnames = new List<string>();
					for (int i = 0; i < MyController.LayeredComposite.LayeredObjectCount; i++)
					{
						if (MyController.LayeredComposite.GetLayeredObject(i) is ILayeredText)
						{
							_mulfontnames.Add(((ILayeredText)MyController.LayeredComposite.GetLayeredObject(i)).TextFontName);
						}
					}
					// Font names of all text layers, in composite order, go to the font panel.
					_fontPanel = new FontSelectionPanel2XL(this, _mulfontnames, s, false);
					_fontPanel.Owner = this;
                    _fontPanel.Location = new Point(1480, 89);
                    UpdatePanelButtons();
					_fontPanel.Show();
					break;

				case "textAlignment":
				
					DisposeEditPanels();
					// The alignment panel starts from the controller's current justification.
					TextJustification j = MyController.Justification2;
					_alignmentPanel = new AlignmentPanel2XL(this, j, false);
					_alignmentPanel.Owner = this;
                    _alignmentPanel.Location = new Point(1480, 89);
                    UpdatePanelButtons();
					_alignmentPanel.Show();
					break;

				case "textPosition":
					DisposeEditPanels();
					_positionPanel = new PositionDialogXL(this, false);
					_positionPanel.Owner = this;
                    _positionPanel.Location = new Point(1480, 89);
                    UpdatePanelButtons();
					_positionPanel.Show();
					break;

				case "customColor":
					if(MyController.CaptionSoFar != null)
					{
						s = MyController.CaptionSoFar;
					}
					// Unlike the other panels, the custom color panel opens without closing the
					// panels already shown and uses CaptionSoFar as its sample.
					_customColorPanel = new CustomColorSelectionPanel(this, MyController.CurrentColor, s);
                    _customColorPanel.Location = new Point(1480, 89);
                    _customColorPanel.Owner = this;
                    UpdatePanelButtons();
					_customColorPanel.Show();
					break;
				// The remaining tags run the same size and move actions as the form's own buttons.
				case "textLarger":
					TextLarger();
					break;
				case "textSmaller":
					TextSmaller();
					break;
				case "moveLeft":
					MoveLeft();
					break;
				case "moveRight":
					MoveRight();
					break;
				case "moveUp":
					MoveUp();
					break;
				case "moveDown":
					MoveDown();
					break;
			}
		}

		#endregion

        #region Button Member

        /// <summary>
        /// Static, so the lock in SetupImaCompositionEditor is shared by every instance of this
        /// form.
        /// </summary>
        private static Object _renderLock = new Object();

        #endregion
	}
}
