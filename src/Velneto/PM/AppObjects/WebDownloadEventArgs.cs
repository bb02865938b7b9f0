/*
 * Event data for a download: an integer percent complete, set by the constructor, and a transfer
 * exception that stays null unless a caller assigns it.
 */
using System;

namespace Velneto.PM.AppObjects
{
  public class WebDownloadEventArgs : EventArgs
  {
    int _percentComplete;
    Exception _xferError;

    /// <summary>
    /// A value to indicate exceptions encountered during processing.
    /// </summary>
    public System.Exception XferError
    {
      get { return _xferError; }
      set { _xferError = value; }
    }


    public WebDownloadEventArgs(int percentCompleted)
    {
      PercentComplete = percentCompleted;
    }

    public int PercentComplete
    {
      get { return _percentComplete; }
      set { _percentComplete = value; }
    }
  }
}
