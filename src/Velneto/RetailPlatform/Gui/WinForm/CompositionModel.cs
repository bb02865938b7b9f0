/*
 * Holds the ordered stack of image layers behind a composition canvas and does the geometry for
 * editing them: z-order within layer groups, selection, scale, rotation, crop regions and content
 * holes. Public methods take a layer index, check it through DoIfLayerIndexValid, change the
 * nested Layer, then notify the host through LayerChangedAction for each changed aspect and
 * through ModelChangedAction, adding ResizeRequiredAction when the primary layer is affected. Each
 * Layer calls back into the model for the canvas size, its parent layer and shared modes. Its
 * CalculatePosition writes the draw state that hit tests, limits and Draw read, so SetRenderSize
 * must come before positioning.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;

using Drawing2D = System.Drawing.Drawing2D;


namespace Velneto.RetailPlatform.Gui.WinForm
{
    /// <summary>
    /// Layer indices equal positions in _layers, and higher indices are on top: GetLayersAtPoint
    /// walks from the end of the list downward so the topmost layer is tested first. Locations and
    /// sizes are stored as fractions of the parent frame, and pixel values are derived from Width
    /// and Height.
    /// </summary>
    public class CompositionModel
    {
        /// <summary>
        /// Smallest scale a layer accepts. Layer._minScale starts at this value, and MinScale
        /// returns it whenever the scale limit mode is NotLimited, so a scale of 0 passed to a
        /// Layer constructor is raised to 0.001.
        /// </summary>
        private const double MinimumScaleValue = 0.001;

        /// <summary>
        /// Handed to each layer by AddLayer, so errors logged inside Layer methods appear under
        /// this model's logger name.
        /// </summary>
        private Logging.LoggingHelper _log = new Logging.LoggingHelper("CompositionModel");

        #region Constructor and Dispose
        /// <summary>
        /// Seeds the defaults that AddLayer copies into each new layer. Because the values are
        /// copied at insertion, changing a Default property later leaves layers already in the list
        /// untouched.
        /// </summary>
        public CompositionModel()
        {
            this.DefaultScaleApplicationMode = ScaleApplicationMode.FitProportionallyToParent;

            this.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.ApplyBeforeComposition;
            this.DefaultLocationLimitMode = ImaCompositionEditor.LocationLimitMode.NotLimited;
            this.DefaultScaleLimitMode = ImaCompositionEditor.ScaleLimitMode.LimitToMaxRenderedSize;

            // Where drop shadow values are sizes, they are fractions of the canvas width. With
            // Width 800 the 0.01 offset becomes 8 pixels, and the 135 degree angle, measured
            // clockwise from straight up in Draw, puts the shadow about 5.7 pixels right and 5.7
            // pixels down.
            this.DefaultDropShadowOpacity = 0.5f;
            this.DefaultDropShadowBlurWidth = 0.01f;
            this.DefaultDropShadowAngle = 135f;
            this.DefaultDropShadowOffset = 0.01f;
            this.DefaultDropShadowColor = Color.Black;

            // Uniform margin width as a fraction of the canvas width; with Width 800 the 0.005
            // default gives a 4 pixel band on every side when the margin is shown.
            this.DefaultSolidMarginWidth = 0.005f;
            this.DefaultSolidMarginColor = Color.White;
            // Crop bias sets where RenderLayerImage trims extra height when a margin forces a
            // crop: 0.2 removes 20 percent of the excess from the top and 80 percent from the
            // bottom.
            this.DefaultSolidMarginCropBias = 0.2f;

            // Read live by each Layer through LayerInfoProvider rather than copied into it, so
            // changing it affects existing primary layers at their next position calculation and
            // hit test.
            this.PrimaryLayerRenderOption = ImaCompositionEditor.PrimaryLayerRenderMethod.RenderAsHoleContent;

            // New layers start with a snap step of 0 and mouse-wheel snapping off; the model
            // stores and returns these per-layer values without acting on them here.
            this.DefaultRotateSnapDegrees = 0;
            this.DefaultMouseWheelRotateSnaps = false;
        }
        // implementation of dispose pattern http://msdn.microsoft.com/library/default.asp?url=/library/en-us/cpgenref/html/cpconimplementingdisposemethod.asp

        public void Dispose()
        {
            // Clears the list without disposing layer, content or shadow images; calling
            // RemoveAllLayers with disposeImages set to true first is the route that frees them.
            if (_layers != null)
            {
                _layers.Clear();
            }

            _selectedLayer = null;
            _primaryLayer = null;

            // With the host callbacks dropped, later calls on this instance still change state but
            // notify nothing.
            ModelChangedAction = null;
            LayerChangedAction = null;
            ResizeRequiredAction = null;
        }
        #endregion Constructor and Dispose

        #region Delegates and Events and Helper member functions
        /// <summary>
        /// The bool passed to ModelChangedAction is the renderNonSelected value each caller picks:
        /// mostly true when layers other than the selected one need redrawing, and false when a
        /// change touches only the selected layer or overlay state.
        /// </summary>
        public Action<bool> ModelChangedAction;
        /// <summary>
        /// Raised by RefreshVisuals ahead of ModelChangedAction when the primary layer changed, and
        /// directly by RotateFlipLayerImage for the primary, so the host can resize before it
        /// redraws.
        /// </summary>
        public Action ResizeRequiredAction;
        /// <summary>
        /// Arguments are the layer index, what changed and an extra int: the previous index for
        /// ZOrderToFront and ZOrderToBack, the previous selected hole for HoleSelected, and 0
        /// otherwise. GetChangedValues turns these into the values a handler reads.
        /// </summary>
        public Action<int, ImaCompositionEditor.LayerChangeMode, int> LayerChangedAction;

        /// <summary>
        /// Each Raise helper checks for a subscriber and invokes it synchronously, so handlers run
        /// before the mutating method continues.
        /// </summary>
        private void RaiseModelChanged(bool drawAllLayers)
        {
            if (ModelChangedAction != null)
                ModelChangedAction(drawAllLayers);
        }

        private void RaiseLayerChanged(int index, ImaCompositionEditor.LayerChangeMode whatChanged, int data = 0)
        {
            if (LayerChangedAction != null)
                LayerChangedAction(index, whatChanged, data);
        }

        private void RaiseResizeRequired()
        {
            if (ResizeRequiredAction != null)
                ResizeRequiredAction();
        }
        #endregion

        #region LayerDefaults
        /// <summary>
        /// Defaults in this region are copied into a layer once, inside AddLayer; per-layer setters
        /// such as SetLayerScaleLimitMode change them afterwards.
        /// </summary>
        public ScaleApplicationMode DefaultScaleApplicationMode { get; set; }

        public ImaCompositionEditor.ScaleLimitMode    DefaultScaleLimitMode { get; set; }

        public float DefaultDropShadowOpacity { get; set; }
        public float DefaultDropShadowBlurWidth { get; set; }
        public float DefaultDropShadowAngle { get; set; }
        public float DefaultDropShadowOffset { get; set; }
        public Color DefaultDropShadowColor { get; set; }

        public float DefaultSolidMarginCropBias { get; set; }
        public Color DefaultSolidMarginColor { get; set; }
        public float DefaultSolidMarginWidth { get; set; }

        /// <summary>
        /// Private store for the size-handle default; EnableSizeabilityHandles reads and writes it
        /// and also pushes the value to the layers already in the list.
        /// </summary>
        private bool DefaultSizeHandlesEnabled { get; set; }

        public bool DefaultMouseWheelRotateSnaps { get; set; }
        public float DefaultRotateSnapDegrees { get; set; }

        /// <summary>
        /// With ApplyAfterComposition a layer is positioned inside its parent's ChildDrawRect and
        /// picks up the parent's rotation and offset; ApplyBeforeComposition positions it against
        /// the whole canvas.
        /// </summary>
        public ImaCompositionEditor.PrimaryLayerRoiTreatment DefaultPrimaryLayerRoiTreatment { get; set; }

        public ImaCompositionEditor.LocationLimitMode DefaultLocationLimitMode { get; set; }

        public ImaCompositionEditor.PrimaryLayerRenderMethod PrimaryLayerRenderOption { get; set; }
        #endregion

        #region this section converted from the public area of ImaCompositionEditor
        /// <summary>
        /// Setting this pushes the new size to every layer now in the list and keeps it for layers
        /// added later. CornerHitTest multiplies it by HighlightScaleFactor to size the corner grab
        /// zones.
        /// </summary>
        private int _sizeHandleDimension = ImaCompositionEditor.DefaultSizeHandleDimension;
        public int SizeHandleDimension
        {
            get { return _sizeHandleDimension; }
            set
            {
                _sizeHandleDimension = value;
                foreach (Layer li in _layers)
                    li.SizeHandleDimension = value;
            }
        }

        /// <summary>
        /// Write-only. The value is kept here for layers added later and pushed to all current
        /// layers, where it scales corner zones, highlight pens and margin widths.
        /// </summary>
        private double _defaultHighlightScaleFactor = 1.0D;
        public double HighlightScaleFactor
        {
            set
            {
                _defaultHighlightScaleFactor = value;
                foreach (Layer li in _layers)
                    li.HighlightScaleFactor = value;
            }
        }

        /// <summary>
        /// Canvas size in pixels. Layer fractions are turned into pixels with these values, and
        /// ConstrainLayerToContainRegion and MoveLayerToCenter divide by them, so while they are 0
        /// those floating-point divisions give infinity or NaN instead of throwing.
        /// </summary>
        public int Height { get; set; }

        public int Width { get; set; }

        /// <summary>
        /// Only stores the size: no event is raised and no layer position is recomputed until the
        /// next CalculateLayerPosition or Draw.
        /// </summary>
        public void SetRenderSize(int width, int height)
        {

            this.Width = width;
            this.Height = height;
        }

        // active corner ability (for example; if there is a TwoUp, then we need to disable corners on layers that are movable for both layers)
        private ImaCompositionEditor.LayerCorners _activeLayerCorners = ImaCompositionEditor.LayerCorners.All;
        /// <summary>
        /// Bit mask read by CornerHitTest in each layer; a corner whose flag is cleared never
        /// reports a grab corner. Setting it raises ModelChanged(false), the value callers use when
        /// non-selected layers need no redraw.
        /// </summary>
        public ImaCompositionEditor.LayerCorners ActiveLayerCorners
        {
            get { return _activeLayerCorners; }
            set 
            { 
                _activeLayerCorners = value;
                RaiseModelChanged(false);
            }
        }

        private float _hilightWidth = 3.0f;
        /// <summary>
        /// Set highlight border width for layers and pass it off to bitmap if there is one
        /// </summary>
        public float HighlightWidth
        {
            get { return _hilightWidth; }
            // Values of zero or below are replaced by 1, so setting 0 or -2 both leave a 1 pixel
            // width. RenderLayerImage multiplies this by the layer's HighlightScaleFactor for
            // outline pens and by 8 for the hole resize dots.
            set
            {
                _hilightWidth = value;
                if (_hilightWidth <= 0.0f)
                    _hilightWidth = 1.0f;
                RaiseModelChanged(false);
            }
        }

        #endregion

        #region this section converted from the private area of ImaCompositionEditor
        /// <summary>
        /// The shorter RefreshVisuals overloads default to redrawing all layers with no resize
        /// request.
        /// </summary>
        private void RefreshVisuals()
        {
            RefreshVisuals(true, false);
        }
        private void RefreshVisuals(bool renderNonSelected)
        {
            RefreshVisuals(renderNonSelected, false);
        }
        /// <summary>
        /// The resize notice goes out before the redraw notice, so a host that resizes on
        /// ResizeRequiredAction redraws at the new size.
        /// </summary>
        private void RefreshVisuals(bool renderNonSelected, bool resizeRequired)
        {
            if (resizeRequired)
            {
                // Should fire a resize if the primary needs resizing.
                RaiseResizeRequired();
            }

            RaiseModelChanged(renderNonSelected);
        }
        #endregion

        #region CompositionModel Model - encapsulation of the model functionality
        // Layer management
        internal List<Layer> Layers { get { return _layers; } }

        /// <summary>
        /// Ordered bottom to top. Each entry's Index must match its position, and SetLayerIndices
        /// restores this after each insert, removal and reorder made here. LayerGroup values stay
        /// in ascending runs, because AddLayer inserts at the end of the layer's group and the move
        /// methods stop at group boundaries.
        /// </summary>
        private List<Layer> _layers = new List<Layer>();

        /// <summary>
        /// Recomputed by SetLayerIndices as the topmost border layer, or as the bottom layer when
        /// there is no border. The PrimaryLayer setter replaces the reference without touching any
        /// IsPrimary flag, and the next SetLayerIndices overwrites it.
        /// </summary>
        private Layer _primaryLayer;
        private Layer _selectedLayer;

        #region Primary Layer
        public Layer PrimaryLayer
        {
            get
            {
                return _primaryLayer;
            }
            set
            {
                _primaryLayer = value;
            }
        }
        #endregion // Primary Layer

        #region Selected Layer
        public Layer SelectedLayer
        {
            get { return _selectedLayer; }
            set
            {
                // Assigns without raising ModelChanged or Selected; SelectLayer,
                // SelectedLayerIndex and SelectNoLayer are the paths that notify the host.
                _selectedLayer = value;
            }
        }
        #endregion

        #region Layer Management
        /// <summary>
        /// Finds the border layer that frames a layer. The bottom layer and border layers look
        /// upward and get the nearest border above, or null. Other layers look downward, stop
        /// before index 0, and fall back to the bottom layer. With [background 0, photo 1, frame
        /// border 2, sticker 3], the sticker gets the frame, the photo gets the background, the
        /// background gets the frame and the frame gets null. Index values must be current.
        /// </summary>
        public Layer GetLayerParent(Layer childLayer)
        {
            Layer l = null;

            // if child is top-most layer or is a border, look upward
            if (childLayer.Index == 0 || childLayer.IsBorder)
            {
                bool bFound = false;
                int i;
                for (i = childLayer.Index + 1; i < _layers.Count; i++)
                {
                    if (_layers[i].IsBorder)
                    {
                        bFound = true;
                        break;
                    }
                }
                if (bFound)
                    l = _layers[i];
            }
            else // look downward for nearest border layer
            {
                bool bFound = false;
                int i;
                for (i = childLayer.Index - 1; i > 0; i--)
                {
                    if (_layers[i].IsBorder)
                    {
                        bFound = true;
                        break;
                    }
                }
                if (bFound)
                    l = _layers[i];
                else
                    l = _layers[0];
            }

            return l;
        }

        /// <summary>
        /// Walks from the top down and stops at the first border layer. With no border the loop
        /// runs out at index 0 and returns the bottom layer, and with an empty list it returns
        /// null: [A, B border, C] gives B, and [A, B, C] gives A.
        /// </summary>
        private Layer CalculatePrimaryLayer()
        {
            Layer primary = null;

            for (int i = _layers.Count - 1; i >= 0; i--)
            {
                primary = _layers[i];

                if (primary.IsBorder)
                    break;
            }

            return primary;
        }

        /// <summary>
        /// Run after any change to list order. IsPrimary is cleared on each layer before the new
        /// primary is flagged, which leaves exactly one flagged layer when the list is non-empty
        /// and none when it is empty.
        /// </summary>
        private void SetLayerIndices()
        {
            _primaryLayer = CalculatePrimaryLayer();

            for (int i = 0; i < _layers.Count; i++)
            {
                _layers[i].IsPrimary = false;
                _layers[i].Index = i;
            }

            if (_primaryLayer != null)
                _primaryLayer.IsPrimary = true;
        }
        #endregion Layer Management

        #region Layer Management
        /// <summary>
        /// Central index guard. An index below 0, or at or past the count, is logged with the
        /// caller's method name and the action is not run. Callers capture their result variables
        /// in the lambda, so an invalid index makes them return whatever default they set before
        /// the call.
        /// </summary>
        public void DoIfLayerIndexValid(int index, string methodName, Action<Layer> validAction)
        {
            if (index < 0)
            {
                _log.LogErr("Invalid index passed to {0}; index={1}", methodName, index);
                return;
            }

            if (index >= _layers.Count)
            {
                _log.LogErr("Invalid index passed to {0}; index={1}; max={2}", methodName, index, _layers.Count - 1);
                return;
            }

            Layer li = _layers[index];

            if (validAction != null && li != null)
                validAction(li);

        }
        #endregion

        #region Layer Selection
        public int SelectedLayerIndex
        {
            get
            {
                // Reads the Index stored on the selected layer, so it is only correct once
                // SetLayerIndices has run after the last reorder; -1 means nothing is selected.
                int newIndex = -1;
                if (_selectedLayer != null)
                    newIndex = _selectedLayer.Index;

                return newIndex;
            }
            // An index below 0, past the end, or naming a NotSelectable layer clears the selection
            // rather than leaving it as it was. Hidden layers are not checked here and can be
            // selected.
            set
            {
                // -1 is kosher for indicating that no layer is selected
                if (value < 0)
                {
                    SelectLayer(null);
                }
                else if (value >= _layers.Count)
                {
                    SelectLayer(null);
                }
                else if (_layers[value].Selectability == Selectability.NotSelectable)
                {
                    SelectLayer(null);
                }
                else
                    SelectLayer(_layers[value]);
            }
        }
        #endregion
        #endregion CompositionModel Model

        #region model mutation methods
        /// <summary>
        /// Core insertion behind every public AddLayer overload. It copies model defaults onto the
        /// layer, inserts it at the end of its group, recomputes indices and the primary, redraws,
        /// positions it, clamps its scale and raises Added, then returns the insertion index. The
        /// image checks run before the try, so a bad image throws to the caller with the list
        /// untouched; exceptions after that are caught here and the index reached so far is
        /// returned.
        /// </summary>
        private int AddLayer(Layer li, ScaleApplicationMode? defaultScaleApplicationMode = null)
        {
            // make sure images are sane
            CheckImage(li.Image, "Layer");
            CheckImage(li.ContentImage, "Content");

            // If the new layer has no layergroup attribute, then put it at the end of the list;
            // otherwise, put it at the end of its group.
            int i = 0;

            try
            {
                li.LoggingHelper = _log;
                // Must be set before SetLayerIndices and CalculateLayerPosition below, because
                // Layer reads the canvas size, its parent and the render option through this
                // reference.
                li.LayerInfoProvider = this;

                li.SizeHandleDimension = SizeHandleDimension;
                li.HighlightScaleFactor = _defaultHighlightScaleFactor;
                li.SizeHandlesEnabled = DefaultSizeHandlesEnabled;
                li.RotateSnapDegrees = DefaultRotateSnapDegrees;
                li.MouseWheelRotateSnaps = DefaultMouseWheelRotateSnaps;
                li.ScaleLimitMode = DefaultScaleLimitMode;

                // Scale mode precedence: an IEditableLayer tag's own mode, then the overload's
                // argument, then the model default. The width/height overloads pass FitContainRect
                // here, which also overrides the FitProportionallyToParent field default left by
                // the 17-argument Layer constructor.
                li.ScaleApplicationMode = 
                    (li.Tag is IEditableLayer) 
                        ? ((IEditableLayer)li.Tag).ScaleApplicationMode
                        : defaultScaleApplicationMode ?? DefaultScaleApplicationMode;

                li.PrimaryLayerRoiTreatment = DefaultPrimaryLayerRoiTreatment;
                li.LocationLimitMode = DefaultLocationLimitMode;

                li.DropShadowOpacity = DefaultDropShadowOpacity;
                li.DropShadowAngle = DefaultDropShadowAngle;
                li.DropShadowOffset = DefaultDropShadowOffset;
                li.DropShadowColor = DefaultDropShadowColor;
                li.DropShadowBlurWidth = DefaultDropShadowBlurWidth;

                li.SolidMarginCropBias = DefaultSolidMarginCropBias;
                li.SolidMarginUniformWidth = DefaultSolidMarginWidth;
                // A new layer starts with a uniform margin and all four side widths at zero,
                // whatever its constructor set.
                li.SolidMarginUseUniformWidth = true;
                li.SolidMarginLeftWidth = 0.0f;
                li.SolidMarginRightWidth = 0.0f;
                li.SolidMarginTopWidth = 0.0f;
                li.SolidMarginBottomWidth = 0.0f;
                li.SolidMarginColor = DefaultSolidMarginColor;

                // Finds the first layer whose group is greater than the new one and inserts there,
                // so a new layer lands above all layers of the same or a lower group. Groups [0,
                // 0, 1, 2] with a new group-1 layer give i = 3; an empty list gives 0.
                if (_layers.Count > 0)
                    for (; i < _layers.Count; i++)
                        if (_layers[i].LayerGroup > li.LayerGroup)
                            break;

                _layers.Insert(i, li);
                // Indices and IsPrimary must be current before the refresh, because the resize
                // decision reads li.IsPrimary.
                SetLayerIndices();

                // True for this because we've created and inserted a new layer - we really
                // need to draw it and need to honor the layer value. "Soft" resize is 
                // recalculating the primary layer and scales for all currently loaded layers.
                RefreshVisuals(true, li.IsPrimary);
                // Positioning after the redraw notice also updates the layer's effective maximum
                // scale, which MaxScale reads in the clamps below.
                CalculateLayerPosition(li);

                // If we're not using fixed scale rectangles
                if (li.ScaleApplicationMode != ScaleApplicationMode.FitContainRect)
                {
                    // make sure a little layer doesn't fall outside of min scale
                    if (li.Scale > li.MaxScale)
                    {
                        li.Scale = li.MaxScale;
                        RaiseLayerChanged(i, ImaCompositionEditor.LayerChangeMode.Scale);
                    }
                    if (li.Scale < li.MinScale)
                    {
                        li.Scale = li.MinScale;
                        RaiseLayerChanged(i, ImaCompositionEditor.LayerChangeMode.Scale);
                    }
                }

                // Read after the insertion has already reindexed the list, so the extra Selected
                // event fires only when an Added handler changes the selection.
                int oldIndex = SelectedLayerIndex;
                RaiseLayerChanged(i, ImaCompositionEditor.LayerChangeMode.Added);
                if (SelectedLayerIndex != oldIndex)
                    RaiseLayerChanged(SelectedLayerIndex, ImaCompositionEditor.LayerChangeMode.Selected);
            }
            catch
            {
            }

            return i;
        }

        /// <summary>
        /// Accepts null. Reading Height and Width of a disposed GDI+ image throws, which is
        /// reported as an invalid image; the dimension test then throws with the description and
        /// both values in the message.
        /// </summary>
        private static void CheckImage(Image imageToCheck, string imageDescription)
        {
            if (imageToCheck == null)
                return;

            int height = 0;
            int width = 0;
            try
            {
                height = imageToCheck.Height;
                width = imageToCheck.Width;
            }
            catch
            {
                throw new Exception(string.Format("{0} Image is invalid -- could not get dimensions; disposed?", imageDescription));
            }

            if (height <= 0 && width <= 0)
                throw new Exception(string.Format("{0} Image is invalid: Height={1}; Width={2}", imageDescription, height, width));
        }

        /// <summary>
        /// Nulls the caller's variable through ref and swallows exceptions from Dispose. Callers
        /// that pass a local copy of a layer property leave that property holding the disposed
        /// image, and they replace the property or drop the layer right after.
        /// </summary>
        private static void DisposeImage(ref Image img)
        {
            if (img == null)
                return;

            try
            {
                img.Dispose();
            }
            catch
            {
            }

            img = null;
        }

        /// <summary>
        /// Reports each direction in which a normalized ROI still has room inside the 0 to 1 image
        /// square. ROI (0, 0.2, 0.5, 0.5) gives RoiRight, RoiUp and RoiDown but not RoiLeft,
        /// because X is already 0.
        /// </summary>
        private static ImaCompositionEditor.RoiPanDirection CanPanRoi(RectangleF roi)
        {
            ImaCompositionEditor.RoiPanDirection canPan = ImaCompositionEditor.RoiPanDirection.None;

            if (roi.X > 0)
                canPan |= ImaCompositionEditor.RoiPanDirection.RoiLeft;

            if (roi.X + roi.Width < 1.0f)
                canPan |= ImaCompositionEditor.RoiPanDirection.RoiRight;

            if (roi.Y > 0)
                canPan |= ImaCompositionEditor.RoiPanDirection.RoiUp;

            if (roi.Y + roi.Height < 1.0f)
                canPan |= ImaCompositionEditor.RoiPanDirection.RoiDown;

            return canPan;
        }

        /// <summary>
        /// Moves the ROI by a fraction of its own size without clamping; callers pass the result
        /// through CheckRoi. Width 0.5 and panFactor 0.1 step X by 0.05, and flags for opposite
        /// directions cancel out.
        /// </summary>
        private static RectangleF PanRoi(ImaCompositionEditor.RoiPanDirection direction, float panFactor, RectangleF roi)
        {
            float dY = roi.Height * panFactor;
            float dX = roi.Width * panFactor;

            float x = roi.X;
            float y = roi.Y;

            if ((direction & ImaCompositionEditor.RoiPanDirection.RoiDown) != 0)
                y += dY;
            if ((direction & ImaCompositionEditor.RoiPanDirection.RoiUp) != 0)
                y -= dY;
            if ((direction & ImaCompositionEditor.RoiPanDirection.RoiRight) != 0)
                x += dX;
            if ((direction & ImaCompositionEditor.RoiPanDirection.RoiLeft) != 0)
                x -= dX;

            RectangleF newRoi = new RectangleF();
            newRoi.X = x;
            newRoi.Y = y;
            newRoi.Width = roi.Width;
            newRoi.Height = roi.Height;

            return newRoi;
        }

        /// <summary>
        /// Normalizes an ROI so it fits the unit square, is not too small and stays on the image. A
        /// side above 1 shrinks both sides by one factor about the centre: (-0.1, -0.1, 0.6, 1.2)
        /// becomes height 1 and width 0.5 with x -0.05 and y 0. The larger side is then raised to
        /// minimumWH if below it, again about the centre. Finally X and Y are shifted inside 0 to
        /// 1, turning the example into (0, 0, 0.5, 1).
        /// </summary>
        public static RectangleF CheckRoi(float x, float y, float width, float height, float minimumWH)
        {
            // keep it on the plane, adjusting within extents of roi once limit exceeded
            if (height > 1.0f)
            {
                float factor = 1.0f / height;
                float dim = height - 1.0f;
                height = 1.0f;
                float wDim = width;
                width = width * factor;
                wDim -= width;
                x += wDim / 2.0f;
                y += dim / 2.0f;
            }
            // Runs after the height step, so after both steps each side is at most 1 and the
            // aspect ratio is kept.
            if (width > 1.0f)
            {
                float factor = 1.0f / width;
                float dim = width - 1.0f;
                width = 1.0f;
                float hDim = height;
                height = height * factor;
                hDim -= height;
                x += dim / 2.0f;
                y += hDim / 2.0f;
            }

            // keep it from getting too small
            if (width > height)
            {
                // Only the larger side is compared with minimumWH: width 0.04, height 0.02 and
                // minimum 0.05 scale by 1.25 to 0.05 by 0.025, moving x back 0.005 and y back
                // 0.0025 so the centre stays put.
                if (width < minimumWH)
                {
                    float factor = minimumWH / width;
                    float dim = width - minimumWH;
                    width = minimumWH;
                    float dim2 = height;
                    height = height * factor;
                    dim2 -= height;
                    x += dim / 2.0f;
                    y += dim2 / 2.0f;
                }
            }
            else
            {
                if (height < minimumWH)
                {
                    float factor = minimumWH / height;
                    float dim = height - minimumWH;
                    height = minimumWH;
                    float dim2 = width;
                    width = width * factor;
                    dim2 -= width;
                    x += dim2 / 2.0f;
                    y += dim / 2.0f;
                }
            }

            // keep who in who roi 
            if (x < 0)
                x = 0;
            if (y < 0)
                y = 0;
            // Right and bottom are clamped after left and top, so with each side at most 1 the
            // result lies inside the unit square.
            if (x + width > 1.0f)
                x = 1.0f - width;
            if (y + height > 1.0f)
                y = 1.0f - height;

            return new RectangleF(x, y, width, height);
        }
        #endregion

        #region Layer Addition
        /// <summary>
        /// Width/height overload: builds the layer with the 17-argument constructor at scale 1 and
        /// asks AddLayer for FitContainRect, so W and H, as fractions of the parent, size it rather
        /// than Scale.
        /// </summary>
        public int AddLayer
        (
              Image image
            , object tag
            , double x
            , double y
            , double w
            , double h
            , double? minW
            , double? minH
            , double angle
            , int layergroup
            , Selectability selectability
            , Rotatability rotatability
            , Movability movability
            , Sizeability sizeability
            , RotationAngleLocationMode rotationAngleLocationMode
            , bool isBorder
        )
        {
            Layer li = new Layer
            (
                image
                , tag
                , x
                , y
                , w
                , h
                , minW
                , minH
                , 1.0d
                , angle
                , layergroup
                , selectability
                , rotatability
                , movability
                , sizeability
                , rotationAngleLocationMode
                , isBorder
            );
            int index = AddLayer(li, ScaleApplicationMode.FitContainRect);
            return index;
        }
        /// <summary>
        /// Same as the overload above but through the constructor that sets FitContainRect itself
        /// and starts Scale at 0, which the Scale setter raises to the minimum;
        /// RotationAngleLocationMode keeps its enum default.
        /// </summary>
        public int AddLayer
        (
              Image image
            , object tag
            , double x
            , double y
            , double w
            , double h
            , double? minW
            , double? minH
            , double angle
            , int layergroup
            , Selectability selectability
            , Rotatability rotatability
            , Movability movability
            , Sizeability sizeability
            , bool isBorder
        )
        {
            Layer li = new Layer
            (
                image
                , tag
                , x
                , y
                , w
                , h
                , minW
                , minH
                , angle
                , layergroup
                , selectability
                , rotatability
                , movability
                , sizeability
                , isBorder
            );
            int index = AddLayer(li, ScaleApplicationMode.FitContainRect);
            return index;
        }

        /// <summary>
        /// Scale-based overload: W and H are 0 and there are no minimum sizes, so the layer is
        /// sized by Scale under the model's default scale mode unless the tag is an IEditableLayer.
        /// </summary>
        public int AddLayer(
                  Image image
                , object tag
                , double x
                , double y
                , double scale
                , double angle
                , int layergroup
                , Selectability selectability
                , Rotatability rotatability
                , Movability movability
                , Sizeability sizeability
                , RotationAngleLocationMode rotationAngleLocationMode
                , bool isBorder
        )
        {
            Layer li = new Layer
            (
                image
                , tag
                , x
                , y
                , 0
                , 0
                , null
                , null
                , scale
                , angle
                , layergroup
                , selectability
                , rotatability
                , movability
                , sizeability
                , rotationAngleLocationMode
                , isBorder
            );
            int index = AddLayer(li);
            return index;
        }
        /// <summary>
        /// Builds the layer from the tag's location, sizes, scale, angle, group and abilities, and
        /// takes its crop from tag.Roi; AddLayer then uses the tag's own scale mode.
        /// </summary>
        public int AddLayer(
            Image image
            , IEditableLayer tag
        )
        {
            Layer li = new Layer(image, tag, false);
            li.Roi = tag.Roi.ToRectangleF();

            int index = AddLayer(li);
            return index;
        }

        /// <summary>
        /// Forwards with isBorder false; the next overload supplies RotateBeforeTranslate.
        /// </summary>
        public int AddLayer
        (
              Image image
            , object tag
            , double x
            , double y
            , double scale
            , double angle
            , int layergroup
            , Selectability selectability
            , Rotatability rotatability
            , Movability movability
            , Sizeability sizeability
        )
        {
            int index = AddLayer(image, tag, x, y, scale, angle, layergroup, selectability, rotatability, movability, sizeability, false);
            return index;
        }
        /// <summary>
        /// Full scale-based overload behind the floating, foreground, background and border
        /// helpers; these layers are rotated before they are translated.
        /// </summary>
        public int AddLayer
        (
              Image image
            , object tag
            , double x
            , double y
            , double scale
            , double angle
            , int layergroup
            , Selectability selectability
            , Rotatability rotatability
            , Movability movability
            , Sizeability sizeability
            , bool isBorder
        )
        {
            Layer li = new Layer
            (
                image
                , tag
                , x
                , y
                , 0
                , 0
                , null
                , null
                , scale
                , angle
                , layergroup
                , selectability
                , rotatability
                , movability
                , sizeability
                , RotationAngleLocationMode.RotateBeforeTranslate
                , isBorder
            );
            int index = AddLayer(li);
            return index;
        }
        #endregion

        #region Layer Removal
        /// <summary>
        /// Removes a layer in a fixed order: optionally disposes its image and content, disposes
        /// the generated shadow, raises Removed while the layer is still at index, then removes it,
        /// detaches it from the model and reindexes. If it was selected, the selection is cleared
        /// and, with preserveSelection, moves to the next selectable layer below, wrapping to the
        /// top. Removing the primary asks the host to resize.
        /// </summary>
        public void RemoveLayer(int index, bool preserveSelection, bool disposeImage, bool raiseRemoveEvent)
        {
            DoIfLayerIndexValid(index, "RemoveLayer", (removedLayer) =>
            {
                bool wasPrimary = removedLayer.IsPrimary;
                bool wasSelected = index == SelectedLayerIndex;

                // get rid of his old image - first layer
                if (disposeImage)
                {
                    Image img = removedLayer.Image;
                    DisposeImage(ref img);

                    // dispose of content image if there is one
                    img = removedLayer.ContentImage;
                    DisposeImage(ref img);
                }

                // dispose of generatedDropShadow image if there is one
                Image img1 = removedLayer.DropShadowImage;
                DisposeImage(ref img1);

                if (raiseRemoveEvent)
                    RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Removed);

                _layers.RemoveAt(index);
                // Once detached, the removed Layer can no longer resolve a parent or the canvas
                // size through the model.
                removedLayer.LayerInfoProvider = null;
                SetLayerIndices();

                // select nothing if what was selected was removed
                if (wasSelected)
                {
                    SelectLayer(null);

                    // if preserveSelection is true, the newly removed layer, the new one occupying
                    // the slot will be the selected layer -- otherwise all layers will be unselected
                    if (preserveSelection)
                        SelectNextLayerBack(true);     // select the next lower layer (wrapping to front)
                }

                RefreshVisuals(true, wasPrimary);
            });
        }
        #endregion

        #region Layer Addition - "cutout" or "ring" layers
        /// <summary>
        /// Adds a fixed border layer at the origin with scale 1: selectable but not movable,
        /// rotatable or sizeable. The holes go into a new list of clones, so later edits to the
        /// caller's list do not reach the layer. They are assigned only after AddLayer has set
        /// LayerInfoProvider, which SetHoleDrawRoi reads for angled holes. As a border it becomes
        /// the primary when it is the topmost border.
        /// </summary>
        public int AddBorderLayer
        (
              Image image
            , List<ImaCompositionEditor.HoleInfo> holes
            , object tag
            , int layergroup
            , Image content
            , RectangleF contentRoi
        )
        {
            int layerIndex = AddLayer
            (
                  image
                , tag
                , 0
                , 0
                , 1
                , 0
                , layergroup
                , Selectability.MaySelect
                , Rotatability.NotRotatable
                , Movability.NotMovable
                , Sizeability.NotSizeable
                , true
            );

            // Add the new border layer
            Layer layer = _layers[layerIndex];

            List<ImaCompositionEditor.HoleInfo> holesClone = new List<ImaCompositionEditor.HoleInfo>();
            foreach (ImaCompositionEditor.HoleInfo hole in holes)
                holesClone.Add(hole.Clone());

            layer.Holes = holesClone;
            layer.ContentImage = content;
            layer.ContentRoi = contentRoi;

            RefreshVisuals();

            return layerIndex;
        }
        /// <summary>
        /// Builds holes from parallel arrays; holeAngles needs at least as many entries as holes,
        /// or the loop throws IndexOutOfRangeException.
        /// </summary>
        public int AddBorderLayer
        (
              Image image
            , RectangleF[] holes
            , double[] holeAngles
            , object tag
            , int layergroup
            , Image content
            , RectangleF contentRoi
        )
        {
            int layerIndex = AddLayer
            (
                  image
                , tag
                , 0
                , 0
                , 1
                , 0
                , layergroup
                , Selectability.MaySelect
                , Rotatability.NotRotatable
                , Movability.NotMovable
                , Sizeability.NotSizeable
                , true
            );

            // Add the new border layer
            Layer layer = _layers[layerIndex];

            List<ImaCompositionEditor.HoleInfo> holesClone = new List<ImaCompositionEditor.HoleInfo>();
            for ( int i = 0; i < holes.Length; i++ )
                holesClone.Add(new ImaCompositionEditor.HoleInfo ( holes[i], holeAngles[i], i ));

            layer.Holes = holesClone;
            layer.ContentImage = content;
            layer.ContentRoi = contentRoi;

            RefreshVisuals();

            return layerIndex;
        }

        /// <summary>
        /// Angle-free variant. With an empty array the layer gets an empty hole list, so
        /// GetLayerSelectedContentHole reports -1 for it.
        /// </summary>
        public int AddBorderLayer
        (
              Image image
            , RectangleF[] holes
            , object tag
            , int layergroup
            , Image content
            , RectangleF contentRoi
        )
        {
            int layerIndex = AddLayer
            (
                  image
                , tag
                , 0
                , 0
                , 1
                , 0
                , layergroup
                , Selectability.MaySelect
                , Rotatability.NotRotatable
                , Movability.NotMovable
                , Sizeability.NotSizeable
                , true
            );

            // Add the new border layer
            Layer layer = _layers[layerIndex];

            var holeInfos = new List<ImaCompositionEditor.HoleInfo>();
            for (int i = 0; i < holes.Length; i++)
                holeInfos.Add(new ImaCompositionEditor.HoleInfo(holes[i], i));

            layer.Holes = holeInfos;
            layer.ContentImage = content;
            layer.ContentRoi = contentRoi;

            RefreshVisuals();

            return layerIndex;
        }

        /// <summary>
        /// Single-hole variant; the hole list holds exactly one entry built from the rectangle.
        /// </summary>
        public int AddBorderLayer
        (
              Image image
            , RectangleF hole
            , object tag
            , int layergroup
            , Image content
            , RectangleF contentRoi
        )
        {
            int layerIndex = AddLayer
            (
                  image
                , tag
                , 0
                , 0
                , 1
                , 0
                , layergroup
                , Selectability.MaySelect
                , Rotatability.NotRotatable
                , Movability.NotMovable
                , Sizeability.NotSizeable
                , true
            );

            // Secondary layer(Border)
            Layer layer = _layers[layerIndex];

            List<ImaCompositionEditor.HoleInfo> holes = new List<ImaCompositionEditor.HoleInfo>();
            holes.Add(new ImaCompositionEditor.HoleInfo(hole));

            layer.Holes = holes;
            layer.ContentImage = content;
            layer.ContentRoi = contentRoi;

            RefreshVisuals();

            return layerIndex;
        }
        #endregion

        #region Layer Addition - Floating, Foreground and Background Layers
        /// <summary>
        /// A fully interactive layer, selectable, movable, rotatable and sizeable, placed by X, Y
        /// and Scale.
        /// </summary>
        public int AddFloatingLayer
        (
                  Image image
                , object tag
                , double x
                , double y
                , double scale
                , double angle
                , int layergroup
        )
        {
            int layerIndex = AddLayer
            (
                  image
                , tag
                , x
                , y
                , scale
                , angle
                , layergroup
                , Selectability.MaySelect
                , Rotatability.Rotatable
                , Movability.Movable
                , Sizeability.Sizeable
                , false
            );
            return layerIndex;
        }

        /// <summary>
        /// Fixed decoration in the caller's group. It is not selectable, so SelectedLayerIndex, the
        /// next/previous selection walks and click selection pass over it.
        /// </summary>
        public int AddForegroundLayer
        (
                  Image image
                , object tag
                , double x
                , double y
                , double scale
                , double angle
                , int layergroup
        )
        {
            return AddLayer
            (
                  image
                , tag
                , x
                , y
                , scale
                , angle
                , layergroup
                , Selectability.NotSelectable
                , Rotatability.NotRotatable
                , Movability.NotMovable
                , Sizeability.NotSizeable
                , false
                );
        }

        /// <summary>
        /// Uses group 0, so it is inserted after existing group-0 layers and below every layer of a
        /// higher group.
        /// </summary>
        public int AddBackgroundLayer
        (
                  Image image
                , object tag
                , double x
                , double y
                , double scale
                , double angle
        )
        {
            return AddLayer
            (
                  image
                , tag
                , x
                , y
                , scale
                , angle
                , 0
                , Selectability.NotSelectable
                , Rotatability.NotRotatable
                , Movability.NotMovable
                , Sizeability.NotSizeable
                , false
                );
        }
        #endregion // Layer Addition - Different Flavors

        #region Layer Maintenance (removal, visibility, etc.)
        /// <summary>
        /// Removes from the top down so each removal leaves the indices of the remaining layers
        /// unchanged. Selection is not preserved, and raiseEvents decides whether a Removed event
        /// fires for each layer.
        /// </summary>
        public void RemoveAllLayers(bool disposeImages, bool raiseEvents)
        {
            while (_layers.Count > 0)
            {
                RemoveLayer(_layers.Count - 1, false, disposeImages, raiseEvents);
            }
        }

        /// <summary>
        /// Hidden equal to visible means the requested state differs from the current one, and only
        /// then is anything done: the flag flips, a selected layer is deselected, and a full redraw
        /// is requested.
        /// </summary>
        public void SetLayerVisibility(int index, bool visible)
        {
            DoIfLayerIndexValid(index, "SetLayerVisibility", (layer) =>
            {
                if (layer.Hidden == visible)
                {  // layer visibility changed
                    layer.Hidden = !visible;

                    if (layer == _selectedLayer)        // deselect layer if being hidden
                        SelectLayer(null);

                    RaiseModelChanged(true);
                }
            });
        }

        /// <summary>
        /// Passing true suppresses this layer's bounds outline in RenderLayerImage; ModelChanged
        /// asks for a full redraw unless the layer is the selected one.
        /// </summary>
        public void DisableLayerBoundsHilight(int index, bool highlight)
        {
            DoIfLayerIndexValid(index, "DisableLayerBoundsHilight", (layer) =>
                {
                    layer.DisableBoundsHilight(highlight);
                    RaiseModelChanged(layer.Index != SelectedLayerIndex);
                });
        }

        /// <summary>
        /// Clears the outline colour only; a background colour set by the two-colour
        /// EnableLayerBoundsHighlight stays and is still drawn.
        /// </summary>
        public void DisableLayerBoundsHilight(int index)
        {
            DoIfLayerIndexValid(index, "DisableLayerBoundsHilight", (layer) =>
            {
                layer.DisableBoundsHilight();
                RaiseModelChanged(layer.Index != SelectedLayerIndex);
            });
        }

        /// <summary>
        /// Sets a single outline colour and clears any background colour, so only the styled pen is
        /// drawn.
        /// </summary>
        public void EnableLayerBoundsHighlight
        (
              int index
            , Color boundsHighlightColor
            , Drawing2D.DashStyle boundsHighlightDashStyle
            , float[] boundsHighlightDashPattern
        )
        {
            DoIfLayerIndexValid(index, "EnableLayerBoundsHighlight", (layer) =>
            {
                layer.EnableBoundsHighlight(boundsHighlightColor, boundsHighlightDashStyle, boundsHighlightDashPattern);
                RaiseModelChanged(layer.Index != this.SelectedLayerIndex);
            });
        }

        /// <summary>
        /// Two-colour form: RenderLayerImage draws a solid background pen first and the styled pen
        /// over it, so the dash gaps show the background colour.
        /// </summary>
        public void EnableLayerBoundsHighlight
        (
              int index
            , Color boundsHighlightColor
            , Color boundsHighlightBckgndColor
            , Drawing2D.DashStyle boundsHighlightDashStyle
            , float[] boundsHighlightDashPattern
        )
        {
            DoIfLayerIndexValid(index, "EnableLayerBoundsHighlight", (layer) =>
            {
                layer.EnableBoundsHighlight(boundsHighlightColor, boundsHighlightBckgndColor, boundsHighlightDashStyle, boundsHighlightDashPattern);
                RaiseModelChanged(layer.Index != this.SelectedLayerIndex);
            });
        }

        /// <summary>
        /// Pans the layer's crop, clamps it with CheckRoi and reports both RoiXY and RoiWH, since
        /// clamping can change the size as well. Returns true for any valid index, even when the
        /// clamp leaves the ROI where it was.
        /// </summary>
        public bool PanLayerRoi(int index, ImaCompositionEditor.RoiPanDirection direction, float panFactor, float minimumLayerRoiWH)
        {
            bool didSomething = false;

            DoIfLayerIndexValid(index, "PanLayerRoi", (layer) =>
            {
                RectangleF roi = PanRoi(direction, panFactor, layer.Roi);

                didSomething = true;

                RectangleF newRoi = CheckRoi(roi.X, roi.Y, roi.Width, roi.Height, minimumLayerRoiWH);
                layer.Roi = newRoi;
                RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.RoiXY);
                RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.RoiWH);

                RefreshVisuals(false, layer.IsPrimary);
            });

            return didSomething;
        }

        /// <summary>
        /// Zooming out widens the crop by zoomFactor about its centre: (0.25, 0.25, 0.5, 0.5) with
        /// 1.5 becomes (0.125, 0.125, 0.75, 0.75), and CheckRoi then keeps it inside the image.
        /// </summary>
        public void ZoomLayerOut(int index, float zoomFactor, float minimumLayerRoiWH)
        {
            DoIfLayerIndexValid(index, "ZoomLayerOut", (layer) =>
            {
                float width = layer.Roi.Width * zoomFactor;
                float height = layer.Roi.Height * zoomFactor;
                float x = layer.Roi.X + (layer.Roi.Width - width) / 2.0f;
                float y = layer.Roi.Y + (layer.Roi.Height - height) / 2.0f;

                layer.Roi = CheckRoi(x, y, width, height, minimumLayerRoiWH);
                RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.RoiXY);
                RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.RoiWH);
                RefreshVisuals();
            });
        }

        /// <summary>
        /// Zooming in divides the crop size about its centre: (0.25, 0.25, 0.5, 0.5) with 2 becomes
        /// (0.375, 0.375, 0.25, 0.25), and CheckRoi stops the larger side from going below
        /// minimumLayerRoiWH.
        /// </summary>
        public void ZoomLayerIn(int index, float zoomFactor, float minimumLayerRoiWH)
        {
            DoIfLayerIndexValid(index, "ZoomLayerIn", (layer) =>
            {
                float width = layer.Roi.Width / zoomFactor;
                float height = layer.Roi.Height / zoomFactor;
                float x = layer.Roi.X + (layer.Roi.Width - width) / 2.0f;
                float y = layer.Roi.Y + (layer.Roi.Height - height) / 2.0f;

                layer.Roi = CheckRoi(x, y, width, height, minimumLayerRoiWH);
                RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.RoiXY);
                RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.RoiWH);
                RefreshVisuals();
            });
        }

        /// <summary>
        /// Same zoom-in arithmetic applied to the content crop; a layer without a content image is
        /// left alone and raises nothing.
        /// </summary>
        public void ZoomLayerContentIn(int index, float zoomFactor, float minimumContentRoiWH)
        {
            DoIfLayerIndexValid(index, "ZoomLayerContentIn", (layer) =>
            {
                if (layer.ContentImage != null)
                {
                    float width = layer.ContentRoi.Width / zoomFactor;
                    float height = layer.ContentRoi.Height / zoomFactor;
                    float x = layer.ContentRoi.X + (layer.ContentRoi.Width - width) / 2.0f;
                    float y = layer.ContentRoi.Y + (layer.ContentRoi.Height - height) / 2.0f;

                    layer.ContentRoi = CheckRoi(x, y, width, height, minimumContentRoiWH);
                    RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.ContentRoiXY);
                    RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.ContentRoiWH);
                    RefreshVisuals();
                }
            });
        }

        /// <summary>
        /// Returns early once either content crop side has reached 1, so a content view already at
        /// full width or height is not widened further.
        /// </summary>
        public void ZoomLayerContentOut(int index, float zoomFactor, float minimumContentRoiWH)
        {
            DoIfLayerIndexValid(index, "ZoomLayerContentOut", (layer) =>
            {
                if (layer.ContentImage != null)
                {
                    if ((layer.ContentRoi.Width >= 1.0f) || (layer.ContentRoi.Height >= 1.0f))
                        return;

                    float width = layer.ContentRoi.Width * zoomFactor;
                    float height = layer.ContentRoi.Height * zoomFactor;
                    float x = layer.ContentRoi.X + (layer.ContentRoi.Width - width) / 2.0f;
                    float y = layer.ContentRoi.Y + (layer.ContentRoi.Height - height) / 2.0f;

                    layer.ContentRoi = CheckRoi(x, y, width, height, minimumContentRoiWH);
                    RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.ContentRoiXY);
                    RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.ContentRoiWH);
                    RefreshVisuals();
                }
            });
        }

        /// <summary>
        /// Replaces a layer's image and re-applies scale or size from an IEditableLayer tag while
        /// keeping the layer anchored; a null image is logged and ignored. For a non-Center anchor
        /// the start position is saved before the swap, so the later anchor restore works from the
        /// geometry the layer had before it; for Center the save happens inside
        /// UpdateLayerFromTagProperties. The old image is disposed only when asked and only if it
        /// is a different object.
        /// </summary>
        public bool SetLayerImage(int index, Image image, bool disposeReplacedImage, ImaCompositionEditor.LayerAnchorPoint anchorPoint)
        {
            CheckImage(image, "Layer");

            bool result = false;

            if (image == null)
            {
                _log.LogWarn("null image passed to SetLayerImage was ignored; index=" + index);
                return result;
            }

            DoIfLayerIndexValid(index, "SetLayerImage", (layer) =>
            {
                if (anchorPoint != ImaCompositionEditor.LayerAnchorPoint.Center)
                    SaveLayerStartingPosition(layer);
                if (disposeReplacedImage)
                {
                    Image img = layer.Image;
                    if (img != image)
                        DisposeImage(ref img);
                }

                // without overridding the old scale based values, swap them out
                layer.Image = image;
                UpdateLayerFromTagProperties(index, anchorPoint);

                // A valid index means the list is non-empty, so it has a primary layer and
                // PrimaryLayer is non-null here; replacing the primary's image asks the host to
                // resize.
                bool isChangePrimary = (index == PrimaryLayer.Index);
                bool renderNonSelected = (index != SelectedLayerIndex);

                RefreshVisuals(renderNonSelected, isChangePrimary);

                result = true;
            });

            return result;
        }

        /// <summary>
        /// Stores the crop as given, with no CheckRoi clamp and no LayerChanged event, and returns
        /// false when the layer has no content image.
        /// </summary>
        public bool SetLayerContentRoi(int index, RectangleF newRoi)
        {
            bool didSomething = false;

            DoIfLayerIndexValid(index, "SetLayerContentRoi", (layer) =>
            {
                if (layer.ContentImage != null)
                {
                    didSomething = true;
                    layer.ContentRoi = newRoi;
                    RefreshVisuals(true);       // render all Layers because content roi can bleed outside of bounds
                }
            });

            return didSomething;
        }

        /// <summary>
        /// Stores the crop unclamped and without a LayerChanged event; a resize is requested when
        /// the layer is the primary.
        /// </summary>
        public bool SetLayerRoi(int index, RectangleF newRoi)
        {
            bool didSomething = false;

            DoIfLayerIndexValid(index, "SetLayerRoi", (layer) =>
            {
                didSomething = true;
                layer.Roi = newRoi;
                RefreshVisuals(true, layer.IsPrimary);
            });

            return didSomething;
        }

        /// <summary>
        /// Only stores the containing region, with no redraw, event or position check, so the new
        /// limits take effect the next time the layer is scaled, rotated or moved.
        /// </summary>
        public bool SetLayerContainRoi(int index, RectangleF newRoi)
        {
            bool didSomething = false;
            DoIfLayerIndexValid(index, "SetLayerContainRoi", (layer) =>
            {
                layer.ContainRoi = newRoi;
            });

            return didSomething;
        }


        /// <summary>
        /// Swaps the crop's width and height about its centre, working in image pixels so
        /// non-square images keep a correct shape. With a 1000 by 500 image and crop (0.2, 0.2,
        /// 0.4, 0.2), the 400 by 100 pixel crop centred at (400, 150) becomes 100 by 400 at (350,
        /// -50), normalized to (0.35, -0.1, 0.1, 0.8), which CheckRoi moves to (0.35, 0, 0.1, 0.8).
        /// The layer needs an image.
        /// </summary>
        public void RotateLayerRoi(int index, float minimumLayerRoiWH)
        {
            DoIfLayerIndexValid(index, "RotateLayerRoi", (layer) =>
            {
                // convert ImageX|Y, Width|Height to CenterX|Y, Width|Height
                float layerWidth = layer.Width;
                float layerHeight = layer.Height;
                float layerCenterX = layer.Left + layerWidth / 2.0f;
                float layerCenterY = layer.Top + layerHeight / 2.0f;

                // convert back with W|H swapped
                float x = layerCenterX - layerHeight / 2.0f;
                float y = layerCenterY - layerWidth / 2.0f;
                float width = layerHeight;
                float height = layerWidth;

                RectangleF newRoi = CheckRoi(x / layer.Image.Width, y / layer.Image.Height, width / layer.Image.Width, height / layer.Image.Height, minimumLayerRoiWH);

                float newCenterX = layer.Image.Width * layer.Roi.X + width / 2.0f;
                float newCenterY = layer.Image.Height * layer.Roi.Height + height / 2.0f;

                layer.Roi = newRoi;
                RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.RoiXY);
                RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.RoiWH);
                RefreshVisuals(true, layer.IsPrimary);
            });
        }


        /// <summary>
        /// Stores the snap step only; nothing here rounds the angle, and no redraw or event
        /// follows.
        /// </summary>
        public bool SetLayerRotateSnapDegrees(int index, float rotateSnapDegrees)
        {
            bool result = false;
            DoIfLayerIndexValid(index, "SetLayerRotateSnapDegrees", (layer) =>
                {
                    layer.RotateSnapDegrees = rotateSnapDegrees;
                    result = true;
                });
            return result;
        }

        public void SetLayerMouseWheelRotateSnaps(int index, bool mouseWheelRotateSnaps)
        {
            DoIfLayerIndexValid(index, "SetLayerMouseWheelRotateSnaps", (layer) =>
                {
                    layer.MouseWheelRotateSnaps = mouseWheelRotateSnaps;
                });
        }

        /// <summary>
        /// Convenience form that disposes the replaced content image.
        /// </summary>
        public bool SetLayerContent(int index, Image contentImage, RectangleF contentRoi)
        {
            bool result = SetLayerContent(index, contentImage, true, contentRoi);
            return result;
        }
        /// <summary>
        /// The image check runs before the index check, so an unusable image throws even for a bad
        /// index. Null content is accepted and removes the content; the old content is disposed
        /// only when asked and only if it is a different object.
        /// </summary>
        public bool SetLayerContent(int index, Image contentImage, bool disposeReplacedContent, RectangleF contentRoi)
        {
            CheckImage(contentImage, "Content");

            bool didSomething = false;

            DoIfLayerIndexValid(index, "SetLayerContent", (layer) =>
            {
                if (disposeReplacedContent)
                {
                    Image img = layer.ContentImage;
                    if (img != contentImage)
                        DisposeImage(ref img);
                }

                layer.ContentImage = contentImage;
                layer.ContentRoi = contentRoi;

                RefreshVisuals();

                didSomething = true;
            });

            return didSomething;
        }

        /// <summary>
        /// Convenience form that disposes both replaced images.
        /// </summary>
        public bool SetLayerImageAndContent(int index, Image layerImage, Image contentImage, RectangleF contentRoi)
        {
            bool result = SetLayerImageAndContent(index, layerImage, true, contentImage, true, contentRoi);
            return result;
        }
        /// <summary>
        /// Unlike SetLayerImage, this swaps the image without re-reading tag properties or
        /// restoring an anchor, then redraws all layers without a resize request.
        /// </summary>
        public bool SetLayerImageAndContent(int index, Image layerImage, bool disposeReplacedImage, Image contentImage, bool disposeReplacedContent, RectangleF contentRoi)
        {
            bool didSomething = false;

            DoIfLayerIndexValid(index, "SetLayerImageAndContent", (layer) =>
            {
                CheckImage(layerImage, "Layer");
                CheckImage(contentImage, "Content");

                if (disposeReplacedImage)
                {
                    Image img = layer.Image;
                    if (img != layerImage)
                        DisposeImage(ref img);
                }

                if (disposeReplacedContent)
                {
                    Image img = layer.ContentImage;
                    if (img != contentImage)
                        DisposeImage(ref img);
                }

                layer.Image = layerImage;
                layer.ContentImage = contentImage;
                layer.ContentRoi = contentRoi;

                RefreshVisuals();

                didSomething = true;
            });

            return didSomething;

        }

        /// <summary>
        /// Ignored for FitContainRect layers, which are sized by W and H. Otherwise the centre is
        /// saved, the Scale setter clamps the new value to the layer's limits, and
        /// RestoreLayerCenterPoint recomputes the position and moves X and Y so the centre stays
        /// where it was.
        /// </summary>
        public bool SetLayerScale(int index, double newScale)
        {
            bool didSomething = false;

            DoIfLayerIndexValid(index, "SetLayerScale", (layer) =>
            {
                if (layer.ScaleApplicationMode != ScaleApplicationMode.FitContainRect)
                {
                    SaveLayerStartingPosition(layer);
                    layer.Scale = newScale;
                    RestoreLayerCenterPoint(layer);

                    RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Scale);
                    RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Location);

                    RefreshVisuals();

                    didSomething = true;
                }
            });

            return didSomething;
        }

        public bool SetLayerMaxScale(int index, double newMaxScale)
        {
            bool didSomething = false;

            DoIfLayerIndexValid(index, "SetLayerMaxScale", (layer) =>
            {
                if (layer.ScaleApplicationMode != ScaleApplicationMode.FitContainRect)
                {
                    // The position is recalculated first, so the saved centre and the effective
                    // maximum scale match the current image and frame.
                    CalculateLayerPosition(layer);
                    SaveLayerStartingPosition(layer);
                    layer.MaxScale = newMaxScale;
                    // For layers contained to a region this replaces the value just stored with
                    // the region's width or height, depending on the angle.
                    ResetMaxScaleBasedOnRotation(layer);
                    if (layer.Scale > layer.MaxScale)
                    {
                        layer.Scale = layer.MaxScale;
                        RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Scale);
                    }

                    RestoreLayerCenterPoint(layer);
                    // Contained layers get another Scale event here, so a handler can see Scale
                    // twice for one call.
                    if (layer.LocationLimitMode == ImaCompositionEditor.LocationLimitMode.ContainToSpecifiedRegion)
                        RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Scale);
                    RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Location);

                    RefreshVisuals();

                    didSomething = true;
                }
            });

            return didSomething;
        }

        public bool SetLayerMinScale(int index, double newMinScale)
        {
            bool didSomething = false;

            DoIfLayerIndexValid(index, "SetLayerMinScale", (layer) =>
            {
                if (layer.ScaleApplicationMode != ScaleApplicationMode.FitContainRect)
                {
                        // Same sequence as SetLayerMaxScale, without the rotation-based reset of
                        // the maximum.
                        CalculateLayerPosition(layer);
                        SaveLayerStartingPosition(layer);
                        layer.MinScale = newMinScale;
                        if (layer.Scale < layer.MinScale)
                        {
                            layer.Scale = layer.MinScale;
                            RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Scale);
                        }

                        RestoreLayerCenterPoint(layer);
                        if (layer.LocationLimitMode == ImaCompositionEditor.LocationLimitMode.ContainToSpecifiedRegion)
                            RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Scale);
                        RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Location);

                        RefreshVisuals();

                        didSomething = true;
                    }
                });

            return didSomething;
        }

        /// <summary>
        /// MaxScale is read after the new mode is stored because its value depends on that mode;
        /// NotLimited returns double.MaxValue, so switching to it never clamps.
        /// </summary>
        public bool SetLayerScaleLimitMode(int index, ImaCompositionEditor.ScaleLimitMode newScaleLimitMode)
        {
            bool didSomething = false;

            DoIfLayerIndexValid(index, "SetLayerScaleLimitMode", (layer) =>
            {
                if (layer.ScaleApplicationMode != ScaleApplicationMode.FitContainRect)
                {
                        SaveLayerStartingPosition(layer);
                        layer.ScaleLimitMode = newScaleLimitMode;
                        if (layer.Scale > layer.MaxScale)
                        {
                            layer.Scale = layer.MaxScale;
                            RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Scale);
                        }

                        RestoreLayerCenterPoint(layer);
                        RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Location);

                        RefreshVisuals();

                        didSomething = true;
                    }
                });

            return didSomething;
        }

        /// <summary>
        /// Keeps X and Y across the mode switch. RestoreLayerCenterPoint is called for its position
        /// recalculation, which refreshes the effective maximum scale that the clamp reads, and the
        /// saved X and Y are then written back. Switching to FitContainRect only stores the mode,
        /// with no redraw, and returns false.
        /// </summary>
        public bool SetLayerScaleApplicationMode(int index, ScaleApplicationMode newScaleApplicationMode)
        {
            bool didSomething = false;

            DoIfLayerIndexValid(index, "SetLayerScaleApplicationMode", (layer) =>
            {
                double originalX = layer.X;
                double originalY = layer.Y;

                layer.ScaleApplicationMode = newScaleApplicationMode;

                if (newScaleApplicationMode != ScaleApplicationMode.FitContainRect)
                {
                    RestoreLayerCenterPoint(layer);

                    if (layer.Scale > layer.MaxScale)
                    {
                        layer.Scale = layer.MaxScale;
                        RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Scale);
                    }

                    layer.X = originalX;
                    layer.Y = originalY;

                    RefreshVisuals();

                    didSomething = true;
                }
            });

            return didSomething;
        }

        /// <summary>
        /// Each non-null argument is applied. Every shadow setter only marks the shadow stale; the
        /// bitmap is rebuilt on the next Draw.
        /// </summary>
        public void SetLayerDropShadowSettings(int index, bool? dropShadowVisible, Color? dropShadowColor, float? dropShadowOpacity, float? dropShadowBlurWidth, float? dropShadowAngle, float? dropShadowOffset)
        {
            DoIfLayerIndexValid(index, "SetLayerDropShadowSettings", (layer) =>
            {
                if (dropShadowAngle.HasValue)
                    layer.DropShadowAngle = dropShadowAngle.Value;

                if (dropShadowOffset.HasValue)
                    layer.DropShadowOffset = dropShadowOffset.Value;

                if (dropShadowBlurWidth.HasValue)
                    layer.DropShadowBlurWidth = dropShadowBlurWidth.Value;

                if (dropShadowColor.HasValue)
                    layer.DropShadowColor = dropShadowColor.Value;

                if (dropShadowOpacity.HasValue)
                    layer.DropShadowOpacity = dropShadowOpacity.Value;

                if (dropShadowVisible.HasValue)
                    layer.DropShadowVisible = dropShadowVisible.Value;

                RefreshVisuals(layer.Index != SelectedLayerIndex);
            });
        }

        public void SetLayerSolidMarginSettings(int index, bool? solidMarginVisible, Color? solidMarginColor, float? uniformSolidMarginWidth, float? solidMarginCropBias)
        {
            SetLayerSolidMarginSettings(index, solidMarginVisible, solidMarginColor, uniformSolidMarginWidth, solidMarginCropBias, null, null, null, null);
        }
        /// <summary>
        /// A uniform width switches the layer to uniform mode, but any side width given switches it
        /// back to per-side, so sides win when both are passed: uniform 0.01 with left 0.02 leaves
        /// per-side mode with left 0.02 and the other sides unchanged. Left and right are fractions
        /// of the canvas width, top and bottom of its height.
        /// </summary>
        public void SetLayerSolidMarginSettings(int index, bool? solidMarginVisible, Color? solidMarginColor, float? uniformSolidMarginWidth, float? solidMarginCropBias, float? solidMarginLeftWidth, float? solidMarginRightWidth, float? solidMarginTopWidth, float? solidMarginBottomWidth)
        {
            DoIfLayerIndexValid(index, "SetLayerSolidMarginSettings", (layer) =>
            {
                if (solidMarginVisible.HasValue)
                    layer.SolidMarginVisible = solidMarginVisible.Value;

                if (solidMarginColor.HasValue)
                    layer.SolidMarginColor = solidMarginColor.Value;

                if (uniformSolidMarginWidth.HasValue)
                {
                    layer.SolidMarginUseUniformWidth = true;
                    layer.SolidMarginUniformWidth = uniformSolidMarginWidth.Value;
                }

                if (solidMarginLeftWidth.HasValue)
                    layer.SolidMarginLeftWidth = solidMarginLeftWidth.Value;

                if (solidMarginRightWidth.HasValue)
                    layer.SolidMarginRightWidth = solidMarginRightWidth.Value;

                if (solidMarginTopWidth.HasValue)
                    layer.SolidMarginTopWidth = solidMarginTopWidth.Value;

                if (solidMarginBottomWidth.HasValue)
                    layer.SolidMarginBottomWidth = solidMarginBottomWidth.Value;

                if ( solidMarginLeftWidth.HasValue || solidMarginRightWidth.HasValue || solidMarginTopWidth.HasValue || solidMarginBottomWidth.HasValue )
                    layer.SolidMarginUseUniformWidth = false;

                if (solidMarginCropBias.HasValue)
                    layer.SolidMarginCropBias = solidMarginCropBias.Value;

                RefreshVisuals(layer.Index != SelectedLayerIndex);
            });
        }


        /// <summary>
        /// Clears each hole's highlight and then sets those listed; an index at or past the hole
        /// count throws after earlier indices were already applied. While any hole is highlighted,
        /// the layer's own bounds outline is not drawn.
        /// </summary>
        public void SetLayerHolesToHighlight(int index, List<int> holesToHighlight)
        {
            DoIfLayerIndexValid(index, "SetLayerHolesToHighlight", (layer) =>
                {
                    layer.HolesToHighlight = holesToHighlight;
                    RefreshVisuals(true);
                });
        }

        /// <summary>
        /// X and Y are fractions of the layer's parent frame. Limits are applied with events off,
        /// so the single Location event below carries the final, limited position.
        /// </summary>
        public void SetLayerLocation(int index, PointF newLocation)
        {
            DoIfLayerIndexValid(index, "SetLayerLocation", (layer) =>
            {
                if (layer.Movability == Movability.NotMovable)
                {
                    _log.LogWarn("SetLayerLocation called on non-moveable layer. index=" + index);
                    return;
                }

                layer.X = newLocation.X;
                layer.Y = newLocation.Y;
                CheckLayerLocation ( index, false );

                RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Location);

                bool renderNonSelected = (SelectedLayerIndex != index);
                RefreshVisuals(renderNonSelected);
            });
        }

        /// <summary>
        /// Non-rotatable layers are logged and left unchanged. The angle is wrapped into 0 to 360,
        /// so -90 becomes 270 and 450 becomes 90. The centre is saved first and restored after the
        /// change, because in rotate-first placement the rotated bounding box moves the centre. The
        /// contained-region maximum and limits are then re-applied for the new angle.
        /// FitContainRect layers report Size, others Scale, followed by Angle and Location.
        /// </summary>
        public bool SetLayerAngle(int index, double newAngle)
        {
            bool didSomething = false;

            DoIfLayerIndexValid(index, "SetLayerAngle", (layer) =>
            {
                if (layer.Rotatability == Rotatability.NotRotatable)
                {
                    _log.LogWarn("SetLayerAngle called on non-rotatable layer. index=" + index);
                    return;
                }

                SaveLayerStartingPosition(layer);

                newAngle %= 360.0f;

                if (newAngle < 0)
                    newAngle += 360.0f;

                layer.Angle = newAngle;
                RestoreLayerCenterPoint(layer);
                ResetMaxScaleBasedOnRotation(layer);
                ConstrainLayerToContainRegion(layer);

                if (layer.ScaleApplicationMode == ScaleApplicationMode.FitContainRect)
                    RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Size);
                else
                    RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Scale);

                RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Angle);
                RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Location);

                RefreshVisuals();

                didSomething = true;
            });

            return didSomething;
        }

        /// <summary>
        /// Null arguments leave that ability unchanged. Nothing is redrawn or raised, and a layer
        /// made NotSelectable keeps its current selection.
        /// </summary>
        public void SetLayerProperties(int index, Movability? movability, Sizeability? sizeability, Rotatability? rotatability, Selectability? selectability)
        {
            DoIfLayerIndexValid(index, "SetLayerProperties", (layer) =>
            {
                if (movability != null)
                    if (layer.Movability != movability)
                        layer.Movability = (Movability)movability;

                if (sizeability != null)
                    if (layer.Sizability != sizeability)
                        layer.Sizability = (Sizeability)sizeability;

                if (rotatability != null)
                    if (layer.Rotatability != rotatability)
                        layer.Rotatability = (Rotatability)rotatability;

                if (selectability != null)
                    if (layer.Selectability != selectability)
                        layer.Selectability = (Selectability)selectability;
            });
        }

        /// <summary>
        /// Throws rather than logging when the layer has no holes or holeIndex is out of range,
        /// after DoIfLayerIndexValid has accepted the layer index. Passing a roi or angle
        /// recomputes the hole's draw ROI, and tag is applied only when setTag is true, which lets
        /// a caller store a null tag.
        /// </summary>
        public void SetLayerContentHoleProperties
        (
              int index
            , int holeIndex
            , RectangleF? roi
            , double? angle
            , bool? highlight
            , int? clientIndex
            , object tag
            , bool setTag
        )
        {
            DoIfLayerIndexValid(index, "SetLayerContentHoleProperties", (layer) =>
                {
                    if (layer.Holes == null)
                        throw new Exception("SetLayerHoleProperties called on layer that has no holes; index=" + index);

                    if (holeIndex < 0 || holeIndex > layer.Holes.Count - 1)
                        throw new Exception("Invalid hole index passed to SetLayerHoleProperties; index=" + index + " holeIndex=" + holeIndex + " max=" + (layer.Holes.Count - 1));

                    layer.SetHoleProperties(holeIndex, roi, angle, highlight, clientIndex, tag, setTag);
                    RefreshVisuals();
                });
        }

        /// <summary>
        /// Appends a clone of the hole, so the caller's object stays separate from the layer, and
        /// returns the new hole's index, or -1 for an invalid layer index. A layer without holes
        /// gets a new list.
        /// </summary>
        public int AppendLayerContentHole(int index, ImaCompositionEditor.HoleInfo newHole)
        {
            int holeIndex = -1;

            DoIfLayerIndexValid(index, "AppendLayerContentHole", (layer) =>
                {
                    ImaCompositionEditor.HoleInfo clone = newHole.Clone();

                    holeIndex = layer.AppendHole(clone);
                    RefreshVisuals(false);
                });

            return holeIndex;
        }

        /// <summary>
        /// Returns the removed HoleInfo, or null for an invalid layer index; throws for a layer
        /// with no holes or an out-of-range hole index.
        /// </summary>
        public ImaCompositionEditor.HoleInfo RemoveLayerContentHole(int index, int holeIndex)
        {
            ImaCompositionEditor.HoleInfo hole = null;

            DoIfLayerIndexValid(index, "RemoveLayerContentHole", (layer) =>
                {
                    if (layer.Holes == null)
                        throw new Exception("RemoveLayerContentHole called on layer that has no holes; index=" + index);

                    if (holeIndex < 0 || holeIndex > layer.Holes.Count - 1)
                        throw new Exception("Invalid hole index passed to RemoveLayerContentHole; index=" + index + " holeIndex=" + holeIndex + " max=" + (layer.Holes.Count - 1));

                    hole = layer.RemoveLayerContentHole(holeIndex);

                    RefreshVisuals(false);
                });

            return hole;

        }

        /// <summary>
        /// Rotates or flips the content image in place, so the caller's Image object changes too,
        /// then sets the content crop to the largest centred region shaped like the selected hole.
        /// A 0.5 by 0.25 hole on a 1000 by 800 layer image is 500 by 200 pixels, ratio 2.5. For 600
        /// by 400 content, the crop becomes 600 by 240, offset 80 down: ROI (0, 0.2, 1, 0.6). For
        /// 2000 by 400 content it is 1000 by 400: ROI (0.25, 0, 0.5, 1).
        /// </summary>
        public bool RotateFlipLayerContentImage(int index, RotateFlipType rotateFlip)
        {
            bool didSomething = false;

            DoIfLayerIndexValid(index, "RotateFlipLayerContentImage", (layer) =>
            {
                Image contentImage = layer.ContentImage;
                int selectedHoleIndex = GetLayerSelectedContentHole(index);

                // Needs a content image and at least one hole; otherwise nothing changes and false
                // is returned.
                if (contentImage != null && selectedHoleIndex >= 0)
                {
                    contentImage.RotateFlip(rotateFlip);

                    // Calculate new contentRoi for rotated/flipped image

                    // The image we're going to compose into
                    Image image = layer.Image;

                    // The selected hole's size on that image
                    RectangleF selectedHoleRoi = layer.Holes[selectedHoleIndex].Roi;

                    // Hole size
                    float holeWidth = selectedHoleRoi.Width * image.Width;
                    float holeHeight = selectedHoleRoi.Height * image.Height;

                    // Hole aspect ratio
                    float holeAR = holeWidth / holeHeight;

                    // Image height is fixed, width is adjusted to match aspect ratio of hole
                    float imageAdjustedWidth = contentImage.Height;
                    float imageAdjustedHeight = contentImage.Height * holeAR;

                    // If we wound up with width greater than content image width, we'll fix height and
                    // adjust width instead
                    if (imageAdjustedHeight > contentImage.Width)
                    {
                        imageAdjustedHeight = contentImage.Width;
                        imageAdjustedWidth = contentImage.Width / holeAR;
                    }

                    // We need to find the offset of the adjusted image so we can calculate the ROI that should be applied against it
                    float adjustedOffsetX = (contentImage.Width - imageAdjustedHeight) / 2;
                    float adjustedOffsetY = (contentImage.Height - imageAdjustedWidth) / 2;

                    // Make offset fractions
                    float imageNormalizedOffsetX = adjustedOffsetX / contentImage.Width;
                    float imageNormalizedOffsetY = adjustedOffsetY / contentImage.Height;
                    float imageNormalizedWidth = imageAdjustedHeight / contentImage.Width;
                    float imageNormalizedHeight = imageAdjustedWidth / contentImage.Height;

                    // Create new ROI
                    RectangleF newRoi = new RectangleF(imageNormalizedOffsetX, imageNormalizedOffsetY, imageNormalizedWidth, imageNormalizedHeight);

                    // Update model
                    layer.ContentRoi = newRoi;
                    RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.ContentRoiXY);
                    RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.ContentRoiWH);

                    RefreshVisuals(false);
                    didSomething = true;
                }
            });

            return didSomething;
        }

        /// <summary>
        /// Rotates or flips the layer image in place and, when the crop is not the whole image,
        /// maps the crop onto the same pixels of the turned image. Rotate180FlipNone maps (0.1,
        /// 0.2, 0.3, 0.4) to (0.6, 0.4, 0.3, 0.4), and Rotate90FlipNone maps it to (0.4, 0.1, 0.4,
        /// 0.3). The eight cases cover every distinct RotateFlipType value, since the enum's other
        /// names are aliases of these.
        /// </summary>
        public bool RotateFlipLayerImage(int index, RotateFlipType rotateFlip)
        {
            bool didSomething = false;

            DoIfLayerIndexValid(index, "RotateFlipLayerImage", (layer) =>
                {
                    Image layerImage = layer.Image;
                    layerImage.RotateFlip(rotateFlip);

                    if (layer.Roi != new RectangleF(0, 0, 1, 1))
                    {
                        RectangleF oldRoi = layer.Roi;
                        RectangleF newRoi = oldRoi;

                        switch (rotateFlip)
                        {
                            case RotateFlipType.Rotate180FlipNone:
                                newRoi.X = 1 - (oldRoi.X + oldRoi.Width);
                                newRoi.Y = 1 - (oldRoi.Y + oldRoi.Height);
                                break;

                            case RotateFlipType.Rotate180FlipX:
                                newRoi.Y = 1 - (oldRoi.Y + oldRoi.Height);
                                break;

                            case RotateFlipType.RotateNoneFlipX:
                                newRoi.X = 1 - (oldRoi.X + oldRoi.Width);
                                break;

                            case RotateFlipType.Rotate90FlipNone:
                                newRoi.Y = oldRoi.X;
                                newRoi.X = 1 - (oldRoi.Y + oldRoi.Height);
                                newRoi.Width = oldRoi.Height;
                                newRoi.Height = oldRoi.Width;
                                break;

                            case RotateFlipType.Rotate90FlipX:
                                newRoi.Y = oldRoi.X;
                                newRoi.X = oldRoi.Y;
                                newRoi.Width = oldRoi.Height;
                                newRoi.Height = oldRoi.Width;
                                break;

                            case RotateFlipType.Rotate270FlipNone:
                                newRoi.X = oldRoi.Y;
                                newRoi.Y = 1 - (oldRoi.X + oldRoi.Width);
                                newRoi.Width = oldRoi.Height;
                                newRoi.Height = oldRoi.Width;
                                break;

                            case RotateFlipType.Rotate270FlipX:
                                newRoi.X = 1 - (oldRoi.Y + oldRoi.Height);
                                newRoi.Y = 1 - (oldRoi.X + oldRoi.Width);
                                newRoi.Width = oldRoi.Height;
                                newRoi.Height = oldRoi.Width;
                                break;

                            case RotateFlipType.RotateNoneFlipNone:
                                //We're not doing anything
                                break;
                        }

                        layer.Roi = newRoi;
                        RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.RoiXY);
                        RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.RoiWH);
                    }

                    // For the primary, the host is asked to resize and every layer's position is
                    // recomputed before the full redraw, which therefore requests no second
                    // resize.
                    if (index == _primaryLayer.Index)
                    {
                        RaiseResizeRequired();
                        for (int i = 0; i < _layers.Count; i++)
                        {
                            CalculateLayerPosition(_layers[i]);
                        }
                    }


                    // Render all layers
                    RefreshVisuals(true, false);
                });

            return didSomething;
        }

        /// <summary>
        /// Moves the hole selection one step in the sign of direction, so any positive value means
        /// +1 and 0 means no move. Past either end it wraps when wrap is set and stops at the end
        /// otherwise: with 3 holes and hole 2 selected, +1 gives 0 with wrap and 2 without. A
        /// change raises HoleSelected with the old hole index as data. Returns the resulting hole
        /// index, or -1 for an invalid layer or a layer with no hole list.
        /// </summary>
        public int SelectNextLayerContentHole(int index, bool wrap, int direction)
        {
            int holeIndex = -1;

            DoIfLayerIndexValid(index, "SelectNextLayerContentHole", (layer) =>
                {
                    if (layer.Holes != null && layer.Holes.Count >= 0)
                    {
                        holeIndex = layer.SelectedHoleIndex;

                        holeIndex += Math.Sign(direction); // move 1 up or 1 down

                        int maxHoleIndex = layer.Holes.Count - 1;
                        if (holeIndex > maxHoleIndex)
                        {
                            if (wrap == true)
                                holeIndex = 0;
                            else
                                holeIndex = maxHoleIndex;
                        }
                        else if (holeIndex < 0)
                        {
                            if (wrap == true)
                                holeIndex = maxHoleIndex;
                            else
                                holeIndex = 0;
                        }

                        if (holeIndex != layer.SelectedHoleIndex)
                        {
                            int oldSelectedHoleIndex = layer.SelectedHoleIndex;
                            layer.SelectedHoleIndex = holeIndex;
                            RaiseLayerChanged(SelectedLayerIndex, ImaCompositionEditor.LayerChangeMode.HoleSelected, oldSelectedHoleIndex);
                            RaiseModelChanged(false);
                        }
                    }
                });

            return holeIndex;
        }

        /// <summary>
        /// Clamps holeIndex into the hole range instead of rejecting it, so 7 on a layer with 3
        /// holes selects hole 2; layers without holes are left alone.
        /// </summary>
        public void SelectLayerContentHole(int layerIndex, int holeIndex, bool raiseEvent)
        {
            DoIfLayerIndexValid(layerIndex, "SelectLayerContentHole", (layer) =>
            {
                if (layer.Holes != null && layer.Holes.Count > 0)
                {
                    int maxHoleIndex = layer.Holes.Count - 1;
                    if (holeIndex > maxHoleIndex)
                        holeIndex = maxHoleIndex;
                    else if (holeIndex < 0)
                        holeIndex = 0;

                    if (holeIndex != layer.SelectedHoleIndex)
                    {
                        int oldSelectedHoleIndex = layer.SelectedHoleIndex;
                        layer.SelectedHoleIndex = holeIndex;

                        if (raiseEvent)
                            RaiseLayerChanged(SelectedLayerIndex, ImaCompositionEditor.LayerChangeMode.HoleSelected, oldSelectedHoleIndex);

                        RaiseModelChanged(false);
                    }
                }
            });

        }

        /// <summary>
        /// The Layer setter clamps opacity into 0 to 1, so 1.4 is stored as 1 and -0.2 as 0.
        /// </summary>
        public bool SetLayerOpacity(int index, float opacity)
        {
            bool didSomething = false;

            DoIfLayerIndexValid(index, "SetLayerOpacity", (layer) =>
            {
                layer.Opacity = opacity;
                didSomething = true;
                RefreshVisuals(layer.Index != SelectedLayerIndex);
            });

            return didSomething;
        }

        /// <summary>
        /// For the unconstrained and centre-point modes the location is checked at once, with
        /// events. ContainToSpecifiedRegion is not applied here and takes effect on the next move,
        /// scale or rotation.
        /// </summary>
        public void SetLayerLocationLimitMode(int index, ImaCompositionEditor.LocationLimitMode locationLimitMode)
        {
            DoIfLayerIndexValid(index, "SetLayerLocationLimitMode", (layer) =>
            {
                layer.LocationLimitMode = locationLimitMode;
                if (locationLimitMode != ImaCompositionEditor.LocationLimitMode.ContainToSpecifiedRegion)
                    CheckLayerLocation ( index, true );
            });
        }

        /// <summary>
        /// shiftFactor is in the same units as X and Y, fractions of the parent frame, so 0.01
        /// moves one percent of its width or height; setting both flags on one axis cancels out.
        /// Location limits are applied before the Location event.
        /// </summary>
        public void ShiftLayer(int index, ImaCompositionEditor.ShiftDirection direction, float shiftFactor)
        {
            DoIfLayerIndexValid(index, "ShiftLayer", (layer) =>
            {
                if ((direction & ImaCompositionEditor.ShiftDirection.ShiftRight) != 0)
                    layer.X += shiftFactor;
                if ((direction & ImaCompositionEditor.ShiftDirection.ShiftLeft) != 0)
                    layer.X -= shiftFactor;
                if ((direction & ImaCompositionEditor.ShiftDirection.ShiftDown) != 0)
                    layer.Y += shiftFactor;
                if ((direction & ImaCompositionEditor.ShiftDirection.ShiftUp) != 0)
                    layer.Y -= shiftFactor;

                CheckLayerLocation ( index, false );
            
                RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Location);
                RefreshVisuals();
            });
        }

        /// <summary>
        /// Enlarge and Shrink forward to ScaleLayer; shrinking uses the reciprocal, so zoomFactor
        /// 1.25 gives a multiplier of 0.8.
        /// </summary>
        public void EnlargeLayer(int index, float zoomFactor)
        {
            ScaleLayer(index, zoomFactor);
        }
        public void EnlargeLayer(int index, ImaCompositionEditor.LayerAnchorPoint anchorPoint, float zoomFactor)
        {
            ScaleLayer(index, anchorPoint, zoomFactor);
        }


        /// <summary>
        /// raiseEvents false suppresses the Size, Scale and Location events but still redraws.
        /// </summary>
        public void ShrinkLayer(int index, bool raiseEvents, float zoomFactor)
        {
            ScaleLayer(index, 1.0f / zoomFactor, raiseEvents);
        }
        public void ShrinkLayer(int index, float zoomFactor)
        {
            ScaleLayer(index, 1.0f / zoomFactor);
        }
        public void ShrinkLayer(int index, ImaCompositionEditor.LayerAnchorPoint anchorPoint, bool raiseEvents, float zoomFactor)
        {
            ScaleLayer(index, anchorPoint, 1.0f / zoomFactor, raiseEvents);
        }
        public void ShrinkLayer(int index, ImaCompositionEditor.LayerAnchorPoint anchorPoint, float zoomFactor)
        {
            ScaleLayer(index, anchorPoint, 1.0f / zoomFactor);
        }

        public void ScaleLayer(int index, ImaCompositionEditor.LayerAnchorPoint anchorPoint, float scaleMultiplier)
        {
            ScaleLayer(index, anchorPoint, scaleMultiplier, true);
        }
        public void ScaleLayer(int index, float scaleMultiplier)
        {
            ScaleLayer(index, ImaCompositionEditor.LayerAnchorPoint.Center, scaleMultiplier, true);
        }
        public void ScaleLayer(int index, float scaleMultiplier, bool raiseEvents)
        {
            ScaleLayer(index, ImaCompositionEditor.LayerAnchorPoint.Center, scaleMultiplier, raiseEvents);
        }
        /// <summary>
        /// Multiplies the layer's size. FitContainRect layers scale W and H, clamped between the
        /// optional minimum sizes (null counts as 0) and 1, so W 0.5 with 0.8 becomes 0.4. Other
        /// layers scale Scale, clamped to MinScale and MaxScale, and set ScaleChanged for
        /// UpdateLayerFromTagProperties. With the Center anchor X and Y are left as they were;
        /// other anchors are restored from the saved start. Containment is re-applied last.
        /// </summary>
        public void ScaleLayer(int index, ImaCompositionEditor.LayerAnchorPoint anchorPoint, float scaleMultiplier, bool raiseEvents)
        {
            DoIfLayerIndexValid(index, "ScaleLayer", (layer) =>
            {
                SaveLayerStartingPosition(layer);

                if (layer.ScaleApplicationMode == ScaleApplicationMode.FitContainRect)
                {
                    layer.W = layer.W * scaleMultiplier;
                    layer.H = layer.H * scaleMultiplier;

                    if (layer.W < layer.MinimumLayerWidth.GetValueOrDefault())
                        layer.W = layer.MinimumLayerWidth.GetValueOrDefault();
                    if (layer.H < layer.MinimumLayerHeight.GetValueOrDefault())
                        layer.H = layer.MinimumLayerHeight.GetValueOrDefault();

                    if (layer.W > Layer.MaximumLayerWidth)
                        layer.W = Layer.MaximumLayerWidth;
                    if (layer.H > Layer.MaximumLayerHeight)
                        layer.H = Layer.MaximumLayerHeight;
                }
                else
                {
                    layer.Scale = layer.Scale * scaleMultiplier;
                    layer.ScaleChanged = true;
                    if (layer.Scale > layer.MaxScale)
                        layer.Scale = layer.MaxScale;
                    if (layer.Scale < layer.MinScale)
                        layer.Scale = layer.MinScale;
                }

                if (anchorPoint != ImaCompositionEditor.LayerAnchorPoint.Center)
                    RestoreLayerAnchorPoint(layer, anchorPoint);

                ConstrainLayerToContainRegion(layer);

                if (raiseEvents)
                {
                    if (layer.ScaleApplicationMode == ScaleApplicationMode.FitContainRect)
                        RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Size);
                    else
                        RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Scale);

                    RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Location);
                }

                RefreshVisuals(false);
            });
        }

        /// <summary>
        /// Only for contained layers: an angle of exactly 0 or 180 takes the region's width as the
        /// maximum scale, and any other angle, such as 90 or 45, takes its height.
        /// </summary>
        private void ResetMaxScaleBasedOnRotation(Layer layer)
        {
            if (layer.LocationLimitMode == ImaCompositionEditor.LocationLimitMode.ContainToSpecifiedRegion)
            {
                if (layer.Angle == 0 || layer.Angle == 180)
                    layer.MaxScale = layer.ContainRoi.Width;
                else // 90 or 270
                    layer.MaxScale = layer.ContainRoi.Height;
            }
        }

        /// <summary>
        /// Helper method to figure out if we need to move the a given layer because it is out of bounds of the containing region.
        /// </summary>
        /// <param name="layer">the layer that we're addressing</param>
        /// <returns>true if we had to revise the layer position</returns>
        private bool ConstrainLayerToContainRegion ( Layer layer )
        {
            // Returns true when position or size changed. Only ContainToSpecifiedRegion layers are
            // affected; FitContainRect layers are clamped in pixels, including their size, while
            // other layers are clamped by position only.
            bool didConstrain = false;

            // break out if not constraining to contained area
            if (layer.LocationLimitMode == ImaCompositionEditor.LocationLimitMode.ContainToSpecifiedRegion)
            {
                float originalCenterX = layer.StartCenterX;
                float originalCenterY = layer.StartCenterY;

                // Fit path. For 90 or 270 degrees the rectangle is swapped for the bounds of its
                // rotated self about the same centre, so 200 by 100 at (0, 0) is tested as 100 by
                // 200 at (50, -50). Size is clamped to the region first, then left and top, then
                // right and bottom; with the size already clamped, the last shift cannot push the
                // layer past the left or top edge. The values are swapped back before storing.
                if (layer.ScaleApplicationMode == ScaleApplicationMode.FitContainRect)
                {
                    double w = layer.W * Width;
                    double h = layer.H * Height;
                    double x = layer.X * Width;
                    double y = layer.Y * Height;
                    double containerX = (double)layer.ContainRoi.X * (double)Width;
                    double containerY = (double)layer.ContainRoi.Y * (double)Height;
                    double containerW = (double)layer.ContainRoi.Width * (double)Width;
                    double containerH = (double)layer.ContainRoi.Height * (double)Height;
                    double angle = Math.Abs(layer.Angle);

                    if (angle == 90 || angle == 270)
                    {
                        x += (w / 2) - (h / 2);
                        y += (h / 2) - (w / 2);

                        double tmp = w;
                        w = h;
                        h = tmp;
                    }

                    // Flooring turns the layer and region values into whole pixels, so values that
                    // fall in the same pixel compare equal and are not treated as overlaps.
                    y = System.Math.Floor(y);
                    x = System.Math.Floor(x);
                    w = System.Math.Floor(w);
                    h = System.Math.Floor(h);
                    containerY = System.Math.Floor(containerY);
                    containerX = System.Math.Floor(containerX);
                    containerW = System.Math.Floor(containerW);
                    containerH = System.Math.Floor(containerH);


                    bool layerSizeConstrained = false;
                    if (w > containerW && PixelDifferenceIsSignificant(w, containerW))
                    {
                        w = containerW;
                        didConstrain = true;
                        layerSizeConstrained = true;
                    }
                    if (h > containerH && PixelDifferenceIsSignificant(h,containerH))
                    {
                        h = containerH;
                        didConstrain = true;
                        layerSizeConstrained = true;
                    }

                    if (x < containerX && PixelDifferenceIsSignificant(x, containerX))
                    {
                        x = containerX;
                        didConstrain = true;
                    }
                    if (y < containerY && PixelDifferenceIsSignificant(y, containerY))
                    {
                        y = containerY;
                        didConstrain = true;
                    }

                    if ((x + w) > (containerX + containerW) && PixelDifferenceIsSignificant((x + w), (containerX + containerW)))
                    {
                        x = (containerX + containerW) - w;
                        didConstrain = true;
                    }

                    if ((y + h) > (containerY + containerH) && PixelDifferenceIsSignificant((y + h), (containerY + containerH)))
                    {
                        y = (containerY + containerH) - h;
                        didConstrain = true;
                    }

                    // A layer shrunk to fit no longer matches its image; RenderLayerImage skips
                    // painting a stale FitContainRect layer until a new Image is assigned.
                    if (layerSizeConstrained)
                        layer.HasStaleImage = true;

                    if (angle == 90 || angle == 270)
                    {
                        x += (w / 2) - (h / 2);
                        y += (h / 2) - (w / 2);

                        double tmp = w;
                        w = h;
                        h = tmp;
                    }

                    // Normalized values are written back only when something moved, so an
                    // unconstrained layer keeps its sub-pixel position.
                    if (didConstrain)
                    {
                        layer.W = w / Width;
                        layer.H = h / Height;
                        layer.X = x / Width;
                        layer.Y = y / Height;
                    }
                }
                else
                {
                    // Other scale modes: the centre is reset to the values saved by
                    // SaveLayerStartingPosition, then X and Y are clamped against the region using
                    // the drawn size divided by the canvas size. With canvas width 1000, a drawn
                    // width of 300 and a region from 0.1 to 0.6, X 0.4 would end at 0.7, so it
                    // becomes 0.3. At angles other than exactly 0 or 180 the drawn height is used
                    // across and the width down.
                    layer.StartCenterX = originalCenterX;
                    layer.StartCenterY = originalCenterY;
                    layer.CenterX = originalCenterX;
                    layer.CenterY = originalCenterY;

                    if (layer.X < layer.ContainRoi.X)
                    {
                        layer.X = layer.ContainRoi.X;
                        didConstrain = true;
                    }
                    if (layer.Angle == 0 || layer.Angle == 180)
                    {
                        if (layer.X + (layer.DrawRect.Width / Width) > layer.ContainRoi.X + layer.ContainRoi.Width)
                        {
                            layer.X = (layer.ContainRoi.X + layer.ContainRoi.Width) - (layer.DrawRect.Width / Width);
                            didConstrain = true;
                        }
                    }
                    else
                    {
                        if (layer.X + (layer.DrawRect.Height / Width) > layer.ContainRoi.X + layer.ContainRoi.Width)
                        {
                            layer.X = (layer.ContainRoi.X + layer.ContainRoi.Width) - (layer.DrawRect.Height / Width);
                            didConstrain = true;
                        }
                    }
                    if (layer.Y < layer.ContainRoi.Y)
                    {
                        layer.Y = layer.ContainRoi.Y;
                        didConstrain = true;
                    }
                    if (layer.Angle == 0 || layer.Angle == 180)
                    {

                        if (layer.Y + (layer.DrawRect.Height / Height) > layer.ContainRoi.Y + layer.ContainRoi.Height)
                        {
                            layer.Y = (layer.ContainRoi.Y + layer.ContainRoi.Height) - (layer.DrawRect.Height / Height);
                            didConstrain = true;
                        }
                    }
                    else
                    {
                        if (layer.Y + (layer.DrawRect.Width / Height) > layer.ContainRoi.Y + layer.ContainRoi.Height)
                        {
                            layer.Y = (layer.ContainRoi.Y + layer.ContainRoi.Height) - (layer.DrawRect.Width / Height);
                            didConstrain = true;
                        }
                    }

                }
            }
			return didConstrain;
        }

        /// <summary>
        /// Treats two pixel values as different only when they are more than 0.1 apart.
        /// </summary>
        private bool PixelDifferenceIsSignificant(double val1, double val2)
        {
            double diff = Math.Abs(val1 - val2);

            bool isSignificant = diff > 0.1; 

            return isSignificant;
        }

        /// <summary>
        /// Snapshots centre, position, size, angle, scale and both crops. CenterX and CenterY come
        /// from the last position calculation, so they are current only if one has run since the
        /// layer last changed.
        /// </summary>
        public void SaveLayerStartingPosition(Layer layer)
        {
            layer.SaveStartingValues();
        }

        private void RestoreSelectedLayerAnchorPoint(ImaCompositionEditor.LayerAnchorPoint anchorPoint)
        {
            RestoreLayerAnchorPoint(_selectedLayer, anchorPoint);
        }
        /// <summary>
        /// Public centre restore for the selected layer; a selection must exist.
        /// </summary>
        public void RestoreSelectedLayerCenterPoint()
        {
            RestoreLayerCenterPoint(_selectedLayer);
        }
        private void RestoreLayerCenterPoint(Layer layer)
        {
            RestoreLayerAnchorPoint(layer, ImaCompositionEditor.LayerAnchorPoint.Center);
        }

        /// <summary>
        /// Moves the layer so a chosen point stays put after a size or angle change.
        /// CalculateLayerPosition refreshes the centre and returns the parent frame, whose size
        /// turns pixel shifts into fractions. Center: in a 1000 by 800 frame, a centre that moved
        /// from (500, 400) to (540, 420) gives X -= 0.04 and Y -= 0.025. Right: X moves by twice
        /// the centre shift and Y returns to its start, so a layer grown 80 pixels rightward moves
        /// left 80 and keeps its right edge. Other anchors restore the saved X and Y.
        /// </summary>
        private void RestoreLayerAnchorPoint(Layer layer, ImaCompositionEditor.LayerAnchorPoint anchorPoint)
        {
            RectangleF pos = CalculateLayerPosition(layer);

            if (anchorPoint == ImaCompositionEditor.LayerAnchorPoint.Center)
            {
                float moveX = (layer.CenterX - layer.StartCenterX);
                float moveY = (layer.CenterY - layer.StartCenterY);
                moveX /= pos.Width;
                moveY /= pos.Height;
                layer.X -= moveX;
                layer.Y -= moveY;
            }
            else if (anchorPoint == ImaCompositionEditor.LayerAnchorPoint.Right)
            {
                float moveX = (layer.CenterX - layer.StartCenterX);
                float moveY = (layer.CenterY - layer.StartCenterY);
                moveX /= pos.Width;
                moveY /= pos.Height;
                layer.X -= moveX * 2;
                layer.Y = layer.StartY;
            }
            else
            {
                layer.X = layer.StartX;
                layer.Y = layer.StartY;
            }
        }

        /// <summary>
        /// Content counterpart of PanLayerRoi; returns false when the layer has no content image.
        /// </summary>
        public bool PanLayerContentRoi(int index, ImaCompositionEditor.RoiPanDirection direction, float panFactor, float minimumContentRoiWH)
        {
            bool didSomething = false;

            DoIfLayerIndexValid(index, "PanLayerContentRoi", (layer) =>
            {
                if (layer.ContentImage != null)
                {
                    RectangleF roi = PanRoi(direction, panFactor, layer.ContentRoi);

                    didSomething = true;

                    RectangleF newRoi = CheckRoi(roi.X, roi.Y, roi.Width, roi.Height, minimumContentRoiWH);
                    layer.ContentRoi = newRoi;
                    RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.ContentRoiXY);
                    RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.ContentRoiWH);

                    RefreshVisuals(false, layer.IsPrimary);
                }
            });

            return didSomething;
        }

        /// <summary>
        /// Does nothing when no layer is selected.
        /// </summary>
        public void MoveSelectedLayerToCenter()
        {
            int index = SelectedLayerIndex;

            if (index != -1)
                MoveLayerToCenter(index);
        }

        /// <summary>
        /// Moves a non-primary layer so its centre sits at the canvas centre. The pixel gap between
        /// the canvas centre and the layer's last computed centre becomes a fraction of the canvas.
        /// For a layer placed in its parent's ChildDrawRect, that fraction is multiplied by the
        /// parent's crop size, since that frame is the drawn parent divided by the crop: with crop
        /// width 0.5, a 0.1 canvas shift becomes 0.05. SetLayerLocation then applies movability and
        /// limits.
        /// </summary>
        public void MoveLayerToCenter(int index)
        {
            DoIfLayerIndexValid(index, "MoveLayerToCenter", (layer) =>
            {
                if (layer.IsPrimary)
                {
                    _log.LogWarn("ImaCompositionEditor.MoveLayerToCenter called with on the primary layer -- operation not valid.");
                    return;
                }

                double primaryCenterX = (double)Width / 2.0d;
                double primaryCenterY = (double)Height / 2.0d;
                double centerDiffX = primaryCenterX - layer.CenterX;
                double centerDiffY = primaryCenterY - layer.CenterY;
                double centerPercentDiffX = centerDiffX / (double)Width;
                double centerPercentDiffY = centerDiffY / (double)Height;

                // factor in the adjustments due to roi parent.
                Layer parentLayer = GetLayerParent(layer);
                if (parentLayer != null && layer.PrimaryLayerRoiTreatment == ImaCompositionEditor.PrimaryLayerRoiTreatment.ApplyAfterComposition)
                {
                    centerPercentDiffX *= parentLayer.Roi.Width;
                    centerPercentDiffY *= parentLayer.Roi.Height;
                }

                PointF newPos = new PointF((float)(layer.X + centerPercentDiffX), (float)(layer.Y + centerPercentDiffY));
                this.SetLayerLocation(index, newPos);
            });

        }

        /// <summary>
        /// Convenience form: disposes the replaced image, keeps the centre, then applies location
        /// limits with events.
        /// </summary>
        public bool SetLayerImage(int index, Image image)
        {
            bool result = SetLayerImage(index, image, true, ImaCompositionEditor.LayerAnchorPoint.Center);
            CheckLayerLocation ( index, true );
            return result;
        }
        /// <summary>
        /// Same as above with disposal chosen by the caller; the result stays false for an invalid
        /// index.
        /// </summary>
        public bool SetLayerImage(int index, Image image, bool disposeReplacedImage)
        {
            bool result = false;

            DoIfLayerIndexValid(index, "SetLayerImage", (layer) =>
            {
                result = SetLayerImage(index, image, disposeReplacedImage, ImaCompositionEditor.LayerAnchorPoint.Center);
                CheckLayerLocation ( index, true );
            });

            return result;
        }

        /// <summary>
        /// Bubbles the layer upward one swap at a time while the next layer is in the same group,
        /// so it stops at the top of its group rather than the top of the list: groups [0, 1, 1, 1,
        /// 2] move index 1 to 3. ZOrderToFront carries the old index, and a resize is requested
        /// when the layer started at index 0. Returns the new index, or the given one when nothing
        /// moved.
        /// </summary>
        public int MoveLayerToFront(int index)
        {
            int lastIndex = index;

            DoIfLayerIndexValid(index, "MoveLayerToFront", (layer) => 
            {
                if (index < _layers.Count - 1)
                {
                    bool isPrimary = (index == 0);

                    if (_layers[index].LayerGroup == _layers[index + 1].LayerGroup)
                    {
                        int oldIndex = index;

                        while (index < _layers.Count - 1 && _layers[index].LayerGroup == _layers[index + 1].LayerGroup)
                        {
                            Layer tmp = _layers[index];
                            _layers.RemoveAt(index);
                            _layers.Insert(index + 1, tmp);
                            SetLayerIndices();
                            index++;
                        }

                        lastIndex = index;
                        RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.ZOrderToFront, oldIndex);
                        RefreshVisuals(true, isPrimary);
                    }
                }
            });
            return lastIndex;
        }

        /// <summary>
        /// Moves one place up within the group. At the top of the list or of its group the layer
        /// stays put unless wrap is set, in which case MoveLayerToBack sends it to the bottom of
        /// its group.
        /// </summary>
        public int MoveLayerForward(int index)
        {
            int newIndex = MoveLayerForward(index, false);
            return newIndex;
        }
        public int MoveLayerForward(int index, bool wrap)
        {
            int newIndex = index;

            DoIfLayerIndexValid(index, "MoveLayerForward", (layer) =>
                {
                    if (index == _layers.Count - 1)
                    {
                        if (wrap)
                            newIndex = MoveLayerToBack(index);
                    }
                    else
                    {
                        bool isPrimary = (index == 0);

                        if (_layers[index].LayerGroup != _layers[index + 1].LayerGroup)
                        {
                            if (wrap)
                                newIndex = MoveLayerToBack(index);
                        }
                        else
                        {
                            Layer tmp = _layers[index];
                            _layers.RemoveAt(index);
                            _layers.Insert(index + 1, tmp);
                            SetLayerIndices();
                            newIndex = index + 1;

                            RaiseLayerChanged(index + 1, ImaCompositionEditor.LayerChangeMode.ZOrderForward);
                            RefreshVisuals(true, isPrimary);
                        }
                    }
                });

            return newIndex;
        }

        /// <summary>
        /// Mirror of MoveLayerToFront toward the bottom of the group; any move requests a resize
        /// along with the full redraw.
        /// </summary>
        public int MoveLayerToBack(int index)
        {
            int lastIndex = index;

            DoIfLayerIndexValid(index, "MoveLayerToBack", (layer) => 
                {
                    if (index > 0 && _layers[index].LayerGroup == _layers[index - 1].LayerGroup)
                    {
                        int oldIndex = index;

                        while (index > 0 && _layers[index].LayerGroup == _layers[index - 1].LayerGroup)
                        {
                            Layer tmp = _layers[index];
                            _layers.RemoveAt(index);
                            _layers.Insert(index - 1, tmp);
                            SetLayerIndices();
                            index--;
                        }

                        lastIndex = index;
                        RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.ZOrderToBack, oldIndex);
                        RefreshVisuals(true, true);
                    }
                });

            return lastIndex;
        }

        /// <summary>
        /// One step down within the group; the resize decision uses the moved layer's IsPrimary
        /// after reindexing.
        /// </summary>
        public int MoveLayerBack(int index)
        {
            int newIndex = index;

            DoIfLayerIndexValid(index, "MoveLayerBack", (layer) =>                 
                {
                    if (index > 0 && _layers[index].LayerGroup == _layers[index - 1].LayerGroup)
                    {
                        Layer tmp = _layers[index];
                        _layers.RemoveAt(index);
                        _layers.Insert(index - 1, tmp);
                        SetLayerIndices();
                        bool isPrimary = tmp.IsPrimary;

                        newIndex = index - 1;

                        RaiseLayerChanged(index - 1, ImaCompositionEditor.LayerChangeMode.ZOrderBack);
                        RefreshVisuals(true, isPrimary);
                    }
                });
            return newIndex;
        }

        /// <summary>
        /// Re-reads size from an IEditableLayer tag; other tags are ignored. Scales are compared at
        /// 1/1000 precision by truncation, so 0.5004 and 0.5009 both count as 500. When they
        /// differ, Scale is replaced and the anchor restored; Center saves its start here, and
        /// other anchors rely on an earlier save. When they match but ScaleLayer set ScaleChanged,
        /// only the anchor is restored. FitContainRect layers copy composed and minimum sizes and,
        /// on a change, restore the anchor, re-apply containment and raise Size and Location.
        /// </summary>
        public void UpdateLayerFromTagProperties(int index, ImaCompositionEditor.LayerAnchorPoint anchorPoint)
        {
            DoIfLayerIndexValid(index, "UpdateLayerFromTagProperties", (layer) => 
            {
                IEditableLayer li = layer.Tag as IEditableLayer;

                if (li != null)
                {
                    int renderedScale = (int)(layer.Scale * 1000.0d);
                    int scaleFactor = (int)(li.ScaleFactor * 1000.0d);

                    if (layer.ScaleApplicationMode != ScaleApplicationMode.FitContainRect)
                    {
                        if (renderedScale != scaleFactor)
                        {
                            if (anchorPoint == ImaCompositionEditor.LayerAnchorPoint.Center)
                                SaveLayerStartingPosition(layer);

                            layer.Scale = li.ScaleFactor;
                            RestoreLayerAnchorPoint(layer, anchorPoint);
                            if (layer.LocationLimitMode == ImaCompositionEditor.LocationLimitMode.ContainToSpecifiedRegion)
                                RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Scale);
                            RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Location);
                        }
                        else if (layer.ScaleChanged)
                        {
                            RestoreLayerAnchorPoint(layer, anchorPoint);
                            CheckLayerLocation ( index, true );
                        }
                        else
                            CheckLayerLocation ( index, true );

                        layer.ScaleChanged = false;
                    }
                    else
                    {
                        layer.MinimumLayerHeight = li.MinComposedHeight;
                        layer.MinimumLayerWidth = li.MinComposedWidth;

                        bool sizeChanged = false;

                        if (layer.H != li.ComposedHeight) 
                        {
                            layer.H = li.ComposedHeight;
                            sizeChanged = true;
                        }
                        if (layer.W != li.ComposedWidth) 
                        {
                            layer.W = li.ComposedWidth;
                            sizeChanged = true;
                        }

                        if (sizeChanged)
                        {
                            RestoreLayerAnchorPoint(layer, anchorPoint);
                            ConstrainLayerToContainRegion(layer);
                            RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Size);
                            RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Location);
                        }
                    }
                }

            });
        }

        /// <summary>
        /// Returns the indices of layers under the point, topmost first. Non-selectable and hidden
        /// layers are filtered out unless the flags include them, and in Alpha mode nearly
        /// transparent pixels do not count as hits.
        /// </summary>
        public int[] GetLayersAtPoint(Point testPoint, bool includeNonSelectable, bool includeInvisible, ImaCompositionEditor.HitTestMode hitTestMode)
        {
            List<int> indexes = new List<Int32>();

            // Hit test topmost movable layer
            for (int i = _layers.Count - 1; i >= 0; i--)
            {
                bool skip = false;

                if (!includeNonSelectable)
                    skip = (_layers[i].Selectability == Selectability.NotSelectable);
                if (!includeInvisible)
                    skip = skip || _layers[i].Hidden;

                if (!skip)
                {
                    int? layerCorner = null;
                    bool hitTest = _layers[i].BoundsHitTest(testPoint, hitTestMode, ref layerCorner);

                    if (hitTest)
                        indexes.Add(i);
                }
            }

            int[] retvalIndexes = indexes.ToArray();

            return retvalIndexes;
        }

        /// <summary>
        /// None for an invalid index or a layer without content.
        /// </summary>
        public ImaCompositionEditor.RoiPanDirection CanPanLayerContentRoi(int index)
        {
            ImaCompositionEditor.RoiPanDirection direction = ImaCompositionEditor.RoiPanDirection.None;

            DoIfLayerIndexValid(index, "CanPanLayerContentRoi", (layer) =>
            {
                if (layer.ContentImage != null)
                    direction = CanPanRoi(layer.ContentRoi);
            });

            return direction;
        }

        public ImaCompositionEditor.RoiPanDirection CanPanLayerRoi(int index)
        {
            ImaCompositionEditor.RoiPanDirection direction = ImaCompositionEditor.RoiPanDirection.None;

            DoIfLayerIndexValid(index, "CanPanLayerRoi", (layer) =>
                {
                    direction = CanPanRoi(layer.Roi);
                });

            return direction;
        }

        /// <summary>
        /// True while either crop side is still above the minimum, matching CheckRoi, which limits
        /// only the larger side.
        /// </summary>
        public bool CanZoomLayerIn(int index, float minimumLayerRoiWH)
        {
            bool canZoom = false;

            DoIfLayerIndexValid(index, "CanZoomLayerIn", (layer) =>
                {
                    canZoom = layer.Roi.Width > minimumLayerRoiWH || layer.Roi.Height > minimumLayerRoiWH;
                });

            return canZoom;
        }

        public bool CanZoomContentIn(int index, float minimumContentRoiWH)
        {
            bool canZoom = false;

            DoIfLayerIndexValid(index, "CanZoomContentIn", (layer) =>
            {
                if (layer.ContentImage != null)
                    canZoom = layer.ContentRoi.Width > minimumContentRoiWH || layer.ContentRoi.Height > minimumContentRoiWH;
            });

            return canZoom;
        }

        /// <summary>
        /// True only while both crop sides are below 1.
        /// </summary>
        public bool CanZoomLayerOut(int index)
        {
            bool canZoom = false;

            DoIfLayerIndexValid(index, "CanZoomLayerOut", (layer) =>
            {
                canZoom = layer.Roi.Width < 1 && layer.Roi.Height < 1;
            });

            return canZoom;
        }

        public bool CanZoomContentOut(int index)
        {
            bool canZoom = false;

            DoIfLayerIndexValid(index, "CanZoomContentOut", (layer) =>
            {
                if (layer.ContentImage != null)
                    canZoom = layer.ContentRoi.Width < 1 && layer.ContentRoi.Height < 1;
            });

            return canZoom;
        }

        /// <summary>
        /// An invalid index yields an empty rectangle.
        /// </summary>
        public RectangleF GetLayerRoi(int index)
        {
            RectangleF roi = new RectangleF();

            DoIfLayerIndexValid(index, "GetLayerRoi", (layer) =>
            {
                roi = layer.Roi;
            });

            return roi;
        }

        public float GetLayerRotateSnapDegrees(int index)
        {
            float rotateSnapDegrees = 0.0f;

            DoIfLayerIndexValid(index, "GetLayerRotateSnapDegrees", (layer) =>
                {
                    rotateSnapDegrees = layer.RotateSnapDegrees;
                });

            return rotateSnapDegrees;
        }

        public bool GetLayerMouseWheelRotateSnaps(int index)
        {
            bool mouseWheelRotateSnaps = false;

            DoIfLayerIndexValid(index, "GetLayerMouseWheelRotateSnaps", (layer) =>
                {
                    mouseWheelRotateSnaps = layer.MouseWheelRotateSnaps;
                });

            return mouseWheelRotateSnaps;
        }

        /// <summary>
        /// holeIndex receives the selected hole index, or -1 for an invalid layer; the returned
        /// crop is the layer's one content crop whatever hole is selected.
        /// </summary>
        public RectangleF GetLayerContentRoi(int index, ref int holeIndex)
        {
            RectangleF roi = new RectangleF();
            int newholeIndex = -1;

            DoIfLayerIndexValid(index, "GetLayerContentRoi", (layer) => 
                {
                    newholeIndex = layer.SelectedHoleIndex;
                    roi = layer.ContentRoi;
                });

            holeIndex = newholeIndex;
            return roi;
        }

        /// <summary>
        /// An invalid index returns NotLimited here, and the next getter returns RelativeScale.
        /// </summary>
        public ImaCompositionEditor.ScaleLimitMode GetLayerScaleLimitMode(int index)
        {
            ImaCompositionEditor.ScaleLimitMode scaleLimitMode = ImaCompositionEditor.ScaleLimitMode.NotLimited;

            DoIfLayerIndexValid(index, "GetLayerScaleLimitMode", (layer) =>
                {
                    scaleLimitMode = layer.ScaleLimitMode;
                });

            return scaleLimitMode;
        }

        public ScaleApplicationMode GetLayerScaleApplicationMode(int index)
        {
            ScaleApplicationMode scaleApplicationMode = ScaleApplicationMode.RelativeScale;

            DoIfLayerIndexValid(index, "GetLayerScaleApplicationMode", (layer) =>
                {
                    scaleApplicationMode = layer.ScaleApplicationMode;
                });

            return scaleApplicationMode;
        }

        public bool GetLayerHasDropShadow(int index)
        {
            bool hasDropShadow = false;

            DoIfLayerIndexValid(index, "GetLayerHasDropShadow", (layer) =>
                {
                    hasDropShadow = layer.DropShadowVisible;
                });

            return hasDropShadow;
        }

        /// <summary>
        /// An invalid index yields the most restrictive value for each ability.
        /// </summary>
        public void GetLayerProperties(int index, ref Movability movability, ref Sizeability sizeability, ref Rotatability rotatability, ref Selectability selectability)
        {
            Layer layer = null;

            DoIfLayerIndexValid(index, "GetLayerProperties", (foundlayer) => 
                {
                layer = foundlayer;
                });

            movability = ((layer != null) ?  layer.Movability : Movability.NotMovable);
            sizeability = ((layer != null) ? layer.Sizability : Sizeability.NotSizeable);
            selectability = ((layer != null) ? layer.Selectability : Selectability.NotSelectable);
            rotatability = ((layer != null) ? layer.Rotatability : Rotatability.NotRotatable);
        }

        /// <summary>
        /// -1 when the layer index is invalid or the layer has no holes.
        /// </summary>
        public int GetLayerSelectedContentHole(int layerIndex)
        {
            int selectedHoleIndex = -1;

            DoIfLayerIndexValid(layerIndex, "GetLayerSelectedContentHole", (layer) =>
                {
                    if (layer.Holes != null && layer.Holes.Count > 0)
                    {
                        selectedHoleIndex = layer.SelectedHoleIndex;
                    }
                });

            return selectedHoleIndex;
        }

        /// <summary>
        /// Returns a clone of the selected hole rather than the layer's own entry, or null when
        /// there are no holes.
        /// </summary>
        public ImaCompositionEditor.HoleInfo GetLayerSelectedContentHoleInfo(int layerIndex)
        {
            ImaCompositionEditor.HoleInfo hole = null;

            DoIfLayerIndexValid(layerIndex, "GetLayerSelectedContentHoleInfo", (layer) =>
                {
                    if (layer.Holes != null && layer.Holes.Count > 0)
                    {
                        hole = layer.Holes[layer.SelectedHoleIndex].Clone();
                    }
                });

            return hole;
        }

        /// <summary>
        /// -1 marks an invalid index, since a real opacity stays within 0 to 1.
        /// </summary>
        public float GetLayerOpacity(int index)
        {
            float opacity = -1.0f;

            DoIfLayerIndexValid(index, "GetLayerOpacity", (layer) =>
            {
                opacity = layer.Opacity;
            });

            return opacity;
        }

        public bool CanEnlargeSelectedLayer()
        {
            bool canEnlarge = CanEnlargeLayer(this.SelectedLayerIndex);
            return canEnlarge;
        }
        /// <summary>
        /// Compares Scale with MaxScale, whose value depends on the scale limit mode; under
        /// NotLimited MaxScale is double.MaxValue.
        /// </summary>
        public bool CanEnlargeLayer(int index)
        {
            bool canEnlarge = false;

            DoIfLayerIndexValid(index, "CanEnlargeLayer", (layer) =>
                {
                    canEnlarge = layer.Scale < layer.MaxScale;
                });

            return canEnlarge;
        }

        public bool CanShrinkSelectedLayer()
        {
            bool canShrink = CanShrinkLayer(this.SelectedLayerIndex);
            return canShrink;
        }
        public bool CanShrinkLayer(int index)
        {
            bool canShrink = false;

            DoIfLayerIndexValid(index, "CanShrinkLayer", (layer) =>
                {
                    canShrink = layer.Scale > layer.MinScale;
                });

            return canShrink;
        }

        public bool GetLayerVisibility(int index)
        {
            bool visible = false;

            DoIfLayerIndexValid(index, "GetLayerVisibility", (layer) =>
            {
                visible = !layer.Hidden;                
            });

            return visible;
        }

        /// <summary>
        /// Matches by reference: == on object compares identity, so an equal but distinct tag is
        /// not found. Returns the lowest matching index, or -1.
        /// </summary>
        public int GetLayerIndex(object tag)
        {
            int found = -1;

            for (int i = 0; i < _layers.Count; i++)
            {
                if (tag == _layers[i].Tag)
                {
                    found = i;
                    break;
                }
            }

            return found;
        }

        public object GetLayerTag(int index)
        {
            object tag = null;

            DoIfLayerIndexValid(index, "GetLayerTag", (layer) =>
                {
                    tag = layer.Tag;
                });

            return tag;
        }

        public int LayerCount
        {
            get { return _layers.Count; }
        }

        /// <summary>
        /// With an unknown tag the index is -1, which DoIfLayerIndexValid logs; the outputs become
        /// 0 and false is returned.
        /// </summary>
        public bool GetLayerInfo(object tag, ref int index, ref double x, ref double y, ref double scale, ref double angle)
        {
            index = GetLayerIndex(tag);

            object tag2 = null;
            bool didIt = GetLayerInfo(index, ref tag2, ref x, ref y, ref scale, ref angle);

            return didIt;
        }

        public bool GetLayerInfo(int index, ref object tag, ref double x, ref double y, ref double scale, ref double angle)
        {
            Layer theLayer = null;

            DoIfLayerIndexValid(index, "GetLayerInfo", (layer) =>
            {
                theLayer = layer;
            });

            tag = ((theLayer != null ) ? theLayer.Tag : null);
            x = ((theLayer != null) ? theLayer.X : 0);
            y = ((theLayer != null) ? theLayer.Y : 0);
            scale = ((theLayer != null) ? theLayer.Scale : 0);
            angle = ((theLayer != null) ? theLayer.Angle : 0);

            bool didIt = (theLayer != null);
            return didIt;
        }

        /// <summary>
        /// Unlike the other getters, throws ArgumentOutOfRangeException for a bad index instead of
        /// logging.
        /// </summary>
        public int GetLayerGroup(int index)
        {
            int group = -1;

            if (index < 0 || index >= _layers.Count)
                throw new ArgumentOutOfRangeException("index");

            DoIfLayerIndexValid(index, "GetLayerGroup", (layer) =>
            {
                group = _layers[index].LayerGroup;
            });

            return group;
        }

        /// <summary>
        /// VisualBounds is set by Draw, so this returns null until the layer has been drawn. The
        /// Graphics made from rendering only supplies the context Region.GetBounds needs, and the
        /// bounds are rounded to whole pixels.
        /// </summary>
        public Rectangle? GetLayerControlBoundingBox(int index, Image rendering)
        {
            Rectangle? bounds = null;

            DoIfLayerIndexValid(index, "GetLayerScreenBoundingBox", (layer) =>
            {
                if (layer.VisualBounds != null)
                {
                    RectangleF visBounds;

                    using (Graphics g = Graphics.FromImage(rendering))
                    {
                        visBounds = layer.VisualBounds.GetBounds(g);
                    }

                    Rectangle box = new Rectangle((int)Math.Round(visBounds.X),
											      (int)Math.Round(visBounds.Y),
											      (int)Math.Round(visBounds.Width),
											      (int)Math.Round(visBounds.Height));

                    bounds = new Rectangle?(box);
                }
            });

            return bounds;
        }

        /// <summary>
        /// A hole is searched for only when the point is inside the layer, and the hole search
        /// skips excludeHoleIndex and non-selectable holes. Returns null when no hole is hit.
        /// </summary>
        public int? GetLayerContentHoleAtPoint(int index, Point testPoint, out bool pointIsWithinLayer, int? excludeHoleIndex, ImaCompositionEditor.HitTestMode layerHitTestMode)
        {
            int? holeIndex = null;
            bool pointIsWithinLayerVal = false;

            DoIfLayerIndexValid(index, "GetLayerContentHoleAtPoint", (layer) =>
                {
                    int? layerCorner = null;
                    pointIsWithinLayerVal = layer.BoundsHitTest(testPoint, layerHitTestMode, ref layerCorner);

                    if (pointIsWithinLayerVal)
                    {
                        int tmp = layer.ContentHoleHitTest(testPoint, layerHitTestMode, ref layerCorner, excludeHoleIndex);
                        if (tmp != -1)
                            holeIndex = tmp;
                    }
                });

            pointIsWithinLayer = pointIsWithinLayerVal;

            return holeIndex;
        }

        /// <summary>
        /// Applies the layer's location limit; immovable layers are not checked.
        /// CenterPointToParentBounds keeps the centre on the canvas by writing the clamped centre
        /// into StartCenterX and StartCenterY and letting RestoreLayerCenterPoint move the layer
        /// there: a centre at x -30 becomes 0, shifting X right by 30 pixels' worth of the frame.
        /// ContainToSpecifiedRegion defers to ConstrainLayerToContainRegion. A redraw and events
        /// follow only when something changed and raiseEvents is set.
        /// </summary>
        public void CheckLayerLocation ( int index, bool raiseEvents )
        {
            DoIfLayerIndexValid(index, "CheckLayerLocation", (layer) =>
            {
                bool layerChanged = false;

                if (layer.Movability != Movability.NotMovable)
                {
                    switch (layer.LocationLimitMode)
                    {
                        case ImaCompositionEditor.LocationLimitMode.NotLimited:
                            break;
                        case ImaCompositionEditor.LocationLimitMode.CenterPointToParentBounds:
                            layer.StartCenterX = layer.CenterX;
                            layer.StartCenterY = layer.CenterY;
                            if (layer.CenterX < 0)
                            {
                                layer.StartCenterX = 0;
                                layerChanged = true;
                            }
                            if (layer.CenterX > this.Width)
                            {
                                layer.StartCenterX = this.Width;
                                layerChanged = true;
                            }
                            if (layer.CenterY < 0)
                            {
                                layer.StartCenterY = 0;
                                layerChanged = true;
                            }
                            if (layer.CenterY > this.Height)
                            {
                                layer.StartCenterY = this.Height;
                                layerChanged = true;
                            }
                            if (layerChanged)
                                RestoreLayerCenterPoint(layer);
                            break;
                        case ImaCompositionEditor.LocationLimitMode.ContainToSpecifiedRegion:
                            layerChanged = ConstrainLayerToContainRegion(layer);
                            break;
                        default:
                            throw new Exception("Unknown LocationLimitMode encountered: " + layer.LocationLimitMode);
                    }
                }
                if (layerChanged & raiseEvents)
                {
                    RefreshVisuals(false);
                    if (layer.ScaleApplicationMode == ScaleApplicationMode.FitContainRect)
                        RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Size);
                    RaiseLayerChanged(index, ImaCompositionEditor.LayerChangeMode.Location);
                }
            });
        }

        /// <summary>
        /// Decodes a LayerChangedAction call into the values a handler reads, such as position,
        /// size, scale, angle or crop. For ZOrderForward and ZOrderBack val1 is the index before
        /// the move; for Selected, ZOrderToFront and ZOrderToBack it is the originalVal passed in;
        /// for HoleSelected val1 is the new hole and val2 the old one. The outputs stay unchanged
        /// for an invalid index.
        /// </summary>
        public void GetChangedValues(int index, ImaCompositionEditor.LayerChangeMode whatChanged, int originalVal, ref double val1, ref double val2, ref object tag)
        {
            Layer layer = null;

            DoIfLayerIndexValid(index, "GetChangedValues", (l) => 
                {
                    layer = l;
                });

            if (layer != null)
            {
                tag = layer.Tag;
                switch (whatChanged)
                {
                    case ImaCompositionEditor.LayerChangeMode.Added:
                        break;
                    case ImaCompositionEditor.LayerChangeMode.Removed:
                        break;
                    case ImaCompositionEditor.LayerChangeMode.Angle:
                        val1 = layer.Angle;
                        break;
                    case ImaCompositionEditor.LayerChangeMode.Location:
                        val1 = layer.X;
                        val2 = layer.Y;
                        break;
                    case ImaCompositionEditor.LayerChangeMode.Size:
                        val1 = layer.W;
                        val2 = layer.H;
                        break;
                    case ImaCompositionEditor.LayerChangeMode.Scale:
                        val1 = layer.Scale;
                        break;
                    case ImaCompositionEditor.LayerChangeMode.Selected:
                        val1 = originalVal;
                        break;
                    case ImaCompositionEditor.LayerChangeMode.ZOrderForward:
                        val1 = index - 1;
                        break;
                    case ImaCompositionEditor.LayerChangeMode.ZOrderBack:
                        val1 = index + 1;
                        break;
                    case ImaCompositionEditor.LayerChangeMode.ContentRoiXY:
                        val1 = layer.ContentRoi.X;
                        val2 = layer.ContentRoi.Y;
                        break;
                    case ImaCompositionEditor.LayerChangeMode.ContentRoiWH:
                        val1 = layer.ContentRoi.Width;
                        val2 = layer.ContentRoi.Height;
                        break;
                    case ImaCompositionEditor.LayerChangeMode.ZOrderToFront:
                        val1 = originalVal;
                        break;
                    case ImaCompositionEditor.LayerChangeMode.ZOrderToBack:
                        val1 = originalVal;
                        break;
                    case ImaCompositionEditor.LayerChangeMode.RoiXY:
                        val1 = layer.Roi.X;
                        val2 = layer.Roi.Y;
                        break;
                    case ImaCompositionEditor.LayerChangeMode.RoiWH:
                        val1 = layer.Roi.Width;
                        val2 = layer.Roi.Height;
                        break;
                    case ImaCompositionEditor.LayerChangeMode.HoleSelected:
                        // use as index, originalVal, because index is layer index
                        val1 = layer.SelectedHoleIndex;
                        val2 = originalVal;
                        break;
                    default:
                        throw new Exception("Unknown LayerChangeMode value encountered: " + whatChanged);
                }
            }
        }

        /// <summary>
        /// Only MaySelect layers can pass; corner receives the grab corner found by the hit test.
        /// </summary>
        public bool IsLayerSelectableAtPoint(int index, Point point, ImaCompositionEditor.HitTestMode layerHitTestMode, ref int? corner)
        {
            bool retval = false;
            Layer layer = null;

            DoIfLayerIndexValid(index, "LayerSelectableAtPoint", (l) =>
                {
                    layer = l;
                });

            if (layer != null && layer.Selectability == Selectability.MaySelect)
                retval = layer.BoundsHitTest(point, layerHitTestMode, ref corner);

            return retval;
        }

        /// <summary>
        /// While moving or sizing a layer whose margin is visible and non-zero, the test uses the
        /// area inside the margin, so the margin band does not count as a hit. When the layer is
        /// hit, inContent says whether the point is also in the selected hole.
        /// </summary>
        public bool IsPointWithinSelectedLayer(ref int? corner, ref int? holeCorner, ref bool inContent, ref Point mousePoint, ImaCompositionEditor.HitTestMode layerHitTestMode, bool movinOrSizing)
        {
            bool retval = false;

            if (SelectedLayer != null)
            {
                //we probably want to go ahead and grab the Margin and be able to move that alone.
                if (SelectedLayer.SolidMarginVisible && SelectedLayer.AnyMarginWidthsNotZero && movinOrSizing)                
                    retval = SelectedLayer.InsideMarginHitTest ( mousePoint, layerHitTestMode, ref corner );            
                else 
                    retval = SelectedLayer.BoundsHitTest(mousePoint, layerHitTestMode, ref corner);

                if (retval)
                    inContent = SelectedLayer.SelectedHoleHitTest(mousePoint, layerHitTestMode, ref holeCorner);

            }

            return retval;
        }

        /// <summary>
        /// Proper name for SelectNoLayer which calls this method
        /// </summary>
        public void SelectNoLayer()
        {
            SelectLayer(null);
        }
        /// <summary>
        /// ModelChanged(true) is raised on every call, even when the selection is unchanged; the
        /// Selected event fires only when the layer reference changes, with -1 as the index when
        /// clearing.
        /// </summary>
        private void SelectLayer(Layer newSelectedLayer)
        {
            bool changed = (_selectedLayer != newSelectedLayer);

            _selectedLayer = newSelectedLayer;
            RaiseModelChanged(true);

            if (changed)
                RaiseLayerChanged(this.SelectedLayerIndex, ImaCompositionEditor.LayerChangeMode.Selected);
        }

        /// <summary>
        /// delta: Amount to increment when choosing a new size for the selected layer
        /// </summary>
        /// <param name="sizeDelta"></param>
        /// <returns></returns>
        public double ResizeSelectedLayer(double sizeDelta)
        {
            double retval = 0;

            // Uses the layer's own scale limits.
            if (_selectedLayer != null)
                retval = ResizeSelectedLayer(sizeDelta, _selectedLayer.MinScale, _selectedLayer.MaxScale);

            return retval;
        }

        /// <summary>
        /// Adds sizeDelta instead of multiplying. Returns 0 with no selection and the unchanged
        /// Scale for a non-sizeable layer. FitContainRect layers add it to both W and H, limited by
        /// the minimum sizes and 1: W 0.3 with minimum 0.25 and delta -0.1 changes by only -0.05.
        /// Others add it to Scale within lowLimit and highLimit. A change under 0.0001 returns
        /// early without restoring the centre or raising events. The return value is Scale in both
        /// modes.
        /// </summary>
        public double ResizeSelectedLayer(double sizeDelta, double lowLimit, double highLimit)
        {
            double scale = 0;

            if (_selectedLayer == null)
                scale = 0;
            else if (_selectedLayer.Sizability != Sizeability.Sizeable)
                scale = _selectedLayer.Scale;
            else
            {
                CalculateLayerPosition(_selectedLayer);
                SaveLayerStartingPosition(_selectedLayer);

                if (_selectedLayer.ScaleApplicationMode == ScaleApplicationMode.FitContainRect)
                {
                    double dw = sizeDelta;
                    double dh = sizeDelta;

                    if (this._selectedLayer.W + dw <= this._selectedLayer.MinimumLayerWidth.GetValueOrDefault())
                        dw = this._selectedLayer.MinimumLayerWidth.GetValueOrDefault() - this._selectedLayer.W;
                    if (this._selectedLayer.H + dh <= this._selectedLayer.MinimumLayerHeight.GetValueOrDefault())
                        dh = this._selectedLayer.MinimumLayerHeight.GetValueOrDefault() - this._selectedLayer.H;

                    if (this._selectedLayer.W + dw > Layer.MaximumLayerWidth)
                        dw = Layer.MaximumLayerWidth - this._selectedLayer.W;
                    if (this._selectedLayer.H + dh > Layer.MaximumLayerHeight)
                        dh = Layer.MaximumLayerHeight - this._selectedLayer.H;

                    if (Math.Abs(dw) < 0.0001 && Math.Abs(dh) < 0.0001)
                        return _selectedLayer.Scale;

                    this._selectedLayer.W += dw;
                    this._selectedLayer.H += dh;
                    this._selectedLayer.HasStaleImage = true;

                }
                else
                {
                    if (sizeDelta < 0)
                    {
                        if (this._selectedLayer.Scale + sizeDelta < lowLimit)
                            sizeDelta = lowLimit - this._selectedLayer.Scale;
                    }
                    else
                    {
                        if (this._selectedLayer.Scale + sizeDelta > highLimit)
                            sizeDelta = highLimit - this._selectedLayer.Scale;
                    }

                    if (Math.Abs(sizeDelta) < 0.0001)
                        return _selectedLayer.Scale;

                    this._selectedLayer.Scale += sizeDelta;
                }
                this.RestoreSelectedLayerCenterPoint();

                // The primary flag is passed as the redraw-all flag, so other layers are redrawn
                // only when the primary changes size.
                bool renderedLastIsSelectedPrimary = this._selectedLayer.IsPrimary;
                RaiseModelChanged(renderedLastIsSelectedPrimary);

                int selectedindex = SelectedLayerIndex;
                if (_selectedLayer.ScaleApplicationMode == ScaleApplicationMode.FitContainRect)
                    RaiseLayerChanged(selectedindex, ImaCompositionEditor.LayerChangeMode.Size);
                else
                    RaiseLayerChanged(selectedindex, ImaCompositionEditor.LayerChangeMode.Scale);

                RaiseLayerChanged(selectedindex, ImaCompositionEditor.LayerChangeMode.Location);

                scale = this._selectedLayer.Scale;
            }

            return scale;
        }

        /// <summary>
        /// True only when a layer sits directly above in the same group, which is when
        /// MoveLayerForward moves without wrapping.
        /// </summary>
        public bool CanSelectedLayerBeMovedForward()
        {
            bool retVal = false;

            if (_selectedLayer == null)
                retVal = false;
            else if (_selectedLayer.Index == _layers.Count - 1)
                retVal = false;
            else
                retVal = _layers[_selectedLayer.Index + 1].LayerGroup == _selectedLayer.LayerGroup;

            return retVal;
        }

        /// <summary>
        /// Mirror check for the layer directly below.
        /// </summary>
        public bool CanSelectedLayerBeMovedBack()
        {
            bool retVal = false;

            if (_selectedLayer == null)
                retVal = false;
            else if (_selectedLayer.Index == 0)
                retVal = false;
            else
                retVal = _layers[_selectedLayer.Index - 1].LayerGroup == _selectedLayer.LayerGroup;

            return retVal;
        }

        /// <summary>
        /// Selects the first MaySelect layer above the current one; hidden layers qualify. If none
        /// is found and wrap is set, the selection is cleared, which raises events, and the search
        /// restarts from index 0. With 4 layers, selection 2 and only layer 1 selectable, wrapping
        /// ends on layer 1; without wrap nothing changes.
        /// </summary>
        public void SelectNextLayerForward(bool wrap)
        {
            bool found = false;

            int oldSelection = SelectedLayerIndex;

            for (int i = oldSelection + 1; i < _layers.Count; i++)
            {
                if (_layers[i].Selectability == Selectability.MaySelect)
                {
                    SelectLayer(_layers[i]);
                    found = true;
                    break;
                }
            }

            if (wrap && !found)
            {
                SelectedLayerIndex = -1;
                SelectNextLayerForward(false);
            }

        }

        /// <summary>
        /// Treats no selection as one past the top, so the search starts at the topmost layer;
        /// otherwise it mirrors SelectNextLayerForward downward.
        /// </summary>
        public void SelectNextLayerBack(bool wrap)
        {
            bool found = false;

            int oldSelection = SelectedLayerIndex;
            if (oldSelection == -1) oldSelection = _layers.Count;

            for (int i = oldSelection - 1; i >= 0; i--)
            {
                if (_layers[i].Selectability == Selectability.MaySelect)
                {
                    SelectLayer(_layers[i]);
                    found = true;
                    break;
                }
            }

            if (wrap && !found)
            {
                SelectedLayerIndex = -1;
                SelectNextLayerBack(false);
            }
        }

        /// <summary>
        /// null when nothing is selected.
        /// </summary>
        public Layer GetSelectedLayerParent()
        {
            Layer parentL = null;

            if (SelectedLayer != null)
            {
                parentL = GetLayerParent(SelectedLayer);
            }

            return parentL;
        }

        /// <summary>
        /// The selected-layer forms pass SelectedLayerIndex, so with nothing selected the -1 is
        /// logged by DoIfLayerIndexValid and nothing happens.
        /// </summary>
        public void EnlargeSelectedLayer(ImaCompositionEditor.LayerAnchorPoint anchorPoint, float zoomFactor)
        {
            this.EnlargeLayer(this.SelectedLayerIndex, anchorPoint, zoomFactor);
        }
        public void EnlargeSelectedLayer(float zoomFactor)
        {
            this.EnlargeLayer(this.SelectedLayerIndex, zoomFactor);
        }

        public void ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection direction, float shiftFactor)
        {
            this.ShiftLayer(this.SelectedLayerIndex, direction, shiftFactor);
        }

        public void ShrinkSelectedLayer(float zoomFactor)
        {
            this.ShrinkLayer(this.SelectedLayerIndex, zoomFactor);
        }
        public void ShrinkSelectedLayer(bool raiseEvents, float zoomFactor)
        {
            this.ShrinkLayer(this.SelectedLayerIndex, raiseEvents, zoomFactor);
        }
        public void ShrinkSelectedLayer(ImaCompositionEditor.LayerAnchorPoint anchorPoint, float zoomFactor)
        {
            this.ShrinkLayer(this.SelectedLayerIndex, anchorPoint, zoomFactor);
        }
        public void ShrinkSelectedLayer(ImaCompositionEditor.LayerAnchorPoint anchorPoint, bool raiseEvents, float zoomFactor)
        {
            this.ShrinkLayer(this.SelectedLayerIndex, anchorPoint, raiseEvents, zoomFactor);
        }

        public Movability GetSelectedLayerMovability()
        {
            Movability retVal = Movability.NotMovable;

            if (SelectedLayer != null)
                retVal = SelectedLayer.Movability;

            return retVal;
        }

        public Sizeability GetSelectedLayerSizability()
        {
            Sizeability retVal = Sizeability.NotSizeable;

            if (SelectedLayer != null)
                retVal = SelectedLayer.Sizability;

            return retVal;
        }

        public double GetSelectedLayerAngle()
        {
            // anticipates values in degrees, assuming 360 degree revolutions
            double retVal = 0;

            if (SelectedLayer != null)
                retVal = SelectedLayer.Angle;

            return retVal;
        }

        public bool GetSelectedLayerIsPrimary()
        {
            bool retVal = false;

            if (SelectedLayer != null)
                retVal = SelectedLayer.IsPrimary;

            return retVal;
        }

        public Rotatability GetSelectedLayerRotatability()
        {
            Rotatability retVal = Rotatability.NotRotatable;

            if (SelectedLayer != null)
                retVal = SelectedLayer.Rotatability;

            return retVal;
        }

        /// <summary>
        /// Frames are kept here for the host; this class adds and clears them but does not draw
        /// them.
        /// </summary>
        private List<ImaCompositionEditor.FrameInfo> _frameInfoList;
        public List<ImaCompositionEditor.FrameInfo> FrameInfoList
        {
            get { return _frameInfoList; }
            set { _frameInfoList = value; }
        }

        /// <summary>
        /// Creates the list on first use; each added frame raises ModelChanged(false).
        /// </summary>
        public void AddCanvasFrame(double normalizedwidth, Color color)
        {
            if (_frameInfoList == null)
                _frameInfoList = new List<ImaCompositionEditor.FrameInfo>();

            ImaCompositionEditor.FrameInfo frameinfo = new ImaCompositionEditor.FrameInfo(normalizedwidth, color);

            _frameInfoList.Add(frameinfo);

            RaiseModelChanged(false);
        }

        public void ClearAllCanvasFrames()
        {
            if (_frameInfoList != null)
                _frameInfoList.Clear();

            RaiseModelChanged(false);

        }

        /// <summary>
        /// Pushes the setting to every current layer; enabled handles on a sizeable layer widen its
        /// hit area and shift its point transform.
        /// </summary>
        public bool EnableSizeabilityHandles
        {
            get
            {
                return DefaultSizeHandlesEnabled;
            }
            set
            {
                DefaultSizeHandlesEnabled = value;
                foreach (Layer li in _layers)
                    li.SizeHandlesEnabled = value;
            }
        }
        /// <summary>
        /// With CTSRotation, hole angles enter draw ROIs, hole hit tests and hole highlights. Draw
        /// ROIs are computed when holes are assigned, changed or appended, so changing the mode
        /// later does not recompute holes already on a layer.
        /// </summary>
        private ImaCompositionEditor.LayerContentHoleAngleIntention _layerContentHoleMode;
        public ImaCompositionEditor.LayerContentHoleAngleIntention LayerContentHoleAngleMode
        {
            get { return _layerContentHoleMode; }
            set { _layerContentHoleMode = value; }
        }
        #endregion Model functionality from the orginal ImaCompositionEditor class

        #region Model Layer Manipulation
        /// <summary>
        /// Positions a layer against its frame and returns that frame. The frame is the whole
        /// canvas unless the layer uses ApplyAfterComposition and has a parent, in which case it is
        /// the parent's ChildDrawRect from the parent's last position. A Graphics made from the
        /// layer's own image gives the rotation code a context; failures, such as an image GDI+
        /// cannot draw on, are logged and the frame is still returned. A null layer returns the
        /// canvas.
        /// </summary>
        public RectangleF CalculateLayerPosition(Layer layer)
        {
            float left = 0, top = 0, width = Width, height = Height;

            if (layer != null)
            {
                try
                {
                    Layer parentL = GetLayerParent(layer);

                    // got to have a parent layer to reference against preset the parent var to null
                    // for the case where we want no parent
                    if (parentL != null)
                    {
                        if (layer.PrimaryLayerRoiTreatment == ImaCompositionEditor.PrimaryLayerRoiTreatment.ApplyAfterComposition)
                        {
                            left = parentL.ChildDrawRect.X;
                            top = parentL.ChildDrawRect.Y;
                            width = parentL.ChildDrawRect.Width;
                            height = parentL.ChildDrawRect.Height;
                        }
                    }
                    if (layer.Image != null)
                    {
                        using (Graphics g = Graphics.FromImage(layer.Image))
                        {
                            layer.CalculatePosition(g, left, top, width, height, layer.IsPrimary);
                        }
                    }
                }
                catch (Exception ex)
                {
                    _log.LogErr("Error calculating layer position: " + ex.ToString());
                }
            }

            return new RectangleF(left, top, width, height);
        }
        #endregion

        #region functionality moved from RpCompositionForm into CompositionModel

        /// <summary>
        /// Click cycling: tests at most LayerCount candidates from a mode-specific start, stops on
        /// reaching the selected layer, and selects the first selectable, non-primary layer under
        /// the point. Forward with 4 layers and layer 1 selected tries 2, 3 and 0, then stops at 1.
        /// Topmost counts down from the top and stops at the selection, or at -1 when nothing is
        /// selected.
        /// </summary>
        public void GetNextClickedLayer(Point clickPoint, ImaCompositionEditor.SelectNextLayerOnClickMode mode, ImaCompositionEditor.HitTestMode layerHitTestMode)
        {
            for (int i = GetFirstClickLayerIndex(mode), n = 0; n < LayerCount && i != SelectedLayerIndex; i = GetNextClickLayerIndex(i, mode), n++)
            {
                Layer layer = _layers[i];
                if (layer.Selectability == Selectability.MaySelect && !layer.IsPrimary)
                {
                    int? layerHit = 0;
                    bool hitTest = _layers[i].BoundsHitTest(clickPoint, layerHitTestMode, ref layerHit);
                    if (hitTest)
                    {
                        SelectedLayerIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Forward starts just above the selection and wraps to 0, which is also the start when
        /// nothing is selected; Topmost starts at the top layer.
        /// </summary>
        private int GetFirstClickLayerIndex(ImaCompositionEditor.SelectNextLayerOnClickMode mode)
        {
            int index = -1;

            switch (mode)
            {
                case ImaCompositionEditor.SelectNextLayerOnClickMode.Forward:
                    index = SelectedLayerIndex + 1;
                    if (index >= LayerCount)
                        index = 0;
                    break;
                case ImaCompositionEditor.SelectNextLayerOnClickMode.Topmost:
                    index = LayerCount - 1;
                    break;
                default:
                    throw new Exception("Invalid SelectNextLayerOnClick value for GetFirstClickLayerIndex: " + mode);
            }

            return index;
        }

        /// <summary>
        /// Forward wraps at the end of the list; Topmost only decrements and relies on the caller's
        /// stop conditions.
        /// </summary>
        private int GetNextClickLayerIndex(int index, ImaCompositionEditor.SelectNextLayerOnClickMode mode)
        {
            switch (mode)
            {
                case ImaCompositionEditor.SelectNextLayerOnClickMode.Forward:
                    index++;
                    if (index >= LayerCount)
                        index = 0;
                    break;
                case ImaCompositionEditor.SelectNextLayerOnClickMode.Topmost:
                    index--;
                    break;
                default:
                    throw new Exception("Invalid SelectNextLayerOnClick value for GetNextClickLayerIndex: " + mode);
            }

            return index;
        }
        #endregion


        /// <summary>
        /// Four direction flags, each false until set.
        /// </summary>
        public class CanShiftResults
        {
            public bool canMoveUp = false;
            public bool canMoveDown = false;
            public bool canMoveLeft = false;
            public bool canMoveRight = false;

        }

        /// <summary>
        /// One layer: source image and crop (Roi), placement (X and Y as fractions of the frame,
        /// sized by Scale or by W and H depending on ScaleApplicationMode), angle, abilities,
        /// content image and holes, shadow and margin. CalculatePosition turns these into DrawRect,
        /// DeltaX, DeltaY and the centre, which hit tests, constraints and Draw read.
        /// LayerInfoProvider must point at the owning model before positioning, drawing or
        /// assigning angled holes.
        /// </summary>
        public class Layer
        {
            /// <summary>
            /// Constructor to construct ziplayer.
            /// </summary>
            public Layer(Image image, IEditableLayer tag, bool isBorder)
                : this
                    (
                        image
                        , tag
                        , tag.XLocation
                        , tag.YLocation
                        , tag.ComposedWidth
                        , tag.ComposedHeight
                        , tag.MinComposedWidth
                        , tag.MinComposedHeight
                        , tag.ScaleApplicationMode == ScaleApplicationMode.RelativeScale ? 1.0d : tag.ScaleFactor
                        , tag.RotationAngle
                        , tag.LayerGroup
                        , tag.Selectability
                        , tag.Rotatability
                        , tag.Movability
                        , tag.Sizeability
                        , tag.RotationAngleLocationMode
                        , isBorder
                    )
            {
            }

            /// <summary>
            /// Image is assigned before Scale, so the Scale setter sees an effective maximum of
            /// double.MaxValue and only the minimum applies: a scale of 0 is stored as 0.001.
            /// StartWidth and StartHeight are seeded from the initial size.
            /// </summary>
            public Layer(Image image, object tag, double x, double y, double w, double h, double? minW, double? minH, double scale, double angle)
            {
                Image = image;
                Tag = tag;
                X = x;
                Y = y;
                W = w;
                H = h;
                MinimumLayerWidth = minW;
                MinimumLayerHeight = minH;
                Scale = scale;
                Angle = angle;
                _startHeight = H;
                _startWidth = W;
            }

            /// <summary>
            /// Leaves ScaleApplicationMode at the field default, FitProportionallyToParent;
            /// AddLayer then decides the mode.
            /// </summary>
            public Layer
            (
                  Image image
                , object tag
                , double x
                , double y
                , double width
                , double height
                , double? minWidth
                , double? minHeight
                , double scale
                , double angle
                , int layergroup
                , Selectability selectability
                , Rotatability rotatability
                , Movability movability
                , Sizeability sizability
                , RotationAngleLocationMode rotationAngleLocationMode
                , bool isBorder
            )
                : this(image, tag, x, y, width, height, minWidth, minHeight, scale, angle)
            {
                LayerGroup = layergroup;
                Selectability = selectability;
                Rotatability = rotatability;
                Movability = movability;
                Sizability = sizability;
                RotationAngleLocationMode = rotationAngleLocationMode;
                IsBorder = isBorder;
            }

            /// <summary>
            /// Sets FitContainRect and passes scale 0, which the Scale setter raises to 0.001.
            /// </summary>
            public Layer
            (
                  Image image
                , object tag
                , double x
                , double y
                , double w
                , double h
                , double? minW
                , double? minH
                , double angle
                , int layergroup
                , Selectability selectability
                , Rotatability rotatability
                , Movability movability
                , Sizeability sizability
                , bool isBorder
            )
                : this(image, tag, x, y, w, h, minW, minH, 0.0d, angle)
            {
                ScaleApplicationMode = ScaleApplicationMode.FitContainRect;
                LayerGroup = layergroup;
                Selectability = selectability;
                Rotatability = rotatability;
                Movability = movability;
                Sizability = sizability;
                IsBorder = isBorder;
            }

            /// <summary>
            /// Snapshot read by RestoreLayerAnchorPoint and by the contain-region clamp.
            /// </summary>
            public void SaveStartingValues()
            {
                StartCenterX = CenterX;
                StartCenterY = CenterY;
                StartX = X;
                StartY = Y;
                StartWidth = W;
                StartHeight = H;
                StartAngle = Angle;
                StartScale = Scale;
                StartRoi = Roi;
                StartContentRoi = ContentRoi;
            }

            #region constants
            /// <summary>
            /// Alpha targets for HitTest. Bounds tests pass TotallyTransparent, so pixels within
            /// AlphaTolerance of 0 are misses: alpha 2 misses and alpha 4 hits. Hole tests pass
            /// TotallyOpaque, so pixels within 3 of 255 are misses and opaque parts of the layer
            /// image do not count as the hole.
            /// </summary>
            private byte TotallyTransparent = (byte)(0);
            private byte TotallyOpaque = (byte)(255);
            private byte AlphaTolerance = (byte)(3);

            /// <summary>
            /// W and H are fractions of the parent frame, so 1 is the full frame.
            /// </summary>
            public const double MaximumLayerWidth = 1.0d;
            public const double MaximumLayerHeight = 1.0d;

            /// <summary>
            /// Display rect for highlight has to be subset of main composition area, otherwise
            /// it causes spilling over into status area and toolbars.  So we put it entirely
            /// inside. The grab handle should work even so though.
            /// </summary>
            public float _grabHandleRectOffset = 30.0f;
            #endregion

            #region Private member variables (ugh)

            /// <summary>
            /// No upper limit until a caller sets one.
            /// </summary>
            private double _maxScale = double.MaxValue;

            private double _minScale = MinimumScaleValue;

            private bool _sizeHandlesEnabled = false;
            public bool SizeHandlesEnabled
            {
                set { this._sizeHandlesEnabled = value; }
            }

            private RectangleF _startRoi = new RectangleF(0, 0, 1, 1);

            /// <summary>
            /// Crop of the image in 0 to 1 units, the whole image by default. The DrawRect setter
            /// divides by its width and height, so a zero-size crop gives infinite child frames.
            /// </summary>
            private RectangleF _roi = new RectangleF(0, 0, 1, 1);

            // The "inset" ROI of this layer corresponding to an area that the contents must be is (default entire image area)
            private RectangleF _containRoi = new RectangleF(0, 0, 1, 1);

            private ImaCompositionEditor.ScaleLimitMode _scaleLimitMode = ImaCompositionEditor.ScaleLimitMode.LimitToMaxRenderedSize;
            private ScaleApplicationMode _scaleApplicationMode = ScaleApplicationMode.FitProportionallyToParent;
            private int _layergroup;
            private Selectability _selectability;
            private Rotatability _rotatability;
            private Movability _movability;
            private Sizeability _sizability;
            private float _opacity = 1.0f;

            private double _x;
            private double _y;
            private double _w;
            private double _h;
            private double _scale;
            private double _angle;
            private Image _image;
            private object _tag;
            private int _index;

            /// <summary>
            /// Draw state written by CalculatePosition: the translation applied after rotation, the
            /// centre in canvas pixels, and the source-to-screen scale.
            /// </summary>
            private float _deltaX;
            private float _deltaY;
            private float _centerX;
            private float _centerY;
            private float _drawScale;
            private RectangleF _drawRect;
            private RectangleF _innerRect;
            private float _startCenterX;
            private float _startCenterY;
            private double _startX;
            private double _startY;
            private double _startWidth;
            private double _startHeight;
            private double _startAngle;
            private double _startScale;

            /// <summary>
            /// Overwritten by AddLayer from the model defaults.
            /// </summary>
            float _shadowOpacity = 0.5f;
            float _shadowBlurWidth= 0.01f;
            float _shadowAngle = 0.01f;
            float _shadowOffset= 0.01f;
            Color _shadowColor = Color.Black;

            bool _solidMarginUseUniformWidth = true;
            float _solidMarginUniformWidth = 0.005f;
            /// <summary>
            /// Per-side margin widths kept in a RectangleF: X is left, Y is top, Width is right and
            /// Height is bottom, as the Solid*Width properties map them.
            /// </summary>
            RectangleF _solidMarginWidths = new RectangleF(0, 0, 0, 0);
            Color _solidMarginColor = Color.White;
            float _solidMarginCropBias = 0.2f;
            /// <summary>
            /// Fractions of the cropped image height and width that RenderLayerImage last kept when
            /// fitting it to the area inside the margin.
            /// </summary>
            float _innerHeightPct = 1.0f;
            float _innerWidthPct = 1.0f;

            // Let's alleviate some unnecessary redraw by creating a value to indicate if this
            // a primary layer.
            private bool _isPrimary;
            // As above in our use of primary, we have roots in this variable too. Identifies layers that
            // have been created to provide hard pixel borders or interior dead spots on a layers as a separate
            // image so thay can be drawn without image scaling artifacts.
            private bool _isBorder;

            // Here's our log 
            private Logging.LoggingHelper _log;
            // Reference back to the owner of this class instance - this was the composite editor now it's the control icing the layer model
            private CompositionModel _layerInfoProvider;

            private Image _contentImage;
            private List<ImaCompositionEditor.HoleInfo> _holes;
            private RectangleF _contentRoi;
            private bool _hidden;
            private float _rotateSnapDegrees;
            private bool _mouseWheelRotateSnaps;
            private RectangleF _contentDrawRect;
            private RectangleF _startContentRoi;
            private RotationAngleLocationMode _rotationAngleLocationMode;
            /// <summary>
            /// Scale at which the drawn image reaches its limit in the current frame, recomputed by
            /// CalculatePosition_Step1 and reset to _maxScale when the image changes.
            /// </summary>
            private double _effectiveMaxScale;
            private int _selectedHoleIndex;
            private ImaCompositionEditor.PrimaryLayerRoiTreatment _primaryLayerRoiTreatment;

            private bool _hasDropShadow;
            private Image _dropShadowImage;
            /// <summary>
            /// Set by any property that affects the shadow; Draw rebuilds the shadow bitmap once
            /// and clears it.
            /// </summary>
            private bool _needNewDropShadow = false;
            private bool _solidMarginVisible;
            private Color? _boundsHighlightColor;
            private Color? _boundsHighlightBkgndColor;
            private Drawing2D.DashStyle _boundsHighlightDashStyle = Drawing2D.DashStyle.Dash;
            private float[] _boundHighlightDashPattern;
            private ImaCompositionEditor.LocationLimitMode _locationLimitMode;

            private bool _scaleChanged = false;

            private bool _disableBoundsHilightOnLayerOnly;
            private double? _minimumLayerWidth;
            private double? _minimumLayerHeight;

            /// <summary>
            /// Set when a FitContainRect layer is resized without a new image; cleared by the Image
            /// setter.
            /// </summary>
            private bool _hasStaleImage = false;
            #endregion
            #region Public wrappers (duh, come on man!)

            public ImaCompositionEditor.LocationLimitMode LocationLimitMode
            {
                get { return _locationLimitMode; }
                set { _locationLimitMode = value; }
            }

            public bool ScaleChanged
            {
                get { return _scaleChanged; }
                set { _scaleChanged = value; }
            }

            public ImaCompositionEditor.ScaleLimitMode ScaleLimitMode
            {
                get { return _scaleLimitMode; }
                set { _scaleLimitMode = value; }
            }

            /// <summary>
            /// Clamped into 0 to 1 on assignment.
            /// </summary>
            public float Opacity
            {
                get
                {
                    return _opacity;
                }
                set
                {
                    _opacity = value;

                    if (_opacity < 0)
                        _opacity = 0;
                    if (_opacity > 1)
                        _opacity = 1;
                }
            }

            public ScaleApplicationMode ScaleApplicationMode
            {
                get { return _scaleApplicationMode; }
                set { _scaleApplicationMode = value; }
            }

            public RotationAngleLocationMode RotationAngleLocationMode
            {
                get { return _rotationAngleLocationMode; }
                set { _rotationAngleLocationMode = value; }
            }

            public ImaCompositionEditor.PrimaryLayerRoiTreatment PrimaryLayerRoiTreatment
            {
                get { return _primaryLayerRoiTreatment; }
                set { _primaryLayerRoiTreatment = value; }
            }

            public RectangleF StartContentRoi
            {
                get { return _startContentRoi; }
                set { _startContentRoi = value; }
            }

            public RectangleF ContentDrawRect
            {
                get { return _contentDrawRect; }
                set { _contentDrawRect = value; }
            }


            public bool Hidden
            {
                get { return _hidden; }
                set { _hidden = value; }
            }

            public Image ContentImage
            {
                get { return _contentImage; }
                set { _contentImage = value; }
            }

            public RectangleF ContentRoi
            {
                get { return _contentRoi; }
                set { _contentRoi = value; }
            }

            /// <summary>
            /// Clamps on assignment: negatives become 0 and values past the end become the last
            /// index. With no hole list, a non-negative value is kept; with an empty list the
            /// result is -1.
            /// </summary>
            public int SelectedHoleIndex
            {
                get { return _selectedHoleIndex; }
                set
                {
                    _selectedHoleIndex = value;

                    if (_selectedHoleIndex < 0)
                        _selectedHoleIndex = 0;
                    if (_holes != null && _selectedHoleIndex > _holes.Count - 1)
                        _selectedHoleIndex = _holes.Count - 1;

                    RefreshDropShadow();
                }
            }
            /// <summary>
            /// null when there are no holes.
            /// </summary>
            public RectangleF? SelectedHoleRoi
            {
                get
                {
                    if (_holes == null || _holes.Count == 0)
                        return null;

                    return _holes[_selectedHoleIndex].Roi;
                }
            }
            public ImaCompositionEditor.HoleInfo SelectedHoleInfo
            {
                get
                {
                    if (_holes == null || _holes.Count == 0)
                        return null;

                    return _holes[_selectedHoleIndex];
                }
            }
            /// <summary>
            /// Draw ROI of the selected hole, which is larger than the hole itself for rotated
            /// holes in CTSRotation mode.
            /// </summary>
            public RectangleF? SelectedHoleContentDrawRoi
            {
                get
                {
                    if (_holes == null || _holes.Count == 0)
                        return this.SelectedHoleRoi;

                    return _holes[_selectedHoleIndex].DrawRoi;
                }
            }

            /// <summary>
            /// Assigning a list recomputes each hole's draw ROI.
            /// </summary>
            public List<ImaCompositionEditor.HoleInfo> Holes
            {
                get { return _holes; }
                set
                {
                    _holes = value;
                    SetHoleDrawRois();
                }
            }

            private void SetHoleDrawRois()
            {
                if (_holes == null)
                    return;

                foreach (ImaCompositionEditor.HoleInfo hole in this.Holes)
                    SetHoleDrawRoi(hole);
            }

            /// <summary>
            /// For a rotated hole in CTSRotation mode, enlarges the draw ROI about the hole centre
            /// so rotated content still covers the hole; otherwise the draw ROI is the hole itself.
            /// The angle is folded into 0 to 90 (120 becomes 60, 150 becomes 30), and the factor is
            /// cos + r × sin, with r the hole's long side over its short side in pixels: a 200 by
            /// 100 hole at 30 degrees grows by 0.866 + 2 × 0.5 = 1.866. LayerInfoProvider is read
            /// only for non-zero angles.
            /// </summary>
            private void SetHoleDrawRoi(ImaCompositionEditor.HoleInfo hole)
            {
                if (Math.Abs(hole.Angle) > 0.0001f && this.LayerInfoProvider.LayerContentHoleAngleMode == ImaCompositionEditor.LayerContentHoleAngleIntention.CTSRotation)
                {
                    // needed for computing draw roi

                    RectangleF roiWH = hole.Roi;

                    RectangleF roi = new RectangleF
                    (
                        roiWH.X * _image.Width,
                        roiWH.Y * _image.Height,
                        roiWH.Width * _image.Width,
                        roiWH.Height * _image.Height
                    );

                    double fixedAngle = 90 - Math.Abs(90 - (hole.Angle % 180));
                    double angleInRadians = Math.Abs(Radians(fixedAngle));

                    double widthToHeightRatio = (roi.Width > roi.Height)
                        ? roi.Width / roi.Height
                        : roi.Height / roi.Width;

                    double SinVal = Math.Sin(angleInRadians);
                    double CosVal = Math.Cos(angleInRadians);

                    double scaleFactor = (CosVal + widthToHeightRatio * SinVal);

                    float drawRoiWidth = (float)(roiWH.Width * scaleFactor);
                    float drawRoiHeight = (float)(roiWH.Height * scaleFactor);

                    hole.DrawRoi = new RectangleF
                    (
                        (float)(roiWH.X - ((drawRoiWidth - roiWH.Width) / 2)),
                        (float)(roiWH.Y - ((drawRoiHeight - roiWH.Height) / 2)),
                        drawRoiWidth,
                        drawRoiHeight
                    );
                }
                else
                    hole.DrawRoi = hole.Roi;

            }

            /// <summary>
            /// No range check here; the model's SetLayerContentHoleProperties validates holeIndex
            /// first.
            /// </summary>
            public void SetHoleProperties
            (
                  int holeIndex
                , RectangleF? roi
                , double? angle
                , bool? highlight
                , int? clientIndex
                , object tag
                , bool setTag
            )
            {
                ImaCompositionEditor.HoleInfo hole = this.Holes[holeIndex];
                bool setDrawRoi = false;

                if (roi != null)
                {
                    hole.Roi = (RectangleF)roi;
                    setDrawRoi = true;
                }

                if (angle != null)
                {
                    hole.Angle = (double)angle;
                    setDrawRoi = true;
                }
                if (highlight != null)
                    hole.Highlight = (bool)highlight;

                if (setTag)
                    hole.Tag = tag;

                if (setDrawRoi)
                    this.SetHoleDrawRoi(hole);
            }

            /// <summary>
            /// Computes the draw ROI before adding and returns the index the hole now has.
            /// </summary>
            public int AppendHole(ImaCompositionEditor.HoleInfo holeToAdd)
            {
                if (this.Holes == null)
                    this.Holes = new List<ImaCompositionEditor.HoleInfo>();

                int newHoleIndex = this.Holes.Count;
                SetHoleDrawRoi(holeToAdd);

                this.Holes.Add(holeToAdd);
                return newHoleIndex;
            }

            public ImaCompositionEditor.HoleInfo RemoveLayerContentHole(int holeIndex)
            {
                ImaCompositionEditor.HoleInfo hole = this.Holes[holeIndex];

                this.Holes.RemoveAt(holeIndex);

                return hole;
            }

            /// <summary>
            /// True when any hole is highlighted; RenderLayerImage then outlines those holes
            /// instead of the layer bounds.
            /// </summary>
            private bool HaveHolesToHighlight
            {
                get
                {
                    bool haveHolesToHighlight = false;

                    if (this.Holes != null)
                    {
                        foreach (ImaCompositionEditor.HoleInfo hole in this.Holes)
                        {
                            if (hole.Highlight)
                            {
                                haveHolesToHighlight = true;
                                break;
                            }
                        }
                    }

                    return haveHolesToHighlight;
                }
            }

            public List<int> HolesToHighlight
            {
                set
                {
                    foreach (ImaCompositionEditor.HoleInfo hole in this.Holes)
                        hole.Highlight = false;

                    if (value != null)
                        foreach (int i in value)
                        {
                            if (i >= _holes.Count)
                                throw new Exception(string.Format("Error - invalid index passed in HolesToHighlight. Holes={0}, Index={1}", _holes.Count, i));
                            this.Holes[i].Highlight = true;
                        }
                }
            }

            //
            // Image ROI's can be thought of as a "zoom" factor for this layer. Used
            // in conjunction with the (now supplemental) X,Y values and scale.  Controlling 
            // roi in addition to X, Y, and scale for blending these two modes of composition.

            // ROI as it appears on this layer
            public RectangleF Roi
            {
                // Setting the crop marks the shadow stale; DrawRect and ChildDrawRect keep their
                // old values until the next position calculation.
                get { return _roi; }
                set
                {
                    _roi = value;
                    RefreshDropShadow();
                }
            }

            // ContainRoi
            public RectangleF ContainRoi { get { return _containRoi; } set { _containRoi = value; } }

            /// <summary>
            /// Border layers are what GetLayerParent returns and the candidates for the primary
            /// layer.
            /// </summary>
            public bool IsBorder { get { return _isBorder; } set { _isBorder = value; } }

            // The layerInfoProvider that we're using
            public CompositionModel LayerInfoProvider { get { return _layerInfoProvider; } set { _layerInfoProvider = value; } }

            // This Is the Logging Helper that we Use
            public Logging.LoggingHelper LoggingHelper { get { return _log; } set { _log = value; } }

            // The item's layer group
            public int LayerGroup { get { return _layergroup; } set { _layergroup = value; } }

            // The item's selectability status
            public Selectability Selectability { get { return _selectability; } set { _selectability = value; } }

            // The item's rotatability status
            public Rotatability Rotatability { get { return _rotatability; } set { _rotatability = value; } }

            // The item's movability status
            public Movability Movability { get { return _movability; } set { _movability = value; } }

            // The item's sizability status
            public Sizeability Sizability { get { return _sizability; } set { _sizability = value; } }

            // X location of layer
            public double X { get { return _x; } set { _x = value; } }

            // Y location of layer
            public double Y { get { return _y; } set { _y = value; } }
            // Width of layer
            public double W { get { return _w; } set { _w = value; } }

            // Height of layer
            public double H { get { return _h; } set { _h = value; } }

            /// <summary>
            /// Null means no minimum; ScaleLayer and ResizeSelectedLayer treat it as 0.
            /// </summary>
            public double? MinimumLayerWidth { get { return _minimumLayerWidth; } set { _minimumLayerWidth = value; } }

            public double? MinimumLayerHeight { get { return _minimumLayerHeight; } set { _minimumLayerHeight = value; } }
            // Scale to be applied to layer
            public double Scale
            {
                // Clamps on assignment by limit mode. LimitToMaxScale uses _maxScale, or the
                // effective maximum when contained; LimitToMaxRenderedSize uses the effective
                // maximum when positive. For a FitProportionallyToParent layer in an 800 by 600
                // frame with a 400 by 300 crop, the effective maximum is 600 × 400 / 300 / 600 =
                // 1.333, so Scale 2 is stored as 1.333. NotLimited stores the value as given.
                get { return _scale; }
                set
                {
                    _scale = value;

                    switch (_scaleLimitMode)
                    {
                        case ImaCompositionEditor.ScaleLimitMode.LimitToMaxScale:
                            double maxScale = _maxScale;
                            if (_locationLimitMode == ImaCompositionEditor.LocationLimitMode.ContainToSpecifiedRegion)
                                maxScale = _effectiveMaxScale;
                            if (_scale > maxScale)
                                _scale = maxScale;
                            if (_scale < _minScale)
                                _scale = _minScale;
                            break;
                        case ImaCompositionEditor.ScaleLimitMode.LimitToMaxRenderedSize:
                            if (_effectiveMaxScale > 0 && _scale > _effectiveMaxScale)
                                _scale = _effectiveMaxScale;
                            if (_scale < _minScale)
                                _scale = _minScale;
                            break;
                        case ImaCompositionEditor.ScaleLimitMode.NotLimited:
                            break;
                        default:
                            throw new Exception("Unknown ScaleLimitMode encountered: " + _scaleLimitMode);
                    }

                    RefreshDropShadow();
                }
            }


            /// <summary>
            /// The getter answers by limit mode; the setter stores the user maximum that
            /// LimitToMaxScale and contained layers use.
            /// </summary>
            public double MaxScale
            {
                get
                {
                    switch (_scaleLimitMode)
                    {
                        case ImaCompositionEditor.ScaleLimitMode.NotLimited:
                            return Double.MaxValue;
                        case ImaCompositionEditor.ScaleLimitMode.LimitToMaxRenderedSize:
                            return _effectiveMaxScale;
                        case ImaCompositionEditor.ScaleLimitMode.LimitToMaxScale:
                            if (_locationLimitMode == ImaCompositionEditor.LocationLimitMode.ContainToSpecifiedRegion)
                                return _effectiveMaxScale;
                            return _maxScale;
                        default:
                            throw new Exception("Unknown ScaleLimitMode encountered: " + _scaleLimitMode);
                    }
                }
                set
                {
                    _maxScale = value;
                }
            }

            /// <summary>
            /// NotLimited reports the model minimum constant; the other modes report the stored
            /// minimum.
            /// </summary>
            public double MinScale
            {
                get
                {
                    switch (_scaleLimitMode)
                    {
                        case ImaCompositionEditor.ScaleLimitMode.NotLimited:
                            return MinimumScaleValue;
                        case ImaCompositionEditor.ScaleLimitMode.LimitToMaxScale:
                        case ImaCompositionEditor.ScaleLimitMode.LimitToMaxRenderedSize:
                            return _minScale;
                        default:
                            throw new Exception("Unknown ScaleLimitMode encountered: " + _scaleLimitMode);
                    }
                }
                set
                {
                    _minScale = value;
                }
            }

            // Angle to be applied to layer
            public double Angle { get { return _angle; } set { _angle = value; } }

            // Displayed image of layer
            public Image Image
            {
                // A new image clears the stale flag and resets the effective maximum to the user
                // maximum until the next position calculation.
                get { return _image; }
                set
                {
                    _image = value;
                    HasStaleImage = false;
                    _effectiveMaxScale = _maxScale;
                    RefreshDropShadow();
                }
            }

            public bool HasStaleImage
            {
                get { return _hasStaleImage; }
                set { _hasStaleImage = value; }
            }

            // Client tagged data
            public object Tag { get { return _tag; } set { _tag = value; } }

            // Index of layer
            public int Index { get { return _index; } set { _index = value; } }

            /// <summary>
            /// Written by CalculatePosition. DeltaX and DeltaY are the translation that Draw and
            /// TransformPoints apply after rotating about the DrawRect centre.
            /// </summary>
            public float DeltaX { get { return _deltaX; } set { _deltaX = value; } }
            public float DeltaY { get { return _deltaY; } set { _deltaY = value; } }
            public float CenterX { get { return _centerX; } set { _centerX = value; } }
            public float CenterY { get { return _centerY; } set { _centerY = value; } }
            public float DrawScale { get { return _drawScale; } set { _drawScale = value; } }

            public float DropShadowOpacity
            {
                get { return _shadowOpacity; }
                set
                {
                    _shadowOpacity = value;
                    RefreshDropShadow();
                }
            }
            public float DropShadowBlurWidth
            {
                get { return _shadowBlurWidth; }
                set
                {
                    _shadowBlurWidth = value;
                    RefreshDropShadow();
                }
            }
            public float DropShadowAngle
            {
                get { return _shadowAngle; }
                set
                {
                    _shadowAngle = value;
                    RefreshDropShadow();
                }
            }
            public float DropShadowOffset
            {
                get { return _shadowOffset; }
                set
                {
                    _shadowOffset = value;
                    RefreshDropShadow();
                }
            }
            public Color DropShadowColor
            {
                get { return _shadowColor; }
                set
                {
                    _shadowColor = value;
                    RefreshDropShadow();
                }
            }
            public bool SolidMarginVisible
            {
                get { return _solidMarginVisible; }
                set
                {
                    _solidMarginVisible = value;
                    RefreshDropShadow();
                }
            }

            public float SolidMarginCropBias { get { return _solidMarginCropBias; } 
                set
                {
                    _solidMarginCropBias = value;
                    RefreshDropShadow();
                }
            }

            public Color SolidMarginColor { get { return _solidMarginColor; } set { _solidMarginColor = value; } }

            public float SolidMarginUniformWidth { get { return _solidMarginUniformWidth; } set { _solidMarginUniformWidth = value; } }

            public bool SolidMarginUseUniformWidth { get { return _solidMarginUseUniformWidth; } set { _solidMarginUseUniformWidth = value; } }

            public float SolidMarginLeftWidth { get { return _solidMarginWidths.X; } set { _solidMarginWidths.X = value; } }

            public float SolidMarginRightWidth { get { return _solidMarginWidths.Width; } set { _solidMarginWidths.Width = value; } }

            public float SolidMarginTopWidth { get { return _solidMarginWidths.Y; } set { _solidMarginWidths.Y = value; } }

            public float SolidMarginBottomWidth { get { return _solidMarginWidths.Height; } set { _solidMarginWidths.Height = value; } }

            /// <summary>
            /// In uniform mode only the uniform width counts; in per-side mode any positive side
            /// does.
            /// </summary>
            public bool AnyMarginWidthsNotZero
            {
                get
                {
                    bool isNotZero = (this.SolidMarginUniformWidth > 0);
                    if ( !this.SolidMarginUseUniformWidth )
                    {
                        isNotZero = (this.SolidMarginLeftWidth > 0 || this.SolidMarginRightWidth > 0 
                        || this.SolidMarginTopWidth > 0 || this.SolidMarginBottomWidth > 0);
                    }

                    return isNotZero;
                }
            }

            /// <summary>
            /// Frame for child layers: the full image's extent at the scale of the drawn crop,
            /// placed so the crop lines up with DrawRect. A 400 by 300 DrawRect with crop (0.25, 0,
            /// 0.5, 1) gives (-200, 0, 800, 300).
            /// </summary>
            public RectangleF ChildDrawRect { get; set; }

            public RectangleF InnerRect
            {
                get { return _innerRect; }
                private set
                {
                    _innerRect = value;
                }
            }

            public float InnerHeightPct
            {
                get { return _innerHeightPct; }
                private set
                {
                    _innerHeightPct = value;
                }
            }

            public float InnerWidthPct
            {
                get { return _innerWidthPct; }
                private set
                {
                    _innerWidthPct = value;
                }
            }

            /// <summary>
            /// Setting the drawn rectangle also derives ChildDrawRect and the inner rectangle left
            /// after the margin. A uniform margin uses the canvas width for all four sides: 0.005
            /// on an 800 wide canvas gives 4 pixels, so a 400 by 300 rectangle keeps 392 by 292
            /// inside. The shadow is marked stale only when the size changes, not on a move.
            /// </summary>
            public RectangleF DrawRect
            {
                get { return _drawRect; }
                set
                {
                    var oldDrawRect = _drawRect;
                    _drawRect = value;
                    ChildDrawRect = new RectangleF
                    {
                        X = -(_drawRect.Width * _roi.X / _roi.Width),
                        Y = -(_drawRect.Height * _roi.Y / _roi.Height),
                        Width = _drawRect.Width / _roi.Width,
                        Height = _drawRect.Height / _roi.Height
                    };

                    if (this._solidMarginVisible)
                    {
                        float left = 0;
                        float right = 0;
                        float top = 0;
                        float bottom = 0;

                        if (SolidMarginUseUniformWidth)
                        {
                            float renderedWidth = (float)(SolidMarginUniformWidth * LayerInfoProvider.Width);
                            bottom = renderedWidth;
                            top = renderedWidth;
                            right = renderedWidth;
                            left = renderedWidth;
                        }
                        else
                        {
                            left = (float)(SolidMarginLeftWidth * LayerInfoProvider.Width);
                            right = (float)(SolidMarginRightWidth * LayerInfoProvider.Width);
                            top = (float)(SolidMarginTopWidth * LayerInfoProvider.Height);
                            bottom = (float)(SolidMarginBottomWidth * LayerInfoProvider.Height);
                        }
            
                        _innerRect = new RectangleF(left, top, _drawRect.Width - (right + left), _drawRect.Height - (bottom + top));
                    }
                    else
                    {
                        _innerRect = _drawRect;
                        _innerHeightPct = 1.0f;
                        _innerWidthPct = 1.0f;
                    }

                    if (_drawRect.Width != oldDrawRect.Width || _drawRect.Height != oldDrawRect.Height)
                        RefreshDropShadow();
                }
            }

            public float StartCenterX { get { return _startCenterX; } set { _startCenterX = value; } }
            public RectangleF StartRoi { get { return _startRoi; } set { _startRoi = value; } }
            public float StartCenterY { get { return _startCenterY; } set { _startCenterY = value; } }
            public double StartX { get { return _startX; } set { _startX = value; } }
            public double StartY { get { return _startY; } set { _startY = value; } }
            public double StartAngle { get { return _startAngle; } set { _startAngle = value; } }
            public double StartScale { get { return _startScale; } set { _startScale = value; } }
            public double StartWidth { get { return _startWidth; } set { _startWidth = value; } }
            public double StartHeight { get { return _startHeight; } set { _startHeight = value; } }
            public bool IsPrimary { get { return _isPrimary; } set { _isPrimary = value; } }

            public float RotateSnapDegrees { get { return _rotateSnapDegrees; } set { _rotateSnapDegrees = value; } }
            public bool MouseWheelRotateSnaps { get { return _mouseWheelRotateSnaps; } set { _mouseWheelRotateSnaps = value; } }

            /// <summary>
            /// Width of layer after applying image roi
            /// </summary>
            public float Width
            {
                // Pixel size of the crop, for example 1000 × 0.5 = 500; the layer needs an image.
                get
                {
                    return (_image.Width * _roi.Width);
                }
            }

            /// <summary>
            /// Height of layer after applying image roi
            /// </summary>
            public float Height
            {
                get
                {
                    return (_image.Height * _roi.Height);
                }
            }

            /// <summary>
            /// Left of layer after applying image roi
            /// </summary>
            public float Left
            {
                // Pixel offset of the crop inside the image.
                get
                {
                    return (_image.Width * _roi.X);
                }
            }

            /// <summary>
            /// Top of layer after applying image roi
            /// </summary>
            public float Top
            {
                get
                {
                    return (_image.Height * _roi.Y);
                }
            }

            // the encompassing body of the layer's image after rotation and translation
            public Region VisualBounds { get; set; }

            /// <summary>
            /// Toggling marks the shadow stale, and GenerateDropShadow leaves no bitmap while the
            /// shadow is off.
            /// </summary>
            public bool DropShadowVisible { get { return _hasDropShadow; } set { _hasDropShadow = value; RefreshDropShadow(); } }

            /// <summary>
            /// Null until Draw has generated a shadow for a visible setting.
            /// </summary>
            public Image DropShadowImage { get { return _dropShadowImage; } }

            /// <summary>
            /// Enable bounds highlight
            /// </summary>
            /// <param name="boundsHighlightColor"></param>
            /// <param name="boundsHighlightDashStyle"></param>
            /// <param name="boundsHilightDashPattern"></param>
            public void EnableBoundsHighlight
            (
                  Color boundsHighlightColor
                , Drawing2D.DashStyle boundsHighlightDashStyle
                , float[] boundsHilightDashPattern
            )
            {
                _boundsHighlightBkgndColor = null;
                _boundsHighlightColor = boundsHighlightColor;
                _boundsHighlightDashStyle = boundsHighlightDashStyle;
                _boundHighlightDashPattern = boundsHilightDashPattern;

            }
            /// <summary>
            /// Enable bounds highlight
            /// </summary>
            /// <param name="boundsHighlightColor"></param>
            /// <param name="boundsHighlightBkgndColor"></param>
            /// <param name="boundsHighlightDashStyle"></param>
            /// <param name="boundsHilightDashPattern"></param>
            public void EnableBoundsHighlight
            (
                  Color boundsHighlightColor
                , Color boundsHighlightBkgndColor
                , Drawing2D.DashStyle boundsHighlightDashStyle
                , float[] boundsHilightDashPattern
            )
            {
                _boundsHighlightBkgndColor = boundsHighlightBkgndColor;
                _boundsHighlightColor = boundsHighlightColor;
                _boundsHighlightDashStyle = boundsHighlightDashStyle;
                _boundHighlightDashPattern = boundsHilightDashPattern;

            }
            /// <summary>
            /// Clears only the outline colour; a background colour, if set, is still drawn.
            /// </summary>
            public void DisableBoundsHilight()
            {
                _boundsHighlightColor = null;
            }

            /// <summary>
            /// Turns the bounds outline off with true or back on with false, without touching the
            /// colours.
            /// </summary>
            public void DisableBoundsHilight(bool layerOnly)
            {
                _disableBoundsHilightOnLayerOnly = layerOnly;
            }

            #endregion Properties

            // needed for computing draw rect parameters
            public int SizeHandleDimension { get; set; }
            /// <summary>
            /// Multiplier for corner grab zones, highlight pens and margin widths.
            /// </summary>
            public double HighlightScaleFactor { get; set; }

            #region Layer position code
            /// <summary>
            /// TranslateBeforeRotate places the unrotated rectangle at X and Y; the other mode
            /// places the rotated bounding box there.
            /// </summary>
            public void CalculatePosition(Graphics g, float parentX, float parentY, float parentWidth, float parentHeight, bool primaryLayer)
            {
                if (RotationAngleLocationMode == RotationAngleLocationMode.TranslateBeforeRotate)
                {
                    CalculatePositionTranslateFirst(g, parentX, parentY, parentWidth, parentHeight, primaryLayer);
                }
                else
                {
                    CalculatePositionRotateFirst(g, parentX, parentY, parentWidth, parentHeight, primaryLayer);
                }
            }

            /// <summary>
            /// Measures how much the rotated rectangle's bounding box differs from the unrotated
            /// one and adds half the difference to the offset, so X and Y refer to the bounding
            /// box. A 200 by 100 rectangle at 90 degrees has 100 by 200 bounds, giving an
            /// adjustment of -50 across and +50 down. On error the previous draw state is kept and
            /// the error is logged.
            /// </summary>
            public void CalculatePositionRotateFirst(Graphics g, float parentX, float parentY, float parentWidth, float parentHeight, bool primaryLayer)
            {
                try
                {
                    RectangleF srcRect;
                    float width;
                    double effectiveX;
                    double effectiveY;
                    RectangleF destRect;

                    CalculatePosition_Step1(parentX, parentY, parentWidth, parentHeight, primaryLayer, out srcRect, out width, out effectiveX, out effectiveY, out destRect);

                    // Rotate the destination rect about its own center to find the bounds it occupies once rotated
                    RectangleF rotatedBounds;
                    using (Drawing2D.Matrix rotationMatrix = new Drawing2D.Matrix())
                    {
                        rotationMatrix.RotateAt((float)this.Angle, new PointF(destRect.Width / 2, destRect.Height / 2));

                        // The Graphics transform is swapped for the rotation only while the
                        // corners are mapped, then put back so the caller's Graphics keeps its own
                        // transform.
                        var parentOldTransform = g.Transform;
                        g.Transform = rotationMatrix;
                        var points = new PointF[]
                            {
                                new PointF(destRect.X, destRect.Y), 
                                new PointF(destRect.X + destRect.Width, destRect.Y), 
                                new PointF(destRect.X + destRect.Width, destRect.Y + destRect.Height), 
                                new PointF(destRect.X, destRect.Y + destRect.Height)
                            };
                        g.TransformPoints(Drawing2D.CoordinateSpace.World, Drawing2D.CoordinateSpace.Page, points);
                        using (GraphicsPath path = new GraphicsPath(points, new byte[4] { 0, 1, 1, 1 }))
                        using (Region region = new Region(path))
                        {
                            rotatedBounds = region.GetBounds(g);
                        }
                        g.Transform = parentOldTransform;
                    }

                    float rotatedCenterX = rotatedBounds.Width / 2 + parentX;
                    float rotatedCenterY = rotatedBounds.Height / 2 + parentY;
                    float xAdjust = rotatedCenterX - (destRect.Width / 2 + parentX);
                    float yAdjust = rotatedCenterY - (destRect.Height / 2 + parentY);

                    float deltaX = (float)(parentWidth * effectiveX) + xAdjust;
                    float deltaY = (float)(parentHeight * effectiveY) + yAdjust;
                    float drawScale = (width / srcRect.Width);

                    DeltaX = deltaX;
                    DeltaY = deltaY;
                    DrawScale = drawScale;
                    DrawRect = destRect;

                    // Compute "true center" values needed for other calculations
                    CenterX = deltaX + (float)destRect.Width / 2 + parentX;
                    CenterY = deltaY + (float)destRect.Height / 2 + parentY;
                }
                catch (Exception ex)
                {
                    string msg = ex.Message;
                    _log.LogErr("Error in CalculatePosition: " + ex.ToString());
                }
            }

            public void CalculatePositionTranslateFirst(Graphics g, float parentX, float parentY, float parentWidth, float parentHeight, bool primaryLayer)
            {
                try
                {
                    RectangleF srcRect;
                    float width;
                    double effectiveX;
                    double effectiveY;
                    RectangleF destRect;

                    CalculatePosition_Step1(parentX, parentY, parentWidth, parentHeight, primaryLayer, out srcRect, out width, out effectiveX, out effectiveY, out destRect);

                    // Compute "true center" values needed for other calculations
                    float drawScale = (width / srcRect.Width);
                    DeltaX = (float)(parentWidth * effectiveX);
                    DeltaY = (float)(parentHeight * effectiveY);
                    DrawScale = drawScale;
                    DrawRect = destRect;

                    CenterX = (parentWidth * (float)effectiveX) + (float)destRect.Width / 2 + parentX;
                    CenterY = (parentHeight * (float)effectiveY) + (float)destRect.Height / 2 + parentY;
                }
                catch (Exception ex)
                {
                    string msg = ex.Message;
                    _log.LogErr("Error in CalculatePosition: " + ex.ToString());
                }
            }

            private void CalculatePosition_Step1(float parentX, float parentY, float parentWidth, float parentHeight, bool primaryLayer, out RectangleF srcRect, out float width, out double effectiveX, out double effectiveY, out RectangleF destRect)
            {
                Image image = Image;

                srcRect = new RectangleF(this.Left, this.Top, this.Width, this.Height);
                width = 0;

                float height = 0;
                effectiveX = this.X;
                effectiveY = this.Y;

                if (primaryLayer && LayerInfoProvider.PrimaryLayerRenderOption == ImaCompositionEditor.PrimaryLayerRenderMethod.RenderAsHoleContent)
                {
                    double fixedAngle = 90 - Math.Abs(90 - (this.Angle % 180));
                    double angleInRadians = Math.Abs(Radians(fixedAngle));

                    double widthToHeightRatio = (parentWidth > parentHeight)
                        ? parentWidth / parentHeight
                        : parentHeight / parentWidth;

                    double SinVal = Math.Sin(angleInRadians);
                    double CosVal = Math.Cos(angleInRadians);

                    double scaleFactor = (CosVal + widthToHeightRatio * SinVal);

                    width = (float)(parentWidth * scaleFactor);
                    height = (float)(parentHeight * scaleFactor);

                    double adjustedWidth = (SinVal * width) + (CosVal * height);
                    double adjustedHeight = (SinVal * height) + (CosVal * width);

                    effectiveX = -((adjustedHeight - parentWidth) / 2 / parentWidth);
                    effectiveY = -((adjustedWidth - parentHeight) / 2 / parentHeight);

                    if (this.ScaleApplicationMode == ScaleApplicationMode.RelativeScale)
                        this._effectiveMaxScale = this.Scale; // to prevent going beyond original image size
                    else
                        this._effectiveMaxScale = Double.MaxValue;
                }
                else
                {
                    switch (this.ScaleApplicationMode)
                    {
                        case ScaleApplicationMode.FitContainRect:
                            width = (float)(parentWidth * W);
                            height = (float)(parentHeight * H);

                            this._effectiveMaxScale = Double.MaxValue;

                            break;
                        case ScaleApplicationMode.FillRelativeSmaller:

                            width = (float)(parentWidth * Scale);
                            height = width * srcRect.Height / srcRect.Width;

                            this._effectiveMaxScale = Double.MaxValue;

                            break;

                        case ScaleApplicationMode.FillRelativeLarger:

                            height = (float)(parentHeight * Scale);
                            width = height * (srcRect.Width / srcRect.Height);

                            this._effectiveMaxScale = Double.MaxValue;

                            break;

                        case ScaleApplicationMode.FillProportionallyToParent:
                        case ScaleApplicationMode.FitProportionallyToParent:

                            float parentScale = Math.Min(parentWidth, parentHeight);

                            width = (float)(parentScale * Scale);
                            height = width * (srcRect.Height / srcRect.Width);

                            float parentContainHeight = parentHeight * this.ContainRoi.Height;
                            float contentHeight = parentContainHeight * srcRect.Width / srcRect.Height;

                            _effectiveMaxScale = ((double)contentHeight / (double)parentScale);

                            // Enforce user preferred max and min scales if we're contained - additional constraints need to be applied to be safe
                            if (_locationLimitMode == ImaCompositionEditor.LocationLimitMode.ContainToSpecifiedRegion)
                            {
                                if (_effectiveMaxScale < this._minScale)
                                    _effectiveMaxScale = MinScale;
                                else if (_effectiveMaxScale > this._maxScale)
                                    _effectiveMaxScale = this._maxScale;
                            }

                            if (height > parentHeight * this.ContainRoi.Height && this.ScaleApplicationMode == ScaleApplicationMode.FitProportionallyToParent)
                            {
                                height = parentHeight * this.ContainRoi.Height;

                                // contrain back to parent
                                width = (float)height * srcRect.Width / srcRect.Height;
                            }

                            break;

                        case ScaleApplicationMode.RelativeScale:
                            // Using width sizes rotation pivots from hte left hand side. The Scale property approximates this roughly, but is off by a little over a pixel
                            width = parentWidth;
                            height = width * srcRect.Height / srcRect.Width;

                            // to prevent going beyond original image size
                            this._effectiveMaxScale = this.Scale;

                            break;

                        default:
                            throw new Exception("Unknown ScaleApplicationMode value encountered: " + this.ScaleApplicationMode);
                    }
                }

                destRect = new RectangleF(parentX, parentY, width, height);
            }

            #endregion

            #region Layer visual bounds testing

            /// <summary>
            /// The meat of the problem in hit testing is determining which layer got hit.
            /// Users just see which one the wacking with their mouse affects in the beginning. Now with
            /// progressive layering, we actually need to know which one was whacked because something
            /// other than the locally owned alpha of each layer contributes to the onscreen look.
            ///
            /// This method computes
            /// where the layer we are actually's image was rendered.
            /// If it can "see" where that corners for the corners of
            /// this region are relative to the mouse pointer it can answer a question of "were you whacked".
            /// If there is a transparent region on the image that was whacked, "alpha" testing catches this
            /// trick and causes the a software hit test failure answer to be returned.
            /// </summary>
            public bool BoundsHitTest(Point mousePoint, ImaCompositionEditor.HitTestMode hitTestMode, ref int? corner)
            {
                bool hitTest = false;

                if (this.IsPrimary && LayerInfoProvider.PrimaryLayerRenderOption == ImaCompositionEditor.PrimaryLayerRenderMethod.RenderAsHoleContent)
                {
                    RectangleF holeRect = new RectangleF(0, 0, LayerInfoProvider.Width, LayerInfoProvider.Height);
                    hitTest = holeRect.Contains(mousePoint);
                    this.CornerHitTest(holeRect, mousePoint, ref corner);
                }
                else
                {
                    RectangleF destRect = this.DrawRect;
                    hitTest = HitTest(mousePoint, destRect, null, hitTestMode, this.TotallyTransparent, ref corner);
                }

                return hitTest;
            }

            public bool InsideMarginHitTest(Point mousePoint, ImaCompositionEditor.HitTestMode hitTestMode, ref int? corner)
            {
                var destRect = this._innerRect;
                bool hitTest = HitTest(mousePoint, destRect, null, hitTestMode, this.TotallyTransparent, ref corner);

                return hitTest;
            }

            public bool SelectedHoleHitTest(Point mousePoint, ImaCompositionEditor.HitTestMode hitTestMode, ref int? holeCorner)
            {
                RectangleF? srcRoi = this.SelectedHoleRoi;
                if (srcRoi == null)
                    return false;

                RectangleF destRoi = new RectangleF();

                // we want to be ablle to move holes that are stacked below or beyond the layer itself
                // but we won't pass in the hole roi or hole angle. Drawing shenanigans will be accounted
                // for in the ContentHoleHitTest function and any client content hole rendering function

                destRoi.Width = (this.DrawRect.Width * srcRoi.Value.Width);
                destRoi.Height = (this.DrawRect.Height * srcRoi.Value.Height);
                destRoi.X = this.DrawRect.X + (this.DrawRect.Width * srcRoi.Value.X);
                destRoi.Y = this.DrawRect.Y + (this.DrawRect.Height * srcRoi.Value.Y);

                double? holeAngle = (this.LayerInfoProvider.LayerContentHoleAngleMode == ImaCompositionEditor.LayerContentHoleAngleIntention.CTSRotation)
                    ? (double?)this.SelectedHoleInfo.Angle : null;

                var hitTest = HitTest(mousePoint, destRoi, holeAngle, hitTestMode, this.TotallyOpaque, ref holeCorner);

                return hitTest;
            }

            public int NonSelectedHoleHitTest(Point mousePoint, ImaCompositionEditor.HitTestMode hitTestMode, ref int? holeCorner)
            {
                int selectedHoleIndex = this.ContentHoleHitTest(mousePoint, hitTestMode, ref holeCorner, this.SelectedHoleIndex);

                return selectedHoleIndex;
            }

            public int ContentHoleHitTest(Point mousePoint, ImaCompositionEditor.HitTestMode hitTestMode, ref int? holeCorner, int? skipIndex)
            {
                int holeIndex = -1;

                if (this._holes != null)
                {
                    // Hit test topmost hole first
                    for (int i = this._holes.Count - 1; i >= 0; i--)
                    {
                        if (skipIndex != null && i == skipIndex)
                            continue;

                        RectangleF holeRoi = this._holes[i].Roi;

                        RectangleF destRoi = new RectangleF();

                        destRoi.Width = (this.DrawRect.Width * holeRoi.Width);
                        destRoi.Height = (this.DrawRect.Height * holeRoi.Height);
                        destRoi.X = (this.DrawRect.Width * holeRoi.X);
                        destRoi.Y = (this.DrawRect.Height * holeRoi.Y);

                        double? holeAngle = (this.LayerInfoProvider.LayerContentHoleAngleMode == ImaCompositionEditor.LayerContentHoleAngleIntention.CTSRotation)
                            ? (double?)this._holes[i].Angle : null;

                        bool hitTest = HitTest(mousePoint, destRoi, holeAngle, hitTestMode, this.TotallyOpaque, ref holeCorner);
                        if (hitTest && this._holes[i].Selectable == Selectability.MaySelect)
                        {
                            holeIndex = i;
                            break;
                        }
                    }
                }

                return holeIndex;
            }

            public void TransformContentHolePoints(Point[] inoutPoints)
            {
                RectangleF? srcRoi = SelectedHoleRoi;
                RectangleF destRoi = new RectangleF
                {
                    Width = (this.DrawRect.Width * srcRoi.Value.Width),
                    Height = (this.DrawRect.Height * srcRoi.Value.Height),
                    X = this.DrawRect.X + (this.DrawRect.Width * srcRoi.Value.X),
                    Y = this.DrawRect.Y + (this.DrawRect.Height * srcRoi.Value.Y)
                };

                this.TransformPoints(destRoi, inoutPoints, GetAngleForHole(this.SelectedHoleIndex));
            }

            public void TransformPoints(Point[] inoutPoints)
            {
                TransformPoints(this.DrawRect, inoutPoints, null);
            }

            public void TransformPoints(RectangleF destRect, Point[] inoutPoints, double? holeAngle)
            {
                double angle = Angle;
                if (holeAngle != null)
                    angle = (double)holeAngle;

                TransformPoints
                (
                    angle,
                    destRect,
                    inoutPoints
                );
            }

            public void TransformPoints(double angle, RectangleF destRect, Point[] inoutPoints)
                            {
                PointF rotationCenter = new PointF ( destRect.X + destRect.Width / 2, destRect.Y + destRect.Height / 2 );

                float translateX = DeltaX;
                float translateY = DeltaY;

                // if we have resize handles around the edge, we're really over there and not over here
                if (this._sizeHandlesEnabled && Sizability == Sizeability.Sizeable)
                {
                    translateX += this._grabHandleRectOffset / 2.0f;
                    translateY += this._grabHandleRectOffset / 2.0f;
                }

                this.SetupToTransformPoints 
                (
                    angle,
                    rotationCenter, 
                    translateX, 
                    translateY, 
                    (matrix) =>
                    {
                        matrix.Invert();
                        matrix.TransformPoints(inoutPoints);
                    }
                );


        }

            public void TransformPointFs (  double angle,
                                            PointF rotationCenter, 
                                            float translateX, 
                                            float translateY, 
                                            PointF[] inoutPoints 
                                            )
        {

            this.SetupToTransformPoints
            (
                angle,
                rotationCenter, 
                translateX, 
                translateY, 
                (matrix) => {matrix.TransformPoints(inoutPoints);}
            );

        }


            public void SetupToTransformPoints 
            (
                double angle,
                PointF rotationCenter,
                float translateX,
                float translateY,
                Action<Drawing2D.Matrix> transformPoints
            )
        {
            try
            {
                    using (Drawing2D.Matrix transformMatrix = new Drawing2D.Matrix ( ))
                    {
                        transformMatrix.RotateAt ( (float) angle, rotationCenter);
                        transformMatrix.Translate(translateX, translateY, Drawing2D.MatrixOrder.Append);

                        // Apply additional translation/rotation/scaling implied by parent layer (if any)
                        Layer parentL = LayerInfoProvider.GetLayerParent ( this );
                        if ( parentL != null )
                        {
                            parentL.ApplyParentTransforms ( transformMatrix, this );
                        }

                        if (transformPoints != null)
                            transformPoints(transformMatrix);

                    }
                }
                catch (Exception ex)
                {
                    string msg = ex.Message;
                _log.LogErr("Error in TransformPoints: " + ex.ToString());
            }
            }

            public bool HitTest(Point mousePoint, RectangleF subRect, double? subRectAngle, ImaCompositionEditor.HitTestMode hitTestMode, int alphaValue, ref int? corner)
            {
                bool retVal = false;

                if (_hidden == true)
                    return false;

            try
            {
                RectangleF hitRect = subRect;
                RectangleF destRect = DrawRect;

                        if (this._sizeHandlesEnabled == true && Sizability == Sizeability.Sizeable )
                        {
                            hitRect.X -= this._grabHandleRectOffset;
                            hitRect.Y -= this._grabHandleRectOffset;
                            hitRect.Width += this._grabHandleRectOffset;
                            hitRect.Height += this._grabHandleRectOffset;
                        }
                    Point[] testPoints = new Point[] { mousePoint };
                TransformPoints
                (
                    //Rotating the shape
                    destRect,
                    testPoints,
                    subRectAngle
                 );

                bool hit = hitRect.Contains(testPoints[0]);
                retVal = hit;

                    if (retVal && hitTestMode == ImaCompositionEditor.HitTestMode.Alpha)
                    {
                        float xOffset = (float)(testPoints[0].X - destRect.X);
                        float yOffset = (float)(testPoints[0].Y - destRect.Y);

                        // Compute coordinates within layer relative to destination screen coords
                        int imagex = (int)(this.Left + ((float)this.Width * xOffset / destRect.Width));
                        int imagey = (int)(this.Top + ((float)this.Height * yOffset / destRect.Height));

                        // Look up current pixel
                        byte pixelAlpha = ((Bitmap)_image).GetPixel(imagex, imagey).A;

                        // We can consider a pixel to be 'not hit' if it is in the alpha tolerance band.
                        // Pixels in the tolerance band will be anti-aliased amounts of translucency and are kind of
                        // an artifact -- avoid considering such pixels as valid layer hits to avoid intercepting
                        // clicks that lie in between valid pixel selections.
                        bool inAlphaToleranceBand = Math.Abs(pixelAlpha - alphaValue) <= AlphaTolerance;

                        if (hitTestMode == ImaCompositionEditor.HitTestMode.Alpha && inAlphaToleranceBand)
                            retVal = false;
                }

                    CornerHitTest(hitRect, testPoints[0], ref corner);
                }
                catch (Exception ex)
                {
                    string msg = ex.Message;

                    _log.LogErr("Error in HitTest: " + ex.ToString());
                }

                return retVal;
            }

            /// <summary>
            /// Hit testing routine that returns which corner it's closest to (or none if none are close enough)
            /// </summary>
            private void CornerHitTest(RectangleF testRect, PointF point, ref int? corner)
            {
                corner = null;

                int handleSize = (int)(SizeHandleDimension * HighlightScaleFactor);
                float horzCornerSize = handleSize;
                float vertCornerSize = handleSize;
                ComputeHandleSizes(testRect.Width, testRect.Height, ref horzCornerSize, ref vertCornerSize);

                // Must be in main rect at least, otherwise not even close
                if (testRect.Contains(point))
                {
                    bool inLeft = point.X < (testRect.X + horzCornerSize);
                    bool inRight = point.X > (testRect.X + testRect.Width - horzCornerSize);
                    bool inTop = point.Y < (testRect.Y + vertCornerSize);
                    bool inBottom = point.Y > (testRect.Y + testRect.Height - vertCornerSize);

                    if (inRight)
                    {
                        if (inTop && (LayerInfoProvider.ActiveLayerCorners & ImaCompositionEditor.LayerCorners.UpperRight) != 0)
                            corner = 45;
                        else if (inBottom && (LayerInfoProvider.ActiveLayerCorners & ImaCompositionEditor.LayerCorners.LowerRight) != 0)
                            corner = 135;
                    }
                    else if (inLeft)
                    {

                        if (inBottom && (LayerInfoProvider.ActiveLayerCorners & ImaCompositionEditor.LayerCorners.LowerLeft) != 0)
                            corner = 225;
                        else if (inTop && (LayerInfoProvider.ActiveLayerCorners & ImaCompositionEditor.LayerCorners.UpperLeft) != 0)
                            corner = 315;
                    }
                }

            }

            /// <summary>
            /// Computes resize handle sizes based on the actual rect size, forcing them to not
            /// be too big for small images
            /// </summary>
            /// <param name="rectWidth">Width of actual image</param>
            /// <param name="rectHeight">Height of actual image</param>
            /// <param name="horzCornerSize">Horizontal corner size (specified on input, may be changed here)</param>
            /// <param name="vertCornerSize">Vertical corner size (specified on input, may be changed here)</param>
            public static void ComputeHandleSizes(float rectWidth, float rectHeight, ref float horzCornerSize, ref float vertCornerSize)
            {
                if (rectWidth < horzCornerSize * 3)
                    horzCornerSize = rectWidth / 3;
                if (rectHeight < vertCornerSize * 3)
                    vertCornerSize = rectHeight / 3;
            }
            #endregion

            #region Layer Position Manipulation
            private double Radians(double degrees)
            {
                return (Math.PI * degrees) / 180;
            }
            #endregion

            #region Layer Rendering

            public void Draw(Graphics g, int parentWidth, int parentHeight, bool skipDrawing)
            {
                if (_hidden == true)
                    return;

                Layer parentL = LayerInfoProvider.GetLayerParent(this);

                if (parentL != null && _primaryLayerRoiTreatment == ImaCompositionEditor.PrimaryLayerRoiTreatment.ApplyAfterComposition)
                    CalculatePosition(g, parentL.ChildDrawRect.X, parentL.ChildDrawRect.Y, parentL.ChildDrawRect.Width, parentL.ChildDrawRect.Height, this.IsPrimary);
                else
                    CalculatePosition(g, 0, 0, parentWidth, parentHeight, this.IsPrimary);

                try
                {
                    if (_contentImage != null)
                    {
                        if (SelectedHoleRoi != null)
                        {
                            RectangleF contentSrcRect = new RectangleF
                            (
                                ContentRoi.X * _contentImage.Width,
                                ContentRoi.Y * _contentImage.Height,
                                ContentRoi.Width * _contentImage.Width,
                                ContentRoi.Height * _contentImage.Height
                            );

                            RectangleF selectedHoleRoi = (RectangleF)SelectedHoleContentDrawRoi;
                            RectangleF contentDestRect = new RectangleF
                            (
                                selectedHoleRoi.X * DrawRect.Width,
                                selectedHoleRoi.Y * DrawRect.Height,
                                selectedHoleRoi.Width * DrawRect.Width,
                                selectedHoleRoi.Height * DrawRect.Height
                            );

                            ContentDrawRect = contentDestRect;

                            using (var contentMatrix = new Drawing2D.Matrix())
                            {
                                double angle = this.GetAngleForHole(this.SelectedHoleIndex);

                                PointF rotationCenter = new PointF
                                (
                                      contentDestRect.X + contentDestRect.Width / 2,
                                      contentDestRect.Y + contentDestRect.Height / 2
                                );

                                contentMatrix.RotateAt((float)angle, rotationCenter);
                                contentMatrix.Translate(DeltaX, DeltaY, Drawing2D.MatrixOrder.Append);

                                var oldTransform = g.Transform;
                                g.Transform = contentMatrix;

                                if (!skipDrawing)
                                    g.DrawImage(_contentImage, contentDestRect, contentSrcRect, GraphicsUnit.Pixel);

                                g.Transform = oldTransform;
                            }
                        }

                    }
                    if (_needNewDropShadow)
                        GenerateDropShadow();

                    if (_dropShadowImage != null && !skipDrawing)
                    {
                        using (Drawing2D.Matrix shadowMatrix = new Drawing2D.Matrix())
                        {
                            RectangleF shadowDestRect = new RectangleF
                            (
                                DrawRect.X - (_dropShadowImage.Width - DrawRect.Width) / 2,
                                DrawRect.Y - (_dropShadowImage.Height - DrawRect.Height) / 2,
                                _dropShadowImage.Width,
                                _dropShadowImage.Height
                            );

                            shadowMatrix.RotateAt((float)Angle, new PointF(shadowDestRect.X + shadowDestRect.Width / 2, shadowDestRect.Y + shadowDestRect.Height / 2), Drawing2D.MatrixOrder.Append);
                            shadowMatrix.Translate(DeltaX, DeltaY, Drawing2D.MatrixOrder.Append);

                            if (parentL != null)
                            {
                                parentL.ApplyParentTransforms(shadowMatrix, this);
                            }

                            // offset it from beneath the original
                            if (_shadowOffset > 0)
                            {
                                float offsetPixels = LayerInfoProvider.Width * _shadowOffset;
                                double radAngle = Radians(_shadowAngle);

                                float x = (float)(offsetPixels * Math.Sin(radAngle));
                                float y = -(float)(offsetPixels * Math.Cos(radAngle));
                                shadowMatrix.Translate(x, y, Drawing2D.MatrixOrder.Append);
                            }

                            var oldTransform = g.Transform;
                            g.Transform = shadowMatrix;

                            g.DrawImage(_dropShadowImage, shadowDestRect, new RectangleF(0, 0, _dropShadowImage.Width, _dropShadowImage.Height), GraphicsUnit.Pixel);

                            g.Transform = oldTransform;
                        }

                    }

                    using (Drawing2D.Matrix matrix = new Drawing2D.Matrix())
                    {
                        matrix.RotateAt((float)Angle, new PointF(DrawRect.X + DrawRect.Width / 2, DrawRect.Y + DrawRect.Height / 2), Drawing2D.MatrixOrder.Append);
                        matrix.Translate(DeltaX, DeltaY, Drawing2D.MatrixOrder.Append);

                        if (parentL != null)
                        {
                            parentL.ApplyParentTransforms(matrix, this);
                        }

                        var oldTransform = g.Transform;
                        g.Transform = matrix;

                        if (!skipDrawing)
                            RenderLayerImage(g);

                        var points = new PointF[]
                            {
                                new PointF(DrawRect.X, DrawRect.Y), 
                                new PointF(DrawRect.X + DrawRect.Width, DrawRect.Y), 
                                new PointF(DrawRect.X + DrawRect.Width,
                                DrawRect.Y + DrawRect.Height), 
                                new PointF(DrawRect.X, DrawRect.Y + DrawRect.Height)
                            };

                        g.TransformPoints(Drawing2D.CoordinateSpace.Page, Drawing2D.CoordinateSpace.World, points);

                        using (GraphicsPath path = new GraphicsPath(points, new byte[4] { 0, 1, 1, 1 }))
                            VisualBounds = new Region(path);

                        g.Transform = oldTransform;
                    }
                }
                catch (Exception ex)
                {
                    string msg = ex.Message;

                    _log.LogErr("Error in RenderLayer: " + ex.ToString());
                }
            }

            private void RenderLayerImage(Graphics g)
            {
                RenderLayerImage(g, new PointF(0.0f, 0.0f));
            }
            private void RenderLayerImage(Graphics g, PointF offset)
            {
                RectangleF srcRect = new RectangleF(this.Left, this.Top, this.Width, this.Height);

                RectangleF innerRect = _innerRect;

                innerRect.Offset(offset);

                float rightScale = 0;
                float leftScale = 0;
                float bottomScale = 0;
                float topScale = 0;

                if (_solidMarginVisible)
                {


                    if (SolidMarginUseUniformWidth)
                    {

                        float renderedWidth = (float)(SolidMarginUniformWidth * LayerInfoProvider.Width * HighlightScaleFactor);
                        bottomScale = renderedWidth;
                        topScale = renderedWidth;
                        leftScale = renderedWidth;
                        rightScale = renderedWidth;
                    }
                    else
                    {
                        leftScale = (float)(SolidMarginLeftWidth * LayerInfoProvider.Width * HighlightScaleFactor);
                        rightScale = (float)(SolidMarginRightWidth * LayerInfoProvider.Width * HighlightScaleFactor);
                        topScale = (float)(SolidMarginTopWidth * LayerInfoProvider.Height * HighlightScaleFactor);
                        bottomScale = (float)(SolidMarginBottomWidth * LayerInfoProvider.Height * HighlightScaleFactor);
                    }
                }

                if (innerRect.Width > 0 && innerRect.Height > 0)
                {
                    if (_solidMarginVisible)
                    {
                        float cropAspect = srcRect.Width / srcRect.Height;
                        float maxAspect = innerRect.Width / innerRect.Height;

                        if (cropAspect < maxAspect)
                        {
                            float newHeight = srcRect.Width / maxAspect;
                            float diff = (srcRect.Height - newHeight);
                            _innerHeightPct = newHeight / srcRect.Height;
                            _innerWidthPct = 1.0f;
                            srcRect = new RectangleF(srcRect.X, srcRect.Y + (diff) * SolidMarginCropBias, srcRect.Width, newHeight);
                        }
                        else
                        {
                            float newWidth = srcRect.Height * maxAspect;
                            float diff = (srcRect.Width - newWidth);
                            _innerHeightPct = 1.0f;
                            _innerWidthPct = newWidth / srcRect.Width;
                            srcRect = new RectangleF(srcRect.X + (diff / 2), srcRect.Y, newWidth, srcRect.Height);
                        }
                    }

                    if (ScaleApplicationMode != ScaleApplicationMode.FitContainRect || !HasStaleImage)
                    {
                        if (_opacity < 0.999)
                        {
                            float[][] colorMatrixElements = {
                                new float[] {1, 0, 0, 0, 0},
                                new float[] {0, 1, 0, 0, 0},
                                new float[] {0, 0, 1, 0, 0},
                                new float[] {0, 0, 0, _opacity, 0},
                                new float[] {0, 0, 0, 0, 1}
                            };

                            System.Drawing.Imaging.ColorMatrix colorMatrix = new System.Drawing.Imaging.ColorMatrix(colorMatrixElements);

                            using (System.Drawing.Imaging.ImageAttributes imageAttributes = new System.Drawing.Imaging.ImageAttributes())
                            {
                                imageAttributes.SetColorMatrix(colorMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);

                                var points = new PointF[]
                                    {
                                        new PointF(innerRect.X, innerRect.Y), 
                                        new PointF(innerRect.X + innerRect.Width, innerRect.Y), 
                                        new PointF(innerRect.X, innerRect.Y + innerRect.Height)
                                    };

                                g.DrawImage(this.Image, points, srcRect, GraphicsUnit.Pixel, imageAttributes);
                            }
                        }
                        else
                            g.DrawImage(_image, innerRect, srcRect, GraphicsUnit.Pixel);
                    }
                }
                if(_solidMarginVisible)
                {
                    RectangleF outterMarginRect = DrawRect;
                    outterMarginRect.Offset(offset);
                    Color realAlphaColor = Color.FromArgb((int)(_solidMarginColor.A * _opacity), _solidMarginColor);
                    using (Brush brush = new SolidBrush(realAlphaColor))
                    using (Drawing2D.GraphicsPath path = new Drawing2D.GraphicsPath())
                    {
                        path.AddRectangle(outterMarginRect);
                        if (innerRect.Width > 0 && innerRect.Height > 0)
                        {
                            innerRect.Inflate(-1f, -1f);//adjust for antialiasing
                            path.AddRectangle(innerRect);
                        }
                        g.FillPath(brush, path);
                    }
                }

                if (!this.HaveHolesToHighlight && !this._disableBoundsHilightOnLayerOnly)
                {
                    if (this._boundsHighlightBkgndColor != null)
                    {
                        float tempLineWidth = (float)((this.LayerInfoProvider.HighlightWidth * this.HighlightScaleFactor));

                        using (Pen bkgndPen = new Pen((Color)this._boundsHighlightBkgndColor, tempLineWidth))
                        {
                            float penOffset = (float)(bkgndPen.Width / 2.0f);
                            bkgndPen.DashStyle = Drawing2D.DashStyle.Solid;
                            g.DrawRectangle(bkgndPen, DrawRect.X + penOffset, DrawRect.Y + penOffset, DrawRect.Width - bkgndPen.Width, DrawRect.Height - bkgndPen.Width);
                        }
                    }

                    if (this._boundsHighlightColor != null)
                    {
                        float tempLineWidth = (float)((this.LayerInfoProvider.HighlightWidth * this.HighlightScaleFactor));

                        using (Pen pen = new Pen((Color)this._boundsHighlightColor, tempLineWidth))
                        {
                            float penOffset = (float)(pen.Width / 2.0f);
                            pen.DashStyle = this._boundsHighlightDashStyle;

                            if (this._boundHighlightDashPattern != null)
                                pen.DashPattern = this._boundHighlightDashPattern;

                            g.DrawRectangle(pen, DrawRect.X + penOffset, DrawRect.Y + penOffset, DrawRect.Width - pen.Width, DrawRect.Height - pen.Width);
                        }
                    }
                }

                if (this.Holes != null && this.Holes.Count > 0 && this.HaveHolesToHighlight)
                {
                    foreach (ImaCompositionEditor.HoleInfo hole in this.Holes)
                    {
                        if (hole.Highlight)
                        {
                            RectangleF roi = hole.Roi;

                            float x = DrawRect.Width * roi.X;
                            float y = DrawRect.Height * roi.Y;
                            float width = DrawRect.Width * roi.Width;
                            float height = DrawRect.Height * roi.Height;

                            var oldTransform = g.Transform;
                            using (Drawing2D.Matrix matrix = new Drawing2D.Matrix())
                            {

                                if (this.LayerInfoProvider.LayerContentHoleAngleMode == ImaCompositionEditor.LayerContentHoleAngleIntention.CTSRotation)
                                {
                                    PointF rotationCenter = new PointF(x + width / 2, y + height / 2);
                                    matrix.RotateAt((float)hole.Angle, rotationCenter);
                                    g.Transform =  matrix;
                                }
                                if (this._boundsHighlightColor != null)
                                {
                                    float tempLineWidth = (float)((this.LayerInfoProvider.HighlightWidth * this.HighlightScaleFactor));

                                    if (this._boundsHighlightBkgndColor != null)
                                    using (Pen bkgndPen = new Pen((Color)this._boundsHighlightBkgndColor, tempLineWidth))
                                    {
                                        float penOffset = (float)(bkgndPen.Width / 2.0f);
                                        bkgndPen.DashStyle = Drawing2D.DashStyle.Solid;
                                        g.DrawRectangle(bkgndPen, x + penOffset, y + penOffset, width - bkgndPen.Width, height - bkgndPen.Width);
                                    }

                                    using (Pen pen = new Pen((Color)this._boundsHighlightColor, tempLineWidth))
                                    {
                                        float penOffset = (float)(pen.Width / 2.0f);
                                        pen.DashStyle = this._boundsHighlightDashStyle;

                                        if (this._boundHighlightDashPattern != null)
                                            pen.DashPattern = this._boundHighlightDashPattern;

                                        g.DrawRectangle(pen, x + penOffset, y + penOffset, width - pen.Width, height - pen.Width);

                                        if (_sizeHandlesEnabled && hole.Sizeability == Sizeability.Sizeable)
                                        {
                                            using (Pen _sizeCornerPen = new Pen((Color)this._boundsHighlightColor, tempLineWidth))
                                            {
                                                Brush p2 = _sizeCornerPen.Brush;
                                                float resizeBlockDimension = 0.0f;
                                                resizeBlockDimension = (float)(this.LayerInfoProvider.HighlightWidth * 8.0D * this.HighlightScaleFactor);

                                                float x1 = x - resizeBlockDimension / 2.0f;
                                                float x2 = x + width - resizeBlockDimension / 2.0f;
                                                float y1 = y - resizeBlockDimension / 2.0f;
                                                float y2 = y + height - resizeBlockDimension / 2.0f;
                                                g.FillEllipse(p2, x1, y1, resizeBlockDimension, resizeBlockDimension);
                                                g.FillEllipse(p2, x1, y2, resizeBlockDimension, resizeBlockDimension);
                                                g.FillEllipse(p2, x2, y1, resizeBlockDimension, resizeBlockDimension);
                                                g.FillEllipse(p2, x2, y2, resizeBlockDimension, resizeBlockDimension);
                                            }
                                        }
                                    }
                                }
                            }

                            g.Transform = oldTransform;
                        }
                    }
                }
            }

            public void ApplyParentTransforms(Drawing2D.Matrix matrix, Layer childLayer)
            {
                if (childLayer.PrimaryLayerRoiTreatment == ImaCompositionEditor.PrimaryLayerRoiTreatment.ApplyAfterComposition)
                {
                    float pCenterX = this.DrawRect.X + this.DrawRect.Width / 2;
                    float pCenterY = this.DrawRect.Y + this.DrawRect.Height / 2;

                    // Factor in rotation

                    matrix.RotateAt((float)Angle, new PointF(pCenterX, pCenterY), Drawing2D.MatrixOrder.Append);

                    // Factor in translation relative to layer center
                    matrix.Translate(DeltaX, DeltaY, Drawing2D.MatrixOrder.Append);
                }

            }

            /// <summary>
            /// Computes angle for content hole while contending wiht legacy client rotation.
            /// </summary>
            /// <param name="index">Index of hole to check the angle for.</param>
            /// <returns>The Angle for the hole.</returns>
            public double GetAngleForHole(int index)
            {
                double angle = 0;
                if (Holes != null && index < Holes.Count)
                    angle = Holes[index].Angle;
                return angle;
            }
            #endregion Layer rendering

            #region Drop shadow support
            public void RefreshDropShadow()
            {
                _needNewDropShadow = true;
            }

            public void GenerateDropShadow()
            {
                _needNewDropShadow = false;

                CompositionModel.DisposeImage(ref _dropShadowImage);

                if (DropShadowVisible)
                {
                    int blurWidth = (int)Math.Round((float)(LayerInfoProvider.Width * DropShadowBlurWidth + 0.5f), MidpointRounding.AwayFromZero);

                    Bitmap bitmap = new Bitmap((int)Math.Round((DrawRect.Width + blurWidth * 2 + 0.5f), MidpointRounding.AwayFromZero),
                        (int)Math.Round((DrawRect.Height + blurWidth * 2 + 0.5f), MidpointRounding.AwayFromZero), System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

                    using (Graphics g = Graphics.FromImage(bitmap))
                        this.RenderLayerImage(g, new PointF(blurWidth, blurWidth));

                    GuiUtils.CreateDropShadow(bitmap, DropShadowColor, DropShadowOpacity, blurWidth);

                    _dropShadowImage = bitmap;
                }
            }
            #endregion
        }
    }
}
