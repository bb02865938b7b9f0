namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// Thumb nail cache types
    /// </summary>
    public enum ThumbnailCacheType { Folders, FolderContents, Selected, ProductTray, Custom, Picture, Designed };
    public enum ImageSortType { None, Alphabetical, Reverse_Alphabetical, Chronological, Reverse_Chronological };
    public enum PhotoBookSortType { InputSortChronological, InputSortAlphanumeric };
    public enum Layout { landscape, portrait, landscapeRetro, portraitRetro, Cutout };

    /// <summary>
    /// Layout4 How many images in the selection crop
    /// </summary>
    public enum RootLayoutDesignOptions { TwentyFourCropViewer, EightCropViewer, TwelveCropViewer }
    public enum ProductDisplayMode { LargeView, SmallView }
}
