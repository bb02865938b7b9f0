namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// The views of the XL selection screens (prints and enlargements): the folder tabs, a folder's pictures,
    /// the pictures as products, a product's edits and the video frame extraction
    /// </summary>
    public enum FORM_STATE_VIEWS
    {
        FolderTabView,
        FolderView,
        ProductView,
        ProductEditsView,
        VideoExtractionView
    }
}
