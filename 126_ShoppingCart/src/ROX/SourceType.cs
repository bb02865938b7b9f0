namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) SourceType: the kind of a ROX image source.
    /// </summary>
    public enum SourceType
    {
        Audio,
        DummyImage,
        File,
        Image,
        ImageFile,
        OrderedImage,
        ReferenceImage,
        USERIMAGE,
        Video,
        Web,
        WebImageSource,
        WebURL
    }
}
