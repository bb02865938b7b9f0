namespace Velneto.PM.WPF.Views.CompositionXL
{
    public enum PhotoBookDisplayPageType
    {
        Cover,
        InsideCover,
        Title,
        Standard,
        FulfillmentOnlySecondToLast,
        FulfillmentOnlyLast,
        InsideBackCover,
        BackCover,
        DuplexFiller = 9,
        SimplexBack = 10,
        Blank = 11,
        // the names of the front cover in the custom cover and composition screens
        FrontCover = Cover,
        FrontPage = Cover,
    }
}
