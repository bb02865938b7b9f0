/*
 * Declares a source of trace file writers with a settable directory and a write-only name.
 */
using System.IO;

namespace Velneto.RetailPlatform.Instrumentation
{
    public interface ITraceFileSupplier
    {
        string DestinationDirectory { get; set; }
        StreamWriter StartFile();
        string TraceName { set; }
    }
}
