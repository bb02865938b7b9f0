using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Gui.WPF;
using System;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// Handles changed in the layout
    /// </summary>
    public delegate void LayoutChangedHandler(Layout layout);

    /// <summary>
    /// Handles changed in the layout
    /// </summary>
    public delegate void LayoutDesignChangedHandler(RootLayoutDesignOptions layout);

    /// <summary>
    /// Handles view state changes
    /// </summary>
    public delegate void ViewStateChangedHandler(FORM_STATE_VIEWS newState);

    /// <summary>
    /// Handles general preview file requests
    /// </summary>
    public delegate void PreviewFileEventHandler(FileViewModel fileViewModel);

    /// <summary>
    /// Handles general actions around order selection
    /// </summary>
    public delegate void ImageOrderSelectHandler();

    /// <summary>
    /// Handles general actions around previous
    /// </summary>
    public delegate void PreviousEventHandler();

    /// <summary>
    /// Handles general actions around picking the default layout
    /// </summary>
    public delegate void StandardLayoutSelectHandler();

    /// <summary>
    /// Handles general actions around picking the max number of pages
    /// </summary>
    public delegate void MaxPagesSelectHandler();

    /// <summary>
    /// Handles refreshing to images on the thumbnail screen
    /// </summary>
    public delegate void RefreshThumbnailHandler();

    /// <summary>
    /// Rotates the crop box
    /// </summary>
    public delegate void RotateCropBoxHandler();

    /// <summary>
    /// An interface for thumb nail caching support
    /// </summary>
    public interface IThumbnailCacheSupport
    {
        void SetBackgroundCacheFirstImage(ThumbnailCacheType cacheType, int firstImageIndex);
        void SetScrollModeWindowSize(int thumbsVisible, int firstImageIndex);
        void SetBackgroundCacheScrollModeWindowSize(ThumbnailCacheType cacheType, int thumbsVisible, int firstImageIndex);
    }
        
    /// <summary>
    /// Handles when work around no images found
    /// </summary>
    public delegate void NoImagesFoundHandler();

    /// <summary>
    /// Time out the window
    /// </summary>
    public delegate void TimeOutWindowHandler();

    /// <summary>
    /// Tint the selected thumbnails
    /// </summary>
    public delegate void TintSelectedEventHandler();

    /// <summary>
    /// Show the delete product confirmation
    /// </summary>
    public delegate void ShowTrayDeleteConfirmationHandler(System.Action deleteTheProduct, ProductViewModel productToDelete);

    /// <summary>
    /// Show the delete product confirmation
    /// </summary>
    public delegate void ShowDeleteConfirmationHandler(System.Action deleteTheProduct);

    /// <summary>
    /// Handles scrolling a view and showing its contents
    /// </summary>
    public delegate void ScrollIntoViewHandler(bool alwaysScroll, double width, int rows);

    /// <summary>
    /// Handles scrolling a view and showing its contents
    /// </summary>
    public delegate void ScrollAddedItemIntoViewHandler(bool alwaysScroll, double width, int rows);

    /// <summary>
    /// Scrolls the tray items in view
    /// </summary>
    public delegate void ScrollTrayItemIntoViewHandler(ProductViewModel trayItemToShow);

    /// <summary>
    /// Handles scrolling the folder vm in view
    /// </summary>
    public delegate void ScrollFoldersIntoViewHandler();

    /// <summary>
    /// Scroll to the zero position
    /// </summary>
    public delegate void ScrollToZeroHandler();

    /// <summary>
    /// Show please wait for book craetion
    /// </summary>
    public delegate void ShowPleaseWaitBookCreationHandler();

    /// <summary>
    /// Show progress event
    /// </summary>
    public delegate void ShowProgressEventHandler();

    /// <summary>
    /// Show the popup
    /// </summary>
    public delegate void ShowPopupHandler();

    /// <summary>
    /// Show the help screens
    /// </summary>
    /// <param name="type"></param>
    public delegate void ShowHelpWindowHandler(HelpWindowType type);

    /// <summary>
    /// Shows double prints dialogs
    /// </summary>
    public delegate void ShowDoublePrintsDialogHandler();

    /// <summary>
    /// Show the message box with the specified model
    /// </summary>
    /// <param name="model"></param>
    public delegate void ShowMessageBoxHandler(MessageBoxModel model);

    /// <summary>
    /// On no documents found
    /// </summary>
    public delegate void NoDocumentsFoundEventHandler();

    /// <summary>
    /// Show Best fit
    /// </summary>
    /// <param name="model"></param>
    public delegate void ShowBestFitHandler(BestFitModel model);

    /// <summary>
    /// Provide a pdf password to continue opening
    /// </summary>
    public delegate PdfPasswordDialogInfo PdfPasswordInputHandler(string infoTextKey);

    /// <summary>
    /// Provide warning information given by the pdf file
    /// </summary>
    public delegate void PdfWarningHandler(string messageId);
}
