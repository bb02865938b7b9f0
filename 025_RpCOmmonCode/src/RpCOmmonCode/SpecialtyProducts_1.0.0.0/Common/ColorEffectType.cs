namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    public enum ColorEffectType
    {
        None,

        Color,
        
        BW,

        SepiaTone
    }
}
