namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The kind of product a multi-panel composition screen makes (its view's "ProductType" attribute in the UIP
    /// configuration): one panel, several panels, a poster.
    /// </summary>
    public enum CompositionProductType
    {
        SinglePanel,
        MultiPanel,
        Poster,
    }
}
