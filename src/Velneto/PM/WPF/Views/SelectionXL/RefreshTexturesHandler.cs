namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>Refresh textures adapter.</summary>
    public delegate void RefreshTexturesHandler();
}
