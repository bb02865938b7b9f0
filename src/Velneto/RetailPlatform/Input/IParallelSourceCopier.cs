using System;

namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// Copies the originals of many sources into an order's folder on several threads (implemented by ParallelSourceCopier).
    /// </summary>
    public interface IParallelSourceCopier
    {
        /// <summary>Raised when the copying starts.</summary>
        event EventHandler CopyStart;
        /// <summary>Raised as sources are copied.</summary>
        event EventHandler<SourceCopyProgressEventArgs> CopyProgress;
        /// <summary>Raised when the copying ended.</summary>
        event EventHandler<SourceCopyEventArgs> CopyEnd;

        /// <summary>Starts copying <paramref name="sources"/> on <paramref name="copyThreads"/> threads and returns.</summary>
        void BeginSourceCopy(int copyThreads, int orderId, ISource[] sources);

        /// <summary>Copies <paramref name="sources"/> on <paramref name="copyThreads"/> threads and returns when done.</summary>
        void SourceCopy(int copyThreads, int orderId, ISource[] sources);

        /// <summary>Stops the copying.</summary>
        void CancelSourceCopy();
    }
}
