/*
 * Pairs a subsampled image file's status with that file's name in one mutable value-type record.
 */
#region using


#endregion

namespace Velneto.PM.MIKEObjects
{
    public struct SubsampledMovieInputFileInfo
    {
        public SubsampledImageStatus _subsampledImageFileStatus;
        public string                _subsampledImageFileName;

        /// <summary>
        /// A default-constructed instance leaves the name null and the status at its zero value.
        /// </summary>
        public SubsampledMovieInputFileInfo (SubsampledImageStatus subsampledImageFileStatus, string subsampledImageFileName)
        {
            _subsampledImageFileStatus = subsampledImageFileStatus;
            _subsampledImageFileName = subsampledImageFileName;
        }
    }
}
