/*
 * Declares the contract between the collage-banner edit view and its controller. One interface
 * covers page, hole, layer, text-style and picture-edit state, plus the preview and
 * creative-loading calls. A second interface covers video sources and thumbnail selection. The
 * file also declares the delegate types for the controller's notifications. The view reaches each
 * interface by casting its controller and subscribes to the two events declared here.
 */
using System.Collections.Generic;
using System.Drawing;
using Velneto.PM.CommonForms;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Holds no state; it only groups the nested controller interfaces and delegate types under one
    /// name that the XL view refers to.
    /// </summary>
    public class FormCollageBannerComposition
    {
        #region Nested type: CreativesLoadedHandler

        /// <summary>
        /// Signature of the CreativesLoaded event. It carries no arguments, so a handler must ask
        /// the controller what was loaded, for example through BannerLoaded.
        /// </summary>
        public delegate void CreativesLoadedHandler();

        #endregion

        #region Nested type: IController

        /// <summary>
        /// The view reaches every member through an "as" cast of its controller to this interface,
        /// so a controller without it makes each access fail with a null reference. Pages and holes
        /// are counted from zero, and CurrentLayer uses -1 for no selection.
        /// </summary>
        public interface IController
        {
            ViewChange ShouldShowForm();
            void EnteringForm();
            int CurrentPage { get; set; }
            MGCHelper.CardClass CardClass { get; }
            MGCHelper.Usage CardUsage { get; }
            MGCHelper.Orientation CardOrientation { get; }
            int FixedImageHolesOnCurrentPage { get; }
            int GetNumberOfFixedImageHolesOnPage(int pageIndex);
            bool LoadCreatives();
            void ClearOutEverything();
            int ActiveImageHole { get; set; }
            bool ActiveImageHoleEmpty { get; }
            RectangleF ActiveImageROI { get; set; }
            Image GetImageInActiveHole();
            Rectangle GetHoleRectangle(int holeIndex);
            void GetPreviewWithActiveHole();
            void GetPreview();
            bool ShouldPlayAudio { get; }
            bool ShouldPlayEditPanelAudio { get; set; }
            bool NeedText { get; }
            bool textEditInChain { get; }
            Size PreviewSize { set; }
            List<IProductItem> CurrentProductItems { get; }
            void GetUserPictures();
            bool MorePicturesPanelVisible { get; set; }
            void DeletePictureFromPage(bool leaveHole);
            void AddPictureToPage(int pageIndex);
            int GetNumberOfPicturesOnPage(int pageIndex);
            int GetNumberOfPicturesOnCurrentPage();
            int MaxPicturesPerPage { get; }
            bool AutoPopupPicturesPanelOnEntry { get; set; }
            void SwapPicturesInPage(int pageIndex, CreativePictureInfo sourcePicture, CreativePictureInfo destPicture);
            IProductInfo18 CurrentProductInfo { get; }
            string DisplayCreativeCategoryPath { get; }
			/// <summary>
			/// Raised with a rendered page image. The view checks InvokeRequired and re-posts to
			/// the UI thread before it touches the editor.
			/// </summary>
			event PagePreviewReadyHandler PagePreviewReady;
			event CreativesLoadedHandler CreativesLoaded;
			void NavigateEditText();
            int CurrentLayer { get; set; }
            void RotatePicture();
            void EnhancePictureEdit();
            void RetouchPictureEdit();
            void PetEyePictureEdit();
            void RedEyePictureEdit();
            void BritContPictureEdit();
            void SepiaPictureEdit();
            void ColorAdjustPictureEdit();
            void ColorRestoreEdit();
            void ZoomCropPictureEdit();
            int EditPicturePanelPage { get; set; }
            Color CurrentColor { get; set; }
            string CurrentFont { get; set; }
            ProductItemIdentifier CurrentProductItemIdentifier { get; }
            TextJustification Justification2 { get; set; }
            bool ImageHoleEmpty(int imageHole);
            bool ColorEnabled { get; set; }
            bool FontEnabled { get; set; }
            bool AlignmentEnabled { get; set; }
            bool PositionEnabled { get; set; }
            bool AddTextEnabled { get; set; }
            bool EditTextEnabled { get; set; }
            bool DeleteTextEnabled { get; set; }
            bool SizeUpEnabled { get; set; }
            bool SizeDownEnabled { get; set; }
            void AddOneToCurrentLayer();
            bool ShowViews();

            RectangleF PlaceHolderROI { get; }
            void ReplacePictureOnPage(int pageIndex);
            bool HasBorder();
            RectangleF LocationLimitModeROI { get; }
            IGreetingCardFace CurrentCreative { get; }
            bool BannerLoaded { get; }
            List<string> FontNameList { get; }
		}
        #endregion

        #region Nested type: IController2

        /// <summary>
        /// A separate interface for video sources and thumbnail selection. The view casts to it
        /// independently, so only its video and initial-picture-index members depend on it.
        /// </summary>
        public interface IController2
        {
            bool IsVideoSource(int index);
            bool IsVideoSelectable { get; }
            void ExtractVideoThumbnailClicked(int index);
            int NumberOfSelectableThumbnails { get; }
            string VideoTime(int index);
            int InitialDisplayImageIndex { get; set; }
            bool IsVideoFrameExtractionSupported(int index);
        }
		#endregion
        #region Nested type: ImageReadyHandler

        public delegate void ImageReadyHandler(int page, CreativePageInfo pageInfo, int holeIndex, Image img);

        #endregion

        #region Nested type: PagePreviewReadyHandler

        /// <summary>
        /// Arguments are the page index, that page's info, a hole index and the rendered image. The
        /// view ignores a notification whose page differs from the controller's current page.
        /// </summary>
        public delegate void PagePreviewReadyHandler(int page, CreativePageInfo pageInfo, int holeIndex, Image img);
        #endregion
    }
}
