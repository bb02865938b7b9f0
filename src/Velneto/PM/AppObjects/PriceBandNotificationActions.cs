namespace Velneto.PM.AppObjects
{
    public enum PriceBandNotificationAction
    {
        NoAction = 0,
        AddMorePrints = 1,
        // the spellings of the XL prints and enlargements screen's price band message (224 PrintsAndEnlargementsExController)
        NoThanks = NoAction,
        AddMore = AddMorePrints
    }
}
