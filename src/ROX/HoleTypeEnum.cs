namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) HoleTypeEnum: the kind of a hole of a ROX hole descriptor.
    /// </summary>
    public enum HoleTypeEnum
    {
        ID0,
        ID1,
        ID2,
        ID3
    }
}
