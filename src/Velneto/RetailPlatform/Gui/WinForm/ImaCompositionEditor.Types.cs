using System;
using System.Drawing;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.RetailPlatform.Gui.WinForm
{
    // The types of the composition editor: what its layers, holes and mouse do, and what it reports (LayerChanged).
    public partial class ImaCompositionEditor
    {
        /// <summary>The edge of the square sizing handles of a layer, in rendering pixels.</summary>
        public static int DefaultSizeHandleDimension = 25;

        /// <summary>A layer changed: its index and tag, what changed and the new values (x and y, width and height, angle...).</summary>
        public delegate void LayerChangedEvent(int layerIndex, object tag, LayerChangeMode whatChanged, double val1, double val2);

        /// <summary>What the mouse does to the layers.</summary>
        public enum EditMode
        {
            None, SelectLayersOnly, MoveOrSize, RotateOrSize, Size,
            // the callers' other names for the values above
            ContentRoiCorrection = MoveOrSize, Default = MoveOrSize, DoNothing = None, Drag = MoveOrSize, Edit = MoveOrSize,
            EditContentAndLayersInteractive = MoveOrSize, EditLayerOnClickAndMove = MoveOrSize, Hilight = SelectLayersOnly,
            HilightLayers = SelectLayersOnly, Idle = None, ImageSelection = SelectLayersOnly, Keyboard = None, Layer = MoveOrSize,
            LayerMove = MoveOrSize, LayerResize = Size, MouseDragAll = MoveOrSize, MoveLayer = MoveOrSize,
            MoveLayerContentRoi = MoveOrSize, NoEdits = None, Normal = MoveOrSize, NotInUse = None, Pan = MoveOrSize,
            Program = None, RoiPanning = MoveOrSize, Select = SelectLayersOnly, SelectionAndExpansion = SelectLayersOnly,
            Span = SelectLayersOnly, imaModeEdit = MoveOrSize, imaModeView = None
        }

        /// <summary>How a point hits a layer: inside its bounds, or on an opaque pixel of its image.</summary>
        public enum HitTestMode
        {
            BoundsRectangle, Alpha,
            // the callers' other names for the values above
            Complex = Alpha, Composite = Alpha, ContentRegion = Alpha, HitTestLayerImage = Alpha, LayerContent = Alpha,
            LayerOutlineIsCritical = Alpha, OnLayerContent = Alpha, OpaqueArea = Alpha, OpaqueLayerHitTest = Alpha,
            Trimmed = Alpha,
            Any = BoundsRectangle, Automatic = BoundsRectangle, BoundingBoxInclusive = BoundsRectangle, ContainerRoi = BoundsRectangle, FullLayerRoi = BoundsRectangle, Geometric = BoundsRectangle, HitLayerRoi = BoundsRectangle, HitTestRoi = BoundsRectangle, ImageBoundingBox = BoundsRectangle, LayerLevel = BoundsRectangle, LayerUR = BoundsRectangle, Normal = BoundsRectangle, RegionAnyPortion = BoundsRectangle, RegularHit = BoundsRectangle
        }

        /// <summary>When the selected layer is outlined.</summary>
        public enum HilightVisibility
        {
            Always, MouseDependent, Never,
            // the callers' other names for the values above
            DependsOnUserInput = MouseDependent, Disabled = Never, Hide = Never, Manipulating = MouseDependent, None = Never,
            OnlyEditing = MouseDependent, SelectedLayerOnly = Always, ShowAlways = Always, ShowAndWarn = Always,
            ShowRegardlessOfSelection = Always, ShowWhenFocused = MouseDependent, Visible = Always, VisibleAlways = Always,
            WhileBoundsChanging = MouseDependent
        }

        /// <summary>The point of a layer that stays in place when it is resized or its image replaced.</summary>
        public enum LayerAnchorPoint
        {
            Center, Left, Right, TopLeft, TopCenter, TopRight,
            // the callers' other names for the values above
            Content = Center, CornerHi = TopRight, CornerLo = TopLeft, None = Center
        }

        /// <summary>What changed in a layer (LayerChanged).</summary>
        public enum LayerChangeMode
        {
            Added, Removed, Selected, HoleSelected, Location, Position, Size, Scale, Angle, Rotate, RoiXY, RoiWH, RoiSize, RoiRelativeMove, RoiRelativeSize, LayerRelativeMove, LayerRelativeSize, ContentRoiXY, ContentRoiWH, Visibility, ZOrderForward, ZOrderBack, ZOrderToFront, ZOrderToBack,
            // further changes the screens name; the editor does not raise them itself
            AspectFill, BackgroundLayerContentRotated, ChosenForFirstEdit, CommitAndNone, ContentEmpty, ContentRotation, DeleteButtonPressed, DownArrowPressed, EditEnd, Faded, FinishedModifyingLayer, ImageChanged, ImageContentRotated, ImageMadeEmpty, ImageOutsideFOV, LButtonDown, LButtonUp, LayerClick_ButtonDown, LayerContentImage, LayerContentRotated, LayerCropSkew, LayerFromPhotoReplaced, LayerFromSinglePhotoReplaced, LayerImageChanged, MiscTextMode, RenderComplete, ScaleMaintained, TextSelected, ZoomedOut,
            LayerCropRotation, ContentAreaChanged, ContentCornerChanged, ContentRoiVertical, CropContentRectChange, FlatRectChange, LayerContentMoved, LayerROI, LayerUnselected, RendererROI, SelectionCleared, ShrinkContent, XLocationRendererROI_and_YLocationRendererROI,
            // the content based XL composition's (222) changes, each its own (its switch tells them apart)
            Dragged, Dropped, LayerDeselected, MatteLayerDeselected, MatteLayerSelected, Offset, OutOfBoundsMove, ProfanityCheckLayerDeselected, Rotated, Rotating, Sized, Squeezed, Stretched,
            // the photo book XL composition's (222) changes its switches tell apart from Selected, Size and HoleSelected
            NoLayerSelected, SizeInitial, ContentHoleSelected,
            // the callers' other names for the values above
            AbsoluteLocationSet = Location, ActiveHoleChanged = HoleSelected, BackgroundLayerContentMoved = ContentRoiXY,
            ContentAreaAndRotationChanged = ContentRoiWH, ContentPanned = ContentRoiXY, ContentRoi = ContentRoiXY,
            ContentRoiChanged = ContentRoiXY, ContentRoiHorizontal = ContentRoiXY, ContentZoomed = ContentRoiWH, CropRectChange = RoiXY, Deselect = Selected,
            DisplayRectChanged = RoiXY, EnlargeContent = ContentRoiWH,
            FlatContentRectChange = ContentRoiXY, FrameMove = Location,
            HighlightedContentRoiChanged = ContentRoiXY, HoleContentLinkSelected = HoleSelected, ImageContentMoved = ContentRoiXY,
            ImageContentResized = ContentRoiWH, ImageContentSelected = Selected, ImageHoleChanged = HoleSelected,
            ImageHoleSelected = HoleSelected, ImageRotated = Angle, ImageScaled = Scale, ImageTranslated = Location,
            KeyboardRoiMove = ContentRoiXY, LAYER_CONTENT_ROI_CHANGED = ContentRoiXY, LAYER_ROI_CHANGED = RoiXY,
            LayerAdded = Added, LayerContentPan = ContentRoiXY,
            LayerContentPanned = ContentRoiXY, LayerContentRoi = ContentRoiXY, LayerContentRoiChanged = ContentRoiXY,
            LayerContentScale = ContentRoiWH, LayerDeleted = Removed, 
            LayerHoleSelected = HoleSelected, LayerInCompositionMoved = Location, LayerInCompositionRotated = Angle,
            LayerInCompositionZoomed = Scale, LayerLocation = Location, LayerMoved = Location, LayerPositionChanged = Location,
            LayerRemoved = Removed, LayerResized = Size, LayerRoi = RoiXY, LayerRotated = Angle,
            LayerRotation = Angle, LayerRotationChanged = Angle, LayerScale = Scale, LayerScaleChanged = Scale,
            LayerScaleFactorChanged = Scale, LayerSelected = Selected, LayerSelectionChanged = Selected, LayerSizeChanged = Size,
            LayersReordered = ZOrderForward, 
            Moved = Location, MovedTo = Location, MovedViaMouse = Location, Movement = Location,
            PictureMove = Location,
            Roi = RoiXY, RoiChanged = RoiXY, 
            RotatedTo = Angle, Rotation = Angle, RotationAngle = Angle, ScaleChanged = Scale,
            ScaleFactor = Scale, Scaled = Scale, Scaling = Scale, SelectedLayer = Selected, SelectedLayerChanged = Selected,
            SelectedLayerIndex = Selected, Selection = Selected, SelectionChanged = Selected, SelectionHoleChanged = HoleSelected, SelectionLayerChanged = Selected, SelectionStatus = Selected,
            SizeByFactor = Size, SizeTo = Size, 
            SizedViaMouse = Size, XLocationLayerROI_and_YLocationLayerROI = RoiXY,
            XLocation_and_YLocation = Location, ZoomIn = Scale,
            ZoomedIn = Scale
        }

        /// <summary>How a content hole's angle is taken when its layer is selected.</summary>
        public enum LayerContentHoleAngleIntention
        {
            Local, CTSRotation
        }

        /// <summary>The corners of a layer that take the mouse (flags).</summary>
        [Flags]
        public enum LayerCorners
        {
            NoCorners = 0, UpperLeft = 1, UpperRight = 2, LowerLeft = 4, LowerRight = 8, All = 15,
            // the callers' other names for the values above
            BL = LowerLeft, BR = LowerRight, BottomCenter = LowerLeft | LowerRight, BottomCorners = LowerLeft | LowerRight,
            BottomLeft = LowerLeft, BottomLeftCorner = LowerLeft, BottomRight = LowerRight, BottomRightCorner = LowerRight,
            CornerHi = LowerRight, CornerLo = UpperLeft, CornerX = UpperRight, CornerY = LowerLeft, LL = LowerLeft,
            LR = LowerRight, NorthEast = UpperRight, NorthWest = UpperLeft, Northeast = UpperRight, Northwest = UpperLeft,
            Outermost = All, ResizeScale = All, SouthEast = LowerRight, SouthWest = LowerLeft, Southeast = LowerRight,
            Southwest = LowerLeft, TL = UpperLeft, TR = UpperRight, TopCorners = UpperLeft | UpperRight, TopLeft = UpperLeft,
            TopLeftCorner = UpperLeft, TopRight = UpperRight, TopRightCorner = UpperRight, UL = UpperLeft, UR = UpperRight
        }

        /// <summary>Where a layer may be moved to.</summary>
        public enum LocationLimitMode
        {
            NotLimited, CenterPointToParentBounds, ContainToSpecifiedRegion,
            // the callers' other names for the values above
            AtLeastOneLayerCornerContained = CenterPointToParentBounds, CenterContainRoi = CenterPointToParentBounds,
            ContainRoiAndCenterParentPixel = CenterPointToParentBounds, Free = NotLimited, Freedom = NotLimited,
            KeepContentCenterInContainerRoi = CenterPointToParentBounds,
            LimitLocationAnchorToOuterRegion = CenterPointToParentBounds, None = NotLimited, SoftEdges = NotLimited,
            Unconstrained = NotLimited,
            ConstrainUntilModified = ContainToSpecifiedRegion, Constrained = ContainToSpecifiedRegion, Contain = ContainToSpecifiedRegion, ContentInLayer = ContainToSpecifiedRegion, Cover = ContainToSpecifiedRegion, HardEdges = ContainToSpecifiedRegion, KeepContentInContainerRoi = ContainToSpecifiedRegion, LayerDesignRoiInScopeRoi = ContainToSpecifiedRegion, LimitLocationToComposition = ContainToSpecifiedRegion, LimitLocationToOuterRegion = ContainToSpecifiedRegion, LimitRoiIntoComposition = ContainToSpecifiedRegion, LimitToContent = ContainToSpecifiedRegion, LimitToContentRoi = ContainToSpecifiedRegion, LimitToRoi = ContainToSpecifiedRegion, LimitToSourcePerimeter = ContainToSpecifiedRegion, MustBeInside = ContainToSpecifiedRegion, StayInside = ContainToSpecifiedRegion, TotalColor = ContainToSpecifiedRegion, TotalLayer = ContainToSpecifiedRegion, WhollyContainRoi = ContainToSpecifiedRegion
        }

        /// <summary>The cursors the editor shows (SetCursor).</summary>
        public enum MouseCursorContext
        {
            Default, MoveLayerH, MoveNotAllowed, NoRotateLayer, ResizeLayer, ResizeLayerHorizontal, ResizeLayerNeSw, ResizeLayerNwSe, ResizeLayerVertical, RotateLayer, SizeNotAllowed,
            // the callers' other names for the values above
            Cursor_Hover = Default, HandOfGod = MoveLayerH, LayerResizeCursor1 = ResizeLayer
        }

        /// <summary>How the primary layer is drawn.</summary>
        public enum PrimaryLayerRenderMethod
        {
            RenderAsLayer, RenderAsHoleContent
        }

        /// <summary>How the primary layer's region of interest applies to the composition.</summary>
        public enum PrimaryLayerRoiTreatment
        {
            ApplyBeforeComposition, ApplyAfterComposition, IgnoreRelative, KeepRelative,
            // the callers' other names for the values above
            AlwaysFitOnLayerReplace = ApplyAfterComposition, ApplyConstraints = ApplyBeforeComposition,
            Automatic = ApplyBeforeComposition, ClipToSolidMargins = ApplyBeforeComposition, Content = ApplyBeforeComposition,
            ContentPlacement = ApplyBeforeComposition, CropBias = ApplyBeforeComposition, Default = ApplyBeforeComposition,
            FitScopeRoi = ApplyAfterComposition, Ignore = IgnoreRelative, LayerRoi = ApplyAfterComposition,
            LeaveUntouched = IgnoreRelative, None = IgnoreRelative, NotSet = ApplyBeforeComposition, NotifyOnly = IgnoreRelative,
            OverrideUserSpecifiedRols = ApplyAfterComposition, PanZoom = ApplyAfterComposition,
            PerformScaleRotate = ApplyAfterComposition, RefitOnly = ApplyAfterComposition,
            RoiAppliesToContentRegion = ApplyBeforeComposition, RoiInImage = ApplyBeforeComposition,
            ScaleToFitOriginalImage = ApplyAfterComposition, SimpleRoiPanZoom = ApplyAfterComposition, Unmodified = IgnoreRelative,
            UseLongSide = ApplyAfterComposition
        }

        /// <summary>The directions a region of interest can be panned in (flags).</summary>
        [Flags]
        public enum RoiPanDirection
        {
            None = 0, RoiLeft = 1, RoiRight = 2, RoiUp = 4, RoiDown = 8,
            // the callers' other names for the values above
            DOWN = RoiDown, Down = RoiDown, LEFT = RoiLeft, Left = RoiLeft, PanDown = RoiDown, PanLeft = RoiLeft,
            PanRight = RoiRight, PanUp = RoiUp, RIGHT = RoiRight, Right = RoiRight, RoiPanDown = RoiDown, RoiPanLeft = RoiLeft,
            RoiPanRight = RoiRight, RoiPanUp = RoiUp, UP = RoiUp, Up = RoiUp
        }

        /// <summary>How far a layer may be scaled.</summary>
        public enum ScaleLimitMode
        {
            NotLimited, LimitToMaxScale, LimitToMaxRenderedSize,
            // the callers' other names for the values above
            Constrained = LimitToMaxScale, EnforceUpScaleLimit = LimitToMaxScale, GrowAndShrink = NotLimited,
            LayerScaleFactor = LimitToMaxScale, LimitToSourceSize = LimitToMaxScale, MinAndMaxContentOrLayerRoi = LimitToMaxScale,
            MinDimension = LimitToMaxScale, None = NotLimited, Overlap = NotLimited, PreserveLayerAspect = LimitToMaxScale,
            PreventContentScaleBelowMinimum = LimitToMaxScale, Range = LimitToMaxScale, ScaleNotMoreThanOriginal = LimitToMaxScale,
            ShrinkAndGrow = NotLimited, Unlimited = NotLimited, Zoom100 = LimitToMaxScale,
            ContentBounds = LimitToMaxRenderedSize, FillBoundaries = LimitToMaxRenderedSize, ForceCoverArea = LimitToMaxRenderedSize, ImageMustCoverLayerRoi = LimitToMaxRenderedSize, LimitLayer2RoiScrollZoom = LimitToMaxRenderedSize, LimitScaleToOuterRegion = LimitToMaxRenderedSize, LimitSizeToContainRoi = LimitToMaxRenderedSize, LimitSizeToMaxRoi = LimitToMaxRenderedSize, LimitToContent = LimitToMaxRenderedSize
        }

        /// <summary>Which layer a click on stacked layers selects.</summary>
        public enum SelectNextLayerOnClickMode
        {
            None, Forward, Topmost,
            // the callers' other names for the values above
            Always = Forward, Disabled = None, Never = None, NextDepth = Forward, NoWhenSelectedLayerClicked = None, Off = None,
            OnMousePress = Forward, OncePerMouseDown = Forward, Reverse = Forward, SelectNextLayer = Forward, SelectNone = None,
            SkipEmpty = Forward
        }

        /// <summary>The direction a layer is shifted in.</summary>
        [Flags]
        public enum ShiftDirection
        {
            ShiftLeft = 1, ShiftRight = 2, ShiftUp = 4, ShiftDown = 8,
            // z-order shifts the screens name; ShiftLayer moves in the plane only
            Backward = 16, Forward = 32, ToBack = 64, ToFront = 128,
            // the callers' other names for the values above
            Down = ShiftDown, Left = ShiftLeft, MoveDown = ShiftDown, MoveLeft = ShiftLeft, MoveRight = ShiftRight,
            MoveUp = ShiftUp, Right = ShiftRight, Up = ShiftUp, east = ShiftRight, north = ShiftUp, south = ShiftDown,
            west = ShiftLeft
        }

        /// <summary>What the mouse wheel does.</summary>
        public enum WheelMode
        {
            IgnoreMouseWheel, RotateOrResizeLayer, ResizeLayer, RotateLayer, RotateThenResizeLayer, ForwardBackLayers,
            // the callers' other names for the values above
            ControlLayerScale = ResizeLayer, IO_ZoomOut_ZoomIn = ResizeLayer, MoveSelectedLayerContent = ResizeLayer,
            None = IgnoreMouseWheel, Off = IgnoreMouseWheel, Scale = ResizeLayer, ScaleSelectedLayer = ResizeLayer,
            Zoom = ResizeLayer, ZoomActiveLayerContent = ResizeLayer, ZoomAndPanHorizontally = ResizeLayer,
            ZoomContent = ResizeLayer, ZoomLayer = ResizeLayer, ZoomRoi = ResizeLayer, ZoomSelected = ResizeLayer,
            Zoom_Active = ResizeLayer
        }

        /// <summary>The z-order groups of layers (a layer's layergroup).</summary>
        public enum ZOrderGroup
        {
            Bottom = 0, Middle = 1, Top = 2
        }

        /// <summary>Where AddLayer puts a layer.</summary>
        public enum AddLayerInfluence
        {
            Default = 1, AddAtTopLevel = 2
        }

        /// <summary>
        /// A content hole of a layer (a border's opening the layer's content shows through): its region of interest as fractions
        /// of the layer, its angle, the index the client knows it by, and how it takes the mouse.
        /// </summary>
        [Serializable]
        public class HoleInfo
        {
            public HoleInfo(RectangleF roi)
                : this(roi, 0.0, 0)
            {
            }

            public HoleInfo(RectangleF roi, int clientIndex)
                : this(roi, 0.0, clientIndex)
            {
            }

            public HoleInfo(RectangleF roi, double angle, int clientIndex)
                : this(roi, angle, clientIndex, false)
            {
            }

            public HoleInfo(RectangleF roi, double angle, int clientIndex, bool isTextBlock)
                : this(roi, angle, clientIndex, isTextBlock, Selectability.MaySelect)
            {
            }

            public HoleInfo(RectangleF roi, double angle, int clientIndex, bool isTextBlock, Selectability selectable)
                : this(roi, angle, clientIndex, isTextBlock, selectable, Sizeability.NotSizeable)
            {
            }

            public HoleInfo(RectangleF roi, double angle, int clientIndex, bool isTextBlock, Selectability selectable, Sizeability sizeability)
            {
                Roi = roi;
                DrawRoi = roi;
                Angle = angle;
                ClientIndex = clientIndex;
                IsTextBlock = isTextBlock;
                Selectable = selectable;
                Sizeability = sizeability;
            }

            /// <summary>The hole as fractions of its layer.</summary>
            public RectangleF Roi { get; set; }
            /// <summary>Where the hole's content is drawn (the region of interest turned by the hole's angle).</summary>
            public RectangleF DrawRoi { get; set; }
            public double Angle { get; set; }
            public int ClientIndex { get; set; }
            /// <summary>The hole belongs to a text block rather than a picture.</summary>
            public bool IsTextBlock { get; set; }
            public Selectability Selectable { get; set; }
            public Sizeability Sizeability { get; set; }
            public bool Highlight { get; set; }
            public object Tag { get; set; }

            public HoleInfo Clone()
            {
                return (HoleInfo)MemberwiseClone();
            }
        }

        /// <summary>A frame drawn around the canvas: its width as a fraction of the canvas and its color.</summary>
        [Serializable]
        public class FrameInfo
        {
            public FrameInfo(double normalizedWidth, Color color)
            {
                NormalizedWidth = normalizedWidth;
                Color = color;
            }

            public double NormalizedWidth { get; set; }
            public Color Color { get; set; }
        }
    }
}
