namespace Velneto.MITETEC.Helpers
{
    /// <summary>
    /// Path names as the selection screens show them (folder and file names without their folders).
    /// </summary>
    public static class PathNameHelper
    {
        private const string DRIVE_LETTERS = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>
        /// Removes parent folders from a path.  [ex., c:\temp\test.txt = test.txt]
        /// </summary>
        /// <param name="path">File path</param>
        /// <returns>Filename</returns>
        public static string StripLeadingFolders(string path)
        {
            if (path == null)
            {
                return null;
            }

            // Make sure all slashes are standardized first
            path = path.Replace('/', '\\');

            if (path.Length < 2)
            {
                return path;
            }

            int lastIndex = path.LastIndexOf("\\");
            if (lastIndex > 0)
            {
                return path.Substring(lastIndex + 1);
            }

            // No folders, but a drive letter: the rest of the path after it
            if (DRIVE_LETTERS.IndexOf(char.ToUpperInvariant(path[0])) >= 0 && path[1] == ':')
            {
                return path.Length == 2 ? "" : path.Substring(2);
            }

            return path;
        }
    }
}
