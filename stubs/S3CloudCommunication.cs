// Stand-in for the maker's cloud upload library (S3CloudCommunication.S3Loader), which uploads a disc's files to a
// cloud (Amazon S3) bucket; neither the library nor the cloud can be had here. The folder and file scans are real;
// an upload reaches no cloud: each file is reported Failed, and the upload's status file names no cloud location.
using System.Collections.Generic;
using System.IO;

namespace S3CloudCommunication
{
    public delegate void S3FileUploadEventHandler(int numFilesUploaded, int totalNumberFiles, string file, S3UploadStatus status);

    public class S3Loader
    {
        public event S3FileUploadEventHandler S3FileUploadEvent;

        public bool CancelUpload { get; set; }

        public string GetUploadStatusJsonS3FileLocation { get; private set; } = string.Empty;

        // adds the folder and each folder under it to foldersFound
        public void RecurseScanDirectory(string directory, ref List<string> foldersFound, int countFolders)
        {
            if (CancelUpload || !Directory.Exists(directory))
                return;
            foldersFound.Add(directory);
            foreach (string sub in Directory.GetDirectories(directory))
                RecurseScanDirectory(sub, ref foldersFound, countFolders + 1);
        }

        // adds the files of the folders to filesFound
        public void ScanFiles(List<string> folders, ref List<string> filesFound)
        {
            foreach (string folder in folders)
            {
                if (CancelUpload)
                    return;
                filesFound.AddRange(Directory.GetFiles(folder));
            }
        }

        public void UploadFiles(string bucketName, string keyName, string secretKeyName, string regionName, List<string> files,
            bool publicRead, string sessionId, bool useRegion)
        {
            for (int i = 0; i < files.Count && !CancelUpload; i++)
            {
                S3FileUploadEventHandler handler = S3FileUploadEvent;
                if (handler != null)
                    handler(i, files.Count, files[i], S3UploadStatus.Failed);
            }
        }
    }
}
