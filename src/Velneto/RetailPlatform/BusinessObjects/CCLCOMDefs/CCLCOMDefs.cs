/*
 * Lists media surface finishes as an interop enum whose members take implicit values by position,
 * so GLOSSY is 0 and SEMI_GLOSS is 18.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Velneto.RetailPlatform.BusinessObjects.CCLCOMDefs
{
    /// <summary>
    /// TypeIdentifier with this Guid marks the enum for COM type equivalence, so inserting or
    /// reordering members would shift every later value.
    /// </summary>
    [Guid("6cbf5ac0-e70c-4d11-bbc1-9ba5b8198a24"), ComVisible(false), TypeIdentifier]
    public enum tagMediaSurface
    {
        GLOSSY,
        LUSTRE,
        SEMIMATTE,
        SURFACE4,
        DONT_CARE,
        UNDEFINED,
        DEEP_MATTE,
        HIGH_GLOSS,
        SMOOTH_LUSTRE,
        ULTRA_SMOOTH_LUSTRE,
        FINE_GRAINED_LUSTRE,
        SILK,
        FAUX_CANVAS,
        EXTREME_MATTE,
        MUTED_MATTE,
        PEBBLED_MATTE,
        MATTE,
        LAB_DEFAULT,
        SEMI_GLOSS
    };
}
