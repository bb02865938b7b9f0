/*
 * Extends the COM-visible trace log contract with a RetentionTime span, under its own interface
 * Guid.
 */
using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.Instrumentation
{
    [ComVisible(true)]
    [Guid("90B509F9-B2BA-4aab-B875-A6EB265E4039")]
    public interface ITraceLog2 : ITraceLog
    {
        TimeSpan RetentionTime { get; set; }
    }
}
