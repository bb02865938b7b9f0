namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's AssetRotationType.
    /// </summary>
    public enum AssetRotationType
    {
        eNA,
        e90,
        e180,
        e270,
        Rotation_0 = eNA,
        Rotation_90CW = e90,
        Rotation_180 = e180,
        Rotation_270CW = e270
    }
}
