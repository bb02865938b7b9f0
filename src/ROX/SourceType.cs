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
        ReferenceImage,
        Video,
        Web,

        // the names the image sources write and the image edits read for the same kinds: an ordered picture file, a web picture
        ImageFile = Image,
        OrderedImage = Image,
        USERIMAGE = Image,
        WebImageSource = Web,
        WebURL = Web
    }
}
