using System.Xml.Serialization;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// Archive-able class that holds all Render information necessary to replay a ProcessEdits call on any Kiosk.
    /// </summary>
    public class ArchivableProcessEditsRenderInfo
    {
        /// <summary>
        /// Gets / Sets the Edit Exclusions string for the image.
        /// </summary>
        public string EditExclusions { get; set; }

        /// <summary>
        /// Gets / Sets the Region of Interest to which should be cropped <see cref="Roi"/>
        /// </summary>
        public Roi CropRoi { get; set; }
    }
}
