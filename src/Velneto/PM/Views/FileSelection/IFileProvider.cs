using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Velneto.PM.Views.FileSelection
{
    /// <summary>Runs a method on the screen's main thread (Control.Invoke).</summary>
    public delegate object MainThreadInvoker(Delegate method);

    /// <summary>
    /// Where the file selection screen's files come from (the drives of a device, an online account): it lists
    /// them, keeps the customer's choice and fetches the chosen files at full resolution into TempDirectory.
    /// </summary>
    public interface IFileProvider : INotifyPropertyChanged
    {
        MainThreadInvoker OnMainThread { get; set; }

        /// <summary>Progress of the full-resolution fetches: file name, files done, files in all.</summary>
        event Action<string, int, int> HighResolutionDownloadProgress;

        string TempDirectory { get; set; }

        ObservableCollection<IFile> SelectedFiles { get; }

        List<string> SelectedFilesNames { get; }

        /// <summary>Forgets the files listed and chosen before.</summary>
        void CleanUp();

        /// <summary>Stops listing and fetching: the screen is left.</summary>
        void Exit();

        /// <summary>Returns when each chosen file has been fetched (or failed).</summary>
        void WaitForHighResDownloads();

        void CancelHighResDownloads();
    }
}
