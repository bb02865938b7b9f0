namespace Velneto.PM.Views.FileSelect.IO
{
    /// <summary>The path of a file the file selection names (an input source's original file).</summary>
    public class FileInfo
    {
        public FileInfo(string path)
        {
            FullName = path;
        }

        public string FullName { get; private set; }
    }
}
