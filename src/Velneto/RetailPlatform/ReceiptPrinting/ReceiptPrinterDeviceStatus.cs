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
        Unknown = UnknownErrorCondition,

        // the states the checkout's receipt error screens map to alarms and messages (187)
        Error_Timeout,
        Error_OutOfPaper,
        Invalid,
        Disconnected,
        InterfaceWarning,
        Error_Communication = CommunicationError,
        Error_HeadOpen = Head_Open,
        Error_LowPaper = Paper_Low,
        Error_Presenter = Presenter_Error,
        Error_Cutter = Cutter_Error,
        Error_Printing = PaperJam,
        Error_Unknown = UnknownErrorCondition,
        Presenter = Presenter_Error,
        ReceiptPresenterError = Presenter_Error,

        // the spellings the receipt setup screen (206) words the printer's errors by
        TooHot = Abnormal_Head_Temp,
        Comunication = CommunicationError,
        OpenPrintHead = Head_Open,
        OutOfMedia = Paper_End,
        LowPaper = Paper_Low,
        Cutter = Cutter_Error,

        // the checkout's receipt error messages (187 ReceiptErrorMessageMapper): paper too thick to feed, no receipt printed
        PaperTooThick = 19,
        NoReceiptAdded = 20,

        // the web app's receipt printing (019): the web app's server failed to give the receipt, a receipt that ended in error
        ServerError = 21,
        EndError = 22,
        PaperOut = OutOfPaper
    }

    public enum ProgressEventType { Unknown, PageStart, PageEnd, ReceiptStart, ReceiptEnd_Success, ReceiptEnd_Error, ReceiptEnd_Cancel,
        DocumentComplete = ReceiptEnd_Success, Error = ReceiptEnd_Error, Canceled = ReceiptEnd_Cancel,
        // the spellings the checkout's receipt screens (187) wait for a printed page by
        PAPER_OK = PageEnd, FEEDING_OK = PageEnd, PAGE_PRINTED = PageEnd,
        FormReceiptPrinted = ReceiptEnd_Success, PrintingAborted = ReceiptEnd_Cancel, SecondaryASRError = ReceiptEnd_Error,
        // the receipt setup screen's (206) ends of a test receipt
        ReceiptPrintingDone = ReceiptEnd_Success, GeneratingReceiptDone = ReceiptEnd_Success, AbortingPrintingDone = ReceiptEnd_Cancel,
        // the ends of a receipt the summary print worker (303) and the receipt print generator (301) wait for
        Finished = ReceiptEnd_Success, Warning = ReceiptEnd_Cancel,
        Uninitialized = Unknown, Complete = ReceiptEnd_Success, PrintFail = ReceiptEnd_Error, PrintCancel = ReceiptEnd_Cancel,
        // the ends of a web app receipt (019 ReceiptPrintTask)
        CopyEnded = ReceiptEnd_Success, CopyError = ReceiptEnd_Error, CopyCanceled = ReceiptEnd_Cancel };
    public enum PageCutStyle { Unknown, NoCut, PartialCut, FullCut};
}
