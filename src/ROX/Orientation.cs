namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) Orientation: the orientation of a ROX image source.
    /// </summary>
    public enum Orientation
    {
        Orientation_0,
        Orientation_90,
        Orientation_180,
        Orientation_270,
        Orientation_0flip,
        Orientation_90flip,
        Orientation_180flip,
        Orientation_270flip,
        Landscape,
        Portrait,
        InvertedLandscape,
        InvertedPortrait,
        HorzReflectionPortrait,
        HorzReflectionInvertedLandscape,
        VertReflectionPortrait,
        VertReflectionInvertedLandscape
    }
}
