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
        CREATION_DATETIME
    }
}
