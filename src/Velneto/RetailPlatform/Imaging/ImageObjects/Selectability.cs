/*
 * Declares whether a layer may be selected. It has two values, 0 and 1, and aliases that equal
 * them.
 */
using System;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary/>
    [CLSCompliant(true)]
    public enum Selectability
    {
        /// <summary>
        /// Value 0, so the default is selectable, not None.
        /// </summary>
        Selectable, 
        NotSelectable,

        // The callers' other names for the two values
        MaySelect = Selectable, All = Selectable, Enabled = Selectable, Deselectable = Selectable, Content = Selectable,
        InteriorOnly = Selectable, SelectedByContentHole = Selectable, Collateral = Selectable, ForbidPropertyChanges = Selectable,
        CannotSelect = NotSelectable, Unselectable = NotSelectable, Disabled = NotSelectable, None = NotSelectable
    }
}
