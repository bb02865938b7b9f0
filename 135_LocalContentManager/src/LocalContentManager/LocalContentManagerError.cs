namespace Velneto.RetailPlatform.LocalContentManager
{
    public enum LocalContentManagerError
    {
        SUCCESS = 0,
        INVALID_INSTALL_PATH = 1,
        INVALID_INVALID_INSTALL_MEDIA_NAME = 2,
        SOME_CONTENT_FAILED_TO_INSTALL = 3,
        ALL_CONTENT_FAILED_TO_INSTALL = 4,
        INVALID_CONTENT_IDENTIFIER = 5,
        FAILED_TO_FLUSH_GENERATED_GLYPHS = 6,
    }
}
