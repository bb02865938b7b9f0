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

        // spellings of the border install screens (078 FormInstallBorders, 190 FormInstallBordersXL)
        None = SUCCESS,
        DirectoryNotValid = INVALID_INSTALL_PATH,
        NotAllFilesInstalled = SOME_CONTENT_FAILED_TO_INSTALL,
        FinishedWithErrors = SOME_CONTENT_FAILED_TO_INSTALL,
        Failed = ALL_CONTENT_FAILED_TO_INSTALL,
        ContentVersionTooOld = 7,           // the media's content is older than the content installed
    }
}
