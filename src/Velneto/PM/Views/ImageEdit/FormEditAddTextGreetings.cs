/*
 * Runs the greeting-card text editing screen. The card face is drawn in one of two
 * ImaCompositionEditor controls: a small one beside the keyboard, and a large one used while the
 * text options panels are open. CompositionEditor points at whichever one is in use. Selecting a
 * hole goes through OnHoleSelected, which commits the previous edit with EndEditOnCardFace, moves
 * the highlight and calls BeginEditOnCardFace to lay an editable text layer over the card face
 * layer. Editor events come back through imaCompositionEditor_layerchanged, which writes moves,
 * sizes and rotations into the selected layer and copies caption, color, font and justification
 * into the controller. Option panels call back through anybuttonclicked and editPanelClosedNamed,
 * and Continue, start over and previous each run LeavingForm first so pending edits are committed
 * and both editors are emptied.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Text.RegularExpressions;

using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;

using static Velneto.PM.Views.ImageEdit.MGCHelper;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.PM.Views.Keyboards;

using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Text entry form for greeting card faces. It reuses the keyboard, text field and button set
    /// of FormEditAddTextWithPreview, and replaces the base preview with its own pair of
    /// composition editors. It also implements the text panel and font list interfaces that the
    /// option panels call back into.
    /// </summary>
    public class FormEditAddTextGreetings : FormEditAddTextWithPreview, IKioskViewTransition, ITextEditPanel, IProvideFontNameList
    {
        #region interfaces

        /// <summary>
        /// Callback shape for IController.PagePreviewReady: the page number and the page info whose
        /// preview has been produced.
        /// </summary>
        public delegate void PagePreviewReadyHandler(int page, CreativePageInfo pageIfo);

        /// <summary>
        /// Contract the form expects from its controller. Besides card data, it stores the enabled
        /// state of every edit button, so the panels and this form read one shared copy of those
        /// flags through the controller.
        /// </summary>
        public interface IController : FormEditAddTextWithPreview.IController
        {
            ViewChange ShouldShowForm();
            System.Drawing.Image BackgroundImage { get; set; }
            CreativePageInfo CurrentProduct { get; set; }
            GreetingCardFace CurrentCardFace { get; }
            /// <summary>
            /// Backs SelectedInputIndex. The form treats any negative value as "no hole selected"
            /// and only indexes Holes when the value is within range.
            /// </summary>
            int CurrentHoleIndex { get; set; }
            System.Collections.Generic.List<ImaCompositionEditor.HoleInfo> HoleInfosForCurrentCardFace { get; }
            IEditImage Editor { get; set; }
            ILayeredComposite LayeredComposite { get; set; }
            TextAttributes CurrentTextHoleAttrs { get; }
            Size PreviewSize { set; }
            event PagePreviewReadyHandler PagePreviewReady;
            IProductInfo9 CurrentProductInfo { get;}
            void GetPreview();
            /// <summary>
            /// Backs CardFaceLayerIndex, the editor index of the card face border layer.
            /// EndEditOnCardFace resets it to 0 and RenderComplete events overwrite it with the
            /// reporting layer index.
            /// </summary>
            int CurrentLayer { get; set; }
            bool addingText { get; set; }
            /// <summary>
            /// The form maps Justification2.Value 1, 2 and 3 to left, right and center in
            /// RenderImage, and maps its string form to the text box alignment in UpdateAlignment.
            /// </summary>
            TextJustification Justification2 { get; set; }
            CardClass CardClass { get; }
            int CurrentPage { get; }
            bool ColorEnabled { get; set; }
            bool FontEnabled { get; set; }
            bool AlignmentEnabled { get; set; }
            bool PositionEnabled { get; set; }
            bool AddTextEnabled { get; set; }
            bool EditTextEnabled { get; set; }
            bool DeleteTextEnabled { get; set; }
            bool SizeUpEnabled { get; set; }
            bool SizeDownEnabled { get; set; }
            /// <summary>
            /// Nullable region of interest; a null value means the controller supplies no limit.
            /// </summary>
            RectangleF? LocationLimitModeRoi { get; }
            bool HasDefaultCaption();
            string GetDefaultCaption();
            string SuggestedTextFont { get; }
            double[] SuggestedTextColor { get; }
            /// <summary>
            /// Returned unchanged by FontNameList for IProvideFontNameList callers such as the font
            /// panel.
            /// </summary>
            List<string> FontNameList { get; }
            /// <summary>
            /// Upper bound in points that TextLarger and CanEnlargeSelectedLayer apply after the
            /// per-hole limits.
            /// </summary>
            int ApplicationMaxFontSize { get; }
        }

        /// <summary>
        /// Resolves the controller used by every member of this form. With no controller attached
        /// and DebugMode on, a single DummyController is created on first use and reused
        /// afterwards. The result uses an "as" cast, so it is null whenever the object does not
        /// implement this IController.
        /// </summary>
        private IController MyController
        {
            get
            {
                if (this.Controller == null)
                {
                    if (DebugMode)
                    {
                        if (_dummy == null)
                        {
                            _dummy = new DummyController(null);
                        }
                        return _dummy as IController;
                    }
                }

                return this.Controller as IController;
            }
        }
        
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer container; Dispose releases it after both editors have been torn down.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ImageButton textOptionsBtn;
        private TransparentLabel textOptionsLbl;
        private TransparentLabel suggestedTextLbl;
        /// <summary>
        /// Read-only, disabled multiline box that shows the suggested caption of the selected text
        /// hole. The RenderComplete handling fills it line by line.
        /// </summary>
        private System.Windows.Forms.TextBox suggestedTextField;
        private TransparentLabel nextTextAreaLbl;
        private ImageButton nextTextAreaBtn;
        /// <summary>
        /// Small preview editor. The constructor makes it the initial CompositionEditor, and
        /// SetLargePreviewMode swaps it back in when the text options panel closes.
        /// </summary>
        private ImaCompositionEditor imaCompositionEditorSmall;
        /// <summary>
        /// Large preview editor. It stays hidden until SetLargePreviewMode(true) makes it the
        /// CompositionEditor. Both editors send LayerChanged to the same handler, so that handler
        /// always acts on CompositionEditor rather than on the sender.
        /// </summary>
        private ImaCompositionEditor imaCompositionEditorBig;

        /// <summary>
        /// Designer layout. The constructor later overrides some of these editor settings, for
        /// example LocationLimitMode and HighlightWidth. Each SetChildIndex(..., 0) call at the end
        /// brings its control to the front in turn. The big editor is moved last, so it ends up on
        /// top of everything when it is visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.textOptionsBtn = new ImageButton();
            this.textOptionsLbl = new TransparentLabel();
            this.imaCompositionEditorSmall = new ImaCompositionEditor();
            this.imaCompositionEditorBig = new ImaCompositionEditor();
            this.suggestedTextLbl = new TransparentLabel();
            this.suggestedTextField = new System.Windows.Forms.TextBox();
            this.nextTextAreaLbl = new TransparentLabel();
            this.nextTextAreaBtn = new ImageButton();
            this.SuspendLayout();
            // 
            // textOptionsBtn
            // 
            this.textOptionsBtn.DatabaseKey = "FormEditAddTextMyGreetings.TextOptions";
            this.textOptionsBtn.FontCategory = TextCategory.Button;
            this.textOptionsBtn.Hilighted = false;
            this.textOptionsBtn.IdentifierForControl = null;
            this.textOptionsBtn.Location = new System.Drawing.Point(86, 298);
            this.textOptionsBtn.Name = "textOptionsBtn";
            this.textOptionsBtn.SecureLogging = false;
            this.textOptionsBtn.Size = new System.Drawing.Size(79, 79);
            this.textOptionsBtn.StaticContentControl = true;
            this.textOptionsBtn.TabIndex = 8;
            this.textOptionsBtn.Text = "imageButton1";
            this.textOptionsBtn.TextAlignLocked = false;
            this.textOptionsBtn.TextColorKey = null;
            this.textOptionsBtn.TextDatabaseKey = null;
            this.textOptionsBtn.TextFontCategory = TextCategory.Button;
            this.textOptionsBtn.TextMargin = 0;
            this.textOptionsBtn.TextOpacity = 255;
            this.textOptionsBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textOptionsBtn.TextUseParentText = false;
            this.textOptionsBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.textOptionsBtn.UseVisualStyleBackColor = true;
            this.textOptionsBtn.Click += new System.EventHandler(this.textOptionsBtn_Click);
            // 
            // textOptionsLbl
            // 
            this.textOptionsLbl.DatabaseKey = "FormEditAddTextMyGreetings.TextOptions";
            this.textOptionsLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.textOptionsLbl.FontCategory = TextCategory.Normal;
            this.textOptionsLbl.ForeColor = System.Drawing.Color.White;
            this.textOptionsLbl.IdentifierForControl = null;
            this.textOptionsLbl.Location = new System.Drawing.Point(31, 385);
            this.textOptionsLbl.Name = "textOptionsLbl";
            this.textOptionsLbl.Size = new System.Drawing.Size(201, 34);
            this.textOptionsLbl.StaticContentControl = true;
            this.textOptionsLbl.TabIndex = 9;
            this.textOptionsLbl.Text = "label";
            this.textOptionsLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.textOptionsLbl.TextAlignLocked = false;
            this.textOptionsLbl.TextColorKey = null;
            this.textOptionsLbl.TextDatabaseKey = "FormEditAddTextMyGreetings.TextOptions";
            this.textOptionsLbl.TextFontCategory = TextCategory.Normal;
            this.textOptionsLbl.TextMargin = 0;
            this.textOptionsLbl.TextOpacity = 255;
            this.textOptionsLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textOptionsLbl.TextUseParentText = true;
            this.textOptionsLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imaCompositionEditorSmall
            // 
            this.imaCompositionEditorSmall.ActiveLayerCorners = ImaCompositionEditor.LayerCorners.All;
            this.imaCompositionEditorSmall.BackColor = System.Drawing.Color.White;
            this.imaCompositionEditorSmall.DefaultDropShadowAngle = 135F;
            this.imaCompositionEditorSmall.DefaultDropShadowBlurWidth = 0.01F;
            this.imaCompositionEditorSmall.DefaultDropShadowColor = System.Drawing.Color.Black;
            this.imaCompositionEditorSmall.DefaultDropShadowOffset = 0.01F;
            this.imaCompositionEditorSmall.DefaultDropShadowOpacity = 0.5F;
            this.imaCompositionEditorSmall.DefaultLocationLimitMode = ImaCompositionEditor.LocationLimitMode.LimitLocationToOuterRegion;
            this.imaCompositionEditorSmall.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.OverrideUserSpecifiedRols;
            this.imaCompositionEditorSmall.DefaultScaleApplicationMode = ScaleApplicationMode.AnchorUpperLeft;
            this.imaCompositionEditorSmall.DefaultScaleLimitMode = ImaCompositionEditor.ScaleLimitMode.LimitScaleToOuterRegion;
            this.imaCompositionEditorSmall.DefaultSolidMarginColor = System.Drawing.Color.White;
            this.imaCompositionEditorSmall.DefaultSolidMarginCropBias = 0.2F;
            this.imaCompositionEditorSmall.DefaultSolidMarginWidth = 0.005F;
            this.imaCompositionEditorSmall.DisabledColor = System.Drawing.Color.FromArgb(128, 128, 128, 128);
            this.imaCompositionEditorSmall.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.imaCompositionEditorSmall.HighlightWidth = 1F;
            this.imaCompositionEditorSmall.HilightColor = System.Drawing.Color.Gold;
            this.imaCompositionEditorSmall.LayerHitTestMode = ImaCompositionEditor.HitTestMode.HitTestLayerImage;
            this.imaCompositionEditorSmall.Location = new System.Drawing.Point(340, 90);
            this.imaCompositionEditorSmall.MinimumContentRoiWH = 0F;
            this.imaCompositionEditorSmall.MinimumLayerRoiWH = 0F;
            this.imaCompositionEditorSmall.MouseWheelMode = ImaCompositionEditor.WheelMode.ZoomContent;
            this.imaCompositionEditorSmall.MouseWheelRotateSnaps = false;
            this.imaCompositionEditorSmall.Name = "imaCompositionEditorSmall";
            this.imaCompositionEditorSmall.RoiPanFactor = 0.1F;
            this.imaCompositionEditorSmall.RotateSnapDegrees = 0F;
            this.imaCompositionEditorSmall.Selectable = false;
            this.imaCompositionEditorSmall.SelectionHilightVisibility = ImaCompositionEditor.HilightVisibility.Always;
            this.imaCompositionEditorSmall.SelectNextLayerOnClick = ImaCompositionEditor.SelectNextLayerOnClickMode.Never;
            this.imaCompositionEditorSmall.ShiftFactor = 0.01F;
            this.imaCompositionEditorSmall.Size = new System.Drawing.Size(180, 180);
            this.imaCompositionEditorSmall.SizeHandleDimension = 150;
            this.imaCompositionEditorSmall.TabIndex = 10;
            this.imaCompositionEditorSmall.Text = "imaCompositionEditorSmall";
            this.imaCompositionEditorSmall.ZoomFactor = 1.05F;
            this.imaCompositionEditorSmall.LayerChanged += new ImaCompositionEditor.LayerChangedEvent(this.imaCompositionEditor_layerchanged);
            // 
            // imaCompositionEditorBig
            // 
            this.imaCompositionEditorBig.ActiveLayerCorners = ImaCompositionEditor.LayerCorners.All;
            this.imaCompositionEditorBig.BackColor = System.Drawing.Color.White;
            this.imaCompositionEditorBig.DefaultDropShadowAngle = 135F;
            this.imaCompositionEditorBig.DefaultDropShadowBlurWidth = 0.01F;
            this.imaCompositionEditorBig.DefaultDropShadowColor = System.Drawing.Color.Black;
            this.imaCompositionEditorBig.DefaultDropShadowOffset = 0.01F;
            this.imaCompositionEditorBig.DefaultDropShadowOpacity = 0.5F;
            this.imaCompositionEditorBig.DefaultLocationLimitMode = ImaCompositionEditor.LocationLimitMode.LimitLocationToOuterRegion;
            this.imaCompositionEditorBig.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.OverrideUserSpecifiedRols;
            this.imaCompositionEditorBig.DefaultScaleApplicationMode = ScaleApplicationMode.AnchorUpperLeft;
            this.imaCompositionEditorBig.DefaultScaleLimitMode = ImaCompositionEditor.ScaleLimitMode.LimitScaleToOuterRegion;
            this.imaCompositionEditorBig.DefaultSolidMarginColor = System.Drawing.Color.White;
            this.imaCompositionEditorBig.DefaultSolidMarginCropBias = 0.2F;
            this.imaCompositionEditorBig.DefaultSolidMarginWidth = 0.005F;
            this.imaCompositionEditorBig.DisabledColor = System.Drawing.Color.FromArgb(128, 128, 128, 128);
            this.imaCompositionEditorBig.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.imaCompositionEditorBig.HighlightWidth = 1F;
            this.imaCompositionEditorBig.HilightColor = System.Drawing.Color.Gold;
            this.imaCompositionEditorBig.LayerHitTestMode = ImaCompositionEditor.HitTestMode.HitTestLayerImage;
            this.imaCompositionEditorBig.Location = new System.Drawing.Point(25, 90);
            this.imaCompositionEditorBig.MinimumContentRoiWH = 0F;
            this.imaCompositionEditorBig.MinimumLayerRoiWH = 0F;
            this.imaCompositionEditorBig.MouseWheelMode = ImaCompositionEditor.WheelMode.ZoomContent;
            this.imaCompositionEditorBig.MouseWheelRotateSnaps = false;
            this.imaCompositionEditorBig.Name = "imaCompositionEditorBig";
            this.imaCompositionEditorBig.RoiPanFactor = 0.1F;
            this.imaCompositionEditorBig.RotateSnapDegrees = 0F;
            this.imaCompositionEditorBig.Selectable = false;
            this.imaCompositionEditorBig.SelectionHilightVisibility = ImaCompositionEditor.HilightVisibility.Always;
            this.imaCompositionEditorBig.SelectNextLayerOnClick = ImaCompositionEditor.SelectNextLayerOnClickMode.Never;
            this.imaCompositionEditorBig.ShiftFactor = 0.01F;
            this.imaCompositionEditorBig.Size = new System.Drawing.Size(644, 644);
            this.imaCompositionEditorBig.SizeHandleDimension = 150;
            this.imaCompositionEditorBig.TabIndex = 88;
            this.imaCompositionEditorBig.Text = "imaCompositionEditorBig";
            this.imaCompositionEditorBig.ZoomFactor = 1.05F;
            this.imaCompositionEditorBig.LayerChanged += new ImaCompositionEditor.LayerChangedEvent(this.imaCompositionEditor_layerchanged);
            // 
            // suggestedTextLbl
            // 
            this.suggestedTextLbl.DatabaseKey = "FormEditAddTextMyGreetings.SuggestedText";
            this.suggestedTextLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.suggestedTextLbl.FontCategory = TextCategory.Normal;
            this.suggestedTextLbl.ForeColor = System.Drawing.Color.White;
            this.suggestedTextLbl.IdentifierForControl = null;
            this.suggestedTextLbl.Location = new System.Drawing.Point(22, 81);
            this.suggestedTextLbl.Name = "suggestedTextLbl";
            this.suggestedTextLbl.Size = new System.Drawing.Size(204, 34);
            this.suggestedTextLbl.StaticContentControl = true;
            this.suggestedTextLbl.TabIndex = 11;
            this.suggestedTextLbl.Text = "label";
            this.suggestedTextLbl.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.suggestedTextLbl.TextAlignLocked = false;
            this.suggestedTextLbl.TextColorKey = null;
            this.suggestedTextLbl.TextDatabaseKey = "FormEditAddTextMyGreetings.SuggestedText";
            this.suggestedTextLbl.TextFontCategory = TextCategory.Normal;
            this.suggestedTextLbl.TextMargin = 0;
            this.suggestedTextLbl.TextOpacity = 255;
            this.suggestedTextLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.suggestedTextLbl.TextUseParentText = true;
            this.suggestedTextLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // suggestedTextField
            // 
            this.suggestedTextField.BackColor = System.Drawing.Color.Gainsboro;
            this.suggestedTextField.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.suggestedTextField.Enabled = false;
            this.suggestedTextField.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.suggestedTextField.ForeColor = System.Drawing.Color.Black;
            this.suggestedTextField.Location = new System.Drawing.Point(12, 118);
            this.suggestedTextField.Multiline = true;
            this.suggestedTextField.Name = "suggestedTextField";
            this.suggestedTextField.ReadOnly = true;
            this.suggestedTextField.Size = new System.Drawing.Size(242, 158);
            this.suggestedTextField.TabIndex = 12;
            this.suggestedTextField.Text = "Happy Birthday";
            this.suggestedTextField.WordWrap = false;
            // 
            // nextTextAreaLbl
            // 
            this.nextTextAreaLbl.DatabaseKey = "FormEditAddTextMyGreetings.NextTextArea";
            this.nextTextAreaLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.nextTextAreaLbl.FontCategory = TextCategory.Normal;
            this.nextTextAreaLbl.ForeColor = System.Drawing.Color.White;
            this.nextTextAreaLbl.IdentifierForControl = null;
            this.nextTextAreaLbl.Location = new System.Drawing.Point(546, 165);
            this.nextTextAreaLbl.Name = "nextTextAreaLbl";
            this.nextTextAreaLbl.Size = new System.Drawing.Size(142, 34);
            this.nextTextAreaLbl.StaticContentControl = true;
            this.nextTextAreaLbl.TabIndex = 14;
            this.nextTextAreaLbl.Text = "label";
            this.nextTextAreaLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.nextTextAreaLbl.TextAlignLocked = false;
            this.nextTextAreaLbl.TextColorKey = null;
            this.nextTextAreaLbl.TextDatabaseKey = "FormEditAddTextMyGreetings.NextTextArea";
            this.nextTextAreaLbl.TextFontCategory = TextCategory.Normal;
            this.nextTextAreaLbl.TextMargin = 0;
            this.nextTextAreaLbl.TextOpacity = 255;
            this.nextTextAreaLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextTextAreaLbl.TextUseParentText = true;
            this.nextTextAreaLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // nextTextAreaBtn
            // 
            this.nextTextAreaBtn.DatabaseKey = "FormEditAddTextMyGreetings.NextTextNode";
            this.nextTextAreaBtn.FontCategory = TextCategory.Button;
            this.nextTextAreaBtn.Hilighted = false;
            this.nextTextAreaBtn.IdentifierForControl = null;
            this.nextTextAreaBtn.Location = new System.Drawing.Point(578, 81);
            this.nextTextAreaBtn.Name = "nextTextAreaBtn";
            this.nextTextAreaBtn.SecureLogging = false;
            this.nextTextAreaBtn.Size = new System.Drawing.Size(75, 81);
            this.nextTextAreaBtn.StaticContentControl = true;
            this.nextTextAreaBtn.TabIndex = 13;
            this.nextTextAreaBtn.Text = "imageButton1";
            this.nextTextAreaBtn.TextAlignLocked = false;
            this.nextTextAreaBtn.TextColorKey = null;
            this.nextTextAreaBtn.TextDatabaseKey = null;
            this.nextTextAreaBtn.TextFontCategory = TextCategory.Button;
            this.nextTextAreaBtn.TextMargin = 0;
            this.nextTextAreaBtn.TextOpacity = 255;
            this.nextTextAreaBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextTextAreaBtn.TextUseParentText = false;
            this.nextTextAreaBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.nextTextAreaBtn.UseVisualStyleBackColor = true;
            this.nextTextAreaBtn.Click += new System.EventHandler(this.nextTextAreaBtn_Click);
            // 
            // FormEditAddTextGreetings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.imaCompositionEditorBig);
            this.Controls.Add(this.nextTextAreaLbl);
            this.Controls.Add(this.nextTextAreaBtn);
            this.Controls.Add(this.suggestedTextField);
            this.Controls.Add(this.suggestedTextLbl);
            this.Controls.Add(this.imaCompositionEditorSmall);
            this.Controls.Add(this.textOptionsLbl);
            this.Controls.Add(this.textOptionsBtn);
            this.Name = "FormEditAddTextGreetings";
            this.Text = "FormEditAddTextGreetings";
            this.Controls.SetChildIndex(this.textOptionsBtn, 0);
            this.Controls.SetChildIndex(this.textOptionsLbl, 0);
            this.Controls.SetChildIndex(this.imaCompositionEditorSmall, 0);
            this.Controls.SetChildIndex(this.suggestedTextLbl, 0);
            this.Controls.SetChildIndex(this.suggestedTextField, 0);
            this.Controls.SetChildIndex(this.nextTextAreaBtn, 0);
            this.Controls.SetChildIndex(this.nextTextAreaLbl, 0);
            this.Controls.SetChildIndex(this.imaCompositionEditorBig, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the layout, hides the inherited previous button and label, and prepares both
        /// editors with the same anchoring, hit-test and ROI settings. The small editor gets a 2.5
        /// highlight width and the big one gets 4. Only the small editor becomes the
        /// CompositionEditor here.
        /// </summary>
        public FormEditAddTextGreetings(ViewSettings viewSettings)
            : base(viewSettings)
        {
            // Must run first, because every line below touches controls that InitializeComponent
            // creates.
            InitializeComponent();

            //hide these controls as they are needed only for Velneto smile
            previousButton.Hide();
            previousLabel.Hide();

            // Log lines from this form carry this name as their source.
            _logger = new LoggingHelper("FormEditAddTextGreetings");
            imaCompositionEditorSmall.DefaultScaleApplicationMode = ScaleApplicationMode.AnchorUpperLeft;
            imaCompositionEditorSmall.LayerHitTestMode = ImaCompositionEditor.HitTestMode.HitTestLayerImage;
            imaCompositionEditorSmall.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.OverrideUserSpecifiedRols;
            // Replaces the designer's LimitLocationToOuterRegion with the anchor-based limit, so
            // dragged text is bounded by its anchor rather than its whole outline.
            imaCompositionEditorSmall.DefaultLocationLimitMode = ImaCompositionEditor.LocationLimitMode.LimitLocationAnchorToOuterRegion;
            imaCompositionEditorSmall.HighlightWidth = 2.5F;
            // Every later editor operation goes through CompositionEditor, so the small editor
            // receives all drawing until a large preview is requested.
            CompositionEditor = imaCompositionEditorSmall;

            //big preview initialization
            imaCompositionEditorBig.DefaultScaleApplicationMode = ScaleApplicationMode.AnchorUpperLeft;
            imaCompositionEditorBig.LayerHitTestMode = ImaCompositionEditor.HitTestMode.HitTestLayerImage;
            imaCompositionEditorBig.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.OverrideUserSpecifiedRols;
            imaCompositionEditorBig.DefaultLocationLimitMode = ImaCompositionEditor.LocationLimitMode.LimitLocationAnchorToOuterRegion;
            imaCompositionEditorBig.HighlightWidth =4;
            // The big editor is shown only by SetLargePreviewMode(true).
            imaCompositionEditorBig.Visible = false;
        }
        #endregion Constructors
        
        #region IDisposable

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        override protected void Dispose(bool disposing)
        {
            // Managed teardown only. Each editor is unsubscribed from LayerChanged before its
            // layers are removed and it is disposed, so no layer event reaches the handler during
            // teardown.
            if (disposing)
            {
                if (imaCompositionEditorSmall != null)
                {
                    imaCompositionEditorSmall.LayerChanged -= new ImaCompositionEditor.LayerChangedEvent(this.imaCompositionEditor_layerchanged);
                    imaCompositionEditorSmall.Visible = false;
                    imaCompositionEditorSmall.RemoveAllLayers(true);
                    imaCompositionEditorSmall.Dispose();
                    imaCompositionEditorSmall = null;
                }
                if (imaCompositionEditorBig != null)
                {
                    imaCompositionEditorBig.LayerChanged -= new ImaCompositionEditor.LayerChangedEvent(this.imaCompositionEditor_layerchanged);
                    imaCompositionEditorBig.Visible = false;
                    imaCompositionEditorBig.RemoveAllLayers(true);
                    imaCompositionEditorBig.Dispose();
                    imaCompositionEditorBig = null;
                }
                // CompositionEditor is a separate reference to whichever editor was last active;
                // it is cleared here as well.
                if (CompositionEditor != null)
                {
                    CompositionEditor.LayerChanged -= new ImaCompositionEditor.LayerChangedEvent(this.imaCompositionEditor_layerchanged);
                    CompositionEditor.Visible = false;
                    CompositionEditor.RemoveAllLayers(true);
                    CompositionEditor.Dispose();
                    CompositionEditor = null;
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Called in every case so the base form can release its own resources.
            base.Dispose(disposing);
        }


        /// <summary>
        /// Disposes and clears the five edit panels that replace one another: text options, color,
        /// alignment, font and position. The null checks make repeated calls harmless.
        /// _customColorPanel is not among them.
        /// </summary>
        private void DisposeEditPanels()
        {
            if (_textOptionsPanel != null)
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

        #endregion IDisposable

        #region IKioskViewTransition
        /// <summary>
        /// Entry point when the view is shown. It marks the form active, hides both editors, lets
        /// the controller enter the form, pushes the line and character limits, and sizes the
        /// preview to the current editor. It then configures controls and draws the card face,
        /// which also selects a hole. Any exception leads to a modal alert, after which the form is
        /// forced back to the previous view.
        /// </summary>
        public override void KioskViewActivated()
        {
            // Gates RenderPreview and RenderImage; LeavingForm clears it again.
            _formActive = true;

            //initially we show small preview control and will show that loaded with content
            imaCompositionEditorSmall.Visible = false;
            imaCompositionEditorBig.Visible = false;
            // Records small-preview mode; ShowOtherControls keeps this flag in step from then on.
            _largePreview = false;


            try
            {
                MyController.EnteringForm();

                // The form's defaults are 40 lines and 1000 characters. RenderComplete can raise
                // MaxLines later when a suggested caption is longer.
                MyController.MaxLines = _maxLines;
                MyController.MaxCharacters = _maxCharacters;

                // Cleared on each activation, so only a failure in this activation can force the
                // previous view.
                _forcePrevious = false;
                // On first activation CompositionEditor is the 180 by 180 small editor, so the
                // controller renders previews at that size.
                MyController.PreviewSize = CompositionEditor.Size;

                this.ConfigurePreview();
                this.ConfigureIMEControls();

                hidePleaseWait();

                // Rebuilds all editor layers from the current card face and ends by selecting the
                // current or first hole.
                DrawGreetingCardFaceImage();
                
            }
            catch (Exception ex)
            {
                // The message names EnteringForm, but any exception in the try block lands here.
                _logger.LogErr("Exception occurred in FormEditAddTextGreetings.EnteringForm() : {0}.",ex.ToString());
                KioskMessageBox cannotDisplayImage = new KioskMessageBox();
                cannotDisplayImage.TextColor = System.Drawing.Color.White;
                cannotDisplayImage.LabelDatabaseKeys = "Common.OK";
                cannotDisplayImage.ButtonDatabaseKeys = "Dialog.Button.OK";
                cannotDisplayImage.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
                cannotDisplayImage.BackgroundDatabaseKey = "Dialog.Background.Alert";
                cannotDisplayImage.ShowDialog();
                cannotDisplayImage.Dispose();
                cannotDisplayImage = null;
                // Must be set before HandlePrevious, because VerifyPrevious returns true only
                // while this flag is set and so skips the base check.
                _forcePrevious = true;
                this.HandlePrevious();
            }

        }

        /// <summary>
        /// Redraws the whole card face while the form is active, after playing the form's audio.
        /// Failures are logged and the previous image stays in the editor.
        /// </summary>
        protected virtual void RenderPreview()
        {
            if (!_formActive) return;
            this.PlayAudio();
            try
            {
                // Changing the preview size of the card face when unmatched aspect ratio is enforced is taken care of inside
                DrawGreetingCardFaceImage();
            }
            catch (Exception e)
            {
                _logger.LogErr("Error in Render Preview when calling GetPreviewWithActiveHole or GetPreview: {0}", e.ToString());
            }
        }

        /// <summary>
        /// Pushes the edit button state into the controller flags and then refreshes any open
        /// panels. With no editable text areas, or with a selected layer that is not a text box,
        /// only Add Text is enabled. Otherwise each flag follows the read-only settings of the
        /// selected hole's first text box. The panel refresh sits outside the try, so it still runs
        /// when computing the flags throws.
        /// </summary>
        private void UpdatePanelButtons()
        {
            try
            {
                if (NumTextBoxes == 0 || !(SelectedEditableLayer is ILayeredTextBoxProperties))
                {
                    MessageTextKey = "FormEditAddTextMyGreetings.Message";
                    MessageTextKey = "FormEditAddTextMyGreetings.MessagePanelUp";
                    // Invalidate followed by Update repaints the form at once with the new message
                    // key, instead of waiting for the next paint cycle.
                    this.Invalidate();
                    this.Update();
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
                    // Only the first text box of the hole's collection decides the flags; any
                    // further boxes in the same hole are ignored.
                    ITextBoxCollection textBoxCollection = SelectedInputHole.Input as ITextBoxCollection;
                    ITextBox textBox = textBoxCollection[0];
                    
                    MyController.FontEnabled = (!textBox.FontNameReadOnly);
                    MyController.ColorEnabled = (!textBox.TextColorReadOnly);
                    MyController.SizeDownEnabled = (!textBox.FontSizeReadOnly);
                    MyController.SizeUpEnabled = (!textBox.FontSizeReadOnly);
                    MyController.AlignmentEnabled = (!textBox.JustificationReadOnly);
                    // Positioning is turned off only when both rotation and movement are
                    // prohibited; either one alone keeps it on.
                    if (SelectedEditableLayer != null && SelectedEditableLayer.Rotatability == Rotatability.Prohibited && SelectedEditableLayer.Movability == Movability.Prohibited)
                    {
                        MyController.PositionEnabled = false;
                    }
                    else
                    {
                        MyController.PositionEnabled = true;
                    }
                    
                    // Add, edit and delete stay off whenever a text box is selected.
                    MyController.AddTextEnabled = false;
                    MyController.EditTextEnabled = false;
                    MyController.DeleteTextEnabled = false;
                    
                    // Replaces the read-only based size flags set above with the range checks, so
                    // a size button is also disabled at its limit.
                    MyController.SizeUpEnabled = CanEnlargeSelectedLayer();
                    MyController.SizeDownEnabled = CanShrinkSelectedLayer();
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Error setting the state for the edit panels {0}",e.ToString());
            }

            //FormEditAddTextMyGreetings only, since using tag and dialog panels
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
                // Fills the four _move*Enabled fields through out parameters. PositionDialog reads
                // them through the move*Enabled getters, so they must be filled before
                // UpdateButtons runs.
                CompositionEditor.CanShiftSelectedLayer(out _moveUpEnabled, out _moveDownEnabled, out _moveLeftEnabled, out _moveRightEnabled);
                _positionPanel.UpdateButtons();
            }
        }


        /// <summary>
        /// Sets the on-form larger, smaller and next-area buttons, then returns focus to the entry
        /// field. For example, two editable text areas enable the next-area button, and a single
        /// one disables it.
        /// </summary>
        private void UpdateButtons()
        {
            // Starts as true, so when no text layer is selected the size buttons fall into the
            // disabled branch.
            bool noTextSizeAdjustment = true;
            if (SelectedEditableLayer is ILayeredTextBoxProperties)
            {
                ILayeredTextBoxProperties layeredTextBoxProperties = (ILayeredTextBoxProperties)SelectedEditableLayer;
                ITextBoxCollection textBoxCollection = SelectedInputHole.Input as ITextBoxCollection;
                ITextBox textBox = textBoxCollection[0];
                noTextSizeAdjustment = textBox.FontSizeReadOnly;
            }

            // With a negative SelectedLayerIndex or a read-only font size, both size buttons are
            // disabled; otherwise each one follows its range check.
            if (CompositionEditor.SelectedLayerIndex < 0 || !(SelectedEditableLayer is ILayeredTextBoxProperties) || noTextSizeAdjustment)
            {
                mBtnLarger.Enabled = false;
                mBtnSmaller.Enabled = false;
            }
            else if (SelectedEditableLayer is ILayeredTextBoxProperties)
            {

                mBtnLarger.Enabled = CanEnlargeSelectedLayer();
                mBtnSmaller.Enabled = CanShrinkSelectedLayer();              
            }

            if (NumTextBoxes > 1)
            {
                nextTextAreaBtn.Enabled = true;
            }
            else
            {
                nextTextAreaBtn.Enabled = false;
            }

            // Focus goes back to the entry field so the next on-screen keystroke edits the
            // caption.
            _field.Focus();
        }
        /// <summary>
        /// Cleanup before navigating away. It stops rendering, commits any open edit without
        /// redrawing, and empties both editors whichever one is active. The false argument to
        /// RemoveAllLayers is passed through as is.
        /// </summary>
        private void LeavingForm()
        {
            _formActive = false;

            //if user has clicked an edit control, commit any edits
            this.EndEditOnCardFace(false);

            imaCompositionEditorSmall.RemoveAllLayers(false);
            imaCompositionEditorBig.RemoveAllLayers(false);
        }
        #endregion IKioskViewTransition

        #region Event Handling Methods

        public override void mBtnSmaller_Click(object sender, EventArgs e)
        {
            TextSmaller();
        }
        public override void mBtnLarger_Click(object sender, EventArgs e)
        {
            TextLarger();
        }

        /// <summary>
        /// Mirrors the controller justification in the entry field by matching the string form of
        /// Justification2. Names other than Center, Right and Left leave the field alignment as it
        /// was, but still mark the form as changed. A null Justification2 does nothing. Errors are
        /// logged only.
        /// </summary>
        protected override void UpdateAlignment()
        {
            try
            {

                if (MyController.Justification2 != null)
                {
                    switch (MyController.Justification2.ToString())
                    {
                        case "Center":
                            _field.TextAlign = HorizontalAlignment.Center;
                            break;
                        case "Right":
                            _field.TextAlign = HorizontalAlignment.Right;
                            break;
                        case "Left":
                            _field.TextAlign = HorizontalAlignment.Left;
                            break;
                    }
                    _changesMade = true;
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("FormEditAddTextWithPreview: Error Updating Alignment" + e + e.StackTrace);
            }
        }

        /// <summary>
        /// Hides the base preview viewer and the per-property cycle buttons and labels, because
        /// color, font, position and alignment are reached through the text options panel here. It
        /// then moves the large-preview button and label into the right-hand column under the
        /// next-area button.
        /// </summary>
        protected override void ConfigurePreview()
        {
            previewViewer.Visible = false;

            mBtnNextColor.Visible = false;
            mBtnNextFont.Visible = false;
            mBtnPosition.Visible = false;
            mBtnAlignment.Visible = false;
            mLblNextFont.Visible = false;
            mLblPosition.Visible = false;
            mLblAlignment.Visible = false;
            mLblNextColor.Visible = false;
            _field.Visible = true;
            textField.Visible = true;
            suggestedTextField.TextAlign = HorizontalAlignment.Center;

            largePreviewButton.Visible = true;
            largePreviewLabel.Visible = true;
            largePreviewButton.Location = new Point(578, 181);
            largePreviewLabel.Location = new Point(575, 259);
            largePreviewLabel.Size = new Size(103, 38);
        }

        /// <summary>
        /// After a failed activation, returns true so HandlePrevious leaves without the base check;
        /// otherwise the base decides.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            if (this._forcePrevious == true)
            {
                return true;
            }
            return base.VerifyPrevious();
        }


        #region Overridden IMEditPanel

        /// <summary>
        /// Left empty, so the base class navigation steps have no effect on this form.
        /// </summary>
        protected override void NavigateOne()
        {
        }

        protected override void NavigateTwo()
        {
        }

        /// <summary>
        /// While sample text is displayed, the first keystroke leaves sample mode before the base
        /// class handles it. Backspace, space and the left and right arrows keep the caption and
        /// just drop the selection, with the caret placed after the typeable characters. Any other
        /// key first clears the controller caption, so the typed character replaces the sample
        /// instead of being added to it.
        /// </summary>
        public override void KeyboardKeystroke(object sender, KeyboardControlEventType eventType, String data)
        {
            //if someone is doing something, stop the sample text stuff so we can occur.
            if (_isSampleText)
            {
                switch (eventType)
                {
                    case KeyboardControlEventType.BACKSPACE:
                    case KeyboardControlEventType.SPACE:
                    case KeyboardControlEventType.LEFT:
                    case KeyboardControlEventType.RIGHT:
                        _isSampleText = false;
                        // Clearing the selection keeps these editing keys from replacing the whole
                        // highlighted sample.
                        _field.SelectionLength = 0;

                        string formattedCaption = null;
                        string[] captionLines3 = null;
                        int numtypablecharsInserted = 0;

                        // ParseTextLines returns the formatted caption, its split lines and the
                        // number of typeable characters placed. That count becomes the caret
                        // position in both the field and the controller.
                        MyController.ParseTextLines(out formattedCaption, out captionLines3, out numtypablecharsInserted);
                        _field.Text = formattedCaption;
                        _field.Lines = captionLines3;
                        _field.SelectionStart = numtypablecharsInserted;
                        MyController.textBoxSelectionStart = numtypablecharsInserted;

                        break;
                    default:
                        _isSampleText = false;
                        // Emptying the caption before re-parsing leaves only the layout
                        // placeholders, so the key handled by the base lands in an empty caption.
                        MyController.Caption = "";
                        formattedCaption = null;
                        captionLines3 = null;
                        numtypablecharsInserted =0;

                        MyController.ParseTextLines(out formattedCaption, out captionLines3, out numtypablecharsInserted);
                        _field.Text = formattedCaption;
                        _field.Lines = captionLines3;
                        _field.SelectionStart = numtypablecharsInserted;
                        MyController.textBoxSelectionStart = numtypablecharsInserted;
                        
                        break;
                }
            }
            // Runs for every keystroke, whether or not sample mode was just left.
            base.KeyboardKeystroke(sender,eventType,data);
        }
       
        /// <summary>
        /// Opens the text options panel, which switches the form into large preview when it is not
        /// already there.
        /// </summary>
        public override void largePreviewButton_Click(object sender, EventArgs e)
        {
            ShowTextOptionsPanel();
        }
        #endregion Overridden IMEditPanel

        #region IRenderImage Members

        /// <summary>
        /// Writes the controller's color, font, caption and justification into the selected text
        /// layer and re-renders that layer in the editor. SelectedTextBox casts
        /// SelectedEditableLayer directly, so a non-text selection raises InvalidCastException. If
        /// rendering returns null right after a font change, the old font is restored in both the
        /// layer and the controller and an alert is shown. Button and panel state is refreshed
        /// afterwards in every case.
        /// </summary>
        public override void RenderImage()
        {
            if (!_formActive) return;

            SelectedTextBox.TextColor = MyController.CurrentColor;

            //save the current font as addTextField.Font changes triggered the enabling/disalbing of font related panel buttons.
            string orgFont = SelectedTextBox.TextFontName;
            // Records that a different font is being applied, so that a null render can be traced
            // back to the font change.
            bool fontErrorAlert = false;

            if (!MyController.CurrentFont.Equals(orgFont))
            {
                fontErrorAlert = true;
            }

            SelectedTextBox.TextFontName = MyController.CurrentFont;
            // A null result means the caption is left unchanged.
            string newCaption = SetNewCaption();
            if (newCaption != null)
            {
                // The caption travels controller, then layer, then back into controller Caption,
                // so both controller fields hold the layer's final value.
                MyController.CaptionSoFar = newCaption;
                SelectedTextBox.TextCaption = MyController.CaptionSoFar;
                MyController.Caption = SelectedTextBox.TextCaption;
            }
            // Numeric justification codes: 1 is left, 2 is right and 3 is center. For example,
            // Value 2 sets Right, and any other value keeps the current horizontal alignment.
            switch (MyController.Justification2.Value)
            {
                case 3: // Center
                    SelectedTextBox.HorizontalAlignment = LayeredTextHorizontalAlignment.Center;
                    break;
                case 1: // Left Justified
                    SelectedTextBox.HorizontalAlignment = LayeredTextHorizontalAlignment.Left;
                    break;
                case 2: // Right Justified
                    SelectedTextBox.HorizontalAlignment = LayeredTextHorizontalAlignment.Right;
                    break;
            }

            SelectedTextBox.TextJustification = MyController.Justification2;

            // EditorMaxSize is the larger side of the current editor, which is 180 for the small
            // one and 644 for the big one as laid out.
            Image scaledCaption = SelectedEditableLayer.GetImageForEditor(EditorMaxSize);
            if (scaledCaption != null)
            {
                CompositionEditor.SetLayerImage(CompositionEditor.SelectedLayerIndex, scaledCaption);
            }
            else if (fontErrorAlert == true)      // error:
            {
                // The layer and the controller are both reverted, so the font panel does not show
                // a font that failed to render.
                SelectedTextBox.TextFontName = orgFont;
                MyController.CurrentFont = orgFont;
                KioskMessageBox cannotApply = new KioskMessageBox();
                cannotApply.Owner = this;
                cannotApply.TextColor = System.Drawing.Color.White;
                cannotApply.LabelDatabaseKeys = "Common.OK";
                cannotApply.ButtonDatabaseKeys = "Dialog.Button.OK";
                cannotApply.MessageDatabaseKey = "FontSelectionDialog.Error";
                cannotApply.BackgroundDatabaseKey = "Dialog.Background.Alert";
                cannotApply.ShowDialog();
                cannotApply.Dispose();
                cannotApply = null;
            }

            UpdateButtons();
            UpdatePanelButtons();
        }

        #endregion IRenderImage Members

        /// <summary>
        /// Raises the selected text by 2 points and switches it to fixed size. The cap is the floor
        /// of the smaller of MaxFontSizeForHeight and FontPointSizeMax, further limited by
        /// ApplicationMaxFontSize. For example, with a best fit of 20.4, a height limit of 23.7, a
        /// hole maximum of 30 and an application maximum of 72, the cap is 23 and the new size is
        /// 22.4. From 22.5 the result would be 24.5, which is clamped to 23.
        /// </summary>
        private void TextLarger()
        {
            if (SelectedEditableLayer is ILayeredTextBoxProperties)
            {
                ILayeredTextBoxProperties layeredTextBoxProperties = (ILayeredTextBoxProperties)SelectedEditableLayer;
                ITextBoxCollection textBoxCollection = SelectedInputHole.Input as ITextBoxCollection;
                ITextBox textBox = textBoxCollection[0];

                // With nullable operands, the comparison is false when either side is null, and
                // then FontPointSizeMax is taken.
                float? maxFontAllowed = textBox.MaxFontSizeForHeight < layeredTextBoxProperties.FontPointSizeMax ?
                    textBox.MaxFontSizeForHeight : layeredTextBoxProperties.FontPointSizeMax;
                maxFontAllowed = (float)Math.Floor(maxFontAllowed.Value); //even though the text box class returns max fitting font size, sometime those fonts are not fitting, so achoring back to integer values
                
                // Once fixed size is on, the step starts from FontPointSize; before that it starts
                // from the best-fit size.
                float? currentBestFitSize = layeredTextBoxProperties.UseFixedTextSize ? layeredTextBoxProperties.FontPointSize : layeredTextBoxProperties.FontPointSizeBestFit;
                float? newBestFitSize = currentBestFitSize == null ? null : currentBestFitSize + 2;

                // Lifted comparisons with a null operand are already false, so the null checks do
                // not change the outcome.
                if (newBestFitSize > MyController.ApplicationMaxFontSize && newBestFitSize != null)
                {
                    newBestFitSize = MyController.ApplicationMaxFontSize;
                }

                if (newBestFitSize > maxFontAllowed && newBestFitSize != null)
                {
                    newBestFitSize = maxFontAllowed;
                }

                // After the first press the layer stays in fixed size, so later presses step from
                // FontPointSize.
                layeredTextBoxProperties.FontPointSize = newBestFitSize;
                if (!layeredTextBoxProperties.UseFixedTextSize)
                {
                    layeredTextBoxProperties.UseFixedTextSize = true;
                }
                // AddedTextLayerIndex is the text layer that BeginEditOnCardFace placed over the
                // card face, so only that layer is re-rendered.
                RefreshLayerInEditor(AddedTextLayerIndex, SelectedEditableLayer);

                UpdatePanelButtons();
                UpdateButtons();
            }
        }

        /// <summary>
        /// Lowers the selected text by 1 point, half the upward step, and switches it to fixed
        /// size. Only FontPointSizeMin limits the result. For example, a fixed size of 12 with a
        /// minimum of 10 gives 11, and 10.5 gives 9.5, which is clamped to 10.
        /// </summary>
        private void TextSmaller()
        {
            if (SelectedEditableLayer is ILayeredTextBoxProperties)
            {
                ILayeredTextBoxProperties layeredTextBoxProperties = (ILayeredTextBoxProperties)SelectedEditableLayer;
                float? minFontAllowed = layeredTextBoxProperties.FontPointSizeMin;

                // these are legit operations, the way high and lows are under custom setting is a bit iffy
                float? currentBestFitSize = layeredTextBoxProperties.UseFixedTextSize ? layeredTextBoxProperties.FontPointSize : layeredTextBoxProperties.FontPointSizeBestFit;
                float? newBestFitSize = currentBestFitSize == null ? null : currentBestFitSize - 1;

                // A null minimum leaves the reduced size unclamped.
                if (newBestFitSize < minFontAllowed && minFontAllowed != null)
                {
                    newBestFitSize = minFontAllowed;
                }

                layeredTextBoxProperties.FontPointSize = newBestFitSize;
                if (!layeredTextBoxProperties.UseFixedTextSize)
                {
                    layeredTextBoxProperties.UseFixedTextSize = true;
                }
                RefreshLayerInEditor(AddedTextLayerIndex, SelectedEditableLayer);

                UpdateButtons();
                UpdatePanelButtons();
            }
        }

        /// <summary>
        /// Creates the text options panel once and reuses it on later calls. The flags are
        /// refreshed before showing so the panel opens with current state. Large preview mode is
        /// entered only when the form is not already in it.
        /// </summary>
        private void ShowTextOptionsPanel()
        {
            if (_textOptionsPanel == null)
            {
                _textOptionsPanel = new TextOptionsPanel(this);
                _textOptionsPanel.Owner = this;
            }

            UpdatePanelButtons();
            if (!_largePreview)
            {
                SetLargePreviewMode(true);
            }
            _textOptionsPanel.Show();
        }

        /// <summary>
        /// Returns the tag of the editor's selected layer as an ILayeredObject, or null when
        /// nothing is selected or the tag is of another type.
        /// </summary>
        private ILayeredObject SelectedLayer(ImaCompositionEditor editor)
        {
            int selectedIndex = editor.SelectedLayerIndex;
            if (selectedIndex < 0)
            {
                return null;
            }
            return editor.GetLayerTag(selectedIndex) as ILayeredObject;
        }

        /// <summary>
        /// Same lookup for a given layer index; a negative index yields null.
        /// </summary>
        private ILayeredObject SelectedLayer(ImaCompositionEditor editor, int selectedLayerIndex)
        {
            if (selectedLayerIndex < 0)
            {
                return null;
            }
            return editor.GetLayerTag(selectedLayerIndex) as ILayeredObject;
        }



        void textOptionsBtn_Click(object sender, EventArgs e)
        {
            ShowTextOptionsPanel();
        }

        /// <summary>
        /// Moves the selection to the next text hole after the current one, wrapping to the first
        /// text hole. For example, with holes image, text, image, text and hole 1 selected, hole 3
        /// is chosen; with hole 3 selected, nothing follows, so hole 1 is chosen. With no text
        /// holes at all, -1 is passed and the selection is cleared. Visual sync is suspended so the
        /// highlight change repaints once.
        /// </summary>
        private void nextTextAreaBtn_Click(object sender, EventArgs e)
        {
            CompositionEditor.SuspendVisualSynchronization();

            int indexCounter = -1;
            int indexOfFirstTextHole = -1;
            int currentHoleIndex = -1;
            // currentHoleIndex ends up as the index of the first text hole, which serves as the
            // wrap-around target.
            foreach (IProductInputHole item in CurrentCardFace.Holes)
            {
                indexCounter++;
                if (item.IsForATextBlock)
                {
                    if (currentHoleIndex == -1)
                    {
                        currentHoleIndex = indexCounter;
                    }

                    if (indexCounter > SelectedInputIndex)
                    {
                        indexOfFirstTextHole = indexCounter;
                        break;
                    }
                }
            }

            // No text hole lies after the selection, so the first text hole is used.
            if (indexOfFirstTextHole == -1)
            {
                indexOfFirstTextHole = currentHoleIndex;
            }

            OnHoleSelected(indexOfFirstTextHole);

            CompositionEditor.ResumeVisualSynchronization();
        }

        /// <summary>
        /// Reports whether the selected text can shrink. It returns false with no selection, a
        /// non-text layer, a read-only font size, or a null FontPointSizeMin (which is logged).
        /// Otherwise the best-fit size is compared with the minimum when it exists, even in fixed
        /// mode, and FontPointSize is compared in fixed mode. For example, a best fit of 14 with a
        /// minimum of 8 returns true.
        /// </summary>
        private bool CanShrinkSelectedLayer()
        {
            if (CompositionEditor.SelectedLayerIndex < 0)
            {
                return false;
            }

            else if (SelectedEditableLayer is ILayeredTextBoxProperties)
            {
                ILayeredTextBoxProperties layeredTextBoxProperties = (ILayeredTextBoxProperties)SelectedEditableLayer;
                ITextBoxCollection textBoxCollection = SelectedInputHole.Input as ITextBoxCollection;
                ITextBox textBox = textBoxCollection[0];

                if (textBox.FontSizeReadOnly)
                {
                    return false;
                }

                float? minFontAllowed =  layeredTextBoxProperties.FontPointSizeMin;
                if (minFontAllowed == null)
                {
                    _logger.LogErr("CanShrinkSelectedLayer encountered null FontPointSizeMin, using FontPointSize: {0} . Text sizing disabled for CardContent.Id; {1} ", layeredTextBoxProperties.FontPointSize.ToString(), CurrentCardFace.MyCard.CardContent.Id.ToString());
                    return false;
                }
                minFontAllowed = layeredTextBoxProperties.FontPointSizeMin;


                // A non-null best-fit size takes precedence over FontPointSize, whatever
                // UseFixedTextSize says.
                if (layeredTextBoxProperties.FontPointSizeBestFit != null)
                {
                    if (layeredTextBoxProperties.FontPointSizeBestFit > minFontAllowed && minFontAllowed != null)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (layeredTextBoxProperties.UseFixedTextSize != false)
                {
                    if (layeredTextBoxProperties.FontPointSize > minFontAllowed && minFontAllowed != null)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reports whether the selected text can grow. The limit is the floor of the smaller of
        /// MaxFontSizeForHeight and FontPointSizeMax, capped by ApplicationMaxFontSize. A best-fit
        /// size below the limit allows growth; without a best fit, fixed mode needs FontPointSize +
        /// 2 below the limit. For example, a fixed 20 against a limit of 23 returns true, because
        /// 22 &lt; 23, while a fixed 21 returns false, because 23 is not below 23.
        /// </summary>
        private bool CanEnlargeSelectedLayer()
        {
            bool canEnlarge = false;

            if (CompositionEditor.SelectedLayerIndex < 0)
            {
                return false;
            }

            else if (SelectedEditableLayer is ILayeredTextBoxProperties)
            {
                ILayeredTextBoxProperties layeredTextBoxProperties = (ILayeredTextBoxProperties)SelectedEditableLayer;
                ITextBoxCollection textBoxCollection = SelectedInputHole.Input as ITextBoxCollection;
                ITextBox textBox = textBoxCollection[0];

                if (textBox.FontSizeReadOnly)
                {
                    return false;
                }

                // A null maximum disables enlarging and is logged together with the card content
                // id.
                if (layeredTextBoxProperties.FontPointSizeMax == null)
                {
                    _logger.LogErr("CanEnlargeSelectedLayer encountered null FontPointSizeMax, using FontPointSize: {0} . Text sizing disabled for CardContent.Id; {1} ", layeredTextBoxProperties.FontPointSize.ToString(), CurrentCardFace.MyCard.CardContent.Id.ToString());
                    return false;
                }
                float? desiredFontLargestForHole = textBox.MaxFontSizeForHeight < layeredTextBoxProperties.FontPointSizeMax ?
                    textBox.MaxFontSizeForHeight : layeredTextBoxProperties.FontPointSizeMax;
                desiredFontLargestForHole = (float)Math.Floor(desiredFontLargestForHole.Value); //even though the text box class returns max fitting font size, sometime those fonts are not fitting, so achoring back to integer values

                if (desiredFontLargestForHole > MyController.ApplicationMaxFontSize && desiredFontLargestForHole != null)
                {
                    desiredFontLargestForHole = MyController.ApplicationMaxFontSize;
                }

                if (layeredTextBoxProperties.FontPointSizeBestFit != null)
                {
                    if (layeredTextBoxProperties.FontPointSizeBestFit < desiredFontLargestForHole && desiredFontLargestForHole != null)
                    {
                        canEnlarge = true;
                    }
                    else
                    {
                        canEnlarge = false;
                    }
                }
                else if (layeredTextBoxProperties.UseFixedTextSize != false)
                {
                    if ((layeredTextBoxProperties.FontPointSize + 2) < desiredFontLargestForHole && desiredFontLargestForHole != null)
                    {
                        canEnlarge = true;
                    }
                    else
                    {
                        canEnlarge = false;
                    }
                }
                else
                {
                    canEnlarge = false;
                }
            }
            return canEnlarge;
        }

        // Method to resolve what happens when a Layer is Changed (Moved,Rotated,Resized,Texted) etc.
        private void imaCompositionEditor_layerchanged(int layerIndex, object tag, ImaCompositionEditor.LayerChangeMode whatChanged, double val1, double val2)
        {

            // Central handler for both editors. Selection, render completion, move, resize,
            // rotate, scale and content zoom are applied to SelectedEditableLayer and the hole
            // outline. Whatever the change kind, the button state and the alignment are refreshed
            // at the end.
            switch (whatChanged)
            {
                // This is how we communicate that something else has done a selection.:: on a "going to edit" mode.
                case ImaCompositionEditor.LayerChangeMode.Selected:
                    {
                        // For selection events val1 carries the hole index rather than a
                        // coordinate.
                        int holeIndex = (int)val1;
                        OnHoleSelected(holeIndex);
                        break;
                    }
                case ImaCompositionEditor.LayerChangeMode.RenderComplete:
                    {
                        // After a text layer renders, the controller caption is taken from the
                        // layer. The layer's own caption is used when it is set and is neither ""
                        // nor a single space; otherwise the suggested caption is used when it is
                        // not empty.
                        IEditableLayer2 layerThatWasChanged = (IEditableLayer2)tag;
                        if (layerThatWasChanged != null && layerThatWasChanged is ILayeredTextBoxProperties)
                        {
                            // prepare the Caption box with the current text.
                            // If the text has been changed before, this will become the current Text box.
                            if (SelectedTextBox.TextCaptionSet && !SelectedTextBox.TextCaption.Equals("") && !SelectedTextBox.TextCaption.Equals(" "))
                            {
                                MyController.Caption = SelectedTextBox.TextCaption;
                            }
                            //if the card does not have a default text string, there is no text at all in the input, therefore the card preview shows the suggested text.
                            //so if the preview suggested text is not null, set the caption text to the suggested text.
                            else if (SelectedTextBox.SuggestedTextCaption != "")
                            {
                                MyController.Caption = SelectedTextBox.SuggestedTextCaption;
                            }

                            //if the suggested text is not null, show it on the panel.
                            if (SelectedTextBox.SuggestedTextCaption != null && SelectedTextBox.SuggestedTextCaption.Length > 0)
                            {
                                // The suggested caption is split on "\n" only. When it has at
                                // least _maxLines lines, 40 by default, the controller limit is
                                // raised to that count, for example to 45 for a 45-line
                                // suggestion.
                                string[] suggestedTextLines = Regex.Split(SelectedTextBox.SuggestedTextCaption, "\n");
                                if (suggestedTextLines.Length >= this._maxLines)
                                {
                                    MyController.MaxLines = suggestedTextLines.Length;
                                }                               
                                this.suggestedTextField.Lines = suggestedTextLines;                               
                            }
                            else
                            {
                                this.suggestedTextField.Text = " "; // hack to get box to be visible
                            }


                            // As elsewhere, only the first text box of the selected hole is
                            // checked for sample-text rules.
                            ITextBoxCollection textBoxCollection = SelectedInputHole.Input as ITextBoxCollection;
                            ITextBox textBox = textBoxCollection[0];

                            //on the big preview the suggested text is selected and as soon as done selecting, the text is again formatted as sample text in selectall() method
                            if (this._largePreview)
                            {
                                // The caption is treated as placeholder sample text when it still
                                // equals the suggestion, the suggestion is sample-only and it is
                                // not appendable. All its typeable characters are then selected so
                                // the first key press replaces them.
                                if (MyController.Caption.Equals(SelectedTextBox.SuggestedTextCaption) && textBox.SuggestedTextIsSampleTextOnly && !textBox.SuggestedTextIsAppendable)
                                {
                                    _isSampleText = true;                                                                                                                                
                                    try
                                    {
                                        string formattedCaption = null;
                                        string[] captionLines2 = null;
                                        int numtypablecharsInserted = 0;

                                        MyController.ParseTextLines(out formattedCaption, out captionLines2, out numtypablecharsInserted);
                                        _field.Text = formattedCaption;
                                        _field.Lines = captionLines2;
                                        _field.SelectionStart = 0;
                                        _field.SelectionLength = numtypablecharsInserted;
                                        MyController.textBoxSelectionStart = numtypablecharsInserted;
                                        _field.Focus();
                                    }
                                    catch (Exception e)
                                    {
                                        _logger.LogErr("Error trying to select all the text {0}",e.ToString());
                                        _isSampleText = false;
                                    }
                                }
                                else  //if selected text is text entered by the user inside the application
                                {
                                    this._isSampleText = false;
                                    ParseTextLines();
                                }
                            }

                            // The flag is reset here because the check below evaluates the same
                            // condition again and decides the final sample state.
                            if (textBox.SuggestedTextIsSampleTextOnly && !textBox.SuggestedTextIsAppendable)
                            {
                                _isSampleText = false;
                            }

                            // The panels read the text box's current color, font and justification
                            // through these controller values.
                            MyController.CurrentColor = SelectedTextBox.TextColor;
                            MyController.CurrentFont = SelectedTextBox.TextFontName;
                            MyController.Justification2 = SelectedTextBox.TextJustification;

                            //without PART finishing comment since there is not any caption on the card face, select all default suggested caption within the text box.
                            if (MyController.Caption.Equals(SelectedTextBox.SuggestedTextCaption) && textBox.SuggestedTextIsSampleTextOnly && !textBox.SuggestedTextIsAppendable)
                            {
                                // Same selection as the large-preview branch, so the sample text
                                // is highlighted in both preview modes.
                                _isSampleText = true;
                                try
                                {
                                    string formattedCaption = null;
                                    string[] captionLines2 = null;
                                    int numtypablecharsInserted = 0;

                                    MyController.ParseTextLines(out formattedCaption, out captionLines2, out numtypablecharsInserted);
                                    _field.Text = formattedCaption;
                                    _field.Lines = captionLines2;
                                    _field.SelectionStart = 0;
                                    _field.SelectionLength = numtypablecharsInserted;
                                    MyController.textBoxSelectionStart = numtypablecharsInserted;
                                    _field.Focus();
                                }
                                catch (Exception e)
                                {
                                    this._isSampleText = false;
                                    _logger.LogErr("Error trying to select all the text {0}",e.ToString());
                                }
                            }
                            else
                            {
                                this._isSampleText = false;
                                ParseTextLines();
                            }
                        }
                        // Applies to every RenderComplete event, including those whose tag is not
                        // a text layer.
                        CardFaceLayerIndex = layerIndex;
                        break;
                    }
                // This is how we communicate that something else has done a move.
                // Note that a rotate will also do a move whenever it is also setting a position;
                case ImaCompositionEditor.LayerChangeMode.MovedTo:
                    {
                        // val1 and val2 are the new location. The hole outline is rebuilt from
                        // that location with the layer's current composed size.
                        if (SelectedEditableLayer != null)
                        {
                            SelectedEditableLayer.XLocation = val1;
                            SelectedEditableLayer.YLocation = val2;
                            Roi roi = new Roi(SelectedEditableLayer.XLocation, SelectedEditableLayer.YLocation, SelectedEditableLayer.ComposedWidth, SelectedEditableLayer.ComposedHeight);
                            OnHoleRoiChange(this.SelectedInputIndex, roi);
                        }
                        
                        break;
                    }
                // val1 and val2 are the new composed width and height. After the outline update
                // the layer is re-rendered so the text fits the new box.
                case ImaCompositionEditor.LayerChangeMode.SizeTo:
                    {
                        if (SelectedEditableLayer != null)
                        {
                            SelectedEditableLayer.ComposedWidth = val1;
                            SelectedEditableLayer.ComposedHeight = val2;
                            Roi roi = new Roi(SelectedEditableLayer.XLocation, SelectedEditableLayer.YLocation, SelectedEditableLayer.ComposedWidth, SelectedEditableLayer.ComposedHeight);
                            OnHoleRoiChange(this.SelectedInputIndex, roi);
                            RefreshLayerInEditor(layerIndex, SelectedEditableLayer);
                        }
                        break;
                    }
                // val1 is the new angle; OnHoleRotated stores its negation on the hole.
                case ImaCompositionEditor.LayerChangeMode.RotatedTo:
                    {
                        if (SelectedEditableLayer != null)
                        {
                            SelectedEditableLayer.RotationAngle = val1;
                            OnHoleRotated(this.SelectedInputIndex, val1);
                        }
                        break;
                    }
                // val1 is the new scale factor, followed by a re-render at that scale.
                case ImaCompositionEditor.LayerChangeMode.ScaleChanged:
                        {
                            if (SelectedEditableLayer != null)
                            {
                                SelectedEditableLayer.ScaleFactor = val1;
                                RefreshLayerInEditor(layerIndex, SelectedEditableLayer);
                            }    
                            break;
                        }
                case ImaCompositionEditor.LayerChangeMode.EnlargeContent:
                case ImaCompositionEditor.LayerChangeMode.ShrinkContent:
                        {
                            // GetLayerContentRoi receives the hole index by reference, so a local
                            // copy is passed instead of SelectedInputIndex.
                            int contentHoleIndex = this.SelectedInputIndex;
                            if (SelectedEditableLayer != null)
                            {
                                SelectedEditableLayer.Roi = new Roi(CompositionEditor.GetLayerContentRoi(layerIndex, ref contentHoleIndex));
                            }
                            break;
                        }            
              
            }

            UpdatePanelButtons();
            UpdateButtons();
            UpdateAlignment();
        }

        /// <summary>
        /// Font names come straight from the controller; the form keeps no list of its own.
        /// </summary>
        public List<string> FontNameList
        {
            get { return MyController.FontNameList; }
        }
               
        /// <summary>
        /// Shifts are delegated to the current editor. Whether a direction is allowed is reported
        /// through the _move*Enabled fields.
        /// </summary>
        public override void MoveDown()
        {
            CompositionEditor.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.MoveDown);
        }

        public override void MoveUp()
        {
            CompositionEditor.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.MoveUp);
        }

        public override void MoveRight()
        {
            CompositionEditor.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.MoveRight);
        }

        public override void MoveLeft()
        {
            CompositionEditor.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.MoveLeft);
        }

        /// <summary>
        /// Turns the selected layer a further 90 degrees, wrapping at 360. For example, 270 becomes
        /// 360 and then 0. The current angle is read through shared fields by reference. Errors are
        /// logged only.
        /// </summary>
        public override void RotateText()
        {
            try
            {
                CompositionEditor.GetLayerInfo(CompositionEditor.SelectedLayerIndex, ref editorTag, ref x, ref y, ref scale, ref angle);

                //continuously rotates 90 degrees
                angle += 90.0;
                angle %= 360;

                //rotate the selected layer to 90 degrees at a time
                CompositionEditor.SetLayerAngle(CompositionEditor.SelectedLayerIndex, angle);
            }
                catch (Exception e)
                {
                    _logger.LogErr("Error Rotating text {0}", e.ToString());
                }
        }
       
        /// <summary>
        /// Written only through CanShiftSelectedLayer in UpdatePanelButtons and read by the
        /// move*Enabled getters. Each starts as true until the first refresh.
        /// </summary>
        private bool _moveDownEnabled = true;
        private bool _moveUpEnabled = true;
        private bool _moveLeftEnabled = true;
        private bool _moveRightEnabled = true;

        /// <summary>
        /// The size flags live on the controller, so this form and its panels share one value.
        /// </summary>
        public override bool sizeUpEnabled
        {
            get
            {
                return MyController.SizeUpEnabled;
            }
            set
            {
                MyController.SizeUpEnabled = value;
            }
        }

        public override bool sizeDownEnabled
        {
            get
            {
                return MyController.SizeDownEnabled;
            }
            set
            {
                MyController.SizeDownEnabled = value;
            }
        }

        /// <summary>
        /// Reports the editor's last shift check; the setter discards the value, so panels cannot
        /// override it.
        /// </summary>
        public override bool moveDownEnabled
        {
            get
            {
                return _moveDownEnabled;
            }
            set
            {                
            }
        }

        public override bool moveLeftEnabled
        {
            get { return _moveLeftEnabled; }
            set { }
        }

        public override bool moveRightEnabled
        {
            get { return _moveRightEnabled; }
            set { }
        }

        public override bool moveUpEnabled
        {
            get { return _moveUpEnabled; }
            set { }
        }

        /// <summary>
        /// Computed from the editor on every read for the controller's current hole, so it is never
        /// stale.
        /// </summary>
        public override bool zoomInEnabled
        {
            get
            {
                return CompositionEditor.CanZoomLayerIn(MyController.CurrentHoleIndex);
            }
            set { }
        }

        public override bool zoomOutEnabled
        {
            get
            {
                return CompositionEditor.CanZoomLayerOut(MyController.CurrentHoleIndex);
            }
            set { }
        }

        /// <summary>
        /// This and the following enabled flags are thin pass-throughs to the controller.
        /// </summary>
        public override bool colorEnabled
        {
            get
            {
                return MyController.ColorEnabled;
            }
            set
            {
                MyController.ColorEnabled = value;
            }
        }

        public override bool fontEnabled
        {
            get
            {
                return MyController.FontEnabled;
            }
            set
            {
                MyController.FontEnabled = value;
            }
        }

        public override bool alignmentEnabled
        {
            get
            {
                return MyController.AlignmentEnabled;
            }
            set
            {
                MyController.AlignmentEnabled = value;
            }
        }

        public override bool positionEnabled
        {
            get
            {
                return MyController.PositionEnabled;
            }
            set
            {
                MyController.PositionEnabled = value;
            }
        }

        public override bool addTextEnabled
        {
            get
            {
                return MyController.AddTextEnabled;
            }
            set
            {
                MyController.AddTextEnabled = value;
            }
        }

        public override bool editTextEnabled
        {
            get
            {
                return MyController.EditTextEnabled;
            }
            set
            {
                MyController.EditTextEnabled = value;
            }
        }

        public override bool deleteTextEnabled
        {
            get
            {
                return MyController.DeleteTextEnabled;
            }
            set
            {
                MyController.DeleteTextEnabled = value;
            }
        }

        /// <summary>
        /// Color, justification and font read and write the controller, which is what RenderImage
        /// applies to the layer.
        /// </summary>
        public override System.Drawing.Color CurrentColor
        {
            get { return MyController.CurrentColor; }
            set { MyController.CurrentColor = value; }
        }

        public override TextJustification Justification2
        {
            get { return MyController.Justification2; }
            set { MyController.Justification2 = value; }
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
            get { return MyController.CurrentColorNum; }
            set { MyController.CurrentColorNum = value; }
        }

        public override int CurrentFontNum
        {
            get { return MyController.CurrentFontNum; }
            set { MyController.CurrentFontNum = value; }
        }

        /// <summary>
        /// Position values are read from the controller; the setters ignore assignments.
        /// </summary>
        public override double XLoc
        {
            get
            {
                return MyController.XLoc;
            }
            set
            {
            }
        }
        public override double YLoc
        {
            get
            {
                return MyController.YLoc;
            }
            set
            {
            }
        }
        public override double MaxX
        {
            get
            {
                return MyController.MaxX;
            }
            set
            {
            }
        }
        public override double MinX
        {
            get
            {
                return MyController.MinX;
            }
            set
            {
            }
        }
        public override double MaxY
        {
            get
            {
                return MyController.MaxY;
            }
            set
            {
            }
        }
        public override double MinY
        {
            get
            {
                return MyController.MinY;
            }
            set
            {
            }
        }

        /// <summary>
        /// Panels signal closure by setting this property. Any assignment reopens the text options
        /// panel, and reading it always returns false.
        /// </summary>
        public override bool editPanelClosed
        {
            get
            {
                return false;
            }
            set
            {
                ShowTextOptionsPanel();
            }
        }


        /// <summary>
        /// Closing the text options panel leaves large preview. Closing any of the other named
        /// panels returns to the text options panel, which keeps the large preview open. Names not
        /// listed are ignored.
        /// </summary>
        public override void editPanelClosedNamed(string name)
        {
            switch (name)
            {
                //exception for form specific panels
                case "TextOptionsPanel":
                    SetLargePreviewMode(false);
                    break;               
                case "ColorSelectionPanel2":
                   ShowTextOptionsPanel();
                    break;
                case "PositionDialog":
                    if (_positionPanel != null)
                    {//no parentform dispose so we need to do it manuaally
                        _positionPanel.Dispose();
                        _positionPanel = null;// the null is critical because of the tabbing aspects, destroy and build new ones, only keep one around at a time.
                    }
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

            }
        }

        /// <summary>
        /// Dispatches panel button tags. Color, font, alignment and position first dispose the
        /// other edit panels, so only one of them is open at a time. The custom color panel opens
        /// without that step. Size and move tags act on the selected layer directly. Unknown tags
        /// do nothing.
        /// </summary>
        public override void anybuttonclicked(string tag)
        {
            // Fallback caption for the custom color panel, used only when the controller has no
            // caption in progress.
            string myCaption = MediaSupport.Instance.GetTextString("MyGreetings.YourText"); // Default Caption     
            switch (tag)
            {
                case "textColor":
                    //if opening a differnt edit panel, get rid of the old one, just to be safe.
                    DisposeEditPanels();

                    #region prepare colors.
                    //collect the colors of all holes.
                    List<System.Drawing.Color> colors = new List<System.Drawing.Color>();
                    // Collects one color per text hole, in hole order, from each hole's first text
                    // box. TextColor is read through .Value, so each of those boxes needs a color
                    // set.
                    List<IProductInputHole> holes = MyController.CurrentCardFace.Holes;
                    for (int hii = 0; hii < holes.Count; hii++)
                    {
                        IProductInputHole hole = holes[hii];
                        if (hole != null && hole.IsForATextBlock)
                        {
                            ITextBoxCollection textBoxCollection = hole.Input as ITextBoxCollection;
                            ITextBox textBox = textBoxCollection[0];
                             colors.Add(textBox.TextColor.Value);
                        }
                    }

                    #endregion prepare colors.
                    _colorPanel = new ColorSelectionPanel2(this, colors, MyController.Caption, false,false);
                    _colorPanel.Owner = this;
                    UpdatePanelButtons();
                    _colorPanel.Show();
                    break;
                case "textFont":
                    //if opening a differnt edit panel, get rid of the old one, just to be safe.
                    DisposeEditPanels();
                    #region prepare fonts
                    // Same gathering as for colors, producing one font name per text hole for the
                    // font panel.
                    List<string> fonts = new List<string>();
                    holes = MyController.CurrentCardFace.Holes;
                    for (int hii = 0; hii < holes.Count; hii++)
                    {
                        IProductInputHole hole = holes[hii];
                        if (hole != null && hole.IsForATextBlock)
                        {
                            ITextBoxCollection textBoxCollection = hole.Input as ITextBoxCollection;
                            ITextBox textBox = textBoxCollection[0];
                            fonts.Add(textBox.FontName);
                        }
                    }

                    #endregion prepare fonts
                    _fontPanel = new FontSelectionPanel2(this, fonts, MyController.Caption, false);
                    _fontPanel.Owner = this;
                    UpdatePanelButtons();
                    _fontPanel.Show();
                    break;
                case "textAlignment":
                    DisposeEditPanels();
                    TextJustification hj = MyController.Justification2;
                    _alignmentPanel = new AlignmentPanel2(this, hj, false);
                    _alignmentPanel.Owner = this;
                    UpdatePanelButtons();
                    _alignmentPanel.Show();
                    break;
                case "textPosition":
                    DisposeEditPanels();

                    _positionPanel = new PositionDialog(this, false);
                    _positionPanel.Owner = this;
                    UpdatePanelButtons();
                    _positionPanel.Show();
                    break;
                case "customColor":
                    if (MyController.CaptionSoFar != null)
                    {
                        myCaption = MyController.CaptionSoFar;
                    }
                    _customColorPanel = new CustomColorSelectionPanel(this, MyController.CurrentColor, myCaption);
                    // The custom color panel opens at a fixed screen position instead of next to
                    // the other panels.
                    _customColorPanel.Location = new Point(1017,46);
                    _customColorPanel.Owner = this;
                    UpdatePanelButtons();
                    _customColorPanel.Show();
                    break;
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
       
        #endregion Overridden Methods

        #region big or small preview functions
        //============================================================================
        // Internal Methods
        //============================================================================
        protected virtual void SetLargePreviewMode(bool largePreview)
        {
            // If there is an active edit on card face, end it and commit the edits first.
            this.EndEditOnCardFace(false);
            // Switches between small and large preview. The open edit is committed first and the
            // side controls are toggled, which also updates _largePreview. CompositionEditor is
            // then swapped before PreviewSize and DrawGreetingCardFaceImage run, because both use
            // the current editor.
            this.ShowOtherControls(!largePreview);
            if (largePreview)
            {
                // We are going to suspend the visual synchronization of the small editor and the big editor, then
                // make the big editor visible, then turn visual synchronization back on.
                CompositionEditor = imaCompositionEditorBig;
                // Both editors are suspended and hidden, so neither shows a half-built card while
                // the layers are rebuilt.
                imaCompositionEditorBig.SuspendVisualSynchronization();
                imaCompositionEditorBig.Visible = false;
                imaCompositionEditorSmall.SuspendVisualSynchronization();
                imaCompositionEditorSmall.Visible = false;
                MyController.PreviewSize = CompositionEditor.Size;
                // Clearing the selection means DrawGreetingCardFaceImage starts from no selected
                // layer before it reselects the card face.
                CompositionEditor.SelectedLayerIndex = -1;
                DrawGreetingCardFaceImage();
                // The big editor is shown only after the redraw, and its sync resumes last.
                imaCompositionEditorBig.Visible = true;
                imaCompositionEditorBig.ResumeVisualSynchronization();
            }
            else
            {
                // Mirror of the branch above, with the small editor becoming current.
                CompositionEditor = imaCompositionEditorSmall;
                // We are going to suspend the visual synchronization of the small editor and the big editor, then
                // make the small editor visible, then turn visual synchronization back on.
                imaCompositionEditorBig.SuspendVisualSynchronization();
                imaCompositionEditorBig.Visible = false;
                imaCompositionEditorSmall.SuspendVisualSynchronization();
                imaCompositionEditorSmall.Visible = false;
                MyController.PreviewSize = CompositionEditor.Size;
                CompositionEditor.SelectedLayerIndex = -1;
                DrawGreetingCardFaceImage();
                imaCompositionEditorSmall.Visible = true;
                imaCompositionEditorSmall.ResumeVisualSynchronization();
            }
        }

        /// <summary>
        /// Shows or hides the side controls for small preview mode. The color and font cycle
        /// buttons are hidden in both modes. The IME helper keys appear only when the keyboard also
        /// reports them visible. The last line records the mode: hidden controls mean large
        /// preview.
        /// </summary>
        void ShowOtherControls(bool showThem)
        {
            this.mBtnNextColor.Visible = false;
            this.mBtnNextFont.Visible = false;

            this.suggestedTextLbl.Visible = showThem;
            this.suggestedTextField.Visible = showThem;
            this.nextTextAreaLbl.Visible = showThem;

            this.textField.Visible = showThem;
            this._field.Visible = showThem;
            this.borderPanel1.Visible = showThem;
            this.keyMoreChoices.Visible = showThem && this._keyboard.IMEMoreChoicesVisible == true;
            this.keyEnterAccept.Visible = showThem && this._keyboard.IMEAcceptVisible == true;
            this.largePreviewButton.Visible = showThem;
            this.largePreviewLabel.Visible = showThem;
            this.mBtnLarger.Visible = showThem;
            this.mBtnSmaller.Visible = showThem;
            this.arrowLabel.Visible = showThem;
            this.textOptionsBtn.Visible = showThem;
            this.textOptionsLbl.Visible = showThem;

            this.nextTextAreaBtn.Visible = showThem;

            this._keyboard.Visible = showThem;

            this.mBtnUp.Visible = showThem;
            this.mBtnDown.Visible = showThem;
            this.mBtnLeft.Visible = showThem;
            this.mBtnRight.Visible = showThem;
            this.transparentLabel1.Visible = showThem;
            // Other methods test _largePreview to tell which mode is active.
            this._largePreview = !showThem;   
        }


        int EditorWidth
        {
            get
            {
                return CompositionEditor.Width;
            }
        }

        int EditorHeight
        {
            get
            {
                return CompositionEditor.Height;
            }
        }

        /// <summary>
        /// Larger side of the current editor in pixels, for example 644 for the big editor; used as
        /// the render size for layer images.
        /// </summary>
        int EditorMaxSize
        {
            get
            {
                return Math.Max(EditorWidth, EditorHeight);
            }
        }

        /// <summary>
        /// Reads and writes the controller's current hole, so the selection survives a redraw and a
        /// switch between editors.
        /// </summary>
        private int SelectedInputIndex
        {
            get
            {
                return MyController.CurrentHoleIndex;
            }
            set
            {
                MyController.CurrentHoleIndex = value;
            }
        }
        #endregion big or small preview functions

        #region Locals

        /// <summary>
        /// Rebuilds the editor from scratch. It clears the added-text tracking and all layers, adds
        /// the card face with its holes as a border layer, and adds dotted hole outlines when the
        /// face has more than one text hole. It then selects the card face layer. The finally block
        /// resumes sync and selects a hole even when the drawing throws.
        /// </summary>
        private void DrawGreetingCardFaceImage()
        {
            CompositionEditor.SuspendVisualSynchronization();
            try
            {
                //remove all previous state information
                mAddedTextLayerIndex = -1;
                // The field is cleared first, so this setter sees no change and does not try to
                // remove a layer that RemoveAllLayers is about to delete.
                AddedTextLayerIndex = -1;


                CompositionEditor.RemoveAllLayers(true, false);

                Image previewImage;
                if (MyController.CurrentCardFace != null)
                {
                    // Add the Greeting Card Face as layered image
                    previewImage = GetCardFacePreview(false, true);
                    // The returned index is stored through CardFaceLayerIndex on the controller.
                    CardFaceLayerIndex = CompositionEditor.AddBorderLayer(previewImage, MyController.HoleInfosForCurrentCardFace, null, 0, null, RectangleF.Empty);
                    if (!CompositionEditor.Visible)
                    {
                        CompositionEditor.Visible = true;
                    }

                    // highlight holes
                    if (CurrentCardFace.NumTextHoles > 1)
                    {
                        // The outline is a gray dotted line (2 on, 2 off) over a half-transparent
                        // white, applied to the card face layer.
                        CompositionEditor.EnableLayerBoundsHighlight(CardFaceLayerIndex, Color.FromArgb(255, Color.Gray), Color.FromArgb(128, Color.White), DashStyle.Dot, new float[] { 2, 2 });
                        
                        // Each hole index is passed in; ShowContentHoleHighlights skips non-text
                        // holes.
                        for (int i = 0; i < CurrentCardFace.Holes.Count; i++)
                        {
                            ShowContentHoleHighlights(i, true);
                        }
                    }
                    else
                    {
                        //repeatedly switching between cards with multiple text areas, 1 text area is causing the issues for highlights
                        CompositionEditor.DisableLayerBoundsHilight(CardFaceLayerIndex);
                    }

                    // Select the card face layer
                    CompositionEditor.SelectedLayerIndex = CardFaceLayerIndex;
                }
            }
            finally
            {
                CompositionEditor.ResumeVisualSynchronization();

                //first holeIndex is not negative one, then select the found holeIndex, otherwise select the first holeindex if there are holes, if there are no holes, then select nothing.
                int holeIndex = (SelectedInputIndex >= 0) ? SelectedInputIndex : (((IGreetingCardFace)CurrentCardFace).Holes.Count > 0) ? 0 : -1;
                // The current hole is kept when its index is not negative. Otherwise hole 0 is
                // chosen if any holes exist, and -1 when there are none. For example, -1 with
                // three holes selects hole 0, even if that hole holds an image.
                OnHoleSelected(holeIndex);
            }
        }

        /// <summary>
        /// Replaces only the card face layer image with a fresh preview. The layers and the
        /// selection stay as they are.
        /// </summary>
        public void UpdateGreetingCardFace()
        {
            CompositionEditor.SuspendVisualSynchronization();
            try
            {
                if (CurrentCardFace != null)
                {
                    Image previewImage = GetCardFacePreview(false, true);
                    CompositionEditor.SetLayerImage(CardFaceLayerIndex, previewImage);
                }
            }
            finally
            {
                CompositionEditor.ResumeVisualSynchronization();
            }
        }

        /// <summary>
        /// Range-checked access to the selected hole; null when there is no card face or the index
        /// lies outside Holes.
        /// </summary>
        private IProductInputHole SelectedInputHole
        {
            get
            {
                IProductInputHole represented = null;
                if (CurrentCardFace != null && SelectedInputIndex >= 0 && SelectedInputIndex < CurrentCardFace.Holes.Count)
                {
                    represented = CurrentCardFace.Holes[SelectedInputIndex];
                }
                return represented;
            }
        }

        /// <summary>
        /// Same range check as SelectedInputHole, for an arbitrary hole index.
        /// </summary>
        private IProductInputHole InputHole(int holeIndex)
        {
            IProductInputHole represented = null;
            if (CurrentCardFace != null && holeIndex >= 0 && holeIndex < CurrentCardFace.Holes.Count)
            {
                represented = CurrentCardFace.Holes[holeIndex];
            }
            return represented;
        }


        /// <summary>
        /// Set by BeginEditOnCardFace and cleared by EndEditOnCardFace. A non-null value means an
        /// edit is open.
        /// </summary>
        private IEditableLayer2 SelectedEditableLayer { get; set; }

        /// <summary>
        /// Direct cast, so reading it while a non-text layer is selected raises
        /// InvalidCastException.
        /// </summary>
        private ILayeredTextBoxProperties SelectedTextBox { get { return (ILayeredTextBoxProperties)this.SelectedEditableLayer; } }
        private int NumTextBoxes
        {
            get
            {
                return this.EditableTextAreasOnCurrentPage;
            }
        }

        /// <summary>
        /// Counts text holes whose first text box does not have read-only suggested text. For
        /// example, three text holes with one read-only give 2, which enables the next-area button.
        /// </summary>
        public int EditableTextAreasOnCurrentPage
        {
            get
            {
                int numberHoles = 0;
                foreach (IProductInputHole hole in MyController.CurrentCardFace.Holes)
                {
                    if (hole.IsForATextBlock)
                    {
                        ITextBoxCollection textBoxCollection = hole.Input as ITextBoxCollection;
                        ITextBox textBox = textBoxCollection[0];
                        if (!textBox.SuggestedTextReadOnly)
                        {
                            numberHoles++;
                        }
                    }
                }
                return numberHoles;
            }
        }

        /// <summary>
        /// Editor index of the text layer added over the card face, or -1. Changing it removes the
        /// old layer first, because the getter still returns the old index at that point. Setting
        /// -1 therefore removes the added layer, and assigning the current value does nothing.
        /// </summary>
        private int AddedTextLayerIndex
        {
            get
            {
                return mAddedTextLayerIndex;
            }
            set
            {
                if (mAddedTextLayerIndex != value)
                {
                    if (mAddedTextLayerIndex >= 0)
                    {
                        CompositionEditor.RemoveLayer(AddedTextLayerIndex, false, true);
                    }
                    mAddedTextLayerIndex = value;
                }
            }
        }

        private int CardFaceLayerIndex
        {
            get
            {
                return MyController.CurrentLayer;
            }
            set
            {
                MyController.CurrentLayer = value;
            }
        }

        public IGreetingCardFace CurrentCardFace
        {
            get
            {
                return MyController.CurrentCardFace;
            }
        }

        /// <summary>
        /// Moves the selection to holeIndex. The card face is redrawn on commit only when the
        /// selection is being cleared (holeIndex &lt; 0), because a new selection redraws through
        /// BeginEditOnCardFace.
        /// </summary>
        public void OnHoleSelected(int holeIndex)
        {

            // 1. If there is an active edit on the cardface, Commit any active edit
            if (SelectedEditableLayer != null)
            {
                // Commit any active edit
                this.EndEditOnCardFace(holeIndex < 0);
            }

            // 2. Change the content Hole visual highlight of Current Selected Content hole(if exists) to "Normal" mode;
            ShowContentHoleHighlights(SelectedInputIndex, true);

            // 3. Change the Current Selected Content hole to the given hole;
            SelectedInputIndex = holeIndex;

            // 4. If there is a selected hole,
            if (SelectedInputIndex >= 0)
            {
                // Content holes are addressed on layer 0. EndEditOnCardFace likewise resets
                // CardFaceLayerIndex to 0.
                CompositionEditor.SelectLayerContentHole(0, SelectedInputIndex, false);
                
                // 4.1  change the content Hole visual highlight of the selected content hole to "Selected";
                ShowContentHoleHighlights(SelectedInputIndex, false);
                // 4.2  Allow the editing of the data in the Current Selected Content Hole on the Greeting Card Face.
                BeginEditOnCardFace();
            }
            // Else:
            // Nothing is selected.
            // This method State:
            //      1. Nothing is selected
            //      2. We are not allowing the editing of any data on the Card Face
            //
        }

        /// <summary>
        /// Pushes a text hole's rotated outline and highlight flag to the editor. OnHoleSelected
        /// passes true for the hole being left and false for the one being selected. The angle is
        /// negated before GetRotatedHoleRoi, but only its absolute value matters there.
        /// </summary>
        private void ShowContentHoleHighlights(int holeIndex, bool bShowHighlight)
        {
            // This call must be inside an SuspendVisualSynchronization .. ResumeVisualSynchronization pair,
            // but we don't do it here, because we can make many of these calls with one shot if we "hoist" it up to
            // a place where we can put the pair "around" all the calls as one.

            if (holeIndex >= 0 && CurrentCardFace.Holes.Count > 0 && CurrentCardFace.Holes[holeIndex].IsForATextBlock) //other blocks other than text area
            {
                Roi normalizedContentHoleRoi = CurrentCardFace.Holes[holeIndex].InputNormalizedRoi;
                double angle = CurrentCardFace.Holes[holeIndex].RotationAngle;
                angle *= -1;

                normalizedContentHoleRoi = GetRotatedHoleRoi(CurrentCardFace, CurrentCardFace.Holes[holeIndex], angle);
                
                CompositionEditor.SetLayerContentHoleProperties(0, holeIndex, normalizedContentHoleRoi.ToRectangleF(), null, bShowHighlight, null);
            }
        }
      
        /// <summary>
        /// Appends the hole's normalized outline to layer 0, with no rotation, under the same index
        /// it has in Holes.
        /// </summary>
        public void OnHoleAdded(int holeIndex)
        {
            IProductInputHole inputHole = (CurrentCardFace).Holes[holeIndex];
            ImaCompositionEditor.HoleInfo hi = new ImaCompositionEditor.HoleInfo(inputHole.InputNormalizedRoi.ToRectangleF(), 0.0, holeIndex, false);
            CompositionEditor.AppendLayerContentHole(0, hi);
        }

        /// <summary>
        /// Updates only the outline of the hole. Passing null for the other properties keeps their
        /// current values.
        /// </summary>
        public void OnHoleRoiChange(int holeIndex, Roi newRoi)
        {
            CompositionEditor.SetLayerContentHoleProperties(0, holeIndex, newRoi.ToRectangleF(), null, null, null);
        }

        /// <summary>
        /// Shifts the index of every hole after holeIndex down by one, as far as Holes.Count minus
        /// one, and then removes holeIndex from layer 0.
        /// </summary>
        public void OnHoleRemoved(int holeIndex)
        {
            for (int i = holeIndex + 1; i < CurrentCardFace.Holes.Count; i++)
            {
                CompositionEditor.SetLayerContentHoleProperties(0, i, null, null, null, i - 1);
            }
            CompositionEditor.RemoveLayerContentHole(0, holeIndex);
            
            // This is important because it forces us to redraw the card after removing the textholder, else the last content hole rectangle remains visible on the card face
            CompositionEditor.DisableLayerBoundsHilight(0);

        }

        /// <summary>
        /// Sets the editor outline for the hole and stores the negated angle on the hole. For
        /// example, an editor angle of 90 is stored as -90, and ShowContentHoleHighlights negates
        /// it back to 90 when it redraws.
        /// </summary>
        public void OnHoleRotated(int holeIndex, double angle)
        {
            Roi normalizedContentHoleRoi = CurrentCardFace.Holes[holeIndex].InputNormalizedRoi;

            if (CurrentCardFace.Holes[holeIndex].IsForATextBlock) //other blocks other than text area
            {
                normalizedContentHoleRoi = GetRotatedHoleRoi(CurrentCardFace, CurrentCardFace.Holes[holeIndex], angle);
            }
           
            CompositionEditor.SetLayerContentHoleProperties(0, holeIndex, normalizedContentHoleRoi.ToRectangleF(), null, null, null);
            CurrentCardFace.Holes[holeIndex].RotationAngle = angle * -1;
        }

        /// <summary>
        /// For quarter turns of 90 or 270 degrees of either sign, returns the hole's pixel ROI
        /// reoriented to portrait and normalized by the card size, so the outline swaps width and
        /// height. Any other angle, such as 45, returns the stored normalized ROI unchanged.
        /// </summary>
        private Roi GetRotatedHoleRoi(IGreetingCardFace cardFace, IProductInputHole hole, double angle)
        {
            if (Math.Abs(angle) == 90 || Math.Abs(angle) == 270)
            {
                Roi representedNonNormalized = hole.InputNonNormalizedRoi.ReorientRoi(Velneto.RetailPlatform.Imaging.Common.Orientation.Portrait);
                representedNonNormalized = Roi.CreateNormalizedRoi(representedNonNormalized.XLoc,
                    representedNonNormalized.YLoc, representedNonNormalized.Width, representedNonNormalized.Height,
                    cardFace.Width, cardFace.Height);
                return representedNonNormalized;
            }

            return hole.InputNormalizedRoi;
        }

        /// <summary>
        /// Opens an edit on the selected hole. A hole without input only gets a fresh preview. An
        /// image hole shows the card with the hole cut out plus the image as content. A text hole
        /// shows the plain card plus a separate, selected text layer kept inside the face's safe
        /// region. The early returns still pass through the finally block, so sync always resumes.
        /// </summary>
        private void BeginEditOnCardFace()
        {
            CompositionEditor.SuspendVisualSynchronization();
            try
            {
                // 1. if there is no Current Greeting card face, there is nothing to do in edit mode.
                if (CurrentCardFace != null)
                {
                    IProductInputHole selectedHole = SelectedInputHole;
                    if (selectedHole == null)
                    {
                        // Nothing to do
                        return;
                    }
                    // Without input there is nothing editable, so only the sample preview is
                    // refreshed.
                    if (selectedHole.Input == null)
                    {
                        // No input is applied to this hole, then show a sample of this hole
                        Image previewImage = GetCardFacePreview(false, true);
                        CompositionEditor.SetLayerImage(CardFaceLayerIndex, previewImage);
                        return;
                    }

                    // 2. if the data entry for the selected content hole  on the card face is not begin rendered;
                    if (SelectedEditableLayer == null)
                    {
                        // 2.1 Get the Editable Layer for the data entry "editableLayer"
                        SelectedEditableLayer = CurrentCardFace.GetEditableInput(SelectedInputIndex);
                    }

                    // Default to committing the edits, unless the other events adjust this seetting (i.e. image, clip art deletion.)
                    DoCommitEdit = true;

                    if (selectedHole.IsForAnImage)
                    {
                        // 2.2 if this is a content hole for an image, then
                        // 2.2.1 Get the original data image from the Selected Layer, and change it to the proper Size and Orientation
                        Image imageContent = SelectedEditableLayer.GetImageForEditor(EditorMaxSize);

                        // 2.2.2 Get the underlying Greeting Card Face image.
                        Image previewImage = GetCardFacePreview(true, true);

                        // The image is placed inside the layer's ROI on the card face layer
                        // itself, so no separate layer is added for images.
                        CompositionEditor.SetLayerImageAndContent(CardFaceLayerIndex, previewImage, true, imageContent, true, SelectedEditableLayer.Roi.ToRectangleF());
                    }
                    else if (selectedHole.IsForATextBlock)
                    {
                        // 2.3 if this is a content hole for a text block, 
                        // 2.3.1  Get the Greeting Card Face image, unmarked, without the selcted hole marked.
                        Image previewImage = GetCardFacePreview(false, true);
                        CompositionEditor.SetLayerImage(CardFaceLayerIndex, previewImage);

                        // 2.3.2  Get the image to be displayed in the data area from Selected Layer and change it to the proper Size and Orientation
                        if (SelectedEditableLayer != null)
                        {
                            // The text layer is tagged with SelectedEditableLayer, so later editor
                            // events and GetLayerTag calls return it.
                            Image imageContent = SelectedEditableLayer.GetImageForEditor(EditorMaxSize);

                            // 2.3.1
                            AddedTextLayerIndex = CompositionEditor.AddLayer(imageContent, SelectedEditableLayer);
                            // 2.3.2

                            //-------adding this code to remove the large text bound shown in single text panel pages and replace it with the safe area, when this card loads
                            CompositionEditor.SelectedLayerIndex = AddedTextLayerIndex;
                            // Uses the first safe region in normalized 0 to 1 units; null when the
                            // face lists no safe region IDs.
                            Roi normalizedSafeRegionRoi = GetSafeRegionRoi(CurrentCardFace, true);
                            if (normalizedSafeRegionRoi != null)
                            {
                                CompositionEditor.SetLayerContainRoi(AddedTextLayerIndex, normalizedSafeRegionRoi.ToRectangleF());
                            }
                            //---------

                        }
                    }
                }
            }
            finally
            {
                CompositionEditor.ResumeVisualSynchronization();
            }
        }

        /// <summary>
        /// Commits or discards the open edit according to DoCommitEdit. It then forgets the
        /// editable layer, resets the card face index to 0 and removes the added text layer by
        /// setting -1. The card face image is redrawn only on request. Without an open edit it does
        /// nothing.
        /// </summary>
        public void EndEditOnCardFace(bool bRedrawCardFace)
        {
            // Applying all the applicable edits to the  underlying Greeting Card Face
            if (SelectedEditableLayer != null)
            {
                SelectedEditableLayer.EndEdit(DoCommitEdit);
                SelectedEditableLayer = null;

                // 3 Replace the DATA Image with teh updated Greeting Card Face Image

                CardFaceLayerIndex = 0;
                AddedTextLayerIndex = -1;

                if (bRedrawCardFace)
                {
                    // 3.1 Get the new Greeting Card Face Image, with the active hole marked, if we are in Edit record state.
                    UpdateGreetingCardFace();
                }
            }
        }

        #region locals
        /// <summary>
        /// Renders the card face at the current editor's pixel size, with or without sample text
        /// and with or without the selected hole cut out. Every caller in this class asks for
        /// sample text.
        /// </summary>
        private Image GetCardFacePreview(bool bWithHole, bool bWithSampleText)
        {
            Image cfp = null;
            if (bWithSampleText)
            {
                if (bWithHole)
                {
                    cfp = CurrentCardFace.GetPreviewImageWithHoleAndSampleText((uint)EditorWidth, (uint)EditorHeight, SelectedInputIndex,false);
                }
                else
                {
                    cfp = CurrentCardFace.GetPreviewImageWithSampleText((uint)EditorWidth, (uint)EditorHeight, false,null);
                }
            }
            else
            {
                if (bWithHole)
                {
                    cfp = CurrentCardFace.GetPreviewImageWithHole((uint)EditorWidth, (uint)EditorHeight, SelectedInputIndex);
                }
                else
                {
                    cfp = CurrentCardFace.GetPreviewImage((uint)EditorWidth, (uint)EditorHeight,null);
                }
            }
            return cfp;
        }

        /// <summary>
        /// Decides whether EndEditOnCardFace keeps the layer edits; BeginEditOnCardFace sets it to
        /// true.
        /// </summary>
        private bool DoCommitEdit { get; set; }

        /// <summary>
        /// Only the first safe region ID is used. Normalizing divides by the card face's width and
        /// height.
        /// </summary>
        private static Roi GetSafeRegionRoi(IGreetingCardFace cardFace, bool bNormalizeIt)
        {
            if (cardFace.SafeRegionIDs == null)
            {
                return null;
            }
            Roi normalizedSafeRegionRoi = cardFace.GetSafeRegion(cardFace.SafeRegionIDs[0]).ROI;
            if (bNormalizeIt)
            {
                normalizedSafeRegionRoi = NormalizeRoi(normalizedSafeRegionRoi, cardFace.Width, cardFace.Height);
            }
            return normalizedSafeRegionRoi;
        }

        /// <summary>
        /// Converts a pixel ROI into fractions of the card size. For example, (100, 50, 400, 200)
        /// on an 800 by 400 card gives (0.125, 0.125, 0.5, 0.5).
        /// </summary>
        private static Roi NormalizeRoi(Roi roi, double width, double height)
        {
            return new Roi((roi.XLoc / width), (roi.YLoc / height),
                (roi.Width / width), (roi.Height / height));
        }


        /// <summary>
        /// The editor every drawing and layer call goes to. The constructor sets it to the small
        /// editor and SetLargePreviewMode swaps it.
        /// </summary>
        private ImaCompositionEditor CompositionEditor
        {
            get
            {
                return currentEditor;
            }
            set
            {
                currentEditor = value;
            }
        }


        #endregion locals
        #endregion big or small preview functions
        #region action
        /// <summary>
        /// Takes the Continue action.
        /// </summary>
        public override void HandleAction()
        {
            // LeavingForm commits the open edit and empties both editors before the base class
            // moves on.
            LeavingForm();

            base.HandleAction();
        }

        public override bool HandleStartOver()
        {
            LeavingForm();

            return base.HandleStartOver();
        }
        public override void HandlePrevious()
        {
            LeavingForm();

            base.HandlePrevious();
        }
        #endregion action
        #region Miscl Private Methods

        /// <summary>
        /// Re-renders a layer at the current editor size and replaces that editor layer's image.
        /// Render exceptions are swallowed, and on a null image the editor keeps the old one.
        /// </summary>
        private void RefreshLayerInEditor(int editorIndex, IEditableLayer layer)
        {
            Image layerImage = null;
            try
            {
                layerImage = layer.GetImageForEditor(EditorMaxSize);
            }
            catch (Exception)
            {
            }

            if (layerImage != null)
            {
                CompositionEditor.SetLayerImage(editorIndex, layerImage);
            }
        }

        #endregion Miscl Private Methods

        #region Locals

        /// <summary>
        /// Created only by MyController when no controller is attached in debug mode.
        /// </summary>
        private FormEditAddTextWithPreview.DummyController _dummy;
        private PositionDialog _positionPanel;
        private ColorSelectionPanel2 _colorPanel;
        private FontSelectionPanel2 _fontPanel;
        private AlignmentPanel2 _alignmentPanel;
        /// <summary>
        /// Opened by the customColor tag and not disposed by DisposeEditPanels.
        /// </summary>
        private CustomColorSelectionPanel _customColorPanel;
        private TextOptionsPanel _textOptionsPanel;
        public ILayeredBackground _background;
        private LoggingHelper _logger;
        private ImaCompositionEditor currentEditor;
        /// <summary>
        /// True between KioskViewActivated and LeavingForm.
        /// </summary>
        private bool _formActive;
        /// <summary>
        /// True while the entry field shows highlighted sample text that the next keystroke
        /// replaces.
        /// </summary>
        private bool _isSampleText;
        /// <summary>
        /// This and the next four fields receive GetLayerInfo output by reference in RotateText;
        /// only the angle is used afterwards.
        /// </summary>
        private object editorTag;
        private double x;
        private double y;
        private double scale;
        private double angle;
        private bool _forcePrevious;
        private bool _largePreview;
        private ILayeredObject lo { get; set; }
        private IMediaSupport _mm = MediaSupport.Instance;
        /// <summary>
        /// Sent to the controller on activation; suggested captions with at least this many lines
        /// raise the controller's limit instead.
        /// </summary>
        private int _maxLines = 40;
        private int _maxCharacters = 1000;

        /// <summary>
        /// -1 means no text layer has been added over the card face.
        /// </summary>
        private int mAddedTextLayerIndex = -1;

        #endregion Locals
    }
}
