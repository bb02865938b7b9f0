namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>A delegate to update pictures in the ListBox adapter</summary>
    public delegate void PicturesLoadedHandler();
}
