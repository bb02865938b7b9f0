using System;


namespace Velneto.RetailPlatform.Styles
{
    /// <summary>
    /// FullBleed Types
    /// </summary>
    public enum FullBleedType
    {
        /// <summary>
        /// Borders will not be used on the dispaly cookies
        /// </summary>
        None = 0,
        /// <summary>
        /// Borders will overlap the FBPanel
        /// </summary>
        FullBleedWithOverLap = 1,
        /// <summary>
        /// An FBPanel resides between the borders
        /// </summary>
        FullBleedWithAspectRatioResizing = 2,

        FillWithGutter = 3,

        // the names the NGLU layouts use
        FullBleedOFF = None,
        Overlap = FullBleedWithOverLap,
        /// <summary>A single image covers the whole page</summary>
        FullBleed = 4,
        /// <summary>The regions at the page's edges bleed over them</summary>
        FullBleedOn = 5,
        /// <summary>Every region bleeds over the page's edges</summary>
        FullBleedAll = 6,
        /// <summary>Tiles are cropped to fill the page</summary>
        Crop = 7,
        /// <summary>A single image is fitted evenly within the margins</summary>
        EvenFit = 8,
    };

    /// <summary>
    /// Overalp Types
    /// </summary>
    public enum OverlapType
    {
        /// <summary>
        /// There will be no Photo Overlap
        /// </summary>
        None = 0,

        /// <summary>
        /// There will be Photo Overlap in Random Locations
        /// </summary>
        OverlapRandom = 1,
        /// <summary>
        /// There will be Photo Overlap in a staggering way
        /// </summary>
        OverlapStaggered = 2,

        /// <summary>
        /// There will be Photo Overlap with those that are located on the corners will be on top
        /// </summary>
        OverlapCornersOnTop = 3,

        // the names the NGLU layouts use
        Random = OverlapRandom,
        Staggered = OverlapStaggered,
        Corner = OverlapCornersOnTop,
        Corners = OverlapCornersOnTop,
    };

    /// <summary>
    /// Layout Algorithms
    /// </summary>
    public enum LayoutAlgorithm
    {
        /// <summary>
        /// NGLUFixed Layout Algorithm
        /// </summary>
        NGLUFixed = 0,

        /// <summary>
        /// SuperGlu Layout Algorithm
        /// </summary>
        SuperGlu = 1,

        /// <summary>
        /// Tile Layout Algorithm
        /// </summary>
        Tile = 2,

        // the names the NGLU layout selector uses
        NGLU = NGLUFixed,
        Fixed = NGLUFixed,
        NGLULayout = NGLUFixed,
        /// <summary>SVG layout templates</summary>
        SVG = 3,
        Svg = SVG,
        /// <summary>Template layouts when there are some, else tiles</summary>
        Auto = 4,
        /// <summary>Template layouts mixed with tiles</summary>
        Hybrid = 5,
        /// <summary>Tiles placed in a spiral</summary>
        TileSpiral = 6,
        /// <summary>A temporary layout</summary>
        Temp = 7,

        // the full bleed strategies' algorithms (FullBleedStrategy)
        /// <summary>The regions are scaled alike</summary>
        SimpleScale = 8,
        /// <summary>The regions are resized to the images' aspect ratios</summary>
        AspectRatioMatch = 9,
    };

    /// <summary>
    /// BorderSizeType
    /// </summary>
    public enum BorderSizeType
    {
        Zero = 0, //Zero Border with is the same as all Styles no borders
        Any = 1,  //Any size border 
    };

    /// <summary>
    /// ShadowSizeType
    /// </summary>
    public enum ShadowSizeType
    {
        Zero = 0, //Zero Shadow with is the same as all Styles no Shadows
        Any = 1,  //Any size Shadow 
    };

    public enum LoadSaveStatus
    {
        Undefined = 0,
        Success = 1,
        CannotLoadFile = 2,
        FileIsReadOnly = 3,
        FailedWithException = 4,
        FileNameisInvalidOrEmpty = 5,
    }

    /// <summary>
    /// ILayoutStyle Interface
    /// </summary>
    public interface ILayoutStyle
    {
        LayoutStyle Clone();
        bool Equals(ILayoutStyle style);
        string Description { get; set; }
        string StyleId { get; set; }
        double HorizontalGutter { get; set; }
        double VerticalGutter { get; set; }
        double LayoutMarginLeft { get; set; }
        double LayoutMarginTop { get; set; }
        double LayoutMarginRight { get; set; }
        double LayoutMarginBottom { get; set; }
        double LayoutMarginLeftFactor { get; set; }
        double LayoutMarginTopFactor { get; set; }
        double LayoutMarginRightFactor { get; set; }
        double LayoutMarginBottomFactor { get; set; }
        FullBleedType FullBleedType { get; set; }
        bool RandomTilt { get; set; }
        double RandomTiltStartRange { get; set; }
        double RandomTiltEndRange { get; set; }
        OverlapType OverlapType { get; set; }
        bool CaptionsOverlayImage { get; set; }
        LayoutAlgorithm LayoutAlgorithm { get; set; }
        IBorderStyle BorderStyle { get; set; }
        IShadowStyle ShadowStyle { get; set; }
        bool SupportsCaption { get; set; }
        bool MirrorHorizontal { get; set; }
        bool MirrorVertical { get; set; }
        bool HasBackgroundGraphics { get; set; }
        bool HasForegroundGraphics { get; set; }
        string BackgroundColor { get; set; }
    }

    /// <summary>
    /// Border Style Interface
    /// </summary>
    public interface IBorderStyle
    {
        /// <summary>
        /// BorderSize
        /// </summary>
        BorderSizeType BorderSize { get; set; }

        IBorderStyle Clone();
    }

    /// <summary>
    /// Shadow Style Interface
    /// </summary>
    public interface IShadowStyle
    {
        /// <summary>
        /// ShadowSize
        /// </summary>
        ShadowSizeType ShadowSize { get; set; }

        IShadowStyle Clone();
    }

    /// <summary>
    /// ILayoutSyleManagement Interface
    /// </summary>
    public interface ILayoutSytleManagement
    {
        LoadSaveStatus LoadStyle(string filename);
        LoadSaveStatus SaveStyle(string filename);
        LoadSaveStatus SaveStyleAs(string filename);
    }

}
