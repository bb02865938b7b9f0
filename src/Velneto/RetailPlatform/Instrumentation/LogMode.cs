namespace Velneto.RetailPlatform.Instrumentation
{
    public enum LogMode
    {
        BY_COUNT,
        BY_TIME,
        // the web app logger's (274) spellings: several files kept by count, one common log kept by time
        MULTIFILE = BY_COUNT,
        COMMON = BY_TIME,
        CircularBuffer = BY_COUNT,  // a log kept to a number of lines (044 SolmetorAlertMessenger)
        Console = BY_COUNT,         // the WifiManager service's log (010), kept to 3 files
        FILE_ONLY = BY_COUNT,       // the price downloader's trace (294), kept to 7 files
        File = BY_COUNT             // the web app's page load log (019), kept to its lines per file
    }
}
