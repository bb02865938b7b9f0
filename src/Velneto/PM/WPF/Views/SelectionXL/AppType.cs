namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// The application a border design selection serves (BorderBackgroundHelper.AppType): the collage, social and
    /// photo book applications size their design buttons by the product; the annual calendar and the vinyl banner
    /// are products of their own.
    /// </summary>
    public enum AppType
    {
        AutoCollage,
        FacebookPrint,
        Facebook,
        PhotoBooks,
        Wall,
        GoogleSearch,
        TradeOrders,
        AnnualCalendar,
        VinylBanner
    }
}
