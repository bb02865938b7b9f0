using System;

namespace Velneto.DPS.AppObjects
{
    public class FileCopiedEventArgs : EventArgs
    {
        private int _percentProgress;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="percentProgress">The percent progress of the whole file copy operation.</param>
        public FileCopiedEventArgs(int percentProgress)
        {
            _percentProgress = percentProgress;
        }

        public FileCopiedEventArgs(int filesCopied, int totalFiles)
        {
            try
            {
                _percentProgress = (filesCopied * 100) / totalFiles;
            }
            catch
            {
                _percentProgress = 0;
            }
        }
 
        /// <summary>
        /// Get the copy percent progress.
        /// </summary>
        public int PercentProgress
        {
            get
            {
                return _percentProgress;
            }
        }
    }
}
