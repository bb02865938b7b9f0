namespace Velneto.RetailPlatform.Instrumentation
{
    public enum LogMode
    {
        BY_COUNT,
        BY_TIME,
        // the web app logger's (274) spellings: several files kept by count, one common log kept by time
        MULTIFILE = BY_COUNT,
        COMMON = BY_TIME,
        CircularBuffer = BY_COUNT   // a log kept to a number of lines (044 SolmetorAlertMessenger)
    }
}
