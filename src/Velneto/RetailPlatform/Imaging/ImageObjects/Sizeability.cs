using System;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary/>
    [CLSCompliant(true)]
    public enum Sizeability
    {
        Sizeable, 
        RegionOfInterest,
        NotSizeable,

        // The callers' other names for the three values (sized within the parent layer's region of interest: RegionOfInterest)
        Contractable = Sizeable, Expandable = Sizeable, All = Sizeable, AspectFixed = Sizeable, AspectFree = Sizeable, FixedAspect = Sizeable,
        SizeOmnidirectionally = Sizeable, SizeUniformly = Sizeable, Stretch = Sizeable, MovableHeightWidth = Sizeable, Collateral = Sizeable,
        OnLayeredObjectOnly = Sizeable,
        SizableWithinParentLayerRoi = RegionOfInterest, SizeableWithinBoundaries = RegionOfInterest,
        Neither = NotSizeable, None = NotSizeable, NonSizable = NotSizeable, Unsizeable = NotSizeable, Frozen = NotSizeable,
        Immovable = NotSizeable, Locked = NotSizeable
    }
}
