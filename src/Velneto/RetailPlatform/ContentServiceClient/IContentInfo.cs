using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.RetailPlatform.ContentServiceClient
{
    /// <summary>
    /// The kind of an asset of a content item (the content service's asset types). A CTS (layout spec) file is a
    /// LAYOUT asset, a writable design's DTM file a DTM asset.
    /// </summary>
    public enum AssetType
    {
        IMAGE = 0,
        LAYOUT = 1,
        MASK = 2,
        DTM = 3,
        METADATA = 4,
        MUSIC = 5,
        INTERMEDIATE_FILE = 6,
        CTS = LAYOUT,
        WritableDesign = DTM
    }

    /// <summary>
    /// One asset (a file) of a content item.
    /// </summary>
    public interface IAssetInfo
    {
        AssetType Type { get; set; }
        string URL { get; set; }
        int Bytes { get; set; }
        string LocalFilename { get; set; }
        string Description { get; set; }
        string Checksum { get; set; }
        string FilePath { get; set; }
    }

    /// <summary>
    /// A content item as the content service client hands it on; the object configured for its usage
    /// (a card, a theme, a calendar theme) adds its assets.
    /// </summary>
    public interface IContentInfo
    {
        bool BearsRoyalty { get; set; }
        string Class { get; set; }
        string Designer { get; set; }
        bool HasGlyph { get; set; }
        string GlyphURL { get; set; }
        string Id { get; set; }
        string Language { get; set; }
        string Name { get; set; }
        int NumAssetGroups { get; set; }
        string Usage { get; set; }
        string Vendor { get; set; }
        double Width { get; set; }
        double Height { get; set; }
        string[] ProductIdentifiers { get; set; }
        string[] SupportedLanguages { get; set; }
    }

    /// <summary>
    /// One face of a card with its assets.
    /// </summary>
    public interface ICardFace
    {
        List<IAssetInfo> AssetInfos { get; set; }
    }

    /// <summary>
    /// A card design: its faces.
    /// </summary>
    public interface ICardContent : IContentInfo
    {
        List<ICardFace> Faces { get; }
    }

    /// <summary>
    /// A background of a theme: its image (or color) and the metadata of its text.
    /// </summary>
    public interface IBackground
    {
        string Id { get; set; }
        string Name { get; set; }
        string Language { get; set; }
        string BackgroundImagePath { get; set; }
        string BackgroundMetadataPath { get; set; }
        System.Drawing.Color? BackgroundColor { get; set; }
        ITextBox GetTextBox(string requestedLanguage = null);

        /// <summary>
        /// The background's own layout region from its metadata (normalized, as a page lays out in it), and the page
        /// width/height the metadata gives it in; null when the metadata gives none.
        /// </summary>
        Velneto.RetailPlatform.Imaging.Common.Roi GetLayoutRegion(out double width, out double height);
    }

    /// <summary>
    /// A theme design: its backgrounds.
    /// </summary>
    public interface ITheme : IContentInfo
    {
        List<IBackground> Backgrounds { get; }
    }

    /// <summary>
    /// A calendar page of a theme: its layout spec and its background.
    /// </summary>
    public interface ICalendarPageTheme
    {
        string SpecFileName { get; }
        IBackground Background { get; }
    }

    /// <summary>
    /// A month of a calendar theme: its picture page (duplex calendars only) and its grid page.
    /// </summary>
    public interface ICalendarMonthTheme
    {
        ICalendarPageTheme ContentPage { get; }
        ICalendarPageTheme GridPage { get; }
        bool Duplex { get; }
    }

    /// <summary>
    /// A calendar theme: covers and months.
    /// </summary>
    public interface ICalendarTheme : IContentInfo
    {
        ICalendarPageTheme FrontCover { get; }
        ICalendarPageTheme BackCover { get; }
        List<ICalendarMonthTheme> Months { get; }
    }
}
