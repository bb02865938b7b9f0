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
        UnknownErrorCondition,

        // the spellings the kiosk's completed-order receipt printer (106) reads the status by
        ErrorHighTemperature = Abnormal_Head_Temp,
        ErrorCommunication = CommunicationError,
        ErrorHeadOpen = Head_Open,
        WarningOut = Paper_End,
        ErrorNoPaper = OutOfPaper,
        WarningLow = Paper_Low,
        ErrorPresenter = Presenter_Error,
        ErrorCutter = Cutter_Error,
        ErrorJam = PaperJam,
        Unknown = UnknownErrorCondition
    }

    public enum ProgressEventType { Unknown, PageStart, PageEnd, ReceiptStart, ReceiptEnd_Success, ReceiptEnd_Error, ReceiptEnd_Cancel,
        DocumentComplete = ReceiptEnd_Success, Error = ReceiptEnd_Error, Canceled = ReceiptEnd_Cancel };
    public enum PageCutStyle { Unknown, NoCut, PartialCut, FullCut};
}
