namespace Velneto.RetailPlatform.Input
{
    ///<summary>
    /// Contains information about a source copy operation that is in progress.
    ///</summary>
    public class SourceCopyProgressEventArgs : SourceCopyEventArgs
    {
        ///<summary>
        /// Name of the source that is being copied.
        ///</summary>
        public string Source { get; internal set; }
        ///<summary>
        /// Path to the file that the source is being copied to.
        ///</summary>
        public string DestinationFileName { get; internal set; }
    }
}
