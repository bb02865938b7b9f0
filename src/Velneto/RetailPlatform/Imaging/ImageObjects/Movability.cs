/*
 * Declares how a layer may be moved. It has three distinct values, numbered 0, 1 and 2 by default,
 * and many aliases that share those numbers, so any alias compares equal to its base value.
 */
using System;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary/>
    [CLSCompliant(true)]
    public enum Movability
    {
        /// <summary>
        /// Value 0, so an unset or default Movability means movable, even though None maps to
        /// NotMovable.
        /// </summary>
        Movable, 
        RegionOfInterest,
        NotMovable,

        // The callers' other names for the three values (moved within the parent layer's region of interest: RegionOfInterest)
        Moveable = Movable, All = Movable, Enabled = Movable, Free = Movable, MoveOmnidirectionally = Movable, OnlyFreeformMove = Movable,
        Collateral = Movable, PadRelative = Movable, OutsideLocationLimit = Movable,
        MoveWithinParentLayerRoi = RegionOfInterest, MovableWithinBoundaries = RegionOfInterest, MovableWithinLocationLimit = RegionOfInterest,
        Fixed = NotMovable, FixedInPlace = NotMovable, AnchoredXY = NotMovable, Frozen = NotMovable,
        Immovable = NotMovable, Locked = NotMovable, MovementDisabled = NotMovable, None = NotMovable, Prohibited = NotMovable,
        Unmovable = NotMovable, Unmoveable = NotMovable
    }
}
