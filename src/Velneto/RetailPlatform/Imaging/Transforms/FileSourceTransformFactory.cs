using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
    /// <summary>
    /// Derive from this class for the common Optiva transform types that load from files
    /// </summary>
    public class FileSourceTransformFactory : SimpleTransformFactory
    {
        #region public methods
        /// <summary>
        /// Implementation of TransformFactory.PostCheckIn
        /// </summary>
        /// <param name="xform"></param>
        public override void PostCheckIn(ITransform xform)
        {
            // Minimize the time it is holding the cachedFilename string
            if (xform.Xform is IMXFILESOURCECTRLLib.IImxFileSource3)
            {
                IMXFILESOURCECTRLLib.IImxFileSource3 fs3 = (xform.Xform as IMXFILESOURCECTRLLib.IImxFileSource3);
                fs3.Filename = "";
                fs3.LocalCopyCacheDir = "";
            }
            if (xform.Xform is IMXFILESOURCECTRLLib.IImxFileSource4)
            {
                ((IMXFILESOURCECTRLLib.IImxFileSource4)xform.Xform).DownloadedFileName = "";

            }
        }
        #endregion

        /// <summary>
        /// Create an instance of this class
        /// </summary>
        public FileSourceTransformFactory()
            : base()
        {
        }
    }
}
