/*
 * Declares a kiosk form whose only code is a typed view of its controller, and defines the
 * contract that controller must meet. The form reaches the controller only through the base
 * class's Controller property, cast to the nested IController interface. The interface groups page
 * preview requests, per-hole picture edits, image sorting, navigation and timeout handling. Of the
 * two delegate types, PreviewPageReadyHandler types the interface's PreviewPageReady event. The
 * form is built from view settings that are handed straight to the base constructor.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using VelnetoWin = System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using VelnetoControls = Velneto.PM.GUIComponents;
using Velneto.PM.CommonForms;

namespace Velneto.PM.Views.ImageEdit
{
    public class FormCCovComposition : KioskFormBase
    {

        /// <summary>
        /// A controller attached to this form has to implement this interface, because MyController
        /// gives null for any other type.
        /// </summary>
        public interface IController
        {
            void EnteringForm();

            bool SortByDate { get; set; }
            string CreativeName { get; }
            string CreativeSize { get; }
            int NumPhotobookPages { get; }
            bool PrintPageNumbers { get; }
            bool ShowBindingMargin { get; }
            bool SortingSucceeded { get; }

            Size GetCollageProductSize();
            string ProductID { get; }
            int NumberOfThumbnails { get; }

            Velneto.PM.MIKEObjects.IInputSource[] InputSources();


            Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage CurrentImage { get; set; }
            void setSelectedImageInProduct();
            int imageSelectedIndex { get; set; }
            /// <summary>
            /// Returns no image. Of this interface's members, only the PreviewPageReady event has a
            /// handler signature that carries a page index together with a page Image.
            /// </summary>
            void GetPreviewPage(int page);
            int NumberOfPages { get; }
            Image GetPageTextImage(int page, int maxDimension);
            Bitmap GetBindingMarginImage(int previewWidth, int previewHeight, int pageIndex);

            void AddTextButtonClicked(int pageIndex, Image renderedPage);
            void NavigateEditText();

            event PreviewPageReadyHandler PreviewPageReady;

            void AddPictureToPageInfo();
            /// <summary>
            /// Rotation takes only the hole, while the edit methods that follow also take the index
            /// of the page the hole is on.
            /// </summary>
            void RotatePicture(Velneto.RetailPlatform.Imaging.ImageObjects.IProductInputHole pictureInfo);
            void EnhancePictureEdit(int pageIndex, Velneto.RetailPlatform.Imaging.ImageObjects.IProductInputHole pictureInfo);
            void RetouchPictureEdit(int pageIndex, Velneto.RetailPlatform.Imaging.ImageObjects.IProductInputHole pictureInfo);
            void PetEyePictureEdit(int pageIndex, Velneto.RetailPlatform.Imaging.ImageObjects.IProductInputHole pictureInfo);
            void RedEyePictureEdit(int pageIndex, Velneto.RetailPlatform.Imaging.ImageObjects.IProductInputHole pictureInfo);
            void BritContPictureEdit(int pageIndex, Velneto.RetailPlatform.Imaging.ImageObjects.IProductInputHole pictureInfo);
            void SepiaPictureEdit(int pageIndex, Velneto.RetailPlatform.Imaging.ImageObjects.IProductInputHole pictureInfo);
            void ColorAdjustPictureEdit(int pageIndex, Velneto.RetailPlatform.Imaging.ImageObjects.IProductInputHole pictureInfo);
            void ColorRestoreEdit(int pageIndex, Velneto.RetailPlatform.Imaging.ImageObjects.IProductInputHole pictureInfo);
            void ZoomCropPictureEdit(int pageIndex, Velneto.RetailPlatform.Imaging.ImageObjects.IProductInputHole pictureInfo);
            void AddPictureTextEdit(int pageIndex, Velneto.RetailPlatform.Imaging.ImageObjects.IProductInputHole pictureInfo);
            void AddPageTextButtonClicked(int pageIndex, Image renderedPage);
            void ChangeInput();

            Velneto.RetailPlatform.Imaging.ImageObjects.IProductInputHole CurrentPictureInfo { get; }

            void HandlePrevious();
            void HandleAction();
            void ClearOutEverything();
            string PhotoBookName { get; }

            void HandleTimeout();

            List<Velneto.PM.MIKEObjects.IProductItem> CurrentProductItems
            { get; }

            void SortImages();
            bool firstTimeSort { get; }
            /// <summary>
            /// The dimensions are unsigned, so a caller cannot pass a negative width or height.
            /// </summary>
            Image GetImage(uint width, uint heigth);
            Image GetRenderedImage(string identifier);

            Velneto.RetailPlatform.PhotoBook.IPhotoBookPage GetMyPhotoBookPage();
            Image GetImageInActiveHole();
            int ActiveImageHole { get; set; }
            Image GetImageInActiveHole(int pageIndex, int holeIndex);

            RectangleF ActiveImageROI { get; set; }
            /// <summary>
            /// This property is write-only: the controller can be given the preview size, but the
            /// form cannot read it back through this interface.
            /// </summary>
            Size PreviewSize { set; }

            void DoZoomPanEdit(Velneto.RetailPlatform.Imaging.ImageObjects.IProductInputHole picture, Velneto.RetailPlatform.Imaging.Common.Roi roi);
            int CurrentPreviewPage { get; set; }
            Velneto.RetailPlatform.PhotoBook.PhotoBookPageType CurrentPageType { get; set; }
            Velneto.RetailPlatform.Imaging.ImageObjects.ILayeredComposite GetPageLayeredCompositeObjectForCurrentPage();
            void PrepPhotobookCovers();

            int ActiveTextLayer { get; set; }
            bool FoundEmptyHolesOnCoverPages();
            void CropActivePicture(Velneto.RetailPlatform.Imaging.Common.Roi newRoi);
            int EditPicturePanelPage { get; set; }

            bool ActiveImageHoleEmpty { get; }
            int NextActiveImageHole { get; }
            int NumOfHolesOnCurrentPage { get; }
            int NumOfTextNodesOnCurrentPage { get; }
            RectangleF[] CurrentPageHoleRectangles { get; }
            double[] CurrentPageHoleRotationAngles { get; }
            RectangleF LocationLimitModeROI { get; }
        }
        /// <summary>
        /// Uses an as-cast, so if Controller is not an IController this returns null rather than
        /// throwing, and every caller has to allow for that.
        /// </summary>
        private IController MyController
        {
            get { return Controller as IController; }
        }

        /// <summary>
        /// Passes the view settings unchanged to KioskFormBase and adds no setup of its own.
        /// </summary>
        public FormCCovComposition(ViewSettings viewSettings)
            : base(viewSettings)
        {
        }

        /// <summary>
        /// Adds nothing to the base disposal, because this class declares no fields of its own to
        /// release.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #region interface delegates

        public delegate void PageLayoutCompleteHandler();
        /// <summary>
        /// Matches the PreviewPageReady event in IController, so each handler receives a page index
        /// together with that page's image.
        /// </summary>
        public delegate void PreviewPageReadyHandler(int pageIndex, Image page);

        #endregion
    }
}
