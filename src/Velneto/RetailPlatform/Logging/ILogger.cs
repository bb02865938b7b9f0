/*
 * Contract for an output sink that writes one finished message with its source, severity and
 * category.
 */
namespace Velneto.RetailPlatform.Logging
{
    internal interface ILogger
    {
        string Destination { get; set; }
        bool Overwrite { get; set; }
        bool IncludeLogAttributes { get; set; }
        long MaxFileSize { get; set; }
        void LogEvent(string source, EventSeverity severity, short category, string message);
    }
}
