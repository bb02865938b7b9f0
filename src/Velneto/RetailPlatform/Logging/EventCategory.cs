namespace Velneto.RetailPlatform.Logging
{
    /// <summary>
    /// Defines the standard set of numeric categories that can be attached
    /// to logged events.
    /// </summary>
    public sealed class EventCategory
    {
        private EventCategory()
        { }

        public static readonly short Undefined = 0;
        public static readonly short ControlFlow = 1;
        public static readonly short DeviceStatus = 2;
        public static readonly short OutputProcessingStatus = 3;
        public static readonly short MediaInsertionOrRemoval = 4;
        public static readonly short PaymentProcessing = 5;
        public static readonly short ImageScience = 6;
        public static readonly short RemoteOrderHistoryLog = 51;
    }
}
