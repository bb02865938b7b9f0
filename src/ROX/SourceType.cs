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
        // (not in XML: the serializer takes one name a value, and a session names the kind as above)
        [System.Xml.Serialization.XmlIgnore] ImageFile = Image,
        [System.Xml.Serialization.XmlIgnore] OrderedImage = Image,
        [System.Xml.Serialization.XmlIgnore] USERIMAGE = Image,
        [System.Xml.Serialization.XmlIgnore] WebImageSource = Web,
        [System.Xml.Serialization.XmlIgnore] WebURL = Web
    }
}
