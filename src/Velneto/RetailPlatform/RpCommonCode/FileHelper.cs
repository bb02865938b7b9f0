using System;
using System.IO;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.RpCommonCode
{
    /// <summary>File chores shared by the platform's parts.</summary>
    public class FileHelper
    {
        /// <summary>Deletes the file if it exists; a failure is logged (when a log is given), not thrown.</summary>
        public static bool DeleteFile(string path, ILoggingHelper log)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.SetAttributes(path, FileAttributes.Normal);
                    File.Delete(path);
                }
                return true;
            }
            catch (Exception e)
            {
                if (log != null)
                    log.LogWarn("Could not delete file \"{0}\": {1}", path, e.Message);
                return false;
            }
        }

        public static bool DeleteFile(string path)
        {
            return DeleteFile(path, null);
        }

        /// <summary>Deletes the folder and all it holds, read-only files too; a failure is logged, not thrown.</summary>
        public static bool DeleteDirectory(string path, ILoggingHelper log)
        {
            try
            {
                if (Directory.Exists(path))
                {
                    MakeAllFilesWritable(path, log);
                    Directory.Delete(path, true);
                }
                return true;
            }
            catch (Exception e)
            {
                if (log != null)
                    log.LogWarn("Could not delete folder \"{0}\": {1}", path, e.Message);
                return false;
            }
        }

        /// <summary>Deletes the files directly in the folder; the folder and its subfolders stay.</summary>
        public static bool DeleteAllFiles(string path, ILoggingHelper log)
        {
            bool ok = true;
            if (!Directory.Exists(path))
                return ok;
            foreach (string file in Directory.GetFiles(path))
                ok &= DeleteFile(file, log);
            return ok;
        }

        /// <summary>Clears the read-only flag of the file; a failure is logged, not thrown.</summary>
        public static bool MakeFileWritable(string path, ILoggingHelper log)
        {
            try
            {
                if (File.Exists(path))
                    File.SetAttributes(path, File.GetAttributes(path) & ~FileAttributes.ReadOnly);
                return true;
            }
            catch (Exception e)
            {
                if (log != null)
                    log.LogWarn("Could not make file \"{0}\" writable: {1}", path, e.Message);
                return false;
            }
        }

        public static bool MakeFileWritable(string path)
        {
            return MakeFileWritable(path, null);
        }

        /// <summary>Clears the read-only flag of every file under the folder.</summary>
        public static bool MakeAllFilesWritable(string path, ILoggingHelper log)
        {
            bool ok = true;
            if (!Directory.Exists(path))
                return ok;
            foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
                ok &= MakeFileWritable(file, log);
            return ok;
        }

        /// <summary>Copies the folder with its subfolders; files already there are overwritten.</summary>
        public static bool CopyDirectory(string source, string destination, ILoggingHelper log)
        {
            try
            {
                Directory.CreateDirectory(destination);
                foreach (string file in Directory.GetFiles(source))
                {
                    string target = Path.Combine(destination, Path.GetFileName(file));
                    MakeFileWritable(target, log);
                    File.Copy(file, target, true);
                }
                foreach (string dir in Directory.GetDirectories(source))
                {
                    if (!CopyDirectory(dir, Path.Combine(destination, Path.GetFileName(dir)), log))
                        return false;
                }
                return true;
            }
            catch (Exception e)
            {
                if (log != null)
                    log.LogErr("Could not copy folder \"{0}\" to \"{1}\": {2}", source, destination, e.Message);
                return false;
            }
        }

        /// <summary>
        /// Copies the source's data to the destination file. Gives null when done, else the error message.
        /// </summary>
        public static string WriteData(string source, string destination, ILoggingHelper log)
        {
            try
            {
                string folder = Path.GetDirectoryName(destination);
                if (!string.IsNullOrEmpty(folder))
                    Directory.CreateDirectory(folder);
                MakeFileWritable(destination, log);
                File.Copy(source, destination, true);
                return null;
            }
            catch (Exception e)
            {
                string msg = string.Format("Could not copy \"{0}\" to \"{1}\": {2}", source, destination, e.Message);
                if (log != null)
                    log.LogErr("{0}", msg);
                return msg;
            }
        }

        /// <summary>
        /// The local path of a file URL; a relative path ('\...') or a URL that does not parse is given back
        /// as it is; any other scheme gives null.
        /// </summary>
        public static string GetFilePath(string url)
        {
            if (String.IsNullOrEmpty(url))
                return null;
            if (url[0] == '\\')
                return url;
            try
            {
                Uri uri = new Uri(url);
                if (uri.Scheme.ToLower() == "file")
                    return uri.LocalPath;
            }
            catch (Exception)
            {
                return url;
            }
            return null;
        }

        /// <summary>
        /// A full file name in the folder, prefix plus a number, with the extension, that no file has yet.
        /// </summary>
        public static string CreateUniqueFilename(string folder, string prefix, string extension)
        {
            for (int i = 0; ; i++)
            {
                string name = Path.Combine(folder, prefix + i.ToString() + extension);
                if (!File.Exists(name))
                    return name;
            }
        }
    }
}
