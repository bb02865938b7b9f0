/*
 * Declares the controller contract nested in the zoom-crop form: methods for entering the form,
 * loading edit parameters, getting a preview image, handling render errors and rotating, plus the
 * region of interest, a fit flag, and read-only zoom and crop limits.
 */
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.ImageEdit
{
    public partial class FormEditZoomCrop : KioskEditFormBase, IKioskActionSettings, IKioskViewTransition3
    {
        public interface IController
        {
            void EnteringForm();
            bool LoadEditParameters();
            Image GetPreviewImage(int maxDimension);
            void HandleRenderError();
            /// <summary>
            /// The region of interest and the fit flag are read-write, unlike the zoom, crop and
            /// ratio values below, so the form can both read and replace them.
            /// </summary>
            Velneto.RetailPlatform.Imaging.Common.Roi RegionOfInterest { get; set; }
            bool FitMode { get; set; }
            double ZoomInPercent { get; }
            double ZoomOutPercent { get; }
            double MinCropSize { get; }
            double CropMovePercent { get; }
            double MaxZoomCropRatio { get; }
            double MinZoomCropRatio { get; }
            string ProductID {get;}
            System.Drawing.RotateFlipType RotateCurrentImage();    
        }
    }
}
