namespace Velneto.RetailPlatform.ReceiptPrinting
{
    public enum ReceiptPrinterDeviceStatus
    {
        Offline,
        OnlineAndIdle,
        OnlineButNotReady,
        OnlineAndBusy,
        OutOfPaper,
        PaperJam,
        CommunicationError,
        Paper_Low,
        Head_Open,
        Paper_End,
        Abnormal_Head_Temp,
        Cutter_Error,
        Presenter_Error,
        UnknownErrorCondition
    }

    public enum ProgressEventType { Unknown, PageStart, PageEnd, ReceiptStart, ReceiptEnd_Success, ReceiptEnd_Error, ReceiptEnd_Cancel };
    public enum PageCutStyle { Unknown, NoCut, PartialCut, FullCut};
}
