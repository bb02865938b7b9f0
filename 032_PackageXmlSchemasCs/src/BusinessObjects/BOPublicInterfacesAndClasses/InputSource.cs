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
        InputSourceDigitalProject
    }
}
