namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>A delegate to update textures in the ListBox adapter</summary>
    public delegate void TexturesLoadedHandler();
}
