namespace Velneto.PM.WPF.Views.CompositionXL
{
    public enum FORM_STATE_VIEWS
    {
        FolderView,
        ThumbnailView,
        EditsView,
        VideoExtractionView,
        MultiPanelProductView
    }

    /// <summary>
    /// Defines the modes of the mini prints tray panel.
    /// </summary>
    public enum MiniPrintsBottomTrayMode
    {
        Pictures,
        Prints
    }

    public enum PhotoBookBottomTrayMode
    {
        Pages,
        Pictures
    }
}
