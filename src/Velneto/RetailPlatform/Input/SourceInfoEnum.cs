namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// The facts ISource.GetStringInfo/GetDateTimeInfo answer.
    /// </summary>
    public enum SourceInfoEnum
    {
        /// <summary>The name of the original file (string).</summary>
        ORIGINAL_FILENAME,
        /// <summary>When the picture was taken or the file made (DateTime).</summary>
        CREATION_DATETIME,

        // The callers name these facts in other ways too.
        OriginalFilename = ORIGINAL_FILENAME,
        DATE_TIME_CREATED = CREATION_DATETIME, CREATE_TIME = CREATION_DATETIME, SourceCreated = CREATION_DATETIME,
        OriginalImageDateTime = CREATION_DATETIME, Capture = CREATION_DATETIME
    }
}
