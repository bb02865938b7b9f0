/*
 * Declares whether a layer may be rotated. It has two distinct values, 0 and 1, and aliases bound
 * to them, so a parsed or compared alias behaves exactly like its base value.
 */
using System;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary/>
    [CLSCompliant(true)]
    public enum Rotatability
    {
        /// <summary>
        /// Value 0, so default(Rotatability) is rotatable, even though None maps to NotRotatable.
        /// </summary>
        Rotatable,  
        NotRotatable,

        // The callers' other names for the two values
        Rotateable = Rotatable, All = Rotatable, Enabled = Rotatable, Free = Rotatable, ByDegree = Rotatable, FullySpecifiable = Rotatable,
        MultipleFixed = Rotatable, FlipOnly = Rotatable, Flippable = Rotatable, NothingLocked = Rotatable, Collateral = Rotatable, Location = Rotatable,
        Fixed = NotRotatable, FixedRotation = NotRotatable, CannotRotate = NotRotatable, Disabled = NotRotatable, No = NotRotatable,
        NoRotate = NotRotatable, NonRotatable = NotRotatable, None = NotRotatable, NotAllowed = NotRotatable, Prohibited = NotRotatable,
        RotateLocked = NotRotatable, Unrotatable = NotRotatable, Unrotateable = NotRotatable
    }
}
