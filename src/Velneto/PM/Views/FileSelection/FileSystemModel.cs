namespace Velneto.PM.Views.FileSelection
{
    /// <summary>
    /// The file provider of a device's drives (a card, a USB stick, a CD): the files are listed from the drive by the
    /// selector control; a chosen file is at full resolution where it is, so there is nothing to fetch.
    /// </summary>
    public class FileSystemModel : FileProviderBase
    {
        public FileSystemModel()
        {
            _selectedFiles.CollectionChanged += (sender, e) => OnPropertyChanged("SelectedFiles");
        }

        public override void CleanUp()
        {
            _selectedFiles.Clear();
        }

        public override void Exit()
        {
        }

        public override void WaitForHighResDownloads()
        {
            // the chosen files are on the drive: all of them are there at full resolution
        }

        public override void CancelHighResDownloads()
        {
        }
    }
}
