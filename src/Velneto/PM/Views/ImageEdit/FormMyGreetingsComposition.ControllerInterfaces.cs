/*
 * Declares the contract between the greeting-card composition form and its controller, nested
 * inside the form's partial class. IController covers page and hole state, previews, the picture
 * panel, photo and text editing, and the flags that enable text tools. IController2 adds per-index
 * queries for video sources. The controller sends results back through events typed by the
 * delegates declared at the end, so the form subscribes to these rather than reading return
 * values.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using EditFacade = Velneto.RetailPlatform.Imaging.EditHelpers;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.Views.Preview;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.CommonForms;
using Velneto.PM.Common.Session;
using Velneto.PM.EnablerManagement;

using BO = Velneto.RetailPlatform.BusinessObjects;
using MediaIds = Velneto.PM.Views.ImageEdit;
using GuiRP = Velneto.RetailPlatform.Gui.WinForm;

using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.LayeredCompositeUtilities;
using Velneto.RetailPlatform.NGLU;
using LCComponent=Velneto.RetailPlatform.LayeredCompositeUtilities;

using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.PM.Common;

using System.Diagnostics.CodeAnalysis;

namespace Velneto.PM.Views.ImageEdit
{
public partial class FormMyGreetingsComposition : Velneto.PM.GUIComponents.KpkFormBase,
    IKioskViewTransition,
    IKioskViewTransition2,
    IKioskViewTransition3,
    IKioskActionSettings,
    IKioskNavigationPanelSettings,
    IDragWindowTarget,
    IMorePicturesPanel,
    ITextEditPanel,
    IEditPicturePanel
{
    #region Interfaces, Declaration & Definitions
    /// <summary>
    /// Page-scoped members such as FixedImageHolesOnCurrentPage and
    /// GetNumberOfPicturesOnCurrentPage depend on CurrentPage, so a caller that changes the page
    /// should set CurrentPage before reading them.
    /// </summary>
    public interface IController
    {
        ViewChange ShouldShowForm();
        void EnteringForm();

        #region Regular Page Behavior
        int CurrentPage { get; set; }
        MediaIds.MGCHelper.CardClass CardClass { get; }
        MediaIds.MGCHelper.Usage CardUsage { get; }
        MediaIds.MGCHelper.Orientation CardOrientation { get; }
        /// <summary>
        /// Fixed and floating holes are counted apart. GetNumberOfFixedImageHolesOnPage takes any
        /// page index, but FixedImageHolesOnCurrentPage only reports the page held in CurrentPage.
        /// </summary>
        int FixedImageHolesOnCurrentPage { get; }
        int GetNumberOfFixedImageHolesOnPage(int pageIndex);
        int FloatingImageHolesOnCurrentPage { get; }
        int FloatingImageHolesMax { get; }
        bool LoadCreatives();
        void ClearOutEverything();
        /// <summary>
        /// ActiveImageHoleEmpty, ActiveImageROI, GetImageInActiveHole and GetPreviewWithActiveHole
        /// all act on whichever hole this index names.
        /// </summary>
        int ActiveImageHole { get; set; }
        bool ActiveImageHoleEmpty { get; }
        RectangleF ActiveImageROI { get; set; }
        Image GetImageInActiveHole();
        Rectangle GetHoleRectangle(int holeIndex);
        /// <summary>
        /// Both preview methods return void, so any image they make has to come back some other
        /// way, such as the PagePreviewReady event.
        /// </summary>
        void GetPreviewWithActiveHole();
        void GetPreview();
        bool ShouldPlayAudio { get; }
        bool ShouldPlayEditPanelAudio { get; set; }
        bool NeedText { get; }
        bool textEditInChain { get; }
        /// <summary>
        /// This property is write-only: the form pushes its display size in but can't read it back
        /// through this interface.
        /// </summary>
        Size PreviewSize { set; }
        List<IProductItem> CurrentProductItems { get; }
        #endregion

        #region More Picture Panel behavior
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
        #endregion

        #region Events

        /// <summary>
        /// PagePreviewReady hands the subscriber the page number, its CreativePageInfo, a hole
        /// index and the image together in one call.
        /// </summary>
        event PagePreviewReadyHandler PagePreviewReady;
        event CreativesLoadedHandler CreativesLoaded;
        event WritableImageRenderedHandler WritableImageRendered;
        #endregion

        #region Edit Panel Behavior
        void NavigateAddText();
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
        ICreative CurrentCreative { get; }
        ProductItemIdentifier CurrentProductItemIdentifier { get; }

        void RotateFloatingPicture();

        /// <summary>
        /// WritableImageRenderedHandler takes no arguments. After the event fires, the subscriber
        /// has to read WritableImageAvailable and related members to find out what was rendered.
        /// </summary>
        bool NeedWritableRendering { get; }
        bool WritableImageAvailable { get; }
        void GenerateWritableImage();
        TextJustification Justification2 { get; set; }
        bool ImageHoleEmpty(int imageHole);

        /// <summary>
        /// Each of these enable flags has a public setter, so the form and the controller can both
        /// change them. Neither side holds them alone.
        /// </summary>
        bool ColorEnabled { get; set; }
        bool FontEnabled { get; set; }
        bool AlignmentEnabled { get; set; }
        bool PositionEnabled { get; set; }
        bool AddTextEnabled { get; set; }
        bool EditTextEnabled { get; set; }
        bool DeleteTextEnabled { get; set; }
        bool SizeUpEnabled { get; set; }
        bool SizeDownEnabled { get; set; }

        bool EasterEgg { get; }

        #endregion

        void AddOneToCurrentLayer();

        bool ShowViews();
        System.Drawing.RectangleF PlaceHolderROI { get; }

        void ReplacePictureOnPage(int pageIndex);
        bool HasBorder();
        System.Drawing.RectangleF LocationLimitModeROI { get; }
        int SuggestedTextAreasOnCurrentPage { get; }
        double[] SuggestedTextColorOnCurrentPage { get; }
        string SuggestedTextFontOnCurrentPage { get; }
    }

    /// <summary>
    /// Video queries live in their own interface and are not added to IController. Each one is
    /// keyed by a thumbnail index, with NumberOfSelectableThumbnails giving the count of
    /// thumbnails.
    /// </summary>
    public interface IController2
    {
        //added to handle Video
        bool IsVideoSource(int index);
        bool IsVideoSelectable { get; }
        void ExtractVideoThumbnailClicked(int index);
        int NumberOfSelectableThumbnails { get; }
        string VideoTime(int index);
        int InitialDisplayImageIndex { get; set; }

        bool IsVideoFrameExtractionSupported(int index);

    }

    /// <summary>
    /// ImageReadyHandler and PagePreviewReadyHandler share one signature but are distinct delegate
    /// types. An instance of one can't be assigned to the other without wrapping it.
    /// </summary>
    public delegate void ImageReadyHandler(int page, CreativePageInfo pageInfo, int holeIndex, Image img);
    public delegate void PagePreviewReadyHandler(int page, CreativePageInfo pageInfo, int holeIndex, Image img);
    public delegate void WritableImageRenderedHandler();
    #endregion
}
}
