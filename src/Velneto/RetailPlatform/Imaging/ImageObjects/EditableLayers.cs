/*
 * Two adapters that let an editor treat a product input hole as a layer. The text layer checks the
 * hole, clones its first text box into a LayeredTextBox drawn over a background image, and blanks
 * and hides the original while editing. It forwards almost every layer and text property to that
 * working copy. EndEdit then either writes the copy back into the hole's collection or restores
 * the saved caption, and restores the saved visibility in both cases. The image layer keeps no
 * working copy: location and size come from the hole's normalized region, rotation is stored on
 * the hole, the region of interest on the image's edits, and the preview comes from the render
 * thread's queue.
 */
namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using Velneto.RetailPlatform.Imaging.Common;
    using Velneto.RetailPlatform.Input;
    using Velneto.RetailPlatform.Logging;

    /// <summary>
    /// Holds a cloned working copy of the hole's first text box, so edits stay off the hole's
    /// collection until EndEdit commits them. Construct once, edit through the properties, then
    /// call EndEdit once to commit or cancel.
    /// </summary>
    public class EditableTextLayer : IEditableLayer2, ILayeredTextBoxProperties
    {
        #region Properties
        /// <summary>
        /// The hole whose input collection supplies the text box; EndEdit reads the collection from
        /// here again rather than using the cached TextBox.
        /// </summary>
        private IProductInputHole InputHole { get; set; }

        /// <summary>
        /// Set only on the last steps of SetupLayeredTextBox, after every check, so it stays null
        /// if setup does not get that far.
        /// </summary>
        private LayeredTextBox mLayeredTextBox;
        /// <summary>
        /// Every forwarding property below goes through this guard, so use after a failed setup is
        /// logged and reported instead of failing with a bare null access.
        /// </summary>
        private LayeredTextBox LayeredTextBox
        {
            get
            {
                if (mLayeredTextBox == null)
                    Log.LogErrAndThrow
                    (
                        new NullReferenceException(),
                        "EditableTextLayer: The LayeredTextBox member is null"
                    );

                return mLayeredTextBox;
            }
        }

        /// <summary>
        /// The original first text box of the hole's collection, not the working copy. During
        /// editing it holds a one-space caption and is hidden.
        /// </summary>
        private ITextBox TextBox { get; set; }

        // This member holds a copy of the text caption
        // So it can be restored in the case of Cancel
        private string mRevertTextCaption { get; set; }
        /// <summary>
        /// Visibility of the original box captured at setup; EndEdit writes it back whether the
        /// edit is committed or cancelled.
        /// </summary>
        private bool? mRevertVisible { get; set; }

        private LoggingHelper mLog;
        /// <summary>
        /// Created on first use, so the validation in the constructor can log before any other
        /// member is set.
        /// </summary>
        private LoggingHelper Log
        {
            get
            {
                if (mLog == null)
                {
                    mLog = new LoggingHelper(typeof(EditableTextLayer).Name);
                }
                return mLog;
            }
        }
        #endregion Properties

        /// <summary>
        /// SetupLayeredTextBox must run first, because the flag assignments below go through the
        /// LayeredTextBox guard and need the field it sets.
        /// </summary>
        public EditableTextLayer(IProductInputHole hole, object background)
        {
            InputHole = hole;
            SetupLayeredTextBox(background);

            // Can't change this stuff for Editable Text Layers
            LayeredTextBox.IsMovable = false;
            LayeredTextBox.IsSizeable = false;
            LayeredTextBox.IsRotatable = false;
        }


        #region TextBox and Background

        /// <summary>
        /// Checks run in a fixed order: hole, its input, text-block kind, collection type, first
        /// entry, then the background. Each failed check is reported through LogErrAndThrow with an
        /// exception type matching the fault. Only after all checks does it build the working copy
        /// and blank the original.
        /// </summary>
        private void SetupLayeredTextBox(object background)
        {
            // Clearing the field first means a failed check leaves no working copy from an earlier
            // call.
            mLayeredTextBox = null;
            if (InputHole == null)
            {
                Log.LogErrAndThrow
                (
                    new ArgumentNullException(),
                    "SetupLayeredTextBox: IProductInputHole arg cannot be null"
                );
            }

            if (InputHole.Input == null)
            {
                Log.LogErrAndThrow
                (
                    new ArgumentNullException(),
                    "SetupLayeredTextBox: ProductInputHole.Input cannot be null"
                );
            }

            if (!InputHole.IsForATextBlock)
            {
                Log.LogErrAndThrow
                (
                    new ArgumentException(),
                    "SetupLayeredTextBox: ProductInputHole must be for an text block"
                );
            }

            if (!(InputHole.Input is ITextBoxCollection))
            {
                Log.LogErrAndThrow
                (
                    new InvalidCastException(),
                    "SetupLayeredTextBox: ProductInputHole.Input must implement ITextBoxCollection"
                );
            }

            var txtBoxes = InputHole.Input as ITextBoxCollection;
            // The Count test comes first, so index 0 is never read from an empty collection; a
            // null first entry is rejected as well.
            if (txtBoxes.Count == 0 || txtBoxes[0] == null)
            {
                Log.LogErrAndThrow
                (
                    new ArgumentOutOfRangeException(),
                    "SetupLayeredTextBox: ProductInputHole's TextBoxCollection must contain at least one textbox."
                );
            }

            // TextBox is assigned before the background is checked, so a bad background still
            // leaves this field pointing at the original box.
            TextBox = txtBoxes[0];

            if (background == null)
            {
                Log.LogErrAndThrow
                (
                    new ArgumentNullException(),
                    "SetupLayeredTextBox: the background arg cannot be null"
                );
            }

            if (!(background is IImageDataSupplier))
            {
                Log.LogErrAndThrow
                (
                    new InvalidCastException(),
                    "SetupLayeredTextBox: the background must implement IImageDataSupplier"
                );
            }

            // Cloning keeps changes made through this layer off the original box until EndEdit
            // places the copy in the collection.
            var tb = TextBox.Clone() as ITextBox;
            // The copy is positioned with the hole's normalized region of interest.
            mLayeredTextBox = new LayeredTextBox(tb, InputHole.InputNormalizedRoi);
            mLayeredTextBox.Source = new LayeredBackgroundImage(background as IImageDataSupplier);

            // The caption and visibility are saved before being overwritten; swapping these steps
            // would save the one-space caption and false instead of the real values.
            mRevertTextCaption = TextBox.Text;
            mRevertVisible = TextBox.Visible;
            TextBox.Text = " ";
            TextBox.Visible = false;
        }

        #endregion TextBox and Background


        #region IEditableLayer2 Members

        /// <summary>
        /// The preview comes entirely from the working copy, drawn over the background supplied at
        /// construction.
        /// </summary>
        public Image GetImageForEditor(int editorMaxSize)
        {
            return LayeredTextBox.GetImageForEditor(editorMaxSize);
        }

        #endregion

        #region IEditableLayer Members

        /// <summary>
        /// The layer-geometry properties from here on read and write the working copy, not the
        /// original text box.
        /// </summary>
        public int LayerGroup
        {
            get
            {
                return LayeredTextBox.LayerGroup;
            }
            set
            {
                LayeredTextBox.LayerGroup = value;
            }
        }

        public Movability Movability
        {
            get
            {
                return LayeredTextBox.Movability;
            }
        }

        public RenderRequest.RenderImageType RenderImageType
        {
            get
            {
                return LayeredTextBox.RenderImageType;
            }
        }

        public Roi Roi
        {
            get
            {
                return LayeredTextBox.Roi;
            }
            set
            {
                LayeredTextBox.Roi = value;
            }
        }

        public Rotatability Rotatability
        {
            get
            {
                return LayeredTextBox.Rotatability;
            }
        }

        public double RotationAngle
        {
            get
            {
                return LayeredTextBox.RotationAngle;
            }
            set
            {
                LayeredTextBox.RotationAngle = value;
            }
        }

        /// <summary>
        /// Fixed mode; unlike its neighbours this is not taken from the working copy.
        /// </summary>
        public RotationAngleLocationMode RotationAngleLocationMode
        {
            get
            {
                return RotationAngleLocationMode.UseLayerLocation;
            }
        }

        public ScaleApplicationMode ScaleApplicationMode
        {
            get
            {
                return LayeredTextBox.ScaleApplicationMode;
            }
        }

        public double ScaleFactor
        {
            get
            {
                return LayeredTextBox.ScaleFactor;
            }
            set
            {
                LayeredTextBox.ScaleFactor = value;
            }
        }

        public Selectability Selectability
        {
            get
            {
                return LayeredTextBox.Selectability;
            }
            set
            {
                LayeredTextBox.Selectability = value;
            }
        }

        public Sizeability Sizeability
        {
            get
            {
                return LayeredTextBox.Sizeability;
            }
            set
            {
                LayeredTextBox.Sizeability = value;
            }
        }

        public double XLocation
        {
            get
            {
                return LayeredTextBox.XLocation;
            }
            set
            {
                LayeredTextBox.XLocation = value;
            }
        }

        public double YLocation
        {
            get
            {
                return LayeredTextBox.YLocation;
            }
            set
            {
                LayeredTextBox.YLocation = value;
            }
        }

        public double ComposedHeight
        {
            get
            {
                return LayeredTextBox.ComposedHeight;
            }
            set
            {
                LayeredTextBox.ComposedHeight = value;
            }
        }

        public double ComposedWidth
        {
            get
            {
                return LayeredTextBox.ComposedWidth;
            }
            set
            {
                LayeredTextBox.ComposedWidth = value;
            }
        }

        public double? MinComposedHeight
        {
            get { return LayeredTextBox.MinComposedHeight; }
        }

        public double? MinComposedWidth
        {
            get { return LayeredTextBox.MinComposedWidth; }
        }

        /// <summary>
        /// On commit, the working copy replaces entry 0 of the collection and is marked modified.
        /// If moving or sizing was enabled, a free-form hole also gets a new region in inches. On
        /// cancel, only the saved caption is written back; other changes stay on the copy, which is
        /// dropped. Visibility is restored on both paths.
        /// </summary>
        public void EndEdit(bool bCommit)
        {
            // The collection is fetched again from the hole, so after a commit txtBoxes[0] refers
            // to the placed copy and the later writes reach it.
            ITextBoxCollection txtBoxes = InputHole.Input as ITextBoxCollection;
            if (bCommit)
            {
                // The flag is set on the copy before it is stored, so whatever reads the
                // collection sees the entry as changed.
                mLayeredTextBox.TextBoxRP.Modified = true;
                ((IList<ITextBox>)txtBoxes)[0] = mLayeredTextBox.TextBoxRP;
                // The constructor sets both flags to false, so this branch runs only if a caller
                // turned one on through IsMovable or IsSizeable.
                if (this.LayeredTextBox.IsMovable || this.LayeredTextBox.IsSizeable)
                {
                    // Holes of any other kind keep their existing region; only free-form holes
                    // have it rewritten.
                    ProductInputFFHole holeAsFF = InputHole as ProductInputFFHole;
                    if (holeAsFF != null)
                    {
                        // Normalized values are scaled by the background size in inches. For
                        // example, XLocation 0.25 with an 8-inch-wide background gives 2 inches,
                        // and ComposedWidth 0.5 gives 4 inches.
                        Roi newRoi = new Roi
                            (
                                this.LayeredTextBox.XLocation * this.LayeredTextBox.BgWidthInInches,
                                this.LayeredTextBox.YLocation * this.LayeredTextBox.BgHeightInInches,
                                this.LayeredTextBox.ComposedWidth * this.LayeredTextBox.BgWidthInInches,
                                this.LayeredTextBox.ComposedHeight * this.LayeredTextBox.BgHeightInInches
                            );
                        holeAsFF.SetNonNormalizedInputRoi(newRoi);
                    }
                }
            }
            else
            {
                // On cancel, the original box gets back the caption saved at setup, replacing the
                // single space written there.
                txtBoxes[0].Text = mRevertTextCaption;
            }
            // On commit this sets the placed copy's visibility to the value saved at setup,
            // replacing whatever the copy held.
            txtBoxes[0].Visible = mRevertVisible;
        }

        #endregion

        #region ILayeredTextBoxProperties Members

        /// <summary>
        /// The text and font properties from here on are forwarded to the working copy, so they
        /// take effect in the hole only when EndEdit commits.
        /// </summary>
        public float? FontPointSize
        {
            get
            {
                return LayeredTextBox.FontPointSize;
            }
            set
            {
                LayeredTextBox.FontPointSize = value;
            }
        }

        /// <summary>
        /// Read-only; the value comes from the working copy.
        /// </summary>
        public float? FontPointSizeBestFit
        {
            get
            {
                return LayeredTextBox.FontPointSizeBestFit;
            }
        }

        public float? FontPointSizeMax
        {
            get
            {
                return LayeredTextBox.FontPointSizeMax;
            }
            set
            {
                LayeredTextBox.FontPointSizeMax = value;
            }
        }

        public float? FontPointSizeMin
        {
            get
            {
                return LayeredTextBox.FontPointSizeMin;
            }
            set
            {
                LayeredTextBox.FontPointSizeMin = value;
            }
        }

        public bool IsMovable
        {
            get
            {
                return LayeredTextBox.IsMovable;
            }
            set
            {
                LayeredTextBox.IsMovable = value;
            }
        }

        public bool IsSizeable
        {
            get
            {
                return LayeredTextBox.IsSizeable;
            }
            set
            {
                LayeredTextBox.IsSizeable = value;
            }
        }

        public bool IsRotatable
        {
            get
            {
                return LayeredTextBox.IsRotatable;
            }
            set
            {
                LayeredTextBox.IsRotatable = value;
            }
        }

        /// <summary>
        /// This is the working copy's visibility. EndEdit overwrites it with the value saved at
        /// setup.
        /// </summary>
        public bool Visible
        {
            get
            {
                return LayeredTextBox.Visible;
            }
            set
            {
                LayeredTextBox.Visible = value;
            }
        }

        public bool WordWrap
        {
            get
            {
                return LayeredTextBox.WordWrap;
            }
            set
            {
                LayeredTextBox.WordWrap = value;
            }
        }

        /// <summary>
        /// The caption being edited. It is written to the hole only through the copy on commit.
        /// </summary>
        public string TextCaption
        {
            get
            {
                return LayeredTextBox.TextCaption;
            }
            set
            {
                LayeredTextBox.TextCaption = value;
            }
        }

        public Color TextColor
        {
            get
            {
                return LayeredTextBox.TextColor;
            }
            set
            {
                LayeredTextBox.TextColor = value;
            }
        }

        public string TextFontName
        {
            get
            {
                return LayeredTextBox.TextFontName;
            }
            set
            {
                LayeredTextBox.TextFontName = value;

            }
        }

        public bool TextIsBold
        {
            get
            {
                return LayeredTextBox.TextIsBold;
            }
            set
            {
                LayeredTextBox.TextIsBold = value;
            }
        }

        public bool TextIsUnderline
        {
            get
            {
                return LayeredTextBox.TextIsUnderline;
            }
            set
            {
                LayeredTextBox.TextIsUnderline = value;
            }
        }

        public bool TextIsItalic
        {
            get
            {
                return LayeredTextBox.TextIsItalic;
            }
            set
            {
                LayeredTextBox.TextIsItalic = value;
            }
        }

        public bool UseFixedTextSize
        {
            get
            {
                return LayeredTextBox.UseFixedTextSize;
            }
            set
            {
                LayeredTextBox.UseFixedTextSize = value;
            }
        }

        /// <summary>
        /// Read-only view of the caption as the working copy displays it, which may differ from
        /// TextCaption.
        /// </summary>
        public string DisplayedCaption
        {
            get
            {
                return LayeredTextBox.DisplayedCaption;
            }
        }

        public TextJustification TextJustification
        {
            get
            {
                return LayeredTextBox.TextJustification;
            }
            set
            {
                LayeredTextBox.TextJustification = value;
            }
        }

        public string SuggestedTextCaption
        {
            get { return LayeredTextBox.SuggestedTextCaption; }
        }

        public bool EnableSuggestedText
        {
            get { return LayeredTextBox.EnableSuggestedText; }
        }

        public bool TextCaptionSet
        {
            get { return LayeredTextBox.TextCaptionSet; }
        }

        public TextBoxType TypeOfTextBox
        {
            get
            {
                return LayeredTextBox.TypeOfTextBox;
            }
            set
            {
                LayeredTextBox.TypeOfTextBox = value;
            }
        }

        public bool ClipShouldAddNewLines
        {
            get
            {
                return LayeredTextBox.ClipShouldAddNewLines;
            }
            set
            {
                LayeredTextBox.ClipShouldAddNewLines = value;
            }
        }

        public LayeredTextHorizontalAlignment? HorizontalAlignment
        {
            get
            {
                return LayeredTextBox.HorizontalAlignment;
            }
            set
            {
                LayeredTextBox.HorizontalAlignment = value;
            }
        }

        public LayeredTextVerticalAlignment? VerticalAlignment
        {
            get
            {
                return LayeredTextBox.VerticalAlignment;
            }
            set
            {
                LayeredTextBox.VerticalAlignment = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Edits an image hole in place. Location and size come from the hole's normalized region,
    /// rotation is stored on the hole, and the crop region is stored on the image's edits. It
    /// cannot be moved or resized, and EndEdit does nothing.
    /// </summary>
    public class EditableImageLayer : IEditableLayer2, IEditImageLayer
    {
        #region Properties
        private IProductInputHole InputHole { get; set; }

        private LoggingHelper mLog;
        private LoggingHelper Log
        {
            get
            {
                if (mLog == null)
                {
                    mLog = new LoggingHelper(typeof(EditableImageLayer).Name);
                }
                return mLog;
            }
        }

        /// <summary>
        /// Returns null unless a hole is set, is for an image and has an input, so callers such as
        /// HasEditImage and Roi can test for null.
        /// </summary>
        private IProductInputImage ProductInputImage
        {
            get
            {
                if (InputHole != null && InputHole.IsForAnImage && InputHole.Input != null)
                    return InputHole.Input.ProductInputImage;

                return null;
            }
        }

        #endregion Properties

        /// <summary>
        /// The input is validated before the selection and sizing defaults are set.
        /// </summary>
        public EditableImageLayer(IProductInputHole hole)
        {
            InputHole = hole;
            ValidateInput();

            this.Selectability = Selectability.Selectable;
            this.Sizeability = Sizeability.RegionOfInterest;
        }

        /// <summary>
        /// Same reporting as the text layer: hole, input, image kind, then the input's product
        /// image, each failure going through LogErrAndThrow.
        /// </summary>
        private void ValidateInput()
        {
            if (InputHole == null)
            {
                Log.LogErrAndThrow
                (
                    new ArgumentNullException(),
                    "ValidateInput: IProductInputHole arg cannot be null"
                );
            }

            if (InputHole.Input == null)
            {
                Log.LogErrAndThrow
                (
                    new ArgumentNullException(),
                    "ValidateInput: ProductInputHole.Input cannot be null"
                );
            }

            if (!InputHole.IsForAnImage)
            {
                Log.LogErrAndThrow
                (
                    new ArgumentException(),
                    "ValidateInput: ProductInputHole must be for an image"
                );
            }

            if (InputHole.Input.ProductInputImage == null)
            {
                Log.LogErrAndThrow
                (
                    new InvalidCastException(),
                    "ValidateInput: ProductInputHole.Input must be a ProductInputImage"
                );
            }
        }


        #region IEditableLayer2 Members

        /// <summary>
        /// Builds a render request limited to the editor's maximum size and waits for the render
        /// queue to return the image. Failures are logged, not thrown, and null is returned, so
        /// callers must handle a null image.
        /// </summary>
        public Image GetImageForEditor(int editorMaxSize)
        {
            Image image = null;

            if (ProductInputImage != null)
            {
                IRenderable renderSource  = ProductInputImage as IRenderable;
                RenderRequest renderRequest = new RenderRequest
                (
                    "EditableImageLayer",
                    renderSource,
                    null,
                    (uint)editorMaxSize
                );

                // Asks the renderer to leave out the crop edit when drawing the preview.
                renderRequest.EditExclusions = EditNames.CropName;
                // AddAndWait blocks until the request finishes; a false result or a null image
                // both count as failure.
                var addedToQueue = RenderThread.Queue.AddAndWait(renderRequest, out image);
                if (!addedToQueue || image == null)
                {
                    Log.LogErr(string.Format("GetImageForEditor({0}) failed to render.", editorMaxSize));
                }
            }
            else
            {
                Log.LogErr("GetImageForEditor: can't render because ProductInputImage is null");
            }

            return image;
        }

        #endregion

        #region IEditableLayer Members

        /// <summary>
        /// Stored only on this object; nothing here passes it to the hole.
        /// </summary>
        public int LayerGroup
        {
            get; set;
        }

        public Movability Movability
        {
            // Editable image layers are never movable
            get { return Imaging.ImageObjects.Movability.NotMovable; }
        }

        public RenderRequest.RenderImageType RenderImageType
        {
            get { return RenderRequest.RenderImageType.ImaView; }
        }

        /// <summary>
        /// Reads and writes the edits' region of interest when the image is a ProductEdits.
        /// Otherwise the getter returns the full normalized area (0, 0, 1, 1) and the setter does
        /// nothing.
        /// </summary>
        public Roi Roi
        {
            get 
            {
                ProductEdits edits = this.ProductInputImage as ProductEdits;
                if (edits != null)
                    return edits.RegionOfInterest;

                return new Roi(0f, 0f, 1f, 1f);
            }

            set 
            {
                ProductEdits edits = this.ProductInputImage as ProductEdits;
                if (edits != null)
                    edits.RegionOfInterest = value;
            }
        }

        public Rotatability Rotatability
        {
            // Editable image layer will always report as Rotatable
            get { return  Imaging.ImageObjects.Rotatability.Rotatable; }
        }

        /// <summary>
        /// Stored directly on the hole, so changes take effect at once and EndEdit cannot undo
        /// them.
        /// </summary>
        public double RotationAngle
        {
            get { return InputHole.RotationAngle; }
            set { InputHole.RotationAngle = value; }
        }

        public RotationAngleLocationMode RotationAngleLocationMode
        {
            get { return RotationAngleLocationMode.RotateAndUseBoundingBoxLocation; }
        }

        public ScaleApplicationMode ScaleApplicationMode
        {
            get { return ScaleApplicationMode.ApplyToParentWidth; }
        }

        /// <summary>
        /// Kept on this object only; nothing here passes it to the hole or the image.
        /// </summary>
        public double ScaleFactor { get; set; }

        public Selectability Selectability { get; set; }

        public Sizeability Sizeability { get; set; }

        /// <summary>
        /// X and Y location read and write the hole's normalized region directly, with no copy to
        /// restore.
        /// </summary>
        public double XLocation
        {
            get { return InputHole.InputNormalizedRoi.XLoc; }
            set { InputHole.InputNormalizedRoi.XLoc = value; }
        }

        public double YLocation
        {
            get { return InputHole.InputNormalizedRoi.YLoc; }
            set { InputHole.InputNormalizedRoi.YLoc = value; }
        }

        /// <summary>
        /// We don't width or height, instead the ROI points to the Input. In Edit mode,
        /// we're only showing the bounds as a rectangle with NO editable bounds.
        /// </summary>
        public double ComposedHeight
        {
            // Height and width can be read from the hole's region, but setting either throws
            // NotImplementedException, so editors must not try to resize this layer.
            get { return InputHole.InputNormalizedRoi.Height; }
            set { throw new NotImplementedException(); }
        }

        public double ComposedWidth
        {
            get { return InputHole.InputNormalizedRoi.Width; }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Null means no minimum size is reported for image layers.
        /// </summary>
        public double? MinComposedHeight
        {
            get { return null; }
        }

        public double? MinComposedWidth
        {
            get { return null; }
        }

        public void EndEdit(bool bCommit)
        {
            // Nothing to commit or revert for image layers.
        }

        #endregion

        #region IEditImageLayer Members

        /// <summary>
        /// True whenever the hole currently exposes a product image; EditImage returns that same
        /// object, or null.
        /// </summary>
        public bool HasEditImage
        {
            get { return ProductInputImage != null; }
        }

        public IEditImage EditImage
        {
            get { return ProductInputImage; }
        }

        #endregion
    }
}
