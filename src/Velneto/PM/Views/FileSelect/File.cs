using System.IO;
using Velneto.PM.Views.FileSelection;

namespace Velneto.PM.Views.FileSelect
{
    /// <summary>
    /// A file on a drive chosen for the web app: the file itself, and where its full-resolution copy for the upload is
    /// (the file itself until SetHighResolutionFileName names a copy, which CopyHighResolutionFile makes).
    /// </summary>
    public class File : IFile
    {
        private readonly FileInfo _info;
        private readonly long _id;
        private readonly int _index;
        private string _highResolutionFileName;

        /// <param name="info">The file.</param>
        /// <param name="id">Its number at its source (-1: none).</param>
        /// <param name="index">Its place in the customer's choice.</param>
        public File(FileInfo info, long id, int index)
        {
            _info = info;
            _id = id;
            _index = index;
            _highResolutionFileName = info.FullName;
            HighResolutionDownloadStatus = DownloadStatus.Success;
        }

        /// <param name="info">The file.</param>
        /// <param name="id">Its number at its source.</param>
        /// <param name="copies">How many copies of it are asked for (not kept: the upload takes the file once).</param>
        /// <param name="index">Its place in the customer's choice.</param>
        public File(Velneto.PM.Views.FileSelect.IO.FileInfo info, long id, int copies, int index)
            : this(new FileInfo(info.FullName), id, index)
        {
        }

        public string FullName
        {
            get { return _info.FullName; }
        }

        /// <summary>The file itself (where it was found).</summary>
        public string OriginalFileName
        {
            get { return _info.FullName; }
        }

        public string DisplayText
        {
            get { return _info.Name; }
        }

        public string HighResolutionFileName
        {
            get { return _highResolutionFileName; }
        }

        public DownloadStatus HighResolutionDownloadStatus { get; private set; }

        /// <summary>Names where the full-resolution copy is (to be) kept.</summary>
        public void SetHighResolutionFileName(string fileName)
        {
            _highResolutionFileName = fileName;
        }

        /// <summary>Copies the file to its full-resolution name; throws when it cannot.</summary>
        public void CopyHighResolutionFile()
        {
            if (string.Equals(Path.GetFullPath(_info.FullName), Path.GetFullPath(_highResolutionFileName)))
                return;
            HighResolutionDownloadStatus = DownloadStatus.InProgress;
            try
            {
                _info.CopyTo(_highResolutionFileName, true);
                HighResolutionDownloadStatus = DownloadStatus.Success;
            }
            catch
            {
                HighResolutionDownloadStatus = DownloadStatus.Failure;
                throw;
            }
        }
    }
}
