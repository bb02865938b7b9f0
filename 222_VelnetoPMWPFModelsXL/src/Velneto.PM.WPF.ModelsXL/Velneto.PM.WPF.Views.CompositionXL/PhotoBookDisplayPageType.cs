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
    }
}
