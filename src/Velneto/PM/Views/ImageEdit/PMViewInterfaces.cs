/*
 * Declares the contracts between the image-edit side panels and the code that drives them; no
 * behaviour lives here, only member shapes. Most panels take button presses as a single method
 * with a string tag, expose get/set flags for whether the panel is closed or a control is enabled,
 * and accept dropped pictures through methods that take a screen point. Drop methods return a bool
 * and, in several cases, report the page through an out parameter. Nothing here enforces a call
 * order; that is left to implementers.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Both methods have the standard event-handler signature, so an implementation can be attached
    /// directly to any EventHandler-typed event, such as a timer tick.
    /// </summary>
    public interface IAnimateDialog
    {
        void easeIn(object sender, System.EventArgs e);
        void easeOut(object sender, System.EventArgs e);
    }

    /// <summary>
    /// The two bounds rectangles pair with the Apply methods: large-preview variants take only a
    /// background index, while smooth-scroller variants also take the drop point to decide where
    /// the background lands.
    /// </summary>
    public interface IChangeBackgroundPanel
    {
        System.Drawing.Rectangle previewerBounds { get;} 
        System.Drawing.Rectangle scrollerBounds { get; }

        void anyButtonClick(string buttonTag);
        bool ChangeBackgroundPanelVisible { set; }

        void backgroundPanelImaViewer_MouseMove(object sender, MouseEventArgs m);
        void backgroundPanelImaViewer_MouseDown(object sender, MouseEventArgs m);
        void backgroundPanelImaViewer_MouseUp(object sender, MouseEventArgs m);
        void backgroundPanelImaViewer_Click(System.Object sender, System.EventArgs e);
        void ApplyBackgroundToLargePreview(int backgroundIndex);
        void ApplyGraphicBackgroundToLargePreview(int backgroundIndex);
        void ApplyBackgroundToSmoothScroller(int backgroundIndex, Point dropPosition);
        void ApplyPictureBackgroundToLargePreview(int backgroundIndex);
        void ApplyPictureBackgroundToSmoothScroller(int backgroundIndex, Point dropPosition);
        void changeBackgroundButtonClick(string buttonTag);
        
    }

    public interface IEditLayoutPanel
    {
        void editLayoutButtonClick(string buttonTag);
        bool EditLayoutPanelClosed { get; set; }

    }

    public interface IEditPagePanel
    {
        void editPageButtonClick(string buttonTag);
        void clipboardImageClick(System.Object sender, System.EventArgs e);
        void clipboardImageMouseMove(object sender, MouseEventArgs m);
        void clipboardImageMouseUp(object sender, MouseEventArgs m);
        void clipboardImageMouseDown(object sender, MouseEventArgs m);

        bool EditPagePanelClosed { get; set; }

        void UnSelectImage();
        void SelectImage();
        void ShowMaxPicturesPerPageWarning(Form owner);

        /// <summary>
        /// The out page must be assigned by every implementation before returning, even when the
        /// bool result is false, because C# requires it for out parameters.
        /// </summary>
        bool AddPictureToPageLargePreview(PictureInfo picInfo,
             Point dropPoint, out int page);
        bool AddPictureToPageOnSmoothScroller(PictureInfo picInfo,
             Point dropPoint, out int page);
        Rectangle previewerBounds { get;}
        Rectangle scrollerBounds { get;}
        int CurrentPreviewPage { get; }
    }

    /// <summary>
    /// Same drop operations as IEditPagePanel, but the picture is named by a string; GetImageForId
    /// turns such a string back into an Image.
    /// </summary>
    public interface IEditPagePanel2
    {

        bool AddPictureToPageLargePreview(string currentImage, Point dropPoint, out int page);
        bool AddPictureToPageOnSmoothScroller(string currentImage, Point dropPoint, out int page);
        Image GetImageForId(string identifier);
    }

    public interface IEditPicturePanel
    {
        bool moveUpEnabled { get; set; }
        bool moveDownEnabled { get; set; }
        bool moveLeftEnabled { get; set; }
        bool moveRightEnabled { get; set; }
        bool zoomInEnabled { get; set; }
        bool zoomOutEnabled { get; set; }
        bool rotateEnabled { get; set; }      
        void anyButtonClick(string buttonTag);
        bool editPanelClosed { get; set; }
    }

    public interface IEffectsPanel
    {
        void ApplyEffects(string effectClicked);
        bool ApplyToPage { get; set; }
        bool ApplyToBook { get; set; }
        bool EffectsPanelClosed { get; set; }
  
    }

    /// <summary>
    /// IsEditing is settable while IsActive and IsBusy are read-only, so callers can switch editing
    /// on or off but only observe the other two states.
    /// </summary>
    public interface IFormBorderCompositionEditPanel
    {
        bool IsActive { get; }
        bool IsEditing { get; set;  }
        bool IsBusy { get; }
        void ShowEditPanel();

        bool CanChangeSelectedImageWhileEditPanelIsVisible { get; }
        string MessageTextKey { get; }
        string AudioKey { get; }

        /// <summary>
        /// Raised with the plain EventHandler signature, so listeners get no data beyond the
        /// sender.
        /// </summary>
        event System.EventHandler OnEditPanelDone;
    }

    public interface IMorePicturesPanel
    {
        void morePicturesButtonClick(string buttonTag);
        void ShowMaxPicturesPerPageWarning(Form owner);
        Rectangle previewerBounds { get;}
        Rectangle scrollerBounds { get;}
  
        /// <summary>
        /// Unlike IEditPagePanel, these drop methods name the picture by an integer index and
        /// return only a bool, with no page reported.
        /// </summary>
        bool AddNewPictureToPageLargePreview(int imageIndex, Point dropPoint);
        bool AddNewPictureToPageOnSmoothScroller(int imageIndex, Point dropPoint);
        
        bool MorePicturesPanelVisible { set; }


        void editPanelClosedNamed(string tag);

        /// <summary>
        /// The video queries all take the same thumbnail index, which callers would draw from the
        /// range given by NumberOfSelectableThumbnails.
        /// </summary>
        bool IsVideoSource(int index);
        bool IsVideoSelectable { get; }
        void ExtractVideoThumbnailClicked(int index);
        int NumberOfSelectableThumbnails { get; }
        string VideoTime(int index);
        int InitialDisplayImageIndex { get; }
        bool IsVideoFrameExtractionSupported(int index);
    }
    

    public interface IProvideFontNameList
    {
        List<string> FontNameList { get; }
    }

    public interface ISortPanel
    {
        bool SortByDate { get; set; }

        void editPanelClosedNamed(string tag);
    }

    public interface ITextEditPanel
    {
        bool sizeUpEnabled { get; set; }
        bool sizeDownEnabled { get; set; }

        void editPanelClosedNamed(string tag);
        void anybuttonclicked(string tag);
        void RenderImage();

        Color CurrentColor { get; set; }

        /// <summary>
        /// Justification and Justification2 are separate members of different types; the interface
        /// does not link them.
        /// </summary>
        IEditParameter Justification { get; set; }

        TextJustification Justification2 { get; set; }


        /// <summary>
        /// The interface does not keep CurrentColorNum within MinColorNum..MaxColorNum; any
        /// clamping belongs to the implementation, and the same holds for the font number below.
        /// </summary>
        int MaxColorNum { get; }
        int MinColorNum { get; }
        int CurrentColorNum { get; set; }


        int CurrentFontNum { get; set; }
        int MinFontNum { get; }
        int MaxFontNum { get; }

        string CurrentFont { get; set; }

        /// <summary>
        /// XLoc and xLocation are distinct members, as are YLoc and yLocation; the interface does
        /// not tie each pair together.
        /// </summary>
        double XLoc { get; set; }
        double xLocation { get; set; }
        
        double yLocation { get; set; }
        double YLoc { get; set; }

        /// <summary>
        /// These bounds all have setters, so the host can widen or narrow the allowed text position
        /// range at run time.
        /// </summary>
        double PanAmt { get; set; }
        double MaxX { get; set; }
        double MinX { get; set; }
        double MaxY { get; set; }
        double MinY { get; set; }
        double maxXLoc { get; set; }
        double minXLoc { get; set; }
        double maxYLoc { get; set; }
        double minYLoc { get; set; }
        string Caption { get; set; }
        void MoveDown();
        void MoveUp();
        void MoveRight();
        void MoveLeft();
        string CaptionSoFar { get; set; }
        void RotateText();

        /// <summary>
        /// Every enable flag has a setter, letting the host switch individual controls on or off
        /// from outside the panel.
        /// </summary>
        bool moveUpEnabled { get; set; }
        bool moveDownEnabled { get; set; }
        bool moveLeftEnabled { get; set; }
        bool moveRightEnabled { get; set; }
        bool zoomInEnabled { get; set; }
        bool zoomOutEnabled { get; set; }
        bool colorEnabled { get; set; }
        bool fontEnabled { get; set; }
        bool alignmentEnabled { get; set; }
        bool positionEnabled { get; set; }

        bool addTextEnabled { get; set; }
        bool editTextEnabled { get; set; }
        bool deleteTextEnabled { get; set; }
	}

}
