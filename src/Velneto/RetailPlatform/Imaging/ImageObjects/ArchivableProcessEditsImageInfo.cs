using System;
using System.Xml.Serialization;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// Archive-able class that holds all image information necessary to replay a ProcessEdits call on any Kiosk.
    /// </summary>
    public class ArchivableProcessEditsImageInfo
    {
        /// <summary>
        /// Gets / Sets the boolean value that indicates if border should be applied to this image.
        /// </summary>
        public Nullable<bool> HasBorder { get; set; }
    }
}
