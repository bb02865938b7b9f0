using System;
using Velneto.PM.AppObjects;

namespace Velneto.RetailPlatform.DataHelper
{
    /// <summary>
    /// A data helper whose disk can be erased and formatted (a floppy): its capacity tells how a folder too large for
    /// one disk is split; formatting runs on and reports through the Format events.
    /// </summary>
    public interface IDataHelper2 : IDataHelper
    {
        long GetDriveCapacity();

        bool EraseDisk();

        bool FormatDisk();

        event EventHandler OnFormatStarted;
        event EventHandler OnFormatProgress;
        event EventHandler OnFormatEnd;
        event EventHandler OnFormatError;
    }

    /// <summary>OnFormatError's arguments: the error code the format ended with.</summary>
    public class FormatErrorArgs : EventArgs
    {
        public FormatErrorArgs(int errorCode)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; private set; }
    }

    /// <summary>OnFormatProgress's arguments: how far the format is (percent).</summary>
    public class FormatProgressArgs : EventArgs
    {
        public FormatProgressArgs(int progress)
        {
            Progress = progress;
        }

        public int Progress { get; private set; }
    }
}
