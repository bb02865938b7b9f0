namespace S3CloudCommunication
{
  /// <summary>
  /// The state of an upload of files to a cloud (S3) bucket, as the loader reports it for each file.
  /// </summary>
  public enum S3UploadStatus
  {
    Uploading,
    Complete,
    Failed,
    Cancel,
    OutOfSpaceonS3
  }
}
