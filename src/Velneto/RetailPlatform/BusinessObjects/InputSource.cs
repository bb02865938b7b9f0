namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("6B9D9592-99DC-4193-9D70-4EE62BE886F5")]
    public enum InputSource
    {
        InputSourceNone,
        InputSourceFilm,
        InputSourceDigital,
        InputSourceArchive,
        InputSourceNetwork,
        InputSourceBatchScanner,
        InputSource35mm,
        InputSourceAPS,
        InputSource35mmChop,
        InputSourceAPSChop,
        InputSourceInternet,
        InputSourceInternet2,
        InputSourceGallery,
        InputSourceBrilanix,
        InputSourceAA,
        InputSourceBB,
        InputSourceCC,
        InputSourceDigitalProject,
        // the DPS order entry's sources (158 OrderSettingsHelper, 161 FormEnterOrderController, FormEnterOrder,
        // FormOrderSettingsController, FormGenericOrderSettings): other spellings of the sources above
        Unknown = InputSourceNone, Undefined = InputSourceNone,
        Film = InputSourceFilm, FILM = InputSourceFilm, FilmScan = InputSourceFilm,
        DigitalCapture = InputSourceDigital, Digital = InputSourceDigital,
        Archive = InputSourceArchive,
        WebOrder = InputSourceNetwork, Network = InputSourceNetwork,
        BatchScan = InputSourceBatchScanner, PrintScan = InputSourceBatchScanner, BatchScanner = InputSourceBatchScanner,
        PrintScanner = InputSourceBatchScanner, FlatbedScan = InputSourceBatchScanner, Flatbed = InputSourceBatchScanner,
        Project = InputSourceDigitalProject, DigitalProject = InputSourceDigitalProject, DigitalProjectCapture = InputSourceDigitalProject,
        // and the DPS's own sources
        FilmDrop,                   // film dropped off for processing
        DataCD,
        Filter,
        WorkflowSource,
        CompletedOrder,             // an order made from a completed order
        Kiosk,                      // orders from a kiosk
        Lab,                        // orders from the lab
        iKiosk,
        Electronic,
        ICA,
        WebStore,
        ThirtyFiveMMOnePassScanDropOff,
        APSOnePassScanDropOff,
        APSInterpretScanDropOff,
        FlatBedScanner,             // the flatbed scanner (161 FormOrderSettingsController: beside the batch scanner)
        ZTouch35mmDrop,             // 35mm film dropped off at the kiosk (044 LabManagerHelper)
        ZTouch120Drop,              // 120 film dropped off at the kiosk (same)
        IN_STORE,                   // an order the clerk enters at the store's counter (161 FormPassportEnterOrderController)
        KonicaMinolta,              // the project files of a digital search (161 FromSearchInputMediaController: go to their selection)
        FileBasedRoll360,           // a Zaldano project's file-based roll (161 FormDigitalCaptureController2: converted as a Zaldano order)
        IDPHOTO,                    // an ID/passport photo order (169 FormSimplePassportEnterOrderController)
        ReadCD = DataCD, Verity = CompletedOrder,
        PictureCD = InputSourceArchive, FilmScanner = InputSourceFilm, Internet = InputSourceInternet,
        // the film drop editing tool's spellings (161 FormEditFilmDropOrderController): a roll developed and scanned
        // (a new order) or cut negatives scanned (a reprint), 35mm or APS
        DSCBatchProcess = InputSource35mm, DSCBatchProcessAPS = InputSourceAPS,
        FilmScannerProcess = InputSource35mmChop, FilmScannerProcessAPS = InputSourceAPSChop
    }
}
