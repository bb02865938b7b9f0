using System;

namespace Velneto.RetailPlatform.Input
{
    public class SourceCopyEventArgs : EventArgs
    {
        ///<summary>
        /// Number of sources that have been copied so far.
        ///</summary>
        public int SourcesCopied { get; internal set; }

        ///<summary>
        /// Total number of sources to copy.
        ///</summary>
        public int TotalSources { get; internal set; }

        ///<summary>
        /// Whether the copy operation succeeded.
        ///</summary>
        public bool Success { get; internal set; }
    }
}
