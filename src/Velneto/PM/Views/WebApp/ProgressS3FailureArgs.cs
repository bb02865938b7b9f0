using System;

namespace Velneto.PM.Views.WebApp
{
  /// <summary>
  /// Progress (or failure) of an upload to the cloud bucket: the file being uploaded, how many of the files are done and
  /// the upload's state.
  /// </summary>
  public class ProgressS3FailureArgs : EventArgs
  {
    public ProgressS3FailureArgs()
    {
    }

    /// <param name="fileName">the file whose upload failed</param>
    public ProgressS3FailureArgs(string fileName)
    {
      FileName = fileName;
    }

    public string FileName { get; set; }
    public int FilesUploaded { get; set; }
    public int TotalNumberFiles { get; set; }
    public S3CloudCommunication.S3UploadStatus Status { get; set; }
  }
}
