namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's Country2Type.
    /// </summary>
    public enum Country2Type
    {
        US,
        CA,
        GB,
        FR,
        DE
    }
}
