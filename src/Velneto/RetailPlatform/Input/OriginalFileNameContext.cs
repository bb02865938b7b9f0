namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// What a caller of Source.GetOriginalFileName/ImageFileName wants the original file for; a source that keeps
    /// several files (an IPR or web source: thumbnail, screen and high resolution downloads) answers accordingly.
    /// </summary>
    public enum OriginalFileNameContext
    {
        /// <summary>The name that stands for the original file (what is written into the order).</summary>
        FILE_NAME_USAGE,
        /// <summary>The full resolution file, for copying or rendering at print size.</summary>
        HIGH_RES_USAGE,
        /// <summary>The file to read the picture's facts (date, metadata, size) from.</summary>
        IMAGE_INFORMATION_USAGE,
        /// <summary>The file the input was handed in as.</summary>
        INPUT_FILE_USAGE,
        /// <summary>A thumbnail-size rendition.</summary>
        Thumbnail,
        /// <summary>A screen-size rendition.</summary>
        Screen,
        /// <summary>The full-size rendition.</summary>
        High,
        /// <summary>The local copy a web source downloaded.</summary>
        Download,
        /// <summary>The address a web source downloads from.</summary>
        URL,

        // The names FileImageSource and VideoSource use for the same requests.
        /// <summary>The original file as it obviously stands (FILE_NAME_USAGE).</summary>
        ORIGINAL_OBVIOUS = FILE_NAME_USAGE, ORIGINAL_ALL = FILE_NAME_USAGE, Default = FILE_NAME_USAGE,
        ORIGINAL_USER_IMAGE_SMALL = Thumbnail, ORIGINAL_USER_IMAGE_LARGE = Screen, ORIGINAL_USER_IMAGE_FULL = High
    }
}
