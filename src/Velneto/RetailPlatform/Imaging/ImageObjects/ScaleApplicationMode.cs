namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary/>
    public enum ScaleApplicationMode
	{
		ApplyToParentWidth = 0,
		ApplyToParentHeight = 1,
		ApplyToParentShortSide = 2,
		NotScalable = 3,
        ApplyToParentShortSideNoRenderMax = 4,
		IgnoreUseWidthAndHeight = 5,

        // How the composition editor's model sizes a layer in its parent (CompositionModel.Layer)
        FitContainRect = 6,             // the layer's own rectangle (fractions of the parent)
        FitProportionallyToParent = 7,  // the layer's scale of the parent's short side, keeping its aspect
        FillProportionallyToParent = 8,
        FillRelativeSmaller = 9,        // the scale of the parent's width
        FillRelativeLarger = 10,        // the scale of the parent's height
        RelativeScale = 11,             // the parent's width, then scaled
        MinSize = 12,

        // The callers' other names for the values above
        Default = FitProportionallyToParent, Fit = FitProportionallyToParent, LetterBox = FitProportionallyToParent, FitShortSide = FitProportionallyToParent,
        RelativeToShortSide = FitProportionallyToParent, ScaleUniformly = FitProportionallyToParent, UniformScale = FitProportionallyToParent,
        ShrinkAndGrow = FitProportionallyToParent, Zoom = FitProportionallyToParent, GlobalScale = FitProportionallyToParent,
        FitCheckKeystonePerDimension = FitProportionallyToParent, Preview = FitProportionallyToParent, PropagateWhatYouCan = FitProportionallyToParent,
        FitToLayerBounds = FitContainRect, FillLayerBounds = FitContainRect, EdgeToEdge = FitContainRect, ContentRoi = FitContainRect, Roi = FitContainRect,
        ScaleRoi = FitContainRect, TransformRoi = FitContainRect, KeepRoiSize = FitContainRect, ContainerHeight = FitContainRect, ScaleFitTrim = FitContainRect,
        ImageAndContent = FitContainRect, LayeredObjectWidthOrHeight = FitContainRect, AnchorUpperLeft = FitContainRect,
        KeepImageSize = RelativeScale, NativeSize = RelativeScale, PreserveOriginal = RelativeScale, PreservePixelSize = RelativeScale,
        FromOriginalImage = RelativeScale, ApparentTargetPixels = RelativeScale, TransformImage = RelativeScale, Post = RelativeScale,
        PreservePrimaryLayerSize = RelativeScale
	}
}
