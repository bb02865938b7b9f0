/*
 * Orientation controller built from a navigator, whose ResetScanSize override returns at once
 * without calling the base, and which gives a fixed scan collection name that subclasses may
 * override.
 */
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Preview
{
    public class DocumentScanOrientPictureControllerXL : OrientPictureController
    {
        #region Constructor

        public DocumentScanOrientPictureControllerXL(Navigator navigator)
            : base(navigator)
        {
        }

        #endregion Constructor

        protected override void ResetScanSize()
        {
            return;
        }

        protected virtual string ScanCollectionName
        {
            get
            {
                return "DocumentPrintScannerInputs";
            }
        }
    }
}
