/*
 * Adds a RetentionTime span and a bool-returning wait, bounded in milliseconds, to the trace file
 * supplier contract.
 */
using System;

namespace Velneto.RetailPlatform.Instrumentation
{
    public interface ITraceFileSupplierByTime : ITraceFileSupplier
    {
        TimeSpan RetentionTime { get; set; }
        bool WaitForCleanupComplete(int millisecondsTimeout);
    }
}
