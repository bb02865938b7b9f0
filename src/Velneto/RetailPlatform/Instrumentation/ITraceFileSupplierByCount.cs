/*
 * Extends the trace file supplier contract with a readable, settable MaxFilesCount integer.
 */
namespace Velneto.RetailPlatform.Instrumentation
{
    public interface ITraceFileSupplierByCount : ITraceFileSupplier
    {
        int MaxFilesCount { get; set; }
    }
}
