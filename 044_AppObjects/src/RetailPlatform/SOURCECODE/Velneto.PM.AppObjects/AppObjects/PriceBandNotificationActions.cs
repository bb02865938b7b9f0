namespace Velneto.PM.AppObjects
{
    public enum PriceBandNotificationAction
    {
        NoAction = 0,
        AddMorePrints = 1
    }
}
