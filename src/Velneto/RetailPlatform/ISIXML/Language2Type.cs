namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's Language2Type.
    /// </summary>
    public enum Language2Type
    {
        en,
        fr,
        es,
        de
    }
}
