namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The background helper of a page of a paged product (PageBackgroundHelper: photo book pages).
    /// </summary>
    public interface IPageBackgroundHelper
    {
    }
}
