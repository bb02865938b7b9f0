namespace Velneto.PM.Views.FileSelection
{
    /// <summary>Names the copies of the files the file selection finds.</summary>
    public static class FileSearcher
    {
        /// <summary>
        /// The name (without folder) of a copy of a found file: its kind ("high": full resolution), a number, a code of the
        /// folder the file was found in (files of the same name in other folders get other names), its index and extension.
        /// </summary>
        public static string CreateFileName(string kind, long id, string folder, string index, string extension)
        {
            uint folderCode = (uint)(folder ?? string.Empty).ToLowerInvariant().GetHashCode();
            return kind + "_" + id + "_" + folderCode.ToString("x8") + "_" + index + "." + extension;
        }
    }
}
