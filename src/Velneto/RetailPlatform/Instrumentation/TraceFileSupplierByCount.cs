/*
 * Keeps at most MaxFilesCount trace files. It tells the base class to add the next index while
 * fewer files exist, and to overwrite the oldest file once the count is reached.
 */
namespace Velneto.RetailPlatform.Instrumentation
{
    public class TraceFileSupplierByCount: TraceFileSupplierBase, ITraceFileSupplierByCount
    {
        #region Attributes
        private int m_maxFilesCount =2;
        #endregion

        #region Constructor
        public TraceFileSupplierByCount(string destinationDirectory) : base(destinationDirectory)
        {
        }
        #endregion

        #region ITraceFileSupplier
        public int MaxFilesCount
        {
            get { return m_maxFilesCount; }
            // Values below 2 are raised to 2, so setting 0 or 1 stores 2.
            set { m_maxFilesCount = (value < 2) ? 2 : value; }
        }
        #endregion

        #region Implementation of TraceFileSupplierBase
        protected override bool ReachedFileLimit(string[] traceLogFiles, int nOldestFileIndex)
        {
            // The name reads inverted: true here means the limit is not yet reached and a new file
            // may be created.
            return traceLogFiles.Length < m_maxFilesCount;
        }
        #endregion
    }
}
