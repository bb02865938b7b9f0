/*
 * Defines four colour effects and maps several alternate spellings onto them, so each alias equals
 * its base value.
 */
namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    public enum ColorEffectType
    {
        /// <summary>
        /// Value zero, so an unset field of this type reads as None.
        /// </summary>
        None,

        Color,
        
        BW,

        SepiaTone,

        // the callers' spellings
        Original = None,
        Normal = None,
        BlackAndWhite = BW,
        Bandw = BW,
        Sepia = SepiaTone,
        SoftColor = Color,
        StrobeColor = None
    }
}
